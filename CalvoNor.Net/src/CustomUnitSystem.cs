/*
 * Defines a unit system whose display name is the name given at construction; the constructor
 * passes each supplied quantity/description pair to the base override method, in enumeration
 * order, before storing that name.
 */
using System.Collections.Generic;

namespace CalvoNor.Net
{
	/// <summary>
	/// Ein benutzerdefiniertes UnitSystem.
	/// </summary>
	class CustomUnitSystem : UnitSystem
	{
		readonly string m_Name;

		public CustomUnitSystem(string id, PhysicalQuantityGroupCollection groups, IEnumerable<KeyValuePair<PhysicalQuantityType, string>> adjustedDescriptions, string name)
			: base (id, groups)
		{
			foreach (var item in adjustedDescriptions)
			{
				OverridePhysicalQuantityDescription(item.Key, item.Value);
			}

			m_Name = name;
		}

		public override string DisplayName
		{
			get
			{
				return m_Name;
			}
		}
	}
}
