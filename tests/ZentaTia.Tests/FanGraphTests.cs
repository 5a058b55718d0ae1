/*
 * Tests fan chart drawing. A fan is first computed through FanSetCalculation for one model; then
 * bitmaps are drawn with the static or instance drawing methods and the pixels of given colours
 * are counted to see what was drawn. ChartWithSpeeds overrides the fixed speeds and keeps the
 * curves and axis control that PrecalculateDrawingArea produced, which lets the tests compare
 * curves and axis limits directly.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Xunit;
using ZentaTia.DataModel;
using ZentaTia.Enums;
using ZentaTia.Interface;

namespace ZentaTia.Tests
{
    /// <summary>Charts drawn by FanGraph for a selected fan.</summary>
    public class FanGraphTests
    {
        /// <summary>A chart with the given fixed speeds (none: the generated series) that keeps its curves and axes.</summary>
        class ChartWithSpeeds : Interface.FanGraph
        {
            readonly double[] rpms;
            public List<Curve> Curves;
            public GraphControl Control;
            /// <summary>
            /// Called with no arguments, params gives an empty array; it is stored as null, and
            /// FindFixedRpms then returns null.
            /// </summary>
            public ChartWithSpeeds(params double[] rpms) { this.rpms = rpms.Length > 0 ? rpms : null; }
            protected override double[] FindFixedRpms(GraphControl graphControl) => rpms;
            protected override void PrecalculateDrawingArea(List<Curve> graphCurves, GraphControl graphControl, Graphics g, double numberOfFans)
            {
                // The fields are taken after the base call, so they hold what the base computed;
                // until a drawing runs they stay null.
                base.PrecalculateDrawingArea(graphCurves, graphControl, g, numberOfFans);
                Curves = graphCurves;
                Control = graphControl;
            }
        }

        /// <summary>
        /// Pressure 500 and temperature 20 are fixed; numberx above 1 selects the multifan
        /// calculation, and Single fails unless exactly one fan comes back.
        /// </summary>
        static CalculatedFanData Fan(string model, int airVolume = 4000, int numberx = 1)
        {
            return FanSetCalculation.Calculate(new FanInputData
            {
                airVolume = airVolume, pressure = 500, temperature = 20, enabledModels = new[] { model },
                calculationType = numberx > 1 ? CalculationType.multifan : CalculationType.fan, numberx = numberx,
            }).calculatedFanData.Single();
        }

        /// <summary>
        /// ToArgb compares by value, so a named colour matches a pixel of the same ARGB; an 800×600
        /// chart takes 480,000 GetPixel calls.
        /// </summary>
        static int CountPixels(Bitmap bitmap, Color color)
        {
            int count = 0;
            for (int x = 0; x < bitmap.Width; x++)
                for (int y = 0; y < bitmap.Height; y++)
                    if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb())
                        count++;
            return count;
        }

        [Theory]
        [InlineData(GraphType.StaticPressure, CalculationUnits.Metric)]
        [InlineData(GraphType.InputPower, CalculationUnits.Metric)]
        [InlineData(GraphType.StaticEfficiency, CalculationUnits.Metric)]
        [InlineData(GraphType.StaticPressure, CalculationUnits.Imperial)]
        public void DrawsTheChartWithTheWorkingPoint(GraphType graphType, CalculationUnits units)
        {
            // For Imperial units the flow and pressure are divided by fixed factors and the
            // temperature is 68; the metric case keeps 4000, 500 and 20.
            double factor = units == CalculationUnits.Imperial ? 1 / 1.6990108 : 1;
            CalculatedFanData fan = FanSetCalculation.Calculate(new FanInputData
            {
                airVolume = 4000 * factor, pressure = 500 * (units == CalculationUnits.Imperial ? 1 / 249.08891 : 1), temperature = units == CalculationUnits.Imperial ? 68 : 20,
                calculationUnits = units, enabledModels = new[] { "SR-FS-500-A-EC-40" },
            }).calculatedFanData.Single();

            using (Bitmap chart = Interface.FanGraph.GetDrawingStatic(fan, true, 800, graphType))
            {
                Assert.Equal(800, chart.Width);
                // A width of 800 is expected to give a height of 600.
                Assert.Equal(600, chart.Height);
                Assert.True(CountPixels(chart, Color.Crimson) > 50);
                Assert.True(CountPixels(chart, Color.Red) > 50);
            }
        }

        [Fact]
        public void DrawsTheToleranceBoxOfAnOverloadedFan()
        {
            // An overload factor of 0.1 at 880 Pa is the case this test expects to draw the
            // DarkViolet tolerance box.
            CalculatedFanData fan = FanSetCalculation.Calculate(new FanInputData
            {
                airVolume = 4000, pressure = 880, temperature = 20, overloadFactor = 0.1, enabledModels = new[] { "SR-FS-400-A-EC-25" },
            }).calculatedFanData.Single();

            using (Bitmap chart = Interface.FanGraph.GetDrawingStatic(fan, true, 800, GraphType.StaticPressure))
            {
                Assert.True(CountPixels(chart, Color.DarkViolet) > 50);
            }
        }

        [Fact]
        public void LeavesOutTheWorkingPointAndItsToleranceBoxWhenNotShown()
        {
            CalculatedFanData fan = FanSetCalculation.Calculate(new FanInputData
            {
                airVolume = 4000, pressure = 880, temperature = 20, overloadFactor = 0.1, enabledModels = new[] { "SR-FS-400-A-EC-25" },
            }).calculatedFanData.Single();

            using (Bitmap shown = new Interface.FanGraph().GetDrawingCustom(fan, true, 800, GraphType.StaticPressure))
            using (Bitmap hidden = new Interface.FanGraph().GetDrawingCustom(fan, false, 800, GraphType.StaticPressure))
            {
                // The second drawing argument decides whether the Crimson and DarkViolet pixels
                // appear: over 50 each when true, none when false.
                Assert.True(CountPixels(shown, Color.Crimson) > 50 && CountPixels(shown, Color.DarkViolet) > 50);
                Assert.Equal(0, CountPixels(hidden, Color.Crimson) + CountPixels(hidden, Color.DarkViolet));
            }
        }

        [Fact]
        public void DrawsTheSameCurvesWhateverTheOrderOfTheFixedSpeeds()
        {
            CalculatedFanData fan = Fan("SR-FS-500-A-EC-40");
            var maxFirst = new ChartWithSpeeds(2400, 1200);
            var maxLast = new ChartWithSpeeds(1200, 2400);
            // The bitmaps are thrown away; only the captured curves are compared.
            maxFirst.GetDrawingCustom(fan, true, 800).Dispose();
            maxLast.GetDrawingCustom(fan, true, 800).Dispose();
            // The same two speeds in reverse order must give identical points on the last curve.
            Assert.Equal(maxLast.Curves.Last().points, maxFirst.Curves.Last().points);
        }

        [Theory]
        [InlineData(GraphType.StaticPressure)]
        [InlineData(GraphType.InputPower)]
        public void FitsTheAxesToTheCurvesOfAFanArray(GraphType graphType)
        {
            // No speeds given, so the drawing uses its generated series; Fan with 8000 and 2
            // selects a two-fan array.
            var chart = new ChartWithSpeeds();
            chart.GetDrawingCustom(Fan("SR-FS-500-A-EC-40", 8000, 2), true, 800, graphType).Dispose();
            var points = chart.Curves.SelectMany(c => c.points).ToList();
            // Each axis maximum must reach the largest curve value and at most 1.5 times it: with
            // a largest X of 5000, xMax must lie in 5000..7500.
            Assert.InRange(chart.Control.xMax, points.Max(p => p.X), 1.5 * points.Max(p => p.X));
            Assert.InRange(chart.Control.yMax, points.Max(p => p.Y), 1.5 * points.Max(p => p.Y));
        }
    }
}
