/*
 * Holds a rated coil's geometry and pipe connections for JSON output. The constructor receives the
 * connection sizes as integer DN values and converts them to inch strings through Inch. Every
 * other value is stored as received.
 */
namespace AKompakt.Structures
{
    using Newtonsoft.Json;

    /// <summary>
    /// Geometry and connections of a rated coil, as the coil engine returns them. Connection sizes
    /// come as DN (mm) and are shown in inches.
    /// </summary>
    public class CoilData
    {
        [JsonProperty("FinnedLength")]
        public double FinnedLength { get; private set; }

        [JsonProperty("FinnedHeight")]
        public double FinnedHeight { get; private set; }

        [JsonProperty("FinPitch")]
        public double FinPitch { get; private set; }

        /// <summary>
        /// After construction this holds inch text, not the DN number the constructor received. The
        /// DN value itself is not kept.
        /// </summary>
        [JsonProperty("ConnectionIn")]
        public string ConnectionIn { get; private set; }

        [JsonProperty("ConnectionOut")]
        public string ConnectionOut { get; private set; }

        [JsonProperty("Nomenclature")]
        public string Nomenclature { get; private set; }

        [JsonProperty("Rows")]
        public int Rows { get; private set; }

        [JsonProperty("TubesInRow")]
        public int TubesInRow { get; private set; }

        [JsonProperty("Circuits")]
        public int Circuits { get; private set; }

        [JsonProperty("DHcode")]
        public string DHcode { get; private set; }

        public CoilData(double finnedLength, double finnedHeight, double finPitch, int connectionInDn, int connectionOutDn, string nomenclature,
            int rows, int tubesInRow, int circuits, string dhCode)
        {
            FinnedLength = finnedLength;
            FinnedHeight = finnedHeight;
            FinPitch = finPitch;
            ConnectionIn = Inch(connectionInDn);
            ConnectionOut = Inch(connectionOutDn);
            Nomenclature = nomenclature;
            Rows = rows;
            TubesInRow = tubesInRow;
            Circuits = circuits;
            DHcode = dhCode;
        }

        /// <summary>
        /// Maps the listed DN sizes to inch text, so DN 32 gives "1 1/4". An unlisted size such as
        /// 65 falls to the default branch and is stored as the plain number "65". For that size,
        /// the text is a DN value rather than an inch size.
        /// </summary>
        private static string Inch(int dn)
        {
            switch (dn)
            {
                case 10: return "3/8";
                case 15: return "1/2";
                case 20: return "3/4";
                case 25: return "1";
                case 32: return "1 1/4";
                case 40: return "1 1/2";
                case 50: return "2";
                default: return dn.ToString();
            }
        }
    }
}
