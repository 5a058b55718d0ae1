namespace CalvoNor.Net
{
	/// <summary>
	/// Regeln der AHRI-Version (EnvironmentMode.AHRI).
	/// </summary>
	internal static class AhriUtilities
	{
		/// <summary>
		/// Die AHRI-Produkte sind der Gegenstromtauscher mit Kategorie Enthalpie und der Vapobloc
		/// (Kreuzstrom), wie in der Produktauswahl der AHRI-Version.
		/// </summary>
		public static bool IstAhriProdukt(string produktId, ProduktKategorie? produktKategorie)
		{
			if (produktId == GegenstromProduktBeschreibung.Instance.ProduktId)
			{
				return produktKategorie == ProduktKategorie.Enthalpie;
			}

			return produktId == VapoblocProduktBeschreibung.Instance.ProduktId;
		}

		/// <summary>
		/// Die Meldungen "AHRI-zertifiziert" und "ausserhalb des AHRI-Anwendungsbereichs"; sie
		/// erscheinen im Ausdruck, nicht in der Maske. Der Gegenstromtauscher führt sie unter den Ids
		/// 21/22, die beim Plattentauscher andere Meldungen sind (Transportmasse, Luftmengenverhältnis);
		/// geprüft werden daher nur die eindeutigen Ids des Plattentauschers.
		/// </summary>
		public static bool IstAhriMeldung(int meldungsId)
		{
			return meldungsId == (int)PlattentauscherUtilities.WarnungTyp.AhriZertifiziert
				|| meldungsId == (int)PlattentauscherUtilities.WarnungTyp.AusserhalbAhriAnwendungsbereich;
		}

		/// <summary>
		/// Prüft das Verhältnis der Massenströme Aussenluft/Abluft gegen den AHRI-Bereich 0.8 bis
		/// 1.25, den die Berechnungen beider Produkte im AHRI-Modus verwenden. Grenzen für Höhe,
		/// Temperaturen und Feuchten des AHRI-Anwendungsbereichs enthält der Code nicht; diese Werte
		/// werden daher nicht geprüft.
		/// </summary>
		public static bool SindEintrittsWerteImAhriArbeitsbereich(double level, double masseAussenluft, double temperaturAussenluft, double feuchteAussenluft, double masseAbluft, double temperaturAbluft, double feuchteAbluft)
		{
			double verhältnis = masseAussenluft / masseAbluft;
			return verhältnis >= 0.8 && verhältnis <= 1.25;
		}
	}
}
