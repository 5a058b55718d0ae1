namespace CalvoNor.Net
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Gruppiert mehrere physikalische Größen, die sich auf ein und dieselbe Größe beziehen (Länge in m, Länge in mm, Länge in Zoll, etc)
    /// </summary>
    /// <remarks>Greift nicht auf die sichtbaren Eigenschaften von WinPoly.Net zu, deshalb thread-safe</remarks>
    internal class PhysicalQuantityGroup : IEnumerable<PhysicalQuantityDescription>
    {
        /// <summary>
        /// Repräsentiert die gleiche physikalische Größe (Länge in m, Länge in mm, usw.) Die Einträge sind nach ID sortiert.
        /// </summary>
        private readonly Dictionary<string, PhysicalQuantityDescription> m_AvailablePhysicalQuantities;
        
        /// <summary>
        /// Diese Einheiten gehören alle zu dieser Größe (Länge)
        /// </summary>
        public PhysicalQuantityType Type { get; set; }


        /// <summary>
        /// Erzeuge eine neue Datenstruktur, 
        /// </summary>
        public PhysicalQuantityGroup(PhysicalQuantityType type, string defaultUnit, int defaultPrecision, bool noSpaceBeforeUnit = false)
        {
            // Type must be set before AddDescription runs, because each description copies the
            // group's Type when it is created. Reassigning Type later leaves existing entries
            // unchanged.
            this.Type = type;
            this.m_AvailablePhysicalQuantities = new Dictionary<string, PhysicalQuantityDescription>();

            // Das Default muß immmer vorhanden sein
            this.AddDescription("default", defaultUnit, defaultPrecision, new DefaultConverter(), noSpaceBeforeUnit);
        }


        public PhysicalQuantityDescription this[string id]
        {
            get
            {
                // Throws KeyNotFoundException for an unknown id. "default" is always present.
                return this.m_AvailablePhysicalQuantities[id];
            }
        }

        public int Count
        {
            get
            {
                return this.m_AvailablePhysicalQuantities.Count;
            }
        }

        /// <summary>
        /// Fügt eine neue Einheit zu dieser Größe hinzu.
        /// </summary>
        public void AddDescription(string id, string unit, int precision, IUnitConverter converter, bool noSpaceBeforeUnit = false)
        {
            PhysicalQuantityDescription physicalQuantityDescription = new PhysicalQuantityDescription(id, unit, precision, converter, this.Type, noSpaceBeforeUnit);
            // Ids must be unique per group. A duplicate, "default" included, makes Dictionary.Add
            // throw ArgumentException.
            this.m_AvailablePhysicalQuantities.Add(id, physicalQuantityDescription);
        }

        public IEnumerator<PhysicalQuantityDescription> GetEnumerator()
        {
            return this.m_AvailablePhysicalQuantities.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.m_AvailablePhysicalQuantities.Values.GetEnumerator();
        }
    }
}
