/*
 * Supplies the dimensional values M, N, E, F, A1, A2, O and P of a heat exchanger from its edge
 * length, series, block material and bypass flag. The edge length is read from characters 5–6 of
 * the exchanger's type string, and most other values build on it: F adds M and N, while O and P
 * add 165 to N and F. N comes from a table of NKonstante rows that the static constructor fills
 * before first use. A1 and A2 use formulas for metal blocks and a fixed table for plastic blocks.
 * Lookups that match no case throw NotSupportedException.
 */
using System;
using System.Collections.Generic;

namespace CalvoNor.Net
{
    internal static class NTypen
    {
        /// <summary>
        /// One row of the N table, mapping an exact edge, series and block material to an N value.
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

            public NKonstante(int kantenlänge, PlattentauscherTypen.Baureihe baureihe,
                              PlattentauscherTypen.Blockmaterial blockMaterial, double nWert)
            {
                this.Kantenlänge = kantenlänge;
                this.Baureihe = baureihe;
                this.Blockmaterial = blockMaterial;
                this.NWert = nWert;
            }
        };

        /// <summary>
        /// Searched linearly by HoleN, where the first matching row wins.
        /// </summary>
        private static List<NKonstante> m_NKonstanten;

        /// <summary>
        /// Int32.Parse throws if the two characters are not an integer, and Substring throws if
        /// cTyp is shorter than seven characters.
        /// </summary>
        public static int HoleKL(HE tauscher)
        {
            return Int32.Parse(tauscher.cTyp.Substring(5, 2));
        }

        public static double HoleM(HE tauscher)
        {
            int kantenlänge = HoleKL(tauscher);
            return HoleM(kantenlänge);
        }

        /// <summary>
        /// Edges of 16 and above give 40, smaller edges 30; e.g. 12 gives 30.
        /// </summary>
        public static double HoleM(int kantenlänge)
        {
            if (kantenlänge >= 16)
            {
                return 40;
            }
            else
            {
                return 30;
            }
        }

        public static double HoleE(HE tauscher)
        {
            return HoleE(tauscher.Blockmaterial, HoleKL(tauscher));
        }

        /// <summary>
        /// Plastic blocks give 50 regardless of edge, while other blocks reuse M.
        /// </summary>
        public static double HoleE(PlattentauscherTypen.Blockmaterial blockmaterial, int nKl)
        {
            if (PlattentauscherTypen.IstKunststoffBlock(blockmaterial))
            {
                return 50;
            }
            else
            {
                return HoleM(nKl);
            }
        }

        /// <summary>
        /// Vapobloc blocks have no rows of their own and are looked up as series CA with Edelstahl
        /// at the same edge. A combination with no row throws, e.g. series AN with Edelstahl, which
        /// the table never adds, or CA with AluminiumHydrophil at edge 10.
        /// </summary>
        public static double HoleN(HE tauscher)
        {
            int kantenlänge = HoleKL(tauscher);
            PlattentauscherTypen.Baureihe baureihe = tauscher.Baureihe;
            PlattentauscherTypen.Blockmaterial blockMaterial = tauscher.Blockmaterial;
            if (PlattentauscherTypen.IstVapoblocBlock(tauscher.Blockmaterial))
            {
                baureihe = PlattentauscherTypen.Baureihe.CA;
                blockMaterial = PlattentauscherTypen.Blockmaterial.Edelstahl;
            }

            foreach (NKonstante konstante in m_NKonstanten)
            {
                if (konstante.Baureihe == baureihe &&
                    konstante.Blockmaterial == blockMaterial &&
                    konstante.Kantenlänge == kantenlänge)
                {
                    return konstante.NWert;
                }
            }

            throw new NotSupportedException();
        }

        /// <summary>
        /// Example: edge 16, series AN, Aluminium gives M 40 plus N 94, which is 134, and HoleP
        /// then gives 299.
        /// </summary>
        public static double HoleF(HE tauscher)
        {
            return HoleM(tauscher) + HoleN(tauscher);
        }

        public static double HoleB(HE tauscher)
        {
            return tauscher.Width;
        }

        public static double HoleA1(HE tauscher)
        {
            return HoleA1(tauscher, HoleKL(tauscher));
        }

        /// <summary>
        /// Plastic blocks take a1 from HoleKunststoffMasse. Vapobloc blocks have fixed values only
        /// for edges 8 and 16; other Vapobloc edges fall through to the metal formula. That formula
        /// adds 200 above edge 14 and 100 otherwise, so edge 16 gives 1800 and edge 10 gives 1100.
        /// </summary>
        public static double HoleA1(HE tauscher, int kantenlänge)
        {
            if (PlattentauscherTypen.IstKunststoffBlock(tauscher.Blockmaterial))
            {
                double a1;
                double a2;
                HoleKunststoffMasse(tauscher, kantenlänge, out a1, out a2);
                return a1;
            }

            if (PlattentauscherTypen.IstVapoblocBlock(tauscher.Blockmaterial))
            {
                if (kantenlänge == 8)
                {
                    return 850;
                }
                else if (kantenlänge == 16)
                {
                    return 1700;
                }
            }

            if (kantenlänge > 14)
            {
                return kantenlänge * 100 + 200;
            }

            return kantenlänge * 100 + 100;
        }

        public static double HoleA2(HE tauscher)
        {
            return HoleA2(tauscher, HoleKL(tauscher));
        }

        /// <summary>
        /// Only the formula branch adds 165 for a bypass; plastic blocks and the two fixed Vapobloc
        /// edges ignore MitBypass. Example: a metal block at edge 12 with bypass gives 1300 + 165 =
        /// 1465.
        /// </summary>
        public static double HoleA2(HE tauscher, int kantenlänge)
        {
            double a2;
            if (PlattentauscherTypen.IstKunststoffBlock(tauscher.Blockmaterial))
            {
                double a1;
                HoleKunststoffMasse(tauscher, kantenlänge, out a1, out a2);
                return a2;
            }

            if (PlattentauscherTypen.IstVapoblocBlock(tauscher.Blockmaterial))
            {
                if (kantenlänge == 8)
                {
                    return 850;
                }
                else if (kantenlänge == 16)
                {
                    return 1700;
                }
            }

            a2 = HoleA1(tauscher, kantenlänge);
            if (tauscher.MitBypass)
            {
                a2 += 165;
            }

            return a2;
        }

        public static double HoleO(HE tauscher)
        {
            return HoleN(tauscher) + 165;
        }

        public static double HoleP(HE tauscher)
        {
            return HoleF(tauscher) + 165;
        }

        /// <summary>
        /// Plastic blocks allow edges up to 30, and all other materials up to 24.
        /// </summary>
        public static int HoleMaximaleKantenlänge(PlattentauscherTypen.Blockmaterial blockMaterial)
        {
            if (PlattentauscherTypen.IstKunststoffBlock(blockMaterial))
            {
                return 30;
            }

            return 24;

        }

        /// <summary>
        /// Runs before any member of NTypen is used, so HoleN never sees an empty table. The
        /// single-edge calls add CA rows for Aluminium, AluminiumEpoxy and Edelstahl. The array
        /// calls add Aluminium, AluminiumHydrophil and AluminiumEpoxy, plus Edelstahl only for CA.
        /// </summary>
        static NTypen()
        {
            m_NKonstanten = new List<NKonstante>();
            AddNKonstante(2, PlattentauscherTypen.Baureihe.CA, 39);
            AddNKonstante(3, PlattentauscherTypen.Baureihe.CA, 39);
            AddNKonstante(4, PlattentauscherTypen.Baureihe.CA, 39);
            AddNKonstante(5, PlattentauscherTypen.Baureihe.CA, 44);
            AddNKonstante(6, PlattentauscherTypen.Baureihe.CA, 44);
            AddNKonstante(7, PlattentauscherTypen.Baureihe.CA, 49);
            AddNKonstante(8, PlattentauscherTypen.Baureihe.CA, 49);
            AddNKonstante(9, PlattentauscherTypen.Baureihe.CA, 49);
            AddNKonstante(10, PlattentauscherTypen.Baureihe.CA, 49);
            AddNKonstante(12, PlattentauscherTypen.Baureihe.CA, 49);

            AddNKonstante(new int[] { 2, 3, 4 }, PlattentauscherTypen.Baureihe.AN, new double[] { 36.5, 36.5 });
            AddNKonstante(new int[] { 5, 6 }, PlattentauscherTypen.Baureihe.AN, new double[] { 41.5, 41.5 });
            AddNKonstante(new int[] { 7, 8, 9, 10, 12 }, PlattentauscherTypen.Baureihe.AN, new double[] { 46.5, 46.5 });
            AddNKonstante(new int[] { 14 }, new double[] { 46.5, 44, 45 });
            AddNKonstante(new int[] { 16, 18, 20 }, new double[] { 94, 94, 95 });
            AddNKonstante(new int[] { 21 }, new double[] { 91.5, 91.5, 93 });
            AddNKonstante(new int[] { 24 }, new double[] { 94, 94, 95 });
        }

        /// <summary>
        /// Aluminium and AluminiumHydrophil take nWerte[0], AluminiumEpoxy takes nWerte[1] and
        /// Edelstahl takes nWerte[2]. The third value is read only for CA, so the AN calls with
        /// two-element arrays never index past their end. E.g. edge 21 in CA yields 91.5, 91.5,
        /// 91.5 and 93.
        /// </summary>
        private static void AddNKonstante(int[] kantenlängen, PlattentauscherTypen.Baureihe baureihe,
                                         double[] nWerte)
        {
            foreach (int kantenlänge in kantenlängen)
            {
                AddNKonstante(kantenlänge, baureihe, PlattentauscherTypen.Blockmaterial.Aluminium, nWerte[0]);
                AddNKonstante(kantenlänge, baureihe, PlattentauscherTypen.Blockmaterial.AluminiumHydrophil, nWerte[0]);
                AddNKonstante(kantenlänge, baureihe, PlattentauscherTypen.Blockmaterial.AluminiumEpoxy, nWerte[1]);
                if (baureihe == PlattentauscherTypen.Baureihe.CA)
                {
                    AddNKonstante(kantenlänge, baureihe, PlattentauscherTypen.Blockmaterial.Edelstahl, nWerte[2]);
                }
            }
        }

        /// <summary>
        /// Adds the same rows for both series; with series AN the third value is skipped.
        /// </summary>
        private static void AddNKonstante(int[] kantenlängen, double[] nWerte)
        {
            AddNKonstante(kantenlängen, PlattentauscherTypen.Baureihe.CA, nWerte);
            AddNKonstante(kantenlängen, PlattentauscherTypen.Baureihe.AN, nWerte);
        }

        private static void AddNKonstante(int kantenlänge, PlattentauscherTypen.Baureihe baureihe,
                                         PlattentauscherTypen.Blockmaterial blockMaterial, double nWert)
        {
            m_NKonstanten.Add(new NKonstante(kantenlänge, baureihe, blockMaterial, nWert));
        }

        /// <summary>
        /// Adds one row each for Aluminium, AluminiumEpoxy and Edelstahl, all with the same value.
        /// </summary>
        private static void AddNKonstante(int kantenlänge, PlattentauscherTypen.Baureihe baureihe,
                                         double nWert)
        {
            AddNKonstante(kantenlänge, baureihe, PlattentauscherTypen.Blockmaterial.Aluminium, nWert);
            AddNKonstante(kantenlänge, baureihe, PlattentauscherTypen.Blockmaterial.AluminiumEpoxy, nWert);
            AddNKonstante(kantenlänge, baureihe, PlattentauscherTypen.Blockmaterial.Edelstahl, nWert);
        }

        /// <summary>
        /// Adds one row for each series with the given material and value.
        /// </summary>
        private static void AddNKonstante(int kantenlänge, PlattentauscherTypen.Blockmaterial blockMaterial,
                                         double nWert)
        {
            AddNKonstante(kantenlänge, PlattentauscherTypen.Baureihe.CA, blockMaterial, nWert);
            AddNKonstante(kantenlänge, PlattentauscherTypen.Baureihe.AN, blockMaterial, nWert);
        }

        /// <summary>
        /// Fixed a1/a2 pairs for the seven plastic edges. Any other edge throws, so HoleA1 and
        /// HoleA2 fail for plastic blocks at edges such as 8.
        /// </summary>
        private static void HoleKunststoffMasse(HE tauscher, int kantenläge, out double a1, out double a2)
        {
            switch (kantenläge)
            {
                case 6:
                    a1 = 680;
                    a2 = 680;
                    return;
                case 10:
                    a1 = 980;
                    a2 = 980;
                    return;
                case 12:
                    a1 = 1310;
                    a2 = 1360;
                    return;
                case 16:
                    a1 = 1680;
                    a2 = 1760;
                    return;
                case 20:
                    a1 = 1960;
                    a2 = 1960;
                    return;
                case 24:
                    a1 = 2620;
                    a2 = 2720;
                    return;
                case 30:
                    a1 = 2940;
                    a2 = 2940;
                    return;
                default:
                    throw new NotSupportedException();
            }
        }
    }
}
