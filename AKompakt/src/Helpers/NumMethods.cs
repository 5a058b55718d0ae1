using System;

namespace AKompakt
{
    internal static class NumMethods
    {
        /// <summary>
        /// Returns the x where f crosses zero. From a it steps by (b - a) until f changes sign, then
        /// halves that interval until it is shorter than tolerance. Without a sign change within 1000
        /// steps it returns a.
        /// </summary>
        internal static double RootFinding(Func<double, double> f, double a, double b, double tolerance)
        {
            double step = b - a, x0 = a, f0 = f(a);
            for (int i = 0; i < 1000 && f0 != 0; i++)
            {
                double x1 = x0 + step, f1 = f(x1);
                if (Math.Sign(f1) != Math.Sign(f0))
                {
                    while (x1 - x0 > tolerance)
                    {
                        double xm = 0.5 * (x0 + x1), fm = f(xm);
                        if (Math.Sign(fm) == Math.Sign(f0)) { x0 = xm; f0 = fm; }
                        else x1 = xm;
                    }
                    return 0.5 * (x0 + x1);
                }
                x0 = x1;
                f0 = f1;
            }
            return f0 == 0 ? x0 : a;
        }
    }
}
