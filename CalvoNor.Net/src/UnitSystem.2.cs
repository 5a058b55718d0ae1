/*
 * Base for unit systems: maps each quantity type to the description used for display. The
 * constructor fills the map with each group's "default" description, and subclasses then replace
 * single types by description id. Every type supplied by the groups has an entry, and the humidity
 * input starts as relative humidity.
 */
using System;
using System.Collections;
using System.Collections.Generic;
namespace CalvoNor.Net {
	internal abstract class UnitSystem : IEnumerable<PhysicalQuantityDescription> {
		private readonly Dictionary<PhysicalQuantityType, PhysicalQuantityDescription> m_PhysicalQuantities;
		private readonly PhysicalQuantityGroupCollection m_Groups;
		public abstract string DisplayName {
			get;
		}

		public string Id {
			get;
			private set;
		}

		public AlternativeHumidityInputType AlternativeHumidityInputType {
			get; protected set;
		}
		protected UnitSystem(string id, PhysicalQuantityGroupCollection groups) {
			if (id == null) {
				throw new ArgumentNullException("id");
			}
			if (groups == null) {
				throw new ArgumentNullException("groups");
			}
			Id = id;
			m_Groups = groups;
			m_PhysicalQuantities = new Dictionary<PhysicalQuantityType, PhysicalQuantityDescription>();
			foreach (PhysicalQuantityGroup group in m_Groups) {
				// Dictionary.Add throws if two groups report the same Type.
				m_PhysicalQuantities.Add(group.Type, group["default"]);
			}
			AlternativeHumidityInputType = AlternativeHumidityInputType.RelativeHumidity;
		}
		public IEnumerator<PhysicalQuantityDescription> GetEnumerator() {
			return m_PhysicalQuantities.Values.GetEnumerator();
		}
		IEnumerator IEnumerable.GetEnumerator() {
			return m_PhysicalQuantities.Values.GetEnumerator();
		}
		public int Count {
			get {
				return m_PhysicalQuantities.Count;
			}
		}
		public PhysicalQuantityDescription this[PhysicalQuantityType type] {
			get {
				// Throws KeyNotFoundException for a type that no group supplied.
				return m_PhysicalQuantities[type];
			}
		}
		protected void OverridePhysicalQuantityDescription(PhysicalQuantityType type, string descriptionId) {
			if(string.IsNullOrEmpty(descriptionId)) {
				throw new NotSupportedException();
			}
			// The replacement is looked up in the group for the same type, then stored over the
			// current entry.
			var group = m_Groups[type];
			var desription = group[descriptionId];
			m_PhysicalQuantities[type] = desription;
		}
		public override string ToString() {
			return DisplayName;
		}
	}
}
