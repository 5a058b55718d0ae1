/*
 * Loads cost positions from an XML database into a lazily built static list and answers lookups by
 * type, group and material. The first read of KostenPositionen opens the stream through
 * Utilities.HoleEingebetteDatei and records the source flag that call reports. It then turns each
 * element under the root into an ACKostenPosition with optional GP, TeilungEP and SorptionsFaktor
 * numbers and numbered H attributes. HolePosition scans that cache in file order, Version reads
 * one special entry through it, and Reset clears the cache so the next read loads again.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace CalvoNor.Net
{
    internal static class ACPreise
    {
        public const string DatenbankDateiName = "ACPreise.xml";

        private static List<ACKostenPosition> m_Kostenpositionen;
        private static bool m_SindDatenVonExternerDatei;

        public static bool SindDatenVonExternerDatei
        {
            get
            {
                // Reading KostenPositionen first makes sure a load has run, because only loading
                // sets the flag returned below.
                var kostenpositionen = KostenPositionen;
                return m_SindDatenVonExternerDatei;
            }
        }
        public static List<ACKostenPosition> KostenPositionen
        {
            get
            {
                if (m_Kostenpositionen == null)
                {
                    // Assigned before loading, so a load that throws leaves an empty list cached
                    // until Reset.
                    m_Kostenpositionen = new List<ACKostenPosition>();
                    bool sindDatenVonExternerDatei;
                    using (Stream daten = Utilities.HoleEingebetteDatei(Properties.Resources.ACPreise, DatenbankDateiName, out sindDatenVonExternerDatei))
                    {
                        m_SindDatenVonExternerDatei = sindDatenVonExternerDatei;

                        try
                        {
                            var dateiInhalt = new XmlDocument();
                            dateiInhalt.XmlResolver = null;
                            dateiInhalt.Load(daten);

                            // SelectNodes("*") yields only child elements, so comments and text
                            // between entries are skipped.
                            foreach (XmlElement element in dateiInhalt.DocumentElement.SelectNodes("*"))
                            {
                                string typ = element.GetAttribute("Typ");
                                string gruppe = element.GetAttribute("Gruppe");
                                string material = element.GetAttribute("Mat");
                                double? gp = HoleDouble(element.GetAttribute("GP"));
                                double? teilungEP = HoleDouble(element.GetAttribute("TeilungEP"));
                                double? sorptionsFaktor = HoleDouble(element.GetAttribute("SorptionsFaktor"));

                                var hKonstanten = new Dictionary<int, double>();

                                foreach (XmlAttribute attribut in element.Attributes)
                                {
                                    int hWert;
                                    double konstanteWert;

                                    // Keeps attributes named H plus an integer with a parsable
                                    // value, so H3="2.5" becomes key 3. A repeated key such as H3
                                    // and h03 makes Add throw, and any exception empties the whole
                                    // list.
                                    if (!string.IsNullOrEmpty(attribut.Name) && attribut.Name.Length > 1
                                        && attribut.Name.StartsWith("H", true, CultureInfo.InvariantCulture)
                                        && int.TryParse(attribut.Name.Substring(1), NumberStyles.Any, CultureInfo.InvariantCulture, out hWert)
                                        && !string.IsNullOrEmpty(attribut.Value)
                                        && double.TryParse(attribut.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out konstanteWert))
                                    {
                                        hKonstanten.Add(hWert, konstanteWert);
                                    }
                                }

                                var kostenPosition = new ACKostenPosition(typ, gruppe, material, gp, teilungEP, sorptionsFaktor, hKonstanten);
                                m_Kostenpositionen.Add(kostenPosition);
                            }
                        }
                        catch (Exception)
                        {
                            m_Kostenpositionen.Clear();
                        }
                    }
                }

                return m_Kostenpositionen;
            }
        }

        public static ACKostenPosition HolePosition(string typ, string gruppe, string material, bool exakterTyp = false)
        {
            foreach (var position in KostenPositionen)
            {
                bool typIstOk;
                if (exakterTyp)
                {
                    // Exact mode needs the whole Typ to be equal, case-sensitively.
                    typIstOk = (string.Compare(position.Typ, typ, StringComparison.InvariantCulture) == 0);
                }
                else
                {
                    // Otherwise a stored Typ only has to be a case-insensitive prefix of typ, so
                    // stored ABC matches ABC123. An element without a Typ attribute matches every
                    // type.
                    typIstOk = typ.StartsWith(position.Typ, true, CultureInfo.InvariantCulture);
                }
                if (typIstOk)
                {
                    // A null or empty gruppe or material accepts any value; otherwise each must be
                    // equal under ==. The first position in file order that passes all checks is
                    // returned.
                    if (string.IsNullOrEmpty(gruppe) || position.Gruppe == gruppe)
                    {
                        if (!string.IsNullOrEmpty(material))
                        {
                            if (material != position.Material)
                            {
                                continue;
                            }
                            return position;
                        }
                        return position;
                    }
                }
            }
            return null;
        }

        public static int Version
        {
            get
            {
                // Uses prefix matching, so the first entry whose Typ is a case-insensitive prefix
                // of VERSION supplies the value, whatever its group or material.
                var position = HolePosition("VERSION", null, null);
                if (position != null)
                {
                    if (position.GP.HasValue)
                    {
                        // The boxed double is rounded to the nearest integer with ties to even, so
                        // GP 3.5 gives 4 and 2.5 gives 2. Without such an entry or its GP, the
                        // version is 0.
                        return Convert.ToInt32(position.GP);
                    }
                }

                return 0;
            }
        }

        /// <summary>
        /// Returns null for missing or unparsable text. NumberStyles.Any with the invariant culture
        /// treats a comma as a thousands separator, so "1,234.5" gives 1234.5 and "12,5" gives 125.
        /// </summary>
        private static double? HoleDouble(string stringValue)
        {
            if (string.IsNullOrEmpty(stringValue))
            {
                return null;
            }

            double value;
            if (double.TryParse(stringValue, NumberStyles.Any, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }

            return null;
        }

        public static void Reset()
        {
            // Only the list is cleared; the source flag keeps its value until the next read
            // reloads it.
            m_Kostenpositionen = null;
        }

        internal sealed class ACKostenPosition
        {
            public string Typ { get; private set; }
            public string Gruppe { get; private set; }
            public string Material { get; private set; }
            public double? GP { get; private set; }
            public double? TeilungEP { get; private set; }
            public double? SorptionsFaktor { get; private set; }
            public IDictionary<int, double> HKonstanten { get; private set; }

            public ACKostenPosition(string typ, string gruppe, string material, double? gp, double? teilungEP, double? sorptionsFaktor, IDictionary<int, double> hKonstanten)
            {
                Typ = typ;
                Gruppe = gruppe;
                Material = material;
                GP = gp;
                TeilungEP = teilungEP;
                SorptionsFaktor = sorptionsFaktor;
                HKonstanten = hKonstanten;
            }
        }
    }
}
