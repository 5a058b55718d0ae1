/*
 * Holds supply and exhaust flow and pressure for one operating period, with IsUsed marking whether
 * that period applies. EuroData reads IsUsed on the winter instance to choose between the winter
 * and summer compressor type.
 */
namespace AKompakt.Structures
{
    using Newtonsoft.Json;

    public class FlowPressData
    {
        [JsonProperty("IsUsed")]
        public bool IsUsed { get; private set; }

        [JsonProperty("SupplyFlow")]
        public int SupplyFlow { get; private set; }

        [JsonProperty("SupplyPress")]
        public int SupplyPress { get; private set; }

        [JsonProperty("ExhaustFlow")]
        public int ExhaustFlow { get; private set; }

        [JsonProperty("ExhaustPress")]
        public int ExhaustPress { get; private set; }

        public FlowPressData()
            : this(0, 0, 0, 0, false)
        {
        }

        public FlowPressData(int supplyFlow, int supplyPress, int exhaustFlow, int exhaustPress, bool isUsed)
        {
            // An unused period discards the given values. For example, new FlowPressData(500, 200,
            // 450, 180, false) leaves IsUsed false and all four numbers 0, the same as the
            // parameterless constructor.
            if (!isUsed)
            {
                return;
            }

            IsUsed = true;
            SupplyFlow = supplyFlow;
            SupplyPress = supplyPress;
            ExhaustFlow = exhaustFlow;
            ExhaustPress = exhaustPress;
        }
    }
}
