/*
 * Runs the fan selections the way a host does and checks their responses. A test builds a
 * selection object from flow, pressure and filters, calls one Calculate method, and reads Response
 * for a single fan or Responses for a list. The lists cover one named fan at a duty point, several
 * fans over an impeller diameter range, impeller-motor-inverter combinations and a whole series.
 * The expected numbers assume the invariant culture, which the constructor sets before each test.
 */
using System.Linq;
using SelleRo.Calculate;
using SelleRo.DB;
using Xunit;

namespace SelleRo.Tests
{
    /// <summary>The selections as a host runs them, on the vendor library stand-ins and the shipped FenrarixFan.db3.</summary>
    public class FanSelectionTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so this runs before every test; it also sets
        /// the default culture for the pool threads that load the libraries.
        /// </summary>
        public FanSelectionTests() => Culture.Invariant();

        [Fact]
        public void ZiehlAbeggCalculatesOneFanAtTheDutyPoint()
        {
            // Selects a single fan by its id at the duty point; the result is read from Response.
            var fan = new ZiehlAbeggFan(3000, 500, "116856");
            fan.Calculate();
            var r = fan.Response;

            Assert.Equal(0, r.ErrorCode);
            Assert.Equal("GR40C-ZID.GG.CR", r.Type);
            // The working speed must lie between 1 and the fan's own maximum, and the total
            // pressure must exceed the requested 500; system power above shaft power leaves room
            // for losses between supply and shaft.
            Assert.InRange(r.WorkPointRPM, 1, r.MaxRPM);
            Assert.True(r.TotalPressure > 500 && r.SystemPower > r.ShaftActualPower);
            Assert.Equal(400, r.ImpellerDiameter);
            Assert.Equal(745.0 + 76, r.Price);   // price from the data file + mounting frame of 400 mm
        }

        [Fact]
        public void ZiehlAbeggByDiameterGivesOneToFourFansForCountZeroAndHidesTheLimitedOffer()
        {
            // fansCount 0 makes the selection try counts 1 to 4, so each fan id appears four
            // times, once for each FansInSeries value in ascending order.
            var fan = new ZiehlAbeggFan(6000, 300, ImpellerMaterial.Any, fansCount: 0);
            fan.CalculateByImpellerDiam(300, 600);

            // 116856 and 116860 lie in the range 116854-116881 that limitedOffer hides
            Assert.Equal(new[] { "116850", "116852", "116890", "116892" }, fan.Responses.Select(r => r.FanId).Distinct().OrderBy(i => i));
            Assert.All(fan.Responses.GroupBy(r => r.FanId), g => Assert.Equal(new[] { 1, 2, 3, 4 }, g.Select(r => r.FansInSeries)));
            var gr50 = fan.Responses.Where(r => r.FanId == "116890").ToList();
            // Given that 1..4 order, gr50[0] is the one-fan row and gr50[1] the two-fan row.
            Assert.True(gr50[1].WorkPointRPM < gr50[0].WorkPointRPM);   // half the flow for each of two fans

            // The first selection, without a limitedOffer argument, hid part of the range; with
            // limitedOffer false and one fan per row the full list comes back.
            var all = new ZiehlAbeggFan(6000, 300, ImpellerMaterial.Any, fansCount: 1, limitedOffer: false);
            all.CalculateByImpellerDiam(300, 600);
            Assert.Contains(all.Responses, r => r.FanId == "116856");   // hidden for the limited selection only
        }

        [Fact]
        public void EbmCalculatesOneFanWithItsPriceFromTheDataFile()
        {
            // The response carries the catalogue model, the impeller diameter and a K_factor
            // checked against a fixed value.
            var fan = new EBMfan(6000, 400, "71006");
            fan.Calculate();
            var r = fan.Response;

            Assert.Equal(0, r.ErrorCode);
            Assert.Equal("K3G630AR0201", r.Model);
            Assert.Equal(630, r.ImpellerDiameter);
            Assert.Equal(1488.0, r.Price);        // K3G models have no mounting frame
            Assert.Equal(438, r.K_factor);
            Assert.True(r.SystemPower > 0 && r.Height > 0);
        }

        [Fact]
        public void EbmByDiameterLeavesOutTheLimitedOfferAndComposite()
        {
            // Metal impellers only, one fan per row, diameters 400 to 700; the limited offer
            // leaves exactly these four models, in this order.
            var fan = new EBMfan(3000, 400, ImpellerMaterial.Metal, fansCount: 1);
            fan.CalculateByImpellerDiam(400, 700);

            Assert.Equal(new[] { "R3G400AQ3101", "R3G450AZ3001", "R3G500AQ3301", "R3G560AQ0401" }, fan.Responses.Select(r => r.Model));
            Assert.All(fan.Responses, r => Assert.Equal(0, r.ErrorCode));

            var all = new EBMfan(3000, 400, ImpellerMaterial.Metal, fansCount: 1, limitedOffer: false);
            all.CalculateByImpellerDiam(400, 700);
            Assert.Contains(all.Responses, r => r.Model == "K3G630AR0201");   // left out for the limited selection only

            // A composite filter over the widest range yields no rows at all for this selection.
            var composite = new EBMfan(3000, 400, ImpellerMaterial.Composite);
            composite.CalculateByImpellerDiam(0, 2000);
            Assert.Empty(composite.Responses);
        }

        [Fact]
        public void ADutyPointNoFanReachesGivesTheErrorResponse()
        {
            // A pressure of 5000 is beyond all three fans, and each selection reports this with
            // its own code: 1, -2 and -1; the first one also sets the working speed to zero.
            var za = new ZiehlAbeggFan(3000, 5000, "116856");
            za.Calculate();
            var ebm = new EBMfan(3000, 5000, "71002");
            ebm.Calculate();
            var dorlania = new DorlaniaPmFan(3000, 5000, 400, "AZ150-45-D120A");
            dorlania.Calculate();

            Assert.Equal(1, za.Response.ErrorCode);
            Assert.Equal(0, za.Response.WorkPointRPM);
            Assert.Equal(-2, ebm.Response.ErrorCode);
            Assert.Equal(-1, dorlania.Response.ErrorCode);
        }

        [Fact]
        public void EbmSkipsAFanTheLibraryHasNoDataFor()
        {
            // An id the library does not know gives error -1 in the response, not an exception.
            var fan = new EBMfan(3000, 400, "nosuchfan");
            fan.Calculate();

            Assert.Equal(-1, fan.Response.ErrorCode);
        }

        [Fact]
        public void DorlaniaCalculatesImpellerMotorAndInverter()
        {
            // Flow, pressure, impeller diameter and motor; Calculate combines them into one
            // response whose price and mass add up the parts.
            var fan = new DorlaniaPmFan(3000, 500, 400, "AZ150-45-D120A");
            fan.Calculate();
            var r = fan.Response;

            Assert.Equal(0, r.ErrorCode);
            Assert.Equal("RH40C", r.Impeller);
            Assert.Equal("DF2-202M0", r.InverterType);
            Assert.Equal(320 + 144 + 101.99 + 76, r.Price, 6);   // motor + inverter + impeller + mounting frame
            // The mass sums three parts, 5.4 + 2.2 + 6.0 = 13.6, compared to six decimals.
            Assert.Equal(5.4 + 2.2 + 6.0, r.Mass, 6);
            Assert.InRange(r.Torque, 0.1, 4.5);
            // Power drops at each stage: system input above motor input, motor input above shaft
            // power.
            Assert.True(r.SystemPower > r.MotorInputPower && r.MotorInputPower > r.ShaftPower);
        }

        [Theory]
        [InlineData(3000, 500, 400, "AZ220-55-P140A")]   // sleeve 28 does not fit the RH40C
        [InlineData(3000, 500, 400, "no motor")]
        public void DorlaniaRejectsACombinationThatDoesNotFit(int q, int p, int impeller, string motor)
        {
            var fan = new DorlaniaPmFan(q, p, impeller, motor);
            // A combination that does not fit still yields exactly one row, marked with error -1.
            fan.CalculateByImpellerMotor(impeller, motor);

            Assert.Equal(-1, Assert.Single(fan.Responses).ErrorCode);
        }

        [Theory]
        [InlineData(6000, 800, 450)]   // needs more torque than the motor gives
        [InlineData(2000, 700, 250)]   // needs more speed than the motor allows
        public void DorlaniaDropsACombinationThatCannotRun(int q, int p, int impeller)
        {
            var fan = new DorlaniaPmFan(q, p, impeller, "AZ108-30-S120A");
            // A combination that fits but cannot run yields no rows, and Response then carries
            // error -1.
            fan.CalculateByImpellerMotor(impeller, "AZ108-30-S120A");

            Assert.Empty(fan.Responses);
            Assert.Equal(-1, fan.Response.ErrorCode);
        }

        [Fact]
        public void DorlaniaBySleeveTakesTheImpellersWithThatSleeve()
        {
            var fan = new DorlaniaPmFan(3000, 500, ImpellerMaterial.Composite);
            fan.CalculateBySleeveDiam(28);

            // Rows with errors stay in Responses, so only rows with error 0 are checked.
            var valid = fan.Responses.Where(r => r.ErrorCode == 0).ToList();
            Assert.NotEmpty(valid);
            Assert.All(valid, r => Assert.Contains(r.Impeller, new[] { "RH45C", "RH50C", "RH56C", "RH63C" }));
            Assert.Contains(valid, r => r.SleeveDiameter == 24);   // a motor fits by any sleeve the impeller offers
        }

        [Fact]
        public void DorlaniaByDiameterStaysInTheRange()
        {
            var fan = new DorlaniaPmFan(3000, 500, ImpellerMaterial.Metal);
            // Both ends of the range are inclusive: 400 and 450 both appear among the valid rows.
            fan.CalculateByImpellerDiam(400, 450);

            var valid = fan.Responses.Where(r => r.ErrorCode == 0).ToList();
            Assert.Equal(new[] { 400, 450 }, valid.Select(r => r.ImpellerDiameter).Distinct().OrderBy(d => d));
            Assert.All(valid, r => Assert.Equal(ImpellerMaterial.Metal, r.ImpellerMaterial));
        }

        [Fact]
        public void ComefriKeepsTheCandidatesOfItsSeries()
        {
            // An empty id still calculates: the response lists candidates of the TLZ series, with
            // one configuration per fan.
            var fan = new ComefriFan(3000, 500, "");
            fan.Calculate();

            Assert.NotEmpty(fan.Response.Fans);
            Assert.Equal(fan.Response.Fans.Count, fan.Response.Configurations.Count);
            Assert.All(fan.Response.Fans, f =>
            {
                Assert.Equal("TLZ", f.t_seriev);
                // t_nfunzi lies between 1 and t_nlimit, and t_pstafu equals the requested 500 to
                // six decimals.
                Assert.InRange(f.t_nfunzi, 1, f.t_nlimit);
                Assert.Equal(500, f.t_pstafu, 6);
            });
            // The first entry of each configuration's listConf has a positive t_przuni.
            Assert.All(fan.Response.Configurations, c => Assert.True(c.listConf[0].t_przuni > 0));
        }
    }
}
