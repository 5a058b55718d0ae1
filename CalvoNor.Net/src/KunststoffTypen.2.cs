/*
 * Holds the fixed catalogue of plastic plate types, each a pair of display spacing and display
 * edge length, and turns those display values into calculation values through two lookup tables.
 * The static constructor fills the list once. Each KunststoffTyp computes its calculation values
 * in its own constructor by calling the static lookups; these read no shared state, so they can
 * run while the list is still being built. The query members derive distinct, sorted spacings and
 * edges from the list, optionally filtered by the other dimension, and IstKunststoffTyp checks a
 * seven-character type key against those sets.
 */
using System;
using System.Collections.Generic;

namespace CalvoNor.Net
{
    /// <summary>
    /// One catalogue entry. The calculation values are derived from the display values once, in the
    /// constructor. Changing a display value later through its public setter does not update the
    /// calculation values.
    /// </summary>
    internal sealed class KunststoffTyp
    {
        public int PlattenabstandInAnzeige
        {
            get;
            set;
        }

        public int KantenlängeInAnzeige
        {
            get;
            set;
        }

        public double PlattenAbstandInBerechnung
        {
            get;
            set;
        }

        public double KantenlängeInBerechnung
        {
            get;
            set;
        }

        public KunststoffTyp(int plattenAbstand, int kantenlänge)
        {
            this.PlattenabstandInAnzeige = plattenAbstand;
            this.KantenlängeInAnzeige = kantenlänge;
            ErmittleBerechnungsKonstanten();
        }

        /// <summary>
        /// Throws NotSupportedException for a spacing or edge missing from the lookup tables, so
        /// construction fails for such values; e.g. (80, 16) yields 10 and 1630.
        /// </summary>
        private void ErmittleBerechnungsKonstanten()
        {
            this.PlattenAbstandInBerechnung = Kunststofftypen.HoleAbstandFürBerechnung(PlattenabstandInAnzeige);
            this.KantenlängeInBerechnung = Kunststofftypen.HoleKantenlängeFürBerechnung(KantenlängeInAnzeige);
        }
    }

    internal static class Kunststofftypen
    {
        /// <summary>
        /// Filled once by the static constructor; no shown member adds or removes entries after
        /// that, and Typen hands out this list itself as IEnumerable.
        /// </summary>
        private static readonly List<KunststoffTyp> m_KunststoffTypen;

        /// <summary>
        /// Twenty entries. Their order shows through Typen, but every query below sorts its result.
        /// </summary>
        static Kunststofftypen()
        {
            m_KunststoffTypen = new List<KunststoffTyp>();
            m_KunststoffTypen.Add(new KunststoffTyp(80, 16));
            m_KunststoffTypen.Add(new KunststoffTyp(80, 10));
            m_KunststoffTypen.Add(new KunststoffTyp(80, 20));
            m_KunststoffTypen.Add(new KunststoffTyp(80, 30));
            m_KunststoffTypen.Add(new KunststoffTyp(60, 10));
            m_KunststoffTypen.Add(new KunststoffTyp(60, 20));
            m_KunststoffTypen.Add(new KunststoffTyp(60, 30));
            m_KunststoffTypen.Add(new KunststoffTyp(60, 12));
            m_KunststoffTypen.Add(new KunststoffTyp(60, 24));
            m_KunststoffTypen.Add(new KunststoffTyp(60, 16));
            m_KunststoffTypen.Add(new KunststoffTyp(40, 6));
            m_KunststoffTypen.Add(new KunststoffTyp(40, 10));
            m_KunststoffTypen.Add(new KunststoffTyp(40, 20));
            m_KunststoffTypen.Add(new KunststoffTyp(40, 30));
            m_KunststoffTypen.Add(new KunststoffTyp(40, 16));
            m_KunststoffTypen.Add(new KunststoffTyp(40, 12));
            m_KunststoffTypen.Add(new KunststoffTyp(12, 6));
            m_KunststoffTypen.Add(new KunststoffTyp(12, 10));
            m_KunststoffTypen.Add(new KunststoffTyp(12, 20));
            m_KunststoffTypen.Add(new KunststoffTyp(12, 30));
        }

        public static IEnumerable<KunststoffTyp> Typen
        {
            get
            {
                return m_KunststoffTypen;
            }
        }

        /// <summary>
        /// Builds a new list on each call, adding each distinct edge once and sorting ascending;
        /// with the current entries that gives 6, 10, 12, 16, 20, 24, 30.
        /// </summary>
        public static IEnumerable<int> AlleKanten
        {
            get
            {
                List<int> kanten = new List<int>();
                foreach (KunststoffTyp typ in Typen)
                {
                    int kante = typ.KantenlängeInAnzeige;
                    if (!kanten.Contains(kante))
                    {
                        kanten.Add(kante);
                    }
                }

                kanten.Sort();
                return kanten;
            }
        }

        /// <summary>
        /// Same distinct collection for spacings, but ordered by SortiereAbstände, which gives 40,
        /// 60, 80, 12.
        /// </summary>
        public static IEnumerable<int> AlleAbstände
        {
            get
            {
                List<int> abstände = new List<int>();
                foreach (KunststoffTyp typ in Typen)
                {
                    int abstand = typ.PlattenabstandInAnzeige;
                    if (!abstände.Contains(abstand))
                    {
                        abstände.Add(abstand);
                    }
                }

                SortiereAbstände(abstände);
                return abstände;
            }
        }

        /// <summary>
        /// Keeps spacings only from entries whose edge equals kante; e.g. kante 16 yields 40, 60,
        /// 80 and kante 24 yields only 60. An edge found in no entry yields an empty list, not an
        /// exception.
        /// </summary>
        public static IEnumerable<int> HoleAbständeFürKante(int kante)
        {
            List<int> abstände = new List<int>();
            foreach (KunststoffTyp typ in Typen)
            {
                int abstand = typ.PlattenabstandInAnzeige;
                if (!abstände.Contains(abstand) && kante == typ.KantenlängeInAnzeige)
                {
                    abstände.Add(abstand);
                }
            }

            SortiereAbstände(abstände);
            return abstände;
        }

        /// <summary>
        /// Sorts ascending, then moves 12, if present, to the end: {12, 80, 40} becomes {12, 40,
        /// 80} and then {40, 80, 12}. Remove drops only the first 12, which is enough because every
        /// caller passes distinct values.
        /// </summary>
        private static void SortiereAbstände(List<int> abstände)
        {
            abstände.Sort();
            if (abstände.Contains(12))
            {
                abstände.Remove(12);
                abstände.Add(12);
            }
        }

        /// <summary>
        /// Mirror of HoleAbständeFürKante, filtering edges by spacing; e.g. abstand 12 yields 6,
        /// 10, 20, 30, and an unknown spacing yields an empty list.
        /// </summary>
        public static IEnumerable<int> HoleKantenFürAbstand(int abstand)
        {
            List<int> kanten = new List<int>();
            foreach (KunststoffTyp typ in Typen)
            {
                int kante = typ.KantenlängeInAnzeige;
                if (!kanten.Contains(kante) && abstand == typ.PlattenabstandInAnzeige)
                {
                    kanten.Add(kante);
                }
            }

            kanten.Sort();
            return kanten;
        }

        /// <summary>
        /// Maps a display spacing to its calculation value. Any spacing outside the four cases
        /// throws, so the initial 0 is never returned.
        /// </summary>
        public static double HoleAbstandFürBerechnung(int plattenAbstand)
        {
            double abstand = 0;
            switch (plattenAbstand)
            {
                case 80:
                    abstand = 10;
                    break;
                case 60:
                    abstand = 8;
                    break;
                case 40:
                    abstand = 6;
                    break;
                case 12:
                    abstand = 14;
                    break;
                default:
                    throw new NotSupportedException("Plattenabstand wird nicht unterstützt für Kunststoff");
            }

            return abstand;
        }

        /// <summary>
        /// Same pattern for edges: seven supported values, and anything else throws
        /// NotSupportedException instead of returning 0.
        /// </summary>
        public static double HoleKantenlängeFürBerechnung(int kantenlänge)
        {
            double kantenLänge = 0;
            switch (kantenlänge)
            {
                case 6:
                    kantenLänge = 630;
                    break;
                case 10:
                    kantenLänge = 930;
                    break;
                case 12:
                    kantenLänge = 1230;
                    break;
                case 16:
                    kantenLänge = 1630;
                    break;
                case 20:
                    kantenLänge = 1860;
                    break;
                case 24:
                    kantenLänge = 2460;
                    break;
                case 30:
                    kantenLänge = 2790;
                    break;
                default:
                    throw new NotSupportedException("Kantenlänge wird nicht unterstützt für Kunststoff");
            }

            return kantenLänge;
        }

        /// <summary>
        /// Gives fixed outer dimensions per edge through the out parameters. Each case returns
        /// directly and unknown edges throw, so the out values are assigned on every normal exit.
        /// </summary>
        public static void HoleAbmessungen(int kantenlänge, bool mitBypassKlappen,
                                       out double höhe, out double länge, out double diagonale)
        {
            switch (kantenlänge)
            {
                case 6:
                    höhe = 655;
                    länge = 655;
                    diagonale = 927;
                    return;
                case 10:
                    höhe = 955;
                    länge = 955;
                    diagonale = 1351;
                    return;
                case 12:
                    höhe = 1255;
                    länge = 1310;
                    diagonale = 1815;
                    return;
                case 16:
                    höhe = 1655;
                    länge = 1710;
                    diagonale = 2380;
                    return;
                case 20:
                    höhe = 1910;
                    länge = 1910;
                    diagonale = 2702;
                    return;
                case 24:
                    höhe = 2510;
                    länge = 2620;
                    diagonale = 3629;
                    return;
                case 30:
                    höhe = 2865;
                    länge = 2865;
                    diagonale = 4052;
                    return;
                default:
                    throw new NotSupportedException("Unbekannte Kantenlänge");
            }
        }

        /// <summary>
        /// Accepts a key only if it has exactly seven characters, characters 0–1 and 2–3 parse to
        /// the same spacing, characters 5–6 parse to an edge, and both values occur in the
        /// catalogue; character 4 is not read. Spacing and edge are checked against separate sets.
        /// A key therefore passes whenever each value occurs in some entry, even without an entry
        /// that pairs them, e.g. spacing 12 with edge 24.
        /// </summary>
        internal static bool IstKunststoffTyp(string typenSchlüssel)
        {
            if ((String.IsNullOrEmpty(typenSchlüssel)))
            {
                return false;
            }

            if (typenSchlüssel.Length != 7)
            {
                return false;
            }

            // A seven-character key that is not numeric is not a plastic type and returns false.
            int plattenAbstand1;
            int plattenAbstand2;
            int kantenlänge;
            if (!Int32.TryParse(typenSchlüssel.Substring(0, 2), out plattenAbstand1)
                || !Int32.TryParse(typenSchlüssel.Substring(2, 2), out plattenAbstand2)
                || !Int32.TryParse(typenSchlüssel.Substring(5, 2), out kantenlänge))
            {
                return false;
            }

            // The spacing is written twice in the key, and differing halves reject it.
            if (plattenAbstand1 != plattenAbstand2)
            {
                return false;
            }

            // Each property call rebuilds its list from the catalogue; copying into List gives
            // Contains for the checks below.
            List<int> möglicheAbstände = new List<int>(Kunststofftypen.AlleAbstände);
            List<int> möglicheKanten = new List<int>(Kunststofftypen.AlleKanten);

            if (!möglicheAbstände.Contains(plattenAbstand1))
            {
                return false;
            }

            if (!möglicheKanten.Contains(kantenlänge))
            {
                return false;
            }

            return true;
        }
    }
}
