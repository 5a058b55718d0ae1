namespace CalvoNor.Net {
	/// <summary>
	/// The unit system that is derived from a SI unit site but modified by user preferences.
	/// </summary>
	internal class SiUnitSystem : UnitSystem {
		public SiUnitSystem(string id, PhysicalQuantityGroupCollection groups, bool sim3SActive, bool siwetbulbActive, bool siKgPerHourActive)
			: base(id, groups) {
			if (sim3SActive) {
				OverridePhysicalQuantityDescription(PhysicalQuantityType.AirVolume, "m3s");
			}
			if (siKgPerHourActive) {
				OverridePhysicalQuantityDescription(PhysicalQuantityType.AirMass, "kgh");
			}
			if (siwetbulbActive) {
				AlternativeHumidityInputType = AlternativeHumidityInputType.WetBulbTemperature;
			}
		}
		public override string DisplayName {
			get {
				return "SI";
			}
		}
	}
}
