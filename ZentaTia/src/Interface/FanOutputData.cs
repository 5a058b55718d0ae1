/*
 * Carries one selection's results: the copied request, the air density and pressure corrections,
 * and the list of per-model results. After selection that list holds either all results or a
 * single best one.
 */
using System.Collections.Generic;

namespace ZentaTia.Interface
{
    public class FanOutputData
    {
        public double pressure { get; set; }
        public double airVolume { get; set; }
        public double altitudePressure { get; set; }
        public double density { get; set; }
        public double densityRatio { get; set; }

        public double actualPressure  { get; set; }

        public double width { get; set; }
        public double height { get; set; }
        public double toleranceWidth { get; set; }
        public double toleranceHeight { get; set; }

        public Enums.CalculationType calculationType { get; set; }
        public Enums.SelectionType selectionType { get; set; }
        public Enums.CalculationUnits calculationUnits = Enums.CalculationUnits.Metric;

        /// <summary>
        /// Stays null until CopyInputData creates it, so it must exist before any result is added.
        /// </summary>
        public List<CalculatedFanData> calculatedFanData { get; set; }
        public long calculationTime { get; set; }

        public double temperature { get; set; }
        public double altitude { get; set; }
    }
}
