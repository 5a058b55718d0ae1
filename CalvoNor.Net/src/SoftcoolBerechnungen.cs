/*
 * Computes the result of a cooling run from the inputs of a SoftcoolKühlbetrieb object and stores
 * it back through SetzeErgebnis. BerechneTauscher converts units and then calls the helpers in
 * sequence. First come gap velocities and dwell times. Then a stepped search for the exhaust
 * saturation temperature and an empirical outside-air cooling formula, whose constants come from a
 * table keyed by plate spacing. Last come density, mass flow, cooling power and water demand, plus
 * the active-width range. Out-of-range temperatures in the saturation-pressure formula raise
 * WinpolyException, and an unknown spacing number raises ArgumentException from Enum.Parse.
 */
using System;
using System.Globalization;
using System.Collections.Generic;

namespace CalvoNor.Net {

    internal static class SoftcoolBerechnungen {

        /// <summary>
        /// Filled once by the static constructor with one entry per enum member; spacings 1515/2020
        /// and 3030/4040 share identical constants, and only 6060 and 8080 have a nonzero
        /// deduction.
        /// </summary>
        private static readonly Dictionary<PlattenabstandTyp, AbstandKonstanten> m_AbstandKonstanten;

        /// <summary>
        /// Immutable constant set: Aa and Ab form the log-of-dwell-time term, T1a and T1b weight
        /// the temperature deviations, and NAbzug is subtracted from the final cooling.
        /// </summary>
        private class AbstandKonstanten {
            public double DeltaAbkAa { get; private set; }
            public double DeltaAbkAb { get; private set; }
            public double DeltaT1a { get; private set; }
            public double DeltaT1b { get; private set; }
            public double DeltaAbkNAbzug { get; private set; }

            public AbstandKonstanten(double deltaAbkAa, double deltaAbkAb, double deltaT1a, double deltaT1b, double deltaAbkNAbzug) {
                DeltaAbkAa = deltaAbkAa;
                DeltaAbkAb = deltaAbkAb;
                DeltaT1a = deltaT1a;
                DeltaT1b = deltaT1b;
                DeltaAbkNAbzug = deltaAbkNAbzug;
            }
        }

        /// <summary>
        /// Member names follow "Abstand" plus a two-digit number written twice, which
        /// HolePlattenabstandTyp relies on; renaming a member breaks that mapping.
        /// </summary>
        public enum PlattenabstandTyp {
            Abstand1515 = 1, Abstand2020 = 2, Abstand3030 = 3, Abstand4040 = 4, Abstand6060 = 5, Abstand8080 = 6
        }

        /// <summary>
        /// Minimum gap in kelvin kept between the outside-air outlet temperature and the exhaust
        /// saturation temperature.
        /// </summary>
        const double C_AULtempAusUberABLtempFK_K = 1.9;
        /// <summary>
        /// Used only in the product with the next constant, so 1 kW of cooling needs 1.5 × 1.35 =
        /// 2.025 kg/h of water.
        /// </summary>
        const double C_WasserBedarf_kgH2O_kW = 1.5;
        const double C_WasserBedarfFaktor_kg_h = 1.35;
        /// <summary>
        /// Dwell-time bounds in seconds, used only to derive the minimum and maximum active width.
        /// </summary>
        const double C_MinVerweilzeit_s = 0.010;
        const double C_MaxVerweilzeit_s = 1.5;

        static SoftcoolBerechnungen() {
            m_AbstandKonstanten = new Dictionary<PlattenabstandTyp, AbstandKonstanten>();
            m_AbstandKonstanten.Add(PlattenabstandTyp.Abstand1515, new AbstandKonstanten(4.0926, 12.375, -0.41176, 0.8250000000000001, 0.000));
            m_AbstandKonstanten.Add(PlattenabstandTyp.Abstand2020, new AbstandKonstanten(4.0926, 12.375, -0.41176, 0.8250000000000001, 0.000));
            m_AbstandKonstanten.Add(PlattenabstandTyp.Abstand3030, new AbstandKonstanten(3.410, 11.088, -0.421, 0.579, 0.000));
            m_AbstandKonstanten.Add(PlattenabstandTyp.Abstand4040, new AbstandKonstanten(3.410, 11.088, -0.421, 0.579, 0.000));
            m_AbstandKonstanten.Add(PlattenabstandTyp.Abstand6060, new AbstandKonstanten(3.410, 11.088, -0.421, 0.579, 1.5));
            m_AbstandKonstanten.Add(PlattenabstandTyp.Abstand8080, new AbstandKonstanten(3.410, 11.088, -0.421, 0.579, 2.3));
        }

        /// <summary>
        /// Steps must run in this order: the dwell times feed the cooling formula, and the outlet
        /// temperature and humidity feed the power calculation. A null argument throws
        /// ArgumentNullException; exceptions from the helpers propagate and leave no result set.
        /// </summary>
        public static void BerechneTauscher(SoftcoolKühlbetrieb softcool) {
            if (softcool == null) {
                throw new ArgumentNullException("softcool");
            }

            // The edge-length type is counted in tenths of a metre, e.g. 6 → 0.6 m.
            double kantenLänge_m = softcool.KantenLängeTyp / 10.0;
            double abluftStdVol_m3ph = softcool.AbluftStandardVolumen;
            double aussenLuftStdVol_m3ph = softcool.AussenluftStandardVolumen;
            // Converts m³/h to m³/s, e.g. 3600 → 1.
            double abluftStdVol_m3_s = abluftStdVol_m3ph / 3600;
            double aussenLuftStdVol_m3_s = aussenLuftStdVol_m3ph / 3600;
            PlattenabstandTyp plattenAbstandTyp = HolePlattenabstandTyp(softcool.PlattenAbstandTyp);
            // Scales the pressure by 100 to pascals, e.g. 1013 → 101300 Pa.
            double absolutDruck_Pa = softcool.UmgebungsDruck * 100;
            // Converts g/kg to kg/kg, e.g. 8 → 0.008.
            double abluftAbsolutfeucht_kg_kg = softcool.AbluftAbsoluteFeuchte / 1000.0;
            double aussenluftAbsolutfeucht_kg_kg = softcool.AussenluftAbsoluteFeuchte / 1000.0;
            double abLuftVerwZeit_s, auLuftVerwZeit_s, abLuftSpaltGeschw_m_s, auLuftSpaltGeschw_m_s;

            BerechneSpaltgeschwindigkeitundVerweilzeiten(softcool.AktiveBreite, kantenLänge_m, abluftStdVol_m3_s, aussenLuftStdVol_m3_s,
                out abLuftSpaltGeschw_m_s, out auLuftSpaltGeschw_m_s, out abLuftVerwZeit_s, out auLuftVerwZeit_s);

            double auLuftTempAbk_K, auLuftTempAus_C, auLuftAbsFeuAus_kgperkg, auLuftRelFeuAus, abLuftFeuchtKugelTempEin_C;


            AbluftFeuchtKugelTemperatur(
                AbVerwZeitGew_s: abLuftVerwZeit_s, 
                AuverwZtGew_s: auLuftVerwZeit_s, 
                AbLuftTempEin_C: softcool.AbluftTemperatur, 
                AbLuftAbsFeuEin_kg_kg: abluftAbsolutfeucht_kg_kg,
                AuLuftTempEin_C: softcool.AussenluftTemperatur,
                AuLuftAbsFeuEin_kg_kg: aussenluftAbsolutfeucht_kg_kg,
                plattenAbstandTyp: plattenAbstandTyp,
                AbsDruck_Pa: absolutDruck_Pa,
                AULAbk_K: out auLuftTempAbk_K,
                AuLuftTempAus_C: out auLuftTempAus_C,
                AuLuftAbsFeuAus_kg_kg: out auLuftAbsFeuAus_kgperkg,
                AuLuftRelFeuAus: out auLuftRelFeuAus,
                AbLuftFeuchtKugelEin_C: out abLuftFeuchtKugelTempEin_C);

            double abLuftDichte_kg_m3, aussenLuftDichte_kg_m3, abLuftMassenstr_kg_s, aussenLuftMassenstr_kg_s;

            BerecheDichteUndMassenstrom(
                AbsDruck_Pa: absolutDruck_Pa,
                AbLuftVolEin_m3_s: abluftStdVol_m3_s,
                AuLuftVolEin_m3_s: aussenLuftStdVol_m3_s,
                AbLuftAbsFeuEin_kg_kg: abluftAbsolutfeucht_kg_kg,
                AuLuftAbsFeuEin_kg_kg: aussenluftAbsolutfeucht_kg_kg,
                AbLuftDichte20C_kg_m3: out abLuftDichte_kg_m3,
                AuLuftDichte20C_kg_m3: out aussenLuftDichte_kg_m3,
                AbLuftMassenstr_kg_s: out abLuftMassenstr_kg_s,
                AuLuftMassenstr_kg_s: out aussenLuftMassenstr_kg_s);

            double auLuftKühlleistung_kW,wasserbedarf_kg_h;
            double aussenLuftSpezEnthEin_kJ_kg = Fu_h_tx(softcool.AussenluftTemperatur, aussenluftAbsolutfeucht_kg_kg);

            // The humidity passed here is the outlet value, which equals the inlet value, so only
            // the temperature drop counts toward the enthalpy difference.
            BerechneLeistungUndWasserbedarf(
                AuLuftTempAus_C: auLuftTempAus_C, 
                AuLuftSpezEnthEin_kJ_kg: aussenLuftSpezEnthEin_kJ_kg,
                AuLuftAbsFeuEin_kg_kg: auLuftAbsFeuAus_kgperkg,
                AuLuftMassenstr_kg_s: aussenLuftMassenstr_kg_s,
                AuLuftKühlleistung_kW: out auLuftKühlleistung_kW,
                WasserBedarfKühlen_kg_h: out wasserbedarf_kg_h);

            // Inverts dwell = K / (2V / (K·B)) = K²B / (2V) to B = t·2V / K². For example, V = 1
            // m³/s and K = 0.6 m give 0.0556 m and 8.33 m, stored as 56 and 8333 mm.
            double minAktiveBreite = C_MinVerweilzeit_s * ((aussenLuftStdVol_m3_s) * 2) / (kantenLänge_m * kantenLänge_m);
            double maxAktiveBreite = C_MaxVerweilzeit_s   * ((aussenLuftStdVol_m3_s) * 2) / (kantenLänge_m * kantenLänge_m);

            // The widths are multiplied by 1000 to millimetres, the same unit as AktiveBreite; the
            // saturation temperature fills the abluftTaupunkt slot.
            softcool.SetzeErgebnis(abLuftVerwZeit_s, auLuftVerwZeit_s, auLuftTempAbk_K, auLuftTempAus_C, abLuftFeuchtKugelTempEin_C,
                auLuftKühlleistung_kW, wasserbedarf_kg_h, minAktiveBreite * 1000, maxAktiveBreite * 1000);
        }

        /// <summary>
        /// Finds the exhaust saturation temperature, applies the empirical cooling formula for the
        /// outside air, then limits the outlet temperature and recomputes the cooling to match.
        /// </summary>
        private static void AbluftFeuchtKugelTemperatur(double AbVerwZeitGew_s, double AuverwZtGew_s, double AbLuftTempEin_C, double AbLuftAbsFeuEin_kg_kg, double AuLuftTempEin_C, double AuLuftAbsFeuEin_kg_kg, PlattenabstandTyp plattenAbstandTyp, double AbsDruck_Pa, out double AULAbk_K, out double AuLuftTempAus_C, out double AuLuftAbsFeuAus_kg_kg, out double AuLuftRelFeuAus, out double AbLuftFeuchtKugelEin_C) {
            double DeltaAzug;
            double DeltaAbk;
            double Tsat;
            const double CAbk2 = 12.0;
            const double h1 = 26.0;
            const double h2 = 32.0;

            double AbLuftEntalpieAbLEintritt_kj_Pkg = Fu_h_tx(AbLuftTempEin_C, AbLuftAbsFeuEin_kg_kg);
            // Gleichung 5 berechnen Schritt 1
            Tsat = CAbk2;
            // Steps upward from 12 °C in 0.1 K until the saturated-air enthalpy reaches the
            // exhaust inlet enthalpy. The result is never below 12 °C, is rounded up to the step,
            // and ends just past 99 °C if the enthalpy is never reached. For example, 26 °C at
            // 0.010 kg/kg (about 51.8 kJ/kg) stops near 18 °C.
            do {
                double TempPdwTsat = Fu_ps_t(Tsat);
                double XsAbLEintritt = Fu_xs_psp(TempPdwTsat, AbsDruck_Pa);
                double AbluftEntalpieSattigung_kj_Pkg = Fu_h_tx(Tsat, XsAbLEintritt);
                if (AbluftEntalpieSattigung_kj_Pkg >= AbLuftEntalpieAbLEintritt_kj_Pkg) {
                    break;
                } else {
                    Tsat = Tsat + 0.1;
                }
            } while (Tsat <= 99);

            // Ergebnis Tsat in Ausgabe
            AbLuftFeuchtKugelEin_C = Tsat;
            // Every enum member has an entry, so a value parsed by HolePlattenabstandTyp always
            // finds one.
            AbstandKonstanten abstand = m_AbstandKonstanten[plattenAbstandTyp];

            double DeltaAbkAa = abstand.DeltaAbkAa;
            double DeltaAbkAb = abstand.DeltaAbkAb;

            // Needs a positive dwell time; for example, spacing 3030 with 0.1 s gives 3.41·ln(0.1)
            // + 11.088 ≈ 3.24.
            DeltaAbk = DeltaAbkAa * Math.Log(AuverwZtGew_s) + DeltaAbkAb;

            double DeltaT1a = abstand.DeltaT1a;
            double DeltaT1b = abstand.DeltaT1b;

            // Weights the deviations of exhaust from 26 °C and outside air from 32 °C; for spacing
            // 3030 with 26 °C and 35 °C this gives 0.579·3 ≈ 1.74.
            DeltaAzug = DeltaT1a * (-h1 + AbLuftTempEin_C) + DeltaT1b * (-h2 + AuLuftTempEin_C);

            double AVz = AuverwZtGew_s;

            // Pascals to bar, e.g. 101300 → 1.013.
            double PsL = AbsDruck_Pa / Math.Pow(10.0, 5.0);
            double AbLuftAbsFeuEin_g_kg = 1000.0 * AbLuftAbsFeuEin_kg_kg;
            // Vapour partial pressure in bar from humidity in g/kg, x·p/(622 + x), which feeds the
            // empirical cubic below.
            double Y = (AbLuftAbsFeuEin_g_kg * PsL) / (622.0 + AbLuftAbsFeuEin_g_kg);
            double Temp = -7.9845 + 1727.35 * Y - 21500.75 * Math.Pow(Y, 2.0) - 50210.28 * Math.Pow(Y, 3.0);
            // Depends only on constants: 15.3/20.2 ≈ 0.757, so Temp2 = ln(0.243) ≈ −1.416 and Ni ≈
            // 0.417.
            double Temp1 = (h2 - 16.7) / (h2 - 11.8);
            if (Temp1 > 1.0) {
                throw new WinpolyException(WinpolyExceptionType.undef);
            }

            double Temp2 = Math.Log(1.0 - Temp1);
            double Ni = -0.59 / Temp2;
            double T = AuLuftTempEin_C;
            // Both terms have the form (T − ref)·(1 − exp(−c·AVz^0.75/(T − ref))) with c =
            // 0.8764·15.3/Ni; one uses 16.7 °C as ref, the other Temp, and DeltaTemp is their
            // difference.
            double Derived = -AVz * 0.8764 * (h2 - 16.7) / (Ni * Math.Pow(AVz, 0.25) * (T - 16.7));
            double Derived2 = -AVz * 0.8764 * (h2 - 16.7) / (Ni * Math.Pow(AVz, 0.25) * (T - Temp));
            double DeltaTempFirstPart = (T - 16.7) * (1.0 - Math.Exp(Derived));
            double DeltaTempSecondPart = (T - Temp) * (1.0 - Math.Exp(Derived2));

            double DeltaTemp = DeltaTempSecondPart - DeltaTempFirstPart;

            // Dwell-time difference term: outside air staying 0.1 s longer than exhaust subtracts
            // 0.556 K; Temp5 = 1 leaves the sum unchanged.
            double Temp4 = (AuverwZtGew_s - AbVerwZeitGew_s) * -5.56;
            double Temp5 = 1.0;
            double DeltaGesamt = (DeltaAbk + DeltaAzug + DeltaTemp + Temp4) * Temp5;

            // Spacing-specific deduction, e.g. 1.5 K for 6060 and 2.3 K for 8080.
            AULAbk_K = DeltaGesamt - abstand.DeltaAbkNAbzug; 

            AuLuftTempAus_C = AuLuftTempEin_C - AULAbk_K;
            // Keeps the outlet at least 1.9 K above the saturation temperature, e.g. 18.3 °C
            // saturation and 19 °C computed gives 20.2 °C.
            if (AuLuftTempAus_C < AbLuftFeuchtKugelEin_C + C_AULtempAusUberABLtempFK_K) {
                AuLuftTempAus_C = AbLuftFeuchtKugelEin_C + C_AULtempAusUberABLtempFK_K;
            }
            // Recomputed so the reported cooling matches the possibly limited outlet temperature.
            AULAbk_K = AuLuftTempEin_C - AuLuftTempAus_C;
            // Throws WinpolyException if the outlet temperature lies outside 0–100 °C.
            double Pd = Fu_ps_t(AuLuftTempAus_C);
            AuLuftAbsFeuAus_kg_kg = AuLuftAbsFeuEin_kg_kg;
            AuLuftRelFeuAus = Fu_phi_xpps(AuLuftAbsFeuAus_kg_kg, AbsDruck_Pa, Pd);
        }

        /// <summary>
        /// Moist-air enthalpy in kJ per kg of dry air; for example, 20 °C at 0.008 kg/kg gives 20.2
        /// + 0.008·2538.2 ≈ 40.5.
        /// </summary>
        private static double Fu_h_tx(double t, double x) {
            return 1.01 * t + x * (2501.0 + 1.86 * t);
        }

        /// <summary>
        /// Saturation vapour pressure in Pa as 611 times the exponential of a quartic in t, about
        /// 611 Pa at 0 °C; it throws WinpolyException outside 0–100 °C.
        /// </summary>
        private static double Fu_ps_t(double t) {
            if ((t >= 0.0) && (t <= 100.0)) {
                return (611.0 * Math.Exp(1.91275 * Math.Pow(10.0, -4.0) + 7.258 * Math.Pow(10.0, -2.0) * t - 2.939 * Math.Pow(10.0, -4.0) * Math.Pow(t, 2.0) + 9.841 * Math.Pow(10.0, -7.0) * Math.Pow(t, 3.0) - 1.92 * Math.Pow(10.0, -9.0) * Math.Pow(t, 4.0)));
            } else {
                throw new WinpolyException(WinpolyExceptionType.undef);
            }
        }

        /// <summary>
        /// Saturation humidity ratio in kg/kg from saturation pressure and total pressure.
        /// </summary>
        private static double Fu_xs_psp(double pS, double p) {
            return (0.622 * pS / (p - pS));
        }

        /// <summary>
        /// Relative humidity as vapour partial pressure x·p/(0.6222 + x) divided by saturation
        /// pressure.
        /// </summary>
        private static double Fu_phi_xpps(double x, double p, double pS) {
            return (x / (0.6222 + x) * (p / pS));
        }

        /// <summary>
        /// Gap velocity is 2V/(K·B) and dwell time is K divided by that velocity. For example, 1
        /// m³/s, K = 0.6 m and 1000 mm give 3.33 m/s and 0.18 s; a zero width gives zero dwell
        /// time.
        /// </summary>
        private static void BerechneSpaltgeschwindigkeitundVerweilzeiten(
            double WTWirkBreite2020Gew_mm, double KantenL_m, double AbLuftVolEin_m3_s, double AuLuftVolEin_m3_s,
            out double AbSpaltLuftGeschw_m_s, out double AuSpaltLuftGeschw_m_s, out double AbVerwZeitGew_s, out double AuverwZtGew_s) {
            double WTWirkBreite2020_m = WTWirkBreite2020Gew_mm / 1000.0;
            AuSpaltLuftGeschw_m_s = AuLuftVolEin_m3_s * 2.0 / (KantenL_m * WTWirkBreite2020_m);
            AbSpaltLuftGeschw_m_s = AbLuftVolEin_m3_s * 2.0 / (KantenL_m * WTWirkBreite2020_m);
            AuverwZtGew_s = KantenL_m / AuSpaltLuftGeschw_m_s;
            AbVerwZeitGew_s = KantenL_m / AbSpaltLuftGeschw_m_s;
        }

        private static void BerechneLeistungUndWasserbedarf(
            double AuLuftTempAus_C, double AuLuftSpezEnthEin_kJ_kg, double AuLuftAbsFeuEin_kg_kg, double AuLuftMassenstr_kg_s,
            out double AuLuftKühlleistung_kW, out double WasserBedarfKühlen_kg_h) {
            // kJ/kg times kg/s gives kW; for example, 10 kJ/kg at 1.2 kg/s is 12 kW and needs 24.3
            // kg/h of water, and an outlet warmer than the inlet gives negative values.
            double AuLuftSpezEnergieAus_kJ_kg = Fu_h_tx(AuLuftTempAus_C, AuLuftAbsFeuEin_kg_kg);
            double AuDeltaEnergieRel_kJ_kg = AuLuftSpezEnthEin_kJ_kg - AuLuftSpezEnergieAus_kJ_kg;
            AuLuftKühlleistung_kW = AuDeltaEnergieRel_kJ_kg * AuLuftMassenstr_kg_s;
            WasserBedarfKühlen_kg_h = AuLuftKühlleistung_kW * C_WasserBedarf_kgH2O_kW * C_WasserBedarfFaktor_kg_h;
        }

        private static void BerecheDichteUndMassenstrom(
            double AbsDruck_Pa, double AbLuftVolEin_m3_s, double AuLuftVolEin_m3_s, double AbLuftAbsFeuEin_kg_kg, double AuLuftAbsFeuEin_kg_kg , out double AbLuftDichte20C_kg_m3, out double AuLuftDichte20C_kg_m3, out double AbLuftMassenstr_kg_s, out double AuLuftMassenstr_kg_s) {
            // Uses the vapour gas constant 461.4 and a fixed 293.15 K (20 °C), not the actual air
            // temperatures. For example, x = 0.008 and 101300 Pa give about 1.198 kg/m³.
            AuLuftDichte20C_kg_m3 = (1 + AuLuftAbsFeuEin_kg_kg) / (AuLuftAbsFeuEin_kg_kg + 0.6222) * (AbsDruck_Pa / (461.4 * 293.15));
            AbLuftDichte20C_kg_m3 = (1 + AbLuftAbsFeuEin_kg_kg) / (AbLuftAbsFeuEin_kg_kg + 0.6222) * (AbsDruck_Pa / (461.4 * 293.15));
            AuLuftMassenstr_kg_s = AuLuftVolEin_m3_s * AuLuftDichte20C_kg_m3;
            AbLuftMassenstr_kg_s = AbLuftVolEin_m3_s * AbLuftDichte20C_kg_m3;
        }

        /// <summary>
        /// Expects the spacing number itself, not the enum value: 15 → "Abstand1515", while 1 →
        /// "Abstand0101" and 8 → "Abstand0808" are not members and Enum.Parse throws
        /// ArgumentException.
        /// </summary>
        private static PlattenabstandTyp HolePlattenabstandTyp(int typ) {
            string s = typ.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0');
            s = "Abstand" + s + s;
            return (PlattenabstandTyp)System.Enum.Parse(typeof(PlattenabstandTyp), s);
        }
    }
}
