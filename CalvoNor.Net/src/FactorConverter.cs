/*
 * Linear conversion by one factor: from the default unit it multiplies and to it it divides, so
 * the two are inverse for any nonzero factor, while a zero factor makes the reverse give infinity
 * or NaN.
 */
namespace CalvoNor.Net
{
    internal class FactorConverter : IUnitConverter
    {
        private readonly double m_FromDefaultFactor;

        public FactorConverter(double fromDefaultFactor)
        {
            m_FromDefaultFactor = fromDefaultFactor;
        }

        public double ConvertFromDefault(double value, object convertionParameters = null)
        {
            return value * m_FromDefaultFactor;
        }

        public double ConvertToDefault(double value)
        {
            return value / m_FromDefaultFactor;
        }
    }
}
