/*
 * Builds the fixed set of unit groups the program offers, one PhysicalQuantityGroup per
 * PhysicalQuantityType, and exposes them by type and by enumeration. The constructor calls each
 * private Create method. Each method makes a group, whose constructor adds the default unit and
 * precision, and then adds alternative units, each with an ID, label, precision and converter.
 * Each group is stored under its own Type property, not under the name of the method that built
 * it. After the constructor, this class adds and removes no groups.
 */
namespace CalvoNor.Net
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// List of different units which use repreents a generic value (temerature, etc.)
    /// </summary>
    internal class PhysicalQuantityGroupCollection : IEnumerable<PhysicalQuantityGroup>
    {
        /// <summary>
        /// The containing groups of units organized by PhysicalQuantityType
        /// </summary>
        private readonly Dictionary<PhysicalQuantityType, PhysicalQuantityGroup> m_Groups;


        /// <summary>
        /// Dictionary.Add throws ArgumentException if two Create methods return the same Type, so
        /// all group types must differ. The call order sets no display order, because Dictionary
        /// enumeration order is unspecified.
        /// </summary>
        public PhysicalQuantityGroupCollection()
        {
            this.m_Groups = new Dictionary<PhysicalQuantityType, PhysicalQuantityGroup>();

            var temperatureGroup = this.CreateTemperature();
            this.m_Groups.Add(temperatureGroup.Type, temperatureGroup);

            var absoluteHumidityGroup = this.CreateAbsoluteHumidity();
            this.m_Groups.Add(absoluteHumidityGroup.Type, absoluteHumidityGroup);

            var enthalpyGroup = this.CreateEnthalpy();
            this.m_Groups.Add(enthalpyGroup.Type, enthalpyGroup);

            var airVolumeGroup = this.CreateAirVolume();
            this.m_Groups.Add(airVolumeGroup.Type, airVolumeGroup);

            var standardAirVolumeGroup = this.CreateStandardAirVolume();
            this.m_Groups.Add(standardAirVolumeGroup.Type, standardAirVolumeGroup);

            var airMassGroup = this.CreateAirMass();
            this.m_Groups.Add(airMassGroup.Type, airMassGroup);

            var densityGroup = this.CreateDensity();
            this.m_Groups.Add(densityGroup.Type, densityGroup);

            var powerGroup = this.CreatePower();
            this.m_Groups.Add(powerGroup.Type, powerGroup);

            var pressureLossGroup = this.CreatePressureLoss();
            this.m_Groups.Add(pressureLossGroup.Type, pressureLossGroup);

            var faceVelocityGroup = this.CreateFaceVelocity();
            this.m_Groups.Add(faceVelocityGroup.Type, faceVelocityGroup);

            var condensateGroup = this.CreateCondensate();
            this.m_Groups.Add(condensateGroup.Type, condensateGroup);

            var heightAboveSeaLevel = this.CreateHeightAboveSeaLevel();
            this.m_Groups.Add(heightAboveSeaLevel.Type, heightAboveSeaLevel);

            var airPressureGroup = this.CreateAirPressure();
            this.m_Groups.Add(airPressureGroup.Type, airPressureGroup);

            var pressureDifferenceGroup = this.CreatePressureDifference();
            this.m_Groups.Add(pressureDifferenceGroup.Type, pressureDifferenceGroup);

            var waterDemandGroup = this.CreateWaterDemand();
            this.m_Groups.Add(waterDemandGroup.Type, waterDemandGroup);

            var weightGroup = this.CreateWeight();
            this.m_Groups.Add(weightGroup.Type, weightGroup);

            // lengthGroup holds what CreateLength returns, a Conductibility group in W/mK, and
            // conductibilityGroup holds the Length group in mm. Because both are keyed by their
            // Type, lookups by type still reach the right units.
            var lengthGroup = this.CreateLength();
            this.m_Groups.Add(lengthGroup.Type, lengthGroup);

            var conductibilityGroup = this.CreateConductibility();
            this.m_Groups.Add(conductibilityGroup.Type, conductibilityGroup);
        }

        /// <summary>
        /// Throws KeyNotFoundException for a type that no Create method registered.
        /// </summary>
        public PhysicalQuantityGroup this[PhysicalQuantityType type]
        {
            get
            {
                return this.m_Groups[type];
            }
        }

        /// <summary>
        /// Yields groups in Dictionary order, which callers should not assume matches the
        /// constructor's order.
        /// </summary>
        public IEnumerator<PhysicalQuantityGroup> GetEnumerator()
        {
            return this.m_Groups.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.m_Groups.Values.GetEnumerator();
        }

        public int Count
        {
            get
            {
                return this.m_Groups.Count;
            }
        }

        /// <summary>
        /// Erzeugt die Einheiten für Temperatur
        /// </summary>
        private PhysicalQuantityGroup CreateTemperature()
        {
            // Default °C with precision 1. Both entries pass true for noSpaceBeforeUnit, and this
            // is the only group here that does.
            var unitGroup = new PhysicalQuantityGroup(PhysicalQuantityType.Temperature, "°C", 1, true);
            unitGroup.AddDescription("F", "°F", 1, new FahrenheitConverter(), true);
            return unitGroup;
        }

        /// <summary>
        /// Erzeugt die Einheiten für Absolute Feuchte
        /// </summary>
        private PhysicalQuantityGroup CreateAbsoluteHumidity()
        {
            var unitGroup = new PhysicalQuantityGroup(PhysicalQuantityType.AbsoluteHumidity, "g/kg", 2);
            // gr/lb uses a fixed factor of 7 with precision 1, one less than the default g/kg.
            unitGroup.AddDescription("grlb", "gr/lb", 1, new FactorConverter(7));
            return unitGroup;
        }

        /// <summary>
        /// Erzeugt die Einheiten für Enthalpie
        /// </summary>
        private PhysicalQuantityGroup CreateEnthalpy()
        {
            var unitGroup = new PhysicalQuantityGroup(PhysicalQuantityType.Enthalpy, "kJ/kg", 1);
            // Like temperature, enthalpy uses a dedicated converter class instead of
            // FactorConverter.
            unitGroup.AddDescription("btulb", "BTU/lb", 2, new BtuLbConverter());
            return unitGroup;
        }

        /// <summary>
        /// Einheiten für Luftvolumenstrom erzeugen
        /// </summary>
        private PhysicalQuantityGroup CreateAirVolume()
        {
            var airVolumeGroup = new PhysicalQuantityGroup(PhysicalQuantityType.AirVolume, "m³/h", 0);
            // The factor is computed as 1.0 / 3600, about 0.000278; the double casts avoid integer
            // division, which would give 0.
            airVolumeGroup.AddDescription("m3s", "m³/s", 3, new FactorConverter((double)1 / (double)3600));
            airVolumeGroup.AddDescription("cfm", "cfm", 0, new FactorConverter(0.5885783314180995));
            return airVolumeGroup;
        }

        /// <summary>
        /// Einheiten für Norm Luftvolumenstrom erzeugen
        /// </summary>
        private PhysicalQuantityGroup CreateStandardAirVolume()
        {
            var airVolumeGroup = new PhysicalQuantityGroup(PhysicalQuantityType.StandardAirVolume, "m³/h", 0);
            // Same factors as the air volume group; only the last ID and label differ, scfm
            // instead of cfm. IDs only need to be unique within a group, so "m3s" appears in both.
            airVolumeGroup.AddDescription("m3s", "m³/s", 3, new FactorConverter((double)1 / (double)3600));
            airVolumeGroup.AddDescription("scfm", "scfm", 0, new FactorConverter(0.5885783314180995));
            return airVolumeGroup;
        }

        /// <summary>
        /// Einheiten für Luftmassenstrom erzeugen
        /// </summary>
        private PhysicalQuantityGroup CreateAirMass()
        {
            var airMassGroup = new PhysicalQuantityGroup(PhysicalQuantityType.AirMass, "kg/s", 3);
            // Two extra units; kg/h uses factor 3600, the reciprocal of the m³/s factor above, and
            // both extra units use precision 0.
            airMassGroup.AddDescription("lbmin", "lb/min", 0, new FactorConverter(132.277357));
            airMassGroup.AddDescription("kgh", "kg/h", 0, new FactorConverter(3600));
            return airMassGroup;
        }

        private PhysicalQuantityGroup CreateDensity()
        {
            var densityGroup = new PhysicalQuantityGroup(PhysicalQuantityType.Density, "kg/m³", 2);
            // Precision 4 for lb/ft3, two more than the default.
            densityGroup.AddDescription("lbft3", "lb/ft3", 4, new FactorConverter(0.0624279606));
            return densityGroup;
        }

        private PhysicalQuantityGroup CreatePower()
        {
            var powerGroup = new PhysicalQuantityGroup(PhysicalQuantityType.Power, "kW", 1);
            powerGroup.AddDescription("btuh", "BTU/h", 0, new FactorConverter(3414.367659109533));
            return powerGroup;
        }

        private PhysicalQuantityGroup CreatePressureLoss()
        {
            var pressureGroup = new PhysicalQuantityGroup(PhysicalQuantityType.PressureLoss, "Pa", 0);
            // Same factor and ID as the in WC unit of PressureDifference; the two groups differ
            // only in precision, 2 here against 3 there.
            pressureGroup.AddDescription("inwc", "in WC", 2, new FactorConverter(0.004014741294968937));
            return pressureGroup;
        }

        private PhysicalQuantityGroup CreateFaceVelocity()
        {
            var faceVelocityGroup = new PhysicalQuantityGroup(PhysicalQuantityType.FaceVelocity, "m/s", 2);
            // Computed as 60 / 0.3048, about 196.85, with precision 0.
            faceVelocityGroup.AddDescription("ftmin", "ft/min", 0, new FactorConverter((double)60 / 0.3048));
            return faceVelocityGroup;
        }

        private PhysicalQuantityGroup CreateCondensate()
        {
            var condensateGroup = new PhysicalQuantityGroup(PhysicalQuantityType.Condensate, "l/h", 1);
            condensateGroup.AddDescription("usgalh", "USgal/h", 1, new FactorConverter(0.2642007926023778));
            return condensateGroup;
        }

        private PhysicalQuantityGroup CreateHeightAboveSeaLevel()
        {
            var heightAboveSeaLevelGroup = new PhysicalQuantityGroup(PhysicalQuantityType.HeightAboveSeaLevel, "m", 0);
            // Computed as 1 / 0.3048, about 3.2808, with precision 0 like the default metres.
            heightAboveSeaLevelGroup.AddDescription("ft", "ft", 0, new FactorConverter((double)1 / 0.3048));
            return heightAboveSeaLevelGroup;
        }

        private PhysicalQuantityGroup CreateAirPressure()
        {
            var airPressureGroup = new PhysicalQuantityGroup(PhysicalQuantityType.AirPressure, "hPa", 2);
            airPressureGroup.AddDescription("psi", "psi", 2, new FactorConverter(0.014503774389728311));
            return airPressureGroup;
        }

        private PhysicalQuantityGroup CreatePressureDifference()
        {
            var pressureDifferenceGroup = new PhysicalQuantityGroup(PhysicalQuantityType.PressureDifference, "Pa", 0);
            pressureDifferenceGroup.AddDescription("inwc", "in WC", 3, new FactorConverter(0.004014741294968937));
            return pressureDifferenceGroup;
        }

        private PhysicalQuantityGroup CreateWaterDemand()
        {
            var waterDemandGroup = new PhysicalQuantityGroup(PhysicalQuantityType.WaterDemand, "kg/h", 1);
            // Same factor as the lb unit of the weight group, but under the ID lbh and with
            // precision 0 against the default's 1.
            waterDemandGroup.AddDescription("lbh", "lb/h", 0, new FactorConverter(2.204634140964307));
            return waterDemandGroup;
        }

        private PhysicalQuantityGroup CreateWeight()
        {
            var weightGroup = new PhysicalQuantityGroup(PhysicalQuantityType.Weight, "kg", 0);
            weightGroup.AddDescription("lb", "lb", 0, new FactorConverter(2.204634140964307));
            return weightGroup;
        }

        private PhysicalQuantityGroup CreateLength()
        {
            // Builds the Conductibility group: default W/mK with precision 1 and no further units.
            var group = new PhysicalQuantityGroup(PhysicalQuantityType.Conductibility, "W/mK", 1);
            return group;
        }

        private PhysicalQuantityGroup CreateConductibility()
        {
            // Builds the Length group: default mm with precision 0, plus inches with factor 1 /
            // 25.4, about 0.03937, and precision 2.
            var group = new PhysicalQuantityGroup(PhysicalQuantityType.Length, "mm", 0);
            group.AddDescription("in", "in", 2, new FactorConverter((double)1 / 25.4));
            return group;
        }
    }
}
