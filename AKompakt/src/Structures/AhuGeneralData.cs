/*
 * Holds the general data of one unit as a record that Newtonsoft.Json writes and reads under fixed
 * JSON names. The single constructor sets every value. After that, only MaxCurrent can be changed
 * from outside, while the other setters stay private.
 */
namespace AKompakt.Structures
{
    using AKompakt.Enums;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    /// <summary>
    /// General data of the selected unit from the database. MaxCurrent must stay serialized right
    /// before Dimensions: FullCalculate rewrites the text between them for RHP units.
    /// </summary>
    public class AhuGeneralData
    {
        /// <summary>
        /// Each JsonProperty gives its JSON key explicitly, so renaming a C# property keeps the
        /// key. None of them sets an Order, so the JSON text follows the declaration order in this
        /// class.
        /// </summary>
        [JsonProperty("Color")]
        public string Color { get; private set; }

        [JsonProperty("Mass")]
        public double Mass { get; private set; }

        [JsonProperty("SupplyVoltage")]
        public string SupplyVoltage { get; private set; }

        /// <summary>
        /// MaxCurrent is the only property with a public setter, so code outside the class can
        /// replace it after construction. Every other value can be changed only by the constructor
        /// or by the serializer through a private setter.
        /// </summary>
        [JsonProperty("MaxCurrent")]
        public double MaxCurrent { get; set; }

        [JsonProperty("Dimensions")]
        public string Dimensions { get; private set; }

        [JsonProperty("DuctConnection")]
        public string DuctConnection { get; private set; }

        [JsonProperty("PanelThickness")]
        public int PanelThickness { get; private set; }

        /// <summary>
        /// StringEnumConverter writes the enum member's name rather than its number. Renaming a
        /// FilterClass or FilterType member therefore changes the JSON text, and text holding the
        /// old name will not read back.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("FilterClassSupply")]
        public FilterClass FilterClassSupply { get; private set; }

        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("FilterClassExhaust")]
        public FilterClass FilterClassExhaust { get; private set; }

        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("FilterType")]
        public FilterType FilterType { get; private set; }

        [JsonProperty("FilterDimensions")]
        public string FilterDimensions { get; private set; }

        [JsonProperty("FilterArea")]
        public double FilterArea { get; private set; }

        [JsonProperty("Sketch")]
        public string Sketch { get; private set; }

        [JsonProperty("MaxFlowIsLipduko")]
        public int MaxFlowIsLipduko { get; private set; }

        [JsonProperty("FanId")]
        public string FanId { get; private set; }

        [JsonProperty("FanManufacturer")]
        public int FanManufacturer { get; private set; }

        /// <summary>
        /// The class has no parameterless constructor, so Newtonsoft.Json must deserialize through
        /// this one. It matches each parameter to a JSON key by name, ignoring case, which means
        /// renaming a parameter leaves its value unfilled by this constructor.
        /// </summary>
        public AhuGeneralData(string color, double mass, string supplyVoltage, double maxCurrent, string dimensions, string ductConnection,
            int panelThickness, FilterClass filterClassSupply, FilterClass filterClassExhaust, FilterType filterType, string filterDimensions,
            double filterArea, string sketch, int maxFlowIsLipduko, string fanId, int fanManufacturer)
        {
            Color = color;
            Mass = mass;
            SupplyVoltage = supplyVoltage;
            MaxCurrent = maxCurrent;
            Dimensions = dimensions;
            DuctConnection = ductConnection;
            PanelThickness = panelThickness;
            FilterClassSupply = filterClassSupply;
            FilterClassExhaust = filterClassExhaust;
            FilterType = filterType;
            FilterDimensions = filterDimensions;
            FilterArea = filterArea;
            Sketch = sketch;
            MaxFlowIsLipduko = maxFlowIsLipduko;
            FanId = fanId;
            FanManufacturer = fanManufacturer;
        }
    }
}
