/*
 * Derives a Rückfeuchtzahl for a Vapobloc block from stored curve points, corrected for unequal
 * air masses, and can regenerate those points. BerechneRückfeuchtzahl looks up the curve for an
 * edge and spacing type in TypKurven, which loads all curves once from the embedded XML. It
 * evaluates that curve at a gap speed, then divides by a ratio of two dry efficiencies from
 * BerechneTrockenWirkungsgrad. ErstelleFeuchteKonstanten writes an XML file in the same attribute
 * layout; for each type and season it searches the gap speed at which a full exchanger calculation
 * reaches a given exhaust pressure drop. RfzBerechnung lets each loaded curve call back into the
 * speed and correction formulas here.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Text;

namespace CalvoNor.Net
{
	static internal class VapoblocFeuchteKonstanten
	{
		public const string DatenbankDateiName = "VapoblocFeuchteKonstanten.xml";

		/// <summary>
		/// Curves are cached after the first read of TypKurven, one per element of the embedded
		/// file; Reset sets this back to null so the next read reloads them.
		/// </summary>
		static private List<RfzKurve> m_TypKurven;

		/// <summary>
		/// Both gap speeds use the outside-air mass and differ only in density: the first takes the
		/// exhaust density, the second the outside density, so equal densities give the curve the
		/// same speed twice. HoleTyp must find a curve for the exact spacing in millimetres that
		/// HoleAbstandInMillimeterFürBerechnung returns. Temperatur is read from both streams, so
		/// they must be built with the temperature constructor.
		/// </summary>
		internal static double BerechneRückfeuchtzahl(int abstandTyp, int kantenlängeTyp, double aktiveBreite, VapoblocLuftstrom aussenLuftstrom, VapoblocLuftstrom abLuftstrom, EnvironmentMode environmentMode)
		{
			double plattenabstandInMillimeter = VapoblocTypen.HoleAbstandInMillimeterFürBerechnung(abstandTyp);
			RfzKurve typKurve = HoleTyp(kantenlängeTyp, plattenabstandInMillimeter);
			double spaltGeschwindigkeit = BerechneAnströmGeschwindigkeit(kantenlängeTyp, plattenabstandInMillimeter, aktiveBreite, aussenLuftstrom.MasseInKgProSekunde, abLuftstrom.Dichte) * 2;
			double spaltGeschwindigkeitStandard = BerechneAnströmGeschwindigkeit(kantenlängeTyp, plattenabstandInMillimeter, aktiveBreite, aussenLuftstrom.MasseInKgProSekunde, aussenLuftstrom.Dichte) * 2;
			double rfz = typKurve.BerechneRückfeuchtzahl(abLuftstrom.Temperatur, aussenLuftstrom.Temperatur,
								   spaltGeschwindigkeit, spaltGeschwindigkeitStandard, environmentMode);

			//
			//  Nachdem die RfzKurve nur für identische Massenströme gilt, muss die Rückfeuchtzahl
			//  mit dem Trockenwirkungsgradverhältnis angepasst werden.
			//
			bool istWinterfall = abLuftstrom.Temperatur > aussenLuftstrom.Temperatur;
			double rwzFaktor = BerechneRWZFaktor(abstandTyp, kantenlängeTyp, aktiveBreite, aussenLuftstrom, abLuftstrom, istWinterfall);
			// For example, a standard efficiency of 0.6 against an actual one of 0.5 gives a
			// factor of 1.2, and a curve value of 0.72 becomes 0.6.
			double korrigierteRwz = rfz / rwzFaktor;

			return korrigierteRwz;
		}

		/// <summary>
		/// Passes one gap speed as both the actual and the standard speed and applies no mass
		/// correction, so the result is the raw curve value for the season and environment mode.
		/// </summary>
		internal static double BerechneRückfeuchtzahlKurvenwert(int abstandTyp, int kantenlängeTyp, double aktiveBreite, double spaltGeschwindigkeit, bool istSommerfall, EnvironmentMode mode)
		{
			double plattenabstandInMillimeter = VapoblocTypen.HoleAbstandInMillimeterFürBerechnung(abstandTyp);
			RfzKurve typKurve = HoleTyp(kantenlängeTyp, plattenabstandInMillimeter);

			return typKurve.BerechneRückfeuchtzahl(spaltGeschwindigkeit, spaltGeschwindigkeit, istSommerfall, mode);
		}

		/// <summary>
		/// Returns 1 when the masses agree within 0.0001 kg/s. Otherwise it divides the dry
		/// efficiency of a reference pair, whose exhaust side carries the outside-air mass, by that
		/// of the actual pair. Both efficiencies already include the mass ratio that
		/// BerechneTrockenWirkungsgrad multiplies in.
		/// </summary>
		static private double BerechneRWZFaktor(int abstandTyp, int kantenlängeTyp, double aktiveBreite,
													VapoblocLuftstrom aussenLuftstrom, VapoblocLuftstrom abLuftstrom, bool istWinterfall)
		{
			if (Math.Abs(aussenLuftstrom.MasseInKgProSekunde - abLuftstrom.MasseInKgProSekunde) < 0.0001)
			{
				return 1;
			}

			// The reference stream keeps the outside-air mass but takes the exhaust density,
			// which follows from the exhaust humidity, temperature and altitude. Only mass and
			// density are needed, so streams built from mass and density work as well.
			VapoblocLuftstrom aussenLuftstromMitAblufteinstellungen = new VapoblocLuftstrom(aussenLuftstrom.MasseInKgProSekunde, abLuftstrom.Dichte);
			double trockenWirkungsgradStandard = BerechneTrockenWirkungsgrad(abstandTyp, kantenlängeTyp, aktiveBreite, aussenLuftstrom, aussenLuftstromMitAblufteinstellungen, istWinterfall);
            double trockenWirkungsgrad = BerechneTrockenWirkungsgrad(abstandTyp, kantenlängeTyp, aktiveBreite, aussenLuftstrom, abLuftstrom, istWinterfall);
			double rwzFaktor = trockenWirkungsgradStandard / trockenWirkungsgrad;
			return rwzFaktor;
		}

		/// <summary>
		/// The plate spacing cancels: tp·p equals aktiveBreite/2000, so k2 is aktiveBreite/2000
		/// times the edge value over 1000. For example, width 950 and edge value 600 give k2 =
		/// 0.475 · 0.6 = 0.285. Then 1 kg/s at density 1.2 gives k1 ≈ 0.833 m³/s, and the result is
		/// 0.833 / 0.285 / 2 ≈ 1.46 m/s. Every caller here doubles it to get the gap speed.
		/// </summary>
		internal static double BerechneAnströmGeschwindigkeit(int kantenLängeTyp, double plattenAbstandInMillimeter, double aktiveBreite, double masseProSekunde, double dichte)
		{
			double seitenlängeInMm = VapoblocTypen.HoleKantenlängeFürBerechnung(kantenLängeTyp, false);
			double tp = aktiveBreite/1000 / (plattenAbstandInMillimeter + plattenAbstandInMillimeter);
			//k1 = MW (m3/s) = abgegebene Masse in Kg/s * 1/Dichte
			double k1 = masseProSekunde / dichte; 
			//k2 = Tp x Evbetoseitenlänge 
			//Wenn Abstand in mm
			double k2 = (tp*plattenAbstandInMillimeter*(seitenlängeInMm/1000));
			//Vap = k1/ k2 (m/s)

			double anStromGeschwindigheit = (k1/k2)/2;

			return anStromGeschwindigheit;
		}

		/// <summary>
		/// Linear search over the cached curves. It matches on exact equality of the edge type and
		/// of the spacing in millimetres as parsed from the P attribute, and returns null when
		/// nothing fits. If the file lists a type twice, the first match wins.
		/// </summary>
		static private RfzKurve HoleTyp(int kantenLängeTyp, double plattenAbstandInMillimeter)
		{
			foreach (var typKurve in TypKurven)
			{
				VapoblocTyp typ = (VapoblocTyp)typKurve.Typ;
				if (typ.KantenlängeTyp == kantenLängeTyp && typ.PlattenabstandInMillimeter == plattenAbstandInMillimeter)
				{
					return typKurve;
				}
			}
			return null;
		}

		static private List<RfzKurve> TypKurven
		{
			get
			{
				// Loaded on the first read; the RfzBerechnung instance created here is shared by
				// every curve of this load.
				if (m_TypKurven == null)
				{
					m_TypKurven = LadeTypKurven(new RfzBerechnung());
				}
				return m_TypKurven;
			}
		}

		/// <summary>
		/// Each element child of the root becomes one curve. KL, P and AktiveBreite give the type
		/// and width. Attributes named from a season letter (w or s), an index from 1 to 3 and a
		/// suffix, such as w1MasseAUL or s3Rfz, give three winter and three summer points.
		/// Non-element children such as comments are skipped, and both correction tables are
		/// attached to every curve.
		/// </summary>
		static List<RfzKurve> LadeTypKurven(IRfzBerechnung berechnung)
		{
			using (Stream stream = Utilities.HoleEingebetteDatei(Properties.Resources.VapoblocFeuchteKonstanten, DatenbankDateiName))
			{
				XmlDocument doc = new XmlDocument();
				doc.Load(stream);

				List<RfzKurve> kurven = new List<RfzKurve>();

				foreach (XmlNode standortNode in doc.DocumentElement.ChildNodes)
				{
					XmlElement standortElement = standortNode as XmlElement;
					if (standortElement != null)
					{
						int kantenLänge = int.Parse(standortElement.GetAttribute("KL"), System.Globalization.CultureInfo.InvariantCulture);
						double plattenAbstand = double.Parse(standortElement.GetAttribute("P"), System.Globalization.CultureInfo.InvariantCulture);
						int aktiveBreite = int.Parse(standortElement.GetAttribute("AktiveBreite"), System.Globalization.CultureInfo.InvariantCulture);

						bool[] istSommerFallValues = { false, true };

						List<RfzMesspunkt> winterfallPunkte = new List<RfzMesspunkt>();
						List<RfzMesspunkt> sommerfallPunkte = new List<RfzMesspunkt>();
						foreach (bool istSommerFall in istSommerFallValues)
						{
							string w = istSommerFall ? "s" : "w";

							for (int i = 1; i <= 3; i++)
							{
								string ii = i.ToString(System.Globalization.CultureInfo.InvariantCulture);
								string st = w + ii;

								// The file holds masses per hour, because ErmittleRfzMesspunkt
								// multiplies by 3600, so they are turned back into kg/s here.
								double abgabeMasse1 = double.Parse(standortElement.GetAttribute(st + "MasseAUL"), System.Globalization.CultureInfo.InvariantCulture) / 3600;
								double abgabeDichte1 = double.Parse(standortElement.GetAttribute(st + "DichteAUL"), System.Globalization.CultureInfo.InvariantCulture);

								double austrettendeMasse1 = double.Parse(standortElement.GetAttribute(st + "MasseABL"), System.Globalization.CultureInfo.InvariantCulture) / 3600;
								double austrettendeDichte1 = double.Parse(standortElement.GetAttribute(st + "DichteABL"), System.Globalization.CultureInfo.InvariantCulture);

								double rfz1 = double.Parse(standortElement.GetAttribute(st + "Rfz"), System.Globalization.CultureInfo.InvariantCulture);
								// The last argument is true for winter points.
								RfzMesspunkt messpunkt = new RfzMesspunkt(abgabeMasse1, abgabeDichte1, austrettendeMasse1, austrettendeDichte1, rfz1, !istSommerFall);

								if (istSommerFall)
								{
									sommerfallPunkte.Add(messpunkt);
								}
								else
								{
									winterfallPunkte.Add(messpunkt);
								}
							}
						}

						kurven.Add(new RfzKurve(new VapoblocTyp(kantenLänge, plattenAbstand), aktiveBreite, winterfallPunkte, sommerfallPunkte,
																								berechnung, VapoblocKonstantenKorrekturen.Standard, VapoblocKonstantenKorrekturen.Ahri));
					}
				}

				return kurven;
			}
		}


		/// <summary>
		/// Writes the file that LadeTypKurven reads. For every edge length and spacing of the
		/// polymer-aluminium built-in AN range, it writes one element with three winter and three
		/// summer points, at exhaust pressure drops of 100, 200 and 300 Pa. The general parameters
		/// are loaded before any exchanger calculation runs.
		/// </summary>
		static internal void ErstelleFeuchteKonstanten()
		{
			AllgemeineParameter.Load(true, false);

			try
			{
				XmlDocument xmlDok = new XmlDocument();

				XmlElement vapoblocDatenpunkte = xmlDok.CreateElement("VapoblocRfzDatenpunkte");
				xmlDok.AppendChild(vapoblocDatenpunkte);

				int[] kanten = PlattentauscherUtilities.HoleKanten(PlattentauscherTypen.PlattentauscherUnterTyp.Vapobloc,
																			  PlattentauscherTypen.Blockmaterial.PolymerAlu,
																			  PlattentauscherTypen.Gehäusetyp.Einbautyp,
																			  PlattentauscherTypen.Baureihe.AN, null, null).ToArray();
				foreach (int kantenLänge in kanten)
				{
					int[] abstaende = PlattentauscherUtilities.HoleAbstände(PlattentauscherTypen.PlattentauscherUnterTyp.Vapobloc,
																		   PlattentauscherTypen.Blockmaterial.PolymerAlu, PlattentauscherTypen.Baureihe.AN, kantenLänge).ToArray();

					foreach (int plattenAbstand in abstaende)
					{
						XmlElement vapoblocTypDatenpunkte = xmlDok.CreateElement("VapoblocRfzTypDatenpunkte");
						vapoblocDatenpunkte.AppendChild(vapoblocTypDatenpunkte);

						//
						//	NUR HIER WIRD AKTIVE BREITE ÜBERSCHRIEBEN !!!
						//	DESHALB IST SIE ÜBERTRIEBEN WICHTIG !!!
						//
						double aktiveBreite = 950;
						// P holds the spacing in millimetres, the same value the loader parses and
						// HoleTyp compares.
						double abstandInMillimeter = PlattentauscherUtilities.HolePlattenabstandInMillimenter(plattenAbstand, PlattentauscherTypen.Blockmaterial.PolymerAlu);

						vapoblocTypDatenpunkte.SetAttribute("KL", kantenLänge.ToString(System.Globalization.CultureInfo.InvariantCulture));
						vapoblocTypDatenpunkte.SetAttribute("P", abstandInMillimeter.ToString(System.Globalization.CultureInfo.InvariantCulture));
						vapoblocTypDatenpunkte.SetAttribute("AktiveBreite", aktiveBreite.ToString(System.Globalization.CultureInfo.InvariantCulture));

						double[] drueckeInPascal = { 100, 200, 300 };

						bool[] istSommerFallValues = { false, true };
						foreach (bool istSommerFall in istSommerFallValues)
						{
							string w = istSommerFall ? "s" : "w";

							// i numbers the points 1 to 3 in pressure order, matching the reader's
							// loop from 1 to 3.
							int i = 1;
							foreach (double druckInPascal in drueckeInPascal)
							{
								string ii = i.ToString(System.Globalization.CultureInfo.InvariantCulture);
								string st = w + ii;

								RfzMesspunkt punkt = ErmittleRfzMesspunkt(plattenAbstand, kantenLänge, aktiveBreite, druckInPascal, istSommerFall);

								vapoblocTypDatenpunkte.SetAttribute(st + "MasseAUL", punkt.MasseAUL.ToString(System.Globalization.CultureInfo.InvariantCulture));
								vapoblocTypDatenpunkte.SetAttribute(st + "DichteAUL", punkt.DichteAUL.ToString(System.Globalization.CultureInfo.InvariantCulture));

								vapoblocTypDatenpunkte.SetAttribute(st + "MasseABL", punkt.MasseABL.ToString(System.Globalization.CultureInfo.InvariantCulture));
								vapoblocTypDatenpunkte.SetAttribute(st + "DichteABL", punkt.DichteABL.ToString(System.Globalization.CultureInfo.InvariantCulture));

								vapoblocTypDatenpunkte.SetAttribute(st + "Rfz", punkt.Rfz.ToString(System.Globalization.CultureInfo.InvariantCulture));
								i++;
							}
						}
					}
				}
				xmlDok.Save(@"C:\temp\" + DatenbankDateiName);
			}
			catch (Exception)
			{ }
		}

		/// <summary>
		/// Searches the gap speed at which the exchanger's exhaust pressure drop comes within 0.1
		/// Pa of druckVerlust. It starts at 3 with a step of 0.5, moves against the sign of the
		/// deviation, and halves the step whenever the deviation changes sign. Because aktuellOver
		/// starts false, a first result above the target halves the step at once. After 101
		/// calculations without a match it throws NotSupportedException.
		/// </summary>
		static private RfzMesspunkt ErmittleRfzMesspunkt(int abstandTyp, int kantenTyp, double aktiveBreite, double druckVerlust, bool istSommerFall)
		{
			double spaltGeschwindigheit = 3;

			//
			//	Schrittweise Suche mit halbierter Schrittweite zum Nullstellen einer Funktion
			//
			double delta = 0.5;
			bool aktuellOver = false;
			int n = 0;
			do
			{
				n++;
				// The doubled value goes through BerechneTauscher into BerechneVolumen, which
				// turns it into equal volumes for both sides.
				HE he = BerechneTauscher(abstandTyp, kantenTyp, aktiveBreite, spaltGeschwindigheit * 2, istSommerFall, AllgemeineTypen.VolumenstromTyp.StandardVolumen);

				double druckverlustAbluft = he.DruckverlustAbluft;

				if (Math.Abs(druckVerlust - druckverlustAbluft) < 0.1)
				{
					double dichteAUL, dichteABL;
					
					// Side 2 carries the outside air and side 1 the exhaust, as BerechneTauscher
					// sets them.
					dichteAUL = HXFormeln.BerechneDichteMitAbsoluterFeuchte(he.t21, he.Level, he.Feuchte21);
					dichteABL = HXFormeln.BerechneDichteMitAbsoluterFeuchte(he.t11, he.Level, he.Feuchte11);
					double rfz = he.RFZ;

					// Masses are stored per hour; LadeTypKurven divides them by 3600 again.
					return new RfzMesspunkt(he.MasseAussenluft * 3600d, dichteAUL, he.MasseFortluft * 3600d, dichteABL, rfz, !istSommerFall);
				}

				double abweichung = druckverlustAbluft - druckVerlust;

				bool isOver = abweichung >= 0;

				if (aktuellOver != isOver)
				{
					delta /= 2;
				}				


				spaltGeschwindigheit += -delta * Math.Sign(abweichung);

				// A speed that falls below zero is clamped to 0.01, so the exchanger is never
				// asked for a negative volume.
				if (spaltGeschwindigheit < 0)
				{
					spaltGeschwindigheit = 0.01;
				}

				aktuellOver = isOver;
			}
			while (n <= 100);

			throw new NotSupportedException();
		}

		/// <summary>
		/// Sweeps a test stream that has the exhaust humidity, temperature and altitude and a mass
		/// equal to the outside mass divided by f, with f starting at 0.3 and rising in steps of
		/// 0.1. It fills a tab-separated table of masses, f, efficiency and rwzStd/rwz. rwzStd uses
		/// the original exhaust stream of 1 kg/s at 20 °C.
		/// </summary>
		public static void MassenfaktorUntersuchen()
		{
			int plattenabstandTyp = 15;
			int kantenlängeTyp = 6;
			double aktiveBreite = 950;
			VapoblocLuftstrom aussenLuftstrom = new VapoblocLuftstrom(1, 90, -12, 0);
			VapoblocLuftstrom abLuftstrom = new VapoblocLuftstrom(1, 40, 20, 0);

			StringBuilder sb = new StringBuilder();
			sb.Append("masseAUL");
			sb.Append("\t");
			sb.Append("masseABL");
			sb.Append("\t");
			sb.Append("m");
			sb.Append("\t");
			sb.Append("rwz");
			sb.Append("\t");
			sb.AppendLine("rwzStd/rwz");

			bool istWinterfall = abLuftstrom.Temperatur > aussenLuftstrom.Temperatur;
			double rwzStd = BerechneTrockenWirkungsgrad(plattenabstandTyp, kantenlängeTyp, aktiveBreite, aussenLuftstrom, abLuftstrom, istWinterfall);
			for (double f = 0.3; f <= 2; f += 0.1)
			{
				double mInKgprs = aussenLuftstrom.MasseInKgProSekunde / f;
				VapoblocLuftstrom aussenLuftstromTest = new VapoblocLuftstrom(mInKgprs, abLuftstrom.RelativeFeuchte, abLuftstrom.Temperatur, abLuftstrom.HöheÜberMeer);
				double rwz = BerechneTrockenWirkungsgrad(plattenabstandTyp, kantenlängeTyp, aktiveBreite, aussenLuftstrom, aussenLuftstromTest, istWinterfall);

				sb.Append(aussenLuftstrom.MasseInKgProSekunde);
				sb.Append("\t");
				sb.Append(mInKgprs);
				sb.Append("\t");
				sb.Append(f);
				sb.Append("\t");
				sb.Append(rwz);
				sb.Append("\t");
				sb.AppendLine((rwzStd / rwz).ToString(System.Globalization.CultureInfo.InvariantCulture));
			}

		}

		/// <summary>
		/// Returns the dry efficiency multiplied by the mass ratio, not the efficiency itself. The
		/// ratio is outside over exhaust mass in summer and exhaust over outside in winter, so
		/// equal masses give 1. The exhaust-stream gap speed and the outside-stream speed each go
		/// through the type polynomial aK·v^eK + bK·v + cK, and the smaller result is used. The
		/// efficiency is scaled by the type constant m and capped before the ratio is applied.
		/// </summary>
		internal static double BerechneTrockenWirkungsgrad(int plattenabstandTyp, int kantenlängeTyp, double aktiveBreite,
																   VapoblocLuftstrom aussenLuftstrom, VapoblocLuftstrom abLuftstrom, bool istWinterfall)
		{
			PWTTypKonstanten typKonstanten = PWTTechnischeKonstanten.HoleTypKonstanten(plattenabstandTyp, kantenlängeTyp, "VB");

			double plattenabstandInMillimeter = VapoblocTypen.HoleAbstandInMillimeterFürBerechnung(plattenabstandTyp);

			//
			//   Laut Skript
			//
			double tp = (aktiveBreite / 1000) / (2 * plattenabstandInMillimeter);

			// a is the edge type times 0.1, so type 6 gives 0.6. With width 950 and a spacing of 2
			// mm, tp = 0.2375 and f1 = (475 − 1) · 0.36 ≈ 170.6.
			double a = ((kantenlängeTyp * 100) / 1000d);
			double f1 = (2000 * tp - 1) * a * a;
			
			bool istSommerFall = !istWinterfall;
			
			double mengenVerhältnisWAT = istSommerFall  ? aussenLuftstrom.MasseInKgProSekunde / abLuftstrom.MasseInKgProSekunde :
														   abLuftstrom.MasseInKgProSekunde / aussenLuftstrom.MasseInKgProSekunde ;

			double spaltGeschwindigkeit = BerechneAnströmGeschwindigkeit(kantenlängeTyp, plattenabstandInMillimeter, aktiveBreite, abLuftstrom.MasseInKgProSekunde, abLuftstrom.Dichte) * 2;
			double spaltGeschwindigkeitStandard = BerechneAnströmGeschwindigkeit(kantenlängeTyp, plattenabstandInMillimeter, aktiveBreite, aussenLuftstrom.MasseInKgProSekunde, aussenLuftstrom.Dichte) * 2;

			double leistung = typKonstanten.aK * Math.Pow(spaltGeschwindigkeit, typKonstanten.eK) + typKonstanten.bK * spaltGeschwindigkeit + typKonstanten.cK;
			double leistungStandard = typKonstanten.aK * Math.Pow(spaltGeschwindigkeitStandard, typKonstanten.eK) + typKonstanten.bK * spaltGeschwindigkeitStandard + typKonstanten.cK;
			double anströmFaktor = leistung <= leistungStandard ? leistung : leistungStandard;

			//
			//	Kältefaktor qK
			//		
			double massenStrom = istSommerFall ? aussenLuftstrom.MasseInKgProSekunde : abLuftstrom.MasseInKgProSekunde;
			// The mass in the divisor is the outside air in summer and the exhaust in winter, the
			// same stream that forms the numerator of the mass ratio.
			double f2 = anströmFaktor * f1 / (massenStrom*1004);

			//
			//  Trenngeschwindigkeitsfaktor
			//
			double f3 = mengenVerhältnisWAT * f2;
			
			double trockenWirkungsgrad = 1 - (PlattentauscherBerechnungen.x0_fkt(f3, f2) * Math.Exp(-f2 - f3) / f3);

			//
			//  Die empirische Korrektur der Trockenzahlkonstante hat bereits <= 0.05 Abweichung
			//  Bei der Rückfeuchtzahl wird es für unsere Zwecke konkreter
			//
			trockenWirkungsgrad *= typKonstanten.m;

			//
			//  Trockenwirkungsgrad wird niemals 1
			//
			if (trockenWirkungsgrad > 0.972)
			{
				trockenWirkungsgrad = 0.972;
			}

			//
			//	Achtung - Wir kehren den Wert um, 
			//	da er in die Letzte Stufe in der RFZ Formel eingesetzt wird
			//
			double rfzKonstante = trockenWirkungsgrad * mengenVerhältnisWAT;

			return rfzKonstante;
		}

		/// <summary>
		/// Sets up a Vapobloc exchanger with equal outside and exhaust volumes from BerechneVolumen
		/// and fixed inlet states. Outside air is −12 °C at 90 % in winter and 32 °C at 22 % in
		/// summer; exhaust is 20 °C at 40 % in both. It then runs the standard calculation.
		/// </summary>
		static private HE BerechneTauscher(int abstandTyp, int kantenTyp, double aktiveBreite, double spaltGeschwindigkeit, bool istSommerFall, AllgemeineTypen.VolumenstromTyp stromTyp)
		{
			HE he = new HE(PlattentauscherTypen.PlattentauscherUnterTyp.Vapobloc);
			he.Baureihe = PlattentauscherTypen.Baureihe.CA;
			he.Blockmaterial = PlattentauscherTypen.Blockmaterial.PolymerAlu;
			he.Gehäusematerial = PlattentauscherTypen.Gehäusematerial.Aluminium;
			he.Level = 0;
			he.Methode = stromTyp;
			he.AktiveBreite = aktiveBreite;

			// The spacing type appears twice before the dot, so spacing 15 and edge 6 give
			// 1515.06.
			string typ = abstandTyp.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(2, '0') +
                	       abstandTyp.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(2, '0') + "." +
						   kantenTyp.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(2, '0');
			he.Evbetotyp = typ;
			double volumen = BerechneVolumen(abstandTyp, kantenTyp, spaltGeschwindigkeit, aktiveBreite);
			he.VolumenFortluftEintritt = volumen;
			he.VolumenAussenluftEintritt = volumen;

			//
			//	Die Temperaturwerte haben keinen Einfluss auf das Ergebniss.
			//	Eigentlich nicht einmal die Temperaturdifferenz.
			//	Entscheidend ist der Norminduzierte Differenzdruck
			//
			he.t11 = 20;
			he.RLF11 = 40;
			he.t21 = -12;
			he.RLF21 = 90;

			if (istSommerFall)
			{
				he.t11 = 20;
				he.RLF11 = 40;
				he.t21 = 32;
				he.RLF21 = 22;
			}

			PlattentauscherBerechnungen.Berechnen(he, EnvironmentMode.Standard, aktiveBreite);
			return he;
		}

		/// <summary>
		/// Reverses BerechneAnströmGeschwindigkeit together with its doubling. The result is speed
		/// times half the width and the edge value, each divided by 1000, scaled to one hour. For
		/// speed 2.92, width 950 and edge value 600 this is 2.92 · 0.475 · 0.6 · 3600 ≈ 3000 m³/h.
		/// </summary>
		private static double BerechneVolumen(int abstandTyp, int kantenTyp, double spaltGeschwindigkeit, double aktiveBreite)
		{
			double kanten = VapoblocTypen.HoleKantenlängeFürBerechnung(kantenTyp, false);
			double volumenProSekunde = spaltGeschwindigkeit * (aktiveBreite / 2 / 1000) * (kanten / 1000);
			double volumenProStunde = volumenProSekunde * 3600;
			return volumenProStunde;
		}

		/// <summary>
		/// Drops the cached curves so the next TypKurven read reloads them; the correction tables
		/// have their own Reset.
		/// </summary>
		public static void Reset()
		{
			m_TypKurven = null;
		}
		
		/// <summary>
		/// An air stream given either by mass and density, or by mass, relative humidity,
		/// temperature and altitude. With the first constructor, Temperatur throws
		/// NotSupportedException, RelativeFeuchte and HöheÜberMeer stay 0, and Dichte is returned
		/// as given. With the second, Dichte is computed on its first read and then cached.
		/// </summary>
		internal class VapoblocLuftstrom
		{
			private double? m_Temperatur;

			public double MasseInKgProSekunde { get; private set; }
			public double RelativeFeuchte { get; private set; }
			public double HöheÜberMeer { get; private set; }

			public double Temperatur
			{
				get
				{
					if (!m_Temperatur.HasValue)
					{
						throw new NotSupportedException();
					}
					return m_Temperatur.Value;
				}
			}
			
			private double? m_Dichte;
			public double Dichte
			{
				get
				{
					if (!m_Dichte.HasValue)
					{
						m_Dichte = HXFormeln.BerechneDichteMitRelativerFeuchte(Temperatur, HöheÜberMeer, RelativeFeuchte);
					}
					return m_Dichte.Value;
				}
			}

			public VapoblocLuftstrom(double masseInKgProSekunde, double dichte)
			{
				MasseInKgProSekunde = masseInKgProSekunde;
				m_Dichte = dichte;
			}

			public VapoblocLuftstrom(double masseInKgProSekunde, double rlf, double t, double l)
			{
				MasseInKgProSekunde = masseInKgProSekunde;
				RelativeFeuchte = rlf;
				m_Temperatur = t;
				HöheÜberMeer = l;
			}

		}

		/// <summary>
		/// Callback handed to every loaded curve. It casts the type object to VapoblocTyp and
		/// forwards to the static formulas. For the correction, it converts the millimetre spacing
		/// back to a spacing type and builds mass-and-density streams.
		/// </summary>
		class RfzBerechnung : IRfzBerechnung
		{
			public double BerechneAnströmGeschwindigkeit(object t, double aktiveBreite, double masseProSekunde, double dichte)
			{
				VapoblocTyp typ = (VapoblocTyp)t;
				return VapoblocFeuchteKonstanten.BerechneAnströmGeschwindigkeit(typ.KantenlängeTyp, typ.PlattenabstandInMillimeter, aktiveBreite, masseProSekunde, dichte);
			}

			public double BerechneRWZFaktor(object typObjekt, double breiteOderAktiveBreite, double masseAUL, double dichteAUL, double masseABL, double dichteABL, bool istWinterfall, EnvironmentMode environmentMode)
			{
				VapoblocTyp typ = (VapoblocTyp)typObjekt;
				int plattenabstandTyp = VapoblocTypen.HoleAbstandTyp(typ.PlattenabstandInMillimeter);
				VapoblocLuftstrom aussenLuftstrom = new VapoblocLuftstrom(masseAUL, dichteAUL);
				VapoblocLuftstrom abLuftstrom = new VapoblocLuftstrom(masseABL, dichteABL);
				double rwzFaktor = VapoblocFeuchteKonstanten.BerechneRWZFaktor(plattenabstandTyp, typ.KantenlängeTyp, breiteOderAktiveBreite, aussenLuftstrom, abLuftstrom, istWinterfall);

				return rwzFaktor;
			}
		}

	}
}
