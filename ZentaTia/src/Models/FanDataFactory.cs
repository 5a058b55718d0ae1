/*
 * Loads fan reference data from embedded JSON resources once, when the singleton is created, and
 * serves lookups by model, motor code and impeller material. Fan records are sorted, filtered and
 * given sampled and refitted static-pressure curves before being stored, so every FanData handed
 * out already carries its derived fields. Graph control settings are instead deserialized anew on
 * each request and, for Imperial units when flagged, converted and regridded. Fan, motor,
 * dimension and noise lookups hand out the shared cached objects, not copies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MathNet.Numerics;
using Newtonsoft.Json;
using ZentaTia.DataModel;
using ZentaTia.Enums;
using ZentaTia.FanGraph;
using ZentaTia.Interface;
using ZentaTia.Logic;

namespace ZentaTia.Models
{
    public class FanDataFactory
    {
        private Dictionary<string, FanData> fanDataDictionary;
        private List<FanNoiseData> fanNoiseDataListAl;
        private List<FanNoiseData> fanNoiseDataListPl;
        private Dictionary<string, FanDimensionData> fanDimensionDataDictionary;
        private Dictionary<string, MotorData> motorDataDictionary;

        public static FanDataFactory getInstance
        {
            get { return FanDataFactory.instance; }
        }

        /// <summary>
        /// The static field initializer runs the four loaders once before first use; a duplicate
        /// key or bad JSON there makes the type fail to initialize with
        /// TypeInitializationException.
        /// </summary>
        private static FanDataFactory instance = new FanDataFactory();

        private FanDataFactory()
        {
            LoadFanData();
            LoadNoiseData();
            LoadDimensionData();
            LoadMotorData();
        }

        public MotorData getMotorData(string motorCode)
        {
            // Returns the shared cached record, or null when the code is unknown; a null code
            // makes ContainsKey throw.
            if (this.motorDataDictionary.ContainsKey(motorCode))
            {
                return this.motorDataDictionary[motorCode];
            }

            return null;
        }

        private void LoadMotorData()
        {
            motorDataDictionary = new Dictionary<string, MotorData>();

            string datarecord = Properties.Resources.motorDataArray;
            MotorData[] motorDataArray = JsonConvert.DeserializeObject<MotorData[]>(datarecord);

            foreach (MotorData f in motorDataArray)
            {
                // Add throws on a repeated motorCode, so codes must be unique in the resource; the
                // same holds for model names in the dimension data.
                this.motorDataDictionary.Add(f.motorCode, f);
            }
        }


        public FanDimensionData getDimensionsData(string fanModel)
        {
            // Same lookup rules as getMotorData.
            if (this.fanDimensionDataDictionary.ContainsKey(fanModel))
            {
                return this.fanDimensionDataDictionary[fanModel];
            }

            return null;
        }

        private void LoadDimensionData()
        {
            fanDimensionDataDictionary = new Dictionary<string, FanDimensionData>();

            string datarecord = Properties.Resources.fanDimensionDataArray;
            FanDimensionData[] fanDimensionDataArray = JsonConvert.DeserializeObject<FanDimensionData[]>(datarecord);

            foreach (FanDimensionData f in fanDimensionDataArray)
            {
                this.fanDimensionDataDictionary.Add(f.fanModel, f);
            }
        }

        /// <summary>
        /// Deserializes a new GraphControl on each call, so callers may change it freely; returns
        /// null for units other than the two handled.
        /// </summary>
        internal GraphControl LoadGraphControl(CalculationUnits calculationUnits)
        {
            string datarecord = null;

            switch (calculationUnits)
            {
                case CalculationUnits.Imperial:
                    datarecord = Properties.Resources.graphControlImperialData;
                    break;

                case CalculationUnits.Metric:
                    datarecord = Properties.Resources.graphControlMetricData;
                    break;

                default:
                    return null;
            }

            GraphControl graphControl = JsonConvert.DeserializeObject<GraphControl>(datarecord);
            graphControl.calculationUnits = calculationUnits;
            // recalculate is nullable; null and false both skip conversion, and Metric data is
            // never converted.
            if (graphControl.recalculate == true)
            {
                if (calculationUnits == CalculationUnits.Imperial)
                {
                    graphControl = RecalcuateGraphControlData(graphControl);
                }
            }

            return graphControl;
        }

        /// <summary>
        /// Converts each entry's axis maxima and steps in place through ImperialUnitsConverter,
        /// rounding each up to a whole number (a converted step of 0.3 becomes 1), then regrids
        /// with Adjust; StaticEfficiency entries get only their x axis converted.
        /// </summary>
        private GraphControl RecalcuateGraphControlData(GraphControl graphControl)
        {
            foreach (GraphFixedData gd in graphControl.grapData)
            {
                switch (gd.graphType)
                {
                    case GraphType.StaticEfficiency:
                        gd.xMax = Math.Ceiling(ImperialUnitsConverter.M3hToScfm(gd.xMax));
                        gd.xStep = Math.Ceiling(ImperialUnitsConverter.M3hToScfm(gd.xStep));

                        // ref on gd's fields works because GraphFixedData is a class with public
                        // fields, so the stored entry itself is updated.
                        this.Adjust(ref gd.xMax, ref gd.xStep);
                        break;

                    case GraphType.StaticPressure:
                        gd.xMax = Math.Ceiling(ImperialUnitsConverter.M3hToScfm(gd.xMax));
                        gd.xStep = Math.Ceiling(ImperialUnitsConverter.M3hToScfm(gd.xStep));

                        gd.yMax = Math.Ceiling(ImperialUnitsConverter.PaToInH20(gd.yMax));
                        gd.yStep = Math.Ceiling(ImperialUnitsConverter.PaToInH20(gd.yStep));

                        this.Adjust(ref gd.xMax, ref gd.xStep);
                        this.Adjust(ref gd.yMax, ref gd.yStep);
                        break;

                    case GraphType.InputPower:
                        gd.xMax = Math.Ceiling(ImperialUnitsConverter.M3hToScfm(gd.xMax));
                        gd.xStep = Math.Ceiling(ImperialUnitsConverter.M3hToScfm(gd.xStep));

                        gd.yMax = Math.Ceiling(ImperialUnitsConverter.WattToHorsePower(gd.yMax));
                        gd.yStep = Math.Ceiling(ImperialUnitsConverter.WattToHorsePower(gd.yStep));

                        this.Adjust(ref gd.xMax, ref gd.xStep);
                        this.Adjust(ref gd.yMax, ref gd.yStep);
                        break;
                }
            }


            return graphControl;
        }

        /// <summary>
        /// Halves step until max/step rounds up to at least 5 intervals, then rounds max up to a
        /// whole number of steps; e.g. max 100 with step 30 gives 4 intervals, so step becomes 15,
        /// giving 7 intervals and max 105. Expects both values positive.
        /// </summary>
        private void Adjust(ref double max, ref double step)
        {
            double number = Math.Ceiling(max / step);
            while (number < 5)
            {
                step = step / 2;
                number = Math.Ceiling(max / step);
            }

            max = step * number;
        }

        private void LoadNoiseData()
        {
            string noiseData = Properties.Resources.fanNoiseDataAl;
            FanNoiseData[] noiseDataArray = JsonConvert.DeserializeObject<FanNoiseData[]>(noiseData);
            this.fanNoiseDataListAl = new List<FanNoiseData>(noiseDataArray);

            // Pl
            string noiseDataPl = Properties.Resources.fanNoiseDataPl;
            FanNoiseData[] noiseDataArrayPl = JsonConvert.DeserializeObject<FanNoiseData[]>(noiseDataPl);
            this.fanNoiseDataListPl = new List<FanNoiseData>(noiseDataArrayPl);
        }

        public FanNoiseData[] GetNoiseData(bool isAluminium)
        {
            // ToArray builds a new array on each call, but its elements are the shared cached
            // records.
            return isAluminium ? this.fanNoiseDataListAl.ToArray() : this.fanNoiseDataListPl.ToArray();
        }

        /// <summary>
        /// Models whose names start with ! never appear here.
        /// </summary>
        private string[] GetFanModels()
        {
            return this.fanDataDictionary.Keys.ToArray();
        }

        public FanData GetFanData(string fanModel)
        {
            if (this.fanDataDictionary.ContainsKey(fanModel))
            {
                return this.fanDataDictionary[fanModel];
            }

            // An SR-MI- model without its own record falls back to the SR-FS- record with the same
            // rest of the name; the retry runs at most once, since the rewritten name no longer
            // contains SR-MI-. A null model makes ContainsKey throw.
            if (fanModel.Contains("SR-MI-"))
            {
                return this.GetFanData(fanModel.Replace("SR-MI-", "SR-FS-"));
            }

            return null;
        }

        private void LoadFanData()
        {
            string datarecord = Properties.Resources.fanDataArray;
            FanData[] fanDataArray = JsonConvert.DeserializeObject<FanData[]>(datarecord);

            fanDataDictionary = new Dictionary<string, FanData>();

            List<FanData> fans = new List<FanData>(fanDataArray);
            // Sorts by model with culture-sensitive string.Compare before insertion.
            fans.Sort(delegate(FanData x, FanData y)
            {
                return (string.Compare(x.fanModel, y.fanModel));
            });

            foreach (FanData f in fans)
            {
                // Names starting with ! are skipped entirely: not precalculated and not
                // retrievable.
                if (!f.fanModel.StartsWith("!"))
                {
                    PrecalculateFanDataRecord(f);

                    // Add throws on a repeated model name.
                    fanDataDictionary.Add(f.fanModel, f);
                }
            }
        }

        /// <summary>
        /// Samples the max-rpm static pressure polynomial, scales the samples with
        /// FanFormula.ScaleStaticRpmPoints and refits them to get the min-rpm polynomial, then,
        /// when a technical minimum is set, repeats the scaling from rpmMin to rpmMinTechnical.
        /// </summary>
        private void PrecalculateFanDataRecord(FanData fan)
        {
            // Per-second airflow, e.g. an airFlowMax of 7200 gives 2.
            fan.airFlowPerSecondMax = fan.airFlowMax / 3600.0;

            double sp;
            double tq = 0.0;
            // Interval width; with 4 interpolation points and a maximum of 2, x becomes 0, 0.5, 1,
            // 1.5 and then 2.
            double incr = fan.airFlowPerSecondMax / fan.staticPressureRpmInterpolationPoints;
            int i = 0;

            fan.x = new double[fan.staticPressureRpmInterpolationPoints + 1];
            fan.y = new double[fan.staticPressureRpmInterpolationPoints + 1];

            while (i < fan.staticPressureRpmInterpolationPoints)
            {
                sp = Polynomial.Evaluate(tq, fan.staticPressureMaxRpmFactors);
                fan.x[i] = tq;
                fan.y[i] = sp;
                tq += incr;
                i++;
            }

            // The last sample is set to airFlowPerSecondMax directly instead of adding incr once
            // more, so summed rounding error cannot move the end point.
            sp = Polynomial.Evaluate(fan.airFlowPerSecondMax, fan.staticPressureMaxRpmFactors);
            fan.x[i] = fan.airFlowPerSecondMax;
            fan.y[i] = sp;

            double[] fX = new double[fan.x.Length];
            double[] fY = new double[fan.x.Length];

            // fX and fY receive the scaled points; the fit degree comes from
            // staticPressureRpmOrder, and Fit.Polynomial returns coefficients lowest power first.
            FanFormula.ScaleStaticRpmPoints(fX, fY, fan.x, fan.y, fan.rpmMin, fan.rpmMax, fan.staticPressureRpmScalingFactors, fan.airFlowMax);
            fan.staticPressureMinRpmFactors = Fit.Polynomial(fX, fY, fan.staticPressureRpmOrder, FanFormula.regressionMethod);

            // A technical minimum of 0 skips this step and leaves the technical fields null.
            if (fan.rpmMinTechnical != 0.0)
            {
                fan.xTechnicalMin = fX;
                fan.yTechnicalMin = fY;
                double[] x2 = new double[fan.x.Length];
                double[] y2 = new double[fan.x.Length];

                // Same argument pattern as the first call, with rpmMinTechnical and rpmMin in the
                // places of rpmMin and rpmMax, the min-rpm exponent as scaling and the airflow
                // limit at rpmMin.
                FanFormula.ScaleStaticRpmPoints(x2, y2, fX, fY, fan.rpmMinTechnical, fan.rpmMin, fan.staticPresureExponentMinRpm, fan.airFlowMaxBelowWorkingArea);
                fan.staticPressureTechnicalMinRpmFactors = Fit.Polynomial(x2, y2, fan.staticPressureRpmOrder, FanFormula.regressionMethod);
            }
        }


        /// <summary>
        /// Static shortcut to the model names of the singleton.
        /// </summary>
        public static string[] FanModels()
        {
            return instance.GetFanModels();
        }
    }
}
