/*
 * A unit-system selection that starts from a given system, follows each UnitSystem change of the
 * global manager, and can hold its own humidity input choice. Changing the unit system drops that
 * choice, so the getter falls back to the new system's default. Dispose must be called to detach
 * from the global manager, whose event otherwise keeps a reference to this instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace CalvoNor.Net {
	internal sealed class LocalUnitSystemManager : UnitSystemManager, IDisposable {
		private UnitSystem m_UnitSystem;
		private AlternativeHumidityInputType? m_AlternativeHumidityInputType;

		public IEnumerable<UnitSystem> AllUnitSystems {
			get {
				return AllgemeineParameter.GlobalUnitSystemManager;
			}
		}
		public override UnitSystem UnitSystem {
			get {
				return m_UnitSystem;
			}
			set {
				if (value == null) {
					throw new NotSupportedException();
				}
				if (m_UnitSystem != value) {
					m_UnitSystem = value;
					// Clearing before notifying means the second notification already reports the
					// new system's default humidity input.
					m_AlternativeHumidityInputType = null;
					OnPropertyChanged("UnitSystem");
					OnPropertyChanged("AlternativeHumidityInputType");
				}
			}
		}
		public override AlternativeHumidityInputType AlternativeHumidityInputType {
			get {
				if (m_AlternativeHumidityInputType.HasValue) {
					return m_AlternativeHumidityInputType.Value;
				}
				return UnitSystem.AlternativeHumidityInputType;
			}
			set {
				// An explicit value sticks even when it equals the system default, until the unit
				// system changes.
				if (m_AlternativeHumidityInputType == null || m_AlternativeHumidityInputType.Value != value) {
					m_AlternativeHumidityInputType = value;
					OnPropertyChanged("AlternativeHumidityInputType");
				}
			}
		}
		public LocalUnitSystemManager(UnitSystem initialUnitSystem) {
			if (initialUnitSystem == null) {
				throw new ArgumentNullException("initialUnitSystem");
			}
			m_UnitSystem = initialUnitSystem;
			AllgemeineParameter.GlobalUnitSystemManager.PropertyChanged += new PropertyChangedEventHandler(GlobalUnitSystemManager_PropertyChanged);
		}
		public void Dispose() {
			AllgemeineParameter.GlobalUnitSystemManager.PropertyChanged -= new PropertyChangedEventHandler(GlobalUnitSystemManager_PropertyChanged);
		}
		private void GlobalUnitSystemManager_PropertyChanged(object sender, PropertyChangedEventArgs e) {
			if (e.PropertyName == "UnitSystem") {
				UnitSystem = AllgemeineParameter.GlobalUnitSystemManager.UnitSystem;
			}
		}
	}
}
