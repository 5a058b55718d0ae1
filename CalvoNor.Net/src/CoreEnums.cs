/*
 * Public enums marked COM-visible, each with explicit integer values except ErrorCode, so their
 * numbers stay fixed if members are reordered. Two implicitly numbered enums close the list.
 * Several enums use an undef member to mark an unset value, but at either 0 or -1. That choice
 * decides whether a zero-initialized field reads as undef or as a real member.
 */
using System.Runtime.InteropServices;

namespace CalvoNor.Net
{
    /// <summary>
    /// undef is 0, so a default-initialized value reads as undef. CR, CV and CK here are 6, 7 and
    /// 8, not the 1 to 3 of GegenstromTypen.Baureihe, so converting between the two needs a mapping
    /// by name rather than a cast.
    /// </summary>
    [ComVisible(true)]
    public enum ConstructionType
    {
        undef = 0,
        Default = 1,
        AN = 2,
        Softcool_PHE = 3,
        Softcool_Cooling = 4,
        RekPlus = 5,
        CR = 6,
        CV = 7,
        CK = 8
    }

    [ComVisible(true)]
    public enum CasingMaterialType 
    {
        undef = 0,
        SteelGalvanised = 1,
        SteelCoated = 2, 
        StainlessSteel_1_4301 = 3,
        StainlessSteel_1_4404 = 4,
        Aluminium = 5,
        PP = 6,
        PVC = 7,
        AluCoated = 8
    }

    /// <summary>
    /// undef is -1 because 0 is already Alu; a default-initialized field therefore holds Alu, not
    /// undef.
    /// </summary>
    [ComVisible(true)]
    public enum DamperMaterialType
    {
        undef = -1,
        Alu = 0,
        AluTightened = 1,
        StainlessSteel = 2,
        AluCoated = 3,
        StainlessSteel14301 = 4,
        StainlessSteel14571 =5
    }


    /// <summary>
    /// The same -1 scheme applies here, so the default value is PU.
    /// </summary>
    [ComVisible(true)]
    public enum SealingType
    {
        undef = -1,
        PU = 0,
        Silicone = 1,
        Ceramic = 2,
        SolventBased = 3

    }


    [ComVisible(true)]
    public enum BlocMaterialType
    {
        undef = 0,
        Aluminium = 1,
        AluminiumEpoxy = 2,
        StainlessSteel = 3,
        PP = 4,
        PVC = 5,
        PolymerAlu = 6,
        PolymerAluminiumEpoxy = 7,
        PolymerStainlessSteel = 8,
        AluminiumHydrophil = 9,
        PolymerPP = 10,
        PPPET =11,
        PolymerABS = 12
    }

    /// <summary>
    /// The values match AccublocTypen.SpeicherMaterial, so a cast between the two keeps the member
    /// name.
    /// </summary>
    [ComVisible(true)]
    public enum StorageMaterialType
    {
        Aluminium = 0,
        AluminiumSorption = 1
    }

    [ComVisible(true)]
    public enum HolePatternType
    {
        Without = 0,
        ThreadInsertM8 = 1,
        ThreadInsertM10 = 2,
        ThreadInsertM12 = 3
    }

    /// <summary>
    /// Numerically equal to GDTypen.Plattenanordnung (-1, 0, 1).
    /// </summary>
    [ComVisible(true)]
    public enum PlatesLayoutType
    {
        undef = -1,
        Vertical = 0,
        Horizontal = 1
    }

    [ComVisible(true)]
    public enum VentilatorsLayoutType
    {
        LowPressureSideLowPressureSide = 0,
        LowPressureSideHighPressureSide = 1
    }

    /// <summary>
    /// None is 0 and undef is -1, so a default-initialized BypassType reads as None.
    /// </summary>
    [ComVisible(true)]
    public enum BypassType
    {
        undef = -1,
        None = 0,
        ExhaustAirBypass = 1,
        SupplyAirBypass = 2,
        WithBypass = 3
    }

    [ComVisible(true)]
    public enum BypassPositionType
    {
        undef = 0,
        Lateral = 1,
        Centered = 2,
        A = 3,
        B = 4
    }

    [ComVisible(true)]
    public enum BypassShaftPosition
    {
        undef=0,
        ExternalShaftBypassSideOrBack = 1,
        ExternalShaftPacketSideOrFront = 2,
        InternalShaft=3
    }

    [ComVisible(true)]
    public enum BypassShaftDrive
    {
        undef = 0,
        Squared12mmLength60mm = 1,
        Squared12mmLength100mm = 2,
        Squared12mmLength150mm = 3,
        Round16mmLength100mm = 4
    }

    [ComVisible(true)]
    public enum FlowType
    {
        undef = 0,
        StdVolume = 1,
        Mass = 2,
        Volume = 3,
        NominalVolume = 4
    }

    [ComVisible(true)]
    public enum CasingType
    {
        undef = 0,
        Installation = 1,
        Flange = 2
    }

    /// <summary>
    /// Implicitly numbered: Succeeded is 0, XmlParsingError 1 and CalculationError 2, so inserting
    /// a member shifts the later ones.
    /// </summary>
    [ComVisible(true)]
    enum ErrorCode
    {
        Succeeded,
        XmlParsingError,
        CalculationError
    }

    public enum EnvironmentMode
    {
        Standard = 0,
        AHRI = 1
    }

    public enum BaureihenFilter { Alle, AN, CA }
}
