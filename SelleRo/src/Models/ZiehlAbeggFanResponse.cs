/*
 * Carries one fan selection result as read-only properties that only the constructors set. The
 * one-argument constructor records a failed or empty selection and leaves every other property at
 * its default. The full constructor assigns each argument, unchanged, to the property of the same
 * meaning, in the order the properties are declared.
 */
using SelleRo.DB;

namespace SelleRo.Models
{
    /// <summary>
    /// Result of one Ziehl-Abegg selection. ErrorCode 0 is a valid point, 1 a duty point the fan does
    /// not reach (speed 0), -1 no result at all. Powers in W, pressures in Pa, speeds in rpm,
    /// efficiencies in %, sound levels in dB.
    /// </summary>
    public class ZiehlAbeggFanResponse
    {
        /// <summary>
        /// This is the only property the error-only constructor sets, so callers check it before
        /// reading any other value.
        /// </summary>
        public int ErrorCode { get; private set; }
        public string FanId { get; private set; }
        public string Type { get; private set; }
        public double NominalVoltage { get; private set; }
        public double PowerInput { get; private set; }
        public double MaxCurrent { get; private set; }
        public double MaxRPM { get; private set; }
        public double WorkPointRPM { get; private set; }
        public double SystemPower { get; private set; }
        public double SFP { get; private set; }
        public double Current { get; private set; }
        public double FanEfficiency { get; private set; }
        public double SystemEfficiency { get; private set; }
        public double TotalPressure { get; private set; }
        public double DynamicPressure { get; private set; }
        /// <summary>
        /// The constructor keeps the array it was passed, not a copy, and does not check its
        /// length; after the error-only constructor both band arrays are null.
        /// </summary>
        public double[] LW5_OCT { get; private set; }
        public double[] LW6_OCT { get; private set; }
        public double LWA5 { get; private set; }
        public double LWA6 { get; private set; }
        public double ErP { get; private set; }
        public double ShaftActualPower { get; private set; }
        public double ImpellerEfficiencyTotal { get; private set; }
        public double ImpellerEfficiencyStatic { get; private set; }
        public double K_factor { get; private set; }
        public double Weight { get; private set; }
        public double Price { get; private set; }
        public int FansInSeries { get; private set; }
        public double K { get; private set; }
        public int ImpellerDiameter { get; private set; }
        public ImpellerMaterial ImpellerMaterial { get; private set; }

        /// <summary>
        /// All other properties keep their type's default: FanId, Type and both band arrays are
        /// null, every number is zero, and ImpellerMaterial holds its enum default.
        /// </summary>
        public ZiehlAbeggFanResponse(int errorCode)
        {
            ErrorCode = errorCode;
        }

        /// <summary>
        /// The parameters are positional and mostly double, so passing two of them in swapped order
        /// still compiles; no value is converted or range-checked here.
        /// </summary>
        public ZiehlAbeggFanResponse(int errorCode, string fanId, string type, double nominalVoltage, double powerInput,
            double maxCurrent, double maxRpm, double workPointRpm, double systemPower, double sfp, double current,
            double fanEfficiency, double systemEfficiency, double totalPressure, double dynamicPressure,
            double[] lw5, double[] lw6, double lwa5, double lwa6, double erp, double shaftActualPower,
            double impellerEfficiencyTotal, double impellerEfficiencyStatic, double kFactor, double weight,
            double price, int fansInSeries, double k, int impellerDiameter, ImpellerMaterial impellerMaterial)
        {
            ErrorCode = errorCode;
            FanId = fanId;
            Type = type;
            NominalVoltage = nominalVoltage;
            PowerInput = powerInput;
            MaxCurrent = maxCurrent;
            MaxRPM = maxRpm;
            WorkPointRPM = workPointRpm;
            SystemPower = systemPower;
            SFP = sfp;
            Current = current;
            FanEfficiency = fanEfficiency;
            SystemEfficiency = systemEfficiency;
            TotalPressure = totalPressure;
            DynamicPressure = dynamicPressure;
            // Reference assignment: if the caller later changes lw5 or lw6, the change shows up in
            // LW5_OCT and LW6_OCT.
            LW5_OCT = lw5;
            LW6_OCT = lw6;
            LWA5 = lwa5;
            LWA6 = lwa6;
            ErP = erp;
            ShaftActualPower = shaftActualPower;
            ImpellerEfficiencyTotal = impellerEfficiencyTotal;
            ImpellerEfficiencyStatic = impellerEfficiencyStatic;
            K_factor = kFactor;
            Weight = weight;
            Price = price;
            FansInSeries = fansInSeries;
            K = k;
            ImpellerDiameter = impellerDiameter;
            ImpellerMaterial = impellerMaterial;
        }
    }
}
