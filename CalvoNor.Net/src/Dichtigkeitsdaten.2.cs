/*
 * Looks up EATR curves, in percent over inflow speed, in an XML table that is read once through
 * Utilities.HoleEingebetteDatei and then cached. Each row becomes a TypDichtigkeitsdaten holding a
 * base type, an optional plate-spacing type, an optional area type and a curve built from two
 * given points. BerecheEATRInProzent has HoleDichtigkeitsDatenKurve narrow the cached rows to one
 * through repeated HolePositionen passes, then evaluates that row's curve at the given speed.
 * HoleBestenFlächenTypFürAC uses the same cached rows to map an area type onto one that exists for
 * base type "AC".
 */
using CalvoNor.Net.Properties;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace CalvoNor.Net {
    internal static class Dichtigkeitsdaten {
        public const string DatenbankDateiName = @"Dichtigkeitsdaten.xml";

        private static List<TypDichtigkeitsdaten> m_Dichtigkeitsdaten;
        
        public static double BerecheEATRInProzent(string basisTyp, int? plattenabstandTyp, int flächenTyp, double anströmGeschwindigkeit) {
            return HoleDichtigkeitsDatenKurve(basisTyp, plattenabstandTyp, flächenTyp).BerecheEATRInProzent(anströmGeschwindigkeit);
        }

        /// <summary>
        /// Returns the requested area type if an "AC" row carries it. Otherwise it returns the
        /// largest AC area type below the request, and only if none lies below, the smallest AC
        /// area type. Example with AC rows 2, 4 and 6: a request for 4 gives 4, 5 gives 4, and 1
        /// gives 2. With no AC row at all kleinsteFlächeTyp stays null, and reading Value throws
        /// InvalidOperationException.
        /// </summary>
        public static int HoleBestenFlächenTypFürAC(int flächenTyp) {
            int? kleinsteFlächeTyp = null;
            int? nächstgrößereFlächeTyp = null;
            foreach (TypDichtigkeitsdaten typDichtigkeitsdaten in DichtigkeitsdatenPositionen) {
                if (typDichtigkeitsdaten.BasisTyp != "AC") {
                    continue;
                }
                if (flächenTyp == typDichtigkeitsdaten.FlächenTyp) {
                    return flächenTyp;
                }
                if ((kleinsteFlächeTyp == null) || (typDichtigkeitsdaten.FlächenTyp < kleinsteFlächeTyp)) {
                    kleinsteFlächeTyp = typDichtigkeitsdaten.FlächenTyp;
                }
                // Keeps the largest area type seen so far that is strictly smaller than the
                // request.
                if ((typDichtigkeitsdaten.FlächenTyp < flächenTyp) && ((nächstgrößereFlächeTyp == null) || (typDichtigkeitsdaten.FlächenTyp > nächstgrößereFlächeTyp))) {
                    nächstgrößereFlächeTyp = typDichtigkeitsdaten.FlächenTyp;
                }
            }
            if (nächstgrößereFlächeTyp != null) {
                return nächstgrößereFlächeTyp.Value;
            }
            return kleinsteFlächeTyp.Value;
        }

        /// <summary>
        /// The first pass wants the exact plate-spacing type, where null matches only null, and
        /// accepts any area type. If that finds nothing, any plate-spacing type is accepted. A
        /// single candidate is used directly. If the base type has no row at all, the list stays
        /// empty and train[0] throws ArgumentOutOfRangeException.
        /// </summary>
        private static DichtigkeitsdatenKurve HoleDichtigkeitsDatenKurve(string basisTyp, int? plattenabstandTyp, int flächenTyp) {
            List<TypDichtigkeitsdaten> daten = HolePositionen(DichtigkeitsdatenPositionen, basisTyp, plattenabstandTyp, null, false, true);
            if (daten.Count == 0) {
                daten = HolePositionen(DichtigkeitsdatenPositionen, basisTyp, null, null, true, true);
            }
            List<TypDichtigkeitsdaten> train;
            // With several candidates, narrow by exact area type (any plate spacing), then fall
            // back to the entry without area binding; anything but exactly one hit is treated as
            // a broken table.
            if (daten.Count > 1) {
                train = HolePositionen(daten, basisTyp, plattenabstandTyp, flächenTyp, true, false);
                if (train.Count != 1) {
                    train = HolePositionen(daten, basisTyp, plattenabstandTyp, null, true, false);
                    if (train.Count != 1) {
                        throw new NotSupportedException("Dichtigkeitsdaten.xml fehlerhaft: " + basisTyp);
                    }
                }
            } else {
                train = daten;
            }
            return train[0].Kurve;
        }

        /// <summary>
        /// Keeps the rows with exactly this BasisTyp. For each of the two nullable keys a row must
        /// also carry the same value, unless that key's Egal flag is set. Two nulls count as equal
        /// and null against a number as different, so passing null asks for rows without that key.
        /// The result keeps input order and may be empty.
        /// </summary>
        private static List<TypDichtigkeitsdaten> HolePositionen(List<TypDichtigkeitsdaten> allePositionen, string basisTyp, int? plattenabstandTyp, int? flächenTyp, bool plattenabnstandTypEgal, bool flächenTypEgal) {
            List<TypDichtigkeitsdaten> list = new List<TypDichtigkeitsdaten>();
            foreach (TypDichtigkeitsdaten item in allePositionen) {
                if (basisTyp != item.BasisTyp) {
                    continue;
                }
                int? plattenabstandTyp2 = plattenabstandTyp;
                int? plattenabstandTyp3 = item.PlattenabstandTyp;
                if ((!(plattenabstandTyp2.GetValueOrDefault() == plattenabstandTyp3.GetValueOrDefault()) || plattenabstandTyp2.HasValue != plattenabstandTyp3.HasValue) && !plattenabnstandTypEgal) {
                    continue;
                }
                int? flächenTyp2 = flächenTyp;
                plattenabstandTyp3 = item.FlächenTyp;
                if ((flächenTyp2.GetValueOrDefault() == plattenabstandTyp3.GetValueOrDefault() & (flächenTyp2.HasValue == plattenabstandTyp3.HasValue)) || flächenTypEgal) {
                    list.Add(item);
                }
            }
            return list;
        }

        private static List<TypDichtigkeitsdaten> DichtigkeitsdatenPositionen {
            get {
                // The list is assigned before reading, so a failed load is not retried and later
                // lookups see an empty table.
                if (m_Dichtigkeitsdaten == null) {
                    m_Dichtigkeitsdaten = new List<TypDichtigkeitsdaten>();
                    using (Stream file = Utilities.HoleEingebetteDatei(Resources.Dichtigkeitsdaten, DatenbankDateiName)) {
                        try {
                            XmlDocument xDoc = new XmlDocument();
                            // A null resolver stops the parser from fetching external DTDs or
                            // entities.
                            xDoc.XmlResolver = null;
                            xDoc.Load(file);
                            // Every child of the root must be an element. A comment or text node
                            // fails the cast and, like any parse error below, empties the whole
                            // table through the catch.
                            foreach (XmlElement XelePosition in xDoc.DocumentElement.ChildNodes) {
                                string produktTyp = XelePosition.GetAttribute("produktTyp");
                                int? plattenabstandTyp = HoleInt32(XelePosition.GetAttribute("plattenabstandTyp"));
                                int? flächenTyp = HoleInt32(XelePosition.GetAttribute("flächenTyp"));
                                // All four curve attributes are required: HoleDouble throws on a
                                // missing or empty one, and that also clears the table.
                                double eatr1v = HoleDouble(XelePosition.GetAttribute("eatr1v"));
                                double eatr1lambda = HoleDouble(XelePosition.GetAttribute("eatr1lambda"));
                                double eatr2v = HoleDouble(XelePosition.GetAttribute("eatr2v"));
                                double eatr2lambda = HoleDouble(XelePosition.GetAttribute("eatr2lambda"));
                                VorgabePunkt punkt1 = new VorgabePunkt(eatr1v, eatr1lambda);
                                VorgabePunkt punkt2 = new VorgabePunkt(eatr2v, eatr2lambda);
                                DichtigkeitsdatenKurve dichtigkeitsdatenKurve = new DichtigkeitsdatenKurve(punkt1, punkt2);
                                TypDichtigkeitsdaten item = new TypDichtigkeitsdaten(produktTyp, plattenabstandTyp, flächenTyp, dichtigkeitsdatenKurve);
                                m_Dichtigkeitsdaten.Add(item);
                            }
                        } catch (Exception) {
                            // Rows read before the error are discarded, so the table is either
                            // complete or empty.
                            m_Dichtigkeitsdaten.Clear();
                        }
                    }
                }
                return m_Dichtigkeitsdaten;
            }
        }

        /// <summary>
        /// Wraps a Potenzfunktion built from a row's two points; the EATR for a speed is that
        /// function's Y at the speed.
        /// </summary>
        internal class DichtigkeitsdatenKurve {
            private Potenzfunktion m_Kurve;

            public DichtigkeitsdatenKurve(VorgabePunkt punkt1, VorgabePunkt punkt2) {
                m_Kurve = new Potenzfunktion(punkt1, punkt2);
            }

            public double BerecheEATRInProzent(double anströmGeschwindigkeit) {
                return m_Kurve.BerechneY(anströmGeschwindigkeit);
            }
        }

        sealed class TypDichtigkeitsdaten {
            public TypDichtigkeitsdaten(string basisTyp, int? plattenabstandTyp, int? flächenTyp, DichtigkeitsdatenKurve kurve) {
                if (basisTyp == null) {
                    throw new ArgumentNullException("basisTyp");
                }
                if (kurve == null) {
                    throw new ArgumentNullException("kurve");
                }
                BasisTyp = basisTyp;
                PlattenabstandTyp = plattenabstandTyp;
                FlächenTyp = flächenTyp;
                Kurve = kurve;
            }

            public string BasisTyp {
                get;
                private set;
            }

            public int? PlattenabstandTyp {
                get;
                private set;
            }

            public int? FlächenTyp {
                get;
                private set;
            }

            public DichtigkeitsdatenKurve Kurve {
                get;
                set;
            }
        }

        /// <summary>
        /// Missing or empty attribute text becomes null, meaning the optional key is absent. Any
        /// other text must be an invariant integer, or int.Parse throws.
        /// </summary>
        public static int? HoleInt32(string wert) {
            return string.IsNullOrEmpty(wert) ? ((int?)null) : int.Parse(wert, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Invariant culture means the XML always uses a dot as the decimal separator, as in
        /// "1.25", whatever the machine's locale.
        /// </summary>
        public static double HoleDouble(string wert) {
            if (string.IsNullOrEmpty(wert)) {
                throw new NotSupportedException();
            }
            return double.Parse(wert, CultureInfo.InvariantCulture);
        }
    }
}
