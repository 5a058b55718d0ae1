namespace ZentaTia.Logic
{
    using System;
    using System.Linq;
    using ZentaTia.Interface;

    /// <summary>
    /// Totals of a set of xSize x ySize equal fans, each running at the single fan's duty point.
    /// </summary>
    public class FanArrayFormula
    {
        public double CalculateFanArrayPower(double power, int count)
        {
            return power * count;
        }

        /// <summary>
        /// Sound power level of count equal sources: the single level plus 10 lg(count).
        /// </summary>
        public double CalculateFanArrayLw(double lw, int count)
        {
            return lw + 10 * Math.Log10(count);
        }

        /// <summary>
        /// Efficiency in percent from airflow (m3/h), pressure (Pa) and power (W).
        /// </summary>
        public double CalculateFanArrayEfficiency(double airFlow, double pressure, double power)
        {
            return airFlow / 3600.0 * pressure / power * 100;
        }

        public double GetFanArrayWidth(CalculatedFanData fan)
        {
            return fan.width * fan.xSize;
        }

        public double GetFanArrayHeight(CalculatedFanData fan)
        {
            return fan.height * fan.ySize;
        }

        public double GetFanArrayWeight(CalculatedFanData fan)
        {
            return fan.weight * fan.xSize * fan.ySize;
        }

        /// <summary>
        /// A-weighted band levels of the set, inlet and outlet.
        /// </summary>
        public void CalculateFanArrayNoise(CalculatedFanData fan)
        {
            double add = 10 * Math.Log10(fan.xSize * fan.ySize);
            fan.fanArrayinHz63 = fan.inAHz63 + add;
            fan.fanArrayinHz125 = fan.inAHz125 + add;
            fan.fanArrayinHz250 = fan.inAHz250 + add;
            fan.fanArrayinHz500 = fan.inAHz500 + add;
            fan.fanArrayinHz1000 = fan.inAHz1000 + add;
            fan.fanArrayinHz2000 = fan.inAHz2000 + add;
            fan.fanArrayinHz4000 = fan.inAHz4000 + add;
            fan.fanArrayinHz8000 = fan.inAHz8000 + add;
            fan.fanArrayoutHz63 = fan.outAHz63 + add;
            fan.fanArrayoutHz125 = fan.outAHz125 + add;
            fan.fanArrayoutHz250 = fan.outAHz250 + add;
            fan.fanArrayoutHz500 = fan.outAHz500 + add;
            fan.fanArrayoutHz1000 = fan.outAHz1000 + add;
            fan.fanArrayoutHz2000 = fan.outAHz2000 + add;
            fan.fanArrayoutHz4000 = fan.outAHz4000 + add;
            fan.fanArrayoutHz8000 = fan.outAHz8000 + add;
        }

        /// <summary>
        /// Removes the A-weighting from the set's band levels.
        /// </summary>
        public void CalculateNoiseWithoutFilter(CalculatedFanData fan)
        {
            double[] a = FanFormula.aWeighting;
            fan.fanArrayinHz63 -= a[0];
            fan.fanArrayinHz125 -= a[1];
            fan.fanArrayinHz250 -= a[2];
            fan.fanArrayinHz500 -= a[3];
            fan.fanArrayinHz1000 -= a[4];
            fan.fanArrayinHz2000 -= a[5];
            fan.fanArrayinHz4000 -= a[6];
            fan.fanArrayinHz8000 -= a[7];
            fan.fanArrayoutHz63 -= a[0];
            fan.fanArrayoutHz125 -= a[1];
            fan.fanArrayoutHz250 -= a[2];
            fan.fanArrayoutHz500 -= a[3];
            fan.fanArrayoutHz1000 -= a[4];
            fan.fanArrayoutHz2000 -= a[5];
            fan.fanArrayoutHz4000 -= a[6];
            fan.fanArrayoutHz8000 -= a[7];
        }

        public double CalculateAcousticPower(double[] bands)
        {
            return 10 * Math.Log10(bands.Sum(l => Math.Pow(10, l / 10)));
        }

        public double MotorCurrentConsumption(CalculatedFanData fan)
        {
            return fan.motorCurrentConsumption * fan.xSize * fan.ySize;
        }

        /// <summary>
        /// Rated motor power (kW) the controllers of the set must supply.
        /// </summary>
        public double ControllerPowerFanArray(CalculatedFanData fan)
        {
            return fan.motorPower * fan.xSize * fan.ySize;
        }

        public bool Erp2018Ready(CalculatedFanData fan)
        {
            return fan.fanArrayEfficiency >= FanFormula.Erp2018Target(fan.fanArrayPower);
        }

        /// <summary>
        /// Specific fan power of the set, kW per m3/s; fan.airFlow is the single fan's share.
        /// </summary>
        public double Sfp(CalculatedFanData fan)
        {
            return fan.fanArrayPower / (fan.airFlow * fan.xSize * fan.ySize / 3600.0);
        }
    }
}
