/*
 * Loads the Gegenstrom price table from an embedded XML resource into eight static lists, one per
 * price group, and answers price lookups by exchanger type. The list properties load lazily: the
 * first read of an unloaded list, or of Version, runs Load, which rebuilds all lists together and
 * records the highest Version attribute found. Each lookup scans one group in file order and
 * returns the first row whose type filter matches the given type description (and middle part,
 * where passed), or null if none matches. A read error leaves every list empty rather than partly
 * filled. Reset sets seven of the lists to null so that the next access to them reloads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Globalization;
using System.IO;

namespace CalvoNor.Net
{
    static class GegenstromPreise
    {
        public const string DatenbankDateiName = "GegenstromPreise.xml";
        /// <summary>
        /// Null until Load runs. Afterwards it holds the largest Version attribute among all XML
        /// elements, or 0 if there is none.
        /// </summary>
        private static int? m_Version;

        private static List<TransportPreise> m_AlleTransportPreise;

        private static List<TypBasisPreise> m_AlleTypBasisPreise;
        private static List<BypassPreise> m_AlleBypassPreise;
        private static List<BypassPreise> m_AlleBypassPbPreise;
        private static List<KlappenPreise> m_AlleKlappenStandardPreise;
        private static List<KlappenPreise> m_AlleKlappenMittePreise;
        private static List<KlappenPreise> m_AlleKlappenStandardBeschichtetPreise;
        private static List<KlappenPreise> m_AlleKlappenMitteBeschichtetPreise;

        /// <summary>
        /// Each of these getters checks only its own list, but Load refills all eight lists at
        /// once, so a single Load serves every getter until Reset.
        /// </summary>
        private static IEnumerable<TransportPreise> AlleTransportPreise
        {
            get
            {
                if (m_AlleTransportPreise == null)
                {
                    Load();
                }

                return m_AlleTransportPreise;
            }
        }

        private static IEnumerable<TypBasisPreise> AlleTypPreise
        {
            get
            {
                if (m_AlleTypBasisPreise == null)
                {
                    Load();
                }

                return m_AlleTypBasisPreise;
            }
        }

        private static IEnumerable<BypassPreise> AlleBypassPreise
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

        private static IEnumerable<BypassPreise> AlleBypassPbPreise
        {
            get
            {
                if (m_AlleBypassPbPreise == null)
                {
                    Load();
                }

                return m_AlleBypassPbPreise;
            }
        }

        private static IEnumerable<KlappenPreise> AlleKlappenStandardPreise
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

        private static IEnumerable<KlappenPreise> AlleKlappenMittePreise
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

        private static IEnumerable<KlappenPreise> AlleKlappenStandardBeschichtetPreise
        {
            get
            {
                if (m_AlleKlappenStandardBeschichtetPreise == null)
                {
                    Load();
                }

                return m_AlleKlappenStandardBeschichtetPreise;
            }
        }

        private static IEnumerable<KlappenPreise> AlleKlappenMitteBeschichtetPreise
        {
            get
            {
                if (m_AlleKlappenMitteBeschichtetPreise == null)
                {
                    Load();
                }

                return m_AlleKlappenMitteBeschichtetPreise;
            }
        }

        /// <summary>
        /// Rows are tested in file order, so when several type filters match, the earlier row wins.
        /// Returns null when nothing matches or the table failed to load.
        /// </summary>
        public static TypBasisPreise HoleTypBasisPreise(GegenstromTypBeschreibung typBeschreibung, int mittelTeil)
        {
            foreach (TypBasisPreise preis in AlleTypPreise)
            {
                if (GegenstromUtilities.IstPositionFürTyp(typBeschreibung, preis.TypFilter, mittelTeil))
                {
                    return preis;
                }
            }

            return null;
        }

        public static BypassPreise HoleBypassPreise(GegenstromTypBeschreibung typBeschreibung, int mittelTeil, PlattentauscherTypen.Gehäusematerial gehäusematerial)
        {

            // An aluminium housing reads the "bypass" group. Any other housing material reads the
            // "bypass-pb" group.
            IEnumerable<BypassPreise> preise = (gehäusematerial == PlattentauscherTypen.Gehäusematerial.Aluminium) ? AlleBypassPreise : AlleBypassPbPreise;

            foreach (BypassPreise preis in preise)
            {
                if (GegenstromUtilities.IstPositionFürTyp(typBeschreibung, preis.TypFilter, mittelTeil))
                {
                    return preis;
                }
            }

            return null;
        }

        public static KlappenPreise HoleKlappenPreise(GegenstromTypBeschreibung typBeschreibung, bool istBypassMitte, BypassTypen.BypassKlappenmaterial klappenmaterial, int mittelTeil)
        {
            IEnumerable<KlappenPreise> gruppe;
            // Selects one of four groups from two switches. For example, AluRALbeschichtet with
            // istBypassMitte true reads "klappe byp-mitte-pb", and any other material with
            // istBypassMitte false reads "klappe byp-std".
            if (klappenmaterial == BypassTypen.BypassKlappenmaterial.AluRALbeschichtet)
            {
                gruppe = istBypassMitte ? AlleKlappenMitteBeschichtetPreise : AlleKlappenStandardBeschichtetPreise;
            }
            else
            {
                gruppe = istBypassMitte ? AlleKlappenMittePreise : AlleKlappenStandardPreise;
            }

            foreach (KlappenPreise preis in gruppe)
            {
                if (GegenstromUtilities.IstPositionFürTyp(typBeschreibung, preis.Typ, mittelTeil))
                {
                    return preis;
                }
            }

            return null;
        }

        public static TransportPreise HoleTransportPreise(GegenstromTypBeschreibung typBeschreibung)
        {
            foreach (TransportPreise preis in AlleTransportPreise)
            {
                // Unlike the other lookups, no middle part value is passed here; null is given
                // instead.
                if (GegenstromUtilities.IstPositionFürTyp(typBeschreibung, preis.TypFilter, null))
                {
                    return preis;
                }
            }

            return null;
        }

        /// <summary>
        /// Reading Version also triggers Load when it has not run yet.
        /// </summary>
        public static int Version
        {
            get
            {
                if (!m_Version.HasValue)
                {
                    Load();
                }

                // Load assigns 0 before parsing, so Value is set once Load returns.
                return m_Version.Value;
            }
        }

        /// <summary>
        /// Rebuilds all eight lists and the version from the embedded resource. Any exception
        /// during parsing is swallowed, and all lists are left empty.
        /// </summary>
        private static void Load()
        {
            // Fresh lists replace any previous ones, so a reload after Reset never appends to old
            // rows.
            m_AlleTypBasisPreise = new List<TypBasisPreise>();
            m_AlleBypassPreise = new List<BypassPreise>();
            m_AlleBypassPbPreise = new List<BypassPreise>();
            m_AlleKlappenMittePreise = new List<KlappenPreise>();
            m_AlleKlappenStandardPreise = new List<KlappenPreise>();
            m_AlleKlappenMitteBeschichtetPreise = new List<KlappenPreise>();
            m_AlleKlappenStandardBeschichtetPreise = new List<KlappenPreise>();
            m_AlleTransportPreise = new List<TransportPreise>();

            // The version starts at 0, so elements without a Version attribute cannot raise it.
            m_Version = 0;

            // The using block disposes the resource stream whether parsing succeeds or fails.
            using (Stream ressourceStream = Utilities.HoleEingebetteDatei(Properties.Resources.GegenstromPreise, DatenbankDateiName))
            {
                try
                {
                    XmlDocument xmlDocument = new XmlDocument();
                    xmlDocument.Load(ressourceStream);

                    // Every child of the root is cast to XmlElement. A child node of another kind
                    // fails that cast and, like any parse error, ends in the catch block.
                    foreach (XmlElement element in xmlDocument.DocumentElement.ChildNodes)
                    {
                        string typ = element.GetAttribute("Typ");
                        string gruppenName = element.GetAttribute("Gruppe");
                        // A missing or unparseable price becomes null instead of failing the load.
                        double? grundpreis = HoleDouble(element.GetAttribute("Grundpreis"));
                        double? millimeterPreis = HoleDouble(element.GetAttribute("Millimeterpreis"));
                        string kalkulationsWährung = element.GetAttribute("Währung");

                        // An unknown group name throws here. The exception is caught below and
                        // empties every list.
                        GruppenTyp gruppenTyp = HoleGruppenTyp(gruppenName);

                        switch (gruppenTyp)
                        {
                            case GruppenTyp.Basis:
                                m_AlleTypBasisPreise.Add(new TypBasisPreise(typ, grundpreis, millimeterPreis, kalkulationsWährung));
                                break;
                            case GruppenTyp.Bypass:
                                m_AlleBypassPreise.Add(new BypassPreise(typ, grundpreis, millimeterPreis, kalkulationsWährung));
                                break;
                            case GruppenTyp.BypassPb:
                                m_AlleBypassPbPreise.Add(new BypassPreise(typ, grundpreis, millimeterPreis, kalkulationsWährung));
                                break;
                            case GruppenTyp.KlappeBypassStandard:
                                m_AlleKlappenStandardPreise.Add(new KlappenPreise(typ, grundpreis, millimeterPreis, kalkulationsWährung));
                                break;
                            case GruppenTyp.KlappeBypassMitte:
                                m_AlleKlappenMittePreise.Add(new KlappenPreise(typ, grundpreis, millimeterPreis, kalkulationsWährung));
                                break;
                            case GruppenTyp.KlappeBypassStandardBeschichtet:
                                m_AlleKlappenStandardBeschichtetPreise.Add(new KlappenPreise(typ, grundpreis, millimeterPreis, kalkulationsWährung));
                                break;
                            case GruppenTyp.KlappeBypassMitteBeschichtet:
                                m_AlleKlappenMitteBeschichtetPreise.Add(new KlappenPreise(typ, grundpreis, millimeterPreis, kalkulationsWährung));
                                break;
                            // A transport row keeps only Grundpreis as its price. Its
                            // Millimeterpreis and Währung attributes are read but not stored.
                            case GruppenTyp.Transport:
                                m_AlleTransportPreise.Add(new TransportPreise(typ, grundpreis));
                                break;
                            default:
                                throw new NotSupportedException();
                        }

                        // Each element may carry its own Version. The overall version is the
                        // maximum of these values.
                        string versionsString = element.GetAttribute("Version");

                        int version = 0;
                        if (!string.IsNullOrEmpty(versionsString))
                        {
                            // A failed parse leaves version at 0, which int.TryParse assigns on
                            // failure.
                            int.TryParse(versionsString, NumberStyles.Any, CultureInfo.InvariantCulture, out version);
                        }

                        // This keeps the running maximum. For example, Version values "3", "" and
                        // "5" on three elements give m_Version 5.
                        if (m_Version.Value < version)
                        {
                            m_Version = version;
                        }
                    }
                }
                catch (Exception)
                {
                    // The lists stay non-null but empty, so the getters do not retry Load. Every
                    // lookup then returns null until Reset.
                    m_AlleTypBasisPreise.Clear();
                    m_AlleBypassPreise.Clear();
                    m_AlleBypassPbPreise.Clear();
                    m_AlleKlappenMittePreise.Clear();
                    m_AlleKlappenStandardPreise.Clear();
                    m_AlleKlappenMitteBeschichtetPreise.Clear();
                    m_AlleKlappenStandardBeschichtetPreise.Clear();
                    m_AlleTransportPreise.Clear();
                }
            }
        }

        /// <summary>
        /// Matching is case-insensitive because the name is lowercased with the invariant culture.
        /// For example, "Klappe Byp-Std" maps to KlappeBypassStandard.
        /// </summary>
        private static GruppenTyp HoleGruppenTyp(string gruppenName)
        {
            gruppenName = gruppenName.ToLower(CultureInfo.InvariantCulture);

            if (gruppenName == "basis")
            {
                return GruppenTyp.Basis;
            }
            else if (gruppenName == "bypass")
            {
                return GruppenTyp.Bypass;
            }
            else if (gruppenName == "bypass-pb")
            {
                return GruppenTyp.BypassPb;
            }
            else if (gruppenName == "klappe byp-std")
            {
                return GruppenTyp.KlappeBypassStandard;
            }
            else if (gruppenName == "klappe byp-mitte")
            {
                return GruppenTyp.KlappeBypassMitte;
            }
            else if (gruppenName == "klappe byp-std-pb")
            {
                return GruppenTyp.KlappeBypassStandardBeschichtet;
            }
            else if (gruppenName == "klappe byp-mitte-pb")
            {
                return GruppenTyp.KlappeBypassMitteBeschichtet;
            }
            else if (gruppenName == "transport")
            {
                return GruppenTyp.Transport;
            }
            else
            {
                // Any name outside the eight known groups throws. Inside Load, that makes the
                // whole table empty.
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Parses with the invariant culture, so the decimal separator is "." regardless of machine
        /// locale. Empty or unparseable text returns null.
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
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Sets seven lists to null, so the next read of any of them runs Load again, which
        /// rebuilds all eight lists and the version.
        /// </summary>
        public static void Reset()
        {
            m_AlleTypBasisPreise = null;
            m_AlleBypassPreise = null;
            m_AlleBypassPbPreise = null;
            m_AlleKlappenMittePreise = null;
            m_AlleKlappenStandardPreise = null;
            m_AlleKlappenMitteBeschichtetPreise = null;
            m_AlleKlappenStandardBeschichtetPreise = null;
        }

        private enum GruppenTyp
        {
            Basis,
            Bypass,
            BypassPb,
            KlappeBypassStandard,
            KlappeBypassMitte,
            KlappeBypassStandardBeschichtet,
            KlappeBypassMitteBeschichtet,
            Transport
        }

        /// <summary>
        /// Common shape of the basis, bypass and flap price rows. TransportPreise does not
        /// implement it.
        /// </summary>
        internal interface IPreisZeile
        {
            double? Grundpreis { get; }
            double? Millimeterpreis { get; }
            string KalkulationsWährung { get; }
        }

        /// <summary>
        /// One row of the "basis" group. Its type filter is built with the flag true.
        /// </summary>
        internal sealed class TypBasisPreise : IPreisZeile
        {
            public GegenstromTypFilter TypFilter { get; private set; }
            public double? Grundpreis { get; private set; }
            public double? Millimeterpreis { get; private set; }
            public string KalkulationsWährung { get; private set; }

            public TypBasisPreise(string typ, double? grundpreis, double? millimeterPreis, string kalkulationsWährung)
            {
                this.TypFilter = new GegenstromTypFilter(typ, true);
                this.Grundpreis = grundpreis;
                this.Millimeterpreis = millimeterPreis;
                this.KalkulationsWährung = kalkulationsWährung;
            }
        }

        internal sealed class BypassPreise : IPreisZeile
        {
            public GegenstromTypFilter TypFilter { get; private set; }
            public double? Grundpreis { get; private set; }
            public double? Millimeterpreis { get; private set; }
            public string KalkulationsWährung { get; private set; }

            public BypassPreise(string typ, double? grundpreis, double? millimeterPreis, string kalkulationsWährung)
            {
                this.TypFilter = new GegenstromTypFilter(typ, true);
                this.Grundpreis = grundpreis;
                this.Millimeterpreis = millimeterPreis;
                this.KalkulationsWährung = kalkulationsWährung;
            }
        }

        /// <summary>
        /// One row of the "transport" group: a type filter built with the flag false, plus a single
        /// price taken from Grundpreis.
        /// </summary>
        internal sealed class TransportPreise
        {
            public GegenstromTypFilter TypFilter { get; private set; }

            public double? Preis { get; private set; }

            public TransportPreise(string typ, double? preis)
            {
                this.TypFilter = new GegenstromTypFilter(typ, false);
                this.Preis = preis;
            }
        }

        /// <summary>
        /// One row of one of the four flap groups. The filter property is named Typ rather than
        /// TypFilter, and it is built with the flag false.
        /// </summary>
        internal sealed class KlappenPreise : IPreisZeile
        {
            public GegenstromTypFilter Typ { get; private set; }
            public double? Grundpreis { get; private set; }
            public double? Millimeterpreis { get; private set; }
            public string KalkulationsWährung { get; private set; }

            public KlappenPreise(string typ, double? grundpreis, double? millimeterPreis, string kalkulationsWährung)
            {
                this.Typ = new GegenstromTypFilter(typ, false);
                this.Grundpreis = grundpreis;
                this.Millimeterpreis = millimeterPreis;
                this.KalkulationsWährung = kalkulationsWährung;
            }
        }
    }
}
