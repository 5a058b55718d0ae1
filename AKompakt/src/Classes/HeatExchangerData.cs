/*
 * Rates the heat recovery section for one season and exposes supply and exhaust air states,
 * pressure drops, efficiencies and capacities. GetData seeds both airstreams with their inlet
 * states copied to the outlets. Then, by manufacturer, it calls the rotor engine through
 * CalcRotor, calls the plate-exchanger routine, or does nothing, and parses the reply into the
 * properties. Derived figures, the pressure-drop switch and the face-velocity check follow. For
 * RHP units CalculateHeatPump runs last, because it reads the outlet states and TotalHeat just
 * set, and it writes its compressor selection back through the ref argument.
 */
using System;
using System.Globalization;
using System.Linq;
using AKompakt.Enums;
using AKompakt.Structures;
using Newtonsoft.Json;

namespace AKompakt.Classes
{
    /// <summary>
    /// Heat recovery of one season. Manufacturer 1 is a rotor (rated by the ARotor engine; calc string
    /// "wheel diameter mm;wheel depth 0 = 200 mm, 1 = 120 mm"), 0 no exchanger (the air passes), any other a
    /// plate exchanger rated by Heatex32 (calc string = its model, "type;length;width;stack;gap"). An RHP
    /// unit adds the reversible heat pump (QuavaVio) after the rotor; its figures are texts, null when
    /// the heat pump could not be calculated.
    /// </summary>
    public class HeatExchangerData
    {
        [JsonProperty("SupplyInletTemperature")] public double SupplyInletTemperature { get; private set; }
        [JsonProperty("SupplyInletRelHumidity")] public double SupplyInletRelHumidity { get; private set; }
        [JsonProperty("SupplyOutletTemperature")] public double SupplyOutletTemperature { get; private set; }
        [JsonProperty("SupplyOutletRelHumidity")] public double SupplyOutletRelHumidity { get; private set; }
        [JsonProperty("ExhaustInletTemperature")] public double ExhaustInletTemperature { get; private set; }
        [JsonProperty("ExhaustInletRelHumidity")] public double ExhaustInletRelHumidity { get; private set; }
        [JsonProperty("ExhaustOutletTemperature")] public double ExhaustOutletTemperature { get; private set; }
        [JsonProperty("ExhaustOutletRelHumidity")] public double ExhaustOutletRelHumidity { get; private set; }
        [JsonProperty("SupplyPressDrop")] public double SupplyPressDrop { get; private set; } // Pa
        [JsonProperty("ExhaustPressDrop")] public double ExhaustPressDrop { get; private set; } // Pa
        [JsonProperty("SupplyAirFaceVelocity")] public double SupplyAirFaceVelocity { get; private set; } // m/s
        [JsonProperty("ExhaustAirFaceVelocity")] public double ExhaustAirFaceVelocity { get; private set; } // m/s
        [JsonProperty("SupplyTempEfficiency")] public double SupplyTempEfficiency { get; private set; } // %
        [JsonProperty("SupplyHumEfficiency")] public double SupplyHumEfficiency { get; private set; } // %
        [JsonProperty("SupplyDryTempEfficiency")] public double SupplyDryTempEfficiency { get; private set; } // %
        [JsonProperty("BalancedEfficiency")] public double BalancedEfficiency { get; private set; } // %
        [JsonProperty("SupplyEnergyRecovery")] public double SupplyEnergyRecovery { get; private set; } // kW
        [JsonProperty("SensibleHeat")] public double SensibleHeat { get; private set; } // kW
        [JsonProperty("LatentHeat")] public double LatentHeat { get; private set; } // kW
        [JsonProperty("TotalHeat")] public double TotalHeat { get; private set; } // kW
        [JsonProperty("Condensation")] public double Condensation { get; private set; } // kg/h
        /// <summary>
        /// Raw reply text; which rotor reply field it comes from depends on rotorWithPurgeSection.
        /// </summary>
        [JsonProperty("OACF")] public string OACF { get; private set; }

        /// <summary>
        /// RHP figures are display texts, rounded and formatted in the current culture; they stay
        /// null when the heat pump reply carries error code 2 to 6.
        /// </summary>
        [JsonProperty("SupplyAirOutTemperatureRHP")] public string SupplyAirOutTemperatureRHP { get; private set; }
        [JsonProperty("SupplyAirOutRelHumidityRHP")] public string SupplyAirOutRelHumidityRHP { get; private set; }
        /// <summary>
        /// The two RHP pressure drops stay numeric and unrounded, unlike the other RHP figures.
        /// </summary>
        [JsonProperty("SupplyAirPressureDropRHP")] public double SupplyAirPressureDropRHP { get; private set; } // Pa
        [JsonProperty("SupplyAirVelocityRHP")] public string SupplyAirVelocityRHP { get; private set; }
        [JsonProperty("ExhaustAirOutTemperatureRHP")] public string ExhaustAirOutTemperatureRHP { get; private set; }
        [JsonProperty("ExhaustAirOutRelHumidityRHP")] public string ExhaustAirOutRelHumidityRHP { get; private set; }
        [JsonProperty("ExhaustAirPressureDropRHP")] public double ExhaustAirPressureDropRHP { get; private set; } // Pa
        [JsonProperty("ExhaustAirVelocityRHP")] public string ExhaustAirVelocityRHP { get; private set; }
        [JsonProperty("CondensationTemperatureRHP")] public string CondensationTemperatureRHP { get; private set; }
        [JsonProperty("EvaporationTemperatureRHP")] public string EvaporationTemperatureRHP { get; private set; }
        [JsonProperty("CopRHP")] public string CopRHP { get; private set; }
        [JsonProperty("SystemCop_EerRHP")] public string SystemCop_EerRHP { get; private set; }
        [JsonProperty("CoilCapacityRHP")] public string CoilCapacityRHP { get; private set; } // kW
        [JsonProperty("TotalCapacityRHP")] public string TotalCapacityRHP { get; private set; } // kW
        [JsonProperty("ElectricalPowerRHP")] public string ElectricalPowerRHP { get; private set; } // kW
        /// <summary>
        /// Compressor count, freon mass and max current are copied verbatim from the reply text.
        /// </summary>
        [JsonProperty("CompressorCountRHP")] public string CompressorCountRHP { get; private set; }
        [JsonProperty("FreonMassRHP")] public string FreonMassRHP { get; private set; } // kg
        [JsonProperty("MaxCurrentRHP")] public string MaxCurrentRHP { get; private set; } // A
        [JsonProperty("VoltageRHP")] public string VoltageRHP { get; private set; }
        [JsonProperty("TemperatureEfficiencyRHP")] public string TemperatureEfficiencyRHP { get; private set; } // %

        private const double MinFaceVelocity = 0.5; // m/s; slower air gives error 447 (tooLowVelocity)

        // Compressor options of the RHP sizes, in the order of the heat pump's selections 1 and 2.
        private static readonly (string size, double[] options)[] CompressorOptions =
        {
            ("400", new[] { 0.9, 1.8 }), ("600", new[] { 1.8, 2.8 }), ("800", new[] { 2.8, 3.9 }), ("1300", new[] { 3.9, 5.1 }), ("1500", new[] { 5.1 })
        };

        /// <summary>
        /// Rates the exchanger for the season. Returns 0, 447 when checkLimits is set and the face velocity
        /// is too low, or 448 when the engine could not rate it (the air then passes unchanged).
        /// compressorFromDll: in, a heat pump selection to keep (0 = by compressorTypeRHP); out, the one used.
        /// </summary>
        internal int GetData(FlowPressData fpd, TempHumidData thd, int manufacturer, string calcString, string model, RotorWave rotorWave, bool winter,
            bool checkLimits, bool preHeaterUsed, double preHeaterTemperature, double preHeaterRelHumidity, bool isRhp, string shortCode,
            ref int compressorFromDll, bool rotorWithPurgeSection, double compressorTypeRHP, bool withPressureDrop)
        {
            // A preheater's outlet state replaces outdoor air on the supply side; the exhaust side
            // always starts from room air.
            SupplyInletTemperature = preHeaterUsed ? preHeaterTemperature : thd.OutdoorTemp;
            SupplyInletRelHumidity = preHeaterUsed ? preHeaterRelHumidity : thd.OutdoorRh;
            ExhaustInletTemperature = thd.RoomTemp;
            ExhaustInletRelHumidity = thd.RoomRh;
            // Outlets start equal to inlets. With manufacturer 0, a rotor without a wave, or a
            // failed engine call, the air therefore passes unchanged, including when 448 is
            // returned.
            SupplyOutletTemperature = SupplyInletTemperature;
            SupplyOutletRelHumidity = SupplyInletRelHumidity;
            ExhaustOutletTemperature = ExhaustInletTemperature;
            ExhaustOutletRelHumidity = ExhaustInletRelHumidity;
            int error = 0;

            // Manufacturer 1 with RotorWave.None skips both branches and behaves like no
            // exchanger.
            if (manufacturer == 1 && rotorWave != RotorWave.None)
            {
                string[] r = CalcRotor(calcString, rotorWave, fpd.SupplyFlow, SupplyInletTemperature, SupplyInletRelHumidity, fpd.ExhaustFlow,
                    ExhaustInletTemperature, ExhaustInletRelHumidity);
                // Reply field 0 is the engine status; any text other than "0" counts as a failure.
                if (r[0] != "0")
                {
                    LibInterface.Log.Error("Rotor error " + r[0]);
                    error = 448;
                }
                else
                {
                    // Reply fields are parsed with the current culture.
                    Func<int, double> n = i => double.Parse(r[i]);
                    SupplyOutletTemperature = n(22);
                    SupplyOutletRelHumidity = n(25);
                    ExhaustOutletTemperature = n(23);
                    ExhaustOutletRelHumidity = n(24);
                    SupplyPressDrop = n(8);
                    ExhaustPressDrop = n(9);
                    SupplyAirFaceVelocity = n(10);
                    ExhaustAirFaceVelocity = n(11);
                    SupplyTempEfficiency = n(46);
                    SupplyHumEfficiency = n(48);
                    SensibleHeat = n(41);
                    LatentHeat = n(50);
                    TotalHeat = n(40);
                    Condensation = n(29);
                    OACF = r[rotorWithPurgeSection ? 54 : 55];
                }
            }
            else if (manufacturer != 0 && manufacturer != 1)
            {
                // The routine takes its arguments by reference; the arrays are handed over by
                // reference to their first element.
                byte units = 1, mode = 0, status = 0, count = 0;
                // Input order: supply flow, exhaust flow, supply temperature and humidity, exhaust
                // temperature and humidity, then a fixed last value.
                double[] input = { fpd.SupplyFlow, fpd.ExhaustFlow, SupplyInletTemperature, SupplyInletRelHumidity, ExhaustInletTemperature, ExhaustInletRelHumidity, 101325 };
                double[] output = new double[32];
                ObrobexAhu.GET_CALC_HEATEX(ref units, ref mode, ref input[0], calcString, ref status, ref count, ref output[0]);
                // A nonzero status keeps the pass-through outlet values.
                if (status != 0)
                {
                    LibInterface.Log.Error("Heatex error " + status);
                    error = 448;
                }
                else
                {
                    SupplyOutletTemperature = output[0];
                    SupplyOutletRelHumidity = output[1];
                    ExhaustOutletTemperature = output[2];
                    ExhaustOutletRelHumidity = output[3];
                    SupplyPressDrop = output[4];
                    ExhaustPressDrop = output[5];
                    SupplyTempEfficiency = output[6];
                    SensibleHeat = output[8];
                    Condensation = output[9];
                    SupplyAirFaceVelocity = output[10];
                    ExhaustAirFaceVelocity = output[11];
                    SupplyHumEfficiency = output[12];
                    TotalHeat = output[13];
                    // Latent heat is derived, not read from the reply: total 12.4 kW and sensible
                    // 9.8 kW give 2.6 kW.
                    LatentHeat = TotalHeat - SensibleHeat;
                }
            }
            // These three copy whichever branch's supply efficiency and total heat are now set.
            SupplyDryTempEfficiency = SupplyTempEfficiency;
            BalancedEfficiency = SupplyTempEfficiency;
            SupplyEnergyRecovery = TotalHeat;
            // Drops are zeroed after rating, so states and velocities still come from the rating.
            if (!withPressureDrop) SupplyPressDrop = ExhaustPressDrop = 0;
            // Runs only after a successful rating of a real exchanger, and the slower airstream
            // decides: 0.62 m/s supply with 0.48 m/s exhaust gives 447.
            if (checkLimits && error == 0 && manufacturer != 0 && Math.Min(SupplyAirFaceVelocity, ExhaustAirFaceVelocity) < MinFaceVelocity) error = 447;

            // The heat pump runs whatever error was found, using the exchanger's outlet states as
            // its inlets.
            if (isRhp) CalculateHeatPump(fpd, thd, winter, shortCode, ref compressorFromDll, compressorTypeRHP);
            return error;
        }

        /// <summary>
        /// Rotor engine call: reply fields of ARotor's CalcRotor (0 status, 8/9 pressure drops, 10/11
        /// velocities, 22-25 outlet states, 40/41/50 capacities, 46/48 efficiencies, 54/55 OACF).
        /// </summary>
        internal static string[] CalcRotor(string calcString, RotorWave rotorWave, double supplyFlow, double supplyT, double supplyRh, double exhaustFlow,
            double exhaustT, double exhaustRh)
        {
            // A trailing AZM, AZ or AH on the wave name is cut off and mapped to foil M, Z or H. A
            // name ending in AZ, for example, loses those two letters and gets foil Z. Without a
            // suffix the foil stays N.
            string wave = rotorWave.ToString(), foil = "N";
            foreach (var suffix in new[] { ("AZM", "M"), ("AZ", "Z"), ("AH", "H") })
            {
                if (wave.EndsWith(suffix.Item1))
                {
                    wave = wave.Substring(0, wave.Length - suffix.Item1.Length);
                    foil = suffix.Item2;
                    break;
                }
            }
            // Only the first two calc-string fields are used, and both must be present.
            var c = calcString.Split(';');
            // Invariant formatting keeps decimal points whatever the machine culture is. Flows are
            // rounded to whole numbers, while temperatures and humidities pass as given.
            string input = FormattableString.Invariant($"{foil};;0;{c[0]};{wave};{Math.Round(supplyFlow)};{supplyT};{supplyRh};{Math.Round(exhaustFlow)};{exhaustT};{exhaustRh};PN-A1;SZ;0;101325;{c[1]}");
            string output = "";
            // The engine fills output by reference; the caller indexes the split fields by
            // position.
            ARotor.ExportInterface.CalcRotor(input, ref output);
            return output.Split(';');
        }

        private void CalculateHeatPump(FlowPressData fpd, TempHumidData thd, bool winter, string shortCode, ref int compressorFromDll, double compressorTypeRHP)
        {
            // The size is the third space-separated word of shortCode. It must match a
            // CompressorOptions entry when a lookup is needed, and a heat-pump size enum named "d"
            // plus that word.
            string size = shortCode.Split(' ')[2];
            // A selection passed in wins. Otherwise compressorTypeRHP 1 or 2 is used directly, and
            // any other nonzero value is looked up among the size's options. For size 600, a value
            // of 2.8 is found at index 1 and gives selection 2. A value not in the list gives
            // index -1 and selection 0.
            int selection = compressorFromDll;
            if (selection == 0 && (compressorTypeRHP == 1 || compressorTypeRHP == 2)) selection = (int)compressorTypeRHP;
            else if (selection == 0 && compressorTypeRHP != 0)
                selection = Array.IndexOf(CompressorOptions.First(o => o.size == size).options, compressorTypeRHP) + 1;
            var ahuSize = (QuavaVio.AhuSize)Enum.Parse(typeof(QuavaVio.AhuSize), "d" + size);
            // Request fields are formatted invariantly and joined with semicolons; the season
            // field is 0 for winter and 1 for summer.
            string rhp = string.Join(";", new object[] { (int)ahuSize, SupplyOutletTemperature, SupplyOutletRelHumidity, ExhaustOutletTemperature,
                ExhaustOutletRelHumidity, thd.AirOutParameterValue, fpd.SupplyFlow, fpd.ExhaustFlow, winter ? 0 : 1, selection }
                .Select(o => Convert.ToString(o, CultureInfo.InvariantCulture)));
            // The call replaces rhp with the reply text.
            QuavaVio.Calculation.ExtCalculateDomektRHP(ref rhp);
            string[] r = rhp.Split(';');
            int errorCode = int.Parse(r[0]);
            // Codes 2 to 6 stop here with the RHP texts left null; every other code is parsed as a
            // result.
            if (errorCode > 1 && errorCode < 7)
            {
                LibInterface.Log.Error("RHP error " + errorCode);
                return;
            }
            // The reply is parsed with the current culture, while the request was formatted
            // invariantly.
            Func<int, double> n = i => double.Parse(r[i]);
            // Heating: the supply coil is the condenser (fields 1-6); cooling: the evaporator (7-12).
            int supply = winter ? 1 : 7, exhaust = winter ? 7 : 1;
            // Rounds midpoints away from zero and formats in the current culture: 1.25 with one
            // digit gives "1.3" on machines that use a decimal point.
            Func<double, int, string> text = (v, digits) => Math.Round(v, digits, MidpointRounding.AwayFromZero).ToString(CultureInfo.CurrentCulture);
            SupplyAirVelocityRHP = text(n(supply), 2);
            // Capacity is shown as a magnitude in kW: -4500 W gives "4.5".
            CoilCapacityRHP = text(Math.Abs(n(supply + 1)) / 1000, 2);
            SupplyAirOutTemperatureRHP = text(n(supply + 2), 1);
            SupplyAirOutRelHumidityRHP = text(n(supply + 3), 0);
            SupplyAirPressureDropRHP = n(supply + 4);
            ExhaustAirVelocityRHP = text(n(exhaust), 2);
            ExhaustAirOutTemperatureRHP = text(n(exhaust + 2), 1);
            ExhaustAirOutRelHumidityRHP = text(n(exhaust + 3), 0);
            ExhaustAirPressureDropRHP = n(exhaust + 4);
            // Condensation and evaporation temperatures come from the same fields in both seasons.
            CondensationTemperatureRHP = text(n(13), 1);
            EvaporationTemperatureRHP = text(n(14), 1);
            FreonMassRHP = r[18];
            ElectricalPowerRHP = text(n(21) / 1000, 2);
            CopRHP = text(n(22), 2);
            CompressorCountRHP = r[23];
            MaxCurrentRHP = r[24];
            VoltageRHP = "3~400";
            // The selection the heat pump used is written back, so a caller that passes it in
            // again keeps the same compressor.
            compressorFromDll = int.Parse(r[25]);
            // The unit as a whole: rotor and coil together, against the compressor's input.
            double total = Math.Abs(TotalHeat) + Math.Abs(n(supply + 1)) / 1000;
            TotalCapacityRHP = text(total, 2);
            // A rotor TotalHeat of -8 kW plus a coil of -4500 W gives 12.5 kW. With 3000 W input
            // this yields 1000·12.5/3000 ≈ 4.17, and 0 when the input is not positive.
            SystemCop_EerRHP = text(n(21) > 0 ? 1000 * total / n(21) : 0, 2);
            // Includes the coil, so the figure can pass 100: supply inlet 0, room 22 and coil
            // outlet 26 give 118.2. It is 0 when room and supply inlet are equal.
            TemperatureEfficiencyRHP = text(ExhaustInletTemperature != SupplyInletTemperature
                ? 100 * (n(supply + 2) - SupplyInletTemperature) / (ExhaustInletTemperature - SupplyInletTemperature) : 0, 1);
        }
    }
}
