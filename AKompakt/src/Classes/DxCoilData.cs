using AKompakt.Structures;
using Newtonsoft.Json;

namespace AKompakt.Classes
{
    /// <summary>
    /// Direct expansion coil after the heat exchanger: evaporator in summer at the given evaporating
    /// temperature, condenser in winter at the winter condensing temperature. Without DX the object
    /// stays empty, with a zero pressure drop. Warning "max": the set point is not reached.
    /// </summary>
    public class DxCoilData
    {
        [JsonProperty("UsablePower")]
        public double UsablePower { get; private set; } // kW

        [JsonProperty("SensibleCapacity")]
        public double SensibleCapacity { get; private set; } // kW

        [JsonProperty("LatentCapacity")]
        public double LatentCapacity { get; private set; } // kW

        [JsonProperty("WaterFlowRate")]
        public double WaterFlowRate { get; private set; } // refrigerant, kg/s

        [JsonProperty("HydrPressDrop")]
        public double HydrPressDrop { get; private set; } // refrigerant, kPa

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
        public string ConnectionSizeOut { get; private set; } // mm

        [JsonProperty("CoilData")]
        public CoilData CoilData { get; private set; } = new CoilData(0, 0, 0, 0, 0, null, 0, 0, 0, null);

        [JsonProperty("Warning")]
        public string Warning { get; private set; }

        internal void GetData(FlowPressData fpd, TempHumidData thd, HeatExchangerData hed, string calcString, double kHW, string model, int inspSide, bool winter)
        {
            OutletTemperature = hed.SupplyOutletTemperature;
            OutletRelHumidity = hed.SupplyOutletRelHumidity;
            AirPressDrop = DryAirPressureDrop = kHW * fpd.SupplyFlow * fpd.SupplyFlow;
            if (string.IsNullOrEmpty(calcString)) return;
            var r = new FreonCoilRating(calcString, model, fpd.SupplyFlow, hed.SupplyOutletTemperature, hed.SupplyOutletRelHumidity,
                winter ? thd.WinterCondensingTemperature : thd.CoilTempOut, !winter, thd.Superheating, thd.Supercooling);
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
            // "max": the coil does not bring the air to the set point.
            if (winter ? OutletTemperature < thd.AirOutParameterValue : OutletTemperature > thd.AirOutParameterValue) Warning = "max";
        }
    }
}
