namespace ARotor
{
    /// <summary>
    /// Foil and wave of the wheel matrix. The wave heights and humidity factors are sample product
    /// values (no rotor data is in the repository); only ML's 1.7 mm is given by its Description.
    /// </summary>
    public struct WaveFoil
    {
        public FoilType FoilType;
        public WaveType WaveType;

        /// <summary>Wave (channel) height in mm. Sample values.</summary>
        public double WaveHeight
        {
            get
            {
                switch (WaveType)
                {
                    case WaveType.UL: return 1.3;
                    case WaveType.SL: return 1.4;
                    case WaveType.XL: return 1.5;
                    case WaveType.L: return 1.6;
                    case WaveType.ML: return 1.7;
                    default: return 1.9;
                }
            }
        }

        /// <summary>
        /// Humidity effectiveness as a share of the heat effectiveness. AL transfers moisture only
        /// by condensation, so 0. Sample values.
        /// </summary>
        internal double HumidityFactor
        {
            get
            {
                switch (FoilType)
                {
                    case FoilType.AH: return 0.9;
                    case FoilType.AZ: return 0.95;
                    case FoilType.AZM: return 0.7;
                    default: return 0;
                }
            }
        }
    }
}
