/*
 * Base for a unit system, mapping each quantity type to the PhysicalQuantityDescription used for
 * display and conversion. The constructor seeds the map with the "default" description of every
 * group in the shared collection, and derived constructors then swap single entries through
 * OverridePhysicalQuantityDescription. Enumeration yields the current descriptions, one per group
 * type.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace CalvoNor.Net
{
    internal abstract class UnitSystem : IEnumerable<PhysicalQuantityDescription>
    {
        private readonly Dictionary<PhysicalQuantityType, PhysicalQuantityDescription> m_PhysicalQuantities;
        private readonly PhysicalQuantityGroupCollection m_Groups;

        public abstract string DisplayName { get; }

        public string Id { get; private set; }

        public AlternativeHumidityInputType AlternativeHumidityInputType { get; protected set; }

        protected UnitSystem(string id, PhysicalQuantityGroupCollection groups)
        {
            if (id == null)
            {
                throw new System.ArgumentNullException("id");
            }

            if (groups == null)
            {
                throw new System.ArgumentNullException("groups");
            }

            this.Id = id;
            this.m_Groups = groups;

            m_PhysicalQuantities = new Dictionary<PhysicalQuantityType, PhysicalQuantityDescription>();

            // Dictionary.Add throws ArgumentException if two groups report the same type, so group
            // types must be distinct.
            foreach (PhysicalQuantityGroup group in m_Groups)
            {
                m_PhysicalQuantities.Add(group.Type, group["default"]);
            }

            // Relative humidity is the starting alternative input; derived constructors may
            // replace it.
            AlternativeHumidityInputType = AlternativeHumidityInputType.RelativeHumidity;
        }

        public IEnumerator<PhysicalQuantityDescription> GetEnumerator()
        {
            return m_PhysicalQuantities.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_PhysicalQuantities.Values.GetEnumerator();
        }

        public int Count
        {
            get
            {
                return m_PhysicalQuantities.Count;
            }
        }

        public PhysicalQuantityDescription this[PhysicalQuantityType type]
        {
            get
            {
                // Dictionary indexer: a type that no group provided throws KeyNotFoundException.
                return m_PhysicalQuantities[type];
            }
        }

        protected void OverridePhysicalQuantityDescription(PhysicalQuantityType type, string descriptionId)
        {
            // A null or empty id throws NotSupportedException before any lookup.
            if (String.IsNullOrEmpty(descriptionId))
            {
                throw new System.NotSupportedException();
            }

            var group = m_Groups[type];
            var newDescription = group[descriptionId];

            // Replaces the entry for type, so a later override of the same type wins.
            m_PhysicalQuantities[type] = newDescription;
        }

        public override string ToString()
        {
            return DisplayName;
        }
    }
}
