/*
 * Enumerations shared by calculation, configuration, graph and noise code; many members carry
 * explicit numbers, so reordering those members leaves their values unchanged.
 */
namespace ZentaTia.Enums
{
    public enum CalculationType
    {
        fan = 1,
        fanArray = 2,
        multifan = 3,
        fanImpeller = 4,
        motorizedImpeller = 5
    }

    public enum CalculationUnits
    {
        Metric = 1,
        Imperial = 2
    }

    /// <summary>
    /// Member names match the embedded resources that FanDataFactory loads, such as fanDataArray
    /// and graphControlMetricData.
    /// </summary>
    public enum ConfigurationFileType
    {
        fanDataArray = 0,
        fanDimensionsDataArray = 1,
        fanNoiseDataAl = 2,
        fanNoiseDataPl = 3,
        graphControlImperialData = 4,
        graphControlMetricData = 5,
        motorDataArray = 6
    }

    public enum CurveBrushType
    {
        Solid = 0,
        Dash = 1
    }

    public enum CurveType
    {
        StaticPressureLine = 0,
        StaticPressureLineWorking = 1,
        StaticPressureLineWorkingPoint = 2,
        StaticPressureLineWorkingPointLines = 3,
        PowerLine = 4,
        PowerLineWorking = 5,
        PowerLineWorkingPoint = 6,
        PowerLineWorkingPointLines = 7,
        StaticEfficiencyLine = 8,
        StaticEfficiencyLineWorking = 9,
        StaticEfficiencyLineWorkingPoint = 10,
        StaticEfficiencyLineWorkingPointLines = 11,
        WorkingPointTolerances = 12
    }

    /// <summary>
    /// OK is 0 and each later member takes the next number in order, so inserting a member
    /// renumbers all that follow.
    /// </summary>
    public enum ErrorCode
    {
        OK = 0,
        FanCodeNullOrEmpty,
        FanCodeNotFound,
        PressureDropTooLow,
        PressureDropTooHigh,
        AirFlowTooHigh,
        AirFlowTooLow,
        AirFlowHigherThanMaxCalculated,
        PressureHigherThanMaxCalculated,
        PressureLowerThanMinCalculated,
        VMaxEffRpmCannotBeCalculated,
        VMaxEffPowerCannotBeCalculated,
        NumberOfFansTooLow,
        RpmNoSolution,
        PlasticImpellerExpected,
        ALuminumImpellerExpected,
        TemperatureTooHigh,
        TemperatureTooLow,
        OverloadCalculationUnsuccessfull
    }

    /// <summary>
    /// StaticPressure is 1 and the next two follow as 2 and 3; GraphControl dictionaries and
    /// GraphFixedData entries read from JSON use these members.
    /// </summary>
    public enum GraphType
    {
        StaticPressure = 1,
        InputPower,
        StaticEfficiency
    }

    /// <summary>
    /// any is 0, the default value of this enum.
    /// </summary>
    public enum ImpellerMaterial
    {
        plastic = 1,
        aluminum = 2,
        any = 0
    }

    /// <summary>
    /// Numbers skip 4, so HighEfficiency is 5.
    /// </summary>
    public enum SelectionType
    {
        All = 1,
        Economic = 2,
        LowNoise = 3,
        HighEfficiency = 5
    }

    /// <summary>
    /// outlet is 0 and thus the default StreamSide.
    /// </summary>
    public enum StreamSide
    {
        outlet,
        inlet
    }

    public enum Value
    {
        Pressure,
        AirFlow,
        Power,
        Efficiency
    }
}
