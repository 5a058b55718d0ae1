/*
 * Supplies two correction tables for Vapobloc constants, one for standard and one for AHRI mode.
 * Each is loaded from its embedded XML on first use and cached until Reset.
 * HoleKonstantenTypKorrektur picks the table by environment mode and looks up a type by the key
 * that LeseTyp builds from each element's KL and P attributes.
 */
using System.IO;
using System.Xml;
using System.Globalization;

namespace CalvoNor.Net
{
	/// <summary>
	/// Berechnet die Korrekturfaktoren bezogen auf den ursprünglichen 
	/// Massenstrom bzw. das ursprüngliche Massenverhältnis
	/// </summary>
	static public class VapoblocKonstantenKorrekturen
	{
		static VBKonstantenKorrekturen m_Ahri;
		public static KonstantenKorrekturen Ahri
		{
			get
			{
				return HoleAhri();
			}
		}

		static VBKonstantenKorrekturen m_Standard;
		public static KonstantenKorrekturen Standard
		{
			get
			{
				return HoleStandard();
			}
		}

		static public KonstantenTypKorrektur HoleKonstantenTypKorrektur(string typ, EnvironmentMode environmentMode)
		{
			// Every mode other than AHRI uses the standard table.
			VBKonstantenKorrekturen konstantenKorrekturen = (environmentMode == EnvironmentMode.AHRI) ? HoleAhri() : HoleStandard();
			return konstantenKorrekturen.HoleTypKorrektur(typ);
		}

		static VBKonstantenKorrekturen HoleAhri()
		{
			if (m_Ahri == null)
			{
				using (Stream stream = Utilities.HoleEingebetteDatei(Properties.Resources.VBKonstantenKorrekturAhri, "VBKonstantenKorrekturAhri.xml"))
				{
					m_Ahri = new VBKonstantenKorrekturen(stream);
				}
			}
			return m_Ahri;
		}

		static VBKonstantenKorrekturen HoleStandard()
		{
			if (m_Standard == null)
			{
				using (Stream stream = Utilities.HoleEingebetteDatei(Properties.Resources.VBKonstantenKorrekturStandard, "VBKonstantenKorrekturStandard.xml"))
				{
					m_Standard = new VBKonstantenKorrekturen(stream);
				}
			}
			return m_Standard;
		}

		/// <summary>
		/// Both tables reload on their next use.
		/// </summary>
		public static void Reset()
		{
			m_Ahri = null;
			m_Standard = null;
		}

		class VBKonstantenKorrekturen : KonstantenKorrekturen
		{
			public VBKonstantenKorrekturen(Stream stream)
				:base(stream)
			{

			}

			/// <summary>
			/// Keys are built through VapoblocTyp.ToString, so a P value of 2.50 is parsed and
			/// stored as 2.5 and must be looked up that way.
			/// </summary>
			protected override string LeseTyp(XmlElement element)
			{
				int kantenlängeTyp = int.Parse(element.GetAttribute("KL"),  System.Globalization.CultureInfo.InvariantCulture);
				double plattenabstandInMillimeter = double.Parse(element.GetAttribute("P"),  System.Globalization.CultureInfo.InvariantCulture);


				VapoblocTyp typ = new VapoblocTyp(kantenlängeTyp, plattenabstandInMillimeter);

				return typ.ToString();
			}
		}

	}

	/// <summary>
	/// Pairs an edge-length type with a spacing in millimetres. ToString gives the lookup key, so 6
	/// and 2.5 become 6_2.5, formatted with the invariant culture so the decimal point does not
	/// depend on locale.
	/// </summary>
	class VapoblocTyp
	{
		public int KantenlängeTyp { get; private set; }
		public double PlattenabstandInMillimeter { get; private set; }

		public VapoblocTyp(int kl, double plattenabstandInMillimeter)
		{
			KantenlängeTyp = kl;
			PlattenabstandInMillimeter = plattenabstandInMillimeter;
		}

		public override string ToString()
		{
			return KantenlängeTyp.ToString(System.Globalization.CultureInfo.InvariantCulture) + "_" + PlattenabstandInMillimeter.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
