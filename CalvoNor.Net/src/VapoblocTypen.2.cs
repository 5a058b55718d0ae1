/*
 * Describes the spacing and edge options for Vapobloc blocks and converts them to calculation
 * values and outer dimensions. Edges exist only for the PolymerAlu material, while the same six
 * spacings are offered for every edge. HoleAbstandInMillimeterFürBerechnung and HoleAbstandTyp
 * translate between a spacing type and its millimetre value in both directions.
 */
using System;
using System.Collections.Generic;

namespace CalvoNor.Net
{
    internal static class VapoblocTypen
    {
        /// <summary>
        /// Any material other than PolymerAlu yields an empty list; each call builds a new list.
        /// </summary>
        public static IEnumerable<int> HoleAlleKanten(PlattentauscherTypen.Blockmaterial blockMaterial)
        {
            if (blockMaterial != PlattentauscherTypen.Blockmaterial.PolymerAlu)
            {
                return new List<int>();
            }
            List<int> kanten = new List<int>(new int[] { 5, 6, 8, 10, 12, 16 });
            return kanten;
        }

        public static IEnumerable<int> AlleAbstände
        {
            get
            {
                List<int> abstände = new List<int>(new int[] { 5, 10, 15, 20, 30, 40 });
                return abstände;
            }
        }

        /// <summary>
        /// Every edge offers the same six spacings, whatever kante is.
        /// </summary>
        public static IEnumerable<int> HoleAbständeFürKante(int kante)
        {
            return AlleAbstände;
        }

        /// <summary>
        /// Only the material decides the result; abstand does not narrow it.
        /// </summary>
        public static IEnumerable<int> HoleKantenFürAbstand(PlattentauscherTypen.Blockmaterial blockMaterial, int abstand)
        {
            if (blockMaterial != PlattentauscherTypen.Blockmaterial.PolymerAlu)
            {
                return new List<int>();
            }
            return HoleAlleKanten(blockMaterial);
        }

        public static double HoleAbstandInMillimeterFürBerechnung(int plattenAbstand)
        {
            double abstand = 0;
            switch (plattenAbstand)
            {
                case 5:
                    abstand = 2;
                    break;
                case 10:
                    abstand = 2.5;
                    break;
                case 15:
                    abstand = 3;
                    break;
                case 20:
                    abstand = 3.5;
                    break;
                case 30:
                    abstand = 4.5;
                    break;
                case 40:
                    abstand = 5.5;
                    break;
                default:
                    throw new NotSupportedException("Plattenabstand wird nicht unterstützt für Vapobloc");
            }

            return abstand;
        }

        /// <summary>
        /// Reverse lookup by exact double comparison over the six spacings: 3.5 returns 20, while a
        /// value missing from the table, such as 3.2, throws.
        /// </summary>
        public static int HoleAbstandTyp(double abstandInMillimeter)
        {
            foreach (int abstand in AlleAbstände)
            {
                if (HoleAbstandInMillimeterFürBerechnung(abstand) == abstandInMillimeter)
                {
                    return abstand;
                }
            }

            throw new NotSupportedException("Abstandtyp nicht gefunden");
        }

        /// <summary>
        /// Edges 8 and 16 have fixed values. Any other edge, listed or not, is multiplied by 100,
        /// e.g. 12 gives 1200.
        /// </summary>
        public static double HoleKantenlängeFürBerechnung(int kantenlänge)
        {
            if (kantenlänge == 8)
            {
                return 750;
            }
            else if (kantenlänge == 16)
            {
                return 1500;
            }

            return kantenlänge * 100;
        }

        /// <summary>
        /// Edges below 10 add 5 and others add 10. Height and length are equal, so the diagonal is
        /// that value times √2: edge 8 gives 755 each with a diagonal of about 1067.7, and edge 12
        /// gives 1210 each with about 1711.2.
        /// </summary>
        public static void HoleAbmessungen(int kantenlänge, bool mitBypassKlappen,
                                           out double höhe, out double länge, out double diagonale)
        {
	        double kantenLänge = HoleKantenlängeFürBerechnung(kantenlänge);
            double erhöhung = kantenlänge < 10 ? 5 : 10;
            höhe = kantenLänge + erhöhung;
            länge = kantenLänge + erhöhung;
            diagonale = Math.Sqrt(höhe * höhe + länge * länge);
        }
    }
}
