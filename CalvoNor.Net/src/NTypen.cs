/*
 * Supplies letter-named size values for a block from its type string, block material, series and
 * options. The edge code is read from characters 5–6 of the tauscher argument's cTyp. M, E, A1 and
 * A2 follow from that edge by formula or by fixed per-edge tables. N is looked up in a shared
 * table of NKonstante rows that the static constructor fills by edge, series and material. F, O
 * and P are sums built on M and N, so they throw whenever the N lookup finds no row. Plastic
 * blocks use their own fixed A1/A2 table, and Vapobloc blocks get special A1/A2 values for edges 8
 * and 16.
 */
using System;
using System.Collections.Generic;
namespace CalvoNor.Net
{
    internal static class NTypen
    {
        /// <summary>
        /// One row of the N table, not changeable after construction. HoleN returns the NWert of
        /// the first row whose edge, series and material all match.
        /// </summary>
        internal sealed class NKonstante
        {
            public int Kantenlänge
            {
                get;
                private set;
            }
            public PlattentauscherTypen.Baureihe Baureihe
            {
                get;
                private set;
            }
            public PlattentauscherTypen.Blockmaterial Blockmaterial
            {
                get;
                private set;
            }
            public double NWert
            {
                get;
                private set;
            }
            public NKonstante(int kantenlänge, PlattentauscherTypen.Baureihe baureihe, PlattentauscherTypen.Blockmaterial blockMaterial, double nWert)
            {
                this.Kantenlänge = kantenlänge;
                this.Baureihe = baureihe;
                this.Blockmaterial = blockMaterial;
                this.NWert = nWert;
            }
        }
        private static List<NTypen.NKonstante> m_NKonstanten;
        /// <summary>
        /// cTyp must have at least seven characters with digits at positions 5 and 6, or Substring
        /// or int.Parse throws. For example, a cTyp of 4040x16 gives 16.
        /// </summary>
        public static int HoleKL(HE tauscher)
        {
            return int.Parse(tauscher.cTyp.Substring(5, 2));
        }
        public static double HoleM(HE tauscher)
        {
            int kantenlänge = NTypen.HoleKL(tauscher);
            return NTypen.HoleM(kantenlänge);
        }
        /// <summary>
        /// Edges below 16 give 30.0 and all others give 40.0, so 14 gives 30.0 and 16 gives 40.0.
        /// </summary>
        public static double HoleM(int kantenlänge)
        {
            return (kantenlänge < 16) ? 30.0 : 40.0;
        }
        public static double HoleE(HE tauscher)
        {
            return NTypen.HoleE(tauscher.Blockmaterial, NTypen.HoleKL(tauscher));
        }
        /// <summary>
        /// Plastic blocks give 50.0 whatever the edge. Other materials fall back to M for the edge.
        /// </summary>
        public static double HoleE(PlattentauscherTypen.Blockmaterial blockmaterial, int nKl)
        {
            double result;
            if (PlattentauscherTypen.IstKunststoffBlock(blockmaterial))
            {
                result = 50.0;
            }
            else result = NTypen.HoleM(nKl);
            return result;
        }
        public static double HoleN(HE tauscher)
        {
            int kantenlänge = NTypen.HoleKL(tauscher);
            PlattentauscherTypen.Baureihe baureihe = tauscher.Baureihe;
            PlattentauscherTypen.Blockmaterial blockMaterial = tauscher.Blockmaterial;
            // Vapobloc blocks are looked up as CA Edelstahl rows, because the constructor adds
            // rows only for Aluminium, AluminiumHydrophil, AluminiumEpoxy and Edelstahl.
            if (PlattentauscherTypen.IstVapoblocBlock(tauscher.Blockmaterial))
            {
                baureihe = PlattentauscherTypen.Baureihe.CA;
                blockMaterial = PlattentauscherTypen.Blockmaterial.Edelstahl;
            }
            // An AN block whose AbluftAbstandTyp and AussenluftAbstandTyp are both 5 uses the CA
            // row instead. For Aluminium at edge 5 this changes N from 40.0 to 43.0.
            if (baureihe == PlattentauscherTypen.Baureihe.AN && tauscher.AbluftAbstandTyp == 5 && tauscher.AussenluftAbstandTyp == 5)
            {
                baureihe = PlattentauscherTypen.Baureihe.CA;
            }
            // Linear scan in insertion order. A combination with no row, such as edge 11 or a
            // material other than the four added by the constructor, ends in
            // NotSupportedException.
            foreach (NTypen.NKonstante current in NTypen.m_NKonstanten)
            {
                if (current.Baureihe == baureihe && current.Blockmaterial == blockMaterial && current.Kantenlänge == kantenlänge)
                {
                    return current.NWert;
                }
            }
            throw new NotSupportedException();
        }
        public static double HoleF(HE tauscher)
        {
            return NTypen.HoleM(tauscher) + NTypen.HoleN(tauscher);
        }
        public static double HoleB(HE tauscher)
        {
            return tauscher.Width;
        }
        public static double HoleA1(HE tauscher)
        {
            return NTypen.HoleA1(tauscher, NTypen.HoleKL(tauscher));
        }
        /// <summary>
        /// Outside the plastic and special Vapobloc cases, the result is edge × 100 plus 200 above
        /// edge 14, or plus 100 otherwise. Edge 12 gives 1300 and edge 16 gives 1800. Vapobloc
        /// edges 8 and 16 skip the formula and give 850 and 1700.
        /// </summary>
        public static double HoleA1(HE tauscher, int kantenlänge)
        {
            double result;
            if (PlattentauscherTypen.IstKunststoffBlock(tauscher.Blockmaterial))
            {
                double a1;
                double a2;
                NTypen.HoleKunststoffMasse(tauscher, kantenlänge, out a1, out a2);
                result = a1;
            }
            else
            {
                if (PlattentauscherTypen.IstVapoblocBlock(tauscher.Blockmaterial) && (kantenlänge == 8 || kantenlänge == 16))
                {
                    if (kantenlänge == 8)
                    {
                        result = 850.0;
                    }
                    else result = 1700.0;
                }
                else if (kantenlänge > 14)
                {
                    result = kantenlänge * 100 + 200;
                }
                else result = kantenlänge * 100 + 100;
            }
            return result;
        }
        public static double HoleA2(HE tauscher)
        {
            return NTypen.HoleA2(tauscher, NTypen.HoleKL(tauscher));
        }
        /// <summary>
        /// Outside the plastic and special Vapobloc cases, A2 is A1 plus 165 when MitBypass is set,
        /// so edge 12 with bypass gives 1465. The HoleA1 call here reaches its formula branch,
        /// because both earlier cases are already excluded.
        /// </summary>
        public static double HoleA2(HE tauscher, int kantenlänge)
        {
            double result;
            if (PlattentauscherTypen.IstKunststoffBlock(tauscher.Blockmaterial))
            {
                double a1;
                double a2;
                NTypen.HoleKunststoffMasse(tauscher, kantenlänge, out a1, out a2);
                result = a2;
            }
            else
            {
                if (PlattentauscherTypen.IstVapoblocBlock(tauscher.Blockmaterial) && (kantenlänge == 8 || kantenlänge == 16))
                {
                    if (kantenlänge == 8)
                    {
                        result = 850.0;
                    }
                    else result = 1700.0;
                }
                else
                {
                    result = NTypen.HoleA1(tauscher, kantenlänge);
                    if (tauscher.MitBypass)
                    {
                        result += 165.0;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// O and P add the same 165 to N and to F = M + N. With M 30 and N 48, O is 213, F is 78
        /// and P is 243.
        /// </summary>
        public static double HoleO(HE tauscher)
        {
            return NTypen.HoleN(tauscher) + 165.0;
        }
        public static double HoleP(HE tauscher)
        {
            return NTypen.HoleF(tauscher) + 165.0;
        }
        /// <summary>
        /// Plastic blocks allow edges up to 30, other materials up to 24, the largest edge in the N
        /// table.
        /// </summary>
        public static int HoleMaximaleKantenlänge(PlattentauscherTypen.Blockmaterial blockMaterial)
        {
            return PlattentauscherTypen.IstKunststoffBlock(blockMaterial) ? 30 : 24;
        }
        /// <summary>
        /// The list must exist before any AddNKonstante call. Edges 2 to 12 of series CA get one
        /// value each for Aluminium, AluminiumEpoxy and Edelstahl, but no AluminiumHydrophil row.
        /// AN rows for those edges come from the array calls. Edges 14, 16, 18, 20, 21 and 24 get
        /// rows for both series from the two-argument array form.
        /// </summary>
        static NTypen()
        {
            NTypen.m_NKonstanten = new List<NTypen.NKonstante>();
            NTypen.AddNKonstante(2, PlattentauscherTypen.Baureihe.CA, 38.0);
            NTypen.AddNKonstante(3, PlattentauscherTypen.Baureihe.CA, 38.0);
            NTypen.AddNKonstante(4, PlattentauscherTypen.Baureihe.CA, 38.0);
            NTypen.AddNKonstante(5, PlattentauscherTypen.Baureihe.CA, 43.0);
            NTypen.AddNKonstante(6, PlattentauscherTypen.Baureihe.CA, 43.0);
            NTypen.AddNKonstante(7, PlattentauscherTypen.Baureihe.CA, 48.0);
            NTypen.AddNKonstante(8, PlattentauscherTypen.Baureihe.CA, 48.0);
            NTypen.AddNKonstante(9, PlattentauscherTypen.Baureihe.CA, 48.0);
            NTypen.AddNKonstante(10, PlattentauscherTypen.Baureihe.CA, 48.0);
            NTypen.AddNKonstante(12, PlattentauscherTypen.Baureihe.CA, 48.0);
            NTypen.AddNKonstante(new int[]
			{
				2,
				3,
				4
			}, PlattentauscherTypen.Baureihe.AN, new double[]
			{
				35.0,
				35.0
			});
            NTypen.AddNKonstante(new int[]
			{
				5,
				6
			}, PlattentauscherTypen.Baureihe.AN, new double[]
			{
				40.0,
				40.0
			});
            NTypen.AddNKonstante(new int[]
			{
				7,
				8,
				9,
				10,
				12
			}, PlattentauscherTypen.Baureihe.AN, new double[]
			{
				45.0,
				45.0
			});
            NTypen.AddNKonstante(new int[]
			{
				14
			}, new double[]
			{
				45.0,
				42.0,
				43.0
			});
            NTypen.AddNKonstante(new int[]
			{
				16,
				18,
				20
			}, new double[]
			{
				92.0,
				92.0,
				93.0
			});
            NTypen.AddNKonstante(new int[]
			{
				21
			}, new double[]
			{
				89.0,
				89.0,
				91.0
			});
            NTypen.AddNKonstante(new int[]
			{
				24
			}, new double[]
			{
				92.0,
				92.0,
				93.0
			});
        }
        /// <summary>
        /// nWerte index 0 serves Aluminium and AluminiumHydrophil, index 1 AluminiumEpoxy, and
        /// index 2 Edelstahl, which is added only for CA. AN calls may therefore pass two values,
        /// while CA calls need three. Example: edge 14 with 45, 42, 43 gives CA rows 45, 45, 42,
        /// 43.
        /// </summary>
        private static void AddNKonstante(int[] kantenlängen, PlattentauscherTypen.Baureihe baureihe, double[] nWerte)
        {
            for (int i = 0; i < kantenlängen.Length; i++)
            {
                int kantenlänge = kantenlängen[i];
                NTypen.AddNKonstante(kantenlänge, baureihe, PlattentauscherTypen.Blockmaterial.Aluminium, nWerte[0]);
                NTypen.AddNKonstante(kantenlänge, baureihe, PlattentauscherTypen.Blockmaterial.AluminiumHydrophil, nWerte[0]);
                NTypen.AddNKonstante(kantenlänge, baureihe, PlattentauscherTypen.Blockmaterial.AluminiumEpoxy, nWerte[1]);
                if (baureihe == PlattentauscherTypen.Baureihe.CA)
                {
                    NTypen.AddNKonstante(kantenlänge, baureihe, PlattentauscherTypen.Blockmaterial.Edelstahl, nWerte[2]);
                }
            }
        }
        /// <summary>
        /// Adds the same values for both series, so the AN rows for edges 14 and up equal the CA
        /// rows without the Edelstahl one.
        /// </summary>
        private static void AddNKonstante(int[] kantenlängen, double[] nWerte)
        {
            NTypen.AddNKonstante(kantenlängen, PlattentauscherTypen.Baureihe.CA, nWerte);
            NTypen.AddNKonstante(kantenlängen, PlattentauscherTypen.Baureihe.AN, nWerte);
        }
        private static void AddNKonstante(int kantenlänge, PlattentauscherTypen.Baureihe baureihe, PlattentauscherTypen.Blockmaterial blockMaterial, double nWert)
        {
            NTypen.m_NKonstanten.Add(new NTypen.NKonstante(kantenlänge, baureihe, blockMaterial, nWert));
        }
        private static void AddNKonstante(int kantenlänge, PlattentauscherTypen.Baureihe baureihe, double nWert)
        {
            NTypen.AddNKonstante(kantenlänge, baureihe, PlattentauscherTypen.Blockmaterial.Aluminium, nWert);
            NTypen.AddNKonstante(kantenlänge, baureihe, PlattentauscherTypen.Blockmaterial.AluminiumEpoxy, nWert);
            NTypen.AddNKonstante(kantenlänge, baureihe, PlattentauscherTypen.Blockmaterial.Edelstahl, nWert);
        }
        /// <summary>
        /// Gives the plastic A1 and A2 per edge. They are equal for edges 6, 10, 20 and 30, and A2
        /// is larger for 12, 16 and 24, e.g. 1310 and 1360 for edge 12. Other edges throw.
        /// </summary>
        private static void HoleKunststoffMasse(HE tauscher, int kantenläge, out double a1, out double a2)
        {
            switch (kantenläge)
            {
                case 6:
                    a1 = (a2 = 680.0);
                    break;
                case 10:
                    a1 = (a2 = 980.0);
                    break;
                case 12:
                    a1 = 1310.0;
                    a2 = 1360.0;
                    break;
                case 16:
                    a1 = 1680.0;
                    a2 = 1760.0;
                    break;
                case 20:
                    a1 = (a2 = 1960.0);
                    break;
                case 24:
                    a1 = 2620.0;
                    a2 = 2720.0;
                    break;
                case 30:
                    a1 = (a2 = 2940.0);
                    break;
                default:
                    throw new NotSupportedException();
            }
        }
    }
}
