/*
 * Converts between moist-air states at one ambient pressure: dry-bulb temperature, relative
 * humidity in percent, absolute humidity, specific enthalpy and wet-bulb temperature. Saturation
 * pressure comes from linear interpolation in the paired tables ts_arr and ps_arr, and the
 * humidity conversions build on it. An instance holds a site height and the ambient pressure p0.
 * The Level and P0 properties keep these two in step, and the instance methods read p0. Inverses
 * are closed-form where the formula can be solved; dry-bulb from enthalpy and relative humidity
 * uses a stepped search, and wet-bulb uses a stepped search followed by one linear correction.
 * Several methods throw WinpolyException on invalid input or, when asked not to throw, return -1
 * as an error marker.
 */
using System;

namespace CalvoNor.Net
{
    /// <summary>
    /// Spezifische Enthalpie & absolute Feuchte, bzw. relative Feuchte & Taupunktstemperatur
    /// </summary>
    internal class HX
    {
        /// <summary>
        /// Specific heat of dry air in kJ/(kg K), used as the temperature factor by the enthalpy
        /// conversions.
        /// </summary>
        public readonly static double cpLuft = 1.004832;

        /// <summary>
        /// Temperatures in °C, ascending, paired by index with ps_arr; both arrays have 162
        /// entries. Index 0 is a placeholder the lookup never reads. The spacing is 5 K up to -20,
        /// 1 K up to 60, 2 K up to 80, then 5 K, and 10 K at the end.
        /// </summary>
        private static double[] ts_arr = new double[] {
            0, // Fehlerposition (Initialisieren bei 0)
            -270,
            -265,
            -260,
            -255,
            -250,
            -245,
            -240,
            -235,
            -230,
            -225,
            -220,
            -215,
            -210,
            -205,
            -200,
            -195,
            -190,
            -185,
            -180,
            -175,
            -170,
            -165,
            -160,
            -155,
            -150,
            -145,
            -140,
            -135,
            -130,
            -125,
            -120,
            -115,
            -110,
            -105,
            -100,
            -95,
            -90,
            -85,
            -80,
            -75,
            -70,
            -65,
            -60,
            -55,
            -50,
            -45,
            -40,
            -35,
            -30,
            -25,
            -20,
            -19,
            -18,
            -17,
            -16,
            -15,
            -14,
            -13,
            -12,
            -11,
            -10,
            -9,
            -8,
            -7,
            -6,
            -5,
            -4,
            -3,
            -2,
            -1,
            0,
            1,
            2,
            3,
            4,
            5,
            6,
            7,
            8,
            9,
            10,
            11,
            12,
            13,
            14,
            15,
            16,
            17,
            18,
            19,
            20,
            21,
            22,
            23,
            24,
            25,
            26,
            27,
            28,
            29,
            30,
            31,
            32,
            33,
            34,
            35,
            36,
            37,
            38,
            39,
            40,
            41,
            42,
            43,
            44,
            45,
            46,
            47,
            48,
            49,
            50,
            51,
            52,
            53,
            54,
            55,
            56,
            57,
            58,
            59,
            60,
            62,
            64,
            66,
            68,
            70,
            72,
            74,
            76,
            78,
            80,
            85,
            90,
            95,
            100,
            105,
            110,
            115,
            120,
            125,
            130,
            135,
            140,
            145,
            150,
            155,
            160,
            165,
            170,
            180,
            190};


        /// <summary>
        /// Saturation pressures in mbar for the temperature at the same index of ts_arr. For
        /// example, the 0 °C entry holds 6.11 and the 20 °C entry holds 23.37.
        /// </summary>
        private static double[] ps_arr = new double[] {
            0, // Fehlerposition (Initialisieren bei 0)
            2.15729525317097E-40,
            1.18932051904105E-231,
            5.41362451356302E-170,
            4.30242730092058E-129,
            2.42665859955015E-102,
            8.35177302358843E-84,
            2.6949463649051E-70,
            4.72042115501074E-60,
            4.87855088585422E-52,
            1.31137141298604E-45,
            2.41122688424919E-40,
            5.84268463943835E-36,
            2.95452761859631E-32,
            4.34318450877194E-29,
            2.37076631756955E-26,
            5.77970567664011E-24,
            7.25155725170875E-22,
            5.23012170082067E-20,
            2.36686606877609E-18,
            7.20933903313368E-17,
            1.5645311171041E-15,
            2.53439495662439E-14,
            3.18486681972067E-13,
            3.20610341031671E-12,
            2.6561060439803E-11,
            1.8526948790142E-10,
            1.10940758318324E-09,
            5.79877376522981E-09,
            2.68390387952569E-08,
            1.11372230722957E-07,
            4.18850848196437E-07,
            1.44117613679816E-06,
            4.57458209130958E-06,
            1.34938739371717E-05,
            1.80075062936753E-05,
            4.57577077425056E-05,
            0.000111459618992512,
            0.000260868771186657,
            0.000587943493064209,
            0.00127868693526051,
            0.00268882913088105,
            0.00547694051754136,
            0.0108254588999376,
            0.0207969646829213,
            0.038892634659872,
            0.0709048419711686,
            0.126186880088992,
            0.21950004383097,
            0.373641728613219,
            0.623107326006627,
            1.03,
            1.13,
            1.25,
            1.37,
            1.5,
            1.65,
            1.81,
            1.98,
            2.17,
            2.37,
            2.59,
            2.83,
            3.09,
            3.38,
            3.68,
            4.01,
            4.37,
            4.75,
            5.17,
            5.62,
            6.11,
            6.56,
            7.05,
            7.57,
            8.13,
            8.72,
            9.350001,
            10.01,
            10.72,
            11.47,
            12.27,
            13.12,
            14.01,
            15,
            15.97,
            17.04,
            18.17,
            19.36,
            20.62,
            21.96,
            23.37,
            24.85,
            26.42,
            28.08,
            29.82,
            31.67,
            33.6,
            35.64,
            37.78,
            40.04,
            42.41,
            44.91,
            47.53,
            50.29,
            53.18,
            56.22,
            59.4,
            62.74,
            66.24,
            69.91001,
            73.75,
            77.77,
            81.98001,
            86.39,
            91,
            95.82,
            100.85,
            106.12,
            111.62,
            117.36,
            123.35,
            128.6,
            136.13,
            142.93,
            150.02,
            157.41,
            165.09,
            173.12,
            181.46,
            190.15,
            199.17,
            218.4,
            239.1,
            261.5,
            285.6,
            311.6,
            339.6,
            369.6,
            401.9,
            436.5,
            473.6,
            578,
            701.1,
            845.2,
            1013.25,
            1208,
            1432.7,
            1690.6,
            1985.4,
            2321,
            2701.3,
            3131,
            3614,
            4155,
            4760,
            5433,
            6181,
            7008,
            7920,
            10027,
            12551};
        #region Polynom-Funktionen (zum Berechnen von r(t) und ps(t))
        /// <summary>
        /// Sättigungsdruck in mbar (berechnet nach VDI-Wärmeatlas)
        /// </summary>
        public static double Sättigungsdruck(double temperatur)
        {
            // Zero doubles as the marker for "no bracket found", which triggers the fallback
            // below.
            double psTemperatur = 0;

            // Looks for the first table temperature strictly above the input; the upper bound
            // Length - 2 keeps i + 1 inside the arrays.
            for (int i = 1; i <= (ps_arr.Length - 2); i++)
            {
                if (temperatur < ts_arr[i])
                {
                    // Inputs below the first entry (-270 °C) are clamped, so all colder
                    // temperatures return the -270 °C value.
                    if (i == 1)
                    {
                        temperatur = ts_arr[1];
                    }
                    else
                    {
                        // Steps back to the lower end of the bracket, so that ts_arr[i] <=
                        // temperatur < ts_arr[i + 1].
                        i -= 1;
                    }

                    // Linear interpolation: 20.5 °C lies between 20 and 21, giving 23.37 + 0.5 / 1
                    // * (24.85 - 23.37) = 24.11 mbar. An input equal to a table temperature
                    // returns that entry exactly.
                    psTemperatur = ps_arr[i] + (temperatur - ts_arr[i]) / (ts_arr[i + 1] - ts_arr[i]) * (ps_arr[i + 1] - ps_arr[i]);
                    break;
                }
            }
            // No bracket is found when the input is at or above the second-to-last table
            // temperature. The line through the last two table entries is then used.
            if (psTemperatur == 0)
            {
                int n = ps_arr.Length - 2;
                // For 200 °C: 10027 + (200 - 180) / 10 * (12551 - 10027) = 15075 mbar.
                psTemperatur = ps_arr[n] + (temperatur - ts_arr[n]) / (ts_arr[n + 1] - ts_arr[n]) * (ps_arr[n + 1] - ps_arr[n]);
            }
            return psTemperatur;
        }


        #endregion



        /// <summary>
        /// Site height. Assigning this field directly leaves p0 unchanged; only the Level and P0
        /// setters keep the pair consistent.
        /// </summary>
        public double level;

        /// <summary>
        /// Ambient pressure in mbar, the total pressure used in every humidity formula of the
        /// instance methods.
        /// </summary>
        public double p0;


        #region Properties

        public double Level
        {
            get { return level; }
            set
            {
                level = value;
                // Derives the pressure from the height: Level = 0 gives 1013.25, Level = 1000
                // gives about 898.8 mbar.
                p0 = BerechneUmgebungsdruck(level);
            }

        }

        public double P0
        {
            get { return p0; }
            set
            {
                p0 = value;
                // The inverse direction: the pressure determines the height, so either setter
                // leaves both fields consistent.
                level = BerechneHöheÜberMeer(p0);
            }
        }

        #endregion

        #region Statische Funktionen
        public static double BerechneHöheÜberMeer(double umgebungsDruck)
        {
            // Exact inverse of BerechneUmgebungsdruck: 44330.769 equals 288.15 / 0.0065 and the
            // exponent equals 1 / 5.255, so 898.8 mbar maps back to about 1000.
            return 44330.76923076923 * (1 - System.Math.Pow(umgebungsDruck / 1013.25, 0.19029495718363464911368929966401));
        }

        public static double BerechneUmgebungsdruck(double höheÜberMeer)
        {
            // The base turns negative above 288.15 / 0.0065 ≈ 44331, where Math.Pow with a
            // non-integer exponent returns NaN.
            return 1013.25 * System.Math.Pow(1 - (0.0065 * höheÜberMeer / 288.15), 5.255);
        }

        #endregion

        public HX(double level)
        {
            // Going through the property also sets p0, so each new instance starts with a matching
            // pressure.
            this.Level = level;
        }


        #region Funktionen
        ///<summary>spezifische Enthalpie kJ/kg aus Trockentemperatur und relativer Feuchte (berechnet nach VDI-Wärmeatlas)</summary>
        public double EnthBerechnenAusTempUndRLF(double t, double rlf)
        {
            // Only values above 100 are rejected; negative humidity is not checked.
            if (rlf > 100)
            {
                throw new WinpolyException(WinpolyExceptionType.RelFeuchteUngültig);
            }

            double psd = Sättigungsdruck(t);
            // Absolute humidity in kg/kg. The factor 0.00622 * rlf equals 0.622 times the fraction
            // rlf / 100, and rlf * psd / 100 is the vapour partial pressure.
            double x = (0.00622 * rlf * psd / (p0 - rlf * psd / 100));
            // Example at p0 = 1013.25, 20 °C and 50 %: psd = 23.37, x ≈ 0.007257, h ≈ 20.10 +
            // 18.41 = 38.51 kJ/kg.
            return (cpLuft * t) + x * (1.86 * t + 2500);
        }

        ///<summary>absolute Feuchte g/kg aus Trockentemperatur und relativer Feuchte (berechnet nach VDI-Wärmeatlas)</summary>
        public double FeuchteBerechnenAusTempUndRLF(double t, double rlf)
        {
            return FeuchteBerechnen(t, rlf, p0);
        }

        ///<summary>absolute Feuchte g/kg aus Trockentemperatur und relativer Feuchte (berechnet nach VDI-Wärmeatlas)</summary>
        public static double FeuchteBerechnen(double t, double rlf, double p0)
        {
            if (rlf > 100)
            {
                throw new WinpolyException(WinpolyExceptionType.RelFeuchteUngültig);
            }

            double psT = Sättigungsdruck(t);
            // Same x as in the enthalpy formula but scaled to g/kg by 6.22; 20 °C and 50 % at
            // 1013.25 mbar give about 7.257.
            return 6.22 * rlf * psT / (p0 - rlf * psT / 100);
        }

        ///<summary>relative Feuchte % aus Trockentemperatur und absoluter Feuchte (x= [g/kg])</summary>
        public double RLFAusTempUndFeuchte(double t, double x)
        {
            WinpolyExceptionType calvonorExceptionType = WinpolyExceptionType.noError;
            // Always throws on invalid x; the out value is discarded.
            return RLFAusTempUndFeuchte(t, x, true, out calvonorExceptionType);
        }

        ///<summary>relative Feuchte % aus Trockentemperatur und absoluter Feuchte (x= [g/kg])</summary>
        public double RLFAusTempUndFeuchte(double t, double x, bool throwException)
        {
            // Treats |x| below 1E-14 as dry air and returns 0 before any saturation lookup.
            if (Math.Abs(x) < 1E-14)
            {
                return 0;
            }

            WinpolyExceptionType calvonorExceptionType = WinpolyExceptionType.noError;

            if (throwException)
            {
                return RLFAusTempUndFeuchte(t, x, true, out calvonorExceptionType);
            }
            else
            {
                double rlf = RLFAusTempUndFeuchte(t, x, false, out calvonorExceptionType);
                // In non-throwing mode an oversaturated x is reported as 100 rather than -1, while
                // a negative x still yields -1.
                if (calvonorExceptionType == WinpolyExceptionType.AbsFeuchteZuGross)
                    return 100;
                return rlf;
            }
        }

        ///<summary>Rückgabe = rlf ; Mit Fehlerausgabe</summary>
        public double RLFAusTempUndFeuchte(double t, double x, bool throwException, out WinpolyExceptionType errorResult)
        {
            errorResult = WinpolyExceptionType.noError;

            // The tolerance here is 1E-13, so a value between 1E-14 and 1E-13 coming through the
            // three-argument overload also returns 0.
            if (Math.Abs(x) < 0.0000000000001)
            {
                return 0;
            }

            // An x at or above saturation at t returns 100 at once, before the negative check, and
            // leaves errorResult at noError.
            if (FeuchteBerechnenAusTempUndRLF(t, 100) <= x)
            {
                return 100;
            }

            double psd = Sättigungsdruck(t);

            if (x < 0)
            {
                if (throwException)
                {
                    throw new WinpolyException(WinpolyExceptionType.AbsFeuchteUngültig);
                }
                else
                {
                    errorResult = WinpolyExceptionType.AbsFeuchteUngültig;
                    return -1;
                }
            }

            // Solves the FeuchteBerechnen formula for rlf: x = 6.22 * rlf * ps / (p0 - rlf * ps /
            // 100) rearranges to 100 * x * p0 / ((x + 622) * ps). With p0 = 1013.25, t = 20 and x
            // = 7.257 this gives 50.0.
            double rlfMax100 = (x * p0 * 100.0) / (x + 622.0) / psd;

            // Rounding overshoot up to 100.01 is clamped, so only larger values count as
            // oversaturated.
            if (rlfMax100 > 100.0 && rlfMax100 < 100.01)
            {
                rlfMax100 = 100.0;
            }

            if (rlfMax100 > 100)
            {
                if (throwException)
                {
                    throw new WinpolyException(WinpolyExceptionType.AbsFeuchteZuGross);
                }
                else
                {
                    errorResult = WinpolyExceptionType.AbsFeuchteZuGross;
                    return -1;
                }
            }
            return rlfMax100;
        }

        ///<summary>spezifische Enthalpie kJ/kg aus Trockentemperatur und absoluter Feuchte</summary>
        public double EnthalpieAusTempUndFeuchte(double t, double x)
        {
            // The same enthalpy as EnthBerechnenAusTempUndRLF, but with x in g/kg, so the vapour
            // terms are divided by 1000. 20 °C and 7.257 g/kg give about 38.51 kJ/kg.
            return cpLuft * t + x * (0.00186 * t + 2.5);
        }

        ///<summary>relative Feuchte % aus spezifischer Enthalpie und absoluter Feuchte</summary>
        public double RLFBerechnenAusEnthalpieUndFeuchte(double h, double x)
        {
            // Recovers t first, then applies the same rlf formula as RLFAusTempUndFeuchte.
            double t = TemperaturBerechnenAusEnthalpieUndFeuchte(h, x);

            double psd = Sättigungsdruck(t);

            double rlfMax100 = (x * p0 * 100.0) / (x + 622.0) / psd;
            // Here oversaturation is clamped to 100 instead of being reported, and x = 0 yields 0
            // through the formula.
            if (rlfMax100 > 100)
            {
                rlfMax100 = 100;
            }
            return rlfMax100;
        }

        ///<summary>Trockentemperatur aus spezifischer Enthalpie und absoluter Feuchte</summary>
        public double TemperaturBerechnenAusEnthalpieUndFeuchte(double h, double x)
        {
            // Closed-form inverse of EnthalpieAusTempUndFeuchte, because h is linear in t: 38.51
            // kJ/kg with 7.257 g/kg gives back 20.0 °C.
            return (h - 2.5 * x) / (cpLuft + 0.00186 * x);
        }

        ///<summary>Trockentemperatur in °C aus spezifischer Enthalpie und relativer Feuchte</summary>
        public double TemperaturBerechnenAusEnthalpieUndRLF(double h, double rlf)
        {

            double q = rlf / 100.0;
            // The search starts at -30 °C and only moves upward from there, so the result never
            // falls below -30.
            double tamb = -30;
            double deltat = 100.0;

            // Three passes refine the step to 10, 1 and 0.1 K. Each pass climbs until the enthalpy
            // exceeds h and then steps back, so the result is truncated down to a 0.1 K grid. For
            // h = 40 and 50 %: pass one stops at 30 (about 64 kJ/kg) and returns to 20, pass two
            // overshoots at 21 (about 40.7) and returns, pass three climbs to about 20.6.
            for (var j = 1; j <= 3; j++)
            {
                deltat = deltat / 10.0;

                double psd;
                double ppd;
                double xd;
                double res;

                do
                {
                    //'Gefahr von Endlosschleife muss beobachtet werden!!!
                    tamb = tamb + deltat;
                    psd = Sättigungsdruck(tamb);

                    // Caps the vapour partial pressure just below p0, so the denominator below
                    // stays positive once q * psd reaches the ambient pressure.
                    if ((q * psd) < p0)
                    {
                        ppd = q * psd;
                    }
                    else
                    {
                        ppd = 0.9999 * p0;
                    }
                    // Humidity in kg/kg from the fraction q, then the same enthalpy formula as
                    // EnthBerechnenAusTempUndRLF.
                    xd = 0.622 * q * psd / (p0 - ppd);
                    res = cpLuft * tamb + xd * (1.86 * tamb + 2500.0);
                }
                while (res <= h);

                // Undoes the step that crossed h, leaving the last temperature whose enthalpy is
                // still <= h.
                tamb = tamb - deltat;
            }

            return tamb;
        }


        ///<summary>FeuchtTemperatur °C aus Trockentemperatur und relativer Feuchte (Fehler kann bis zu 0.08 K betragen)</summary>
        public double FeuchtTemperaturBeiTrockenTemperaturUndRelativerFeuchte(double t, double rlf)
        {
            //'sehr sehr schnelle Annäherung
            double a = FeuchteBerechnenAusTempUndRLF(t, rlf);
            // Converts to absolute humidity at the instance pressure and reuses the x-based path.
            return FeuchtTemperaturBeiTrockenTemperaturUndAbsoluterFeuchte(t, a);
        }

        ///<summary>FeuchtTemperatur °C aus Trockentemperatur und x(absolute Feuchte) (Fehler kann bis zu 0.08 K betragen)
        /// </summary>
        public double FeuchtTemperaturBeiTrockenTemperaturUndAbsoluterFeuchte(double t, double x)
        {
            // A coarse search gives the start value, then one linear correction step refines it.
            double r = FeuchtTemperaturBeiTrockenTemperaturUndAbsoluterFeuchteUngefähr(t, x);
            return FeuchtTemperaturOptimieren(t, x, r);
        }


        /// <summary>
        /// Estimates the wet-bulb temperature as the point where saturated air has the same
        /// enthalpy as the given air, searching downward from t.
        /// </summary>
        private double FeuchtTemperaturBeiTrockenTemperaturUndAbsoluterFeuchteUngefähr(double t, double x)
        {
            //'sehr sehr schnelle Annäherung

            if (x == 0)
            {
                // Only an x of exactly 0 returns NaN. NaN then propagates through
                // FeuchtTemperaturOptimieren and Math.Min, so the public wet-bulb methods return
                // NaN for dry air.
                return double.NaN;
            }

            WinpolyExceptionType err;

            // In this non-throwing call, -1 flags a negative x, and saturated or oversaturated air
            // returns 100.
            double rlf = RLFAusTempUndFeuchte(t, x, false, out err);
            if (rlf == -1 || rlf >= 100)
            {
                // For a negative or saturated x the dry-bulb temperature itself is returned.
                return t;
            }

            // Enthalpy of the given air; the saturated enthalpy is matched against this target.
            double hTrocken = EnthalpieAusTempUndFeuchte(t, x);

            double t1 = t;
            // The initial step is |t| + 100, and each of the six decades shrinks it by 10. For t =
            // 20 the steps are 12, 1.2, 0.12 and so on down to 0.00012 K.
            double deltat = Math.Abs(t) + 100;
            // Both pressures are scaled from mbar by 100, so their ratio in xd is unchanged.
            double pd = p0 * 100.0;
            for (var d = 1; d <= 6; d++)
            {
                deltat *= 0.1;

                for (var i = 1; i <= 10; i++)
                {
                    //Gefahr von Endlosschleife muss beobachtet werden!!!
                    t1 -= deltat;


                    double psd = Sättigungsdruck(t1) * 100;

                    // Skips temperatures whose saturation pressure reaches the ambient pressure,
                    // where xd would be negative or infinite.
                    if (psd < pd)
                    {
                        // Saturation humidity in kg/kg, multiplied by 1000 below for the g/kg
                        // enthalpy formula.
                        double xd = 0.622 * psd / (pd - psd);
                        double h1 = EnthalpieAusTempUndFeuchte(t1, xd * 1000);

                        // The first step whose saturated enthalpy drops below hTrocken has passed
                        // the crossing. If ten steps never get there, the next decade continues
                        // from nine steps lower.
                        if (h1 < hTrocken)
                        {
                            break;
                        }
                    }
                }
                // Steps back to the last point before the crossing, so the next, smaller step
                // refines from there.
                t1 += deltat;
            }

            // Undoes that last step-back, so the result is the point where the finest decade found
            // h1 below hTrocken, when it did.
            t1 -= deltat;

            return t1;
        }


        private double FeuchtTemperaturOptimieren(double t, double x, double startFeuchtKugelTemperatur)
        {
            // Probes 0.1 K either side of the estimate. Both probes use the throwing overload, so
            // an invalid probe, for example one below -100 °C, raises WinpolyException.
            double t1_unten = startFeuchtKugelTemperatur - 0.1;
            double x2_unten = AbsoluteFeuchteBeiFeuchtTemperaturUndTrockenTemperatur(t, t1_unten);
            double t2_unten = t1_unten;


            // The upper probe may not exceed the dry-bulb temperature, because a wet bulb above t
            // is rejected.
            double t1_oben = Math.Min(t, startFeuchtKugelTemperatur + 0.1);
            double x2_oben = AbsoluteFeuchteBeiFeuchtTemperaturUndTrockenTemperatur(t, t1_oben);
            double t2_oben = t1_oben;

            //'Anstieg m
            double m = (x2_oben - x2_unten) / (t2_oben - t2_unten);

            //'Feuchte der gesuchten Feuchttemperatur
            double feuchteUnterschied = x - x2_unten;
            double t3_1 = startFeuchtKugelTemperatur + (feuchteUnterschied / m);

            feuchteUnterschied = x2_oben - x;
            double t3_2 = startFeuchtKugelTemperatur - (feuchteUnterschied / m);

            // When the upper probe is not clipped, t3_1 lies 0.1 K above and t3_2 0.1 K below the
            // root of the line through both probes, so their mean is exactly that root.
            double t3 = (t3_1 + t3_2) / 2;

            // Keeps the result at or below the dry-bulb temperature.
            return System.Math.Min(t, t3);
        }

        /** <summary> 
        Absolute Feuchte aus Temperaturen in C und relativem Druck
        </summary>**/
        public double AbsoluteFeuchteBeiFeuchtTemperaturUndTrockenTemperatur(double tTrocken, double tFeucht, bool throwException = true)
        {
            // In non-throwing mode every rejection returns -1, which callers must not read as a
            // humidity. Wet bulbs below -100 °C are rejected.
            if (tFeucht < -100)
            {
                if (throwException)
                {
                    throw new WinpolyException(WinpolyExceptionType.TemperaturenUngültig);
                }
                else
                {
                    return -1;
                }
            }

            // A wet bulb warmer than the dry bulb is rejected.
            if (tFeucht > tTrocken)
            {
                if (throwException)
                {
                    throw new WinpolyException(WinpolyExceptionType.TemperaturenUngültig);
                }
                else
                {
                    return -1;
                }
            }

            // Pressures are made relative to 1013.25, and only their ratio enters Kfeucht1, so the
            // scale cancels.
            double Psnull = 1013.25;
            double PsFeucht = Sättigungsdruck(tFeucht) / Psnull;

            double Pnull = p0 / Psnull;

            // Saturation pressure at the wet bulb must not exceed the ambient pressure, otherwise
            // Kfeucht1 would be negative or infinite.
            if (PsFeucht > Pnull)
            {
                if (throwException)
                {
                    throw new WinpolyException(WinpolyExceptionType.TemperaturenUngültig);
                }
                else
                {
                    return -1;
                }
            }

            // Saturation humidity at the wet bulb, in kg/kg.
            double Kfeucht1 = 0.622 * PsFeucht / (Pnull - PsFeucht);
            double iTrocken = EnthalpieLuftTrocken(tTrocken);
            double iGesaettigt = EnthalpieLuftGesättigt(tTrocken);

            double iTrockenFeuchte = EnthalpieLuftTrocken(tFeucht);
            double iGesaettigtFeucht = EnthalpieLuftGesättigt(tFeucht);

            double iFeuchte = EnthalpieWasser(tFeucht);

            // With tFeucht = tTrocken, the subtracted term is zero and the ratio is 1, so the
            // result is the saturation humidity Kfeucht1. Colder wet bulbs lower it.
            double Kfeucht = Kfeucht1 * (iGesaettigtFeucht - iFeuchte) / (iGesaettigt - iFeuchte) - (iTrocken - iTrockenFeuchte) / (iGesaettigt - iFeuchte);

            // Converted to g/kg to match the other humidity values of the class.
            Kfeucht = Kfeucht * 1000;
            // Rounding results between -0.1 and 0 g/kg are snapped to 0, so they pass the check
            // below.
            if (Kfeucht < 0 && Kfeucht > -0.1)
            {
                Kfeucht = 0;
            }

            //'Kontrollieren ob Wert gültig ist:
            WinpolyExceptionType err;
            // Rejects results that RLFAusTempUndFeuchte flags with -1, such as a negative Kfeucht.
            // The check is made against saturation at tFeucht, not tTrocken.
            double rlf = RLFAusTempUndFeuchte(tFeucht, Kfeucht, false, out err);
            if (rlf < 0)
            {
                if (throwException)
                {
                    throw new WinpolyException(WinpolyExceptionType.TemperaturenUngültig);
                }
                else
                {
                    return -1;
                }
            }


            return Kfeucht;
        }


        /// <summary>
        /// These three linear enthalpy fits are used only by
        /// AbsoluteFeuchteBeiFeuchtTemperaturUndTrockenTemperatur, where they appear only as ratios
        /// of differences, so a common unit factor cancels.
        /// </summary>
        private static double EnthalpieLuftTrocken(double t)
        {
            return 0.24 * t;
        }

        private static double EnthalpieLuftGesättigt(double t)
        {
            return 0.435 * t + 597.35;
        }

        private static double EnthalpieWasser(double t)
        {
            return 0.99967 * t + 0.06451;
        }
        #endregion

        #region  Testroutinen

        /// <summary>
        /// Round-trip checks at level 0 (p0 = 1013.25) over t = -30, -10, …, 70 and rlf = 0 to 100
        /// in steps of 20. The results land only in locals; nothing is compared or asserted.
        /// </summary>
        private static void Test()
        {
            //'2.7 Test von HX
            for (var t = -30; t < 90; t += 20)
            {
                for (var rlf = 0; rlf <= 100; rlf += 20)
                {
                    HX objTest = new HX(0);

                    //'relative Feuchte %
                    double x = objTest.FeuchteBerechnenAusTempUndRLF(t, rlf);
                    double rlfGetestet = objTest.RLFAusTempUndFeuchte(t, x);

                    double feuchtTemp = objTest.FeuchtTemperaturBeiTrockenTemperaturUndRelativerFeuchte(t, rlf);

                    // Feeds the wet-bulb result back in to recover x, so that x2 and rlf2 can be
                    // compared with x and rlf.
                    double x2 = objTest.AbsoluteFeuchteBeiFeuchtTemperaturUndTrockenTemperatur(t, feuchtTemp);
                    double rlf2 = objTest.RLFAusTempUndFeuchte(t, x2);

                    //'FeuchtTemperaturOptimieren
                    double t2 = objTest.FeuchtTemperaturOptimieren(t, x, feuchtTemp);
                    double x3 = objTest.AbsoluteFeuchteBeiFeuchtTemperaturUndTrockenTemperatur(t, t2);
                    double rlf3 = objTest.RLFAusTempUndFeuchte(t, x3);
                }
            }
        }

        #endregion
    }
}
