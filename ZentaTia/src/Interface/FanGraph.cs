/*
 * Renders fan performance charts into bitmaps: static pressure, input power or static efficiency
 * against airflow. Each chart shows a family of curves at several speeds, plus a highlighted curve
 * and a marker for the working speed. GetDrawingCustom builds a GraphControl from the factory,
 * converts the input data when imperial units are requested, and dispatches to one of three
 * builders. Each builder samples curves through FanFormula and then runs ConvertUnits,
 * PrecalculateDrawingArea, PrepareDrawingArea, DrawCurves and DrawWorkingPoint in that order.
 * PrecalculateDrawingArea stores the axis ranges, grid steps, legend spaces and scale factors in
 * the GraphControl and sets formatVertical, and every later step reads that state through
 * MapPoint. The efficiency chart reuses the static pressure builder through a callback that turns
 * the pressure curves into efficiency curves.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ZentaTia.DataModel;
using ZentaTia.Enums;
using ZentaTia.Logic;
using MathNet.Numerics;


namespace ZentaTia.Interface
{
    /// <summary>
    /// Holds only one piece of per-drawing state of its own, formatVertical; everything else a
    /// drawing needs travels in the GraphControl passed along, and the virtual members let a
    /// subclass change how single parts are drawn.
    /// </summary>
    public class FanGraph
    {

        /// <summary>
        /// Shared instance behind GetDrawingStatic; because formatVertical is an instance field,
        /// every drawing made through the static entry point writes to this same field.
        /// </summary>
        private static FanGraph instance = new FanGraph();

        /// <summary>
        /// Asked for a GraphControl on each call to GetDrawingCustom; being public and static,
        /// replacing it affects the layout of every later drawing.
        /// </summary>
        public static GraphControlFactory graphControlFactory = new GraphControlFactory();


        /// <summary>
        /// Vertical text layout for the y-axis name; it is only assigned in
        /// PrecalculateDrawingArea, so PrepareDrawingArea must run after that method.
        /// </summary>
        protected StringFormat formatVertical;

        /// <summary>
        /// Runs the static pressure builder with ConvertToEfficiencyDrawing as its callback, so the
        /// bitmap returned is the one the callback draws and the pressure chart itself is never
        /// rendered.
        /// </summary>
        private Bitmap GetStaticEfficiencyDrawing(CalculatedFanData calculatedFanData, GraphControl graphControl)
        {
            return GetStaticPressureDrawing(calculatedFanData, graphControl, ConvertToEfficiencyDrawing);
        }

        /// <summary>
        /// Receives the sampled pressure curves before ConvertUnits and turns each into an
        /// efficiency curve at the same airflow values. Curve points hold totals over all fans, so
        /// airflow is divided by the fan count (xSize times ySize) before calling CalculatePower,
        /// and the per-fan power is multiplied back by that count.
        /// </summary>
        private Bitmap ConvertToEfficiencyDrawing(List<Curve> curves, PointF workingPoint, CalculatedFanData calculatedFanData, FanFormula fanFormula, GraphControl graphControl, double densityRatio)
        {
            Bitmap imagePrint = new Bitmap(graphControl.drawingSizeX, graphControl.drawingSizeY);
            Graphics g = Graphics.FromImage(imagePrint);

            double staticPower;
            double airAFlow;
            double staticPressure;
            double staticEfficiency;
            double efficiencyWorking;
            var wCurves = new List<Curve>();
            Curve wCurve;

            double workingArea = calculatedFanData.xSize * calculatedFanData.ySize;
            foreach (var curve in curves)
            {
                // Base-speed curves become StaticEfficiencyLine; the only other type the pressure
                // builder produces, the working curve, becomes StaticEfficiencyLineWorking, so it
                // keeps its own pen.
                wCurve = new Curve() {
                    points = new List<PointF>(),
                    rpm = curve.rpm,                    
                    type = curve.type == CurveType.StaticPressureLine ? CurveType.StaticEfficiencyLine : CurveType.StaticEfficiencyLineWorking,                                    
                    xValue = curve.xValue,
                    yValue = Value.Efficiency
                };
                foreach (var p in curve.points)
                {
                    staticPressure = p.Y;
                    airAFlow = p.X;
                    // The working curve uses the CalculatePower overload that takes
                    // belowWorkingArea, just as the working pressure curve was built with that
                    // flag.
                    if (curve.type == CurveType.StaticPressureLine)
                    {
                        staticPower = fanFormula.CalculatePower(airAFlow / workingArea, curve.rpm, densityRatio) * workingArea;
                    } else
                    {
                        staticPower = fanFormula.CalculatePower(airAFlow / workingArea, curve.rpm, densityRatio, calculatedFanData.belowWorkingArea) * workingArea;
                    }                    
                    // Curve airflow is 3600 times the per-second value, so it is divided back
                    // before multiplying by pressure. Example: airflow 7200 and pressure 500 give
                    // 2 × 500 = 1000, and with a power of 2 the result is 1000 / 2 / 10 = 50.
                    staticEfficiency = (((airAFlow / 3600d) * staticPressure) / staticPower / 10d);
                    wCurve.points.Add(new PointF((float)airAFlow, (float)staticEfficiency));
                }
                
                wCurves.Add(wCurve);
            }
            // The marker's efficiency comes from the data's airFlow and actualPressure at the
            // working speed with belowWorkingArea, not from the pressure value carried in
            // workingPoint.
            staticPower = fanFormula.CalculatePower(calculatedFanData.airFlow / workingArea, calculatedFanData.rpmWorking, densityRatio, calculatedFanData.belowWorkingArea) * workingArea;
            staticEfficiency = (((calculatedFanData.airFlow / 3600d) * calculatedFanData.actualPressure) / staticPower) / 10d;
            // The efficiency is the Y coordinate of the working point. The X coordinate comes from
            // the pressure working point passed in.
            efficiencyWorking = staticEfficiency;

            // graphType must change before PrecalculateDrawingArea and PrepareDrawingArea, because
            // both look up the axis names and the title by graphType.
            graphControl.graphType = GraphType.StaticEfficiency;
            wCurves = this.ConvertUnits(wCurves, graphControl);
            this.PrecalculateDrawingArea(wCurves, graphControl, g, workingArea);
            this.PrepareDrawingArea(g, graphControl, calculatedFanData.productCode);
            this.DrawCurves(g, wCurves, graphControl);
            // Only the pressure chart adds the tolerance box; this chart stops at the working
            // point.
            this.DrawWorkingPoint(g, workingPoint.X, (float)efficiencyWorking, graphControl, CurveType.StaticEfficiencyLineWorkingPointLines, CurveType.StaticEfficiencyLineWorkingPoint, Value.AirFlow, Value.Efficiency);

            return imagePrint;
        }


        /// <summary>
        /// Samples input power against airflow for each speed in the rpm series and for the working
        /// speed, then marks the working point. Airflow is multiplied by the fan count, and power
        /// from CalculatePower is multiplied by 1000 and by the fan count.
        /// </summary>
        private Bitmap GetPowerDrawing(CalculatedFanData calculatedFanData, GraphControl graphControl)
        {

            Bitmap imagePrint = new Bitmap(graphControl.drawingSizeX, graphControl.drawingSizeY);
            Graphics g = Graphics.FromImage(imagePrint);

            double numberOfFans = calculatedFanData.xSize * calculatedFanData.ySize;
            FanFormula formula = new FanFormula(calculatedFanData.fanCode);

            // Fixed speeds from staticGraphData take priority; otherwise a series from rpmMin to
            // rpmMax is generated with the step FindStep picks, e.g. 500 to 1400 with step 300
            // gives 500, 800, 1100, 1400.
            var rpmItems = this.FindFixedRpms(graphControl);
            if (rpmItems == null)
            {
                double step = this.FindStep(formula.fanData.rpmMin, formula.fanData.rpmMax, graphControl);
                rpmItems = GenerateParameterSerie(formula.fanData.rpmMin, formula.fanData.rpmMax, step);
            }

            var curves = new List<Curve>();
            
            double maxAirFlow = 0;
            int midDrawingX = graphControl.drawingSizeX / 2;
            // Each curve gets about half the image width in samples over the fan's airflow range.
            // Example: an 800 px image gives 400, so airFlowMax 20000 yields a step of 50, and a
            // speed whose MaxAirflow is 12000 is sampled at 0, 50, … 12000, which is 241 points.
            double stepVal = formula.fanData.airFlowMax / midDrawingX;

            foreach (double rpm in rpmItems)
            {
                // Reset for every speed, since the loop below advances it up to that speed's own
                // maximum.
                maxAirFlow = 0;
                Curve curve = new Curve() { points = new List<PointF>(), type = CurveType.PowerLine, xValue = Value.AirFlow, yValue = Value.Power, rpm = rpm };
                double maxAir = formula.MaxAirflow(rpm);
                while (maxAirFlow <= maxAir)
                {
                    double current = formula.CalculatePower(maxAirFlow, rpm, calculatedFanData.densityRatio) * 1000d * numberOfFans;
                    curve.points.Add(new PointF((float)(maxAirFlow * numberOfFans), (float)current));
                    maxAirFlow = maxAirFlow + stepVal;
                }
                curves.Add(curve);
            }

            double rpmWorking = calculatedFanData.rpmWorking;
            maxAirFlow = 0;
            // The working speed gets its own curve type, so it is drawn with its own pen, and it
            // passes belowWorkingArea to CalculatePower.
            Curve curveWork = new Curve() { points = new List<PointF>(), type = CurveType.PowerLineWorking, xValue = Value.AirFlow, yValue = Value.Power, rpm = rpmWorking };
            double maxAirFan = formula.MaxAirflow(rpmWorking);
            while (maxAirFlow <= maxAirFan)
            {
                double current = formula.CalculatePower(maxAirFlow, rpmWorking, calculatedFanData.densityRatio, calculatedFanData.belowWorkingArea) * 1000d * numberOfFans;
                curveWork.points.Add(new PointF((float)(numberOfFans * maxAirFlow), (float)current));
                maxAirFlow = maxAirFlow + stepVal;
            }
            curves.Add(curveWork);
            // Units are converted first, so the axis ranges, grid and scale factors computed next
            // match the values drawn; PrepareDrawingArea and DrawCurves then depend on the layout
            // PrecalculateDrawingArea stores.
            curves = this.ConvertUnits(curves, graphControl);
            this.PrecalculateDrawingArea(curves, graphControl, g, numberOfFans);
            this.PrepareDrawingArea(g, graphControl, calculatedFanData.productCode);
            this.DrawCurves(g, curves, graphControl);

            double airAFlow = calculatedFanData.airFlow;
            // The working point uses the per-fan share of the requested airflow and is scaled back
            // up with the same formula and factors as the working curve.
            double pow = formula.CalculatePower(calculatedFanData.airFlow / numberOfFans, calculatedFanData.rpmWorking, calculatedFanData.densityRatio, calculatedFanData.belowWorkingArea) * 1000d * numberOfFans;
            this.DrawWorkingPoint(g, airAFlow, pow, graphControl, CurveType.PowerLineWorkingPointLines, CurveType.PowerLineWorkingPoint, Value.AirFlow, Value.Power);

            return imagePrint;
        }

        /// <summary>
        /// Builds the static pressure curves and, unless a callback is given, draws them with the
        /// working point and tolerance box. A callback receives the curves before ConvertUnits, the
        /// working point, the data, the formula, the GraphControl and the density ratio, and its
        /// bitmap is returned instead of the one created here.
        /// </summary>
        private Bitmap GetStaticPressureDrawing(CalculatedFanData calculatedFanData, GraphControl graphControl, Func<List<Curve>, PointF, CalculatedFanData, FanFormula, GraphControl, double, Bitmap> graphDataModificationProc = null)
        {
            Bitmap imagePrint = new Bitmap(graphControl.drawingSizeX, graphControl.drawingSizeY);
            Graphics g = Graphics.FromImage(imagePrint);
            double workingAirFlow = 0;
            double workingPressure = 0;
            double step;


            double workingArea = calculatedFanData.xSize * calculatedFanData.ySize;

            FanFormula formula = new FanFormula(calculatedFanData.fanCode);


            var rpmItems = this.FindFixedRpms(graphControl);
            if (rpmItems == null)
            {
                step = this.FindStep(formula.fanData.rpmMin, formula.fanData.rpmMax, graphControl);
                rpmItems = GenerateParameterSerie(formula.fanData.rpmMin, formula.fanData.rpmMax, step);
            }

            List<Curve> curves = new List<Curve>();
            double[] polynome = null;

            double maxAirFlow;
            // The maximum-speed curve is sampled midDrawingX times from 0 towards
            // airFlowPerSecondMax, into arrays one slot longer than that count.
            int midDrawingX = graphControl.drawingSizeX / 2;
            double maxAirDrawingStep;

            maxAirFlow = 0;
            maxAirDrawingStep = formula.fanData.airFlowPerSecondMax / midDrawingX;
            var drawPointsX = new double[midDrawingX + 1];
            var drawPointsY = new double[midDrawingX + 1];
            int i = 0;

            while (i < midDrawingX)
            {
                // Pressure at maximum speed is the polynomial of the per-fan airflow per second; x
                // is then scaled to all fans and y by densityRatio.
                double maxPressure = Polynomial.Evaluate(maxAirFlow, formula.fanData.staticPressureMaxRpmFactors);

                drawPointsX[i] = maxAirFlow * workingArea;
                drawPointsY[i] = maxPressure * calculatedFanData.densityRatio;

                maxAirFlow = maxAirFlow + maxAirDrawingStep;
                i++;
            }
                      
            // The last slot gets the exact end of the range rather than the accumulated sum, so
            // the curve always ends at airFlowPerSecondMax, whatever rounding the repeated
            // additions left.
            double maxPressure2 = Polynomial.Evaluate(formula.fanData.airFlowPerSecondMax, formula.fanData.staticPressureMaxRpmFactors);
            drawPointsX[i] = formula.fanData.airFlowPerSecondMax * workingArea;
            drawPointsY[i] = maxPressure2 * calculatedFanData.densityRatio;

            // Base-speed curves are built without fitting (order -1), so the returned value is
            // null and not used.
            this.DrawStaticPressureCurves(formula, rpmItems, curves, drawPointsX, drawPointsY, CurveType.StaticPressureLine, -1, false);

            // The working speed is passed as a one-element list, so First takes the single
            // polynomial fitted to its points; this needs staticPressureRpmOrder above zero, since
            // otherwise the call returns null and First throws.
            polynome = System.Linq.Enumerable.First(this.DrawStaticPressureCurves(
                formula,
                new double[] { calculatedFanData.rpmWorking },
                curves,
                drawPointsX,
                drawPointsY,
                CurveType.StaticPressureLineWorking,
                formula.fanData.staticPressureRpmOrder,calculatedFanData.belowWorkingArea
            ));
            workingAirFlow = calculatedFanData.airFlow;
            // The polynomial was fitted on per-second airflow, while the data's airFlow is on the
            // 3600-times scale of the curve points.
            workingPressure = Polynomial.Evaluate(calculatedFanData.airFlow / 3600, polynome);       // Prestupny bod v m3/s


            if (graphDataModificationProc != null)
            {
                var workingPoint = new PointF((float)workingAirFlow, (float)workingPressure);
                imagePrint = graphDataModificationProc(curves, workingPoint, calculatedFanData,formula, graphControl, calculatedFanData.densityRatio);
            }             
            else
            {
                curves = this.ConvertUnits(curves, graphControl);


                this.PrecalculateDrawingArea(curves, graphControl, g, workingArea);
                this.PrepareDrawingArea(g, graphControl, calculatedFanData.productCode);

                this.DrawCurves(g, curves, graphControl);
                this.DrawWorkingPoint(g, workingAirFlow, workingPressure, graphControl, CurveType.StaticPressureLineWorkingPointLines, CurveType.StaticPressureLineWorkingPoint, Value.AirFlow, Value.Pressure);
                // Drawn last so the box lies over the curves; it appears only when the data
                // carries an overloaded solution.
                this.DrawRequestedPointTolerances(g, calculatedFanData.overloadSolution, graphControl, CurveType.WorkingPointTolerances);

            }  

            return imagePrint;            
        }

        /// <summary>
        /// Adds one pressure curve per speed to graphCurves and optionally fits a polynomial to
        /// each. The temporary arrays are shared by all speeds and hold per-second values; the fit
        /// runs on them before the points are multiplied by 3600 for drawing, so callers evaluate
        /// it with per-second airflow. Returns one polynomial per speed, in rpmList order, when
        /// factorsOrder is above zero, otherwise null.
        /// </summary>
        protected List<double[]> DrawStaticPressureCurves(FanFormula fanFormula, double[] rpmList, List<Curve> graphCurves, double[] px, double[] py, CurveType curveType, int factorsOrder, bool belowWorkingArea = false)
        {
            double[] tmpPointArrayX = new double[px.Length];
            double[] tmpPointArrayY = new double[py.Length];
            double maxAirFlow;
            var polynomeList = new List<double[]>();
            foreach (var rpm in rpmList)
            {
                maxAirFlow = fanFormula.MaxAirflow(rpm);
                Curve curve = new Curve() { type = curveType, xValue = Value.AirFlow, yValue = Value.Pressure, points = new List<PointF>(), rpm = rpm };
                // At exactly maximum rpm the base points are used as they are. They are copied,
                // so that later speeds scaled into the temporary arrays leave px/py intact.
                if (rpm == fanFormula.fanData.rpmMax)
                {
                    tmpPointArrayX = (double[])px.Clone();
                    tmpPointArrayY = (double[])py.Clone();
                }
                else if(belowWorkingArea){
                    FanFormula.ScaleStaticRpmPoints(tmpPointArrayX, tmpPointArrayY, fanFormula.fanData.xTechnicalMin, fanFormula.fanData.yTechnicalMin, rpm, fanFormula.fanData.rpmMin, fanFormula.fanData.staticPresureExponentMinRpm, fanFormula.fanData.airFlowMaxBelowWorkingArea);
                }   
                else
                {
                    FanFormula.ScaleStaticRpmPoints(tmpPointArrayX, tmpPointArrayY, px, py, rpm, fanFormula.fanData.rpmMax, fanFormula.fanData.staticPressureRpmScalingFactors, maxAirFlow);
                }
                 
                if (factorsOrder > 0)
                {
                    polynomeList.Add(Fit.Polynomial(tmpPointArrayX, tmpPointArrayY, factorsOrder, FanFormula.regressionMethod));
                }

                // Every scaled point is copied, including those at or below zero pressure;
                // DrawCurves drops them later by comparing with yMin.
                for (int i = 0; i < px.Length; i++)
                {
                    PointF p = new PointF((float)tmpPointArrayX[i] * 3600, (float)tmpPointArrayY[i]);
                    curve.points.Add(p);
                }
                graphCurves.Add(curve);
            }

            return (factorsOrder > 0) ? polynomeList : null;
        }

        /// <summary>
        /// Draws a rectangle around the requested airflow and pressure whose half-width and
        /// half-height are (overloadFactor − 1) of each value. Example: 10000 and 400 with a factor
        /// of 1.1 give ±1000 and ±40, so the box spans 9000–11000 by 360–440. Nothing is drawn
        /// without an overloaded solution or when the tolerance box or the working point is hidden.
        /// </summary>
        protected virtual void DrawRequestedPointTolerances(Graphics g, OverloadDataSolution overloadSolution, GraphControl gc, CurveType lineType)
        {
            List<PointF> curvePoints = new List<PointF>();

            if (overloadSolution == null || !overloadSolution.ovarloaded || !gc.showTolerancesBox || !gc.showWorkingPoint){
                return;
            }            

            // Requested airflow is per second and is brought to the 3600-times scale of the
            // curves, then converted by the same rules as the curve points when the chart is
            // imperial.
            double reqAirflow = (float) overloadSolution.requestedAirFlowPerSecond * 3600d;
            double reqPressure = (float)overloadSolution.requestedStaticPressure;
            if (gc.calculationUnits == CalculationUnits.Imperial){
                reqAirflow = ConvertToImperialUnit((float)reqAirflow, Value.AirFlow);                    
                reqPressure = ConvertToImperialUnit((float)reqPressure, Value.Pressure);
            }               

            Pen pen = this.CreatePen(lineType, gc);
            double airFlowTolRange = reqAirflow * (overloadSolution.overloadFactor -1);
            double pressureTolRange = reqPressure * (overloadSolution.overloadFactor - 1);

            // Five points, the last repeating the first, let DrawLines close the rectangle.
            curvePoints.Add(this.MapPoint(reqAirflow - airFlowTolRange, reqPressure - pressureTolRange, gc));                
            curvePoints.Add(this.MapPoint(reqAirflow + airFlowTolRange, reqPressure - pressureTolRange, gc));                                    
            curvePoints.Add(this.MapPoint(reqAirflow + airFlowTolRange, reqPressure + pressureTolRange, gc));
            curvePoints.Add(this.MapPoint(reqAirflow - airFlowTolRange, reqPressure + pressureTolRange, gc));
            curvePoints.Add(this.MapPoint(reqAirflow - airFlowTolRange, reqPressure - pressureTolRange, gc));
            g.DrawLines(pen, curvePoints.ToArray()); 
        }       
        
        /// <summary>
        /// Draws two guide lines, from the y axis across to the point and from the point down to
        /// the x axis, then a circle at the point. The coordinates pass through the same imperial
        /// conversion as curve points.
        /// </summary>
        protected virtual void DrawWorkingPoint(Graphics g, double x, double y, GraphControl gc, CurveType workingPointLinesType, CurveType workingPointType, Value xVal, Value yVal)
        {
            if (!gc.showWorkingPoint)
                return;
            List<PointF> curvePoints = new List<PointF>();

            if (gc.calculationUnits == CalculationUnits.Imperial)
            {
                x = ConvertToImperialUnit((float)x, xVal);                    
                y = ConvertToImperialUnit((float)y, yVal);
            }

            curvePoints.Add(this.MapPoint(0, y, gc));
            PointF inter;
            curvePoints.Add(inter = this.MapPoint(x, y, gc));
            curvePoints.Add(this.MapPoint(x, 0, gc));
            
            var pen = this.CreatePen(workingPointLinesType, gc);

            // A failure while drawing the guide lines is ignored, so the circle is still drawn.
            try
            {
                g.DrawLines(pen, curvePoints.ToArray());     
            } 
            catch(Exception){} 


            pen = this.CreatePen(workingPointType, gc);
            // The circle's diameter equals the pen width and it is centred on the point; a width
            // of 8 gives an 8 px circle starting 4 px left of and above the point, truncated to
            // whole pixels.
            float r = pen.Width / 2f;
            g.DrawEllipse(pen, (int) (inter.X - r), (int) (inter.Y - r), (int) (2f * r), (int) (2f * r));        
        }     
        /// <summary>
        /// Builds a pen for a curve type from the GraphControl's width, colour and brush-type
        /// tables, falling back to black, width 1 and solid for any type missing from a table; of
        /// the brush types, only Dash changes the pen.
        /// </summary>
        private Pen CreatePen(CurveType type, GraphControl gc)
        {
            Color color = Color.Black;
            float width = 1f;                                                            
    
            if (gc.curveWidth.ContainsKey(type))
            {
                width = gc.curveWidth[type];
            }

            if (gc.curveColor.ContainsKey(type))
            {
                color = gc.curveColor[type];
            }


            var brushType = CurveBrushType.Solid;
            Brush brush = new SolidBrush(color);
            Pen pen = new Pen(brush, width);


            if (gc.curveBrushType.ContainsKey(type))
            {
                brushType = gc.curveBrushType[type];
            }


            switch(brushType)
            {
                case CurveBrushType.Dash:
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;        
                    break;
                case CurveBrushType.Solid:
                    //this is already default
                    break;
            }

            return pen;
        }

        /// <summary>
        /// Draws each curve as a polyline of mapped points, leaving out points not above yMin,
        /// which PrecalculateDrawingArea sets to 0. A curve with fewer than two points left is
        /// skipped, and any exception ends the loop, so the curves after it are not drawn.
        /// </summary>
        protected virtual void DrawCurves(Graphics g, List<Curve> curves, GraphControl gc)
        {
            
            try{ 
            foreach (var curve in curves)
            {
                List<PointF> curvePoints = new List<PointF>();


                var pen = this.CreatePen(curve.type, gc);


                foreach (var p in curve.points)
                {
                    if (p.Y > gc.yMin)
                    {
                        PointF ip = this.MapPoint(p.X, p.Y, gc);
                        curvePoints.Add(ip);
                    }
                }

                if(curvePoints.Count > 1){
                    g.DrawLines(pen, curvePoints.ToArray());               
                }
            }
            }catch(Exception){}
        }

        /// <summary>
        /// Paints the background, alternating horizontal bands, grid lines with value labels, the
        /// axis names, the axes with arrowheads and the title, all placed through MapPoint and the
        /// margins and legend spaces PrecalculateDrawingArea stored. fanType is drawn as a second
        /// title line only when it is not null and showFanModel is set.
        /// </summary>
        protected virtual void PrepareDrawingArea(Graphics g, GraphControl gc, string fanType)
        {
            string text;
            SizeF size;
            PointF p1 = new PointF();
            PointF p2;
            PointF p3;
            Pen dottedPen;
            int ctr = 0;


            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.Clear(gc.backgroundColor);



            Color color;
            Brush brush;
            Rectangle rect;
            

            Font font = new Font(gc.fontFace, (float)(gc.baseFontSize / gc.axisFontScalingFactor));
            SolidBrush textBrush = new SolidBrush(Color.Black);
            StringFormat formatCenter = new StringFormat();
            formatCenter.FormatFlags = StringFormatFlags.NoClip;
            dottedPen = new Pen(gc.gridColor, gc.gridWidth);

            // One pass per y grid line from yMin to yMax; ctr alternates the two band colours.
            for (double yVal = gc.yMin; yVal <= gc.yMax; yVal += gc.yGridStep)
            {
                if (ctr % 2 == 0)
                {
                    color = gc.backgroundColor1;
                }
                else
                {
                    color = gc.backgroundColor2;
                }

                p1 = this.MapPoint(gc.xMin, yVal, gc);
                p2 = this.MapPoint(gc.xMax, yVal, gc);

                // The band is filled from p1 downward on screen by one grid step, i.e. between
                // yVal − yGridStep and yVal, since screen y grows downward; p3 only supplies the
                // width and the height of one step. At yMin there is nothing below, so no band is
                // filled.
                if (yVal != gc.yMin)
                {
                p3 = this.MapPoint(gc.xMax, yVal+gc.yGridStep, gc);

                brush = new SolidBrush(color);
                rect = new Rectangle((int)p1.X, (int)p1.Y, (int)(p3.X - p1.X), (int)(p1.Y - p3.Y));
                                
                g.FillRectangle(brush, rect);
                }
                

                g.DrawLine(dottedPen, p1, p2);

                // Each label is right-aligned to the left end of its grid line and vertically
                // centred on it.
                text = String.Format("{0}", yVal);
                size = g.MeasureString(text, font);
                g.DrawString(text, font, textBrush, p1.X - size.Width, p1.Y - (size.Height / 2f), formatCenter);
                ctr++;
            }

            // Draw Y axis header
            text = gc.yAxisLabel[gc.graphType];
            

            // Rotating by 180 degrees flips both axes, so the negative coordinates below land near
            // the top-left of the plot and the vertical text reads upward; the second rotation
            // restores the transform for everything drawn after. p1 still holds the top grid
            // line's start and only serves as the measuring origin.
            g.RotateTransform(180);

            size = g.MeasureString(text, font, p1, formatVertical);
            g.DrawString(text, font, textBrush, -gc.xMargin - size.Width, -gc.yMargin - size.Height - gc.yHeaderSpace, formatVertical);
            g.RotateTransform(-180);

            for (double xVal = gc.xMin; xVal <= gc.xMax; xVal += gc.xGridStep)
            {
                p1 = this.MapPoint(xVal, gc.yMin, gc);
                p2 = this.MapPoint(xVal, gc.yMax, gc);

                g.DrawLine(dottedPen, p1, p2);

                text = String.Format("{0}", xVal);

                size = g.MeasureString(text, font);

                float posX = p1.X - (size.Width / 2f);

                // Labels that would run past the right edge are pulled back. Example: a 1000 px
                // image, posX 980 and a 40 px label reach 1020, so posX becomes 960.
                if (posX + size.Width > gc.drawingSizeX)
                {
                    posX = posX - (posX + size.Width - gc.drawingSizeX);
                }

                //kvoli horizontalnej osi
                if (xVal != 0)
                {
                    // The y axis already labels 0 at the origin, since yMin is 0, so an x label
                    // there would overlap it.
                    g.DrawString(text, font, textBrush, posX, p1.Y, formatCenter);
                }
            }
            text = gc.xAxisLabel[gc.graphType];
            size = g.MeasureString(text, font);
            // The axis name is right-aligned to the right margin, one text height below the bottom
            // end of the last x grid line.
            g.DrawString(text, font, textBrush, gc.drawingSizeX - gc.xMargin - size.Width, p1.Y + size.Height, formatCenter);

            Pen axisPen = new Pen(gc.axisColor, gc.axisWidth);
            List<PointF> points = new List<PointF>();

            // One polyline from the top of the y axis down to the origin and across to the right
            // end of the x axis.
            points.Add(new PointF(gc.xMargin + gc.yLegendSpace, gc.yMargin + gc.yHeaderSpace));
            points.Add(new PointF(gc.xMargin + gc.yLegendSpace, gc.drawingSizeY - gc.yMargin - gc.xLegendSpace));
            points.Add(new PointF(gc.drawingSizeX - gc.xMargin, gc.drawingSizeY - gc.yMargin - gc.xLegendSpace));

            g.DrawLines(axisPen, points.ToArray());

            points.Clear();
            // Arrowhead at the top of the y axis, reaching axisArrowSize to each side.
            points.Add(new PointF(gc.xMargin - gc.axisArrowSize + gc.yLegendSpace, gc.yMargin + gc.axisArrowSize + gc.yHeaderSpace));
            points.Add(new PointF(gc.xMargin + gc.yLegendSpace, gc.yMargin + gc.yHeaderSpace));
            points.Add(new PointF(gc.xMargin + gc.axisArrowSize + gc.yLegendSpace, gc.yMargin + gc.axisArrowSize + gc.yHeaderSpace));

            g.DrawLines(axisPen, points.ToArray());

            points.Clear();
            // Arrowhead at the right end of the x axis.
            points.Add(new PointF(gc.drawingSizeX - gc.xMargin - gc.axisArrowSize, gc.drawingSizeY - gc.yMargin - gc.axisArrowSize - gc.xLegendSpace));
            points.Add(new PointF(gc.drawingSizeX - gc.xMargin, gc.drawingSizeY - gc.yMargin - gc.xLegendSpace));
            points.Add(new PointF(gc.drawingSizeX - gc.xMargin - gc.axisArrowSize, gc.drawingSizeY - gc.yMargin + gc.axisArrowSize - gc.xLegendSpace));

            g.DrawLines(axisPen, points.ToArray());

            font = new Font(gc.fontFace, (float)gc.baseFontSize);
            text = gc.graphName[gc.graphType] ?? "";
            
            size = g.MeasureString(text, font);

            // The title is centred on the space right of the y legend. Example: 1000 px wide,
            // legend 60, title 200 gives (1000 + 60 − 200) / 2 = 430.
            g.DrawString(text, font, textBrush, (gc.drawingSizeX + gc.yLegendSpace - size.Width) / 2f, 0);     

            if(fanType != null && gc.showFanModel){
                float actual = size.Height;
                text = fanType ?? "";
                size = g.MeasureString(text, font);
                g.DrawString(text, font, textBrush, (gc.drawingSizeX + gc.yLegendSpace - size.Width) / 2f, actual);
            }
        }

        /// <summary>
        /// x grows rightward from the left margin plus the y legend, y grows upward from the bottom
        /// margin and the x legend. Example: xMargin 20, legend 60, xM 0.5 and x 100 give 130;
        /// height 600, yMargin 20, xLegendSpace 30, yM 2 and y 50 give 600 − 20 − 100 − 30 = 450.
        /// </summary>
        protected virtual PointF MapPoint(double x, double y, GraphControl gc)
        {
            double mapX = gc.xMargin + (gc.xM * x) + gc.yLegendSpace;
            double mapY = gc.drawingSizeY - gc.yMargin - (gc.yM * y) - gc.xLegendSpace;
            return new PointF((float)mapX, (float)mapY);
        }

        /// <summary>
        /// Returns minValue, minValue + step, … while below maxValue, then maxValue itself, so the
        /// last gap can be shorter. Example: 500 to 1400 with step 400 gives 500, 900, 1300, 1400.
        /// If minValue is not below maxValue only maxValue is returned.
        /// </summary>
        protected virtual double[] GenerateParameterSerie(double minValue, double maxValue, double step)
        {
            List<double> list = new List<double>();
            while(minValue < maxValue)
            {
                list.Add(minValue);
                minValue += step;
            }
            list.Add(maxValue);
            return list.ToArray();
        }

        /// <summary>
        /// Stores the axis ranges, grid steps, legend and header sizes and the pixel scale factors
        /// in the GraphControl for the curves about to be drawn. numberOfFans matters only with
        /// staticGraphData, whose per-fan values it multiplies: x always, y only on the input power
        /// chart.
        /// </summary>
        protected virtual void PrecalculateDrawingArea(List<Curve> graphCurves, GraphControl graphControl, Graphics g, double numberOfFans)
        {
            double minY = double.MaxValue;
            double maxY = double.MinValue;
            double maxX = double.MinValue;
            double minX = double.MaxValue;
            double stepY;
            double stepX;

            // Extremes over every point of every curve, the working curve included.
            foreach (var curve in graphCurves)
            {
                foreach (var p in curve.points)
                {
                    minX = Math.Min(minX, p.X);
                    maxX = Math.Max(maxX, p.X);

                    maxY = Math.Max(maxY, p.Y);
                    minY = Math.Min(minY, p.Y);
                }
            }

            if (graphControl.staticGraphData != null)
            {
                stepX = graphControl.staticGraphData.xStep * numberOfFans;
                stepY = graphControl.staticGraphData.yStep * ((graphControl.graphType == GraphType.InputPower) ? numberOfFans : 1);
                maxX = graphControl.staticGraphData.xMax * numberOfFans;
                maxY = graphControl.staticGraphData.yMax * ((graphControl.graphType == GraphType.InputPower) ? numberOfFans : 1);

            }
            else
            {
                // The curve points already hold the totals of all fans, so no fan count applies.
                stepX = this.FindStep(0, maxX, graphControl);
                stepY = this.FindStep(0, maxY, graphControl);
                // Maxima are rounded up to a whole number of steps; maxX 730 with a step of 200
                // becomes 800.
                maxX = this.FindnewMaxValue(0, maxX, stepX);
                maxY = this.FindnewMaxValue(0, maxY, stepY);
            }



            graphControl.xMax = maxX;
            graphControl.yMax = maxY;
            graphControl.xMin = 0;
            graphControl.yMin = 0;

            graphControl.xGridStep = stepX;
            graphControl.yGridStep = stepY;

            formatVertical = new StringFormat();
            formatVertical.FormatFlags = StringFormatFlags.DirectionVertical;
            Font fnt = new Font(graphControl.fontFace, (float)(graphControl.baseFontSize / graphControl.axisFontScalingFactor));
            
            // The y legend is wide enough for the vertical axis name plus the label of maxY, the
            // label the code measures for the values.
            SizeF measureVerticalText = g.MeasureString(graphControl.yAxisLabel[graphControl.graphType], fnt, new PointF(0, 0), formatVertical);
            SizeF measureValue = g.MeasureString(String.Format("{0}", maxY), fnt);
            graphControl.yLegendSpace = measureVerticalText.Width + measureValue.Width;

            SizeF measureHorizontalText = g.MeasureString(graphControl.xAxisLabel[graphControl.graphType], fnt);
            SizeF measureHorizontalValue = g.MeasureString(String.Format("{0}", maxX), fnt);
            graphControl.xLegendSpace = measureVerticalText.Width + measureValue.Height;


            //hlavicka
            graphControl.yHeaderSpace = 0;
            // The header is the title line, plus a second line measured from
            // staticGraphData.fanModel when showFanModel is set.
            Font fnt2 = new Font(graphControl.fontFace, (float)graphControl.baseFontSize);
            SizeF measureHeader = g.MeasureString(graphControl.graphName[graphControl.graphType], fnt2);
            graphControl.yHeaderSpace += measureHeader.Height;

            if(graphControl.showFanModel){
                measureHeader = g.MeasureString(graphControl.staticGraphData.fanModel, fnt2);
                graphControl.yHeaderSpace += measureHeader.Height;
            }

            // The plot area is the image minus both margins, the y legend on the left, and
            // vertically the x legend and the header; the legend sizes are truncated to whole
            // pixels.
            int dX = graphControl.drawingSizeX;
            int dY = graphControl.drawingSizeY;
            dX = dX - ((2 * graphControl.xMargin) + ((int)graphControl.yLegendSpace));
            dY = dY - ((2 * graphControl.yMargin) + ((int)(graphControl.xLegendSpace + graphControl.yHeaderSpace)));

            graphControl.dwawingAreaX = dX;
            graphControl.dwawingAreaY = dY;

            // Pixels per data unit on each axis. Example: 1000 px wide, xMargin 20 and a legend of
            // 60 leave 900 px; with maxX 800 that is 1.125 px per unit.
            graphControl.xM = dX / maxX;
            graphControl.yM = dY / maxY;
        }

        /// <summary>
        /// Steps min up until it reaches or passes max and returns that grid value; when max is not
        /// above min, min comes back unchanged.
        /// </summary>
        private double FindnewMaxValue(double min, double max, double step)
        {
            while(min < max)
            {
                min += step;
            }
            return min;
        }

        /// <summary>
        /// A null result tells the callers to generate a speed series themselves.
        /// </summary>
        protected virtual double[] FindFixedRpms(GraphControl graphControl)
        {
            if (graphControl.staticGraphData == null)
            {
                return null;
            }
            else
            {
                return graphControl.staticGraphData.graphRpm;
            }
        }

        /// <summary>
        /// Returns the first entry of scalingSteps, in list order, that splits the range into more
        /// than linesMin parts; e.g. a range of 900 with steps 500, 200, 100 and linesMin 3 gives
        /// 1.8, then 4.5, so 200. With no match it returns maxRpm. It also serves the axes, where
        /// maxRpm is the axis maximum.
        /// </summary>
        protected virtual double FindStep(double minRpm, double maxRpm, GraphControl graphControl)
        {
            double rpmRange = maxRpm - minRpm;
            double steps;

            foreach (var step in graphControl.scalingSteps)
            {
                steps = rpmRange / step;
                if (steps > graphControl.linesMin)
                {
                    return step;
                }
            }

            return maxRpm;
        }

        /// <summary>
        /// For metric the same list comes back; otherwise new curves are built whose points are
        /// converted on x and y by the curve's xValue and yValue, leaving the input curves as they
        /// were.
        /// </summary>
        private List<Curve> ConvertUnits(List<Curve> graphCurves, GraphControl graphControl)
        {
            if(graphControl.calculationUnits == CalculationUnits.Metric)
            {
                return graphCurves;
            }

            List<Curve> newGraphCurves = new List<Curve>();

            foreach(var curve in graphCurves)
            {
                Curve newCurve = new Curve() { points = new List<PointF>(),  rpm = curve.rpm, type = curve.type, xValue = curve.xValue, yValue = curve.yValue};
                foreach (var point in curve.points)
                {
                    PointF newPoint = new PointF(point.X, point.Y);
                    newPoint.Y = (float) ConvertToImperialUnit(newPoint.Y, newCurve.yValue);
                    newPoint.X = (float) ConvertToImperialUnit(newPoint.X, newCurve.xValue);
                    newCurve.points.Add(newPoint);
                }
                newGraphCurves.Add(newCurve);
            }
            return newGraphCurves;            
        }
        /// <summary>
        /// Efficiency and any value type without a case pass through unchanged.
        /// </summary>
        private double ConvertToImperialUnit(float x, Value val)
        {
            switch (val)
            {
                case Value.AirFlow:                    
                    return ImperialUnitsConverter.M3hToScfm(x);
                case Value.Power:
                    return ImperialUnitsConverter.WattToHorsePower(x);
                case Value.Pressure:
                    return ImperialUnitsConverter.PaToInH20(x);
                case Value.Efficiency:
                    return x;
            }
            return x;
        }





        /// <summary>
        /// Draws through the shared instance, with the same defaults as GetDrawingCustom.
        /// </summary>
        public static Bitmap GetDrawingStatic(CalculatedFanData calculatedFanData, bool showWorkingPoint = true, int dpi = 975, GraphType graphType = GraphType.StaticPressure)
        {
            return instance.GetDrawingCustom(calculatedFanData, showWorkingPoint, dpi, graphType);
        }

        /// <summary>
        /// The GraphControl is built from the original data's units and fan code; imperial data is
        /// converted before dispatch. Graph types other than static pressure, input power and
        /// static efficiency return null.
        /// </summary>
        public Bitmap GetDrawingCustom(CalculatedFanData calculatedFanData,  bool showWorkingPoint = true, int dpi = 975, GraphType graphType = GraphType.StaticPressure)
        {
            var graphControl = graphControlFactory.GenerateGraphControl(calculatedFanData.calculationUnits, graphType, dpi, showWorkingPoint, calculatedFanData.fanCode);            

            CalculatedFanData convertedCalculatedFanData;

            switch (calculatedFanData.calculationUnits)
            {                
                case CalculationUnits.Imperial:
                    convertedCalculatedFanData = ImperialUnitsConverter.ConvertCalculatedFanData(calculatedFanData);
                    break;
                default:
                    convertedCalculatedFanData = calculatedFanData;
                    break;
            }            

            switch (graphType)
            {
                case GraphType.StaticPressure:
                    return this.GetStaticPressureDrawing(convertedCalculatedFanData, graphControl);
                case GraphType.InputPower:
                    return this.GetPowerDrawing(convertedCalculatedFanData, graphControl);

                case GraphType.StaticEfficiency:
                    return this.GetStaticEfficiencyDrawing(convertedCalculatedFanData, graphControl);
            }

            return null;
        }
    }
}
