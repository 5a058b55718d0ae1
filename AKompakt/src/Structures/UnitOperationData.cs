/*
 * Groups one flow/pressure record and one temperature/humidity record for each of winter and
 * summer, fixed at construction and serialized by Json.NET. EuroData reads the winter IsUsed flag
 * and the summer DuctChangeoverDHCW flag through a member of this name.
 */
namespace AKompakt.Structures
{
    using Newtonsoft.Json;

    /// <summary>
    /// Holds the desired flow/pressure and temperature/humidity data for winter and summer periods.
    /// </summary>
    public class UnitOperationData
    {
        [JsonProperty("WinterFlowPressData")]
        public FlowPressData WinterFlowPressData { get; private set; }

        [JsonProperty("WinterTempHumidData")]
        public TempHumidData WinterTempHumidData { get; private set; }

        [JsonProperty("SummerFlowPressData")]
        public FlowPressData SummerFlowPressData { get; private set; }

        [JsonProperty("SummerTempHumidData")]
        public TempHumidData SummerTempHumidData { get; private set; }

        public UnitOperationData(
            FlowPressData winterFlowPressData, 
            TempHumidData winterTempHumidData, 
            FlowPressData summerFlowPressData, 
            TempHumidData summerTempHumidData)
        {
            // The references are stored as given, without null checks. The parameterless
            // FlowPressData and TempHumidData constructors produce all-zero records that can be
            // passed for a period with no data.
            WinterFlowPressData = winterFlowPressData;
            WinterTempHumidData = winterTempHumidData;
            SummerFlowPressData = summerFlowPressData;
            SummerTempHumidData = summerTempHumidData;
        }
    }
}
