/*
 * Computes eco-design figures for one air-handling unit (pressure drops, fan efficiencies, SFPint
 * limits and compliance flags, maximum flow, specific power input, and annual energy values) and
 * holds them as JSON-serializable properties. The long constructor runs in a fixed order: it first
 * sums extra pressure losses into local totals, then runs a winter block and a summer block for
 * whichever seasons are in use, and writes the internal pressure drops back into the passed unit's
 * seasonal data. It then solves a polynomial pressure balance for the maximum flow and queries fan
 * and heat-exchanger data at that flow and at 70% of it. From those results it derives Spi, Sec,
 * Aec and Ahs. ThermalEfficiency and the unscaled Spi must exist before the Sec/Aec/Ahs loops,
 * which is why Spi is rescaled only at the very end.
 */
using System;
using AKompakt.Classes;
using AKompakt.Enums;
using Newtonsoft.Json;

namespace AKompakt.Structures
{
  /// <summary>
  /// Every value property has a private setter, so only the constructors or the JSON deserializer
  /// fill it; RecairWarning alone can be set from outside.
  /// </summary>
  public class DomektSpecificData : EuroData
  {
    #region Fields

    /// <summary>
    ///   Specific Economy Class, if unit supports more regimes there must be more indexed key/value pairs.
    ///   Fan extimated power under 2 MW (%).
    /// </summary>
    [JsonProperty("SEC")] 
    public double[] Sec { get; private set; }
    /// <summary>
    ///  DomektHRS type: None, Regenerative or Recuperative.
    /// </summary>
    [JsonProperty("DomektHRSType")] 
    public DomektHrsType DomektHrsType { get; private set; }
    /// <summary>
    ///   Effectiveness of thermal recovery (%). (thermalEfficiency)
    /// </summary>
    [JsonProperty("ThermalEfficiency")] 
    public double ThermalEfficiency { get; private set; }
    /// <summary>
    ///   Maximum flow rate, if liping casing manufacturer, it must be 300 m3 / h lower (m3 / h). (Q_max)
    /// </summary>
    [JsonProperty("MaxFlowRate")]
    public double MaxFlowRate { get; private set; }
    /// <summary>
    ///   Suppression of max flow rate in case of lipDuko casing instalation (m3 / h).
    /// </summary>
    [JsonProperty("MaxFlowRateisLipduko")] 
    public double MaxFlowRateisLipduko { get; private set; }
    /// <summary>
    ///   Real power input of vent unit at Q_max with clean filters, but without controlling unit. (W) (P_max)
    /// </summary>
    [JsonProperty("PowerMaxFlowRate")] 
    public double PowerMaxFlowRate { get; private set; }
    /// <summary>
    ///   Casing noise in the surroundings. ( fan("), EN ISO 3741,5135-1:2015(E), 5135-2:2015(E) ) (L_WA)
    /// </summary>
    [JsonProperty("CasingLwa")] 
    public double CasingLwa { get; private set; }
    /// <summary>
    ///   Reference flow rate. (0,7Q_max) (m3 / s) (q_ref)
    /// </summary>
    [JsonProperty("ReferFlowRate")] 
    public double ReferFlowRate { get; private set; }
    /// <summary>
    ///   Reference pressure difference (Pa). (Δ_ps,ref)
    /// </summary>
    [JsonProperty("ReferPressDiff")] 
    public double ReferPressDiff { get; private set; }
    /// <summary>
    ///   Specific Power Input at reference pressure (W / (m3 / h). (SFP_INT)
    /// </summary>
    [JsonProperty("SPI")] 
    public double Spi { get; private set; }
    /// <summary>
    ///   Specicic power input. Parameter for specific economy calculation.
    /// </summary>
    [JsonProperty("SPIchart")] 
    public double SpiChart { get; private set; }
    /// <summary>
    ///   Control factor. (distintct units 0.65 or 0.85)
    /// </summary>
    [JsonProperty("ControlFactor")] 
    public double ControlFactor { get; private set; }
    /// <summary>
    ///   Subject category. Variant control units with 1-speed fans or frequency equipment.
    /// </summary>
    [JsonProperty("ControlTypology")] 
    public ControlTypology ControlTypology { get; private set; }
    /// <summary>
    ///   Instructions in case of unidirectonal grille.
    /// </summary>
    [JsonProperty("UnidirectGrillInstruct")] 
    public string UnidirectGrillInstruct { get; private set; }
    /// <summary>
    ///   Electricity consumption. (kWh / year) (AEC)
    /// </summary>
    [JsonProperty("AEC")] 
    public double[] Aec { get; private set; }
    /// <summary>
    ///   Annual heating energy saving (kWh / year) (AHS)
    /// </summary>
    [JsonProperty("AHS")] 
    public double[] Ahs { get; private set; }
    /// <summary>
    ///   Supply's internal pressure during winter (complies with EN 13053). 
    /// </summary>
    [JsonProperty("VentComponentPdWinterSupply")] 
    public double VentComponentPdWinterSupply { get; private set; }
    /// <summary>
    ///   Exhaust's internal pressure during winter (complies with EN 13053).
    /// </summary>
    [JsonProperty("VentComponentPdWinterExhaust")] 
    public double VentComponentPdWinterExhaust { get; private set; }
    /// <summary>
    ///   Supply's internal pressure during summer (complies with EN 13053). 
    /// </summary>
    [JsonProperty("VentComponentPdSummerSupply")] 
    public double VentComponentPdSummerSupply { get; private set; }
    /// <summary>
    ///   Exhaust's internal pressure during summer (complies with EN 13053).
    /// </summary>
    [JsonProperty("VentComponentPdSummerExhaust")] 
    public double VentComponentPdSummerExhaust { get; private set; }
    /// <summary>
    ///   Winter el. power imput. 
    /// </summary>
    [JsonProperty("EffectElPowerInputWinter")] 
    public double EffectElPowerInputWinter { get; private set; }
    /// <summary>
    ///   Summer el. power imput. 
    /// </summary>
    [JsonProperty("EffectElPowerInputSummer")] 
    public double EffectElPowerInputSummer { get; private set; }
    /// <summary>
    ///   Acording to regulation (EU) 2016/2281 6 § 2 minimum fan efficiency for this winter unit. (%)
    /// </summary>
    [JsonProperty("MinimumFanEfficiencyWinter2018")] 
    public double MinimumFanEfficiencyWinter2018 { get; private set; }
    /// <summary>
    ///   Acording to regulation (EU) 2016/2281 6 § 2 minimum fan efficiency for this summer unit. (%)
    /// </summary>
    [JsonProperty("MinimumFanEfficiencySummer2018")] 
    public double MinimumFanEfficiencySummer2018 { get; private set; }
    /// <summary>
    ///   Acording to regulation (EU) 2016/1747 6 § 2 minimum HRS fan efficiency for this winter unit. (%)
    /// </summary>
    [JsonProperty("MinimumFanEfficiencyHRSWinter2018")] 
    public double MinimumFanEfficiencyHRSWinter2018 { get; private set; }
    /// <summary>
    ///   Acording to regulation (EU) 2016/1747 6 § 2 minimum HRS fan efficiency for this summer unit. (%)
    /// </summary>
    [JsonProperty("MinimumFanEfficiencyHRSSummer2018")] 
    public double MinimumFanEfficiencyHRSSummer2018 { get; private set; }
    /// <summary>
    ///   Static pressure integral of internal pressure drop for a winter unit. (Pa)
    /// </summary>
    [JsonProperty("SfPintWinter")] 
    public double SfPintWinter { get; private set; }
    /// <summary>
    ///   Static pressure integral of internal pressure drop for a summer unit. (Pa)
    /// </summary>
    [JsonProperty("SfPintSummer")] 
    public double SfPintSummer { get; private set; }
    /// <summary>
    ///   Limit value according regulation (EU) 2016/2281 for winter unit based on devices in unit. (Pa)
    /// </summary>
    [JsonProperty("SfPintlimitWinter2016")] 
    public double SfPintlimitWinter2016 { get; private set; }
    /// <summary>
    ///   Limit value according regulation (EU) 2016/2281 for winter unit based on devices in unit. (Pa)
    /// </summary>
    [JsonProperty("SfPintlimitWinter2018")] 
    public double SfPintlimitWinter2018 { get; private set; }
    /// <summary>
    ///   Limit value according regulation (EU) 2016/2281 for summer unit based on devices in unit. (Pa)
    /// </summary>
    [JsonProperty("SfPintlimitSummer2018")] 
    public double SfPintlimitSummer2018 { get; private set; }
    /// <summary>
    ///   Complains according regulation (EU) 2016/2281 for winter unit.
    /// </summary>
    [JsonProperty("ComplainsWinter2016")] 
    public bool ComplainsWinter2016 { get; private set; }
    /// <summary>
    ///   Complains according regulation (EU) 2016/2281 for winter unit.
    /// </summary>
    [JsonProperty("ComplainsWinter2018")] 
    public bool ComplainsWinter2018 { get; private set; }
    /// <summary>
    ///   Complains according regulation (EU) 2016/2281 for summer unit.
    /// </summary>
    [JsonProperty("ComplainsSummer2018")] 
    public bool ComplainsSummer2018 { get; private set; }
    /// <summary>
    ///   Static pressure integral of internal pressure drop for a unit. (Pa)
    /// </summary>
    [JsonProperty("IntPressureDropNonVentilationComponents")] 
    public double IntPressureDropNonVentilationComponents { get; private set; }
    /// <summary>
    ///   Face velocity for A2E report. (m/s)
    /// </summary>
    [JsonProperty("FaceVelocityWinter")] 
    public double FaceVelocityWinter { get; private set; }
    /// <summary>
    ///   Face velocity for A2E report. (m/s)
    /// </summary>
    [JsonProperty("FaceVelocitySummer")] 
    public double FaceVelocitySummer { get; private set; }
    /// <summary>
    ///   Unitcategory.
    /// </summary>
    [JsonProperty("UnitCategory")] 
    public double UnitCategory { get; private set; }

    /// <summary>
    ///   Warning if total airflows in supply or exhaust side are not balanced.
    /// </summary>
    [JsonProperty("RecairWarning")]
    public bool RecairWarning { get; set; }

    #endregion Fields
    #region Constructors

    /// <summary>
    /// Leaves arrays null, numbers zero and flags false; Newtonsoft.Json creates the instance
    /// through this constructor and then sets the [JsonProperty] members through their private
    /// setters.
    /// </summary>
    public DomektSpecificData()
    {
    }

    /// <summary>
    /// Reads fanPolynom[0..10] (x^10 down to the constant), casingPolynom[0..6] (x^6 down to the
    /// constant) and kFilterSupply[0..1], so shorter arrays throw IndexOutOfRangeException; maxFlow
    /// bounds the root search and caps MaxFlowRate. Besides filling properties, it overwrites
    /// SupplyInternalPd and ExhaustInternalPd on the unit's WinterVd/SummerVd, which the caller
    /// sees.
    /// </summary>
    public DomektSpecificData(ObrobexAhu ahu, double kRot, double kHw, double[] kFilterSupply,
      double[] kFilterExhaust, double[] casingPolynom, double[] fanPolynom, int maxFlow, string[] suppressionElements,
      int fanManufacturer, string fanId, string fanData, int heatExchManufacturer, string heatExchCalcString,
      string unitCategory) : base(ahu)
    {
      // Check if airflow balance is compliant.
      RecairWarning = false;
      // Both seasons' flows are compared whether or not their IsUsed flag is set, and only
      // manufacturer code 5 can raise the warning; e.g. winter supply 500 against exhaust 450 sets
      // it to true.
      if (heatExchManufacturer == 5 && (
        ahu.CalculationUnitData.UnitOperationData.WinterFlowPressData.SupplyFlow !=
        ahu.CalculationUnitData.UnitOperationData.WinterFlowPressData.ExhaustFlow
        || ahu.CalculationUnitData.UnitOperationData.SummerFlowPressData.SupplyFlow !=
        ahu.CalculationUnitData.UnitOperationData.SummerFlowPressData.ExhaustFlow))
      {
        RecairWarning = true;
      }

      // Flow pressure data used bool
      bool isWinterFlowPressData = ahu.CalculationUnitData.UnitOperationData.WinterFlowPressData.IsUsed;
      bool isSummerFlowPressData = ahu.CalculationUnitData.UnitOperationData.SummerFlowPressData.IsUsed;

      // Unit category
      bool isUvm = ahu.SelectUnitData.AhuOptionsData.AhuType == AhuType.Otk;
      // isUvm (type Otk) switches both seasons to supply-only formulas with fixed limits; isRhp
      // adds the RHP pressure corrections and lowers the HRS efficiency constant to 68.
      bool isRhp = ahu.SelectUnitData.AhuOptionsData.AhuType == AhuType.Rhp;

      // GeneralValues
      // ==============
      double addedDownPressureClass5Padd = 0;
      // Holds the M5 penalty taken off the SFPint limits; it stays 0 for any other supply filter
      // class, and the UVM branches never read it.
      double addedDownPressureClass5Uadd = 0;
      // Example: M5 turns a 2016 limit of 1519.2 into 1319.2 and a 2018 limit of 1239.2 into
      // 1049.2.
      if (ahu.SelectUnitData.AhuGeneralData.FilterClassSupply == FilterClass.M5)
      {
        addedDownPressureClass5Padd = 200;
        addedDownPressureClass5Uadd = 190;
      }

      double exhaustPadd = 0;
      double exhasutUadd = 0;
      int otherFrKd = 0;

      // This heater/cooler drop survives only for short codes containing one of the three names
      // tested below; for every other code it is reset to 0.
      if (isWinterFlowPressData)
      {
        IntPressureDropNonVentilationComponents = ahu.CalculationUnitData.WinterHcd.AirPressDrop;
      }
      else
      {
        IntPressureDropNonVentilationComponents = ahu.CalculationUnitData.SummerHcd.AirPressDrop;
      }

      // Roomflow instead Domekt P
      if (!ahu.SelectUnitData.AhuShortCode.Contains("Domekt P 900") &&
          !ahu.SelectUnitData.AhuShortCode.Contains("Domekt S 800") &&
          !ahu.SelectUnitData.AhuShortCode.Contains("Domekt S 1000"))
      {
        // Unknown internal pressure drop for DomektP.
        IntPressureDropNonVentilationComponents = 0;
        if (isSummerFlowPressData && ahu.CalculationUnitData.SummerDCWDCF.AirPressDrop != 0)
        {
          otherFrKd = 15;
        }

        // Assigning rather than adding is safe here because exhaustPadd is still 0 at this point.
        exhaustPadd = otherFrKd;

        // Airpressure drop on supply side except fan (Pa)
        // ===============================================
        bool isSummerHcdWot = false;
        // Guards against a null SummerHcd, so in that case isSummerHcdWot stays false.
        if (ahu.CalculationUnitData.SummerHcd != null)
        {
          isSummerHcdWot =
            ahu.CalculationUnitData.SummerHcd.HeaterCoolerType == AhuHeaterCooler.WaterChangeOver;
        }

        // The heater counts as installed when a heater option is selected and either winter is in
        // use or summer is in use with a water change-over coil.
        bool isHeaterInstalled = (isWinterFlowPressData || (isSummerFlowPressData && isSummerHcdWot)) &&
                                 ahu.SelectUnitData.AhuOptionsData.AhuHeater != AhuHeater.None;

        bool isSummerHcdElectric = false;
        bool isWinterHcdElectric = false;
        if (ahu.CalculationUnitData.SummerHcd != null)
        {
          isSummerHcdElectric = ahu.CalculationUnitData.SummerHcd.HeaterCoolerType == AhuHeaterCooler.Electric;
        }

        if (ahu.CalculationUnitData.WinterHcd != null)
        {
          isWinterHcdElectric = ahu.CalculationUnitData.WinterHcd.HeaterCoolerType == AhuHeaterCooler.Electric;
        }

        bool dhcwIsSummerWinter = ahu.CalculationUnitData.UnitOperationData.WinterTempHumidData.DuctChangeoverDHCW ||
                                  ahu.CalculationUnitData.UnitOperationData.SummerTempHumidData.DuctChangeoverDHCW;

        // Pressure drop in heater
        if (isHeaterInstalled && !(dhcwIsSummerWinter && !(isSummerHcdElectric || isWinterHcdElectric)))
        {
          // Regenerative heating
          if (isWinterFlowPressData && ahu.CalculationUnitData.WinterHcd.HeaterCoolerType == AhuHeaterCooler.WaterDh ||
              isSummerFlowPressData &&
              ahu.CalculationUnitData.SummerHcd.HeaterCoolerType ==
              AhuHeaterCooler.WaterDh)
          {
            // Reached only when the used season's coil is WaterDh (&& binds before ||); the
            // ternary takes the winter drop whenever winter is in use, even if only the summer
            // coil matched. Example: winter WaterDh at 40 Pa, with exhaustPadd 15, gives 55.
            exhaustPadd += isWinterFlowPressData
              ? ahu.CalculationUnitData.WinterHcd.AirPressDrop
              : ahu.CalculationUnitData.SummerHcd.AirPressDrop;
          }
        }

        // Adds at most one season's change-over drop: winter when winter is in use and its coil is
        // not electric, otherwise summer if summer is in use.
        if (dhcwIsSummerWinter)
        {
          if (!isWinterHcdElectric & isWinterFlowPressData)
          {
            exhaustPadd += ahu.CalculationUnitData.WinterDuctChangeoverDHCW.AirPressDrop;
          }
          else if (isSummerFlowPressData)
            exhaustPadd += ahu.CalculationUnitData.SummerDuctChangeoverDHCW.AirPressDrop;
        }

        // Runs whatever season is in use; a summer duct cooler with a 30 Pa drop plus the 15 Pa
        // reserve adds 45 Pa to exhaustPadd.
        if (ahu.CalculationUnitData.UnitOperationData.SummerTempHumidData.DuctAirCoolerIsUsed != 0)
        {
          exhaustPadd += ahu.CalculationUnitData.SummerDCWDCF.AirPressDrop;
        }
      }

      // Calculate face velocity
      if (isWinterFlowPressData)
      {
        // Divides the larger flow in m3/h by 3600 to get m3/s, then divides by FilterArea.
        // Example: max(1200, 1000)/3600 = 0.333, over 0.25 gives 1.33 m/s. A zero area gives
        // Infinity, because this is double division.
        FaceVelocityWinter = Math.Max(ahu.CalculationUnitData.UnitOperationData.WinterFlowPressData.SupplyFlow,
          ahu.CalculationUnitData.UnitOperationData.WinterFlowPressData.ExhaustFlow) / 3600d /
                             ahu.SelectUnitData.AhuGeneralData.FilterArea;
      }

      if (isSummerFlowPressData)
      {
        FaceVelocitySummer = Math.Max(ahu.CalculationUnitData.UnitOperationData.SummerFlowPressData.SupplyFlow,
          ahu.CalculationUnitData.UnitOperationData.SummerFlowPressData.ExhaustFlow) / 3600d /
                             ahu.SelectUnitData.AhuGeneralData.FilterArea;
      }

      // For UVM units, both face velocities are recomputed from the supply flow alone, replacing
      // the max-based values above.
      if (isUvm)
      {
        if (isWinterFlowPressData)
        {
          FaceVelocityWinter = ahu.CalculationUnitData.UnitOperationData.WinterFlowPressData.SupplyFlow / 3600d /
                               ahu.SelectUnitData.AhuGeneralData.FilterArea;
        }

        if (isSummerFlowPressData)
        {
          FaceVelocitySummer = ahu.CalculationUnitData.UnitOperationData.SummerFlowPressData.SupplyFlow / 3600d /
                               ahu.SelectUnitData.AhuGeneralData.FilterArea;
        }
      }

      // Pressure drop in silencers
      // ==========================
      if (isWinterFlowPressData)
      {
        // A silencer's pressure counts only when its type string is non-empty; the winter data is
        // used when winter is in use, otherwise the summer data, even if summer is also unused.
        if (!String.IsNullOrEmpty(ahu.CalculationUnitData.WinterVd.SilencerTypeSupplyInlet))
          exhaustPadd += ahu.CalculationUnitData.WinterVd.SilencerSupplyInletPressure;
        if (!String.IsNullOrEmpty(ahu.CalculationUnitData.WinterVd.SilencerTypeSupplyOutlet))
          exhaustPadd += ahu.CalculationUnitData.WinterVd.SilencerSupplyOutletPressure;

        // Exhaust silencer losses go into exhasutUadd, which keeps them off the supply
        // calculation.
        if (!String.IsNullOrEmpty(ahu.CalculationUnitData.WinterVd.SilencerTypeExhaustInlet))
          exhasutUadd += ahu.CalculationUnitData.WinterVd.SilencerExhaustInletPressure;
        if (!String.IsNullOrEmpty(ahu.CalculationUnitData.WinterVd.SilencerTypeExhaustOutlet))
          exhasutUadd += ahu.CalculationUnitData.WinterVd.SilencerExhaustOutletPressure;
      }
      else
      {
        if (!String.IsNullOrEmpty(ahu.CalculationUnitData.SummerVd.SilencerTypeSupplyInlet))
          exhaustPadd += ahu.CalculationUnitData.SummerVd.SilencerSupplyInletPressure;
        if (!String.IsNullOrEmpty(ahu.CalculationUnitData.SummerVd.SilencerTypeSupplyOutlet))
          exhaustPadd += ahu.CalculationUnitData.SummerVd.SilencerSupplyOutletPressure;

        if (!String.IsNullOrEmpty(ahu.CalculationUnitData.SummerVd.SilencerTypeExhaustInlet))
          exhasutUadd += ahu.CalculationUnitData.SummerVd.SilencerExhaustInletPressure;
        if (!String.IsNullOrEmpty(ahu.CalculationUnitData.SummerVd.SilencerTypeExhaustOutlet))
          exhasutUadd += ahu.CalculationUnitData.SummerVd.SilencerExhaustOutletPressure;
      }

      // Pressure loss difference correction of RHP supply and exhaust air.
      double supplyPressDropRhpCorrection = 0;
      // Both corrections stay 0 for non-RHP units.
      double exhaustPressDropRhpCorrection = 0;

      if (isRhp)
      {
        if (isWinterFlowPressData)
        {
          // The winter supply RHP drop is taken as it stands.
          supplyPressDropRhpCorrection = ahu.CalculationUnitData.WinterHed.SupplyAirPressureDropRHP;
          // The exhaust correction carries a fixed 20 Pa on top of the RHP exhaust drop.
          exhaustPressDropRhpCorrection =
            ahu.CalculationUnitData.WinterHed.ExhaustAirPressureDropRHP + 20;
        }

        if (isSummerFlowPressData)
        {
          // With both seasons in use, the larger value of each wins. Example: winter supply 30
          // against summer 45 gives 45; winter exhaust 25+20=45 against summer 10+20=30 gives 45.
          supplyPressDropRhpCorrection = Math.Max(supplyPressDropRhpCorrection,
            ahu.CalculationUnitData.SummerHed.SupplyAirPressureDropRHP);
          exhaustPressDropRhpCorrection = Math.Max(exhaustPressDropRhpCorrection,
            ahu.CalculationUnitData.SummerHed.ExhaustAirPressureDropRHP + 20);
        }
      }
      // ==========================

      // Winter
      // ======
      if (isWinterFlowPressData)
      {
        // Is the fan static pressure minus every other loss on the supply path. Example: 400 − 0 −
        // 80 − 60 − (150 + 40) − 0 = 70 Pa, which is stored back on WinterVd.
        ahu.CalculationUnitData.WinterVd.SupplyInternalPd = ahu.CalculationUnitData.WinterVd.SupplyFanStaticPress -
                                                            IntPressureDropNonVentilationComponents -
                                                            ahu.CalculationUnitData.WinterHed.SupplyPressDrop -
                                                            ahu.CalculationUnitData.WinterVd.FilterPdSupply -
                                                            (ahu.CalculationUnitData.UnitOperationData.WinterFlowPressData.SupplyPress +
                                                             exhaustPadd) - supplyPressDropRhpCorrection;

        // Adds back the heat-exchanger and filter drops, giving fan static minus external,
        // non-ventilation, exhaustPadd and RHP parts; continuing the example, 80 + 70 + 60 = 210
        // Pa.
        VentComponentPdWinterSupply = ahu.CalculationUnitData.WinterHed.SupplyPressDrop +
                                      ahu.CalculationUnitData.WinterVd.SupplyInternalPd +
                                      ahu.CalculationUnitData.WinterVd.FilterPdSupply;

        bool isElectricMotorInstalled = ahu.CalculationUnitData.WinterVd.SupplyElectricPowerToMotorPM != 0 ||
                                        ahu.CalculationUnitData.WinterVd.ExhaustElectricPowerToMotorPM != 0;

        if (isElectricMotorInstalled)
        {
          EffectElPowerInputWinter = ahu.CalculationUnitData.WinterVd.SupplyElectricPowerToMotorPM +
                                     ahu.CalculationUnitData.WinterVd.ExhaustElectricPowerToMotorPM;
        }
        else
        {
          EffectElPowerInputWinter = 0.001 * (ahu.CalculationUnitData.WinterVd.SupplyFanUsablePower +
                                              ahu.CalculationUnitData.WinterVd.ExhaustFanUsablePower);
        }

        // Gives a percentage, 100·q·p / (3600·P). Example: 1800 m3/h at 400 Pa with a 0.4 kW motor
        // gives 100·1800·400/400/3600 = 50.
        double a2ESupplyStaticEfficiency = 100 * ahu.CalculationUnitData.UnitOperationData.WinterFlowPressData.SupplyFlow *
                                           ahu.CalculationUnitData.WinterVd.SupplyFanStaticPress /
                                           (isElectricMotorInstalled
                                             ? ahu.CalculationUnitData.WinterVd.SupplyElectricPowerToMotorPM * 1000
                                             : ahu.CalculationUnitData.WinterVd.SupplyFanUsablePower) / 3600;

        // UVM (Otk) units skip the exhaust side entirely: their SFPint uses only the supply
        // components, and the limits are fixed.
        if (isUvm)
        {
          // Computes the rounded value of (0.062·ln(q·AhuSfpV/1000) + 0.42)·100 with q in m3/s.
          // Example: q 0.5 and AhuSfpV 1000 give ln 0.5 = −0.693, then 0.377, which rounds to 38.
          MinimumFanEfficiencyWinter2018 = Math.Round(
            (0.062 * Math.Log(ahu.CalculationUnitData.UnitOperationData.WinterFlowPressData.SupplyFlow / 3600d *
                               (ahu.CalculationUnitData.WinterVd.AhuSfpV / 1000)) + 0.42) * 100, 0,
            MidpointRounding.AwayFromZero);

          // Example: 100·210/50 = 420, which fails both fixed limits below.
          SfPintWinter = 100 * (VentComponentPdWinterSupply / a2ESupplyStaticEfficiency);
          // These fixed UVM limits replace the flow-dependent formula used for other types.
          SfPintlimitWinter2016 = 250;
          SfPintlimitWinter2018 = 230;

          // Complains
          ComplainsWinter2016 = (SfPintWinter < SfPintlimitWinter2016) && (a2ESupplyStaticEfficiency >
                                                                           6.2 * Math.Log(ahu.CalculationUnitData.WinterVd
                                                                              .SupplyFanUsablePower * 0.001) + 35);

          // A pass needs both SFPint under the limit and an efficiency above 6.2·ln(P_kW) plus 35
          // (2016) or 42 (2018). Example: 400 W gives 6.2·ln 0.4 + 42 ≈ 36.3, which an efficiency
          // of 50 clears.
          ComplainsWinter2018 = (SfPintWinter < SfPintlimitWinter2018) && (a2ESupplyStaticEfficiency >
                                                                           6.2 * Math.Log(ahu.CalculationUnitData.WinterVd
                                                                              .SupplyFanUsablePower * 0.001) + 42);
        }
        else
        {
          ahu.CalculationUnitData.WinterVd.ExhaustInternalPd = ahu.CalculationUnitData.WinterVd.ExhaustFanStaticPress -
                                                                IntPressureDropNonVentilationComponents -
                                                                ahu.CalculationUnitData.WinterHed.ExhaustPressDrop -
                                                                ahu.CalculationUnitData.WinterVd.FilterPdExhaust -
                                                                (ahu.CalculationUnitData.UnitOperationData.WinterFlowPressData.ExhaustPress + exhasutUadd)
                                                                - exhaustPressDropRhpCorrection;

          // Example: 70 + 65 + 60 − 15 = 180 Pa when otherFrKd is 15.
          VentComponentPdWinterExhaust = ahu.CalculationUnitData.WinterHed.ExhaustPressDrop +
                                          ahu.CalculationUnitData.WinterVd.ExhaustInternalPd +
                                          ahu.CalculationUnitData.WinterVd.FilterPdExhaust - otherFrKd;

          // These are fixed constants chosen by type, not derived from the unit data.
          MinimumFanEfficiencyHRSWinter2018 = isRhp ? 68 : 73;

          // Efficiency calculation
          double a2EExhaustStaticEfficiency = 100 * ahu.CalculationUnitData.UnitOperationData.WinterFlowPressData.ExhaustFlow *
                                              ahu.CalculationUnitData.WinterVd.ExhaustFanStaticPress /
                                              (isElectricMotorInstalled
                                                ? ahu.CalculationUnitData.WinterVd.ExhaustElectricPowerToMotorPM *
                                                  1000
                                                : ahu.CalculationUnitData.WinterVd.ExhaustFanUsablePower) /
                                              3600;


          // Sums the two sides' drop-to-efficiency ratios. Example: 210/50 and 200/50 give
          // 100·(4.2 + 4.0) = 820.
          SfPintWinter = 100 * (VentComponentPdWinterSupply / a2ESupplyStaticEfficiency +
                                VentComponentPdWinterExhaust / a2EExhaustStaticEfficiency);

          // Example: 1800 and 1600 m3/h give 0.5·(0.5 + 0.444) = 0.472 m3/s.
          var averageFlowRate = 0.5 * (ahu.CalculationUnitData.UnitOperationData.WinterFlowPressData.SupplyFlow / 3600d +
                                       ahu.CalculationUnitData.UnitOperationData.WinterFlowPressData.ExhaustFlow / 3600d);
          // Adds 3000·(E/100 − 0.67) only above 67%. Example: E = 80 gives 390 here and 3000·0.07
          // = 210 for 2018.
          double heatRecovLimitAdd = ahu.CalculationUnitData.WinterHed.BalancedEfficiency > 67
            ? (ahu.CalculationUnitData.WinterHed.BalancedEfficiency * 0.01 - 0.67) * 3000
            : 0d;
          double heatRecovLimitAdd2018 = ahu.CalculationUnitData.WinterHed.BalancedEfficiency > 73
            ? (ahu.CalculationUnitData.WinterHed.BalancedEfficiency * 0.01 - 0.73) * 3000
            : 0d;

          // Both branches meet at 2 m3/s (1200 − 300 = 900), so the limit is continuous. Example:
          // 0.472 m3/s with bonus 390 and no M5 gives 1200 + 390 − 70.8 = 1519.2.
          SfPintlimitWinter2016 = averageFlowRate < 2
            ? 1200 + heatRecovLimitAdd - 150 * averageFlowRate - addedDownPressureClass5Padd
            : 900 + heatRecovLimitAdd - addedDownPressureClass5Padd;
          // Same example for 2018: 1100 + 210 − 70.8 = 1239.2.
          SfPintlimitWinter2018 = averageFlowRate < 2
            ? 1100 + heatRecovLimitAdd2018 - 150 * averageFlowRate - addedDownPressureClass5Uadd
            : 800 + heatRecovLimitAdd2018 - addedDownPressureClass5Uadd;

          // Complains
          ComplainsWinter2016 =
            (SfPintWinter < SfPintlimitWinter2016) && ahu.CalculationUnitData.WinterHed.BalancedEfficiency > 67;
          // The efficiency test is strict, so a balanced efficiency of exactly 73 fails 2018 and
          // exactly 67 fails 2016, whatever the SFPint.
          ComplainsWinter2018 =
            (SfPintWinter < SfPintlimitWinter2018) && ahu.CalculationUnitData.WinterHed.BalancedEfficiency > 73;
        }
      }

      // Summer
      // ======
      if (isSummerFlowPressData)
      {
        ahu.CalculationUnitData.SummerVd.SupplyInternalPd = ahu.CalculationUnitData.SummerVd.SupplyFanStaticPress -
                                                            IntPressureDropNonVentilationComponents -
                                                            ahu.CalculationUnitData.SummerHed.SupplyPressDrop -
                                                            ahu.CalculationUnitData.SummerVd.FilterPdSupply -
                                                            (ahu.CalculationUnitData.UnitOperationData.SummerFlowPressData.SupplyPress +
                                                             exhaustPadd) - supplyPressDropRhpCorrection;

        // Summer supply component drop: heat-exchanger plus internal plus filter drop, as for
        // winter.
        VentComponentPdSummerSupply = ahu.CalculationUnitData.SummerHed.SupplyPressDrop +
                                      ahu.CalculationUnitData.SummerVd.SupplyInternalPd +
                                      ahu.CalculationUnitData.SummerVd.FilterPdSupply;

        // Motor detection is repeated per season, so one season can use motor power while the
        // other falls back to usable power.
        bool isElectricMotorInstalled = ahu.CalculationUnitData.SummerVd.SupplyElectricPowerToMotorPM != 0 ||
                                        ahu.CalculationUnitData.SummerVd.ExhaustElectricPowerToMotorPM != 0;

        if (isElectricMotorInstalled)
        {
          EffectElPowerInputSummer = ahu.CalculationUnitData.SummerVd.SupplyElectricPowerToMotorPM +
                                     ahu.CalculationUnitData.SummerVd.ExhaustElectricPowerToMotorPM;
        }
        else
        {
          EffectElPowerInputSummer = 0.001 * (ahu.CalculationUnitData.SummerVd.SupplyFanUsablePower +
                                              ahu.CalculationUnitData.SummerVd.ExhaustFanUsablePower);
        }

        double a2ESupplyStaticEfficiency = 100 * ahu.CalculationUnitData.UnitOperationData.SummerFlowPressData.SupplyFlow *
                                           ahu.CalculationUnitData.SummerVd.SupplyFanStaticPress /
                                           (isElectricMotorInstalled
                                             ? ahu.CalculationUnitData.SummerVd.SupplyElectricPowerToMotorPM * 1000
                                             : ahu.CalculationUnitData.SummerVd.SupplyFanUsablePower) / 3600;

        // Summer tracks only the 2018 figures; no 2016 summer limit or flag exists.
        if (isUvm)
        {
          MinimumFanEfficiencySummer2018 = Math.Round(
            (0.062 * Math.Log(ahu.CalculationUnitData.UnitOperationData.SummerFlowPressData.SupplyFlow / 3600d *
                               (ahu.CalculationUnitData.SummerVd.AhuSfpV / 1000)) + 0.42) * 100, 0,
            MidpointRounding.AwayFromZero);

          SfPintSummer = 100 * (VentComponentPdSummerSupply / a2ESupplyStaticEfficiency);
          // Fixed UVM limit, as for winter.
          SfPintlimitSummer2018 = 230;

          // Uses the 2018 offset of 42; with zero usable power the log is −Infinity, so the
          // efficiency side of the test passes.
          ComplainsSummer2018 = (SfPintSummer < SfPintlimitSummer2018) && (a2ESupplyStaticEfficiency >
                                                                           6.2 * Math.Log(ahu.CalculationUnitData.SummerVd
                                                                              .SupplyFanUsablePower * 0.001) + 42);
        }
        else
        {
          ahu.CalculationUnitData.SummerVd.ExhaustInternalPd = ahu.CalculationUnitData.SummerVd.ExhaustFanStaticPress -
                                                                IntPressureDropNonVentilationComponents -
                                                                ahu.CalculationUnitData.SummerHed.ExhaustPressDrop -
                                                                ahu.CalculationUnitData.SummerVd.FilterPdExhaust -
                                                                (ahu.CalculationUnitData.UnitOperationData.SummerFlowPressData.ExhaustPress + exhasutUadd)
                                                                - exhaustPressDropRhpCorrection;

          VentComponentPdSummerExhaust = ahu.CalculationUnitData.SummerHed.ExhaustPressDrop +
                                          ahu.CalculationUnitData.SummerVd.ExhaustInternalPd +
                                          ahu.CalculationUnitData.SummerVd.FilterPdExhaust;

          // Same fixed constants as in winter.
          MinimumFanEfficiencyHRSSummer2018 = isRhp ? 68 : 73;

          // Efficiency calculation
          double a2EExhaustStaticEfficiency = 100 * ahu.CalculationUnitData.UnitOperationData.SummerFlowPressData.ExhaustFlow *
                                              ahu.CalculationUnitData.SummerVd.ExhaustFanStaticPress /
                                              (isElectricMotorInstalled
                                                ? ahu.CalculationUnitData.SummerVd.ExhaustElectricPowerToMotorPM *
                                                  1000
                                                : ahu.CalculationUnitData.SummerVd.ExhaustFanUsablePower) /
                                              3600;



          SfPintSummer = 100 * (VentComponentPdSummerSupply / a2ESupplyStaticEfficiency +
                                VentComponentPdSummerExhaust / a2EExhaustStaticEfficiency);

          // Average of summer supply and exhaust flows in m3/s.
          var averageFlowRate = 0.5 * (ahu.CalculationUnitData.UnitOperationData.SummerFlowPressData.SupplyFlow / 3600d +
                                       ahu.CalculationUnitData.UnitOperationData.SummerFlowPressData.ExhaustFlow / 3600d);

          // Only the 2018 bonus exists for summer, added above a 73% balanced efficiency.
          double heatRecovLimitAdd2018 = ahu.CalculationUnitData.SummerHed.BalancedEfficiency > 73
            ? (ahu.CalculationUnitData.SummerHed.BalancedEfficiency * 0.01 - 0.73) * 3000
            : 0d;

          SfPintlimitSummer2018 = averageFlowRate < 2
            ? 1100 + heatRecovLimitAdd2018 - 150 * averageFlowRate - addedDownPressureClass5Uadd
            : 800 + heatRecovLimitAdd2018 - addedDownPressureClass5Uadd;

          // A pass needs SFPint under the limit and a balanced efficiency strictly above 73.
          ComplainsSummer2018 =
            (SfPintSummer < SfPintlimitSummer2018) && ahu.CalculationUnitData.SummerHed.BalancedEfficiency > 73;
        }
      }

      // Thurst & Stolen Heat Calculation for regulation (EU) 1253/2014.
      // ==============================================
      double controlFactor =
          ahu.SelectUnitData.AhuOptionsData.AhuController == AhuController.C5 ||
          ahu.SelectUnitData.AhuOptionsData.AhuController == AhuController.C6 ||
          ahu.SelectUnitData.AhuOptionsData.AhuController == AhuController.C6M ||
          ahu.SelectUnitData.AhuOptionsData.AhuController == AhuController.C8
            ? 0.65
            : 0.85;

      // h, eta1Hot and pscaling are parallel three-entry arrays read at the same index i in the
      // Sec, Aec and Ahs loops, so all three must keep the same length.
      var h = new[] { 6552, 5112, 4392 };
      var eta1Hot = new[] { 14.5, 9.5, 5 };
      // pscaling is added directly into Sec and Aec.
      var pscaling = new[] { 5.82, 0.45, 0.0 };

      // Only Recu and Cf keep 5.82 and 0.45; every other type, CFER included, ends with all three
      // entries at 0.
      if (ahu.SelectUnitData.AhuOptionsData.AhuType != AhuType.Recu &&
          ahu.SelectUnitData.AhuOptionsData.AhuType != AhuType.Cf)
      {
        pscaling[0] = 0;
        pscaling[1] = 0;
      }
      // ==============================================

      MaxFlowRate = NumMethods.RootFinding(
        x => (fanPolynom[0] * Math.Pow(x, 10)) + (fanPolynom[1] * Math.Pow(x, 9)) +
             (fanPolynom[2] * Math.Pow(x, 8)) + (fanPolynom[3] * Math.Pow(x, 7)) +
             (fanPolynom[4] * Math.Pow(x, 6)) + (fanPolynom[5] * Math.Pow(x, 5)) +
             (fanPolynom[6] * Math.Pow(x, 4)) + (fanPolynom[7] * Math.Pow(x, 3)) +
             (fanPolynom[8] * Math.Pow(x, 2)) + (fanPolynom[9] * x) + fanPolynom[10]
             - (casingPolynom[0] * Math.Pow(x, 6)) - (casingPolynom[1] * Math.Pow(x, 5)) -
             (casingPolynom[2] * Math.Pow(x, 4)) - (casingPolynom[3] * Math.Pow(x, 3)) -
             (casingPolynom[4] * Math.Pow(x, 2)) - (casingPolynom[5] * x) - casingPolynom[6] -
             (kFilterSupply[0] * Math.Pow(x, 2)) - (kFilterSupply[1] * x) - (kRot * x) - (kHw * Math.Pow(x, 2)) -
             100,
        0.5 * maxFlow,
        0.8 * maxFlow, 0.001);

      // The root sought is where the fan polynomial minus the casing polynomial, the supply filter
      // and kHw quadratics, the kRot linear term and a further 100 Pa reaches zero, searched
      // between 0.5 and 0.8 of maxFlow with tolerance 0.001; it is then capped.
      MaxFlowRate = Math.Min(MaxFlowRate, maxFlow);
      // Example: a root of 1043.7 with maxFlow 1100 is capped here at 1000; a root of 812.6 passes
      // both caps and is floored to 812.
      MaxFlowRate = Math.Min(MaxFlowRate, 1000);
      // Flooring makes the int casts in the GetData call below exact.
      MaxFlowRate = Math.Floor(MaxFlowRate);

      // Panel thickness and filter classes are read once and passed unchanged to both fan data
      // calls.
      var gt = ahu.SelectUnitData.AhuGeneralData.PanelThickness;
      var suppClass = ahu.SelectUnitData.AhuGeneralData.FilterClassSupply;
      var exClass = ahu.SelectUnitData.AhuGeneralData.FilterClassExhaust;

      // Power imput
      var hpData = new VentilatorData();
      // Both branches assign the same value, so hpPadd always equals
      // IntPressureDropNonVentilationComponents, which is 0 for most short codes.
      double hpPadd;
      if (isWinterFlowPressData)
      {
        hpPadd = IntPressureDropNonVentilationComponents;
      }
      else
      {
        hpPadd = IntPressureDropNonVentilationComponents;
      }

      hpData.GetData(new FlowPressData((int)MaxFlowRate, 100, (int)MaxFlowRate, 100, true),
          new TempHumidData(7, 80, 20, 37.7, 0, 0, false), fanManufacturer, fanId, "", 0, fanData,
          0,
          fanPolynom, casingPolynom, suppClass, exClass,
          kFilterSupply, kFilterExhaust, 0, kHw, 0, kRot, suppressionElements,
          ahu.SelectUnitData.AhuShortCode, gt,
          isWinterFlowPressData ? ahu.CalculationUnitData.WinterHed : ahu.CalculationUnitData.SummerHed, hpPadd, false,
          false, 0, 0, 0, "");

      // for power imput - show.
      PowerMaxFlowRate = hpData.SupplyFanUsablePower + 3;

      // Specific power input
      // ====================
      ReferFlowRate = 0.7 * MaxFlowRate / 3600;

      // Heat exchanger
      var heData = new HeatExchangerData();
      // GetData receives lossFlag by ref, but nothing here reads it afterwards.
      int lossFlag = 0;

      // Evaluates the heat exchanger at the reference flow, 0.7·MaxFlowRate, with 50 Pa; the (int)
      // cast truncates, so a product landing just below a whole number loses one m3/h.
      heData.GetData(new FlowPressData((int)(ReferFlowRate * 3600), 50, (int)(ReferFlowRate * 3600), 50, true),
          new TempHumidData(7, 80, 20, 37.7, 0, 0, false), heatExchManufacturer,
          heatExchCalcString, "", ahu.SelectUnitData.AhuOptionsData.RotorWave, true, false, false, 0, 0, false,
          ahu.SelectUnitData.AhuShortCode, ref lossFlag, false, 0, true);

      // The Sec and Ahs loops read this value, so it must be set before them.
      ThermalEfficiency = heData.SupplyDryTempEfficiency;
      // Matches the 50 Pa passed to both reference-flow GetData calls.
      ReferPressDiff = 50;

      hpData.GetData(new FlowPressData((int)(ReferFlowRate * 3600), 50, (int)(ReferFlowRate * 3600), 50, true),
          new TempHumidData(7, 80, 20, 37.7, 0, 0, false), fanManufacturer, fanId, "", 0, fanData,
          0,
          fanPolynom, casingPolynom, suppClass, exClass,
          kFilterSupply, kFilterExhaust, 0, kHw, 0, kRot, suppressionElements,
          ahu.SelectUnitData.AhuShortCode, gt,
          heData, hpPadd, false,
          false, 0, 0, 0, "");

      // Adds 5.3 W only for regenerative types (Rego or RHP).
      double rotorcontrollerpower = ahu.SelectUnitData.AhuOptionsData.AhuType == AhuType.Rego || isRhp ? 5.3 : 0;

      double automaticController = 0;

      // Controllers not listed keep 0 W; C6M and C8 share 3.5 W.
      switch (ahu.SelectUnitData.AhuOptionsData.AhuController)
      {
        case AhuController.C3:
          automaticController = 7;
          break;
        case AhuController.C4:
          automaticController = 4;
          break;
        case AhuController.C5:
          automaticController = 8.7;
          break;
        case AhuController.C6:
          automaticController = 2;
          break;
        case AhuController.C6M:
          automaticController = 3.5;
          break;
        case AhuController.C8:
          automaticController = 3.5;
          break;
      }

      // Contains is case-sensitive; since "Domekt P 900" also contains "Domekt P", it gets 0.95.
      double correctionFactor = ahu.SelectUnitData.AhuShortCode.Contains("Domekt P") ? 0.95 : 0.9;

      // Divides the kW power sum by the reference flow in m3/h. Example: 60 + 55 + 5.3 + 3.5 =
      // 123.8 W, times 0.9 and 0.001, over 0.0972 m3/s = 350 m3/h gives ≈ 0.000318.
      Spi = 0.001 * (hpData.SupplyFanUsablePower + hpData.ExhaustFanUsablePower + rotorcontrollerpower + automaticController) * correctionFactor / (3600 * ReferFlowRate);

      // Reads the ninth entry, so CasingLw must hold at least nine values; it comes from the
      // reference-flow run.
      CasingLwa = hpData.CasingLw[8];

      // Same power sum as Spi but without the 0.001 factor, and divided by an int flow in m3/h.
      // Example: 123.8·0.9/350 = 0.318 W/(m3/h).
      Func<double, double, int, double> spiChartLambda = (supplyFanUsablePower, exhaustFanUsablePower, supplyFlow) =>
        ((supplyFanUsablePower + exhaustFanUsablePower + rotorcontrollerpower + automaticController) * correctionFactor) / supplyFlow;

      // Uses the actual seasonal operating point rather than the reference run; winter is used
      // when in use, otherwise summer.
      SpiChart = (isWinterFlowPressData
                 ? spiChartLambda(ahu.CalculationUnitData.WinterVd.SupplyFanUsablePower,
                   ahu.CalculationUnitData.WinterVd.ExhaustFanUsablePower,
                   ahu.CalculationUnitData.UnitOperationData.WinterFlowPressData.SupplyFlow)
                 : spiChartLambda(ahu.CalculationUnitData.SummerVd.SupplyFanUsablePower,
                   ahu.CalculationUnitData.SummerVd.ExhaustFanUsablePower,
                   ahu.CalculationUnitData.UnitOperationData.SummerFlowPressData.SupplyFlow)); 

      // Specific economy calculation
      // ============================
      Sec = new double[3];
      // Example: with Spi 0.000318, controlFactor 0.85, 80% efficiency and i = 0,
      // 31317·0.7225·0.000318 ≈ 7.20; then 6552·14.5/0.75·0.000344 ≈ 43.58 times (2.2 − 0.2431) ≈
      // 85.27; adding 5.82 gives Sec[0] ≈ −72.3, so negative values occur.
      for (byte i = 0; i < 3; i++)
      {
        // Sec is in engineering units while Spi is still in kW/(m3/h); the rescale to W/(m3/h)
        // happens only at the end of the constructor, so the SEC and AEC loops must stay ahead of
        // that step or their results grow a thousandfold.
        Sec[i] = ((12526.8 / 0.4) * Math.Pow(controlFactor, 2) * Spi) - (h[i] * eta1Hot[i] * Math.Pow(0.75, -1) * 0.000344) *
                 (2.2 - (1.3 * controlFactor * 1.1 * (1 - (0.01 * ThermalEfficiency)))) + pscaling[i];
      }

      // Type
      switch (ahu.SelectUnitData.AhuOptionsData.AhuType)
      {
        // Rego and Rhp map to Regenerative; Recu, Cf and CFER map to Recuperative; every other
        // type, Otk included, maps to None.
        case AhuType.Rego:
        case AhuType.Rhp:
          DomektHrsType = DomektHrsType.Regenerative;
          break;
        case AhuType.Recu:
        case AhuType.Cf:
        case AhuType.CFER:
          DomektHrsType = DomektHrsType.Recuperative;
          break;
        default:
          DomektHrsType = DomektHrsType.None;
          break;
      }

      // Control Factor
      ControlFactor = controlFactor;

      // Type
      ControlTypology = (ControlTypology)(Math.Abs(ControlFactor - 0.85) < 0.01 ? 0 : 1);

      // Unidirect instruction
      if (isUvm)
      {
        // Only UVM units get this text; for others it stays null.
        UnidirectGrillInstruct =
          "Necessary to install regulated supply/exhaust grilles in the facade (roof) for natural air supply/extraction by EN 13142 (4.2; 4.3).";
      }

      // Energy demands
      // ====================
      Aec = new double[3];
      // All three Aec and Ahs entries are written by the loop below.
      Ahs = new double[3];

      // Each index uses the same Spi and ThermalEfficiency and varies only through h, eta1Hot and
      // pscaling.
      for (byte i = 0; i < 3; i++)
      {
        // Spi is rounded to five decimals first. Example: 0.000318 becomes 0.00032;
        // 12526.8·0.7225·0.00032 ≈ 2.896, plus 5.82, times 100 gives about 871.6.
        Aec[i] = (12526.8 * Math.Pow(controlFactor, 2) * Math.Round(Spi, 5, MidpointRounding.AwayFromZero) + pscaling[i]) * 100;
        // Uses ThermalEfficiency rounded to a whole percent and has no pscaling term. Example:
        // 80%, i = 0 gives about 43.58·1.9569·100 ≈ 8527.
        Ahs[i] = h[i] * eta1Hot[i] * Math.Pow(0.75, -1) * 0.000344 * (2.2 - (1.3 * controlFactor * 1.1 * (1 - (0.01 * Math.Round(ThermalEfficiency, 0, MidpointRounding.AwayFromZero))))) * 100;
      }

      // Converts Spi from kW/(m3/h) to W/(m3/h) for the stored value. This must stay the last
      // step, because Sec and Aec above read the unscaled value.
      Spi *= 1000;
    }

    #endregion Constructors
  }
}
