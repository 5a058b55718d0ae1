// Stand-in for CoolProp's .NET wrapper class (the library is not to be had): HAPropsSI, humid air
// properties in SI units, from the Magnus saturation pressure and ideal gas mixing. Inputs are two of
// T (K), R (0..1), W (kg/kg dry air), H (J/kg dry air) plus P (Pa); the output is any of them.
using System;

public class CoolProp
{
    public static double HAPropsSI(string output, string name1, double value1, string name2, double value2, string name3, double value3)
    {
        double? t = null, r = null, w = null, h = null, p = null;
        Set(name1, value1, ref t, ref r, ref w, ref h, ref p);
        Set(name2, value2, ref t, ref r, ref w, ref h, ref p);
        Set(name3, value3, ref t, ref r, ref w, ref h, ref p);
        if (p == null) throw new ArgumentException("HAPropsSI needs the pressure P");
        if (t == null && h != null && w != null)
            t = (h.Value / 1000 - 2501 * w.Value) / (1.006 + 1.86 * w.Value) + 273.15;
        if (t == null) throw new ArgumentException("HAPropsSI needs T, or H and W");
        double tc = t.Value - 273.15, ps = 611.2 * Math.Exp(17.62 * tc / (243.12 + tc));
        if (w == null && r != null) w = 0.622 * r.Value * ps / (p.Value - r.Value * ps);
        if (w == null) throw new ArgumentException("HAPropsSI needs R or W with T");
        switch (output)
        {
            case "T": return t.Value;
            case "W": return w.Value;
            case "R": return p.Value * w.Value / (0.622 + w.Value) / ps;
            case "H": return 1000 * (1.006 * tc + w.Value * (2501 + 1.86 * tc));
            default: throw new ArgumentException("HAPropsSI output " + output + " is not served");
        }
    }

    private static void Set(string name, double value, ref double? t, ref double? r, ref double? w, ref double? h, ref double? p)
    {
        switch (name)
        {
            case "T": t = value; break;
            case "R": r = value; break;
            case "W": w = value; break;
            case "H": h = value; break;
            case "P": p = value; break;
            default: throw new ArgumentException("HAPropsSI input " + name + " is not served");
        }
    }
}
