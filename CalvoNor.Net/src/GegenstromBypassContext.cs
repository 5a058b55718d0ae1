using System.Drawing;

namespace CalvoNor.Net {
	/// <summary>
	/// Bypass-Kontext fr den Bypass-Tester des Gegenstromtauschers.
	/// </summary>
	class GegenstromBypassContext : IBypassContext {
		private readonly Gegenstrom m_LinkerTauscher;
		private readonly Gegenstrom m_RechterTauscher;
		private readonly bool m_SindFall1WerteVorhanden;
		private readonly bool m_SindFall2WerteVorhanden;
		private readonly EnvironmentMode m_EnvironmentMode;

		#region Konstruktoren

		public GegenstromBypassContext (Gegenstrom linkerTauscher, Gegenstrom rechterTauscher, EnvironmentMode environmentMode,
			bool sindFall1WerteVorhanden, bool sindFall2WerteVorhanden) {
				// Both exchangers are cloned so that setting the bypass and running the
				// calculation in HoleBypassInfos never changes the caller's objects.
				m_LinkerTauscher = linkerTauscher.Clone ();
				m_RechterTauscher = rechterTauscher.Clone ();
				m_SindFall1WerteVorhanden = sindFall1WerteVorhanden;
				m_SindFall2WerteVorhanden = sindFall2WerteVorhanden;
				m_EnvironmentMode = environmentMode;
		}

		#endregion Konstruktoren

		#region Methoden

		/// <summary>
		/// Ermittelt die Informationen (Breite, Bild) anhand des bergebenen Bypasses.
		/// </summary>
		/// <param name="bypass">Der zu berprfende Bypass.</param>
		/// <param name="berechneteBypassBreite">Die berechnete Bypassbreite oder <see langword="null"/>.</param>
		/// <param name="bild">Das Bild des mit den bergebenen Einstellungen berechneten Tauschers.</param>
		public void HoleBypassInfos(BypassBeschreibung bypass, out double? berechneteBypassBreite, out Image bild) {
			Gegenstrom tauscherFr = null;
			// Each exchanger gets its own copy of the bypass, so the two cases never share one
			// instance.
			m_LinkerTauscher.Bypass = bypass.Clone ();
			m_RechterTauscher.Bypass = bypass.Clone ();

			// Wurden fr den ersten Fall Werte bergeben, soll er berechnet werden.
			if (m_SindFall1WerteVorhanden) {
				// A failed calculation is swallowed; the case then counts as not computed through
				// Berechnet and gets no bypass width.
				try {
					GegenstromBerechnungen.BerechneTauscher (m_LinkerTauscher, m_EnvironmentMode);
				}
				catch {
					// Der Tauscher wird nicht bercksichtigt.
					// Er taucht dann in der Bypassliste nicht auf.
				}

				if (m_LinkerTauscher.Berechnet) {
					tauscherFr = m_LinkerTauscher;
				}
			}

			// Wurden fr den zweiten Fall Werte bergeben, soll er berechnet werden.
			if (m_SindFall2WerteVorhanden && tauscherFr == null) {
				try {
					GegenstromBerechnungen.BerechneTauscher (m_RechterTauscher, m_EnvironmentMode);
				}
				catch {
					// Der Tauscher wird nicht bercksichtigt.
					// Er taucht dann in der Bypassliste nicht auf.
				}

				if (m_RechterTauscher.Berechnet) {
					tauscherFr = m_RechterTauscher;
				}
			}

			//Ansonsten benutzen wir den ersten Tauscher.
			if (tauscherFr != null) {
				berechneteBypassBreite = tauscherFr.BypassBreite;
			}
			else {
				berechneteBypassBreite = null;
			}

			// With no computed exchanger the picture still comes from the first exchanger, while
			// the width stays null.
			bild = GegenstromUtilities.HoleTauscherBild (tauscherFr != null ? tauscherFr : m_LinkerTauscher).Bild;
		}

		/// <summary>
		/// Ermittelt das in Dateinamen von Bypassbildern benutzte Produktkrzel zum Verwenden in der Bypasstest-Methode.
		/// </summary>
		/// <returns>Das im Dateinamen von Bypassbildern anzutreffende Produktkrzel.</returns>
		public string HoleStandardBypassDateiKürzel() {
			return "GS";
		}

		#endregion Methoden
	}
}
