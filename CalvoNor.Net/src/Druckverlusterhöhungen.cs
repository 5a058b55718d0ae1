using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace CalvoNor.Net
{
	/// <summary>
	/// Verwaltet die Informationen über den Druckverlusterhöhungsfaktor durch Schmutz
	/// </summary>
	internal static class Druckverlusterhöhungen
	{
		/// <summary>
		/// Der Datei Name unter dem die Datenbank für die Druckverlusterhöhung erstellt wird
		/// </summary>
		public const string DatenbankDateiName = "Druckverlusterhöhungen.xml";

		private static List<Druckverlusterhöhung> m_Druckverlusterhöhungen;

		/// <summary>
		/// Liefert die Prozentuale änderung des Druckverlustes in Abhängigkeit vom Differenzdruck
		/// </summary>
		public static double BerechneDruckverlusterhöhungInProzent(String basisTyp, int plattenabstandTyp, int flächenTyp, double differenzDruck, double druckverlust)
		{
			// Throws NotSupportedException when no unique curve matches the type. After a failed
			// load the table is empty, so every type ends up here.
			DruckverlusterhöhungKurve kurve = HoleDruckverlusterhöhungKurve(basisTyp, plattenabstandTyp, flächenTyp);
			return kurve.BerecheDruckverlustErhöhungInProzent(differenzDruck, druckverlust);
		}

		/// <summary>
		/// Search order: first the entries bound to exactly this plate spacing. If there are none,
		/// the single entry of the base type regardless of spacing. If several share the spacing,
		/// the one whose area type also matches.
		/// </summary>
		private static DruckverlusterhöhungKurve HoleDruckverlusterhöhungKurve(string basisTyp, int plattenabstandTyp, int flächenTyp)
		{

			// The int argument never equals a null PlattenabstandTyp, so entries without a spacing
			// binding drop out of this first pass.
			List<Druckverlusterhöhung> positionen = HolePositionen(DruckverlusterhöhungenPositionen, basisTyp, plattenabstandTyp, null, false, true);


			// keine Plattenabstands Bindung gefunden?
			if (positionen.Count == 0)
			{
				// dann erstmal den Typ ohne Bindung ans Plattenabstand abholen
				positionen = HolePositionen(DruckverlusterhöhungenPositionen, basisTyp, null, null, true, true);
				// The fallback must be unambiguous. Zero or several entries for the base type
				// count as a broken table.
				if (positionen.Count != 1)
				{
					throw new NotSupportedException("Druckverlusterhöhungen.xml fehlerhaft: " + basisTyp);
				}
				return positionen[0].Kurve;
			}
			else
			{
				List<Druckverlusterhöhung> positionenMitFlächenBindung;
				// sollte es mehrere Kurven für den Typ geben so muss eine die Flächenbindung haben
				if (positionen.Count > 1)
				{
					// Among several candidates with the same spacing, an exact area-type match
					// wins.
					positionenMitFlächenBindung = HolePositionen(positionen, basisTyp, plattenabstandTyp, flächenTyp, true, false);
					if (positionenMitFlächenBindung.Count == 1)
					{
						return positionenMitFlächenBindung[0].Kurve;
					}
					else
					{
						// falls es keine Position mit Flächenbindung gibt kann nun derjenige ohne Flächen Bindung gefundne werden
                        positionenMitFlächenBindung = HolePositionen(positionen, basisTyp,  plattenabstandTyp, null, false, false);
                        if (positionenMitFlächenBindung.Count != 1)
						{
							throw new NotSupportedException("Druckverlusterhöhungen.xml fehlerhaft: " + basisTyp);
						}
					}
				}
				else
				{
					positionenMitFlächenBindung = positionen; 
				}
				return positionenMitFlächenBindung[0].Kurve;

			}
		}

		private static List<Druckverlusterhöhung> HolePositionen(List<Druckverlusterhöhung> allePositionen, string basisTyp, int? plattenabstandTyp, int? flächenTyp, bool plattenabnstandTypEgal, bool flächenTypEgal)
		{
			List<Druckverlusterhöhung> result = new List<Druckverlusterhöhung>();
			foreach (Druckverlusterhöhung position in allePositionen)
			{
				if (basisTyp == position.BasisTyp)
				{
					// This is a lifted int? comparison: a null argument without the ignore flag
					// matches only entries whose value is null as well.
					if (plattenabstandTyp == position.PlattenabstandTyp || plattenabnstandTypEgal)
					{
						if (flächenTyp == position.FlächenTyp || flächenTypEgal)
						{
							result.Add(position);
						}
					}
				}
			}
			return result;
		}

		private static List<Druckverlusterhöhung> DruckverlusterhöhungenPositionen
		{
			get
			{
				if (m_Druckverlusterhöhungen == null)
				{
					m_Druckverlusterhöhungen = new List<Druckverlusterhöhung>();


					using (Stream streamDatei = Utilities.HoleEingebetteDatei(Properties.Resources.Druckverlusterhöhungen, Druckverlusterhöhungen.DatenbankDateiName))
					{
						try
						{
							XmlDocument document = new XmlDocument();
							document.Load(streamDatei);

							// Every child must be an element. A comment or text node fails the
							// cast and, like any parse error, empties the whole table through the
							// catch below.
							foreach (XmlElement node in document.DocumentElement.ChildNodes)
							{
								// steht im XML immer so >Spot Quick Next<
								// WICHTIG: Es muss genau so wie orginal im Source geschrieben sein 
								String str = node.GetAttribute("produktTyp");

								// A missing or empty attribute gives null, meaning the entry is
								// not bound to that criterion.
								int? plattenabstandTyp = HoleInt32(node.GetAttribute("plattenabstandTyp"));
								int? flächenTyp = HoleInt32(node.GetAttribute("flächenTyp"));

								double m0_5 = double.Parse(node.GetAttribute("dpmin"), CultureInfo.InvariantCulture);
								double y0_5 = double.Parse(node.GetAttribute("deltapvmin"), CultureInfo.InvariantCulture);

								double m5 = double.Parse(node.GetAttribute("dpmax"), CultureInfo.InvariantCulture);
								double y5 = double.Parse(node.GetAttribute("deltapvmax"), CultureInfo.InvariantCulture);

								// The curve is a straight line of percent rise over differential
								// pressure, with zero rise at dpmin.
								VorgabePunkt punkt1 = new VorgabePunkt(m0_5, 0);
								double dy = y5 - y0_5;

								// The rise is relative to the loss at dpmin, e.g. deltapvmin 40
								// and deltapvmax 50 give 10 / 40 * 100 = 25 %.
								double dyGes = dy / y0_5 * 100;

								VorgabePunkt punkt2 = new VorgabePunkt(m5, dyGes);


								double m;
								double t;

								// Equal pressures would define a vertical line, so such entries
								// get a constant curve of 0 % instead.
								if (m0_5 != m5)
								{
									// E.g. points (50, 0) and (200, 25) give M = 25 / 150 ≈ 0.167
									// and T ≈ -8.33, so a differential pressure of 125 yields 12.5
									// %.
									Gerade g = new Gerade(punkt1, punkt2);
									m = g.M;
									t = g.T;
								}
								else
								{
									m = 0;
									t = 0;
								}

								double? toleranzProzent = HoleDouble(node.GetAttribute("toleranzProzent"));
								double? toleranzAbsolut = HoleDouble(node.GetAttribute("toleranzAbsolut"));


								DruckverlusterhöhungKurve kurve = new DruckverlusterhöhungKurve(m, t, toleranzProzent, toleranzAbsolut);
								Druckverlusterhöhung positionDruckverlusterhöhung = new Druckverlusterhöhung(str, plattenabstandTyp, flächenTyp, kurve);
								m_Druckverlusterhöhungen.Add(positionDruckverlusterhöhung);
							}
						}
						catch (Exception)
						{
							// im Fehlerfall wird eine leere Liste genutzt und keine Exception geworfen.
							m_Druckverlusterhöhungen.Clear();
						}
					}
				}

				return m_Druckverlusterhöhungen;
			}
		}

		/// <summary>
		/// Missing or empty text gives null. Any other non-integer text throws FormatException.
		/// </summary>
		public static int? HoleInt32(string wert)
		{
			if (String.IsNullOrEmpty(wert))
			{
				return null;
			}
			else
			{
				return int.Parse(wert, CultureInfo.InvariantCulture);
			}

		}

		public static double? HoleDouble(string wert)
		{
			if (String.IsNullOrEmpty(wert))
			{
				return null;
			}
			else
			{
				return double.Parse(wert, CultureInfo.InvariantCulture);
			}

		}


		/// <summary>
		/// Setzt die Datenbank zurück
		/// </summary>
		public static void Reset()
		{
			// The next access reloads the embedded XML.
			m_Druckverlusterhöhungen = null;
		}

		/// <summary>
		/// Kapselt die Kurve einer Druckverlusterhöhung
		/// </summary>
		internal class DruckverlusterhöhungKurve
		{
			double m_M;
			double m_T;
			double? m_ToleranzFaktor;
			double? m_ToleranzAbsolut;


			public DruckverlusterhöhungKurve(double m, double t, double? toleranzProzent, double? toleranzAbsolut)
			{
				m_M = m;
				m_T = t;
				if (toleranzProzent.HasValue)
				{
					// E.g. 10 % gives a factor of 1 / 1.1 ≈ 0.909. The absolute tolerance is kept
					// only when a percent tolerance exists, so an absolute value alone leaves the
					// curve untoleranced.
					m_ToleranzFaktor = 1 / (1 + (toleranzProzent / 100));
					m_ToleranzAbsolut = toleranzAbsolut;
				}
			}


			public double BerecheDruckverlustErhöhungInProzent(double differenzdruck, double druckverlust)
			{
				double normal = m_M * differenzdruck + m_T;
				// With both tolerances the nominal rise is lowered in two ways, each result is
				// clamped at 0, and the lower one wins. E.g. nominal 20 %, loss 100, factor 0.909,
				// absolute 5: 18.18 against 20 - 5 = 15, so 15 % is returned.
				if (m_ToleranzFaktor.HasValue && m_ToleranzAbsolut.HasValue)
				{
					double minProzent = normal * m_ToleranzFaktor.Value;
					double minAbsolut = druckverlust * (minProzent / 100);
					if (minAbsolut < 0)
					{
						minAbsolut = 0;
					}

					double maxAbsolut = (druckverlust * (normal / 100)) - m_ToleranzAbsolut.Value;
					if (maxAbsolut < 0)
					{
						maxAbsolut = 0;
					}

					double min = Math.Min(minAbsolut, maxAbsolut);

					// Converts the absolute value back to a percentage of the given loss.
					return (min / druckverlust) * 100;
				}
				return normal;

			}
		}

		/// <summary>
		/// Kapselt die Position einer Druckverlusterhöhung - also einen Typ eine Kurve
		/// </summary>
		sealed class Druckverlusterhöhung
		{

			/// <summary>
			/// Der Basis Typ z.B. SpotQ ist der Anfang des Typs
			/// Bei SpotQ 350 V30 Sd ist es der Teil bis zum ersten Leerzeichen ( => SpotQ )
			/// </summary>
			public string BasisTyp { get; private set; }
			public int? PlattenabstandTyp { get; private set; }
			public int? FlächenTyp { get; private set; }

			public DruckverlusterhöhungKurve Kurve { get; set; }

			public Druckverlusterhöhung(string basisTyp, int? plattenabstandTyp, int? flächenTyp, DruckverlusterhöhungKurve kurve)
			{
				if (basisTyp == null) throw new ArgumentNullException("basisTyp");
				if (kurve == null) throw new ArgumentNullException("kurve");

				this.BasisTyp = basisTyp;
				this.PlattenabstandTyp = plattenabstandTyp;
				this.FlächenTyp = flächenTyp;
				this.Kurve = kurve;
			}

		}
	}
}
