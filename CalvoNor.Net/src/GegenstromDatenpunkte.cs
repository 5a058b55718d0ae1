/*
 * Supplies counterflow unit type data and performance curves for three series, CR, CV and CK. The
 * type tables are hard-coded lists built once by the static constructor. Every query goes through
 * HoleAlleTypen, which copies a series list and removes rows by fixed rules and, for CV, by the
 * current user setting. The curves are loaded lazily from an XML database on first access to
 * TypKurven, SindDatenVonExternerDatei or Version, and they stay cached in static fields until
 * Reset. HoleKWert and HoleDruckverlust find the curve set for a type through HoleTyp and let it
 * interpolate for the chosen unit environment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Globalization;

namespace CalvoNor.Net
{
    /// <summary>
    /// All members are static. The type lists are fixed once the static constructor has run, while
    /// the curve cache, the version and the external-file flag change on load and on Reset.
    /// </summary>
    static internal class GegenstromDatenpunkte
    {
        /// <summary>
        /// Name passed to Utilities.HoleEingebetteDatei together with the embedded resource when
        /// the curve database is opened.
        /// </summary>
        public const string DatenbankDateiName = "GegenstromDatenpunkte.xml";

        /// <summary>
        /// Unfiltered row tables per series, filled once in the static constructor. HoleAlleTypen
        /// only reads them through a copy, so its filtering never alters these lists.
        /// </summary>
        static private readonly List<GegenstromTypDaten> m_CRGegenstromTypen;

        static private readonly List<GegenstromTypDaten> m_CVGegenstromTypen;

        static private readonly List<GegenstromTypDaten> m_CKGegenstromTypen;


        /// <summary>
        /// Curve cache: null means not loaded yet or cleared by Reset, and an empty list means the
        /// database held no entries or parsing failed. LadeTypKurven only loads while this field is
        /// null.
        /// </summary>
        static private List<GegenstromTypKurven> m_TypKurven = null;

        /// <summary>
        /// Höchste Datenbank-Version der geladenen Kurvenparameter
        /// </summary>
        static private int? m_HighestVersion = null;

        /// <summary>
        /// Liefert true, wenn die Daten aus einer Datei auf der Platte genommen worden sind
        /// </summary>
        static private bool m_SindDatenVonExternerDatei = false;


        /// <summary>
        /// Berechnet den kWert für einen Gegenstromtyp
        /// </summary>
        /// <param name="typ">Zu verwendender Gegenstromtyp</param>
        /// <param name="spaltGeschwindigkeit">Spaltgeschwindigkeit im Gerät, in m/s</param>
        /// <param name="environmentMode">Einheitenumgebung</param>
        /// <returns>Der berechnete kWert</returns>
        static public double HoleKWert(GegenstromTypBeschreibung typ, double spaltGeschwindigkeit, EnvironmentMode environmentMode)
        {
            // This relies on HoleTyp finding a curve set. HoleTyp returns null when none matches,
            // for instance when the database could not be read, so typKurven is only usable when
            // such a match exists.
            GegenstromTypKurven typKurven = HoleTyp(typ);
            return typKurven.BerechnekWert(spaltGeschwindigkeit, environmentMode);
        }


        /// <summary>
        /// Berechnet den Druckverlust für einen Gegenstromtyp
        /// </summary>
        /// <param name="typ">Zu verwendender Gegenstromtyp</param>
        /// <param name="spaltGeschwindigkeit">Spaltgeschwindigkeit im Gerät, in m/s</param>
        /// <param name="dichte">Dichte der Luft, in kg/m³ (für Ahri in lb/ft³)</param>
        /// <param name="environmentMode">Einheitenumgebung</param>
        /// <returns>Der berechnete Druckverlust</returns>
        static public double HoleDruckverlust(GegenstromTypBeschreibung typ,
                                                     double spaltGeschwindigkeit,
                                                     double dichte,
                                                     EnvironmentMode environmentMode)
        {
            // Same curve lookup as HoleKWert. The only difference is that the selected
            // pressure-drop curve also receives the density.
            GegenstromTypKurven typKurven = HoleTyp(typ);
            return typKurven.BerechneDruckverlust(spaltGeschwindigkeit, dichte, environmentMode);
        }




        /// <summary>
        /// Returns a fresh, filtered copy of the series table in list order, so callers may keep or
        /// change the result without touching the static lists. Any series other than CR, CV or CK
        /// throws NotSupportedException.
        /// </summary>
        static private List<GegenstromTypDaten> HoleAlleTypen(GegenstromTypen.Baureihe baureihe)
        {

            List<GegenstromTypDaten> alleTypen;

            switch (baureihe)
            {
            case GegenstromTypen.Baureihe.CR:
                alleTypen = new List<GegenstromTypDaten>(m_CRGegenstromTypen);
                break;
            case GegenstromTypen.Baureihe.CV:
                alleTypen = new List<GegenstromTypDaten>(m_CVGegenstromTypen);
                break;
            case GegenstromTypen.Baureihe.CK:
                alleTypen = new List<GegenstromTypDaten>(m_CKGegenstromTypen);
                break;
            default:
                throw new NotSupportedException();
            }

            // The loop walks a second copy because removing from alleTypen while enumerating that
            // same list would make the enumerator throw InvalidOperationException.
            foreach (GegenstromTypDaten aktTypMitDaten in new List<GegenstromTypDaten>(alleTypen))
            {
                //CK-Typen entfernen, die nicht in den Preis-Tabellen vorhanden sind.
                // Damit die Preise funktionieren
                if (baureihe == GegenstromTypen.Baureihe.CK)
                {
                    // With this rule CK keeps only rows whose height type is 31 or above, apart
                    // from 36.
                    if (aktTypMitDaten.HöhenTyp < 31 || aktTypMitDaten.HöhenTyp == 36)
                    {
                        alleTypen.Remove(aktTypMitDaten);
                    }
                }
                // Applies to every series, so height type 106 never reaches any lookup, list or
                // existence check built on HoleAlleTypen.
                if (aktTypMitDaten.HöhenTyp == 106)
                {
                    // babe das Gefühl, dass dieser Typ nie verwendet wurde
                    alleTypen.Remove(aktTypMitDaten);
                }
                // For CV, height type 36 with a plate-spacing type other than 23 is listed only
                // when AllgemeineParameter.IstEvbetoBenutzer() returns true. The result
                // therefore depends on the user setting at the time of the call.
                if (baureihe == GegenstromTypen.Baureihe.CV && aktTypMitDaten.HöhenTyp == 36 && aktTypMitDaten.PlattenabstandTyp != 23)
                {
                    if (!AllgemeineParameter.IstEvbetoBenutzer())
                    {
                        alleTypen.Remove(aktTypMitDaten);
                    }
                }
            }

            return alleTypen;
        }


        static public GegenstromTypDaten HoleGegenstromTypDaten(GegenstromTypBeschreibung typ)
        {
            return HoleGegenstromTypDaten(typ.Baureihe, typ.HöhenTyp, typ.PlattenabstandTyp);
        }


        /// <summary>
        /// Linear search over the filtered table. When several rows share both keys, the first one
        /// in list order is returned. A combination that the filter removes, such as any CK height
        /// type below 31, is treated like one that does not exist.
        /// </summary>
        static public GegenstromTypDaten HoleGegenstromTypDaten(GegenstromTypen.Baureihe baureihe, int höhenTyp, int plattenabstandTyp)
        {
            List<GegenstromTypDaten> alleHoehenTypen = HoleAlleTypen(baureihe);

            foreach (GegenstromTypDaten typMitDaten in alleHoehenTypen)
            {
                if (typMitDaten.HöhenTyp == höhenTyp && typMitDaten.PlattenabstandTyp == plattenabstandTyp)
                {
                    return typMitDaten;
                }
            }

            // No match, including a row removed by HoleAlleTypen, ends in NotSupportedException.
            // IstTypVorhanden runs the same search without throwing.
            throw new NotSupportedException();
        }

        //Weil die Prüfung ggf in Preise steht, und dort erst gezeigt wird, dass gar kein Preis nötig ist wenn z.B. alles VZP ist
        static public bool IstTypVorhanden(GegenstromTypen.Baureihe baureihe, int höhenTyp, int plattenabstandTyp)
        {
            // Same search as HoleGegenstromTypDaten, but a missing combination is reported as
            // false, so callers can check first and avoid the exception.
            List<GegenstromTypDaten> alleHoehenTypen = HoleAlleTypen(baureihe);

            foreach (GegenstromTypDaten typMitDaten in alleHoehenTypen)
            {
                if (typMitDaten.HöhenTyp == höhenTyp && typMitDaten.PlattenabstandTyp == plattenabstandTyp)
                {
                    return true;
                }
            }

            return false;
        }


        static public double HoleBodenhöhe(GegenstromTypen.Baureihe baureihe, int höhenTyp)
        {
            // Returns the constant 5 for every series and height type; neither argument is read.
            return 5;
        }


        /// <summary>
        /// Ermittelt alle Höhentypen, die über die Plattenabstandstypen erreichbar sind.
        /// </summary>
        /// <param name="baureihe">Baureihe in der gesucht wird</param>
        /// <param name="plattenabstandTyp">Plattenabstandtyp auf den nach Höhentypen gefiltert werden soll. Wird auf null gesetzt, um alles zu erhalten</param>
        /// <exception cref="System.NotSupportedException">Klasse unterstützt diese Baureihe nicht</exception>
        static public List<int> HoleAlleHöhenTypen(GegenstromTypen.Baureihe baureihe, int? plattenabstandTyp = null)
        {
            List<int> höhenTypen = new List<int>();

            List<GegenstromTypDaten> alleHoehenTypen = HoleAlleTypen(baureihe);

            foreach (GegenstromTypDaten typMitDaten in alleHoehenTypen)
            {
                // A null filter accepts every row; otherwise only rows with the given
                // plate-spacing type count.
                if (!plattenabstandTyp.HasValue || plattenabstandTyp.Value == typMitDaten.PlattenabstandTyp)
                {
                    // Several rows can share a height type, so values already collected are
                    // skipped.
                    if (!höhenTypen.Contains(typMitDaten.HöhenTyp))
                    {
                        höhenTypen.Add(typMitDaten.HöhenTyp);
                    }
                }
            }

            // Sorted ascending, so the result does not depend on the row order of the tables.
            // Example: rows with height types 39, 17 and 39 give [17, 39].
            höhenTypen.Sort();

            return höhenTypen;
        }


        /// <summary>
        /// Ermittelt alle Plattenabstandstypen, die über die Höhentypen erreichbar sind.
        /// </summary>
        /// <param name="baureihe">Baureihe in der gesucht wird</param>
        /// <param name="höhenTyp">Höhentypen auf den nach Plattenabstandstypen gefiltert werden soll. Wird auf null gesetzt, um alles zu erhalten</param>
        /// <exception cref="System.NotSupportedException">Klasse unterstützt diese Baureihe nicht</exception>
        static public List<int> HoleAllePlattenabstandTypen(GegenstromTypen.Baureihe baureihe, int? höhenTyp = null)
        {
            List<int> plattenabstandTypen = new List<int>();

            List<GegenstromTypDaten> alleHoehenTypen = HoleAlleTypen(baureihe);

            foreach (GegenstromTypDaten typMitDaten in alleHoehenTypen)
            {
                // A null filter accepts every row; otherwise only rows of the given height type
                // count. An unknown or filtered height type yields an empty list rather than an
                // exception.
                if (!höhenTyp.HasValue || höhenTyp.Value == typMitDaten.HöhenTyp)
                {
                    if (!plattenabstandTypen.Contains(typMitDaten.PlattenabstandTyp))
                    {
                        plattenabstandTypen.Add(typMitDaten.PlattenabstandTyp);
                    }
                }
            }

            // Sorted ascending and without duplicates, which the two methods below depend on.
            plattenabstandTypen.Sort();

            return plattenabstandTypen;
        }


        /// <summary>
        /// Ermittelt den kleinsten zu einem Höhentyp gehörigen Plattenabstand
        /// </summary>
        /// <param name="baureihe">Baureihe in der gesucht wird</param>
        /// <param name="höhenTyp">Höhentyp auf den nach Plattenabstandstyp gefiltert werden soll.</param>
        static public int HoleKleinstenPlattenabstandTypFürTeilTyp(GegenstromTypen.Baureihe baureihe, int höhenTyp)
        {
            int? kleinsterPlattenabstand = null;

            // The list arrives sorted ascending, so the loop always ends with its first element.
            // Example: [2, 7, 12] gives 2.
            List<int> plattenabstandTypen = HoleAllePlattenabstandTypen(baureihe, höhenTyp);

            foreach (int aktPlattenabstand in plattenabstandTypen)
            {
                if (kleinsterPlattenabstand != null)
                {
                    if (kleinsterPlattenabstand.Value > aktPlattenabstand)
                    {
                        kleinsterPlattenabstand = aktPlattenabstand;
                    }
                }
                else
                {
                    kleinsterPlattenabstand = aktPlattenabstand;
                }
            }

            // An empty list, as for an unknown or filtered height type, leaves the value null and
            // is reported as -1.
            if (!kleinsterPlattenabstand.HasValue)
            {
                return -1;
            }

            return kleinsterPlattenabstand.Value;
        }


        /// <summary>
        /// Ermittelt den bestmöglichen Plattenabstand zu einem Höhentyp, bezogen auf einen durchschnittlichen Plattenabstand
        /// </summary>
        /// <param name="baureihe">Baureihe in der gesucht wird</param>
        /// <param name="höhenTyp">Höhentyp auf den nach Plattenabstandstyp gefiltert werden soll.</param>
        /// <param name="kombiPlattenabstandTyp">durchschnittlicher Plattenabstand, über den gekombiniert wird</param>
        static public int HoleBestenPlattenabstandTypFürTeilTyp(GegenstromTypen.Baureihe baureihe, int höhenTyp, int kombiPlattenabstandTyp)
        {
            // Picks the combining plate-spacing type itself when the height type offers it.
            // Otherwise it picks the largest offered type below it, and if no offered type lies
            // below it, the smallest offered type.
            int? bestenPlattenabstand = null;

            List<int> plattenabstandTypen = HoleAllePlattenabstandTypen(baureihe, höhenTyp);
            

            if (plattenabstandTypen.Contains(kombiPlattenabstandTyp))
            {
                return kombiPlattenabstandTyp;
            }

            // The list is sorted ascending. The first element seeds the result even when it lies
            // above kombiPlattenabstandTyp, and later elements replace it only when they are
            // larger and still below the target. Example: types [5, 11, 12] with target 10 give 5,
            // because neither 11 nor 12 is below 10. With target 13 they give 12, and with target
            // 3 they give 5.
            foreach (int aktPlattenabstand in plattenabstandTypen)
            {
                if (bestenPlattenabstand != null)
                {
                    if (aktPlattenabstand > bestenPlattenabstand.Value && aktPlattenabstand<kombiPlattenabstandTyp)
                    {
                        bestenPlattenabstand = aktPlattenabstand;
                    }
                }
                else
                {
                    bestenPlattenabstand = aktPlattenabstand;
                }
            }

            // If the height type offers no plate-spacing type at all, the value is still null here
            // and reading Value throws InvalidOperationException.
            // HoleKleinstenPlattenabstandTypFürTeilTyp returns -1 in that case instead.
            return bestenPlattenabstand.Value;
        }



        /// <summary>
        /// Liefert alle Typen als Liste, die über die Gegenstrom Filter zugreifbar sind
        /// </summary>
        private sealed class GegenstromTypKurven : IGegenstromAufbau
        {
            /// <summary>
            /// Liefert die Breite des Gegenstromtyps, zu denen die Messpunkte gehören
            /// </summary>
            public double Breite { get; private set; }

            /// <summary>
            /// Liefert den Gegenstrom Typ-Filter dieses Gegenstrom-Typs
            /// </summary>
            public GegenstromTypFilter TypFilter { get; private set; }


            /// <summary>
            /// Pressure-drop curve used when the environment is Standard. It is built from the
            /// points corrected with GegenstromKonstantenKorrekturen.Standard, and
            /// KWertKurveStandard uses the same points.
            /// </summary>
            private GegenstromDruckverlustKurve DruckverlustKurveStandard { get; }

            private GegenstromkWertKurve KWertKurveStandard { get; }

            /// <summary>
            /// Pressure-drop curve used for every other environment. It is built from the points
            /// corrected with GegenstromKonstantenKorrekturen.Ahri, and KWertKurveAhri uses the
            /// same points.
            /// </summary>
            private GegenstromDruckverlustKurve DruckverlustKurveAhri { get; }

            private GegenstromkWertKurve KWertKurveAhri { get; }


            /// <summary>
            /// Initialisiert eine neue Instanz der <see cref="GegenstromTypKurven"/>-Klasse.
            /// </summary>
            /// <param name="gegenstromTyp">Der Gegenstromtyp, dessen Berechnung diese Kurven dienen</param>
            /// <param name="breite">Breite des Gegenstromtyps, für den diese Kurven arbeiten</param>
            /// <param name="messpunkte">Liste der ungefilterten Messpunkte zu diesem Gegenstromtyp</param>
            /// <param name="druckverlustKorrekturFaktor">Der für diese Gegenstromplatte bestimmte Druckverlustkorrekturfaktor</param>
            public GegenstromTypKurven(string gegenstromTyp, double breite, List<GegenstromMesspunkt2> messpunkte, double? druckverlustKorrekturFaktor)
            {
                // TypFilter is built from the database type string. HoleTyp matches type
                // descriptions against it through GegenstromUtilities.IstPositionFürTyp.
                TypFilter = new GegenstromTypFilter(gegenstromTyp, false);
                Breite = breite;

                // Die Messwerte an den Geometriepunkt dieser Klasse setzen
                foreach (GegenstromMesspunkt2 aktMesspunkt in messpunkte)
                {
                    // This binding must happen before the corrections below, because
                    // HoleKorrigierteMesspunkte copies each raw point's GegenstromAufbau onto its
                    // corrected copy.
                    aktMesspunkt.SetzeAufbau(this);
                }

                // Standard Messpunkte für die Berechnung
                List<GegenstromMesspunkt2> korrigierteMesspunkteStandard = HoleKorrigierteMesspunkte(messpunkte, GegenstromKonstantenKorrekturen.Standard, gegenstromTyp);
                // Each correction set yields its own list of new point objects, so the Standard
                // and Ahri curves never share points. The same optional correction factor goes to
                // both pressure-drop curves. An entry with more than three points makes
                // HoleKorrigierteMesspunkte throw NotSupportedException here.
                DruckverlustKurveStandard = new GegenstromDruckverlustKurve(korrigierteMesspunkteStandard, druckverlustKorrekturFaktor);
                KWertKurveStandard = new GegenstromkWertKurve(korrigierteMesspunkteStandard);

                // Die Ahri-Datenpunkte
                List<GegenstromMesspunkt2> korrigierteMesspunkteAhri = HoleKorrigierteMesspunkte(messpunkte, GegenstromKonstantenKorrekturen.Ahri, gegenstromTyp);

                DruckverlustKurveAhri = new GegenstromDruckverlustKurve(korrigierteMesspunkteAhri, druckverlustKorrekturFaktor);
                KWertKurveAhri = new GegenstromkWertKurve(korrigierteMesspunkteAhri);
            }


            /// <summary>
            /// Berechnet den kWert
            /// </summary>
            /// <param name="spaltGeschwindigkeit">Spaltgeschwindigkeit im Gerät, in m/s</param>
            /// <param name="environmentMode">Einheitenumgebung</param>
            /// <returns>Der Wert des kWerts der interpoliert wurde.</returns>
            public double BerechnekWert(double spaltGeschwindigkeit, EnvironmentMode environmentMode)
            {
                // Only EnvironmentMode.Standard selects the Standard curve; every other mode uses
                // the Ahri curve.
                GegenstromkWertKurve kurve = environmentMode == EnvironmentMode.Standard ? KWertKurveStandard : KWertKurveAhri;
                return kurve.BerechnekWert(spaltGeschwindigkeit);
            }


            /// <summary>
            /// Berechnet den Druckverlust
            /// </summary>
            /// <param name="spaltGeschwindigkeit">Spaltgeschwindigkeit im Gerät, in m/s</param>
            /// <param name="dichte">Dichte der Luft, in kg/m³ (für Ahri in lb/ft³)</param>
            /// <param name="environmentMode">Einheitenumgebung</param>
            /// <returns>Der Wert des Druckverlustes, inerpoliert von den Daten dieser Instanz</returns>
            public double BerechneDruckverlust(double spaltGeschwindigkeit, double dichte, EnvironmentMode environmentMode)
            {
                // Same selection rule as BerechnekWert. The density is passed unchanged to the
                // chosen curve.
                GegenstromDruckverlustKurve kurve = environmentMode == EnvironmentMode.Standard ? DruckverlustKurveStandard : DruckverlustKurveAhri;
                return kurve.BerechneDruckverlust(spaltGeschwindigkeit, dichte);
            }
        }


        /// <summary>
        /// Liefert die Datenbank-Version der Kurvenparameter
        /// </summary>
        static public int Version
        {
            get
            {
                // Loads the database only while no version is known. Once a load has succeeded the
                // version stays set, even across Reset, because Reset clears only the curve list.
                if (!m_HighestVersion.HasValue)
                {
                    LadeTypKurven();
                }
                // A missing value here means parsing failed, because m_HighestVersion is written
                // only after every entry has been read, and the getter then reports 0. This getter
                // does not retry a failed load, since m_TypKurven is already a non-null empty
                // list.
                if (!m_HighestVersion.HasValue)
                {
                    return 0;
                }
                return m_HighestVersion.Value;
            }
        }

        /// <summary>
        /// Liefert true, wenn die Daten aus einer Datei auf der Platte genommen worden sind
        /// </summary>
        static public bool SindDatenVonExternerDatei
        {
            get
            {
                // Triggers the load on first use; later calls return the cached flag.
                LadeTypKurven();
                return m_SindDatenVonExternerDatei;
            }
        }


        /// <summary>
        /// Liefert die Kurven aller Gegenstromtypen
        /// </summary>
        static private List<GegenstromTypKurven> TypKurven
        {
            get
            {
                // Every access goes through LadeTypKurven, so the list is loaded on first use and
                // again after Reset.
                LadeTypKurven();
                return m_TypKurven;
            }
        }

        /// <summary>
        /// Lädt die Kurven für alle Gegenstromtypen aus der Datenpunkte-Datenbank.
        /// Kann die Datei nicht gelesen werden, bleibt die Liste der Kurven leer
        /// </summary>
        static private void LadeTypKurven()
        {
            // Guard for lazy loading. After the first call, including one whose parsing failed,
            // the list is non-null and nothing is reloaded until Reset sets it back to null.
            if (m_TypKurven == null)
            {
                // The list is assigned before any parsing, so the guard above already holds while
                // the load is running.
                m_TypKurven = new List<GegenstromTypKurven>();

                bool sindDatenVonExternerDatei;

                int highestVersion = 0;

                // HoleEingebetteDatei supplies the stream and reports through the out flag whether
                // the data came from a file on disk. Errors while opening the stream occur outside
                // the try below and reach the caller.
                using (Stream database = Utilities.HoleEingebetteDatei(CalvoNor.Net.Properties.Resources.GegenstromDatenpunkte, DatenbankDateiName, out sindDatenVonExternerDatei))
                {
                    // The flag is stored right after the stream is obtained and before parsing, so
                    // it reflects the data source even when parsing fails.
                    m_SindDatenVonExternerDatei = sindDatenVonExternerDatei;

                    // Any exception while parsing empties the list and leaves m_HighestVersion
                    // unchanged. Causes include a failed int or double parse, a missing numbered
                    // attribute, or a curve with more than three points.
                    try
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.Load(database);

                        // Each child of the root element describes one type. Because foreach casts
                        // every child to XmlElement, any other kind of child node, such as an XML
                        // comment, throws and sends the whole load into the catch.
                        foreach (XmlElement eltön in doc.DocumentElement.ChildNodes)
                        {
                            string typ = eltön.GetAttribute("gegenstromTyp");
                            // A missing breite attribute yields an empty string, which int.Parse
                            // rejects. breite must therefore be a whole number, even though the
                            // curve object stores it as a double.
                            int breite = int.Parse(eltön.GetAttribute("breite"), CultureInfo.InvariantCulture);

                            string typVersion = eltön.GetAttribute("Version");
                            int version = 0;
                            // Version and pKorrekturFaktor are optional, and a missing attribute
                            // gives 0 or null. The database version is the highest per-entry
                            // version; for example, entries with 3, none and 5 give 5.
                            if (!string.IsNullOrEmpty(typVersion))
                            {
                                version = int.Parse(typVersion, CultureInfo.InvariantCulture);
                            }
                            if (highestVersion < version)
                            {
                                highestVersion = version;
                            }

                            string korrekturFaktorSTR = eltön.GetAttribute("pKorrekturFaktor");
                            double? korrekturFaktor = null;
                            if (!string.IsNullOrEmpty(korrekturFaktorSTR))
                            {
                                korrekturFaktor = double.Parse(korrekturFaktorSTR, CultureInfo.InvariantCulture);
                            }

                            List<GegenstromMesspunkt2> messpunkte = new List<GegenstromMesspunkt2>();

                            // Wir hören auf bei fehlenden Datenpunkten
                            int index = 1;
                            // Points are numbered from 1 without gaps. The loop stops at the first
                            // index whose pMasse attribute is missing, so pMasse1, pMasse2 and
                            // pMasse4 load only two points, and an entry without pMasse1 gets an
                            // empty point list.
                            string indexSTR = index.ToString(CultureInfo.InvariantCulture);
                            while (eltön.HasAttribute("pMasse" + indexSTR))
                            {
                                // Mass flows are divided by Constants.HourToSeconds when read, for
                                // both the pressure-drop and the efficiency readings. Densities,
                                // pressure drop and efficiency are taken as stored.
                                double masseDruckverlust = double.Parse(eltön.GetAttribute("pMasse" + indexSTR), CultureInfo.InvariantCulture) / Constants.HourToSeconds;
                                double dichteDruckverlust = double.Parse(eltön.GetAttribute("pDichte" + indexSTR), CultureInfo.InvariantCulture);
                                double druckverlust = double.Parse(eltön.GetAttribute("pDruckverlust" + indexSTR), CultureInfo.InvariantCulture);

                                DruckverlustMesspunkt2 druckverlustMesspunkt = new DruckverlustMesspunkt2(masseDruckverlust, dichteDruckverlust, druckverlust);

                                // Each point also needs all five efficiency attributes for the
                                // same index. The AUL and ABL pairs give mass and density of the
                                // two air streams, and wRWZ becomes WirkungsgradAussenluft.
                                double masseAussenluftWirkung = double.Parse(eltön.GetAttribute("wMasseAUL" + indexSTR), CultureInfo.InvariantCulture) / Constants.HourToSeconds;
                                double dichteAussenluftWirkung = double.Parse(eltön.GetAttribute("wDichteAUL" + indexSTR), CultureInfo.InvariantCulture);
                                double masseAbluftWirkung = double.Parse(eltön.GetAttribute("wMasseABL" + indexSTR), CultureInfo.InvariantCulture) / Constants.HourToSeconds;
                                double dichteAbluftWirkung = double.Parse(eltön.GetAttribute("wDichteABL" + indexSTR), CultureInfo.InvariantCulture);
                                double wirkungsgradAussenluft = double.Parse(eltön.GetAttribute("wRWZ" + indexSTR), CultureInfo.InvariantCulture);
                                WirkungsgradMesspunkt wirkungsgradMesspunkt = new WirkungsgradMesspunkt(masseAussenluftWirkung,
                                                                                                        dichteAussenluftWirkung,
                                                                                                        masseAbluftWirkung,
                                                                                                        dichteAbluftWirkung,
                                                                                                        wirkungsgradAussenluft);

                                GegenstromMesspunkt2 messpunkt = new GegenstromMesspunkt2(druckverlustMesspunkt, wirkungsgradMesspunkt);
                                messpunkte.Add(messpunkt);

                                index++;
                                indexSTR = index.ToString(CultureInfo.InvariantCulture);
                            }

                            // The entry's points are passed to the curve constructor uncorrected;
                            // the Standard and Ahri corrections are applied there.
                            m_TypKurven.Add(new GegenstromTypKurven(typ, breite, messpunkte, korrekturFaktor));
                        }

                        // Written only after every entry has parsed, so Version keeps reporting 0
                        // after a failed first load.
                        m_HighestVersion = highestVersion;
                    }
                    catch (Exception)
                    {
                        // Wurden die Kurven nicht korrekt gelesen, bleibt die Liste leer
                        m_TypKurven.Clear();
                    }
                }
            }
        }


        /// <summary>
        /// Liefert ein Objekt über das man auf die Theorie-Daten der gesuchten Gegenstromplatte zugreifen kann
        /// </summary>
        static private GegenstromTypKurven HoleTyp(GegenstromTypBeschreibung gegenstromTyp)
        {
            // Linear search over TypKurven, which triggers the load. The first curve set whose
            // filter accepts the type wins, so database order decides between overlapping filters.
            // The result is null when nothing matches, which is always the case when the list is
            // empty after a failed load.
            foreach (GegenstromTypKurven typKurven in TypKurven)
            {
                if (GegenstromUtilities.IstPositionFürTyp(gegenstromTyp, typKurven.TypFilter))
                {
                    return typKurven;
                }
            }

            return null;
        }


        /// <summary>
        /// Liefert die korrigierten Messpunkte für einen Gegenstromtyp
        /// </summary>
        /// <param name="messpunkte">Die Messpunkte, welche korrigiert werden sollen</param>
        /// <param name="korrekturWerte">Die Korrekturwerte, die verwendet werden sollen</param>
        /// <param name="gegenstromTyp">Den anzufragenden Gegenstromtyp</param>
        /// <returns>Die korrigierten X-Achsen Messdaten für den angeforderten Typ</returns>
        static private List<GegenstromMesspunkt2> HoleKorrigierteMesspunkte(List<GegenstromMesspunkt2> messpunkte,
                                                                                 KonstantenKorrekturen korrekturWerte,
                                                                                 string gegenstromTyp)
        {
            // Builds new point objects instead of changing the inputs, so the same raw list can be
            // corrected again with other values. The Nth point, counting from 1, gets the Nth
            // pressure factor and efficiency offset. Example: point 2 with pressure drop 100,
            // P2Faktor 1.1, efficiency 0.70 and Rwz2Offset 0.02 becomes 110 and 0.72.
            List<GegenstromMesspunkt2> korrigierteMesspunkte = new List<GegenstromMesspunkt2>();
            
            int messNummer = 1;

            foreach (GegenstromMesspunkt2 aktMesspunkt in messpunkte)
            {
                // The type correction is looked up by the database type string and requested again
                // on each loop pass.
                KonstantenTypKorrektur egWerte = korrekturWerte.HoleTypKorrektur(gegenstromTyp);

                double druckverlustFaktor = HoleDruckverlustFaktor(messNummer, egWerte);
                double wirkungsgradOffset = HoleWirkungsgradOffset(messNummer, egWerte);

                // Mass and density are copied unchanged. Only the pressure drop is scaled, and
                // only the outside-air efficiency is shifted.
                DruckverlustMesspunkt2 druckverlust = new DruckverlustMesspunkt2(
                                                                                  aktMesspunkt.Druckverlust.Masse,
                                                                                  aktMesspunkt.Druckverlust.Dichte,
                                                                                  aktMesspunkt.Druckverlust.Druckverlust * druckverlustFaktor
                                                                              );

                WirkungsgradMesspunkt wirkungsgrad = new WirkungsgradMesspunkt(
                                                                                  aktMesspunkt.Wirkungsgrad.MasseAussenluft,
                                                                                  aktMesspunkt.Wirkungsgrad.DichteAussenluft,
                                                                                  aktMesspunkt.Wirkungsgrad.MasseAbluft,
                                                                                  aktMesspunkt.Wirkungsgrad.DichteAbluft,
                                                                                  aktMesspunkt.Wirkungsgrad.WirkungsgradAussenluft + wirkungsgradOffset
                                                                               );

                GegenstromMesspunkt2 korrigierterMesspunkt = new GegenstromMesspunkt2(druckverlust, wirkungsgrad);
                // The corrected point takes over the GegenstromAufbau that the GegenstromTypKurven
                // constructor set on the raw point.
                korrigierterMesspunkt.SetzeAufbau(aktMesspunkt.GegenstromAufbau);
                korrigierteMesspunkte.Add(korrigierterMesspunkt);

                messNummer++;
            }
            return korrigierteMesspunkte;
        }

        /// <summary>
        /// Maps measurement numbers 1 to 3 onto Rwz1Offset to Rwz3Offset. Any other number throws
        /// NotSupportedException, which limits a database entry to three points.
        /// </summary>
        static private double HoleWirkungsgradOffset(int messNummer, KonstantenTypKorrektur typKorrektur)
        {
            double wirkungsgradOffset;

            switch (messNummer)
            {
            case 1:
                wirkungsgradOffset = typKorrektur.Rwz1Offset;
                break;
            case 2:
                wirkungsgradOffset = typKorrektur.Rwz2Offset;
                break;
            case 3:
                wirkungsgradOffset = typKorrektur.Rwz3Offset;
                break;
            default:
                throw new NotSupportedException();
            }

            return wirkungsgradOffset;
        }

        /// <summary>
        /// Same mapping for the pressure-drop factors P1Faktor to P3Faktor, with the same limit of
        /// three.
        /// </summary>
        static private double HoleDruckverlustFaktor(int messNummer, KonstantenTypKorrektur typKorrektur)
        {
            double druckverlustFaktor;

            switch (messNummer)
            {
            case 1:
                druckverlustFaktor = typKorrektur.P1Faktor;
                break;
            case 2:
                druckverlustFaktor = typKorrektur.P2Faktor;
                break;
            case 3:
                druckverlustFaktor = typKorrektur.P3Faktor;
                break;
            default:
                throw new NotSupportedException();
            }

            return druckverlustFaktor;
        }

        /// <summary>
        /// Diese Methode liegt hier, weil wichtige Datenbank-Daten sich geändert haben könnten
        /// </summary>
        public static void Reset()
        {
            // Only the curve cache is cleared, and the next access to TypKurven or
            // SindDatenVonExternerDatei reloads the database. m_HighestVersion keeps its value,
            // and the hard-coded type tables are not affected.
            m_TypKurven = null;
        }



        /// <summary>
        /// Runs once before the class is first used and fills the three series tables; the readonly
        /// fields can only be assigned here. Rows that end in two further integers use the
        /// twelve-argument constructor overload of GegenstromTypDaten.
        /// </summary>
        static GegenstromDatenpunkte()
        {
            List<GegenstromTypDaten> crGegenstromTypen = new List<GegenstromTypDaten>();

            crGegenstromTypen.Add(new GegenstromTypDaten( 17,   5,  397.0,      0.0,        172.0,      246.0,      21.0,   93.0, 2.2, 0.0));
            crGegenstromTypen.Add(new GegenstromTypDaten( 23,   0,  454.0,      0.0,        230.0,      246.0,      21.0,  134.0, 2.2, 0.0));
            crGegenstromTypen.Add(new GegenstromTypDaten( 27,   1,  496.0,      0.0,        271.0,      246.0,      21.0,  163.0, 2.2, 0.0));
            crGegenstromTypen.Add(new GegenstromTypDaten( 31,   2,  537.0,      3.0,        312.0,      246.0,      21.0,  193.0, 2.2, 0.0));
            crGegenstromTypen.Add(new GegenstromTypDaten( 39,  12,  619.0,      2.0,        394.0,      246.0,      21.0,  249.0, 2.4, 39.0));
            crGegenstromTypen.Add(new GegenstromTypDaten( 53,  11,  758.0,      2.0,        533.0,      246.0,      21.0,  347.0, 2.4, 37.0));
            crGegenstromTypen.Add(new GegenstromTypDaten( 67,   7,  899.0,      2.0,        674.0,      246.0,      21.0,  447.0, 2.6, 37.0));
            crGegenstromTypen.Add(new GegenstromTypDaten( 81,   6, 1040.0,      2.0,        815.0,      246.0,      21.0,  547.0, 2.6, 37.0));
            crGegenstromTypen.Add(new GegenstromTypDaten( 95,   8, 1182.0,      2.0,        957.0,      246.0,      21.0,  647.0, 2.6, 37.0));
            crGegenstromTypen.Add(new GegenstromTypDaten(106,  -1, 1369.0,      0.0,       1114.0,      251.0,       null,  694.0, 2.4, 37.0, 53, 53)); 
            crGegenstromTypen.Add(new GegenstromTypDaten(120,  -1, 1471.0,      0.0,       1220.0,      251.0,       null,  794.0, 2.6, 0.0, 67, 53));
            crGegenstromTypen.Add(new GegenstromTypDaten(134,  -1, 1612.0,      0.0,       1361.0,      251.0,       null,  894.0, 2.6, 0.0, 67, 67));
            crGegenstromTypen.Add(new GegenstromTypDaten(148,  -1, 1753.0,      0.0,       1501.0,      251.0,       null,  994.0, 2.6, 0.0, 81, 67));
            crGegenstromTypen.Add(new GegenstromTypDaten(162,  -1, 1893.0,      0.0,       1642.0,      251.0,       null, 1094.0, 2.6, 0.0, 81, 81));
            crGegenstromTypen.Add(new GegenstromTypDaten(176,  -1, 2035.0,      0.0,       1784.0,      251.0,       null, 1194.0, 2.6, 0.0, 95, 81));
            crGegenstromTypen.Add(new GegenstromTypDaten(190,  -1, 2178.0,      0.0,       1926.0,      251.0,       null, 1294.0, 2.6, 0.0, 95,95));

            // This second block repeats leading values from the rows above. Lookups stop at the
            // first match, so a row here is reached only when its key pair differs from every
            // earlier row.
            crGegenstromTypen.Add(new GegenstromTypDaten( 27,   1,  496.0,      0.0,        271.0,      251.0,      21.0,  163.0, 2.5, 0.0));
            crGegenstromTypen.Add(new GegenstromTypDaten( 31,   2,  537.0,      3.0,        312.0,      251.0,      21.0,  193.0, 2.5, 0.0));
            crGegenstromTypen.Add(new GegenstromTypDaten( 39,  12,  619.0,      2.0,        394.0,      251.0,      21.0,  249.0, 3.0, 39.0));
            crGegenstromTypen.Add(new GegenstromTypDaten( 53,  11,  758.0,      2.0,        533.0,      251.0,      21.0,  347.0, 3.0, 37.0));
            crGegenstromTypen.Add(new GegenstromTypDaten( 67,   7,  899.0,      2.0,        674.0,      251.0,      21.0,  447.0, 2.9, 37.0));
            crGegenstromTypen.Add(new GegenstromTypDaten( 81,   6, 1040.0,      2.0,        815.0,      251.0,      21.0,  547.0, 3.1, 37.0));
            crGegenstromTypen.Add(new GegenstromTypDaten( 95,   8, 1182.0,      2.0,        957.0,      250.0,      21.0,  647.0, 3.1, 37.0));
            crGegenstromTypen.Add(new GegenstromTypDaten(106,  -1, 1369.0,      0.0,       1114.0,      251.0,       null,  694.0, 3.0, 37.0, 53, 53));
            crGegenstromTypen.Add(new GegenstromTypDaten(120,  -1, 1471.0,      0.0,       1220.0,      251.0,       null,  794.0, 3.0, 0.0, 67, 53));
            crGegenstromTypen.Add(new GegenstromTypDaten(134,  -1, 1612.0,      0.0,       1361.0,      251.0,       null,  894.0, 2.9, 0.0, 67, 67));
            crGegenstromTypen.Add(new GegenstromTypDaten(148,  -1, 1753.0,      0.0,       1501.0,      251.0,       null,  994.0, 3.1, 0.0, 81, 67));
            crGegenstromTypen.Add(new GegenstromTypDaten(162,  -1, 1893.0,      0.0,       1642.0,      251.0,       null, 1094.0, 3.1, 0.0, 81, 81));
            crGegenstromTypen.Add(new GegenstromTypDaten(176,  -1, 2035.0,      0.0,       1784.0,      251.0,       null, 1194.0, 3.1, 0.0, 95, 81));
            crGegenstromTypen.Add(new GegenstromTypDaten(190,  -1, 2178.0,      0.0,       1926.0,      251.0,       null, 1294.0, 3.1, 0.0, 95, 95));

            m_CRGegenstromTypen = crGegenstromTypen;

            List<GegenstromTypDaten> cvGegenstromTypen = new List<GegenstromTypDaten>();

            cvGegenstromTypen.Add(new GegenstromTypDaten( 17,   5,  397.0,      0.0,        172.0,      246.0,      21.0,   93.0, 2.2, 0.0));
            cvGegenstromTypen.Add(new GegenstromTypDaten( 23,   0,  454.0,      0.0,        230.0,      246.0,      21.0,  134.0, 2.3, 0.0));
            cvGegenstromTypen.Add(new GegenstromTypDaten( 27,   1,  496.0,      0.0,        271.0,      246.0,      21.0,  162.8, 2.3, 0.0));
            cvGegenstromTypen.Add(new GegenstromTypDaten( 31,   2,  535.0,      3.0,        310.0,      246.0,      21.0,  197.0, 2.2, 0.0));
            // These three CV rows with height type 36 are subject to the IstEvbetoBenutzer rule
            // in HoleAlleTypen.
            cvGegenstromTypen.Add(new GegenstromTypDaten( 36,  -1,  366.0,      0.0,        365.0,      191.0,      10.0,  185.0, 2.2, 0.0));
            cvGegenstromTypen.Add(new GegenstromTypDaten( 36,  -1,  366.0,      0.0,        366.0,      194.0,      14.0,  185.0, 2.3, 0.0));
            cvGegenstromTypen.Add(new GegenstromTypDaten( 36,  -1,  366.0,      0.0,        366.0,      195.0,       null,  185.0, 2.5, 0.0));
            cvGegenstromTypen.Add(new GegenstromTypDaten( 39,  12,  617.0,      2.0,        392.0,      246.0,      21.0,  255.0, 2.4, 39.0));
            cvGegenstromTypen.Add(new GegenstromTypDaten( 53,  11,  757.0,      2.0,        531.0,      246.0,      21.0,  354.0, 2.4, 37.0));
            cvGegenstromTypen.Add(new GegenstromTypDaten( 67,   7,  898.0,      2.0,        672.0,      248.0,      23.0,  454.0, 2.6, 37.0));
            cvGegenstromTypen.Add(new GegenstromTypDaten( 81,   6, 1039.0,      2.0,        811.0,      248.0,      24.0,  554.0, 2.6, 37.0));
            cvGegenstromTypen.Add(new GegenstromTypDaten( 95,   8, 1181.0,      2.0,        954.0,      249.0,      24.0,  654.0, 2.6, 37.0));
            cvGegenstromTypen.Add(new GegenstromTypDaten(106,  -1, 1369.0,      0.0,       1114.0,      251.0,       null,  708.0, 2.4, 37.0, 53, 53));
            cvGegenstromTypen.Add(new GegenstromTypDaten(120,  -1, 1471.0,      0.0,       1220.0,      251.0,       null,  808.0, 2.6, 0.0, 67, 53));
            cvGegenstromTypen.Add(new GegenstromTypDaten(134,  -1, 1612.0,      0.0,       1361.0,      251.0,       null,  908.0, 2.6, 0.0, 67, 67));
            cvGegenstromTypen.Add(new GegenstromTypDaten(148,  -1, 1753.0,      0.0,       1501.0,      251.0,       null, 1008.0, 2.6, 0.0, 81, 67));
            cvGegenstromTypen.Add(new GegenstromTypDaten(162,  -1, 1893.0,      0.0,       1642.0,      251.0,       null, 1108.0, 2.6, 0.0, 81, 81));
            cvGegenstromTypen.Add(new GegenstromTypDaten(176,  -1, 2035.0,      0.0,       1784.0,      251.0,       null, 1208.0, 2.6, 0.0, 95, 81));
            cvGegenstromTypen.Add(new GegenstromTypDaten(190,  -1, 2178.0,      0.0,       1926.0,      251.0,       null, 1308.0, 2.6, 0.0, 95, 95));

            m_CVGegenstromTypen = cvGegenstromTypen;

            // Rows here that match the CK rules in HoleAlleTypen stay in the table but are removed
            // from every query result.
            List<GegenstromTypDaten> ckGegenstromTypen = new List<GegenstromTypDaten>();

            ckGegenstromTypen.Add(new GegenstromTypDaten( 17,   5,  397.0,      0.0,        172.0,      246.0,      21.0,   93.0, 2.2, 0.0));
            ckGegenstromTypen.Add(new GegenstromTypDaten( 23,   0,  454.0,      0.0,        230.0,      246.0,      21.0,  134.0, 2.2, 0.0));
            ckGegenstromTypen.Add(new GegenstromTypDaten( 27,   1,  496.0,      0.0,        271.0,      246.0,      21.0,  162.8, 2.2, 0.0));
            ckGegenstromTypen.Add(new GegenstromTypDaten( 31,   2,  535.0,      3.0,        310.0,      246.0,      21.0,  197.0, 2.2, 0.0));
            ckGegenstromTypen.Add(new GegenstromTypDaten( 36,  -1,  366.0,      0.0,        366.0,      194.0,      14.0,  185.0, 2.2, 0.0));
            ckGegenstromTypen.Add(new GegenstromTypDaten( 39,  12,  617.0,      2.0,        392.0,      246.0,      21.0,  255.0, 2.4, 39.0));
            ckGegenstromTypen.Add(new GegenstromTypDaten( 53,  11,  757.0,      2.0,        531.0,      246.0,      21.0,  354.0, 2.4, 37.0));
            ckGegenstromTypen.Add(new GegenstromTypDaten( 67,   7,  898.0,      2.0,        672.0,      248.0,      23.0,  454.0, 2.6, 37.0));
            ckGegenstromTypen.Add(new GegenstromTypDaten( 81,   6, 1039.0,      2.0,        811.0,      248.0,      24.0,  554.0, 2.6, 37.0));
            ckGegenstromTypen.Add(new GegenstromTypDaten( 95,   8, 1181.0,      3.0,        954.0,      249.0,      24.0,  654.0, 2.6, 37.0));
            ckGegenstromTypen.Add(new GegenstromTypDaten(106,  -1, 1369.0,      0.0,       1114.0,      251.0,       null,  708.0, 2.4, 37.0, 53, 53));
            ckGegenstromTypen.Add(new GegenstromTypDaten(120,  -1, 1471.0,      0.0,       1220.0,      251.0,       null,  808.0, 2.6, 0.0, 67, 53));
            ckGegenstromTypen.Add(new GegenstromTypDaten(134,  -1, 1612.0,      0.0,       1361.0,      251.0,       null,  908.0, 2.6, 0.0, 67, 67));
            ckGegenstromTypen.Add(new GegenstromTypDaten(148,  -1, 1753.0,      0.0,       1501.0,      251.0,       null, 1008.0, 2.6, 0.0, 81, 67));
            ckGegenstromTypen.Add(new GegenstromTypDaten(162,  -1, 1893.0,      0.0,       1642.0,      251.0,       null, 1108.0, 2.6, 0.0, 81, 81));
            ckGegenstromTypen.Add(new GegenstromTypDaten(176,  -1, 2035.0,      0.0,       1784.0,      251.0,       null, 1208.0, 2.6, 0.0, 95, 81));
            ckGegenstromTypen.Add(new GegenstromTypDaten(190,  -1, 2178.0,      0.0,       1926.0,      251.0,       null, 1308.0, 2.6, 0.0, 95, 95));

            m_CKGegenstromTypen = ckGegenstromTypen;
        }
    }
}
