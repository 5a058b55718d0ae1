/*
 * Holds a fixed table of counterflow type data keyed by an integer height type and answers lookups
 * on it: the full record, its plate spacing type, the distinct spacing types and the sorted list
 * of keys. It also builds the path of rekplus.dll beside the running executable, reports whether
 * that file exists and reads its product version. The table is filled once in the static
 * constructor and only read afterwards. Key lookups throw KeyNotFoundException for a type that is
 * not in the table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace CalvoNor.Net
{
    internal static class RekPlusUtilities
    {
        /// <summary>
        /// Keys are the nine type numbers 17, 23, 27, 31, 39, 53, 67, 81 and 95; only the static
        /// constructor writes to it.
        /// </summary>
        private static readonly Dictionary<int, GegenstromTypDaten> m_RekPlusGegenstromTypen;

        /// <summary>
        /// Builds the table in a local and assigns the field at the end; a duplicate key in Add
        /// would throw and make the class unusable.
        /// </summary>
        static RekPlusUtilities()
        {
            Dictionary<Int32, GegenstromTypDaten> gegenstromTypen = new Dictionary<Int32, GegenstromTypDaten>();
            gegenstromTypen.Add(17, new GegenstromTypDaten(17, 5, 397, 0, 172, 246, 21, 106, 2.2, 0));

            gegenstromTypen.Add(23, new GegenstromTypDaten(23, 0, 454, 0, 230, 246, 21, 133.8, 2.2, 0));
            gegenstromTypen.Add(27, new GegenstromTypDaten(27, 1, 496, 0, 271, 246, 21, 162.8, 2.2, 0));
            gegenstromTypen.Add(31, new GegenstromTypDaten(31, 2, 537, 0, 312, 246, 21, 191.8, 2.2, 30));
            gegenstromTypen.Add(39, new GegenstromTypDaten(39, 12, 619, 0, 394, 246, 21, 249.8, 2.4, 114));
            gegenstromTypen.Add(53, new GegenstromTypDaten(53, 11, 758, 0, 533, 246, 21, 348, 2.4, 82));
            gegenstromTypen.Add(67, new GegenstromTypDaten(67, 7, 899, 0, 674, 246, 21, 461.74, 2.6, 97));
            gegenstromTypen.Add(81, new GegenstromTypDaten(81, 6, 1040, 0, 815, 246, 21, 561.44, 2.6, 112));
            gegenstromTypen.Add(95, new GegenstromTypDaten(95, 8, 1182, 0, 957, 246, 21, 661.9, 2.6, 127));

            m_RekPlusGegenstromTypen = gegenstromTypen;
        }

        /// <summary>
        /// Indexer lookup, so a type outside the table, e.g. 20, throws KeyNotFoundException.
        /// </summary>
        public static GegenstromTypDaten HoleGegenstromTypDaten(int höhenTyp)
        {
            return m_RekPlusGegenstromTypen[höhenTyp];
        }

        /// <summary>
        /// Ignores höhenTyp and yields 0 for any value, so unlike the other lookups it never
        /// throws.
        /// </summary>
        public static double HoleBodenhöhe(int höhenTyp)
        {
            return 0;
        }

        public static int HolePlattenabstandTyp(int höhenTyp)
        {
            return m_RekPlusGegenstromTypen[höhenTyp].PlattenabstandTyp;
        }

        /// <summary>
        /// Keeps the distinct spacing types in the order the dictionary enumerates them; the result
        /// is not sorted, unlike HoleAlleTypen.
        /// </summary>
        public static List<int> HoleMöglichePlattenabstände()
        {
            List<int> plattenabstände = new List<int>();

            foreach (GegenstromTypDaten typDaten in m_RekPlusGegenstromTypen.Values)
            {
                int plattenabstand = typDaten.PlattenabstandTyp;
                // The linear Contains check drops repeats, which is cheap for nine entries.
                if (!plattenabstände.Contains(plattenabstand))
                {
                    plattenabstände.Add(plattenabstand);
                }
            }
            return plattenabstände;
        }

        public static List<int> HoleAlleTypen()
        {
            List<int> alleTypen = new List<int>();
            foreach (KeyValuePair<int, GegenstromTypDaten> kvp in m_RekPlusGegenstromTypen)
            {
                alleTypen.Add(kvp.Key);
            }
            // Dictionary enumeration order is not defined, so sorting gives the stable list 17,
            // 23, …, 95.
            alleTypen.Sort();
            return alleTypen;
        }

        public static string RekPlusDllPfad 
        { 
            get 
            {
                // Application.StartupPath is the executable's folder, so the DLL is expected next
                // to it; the path is rebuilt on each access.
                return Path.Combine(Application.StartupPath, "rekplus.dll");
            } 
        }

        public static string HoleRekPlusDllVersion()
        {
            try
            {
                // GetVersionInfo throws FileNotFoundException when the DLL is missing, which the
                // catch below turns into the placeholder.
                FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(RekPlusUtilities.RekPlusDllPfad);
                return fileVersionInfo.ProductVersion;
            }
            catch (Exception)
            {
                // Any failure yields "---" instead of an exception.
                return "---";
            }
        }

        public static bool IstRekPlusDllVorhanden()
        {
            // Checks existence only; File.Exists also returns false for an invalid path or missing
            // access rights.
            return File.Exists(RekPlusDllPfad);
        }
    }
}
