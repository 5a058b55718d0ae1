using AKompakt.Classes;
using AKompakt.Enums;

namespace AKompakt.Helpers
{
    internal static class KRotorHelper
    {
        private const double ReferenceFlow = 1000; // m³/h

        /// <summary>
        /// Linear pressure drop coefficient of the rotor, Pa per m³/h: the rotor engine's supply side drop at
        /// a reference flow, divided by that flow (the flow in the channels is laminar). Without a rotor, 0.
        /// </summary>
        internal static double GetkRotor(int rotorWave, string heCalcString)
        {
            if ((RotorWave)rotorWave == RotorWave.None || string.IsNullOrEmpty(heCalcString)) return 0;
            string[] result = HeatExchangerData.CalcRotor(heCalcString, (RotorWave)rotorWave, ReferenceFlow, 20, 50, ReferenceFlow, 20, 50);
            return double.Parse(result[8]) / ReferenceFlow;
        }
    }
}
