/*
 * Holds the full result for one fan as public fields that the calculation classes fill and rewrite
 * in place. FanFormula derives the unweighted bands from the A-weighted ones, and FanArrayFormula
 * scales single-fan values by xSize and ySize into the fanArray fields. ImperialUnitsConverter
 * rescales flows, pressures, powers, lengths, masses and temperatures in place. It also makes a
 * metric copy by serializing every public field to JSON and reading it back.
 */
namespace ZentaTia.Interface
{
    using System.Collections.Generic;
    using ZentaTia.DataModel;
    using ZentaTia.Enums;

    /// <summary>
    /// Result for one fan of a selection: the duty point, the calculated values and the status.
    /// Units are metric (m3/h, Pa, kW, mm, kg) unless the selection asked for imperial output.
    /// xSize and ySize give the number of fans (1 x 1 for a single fan).
    /// </summary>
    public class CalculatedFanData
    {
        public int errors;
        public int warnings;
        public string statusCode;
        public string statusCodeLong;
        public string dllVersion;
        public long calculationTime;

        public string fanCode;
        public string productCode;
        /// <summary>
        /// ConvertCalculatedFanData sets this back to Metric on its converted copy.
        /// </summary>
        public CalculationType calculationType = CalculationType.fan;
        public CalculationUnits calculationUnits = CalculationUnits.Metric;
        /// <summary>
        /// Starts as an empty list, so a new object never holds null here.
        /// </summary>
        public List<string> certificates = new List<string>();
        public PriceListItem priceSrp;

        // Duty point
        public double airFlow;
        public double staticAirPress;
        public double actualPressure;
        public double dynamicAirPress;
        public double totalAirPress;
        public double densityRatio;
        /// <summary>
        /// Stored in m/s. The imperial conversion multiplies it by 60 / 0.3048, so 5 m/s becomes
        /// about 984 ft/min.
        /// </summary>
        public double outletVelocity;
        public double outletArea;
        public double massFlow;
        public bool isStandardAirFlow;

        // Speed and overload
        public int rpmWorking;
        public double rpmMax;
        public int speedRatio;
        public bool belowWorkingArea;
        public bool overloadEnabled;
        public double overloadFactor;
        public bool isOverloaded;
        public OverloadDataSolution overloadSolution;

        // Power and efficiency
        public double fanSetPower;
        public double shaftPower;
        public double maxInputPowerChart;
        public double efficiency;
        public double staticEfficiency;
        public double totalEfficiency;
        public double overallEfficiecny;
        public double maxEfficiency;
        public double effGradN;
        public double kFactor;
        public string feg;
        public double sfp;
        public double fei;
        /// <summary>
        /// This compares efficiency against 6.2 ln(P) + 42 for P up to 30 kW. For example, a
        /// fanSetPower of 2 kW gives a target of about 46.3 %.
        /// </summary>
        public bool Erp2018;

        // Motor
        public double motorPower;
        public double maxPower;
        public double maxCurrent;
        public string voltage;
        public string frequency;
        public double motorCurrentConsumption;
        public double motorCurrentConsumptionModbus;

        // Dimensions and material
        public double width;
        public double height;
        public double depth;
        public double diameter;
        public double weight;
        public double operatingTempMin;
        public double operatingTempMax;
        public bool isPlastic;
        public bool isAluminum;

        // Noise: A-weighted bands, unweighted bands and sound power levels, dB
        public double inAHz63, inAHz125, inAHz250, inAHz500, inAHz1000, inAHz2000, inAHz4000, inAHz8000;
        public double outAHz63, outAHz125, outAHz250, outAHz500, outAHz1000, outAHz2000, outAHz4000, outAHz8000;
        /// <summary>
        /// Each band is the A-weighted level minus that band's weighting; for example, an inAHz63
        /// of 50 dB gives an inHz63 of 76.2 dB.
        /// </summary>
        public double inHz63, inHz125, inHz250, inHz500, inHz1000, inHz2000, inHz4000, inHz8000;
        public double outHz63, outHz125, outHz250, outHz500, outHz1000, outHz2000, outHz4000, outHz8000;
        public double acousticPowerInletA;
        public double acousticPowerOutletA;
        public double acousticPowerInlet;
        public double acousticPowerOutlet;

        // Multi-fan set (xSize x ySize fans)
        public int xSize = 1;
        public int ySize = 1;
        public double fanArrayPower;
        public double fanArrayEfficiency;
        public double fanArrayWidth;
        public double fanArrayHeight;
        public double fanArrayWeight;
        public double motorCurrentConsumptionFanArray;
        public double controllerPowerFanArray;
        public bool Erp2018FanArray;
        public double SfpFanArray;
        public double acousticPowerInletFanArray;
        /// <summary>
        /// CalculateFanArrayNoise writes A-weighted levels here.
        /// FanArrayFormula.CalculateNoiseWithoutFilter then subtracts the weighting in place, so
        /// each call to it removes the weighting again.
        /// </summary>
        public double fanArrayinHz63, fanArrayinHz125, fanArrayinHz250, fanArrayinHz500, fanArrayinHz1000, fanArrayinHz2000, fanArrayinHz4000, fanArrayinHz8000;
        public double fanArrayoutHz63, fanArrayoutHz125, fanArrayoutHz250, fanArrayoutHz500, fanArrayoutHz1000, fanArrayoutHz2000, fanArrayoutHz4000, fanArrayoutHz8000;
    }
}
