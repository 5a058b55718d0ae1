// Stand-in for ALGLIB's 1-D cubic spline members (the ALGLIB library is not served here), as SelleRo
// builds and reads its fan curve spline: spline1dbuildcubic(x, y, out s) with ALGLIB's default ends
// (boundary type 0 at both ends: parabolically terminated) and spline1dcalc(s, x). MathNet.Numerics'
// cubic spline does the work.
using MathNet.Numerics.Interpolation;

public partial class alglib
{
    public class spline1dinterpolant
    {
        internal CubicSpline spline;
    }

    public static void spline1dbuildcubic(double[] x, double[] y, out spline1dinterpolant c)
    {
        c = new spline1dinterpolant
        {
            spline = CubicSpline.InterpolateBoundaries(x, y,
                SplineBoundaryCondition.ParabolicallyTerminated, 0, SplineBoundaryCondition.ParabolicallyTerminated, 0)
        };
    }

    public static double spline1dcalc(spline1dinterpolant c, double x)
    {
        return c.spline.Interpolate(x);
    }
}
