/*
 * Holds the Gegenstrom price tables, read from an embedded XML resource into five static lists:
 * base type prices, bypass prices, flap prices for the standard and the middle bypass, and
 * transport prices. The first use of any list property or of Version triggers Load, which fills
 * all five lists in one pass; later calls reuse them for the rest of the process. Each XML row's
 * Gruppe attribute decides its list. The public Hole methods walk one list in file order and
 * return the first row whose type filter matches the given type description, or null. Version is
 * the highest row version found in the file.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace CalvoNor.Net
{
    internal static class GegenstromPreise
    {
        #region private Schnittstelle

        #region Fields

        /// <summary>
        /// Name of the resource passed to Utilities.HoleEingebetteDatei together with the embedded
        /// resource data.
        /// </summary>
        public const String DatenbankDateiName = "GegenstromPreise.xml";

        /// <summary>
        /// Null until Load runs; afterwards it holds the highest Version attribute seen, with 0 as
        /// the floor.
        /// </summary>
        private static int? m_Version;

        /// <summary>
        /// All five lists are null until Load runs and are replaced together by it. After a failed
        /// load they stay allocated but empty, so lookups return null and no reload is attempted.
        /// </summary>
        private static List<TransportPreise> m_AlleTransportPreise;
        private static List<TypPreise> m_AlleTypPreise;
        private static List<BypassPreise> m_AlleBypassPreise;
        private static List<KlappenPreise> m_AlleKlappenStandardPreise;
        private static List<KlappenPreise> m_AlleKlappenMittePreise;

        #endregion

        #region Properties

        private static IEnumerable<GegenstromPreise.TransportPreise> AlleTransportPreise
        {
            get
            {
                // Checks only its own list, but Load sets all five, so whichever property is
                // touched first loads everything.
                if (m_AlleTransportPreise == null)
                {
                    Load();
                }
                return m_AlleTransportPreise;
            }
        }

        private static IEnumerable<GegenstromPreise.TypPreise> AlleTypPreise
        {
            get
            {
                if (m_AlleTypPreise == null)
                {
                    Load();
                }
                return m_AlleTypPreise;
            }
        }

        private static IEnumerable<GegenstromPreise.BypassPreise> AlleBypassPreise
        {
            get
            {
                if (m_AlleBypassPreise == null)
                {
                    Load();
                }
                return m_AlleBypassPreise;
            }
        }

        private static IEnumerable<GegenstromPreise.KlappenPreise> AlleKlappenStandardPreise
        {
            get
            {
                if (m_AlleKlappenStandardPreise == null)
                {
                    Load();
                }
                return m_AlleKlappenStandardPreise;
            }
        }

        private static IEnumerable<GegenstromPreise.KlappenPreise> AlleKlappenMittePreise
        {
            get
            {
                if (m_AlleKlappenMittePreise == null)
                {
                    Load();
                }
                return m_AlleKlappenMittePreise;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Parses every child element of the root as one price row and sorts it into a list by its
        /// Gruppe attribute. The lists are created and the version reset before parsing, so each
        /// call rebuilds everything from scratch.
        /// </summary>
        private static void Load()
        {
            m_AlleTypPreise = new List<TypPreise>();
            m_AlleBypassPreise = new List<BypassPreise>();
            m_AlleKlappenMittePreise = new List<KlappenPreise>();
            m_AlleKlappenStandardPreise = new List<KlappenPreise>();
            m_AlleTransportPreise = new List<TransportPreise>();
            m_Version = 0;
            using (Stream stream = Utilities.HoleEingebetteDatei(CalvoNor.Net.Properties.Resources.GegenstromPreise, DatenbankDateiName))
            {
                try
                {
                    XmlDocument document = new XmlDocument();
                    document.Load(stream);
                    // The cast to XmlElement requires every child of the root to be an element;
                    // any other node, such as an XML comment, throws and the catch below empties
                    // all lists.
                    foreach (XmlElement element in document.DocumentElement.ChildNodes)
                    {
                        // GetAttribute returns an empty string for a missing attribute. A missing
                        // Gruppe therefore throws in HoleGruppenTyp, and a missing price becomes
                        // null through HoleDouble.
                        String typ = element.GetAttribute("Typ");
                        String gruppe = element.GetAttribute("Gruppe");
                        double? grundpreis = HoleDouble(element.GetAttribute("Grundpreis"));
                        double? millimeterpreis = HoleDouble(element.GetAttribute("Millimeterpreis"));
                        String währung = element.GetAttribute("Währung");
                        switch (HoleGruppenTyp(gruppe))
                        {
                            case GruppenTyp.Basis:
                                m_AlleTypPreise.Add(new TypPreise(typ, grundpreis, millimeterpreis, währung));
                                break;
                            case GruppenTyp.Bypass:
                                m_AlleBypassPreise.Add(new BypassPreise(typ, grundpreis, millimeterpreis, währung));
                                break;
                            case GruppenTyp.KlappeBypassStandard:
                                m_AlleKlappenStandardPreise.Add(new KlappenPreise(typ, grundpreis, millimeterpreis, währung));
                                break;
                            case GruppenTyp.KlappeBypassMitte:
                                m_AlleKlappenMittePreise.Add(new KlappenPreise(typ, grundpreis, millimeterpreis, währung));
                                break;
                            case GruppenTyp.Transport:
                                // Transport rows keep only Grundpreis, which becomes the transport
                                // price; Millimeterpreis and Währung are read but not used for
                                // them.
                                m_AlleTransportPreise.Add(new TransportPreise(typ, grundpreis));
                                break;
                            default: throw new NotSupportedException();
                        }
                        // Each row may carry its own Version, and missing or non-numeric values
                        // count as 0. m_Version ends as the maximum: rows with 3, none and 5 give
                        // 5.
                        string sVersion = element.GetAttribute("Version");
                        int version = 0;
                        if (!string.IsNullOrEmpty(sVersion))
                        {
                            int.TryParse(sVersion, NumberStyles.Any, CultureInfo.InvariantCulture, out version);
                        }
                        if (m_Version.Value < version)
                        {
                            m_Version = version;
                        }
                    }
                }
                catch (Exception)
                {
                    // Any failure, from unreadable XML to an unknown group, leaves all five lists
                    // empty rather than partly filled. m_Version keeps the highest value reached
                    // before the failure.
                    m_AlleTypPreise.Clear();
                    m_AlleBypassPreise.Clear();
                    m_AlleKlappenMittePreise.Clear();
                    m_AlleKlappenStandardPreise.Clear();
                    m_AlleTransportPreise.Clear();
                }
            }
        }

        /// <summary>
        /// Compares case-insensitively against five fixed group names, so "Klappe Byp-Std" becomes
        /// KlappeBypassStandard. Any other name, including an empty one, throws
        /// NotSupportedException.
        /// </summary>
        private static GruppenTyp HoleGruppenTyp(string gruppenName)
        {
            gruppenName = gruppenName.ToLower(CultureInfo.InvariantCulture);
            if (gruppenName == "basis")
            {
                return GruppenTyp.Basis;
            }
            if (gruppenName == "bypass")
            {
                return GruppenTyp.Bypass;
            }
            if (gruppenName == "klappe byp-std")
            {
                return GruppenTyp.KlappeBypassStandard;
            }
            if (gruppenName == "klappe byp-mitte")
            {
                return GruppenTyp.KlappeBypassMitte;
            }
            if (gruppenName == "transport")
            {
                return GruppenTyp.Transport;
            }
            throw new NotSupportedException();
        }

        /// <summary>
        /// Empty input and text that does not parse both give null. Parsing uses the invariant
        /// culture with NumberStyles.Any, so "1,250.5" reads as 1250.5.
        /// </summary>
        private static double? HoleDouble(string stringValue)
        {
            if (string.IsNullOrEmpty(stringValue))
            {
                return null;
            }
            double result;
            if (double.TryParse(stringValue, NumberStyles.Any, CultureInfo.InvariantCulture, out result))
            {
                return result;
            }
            return default(double?);
        }

        #endregion

        #endregion

        #region öffentliche Schnittstelle

        #region Methoden

        /// <summary>
        /// Returns the first row in file order whose filter matches, so later matching rows are
        /// never reached and row order in the XML sets precedence. Returns null when nothing
        /// matches or the load failed.
        /// </summary>
        public static TypPreise HoleTypPreise(GegenstromTypBeschreibung typBeschreibung)
        {
            foreach (TypPreise preise in AlleTypPreise)
            {
                if (GegenstromUtilities.IstPositionFürTyp(typBeschreibung, preise.TypFilter))
                {
                    return preise;
                }
            }
            return null;
        }

        /// <summary>
        /// Same first-match search, over the bypass rows.
        /// </summary>
        public static BypassPreise HoleBypassPreise(GegenstromTypBeschreibung typBeschreibung)
        {
            foreach (BypassPreise preise in AlleBypassPreise)
            {
                if (GegenstromUtilities.IstPositionFürTyp(typBeschreibung, preise.TypFilter))
                {
                    return preise;
                }
            }
            return null;
        }

        /// <summary>
        /// istBypassMitte selects the middle-bypass flap list instead of the standard one; the
        /// search is otherwise the same first match.
        /// </summary>
        public static KlappenPreise HoleKlappenPreise(GegenstromTypBeschreibung typBeschreibung, bool istBypassMitte)
        {
            foreach (KlappenPreise preise in (istBypassMitte ? AlleKlappenMittePreise : AlleKlappenStandardPreise))
            {
                if (GegenstromUtilities.IstPositionFürTyp(typBeschreibung, preise.Typ))
                {
                    return preise;
                }
            }
            return null;
        }

        /// <summary>
        /// Same first-match search over the transport rows; the result's Preis is the row's
        /// Grundpreis.
        /// </summary>
        public static TransportPreise HoleTransportPreise(GegenstromTypBeschreibung typBeschreibung)
        {
            foreach (GegenstromPreise.TransportPreise preis in AlleTransportPreise)
            {
                if (CalvoNor.Net.GegenstromUtilities.IstPositionFürTyp(typBeschreibung, preis.TypFilter))
                {
                    return preis;
                }
            }
            return null;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Calls Load only when no load has run yet; if another property already loaded the lists,
        /// the stored value is returned directly.
        /// </summary>
        public static int Version
        {
            get
            {
                if (!m_Version.HasValue)
                {
                    Load();
                }
                return m_Version.Value;
            }
        }

        #endregion

        #region Hilfstypen

        /// <summary>
        /// Target list for a row, as chosen by HoleGruppenTyp from the Gruppe attribute.
        /// </summary>
        private enum GruppenTyp
        {
            Basis = 0,
            Bypass = 1,
            KlappeBypassStandard = 2,
            KlappeBypassMitte = 3,
            Transport = 4
        }

        /// <summary>
        /// Base price row for a type. The type string becomes a GegenstromTypFilter that the
        /// lookups match against, and both prices stay null when absent or unparseable in the XML.
        /// </summary>
        internal sealed class TypPreise : IPreisZeile
        {
            #region Eigenschaften

            public GegenstromTypFilter TypFilter { get; private set; }
            public double? Grundpreis { get; private set; }
            public double? Millimeterpreis { get; private set; }
            public string KalkulationsWährung { get; private set; }

            #endregion

            #region Konstruktoren

            public TypPreise(String typ, double? grundpreis, double? millimeterPreis, String kalkulationsWährung)
            {
                TypFilter = new GegenstromTypFilter(typ);
                Grundpreis = grundpreis;
                Millimeterpreis = millimeterPreis;
                KalkulationsWährung = kalkulationsWährung;
            }

            #endregion
        }

        /// <summary>
        /// Same shape as TypPreise, filled from the bypass rows.
        /// </summary>
        internal sealed class BypassPreise : IPreisZeile
        {
            #region Eigenschaften

            public GegenstromTypFilter TypFilter { get; private set; }
            public double? Grundpreis { get; private set; }
            public double? Millimeterpreis { get; private set; }
            public string KalkulationsWährung { get; private set; }

            #endregion

            #region Konstruktoren

            public BypassPreise(String typ, double? grundpreis, double? millimeterPreis, String kalkulationsWährung)
            {
                TypFilter = new GegenstromTypFilter(typ);
                Grundpreis = grundpreis;
                Millimeterpreis = millimeterPreis;
                KalkulationsWährung = kalkulationsWährung;
            }

            #endregion
        }

        /// <summary>
        /// Transport row with a single price and no per-millimetre part or currency; it does not
        /// implement IPreisZeile.
        /// </summary>
        internal sealed class TransportPreise
        {
            #region Eigenschaften

            public GegenstromTypFilter TypFilter { get; private set; }
            public double? Preis { get; private set; }

            #endregion

            #region Konstruktoren

            public TransportPreise(String typ, double? preis)
            {
                TypFilter = new GegenstromTypFilter(typ);
                Preis = preis;
            }

            #endregion
        }

        /// <summary>
        /// Flap price row; unlike the other rows its filter property is named Typ, which
        /// HoleKlappenPreise reads.
        /// </summary>
        internal sealed class KlappenPreise : IPreisZeile
        {
            #region Eigenschaften

            public GegenstromTypFilter Typ { get; private set; }
            public double? Grundpreis { get; private set; }
            public double? Millimeterpreis { get; private set; }
            public string KalkulationsWährung { get; private set; }

            #endregion

            #region Konstruktoren

            public KlappenPreise(String typ, double? grundpreis, double? millimeterPreis, String kalkulationsWährung)
            {
                Typ = new GegenstromTypFilter(typ);
                Grundpreis = grundpreis;
                Millimeterpreis = millimeterPreis;
                KalkulationsWährung = kalkulationsWährung;
            }

            #endregion
        }

        /// <summary>
        /// Common view of the three row types that carry a base price, a per-millimetre price and a
        /// calculation currency.
        /// </summary>
        internal interface IPreisZeile
        {
            double? Grundpreis { get; }
            double? Millimeterpreis { get; }
            string KalkulationsWährung { get; }
        }

        #endregion

        #endregion
    }
}
