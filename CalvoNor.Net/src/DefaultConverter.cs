/*
 * Identity conversion: both directions return the value unchanged, and any parameters passed are
 * ignored.
 */
namespace CalvoNor.Net
{
    internal class DefaultConverter : IUnitConverter
    {
        public double ConvertFromDefault(double value, object parameters = null)
        {
            return value;
        }

        public double ConvertToDefault(double value)
        {
            return value;
        }
    }
}
