/*
 * Looks up price positions by type, group and material in a table read from an embedded XML
 * resource, and reads a version number from a VERSION row. LadeKostenpositionen fills
 * m_Kostenpositionen once, on first use of KostenPositionen or SindDatenVonExternerDatei, and
 * records whether the data came from an external file. Reset makes the next use reload. A row's
 * TYP and MAT may list several values separated by commas, and each value is matched on its own.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace CalvoNor.Net
{
	#region PWTPreise Class

	/// <summary>
	/// Überträger, Kostenübersicht-Tabelle.
	/// </summary>
	internal static class PWTPreise
	{
		/// <summary>
		/// Name der Preisdatenbank
		/// </summary>
		public const string DatenbankDateiName = @"PWTPreise.xml";

		#region PWTKostenPosition Class

		internal sealed class PWTKostenPosition
		{
			#region Constructors

			public PWTKostenPosition(String typ, String gruppe, String material, double? epmm, double? gp, IDictionary<int, double> kantenKonstanten)
			{
				this.Typ = typ;
				this.Gruppe = gruppe;
				this.Material = material;
				this.EPmm = epmm;
				this.GP = gp;
				this.KantenKonstanten = kantenKonstanten;
			}

			#endregion Constructors

			#region Properties

			private String Typ { get; set; }

			public String Gruppe { get; private set; }

			private String Material { get; set; }

			public double? EPmm { get; private set; }

			public double? GP { get; private set; }

			/// <summary>
			/// Splits on commas without trimming, so "A,B" yields A and B. "A, B" yields " B",
			/// which never matches "B".
			/// </summary>
			public String[] Typen
			{
				get
				{
					if (Typ.Contains(@","))
					{
						return PWTPreise.HoleEinzelElemente(Typ);
					}
					return new[] { Typ };

				}
			}
			public String[] Materialien
			{
				get
				{
					if (Material.Contains(@","))
					{
						return PWTPreise.HoleEinzelElemente(Material);
					}
					return new[] { Material };
				}
			}

			public IDictionary<int, double> KantenKonstanten { get; private set; }

			#endregion Properties
		}

		#endregion PWTKostenPosition Class
		private static List<PWTKostenPosition> m_Kostenpositionen = null;

		/// <summary>
		/// The out argument of the load call writes this value. Reset leaves it alone and the next
		/// load overwrites it.
		/// </summary>
		private static bool m_SindDatenVonExternerDatei = false;
		public static bool SindDatenVonExternerDatei
		{
			get
			{
				LadeKostenpositionen();
				return m_SindDatenVonExternerDatei;
			}
		}

		private static List<PWTKostenPosition> KostenPositionen
		{
			get
			{
				LadeKostenpositionen();
				return m_Kostenpositionen;
			}
		}

		private static void LadeKostenpositionen()
		{
			if (m_Kostenpositionen == null)
			{
				// Set before the stream is opened, so any failure leaves an empty list cached
				// until Reset. A parse failure also clears rows already read.
				m_Kostenpositionen = new List<PWTKostenPosition>();
				using (Stream xmlStream = Utilities.HoleEingebetteDatei(Properties.Resources.PWTPreise, DatenbankDateiName, out m_SindDatenVonExternerDatei))
				{
					// check corruption in db
					try
					{
						XmlDocument doc = new XmlDocument();
						doc.Load(xmlStream);
						foreach (XmlElement kostenPosition in doc.DocumentElement.ChildNodes)
						{
							var typ = kostenPosition.GetAttribute("TYP");
							var gruppe = kostenPosition.GetAttribute("GRUPPE");
							var material = kostenPosition.GetAttribute("MAT");
							var epmmStr = kostenPosition.GetAttribute("EP_MM");
							double? epmm = HoleDouble(epmmStr);
							var gpStr = kostenPosition.GetAttribute("GP");
							double? gp = HoleDouble(gpStr);
							Dictionary<int, double> kantenKonstanten = new Dictionary<int, double>();
							// Collects attributes named K plus an integer, with a numeric value,
							// so K12="3.5" gives key 12. Duplicate numbers make Add throw and
							// empty the whole table.
							foreach (XmlAttribute attribut in kostenPosition.Attributes)
							{
								int kantennummer;
								double konstantenWert;
								if (!string.IsNullOrEmpty(attribut.Name) && attribut.Name.Length > 1
									&& attribut.Name.StartsWith(@"K", StringComparison.InvariantCultureIgnoreCase)
									&& Int32.TryParse(attribut.Name.Substring(1), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out kantennummer)
									&& !string.IsNullOrEmpty(attribut.Value) && Double.TryParse(attribut.Value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out konstantenWert))
								{
									kantenKonstanten.Add(kantennummer, konstantenWert);
								}
							}
							PWTKostenPosition kp = new PWTKostenPosition(typ, gruppe, material, epmm, gp, kantenKonstanten);
							m_Kostenpositionen.Add(kp);
						}
					}
					catch (Exception)
					{
						m_Kostenpositionen.Clear();
					}
				}
			}
		}

		/// <summary>
		/// Hole aus der Datenbank die Position für einen Überträger-Typ, einer Überträger-Gruppe und einem Überträger-Material.
		/// </summary>
		/// <param name="typ"></param>
		/// <param name="gruppe"></param>
		/// <param name="material"></param>
		/// <param name="benötigteKL">Die Mindest-Kantenlänge des Überträgers.</param>
		/// <returns></returns>
		public static PWTKostenPosition HolePosition(String typ, String gruppe, String material, int? benötigteKL = null)
		{
			if (String.IsNullOrEmpty(typ))
			{
				return null;
			}

			PWTKostenPosition position = null;
			// break leaves only the material loop, so the scan continues over all rows and the
			// last matching row in file order is returned. An empty gruppe or material matches any
			// row.
			foreach (PWTKostenPosition kostenPos in KostenPositionen)
			{
				foreach (var dbTyp in kostenPos.Typen)
				{
					if (String.Compare(dbTyp, typ, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
					{
						if (String.IsNullOrEmpty(gruppe) || String.Compare(kostenPos.Gruppe, gruppe, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
						{
							foreach (var dbMaterial in kostenPos.Materialien)
							{
								if (!String.IsNullOrEmpty(material))
								{
									if (String.Compare(material, dbMaterial, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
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
				}

			}
			double konstante;
			// The edge length must be an exact key of the chosen row, otherwise the method returns
			// null.
			if (position != null && benötigteKL.HasValue && !position.KantenKonstanten.TryGetValue(benötigteKL.Value, out konstante))
			{
				// ein Überträger Typ kann mehrere KL besitzen, für die nicht alle Konstanten vorhanden sind.
				return null;
			}
			return position;
		}

		public static void Reset()
		{
			m_Kostenpositionen = null;
		}

		public static int Version
		{
			get
			{
				// Uses the last row whose TYP list contains VERSION, in any group and material.
				var versionsPos = HolePosition(@"VERSION", null, null, null);
				if (versionsPos != null)
				{
					if (versionsPos.GP.HasValue)
					{
						// Convert.ToInt32 rounds halves to even, so GP 3.5 gives 4 and 2.5 gives
						// 2.
						return Convert.ToInt32(versionsPos.GP);
					}
				}
				return 0;
			}
		}

		/// <summary>
		/// NumberStyles.Any with the invariant culture reads a comma as a group separator, so "1,5"
		/// becomes 15. Decimals need a dot.
		/// </summary>
		private static double? HoleDouble(String stringValue)
		{
			if (String.IsNullOrEmpty(stringValue))
			{
				return null;
			}
			double wert;
			if (Double.TryParse(stringValue, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out wert))
			{
				return wert;
			}
			return null;
		}
		/// <summary>
		/// A trailing comma, as in "A,", adds an empty element.
		/// </summary>
		private static String[] HoleEinzelElemente(String elementListe)
		{
			if (String.IsNullOrEmpty(elementListe))
			{
				return new String[0];
			}
			var elemente = elementListe.Split(',');
			return elemente;
		}
	}

	#endregion PWTPreise Class
}
