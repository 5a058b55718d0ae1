/*
 * Declares the enums and plain structs that carry codes, options and results between the request
 * parser and the calculation. Description attributes hold the display text for each value. Every
 * enum except Season fixes its numeric values explicitly. The parser maps its text codes onto
 * FoilType, WaveType, DriveType, PurgeType, HousingType and DrivePosition.
 */
using System.ComponentModel;

namespace ARotor
{
    /// <summary>
    /// Wheel200 is 0, so a default or unparsed depth value corresponds to it.
    /// </summary>
    public enum WheelDepth
    {
        Wheel200 = 0,
        Wheel120 = 1
    }

    public enum FactoringStatus
    {
        IsProduced = 0,
        IsPlanning = 1,
        IsStopped = 2,
        NoSuchWave = 3,
        NotCertified = 4
    }

    public enum FlowrateDimension
    {
        [Description("m³/h")]
        m3_per_h = 0,
        [Description("kg/h")]
        kg_per_h = 1
    }
    public enum HousingType
    {
        [Description("Horizontal")]
        Horizontal = 0,
        [Description("Vertical")]
        Vertical = 1
    }

    public enum PurgeType
    {
        [Description("No purge")]
        NoPurge = 0,
        [Description("On the right in front of")]
        RightFront = 1,
        [Description("On the left in front of")]
        LeftFront = 2,
        [Description("On the opposite side from the right")]
        RightOpposite = 3,
        [Description("On the opposite side from the left")]
        LeftOpposite = 4
    }

    /// <summary>
    /// BottomLeft is 0, so a HousingData left at its default has BottomLeft, which no status 22
    /// check rejects.
    /// </summary>
    public enum DrivePosition
    {
        [Description("On the left bottom")]
        BottomLeft = 0,
        [Description("On the left top")]
        TopLeft = 1
    }

    /// <summary>
    /// ST is 0, so a HousingData built without a housing still reports drive type ST.
    /// </summary>
    public enum DriveType
    {
        [Description("ST")]
        ST = 0,
        [Description("VM")]
        VM = 1,
        [Description("MM")]
        MM = 2,
        [Description("SZ")]
        SZ = 3,
        [Description("SP")]
        SP = 4,
        [Description("SPT")]
        SPT = 5
    }

    public enum WaveType //Go inside WaveFoil
    {
        [Description("UL (ultra low)")]
        UL = 0,
        [Description("SL (super low)")]
        SL = 1,
        [Description("XL (extra low)")]
        XL = 2,
        [Description("L (low)")]
        L = 3,
        [Description("M (medium)")]
        M = 4,
        [Description("ML (1.7 mm)")]
        ML = 5
    }

    public enum FoilType
    {
        [Description("AL (Condensation)")]
        AL = 0,
        [Description("AH (Sorption silicagel)")]
        AH = 1,
        [Description("AZ (Sorption 4Å molecular sieve)")]
        AZ = 2,
        [Description("AZM (Hygroscopic)")]
        AZM = 3
    }

    internal enum Season
    {
        Winter,
        Summer
    }

    /// <summary>
    /// The internal fields are visible only inside this assembly. DriveType, Power and
    /// ProtectionClass are the ones written to the output string.
    /// </summary>
    public struct DriveInfo
    {
        internal int MinDiameter;
        internal int MaxDiameter;
        internal double Mass;

        public DriveType DriveType;
        public double Power;
        public string ProtectionClass;
    }

    /// <summary>
    /// Holds the price code and coefficient from request fields 1 and 2 as they were parsed.
    /// </summary>
    public struct PricePassword 
    {
        public string PriceCode;
        public double PriceCoefficient;
    }

    /// <summary>
    /// The parser fills every field after HasHousing only when HasHousing is true.
    /// </summary>
    public struct HousingData
    {
        //Init housing
        public bool HasHousing;
        public HousingType HousingType;
        public PurgeType PurgeType;
        public DrivePosition DrivePosition;
        public DriveType DriveType;
        /// <summary>
        /// A value of 0 here means the size is derived from the wheel diameter when the input is
        /// parsed.
        /// </summary>
        public int CasingWidth; //Casing size
        public int CasingHeight; //Casing size
        public int CasingDepth; //Casing size
        public bool IsCoated; //is casing coated
    }

    public struct ElementsPrice
    {
        //Price        
        public double BeltPrice;
        public double HousingPrice;
        public double DrivePrice;
        public double PurgePrice;
        public double WheelPrice;
    }

}
