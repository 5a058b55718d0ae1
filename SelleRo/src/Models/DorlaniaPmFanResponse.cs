using SelleRo.DB;

namespace SelleRo.Models
{
    /// <summary>
    /// Result of one Dorlania PM selection: Ziehl-Abegg impeller, Domel motor and inverter. ErrorCode is
    /// the impeller calculation's code, -1 when the combination is rejected (speed, torque) or not found.
    /// Powers in W, pressures in Pa, speeds in rpm, torques in N·m, efficiencies in %.
    /// </summary>
    public class DorlaniaPmFanResponse
    {
        /// <summary>
        /// All properties have private setters, so only the two constructors can set them.
        /// </summary>
        public int ErrorCode { get; private set; }
        public string Impeller { get; private set; }
        public string MotorType { get; private set; }
        public double RPM { get; private set; }
        public double ShaftPower { get; private set; }
        public double Torque { get; private set; }
        public double ImpellerEfficiencyTotal { get; private set; }
        public double ImpellerEfficiencyStatic { get; private set; }
        public double MaxRPM { get; private set; }
        public double MotorInputPower { get; private set; }
        public double MotorEfficiency { get; private set; }
        public double MotorNominalEfficiency { get; private set; }
        public double MotorNominalPower { get; private set; }
        public double NominalVoltage { get; private set; }
        public double MotorMaxCurrent { get; private set; }
        public double MotorRPM { get; private set; }
        public double MotorTorque { get; private set; }
        public int MotorPoles { get; private set; }
        public int SleeveDiameter { get; private set; }
        public double MotorFrequency { get; private set; }
        public double SFP { get; private set; }
        public double TotalPressure { get; private set; }
        public double DynamicPressure { get; private set; }
        public double StaticAirPower { get; private set; }
        public double TotalAirPower { get; private set; }
        public string InverterType { get; private set; }
        public int InverterNominalPower { get; private set; }
        public double FrequencyRatio { get; private set; }
        public double TorqueRatio { get; private set; }
        public double InverterEfficiency { get; private set; }
        public double SystemPower { get; private set; }
        public double SystemEfficiencyStatic { get; private set; }
        public double SystemEfficiencyTotal { get; private set; }
        /// <summary>
        /// The octave arrays are the caller's own instances, not copies. A private setter does not
        /// stop their elements from being changed later.
        /// </summary>
        public double[] LW5_OCT { get; private set; }
        public double[] LW6_OCT { get; private set; }
        public double LWA5 { get; private set; }
        public double LWA6 { get; private set; }
        /// <summary>
        /// K_factor and K are separate values filled from separate arguments.
        /// </summary>
        public double K_factor { get; private set; }
        public int ImpellerDiameter { get; private set; }
        public double Price { get; private set; }
        public double Mass { get; private set; }
        public int FansInSeries { get; private set; }
        public double K { get; private set; }
        public ImpellerMaterial ImpellerMaterial { get; private set; }

        /// <summary>
        /// Error-only result. Every other property keeps its default: strings and octave arrays are
        /// null, numbers are 0 and ImpellerMaterial is default(ImpellerMaterial). Read ErrorCode
        /// before any other value.
        /// </summary>
        public DorlaniaPmFanResponse(int errorCode)
        {
            ErrorCode = errorCode;
        }

        /// <summary>
        /// Fills every property in parameter order. Most neighbouring parameters are doubles, so
        /// two swapped arguments still compile and land in the wrong properties without any
        /// warning. Match arguments by name, not by position, when editing a call.
        /// </summary>
        public DorlaniaPmFanResponse(
            int errorCode, string impeller, string motorType, double rpm, double shaftPower, double torque,
            double impellerEfficiencyTotal, double impellerEfficiencyStatic, double maxRpm, double motorInputPower,
            double motorEfficiency, double motorNominalEfficiency, double motorNominalPower, double nominalVoltage,
            double motorMaxCurrent, double motorRpm, double motorTorque, int motorPoles, int sleeveDiameter,
            double motorFrequency, double sfp, double totalPressure, double dynamicPressure, double staticAirPower,
            double totalAirPower, string inverterType, int inverterNominalPower, double frequencyRatio,
            double torqueRatio, double inverterEfficiency, double systemPower, double systemEfficiencyStatic,
            double systemEfficiencyTotal, double[] lw5, double[] lw6, double lwa5, double lwa6, double kFactor,
            int impellerDiameter, double price, double mass, int fansInSeries, double k,
            ImpellerMaterial impellerMaterial)
        {
            ErrorCode = errorCode;
            Impeller = impeller;
            MotorType = motorType;
            RPM = rpm;
            ShaftPower = shaftPower;
            Torque = torque;
            ImpellerEfficiencyTotal = impellerEfficiencyTotal;
            ImpellerEfficiencyStatic = impellerEfficiencyStatic;
            MaxRPM = maxRpm;
            MotorInputPower = motorInputPower;
            MotorEfficiency = motorEfficiency;
            MotorNominalEfficiency = motorNominalEfficiency;
            MotorNominalPower = motorNominalPower;
            NominalVoltage = nominalVoltage;
            MotorMaxCurrent = motorMaxCurrent;
            MotorRPM = motorRpm;
            MotorTorque = motorTorque;
            MotorPoles = motorPoles;
            SleeveDiameter = sleeveDiameter;
            MotorFrequency = motorFrequency;
            SFP = sfp;
            TotalPressure = totalPressure;
            DynamicPressure = dynamicPressure;
            StaticAirPower = staticAirPower;
            TotalAirPower = totalAirPower;
            InverterType = inverterType;
            InverterNominalPower = inverterNominalPower;
            FrequencyRatio = frequencyRatio;
            TorqueRatio = torqueRatio;
            InverterEfficiency = inverterEfficiency;
            SystemPower = systemPower;
            SystemEfficiencyStatic = systemEfficiencyStatic;
            SystemEfficiencyTotal = systemEfficiencyTotal;
            LW5_OCT = lw5;
            LW6_OCT = lw6;
            LWA5 = lwa5;
            LWA6 = lwa6;
            K_factor = kFactor;
            ImpellerDiameter = impellerDiameter;
            Price = price;
            Mass = mass;
            FansInSeries = fansInSeries;
            K = k;
            ImpellerMaterial = impellerMaterial;
        }
    }
}
