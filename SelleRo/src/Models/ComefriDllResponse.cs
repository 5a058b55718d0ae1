using System;
using System.Runtime.InteropServices;
using System.Security;

namespace SelleRo.Models
{
    /// <summary>
    /// Each nested struct is a fixed binary layout shared with the native calculation library.
    /// Field order, field types and every SizeConst are part of that contract. Reordering, adding
    /// or retyping a field shifts every later offset.
    /// </summary>
    public static class ComefriDllResponse
    {
        /// <summary>Defines the <see cref="struct struInputMain" /></summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct struInputMain
        {
            /// <summary>Defines the vreq</summary>
            public double vreq;

            /// <summary>Defines the preq</summary>
            public double preq;

            /// <summary>Defines the rotq</summary>
            public double rotq;

            /// <summary>Defines the ro20</summary>
            public double ro20;

            /// <summary>Defines the total</summary>
            public int total;

            /// <summary>Defines the isfreout</summary>
            public int isfreout;

            /// <summary>Defines the diameter</summary>
            public int diameter;

            /// <summary>Defines the debug_level</summary>
            public int debug_level;

            /// <summary>Defines the FanCode</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 31)]
            public string FanCode;

            /// <summary>Defines the serie</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]
            public string serie;

            /// <summary>Initializes a new instance of the <see cref="struInputMain"/> struct.</summary>
            /// <param name="i">The i<see cref="int"/></param>
            public struInputMain(int i)
            {
                // The int parameter exists only because C# before 10 does not allow a
                // parameterless struct constructor. A struct constructor must assign every field
                // before it returns.
                this.FanCode = string.Empty;
                // ByValTStr reserves SizeConst characters inline, including the terminator. So
                // FanCode holds at most 30 characters and serie at most 3, and longer text is cut
                // off when marshalled.
                this.serie = string.Empty;
                // All numeric inputs start at zero, so a caller has to set the request values
                // explicitly before the call.
                this.debug_level = 0;
                this.diameter = 0;
                this.isfreout = 0;
                this.preq = 0;
                this.ro20 = 0;
                this.rotq = 0;
                this.total = 0;
                this.vreq = 0;
            }
        }

        /// <summary>
        /// Defines the <see cref="struct struInputMainW" />
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct struInputMainW
        {
            /// <summary>Defines the vreq</summary>
            public double vreq;

            /// <summary>Defines the preq</summary>
            public double preq;

            /// <summary>Defines the rotq</summary>
            public double rotq;

            /// <summary>Defines the ro20</summary>
            public double ro20;

            /// <summary>Defines the total</summary>
            public int total;

            /// <summary>Defines the isfreout</summary>
            public int isfreout;

            /// <summary>Defines the diameter</summary>
            public int diameter;

            /// <summary>Defines the syseff</summary>
            public double syseff;

            /// <summary>Defines the debug_level</summary>
            public int debug_level;

            /// <summary>Defines the AcouData</summary>
            public int AcouData;

            /// <summary>Defines the Drawing</summary>
            public int Drawing;

            /// <summary>Defines the Price</summary>
            public int Price;

            /// <summary>Defines the FanCode</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 31)]
            public string FanCode;

            /// <summary>Defines the serie</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]
            public string serie;

            /// <summary>Defines the liscode</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
            public string liscode;

            /// <summary>Defines the lisval</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
            public string lisval;

            /// <summary>Defines the codori</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
            public string codori;

            /// <summary>Defines the codum</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
            public string codum;

            /// <summary>Initializes a new instance of the <see cref="struInputMainW"/> struct.</summary>
            /// <param name="i">The i<see cref="int"/></param>
            public struInputMainW(int i)
            {
                // Same field set as struInputMain up to diameter, but syseff, the four int flags
                // and the extra code strings follow. The two input structs are therefore not
                // interchangeable.
                this.FanCode = string.Empty;
                // serie keeps the same 4-character slot as in struInputMain, which leaves 3 usable
                // characters.
                this.serie = string.Empty;
                // liscode takes 16 usable characters, lisval and codori 8 each, and codum 10.
                this.liscode = string.Empty;
                this.lisval = string.Empty;
                this.codori = string.Empty;
                this.codum = string.Empty;
                this.vreq = 0;
                this.preq = 0;
                this.rotq = 0;
                this.ro20 = 0;
                this.total = 0;
                this.isfreout = 0;
                this.diameter = 0;
                // syseff is a double placed between ints. With Pack = 4 it is aligned on 4 bytes,
                // not 8, so the native side must use the same packing.
                this.syseff = 0;
                this.debug_level = 0;
                // AcouData, Drawing and Price are ints, not bools, so that each occupies exactly 4
                // bytes on the native side.
                this.AcouData = 0;
                this.Drawing = 0;
                this.Price = 0;
            }
        }

        /// <summary>Defines the <see cref="struct struDrawn" /></summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct struDrawn
        {
            /// <summary>Defines the num_elem</summary>
            public int num_elem;

            /// <summary>Defines the listDim</summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 99)]
            public struDimensionOutput[] listDim;

            /// <summary>Initializes a new instance of the <see cref="struDrawn"/> struct.</summary>
            /// <param name="i">The i<see cref="int"/></param>
            public struDrawn(int i)
            {
                // Starts with no elements reported. The array below still has to be allocated at
                // full size, because a ByValArray field is marshalled as exactly SizeConst inline
                // elements.
                this.num_elem = 0;
                // The length must equal the SizeConst of 99. A shorter or missing array cannot be
                // marshalled into the fixed inline block.
                this.listDim = new struDimensionOutput[99];

                // Every one of the 99 slots is filled, not just the first num_elem. This way no
                // slot carries null strings into marshalling.
                for (int c = 0; c < 99; c++)
                {
                    // The same field values as the struDimensionOutput(int) constructor, set slot
                    // by slot because the array elements start as default structs.
                    this.listDim[c].t_codven = string.Empty;
                    this.listDim[c].t_coddis = string.Empty;
                    this.listDim[c].t_unimis = string.Empty;
                    this.listDim[c].t_codmis = string.Empty;
                    // Numeric fields are already zero in a new array. They are assigned here only
                    // to mirror the element constructor.
                    this.listDim[c].t_origra = 0;
                    this.listDim[c].t_valmis = 0;
                    this.listDim[c].t_misstr = string.Empty;
                }
            }
        }

        /// <summary>Defines the <see cref="struct struConf" /></summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct struConf
        {
            /// <summary>Defines the num_elem</summary>
            public int num_elem;

            /// <summary>Defines the listConf</summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 99)]
            public struConfOutput[] listConf;

            /// <summary>Initializes a new instance of the <see cref="struConf"/> struct.</summary>
            /// <param name="i">The i<see cref="int"/></param>
            public struConf(int i)
            {
                // Element count starts at zero, while all 99 slots are still allocated below.
                this.num_elem = 0;
                // The length must match SizeConst = 99 for the inline array to marshal.
                this.listConf = new struConfOutput[99];

                // Each slot gets empty strings instead of the null that a fresh array holds.
                for (int c = 0; c < 99; c++)
                {
                    // These string fields mirror the struConfOutput(int) constructor field for
                    // field.
                    this.listConf[c].t_carpad = string.Empty;
                    this.listConf[c].t_carfig = string.Empty;
                    this.listConf[c].t_aeomrl = string.Empty;
                    this.listConf[c].t_coddes = string.Empty;
                    this.listConf[c].t_tipris = string.Empty;
                    this.listConf[c].t_codlis = string.Empty;
                    this.listConf[c].t_codval = string.Empty;
                    this.listConf[c].t_unipes = string.Empty;
                    // t_carobb is an int and the two prices and weights are doubles. The zeros
                    // match the element constructor.
                    this.listConf[c].t_carobb = 0;
                    this.listConf[c].t_przuni = 0;
                    this.listConf[c].t_pesnet = 0;
                }
            }
        }

        /// <summary>Defines the <see cref="struct listSeries" /></summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct listSeries
        {
            /// <summary>Defines the numElem</summary>
            public int numElem;

            /// <summary>Defines the listS</summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 99)]
            public struSerie[] listS;

            /// <summary>Initializes a new instance of the <see cref="listSeries"/> struct.</summary>
            /// <param name="i">The i<see cref="int"/></param>
            public listSeries(int i)
            {
                // Element count starts at zero.
                this.numElem = 0;
                // The array is sized to SizeConst = 99. Its elements are left as default struSerie
                // values, so their string fields stay null until they are filled.
                this.listS = new struSerie[99];
            }
        }

        /// <summary>Defines the <see cref="struct struDim_f_m_Output" /></summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct struDim_f_m_Output
        {
            /// <summary>Defines the num_elem</summary>
            public int num_elem;

            /// <summary>Defines the listDim</summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 99)]
            public struDim_f_m_single_Output[] listDim;

            /// <summary>Initializes a new instance of the <see cref="struDim_f_m_Output"/> struct.</summary>
            /// <param name="i">The i<see cref="int"/></param>
            public struDim_f_m_Output(int i)
            {
                // Element count starts at zero, and all 99 slots are prepared below.
                this.num_elem = 0;
                // The length must equal the ByValArray SizeConst of 99.
                this.listDim = new struDim_f_m_single_Output[99];

                // Fills all 99 slots so that none holds null strings.
                for (int c = 0; c < 99; c++)
                {
                    // The order differs from struDimensionOutput: t_tagcat takes the place of
                    // t_origra, and t_coddis comes last with a 16-character slot.
                    this.listDim[c].t_codven = string.Empty;
                    this.listDim[c].t_tagcat = string.Empty;
                    this.listDim[c].t_unimis = string.Empty;
                    this.listDim[c].t_codmis = string.Empty;
                    // The only numeric field in this element is t_valmis, and it starts at zero.
                    this.listDim[c].t_valmis = 0;
                    this.listDim[c].t_misstr = string.Empty;
                    this.listDim[c].t_coddis = string.Empty;
                }
            }
        }

        /// <summary>Defines the <see cref="struct struDimensionOutput" /></summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct struDimensionOutput
        {
            /// <summary>Defines the t_codven</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string t_codven;

            /// <summary>Defines the t_coddis</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 18)]
            public string t_coddis;

            /// <summary>Defines the t_unimis</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 12)]
            public string t_unimis;

            /// <summary>Defines the t_codmis</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
            public string t_codmis;

            /// <summary>Defines the t_origra</summary>
            public int t_origra;

            /// <summary>Defines the t_valmis</summary>
            public double t_valmis;

            /// <summary>Defines the t_misstr</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
            public string t_misstr;

            /// <summary>Initializes a new instance of the <see cref="struDimensionOutput"/> struct.</summary>
            /// <param name="i">The i<see cref="int"/></param>
            public struDimensionOutput(int i)
            {
                // Sizes give these usable lengths: t_codven 31, t_coddis 17, t_unimis 11, t_codmis
                // 9, t_misstr 16.
                this.t_codven = string.Empty;
                this.t_coddis = string.Empty;
                this.t_unimis = string.Empty;
                this.t_codmis = string.Empty;
                // t_origra is an int that sits between strings and t_valmis. The double that
                // follows is aligned to 4 bytes under Pack = 4.
                this.t_origra = 0;
                // t_valmis holds the numeric value, while t_misstr follows as a separate text
                // field.
                this.t_valmis = 0;
                this.t_misstr = string.Empty;
            }
        }

        /// <summary>Defines the <see cref="struct struConfOutput" /></summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct struConfOutput
        {
            /// <summary>Defines the t_carpad</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string t_carpad;

            /// <summary>Defines the t_carfig</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string t_carfig;

            /// <summary>Defines the t_aeomrl</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
            public string t_aeomrl;

            /// <summary>Defines the t_coddes</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
            public string t_coddes;

            /// <summary>Defines the t_tipris</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]
            public string t_tipris;

            /// <summary>Defines the t_codlis</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 18)]
            public string t_codlis;

            /// <summary>Defines the t_codval</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
            public string t_codval;

            /// <summary>Defines the t_unipes</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 12)]
            public string t_unipes;

            /// <summary>Defines the t_carobb</summary>
            public int t_carobb;

            /// <summary>Defines the t_przuni</summary>
            public double t_przuni;

            /// <summary>Defines the t_pesnet</summary>
            public double t_pesnet;

            /// <summary>Initializes a new instance of the <see cref="struConfOutput"/> struct.</summary>
            /// <param name="i">The i<see cref="int"/></param>
            public struConfOutput(int i)
            {
                // t_carpad and t_carfig each allow 31 characters, and t_tipris allows only 3.
                this.t_carpad = string.Empty;
                this.t_carfig = string.Empty;
                this.t_aeomrl = string.Empty;
                this.t_coddes = string.Empty;
                this.t_tipris = string.Empty;
                this.t_codlis = string.Empty;
                this.t_codval = string.Empty;
                this.t_unipes = string.Empty;
                // t_carobb is an int flag or value. The two doubles that follow are packed on
                // 4-byte boundaries.
                this.t_carobb = 0;
                // t_przuni and t_pesnet are doubles and start at zero.
                this.t_przuni = 0;
                this.t_pesnet = 0;
            }
        }

        /// <summary>Defines the <see cref="struct struDim_f_m_single_Output" /></summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct struDim_f_m_single_Output
        {
            /// <summary>Defines the t_codven</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string t_codven;

            /// <summary>Defines the t_tagcat</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
            public string t_tagcat;

            /// <summary>Defines the t_unimis</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 12)]
            public string t_unimis;

            /// <summary>Defines the t_codmis</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
            public string t_codmis;

            /// <summary>Defines the t_valmis</summary>
            public double t_valmis;

            /// <summary>Defines the t_misstr</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
            public string t_misstr;

            /// <summary>Defines the t_coddis</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string t_coddis;

            /// <summary>Initializes a new instance of the <see cref="struDim_f_m_single_Output"/> struct.</summary>
            /// <param name="i">The i<see cref="int"/></param>
            public struDim_f_m_single_Output(int i)
            {
                // The usable string lengths are 31, 8, 11, 9, 16 and 15 characters, in declaration
                // order.
                this.t_codven = string.Empty;
                this.t_tagcat = string.Empty;
                this.t_unimis = string.Empty;
                this.t_codmis = string.Empty;
                // t_valmis sits between t_codmis and t_misstr, so its offset depends on the widths
                // of the strings before it.
                this.t_valmis = 0;
                this.t_misstr = string.Empty;
                this.t_coddis = string.Empty;
            }
        }

        /// <summary>Defines the <see cref="struct struDim_f_m_Input" /></summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct struDim_f_m_Input
        {
            /// <summary>Defines the key</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 31)]
            public string key;

            /// <summary>Defines the tagcat</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
            public string tagcat;

            /// <summary>Defines the codum</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
            public string codum;
        }

        /// <summary>Defines the <see cref="struct struDimensionInput" /></summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct struDimensionInput
        {
            /// <summary>Defines the key</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 31)]
            public string key;

            /// <summary>Defines the codori</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
            public string codori;

            /// <summary>Defines the codum</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
            public string codum;
        }

        /// <summary>Defines the <see cref="struct struMotorPar" /></summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct struMotorPar
        {
            /// <summary>Defines the t_codmot</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
            public string t_codmot;

            /// <summary>Defines the t_codmar</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
            public string t_codmar;

            /// <summary>Defines the t_tipmot</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
            public string t_tipmot;

            /// <summary>Defines the t_nommot</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string t_nommot;

            /// <summary>Defines the t_tagnum</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
            public string t_tagnum;

            /// <summary>Defines the t_formot</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
            public string t_formot;

            /// <summary>Defines the t_isomot</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
            public string t_isomot;

            /// <summary>Defines the t_numpol</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
            public string t_numpol;

            /// <summary>Defines the t_tipcus</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
            public string t_tipcus;

            /// <summary>Defines the t_numgir</summary>
            public short t_numgir;

            /// <summary>Defines the t_numgib</summary>
            public short t_numgib;

            /// <summary>Defines the t_diaalb</summary>
            public short t_diaalb;

            /// <summary>Defines the t_dminpu</summary>
            public short t_dminpu;

            /// <summary>Defines the t_volmot</summary>
            public short t_volmot;

            /// <summary>Defines the t_frqmot</summary>
            public short t_frqmot;

            /// <summary>Defines the t_maxlif</summary>
            public int t_maxlif;

            /// <summary>Defines the t_potenz</summary>
            public float t_potenz;

            /// <summary>Defines the t_carrad</summary>
            public float t_carrad;

            /// <summary>Defines the t_fatcus</summary>
            public float t_fatcus;

            /// <summary>Defines the t_potenb</summary>
            public float t_potenb;

            /// <summary>Defines the t_potbhp</summary>
            public float t_potbhp;

            /// <summary>Defines the t_tipeff</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]
            public string t_tipeff;

            /// <summary>Defines the t_nomamp</summary>
            public float t_nomamp;

            /// <summary>Defines the t_nomeff</summary>
            public float t_nomeff;

            /// <summary>Defines the t_pesmot</summary>
            public float t_pesmot;

            /// <summary>Defines the t_tagcat</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
            public string t_tagcat;

            /// <summary>Defines the t_quotae</summary>
            public float t_quotae;

            /// <summary>Defines the t_quotac</summary>
            public float t_quotac;

            /// <summary>Defines the t_quotab</summary>
            public float t_quotab;

            /// <summary>Defines the t_quotal</summary>
            public float t_quotal;

            /// <summary>Defines the t_inerzi</summary>
            public float t_inerzi;

            /// <summary>Defines the t_fatcsp</summary>
            public float t_fatcsp;

            /// <summary>Defines the t_cosphi</summary>
            public float t_cosphi;
        }

        /// <summary>Defines the <see cref="struct struOutputMain" /></summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct struOutputMain
        {
            /// <summary>Defines the t_codven</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string t_codven;

            /// <summary>Defines the t_nombas</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string t_nombas;

            /// <summary>Defines the t_telstd</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
            public string t_telstd;

            /// <summary>Defines the t_desstd</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 26)]
            public string t_desstd;

            /// <summary>Defines the t_seriev</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]
            public string t_seriev;

            /// <summary>Defines the t_palava</summary>
            public int t_palava;

            /// <summary>Defines the t_doppia</summary>
            public int t_doppia;

            /// <summary>Defines the t_nlimit</summary>
            public int t_nlimit;

            /// <summary>Defines the t_nfunzi</summary>
            public int t_nfunzi;

            /// <summary>Defines the t_maxqui</summary>
            public int t_maxqui;

            /// <summary>Defines the t_numpal</summary>
            public int t_numpal;

            /// <summary>Defines the t_diamet</summary>
            public int t_diamet;

            /// <summary>Defines the t_jkgmvv</summary>
            public float t_jkgmvv;

            /// <summary>Defines the t_phifun</summary>
            public double t_phifun;

            /// <summary>Defines the t_psifun</summary>
            public double t_psifun;

            /// <summary>Defines the t_etatot</summary>
            public double t_etatot;

            /// <summary>Defines the t_etasta</summary>
            public double t_etasta;

            /// <summary>Defines the t_etaint</summary>
            public double t_etaint;

            /// <summary>Defines the t_etains</summary>
            public double t_etains;

            /// <summary>Defines the t_etatof</summary>
            public double t_etatof;

            /// <summary>Defines the t_uFunzi</summary>
            public double t_uFunzi;

            /// <summary>Defines the t_kwmaxv</summary>
            public float t_kwmaxv;

            /// <summary>Defines the t_kWFunz</summary>
            public double t_kWFunz;

            /// <summary>Defines the t_kWFu20</summary>
            public double t_kWFu20;

            /// <summary>Defines the t_kwmcal</summary>
            public double t_kwmcal;

            /// <summary>Defines the t_kwmoto</summary>
            public double t_kwmoto;

            /// <summary>Defines the t_sefval</summary>
            public double t_sefval;

            /// <summary>Defines the t_ptotfu</summary>
            public double t_ptotfu;

            /// <summary>Defines the t_pstafu</summary>
            public double t_pstafu;

            /// <summary>Defines the t_pdynfu</summary>
            public double t_pdynfu;

            /// <summary>Defines the t_portfu</summary>
            public double t_portfu;

            /// <summary>Defines the t_ptfu20</summary>
            public double t_ptfu20;

            /// <summary>Defines the t_psfu20</summary>
            public double t_psfu20;

            /// <summary>Defines the t_cuscfu</summary>
            public double t_cuscfu;

            /// <summary>Defines the t_lw3fun</summary>
            public double t_lw3fun;

            /// <summary>Defines the t_lw3Afu</summary>
            public double t_lw3Afu;

            /// <summary>Defines the t_lw4fun</summary>
            public double t_lw4fun;

            /// <summary>Defines the t_lw4Afu</summary>
            public double t_lw4Afu;

            /// <summary>Defines the t_lw6fun</summary>
            public double t_lw6fun;

            /// <summary>Defines the t_lw6Afu</summary>
            public double t_lw6Afu;

            /// <summary>Defines the t_lw6dfu</summary>
            public double t_lw6dfu;

            /// <summary>Defines the t_lw6dAf</summary>
            public double t_lw6dAf;

            /// <summary>Defines the t_lw7fun</summary>
            public double t_lw7fun;

            /// <summary>Defines the t_lw7Afu</summary>
            public double t_lw7Afu;

            /// <summary>Defines the t_lw5fun</summary>
            public double t_lw5fun;

            /// <summary>Defines the t_lw5Afu</summary>
            public double t_lw5Afu;

            /// <summary>Defines the t_l3w006</summary>
            public double t_l3w006;

            /// <summary>Defines the t_l3w012</summary>
            public double t_l3w012;

            /// <summary>Defines the t_l3w025</summary>
            public double t_l3w025;

            /// <summary>Defines the t_l3w050</summary>
            public double t_l3w050;

            /// <summary>Defines the t_l3w100</summary>
            public double t_l3w100;

            /// <summary>Defines the t_l3w200</summary>
            public double t_l3w200;

            /// <summary>Defines the t_l3w400</summary>
            public double t_l3w400;

            /// <summary>Defines the t_l3w800</summary>
            public double t_l3w800;

            /// <summary>Defines the t_l4w006</summary>
            public double t_l4w006;

            /// <summary>Defines the t_l4w012</summary>
            public double t_l4w012;

            /// <summary>Defines the t_l4w025</summary>
            public double t_l4w025;

            /// <summary>Defines the t_l4w050</summary>
            public double t_l4w050;

            /// <summary>Defines the t_l4w100</summary>
            public double t_l4w100;

            /// <summary>Defines the t_l4w200</summary>
            public double t_l4w200;

            /// <summary>Defines the t_l4w400</summary>
            public double t_l4w400;

            /// <summary>Defines the t_l4w800</summary>
            public double t_l4w800;

            /// <summary>Defines the t_l6w006</summary>
            public double t_l6w006;

            /// <summary>Defines the t_l6w012</summary>
            public double t_l6w012;

            /// <summary>Defines the t_l6w025</summary>
            public double t_l6w025;

            /// <summary>Defines the t_l6w050</summary>
            public double t_l6w050;

            /// <summary>Defines the t_l6w100</summary>
            public double t_l6w100;

            /// <summary>Defines the t_l6w200</summary>
            public double t_l6w200;

            /// <summary>Defines the t_l6w400</summary>
            public double t_l6w400;

            /// <summary>Defines the t_l6w800</summary>
            public double t_l6w800;

            /// <summary>Defines the t_l6dw06</summary>
            public double t_l6dw06;

            /// <summary>Defines the t_l6dw12</summary>
            public double t_l6dw12;

            /// <summary>Defines the t_l6dw25</summary>
            public double t_l6dw25;

            /// <summary>Defines the t_l6dw50</summary>
            public double t_l6dw50;

            /// <summary>Defines the t_l6dw10</summary>
            public double t_l6dw10;

            /// <summary>Defines the t_l6dw20</summary>
            public double t_l6dw20;

            /// <summary>Defines the t_l6dw40</summary>
            public double t_l6dw40;

            /// <summary>Defines the t_l6dw80</summary>
            public double t_l6dw80;

            /// <summary>Defines the t_l7w006</summary>
            public double t_l7w006;

            /// <summary>Defines the t_l7w012</summary>
            public double t_l7w012;

            /// <summary>Defines the t_l7w025</summary>
            public double t_l7w025;

            /// <summary>Defines the t_l7w050</summary>
            public double t_l7w050;

            /// <summary>Defines the t_l7w100</summary>
            public double t_l7w100;

            /// <summary>Defines the t_l7w200</summary>
            public double t_l7w200;

            /// <summary>Defines the t_l7w400</summary>
            public double t_l7w400;

            /// <summary>Defines the t_l7w800</summary>
            public double t_l7w800;

            /// <summary>Defines the t_l5w006</summary>
            public double t_l5w006;

            /// <summary>Defines the t_l5w012</summary>
            public double t_l5w012;

            /// <summary>Defines the t_l5w025</summary>
            public double t_l5w025;

            /// <summary>Defines the t_l5w050</summary>
            public double t_l5w050;

            /// <summary>Defines the t_l5w100</summary>
            public double t_l5w100;

            /// <summary>Defines the t_l5w200</summary>
            public double t_l5w200;

            /// <summary>Defines the t_l5w400</summary>
            public double t_l5w400;

            /// <summary>Defines the t_l5w800</summary>
            public double t_l5w800;

            /// <summary>Defines the t_l3A006</summary>
            public double t_l3A006;

            /// <summary>Defines the t_l3A012</summary>
            public double t_l3A012;

            /// <summary>Defines the t_l3A025</summary>
            public double t_l3A025;

            /// <summary>Defines the t_l3A050</summary>
            public double t_l3A050;

            /// <summary>Defines the t_l3A100</summary>
            public double t_l3A100;

            /// <summary>Defines the t_l3A200</summary>
            public double t_l3A200;

            /// <summary>Defines the t_l3A400</summary>
            public double t_l3A400;

            /// <summary>Defines the t_l3A800</summary>
            public double t_l3A800;

            /// <summary>Defines the t_l4A006</summary>
            public double t_l4A006;

            /// <summary>Defines the t_l4A012</summary>
            public double t_l4A012;

            /// <summary>Defines the t_l4A025</summary>
            public double t_l4A025;

            /// <summary>Defines the t_l4A050</summary>
            public double t_l4A050;

            /// <summary>Defines the t_l4A100</summary>
            public double t_l4A100;

            /// <summary>Defines the t_l4A200</summary>
            public double t_l4A200;

            /// <summary>Defines the t_l4A400</summary>
            public double t_l4A400;

            /// <summary>Defines the t_l4A800</summary>
            public double t_l4A800;

            /// <summary>Defines the t_l6A006</summary>
            public double t_l6A006;

            /// <summary>Defines the t_l6A012</summary>
            public double t_l6A012;

            /// <summary>Defines the t_l6A025</summary>
            public double t_l6A025;

            /// <summary>Defines the t_l6A050</summary>
            public double t_l6A050;

            /// <summary>Defines the t_l6A100</summary>
            public double t_l6A100;

            /// <summary>Defines the t_l6A200</summary>
            public double t_l6A200;

            /// <summary>Defines the t_l6A400</summary>
            public double t_l6A400;

            /// <summary>Defines the t_l6A800</summary>
            public double t_l6A800;

            /// <summary>Defines the t_l6dA06</summary>
            public double t_l6dA06;

            /// <summary>Defines the t_l6dA12</summary>
            public double t_l6dA12;

            /// <summary>Defines the t_l6dA25</summary>
            public double t_l6dA25;

            /// <summary>Defines the t_l6dA50</summary>
            public double t_l6dA50;

            /// <summary>Defines the t_l6dA10</summary>
            public double t_l6dA10;

            /// <summary>Defines the t_l6dA20</summary>
            public double t_l6dA20;

            /// <summary>Defines the t_l6dA40</summary>
            public double t_l6dA40;

            /// <summary>Defines the t_l6dA80</summary>
            public double t_l6dA80;

            /// <summary>Defines the t_l7A006</summary>
            public double t_l7A006;

            /// <summary>Defines the t_l7A012</summary>
            public double t_l7A012;

            /// <summary>Defines the t_l7A025</summary>
            public double t_l7A025;

            /// <summary>Defines the t_l7A050</summary>
            public double t_l7A050;

            /// <summary>Defines the t_l7A100</summary>
            public double t_l7A100;

            /// <summary>Defines the t_l7A200</summary>
            public double t_l7A200;

            /// <summary>Defines the t_l7A400</summary>
            public double t_l7A400;

            /// <summary>Defines the t_l7A800</summary>
            public double t_l7A800;

            /// <summary>Defines the t_l5A006</summary>
            public double t_l5A006;

            /// <summary>Defines the t_l5A012</summary>
            public double t_l5A012;

            /// <summary>Defines the t_l5A025</summary>
            public double t_l5A025;

            /// <summary>Defines the t_l5A050</summary>
            public double t_l5A050;

            /// <summary>Defines the t_l5A100</summary>
            public double t_l5A100;

            /// <summary>Defines the t_l5A200</summary>
            public double t_l5A200;

            /// <summary>Defines the t_l5A400</summary>
            public double t_l5A400;

            /// <summary>Defines the t_l5A800</summary>
            public double t_l5A800;
        }

        /// <summary>Defines the <see cref="struct struOutputMainEst" /></summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct struOutputMainEst
        {
            /// <summary>Defines the t_instabA1</summary>
            public short t_instabA1;

            /// <summary>Defines the t_instabA2</summary>
            public short t_instabA2;

            /// <summary>Defines the t_instabA3</summary>
            public short t_instabA3;

            /// <summary>Defines the t_etaMaxLeftSide</summary>
            public short t_etaMaxLeftSide;

            /// <summary>Defines the t_specexe</summary>
            public short t_specexe;

            /// <summary>Defines the t_pstamin</summary>
            public double t_pstamin;

            /// <summary>Defines the t_tipfan</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 2)]
            public string t_tipfan;

            /// <summary>Defines the t_diaalb</summary>
            public Int16 t_diaalb;
        }

        /// <summary>Defines the <see cref="struct struOutputMainW" /></summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct struOutputMainW
        {
            /// <summary>Defines the OutFan</summary>
            public struOutputMain OutFan;

            /// <summary>Defines the OutDraw</summary>
            public struDrawn OutDraw;

            /// <summary>Defines the OutConf</summary>
            public struConf OutConf;
        }

        /// <summary>Defines the <see cref="struct struPropMotorInput" /></summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct struPropMotorInput
        {
            /// <summary>Defines the t_codmar</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
            public string t_codmar;

            /// <summary>Defines the t_volmot</summary>
            public int t_volmot;

            /// <summary>Defines the t_frqmot</summary>
            public Int32 t_frqmot;

            /// <summary>Defines the t_fancode</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 31)]
            public string t_fancode;

            /// <summary>Defines the t_nfunzi</summary>
            public Int32 t_nfunzi;

            /// <summary>Defines the t_kWfunz</summary>
            public double t_kWfunz;

            /// <summary>Defines the t_fatinv</summary>
            public Int32 t_fatinv;

            /// <summary>Defines the t_tiptran</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 2)]
            public string t_tiptran;

            /// <summary>Defines the rotq</summary>
            public double rotq;

            /// <summary>Defines the altitude</summary>
            public double altitude;
        }

        /// <summary>Defines the <see cref="struct struSerie" /></summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct struSerie
        {
            /// <summary>Defines the t_seriev</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]
            public string t_seriev;

            /// <summary>Defines the t_serdes</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 101)]
            public string t_serdes;

            /// <summary>Defines the t_applic</summary>
            public int t_applic;

            /// <summary>Defines the t_inltip</summary>
            public int t_inltip;

            /// <summary>Defines the t_certif</summary>
            public int t_certif;

            /// <summary>Defines the t_inslab</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 2)]
            public string t_inslab;
        }

        /// <summary>Defines the <see cref="struct struTransParIn" /></summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct struTransParIn
        {
            /// <summary>Defines the FanCode</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 31)]
            public string FanCode;

            /// <summary>Defines the MotorCode</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
            public string MotorCode;

            /// <summary>Defines the Brand</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
            public string Brand;

            /// <summary>Defines the Pul_Typ</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
            public string Pul_Typ;

            /// <summary>Defines the Support_Type</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]
            public string Support_Type;

            /// <summary>Defines the Ngr_Min</summary>
            public int Ngr_Min;

            /// <summary>Defines the Ngr_Max</summary>
            public int Ngr_Max;

            /// <summary>Defines the MotorVoltage</summary>
            public int MotorVoltage;

            /// <summary>Defines the MotorFrequency</summary>
            public int MotorFrequency;

            /// <summary>Defines the Interaxis</summary>
            public double Interaxis;

            /// <summary>Defines the Fan_Rpm</summary>
            public double Fan_Rpm;

            /// <summary>Defines the Fan_Kw</summary>
            public double Fan_Kw;

            /// <summary>Defines the Bearing_life</summary>
            public double Bearing_life;

            /// <summary>Defines the Service_factor</summary>
            public double Service_factor;

            /// <summary>Defines the RPMTollerance</summary>
            public double RPMTollerance;
        }

        /// <summary>Defines the <see cref="struct struTransParOut" /></summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct struTransParOut
        {
            /// <summary>Defines the t_pultip</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
            public string t_pultip;

            /// <summary>Defines the t_tabus1</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
            public string t_tabus1;

            /// <summary>Defines the t_tabus2</summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
            public string t_tabus2;

            /// <summary>Defines the t_pulngo</summary>
            public Int32 t_pulngo;

            /// <summary>Defines the t_puldi1</summary>
            public Int32 t_puldi1;

            /// <summary>Defines the t_puldi2</summary>
            public Int32 t_puldi2;

            /// <summary>Defines the t_luncin</summary>
            public Int32 t_luncin;

            /// <summary>Defines the t_intera</summary>
            public Int32 t_intera;

            /// <summary>Defines the t_flgtec</summary>
            public Int32 t_flgtec;

            /// <summary>Defines the t_flgcos</summary>
            public Int32 t_flgcos;

            /// <summary>Defines the t_rpmven</summary>
            public Int32 t_rpmven;

            /// <summary>Defines the t_dialve</summary>
            public Int32 t_dialve;

            /// <summary>Defines the t_rpmmot</summary>
            public Int32 t_rpmmot;

            /// <summary>Defines the t_dialmo</summary>
            public Int32 t_dialmo;

            /// <summary>Defines the t_durcus</summary>
            public double t_durcus;

            /// <summary>Defines the t_pottra</summary>
            public double t_pottra;

            /// <summary>Defines the t_velcin</summary>
            public double t_velcin;

            /// <summary>Defines the t_tircin</summary>
            public double t_tircin;

            /// <summary>Defines the t_tstaun</summary>
            public double t_tstaun;

            /// <summary>Defines the t_tirost</summary>
            public double t_tirost;

            /// <summary>Defines the t_forpro</summary>
            public double t_forpro;

            /// <summary>Defines the t_defles</summary>
            public double t_defles;

            /// <summary>Defines the t_durmot</summary>
            public double t_durmot;
        }
    }
}
