using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

// LibInterface keeps the last search and unit in static fields, as its native host relies on.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AKompakt.Tests
{
    /// <summary>
    /// Calls the library as its host does: Search, then FullCalculate on a unit id, in the folder of the
    /// library (Kompakt2.db3 is read from the working directory) and the invariant culture.
    /// </summary>
    internal static class Host
    {
        internal static void Prepare()
        {
            Directory.SetCurrentDirectory(Path.GetDirectoryName(typeof(LibInterface).Assembly.Location));
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        /// <summary>Search with extra info; returns the unit ids found, in their order.</summary>
        internal static int[] Search(int ahuType = 0, int ahuController = 0, int ductCooler = 0, double compressorTypeRHP = 0, int flow = 700,
            int pressure = 150, bool isWinter = true, bool isSummer = true)
        {
            Prepare();
            string result = LibInterface.Search(0, ahuType, 0, 0, 0, 0, ahuController, ductCooler, 8, false, compressorTypeRHP, 1, 1,
                flow, pressure, flow, pressure, isWinter, flow, pressure, flow, pressure, isSummer);
            return Codes(result).Select(c => int.Parse(c.Split('_')[0])).ToArray();
        }

        internal static string[] Codes(string searchResult)
        {
            return JsonConvert.DeserializeObject<string[]>(JsonConvert.DeserializeObject<string[]>(searchResult)[0]);
        }

        /// <summary>
        /// FullCalculate of the unit (after a Search that found it) for a winter at outdoor °C / 85 % and a
        /// summer at 28 °C / 50 %, rooms 22 °C / 40 % and 24 °C / 50 %; returns its four results.
        /// </summary>
        internal static JObject[] Calculate(int ahuId, double outdoor = -15, double waterIn = 60, double waterOut = 40, double setPoint = 20,
            double coolerSetPoint = 18, double coolerIn = 7, double coolerOut = 12, int ductAirCooler = 0, int valveType = 2,
            bool ductChangeover = false)
        {
            string result = LibInterface.FullCalculateExp(outdoor, 85, 22, 40, 0, 0, false, waterIn, waterOut, setPoint, 7, 12, 18,
                28, 50, 24, 50, 0, 0, coolerIn, coolerOut, 45, 3, 3, 5, coolerSetPoint, 0, 0, 0, ductAirCooler, 0, 0, 0, 0, 0, 0, 0,
                false, false, false, false, valveType, ductChangeover, ahuId, false, 0);
            return JsonConvert.DeserializeObject<string[]>(result).Select(s => s == "" ? null : JObject.Parse(s)).ToArray();
        }

        internal static JObject Calculation(int ahuId, double outdoor = -15, double waterIn = 60, double waterOut = 40, double setPoint = 20,
            double coolerSetPoint = 18, double coolerIn = 7, double coolerOut = 12, int ductAirCooler = 0, int valveType = 2, bool ductChangeover = false)
        {
            Assert.Contains(ahuId, Search(ductCooler: ductAirCooler == 1 ? 1 : ductAirCooler == 2 ? 3 : 0));
            return Calculate(ahuId, outdoor, waterIn, waterOut, setPoint, coolerSetPoint, coolerIn, coolerOut, ductAirCooler, valveType, ductChangeover)[1];
        }
    }
}
