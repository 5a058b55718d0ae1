namespace AKompakt.Structures
{
    using AKompakt.Classes;
    using Newtonsoft.Json;

    /// <summary>
    /// Report data of a Kompakt (non-residential) unit: the common product data and the thermal
    /// efficiency of its heat recovery, rated at the nominal flows under the reference conditions the
    /// Domekt report uses (7 °C / 80 % outdoor, 20 °C / 37.7 % room).
    /// </summary>
    public class KompaktSpecificData : EuroData
    {
        [JsonProperty("ThermalEfficiency")]
        public double ThermalEfficiency { get; private set; }

        public KompaktSpecificData()
        {
        }

        public KompaktSpecificData(ObrobexAhu ahu, string heatExchCalcString, int heatExchManufacturer) : base(ahu)
        {
            var flows = ahu.CalculationUnitData.UnitOperationData.WinterFlowPressData.IsUsed
                ? ahu.CalculationUnitData.UnitOperationData.WinterFlowPressData
                : ahu.CalculationUnitData.UnitOperationData.SummerFlowPressData;
            var heData = new HeatExchangerData();
            int compressor = 0;
            heData.GetData(new FlowPressData(flows.SupplyFlow, 0, flows.ExhaustFlow, 0, true), new TempHumidData(7, 80, 20, 37.7, 0, 0, false),
                heatExchManufacturer, heatExchCalcString, "", ahu.SelectUnitData.AhuOptionsData.RotorWave, true, false, false, 0, 0, false,
                ahu.SelectUnitData.AhuShortCode, ref compressor, false, 0, true);
            ThermalEfficiency = heData.SupplyDryTempEfficiency;
        }
    }
}
