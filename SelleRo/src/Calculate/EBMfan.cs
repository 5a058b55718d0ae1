/*
 * Selects and rates fans for one operating point of flow and static pressure through library calls
 * wrapped by FanCalculationsInit. A constructor waits for the shared initialization task, stores
 * the point and copies the static name and id caches, optionally dropping a fixed list of models.
 * CalculateByImpellerDiam walks the copied names and, for each fan whose diameter is in range,
 * sets FanId and calls EbmFanCalculate. EbmFanCalculate makes three library calls, parses their
 * semicolon-separated answers and builds an EBMFanResponse. GetMinMaxCurves uses the current FanId
 * to build the maximum curve from a polynomial and the minimum curve from a fan-curve call.
 */
using SelleRo.DB;
using SelleRo.Models;
using OxyPlot;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace SelleRo.Calculate
{
    public sealed class EBMfan : BaseFan
    {
        // Кэш для имен и id вентиляторов.
        public static List<string> ebmFanIds = new List<string>();
        /// <summary>
        /// Each instance copies both lists and removes entries from the copies by the same index,
        /// so adding to only one of them breaks the id lookup.
        /// </summary>
        public static List<string> ebmFanNames = new List<string>();
        // Имена и id вентиляторов для этого расчёта.
        private List<string> fanIds = new List<string>();
        private List<string> fanNames = new List<string>();
        /// <summary>
        /// Ответы запросов к API по вентиляторам модели EBM.
        /// </summary>
        public List<EBMFanResponse> Responses { get; private set; }
        /// <summary>
        /// Первый ответ либо пустой ответ, если ответов нет.
        /// </summary>
        public EBMFanResponse Response
        {
            // Responses is null until Calculate or CalculateByImpellerDiam has run, so reading
            // this earlier throws. An empty list yields a placeholder response built with code -1.
            get
            {
                if (Responses.Any())
                    return Responses[0];
                return new EBMFanResponse(-1);
            }
        }
   
        /// <summary>
        /// Запрос произведения расчётов.
        /// </summary>
        /// <param name="q">Подача вентилятора, м3/ч.</param>
        /// <param name="p">Статическое давление вентилятора, Па.</param>
        /// <param name="fanid">ID модели вентилятора.</param>
        /// <param name="corrCoef">Множитель, перемножаемый на статическое давление.</param>
        /// <param name="air_density">Плотность воздуха.</param>
        /// <param name="fansCount">Количество вентиляторов.</param>
        /// <param name="limitedOffer">Используется ли ограниченный набор вентиляторов.</param>
        public EBMfan(int q, int p, string fanid, double corrCoef = 0, double air_density = 1.2,
            int fansCount = 1, bool limitedOffer = false)
        {
            // Blocks until the shared initialization task finishes. If it faulted, the constructor
            // returns early, leaving the operating point unset and fanNames and fanIds as their
            // empty initial lists, so CalculateByImpellerDiam then produces no responses.
            if (!FanCalculationsInit.EbmInitializeTask.IsCompleted)
                FanCalculationsInit.EbmInitializeTask.Wait();
            if (FanCalculationsInit.EbmInitializeTask.IsFaulted)
                return;

            AirFlowrate = q;
            StaticPressure = p;
            FanId = fanid;
            CorrCoef = corrCoef;
            AirDensity = air_density;
            // Negative counts become 1, but 0 is kept: CalculateByImpellerDiam reads 0 as a
            // request to rate every fan with 1 to 4 fans in series.
            if (fansCount < 0)
                fansCount = 1;
            FansInSeriesCount = fansCount;
            // New lists are built from the caches, so the per-instance filtering below never
            // alters the static lists shared by all instances.
            fanNames = new List<string>(ebmFanNames);
            fanIds = new List<string>(ebmFanIds);

            // Фильтрация ограниченного ассортимента вентиляторов.
            if (limitedOffer)
            {
                List<String> models = new List<string>();
                models.Add("K3G630AR0201");
                models.Add("K3G630AS0501");
                models.Add("K3G710AR0301");
                models.Add("K3G710AS0601");
                models.Add("K3G800AR0801");
                models.Add("K3G800AS0701");
                models.Add("K3GA00PV0301");
                models.Add("K3G800PC0203");
                models.Add("R3G800PC0203");
                models.Add("K3G630PC0801");
                models.Add("K3G630PV0401");
                models.Add("K3G630PW0401");
                models.Add("K3G710PV0501");
                models.Add("K3G710PW0601");
                models.Add("K3G800PV1301");
                models.Add("K3G800PW0701");
                models.Add("R3G310PT08J1");
                models.Add("R3G355PW0701");
                models.Add("R3G400PA2702");
                models.Add("R3G400PA2703");

                // Models in this list are removed from this instance's copy of the cache only.
                int index = 0;
                foreach (var m in models)
                {
                    // IndexOf finds only the first match, so a name cached twice would keep its
                    // second entry, and names absent from the cache give -1 and are skipped.
                    // Removing at the same index from both copies keeps names and ids aligned.
                    index = fanNames.IndexOf(m);
                    if (index > -1)
                    {
                        fanNames.RemoveAt(index);
                        fanIds.RemoveAt(index);
                    }
                }
            }
        }

        /// <summary>
        /// Selection constructor with no fixed fan: fansCount defaults to 0, so each fan is swept
        /// over 1 to 4 in series, and the limited offer is on by default. ImpellerMaterial is set
        /// even when the chained constructor returned early.
        /// </summary>
        public EBMfan(int q, int p, ImpellerMaterial impellerMaterial = ImpellerMaterial.Any, double corrCoef = 0, 
            double air_density = 1.2, int fansCount = 0, bool limitedOffer = true) : this(q, p, "", corrCoef, air_density, fansCount, limitedOffer)
        {
            ImpellerMaterial = impellerMaterial;
        }
        /// <summary>
        /// Запросы для расчётов по диаметру рабочего колеса.
        /// </summary>
        /// <param name="dmin">Минимально допустимый диаметр рабочего колеса.</param>
        /// <param name="dmax">Максимально допустимый диаметр рабочего колеса.</param>
        public void CalculateByImpellerDiam(int dmin, int dmax)
        {
            // A fresh list replaces earlier results on every call. These fans are always rated as
            // metal, so a composite request yields an empty list.
            Responses = new List<EBMFanResponse>();
            if (ImpellerMaterial == ImpellerMaterial.Composite)
                return;
            int d = 0;
            int i = -1;
            foreach (string fan in fanNames)
            {
                i++;
                // Example: with dmin 400 and dmax 500, a fan whose name yields 450 is rated, and
                // one yielding 315 or 0 (size text that does not parse) is skipped.
                d = GetImpellerDiameter(fan);
                if (d >= dmin && d <= dmax)
                {
                    // Relies on fanIds being aligned with fanNames by index.
                    FanId = fanIds[i];

                    // FanId is overwritten for each matching fan and keeps the last one after the
                    // loop. With a count of 0, each fan gives up to four responses, for 1, 2, 3
                    // and 4 fans in series. The count is then put back to 0 so the next fan
                    // repeats the sweep.
                    if (FansInSeriesCount == 0)
                    {
                        int temp = FansInSeriesCount;
                        for (int k = 1; k <= 4; k++)
                        {
                            FansInSeriesCount = k;
                            Responses.Add(EbmFanCalculate());
                        }
                        FansInSeriesCount = temp;
                    }
                    else
                        Responses.Add(EbmFanCalculate());

                }
            }
            // EbmFanCalculate returns null for a fan it cannot rate. Removing those leaves only
            // usable responses, possibly none.
            Responses.RemoveAll(item => item == null);
        }
        /// <summary>
        /// Запросы для расчётов.
        /// </summary>
        public void Calculate()
        {
            // Rates only the fan in FanId with the stored count. A count of 0 here sends the whole
            // flow, because the flow is split only when the count exceeds 1.
            Responses = new List<EBMFanResponse>();
            Responses.Add(EbmFanCalculate());
            Responses.RemoveAll(item => item == null);
        }
        /// <summary>
        /// Осуществление расчётов по EBM-вентиляторам.
        /// </summary>        
        [HandleProcessCorruptedStateExceptions]
        private EBMFanResponse EbmFanCalculate()
        {
            // The wait is repeated because this runs for every fan, and a faulted task gives null,
            // which callers drop. The method's HandleProcessCorruptedStateExceptions attribute
            // lets the AccessViolationException handlers below catch that exception on the .NET
            // Framework.
            if (!FanCalculationsInit.EbmInitializeTask.IsCompleted)
                FanCalculationsInit.EbmInitializeTask.Wait();
            if (FanCalculationsInit.EbmInitializeTask.IsFaulted)
                return null;

            // If the library returns a nonzero code, the fan is skipped.
            string[] data = Array.Empty<string>();
            try
            {
                // The first item is the library's status code. Only 0 lets the semicolon-separated
                // text be parsed; any other code drops the fan.
                var answer = FanCalculationsInit.GetEbmTechnicalData(FanId);
                if (answer.Item1 == 0)
                    data = answer.Item2.Split(';');
                else
                    return null;
            }
            catch (AccessViolationException)
            {
                // The fan is skipped.
                return null;
            }

            double heigth = 0, width = 0, depth = 0;

            // The dimensions fall back to 0 when a field does not parse. The value at index 15
            // uses Double.Parse instead and throws on bad text; only AccessViolationException is
            // caught, so such an exception reaches the caller.
            if (double.TryParse(data[1], out double result))
                heigth = result;
            if (double.TryParse(data[2], out result))
                width = result;
            if (double.TryParse(data[3], out result))
                depth = result;

            string impellerModel = data[4];

            double fantech_10PaRpmMax = Double.Parse(data[15]);


            double N = 0, current = 0;
            try
            {
                // A nonzero status here is not fatal: N and current stay 0 and the fan is still
                // rated.
                var answer = FanCalculationsInit.GetEbmStandardsFanmotor(FanId);
                if (answer.Item1 == 0)
                {
                    N = answer.Item2;
                    current = answer.Item3;
                }            
            }
            catch (AccessViolationException)
            {
                return null;
            }

            int fanCalcResult = 0;
            double airVol = AirFlowrate;
            // The flow is split evenly over fans in series for the library call. Example:
            // AirFlowrate 12000 with 3 fans gives airVol 4000, sent as 4000 / 3600 ≈ 1.111.
            if (FansInSeriesCount > 1)
                airVol = (double)AirFlowrate / FansInSeriesCount;
            // The fields are positional: id, two zeros, density, two empty fields, static
            // pressure, flow divided by 3600, then empty fields. The doubles are concatenated
            // using the current culture's number format.
            string id_params = FanId + ";0;0;" + AirDensity + ";;;" + StaticPressure + ";" + (airVol / 3600) + ";;";
            try
            {
                // The status code is stored in the response rather than checked, so a nonzero code
                // still yields a response whenever the fields parse.
                var answer = FanCalculationsInit.GetEbmCalculationFanAlone(id_params);
                fanCalcResult = answer.Item1;
                data = answer.Item2.Split(';');               
            }
            catch (AccessViolationException)
            {
                return null;
            }

            // Field positions are fixed: 0 to 4, 8, 9, 26, 29, 30 and 36 are single values, and 10
            // to 17 and 18 to 25 fill the two eight-value arrays. Double.Parse throws on a short
            // or non-numeric answer, and that exception is not caught here.
            double eff_system = Double.Parse(data[0]);
            double dv_system  = Double.Parse(data[1]);
            double sfp        = Double.Parse(data[30]);  
            // Example: dv_system 2000 and airVol 4000 give 3.6 × 2000 / 4000 = 1.8. An airVol of 0
            // gives infinity or NaN instead of an exception.
            double Isf        = (3.6 * dv_system) / (airVol);

            double eff_fan    = Double.Parse(data[2]);
            double pow_fan    = Double.Parse(data[3]);
            double elec_cur   = Double.Parse(data[4]);
            double pow_p      = Double.Parse(data[26]);
            double staticEfficiency  = Double.Parse(data[29]);
            double mass       = Double.Parse(data[8]);
            double price      = Double.Parse(data[9]);
            double[] lw5       = new double[8];
            double[] lw6       = new double[8];
            for (int i = 10; i <= 17; i++)
                lw5[i - 10] = Double.Parse(data[i]);

            for (int i = 18; i <= 25; i++)
                lw6[i - 18] = Double.Parse(data[i]);

            double erpeta     = Double.Parse(data[36]);

            // Используется корректирующий коэффициент для статического давления, которую задали в настройках
            if (CorrCoef != 0)
            {
                // CorrCoef works as a percentage of dv_system. Example: CorrCoef 10 turns 2000
                // into 2200.
                dv_system += dv_system * 0.01 * CorrCoef;                       

                // Dividing by 36 folds the m3/h to m3/s conversion (/3600) and the ×100 for a
                // percent into one step. Example: airVol 4000, StaticPressure 500 and dv_system
                // 2200 give 4000 × 500 / 36 / 2200 ≈ 25.3.
                staticEfficiency = (airVol * StaticPressure) / 36 / dv_system;

                Isf = (3.6 * dv_system) / (airVol);
                // Isf and pow_fan are recomputed from the corrected dv_system, and eff_fan is set
                // to 0.
                pow_fan = (airVol * pow_p) / dv_system / 3600 * 100;

                eff_fan = 0;
            }


            // Заполнение регулируемых параметров
            int impeller_int = GetImpellerDiameter(impellerModel);           
            
            // A model missing from the price table gives a base price of 0 before the mounting
            // frame price is added. A missing K-factor likewise leaves kfactor at 0.
            EbmDB.EbmFanPrices.TryGetValue(impellerModel, out double basePrice);
            double fp = MountingFramePrice(impeller_int, impellerModel);
            basePrice += fp;           

            EbmDB.EbmFanK_factors.TryGetValue(impellerModel, out double kfactor);

            // k  - Коэффициент для вентиляторных систем, который не менее 1000 Вт/(м3/с)
            double k = 1000 * Math.Pow(StaticPressure / 450d, 0.925) * Math.Pow(AirFlowrate / 3600d + 0.08, 0.95);


            // k uses the total AirFlowrate, not the per-fan airVol. Example: StaticPressure 450
            // and AirFlowrate 3312 give 1000 × 1^0.925 × (0.92 + 0.08)^0.95 = 1000. The response
            // always carries ImpellerMaterial.Metal.
            EBMFanResponse response = new EBMFanResponse(fanCalcResult, FanId, impellerModel, current, heigth, width, depth, 
                eff_system, dv_system, sfp, Isf, eff_fan, pow_fan, elec_cur, pow_p, erpeta, staticEfficiency, lw5, lw6, mass, price, fantech_10PaRpmMax,
                kfactor, N, basePrice, FansInSeriesCount, k, impeller_int, ImpellerMaterial.Metal);
            
            return response;
        }
           
        /// <summary>
        /// Works on the fan named by FanId. A faulted initialization leaves both curve lists
        /// unchanged.
        /// </summary>
        public override void GetMinMaxCurves()
        {
            if (!FanCalculationsInit.EbmInitializeTask.IsCompleted)
                FanCalculationsInit.EbmInitializeTask.Wait();
            if (FanCalculationsInit.EbmInitializeTask.IsFaulted)
                return;

            // Requests the maximum curve. The density is written as the literal text 1,2, and the
            // first eleven numbers of the answer are used as polynomial coefficients, highest
            // power first.
            string calcParams = FanId + ";" + 10 + ";" + "1,2";

            var answer = FanCalculationsInit.GetEbmMaxGraph(calcParams);

            double[] cs = Array.ConvertAll(answer.Item2.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries), Double.Parse);

            double res = 0;
            double q = 1000;
            // Steps the flow by 1000 from 1000 until the polynomial turns negative. q is
            // incremented after each evaluation, so at exit the negative value was at q − 1000 and
            // q − 2000 is the last non-negative point, or 0. Example: a value first negative at
            // 15000 leaves q at 16000 and a search bracket of 14000 to 16000.
            while (res >= 0)
            {
                res = 0;
                for (int i = 0; i <= 10; i++)
                {
                    res += cs[i] * Math.Pow(q, 10 - i);

                }
                q += 1000;
            }
    
            // The root, floored to a whole number, is the flow at which the maximum curve reaches
            // zero pressure.
            double maxFanQ = Math.Floor(NumMethods.RootFinding(q0 => GetFanPressure(q0, cs), q - 2000, q, 0.001));

            // Samples 15 points: 14 from 0 upward in steps of maxFanQ / 14, then the exact
            // zero-pressure end point. Example: maxFanQ 14000 gives points at 0, 1000, …, 13000
            // and then (14000, 0). The 0.1 margin stops the loop before rounding can add a
            // duplicate end point.
            int n = 15;
            double step = maxFanQ / (n - 1);
            q = 0;
            
            MaxCurvePoints = new List<DataPoint>();

            while ((maxFanQ - q) > 0.1)
            {
                double p = GetFanPressure(q, cs);
             
                var P = new DataPoint(q, p);
                MaxCurvePoints.Add(P);       
                q += step;
            }
            var P0 = new DataPoint(maxFanQ, 0);
            MaxCurvePoints.Add(P0);


            // Works at a tenth of the maximum flow and searches pressures from 5 to 50 for the one
            // at which the library's control value, field 4 of the fan-alone answer, equals 2.2.
            q = maxFanQ / 10;
            double v = NumMethods.RootFinding(p1 => GetEbmControlVoltage(FanId, q, p1) - 2.2, 5, 50, 0.01);


            // The pressure found fills the same slot as the static pressure in EbmFanCalculate,
            // followed by the flow in m3/s. The remaining fields are passed positionally as fixed
            // text.
            calcParams = FanId + ";0;0;" + "1,2" + ";;;" + v + ";" + (q / 3600) + ";;;" + "psf" + ";;;;;;;;;;;" + "F" + ";1000000;";
            GC.GetTotalMemory(false);
            GC.GetTotalMemory(true);

            try
            {
                // The list is created before the request, so any failure in the call or in parsing
                // leaves an empty minimum curve, not the previous one.
                MinCurvePoints = new List<DataPoint>();

                string answer2 = FanCalculationsInit.GetEbmFanCurve(calcParams).Item2;

                // Fields 30 and 31 hold '|'-separated flow and pressure values whose first item is
                // skipped. The pairs are added in reverse, so the curve runs from the last
                // returned point to the first.
                double[] fanQ = answer2.Split(new char[] { ';' })[30].Split(new char[] { '|' }).Skip(1).Select(Double.Parse).ToArray();
                double[] fanP = answer2.Split(new char[] { ';' })[31].Split(new char[] { '|' }).Skip(1).Select(Double.Parse).ToArray();

                for (int j = fanQ.Length - 1; j >= 0; j--)
                {
                    var p = new DataPoint(fanQ[j], fanP[j]);
                    MinCurvePoints.Add(p);
                }
            }
            catch (Exception )
            {}
        }

        /// <summary>
        /// Расчёт напора для полученной производительности по специальной формуле.
        /// </summary>
        /// <param name="q">Производительность вентилятора.</param>
        /// <param name="_fanPerformance">Коэффициенты полинома характеристики вентилятора.</param>
        private static double GetFanPressure(double q, double[] _fanPerformance)
        {
            // Evaluates the degree-10 polynomial with the coefficient at index 0 on q^10 and the
            // one at index 10 as the constant, so the array needs at least eleven entries.
            double result = 0;
            for (int i = 0; i <= 10; i++)
            {
                result += _fanPerformance[i] * Math.Pow(q, 10 - i);                
            }
            return result;
        }
        private double GetEbmControlVoltage(string fanId, double q, double p)
        {
            Marshal.FreeHGlobal(Marshal.StringToHGlobalUni(new string('\0', 4000)));
            // Uses the same positional layout as EbmFanCalculate, with the density fixed at 1.2
            // and formatted with the current culture.
            string id_params = fanId + ";0;0;" + 1.2 + ";;;" + p + ";" + (q / 3600) + ";;";

            GC.GetTotalMemory(false);
            GC.GetTotalMemory(true);
            var answer = FanCalculationsInit.GetEbmCalculationFanAlone(id_params);

            int fanCalcResult = answer.Item1;
            var data = answer.Item2.Split(';');
            
            // Returning 11 makes the root-finding function in GetMinMaxCurves evaluate to 11 − 2.2
            // = 8.8. Otherwise field 4 is parsed, which throws if it is not numeric.
            if (fanCalcResult == -2)
                return 11; // за пределами регулирования
            double control = Double.Parse(data[4]);

            return control;
        }
        /// <summary>
        /// Получение диаметра рабочего колеса по имени модели ЭБМ-вентилятора.
        /// </summary>
        /// <param name="model">Модель/имя вентилятора.</param>
        /// <returns>Диаметр рабочего колеса в мм.</returns>
        private int GetImpellerDiameter(string model)
        {
            // Reads the three characters at positions 3 to 5 of the name, so names shorter than
            // six characters throw. Example: "450" there gives 450, "A00" gives 1000, and
            // non-digit text gives 0.
            var d = model.Substring(3, 3);
            if (d == "A00") return 1000;

            Int32.TryParse(d, out int diam);

            // 310 is reported as 315; every other parsed value is returned unchanged.
            if (diam == 310)
                diam += 5;

            return diam;
        }

    }


}
