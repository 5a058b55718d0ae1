using System;

namespace QuavaVio
{
    internal static class NumMethods
    {
        /// <summary>
        /// Finds x in [a, b] where f(x) = 0, to within tol on x. rising tells whether f grows with x: when f
        /// keeps one sign on [a, b], the bound on the side of the root is returned exactly, so callers can
        /// compare the result with their bounds. bracketed keeps the root between two points (regula falsi,
        /// Illinois variant); otherwise secant steps from the two bounds are taken, held within [a, b].
        /// The result is always a point where f was evaluated, and f is evaluated there last, so whatever f
        /// records on the way belongs to the result.
        /// </summary>
        internal static double RootFinding(Func<double, double> f, double a, double b, double tol, bool rising = true, bool bracketed = true)
        {
            double last = double.NaN;
            Func<double, double> g = x => { last = x; return f(x); };
            double lo = Math.Min(a, b), hi = Math.Max(a, b);
            double flo = g(lo);
            if (hi == lo || flo == 0) return Finish(g, lo, last);
            double fhi = g(hi);
            if (fhi == 0) return hi;
            if (Math.Sign(flo) == Math.Sign(fhi))
            {
                return Finish(g, (rising ? flo > 0 : flo < 0) ? lo : hi, last);
            }

            double x0 = lo, f0 = flo, x1 = hi, f1 = fhi, x = hi;
            int side = 0;
            for (int i = 0; i < 100; i++)
            {
                double xPrev = x;
                x = x1 - f1 * (x1 - x0) / (f1 - f0);
                if (double.IsNaN(x)) break;
                x = Math.Max(lo, Math.Min(hi, x));
                double fx = g(x);
                if (fx == 0) break;
                if (!bracketed)
                {
                    x0 = x1; f0 = f1; x1 = x; f1 = fx;
                    if (f1 == f0 || Math.Abs(x - xPrev) < tol) break;
                }
                else if (Math.Sign(fx) == Math.Sign(f1))
                {
                    x1 = x; f1 = fx;
                    if (side == 1) f0 /= 2;
                    side = 1;
                }
                else
                {
                    x0 = x; f0 = fx;
                    if (side == -1) f1 /= 2;
                    side = -1;
                }
                if (bracketed && Math.Abs(x1 - x0) < tol) break;
            }
            return Finish(g, x, last);
        }

        private static double Finish(Func<double, double> g, double x, double last)
        {
            if (x != last) g(x);
            return x;
        }
    }
}
