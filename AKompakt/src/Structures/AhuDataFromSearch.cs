/*
 * Builds a search result by splitting the code text and the '^'-separated data text in the
 * constructor. Its values are read-only and serialised under their JSON names.
 */
namespace AKompakt.Structures
{
    using Newtonsoft.Json;

    /// <summary>
    /// One Search result: the code "ID_CODE" and its curve data
    /// "coefficients^status^MaxFlow^Description^maxFlowForPlot^minFlow^MaxPressure", where the
    /// coefficients are the seven '_'-joined curve fields.
    /// </summary>
    public class AhuDataFromSearch
    {
        [JsonProperty("AhuID")]
        public int AhuID { get; private set; }

        [JsonProperty("AhuCode")]
        public string AhuCode { get; private set; }

        [JsonProperty("Coefficients")]
        public string Coefficients { get; private set; }

        [JsonProperty("MaxFlow")]
        public double MaxFlow { get; private set; }

        [JsonProperty("Description")]
        public string Description { get; private set; }

        [JsonProperty("MinFlowForPlot")]
        public double MinFlowForPlot { get; private set; }

        [JsonProperty("MaxPlotPressure")]
        public double MaxPlotPressure { get; private set; }

        public AhuDataFromSearch(string code, string data)
        {
            // The code is split at the first '_' only, so "12_X_7" gives AhuID 12 and AhuCode
            // "X_7". A code without '_' makes Substring throw.
            int separator = code.IndexOf('_');
            AhuID = int.Parse(code.Substring(0, separator));
            AhuCode = code.Substring(separator + 1);
            string[] fields = data.Split('^');
            Coefficients = fields[0];
            // Data fields 1 and 4 are not read, and MinFlowForPlot comes from field 5. Numbers
            // parse with the current culture.
            MaxFlow = double.Parse(fields[2]);
            Description = fields[3];
            MinFlowForPlot = double.Parse(fields[5]);
            MaxPlotPressure = double.Parse(fields[6]);
        }
    }
}
