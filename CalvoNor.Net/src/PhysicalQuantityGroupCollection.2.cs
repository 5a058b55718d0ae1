/*
 * Builds a fixed set of physical quantity groups, one per quantity type. Each private Create
 * method returns a group with its default unit and precision plus any extra unit descriptions, and
 * the constructor stores the group under the group's own Type. Lookups go through the indexer by
 * PhysicalQuantityType, while enumeration and Count cover all stored groups. Nothing is added or
 * removed after construction.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace CalvoNor.Net
{
  internal class PhysicalQuantityGroupCollection : IEnumerable<PhysicalQuantityGroup>
  {
    private readonly Dictionary<PhysicalQuantityType, PhysicalQuantityGroup> m_Groups;

    public PhysicalQuantityGroupCollection()
    {
      // Keys are the groups' Type values, not the Create method names. Dictionary.Add throws
      // ArgumentException if two Create methods return groups with the same Type, so each one must
      // use a distinct type.
      m_Groups = new Dictionary<PhysicalQuantityType, PhysicalQuantityGroup>();

      PhysicalQuantityGroup temperature = CreateTemperature();
      m_Groups.Add(temperature.Type, temperature);

      PhysicalQuantityGroup absoluteHumidity = CreateAbsoluteHumidity();
      m_Groups.Add(absoluteHumidity.Type, absoluteHumidity);

      PhysicalQuantityGroup enthalpy = CreateEnthalpy();
      m_Groups.Add(enthalpy.Type, enthalpy);

      PhysicalQuantityGroup airVolume = CreateAirVolume();
      m_Groups.Add(airVolume.Type, airVolume);

      PhysicalQuantityGroup airMass = CreateAirMass();
      m_Groups.Add(airMass.Type, airMass);

      PhysicalQuantityGroup density = CreateDensity();
      m_Groups.Add(density.Type, density);

      PhysicalQuantityGroup power = CreatePower();
      m_Groups.Add(power.Type, power);

      PhysicalQuantityGroup pressureLoss = CreatePressureLoss();
      m_Groups.Add(pressureLoss.Type, pressureLoss);

      PhysicalQuantityGroup faceVelocity = CreateFaceVelocity();
      m_Groups.Add(faceVelocity.Type, faceVelocity);

      PhysicalQuantityGroup condensate = CreateCondensate();
      m_Groups.Add(condensate.Type, condensate);

      PhysicalQuantityGroup heightAboveSeaLevel = CreateHeightAboveSeaLevel();
      m_Groups.Add(heightAboveSeaLevel.Type, heightAboveSeaLevel);

      PhysicalQuantityGroup airPressure = CreateAirPressure();
      m_Groups.Add(airPressure.Type, airPressure);

      PhysicalQuantityGroup pressureDifference = CreatePressureDifference();
      m_Groups.Add(pressureDifference.Type, pressureDifference);

      PhysicalQuantityGroup waterDemand = CreateWaterDemand();
      m_Groups.Add(waterDemand.Type, waterDemand);

      PhysicalQuantityGroup weight = CreateWeight();
      m_Groups.Add(weight.Type, weight);

      PhysicalQuantityGroup length = CreateLength();
      m_Groups.Add(length.Type, length);

      PhysicalQuantityGroup conductibility = CreateConductibility();
      m_Groups.Add(conductibility.Type, conductibility);
    }

    public PhysicalQuantityGroup this[PhysicalQuantityType type]
    {
      get
      {
        // Throws KeyNotFoundException for a type that has no group.
        return (m_Groups[type]);
      }
    }

    #region IEnumerable<PhysicalQuantityGroup> Members

    public IEnumerator<PhysicalQuantityGroup> GetEnumerator()
    {
      // Enumeration yields the groups, not their types; the indexer is the way to reach a group by
      // type.
      return (m_Groups.Values.GetEnumerator());
    }

    #endregion

    #region IEnumerable Members

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return (m_Groups.Values.GetEnumerator());
    }

    #endregion

    public int Count
    {
      // A constructed collection holds 17 groups, because the constructor adds 17 and a duplicate
      // key would have thrown instead.
      get { return m_Groups.Count; }
    }

    private PhysicalQuantityGroup CreateTemperature()
    {
      // Temperature is the only group that passes true for noSpaceBeforeUnit, for both its default
      // and its Fahrenheit entry; every other group and description uses false.
      PhysicalQuantityGroup temperature = new PhysicalQuantityGroup(PhysicalQuantityType.Temperature, "°C", 1, true);
      // The Fahrenheit entry uses a FahrenheitConverter, while every other added description in
      // this class uses a FactorConverter.
      temperature.AddDescription("F", "°F", 1, new FahrenheitConverter(), true);
      return (temperature);
    }

    private PhysicalQuantityGroup CreateAbsoluteHumidity()
    {
      PhysicalQuantityGroup absoluteHumidity = new PhysicalQuantityGroup(PhysicalQuantityType.AbsoluteHumidity, "g/kg", 2);
      absoluteHumidity.AddDescription("grlb", "gr/lb", 1, new FactorConverter(7.0), false);
      return (absoluteHumidity);
    }

    private PhysicalQuantityGroup CreateEnthalpy()
    {
      PhysicalQuantityGroup enthalpy = new PhysicalQuantityGroup(PhysicalQuantityType.Enthalpy, "kJ/kg", 1);
      enthalpy.AddDescription("btulb", "BTU/lb", 2, new FactorConverter(0.4299226139295), false);
      return (enthalpy);
    }

    private PhysicalQuantityGroup CreateAirVolume()
    {
      PhysicalQuantityGroup airVolume = new PhysicalQuantityGroup(PhysicalQuantityType.AirVolume, "m³/h", 0);
      // Air volume is one of two groups with two extra descriptions besides the default; air mass
      // is the other.
      airVolume.AddDescription("m3s", "m³/s", 3, new FactorConverter(0.0002777777777777778), false);
      airVolume.AddDescription("cfm", "cfm", 0, new FactorConverter(0.5885783314180995), false);
      return (airVolume);
    }

    private PhysicalQuantityGroup CreateAirMass()
    {
      PhysicalQuantityGroup airMass = new PhysicalQuantityGroup(PhysicalQuantityType.AirMass, "kg/s", 3);
      // Each description has its own precision, e.g. 3 for the default kg/s and 0 for kg/h.
      airMass.AddDescription("lbmin", "lb/min", 0, new FactorConverter(132.277357), false);
      airMass.AddDescription("kgh", "kg/h", 0, new FactorConverter(3600.0), false);
      return (airMass);
    }

    private PhysicalQuantityGroup CreateDensity()
    {
      PhysicalQuantityGroup density = new PhysicalQuantityGroup(PhysicalQuantityType.Density, "kg/m³", 2);
      // A precision of 4 is the highest used in this class.
      density.AddDescription("lbft3", "lb/ft3", 4, new FactorConverter(0.0624279606), false);
      return (density);
    }

    private PhysicalQuantityGroup CreatePower()
    {
      PhysicalQuantityGroup power = new PhysicalQuantityGroup(PhysicalQuantityType.Power, "kW", 1);
      power.AddDescription("btuh", "BTU/h", 0, new FactorConverter(3414.367659109533), false);
      return (power);
    }

    private PhysicalQuantityGroup CreatePressureLoss()
    {
      PhysicalQuantityGroup pressureLoss = new PhysicalQuantityGroup(PhysicalQuantityType.PressureLoss, "Pa", 0);
      // Pressure loss and pressure difference are built with the same unit, ids, precisions and
      // factor, but they stay separate groups under their own types.
      pressureLoss.AddDescription("inwc", "in WC", 3, new FactorConverter(0.004014741294968937), false);
      return (pressureLoss);
    }

    private PhysicalQuantityGroup CreateFaceVelocity()
    {
      PhysicalQuantityGroup faceVelocity = new PhysicalQuantityGroup(PhysicalQuantityType.FaceVelocity, "m/s", 2);
      faceVelocity.AddDescription("ftmin", "ft/min", 0, new FactorConverter(196.85039370078738), false);
      return (faceVelocity);
    }

    private PhysicalQuantityGroup CreateCondensate()
    {
      PhysicalQuantityGroup condensate = new PhysicalQuantityGroup(PhysicalQuantityType.Condensate, "l/h", 1);
      condensate.AddDescription("usgalh", "USgal/h", 1, new FactorConverter(0.2642007926023778), false);
      return (condensate);
    }

    private PhysicalQuantityGroup CreateHeightAboveSeaLevel()
    {
      PhysicalQuantityGroup heightAboveSeaLevel = new PhysicalQuantityGroup(PhysicalQuantityType.HeightAboveSeaLevel, "m", 0);
      heightAboveSeaLevel.AddDescription("ft", "ft", 0, new FactorConverter(3.2808398950131235), false);
      return (heightAboveSeaLevel);
    }

    private PhysicalQuantityGroup CreateAirPressure()
    {
      PhysicalQuantityGroup airPressure = new PhysicalQuantityGroup(PhysicalQuantityType.AirPressure, "hPa", 2);
      airPressure.AddDescription("psi", "psi", 2, new FactorConverter(0.014503774389728311), false);
      return (airPressure);
    }

    private PhysicalQuantityGroup CreatePressureDifference()
    {
      PhysicalQuantityGroup pressureLoss = new PhysicalQuantityGroup(PhysicalQuantityType.PressureDifference, "Pa", 0);
      // Same values as CreatePressureLoss; the local name pressureLoss has no effect because the
      // group is stored under PressureDifference. Ids only need to be unique within a group, as
      // "inwc" in both groups shows.
      pressureLoss.AddDescription("inwc", "in WC", 3, new FactorConverter(0.004014741294968937), false);
      return (pressureLoss);
    }

    private PhysicalQuantityGroup CreateWaterDemand()
    {
      PhysicalQuantityGroup waterDemand = new PhysicalQuantityGroup(PhysicalQuantityType.WaterDemand, "kg/h", 1);
      // Water demand and weight use the same factor.
      waterDemand.AddDescription("lbh", "lb/h", 0, new FactorConverter(2.204634140964307), false);
      return (waterDemand);
    }

    private PhysicalQuantityGroup CreateWeight()
    {
      PhysicalQuantityGroup weight = new PhysicalQuantityGroup(PhysicalQuantityType.Weight, "kg", 0);
      weight.AddDescription("lb", "lb", 0, new FactorConverter(2.204634140964307), false);
      return (weight);
    }

    private PhysicalQuantityGroup CreateLength()
    {
      // Registered under PhysicalQuantityType.Conductibility with default unit W/mK and precision
      // 1. It has only the default description, so this group's Count is 1.
      PhysicalQuantityGroup length = new PhysicalQuantityGroup(PhysicalQuantityType.Conductibility, "W/mK", 1);
      return (length);
    }

    private PhysicalQuantityGroup CreateConductibility()
    {
      // Registered under PhysicalQuantityType.Length with default unit mm and precision 0, plus an
      // "in" description. Because the constructor keys by Type, the indexer for Length returns
      // this group.
      PhysicalQuantityGroup conductibility = new PhysicalQuantityGroup(PhysicalQuantityType.Length, "mm", 0);
      conductibility.AddDescription("in", "in", 2, new FactorConverter(0.03937007874015748), false);
      return (conductibility);
    }
  }
}
