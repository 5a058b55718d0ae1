/*
 * Resource checks for the report. The XAML images and language dictionaries are read straight from
 * the built assembly's ".g" resource set and parsed as XML. Report.cs is scanned with regular
 * expressions for every text key it reads, and each PrintoutLanguage dictionary, merged
 * dictionaries included, must define them all. The last test builds the report's chart generator
 * by reflection and checks its plot point.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Resources;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using AKompakt.Enums;
using OxyPlot;
using OxyPlot.Series;
using Xunit;

namespace AKompakt.Tests
{
    /// <summary>
    /// WPF does not run here, so the report and the eco sticker cannot: the built assembly is checked for
    /// each XAML they load, under the pack name "AKompakt;component/Resources/..." reads, and each text key
    /// the report reads (Report.cs) is checked in every language dictionary.
    /// </summary>
    public class ReportResourceTests
    {
        /// <summary>
        /// This is the XAML namespace that x:Name and x:Key attributes belong to.
        /// </summary>
        private static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        /// <summary>
        /// Entries in this resource set are keyed by lower-case relative path, which is why Load
        /// lowercases its argument.
        /// </summary>
        private static readonly ResourceManager Resources = new ResourceManager("AKompakt.g", typeof(LibInterface).Assembly);

        private static XElement Load(string path)
        {
            using (var stream = Resources.GetStream(path.ToLowerInvariant()))
            {
                // A missing entry fails with its path instead of throwing inside XDocument.Load.
                Assert.True(stream != null, path + " is not in the assembly");
                return XDocument.Load(stream).Root;
            }
        }

        [Fact]
        public void CarriesTheImagesTheReportAndTheStickerLoad()
        {
            var sticker = Load("Resources/Images/eurologo.xaml");
            Assert.Equal("Viewbox", sticker.Name.LocalName);
            // Elements without x:Name add null, which affects neither Contains nor Subset.
            var names = sticker.Descendants().Select(e => (string)e.Attribute(X + "Name")).ToList();
            foreach (var grade in new[] { "Aplus", "A", "B", "C", "D", "E", "F", "G" })
                Assert.Contains(grade + "Arrow", names);
            // xUnit's Subset takes the superset first, so every listed name must occur among the
            // sticker's names.
            Assert.Subset(new HashSet<string>(names), new HashSet<string> { "CasingDb", "FlowRate", "AplusText", "GText", "BiArrow", "Trademark", "Model1", "Model2", "Year" });
            Assert.Equal("DrawingImage", Load("Resources/Images/seasons.xaml").Name.LocalName);
            // Single() requires the file's root to hold exactly one child, whose x:Key is
            // compared.
            Assert.Equal("KomfoLogo", (string)Load("Resources/Images/komfologo.xaml").Elements().Single().Attribute(X + "Key"));
            Assert.Equal("DomektIcon", (string)Load("Resources/Images/DomektIcon.xaml").Elements().Single().Attribute(X + "Key"));
        }

        [Fact]
        public void EveryLanguageHasEveryKeyTheReportReads()
        {
            // Five folders up from the output directory lead to the source tree; a different
            // output depth breaks this path.
            string report = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..",
                "AKompakt", "src", "Helpers", "Report.cs"));
            var keys = new HashSet<string>();
            // Both branches of a conditional index are captured, so repDict[a ? "X" : "Y"] adds X
            // and Y. Skip(1) drops group 0, the whole match, and Success filters out groups that
            // did not take part.
            foreach (var pattern in new[] { @"repDict\[""(\w+)""\]", @"repDict\[[^\]]*\?\s*""(\w+)""\s*:\s*""(\w+)""\s*\]",
                @"(?:resourceKey|numberShortDescr)\s*=\s*""(\w+)""", @"return\s+""(\w+)""" })
                foreach (Match match in Regex.Matches(report, pattern))
                    foreach (Group group in match.Groups.Cast<Group>().Skip(1).Where(g => g.Success))
                        keys.Add(group.Value);

            foreach (PrintoutLanguage language in Enum.GetValues(typeof(PrintoutLanguage)))
            {
                // Except leaves exactly the keys a language lacks, and xUnit shows them when the
                // assertion fails.
                Assert.Empty(keys.Except(Keys("Resources/Languages/" + language + ".xaml")));
            }
        }

        /// <summary>The keys of a dictionary with those of its merged dictionaries.</summary>
        private static IEnumerable<string> Keys(string path)
        {
            var root = Load(path);
            var own = root.Elements().Select(e => (string)e.Attribute(X + "Key")).Where(k => k != null);
            // A Source such as "/AKompakt;component/Resources/x.xaml" is split on ";component/"
            // into "Resources/x.xaml" and loaded recursively. A Source without that marker throws
            // on the [1] index.
            var merged = root.Descendants().Where(e => e.Name.LocalName == "ResourceDictionary" && e.Attribute("Source") != null)
                .SelectMany(e => Keys(((string)e.Attribute("Source")).Split(new[] { ";component/" }, StringSplitOptions.None)[1]));
            return own.Concat(merged).ToList();
        }

        [Fact]
        public void TheReportsChartHoldsTheUnitsDutyPoint()
        {
            Host.Prepare();
            // Single() requires exactly one unit for 700 m³/h at 150 Pa.
            var unit = LibInterface.CalculateWeb(false, 1, false, 0, 1, 1, 1, 1, 700, 150, 700, 150, true, -15, 85, 22, 40, 60, 40, 20,
                28, 50, 24, 50, 7, 12, 18, 45, 5, 0, 0, 0).Single();
            // GetReport writes this generator's chart as tmpchart.xaml, which only WPF can: its model is checked here.
            var generator = Activator.CreateInstance(typeof(LibInterface).Assembly.GetType("AKompakt.Helpers.AhuPlotGenerator"), unit);
            // AhuPlotModel is read as a public field, not a property.
            var model = (PlotModel)generator.GetType().GetField("AhuPlotModel").GetValue(generator);
            var point = ((ScatterSeries)model.Series[0]).Points.Single();
            // The scatter series must hold a single point, the duty point: 700 flow and 150
            // pressure.
            Assert.Equal((700.0, 150.0), (point.X, point.Y));
        }
    }
}
