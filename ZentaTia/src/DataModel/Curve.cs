/*
 * Holds one plotted curve: its kind, its points, which quantity each axis shows, and an rpm.
 */
namespace ZentaTia.DataModel
{
    using System.Collections.Generic;
    using System.Drawing;
    using ZentaTia.Enums;

    public class Curve
    {
        public CurveType type;
        public List<PointF> points;
        public Value xValue;
        public Value yValue;


        public double rpm;
    }
}
