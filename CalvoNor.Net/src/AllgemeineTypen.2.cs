namespace CalvoNor.Net
{
    using System;

    internal static class AllgemeineTypen
    {
        /// <summary>
        /// Kapselt die verschiedenen Arten des Volumenstroms.
        /// </summary>
        public enum VolumenstromTyp
        {
            undef,
            StandardVolumen,
            Massenstrom,
            EffektivesVolumen,
            NennVolumen
        }

        /// <summary>
        /// Liefert den zum Volumentstrom entsprechenden FlowTyp, der für die Webanfragen gebraucht wird.
        /// </summary>
        /// <param name="stromTyp"></param>
        /// <returns></returns>
        public static string HoleFlowTypeVonStromTyp(VolumenstromTyp stromTyp)
        {
            try
            {
                // Denn DE entspricht dem EN ohne Rückwärtsmapping.
                FlowType flowType = (FlowType)stromTyp;
                return flowType.ToString();
            }
            catch (Exception)
            {
                return FlowType.StdVolume.ToString();
            }
        }

        public static VolumenstromTyp HoleStromTypVonFlowType(string flowType)
        {
            try
            {
                // Denn DE entspricht dem EN ohne Rückwärtsmapping.
                FlowType parsedType = (FlowType)Enum.Parse(typeof(FlowType), flowType);
                VolumenstromTyp stromType = (VolumenstromTyp)parsedType;
                return stromType; 
            }
            catch (Exception)
            {
                return VolumenstromTyp.NennVolumen;
            }
        }
    }
}
