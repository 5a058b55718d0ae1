/*
 * Power function y = A * x^B fitted exactly through two points, taking B as the log of the Y ratio
 * to the base of the X ratio and A from the first point.
 */
namespace CalvoNor.Net
{
    internal class Potenzfunktion : IFunktion
    {
        private readonly double m_A;

        private readonly double m_B;

        /// <exception cref="System.ArgumentNullException">If input arguments are null.</exception>
        public Potenzfunktion(VorgabePunkt punkt1, VorgabePunkt punkt2)
        {
            if (punkt1 == null)
            {
                throw new System.ArgumentNullException("punkt1");
            }

            if (punkt2 == null)
            {
                throw new System.ArgumentNullException("punkt2");
            }

            // E.g. (1,2) and (2,8): B = log of 0.25 to base 0.5 = 2, A = 2 / 1^2 = 2. Non-positive
            // ratios or equal X values give NaN or infinity.
            m_B = System.Math.Log(punkt1.Y / punkt2.Y, punkt1.X / punkt2.X);
            m_A = punkt1.Y / System.Math.Pow(punkt1.X, m_B);
        }

        public double BerechneY(double x)
        {
            return m_A * System.Math.Pow(x, m_B);
        }
    }
}
