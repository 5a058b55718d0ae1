/*
 * Static polynomial fits of moist-air property data as functions of a temperature t in °C: heat
 * capacities of air and vapour, saturation pressure, the enthalpy terms hw and r, kinematic
 * viscosity and thermal conductivity. The methods share no state; hds and hdn combine hw and r.
 */
using System;


namespace CalvoNor.Net
{
    //Berechnungen aus: VDI-Wärmeatlas

    internal static class Stoffwerte
    {
        ///<summary>spezifische Wärmekapazität Luft (kJ/kgK)</summary>
        public static double cpl(double t)
        {
            return 5.240699E-13 * Math.Pow(t, 4.0) + -2.979734E-10 * Math.Pow(t, 3.0) + 1.72963E-07 * Math.Pow(t, 2.0) + 1.01051E-05 * t + 1.006156;
        }

        ///<summary>spezifische Wärmekapazität Wasserdampf (kJ/kgK)</summary>
        public static double cpd(double t)
        {
            return 8.4026951E-08 * Math.Pow(t, 2.0) + 0.00022325979 * t + 1.8369061;
        }

        ///<summary>Sättigungsdruck (mbar) zwischen -100°C bis 374°C</summary>
        public static double pd(double t)
        {
            // t1 is t shifted by 273.16 to an absolute scale.
            double t1 = 273.16 + t;

            double dp = 1.0 / t1 - ((7.9151 - 2.6726 * Math.Log10(t1)) / 1000.0) - 0.8625 * t1 / 1000000.0;

            double tmp = 0.0;

            // t = 0 takes the first polynomial. Any t outside -100..0, including below -100 or
            // above 374, takes the second, with no range check. pd(20) evaluates to about
            // 10^-1.632 ≈ 0.0233.
            if (-100 <= t && t <= 0)
            {
                tmp = 176915.42 * Math.Pow(dp, 2.0) + -4320.415 * dp + 5.797855;
            }
            else
            {
                tmp = 9764.8047 * Math.Pow(dp, 2.0) + -3177.0 * dp + 4.170295;
            }
            return Math.Pow(10.0, tmp);
        }



        ///<summary>Verdampfungsenthalpie in inneren Energie-Zustand kJ/kg</summary>
        public static double hw(double t)
        {
            // At exactly 0 the result is 0 instead of the constant term 0.3771069, so the curve
            // steps there.
            if ((t == 0)) return 0;

            return 3.0751039E-08 * Math.Pow(t, 4.0) + -1.0165836E-05 * Math.Pow(t, 3.0) + 0.0015369405 * Math.Pow(t, 2.0) + 4.1074877 * t + 0.3771069;
        }

        ///<summary>Verdampfungsenthalpie in Bezug zum Standardzustand kJ/kg</summary>
        public static double r(double t)
        {
            return -6.826181E-11 * Math.Pow(t, 5.0) + -1.582258E-08 * Math.Pow(t, 4.0) + 5.669792E-07 * Math.Pow(t, 3.0) + -0.001461945 * Math.Pow(t, 2.0) + -2.287665 * t + 2500.324;
        }

        ///<summary>Dampf-Enthalpie in Bezug zum Standardzustand kJ/kg</summary>
        public static double hds(double t)
        {
            return hw(t) + r(t);
        }

        ///<summary>Dampf-Nassdampf-Enthalpie </summary>
        public static double hdn(double t, double xd)
        {
            // Adds the fraction xd of the vaporisation enthalpy r to hw.
            return hw(t) + xd * r(t);
        }

        ///<summary>kinematische Zähigkeit</summary>        
        public static double nü(double t)
        {
            return (13.577 + 0.099604 * t + 0.000071485 * t * t) / 1000000.0;
        }

        ///<summary>Wärmeleitfähigkeit </summary>
        public static double Lamda(double t)
        {
            return 0.024286 + 0.000065338 * t - 1.3982E-08 * t * t;
        }

    }
}
