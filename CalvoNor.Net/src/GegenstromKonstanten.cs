/*
 * Loads a per-type humidity factor table from the GegenstromKonstanten XML resource on first use
 * and caches it in a static list. HoleRWZFeuchtFaktor looks up the first row whose type filter
 * matches. Reset drops the cache so the data is read again. The file also defines the resource
 * names of the two correction tables that GegenstromKonstantenKorrekturen loads.
 */
using System;
using CalvoNor.Net.Properties;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;
using static CalvoNor.Net.GegenstromKonstanten;

namespace CalvoNor.Net
{
    internal static class GegenstromKonstanten
    {
        public const string DatenbankDateiName = "GegenstromKonstanten.xml";
        public const string CVKonstantenKorrekturAhriDateiName = "CVKonstantenKorrekturAhri.xml";
        public const string CVKonstantenKorrekturStandardDateiName = "CVKonstantenKorrekturStandard.xml";

        private static List<GegenstromTypPosition> m_TypPositionen;
        private static bool m_SindDatenVonExternerDatei;


        /// <summary>
        /// When no row matches, HoleTyp returns null and reading RWZFeuchtFaktor throws
        /// NullReferenceException, so callers must ask only for types covered by the table.
        /// </summary>
        public static double HoleRWZFeuchtFaktor(GegenstromTypBeschreibung typ)
        {
            return HoleTyp(typ).RWZFeuchtFaktor;
        }

        public static bool SindDatenVonExternerDatei
        {
            get
            {
                LadeTypPositionen();
                return m_SindDatenVonExternerDatei;
            }
        }

        private static List<GegenstromTypPosition> TypPositionen
        {
            get
            {
                LadeTypPositionen();
                return m_TypPositionen;
            }
        }

        /// <summary>
        /// The first matching row wins, so a more general filter placed earlier in the XML hides
        /// later, more specific ones.
        /// </summary>
        private static GegenstromTypPosition HoleTyp(GegenstromTypBeschreibung typ)
        {
            foreach (var position in TypPositionen)
            {
                if (GegenstromUtilities.IstPositionFürTyp(typ, position.TypFilter))
                {
                    return position;
                }
            }

            return null;
        }

        private static void LadeTypPositionen()
        {
            if (m_TypPositionen == null)
            {
                // Assigned before parsing, so a failed load leaves an empty list that is not
                // retried until Reset.
                m_TypPositionen = new List<GegenstromTypPosition>();

                using (var stream = Utilities.HoleEingebetteDatei(Resources.GegenstromKonstanten, DatenbankDateiName, out m_SindDatenVonExternerDatei))
                {
                    try
                    {
                        var doc = new XmlDocument();
                        doc.Load(stream);

                        foreach (XmlElement position in doc.DocumentElement.ChildNodes)
                        {
                            var typ = position.GetAttribute("gegenstromTyp");
                            // Unlike the weight table, a missing or non-numeric factor throws here
                            // and the catch empties the entire table.
                            var rwzFeuchtFaktor = double.Parse(position.GetAttribute("rwzFeuchtFaktor"), CultureInfo.InvariantCulture);

                            m_TypPositionen.Add(new GegenstromTypPosition(typ, rwzFeuchtFaktor));
                        }
                    }
                    catch (Exception)
                    {
                        // After clearing, every lookup finds no row and HoleRWZFeuchtFaktor
                        // throws.
                        m_TypPositionen.Clear();
                    }
                }
            }
        }

        public static void Reset()
        {
            m_TypPositionen = null;
        }


        internal sealed class GegenstromTypPosition
        {
            public GegenstromTypPosition(string typ, double rwzFeuchtFaktor)
            {
                TypFilter = new GegenstromTypFilter(typ);
                RWZFeuchtFaktor = rwzFeuchtFaktor;
            }

            public GegenstromTypFilter TypFilter { get; private set; }
            public double RWZFeuchtFaktor { get; private set; }
        }
    }
}
