// Stand-in for OxyPlot.Wpf (WPF, which Mono lacks), with the exporters that SelleRo and AKompakt use.
// PngExporter renders through OxyPlot.SkiaSharp instead of WPF. XamlExporter needs the WPF renderer
// itself, which cannot run here: it throws NotSupportedException.
using System;
using System.IO;

namespace OxyPlot.Wpf
{
    public class PngExporter
    {
        public int Width { get; set; } = 600;
        public int Height { get; set; } = 400;

        public void Export(IPlotModel model, Stream stream)
        {
            new OxyPlot.SkiaSharp.PngExporter { Width = Width, Height = Height }.Export(model, stream);
        }
    }

    public static class XamlExporter
    {
        public static string ExportToString(IPlotModel model, double width, double height)
        {
            throw new NotSupportedException("XAML export needs WPF, which is not available on this platform.");
        }
    }
}
