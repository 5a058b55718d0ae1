/*
 * Holds the ten option enums chosen for one unit. The constructor sets them once, and they are
 * read-only from outside. Json.NET writes them as enum names. SelectUnitData stores an instance
 * through SetAhuOptionsData, and EuroData reads AhuType and AhuMotor from it to derive the
 * typology, drive type and internal leakage limit.
 */
namespace AKompakt.Structures
{
    using AKompakt.Enums;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    public class AhuOptionsData
    {
        /// <summary>
        /// Every enum property carries StringEnumConverter, so the JSON holds the member name
        /// rather than its integer, and reading expects those names. Renaming an enum member
        /// therefore changes the JSON.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("AhuClass")]
        public AhuClass AhuClass { get; private set; }

        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("AhuType")]
        public AhuType AhuType { get; private set; }

        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("AhuVersion")]
        public AhuVersion AhuVersion { get; private set; }

        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("AhuHeater")]
        public AhuHeater AhuHeater { get; private set; }

        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("AhuInspSide")]
        public AhuInspSide AhuInspSide { get; private set; }

        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("AhuMotor")]
        public AhuMotor AhuMotor { get; private set; }

        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("AhuController")]
        public AhuController AhuController { get; private set; }

        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("RotorWave")]
        public RotorWave RotorWave { get; private set; }

        /// <summary>
        /// Supply and exhaust filters share the FilterClass enum but are set independently by the
        /// last two constructor arguments.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("FilterClassSupply")]
        public FilterClass FilterClassSupply { get; private set; }

        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("FilterClassExhaust")]
        public FilterClass FilterClassExhaust { get; private set; }

        /// <summary>
        /// The class has no parameterless constructor, so Json.NET uses this one when reading. It
        /// matches each parameter to a JSON property by name, ignoring case.
        /// </summary>
        public AhuOptionsData(
            AhuClass ahuClass,
            AhuType ahuType,
            AhuVersion ahuVersion,
            AhuHeater ahuHeater,
            AhuInspSide ahuInspSide,
            AhuMotor ahuMotor,
            AhuController ahuController,
            RotorWave rotorWave,
            FilterClass filterClassSupply,
            FilterClass filterClassExhaust)
        {
            AhuClass = ahuClass;
            AhuType = ahuType;
            AhuVersion = ahuVersion;
            AhuHeater = ahuHeater;
            AhuInspSide = ahuInspSide;
            AhuMotor = ahuMotor;
            AhuController = ahuController;
            RotorWave = rotorWave;
            FilterClassSupply = filterClassSupply;
            FilterClassExhaust = filterClassExhaust;
        }
    }
}
