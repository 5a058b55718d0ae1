using System.Collections.Generic;

namespace CalvoNor.Net
{
    /// <summary>
    /// Parabola a·x² + b·x + c through the first three given points. Example: (0,1), (1,2) and
    /// (2,5) give a = 1, b = 0, c = 1. Two points with the same X divide by zero (NaN or infinite
    /// coefficients).
    /// </summary>
    internal class Parabel : IFunktion
    {
        private readonly double m_A;

        private readonly double m_B;

        private readonly double m_C;

        public Parabel(List<VorgabePunkt> punkte)
            : this(punkte[0], punkte[1], punkte[2])
        {
        }

        public Parabel(VorgabePunkt[] punkte)
            : this(punkte[0], punkte[1], punkte[2])
        {
        }

        public Parabel(VorgabePunkt punkt1, VorgabePunkt punkt2, VorgabePunkt punkt3)
        {
            var steigung12 = (punkt2.Y - punkt1.Y) / (punkt2.X - punkt1.X);
            var steigung13 = (punkt3.Y - punkt1.Y) / (punkt3.X - punkt1.X);

            m_A = (steigung13 - steigung12) / (punkt3.X - punkt2.X);
            m_B = steigung12 - m_A * (punkt1.X + punkt2.X);
            m_C = punkt1.Y - m_A * punkt1.X * punkt1.X - m_B * punkt1.X;
        }

        public double BerechneY(double x)
        {
            return m_A * x * x + m_B * x + m_C;
        }
    }
}
