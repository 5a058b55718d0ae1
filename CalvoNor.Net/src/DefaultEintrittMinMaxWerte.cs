using System.Diagnostics.CodeAnalysis;
using WärmeübertragerCalc.WinPoly.Services;

namespace CalvoNor.Net
{
    /// <summary>
    /// Diese Implementierung ist für Unit-Tests gedacht. Da hier keine Produkte in den Unit-Tests geladen sind, muss sichergestellt sein, dass die Minimum/Maximum-Temperaturgrenzen
    /// nicht strenger sind, als die Maximalwerte der Produkte.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal class DefaultEintrittMinMaxWerte : IProduktEintrittMinMaxWerte, IEintrittMinMaxWerte
    {
        /// <summary>
        /// Ignores fall and typ and returns this instance, so every case and air type gets the same
        /// limits.
        /// </summary>
        public IEintrittMinMaxWerte HoleEintrittMinMaxWerte(Fall fall, LuftTyp typ)
        {
            return this;
        }

        public virtual double MinTemperatur
        {
            // -273 is roughly absolute zero, so no physical inlet temperature can fall below this
            // bound.
            get { return -273; }
        }

        public virtual double MaxTemperatur
        {
            get { return 600; }
        }

        public virtual double MinAbsoluteFeuchte
        {
            get { return 0.0; }
        }

        public virtual double MaxAbsoluteFeuchte
        {
            get { return 0; }
        }
    }
}
