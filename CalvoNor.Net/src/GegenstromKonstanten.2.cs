/*
 * Provides the RWZFeuchtFaktor for a counterflow type from an XML table read once through
 * Utilities.HoleEingebetteDatei and cached. Each row's gegenstromTyp string becomes a
 * GegenstromTypFilter. HoleTyp returns the first cached row whose filter
 * GegenstromUtilities.IstPositionFürTyp accepts for the described type.
 */
using CalvoNor.Net.Properties;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace CalvoNor.Net {
    internal static class GegenstromKonstanten {
        internal sealed class GegenstromTypPosition {
            public GegenstromTypPosition(string typ, double rwzFeuchtFaktor) {
                TypFilter = new GegenstromTypFilter(typ);
                RWZFeuchtFaktor = rwzFeuchtFaktor;
            }

            public GegenstromTypFilter TypFilter {
                get;
                private set;
            }

            public double RWZFeuchtFaktor {
                get;
                private set;
            }
        }

        public const string DatenbankDateiName = @"GegenstromKonstanten.xml";

        private static List<GegenstromTypPosition> m_TypPositionen;
        private static bool m_SindDatenVonExternerDatei;

        /// <summary>
        /// HoleTyp returns null when no row fits or the table is empty, and this call then throws
        /// NullReferenceException.
        /// </summary>
        public static double HoleRWZFeuchtFaktor(GegenstromTypBeschreibung typ) {
            return HoleTyp(typ).RWZFeuchtFaktor;
        }

        public static bool SindDatenVonExternerDatei {
            get {
                LadeTypPositionen();
                return m_SindDatenVonExternerDatei;
            }
        }

        private static List<GegenstromTypPosition> TypPositionen {
            get {
                LadeTypPositionen();
                return m_TypPositionen;
            }
        }

        private static GegenstromTypPosition HoleTyp(GegenstromTypBeschreibung typ) {
            // The first match wins, so file order decides between overlapping filters.
            foreach (GegenstromTypPosition position in TypPositionen) {
                if (GegenstromUtilities.IstPositionFürTyp(typ, position.TypFilter)) {
                    return position;
                }
            }
            return null;
        }

        private static void LadeTypPositionen() {
            // Assigned before loading, so a failed load is not retried and later lookups see an
            // empty list.
            if (m_TypPositionen == null) {
                m_TypPositionen = new List<GegenstromTypPosition>();

                bool inAppDir;
                // Reading SindDatenVonExternerDatei also runs this load, so the flag always
                // belongs to the data in use.
                using (System.IO.Stream file = Utilities.HoleEingebetteDatei(Resources.GegenstromKonstanten, DatenbankDateiName, out inAppDir)) {
                    m_SindDatenVonExternerDatei = inAppDir;
                    try {
                        XmlDocument xDoc = new XmlDocument();
                        xDoc.XmlResolver = null;
                        xDoc.Load(file);

                        foreach (XmlElement xPosition in xDoc.DocumentElement.ChildNodes) {
                            string typString = xPosition.GetAttribute("gegenstromTyp");
                            // rwzFeuchtFaktor is required. A missing attribute yields an empty
                            // string, double.Parse throws, and the catch empties the whole table,
                            // so one bad row removes every factor.
                            double rwzFeuchtFaktor = double.Parse(xPosition.GetAttribute("rwzFeuchtFaktor"), CultureInfo.InvariantCulture);                            
                            m_TypPositionen.Add(new GegenstromTypPosition(typString, rwzFeuchtFaktor));
                        }
                    } catch (Exception) {
                        m_TypPositionen.Clear();
                    }
                }
            }
        }
    }
}
