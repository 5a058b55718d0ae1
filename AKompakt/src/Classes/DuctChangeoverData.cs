/*
 * Rates the duct change-over water coil that sits after the heat exchanger, taking the exchanger's
 * supply outlet state as the coil inlet. GetData first fills pass-through outlet values and an air
 * drop from the coefficient. When a calc string exists, it then overwrites them with one
 * WaterCoilRating.Rate call, whose set point, water temperatures and glycol ratio switch between
 * the winter and summer change-over values.
 */
using System;
using AKompakt.Structures;
using Newtonsoft.Json;

namespace AKompakt.Classes
{
    /// <summary>
    /// Duct change-over coil (DHCW) after the heat exchanger: hot water in winter towards the supply set
    /// point, chilled water in summer towards the change-over set point.
    /// </summary>
    public class DuctChangeoverData
    {
        [JsonProperty("Model")]
        public string Model { get; private set; }

        [JsonProperty("UsablePower")]
        public double UsablePower { get; private set; } // kW

        [JsonProperty("WaterFlowRate")]
        public double WaterFlowRate { get; private set; } // dm³/h

        [JsonProperty("HydrPressDrop")]
        public double HydrPressDrop { get; private set; } // kPa

        [JsonProperty("OutletTemperature")]
        public double OutletTemperature { get; private set; }

        [JsonProperty("OutletRelHumidity")]
        public double OutletRelHumidity { get; private set; }

        [JsonProperty("AirPressDrop")]
        public double AirPressDrop { get; private set; } // Pa

        [JsonProperty("AirVelocity")]
        public double AirVelocity { get; private set; } // m/s

        [JsonProperty("CoilData")]
        public CoilData CoilData { get; private set; } = new CoilData(0, 0, 0, 0, 0, null, 0, 0, 0, null);

        [JsonProperty("AccountingCode")]
        public string AccountingCode { get; private set; }

        [JsonProperty("Warning")]
        public string Warning { get; private set; }

        /// <summary>
        /// kHW is a drop coefficient multiplied by the supply flow squared; for example, 0.00001 at
        /// a flow of 3000 gives 0.00001·3000² = 90 Pa.
        /// </summary>
        internal void GetData(FlowPressData fpd, TempHumidData thd, HeatExchangerData hed, string calcString, string model, bool winter, double kHW)
        {
            Model = model;
            OutletTemperature = hed.SupplyOutletTemperature;
            OutletRelHumidity = hed.SupplyOutletRelHumidity;
            // A unit without its own coil data keeps the air as it comes and the coil's drop coefficient.
            AirPressDrop = kHW * fpd.SupplyFlow * fpd.SupplyFlow;
            // Without a calc string the pass-through state and the coefficient-based drop are the
            // result.
            if (string.IsNullOrEmpty(calcString)) return;
            // The air-out parameter type is always passed as 0 and no inspection side is given.
            // thd.FluidType serves both seasons.
            var r = WaterCoilRating.Rate(calcString, fpd.SupplyFlow, hed.SupplyOutletTemperature, hed.SupplyOutletRelHumidity,
                winter ? thd.AirOutParameterValue : thd.SummerSetPointTemperatureChangeOver, 0,
                winter ? thd.CoilTempIn : thd.SummerWaterInTemperatureChangeOver, winter ? thd.CoilTempOut : thd.SummerWaterOutTemperatureChangeOver,
                thd.FluidType, winter ? thd.GlycolRatio : thd.GlycolRatioSummerChangeOver, null, out bool atMax);
            // A null reply keeps the pass-through state and the coefficient-based drop.
            if (r == null) return;
            // Only ever set here, so Warning stays as it was when the coil reaches its target.
            if (atMax) Warning = "max";
            UsablePower = double.Parse(r[9]);
            WaterFlowRate = double.Parse(r[24]);
            HydrPressDrop = double.Parse(r[27]);
            OutletTemperature = double.Parse(r[18]);
            OutletRelHumidity = double.Parse(r[19]);
            AirPressDrop = double.Parse(r[13]);
            AirVelocity = double.Parse(r[8]);
            // The coil geometry comes from fixed reply positions plus the model name passed in.
            CoilData = new CoilData(double.Parse(r[25]), double.Parse(r[31]), double.Parse(r[30]), Int32.Parse(r[28]), Int32.Parse(r[29]), r[32],
                Int32.Parse(r[4]), Int32.Parse(r[5]), Int32.Parse(r[6]), model);
        }
    }
}
