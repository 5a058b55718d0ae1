using System.Globalization;
using Xunit;

// The fan lists and the vendor libraries' state are static for the process: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SelleRo.Tests
{
    /// <summary>Numbers go to and come from the vendor libraries in the current culture: the tests mean the invariant one,
    /// also on the pool threads that load the libraries.</summary>
    internal static class Culture
    {
        internal static void Invariant()
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        }
    }
}
