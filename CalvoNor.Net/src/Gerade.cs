/*
 * Straight line through two given points, y = M * x + T, with slope and intercept fixed at
 * construction.
 */
namespace CalvoNor.Net
{
    internal class Gerade : IFunktion
    {
        private readonly double m_M;

        private readonly double m_T;

        public double M
        {
            get
            {
                return m_M;
            }
        }

        public double T
        {
            get
            {
                return m_T;
            }
        }

        public Gerade(VorgabePunkt punkt1, VorgabePunkt punkt2)
        {
            // Points with equal X divide by zero and give an infinite or NaN slope; e.g. (0,1) and
            // (2,5) give M = (5-1)/(2-0) = 2 and T = 1 - 0*2 = 1.
            m_M = (punkt2.Y - punkt1.Y) / (punkt2.X - punkt1.X);
            m_T = punkt1.Y - punkt1.X * m_M;
        }

        public double BerechneY(double x)
        {
            return m_M * x + m_T;
        }
    }
}
