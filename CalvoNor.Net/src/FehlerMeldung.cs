namespace CalvoNor.Net
{
	/// <summary>
	/// Die Meldung, warum eine Berechnung nicht möglich war: eine Text-Id oder eine WinpolyException,
	/// deren Text erst beim Anzeigen im aktuellen Einheitensystem gebildet wird.
	/// </summary>
	class FehlerMeldung
	{
		readonly string m_TextId;
		readonly WinpolyException m_Exception;

		public FehlerMeldung(string textId)
		{
			m_TextId = textId;
		}

		public FehlerMeldung(WinpolyException ex)
		{
			m_Exception = ex;
		}

		public string GetText(UnitSystemManager unitSystemManager)
		{
			if (m_Exception != null)
			{
				return m_Exception.GetSpecificMessage(unitSystemManager);
			}

			return TextService.Get(m_TextId);
		}
	}
}
