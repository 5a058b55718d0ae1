/*
 * Collects the results of one unit calculation, split by winter and summer. SetUnitOperationData
 * attaches the operating data. SetWinterMode and SetSummerMode create each season's empty
 * component objects, which must exist before results are written into them. The two seasons hold
 * different component sets.
 */
namespace AKompakt.Structures
{
    using AKompakt.Classes;
    using Newtonsoft.Json;

    /// <summary>
    /// Results of one unit calculation, per season. SetWinterMode and SetSummerMode create the
    /// season's component objects, which the calculation then fills; a season not calculated keeps
    /// null objects.
    /// </summary>
    public class CalculationUnitData
    {
        /// <summary>
        /// ErrorCode is the only property here with a public setter. Every other property is
        /// written only through the internal Set methods in this class, or by the serializer.
        /// </summary>
        [JsonProperty("ErrorCode")]
        public int ErrorCode { get; set; }

        [JsonProperty("UnitOperationData")]
        public UnitOperationData UnitOperationData { get; private set; }

        [JsonProperty("WinterHed")]
        public HeatExchangerData WinterHed { get; private set; }

        [JsonProperty("SummerHed")]
        public HeatExchangerData SummerHed { get; private set; }

        [JsonProperty("WinterVd")]
        public VentilatorData WinterVd { get; private set; }

        [JsonProperty("SummerVd")]
        public VentilatorData SummerVd { get; private set; }

        [JsonProperty("WinterHcd")]
        public HeaterCoolerData WinterHcd { get; private set; }

        [JsonProperty("SummerHcd")]
        public HeaterCoolerData SummerHcd { get; private set; }

        /// <summary>
        /// Only winter has a pre-heater, and only summer has SummerDCWDCF. So each season's method
        /// creates seven objects, but not the same seven.
        /// </summary>
        [JsonProperty("WinterPreHeater")]
        public PreHeaterData WinterPreHeater { get; private set; }

        [JsonProperty("WinterDuctChangeoverDHCW")]
        public DuctChangeoverData WinterDuctChangeoverDHCW { get; private set; }

        [JsonProperty("SummerDuctChangeoverDHCW")]
        public DuctChangeoverData SummerDuctChangeoverDHCW { get; private set; }

        [JsonProperty("SummerDCWDCF")]
        public DuctAirCoolerData SummerDCWDCF { get; private set; }

        [JsonProperty("WinterDX")]
        public DxCoilData WinterDX { get; private set; }

        [JsonProperty("SummerDX")]
        public DxCoilData SummerDX { get; private set; }

        [JsonProperty("WinterPPU")]
        public PpuData WinterPPU { get; private set; }

        [JsonProperty("SummerPPU")]
        public PpuData SummerPPU { get; private set; }

        internal void SetUnitOperationData(UnitOperationData unitOperationData)
        {
            UnitOperationData = unitOperationData;
        }

        /// <summary>
        /// Every call replaces all seven winter objects with fresh ones. Calling it again after the
        /// calculation has filled them discards those results.
        /// </summary>
        internal void SetWinterMode()
        {
            WinterHed = new HeatExchangerData();
            WinterVd = new VentilatorData();
            WinterHcd = new HeaterCoolerData();
            WinterPreHeater = new PreHeaterData();
            WinterDuctChangeoverDHCW = new DuctChangeoverData();
            WinterDX = new DxCoilData();
            WinterPPU = new PpuData();
        }

        /// <summary>
        /// Touches only summer properties, and SetWinterMode touches only winter ones. Neither
        /// overwrites the other's objects, so the two can be called in either order.
        /// </summary>
        internal void SetSummerMode()
        {
            SummerHed = new HeatExchangerData();
            SummerVd = new VentilatorData();
            SummerHcd = new HeaterCoolerData();
            SummerDuctChangeoverDHCW = new DuctChangeoverData();
            SummerDCWDCF = new DuctAirCoolerData();
            SummerDX = new DxCoilData();
            SummerPPU = new PpuData();
        }
    }
}
