/*
 * Holds a pair of X and Y coordinates; the private setters mean only the constructor sets them.
 */
namespace CalvoNor.Net
{
    internal class VorgabePunkt
    {
        public double X { get; private set; }
        public double Y { get; private set; }

        public VorgabePunkt(double x, double y)
        {
            this.X = x;
            this.Y = y;
        }
    }
}
