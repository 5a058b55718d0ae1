/*
 * Sizes the heating or cooling coil of an air handling unit and keeps the results as
 * JSON-serialized properties. GetData is the entry point. It picks the coil type from the heater
 * ids, the electric power and the DH code. In winter it then runs either the electric heater
 * calculation or the water coil calculation; in summer, only for change-over coils, it runs the
 * water coil as a cooler and then electric reheat for drying. Electric calculations use CoolProp
 * psychrometrics on the supply mass flow, while water calculations build a semicolon-separated
 * string for Calculations.ExtWaterReCalc and read its results back by position. Every calculation
 * writes into the same instance properties, so later steps overwrite or build on earlier ones.
 */
using System;
using System.Globalization;
using System.Windows.Markup;
using AKompakt.Enums;
using AKompakt.Structures;
using CalcCoil;
using LibInterface;
using LibInterface.Translate;
using Newtonsoft.Json;

namespace AKompakt.Classes
{
    /// <summary>
    /// Setters are private, so callers outside this class only fill the properties through GetData
    /// or CalcHCDXEelectric; the JsonProperty attributes let Json.NET still set them when
    /// deserializing.
    /// </summary>
    public class HeaterCoolerData
    {
        [JsonProperty("HeaterCoolerType")]
        public AhuHeaterCooler HeaterCoolerType { get; private set; }

        [JsonProperty("ConnectionSize")]
        public string ConnectionSize { get; private set; } // Jungimo diametras

        [JsonProperty("MaxPower")]
        public double MaxPower { get; private set; } // Maksimali galia, kW

        [JsonProperty("UsablePower")]
        public double UsablePower { get; private set; } // Naudojama galia, kW

        /// <summary>
        /// The Drying* properties hold the summer electric reheat results, which sit beside the
        /// main heating or cooling results rather than overwriting them.
        /// </summary>
        [JsonProperty("DryingUsablePower")]
        public double DryingUsablePower { get; private set; } // Naudojama galia dzeiovinimui, kW

        [JsonProperty("SafetyOnCapacity")]
        public double SafetyOnCapacity { get; private set; }

        [JsonProperty("WaterFlowRate")]
        public double WaterFlowRate { get; private set; } // Vandens srautas

        [JsonProperty("HydrPressDrop")]
        public double HydrPressDrop { get; private set; } // Hidraulinis pasipriesinimas

        [JsonProperty("InletTemperature")]
        public double InletTemperature { get; private set; } // Temperatura prieky, C

        [JsonProperty("DryingInletTemperature")]
        public double DryingInletTemperature { get; private set; } // Temperatura prieky dzeiovinimui, C

        [JsonProperty("OutletTemperature")]
        public double OutletTemperature { get; private set; } // Temperatura gale, C

        [JsonProperty("DryingOutletTemperature")]
        public double DryingOutletTemperature { get; private set; } // Temperatura gale dzeiovinimui, C

        [JsonProperty("InletRelHumidity")]
        public double InletRelHumidity { get; private set; } // Santykinis dregme prieky, %

        [JsonProperty("DryingInletRelHumidity")]
        public double DryingInletRelHumidity { get; private set; } // Santykinis dregme prieky dzeiovinimui, %

        [JsonProperty("OutletRelHumidity")]
        public double OutletRelHumidity { get; private set; } // Santykinis dregme gale, %

        [JsonProperty("DryingOutletRelHumidity")]
        public double DryingOutletRelHumidity { get; private set; } // Santykinis dregme gale, dzeiovinimui, %

        /// <summary>
        /// In the electric path this holds CoolProp's humidity ratio multiplied by 1000, which is
        /// the scale GetEnthalpy and GetAirOutTempFromCapacity expect.
        /// </summary>
        [JsonProperty("OutletHumidityRatio")]
        public double OutletHumidityRatio { get; private set; } // Dregmis kg/kg

        [JsonProperty("DryingOutletHumidityRatio")]
        public double DryingOutletHumidityRatio { get; private set; } // Dregmis dzeiovinimui, kg/kg

        [JsonProperty("AirPressDrop")]
        public double AirPressDrop { get; private set; } // Oro pasipriesinimas

        [JsonProperty("AirVelocity")]
        public double AirVelocity { get; private set; } // Oro greitis

        /// <summary>
        /// Starts as an all-zero instance so the property serializes as an object even when no
        /// water coil was calculated.
        /// </summary>
        [JsonProperty("CoilData")]
        public CoilData CoilData { get; private set; } = new CoilData(0, 0, 0, 0, 0, null, 0, 0, 0, null); // Aploko duomenys

        [JsonProperty("AccountingCode")]
        public string AccountingCode { get; private set; }

        /// <summary>
        /// Set to "max" when the requested outlet condition could not be reached and the coil
        /// result is capped at its maximum.
        /// </summary>
        [JsonProperty("Warning")]
        public string Warning { get; private set; }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        internal void GetData(FlowPressData fpd, TempHumidData thd, double inletTemperature, double inletRelHumidity, double elHeatPower, int waterheaterId, int dxId, bool winterMode, bool isChangeOver, string waterHeaterCalcString, string dhCode, bool isDHCW, int ahuInspSide)
        {
            Log.Info("Sildytuvo skaiciavimas");
            // A unit with no water heater and no DX unit but with electric power is electric; no
            // water heater and no electric power means no coil. Anything else is treated as a
            // water coil unless the DX-plus-electric case below applies.
            if (waterheaterId == 0 && dxId == 0 && elHeatPower > 0) HeaterCoolerType = AhuHeaterCooler.Electric;
            else if (waterheaterId == 0 && elHeatPower == 0) HeaterCoolerType = AhuHeaterCooler.None;
            else
            {
                // With both a DX unit and electric power, only the type is recorded and no
                // calculation runs here; CalcHCDXEelectric covers that calculation.
                if (dxId > 0 && elHeatPower > 0)
                {
                    HeaterCoolerType = AhuHeaterCooler.Electric;
                    return;
                }
                if (dhCode.Contains("DH")) HeaterCoolerType = AhuHeaterCooler.WaterDh;
                else if (isChangeOver) HeaterCoolerType = AhuHeaterCooler.WaterChangeOver;
                else HeaterCoolerType = AhuHeaterCooler.Water;
            }
            // Cuts the DH code to the text before the first ";" minus its last three characters,
            // e.g. "DH-160abc;x" gives index 9, so Substring(0, 6) yields "DH-160", the form the
            // accounting-code switch matches.
            if (HeaterCoolerType == AhuHeaterCooler.WaterDh) dhCode = dhCode.Substring(0, dhCode.IndexOf(";", StringComparison.Ordinal) - 3);
            else if (HeaterCoolerType == AhuHeaterCooler.None) return;
            Log.Info($"HeaterCoolerType = {HeaterCoolerType}");
            // Winter calculates the electric heater, or the water coil unless isDHCW is set;
            // summer below only calculates change-over coils.
            if (winterMode)
            {
                if (HeaterCoolerType == AhuHeaterCooler.Electric) CalcElHeater(elHeatPower, fpd, thd, inletTemperature, inletRelHumidity, false);
                else if (!isDHCW) CalcWaterHeaterCooler(waterHeaterCalcString, dhCode, fpd, thd, inletTemperature, inletRelHumidity, false, true, ahuInspSide);
            }
               
            if (!winterMode)
            {
                if (isChangeOver)
                {
                    CalcWaterHeaterCooler(waterHeaterCalcString, dhCode, fpd, thd, inletTemperature, inletRelHumidity, true, false, ahuInspSide);
                    // Must run after the water coil call, because the reheat takes the cooler's
                    // OutletTemperature and OutletRelHumidity as its inlet state.
                    if (elHeatPower > 0) CalcElHeater(elHeatPower, fpd, thd, OutletTemperature, OutletRelHumidity, true);
                }
            }
        }

        /// <summary>
        /// Runs only the drying branch of the electric heater, so only the Drying* properties and
        /// MaxPower change.
        /// </summary>
        internal void CalcHCDXEelectric(double elHeatPower, FlowPressData fpd, TempHumidData thd, double inletTemperature, double inletRelHumidity)
        {
            CalcElHeater(elHeatPower, fpd, thd, inletTemperature, inletRelHumidity, true);
        }

        /// <summary>
        /// Both branches heat toward a set point and cap at maxPower; the drying flag decides
        /// whether the main or the Drying* properties are written and which set point is used.
        /// </summary>
        private void CalcElHeater(double maxPower, FlowPressData _fpd, TempHumidData _thd, double inletTemperature, double inletRelHumidity, bool drying)
        {
            MaxPower = maxPower;
            if (!drying)
            {
                InletTemperature = inletTemperature;
                InletRelHumidity = inletRelHumidity;
                // The inlet humidity ratio is also used as the outlet ratio, since electric
                // heating adds no moisture.
                OutletHumidityRatio = 1_000 * CoolProp.HAPropsSI("W", "T", 273.15 + InletTemperature, "R", 0.01 * InletRelHumidity, "P", 101325);
                if (InletTemperature < _thd.AirOutParameterValue)
                {
                    // SupplyFlow * 1.2 / 3600 turns an hourly volume flow into kg/s with an air
                    // density of 1.2, and 0.001 turns watts into kW. For example 3600 gives 1.2
                    // kg/s, and heating that from 0 to 20 °C needs roughly 24 kW.
                    var power = 0.001 * SensibleAirCapacity(_fpd.SupplyFlow * 1.2 / 3600, InletTemperature, _thd.AirOutParameterValue, OutletHumidityRatio, OutletHumidityRatio, 101325);
                    if (power <= MaxPower)
                    {
                        UsablePower = power;
                        OutletTemperature = _thd.AirOutParameterValue;
                    }
                    else
                    {
                        Warning = "max";
                        UsablePower = MaxPower;
                        // When the needed power exceeds the heater, the outlet temperature is the
                        // one reached with the full MaxPower.
                        OutletTemperature = GetAirOutTempFromCapacity(UsablePower, InletTemperature, _fpd.SupplyFlow * 1.2 / 3600, OutletHumidityRatio, 101325);
                    }
                    // Relative humidity is recomputed at the new temperature with the unchanged
                    // humidity ratio, so it drops as the air heats.
                    OutletRelHumidity = 100 * CoolProp.HAPropsSI("R", "W", 0.001*OutletHumidityRatio, "T", OutletTemperature + 273.15, "P", 101325);
                }
                else
                {
                    // Air already at or above the set point passes unchanged and uses no power.
                    UsablePower = 0;
                    OutletTemperature = InletTemperature;
                    OutletRelHumidity = InletRelHumidity;
                }
                // The electric heater is counted with no air pressure drop.
                AirPressDrop = 0;
            }
            else
            {
                DryingInletTemperature = inletTemperature;
                DryingInletRelHumidity = inletRelHumidity;
                DryingOutletHumidityRatio = 1_000 * CoolProp.HAPropsSI("W", "T", 273.15 + DryingInletTemperature, "R", 0.01 * DryingInletRelHumidity, "P", 101325);

                // Same logic as the heating branch, but the target is
                // ElectricHeaterSummerDryingSetPoint; this branch leaves Warning and AirPressDrop
                // unchanged.
                if (DryingInletTemperature < _thd.ElectricHeaterSummerDryingSetPoint)
                {
                    var power = 0.001 * SensibleAirCapacity(_fpd.SupplyFlow * 1.2 / 3600, DryingInletTemperature, _thd.ElectricHeaterSummerDryingSetPoint, DryingOutletHumidityRatio, DryingOutletHumidityRatio, 101325);
                    if (power <= MaxPower)
                    {
                        DryingUsablePower = power;
                        DryingOutletTemperature = _thd.ElectricHeaterSummerDryingSetPoint;
                    }
                    else
                    {                        
                        DryingUsablePower = MaxPower;
                        DryingOutletTemperature = GetAirOutTempFromCapacity(DryingUsablePower, DryingInletTemperature, _fpd.SupplyFlow * 1.2 / 3600, DryingOutletHumidityRatio, 101325);
                    }

                    DryingOutletRelHumidity = 100 * CoolProp.HAPropsSI("R", "W", 0.001 * DryingOutletHumidityRatio, "T", DryingOutletTemperature + 273.15, "P", 101325);
                }
                else
                {
                    DryingUsablePower = 0;
                    DryingOutletTemperature = DryingInletTemperature;
                    DryingOutletRelHumidity = DryingInletRelHumidity;
                }
            }
        }

        /// <summary>
        /// In .NET Framework this attribute lets the catch around ExtWaterReCalc also receive
        /// corrupted-state exceptions raised in the native calculation.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        private string FillWaterHeaterCoolerData(string[] splittedCalcString, string _dhCode, FlowPressData _fpd, TempHumidData _thd, double inletTemperature, double inletRelHumidity, bool isMaxCalculation, bool isChangeOverAndSummer, bool _winterMode, int ahuInspSide)
        {
            InletTemperature = inletTemperature;
            InletRelHumidity = inletRelHumidity;
            // The measured before-coil state replaces the inlet only when both values are nonzero,
            // the option is on, and it is colder in winter or warmer in summer; && binds tighter
            // than ||, so each comparison pairs with its own mode.
            if (_thd.TemperatureBeforeCoil != 0 && _thd.HumidityBeforeCoil != 0 && _thd.CalculateUsingTemperatureBeforeCoil)
            {
                if (_thd.TemperatureBeforeCoil < InletTemperature && _winterMode || _thd.TemperatureBeforeCoil > InletTemperature && !_winterMode)
                {
                    InletTemperature = _thd.TemperatureBeforeCoil;
                    InletRelHumidity = _thd.HumidityBeforeCoil;
                }
            }
            // Atemimas is apskaiciavimo koeficiento, jei kaitintuvas parinktas ne as pasirinkimui.
            if (!isMaxCalculation && _winterMode && isChangeOverAndSummer)
            {
                // For non-max winter calculations, an inlet at or above the relevant set point is
                // lowered by 3 degrees, e.g. a set point of 20 and an inlet of 22 give 19.
                if (InletTemperature >= _thd.SummerSetPointTemperatureChangeOver) InletTemperature -= 3;
            }
            else if (!isMaxCalculation && _winterMode && InletTemperature >= _thd.AirOutParameterValue) InletTemperature -= 3;

            // Vandens salinimas
            string waterHeaterCalcString;
            if (isChangeOverAndSummer)
            {
                // Fields from the incoming string are reordered into the calculation string. Field
                // 8 is scaled by 0.1 to one decimal ("125" becomes 12.5), and field 14 is
                // re-parsed so its decimal mark is written as ".". A max calculation sends field 2
                // with mode 2 instead of the set point with mode 0. This change-over summer
                // variant uses the summer water temperatures and glycol ratio, plus ahuInspSide -
                // 1.
                waterHeaterCalcString = $"{splittedCalcString[4]};{splittedCalcString[3]};{Math.Round(0.1 * Int32.Parse(splittedCalcString[8]), 1, MidpointRounding.AwayFromZero)};{_fpd.SupplyFlow};{InletTemperature};{InletRelHumidity};{(isMaxCalculation ? splittedCalcString[2] + ";2;" : _thd.SummerSetPointTemperatureChangeOver + ";0;")}{_thd.SummerWaterInTemperatureChangeOver};{_thd.SummerWaterOutTemperatureChangeOver};0;{splittedCalcString[7]};{splittedCalcString[2]};{double.Parse(splittedCalcString[14].Replace(",", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)).ToString(CultureInfo.InvariantCulture)};{splittedCalcString[1]};{splittedCalcString[9]};{splittedCalcString[10]};150;{splittedCalcString[12]};{splittedCalcString[5]};{splittedCalcString[0]};{_thd.FluidType};{_thd.GlycolRatioSummerChangeOver};0;0;0;0;0;101325;{(ahuInspSide - 1)};0;;0;1";
            }
            else
            {
                // Heating variant: same layout, but with the winter set point, coil water
                // temperatures, GlycolRatio and field 11 in place of the change-over values.
                waterHeaterCalcString = $"{splittedCalcString[4]};{splittedCalcString[3]};{Math.Round(0.1 * Int32.Parse(splittedCalcString[8]), 1, MidpointRounding.AwayFromZero)};{_fpd.SupplyFlow};{InletTemperature};{InletRelHumidity};{(isMaxCalculation ? splittedCalcString[2] + ";2;" : _thd.AirOutParameterValue + ";0;")}{_thd.CoilTempIn};{_thd.CoilTempOut};0;{splittedCalcString[7]};{splittedCalcString[2]};{double.Parse(splittedCalcString[14].Replace(",", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)).ToString(CultureInfo.InvariantCulture)};{splittedCalcString[1]};{splittedCalcString[9]};{splittedCalcString[10]};150;{splittedCalcString[12]};{splittedCalcString[5]};{splittedCalcString[0]};{_thd.FluidType};{_thd.GlycolRatio};0;0;0;0;0;101325;{splittedCalcString[11]};0;;0;1";
            }

            
            string[] calcResults;
            try
            {
                // ExtWaterReCalc replaces the string through ref, so after the call it holds the
                // semicolon-separated results instead of the inputs.
                Calculations.ExtWaterReCalc(ref waterHeaterCalcString);
            }
            catch (Exception e)
            {
                Log.Info("ExtWaterReCalc error: = " + e);
                // The exception text is returned as the result code; it matches none of the codes
                // checked by the caller, so it ends in the generic coil error log.
                return e.ToString();
            }

            calcResults = waterHeaterCalcString.Split(';');
            // Result field 0 is the status code, and "0" means success; on any other code the
            // properties keep their previous values.
            if (calcResults[0] == "0")
            {
                // The results are read by fixed position, so any change to the result layout of
                // ExtWaterReCalc must be mirrored here.
                ConnectionSize = calcResults[35];
                UsablePower = Double.Parse(calcResults[9]);
                WaterFlowRate = Double.Parse(calcResults[24]);
                HydrPressDrop = Double.Parse(calcResults[27]);
                OutletTemperature = Double.Parse(calcResults[18]);
                OutletRelHumidity = Double.Parse(calcResults[19]);
                AirPressDrop = Double.Parse(calcResults[13]);
                AirVelocity = Double.Parse(calcResults[8]);
                OutletHumidityRatio = Double.Parse(calcResults[21]);
                // Geometry values come from result fields 25 to 32 and 4 to 6; the DH code is
                // stored alongside them.
                CoilData = new CoilData(double.Parse(calcResults[25]), double.Parse(calcResults[31]), double.Parse(calcResults[30]), Int32.Parse(calcResults[28]), Int32.Parse(calcResults[29]), calcResults[32], Convert.ToInt32(calcResults[4]), Convert.ToInt32(calcResults[5]), Convert.ToInt32(calcResults[6]), _dhCode);
                
                // DH coils get a fixed accounting code per model, and a model not listed leaves
                // AccountingCode unchanged; other coils take it from field 38 when the result has
                // that many fields.
                if (HeaterCoolerType == AhuHeaterCooler.WaterDh)
                {
                    switch (_dhCode)
                    {
                        case "DH-125":
                            AccountingCode = "712200054";
                            break;
                        case "DH-160":
                            AccountingCode = "712200044";
                            break;
                        case "DH-200":
                            AccountingCode = "712200043";
                            break;
                        case "DH-250":
                            AccountingCode = "712200042";
                            break;
                        case "DH-315":
                            AccountingCode = "712200041";
                            break;
                        case "DH-315M":
                            AccountingCode = "712200051";
                            break;
                        case "DH-355":
                            AccountingCode = "712200053";
                            break;
                    }
                }
                // Get Accounting code if exist
                else if (calcResults.Length > 38)
                {
                    AccountingCode = calcResults[38];
                }
            }
            return calcResults[0];
        }

        private void CalcWaterHeaterCooler(string _waterHeaterCalcString, string _dhCode, FlowPressData _fpd, TempHumidData _thd, double inletTemperature, double inletRelHumidity, bool isChangeOverAndSummer, bool _winterMode, int ahuInspSide)
        {
            // The incoming string is split once and reused, so a max retry rebuilds its input from
            // the same fields.
            var splittedCalcString = _waterHeaterCalcString.Split(';');

            // Pirmas mencirimo variantas jei blogai apskaiciuojamas aplokas
            var iErr = FillWaterHeaterCoolerData(splittedCalcString, _dhCode, _fpd, _thd, inletTemperature, inletRelHumidity, false, isChangeOverAndSummer, _winterMode, ahuInspSide);
            
            // Jei nepavyko apskaiciuoti sildytuvo, tada salinimas - max variantas
            if (iErr == "228" || iErr == "254")
            {
                // The second call asks for the coil's maximum output instead of a set point.
                // Warning is set to "max" even when this retry also fails.
                iErr = FillWaterHeaterCoolerData(splittedCalcString, _dhCode, _fpd, _thd, inletTemperature, inletRelHumidity, true, isChangeOverAndSummer, _winterMode, ahuInspSide);
                Warning = "max";
                if (iErr != "0")
                {
                    Log.Error("Max power coil error: " + iErr);
                    return;
                }
            }
            else if (iErr != "0")
            {
                // Other non-zero codes are only logged, and the properties keep whatever they held
                // before.
                Log.Error("Coil error " + iErr);
                return;
            }
        }

        /// <summary>
        /// Both enthalpies use the mean of the two humidity ratios, so only the temperature change
        /// counts; Math.Abs makes the result positive for heating and cooling alike, in W when the
        /// flow is in kg/s.
        /// </summary>
        internal static double SensibleAirCapacity(double massFlowRate, double t1, double t2, double x1, double x2, int atmPressure)
        {
            return massFlowRate * Math.Abs(GetEnthalpy(t1, 0.5 * (x1 + x2), atmPressure) - GetEnthalpy(t2, 0.5 * (x1 + x2), atmPressure));
        }

        /// <summary>
        /// The latent part is the total enthalpy change minus its sensible part, i.e. the share due
        /// to the humidity ratio change.
        /// </summary>
        internal static double LatentAirCapacity(double massFlowRate, double t1, double t2, double x1, double x2, int atmPressure)
        {
            return TotalAirCapacity(massFlowRate, t1, t2, x1, x2, atmPressure) - SensibleAirCapacity(massFlowRate, t1, t2, x1, x2, atmPressure);
        }

        /// <summary>
        /// Unlike the sensible form, each state keeps its own humidity ratio.
        /// </summary>
        internal static double TotalAirCapacity(double massFlowRate, double t1, double t2, double x1, double x2, int atmPressure)
        {
            return massFlowRate * Math.Abs(GetEnthalpy(t1, x1, atmPressure) - GetEnthalpy(t2, x2, atmPressure));
        }

        /// <summary>
        /// Takes the humidity ratio scaled by 1000 and a temperature in °C, and returns CoolProp's
        /// enthalpy per kilogram of dry air in J/kg.
        /// </summary>
        internal static double GetEnthalpy(double tDry, double humRatio, int atmPressure)
        {
            return CoolProp.HAPropsSI("H", "T", 273.15 + tDry, "W", 0.001 * humRatio, "P", atmPressure);
        }

        private double GetAirOutTempFromCapacity(double coilCapacity, double t1, double airMassFlowRate, double humRatio, int atmPressure)
        {
            var enthalpyT1 = GetEnthalpy(t1, humRatio, atmPressure);
            // Capacity in kW times 1000 gives W; divided by kg/s it is the enthalpy rise in J/kg
            // added to the inlet enthalpy.
            var enthalpyT2 = 1_000 * coilCapacity / (airMassFlowRate) + enthalpyT1;
            var t2 = CoolProp.HAPropsSI("T", "H", enthalpyT2, "W", 0.001 * humRatio, "P", atmPressure) - 273.15;
            // Returning t1 plus the absolute difference keeps the result at or above t1, as a
            // heater outlet.
            return t1 + Math.Abs(t1 - t2);
        }        
    }
}
