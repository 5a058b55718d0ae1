namespace CalvoNor.Net
{
    /// <summary>
    /// Closed range of values, e.g. the allowed bypass widths of the bypass dialog.
    /// </summary>
    internal class Range
    {
        public Range(double min, double max)
        {
            Min = min;
            Max = max;
        }

        public double Min { get; private set; }

        public double Max { get; private set; }
    }
}
