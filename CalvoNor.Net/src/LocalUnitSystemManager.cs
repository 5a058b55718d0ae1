/*
 * Keeps a unit system choice for one consumer that follows the global manager. The constructor
 * subscribes to the global PropertyChanged, and each global "UnitSystem" change is copied through
 * the local setter, which raises its own notifications. A locally chosen humidity input type
 * overrides the unit system's default until the unit system changes. Dispose removes the global
 * subscription.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace CalvoNor.Net
{
	/// <summary>Ein lokaler Einheitensystemmanager.</summary>
	sealed class LocalUnitSystemManager : UnitSystemManager, IDisposable
	{
		UnitSystem m_UnitSystem;
		AlternativeHumidityInputType? m_AlternativeHumidityInputType;

		public IEnumerable<UnitSystem> AllUnitSystems
		{
			get
			{
				return AllgemeineParameter.GlobalUnitSystemManager;
			}
		}

		public override UnitSystem UnitSystem
		{
			set
			{
				if (value == null)
				{
					throw new System.NotSupportedException();
				}

				if (m_UnitSystem != value)
				{
					this.m_UnitSystem = value;

					// Clearing the override makes the getter fall back to the new unit system's
					// default, so both properties are announced as changed.
					this.m_AlternativeHumidityInputType = null; // reset

					OnPropertyChanged("UnitSystem");
					OnPropertyChanged("AlternativeHumidityInputType");
				}
			}
			get
			{
				return m_UnitSystem;
			}
		}

		public override AlternativeHumidityInputType AlternativeHumidityInputType
		{
			set
			{
				// The first set always stores and notifies, even when the value equals the
				// inherited default, because no override existed yet.
				if (!m_AlternativeHumidityInputType.HasValue || m_AlternativeHumidityInputType.Value != value)
				{
					m_AlternativeHumidityInputType = value;
					OnPropertyChanged("AlternativeHumidityInputType");
				}
			}
			get
			{
				if (m_AlternativeHumidityInputType.HasValue)
				{
					return m_AlternativeHumidityInputType.Value;
				}

				return UnitSystem.AlternativeHumidityInputType;
			}
		}

		public LocalUnitSystemManager(UnitSystem initialUnitSystem)
		{
			if (initialUnitSystem == null)
			{
				throw new ArgumentNullException("initialUnitSystem");
			}

			this.m_UnitSystem = initialUnitSystem;
			AllgemeineParameter.GlobalUnitSystemManager.PropertyChanged += GlobalUnitSystemManager_PropertyChanged;
		}

		public void Dispose()
		{
			AllgemeineParameter.GlobalUnitSystemManager.PropertyChanged -= GlobalUnitSystemManager_PropertyChanged;
		}

		void GlobalUnitSystemManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "UnitSystem")
			{
				this.UnitSystem = AllgemeineParameter.GlobalUnitSystemManager.UnitSystem;
			}
		}
	}
}
