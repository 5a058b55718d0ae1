using System;
using System.Collections.Generic;
using System.Linq;

namespace QuavaVio
{
    /// <summary>
    /// Heat pump sets of the Verso and Domekt units and the compressor data behind them.
    /// SAMPLE DATA: the maker's tables are not in the code base. Every value here is a sample chosen to
    /// keep the rules of the calculation (sizes, airflow ranges, envelopes, compressor slots) and gives
    /// plausible, not catalogue, results. Compressor figures come from one sample performance polynomial
    /// per cm³ of displacement and Hz (AHRI 540 form), scaled by each compressor's displacement.
    /// </summary>
    internal static class HeatPumpsDB
    {
        #region Compressors (sample)

        /// <summary>AHRI 540 terms: 1, te, tc, te², te·tc, tc², te³, tc·te², te·tc², tc³.</summary>
        internal static double Polynomial(double[] c, double te, double tc)
        {
            double[] terms = { 1, te, tc, te * te, te * tc, tc * tc, te * te * te, tc * te * te, te * tc * tc, tc * tc * tc };
            double sum = 0;
            for (int i = 0; i < c.Length; i++) sum += c[i] * terms[i];
            return sum;
        }

        // Cooling capacity W, input power W and refrigerant flow kg/s per cm³ and Hz, at 5 K subcooling and
        // 6 K superheat (sample, fitted to a textbook R410A compressor model).
        internal static readonly double[] CapacityPerCcHz = { 6.87513, 0.217048, -0.0599234, 0.0024736, -0.00158298, -3.78599e-05, 9.26897e-06, -1.51843e-05, -2.83422e-07, 6.5502e-07 };
        internal static readonly double[] PowerPerCcHz = { 0.000431342, -0.0390374, 0.0389296, -0.0010173, 0.00112758, -8.65975e-05, -7.41352e-06, 9.14416e-06, -5.79635e-07, -4.88962e-07 };
        internal static readonly double[] FlowPerCcHz = { 2.93856e-05, 8.6236e-07, -3.1547e-08, 8.82769e-09, -2.17161e-11, -3.35847e-10, 3.24507e-11, 6.92049e-13, -5.52462e-13, -9.42704e-13 };

        /// <summary>Displacement in cm³ of the variable speed compressors rated by polynomial (sample).</summary>
        internal static readonly Dictionary<string, double> SciDisplacement = new Dictionary<string, double>
        {
            { "ANB33FEVMT", 33 }, { "ANB52FFTMT", 52 }, { "BN65YEJMT", 65 }
        };

        internal static readonly Dictionary<string, HitachiPump> HitachiPumps = new Dictionary<string, HitachiPump>
        {
            { "H-SCROLL-30", Hitachi(30) }, { "H-SCROLL-45", Hitachi(45) },
            { "H-ROTARY-06", Hitachi(6) }, { "H-ROTARY-09", Hitachi(9) }, { "H-ROTARY-14", Hitachi(14) }, { "H-ROTARY-19", Hitachi(19) }
        };

        /// <summary>One coefficient set per frequency (sample: the polynomial per cm³·Hz scaled).</summary>
        private static HitachiPump Hitachi(double displacement)
        {
            double[] hz = { 30, 60, 90, 120 };
            Func<double[], double[][]> rows = c => hz.Select(f => c.Select(k => k * displacement * f).ToArray()).ToArray();
            return new HitachiPump { Frequencies = hz, CoolingCoefficients = rows(CapacityPerCcHz), ElPowerCoefficients = rows(PowerPerCcHz), FlowCoefficients = rows(FlowPerCcHz) };
        }

        internal static readonly double[] verso_t_evap = { -25, -10, 5, 20 };
        internal static readonly double[] verso_t_cond = { 10, 25, 40, 55, 70 };
        internal static readonly double[] verso_speed_hz = { 20, 60, 100 };
        internal static readonly double[] verso_f_da130 = Map(verso_t_evap, verso_t_cond, verso_speed_hz, 13);
        internal static readonly double[] verso_f_da250 = Map(verso_t_evap, verso_t_cond, verso_speed_hz, 25);

        internal static readonly double[] domekt_t_evap = { -25, -20, -15, -10, -5, 0, 5, 10, 15 };
        internal static readonly double[] domekt_t_cond = { 10, 25, 40, 55, 70 };
        // Fixed speed compressors at 50 Hz, sized so that the name gives the capacity in W at 7.2/54.4 °C.
        internal static readonly double[] domekt_whp00930 = Map(domekt_t_evap, domekt_t_cond, new double[] { 50 }, Displacement(930, 50));
        internal static readonly double[] domekt_whp01900 = Map(domekt_t_evap, domekt_t_cond, new double[] { 50 }, Displacement(1900, 50));
        internal static readonly double[] domekt_whp02830 = Map(domekt_t_evap, domekt_t_cond, new double[] { 50 }, Displacement(2830, 50));
        internal static readonly double[] domekt_whp03970 = Map(domekt_t_evap, domekt_t_cond, new double[] { 50 }, Displacement(3970, 50));
        internal static readonly double[] domekt_whp05100 = Map(domekt_t_evap, domekt_t_cond, new double[] { 50 }, Displacement(5100, 50));

        private static double Displacement(double ratedCapacity, double hz)
        {
            return ratedCapacity / (hz * Polynomial(CapacityPerCcHz, 7.2, 54.4));
        }

        /// <summary>
        /// Capacity, power and flow on a grid, laid out F[3*(N*(M*K+J)+I)+k] (I evaporating, J condensing,
        /// K speed). Grid points with the condensing temperature less than 5 K above the evaporating one
        /// are taken at 5 K.
        /// </summary>
        private static double[] Map(double[] te, double[] tc, double[] hz, double displacement)
        {
            int n = te.Length, m = tc.Length;
            double[] f = new double[n * m * hz.Length * 3];
            for (int k = 0; k < hz.Length; k++)
                for (int j = 0; j < m; j++)
                    for (int i = 0; i < n; i++)
                    {
                        int idx = 3 * (n * (m * k + j) + i);
                        double c = Math.Max(tc[j], te[i] + 5);
                        f[idx] = displacement * hz[k] * Polynomial(CapacityPerCcHz, te[i], c);
                        f[idx + 1] = displacement * hz[k] * Polynomial(PowerPerCcHz, te[i], c);
                        f[idx + 2] = displacement * hz[k] * Polynomial(FlowPerCcHz, te[i], c);
                    }
            return f;
        }

        #endregion Compressors (sample)

        #region Heat pump sets (sample)

        /// <summary>
        /// A heat pump set of count equal compressors. Both coils share one geometry of the given rows,
        /// finned length × height (mm), circuits per refrigerant step and steps, 28 mm per row, 2.5 mm fin
        /// pitch; the standard and the additional set of a size have the same coils. The top compressor speed is cut linearly below midFlow (60 % at minFlow, 18 °C
        /// exhaust air, 1 % less per K warmer).
        /// </summary>
        private static HeatPumpData Set(AhuSize size, CompressorSizeType type, CompressorManufacturer make, string compressor, int count,
            double minSpeed, double maxSpeed, int minFlow, int midFlow, int maxFlow, int rows, int length, int height, int circuits, int steps,
            double maxCurrent, int powerWinter, int powerSummer, double freonMass)
        {
            string circuitList = string.Join(" ", Enumerable.Repeat(circuits.ToString(), steps));
            string distributors = string.Join(" ", Enumerable.Repeat("D-12-" + circuits + "×1_4", steps)) + " 0";
            string coil = string.Join(";", new object[] { 1, rows, length, height, rows * 28, steps == 3 ? 3 : steps - 1, circuitList, 25, 0, 0, 0, 0, 22, 22, distributors, 0 });
            double x1 = 40.0 / (midFlow - minFlow);
            return new HeatPumpData
            {
                AhuSize = size,
                CompressorSizeType = type,
                CompressorManufacturer = make,
                Compressor = Enumerable.Range(0, 3).Select(i => i < count ? compressor : "").ToArray(),
                MinSpeed = new[] { minSpeed, minSpeed, minSpeed },
                MaxSpeed = new[] { maxSpeed, maxSpeed, maxSpeed },
                MinAirFlow = minFlow,
                MidAirFlow = midFlow,
                MaxAirFlow = maxFlow,
                HeatExchangerDataSupply = coil,
                HeatExchangerDataExhaust = coil,
                MaxCurrent = maxCurrent,
                NominalPowerWinter = powerWinter,
                NominalPowerSummer = powerSummer,
                FreonMass = Enumerable.Repeat(freonMass, count).ToArray(),
                x1_Heating = x1,
                x0_Heating = 100 - x1 * midFlow,
                CurveShift_Heating = 1,
                x1_Cooling = x1,
                x0_Cooling = 100 - x1 * midFlow,
                CurveShift_Cooling = 1
            };
        }

        private const CompressorSizeType Def = CompressorSizeType.Default;
        private const CompressorSizeType Add = CompressorSizeType.Additional;
        private const CompressorManufacturer Gmcc = CompressorManufacturer.Gmcc;
        private const CompressorManufacturer Sci = CompressorManufacturer.Sci;
        private const CompressorManufacturer Hit = CompressorManufacturer.Hitachi;
        private const CompressorManufacturer Hig = CompressorManufacturer.Highly;

        //                                                                                 speed Hz    airflow m³/h          coil: rows, mm, circuits, steps  A    W winter/summer  kg
        internal static HeatPumpData Verso10DB = Set(AhuSize.vp10, Def, Gmcc, "DA130", 2, 25, 95, 1000, 2000, 3500, 3, 600, 400, 6, 2, 16, 9000, 7000, 1.2);
        internal static HeatPumpData Verso20DB = Set(AhuSize.vp20, Def, Gmcc, "DA250", 1, 25, 95, 1400, 2800, 4800, 3, 700, 480, 8, 1, 15, 11000, 8500, 2.0);
        internal static HeatPumpData Verso30DB = Set(AhuSize.vp30, Def, Gmcc, "DA250", 2, 25, 95, 1800, 3600, 6300, 3, 800, 540, 8, 2, 30, 18000, 14000, 1.8);
        internal static HeatPumpData Verso40DB = Set(AhuSize.vp40, Def, Sci, "ANB33FEVMT", 2, 30, 90, 2500, 5000, 8800, 4, 1000, 600, 10, 2, 30, 25000, 19000, 2.6);
        internal static HeatPumpData Verso50DB = Set(AhuSize.vp50, Def, Sci, "ANB52FFTMT", 2, 30, 90, 3200, 6400, 11500, 4, 1100, 700, 12, 2, 44, 38000, 29000, 3.8);
        internal static HeatPumpData Verso60DB = Set(AhuSize.vp60, Def, Sci, "ANB52FFTMT", 2, 30, 90, 4000, 8000, 14500, 4, 1250, 780, 12, 2, 44, 40000, 31000, 4.2);
        internal static HeatPumpData Verso70DB = Set(AhuSize.vp70, Def, Sci, "BN65YEJMT", 2, 30, 90, 5000, 10000, 18000, 4, 1400, 860, 14, 2, 54, 48000, 37000, 5.0);
        internal static HeatPumpData Verso80DB = Set(AhuSize.vp80, Def, Sci, "BN65YEJMT", 3, 30, 90, 6300, 12600, 22500, 4, 1600, 950, 12, 3, 81, 70000, 54000, 4.6);
        internal static HeatPumpData Verso90DB = Set(AhuSize.vp90, Def, Sci, "BN65YEJMT", 3, 30, 90, 8000, 16000, 28000, 4, 1800, 1070, 14, 3, 81, 74000, 57000, 5.2);

        internal static HeatPumpData Verso12DB = Set(AhuSize.vp12, Def, Gmcc, "DA130", 2, 25, 95, 1000, 2000, 3500, 3, 600, 400, 6, 2, 16, 9000, 7000, 1.2);
        internal static HeatPumpData Verso12DB_additional = Set(AhuSize.vp12, Add, Gmcc, "DA250", 2, 25, 95, 1500, 2600, 3500, 3, 600, 400, 6, 2, 30, 16000, 12500, 1.6);
        internal static HeatPumpData Verso22DB = Set(AhuSize.vp22, Def, Gmcc, "DA250", 1, 25, 95, 1400, 2800, 4800, 3, 700, 480, 8, 2, 15, 11000, 8500, 2.0);
        internal static HeatPumpData Verso22DB_additional = Set(AhuSize.vp22, Add, Gmcc, "DA250", 2, 25, 95, 2000, 3500, 4800, 3, 700, 480, 8, 2, 30, 18000, 14000, 2.0);
        internal static HeatPumpData Verso32DB = Set(AhuSize.vp32, Def, Hit, "H-SCROLL-30", 1, 30, 110, 1800, 3600, 6300, 3, 800, 540, 8, 2, 22, 15000, 11500, 2.8);
        internal static HeatPumpData Verso32DB_additional = Set(AhuSize.vp32, Add, Hit, "H-SCROLL-30", 2, 30, 110, 2600, 4500, 6300, 3, 800, 540, 8, 2, 44, 27000, 21000, 2.2);
        internal static HeatPumpData Verso42DB = Set(AhuSize.vp42, Def, Hit, "H-SCROLL-30", 2, 30, 110, 2500, 5000, 8800, 4, 1000, 600, 10, 2, 44, 27000, 21000, 2.6);
        internal static HeatPumpData Verso42DB_additional = Set(AhuSize.vp42, Add, Hit, "H-SCROLL-45", 2, 30, 110, 3500, 6200, 8800, 4, 1000, 600, 10, 2, 64, 38000, 30000, 3.2);
        internal static HeatPumpData Verso52DB = Set(AhuSize.vp52, Def, Hit, "H-SCROLL-45", 2, 30, 110, 3200, 6400, 11500, 4, 1100, 700, 12, 3, 64, 38000, 30000, 3.8);
        internal static HeatPumpData Verso52DB_additional = Set(AhuSize.vp52, Add, Hit, "H-SCROLL-45", 3, 30, 110, 4500, 8000, 11500, 4, 1100, 700, 12, 3, 96, 56000, 44000, 3.4);
        internal static HeatPumpData Verso62DB_additional = Set(AhuSize.vp62, Add, Sci, "ANB52FFTMT", 3, 30, 90, 4000, 8000, 14500, 4, 1250, 780, 12, 3, 66, 58000, 45000, 3.6);
        internal static HeatPumpData Verso72DB_additional = Set(AhuSize.vp72, Add, Sci, "BN65YEJMT", 2, 30, 90, 5000, 10000, 18000, 4, 1400, 860, 14, 2, 54, 48000, 37000, 5.0);
        internal static HeatPumpData Verso82DB_additional = Set(AhuSize.vp82, Add, Sci, "BN65YEJMT", 3, 30, 90, 6300, 12600, 22500, 4, 1600, 950, 12, 3, 81, 70000, 54000, 4.6);
        internal static HeatPumpData Verso92DB_additional = Set(AhuSize.vp92, Add, Sci, "BN65YEJMT", 3, 30, 90, 8000, 16000, 28000, 4, 1800, 1070, 14, 3, 81, 74000, 57000, 5.2);
        internal static HeatPumpData Verso102DB_additional = Set(AhuSize.vp102, Add, Sci, "BN65YEJMT", 3, 30, 90, 9000, 18000, 32000, 4, 1900, 1150, 14, 3, 81, 76000, 59000, 5.4);

        internal static HeatPumpData Domekt450DB = Set(AhuSize.d450, Def, Hig, "H-ROTARY-06", 1, 30, 100, 150, 350, 600, 3, 300, 150, 3, 1, 6, 2500, 1900, 0.6);
        internal static HeatPumpData Domekt700DB = Set(AhuSize.d700, Def, Hig, "H-ROTARY-09", 1, 30, 100, 250, 550, 900, 3, 400, 170, 4, 1, 8, 3800, 3000, 0.8);
        internal static HeatPumpData Domekt1200DB = Set(AhuSize.d1200, Def, Hig, "H-ROTARY-14", 1, 30, 100, 400, 900, 1500, 3, 500, 220, 5, 1, 11, 6000, 4700, 1.1);
        internal static HeatPumpData Domekt1600DB = Set(AhuSize.d1600, Def, Hig, "H-ROTARY-19", 1, 30, 100, 550, 1200, 2000, 4, 550, 260, 6, 1, 14, 8200, 6400, 1.4);

        // Fixed speed sets of the Domekt units; nominal powers as the unit codes of AKompakt give them.
        internal static HeatPumpData Domekt400DB_additional = Set(AhuSize.d400, Add, Hig, "WHP00930BSV", 1, 50, 50, 150, 350, 550, 3, 300, 150, 3, 1, 5, 2200, 1400, 0.5);
        internal static HeatPumpData Domekt600DB = Set(AhuSize.d600, Def, Hig, "WHP01900BSV", 1, 50, 50, 250, 500, 800, 3, 350, 200, 4, 1, 7, 3700, 3000, 0.7);
        internal static HeatPumpData Domekt600DB_additional = Set(AhuSize.d600, Add, Hig, "WHP02830BSV", 1, 50, 50, 350, 600, 800, 3, 350, 200, 4, 1, 9, 4400, 3800, 0.9);
        internal static HeatPumpData Domekt800DB = Set(AhuSize.d800, Def, Hig, "WHP02830BSV", 1, 50, 50, 350, 650, 1000, 3, 400, 230, 5, 1, 9, 5300, 4700, 0.9);
        internal static HeatPumpData Domekt800DB_additional = Set(AhuSize.d800, Add, Hig, "WHP03970BSV", 1, 50, 50, 500, 800, 1000, 3, 400, 230, 5, 1, 12, 6100, 5800, 1.1);
        internal static HeatPumpData Domekt1300DB = Set(AhuSize.d1300, Def, Hig, "WHP03970BSV", 1, 50, 50, 500, 1000, 1500, 4, 500, 260, 6, 1, 12, 8100, 6600, 1.2);
        internal static HeatPumpData Domekt1300DB_additional = Set(AhuSize.d1300, Add, Hig, "WHP05100BSV", 1, 50, 50, 700, 1200, 1500, 4, 500, 260, 6, 1, 15, 9200, 7600, 1.4);
        internal static HeatPumpData Domekt1500DB = Set(AhuSize.d1500, Def, Hig, "WHP05100BSV", 1, 50, 50, 700, 1200, 1800, 4, 550, 300, 6, 1, 15, 9600, 7800, 1.5);

        #endregion Heat pump sets (sample)
    }
}
