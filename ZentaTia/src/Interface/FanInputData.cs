/*
 * Holds one fan selection request for FanSetCalculation: the duty point, air conditions, size
 * limits, model filter and options. The calculation changes this object in place: pressure becomes
 * density-corrected, overload is capped and multifan air volume is split per fan.
 */
namespace ZentaTia.Interface
{
    public class FanInputData
    {
        public double pressure { get; set; }
        public double airVolume { get; set; }
        public double toleranceAirFlow { get; set; }
        public double temperature { get; set; }
        public double altitude { get; set; }

        public double width { get; set; }
        public double height { get; set; }
        public double toleranceWidth { get; set; }
        public double toleranceHeight { get; set; }

        public string[] enabledModels { get; set; }

        /// <summary>
        /// True only for a positive factor; a null factor compares false, so null means overload is
        /// disabled.
        /// </summary>
        public bool overloadEnabled
        {
            get
            {
                return overloadFactor > 0;
            }
        }

        public double? overloadFactor { get; set; }

        public Enums.ImpellerMaterial impelerMaterial { get; set; } = Enums.ImpellerMaterial.any;

        /// <summary>
        /// Fan counts across and down for multifan; a request is rejected only when both are below
        /// 2.
        /// </summary>
        public int numberx = 1;
        public int numbery = 1;

        public Enums.CalculationType calculationType = Enums.CalculationType.fan;

        public Enums.SelectionType selectionType = Enums.SelectionType.All;
        public Enums.CalculationUnits calculationUnits = Enums.CalculationUnits.Metric;
    }
}
