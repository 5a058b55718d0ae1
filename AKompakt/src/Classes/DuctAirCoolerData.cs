/*
 * Rates the summer duct air cooler that follows the heat recovery and fills the serialized result
 * fields. GetData picks the inlet state, then walks the candidate calc strings in order. It rates
 * each size with WaterCoilRating.Rate when used is 1, or with a FreonCoilRating for any other used
 * value, and overwrites the result fields from that rating. The search ends at the first size that
 * reaches its target, so otherwise the fields describe the last size rated. The outlet state
 * starts as the inlet state, so the air passes unchanged when no size can be rated.
 */
using System;
using AKompakt.Structures;
using Newtonsoft.Json;

namespace AKompakt.Classes
{
    /// <summary>
    /// Duct air cooler in summer: DCW (used 1, chilled water towards the set point or capacity) or DCF
    /// (used 2 as evaporator, 3 as condenser, at the given refrigerant temperatures). Of the unit's three
    /// sizes the first that reaches the set point is taken, else the last one at its largest water flow.
    /// </summary>
    public class DuctAirCoolerData
    {
        [JsonProperty("Model")]
        public string Model { get; private set; }

        [JsonProperty("UsablePower")]
        public double UsablePower { get; private set; } // kW

        [JsonProperty("SensibleCapacity")]
        public double SensibleCapacity { get; private set; } // kW

        [JsonProperty("LatentCapacity")]
        public double LatentCapacity { get; private set; } // kW

        [JsonProperty("WaterFlowRate")]
        public double WaterFlowRate { get; private set; } // dm³/h (DCF: refrigerant kg/s)

        [JsonProperty("HydrPressDrop")]
        public double HydrPressDrop { get; private set; } // kPa

        [JsonProperty("CondensateFlowRate")]
        public double CondensateFlowRate { get; private set; } // kg/h

        [JsonProperty("OutletTemperature")]
        public double OutletTemperature { get; private set; }

        [JsonProperty("OutletRelHumidity")]
        public double OutletRelHumidity { get; private set; }

        [JsonProperty("AirPressDrop")]
        public double AirPressDrop { get; private set; } // wet, Pa

        [JsonProperty("DryAirPressureDrop")]
        public double DryAirPressureDrop { get; private set; } // Pa

        [JsonProperty("AirVelocity")]
        public double AirVelocity { get; private set; } // m/s

        [JsonProperty("ConnectionSizeOut")]
        public string ConnectionSizeOut { get; private set; }

        /// <summary>
        /// Starts as an all-zero placeholder so the JSON always holds a CoilData object, even when
        /// no size is rated.
        /// </summary>
        [JsonProperty("CoilData")]
        public CoilData CoilData { get; private set; } = new CoilData(0, 0, 0, 0, 0, null, 0, 0, 0, null);

        [JsonProperty("AccountingCode")]
        public string AccountingCode { get; private set; }

        /// <summary>
        /// "max" means the selected size misses its target; the water branch resets it to null for
        /// each size it rates.
        /// </summary>
        [JsonProperty("Warning")]
        public string Warning { get; private set; }

        /// <summary>
        /// calcStrings and models are parallel arrays with the same index. used picks the coil
        /// kind: 1 water, 2 refrigerant evaporator, anything else refrigerant condenser.
        /// ahuInspSide reaches the water rating shifted down by one.
        /// </summary>
        internal void GetData(FlowPressData fpd, TempHumidData thd, double inletTemperature, double inletRelHumidity, string[] calcStrings, double[] kHW,
            string[] models, int used, int ahuInspSide)
        {
            // An inlet state given for the duct cooler replaces the air leaving the heat exchanger.
            if (thd.DuctAirCoolerInletTemp != 0 && thd.DuctAirCoolerInletRH != 0)
            {
                inletTemperature = thd.DuctAirCoolerInletTemp;
                inletRelHumidity = thd.DuctAirCoolerInletRH;
            }
            // Outlet equals inlet until a rating succeeds, so empty calc strings or null water
            // replies report pass-through air.
            OutletTemperature = inletTemperature;
            OutletRelHumidity = inletRelHumidity;
            for (int i = 0; i < calcStrings.Length; i++)
            {
                // Empty entries are skipped, so the list may hold gaps for sizes the unit does not
                // have.
                if (string.IsNullOrEmpty(calcStrings[i])) continue;
                // Set before rating so that the refrigerant rating and CoilData carry this size's
                // name.
                Model = models[i];
                if (used == 1)
                {
                    // Any nonzero air-out parameter type is passed as 1. atMax comes back true
                    // when this size was rated at its limit without meeting the target.
                    var r = WaterCoilRating.Rate(calcStrings[i], fpd.SupplyFlow, inletTemperature, inletRelHumidity, thd.AirOutParameterValue,
                        thd.AirOutParameterType == 0 ? 0 : 1, thd.CoilTempIn, thd.CoilTempOut, thd.FluidTypeCoolerOrRefrigerant, thd.GlycolRatio,
                        ahuInspSide - 1, out bool atMax);
                    // A null reply means this size could not be rated, and the loop moves on to
                    // the next one.
                    if (r == null) continue;
                    Warning = atMax ? "max" : null;
                    // The reply is a text array read at fixed positions; double.Parse uses the
                    // current culture here.
                    UsablePower = double.Parse(r[9]);
                    SensibleCapacity = double.Parse(r[12]);
                    LatentCapacity = double.Parse(r[37]);
                    WaterFlowRate = double.Parse(r[24]);
                    HydrPressDrop = double.Parse(r[27]);
                    CondensateFlowRate = double.Parse(r[15]);
                    OutletTemperature = double.Parse(r[18]);
                    OutletRelHumidity = double.Parse(r[19]);
                    AirPressDrop = double.Parse(r[13]);
                    DryAirPressureDrop = double.Parse(r[14]);
                    AirVelocity = double.Parse(r[8]);
                    ConnectionSizeOut = r[35];
                    CoilData = new CoilData(double.Parse(r[25]), double.Parse(r[31]), double.Parse(r[30]), Int32.Parse(r[28]), Int32.Parse(r[29]), r[32],
                        Int32.Parse(r[4]), Int32.Parse(r[5]), Int32.Parse(r[6]), Model);
                    // Meeting the target ends the search. Otherwise the next non-empty size
                    // overwrites every field.
                    if (!atMax) return;
                }
                else
                {
                    // Evaporator mode rates at thd.CoilTempOut, condenser mode at thd.CoilTempIn;
                    // the evaporator flag is true only for used 2.
                    var r = new FreonCoilRating(calcStrings[i], Model, fpd.SupplyFlow, inletTemperature, inletRelHumidity,
                        used == 2 ? thd.CoilTempOut : thd.CoilTempIn, used == 2, thd.Superheating, thd.Supercooling);
                    UsablePower = r.Capacity;
                    SensibleCapacity = r.Sensible;
                    LatentCapacity = r.Latent;
                    WaterFlowRate = r.RefrigerantFlow;
                    HydrPressDrop = r.RefrigerantPressDrop;
                    CondensateFlowRate = r.Condensate;
                    OutletTemperature = r.OutletTemperature;
                    OutletRelHumidity = r.OutletRelHumidity;
                    AirPressDrop = r.PressDrop;
                    DryAirPressureDrop = r.DryPressDrop;
                    AirVelocity = r.Velocity;
                    ConnectionSizeOut = r.SuctionConnection;
                    CoilData = r.CoilData;
                    // The smallest DCF that cools the air to the set point is enough; if none does: "max".
                    if (used != 2 || OutletTemperature <= thd.AirOutParameterValue) return;
                    Warning = "max";
                }
            }
        }
    }
}
