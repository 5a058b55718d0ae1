// Stand-in for the helper library SelvaLiaHelperFunctions (class Helpers), which cannot be had here.
// It carries only the members ZentaTia calls and computes them for real: the pressure of the
// standard atmosphere at an altitude, and the specific volume of moist air (m3 per kg of dry air).
using System;

namespace SelvaLiaHelperFunctions
{
    public class Helpers
    {
        /// <summary>
        /// Atmospheric pressure in Pa at an altitude in m (standard atmosphere, troposphere).
        /// fromBody tells the call comes from program code; it does not change the result.
        /// </summary>
        public double AltitudeAtmoP(double altitude, bool fromBody)
        {
            return 101325.0 * Math.Pow(1.0 - 2.25577e-5 * altitude, 5.2559);
        }

        /// <summary>
        /// Specific volume of moist air in m3 per kg of dry air at a temperature in degrees C and a
        /// pressure in Pa. moistureKind tells what moisture holds: 3 = relative humidity (0..1), the
        /// only kind called. fromBody does not change the result.
        /// </summary>
        public double Volume(double temperature, double pressure, int moistureKind, double moisture, bool fromBody)
        {
            if (moistureKind != 3)
            {
                throw new ArgumentOutOfRangeException(nameof(moistureKind));
            }

            // Saturation pressure of water vapour over water (Magnus), partial pressure from
            // relative humidity; dry air gas constant 287.042 J/(kg K).
            double saturation = 611.2 * Math.Exp(17.62 * temperature / (243.12 + temperature));
            double vapour = moisture * saturation;
            return 287.042 * (temperature + 273.15) / (pressure - vapour);
        }
    }
}
