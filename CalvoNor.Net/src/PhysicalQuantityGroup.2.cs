/*
 * Collects the display variants of one physical quantity, keyed by id, and builds each one with
 * the group's Type. The constructor always registers a "default" entry with a DefaultConverter,
 * and further entries come from AddDescription.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Security.Principal;

namespace CalvoNor.Net
{
  internal class PhysicalQuantityGroup : IEnumerable<PhysicalQuantityDescription>
  {
    private readonly Dictionary<string, PhysicalQuantityDescription> m_AvailablePhysicalQuantities;

    /// <summary>
    /// A description receives the Type value that is current when it is added; reassigning Type
    /// later does not change existing descriptions.
    /// </summary>
    public PhysicalQuantityType Type { get; set; }

    public PhysicalQuantityGroup(PhysicalQuantityType type, string defaultUnit, int defaultPrecision, bool noSpaceBeforeUnit = false)
    {
      Type = type;
      m_AvailablePhysicalQuantities = new Dictionary<string, PhysicalQuantityDescription>();
      AddDescription("default", defaultUnit, defaultPrecision, new DefaultConverter(), noSpaceBeforeUnit);
    }

    public PhysicalQuantityDescription this[string id]
    {
      get
      {
        // An unknown id throws KeyNotFoundException.
        return (m_AvailablePhysicalQuantities[id]);
      }
    }

    public int Count
    {
      get { return m_AvailablePhysicalQuantities.Count; }
    }

    public void AddDescription(string id, string unit, int precision, IUnitConverter converter, bool noSpaceBeforeUnit = false)
    {
      PhysicalQuantityDescription description = new PhysicalQuantityDescription(id, unit, precision, converter, Type, noSpaceBeforeUnit);
      // A duplicate id, including a second "default", throws ArgumentException.
      m_AvailablePhysicalQuantities.Add(id, description);
    }

    #region IEnumerable<PhysicalQuantityDescription> Members

    public IEnumerator<PhysicalQuantityDescription> GetEnumerator()
    {
      // The dictionary's value enumerator is boxed and cast to the generic interface.
      return ((IEnumerator<PhysicalQuantityDescription>)m_AvailablePhysicalQuantities.Values.GetEnumerator());
    }

    #endregion

    #region IEnumerable Members

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return (m_AvailablePhysicalQuantities.Values.GetEnumerator());
    }

    #endregion
  }
}
