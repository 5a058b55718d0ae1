/*
 * Holds the limits for a search: heat-recovery range, wet or dry choice, size limit and separate
 * pressure-loss limits for supply and exhaust air.
 */
using System;

namespace CalvoNor.Net
{
	/// <summary>
    /// Kapselt die Suchkriterien
	/// </summary>
	internal class SearchCriteria
	{
	    public double MinHeatRecoveryFigure { get; private set; }

	    public double MaxHeatRecoveryFigure { get; private set; }

        /// <summary>
        /// Nullable, so null is a third state beside true and false.
        /// </summary>
        public Boolean? IsWetHeatRecoveryFigure { get; private set; }

        /// <summary>
        /// Only MaxExtent has a public setter, so it can be changed after construction; every other
        /// value stays as the constructor set it.
        /// </summary>
        public Double? MaxExtent { get; set; }

        public double MaxPressureLossSupplyAir { get; private set; }

        public double MaxPressureLossExhaustAir { get; private set; }

        public SearchCriteria(double minHeatRecoveryFigure, double maxHeatRecoveryFigure, Boolean ?isWetHeatRecoveryFigure, 
            Double? maxExtent, double maxPressureLossSupplyAir, double maxPressureLossExhaustAir)
        {
            MinHeatRecoveryFigure = minHeatRecoveryFigure;
            MaxHeatRecoveryFigure = maxHeatRecoveryFigure;
            IsWetHeatRecoveryFigure = isWetHeatRecoveryFigure;
            MaxExtent = maxExtent;
            MaxPressureLossSupplyAir = maxPressureLossSupplyAir;
            MaxPressureLossExhaustAir = maxPressureLossExhaustAir;
        }
	}
}
