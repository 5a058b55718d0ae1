/*
 * Sizes one counterflow plate heat exchanger by filling a RekPlus.Recuperator with inlet
 * conditions, letting RekPlus.RekCalculator.process compute it, and copying the results back onto
 * the Gegenstrom object. BerechneTauscher is the entry point: it splits wide units into equal
 * parts, runs the calculator for one part, then scales flows, weight, condensation and power back
 * up by the part count. Air quantities given as standard volume, operating volume or mass flow are
 * converted with a barometric density formula before and after the calculation. Further calculator
 * runs at fixed conditions supply pressure drops when flows are given as standard volume, and
 * always the efficiency value and class. Calculator failures in the main run become
 * WinpolyException values, while the efficiency run records zero efficiency instead.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CalvoNor.Net
{
	internal static class RekPlusBerechnungen
	{
		/// <summary>
		/// Upper limit for the dry and wet heat recovery ratios and the sensible effectiveness
		/// values as fractions; the efficiency class step applies the same limit as 96.3 on a
		/// percent scale.
		/// </summary>
		private const double m_MaxRückWärmezahl = 0.963;

		/// <summary>
		/// Fills the result properties of rekPlus in a fixed order: part split, main calculator
		/// run, message mapping, inlet and outlet states, results, dimensions, price, pressure
		/// drops, efficiency. Later steps read properties set by earlier ones, so the order must be
		/// kept.
		/// </summary>
		public static void BerechneTauscher(Gegenstrom rekPlus)
		{
			// Reset first so a calculation aborted by an exception is never marked as finished; it
			// is set true only on the last line.
			rekPlus.Berechnet = false;
			rekPlus.IstVonRekPlusDllBerechnet = true;
			// Fresh empty lists so messages from a previous run do not survive; they stay empty if
			// the calculator reports no warnings.
			rekPlus.Warnungen = new List<Gegenstrom.MeldungsId>();
			rekPlus.Hinweise = new List<Gegenstrom.MeldungsId>();
			rekPlus.NettoBreite = rekPlus.Breite;
			rekPlus.BypassBreite = null;

			//In Teile teilen (wenn geteilt)
			rekPlus.AnzahlTeilungen = BerechneAnzahlTeilungen(rekPlus.Breite);
			// Example: width 800 gives 0 divisions, 1200 gives 1, 2000 gives 2.
			rekPlus.TeilungNotwendig = rekPlus.AnzahlTeilungen > 0;
			if (rekPlus.BreiteGeteilt && !rekPlus.TeilungNotwendig)
			{
				//Geteilt, aber Teilung nicht notwendig -> eine Teilung
				rekPlus.AnzahlTeilungen = 1;
			}
			// Example: width 1200 with one division gives two parts of Round(1200 / 2) = 600;
			// width 1901 with two divisions gives Round(633.67) = 634. Math.Round rounds exact
			// halves to the even value.
			if (rekPlus.AnzahlTeilungen > 0)
			{
				//Teilbreite muss auf mm gerundet werden und neuer Produkttyp bestimmt werden
				rekPlus.TeilAktiveBreite = Math.Round(rekPlus.Breite / (rekPlus.AnzahlTeilungen + 1));
				rekPlus.TeilProduktTyp = GegenstromUtilities.HoleProduktTyp(rekPlus.GegenstromTyp, rekPlus.TeilAktiveBreite, false,
					rekPlus.Bypass, rekPlus.BypassBreite, rekPlus.Plattenanordnung, true);
			}
			else
			{
				//Anzahl Teile 0, um weiter damit zu Rechnen.
				rekPlus.TeilAktiveBreite = rekPlus.Breite;
				rekPlus.TeilProduktTyp = null;
			}
			// Number of identical parts, at least 1; per-part calculator values are divided or
			// multiplied by it.
			rekPlus.AnzahlTeilProdukte = rekPlus.AnzahlTeilungen + 1;

			//Berechnung mit rekplus dll
			if (rekPlus.T21 == rekPlus.T11)
			{
				//Temperaturen dürfen nicht gleich sein, sonst stürzt Recuperator ab
				//Ausnahmen nach aussen geben, da sie im ProduktDaten zum übersetzen aufbereitet werden
				throw new WinpolyException(WinpolyExceptionType.TemperaturenUngültig);
			}

			RekPlus.Recuperator rec;
			HX convert = new HX(rekPlus.Level);
			// The equal-temperature check sits before this block so it keeps its own exception
			// type; anything thrown inside is reported only as undef.
			try
			{
				rec = ErzeugeRecuperatorMitEintrittsWerten(rekPlus);
				//für Berechnung durch Anzahl Teilprodukte geteilt
				rec.airVolume_exhaustIn = rec.airVolume_exhaustIn / rekPlus.AnzahlTeilProdukte;
				// Each part carries its share of both air flows, e.g. 6000 m3/h over two parts
				// gives 3000 per part, and is calculated with the part width instead of the full
				// width set by the factory method.
				rec.airVolume_supplyIn = rec.airVolume_supplyIn / rekPlus.AnzahlTeilProdukte;
				rec.packageWidth = rekPlus.TeilAktiveBreite;
				RekPlus.RekCalculator rekCalc = new RekPlus.RekCalculator();
				rekCalc.process(rec);
			}
			catch (Exception)
			{
				throw new WinpolyException(WinpolyExceptionType.undef);
			}
			//Fehler auswerten
			if (rec.status == 1 || rec.status == 2)
			{
				//Warnungen oder Hinweise setzen
				if (rec.warnings != null)
				{
					// Status 1 or 2 is accepted; warning ids are copied to ints and mapped,
					// unknown ids are dropped.
					List<int> ids = new List<int>();
					foreach (RekPlus.Message mess in rec.warnings)
					{
						ids.Add((int)mess.id);
					}
					List<Gegenstrom.MeldungsId> warnungen;
					List<Gegenstrom.MeldungsId> hinweise;
					HoleMeldungsIds(ids, out warnungen, out hinweise);
					rekPlus.Warnungen = warnungen;
					rekPlus.Hinweise = hinweise;
				}
			}
			else
			{
				//Fehlerausgabe
				if (rec.errors.Count > 0)
				{
					// Only the first error is inspected; id 3 becomes the air ratio exception,
					// every other failure becomes undef.
					if (rec.errors[0].id == 3)
					{
						throw new WinpolyException(WinpolyExceptionType.LuftmengenverhältnisNichtMöglich);
					}
				}
				throw new WinpolyException(WinpolyExceptionType.undef);
			}

			//Berechnung von Dichte, Volumenstrom, Massenstrom, Bruttotempertaur,
			//spez Enthalphie, geordnete Funktion des Gegenstroms
			//Eintritt
			rekPlus.EintrittAbluftDichte = RekPlusBerechnungen.BerechneDichte(rekPlus.T11, rekPlus.Level, rekPlus.StromTyp);
			// Inlet volume and mass flows are for the whole unit, derived from the user quantity
			// rather than per-part calculator values; with standard volume the density is taken at
			// 20 degrees.
			rekPlus.EintrittAbluftBetriebsvolumenstrom = BerechneVolumen(rekPlus.Menge11, rekPlus.StromTyp, rekPlus.EintrittAbluftDichte);
			rekPlus.EintrittAbluftMassenstrom = BerechneMassenstrom(rekPlus.Menge11, rekPlus.StromTyp, rekPlus.EintrittAbluftDichte);
			rekPlus.EintrittAbluftAbsoluteFeuchte = rec.absHumidity_exhaustIn;
			rekPlus.EintrittAbluftEnthalpie = BerechneEnthalpieAusTempUndFeuchte(rekPlus.T11, rekPlus.EintrittAbluftAbsoluteFeuchte);
			rekPlus.EintrittAussenluftDichte = RekPlusBerechnungen.BerechneDichte(rekPlus.T21, rekPlus.Level, rekPlus.StromTyp);
			rekPlus.EintrittAussenluftBetriebsvolumenstrom = BerechneVolumen(rekPlus.Menge21, rekPlus.StromTyp, rekPlus.EintrittAussenluftDichte);
			rekPlus.EintrittAussenluftMassenstrom = BerechneMassenstrom(rekPlus.Menge21, rekPlus.StromTyp, rekPlus.EintrittAussenluftDichte);
			rekPlus.EintrittAussenluftAbsoluteFeuchte = rec.absHumidity_supplyIn;
			rekPlus.EintrittAussenluftEnthalpie = BerechneEnthalpieAusTempUndFeuchte(rekPlus.T21, rekPlus.EintrittAussenluftAbsoluteFeuchte);

			//Ausgang
			rekPlus.Gewicht = rec.weight * rekPlus.AnzahlTeilProdukte;
			// With standard volume the outlet volume equals the inlet value, both referred to 20
			// degrees; otherwise the per-part outlet volume is scaled back up by the part count.
			rekPlus.AustrittAbluftVolumen = rekPlus.StromTyp == AllgemeineTypen.VolumenstromTyp.StandardVolumen ?
				rekPlus.EintrittAbluftBetriebsvolumenstrom : rec.airVolume_exhaustOut * rekPlus.AnzahlTeilProdukte;
			rekPlus.AustrittAbluftTemperatur = rec.temperature_exhaustOut;
			WinpolyExceptionType ex = WinpolyExceptionType.noError;
			// AbsFeuchteZuGross is treated as saturated air and clamped to 100 percent; any other
			// reported error aborts the calculation.
			rekPlus.AustrittAbluftRelativeFeuchte = convert.RLFAusTempUndFeuchte(rec.temperature_exhaustOut, rec.absHumidity_exhaustOut, false, out ex);
			if (ex == WinpolyExceptionType.AbsFeuchteZuGross)
			{
				rekPlus.AustrittAbluftRelativeFeuchte = 100;
			}
			else if (ex != WinpolyExceptionType.noError)
			{
				throw new WinpolyException(ex);
			}
			rekPlus.AustrittAbluftAbsoluteFeuchte = rec.absHumidity_exhaustOut;
			rekPlus.AustrittAbluftDichte = RekPlusBerechnungen.BerechneDichte(rec.temperature_exhaustOut, rekPlus.Level, rekPlus.StromTyp);
			// Outlet mass flow reuses Menge11 with the outlet density; for mass flow input it is
			// unchanged, and for standard volume both densities are at 20 degrees, so it equals
			// the inlet mass flow.
			rekPlus.AustrittAbluftMassenstrom = BerechneMassenstrom(rekPlus.Menge11, rekPlus.StromTyp, rekPlus.AustrittAbluftDichte);
			rekPlus.AustrittAbluftEnthalpie = BerechneEnthalpieAusTempUndFeuchte(rekPlus.AustrittAbluftTemperatur, rekPlus.AustrittAbluftAbsoluteFeuchte);
			rekPlus.AustrittAussenluftVolumen = rekPlus.StromTyp == AllgemeineTypen.VolumenstromTyp.StandardVolumen ?
				rekPlus.EintrittAussenluftBetriebsvolumenstrom : rec.airVolume_supplyOut * rekPlus.AnzahlTeilProdukte;

			rekPlus.AustrittAussenluftTemperatur = rec.temperature_supplyOut;
			// Same saturation handling as on the exhaust side.
			rekPlus.AustrittAussenluftRelativeFeuchte = convert.RLFAusTempUndFeuchte(rec.temperature_supplyOut, rec.absHumidity_supplyOut, false, out ex);
			if (ex == WinpolyExceptionType.AbsFeuchteZuGross)
			{
				rekPlus.AustrittAussenluftRelativeFeuchte = 100;
			}
			else if (ex != WinpolyExceptionType.noError)
			{
				throw new WinpolyException(ex);
			}
			rekPlus.AustrittAussenluftAbsoluteFeuchte = rec.absHumidity_supplyOut;
			rekPlus.AustrittAussenluftDichte = RekPlusBerechnungen.BerechneDichte(rec.temperature_supplyOut, rekPlus.Level, rekPlus.StromTyp);
			rekPlus.AustrittAussenluftMassenstrom = BerechneMassenstrom(rekPlus.Menge21, rekPlus.StromTyp, rekPlus.AustrittAussenluftDichte);
			rekPlus.AustrittAussenluftEnthalpie = BerechneEnthalpieAusTempUndFeuchte(rekPlus.AustrittAussenluftTemperatur, rekPlus.AustrittAussenluftAbsoluteFeuchte);

			//Ergebnisse
			rekPlus.ErgebnisAbluftKondensation = rec.condensation_exhaustOut * rekPlus.AnzahlTeilProdukte;
			// Condensation per part times part count gives the total for the unit.
			rekPlus.ErgebnisAussenluftKondensation = rec.condensation_supplyOut * rekPlus.AnzahlTeilProdukte;
			// The calculator reports efficiencies in percent; they are stored as fractions, e.g.
			// 78.5 becomes 0.785.
			rekPlus.ErgebnisAussenluftRückwärmezahlFeucht = rec.exchangeEfficiencyWet_supply / 100;
			rekPlus.ErgebnisAussenluftRückwärmezahlTrocken = rec.exchangeEfficiencyDry_supply / 100;
			rekPlus.ErgebnisAussenluftLeistung = rec.heatRecoveryWet_supply * rekPlus.AnzahlTeilProdukte;
			// Dry power is wet power scaled by dry over wet efficiency, e.g. wet power 10 per
			// part, ratios 0.75 / 0.80 and two parts give 10 * 0.9375 * 2 = 18.75.
			rekPlus.ErgebnisAussenluftLeistungTrocken = rec.heatRecoveryWet_supply * (rekPlus.ErgebnisAussenluftRückwärmezahlTrocken / rekPlus.ErgebnisAussenluftRückwärmezahlFeucht) * rekPlus.AnzahlTeilProdukte;

			// The caps come after the power values, so power uses the uncapped ratios while
			// BerechneEffizienz later reads the capped ones.
			if (rekPlus.ErgebnisAussenluftRückwärmezahlFeucht > m_MaxRückWärmezahl)
			{
				rekPlus.ErgebnisAussenluftRückwärmezahlFeucht = m_MaxRückWärmezahl;
			}
			if (rekPlus.ErgebnisAussenluftRückwärmezahlTrocken > m_MaxRückWärmezahl)
			{
				rekPlus.ErgebnisAussenluftRückwärmezahlTrocken = m_MaxRückWärmezahl;
			}

			//Abmessungen
			rekPlus.AbmessungA = rec.packageLength;
			rekPlus.AbmessungB = rec.packageHeight;
			rekPlus.AbmessungD = rec.packageD;
			rekPlus.AbmessungE = 21;
			// Plate spacing comes from the type data for the height type, not from the calculator.
			rekPlus.Plattenabstand = RekPlusUtilities.HoleGegenstromTypDaten(rekPlus.GegenstromTyp.HöhenTyp).Plattenabstand;

			//Preis
			double? preis;
			string preisWährung;
			string preisFaktorenKundenId;
			DateTime? preisFaktorenZuletztGeändert;
			GegenstromBerechnungen.BerechnePreis(rekPlus, out preis, out preisWährung, out preisFaktorenKundenId, out preisFaktorenZuletztGeändert);
			rekPlus.Preis = preis;
			rekPlus.Währung = preisWährung;
			rekPlus.PreisFaktorenKundenID = preisFaktorenKundenId;
			rekPlus.PreisFaktorenZuletztGeändert = preisFaktorenZuletztGeändert;

			//DruckVerluste und Geschwindigkeiten
			if (rekPlus.StromTyp == AllgemeineTypen.VolumenstromTyp.StandardVolumen)
			{
				//Neuberechnung mit Standardvolumen bei 20 Grad
				RekPlus.Recuperator recStandard = ErzeugeRecuperatorMitEintrittsWerten(rekPlus);
				// Standard volume case: the calculator is rerun with both inlets at 20 degrees and
				// zero humidity, and only pressure drops and face velocities are taken from it;
				// thermal values stay from the first run. An exception here is not wrapped.
				recStandard.absHumidity_supplyIn = 0;
				recStandard.temperature_supplyIn = 20;
				// At 20 degrees the standard volume converts to itself because both densities are
				// equal, so this is the standard volume divided by the part count.
				recStandard.airVolume_supplyIn = BerechneEffektivesVolumen(rekPlus.Menge21, rekPlus.StromTyp, 20, rekPlus.Level, 0)
					/ rekPlus.AnzahlTeilProdukte;
				recStandard.absHumidity_exhaustIn = 0;
				recStandard.temperature_exhaustIn = 20;
				recStandard.airVolume_exhaustIn = BerechneEffektivesVolumen(rekPlus.Menge11, rekPlus.StromTyp, 20, rekPlus.Level, 0)
					/ rekPlus.AnzahlTeilProdukte;
				recStandard.packageWidth = rekPlus.TeilAktiveBreite;
				RekPlus.RekCalculator rekCalc = new RekPlus.RekCalculator();
				rekCalc.process(recStandard);

				rekPlus.ErgebnisAbluftDruckverlust = recStandard.pressureDrop_exhaustOut;
				rekPlus.ErgebnisAussenluftDruckverlust = recStandard.pressureDrop_supplyOut;
				rekPlus.ErgebnisAbluftGeschwindigkeit = recStandard.faceAirVelocity_exhaustIn;
				rekPlus.ErgebnisAussenluftGeschwindigkeit = recStandard.faceAirVelocity_supplyIn;
			}
			else
			{
				//Normales Einsetzen der Werte aus letzter Berechnung
				rekPlus.ErgebnisAbluftDruckverlust = rec.pressureDrop_exhaustOut;
				// Other flow types take pressure drops and velocities from the main run at the
				// actual inlet conditions.
				rekPlus.ErgebnisAussenluftDruckverlust = rec.pressureDrop_supplyOut;
				rekPlus.ErgebnisAussenluftGeschwindigkeit = rec.faceAirVelocity_supplyIn;
				rekPlus.ErgebnisAbluftGeschwindigkeit = rec.faceAirVelocity_exhaustIn;
			}

			//Effizienz
			BerechneEffizienz(rekPlus);
			// Reached only when nothing above threw.
			rekPlus.Berechnet = true;
		}

		/// <summary>
		/// Up to 950 no division, up to 1900 one, above that two; the result never exceeds 2.
		/// </summary>
		private static int BerechneAnzahlTeilungen(double breite)
		{
			if (breite <= 950)
			{
				return 0;
			}
			if (breite <= 1900)
			{
				return 1;
			}
			return 2;
		}

		/// <summary>
		/// Must run after outlet mass flows and capped recovery ratios are set, since it reads
		/// them.
		/// </summary>
		private static void BerechneEffizienz(Gegenstrom rekPlus)
		{
			//Sensible Effektivität
			BerechneEffizienzMitStandardGrössen(rekPlus);

			//Effektivität = Verhältnis der Massenströme (grösserer / kleinerer)
			double lowerVolFlow = Math.Max(rekPlus.AustrittAbluftMassenstrom, rekPlus.AustrittAussenluftMassenstrom);
			// lowerVolFlow holds the larger and higherVolFlow the smaller mass flow, so the ratio
			// is at least 1. Example: 1.2 and 1.0 give 1.2; with a dry ratio of 0.75 the
			// effectiveness is 0.9, with 0.85 it is 1.02 and is capped to 0.963.
			double higherVolFlow = Math.Min(rekPlus.AustrittAbluftMassenstrom, rekPlus.AustrittAussenluftMassenstrom);
			double effektivität = lowerVolFlow / higherVolFlow;

			//aussenluft sensible effektivität = effektivität *rückwärmezaht
			rekPlus.ErgebnisAussenluftSensibleEffektivitätTrocken = effektivität * rekPlus.ErgebnisAussenluftRückwärmezahlTrocken;
			rekPlus.ErgebnisAussenluftSensibleEffektivitätFeucht = effektivität *rekPlus.ErgebnisAussenluftRückwärmezahlFeucht;
			if (rekPlus.ErgebnisAussenluftSensibleEffektivitätTrocken > m_MaxRückWärmezahl)
			{
				rekPlus.ErgebnisAussenluftSensibleEffektivitätTrocken = m_MaxRückWärmezahl;
			}
			if (rekPlus.ErgebnisAussenluftSensibleEffektivitätFeucht > m_MaxRückWärmezahl)
			{
				rekPlus.ErgebnisAussenluftSensibleEffektivitätFeucht = m_MaxRückWärmezahl;
			}
		}

		/// <summary>
		/// Runs the calculator at fixed reference conditions for the efficiency value and class;
		/// any thrown exception or error entry yields efficiency 0 and class -1 rather than an
		/// exception.
		/// </summary>
		private static void BerechneEffizienzMitStandardGrössen(Gegenstrom rekPlus)
		{
			//Berechnung mit rekplus dll, mit Standardwerten
			RekPlus.Recuperator rec;
			try
			{
				rec = ErzeugeRecuperatorMitEintrittsWerten(rekPlus);
				rec.altitude = 0; //Standardwert fordert 0, dann in aktueller Dichte
				rec.absHumidity_supplyIn = 0;//Standardwert für eintritt aussenluft
				rec.temperature_supplyIn = 5;//Standardwert für eintritt aussenluft
				// Reference flows are converted at level 0 and the reference temperature, then
				// split per part like the main run.
				rec.airVolume_supplyIn = BerechneEffektivesVolumen(rekPlus.Menge21, rekPlus.StromTyp, 5, 0, 0) / rekPlus.AnzahlTeilProdukte;
				rec.absHumidity_exhaustIn = 0;//Standardwert für eintritt abluft
				rec.temperature_exhaustIn = 25; //Standardwert für eintritt abluft
				rec.airVolume_exhaustIn = BerechneEffektivesVolumen(rekPlus.Menge21, rekPlus.StromTyp, 25, 0, 0) / rekPlus.AnzahlTeilProdukte;
				// Part width, so the reference run matches the size of the main run.
				rec.packageWidth = rekPlus.TeilAktiveBreite;
				RekPlus.RekCalculator rekCalc = new RekPlus.RekCalculator();
				rekCalc.process(rec);
			}
			catch (Exception)
			{
				rekPlus.ErgebnisAussenluftLeistungsEffizienz = 0;
				rekPlus.ErgebnisAussenluftHKlasse = -1;//ohne H-Klasse
				return;
			}
			// Any error entry counts as failure here, whatever the status.
			if (rec.errors.Count > 0)
			{
				rekPlus.ErgebnisAussenluftLeistungsEffizienz = 0;
				rekPlus.ErgebnisAussenluftHKlasse = -1;//ohne H-Klasse
				return;
			}

			// Dry power from the reference run, scaled by the dry to wet efficiency ratio as in
			// the main result.
			double leistungTrocken = rec.heatRecoveryWet_supply * (rec.exchangeEfficiencyDry_supply / rec.exchangeEfficiencyWet_supply);

			//Dichte ausrechnen bei 5 Grad und 0m
			double densityAtAltitude = BerechneDichte(5, 0);

			//Volumenflow ausrechnen
			double volumeFlow;
			// Example: 3600 m3/h at the 5 degree density 1013 / (2.8705 * 278.15) ≈ 1.2687 gives
			// 1.2687 kg/s; this is the per-part volume.
			volumeFlow = rec.airVolume_supplyIn * densityAtAltitude / 3600; //[m3/h] --> kg/s

			//Effizienz nach neu 13053, Gegenstrom Plattenwärmetauscher, Einheit F2
			int hKlasse = 0;
			double effizienz;
			// The dry efficiency is passed as a fraction; the returned efficiency is compared
			// against 96.3 on a percent scale.
			UIUtilities.Berechne13053Effizienz(rec.exchangeEfficiencyDry_supply / 100, volumeFlow,
				rec.pressureDrop_exhaustOut, rec.pressureDrop_supplyOut, leistungTrocken, out hKlasse, out effizienz);
			rekPlus.ErgebnisAussenluftHKlasse = hKlasse;
			//keine Effizieenzen über 96.3%
			if (effizienz > 96.3)
			{
				effizienz = 96.3;
			}
			rekPlus.ErgebnisAussenluftLeistungsEffizienz = effizienz;
		}

		/// <summary>
		/// Effektives Volumen bei Volumenstrom in Standardvolumen (Temperatur 20 Grad)
		/// oder bei Realvolumen oder Massenstrom am Punkt
		/// </summary>
		/// <param name="menge">Luftmenge</param>
		/// <param name="volumenstromTyp">Standardvolumen, Effektives Volumen oder Massenstrom</param>
		private static double BerechneEffektivesVolumen(double menge, AllgemeineTypen.VolumenstromTyp volumenstromTyp,
			double temperatur, double level, double relativeFeuchte)
		{
			// Converts a user air quantity to operating volume at the given temperature and level.
			// Example for mass flow: 1 kg/s at 20 degrees and level 0 gives 3600 / 1.2038 ≈ 2990.6
			// m3/h.
			if (volumenstromTyp == AllgemeineTypen.VolumenstromTyp.EffektivesVolumen)
			{
				return menge;
			}
			if (volumenstromTyp == AllgemeineTypen.VolumenstromTyp.Massenstrom)
			{
				double dichteMassenstrom = BerechneDichte(temperatur, level, volumenstromTyp);
				return menge * 3600 / dichteMassenstrom;
			}
			//'--------------------------
			//' Standardvolumenstrom in Effektiven-Volumenstrom
			//'--------------------------
			//'Dichte ausrechnen -->Standardvolumenstrom bei 20 Grad (siehe RC-Formel)
			double densityStd = BerechneDichte(20.0, level);
			// Standard volume becomes mass flow at 20 degrees and then volume at the actual
			// temperature. Example at level 0: 1000 at 5 degrees gives 1000 * 1.2038 / 1.2687 ≈
			// 948.8.
			double meassEffectiveVolumeFlow = menge * densityStd / 3600; //[m3/h] --> kg/s
			//verdichtete Luftmenge
			double dichte = BerechneDichte(temperatur, level);
			double effectiveVolumeFlow = meassEffectiveVolumeFlow * 3600 / dichte; //kg/s --> [m3/h]
			return effectiveVolumeFlow;
		}

		/// <summary>
		/// Standard volume always uses 20 degrees, so its density depends only on level; other flow
		/// types use the given temperature.
		/// </summary>
		internal static double BerechneDichte(double temperatur, double level, AllgemeineTypen.VolumenstromTyp stromTyp)
		{
			if (stromTyp == AllgemeineTypen.VolumenstromTyp.StandardVolumen)
			{
				//Temperatur muss 20 Grad sein, Level reicht
				temperatur = 20;
			}
			double dichte = BerechneDichte(temperatur, level);
			return dichte;
		}

		private static double BerechneDichte(double temperatur, double level)
		{
			// Pressure 1013 decays exponentially with level and is divided by 2.8705 times
			// absolute temperature. Example: 20 degrees at level 0 gives 1013 / 841.49 ≈ 1.2038;
			// at level 1000 the factor exp(-0.125) ≈ 0.8825 lowers it to about 1.0624.
			double dichte = 1013 * Math.Exp(-0.000125 * level) / (2.8705 * (temperatur + 273.15));
			return dichte;
		}

		private static double BerechneEnthalpieAusTempUndFeuchte(double t, double x)
		{
			// Example: t = 20 and x = 8 give 20.08 + 8 * 2.5372 ≈ 40.38.
			return 1.004 * t + x * (0.00186 * t + 2.500);
		}

		private static double BerechneMassenstrom(double menge, AllgemeineTypen.VolumenstromTyp volumenstromTyp, double dichte)
		{
			// Volumes convert from m3/h to kg/s, e.g. 3600 at density 1.2 gives 1.2.
			if (volumenstromTyp == AllgemeineTypen.VolumenstromTyp.Massenstrom)
			{
				//Bereits gelten in Gleiche Einheit
				return menge;
			}
			//kg/h
			return menge * dichte / 3600; //-> kg/s
		}

		private static double BerechneVolumen(double menge, AllgemeineTypen.VolumenstromTyp volumenstromTyp, double dichte)
		{
			// Only mass flow input is converted, e.g. 1.2 kg/s at density 1.2 gives 3600 m3/h;
			// standard and operating volumes pass through.
			if (volumenstromTyp != AllgemeineTypen.VolumenstromTyp.Massenstrom)
			{
				//Bereits gelten in Gleiche Einheit
				return menge;
			}
			//m3/h
			return menge * 3600 / dichte; //kg/s --> m3/h
		}

		/// <summary>
		/// Builds a recuperator for the whole unit with full width and undivided volumes, which
		/// every caller overwrites with part width and per-part volumes. The supply side takes T21,
		/// Phi21 and Menge21, the exhaust side T11, Phi11 and Menge11.
		/// </summary>
		private static RekPlus.Recuperator ErzeugeRecuperatorMitEintrittsWerten(Gegenstrom rekPlus)
		{
			HX convert = new HX(rekPlus.Level);
			RekPlus.Recuperator rec = new RekPlus.Recuperator();
			rec.type = CRUtilities.HoleInternenRekPlusTyp(rekPlus.GegenstromTyp);
			rec.packageWidth = rekPlus.Breite;
			rec.altitude = rekPlus.Level;
			rec.temperature_supplyIn = rekPlus.T21; //aussenluft
			rec.absHumidity_supplyIn = convert.FeuchteBerechnenAusTempUndRLF(rekPlus.T21, rekPlus.Phi21);
			rec.airVolume_supplyIn = BerechneEffektivesVolumen(rekPlus.Menge21, rekPlus.StromTyp, rekPlus.T21, 
				rekPlus.Level, rekPlus.Phi21);
			rec.temperature_exhaustIn = rekPlus.T11; //Abluft
			rec.absHumidity_exhaustIn = convert.FeuchteBerechnenAusTempUndRLF(rekPlus.T11, rekPlus.Phi11);
			rec.airVolume_exhaustIn = BerechneEffektivesVolumen(rekPlus.Menge11, rekPlus.StromTyp, rekPlus.T11,
				rekPlus.Level, rekPlus.Phi11);
			return rec;
		}

		/// <summary>
		/// Null input gives two empty lists; unknown ids are ignored and duplicates are kept.
		/// </summary>
		private static void HoleMeldungsIds(IEnumerable<int> rekPlusMeldungsIds, out List<Gegenstrom.MeldungsId> warnungen, out List<Gegenstrom.MeldungsId> hinweise)
		{
			warnungen = new List<Gegenstrom.MeldungsId>();
			hinweise = new List<Gegenstrom.MeldungsId>();
			if (rekPlusMeldungsIds == null)
			{
				return;
			}
			foreach (int id in rekPlusMeldungsIds)
			{
				if (id == 7)
				{
					warnungen.Add(Gegenstrom.MeldungsId.DruckverlustGrösser400Pa);
				}
				else if (id == 5)
				{
					warnungen.Add(Gegenstrom.MeldungsId.AussenluftTemperaturAusserhalbEmpfohlenerBereich);
				}
				else if (id == 6)
				{
					warnungen.Add(Gegenstrom.MeldungsId.AbluftTemperaturAusserhalbEmpfohlenerBereich);
				}
				// A separate if, so id 1 is checked independently of the warning branches and
				// yields a condensation hint.
				if (id == 1)
				{
					hinweise.Add(Gegenstrom.MeldungsId.Kondensation);
				}
			}
		}
	}
}
