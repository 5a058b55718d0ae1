/*
 * Builds a fan performance chart. A concrete subclass supplies the minimum and maximum fan curves
 * through GetMinMaxCurves. GetCurves widens their flow axis for fans in series. GetSystemCurve
 * then fits the quadratic system curve through the requested duty point and finds where it crosses
 * each fan curve. GetChart runs that chain, sets rounded axes, draws the curves and the three
 * operating points, and writes the plot, returning a path, a XAML string or an error text. The
 * curve lists are shared state that these steps fill in that order, and static helpers price
 * mounting frames, evaluate a motor power polynomial and compute dynamic pressure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using static alglib;
using OxyPlot;
using OxyPlot.Annotations;
using OxyPlot.Axes;
using OxyPlot.Series;
using SelleRo.DB;
using System.Xml.Linq;

namespace SelleRo.Calculate
{
    /// <summary>
    /// Subclasses set the duty inputs and must fill MinCurvePoints and MaxCurvePoints in
    /// GetMinMaxCurves, with points in ascending flow order, because the last maximum point sets
    /// the X range and the root search walks the points by index.
    /// </summary>
    public abstract class BaseFan
    {
        /// <summary>
        /// Requested flow in m³/h at the duty point; together with StaticPressure it fixes the
        /// system curve coefficient, so a value of zero makes that coefficient infinite or NaN.
        /// </summary>
        public int AirFlowrate { get; set; }

        /// <summary>
        /// [Pa]
        /// </summary>
        public int StaticPressure { get; set; }

        public string FanId { get; set; }

        /// <summary>
        /// [%]
        /// </summary>
        public double CorrCoef { get; set; }

        public double AirDensity { get; set; }
        public ImpellerMaterial ImpellerMaterial { get; set; }
        public int FansInSeriesCount { get; set; }

        /// <summary>
        /// Three points set by GetSystemCurve: the crossing with the minimum curve, the duty point
        /// itself and the crossing with the maximum curve; GetChart labels index 1.
        /// </summary>
        public List<DataPoint> IndividualCurvePoints { get; set; }
        /// <summary>
        /// Sampled quadratic from zero flow up to the maximum-curve crossing, rebuilt on every
        /// GetSystemCurve call.
        /// </summary>
        public List<DataPoint> SystemCurvePoints { get; set; }
        public List<DataPoint> MinCurvePoints { get; set; }
        public List<DataPoint> MaxCurvePoints { get; set; }

        /// <summary>
        /// Recomputes all curves and then exports. Any exception, including one from the curve
        /// computation, is caught and returned as text starting with "Error:" rather than thrown,
        /// so callers must test the result. Returns the full path of the written file, or for xaml
        /// the markup itself.
        /// </summary>
        public string GetChart(string filename = "chart", string extension = "svg")
        {
            var fullPath = string.Empty;
            try
            {

                GetCurves();

                var pl = new PlotModel()
                {
                    PlotAreaBorderThickness = new OxyThickness(0.25),
                    PlotAreaBorderColor = OxyColors.Black,
                    PlotMargins = new OxyThickness(46d, double.NaN, 15, double.NaN),
                    DefaultFontSize = 12,
                    DefaultFont = "Open Sans"
                };

                #region AXIS_X
                // The X range comes from the last maximum-curve point, so that list must be
                // non-empty and end at its highest flow.
                var maxPoint = MaxCurvePoints[MaxCurvePoints.Count - 1];
                double maximumX = maxPoint.X;

                // Rounds up to a grid of 1000, 2000 or 5000 depending on size: 7300 becomes 8000,
                // 13500 becomes 14000, 23000 becomes 25000.
                if (maximumX <= 10000)
                {
                    maximumX = 1000 * Math.Ceiling(maximumX / 1000);
                }
                else if (maximumX <= 20000)
                {
                    maximumX = 2000 * Math.Ceiling(maximumX / 2000);
                }
                else
                {
                    maximumX = 5000 * Math.Ceiling(maximumX / 5000);
                }
                // A MajorStep of one fifth of the range always gives five grid intervals, for
                // example 1600 per line on an 8000 axis.
                var xax = new LinearAxis
                {
                    Position = AxisPosition.Bottom,
                    AxislineStyle = LineStyle.Solid,
                    MajorStep = 0.2 * maximumX,
                    TickStyle = TickStyle.Inside,
                    MajorTickSize = 0,
                    MinorTickSize = 0,
                    Minimum = 0,
                    Maximum = maximumX,
                    Title = "(m³/h)",
                    TitlePosition = 1,
                    AxisTitleDistance = 6,
                    MajorGridlineThickness = 0.25,
                    MajorGridlineStyle = LineStyle.Solid,
                    MajorGridlineColor = OxyColors.Black,
                    AxislineThickness = 0.5
                };

                pl.Axes.Add(xax);
                #endregion

                #region AXIS_Y
                // The height covers both the maximum curve and the system curve, so neither is
                // clipped.
                var maximumY = MaxCurvePoints.Max(p => p.Y);
                maximumY = Math.Max(maximumY, SystemCurvePoints.Max(p => p.Y));

                //we are rounding up to the closest integer divisible by 100,200 or 500
                if (maximumY <= 800)
                {
                    maximumY = 100 * Math.Ceiling(maximumY / 100);
                }
                else if (maximumY <= 2000)
                {
                    maximumY = 200 * Math.Ceiling(maximumY / 200);
                }
                else
                {
                    maximumY = 500 * Math.Ceiling(maximumY / 500);
                }

                //getting the step for the Y axis. we want around 9 lines on the Y axis
                double yStep = 100;
                // Because maximumY is now a multiple of 100, 200 or 500, these steps divide it
                // evenly: 700 uses 100 (7 lines), 1400 uses 200, 1800 uses 300, 2000 uses 400 and
                // 2500 uses 500.
                if (maximumY > 2000) yStep = 500;
                else if (maximumY == 2000) yStep = 400;
                else if (maximumY == 1800) yStep = 300;
                else if (maximumY > 700) yStep = 200;

                var yax = new LinearAxis()
                {
                    Position = AxisPosition.Left,
                    AxislineStyle = LineStyle.Solid,
                    MajorStep = yStep,
                    TickStyle = TickStyle.Inside,
                    MajorTickSize = 0,
                    MinorTickSize = 0,
                    Minimum = 0,
                    Maximum = maximumY,
                    Title = "(Pa)",
                    TitlePosition = 1,
                    AxisTitleDistance = 6,
                    MajorGridlineThickness = 0.25,
                    MajorGridlineStyle = LineStyle.Solid,
                    MajorGridlineColor = OxyColors.Black,
                    AxislineThickness = 0.5
                };

                pl.Axes.Add(yax);
                #endregion


                // The minimum and maximum curves are smoothed with Catmull-Rom splines between
                // their sampled points.
                var minLine = new LineSeries
                {
                    Color = OxyColor.FromRgb(237, 28, 36),
                    StrokeThickness = 1,
                    InterpolationAlgorithm = InterpolationAlgorithms.CatmullRomSpline,
                    ItemsSource = MinCurvePoints
                };

                var maxLine = new LineSeries
                {
                    Color = OxyColor.FromRgb(39, 170, 225),
                    StrokeThickness = 1,
                    InterpolationAlgorithm = InterpolationAlgorithms.CatmullRomSpline,
                    ItemsSource = MaxCurvePoints
                };

                // Markers only: a stroke thickness of zero hides the connecting line, so the three
                // operating points show as circles.
                var individualPoints = new LineSeries
                {
                    StrokeThickness = 0,
                    MarkerSize = 3,
                    MarkerType = MarkerType.Circle,
                    MarkerStroke = OxyColor.FromRgb(24, 72, 148),
                    MarkerFill = OxyColors.White,
                    MarkerStrokeThickness = 2,
                    ItemsSource = IndividualCurvePoints
                };
                var blueLine = new LineSeries
                {
                    Color = OxyColor.FromRgb(24, 72, 148),
                    StrokeThickness = 3,
                    InterpolationAlgorithm = InterpolationAlgorithms.CanonicalSpline,
                    ItemsSource = SystemCurvePoints
                };
              
                // Index 1 is the duty point (AirFlowrate, StaticPressure); its two labels are
                // raised by 90 and 60 Pa in chart units so they sit above it, with flow over
                // pressure.
                var refpoint = IndividualCurvePoints[1];
                var annotationqx = new PointAnnotation
                {
                    TextVerticalAlignment = VerticalAlignment.Bottom,
                    TextHorizontalAlignment = HorizontalAlignment.Right,
                    Shape = MarkerType.None,
                    X = refpoint.X,
                    Y = refpoint.Y + 90,
                    Text = $"{Math.Round(refpoint.X, 0, MidpointRounding.AwayFromZero)} m³/h"
                };

                var annotationqy = new PointAnnotation()
                {
                    TextVerticalAlignment = VerticalAlignment.Middle,
                    TextHorizontalAlignment = HorizontalAlignment.Right,
                    Shape = MarkerType.None,
                    X = refpoint.X,
                    Y = refpoint.Y + 60,
                    Text = $"{Math.Round(refpoint.Y, 0, MidpointRounding.AwayFromZero)} Pa"
                };

                pl.Annotations.Add(annotationqx);
                pl.Annotations.Add(annotationqy);

                // Series added later are drawn on top, so the operating markers overlay every
                // curve.
                pl.Series.Add(minLine);
                pl.Series.Add(maxLine);
                pl.Series.Add(blueLine);
                pl.Series.Add(individualPoints);

                // Any extension other than svg, pdf, xaml or png, compared case-insensitively,
                // falls back to svg.
                if (extension.ToLower() != "svg"
                    && extension.ToLower() != "pdf"
                    && extension.ToLower() != "xaml"
                    && extension.ToLower() != "png")
                {
                    extension = "svg";
                }
                // The extension is appended to filename, which may carry a folder: a name such as
                // "out/chart" gets its folder created first, while a bare name gives an empty
                // folder and is written to the working directory.
                filename = $"{filename}.{extension.ToLower()}";
                string folder = Path.GetDirectoryName(filename);             
                if (folder != string.Empty)
                {
                    Directory.CreateDirectory(folder);
                }
                // XAML returns the markup string at 580 by 280 without creating a file; every
                // other format is written through a new file stream, which replaces any existing
                // file.
                if (extension.ToLower() == "xaml")
                    return OxyPlot.Wpf.XamlExporter.ExportToString(pl, 580, 280);
                else
                
                using (var stream = File.Create(filename))
                {
                    if (extension.ToLower() == "pdf")
                        PdfExporter.Export(pl, stream, 600, 400);
                    else if (extension.ToLower() == "svg")
                        SvgExporter.Export(pl, stream, 477, 286, false);
                    else if (extension.ToLower() == "png")
                        try
                        {
                            // The background is made white only for the PNG export and then set to
                            // transparent; an exception here is passed on to the error result.
                            pl.Background = OxyColors.White;
                            var pngExporter = new OxyPlot.Wpf.PngExporter { Width = 600, Height = 400 };
                            pngExporter.Export(pl, stream);
                        }
                        finally
                        {
                            pl.Background = OxyColors.Transparent;
                        }
                }

                // The SVG is reopened after export. The first element whose text is exactly
                // "(Pa)", the Y axis title, gets a translate(12,2.2) transform that replaces any
                // transform it had. No other element changes.
                if (extension.ToLower() == "svg")
                {
                    XDocument xDoc = XDocument.Load(filename);
                    var descendants = xDoc.Descendants();

                    foreach (XElement node in descendants)
                    {
                        var val = node.Value;
                        if (val == "(Pa)")
                        {
                            node.SetAttributeValue("transform", "translate(12,2.2)");
                            break;
                        }
                    }
                    xDoc.Save(filename);
                }
                fullPath = Path.GetFullPath(filename);
            }
            catch (Exception e)
            {
                return "Error:" + e.ToString();
            }
            return fullPath;
        }



        /// <summary>
        /// Populates minimum and maximum curves, scales them for fans in series and calculates the system curve.
        /// </summary>
        private void GetCurves()
        {
            // The subclass fills the two fan curves first; every later step reads them.
            GetMinMaxCurves();

            // With several fans, each point's flow is multiplied by the count while its pressure
            // is kept, so (1200, 300) with 2 fans becomes (2400, 300).
            if (FansInSeriesCount > 1)
            {
                var minCurvePoints = new List<DataPoint>();
                foreach (var point in MinCurvePoints)
                {
                    minCurvePoints.Add(new DataPoint(point.X * FansInSeriesCount, point.Y));
                }
                // Clearing the old list before replacing it leaves any outside reference to the
                // previous list empty.
                MinCurvePoints.Clear();
                MinCurvePoints = minCurvePoints;
                var maxCurvePoints = new List<DataPoint>();
                foreach (var point in MaxCurvePoints)
                {
                    maxCurvePoints.Add(new DataPoint(point.X * FansInSeriesCount, point.Y));
                }
                MaxCurvePoints.Clear();
                MaxCurvePoints = maxCurvePoints;
            }

            // The system curve is built from the scaled curves, so it must come last.
            GetSystemCurve();
        }

        /// <summary>
        /// Calculates the X and Y values for the system curve intersection point.
        /// </summary>
        public void GetSystemCurve()
        {
            var system = new double() { };
            spline1dinterpolant _spline;

            SystemCurvePoints = new List<DataPoint>();

            // The system curve is y = k·x² through the duty point, with k = p / q²; for 400 Pa at
            // 2000 m³/h, k = 0.0001, so 1000 m³/h gives 100 Pa.
            system = StaticPressure / Math.Pow(AirFlowrate, 2);
            var minx = MinCurvePoints.Select(point => point.X).ToArray();
            var miny = MinCurvePoints.Select(point => point.Y).ToArray();

            // Finds the first sampled point where the system curve lies above the minimum curve,
            // which marks the interval where the two cross; with no crossing the index ends at the
            // array length.
            var rootPointIndex = 0;
            foreach (var x in minx)
            {
                if (system * x * x > miny[rootPointIndex])
                {
                    break;
                }
                rootPointIndex++;
            }
            var pointIndex = 0;
            // Each pressure is replaced by fan minus system pressure, so the crossing becomes a
            // root of the spline fitted below.
            foreach (var y in miny)
            {
                miny[pointIndex] -= system * minx[pointIndex] * minx[pointIndex];
                pointIndex++;
            }

            // An index of at least 1 keeps minx[rootPointIndex - 1] in range when the very first
            // point already lies below the system curve.
            rootPointIndex = Math.Max(rootPointIndex, 1);

            spline1dbuildcubic(minx, miny, out _spline);
            // The root search starts at the last point before the crossing, with a bracket 5 m³/h
            // wide and a tolerance of 0.001.
            var xmin = NumMethods.RootFinding(x => spline1dcalc(_spline, x), minx[rootPointIndex - 1], minx[rootPointIndex - 1] + 5, 0.001);

            var maxx = MaxCurvePoints.Select(point => point.X).ToArray();
            var maxy = MaxCurvePoints.Select(point => point.Y).ToArray();

            rootPointIndex = 0;
            foreach (var x in maxx)
            {
                if (system * x * x > maxy[rootPointIndex])
                {
                    break;
                }
                rootPointIndex++;
            }
            pointIndex = 0;
            foreach (var y in maxy)
            {
                maxy[pointIndex] -= system * maxx[pointIndex] * maxx[pointIndex];
                pointIndex++;
            }

            // For the maximum curve the index is also capped at the last point, so the bracket
            // [maxx[i-1], maxx[i]] always spans two existing samples; this needs at least two
            // points.
            rootPointIndex = Math.Min(Math.Max(rootPointIndex, 1), maxx.Length - 1);

            spline1dbuildcubic(maxx, maxy, out _spline);
            var xmax = NumMethods.RootFinding(x => spline1dcalc(_spline, x), maxx[rootPointIndex - 1], maxx[rootPointIndex], 0.001);

            // Order matters here, because GetChart reads index 1 as the duty point.
            IndividualCurvePoints = new List<DataPoint>
            {
                new DataPoint(xmin, system * xmin * xmin),
                new DataPoint(AirFlowrate, StaticPressure),
                new DataPoint(xmax, system * xmax * xmax)
            };


            // Samples the system curve from zero in steps of one tenth of xmax, then appends xmax
            // itself so the curve ends exactly at the maximum crossing despite rounding in the
            // steps; a non-positive xmax adds only that last point.
            int pointsOnSystemCurve = 10;
            var step = xmax / pointsOnSystemCurve;
            double x1 = 0;
            while (x1 < xmax)
            {
                SystemCurvePoints.Add(new DataPoint(x1, system * x1 * x1));
                x1 += step;
            }
            SystemCurvePoints.Add(new DataPoint(xmax, system * xmax * xmax));
        }



        protected BaseFan() { }

        /// <summary>
        /// Must set MinCurvePoints and MaxCurvePoints; it runs on every GetChart call.
        /// </summary>
        public abstract void GetMinMaxCurves();

        /// <summary>
        /// Returns the frame price for an exact diameter match, so 400 gives 76; models starting
        /// with "K3G" and diameters not in the table give 0.
        /// </summary>
        internal double MountingFramePrice(int diameter, string model)
        {
            var mountingFrames = new int[,]
            {
                {190, 45   },
                {220,48    },
                {225, 48   },
                {250, 51   },
                {280, 54   },
                {310, 66   },
                {315, 66  },
                {350, 70   },
                { 355, 70  },
                {400 ,76   },
                {450 ,96   },
                {500 ,101  },
                {560 ,118  },
                {630 ,140  },
                {710 ,155  },
                {800 ,165  }
            };

            // An IndexOf result of 0 means the model name begins with this prefix; model must not
            // be null.
            if (model.IndexOf("K3G") == 0) return 0.0;

            for (int i = 0; i < mountingFrames.GetLength(0); i++)
            {
                if (mountingFrames[i, 0] == diameter) return mountingFrames[i, 1];
            }

            return 0.0;
        }

        /// <summary>
        /// Writes into power a two-variable polynomial: the sum of a[i,j]·rpm^i·mechpower^j for i
        /// and j from 0 to 4, plus n_coeff, plus corrCoef percent of mechpower. a_coeff therefore
        /// needs at least 5 by 5 entries; for example, corrCoef 5 with mechpower 1000 adds 50.
        /// </summary>
        internal static void CalcDomel(DomelData motor, double rpm, double mechpower, double corrCoef, ref double power)
        {
            double p1 = mechpower;
            var p2 = p1 * mechpower;
            var p3 = p2 * mechpower;
            var p4 = p3 * mechpower;

            var n1 = rpm;
            var n2 = n1 * rpm;
            var n3 = n2 * rpm;
            var n4 = n3 * rpm;

            var a = motor.a_coeff;
            var b = motor.n_coeff;
            var c = 0.01 * corrCoef * mechpower;
            power = p4 * (a[4, 4] * n4 + a[3, 4] * n3 + a[2, 4] * n2 + a[1, 4] * n1 + a[0, 4]) +
                    p3 * (a[4, 3] * n4 + a[3, 3] * n3 + a[2, 3] * n2 + a[1, 3] * n1 + a[0, 3]) +
                    p2 * (a[4, 2] * n4 + a[3, 2] * n3 + a[2, 2] * n2 + a[1, 2] * n1 + a[0, 2]) +
                    p1 * (a[4, 1] * n4 + a[3, 1] * n3 + a[2, 1] * n2 + a[1, 1] * n1 + a[0, 1]) + (a[4, 0] * n4 + a[3, 0] * n3 + a[2, 0] * n2 + a[1, 0] * n1 + a[0, 0]) + b + c;
        }

        /// <summary>
        /// Converts m³/h to m³/s, then divides by the ring area π·diameter·depth, with both sizes
        /// in millimetres, to get a speed, and returns 0.5·density·speed². For example, 3600 m³/h
        /// with 500 mm and 100 mm gives 0.157 m², 6.37 m/s and about 24.3 Pa at density 1.2; a zero
        /// diameter or depth with non-zero flow gives infinity.
        /// </summary>
        internal static double GetDynamicPressure(double airflowrate, double bladeDiameter, double bladeDepth, double density = 1.2)
        {
            double airSpeed = airflowrate / 3600;
            double circumFerance = bladeDiameter * Math.PI;
            double q = (airSpeed / (0.001 * circumFerance * 0.001 * bladeDepth));
            double dynamicPressure = 0.5 * density * q * q;
            return dynamicPressure;
        }
    }
}
