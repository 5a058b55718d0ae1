/*
 * Converts quantity values between a default internal unit and the units of whichever unit system
 * a subclass supplies, and formats or parses them as display text. Every lookup goes through
 * UnitSystem[type], so the converter does the arithmetic while format, precision and unit text
 * come from the same quantity entry. Subclasses can raise property change notifications through
 * OnPropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;

namespace CalvoNor.Net
{
	internal abstract class UnitSystemManager : INotifyPropertyChanged
	{
		protected void OnPropertyChanged(string propertyName)
		{
			// Copying the event to a local means a subscriber removed between the null check and
			// the call cannot cause a null invocation.
			var handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public double ConvertToDefault(PhysicalQuantityType type, double value)
		{
			var physicalQuantity = UnitSystem[type];
			return physicalQuantity.Converter.ConvertToDefault(value);
		}

		public double ConvertFromDefault(PhysicalQuantityType type, double value, object converterParameter = null)
		{
			var physicalQuantity = UnitSystem[type];
			return physicalQuantity.Converter.ConvertFromDefault(value, converterParameter);
		}

		/// <summary>
		/// Methods below read this at call time rather than caching it, so a replaced unit system
		/// takes effect on the next call.
		/// </summary>
		public abstract UnitSystem UnitSystem { get; set;}

		public string ConvertToDisplayText(PhysicalQuantityType type, double defaultValue, bool appendUnit = true, int addExtraPrecision = 0, object converterParameter = null)
		{
			var physicalQuantity = UnitSystem[type];
			var convertedValue = physicalQuantity.Converter.ConvertFromDefault(defaultValue, converterParameter);
			// Extra precision is added to the quantity's precision and clamped at zero, e.g.
			// precision 2 with -3 requests 0 decimals; zero extra uses the stored format
			// unchanged.
			var format = addExtraPrecision != 0 ? PhysicalQuantityDescription.GetFormat(Math.Max(0, physicalQuantity.Precision + addExtraPrecision)) : physicalQuantity.Format;
			var displayTextBuilder = new StringBuilder(convertedValue.ToString(format, CultureInfo.CurrentCulture));
			if (appendUnit)
			{
				if (!physicalQuantity.NoSpaceBeforeUnit)
				{
					// Insert nbsp when appending unit, otherwise the unit might go to the next line
					displayTextBuilder.Append("\u00A0");
				}
				displayTextBuilder.Append(physicalQuantity.Unit);
			}
			return displayTextBuilder.ToString();
		}

		public virtual AlternativeHumidityInputType AlternativeHumidityInputType
		{
			get
			{
				return UnitSystem.AlternativeHumidityInputType;
			}
			set
			{
				// Read-only in the base class; a subclass must override the property to allow
				// changing it.
				throw new NotSupportedException();
			}
		}

		public double? ConvertFromDisplayText(PhysicalQuantityType type, string text)
		{
			double result;
			// Text is read with the current culture, matching ConvertToDisplayText. Unparsable text
			// returns null before the unit system is used.
			if (!Double.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out result))
			{
				return null;
			}
			var physicalQuantity = UnitSystem[type];
			var defaultValue = physicalQuantity.Converter.ConvertToDefault(result);
			return defaultValue;
		}

		public string GetUnit(PhysicalQuantityType type)
		{
			var physicalQuantity = UnitSystem[type];
			return physicalQuantity.Unit;
		}

		public bool GetNoSpaceBeforeUnit(PhysicalQuantityType type)
		{
			var physicalQuantity = UnitSystem[type];
			return physicalQuantity.NoSpaceBeforeUnit;
		}

		public int GetPrecision(PhysicalQuantityType type)
		{
			var physicalQuantity = UnitSystem[type];
			return physicalQuantity.Precision;
		}

		public string GetFormat(PhysicalQuantityType type)
		{
			var physicalQuantity = UnitSystem[type];
			// Built from precision alone: precision 2 pads "0." to length 4, giving "0.00";
			// precision 0 leaves "0." unchanged.
			return "0.".PadRight(2 + physicalQuantity.Precision, '0');
		}
	}
}
