// Stand-in for the coil library CalcCoil (not to be had): moist air properties and the air side heat
// transfer of finned tube coils, shared by the coil calculations of this assembly.
using System;

namespace CalcCoil
{
    internal static class AirPhysics
    {
        /// <summary>Saturation pressure of water vapour over water, Pa (Magnus formula).</summary>
        internal static double SaturationPressure(double t)
        {
            return 611.2 * Math.Exp(17.62 * t / (243.12 + t));
        }

        /// <summary>Humidity ratio, kg water per kg dry air.</summary>
        internal static double HumidityRatio(double t, double relHumidity, double p)
        {
            double pw = relHumidity / 100 * SaturationPressure(t);
            return 0.622 * pw / (p - pw);
        }

        internal static double SaturationHumidityRatio(double t, double p)
        {
            return HumidityRatio(t, 100, p);
        }

        /// <summary>Relative humidity in %, at most 100.</summary>
        internal static double RelativeHumidity(double t, double x, double p)
        {
            double pw = p * x / (0.622 + x);
            return Math.Min(100, 100 * pw / SaturationPressure(t));
        }

        /// <summary>Specific enthalpy, kJ per kg dry air.</summary>
        internal static double Enthalpy(double t, double x)
        {
            return 1.006 * t + x * (2501 + 1.86 * t);
        }

        /// <summary>Specific heat of moist air, J/(kg dry air·K).</summary>
        internal static double SpecificHeat(double x)
        {
            return 1006 + 1860 * x;
        }

        /// <summary>Dry air mass flow, kg/s, of a volume flow in m³/h.</summary>
        internal static double DryAirMassFlow(double volFlow, double t, double x, double p)
        {
            double pw = p * x / (0.622 + x);
            double density = (p - pw) / (287.05 * (t + 273.15)) + pw / (461.5 * (t + 273.15));
            return density * volFlow / 3600 / (1 + x);
        }

        /// <summary>Face velocity, m/s, of a volume flow in m³/h through a face in mm × mm.</summary>
        internal static double FaceVelocity(double volFlow, double finnedLength, double finnedHeight)
        {
            return volFlow / 3600 / (finnedLength * finnedHeight * 1e-6);
        }

        /// <summary>
        /// Overall heat transfer of a plate fin coil, W/K, referred to the finned surface: the surface is
        /// two fin faces per row depth and fin pitch, the air side coefficient grows with the face
        /// velocity, and fin efficiency and the tube side are taken as a factor.
        /// </summary>
        internal static double CoilUA(double velocity, int rows, double finnedLength, double finnedHeight, double rowDepth, double finPitch)
        {
            double surface = finnedLength * finnedHeight * 1e-6 * rows * 2 * rowDepth / finPitch;
            double u = 45 * Math.Pow(Math.Max(velocity, 0.1) / 2, 0.5);
            return u * surface;
        }

        /// <summary>Counterflow effectiveness; cr = 0 is a side with phase change.</summary>
        internal static double Effectiveness(double ntu, double cr)
        {
            if (cr < 1e-9) return 1 - Math.Exp(-ntu);
            if (Math.Abs(1 - cr) < 1e-9) return ntu / (1 + ntu);
            double e = Math.Exp(-ntu * (1 - cr));
            return (1 - e) / (1 - cr * e);
        }

        /// <summary>Air pressure drop of a finned coil, Pa; a wet coil drops 35 % more.</summary>
        internal static double CoilPressureDrop(double velocity, int rows, double finPitch, bool wet)
        {
            return 4.5 * rows * Math.Pow(velocity, 1.8) * Math.Pow(2.5 / finPitch, 0.6) * (wet ? 1.35 : 1);
        }
    }
}
