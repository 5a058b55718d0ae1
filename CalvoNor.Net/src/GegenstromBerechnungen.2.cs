namespace CalvoNor.Net
{
	using System;
	using System.Diagnostics;
	using System.Text;
	using System.Globalization;

	/// <summary>
	/// Gegenstromberechnungen
	/// </summary>
	internal static class GegenstromBerechnungen
	{
		#region Konstanten
		/// <summary>
		/// Maximale Rückwärmezahl von 96.3 %.
		/// </summary>
		private const double m_MaxRückWärmezahl = 0.963;

		/// <summary>
		/// Rahmenabzug mit Klappen im Bypass
		/// </summary>
		public const double BypassMitKlappenabzug = 47;

		/// <summary>
		/// Rahmenabzug ohne Klappen im Bypass
		/// </summary>
		public const double BypassOhneKlappenabzug = 14;

		/// <summary>
		/// Überdeckung im Bypass
		/// </summary>
		public const double BypassLamellenüberdeckungsAbzug = 25;

		/// <summary>
		/// Minimale aktive Breite eines Gegenstromtauschers
		/// </summary>
		public const double MinAktiveBreite = 100;
		#endregion

		#region Public Methoden
		/// <summary>
		/// Berechnet die Parameter des Gegenstromtauschers
		/// </summary>
		/// <param name="tauscher">Der zu berechnende Tauscher</param>
		/// <param name="throwExceptions">Exceptions werden nur geworfen, wenn diese Param true ist. Ist er false, werden Exceptions als Rückgabewert 
		/// zurückgegeben</param>
		/// <returns>Fehlernummer</returns>
		public static WinpolyExceptionType BerechneTauscher(Gegenstrom tauscher, bool throwExceptions = true)
		{
			tauscher.Berechnet = false;
			tauscher.IstVonRekPlusDllBerechnet = false;
			tauscher.Warnungen = new System.Collections.Generic.List<Gegenstrom.MeldungsId>();
			tauscher.Hinweise = new System.Collections.Generic.List<Gegenstrom.MeldungsId>();

			// Fehlerbehandlung
			if (Math.Abs(tauscher.T21 - tauscher.T11) < 0.01)
			{
				if (!throwExceptions)
				{
					return WinpolyExceptionType.TemperaturenUngültig;
				}
				throw new WinpolyException(WinpolyExceptionType.TemperaturenUngültig);
			}

			double verhältnis = tauscher.Menge11 / tauscher.Menge21;
			if (verhältnis < 1)
			{
				verhältnis = 1 / verhältnis;
			}

			if (verhältnis > 10)
			{
				if (!throwExceptions)
				{
					return WinpolyExceptionType.LuftmengenverhältnisNichtMöglich;
				}
				throw new WinpolyException(WinpolyExceptionType.LuftmengenverhältnisNichtMöglich);
			}

			if (tauscher.DifferenzDruck > GegenstromUtilities.HoleMaximalenDifferenzDruckWert(tauscher.GegenstromTyp))
			{
				WinpolyException ue = new WinpolyException(WinpolyExceptionType.DifferenzdruckZuGross, "Fehlermeldungen.DifferenzdruckZuGross", false, new[] {new PhysicalQuantityParameter(PhysicalQuantityType.PressureDifference, GegenstromUtilities.HoleMaximalenDifferenzDruckWert(tauscher.GegenstromTyp), true)});
				throw ue;
			}

			// Bypass-Breite berechnen
			if (tauscher.Bypass.MitBypass)
			{
				bool mitKlappen = !tauscher.Bypass.OhneKlappe;
				double volumenstrom = tauscher.Menge21;
				double temperatur = tauscher.T21;
				double feuchte = tauscher.EintrittAussenluftAbsoluteFeuchte; // Aussenluft
				double dichte = GegenstromUtilities.BerechneDichteFürBerechnung(temperatur, tauscher.Level, feuchte, tauscher.StromTyp);
				double effektivesVolumen = GegenstromUtilities.BerechneEffektivesVolumen(volumenstrom, tauscher.StromTyp, dichte, tauscher.Level);
				double manuelleBypassBreite = tauscher.Bypass.ManuelleBypassBreite ?? 0;
				if (tauscher.Bypass.ManuelleBypassBreite != null)
				{
					manuelleBypassBreite = tauscher.Bypass.ManuelleBypassBreite.Value;

					double minBreite = MinAktiveBreite + manuelleBypassBreite;
					if (tauscher.Breite < minBreite)
					{
						if (!throwExceptions)
						{
							return WinpolyExceptionType.BreiteUngültig;
						}
						throw new WinpolyException(WinpolyExceptionType.BreiteUngültig);
					}

					if (manuelleBypassBreite > HoleMaxBypassBreite(mitKlappen))
					{
						if (!throwExceptions)
						{
							return WinpolyExceptionType.BypassZuBreit;
						}
						throw new WinpolyException(WinpolyExceptionType.BypassZuBreit);
					}

					if (manuelleBypassBreite < HoleMinBypassBreite(mitKlappen, tauscher))
					{
						if (!throwExceptions)
						{
							return WinpolyExceptionType.BypassbreiteZuKlein;
						}
						throw new WinpolyException(WinpolyExceptionType.BypassbreiteZuKlein);
					}
				}
				else
				{
					if (tauscher.Breite - MinAktiveBreite < HoleMinBypassBreite(mitKlappen, tauscher))
					{
						if (!throwExceptions)
						{
							return WinpolyExceptionType.BreiteUngültig;
						}
						throw new WinpolyException(WinpolyExceptionType.BreiteUngültig);
					}

					double bypassRahmenabzug = HoleBypassRahmenAbzug(tauscher.Bypass.OhneKlappe);
					double bypassLamellenüberdeckungsAbzug = HoleLamellenüberdeckungsAbzug(tauscher.GegenstromTyp, tauscher.Bypass);
					int anzahlTeilungen = BerechneAnzahlTeilungen(tauscher.GegenstromTyp, tauscher.Breite, 0);
					double innereBreite = tauscher.Breite - HoleRahmenAbzug(tauscher.GegenstromTyp, tauscher.Bypass, anzahlTeilungen);
					double internenRahmenAbzug = HoleInternenRahmenAbzug(tauscher.GegenstromTyp, innereBreite);
					innereBreite -= internenRahmenAbzug;
					manuelleBypassBreite = BerechneBypassBreite(tauscher.GegenstromTyp, !tauscher.Bypass.OhneKlappe, innereBreite, bypassRahmenabzug, bypassLamellenüberdeckungsAbzug, dichte, effektivesVolumen);

					var ex = KorrigiereBypass(ref manuelleBypassBreite, mitKlappen, tauscher, throwExceptions);
					if (ex != null)
					{
						return (ex.Value);
					}

					// Bypassbreite ist vergrössert - aktive Breite damit aktualisieren
					int endAnzahlTeilungen = BerechneAnzahlTeilungen(tauscher.GegenstromTyp, tauscher.Breite, manuelleBypassBreite);
					double endInnereBreite = tauscher.Breite - HoleRahmenAbzug(tauscher.GegenstromTyp, tauscher.Bypass, endAnzahlTeilungen);
					double endInternenRahmenAbzug = HoleInternenRahmenAbzug(tauscher.GegenstromTyp, endInnereBreite);
					endInnereBreite -= endInternenRahmenAbzug;
					if (endAnzahlTeilungen != anzahlTeilungen || internenRahmenAbzug != endInternenRahmenAbzug)
					{
						double alteBypassbreite = manuelleBypassBreite;
						manuelleBypassBreite = BerechneBypassBreite(tauscher.GegenstromTyp, !tauscher.Bypass.OhneKlappe, endInnereBreite, bypassRahmenabzug, bypassLamellenüberdeckungsAbzug, dichte, effektivesVolumen);
						var ex2 = KorrigiereBypass(ref manuelleBypassBreite, mitKlappen, tauscher, throwExceptions);
						if (ex2 != null)
						{
							return (ex2.Value);
						}

						if (endAnzahlTeilungen != BerechneAnzahlTeilungen(tauscher.GegenstromTyp, tauscher.Breite, manuelleBypassBreite))
						{
							// Mindest-Bypasswert einhalten, damit das Endergebnis am Schluss von dieser Methode garantiert im gleichen Fall ist.
							manuelleBypassBreite = Math.Max(alteBypassbreite, manuelleBypassBreite);
						}
					}
				}

				tauscher.NettoBreite = tauscher.Breite - manuelleBypassBreite;
				tauscher.BypassBreite = manuelleBypassBreite;

				tauscher.BypassGeschwindigkeit = BerechneBypassAnströmgeschwindigkeit(tauscher.GegenstromTyp, !tauscher.Bypass.OhneKlappe, manuelleBypassBreite, HoleBypassRahmenAbzug(tauscher.Bypass.OhneKlappe), effektivesVolumen);
				tauscher.BypassDruckverlust = BerechneBypassDruckverlust(tauscher.BypassGeschwindigkeit.Value, dichte);
			}
			else
			{
				tauscher.NettoBreite = tauscher.Breite;

				tauscher.BypassBreite = null;
				tauscher.BypassGeschwindigkeit = null;
				tauscher.BypassDruckverlust = null;
			}

			tauscher.AnzahlTeilungen = BerechneAnzahlTeilungen(tauscher.GegenstromTyp, tauscher.Breite, tauscher.BypassBreite ?? 0);
			tauscher.TeilungNotwendig = tauscher.AnzahlTeilungen > 0;

			if (tauscher.AnzahlTeilungen > 1 && tauscher.Bypass.MitBypass)
			{
				if (!throwExceptions)
				{
					return WinpolyExceptionType.BreiteUngültig;

				}

				throw new WinpolyException(WinpolyExceptionType.BreiteUngültig);
			}

			if (tauscher.Bypass.MitBypass && tauscher.Bypass.Mittig)
			{
				if (tauscher.GegenstromTyp.HöhenTyp < 106)
				{
					tauscher.AnzahlTeilungen = 1;
					tauscher.TeilungNotwendig = true;
				}
			}

			if (tauscher.BreiteGeteilt)
			{
				if (!tauscher.TeilungNotwendig)
				{
					tauscher.AnzahlTeilungen = 1;
				}
			}


			if (tauscher.GegenstromTyp.HöhenTyp >= 106)
			{
				double totalbreite = tauscher.Breite - (tauscher.BypassBreite ?? 0); // Netto, abzgl. Bypass - Aber nicht der Teilungen gemittelt - also equivalent zu CR
				totalbreite -= HoleRahmenAbzug(tauscher.GegenstromTyp, tauscher.Bypass, tauscher.AnzahlTeilungen);
				totalbreite = totalbreite / (tauscher.AnzahlTeilungen + 1);

				GegenstromTypBeschreibung typ1 = CRUtilities.HoleTeilTyp1(tauscher.GegenstromTyp);
				int anzahlTeilProdukte = BerechneAnzahlTeilungen(typ1, totalbreite, 0);
				int anzahlTeilschweissungen = anzahlTeilProdukte + 1; // Immer eine mehr als Teilungen

				tauscher.AnzahlTeilProdukte = (anzahlTeilProdukte + 1) * (tauscher.AnzahlTeilungen + 1);
				tauscher.TeilBreite = Math.Round(totalbreite / anzahlTeilschweissungen); // Rounden hilft bei der Teilproduktbestimmung
				tauscher.TeilProduktTyp = GegenstromUtilities.HoleProduktTyp(tauscher.GegenstromTyp, tauscher.TeilBreite, false, null, null, PlattentauscherTypen.Plattenanordnung.undef, false);
				tauscher.TeilAktiveBreite = tauscher.TeilBreite - 2 * HoleBodenHöhe(tauscher.GegenstromTyp);
			}
			else
			{
				// Repräsentative Teile des Tauschers
				if (tauscher.AnzahlTeilungen > 0)
				{
					tauscher.AnzahlTeilProdukte = tauscher.AnzahlTeilungen + 1;
					tauscher.TeilBreite = Math.Round(tauscher.NettoBreite / tauscher.AnzahlTeilProdukte); // Rounden hilft bei der Teilproduktbestimmung

					// Beim Produkttyp gehe ich von einem Produkt aus. Die Teilbreite sollte ausreichen um das zu bestimmen. 
					tauscher.TeilProduktTyp = GegenstromUtilities.HoleProduktTyp(tauscher.GegenstromTyp, tauscher.TeilBreite, false, null, null, PlattentauscherTypen.Plattenanordnung.undef, false);
				}
				else
				{
					tauscher.AnzahlTeilProdukte = 1;
					tauscher.TeilBreite = tauscher.NettoBreite;
					tauscher.TeilProduktTyp = null;
				}

				tauscher.TeilAktiveBreite = tauscher.TeilBreite - 2 * HoleBodenHöhe(tauscher.GegenstromTyp);
			}

			// Berechnung
			HX hx = new HX(tauscher.Level);
			/*
			 * Index 0 -> 1 = Abluft
			 * Index 1 -> 2 = Aussenluft
			 */
			double absoluteFeuchte11 = hx.FeuchteBerechnenAusTempUndRLF(tauscher.T11, tauscher.Phi11);
			double absoluteFeuchte21 = hx.FeuchteBerechnenAusTempUndRLF(tauscher.T21, tauscher.Phi21);
			double aktiveBreite = tauscher.TeilAktiveBreite;
			double breite = tauscher.TeilBreite;
			double betriebsZustandAktiveBreite = aktiveBreite - HoleLamellenüberdeckungsAbzug(tauscher.GegenstromTyp, tauscher.Bypass);
			double masseProSekundeAbluft = tauscher.Menge11 / tauscher.AnzahlTeilProdukte;
			double masseProSekundeAussenluft = tauscher.Menge21 / tauscher.AnzahlTeilProdukte;
			double dichteAbluft = GegenstromUtilities.BerechneDichteFürBerechnung(tauscher.T11, tauscher.Level, absoluteFeuchte11, tauscher.StromTyp);
			double dichteAussenluft = GegenstromUtilities.BerechneDichteFürBerechnung(tauscher.T21, tauscher.Level, absoluteFeuchte21, tauscher.StromTyp);
			double betriebsZustandMasseAbluft = GegenstromUtilities.BerechneMassenstrom(masseProSekundeAbluft, tauscher.StromTyp, dichteAbluft, tauscher.Level);
			double betriebsZustandMasseAussenluft = GegenstromUtilities.BerechneMassenstrom(masseProSekundeAussenluft, tauscher.StromTyp, dichteAussenluft, tauscher.Level);

			double feuchtIntensiverStrom = BerechneTrockenWirkungsgrad(tauscher.GegenstromTyp, betriebsZustandAktiveBreite, betriebsZustandMasseAussenluft, dichteAussenluft, betriebsZustandMasseAbluft, dichteAbluft, tauscher.T11 > tauscher.T21);
			double feuchtIntensiverStromRLF = tauscher.T11 > tauscher.T21 ? tauscher.Phi11 : tauscher.Phi21;
			double typFaktor = BerechneRWZFeuchtFaktor(tauscher.GegenstromTyp);

			double feuchtIntensivFeuchtigkeitsabhängigerWirkungsgrad = BerechneFeuchtWirkungsgrad(feuchtIntensiverStrom, tauscher.T11 - tauscher.T21, feuchtIntensiverStromRLF, typFaktor);

			double geschwindigkeitAbluft = BerechneSpaltGeschwindigkeit(tauscher.GegenstromTyp, betriebsZustandAktiveBreite, betriebsZustandMasseAbluft, dichteAbluft);
			double druckverlustAbluft = BerechneDruckverlust(tauscher.GegenstromTyp, geschwindigkeitAbluft, dichteAbluft);
			double geschwindigkeitAussenluft = BerechneSpaltGeschwindigkeit(tauscher.GegenstromTyp, betriebsZustandAktiveBreite, betriebsZustandMasseAussenluft, dichteAussenluft);
			double druckverlustAussenluft = BerechneDruckverlust(tauscher.GegenstromTyp, geschwindigkeitAussenluft, dichteAussenluft);

			double standardDichteAbluft = 1.2;
			double standardGeschwindigkeitAbluft = BerechneSpaltGeschwindigkeit(tauscher.GegenstromTyp, betriebsZustandAktiveBreite, betriebsZustandMasseAbluft, standardDichteAbluft);
			double standardDruckverlustAbluft = BerechneDruckverlust(tauscher.GegenstromTyp, standardGeschwindigkeitAbluft, standardDichteAbluft);

			double standardDichteAussenluft = 1.2;
			double standardGeschwindigkeitAussenluft = BerechneSpaltGeschwindigkeit(tauscher.GegenstromTyp, betriebsZustandAktiveBreite, betriebsZustandMasseAussenluft, standardDichteAussenluft);
			double standardDruckverlustAussenluft = BerechneDruckverlust(tauscher.GegenstromTyp, standardGeschwindigkeitAussenluft, standardDichteAussenluft);

			double austrittAbsoluteFeuchteA, kondensatAbluft, austrittTempA, austrittTempATrocken, austrittAbsoluteFeuchteB, kondensatAussenluft, austrittTempB, austrittTempBTrocken;

			if (geschwindigkeitAbluft < MinSpaltGeschwindigkeit() - 0.000001 || geschwindigkeitAussenluft < MinSpaltGeschwindigkeit() - 0.000001 || double.IsNaN(geschwindigkeitAbluft) || double.IsNaN(geschwindigkeitAussenluft))
			{
				if (!throwExceptions)
				{
					return WinpolyExceptionType.AnströmVzuKlein;
				}
				throw new WinpolyException(WinpolyExceptionType.AnströmVzuKlein);
			}

			if (geschwindigkeitAbluft > MaxSpaltGeschwindigkeit() + 0.000001 || geschwindigkeitAussenluft > MaxSpaltGeschwindigkeit() + 0.000001)
			{
				if (!throwExceptions)
				{
					return WinpolyExceptionType.AnströmgeschwindikeitZuGross;
				}
				throw new WinpolyException(WinpolyExceptionType.AnströmgeschwindikeitZuGross);
			}

			BerechneAustrittsWerte(tauscher.GegenstromTyp, absoluteFeuchte11, betriebsZustandMasseAbluft, tauscher.T11, absoluteFeuchte21, betriebsZustandMasseAussenluft, tauscher.T21, ref feuchtIntensivFeuchtigkeitsabhängigerWirkungsgrad, feuchtIntensiverStrom,
			tauscher.Level, aktiveBreite, tauscher.StromTyp,
			out austrittAbsoluteFeuchteA, out kondensatAbluft,
			out austrittTempA, out austrittTempATrocken, out austrittAbsoluteFeuchteB, out kondensatAussenluft,
			out austrittTempB, out austrittTempBTrocken);

			tauscher.AustrittAussenluftFeuchtTemperatur = hx.FeuchtTemperaturBeiTrockenTemperaturUndAbsoluterFeuchte(austrittTempB, austrittAbsoluteFeuchteB);
			tauscher.AustrittAbluftFeuchtTemperatur = hx.FeuchtTemperaturBeiTrockenTemperaturUndAbsoluterFeuchte(austrittTempA, austrittAbsoluteFeuchteA);

			bool isCV = tauscher.GegenstromTyp.Baureihe == GegenstromTypen.Baureihe.CV;
			double cvRFZ = 0;
			if (isCV)
			{
				cvRFZ = BerechneRFZAussenluft(absoluteFeuchte11, absoluteFeuchte21, austrittAbsoluteFeuchteB);
			}

			// Leistung berechnen
			double lFeucht11 = 0;
			double lTrocken11 = 0;
			if (isCV)
			{
				double enthalpieZuluftEintritt = GegenstromUtilities.BerechneEnthalpieAusTempUndFeuchte(tauscher.T21, absoluteFeuchte21);
				double enthalpieZuluftAustritt = GegenstromUtilities.BerechneEnthalpieAusTempUndFeuchte(austrittTempB, austrittAbsoluteFeuchteB);
				BerechneLeistungÜberEnthalpien(betriebsZustandMasseAussenluft, enthalpieZuluftEintritt, enthalpieZuluftAustritt, out lFeucht11, out lTrocken11);
			}
			else
			{
				BerechneLeistungÜberTemperaturen(tauscher.T11, austrittTempA, betriebsZustandMasseAbluft, tauscher.T21, austrittTempB, betriebsZustandMasseAussenluft, feuchtIntensiverStrom, feuchtIntensivFeuchtigkeitsabhängigerWirkungsgrad, out lFeucht11, out lTrocken11);
			}

			// Für die Abmessungsberechnung brauchen wir die (schon) richtigen Werte
			double echteBreite = breite;
			int anzahlTeilProdukte = tauscher.AnzahlTeilProdukte;
			if (tauscher.GegenstromTyp.HöhenTyp >= 106)
			{
				echteBreite = tauscher.NettoBreite / (tauscher.AnzahlTeilungen + 1);
				anzahlTeilProdukte = tauscher.AnzahlTeilungen + 1;
			}

			// Gewicht berechnen
			var gewicht = BerechneGewicht(tauscher.GegenstromTyp, tauscher.Bypass, tauscher.BypassBreite, echteBreite, anzahlTeilProdukte);

			// Abmessungsberechnung
			double A;
			double H;
			double D;
			double plattenAbstand;
			double? E;
			double? L;
			BerechneAbmessungen(tauscher.GegenstromTyp, tauscher.Bypass, out A, out H, out D, out plattenAbstand, out E, out L);
			double B = tauscher.Breite;
			// Preisberechnung

			double? preis;
			string währung;
			string kundenId;
			DateTime? preisfaktorenZuletztGeändert;
			BerechnePreis(tauscher, out preis, out währung, out kundenId, out preisfaktorenZuletztGeändert);

			// Basis
			tauscher.EintrittAbluftAbsoluteFeuchte = absoluteFeuchte11;
			tauscher.EintrittAbluftDichte = GegenstromUtilities.BerechneDichteFürBerechnung(tauscher.T11, tauscher.Level, tauscher.EintrittAbluftAbsoluteFeuchte, tauscher.StromTyp);
			tauscher.EintrittAbluftBetriebsvolumenstrom = GegenstromUtilities.BerechneEffektivesVolumen(tauscher.Menge11, tauscher.StromTyp, tauscher.EintrittAbluftDichte, tauscher.Level);
			tauscher.EintrittAbluftVolumenstrom = tauscher.StromTyp == AllgemeineTypen.VolumenstromTyp.NennVolumen ? tauscher.Menge11 : tauscher.EintrittAbluftBetriebsvolumenstrom;
			tauscher.EintrittAbluftMassenstrom = GegenstromUtilities.BerechneMassenstrom(tauscher.Menge11, tauscher.StromTyp, tauscher.EintrittAbluftDichte, tauscher.Level);
			tauscher.EintrittAbluftEnthalpie = GegenstromUtilities.BerechneEnthalpieAusTempUndFeuchte(tauscher.T11, tauscher.EintrittAbluftAbsoluteFeuchte);

			tauscher.EintrittAussenluftAbsoluteFeuchte = absoluteFeuchte21;
			tauscher.EintrittAussenluftDichte = GegenstromUtilities.BerechneDichteFürBerechnung(tauscher.T21, tauscher.Level, tauscher.EintrittAussenluftAbsoluteFeuchte, tauscher.StromTyp);
			tauscher.EintrittAussenluftBetriebsvolumenstrom = GegenstromUtilities.BerechneEffektivesVolumen(tauscher.Menge21, tauscher.StromTyp, tauscher.EintrittAussenluftDichte, tauscher.Level);
			tauscher.EintrittAussenluftVolumenstrom = tauscher.StromTyp == AllgemeineTypen.VolumenstromTyp.NennVolumen ? tauscher.Menge21 : tauscher.EintrittAussenluftBetriebsvolumenstrom;
			tauscher.EintrittAussenluftMassenstrom = GegenstromUtilities.BerechneMassenstrom(tauscher.Menge21, tauscher.StromTyp, tauscher.EintrittAussenluftDichte, tauscher.Level);
			tauscher.EintrittAussenluftEnthalpie = GegenstromUtilities.BerechneEnthalpieAusTempUndFeuchte(tauscher.T21, tauscher.EintrittAussenluftAbsoluteFeuchte);

			tauscher.AustrittAbluftTemperatur = austrittTempA;
			tauscher.AustrittAbluftDichte = GegenstromUtilities.BerechneDichteFürBerechnung(austrittTempA, tauscher.Level, austrittAbsoluteFeuchteA, tauscher.StromTyp);
			tauscher.AustrittAbluftMassenstrom = tauscher.EintrittAbluftMassenstrom;
			tauscher.AustrittAbluftVolumen = GegenstromUtilities.BerechneEffektivesVolumen(tauscher.Menge11, tauscher.StromTyp, tauscher.AustrittAbluftDichte, tauscher.Level);
			tauscher.AustrittAbluftAbsoluteFeuchte = austrittAbsoluteFeuchteA;
			tauscher.AustrittAbluftRelativeFeuchte = GegenstromUtilities.BerechneRLFAusTemperaturUndFeuchte(austrittTempA, austrittAbsoluteFeuchteA, tauscher.Level);
			tauscher.AustrittAbluftEnthalpie = GegenstromUtilities.BerechneEnthalpieAusTempUndFeuchte(tauscher.AustrittAbluftTemperatur, tauscher.AustrittAbluftAbsoluteFeuchte);

			tauscher.AustrittAussenluftTemperatur = austrittTempB;
			tauscher.AustrittAussenluftDichte = GegenstromUtilities.BerechneDichteFürBerechnung(austrittTempB, tauscher.Level, austrittAbsoluteFeuchteB, tauscher.StromTyp);
			tauscher.AustrittAussenluftMassenstrom = tauscher.EintrittAussenluftMassenstrom;
			tauscher.AustrittAussenluftVolumen = GegenstromUtilities.BerechneEffektivesVolumen(tauscher.Menge21, tauscher.StromTyp, tauscher.AustrittAussenluftDichte, tauscher.Level);
			tauscher.AustrittAussenluftAbsoluteFeuchte = austrittAbsoluteFeuchteB;
			tauscher.AustrittAussenluftRelativeFeuchte = GegenstromUtilities.BerechneRLFAusTemperaturUndFeuchte(austrittTempB, austrittAbsoluteFeuchteB, tauscher.Level);
			tauscher.AustrittAussenluftEnthalpie = GegenstromUtilities.BerechneEnthalpieAusTempUndFeuchte(tauscher.AustrittAussenluftTemperatur, tauscher.AustrittAussenluftAbsoluteFeuchte);

			// Ergebnisse
			tauscher.ErgebnisAbluftKondensation = kondensatAbluft * tauscher.AnzahlTeilProdukte;
			tauscher.ErgebnisAbluftGeschwindigkeit = geschwindigkeitAbluft / 2;
			tauscher.ErgebnisAbluftDruckverlust = druckverlustAbluft;
			tauscher.ErgebnisAbluftStandardDruckverlust = standardDruckverlustAbluft;
			tauscher.ErgebnisAussenluftKondensation = kondensatAussenluft * tauscher.AnzahlTeilProdukte;
			tauscher.ErgebnisAussenluftGeschwindigkeit = geschwindigkeitAussenluft / 2;
			tauscher.ErgebnisAussenluftDruckverlust = druckverlustAussenluft;
			tauscher.ErgebnisAussenluftStandardDruckverlust = standardDruckverlustAussenluft;
			tauscher.ErgebnisAussenluftRückwärmezahlFeucht = BerechneRWZAussenluft(tauscher.T11, tauscher.T21, austrittTempB);
			tauscher.ErgebnisAussenluftRückwärmezahlTrocken = BerechneRWZAussenluft(tauscher.T11, tauscher.T21, austrittTempBTrocken);
			tauscher.ErgebnisAussenluftLeistung = lFeucht11 * tauscher.AnzahlTeilProdukte;
			tauscher.ErgebnisAussenluftLeistungTrocken = lTrocken11 * tauscher.AnzahlTeilProdukte;
			tauscher.ErgebnisAussenluftRückfeuchtezahl = cvRFZ;

			// Abmessungen
			tauscher.AbmessungA = A;
			tauscher.AbmessungB = B; // Gesamtbreite Seitenanschluss einer Zu/Abluftseite
			tauscher.AbmessungH = H;
			tauscher.AbmessungD = D;
			tauscher.AbmessungE = E;
			tauscher.AbmessungL = L; // Gesamtbreite gerader Anschluss Aussen/Fortluftseite seitlich
			tauscher.Plattenabstand = plattenAbstand;

			tauscher.AbmessungC = null;
			if (tauscher.Bypass.MitBypass && tauscher.Bypass.Mittig || tauscher.AnzahlTeilungen > 0)
			{
				double bypassBreite = tauscher.BypassBreite ?? 0;
				if (tauscher.GegenstromTyp.HöhenTyp >= 106)
				{
					// Flachtyp: A ~= 2*CR-Typ-C
					int multiplikator = tauscher.Bypass.MitBypass || tauscher.AnzahlTeilungen > 0 ? 2 : 1; // 2x Bypass mittig oder Breitenteilung oder beides
					tauscher.AbmessungC = (tauscher.Breite - bypassBreite) / multiplikator;
				}
				else
				{
					tauscher.AbmessungC = (tauscher.Breite - bypassBreite) / (tauscher.AnzahlTeilungen + 1);
				}
			}

			// Zertifiziert
			tauscher.IstEuroventZertifiziert = tauscher.GegenstromTyp.Baureihe == GegenstromTypen.Baureihe.CR || (tauscher.GegenstromTyp.Baureihe == GegenstromTypen.Baureihe.CV && !(tauscher.GegenstromTyp.HöhenTyp > 95));
			tauscher.IstTüvZertifiziert = tauscher.GegenstromTyp.Baureihe == GegenstromTypen.Baureihe.CR && !(tauscher.GegenstromTyp.HöhenTyp > 95);
			if (tauscher.GegenstromTyp.Baureihe == GegenstromTypen.Baureihe.CR)
			{
				if (tauscher.GegenstromTyp.PlattenabstandTyp > 26)
				{
					tauscher.IstTüvZertifiziert = false;
				}
			}

			tauscher.IstHygZertifiziert = tauscher.GegenstromTyp.Baureihe == GegenstromTypen.Baureihe.CV && !(tauscher.GegenstromTyp.HöhenTyp > 95);
			tauscher.Preis = preis;
			tauscher.Währung = währung;
			tauscher.PreisFaktorenKundenID = kundenId;
			tauscher.PreisFaktorenZuletztGeändert = preisfaktorenZuletztGeändert;

			tauscher.Gewicht = gewicht == null ? (double?)null : Math.Round(gewicht.Value);
			tauscher.MaxDifferenzDruck = GegenstromUtilities.HoleMaximalenDifferenzDruckWert(tauscher.GegenstromTyp);
			tauscher.Einfriergrenze = BerechneEinfriergrenze(tauscher);
			BerechneDichtigkeitsdaten(tauscher);
			// Effektivität (Feuchte und Trocken)
			tauscher.ErgebnisAussenluftSensibleEffektivitätTrocken = BerechneEffektivität(tauscher.EintrittAussenluftMassenstrom, tauscher.EintrittAbluftMassenstrom, tauscher.T21, tauscher.T11, tauscher.ErgebnisAussenluftRückwärmezahlTrocken);
			tauscher.ErgebnisAussenluftSensibleEffektivitätFeucht = BerechneEffektivität(tauscher.EintrittAussenluftMassenstrom, tauscher.EintrittAbluftMassenstrom, tauscher.T21, tauscher.T11, tauscher.ErgebnisAussenluftRückwärmezahlFeucht);
			if (isCV)
			{
				tauscher.ErgebnisAussenluftLatenteEffektivität = BerechneEffektivität(tauscher.EintrittAussenluftMassenstrom, tauscher.EintrittAbluftMassenstrom, tauscher.T21, tauscher.T11, tauscher.ErgebnisAussenluftRückfeuchtezahl);
			}

			SetzeWarnungenUndHinweise(tauscher);
			double leistungsEffizienz;
			int HKLasse;
			bool istErp2018Erfüllt;
			double thermischeEffizienzErp2018;
			BerechneEffizienz(tauscher.GegenstromTyp, betriebsZustandAktiveBreite, betriebsZustandMasseAussenluft, tauscher.AustrittAussenluftMassenstrom, out leistungsEffizienz, out HKLasse, out istErp2018Erfüllt, out thermischeEffizienzErp2018);
			tauscher.ErgebnisAussenluftLeistungsEffizienz = leistungsEffizienz;
			tauscher.ErgebnisAussenluftHKlasse = HKLasse;
			tauscher.ErgebnisAussenluftIstErp2018Erfüllt = istErp2018Erfüllt;
			tauscher.ErgebnisAussenluftThermischeEffizienzErp2018 = thermischeEffizienzErp2018;

			tauscher.Berechnet = true;
			return WinpolyExceptionType.noError;
		}

		private static void BerechneDichtigkeitsdaten(Gegenstrom tauscher)
		{
			tauscher.DruckverlustErhöhungProzent = Druckverlusterhöhungen.BerechneDruckverlusterhöhungInProzent(tauscher.GegenstromTyp.Baureihe.ToString(), tauscher.GegenstromTyp.PlattenabstandTyp, tauscher.GegenstromTyp.HöhenTyp, tauscher.DifferenzDruck, tauscher.ErgebnisAussenluftDruckverlust);
			tauscher.DruckverlustErhöhungAbsolut = tauscher.ErgebnisAussenluftDruckverlust * tauscher.DruckverlustErhöhungProzent / MinAktiveBreite;

			tauscher.DichtigkeitOACF = 1;
			tauscher.DichtigkeitEATR = 0;
		}

		private static WinpolyExceptionType? KorrigiereBypass(ref double bypassBreite, bool mitKlappe, Gegenstrom tauscher, bool throwExceptions)
		{
			if (bypassBreite < HoleMinBypassBreite(mitKlappe, tauscher))
			{
				bypassBreite = HoleMinBypassBreite(mitKlappe, tauscher);
			}

			if (bypassBreite > HoleMaxBypassBreite(mitKlappe))
			{
				if (!throwExceptions)
				{
					return WinpolyExceptionType.BypassZuBreit;
				}
				throw new WinpolyException(WinpolyExceptionType.BypassZuBreit);
			}

			return null;
		}
		#endregion

		#region Konstanten
		internal static double MinSpaltGeschwindigkeit() { return 1.0; }
		internal static double MaxSpaltGeschwindigkeit() { return 18.0; }
		#endregion

		#region AllgemeineBerechnungsmethoden
		internal static System.Collections.Generic.List<Gegenstrom> BerechneMöglicheTauscher(Gegenstrom gegenstrom, SuchEinstellungen suchEinstellungen)
		{
			if (gegenstrom == null)
			{
				throw new ArgumentNullException("gegenstrom");
			}

			if (suchEinstellungen == null)
			{
				throw new ArgumentNullException("suchEinstellungen");
			}

			if (suchEinstellungen.Breite == null)
			{
				throw new WinpolyException(WinpolyExceptionType.BreiteUngültig);
			}
			if (suchEinstellungen.MaxDruckverlustEA == null || suchEinstellungen.MaxDruckverlustSA == null)
			{
				throw new WinpolyException(WinpolyExceptionType.MaximalerDruckverlustNichtDefiniert);
			}
			if (suchEinstellungen.VonWirkungsgrad == null)
			{
				throw new WinpolyException(WinpolyExceptionType.VorgabeWirkungsgradUngültig);
			}
			if (suchEinstellungen.BisWirkungsgrad == null)
			{
				throw new WinpolyException(WinpolyExceptionType.VorgabeWirkungsgradUngültig);
			}

			var results = new System.Collections.Generic.List<Gegenstrom>();

			var ctyp = gegenstrom.GegenstromTyp.Baureihe;
			foreach (var hoehenTyp in GegenstromUtilities.HoleMöglicheHöhenTypen(ctyp, null, null))
			{
				var ccTyp = gegenstrom.GegenstromTyp;

				foreach (var mittelTeilLaengenTyp in GegenstromUtilities.HoleMöglicheMittelTeilLängenTypen(ccTyp.Baureihe, hoehenTyp))
				{
					ccTyp = gegenstrom.GegenstromTyp;
					foreach (var plattenabstandTyp in GegenstromUtilities.HoleMöglichePlattenabstandTypen(ccTyp.Baureihe, null, hoehenTyp))
					{
						try
						{
							var g = GegenstromSerializer.CloneGegenstrom(gegenstrom, true, true);
							g.GegenstromTyp = new GegenstromTypBeschreibung(gegenstrom.GegenstromTyp.Baureihe, hoehenTyp, plattenabstandTyp);
							g.Breite = suchEinstellungen.Breite.Value;
							g.Bypass.BypassMöglichkeiten.KlappenMöglichkeiten = GegenstromUtilities.HoleKlappenMöglichkeiten(g.GegenstromTyp);
							g.Bypass.BypassMöglichkeiten.IstOhneBlechMöglich = GegenstromUtilities.HoleIstBypassOhneBlechMöglich(g.GegenstromTyp);
							g.Bypass.KorrigiereKlappen();
							g.Bypass.KorrigiereIstOhneBlech();
							BerechneTauscher(g, false);
							if (!g.Berechnet)
							{
								continue;
							}

							if (suchEinstellungen.MaxDiagonale != null)
							{
								var max = g.AbmessungE ?? g.AbmessungH;
								if (max > suchEinstellungen.MaxDiagonale.Value)
								{
									continue;
								}
							}

							// Druckverlust prüfen
							double druckverlustAussenluft, druckverlustAbluft;
							if (g.StromTyp == AllgemeineTypen.VolumenstromTyp.NennVolumen)
							{
								druckverlustAbluft = g.ErgebnisAbluftStandardDruckverlust;
								druckverlustAussenluft = g.ErgebnisAussenluftStandardDruckverlust;
							}
							else
							{
								druckverlustAbluft = g.ErgebnisAbluftDruckverlust;
								druckverlustAussenluft = g.ErgebnisAussenluftDruckverlust;
							}

							if (druckverlustAbluft > 1.1 * suchEinstellungen.MaxDruckverlustEA.Value)
							{
								continue;
							}

							if (druckverlustAussenluft > 1.1 * suchEinstellungen.MaxDruckverlustSA.Value)
							{
								continue;
							}

							// Wirkungsgrad prüfen
							double minWirkungsgrad = Math.Min(suchEinstellungen.VonWirkungsgrad.Value, suchEinstellungen.BisWirkungsgrad.Value);
							double maxWirkungsgrad = Math.Max(suchEinstellungen.VonWirkungsgrad.Value, suchEinstellungen.BisWirkungsgrad.Value);
							var wrg = suchEinstellungen.WirkungsgradTrocken ? g.ErgebnisAussenluftRückwärmezahlTrocken : g.ErgebnisAussenluftRückwärmezahlFeucht;
							wrg *= MinAktiveBreite;
							{
								if (wrg < minWirkungsgrad)
								{
									continue;
								}

								if (wrg > maxWirkungsgrad)
								{
									continue;
								}
							}

							results.Add(g);
						}
						catch (Exception)
						{
						}
					}
				}
			}

			if (results.Count == 0)
			{
				throw new WinpolyException(WinpolyExceptionType.keineLösung);
			}

			return results;
		}

		/// <summary>
		/// Berechnet den Druckverlust einer Seite des Tauschers
		/// </summary>
		/// <param name="typ">Typ des Tauschers</param>
		/// <param name="spaltGeschwindigkeit">Spaltgeschwindigkeit (\f3m/s\f0)</param>
		/// <param name="dichte">Dichte (\f3kg/m³\f0)</param>
		/// <returns>Druckverlust (\f3Pa\f0)</returns>
		public static double BerechneDruckverlust(GegenstromTypBeschreibung typ, double spaltGeschwindigkeit, double dichte)
		{
			return GegenstromDatenpunkte.HoleDruckverlust(typ, spaltGeschwindigkeit, dichte);
		}

		/// <summary>
		/// Berechnet die Temperaturrückwärmezahl eines Rekuperators
		/// </summary>
		/// <param name="typ">Typ des Rekuperators</param>
		/// <param name="aktiveBreite">Aktive Breite des Tauschers</param>
		/// <param name="masseAUL">Masse der Aussenluft</param>
		/// <param name="dichteAUL">Dichte der Aussenluft</param>
		/// <param name="masseABL">Masse der AUsluft</param>
		/// <param name="dichteABL">Dichte der Ausluft</param>
		/// <param name="berechneAULWirkungsgrad">Wenn \a true Aussenluftwirkungsgrad wird zurückgegeben, sonst Ausluftwirkungsgrad</param>
		/// <returns>Temperaturrückwärmezahl ohne Feuchtigkeitsangleich (näherungsweise auch die Rückfeuchtezahl)</returns>
		public static double BerechneTrockenWirkungsgrad(GegenstromTypBeschreibung typ, double aktiveBreite, double masseAUL, double dichteAUL, double masseABL, double dichteABL, bool berechneAULWirkungsgrad)
		{
			double mittelKWert1 = BerechneKWert(typ, BerechneSpaltGeschwindigkeit(typ, aktiveBreite, masseAUL, dichteAUL));
			double mittelKWert2 = BerechneKWert(typ, BerechneSpaltGeschwindigkeit(typ, aktiveBreite, masseABL, dichteABL));
			double mittelKWert = BerechneGemitteltenKWert(mittelKWert1, mittelKWert2);
			double heizfläche = BerechneHeizflächeInQuadratmeter(typ, aktiveBreite);
			double wirkungsgrad = BerechneWirkungsgrad(mittelKWert, heizfläche, masseAUL, masseABL, berechneAULWirkungsgrad);
			return wirkungsgrad;
		}

		/// <summary>
		/// Berechnet die Temperaturrückwärmezahl eines Rekuperators
		/// </summary>
		/// <param name="kWert">durchschnittlicher k-Wert \f3W/(m²*K)\f0</param>
		/// <param name="heizflächeInQuadratmeter">Heizfläche in Quadratmeter</param>
		/// <param name="masseAUL">Masse der Aussenluft</param>
		/// <param name="masseABL">Masse der AUsluft</param>
		/// <param name="berechneAULWirkungsgrad">Wenn \a true Aussenluftwirkungsgrad wird zurückgegeben, sonst Ausluftwirkungsgrad</param>
		/// <returns>Temperaturrückwärmezahl ohne Feuchtigkeitsangleich (näherungsweise auch die Rückfeuchtezahl)</returns>
		private static double BerechneWirkungsgrad(double kWert, double heizflächeInQuadratmeter, double masseAUL, double masseABL, bool berechneAULWirkungsgrad)
		{
			if (!berechneAULWirkungsgrad)
			{
				Swap(ref masseAUL, ref masseABL);
			}

			double minStrom = masseAUL;

			// 1004 ist die spezifische Wärmekapazität von feuchter Luft in J/(kg K).
			double specHeat = 1004;
			double massEfficiencyCoefficientPer10 = specHeat * minStrom;
			double massEfficiencyCoefficient = kWert * heizflächeInQuadratmeter / massEfficiencyCoefficientPer10;
			double wirkungsgrad;
			if (Math.Abs(masseAUL - masseABL) < 0.00001)
			{
				wirkungsgrad = massEfficiencyCoefficient / (1 + massEfficiencyCoefficient);
			}
			else
			{
				double kapazitätsRatio = masseAUL / masseABL;
				wirkungsgrad = (1 - Math.Exp(massEfficiencyCoefficient * (kapazitätsRatio - 1))) / (1 - kapazitätsRatio * Math.Exp(massEfficiencyCoefficient * (kapazitätsRatio - 1)));
			}

			return wirkungsgrad;
		}
		#endregion

		#region Bypassberechnungsmethoden
		/// <summary>
		/// Berechnet Bypassbreite in Millimeter (Nettobreite)
		/// </summary>
		/// <param name="typ">Typ des Tauschers</param>
		/// <param name="mitKlappe">false, wenn Bypass ohne Klappe genutzt werden soll.</param>
		/// <param name="breite">Gesamtbreite des Tauschers</param>
		/// <param name="bypassRahmenabzug">Der Bypassrahmenabzug</param>
		/// <param name="bypassLamellenüberdeckungsAbzug">Die Lamellenabdeckung</param>
		/// <param name="dichte">Dichte und Druckverlust von Aussenluft.</param>
		/// <param name="volumenstrom">Volumenstrom bzw. Geschwindigkeit der Aussenluft</param>
		/// <returns>Bypassbreite in mm</returns>
		private static double BerechneBypassBreite(GegenstromTypBeschreibung typ, bool mitKlappe, double breite, double bypassRahmenabzug, double bypassLamellenüberdeckungsAbzug, double dichte, double volumenstrom)
		{
			double minAktiveBreite = MinAktiveBreite;
			double bypassBreite = breite - minAktiveBreite - bypassRahmenabzug;

			bool run = true;
			while (run)
			{
				double bypassAktiveBreite = bypassBreite - bypassLamellenüberdeckungsAbzug;
				double bypassAnströmfläche = BerechneAnströmfläche(typ, bypassAktiveBreite);
				double bypassAnströmhöhe = bypassAnströmfläche / bypassAktiveBreite * Math.Pow(10, 6);

				/*
				 * Der Gegenstromtauscher-Bypass wird mit doppelter Hauptluftgeschwindigkeit angeströmt
				 */
				double hauptströmGeschwindigkeit = volumenstrom / 3600 / bypassAnströmfläche;
				double bypassAnströmgeschwindigkeit = hauptströmGeschwindigkeit * 2;
				double druckverlustErdgeschoss1 = BerechneDruckverlust(typ, bypassAnströmgeschwindigkeit, dichte);

				double lamellenHöhenanbzug = 10;
				if (mitKlappe)
				{
					lamellenHöhenanbzug = CRUtilities.HoleBypassLamellenHöhenabzug(typ);
				}

				double bypassDurchströmParameter1 = (bypassAnströmhöhe - lamellenHöhenanbzug) / 1000 * (minAktiveBreite / 1000);
				double bypassAnströmParameter = volumenstrom / 3600 / bypassDurchströmParameter1;


				double bypassDruckverlust = BerechneBypassDruckverlust(bypassAnströmParameter, dichte);
				double druckverlustVerhältnis = 1 / Math.Sqrt(1 + (druckverlustErdgeschoss1 - bypassDruckverlust) / bypassDruckverlust);
				run = Math.Abs((druckverlustErdgeschoss1 - bypassDruckverlust) / bypassDruckverlust) > 0.01;
				if (run)
				{
					minAktiveBreite *= druckverlustVerhältnis;
					bypassBreite = breite - minAktiveBreite - bypassRahmenabzug;
				}
			}

			double ergebnis = minAktiveBreite + bypassRahmenabzug;
			return Utilities.RoundNearest5(ergebnis);
		}

		/// <summary>
		/// Bestimmt die Anströmgeschwindigkeit im Bypass.
		/// </summary>
		/// <param name="bypassBreite">Bypassbreite</param>
		/// <param name="bypassRahmenabzug">Bypass-Rahmenabzug</param>
		/// <param name="mitKlappe">Ob die Klappe mit verschlossenen Lamellen ein Teil des Anströmbereichs ist oder nicht.</param>
		/// <param name="typ">Der Tauschertyp</param>
		/// <param name="volumenstrom">Volumenstrom der durch den Bypass fliesst.</param>
		/// <returns>Anströmgeschwindigkeit im Bypass</returns>
		internal static double BerechneBypassAnströmgeschwindigkeit(GegenstromTypBeschreibung typ, bool mitKlappe, double bypassBreite, double bypassRahmenabzug, double volumenstrom)
		{
			double bypassAktiveBreite = bypassBreite - bypassRahmenabzug;
			double anströmHöhe = CRUtilities.HoleAnströmhöhe(typ);
			double lamellenÖffnungAbzug = 10; // Offene Lamellen: Geschwindigkeits-Freier-Anströmraum
			if (mitKlappe)
			{
				lamellenÖffnungAbzug = CRUtilities.HoleBypassLamellenHöhenabzug(typ);
			}

			double bypassAnströmFläche = (anströmHöhe - lamellenÖffnungAbzug) / 1000 * (bypassAktiveBreite / 1000);
			double bypassAnströmgeschwindigkeit = volumenstrom / 3600 / bypassAnströmFläche;
			return bypassAnströmgeschwindigkeit;
		}

		/// <summary>
		/// Berechnet den Druckverlust im Bypass
		/// </summary>
		/// <param name="vBypass">Geschwindigkeit im Bypass in m/s</param>
		/// <param name="dichte">Dichte der strömenden Luft</param>
		/// <returns>Druckverlust in Pa</returns>
		private static double BerechneBypassDruckverlust(double vBypass, double dichte)
		{
			// Der Faktor 1.35 ist der Widerstandsbeiwert einer gelochten Blende.
			double ergebnis = 1.35 * dichte / 2 * vBypass * vBypass;

			return ergebnis;
		}
		#endregion

		#region PublicHilfsmethoden
		/// <summary>
		/// Mindest-Bypass-Breite in mm (Nettobreite)
		/// </summary>
		/// <param name="mitKlappe">Wenn false, wird der Bypass ohne Klappen genutzt.</param>
		/// <param name="gegenstrom">Dieser Parameter wird genutzt, um die kundenspezifische minimale Bypassbreite auszulesen (sofern vorhanden).</param>
		/// <param name="spezialKundenBreiteErlauben">Normalerweise werden kundenspezifische Sonderfälle einbezogen. Wenn die rückgegebene Mindestbreite
		/// verwendet wird um die minimale Breite eines Datensatzes zu definieren, muss es jedoch entfallen: In diesem Falle ist der Parameter auf 'false' zu setzen.
		/// </param>
		/// <returns></returns>
		public static double HoleMinBypassBreite(bool mitKlappe, Gegenstrom gegenstrom, bool spezialKundenBreiteErlauben = true)
		{
			if (!mitKlappe)
			{
				return 50;
			}

			if (spezialKundenBreiteErlauben)
			{
				var speziell = HoleMinBypassBreiteFürSpezialTyp(gegenstrom);
				if (speziell != null)
				{
					return speziell.Value;
				}
			}

			return 105;
		}

		/// <summary>
		/// Gibt die maximal einstellbare Bypassbreite zurück
		/// </summary>
		/// <param name="mitKlappe">Wenn false, wird der Bypass ohne Klappen genutzt.</param>
		/// <returns></returns>
		public static double HoleMaxBypassBreite(bool mitKlappe)
		{
			return 400;
		}
		#endregion

		#region Hilfsmethoden für Unterklassen
		/// <summary>
		/// Berechnet die Feuchte Rückwärmezahl eines Rekuperators
		/// </summary>
		/// <param name="trockenRWZ">Trockene Rückwärmezahl</param>
		/// <param name="deltaEintrittsTemperaturen">Differenz zwischen den Temperaturen der einströmenden Luft</param>
		/// <param name="relativeFeuchte">Relative Feuchte</param>
		/// <param name="typFaktor">PWT/PWS Faktor</param>
		/// <returns>Ergebnis wird nie grösser als \f30.963\f0.</returns>
		public static double BerechneFeuchtWirkungsgrad(double trockenRWZ, double deltaEintrittsTemperaturen, double relativeFeuchte, double typFaktor)
		{
			// Temperaturdifferenz in richtiger Weise aufbereiten.
			double temperatur = deltaEintrittsTemperaturen;
			double feuchte = relativeFeuchte - 57;
			if (temperatur < 0)
			{
				temperatur *= -1;
			}

			if (temperatur == 0)
			{
				temperatur = 1;
			}

			double logTemperatur = Math.Log10(temperatur) - 1.5;
			const double A = 0.00480395;
			const double B = 0.2839955;
			const double C = 0.00002496702;
			const double D = 0.00167073;
			const double E = 0.2037419;
			double f = 1.116628 + A * feuchte + B * logTemperatur + C * feuchte * feuchte + D * feuchte * logTemperatur - E * logTemperatur * logTemperatur;
			if (relativeFeuchte < 10)
			{
				f = 1;
			}

			if (f < 1)
			{
				f = 1.00001;
			}

			f = Math.Truncate(f) + (f - Math.Truncate(f)) * typFaktor;

			if (trockenRWZ > m_MaxRückWärmezahl)
			{
				trockenRWZ = m_MaxRückWärmezahl;
			}

			double erg = trockenRWZ * f;
			if (erg > m_MaxRückWärmezahl)
			{
				erg = m_MaxRückWärmezahl;
			}

			return erg;
		}
		#endregion

		#region Hilfsmethoden
		/// <summary>
		/// Berechnet den k-Wert bei einer gegebenen Spaltgeschwindigkeit
		/// </summary>
		/// <param name="typ">Typ des Rekuperators</param>
		/// <param name="spaltGeschwindigkeit">Spaltgeschwindigkeit (\f3m/s\f0)</param>
		/// <returns>k-Wert (\f3W/(m²*K)\f0)</returns>
		public static double BerechneKWert(GegenstromTypBeschreibung typ, double spaltGeschwindigkeit)
		{
			return GegenstromDatenpunkte.HoleKWert(typ, spaltGeschwindigkeit);
		}

		/// <summary>
		/// Bestimmt die Spaltgeschwindigkeit
		/// </summary>
		/// <param name="typ">Der Gegenstromtyp</param>
		/// <param name="aktiveBreite">Aktive Breite des Gegenstromtauschers</param>
		/// <param name="masseProSekunde">Masse pro Sekunde</param>
		/// <param name="dichte">Dichte der Luft</param>
		/// <returns>Spaltgeschwindigkeit</returns>
		private static double BerechneSpaltGeschwindigkeit(GegenstromTypBeschreibung typ, double aktiveBreite, double masseProSekunde, double dichte)
		{
			double geschw = BerechneAnströmGeschwindigkeit(typ, aktiveBreite, masseProSekunde, dichte);
			return geschw * 2;
		}

		/// <summary>
		/// Bestimmt die Anströmgeschwindigkeit
		/// </summary>
		/// <param name="typ">Der Gegenstromtyp</param>
		/// <param name="aktiveBreite">Aktive Breite des Gegenstromtauschers</param>
		/// <param name="masseProSekunde">Masse pro Sekunde</param>
		/// <param name="dichte">Dichte der Luft</param>
		/// <returns>Anströmgeschwindigkeit</returns>
		internal static double BerechneAnströmGeschwindigkeit(GegenstromTypBeschreibung typ, double aktiveBreite, double masseProSekunde, double dichte)
		{
			double volumenstrom = masseProSekunde / dichte;
			double anströmfläche = BerechneAnströmfläche(typ, aktiveBreite);
			double geschw = volumenstrom / anströmfläche;
			return geschw;
		}

		/// <summary>
		/// Bestimmt die Anströmfläche
		/// </summary>
		/// <param name="typ">Der Gegenstromtyp</param>
		/// <param name="aktiveBreite">Aktive Breite des Gegenstromtauschers</param>
		/// <returns>Anströmfläche</returns>
		private static double BerechneAnströmfläche(GegenstromTypBeschreibung typ, double aktiveBreite)
		{
			return CRUtilities.HoleAnströmfläche(typ, aktiveBreite);
		}

		/// <summary>
		/// Bestimmt die Heizfläche eines Tauschers [m²].
		/// </summary>
		/// <param name="typ">Der Gegenstromtyp</param>
		/// <param name="aktiveBreite">Aktive Breite des Gegenstromtauschers</param>
		/// <returns></returns>
		private static double BerechneHeizflächeInQuadratmeter(GegenstromTypBeschreibung typ, double aktiveBreite)
		{
			return GegenstromUtilities.HoleHeizflächeInQuadratmeter(typ, aktiveBreite);
		}

		/// <summary>
		/// Berechnet den gemittelten k Wert für einen Gegenstrom-Wärmetauscher
		/// </summary>
		/// <param name="kWert1">Ein k-Wert (Ein- oder Austritt)</param>
		/// <param name="kWert2">Der andere k-Wert (Ein- oder Austritt)</param>
		/// <returns>gemittelter k Wert \f3W/(m²*K)\f0</returns>
		private static double BerechneGemitteltenKWert(double kWert1, double kWert2)
		{
			var mittel = 1 / ((1 / (2 * kWert1)) + (1 / (2 * kWert2)));
			return mittel;
		}

		/// <summary>
		/// Methode zur Berechnung des Gewichts
		/// </summary>
		/// <param name="typ">Tauscher-Typ-Beschreibung</param>
		/// <param name="bypass">Bypass-Beschreibung</param>
		/// <param name="bypassBreite">Nettobreite des Bypass (inkl. Überdeckung)</param>
		/// <param name="teilBreite">Teilbreite</param>
		/// <param name="anzahlTeilProdukte">Anzahl an Tauscher-Produkten</param>
		/// <returns>Gewicht in kg</returns>
		private static double? BerechneGewicht(GegenstromTypBeschreibung typ, BypassBeschreibung bypass, double? bypassBreite, double teilBreite, int anzahlTeilProdukte)
		{
			double gewicht = 0;

			GegenstromGewichte.GegenstromGewichtPosition si = GegenstromGewichte.HoleGewichtPosition(typ, GegenstromGewichte.GruppenTyp.Basis);

			if (si?.GrundGewicht == null || si.MillimeterGewicht == null)
			{
				return null;
			}

			gewicht = si.GrundGewicht.Value + teilBreite * si.MillimeterGewicht.Value;

			double bypGewicht = 0;
			double bypKlappeGewicht = 0;
			double bypKonsoleGewicht = 0;

			if (bypass != null && bypass.MitBypass && !bypass.OhneBlech)
			{
				if (si.BypassGrundGewicht == null || si.BypassMillimeterGewicht == null)
				{
					return null;
				}

				bypGewicht = si.BypassGrundGewicht.Value + si.BypassMillimeterGewicht.Value * bypassBreite.Value;

				double klappenBreite = teilBreite * anzahlTeilProdukte + bypassBreite.Value;

				if (!bypass.OhneKlappe)
				{
					string klappenMaterial = "UNBEKANNT";
					if (bypass.Klappenmaterial == BypassTypen.BypassKlappenmaterial.AluRALbeschichtet || bypass.Klappenmaterial == BypassTypen.BypassKlappenmaterial.Unbekannt || bypass.Klappenmaterial == BypassTypen.BypassKlappenmaterial.AluSilikonVerdichtet)
					{
						klappenMaterial = "ALU";
					}

					var position = GegenstromGewichte.HoleGewichtPosition(typ, GegenstromGewichte.GruppenTyp.BypKlappe, klappenMaterial);

					if (position?.GrundGewicht == null || position.MillimeterGewicht == null)
					{
						return null;
					}

					bypKlappeGewicht = position.GrundGewicht.Value + klappenBreite * position.MillimeterGewicht.Value;

					if (bypass.Antriebsposition == BypassTypen.BypassAntriebsposition.InnenliegendeAntriebswelle)
					{
						var position2 = GegenstromGewichte.HoleGewichtPosition(typ, GegenstromGewichte.GruppenTyp.BypKonsole);
						if (position2?.GrundGewicht == null)
						{
							return null;
						}
						bypKonsoleGewicht = position2.GrundGewicht.Value;
					}
				}
			}

			var endGewicht = (anzahlTeilProdukte * gewicht) + bypGewicht + bypKlappeGewicht + bypKonsoleGewicht;
			return endGewicht;
		}

		/// <summary>
		/// Berechnet den PWT/PWS-Faktor
		/// </summary>
		/// <param name="typ">Gegenstrom Typ</param>
		/// <returns>Den PWT/PWS-Faktor</returns>
		private static double BerechneRWZFeuchtFaktor(GegenstromTypBeschreibung typ)
		{
			return GegenstromKonstanten.HoleRWZFeuchtFaktor(typ);
		}
		#endregion

		#region Gültigkeitsprüfungen
		/// <summary>
		/// Berechnet die Anzahl der Breiten- bzw. Hubteilungen (Schnitte)
		/// </summary>
		/// <param name="typ">Der Tauschertyp</param>
		/// <param name="breite">Die Breite des Tauschers</param>
		/// <param name="bypassBreite">Wie breit der Bypass ist</param>
		/// <returns>Anzahl der Schnitte</returns>
		internal static int BerechneAnzahlTeilungen(GegenstromTypBeschreibung typ, double breite, double bypassBreite)
		{
			if (typ.HöhenTyp < 106)
			{
				double teilMax = typ.Baureihe == GegenstromTypen.Baureihe.CR ? 950 : 1000;
				double effektiveBreite = breite - bypassBreite;

				if (effektiveBreite <= teilMax)
				{
					return 0;
				}

				if (effektiveBreite <= 2 * teilMax)
				{
					return 1;
				}

				return 2;
			}
			if (breite <= 2600)
			{
				return 0;
			}
			if (breite <= 5200)
			{
				return 1;
			}
			throw new WinpolyException(WinpolyExceptionType.BreiteUngültig);
		}
		#endregion

		#region Berechnungen der Abmessungen
		/// <summary>
		/// Berechnet die Abmessung eines Tauschers
		/// </summary>
		/// <param name="typ">Der Tauschertyp</param>
		/// <param name="bypass">Bypass-Beschreibung</param>
		/// <param name="a">Es entspricht der Lage des seitlichen Anschlusses vom Boden ausgehend.</param>
		/// <param name="h">Außenluft- und Fortluft-Anschluss befinden sich unten in der Mitte.</param>
		/// <param name="d">Die Abmessung von der Rückseite des Tauschers bis zum seitlichen Anschluss und ist bei allen Typen auf beiden Seiten gleich.</param>
		/// <param name="plattenAbstand">Plattenabstand in mm</param>
		/// <param name="e">Ergibt sich aus Plattenhöhe + 45 mm (maximale Einbautiefe im Kanal). Bei Flachtypen ergibt sich E = Plattenhöhe + 51 mm</param>
		/// <param name="l">Ergibt sich aus Plattenbreite + 45 mm (maximale Einbautiefe im Kanal). Bei Flachtypen ergibt sich L = Plattenbreite + 51 mm</param>
		public static void BerechneAbmessungen(GegenstromTypBeschreibung typ, BypassBeschreibung bypass, out double a, out double h, out double d, out double plattenAbstand, out double? e, out double? l)
		{
			CRUtilities.HoleAbmessungen(typ, out a, out h, out d);
			plattenAbstand = GegenstromUtilities.BerechnePlattenabstand(typ.Baureihe, typ.HöhenTyp, typ.PlattenabstandTyp);

			if (bypass.MitBypass && !bypass.OhneKlappe)
			{
				if (typ.HöhenTyp >= 106)
				{
					e = h + 51;
					l = a + 51;
					return;
				}

				e = h + 45;
				l = a + 45;
			}
			else
			{
				e = null;
				l = null;
			}
		}
		#endregion

		#region Ein/Ausgangslufteigenschaften berechnen
		/// <summary>
		/// Berechnet die Ausgangslufteigenschaften
		/// </summary>
		/// <param name="typ">Der Tauschertyp</param>
		/// <param name="absoluteFeuchte11">absolute Feuchte abluft eintritt</param>
		/// <param name="masse11">Masse der Abluft am Eintritt</param>
		/// <param name="t11">Temperatur der Abluft am Eintritt</param>
		/// <param name="absoluteFeuchte21">absolute Feuchte der Aussenluft am Eintritt</param>
		/// <param name="masse21">Masse der Aussenluft am Eintritt</param>
		/// <param name="t21">Temperatur der Aussenluft am Eintritt</param>
		/// <param name="rwzFeuchtErwärmendeSeite">Mittlere erwärmende Seite RWZ bei feuchtem betrieb</param>
		/// <param name="rwzTrockenErwärmendeSeite">Mittlere erwärmende Seite RWZ bei trockenem betrieb</param>
		/// <param name="höheÜberMeer">Höhe über Meer</param>
		/// <param name="aktiveBreite">The active width</param>
		/// <param name="stromTyp">Volumenstromtyp der Berechnung</param>
		/// <param name="absoluteFeuchte12">absolute Feuchte Abluft am Austritt</param>
		/// <param name="kondensatMenge12">kondensat menge abluft</param>
		/// <param name="t12">Temperatur Abluft am Austritt</param>
		/// <param name="t12Trocken">Temperatur Abluft am Austritt trocken</param>
		/// <param name="absoluteFeuchte22">Feuchte Aussenluft am Austritt</param>
		/// <param name="kondensatMenge22">kondensat menge aussenluft</param>
		/// <param name="t22">Temperatur Aussenluft am Austritt</param>
		/// <param name="t22Trocken">Temperatur Aussenluft am Austritt trocken</param>
		private static void BerechneAustrittsWerte(GegenstromTypBeschreibung typ, double absoluteFeuchte11, double masse11, double t11, double absoluteFeuchte21, double masse21, double t21, ref double rwzFeuchtErwärmendeSeite, double rwzTrockenErwärmendeSeite, double höheÜberMeer, double aktiveBreite, AllgemeineTypen.VolumenstromTyp stromTyp, out double absoluteFeuchte12, out double kondensatMenge12, out double t12, out double t12Trocken, out double absoluteFeuchte22, out double kondensatMenge22, out double t22, out double t22Trocken)
		{
			double kapazitätsRatio = masse11 / masse21;
			HX hx = new HX(höheÜberMeer);
			bool istVertauscht = false;

			if (t11 < t21)
			{
				istVertauscht = true;

				Swap(ref absoluteFeuchte11, ref absoluteFeuchte21);
				Swap(ref masse11, ref masse21);
				Swap(ref t11, ref t21);

				kapazitätsRatio = 1 / kapazitätsRatio;
			}

			bool isCv = typ.Baureihe == GegenstromTypen.Baureihe.CV;

			t22Trocken = (t11 - t21) * rwzTrockenErwärmendeSeite + t21;
			if (isCv)
			{
				t22 = t22Trocken; // CV hat immer die gleiche Temperatur-RWZ trocken / feucht
			}
			else
			{
				t22 = (t11 - t21) * rwzFeuchtErwärmendeSeite + t21;
			}

			double wirklicheErwärmendeSeiteFeuchteRkzEndpunkt = 0;

			if (isCv)
			{
				// Theoretische Rückfeuchtezahl berechnen
				double d21Beginn = GegenstromUtilities.BerechneDichteFürBerechnung(t11, höheÜberMeer, absoluteFeuchte11, AllgemeineTypen.VolumenstromTyp.EffektivesVolumen);
				double d11Beginn = GegenstromUtilities.BerechneDichteFürBerechnung(t21, höheÜberMeer, absoluteFeuchte21, AllgemeineTypen.VolumenstromTyp.EffektivesVolumen);
				
				double dichte11, dichte21;
				
				dichte11 = d21Beginn;
				dichte21 = d11Beginn;
				if (stromTyp == AllgemeineTypen.VolumenstromTyp.StandardVolumen)
				{
					// Bei Standard-Volumen wird mit der Standard-Dichte gerechnet.
					dichte11 = HXFormeln.BerechneStandardVolumenDichte(höheÜberMeer);
					dichte21 = dichte11;
				}

				double vAbgleichTheoretischeRkz = BerechneTheoretischeRückfeuchtzahl(typ, aktiveBreite, rwzTrockenErwärmendeSeite, t11, masse11, dichte11, t21, masse21, dichte21);

				const double x1 = 1;
				const double x2 = 1;
				double absFAbwärmeBeginnErwärmendeSeite = (absoluteFeuchte11 - absoluteFeuchte21) / (istVertauscht ? x2 : x1);
				double absFAbwärmeBeginnAbkühlendeSeite = (absoluteFeuchte11 - absoluteFeuchte21) / kapazitätsRatio;

				// Beachte: Diese Feuchte ist noch vom Eintrittszustand der Aussenluft aus...
				double theoretischerAbkühlendeSeiteFeuchteRkzEndpunkt = absoluteFeuchte21 + absFAbwärmeBeginnErwärmendeSeite * vAbgleichTheoretischeRkz;
				
				double sättigungsDampfdruckBeiTUndSättigung = hx.FeuchteBerechnenAusTempUndRLF(t22, 100);
                absoluteFeuchte22 = Math.Max(0, Math.Min(theoretischerAbkühlendeSeiteFeuchteRkzEndpunkt, sättigungsDampfdruckBeiTUndSättigung));
				if (absoluteFeuchte22 == sättigungsDampfdruckBeiTUndSättigung)
				{
                    if (absoluteFeuchte22 != 0)
                    {
                        // Wenn an der gesätigten Grenze: Lieber die Temperaturen gewinnen lassen, da RWZ ja fix ist. Deshalb Feuchte etc. anpassen.
                        vAbgleichTheoretischeRkz = (absoluteFeuchte21 - absoluteFeuchte22) / (absoluteFeuchte21 - absoluteFeuchte11);
                    }
				}

				wirklicheErwärmendeSeiteFeuchteRkzEndpunkt = absoluteFeuchte11 - absFAbwärmeBeginnAbkühlendeSeite * vAbgleichTheoretischeRkz;
			}
			else
			{
				absoluteFeuchte22 = absoluteFeuchte21;
			}
			kondensatMenge22 = 0;

			t12Trocken = (((t21 - t11) / kapazitätsRatio) * rwzTrockenErwärmendeSeite) + t11;

			if (t11 > 100)
			{
				// Kein BAK
				t12 = t12Trocken;
				kondensatMenge12 = 0;
				absoluteFeuchte12 = 0;
			}
			else
			{
				// BAK
				double e21 = GegenstromUtilities.BerechneEnthalpieAusTempUndFeuchte(t21, absoluteFeuchte21);
				double e22 = GegenstromUtilities.BerechneEnthalpieAusTempUndFeuchte(t22, absoluteFeuchte22);
				double dE2 = (e22 - e21) / kapazitätsRatio; // Abfall der Enthalpie der Zuluft, auf die Menge der Abluft bezogen
				double e11 = GegenstromUtilities.BerechneEnthalpieAusTempUndFeuchte(t11, absoluteFeuchte11);
				double e12 = e11 - dE2;
				double rlf12 = hx.RLFBerechnenAusEnthalpieUndFeuchte(e12, isCv ? wirklicheErwärmendeSeiteFeuchteRkzEndpunkt : absoluteFeuchte11);

				if (isCv)
				{
					t12 = t12Trocken; // Cv hat immer die gleichen Temperatur-RWZs trocken / feucht
				}
				else
				{
					t12 = hx.TemperaturBerechnenAusEnthalpieUndRLF(e12, rlf12);
				}

				absoluteFeuchte12 = hx.FeuchteBerechnenAusTempUndRLF(t12, rlf12);

				if (rlf12 < 100)
				{
					if (Math.Abs(rwzFeuchtErwärmendeSeite - rwzTrockenErwärmendeSeite) > 0.0001)
					{
						rwzFeuchtErwärmendeSeite = rwzTrockenErwärmendeSeite;
						BerechneAustrittsWerte(typ, absoluteFeuchte11, masse11, t11, absoluteFeuchte21, masse21, t21, ref rwzFeuchtErwärmendeSeite, rwzTrockenErwärmendeSeite, höheÜberMeer, aktiveBreite, stromTyp, out absoluteFeuchte12, out kondensatMenge12, out t12, out t12Trocken, out absoluteFeuchte22, out kondensatMenge22, out t22, out t22Trocken);
						if (istVertauscht)
						{
							Swap(ref absoluteFeuchte12, ref absoluteFeuchte22);
							Swap(ref kondensatMenge12, ref kondensatMenge22);
							Swap(ref t12, ref t22);
							Swap(ref t12Trocken, ref t22Trocken);
						}
						return;
					}
					// Kein BAK
					kondensatMenge12 = 0;

					absoluteFeuchte12 = isCv ? wirklicheErwärmendeSeiteFeuchteRkzEndpunkt : absoluteFeuchte11;
					t12 = t12Trocken;
				}
				else
				{
					// BAK
					double abfallF = (isCv ? wirklicheErwärmendeSeiteFeuchteRkzEndpunkt : absoluteFeuchte11) - absoluteFeuchte12;
					kondensatMenge12 = abfallF * masse11 * 3.6;
				}
			}

			if (istVertauscht)
			{
				Swap(ref absoluteFeuchte12, ref absoluteFeuchte22);
				Swap(ref kondensatMenge12, ref kondensatMenge22);
				Swap(ref t12, ref t22);
				Swap(ref t12Trocken, ref t22Trocken);
			}
		}

		/// <summary>
		/// Swappt die Parameter (double)
		/// </summary>
		/// <param name="value1">Wird zu <paramref name="value2"/></param>
		/// <param name="value2">Wird zu <paramref name="value1"/></param>
		private static void Swap(ref double value1, ref double value2)
		{
			double temp = value1;
			value1 = value2;
			value2 = temp;
		}
		#endregion

		#region Methoden zum Leistungsberechnen
		/// <summary>
		/// Berechnet die Leistung des Tauschers
		/// </summary>
		/// <param name="t11">Temperatur Abluft am Eintritt</param>
		/// <param name="t12">Temperatur Abluft am Austritt</param>
		/// <param name="m11">Masse der Abluft am Eintritt</param>
		/// <param name="t21">Temperatur Aussenluft am Eintritt</param>
		/// <param name="t22">Temperatur Aussenluft am Austritt</param>
		/// <param name="m21">Masse Aussenluft am Eintritt</param>
		/// <param name="rwzTrocken">Trockene Rückwärmezahl</param>
		/// <param name="rwzFeucht">Feuchte Rückwärmezahl</param>
		/// <param name="leistungFeucht">Im feuchten Betrieb erbrachte Leistung</param>
		/// <param name="leistungTrocken">Im trockenen Betrieb erbrachte Leistung</param>
		private static void BerechneLeistungÜberTemperaturen(double t11, double t12, double m11, double t21, double t22, double m21, double rwzTrocken, double rwzFeucht, out double leistungFeucht, out double leistungTrocken)
		{
			// gerechnet wird mit der erwärmten Luftseite
			if (t11 > t21)
			{
				// Leistung = feuchte Zuluft
				leistungFeucht = m21 * 1.004832 /*Wärmekapazität für feuchte Luft kJ/(kg K)*/ * (t22 - t21);
			}
			else
			{
				// Leistung = feuchte Abluft
				leistungFeucht = -1 * m11 * 1.004832 /*Wärmekapazität für feuchte Luft kJ/(kg K)*/ * (t12 - t11);
			}

			// Leistung = trockene Zuluft
			leistungTrocken = leistungFeucht * rwzTrocken / rwzFeucht;
		}

		/// <summary>
		/// Berechnet die Leistung des Tauschers über Enthalpien
		/// </summary>
		/// <param name="m21">Masse Aussenluft am Eintritt</param>
		/// <param name="enth21">Enthalpie Aussenluft am Eintritt in kJ/kg</param>
		/// <param name="enth22">Enthalpie Aussenluft am Austritt in kJ/kg</param>
		/// <param name="leistungFeucht">Im feuchten Betrieb erbrachte Leistung</param>
		/// <param name="leistungTrocken">Im trockenen Betrieb erbrachte Leistung</param>
		private static void BerechneLeistungÜberEnthalpien(double m21, double enth21, double enth22, out double leistungFeucht, out double leistungTrocken)
		{
			leistungFeucht = Math.Abs(m21 * (enth22 - enth21));
			leistungTrocken = leistungFeucht;
		}
		#endregion

		#region Hilfsmethoden zur Preisberechnung
		/// <summary>
		/// Berechnet den Preis des Tauschers
		/// </summary>
		/// <param name="tauscher">Der Tauscher</param>
		/// <param name="preis">Berechneter Preis</param>
		/// <param name="währung">Die Währung des Preises</param>
		/// <param name="kundenID">Die Kunden-ID</param>
		/// <param name="preisfaktorenZuletztGeändert">Aktualität der Kundenfaktoren</param>
		internal static void BerechnePreis(Gegenstrom tauscher, out double? preis, out string währung, out string kundenID, out DateTime? preisfaktorenZuletztGeändert)
		{
			preis = null;
			währung = null;
			kundenID = null;
			preisfaktorenZuletztGeändert = null;
			if (AllgemeineParameter.KundenfaktorenRP == null)
			{
				return;
			}
			var ptype = tauscher.ProduktTyp;
			if (tauscher.Bypass.MitBypass && !tauscher.Bypass.OhneKlappe)
			{
				ptype = ptype.Substring(0, 2) + "BY" + ptype.Substring(2);
			}

			string waehrung;
			double? kundenWaehrungsFaktorEuro;
			double? kundenWaehrungsFaktorFranken;
			var basisKundenFaktor = HoleKundenFaktorBasis(tauscher, AllgemeineParameter.KundenfaktorenRP, ptype, out waehrung, out kundenWaehrungsFaktorEuro, out kundenWaehrungsFaktorFranken);
			if (basisKundenFaktor == null && AllgemeineParameter.KundenfaktorenRPAlternativ != null)
			{
				basisKundenFaktor = HoleKundenFaktorBasis(tauscher, AllgemeineParameter.KundenfaktorenRPAlternativ, ptype, out waehrung, out kundenWaehrungsFaktorEuro, out kundenWaehrungsFaktorFranken);
			}

			if (basisKundenFaktor == null)
			{
				return;
			}

			if (kundenWaehrungsFaktorFranken == null)
			{
				return;
			}

			var t = GegenstromPreise.HoleTypPreise(tauscher.GegenstromTyp);

			if (t == null)
			{
				return;
			}

			GegenstromPreise.BypassPreise bypasspreise = null;
			GegenstromPreise.KlappenPreise klappenpreise = null;

			if (tauscher.Bypass.BypassTyp != BypassTypen.BypasssType.OhneBypass && !tauscher.Bypass.OhneBlech)
			{
				bypasspreise = GegenstromPreise.HoleBypassPreise(tauscher.GegenstromTyp);

				if (bypasspreise == null)
				{
					return;
				}

				if (!tauscher.Bypass.OhneKlappe)
				{
					klappenpreise = GegenstromPreise.HoleKlappenPreise(tauscher.GegenstromTyp, tauscher.Bypass.Mittig);

					if (klappenpreise == null)
					{
						return;
					}
				}
			}

			double einstellungsFaktor = AllgemeineParameter.Einstellungen.Faktor;
			int breitenteilung = tauscher.AnzahlTeilungen + 1;
			int breite = Convert.ToInt32(tauscher.NettoBreite);
			if (tauscher.AnzahlTeilungen > 0)
			{
				breite = (int)tauscher.NettoBreite / breitenteilung;
			}

			double? basispreis = null;
			String basispreisWaehrung = "";
			double? basispreisKW = null;

			basispreis = BerechneBreitenPreis(t, breite, out basispreisWaehrung);
			if (basispreis == null)
			{
				return;
			}

			basispreis *= breitenteilung;
			
			basispreisKW = BerechneKundenwährungPreis(basispreis, basispreisWaehrung, kundenWaehrungsFaktorEuro.Value, kundenWaehrungsFaktorFranken.Value);

			double bypasspreis = 0;
			String bypasspreisWaehrung = "";
			double bypasspreisKW = 0;

			double klappepreis = 0;
			String klappepreisWaehrung = "";
			double klappepreisKW = 0;

			if (tauscher.Bypass.MitBypass && !tauscher.Bypass.OhneBlech)
			{
				double? bp = BerechneBreitenPreis(bypasspreise, Convert.ToInt32(tauscher.BypassBreite.Value), out bypasspreisWaehrung);
				if (bp == null)
				{
					return;
				}

				bypasspreis = bp.Value;
				double? bpKw = BerechneKundenwährungPreis(bypasspreis, bypasspreisWaehrung, kundenWaehrungsFaktorEuro.Value, kundenWaehrungsFaktorFranken.Value);
				if (bpKw == null)
				{
					return;
				}

				bypasspreisKW = bpKw.Value;

				if (!tauscher.Bypass.OhneKlappe)
				{
					var klappenBreite = tauscher.Breite - 60;
					var kp = BerechneBreitenPreis(klappenpreise, klappenBreite, out klappepreisWaehrung);
					if (kp == null)
					{
						return;
					}

					klappepreis = kp.Value;
					var kpKw = BerechneKundenwährungPreis(klappepreis, klappepreisWaehrung, kundenWaehrungsFaktorEuro.Value, kundenWaehrungsFaktorFranken.Value);
					if (kpKw == null)
					{
						return;
					}

					klappepreisKW = kpKw.Value;
				}
			}

			double transportKosten = 0;
			double transportfaktor = 0;
			if (tauscher.Bypass.MitBypass && !tauscher.Bypass.OhneKlappe)
			{
				var trpreise = GegenstromPreise.HoleTransportPreise(tauscher.GegenstromTyp);
				if (trpreise != null)
				{
					if (trpreise.Preis != null)
					{
						transportKosten = trpreise.Preis.Value;
						var tf = Utilities.HoleKundenFaktorFeature(AllgemeineParameter.KundenfaktorenRP, "CR_TRANSPORT");
						if (tf != null)
						{
							transportfaktor = tf.Value;
						}
						else
						{
							transportfaktor = 1;
						}
					}
				}
			}

			double endPreis = (basispreisKW.Value + bypasspreisKW + klappepreisKW) * basisKundenFaktor.Value * einstellungsFaktor + (kundenWaehrungsFaktorEuro.Value * einstellungsFaktor * transportKosten * transportfaktor);

			if (PWTPreise.SindDatenVonExternerDatei || Debugger.IsAttached)
			{
				if (tauscher.ProjektDaten != null)
				{
					var hinweise = new StringBuilder();
					ZeileHinzufügen(hinweise, "Gerät Ohne Bypass Basis: ", basispreis.Value, basispreisWaehrung, basispreisKW.Value);
					ZeileHinzufügen(hinweise, "Bypass Basis: ", bypasspreis, bypasspreisWaehrung, bypasspreisKW);
					ZeileHinzufügen(hinweise, "Bypass Klappen: ", klappepreis, klappepreisWaehrung, klappepreisKW);

					ZeileHinzufügen(hinweise, "Transport Basis: ", transportKosten, "EUR", transportKosten * kundenWaehrungsFaktorEuro.Value);

					hinweise.AppendLine("Kundenfaktor (allg.): " + basisKundenFaktor.Value.ToString(CultureInfo.InvariantCulture));
					hinweise.AppendLine("Kundenfaktor (Transport): " + transportfaktor.ToString(CultureInfo.InvariantCulture));
					hinweise.AppendLine("Währungsfaktor (EUR): " + kundenWaehrungsFaktorEuro.Value.ToString(CultureInfo.InvariantCulture));
					hinweise.AppendLine("Einstellungen-Faktor: " + einstellungsFaktor.ToString(CultureInfo.InvariantCulture));
					tauscher.ProjektDaten.ProduktHinweise = hinweise.ToString();
				}
			}

			preis = Math.Round(endPreis);
			kundenID = AllgemeineParameter.KundenfaktorenRP.KundenID;
			preisfaktorenZuletztGeändert = AllgemeineParameter.KundenfaktorenRP.Datum;
			währung = waehrung;
		}

		private static void ZeileHinzufügen(StringBuilder sb, string text, double kalkPreis, string kalkWährung, double endPreis)
		{
			sb.AppendLine(text + Environment.NewLine + "Kalkulation (" + kalkWährung + "): " + kalkPreis.ToString(CultureInfo.InvariantCulture) + Environment.NewLine + "Preis Kundenwährung: " + endPreis.ToString(CultureInfo.InvariantCulture) + Environment.NewLine);
		}

		/// <summary>
		/// Berechnet den Preis eines Produktes (oder Typen)
		/// </summary>
		/// <param name="preiszeile">Die Eingabedaten zur Berechnung</param>
		/// <param name="breite">Die Breite, welche zur Berechnung genutzt werden soll</param>
		/// <param name="zeilenWährung">Gibt die Währung des Preises in der Zeile zurück</param>
		/// <returns>Preis in der Zeilen-/Basiswährung</returns>
		private static double? BerechneBreitenPreis(GegenstromPreise.IPreisZeile preiszeile, double breite, out String zeilenWährung)
		{
			if (preiszeile == null)
			{
				throw new ArgumentNullException(nameof(preiszeile));
			}

			zeilenWährung = null;
			double preis;

			if (preiszeile.Grundpreis == null)
			{
				return null;
			}
			if (preiszeile.Millimeterpreis == null)
			{
				return null;
			}
			preis = preiszeile.Grundpreis.Value + (preiszeile.Millimeterpreis.Value * breite);
			zeilenWährung = preiszeile.KalkulationsWährung;

			return preis;
		}

		/// <summary>
		/// Rechnet einen Preis von der Kalkulationswährung in die Kundenwährung
		/// Hilfsmethode.
		/// </summary>
		/// <param name="kalkulationsPreis">Der Kalkulationspreis</param>
		/// <param name="kalkulationsWährung">Die Kalkulationswährung</param>
		/// <param name="eurFaktor">Der Euro Faktor aus AllgemeineParameter</param>
		/// <param name="chfFaktor">Der Franken Faktor aus AllgemeineParameter</param>
		/// <returns>Kundenwährungspreis</returns>
		private static double? BerechneKundenwährungPreis(double? kalkulationsPreis, string kalkulationsWährung, double eurFaktor, double chfFaktor)
		{
			if (kalkulationsPreis == null)
			{
				return null;
			}

			if (String.IsNullOrEmpty(kalkulationsWährung))
			{
				return null;
			}

			if (kalkulationsWährung == "EUR")
			{
				var faktor = eurFaktor;
				return faktor * kalkulationsPreis;
			}
			if (kalkulationsWährung == "CHF")
			{
				var faktor = chfFaktor;
				return faktor * kalkulationsPreis;
			}
			throw new NotSupportedException();
		}

		/// <summary>
		/// Holt den Kundenfaktor (basis)
		/// </summary>
		/// <param name="tauscher">Der Tauscher, zu welchem der Kundenfaktor gehört.</param>
		/// <param name="faktorenTabelle">Die Tabelle in welcher der Kundenfaktor liegt</param>
		/// <param name="produktTyp">Der Typ, nach welchem aus der Tabelle gefiltert wird.</param>
		/// <param name="währung">Die Währung des Kundenfaktors</param>
		/// <param name="kundenWährungsfaktorEUR">Der EUR-Faktor des Kundenfaktors</param>
		/// <param name="kundenWährungsfaktorCHF">Der CHF-Faktor des Kundenfaktors</param>
		/// <returns></returns>
		private static double? HoleKundenFaktorBasis(Gegenstrom tauscher, KundenfaktorenDataTable faktorenTabelle, string produktTyp, out string währung, out double? kundenWährungsfaktorEUR, out double? kundenWährungsfaktorCHF)
		{
			double? basis = Utilities.HoleKundenFaktorBasis(faktorenTabelle, produktTyp, out währung, out kundenWährungsfaktorEUR, out kundenWährungsfaktorCHF);

			if (basis == null)
			{
				if (tauscher.GegenstromTyp.Baureihe == GegenstromTypen.Baureihe.CR)
				{
					basis = Utilities.HoleKundenFaktorBasis(faktorenTabelle, GegenstromUtilities.HoleAltenRekPlusProduktTyp(tauscher.GegenstromTyp, tauscher.NettoBreite, false, tauscher.Bypass, tauscher.BypassBreite, tauscher.Plattenanordnung), out währung, out kundenWährungsfaktorEUR, out kundenWährungsfaktorCHF);
				}
			}
			return basis;
		}
		#endregion

		#region RWZ-Hilfsmethoden
		/// <summary>
		/// Berechnet die Aussenluft-RWZ
		/// </summary>
		/// <param name="t11">Temperatur der Abluft am Eintritt</param>
		/// <param name="t21">Temperatur der Aussenluft am Eintritt</param>
		/// <param name="t22">Temperatur der Aussenluft am Austritt</param>
		/// <returns>Maximal \f3m_MaxRückWärmezahl\f0</returns>
		private static double BerechneRWZAussenluft(double t11, double t21, double t22)
		{
			double rwz = (t22 - t21) / (t11 - t21);

			if (rwz > m_MaxRückWärmezahl)
			{
				rwz = m_MaxRückWärmezahl;
			}

			return rwz;
		}

		/// <summary>
		/// Berechnet die Rückfeuchtezahl der Aussenluft
		/// </summary>
		/// <param name="feuchte11">Feuchtegehalt der Abluft am Eintritt</param>
		/// <param name="feuchte21">Feuchtegehalt der Aussenluft am Eintritt</param>
		/// <param name="feuchte22">Feuchtegehalt der Aussenluft am Austritt</param>
		/// <returns>Maximal \f3m_MaxRückWärmezahl\f0</returns>
		private static double BerechneRFZAussenluft(double feuchte11, double feuchte21, double feuchte22)
		{
			double rfz = (feuchte22 - feuchte21) / (feuchte11 - feuchte21);

			if (rfz > m_MaxRückWärmezahl)
			{
				rfz = m_MaxRückWärmezahl;
			}

			return rfz;
		}
		#endregion

		#region Effektivität
		/// <summary>
		/// Berechnet die Effektivität des Tauschers
		/// </summary>
		/// <param name="masseAUL">Masse der Aussenluft am Eintritt</param>
		/// <param name="masseABL">Masse der Abluft am Eintritt</param>
		/// <param name="temperaturAULEintritt">Temperatur der Aussenluft am Eintritt</param>
		/// <param name="temperaturABLEintritt">Temperatur der AUsluft am Eintritt</param>
		/// <param name="wirkungsgrad">Wirkungsgrad des Tauschers</param>
		/// <returns>Effektivivität des Tauschers</returns>
		private static double BerechneEffektivität(double masseAUL, double masseABL, double temperaturAULEintritt, double temperaturABLEintritt, double wirkungsgrad)
		{
			double kapazitätsRatio = Math.Max(masseAUL, masseABL) / Math.Min(masseAUL, masseABL);
			double effektivität = kapazitätsRatio * wirkungsgrad;

			if (effektivität > m_MaxRückWärmezahl)
			{
				effektivität = m_MaxRückWärmezahl;
			}

			return effektivität;
		}
		#endregion

		#region Effizienz
		/// <summary>
		/// Berechnet die Effizienz des Tauschers
		/// </summary>
		/// <param name="typ">Der Tauschertyp</param>
		/// <param name="aktiveBreite">Aktive Breite des Gegenstromtauschers</param>
		/// <param name="masseAUL">AULMass netto ohne Bypass</param>
		/// <param name="gesamtMasseAUL">Gesamt AUL-Masse gesamter Tauscher</param>
		/// <param name="leistungsEffizienz">Berechnete Leistungseffizienz des Tauschers</param>
		/// <param name="HKlasse">Berechnete HKlasse des Tauschers</param>
		/// <param name="istErpErfüllt">Anforderung ErP 2018 Erfüllt</param>
		/// <param name="thermischeEffizienzErp2018">Thermische Effizienz nach ErP 2018</param>
		private static void BerechneEffizienz(GegenstromTypBeschreibung typ, double aktiveBreite, double masseAUL, double gesamtMasseAUL, out double leistungsEffizienz, out int HKlasse, out bool istErpErfüllt, out double thermischeEffizienzErp2018)
		{
			const double normLufttemperatur = 25;
			const double normAußenlufttemperatur = 5;
			double auxLuftDichte;

			// Norm Dichte
			double normLuftDichte = GegenstromUtilities.BerechneDichteFürBerechnung(normLufttemperatur, 0, 0, AllgemeineTypen.VolumenstromTyp.EffektivesVolumen);
			// Aux Dichte
			auxLuftDichte = GegenstromUtilities.BerechneDichteFürBerechnung(normAußenlufttemperatur, 0, 0, AllgemeineTypen.VolumenstromTyp.EffektivesVolumen);
			double rückwärmeZahl = BerechneTrockenWirkungsgrad(typ, aktiveBreite, masseAUL, auxLuftDichte, masseAUL, normLuftDichte, true);

			double normLuftgeschwindigkeit = BerechneSpaltGeschwindigkeit(typ, aktiveBreite, masseAUL, normLuftDichte);
			double normDruckverlustNutzluft = BerechneDruckverlust(typ, normLuftgeschwindigkeit, normLuftDichte);
			double auxGeschwindigkeitAußenluft = BerechneSpaltGeschwindigkeit(typ, aktiveBreite, masseAUL, auxLuftDichte);
			double auxDruckverlustAußenluft = BerechneDruckverlust(typ, auxGeschwindigkeitAußenluft, auxLuftDichte);

			// Berechnung zulufttemperatur
			double norTemperatur, norFeuchte, ausblaslufttemperatur, ausblaslufttemperaturTrocken, norTemperaturTrocken, bla, blubb, norRLF;
			BerechneAustrittsWerte(typ, 0, masseAUL, normLufttemperatur, 0, masseAUL, normAußenlufttemperatur, ref rückwärmeZahl, rückwärmeZahl, 0, aktiveBreite, AllgemeineTypen.VolumenstromTyp.StandardVolumen, out norFeuchte, out bla, out norTemperatur, out norTemperaturTrocken, out norRLF, out blubb, out ausblaslufttemperatur, out ausblaslufttemperaturTrocken);

			// Berechnung Leistung
			double enthalpie1 = GegenstromUtilities.BerechneEnthalpieAusTempUndFeuchte(normAußenlufttemperatur, 0);
			double enthalpie2 = GegenstromUtilities.BerechneEnthalpieAusTempUndFeuchte(ausblaslufttemperaturTrocken, 0);
			double leistung = (enthalpie1 - enthalpie2) * masseAUL;

			UIUtilities.Berechne13053Effizienz(rückwärmeZahl, masseAUL, auxDruckverlustAußenluft, normDruckverlustNutzluft, leistung, out HKlasse, out leistungsEffizienz);

			if (leistungsEffizienz > 96.3)
			{
				leistungsEffizienz = 96.3;
			}

			UIUtilities.BerechneErpWerte(rückwärmeZahl, normDruckverlustNutzluft + auxDruckverlustAußenluft, gesamtMasseAUL / 1.2, out istErpErfüllt, out thermischeEffizienzErp2018);
		}
		#endregion

		#region Feuchter Angleich
		/// <summary>
		/// Berechnet die Theoretische Rückfeuchte-Zahl
		/// </summary>
		/// <param name="typ">Der Gegenstromtyp</param>
		/// <param name="aktiveBreite">Aktive Breite</param>
		/// <param name="rwzTrocken">Die sensible Rückwärmezahl</param>
		/// <param name="t11">Temperatur des Eintrittsvolumenstromes</param>
		/// <param name="masse11">Masse des Eintrittsvolumenstromes</param>
		/// <param name="dichte11">Dichte des Eintrittsvolumenstromes</param>
		/// <param name="t21">Temperatur des Austrittsvolumenstromes</param>
		/// <param name="masse21">Masse des Austrittsvolumenstromes</param>
		/// <param name="dichte21">Dichte des Austrittsvolumenstromes</param>
		/// <returns>Theoretische RKZ</returns>
		private static double BerechneTheoretischeRückfeuchtzahl(GegenstromTypBeschreibung typ, double aktiveBreite, double rwzTrocken, double t11, double masse11, double dichte11, double t21, double masse21, double dichte21)
		{
			return GegenstromFeuchteKonstanten.BerechneRückfeuchtzahl(typ, aktiveBreite, t11, masse11, dichte11, t21, masse21, dichte21);
		}
		#endregion

		#region Warnungen und Hinweise
		/// <summary>
		/// Übernimmt das Setzen von Hinweisen und Warnungen
		/// </summary>
		/// <param name="tauscher">Der Tauscher dessen Hinweis und Warnungen gesetzt werden müssen.</param>
		private static void SetzeWarnungenUndHinweise(Gegenstrom tauscher)
		{
			/* Warnungen */
			if (tauscher.T11 < -40 || tauscher.T11 > 80)
			{
				tauscher.Warnungen.Add(Gegenstrom.MeldungsId.AbluftTemperaturAusserhalbEmpfohlenerBereich);
			}

			if (tauscher.T21 < -40 || tauscher.T21 > 80)
			{
				tauscher.Warnungen.Add(Gegenstrom.MeldungsId.AussenluftTemperaturAusserhalbEmpfohlenerBereich);
			}

			if (tauscher.ErgebnisAbluftDruckverlust > 400 || tauscher.ErgebnisAussenluftDruckverlust > 400)
			{
				tauscher.Warnungen.Add(Gegenstrom.MeldungsId.DruckverlustGrösser400Pa);
			}

			/* Hinweise */
			bool isKondensat = tauscher.ErgebnisAbluftKondensation > 0.05 || tauscher.ErgebnisAussenluftKondensation > 0.05;
			if (isKondensat)
			{
				tauscher.Hinweise.Add(Gegenstrom.MeldungsId.Kondensation);
			}

			if (tauscher.Bypass.MitBypass)
			{
				if (tauscher.Bypass.ManuelleBypassBreite != null)
				{
					if (!tauscher.IstBypassbreiteÜbernommenVonFall1)
					{
						tauscher.Hinweise.Add(Gegenstrom.MeldungsId.ManuellerBypassDruckverlustBeachten);
					}
				}
			}

			if (!AllgemeineParameter.IstServiceMode)
			{
				if (tauscher.Einfriergrenze != null)
				{
					tauscher.Hinweise.Add(Gegenstrom.MeldungsId.Einfriergrenze);
				}
			}

			if (tauscher.Bypass.MitBypass)
			{
				if (tauscher.Bypass.ManuelleBypassBreite != null)
				{
					if (tauscher.Bypass.ManuelleBypassBreite.Value < HoleMinBypassBreite(!tauscher.Bypass.OhneKlappe, tauscher, false))
					{
						tauscher.Hinweise.Add(Gegenstrom.MeldungsId.SpeziellerKundenTyp);
					}
				}
			}

			if (tauscher.BreiteGeteilt && tauscher.Bypass.MitBypass && !tauscher.Bypass.OhneBlech)
			{
				// Dieser Hinweis wird nicht angezeigt, wenn kein Bypassblech genutzt wird
				tauscher.Hinweise.Add(Gegenstrom.MeldungsId.BreiteNichtInDerMitteGeteilt);
			}
		}
		#endregion

		#region Rahmenabzugmethoden
		/// <summary>
		/// Holt den Lamellenüberdeckungsabzug des Bypasses
		/// </summary>
		/// <param name="typ">Der Gegenstromtyp</param>
		/// <param name="bypass">Bypass-Einstellungen</param>
		/// <returns>Lamellenüberdeckungsabzug in mm</returns>
		private static double HoleLamellenüberdeckungsAbzug(GegenstromTypBeschreibung typ, BypassBeschreibung bypass)
		{
			if (typ.HöhenTyp >= 106)
			{
				// Flachgeräte haben keine überdeckende Lamellenstruktur
				return 0;
			}
			double ergebnis = BypassLamellenüberdeckungsAbzug - HoleBodenHöhe(typ);
			if (bypass.MitBypass && !bypass.OhneKlappe)
			{
				if (bypass.Mittig == false)
				{
					return ergebnis;
				}

				return ergebnis * 2;
			}
			return 0;
		}

		/// <summary>
		/// Holt die Bodenhöhe
		/// </summary>
		/// <param name="typ">Der Gegenstromtyp</param>
		/// <returns>Bodenhöhe in mm</returns>
		private static double HoleBodenHöhe(GegenstromTypBeschreibung typ)
		{
			return GegenstromDatenpunkte.HoleBodenhöhe(typ.Baureihe, typ.HöhenTyp);
		}

		/// <summary>
		/// Holt den Rahmenabzug für den Bypass
		/// </summary>
		/// <param name="ohneKlappe">Wenn true wird der Rahmenabzug für einen Bypass ohne Klappen bestimmt.</param>
		/// <returns>Rahmenabzug in mm</returns>
		private static double HoleBypassRahmenAbzug(bool ohneKlappe)
		{
			double ergebnis = ohneKlappe ? BypassOhneKlappenabzug : BypassMitKlappenabzug;
			return ergebnis;
		}

		/// <summary>
		/// Gibt den Rahmenabzug zurück
		/// </summary>
		/// <param name="typ">Der Gegenstromtyp</param>
		/// <param name="bypass">Informationen über den Bypass</param>
		/// <param name="anzahlTeilungen">Anzahl von Teilungen</param>
		/// <returns>Rahmenabzug in mm</returns>
		internal static double HoleRahmenAbzug(GegenstromTypBeschreibung typ, BypassBeschreibung bypass, int anzahlTeilungen)
		{
			if (typ.HöhenTyp < 106)
			{
				return (anzahlTeilungen + 1) * (2 * HoleBodenHöhe(typ));
			}

			if (anzahlTeilungen == 0)
			{
				if (bypass != null && bypass.MitBypass && bypass.Mittig)
				{
					return 150;
				}

				return MinAktiveBreite;
			}

			return 200;
		}
		#endregion

		#region Rahmenabzugmethoden für einzelne Spalte, falls die Seiten von dem Normalwert abweichen
		/// <summary>
		/// Interner Rahmenabzug für Flachtypen.
		/// </summary>
		/// <param name="typ">Der Gegenstromtyp</param>
		/// <param name="innereBreite">Normale Breite aller Spalte inkl. Teilungen</param>
		/// <returns>Den abzuziehenden Rahmenabzug</returns>
		internal static double HoleInternenRahmenAbzug(GegenstromTypBeschreibung typ, double innereBreite)
		{
			if (typ.HöhenTyp < 106)
			{
				return 0;
			}

			var conv = CRUtilities.HoleTeilTyp1(typ);
			int converted = BerechneAnzahlTeilungen(conv, innereBreite, 0);
			return (converted + 1) * (2 * HoleBodenHöhe(typ));
		}
		#endregion

		#region Hilfsmethoden
		/// <summary>
		/// Gibt die Aktivbreite zurück
		/// </summary>
		/// <param name="typ">Der Gegenstromtyp</param>
		/// <param name="breite">Breite des Tauschers</param>
		/// <returns>Breite in mm</returns>
		public static double BerechneAktiveBreite(GegenstromTypBeschreibung typ, double breite)
		{
			int anzahlTeilungen = GegenstromBerechnungen.BerechneAnzahlTeilungen(typ, breite, 0);
			double rahmenabzug = GegenstromBerechnungen.HoleRahmenAbzug(typ, null, anzahlTeilungen);
			double internerRahmenabzug = GegenstromBerechnungen.HoleInternenRahmenAbzug(typ, breite - rahmenabzug);
			var ergebnis = breite - (rahmenabzug + internerRahmenabzug);
			return ergebnis;
		}
		#endregion

		#region Einfriergrenze CV
		/// <summary>
		/// Berechnet die Einfriergrenze
		/// </summary>
		/// <param name="tauscher">Das Gegenstrom Objekt</param>
		/// <returns>Die Einfriergrenze in °C</returns>
		private static double? BerechneEinfriergrenze(Gegenstrom tauscher)
		{
			if (tauscher.GegenstromTyp.Baureihe == GegenstromTypen.Baureihe.CV)
			{
				if (!AllgemeineParameter.IstEvbetoBenutzer())
				{
					return null;
				}
			}

			// keine Einfriergrenze wenn die Ablufttemperatur ausserhalb des Raumbereichs
			if (tauscher.T11 < 18 || tauscher.T11 > 26)
			{
				return null;
			}

			// keine Einfriergrenze wenn die Feuchte nicht ausreichend
			double rlfAbluft = GegenstromUtilities.BerechneRLFAusTemperaturUndFeuchte(tauscher.T11, tauscher.EintrittAbluftAbsoluteFeuchte, tauscher.Level);
			if (rlfAbluft < 10)
			{
				return null;
			}

			// keine Einfriergrenze wenn die Abluft kälter als die Aussenluft
			if (tauscher.T11 < tauscher.T21)
			{
				return null;
			}

			// jetzt können wir die gängigen Einfriergrenzen bestimmen
			if (tauscher.GegenstromTyp.Baureihe == GegenstromTypen.Baureihe.CV)
			{
				double absFeuchte = tauscher.EintrittAbluftAbsoluteFeuchte;
				return VapoblocEinfriergrenzen.BerechneEinfriergrenze(absFeuchte);
			}
			return -7.9;
		}
		#endregion

		/// <summary>
		/// Bestimmt ggf. die minimale Bypass-Breite bei kundenspezifischen Typen
		/// </summary>
		/// <param name="gegenstrom">Der Gegenstrom</param>
		/// <returns>Null, oder ein Wert für die Mindestbreite</returns>
		internal static double? HoleMinBypassBreiteFürSpezialTyp(Gegenstrom gegenstrom)
		{
			if (gegenstrom == null)
			{
				throw new ArgumentNullException("gegenstrom");
			}

			if (Spezialkunden.IstTalnoLia)
			{
				GegenstromTypBeschreibung typ = gegenstrom.GegenstromTyp;
				if ((typ.Baureihe == GegenstromTypen.Baureihe.CR || typ.Baureihe == GegenstromTypen.Baureihe.CV))
				{
					if (typ.HöhenTyp == 31 && typ.PlattenabstandTyp == 22 && Math.Abs(gegenstrom.Breite - 405) < 0.001)
					{
						return (double)90;
					}
				}
			}
			return null;
		}
	}
}
