/*
 * Parses one semicolon-separated request into foil, airflow and housing inputs, validates them,
 * runs a Calculation and writes a semicolon-separated result into OutputString. Control runs
 * straight down one static method. It decodes text codes into WaveFoil and HousingData, then
 * applies range checks that each store a numeric status, then builds three AirStateData inputs for
 * Calculation. Any nonzero status returns early with that status followed by 61 zero fields, so a
 * failed call yields the same 62 fields as a successful one. The marshalling attributes pass both
 * strings as UTF-16 to and from unmanaged callers.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Globalization;
using System.Runtime.ExceptionServices;
using System.Security;

namespace ARotor
{
    public class ExportInterface
    {
        /// <summary>
        /// Returns the same status it writes as the first output field, and 0 means the calculation
        /// ran. HandleProcessCorruptedStateExceptions lets catch blocks in this method receive
        /// corrupted-state exceptions on .NET Framework.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static int CalcRotor([MarshalAs(UnmanagedType.LPWStr)] string InputString,
            [MarshalAs(UnmanagedType.LPWStr)] ref string OutputString)
        {
            // Both ',' and '.' become the current culture's separator, so the culture-aware
            // TryParse and Parse calls accept either form. For example, under a ',' culture "20.5"
            // becomes "20,5" and parses as 20.5.
            string decSep = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
            InputString = InputString.Replace(",", decSep).Replace(".", decSep);
            // Field order: 0 foil, 1 price code, 2 price coefficient, 3 diameter, 4 wave, 5 supply
            // flow, 6 outdoor temperature, 7 outdoor humidity, 8 exhaust flow, 9 exhaust
            // temperature, 10 exhaust humidity, 11 drive side code, 12 drive installation, 13
            // housing flag, 14 pressure, 15 wheel depth code, 16 to 19 casing width, height, depth
            // and coating. Fields 0 to 15 are indexed directly and must exist.
            var InputData = InputString.Split(';');
            // 0 means valid. Each failed check stores its own code, and a later check can
            // overwrite an earlier one before the next early return.
            var returnStatus = default(int);
            var FoilCode = InputData[0];
            var PriceCode = InputData[1];
            var PriceCoefficient = default(double); 
            // A failed TryParse leaves 0. For the diameter, flowrates and pressure, 0 falls below
            // the range checks further down and yields a status. For temperatures and humidities,
            // 0 is accepted as a real value.
            double.TryParse(InputData[2], out PriceCoefficient);
            var Diameter = default(int); 
            int.TryParse(InputData[3], out Diameter);
            var WaveCode = InputData[4];
            var SupplyFlowrate = default(int); 
            int.TryParse(InputData[5], out SupplyFlowrate);
            var OtdoorT = default(double); 
            double.TryParse(InputData[6], out OtdoorT);
            var OtdoorRelH = default(double); 
            double.TryParse(InputData[7], out OtdoorRelH);
            var ExhaustFlowrate = default(int); 
            int.TryParse(InputData[8], out ExhaustFlowrate);
            var ExhaustInT = default(double); 
            double.TryParse(InputData[9], out ExhaustInT);
            var ExhaustRelH = default(double); 
            double.TryParse(InputData[10], out ExhaustRelH);
            var DriveSideCode = InputData[11];
            var DriveInstalation = InputData[12];
            var IsHousing = default(int); 
            int.TryParse(InputData[13], out IsHousing);
            var Pressure = default(int); 
            int.TryParse(InputData[14], out Pressure);
            var WheelDepthCode = default(int); 
            int.TryParse(InputData[15], out WheelDepthCode);
            // Fields 16 to 19 use int.Parse inside try/catch, so even an index past the end of
            // InputData is caught and the request may stop after field 15.
            var CasingWidth = 0; var CasingHeight = 0; var CasingDepth = 0; var IsCoated = 0;
            // An empty or missing field ends up as 0, and for casing sizes 0 means "derive from
            // the wheel diameter" below.
            try { CasingWidth = int.Parse(InputData[16]); }
            catch (Exception e) { }

            try { CasingHeight = int.Parse(InputData[17]); }
            catch { }

            try { CasingDepth = int.Parse(InputData[18]); }
            catch { }

            try { IsCoated = int.Parse(InputData[19]); }
            catch { }


            // The foil type is set here and the wave type below. An unknown foil code returns 1
            // before the wave code is read, so a request with both codes wrong reports 1.
            var Foil = new WaveFoil();
            switch (FoilCode)
            {
                case "N":
                    Foil.FoilType = FoilType.AL;
                    break;
                case "H":
                    Foil.FoilType = FoilType.AH;
                    break;
                case "Z":
                    Foil.FoilType = FoilType.AZ;
                    break;
                case "M":
                    Foil.FoilType = FoilType.AZM;
                    break;
                default:
                    returnStatus = 1;
                    break;
            }

            // Error output is the status followed by 61 "0;" fields, e.g. "1;0;0;…;0;", matching
            // the 62 fields written on success, including the trailing separator.
            if (returnStatus != 0)
            {
                OutputString = returnStatus + ";" + string.Concat(Enumerable.Repeat("0;", 61));
                return returnStatus;
            }

            // String cases match exactly and case-sensitively, so "xl" falls to the default and
            // returns status 4.
            switch (WaveCode)
            {
                case "XL":
                    Foil.WaveType = WaveType.XL;
                    break;
                case "L":
                    Foil.WaveType = WaveType.L;
                    break;
                case "M":
                    Foil.WaveType = WaveType.M;
                    break;
                case "ML":
                    Foil.WaveType = WaveType.ML;
                    break;
                case "UL":
                    Foil.WaveType = WaveType.UL;
                    break;
                case "SL":
                    Foil.WaveType = WaveType.SL;
                    break;
                default:
                    returnStatus = 4;
                    break;
            }

            if (returnStatus != 0)
            {
                OutputString = returnStatus + ";" + string.Concat(Enumerable.Repeat("0;", 61));
                return returnStatus;
            }


            // When the housing flag is off, Housing keeps its defaults: HasHousing false,
            // DriveType ST, DrivePosition BottomLeft and casing sizes 0. Fields 11 and 12 are then
            // never read.
            var Housing = new HousingData();

            // Only 1 turns the housing on. A value of 0, any other number or unparsable text
            // leaves it off.
            switch (IsHousing)
            {
                case 0:
                    Housing.HasHousing = false;
                    break;
                case 1:
                    Housing.HasHousing = true;
                    break;
                default:
                    Housing.HasHousing = false;
                    break;
            }

            if (Housing.HasHousing)
            {
                // The drive installation code is checked before the side code, so a request with
                // both codes unknown returns 20, not 19.
                switch (DriveInstalation)
                {
                    case "ST":
                        Housing.DriveType = DriveType.ST;
                        break;
                    case "VM":
                        Housing.DriveType = DriveType.VM;
                        break;
                    case "SZ":
                        Housing.DriveType = DriveType.SZ;
                        break;
                    case "SP":
                        Housing.DriveType = DriveType.SP;
                        break;
                    case "SPT":
                        Housing.DriveType = DriveType.SPT;
                        break;
                    case "MM":
                        Housing.DriveType = DriveType.MM;
                        break;
                    default:
                        returnStatus = 20;
                        break;
                }

                if (returnStatus != 0)
                {
                    OutputString = returnStatus + ";" + string.Concat(Enumerable.Repeat("0;", 61));
                    return returnStatus;
                }


                // Side codes follow one scheme. PN means no purge, and P2 with a letter sets the
                // purge side. A to D are horizontal and E to H vertical, with A/E right front, B/F
                // left front, C/G right opposite and D/H left opposite. The digit 1 puts the drive
                // bottom left and 2 top left, so "P2-G2" gives RightOpposite, Vertical, TopLeft.
                switch (DriveSideCode)
                {
                    case "PN-A1":
                        Housing.PurgeType = PurgeType.NoPurge;
                        Housing.HousingType = HousingType.Horizontal;
                        Housing.DrivePosition = DrivePosition.BottomLeft;
                        break;
                    case "PN-A2":
                        Housing.PurgeType = PurgeType.NoPurge;
                        Housing.HousingType = HousingType.Horizontal;
                        Housing.DrivePosition = DrivePosition.TopLeft;
                        break;
                    case "PN-E1":
                        Housing.PurgeType = PurgeType.NoPurge;
                        Housing.HousingType = HousingType.Vertical;
                        Housing.DrivePosition = DrivePosition.BottomLeft;
                        break;
                    case "PN-E2":
                        Housing.PurgeType = PurgeType.NoPurge;
                        Housing.HousingType = HousingType.Vertical;
                        Housing.DrivePosition = DrivePosition.TopLeft;
                        break;
                    case "P2-A1":
                        Housing.PurgeType = PurgeType.RightFront;
                        Housing.HousingType = HousingType.Horizontal;
                        Housing.DrivePosition = DrivePosition.BottomLeft;
                        break;
                    case "P2-A2":
                        Housing.PurgeType = PurgeType.RightFront;
                        Housing.HousingType = HousingType.Horizontal;
                        Housing.DrivePosition = DrivePosition.TopLeft;
                        break;
                    case "P2-B1":
                        Housing.PurgeType = PurgeType.LeftFront;
                        Housing.HousingType = HousingType.Horizontal;
                        Housing.DrivePosition = DrivePosition.BottomLeft;
                        break;
                    case "P2-B2":
                        Housing.PurgeType = PurgeType.LeftFront;
                        Housing.HousingType = HousingType.Horizontal;
                        Housing.DrivePosition = DrivePosition.TopLeft;
                        break;
                    case "P2-C1":
                        Housing.PurgeType = PurgeType.RightOpposite;
                        Housing.HousingType = HousingType.Horizontal;
                        Housing.DrivePosition = DrivePosition.BottomLeft;
                        break;
                    case "P2-C2":
                        Housing.PurgeType = PurgeType.RightOpposite;
                        Housing.HousingType = HousingType.Horizontal;
                        Housing.DrivePosition = DrivePosition.TopLeft;
                        break;
                    case "P2-D1":
                        Housing.PurgeType = PurgeType.LeftOpposite;
                        Housing.HousingType = HousingType.Horizontal;
                        Housing.DrivePosition = DrivePosition.BottomLeft;
                        break;
                    case "P2-D2":
                        Housing.PurgeType = PurgeType.LeftOpposite;
                        Housing.HousingType = HousingType.Horizontal;
                        Housing.DrivePosition = DrivePosition.TopLeft;
                        break;
                    case "P2-E1":
                        Housing.PurgeType = PurgeType.RightFront;
                        Housing.HousingType = HousingType.Vertical;
                        Housing.DrivePosition = DrivePosition.BottomLeft;
                        break;
                    case "P2-E2":
                        Housing.PurgeType = PurgeType.RightFront;
                        Housing.HousingType = HousingType.Vertical;
                        Housing.DrivePosition = DrivePosition.TopLeft;
                        break;
                    case "P2-F1":
                        Housing.PurgeType = PurgeType.LeftFront;
                        Housing.HousingType = HousingType.Vertical;
                        Housing.DrivePosition = DrivePosition.BottomLeft;
                        break;
                    case "P2-F2":
                        Housing.PurgeType = PurgeType.LeftFront;
                        Housing.HousingType = HousingType.Vertical;
                        Housing.DrivePosition = DrivePosition.TopLeft;
                        break;
                    case "P2-G1":
                        Housing.PurgeType = PurgeType.RightOpposite;
                        Housing.HousingType = HousingType.Vertical;
                        Housing.DrivePosition = DrivePosition.BottomLeft;
                        break;
                    case "P2-G2":
                        Housing.PurgeType = PurgeType.RightOpposite;
                        Housing.HousingType = HousingType.Vertical;
                        Housing.DrivePosition = DrivePosition.TopLeft;
                        break;
                    case "P2-H1":
                        Housing.PurgeType = PurgeType.LeftOpposite;
                        Housing.HousingType = HousingType.Vertical;
                        Housing.DrivePosition = DrivePosition.BottomLeft;
                        break;
                    case "P2-H2":
                        Housing.PurgeType = PurgeType.LeftOpposite;
                        Housing.HousingType = HousingType.Vertical;
                        Housing.DrivePosition = DrivePosition.TopLeft;
                        break;
                    default:
                        returnStatus = 19;
                        break;
                }

                if (returnStatus != 0)
                {
                    OutputString = returnStatus + ";" + string.Concat(Enumerable.Repeat("0;", 61));
                    return returnStatus;
                }

                // A width or height of 0 is derived from the wheel diameter plus 100. For
                // example, a diameter of 1000 gives 1100.
                if (CasingWidth == 0)
                    Housing.CasingWidth = Diameter + 100;
                else
                    Housing.CasingWidth = CasingWidth;


                if (CasingHeight == 0)
                    Housing.CasingHeight = Diameter + 100;
                else
                    Housing.CasingHeight = CasingHeight;

                if (CasingDepth == 0)
                {
                    // Default depth by wheel diameter: below 1300 gives 290, 1300 to 2199 gives
                    // 310, and 2200 or more gives 330.
                    if (Diameter < 1300)
                        Housing.CasingDepth = 290;
                    else if (Diameter >= 2200)
                        Housing.CasingDepth = 330;
                    else
                        Housing.CasingDepth = 310;
                }
                else
                    Housing.CasingDepth = CasingDepth;

                // Any value other than 1, including a missing field, leaves the casing uncoated.
                Housing.IsCoated = IsCoated == 1;

                // Allowed wheel diameter per drive: ST at least 1000, VM from 600 to below 2600,
                // MM at least 2600, SZ at most 610, SP/SPT from 500 to below 1000. This sets
                // status 21 only. Any failing check below overwrites it.
                switch (Housing.DriveType)
                {
                    case DriveType.ST:
                        if (Diameter < 1000)
                            returnStatus = 21;
                        break;
                    case DriveType.VM:
                        if (Diameter < 600 || Diameter >= 2600)
                            returnStatus = 21;
                        break;
                    case DriveType.MM:
                        if (Diameter < 2600)
                            returnStatus = 21;
                        break;
                    case DriveType.SZ:
                        // SZ has no lower bound here, so a small wheel is caught only by the
                        // general check below. With SZ and diameter 300 there is no 21, and the
                        // status becomes 2.
                        if (Diameter > 610)
                            returnStatus = 21;
                        break;
                    case DriveType.SP:
                        if (Diameter < 500 || Diameter >= 1000)
                            returnStatus = 21;
                        break;
                    case DriveType.SPT:
                        if (Diameter < 500 || Diameter >= 1000)
                            returnStatus = 21;
                        break;
                }
            }

            // These checks run with or without a housing and in a fixed order, so the last failing
            // one decides the status. Diameter 300 with supply flow 300 ends as 5, not 2. A
            // pending 21 survives only if all of them pass.
            if (Diameter < 400)
                returnStatus = 2;

            if (Diameter > 3000)
                returnStatus = 3;

            // Both flows must lie from 400 to 63000 inclusive. The comparisons are strict, so 400
            // and 63000 are accepted and 399 gives 5.
            if (SupplyFlowrate < 400)
                returnStatus = 5;

            if (SupplyFlowrate > 63000)
                returnStatus = 6;

            if (ExhaustFlowrate < 400)
                returnStatus = 7;

            if (ExhaustFlowrate > 63000)
                returnStatus = 8;


            // Outdoor temperature may range from -40 to 50 and exhaust temperature from -40 to 40,
            // both inclusive. For example, 50 passes and 50.1 gives 10.
            if (OtdoorT < -40)
                returnStatus = 9;

            if (OtdoorT > 50)
                returnStatus = 10;

            if (ExhaustInT < -40)
                returnStatus = 11;

            if (ExhaustInT > 40)
                returnStatus = 12;


            // Both relative humidities must lie from 0 to 100 inclusive, which matches the 0 left
            // by a failed parse.
            if (OtdoorRelH < 0)
                returnStatus = 13;

            if (OtdoorRelH > 100)
                returnStatus = 14;

            if (ExhaustRelH < 0)
                returnStatus = 15;

            if (ExhaustRelH > 100)
                returnStatus = 16;

            // Pressure is an integer from 90000 to 102000 inclusive. For example, 101325 passes
            // both checks.
            if (Pressure < 90000)
                returnStatus = 17;

            if (Pressure > 102000)
                returnStatus = 18;

            if (returnStatus != 0)
            {
                OutputString = returnStatus + ";" + string.Concat(Enumerable.Repeat("0;", 61));
                return returnStatus;
            }

            // The drive position checks are reached only when every range check passed. Without a
            // housing DrivePosition stays BottomLeft, so none of them fires. ST allows TopLeft
            // only up to diameter 1700, while MM and SZ never allow it.
            if (Housing.DriveType == DriveType.ST && Diameter > 1700
                && Housing.DrivePosition == DrivePosition.TopLeft)
                returnStatus = 22;

            if (Housing.DriveType == DriveType.MM && Housing.DrivePosition == DrivePosition.TopLeft)
                returnStatus = 22;

            if (Housing.DriveType == DriveType.SZ && Housing.DrivePosition == DrivePosition.TopLeft)
                returnStatus = 22;

            if (returnStatus != 0)
            {
                OutputString = returnStatus + ";" + string.Concat(Enumerable.Repeat("0;", 61));
                return returnStatus;
            }

            // Only the outdoor supply state, the supply flow and the indoor exhaust state are given.
            // Calculation derives the remaining states from these and the pressure.
            var SupplyOutdoor = new AirStateData()
            {
                Temperature = OtdoorT,
                RelHumidity = OtdoorRelH,
                AtmPressure = Pressure
            };

            var SupplyFlow = new AirStateData()
            {
                VolumeFlowrateStandard = SupplyFlowrate,
                AtmPressure = Pressure
            };

            var ExhaustIndoor = new AirStateData()
            {
                Temperature = ExhaustInT,
                RelHumidity = ExhaustRelH,
                VolumeFlowrateStandard = ExhaustFlowrate,
                AtmPressure = Pressure
            };

            // Every value written below is read from this object's properties after construction,
            // and no other method is called on it. The wheel depth code is passed as the raw
            // parsed integer.
            var Calc = new Calculation(SupplyOutdoor, SupplyFlow, ExhaustIndoor, Diameter, Foil, Housing,
                WheelDepthCode, new PricePassword() { PriceCode = PriceCode, PriceCoefficient = PriceCoefficient }, 0d);

            // Callers read results by position, so the append order below is the output contract:
            // 62 fields including the status, each followed by ';'. Doubles format with the
            // current culture, so their decimal separator matches the one the input was normalized
            // to.
            var sb = new StringBuilder();

            // returnStatus is 0 here, because every nonzero path has already returned.
            sb.Append(returnStatus).Append(";");
            sb.Append(Calc.RotorOutputData.Nomenclature).Append(";");
            sb.Append(1.2).Append(";");
            sb.Append(Calc.SupplyIndoorData.AtmPressure).Append(";");
            sb.Append(Calc.RotorOutputData.RotatingSpeed).Append(";");
            sb.Append(Calc.SupplyOutputData.EnthalpyEfficiency).Append(";");
            sb.Append(Calc.SupplyIndoorData.VolumeFlowrateStandard).Append(";");
            sb.Append(Calc.ExhaustIndoorData.VolumeFlowrateStandard).Append(";");
            sb.Append(Calc.SupplyOutputData.PressureDrop).Append(";");
            sb.Append(Calc.ExhaustOutputData.PressureDrop).Append(";");
            sb.Append(Calc.SupplyOutputData.Velocity).Append(";");
            sb.Append(Calc.ExhaustOutputData.Velocity).Append(";");
            sb.Append(Calc.RotorOutputData.WaveHeight).Append(";");
            sb.Append(Calc.RotorOutputData.Price).Append(";");
            sb.Append(Calc.SupplyOutdoorData.Temperature).Append(";");
            sb.Append(Calc.ExhaustIndoorData.Temperature).Append(";");
            sb.Append(Calc.SupplyOutdoorData.RelHumidity).Append(";");
            sb.Append(Calc.ExhaustIndoorData.RelHumidity).Append(";");
            // Humidity ratios are multiplied by 1000, so 0.008 is written as 8.
            sb.Append(1000 * Calc.SupplyOutdoorData.HumRatio).Append(";");
            sb.Append(1000 * Calc.ExhaustIndoorData.HumRatio).Append(";");
            // Enthalpies and capacities are multiplied by 0.001, so 25000 is written as 25.
            sb.Append(0.001 * Calc.SupplyOutdoorData.Enthalpy).Append(";");
            sb.Append(0.001 * Calc.ExhaustIndoorData.Enthalpy).Append(";");
            sb.Append(Calc.SupplyIndoorData.Temperature).Append(";");
            sb.Append(Calc.ExhaustOutdoorData.Temperature).Append(";");
            sb.Append(Calc.ExhaustOutdoorData.RelHumidity).Append(";");
            sb.Append(Calc.SupplyIndoorData.RelHumidity).Append(";");
            sb.Append(1000 * Calc.SupplyIndoorData.HumRatio).Append(";");
            sb.Append(1000 * Calc.ExhaustOutdoorData.HumRatio).Append(";");
            sb.Append(Calc.SupplyOutputData.Condensation).Append(";");
            sb.Append(Calc.ExhaustOutputData.Condensation).Append(";");
            sb.Append(1000 * Calc.SupplyOutputData.MoistureRecovery).Append(";");
            sb.Append(1000 * Calc.ExhaustOutputData.MoistureRecovery).Append(";");
            sb.Append(0.001 * Calc.SupplyIndoorData.Enthalpy).Append(";");
            sb.Append(0.001 * Calc.ExhaustOutdoorData.Enthalpy).Append(";");
            sb.Append(Calc.HousingData.CasingWidth).Append(";");
            sb.Append(Calc.HousingData.CasingHeight).Append(";");
            sb.Append(Calc.HousingData.CasingDepth).Append(";");
            // The enum is appended by name, e.g. "ST", not by its number.
            sb.Append(Calc.DriveInfo.DriveType).Append(";");
            // Drive power is scaled by 0.001 as well, so 250 is written as 0.25.
            sb.Append(0.001 * Calc.DriveInfo.Power).Append(";");
            sb.Append(Calc.RotorOutputData.Mass).Append(";");
            sb.Append(0.001 * Calc.SupplyOutputData.TotalCapacity).Append(";");
            sb.Append(0.001 * Calc.SupplyOutputData.SensibleCapacity).Append(";");
            sb.Append(Calc.SupplyOutdoorData.VolumeFlowrateActual).Append(";");
            sb.Append(Calc.ExhaustIndoorData.VolumeFlowrateActual).Append(";");
            sb.Append(Calc.SupplyIndoorData.VolumeFlowrateActual).Append(";");
            sb.Append(Calc.ExhaustOutdoorData.VolumeFlowrateActual).Append(";");
            sb.Append(Calc.SupplyOutputData.TemperatureEfficiency).Append(";");
            sb.Append(Calc.ExhaustOutputData.TemperatureEfficiency).Append(";");
            sb.Append(Calc.SupplyOutputData.HumidityEfficiency).Append(";");
            sb.Append(Calc.ExhaustOutputData.HumidityEfficiency).Append(";");
            sb.Append(0.001 * Calc.SupplyOutputData.LatentCapacity).Append(";");
            sb.Append(Calc.DriveInfo.ProtectionClass).Append(";");
            sb.Append(Calc.RotorOutputData.EN13053EfficiencyClass).Append(";");
            sb.Append(Calc.RotorOutputData.EN13053Efficiency).Append(";");
            sb.Append(Calc.RotorOutputData.OACFwithP).Append(";");
            sb.Append(Calc.RotorOutputData.OACFwithoutP).Append(";");
            sb.Append(Calc.RotorOutputData.EATRwithP).Append(";");
            sb.Append(Calc.RotorOutputData.EATRwithoutP).Append(";");
            sb.Append(Calc.SupplyOutdoorData.MassFlowrateKgH).Append(";");
            sb.Append(Calc.ExhaustIndoorData.MassFlowrateKgH).Append(";");
            sb.Append(Calc.SupplyIndoorData.MassFlowrateKgH).Append(";");
            sb.Append(Calc.ExhaustOutdoorData.MassFlowrateKgH).Append(";");

            OutputString = sb.ToString();

            return returnStatus;
        }
    }
}
