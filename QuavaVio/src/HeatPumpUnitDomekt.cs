/*
 * Picks a heat pump model for a given air handling unit size from a fixed list and sizes its
 * refrigerant cycle for heating or cooling. The constructor tries the default compressor set first
 * and falls back to the additional set when air flows are out of range or the default set lacks
 * capacity. It then builds an interpolation surface for the compressor with SetCompressorModels
 * and runs an iterative mode calculation. Each calculation pass root-finds condensing and
 * evaporating temperatures that balance coil and compressor capacity, until the hot gas
 * temperature settles. Shared fields such as evapTemp, condTemp, hotGasTemp, pReikalaujama and
 * ErrorCode carry state between these steps, and results go to the console.
 */
using QuavaVio.Compressor;
using QuavaVio.Exchangers;
using QuavaVio.HeatPumps;
using QuavaVio;
using CalcCoil;
using CalcCoil.Coils;
using CalcCoil.Coils.Freon;
using CalcCoil.Coils.Water;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuavaVio
{
    public class HeatPumpUnitDomekt : HeatPumpUnit
    {
        /// <summary>
        /// Candidate models. FirstOrDefault takes the first entry matching both the AHU size and
        /// the compressor size type, so at most one default and one additional model per size is
        /// ever used, and list order decides which one.
        /// </summary>
        internal List<HeatPumpData> DomektModels = new List<HeatPumpData>
        {
            HeatPumpsDB.Domekt600DB,
            HeatPumpsDB.Domekt800DB,
            HeatPumpsDB.Domekt1300DB,
            HeatPumpsDB.Domekt1500DB,
            HeatPumpsDB.Domekt400DB_additional,
            HeatPumpsDB.Domekt600DB_additional,
            HeatPumpsDB.Domekt800DB_additional,
            HeatPumpsDB.Domekt1300DB_additional
        };

        /// <summary>
        /// workMode is cast to WorkMode without a range check. Values other than Heating and
        /// Cooling skip the calculation after model selection.
        /// </summary>
        internal HeatPumpUnitDomekt(AhuSize ahuSize, UsageData usageData, int workMode)
        {
            UsageData = usageData;
            WorkMode = (WorkMode)workMode;

            // One speed slot per compressor position, matching the three Compressor entries that
            // the envelope methods below loop over.
            speed = new double[3];

            if (UsageData.heatPumpSelected == 0 || UsageData.heatPumpSelected == 1)
            {
                HeatPumpData = (from m in DomektModels where (m.AhuSize == ahuSize && m.CompressorSizeType == CompressorSizeType.Default) select m).FirstOrDefault();
                // When no model matches, FirstOrDefault yields the default value, and this
                // comparison detects it.
                if (HeatPumpData.Equals(default(HeatPumpData)))
                {
                    if (UsageData.heatPumpSelected == 0)
                    { ErrorCode = 1; }
                    else
                    { ErrorCode = 2; return; }
                }
                // ErrorCode is still zero here only if a default model was found.
                if (ErrorCode == 0)
                {
                    SetCompressorModels();
                    // CompressorUsed 1 marks the default set. The mode calculations and the
                    // fallback below check it to decide whether a shortfall may trigger a switch.
                    CompressorUsed = 1;
                    // The flow check returns 0 or 1, so ErrorCode becomes 1 when either flow lies
                    // outside the model's range.
                    ErrorCode = CheckDefaultFlowrates();
                    if (ErrorCode == 1 && UsageData.heatPumpSelected == 1)
                    { ErrorCode = 2; return;}
                }
            }

            // Reached when the additional set was asked for directly (2), or when automatic
            // selection (0) failed on the default set.
            if (UsageData.heatPumpSelected == 2 || (ErrorCode == 1 && UsageData.heatPumpSelected == 0))
            {
                HeatPumpData = (from m in DomektModels where (m.AhuSize == ahuSize && m.CompressorSizeType == CompressorSizeType.Additional) select m).FirstOrDefault();
                if (HeatPumpData.Equals(default(HeatPumpData)))
                {
                    ErrorCode = 2;
                    return;
                }
                SetCompressorModels();
                CompressorUsed = 2;
                // CheckAdditionalFlowrates returns 1 on success and 2 on failure. After a
                // successful fallback ErrorCode therefore stays 1, but CompressorUsed is 2, so the
                // retry test in the switch does not fire.
                ErrorCode = CheckAdditionalFlowrates();
                if (ErrorCode == 2)
                { return; }
            }

            // Coil geometry comes from the supply and exhaust exchanger data of whichever model
            // was selected above.
            CoilGeometry = new CoilGeometry(HeatPumpData.HeatExchangerDataSupply, HeatPumpData.HeatExchangerDataExhaust);

            switch (WorkMode)
            {
                case QuavaVio.WorkMode.Heating:
                    Console.WriteLine("Šildymo režimas");
                    Console.WriteLine("\n******************************************************************");
                    CalculateHeatingMode();
                    // CalculateHeatingMode returns ErrorCode 1 only when heatPumpSelected is 0 and
                    // the default compressor delivers under 98% of demand. It then tries the
                    // additional set for the same AHU size.
                    if (ErrorCode == 1 && CompressorUsed == 1)
                    { 
                        Console.WriteLine("Pagrindinis siurblys per silpnas.");
                        Console.WriteLine("Bandome su papildomu siurbliu.");
                        HeatPumpData = (from m in DomektModels where (m.AhuSize == ahuSize && m.CompressorSizeType == CompressorSizeType.Additional) select m).FirstOrDefault();
                        if (!HeatPumpData.Equals(default(HeatPumpData)))
                        {
                            SetCompressorModels();
                            CompressorUsed = 2;
                            ErrorCode = CheckAdditionalFlowrates();
                        }
                        // If the additional set has unsuitable flows or does not exist, the
                        // default set is restored and the calculation is rerun with it.
                        if (ErrorCode == 2 || HeatPumpData.Equals(default(HeatPumpData)))
                        {
                            ErrorCode = 0;
                            Console.WriteLine("Oro srautas netinkamas papildomam siurbliui.");
                            Console.WriteLine("Skaičiuojame su pagrindiniu siurbliu.");
                            HeatPumpData = (from m in DomektModels where (m.AhuSize == ahuSize && m.CompressorSizeType == CompressorSizeType.Default) select m).FirstOrDefault();
                            UsageData.heatPumpSelected = 1;
                            SetCompressorModels();
                            CompressorUsed = 1;
                        }
                        // Rerun with whichever set was chosen. ErrorCode is 1 here after a
                        // successful switch, or 0 after falling back.
                        CalculateHeatingMode();
                    }
                    break;

                case QuavaVio.WorkMode.Cooling:
                    Console.WriteLine("Aušinimo režimas");
                    Console.WriteLine("\n******************************************************************");
                    CalculateCoolingMode();
                    if (ErrorCode == 1 && CompressorUsed == 1)
                    {
                        Console.WriteLine("Pagrindinis siurblys per silpnas.");
                        Console.WriteLine("Bandome su papildomu siurbliu.");
                        HeatPumpData = (from m in DomektModels where (m.AhuSize == ahuSize && m.CompressorSizeType == CompressorSizeType.Additional) select m).FirstOrDefault();
                        if (!HeatPumpData.Equals(default(HeatPumpData)))
                        {
                            SetCompressorModels();
                            CompressorUsed = 2;
                            ErrorCode = CheckAdditionalFlowrates();
                        }
                        if (ErrorCode == 2 || HeatPumpData.Equals(default(HeatPumpData)))
                        {
                            ErrorCode = 0;
                            Console.WriteLine("Oro srautas netinkamas papildomam siurbliui.");
                            Console.WriteLine("Skaičiuojame su pagrindiniu siurbliu.");
                            HeatPumpData = (from m in DomektModels where (m.AhuSize == ahuSize && m.CompressorSizeType == CompressorSizeType.Default) select m).FirstOrDefault();
                            UsageData.heatPumpSelected = 1;
                            SetCompressorModels();
                            CompressorUsed = 1;
                        }
                        CalculateCoolingMode();
                    }
                    break;
            }
        }
        /// <summary>
        /// Iterates the heating cycle. The condenser heats supply air and the evaporator cools
        /// exhaust air. The first evaporating guess is 8 K below the exhaust inlet, for example 22
        /// °C gives 14 °C, and hot gas starts at 80 °C.
        /// </summary>
        internal override void CalculateHeatingMode()
        {
            evapTemp = UsageData.tAirInExhaust - 8;
            hotGasTemp = 80;
            double oldHotGasTemp = hotGasTemp;
            // whileBreak is the convergence tolerance on hot gas temperature. It grows by 0.1 per
            // pass from 0.4 and is clamped at 1.5, which also ends the loop. Calculation therefore
            // stops after roughly eleven passes even without convergence.
            double whileBreak = 0.4;

            do
            {
                // Over-relaxation. On the first pass the difference is zero. Later, oldHotGasTemp
                // holds the value from before CalculateHotGasTemp, so the latest change is
                // extended by 15%; for example 80 to 90 becomes 91.5.
                hotGasTemp += 0.15 * (hotGasTemp - oldHotGasTemp);
                // Keeps hot gas at least 13 K above the supply inlet, so the upper root bound of
                // hotGasTemp - 3 never falls below the lower bound of inlet + 10. For example, a
                // 20 °C inlet gives at least 33 °C.
                hotGasTemp = Math.Max(hotGasTemp, UsageData.tAirInSupply + 5 + 5 + 3);
                oldHotGasTemp = hotGasTemp;
                whileBreak += 0.1;
                whileBreak = Math.Min(1.5, whileBreak);

                // Lowest condensing temperature the search allows. This call also leaves the
                // condenser's outlet air state, which the check below reads.
                double Qh_min = CondenserCapacityHeating(UsageData.tAirInSupply + 5 + 5);

                // Even the weakest condensing point overheats the supply air, so the target outlet
                // temperature is raised to what is reachable and error 9 is flagged. A later error
                // code can overwrite it.
                if(Condenser.InputData.AirParametersOut.Temperature.Value > UsageData.tAirOutSupply)
                {
                    ErrorCode = 9;
                    UsageData.tAirOutSupply = Condenser.InputData.AirParametersOut.Temperature.Value;
                }

                // Highest allowed condensing point, capped at 70 °C. If its outlet air is still
                // below target, the target is lowered with error 10.
                double Qh_max = CondenserCapacityHeating(Math.Min(hotGasTemp - 3, 70));

                if (Condenser.InputData.AirParametersOut.Temperature.Value < UsageData.tAirOutSupply)
                {
                    ErrorCode = 10;
                    UsageData.tAirOutSupply = Condenser.InputData.AirParametersOut.Temperature.Value;
                }

                // A coarser tolerance on the first pass while no demand has been recorded yet, and
                // a finer one afterwards.
                double tol = (pReikalaujama == 0) ? 0.02 : 0.005;
                // Finds the condensing temperature between inlet + 10 and min(hotGas - 3, 65). The
                // required capacity for the found temperature is then read from ResultsTable.
                // Clearing the table keeps entries from this search out of the next one.
                condTemp = NumMethods.RootFinding(t => CondTempCalcWinter(t), UsageData.tAirInSupply + 5 + 5, Math.Min(hotGasTemp - 3, 65), tol, true, true);
                pReikalaujama = ResultsTable[condTemp];
                ResultsTable.Clear();

                // The evaporating window combines the compressor envelope with the cycle: no more
                // than 3 K below the last value, and at least 6 K below the exhaust inlet.
                t_min = Math.Max(T_evap_min(), evapTemp - 3);
                t_max = Math.Min(T_evap_max(), UsageData.tAirInExhaust - 6);
                evapTemp = NumMethods.RootFinding(t => EvapTempCalcWinter(t), t_min, t_max, 0.001, false, true);
                
                // Heating output is the compressor's cooling capacity plus its electrical input,
                // since both end up in the condenser.
                double Qh = comprCapacity.Sum() + comprInput.Sum();

                // Below 98% of demand the compressor is too small. Automatic selection on the
                // default set returns error 1 so the constructor can try the additional set.
                // Otherwise the demand is reduced to what the compressor gives.
                if (Qh / pReikalaujama < 0.98)
                {
                    if (UsageData.heatPumpSelected == 0 && CompressorUsed == 1)
                    { ErrorCode = 1; return; }
                    else
                    { pReikalaujama = Qh; }

                }
                else
                {
                    // A capacity outside the range bracketed by Qh_min and Qh_max cannot be
                    // delivered by the condenser, giving errors 3 and 4 respectively.
                    if (Qh_min > Qh)
                    { ErrorCode = 3; return; }
                    if (Qh_max < Qh)
                    { ErrorCode = 4; return; }

                    // Refines condensing temperature upward, by at most 7 K and within the same
                    // hot gas and 65 °C caps, until it matches the evaporating point. The
                    // condenser capacity at that temperature becomes the new demand.
                    condTemp = NumMethods.RootFinding(t => CondTempEvapTempCalc(t), condTemp, Math.Min(condTemp + 7, Math.Min(hotGasTemp - 3, 65)), 0.03, true, false);
                    pReikalaujama = CondenserCapacityHeating(condTemp);
                }

                Console.WriteLine("");
                Console.WriteLine("t_evap = {0} °C", evapTemp);
                Console.WriteLine("Q_compr_h = {0} W, Q_cond = {1} W", comprCapacity.Sum() + comprInput.Sum(), Condenser.UsageDataFreon.CoilCapacity);
                Console.WriteLine("Q_compr_c = {0} W, Q_evap = {1} W", comprCapacity.Sum(), Evaporator.UsageDataFreon.CoilCapacity);
                Console.WriteLine("refr_flow = {0} kg/s", refrFlow.Sum());

                // Saves the value from before the update, so the loop test and the next relaxation
                // step both see the change made by CalculateHotGasTemp.
                oldHotGasTemp = hotGasTemp;
                CalculateHotGasTemp();
            } while (Math.Abs(hotGasTemp - oldHotGasTemp) > whileBreak && whileBreak < 1.5);

            Console.WriteLine("");
            Console.WriteLine("1. Qh = {0} W", (comprCapacity.Sum() + comprInput.Sum()));
            // COP is heat output divided by electrical input. For example, 3000 W of cooling
            // capacity plus 1000 W of input gives 4.
            COP = (comprCapacity.Sum() + comprInput.Sum()) / comprInput.Sum();
            Console.WriteLine("2. COP = {0}", COP);
            Console.WriteLine("3. Temp. efektyvumas ziema = ?");
            Console.WriteLine("4. Tiekiamo oro parametrai:");
            Console.WriteLine("\t4.1. {0} m³/h, {1} m/s;", Condenser.UsageData.AirVolFlowrate, Condenser.FreonResults.AirVelocity);
            Console.WriteLine("\t4.2. {0} W;", Condenser.UsageData.CoilCapacity);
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
            // Refrigerant masses per circuit joined with "+", for example "0.9+0.9".
            Console.WriteLine("\t6.3. {0} kg;", String.Join("+", HeatPumpData.FreonMass.Select(p => p.ToString()).ToArray()));
            Console.WriteLine("\t6.4. Kondensacijos temperatūra {0} °C, išgarinimo temperatūra {1} °C;", Evaporator.UsageDataFreon.CondensationTemperature, Evaporator.UsageDataFreon.EvaporationTemperature);

            Console.WriteLine("7. Šilumos siurblio parametrai:");
            // Empty compressor slots are left out of both the model text and the count.
            Console.WriteLine("\t7.1. Modelis: {0}", String.Join(" ", HeatPumpData.Compressor.Where(s => s != "")));
            Console.WriteLine("\t7.2. Kompresorių kiekis {0};", HeatPumpData.Compressor.Count(s => s != ""));
            Console.WriteLine("\t7.3. Elektrinė galia {0} kW;", 0.001 * comprInput.Sum());
            Console.WriteLine("\t7.4. Įtampa;");
            Console.WriteLine("\t7.5. Didžiausia srovė {0} A;", HeatPumpData.MaxCurrent);
            Console.WriteLine("\n");
        }
        /// <summary>
        /// Iterates the cooling cycle. The evaporator cools supply air and the condenser rejects
        /// heat into exhaust air. The evaporating guess is 15 K below the supply inlet with a floor
        /// of -15 °C, so 30 °C gives 15 °C. Condensing starts 10 K above the exhaust inlet.
        /// </summary>
        internal override void CalculateCoolingMode()
        {
            evapTemp = Math.Max(UsageData.tAirInSupply - 15,-15);
            condTemp = UsageData.tAirInExhaust + 5 + 5;
            hotGasTemp = 80;
            double oldHotGasTemp = hotGasTemp;
            double whileBreak = 0.4;

            do
            {
                hotGasTemp += 0.15 * (hotGasTemp - oldHotGasTemp);
                oldHotGasTemp = hotGasTemp;
                whileBreak += 0.1;
                whileBreak = Math.Min(1.5, whileBreak);

                // Smallest cooling point: evaporating 6 K below the supply inlet and condensing as
                // hot as allowed. If even this cools the supply air below target, the target is
                // raised with error 7.
                double Qcool_min = EvaporatorCapacity(UsageData.tAirInSupply - 6, Math.Min(hotGasTemp - 3, 70));

                if (Evaporator.InputData.AirParametersOut.Temperature.Value < UsageData.tAirOutSupply)
                {
                    ErrorCode = 7;
                    UsageData.tAirOutSupply = Evaporator.InputData.AirParametersOut.Temperature.Value;
                }

                // Largest cooling point, at -15 °C evaporating and the coolest condensing
                // temperature. If its outlet air is still too warm, the target is raised with
                // error 8.
                double Qcool_max = EvaporatorCapacity(-15, UsageData.tAirInExhaust + 5 + 5);

                if (Evaporator.InputData.AirParametersOut.Temperature.Value > UsageData.tAirOutSupply)
                {
                    ErrorCode = 8;
                    UsageData.tAirOutSupply = Evaporator.InputData.AirParametersOut.Temperature.Value;
                }

                double tol = (pReikalaujama == 0) ? 0.02 : 0.005;
                // Searches evaporating temperature from 3 K below the last value up to 7 K below
                // the supply inlet, and then reads the demand recorded for the root, as in
                // heating.
                evapTemp = NumMethods.RootFinding(t => EvapTempCalcSummer(t), evapTemp - 3, UsageData.tAirInSupply - 6 - 1, tol, false, false);
                pReikalaujama = ResultsTable[evapTemp];
                ResultsTable.Clear();

                // The condensing search starts at the larger of the envelope minimum and exhaust
                // inlet + 6, and covers the 10 K above it.
                t_min = Math.Max(T_cond_min(), UsageData.tAirInExhaust + 5 + 1);
                t_max = Math.Min(T_cond_max() - 10, hotGasTemp - 10);
                condTemp = NumMethods.RootFinding(t => CondTempCalcSummer(t), t_min, t_min + 10, 0.03, true, false);

                // In cooling, the useful output is the compressor's cooling capacity alone,
                // without its electrical input.
                double Qcool = comprCapacity.Sum();

                // Same shortfall rule as in heating: automatic selection on the default set
                // returns error 1, and otherwise demand drops to Qcool.
                if (Qcool / pReikalaujama < 0.98)
                {
                    if (UsageData.heatPumpSelected == 0 && CompressorUsed == 1)
                    { ErrorCode = 1; return; }
                    else
                    { pReikalaujama = Qcool; }
                }
                else
                {
                    // Outside the bracketed evaporator range the required cooling cannot be met,
                    // giving errors 5 and 6.
                    if (Qcool_min > Qcool)
                    { ErrorCode = 5; return; }
                    if (Qcool_max < Qcool)
                    { ErrorCode = 6; return; }

                    // Refines evaporating temperature between its current value and 7 K below the
                    // supply inlet. The evaporator capacity at the resulting pair becomes the
                    // demand.
                    evapTemp = NumMethods.RootFinding(t => EvapTempCondTempCalc(t), evapTemp, UsageData.tAirInSupply - 6 - 1, 0.03, true, false);
                    pReikalaujama = EvaporatorCapacity(evapTemp, condTemp);
                }

                Console.WriteLine("");
                Console.WriteLine("t_evap = {0} °C", evapTemp);
                Console.WriteLine("Q_compr_h = {0} W, Q_cond = {1} W", comprCapacity.Sum() + comprInput.Sum(), Condenser.UsageDataFreon.CoilCapacity);
                Console.WriteLine("Q_compr_c = {0} W, Q_evap = {1} W", comprCapacity.Sum(), Evaporator.UsageDataFreon.CoilCapacity);
                Console.WriteLine("refr_flow = {0} kg/s", refrFlow.Sum());

                oldHotGasTemp = hotGasTemp;
                CalculateHotGasTemp();
            } while (Math.Abs(hotGasTemp - oldHotGasTemp) > whileBreak && whileBreak < 1.5);

            Console.WriteLine("");
            Console.WriteLine("1. Qh = {0} W", (comprCapacity.Sum() + comprInput.Sum()));
            // EER is cooling capacity over electrical input, unlike COP, which adds the input to
            // the output.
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
            Console.WriteLine("\t6.3. {0} kg;", String.Join("+", HeatPumpData.FreonMass.Select(p => p.ToString()).ToArray()));
            Console.WriteLine("\t6.4. Kondensacijos temperatūra {0} °C, išgarinimo temperatūra {1} °C;", Evaporator.UsageDataFreon.CondensationTemperature, Evaporator.UsageDataFreon.EvaporationTemperature);

            Console.WriteLine("7. Šilumos siurblio parametrai:");
            Console.WriteLine("\t7.1. Modelis: {0}", String.Join(" ", HeatPumpData.Compressor.Where(s => s != "")));
            Console.WriteLine("\t7.2. Kompresorių kiekis {0};", HeatPumpData.Compressor.Count(s => s != ""));
            Console.WriteLine("\t7.3. Elektrinė galia {0} kW;", 0.001 * comprInput.Sum());
            Console.WriteLine("\t7.4. Įtampa;");
            Console.WriteLine("\t7.5. Didžiausia srovė {0} A;", HeatPumpData.MaxCurrent);
            
            Console.WriteLine("\n");
        }
        /// <summary>
        /// Only the first compressor slot chooses the table. Each table is a 9 × 5 grid over
        /// evaporating and condensing temperatures with three values per node, built into a
        /// bilinear alglib surface in s_da_domekt. An unlisted model leaves s_da_domekt unchanged.
        /// </summary>
        internal override void SetCompressorModels()
        {
            switch (HeatPumpData.Compressor[0])
            {
                case "WHP00930BSV":
                    alglib.spline2dbuildbilinearv(HeatPumpsDB.domekt_t_evap, 9, HeatPumpsDB.domekt_t_cond, 5, HeatPumpsDB.domekt_whp00930, 3, out s_da_domekt);
                    break;
                case "WHP01900BSV":
                    alglib.spline2dbuildbilinearv(HeatPumpsDB.domekt_t_evap, 9, HeatPumpsDB.domekt_t_cond, 5, HeatPumpsDB.domekt_whp01900, 3, out s_da_domekt);
                    break;
                case "WHP02830BSV":
                    alglib.spline2dbuildbilinearv(HeatPumpsDB.domekt_t_evap, 9, HeatPumpsDB.domekt_t_cond, 5, HeatPumpsDB.domekt_whp02830, 3, out s_da_domekt);
                    break;
                case "WHP03970BSV":
                    alglib.spline2dbuildbilinearv(HeatPumpsDB.domekt_t_evap, 9, HeatPumpsDB.domekt_t_cond, 5, HeatPumpsDB.domekt_whp03970, 3, out s_da_domekt);
                    break;
                case "WHP05100BSV":
                    alglib.spline2dbuildbilinearv(HeatPumpsDB.domekt_t_evap, 9, HeatPumpsDB.domekt_t_cond, 5, HeatPumpsDB.domekt_whp05100, 3, out s_da_domekt);
                    break;
            }
        }
        /// <summary>
        /// Only the evaporating and condensing temperatures reach the calculation; voltage,
        /// frequency, phases, refrigerant, subcooling, superheat and speed are not used. An empty
        /// slot yields zero capacity, input and flow and leaves current untouched.
        /// </summary>
        internal override void CompressorCalc(string model, double voltage, double net_frequency, int phases, int ref_type, double evap_temp, double cond_temp, double subcool, double superheat, double speed, ref double capacity, ref double input, ref double current, ref double flow)
        {
            if (model == String.Empty)
            {
                capacity = 0;
                input = 0;
                flow = 0;
                return;
            }
            WhpComprCalc(evap_temp, cond_temp, ref capacity, ref input, ref flow);
        }
        internal override int CheckDefaultFlowrates()
        {
            // Both supply and exhaust flows must lie within the model's range. For example, with
            // limits 300–800 m³/h, flows of 600 and 900 fail on the larger one.
            if (Math.Max(UsageData.airVolumeFlowRateSupply, UsageData.airVolumeFlowRateExhaust) <= HeatPumpData.MaxAirFlow & Math.Min(UsageData.airVolumeFlowRateSupply, UsageData.airVolumeFlowRateExhaust) >= HeatPumpData.MinAirFlow)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }
        /// <summary>
        /// Same range test as the default check, but it returns 1 for pass and 2 for fail, so the
        /// result can go straight into ErrorCode with the meaning the constructor expects.
        /// </summary>
        internal override int CheckAdditionalFlowrates()
        {
            if (Math.Max(UsageData.airVolumeFlowRateSupply, UsageData.airVolumeFlowRateExhaust) <= HeatPumpData.MaxAirFlow & Math.Min(UsageData.airVolumeFlowRateSupply, UsageData.airVolumeFlowRateExhaust) >= HeatPumpData.MinAirFlow)
            {
                return 1;
            }
            else
            {
                return 2;
            }
        }
        /// <summary>
        /// Lowest evaporating temperature allowed at the current condensing temperature, taken as
        /// the strictest value over the three slots. Empty slots contribute -30 so they never raise
        /// the result. For the listed manufacturer, condensing at 60 °C gives (600 − 985) / 19 ≈
        /// -20.3, which rounds up to -20.
        /// </summary>
        internal override double T_evap_min()
        {
            double[] temps = new double[3];
            for (int i = 0; i <= 2; i++)
            {
                if (HeatPumpData.Compressor[i] == String.Empty)
                {
                    temps[i] = -30;
                }
                else if (HeatPumpData.CompressorManufacturer == CompressorManufacturer.Highly)
                {
                    temps[i] = Math.Max(-25, ((10.0 / 19.0) * condTemp) - (985.0 / 19.0));
                }
            }

            return Math.Ceiling(temps.Max());
        }
        /// <summary>
        /// Highest evaporating temperature: 25 °C, capped at the condensing temperature. Empty
        /// slots contribute 25, and Floor keeps the result within the limit.
        /// </summary>
        internal override double T_evap_max()
        {
            double[] temps = new double[3];
            for (int i = 0; i <= 2; i++)
            {
                if (HeatPumpData.Compressor[i] == String.Empty)
                {
                    temps[i] = 25;
                }
                else if (HeatPumpData.CompressorManufacturer == CompressorManufacturer.Highly)
                {
                    temps[i] = Math.Min(25, condTemp);
                }
            }

            return Math.Floor(temps.Min());
        }
        /// <summary>
        /// Lowest condensing temperature: at least 10 °C and never below the current evaporating
        /// temperature. Ceiling rounds up into the allowed range.
        /// </summary>
        internal override double T_cond_min()
        {
            double[] temps = new double[3];
            for (int i = 0; i <= 2; i++)
            {
                if (HeatPumpData.Compressor[i] == String.Empty)
                {
                    temps[i] = 10;
                }
                else if (HeatPumpData.CompressorManufacturer == CompressorManufacturer.Highly)
                {
                    temps[i] = Math.Max(10, evapTemp);
                }
            }

            return Math.Ceiling(temps.Max());
        }
        /// <summary>
        /// Highest condensing temperature, which rises with evaporating temperature and is capped
        /// at 70 °C. For example, -20 °C gives -38 + 98.5 = 60.5, which floors to 60, while 0 °C
        /// gives 98.5, capped at 70.
        /// </summary>
        internal override double T_cond_max()
        {
            double[] temps = new double[3];
            for (int i = 0; i <= 2; i++)
            {
                if (HeatPumpData.Compressor[i] == String.Empty)
                {
                    temps[i] = 80;
                }
                else if (HeatPumpData.CompressorManufacturer == CompressorManufacturer.Highly)
                {
                    temps[i] = Math.Min(70, (1.9 * evapTemp) + 98.5);
                }
            }

            return Math.Floor(temps.Min());
        }
        /// <summary>
        /// This unit reports no added pressure drop; it is set to zero without calculation.
        /// </summary>
        internal override void CalculatePressureDrop()
        {
            PressureDrop = 0;
        }
    }
}
