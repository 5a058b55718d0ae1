/*
 * Bundles one set of operating inputs for supply and exhaust air: inlet conditions, supply outlet
 * temperature and both flow rates. It also carries a refrigerant type from CalcCoil.States, an
 * integer pressure and an integer heat pump selection.
 */
using CalcCoil.States;

namespace QuavaVio
{
    internal struct UsageData
    {
        internal double tAirInSupply;
        internal double rhAirInSupply;
        internal double tAirInExhaust;
        internal double rhAirInExhaust;
        internal double tAirOutSupply;
        internal double airVolumeFlowRateSupply;
        internal double airVolumeFlowRateExhaust;
        internal RefrigerantType fluidType;
        internal int atmPressure;
        internal int heatPumpSelected;
    }
}
