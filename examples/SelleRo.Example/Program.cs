using System;
using System.Linq;
using SelleRo;
using SelleRo.Calculate;
using SelleRo.DB;

namespace SelleRo.Example
{
    /// <summary>
    /// Selects fans for a duty point as a host of SelleRo does and writes the chart of the best one:
    /// SelleRo.Example.exe flow[m³/h] staticPressure[Pa] [chart file without extension] [svg|pdf|png]
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 2 || !int.TryParse(args[0], out int q) || !int.TryParse(args[1], out int p))
            {
                Console.Error.WriteLine("usage: SelleRo.Example.exe flow[m3/h] staticPressure[Pa] [chart] [svg|pdf|png]");
                return 2;
            }
            string chart = args.Length > 2 ? args[2] : "chart";
            string extension = args.Length > 3 ? args[3] : "svg";
            FanCalculationsInit.Initialize();
            Console.WriteLine($"Duty point {q} m³/h, {p} Pa");

            var za = new ZiehlAbeggFan(q, p, ImpellerMaterial.Any, fansCount: 1, limitedOffer: false);
            za.CalculateByImpellerDiam(0, 2000);
            foreach (var r in za.Responses.Where(r => r.ErrorCode == 0))
                Console.WriteLine($"Ziehl-Abegg {r.FanId} {r.Type}: {r.WorkPointRPM:0} rpm, {r.SystemPower:0} W, {r.SystemEfficiency:0.0} %, SFP {r.SFP:0.00}, price {r.Price:0.00}");

            var ebm = new EBMfan(q, p, ImpellerMaterial.Any, fansCount: 1, limitedOffer: false);
            ebm.CalculateByImpellerDiam(0, 2000);
            foreach (var r in ebm.Responses.Where(r => r.ErrorCode == 0))
                Console.WriteLine($"EBM {r.Model}: {r.SystemPower:0} W, {r.SystemEfficiency:0.0} %, SFP {r.Isf:0.00}, price {r.Price:0.00}");

            var dorlania = new DorlaniaPmFan(q, p, ImpellerMaterial.Composite);
            dorlania.CalculateBySleeveDiam(0);
            foreach (var r in dorlania.Responses.Where(r => r.ErrorCode == 0))
                Console.WriteLine($"Dorlania PM {r.Impeller} + {r.MotorType}: {r.RPM:0} rpm, {r.SystemPower:0} W, {r.SystemEfficiencyStatic:0.0} %, price {r.Price:0.00}");

            var best = za.Responses.Where(r => r.ErrorCode == 0).OrderBy(r => r.SystemPower).FirstOrDefault();
            if (best == null)
            {
                Console.WriteLine("No Ziehl-Abegg fan reaches the duty point; no chart.");
                return 1;
            }
            string file = new ZiehlAbeggFan(q, p, best.FanId).GetChart(chart, extension);
            Console.WriteLine($"Chart of {best.Type}: {file}");
            return file.StartsWith("Error:") ? 1 : 0;
        }
    }
}
