/*
 * Holds the two unit systems, SI and IP, built from the flags in
 * AllgemeineParameter.Einstellungen, and tracks which one is current. Both share one
 * PhysicalQuantityGroupCollection, which the constructor creates before Reset builds the systems
 * from it. Reset rebuilds the list and selects the system whose Id matches the stored
 * UnitSystemId, falling back to the first entry, SI. Setting UnitSystem raises PropertyChanged
 * only for a list member that differs from the current one.
 */
namespace CalvoNor.Net
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;

    internal class GlobalUnitSystemManager : UnitSystemManager, IEnumerable<UnitSystem>, INotifyPropertyChanged
    {
        private UnitSystem m_UnitSystem;
        private readonly List<UnitSystem> m_AllUnitSystems;
        private readonly PhysicalQuantityGroupCollection m_Groups;

        public override UnitSystem UnitSystem
        {
            get
            {
                return m_UnitSystem;
            }

            set
            {
                // Values not in the list, including null, and the current value are ignored
                // silently, so no event fires for them.
                if (m_AllUnitSystems.Contains(value) && m_UnitSystem != value)
                {
                    m_UnitSystem = value;
                    OnPropertyChanged("UnitSystem");
                }
            }
        }

        public int Count
        {
            get
            {
                return m_AllUnitSystems.Count;
            }
        }

        public UnitSystem this[string id]
        {
            get
            {
                // Linear search by Id; the first match wins and an unknown id gives null.
                foreach (var item in m_AllUnitSystems)
                {
                    if (item.Id == id)
                    {
                        return item;
                    }
                }

                return null;
            }
        }

        public GlobalUnitSystemManager(string preferredUnitSystemId)
        {
            m_Groups = new PhysicalQuantityGroupCollection();
            m_AllUnitSystems = new List<UnitSystem>();
            Reset();
        }

        public void Reset()
        {
            // Reset creates new instances on every call, so the assignment at its end never
            // matches the old reference and PropertyChanged fires each time.
            m_AllUnitSystems.Clear();

            m_AllUnitSystems.Add(CreateSiUnitSystem(AllgemeineParameter.Einstellungen.SiM3SAktiv, AllgemeineParameter.Einstellungen.SiFeuchtkugelTemperaturAktiv, AllgemeineParameter.Einstellungen.SiKgHAktiv));
            m_AllUnitSystems.Add(CreateIpUnitSystem(AllgemeineParameter.Einstellungen.UsCelsiusAktiv));

            var unitSystem = this[AllgemeineParameter.Einstellungen.UnitSystemId];
            if (unitSystem == null)
            {
                unitSystem = m_AllUnitSystems[0];
            }

            this.UnitSystem = unitSystem;
        }

        public UnitSystem CreateSiUnitSystem(bool m3PerSecondActive, bool wetbulbActive, bool siKgPerHourActive)
        {
            return new SiUnitSystem("SI", m_Groups, m3PerSecondActive, wetbulbActive, siKgPerHourActive);
        }

        public UnitSystem CreateIpUnitSystem(bool celciusActive)
        {
            return new IpUnitSystem("IP", m_Groups, celciusActive);
        }

        public IEnumerator<UnitSystem> GetEnumerator()
        {
            return m_AllUnitSystems.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_AllUnitSystems.GetEnumerator();
        }
    }
}
