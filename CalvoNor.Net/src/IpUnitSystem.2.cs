/*
 * Builds the IP unit system: starting from each group's default description, it swaps in the
 * descriptions named by these ids for most quantity types and makes wet-bulb temperature the
 * alternative humidity input. Temperature keeps its default description when the Celsius
 * preference is on.
 */
namespace CalvoNor.Net {
	/// <summary>
	/// The unit system that is derived from a IP unit site but modified by user preferences.
	/// </summary>
	internal class IpUnitSystem : UnitSystem {
		public IpUnitSystem(string id, PhysicalQuantityGroupCollection groups, bool usCelciusActive)
			: base(id, groups) {
			// Only with the Celsius preference off is the temperature description replaced by the
			// "F" one.
			if (!usCelciusActive) {
				OverridePhysicalQuantityDescription(PhysicalQuantityType.Temperature, "F");
			}
			OverridePhysicalQuantityDescription(PhysicalQuantityType.AbsoluteHumidity, "grlb");
			OverridePhysicalQuantityDescription(PhysicalQuantityType.Enthalpy, "btulb");
			OverridePhysicalQuantityDescription(PhysicalQuantityType.AirVolume, "cfm");
			OverridePhysicalQuantityDescription(PhysicalQuantityType.AirMass, "lbmin");
			OverridePhysicalQuantityDescription(PhysicalQuantityType.Density, "lbft3");
			OverridePhysicalQuantityDescription(PhysicalQuantityType.Power, "btuh");
			// Pressure loss and pressure difference use the same description id, so both display
			// alike.
			OverridePhysicalQuantityDescription(PhysicalQuantityType.PressureLoss, "inwc");
			OverridePhysicalQuantityDescription(PhysicalQuantityType.FaceVelocity, "ftmin");
			OverridePhysicalQuantityDescription(PhysicalQuantityType.Condensate, "usgalh");
			OverridePhysicalQuantityDescription(PhysicalQuantityType.HeightAboveSeaLevel, "ft");
			OverridePhysicalQuantityDescription(PhysicalQuantityType.AirPressure, "psi");
			OverridePhysicalQuantityDescription(PhysicalQuantityType.PressureDifference, "inwc");
			OverridePhysicalQuantityDescription(PhysicalQuantityType.WaterDemand, "lbh");
			OverridePhysicalQuantityDescription(PhysicalQuantityType.Weight, "lb");
			OverridePhysicalQuantityDescription(PhysicalQuantityType.Length, "in");
			// Replaces the RelativeHumidity value that the base constructor sets.
			AlternativeHumidityInputType = AlternativeHumidityInputType.WetBulbTemperature;
		}
		public override string DisplayName {
			get {
				return "IP";
			}
		}
	}
}
