/*
 * Runs an external fan-selection routine for a requested flow and pressure, once a shared
 * initialisation task has finished, and stores the results of the requested series in Response; it
 * supplies no curve points of its own.
 */
using System.Collections.Generic;
using SelleRo.Models;
using OxyPlot;

namespace SelleRo.Calculate
{
    public sealed class ComefriFan : BaseFan
    {
        public ComefriFanResponse Response { get; private set; }

        public ComefriFan(int q, int p, string fanid, double corrCoef = 0, double air_density = 1.2,int fansCount=1)
        {
            AirFlowrate = q;
            AirDensity = air_density;
            StaticPressure = p;
            FanId = fanid;
            CorrCoef = corrCoef;
            FansInSeriesCount = fansCount;
        }

        public void Calculate()
        {
            // Blocks until the shared initialisation completes; if it failed, the method returns
            // quietly and Response keeps its earlier value.
            if (!FanCalculationsInit.ComefriInitializeTask.IsCompleted)
            {
                try
                {
                    FanCalculationsInit.ComefriInitializeTask.Wait();
                }
                catch (System.AggregateException)
                {
                    return;
                }
            }
            if (FanCalculationsInit.ComefriInitializeTask.IsFaulted)
                return;

            double airFlowrate = AirFlowrate;
            // Flow is split evenly among fans in series, so 3000 m³/h over 2 fans asks for 1500
            // each.
            if (FansInSeriesCount > 1)
                airFlowrate = (double)AirFlowrate / FansInSeriesCount;

            var struInputMain = new ComefriDllResponse.struInputMain
            {
                debug_level = 0,
                vreq = airFlowrate,
                preq = StaticPressure,
                total = 0,
                ro20 = AirDensity,
                rotq = AirDensity,
                diameter = 400,
                isfreout = 0,
                serie = "TLZ"
            };
            // The routine returns how many results it produced; each is read by index and kept
            // only if its series equals the one requested, with fans and configurations held at
            // matching positions.
            long n = FanCalculationsInit._Calc_fan_w_b(ref struInputMain);
            var struOutputMain = new ComefriDllResponse.struOutputMain();
            var struDrawn = new ComefriDllResponse.struDrawn();
            var struConf = new ComefriDllResponse.struConf();
            var fans = new List<ComefriDllResponse.struOutputMain>();
            var configurations = new List<ComefriDllResponse.struConf>();

            for (int i = 0; i < n; i++)
            {
                FanCalculationsInit._Get_working_data_w_b(ref struOutputMain, ref struDrawn, ref struConf, i);
                if (struOutputMain.t_seriev == struInputMain.serie)
                {
                    fans.Add(struOutputMain);
                    configurations.Add(struConf);
                }
            }
            Response = new ComefriFanResponse(fans, configurations);
        }

        /// <summary>
        /// Adds no curve points, so the curve lists keep whatever they already held.
        /// </summary>
        public override void GetMinMaxCurves()
        {
        }
    }
}
