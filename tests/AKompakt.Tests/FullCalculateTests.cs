/*
 * Drives search and calculation end to end through Host and LibInterface: a search sets which unit
 * ids a later Calculate accepts, and Calculate returns four JSON objects that the tests read by
 * index. Tests that start from an earlier state call Host.Prepare or Host.Search first, because an
 * id missing from the last search is refused with code 200. Two tests use reflection to reach
 * private members of HeatExchangerData and ObrobexAhu, to check rotor flow rounding and what
 * DeepCopy1 keeps.
 */
using System.Linq;
using System.Reflection;
using AKompakt.Classes;
using AKompakt.Enums;
using AKompakt.Structures;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace AKompakt.Tests
{
    public class FullCalculateTests
    {
        /// <summary>
        /// Reads a JSON number as a double, so sums such as the 150 Pa check add plain doubles.
        /// </summary>
        private static double D(JToken token) => token.Value<double>();

        [Fact]
        public void GivesTheFourResultsOfAUnitFoundBySearch()
        {
            Assert.Contains(1, Host.Search());
            // Index 0 holds the options and an ErrorCode, 1 the season calculation, 2 the report
            // data with code, SPI and efficiency, and 3 the unit id.
            JObject[] results = Host.Calculate(1);
            Assert.Equal(0, (int)results[0]["ErrorCode"]);
            Assert.Equal("Rego", (string)results[0]["AhuOptionsData"]["AhuType"]);
            Assert.Equal(0, (int)results[1]["ErrorCode"]);
            Assert.Equal("DOMEKT-R-700-H-L1-M5/M5-C6-L/A", (string)results[2]["AhuCode"]);
            Assert.Equal(1, (int)results[3]["AhuID"]);
            // The fans work against the 150 Pa outside plus the unit's own drops, at a speed and power the fan maker's data give.
            var fans = results[1]["WinterVd"];
            // The static pressure must beat the sum, for example 150 + filter drop + heat
            // exchanger drop; equality fails.
            Assert.True(D(fans["SupplyFanStaticPress"]) > 150 + D(fans["FilterPdSupply"]) + D(results[1]["WinterHed"]["SupplyPressDrop"]));
            Assert.True(D(fans["SupplyFanRotatingSpeed"]) > 0 && D(fans["SupplyFanUsablePower"]) > 0);
            Assert.Equal(9, fans["CasingLw"].Count());
            // EU 1253/2014 data from the reference point re-runs.
            Assert.True(D(results[2]["SPI"]) > 0 && D(results[2]["ThermalEfficiency"]) > 0);
        }

        [Theory]
        [InlineData(1)]   // rotor
        [InlineData(2)]   // counterflow plate
        [InlineData(3)]   // rotor with reversible heat pump
        public void RecoversHeatFromTheExhaustAir(int ahuId)
        {
            var hed = Host.Calculation(ahuId)["WinterHed"];
            // Recovery must lift the supply at least 1 K above its inlet but no higher than 22,
            // and the exhaust must leave between the supply inlet and 21.
            Assert.InRange(D(hed["SupplyOutletTemperature"]), D(hed["SupplyInletTemperature"]) + 1, 22);
            Assert.InRange(D(hed["ExhaustOutletTemperature"]), D(hed["SupplyInletTemperature"]), 21);
            Assert.InRange(D(hed["SupplyTempEfficiency"]), 50, 100);
            Assert.True(D(hed["SupplyPressDrop"]) > 0);
            if (ahuId == 3)
            {
                // The heat pump warms the supply air further, at a positive COP.
                Assert.True(double.Parse((string)hed["SupplyAirOutTemperatureRHP"]) > D(hed["SupplyOutletTemperature"]));
                Assert.True(double.Parse((string)hed["CopRHP"]) > 1);
            }
        }

        [Fact]
        public void PlateWhoseExhaustCondensesWarmsTheSupplyNoFurtherThanTheExhaustInlet()
        {
            // −15 °C / 85 % outdoor against a 22 °C / 40 % room at 600 m³/h: much of the exhaust's moisture condenses.
            Assert.Contains(6, Host.Search(flow: 600));
            // An outlet between 20 and 22 shows that condensation heat does not push the supply
            // past the top bound.
            Assert.InRange(D(Host.Calculate(6)[1]["WinterHed"]["SupplyOutletTemperature"]), 20, 22);
        }

        [Fact]
        public void RatesARotorAtANonIntegralFlow()
        {
            // The rotor engine reads whole m³/h: the join hands it the flows rounded.
            var calcRotor = typeof(HeatExchangerData).GetMethod("CalcRotor", BindingFlags.NonPublic | BindingFlags.Static);
            // The arguments are supply flow 700.4 at −15 °C / 85 % and exhaust 699.6 at 22 °C / 40
            // %, and both round to 700; the test expects "0" as the first returned field.
            var r = (string[])calcRotor.Invoke(null, new object[] { "500;0", RotorWave.L, 700.4, -15.0, 85.0, 699.6, 22.0, 40.0 });
            Assert.Equal("0", r[0]);
        }

        [Fact]
        public void RefusesAUnitThatTheLastSearchDidNotFind()
        {
            // A search for type 4 replaces the found ids, so id 1 is absent: results[0] carries
            // code 200 and results[1] stays null.
            Host.Search(ahuType: 4);
            JObject[] results = Host.Calculate(1);
            Assert.Equal(200, (int)results[0]["ErrorCode"]);
            Assert.Null(results[1]);
        }

        [Fact]
        public void TakesAUnitFoundByASearchWithoutExtraInfo()
        {
            Host.Prepare();
            // With extraInfo false the search returns a JSON array of "id_code" strings, here ids
            // 1 and 5, and Calculate(1) still accepts id 1.
            string codes = LibInterface.Search(0, 1, 0, 0, 0, 0, 0, 0, 8, false, 0, 1, 1, 700, 150, 700, 150, true, 700, 150, 700, 150, true, extraInfo: false);
            Assert.Equal(new[] { "1_DOMEKT-R-700-H-L1-M5/M5-C6-L/A", "5_DOMEKT-R-700-V-R1-M5/M5-C5.1-L/A" }, JsonConvert.DeserializeObject<string[]>(codes));
            Assert.Equal(0, (int)Host.Calculate(1)[0]["ErrorCode"]);
        }

        [Fact]
        public void DeepCopy1CopiesTheUnitAndKeepsTheSharedOptions()
        {
            Host.Prepare();
            var flows = new FlowPressData(700, 150, 700, 150, true);
            // The unit is built with RotorWave.XL, and the private _rotorWave field is read from
            // the copy to show the value carried over.
            ObrobexAhu copy = new ObrobexAhu(flows, flows, 0, 0, RotorWave.XL, true, 0, FilterClass.M5, FilterClass.M5, 1, 0).DeepCopy1();
            Assert.Equal(0, copy.ErrorCode);
            Assert.Equal(RotorWave.XL, typeof(ObrobexAhu).GetField("_rotorWave", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(copy));
        }

        [Fact]
        public void AUnitKeepsItsOwnDataWhenAnotherIsBuilt()
        {
            Host.Prepare();
            var flows = new FlowPressData(700, 150, 700, 150, true);
            var winter = new TempHumidData(-15, 85, 22, 40, 0, 0, false, 60, 40, 20, 7, 12, 18);
            var rotor = new ObrobexAhu(flows, new FlowPressData(), 0, 0, RotorWave.L, false, 0, FilterClass.M5, FilterClass.M5, 1, 0);
            rotor.AhuCalculate(winter);
            double alone = rotor.CalculationUnitData.WinterHed.BalancedEfficiency;
            // Building a second unit with the other id must not alter the first; a recalculation
            // afterwards has to reproduce the earlier efficiency exactly.
            new ObrobexAhu(flows, new FlowPressData(), 0, 0, RotorWave.L, false, 0, FilterClass.M5, FilterClass.M5, 2, 0);
            rotor.AhuCalculate(winter);
            Assert.Equal(alone, rotor.CalculationUnitData.WinterHed.BalancedEfficiency);
        }

        [Fact]
        public void ReportsCode333WithoutASeason()
        {
            // Even with both seasons off the search finds id 1, and only the calculation object
            // reports 333.
            Assert.Contains(1, Host.Search(isWinter: false, isSummer: false));
            Assert.Equal(333, (int)Host.Calculate(1)[1]["ErrorCode"]);
        }

        [Fact]
        public void CalculateWebReturnsTheCalculatedUnitsThatPassItsFilters()
        {
            Host.Prepare();
            // Rotor unit with a water heater, left side (web 1), M5 filters, 700 m³/h at 150 Pa.
            var units = LibInterface.CalculateWeb(false, 1, false, 0, 1, 1, 1, 1, 700, 150, 700, 150, true, -15, 85, 22, 40, 60, 40, 20,
                28, 50, 24, 50, 7, 12, 18, 45, 5, 0, 0, 0);
            // Exactly one unit must pass the filters; its SPI must be under 0.3 and its balanced
            // efficiency over 70.
            ObrobexAhu unit = Assert.Single(units);
            Assert.Equal("DOMEKT-R-700-H-L1-M5/M5-C6-L/A", unit.ReportData.AhuCode);
            Assert.True(((DomektSpecificData)unit.ReportData).Spi < 0.3);
            Assert.True(unit.CalculationUnitData.WinterHed.BalancedEfficiency > 70);
        }
    }
}
