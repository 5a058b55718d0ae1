/*
 * Enumerations of the options for units, parts, additions and printouts. Most members carry a
 * DescriptionAttribute whose text can be read back through reflection as a display label. Members
 * without an explicit value are numbered by position from 0, so their order is part of their
 * numeric meaning. Several enums give two names to one number, and RecuperatorType takes its
 * numbers from RotorWave so that one can be cast to the other.
 */
using System.ComponentModel;

namespace AKompakt.Enums
{
    /// <summary>
    /// Values run from SL = 0 to None = 20 in declaration order. Inserting or moving a member
    /// renumbers every later one, including the L and LAZ numbers that RecuperatorType copies.
    /// </summary>
    public enum RotorWave
    {
        [Description("Ultra low normal")]
        SL,
        [Description("Ultra low sorption silica gel")]
        SLAH,
        [Description("Ultra low sorption 4a molecular sieve")]
        SLAZ,
        [Description("Ultra low hygroscopic")]
        SLAZM,
        [Description("XL/AL")]
        XL,
        [Description("Extra low silica gel")]
        XLAH,
        [Description("Extra low sorption 4a molecular sieve")]
        XLAZ,
        [Description("Extra low hygroscopic")]
        XLAZM,
        [Description("L/AL")]
        L,
        [Description("Low silica gel")]
        LAH,
        [Description("L/AZ")]
        LAZ,
        [Description("Low hygroscopic")]
        LAZM,
        [Description("Middle normal")]
        M,
        [Description("Middle silica gel")]
        MAH,
        [Description("Middle sorption 4a molecular sieve")]
        MAZ,
        [Description("Middle hygroscopic")]
        MAZM,
        [Description("Middle L normal")]
        ML,
        [Description("Middle L silica gel")]
        MLAH,
        [Description("Middle L sorption 4a molecular sieve")]
        MLAZ,
        [Description("Middle L hygroscopic")]
        MLAZM,
        [Description("None")]
        None
    }

    public enum AhuVersion
    {
        [Description("Any")]
        Any,
        [Description("Horizontal")]
        Horizontal,
        [Description("Vertical")]
        Vertical,
        [Description("False ceiling")]
        FalseCeiling
    }

    /// <summary>
    /// Any is explicitly 0, so default(AhuClass) and any unset field read as Any; Kompakt is 1 and
    /// Domekt is 2.
    /// </summary>
    public enum AhuClass
    {
        [Description("Any class")]
        Any = 0,
        [Description("Non residential ventilation unit (Verso)")]
        Kompakt,
        [Description("Residential ventilation unit (Domekt)")]
        Domekt
    }     

    public enum AhuType
    {
        [Description("Any")]
        Any,
        [Description("REGO")]
        Rego,
        [Description("RECU")]
        Recu,
        [Description("OTK")]
        Otk,
        [Description("CF")]
        Cf,
        [Description("RHP")]
        Rhp,
        [Description("CFER")]
        CFER
    }

    /// <summary>
    /// With Any = 0 as the default, None is a separate member with value 3, so "any heater" and "no
    /// heater" stay distinct; WaterElectric is 5 and DXElectric is 6.
    /// </summary>
    public enum AhuHeater
    {
        [Description("Any")]
        Any = 0,
        [Description("Electric")]
        Electric,
        [Description("Water")]
        Water,
        [Description("None")]
        None,
        [Description("DX")]
        DX,
        [Description("HCWE")]
        WaterElectric,
        [Description("HCDXE")]
        DXElectric
    }

    /// <summary>
    /// Electric is 0 and there are no descriptions, so default(AhuHeaterCooler) is Electric, not
    /// None.
    /// </summary>
    public enum AhuHeaterCooler
    {
        Electric,
        Water,
        WaterChangeOver,
        WaterDh,
        None
    }

    public enum AhuMotor
    {
        [Description("Any")]
        Any,
        [Description("EC motor")]
        Ec,
        [Description("AC motor")]
        Ac,
        [Description("PM motor")]
        Pm
    }        

    /// <summary>
    /// A member's number is its position, not the digit in its name: C5 is 3 and C8 is 6.
    /// </summary>
    public enum AhuController
    {
        [Description("Any")]
        Any = 0,
        [Description("C3.1")]
        C3,
        [Description("C4")]
        C4,
        [Description("C5.1")]
        C5,
        [Description("C6")]
        C6,
        [Description("C6M")]
        C6M,
        [Description("C8")]
        C8
    }

    public enum AhuInspSide
    {
        [Description("Any")]
        Any,
        [Description("Right")]
        Right,
        [Description("Left")]
        Left,
        [Description("None (false ceiling)")]
        None
    }

    /// <summary>
    /// TwoWay is 0, so it is the default value.
    /// </summary>
    public enum AhuValveType
    {
        TwoWay,
        ThreeWay,
        None
    }

    public enum DriveType
    {
        [Description("Multispeed drive")]
        MultiSpeedDrive,
        [Description("Variable speed drive")]
        VariableSpeedDrive,
        /// <summary>
        /// Constant and VariableSpeed are aliases of 0 and 1. Enum.ToString or GetName on such a
        /// value may return either name, and only the first two names carry a Description.
        /// </summary>
        Constant = MultiSpeedDrive,
        VariableSpeed = VariableSpeedDrive
    }        

    public enum RemoteVersion
    {
        NoRemote,
        /// <summary>
        /// None is an alias of NoRemote at 0; C41 is 1, C61 is 2 and C62 is 3.
        /// </summary>
        None = NoRemote,
        C41,
        C61,
        C62
    }

    public enum AhuWaterCooler
    {
        None,
        Dcw,
        Dcf
    }        

    /// <summary>
    /// Values are consecutive from No = 0 to Out = 13 and there is no Flags attribute, so a value
    /// names a single addition. Bitwise combining fails: Se | Da gives 3, which is Ho.
    /// </summary>
    public enum Additions
    {
        [Description("No additions")]
        No,
        [Description("Additional sensors (CO₂, motion, VAV")]
        Se,
        [Description("Damper")]
        Da,
        [Description("Hood")]
        Ho,
        [Description("Frame construction")]
        Fr,
        [Description("Backup F7 filter")]
        F7,
        [Description("Backup M5 filter")]
        M5,
        [Description("Silencer")]
        Sa,
        [Description("PPU")]
        Ppu,
        [Description("Humidifier")]
        Hu,
        [Description("Ral color")]
        Ral,
        [Description("External bypass")]
        By,
        [Description("Hygienic fulfillment")]
        Hg,
        [Description("Outdoor version")]
        Out
    }

    public enum KompaktHrsType
    {
        [Description("Runaround HRS")]
        Runaround,
        [Description("Other HRS")]
        Other,
        [Description("No HRS")]
        None
    }

    public enum DomektHrsType
    {
        Recuperative,
        Regenerative,
        None
    }

    public enum Typology
    {
        [Description("Unidirectional")]
        Unidirectional = 0,
        [Description("Bidirectional")]
        Bidirectional = 1,
        /// <summary>
        /// Ahu and Total alias 0 and 1, so Typology.Ahu == Typology.Unidirectional, and a switch
        /// cannot use both as separate case labels.
        /// </summary>
        Ahu = Unidirectional,
        Total = Bidirectional
    }

    public enum ControlTypology
    {
        [Description("Central demand typology")]
        Central,
        [Description("Local demand typology")]
        Local
    }        

    /// <summary>
    /// Numbers do not match Additions for the same name: FilterClass.M5 is 1 but Additions.M5 is 6,
    /// so a cast between the two enums changes meaning.
    /// </summary>
    public enum FilterClass
    {
        [Description("Default filter class")]
        Default,
        [Description("M5")]
        M5,
        [Description("F7")]
        F7
    }

    public enum FilterType
    {
        [Description("No filter")]
        NoFilter,
        [Description("Compact filter")]
        CompactFilter,
        [Description("Bag filter")]
        BagFilter
    }    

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

    /// <summary>
    /// Listed alphabetically from Czech = 0 to Ukrainian = 16, so the default is Czech and English
    /// is 2. A language added in alphabetical place renumbers every later one.
    /// </summary>
    public enum PrintoutLanguage
    {
        Czech,
        Dutch,
        English,
        Finnish,
        French,
        German,
        Hungarian,
        Italian,
        Latvian,
        Lithuanian,
        Polish,
        Romanian,
        Russian,
        Slovak,
        Slovenian,
        Swedish,
        Ukrainian
    }

    /// <summary>
    /// The web calculator's heat recovery choice, passed to Search in the rotor wave slot.
    /// </summary>
    public enum RecuperatorType
    {
        /// <summary>
        /// Reserved equals RotorWave.L (8) and Humidity equals RotorWave.LAZ (10), so
        /// (RotorWave)RecuperatorType.Humidity yields LAZ.
        /// </summary>
        Reserved = RotorWave.L,
        Humidity = RotorWave.LAZ
    }

    /// <summary>
    /// The web calculator's duct cooler choice, passed to Search in the duct cooler slot (0 any, 2
    /// DHCW, 3 DCF).
    /// </summary>
    public enum WebDuctCooler
    {
        DcwWatercooler = 0,
        DcwAirBeforeCoil = 2,
        DcfFreoncooler = 3,
        /// <summary>
        /// Shares 3 with DcfFreoncooler, so the two cannot be told apart once compared or converted
        /// to a number; no member has value 1.
        /// </summary>
        DcfFreonheater = 3
    }

    /// <summary>
    /// Duct air cooler of FullCalculate (ductAirCoolerType): 1 water (DCW rows), 2 freon (DCF rows).
    /// </summary>
    public enum DuctCoolerType
    {
        /// <summary>
        /// Numbers differ from WebDuctCooler for the same cooler. Web value 3 cast here becomes
        /// DcfHeater, and web value 2 becomes Dcf, so converting needs a mapping by meaning rather
        /// than a cast.
        /// </summary>
        Disabled = 0,
        Dcw = 1,
        Dcf = 2,
        DcfHeater = 3
    }
}
