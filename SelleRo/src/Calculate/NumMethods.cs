using System;

namespace SelleRo.Calculate
{
    /// <summary>
    /// Numerical helpers of the fan calculations.
    /// </summary>
    public static class NumMethods
    {
        /// <summary>
        /// Root of f, starting from the two points a and b, which need not bracket it: secant steps until
        /// a sign change is found, then regula falsi (Illinois) inside the bracket. Ends when a step is
        /// smaller than tol; throws when no root is found (flat or non-finite function, or no convergence
        /// within 200 steps).
        /// </summary>
        public static double RootFinding(Func<double, double> f, double a, double b, double tol)
        {
            double fa = f(a), fb = f(b);
            bool bracket = fa * fb < 0;
            for (int i = 0; i < 200; i++)
            {
                if (fb == 0) return b;
                if (fa == 0) return a;
                if (double.IsNaN(fa) || double.IsNaN(fb) || double.IsInfinity(fa) || double.IsInfinity(fb) || fa == fb)
                    break;
                double c = b - fb * (b - a) / (fb - fa);
                double fc = f(c);
                if (!bracket)
                {
                    if (Math.Abs(c - b) < tol) return c;
                    // Keeps the last two points; once their values differ in sign the root is bracketed.
                    a = b; fa = fb;
                    b = c; fb = fc;
                    bracket = fa * fb < 0;
                }
                else
                {
                    // Illinois step: an end kept a second time has its value halved, so both ends move in.
                    if (fc * fb < 0) { a = b; fa = fb; }
                    else fa /= 2;
                    b = c; fb = fc;
                    if (Math.Abs(b - a) < tol) return c;
                }
            }
            throw new ArithmeticException("RootFinding: no root found from " + a + " and " + b + ".");
        }
    }
}
