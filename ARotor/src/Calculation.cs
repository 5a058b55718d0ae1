using System;

namespace ARotor
{
    /// <summary>
    /// Rating of a rotary heat exchanger (wheel). The supply side gets the outdoor state and the
    /// flowrate of the second state; the exhaust side the indoor exhaust state. The matrix is a
    /// corrugated foil of triangular channels in laminar flow: heat transfer by epsilon-NTU for a
    /// counterflow regenerator with the rotary correction, moisture by the foil's sorption share or,
    /// for the AL foil, by condensation carried to the other air stream. Constants marked as sample
    /// are placeholder product data, not values of a real wheel.
    /// </summary>
    public class Calculation
    {
        private const double HubRatio = 0.1;            // hub / wheel diameter (sample)
        private const double FaceBlockage = 0.05;       // spokes and seal strips (sample)
        private const double FoilThickness = 0.06e-3;   // m (sample)
        private const double PitchRatio = 2.0;          // wave pitch / wave height (sample)
        private const double NusseltNumber = 2.4;       // laminar, triangular channel
        private const double FrictionReynolds = 13.2;   // Fanning f·Re, triangular channel
        private const double FoilDensity = 2700;        // aluminium, kg/m³
        private const double FoilHeatCapacity = 900;    // aluminium, J/kgK
        private const double NominalSpeed = 10;         // rpm (sample)
        private const double HubMassShare = 0.15;       // hub and spokes per matrix mass (sample)
        private const double SheetMass = 8;             // casing sheet, kg/m² (sample)
        private const double SealLeakage = 0.002;       // m³/s per m seal per √Pa (sample)
        private const double FanEfficiency = 0.6;       // EN 13053 evaluation (sample)

        /// <summary>Drives with their wheel diameter range. Power, protection class and mass are sample values.</summary>
        private static readonly DriveInfo[] Drives =
        {
            new DriveInfo { DriveType = DriveType.SZ, MinDiameter = 0, MaxDiameter = 610, Power = 25, ProtectionClass = "IP44", Mass = 2 },
            new DriveInfo { DriveType = DriveType.SP, MinDiameter = 500, MaxDiameter = 999, Power = 40, ProtectionClass = "IP54", Mass = 3 },
            new DriveInfo { DriveType = DriveType.ST, MinDiameter = 1000, MaxDiameter = 3000, Power = 90, ProtectionClass = "IP54", Mass = 6 },
            new DriveInfo { DriveType = DriveType.VM, MinDiameter = 600, MaxDiameter = 2599, Power = 60, ProtectionClass = "IP54", Mass = 4 },
            new DriveInfo { DriveType = DriveType.MM, MinDiameter = 2600, MaxDiameter = 3000, Power = 180, ProtectionClass = "IP55", Mass = 9 },
            new DriveInfo { DriveType = DriveType.SPT, MinDiameter = 500, MaxDiameter = 999, Power = 40, ProtectionClass = "IP54", Mass = 3.5 }
        };

        public AirStateData SupplyOutdoorData { get; }
        public AirStateData SupplyIndoorData { get; }
        public AirStateData ExhaustIndoorData { get; }
        public AirStateData ExhaustOutdoorData { get; }
        public SideOutputData SupplyOutputData { get; } = new SideOutputData();
        public SideOutputData ExhaustOutputData { get; } = new SideOutputData();
        public RotorOutputData RotorOutputData { get; } = new RotorOutputData();
        public HousingData HousingData { get; }
        public DriveInfo DriveInfo { get; }

        /// <param name="supplyOutdoor">outdoor air entering the supply side (temperature, humidity, pressure)</param>
        /// <param name="supplyFlow">carries the supply flowrate</param>
        /// <param name="exhaustIndoor">room air entering the exhaust side</param>
        /// <param name="diameter">wheel diameter in mm</param>
        /// <param name="wheelDepth">a <see cref="WheelDepth"/> value</param>
        /// <param name="pressureDifference">supply minus exhaust side pressure in Pa, drives the seal leakage</param>
        public Calculation(AirStateData supplyOutdoor, AirStateData supplyFlow, AirStateData exhaustIndoor, int diameter,
            WaveFoil waveFoil, HousingData housing, int wheelDepth, PricePassword pricePassword, double pressureDifference)
        {
            var p = supplyOutdoor.AtmPressure;
            SupplyOutdoorData = new AirStateData
            {
                Temperature = supplyOutdoor.Temperature,
                RelHumidity = supplyOutdoor.RelHumidity,
                AtmPressure = p,
                VolumeFlowrateStandard = supplyFlow.VolumeFlowrateStandard
            };
            ExhaustIndoorData = exhaustIndoor;
            HousingData = housing;

            // Matrix geometry: two triangular channels of wave height h and pitch PitchRatio·h per wave.
            double d = diameter / 1000.0, depth = (WheelDepth)wheelDepth == WheelDepth.Wheel120 ? 0.12 : 0.2;
            double h = waveFoil.WaveHeight / 1000, pitch = PitchRatio * h;
            double flank = Math.Sqrt(pitch * pitch / 4 + h * h);
            double channelArea = (pitch * h - 2 * flank * FoilThickness) / 2;
            double porosity = 2 * channelArea / (pitch * (h + FoilThickness));
            double hydraulicDiameter = 4 * channelArea / (pitch + 2 * flank);
            double faceArea = Math.PI / 4 * d * d * (1 - HubRatio * HubRatio) * (1 - FaceBlockage);
            double sideArea = faceArea / 2;
            double surface = 4 * porosity / hydraulicDiameter * sideArea * depth;
            double matrixMass = FoilDensity * (1 - porosity) * faceArea * depth;

            var si = SupplyOutdoorData;
            var ei = ExhaustIndoorData;
            double ms = si.DryMassFlowrate, me = ei.DryMassFlowrate;
            double cs = ms * (1006 + 1860 * si.HumRatio), ce = me * (1006 + 1860 * ei.HumRatio);
            double cmin = Math.Min(cs, ce), cmax = Math.Max(cs, ce), cr = cmin / cmax;

            // Laminar heat transfer coefficient is the same on both sides; NTU from both resistances.
            double tMean = (si.Temperature + ei.Temperature) / 2;
            double alpha = NusseltNumber * (0.0242 + 7.3e-5 * tMean) / hydraulicDiameter;
            double ntu = alpha * surface / 2 / cmin;
            double effCounterflow = Math.Abs(1 - cr) < 1e-9 ? ntu / (1 + ntu)
                : (1 - Math.Exp(-ntu * (1 - cr))) / (1 - cr * Math.Exp(-ntu * (1 - cr)));
            double matrixCapacityRatio = matrixMass * FoilHeatCapacity * NominalSpeed / 60 / cmin;
            double eff = effCounterflow * (1 - 1 / (9 * Math.Pow(matrixCapacityRatio, 1.93)));

            double heat = eff * cmin * (ei.Temperature - si.Temperature);
            double tso = si.Temperature + heat / cs, teo = ei.Temperature - heat / ce;

            // Moisture: sorption share of the effectiveness, then water above saturation condenses.
            double moisture = waveFoil.HumidityFactor * eff * Math.Min(ms, me) * (ei.HumRatio - si.HumRatio);
            double xso = si.HumRatio + moisture / ms, xeo = ei.HumRatio - moisture / me;
            double condS = Condense(ref xso, tso, p) * ms, condE = Condense(ref xeo, teo, p) * me;
            if (waveFoil.FoilType == FoilType.AL)
            {
                // Condensate on the foil evaporates into the other stream as far as it can take it up.
                double toSupply = Math.Min(condE, (AirStateData.SaturationHumRatio(tso, p) - xso) * ms);
                double toExhaust = Math.Min(condS, (AirStateData.SaturationHumRatio(teo, p) - xeo) * me);
                xso += toSupply / ms; condE -= toSupply;
                xeo += toExhaust / me; condS -= toExhaust;
            }

            SupplyIndoorData = AirStateData.FromHumRatio(tso, xso, p, si.VolumeFlowrateStandard);
            ExhaustOutdoorData = AirStateData.FromHumRatio(teo, xeo, p, ei.VolumeFlowrateStandard);
            var so = SupplyIndoorData;
            var eo = ExhaustOutdoorData;

            SetSide(SupplyOutputData, eff * cmin / cs, si.HumRatio, so.HumRatio, si, ei, so, sideArea, porosity,
                hydraulicDiameter, depth, condS);
            SetSide(ExhaustOutputData, eff * cmin / ce, ei.HumRatio, eo.HumRatio, ei, si, eo, sideArea, porosity,
                hydraulicDiameter, depth, condE);
            SupplyOutputData.EnthalpyEfficiency = Percent(so.Enthalpy - si.Enthalpy, ei.Enthalpy - si.Enthalpy);
            SupplyOutputData.TotalCapacity = ms * (so.Enthalpy - si.Enthalpy);
            SupplyOutputData.SensibleCapacity = cs * (tso - si.Temperature);
            SupplyOutputData.LatentCapacity = SupplyOutputData.TotalCapacity - SupplyOutputData.SensibleCapacity;

            // Drive: the housing's drive, else the first one for this diameter.
            DriveInfo = Array.Find(Drives, x => (!housing.HasHousing || x.DriveType == housing.DriveType)
                && diameter >= x.MinDiameter && diameter <= x.MaxDiameter);

            double casingMass = housing.HasHousing
                ? SheetMass * (2e-6 * (housing.CasingWidth + housing.CasingHeight) * housing.CasingDepth
                    + 2 * (1e-6 * housing.CasingWidth * housing.CasingHeight - Math.PI / 4 * d * d))
                : 0;

            // Outdoor air correction factor and exhaust air transfer ratio (EN 16798-3): the channel
            // volume carried over per revolution, which a purge sector sends back to the exhaust, and
            // the seal leakage driven by the pressure difference.
            double vs = si.VolumeFlowrateStandard;
            double carryOver = porosity * faceArea * depth * NominalSpeed * 60;
            double leakage = SealLeakage * Math.PI * d * Math.Sqrt(Math.Abs(pressureDifference)) * 3600;
            double leakIn = pressureDifference < 0 ? leakage : 0, leakOut = pressureDifference > 0 ? leakage : 0;

            // EN 13053: energy efficiency from the temperature efficiency and the fan power for both
            // pressure drops, at 20 K between exhaust and outdoor air.
            double tempEff = SupplyOutputData.TemperatureEfficiency / 100;
            double fanPower = (SupplyOutputData.PressureDrop * si.VolumeFlowrateActual
                + ExhaustOutputData.PressureDrop * ei.VolumeFlowrateActual) / 3600 / FanEfficiency;
            double performance = tempEff * cs * 20 / fanPower;
            double energyEff = 100 * tempEff * (1 - 1 / performance);

            var r = RotorOutputData;
            r.Nomenclature = waveFoil.FoilType + "-" + waveFoil.WaveType + "-" + diameter + "-" + depth * 1000;
            r.RotatingSpeed = NominalSpeed;
            r.WaveHeight = waveFoil.WaveHeight;
            // The price code (PricePassword) is checked against price data this code base does not
            // hold: no code can be verified here, so no price is released.
            r.Price = 0;
            r.Mass = matrixMass * (1 + HubMassShare) + casingMass + DriveInfo.Mass;
            r.EN13053Efficiency = energyEff;
            r.EN13053EfficiencyClass = energyEff >= 71 ? "H1" : energyEff >= 64 ? "H2" : energyEff >= 55 ? "H3"
                : energyEff >= 45 ? "H4" : energyEff >= 36 ? "H5" : "H6";
            r.OACFwithoutP = (vs + leakOut - leakIn) / vs;
            r.OACFwithP = (vs + carryOver + leakOut - leakIn) / vs;
            r.EATRwithoutP = 100 * (carryOver + leakIn) / vs;
            r.EATRwithP = 100 * leakIn / vs;
        }

        /// <summary>Efficiencies, face velocity and laminar pressure drop of one side.</summary>
        private static void SetSide(SideOutputData side, double temperatureEfficiency, double xIn, double xOut,
            AirStateData inlet, AirStateData other, AirStateData outlet, double area, double porosity,
            double hydraulicDiameter, double depth, double condensation)
        {
            side.TemperatureEfficiency = 100 * temperatureEfficiency;
            side.HumidityEfficiency = Percent(xOut - xIn, other.HumRatio - xIn);
            side.MoistureRecovery = Math.Abs(xOut - xIn);
            side.Condensation = 3600 * condensation;
            side.Velocity = inlet.VolumeFlowrateActual / 3600 / area;

            double t = (inlet.Temperature + outlet.Temperature) / 2 + 273.15;
            double viscosity = 1.458e-6 * Math.Pow(t, 1.5) / (t + 110.4);
            double density = (inlet.Density + outlet.Density) / 2;
            double channelVelocity = inlet.MassFlowrateKgH / 3600 / density / area / porosity;
            side.PressureDrop = 2 * FrictionReynolds * viscosity * channelVelocity * depth / (hydraulicDiameter * hydraulicDiameter)
                + 0.5 * density * channelVelocity * channelVelocity;
        }

        /// <summary>Takes the water above saturation out of x and returns it (kg/kg).</summary>
        private static double Condense(ref double x, double t, double p)
        {
            double xs = AirStateData.SaturationHumRatio(t, p);
            if (x <= xs)
                return 0;
            double water = x - xs;
            x = xs;
            return water;
        }

        private static double Percent(double part, double whole)
        {
            return Math.Abs(whole) < 1e-12 ? 0 : 100 * part / whole;
        }
    }
}
