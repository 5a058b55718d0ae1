/*
 * Loads weight positions from an XML database into a lazily built static list and looks them up by
 * type and group. The first read of Gewichtpositionen opens the stream from
 * Utilities.HoleEingebetteDatei, turns each root child into an ACGewichtPosition with its Typ,
 * Gruppe and numbered H attributes, and caches the list. HolePosition scans that cache in file
 * order, and Reset drops it so the next read loads again.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace CalvoNor.Net
{
    internal static class ACGewichte
    {
        public const string DatenbankDateiName = "ACGewichte.xml";

        public const string Grundgewicht2Speicher = "GG 2 Speicher";
        public const string Grundgewicht4Speicher = "GG 4 Speicher";
        public const string GewichtProQm = "Gewicht/m2";

        /// <summary>
        /// Null until the first read and after Reset. It is set to an empty list before loading, so
        /// a failed load leaves that empty list cached until Reset.
        /// </summary>
        private static List<ACGewichtPosition> m_Gewichtpositionen;

        public static List<ACGewichtPosition> Gewichtpositionen
        {
            get
            {
                if (m_Gewichtpositionen == null)
                {
                    m_Gewichtpositionen = new List<ACGewichtPosition>();

                    using (Stream dateiStream = Utilities.HoleEingebetteDatei(Properties.Resources.ACGewichte, DatenbankDateiName))
                    {
                        try
                        {
                            var dateiInhalt = new XmlDocument();
                            dateiInhalt.XmlResolver = null;
                            dateiInhalt.Load(dateiStream);

                            // Each child is cast to XmlElement, so a non-element child such as an
                            // XML comment throws InvalidCastException, and the catch below then
                            // empties the whole list.
                            foreach (XmlElement element in dateiInhalt.DocumentElement.ChildNodes)
                            {
                                string typ = element.GetAttribute("Typ");
                                string gruppe = element.GetAttribute("Gruppe");

                                var hKonstanten = new Dictionary<int, double>();

                                foreach (XmlAttribute attribut in element.Attributes)
                                {
                                    int hWert;
                                    double konstanteWert;

                                    // Keeps only attributes named H (either case) plus an integer,
                                    // with a value that parses in the invariant culture: H12="0.5"
                                    // gives key 12 and value 0.5, while Hoehe is skipped because
                                    // its suffix does not parse.
                                    if (!string.IsNullOrEmpty(attribut.Name) && attribut.Name.Length > 1
                                         && attribut.Name.StartsWith("H", true, CultureInfo.InvariantCulture)
                                         && int.TryParse(attribut.Name.Substring(1), NumberStyles.Any, CultureInfo.InvariantCulture, out hWert)
                                         && !string.IsNullOrEmpty(attribut.Value)
                                         && double.TryParse(attribut.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out konstanteWert))
                                    {
                                        // Add throws on a repeated key, for example H1 and h01 on
                                        // one element, and that also empties the list.
                                        hKonstanten.Add(hWert, konstanteWert);
                                    }
                                }

                                var gewichtPosition = new ACGewichtPosition(typ, gruppe, hKonstanten);
                                m_Gewichtpositionen.Add(gewichtPosition);
                            }
                        }
                        catch (Exception)
                        {
                            m_Gewichtpositionen.Clear();
                        }
                    }
                }

                return m_Gewichtpositionen;
            }
        }

        public static ACGewichtPosition HolePosition(string typ, string gruppe)
        {
            // Types longer than four characters lose their first three, so ABCWXYZ is matched as
            // WXYZ while ABCD stays whole. typ must not be null once any position is loaded.
            if (!string.IsNullOrEmpty(typ) && typ.Length > 4)
            {
                typ = typ.Substring(3);
            }

            foreach (var position in Gewichtpositionen)
            {
                // A stored Typ only has to be a case-insensitive prefix of typ, and the first
                // match wins. An element without a Typ attribute has an empty Typ and so matches
                // every type.
                if (typ.StartsWith(position.Typ, true, CultureInfo.InvariantCulture))
                {
                    if (string.IsNullOrEmpty(gruppe) || position.Gruppe == gruppe)
                    {
                        return position;
                    }
                }
            }

            return null;
        }

        public static void Reset()
        {
            m_Gewichtpositionen = null;
        }

        internal sealed class ACGewichtPosition
        {
            public string Typ { get; private set; }
            public string Gruppe { get; private set; }
            public IDictionary<int, double> HKonstanten { get; private set; }

            public ACGewichtPosition(string typ, string gruppe, IDictionary<int, double> hKonstanten)
            {
                Typ = typ;
                Gruppe = gruppe;
                HKonstanten = hKonstanten;
            }
        }
    }
}
