using System;
using AKompakt.Structures;
using Newtonsoft.Json;

namespace AKompakt.Classes
{
    /// <summary>
    /// Electric pre-heater on the outdoor air before the heat exchanger. It warms the air towards
    /// -3 °C, the temperature below which the unit switches it on, within its power (else Warning "max").
    /// </summary>
    public class PreHeaterData
    {
        internal const double SetPoint = -3;

        [JsonProperty("MaxPower")]
        public double MaxPower { get; private set; } // kW

        [JsonProperty("UsablePower")]
        public double UsablePower { get; private set; } // kW

        [JsonProperty("OutletTemperature")]
        public double OutletTemperature { get; private set; }

        [JsonProperty("OutletRelHumidity")]
        public double OutletRelHumidity { get; private set; }

        [JsonProperty("Warning")]
        public string Warning { get; private set; }

        internal void GetData(FlowPressData fpd, TempHumidData thd, double power)
        {
            MaxPower = power;
            double massFlow = fpd.SupplyFlow * 1.2 / 3600;
            double x = 1_000 * CoolProp.HAPropsSI("W", "T", 273.15 + thd.OutdoorTemp, "R", 0.01 * thd.OutdoorRh, "P", 101325);
            double needed = thd.OutdoorTemp < SetPoint ? 0.001 * HeaterCoolerData.SensibleAirCapacity(massFlow, thd.OutdoorTemp, SetPoint, x, x, 101325) : 0;
            UsablePower = Math.Min(needed, MaxPower);
            // Like the electric heater: at full power short of the set point the warning is "max".
            if (needed > MaxPower) Warning = "max";
            double h = HeaterCoolerData.GetEnthalpy(thd.OutdoorTemp, x, 101325) + 1_000 * UsablePower / massFlow;
            OutletTemperature = CoolProp.HAPropsSI("T", "H", h, "W", 0.001 * x, "P", 101325) - 273.15;
            OutletRelHumidity = 100 * CoolProp.HAPropsSI("R", "W", 0.001 * x, "T", OutletTemperature + 273.15, "P", 101325);
        }
    }
}
