/*
 * Gives the Einfriergrenze for an exhaust-air humidity from a table of abluftFeuchte and
 * beginnVereisung rows read from an embedded XML resource. The static constructor loads the table
 * and m_MaxTemperatur records its largest beginnVereisung. BerechneEinfriergrenze picks two rows,
 * evaluates a Gerade through them at the humidity and caps the result at that maximum.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace CalvoNor.Net
{
	#region VapoblocEinfriergrenzen Class

	/// <summary>
	/// Berechnung der Einfriergrenze.
	/// </summary>
	public static class VapoblocEinfriergrenzen
	{
		public const string DatenbankDateiName = @"VapoblocEinfriergrenzen.xml";
		public static double m_MaxTemperatur = Double.MinValue;

		#region Constructors

		/// <summary>
		/// If loading throws here, every later use of the class fails with
		/// TypeInitializationException.
		/// </summary>
		static VapoblocEinfriergrenzen()
		{
			m_Einfriergrenzen = LadeEinfriergrenzen();
		}

		#endregion Constructors

		#region Properties

		private static List<VapoblocEinfriergrenze> m_Einfriergrenzen = null;

		#endregion Properties

		#region Methods

		/// <summary>
		/// Takes the first row whose humidity exceeds the input, paired with the row before it. If
		/// the very first row exceeds the input, it pairs with the second row instead, and if no
		/// row does, the last two rows are used. Rows must ascend in humidity, and there must be at
		/// least two. Example with humidities 4, 6, 8: input 5 uses 6 and 4, input 3 uses 4 and 6,
		/// and inputs 6 and 9 use 8 and 6.
		/// </summary>
		public static double BerechneEinfriergrenze(double absoluteFeuchteAbluft)
		{
			VapoblocEinfriergrenze ef1 = null;
			VapoblocEinfriergrenze ef2 = null;
			for (int i = 0; i < m_Einfriergrenzen.Count; i++)
			{
				var vapoblocEinfriergrenze = m_Einfriergrenzen[i];
				if (vapoblocEinfriergrenze.AbsoluteFeuchte > absoluteFeuchteAbluft)
				{
					ef1 = vapoblocEinfriergrenze;
					if (i - 1 >= 0)
					{
						ef2 = m_Einfriergrenzen[i - 1];
						break;
					}
					else
					{
						ef2 = m_Einfriergrenzen[i + 1];
						break;
					}
				}
			}

			if (ef1 == null)
			{
				ef1 = m_Einfriergrenzen[m_Einfriergrenzen.Count - 1];
				ef2 = m_Einfriergrenzen[m_Einfriergrenzen.Count - 2];
			}

			var gerade = new Gerade(new VorgabePunkt(ef1.AbsoluteFeuchte, ef1.Einfriergrenze), new VorgabePunkt(ef2.AbsoluteFeuchte, ef2.Einfriergrenze));
			var ergebnis = gerade.BerechneY(absoluteFeuchteAbluft);
			if (ergebnis > m_MaxTemperatur)
			{
				ergebnis = m_MaxTemperatur;
			}
			return ergebnis;
		}

		/// <summary>
		/// Liest die Tabelle neu ein, z. B. nachdem die externe Datei geändert wurde.
		/// </summary>
		public static void Reset()
		{
			// The maximum must be lowered first because loading only raises it, so a higher value
			// from the old table would otherwise remain.
			m_MaxTemperatur = Double.MinValue;
			m_Einfriergrenzen = LadeEinfriergrenzen();
		}

		private static List<VapoblocEinfriergrenze> LadeEinfriergrenzen()
		{
			using (Stream xmlStream = Utilities.HoleEingebetteDatei(Properties.Resources.VapoblocEinfriergrenzen, DatenbankDateiName))
			{
				XmlDocument doc = new XmlDocument();
				doc.Load(xmlStream);
				List<VapoblocEinfriergrenze> einfriergrenzen = new List<VapoblocEinfriergrenze>();
				// Children that are not elements, such as comments, are skipped. A missing or
				// non-numeric attribute makes Double.Parse throw.
				foreach (var node in doc.DocumentElement.ChildNodes)
				{
					var xmlEinfriergrenze = node as XmlElement;
					if (xmlEinfriergrenze != null)
					{
						double absoluteFeuchte = Double.Parse(xmlEinfriergrenze.GetAttribute(@"abluftFeuchte"), System.Globalization.CultureInfo.InvariantCulture);
						double einfriergrenze = Double.Parse(xmlEinfriergrenze.GetAttribute(@"beginnVereisung"), System.Globalization.CultureInfo.InvariantCulture);
						if (einfriergrenze > m_MaxTemperatur)
						{
							m_MaxTemperatur = einfriergrenze;
						}
						var ef = new VapoblocEinfriergrenze(absoluteFeuchte, einfriergrenze);
						einfriergrenzen.Add(ef);
					}
				}
				return einfriergrenzen;
			}
		}

		#endregion Methods

		#region VapoblocEinfriergrenze Class

		internal class VapoblocEinfriergrenze
		{
			#region Constructors

			public VapoblocEinfriergrenze(double absoluteFeuchte, double einfriergrenze)
			{
				this.AbsoluteFeuchte = absoluteFeuchte;
				this.Einfriergrenze = einfriergrenze;
			}

			#endregion Constructors

			#region Properties

			public double AbsoluteFeuchte { get; }

			public double Einfriergrenze { get; }

			#endregion Properties
		}

		#endregion VapoblocEinfriergrenze Class
	}

	#endregion VapoblocEinfriergrenzen Class
}
