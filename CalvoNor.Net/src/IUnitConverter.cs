/*
 * Converters between the internal default unit and a display unit: identity, scaling by a fixed
 * factor, and Celsius to Fahrenheit.
 */
namespace CalvoNor.Net {
	internal interface IUnitConverter {
		double ConvertFromDefault(double value);
		double ConvertToDefault(double value);
	}
	internal class DefaultConverter : IUnitConverter {
		public double ConvertFromDefault(double value) {
			return value;
		}
		public double ConvertToDefault(double value) {
			return value;
		}
	}
	internal class FactorConverter : IUnitConverter {
		private readonly double m_FromDefaultFactor;

		public FactorConverter(double fromDefaultFactor) {
			m_FromDefaultFactor = fromDefaultFactor;
		}

		/// <summary>
		/// Example: factor 3.6 turns 10 into 36, and ConvertToDefault turns 36 back into 10.
		/// </summary>
		public double ConvertFromDefault(double value) {
			return value * m_FromDefaultFactor;
		}

		public double ConvertToDefault(double value) {
			return value / m_FromDefaultFactor;
		}
	}
	internal class FahrenheitConverter : IUnitConverter {
		public double ConvertFromDefault(double value) {
			// Example: 20 becomes 68, and ConvertToDefault turns 68 back into 20.
			return (value * (9.0 / 5.0)) + 32.0;
		}

		public double ConvertToDefault(double value) {
			return (value - 32) / (9.0 / 5.0);
		}
	}
}
