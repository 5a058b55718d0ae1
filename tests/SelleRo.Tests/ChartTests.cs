/*
 * Checks the chart files written by three fan types. Each GetChart call takes a base path without
 * extension, writes under a shared temporary folder and returns the full path of the file, or a
 * text starting with "Error:" when it fails. The constructor sets the invariant culture before
 * every test, so numbers are written the same way on every machine.
 */
using System.IO;
using System.Xml.Linq;
using System.Linq;
using SelleRo.Calculate;
using Xunit;

namespace SelleRo.Tests
{
    public class ChartTests
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "SelleRo.Tests");

        public ChartTests() => Culture.Invariant();

        [Theory]
        [InlineData("svg")]
        [InlineData("pdf")]
        [InlineData("png")]
        public void WritesTheChartOfAZiehlAbeggFan(string extension)
        {
            // The extension is passed separately and appended with a dot, giving for example
            // za.pdf.
            string result = new ZiehlAbeggFan(3000, 500, "116856").GetChart(Path.Combine(folder, "za"), extension);

            Assert.Equal(Path.Combine(folder, "za." + extension), result);
            // A length above 1000 bytes only shows that real content was written, for each of the
            // three formats.
            Assert.True(new FileInfo(result).Length > 1000);
        }

        [Fact]
        public void WritesTheChartsOfEbmAndDorlaniaFans()
        {
            // Called without an extension, GetChart writes an SVG file.
            string ebm = new EBMfan(3000, 400, "71002").GetChart(Path.Combine(folder, "ebm"));
            string dorlania = new DorlaniaPmFan(3000, 500, 400, "AZ150-45-D120A").GetChart(Path.Combine(folder, "dorlania"));

            foreach (var svg in new[] { ebm, dorlania })
            {
                // The first element, in document order, whose text is "(Pa)" is taken as the
                // pressure axis title.
                var title = XDocument.Load(svg).Descendants().First(e => e.Value == "(Pa)");
                Assert.Equal("translate(12,2.2)", (string)title.Attribute("transform"));   // moved by GetChart
            }
        }

        [Fact]
        public void ChartsADutyPointWhoseSystemCurveStaysBelowTheMaxCurve()
        {
            // the torque-limited max curve ends at about 5100 m³/h and 180 Pa, above the system curve through 3000 m³/h, 20 Pa
            var fan = new DorlaniaPmFan(3000, 20, 400, "AZ150-45-D120A");
            string result = fan.GetChart(Path.Combine(folder, "low"));

            Assert.Equal(Path.Combine(folder, "low.svg"), result);
            // Index 2 of IndividualCurvePoints is the point compared with the X of the last max
            // curve point.
            Assert.True(fan.IndividualCurvePoints[2].X > fan.MaxCurvePoints.Last().X);   // crossing found past the last point
        }

        [Fact]
        public void AFaultGivesTheErrorResult()
        {
            // An unknown type code comes back as an error text rather than an exception.
            string result = new ZiehlAbeggFan(3000, 500, "nosuchfan").GetChart(Path.Combine(folder, "za"));

            Assert.StartsWith("Error:", result);
        }
    }
}
