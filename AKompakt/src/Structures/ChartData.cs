/*
 * Carries chart scaling for a selected unit: maximum flow and pressure with their step sizes, plus
 * curve points split into separate X and Y arrays. Everything is fixed after construction and
 * serialized by Json.NET, and SelectUnitData holds an instance through SetChartData.
 */
namespace AKompakt.Structures
{
    using Newtonsoft.Json;

    public class ChartData
    {
        [JsonProperty("MaxFlow")]
        public int MaxFlow { get; private set; }

        [JsonProperty("FlowStep")]
        public int FlowStep { get; private set; }

        [JsonProperty("MaxPress")]
        public int MaxPress { get; private set; }

        [JsonProperty("PressStep")]
        public int PressStep { get; private set; }

        [JsonProperty("AhuPointsX")]
        public double[] AhuPointsX { get; private set; }

        [JsonProperty("AhuPointsY")]
        public double[] AhuPointsY { get; private set; }

        public ChartData(int maxFlow, int flowStep, int maxPress, int pressStep, double[] ahuPointsX, double[] ahuPointsY)
        {
            MaxFlow = maxFlow;
            FlowStep = flowStep;
            MaxPress = maxPress;
            PressStep = pressStep;
            // Both arrays are stored by reference and not copied, so later changes to the caller's
            // arrays show up here. Nothing checks that they are non-null or of equal length.
            AhuPointsX = ahuPointsX;
            AhuPointsY = ahuPointsY;
        }
    }
}
