/*
 * Sizes the supply and exhaust fans of one unit for one operating case and reports their
 * electrical and acoustic figures. GetData first adds up, for each airstream, the external
 * pressure and every internal drop into a static pressure. It then asks FanAt for each fan's
 * operating point at that flow and pressure, and checks both points against the unit's fan
 * polynomial. From the two points it derives power, current, SFP and efficiency values, then
 * octave-band sound at each connection and through the casing. The returned int is 0 or the
 * out-of-range code, and the properties are filled either way.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using AKompakt.Enums;
using AKompakt.Structures;
using Newtonsoft.Json;

namespace AKompakt.Classes
{
    /// <summary>
    /// Supply and exhaust fans of one season. Each fan works against the external pressure plus every
    /// internal drop (casing and filter polynomials, rotor and coil coefficients or the calculated coil
    /// drop, duct coils, silencers, RHP coils); the unit's fan polynomial must reach that point. Speed,
    /// power, current and sound come from the fan maker's library: manufacturer 1 ebm-papst
    /// (EbmPapstFan.dll), 2 Ziehl-Abegg (FANselect.dll); pmData "motor efficiency;inverter efficiency"
    /// marks a Ziehl-Abegg impeller on a PM motor. Silencers A-D (supply inlet, supply outlet, exhaust
    /// inlet, exhaust outlet) are "type;accounting code".
    /// </summary>
    public class VentilatorData
    {
        /// <summary>
        /// A-weighting corrections of the octave bands 63-8000 Hz, added to each band before the
        /// energy sum that fills slot 8 of every sound array.
        /// </summary>
        private static readonly double[] AWeighting = { -26.2, -16.1, -8.6, -3.2, 0, 1.2, 1.0, -1.1 };
        // Sample insertion loss of a silencer and sound reduction of a 30 mm casing panel, 63-8000 Hz.
        private static readonly double[] SilencerLoss = { 2, 4, 9, 15, 20, 18, 13, 10 };
        /// <summary>
        /// Subtracted band by band from the logarithmic sum of both fan outlets; GetData corrects
        /// this 30 mm reference by 0.2 dB per mm of panel thickness.
        /// </summary>
        private static readonly double[] PanelLoss = { 8, 10, 14, 18, 22, 25, 27, 28 };
        /// <summary>
        /// Used in GetData's silencer drop as ζ·ρ/2·v² with ρ = 1.2 kg/m³.
        /// </summary>
        private const double SilencerZeta = 0.6; // pressure loss coefficient over the duct's dynamic pressure (sample)
        /// <summary>
        /// Returned by GetData when a fan point cannot be found or lies above the unit's fan curve.
        /// </summary>
        private const int FanOutOfRange = 445;

        [JsonProperty("SupplyFanStaticPress")] public double SupplyFanStaticPress { get; private set; } // Pa
        [JsonProperty("ExhaustFanStaticPress")] public double ExhaustFanStaticPress { get; private set; } // Pa
        [JsonProperty("SupplyFanUsablePower")] public double SupplyFanUsablePower { get; private set; } // W
        [JsonProperty("ExhaustFanUsablePower")] public double ExhaustFanUsablePower { get; private set; } // W
        [JsonProperty("SupplyFanRotatingSpeed")] public double SupplyFanRotatingSpeed { get; private set; } // rpm
        [JsonProperty("ExhaustFanRotatingSpeed")] public double ExhaustFanRotatingSpeed { get; private set; } // rpm
        [JsonProperty("SupplyFanRunningCurrent")] public double SupplyFanRunningCurrent { get; private set; } // A
        [JsonProperty("ExhaustFanRunningCurrent")] public double ExhaustFanRunningCurrent { get; private set; } // A
        [JsonProperty("SupplyFanSfp")] public double SupplyFanSfp { get; private set; } // kW/(m³/s)
        [JsonProperty("ExhaustFanSfp")] public double ExhaustFanSfp { get; private set; } // kW/(m³/s)
        [JsonProperty("SupplyElectricPowerToMotorPM")] public double SupplyElectricPowerToMotorPM { get; private set; } // kW
        [JsonProperty("ExhaustElectricPowerToMotorPM")] public double ExhaustElectricPowerToMotorPM { get; private set; } // kW
        [JsonProperty("SupplyInternalPd")] public double SupplyInternalPd { get; set; } // Pa
        [JsonProperty("ExhaustInternalPd")] public double ExhaustInternalPd { get; set; } // Pa
        [JsonProperty("FilterPdSupply")] public double FilterPdSupply { get; private set; } // Pa
        [JsonProperty("FilterPdExhaust")] public double FilterPdExhaust { get; private set; } // Pa
        [JsonProperty("SupplyFanOverallEfficiency")] public double SupplyFanOverallEfficiency { get; private set; } // %
        [JsonProperty("AhuSfpV")] public double AhuSfpV { get; private set; } // W/(m³/s)
        [JsonProperty("InputPower")] public double InputPower { get; private set; } // W
        [JsonProperty("MaxCurrent")] public double MaxCurrent { get; private set; } // A
        [JsonProperty("NominalVoltage")] public string NominalVoltage { get; private set; }
        /// <summary>
        /// Each sound array has nine slots: the eight octave bands 63-8000 Hz in 0-7 and their
        /// A-weighted total in 8.
        /// </summary>
        [JsonProperty("OutdoorLw")] public double[] OutdoorLw { get; private set; } = new double[9];
        [JsonProperty("SupplyLw")] public double[] SupplyLw { get; private set; } = new double[9];
        [JsonProperty("ExtractLw")] public double[] ExtractLw { get; private set; } = new double[9];
        [JsonProperty("ExhaustLw")] public double[] ExhaustLw { get; private set; } = new double[9];
        [JsonProperty("BypassLw")] public double[] BypassLw { get; private set; } = new double[9];
        [JsonProperty("CasingLw")] public double[] CasingLw { get; private set; } = new double[9];
        [JsonProperty("CasingLp1M")] public double[] CasingLp1M { get; private set; } = new double[9];
        [JsonProperty("CasingLp3M")] public double[] CasingLp3M { get; private set; } = new double[9];
        /// <summary>
        /// These stay empty unless the matching absorber flag is set and a silencer entry is given,
        /// and the sound loop subtracts SilencerLoss only where the type is non-empty.
        /// </summary>
        [JsonProperty("SilencerTypeSupplyInlet")] public string SilencerTypeSupplyInlet { get; private set; } = "";
        [JsonProperty("SilencerTypeSupplyOutlet")] public string SilencerTypeSupplyOutlet { get; private set; } = "";
        [JsonProperty("SilencerTypeExhaustInlet")] public string SilencerTypeExhaustInlet { get; private set; } = "";
        [JsonProperty("SilencerTypeExhaustOutlet")] public string SilencerTypeExhaustOutlet { get; private set; } = "";
        [JsonProperty("SilencerSupplyInletPressure")] public double SilencerSupplyInletPressure { get; private set; }
        [JsonProperty("SilencerSupplyOutletPressure")] public double SilencerSupplyOutletPressure { get; private set; }
        [JsonProperty("SilencerExhaustInletPressure")] public double SilencerExhaustInletPressure { get; private set; }
        [JsonProperty("SilencerExhaustOutletPressure")] public double SilencerExhaustOutletPressure { get; private set; }
        /// <summary>
        /// The second ';' field of the silencer entry, or null when the entry has none.
        /// </summary>
        [JsonProperty("SilencerSupplyInletAccountingCode")] public string SilencerSupplyInletAccountingCode { get; private set; }
        [JsonProperty("SilencerSupplyOutletAccountingCode")] public string SilencerSupplyOutletAccountingCode { get; private set; }
        [JsonProperty("SilencerExhaustInletAccountingCode")] public string SilencerExhaustInletAccountingCode { get; private set; }
        [JsonProperty("SilencerExhaustOutletAccountingCode")] public string SilencerExhaustOutletAccountingCode { get; private set; }

        /// <summary>A fan operating point: input power W, speed, current, inlet and outlet octave bands.</summary>
        private class FanPoint
        {
            /// <summary>
            /// All of these stay 0 in an empty point, which stands for the OTK exhaust side or a
            /// missing fan, so every figure derived from it becomes 0.
            /// </summary>
            internal double Power, Speed, Current, RatedCurrent, MotorPowerPM;
            internal string Voltage;
            internal double[] Inlet = new double[8], Outlet = new double[8];
        }

        /// <summary>
        /// Order matters: the silencer drops are set before the static pressures that include them,
        /// and those pressures are set before FanAt and the curve check. Flows are in m³/h and
        /// pressures in Pa, and silencers needs four entries.
        /// </summary>
        internal int GetData(FlowPressData fpd, TempHumidData thd, int fanManufacturer, string fanId, string fanModel, int kFactor, string pmData,
            int wheelDiameter, double[] fan, double[] casing, FilterClass filterClassSupply, FilterClass filterClassExhaust, double[] filterSupply,
            double[] filterExhaust, double filterArea, double kWater, double ductCoolerPd, double kRotor, string[] silencers, string shortCode,
            int panelThickness, HeatExchangerData hed, double heaterPd, bool winter, bool isRhp, double extraPd, double rhpSupplyPd, double rhpExhaustPd,
            string ductConnection)
        {
            double qs = fpd.SupplyFlow, qe = fpd.ExhaustFlow;
            // Takes the second space-separated word of shortCode. When that word is "OTK", the
            // exhaust fan is not rated and its curve check is skipped.
            bool isOtk = shortCode.Split(' ').ElementAtOrDefault(1) == "OTK";
            // The filter drop is a·q² + b·q with no constant term; a = 0.00001 and b = 0.01 at
            // 3000 m³/h give 90 + 30 = 120 Pa.
            FilterPdSupply = filterSupply[0] * qs * qs + filterSupply[1] * qs;
            FilterPdExhaust = filterExhaust[0] * qe * qe + filterExhaust[1] * qe;

            // Reads the first digit run of ductConnection as the diameter in mm, so "Ø315" gives
            // 0.315 m. The leading "0" makes a null or digit-free text parse as 0, which sets
            // every silencer drop to 0.
            double ductDiameter = double.Parse("0" + System.Text.RegularExpressions.Regex.Match(ductConnection ?? "", @"\d+").Value) / 1000;
            // Here v is the flow over the round duct area. 3000 m³/h in a 0.315 m duct is 0.833
            // m³/s over 0.0779 m², so v ≈ 10.7 m/s and the drop ≈ 0.36 × 114 ≈ 41 Pa.
            Func<double, double> silencerPd = q => ductDiameter > 0 ? SilencerZeta * 1.2 / 2 * Math.Pow(q / 3600 / (Math.PI * ductDiameter * ductDiameter / 4), 2) : 0;
            // Supply silencer positions use the supply flow and exhaust positions the exhaust
            // flow.
            if (thd.SoundAbsorberSupplyInlet && !string.IsNullOrEmpty(silencers[0]))
            {
                SilencerTypeSupplyInlet = silencers[0].Split(';')[0];
                SilencerSupplyInletAccountingCode = silencers[0].Split(';').ElementAtOrDefault(1);
                SilencerSupplyInletPressure = silencerPd(qs);
            }
            if (thd.SoundAbsorberSupplyOutlet && !string.IsNullOrEmpty(silencers[1]))
            {
                SilencerTypeSupplyOutlet = silencers[1].Split(';')[0];
                SilencerSupplyOutletAccountingCode = silencers[1].Split(';').ElementAtOrDefault(1);
                SilencerSupplyOutletPressure = silencerPd(qs);
            }
            if (thd.SoundAbsorberExhaustInlet && !string.IsNullOrEmpty(silencers[2]))
            {
                SilencerTypeExhaustInlet = silencers[2].Split(';')[0];
                SilencerExhaustInletAccountingCode = silencers[2].Split(';').ElementAtOrDefault(1);
                SilencerExhaustInletPressure = silencerPd(qe);
            }
            if (thd.SoundAbsorberExhaustOutlet && !string.IsNullOrEmpty(silencers[3]))
            {
                SilencerTypeExhaustOutlet = silencers[3].Split(';')[0];
                SilencerExhaustOutletAccountingCode = silencers[3].Split(';').ElementAtOrDefault(1);
                SilencerExhaustOutletPressure = silencerPd(qe);
            }

            // The supply side adds the casing polynomial, filter, linear rotor term, the given
            // heater drop or else kWater·q², duct cooler, extra drop and both supply silencers. An
            // RHP unit also adds the larger of its two supply RHP drops.
            SupplyFanStaticPress = fpd.SupplyPress + Polynomial(casing, qs) + FilterPdSupply + kRotor * qs + (heaterPd > 0 ? heaterPd : kWater * qs * qs)
                + ductCoolerPd + extraPd + SilencerSupplyInletPressure + SilencerSupplyOutletPressure
                + (isRhp ? Math.Max(hed.SupplyAirPressureDropRHP, rhpSupplyPd) : 0);
            // The exhaust side has no heater, cooler or extra term, and for an RHP unit it adds
            // the larger RHP exhaust drop plus 20 Pa.
            ExhaustFanStaticPress = fpd.ExhaustPress + Polynomial(casing, qe) + FilterPdExhaust + kRotor * qe + SilencerExhaustInletPressure
                + SilencerExhaustOutletPressure + (isRhp ? Math.Max(hed.ExhaustAirPressureDropRHP, rhpExhaustPd) + 20 : 0);

            int error = 0;
            // FanAt returns null when the maker's data has no point at this flow and pressure.
            var supplyFan = FanAt(fanManufacturer, fanId, pmData, qs, SupplyFanStaticPress);
            var exhaustFan = isOtk ? new FanPoint() : FanAt(fanManufacturer, fanId, pmData, qe, ExhaustFanStaticPress);
            // The unit's fan curve must reach both points.
            if (supplyFan == null || exhaustFan == null || SupplyFanStaticPress > Polynomial(fan, qs) || !isOtk && ExhaustFanStaticPress > Polynomial(fan, qe))
            {
                error = FanOutOfRange;
                // Null points become empty ones, so the assignments below still run and report 0
                // while the error code tells the caller.
                supplyFan = supplyFan ?? new FanPoint();
                exhaustFan = exhaustFan ?? new FanPoint();
            }

            SupplyFanUsablePower = supplyFan.Power;
            ExhaustFanUsablePower = exhaustFan.Power;
            SupplyFanRotatingSpeed = supplyFan.Speed;
            ExhaustFanRotatingSpeed = exhaustFan.Speed;
            SupplyFanRunningCurrent = supplyFan.Current;
            ExhaustFanRunningCurrent = exhaustFan.Current;
            SupplyElectricPowerToMotorPM = supplyFan.MotorPowerPM;
            ExhaustElectricPowerToMotorPM = exhaustFan.MotorPowerPM;
            // SFP is in kW/(m³/s): 1500 W at 3600 m³/h gives 1.5. A zero flow gives 0 instead of
            // dividing by zero.
            SupplyFanSfp = qs > 0 ? 0.001 * SupplyFanUsablePower / (qs / 3600) : 0;
            ExhaustFanSfp = qe > 0 ? 0.001 * ExhaustFanUsablePower / (qe / 3600) : 0;
            // Air power over input power, in percent: 3600 m³/h at 500 Pa is 500 W of air power,
            // so 1000 W of input gives 50.
            SupplyFanOverallEfficiency = SupplyFanUsablePower > 0 ? 100 * qs / 3600 * SupplyFanStaticPress / SupplyFanUsablePower : 0;
            InputPower = SupplyFanUsablePower + ExhaustFanUsablePower;
            // Both fans' input is divided by the larger of the two flows; only a zero supply flow
            // is guarded.
            AhuSfpV = qs > 0 ? InputPower / (Math.Max(qs, qe) / 3600) : 0;
            // The rated currents of both fans add up, and the voltage comes from the supply fan
            // alone.
            MaxCurrent = supplyFan.RatedCurrent + exhaustFan.RatedCurrent;
            NominalVoltage = supplyFan.Voltage;

            var casingBands = new double[8];
            for (int i = 0; i < 8; i++)
            {
                double loss = SilencerLoss[i];
                // Each connection band is the fan's band minus the sample silencer loss when a
                // silencer sits there; a 90 dB band at 500 Hz behind a supply inlet silencer gives
                // 75 dB.
                OutdoorLw[i] = supplyFan.Inlet[i] - (SilencerTypeSupplyInlet != "" ? loss : 0);
                SupplyLw[i] = supplyFan.Outlet[i] - (SilencerTypeSupplyOutlet != "" ? loss : 0);
                ExtractLw[i] = exhaustFan.Inlet[i] - (SilencerTypeExhaustInlet != "" ? loss : 0);
                ExhaustLw[i] = exhaustFan.Outlet[i] - (SilencerTypeExhaustOutlet != "" ? loss : 0);
                // The bypass takes the supply fan's inlet band with no silencer loss.
                BypassLw[i] = supplyFan.Inlet[i];
                // Both outlets are added by energy, then panel loss and 0.2 dB per mm beyond 30 mm
                // are subtracted: a 50 mm panel takes 4 dB more and a 20 mm panel 2 dB less.
                casingBands[i] = Sum(supplyFan.Outlet[i], exhaustFan.Outlet[i]) - PanelLoss[i] - 0.2 * (panelThickness - 30);
                CasingLw[i] = casingBands[i];
                // Sound pressure over a hemisphere: Lp = Lw - 20 lg r - 8.
                CasingLp1M[i] = casingBands[i] - 8;
                // At 3 m, 20·lg 3 ≈ 9.54 dB, so the level is Lw - 17.54. At 1 m the log term is 0.
                CasingLp3M[i] = casingBands[i] - 20 * Math.Log10(3) - 8;
            }
            // Slot 8 becomes 10·lg Σ 10^((L + A)/10) over the eight bands, and the Lp arrays get
            // their own totals the same way.
            foreach (var lw in new[] { OutdoorLw, SupplyLw, ExtractLw, ExhaustLw, BypassLw, CasingLw, CasingLp1M, CasingLp3M })
                lw[8] = 10 * Math.Log10(Enumerable.Range(0, 8).Sum(i => Math.Pow(10, (lw[i] + AWeighting[i]) / 10)));
            return error;
        }

        /// <summary>
        /// Coefficients run from the highest power down, so {2, 3, 5} at x = 10 gives 200 + 30 + 5
        /// = 235. An empty array gives 0.
        /// </summary>
        private static double Polynomial(double[] coefficients, double x)
        {
            return coefficients.Select((c, i) => c * Math.Pow(x, coefficients.Length - 1 - i)).Sum();
        }

        private static double Sum(double a, double b)
        {
            // Adds two dB levels by energy: 80 and 80 give about 83.0, and 80 and 70 give about
            // 80.4.
            return 10 * Math.Log10(Math.Pow(10, a / 10) + Math.Pow(10, b / 10));
        }

        /// <summary>The maker's figures for one fan at flow q (m³/h) and static pressure ps (Pa); null when out of its range.</summary>
        private static FanPoint FanAt(int manufacturer, string fanId, string pmData, double q, double ps)
        {
            var point = new FanPoint();
            // Manufacturer 1 is read through the native calls, and every other value goes to the
            // JSON request below. Only that JSON branch uses pmData.
            if (manufacturer == 1)
            {
                // The native calls write into this 4000-byte unmanaged block, which finally frees
                // also on the null return or an exception.
                IntPtr buffer = Marshal.AllocHGlobal(4000);
                try
                {
                    // The request carries density 1.2, pressure in Pa and flow in m³/s, formatted
                    // invariantly; a nonzero status means there is no point.
                    int status = ObrobexAhu.GET_CALCULATION_FAN_ALONE_PC(FormattableString.Invariant($"{fanId};0;0;1.2;;;{ps};{q / 3600};;"), ref buffer);
                    if (status != 0) return null;
                    // Empty fields are dropped before parsing, so the indices count only non-empty
                    // fields: 1 power, 5 speed, 6 current, 10-17 inlet and 18-25 outlet bands.
                    double[] f = Marshal.PtrToStringAnsi(buffer).Split(';').Where(s => s != "").Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                    point.Power = f[1];
                    point.Speed = f[5];
                    point.Current = f[6];
                    Array.Copy(f, 10, point.Inlet, 0, 8);
                    Array.Copy(f, 18, point.Outlet, 0, 8);
                    // The same buffer is reused for the technical data, whose field 5 is the
                    // voltage text and field 8 the rated current.
                    ObrobexAhu.GET_TECHNICAL_DATA_PC(fanId, ref buffer);
                    string[] technical = Marshal.PtrToStringAnsi(buffer).Split(';');
                    point.Voltage = technical[5];
                    point.RatedCurrent = double.Parse(technical[8], CultureInfo.InvariantCulture);
                }
                finally
                {
                    Marshal.FreeHGlobal(buffer);
                }
                return point;
            }
            // This branch passes the flow in m³/h, not m³/s, with the same density 1.2.
            string reply = ObrobexAhu.ZAJsonRequest(FormattableString.Invariant(
                $"{{username:'<USERNAME>',password:'<PASSWORD>',cmd:'select',cmd_param:'0',spec_products:'PF_50',psf:'{ps}',qv:'{q}',article_no:'{fanId}',air_density:'1.2',version:'1'}}"));
            var za = JsonConvert.DeserializeObject<ZiehlAbegg>(reply);
            // A speed of 0 or below means the selection found no point.
            if (za.ZA_N <= 0) return null;
            point.Speed = za.ZA_N;
            point.Power = za.ZA_PSYS;
            point.Current = za.ZA_I;
            point.Voltage = za.NOMINAL_VOLTAGE.ToString(CultureInfo.CurrentCulture);
            // Above 300 V the power is divided by √3·U, otherwise by U, and then by 0.95. For
            // example, 5 kW at 400 V gives about 7.6 A, and 0 V gives 0.
            point.RatedCurrent = za.NOMINAL_VOLTAGE > 0 ? za.POWER_INPUT_KW * 1000 / (za.NOMINAL_VOLTAGE > 300 ? Math.Sqrt(3) * za.NOMINAL_VOLTAGE : za.NOMINAL_VOLTAGE) / 0.95 : 0;
            // Octave bands arrive as comma-separated numbers in invariant format.
            point.Inlet = za.CALC_LW5_OKT.Split(',').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            point.Outlet = za.CALC_LW6_OKT.Split(',').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            if (!string.IsNullOrEmpty(pmData))
            {
                // A PM motor with its inverter drives the impeller: the shaft power over both efficiencies.
                double[] eta = pmData.Split(';').Select(s => double.Parse(s.Replace(",", "."), CultureInfo.InvariantCulture)).ToArray();
                // pmData needs two fields and accepts either decimal separator. ZA_PL is taken in
                // W: 2000 W with 0.9;0.95 gives ≈ 2.34 kW, and Power becomes 2339 W instead of
                // ZA_PSYS.
                point.MotorPowerPM = 0.001 * za.ZA_PL / eta[0] / eta[1];
                point.Power = 1000 * point.MotorPowerPM;
            }
            return point;
        }
    }
}
