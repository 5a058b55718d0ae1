namespace ZentaTia.Logic
{
    using Newtonsoft.Json;
    using ZentaTia.Enums;
    using ZentaTia.Interface;

    /// <summary>
    /// Converts between the metric units the calculation works in (m3/h, Pa, W or kW, degrees C, m,
    /// mm, kg, m/s) and imperial units (cfm, inH2O, hp, degrees F, ft, in, lb, ft/min).
    /// </summary>
    public static class ImperialUnitsConverter
    {
        private const double M3hPerCfm = 1.6990108;
        private const double PaPerInH2O = 249.08891;
        private const double WattPerHorsePower = 745.69987;
        private const double MeterPerFoot = 0.3048;
        private const double MmPerInch = 25.4;
        private const double KgPerPound = 0.45359237;

        public static double M3hToScfm(double value)
        {
            return value / M3hPerCfm;
        }

        public static double PaToInH20(double value)
        {
            return value / PaPerInH2O;
        }

        public static double WattToHorsePower(double value)
        {
            return value / WattPerHorsePower;
        }

        /// <summary>
        /// Turns an imperial request (cfm, inH2O, degrees F, ft) into metric in place.
        /// </summary>
        public static void ConvertInput(FanInputData input)
        {
            input.airVolume = input.airVolume * M3hPerCfm;
            input.toleranceAirFlow = input.toleranceAirFlow * M3hPerCfm;
            input.pressure = input.pressure * PaPerInH2O;
            input.temperature = (input.temperature - 32.0) * 5.0 / 9.0;
            input.altitude = input.altitude * MeterPerFoot;
        }

        /// <summary>
        /// Turns a metric result into imperial in place; density and altitude pressure stay metric.
        /// </summary>
        public static void ConvertOutput(FanOutputData output)
        {
            output.airVolume = M3hToScfm(output.airVolume);
            output.pressure = PaToInH20(output.pressure);
            output.actualPressure = PaToInH20(output.actualPressure);
            output.temperature = output.temperature * 9.0 / 5.0 + 32.0;
            output.altitude = output.altitude / MeterPerFoot;
            foreach (CalculatedFanData fan in output.calculatedFanData)
            {
                Convert(fan, true);
            }
        }

        /// <summary>
        /// Returns a metric copy of an imperial result, for drawing; the given object is unchanged.
        /// </summary>
        public static CalculatedFanData ConvertCalculatedFanData(CalculatedFanData data)
        {
            CalculatedFanData metric = JsonConvert.DeserializeObject<CalculatedFanData>(JsonConvert.SerializeObject(data));
            Convert(metric, false);
            metric.calculationUnits = CalculationUnits.Metric;
            return metric;
        }

        private static void Convert(CalculatedFanData fan, bool toImperial)
        {
            double flow = toImperial ? 1 / M3hPerCfm : M3hPerCfm;
            double press = toImperial ? 1 / PaPerInH2O : PaPerInH2O;
            double power = toImperial ? 1000 / WattPerHorsePower : WattPerHorsePower / 1000;
            double length = toImperial ? 1 / MmPerInch : MmPerInch;
            double mass = toImperial ? 1 / KgPerPound : KgPerPound;
            double speed = toImperial ? 60 / MeterPerFoot : MeterPerFoot / 60;
            double area = toImperial ? 1 / (MeterPerFoot * MeterPerFoot) : MeterPerFoot * MeterPerFoot;

            fan.airFlow *= flow;
            fan.staticAirPress *= press;
            fan.actualPressure *= press;
            fan.dynamicAirPress *= press;
            fan.totalAirPress *= press;
            fan.fanSetPower *= power;
            fan.shaftPower *= power;
            fan.maxInputPowerChart *= power;
            fan.motorPower *= power;
            fan.maxPower *= power;
            fan.fanArrayPower *= power;
            fan.outletVelocity *= speed;
            fan.outletArea *= area;
            fan.width *= length;
            fan.height *= length;
            fan.depth *= length;
            fan.diameter *= length;
            fan.fanArrayWidth *= length;
            fan.fanArrayHeight *= length;
            fan.weight *= mass;
            fan.massFlow *= mass;
            fan.fanArrayWeight *= mass;
            fan.operatingTempMin = toImperial ? fan.operatingTempMin * 9.0 / 5.0 + 32.0 : (fan.operatingTempMin - 32.0) * 5.0 / 9.0;
            fan.operatingTempMax = toImperial ? fan.operatingTempMax * 9.0 / 5.0 + 32.0 : (fan.operatingTempMax - 32.0) * 5.0 / 9.0;
        }
    }
}
