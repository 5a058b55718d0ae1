namespace ZentaTia.Logic
{
    using System;
    using System.Linq;
    using MathNet.Numerics;
    using MathNet.Numerics.LinearRegression;
    using ZentaTia.DataModel;
    using ZentaTia.Enums;
    using ZentaTia.Interface;
    using ZentaTia.Models;

    /// <summary>
    /// Fan physics of one model from its data. Airflow is given in m3/h, pressure in Pa, power is
    /// returned in kW; the curve polynomials of the data take airflow in m3/s. Above rpmMin the
    /// curves scale from the max-rpm curve by the fan laws (exponents in the data), below it from
    /// the min-rpm curve with the data's own exponents.
    /// </summary>
    public class FanFormula
    {
        public static DirectRegressionMethod regressionMethod = DirectRegressionMethod.QR;

        // A-weighting of the octave bands 63 Hz .. 8 kHz, dB.
        internal static readonly double[] aWeighting = { -26.2, -16.1, -8.6, -3.2, 0, 1.2, 1.0, -1.1 };

        private const int maxIterations = 100;
        private const double pressureTolerance = 0.01;

        public FanData fanData;
        public ErrorCode errorCode = ErrorCode.OK;

        public FanFormula(string model)
        {
            this.fanData = FanDataFactory.getInstance.GetFanData(model);
        }

        /// <summary>
        /// Scales curve points (airflow in m3/s, pressure) from rpmBase to rpm: airflow by the
        /// speed ratio to the power factors[0], pressure to the power factors[1]. airFlowMax (m3/h)
        /// is the curve's largest airflow; it scales by the same law, so it needs no handling here.
        /// </summary>
        public static void ScaleStaticRpmPoints(double[] outX, double[] outY, double[] inX, double[] inY, double rpm, double rpmBase, double[] factors, double airFlowMax)
        {
            double ratio = rpm / rpmBase;
            for (int i = 0; i < inX.Length; i++)
            {
                outX[i] = inX[i] * Math.Pow(ratio, factors[0]);
                outY[i] = inY[i] * Math.Pow(ratio, factors[1]);
            }
        }

        /// <summary>
        /// As above with airflow proportional to speed and pressure to the power exponent.
        /// </summary>
        public static void ScaleStaticRpmPoints(double[] outX, double[] outY, double[] inX, double[] inY, double rpm, double rpmBase, double exponent, double airFlowMax)
        {
            ScaleStaticRpmPoints(outX, outY, inX, inY, rpm, rpmBase, new[] { 1.0, exponent }, airFlowMax);
        }

        /// <summary>
        /// Searches the speed at which the fan delivers airFlow (m3/h) against pressure. Sets
        /// errorCode; a point above the max-rpm curve is accepted at max rpm when overload is
        /// given and its solution lies within the overload tolerance.
        /// </summary>
        public double CalculateRpm(double airFlow, double pressure, OverloadDataSolution overload, bool workingAreaOnly)
        {
            this.errorCode = ErrorCode.OK;
            double q = airFlow / 3600.0;
            if (airFlow <= 0)
            {
                this.errorCode = ErrorCode.AirFlowTooLow;
                return 0;
            }

            if (pressure <= 0)
            {
                this.errorCode = ErrorCode.PressureDropTooLow;
                return 0;
            }

            double high = this.fanData.rpmMax;
            if (this.StaticPressure(q, high) < pressure)
            {
                if (overload != null)
                {
                    if (!this.SolveOverload(q, pressure, overload))
                    {
                        this.errorCode = ErrorCode.OverloadCalculationUnsuccessfull;
                    }
                }
                else
                {
                    this.errorCode = q > this.fanData.airFlowPerSecondMax ? ErrorCode.AirFlowHigherThanMaxCalculated : ErrorCode.PressureHigherThanMaxCalculated;
                }

                return high;
            }

            double low = (workingAreaOnly || this.fanData.rpmMinTechnical == 0) ? this.fanData.rpmMin : this.fanData.rpmMinTechnical;
            if (this.StaticPressure(q, low) > pressure)
            {
                this.errorCode = ErrorCode.PressureLowerThanMinCalculated;
                return low;
            }

            for (int i = 0; i < maxIterations; i++)
            {
                double rpm = (low + high) / 2;
                double diff = this.StaticPressure(q, rpm) - pressure;
                if (Math.Abs(diff) < pressureTolerance)
                {
                    return rpm;
                }

                if (diff > 0)
                {
                    high = rpm;
                }
                else
                {
                    low = rpm;
                }
            }

            // Only a point beyond the ends of the curves (where no curve passes) gets here.
            this.errorCode = ErrorCode.RpmNoSolution;
            return high;
        }

        /// <summary>
        /// Static pressure at airflow q (m3/s) and rpm; minus infinity beyond the curve's end.
        /// </summary>
        private double StaticPressure(double q, double rpm)
        {
            double ratio = rpm / this.fanData.rpmMax;
            double[] factors = this.fanData.staticPressureMaxRpmFactors;
            double flowExponent = this.fanData.staticPressureRpmScalingFactors[0];
            double pressureExponent = this.fanData.staticPressureRpmScalingFactors[1];
            double flowMax = this.fanData.airFlowPerSecondMax;
            if (rpm < this.fanData.rpmMin)
            {
                ratio = rpm / this.fanData.rpmMin;
                factors = this.fanData.staticPressureMinRpmFactors;
                flowExponent = 1;
                pressureExponent = this.fanData.staticPresureExponentMinRpm;
                flowMax = this.fanData.airFlowMaxBelowWorkingArea / 3600.0;
            }

            double x = q / Math.Pow(ratio, flowExponent);
            if (x > flowMax)
            {
                return double.NegativeInfinity;
            }

            return Math.Pow(ratio, pressureExponent) * Polynomial.Evaluate(x, factors);
        }

        /// <summary>
        /// Follows the fan-law parabola through the requested point (q m3/s, pressure) down to the
        /// max-rpm curve. The fan is overloaded (runs at max rpm) when that point lies within the
        /// tolerance box of (overloadFactor - 1) around the requested point.
        /// </summary>
        private bool SolveOverload(double q, double pressure, OverloadDataSolution overload)
        {
            double[] factors = this.fanData.staticPressureMaxRpmFactors;
            double k = pressure / (q * q);
            double low = 0;
            double high = this.fanData.airFlowPerSecondMax;
            overload.requestedAirFlowPerSecond = q;
            overload.requestedStaticPressure = pressure;
            overload.maxFanRpm = this.fanData.rpmMax;
            if (Polynomial.Evaluate(high, factors) > k * high * high)
            {
                return false;
            }

            for (int i = 0; i < maxIterations; i++)
            {
                double mid = (low + high) / 2;
                if (Polynomial.Evaluate(mid, factors) > k * mid * mid)
                {
                    low = mid;
                }
                else
                {
                    high = mid;
                }
            }

            double x = (low + high) / 2;
            double p = Polynomial.Evaluate(x, factors);
            overload.scaledToMaxRpmAirFlow = x;
            overload.scaledToMaxRpmPressure = p;
            overload.airflowOverscale = q / x;
            overload.pressOverscale = pressure / p;
            overload.requiredRpm = this.fanData.rpmMax * q / x;
            overload.ovarloaded = x >= q * (2 - overload.overloadFactor) && p >= pressure * (2 - overload.overloadFactor);
            return overload.ovarloaded;
        }

        /// <summary>
        /// Input power in kW at airFlow (m3/h) and rpm, for air of densityRatio.
        /// </summary>
        public double CalculatePower(double airFlow, double rpm, double densityRatio, bool belowWorkingArea = false)
        {
            if (belowWorkingArea)
            {
                double ratioMin = rpm / this.fanData.rpmMin;
                return Math.Pow(ratioMin, this.fanData.powerRpmExponentMinRpm) * this.CalculatePower(airFlow / ratioMin, this.fanData.rpmMin, densityRatio);
            }

            double ratio = rpm / this.fanData.rpmMax;
            double[] scaling = this.fanData.powerRpmConstScalingFactors;
            double q = airFlow / 3600.0 / Math.Pow(ratio, scaling[0]);
            return Math.Pow(ratio, scaling[1]) * Polynomial.Evaluate(q, this.fanData.powerRpmConstFactors) * densityRatio;
        }

        /// <summary>
        /// Largest airflow (m3/h) of the curve at rpm.
        /// </summary>
        public double MaxAirflow(double rpm)
        {
            if (rpm < this.fanData.rpmMin)
            {
                return this.fanData.airFlowMaxBelowWorkingArea * rpm / this.fanData.rpmMin;
            }

            return this.fanData.airFlowMax * Math.Pow(rpm / this.fanData.rpmMax, this.fanData.staticPressureRpmScalingFactors[0]);
        }

        /// <summary>
        /// Highest input power (kW) along the max-rpm curve in standard air.
        /// </summary>
        public double CalculateMaxInputPower()
        {
            return Enumerable.Range(0, 101).Max(i => this.CalculatePower(this.fanData.airFlowMax * i / 100.0, this.fanData.rpmMax, 1));
        }

        /// <summary>
        /// Dynamic pressure (Pa) of the outlet velocity from airFlow (m3/h), area (m2) and density.
        /// </summary>
        public double CalculateDynamicPressure(double airFlow, double pressure, double area, double density)
        {
            double velocity = airFlow / 3600.0 / area;
            return density * velocity * velocity / 2;
        }

        /// <summary>
        /// Efficiency in percent of air power (airFlow m3/h times pressure Pa) over power in kW.
        /// </summary>
        public double CalculateEfficiency(double airFlow, double pressure, double power)
        {
            return airFlow / 3600.0 * pressure / (power * 1000) * 100;
        }

        /// <summary>
        /// Specific fan power, kW per m3/s.
        /// </summary>
        public double CalculateSFP(CalculatedFanData data, double airFlow)
        {
            return data.fanSetPower / (airFlow / 3600.0);
        }

        /// <summary>
        /// True when the static efficiency meets the 2018 minimum fan efficiency for ventilation
        /// units, 6.2 ln(P) + 42 % up to 30 kW input and 63.1 % above.
        /// </summary>
        public bool Erp2018Ready(CalculatedFanData data)
        {
            return data.efficiency >= Erp2018Target(data.fanSetPower);
        }

        internal static double Erp2018Target(double power)
        {
            return power <= 30 ? 6.2 * Math.Log(power) + 42.0 : 63.1;
        }

        /// <summary>
        /// Efficiency grade N of a centrifugal fan without housing: best efficiency less the
        /// target curve at the fan's highest input power.
        /// </summary>
        public double CalculateEffGradN(CalculatedFanData data)
        {
            double power = data.maxInputPowerChart;
            double target = power <= 10 ? 4.56 * Math.Log(power) - 10.5 : 1.1 * Math.Log(power) - 2.6;
            return data.maxEfficiency - target;
        }

        /// <summary>
        /// Motor input current (A) at an input power in W.
        /// </summary>
        public double CalculateInputCurrent(double power)
        {
            return Polynomial.Evaluate(power, this.fanData.InputCurrentfactors);
        }

        public double CalculateInputCurrentModbus(double power)
        {
            return Polynomial.Evaluate(power, this.fanData.InputCurrentModbusfactors);
        }

        /// <summary>
        /// Overall efficiency in percent: static air power at the duty point over the power drawn.
        /// </summary>
        public double CalculateOverallEfficiency(CalculatedFanData data)
        {
            return this.CalculateEfficiency(data.airFlow, data.actualPressure, data.fanSetPower);
        }

        /// <summary>
        /// Fan energy index: power of a reference fan (static pressure based) for the same duty
        /// over the fan's input power (kW), airFlow in m3/h and pressure in Pa.
        /// </summary>
        public double CalculateFei(double airFlow, double power, double pressure)
        {
            double airPowerRef = (airFlow / 3600.0 + 0.118) * (pressure + 100) / (1000 * 0.60);
            double shaftPowerRef = airPowerRef / 0.96;
            double l = Math.Log10(shaftPowerRef);
            double motorEfficiencyRef = -0.003812 * Math.Pow(l, 4) + 0.025834 * Math.Pow(l, 3) - 0.072577 * l * l + 0.125559 * l + 0.85;
            return shaftPowerRef / motorEfficiencyRef / power;
        }

        /// <summary>
        /// Unweighted octave band levels from the A-weighted ones, inlet and outlet.
        /// </summary>
        public void CalculateNoiseWithoutFilter(CalculatedFanData data)
        {
            data.inHz63 = data.inAHz63 - aWeighting[0];
            data.inHz125 = data.inAHz125 - aWeighting[1];
            data.inHz250 = data.inAHz250 - aWeighting[2];
            data.inHz500 = data.inAHz500 - aWeighting[3];
            data.inHz1000 = data.inAHz1000 - aWeighting[4];
            data.inHz2000 = data.inAHz2000 - aWeighting[5];
            data.inHz4000 = data.inAHz4000 - aWeighting[6];
            data.inHz8000 = data.inAHz8000 - aWeighting[7];
            data.outHz63 = data.outAHz63 - aWeighting[0];
            data.outHz125 = data.outAHz125 - aWeighting[1];
            data.outHz250 = data.outAHz250 - aWeighting[2];
            data.outHz500 = data.outAHz500 - aWeighting[3];
            data.outHz1000 = data.outAHz1000 - aWeighting[4];
            data.outHz2000 = data.outAHz2000 - aWeighting[5];
            data.outHz4000 = data.outAHz4000 - aWeighting[6];
            data.outHz8000 = data.outAHz8000 - aWeighting[7];
        }

        /// <summary>
        /// Total sound power level (dB) of the band levels.
        /// </summary>
        public double CalculateAcousticPower(double[] bands)
        {
            return 10 * Math.Log10(bands.Sum(l => Math.Pow(10, l / 10)));
        }
    }
}
