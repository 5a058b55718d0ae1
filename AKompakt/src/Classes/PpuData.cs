using System;
using System.Linq;
using AKompakt.Enums;
using AKompakt.Structures;
using Newtonsoft.Json;

namespace AKompakt.Classes
{
    /// <summary>
    /// Water mixing point (PPU) of the water coil: a two-way valve with actuator, or a three-way mixing
    /// unit with circulation pump. The valve is the largest whose pressure drop at the coil's water flow
    /// is at least the coil's own (authority ≥ 0.5); the pump is the first that covers the secondary
    /// circuit. Valves, pumps and codes below are sample data.
    /// </summary>
    public class PpuData
    {
        private static readonly double[] Kvs_values = { 0.4, 0.63, 1.0, 1.6, 2.5, 4.0, 6.3 };

        // Sample pumps: name, shut-off head kPa, free flow m³/h.
        private static readonly Tuple<string, double, double>[] Pumps =
        {
            Tuple.Create("UPS 25-40", 40.0, 3.0),
            Tuple.Create("UPS 25-60", 60.0, 3.5),
            Tuple.Create("UPS 32-80", 80.0, 6.0),
        };

        private const double MixingUnitPressDrop = 5; // kPa, pipes and fittings of the mixing unit (sample)

        [JsonProperty("TotalCapacity")]
        public double TotalCapacity { get; private set; } // kW

        [JsonProperty("Kvs")]
        public double Kvs { get; private set; } // m³/h

        [JsonProperty("FinvalValvePD")]
        public double FinvalValvePD { get; private set; } // kPa

        [JsonProperty("Authority")]
        public double Authority { get; private set; }

        [JsonProperty("Valve")]
        public string Valve { get; private set; }

        [JsonProperty("ValveBuhKodas")]
        public string ValveBuhKodas { get; private set; }

        [JsonProperty("Actuator")]
        public string Actuator { get; private set; }

        [JsonProperty("ActuatorBuhKodas")]
        public string ActuatorBuhKodas { get; private set; }

        [JsonProperty("PpuCode")]
        public string PpuCode { get; private set; }

        [JsonProperty("PPUBuhKodas")]
        public string PPUBuhKodas { get; private set; }

        [JsonProperty("SecCircuitPD")]
        public double SecCircuitPD { get; private set; } // kPa

        [JsonProperty("PrimCircPD")]
        public double PrimCircPD { get; private set; } // kPa

        [JsonProperty("SafetyOnPressure")]
        public double SafetyOnPressure { get; private set; } // kPa

        [JsonProperty("PumpFullCode")]
        public string PumpFullCode { get; private set; }

        [JsonProperty("PumpType")]
        public string PumpType { get; private set; }

        [JsonProperty("WarningMessage")]
        public string WarningMessage { get; private set; }

        internal void GetData(HeaterCoolerData hcd, DuctChangeoverData dhcw, TempHumidData thd, int ahuInspSide)
        {
            // The duct change-over coil, when used, is the one the mixing point serves.
            bool onDhcw = thd.DuctChangeoverDHCW;
            double flow = 0.001 * (onDhcw ? dhcw.WaterFlowRate : hcd.WaterFlowRate); // m³/h
            double coilPd = onDhcw ? dhcw.HydrPressDrop : hcd.HydrPressDrop;
            TotalCapacity = onDhcw ? dhcw.UsablePower : hcd.UsablePower;
            if (flow <= 0)
            {
                WarningMessage = "No water flow to control";
                return;
            }
            Kvs = Kvs_values.Where(k => 100 * Math.Pow(flow / k, 2) >= coilPd).DefaultIfEmpty(Kvs_values[0]).Max();
            FinvalValvePD = 100 * Math.Pow(flow / Kvs, 2);
            Authority = FinvalValvePD / (FinvalValvePD + coilPd);
            int dn = Kvs <= 1.6 ? 15 : Kvs <= 4.0 ? 20 : 25;
            int step = Array.IndexOf(Kvs_values, Kvs);
            if ((AhuValveType)thd.PPUvalveType == AhuValveType.TwoWay)
            {
                Valve = "VZ" + dn + "-" + Kvs.ToString(System.Globalization.CultureInfo.InvariantCulture);
                ValveBuhKodas = "7453001" + step.ToString("00");
                Actuator = "ACT-24";
                ActuatorBuhKodas = "745310001";
                PrimCircPD = FinvalValvePD + coilPd;
            }
            else
            {
                SecCircuitPD = coilPd + MixingUnitPressDrop;
                PrimCircPD = FinvalValvePD;
                var pump = Pumps.FirstOrDefault(p => p.Item2 * (1 - Math.Pow(flow / p.Item3, 2)) >= SecCircuitPD);
                PpuCode = "PPU-" + (ahuInspSide == (int)AhuInspSide.Left ? "L" : "R") + "-DN" + dn + "-" + Kvs.ToString(System.Globalization.CultureInfo.InvariantCulture);
                PPUBuhKodas = "7454001" + step.ToString("00");
                if (pump == null)
                {
                    WarningMessage = "No pump covers the secondary circuit pressure drop";
                    return;
                }
                PumpType = pump.Item1;
                PumpFullCode = pump.Item1 + " 180";
                SafetyOnPressure = pump.Item2 * (1 - Math.Pow(flow / pump.Item3, 2)) - SecCircuitPD;
            }
            if (FinvalValvePD > 50) WarningMessage = "Valve pressure drop above 50 kPa";
        }
    }
}
