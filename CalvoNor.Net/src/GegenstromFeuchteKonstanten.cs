/*
 * Provides the Rückfeuchtzahl for a counterflow type from measured curves read from an embedded
 * XML resource. The first use of TypKurven loads the curves and keeps them in m_TypKurven until
 * Reset. Each RfzKurve gets an RfzBerechnung, so it can turn its own type string back into a
 * GegenstromTypBeschreibung and query GegenstromBerechnungen. A lookup finds the curve through
 * HoleTyp and evaluates it at inflow velocities. BerechneRückfeuchtzahl then divides that value by
 * a factor built from two dry-efficiency results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace CalvoNor.Net
{
	#region GegenstromFeuchteKonstanten Class

	/// <summary>
	/// Liste von Rückfeuchtzahlkurven.
	/// </summary>
	internal static class GegenstromFeuchteKonstanten
	{
		/// <summary>
		/// Name der Feuchtekonstanten-Datei
		/// </summary>
		public const string DatenbankDateiName = @"GegenstromFeuchteKonstanten.xml";

		#region RfzBerechnung Class

		/// <summary>
		/// Callback handed to each loaded RfzKurve. Both methods read the curve's type object as a
		/// string and build the type description from the filter's Baureihe, HöhenTyp and
		/// PlattenabstandTyp.
		/// </summary>
		class RfzBerechnung : IRfzBerechnung
		{
			#region Constructors

			public RfzBerechnung()
			{
			}

			#endregion Constructors

			#region Methods

			public double BerechneAnströmGeschwindigkeit(object t, double breite, double masseProSekunde, double dichte)
			{
				var typStr = t as string;
				var typ = new GegenstromTypFilter(typStr);
				GegenstromTypBeschreibung typBeschreibung = new GegenstromTypBeschreibung(typ.Baureihe.Value, typ.HöhenTyp.Value, typ.PlattenabstandTyp.Value);
				// The plain width is turned into the active width before the velocity is computed.
				var aktiveBreite = GegenstromBerechnungen.BerechneAktiveBreite(typBeschreibung, breite);
				return GegenstromBerechnungen.BerechneAnströmGeschwindigkeit(typBeschreibung, aktiveBreite, masseProSekunde, dichte);
			}

			/// <summary>
			/// Builds the type description as above and hands the active width and both air streams
			/// to the private static BerechneRWZFaktor of the enclosing class.
			/// </summary>
			public double BerechneRWZFaktor(object typObjekt, double breiteOderAktiveBreite, double masseAUL, double dichteAUL, double masseABL, double dichteABL, bool istWinterfall, EnvironmentMode environmentMode)
			{
				var typStr = typObjekt as string;
				var typ = new GegenstromTypFilter(typStr);
				GegenstromTypBeschreibung typBeschreibung = new GegenstromTypBeschreibung(typ.Baureihe.Value, typ.HöhenTyp.Value, typ.PlattenabstandTyp.Value);
				var aktiveBreite = GegenstromBerechnungen.BerechneAktiveBreite(typBeschreibung, breiteOderAktiveBreite);
				return GegenstromFeuchteKonstanten.BerechneRWZFaktor(typBeschreibung, aktiveBreite, masseAUL, dichteAUL, masseABL, dichteABL, true, environmentMode);
			}

			#endregion Methods
		}

		#endregion RfzBerechnung Class

		#region Fields

		/// <summary>
		/// Filled on first access to TypKurven and kept until Reset.
		/// </summary>
		private static List<RfzKurve> m_TypKurven = null;

		#endregion Fields

		#region Properties

		private static List<RfzKurve> TypKurven
		{
			get
			{
				// If LadeTypKurven throws, the field stays null and the exception reaches the
				// caller, so the next access tries to load again.
				if (m_TypKurven == null)
				{
					m_TypKurven = LadeTypKurven(new RfzBerechnung());
				}
				return m_TypKurven;
			}
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Computes two inflow velocities for masse21, one with each density, doubles both and
		/// evaluates the curve with t11 and t21. The result is divided by the RWZ factor. That
		/// factor is 1 when masse11 and masse21 differ by less than 0.0001, so balanced flows
		/// return the curve value unchanged.
		/// </summary>
		public static double BerechneRückfeuchtzahl(GegenstromTypBeschreibung typ, double aktiveBreite,
			double t11, double masse11, double dichte11,
			double t21, double masse21, double dichte21, EnvironmentMode environmentMode)
		{
			// The curve is used without a null check, so typ must match a row of the table.
			var kurve = HoleTyp(typ);
			var spalt21 = GegenstromBerechnungen.BerechneAnströmGeschwindigkeit(typ, aktiveBreite, masse21, dichte11);
			var spalt211 = spalt21 * 2;
			var spalt212 = GegenstromBerechnungen.BerechneAnströmGeschwindigkeit(typ, aktiveBreite, masse21, dichte21);
			var spalt2122 = spalt212 * 2;
			var rfzRawValue = kurve.BerechneRückfeuchtzahl(t11, t21, spalt211, spalt2122, environmentMode);
			// Stream 2 is passed as the AUL side and stream 1 as the ABL side.
			var rwzFactor = BerechneRWZFaktor(typ, aktiveBreite, masse21, dichte21, masse11, dichte11, true, environmentMode);
			return rfzRawValue / rwzFactor;
		}

		/// <summary>
		/// Uses one gap velocity for both curve arguments and applies no RWZ correction. The
		/// description takes kantenlängeTyp before abstandTyp, the reverse of this method's
		/// parameter order.
		/// </summary>
		internal static double BerechneRückfeuchtzahlKurvenwert(int abstandTyp, int kantenlängeTyp, double aktiveBreite, double spaltGeschwindigkeit, bool istSommerfall, EnvironmentMode environmentMode)
		{
			GegenstromTypBeschreibung typ = new GegenstromTypBeschreibung(GegenstromTypen.Baureihe.CV, kantenlängeTyp, abstandTyp);
			var kurve = HoleTyp(typ);
			return kurve.BerechneRückfeuchtzahl(spaltGeschwindigkeit, spaltGeschwindigkeit, istSommerfall, environmentMode);
		}

		/// <summary>
		/// Divides the dry efficiency of a balanced case, with masseAUL on both sides, by the
		/// efficiency for the actual masses. Example: masseAUL 1.0 and masseABL 0.99995 differ by
		/// 0.00005, so the method returns 1 without calculating either efficiency.
		/// </summary>
		private static double BerechneRWZFaktor(GegenstromTypBeschreibung typ,
			double aktiveBreite,
			double masseAUL,
			double dichteAUL,
			double masseABL,
			double dichteABL,
			bool berechneAULWirkungsgrad,
			EnvironmentMode environmentMode)
		{
			if (Math.Abs(masseAUL - masseABL) < 0.0001)
			{
				return 1;
			}

			var wirkungsgradMesspunkt1 = GegenstromBerechnungen.BerechneTrockenWirkungsgrad(typ, aktiveBreite, masseAUL, dichteAUL, masseAUL, dichteABL, true, environmentMode);
			var wirkungsgradMesspunkt2 = GegenstromBerechnungen.BerechneTrockenWirkungsgrad(typ, aktiveBreite, masseAUL, dichteAUL, masseABL, dichteABL, berechneAULWirkungsgrad, environmentMode);
			return wirkungsgradMesspunkt1 / wirkungsgradMesspunkt2;
		}

		/// <summary>
		/// Hole den Typ für den Gegenstromtyp. Gleiche Gegenstromtypen besitzen die gleichen Rückfeuchtzahlwerte.
		/// </summary>
		/// <param name="gegenstromTyp"></param>
		/// <returns></returns>
		private static RfzKurve HoleTyp(GegenstromTypBeschreibung gegenstromTyp)
		{
			// Each call parses every curve's type string into a filter. The first curve in file
			// order whose filter accepts the type wins, and null comes back when none does.
			foreach (var typKurve in TypKurven)
			{
				var typ = new GegenstromTypFilter((string)typKurve.Typ);
				if (GegenstromUtilities.IstPositionFürTyp(gegenstromTyp, typ))
				{
					return typKurve;
				}
			}
			return null;
		}

		/// <summary>
		/// Reads one RfzKurve per child element of the root. Each element has gegenstromTyp and
		/// breite. For each prefix, w for winter and then s for summer, and each index 1 to 3, it
		/// has attributes such as w1MasseAUL, w1DichteAUL, w1MasseABL, w1DichteABL and w1Rfz. Every
		/// curve therefore gets three winter and three summer points.
		/// </summary>
		private static List<RfzKurve> LadeTypKurven(IRfzBerechnung berechnung)
		{
			using (Stream xmlStream = Utilities.HoleEingebetteDatei(Properties.Resources.GegenstromFeuchteKonstanten, DatenbankDateiName))
			{
				XmlDocument doc = new XmlDocument();
				doc.Load(xmlStream);
				List<RfzKurve> kurven = new List<RfzKurve>();
				// The foreach casts each child node to XmlElement, so a comment between the rows
				// makes loading throw.
				foreach (XmlElement typKonstanten in doc.DocumentElement.ChildNodes)
				{
					var typBezeichner = typKonstanten.GetAttribute("gegenstromTyp");
					// A missing or non-numeric attribute makes the parse throw, and nothing here
					// catches it.
					int breite = Int32.Parse(typKonstanten.GetAttribute("breite"), System.Globalization.CultureInfo.InvariantCulture);
					bool[] seiteList = new[] { false, true };
					List<RfzMesspunkt> typWinterMesspunkte = new List<RfzMesspunkt>();
					List<RfzMesspunkt> typSommerMesspunkte = new List<RfzMesspunkt>();
					foreach (bool istSommerFall in seiteList)
					{
						string seitenBezeichner = istSommerFall ? @"s" : @"w";

						for (int index = 1; index <= 3; index++)
						{
							var anfahrtString = index.ToString(System.Globalization.CultureInfo.InvariantCulture);
							var dbFeld = seitenBezeichner + anfahrtString;
							// Masses are divided by Constants.HourToSeconds to match the
							// per-second mass flows (masseProSekunde) that the calculations take.
							double masseAUL = Double.Parse(typKonstanten.GetAttribute(dbFeld + @"MasseAUL"), System.Globalization.CultureInfo.InvariantCulture) / Constants.HourToSeconds;
							double dichteAUL = Double.Parse(typKonstanten.GetAttribute(dbFeld + @"DichteAUL"), System.Globalization.CultureInfo.InvariantCulture);
							double masseABL = Double.Parse(typKonstanten.GetAttribute(dbFeld + @"MasseABL"), System.Globalization.CultureInfo.InvariantCulture) / Constants.HourToSeconds;
							double dichteABL = Double.Parse(typKonstanten.GetAttribute(dbFeld + @"DichteABL"), System.Globalization.CultureInfo.InvariantCulture);
							double konstante = Double.Parse(typKonstanten.GetAttribute(dbFeld + @"Rfz"), System.Globalization.CultureInfo.InvariantCulture);
							RfzMesspunkt punkt = new RfzMesspunkt(masseAUL, dichteAUL, masseABL, dichteABL, konstante, !istSommerFall);
							if (istSommerFall)
							{
								typSommerMesspunkte.Add(punkt);
							}
							else
							{
								typWinterMesspunkte.Add(punkt);
							}
						}
					}
					RfzKurve typKurve = new RfzKurve(typBezeichner, breite, typWinterMesspunkte, typSommerMesspunkte, berechnung,
						GegenstromKonstantenKorrekturen.Standard, GegenstromKonstantenKorrekturen.Ahri);
					kurven.Add(typKurve);
				}
				return kurven;
			}
		}

		/// <summary>
		/// Verwirft die geladenen Kurven, damit sie beim nächsten Zugriff neu gelesen werden.
		/// </summary>
		public static void Reset()
		{
			m_TypKurven = null;
		}

		#endregion Methods
	}

	#endregion GegenstromFeuchteKonstanten Class
}
