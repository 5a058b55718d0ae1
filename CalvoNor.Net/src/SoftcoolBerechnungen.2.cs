/*
 * Calculates cooling mode for a plate heat exchanger from the inputs of a SoftcoolKühlbetrieb.
 * BerechneTauscher converts units, derives gap velocities and residence times, and searches for
 * the exhaust wet-bulb temperature. It then estimates the outdoor-air temperature drop from
 * per-spacing constants and empirical terms, derives density, mass flow, cooling power and water
 * demand, and writes them back with SetzeErgebnis. The Fu_ helpers are moist-air property
 * functions shared by these steps. The spacing constants table is filled once in the static
 * constructor and only read afterwards.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using CalvoNor;

namespace CalvoNor.Net
{
    internal static class SoftcoolBerechnungen
    {
        /// <summary>
        /// Members are looked up by name, not by number: HolePlattenabstandTyp builds "Abstand"
        /// followed by the two-digit spacing twice, so the values 1 to 6 play no part in that
        /// mapping.
        /// </summary>
        public enum PlattenabstandTyp
        {
            Abstand1515 = 1,
            Abstand2020 = 2,
            Abstand3030 = 3,
            Abstand4040 = 4,
            Abstand6060 = 5,
            Abstand8080 = 6
        }

        /// <summary>
        /// Per-spacing coefficients of the temperature-drop model. DeltaAbkAa and DeltaAbkAb are
        /// the slope and offset applied to the log of the outdoor residence time, DeltaT1a and
        /// DeltaT1b weight the exhaust and outdoor inlet temperatures, and DeltaAbkNAbzug is
        /// subtracted from the final drop.
        /// </summary>
        private class AbstandKonstanten
        {
            public double DeltaAbkAa { get; private set; }
            public double DeltaAbkAb { get; private set; }
            public double DeltaT1a { get; private set; }
            public double DeltaT1b { get; private set; }
            public double DeltaAbkNAbzug { get; private set; }

            public AbstandKonstanten(double deltaAbkAa, double deltaAbkAb, double deltaT1a, double deltaT1b, double deltaAbkNAbzug)
            {
                DeltaAbkAa = deltaAbkAa;
                DeltaAbkAb = deltaAbkAb;
                DeltaT1a = deltaT1a;
                DeltaT1b = deltaT1b;
                DeltaAbkNAbzug = deltaAbkNAbzug;
            }
        }

        private static readonly Dictionary<PlattenabstandTyp, AbstandKonstanten> m_AbstandKonstanten;

        /// <summary>
        /// Minimum margin in K that the outdoor-air outlet temperature must keep above the exhaust
        /// wet-bulb temperature.
        /// </summary>
        const double C_AULtempAusUberABLtempFK_K = 1.9;
        /// <summary>
        /// The two water factors are multiplied together, giving 2.025 kg/h of water per kW of
        /// cooling.
        /// </summary>
        const double C_WasserBedarf_kgH2O_kW = 1.5;
        const double C_WasserBedarfFaktor_kg_h = 1.35;
        /// <summary>
        /// Residence-time bounds in seconds, used only to derive the minimum and maximum active
        /// widths.
        /// </summary>
        const double C_MinVerweilzeit_s = 0.01;
        const double C_MaxVerweilzeit_s = 1.5;

        /// <summary>
        /// Every one of the six enum members gets an entry, so the lookup in
        /// AbluftFeuchtKugelTemperatur cannot miss for a parsed spacing. 1515 shares its
        /// coefficients with 2020, and 3030 with 4040; only 6060 and 8080 have a nonzero deduction.
        /// </summary>
        static SoftcoolBerechnungen()
        {
            m_AbstandKonstanten = new Dictionary<PlattenabstandTyp,AbstandKonstanten>();

            m_AbstandKonstanten.Add(PlattenabstandTyp.Abstand1515, new AbstandKonstanten(4.0926, 12.375, -0.41176, 0.825, 0));
            m_AbstandKonstanten.Add(PlattenabstandTyp.Abstand2020, new AbstandKonstanten(4.0926, 12.375, -0.41176, 0.825, 0));
            m_AbstandKonstanten.Add(PlattenabstandTyp.Abstand3030, new AbstandKonstanten(3.41, 11.088, -0.421, 0.579, 0));
            m_AbstandKonstanten.Add(PlattenabstandTyp.Abstand4040, new AbstandKonstanten(3.41, 11.088, -0.421, 0.579, 0));
            m_AbstandKonstanten.Add(PlattenabstandTyp.Abstand6060, new AbstandKonstanten(3.41, 11.088, -0.421, 0.579, 1.5));
            m_AbstandKonstanten.Add(PlattenabstandTyp.Abstand8080, new AbstandKonstanten(3.41, 11.088, -0.421, 0.579, 2.3));
        }    

        // 017 Berechnung Kühlbetrieb Plattentauscher
        public static void BerechneTauscher(SoftcoolKühlbetrieb softcool)
        {
            if (softcool == null)
            {
                throw new ArgumentNullException("softcool");
            }

            double kantenLänge = (softcool.KantenLängeTyp) / 10.0; // von 01 00 mm -> m
            double abLuftVolumenStrom_m3_s = softcool.AbluftStandardVolumen / 3600.0; // von m3/h -> m3/s
            double auLuftVolumenStrom_m3_s = softcool.AussenluftStandardVolumen / 3600.0; // von m3/h -> m3/s
            // Throws ArgumentException unless the integer is 15, 20, 30, 40, 60 or 80.
            PlattenabstandTyp plattenAbstandTyp = HolePlattenabstandTyp(softcool.PlattenAbstandTyp);
            double absDruck_Pa = softcool.UmgebungsDruck * 100.0; // von hPa -> Pa >>105 möglich
            double ablAbsFeu_kg_kg = softcool.AbluftAbsoluteFeuchte / 1000.0; // von g/kg -> kg/kg
            double auLuftAbsFeu_kg_kg = softcool.AussenluftAbsoluteFeuchte / 1000.0; // von g/kg -> kg/kg

            double spaltGeschwAUL_m_s, spaltGeschwABL_m_s;
            double auverwZtGew_s, ablVerwZtGew_s;
            // Example: a 0.6 m edge, a 500 mm active width and 3600 m3/h (1 m3/s) give a gap
            // velocity of 2 / (0.6 × 0.5) ≈ 6.67 m/s and a residence time of 0.09 s.
            BerechneSpaltgeschwindigkeitundVerweilzeiten(
                softcool.AktiveBreite, kantenLänge, abLuftVolumenStrom_m3_s,
                auLuftVolumenStrom_m3_s, out spaltGeschwABL_m_s,
                out spaltGeschwAUL_m_s, out ablVerwZtGew_s, out auverwZtGew_s);

            // ablFeuchtKugTempPT_C receives the outdoor-air temperature drop in K, and
            // ablAbLuftFeuchtKugelEin_C receives the exhaust wet-bulb temperature; they are stored
            // as AussenluftAbkühlug and AbluftTaupunkt.
            double ablFeuchtKugTempPT_C;
            double auLuftTempAus_Wa_PT_C; double auLuftAbsFeuAus_Wa_PT_kg_kg; double auLuftRelFeuAus_Wa_PT; double ablAbLuftFeuchtKugelEin_C;
            AbluftFeuchtKugelTemperatur(ablVerwZtGew_s, auverwZtGew_s, softcool.AbluftTemperatur, ablAbsFeu_kg_kg, softcool.AussenluftTemperatur, auLuftAbsFeu_kg_kg,
                plattenAbstandTyp, absDruck_Pa, out ablFeuchtKugTempPT_C, out auLuftTempAus_Wa_PT_C, out auLuftAbsFeuAus_Wa_PT_kg_kg,
                out auLuftRelFeuAus_Wa_PT, out ablAbLuftFeuchtKugelEin_C);

            double ablLuftDichte20C; double auLuftDichte20C; double ablLuftMassenstrom; double auLuftMassenstrom;
            BerecheDichteUndMassenstrom(absDruck_Pa, abLuftVolumenStrom_m3_s, auLuftVolumenStrom_m3_s, ablAbsFeu_kg_kg, auLuftAbsFeu_kg_kg, out ablLuftDichte20C,
                out auLuftDichte20C, out ablLuftMassenstrom, out auLuftMassenstrom);

            // spezEnthalpieAbLuftEin is computed from the outdoor-air inlet state. The call then
            // returns the cooling power in kW into spezEnthalpieAuLuftEin and the water demand in
            // kg/h into kühlLeistungAul, and SetzeErgebnis receives them in that order.
            double spezEnthalpieAuLuftEin; double kühlLeistungAul;
            double spezEnthalpieAbLuftEin = Fu_h_tx(softcool.AussenluftTemperatur, auLuftAbsFeu_kg_kg);
            BerechneLeistungUndWasserbedarf(auLuftTempAus_Wa_PT_C, spezEnthalpieAbLuftEin, auLuftAbsFeuAus_Wa_PT_kg_kg,
                auLuftMassenstrom, out spezEnthalpieAuLuftEin,
                out kühlLeistungAul);

            // Inverts the residence time t = L²·B / (2V) to solve for B at 0.01 s and 1.5 s. With
            // 1 m3/s and a 0.6 m edge this gives 0.0556 m and 8.33 m, reported as 55.6 mm and 8333
            // mm.
            double minAktivBreite_m = (C_MinVerweilzeit_s) * (auLuftVolumenStrom_m3_s * 2.0) / (kantenLänge * kantenLänge);
            double maxAktivBreite_m = (C_MaxVerweilzeit_s) * (auLuftVolumenStrom_m3_s * 2.0) / (kantenLänge * kantenLänge);

            // ergebnisse setzen
            softcool.SetzeErgebnis(ablVerwZtGew_s, auverwZtGew_s, ablFeuchtKugTempPT_C, auLuftTempAus_Wa_PT_C,
                ablAbLuftFeuchtKugelEin_C, spezEnthalpieAuLuftEin, kühlLeistungAul, minAktivBreite_m * 1000.0, maxAktivBreite_m* 1000.0);
        }

        private static void AbluftFeuchtKugelTemperatur(double AbVerwZeitGew_s, double AuverwZtGew_s, double AbLuftTempEin_C, double AbLuftAbsFeuEin_kg_kg,
            double AuLuftTempEin_C, double AuLuftAbsFeuEin_kg_kg, PlattenabstandTyp plattenAbstandTyp, double AbsDruck_Pa,

            out double AULAbk_K, out double AuLuftTempAus_C, out double AuLuftAbsFeuAus_kg_kg, out double AuLuftRelFeuAus, out double AbLuftFeuchtKugelEin_C)
        {
            double enthalpieAabl; double tempFeuchtK; double druckDampf; double sattDampfAbl; double sattDampfAul;
            double deltaT1; double logAverageTempDiff; double meanFeuTempStart; double absDruckBar;
            double daf_SQ; double yminSp; double ystarW; double sqNaa; double xStar;
            double kmG; double verwZeitGern_s;

            // Exhaust inlet enthalpy; the search below looks for the saturation temperature that
            // reaches it.
            double enthalpieAul = Fu_h_tx(AbLuftTempEin_C, (AbLuftAbsFeuEin_kg_kg));

            // Steps upward from 12 °C in 0.1 K increments until the saturated enthalpy reaches the
            // target. If the target is never reached, the loop ends just above 99 and that value
            // is used.
            tempFeuchtK = 12.0;

            while (tempFeuchtK <= 99.0)
            {
                double sattDruckWasser = Fu_ps_t(tempFeuchtK);
                double absDruck_Pa = AbsDruck_Pa;

                sattDampfAbl = Fu_xs_psp(sattDruckWasser, absDruck_Pa);
                enthalpieAabl = Fu_h_tx(tempFeuchtK, sattDampfAbl);

                if (enthalpieAabl >= enthalpieAul)
                {
                    break;
                }

                tempFeuchtK += 0.1;
            }

            AbLuftFeuchtKugelEin_C = tempFeuchtK;

            AbstandKonstanten konstanten = m_AbstandKonstanten[plattenAbstandTyp];

            // Takes the log of the outdoor residence time, so that time must be positive. For 2020
            // spacing and 0.09 s this gives 4.0926 × ln 0.09 + 12.375 ≈ 2.52 K.
            double deltaAbk_A = konstanten.DeltaAbkAa * Math.Log(AuverwZtGew_s) + (konstanten.DeltaAbkAb);

            const double tempHot = 32.0;
            const double tempCold = 26.0;

            // Zero at the reference inlets of 26 °C exhaust and 32 °C outdoor air. With the 2020
            // weights, each K of warmer exhaust adds -0.41176 and each K of warmer outdoor air
            // adds 0.825.
            deltaT1 = konstanten.DeltaT1a * (-tempCold + AbLuftTempEin_C) + (konstanten.DeltaT1b * (-tempHot + AuLuftTempEin_C));

            // These hold the outdoor and exhaust residence times for the approach and penalty
            // terms below.
            verwZeitGern_s = AuverwZtGew_s;
            kmG = AbVerwZeitGew_s;

            // Gemittelte (x*)-Werte zur Bestimmung der Enthalpie- Auffehlung
            // (x*)- Wert (Wasserdampf) am Lufteintritt der feuchten Aussenluft
            double xWasserdampfDruck = AbLuftAbsFeuEin_kg_kg * 1000.0; // von kg/kg auf g/kg

            sattDampfAul = xWasserdampfDruck;

            druckDampf = AbsDruck_Pa / (100000.0);

            meanFeuTempStart = 16.7;

            // Turns the exhaust humidity in g/kg into a vapour partial pressure in bar as p·x /
            // (622 + x); 10 g/kg at 101325 Pa gives about 0.0160.
            sattDampfAul = sattDampfAul * druckDampf / (622.0 + (sattDampfAul));

            // A cubic in that pressure whose result later replaces 16.7 as a reference
            // temperature; at 0.0160 it comes to about 13.98.
            double lnAul = -7.9845 + (1727.35) * sattDampfAul - 21500.75 * (Math.Pow(sattDampfAul, 2.0)) - (50210.28) * (Math.Pow(sattDampfAul, 3.0));

            // Built from constants only: (32 − 16.7) / (32 − 11.8) ≈ 0.757. The check below
            // therefore does not throw, and ln(1 − 0.757) ≈ −1.416 gives daf_SQ ≈ 0.417.
            double xWD = (tempHot - meanFeuTempStart) / (tempHot - 11.8);

            if (xWD > 1.0)
            {
                throw new CalvonorException(CalvonorExceptionType.undef, null);
            }

            sqNaa = Math.Log(1.0 - xWD);

            daf_SQ = -0.59 / (sqNaa);

            double tempB = AuLuftTempEin_C;

            // Exponent of an exponential approach term. Its denominator contains tempB − 16.7, and
            // the next line's contains tempB − lnAul, so the outdoor inlet temperature must differ
            // from both values.
            double aufhFeuDaf1 = -(verwZeitGern_s) * 0.8764 * (tempHot - (meanFeuTempStart)) / (daf_SQ * Math.Pow(verwZeitGern_s, 0.25) * (tempB - (meanFeuTempStart)));

            double aufhFeuDaf2 = -(verwZeitGern_s) * 0.8764 * (tempHot - (meanFeuTempStart)) / (daf_SQ * Math.Pow(verwZeitGern_s, 0.25) * (tempB - (lnAul)));

            yminSp = (tempB - (meanFeuTempStart)) * (1.0 - (Math.Exp(aufhFeuDaf1)));

            ystarW = (tempB - (lnAul)) * (1.0 - (Math.Exp(aufhFeuDaf2)));

            // Difference between the approach term relative to lnAul and the one relative to 16.7
            // °C.
            xStar = (ystarW - (yminSp));

            // Zero when both air streams have equal residence times; each second the outdoor air
            // stays longer than the exhaust lowers the drop by 5.56 K.
            double lufEnthDiffStart = (verwZeitGern_s - (kmG)) * -5.56;
            double lrfAus = 1.0;

            logAverageTempDiff = (deltaAbk_A + deltaT1 + xStar + lufEnthDiffStart) * lrfAus;
            // The deduction is 0 for 1515 to 4040, 1.5 for 6060 and 2.3 for 8080.
            AULAbk_K = logAverageTempDiff - konstanten.DeltaAbkNAbzug;

            AuLuftTempAus_C = AuLuftTempEin_C - AULAbk_K;

            // Floors the outlet temperature at the wet bulb plus 1.9 K. With a 20 °C wet bulb, 32
            // °C outdoor air and a computed drop of 12 K, 20 < 21.9, so the outlet becomes 21.9 °C
            // and the drop is recomputed as 10.1 K.
            if (AuLuftTempAus_C < AbLuftFeuchtKugelEin_C + C_AULtempAusUberABLtempFK_K)
            {
                AuLuftTempAus_C = AbLuftFeuchtKugelEin_C + C_AULtempAusUberABLtempFK_K;
            }

            AULAbk_K = AuLuftTempEin_C - AuLuftTempAus_C;

            // Holds the saturation pressure at the outlet temperature as Fu_ps_t returns it; an
            // outlet outside 0 to 100 °C throws.
            absDruckBar = Fu_ps_t(AuLuftTempAus_C);
            // Cooling on the outdoor side is treated as sensible only, so the absolute humidity
            // carries over unchanged.
            AuLuftAbsFeuAus_kg_kg = AuLuftAbsFeuEin_kg_kg;
            AuLuftRelFeuAus = Fu_phi_xpps(AuLuftAbsFeuAus_kg_kg, AbsDruck_Pa, absDruckBar);
        }

        /// <summary>
        /// Moist-air enthalpy in kJ/kg from temperature in °C and humidity in kg/kg; 30 °C and 0.01
        /// give 30.3 + 0.01 × (2501 + 55.8) ≈ 55.87.
        /// </summary>
        private static double Fu_h_tx(double t, double x)
        {
            return ((1.01) * t + x * (2501.0 + (1.86) * t));
        }

        /// <summary>
        /// Saturation vapour pressure as 611 times the exponential of a quartic in t, about 611 at
        /// 0 °C. Temperatures outside 0 to 100 throw CalvonorException, which also bounds the
        /// wet-bulb search.
        /// </summary>
        private static double Fu_ps_t(double t)
        {
            double c;
            if (t >= 0.0 && t <= 100.0)
            {
                c = 611.0 * Math.Exp(1.91275 * Math.Pow(10.0, -4.0) + 7.258 * Math.Pow(10.0, -2.0) * t - 2.939 * Math.Pow(10.0, -4.0) * Math.Pow(t, 2.0) + 9.841 * Math.Pow(10.0, -7.0) * Math.Pow(t, 3.0) - 1.92 * Math.Pow(10.0, -9.0) * Math.Pow(t, 4.0));
                return c;
            }

            throw new CalvonorException(CalvonorExceptionType.undef, null);
        }

        /// <summary>
        /// Saturation humidity in kg/kg; both pressures must share a unit, and the result grows
        /// without bound as pS approaches p.
        /// </summary>
        private static double Fu_xs_psp(double pS, double p)
        {
            return 0.622 * (pS) / (p - (pS));
        }

        /// <summary>
        /// Relative humidity as a fraction, not a percentage; p and pS must be in the same unit.
        /// </summary>
        private static double Fu_phi_xpps(double x, double p, double pS)
        {
            return (x) / (0.6222 + (x)) * ((p) / (pS));
        }

        /// <summary>
        /// Each stream's flow area is taken as half of edge length times active width, hence the
        /// factor 2 on each volume flow. The width arrives in mm and the edge length in m.
        /// </summary>
        private static void BerechneSpaltgeschwindigkeitundVerweilzeiten(
            double WTWirkBreite2020Gew_mm, double KantenL_m,
            double AbLuftVolEin_m3_s, double AuLuftVolEin_m3_s,

            out double AbSpaltLuftGeschw_m_s, out double AuSpaltLuftGeschw_m_s,
            out double AbVerwZeitGew_s, out double AuverwZtGew_s)
        {
            double WTWirkBreite2020_m = (WTWirkBreite2020Gew_mm / 1000.0);

            // Spaltluftgeschwindigkeiten in m/s

            AuSpaltLuftGeschw_m_s = (AuLuftVolEin_m3_s * 2.0 / (KantenL_m * WTWirkBreite2020_m));
            AbSpaltLuftGeschw_m_s = (AbLuftVolEin_m3_s * 2.0) / (KantenL_m * (WTWirkBreite2020_m));

            // Residence time is edge length divided by gap velocity, that is L²·B / (2V); it must
            // stay positive for the log term in the temperature-drop model.
            AuverwZtGew_s = KantenL_m / AuSpaltLuftGeschw_m_s;
            AbVerwZeitGew_s = KantenL_m / AbSpaltLuftGeschw_m_s;
        }

        private static void BerechneLeistungUndWasserbedarf(
            double AuLuftTempAus_C, double AuLuftSpezEnthEin_kJ_kg, double AuLuftAbsFeuEin_kg_kg,
            double AuLuftMassenstr_kg_s,

            out double AuLuftKühlleistung_kW, out double WasserBedarfKühlen_kg_h)
        {
            // Uses the inlet humidity for the outlet too, so the difference reduces to (1.01 +
            // 1.86x)·ΔT. For 8 K at x = 0.01 this gives 8.23 kJ/kg; with 1.197 kg/s that is about
            // 9.85 kW, and 9.85 × 1.5 × 1.35 ≈ 19.9 kg/h of water.
            double enthalpieAul = Fu_h_tx(AuLuftTempAus_C, (AuLuftAbsFeuEin_kg_kg));
            double spezifisheEnthalpieDifferenz = AuLuftSpezEnthEin_kJ_kg - (enthalpieAul);

            AuLuftKühlleistung_kW = spezifisheEnthalpieDifferenz * AuLuftMassenstr_kg_s;

            WasserBedarfKühlen_kg_h = AuLuftKühlleistung_kW * (C_WasserBedarf_kgH2O_kW) * C_WasserBedarfFaktor_kg_h;
        }

        private static void BerecheDichteUndMassenstrom(
            double AbsDruck_Pa, double AbLuftVolEin_m3_s, double AuLuftVolEin_m3_s,
            double AbLuftAbsFeuEin_kg_kg, double AuLuftAbsFeuEin_kg_kg,

            out double AbLuftDichte20C_kg_m3, out double AuLuftDichte20C_kg_m3, 
            out double AbLuftMassenstr_kg_s, out double AuLuftMassenstr_kg_s)
        {
            // Density with a fixed divisor, so it varies only with pressure and humidity; 101325
            // Pa and 0.01 kg/kg give about 1.197 kg/m3.
            AuLuftDichte20C_kg_m3 = (1.0 + (AuLuftAbsFeuEin_kg_kg)) / ((AuLuftAbsFeuEin_kg_kg) + 0.6222) * (AbsDruck_Pa / (135259.40999999997));
            AbLuftDichte20C_kg_m3 = (1.0 + (AbLuftAbsFeuEin_kg_kg)) / ((AbLuftAbsFeuEin_kg_kg) + 0.6222) * (AbsDruck_Pa / (135259.40999999997));

            AuLuftMassenstr_kg_s = AuLuftVolEin_m3_s * AuLuftDichte20C_kg_m3;
            AbLuftMassenstr_kg_s = AbLuftVolEin_m3_s * AbLuftDichte20C_kg_m3;
        }

        /// <summary>
        /// Maps 15, 20, 30, 40, 60 or 80 to the enum by name, for example 20 becomes "Abstand2020".
        /// A single digit is padded, so 5 yields "Abstand0505"; that, like any other value, makes
        /// Enum.Parse throw ArgumentException.
        /// </summary>
        private static PlattenabstandTyp HolePlattenabstandTyp(int typ)
        {
            string plattenAbstandTyp = typ.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0');

            plattenAbstandTyp = "Abstand" + plattenAbstandTyp + plattenAbstandTyp;

            return (PlattenabstandTyp)Enum.Parse(typeof(PlattenabstandTyp), plattenAbstandTyp);
        }
    }
}
