/*
 * Sets the inlet temperature limits for this exchanger type to a minimum of -50 and a maximum of
 * 90, inheriting everything else from the default.
 */
namespace CalvoNor.Net
{
    class GegenstromMinMaxWerte : DefaultEintrittMinMaxWerte
    {
        public override double MinTemperatur
        {
            get { return -50; }
        }

        public override double MaxTemperatur
        {
            get { return 90; }
        }
    }
}
