/*
 * Holds one set of fan figures as a data contract; DataContractSerializer writes each field under
 * its own name even though the struct and fields are internal.
 */
using System.Runtime.Serialization;

namespace AKompakt.Structures
{
    /// <summary>
    /// With no Name or Order on the members, fields are written alphabetically by name, so a rename
    /// changes the serialized form; a missing member stays 0 or null.
    /// </summary>
    [DataContractAttribute]
    struct ZiehlAbegg
    {
        [DataMember]
        internal double ZA_N;
        [DataMember]
        internal double ZA_PSYS;
        [DataMember]
        internal double ZA_PL;
        [DataMember]
        internal double ZA_PF;
        [DataMember]
        internal double ZA_I;
        [DataMember]
        internal double ZA_ETAF_SYS;
        [DataMember]
        internal double ZA_ETAF_L;
        [DataMember]
        internal double ZA_ETASF_L;
        [DataMember]
        internal string CALC_LW5_OKT;
        [DataMember]
        internal string CALC_LW6_OKT;
        [DataMember]
        internal double NOMINAL_VOLTAGE;
        [DataMember]
        internal double POWER_INPUT_KW;
        [DataMember]
        internal double MIN_CURRENT;
        [DataMember]
        internal double ZA_NMAX;
        [DataMember]
        internal string TYPE;
        [DataMember]
        internal int KFACTOR;

    }
}
