// Stand-in for ALGLIB's 2-D and 3-D spline members (the ALGLIB library is not served here): bilinear and
// trilinear vector-valued interpolants on rectangular grids, as QuavaVio builds and reads its compressor
// maps. Values are laid out as ALGLIB does: F[D*(N*J+I)+k] and F[D*(N*(M*K+J)+I)+k]. Outside the grid the
// nearest cell is extended linearly.
using System;

public partial class alglib
{
    public class spline2dinterpolant
    {
        internal double[] x, y, f;
        internal int d;
    }

    public class spline3dinterpolant
    {
        internal double[] x, y, z, f;
        internal int d;
    }

    public static void spline2dbuildbilinearv(double[] x, int n, double[] y, int m, double[] f, int d, out spline2dinterpolant c)
    {
        if (n < 2 || m < 2 || d < 1 || f.Length < n * m * d) throw new ArgumentException("spline2dbuildbilinearv: bad grid");
        c = new spline2dinterpolant { x = Take(x, n), y = Take(y, m), f = Take(f, n * m * d), d = d };
    }

    public static void spline3dbuildtrilinearv(double[] x, int n, double[] y, int m, double[] z, int l, double[] f, int d, out spline3dinterpolant c)
    {
        if (n < 2 || m < 2 || l < 2 || d < 1 || f.Length < n * m * l * d) throw new ArgumentException("spline3dbuildtrilinearv: bad grid");
        c = new spline3dinterpolant { x = Take(x, n), y = Take(y, m), z = Take(z, l), f = Take(f, n * m * l * d), d = d };
    }

    public static void spline2dcalcv(spline2dinterpolant c, double x, double y, out double[] f)
    {
        int n = c.x.Length;
        Cell(c.x, x, out int i, out double t);
        Cell(c.y, y, out int j, out double u);
        f = new double[c.d];
        for (int k = 0; k < c.d; k++)
        {
            f[k] = (1 - t) * (1 - u) * c.f[c.d * (n * j + i) + k] + t * (1 - u) * c.f[c.d * (n * j + i + 1) + k]
                + (1 - t) * u * c.f[c.d * (n * (j + 1) + i) + k] + t * u * c.f[c.d * (n * (j + 1) + i + 1) + k];
        }
    }

    public static void spline3dcalcv(spline3dinterpolant c, double x, double y, double z, out double[] f)
    {
        int n = c.x.Length, m = c.y.Length;
        Cell(c.x, x, out int i, out double t);
        Cell(c.y, y, out int j, out double u);
        Cell(c.z, z, out int kz, out double v);
        f = new double[c.d];
        for (int k = 0; k < c.d; k++)
        {
            double sum = 0;
            for (int dk = 0; dk <= 1; dk++)
                for (int dj = 0; dj <= 1; dj++)
                    for (int di = 0; di <= 1; di++)
                    {
                        double w = (di == 0 ? 1 - t : t) * (dj == 0 ? 1 - u : u) * (dk == 0 ? 1 - v : v);
                        sum += w * c.f[c.d * (n * (m * (kz + dk) + j + dj) + i + di) + k];
                    }
            f[k] = sum;
        }
    }

    private static double[] Take(double[] a, int count)
    {
        double[] r = new double[count];
        Array.Copy(a, r, count);
        return r;
    }

    /// <summary>Finds the grid cell for v (the first or last cell outside the grid) and the local coordinate in it.</summary>
    private static void Cell(double[] grid, double v, out int i, out double t)
    {
        i = 0;
        while (i < grid.Length - 2 && v > grid[i + 1]) i++;
        t = (v - grid[i]) / (grid[i + 1] - grid[i]);
    }
}
