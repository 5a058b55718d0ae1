using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Globalization;

namespace CalvoNor.Net
{
	/// <summary>
	/// Verwaltet die Infos der Dichtigkeitsdaten der 'Tauschertypen'
	/// </summary>
	internal static class Dichtigkeitsdaten
	{
		/// <summary>
		/// Der Dateiname unter dem die Datenbank mit den Dichtigkeitsdaten abgelegt werden soll
		/// </summary>
		public const string DatenbankDateiName = "Dichtigkeitsdaten.xml";

		/// <summary>
		/// Filled lazily. Null means not loaded yet; an empty list means the XML failed to load.
		/// </summary>
		private static List<TypDichtigkeitsdaten> m_Dichtigkeitsdaten;

		/// <summary>
		/// Berechnet die EATR in Prozent in Abhängigkeit von der Anströmgeschwindigkeit.
		/// </summary>
		/// <param name="basisTyp">Der Basistyp z.B. >SpotQ<</param>
		/// <param name="plattenabstandTyp">Der Typ z.B. 280 für einen >SpotQ 350 V30 Sd<</param>
		/// <param name="flächenTyp">Der Flächentyß z.B. 25 für einen >SpotQ 350 V25 Sd<</param>
		/// <param name="anströmGeschwindigkeit">Die Anströmgeschwindkeit in m/s</param>
		public static double BerecheEATRInProzent(string basisTyp, int? plattenabstandTyp, int flächenTyp, double anströmGeschwindigkeit)
		{
			DichtigkeitsdatenKurve kurve = HoleDichtigkeitsDatenKurve(basisTyp, plattenabstandTyp, flächenTyp);
			return kurve.BerecheEATRInProzent(anströmGeschwindigkeit);
		}

		/// <summary>
		/// Only AC entries count. An exact area type wins; otherwise the largest one below the
		/// request; otherwise the smallest AC type. E.g. with 20, 25 and 30, a request of 27 gives
		/// 25 and a request of 10 gives 20.
		/// </summary>
		public static int HoleBestenFlächenTypFürAC(int flächenTyp)
		{
			// wird bei AC benutzt um den richtigen Flächen typ zu finden - der theoretisch nie null sein darf
			int? kleinsterFlächenTyp = null;
			int? grössterFlächenTypKleinerAlsFlächenTyp = null;

			foreach (TypDichtigkeitsdaten position in DichtigkeitsdatenPositionen)
			{
				if (position.BasisTyp == "AC")
				{
					if (flächenTyp == position.FlächenTyp)
					{
						// auf jeden fall die passende Position nehmen.
						return flächenTyp;

					}
					else if (kleinsterFlächenTyp == null || (position.FlächenTyp < kleinsterFlächenTyp))
					{
						// hole den kleinsten Typ für den Fall keine Position zu finden ist.
						kleinsterFlächenTyp = position.FlächenTyp;
					}


					if (position.FlächenTyp < flächenTyp)
					{
						if (grössterFlächenTypKleinerAlsFlächenTyp == null || (position.FlächenTyp > grössterFlächenTypKleinerAlsFlächenTyp))
						{
							// hole den größen Eativitäts Typen unter dem Angegebenen
							grössterFlächenTypKleinerAlsFlächenTyp = position.FlächenTyp;
						}

					}

				}
			}

			// bis hier hin müsste er kommen falls er keine passende Position gefunden hat
			if (grössterFlächenTypKleinerAlsFlächenTyp != null)
			{
				return grössterFlächenTypKleinerAlsFlächenTyp.Value;
			}
			else
			{
				// With no AC entry at all this throws InvalidOperationException.
				return kleinsterFlächenTyp.Value;
			}
		}

		/// <summary>
		/// Same search order as for the pressure curves, but plattenabstandTyp is nullable here, so
		/// a null argument matches only entries without a spacing binding.
		/// </summary>
		private static DichtigkeitsdatenKurve HoleDichtigkeitsDatenKurve(string basisTyp, int? plattenabstandTyp, int flächenTyp)
		{
			List<TypDichtigkeitsdaten> positionen = HolePositionen(DichtigkeitsdatenPositionen, basisTyp, plattenabstandTyp, null, false, true);

			if (positionen.Count == 0)
			{
				// Falls back to all entries of the base type. These may still be several and are
				// then narrowed by area type below.
				positionen = HolePositionen(DichtigkeitsdatenPositionen, basisTyp, null, null, true, true);
			}

			List<TypDichtigkeitsdaten> positionenMitFlächenBindung;

			// falls es mehrere sind dan ist bei einem ein Flächenbindung da
			if (positionen.Count > 1)
			{
				// When several candidates remain, an exact area-type match wins.
				positionenMitFlächenBindung = HolePositionen(positionen, basisTyp, plattenabstandTyp, flächenTyp, true, false);
				{
					if (positionenMitFlächenBindung.Count != 1)
					{
						positionenMitFlächenBindung = HolePositionen(positionen, basisTyp, plattenabstandTyp, null, true, false);
						if (positionenMitFlächenBindung.Count != 1)
						{
							throw new NotSupportedException("Dichtigkeitsdaten.xml fehlerhaft: " + basisTyp);
						}
					}
				}
			}
			else
			{
				positionenMitFlächenBindung = positionen;
			}

			// An empty candidate list makes this index throw ArgumentOutOfRangeException.
			return positionenMitFlächenBindung[0].Kurve;
		}

		private static List<TypDichtigkeitsdaten> HolePositionen(List<TypDichtigkeitsdaten> allePositionen, string basisTyp, int? plattenabstandTyp, int? flächenTyp, bool plattenabnstandTypEgal, bool flächenTypEgal)
		{
			List<TypDichtigkeitsdaten> result = new List<TypDichtigkeitsdaten>();
			foreach (TypDichtigkeitsdaten position in allePositionen)
			{
				if (basisTyp == position.BasisTyp)
				{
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

		private static List<TypDichtigkeitsdaten> DichtigkeitsdatenPositionen
		{
			get
			{
				if (m_Dichtigkeitsdaten == null)
				{
					m_Dichtigkeitsdaten = new List<TypDichtigkeitsdaten>();


					using (Stream streamDatei = Utilities.HoleEingebetteDatei(Properties.Resources.Dichtigkeitsdaten, Dichtigkeitsdaten.DatenbankDateiName))
					{

						try
						{

							XmlDocument document = new XmlDocument();
							document.Load(streamDatei);

							foreach (XmlElement node in document.DocumentElement.ChildNodes)
							{
								// steht im XML immer so >Spot Quick Next<
								// WICHTIG: Es muss genau so wie orginal im Source geschrieben sein 
								String str = node.GetAttribute("produktTyp");
								// A missing or empty attribute means no binding to that criterion.
								int? plattenabstandTyp = HoleInt32(node.GetAttribute("plattenabstandTyp"));
								int? flächenTyp = HoleInt32(node.GetAttribute("flächenTyp"));

								// Both curve points are mandatory here. A missing value throws,
								// and the catch then empties the whole table.
								double v1 = HoleDouble(node.GetAttribute("eatr1v"));
								double eatr1 = HoleDouble(node.GetAttribute("eatr1lambda"));
								double v2 = HoleDouble(node.GetAttribute("eatr2v"));
								double eatr2 = HoleDouble(node.GetAttribute("eatr2lambda"));

								VorgabePunkt punkt1 = new VorgabePunkt(v1, eatr1);
								VorgabePunkt punkt2 = new VorgabePunkt(v2, eatr2);

								DichtigkeitsdatenKurve kurve = new DichtigkeitsdatenKurve(punkt1, punkt2);

								TypDichtigkeitsdaten positionDichtigkeitsdaten = new TypDichtigkeitsdaten(str, plattenabstandTyp, flächenTyp, kurve);

								m_Dichtigkeitsdaten.Add(positionDichtigkeitsdaten);
							}

						}
						catch (Exception)
						{
							// im Fehlerfall wird eine leere Liste genutzt und keine Exception geworfen.
							m_Dichtigkeitsdaten.Clear();
						}
					}
				}

				return m_Dichtigkeitsdaten;
			}

		}

		#region Helfer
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

		/// <summary>
		/// Missing or empty text throws NotSupportedException instead of returning a default.
		/// </summary>
		public static double HoleDouble(string wert)
		{
			if (String.IsNullOrEmpty(wert))
			{
				throw new NotSupportedException();
			}
			else
			{
				return double.Parse(wert, CultureInfo.InvariantCulture);
			}

		}
		#endregion

		/// <summary>
		/// Setzt die Datenbank mit den Dichtigkeitsdaten zurück
		/// </summary>
		public static void Reset()
		{
			// The next access reloads the embedded XML.
			m_Dichtigkeitsdaten = null;
		}

		/// <summary>
		/// Kapselt die Kurve der Dichtigkeitsdaten
		/// </summary>
		internal class DichtigkeitsdatenKurve
		{
			Potenzfunktion m_Kurve;


			/// <summary>
			/// The EATR over face velocity is the Potenzfunktion through the two tabulated points.
			/// </summary>
			public DichtigkeitsdatenKurve(VorgabePunkt punkt1, VorgabePunkt punkt2)
			{
				m_Kurve = new Potenzfunktion(punkt1, punkt2);
			}


			public double BerecheEATRInProzent(double anströmGeschwindigkeit)
			{
				return m_Kurve.BerechneY(anströmGeschwindigkeit);
			}
		}


		/// <summary>
		/// Kapselt die intern genutzten Dichtigkeits Daten.
		/// </summary>
		sealed class TypDichtigkeitsdaten
		{

			/// <summary>
			/// Der Basis Typ z.B. >SpotQ<
			/// </summary>
			public string BasisTyp { get; private set; }
			/// <summary>
			/// Der Plattenabstand Typ
			/// </summary>
			public int? PlattenabstandTyp { get; private set; }
			/// <summary>
			/// Der Flächen Typ z.B. >30< für einen >SpotQ 350 V30 Sd<
			/// </summary>
			public int? FlächenTyp { get; private set; }

			public DichtigkeitsdatenKurve Kurve { get; set; }


			public TypDichtigkeitsdaten(string basisTyp, int? plattenabstandTyp, int? flächenTyp, DichtigkeitsdatenKurve kurve)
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
