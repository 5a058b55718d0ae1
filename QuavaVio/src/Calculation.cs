/*
 * Computes heat pump unit performance for air handling units, either from typed arguments or from
 * a semicolon-separated string that a native caller passes by reference and gets back holding the
 * results. The string entry points parse the input with the current culture and run the typed
 * calculation. They then read the unit from a static field rather than from the return value, so
 * each calculation replaces the unit held there. The both-modes entry point runs the heating and
 * cooling cases in turn, reruns one of them when their reported configurations differ, and can
 * append seasonal figures computed on the kept units. Output fields are formatted with the current
 * culture and each is followed by a separator.
 */
using CalcCoil;
using CalcCoil.Coils.Freon;
using CalcCoil.States;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace QuavaVio
{
    public static class Calculation
    {
        /// <summary>
        /// Unit from the latest CalculateVersoRHP call. ExtCalculateRHP reads its results from here
        /// after the call, and every new calculation replaces it.
        /// </summary>
        private static HeatPumpUnitVerso hpuVerso;

        /// <summary>
        /// Keeps the heating-case unit from ExtCalculateRHPBothModes, because the cooling run that
        /// follows replaces hpuVerso; CalcScop is later called on it.
        /// </summary>
        private static HeatPumpUnitVerso hpuVersoWinter;

        /// <summary>
        /// Keeps the cooling-case unit from ExtCalculateRHPBothModes for the later CalcSeer call.
        /// </summary>
        private static HeatPumpUnitVerso hpuVersoSummer;

        /// <summary>
        /// Unit from the latest CalculateDomektRHP call, read by ExtCalculateDomektRHP after the
        /// call.
        /// </summary>
        private static HeatPumpUnitDomekt hpuDomekt;

        /// <summary>
        /// Builds a Verso unit from the given air conditions, stores it in hpuVerso and returns it.
        /// A nonzero ErrorCode is only printed to the console and the unit is returned anyway, so
        /// callers must check ErrorCode themselves before using results.
        /// </summary>
        public static HeatPumpUnitVerso CalculateVersoRHP(AhuSize _ahuSize, double _tAirInSupply, double _rhAirInSupply,
            double _tAirInExhaust, double _rhAirInExhaust, double _tAirOutSupply, double _airVolumeFlowRateSupply,
            double _airVolumeFlowRateExhaust, int _fluidType, int mode, int heatPumpSelected)
        {
            // A selection outside 0 to 2 falls back to 0; for example, 5 or -1 becomes 0.
            int hps;
            if (heatPumpSelected == 0 || heatPumpSelected == 1 || heatPumpSelected == 2) hps = heatPumpSelected;
            else hps = 0;

            // Atmospheric pressure is fixed at the standard 101325 rather than taken from the
            // caller, and the integer fluid type is cast directly to RefrigerantType.
            hpuVerso = new HeatPumpUnitVerso(_ahuSize, new UsageData
            {
                tAirInSupply = _tAirInSupply,
                rhAirInSupply = _rhAirInSupply,
                tAirInExhaust = _tAirInExhaust,
                rhAirInExhaust = _rhAirInExhaust,
                tAirOutSupply = _tAirOutSupply,
                airVolumeFlowRateSupply = _airVolumeFlowRateSupply,
                airVolumeFlowRateExhaust = _airVolumeFlowRateExhaust,
                fluidType = (RefrigerantType)_fluidType,
                atmPressure = 101325,
                heatPumpSelected = hps
            }, mode);
            if (hpuVerso.ErrorCode != 0) Console.WriteLine("Error code: {0}", hpuVerso.ErrorCode);

            return hpuVerso;
        }

        /// <summary>
        /// Same flow as CalculateVersoRHP, including the fallback of the selection to 0, but builds
        /// a Domekt unit and stores it in hpuDomekt.
        /// </summary>
        public static HeatPumpUnitDomekt CalculateDomektRHP(AhuSize _ahuSize, double _tAirInSupply, double _rhAirInSupply,
            double _tAirInExhaust, double _rhAirInExhaust, double _tAirOutSupply, double _airVolumeFlowRateSupply,
            double _airVolumeFlowRateExhaust, int _fluidType, int mode, int heatPumpSelected)
        {
            int hps;
            if (heatPumpSelected == 0 || heatPumpSelected == 1 || heatPumpSelected == 2) hps = heatPumpSelected;
            else hps = 0;
            hpuDomekt = new HeatPumpUnitDomekt(_ahuSize, new UsageData
            {
                tAirInSupply = _tAirInSupply,
                rhAirInSupply = _rhAirInSupply,
                tAirInExhaust = _tAirInExhaust,
                rhAirInExhaust = _rhAirInExhaust,
                tAirOutSupply = _tAirOutSupply,
                airVolumeFlowRateSupply = _airVolumeFlowRateSupply,
                airVolumeFlowRateExhaust = _airVolumeFlowRateExhaust,
                fluidType = (RefrigerantType)_fluidType,
                atmPressure = 101325,
                heatPumpSelected = hps
            }, mode);
            if (hpuDomekt.ErrorCode != 0) Console.WriteLine("Error code: {0}", hpuDomekt.ErrorCode);

            return hpuDomekt;
        }

        /// <summary>
        /// The same string carries the input in and the results out. The input needs at least ten
        /// semicolon-separated fields: size, supply inlet temperature and humidity, exhaust inlet
        /// temperature and humidity, supply outlet temperature, supply and exhaust flow rates,
        /// mode, and heat pump selection. Extra fields are ignored, and fewer fields cause an index
        /// exception.
        /// </summary>
        public static void ExtCalculateRHP([MarshalAs(UnmanagedType.LPWStr)] ref string rhpString)
        {
            string decimalSeparator = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
            rhpString = rhpString.Replace(",", decimalSeparator).Replace(".", decimalSeparator);
            // The replacement above has touched every field, which leaves the integer fields
            // unchanged.
            string[] dataString = rhpString.Split(';');

            int _ahuSize = Convert.ToInt32(dataString[0]);
            double _tAirInSupply = Convert.ToDouble(dataString[1]);
            double _rhAirInSupply = Convert.ToDouble(dataString[2]);
            double _tAirInExhaust = Convert.ToDouble(dataString[3]);
            double _rhAirInExhaust = Convert.ToDouble(dataString[4]);
            double _tAirOutSupply = Convert.ToDouble(dataString[5]);
            double _airVolumeFlowRateSupply = Convert.ToDouble(dataString[6]);
            double _airVolumeFlowRateExhaust = Convert.ToDouble(dataString[7]);
            // Refrigerant is fixed at type 0 for this entry point, whatever the string holds.
            int _fluidType = 0;
            int mode = Convert.ToInt32(dataString[8]);
            int heatPumpSelected = Convert.ToInt32(dataString[9]);

            // The return value is discarded; results are read from hpuVerso, which this call has
            // just replaced.
            CalculateVersoRHP((AhuSize)_ahuSize, _tAirInSupply, _rhAirInSupply, _tAirInExhaust, _rhAirInExhaust,
                _tAirOutSupply, _airVolumeFlowRateSupply, _airVolumeFlowRateExhaust, _fluidType, mode, heatPumpSelected);

            StringBuilder outString = new StringBuilder();
            // Field 0 of the output is always the error code.
            outString.Append(hpuVerso.ErrorCode).Append(';');
            // Error codes 2 to 6 and 11 give no readable results, so all 27 result fields are
            // written as 0. Other codes, including 1 and 7 upward except 11, fall through and
            // report the computed values.
            if (hpuVerso.ErrorCode > 1 && hpuVerso.ErrorCode < 7 || hpuVerso.ErrorCode == 11)
            {
                // The zeros come in groups of 6, 6, 6, 6 and 3, making 27, which matches the
                // normal layout so callers can index both the same way.
                outString.Append(0).Append(';').Append(0).Append(';').Append(0).Append(';').Append(0).Append(';')
                    .Append(0).Append(';').Append(0).Append(';');
                outString.Append(0).Append(';').Append(0).Append(';').Append(0).Append(';').Append(0).Append(';')
                    .Append(0).Append(';').Append(0).Append(';');
                outString.Append(0).Append(';').Append(0).Append(';').Append(0).Append(';').Append(0).Append(';')
                    .Append(0).Append(';').Append(0).Append(';');
                outString.Append(0).Append(';').Append(0).Append(';').Append(0).Append(';').Append(0).Append(';')
                    .Append(0).Append(';').Append(0).Append(';');
                outString.Append(0).Append(';').Append(0).Append(';').Append(0).Append(';');
                rhpString = outString.ToString();
                return;
            }
            // Fields 1 to 6 describe the condenser: air velocity, capacity, outlet air temperature
            // and relative humidity, wet air pressure drop, and the step configuration as an
            // integer.
            outString.Append(hpuVerso.Condenser.FreonResults.AirVelocity).Append(';');
            outString.Append(((GenericCoil)hpuVerso.Condenser).UsageData.CoilCapacity).Append(';');
            outString.Append(((GenericCoil)hpuVerso.Condenser).InputData.AirParametersOut.Temperature).Append(';');
            outString.Append(((GenericCoil)hpuVerso.Condenser).InputData.AirParametersOut.RelHumidity).Append(';');
            outString.Append(hpuVerso.Condenser.FreonResults.CalculatedAirWetPressureDrop).Append(';');
            outString.Append((int)hpuVerso.Condenser.UsageDataFreon.StepsConfiguration).Append(';');

            // Fields 7 to 12 give the same six values for the evaporator.
            outString.Append(hpuVerso.Evaporator.FreonResults.AirVelocity).Append(';');
            outString.Append(((GenericCoil)hpuVerso.Evaporator).UsageData.CoilCapacity).Append(';');
            outString.Append(((GenericCoil)hpuVerso.Evaporator).InputData.AirParametersOut.Temperature).Append(';');
            outString.Append(((GenericCoil)hpuVerso.Evaporator).InputData.AirParametersOut.RelHumidity).Append(';');
            outString.Append(hpuVerso.Evaporator.FreonResults.CalculatedAirWetPressureDrop).Append(';');
            outString.Append((int)hpuVerso.Evaporator.UsageDataFreon.StepsConfiguration).Append(';');

            // Fields 13 to 17 are refrigerant values; condensation temperature comes from the
            // evaporator's freon data and hot gas temperature from the condenser's.
            outString.Append(hpuVerso.Evaporator.UsageDataFreon.CondensationTemperature).Append(';');
            outString.Append(hpuVerso.Evaporator.UsageDataFreon.EvaporationTemperature).Append(';');
            outString.Append(hpuVerso.Evaporator.UsageDataFreon.Subcooling).Append(';');
            outString.Append(hpuVerso.Evaporator.UsageDataFreon.Superheating).Append(';');
            outString.Append(hpuVerso.Condenser.UsageDataFreon.HotGasTemperature).Append(';');
            // Field 18 holds every refrigerant mass in a single field, joined with plus signs
            // because the semicolon separates fields; for example, masses 1.2 and 1.5 give
            // "1.2+1.5".
            outString.Append(string.Join("+", hpuVerso.HeatPumpData.FreonMass.Select(p => p.ToString()).ToArray())).Append(';');

            // Field 19 is compressor capacities plus inputs; fields 20 and 21 give each sum on its
            // own.
            outString.Append((hpuVerso.comprCapacity.Sum() + hpuVerso.comprInput.Sum())).Append(';');
            outString.Append(hpuVerso.comprCapacity.Sum()).Append(';');
            outString.Append(hpuVerso.comprInput.Sum()).Append(';');
            // Field 22 is COP when mode is 0 and EER for any other mode.
            outString.Append((mode == 0 ? hpuVerso.COP : hpuVerso.EER)).Append(';');
            // Field 23 counts compressor entries that are not empty strings. Field 24 is the
            // maximum current, and field 25 is CompressorUsed, which ExtCalculateRHPBothModes
            // reads by that index.
            outString.Append(hpuVerso.HeatPumpData.Compressor.Count(s => s != "")).Append(';');
            outString.Append(hpuVerso.HeatPumpData.MaxCurrent).Append(';');
            outString.Append(hpuVerso.CompressorUsed).Append(';');

            // Fields 26 and 27 are the nominal winter and summer powers, so a full result has 28
            // fields, each followed by a separator.
            outString.Append(hpuVerso.HeatPumpData.NominalPowerWinter).Append(';');
            outString.Append(hpuVerso.HeatPumpData.NominalPowerSummer).Append(';');

            // The caller's input string is replaced by the results, so the input is gone after the
            // call.
            rhpString = outString.ToString();
        }

        /// <summary>
        /// Uses the same string protocol and output layout as ExtCalculateRHP, but runs a Domekt
        /// unit through CalculateDomektRHP.
        /// </summary>
        public static void ExtCalculateDomektRHP([MarshalAs(UnmanagedType.LPWStr)] ref string rhpString)
        {
            string decimalSeparator = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
            rhpString = rhpString.Replace(",", decimalSeparator).Replace(".", decimalSeparator);
            string[] dataString = rhpString.Split(';');

            int _ahuSize = Convert.ToInt32(dataString[0]);
            double _tAirInSupply = Convert.ToDouble(dataString[1]);
            double _rhAirInSupply = Convert.ToDouble(dataString[2]);
            double _tAirInExhaust = Convert.ToDouble(dataString[3]);
            double _rhAirInExhaust = Convert.ToDouble(dataString[4]);
            double _tAirOutSupply = Convert.ToDouble(dataString[5]);
            double _airVolumeFlowRateSupply = Convert.ToDouble(dataString[6]);
            double _airVolumeFlowRateExhaust = Convert.ToDouble(dataString[7]);
            // Refrigerant is fixed at type 4 here, unlike the Verso entry point.
            int _fluidType = 4;
            int mode = Convert.ToInt32(dataString[8]);
            int heatPumpSelected = Convert.ToInt32(dataString[9]);

            CalculateDomektRHP((AhuSize)_ahuSize, _tAirInSupply, _rhAirInSupply, _tAirInExhaust, _rhAirInExhaust, _tAirOutSupply,
                _airVolumeFlowRateSupply, _airVolumeFlowRateExhaust, _fluidType, mode, heatPumpSelected);


            StringBuilder outString = new StringBuilder();
            outString.Append(hpuDomekt.ErrorCode).Append(';');
            // Only error codes 2 to 6 zero the results here; code 11 reports computed values,
            // unlike in ExtCalculateRHP.
            if (hpuDomekt.ErrorCode > 1 && hpuDomekt.ErrorCode < 7)
            {
                outString.Append(0).Append(';').Append(0).Append(';').Append(0).Append(';').Append(0).Append(';')
                    .Append(0).Append(';').Append(0).Append(';');
                outString.Append(0).Append(';').Append(0).Append(';').Append(0).Append(';').Append(0).Append(';')
                    .Append(0).Append(';').Append(0).Append(';');
                outString.Append(0).Append(';').Append(0).Append(';').Append(0).Append(';').Append(0).Append(';')
                    .Append(0).Append(';').Append(0).Append(';');
                outString.Append(0).Append(';').Append(0).Append(';').Append(0).Append(';').Append(0).Append(';')
                    .Append(0).Append(';').Append(0).Append(';');
                outString.Append(0).Append(';').Append(0).Append(';').Append(0).Append(';');
                rhpString = outString.ToString();
                return;
            }
            outString.Append(hpuDomekt.Condenser.FreonResults.AirVelocity).Append(';');
            outString.Append(((GenericCoil)hpuDomekt.Condenser).UsageData.CoilCapacity).Append(';');
            outString.Append(((GenericCoil)hpuDomekt.Condenser).InputData.AirParametersOut.Temperature).Append(';');
            outString.Append(((GenericCoil)hpuDomekt.Condenser).InputData.AirParametersOut.RelHumidity).Append(';');
            outString.Append(hpuDomekt.Condenser.FreonResults.CalculatedAirWetPressureDrop).Append(';');
            outString.Append((int)hpuDomekt.Condenser.UsageDataFreon.StepsConfiguration).Append(';');

            outString.Append(hpuDomekt.Evaporator.FreonResults.AirVelocity).Append(';');
            outString.Append(((GenericCoil)hpuDomekt.Evaporator).UsageData.CoilCapacity).Append(';');
            outString.Append(((GenericCoil)hpuDomekt.Evaporator).InputData.AirParametersOut.Temperature).Append(';');
            outString.Append(((GenericCoil)hpuDomekt.Evaporator).InputData.AirParametersOut.RelHumidity).Append(';');
            outString.Append(hpuDomekt.Evaporator.FreonResults.CalculatedAirWetPressureDrop).Append(';');
            outString.Append((int)hpuDomekt.Evaporator.UsageDataFreon.StepsConfiguration).Append(';');

            outString.Append(hpuDomekt.Evaporator.UsageDataFreon.CondensationTemperature).Append(';');
            outString.Append(hpuDomekt.Evaporator.UsageDataFreon.EvaporationTemperature).Append(';');
            outString.Append(hpuDomekt.Evaporator.UsageDataFreon.Subcooling).Append(';');
            outString.Append(hpuDomekt.Evaporator.UsageDataFreon.Superheating).Append(';');
            outString.Append(hpuDomekt.Condenser.UsageDataFreon.HotGasTemperature).Append(';');
            outString.Append(string.Join("+", hpuDomekt.HeatPumpData.FreonMass.Select(p => p.ToString()).ToArray())).Append(';');

            outString.Append((hpuDomekt.comprCapacity.Sum() + hpuDomekt.comprInput.Sum())).Append(';');
            outString.Append(hpuDomekt.comprCapacity.Sum()).Append(';');
            outString.Append(hpuDomekt.comprInput.Sum()).Append(';');
            outString.Append((mode == 0 ? hpuDomekt.COP : hpuDomekt.EER)).Append(';');
            outString.Append(hpuDomekt.HeatPumpData.Compressor.Count(s => s != "")).Append(';');
            outString.Append(hpuDomekt.HeatPumpData.MaxCurrent).Append(';');
            outString.Append(hpuDomekt.CompressorUsed).Append(';');

            outString.Append(hpuDomekt.HeatPumpData.NominalPowerWinter).Append(';');
            outString.Append(hpuDomekt.HeatPumpData.NominalPowerSummer).Append(';');

            rhpString = outString.ToString();

        }

        /// <summary>
        /// Takes heating and cooling inputs in the ExtCalculateRHP format and returns results in
        /// both. Setting field 10 to "1" in both inputs requests seasonal figures. That step also
        /// reads fields 11 to 15 of the winter input: average inlet temperature, the value passed
        /// as _BreakTerminalTemp, discharge pipe, pipe age and fFOMV.
        /// </summary>
        public static void ExtCalculateRHPBothModes([MarshalAs(UnmanagedType.LPWStr)] ref string winterString,
            [MarshalAs(UnmanagedType.LPWStr)] ref string summerString)
        {
            // Copies of the raw inputs are kept because ExtCalculateRHP overwrites its argument
            // with results, while reruns and the seasonal step need the original fields.
            string winterStringBackup = winterString;
            string summerStringBackup = summerString;

            ExtCalculateRHP(ref winterString);
            // The next run replaces hpuVerso, so the heating unit is kept here.
            hpuVersoWinter = hpuVerso;

            // Index 25 of a result is CompressorUsed. When heating reports 2, the cooling input's
            // heat pump selection in field 9 is set to 2 before cooling runs.
            if (winterString.Split(';')[25] == "2")
            {
                string[] temp = summerString.Split(';');
                temp[9] = "2";
                summerString = string.Join(";", temp);
            }

            ExtCalculateRHP(ref summerString);
            hpuVersoSummer = hpuVerso;

            // configSelected is "2" when both results report 2 or when they differ. Equal values
            // other than 2 give "1"; for example, both "0" give "1".
            string cp1 = winterString.Split(';')[25];
            string cp2 = summerString.Split(';')[25];
            string configSelected = cp1 == "2" && cp2 == "2" ? "2" : "1";
            // When they differ, the heating case is rerun with selection 2 if it reported "1";
            // otherwise the cooling case is rerun with selection 2. Each rerun starts from its
            // backup, so fresh input replaces the earlier result string. For example, winter "1"
            // and summer "2" means winter reruns with field 9 set to "2".
            if (cp1 != cp2)
            {
                configSelected = "2";
                if (cp1 == "1")
                {
                    string[] temp = winterStringBackup.Split(';');
                    temp[9] = "2";
                    winterString = string.Join(";", temp);
                    ExtCalculateRHP(ref winterString);
                    // The rerun replaced hpuVerso, so the kept heating unit is updated to match
                    // the new result string.
                    hpuVersoWinter = hpuVerso;
                }
                else
                {
                    string[] temp = summerStringBackup.Split(';');
                    temp[9] = "2";
                    summerString = string.Join(";", temp);
                    ExtCalculateRHP(ref summerString);
                    hpuVersoSummer = hpuVerso;
                }
            }

            // Seasonal figures are computed only when both inputs have more than ten fields and
            // field 10 is "1" in each.
            if (winterStringBackup.Split(';').Length > 10 && winterStringBackup.Split(';')[10] == "1"
                && summerStringBackup.Split(';').Length > 10 && summerStringBackup.Split(';')[10] == "1")
            {
                string decimalSeparator = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
                // The backup still holds the raw input, so the same separator replacement as in
                // ExtCalculateRHP is applied before parsing.
                winterStringBackup = winterStringBackup.Replace(",", decimalSeparator).Replace(".", decimalSeparator);
                string[] dataString = winterStringBackup.Split(';');

                int _ahuSize = Convert.ToInt32(dataString[0]);
                double _tAirInSupply = Convert.ToDouble(dataString[1]);
                double _rhAirInSupply = Convert.ToDouble(dataString[2]);
                double _tAirInExhaust = Convert.ToDouble(dataString[3]);
                double _rhAirInExhaust = Convert.ToDouble(dataString[4]);
                double _tAirOutSupply = Convert.ToDouble(dataString[5]);
                double _airVolumeFlowRateSupply = Convert.ToDouble(dataString[6]);
                double _airVolumeFlowRateExhaust = Convert.ToDouble(dataString[7]);
                int _fluidType = 4;
                int mode = Convert.ToInt32(dataString[8]);
                // The seasonal calculations use the configuration settled above, not the raw field
                // 9.
                int hps = Convert.ToInt32(configSelected);
                string DischargePipe = dataString[13];
                string PipeAge = dataString[14];
                double _BreakTerminalTemp = Convert.ToDouble(dataString[12]);

                double fFOMV = Convert.ToDouble(dataString[15]);
                double _tAirInAVG = Convert.ToDouble(dataString[11]);

                // CalcScop runs on the kept heating unit using values from the winter input only.
                hpuVersoWinter.CalcScop((AhuSize)_ahuSize, DischargePipe, PipeAge, _BreakTerminalTemp, fFOMV, _tAirInAVG,
                    _tAirOutSupply, _airVolumeFlowRateSupply, _airVolumeFlowRateExhaust, _fluidType, hps);

                // Winter output gains three SCOP values and a 0 in the slot where the summer
                // output carries SEER, so the appended seasonal fields line up, with SCOP in the
                // first three and SEER in the fourth.
                winterString += hpuVersoWinter.SCOP[0] + ";" + hpuVersoWinter.SCOP[1] + ";" + hpuVersoWinter.SCOP[2]
                    + ";" + "0" + ";";

                summerStringBackup = summerStringBackup.Replace(",", decimalSeparator).Replace(".", decimalSeparator);
                // Only the supply outlet temperature comes from the cooling input; size, pipes,
                // temperatures and flow rates for CalcSeer are reused from the winter input.
                _tAirOutSupply = Convert.ToDouble(summerStringBackup.Split(';')[5]);

                hpuVersoSummer.CalcSeer((AhuSize)_ahuSize, DischargePipe, PipeAge, _BreakTerminalTemp, _tAirOutSupply,
                    _airVolumeFlowRateSupply, _airVolumeFlowRateExhaust, _fluidType, hps);

                // Summer output puts zeros in the three SCOP slots and SEER in the fourth.
                summerString += "0" + ";" + "0" + ";" + "0" + ";" + hpuVersoSummer.SEER + ";";

            }
            else
            {
                // Without the seasonal request, both outputs get zeros where the seasonal values
                // would go.
                winterString += ";0;0;0;0;";
                summerString += ";0;0;0;0;";
            }
        }
    }
}
