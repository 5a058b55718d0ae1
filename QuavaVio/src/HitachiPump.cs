/*
 * Groups jagged coefficient arrays for cooling, electrical power, flow and current with an array
 * of frequencies.
 */
namespace QuavaVio
{
    internal struct HitachiPump
    {
        public double[][] CoolingCoefficients;
        public double[][] ElPowerCoefficients;
        public double[][] FlowCoefficients;
        public double[][] CurrentCoefficients;
        public double[] Frequencies;
    }
}
