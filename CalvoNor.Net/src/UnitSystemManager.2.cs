/*
 * Base for unit-system selections: converts values between internal default units and the selected
 * system's display units and text. Each helper looks up the current UnitSystem's description for
 * the type on every call, so a new selection takes effect on the next call without any cache.
 * Subclasses supply UnitSystem and raise PropertyChanged through OnPropertyChanged; display
 * controls rebuild their text on the "UnitSystem" notification.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
namespace CalvoNor.Net {
	internal abstract class UnitSystemManager : INotifyPropertyChanged {
		public abstract UnitSystem UnitSystem {
			get;
			set;
		}

		public event PropertyChangedEventHandler PropertyChanged;
		protected void OnPropertyChanged(string propertyName) {
			if (PropertyChanged != null) {
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		public double ConvertToDefault(PhysicalQuantityType type, double value) {
			PhysicalQuantityDescription description = UnitSystem[type];
			return description.Converter.ConvertToDefault(value);
		}
		public double ConvertFromDefault(PhysicalQuantityType type, double value) {
			PhysicalQuantityDescription description = UnitSystem[type];
			return description.Converter.ConvertFromDefault(value);
		}
		public string ConvertToDisplayText(PhysicalQuantityType type, double defaultValue, bool appendUnit,
				int addExtraPrecision = 0) {
			// Example: precision 1 with addExtraPrecision 1 gives "0.00"; addExtraPrecision -3
			// clamps to 0 decimals; 0 reuses the precomputed Format.
			PhysicalQuantityDescription description = UnitSystem[type];
			double value = description.Converter.ConvertFromDefault(defaultValue);
			string format = addExtraPrecision != 0 ? PhysicalQuantityDescription.GetFormat(Math.Max(0, description.Precision + addExtraPrecision))
							: description.Format;
			var builder = new StringBuilder(value.ToString(format, CultureInfo.CurrentCulture));
			if (appendUnit) {
				if (!description.NoSpaceBeforeUnit) {
					// A non-breaking space keeps the number and unit together when the text wraps.
					builder.Append("\u00A0");
				}
				builder.Append(description.Unit);
			}
			return builder.ToString();
		}
		public virtual AlternativeHumidityInputType AlternativeHumidityInputType {
			get {
				return UnitSystem.AlternativeHumidityInputType;
			}
			set {
				// The base only reads the system's default; setting throws unless a subclass such
				// as LocalUnitSystemManager overrides it.
				throw new NotSupportedException();
			}
		}
		/// <summary>
		/// Parses with the current culture, as ConvertToDisplayText writes, and returns null for
		/// text that does not parse. The result is in default units.
		/// </summary>
		public double? ConvertFromDisplayText(PhysicalQuantityType type, string text) {
			double value;
			// NumberStyles.Any also accepts group separators and an exponent, so under en-US
			// "1,234.5" parses as 1234.5.
			if (!double.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out value)) {
				return null;
			}
			PhysicalQuantityDescription description = UnitSystem[type];
			double back = description.Converter.ConvertToDefault(value);
			return back;
		}
		public string GetUnit(PhysicalQuantityType type) {
			PhysicalQuantityDescription description = UnitSystem[type];
			return description.Unit;
		}
		public bool GetNoSpaceBeforeUnit(PhysicalQuantityType type) {
			PhysicalQuantityDescription description = UnitSystem[type];
			return description.NoSpaceBeforeUnit;
		}
		public int GetPrecision(PhysicalQuantityType type) {
			PhysicalQuantityDescription description = UnitSystem[type];
			return description.Precision;
		}
		public string GetFormat(PhysicalQuantityType type) {
			PhysicalQuantityDescription description = UnitSystem[type];
			// Example: precision 2 gives "0.00".
			return "0.".PadRight(2 + description.Precision, '0');
		}
	}
}
