/*
 * Plain data holders for fan performance, dimensions, motors, noise spectra, graph layout and
 * price entries, mostly filled by Newtonsoft.Json from embedded resources. Members marked
 * JsonIgnore are skipped by the serializer; some of them are filled at run time, by FanDataFactory
 * when fan records load or by GraphControlFactory when a graph is prepared. FanNoiseAveragesData
 * is the one type with methods: it sums noise values from several calculated fans and later writes
 * their mean back into one fan.
 */
namespace ZentaTia.DataModel
{
    using System.Collections.Generic;
    using System.Drawing;
    using ZentaTia.Enums;
    using ZentaTia.Interface;
    using Newtonsoft.Json;

    /// <summary>
    /// Per-model performance record deserialized from the embedded fan data; the ignored arrays and
    /// airFlowPerSecondMax are filled once by FanDataFactory.PrecalculateFanDataRecord before the
    /// record is stored.
    /// </summary>
    public class FanData
    {
        public string fanModel;
        public double rpmMax;
        public double rpmMin;

        public double airFlowMax;
        /// <summary>
        /// airFlowMax divided by 3600, set at load; it is also the right end of the sampled airflow
        /// range.
        /// </summary>
        [JsonIgnore]
        public double airFlowPerSecondMax;

        /// <summary>
        /// Polynomial coefficients for static pressure at rpmMax, lowest power first as MathNet
        /// Polynomial.Evaluate reads them; the min-rpm and technical-min sets below are
        /// least-squares refits of scaled samples of this curve.
        /// </summary>
        public double[] staticPressureMaxRpmFactors;
        [JsonIgnore]
        public double[] staticPressureMinRpmFactors;
        /// <summary>
        /// Stays null when rpmMinTechnical is 0, because the technical-min refit is skipped then.
        /// </summary>
        [JsonIgnore]
        public double[] staticPressureTechnicalMinRpmFactors;

        /// <summary>
        /// Degree of the polynomial fitted to the scaled samples.
        /// </summary>
        public int staticPressureRpmOrder;
        /// <summary>
        /// Number of equal airflow intervals used for sampling; the sample arrays hold one more
        /// point than this.
        /// </summary>
        public int staticPressureRpmInterpolationPoints;
        public double[] staticPressureRpmScalingFactors;

        public double[] InputCurrentfactors;
		public double[] InputCurrentModbusfactors;

        /// <summary>
        /// True when the model name contains -A-; a name with neither tag is neither aluminum nor
        /// plastic, and a null fanModel makes both getters throw.
        /// </summary>
        [JsonIgnore]
        public bool aluminum
        {
            get { return (this.fanModel.Contains("-A-")); }
        }

        [JsonIgnore]
        public bool plastic
        {
            get { return (this.fanModel.Contains("-P-")); }
        }

        /// <summary>
        /// A value of 0 turns off the technical-min precalculation.
        /// </summary>
        public double rpmMinTechnical { get; set; }
        public double staticPresureExponentMinRpm { get; set; }
        public double powerRpmExponentMinRpm { get; set; }


        /// <summary>
        /// Airflow samples (x) and the matching max-rpm static pressures (y), with one more entry
        /// each than the interpolation point count.
        /// </summary>
        [JsonIgnore]
        public double[] y;
        [JsonIgnore]
        public double[] x;
        /// <summary>
        /// Points already scaled to rpmMin, kept only when a technical minimum exists; they are the
        /// input of the second scaling step.
        /// </summary>
        [JsonIgnore]
        public double[] yTechnicalMin;
        [JsonIgnore]
        public double[] xTechnicalMin;

        public double[] powerRpmConstFactors;
        public double[] powerRpmConstScalingFactors;


        public double outletArea;
        public double kFactor;

        /// <summary>
        /// Airflow at rpmMin with airflow taken as linear in speed, e.g. rpmMin 1000, rpmMax 2000,
        /// airFlowMax 6000 gives 3000; passed as the airflow limit of the technical-min scaling.
        /// </summary>
        [JsonIgnore]
        public double airFlowMaxBelowWorkingArea
        {
            get { return ((this.rpmMin / this.rpmMax) * this.airFlowMax); }
        }
        public bool amcaCertified
        {
            get;
            set;
        }
        public double effMax;

        public string feg;
        public bool motorizedImpellerAvailable
        {
            get;
            set;
        }
        public bool fanImpeller
        {
            get;
            set;
        }
        public string hub
        {
            get;
            set;
        }

        
    }

    /// <summary>
    /// Physical size and temperature limits per model, looked up by fanModel in FanDataFactory.
    /// </summary>
    public class FanDimensionData
    {
        public string fanModel;
        public double width;
        public double height;
        public double depth;
        public double impelerDiameter;
        public double weight;
		public double operatingTempMin;
		public double operatingTempMax;

    }

    /// <summary>
    /// Running sums of inlet and outlet A-weighted band values and totals over many fans; add every
    /// sample first, then call CalculateAverage, which keeps the sums so more samples can follow.
    /// </summary>
    internal class FanNoiseAveragesData
    {
        private int samplesCount = 0;
        private FanNoiseData cumulatedDataInlet = new FanNoiseData();
        private FanNoiseData cumulatedDataOutlet = new FanNoiseData();

        /// <summary>
        /// Adds each band value and total of the fan to the inlet or outlet sum and counts one
        /// sample.
        /// </summary>
        internal void AddSample(CalculatedFanData fan)
        {
            this.cumulatedDataInlet.Hz63 += fan.inAHz63;
            this.cumulatedDataInlet.Hz125 += fan.inAHz125;
            this.cumulatedDataInlet.Hz250 += fan.inAHz250;
            this.cumulatedDataInlet.Hz500 += fan.inAHz500;
            this.cumulatedDataInlet.Hz1000 += fan.inAHz1000;
            this.cumulatedDataInlet.Hz2000 += fan.inAHz2000;
            this.cumulatedDataInlet.Hz4000 += fan.inAHz4000;
            this.cumulatedDataInlet.Hz8000 += fan.inAHz8000;
            this.cumulatedDataInlet.LwA += fan.acousticPowerInletA;

            this.cumulatedDataOutlet.Hz63 += fan.outAHz63;
            this.cumulatedDataOutlet.Hz125 += fan.outAHz125;
            this.cumulatedDataOutlet.Hz250 += fan.outAHz250;
            this.cumulatedDataOutlet.Hz500 += fan.outAHz500;
            this.cumulatedDataOutlet.Hz1000 += fan.outAHz1000;
            this.cumulatedDataOutlet.Hz2000 += fan.outAHz2000;
            this.cumulatedDataOutlet.Hz4000 += fan.outAHz4000;
            this.cumulatedDataOutlet.Hz8000 += fan.outAHz8000;
            this.cumulatedDataOutlet.LwA += fan.acousticPowerOutletA;
            this.samplesCount++;
        }

        /// <summary>
        /// Overwrites the given fan's noise fields with the plain arithmetic mean of the summed
        /// values, e.g. samples of 60 and 70 give 65; with no samples every field becomes NaN,
        /// since 0.0 / 0 is NaN for doubles.
        /// </summary>
        internal void CalculateAverage(CalculatedFanData fan)
        {
            fan.inAHz63 = this.cumulatedDataInlet.Hz63 / this.samplesCount;
            fan.inAHz125 = this.cumulatedDataInlet.Hz125 / this.samplesCount;
            fan.inAHz250 = this.cumulatedDataInlet.Hz250 / this.samplesCount;
            fan.inAHz500 = this.cumulatedDataInlet.Hz500 / this.samplesCount;
            fan.inAHz1000 = this.cumulatedDataInlet.Hz1000 / this.samplesCount;
            fan.inAHz2000 = this.cumulatedDataInlet.Hz2000 / this.samplesCount;
            fan.inAHz4000 = this.cumulatedDataInlet.Hz4000 / this.samplesCount;
            fan.inAHz8000 = this.cumulatedDataInlet.Hz8000 / this.samplesCount;
            fan.acousticPowerInletA = this.cumulatedDataInlet.LwA / this.samplesCount;

            fan.outAHz63 = this.cumulatedDataOutlet.Hz63 / this.samplesCount;
            fan.outAHz125 = this.cumulatedDataOutlet.Hz125 / this.samplesCount;
            fan.outAHz250 = this.cumulatedDataOutlet.Hz250 / this.samplesCount;
            fan.outAHz500 = this.cumulatedDataOutlet.Hz500 / this.samplesCount;
            fan.outAHz1000 = this.cumulatedDataOutlet.Hz1000 / this.samplesCount;
            fan.outAHz2000 = this.cumulatedDataOutlet.Hz2000 / this.samplesCount;
            fan.outAHz4000 = this.cumulatedDataOutlet.Hz4000 / this.samplesCount;
            fan.outAHz8000 = this.cumulatedDataOutlet.Hz8000 / this.samplesCount;
            fan.acousticPowerOutletA = this.cumulatedDataOutlet.LwA / this.samplesCount;
        }
    }

    /// <summary>
    /// One noise record read from the embedded noise lists, with size, rpm and flow context;
    /// FanNoiseAveragesData reuses it as an accumulator in which only the band and LwA fields
    /// matter.
    /// </summary>
    public class FanNoiseData
    {
        public double size;
        public double baseSize;
        public double rpm;
        public double baseRpm;
        public StreamSide side;
        public double Qv;
        public double LwA = 0;
        public double Hz63 = 0;
        public double Hz125 = 0;
        public double Hz250 = 0;
        public double Hz500 = 0;
        public double Hz1000 = 0;
        public double Hz2000 = 0;
        public double Hz4000 = 0;
        public double Hz8000 = 0;
    }

    /// <summary>
    /// Graph layout settings read from one JSON resource per unit system; the JsonIgnore fields
    /// hold run-time drawing state.
    /// </summary>
    public class GraphControl
    {
        /// <summary>
        /// Nullable so a missing flag counts as off: LoadGraphControl recalculates only when it is
        /// exactly true, and only for Imperial units.
        /// </summary>
        public bool? recalculate;

        public int dpi;
        public Dictionary<GraphType, double> aspectRatios;
        public string fontFace;
        public double axisFontScalingFactor;
        public double baseFontSizeFactor;
        public int xMargin;
        public int yMargin;

        /// <summary>
        /// Axis data per model and graph type; GenerateGraphControl picks the first entry matching
        /// both.
        /// </summary>
        public GraphFixedData[] grapData;

        public Color backgroundColor1;
        public Color backgroundColor2;
        public Color backgroundColor;
        public bool showFanModel;
        public bool showTolerancesBox;

        public Color axisColor;
        public float axisWidth;
        public float axisArrowSize;

        public Color gridColor;
        public float gridWidth;

        /// <summary>
        /// Keyed by CurveType, so the JSON keys must parse as CurveType values.
        /// </summary>
        public Dictionary<CurveType, Color> curveColor;
        public Dictionary<CurveType, float> curveWidth;
        public Dictionary<CurveType, CurveBrushType> curveBrushType;
        public Dictionary<CurveType, float> PointWidth;

        public Dictionary<GraphType, string> xAxisLabel;
        public Dictionary<GraphType, string> yAxisLabel;
        public Dictionary<GraphType, string> graphName;

        public double[] scalingSteps;

        public double linesMin;
        public double linesMax;

        /// <summary>
        /// Pixel size set by PrepareGraphControl: width equals the dpi argument and height is that
        /// times the aspect ratio.
        /// </summary>
        [JsonIgnore]
        public int drawingSizeY;
        [JsonIgnore]
        public int drawingSizeX;
        [JsonIgnore]
        public bool showWorkingPoint;
        
        /// <summary>
        /// Overwritten by LoadGraphControl with the units that chose the resource, whatever the
        /// JSON holds.
        /// </summary>
        public CalculationUnits calculationUnits { get; set; }

        [JsonIgnore]
        public double xMax;
        [JsonIgnore]
        public double yMax;
        [JsonIgnore]
        public double xMin;
        [JsonIgnore]
        public double yMin;

        [JsonIgnore]
        public int dwawingAreaX;
        [JsonIgnore]
        public int dwawingAreaY;
        [JsonIgnore]
        public double xM;      // Graph coordinate transformer
        [JsonIgnore]
        public double yM;      // Graph coordinate transformer
        [JsonIgnore]
        public double yGridStep;   // Grid per Y in graph units
        [JsonIgnore]
        public double xGridStep;   // Grid per X in graph units

        [JsonIgnore]
        public GraphType graphType;
        [JsonIgnore]
        public double baseFontSize;
        [JsonIgnore]
        public float xLegendSpace;
        [JsonIgnore]
        public float yLegendSpace;
        [JsonIgnore]
        public float yHeaderSpace;
        /// <summary>
        /// The GraphFixedData entry matched by GenerateGraphControl; stays null when no entry
        /// matches the model and graph type.
        /// </summary>
        [JsonIgnore]
        public GraphFixedData staticGraphData = null;

    }

 

    /// <summary>
    /// Axis maxima, grid steps and rpm list for one model and graph type; for Imperial data with
    /// recalculate set, LoadGraphControl converts and regrids these in place.
    /// </summary>
    public class GraphFixedData
    {
        public string fanModel;
        public GraphType graphType;
        public double xMax;
        public double yMax;
        public double xStep;
        public double yStep;
        public double[] graphRpm;
    }

    /// <summary>
    /// Motor record keyed by motorCode; voltage and frequency are kept as strings.
    /// </summary>
    public class MotorData
    {
        public string motorCode;
        public double motorPower;
        public double maxCurrent;
        public string voltage;
        public string frequency;
    }

    public class OverloadDataSolution
    {
        public bool ovarloaded { get; set; }
        public double requestedAirFlowPerSecond { get; set; }
        public double requestedStaticPressure { get; set; }
        public double scaledToMaxRpmAirFlow { get; set; }
        public double scaledToMaxRpmPressure { get; set; }
        public double pressOverscale { get; set; }
        public double airflowOverscale { get; set; }
        public double overloadFactor { get; set; }
        public double requiredRpm { get; set; }
        public double maxFanRpm { get; set; }
    }

    /// <summary>
    /// Price entry keyed by index; the embedded list fills priceUsd from priceEur when it is 0, and
    /// GetPrice returns fresh copies whose isOk tells whether the index was found.
    /// </summary>
    public class PriceListItem
    {
        public string index
        {
            get;
            set;
        }
        public decimal priceEur
        {
            get;
            set;
        }

        public decimal priceUsd
        {
            get;
            set;
        }
        public bool isOk
        {
            get;
            set;
        }

        public int noteId
        {
            get;
            set;
        }
        public string noteText
        {
            get;
            set;
        }
    }
}
