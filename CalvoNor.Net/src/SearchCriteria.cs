/*
 * Holds search limits on heat-recovery figure, extent and pressure loss, plus two flags. All are
 * set by one constructor, and only MaxExtent can change afterwards.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace CalvoNor.Net
{
    [ExcludeFromCodeCoverage]
    internal class SearchCriteria
    {
        #region Properties

        public double MinHeatRecoveryFigure { get; private set; }
        public double MaxHeatRecoveryFigure { get; private set; }
        public bool? IsWetHeatRecoveryFigure { get; private set; }
        /// <summary>
        /// This is the only property with a public setter, so MaxExtent can be replaced or set to
        /// null after construction.
        /// </summary>
        public Double? MaxExtent { get; set; }
        public double MaxPressureLossSupplyAir { get; private set; }
        public double MaxPressureLossExhaustAir { get; private set; }
        public bool IsErp2018Required { get; private set; }

        #endregion

        #region Konstruktoren

        /// <summary>
        /// Values are stored as given; the constructor does not check that the minimum is at most
        /// the maximum.
        /// </summary>
        public SearchCriteria(
            double minHeatRecoveryFigure,
            double maxHeatRecoveryFigure,
            bool? isWetHeatRecoveryFigure,
            double? maxExtent,
            double maxPressureLossSupplyAir,
            double maxPressureLossExhaustAir,
            bool isErp2018Required)
        {
            MinHeatRecoveryFigure = minHeatRecoveryFigure;
            MaxHeatRecoveryFigure = maxHeatRecoveryFigure;
            IsWetHeatRecoveryFigure = isWetHeatRecoveryFigure;
            MaxExtent = maxExtent;
            MaxPressureLossSupplyAir = maxPressureLossSupplyAir;
            MaxPressureLossExhaustAir = maxPressureLossExhaustAir;
            IsErp2018Required = isErp2018Required;
        }

        #endregion
    }
}
