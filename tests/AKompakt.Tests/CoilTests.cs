/*
 * Each test runs Host.Calculation, which first asserts that Search lists the unit id, then takes
 * the second of FullCalculate's four JSON results. From it the test reads one season's coil object
 * and checks its outlet temperature and Warning, plus derived power, flow or valve values. The
 * defaults are a -15 °C winter, 60/40 °C heating water, a 20 °C heating set point, 7/12 °C cooling
 * water and an 18 °C cooling set point. Tests pass only their overrides.
 */
using System;
using Newtonsoft.Json.Linq;
using Xunit;

namespace AKompakt.Tests
{
    /// <summary>The coils of a unit, through FullCalculate: each once at a reachable point and once where it reports a problem.</summary>
    public class CoilTests
    {
        /// <summary>
        /// Newtonsoft's Value&lt;double&gt; converts the token, so a number stored as an integer
        /// reads the same.
        /// </summary>
        private static double D(JToken token) => token.Value<double>();

        [Fact]
        public void WaterHeaterHeatsToTheSetPoint()
        {
            // With no overrides, the 60/40 °C water can lift the air to the 20 °C set point.
            var hcd = Host.Calculation(1)["WinterHcd"];
            // The precision of 2 rounds both values to two decimals, so the outlet must be 20.00.
            Assert.Equal(20, D(hcd["OutletTemperature"]), 2);
            // A null Warning means the coil reached its set point without a limit.
            Assert.Null((string)hcd["Warning"]);
            // Capacity = air mass flow × cp × temperature rise, as the coil engine rated it.
            double air = 700 * 1.2 / 3600 * 1.006 * (20 - D(hcd["InletTemperature"]));
            // For example, an inlet of 0 °C gives 0.2347 kW/K × 20 K ≈ 4.69 kW. The water flow
            // would then be 4.69 / (4.186 × 20) × 3600 ≈ 202 dm³/h.
            Assert.Equal(air, D(hcd["UsablePower"]), 1);
            // Water flow = capacity over the 60/40 °C water: dm³/h.
            Assert.Equal(D(hcd["UsablePower"]) / (4.186 * 20) * 3600, D(hcd["WaterFlowRate"]), 0);
        }

        [Fact]
        public void WaterHeaterBelowItsTargetRunsAtMaximum()
        {
            // Water entering at 25 °C cannot heat the air to 30 °C, so the coil is expected to run
            // flat out.
            var hcd = Host.Calculation(1, waterIn: 25, waterOut: 20, setPoint: 30)["WinterHcd"];
            Assert.Equal("max", (string)hcd["Warning"]);
            // At full output the outlet lies between the coil inlet and the 25 °C entering water.
            Assert.InRange(D(hcd["OutletTemperature"]), D(hcd["InletTemperature"]), 25);
        }

        [Fact]
        public void ChangeOverCoilCoolsToTheSummerSetPoint()
        {
            // The summer result is read with the default 7/12 °C water and 18 °C set point.
            var hcd = Host.Calculation(5)["SummerHcd"];
            Assert.Equal(2, hcd["HeaterCoolerType"].Value<int>());   // WaterChangeOver
            Assert.Equal(18, D(hcd["OutletTemperature"]), 2);
            Assert.True(D(hcd["UsablePower"]) > 0);
        }

        [Fact]
        public void PreHeaterWarmsTheOutdoorAirToMinusThree()
        {
            // At -5 °C outdoor the pre-heater only needs to add 2 K.
            var pre = Host.Calculation(2, outdoor: -5)["WinterPreHeater"];
            Assert.Equal(-3, D(pre["OutletTemperature"]), 2);
            Assert.Null((string)pre["Warning"]);
            // At -15 °C the pre-heater needs 12 K; it reports max and delivers 1.2 at three
            // decimals, leaving its outlet between -15 and -3.
            pre = Host.Calculation(2, outdoor: -15)["WinterPreHeater"];
            Assert.Equal("max", (string)pre["Warning"]);
            Assert.Equal(1.2, D(pre["UsablePower"]), 3);
            Assert.InRange(D(pre["OutletTemperature"]), -15, -3);
        }

        [Fact]
        public void DuctChangeoverCoilHeatsToTheSetPointOrRunsAtMaximum()
        {
            var dhcw = Host.Calculation(1, ductChangeover: true)["WinterDuctChangeoverDHCW"];
            Assert.Equal(20, D(dhcw["OutletTemperature"]), 2);
            Assert.Null((string)dhcw["Warning"]);
            // These are the same unreachable water and set-point values as in the plain heater's
            // max case.
            dhcw = Host.Calculation(1, waterIn: 25, waterOut: 20, setPoint: 30, ductChangeover: true)["WinterDuctChangeoverDHCW"];
            Assert.Equal("max", (string)dhcw["Warning"]);
        }

        [Fact]
        public void DuctWaterCoolerCoolsAndDriesOrRunsAtMaximum()
        {
            // Host.Calculation turns ductAirCooler 1 into Search's ductCooler 1, so the unit must
            // be listed with that cooler.
            var dcw = Host.Calculation(1, ductAirCooler: 1)["SummerDCWDCF"];
            Assert.Equal(18, D(dcw["OutletTemperature"]), 2);
            Assert.Equal("DCW-500x350-4R", (string)dcw["Model"]);
            Assert.True(D(dcw["LatentCapacity"]) > 0 && D(dcw["CondensateFlowRate"]) > 0);
            dcw = Host.Calculation(1, ductAirCooler: 1, coolerSetPoint: 8)["SummerDCWDCF"];
            Assert.Equal("max", (string)dcw["Warning"]);
            Assert.InRange(D(dcw["OutletTemperature"]), 7, 18);   // cooled at full water flow, not below the entering water
        }

        [Fact]
        public void DuctFreonCoolerReachesTheSetPointOnlyWithAColdEnoughEvaporator()
        {
            // ductAirCooler 2 searches with ductCooler 3. Only coolerOut differs between the two
            // calls: at 5 the outlet reaches 18 °C or below, at 20 the coil reports max.
            var dcf = Host.Calculation(1, ductAirCooler: 2, coolerIn: 45, coolerOut: 5)["SummerDCWDCF"];
            Assert.Null((string)dcf["Warning"]);
            Assert.True(D(dcf["OutletTemperature"]) <= 18 && D(dcf["WaterFlowRate"]) > 0);
            dcf = Host.Calculation(1, ductAirCooler: 2, coolerIn: 45, coolerOut: 20)["SummerDCWDCF"];
            Assert.Equal("max", (string)dcf["Warning"]);
        }

        [Fact]
        public void DxCoilCoolsInSummerAndHeatsInWinter()
        {
            // Unit 6 has a DX coil behind the heat exchanger. In summer it must cool below the
            // exchanger's supply outlet, and in winter heat above it.
            var calculation = Host.Calculation(6, coolerOut: 5);
            Assert.True(D(calculation["SummerDX"]["OutletTemperature"]) < D(calculation["SummerHed"]["SupplyOutletTemperature"]));
            Assert.True(D(calculation["WinterDX"]["OutletTemperature"]) > D(calculation["WinterHed"]["SupplyOutletTemperature"]));
            Assert.Null((string)calculation["SummerDX"]["Warning"]);
            calculation = Host.Calculation(6, coolerOut: 20);
            Assert.Equal("max", (string)calculation["SummerDX"]["Warning"]);
        }

        [Fact]
        public void ReportDataOfAUnitWithoutAWaterCoilHasCoilData()
        {
            // The report reads the heater/cooler's coil data of each season, also of a DX unit's.
            Assert.Equal(JTokenType.Object, Host.Calculation(6)["SummerHcd"]["CoilData"].Type);
        }

        [Fact]
        public void MixingPointGetsAValveOrReportsThatNothingFlows()
        {
            // valveType 0 replaces the default of 2, so the mixing point selects a valve.
            var calculation = Host.Calculation(1, valveType: 0);
            var ppu = calculation["WinterPPU"];
            Assert.NotNull((string)ppu["Valve"]);
            Assert.True(D(ppu["Authority"]) >= 0.5);
            // This is the Kv relation Δp = 100 × (Q/Kvs)², with Q in m³/h from the dm³/h flow. For
            // example, 200 dm³/h through Kvs 0.4 gives 100 × 0.25 = 25.
            Assert.Equal(D(ppu["FinvalValvePD"]), 100 * Math.Pow(D(calculation["WinterHcd"]["WaterFlowRate"]) / 1000 / D(ppu["Kvs"]), 2), 6);
            // In summer the plain heater is not used, so its mixing point has no water to control.
            Assert.Equal("No water flow to control", (string)calculation["SummerPPU"]["WarningMessage"]);
        }
    }
}
