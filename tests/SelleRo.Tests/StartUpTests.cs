/*
 * Checks that the start-up tasks of the selection libraries finish and fill the static fan lists,
 * and that the root finder converges from start pairs whether or not they bracket the root. The
 * fan lists are read only after all three tasks have ended.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using SelleRo.Calculate;
using Xunit;

namespace SelleRo.Tests
{
    public class StartUpTests
    {
        public StartUpTests() => Culture.Invariant();

        [Fact]
        public void StartUpTasksEndWithoutFaultAndLoadTheFanLists()
        {
            // The tasks load the lists, so the lists are read only after WaitAll.
            FanCalculationsInit.Initialize();
            var tasks = new[] { FanCalculationsInit.ZiehlAbeggInitializeTask, FanCalculationsInit.EbmInitializeTask, FanCalculationsInit.ComefriInitializeTask };
            Task.WaitAll(tasks);

            Assert.All(tasks, t => Assert.Equal(TaskStatus.RanToCompletion, t.Status));
            var fan = ZiehlAbeggFan.ZaFans.Single(f => f.FanId == "116850");
            Assert.Equal("GR31C-ZID.DG.CR (116850)", fan.Model);
            Assert.Equal(612.0, fan.Price);
            Assert.Contains("R3G400AQ3101", EBMfan.ebmFanNames);
            // Names and ids are parallel lists of equal length.
            Assert.Equal(EBMfan.ebmFanNames.Count, EBMfan.ebmFanIds.Count);
        }
    }

    public class NumMethodsTests
    {
        [Theory]
        [InlineData(3, 4, 1.4142135623730951)]   // x² - 2: both start points right of the root
        [InlineData(0, 3, 1.4142135623730951)]   // bracketing start
        public void FindsTheRootFromAStartPairThatNeedNotBracketIt(double a, double b, double root)
        {
            // For x² - 2 the root is √2 ≈ 1.41421; the result is compared to six decimals,
            // although the tolerance asked for is 1e-9.
            Assert.Equal(root, NumMethods.RootFinding(x => x * x - 2, a, b, 1e-9), 6);
        }

        [Fact]
        public void ThrowsWhereThereIsNoRoot()
        {
            // x² + 1 and the constant 5 never reach zero, so the search throws instead of
            // returning a value.
            Assert.Throws<ArithmeticException>(() => NumMethods.RootFinding(x => x * x + 1, 0, 1, 1e-6));
            Assert.Throws<ArithmeticException>(() => NumMethods.RootFinding(x => 5, 0, 1, 1e-6));
        }
    }
}
