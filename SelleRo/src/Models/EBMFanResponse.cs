using SelleRo.DB;

namespace SelleRo.Models
{
    /// <summary>
    /// Result of one EBM selection. ErrorCode is the calculation library's return code: 0 a valid
    /// point, -2 a duty point outside the control range, -1 no result at all.
    /// </summary>
    public class EBMFanResponse
    {
        public int ErrorCode { get; private set; }
        public string FanId { get; private set; }
        public string Model { get; private set; }
        public double NominalCurrent { get; private set; }
        public double Height { get; private set; }
        public double Width { get; private set; }
        public double Depth { get; private set; }
        public double SystemEfficiency { get; private set; }
        public double SystemPower { get; private set; }
        public double SFP { get; private set; }
        public double Isf { get; private set; }
        public double FanEfficiency { get; private set; }
        public double FanPower { get; private set; }
        public double Current { get; private set; }
        public double TotalPressure { get; private set; }
        public double ErPEfficiency { get; private set; }
        public double StaticEfficiency { get; private set; }
        /// <summary>
        /// The octave arrays are stored by reference, so later changes the caller makes to their
        /// elements show up here.
        /// </summary>
        public double[] LW5_OCT { get; private set; }
        public double[] LW6_OCT { get; private set; }
        public double Mass { get; private set; }
        /// <summary>
        /// ListPrice and Price come from separate arguments and are kept apart.
        /// </summary>
        public double ListPrice { get; private set; }
        public double MaxRPM { get; private set; }
        public double K_factor { get; private set; }
        public double NominalRPM { get; private set; }
        public double Price { get; private set; }
        public int FansInSeries { get; private set; }
        public double K { get; private set; }
        public int ImpellerDiameter { get; private set; }
        public ImpellerMaterial ImpellerMaterial { get; private set; }

        /// <summary>
        /// Only ErrorCode is set. Strings and octave arrays stay null and every number stays 0, so
        /// there are no values to show.
        /// </summary>
        public EBMFanResponse(int errorCode)
        {
            ErrorCode = errorCode;
        }

        /// <summary>
        /// Parameters follow the property order. Many neighbours are doubles, such as height, width
        /// and depth, so swapped arguments compile without notice and fill the wrong properties.
        /// </summary>
        public EBMFanResponse(int errorCode, string fanId, string model, double nominalCurrent, double height,
            double width, double depth, double systemEfficiency, double systemPower, double sfp, double isf,
            double fanEfficiency, double fanPower, double current, double totalPressure, double erpEfficiency,
            double staticEfficiency, double[] lw5, double[] lw6, double mass, double listPrice, double maxRpm,
            double kFactor, double nominalRpm, double price, int fansInSeries, double k, int impellerDiameter,
            ImpellerMaterial impellerMaterial)
        {
            ErrorCode = errorCode;
            FanId = fanId;
            Model = model;
            NominalCurrent = nominalCurrent;
            Height = height;
            Width = width;
            Depth = depth;
            SystemEfficiency = systemEfficiency;
            SystemPower = systemPower;
            SFP = sfp;
            Isf = isf;
            FanEfficiency = fanEfficiency;
            FanPower = fanPower;
            Current = current;
            TotalPressure = totalPressure;
            ErPEfficiency = erpEfficiency;
            StaticEfficiency = staticEfficiency;
            LW5_OCT = lw5;
            LW6_OCT = lw6;
            Mass = mass;
            ListPrice = listPrice;
            MaxRPM = maxRpm;
            K_factor = kFactor;
            NominalRPM = nominalRpm;
            Price = price;
            FansInSeries = fansInSeries;
            K = k;
            ImpellerDiameter = impellerDiameter;
            ImpellerMaterial = impellerMaterial;
        }
    }
}
