/*
 * Selects and rates fan units built from a Ziehl-Abegg impeller and a Domel motor with its
 * inverter, for a given air flow and static pressure. The three CalculateBy methods walk the
 * static impeller and motor lists and keep pairs whose sleeve diameters match. Each kept pair goes
 * into the ZiehlAbeggImpeller and DomelMotor properties before DorlaniaPmFanCalculate runs,
 * because that method reads the pair from there. DorlaniaPmFanCalculate takes the impeller work
 * point from a ZiehlAbeggFan calculation, rejects pairs that overrun motor speed or torque, and
 * derives efficiencies, power, price and mass. GetMinMaxCurves builds the upper and lower
 * operating curves from JSON requests sent through FanCalculationsInit.ZARequest, cutting the
 * upper curve back to the motor's torque limit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelleRo.DB;
using SelleRo.Models;
using OxyPlot;

namespace SelleRo.Calculate
{
    public sealed class DorlaniaPmFan : BaseFan
    {
        /// <summary>
        /// Replaced by a new list in each CalculateBy method and null until one of them runs;
        /// rejected pairs come back as null and are removed before the method returns.
        /// </summary>
        public List<DorlaniaPmFanResponse> Responses { get; private set; }

        /// <summary>
        /// <para>Get first response.</para>
        /// </summary>
        public DorlaniaPmFanResponse Response
        {
            get
            {
                // Returns the first stored response, or a new response with code -1 when the list
                // is empty, for example when the only tried pair was rejected.
                if (Responses.Any()) return Responses[0];
                return new DorlaniaPmFanResponse(-1);
            }
        }

        // List of Ziehl-Abegg impellers
        public static List<ZiehlAbeggData> Impellers = new List<ZiehlAbeggData>
        {
            ZiehlAbeggDB.RH25C,
            ZiehlAbeggDB.RH28C,
            ZiehlAbeggDB.RH31C,
            ZiehlAbeggDB.RH35C,
            ZiehlAbeggDB.RH40C,
            ZiehlAbeggDB.RH45C,
            ZiehlAbeggDB.RH50C,
            ZiehlAbeggDB.RH56C,
            ZiehlAbeggDB.RH63C,
            ZiehlAbeggDB.RH25CM,
            ZiehlAbeggDB.RH28CM,
            ZiehlAbeggDB.RH31CM,
            ZiehlAbeggDB.RH35CM,
            ZiehlAbeggDB.RH40CM,
            ZiehlAbeggDB.RH45CM,
            ZiehlAbeggDB.RH50CM,
            ZiehlAbeggDB.RH56CM,
            ZiehlAbeggDB.RH63CM
        };

        // List of Domel motors
        public static List<DomelData> Motors = new List<DomelData>
        {
            DomelDB.AZ108_30_S120A,
            DomelDB.AZ108_55_S075A,
            DomelDB.AZ150_45_D120A,
            DomelDB.AZ150_70_S070A,
            DomelDB.AZ150_70_D080A,
            DomelDB.AZ220_55_P140A,
            DomelDB.AZ220_100_P120A,
            DomelDB.NZ270_80_S012,
            DomelDB.NZ270_120_S009
        };

        /// <summary>
        /// Set only by the constructor; Calculate and GetMinMaxCurves look up their impeller by
        /// this diameter and their motor by MotorName, each time taking the first list entry that
        /// matches.
        /// </summary>
        private readonly int ImpellerDiameter;
        private readonly string MotorName;

        // Ziehl-Abegg fan impeller
        private ZiehlAbeggData ZiehlAbeggImpeller { get; set; }

        // Domel motor
        private DomelData DomelMotor { get; set; }

        /// <param name="corrCoef">Default value is -3</param>
        public DorlaniaPmFan(int q, int p, int impDiam, string motorName,
            ImpellerMaterial impellerMaterial = ImpellerMaterial.Composite, double corrCoef = -3,
            double air_density = 1.2, int fansCount = 1)
        {
            // Blocks until the shared initialization task ends; if it faulted, the constructor
            // returns before storing any input, so flow, pressure, fan count, diameter and motor
            // name stay unassigned here.
            if (!FanCalculationsInit.ZiehlAbeggInitializeTask.IsCompleted)
                FanCalculationsInit.ZiehlAbeggInitializeTask.Wait();

            if (FanCalculationsInit.ZiehlAbeggInitializeTask.IsFaulted) return;

            AirFlowrate = q;
            StaticPressure = p;
            CorrCoef = corrCoef;
            AirDensity = air_density;
            // A fan count of zero makes the CalculateBySleeveDiam and CalculateByImpellerDiam
            // searches try one to four fans for every fitting pair.
            FansInSeriesCount = fansCount;
            ImpellerMaterial = impellerMaterial;
            ImpellerDiameter = impDiam;
            MotorName = motorName;
        }

        /// <summary>Overloaded version of constructor</summary>
        /// <param name="impellerMaterial">Impeller material</param>
        /// <param name="q">Air flowrate</param>
        /// <param name="p">Static pressure difference</param>
        /// <param name="air_density">Density of air</param>
        public DorlaniaPmFan(int q, int p, ImpellerMaterial impellerMaterial = ImpellerMaterial.Any,
            double corrCoef = -3, double air_density = 1.2, int fansCount = 1)
            : this(q, p, 0, "", impellerMaterial, corrCoef, air_density, fansCount)
        { }

        /// <summary>SleeveDiameter-oriented calculation</summary>
        public void CalculateBySleeveDiam(int diam)
        {
            Responses = new List<DorlaniaPmFanResponse>();
            foreach (ZiehlAbeggData imp in Impellers)
            {
                // Material Any turns the material filter off; any other value keeps only impellers
                // made of that material.
                if (ImpellerMaterial != ImpellerMaterial.Any && imp.Material != ImpellerMaterial) continue;

                // A sleeve diameter of 0 disables this filter, so every impeller that passed the
                // material test is tried.
                if (!imp.Sleeve_diams.Contains(diam) && diam != 0)
                    continue;

                foreach (DomelData motor in Motors)
                {
                    // A motor fits only if its sleeve diameter is one of those the impeller
                    // accepts.
                    if (!imp.Sleeve_diams.Contains(motor.Sleeve_diam)) continue;

                    // DorlaniaPmFanCalculate reads the pair from these two properties, so they
                    // must be set before each call.
                    DomelMotor = motor;
                    ZiehlAbeggImpeller = imp;

                    // Zero fans means a sweep over one to four fans; oldfans is always zero here
                    // and is put back so the next pair again gets all four counts. For example,
                    // three fitting pairs give twelve results before nulls are removed.
                    if (FansInSeriesCount == 0)
                    {
                        int oldfans = FansInSeriesCount;
                        for (int i = 1; i <= 4; i++)
                        {
                            FansInSeriesCount = i;
                            Responses.Add(DorlaniaPmFanCalculate());
                        }
                        FansInSeriesCount = oldfans;
                    }
                    else
                        Responses.Add(DorlaniaPmFanCalculate());
                }
            }
            // Pairs rejected for speed or torque come back as null; removing them leaves only
            // workable units, possibly none.
            Responses.RemoveAll(item => item == null);
        }

        /// <summary>ImpellerDiameter-oriented calculation</summary>
        public void CalculateByImpellerDiam(int dmin, int dmax)
        {
            Responses = new List<DorlaniaPmFanResponse>();
            foreach (ZiehlAbeggData imp in Impellers)
            {
                if (ImpellerMaterial != ImpellerMaterial.Any && imp.Material != ImpellerMaterial) continue;

                // Keeps impellers whose diameter lies in the closed range, so an impeller exactly
                // at dmin or dmax is included.
                if (imp.Impeller_diam < dmin || imp.Impeller_diam > dmax)
                    continue;

                foreach (DomelData motor in Motors)
                {
                    if (!imp.Sleeve_diams.Contains(motor.Sleeve_diam)) continue;

                    DomelMotor = motor;
                    ZiehlAbeggImpeller = imp;

                    // Same one-to-four fan sweep as in CalculateBySleeveDiam.
                    if (FansInSeriesCount == 0)
                    {
                        int oldfans = FansInSeriesCount;
                        for (int i = 1; i <= 4; i++)
                        {
                            FansInSeriesCount = i;
                            Responses.Add(DorlaniaPmFanCalculate());
                        }
                        FansInSeriesCount = oldfans;
                    }
                    else
                        Responses.Add(DorlaniaPmFanCalculate());
                }
            }
            Responses.RemoveAll(item => item == null);
        }

        /// <summary>Impeller and motor-oriented calculation</summary>
        /// <param name="impdiam">Диаметр импеллера</param>
        /// <param name="motorname">Тип электродвигателя</param>
        public void CalculateByImpellerMotor(int impdiam, string motorname)
        {
            Responses = new List<DorlaniaPmFanResponse>();

            // Takes the first impeller of that diameter passing the material filter, so with
            // material Any the list order decides between entries sharing a diameter.
            ZiehlAbeggData imp = Impellers.Where(i => i.Impeller_diam == impdiam && (ImpellerMaterial == ImpellerMaterial.Any || i.Material == ImpellerMaterial)).FirstOrDefault();
            DomelData motor = Motors.Where(m => m.Type == motorname).FirstOrDefault();

            // A missing impeller, an unknown motor name or a sleeve mismatch yields a single
            // response with code -1 instead of a calculation.
            if (imp == null || motor == null || !imp.Sleeve_diams.Contains(motor.Sleeve_diam))
            {
                Responses.Add(new DorlaniaPmFanResponse(-1));
                return;
            }

            ZiehlAbeggImpeller = imp;
            DomelMotor = motor;

            // Runs once with the stored fan count, without the zero-means-one-to-four sweep; a
            // rejected pair leaves the list empty after null removal.
            Responses.Add(DorlaniaPmFanCalculate());
            Responses.RemoveAll(item => item == null);
        }

        /// <summary>
        /// Uses the diameter and motor name from the constructor; the shorter constructor stores 0
        /// and an empty name, so this path relies on the longer one.
        /// </summary>
        public void Calculate()
        {
            CalculateByImpellerMotor(ImpellerDiameter, MotorName);
        }

        /// <summary>
        /// Rates the pair held in ZiehlAbeggImpeller and DomelMotor at the stored flow, pressure
        /// and fan count; returns null when the motor cannot reach the work point and a -1 response
        /// when initialization failed.
        /// </summary>
        private DorlaniaPmFanResponse DorlaniaPmFanCalculate()
        {
            if (!FanCalculationsInit.ZiehlAbeggInitializeTask.IsCompleted)
                FanCalculationsInit.ZiehlAbeggInitializeTask.Wait();

            if (FanCalculationsInit.ZiehlAbeggInitializeTask.IsFaulted)
                return new DorlaniaPmFanResponse(-1);

            double MotorInputPower = 0;

            // The impeller calculation receives the full flow and the fan count and supplies the
            // work-point speed, shaft power, pressures, efficiencies and the values passed through
            // to the response.
            ZiehlAbeggFan ZiehlAbeggFanCalculation = new ZiehlAbeggFan(
                AirFlowrate, StaticPressure, ZiehlAbeggImpeller.Art_id,
                CorrCoef, AirDensity, FansInSeriesCount, false
            );
            ZiehlAbeggFanCalculation.Calculate();
            ZiehlAbeggFanResponse ZiehlAbeggFanResponse = ZiehlAbeggFanCalculation.Response;

            double RPM = ZiehlAbeggFanResponse.WorkPointRPM;
            double PShaft = ZiehlAbeggFanResponse.ShaftActualPower;

            // Each fan's share of shaft power is what one motor must deliver, and all motor checks
            // below use this share.
            PShaft /= FansInSeriesCount;

            double ImpellerEfficiencyTotal = ZiehlAbeggFanResponse.ImpellerEfficiencyTotal;
            double ImpellerEfficiencyStatic = ZiehlAbeggFanResponse.ImpellerEfficiencyStatic;
            double TotalPressure = ZiehlAbeggFanResponse.TotalPressure;
            double DynamicPressure = ZiehlAbeggFanResponse.DynamicPressure;

            double[] LW5_OCT = ZiehlAbeggFanResponse.LW5_OCT;
            double[] LW6_OCT = ZiehlAbeggFanResponse.LW6_OCT;

            CalcDomel(DomelMotor, RPM, PShaft, CorrCoef, ref MotorInputPower);
            // Torque is shaft power over angular speed: 942.5 at 3000 rpm gives 942.5 / (2π × 50)
            // ≈ 3.0.
            double Torque = PShaft / ((2 * Math.PI) * (RPM / 60));
            double MaxSlip = 0; //Max slip
            // MaxSlip is a slip percentage and is 0 here, so the speed limit is the plain
            // synchronous speed, MaxFrequency / pole pairs * 60; for example 400 Hz with 8 poles
            // gives 400 / 4 * 60 = 6000 rpm.
            double MaxMotorRPM = DomelMotor.MaxFrequency * (1 - 0.01 * MaxSlip) / (DomelMotor.Poles / 2) * 60;
            double Gap_D_rappen = 3; // 3% gap
            // Allowed torque keeps a 3% reserve below the rated value, for example 10 becomes 9.7;
            // GetMinMaxCurves applies the same reserve.
            double MaxMotorTorque = DomelMotor.Torque * (1 - 0.01 * Gap_D_rappen);
            // A pair is rejected when the work point needs more speed or torque than the motor
            // allows, or when shaft power is zero, which also keeps zero out of the logarithm and
            // the divisions below.
            if ((RPM > MaxMotorRPM || Torque > MaxMotorTorque || PShaft == 0)) //overheat
            {
                MotorInputPower = 0;
                return null;
            }
            // CalcDomel fills MotorInputPower through the ref argument before this line, so the
            // step order matters; motor efficiency in percent is shaft power over MotorInputPower.
            double EMotor = PShaft * 100 / MotorInputPower;
            // Flow is split evenly when there is more than one fan, for example 6000 over 2 fans
            // gives 3000; the per-fan flow drives the air powers and specific power below.
            double FlowPerFan = AirFlowrate;
            if (FansInSeriesCount > 1)
            {
                FlowPerFan = (double)AirFlowrate / FansInSeriesCount;
            }
            //mech
            double Lp = FlowPerFan / 3600 * StaticPressure; // Mech 
            // Lp and Lt turn hourly flow into flow per second and multiply it by static and total
            // pressure; 3600 m3/h at 500 Pa gives 1 × 500 = 500.
            double Lt = FlowPerFan / 3600 * TotalPressure;

            //Frequency
            double FrequencyRatio = RPM / DomelMotor.RPM;
            // Both ratios compare the work point with the motor's rated speed and torque. The
            // inverter efficiency is X / (X + 14 + 0.022 × nominal × torque ratio) in percent,
            // with X = nominal × both ratios; a 1000 nominal inverter at both ratios 1 gives 1000
            // / 1036 ≈ 96.5%.
            double TorqueRatio = Torque / DomelMotor.Torque;
            //RPM instead of frequency and load instead of torque
            //Invertor
            double EInverter = 100 * (DomelMotor.Inverter.NominalPower * FrequencyRatio * TorqueRatio) /
                                (DomelMotor.Inverter.NominalPower * FrequencyRatio * TorqueRatio + (14 + (0.022 * DomelMotor.Inverter.NominalPower * TorqueRatio)));

            // Shaft power as a percent of the motor's nominal power, for example 500 of 2000 gives
            // 25.
            double EParam = 100 * PShaft / DomelMotor.NominalPower;

            double ECoef;
            // Below half load a logarithmic part-load factor applies: 25 gives 0.056 × ln 25 +
            // 0.78 ≈ 0.96, and at 50 it reaches about 1.0, meeting the flat value above.
            if (EParam < 50)
                ECoef = 0.056 * Math.Log(EParam) + 0.78;
            else
                ECoef = 1;

            // Gearbox efficiency enters as a fraction while the inverter value is a percent, which
            // the 100 in the numerator below offsets: input 1000 with 96.5, 1 and 0.98 gives
            // 100000 / 94.57 ≈ 1057.
            double EGearBox = 0.98;
            // Total electrical input power grows out of MotorInputPower after dividing by the
            // inverter, part-load and gearbox efficiencies.
            double EAll = 100 * MotorInputPower / (EInverter * ECoef * EGearBox); // % all, % 

            // Electrical frequency from speed and pole pairs, for example 3000 rpm with 4 poles
            // gives 50 × 2 = 100 Hz.
            double MotorFrequency = RPM / 60 * ((double)DomelMotor.Poles / 2);

            // Specific power divides total input by per-fan flow in m3/s and by 1000, so 1057 at
            // 3600 m3/h gives about 1.06.
            double P = (EAll / (FlowPerFan / 3600)) / 1000; // kWt / (m3 / s)
            // Static and total system efficiencies in percent compare the air powers Lp and Lt
            // with the total input EAll.
            double e_eff = 100 * Lp / EAll;
            double e_eff_tot = 100 * Lt / EAll;

            //Price
            double Price = DomelMotor.Price + DomelMotor.Inverter.Price + ZiehlAbeggImpeller.Price;
            // The mounting frame cost comes from MountingFramePrice by impeller diameter and is
            // added to the price; the mass sum has no frame part.
            double MountingPrice = MountingFramePrice(ZiehlAbeggImpeller.Impeller_diam, "");
            Price += MountingPrice;
            //Mass
            double Mass = DomelMotor.Mass + DomelMotor.Inverter.Mass + ZiehlAbeggImpeller.Mass;
            //Legacy
            double K = 1000 * Math.Pow(StaticPressure / 450.0, 0.925) * Math.Pow(AirFlowrate / 3600.0 + 0.08, 0.95);

            // K above is 1000 at static pressure 450 and flow 3312, where both bases become 1. The
            // arguments are positional and must follow the order of the DorlaniaPmFanResponse
            // constructor.
            return new DorlaniaPmFanResponse(
                ZiehlAbeggFanResponse.ErrorCode,
                ZiehlAbeggImpeller.Impeller,
                DomelMotor.Type,
                RPM,
                PShaft,
                Torque,
                ImpellerEfficiencyTotal,
                ImpellerEfficiencyStatic,
                ZiehlAbeggFanResponse.MaxRPM,
                MotorInputPower,
                EMotor,
                DomelMotor.NominalEfficiency,
                DomelMotor.NominalPower,
                ZiehlAbeggFanResponse.NominalVoltage,
                DomelMotor.MaxCurrent,
                DomelMotor.RPM,
                DomelMotor.Torque,
                DomelMotor.Poles,
                DomelMotor.Sleeve_diam,
                MotorFrequency,
                P,
                TotalPressure,
                DynamicPressure,
                Lp,
                Lt,

                DomelMotor.Inverter.Type,
                DomelMotor.Inverter.NominalPower,
                FrequencyRatio,
                TorqueRatio,
                EInverter,
                EAll,
                e_eff,
                e_eff_tot,

                LW5_OCT, LW6_OCT,
                ZiehlAbeggFanResponse.LWA5, ZiehlAbeggFanResponse.LWA6, ZiehlAbeggFanResponse.K_factor,

                ZiehlAbeggImpeller.Impeller_diam,
                Price,
                Mass,
                FansInSeriesCount,
                K,
                ZiehlAbeggImpeller.Material
                );
        }

        /// <summary>
        /// The attribute lets the AccessViolationException catch blocks receive that exception on
        /// .NET Framework; each such catch starts the whole method over and ends the current call.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        public override void GetMinMaxCurves()
        {
            if (!FanCalculationsInit.ZiehlAbeggInitializeTask.IsCompleted)
                FanCalculationsInit.ZiehlAbeggInitializeTask.Wait();

            if (FanCalculationsInit.ZiehlAbeggInitializeTask.IsFaulted)
                return;

            // Impeller and motor come from the constructor's diameter and motor name, each the
            // first list match.
            ZiehlAbeggImpeller =
                Impellers.Where(i => i.Impeller_diam == ImpellerDiameter && (ImpellerMaterial == ImpellerMaterial.Any || i.Material == ImpellerMaterial)).FirstOrDefault();
            string fanId = ZiehlAbeggImpeller.Art_id;

            DomelMotor = Motors.Where(m => m.Type == MotorName).FirstOrDefault();

            // Motor speed limit at its highest frequency, computed with integer pole pairs.
            double rpmmax = DomelMotor.MaxFrequency / (DomelMotor.Poles / 2) * 60;

            // FormattableString.Invariant keeps a dot as the decimal separator whatever the
            // culture, and doubled braces give literal JSON braces; the flow sent is per fan.
            string request = FormattableString.Invariant($"{{cmd:'select',cmd_param:'0',psf:'{StaticPressure}',qv:'{(double)AirFlowrate / FansInSeriesCount}',article_no:'{fanId}',air_density:'{AirDensity}',version:'1'}}");
            string jsonString = FanCalculationsInit.ZARequest(request);

            ZaSelectJsonStruct Responce = Newtonsoft.Json.JsonConvert.DeserializeObject<ZaSelectJsonStruct>(jsonString);

            // When the impeller's ZA_NMAX is below the motor limit, its MAX curve is used as it
            // is; otherwise the motor limits speed and the upper curve is rebuilt at that speed.
            double maxAllowedRpm = Math.Min(rpmmax, Responce.ZA_NMAX);
            ZaGetChartJsonStruct ResponceChart;
            if (Responce.ZA_NMAX < rpmmax)
            {
                request = FormattableString.Invariant($"{{cmd:'get_chart_data',cmd_param:'air_performance',psf:'{StaticPressure}',qv:'{(double)AirFlowrate / FansInSeriesCount}',article_no:'{fanId}',air_density:'{AirDensity}',version:'1'}}");
                try
                {
                    jsonString = FanCalculationsInit.ZARequest(request);
                }
                catch (AccessViolationException)
                {
                    GetMinMaxCurves();
                    return;
                }
                ResponceChart = Newtonsoft.Json.JsonConvert.DeserializeObject<ZaGetChartJsonStruct>(jsonString);
                ZaCurve BPCurve = ResponceChart.CHART_DATA.CURVES.Where(c => c.ID == "MAX").FirstOrDefault();
                MaxCurvePoints = new List<DataPoint>();
                foreach (var point in BPCurve.DATA)
                {
                    MaxCurvePoints.Add(new DataPoint(point.QV, point.PSF));
                }
            }
            else
            {
                request = FormattableString.Invariant($"{{cmd:'get_chart_data',cmd_param:'air_performance',psf:'{StaticPressure}',qv:'{(double)AirFlowrate / FansInSeriesCount}',article_no:'{fanId}',air_density:'{AirDensity}',version:'1'}}");
                try
                {
                    jsonString = FanCalculationsInit.ZARequest(request);
                }
                catch (AccessViolationException)
                {
                    GetMinMaxCurves();
                    return;
                }
                ResponceChart = Newtonsoft.Json.JsonConvert.DeserializeObject<ZaGetChartJsonStruct>(jsonString);
                ZaCurve BPCurve = ResponceChart.CHART_DATA.CURVES.Where(c => c.ID == "MAX").FirstOrDefault();
                // Middle point of the MAX curve, for example 20 points give index 10; the select
                // request there returns the speed ZA_N at that point, which can lower
                // maxAllowedRpm further.
                int pointsCount = (int)(BPCurve.DATA.Count * 0.5);
                request = FormattableString.Invariant($"{{cmd:'select',cmd_param:'0',psf:'{BPCurve.DATA[pointsCount].PSF}',qv:'{BPCurve.DATA[pointsCount].QV}',article_no:'{fanId}',air_density:'{AirDensity}',version:'1'}}");
                jsonString = FanCalculationsInit.ZARequest(request);
                Responce = Newtonsoft.Json.JsonConvert.DeserializeObject<ZaSelectJsonStruct>(jsonString);
                maxAllowedRpm = Math.Min(maxAllowedRpm, Responce.ZA_N);
                double q = (double)AirFlowrate / FansInSeriesCount;
                // Searches pressure between StaticPressure − 30 and StaticPressure, tolerance 0.5,
                // for the point where the speed at per-fan flow equals maxAllowedRpm; chart data
                // requested there supplies the BP curve used as the upper curve.
                double maxpsf = NumMethods.RootFinding(p => zaRPM(q, p, fanId) - maxAllowedRpm, StaticPressure - 30, StaticPressure, 0.5);
                request = FormattableString.Invariant($"{{cmd:'get_chart_data',cmd_param:'air_performance',psf:'{maxpsf}',qv:'{q}',article_no:'{fanId}',air_density:'{AirDensity}',version:'1'}}");
                try
                {
                    jsonString = FanCalculationsInit.ZARequest(request);
                }
                catch (AccessViolationException)
                {
                    GetMinMaxCurves();
                    return;
                }
                ResponceChart = Newtonsoft.Json.JsonConvert.DeserializeObject<ZaGetChartJsonStruct>(jsonString);
                ZaCurve BPRPMCurve = ResponceChart.CHART_DATA.CURVES.Where(c => c.ID == "BP").FirstOrDefault();
                MaxCurvePoints = new List<DataPoint>();
                foreach (var point in BPRPMCurve.DATA)
                {
                    MaxCurvePoints.Add(new DataPoint(point.QV, point.PSF));
                }
            }

            //найти точки, уходящие в холостую и в зарез мотора

            double Gap_D_rappen = 3; // 3% gap
            double torqueWithReserve = DomelMotor.Torque * (1 - 0.01 * Gap_D_rappen);
            List<DataPoint> suitablePoints = new List<DataPoint>();
            // Adds a point halfway between the first two in flow and pressure, so (0, 800) and
            // (1000, 700) give (500, 750); the curve must already hold at least two points.
            MaxCurvePoints.Insert(1, new DataPoint(0.5 * (MaxCurvePoints[0].X + MaxCurvePoints[1].X), 0.5 * (MaxCurvePoints[0].Y + MaxCurvePoints[1].Y)));
            for (int i = 0; i < MaxCurvePoints.Count; i++)
            {
                double q_n = MaxCurvePoints[i].X;
                double psf_n = MaxCurvePoints[i].Y;
                double torque;

                torque = ImpellerTorque(q_n, psf_n);
                if (double.IsNaN(torque) || double.IsInfinity(torque) || torque < 0)
                {
                    // Interior points without a valid torque move halfway toward the next point
                    // and then halfway again, so flow 1000 with next 2000 tries 1500 then 1750; if
                    // still invalid the point is dropped.
                    if (MaxCurvePoints[i].X != MaxCurvePoints.First().X && MaxCurvePoints[i].X != MaxCurvePoints.Last().X)
                    {
                        int index = MaxCurvePoints.FindIndex(p => p.X == q_n);
                        q_n = 0.5 * (q_n + MaxCurvePoints[index + 1].X);
                        psf_n = 0.5 * (psf_n + MaxCurvePoints[index + 1].Y);
                        torque = ImpellerTorque(q_n, psf_n);
                        if (double.IsNaN(torque) || double.IsInfinity(torque) || torque < 0)
                        {
                            q_n = 0.5 * (q_n + MaxCurvePoints[index + 1].X);
                            psf_n = 0.5 * (psf_n + MaxCurvePoints[index + 1].Y);
                            torque = ImpellerTorque(q_n, psf_n);
                            if (double.IsNaN(torque) || double.IsInfinity(torque) || torque < 0)
                                continue;
                        }
                    }
                }

                // Above the reserve, pressure is lowered: the root search looks between 20% and
                // 99% of the point's pressure for torque equal to the reserve, keeps results at
                // most 0.11 over it, and a failed search ends the pass.
                if (torque > torqueWithReserve)
                {
                    try
                    {
                        double new_psf_n = NumMethods.RootFinding(p => ImpellerTorque(q_n, p) - torqueWithReserve, psf_n * 0.2, psf_n * 0.99, 0.1);
                        torque = ImpellerTorque(q_n, new_psf_n);
                        if (double.IsNaN(torque) || double.IsInfinity(torque) || torque < 0 || torque - torqueWithReserve > 0.11)
                            continue;

                        suitablePoints.Add(new DataPoint(q_n, new_psf_n));
                    }
                    catch (Exception)
                    {
                        break;
                    }
                }
                else if (torque < torqueWithReserve)
                {
                    // Points below the reserve are kept as they are; a torque exactly equal to the
                    // reserve adds nothing.
                    suitablePoints.Add(new DataPoint(q_n, psf_n));
                }
            }
            // One extra point is tried for each point dropped above, spread evenly up to 20 past
            // the highest kept flow; with 3 to add and a top of 3020 they sit at about 1007, 2013
            // and 3020.
            int pointsToAdd = suitablePoints.Any() ? MaxCurvePoints.Count - suitablePoints.Count : 0;
            double maxPointQ = suitablePoints.Select(point => point.X).DefaultIfEmpty(0).Max() + 20;
            for (int i = 1; i <= pointsToAdd; i++)
            {
                double q_n = (maxPointQ / pointsToAdd) * i;
                DataPoint pointWithLowestDeviance = suitablePoints.OrderBy(point => Math.Abs(point.X - q_n)).First();
                double psf_n = pointWithLowestDeviance.Y;
                // Pressure is taken from the kept point nearest in flow, raised to at least 100.
                psf_n = Math.Max(psf_n, 100);
                double torque;
                torque = ImpellerTorque(q_n, psf_n);
                if (double.IsNaN(torque) || double.IsInfinity(torque) || torque < 0)
                    continue;
                // Only points brought down to the reserve are added in this loop, with root
                // searches widening from 20–99% to 5–90% and then 1–80% of the pressure; if all
                // three fail the loop stops.
                if (torque > torqueWithReserve)
                {
                    try
                    {
                        double new_psf_n = NumMethods.RootFinding(p => ImpellerTorque(q_n, p) - torqueWithReserve, psf_n * 0.2, psf_n * 0.99, 0.1);
                        torque = ImpellerTorque(q_n, new_psf_n);
                        if (double.IsNaN(torque) || double.IsInfinity(torque) || torque < 0 || torque - torqueWithReserve > 0.11)
                            continue;

                        suitablePoints.Add(new DataPoint(q_n, new_psf_n));
                    }
                    catch (Exception)
                    {
                        try
                        {
                            double new_psf_n = NumMethods.RootFinding(p => ImpellerTorque(q_n, p) - torqueWithReserve, psf_n * 0.05, psf_n * 0.9, 0.1);
                            torque = ImpellerTorque(q_n, new_psf_n);
                            if (double.IsNaN(torque) || double.IsInfinity(torque) || torque < 0 || torque - torqueWithReserve > 0.11)
                                continue;

                            suitablePoints.Add(new DataPoint(q_n, new_psf_n));
                        }
                        catch (Exception)
                        {
                            try
                            {
                                double new_psf_n = NumMethods.RootFinding(p => ImpellerTorque(q_n, p) - torqueWithReserve, psf_n * 0.01, psf_n * 0.8, 0.1);
                                torque = ImpellerTorque(q_n, new_psf_n);
                                if (double.IsNaN(torque) || double.IsInfinity(torque) || torque < 0 || torque - torqueWithReserve > 0.11)
                                    continue;

                                suitablePoints.Add(new DataPoint(q_n, new_psf_n));
                            }
                            catch (Exception)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            // Keeps the first point for each flow value and sorts by flow to form the final upper
            // curve.
            suitablePoints = suitablePoints.GroupBy(point => point.X).Select(group => group.First()).ToList();
            MaxCurvePoints = suitablePoints.OrderBy(point => point.X).ToList();

            //Вычисление минимальной кривой
            request = FormattableString.Invariant($"{{cmd:'select',cmd_param:'0',psf:'{StaticPressure}',qv:'{(double)AirFlowrate / FansInSeriesCount}',article_no:'{fanId}',air_density:'{AirDensity}',version:'1'}}");
            // The select request at the design point supplies ZA_NMAX, the top impeller speed used
            // in the 20% test below.
            try
            {
                jsonString = FanCalculationsInit.ZARequest(request);
            }
            catch (AccessViolationException)
            {
                GetMinMaxCurves();
                return;
            }
            ZaSelectJsonStruct Responce2 = Newtonsoft.Json.JsonConvert.DeserializeObject<ZaSelectJsonStruct>(jsonString);
            double zaNmax = Responce2.ZA_NMAX;

            // Reads the fourth point of the MIN curve from the last chart fetched above and raises
            // its pressure by 3; the lowest speed is requested there.
            double minqm3h = ResponceChart.CHART_DATA.CURVES.Where(c => c.ID == "MIN").FirstOrDefault().DATA[3].QV;
            double minpsf = ResponceChart.CHART_DATA.CURVES.Where(c => c.ID == "MIN").FirstOrDefault().DATA[3].PSF + 3;

            request = FormattableString.Invariant($"{{cmd:'select',cmd_param:'0',psf:'{minpsf}',qv:'{minqm3h}',article_no:'{fanId}',air_density:'{AirDensity}',version:'1'}}");
            try
            {
                jsonString = FanCalculationsInit.ZARequest(request);
            }
            catch (AccessViolationException)
            {
                GetMinMaxCurves();
                return;
            }
            ZaSelectJsonStruct minRpm = Newtonsoft.Json.JsonConvert.DeserializeObject<ZaSelectJsonStruct>(jsonString);
            // zanMin is tested against 20% of zaNmax: with zaNmax 3000 the mark is 600, and zanMin
            // 560 gives 6.7% below, under 10, so the MIN curve is used shifted up by 3. zanMin 500
            // gives 16.7% and the curve is rebuilt, and a zanMin above 600 gives a negative value
            // that also keeps the MIN curve.
            double zanMin = minRpm.ZA_N;

            //расчет, насколько zanMin отличается от 20% nMax
            if (100 * ((0.2 * zaNmax - zanMin) / (0.2 * zaNmax)) < 10)
            {
                ZaCurve curve = ResponceChart.CHART_DATA.CURVES.Where(c => c.ID == "MIN").FirstOrDefault();
                MinCurvePoints = new List<DataPoint>();
                foreach (var point in curve.DATA)
                {
                    MinCurvePoints.Add(new DataPoint(point.QV, point.PSF + 3));
                }
            }
            else
            {
                // The rebuilt lower curve runs at 21% of zaNmax: pressure between 150 and 200,
                // tolerance 0.1, is sought at half the flow of the MIN curve's last point, and the
                // BP curve from chart data there becomes MinCurvePoints.
                double minFanRPM = 0.21 * zaNmax;

                double min_q = ResponceChart.CHART_DATA.CURVES.Where(c => c.ID == "MIN").FirstOrDefault().DATA.Last().QV * 0.5;
                double new_psf_n = NumMethods.RootFinding(psf => zaRPM(min_q, psf, fanId) - minFanRPM, 150, 200, 0.1);

                request = FormattableString.Invariant($"{{cmd:'get_chart_data',cmd_param:'air_performance',psf:'{new_psf_n}',qv:'{min_q}',article_no:'{fanId}',air_density:'{AirDensity}',version:'1'}}");
                try
                {
                    jsonString = FanCalculationsInit.ZARequest(request);
                }
                catch (AccessViolationException)
                {
                    GetMinMaxCurves();
                    return;
                }
                ResponceChart = Newtonsoft.Json.JsonConvert.DeserializeObject<ZaGetChartJsonStruct>(jsonString);

                ZaCurve RpmCurves = ResponceChart.CHART_DATA.CURVES.Where(c => c.ID == "BP").FirstOrDefault();
                MinCurvePoints = new List<DataPoint>();
                foreach (var point in RpmCurves.DATA)
                {
                    MinCurvePoints.Add(new DataPoint(point.QV, point.PSF));
                }
            }
        }

        /// <summary>
        /// Returns the impeller speed ZA_N at flow q and pressure p; a corrupted-state exception
        /// repeats the same request. When ZA_N is 0 it returns ZA_NMAX plus 1% of p, a value above
        /// the top speed that still grows with pressure for the root searches.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        private double zaRPM(double q, double p, string fanId)
        {
            string request = FormattableString.Invariant($"{{cmd:'select',cmd_param:'0',psf:'{p}',qv:'{q}',article_no:'{fanId}',air_density:'{AirDensity}',version:'1'}}");
            string jsonString;
            try
            {
                jsonString = FanCalculationsInit.ZARequest(request);
            }
            catch (AccessViolationException)
            {
                return zaRPM(q, p, fanId);
            }
            ZaSelectJsonStruct responce = Newtonsoft.Json.JsonConvert.DeserializeObject<ZaSelectJsonStruct>(jsonString);
            if (responce.ZA_N == 0)
            {
                return responce.ZA_NMAX + 0.01 * p;
            }
            else
            {
                return responce.ZA_N;
            }
        }

        /// <summary>
        /// Torque one impeller needs at flow q and pressure p; both are cut to whole numbers for
        /// ZiehlAbeggFan, so 1006.7 becomes 1006. It reads ZiehlAbeggImpeller, which must be set
        /// first, and negative pressure gives |p| + 15, so −40 gives 55.
        /// </summary>
        private double ImpellerTorque(double q, double p)
        {
            double trq;
            if (p < 0)
            {
                trq = Math.Abs(p) + 15; //для заведомого получения нормалан торка
            }
            else
            {
                ZiehlAbeggFan ZiehlAbeggFanCalculation = new ZiehlAbeggFan((int)q, (int)p, ZiehlAbeggImpeller.Art_id, CorrCoef, AirDensity, 1, false);
                ZiehlAbeggFanCalculation.Calculate();
                ZiehlAbeggFanResponse ZiehlAbeggFanResponse = ZiehlAbeggFanCalculation.Response;
                double RPM = ZiehlAbeggFanResponse.WorkPointRPM;
                double PShaft = ZiehlAbeggFanResponse.ShaftActualPower;
                trq = PShaft / ((2 * Math.PI) * (RPM / 60));
            }
            return trq;
        }
    }
}
