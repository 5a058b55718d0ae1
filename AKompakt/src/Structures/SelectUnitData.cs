/*
 * Collects the result of selecting one unit. It is built with only the unit's ID, then filled step
 * by step through the internal setters with the short code, general data, options and chart data;
 * each part stays null until its setter runs. EuroData reads AhuID, AhuShortCode and
 * AhuOptionsData from it.
 */
namespace AKompakt.Structures
{
    using Newtonsoft.Json;
    using System;

    public class SelectUnitData
    {
        /// <summary>
        /// AhuShortCode and AhuID are internal and carry no JsonProperty, so Json.NET leaves them
        /// out of the JSON.
        /// </summary>
        internal String AhuShortCode { get; private set; }

        [JsonProperty("AhuGeneralData")]
        public AhuGeneralData AhuGeneralData { get; private set; }

        [JsonProperty("AhuOptionsData")]
        public AhuOptionsData AhuOptionsData { get; private set; }

        [JsonProperty("ChartData")]
        public ChartData ChartData { get; private set; }

        [JsonProperty("ErrorCode")]
        public int ErrorCode { get; set; }

        internal int AhuID { get; private set; }

        public SelectUnitData(int ahuID)
        {
            AhuID = ahuID;
        }

        internal void SetCodes(string ahuShortCode)
        {
            AhuShortCode = ahuShortCode;
        }

        internal void SetAhuGeneralData(AhuGeneralData ahuGeneralData)
        {
            this.AhuGeneralData = ahuGeneralData;
        }

        internal void SetAhuOptionsData(AhuOptionsData ahuOptionsData)
        {
            this.AhuOptionsData = ahuOptionsData;
        }

        internal void SetChartData(ChartData chartData)
        {
            this.ChartData = chartData;
        }
    }
}
