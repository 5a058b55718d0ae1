/*
 * Internal structs give the shapes of JSON replies for data contract serialization.
 * ZaSelectJsonStruct holds one flat record of numbers and strings. ZaGetChartJsonStruct nests
 * chart data as CHART_DATA, then CURVES, then each curve's DATA points. PunkerDllResponse is a
 * separate plain struct with public fields and no contract attributes.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace SelleRo.Models
{
    /// <summary>
    /// No DataMember sets a Name, so each field name is its JSON key exactly. A key missing from
    /// the reply leaves its field at 0 or null instead of failing.
    /// </summary>
    [DataContract]
    internal struct ZaSelectJsonStruct
    {
        [DataMember]
        internal string TYPE;
        [DataMember]
        internal double ZA_N;
        [DataMember]
        internal double ZA_PL;
        [DataMember]
        internal double ZA_ETAF_L;
        [DataMember]
        internal double ZA_ETASF_L;
        [DataMember]
        internal double ZA_PF;
        [DataMember]
        internal double ZA_PD;
        [DataMember]
        internal double ZA_PSYS;
        [DataMember]
        internal double ZA_I;
        [DataMember]
        internal double ZA_ETAF_SYS;
        [DataMember]
        internal double ZA_ETASF_SYS;
        [DataMember]
        internal string CALC_LW5_OKT;
        [DataMember]
        internal string CALC_LW6_OKT;
        [DataMember]
        internal double ZA_LWA5;
        [DataMember]
        internal double ZA_LWA6;
        [DataMember]
        internal double NOMINAL_VOLTAGE;
        [DataMember]
        internal double POWER_INPUT_KW;
        [DataMember]
        internal double MAX_CURRENT;
        [DataMember]
        internal double MIN_CURRENT;
        [DataMember]
        internal double ZA_NMAX;
        [DataMember]
        internal double ZA_SFP;
        [DataMember]
        internal double ERP_N_STAT;
        [DataMember]
        internal double KFACTOR;
        [DataMember]
        internal double ZA_WEIGHT;
    }

    /// <summary>
    /// Root of the chart reply. Reading a point takes CHART_DATA.CURVES[i].DATA[j].
    /// </summary>
    [DataContract]
    internal struct ZaGetChartJsonStruct
    {
        [DataMember]
        internal ZaChartData CHART_DATA;
    }
    [DataContract]
    internal struct ZaChartData
    {
        /// <summary>
        /// If the CURVES key is absent, this list stays null rather than empty, so check it before
        /// iterating.
        /// </summary>
        [DataMember]
        internal List<ZaCurve> CURVES;
    }
    [DataContract]
    internal struct ZaCurve
    {
        [DataMember]
        internal List<ZaChartPoint> DATA;
        /// <summary>
        /// Each curve tells itself apart by this string, not by its place in CURVES.
        /// </summary>
        [DataMember]
        internal string ID;
    }
    [DataContract]
    internal struct ZaChartPoint
    {
        [DataMember]
        internal double PSF;
        [DataMember]
        internal double QV;
    }

    /// <summary>
    /// Lw5 and Lw6 are arrays of no fixed length, and a default instance leaves them null. LwA5 and
    /// LwA6 are single values.
    /// </summary>
    internal struct PunkerDllResponse
    {
        public string ImpellerModel;
        public double AirVolumeFlow;
        public double StaticPressure;
        public double TotalPressure;
        public double DynamicPressure;
        public double[] Lw5;
        public double[] Lw6;
        public double LwA5;
        public double LwA6;
        public double RPM;
        public double ShaftPower;
        public double MaxShaftPower;
        public double StaticMechEff;
        public double TotalMechEff;
    }
}
