// Stand-in for the coil library CalcCoil (not to be had): the enumerations its callers use.
namespace CalcCoil.States
{
    /// <summary>Refrigerants in the order the callers number them (0 R410a, 4 R134a).</summary>
    public enum RefrigerantType
    {
        R410a,
        R407c,
        R404a,
        R22,
        R134a,
        R507a,
        R32
    }

    /// <summary>How the circuits of a freon coil are split into capacity steps.</summary>
    public enum RefrigerantStepsConfiguration
    {
        OneStep,
        TwoEqualSteps,
        TwoUnequalSteps,
        ThreeSteps
    }

    public enum InspectionSide
    {
        Left,
        Right
    }

    /// <summary>Tube pitch × row pitch in mm.</summary>
    public enum GeometryType
    {
        P25x22,
        P32x28,
        P40x35
    }
}
