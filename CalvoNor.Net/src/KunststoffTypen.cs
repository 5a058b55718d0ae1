/*
 * Catalogues the supported plastic block types as pairs of a displayed plate spacing and a
 * displayed edge length, and turns those display codes into the numbers the calculation uses. The
 * static constructor fills one shared list with twenty pairs. Each KunststoffTyp derives its
 * calculation values from the static lookup switches when it is built, so an unsupported code
 * throws at that point. The listing members scan the shared list to offer distinct edges, distinct
 * spacings, the spacings that go with one edge, or the edges that go with one spacing.
 * HoleAbmessungen gives the block dimensions per edge, and IstKunststoffTyp checks a
 * seven-character key against the listed values.
 */
using System;
using System.Collections.Generic;
namespace CalvoNor.Net
{
    /// <summary>
    /// Pairs the display codes with values derived once at construction. Setting the display
    /// properties later does not recompute the calculation properties.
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
            this.ErmittleBerechnungsKonstanten();
        }
        /// <summary>
        /// Both lookups throw NotSupportedException for codes outside their switch tables, so the
        /// constructor throws too. For example, spacing 80 and edge 16 give 10.0 and 1630.0.
        /// </summary>
        private void ErmittleBerechnungsKonstanten()
        {
            this.PlattenAbstandInBerechnung = Kunststofftypen.HoleAbstandFürBerechnung(this.PlattenabstandInAnzeige);
            this.KantenlängeInBerechnung = Kunststofftypen.HoleKantenlängeFürBerechnung(this.KantenlängeInAnzeige);
        }
    }
    internal static class Kunststofftypen
    {
        /// <summary>
        /// Used by every listing member below and filled only in the static constructor. Typen
        /// returns this list object itself.
        /// </summary>
        private static readonly List<KunststoffTyp> m_KunststoffTypen;
        public static IEnumerable<KunststoffTyp> Typen
        {
            get
            {
                return Kunststofftypen.m_KunststoffTypen;
            }
        }
        public static IEnumerable<int> AlleKanten
        {
            get
            {
                // Collects each edge once, in list order, and then sorts ascending. With the table
                // below this yields 6, 10, 12, 16, 20, 24, 30.
                List<int> list = new List<int>();
                foreach (KunststoffTyp current in Kunststofftypen.Typen)
                {
                    int kantenlängeInAnzeige = current.KantenlängeInAnzeige;
                    if (!list.Contains(kantenlängeInAnzeige))
                    {
                        list.Add(kantenlängeInAnzeige);
                    }
                }
                list.Sort();
                return list;
            }
        }
        public static IEnumerable<int> AlleAbstände
        {
            get
            {
                List<int> list = new List<int>();
                foreach (KunststoffTyp current in Kunststofftypen.Typen)
                {
                    int plattenabstandInAnzeige = current.PlattenabstandInAnzeige;
                    if (!list.Contains(plattenabstandInAnzeige))
                    {
                        list.Add(plattenabstandInAnzeige);
                    }
                }
                // The distinct spacings 80, 60, 40, 12 come back as 40, 60, 80, 12 after
                // SortiereAbstände.
                Kunststofftypen.SortiereAbstände(list);
                return list;
            }
        }
        /// <summary>
        /// Each constructor call below runs the calculation lookups. Every spacing and edge here
        /// must therefore be one the switch tables accept, or type initialization fails.
        /// </summary>
        static Kunststofftypen()
        {
            Kunststofftypen.m_KunststoffTypen = new List<KunststoffTyp>();
            Kunststofftypen.m_KunststoffTypen.Add(new KunststoffTyp(80, 16));
            Kunststofftypen.m_KunststoffTypen.Add(new KunststoffTyp(80, 10));
            Kunststofftypen.m_KunststoffTypen.Add(new KunststoffTyp(80, 20));
            Kunststofftypen.m_KunststoffTypen.Add(new KunststoffTyp(80, 30));
            Kunststofftypen.m_KunststoffTypen.Add(new KunststoffTyp(60, 10));
            Kunststofftypen.m_KunststoffTypen.Add(new KunststoffTyp(60, 20));
            Kunststofftypen.m_KunststoffTypen.Add(new KunststoffTyp(60, 30));
            Kunststofftypen.m_KunststoffTypen.Add(new KunststoffTyp(60, 12));
            Kunststofftypen.m_KunststoffTypen.Add(new KunststoffTyp(60, 24));
            Kunststofftypen.m_KunststoffTypen.Add(new KunststoffTyp(60, 16));
            Kunststofftypen.m_KunststoffTypen.Add(new KunststoffTyp(40, 6));
            Kunststofftypen.m_KunststoffTypen.Add(new KunststoffTyp(40, 10));
            Kunststofftypen.m_KunststoffTypen.Add(new KunststoffTyp(40, 20));
            Kunststofftypen.m_KunststoffTypen.Add(new KunststoffTyp(40, 30));
            Kunststofftypen.m_KunststoffTypen.Add(new KunststoffTyp(40, 16));
            Kunststofftypen.m_KunststoffTypen.Add(new KunststoffTyp(40, 12));
            Kunststofftypen.m_KunststoffTypen.Add(new KunststoffTyp(12, 6));
            Kunststofftypen.m_KunststoffTypen.Add(new KunststoffTyp(12, 10));
            Kunststofftypen.m_KunststoffTypen.Add(new KunststoffTyp(12, 20));
            Kunststofftypen.m_KunststoffTypen.Add(new KunststoffTyp(12, 30));
        }
        /// <summary>
        /// Keeps only the spacings of entries whose displayed edge equals kante, each once. For
        /// edge 10 that is 80, 60, 40, 12, sorted to 40, 60, 80, 12. An edge not in the table gives
        /// an empty list.
        /// </summary>
        public static IEnumerable<int> HoleAbständeFürKante(int kante)
        {
            List<int> list = new List<int>();
            foreach (KunststoffTyp current in Kunststofftypen.Typen)
            {
                int plattenabstandInAnzeige = current.PlattenabstandInAnzeige;
                if (!list.Contains(plattenabstandInAnzeige) && kante == current.KantenlängeInAnzeige)
                {
                    list.Add(plattenabstandInAnzeige);
                }
            }
            Kunststofftypen.SortiereAbstände(list);
            return list;
        }
        /// <summary>
        /// Sorts ascending and then moves spacing 12 to the end, so it follows the larger spacings.
        /// Callers pass lists that hold each value once, so one Remove is enough.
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
        /// Works like HoleAbständeFürKante but with a plain ascending sort. Spacing 12 gives 6, 10,
        /// 20, 30, and spacing 80 gives 10, 16, 20, 30.
        /// </summary>
        public static IEnumerable<int> HoleKantenFürAbstand(int abstand)
        {
            List<int> list = new List<int>();
            foreach (KunststoffTyp current in Kunststofftypen.Typen)
            {
                int kantenlängeInAnzeige = current.KantenlängeInAnzeige;
                if (!list.Contains(kantenlängeInAnzeige) && abstand == current.PlattenabstandInAnzeige)
                {
                    list.Add(kantenlängeInAnzeige);
                }
            }
            list.Sort();
            return list;
        }
        /// <summary>
        /// Maps a displayed spacing code to its calculation value. The result does not grow with
        /// the code: 12 maps to 14.0, while 80 maps to 10.0. Any other code throws.
        /// </summary>
        public static double HoleAbstandFürBerechnung(int plattenAbstand)
        {
            double result = 0.0;
            switch (plattenAbstand)
            {
                case 80:
                    result = 10.0;
                    break;
                case 60:
                    result = 8.0;
                    break;
                case 40:
                    result = 6.0;
                    break;
                case 12:
                    result = 14.0;
                    break;
                default:
                    throw new NotSupportedException("Plattenabstand wird nicht unterstützt für Kunststoff");
            }
            return result;
        }
        /// <summary>
        /// Maps a displayed edge code to the edge length used in calculation. Codes other than the
        /// seven listed throw.
        /// </summary>
        public static double HoleKantenlängeFürBerechnung(int kantenlänge)
        {
            double result = 0.0;
            switch (kantenlänge)
            {
                case 6:
                    result = 630.0;
                    break;
                case 10:
                    result = 930.0;
                    break;
                case 12:
                    result = 1230.0;
                    break;
                case 16:
                    result = 1630.0;
                    break;
                case 20:
                    result = 1860.0;
                    break;
                case 24:
                    result = 2460.0;
                    break;
                case 30:
                    result = 2790.0;
                    break;
                default:
                    throw new NotSupportedException("Kantenlänge wird nicht unterstützt für Kunststoff");
            }
            return result;
        }
        /// <summary>
        /// Height and length come from a per-edge table and differ only for edges 12, 16 and 24.
        /// The diagonal is rounded up: edge 6 gives sqrt(655² + 655²) ≈ 926.3, returned as 927.
        /// Edge 12 gives about 1810.7, returned as 1811. Unknown edges throw.
        /// </summary>
        public static void HoleAbmessungen(int kantenlänge, out double höhe, out double länge, out double diagonale)
        {
            switch (kantenlänge)
            {
                case 6:
                    höhe = 655.0;
                    länge = 655.0;
                    break;
                case 10:
                    höhe = 955.0;
                    länge = 955.0;
                    break;
                case 12:
                    höhe = 1250.0;
                    länge = 1310.0;
                    break;
                case 16:
                    höhe = 1650.0;
                    länge = 1710.0;
                    break;
                case 20:
                    höhe = 1910.0;
                    länge = 1910.0;
                    break;
                case 24:
                    höhe = 2500.0;
                    länge = 2620.0;
                    break;
                case 30:
                    höhe = 2865.0;
                    länge = 2865.0;
                    break;
                default:
                    throw new NotSupportedException("Unbekannte Kantenlänge");
            }
            diagonale = Math.Ceiling(Math.Sqrt(höhe * höhe + länge * länge));
        }
        /// <summary>
        /// A key has exactly 7 characters. Characters 0–1 and 2–3 hold two spacings that must be
        /// equal, and 5–6 hold the edge. Character 4 is not checked. Non-digits in those positions
        /// return false.
        /// </summary>
        internal static bool IstKunststoffTyp(string typenSchlüssel)
        {
            // Null, empty, or any length other than seven returns false before any Substring call,
            // so the fixed offsets below stay inside the string.
            if (string.IsNullOrEmpty(typenSchlüssel) || 7 != typenSchlüssel.Length)
            {
                return false;
            }
            int abstand, zweiterAbstand, kante;
            if (!int.TryParse(typenSchlüssel.Substring(0, 2), out abstand)
                || !int.TryParse(typenSchlüssel.Substring(2, 2), out zweiterAbstand)
                || !int.TryParse(typenSchlüssel.Substring(5, 2), out kante)
                || abstand != zweiterAbstand)
            {
                return false;
            }
            // Spacing and edge are checked separately against all listed values, not as a listed
            // pair. Key 4040x24 returns true even though no entry pairs 40 with 24.
            List<int> abstände = new List<int>(Kunststofftypen.AlleAbstände);
            List<int> kanten = new List<int>(Kunststofftypen.AlleKanten);
            return abstände.Contains(abstand) && kanten.Contains(kante);
        }
    }
}
