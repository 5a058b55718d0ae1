using System.Drawing;
using System.Linq;
using Xunit;
using ZentaTia.Enums;
using ZentaTia.Interface;

namespace ZentaTia.Tests
{
    /// <summary>Charts drawn by FanGraph for a selected fan.</summary>
    public class FanGraphTests
    {
        /// <summary>
        /// Only exact ARGB matches count, so blended edge pixels are left out. The tests therefore
        /// check a lower bound, not an exact number.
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
            // This is the same duty point in imperial units: 4000 m³/h ÷ 1.6990108 ≈ 2354 cfm, 500
            // Pa ÷ 249.08891 ≈ 2.007 in WC, and 68 °F = 20 °C.
            double factor = units == CalculationUnits.Imperial ? 1 / 1.6990108 : 1;
            CalculatedFanData fan = FanSetCalculation.Calculate(new FanInputData
            {
                airVolume = 4000 * factor, pressure = 500 * (units == CalculationUnits.Imperial ? 1 / 249.08891 : 1), temperature = units == CalculationUnits.Imperial ? 68 : 20,
                calculationUnits = units, enabledModels = new[] { "SR-FS-500-A-EC-40" },
            }).calculatedFanData.Single();

            using (Bitmap chart = Interface.FanGraph.GetDrawingStatic(fan, true, 800, graphType))
            {
                // The height follows from the width: 800 wide gives 600 high.
                Assert.Equal(800, chart.Width);
                Assert.Equal(600, chart.Height);
                Assert.True(CountPixels(chart, Color.Crimson) > 50);
                Assert.True(CountPixels(chart, Color.Red) > 50);
            }
        }

        [Fact]
        public void DrawsTheToleranceBoxOfAnOverloadedFan()
        {
            // At 3000 rpm this fan gives 842 Pa at 4000 m³/h. 880 Pa lies above that curve but
            // within the 10 % overload tolerance, so the fan is overloaded and the box is drawn.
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
                // Crimson marks the working point and DarkViolet its tolerance box. With false,
                // neither colour may appear anywhere.
                Assert.True(CountPixels(shown, Color.Crimson) > 50 && CountPixels(shown, Color.DarkViolet) > 50);
                Assert.Equal(0, CountPixels(hidden, Color.Crimson) + CountPixels(hidden, Color.DarkViolet));
            }
        }
    }
}
