/*
 * Holds one heat pump's catalog values in a mutable struct. These cover unit size, compressor and
 * heat exchanger identifiers, three air flow levels, current and power ratings, freon masses,
 * price and mass. It also holds accessory code lists and separate x0, x1 and shift values for
 * heating and cooling, plus speed limit arrays.
 */
namespace QuavaVio
{
    public struct HeatPumpData
    {
        internal AhuSize AhuSize;
        internal string HeatExchangerDataSupply;
        internal string HeatExchangerDataExhaust;
        /// <summary>
        /// Array fields are references, so a copy of this struct shares these arrays with the
        /// original instead of duplicating them.
        /// </summary>
        public string[] Compressor;
        internal CompressorManufacturer CompressorManufacturer;
        internal int MinAirFlow;
        internal int MidAirFlow;
        internal int MaxAirFlow;
        public double MaxCurrent;
        public int NominalPowerWinter;
        public int NominalPowerSummer;
        public double[] FreonMass;
        public double Price;
        public double Mass;
        public string[] AccCodesHPL1;
        public string[] AccCodesHPL2;
        public string[] AccCodesHPR1;
        public string[] AccCodesHPR2;
        public string[] AccCodesHPInverter;
        internal double x0_Heating;
        internal double x1_Heating;
        internal double CurveShift_Heating;
        internal double x0_Cooling;
        internal double x1_Cooling;
        internal double CurveShift_Cooling;
        internal CompressorSizeType CompressorSizeType;
        internal double[] MinSpeed;
        internal double[] MaxSpeed;
    }
}
