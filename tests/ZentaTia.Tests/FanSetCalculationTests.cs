/*
 * Drives FanSetCalculation.Calculate end to end and checks the FanOutputData it returns: which fan
 * codes are selected, their working speed, power, efficiency, sound level and status code. Most
 * tests go through Select, which fixes the temperature at 20. Tests that need a multifan grid,
 * altitude, overload or imperial units build the FanInputData themselves. Several assertions
 * recompute the expected figure from the duty point, for example by scaling the max-rpm curve with
 * the fan laws, so a change to the catalogue data or the formulas shows up as a numeric mismatch.
 * The class keeps no state of its own.
 */
using System;
using System.Linq;
using Xunit;
using ZentaTia.Enums;
using ZentaTia.Interface;

namespace ZentaTia.Tests
{
    /// <summary>Fan selections through FanSetCalculation, as a program using the library calls it.</summary>
    public class FanSetCalculationTests
    {
        /// <summary>
        /// With no models passed, params gives an empty enabledModels array rather than null. The
        /// first test shows that this still yields two selections, while the status-code test
        /// passes null explicitly.
        /// </summary>
        static FanOutputData Select(double airflow, double pressure, CalculationType type = CalculationType.fan, SelectionType selection = SelectionType.All, params string[] models)
        {
            return FanSetCalculation.Calculate(new FanInputData
            {
                airVolume = airflow,
                pressure = pressure,
                temperature = 20,
                calculationType = type,
                selectionType = selection,
                enabledModels = models,
            });
        }

        [Fact]
        public void SelectsTheFansThatReachTheDutyPointAtTheSpeedThatDeliversIt()
        {
            FanOutputData output = Select(4000, 500);

            Assert.Equal(new[] { "SR-FS-400-A-EC-25", "SR-FS-500-A-EC-40" }, output.calculatedFanData.Select(f => f.fanCode));
            CalculatedFanData fan = output.calculatedFanData[0];
            Assert.Equal("OK", fan.statusCode);
            // The max-rpm curve of SR-FS-400 (3000 rpm) scaled by the fan laws passes the duty point.
            double r = fan.rpmWorking / 3000.0, q = 4000 / 3600.0 / r;
            // At 4000 m³/h, q at max speed is 1.111/r. So 1200r² − 111.1r − 246.9 = 500, giving r
            // ≈ 0.837, about 2510 rpm. The precision of 0 means the pressure must round to 500 Pa.
            Assert.Equal(500, r * r * (1200 - 100 * q - 200 * q * q), 0);
            // Power scales with r³. With r ≈ 0.837 and q ≈ 1.328, this gives 0.586 × 1.619 ≈
            // 0.949, in kW, since the next line multiplies by 1000 to get watts.
            Assert.Equal(r * r * r * (0.6 + 0.9 * q - 0.1 * q * q), fan.fanSetPower, 2);
            // Air power is Q in m³/s times p in Pa, so 1.111 × 500 ≈ 556 W. Over about 949 W this
            // gives an efficiency of roughly 58.5 %.
            Assert.Equal(4000 / 3600.0 * 500 / (fan.fanSetPower * 1000) * 100, fan.efficiency, 6);
            // Sound power drops by 50·log10(r). For r ≈ 0.837 that is about −3.9 dB, so roughly
            // 83.5 dB(A).
            Assert.Equal(87.4 + 50 * Math.Log10(r), fan.acousticPowerOutletA, 1);
            Assert.True(fan.acousticPowerOutlet > fan.acousticPowerOutletA);
            Assert.Equal(2.5, fan.motorPower);
            Assert.True(fan.priceSrp.isOk);
        }

        [Theory]
        [InlineData(SelectionType.Economic)]
        [InlineData(SelectionType.HighEfficiency)]
        [InlineData(SelectionType.LowNoise)]
        public void ReturnsTheBestFanForTheSelectionType(SelectionType selection)
        {
            var all = Select(4000, 500).calculatedFanData;
            var best = Select(4000, 500, CalculationType.fan, selection).calculatedFanData;

            // HighEfficiency negates efficiency so that the ascending OrderBy puts the highest
            // value first. The other two types rank lowest power or lowest A-weighted inlet sound
            // first.
            Func<CalculatedFanData, double> key = selection == SelectionType.Economic ? f => f.fanSetPower
                : selection == SelectionType.LowNoise ? f => f.acousticPowerInletA : (Func<CalculatedFanData, double>)(f => -f.efficiency);
            // The single result must equal the top of the All list ranked by the same key, so a
            // selection type picks from the fans All would return.
            Assert.Single(best);
            Assert.Equal(all.OrderBy(key).First().fanCode, best[0].fanCode);
        }

        [Theory]
        [InlineData(SelectionType.Economic)]
        [InlineData(SelectionType.LowNoise)]
        public void ReturnsTheBestMultifanSetForTheSelectionType(SelectionType selection)
        {
            // SR-FS-400 is calculated first; the SR-FS-500 set needs less power and is quieter.
            CalculatedFanData best = FanSetCalculation.Calculate(new FanInputData
            {
                airVolume = 16000, pressure = 500, temperature = 20, calculationType = CalculationType.multifan, numberx = 2, numbery = 2, selectionType = selection,
            }).calculatedFanData.Single();

            // The product code prefixes the fan count numberx × numbery, here 2 × 2 = 4, to the
            // model code.
            Assert.Equal("4 x SR-FS-500-A-EC-40", best.productCode);
        }

        [Fact]
        public void FanImpellerSelectsOnlyImpellersAndReportsShaftPower()
        {
            CalculatedFanData fan = Select(4000, 500, CalculationType.fanImpeller).calculatedFanData.Single();

            Assert.Equal("SR-FS-450-A-IM-00", fan.fanCode);
            Assert.Equal("OK", fan.statusCode);
            // For an impeller selection the test expects no set power and a positive shaft power.
            Assert.Equal(0, fan.fanSetPower);
            Assert.True(fan.shaftPower > 0);
        }

        [Fact]
        public void MotorizedImpellerTakesItsOwnCodeDimensionsAndPrice()
        {
            CalculatedFanData fan = Select(4000, 500, CalculationType.motorizedImpeller).calculatedFanData.Single();

            Assert.Equal("SR-MI-400-A-EC-25", fan.fanCode);
            Assert.Equal("OK", fan.statusCode);
            Assert.Equal(460, fan.width);
            Assert.Equal(1200m, fan.priceSrp.priceEur);
        }

        [Fact]
        public void MultifanSplitsTheAirflowAndTotalsTheSet()
        {
            // 16000 m³/h over a 2 × 2 grid is 4000 per fan, the same duty as the single fan. So
            // speed and efficiency match, and power is four times. Sound rises by 10·log10(4) ≈
            // 6.02 dB, and the width is two fans of 560 side by side.
            CalculatedFanData single = Select(4000, 500, CalculationType.fan, SelectionType.All, "SR-FS-400-A-EC-25").calculatedFanData.Single();
            CalculatedFanData set = FanSetCalculation.Calculate(new FanInputData
            {
                airVolume = 16000, pressure = 500, temperature = 20, calculationType = CalculationType.multifan, numberx = 2, numbery = 2,
                enabledModels = new[] { "SR-FS-400-A-EC-25" },
            }).calculatedFanData.Single();

            Assert.Equal("4 x SR-FS-400-A-EC-25", set.productCode);
            Assert.Equal(16000, set.airFlow);
            Assert.Equal(single.rpmWorking, set.rpmWorking);
            Assert.Equal(4 * single.fanSetPower, set.fanArrayPower, 9);
            Assert.Equal(single.efficiency, set.fanArrayEfficiency, 6);
            Assert.Equal(single.acousticPowerOutletA + 10 * Math.Log10(4), set.acousticPowerOutletA, 9);
            Assert.Equal(2 * 560, set.fanArrayWidth);
        }

        [Fact]
        public void ImperialDutyGivesTheMetricSelectionInImperialUnits()
        {
            CalculatedFanData metric = Select(4000, 500).calculatedFanData[0];
            // 1 cfm is 1.6990108 m³/h and 1 inWG is 249.08891 Pa, so this is about 2354 cfm at
            // 2.007 inWG and 68 °F, the same duty as 4000 m³/h, 500 Pa and 20 °C.
            FanOutputData output = FanSetCalculation.Calculate(new FanInputData
            {
                airVolume = 4000 / 1.6990108,
                pressure = 500 / 249.08891,
                temperature = 68,
                calculationUnits = CalculationUnits.Imperial,
            });
            CalculatedFanData fan = output.calculatedFanData[0];

            Assert.Equal(metric.fanCode, fan.fanCode);
            Assert.Equal(metric.rpmWorking, fan.rpmWorking);
            Assert.Equal(4000 / 1.6990108, fan.airFlow, 6);
            // Imperial power is reported in horsepower: kW × 1000 / 745.69987 W per hp.
            Assert.Equal(metric.fanSetPower * 1000 / 745.69987, fan.fanSetPower, 6);
            Assert.Equal(68, output.temperature, 9);
        }

        [Fact]
        public void AltitudeLowersTheDensityAndRaisesThePressureTheFanMustGive()
        {
            FanOutputData sea = Select(4000, 500);
            // With a density ratio of about 0.833 at 1500 m, the fan must give 500 / 0.833 ≈ 600
            // Pa, and so it runs faster.
            FanOutputData high = FanSetCalculation.Calculate(new FanInputData { airVolume = 4000, pressure = 500, temperature = 20, altitude = 1500 });

            Assert.Equal(1.0, sea.densityRatio, 3);
            Assert.Equal(0.833, high.densityRatio, 2);
            Assert.Equal(500 / high.densityRatio, high.pressure, 6);
            Assert.True(high.calculatedFanData[0].rpmWorking > sea.calculatedFanData[0].rpmWorking);
        }

        [Fact]
        public void OverloadAcceptsAPointJustAboveTheCurveAtMaxSpeed()
        {
            // At 3000 rpm the curve gives only 842 Pa at 1.111 m³/s, below 880. Solving 200q² +
            // 100q − 320 = 0 gives q ≈ 1.040 m³/s, about 3742 m³/h. That is 93.6 % of the duty,
            // within the 10 % overload.
            FanOutputData output = FanSetCalculation.Calculate(new FanInputData
            {
                airVolume = 4000, pressure = 880, temperature = 20, overloadFactor = 0.1, enabledModels = new[] { "SR-FS-400-A-EC-25" },
            });
            CalculatedFanData fan = output.calculatedFanData.Single();

            Assert.Equal("OK", fan.statusCode);
            Assert.True(fan.isOverloaded);
            Assert.Equal(3000, fan.rpmWorking);
            Assert.InRange(fan.airFlow, 4000 * 0.9, 4000);
        }

        [Fact]
        public void OverloadAtAltitudeGivesTheSitePressureAsTheDensityRatioOfTheSeaLevelOne()
        {
            // Divided by the density ratio, 730 Pa is about 876 Pa at sea level, above the 842 Pa
            // the max curve gives. The pressure reported at the site is then the sea-level figure
            // times the ratio.
            FanOutputData output = FanSetCalculation.Calculate(new FanInputData
            {
                airVolume = 4000, pressure = 730, temperature = 20, altitude = 1500, overloadFactor = 0.1, enabledModels = new[] { "SR-FS-400-A-EC-25" },
            });
            CalculatedFanData fan = output.calculatedFanData.Single();

            Assert.True(fan.isOverloaded);
            Assert.Equal(fan.staticAirPress * output.densityRatio, fan.actualPressure, 6);
        }

        /// <summary>
        /// Each row pairs an input that no enabled fan serves with the expected code. The rows
        /// include zero airflow or pressure, a model code outside the catalogue, a multifan call
        /// with no grid size and 70 °C.
        /// </summary>
        [Theory]
        [InlineData(CalculationType.fan, 50000, 500, 20, null, "#E07")]
        [InlineData(CalculationType.fan, 4000, 2000, 20, null, "#E08")]
        [InlineData(CalculationType.fan, 500, 5, 20, "SR-FS-500-A-EC-40", "#E09")]
        [InlineData(CalculationType.fan, 7000, 150, 20, "SR-FS-400-A-EC-25", "#E13")]
        [InlineData(CalculationType.fan, 0, 500, 20, null, "#E06")]
        [InlineData(CalculationType.fan, 4000, 0, 20, null, "#E03")]
        [InlineData(CalculationType.fan, 4000, 500, 20, "SR-FS-999-A-EC-99", "#E02")]
        [InlineData(CalculationType.multifan, 4000, 500, 20, null, "#E12")]
        [InlineData(CalculationType.fan, 4000, 500, 70, "SR-FS-400-A-EC-25", "#W16")]
        public void ReportsTheStatusCodeOfADutyPointNoFanServes(CalculationType type, double airflow, double pressure, double temperature, string model, string code)
        {
            FanOutputData output = FanSetCalculation.Calculate(new FanInputData
            {
                airVolume = airflow, pressure = pressure, temperature = temperature, calculationType = type,
                enabledModels = model == null ? null : new[] { model },
            });

            // A failed selection still returns exactly one entry, and that entry carries the
            // status code.
            Assert.Equal(code, output.calculatedFanData.Single().statusCode);
        }

        [Fact]
        public void OverloadBeyondTheToleranceIsAnError()
        {
            // At 1000 Pa, 200q² + 100q − 200 = 0 gives q ≈ 0.781 m³/s, about 2811 m³/h. That is
            // only 70 % of the duty, outside the 10 % tolerance.
            FanOutputData output = FanSetCalculation.Calculate(new FanInputData
            {
                airVolume = 4000, pressure = 1000, temperature = 20, overloadFactor = 0.1, enabledModels = new[] { "SR-FS-400-A-EC-25" },
            });

            Assert.Equal("#E18", output.calculatedFanData.Single().statusCode);
        }

        [Fact]
        public void ListsItsFanModelsAndVersion()
        {
            // The list holds all four catalogue codes in this order, including SR-FS-315 and the
            // impeller, which the default 4000 m³/h, 500 Pa selection does not return.
            Assert.Equal(new[] { "SR-FS-315-P-EC-10", "SR-FS-400-A-EC-25", "SR-FS-450-A-IM-00", "SR-FS-500-A-EC-40" }, FanSetCalculation.GetFanModels());
            // The version string is the first three parts of the assembly version, and each
            // calculated fan carries the same string.
            Assert.Equal(typeof(FanSetCalculation).Assembly.GetName().Version.ToString(3), FanSetCalculation.GetDllVersion());
            Assert.Equal(FanSetCalculation.GetDllVersion(), Select(4000, 500).calculatedFanData[0].dllVersion);
        }
    }
}
