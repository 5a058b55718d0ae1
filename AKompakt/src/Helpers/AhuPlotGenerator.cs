/*
 * Builds an OxyPlot chart of pressure against flow for a unit, using the coefficient strings in
 * its search data. The constructor fills the public model once, with two scatter markers for the
 * supply and exhaust operating points, a line for the computed curve, a line for the lower
 * boundary and a shaded area between them. The curve is sampled in steps of one twentieth of the
 * maximum flow. Each sample is a degree-ten polynomial minus a degree-six polynomial and extra
 * quadratic and linear terms, and sampling stops once the value goes negative. The axis maxima are
 * derived from the same samples.
 */
using System.Collections.Generic;
using AKompakt.Classes;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;

namespace AKompakt.Helpers
{
    class AhuPlotGenerator
    {
        /// <summary>
        /// Filled by the constructor. Series indexes follow the order of adding: 0 and 1 are the
        /// scatter markers, 2 is the curve, 3 is the boundary line and 4 is the shaded area.
        /// </summary>
        public PlotModel AhuPlotModel;

        public AhuPlotGenerator(ObrobexAhu ahu) => SetUpAhuPlotModel(ahu);

        private void SetUpAhuPlotModel(ObrobexAhu ahu)
        {
            AhuPlotModel = new PlotModel { Background = OxyColors.Transparent, IsLegendVisible = false };
            var axis1 = new LinearAxis
            {
                Position = AxisPosition.Bottom,
                MajorGridlineStyle = OxyPlot.LineStyle.Solid,
                TickStyle = TickStyle.None,
                MinorTickSize = 0,
                IsPanEnabled = false,
                IsZoomEnabled = false,
                Minimum = 0,
                AxisTitleDistance = 10,
                TitlePosition = 0.87
            };
            AhuPlotModel.Axes.Add(axis1);
            var axis2 = new LinearAxis
            {
                Position = AxisPosition.Left,
                MajorGridlineStyle = OxyPlot.LineStyle.Solid,
                TickStyle = TickStyle.None,
                MinorTickSize = 0,
                IsPanEnabled = false,
                IsZoomEnabled = false,
                Minimum = 0,
                AxisTitleDistance = 10,
                TitlePosition = 0.7,
                MajorStep = 100
            };
            AhuPlotModel.Axes.Add(axis2);
            var color = new List<OxyColor>
            {
                OxyColor.FromRgb(0, 153, 79),
                OxyColor.FromRgb(255, 241, 0),
                OxyColor.FromRgb(0, 173, 238),
                OxyColor.FromRgb(95, 52, 1)
            };

            // The loop bound is 2, so only the first two colours are used, one per operating-point
            // marker series.
            for (byte i = 0; i < 2; i++)
            {
                AhuPlotModel.Series.Add(new ScatterSeries
                {
                    MarkerType = MarkerType.Circle,
                    MarkerSize = 7,
                    MarkerFill = color[i]
                });
            }

            (AhuPlotModel.Series[0] as ScatterSeries).Points.Add(new ScatterPoint(ahu.CalculationUnitData.UnitOperationData.WinterFlowPressData.SupplyFlow,
                ahu.CalculationUnitData.UnitOperationData.WinterFlowPressData.SupplyPress));
            (AhuPlotModel.Series[1] as ScatterSeries).Points.Add(new ScatterPoint(ahu.CalculationUnitData.UnitOperationData.WinterFlowPressData.ExhaustFlow,
                ahu.CalculationUnitData.UnitOperationData.WinterFlowPressData.ExhaustPress));

            AhuPlotModel.Series.Add(new LineSeries
            {
                Color = OxyColor.FromArgb(255, 138, 184, 53),
                TrackerFormatString = "{0}\n{1}: {2:0.0}\n{3}: {4:0.0}"
            });

            AhuPlotModel.Series.Add(new LineSeries
            {
                Color = OxyColors.Red,
                TrackerFormatString = "{0}\n{1}: {2:0.0}\n{3}: {4:0.0}"
            });

            var areaSeries = new AreaSeries
            {
                Fill = OxyColor.FromArgb(30, 50, 50, 50),
                Color = OxyColors.Transparent,
                MarkerFill = OxyColors.Transparent,
                StrokeThickness = 0,
                TrackerFormatString = "{0}\n{1}: {2:0.0}\n{3}: {4:0.0}"
            };
            // Later code reaches every series by index, so this order of adding must not change.
            AhuPlotModel.Series.Add(areaSeries);

            (AhuPlotModel.Series[1] as ScatterSeries).IsVisible = !(ahu.SelectUnitData.AhuOptionsData.AhuType == Enums.AhuType.Otk);

            (AhuPlotModel.Series[2] as LineSeries).Points.Clear();
            (AhuPlotModel.Series[3] as LineSeries).Points.Clear();
            (AhuPlotModel.Series[4] as AreaSeries).Points.Clear();
            (AhuPlotModel.Series[4] as AreaSeries).Points2.Clear();

            // Coefficients are underscore-separated groups. Group 0 gives eleven
            // semicolon-separated terms for the degree-ten polynomial, group 1 seven terms for the
            // degree-six one, group 2 two extra terms, groups 3 and 4 single numbers, and group 6
            // four cubic terms for the boundary; all are parsed with the current culture.
            var coef = ahu.SearchData.Coefficients.Split('_');
            var a = coef[0].Split(';');
            var b = coef[1].Split(';');
            var c = coef[2].Split(';');
            var k = double.Parse(coef[3]);
            var l = double.Parse(coef[4]);

            var boundaryCubic = coef[6].Split(';');

            double p = 0;

            // Starts at zero, so samples in the main loop can only raise it.
            AhuPlotModel.Axes[0].Maximum = 0;

            // Twenty intervals give about twenty-one samples from 0 to MaxFlow; for example, a
            // MaxFlow of 2000 gives a step of 100.
            double step = ahu.SearchData.MaxFlow / 20;
            double x = 0;
            double y;
            double z;

            double searchDataMinFlow = ahu.SearchData.MinFlowForPlot;

            // For these unit codes the lower limit is a cubic curve in flow instead of a vertical
            // line at a minimum flow, and the shaded area starts at zero flow.
            if (ahu.SearchData.AhuCode.Contains("DOMEKT") &&
                (ahu.SearchData.AhuCode.Contains("C6") || ahu.SearchData.AhuCode.Contains("C6M") ||
                 ahu.SearchData.AhuCode.Contains("C8") ||
                 (ahu.SearchData.AhuCode.Contains("R-200-V") && ahu.SearchData.AhuCode.Contains("C4"))))
            {
                searchDataMinFlow = 0;
                // Samples the cubic every 10 flow units from zero. The first non-positive value is
                // still added before the loop ends, so the boundary reaches the x axis.
                do
                {
                    y = 0;
                    z = 0;

                    // Coefficient i multiplies x to the power 3 - i, so the first entry is the
                    // cubic term.
                    for (byte i = 0; i <= 3; i++)
                        y += double.Parse(boundaryCubic[i])*System.Math.Pow(x, 3 - i);

                    (AhuPlotModel.Series[3] as LineSeries).Points.Add(new DataPoint(x, y));
                    (AhuPlotModel.Series[4] as AreaSeries).Points.Add(new DataPoint(x, y));
                    x += 10;
                } while (y > 0);
            }
            else
            {
                (AhuPlotModel.Series[3] as LineSeries).Points.Add(new DataPoint(searchDataMinFlow, 0));
                (AhuPlotModel.Series[4] as AreaSeries).Points.Add(new DataPoint(searchDataMinFlow, 0));

                // Evaluates the curve once at the minimum flow, so the boundary is a vertical
                // segment from the axis up to the curve, and the lower and upper edges of the area
                // both start at that flow.
                y = 0;
                z = 0;

                for (byte i = 0; i <= 10; i++)
                    y += double.Parse(a[i])*System.Math.Pow(searchDataMinFlow, 10 - i);

                for (byte i = 0; i <= 6; i++)
                    z += double.Parse(b[i])*System.Math.Pow(searchDataMinFlow, 6 - i);

                // The extras are added to the degree-six sum: k and c[0] multiply the flow
                // squared, and l and c[1] multiply the flow.
                z += l*searchDataMinFlow + k*searchDataMinFlow*searchDataMinFlow + double.Parse(c[0])*searchDataMinFlow*searchDataMinFlow +
                     double.Parse(c[1])*searchDataMinFlow;
                p = y - z;
                (AhuPlotModel.Series[3] as LineSeries).Points.Add(new DataPoint(searchDataMinFlow, p));
                (AhuPlotModel.Series[4] as AreaSeries).Points2.Add(new DataPoint(searchDataMinFlow, p));
            }

            // Main sampling pass, where p is y minus z at each flow x.
            x = 0;
            while (x <= ahu.SearchData.MaxFlow)
            {
                y = 0;
                z = 0;
                p = 0;

                for (byte i = 0; i <= 10; i++)
                    y += double.Parse(a[i])*System.Math.Pow(x, 10 - i);

                for (byte i = 0; i <= 6; i++)
                    z += double.Parse(b[i])*System.Math.Pow(x, 6 - i);

                z += l*x + k*x*x + double.Parse(c[0])*x*x + double.Parse(c[1])*x;
                p = y - z;

                // The pressure axis is sized from the curve at zero flow, rounded up to a multiple
                // of 50 and capped at MaxPlotPressure; for example, a p of 312 gives 350 unless
                // the cap is lower.
                if (x == 0)
                {
                    AhuPlotModel.Axes[1].Maximum = System.Math.Min(System.Math.Ceiling(p/50)*50,
                        ahu.SearchData.MaxPlotPressure);
                }

                (AhuPlotModel.Series[2] as LineSeries).Points.Add(new DataPoint(x, p));

                // Only samples at or beyond the minimum flow fill the area, with the upper edge on
                // the curve and the lower edge on the axis.
                if (x >= searchDataMinFlow)
                {
                    (AhuPlotModel.Series[4] as AreaSeries).Points2.Add(new DataPoint(x, p));
                    (AhuPlotModel.Series[4] as AreaSeries).Points.Add(new DataPoint(x, 0));
                }

                // The flow axis maximum is x rounded up to the next hundred, and an exact hundred
                // is pushed one hundred further: 350 gives 400, and 400 gives 500.
                if (x > AhuPlotModel.Axes[0].Maximum)
                {
                    AhuPlotModel.Axes[0].Maximum = System.Math.Ceiling(x/100)*100;
                    if (System.Math.Ceiling(x/100)*100 == x)
                        AhuPlotModel.Axes[0].Maximum = System.Math.Ceiling((x + 100)/100)*100;
                }

                // x advances before the sign test, so the first negative sample is already plotted
                // when the loop stops.
                x += step;
                if (p < 0)
                {
                    break;
                }
            }

            // Reached when the last sample is still positive. One more point is added at exactly
            // MaxFlow, the line drops straight to zero through 0.8 and 0.4 of that value, the area
            // is closed there, and the flow axis maximum is reset from MaxFlow by the same
            // hundreds rule.
            if (p > 0)
            {
                x = ahu.SearchData.MaxFlow;
                AhuPlotModel.Axes[0].Maximum = System.Math.Ceiling(x/100)*100;
                if (System.Math.Ceiling(x/100)*100 == x)
                    AhuPlotModel.Axes[0].Maximum = System.Math.Ceiling((x + 100)/100)*100;

                y = 0;
                z = 0;
                p = 0;

                for (byte i = 0; i <= 10; i++)
                    y += double.Parse(a[i])*System.Math.Pow(x, 10 - i);

                for (byte i = 0; i <= 6; i++)
                    z += double.Parse(b[i])*System.Math.Pow(x, 6 - i);

                z += l*x + k*x*x + double.Parse(c[0])*x*x + double.Parse(c[1])*x;
                p = y - z;

                (AhuPlotModel.Series[2] as LineSeries).Points.Add(new DataPoint(x, p));

                (AhuPlotModel.Series[2] as LineSeries).Points.Add(new DataPoint(x, 0.8*p));
                (AhuPlotModel.Series[2] as LineSeries).Points.Add(new DataPoint(x, 0.4*p));
                (AhuPlotModel.Series[2] as LineSeries).Points.Add(new DataPoint(x, 0));

                (AhuPlotModel.Series[4] as AreaSeries).Points2.Add(new DataPoint(x, p));
                (AhuPlotModel.Series[4] as AreaSeries).Points.Add(new DataPoint(x, 0));
            }

            // Makes OxyPlot recompute the series data before the next render.
            AhuPlotModel.InvalidatePlot(true);
        }
    }
}
