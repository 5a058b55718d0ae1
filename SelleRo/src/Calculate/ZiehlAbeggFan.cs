/*
 * Rates fans for one operating point through a selection service reached by
 * FanCalculationsInit.ZARequest, sending JSON-like query text and reading the answer with
 * Json.NET. Constructors wait for the shared initialization task, store flow, pressure and fan id,
 * and may hide some fans for this instance. CalculateByImpellerDiam visits the visible fans whose
 * diameter is in range, sets FanId and FansInSeriesCount on the instance and calls ZaFanCalculate,
 * which turns one answer into a ZiehlAbeggFanResponse. GetMinMaxCurves chains several chart and
 * select requests to build the maximum and minimum curves.
 */
using SelleRo.DB;
using SelleRo.Models;
using Newtonsoft.Json;
using OxyPlot;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.ExceptionServices;

namespace SelleRo.Calculate
{
    /// <summary>
    /// One selection run against the Ziehl-Abegg calculation service; ZaFans is a static shared
    /// list, so fans are hidden for one instance only, never in that list.
    /// </summary>
    public sealed class ZiehlAbeggFan : BaseFan
    {
        /// <summary>
        /// Вентиляторы ZA.  
        /// </summary>
        public static List<ZaFanData> ZaFans = new List<ZaFanData>();
        // Fans this instance leaves out (limited offer).
        private readonly List<ZaFanData> hiddenFans = new List<ZaFanData>();
        /// <summary>
        /// Ответы запросов к API по вентиляторам модели Ziehl-Abegg.
        /// </summary>
        public List<ZiehlAbeggFanResponse> Responses { get; private set; }
        /// <summary>
        /// Первый ответ либо пустой ответ, если ответов нет.
        /// </summary>
        public ZiehlAbeggFanResponse Response
        {
            // Responses stays null until Calculate or CalculateByImpellerDiam runs, so reading
            // this earlier throws. An empty list yields a placeholder built with code -1.
            get
            {
                if (Responses.Any())
                    return Responses[0];
                return new ZiehlAbeggFanResponse(-1);
            }
        }
        /// <summary>
        /// Запрос произведения расчётов.
        /// </summary>
        /// <param name="q">Подача вентилятора.</param>
        /// <param name="p">Статическое давление вентилятора.</param>
        /// <param name="fanid">ID модели вентилятора.</param>
        /// <param name="corrCoef">Множитель, перемножаемый на статическое давление.</param>
        /// <param name="air_density">Плотность воздуха.</param>
        /// <param name="fansCount">Количество вентиляторов.</param>
        /// <param name="limitedOffer">Используется ли ограниченный набор вентиляторов.</param>
        public ZiehlAbeggFan(int q, int p, string fanid, double corrCoef = 0,
            double air_density = 1.2, int fansCount = 1, bool limitedOffer = false)
        {
            // Blocks until initialization ends. A faulted task leaves the instance with default
            // values and no hidden fans.
            if (!FanCalculationsInit.ZiehlAbeggInitializeTask.IsCompleted)
                FanCalculationsInit.ZiehlAbeggInitializeTask.Wait();
            if (FanCalculationsInit.ZiehlAbeggInitializeTask.IsFaulted)
                return;
  
            AirFlowrate = q;
            StaticPressure = p;
            FanId = fanid;
            CorrCoef = corrCoef;
            AirDensity = air_density;
            // The count is stored as given; 0 makes CalculateByImpellerDiam rate each fan for 1 to
            // 4 in series.
            FansInSeriesCount = fansCount;


            // The limited offer hides fans for this instance only; ZaFans stays as loaded.
            if (limitedOffer)
                foreach (var f in ZaFans)
                {
                    // Every FanId must be an integer string, or Int32.Parse throws and
                    // construction fails. Fans whose id lies in the closed range 116854 to 116881
                    // are hidden.
                    int id = Int32.Parse(f.FanId);
                    if (id >= 116854 && id <= 116881)
                        hiddenFans.Add(f);
                }
        }

        /// <summary>
        /// Запрос произведения расчётов.
        /// </summary>
        /// <param name="q">Производительность вентилятора.</param>
        /// <param name="p">Статическое давление вентилятора.</param>
        /// <param name="corrCoef">Множитель, перемножаемый на статическое давление</param>
        /// <param name="air_density">Плотность воздуха.</param>
        /// <param name="impellerMaterial">Материал рабочего колеса.</param>
        /// <param name="fansCount">Количество вентиляторов.</param>
        /// <param name="limitedOffer">Используется ли ограниченный набор вентиляторов.</param>
        public ZiehlAbeggFan(int q, int p, ImpellerMaterial impellerMaterial = ImpellerMaterial.Any, double corrCoef = 0,
            double air_density = 1.2, int fansCount = 0, bool limitedOffer = true) : this(q, p, "", corrCoef, air_density, fansCount, limitedOffer)
        {
            // Selection constructor with no fixed fan; the in-series sweep and the limited offer
            // are on by default. ImpellerMaterial is set even when the chained constructor
            // returned early.
            ImpellerMaterial = impellerMaterial;
        }
        /// <summary>
        /// Запросы для расчётов по диаметру рабочего колеса.
        /// </summary>
        /// <param name="dmin">Минимально допустимый диаметр рабочего колеса.</param>
        /// <param name="dmax">Максимально допустимый диаметр рабочего колеса.</param>
        public void CalculateByImpellerDiam(int dmin, int dmax)
        {
            Responses = new List<ZiehlAbeggFanResponse>();
            // These fans are always rated as composite, so a metal request yields an empty list.
            if (ImpellerMaterial == ImpellerMaterial.Metal)
                return;
            foreach (var f in ZaFans)
            {
                // hiddenFans holds the same objects taken from ZaFans, so Contains matches them.
                // Each check scans the whole hidden list.
                if (hiddenFans.Contains(f))
                    continue;
                // Example: with dmin 400 and dmax 500, a model whose characters at positions 2 and
                // 3 read 45 (450) is rated.
                int d = GetImpellerDiameter(f.Model);
                if (d >= dmin && d <= dmax)
                {
                    FanId = f.FanId;
                    // FanId keeps the last matching fan after the loop. With count 0, each fan
                    // yields responses for 1 to 4 in series, and the count is reset to 0 for the
                    // next fan.
                    if (FansInSeriesCount == 0)
                    {
                        int temp = FansInSeriesCount;
                        for (int i = 1; i <= 4; i++)
                        {
                            FansInSeriesCount = i;
                            Responses.Add(ZaFanCalculate());
                        }
                        FansInSeriesCount = temp;
                    }
                    else
                        Responses.Add(ZaFanCalculate());
                }
            }
            // ZaFanCalculate returns null only when initialization faulted, so this normally
            // removes nothing.
            Responses.RemoveAll(item => item == null);
        }
        /// <summary>
        /// Запросы для расчётов.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public void Calculate()
        {
            Responses = new List<ZiehlAbeggFanResponse>();
            // Rates only the fan in FanId; a count of 0 or 1 sends the whole flow.
            Responses.Add(ZaFanCalculate());
            Responses.RemoveAll(item => item == null);
        }
        /// <summary>
        /// Осуществление расчётов по вентиляторам модели Ziehl-Abegg.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public ZiehlAbeggFanResponse ZaFanCalculate()
        {
            // The wait is repeated because this public method can be called directly; a faulted
            // initialization gives null.
            if (!FanCalculationsInit.ZiehlAbeggInitializeTask.IsCompleted)
                FanCalculationsInit.ZiehlAbeggInitializeTask.Wait();
            if (FanCalculationsInit.ZiehlAbeggInitializeTask.IsFaulted)
                return null;
            
            string result;
            
            // Example: AirFlowrate 9000 with 3 fans in series sends 3000.
            double air_vol = AirFlowrate;
            if (FansInSeriesCount > 1)
                air_vol = (double)AirFlowrate / FansInSeriesCount;
            
            // air_vol and AirDensity are written with the invariant culture, so the service always
            // receives a dot as the decimal separator.
            string query_string = "{username:'<ZA_USERNAME>',password:'<ZA_PASSWORD>',cmd:'select',cmd_param:'0',psf:'" + StaticPressure + "',qv:'" + air_vol.ToString(CultureInfo.InvariantCulture) + "',article_no:'" + FanId + "',air_density:'" + AirDensity.ToString(CultureInfo.InvariantCulture) + "',version:'1'}";
            
            try
            {
                result = FanCalculationsInit.ZARequest(query_string);
            }
            catch (AccessViolationException)
            {
                // An access violation repeats the whole request by calling this method again.
                return ZaFanCalculate();
            }
           
            // Fields absent from the answer keep their default values after deserialization.
            ZaSelectJsonStruct vd = JsonConvert.DeserializeObject<ZaSelectJsonStruct>(result);
            
            double[] lw5 = new double[8];
            double[] lw6 = new double[8];
            
            // Both octave arrays stay at 0 when CALC_LW5_OKT is absent. When it is present,
            // CALC_LW6_OKT must also be set, and both must hold at least eight comma-separated
            // numbers in invariant format.
            if (vd.CALC_LW5_OKT != null)
            {
                string[] lw5Texts = vd.CALC_LW5_OKT.Split(',');
                string[] lw6Texts = vd.CALC_LW6_OKT.Split(',');

                for (int i = 0; i < 8; i++)
                {
                    lw5[i] = Double.Parse(lw5Texts[i], CultureInfo.InvariantCulture);
                    lw6[i] = Double.Parse(lw6Texts[i], CultureInfo.InvariantCulture);
                }
            }

            double eff_system = vd.ZA_ETASF_SYS;
            double dv_system  = vd.ZA_PSYS;
            double elec_cur   = vd.ZA_I;
            // Example: a ZA_SFP of 1800 becomes 1.8.
            double sfp        = 0.001 * vd.ZA_SFP;
            double eff_fan    = vd.ZA_ETAF_SYS;
            double pow_fan    = vd.ZA_PF;
            double pow_mech   = vd.ZA_PD;
         
            if (CorrCoef != 0)
            {
                // CorrCoef is a percentage on dv_system. Example: CorrCoef 10, air_vol 4000,
                // StaticPressure 500 and dv_system 2000 give dv_system 2200, eff_system 4000 × 500
                // / 36 / 2200 ≈ 25.3 and sfp 3.6 × 2200 / 4000 = 1.98. elec_cur is then zeroed.
                dv_system += dv_system * 0.01 * CorrCoef;
                eff_system = (air_vol * StaticPressure) / 36 / dv_system; 
                
                sfp = 3.6 * dv_system / air_vol;
                eff_fan = (air_vol * pow_fan) / dv_system / 3600 * 100;
                
                elec_cur = 0;
            }
          
            int impellerDiameter = 0;
            int errorCode = 0;
            // When speed is zero the error code is 1 and the diameter stays 0; otherwise the diameter
            // is taken from TYPE.
            if (vd.ZA_N == 0.0)
                errorCode = 1;
            else if (!String.IsNullOrEmpty(vd.TYPE))
                impellerDiameter = GetImpellerDiameter(vd.TYPE);
            // The base price comes from the first ZaFans entry with the same FanId, or 0 when
            // there is none. A zero diameter is still passed to MountingFramePrice, with an empty
            // model name.
            double price = 0;
            ZaFanData f = ZaFans.FirstOrDefault(item => item.FanId == FanId);
            if (f != null)
                price = f.Price;
            double fp = MountingFramePrice(impellerDiameter, "");
            price += fp;
            
            // k uses the total AirFlowrate, not air_vol. Example: pressure 450 and flow 3312 give
            // exactly 1000.
            double k = 1000 * Math.Pow(StaticPressure / 450d, 0.925) * Math.Pow(AirFlowrate / 3600d + 0.08, 0.95) ;
            // POWER_INPUT_KW is multiplied by 1000, so 2.5 becomes 2500. The response always
            // carries ImpellerMaterial.Composite and an error code of 0 or 1.
            ZiehlAbeggFanResponse response = new ZiehlAbeggFanResponse(errorCode, FanId, vd.TYPE,
                vd.NOMINAL_VOLTAGE, 1000 * vd.POWER_INPUT_KW, vd.MAX_CURRENT,
                vd.ZA_NMAX, vd.ZA_N, dv_system, sfp, elec_cur, eff_fan, eff_system, pow_fan, pow_mech, 
                lw5, lw6, vd.ZA_LWA5, vd.ZA_LWA6, vd.ERP_N_STAT, vd.ZA_PL, vd.ZA_ETAF_L, vd.ZA_ETASF_L,vd.KFACTOR, vd.ZA_WEIGHT,
                price, FansInSeriesCount, k, impellerDiameter, ImpellerMaterial.Composite);
     
            return response;
        }


        [HandleProcessCorruptedStateExceptions]
        public override void GetMinMaxCurves()
        {
            // Needs FanId set. The flow sent is divided by FansInSeriesCount, so the count should
            // be nonzero here.
            if (!FanCalculationsInit.ZiehlAbeggInitializeTask.IsCompleted)
                FanCalculationsInit.ZiehlAbeggInitializeTask.Wait();
            if (FanCalculationsInit.ZiehlAbeggInitializeTask.IsFaulted)
                return;

            string result;

            // The first request fetches chart data at the operating point. Its MAX curve becomes
            // MaxCurvePoints, with each point 3 below the service's pressure.
            string query_string = "{cmd:'get_chart_data',cmd_param:'air_performance',psf:'" + StaticPressure + "',qv:'" + ((double)AirFlowrate / FansInSeriesCount).ToString(CultureInfo.InvariantCulture) + "',article_no:'" + FanId + "',air_density:'" + AirDensity.ToString(CultureInfo.InvariantCulture) + "',version:'1'}";

            try
            {
                result = FanCalculationsInit.ZARequest(query_string);
            }
            catch (AccessViolationException)
            {
                // An access violation in any request restarts the whole method from the first
                // request.
                GetMinMaxCurves();
                return;
            }
          
            var vd = JsonConvert.DeserializeObject<ZaGetChartJsonStruct>(result);

            var maxCurve = vd.CHART_DATA.CURVES.FirstOrDefault(c => c.ID == "MAX");

            MaxCurvePoints = new List<DataPoint>();

            foreach (var pt in maxCurve.DATA)
                MaxCurvePoints.Add(new DataPoint(pt.QV, pt.PSF - 3));
            
            query_string = "{cmd:'select',cmd_param:'0',psf:'" + StaticPressure + "',qv:'" + ((double)AirFlowrate / FansInSeriesCount).ToString(CultureInfo.InvariantCulture) + "',article_no:'" + FanId + "',air_density:'" + AirDensity.ToString(CultureInfo.InvariantCulture) + "',version:'1'}";

            try
            {
                result = FanCalculationsInit.ZARequest(query_string);
            }
            catch (AccessViolationException)
            {
                GetMinMaxCurves();
                return;
            }
            
            // The second request reads the fan's maximum speed, which sets the target minimum
            // speed below.
            ZaSelectJsonStruct vd2 = JsonConvert.DeserializeObject<ZaSelectJsonStruct>(result);
            
            double fanRPM = vd2.ZA_NMAX; // Сюда передавать нужно макс обороты для сравнения с минимальными

            double q = vd.CHART_DATA.CURVES.FirstOrDefault(c => c.ID == "MIN").DATA[3].QV;

            double p = vd.CHART_DATA.CURVES.FirstOrDefault(c => c.ID == "MIN").DATA[3].PSF + 3;

            query_string = "{cmd:'select',cmd_param:'0',psf:'" + p.ToString(CultureInfo.InvariantCulture) + "',qv:'" + q.ToString(CultureInfo.InvariantCulture) + "',article_no:'" + FanId + "',air_density:'" + AirDensity.ToString(CultureInfo.InvariantCulture) + "',version:'1'}";

            try
            {
                result = FanCalculationsInit.ZARequest(query_string);
            }
            catch (AccessViolationException)
            {
                GetMinMaxCurves();
                return;
            }

            JsonConvert.DeserializeObject<ZaSelectJsonStruct>(result);


            try
            {
                // The target speed is 21% of the maximum, so 1500 gives 315. It is sought at 70%
                // of the flow of the last MIN point, so 4000 gives 2800.
                double minFanRPM = 0.21*fanRPM;

                double min_q = vd.CHART_DATA.CURVES.FirstOrDefault(c => c.ID == "MIN").DATA.Last().QV*0.7;

                        // Запросы для нахождения кривой, состоящие из точек с минимальной ро
                double minP = NumMethods.RootFinding(p1 => zaRPM(min_q, p1, FanId) - minFanRPM, 100, 150, 0.1);


                // Root finding searches pressures from 100 to 150, with tolerance 0.1, for where
                // zaRPM meets the target; each step costs one service request. A chart request at
                // the point found supplies the BP curve used as the minimum curve.
                query_string = "{cmd:'get_chart_data',cmd_param:'air_performance',psf:'" + minP.ToString(CultureInfo.InvariantCulture) + "',qv:'" + min_q.ToString(CultureInfo.InvariantCulture) + "',article_no:'" + FanId + "',air_density:'" + AirDensity.ToString(CultureInfo.InvariantCulture) + "',version:'1'}";

                try
                {
                    result = FanCalculationsInit.ZARequest(query_string);
                }
                catch (AccessViolationException)
                {
                    GetMinMaxCurves();
                    return;
                }
               
                vd = JsonConvert.DeserializeObject<ZaGetChartJsonStruct>(result);
                  
                var minCurve = vd.CHART_DATA.CURVES.FirstOrDefault(c => c.ID == "BP");
                MinCurvePoints = new List<DataPoint>();
                foreach (var pnt in minCurve.DATA)
                    MinCurvePoints.Add(new DataPoint(pnt.QV, pnt.PSF));
            }
            catch (Exception )
            {
                // Reached on any failure inside the try, such as the root finding failing or the
                // BP curve being absent. It uses the MIN curve of whichever chart answer vd holds
                // at that moment, with each point raised by 3.
                var minCurve = vd.CHART_DATA.CURVES.FirstOrDefault(c => c.ID == "MIN");

                MinCurvePoints = new List<DataPoint>();
                foreach (var pnt in minCurve.DATA)
                    MinCurvePoints.Add(new DataPoint(pnt.QV, pnt.PSF + 3));
            }


        }

        [HandleProcessCorruptedStateExceptions]
        private double zaRPM(double q, double p, string fanId)
        {
            // Same select query as ZaFanCalculate but without the flow split; it returns ZA_N, the
            // speed at the given flow and pressure. An access violation repeats the call.
            var query_string = "{cmd:'select',cmd_param:'0',psf:'" + p.ToString(CultureInfo.InvariantCulture) + "',qv:'" + q.ToString(CultureInfo.InvariantCulture) + "',article_no:'" + fanId + "',air_density:'" + AirDensity.ToString(CultureInfo.InvariantCulture) + "',version:'1'}";
            
            string result;
            try
            {
                result = FanCalculationsInit.ZARequest(query_string);
            }
            catch (AccessViolationException)
            {               
                return zaRPM(q, p, fanId);
            }
            var vd2 = JsonConvert.DeserializeObject<ZaSelectJsonStruct>(result);
            
            return vd2.ZA_N;
        }
        /// <summary>
        /// Получение диаметра рабочего колеса по имени модели ZA-вентилятора.
        /// </summary>
        /// <param name="model">Модель/имя вентилятора.</param>
        /// <returns>Диаметр рабочего колеса в мм.</returns>
        private int GetImpellerDiameter(string model)
        {
            // Takes the two characters at positions 2 and 3 and multiplies by 10. Names shorter
            // than four characters throw, and non-digit text gives 0. Example: 45 gives 450, while
            // 31 and 35 become 315 and 355.
            Int32.TryParse(model.Substring(2, 2), out int diam);
            diam *= 10;
            if (diam == 310 || diam == 350)
                diam += 5;
            return diam;
        }
    }
}
