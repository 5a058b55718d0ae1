/*
 * Holds the application-wide list of unit systems, one SI and one IP built from the saved
 * settings, and the one selected among them. Reset rebuilds both from the current settings and
 * selects the system whose Id matches the saved id, falling back to the SI system at index 0.
 * Because Reset creates new instances, selecting one always differs from the previous selection
 * and raises a UnitSystem notification, which LocalUnitSystemManager instances follow.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
namespace CalvoNor.Net {
	internal class GlobalUnitSystemManager : UnitSystemManager, IEnumerable<UnitSystem>, INotifyPropertyChanged {
		private UnitSystem m_UnitSystem;
		private readonly List<UnitSystem> m_AllUnitSystems;
		private readonly PhysicalQuantityGroupCollection m_Groups;

		public override UnitSystem UnitSystem {
			get {
				return m_UnitSystem;
			}
			set {
				// Values not in the list, and the already selected system, are ignored without any
				// notification.
				if (m_AllUnitSystems.Contains(value) && m_UnitSystem != value) {
					m_UnitSystem = value;
					OnPropertyChanged("UnitSystem");
				}
			}
		}

		public IEnumerator<UnitSystem> GetEnumerator() {
			return m_AllUnitSystems.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator() {
			return m_AllUnitSystems.GetEnumerator();
		}
		public int Count {
			get {
				return m_AllUnitSystems.Count;
			}
		}
		public GlobalUnitSystemManager(string preferredUnitSystemId) {
			// Both systems are built on this one group collection, so they pick their descriptions
			// from the same groups.
			m_Groups = new PhysicalQuantityGroupCollection();
			m_AllUnitSystems = new List<UnitSystem>();
			Reset();
		}

		public void Reset() {
			m_AllUnitSystems.Clear();
			m_AllUnitSystems.Add(CreateSiUnitSystem(AllgemeineParameter.Einstellungen.SiM3SAktiv,
				AllgemeineParameter.Einstellungen.SiFeuchtkugelTemperaturAktiv, AllgemeineParameter.Einstellungen.SiKgHAktiv));
			m_AllUnitSystems.Add(CreateIpUnitSystem(AllgemeineParameter.Einstellungen.UsCelsiusAktiv));
			UnitSystem unitSystem = this[AllgemeineParameter.Einstellungen.UnitSystemId];
			if (unitSystem == null) {
				unitSystem = m_AllUnitSystems[0];
			}
			UnitSystem = unitSystem;
		}
		public UnitSystem CreateSiUnitSystem(bool m3PerSecondActive, bool wetbulbActive, bool siKgPerHourActive) {
			return new SiUnitSystem("SI", m_Groups, m3PerSecondActive, wetbulbActive, siKgPerHourActive);
		}
		public UnitSystem CreateIpUnitSystem(bool celciusActive) {
			return new IpUnitSystem("IP", m_Groups, celciusActive);
		}
		/// <summary>
		/// Linear search that returns the first system with an equal Id, or null when none matches.
		/// </summary>
		public UnitSystem this[string id] {
			get {
				foreach (UnitSystem unitSystem in m_AllUnitSystems) {
					if (unitSystem.Id == id) {
						return unitSystem;
					}
				}
				return null;
			}
		}
	}
}
