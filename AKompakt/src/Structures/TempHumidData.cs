/*
 * Holds the temperature, humidity, coil, cooler, fluid, sound absorber and valve settings for one
 * operating period, all passed to one constructor and serialized under fixed JSON names.
 * UnitOperationData keeps one instance for winter and one for summer, and EuroData reads
 * DuctChangeoverDHCW from the summer instance when choosing the cooler code. Outdoor temperature
 * and humidity are public fields, so they can change after construction, while every other value
 * is fixed by the constructor.
 */
namespace AKompakt.Structures
{
    using Newtonsoft.Json;

    public class TempHumidData
    {
        /// <summary>
        /// OutdoorTemp and OutdoorRh are plain public fields rather than private-set properties, so
        /// any code holding the object can overwrite them. Json.NET still reads and writes them
        /// under their attribute names.
        /// </summary>
        [JsonProperty("OutdoorTemp")]
        public double OutdoorTemp;

        /// <summary>
        /// The member is spelled OutdoorRh but its JSON name is OutdoorRH, and readers of the JSON
        /// must use the JSON name.
        /// </summary>
        [JsonProperty("OutdoorRH")]
        public double OutdoorRh;

        [JsonProperty("RoomTemp")]
        public double RoomTemp { get; private set; }

        [JsonProperty("RoomRH")]
        public double RoomRh { get; private set; }

        [JsonProperty("TemperatureBeforeCoil")]
        public double TemperatureBeforeCoil { get; private set; }

        [JsonProperty("HumidityBeforeCoil")]
        public double HumidityBeforeCoil { get; private set; }

        /// <summary>
        /// Stored as given. Nothing in this class ties the before-coil values to this flag, so both
        /// are kept whether or not it is set.
        /// </summary>
        [JsonProperty("CalculateUsingTemperatureBeforeCoil")]
        public bool CalculateUsingTemperatureBeforeCoil { get; private set; }

        [JsonProperty("CoilTempIn")]
        public double CoilTempIn { get; private set; }

        [JsonProperty("CoilTempOut")]
        public double CoilTempOut { get; private set; }

        /// <summary>
        /// This is an int rather than a bool, so any integer passes through unchanged; the default
        /// is 0.
        /// </summary>
        [JsonProperty("DuctAirCoolerIsUsed")]
        public int DuctAirCoolerIsUsed { get; private set; }

        [JsonProperty("DuctAirCoolerInletTemp")]
        public double DuctAirCoolerInletTemp { get; private set; }

        [JsonProperty("DuctAirCoolerInletRH")]
        public double DuctAirCoolerInletRH { get; private set; }

        /// <summary>
        /// The fluid and refrigerant type codes are plain ints, copied without range checks.
        /// </summary>
        [JsonProperty("FluidType")]
        public int FluidType { get; private set; }

        [JsonProperty("FluidTypeCoolerOrRefrigerant")]
        public int FluidTypeCoolerOrRefrigerant { get; private set; }

        [JsonProperty("GlycolRatio")]
        public double GlycolRatio { get; private set; }

        [JsonProperty("GlycolRatioSummerChangeOver")]
        public double GlycolRatioSummerChangeOver { get; private set; }

        [JsonProperty("AirOutParameterValue")]
        public double AirOutParameterValue { get; private set; }

        [JsonProperty("SummerWaterInTemperatureChangeOver")]
        public double SummerWaterInTemperatureChangeOver { get; private set; }

        [JsonProperty("SummerWaterOutTemperatureChangeOver")]
        public double SummerWaterOutTemperatureChangeOver { get; private set; }

        [JsonProperty("SummerSetPointTemperatureChangeOver")]
        public double SummerSetPointTemperatureChangeOver { get; private set; }

        [JsonProperty("AirOutParameterType")]
        public int AirOutParameterType { get; private set; }

        [JsonProperty("SoundAbsorberSupplyInlet")]
        public bool SoundAbsorberSupplyInlet { get; private set; }

        [JsonProperty("SoundAbsorberSupplyOutlet")]
        public bool SoundAbsorberSupplyOutlet { get; private set; }

        [JsonProperty("SoundAbsorberExhaustInlet")]
        public bool SoundAbsorberExhaustInlet { get; private set; }

        [JsonProperty("SoundAbsorberExhaustOutlet")]
        public bool SoundAbsorberExhaustOutlet { get; private set; }

        /// <summary>
        /// This is the only setting whose default is not zero or false: omitting ppuValveType gives
        /// 2.
        /// </summary>
        [JsonProperty("PPUvalveType")]
        public int PPUvalveType { get; private set; }

        /// <summary>
        /// EuroData checks this flag on the summer instance only after the unit's own cooler type
        /// has matched neither of its cases.
        /// </summary>
        [JsonProperty("DuctChangeoverDHCW")]
        public bool DuctChangeoverDHCW { get; private set; }

        [JsonProperty("WinterCondensingTemperature")]
        public double WinterCondensingTemperature { get; private set; }

        [JsonProperty("CoolerAirOutParameterValueWinter")]
        public double CoolerAirOutParameterValueWinter { get; private set; }

        [JsonProperty("CoolerAirOutParameterTypeWinter")]
        public int CoolerAirOutParameterTypeWinter { get; private set; }

        [JsonProperty("Supercooling")]
        public double Supercooling { get; private set; }

        [JsonProperty("Superheating")]
        public double Superheating { get; private set; }

        /// <summary>
        /// Filled from the last parameter, summerElectricHeaterSetPoint, so a search by the
        /// parameter name will not find this property.
        /// </summary>
        [JsonProperty("ElectricHeaterSummerDryingSetPoint")]
        public double ElectricHeaterSummerDryingSetPoint { get; private set; }

        /// <summary>
        /// The 13 positional values fill outsideTemp through summerSetPointTemperatureChangeOver,
        /// with false landing on calculateUsingTemperatureBeforeCoil. Every later parameter takes
        /// its default, so the result is all zero and false except PPUvalveType, which is 2.
        /// </summary>
        public TempHumidData()
            : this(0, 0, 0, 0, 0, 0, false, 0, 0, 0, 0, 0, 0)
        {
        }

        /// <summary>
        /// Parameters named outside and inside are stored as Outdoor and Room. Only the first 7
        /// are required, and the rest use defaults, so existing calls keep working when new
        /// trailing options are added.
        /// </summary>
        public TempHumidData(
            double outsideTemp, 
            double outsideRh, 
            double insideTemp, 
            double insideRh,
            double temperatureBeforeCoil,
            double humidityBeforeCoil,
            bool calculateUsingTemperatureBeforeCoil,
            double coilTempIn = 0,
            double coilTempOut = 0,
            double airOutParameterValue = 0,
            double summerWaterInTemperatureChangeOver = 0,
            double summerWaterOutTemperatureChangeOver = 0,
            double summerSetPointTemperatureChangeOver = 0,
            int ductAirCoolerIsUsed = 0,
            double ductAirCoolerInletTemp = 0,
            double ductAirCoolerInletRH = 0,
            int fluidType = 0,
            int fluidTypeCoolerOrRefrigerant = 0,
            double glycolRatio = 0,
            double glycolRatioSummerChangeOver = 0,
            int airOutParameterType = 0,
            bool soundAbsorberSupplyInlet = false,
            bool soundAbsorberSupplyOutlet = false,
            bool soundAbsorberExhaustInlet = false,
            bool soundAbsorberExhaustOutlet = false,
            int ppuValveType = 2,
            bool ductChangeoverDHCW = false,
            double winterCondensingTemperature = 0,
            double coolerAirOutParameterValueWinter = 0,
            int coolerAirOutParameterTypeWinter = 0,
            double supercooling = 0,
            double superheating = 0,
            double summerElectricHeaterSetPoint = 0)
        {
            // Parameter order differs from property order: airOutParameterValue and the three
            // summer changeover values come right after the coil temperatures, while
            // airOutParameterType comes much later. Positional callers must follow the parameter
            // list, not the property list.
            OutdoorTemp = outsideTemp;
            OutdoorRh = outsideRh;
            RoomTemp = insideTemp;
            RoomRh = insideRh;
            TemperatureBeforeCoil = temperatureBeforeCoil;
            HumidityBeforeCoil = humidityBeforeCoil;
            CalculateUsingTemperatureBeforeCoil = calculateUsingTemperatureBeforeCoil;
            CoilTempIn = coilTempIn;
            CoilTempOut = coilTempOut;
            AirOutParameterValue = airOutParameterValue;
            SummerWaterInTemperatureChangeOver = summerWaterInTemperatureChangeOver;
            SummerWaterOutTemperatureChangeOver = summerWaterOutTemperatureChangeOver;
            SummerSetPointTemperatureChangeOver = summerSetPointTemperatureChangeOver;
            DuctAirCoolerIsUsed = ductAirCoolerIsUsed;
            DuctAirCoolerInletTemp = ductAirCoolerInletTemp;
            DuctAirCoolerInletRH = ductAirCoolerInletRH;
            FluidType = fluidType;
            FluidTypeCoolerOrRefrigerant = fluidTypeCoolerOrRefrigerant;
            GlycolRatio = glycolRatio;
            GlycolRatioSummerChangeOver = glycolRatioSummerChangeOver;
            AirOutParameterType = airOutParameterType;
            SoundAbsorberSupplyInlet = soundAbsorberSupplyInlet;
            SoundAbsorberSupplyOutlet = soundAbsorberSupplyOutlet;
            SoundAbsorberExhaustInlet = soundAbsorberExhaustInlet;
            SoundAbsorberExhaustOutlet = soundAbsorberExhaustOutlet;
            // An explicitly passed value, including 0, replaces the default of 2.
            PPUvalveType = ppuValveType;
            DuctChangeoverDHCW = ductChangeoverDHCW;
            WinterCondensingTemperature = winterCondensingTemperature;
            CoolerAirOutParameterValueWinter = coolerAirOutParameterValueWinter;
            CoolerAirOutParameterTypeWinter = coolerAirOutParameterTypeWinter;
            Supercooling = supercooling;
            Superheating = superheating;
            ElectricHeaterSummerDryingSetPoint = summerElectricHeaterSetPoint;
        }
    }
}
