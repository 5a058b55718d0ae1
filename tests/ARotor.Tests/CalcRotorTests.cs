using System.Globalization;
using System.Linq;
using System.Threading;
using Xunit;

namespace ARotor.Tests
{
    /// <summary>CalcRotor called as its host calls it: one ';' input line in, status and record out.</summary>
    public class CalcRotorTests
    {
        static int Calc(string input, out string[] fields)
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            string output = "";
            int status = ExportInterface.CalcRotor(input, ref output);
            // Every field ends in ';', so 62 fields split into 63 parts, the last one empty.
            fields = output.Split(';');
            Assert.Equal(63, fields.Length);
            Assert.Equal("", fields[62]);
            return status;
        }

        static double Num(string field) => double.Parse(field, CultureInfo.InvariantCulture);

        [Fact]
        public void RatesTheWheelFromItsInputs()
        {
            int status = Calc("H;A;1;1000;L;3000;-5;80;3000;22;40;PN-A1;ST;1;101325;0", out var f);

            Assert.Equal(0, status);
            Assert.Equal("0", f[0]);
            Assert.InRange(Num(f[22]), -5, 22);   // supply outlet between outdoor and exhaust inlet
            foreach (int i in new[] { 5, 46, 47, 48, 49 })
                Assert.InRange(Num(f[i]), 0, 100);
            Assert.True(Num(f[26]) > Num(f[18]));  // the sorption foil moistens the supply air
            Assert.True(Num(f[8]) > 0 && Num(f[40]) > 0);
        }

        [Theory]
        [InlineData("X;A;1;1000;L;3000;-5;80;3000;22;40;PN-A1;ST;1;101325;0", 1)]   // foil code
        [InlineData("H;A;1;1000;Q;3000;-5;80;3000;22;40;PN-A1;ST;1;101325;0", 4)]   // wave code
        [InlineData("H;A;1;1000;L;3000;-5;80;3000;22;40;PN-A1;SZ;1;101325;0", 21)]  // drive too small for the wheel
        [InlineData("H;A;1;1000;L;100;-5;80;3000;22;40;PN-A1;ST;1;101325;0", 5)]    // flow below range
        public void RejectsBadInputWithItsStatusAndAZeroRecord(string input, int expected)
        {
            int status = Calc(input, out var f);

            Assert.Equal(expected, status);
            Assert.Equal(expected.ToString(), f[0]);
            Assert.All(f.Skip(1).Take(61), x => Assert.Equal("0", x));
        }

        [Theory]
        [InlineData("30;40;3000;24;50", false)]   // summer: nothing condenses
        [InlineData("-15;90;3000;22;50", true)]   // winter: exhaust air condenses on the foil
        public void CondensationFoilMovesMoistureOnlyWhenExhaustAirCondenses(string air, bool moves)
        {
            Calc("N;A;1;1000;L;3000;" + air + ";PN-A1;ST;1;101325;0", out var f);

            Assert.Equal(moves, Num(f[30]) > 0.1);   // supply moisture recovery, g/kg
        }
    }
}
