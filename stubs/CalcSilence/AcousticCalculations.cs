// Stand-in for CalcSilence (an acoustics library that is not served here), with the member that
// SelleRo calls: the total level of an octave-band sound power spectrum, frequency-weighted.
using System;
using CalcSilence.Enums;

namespace CalcSilence.Enums
{
    public enum WeightingType { dBA }
}

namespace CalcSilence
{
    public static class AcousticCalculations
    {
        /// <summary>A-weighting of the octave bands 63, 125, 250, 500, 1000, 2000, 4000, 8000 Hz (IEC 61672).</summary>
        private static readonly double[] AWeighting = { -26.2, -16.1, -8.6, -3.2, 0, 1.2, 1.0, -1.1 };

        /// <summary>10·lg Σ 10^((Lw + A)/10) over the eight octave bands 63 Hz to 8 kHz.</summary>
        public static double TotalLwx(double[] lw, WeightingType weighting)
        {
            if (lw == null || lw.Length != 8) throw new ArgumentException("Eight octave-band levels (63 Hz to 8 kHz) are needed.", nameof(lw));
            double sum = 0;
            for (int i = 0; i < 8; i++)
                sum += Math.Pow(10, (lw[i] + AWeighting[i]) / 10);
            return 10 * Math.Log10(sum);
        }
    }
}
