/*
 * Keeps a fixed table of counterflow exchanger types keyed by height type, built once in the
 * static constructor and never changed afterwards, and answers lookups from it. It also locates
 * rekplus.dll next to the executable and reads its version. A lookup by a height type that is not
 * in the table throws KeyNotFoundException from the dictionary indexer.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using CalvoNor.General;

namespace CalvoNor.Net
{
    internal static class RekPlusUtilities
    {
        private static readonly Dictionary<int,GegenstromTypDaten> m_RekPlusGegenstromTypen;

        static RekPlusUtilities()
        {
            var müTypen = new Dictionary<int, GegenstromTypDaten>();

            müTypen.Add(17, new GegenstromTypDaten(17, 5, 397, 172, 106, 2.2, 0));
            müTypen.Add(23, new GegenstromTypDaten(23, 0, 454, 230, 133.8, 2.2, 0));
            müTypen.Add(27, new GegenstromTypDaten(27, 1, 496, 271, 162.8, 2.2, 0));
            müTypen.Add(31, new GegenstromTypDaten(31, 2, 537, 312, 191.8, 2.2, 30));
            müTypen.Add(39, new GegenstromTypDaten(39, 12, 619, 394, 249.8, 2.4, 114));
            müTypen.Add(53, new GegenstromTypDaten(53, 11, 758, 533, 348, 2.4, 82));
            müTypen.Add(67, new GegenstromTypDaten(67, 7, 899, 674, 461.74, 2.6, 97));
            müTypen.Add(81, new GegenstromTypDaten(81, 6, 1040, 815, 561.44, 2.6, 112));
            müTypen.Add(95, new GegenstromTypDaten(95, 8, 1182, 957, 661.9, 2.6, 127));

            m_RekPlusGegenstromTypen = müTypen;
        }

        public static GegenstromTypDaten HoleGegenstromTypDaten(int höhenTyp)
        {   
            return m_RekPlusGegenstromTypen[höhenTyp];
        }

        public static double HoleBodenhöhe(int höhenTyp)
        {
            return 0;
        }

        public static int HolePlattenabstandTyp(int höhenTyp)
        {
            return m_RekPlusGegenstromTypen[höhenTyp].PlattenabstandTyp;
        }

        /// <summary>
        /// Collects each distinct PlattenabstandTyp once using a linear Contains check, which is
        /// cheap for nine entries; unlike HoleAlleTypen, the result is not sorted.
        /// </summary>
        public static List<int> HoleMöglichePlattenabstände()
        {
            List<int> abstände = new List<int>();

            foreach (var gstTyp in m_RekPlusGegenstromTypen)
            {
                int abstand = gstTyp.Value.PlattenabstandTyp;

                if (!abstände.Contains(abstand))
                {
                    abstände.Add(abstand);
                }
            }

            return abstände;
        }

        /// <summary>
        /// Returns the keys in ascending order: 17, 23, 27, 31, 39, 53, 67, 81, 95.
        /// </summary>
        public static List<int> HoleAlleTypen()
        {
            List<int> typen = new List<int>();

            foreach (var gstTyp in m_RekPlusGegenstromTypen)
            {
                typen.Add(gstTyp.Key);
            }

            typen.Sort();

            return typen;
        }

        /// <summary>
        /// Any failure, for example a missing file, gives the placeholder "---" instead of an
        /// exception.
        /// </summary>
        public static string HoleRekPlusDllVersion()
        {
            try
            {
                FileVersionInfo ver = FileVersionInfo.GetVersionInfo(RekPlusDllPfad);

                return ver.ProductVersion;
            }
            catch (System.Exception)
            {
                return "---";
            }
        }

        public static bool IstRekPlusDllVorhanden()
        {
            return File.Exists(RekPlusDllPfad);
        }

        /// <summary>
        /// Recomputed on every access from Application.StartupPath, the directory of the running
        /// executable.
        /// </summary>
        public static string RekPlusDllPfad
        {
            get
            {
                string rekPlusPfad = Path.Combine(Application.StartupPath, "rekplus.dll");

                return rekPlusPfad;
            }
        }
    }
}
