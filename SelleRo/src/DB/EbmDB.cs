/*
 * Two static lookup tables keyed by fan model name. EBMfan.EbmFanCalculate reads both with
 * TryGetValue, so an absent name counts as 0 for price and K-factor.
 */
using System.Collections.Generic;
using System.Data.SQLite;

namespace SelleRo.DB
{
    static class EbmDB
    {
        /// <summary>
        /// Starts empty; a model without an entry is priced at 0 before the mounting frame price is
        /// added.
        /// </summary>
        internal static readonly Dictionary<string, double> EbmFanPrices = new Dictionary<string, double>();

        /// <summary>
        /// Models sharing the same size digits share a value; for example, every listed 710 model
        /// maps to 545. A repeated key in this initializer would throw when the class is first
        /// used.
        /// </summary>
        internal static readonly Dictionary<string, double> EbmFanK_factors = new Dictionary<string, double>
        {
            {"K3G630AR0201", 438}, {"K3G630AS0501", 438},
            {"K3G710AR0301", 545}, {"K3G710AS0601", 545}, {"K3G710PW0601", 545}, {"K3G710PV0501", 545},
            {"K3G800AR0801", 695}, {"K3G800AS0701", 695}, {"K3G800PV1301", 695}, {"K3G800PW0701", 695}, {"K3G800PC0203", 695},

            {"R3G250AY11C1", 70}, {"R3G280AU11C1", 93}, {"R3G310AX5290", 116}, {"R3G355AX5690", 148},
            {"R3G355BC9201", 148}, {"R3G355PI9301", 148}, {"R3G355PJ7501", 148}, {"R3G355RJ7501", 148},
            {"R3G400AQ3101", 188}, {"R3G400AY8701", 188}, {"R3G400PA2771", 188}, {"R3G400PI9201", 188},
            {"R3G450AQ2401", 240}, {"R3G450AZ3001", 240}, {"R3G450PA2371", 240},
            {"R3G450PB2401", 240}, {"R3G450PA3103", 240}, {"R3G450PA3102", 240},
            {"R3G500AP2501", 281}, {"R3G500AQ3301", 281}, {"R3G500PB3301", 281},
            {"R3G560AP2168", 348}, {"R3G560AQ0401", 348}, {"R3G560PC0401", 348},
            {"K3GA00PV0301", 1200},

            {"R3G250BB01J9", 70}, {"R3G280BB04J9", 93},
            {"R3G250RE0707", 69}, {"R3G250RO4078", 69},
            {"R3G280RO4071", 77}, {"R3G280RR04I1", 77},
            {"R3G280RR03H1", 77}, {"R3G355AY4001", 148}
        };
    }
}
