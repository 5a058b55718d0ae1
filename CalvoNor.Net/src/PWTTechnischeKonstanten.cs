using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using CalvoNor.Net.Properties;

namespace CalvoNor.Net
{
    /// <summary>
    /// Technical constants of the plate types, read once from embedded or external XML
    /// (PWTTechnischeKonstanten.xml) and cached until Reset. Rows are keyed by plattenabstandTyp,
    /// kantenlängeTyp and material (CA, AN, PP, VB); the root carries the table version.
    /// </summary>
    internal static class PWTTechnischeKonstanten
    {
        public const string DatenbankDateiName = "PWTTechnischeKonstanten.xml";

        private static Dictionary<string, PWTTypKonstanten> m_TypKonstanten;
        private static List<int> m_AlleAbstände;
        private static int m_Version;

        /// <summary>
        /// Throws KeyNotFoundException when the table has no row for the type; the calculation
        /// turns that into KeinEvbetoStandard.
        /// </summary>
        public static PWTTypKonstanten HoleTypKonstanten(int plattenabstandTyp, int kantenlängeTyp, string material)
        {
            LadeTypKonstanten();
            return m_TypKonstanten[HoleSchlüssel(plattenabstandTyp, kantenlängeTyp, material)];
        }

        /// <summary>
        /// The gap types of the metal blocks (CA, AN) in file order.
        /// </summary>
        public static IEnumerable<int> AlleAbstände
        {
            get
            {
                LadeTypKonstanten();
                return m_AlleAbstände;
            }
        }

        public static int Version
        {
            get
            {
                LadeTypKonstanten();
                return m_Version;
            }
        }

        public static void Reset()
        {
            m_TypKonstanten = null;
        }

        private static string HoleSchlüssel(int plattenabstandTyp, int kantenlängeTyp, string material)
        {
            return plattenabstandTyp.ToString(CultureInfo.InvariantCulture) + "_" + kantenlängeTyp.ToString(CultureInfo.InvariantCulture) + "_" + material;
        }

        /// <summary>
        /// As in GegenstromKonstanten, any failure empties the whole table, so no partially loaded
        /// table is used; it stays cached until Reset.
        /// </summary>
        private static void LadeTypKonstanten()
        {
            if (m_TypKonstanten == null)
            {
                m_TypKonstanten = new Dictionary<string, PWTTypKonstanten>(StringComparer.OrdinalIgnoreCase);
                m_AlleAbstände = new List<int>();
                m_Version = 0;

                using (var stream = Utilities.HoleEingebetteDatei(Resources.PWTTechnischeKonstanten, DatenbankDateiName))
                {
                    try
                    {
                        var doc = new XmlDocument();
                        doc.Load(stream);

                        var version = doc.DocumentElement.GetAttribute("version");
                        if (!string.IsNullOrEmpty(version))
                        {
                            m_Version = int.Parse(version, CultureInfo.InvariantCulture);
                        }

                        foreach (XmlElement position in doc.DocumentElement.ChildNodes)
                        {
                            var abstand = int.Parse(position.GetAttribute("plattenabstandTyp"), CultureInfo.InvariantCulture);
                            var kante = int.Parse(position.GetAttribute("kantenlängeTyp"), CultureInfo.InvariantCulture);
                            var material = position.GetAttribute("material");

                            var konstanten = new PWTTypKonstanten(
                                LeseWert(position, "aK"), LeseWert(position, "bK"), LeseWert(position, "cK"), LeseWert(position, "eK"),
                                LeseWert(position, "aP"), LeseWert(position, "eP"), LeseWert(position, "m"), LeseWert(position, "fkFaktor"));

                            m_TypKonstanten.Add(HoleSchlüssel(abstand, kante, material), konstanten);

                            var istMetall = !string.Equals(material, "PP", StringComparison.OrdinalIgnoreCase) && !string.Equals(material, "VB", StringComparison.OrdinalIgnoreCase);
                            if (istMetall && !m_AlleAbstände.Contains(abstand))
                            {
                                m_AlleAbstände.Add(abstand);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        m_TypKonstanten.Clear();
                        m_AlleAbstände.Clear();
                    }
                }
            }
        }

        private static double LeseWert(XmlElement position, string name)
        {
            return double.Parse(position.GetAttribute(name), CultureInfo.InvariantCulture);
        }
    }
}
