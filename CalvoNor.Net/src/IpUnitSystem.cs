/*
 * Builds the IP unit system: starting from the default description of every group, it replaces
 * most quantities with the description ids listed here and switches the alternative humidity input
 * to wet-bulb temperature.
 */
namespace CalvoNor.Net
{
    internal class IpUnitSystem : UnitSystem
    {
        public IpUnitSystem(string id, PhysicalQuantityGroupCollection groups, bool usCelciusActive)
            : base(id, groups)
        {
            // Temperature keeps the group's default description when usCelciusActive is set;
            // otherwise it is switched to the F description.
            if (!usCelciusActive)
            {
                OverridePhysicalQuantityDescription(PhysicalQuantityType.Temperature, "F");
            }

            // Each id is looked up in the shared groups by OverridePhysicalQuantityDescription, so
            // it must name a description registered there for that type.
            OverridePhysicalQuantityDescription(PhysicalQuantityType.AbsoluteHumidity, "grlb");
            OverridePhysicalQuantityDescription(PhysicalQuantityType.Enthalpy, "btulb");
            OverridePhysicalQuantityDescription(PhysicalQuantityType.AirVolume, "cfm");
            OverridePhysicalQuantityDescription(PhysicalQuantityType.StandardAirVolume, "scfm");
            OverridePhysicalQuantityDescription(PhysicalQuantityType.AirMass, "lbmin");
            OverridePhysicalQuantityDescription(PhysicalQuantityType.Density, "lbft3");
            OverridePhysicalQuantityDescription(PhysicalQuantityType.Power, "btuh");
            OverridePhysicalQuantityDescription(PhysicalQuantityType.PressureLoss, "inwc");
            OverridePhysicalQuantityDescription(PhysicalQuantityType.FaceVelocity, "ftmin");
            OverridePhysicalQuantityDescription(PhysicalQuantityType.Condensate, "usgalh");
            OverridePhysicalQuantityDescription(PhysicalQuantityType.HeightAboveSeaLevel, "ft");
            OverridePhysicalQuantityDescription(PhysicalQuantityType.AirPressure, "psi");
            OverridePhysicalQuantityDescription(PhysicalQuantityType.PressureDifference, "inwc");
            OverridePhysicalQuantityDescription(PhysicalQuantityType.WaterDemand, "lbh");
            OverridePhysicalQuantityDescription(PhysicalQuantityType.Weight, "lb");
            OverridePhysicalQuantityDescription(PhysicalQuantityType.Length, "in");
            // Replaces the RelativeHumidity value set by the base constructor.
            AlternativeHumidityInputType = AlternativeHumidityInputType.WetBulbTemperature;
        }

        /// <summary>
        /// Fixed name, the same text as the id passed in by GlobalUnitSystemManager.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                return "IP";
            }
        }
    }
}
