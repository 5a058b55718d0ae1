/*
 * Defines a fixed table of impeller records, nine composite and nine metal, each giving an
 * impeller code, article id, accepted sleeve diameters, impeller diameter, price, mass and
 * material. The two sets cover the same codes and diameters from 250 to 630, so a code alone does
 * not pick one record; the material or the article id has to be matched too.
 */
namespace SelleRo.DB
{
    /// <summary>
    /// Records are exposed only as separate static fields, with no collection or lookup method, so
    /// callers refer to each one by field name.
    /// </summary>
    internal static class ZiehlAbeggDB
    {
        #region Values
        //Impeller, Art-id, Sleeve diameter, Impeller diameter, Price, Mass, Material
        internal static readonly ZiehlAbeggData RH25C = new ZiehlAbeggData
        {
            Impeller = "RH25C",
            Art_id = "113908VAR",
            Sleeve_diams = new int[] { 19 },
            Impeller_diam = 250,
            Price = 74.36,
            Mass = 3.0,
            Material = ImpellerMaterial.Composite
        };
        internal static readonly ZiehlAbeggData RH28C = new ZiehlAbeggData
        {
            Impeller = "RH28C",
            Art_id = "113909VAR",
            Sleeve_diams = new int[] { 19 },
            Impeller_diam = 280,
            Price = 82.15,
            Mass = 4.0,
            Material = ImpellerMaterial.Composite
        };
        internal static readonly ZiehlAbeggData RH31C = new ZiehlAbeggData
        {
            Impeller = "RH31C",
            Art_id = "113910VAR",
            Sleeve_diams = new int[] { 19 },
            Impeller_diam = 315,
            Price = 85.83,
            Mass = 4.0,
            Material = ImpellerMaterial.Composite
        };
        /// <summary>
        /// The sleeve list changes with size: one entry up to 315, two or three in the middle
        /// sizes, and back to one at 630.
        /// </summary>
        internal static readonly ZiehlAbeggData RH35C = new ZiehlAbeggData
        {
            Impeller = "RH35C",
            Art_id = "113911VAR",
            Sleeve_diams = new int[] { 19, 24 },
            Impeller_diam = 355,
            Price = 85.82,
            Mass = 5.0,
            Material = ImpellerMaterial.Composite
        };
        /// <summary>
        /// Here the composite price of 101.99 is above the metal record's 94.99, so price does not
        /// follow material in one direction.
        /// </summary>
        internal static readonly ZiehlAbeggData RH40C = new ZiehlAbeggData
        {
            Impeller = "RH40C",
            Art_id = "113912VAR",
            Sleeve_diams = new int[] { 19, 24 },
            Impeller_diam = 400,
            Price = 101.99,
            Mass = 6.0,
            Material = ImpellerMaterial.Composite
        };
        internal static readonly ZiehlAbeggData RH45C = new ZiehlAbeggData
        {
            Impeller = "RH45C",
            Art_id = "113914VAR",
            Sleeve_diams = new int[] { 19, 24, 28 },
            Impeller_diam = 450,
            Price = 130.81,
            Mass = 9.0,
            Material = ImpellerMaterial.Composite
        };
        internal static readonly ZiehlAbeggData RH50C = new ZiehlAbeggData
        {
            Impeller = "RH50C",
            Art_id = "113915VAR",
            Sleeve_diams = new int[] { 24, 28 },
            Impeller_diam = 500,
            Price = 152.75,
            Mass = 11.0,
            Material = ImpellerMaterial.Composite
        };
        internal static readonly ZiehlAbeggData RH56C = new ZiehlAbeggData
        {
            Impeller = "RH56C",
            Art_id = "113916VAR",
            Sleeve_diams = new int[] { 24, 28 },
            Impeller_diam = 560,
            Price = 180.83,
            Mass = 14.0,
            Material = ImpellerMaterial.Composite
        };
        /// <summary>
        /// 630 is the largest size, and in both materials it accepts only sleeve 28.
        /// </summary>
        internal static readonly ZiehlAbeggData RH63C = new ZiehlAbeggData
        {
            Impeller = "RH63C",
            Art_id = "113917VAR",
            Sleeve_diams = new int[] { 28 },
            Impeller_diam = 630,
            Price = 221.19,
            Mass = 21.0,
            Material = ImpellerMaterial.Composite
        };

        //For Aluminium impeller
        internal static readonly ZiehlAbeggData RH25CM = new ZiehlAbeggData
        {
            Impeller = "RH25C",
            Art_id = "112262VAR",
            Sleeve_diams = new int[] { 19 },
            Impeller_diam = 250,
            Price = 74.36,
            Mass = 3.0,
            Material = ImpellerMaterial.Metal
        };
        /// <summary>
        /// Metal records reuse the composite Impeller code and differ in article id and material,
        /// often in mass and sometimes in price or sleeve list; this one costs 77.83 against 82.15.
        /// </summary>
        internal static readonly ZiehlAbeggData RH28CM = new ZiehlAbeggData
        {
            Impeller = "RH28C",
            Art_id = "112263VAR",
            Sleeve_diams = new int[] { 19 },
            Impeller_diam = 280,
            Price = 77.83,
            Mass = 4.0,
            Material = ImpellerMaterial.Metal
        };
        internal static readonly ZiehlAbeggData RH31CM = new ZiehlAbeggData
        {
            Impeller = "RH31C",
            Art_id = "112264VAR",
            Sleeve_diams = new int[] { 19 },
            Impeller_diam = 315,
            Price = 85.83,
            Mass = 6.0,
            Material = ImpellerMaterial.Metal
        };
        /// <summary>
        /// The metal version here accepts only sleeve 19, while the composite one also takes 24;
        /// the same holds at 450, where 28 is missing.
        /// </summary>
        internal static readonly ZiehlAbeggData RH35CM = new ZiehlAbeggData
        {
            Impeller = "RH35C",
            Art_id = "112265VAR",
            Sleeve_diams = new int[] { 19 },
            Impeller_diam = 355,
            Price = 88.38,
            Mass = 7.0,
            Material = ImpellerMaterial.Metal
        };
        internal static readonly ZiehlAbeggData RH40CM = new ZiehlAbeggData
        {
            Impeller = "RH40C",
            Art_id = "112275VAR",
            Sleeve_diams = new int[] { 19, 24 },
            Impeller_diam = 400,
            Price = 94.99,
            Mass = 9.0,
            Material = ImpellerMaterial.Metal
        };
        internal static readonly ZiehlAbeggData RH45CM = new ZiehlAbeggData
        {
            Impeller = "RH45C",
            Art_id = "112267VAR",
            Sleeve_diams = new int[] { 19, 24 },
            Impeller_diam = 450,
            Price = 130.81,
            Mass = 13.0,
            Material = ImpellerMaterial.Metal
        };
        internal static readonly ZiehlAbeggData RH50CM = new ZiehlAbeggData
        {
            Impeller = "RH50C",
            Art_id = "112268VAR",
            Sleeve_diams = new int[] { 24, 28 },
            Impeller_diam = 500,
            Price = 152.75,
            Mass = 18.0,
            Material = ImpellerMaterial.Metal
        };
        internal static readonly ZiehlAbeggData RH56CM = new ZiehlAbeggData
        {
            Impeller = "RH56C",
            Art_id = "112269VAR",
            Sleeve_diams = new int[] { 24, 28 },
            Impeller_diam = 560,
            Price = 180.83,
            Mass = 22.0,
            Material = ImpellerMaterial.Metal
        };
        /// <summary>
        /// Metal mass is equal or higher at every size, from the same 3.0 at 250 up to 36.0 against
        /// 21.0 at 630.
        /// </summary>
        internal static readonly ZiehlAbeggData RH63CM = new ZiehlAbeggData
        {
            Impeller = "RH63C",
            Art_id = "112270VAR",
            Sleeve_diams = new int[] { 28 },
            Impeller_diam = 630,
            Price = 221.19,
            Mass = 36.0,
            Material = ImpellerMaterial.Metal
        };
        #endregion
    }

    /// <summary>
    /// Mutable record with public fields. Sleeve_diams is an array, so its contents can be altered
    /// through any reference to a shared static record.
    /// </summary>
    public class ZiehlAbeggData
    {
        public string Impeller;
        public string Art_id;
        public int[] Sleeve_diams;
        public int Impeller_diam;
        public double Price;
        public double Mass;
        public ImpellerMaterial Material;
    }
}
