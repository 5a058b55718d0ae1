using System;

namespace ARotor
{
    /// <summary>
    /// Moist air state: temperature °C, relative humidity %, pressure Pa and the volume flowrate in
    /// m³/h at the standard density of 1.2 kg/m³. Humidity ratio (kg/kg dry air), enthalpy (J/kg dry
    /// air), density, actual flowrate and mass flowrate follow from these.
    /// </summary>
    public class AirStateData
    {
        public const double StandardDensity = 1.2;

        public double Temperature { get; set; }
        public double RelHumidity { get; set; }
        public double AtmPressure { get; set; }
        public double VolumeFlowrateStandard { get; set; }

        public double HumRatio => 0.622 * PartialPressure / (AtmPressure - PartialPressure);

        public double Enthalpy => 1006 * Temperature + HumRatio * (2.501e6 + 1860 * Temperature);

        /// <summary>Density of the moist air in kg/m³.</summary>
        public double Density => AtmPressure / (287.055 * (Temperature + 273.15)) * (1 + HumRatio) / (1 + 1.6078 * HumRatio);

        public double MassFlowrateKgH => StandardDensity * VolumeFlowrateStandard;

        public double VolumeFlowrateActual => MassFlowrateKgH / Density;

        /// <summary>Dry air mass flowrate in kg/s.</summary>
        internal double DryMassFlowrate => MassFlowrateKgH / 3600 / (1 + HumRatio);

        private double PartialPressure => RelHumidity / 100 * SaturationPressure(Temperature);

        /// <summary>Magnus formula, over water and (below 0 °C) over ice, in Pa.</summary>
        internal static double SaturationPressure(double t)
        {
            return t >= 0 ? 611.2 * Math.Exp(17.62 * t / (243.12 + t)) : 611.2 * Math.Exp(22.46 * t / (272.62 + t));
        }

        internal static double SaturationHumRatio(double t, double p)
        {
            var ps = SaturationPressure(t);
            return 0.622 * ps / (p - ps);
        }

        /// <summary>A state given by its humidity ratio instead of the relative humidity.</summary>
        internal static AirStateData FromHumRatio(double t, double x, double p, double flowrateStandard)
        {
            return new AirStateData
            {
                Temperature = t,
                RelHumidity = 100 * x * p / ((0.622 + x) * SaturationPressure(t)),
                AtmPressure = p,
                VolumeFlowrateStandard = flowrateStandard
            };
        }
    }
}
