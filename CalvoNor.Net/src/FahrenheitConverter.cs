/*
 * Converts between the default unit and Fahrenheit as F = C * 9/5 + 32; for example 20 gives 68,
 * and ConvertToDefault turns 68 back into 20.
 */
namespace CalvoNor.Net
{
    internal class FahrenheitConverter : IUnitConverter
    {
        public double ConvertFromDefault(double value, object convertionParameters = null)
        {
            return ConvertToFahrenheit(value);
        }

        public double ConvertToDefault(double value)
        {
            return (value - 32.0) / (9.0 / 5.0);
        }

        public static double ConvertToFahrenheit(double valueInDegrees)
        {
            return valueInDegrees * (9.0 / 5.0) + 32.0;
        }
    }
}
