/*
 * Looks up weight positions by type, group and material in a table read from an embedded XML
 * resource. GewichtPositionen loads the table on first access and caches it until Reset.
 * HolePosition scans it in file order and can require a given edge-length key in KantenKonstanten.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace CalvoNor.Net
{
	#region PWTGewichte Class

	/// <summary>
	/// Überträger, Gewichtstabelle.
	/// </summary>
	internal static class PWTGewichte
	{
		/// <summary>
		/// Name der Gewichtsdatenbank
		/// </summary>
		public const string DatenbankDateiName = @"PWTGewichte.xml";

		#region PWTGewichtPosition Class

		internal sealed class PWTGewichtPosition
		{
			#region Constructors

			public PWTGewichtPosition(String typ, String gruppe, String material, IDictionary<int, double> kantenKonstanten)
			{
				this.Typ = typ;
				this.Gruppe = gruppe;
				this.Material = material;
				this.KantenKonstanten = kantenKonstanten;
			}

			#endregion Constructors

			#region Properties

			public String Typ { get; private set; }

			public String Gruppe { get; private set; }

			public String Material { get; private set; }

			public IDictionary<int, double> KantenKonstanten { get; private set; }

			#endregion Properties
		}

		#endregion PWTGewichtPosition Class

		/// <summary>
		/// Hole aus der Datenbank die Position für einen Überträger-Typ, einer Überträger-Gruppe und einem Überträger-Material.
		/// </summary>
		/// <param name="typ"></param>
		/// <param name="gruppe"></param>
		/// <param name="material"></param>
		/// <param name="benötigteKL">Die Mindest-Kantenlänge des Überträgers.</param>
		/// <returns></returns>
		public static PWTGewichtPosition HolePosition(String typ, String gruppe, String material, int? benötigteKL)
		{
			// An empty typ returns null before the table is touched.
			if (String.IsNullOrEmpty(typ))
			{
				return null;
			}

			PWTGewichtPosition position = null;
			// Takes the first position in file order that matches all criteria, compared
			// case-insensitively. typ must always match, while gruppe and material count only when
			// not empty.
			foreach (PWTGewichtPosition kostenPos in GewichtPositionen)
			{
				if (String.Compare(kostenPos.Typ, typ, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
				{
					if (String.IsNullOrEmpty(gruppe) || String.Compare(kostenPos.Gruppe, gruppe, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
					{
						if (!String.IsNullOrEmpty(material))
						{
							if (String.Compare(material, kostenPos.Material, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
							{
								position = kostenPos;
								break;
							}
							else
							{
								continue;
							}

						}
						else
						{
							position = kostenPos;
							break;
						}
					}
				}
			}
			// benötigteKL must be an exact key, so a larger edge length does not count. If the
			// first match lacks the key, the search does not resume and the method returns null,
			// even when a later position has that key.
			if (position != null && benötigteKL.HasValue && !position.KantenKonstanten.ContainsKey(benötigteKL.Value))
			{
				// ein Überträger Typ kann mehrere KL besitzen, für die nicht alle Konstanten vorhanden sind.
				return null;
			}
			return position;
		}

		private static List<PWTGewichtPosition> m_Gewichtpositionen = null;

		private static IEnumerable<PWTGewichtPosition> GewichtPositionen
		{
			get
			{
				if (m_Gewichtpositionen == null)
				{
					// The field is set before the stream is opened, so after any failure an empty
					// list stays cached until Reset.
					m_Gewichtpositionen = new List<PWTGewichtPosition>();
					using (Stream xmlStream = Utilities.HoleEingebetteDatei(Properties.Resources.PWTGewichte, DatenbankDateiName))
					{
						try
						{
							XmlDocument doc = new XmlDocument();
							doc.Load(xmlStream);
							foreach (XmlElement gewichtPosition in doc.DocumentElement.ChildNodes)
							{
								var typ = gewichtPosition.GetAttribute("TYP");
								var gruppe = gewichtPosition.GetAttribute("GRUPPE");
								var material = gewichtPosition.GetAttribute("MAT");
								Dictionary<int, double> kantenKonstanten = new Dictionary<int, double>();
								// Each attribute named K followed by an integer, with a numeric
								// value, becomes an edge constant. For example, K12="3.5" gives
								// key 12 with value 3.5, while TYP, GRUPPE and MAT are skipped.
								foreach (XmlAttribute attribut in gewichtPosition.Attributes)
								{
									int kantennummer;
									double konstantenWert;
									if (!string.IsNullOrEmpty(attribut.Name) && attribut.Name.Length > 1
										&& attribut.Name.StartsWith(@"K", StringComparison.InvariantCultureIgnoreCase)
										&& Int32.TryParse(attribut.Name.Substring(1), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out kantennummer)
										&& !string.IsNullOrEmpty(attribut.Value) && Double.TryParse(attribut.Value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out konstantenWert))
									{
										// Two attributes naming the same number, such as K5 and
										// K05 or K5 and k5, make Add throw. The catch below then
										// empties the whole table.
										kantenKonstanten.Add(kantennummer, konstantenWert);
									}
								}
								PWTGewichtPosition gp = new PWTGewichtPosition(typ, gruppe, material, kantenKonstanten);
								m_Gewichtpositionen.Add(gp);
							}
						}
						catch (Exception)
						{
							// After a parse failure, every lookup returns null until Reset.
							m_Gewichtpositionen.Clear();
						}
					}
				}
				return m_Gewichtpositionen;
			}
		}

		/// <summary>
		/// The next access reads the resource again.
		/// </summary>
		public static void Reset()
		{
			m_Gewichtpositionen = null;
		}

		#endregion PWTGewichte Class
	}
}
