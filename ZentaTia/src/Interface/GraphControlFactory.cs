/*
 * Builds a ready-to-draw GraphControl: freshly deserialized settings for the unit system, tagged
 * with the axis data of the requested model and graph type, then sized and flagged for one
 * drawing. Both steps are virtual, so a subclass can change the selection or the sizing.
 */
namespace ZentaTia.Interface
{
    using ZentaTia.DataModel;
    using ZentaTia.Enums;
    using ZentaTia.Models;

    public class GraphControlFactory
    {
        // Public methods  -------------------------------
        public virtual GraphControl GenerateGraphControl(CalculationUnits calculationUnits, GraphType graphType, int dpi, bool showWorkingPoint, string fanModel)
        {
            // Returns null for units other than Metric or Imperial; each call gets a new instance,
            // so the changes below touch no shared state.
            GraphControl graph = FanDataFactory.getInstance.LoadGraphControl(calculationUnits);
            if (graph == null)
            {
                return null;
            }

            // Takes the first entry matching both model and graph type; with no match
            // staticGraphData stays null and preparation still goes on.
            foreach (GraphFixedData graphControl in graph.grapData)
            {
                if ((graphControl.fanModel == fanModel) && (graphControl.graphType == graphType))
                {
                    graph.staticGraphData = graphControl;
                    break;
                }
            }

            graph = PrepareGraphControl(graph, graphType, dpi, showWorkingPoint);
            return graph;
        }

        // Protected methods  -------------------------------
        protected virtual GraphControl PrepareGraphControl(GraphControl graphControl, GraphType graphType, int dpi, bool showWorkingPoint)
        {
            // Falls back to a square drawing when the graph type has no aspect ratio.
            double ratio = 1.0d;
            if (graphControl.aspectRatios.ContainsKey(graphType))
            {
                ratio = graphControl.aspectRatios[graphType];
            }

            // The dpi argument becomes the pixel width, e.g. dpi 975 with ratio 0.75 gives 975 by
            // 731, the int cast dropping the .25.
            graphControl.drawingSizeX = dpi;
            graphControl.drawingSizeY = (int)(dpi * ratio);

            // Equals dpi * baseFontSizeFactor / 975, so at dpi 975 the base font size is exactly
            // the factor.
            graphControl.baseFontSize = dpi / (975.0 / graphControl.baseFontSizeFactor);
            graphControl.showWorkingPoint = showWorkingPoint;

            graphControl.graphType = graphType;

            return graphControl;
        }
    }
}
