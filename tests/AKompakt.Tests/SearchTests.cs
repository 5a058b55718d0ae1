/*
 * Calls Search and SearchExp with the invariant culture and the library folder set. The tests
 * check which unit ids each filter lets through and in what order, and what curve record
 * accompanies each code.
 */
using System.Linq;
using Newtonsoft.Json;
using Xunit;

namespace AKompakt.Tests
{
    public class SearchTests
    {
        [Theory]
        [InlineData(0, 0, 0, new[] { 1, 5, 2, 6, 3, 4 })]   // R codes first, then CF, the rest in natural order
        [InlineData(4, 0, 0, new[] { 2, 6 })]               // type CF only
        [InlineData(0, 4, 0, new[] { 1, 4 })]               // controller 4 (C6) and higher
        [InlineData(0, 3, 0, new[] { 5, 2, 6, 3 })]         // controller below 4: exactly C5.1
        [InlineData(0, 0, 1, new[] { 1 })]                  // with a duct water cooler
        public void ListsTheUnitsThatMatchTheFilters(int ahuType, int ahuController, int ductCooler, int[] expected)
        {
            // Array equality checks order as well, so the sort of the codes is tested too.
            Assert.Equal(expected, Host.Search(ahuType, ahuController, ductCooler));
        }

        [Fact]
        public void FindsNothingAboveEveryUnitsMaximumFlow()
        {
            // Host.Search passes this flow to all four flow arguments, for winter and summer
            // alike.
            Assert.Empty(Host.Search(flow: 2000));
        }

        [Fact]
        public void RejectsAnRhpWhoseSizeLacksTheAskedCompressor()
        {
            Assert.Empty(Host.Search(ahuType: 5, compressorTypeRHP: 0.9));
            Host.Prepare();
            // With 2.8 asked, exactly one code is returned; the part before '_' is the unit id.
            string codes = LibInterface.Search(0, 5, 0, 0, 0, 0, 0, 0, 8, false, 2.8, 1, 1, 700, 150, 700, 150, true, 700, 150, 700, 150, true);
            Assert.Equal(new[] { "3_DOMEKT-RHP-800-5.3/4.7-H-L1-M5/M5-C5.1-L/A" }, Host.Codes(codes));
        }

        [Fact]
        public void SearchExpGivesTheCurveDataOfEachCode()
        {
            Host.Prepare();
            // The result is a JSON array of two JSON strings: the codes and their curve records.
            string result = LibInterface.SearchExp(0, 1, 0, 0, 0, 0, 0, 0, 8, false, 0, 1, 1, 700, 150, 700, 150, true, 700, 150, 700, 150, true);
            string[] parts = JsonConvert.DeserializeObject<string[]>(result);
            Assert.Equal(new[] { "1_DOMEKT-R-700-H-L1-M5/M5-C6-L/A", "5_DOMEKT-R-700-V-R1-M5/M5-C5.1-L/A" }, JsonConvert.DeserializeObject<string[]>(parts[0]));
            string[] curves = JsonConvert.DeserializeObject<string[]>(parts[1]);
            // fan_casing_filter_kWater_kRotor_filter_minFan^status^MaxFlow^Description^plot max^min flow^MaxPressure
            string[] fields = curves[0].Split('^');
            Assert.Equal(7, fields.Length);
            // The first '^' field holds seven '_'-separated values, as the comment above names
            // them.
            Assert.Equal(7, fields[0].Split('_').Length);
            Assert.Equal("5", fields[1]);
            Assert.Equal("850", fields[2]);
            Assert.True(double.Parse(fields[0].Split('_')[4]) > 0);   // the rotor's pressure drop coefficient
        }
    }
}
