namespace CalvoNor.Net
{
	/// <summary>
	/// Ein Wert (in Standardeinheit) für die Platzhalter {0}, {1}, ... eines Fehlertextes; er wird
	/// erst beim Erzeugen des Textes im aktuellen Einheitensystem formatiert.
	/// </summary>
	class PhysicalQuantityParameter
	{
		readonly PhysicalQuantityType m_Type;
		readonly double m_Value;
		readonly bool m_AppendUnit;

		public PhysicalQuantityParameter(PhysicalQuantityType type, double value, bool appendUnit)
		{
			m_Type = type;
			m_Value = value;
			m_AppendUnit = appendUnit;
		}

		public string GetText(UnitSystemManager unitSystemManager)
		{
			return unitSystemManager.ConvertToDisplayText(m_Type, m_Value, m_AppendUnit);
		}
	}
}
