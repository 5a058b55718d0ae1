/*
 * Lazily loads per-type Accubloc curves from an XML stream into static caches and answers lookups
 * from them. Each public accessor first checks a cache field for null and calls Laden, so the
 * first lookup, or the first one after Reset, triggers parsing. For each child of the root
 * element, Laden builds a Parabel for rwz over inflow velocity and a Potenzfunktion2 for pressure
 * loss, each from three numbered points, and records the highest version attribute it sees. When
 * parsing fails, HoleAlleTypen, HoleRWZ and IstTypVorhanden fall back to an empty list, 0.0 or
 * false.
 */
namespace CalvoNor.Net
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Xml;

    /// <summary>
    /// Stellt Methoden zum Lesen der Datenpunkte für Accubloc bereit.
    /// </summary>
    internal static class AccublocDatenpunkte
    {
        /// <summary>
        /// Laden passes this name to Utilities.HoleEingebetteDatei, and KonstantenUtilities writes
        /// the resource out under the same literal name.
        /// </summary>
        public const string DatenbankDateiName = "AccublocDatenpunkte.xml";

        /// <summary>
        /// Keyed by accublocTyp; null means no load has run since start or Reset, or the last load
        /// failed.
        /// </summary>
        private static Dictionary<string, Parabel> m_WirkungsgradKurven;
        private static Dictionary<string, Potenzfunktion2> m_DruckverlustKurven;
        /// <summary>
        /// Types in file order, without those containing "L"; callers only ever receive copies.
        /// </summary>
        private static List<string> m_AlleTypen;
        /// <summary>
        /// Highest version attribute from the last load that completed; Reset does not clear it.
        /// </summary>
        private static int? m_HighestVersion;
        private static bool m_SindDatenVonExternerDatei;


        public static List<string> HoleAlleTypen()
        {
            // A failed load leaves this null, so every later call tries Laden again.
            if (m_AlleTypen == null)
            {
                Laden();
            }

            if (m_AlleTypen == null)
            {
                // Still null only if Laden failed, so callers get an empty list rather than null.
                return new List<string>();
            }

            // A copy, so callers cannot change the cached list.
            return new List<string>(m_AlleTypen);
        }

        public static double HoleRWZ(string typ, double vAnström)
        {
            if (m_WirkungsgradKurven == null)
            {
                Laden();
            }

            if (m_WirkungsgradKurven == null)
            {
                return 0.0;
            }

            // The indexer throws KeyNotFoundException for a type that was not loaded, including
            // types skipped for containing "L"; IstTypVorhanden can be checked first.
            Parabel p = m_WirkungsgradKurven[typ];
            return p.BerechneY(vAnström);
        }

        public static double HoleDruckverlust(string typ, double dichte, double vAnström)
        {
            if (m_DruckverlustKurven == null)
            {
                Laden();
            }

            if (m_DruckverlustKurven == null)
            {
                return 0.0;
            }

            Potenzfunktion2 f = m_DruckverlustKurven[typ];
            return f.BerechneY(dichte, vAnström);
        }

        public static bool IstTypVorhanden(string typ)
        {
            if (m_WirkungsgradKurven == null)
            {
                Laden();
            }

            if (m_WirkungsgradKurven == null)
            {
                return false;
            }

            return m_WirkungsgradKurven.ContainsKey(typ);
        }

        /// <summary>
        /// Liefert die aktuell gültige Version der AccublocDatenpunkte.
        /// </summary>
        public static int Version
        {
            get
            {
                // The check uses m_DruckverlustKurven rather than m_HighestVersion, so after Reset
                // this getter runs Laden again and the version is refreshed.
                if (m_DruckverlustKurven == null)
                {
                    Laden();
                }

                // HasValue is false only until the first load completes; until then 0 is reported.
                if (!m_HighestVersion.HasValue)
                {
                    return 0;
                }

                return m_HighestVersion.Value;
            }
        }


        private static void Laden()
        {
            m_AlleTypen = new List<string>();
            m_WirkungsgradKurven = new Dictionary<string, Parabel>();
            m_DruckverlustKurven = new Dictionary<string, Potenzfunktion2>();
            int highestVersion = 0;
            bool istExterneDatei;

            // The stream is opened outside the try, so an exception from HoleEingebetteDatei
            // reaches the caller instead of the catch below.
            using (Stream stream = Utilities.HoleEingebetteDatei(CalvoNor.Net.Properties.Resources.AccublocDatenpunkte, DatenbankDateiName, out istExterneDatei))
            {
                m_SindDatenVonExternerDatei = istExterneDatei;
                try
                {
                    XmlDocument doc = new XmlDocument();
                    // With no resolver, external references in the document, such as DTDs, are not
                    // fetched during Load.
                    doc.XmlResolver = null;
                    doc.Load(stream);

                    // Each child node is cast to XmlElement, so a comment or text node throws
                    // InvalidCastException, which the catch treats like any other parse error.
                    foreach (XmlElement anlageElement in doc.DocumentElement.ChildNodes)
                    {
                        string accublocTyp = anlageElement.GetAttribute("accublocTyp");

                        if (accublocTyp.Contains("L")) 
                            continue; // AccublocL ist absichtlich entfernt worden

                        string versionString = anlageElement.GetAttribute("version");
                        int version = 0;
                        
                        // A missing attribute reads as an empty string and counts as 0; for
                        // example, versions "", "3" and "2" give highestVersion 3.
                        if (!string.IsNullOrEmpty(versionString))
                        {
                            version = int.Parse(versionString, CultureInfo.InvariantCulture);
                        }

                        if (highestVersion < version)
                        {
                            highestVersion = version;
                        }

                        List<VorgabePunkt> vorgabePunkteWirkungsgrad = new List<VorgabePunkt>();
                        List<VorgabePunkt2> vorgabePunkteDruckverlust = new List<VorgabePunkt2>();


                        // Point n reads vAnström n, rwzTrocken n, d n and p n, for example
                        // vAnström1 or p3. A missing attribute parses as empty and double.Parse
                        // throws, which aborts the whole load. Each point's vAnström feeds both
                        // curves.
                        for (int punktNummer = 1; punktNummer <= 3; punktNummer++)
                        {
                            string punktNummerString = punktNummer.ToString(CultureInfo.InvariantCulture);

                            double vAnström = double.Parse(anlageElement.GetAttribute("vAnström" + punktNummerString), CultureInfo.InvariantCulture);
                            double rwzTrocken = double.Parse(anlageElement.GetAttribute("rwzTrocken" + punktNummerString), CultureInfo.InvariantCulture);
                            double dTest = double.Parse(anlageElement.GetAttribute("d" + punktNummerString), CultureInfo.InvariantCulture);
                            
                            VorgabePunkt vorgabePunkt = new VorgabePunkt(vAnström, rwzTrocken);
                            vorgabePunkteWirkungsgrad.Add(vorgabePunkt);

                            double p = double.Parse(anlageElement.GetAttribute("p" + punktNummerString), CultureInfo.InvariantCulture);
                            VorgabePunkt2 vorgabePunkt2 = new VorgabePunkt2(dTest, vAnström, p);
                            vorgabePunkteDruckverlust.Add(vorgabePunkt2);
                        }

                        m_AlleTypen.Add(accublocTyp);
                        // Dictionary.Add throws on a duplicate accublocTyp, which also aborts the
                        // load.
                        m_WirkungsgradKurven.Add(accublocTyp, new Parabel(vorgabePunkteWirkungsgrad));

                        Potenzfunktion2 potenzFunktion2 = new Potenzfunktion2(vorgabePunkteDruckverlust);
                        m_DruckverlustKurven.Add(accublocTyp, potenzFunktion2);
                    }

                    // Set only after every element has parsed, so a failed load keeps the previous
                    // version.
                    m_HighestVersion = highestVersion;
                }
                catch (Exception)
                {
                    // Only these two caches are cleared; m_DruckverlustKurven keeps any entries
                    // added before the failure.
                    m_AlleTypen = null;
                    m_WirkungsgradKurven = null;
                }
            }
        }
        
        public static void Reset()
        {
            // With the caches cleared, the next accessor call runs Laden again;
            // KonstantenUtilities.KonstantenDateienNeuEinlesen calls this.
            m_DruckverlustKurven = null;
            m_AlleTypen = null;
            m_WirkungsgradKurven = null;
        }
    }
}
