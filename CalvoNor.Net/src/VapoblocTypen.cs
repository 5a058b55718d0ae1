/*
 * Lists the edge and spacing codes offered for Vapobloc blocks and turns them into millimetre
 * values for calculation and dimensions. Edge lists are empty unless the block material is
 * PolymerAlu. Combi edges are offered only for Einbautyp housings and are calculated as half
 * edges: 20 and 24, plus 30 only when AllgemeineParameter.IstEvbetoBenutzer returns true. Spacing
 * codes map to millimetres through one switch, and HoleAbstandTyp inverts that map. Dimensions
 * combine the full edge length with a housing surcharge that depends on the edge and on whether it
 * is a combi edge.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace CalvoNor.Net
{
    internal static class VapoblocTypen
    {
        public static IEnumerable<int> HoleAlleKanten(PlattentauscherTypen.Blockmaterial blockMaterial, PlattentauscherTypen.Gehäusetyp gehäusetyp)
        {
            if (blockMaterial != PlattentauscherTypen.Blockmaterial.PolymerAlu)
            {
                return new List<int>();
            }
            List<int> list = new List<int>(new int[]
			{
				5,
				6,
				8,
				10,
				12,
				16
			});
            if (gehäusetyp == PlattentauscherTypen.Gehäusetyp.Einbautyp)
            {
                list.AddRange(VapoblocTypen.HoleAlleKombiKanten());
            }
            return list;
        }
        /// <summary>
        /// Whether 30 counts as a combi edge depends on IstEvbetoBenutzer at each call.
        /// IstKombiKante(30) and every calculation built on it can therefore change with that
        /// setting.
        /// </summary>
        public static IEnumerable<int> HoleAlleKombiKanten()
        {
            List<int> list = new List<int>(new int[]
			{
				20,
				24
			});
            if (AllgemeineParameter.IstEvbetoBenutzer())
            {
                list.Add(30);
            }
            return list;
        }
        public static bool IstKombiKante(int kante)
        {
            return VapoblocTypen.HoleAlleKombiKanten().Contains(kante);
        }
        public static IEnumerable<int> AlleAbstände
        {
            get
            {
                List<int> list = new List<int>(new int[]
				{
					5,
					10,
					15,
					20,
					30,
					40
				});
                return list;
            }
        }
        /// <summary>
        /// Returns every spacing whatever the edge. HoleKantenFürAbstand likewise ignores abstand
        /// and returns the full edge list for the material and housing.
        /// </summary>
        public static IEnumerable<int> HoleAbständeFürKante(int kante)
        {
            return VapoblocTypen.AlleAbstände;
        }
        public static IEnumerable<int> HoleKantenFürAbstand(PlattentauscherTypen.Blockmaterial blockMaterial, PlattentauscherTypen.Gehäusetyp gehäuseTyp, int abstand)
        {
            if (blockMaterial != PlattentauscherTypen.Blockmaterial.PolymerAlu)
            {
                return new List<int>();
            }
            return VapoblocTypen.HoleAlleKanten(blockMaterial, gehäuseTyp);
        }
        public static double HoleAbstandInMillimeterFürBerechnung(int plattenAbstand)
        {
            double result = 0.0;
            switch (plattenAbstand)
            {
                case 5:
                    result = 2.0;
                    break;
                case 10:
                    result = 2.5;
                    break;
                case 15:
                    result = 3.0;
                    break;
                case 20:
                    result = 3.5;
                    break;
                case 30:
                    result = 4.5;
                    break;
                case 40:
                    result = 5.5;
                    break;
                default:
                    throw new NotSupportedException("Plattenabstand wird nicht unterstützt für Vapobloc");
            }
            return result;
        }
        /// <summary>
        /// Compares with exact double equality, which matches because the switch returns the same
        /// literals each time: 3.5 gives 20. A value the switch never produces throws.
        /// </summary>
        public static int HoleAbstandTyp(double abstandInMillimeter)
        {
            foreach (int current in VapoblocTypen.AlleAbstände)
            {
                if (VapoblocTypen.HoleAbstandInMillimeterFürBerechnung(current) == abstandInMillimeter)
                {
                    return current;
                }
            }
            throw new NotSupportedException("Abstandtyp nicht gefunden");
        }
        public static int HoleKantenlängeTypFürBerechnung(int kantenlänge)
        {
            if (VapoblocTypen.IstKombiKante(kantenlänge))
            {
                kantenlänge = VapoblocTypen.HoleTeilKantentypFürKombi(kantenlänge);
            }
            return kantenlänge;
        }
        /// <summary>
        /// Combi edges are halved for calculation unless fürAbmessung is set. Edge 24 gives 1200
        /// here but 2400 for dimensions, and edge 30 gives 1500 (via 16) or 3000. Edges 8, 16 and
        /// 32 use fixed lengths instead of edge × 100.
        /// </summary>
        public static double HoleKantenlängeFürBerechnung(int kantenlänge, bool fürAbmessung = false)
        {
            if (!fürAbmessung && VapoblocTypen.IstKombiKante(kantenlänge))
            {
                kantenlänge = VapoblocTypen.HoleTeilKantentypFürKombi(kantenlänge);
            }
            if (kantenlänge == 8)
            {
                return 750.0;
            }
            if (kantenlänge == 16)
            {
                return 1500.0;
            }
            if (kantenlänge == 32)
            {
                return 3000.0;
            }
            return kantenlänge * 100;
        }
        /// <summary>
        /// 30 splits into 16 rather than 15. Any other value is halved with integer division, so 20
        /// gives 10 and 24 gives 12. This method does not check that the edge is a combi edge.
        /// </summary>
        public static int HoleTeilKantentypFürKombi(int kantenTyp)
        {
            if (kantenTyp == 30)
            {
                return 16;
            }
            return kantenTyp / 2;
        }
        /// <summary>
        /// With surcharge g, edges below 10 get g and larger edges 2g. Combi edges use their half
        /// edge and then double the result, so edge 24 (half 12) gets 4g.
        /// </summary>
        private static double HoleAufschlag(int kantenlänge, int gehäuseAufschlag)
        {
            bool istKombiKante = VapoblocTypen.IstKombiKante(kantenlänge);
            if (istKombiKante)
            {
                kantenlänge = VapoblocTypen.HoleTeilKantentypFürKombi(kantenlänge);
            }
            double aufschlag = (kantenlänge < 10) ? gehäuseAufschlag : (2 * gehäuseAufschlag);
            if (istKombiKante)
            {
                aufschlag *= 2.0;
            }
            return aufschlag;
        }
        /// <summary>
        /// Adds the surcharge to the unhalved edge length. Edge 8 gives 750 + g, and combi edge 24
        /// gives 2400 + 4g. Here g comes from GehäuseKantenlängenAufschlag for the given housing
        /// material, which may be null.
        /// </summary>
        public static double HoleKantenlängeInMillimeter(int kantenlänge, PlattentauscherTypen.Gehäusematerial? gehäusematerial = null)
        {
            int gehäuseAufschlag = PlattentauscherBerechnungen.GehäuseKantenlängenAufschlag(gehäusematerial);
            double kantenlängeFürAbmessung = VapoblocTypen.HoleKantenlängeFürBerechnung(kantenlänge, true);
            double aufschlag = VapoblocTypen.HoleAufschlag(kantenlänge, gehäuseAufschlag);
            return kantenlängeFürAbmessung + aufschlag;
        }
        /// <summary>
        /// The block is square, and unlike the plastic HoleAbmessungen the diagonal is not rounded.
        /// </summary>
        public static void HoleAbmessungen(int kantenlänge, PlattentauscherTypen.Gehäusematerial gehäusematerial, out double höhe, out double länge, out double diagonale)
        {
            double kantenlängeInMillimeter = VapoblocTypen.HoleKantenlängeInMillimeter(kantenlänge, gehäusematerial);
            höhe = kantenlängeInMillimeter;
            länge = kantenlängeInMillimeter;
            diagonale = Math.Sqrt(höhe * höhe + länge * länge);
        }
    }
}
