/*
 * Sizes a heat pump for one air handling unit and solves its operating point in heating or cooling
 * mode. The constructor picks a model from VersoModels by unit size and by Default or Additional
 * compressor set. It then builds the compressor map and speed limit through SetCompressorModels
 * and checks the airflow range. Next it runs CalculateHeatingMode or CalculateCoolingMode, and if
 * the Default set falls short of capacity it retries once with the Additional set. Both mode
 * methods iterate nested loops over hot gas, condensing and evaporating temperatures and
 * compressor speed, sharing inherited fields such as evapTemp, condTemp, speed, the compressor
 * result arrays, pReikalaujama and ResultsTable. Outcomes are reported through ErrorCode and
 * console output, and for the vp12 to vp102 sizes an exhaust-side pressure drop is computed last.
 */
using CalcCoil;
using CalcCoil.Coils.Freon;
using CalcCoil.States;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuavaVio
{
    /// <summary>
    /// Constructing an instance selects the model and runs the whole calculation. The mode methods,
    /// envelope limits and flow checks here override the HeatPumpUnit members that this flow calls.
    /// </summary>
    public class HeatPumpUnitVerso : HeatPumpUnit
    {
        /// <summary>
        /// Table searched by AhuSize and CompressorSizeType in the constructor and counted in the
        /// capacity checks of both mode methods. FirstOrDefault returns the first match, so the
        /// order here decides between duplicate entries. Being static, it is shared by all
        /// instances.
        /// </summary>
        internal static List<HeatPumpData> VersoModels = new List<HeatPumpData>()
        {
            HeatPumpsDB.Verso10DB, HeatPumpsDB.Verso20DB, HeatPumpsDB.Verso30DB, HeatPumpsDB.Verso40DB, HeatPumpsDB.Verso50DB, HeatPumpsDB.Verso60DB, HeatPumpsDB.Verso70DB, HeatPumpsDB.Verso80DB, HeatPumpsDB.Verso90DB,
            HeatPumpsDB.Verso12DB, HeatPumpsDB.Verso12DB_additional, HeatPumpsDB.Verso22DB, HeatPumpsDB.Verso22DB_additional, HeatPumpsDB.Verso32DB, HeatPumpsDB.Verso32DB_additional,
            HeatPumpsDB.Verso42DB, HeatPumpsDB.Verso42DB_additional, HeatPumpsDB.Verso52DB, HeatPumpsDB.Verso52DB_additional,
            HeatPumpsDB.Verso62DB_additional, HeatPumpsDB.Verso72DB_additional, HeatPumpsDB.Verso82DB_additional, HeatPumpsDB.Verso92DB_additional, HeatPumpsDB.Verso102DB_additional,
            HeatPumpsDB.Domekt450DB, HeatPumpsDB.Domekt700DB, HeatPumpsDB.Domekt1200DB, HeatPumpsDB.Domekt1600DB
        };

        /// <summary>
        /// Static, so every instance shares it and each constructor call overwrites it. It decides
        /// whether the pressure drop is calculated.
        /// </summary>
        internal static bool vp2;

        /// <summary>
        /// Free areas for the vp2 sizes, read by CalculatePressureDrop at index AhuSize − vp12.
        /// </summary>
        private readonly double[] versoProAreas = new double[] { 0.4004, 0.5459, 0.7139, 0.987, 1.28317, 1.629, 1.9899, 2.52659, 3.14479, 3.549 };

        /// <summary>
        /// heatPumpSelected drives the choice of model set. With 0, the Default set is tried first
        /// and the Additional set is used on failure. With 1, only the Default set is used, and
        /// with 2 only the Additional set. When no usable set is found, construction ends early
        /// with ErrorCode 2, before any coil geometry or mode calculation.
        /// </summary>
        internal HeatPumpUnitVerso(AhuSize ahuSize, UsageData usageData, int workMode)
        {
            vp2 = false;
            // Relies on the enum order: every AhuSize value from vp12 up to vp102 counts as a vp2
            // size.
            if (ahuSize >= AhuSize.vp12 && ahuSize <= AhuSize.vp102) { vp2 = true; }
            UsageData = usageData;
            // WorkMode must be set before SetCompressorModels, because LimitMaxCompressorSpeed
            // picks its heating or cooling coefficients from it.
            WorkMode = (WorkMode)workMode;

            #region Default heat pump
            // Both 0 and 1 start with the Default set; 2 skips straight to the Additional block.
            if (UsageData.heatPumpSelected == 0 || UsageData.heatPumpSelected == 1)
            {
                // With no entry for this size and the Default type, FirstOrDefault yields the
                // type's default value, which the next line detects.
                HeatPumpData = VersoModels.Where(m => m.AhuSize == ahuSize && m.CompressorSizeType == CompressorSizeType.Default).FirstOrDefault();
                if (HeatPumpData.Equals(default(HeatPumpData)))
                {
                    // With automatic selection, a missing Default model becomes ErrorCode 1. The
                    // ErrorCode == 0 test below then skips the Default setup, and the Additional
                    // block takes over.
                    if (UsageData.heatPumpSelected == 0)
                    {
                        ErrorCode = 1;
                    }
                    else
                    {
                        ErrorCode = 2;
                        return;
                    }
                }
                if (ErrorCode == 0)
                {
                    SetCompressorModels();
                    CompressorUsed = 1; //papildomo pasirinkimo pašalinimas Nr. 3412
                    // Here ErrorCode 1 means the airflow is outside the standard set's range, or
                    // the speed limit (code 2 from SetCompressorModels) left its compressor no
                    // speed. With heatPumpSelected 1 the user fixed the standard set, so this
                    // becomes the terminal code 2 instead of falling through to the larger set.
                    ErrorCode = ErrorCode == 2 ? 1 : CheckDefaultFlowrates();
                    if (ErrorCode == 1 && UsageData.heatPumpSelected == 1)
                    {
                        ErrorCode = 2;
                        return; //papildomo pasirinkimo pašalinimas Nr. 3412
                    }
                }
            }
            #endregion Default heat pump

            #region Additional heat pump
            // Entered when only the Additional set was asked for (2), or when automatic selection
            // (0) ended with ErrorCode 1. That code comes from a missing Default model, an airflow
            // outside its range or a zero speed limit. With heatPumpSelected 1 this block never
            // runs.
            if (UsageData.heatPumpSelected == 2 || (ErrorCode == 1 && UsageData.heatPumpSelected == 0))
            {
                HeatPumpData = VersoModels.Where(m => m.AhuSize == ahuSize && m.CompressorSizeType == CompressorSizeType.Additional).FirstOrDefault();
                if (HeatPumpData.Equals(default(HeatPumpData)))
                {
                    ErrorCode = 2;
                    return;
                }
                SetCompressorModels();
                CompressorUsed = 2;
                // CheckAdditionalFlowrates returns 1 on success, not 0. ErrorCode therefore stays
                // 1 after a valid larger set is chosen, and the later "ErrorCode == 1 &&
                // CompressorUsed == 1" retry cannot fire, because CompressorUsed is 2. A code 2
                // from the speed limit in SetCompressorModels is kept.
                ErrorCode = Math.Max(ErrorCode, CheckAdditionalFlowrates());
                // A 2 here comes from the airflow check or a zero speed limit. Construction then
                // ends without coil geometry, mode calculation or pressure drop.
                if (ErrorCode == 2) { return; }
            }
            #endregion Additional heat pump

            // Reached with ErrorCode 0 (Default set accepted) or 1 (Additional set accepted). The
            // geometry pairs the model's supply and exhaust heat exchanger data.
            CoilGeometry = new CoilGeometry(HeatPumpData.HeatExchangerDataSupply, HeatPumpData.HeatExchangerDataExhaust);
            switch (WorkMode)
            {
                case WorkMode.Heating:
                    Console.WriteLine("Šildymo režimas");
                    Console.WriteLine("\n******************************************************************");
                    CalculateHeatingMode();
                    // This pair is what the capacity check inside the mode method leaves when the
                    // Default set falls short and an Additional model exists for this size. An
                    // accepted Additional set would already have CompressorUsed 2.
                    if (ErrorCode == 1 && CompressorUsed == 1)
                    {
                        Console.WriteLine("Pagrindinis siurblys per silpnas.");
                        Console.WriteLine("Bandome su papildomu siurbliu.");
                        // The capacity check returns 1 only when an Additional entry for this size
                        // exists. SetCompressorModels then rebuilds the map and reapplies the
                        // speed limit for that model.
                        HeatPumpData = VersoModels.Where(m => m.AhuSize == ahuSize && m.CompressorSizeType == CompressorSizeType.Additional).FirstOrDefault();
                        SetCompressorModels();
                        CompressorUsed = 2;
                        // ErrorCode enters as 1, so Max keeps 1 when the airflow fits and becomes
                        // 2 when it does not. A 2 from the speed limit in SetCompressorModels also
                        // survives.
                        ErrorCode = Math.Max(ErrorCode, CheckAdditionalFlowrates());
                        // On rejection the Default model is restored and heatPumpSelected is set
                        // to 1. That value disables the capacity check that returned ErrorCode 1,
                        // so the second run cannot ask for another switch.
                        if (ErrorCode == 2 || HeatPumpData.Equals(default(HeatPumpData)))
                        {
                            ErrorCode = 0;
                            Console.WriteLine("Oro srautas netinkamas papildomam siurbliui.");
                            Console.WriteLine("Skaičiuojame su pagrindiniu siurbliu.");
                            HeatPumpData = VersoModels.Where(m => m.AhuSize == ahuSize && m.CompressorSizeType == CompressorSizeType.Default).FirstOrDefault();
                            UsageData.heatPumpSelected = 1;
                            SetCompressorModels();
                            CompressorUsed = 1;
                        }
                        // Runs the mode calculation again from its starting guesses with whichever
                        // model the branch left in place. ErrorCode enters as 1 for the Additional
                        // set or 0 for the restored Default set.
                        CalculateHeatingMode();
                    }
                    break;

                case WorkMode.Cooling:
                    Console.WriteLine("Aušinimo režimas");
                    Console.WriteLine("\n******************************************************************");
                    CalculateCoolingMode();
                    // Same retry as in heating mode, triggered by the capacity check of
                    // CalculateCoolingMode.
                    if (ErrorCode == 1 && CompressorUsed == 1)
                    {
                        Console.WriteLine("Pagrindinis siurblys per silpnas.");
                        Console.WriteLine("Bandome su papildomu siurbliu.");
                        HeatPumpData = VersoModels.Where(m => m.AhuSize == ahuSize && m.CompressorSizeType == CompressorSizeType.Additional).FirstOrDefault();
                        SetCompressorModels();
                        CompressorUsed = 2;
                        ErrorCode = Math.Max(ErrorCode, CheckAdditionalFlowrates());
                        if (ErrorCode == 2 || HeatPumpData.Equals(default(HeatPumpData)))
                        {
                            ErrorCode = 0;
                            Console.WriteLine("Oro srautas netinkamas papildomam siurbliui.");
                            Console.WriteLine("Skaičiuojame su pagrindiniu siurbliu.");
                            HeatPumpData = VersoModels.Where(m => m.AhuSize == ahuSize && m.CompressorSizeType == CompressorSizeType.Default).FirstOrDefault();
                            UsageData.heatPumpSelected = 1;
                            SetCompressorModels();
                            CompressorUsed = 1;
                        }
                        CalculateCoolingMode();
                    }
                    break;
            }

            // Uses the static vp2 flag set at the top of this constructor. Any early return above
            // skips it.
            if (vp2) { CalculatePressureDrop(); }
        }

        #region Calculation Methods

        /// <summary>
        /// Solves the heating operating point with nested loops. The outer loop settles hotGasTemp,
        /// which caps the condensing range. The inner loop adjusts speed, compressor count, and
        /// condensing and evaporating temperatures until total compressor heat output is within 3 %
        /// of pReikalaujama. That demand is taken from the condenser solution and refreshed each
        /// time condTemp is solved. COP and all state stay in inherited fields.
        /// </summary>
        internal override void CalculateHeatingMode()
        {
            #region Check for errors
            // Heating cannot lower supply air temperature, so a target below the inlet ends with
            // ErrorCode 11 before any field is changed.
            if (UsageData.tAirOutSupply < UsageData.tAirInSupply) { ErrorCode = 11; return; }
            #endregion

            enabledCompressors = 1; //kompresorių skaičius skaičiavimo pradžioje
            // Starting guesses: evaporation 8 K below exhaust inlet air, hot gas 80 °C and every
            // compressor at maximum speed. evapTemp feeds T_cond_max in the first condensing
            // search, before any evaporator solve.
            evapTemp = UsageData.tAirInExhaust - 8;
            hotGasTemp = 80;
            speed = HeatPumpData.MaxSpeed;
            double oldHotGasTemp = hotGasTemp;
            // Tolerance on the hotGasTemp change between outer passes. It is 0.5 on the first pass
            // and widens by 0.1 per pass up to 1.5, where the loop condition also stops. The outer
            // loop therefore ends after about eleven passes even without convergence.
            double convFactor = 0.4;
            do
            {
                // On the first pass oldHotGasTemp equals hotGasTemp, so this adds nothing. Later
                // passes add 15 % of the previous change as a small overshoot to speed convergence.
                hotGasTemp += 0.15 * (hotGasTemp - oldHotGasTemp);
                // Keeps hot gas at least 13 K above supply inlet air. This keeps hotGasTemp − 3,
                // an upper bound of the condensing search, at or above its lower bound
                // tAirInSupply + 10. For example, with tAirInSupply 20 the floor is 33, giving an
                // upper bound of at least 30.
                hotGasTemp = Math.Max(hotGasTemp, UsageData.tAirInSupply + 5 + 5 + 3); //maža kondensacija kai įsiurbimo oro t >= 35 C Nr. 3321 + temperature minimum limit
                oldHotGasTemp = hotGasTemp;
                convFactor += 0.1;
                convFactor = Math.Min(1.5, convFactor);

                // Condenser duty at the lowest condensing temperature used, 10 K above supply
                // inlet. Results stay in Condenser, so its outlet temperature must be read before
                // the next call overwrites it.
                double supPowerMin = CondenserCapacityHeating(UsageData.tAirInSupply + 5 + 5);
                // If even this lowest duty heats supply air past the target, the target is raised
                // to what the coil gives and ErrorCode 9 is recorded. The calculation continues
                // with the new target, and later assignments in this method can replace the code.
                if (Condenser.InputData.AirParametersOut.Temperature.Value > UsageData.tAirOutSupply) { ErrorCode = 9; UsageData.tAirOutSupply = Condenser.InputData.AirParametersOut.Temperature.Value; }     //maža kondensacija kei įsiurbimo oro t >= 35 C Nr. 3321
                // Highest duty, at 3 K under hot gas but not above 70. If that still leaves the
                // air short of the target, the target is lowered to the coil outlet and ErrorCode
                // 10 is recorded in the same way.
                double supPowerMax = CondenserCapacityHeating(Math.Min(hotGasTemp - 3, 70)); //maksimali galia veikiant lygiam t_cond_max Nr. 3441 + temperature minimum limit
                if (Condenser.InputData.AirParametersOut.Temperature.Value < UsageData.tAirOutSupply) { ErrorCode = 10; UsageData.tAirOutSupply = Condenser.InputData.AirParametersOut.Temperature.Value; }

                // 0.02 while pReikalaujama is zero and 0.01 once a demand has been stored.
                double relTol = pReikalaujama == 0 ? 0.02 : 0.01;
                // The search runs from 10 K above supply inlet to the lowest of T_cond_max,
                // hotGasTemp − 3 and 65. T_cond_max reads evapTemp, so it uses the starting guess
                // or the previous pass's evaporating temperature.
                condTemp = NumMethods.RootFinding(t => CondTempCalcWinter(t), UsageData.tAirInSupply + 5 + 5, Math.Min(T_cond_max(), Math.Min(hotGasTemp - 3, 65)), relTol, true, true); //kondensatoriaus temperatūros apskaičiavimas ziemai Nr. 3441 + temperature minimum limit
                // The lookup expects the callback to have stored a value under the exact
                // temperature RootFinding returns. That value becomes the demand, and Clear
                // empties the table for the next search.
                pReikalaujama = ResultsTable[condTemp];
                ResultsTable.Clear();

                t_min = T_evap_min();
                // The upper end stays at least 6 K below exhaust inlet air. T_evap_min and
                // T_evap_max read the condTemp just solved, so this step must follow the condenser
                // solve.
                t_max = Math.Min(T_evap_max(), UsageData.tAirInExhaust - 6);
                evapTemp = NumMethods.RootFinding(t => EvapTempCalcWinter(t), t_min, t_max, 0.03, false, true);
                // A result equal to t_min means the search ended on its lower bound. One more
                // compressor is then enabled and the search repeated. Only one step happens per
                // outer pass, so going from one to three compressors takes two passes.
                if (evapTemp == t_min && enabledCompressors == 1 && HeatPumpData.Compressor[1] != string.Empty)
                {
                    enabledCompressors = 2;
                    evapTemp = NumMethods.RootFinding(t => EvapTempCalcWinter(t), t_min, t_max, 0.03, false, true);
                }
                else if (evapTemp == t_min && enabledCompressors == 2 && HeatPumpData.Compressor[2] != string.Empty)
                {
                    enabledCompressors = 3;
                    evapTemp = NumMethods.RootFinding(t => EvapTempCalcWinter(t), t_min, t_max, 0.03, false, true);
                }
                // Inner loop: repeats until heat output, cooling capacity plus input power, is
                // within 3 % of the demand. For demand 5000 W, an output of 5200 W gives 0.04 and
                // another pass, while 5100 W gives 0.02 and ends it.
                do
                {
                    #region Capacities calculation with minimum speed
                    // Sum adds all three array slots while only enabled compressors are
                    // recalculated, so each set of calls starts from ResetComprData.
                    ResetComprData();
                    // Compressor 0 gets voltage and net frequency 0, the others 400 and 50.
                    // CompressorCalc forwards these, together with phases 3, type 2, subcooling 5
                    // and superheat 6, only to SciComprCalc. They therefore matter only for
                    // manufacturers other than Gmcc, Hitachi and Highly.
                    CompressorCalc(HeatPumpData.Compressor[0], 0, 0, 3, 2, evapTemp, condTemp, 5, 6, HeatPumpData.MinSpeed[0], ref comprCapacity[0], ref comprInput[0], ref comprCurrent[0], ref refrFlow[0]);
                    if (enabledCompressors > 1)
                    {
                        CompressorCalc(HeatPumpData.Compressor[1], 400, 50, 3, 2, evapTemp, condTemp, 5, 6, HeatPumpData.MinSpeed[1], ref comprCapacity[1], ref comprInput[1], ref comprCurrent[1], ref refrFlow[1]);
                        if (enabledCompressors > 2) { CompressorCalc(HeatPumpData.Compressor[2], 400, 50, 3, 2, evapTemp, condTemp, 5, 6, HeatPumpData.MinSpeed[2], ref comprCapacity[2], ref comprInput[2], ref comprCurrent[2], ref refrFlow[2]); }
                    }
                    // Heat delivered equals cooling capacity plus compressor input, here at
                    // minimum speed for every enabled compressor.
                    double capacity0 = comprCapacity.Sum() + comprInput.Sum();
                    #endregion Capacities calculation with minimum speed

                    #region Capacities calculation with maximum speed
                    ResetComprData();
                    CompressorCalc(HeatPumpData.Compressor[0], 0, 0, 3, 2, evapTemp, condTemp, 5, 6, HeatPumpData.MaxSpeed[0], ref comprCapacity[0], ref comprInput[0], ref comprCurrent[0], ref refrFlow[0]);
                    if (enabledCompressors > 1)
                    {
                        CompressorCalc(HeatPumpData.Compressor[1], 400, 50, 3, 2, evapTemp, condTemp, 5, 6, HeatPumpData.MaxSpeed[1], ref comprCapacity[1], ref comprInput[1], ref comprCurrent[1], ref refrFlow[1]);
                        if (enabledCompressors > 2) { CompressorCalc(HeatPumpData.Compressor[2], 400, 50, 3, 2, evapTemp, condTemp, 5, 6, HeatPumpData.MaxSpeed[2], ref comprCapacity[2], ref comprInput[2], ref comprCurrent[2], ref refrFlow[2]); }
                    }
                    double capacity1 = comprCapacity.Sum() + comprInput.Sum();
                    #endregion Capacities calculation with maximum speed

                    #region Resources check
                    // Automatic selection (0) with the Default set switches when even maximum
                    // speed covers less than 98 % of demand, provided an Additional entry exists.
                    // For example, 4850 W against 5000 W gives 0.97 and returns ErrorCode 1 for
                    // the constructor's retry. The check runs on every inner pass.
                    if (capacity1 / pReikalaujama < 0.98 && UsageData.heatPumpSelected == 0 && CompressorUsed == 1 && VersoModels.Count(m => m.AhuSize == HeatPumpData.AhuSize && m.CompressorSizeType == CompressorSizeType.Additional) > 0)
                    {
                        ErrorCode = 1; //1 jeigu papildomas siurblys galimas ir bazinio nepakanka pagal paslauga - papildomo pasirinkimo pašalinimas Nr. 3412
                        return;
                    }
                    // Even minimum speed overshoots the demand. Speeds are pinned to MinSpeed, and
                    // the condensing temperature is re-solved with CondTempCalcWinterBad between
                    // max(T_cond_min, supply inlet + 6) and min(T_cond_max, hotGasTemp − 3). The
                    // stored value replaces the demand.
                    if (capacity0 > pReikalaujama) //kai greitis yra per didelis → taikyk minimalų greitį
                    {
                        speed = HeatPumpData.MinSpeed;
                        t_min = Math.Max(T_cond_min(), UsageData.tAirInSupply + 5 + 1);
                        t_max = Math.Min(T_cond_max(), hotGasTemp - 3);
                        condTemp = NumMethods.RootFinding(t => CondTempCalcWinterBad(t), t_min, t_max, 0.03, true, true);
                        pReikalaujama = ResultsTable[condTemp];
                        ResultsTable.Clear();
                    }
                    else if (capacity1 < pReikalaujama && enabledCompressors == HeatPumpData.Compressor.Count(s => s != "")) //kai kompresoriaus galios neužteks poreikiui patenkinti → taikyk maksimalų leidžiamą greitį
                    {
                        // Maximum speed falls short with every listed compressor running, so
                        // speeds are pinned to MaxSpeed and the condenser solve is repeated the
                        // same way. The count covers non-empty model names, so with fewer
                        // compressors enabled this branch is skipped.
                        speed = HeatPumpData.MaxSpeed;
                        t_min = Math.Max(T_cond_min(), UsageData.tAirInSupply + 5 + 1);
                        t_max = Math.Min(T_cond_max(), hotGasTemp - 3);
                        condTemp = NumMethods.RootFinding(t => CondTempCalcWinterBad(t), t_min, t_max, 0.03, true, true);
                        pReikalaujama = ResultsTable[condTemp];
                        ResultsTable.Clear();
                    }
                    else
                    {
                        // Demand now lies between the two speed limits. ErrorCode 3 is set when,
                        // with all compressors on, the condenser's lowest duty still exceeds the
                        // maximum output. ErrorCode 4 is set when its highest duty stays below the
                        // minimum output.
                        if (supPowerMin > capacity1 && enabledCompressors == HeatPumpData.Compressor.Count(s => s != ""))
                        {
                            ErrorCode = 3;
                            return;
                        }
                        if (supPowerMax < capacity0) //įpūtimo orą reikia šildyti sekcija (t2out < maksimalios t2out)
                        {
                            ErrorCode = 4;
                            return;
                        }
                        #endregion Resources check

                        #region Initial approximation before secant method
                        ResetComprData();
                        CompressorCalc(HeatPumpData.Compressor[0], 0, 0, 3, 2, evapTemp, condTemp, 5, 6, HeatPumpData.MaxSpeed[0], ref comprCapacity[0], ref comprInput[0], ref comprCurrent[0], ref refrFlow[0]);

                        // Initial compressor count: start from compressor 0 at maximum speed and
                        // add compressors until output exceeds demand by more than 1000 W. For
                        // demand 4000 W, 4800 W from one compressor is only 800 over, so a second
                        // is tried; 6000 W from both is 2000 over, so two are used. If two still
                        // fall short and a third exists, three are used without calculating it.
                        double Q_c_max = comprCapacity.Sum() + comprInput.Sum();
                        if (Q_c_max - pReikalaujama > 1000) { enabledCompressors = 1; } //įjungiamas vienas kompresorius pradiniam paieškos žingsniui
                        else if (HeatPumpData.Compressor[1] != string.Empty)
                        {
                            CompressorCalc(HeatPumpData.Compressor[1], 400, 50, 3, 2, evapTemp, condTemp, 5, 6, HeatPumpData.MaxSpeed[1], ref comprCapacity[1], ref comprInput[1], ref comprCurrent[1], ref refrFlow[1]);
                            Q_c_max = comprCapacity.Sum() + comprInput.Sum();
                            if (Q_c_max - pReikalaujama > 1000) { enabledCompressors = 2; } //įjungiami du kompresoriai pradiniam paieškos žingsniui
                            else if (HeatPumpData.Compressor[2] != string.Empty) { enabledCompressors = 3; } //įjungiami trys kompresoriai pradiniam paieškos žingsniui
                            else { enabledCompressors = 2; }
                        }
                        else { enabledCompressors = 1; }

                        // load is the fraction of the way from minimum to maximum speed, found by
                        // RootFinding on [0, 1] with LoadCalcWinter.
                        load = NumMethods.RootFinding(s => LoadCalcWinter(s), 0, 1, 0.001, true, true);
                        // Each compressor's speed is interpolated linearly: with MinSpeed 30,
                        // MaxSpeed 90 and load 0.25, the speed is 30 + 60 × 0.25 = 45. Zip pairs
                        // the two arrays by index and stops at the shorter one.
                        speed = Enumerable.Zip(HeatPumpData.MinSpeed, HeatPumpData.MaxSpeed, (x, y) => x + (y - x) * load).ToArray();
                        #endregion Initial approximation before secant method
                    }

                    t_min = T_evap_min();
                    t_max = Math.Min(T_evap_max(), UsageData.tAirInExhaust - 6);
                    // The evaporator is re-solved for the speeds chosen by whichever branch ran
                    // above.
                    evapTemp = NumMethods.RootFinding(t => EvapTempCalcWinter(t), t_min, t_max, 0.03, false, true);

                    #region Capacities consumption calculation
                    // Capacities at the chosen speeds. These sums drive the inner loop test, the
                    // next outer pass and the printed results.
                    ResetComprData();
                    CompressorCalc(HeatPumpData.Compressor[0], 0, 0, 3, 2, evapTemp, condTemp, 5, 6, speed[0], ref comprCapacity[0], ref comprInput[0], ref comprCurrent[0], ref refrFlow[0]);
                    if (enabledCompressors > 1)
                    {
                        CompressorCalc(HeatPumpData.Compressor[1], 400, 50, 3, 2, evapTemp, condTemp, 5, 6, speed[1], ref comprCapacity[1], ref comprInput[1], ref comprCurrent[1], ref refrFlow[1]);
                        if (enabledCompressors > 2) { CompressorCalc(HeatPumpData.Compressor[2], 400, 50, 3, 2, evapTemp, condTemp, 5, 6, speed[2], ref comprCapacity[2], ref comprInput[2], ref comprCurrent[2], ref refrFlow[2]); }
                    }

                    Console.WriteLine("");
                    Console.WriteLine("speed = {0} Hz, t_evap = {1} °C", string.Join("+", speed.Take(enabledCompressors)), evapTemp);
                    Console.WriteLine("Q_compr_h = {0} W, Q_cond = {1} W", (comprCapacity.Sum() + comprInput.Sum()), Condenser.UsageDataFreon.CoilCapacity);
                    Console.WriteLine("Q_compr_c = {0} W, Q_evap = {1} W", comprCapacity.Sum(), Evaporator.UsageDataFreon.CoilCapacity);
                    Console.WriteLine("refr_flow = {0} kg/s", refrFlow.Sum());
                    #endregion Capacities consumption calculation
                } while (Math.Abs((comprCapacity.Sum() + comprInput.Sum() - pReikalaujama) / pReikalaujama) > 0.03);
                // Recording the value before CalculateHotGasTemp lets the outer test, and the next
                // pass's extrapolation, use the change this pass produced. For example, 80
                // recalculated to 70 differs by 10, more than any tolerance, and the next pass
                // starts from 70 + 0.15 × (−10) = 68.5.
                oldHotGasTemp = hotGasTemp;
                CalculateHotGasTemp();
                Console.WriteLine("******************************************************************\n");
            } while (Math.Abs(hotGasTemp - oldHotGasTemp) > convFactor && convFactor < 1.5);

            Console.WriteLine("");
            Console.WriteLine("1. Qh = {0} W", (comprCapacity.Sum() + comprInput.Sum()));
            // COP is heat delivered over input power, so 4000 W against 1000 W gives 4.
            COP = (comprCapacity.Sum() + comprInput.Sum()) / comprInput.Sum();
            Console.WriteLine("2. COP = {0}", COP);
            Console.WriteLine("3. Temp. efektyvumas ziema = ?");
            // In heating the supply air passes the condenser and the exhaust air passes the
            // evaporator, so section 4 reports Condenser and section 5 Evaporator. Cooling swaps
            // them.
            Console.WriteLine("4. Tiekiamo oro parametrai:");
            Console.WriteLine("\t4.1. q = {0} m³/h, v = {1} m/s;", Condenser.UsageData.AirVolFlowrate, Condenser.FreonResults.AirVelocity);
            Console.WriteLine("\t4.2. P = {0} W;", Condenser.UsageData.CoilCapacity);
            Console.WriteLine("\t4.3. Prieš šilumokaitį {0} °C {1} %, po šilumokaičio {2} °C {3} %;", Condenser.InputData.AirParametersIn.Temperature, Condenser.InputData.AirParametersIn.RelHumidity, Condenser.InputData.AirParametersOut.Temperature, Condenser.InputData.AirParametersOut.RelHumidity);
            Console.WriteLine("\t4.4. Šilumokaičio slėgio nuostoliai {0} Pa;", Condenser.FreonResults.CalculatedAirWetPressureDrop);
            Console.WriteLine("Kondensatoriaus kodas {0}", Condenser.FreonResults.CoilNomenclature);
            Console.WriteLine("5. Šalinamo oro parametrai:");
            Console.WriteLine("\t5.1. {0} m³/h, {1} m/s;", Evaporator.UsageData.AirVolFlowrate, Evaporator.FreonResults.AirVelocity);
            Console.WriteLine("\t5.2. {0} W;", Evaporator.UsageData.CoilCapacity);
            Console.WriteLine("\t5.3. Prieš šilumokaitį {0} °C {1} %, po šilumokaičio {2} °C {3} %;", Evaporator.InputData.AirParametersIn.Temperature, Evaporator.InputData.AirParametersIn.RelHumidity, Evaporator.InputData.AirParametersOut.Temperature, Evaporator.InputData.AirParametersOut.RelHumidity);
            Console.WriteLine("\t5.4. Šilumokaičio slėgio nuostoliai {0} Pa;", Evaporator.FreonResults.CalculatedAirWetPressureDrop);
            Console.WriteLine("\t5.5. Kondensatas {0} kg/h;", Evaporator.UsageData.CondensateFlowRate);
            Console.WriteLine("Garintuvo kodas {0}", Evaporator.FreonResults.CoilNomenclature);
            Console.WriteLine("Paskirstytojo kodas {0}", Evaporator.FreonResults.DistributorCode);
            Console.WriteLine("6. Šaltnešio parametrai:");
            Console.WriteLine("\t6.1. {0};", Evaporator.UsageDataFreon.RefrigerantType);
            Console.WriteLine("\t6.2. {0};", Evaporator.UsageDataFreon.StepsConfiguration);
            Console.WriteLine("\t6.3. {0} kg;", string.Join("+", HeatPumpData.FreonMass.Select(p => p.ToString()).ToArray()));
            Console.WriteLine("\t6.4. Kondensacijos temperatūra {0} °C, išgarinimo temperatūra {1} °C;", Evaporator.UsageDataFreon.CondensationTemperature, Evaporator.UsageDataFreon.EvaporationTemperature);
            Console.WriteLine("7. Šilumos siurblio parametrai:");
            Console.WriteLine("\t7.1. Modelis: {0}", string.Join(" ", HeatPumpData.Compressor.Where(s => s != "")));
            Console.WriteLine("\t7.2. Kompresorių kiekis {0};", HeatPumpData.Compressor.Count(s => s != ""));
            Console.WriteLine("\t7.3. Elektrinė galia {0} kW;", 0.001 * comprInput.Sum());
            Console.WriteLine("\t7.4. Įtampa;");
            Console.WriteLine("\t7.5. Didžiausia srovė {0} A;", HeatPumpData.MaxCurrent);
            Console.WriteLine("\n");
        }

        /// <summary>
        /// Solves the cooling operating point with the same nested structure as heating. Here the
        /// demand is the evaporator duty solved from the evaporating temperature, and the inner
        /// loop matches compressor cooling capacity alone within 3 %. The condensing temperature is
        /// fitted to the exhaust-side condenser. When the compressor cannot be matched to it,
        /// hotGasTemp shifts by 2 K or the supply target by 0.2 K, and the outer loop tries again.
        /// </summary>
        internal override void CalculateCoolingMode()
        {
            #region Check for errors
            // Cooling cannot warm supply air, so a target above the inlet gives ErrorCode 11
            // before any field is changed.
            if (UsageData.tAirOutSupply > UsageData.tAirInSupply) { ErrorCode = 11; return; }
            #endregion

            enabledCompressors = 1; //kompresorių skaičius skaičiavimo pradžioje
            // Starting guesses: evaporating 15 K under supply inlet but not below −15, condensing
            // 10 K above exhaust inlet, hot gas 80 °C and maximum speed.
            evapTemp = Math.Max(UsageData.tAirInSupply - 15, -15);
            condTemp = UsageData.tAirInExhaust + 5 + 5;
            hotGasTemp = 80;
            speed = HeatPumpData.MaxSpeed;
            double oldHotGasTemp = hotGasTemp;
            double convFactor = 0.4;    //20211223 Nr. 3437
            do
            {
                // Same 15 % extrapolation of the last hotGasTemp change as in heating, without the
                // minimum hot gas floor.
                hotGasTemp += 0.15 * (hotGasTemp - oldHotGasTemp);
                oldHotGasTemp = hotGasTemp;
                convFactor += 0.1;
                convFactor = Math.Min(1.5, convFactor);

                // EvaporatorCapacity leaves its results in Evaporator, so the outlet temperature
                // is read right after each call. This call uses tAirInSupply − 6 and
                // min(hotGasTemp − 3, 70). If its outlet air is already colder than the target,
                // the target is raised to that outlet and ErrorCode 7 is recorded.
                double supPowerMin = EvaporatorCapacity(UsageData.tAirInSupply - 6, Math.Min(hotGasTemp - 3, 70));    //2021117 Nr. 4441/3412 + temperature minimum limit
                if (Evaporator.InputData.AirParametersOut.Temperature.Value < UsageData.tAirOutSupply) { ErrorCode = 7; UsageData.tAirOutSupply = Evaporator.InputData.AirParametersOut.Temperature.Value; }     //2021117 Nr. 4441/3412/3441/3437
                // Second call with −15 and exhaust inlet + 10. If its outlet stays warmer than the
                // target, the target is lowered and ErrorCode 8 is recorded. Neither code stops
                // the calculation.
                double supPowerMax = EvaporatorCapacity(-15, UsageData.tAirInExhaust + 5 + 5);   //2021117 Nr. 4441 + temperature minimum limit
                if (Evaporator.InputData.AirParametersOut.Temperature.Value > UsageData.tAirOutSupply) { ErrorCode = 8; UsageData.tAirOutSupply = Evaporator.InputData.AirParametersOut.Temperature.Value; }     //2021117 Nr. 4441/3412/3441/3437
                double relTol = pReikalaujama == 0 ? 0.02 : 0.01;
                // The evaporating temperature is searched from T_evap_min up to 7 K under supply
                // inlet. T_evap_min reads condTemp, which is the starting guess on the first pass
                // and the last solved value later. The value stored under the root becomes the
                // demand.
                evapTemp = NumMethods.RootFinding(t => EvapTempCalcSummer(t), T_evap_min(), UsageData.tAirInSupply - 6 - 1, relTol, false, true);
                pReikalaujama = ResultsTable[evapTemp];
                ResultsTable.Clear();

                // Condensing range: at least 6 K above exhaust inlet air and the envelope minimum,
                // at most hotGasTemp − 3 and the envelope maximum.
                t_min = Math.Max(T_cond_min(), UsageData.tAirInExhaust + 5 + 1);    //2021117 Nr. 3441
                t_max = Math.Min(T_cond_max(), hotGasTemp - 3);

                // Condenser duty at each end of that range, compared below with the compressors'
                // heat output at the same ends.
                double Q_c_sup_minPwr = CondenserCapacityCooling(t_min);
                double Q_c_sup_maxPwr = CondenserCapacityCooling(t_max);

                #region Capacities calculation at condensing limits
                ResetComprData();
                // capacity1 is the heat output with every enabled compressor at minimum speed
                // while condensing at the top of the range.
                CompressorCalc(HeatPumpData.Compressor[0], 0, 0, 3, 2, evapTemp, t_max, 5, 6, HeatPumpData.MinSpeed[0], ref comprCapacity[0], ref comprInput[0], ref comprCurrent[0], ref refrFlow[0]);
                if (enabledCompressors > 1)
                {
                    CompressorCalc(HeatPumpData.Compressor[1], 400, 50, 3, 2, evapTemp, t_max, 5, 6, HeatPumpData.MinSpeed[1], ref comprCapacity[1], ref comprInput[1], ref comprCurrent[1], ref refrFlow[1]);
                    if (enabledCompressors > 2) { CompressorCalc(HeatPumpData.Compressor[2], 400, 50, 3, 2, evapTemp, t_max, 5, 6, HeatPumpData.MinSpeed[2], ref comprCapacity[2], ref comprInput[2], ref comprCurrent[2], ref refrFlow[2]); }   //20211115 Nr. 4443
                }
                double capacity1 = comprCapacity.Sum() + comprInput.Sum();

                ResetComprData();
                // Maximum speed at the bottom of the range. Its sums are read directly by the next
                // test rather than stored.
                CompressorCalc(HeatPumpData.Compressor[0], 0, 0, 3, 2, evapTemp, t_min, 5, 6, HeatPumpData.MaxSpeed[0], ref comprCapacity[0], ref comprInput[0], ref comprCurrent[0], ref refrFlow[0]);
                if (enabledCompressors > 1)
                {
                    CompressorCalc(HeatPumpData.Compressor[1], 400, 50, 3, 2, evapTemp, t_min, 5, 6, HeatPumpData.MaxSpeed[1], ref comprCapacity[1], ref comprInput[1], ref comprCurrent[1], ref refrFlow[1]);
                    if (enabledCompressors > 2) { CompressorCalc(HeatPumpData.Compressor[2], 400, 50, 3, 2, evapTemp, t_min, 5, 6, HeatPumpData.MaxSpeed[2], ref comprCapacity[2], ref comprInput[2], ref comprCurrent[2], ref refrFlow[2]); }   //20211115 Nr. 4443
                }
                #endregion Capacities calculation at condensing limits

                // Even maximum output at the lowest condensing temperature is below the
                // condenser's duty there. Demand resets, hotGasTemp drops 2 K, and one more
                // compressor is enabled or, with all running, the target drops 0.2 K. The 2 K step
                // exceeds every tolerance, so the outer loop continues until its tolerance reaches
                // 1.5, and the next pass extrapolates a further 0.15 × −2 = −0.3 K.
                if (comprCapacity.Sum() + comprInput.Sum() < Q_c_sup_minPwr)
                {
                    pReikalaujama = 0;
                    hotGasTemp -= 2;
                    if (enabledCompressors < HeatPumpData.Compressor.Count(s => s != ""))
                    {
                        enabledCompressors++;
                    }
                    else
                    {
                        UsageData.tAirOutSupply -= 0.2;
                    }
                }
                else if (capacity1 > Q_c_sup_maxPwr) //maža kondensacija kai įsiurbimo oro t >= 35 C Nr. 3321
                {
                    // Minimum output at the highest condensing temperature is still more heat than
                    // the condenser takes there. Demand resets and hotGasTemp rises 2 K, which can
                    // raise the top of the range on the next pass.
                    pReikalaujama = 0;
                    hotGasTemp += 2;
                }
                else
                {
                    // A result at t_max means the search stopped at its upper bound. One more
                    // compressor is then enabled for a single repeat, at most one step per outer
                    // pass.
                    condTemp = NumMethods.RootFinding(t => CondTempCalcSummer(t), t_min, t_max, 0.03, true, true);
                    if (condTemp == t_max && enabledCompressors == 1 && HeatPumpData.Compressor[1] != string.Empty)
                    {
                        enabledCompressors = 2;
                        condTemp = NumMethods.RootFinding(t => CondTempCalcSummer(t), t_min, t_max, 0.03, true, true);
                    }
                    else if (condTemp == t_max && enabledCompressors == 2 && HeatPumpData.Compressor[2] != string.Empty)
                    {
                        enabledCompressors = 3;
                        condTemp = NumMethods.RootFinding(t => CondTempCalcSummer(t), t_min, t_max, 0.03, true, true);
                    }
                    // Inner loop, ended by the 3 % test on cooling capacity or by the break below
                    // when condensing cannot be matched.
                    do
                    {
                        #region Capacities calculation with minimum speed
                        ResetComprData();
                        CompressorCalc(HeatPumpData.Compressor[0], 0, 0, 3, 2, evapTemp, condTemp, 5, 6, HeatPumpData.MinSpeed[0], ref comprCapacity[0], ref comprInput[0], ref comprCurrent[0], ref refrFlow[0]);
                        if (enabledCompressors > 1)
                        {
                            CompressorCalc(HeatPumpData.Compressor[1], 400, 50, 3, 2, evapTemp, condTemp, 5, 6, HeatPumpData.MinSpeed[1], ref comprCapacity[1], ref comprInput[1], ref comprCurrent[1], ref refrFlow[1]);
                            if (enabledCompressors > 2) { CompressorCalc(HeatPumpData.Compressor[2], 400, 50, 3, 2, evapTemp, condTemp, 5, 6, HeatPumpData.MinSpeed[2], ref comprCapacity[2], ref comprInput[2], ref comprCurrent[2], ref refrFlow[2]); }
                        }
                        // Cooling capacities only; input power is left out because the demand here
                        // is evaporator duty.
                        double coolingCapacity0 = comprCapacity.Sum();
                        #endregion Capacities calculation with minimum speed

                        #region Capacities calculation with maximum speed
                        ResetComprData();
                        CompressorCalc(HeatPumpData.Compressor[0], 0, 0, 3, 2, evapTemp, condTemp, 5, 6, HeatPumpData.MaxSpeed[0], ref comprCapacity[0], ref comprInput[0], ref comprCurrent[0], ref refrFlow[0]);
                        if (enabledCompressors > 1)
                        {
                            CompressorCalc(HeatPumpData.Compressor[1], 400, 50, 3, 2, evapTemp, condTemp, 5, 6, HeatPumpData.MaxSpeed[1], ref comprCapacity[1], ref comprInput[1], ref comprCurrent[1], ref refrFlow[1]);
                            if (enabledCompressors > 2) { CompressorCalc(HeatPumpData.Compressor[2], 400, 50, 3, 2, evapTemp, condTemp, 5, 6, HeatPumpData.MaxSpeed[2], ref comprCapacity[2], ref comprInput[2], ref comprCurrent[2], ref refrFlow[2]); }
                        }
                        double coolingCapacity1 = comprCapacity.Sum();
                        #endregion Capacities calculation with maximum speed

                        #region Resources check
                        // Same 98 % switch to the Additional set as in heating, applied to cooling
                        // capacity at maximum speed.
                        if (coolingCapacity1 / pReikalaujama < 0.98 && UsageData.heatPumpSelected == 0 && CompressorUsed == 1 && VersoModels.Count(m => m.AhuSize == HeatPumpData.AhuSize && m.CompressorSizeType == CompressorSizeType.Additional) > 0)
                        {
                            ErrorCode = 1; //1 jeigu papildomas siurblys galimas ir bazinio nepakanka pagal paslauga - papildomo pasirinkimo pašalinimas Nr. 3412
                            return;
                        }
                        // Even minimum speed overshoots. Speeds are pinned to MinSpeed, and the
                        // evaporating temperature is re-solved with EvapTempCalcSummerBad up to 7
                        // K under supply inlet; the stored value replaces the demand.
                        if (coolingCapacity0 > pReikalaujama) //kai greitis yra per didelis → taikyk minimalų greitį
                        {
                            speed = HeatPumpData.MinSpeed;
                            t_min = T_evap_min();
                            t_max = Math.Min(T_evap_max(), UsageData.tAirInSupply - 6 - 1);
                            evapTemp = NumMethods.RootFinding(t => EvapTempCalcSummerBad(t), t_min, t_max, 0.03, false, true);
                            pReikalaujama = ResultsTable[evapTemp];
                            ResultsTable.Clear();
                        }
                        else if (coolingCapacity1 < pReikalaujama && enabledCompressors == HeatPumpData.Compressor.Count(s => s != "")) //kai kompresoriaus galios neužteks poreikiui patenkinti → taikyk maksimalų leidžiamą greitį
                        {
                            // Maximum speed falls short with every listed compressor running.
                            // Speeds are pinned to MaxSpeed and the evaporator solve is repeated
                            // the same way.
                            speed = HeatPumpData.MaxSpeed;
                            t_min = T_evap_min();
                            t_max = Math.Min(T_evap_max(), UsageData.tAirInSupply - 6 - 1);
                            evapTemp = NumMethods.RootFinding(t => EvapTempCalcSummerBad(t), t_min, t_max, 0.03, false, true);
                            pReikalaujama = ResultsTable[evapTemp];
                            ResultsTable.Clear();
                        }
                        else
                        {
                            // ErrorCode 5 is set when, with every compressor on, supPowerMin
                            // exceeds maximum cooling output. ErrorCode 6 is set when supPowerMax
                            // stays below minimum output.
                            if (supPowerMin > coolingCapacity1 && enabledCompressors == HeatPumpData.Compressor.Count(s => s != "")) { ErrorCode = 5; return; }
                            if (supPowerMax < coolingCapacity0)
                            {
                                ErrorCode = 6;
                                return;
                            }
                            #endregion Resources check

                            #region Initial approximation before secant method
                            ResetComprData();
                            CompressorCalc(HeatPumpData.Compressor[0], 0, 0, 3, 2, evapTemp, condTemp, 5, 6, HeatPumpData.MaxSpeed[0], ref comprCapacity[0], ref comprInput[0], ref comprCurrent[0], ref refrFlow[0]);

                            // Same compressor count guess as in heating, with cooling capacity
                            // alone compared to the demand.
                            double Q_c_max = comprCapacity.Sum();     //2021116 Nr. 3437
                            if (Q_c_max - pReikalaujama > 1000) { enabledCompressors = 1; } //įjungiamas vienas kompresorius pradiniam paieškos žingsniui
                            else if (HeatPumpData.Compressor[1] != string.Empty)
                            {
                                CompressorCalc(HeatPumpData.Compressor[1], 400, 50, 3, 2, evapTemp, condTemp, 5, 6, HeatPumpData.MaxSpeed[1], ref comprCapacity[1], ref comprInput[1], ref comprCurrent[1], ref refrFlow[1]);
                                Q_c_max = comprCapacity.Sum();      //2021116 Nr. 3437
                                if (Q_c_max - pReikalaujama > 1000) { enabledCompressors = 2; } //įjungiami du kompresoriai pradiniam paieškos žingsniui
                                else if (HeatPumpData.Compressor[2] != string.Empty) { enabledCompressors = 3; } //įjungiami trys kompresoriai pradiniam paieškos žingsniui
                                else { enabledCompressors = 2; }
                            }
                            else { enabledCompressors = 1; }

                            load = NumMethods.RootFinding(s => LoadCalcSummer(s), 0, 1, 0.001, true, true);
                            speed = Enumerable.Zip(HeatPumpData.MinSpeed, HeatPumpData.MaxSpeed, (x, y) => x + (y - x) * load).ToArray();
                            #endregion

                            // The evaporator is re-solved for the interpolated speeds, between 3 K
                            // under the current value and 7 K under supply inlet. The table is
                            // cleared without a lookup, so the earlier demand is kept.
                            evapTemp = NumMethods.RootFinding(t => EvapTempCalcSummer(t), evapTemp - 3, UsageData.tAirInSupply - 6 - 1, 0.03, false, true);
                            ResultsTable.Clear();
                        }

                        // Condensing limits and capacities are recomputed after every branch,
                        // because evapTemp and speed may have changed and both limit functions
                        // read evapTemp.
                        t_min = Math.Max(T_cond_min(), UsageData.tAirInExhaust + 5 + 1);    //2021117 Nr. 3441
                        t_max = Math.Min(T_cond_max(), hotGasTemp - 3);

                        Q_c_sup_minPwr = CondenserCapacityCooling(t_min);
                        Q_c_sup_maxPwr = CondenserCapacityCooling(t_max);

                        #region Capacities calculation at condensing limits
                        ResetComprData();
                        CompressorCalc(HeatPumpData.Compressor[0], 0, 0, 3, 2, evapTemp, t_max, 5, 6, HeatPumpData.MinSpeed[0], ref comprCapacity[0], ref comprInput[0], ref comprCurrent[0], ref refrFlow[0]);
                        if (enabledCompressors > 1)
                        {
                            CompressorCalc(HeatPumpData.Compressor[1], 400, 50, 3, 2, evapTemp, t_max, 5, 6, HeatPumpData.MinSpeed[1], ref comprCapacity[1], ref comprInput[1], ref comprCurrent[1], ref refrFlow[1]);
                            if (enabledCompressors > 2) { CompressorCalc(HeatPumpData.Compressor[2], 400, 50, 3, 2, evapTemp, t_max, 5, 6, HeatPumpData.MinSpeed[2], ref comprCapacity[2], ref comprInput[2], ref comprCurrent[2], ref refrFlow[2]); }   //20211115 Nr. 4443
                        }
                        // Minimum-speed heat output at the top of the range, reused by the test
                        // below.
                        capacity1 = comprCapacity.Sum() + comprInput.Sum();

                        ResetComprData();
                        CompressorCalc(HeatPumpData.Compressor[0], 0, 0, 3, 2, evapTemp, t_min, 5, 6, HeatPumpData.MaxSpeed[0], ref comprCapacity[0], ref comprInput[0], ref comprCurrent[0], ref refrFlow[0]);
                        if (enabledCompressors > 1)
                        {
                            CompressorCalc(HeatPumpData.Compressor[1], 400, 50, 3, 2, evapTemp, t_min, 5, 6, HeatPumpData.MaxSpeed[1], ref comprCapacity[1], ref comprInput[1], ref comprCurrent[1], ref refrFlow[1]);
                            if (enabledCompressors > 2) { CompressorCalc(HeatPumpData.Compressor[2], 400, 50, 3, 2, evapTemp, t_min, 5, 6, HeatPumpData.MaxSpeed[2], ref comprCapacity[2], ref comprInput[2], ref comprCurrent[2], ref refrFlow[2]); }   //20211115 Nr. 4443
                        }
                        #endregion

                        // Minimum speed still rejects more heat than the condenser takes at the
                        // top of its range. condTemp is pinned to that top, the target rises 0.2
                        // K, demand resets and the inner loop is left. CalculateHotGasTemp then
                        // runs, and the outer loop decides whether to repeat.
                        if (capacity1 > Q_c_sup_maxPwr)
                        {
                            condTemp = Math.Min(T_cond_max(), hotGasTemp - 3);  //maža kondensacija kai įsiurbimo oro t >= 35 C Nr. 3321
                            UsageData.tAirOutSupply += 0.2; //20211130 Nr. 3437 + limitas;
                            pReikalaujama = 0;
                            break;
                        }

                        // Condensing temperature fitted within the range for the current speeds
                        // and evaporating temperature; the capacities below use it.
                        condTemp = NumMethods.RootFinding(t => CondTempCalcSummer(t), t_min, t_max, 0.03, true, true);

                        #region Capacities consumption calculation
                        ResetComprData();
                        CompressorCalc(HeatPumpData.Compressor[0], 0, 0, 3, 2, evapTemp, condTemp, 5, 6, speed[0], ref comprCapacity[0], ref comprInput[0], ref comprCurrent[0], ref refrFlow[0]);
                        if (enabledCompressors > 1)
                        {
                            CompressorCalc(HeatPumpData.Compressor[1], 400, 50, 3, 2, evapTemp, condTemp, 5, 6, speed[1], ref comprCapacity[1], ref comprInput[1], ref comprCurrent[1], ref refrFlow[1]);
                            if (enabledCompressors > 2) { CompressorCalc(HeatPumpData.Compressor[2], 400, 50, 3, 2, evapTemp, condTemp, 5, 6, speed[2], ref comprCapacity[2], ref comprInput[2], ref comprCurrent[2], ref refrFlow[2]); }   //20211115 Nr. 4443
                        }

                        Console.WriteLine("");
                        Console.WriteLine("speed = {0} Hz, t_evap = {1} °C", string.Join("+", speed.Take(enabledCompressors)), evapTemp);
                        Console.WriteLine("Q_compr_h = {0} W, Q_cond = {1} W", (comprCapacity.Sum() + comprInput.Sum()), Condenser.UsageDataFreon.CoilCapacity);
                        Console.WriteLine("Q_compr_c = {0} W, Q_evap = {1} W", comprCapacity.Sum(), Evaporator.UsageDataFreon.CoilCapacity);
                        Console.WriteLine("refr_flow = {0} kg/s", refrFlow.Sum());
                        #endregion
                    } while (Math.Abs((comprCapacity.Sum() - pReikalaujama) / pReikalaujama) > 0.03);
                    CalculateHotGasTemp();
                    Console.WriteLine("******************************************************************\n");
                }
            } while (Math.Abs(hotGasTemp - oldHotGasTemp) > convFactor && convFactor < 1.5);

            Console.WriteLine("");
            Console.WriteLine("1. Qh = {0} W", (comprCapacity.Sum() + comprInput.Sum()));
            // EER is cooling capacity over input power, so 3000 W against 1000 W gives 3.
            EER = comprCapacity.Sum() / comprInput.Sum();
            Console.WriteLine("2. EER = {0}", EER);
            Console.WriteLine("3. Temp. efektyvumas vasara = ?");
            Console.WriteLine("4. Tiekiamo oro parametrai:");
            Console.WriteLine("\t4.1. {0} m³/h, {1} m/s;", Evaporator.UsageData.AirVolFlowrate, Evaporator.FreonResults.AirVelocity);
            Console.WriteLine("\t4.2. {0} W;", Evaporator.UsageData.CoilCapacity);
            Console.WriteLine("\t4.3. Prieš šilumokaitį {0} °C {1} %, po šilumokaičio {2} °C {3} %;", Evaporator.InputData.AirParametersIn.Temperature, Evaporator.InputData.AirParametersIn.RelHumidity, Evaporator.InputData.AirParametersOut.Temperature, Evaporator.InputData.AirParametersOut.RelHumidity);
            Console.WriteLine("\t4.4. Šilumokaičio slėgio nuostoliai {0} Pa;", Evaporator.FreonResults.CalculatedAirWetPressureDrop);
            Console.WriteLine("\t4.5. Kondensatas {0} kg/h;", Evaporator.UsageData.CondensateFlowRate);
            Console.WriteLine("Garintuvo kodas {0}", Evaporator.FreonResults.CoilNomenclature);
            Console.WriteLine("Paskirstytojo kodas {0}", Evaporator.FreonResults.DistributorCode);
            Console.WriteLine("5. Šalinamo oro parametrai:");
            Console.WriteLine("\t5.1. {0} m³/h, {1} m/s;", Condenser.UsageData.AirVolFlowrate, Condenser.FreonResults.AirVelocity);
            Console.WriteLine("\t5.2. {0} W;", Condenser.UsageData.CoilCapacity);
            Console.WriteLine("\t5.3. Prieš šilumokaitį {0} °C {1} %, po šilumokaičio {2} °C {3} %;", Condenser.InputData.AirParametersIn.Temperature, Condenser.InputData.AirParametersIn.RelHumidity, Condenser.InputData.AirParametersOut.Temperature, Condenser.InputData.AirParametersOut.RelHumidity);
            Console.WriteLine("\t5.4. Šilumokaičio slėgio nuostoliai {0} Pa;", Condenser.FreonResults.CalculatedAirWetPressureDrop);
            Console.WriteLine("Kondensatoriaus kodas {0}", Condenser.FreonResults.CoilNomenclature);
            Console.WriteLine("6. Šaltnešio parametrai:");
            Console.WriteLine("\t6.1. {0};", Evaporator.UsageDataFreon.RefrigerantType);
            Console.WriteLine("\t6.2. {0};", Evaporator.UsageDataFreon.StepsConfiguration);
            Console.WriteLine("\t6.3. {0} kg;", string.Join("+", HeatPumpData.FreonMass.Select(p => p.ToString()).ToArray()));
            Console.WriteLine("\t6.4. Kondensacijos temperatūra {0} °C, išgarinimo temperatūra {1} °C;", Evaporator.UsageDataFreon.CondensationTemperature, Evaporator.UsageDataFreon.EvaporationTemperature);
            Console.WriteLine("7. Šilumos siurblio parametrai:");
            Console.WriteLine("\t7.1. Modelis: {0}", string.Join(" ", HeatPumpData.Compressor.Where(s => s != "")));
            Console.WriteLine("\t7.2. Kompresorių kiekis {0};", HeatPumpData.Compressor.Count(s => s != ""));
            Console.WriteLine("\t7.3. Elektrinė galia {0} kW;", 0.001 * comprInput.Sum());
            Console.WriteLine("\t7.4. Įtampa;");
            Console.WriteLine("\t7.5. Didžiausia srovė {0} A;", HeatPumpData.MaxCurrent);
            Console.WriteLine("\n");
        }

        #endregion Calculation Methods

        #region Internal Methods

        /// <summary>
        /// For DA130 or DA250 as the first compressor, builds an alglib trilinear interpolant over
        /// the verso_t_evap (4 points), verso_t_cond (5) and verso_speed_hz (3) grids with 3 values
        /// per node, stored in s_da_verso. Any other first model leaves s_da_verso as it was. The
        /// speed limit is applied in every case.
        /// </summary>
        internal override void SetCompressorModels()
        {
            if (HeatPumpData.Compressor[0] == "DA130")
            {
                alglib.spline3dbuildtrilinearv(HeatPumpsDB.verso_t_evap, 4, HeatPumpsDB.verso_t_cond, 5, HeatPumpsDB.verso_speed_hz, 3, HeatPumpsDB.verso_f_da130, 3, out s_da_verso);
            }
            else if (HeatPumpData.Compressor[0] == "DA250")
            {
                alglib.spline3dbuildtrilinearv(HeatPumpsDB.verso_t_evap, 4, HeatPumpsDB.verso_t_cond, 5, HeatPumpsDB.verso_speed_hz, 3, HeatPumpsDB.verso_f_da250, 3, out s_da_verso);
            }
            // This call scales MaxSpeed[0] of this unit's copy of the model data.
            LimitMaxCompressorSpeed();
        }

        /// <summary>
        /// Scales the first compressor's maximum speed when the smaller of the supply and exhaust
        /// flows is below MidAirFlow. It uses a linear fit in airflow, shifted by exhaust inlet
        /// temperature, with coefficients chosen by WorkMode. At or above MidAirFlow nothing
        /// changes.
        /// </summary>
        internal void LimitMaxCompressorSpeed()
        {
            // The smaller flow decides, so a unit with supply 900 and exhaust 500 is limited as if
            // both were 500.
            double airFlow = Math.Min(UsageData.airVolumeFlowRateExhaust, UsageData.airVolumeFlowRateSupply);
            double k = 1;
            double kMax = 1;
            double kMin = 0.2;
            double tAirInDef = 18;
            double x0;
            double x1;
            double curveShift;
            if (WorkMode == WorkMode.Cooling)
            {
                x0 = this.HeatPumpData.x0_Cooling;
                x1 = this.HeatPumpData.x1_Cooling;
                curveShift = this.HeatPumpData.CurveShift_Cooling;
            }
            else
            {
                x0 = this.HeatPumpData.x0_Heating;
                x1 = this.HeatPumpData.x1_Heating;
                curveShift = this.HeatPumpData.CurveShift_Heating;
            }


            if (airFlow < this.HeatPumpData.MidAirFlow)
            {
                // k is a percentage scaled by 0.01. For example, with x1 0.05, x0 40, flow 600,
                // exhaust inlet 22 and curveShift 1, k = 0.01 × (30 + 40 + (18 − 22) × 1) = 0.66.
                k = 0.01 * (x1 * airFlow + x0 + (tAirInDef - UsageData.tAirInExhaust) * curveShift);
                k = Math.Min(k, kMax);
                // k is capped at 1, and any value of 0.2 or less, negatives included, becomes 0.
                k = k > kMin ? k : 0;
                // Cloning gives this HeatPumpData a new speed array, so the scaling does not write
                // into the array it referenced before. Only entry 0 is scaled.
                HeatPumpData.MaxSpeed = (double[])HeatPumpData.MaxSpeed.Clone();
                HeatPumpData.MaxSpeed[0] *= k;
                // A zero limit leaves the first compressor no speed. ErrorCode 2 is then read by
                // the constructor right after SetCompressorModels.
                if (HeatPumpData.MaxSpeed[0] == 0) { ErrorCode = 2; }   //jei oras netinkamas šildymo siurbliui
            }
        }

        /// <summary> Calculate heat pump capacity, input power, current and refrigerant flow </summary>
        internal override void CompressorCalc(string model, double voltage, double net_frequency, int phases, int ref_type, double evap_temp, double cond_temp, double subcool, double superheat, double speed, ref double capacity, ref double input, ref double current, ref double flow)
        {
            // An empty model name marks an unused slot and yields zeros for all four outputs.
            if (model == string.Empty) { capacity = 0; input = 0; current = 0; flow = 0; return; }
            // The Gmcc path takes only temperatures and speed, and the Hitachi or Highly path also
            // takes the model; both leave current unchanged. Every other manufacturer goes to
            // SciComprCalc with the full parameter set.
            if (this.HeatPumpData.CompressorManufacturer == CompressorManufacturer.Gmcc)
            {
                GmccComprCalc(evap_temp, cond_temp, speed, ref capacity, ref input, ref flow);
            }
            else if (this.HeatPumpData.CompressorManufacturer == CompressorManufacturer.Hitachi || this.HeatPumpData.CompressorManufacturer == CompressorManufacturer.Highly)
            {
                HitachiCalc(model, evap_temp, cond_temp, speed, ref capacity, ref input, ref flow);
            }
            else
            {
                SciComprCalc(model, voltage, net_frequency, phases, ref_type, evap_temp, cond_temp, subcool, superheat, speed, ref capacity, ref input, ref current, ref flow);
            }
        }

        /// <summary>
        /// Returns 0 when both flows lie within [MinAirFlow, MaxAirFlow], by testing the larger
        /// against the maximum and the smaller against the minimum. For example, supply 800 and
        /// exhaust 900 with limits 300 and 1000 give 0, while exhaust 1100 gives 1.
        /// </summary>
        internal override int CheckDefaultFlowrates()
        {
            if (Math.Max(UsageData.airVolumeFlowRateSupply, UsageData.airVolumeFlowRateExhaust) <= HeatPumpData.MaxAirFlow &
                Math.Min(UsageData.airVolumeFlowRateSupply, UsageData.airVolumeFlowRateExhaust) >= HeatPumpData.MinAirFlow) { return 0; }
            return 1;
        }

        /// <summary>
        /// Same range test, with 1 on success and 2 on failure so the constructor can merge it into
        /// ErrorCode with Math.Max.
        /// </summary>
        internal override int CheckAdditionalFlowrates()
        {
            if (Math.Max(UsageData.airVolumeFlowRateSupply, UsageData.airVolumeFlowRateExhaust) <= HeatPumpData.MaxAirFlow &
                Math.Min(UsageData.airVolumeFlowRateSupply, UsageData.airVolumeFlowRateExhaust) >= HeatPumpData.MinAirFlow) { return 1; }
            return 2;
        }

        /// <summary>
        /// Lowest allowed evaporating temperature for the current condTemp. Each of the three slots
        /// gets a limit from its model or manufacturer formula, and the largest is rounded up. For
        /// Gmcc at condTemp 50, 0.56779661 × 50 − 48.50677966 ≈ −20.12 lies above −25, so −20 is
        /// returned.
        /// </summary>
        internal override double T_evap_min()
        {
            double[] T_evap_arr = new double[] { -999, -999, -999 };
            for (int i = 0; i <= 2; i++)
            {
                // Named models are tested before the manufacturer. The manufacturer branches do
                // not check the name, so empty slots get that manufacturer's limit too; the value
                // is identical and leaves the result unchanged.
                if (HeatPumpData.Compressor[i] == "ANB33FEVMT" || HeatPumpData.Compressor[i] == "ANB52FFTMT")
                {
                    T_evap_arr[i] = Math.Max(-27, condTemp - 77);
                }
                else if (HeatPumpData.Compressor[i] == "BN65YEJMT")
                {
                    T_evap_arr[i] = Math.Max(-25, (13 * condTemp - 965) / 10) + 0.01;
                }
                else if (HeatPumpData.CompressorManufacturer == CompressorManufacturer.Highly)
                {
                    T_evap_arr[i] = Math.Max(-25, 0.526315789473684 * condTemp - 51.8421052631579);
                }
                else if (HeatPumpData.CompressorManufacturer == CompressorManufacturer.Gmcc)
                {
                    T_evap_arr[i] = Math.Max(-25, 0.56779661 * condTemp - 48.50677966);
                }
                else if (HeatPumpData.CompressorManufacturer == CompressorManufacturer.Hitachi)
                {
                    T_evap_arr[i] = Math.Max(-27, 0.632411067 * condTemp - 52.10671937);
                }
            }
            // −999 marks slots that no branch matched. If all three stay unmatched, Max on the
            // empty sequence throws InvalidOperationException.
            return Math.Ceiling(T_evap_arr.Where(t => t != -999).Max());
        }

        /// <summary>
        /// Highest allowed evaporating temperature, the smallest slot limit rounded down. For
        /// Hitachi at condTemp 40, 0.473880597 × 40 + 0.513432836 ≈ 19.47 is capped at 18.9, and 18
        /// is returned.
        /// </summary>
        internal override double T_evap_max()
        {
            double[] T_evap_arr = new double[] { 999, 999, 999 };
            for (int i = 0; i <= 2; i++)
            {
                if (HeatPumpData.Compressor[i] == "ANB33FEVMT" || HeatPumpData.Compressor[i] == "ANB52FFTMT")
                {
                    T_evap_arr[i] = Math.Min(26, Math.Min((76.2 - condTemp) / 0.7, (23 * condTemp - 314) / 18));
                }
                else if (HeatPumpData.Compressor[i] == "BN65YEJMT")
                {
                    T_evap_arr[i] = Math.Min(26.3, Math.Min((1007.5 - 14.3 * condTemp) / 6.5, Math.Min((condTemp - 19.0180215526511) / 1.18192157893479, (condTemp - 11.7621768707483) / 0.587210884353741)));
                }
                else if (HeatPumpData.CompressorManufacturer == CompressorManufacturer.Highly)
                {
                    T_evap_arr[i] = Math.Min(25, condTemp);
                }
                else if (HeatPumpData.CompressorManufacturer == CompressorManufacturer.Gmcc)
                {
                    T_evap_arr[i] = Math.Min(14.9, 0.799599198 * condTemp - 18.20340681);
                }
                else if (HeatPumpData.CompressorManufacturer == CompressorManufacturer.Hitachi)
                {
                    T_evap_arr[i] = Math.Min(18.9, 0.473880597 * condTemp + 0.513432836);
                }
            }
            // 999 marks unmatched slots and is filtered out the same way as in T_evap_min.
            return Math.Floor(T_evap_arr.Where(t => t != 999).Min());
        }

        /// <summary>
        /// Lowest allowed condensing temperature for the current evapTemp, the largest slot limit
        /// rounded up. For Hitachi at evapTemp 5, 2.11023622 × 5 − 1.083464567 ≈ 9.47 is below the
        /// floor of 12, so 12 is returned.
        /// </summary>
        internal override double T_cond_min()
        {
            double[] T_cond_arr = new double[] { -999, -999, -999 };
            for (int i = 0; i <= 2; i++)
            {
                if (HeatPumpData.Compressor[i] == "ANB33FEVMT" || HeatPumpData.Compressor[i] == "ANB52FFTMT")
                {
                    T_cond_arr[i] = Math.Max(-2, (18 * evapTemp + 314) / 23);
                }
                else if (HeatPumpData.Compressor[i] == "BN65YEJMT")
                {
                    T_cond_arr[i] = Math.Max(0.1, Math.Max(1.18192157893479 * evapTemp + 19.0180215526511, 0.587210884353741 * evapTemp + 11.7621768707483));
                }
                else if (HeatPumpData.CompressorManufacturer == CompressorManufacturer.Highly)
                {
                    T_cond_arr[i] = Math.Max(10, evapTemp);
                }
                else if (HeatPumpData.CompressorManufacturer == CompressorManufacturer.Gmcc)
                {
                    T_cond_arr[i] = Math.Max(-8.5, 1.250626566 * evapTemp + 22.76566416);
                }
                else if (HeatPumpData.CompressorManufacturer == CompressorManufacturer.Hitachi)
                {
                    T_cond_arr[i] = Math.Max(12, 2.11023622 * evapTemp - 1.083464567);
                }
            }
            return Math.Ceiling(T_cond_arr.Where(t => t != -999).Max());
        }

        /// <summary>
        /// Highest allowed condensing temperature for the current evapTemp: the smallest slot limit
        /// rounded down, then capped by unit size. For Gmcc at evapTemp −10, 1.76119403 × −10 +
        /// 85.42985075 ≈ 67.82 is capped at 65, and a vp30 unit lowers it further to 56.
        /// </summary>
        internal override double T_cond_max()
        {
            double[] T_cond_arr = new double[] { 999, 999, 999 };
            for (int i = 0; i <= 2; i++)
            {
                if (HeatPumpData.Compressor[i] == "ANB33FEVMT" || HeatPumpData.Compressor[i] == "ANB52FFTMT")
                {
                    T_cond_arr[i] = Math.Min(65, Math.Min(-0.7 * evapTemp + 76.2, evapTemp + 77));
                }
                else if (HeatPumpData.Compressor[i] == "BN65YEJMT")
                {
                    T_cond_arr[i] = Math.Min(65, Math.Min((10 * evapTemp + 965) / 13, (-6.5 * evapTemp + 1007.5) / 14.3));
                }
                else if (HeatPumpData.CompressorManufacturer == CompressorManufacturer.Highly)
                {
                    T_cond_arr[i] = Math.Min(70, 1.9 * evapTemp + 98.5);
                }
                else if (HeatPumpData.CompressorManufacturer == CompressorManufacturer.Gmcc)
                {
                    T_cond_arr[i] = Math.Min(65, 1.76119403 * evapTemp + 85.42985075);
                }
                else if (HeatPumpData.CompressorManufacturer == CompressorManufacturer.Hitachi)
                {
                    T_cond_arr[i] = Math.Min(65, 1.58125 * evapTemp + 82.39375);
                }
            }
            // The size cap is 56 for vp10 to vp50 and 53 for vp60 to vp90. Elsewhere it is 100,
            // which lies above every slot limit here.
            double maxExhTemp = 100;
            if (HeatPumpData.AhuSize == AhuSize.vp10 || HeatPumpData.AhuSize == AhuSize.vp20 || HeatPumpData.AhuSize == AhuSize.vp30 || HeatPumpData.AhuSize == AhuSize.vp40 || HeatPumpData.AhuSize == AhuSize.vp50)
            {
                maxExhTemp = 56;
            }
            else if (HeatPumpData.AhuSize == AhuSize.vp60 || HeatPumpData.AhuSize == AhuSize.vp70 || HeatPumpData.AhuSize == AhuSize.vp80 || HeatPumpData.AhuSize == AhuSize.vp90)
            {
                maxExhTemp = 53;
            }
            return Math.Min(maxExhTemp, Math.Floor(T_cond_arr.Where(t => t != 999).Min()));
        }

        /// <summary>
        /// Exhaust-side pressure drop for the vp2 sizes only; every other size gets 0. It grows
        /// with the square of the flow per unit of free area, so doubling the flow quadruples the
        /// drop.
        /// </summary>
        internal override void CalculatePressureDrop()
        {
            PressureDrop = 0;
            if (vp2)
            {
                // The array is indexed by the enum offset from vp12, so entry 0 belongs to vp12,
                // and an offset above 9 would throw IndexOutOfRangeException.
                double unitArea = versoProAreas[HeatPumpData.AhuSize - AhuSize.vp12];
                double freeAreaFlowRate = UsageData.airVolumeFlowRateExhaust / 3600 / unitArea;
                // For example, with exhaust flow 3600 and area 0.4004, 3600 / 3600 / 0.4004 ≈
                // 2.50, and the drop is 5 × 2.50² ≈ 31.2.
                PressureDrop = 5 * freeAreaFlowRate * freeAreaFlowRate;
            }
        }

        #endregion Internal Methods
    }
}
