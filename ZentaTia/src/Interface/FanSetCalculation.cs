/*
 * Runs a fan selection. CalculatePoint converts imperial input, corrects pressure for air density,
 * copies the request into a FanOutputData, then CalculateFan evaluates each permitted model
 * through CalculateFanData and collects the results. Multifan requests split the air volume among
 * numberx × numbery fans and scale each working result back up with CalculateFanArray. Problems
 * are recorded on each result as counters and codes by FormatErrorMessage, not thrown. Results are
 * then converted back to imperial units if requested, and GetOutputSelection drops errored models
 * and keeps either all results or the single best one.
 */
using Newtonsoft.Json;
using ZentaTia.DataModel;
using ZentaTia.Enums;
using ZentaTia.Logic;
using ZentaTia.Models;
using ZentaTia.Release;
using SelvaLiaHelperFunctions;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace ZentaTia.Interface
{
    public class FanSetCalculation
    {
        /// <summary>
        /// Primary interface function.
        /// </summary>
        /// <param name="input">FanInputData format data</param>
        /// <returns>CalculatedFanData format data in FanOutputData class</returns>
        public static FanOutputData Calculate(FanInputData input)
        {
            // A fresh instance per call; the class holds no fields, so calls share nothing. The
            // caller's input object is changed in place.
            FanSetCalculation fanCalc = new FanSetCalculation();
            return fanCalc.CalculatePoint(input);
        }

        public static string GetDllVersion()
        {
            return Release.VersionNumber.versionFormated;
        }

        public static string[] GetFanModels()
        {
            // The same list PrepareFanModelsList falls back to when no models are enabled.
            return FanDataFactory.FanModels();
        }

        /// <summary>
        /// Start calculation process and returns calculated values as FanOutputData
        /// </summary>
        /// <param name="input">FanInputData input data</param>
        /// <returns>FanOutputData format object</returns>
        public FanOutputData CalculatePoint(FanInputData input)
        {
            
            FanOutputData output = new FanOutputData();
            // force aluminum impellers for fan impeller alone
            if (input.calculationType == CalculationType.fanImpeller)
            {
                // Overrides any material the caller chose, before any model filtering runs.
                input.impelerMaterial = ImpellerMaterial.aluminum;
            }

            // Input is converted first so every later step sees converted values; the output
            // conversion near the end mirrors this.
            ImperialConverterInput(input);
            // The uncorrected site pressure is saved before input.pressure is overwritten; it
            // becomes output.actualPressure, which CalculateFanData copies into each result.
            double actPress = input.pressure;
            // From here on input.pressure is the density-corrected pressure, e.g. 450 with a
            // density ratio of 0.9 becomes 500.
            input.pressure = TemperatureAndAltitude(input, output);

            // CopyInputData also creates the result list, so it must run before anything adds to
            // output.calculatedFanData.
            CopyInputData(input, output);
            output.actualPressure = actPress;
            output.temperature = input.temperature;
            output.altitude = input.altitude;

            // fan, fanImpeller and motorizedImpeller share one path and differ only in the
            // filtering inside CalculateFanData.
            switch (input.calculationType)
            {
                case CalculationType.fan:
                case CalculationType.fanImpeller:
                case CalculationType.motorizedImpeller:
                    CalculateFan(input, output);
                    break;
                case CalculationType.fanArray:
                    // Array requests are not calculated here: the caller gets null, not an empty
                    // output.
                    return null;
                case CalculationType.multifan:
                    // Rejected only when both counts are below 2, so 1 × 3 passes while 1 × 1 does
                    // not. This path returns early and skips GetOutputSelection.
                    if (input.numberx < 2 && input.numbery < 2)
                    {
                        CalculatedFanData message = new CalculatedFanData();
                        message.errors++;
                        message.airFlow = input.airVolume;
                        message.staticAirPress = output.pressure;
                        message.errors++;
                        message.dllVersion = GetDllVersion();
                        // Converted here because this path returns before the common conversion
                        // below.
                        ImperialConverterOutput(input, output);
                        FormatErrorMessage(message, ErrorCode.NumberOfFansTooLow);
                        output.calculatedFanData.Add(message);
                        return output;
                    }
                    double totalAirVolume = input.airVolume;
                    FanArrayFormula formula = new FanArrayFormula();
                    // Each fan is sized for its share, e.g. 12000 over 2 × 3 fans gives 2000 per
                    // fan. output.airVolume is set too because CalculateFanData reads the flow
                    // from output; input keeps the divided value afterwards.
                    input.airVolume = input.airVolume / (input.numberx * input.numbery);
                    output.airVolume = input.airVolume;
                    CalculateFan(input,output);
                    // Restored to the total so the returned output and the array results report
                    // the whole flow.
                    output.airVolume = totalAirVolume;
                    foreach (CalculatedFanData fan in output.calculatedFanData)
                    {
                        // Errored entries only receive the totals and are not scaled to an array.
                        if (fan.errors > 0)
                        {
                            fan.staticAirPress = output.pressure;
                            fan.airFlow = output.airVolume;
                        }
                        else
                        {
                            fan.staticAirPress = output.pressure;
                            fan.densityRatio = output.densityRatio;
                            fan.xSize = input.numberx;
                            fan.ySize = input.numbery;
                            fan.calculationType = input.calculationType;
                            // Runs while fan.airFlow is still the per-fan flow, which
                            // CalculateFanArray multiplies by the count; the total is written only
                            // afterwards.
                            CalculateFanArray(fan, formula, CalculationType.multifan);
                            fan.airFlow = output.airVolume;
                            int cnt = fan.xSize * fan.ySize;
                            // e.g. a 2 × 3 array of code X becomes "6 x X".
                            fan.productCode = $"{cnt} x {fan.productCode}";
                        }
                    }
                    break;
                default:
                    return null;
            }

            // Each result already copied the site pressure; the output-level value now becomes the
            // corrected pressure.
            output.actualPressure = input.pressure;

            ImperialConverterOutput(input, output);

            // Only this path filters and selects; the null returns and the multifan error path
            // above bypass it.
            return GetOutputSelection(input, output);
        }


        /// <summary>
        /// Scales one fan's values to an xSize × ySize array on the same object and returns it.
        /// Order matters: array power feeds array efficiency, and the array band fields filled by
        /// CalculateFanArrayNoise and CalculateNoiseWithoutFilter feed the acoustic power sums.
        /// </summary>
        private static CalculatedFanData CalculateFanArray(CalculatedFanData fan, FanArrayFormula formula, Enums.CalculationType calculationType)
        {
            NoiseFormula nFormula = new NoiseFormula(fan);

            fan.fanArrayPower = formula.CalculateFanArrayPower(fan.fanSetPower, fan.xSize * fan.ySize);
            fan.acousticPowerOutletA = formula.CalculateFanArrayLw(fan.acousticPowerOutletA, fan.xSize * fan.ySize);
            fan.acousticPowerInletA = formula.CalculateFanArrayLw(fan.acousticPowerInletA, fan.xSize * fan.ySize);
            // Efficiency uses total flow (per-fan flow times count), the corrected pressure
            // multiplied back by the density ratio, and array power times 1000.
            fan.fanArrayEfficiency = formula.CalculateFanArrayEfficiency(fan.airFlow * fan.xSize * fan.ySize, fan.staticAirPress * fan.densityRatio, fan.fanArrayPower * 1000);
            fan.fanArrayWidth = formula.GetFanArrayWidth(fan);
            fan.fanArrayHeight = formula.GetFanArrayHeight(fan);
            fan.fanArrayWeight = formula.GetFanArrayWeight(fan);

            // These fill the fanArray band fields read by the two sums below.
            formula.CalculateFanArrayNoise(fan);
            formula.CalculateNoiseWithoutFilter(fan);
            fan.acousticPowerOutlet = formula.CalculateAcousticPower(new[] { fan.fanArrayoutHz63, fan.fanArrayoutHz125, fan.fanArrayoutHz250, fan.fanArrayoutHz500, fan.fanArrayoutHz1000, fan.fanArrayoutHz2000, fan.fanArrayoutHz4000, fan.fanArrayoutHz8000 });
            fan.acousticPowerInlet = formula.CalculateAcousticPower(new[] { fan.fanArrayinHz63, fan.fanArrayinHz125, fan.fanArrayinHz250, fan.fanArrayinHz500, fan.fanArrayinHz1000, fan.fanArrayinHz2000, fan.fanArrayinHz4000, fan.fanArrayinHz8000 });
            fan.motorCurrentConsumptionFanArray = formula.MotorCurrentConsumption(fan);
            fan.controllerPowerFanArray = formula.ControllerPowerFanArray(fan);
            fan.Erp2018FanArray = formula.Erp2018Ready(fan);
            fan.SfpFanArray = formula.Sfp(fan);
            fan.calculationType = calculationType;
            GetProductCode(fan, fan.calculationType);
            return fan;
        }

        private static void GetProductCode(CalculatedFanData output, CalculationType calculationType)
        {
        }

        /// <summary>
        /// Initialize calculation process and returns calculated values as FanOutputData
        /// </summary>
        /// <param name="input">FanInputData format data</param>
        /// <param name="output">FanOutputData format data</param>
        private void CalculateFan(FanInputData input, FanOutputData output)
        {
            Stopwatch stopWatch = Stopwatch.StartNew();
            string[] models = PrepareFanModelsList(input, output);
            if (models.Length < 1)
            {
                return;
            }

            if (input.overloadEnabled)
            {
                // Capped on the input itself, e.g. 0.5 becomes 0.3, so every model and the caller
                // see the capped value.
                if (input.overloadFactor > 0.3)
                {
                    input.overloadFactor = 0.3;
                }
            }

            foreach (string fanModel in models)
            {
                CalculatedFanData data = CalculateFanData(fanModel, input, output);
                if (data != null)
                {
                    output.calculatedFanData.Add(data);
                }
            }

            // Elapsed milliseconds for the whole model loop.
            output.calculationTime = stopWatch.ElapsedMilliseconds;
        }

        /// <summary>
        /// Create fan models list to be calculated based on input.
        /// </summary>
        /// <param name="input">FanInputData format data</param>
        /// <param name="output">FanOutputData format data</param>
        /// <returns>String array of fan model codes</returns>
        private string[] PrepareFanModelsList(FanInputData input, FanOutputData output)
        {
            string[] fanList = Models.FanDataFactory.FanModels();
            if (input.enabledModels == null || input.enabledModels.Length == 0)
            {
                return fanList;
            }

            List<string> prepare = new List<string>();
            foreach (string fanName in input.enabledModels)
            {
                if (fanList.Contains(fanName))
                {
                    prepare.Add(fanName);
                }
                else
                {
                    CalculatedFanData message = new CalculatedFanData()
                    {
                        fanCode = fanName,
                    };
                    FormatErrorMessage(message, ErrorCode.FanCodeNotFound);
                    output.calculatedFanData.Add(message);
                    prepare.Clear();
                    return prepare.ToArray();
                }
            }

            return prepare.ToArray();
        }

        /// <summary>
        /// Main calculation function. Provides output formula and data for specific fan model noted in fanModel parameter
        /// </summary>
        /// <param name="fanModel">Fan model code</param>
        /// <param name="input">FanInputData format data</param>
        /// <param name="output">FanOutputData format data</param>
        /// <returns>CalculatedFanData object with all calculated values and curves</returns>
        private CalculatedFanData CalculateFanData(string fanModel, FanInputData input, FanOutputData output)
        {
            Stopwatch stopWatch = Stopwatch.StartNew();
            CalculatedFanData calculatedFanData = new CalculatedFanData();
            FanFormula formula = new FanFormula(fanModel);

            // Motorized impellers are offered only for models flagged for them. The code is
            // rewritten in both the local name and the fan data, so fanCode, productCode, the
            // dimension and motor lookups and the price use the rewritten code.
            if (input.calculationType == CalculationType.motorizedImpeller)
            {
                if (!formula.fanData.motorizedImpellerAvailable)
                {
                    return null;
                }
                else
                {
                    fanModel = formula.fanData.fanModel = formula.fanData.fanModel.Replace("SR-FS-", "SR-MI-");
                }
            }
            // dont calculate fans if impeller needed
            if (input.calculationType == CalculationType.fanImpeller && !formula.fanData.fanImpeller)
            {
                return null;
            } // dont calculate impeller if fan needed
            else if ((input.calculationType == CalculationType.fan || input.calculationType == CalculationType.multifan || input.calculationType == CalculationType.fanArray) && formula.fanData.fanImpeller)
            {
                // Fan, multifan and fanArray requests skip impeller-only models; motorizedImpeller
                // requests are filtered by neither condition.
                return null;
            }

            // any accepts every model, and a model flagged neither plastic nor aluminum passes
            // both checks. The error formatted on the local result is discarded with the null
            // return, so a material mismatch leaves no entry in the output.
            switch (input.impelerMaterial)
            {
                case ImpellerMaterial.any:
                    break;
                case ImpellerMaterial.plastic:
                    if (formula.fanData.aluminum)
                    {
                        FormatErrorMessage(calculatedFanData, ErrorCode.PlasticImpellerExpected);
                        return null;
                    }
                    break;
                case ImpellerMaterial.aluminum:
                    if (formula.fanData.plastic)
                    {
                        FormatErrorMessage(calculatedFanData, ErrorCode.ALuminumImpellerExpected);
                        return null;
                    }
                    break;
                default:
                    break;
            }

            calculatedFanData.overloadEnabled = input.overloadEnabled;
            // A null factor is stored as 0.
            calculatedFanData.overloadFactor = input.overloadFactor == null ? 0 : input.overloadFactor.Value;
            calculatedFanData.calculationUnits = input.calculationUnits;

            calculatedFanData.fanCode = fanModel;
            calculatedFanData.productCode = fanModel;

            calculatedFanData.actualPressure = output.actualPressure;
            calculatedFanData.densityRatio = output.densityRatio;
            calculatedFanData.staticAirPress = output.pressure;
            calculatedFanData.airFlow = output.airVolume;
            calculatedFanData.dllVersion = GetDllVersion();

            calculatedFanData.maxEfficiency = formula.fanData.effMax;
            calculatedFanData.outletArea = formula.fanData.outletArea;

            // Missing dimension data leaves size, weight and operating temperatures at 0; with
            // operatingTempMax at 0, any positive air temperature later raises the temperature
            // warning.
            FanDimensionData dData = FanDataFactory.getInstance.getDimensionsData(calculatedFanData.fanCode);
            calculatedFanData.weight = dData != null ? dData.weight : 0;
            calculatedFanData.width = dData != null ? dData.width : 0;
            calculatedFanData.height = dData != null ? dData.height : 0;
            calculatedFanData.depth = dData != null ? dData.depth : 0;
            calculatedFanData.diameter = dData != null ? dData.impelerDiameter : 0;

            calculatedFanData.operatingTempMin = dData != null ? dData.operatingTempMin : 0;
            calculatedFanData.operatingTempMax = dData != null ? dData.operatingTempMax : 0;

            OverloadDataSolution overloadData = null;
            if (calculatedFanData.overloadEnabled)
            {
                // The solver receives 1 plus the factor, e.g. 0.2 becomes 1.2; without overload it
                // receives null.
                overloadData = new OverloadDataSolution()
                {
                    overloadFactor = calculatedFanData.overloadFactor + 1
                };
            }
            // rpm is solved from the corrected pressure in staticAirPress, not from the site
            // pressure.
            double rpm = formula.CalculateRpm(calculatedFanData.airFlow, calculatedFanData.staticAirPress, overloadData, false);
            calculatedFanData.belowWorkingArea = rpm < formula.fanData.rpmMin;

            // overloadData is non-null here because it is created whenever overloadEnabled is
            // true. An overloaded point is replaced by the point scaled to maximum rpm; the 3600
            // factor matches the one airFlow is divided by for outlet velocity.
            if (calculatedFanData.overloadEnabled && overloadData.ovarloaded)
            {
                calculatedFanData.isOverloaded = true;
                calculatedFanData.airFlow = overloadData.scaledToMaxRpmAirFlow * 3600;
                // Static pressure stays in the corrected domain, while actual pressure is multiplied
                // by the density ratio.
                calculatedFanData.staticAirPress = overloadData.scaledToMaxRpmPressure;
                calculatedFanData.actualPressure = overloadData.scaledToMaxRpmPressure * calculatedFanData.densityRatio;
                calculatedFanData.overloadSolution = overloadData;
            }

            calculatedFanData.dynamicAirPress = formula.CalculateDynamicPressure(calculatedFanData.airFlow, calculatedFanData.staticAirPress, calculatedFanData.outletArea, output.density);
            // Total pressure adds dynamic pressure to the site (uncorrected) pressure.
            calculatedFanData.totalAirPress = calculatedFanData.dynamicAirPress + calculatedFanData.actualPressure;
            // e.g. airFlow 7200 through an outletArea of 0.5 gives 7200 / 3600 / 0.5 = 4.
            calculatedFanData.outletVelocity = calculatedFanData.airFlow / 3600 / calculatedFanData.outletArea;

            // Convert.ToInt32 rounds to the nearest integer with halves to even, e.g. 1450.5 gives
            // 1450.
            calculatedFanData.rpmWorking = Convert.ToInt32(rpm);
            calculatedFanData.rpmMax = formula.fanData.rpmMax;
            // FormatErrorMessage returns true only for ErrorCode.OK; any formula error is counted
            // and the partly filled result is returned.
            if (!FormatErrorMessage(calculatedFanData, formula.errorCode))
            {
                return calculatedFanData;
            }

            // Uses the unrounded rpm and the density ratio; this power later feeds efficiency,
            // SFP, current and array power.
            calculatedFanData.fanSetPower = formula.CalculatePower(calculatedFanData.airFlow, rpm, output.densityRatio, calculatedFanData.belowWorkingArea);
            calculatedFanData.maxInputPowerChart = formula.CalculateMaxInputPower();
            // Static efficiency uses the site pressure and total efficiency the total pressure,
            // both from the same power.
            calculatedFanData.efficiency = formula.CalculateEfficiency(calculatedFanData.airFlow, calculatedFanData.actualPressure, calculatedFanData.fanSetPower);
            calculatedFanData.staticEfficiency = calculatedFanData.efficiency;
            calculatedFanData.kFactor = formula.fanData.kFactor;
            calculatedFanData.feg = formula.fanData.feg;
            calculatedFanData.totalEfficiency = formula.CalculateEfficiency(calculatedFanData.airFlow, calculatedFanData.totalAirPress, calculatedFanData.fanSetPower);
            // The int cast truncates the percentage.
            calculatedFanData.speedRatio = (int) (calculatedFanData.rpmWorking / calculatedFanData.rpmMax * 100);
            calculatedFanData.sfp = formula.CalculateSFP(calculatedFanData, calculatedFanData.airFlow);
            calculatedFanData.isPlastic = formula.fanData.plastic;
            calculatedFanData.isAluminum = formula.fanData.aluminum;
            NoiseFormula nFormula = new NoiseFormula(calculatedFanData);
            nFormula.CalculateNoise(calculatedFanData);

            // Only exactly 0 altitude and exactly 20 degrees count as standard; otherwise the flag
            // keeps its default.
            if (input.altitude == 0 && input.temperature == 20)
                calculatedFanData.isStandardAirFlow = true;

            // Find code in the rpm spec                    
            string[] spl = calculatedFanData.fanCode.Split('-');
            // The motor key is the last two dash-separated parts of fanCode, e.g. "A-B-C-D" gives
            // "C-D", so fanCode needs at least one dash.
            string strKey = spl[spl.Length - 2] + "-" + spl[spl.Length - 1];
            MotorData motorData = FanDataFactory.getInstance.getMotorData(strKey);

            if (motorData != null)
            {
                calculatedFanData.maxCurrent = motorData.maxCurrent;
                calculatedFanData.motorPower = motorData.motorPower;
                calculatedFanData.voltage = motorData.voltage;
                calculatedFanData.frequency = motorData.frequency;
            }

            // no fan linked with impeller
            if (input.calculationType != CalculationType.fanImpeller)
            {
                calculatedFanData.Erp2018 = formula.Erp2018Ready(calculatedFanData);
                calculatedFanData.effGradN = formula.CalculateEffGradN(calculatedFanData);
                if (motorData != null)
                {
                    calculatedFanData.maxPower = motorData.motorPower;
                }
                calculatedFanData.motorCurrentConsumption = formula.CalculateInputCurrent(calculatedFanData.fanSetPower * 1000);
                calculatedFanData.motorCurrentConsumptionModbus = formula.CalculateInputCurrentModbus(calculatedFanData.fanSetPower * 1000);

            }
            else
            {
                // Impeller results get no ErP, efficiency grade or current values; their power is
                // kept as shaftPower because fanSetPower is set to 0 further down.
                calculatedFanData.shaftPower = calculatedFanData.fanSetPower;
            }

            // Runs while fanSetPower still holds the calculated power, impellers included.
            calculatedFanData.overallEfficiecny = formula.CalculateOverallEfficiency(calculatedFanData);
            calculatedFanData.massFlow = calculatedFanData.airFlow * 1.2;
            // Only the upper limit is checked, and only as a warning, so the result is still
            // returned and survives error removal.
            if (input.temperature > calculatedFanData.operatingTempMax && input.calculationType != CalculationType.fanImpeller)
            {
                FormatErrorMessage(calculatedFanData, ErrorCode.TemperatureTooHigh, true);
            }
            if (input.calculationType != CalculationType.fanImpeller)
            {
                calculatedFanData.fei = formula.CalculateFei(calculatedFanData.airFlow, calculatedFanData.fanSetPower, calculatedFanData.actualPressure);
            }
            formula.CalculateNoiseWithoutFilter(calculatedFanData);
            // These sum the eight octave bands filled by the noise calculations above.
            calculatedFanData.acousticPowerOutlet = formula.CalculateAcousticPower(new[] { calculatedFanData.outHz63, calculatedFanData.outHz125, calculatedFanData.outHz250, calculatedFanData.outHz500, calculatedFanData.outHz1000, calculatedFanData.outHz2000, calculatedFanData.outHz4000, calculatedFanData.outHz8000 });
            calculatedFanData.acousticPowerInlet = formula.CalculateAcousticPower(new[] { calculatedFanData.inHz63, calculatedFanData.inHz125, calculatedFanData.inHz250, calculatedFanData.inHz500, calculatedFanData.inHz1000, calculatedFanData.inHz2000, calculatedFanData.inHz4000, calculatedFanData.inHz8000 });
            if (formula.fanData.amcaCertified)
            {
                calculatedFanData.certificates.Add("AMCA Certified");
            }
            if (input.calculationType == CalculationType.fanImpeller)
            {
                calculatedFanData.fanSetPower = 0;
            }

            // Looked up before CalculatePoint prefixes multifan product codes with the fan count.
            calculatedFanData.priceSrp = PriceListInterface.instance.GetPrice(calculatedFanData.productCode);

            stopWatch.Stop();
            calculatedFanData.calculationTime = stopWatch.ElapsedMilliseconds;
            // With any warning the status keeps only the warning codes and is not set to OK.
            if (calculatedFanData.warnings != 0)
            {
                return calculatedFanData;
            }

            // A result reaching here with no errors and no warnings is marked OK.
            if (calculatedFanData.errors == 0)
            {
                calculatedFanData.statusCode = "OK";
                calculatedFanData.statusCodeLong = "NO ERRORS";
            }

            return calculatedFanData;
        }

        /// <summary>
        /// Calculate Density ratio and Temperature adjusted static air pressure
        /// </summary>
        /// <param name="input">FanInputData format data</param>
        /// <param name="output">FanOutputData format data</param>
        /// <returns>Temperature and altitude adjusted static air pressure</returns>
        private double TemperatureAndAltitude(FanInputData input, FanOutputData output)
        {
            Helpers helper = new Helpers();
            bool fromBody = true;
            double dSL = 1.193; // Density at Sea-Level.

            output.altitudePressure = helper.AltitudeAtmoP(input.altitude, fromBody);
            // Find the density (Inverse of the specific volume.
            output.density = 1 / helper.Volume(input.temperature, output.altitudePressure, 3, 0.4, fromBody);
            // Find the ratio of the sea-level to this location.
            output.densityRatio = output.density / dSL;
            // Round to 4 decimal places.
            output.densityRatio = Math.Round(output.densityRatio, 4);
            // Adjust the input method from the site being used for the other model of the fan.
            return input.pressure / output.densityRatio;
        }

        /// <summary>
        /// Errored results are removed first, so the best-of selections choose among working
        /// models; an unrecognized selection type returns null.
        /// </summary>
        private FanOutputData GetOutputSelection(FanInputData input, FanOutputData output)
        {
            removeModelsWithErrors(output);

            if (output.calculatedFanData.Count == 0)
            {
                return output; // getall
            }

            switch (input.selectionType)
            {
                case SelectionType.All:
                    return output;
                case SelectionType.Economic:
                    return ReturnEconomic(output);
                case SelectionType.HighEfficiency:
                    return ReturnHighEfficiency(output);
                case SelectionType.LowNoise:
                    return ReturnLowNoise(output);
            }

            return null;
        }

        /// <summary>
        /// The last sort, descending by efficiency, decides the final order for every calculation
        /// type; only the first result is kept, in a new list.
        /// </summary>
        private FanOutputData ReturnHighEfficiency(FanOutputData output)
        {
            switch (output.calculationType)
            {
                case CalculationType.fan:
                    output.calculatedFanData.Sort(delegate (CalculatedFanData x, CalculatedFanData y)
                    {
                        if (x.efficiency > y.efficiency)
                            return -1;
                        else if (x.efficiency < y.efficiency)
                            return 1;
                        else
                            return 0;
                    }
                    );
                    break;
                case CalculationType.fanArray:
                    output.calculatedFanData.Sort(delegate (CalculatedFanData x, CalculatedFanData y)
                    {
                        if (x.fanArrayEfficiency > y.fanArrayEfficiency)
                            return -1;
                        else if (x.fanArrayEfficiency < y.fanArrayEfficiency)
                            return 1;
                        else
                            return 0;
                    }
                    );
                    break;
                default:
                    break;
            }
            output.calculatedFanData.Sort(delegate (CalculatedFanData x, CalculatedFanData y)
            {
                if (x.efficiency > y.efficiency)
                    return -1;
                else if (x.efficiency < y.efficiency)
                    return 1;
                else
                    return 0;
            }
            );
            CalculatedFanData top = output.calculatedFanData.FirstOrDefault();
            output.calculatedFanData = new List<CalculatedFanData>();
            output.calculatedFanData.Add(top);
            return output;
        }

        /// <summary>
        /// Multifan and other types are sorted by inlet A-weighted acoustic power.
        /// </summary>
        private FanOutputData ReturnLowNoise(FanOutputData output)
        {
            switch (output.calculationType)
            {
                case CalculationType.fan:
                    output.calculatedFanData.Sort(delegate (CalculatedFanData x, CalculatedFanData y)
                    {
                        if (x.acousticPowerInletA < y.acousticPowerInletA)
                            return -1;
                        else if (x.acousticPowerInletA > y.acousticPowerInletA)
                            return 1;
                        else
                            return 0;
                    }
                    );
                    break;
                case CalculationType.fanArray:
                    output.calculatedFanData.Sort(delegate (CalculatedFanData x, CalculatedFanData y)
                    {
                        if (x.acousticPowerInletFanArray < y.acousticPowerInletFanArray)
                            return -1;
                        else if (x.acousticPowerInletFanArray > y.acousticPowerInletFanArray)
                            return 1;
                        else
                            return 0;
                    }
                    );
                    break;
                default:
                    output.calculatedFanData.Sort(delegate (CalculatedFanData x, CalculatedFanData y)
                    {
                        if (x.acousticPowerInletA < y.acousticPowerInletA)
                            return -1;
                        else if (x.acousticPowerInletA > y.acousticPowerInletA)
                            return 1;
                        else
                            return 0;
                    }
                    );
                    break;
            }
            // The list is never empty here because GetOutputSelection returns earlier on zero
            // results.
            CalculatedFanData top = output.calculatedFanData.FirstOrDefault();
            output.calculatedFanData = new List<CalculatedFanData>();
            output.calculatedFanData.Add(top);
            return output;
        }

        /// <summary>
        /// Picks the lowest power. For calculation types other than fan or fanArray the list is
        /// sorted by set power plus shaft power.
        /// </summary>
        private FanOutputData ReturnEconomic(FanOutputData output)
        {
            switch (output.calculationType)
            {
                case CalculationType.fan:
                    output.calculatedFanData.Sort(delegate (CalculatedFanData x, CalculatedFanData y)
                    {
                        if (x.fanSetPower < y.fanSetPower)
                            return -1;
                        else if (x.fanSetPower > y.fanSetPower)
                            return 1;
                        else
                            return 0;
                    }
                    );
                    break;
                case CalculationType.fanArray:
                    output.calculatedFanData.Sort(delegate (CalculatedFanData x, CalculatedFanData y)
                    {
                        if (x.fanArrayPower < y.fanArrayPower)
                            return -1;
                        else if (x.fanArrayPower > y.fanArrayPower)
                            return 1;
                        else
                            return 0;
                    }
                    );
                    break;
                default:
                    output.calculatedFanData.Sort(delegate (CalculatedFanData x, CalculatedFanData y)
                    {
                        if (x.fanSetPower + x.shaftPower < y.fanSetPower + y.shaftPower)
                            return -1;
                        else if (x.fanSetPower + x.shaftPower > y.fanSetPower + y.shaftPower)
                            return 1;
                        else
                            return 0;
                    }
                    );
                    break;
            }
            // Only the lowest-power result is kept, in a new list.
            CalculatedFanData top = output.calculatedFanData.FirstOrDefault();
            output.calculatedFanData = new List<CalculatedFanData>();
            output.calculatedFanData.Add(top);
            return output;
        }

        /// <summary>
        /// Iterates a copy so entries can be removed from the real list. The count check keeps at
        /// least one entry: [err, ok, err] becomes [ok], while [err, err] keeps the second, so a
        /// request with only errors still returns one result carrying its error code.
        /// </summary>
        private void removeModelsWithErrors(FanOutputData output)
        {
            List<CalculatedFanData> list = new List<CalculatedFanData>(output.calculatedFanData);
            foreach (CalculatedFanData data in list)
            {
                if (data.errors > 0 && output.calculatedFanData.Count > 1)
                {
                    output.calculatedFanData.Remove(data);
                }
            }
        }

        /// <summary>
        /// Only Imperial triggers conversion; Metric and any other value leave the input unchanged.
        /// </summary>
        private static void ImperialConverterInput(FanInputData input)
        {
            switch (input.calculationUnits)
            {
                case CalculationUnits.Metric:
                    return;
                case CalculationUnits.Imperial:
                    break;
                default:
                    return;
            }

            Logic.ImperialUnitsConverter.ConvertInput(input);
        }

        /// <summary>
        /// Follows the input's unit setting, so output is converted back exactly when the input was
        /// converted.
        /// </summary>
        private static void ImperialConverterOutput(FanInputData input, FanOutputData output)
        {
            switch (input.calculationUnits)
            {
                case CalculationUnits.Metric:
                    return;
                case CalculationUnits.Imperial:
                    break;
                default:
                    return;
            }

            Logic.ImperialUnitsConverter.ConvertOutput(output);
        }

        /// <summary>
        /// Runs after TemperatureAndAltitude, so output.pressure receives the corrected pressure.
        /// </summary>
        private void CopyInputData(FanInputData input, FanOutputData output)
        {
            output.calculatedFanData = new List<CalculatedFanData>();
            output.airVolume = input.airVolume;
            output.pressure = input.pressure;
            output.calculationType = input.calculationType;
            output.selectionType = input.selectionType;
            output.calculationUnits = input.calculationUnits;
        }

        /// <summary>
        /// Returns true when there is nothing to report and false after recording, so callers read
        /// true as continue. Codes and texts are appended to any earlier ones, so several calls
        /// build a combined status.
        /// </summary>
        private bool FormatErrorMessage(CalculatedFanData fan, ErrorCode error, bool warning = false)
        {
            if (error != ErrorCode.OK)
            {
                Tuple<string, string> mess = GetErrorMessage(error);
                if (warning)
                {
                    fan.warnings++;
                }
                else
                {
                    fan.errors++;
                }

                fan.statusCode += mess.Item1;
                fan.statusCodeLong += mess.Item2;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Codes starting #E are errors and #W warnings, but the warning flag in
        /// FormatErrorMessage, not the prefix, decides which counter rises. Unlisted codes map to
        /// #E99.
        /// </summary>
        private Tuple<string, string> GetErrorMessage(ErrorCode code)
        {
            switch (code)
            {
                case ErrorCode.OK:
                    return Tuple.Create("OK", "Resource.OK");
                case ErrorCode.FanCodeNullOrEmpty:
                    return Tuple.Create("#E01", "Error: Resource.FanCodeNullOrEmpty");
                case ErrorCode.FanCodeNotFound:
                    return Tuple.Create("#E02", "Error: Resource.FanCodeNotFound");
                case ErrorCode.PressureDropTooLow:
                    return Tuple.Create("#E03", "Error: Resource.PressureDropTooLow");
                case ErrorCode.PressureDropTooHigh:
                    return Tuple.Create("#E04", "Error: Resource.PressureDropTooHigh");
                case ErrorCode.AirFlowTooHigh:
                    return Tuple.Create("#E05", "Error: Resource.AirFlowTooHigh");
                case ErrorCode.AirFlowTooLow:
                    return Tuple.Create("#E06", "Error: Resource.AirFlowTooLow");
                case ErrorCode.AirFlowHigherThanMaxCalculated:
                    return Tuple.Create("#E07", "Error: Resource.AirFlowHigherThanMaxCalculated");
                case ErrorCode.PressureHigherThanMaxCalculated:
                    return Tuple.Create("#E08", "Error: Resource.PressureHigherThanMaxCalculated");
                case ErrorCode.PressureLowerThanMinCalculated:
                    return Tuple.Create("#E09", "Error: Resource.PressureLowerThanMinCalculated");
                case ErrorCode.VMaxEffRpmCannotBeCalculated:
                    return Tuple.Create("#E10", "Error: Resource.VMaxEffRpmCannotBeCalculated");
                case ErrorCode.VMaxEffPowerCannotBeCalculated:
                    return Tuple.Create("#E11", "Error: Resource.VMaxEffPowerCannotBeCalculated");
                case ErrorCode.NumberOfFansTooLow:
                    return Tuple.Create("#E12", "Error: Number of fans too low");
                case ErrorCode.RpmNoSolution:
                    return Tuple.Create("#E13", "Error: RPM solution cannot be found in expected time");
                case ErrorCode.PlasticImpellerExpected:
                    return Tuple.Create("#E14", "Error: Plastic impeller requested");
                case ErrorCode.ALuminumImpellerExpected:
                    return Tuple.Create("#E15", "Error: Aluminum impeller requested");
                case ErrorCode.TemperatureTooHigh:
                    return Tuple.Create("#W16", "Warning: Air temperature is out of motor operating temperature range, too high");
                case ErrorCode.TemperatureTooLow:
                    return Tuple.Create("#W17", "Warning: Air temperature is out of motor operating temperature range, too low");
                case ErrorCode.OverloadCalculationUnsuccessfull:
                    return Tuple.Create("#E18", "Error: Overload calculation unsuccessfull");
                default:
                    return Tuple.Create("#E99", "Error: Error unknown");
            }
        }
    }
}
