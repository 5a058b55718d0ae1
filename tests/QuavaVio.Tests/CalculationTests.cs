using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using Xunit;

namespace QuavaVio.Tests
{
    /// <summary>
    /// The string entries of Calculation as a host calls them. One class, so the tests run one after the
    /// other: Calculation keeps the last unit in a static field.
    /// </summary>
    public class CalculationTests
    {
        public CalculationTests()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        private static string[] Verso(string input)
        {
            Calculation.ExtCalculateRHP(ref input);
            return input.Split(';');
        }

        private static string[] Domekt(string input)
        {
            Calculation.ExtCalculateDomektRHP(ref input);
            return input.Split(';');
        }

        private static double D(string field) => double.Parse(field, CultureInfo.InvariantCulture);

        /// <summary>28 fields and the empty one after the closing ';'.</summary>
        private static void AssertRating(string[] f, int mode, double tInSupply)
        {
            Assert.Equal(29, f.Length);
            Assert.InRange(int.Parse(f[0]), 0, 1);
            Assert.True(D(f[22]) > 1, "COP/EER " + f[22]);
            if (mode == 0) Assert.True(D(f[3]) > tInSupply, "condenser outlet " + f[3]);
            else Assert.True(D(f[9]) < tInSupply, "evaporator outlet " + f[9]);
        }

        [Theory]
        [InlineData("0;10;40;20;40;24;2000;2000;0;0", 0, "1")]
        [InlineData("0;28;50;26;45;20;2000;2000;1;0", 1, "1")]
        [InlineData("9;5;60;20;40;24;2000;2000;0;0", 0, "2")]
        public void VersoPointGivesARatingRecord(string input, int mode, string compressorUsed)
        {
            string[] f = Verso(input);

            AssertRating(f, mode, D(input.Split(';')[1]));
            Assert.Equal(compressorUsed, f[25]);
            Assert.Equal(compressorUsed == "2" ? "1" : "0", f[0]);
            Assert.Equal(D(f[19]), D(f[20]) + D(f[21]), 6);
        }

        [Theory]
        [InlineData("21;5;60;20;40;24;500;500;0;0", 0)]
        [InlineData("21;28;50;26;45;20;500;500;1;0", 1)]
        public void DomektPointGivesARatingRecord(string input, int mode)
        {
            AssertRating(Domekt(input), mode, D(input.Split(';')[1]));
        }

        [Theory]
        [InlineData("0;5;60;20;40;24;500;500;0;0", false, 2)]     // airflow below every Verso 10 set
        [InlineData("15;5;60;20;40;24;10000;10000;0;1", false, 2)] // Verso 72 has no standard set
        [InlineData("0;28;50;60;20;20;1000;1000;1;0", false, 2)]  // exhaust so warm the speed limit leaves Verso 10 no speed
        [InlineData("9;5;60;60;20;24;1500;1500;0;2", false, 2)]   // the same for the Verso 12 larger set
        [InlineData("0;5;60;20;40;3;2000;2000;0;0", false, 11)]   // heating to below the inlet
        [InlineData("0;28;50;26;45;30;2000;2000;1;0", false, 11)] // cooling to above the inlet
        [InlineData("26;5;60;20;40;24;3000;3000;0;0", true, 2)]   // airflow above the Domekt 1500 set
        [InlineData("19;5;60;20;40;24;350;350;0;1", true, 2)]     // Domekt 400 has no standard set
        public void ErrorRecordIsTheCodeAndZeros(string input, bool domekt, int code)
        {
            string[] f = domekt ? Domekt(input) : Verso(input);

            Assert.Equal(29, f.Length);
            Assert.Equal(code.ToString(), f[0]);
            Assert.All(f.Skip(1).Take(27), field => Assert.Equal("0", field));
        }

        [Theory]
        [InlineData("0;20;40;20;40;21;2000;2000;0;0", 9, 3, 1)]      // heating: even the lowest condensing overshoots
        [InlineData("0;-15;90;22;30;45;3000;3000;0;0", 10, 3, -1)]   // heating: the highest condensing falls short
        [InlineData("0;28;50;26;45;27;2000;2000;1;0", 7, 9, -1)]     // cooling: the warmest evaporation already cools below it
        public void UnreachableTargetIsMovedAndFlagged(string input, int code, int outletField, int side)
        {
            string[] f = Verso(input);

            Assert.Equal(code.ToString(), f[0]);
            Assert.Equal(side, Math.Sign(D(f[outletField]) - D(input.Split(';')[5])));
            Assert.True(D(f[22]) > 1);
        }

        // The point tests above take Gmcc and the Domekt 600: a Sci, a Hitachi and a Domekt of another compressor map.
        [Theory]
        [InlineData(AhuSize.vp40, false, 5000)]  // Sci
        [InlineData(AhuSize.vp32, false, 3600)]  // Hitachi (Highly takes the same calculation)
        [InlineData(AhuSize.d1500, true, 1200)]  // Domekt, WHP05100BSV
        public void EachCompressorKindRatesInHeating(AhuSize size, bool domekt, int flow)
        {
            string input = (int)size + ";5;60;20;40;24;" + flow + ";" + flow + ";0;0";

            AssertRating(domekt ? Domekt(input) : Verso(input), 0, 5);
        }

        [Fact]
        public void RepeatedVersoRunsBelowTheMidAirflowGiveTheSameRecord()
        {
            string first = string.Join(";", Verso("0;5;60;20;40;30;1500;1500;0;0"));
            string second = string.Join(";", Verso("0;5;60;20;40;30;1500;1500;0;0"));

            Assert.Equal(first, second);
        }

        [Fact]
        public void BothModesAlignTheConfigurationAndAppendScopAndSeer()
        {
            string winter = "9;5;60;20;40;24;2000;2000;0;0;1;20;-10;DN16;5;0.8";
            string summer = "9;28;50;26;45;20;2000;2000;1;0;1;20;-10;DN16;5;0.8";

            Calculation.ExtCalculateRHPBothModes(ref winter, ref summer);

            string[] w = winter.Split(';'), s = summer.Split(';');
            Assert.Equal(33, w.Length);
            Assert.Equal(33, s.Length);
            Assert.Equal("2", w[25]);
            Assert.Equal("2", s[25]);
            Assert.All(w.Skip(28).Take(3), scop => Assert.InRange(D(scop), 1, 10));
            Assert.Equal("0", w[31]);
            Assert.Equal(new[] { "0", "0", "0" }, s.Skip(28).Take(3));
            Assert.InRange(D(s[31]), 1, 15);

            // Winter on 1, summer on 2: winter runs again with 2, so the records match, SCOP and SEER too.
            string winter1 = "9;5;60;20;40;24;2000;2000;0;1;1;20;-10;DN16;5;0.8";
            string summer2 = "9;28;50;26;45;20;2000;2000;1;2;1;20;-10;DN16;5;0.8";
            Calculation.ExtCalculateRHPBothModes(ref winter1, ref summer2);
            Assert.Equal(winter, winter1);
            Assert.Equal(summer, summer2);
        }

        [Theory]
        [InlineData("0;5;60;20;40;24;2000;2000;0;0;0", "0;28;50;26;45;20;2000;2000;1;0;0")]
        [InlineData("0;5;60;20;40;24;2000;2000;0;0", "0;28;50;26;45;20;2000;2000;1;0")]   // the plain 10 fields
        public void BothModesWithoutTheSeasonalFlagAppendZeros(string winter, string summer)
        {
            Calculation.ExtCalculateRHPBothModes(ref winter, ref summer);

            Assert.EndsWith(";;0;0;0;0;", winter);
            Assert.EndsWith(";;0;0;0;0;", summer);
            Assert.Equal(winter.Split(';')[25], summer.Split(';')[25]);
        }
    }
}
