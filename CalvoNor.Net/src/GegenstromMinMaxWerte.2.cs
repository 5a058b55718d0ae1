/*
 * Overrides only the temperature bounds of DefaultEintrittMinMaxWerte with -50 and 90; every other
 * limit stays inherited.
 */
namespace CalvoNor.Net
{
    internal class GegenstromMinMaxWerte : DefaultEintrittMinMaxWerte
    {
        public override double MinTemperatur
        {
            get
            {
                return -50;
            }
        }

        public override double MaxTemperatur
        {
            get
            {
                return 90;
            }
        }
    }
}
