/*
 * Holds weight data per counterflow type, material and group, read once from an XML table supplied
 * by Utilities.HoleEingebetteDatei and cached in m_Positionen. LadePositionen turns each row into
 * a GegenstromGewichtPosition, whose TYP string becomes a GegenstromTypFilter. HoleGewichtPosition
 * scans the cached rows in file order and asks GegenstromUtilities.IstPositionFürTyp whether a
 * row's filter fits a described type. GegenstromTypFilter splits such type strings into series,
 * height type and plate-spacing type and is also used by GegenstromKonstanten. GegenstromTypDaten
 * separately records the dimensions of one height type.
 */
using CalvoNor.Net.Properties;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace CalvoNor.Net {
    internal static class GegenstromGewichte {
        /// <summary>
        /// LadePositionen assigns Unkown to rows whose Gruppe cannot be parsed, and such rows are
        /// dropped.
        /// </summary>
        public enum GruppenTyp {
            Unkown,
            Basis,
            BypKlappe,
            BypKonsole,
        }

        /// <summary>
        /// One table row. Each weight is null when its attribute is missing or not a number, so
        /// callers must handle absent values.
        /// </summary>
        internal sealed class GegenstromGewichtPosition {
            public GegenstromGewichtPosition(string typ, string material, GruppenTyp gruppe, double? grundGewicht, double? millimeterGewicht, double? bypassGrundGewicht, double? bypassMillimeterGewicht) {
                Typ = new GegenstromTypFilter(typ);
                Material = material;
                Gruppe = gruppe;
                GrundGewicht = grundGewicht;
                MillimeterGewicht = millimeterGewicht;
                BypassGrundGewicht = bypassGrundGewicht;
                BypassMillimeterGewicht = bypassMillimeterGewicht;
            }

            public GegenstromTypFilter Typ {
                get;
                private set;
            }

            public string Material {
                get;
                private set;
            }

            public GruppenTyp Gruppe {
                get;
                private set;
            }

            public double? GrundGewicht {
                get;
                private set;
            }

            public double? MillimeterGewicht {
                get;
                private set;
            }

            public double? BypassGrundGewicht {
                get;
                private set;
            }

            public double? BypassMillimeterGewicht {
                get;
                private set;
            }
        }

        public const string DatenbankDateiName = @"GegenstromGewichte.xml";

        private static List<GegenstromGewichtPosition> m_Positionen;
        private static bool m_SindDatenVonExternerDatei;

        /// <summary>
        /// Returns the first row in file order whose filter fits typ and whose group equals gruppe.
        /// A null or empty material accepts any material; otherwise Material must match exactly,
        /// including case. Returns null when nothing fits, which also happens after a failed load.
        /// </summary>
        public static GegenstromGewichtPosition HoleGewichtPosition(GegenstromTypBeschreibung typ, GruppenTyp gruppe, string material = null) {
            foreach (GegenstromGewichtPosition position in Positionen) {
                if (GegenstromUtilities.IstPositionFürTyp(typ, position.Typ) && (position.Gruppe == gruppe)) {
                    if (string.IsNullOrEmpty(material) || (string.Compare(material, position.Material, StringComparison.InvariantCulture) == 0)) {
                        return position;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Reading this triggers the load, so it reports the out flag from HoleEingebetteDatei for
        /// the data actually in use.
        /// </summary>
        public static bool SindDatenVonExternerDatei {
            get {
                LadePositionen();
                return m_SindDatenVonExternerDatei;
            }
        }

        private static List<GegenstromGewichtPosition> Positionen {
            get {
                LadePositionen();
                return m_Positionen;
            }
        }

        private static void LadePositionen() {
            // m_Positionen is assigned before loading, so a failed load is not retried and later
            // calls see an empty list.
            if (m_Positionen == null) {
                m_Positionen = new List<GegenstromGewichtPosition>();

                bool inAppDir;
                using (Stream file = Utilities.HoleEingebetteDatei(Resources.GegenstromGewichte, DatenbankDateiName, out inAppDir)) {
                    m_SindDatenVonExternerDatei = inAppDir;
                    try {
                        XmlDocument xDoc = new XmlDocument();
                        // Disables resolution of external DTDs and entities.
                        xDoc.XmlResolver = null;
                        xDoc.Load(file);

                        foreach (XmlElement xPosition in xDoc.DocumentElement.ChildNodes) {
                            string typString = xPosition.GetAttribute("TYP");
                            string material = xPosition.GetAttribute("Material");

                            string istBasisGruppeString = xPosition.GetAttribute("Gruppe");
                            GruppenTyp gruppenTyp;
                            // Parsing ignores case, so "basis" and "BASIS" both give Basis. An
                            // empty or unknown value throws ArgumentException and falls back to
                            // Unkown.
                            try {
                                gruppenTyp = (GruppenTyp)Enum.Parse(typeof(GruppenTyp), istBasisGruppeString, true);
                            } catch (ArgumentException) {
                                gruppenTyp = GruppenTyp.Unkown;
                            }

                            double? grundGewicht = null;
                            double doubleWert;
                            // NumberStyles.Any with invariant culture accepts forms such as
                            // "1,234.5" or " 12 ". A missing attribute gives an empty string,
                            // which fails TryParse and leaves the weight null instead of stopping
                            // the load.
                            if (double.TryParse(xPosition.GetAttribute("GrundGewicht"), NumberStyles.Any, CultureInfo.InvariantCulture, out doubleWert)) {
                                grundGewicht = doubleWert;
                            }

                            double? mmGewicht = null;
                            if (double.TryParse(xPosition.GetAttribute("MillimeterGewicht"), NumberStyles.Any, CultureInfo.InvariantCulture, out doubleWert)) {
                                mmGewicht = doubleWert;
                            }

                            double? bypassGrundGewicht = null;
                            if (double.TryParse(xPosition.GetAttribute("BypassGrundGewicht"), NumberStyles.Any, CultureInfo.InvariantCulture, out doubleWert)) {
                                bypassGrundGewicht = doubleWert;
                            }

                            double? bypassMillimeterGewicht = null;
                            if (double.TryParse(xPosition.GetAttribute("BypassMillimeterGewicht"), NumberStyles.Any, CultureInfo.InvariantCulture, out doubleWert)) {
                                bypassMillimeterGewicht = doubleWert;
                            }

                            // Rows without a usable group or without TYP are skipped quietly. A
                            // TYP that GegenstromTypFilter cannot parse throws instead, and the
                            // catch then empties the whole table.
                            if (gruppenTyp != GruppenTyp.Unkown && !string.IsNullOrEmpty(typString)) {
                                m_Positionen.Add(new GegenstromGewichtPosition(typString, material, gruppenTyp, grundGewicht, mmGewicht, bypassGrundGewicht, bypassMillimeterGewicht));
                            }
                        }
                    } catch (Exception) {
                        // Rows added before the error are discarded, so the table is all or
                        // nothing.
                        m_Positionen.Clear();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Für den Filter des Typstrings used in GegenstromGewichte.xml und GegenstromKonstanten.xml
    /// </summary>
    class GegenstromTypFilter {        
        /// <summary>
        /// Splits on '-'. The first part picks the series: CV and CK map to their values, "CX"
        /// gives null, and anything else, including an unknown prefix, gives CR. The second part is
        /// not read. The third part, with every "S" removed, is the height type, and the fourth is
        /// the plate-spacing type, each an invariant integer. Example: "CK-A-20S-30" gives CK, 20
        /// and 30, while "CV-A" leaves both numbers null.
        /// </summary>
        public GegenstromTypFilter(string typFilter) {
            if (typFilter == null) {
                throw new ArgumentNullException("typFilter");
            }
            string[] teile = typFilter.Split('-');

            Baureihe = GegenstromTypen.Baureihe.CR;
            if (teile[0] == GegenstromTypen.Baureihe.CV.ToString()) {
                Baureihe = GegenstromTypen.Baureihe.CV;
            } else if (teile[0] == GegenstromTypen.Baureihe.CK.ToString()) {
                Baureihe = GegenstromTypen.Baureihe.CK;
            } else if (teile[0] == "CX") {
                Baureihe = null;
            }

            if (teile.Length > 2) {
                string strHoeheTyp = teile[2];
                // Because "S" is removed, "20S" and "20" give the same height type.
                strHoeheTyp = strHoeheTyp.Replace("S","");
                HöhenTyp = int.Parse(strHoeheTyp, CultureInfo.InvariantCulture);
            }
            if (teile.Length > 3) {
                PlattenabstandTyp = int.Parse(teile[3], CultureInfo.InvariantCulture);
            }
        }

        public GegenstromTypen.Baureihe? Baureihe {
            get;
            private set;
        }

        public int? HöhenTyp {
            get;
            private set;
        }

        public int? PlattenabstandTyp {
            get;
            private set;
        }
    }

    class GegenstromTypDaten {    
        public GegenstromTypDaten(int höhenTyp, int internerTyp, double a, double h, double anströmhöhe, double plattenabstand, double bypassKlappenHöhenabzug, int? teilTyp1 = null, int? teilTyp2 = null) {
            HöhenTyp = höhenTyp;
            InternerTyp = internerTyp;
            A = a;
            H = h;
            AnströmHöhe = anströmhöhe;
            Plattenabstand = plattenabstand;
            BypassKlappenHöhenabzug = bypassKlappenHöhenabzug;
            TeilTyp1 = teilTyp1;
            TeilTyp2 = teilTyp2;

            // interner typ gibt an ob rek oder rek plus
            if (InternerTyp == -1) {
                // Only exactly -1 gives false; every other value, including 0 or other negatives,
                // gives true.
                IstRekPlusTyp = false;
            } else {
                IstRekPlusTyp = true;
            }
        }

        public int HöhenTyp {
            get;
            private set;
        }

        /// <summary>
        /// Derived by scaling Plattenabstand by ten. Convert.ToInt32 rounds to the nearest integer
        /// with ties to even, so 3.5 gives 35 and 2.25 gives 22 rather than 23.
        /// </summary>
        public int PlattenabstandTyp {
            get {
                return Convert.ToInt32(Plattenabstand * 10.0);
            }
        }

        public int InternerTyp {
            get;
            private set;
        }

        public double A {
            get;
            private set;
        }

        public double H {
            get;
            private set;
        }

        public double AnströmHöhe {
            get;
            private set;
        }

        public double Plattenabstand {
            get;
            private set;
        }

        public int? TeilTyp1 {
            get;
            private set;
        }

        public int? TeilTyp2 {
            get;
            private set;
        }

        public bool IstRekPlusTyp {
            get;
            private set;
        }

        public double BypassKlappenHöhenabzug {
            get;
            private set;
        }

    }
}
