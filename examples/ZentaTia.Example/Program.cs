// Example: selects fans for the duty point given on the command line, prints the candidates and
// writes the static pressure chart of the first fan that fits as a PNG.
// Usage: ZentaTia.Example.exe <airflow m3/h> <static pressure Pa> [chart.png]
using System;
using System.Drawing.Imaging;
using System.Globalization;
using System.Linq;
using ZentaTia.Enums;
using ZentaTia.Interface;

namespace ZentaTia.Example
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("Usage: ZentaTia.Example.exe <airflow m3/h> <static pressure Pa> [chart.png]");
                return 1;
            }

            CultureInfo c = CultureInfo.InvariantCulture;
            FanInputData input = new FanInputData
            {
                airVolume = double.Parse(args[0], c),
                pressure = double.Parse(args[1], c),
                temperature = 20,
                altitude = 0,
                selectionType = SelectionType.All,
            };
            FanOutputData output = FanSetCalculation.Calculate(input);

            Console.WriteLine(string.Format(c, "ZentaTia {0}: {1} m3/h at {2} Pa", FanSetCalculation.GetDllVersion(), args[0], args[1]));
            foreach (CalculatedFanData fan in output.calculatedFanData)
            {
                Console.WriteLine(string.Format(c, "{0,-20} {1,5} rpm {2,7:F3} kW {3,5:F1} % {4,5:F1} dB(A) {5}", fan.fanCode, fan.rpmWorking, fan.fanSetPower, fan.efficiency, fan.acousticPowerOutletA, fan.statusCode));
            }

            CalculatedFanData chosen = output.calculatedFanData.FirstOrDefault(f => f.errors == 0);
            if (chosen == null)
            {
                Console.WriteLine("No fan reaches this duty point.");
                return 2;
            }

            string file = args.Length > 2 ? args[2] : "chart.png";
            Interface.FanGraph.GetDrawingStatic(chosen, true, 975, GraphType.StaticPressure).Save(file, ImageFormat.Png);
            Console.WriteLine("Chart of " + chosen.fanCode + " written to " + file);
            return 0;
        }
    }
}
