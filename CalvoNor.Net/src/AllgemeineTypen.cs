/*
 * Converts between VolumenstromTyp and FlowType names by casting the numeric value in both
 * directions; when a step throws, a fixed member is returned instead.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace CalvoNor.Net
{
    internal static class AllgemeineTypen
    {
        /// <summary>
        /// Members are numbered 0 to 4 in order, and the methods below map by this number, so the
        /// FlowType member with the same number supplies the name.
        /// </summary>
        public enum VolumenstromTyp
        {
            undef = 0,
            StandardVolumen,
            Massenstrom,
            EffektivesVolumen,
            NennVolumen
        }

        [ExcludeFromCodeCoverage]
        public static string HoleFlowTypeVonStromTyp(AllgemeineTypen.VolumenstromTyp stromTyp)
        {
            try
            {
                var netStromTyp = (FlowType)stromTyp;
                return netStromTyp.ToString();
            }
            catch (Exception)
            {
                // A cast to an enum does not throw on an unknown number, so such a number comes
                // back as its digits from ToString rather than landing here.
                return FlowType.StdVolume.ToString();
            }
        }

        [ExcludeFromCodeCoverage]
        public static AllgemeineTypen.VolumenstromTyp HoleStromTypVonFlowType(string flowType)
        {
            try
            {
                var netStromTyp = (FlowType)Enum.Parse(typeof(FlowType), flowType);
                return (AllgemeineTypen.VolumenstromTyp)netStromTyp;
            }
            catch (Exception)
            {
                // Enum.Parse throws on null, empty or unknown names, and each of these cases maps
                // to NennVolumen.
                return AllgemeineTypen.VolumenstromTyp.NennVolumen;
            }
        }
    }
}
