namespace ZentaTia.Properties
{
    using System.IO;

    /// <summary>
    /// The embedded JSON data sets (Resources/*.json), read by name as a resource designer class
    /// would expose them.
    /// </summary>
    internal static class Resources
    {
        internal static string fanDataArray => Read(nameof(fanDataArray));
        internal static string fanDimensionDataArray => Read(nameof(fanDimensionDataArray));
        internal static string fanNoiseDataAl => Read(nameof(fanNoiseDataAl));
        internal static string fanNoiseDataPl => Read(nameof(fanNoiseDataPl));
        internal static string graphControlMetricData => Read(nameof(graphControlMetricData));
        internal static string graphControlImperialData => Read(nameof(graphControlImperialData));
        internal static string motorDataArray => Read(nameof(motorDataArray));
        internal static string PriceLists => Read(nameof(PriceLists));

        private static string Read(string name)
        {
            using (Stream stream = typeof(Resources).Assembly.GetManifestResourceStream("ZentaTia.Resources." + name + ".json"))
            using (StreamReader reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
