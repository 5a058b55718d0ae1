// Stand-in for the coil library CalcCoil (not to be had): a direct expansion coil rated as evaporator or
// condenser. The refrigerant side is taken at its saturation temperature (phase change, ε = 1 − e^−NTU);
// an evaporator colder than the dew point dehumidifies the air towards the saturated surface state.
using System;
using System.Linq;
using CalcCoil.States;

namespace CalcCoil.Coils.Freon
{
    public partial class FreonResults
    {
        /// <summary>m/s</summary>
        public double AirVelocity;
        /// <summary>Pa</summary>
        public double CalculatedAirWetPressureDrop;
        public string CoilNomenclature;
        public string DistributorCode;
    }

    public partial class UsageDataFreon
    {
        public RefrigerantType RefrigerantType;
        public RefrigerantStepsConfiguration StepsConfiguration;
        /// <summary>°C</summary>
        public double CondensationTemperature;
        public double EvaporationTemperature;
        public double HotGasTemperature;
        /// <summary>K</summary>
        public double Subcooling;
        public double Superheating;
        /// <summary>W</summary>
        public double CoilCapacity;
    }

    public partial class FreonCoil : GenericCoil
    {
        public FreonResults FreonResults = new FreonResults();
        public UsageDataFreon UsageDataFreon = new UsageDataFreon();

        private readonly GeometryType geometryType;
        private readonly int rows;
        private readonly int finnedLength;
        private readonly int finnedHeight;
        private readonly double rowDepth;
        private readonly double finPitch;
        private readonly int[] circuits;
        private readonly InspectionSide inspectionSide;
        private readonly int[] distributorDiameters;
        private readonly int[] feederDiameters;

        /// <param name="finnedLength">mm</param>
        /// <param name="finnedHeight">mm</param>
        /// <param name="depth">mm, all rows; 0 takes the row pitch of the geometry</param>
        /// <param name="finPitch">mm</param>
        /// <param name="circuits">circuits per refrigerant step</param>
        /// <param name="distributorDiameters">mm, 0 for an unused slot</param>
        /// <param name="feederDiameters">0 = 3/16", 1 = 1/4", 2 = other</param>
        public FreonCoil(GeometryType geometryType, int rows, int finnedLength, int finnedHeight, int depth, double finPitch,
            int[] circuits, InspectionSide inspectionSide, int[] distributorDiameters, int[] feederDiameters)
        {
            this.geometryType = geometryType;
            this.rows = rows;
            this.finnedLength = finnedLength;
            this.finnedHeight = finnedHeight;
            rowDepth = depth > 0 ? (double)depth / rows : new[] { 22.0, 28.0, 35.0 }[(int)geometryType];
            this.finPitch = finPitch;
            this.circuits = circuits;
            this.inspectionSide = inspectionSide;
            this.distributorDiameters = distributorDiameters ?? new int[0];
            this.feederDiameters = feederDiameters ?? new int[0];
        }

        /// <summary>Rates the coil as evaporator at UsageDataFreon.EvaporationTemperature.</summary>
        public void CalculateEvaporator()
        {
            Calculate(UsageDataFreon.EvaporationTemperature, true);
        }

        /// <summary>Rates the coil as condenser at UsageDataFreon.CondensationTemperature.</summary>
        public void CalculateCondenser()
        {
            Calculate(UsageDataFreon.CondensationTemperature, false);
        }

        private void Calculate(double tRefrigerant, bool evaporator)
        {
            double p = InputData.AtmPressure;
            double tIn = InputData.AirParametersIn.Temperature.Value;
            double xIn = AirPhysics.HumidityRatio(tIn, InputData.AirParametersIn.RelHumidity ?? 0, p);
            double mAir = AirPhysics.DryAirMassFlow(UsageData.AirVolFlowrate, tIn, xIn, p);
            double cp = AirPhysics.SpecificHeat(xIn);
            double v = AirPhysics.FaceVelocity(UsageData.AirVolFlowrate, finnedLength, finnedHeight);
            double ua = AirPhysics.CoilUA(v, rows, finnedLength, finnedHeight, rowDepth, finPitch);
            double eff = AirPhysics.Effectiveness(ua / (mAir * cp), 0);

            double tOut = tIn + eff * (tRefrigerant - tIn);
            double xOut = xIn;
            double capacity = eff * mAir * cp * (tRefrigerant - tIn);
            bool wet = false;
            if (evaporator)
            {
                capacity = -capacity;
                // With the fin surface at the evaporating temperature, the enthalpy difference to the
                // saturated surface drives heat and moisture together when that gives more than the
                // sensible part alone.
                double xSurface = AirPhysics.SaturationHumidityRatio(tRefrigerant, p);
                double wetCapacity = eff * mAir * 1000 * (AirPhysics.Enthalpy(tIn, xIn) - AirPhysics.Enthalpy(tRefrigerant, xSurface));
                if (xSurface < xIn && wetCapacity > capacity)
                {
                    wet = true;
                    capacity = wetCapacity;
                    xOut = xIn - eff * (xIn - xSurface);
                }
            }

            InputData.AirParametersOut.Temperature = tOut;
            InputData.AirParametersOut.RelHumidity = AirPhysics.RelativeHumidity(tOut, xOut, p);
            UsageData.CoilCapacity = capacity;
            UsageData.CondensateFlowRate = mAir * (xIn - xOut) * 3600;
            UsageDataFreon.CoilCapacity = capacity;
            FreonResults.AirVelocity = v;
            FreonResults.CalculatedAirWetPressureDrop = AirPhysics.CoilPressureDrop(v, rows, finPitch, wet);
            FreonResults.CoilNomenclature = string.Format("{0}-{1}R-{2}x{3}-{4}-{5}C-{6}", geometryType, rows, finnedLength, finnedHeight,
                finPitch, string.Join("+", circuits), inspectionSide);
            FreonResults.DistributorCode = string.Join(" ", distributorDiameters.Select((d, i) => d == 0 ? null
                : "D" + d + "-" + circuits[Math.Min(i, circuits.Length - 1)] + "x" + new[] { "3/16", "1/4", "5/16" }[feederDiameters[i]])
                .Where(s => s != null));
        }
    }
}
