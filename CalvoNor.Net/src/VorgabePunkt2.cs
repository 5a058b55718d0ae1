/*
 * Immutable sample point: two inputs X1, X2 and the result Y.
 */
namespace CalvoNor.Net
{
	class VorgabePunkt2
	{
        public double X1 { get; private set; }
        public double X2 { get; private set; }
        public double Y { get; private set; }

		public VorgabePunkt2(double x1, double x2, double y)
		{
			X1 = x1;
			X2 = x2;
			Y = y;
		}
	}
}
