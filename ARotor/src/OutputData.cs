namespace ARotor
{
    /// <summary>
    /// Results of one air side (supply or exhaust). Efficiencies in %, pressure drop in Pa, face
    /// velocity in m/s, condensation in kg/h, moisture recovery in kg/kg, capacities in W.
    /// </summary>
    public class SideOutputData
    {
        public double TemperatureEfficiency { get; internal set; }
        public double HumidityEfficiency { get; internal set; }
        public double EnthalpyEfficiency { get; internal set; }
        public double PressureDrop { get; internal set; }
        public double Velocity { get; internal set; }
        public double Condensation { get; internal set; }
        public double MoistureRecovery { get; internal set; }
        public double TotalCapacity { get; internal set; }
        public double SensibleCapacity { get; internal set; }
        public double LatentCapacity { get; internal set; }
    }

    /// <summary>
    /// Results of the wheel: rotating speed in rpm, wave height in mm, mass in kg, EN 13053 energy
    /// efficiency in %, OACF as a ratio and EATR in %, each with and without purge sector.
    /// </summary>
    public class RotorOutputData
    {
        public string Nomenclature { get; internal set; }
        public double RotatingSpeed { get; internal set; }
        public double WaveHeight { get; internal set; }
        public double Price { get; internal set; }
        public double Mass { get; internal set; }
        public string EN13053EfficiencyClass { get; internal set; }
        public double EN13053Efficiency { get; internal set; }
        public double OACFwithP { get; internal set; }
        public double OACFwithoutP { get; internal set; }
        public double EATRwithP { get; internal set; }
        public double EATRwithoutP { get; internal set; }
    }
}
