/*
 * A unit system with a caller-chosen display name that starts from each group's default
 * descriptions and then applies the given per-type overrides in order, so a later entry for the
 * same type wins.
 */
using System.Collections.Generic;
namespace CalvoNor.Net {
	internal class CustomUnitSystem : UnitSystem {
		private readonly string m_Name;
		public CustomUnitSystem(string id, PhysicalQuantityGroupCollection groups, IEnumerable<KeyValuePair<PhysicalQuantityType, string>> adjustedDescriptions, string name)
			: base(id, groups) {
			foreach (KeyValuePair<PhysicalQuantityType, string> entry in adjustedDescriptions) {
				OverridePhysicalQuantityDescription(entry.Key, entry.Value);
			}
			m_Name = name;
		}
		public override string DisplayName {
			get {
				return m_Name;
			}
		}
	}
}
