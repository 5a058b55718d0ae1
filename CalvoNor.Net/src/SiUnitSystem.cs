/*
 * Unit system displayed as "SI" whose constructor flags switch air volumes and air mass to
 * alternative descriptions and humidity input to wet-bulb temperature; all flags false keeps the
 * base configuration.
 */
namespace CalvoNor.Net
{
	class SiUnitSystem : UnitSystem
	{
		public SiUnitSystem(string id, PhysicalQuantityGroupCollection groups, bool sim3SActive, bool siwetbulbActive, bool siKgPerHourActive)
			: base (id, groups)
		{
			if (sim3SActive)
			{
				OverridePhysicalQuantityDescription(PhysicalQuantityType.AirVolume, "m3s");
				OverridePhysicalQuantityDescription(PhysicalQuantityType.StandardAirVolume, "m3s");
			}

			if (siKgPerHourActive)
			{
				OverridePhysicalQuantityDescription(PhysicalQuantityType.AirMass, "kgh");
			}

			if (siwetbulbActive)
			{
				this.AlternativeHumidityInputType = AlternativeHumidityInputType.WetBulbTemperature;
			}
		}

		public override string DisplayName
		{
			get
			{
				return "SI";
			}
		}
	}
}
