// Stand-in for the coil library CalcCoil (not to be had): the air side data every coil carries.
namespace CalcCoil
{
    public partial class AirParameters
    {
        /// <summary>°C</summary>
        public double? Temperature;
        /// <summary>%</summary>
        public double? RelHumidity;
    }

    public partial class CoilInputData
    {
        public AirParameters AirParametersIn = new AirParameters();
        public AirParameters AirParametersOut = new AirParameters();
        /// <summary>Pa</summary>
        public double AtmPressure = 101325;
    }

    public partial class CoilUsageData
    {
        /// <summary>W, positive for heating and for cooling</summary>
        public double CoilCapacity;
        /// <summary>m³/h</summary>
        public double AirVolFlowrate;
        /// <summary>kg/h</summary>
        public double CondensateFlowRate;
    }

    public partial class GenericCoil
    {
        public CoilInputData InputData = new CoilInputData();
        public CoilUsageData UsageData = new CoilUsageData();
    }
}

namespace CalcCoil.Coils.Water
{
    // The callers import this namespace; no water coil member is called from it yet.
    internal static class NamespaceMarker { }
}
