/*
 * Sizes and rates cross-flow plate heat exchangers whose inputs and results all live on one
 * mutable HE object. Berechnen validates the inputs and converts the flows to masses and
 * densities. It then either calculates one fixed type through BerechneTauscher, or searches:
 * spacing pairs with Evaluieren(true), then the edge codes widened by k_werte with
 * Evaluieren(false). Each candidate runs the same chain: dimensions, flange and division
 * deductions, bypass width, gap speeds, pressure loss, effectiveness, outlet states, condensate
 * and power. Each step reads fields the previous one wrote on the same HE, so the order of calls
 * matters. Accepted types get price and weight from database cost and weight rows and EN13053 and
 * ErP figures from a clone rerun at fixed conditions, then land in Lösungen.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Text;
using Rekuperator.LaL_UI;
using Rekuperator.PhysikalischeGrößen;
using Rekuperator.PWTDatenbankAccess;
using Rekuperator.PWTDatenbankAccess.PWTAllgemeineParameterTableAdapters;
using Rekuperator.WaermeRueckgewinnung;
using Rekuperator.Spezial;
using Rekuperator.PWTDatenbankAccess.SoftcoolBetriebskostenTableAdapters;
using WinPoly;
using WinPoly.Helpers;
using WinPoly.PlattentauscherKlassen;

#endregion

namespace CalvoNor.Net
{
    /// <summary>
    /// All members are static and the class holds no state apart from constants, so every result is
    /// written into the HE passed in. That is why trial runs such as the EN13053 and counterflow
    /// calculations work on clones. Type strings carry the exhaust and outside-air spacing codes at
    /// positions 0–3, a dot at 4, the two-digit edge code at positions 5–6 and, in BerechneTauscher
    /// results, a four-digit active width after that.
    /// </summary>
    internal static class PlattentauscherBerechnungen
    {
        /// <summary>
        /// Coefficients of the humidity correction in Rueckw1UndRueckw2Berechnen.
        /// RWZ2_DeltaRelHeaIn is subtracted from the inlet relative humidity before it enters the
        /// polynomial, and RWZ2_fk is the polynomial's constant term.
        /// </summary>
        private const double RWZ2_DeltaRelHeaIn = 57.0;
        private const double RWZ2_aa = 0.00480395;
        private const double RWZ2_bb = 0.2839955;
        private const double RWZ2_cc = 0.2496702;
        private const double RWZ2_dd = 0.00167073;
        private const double RWZ2_ee = 0.2037419;
        private const double RWZ2_fk = 1.116628;
        /// <summary>
        /// Used in two ways: as the W flange width of every plastic block, and as the per-profile
        /// deduction for flanged plastic housings with bypass.
        /// </summary>
        private const double m_KunststoffBypassBodenhöhe = 20;
        /// <summary>
        /// Upper cap for rueckw1 and rueckw2 (also scaled by the mass ratio h) and for the sensible
        /// and latent effectiveness values.
        /// </summary>
        private const double m_MaxRückWärmezahl = 0.963;

        /// <summary>
        /// Read-only pass-through of a Spezialkunden flag; it keeps no value of its own.
        /// </summary>
        public static bool ANmit10Spezial
        {
            get { return Spezialkunden.IstTalnoLia; }
        }

        #region Funktionen für Berechnung

        /// <summary>
        /// Tries each type string in möglicheTypen against the requirements stored on tauscher.
        /// With vorkalkulation the type is a bare spacing pair such as "0909". The edge codes from
        /// HoleKanten are then tried in list order, and the first one passing every check is
        /// appended to lösungen as "0909.20". Without it the type already carries its edge code,
        /// only that code is tried, and a passing type is priced, rated and added to
        /// tauscher.Lösungen. Each candidate's results overwrite the previous candidate's fields on
        /// tauscher.
        /// </summary>
        public static void Evaluieren(bool vorkalkulation, HE tauscher, List<string> möglicheTypen, List<string> lösungen)
        {
            // Declared outside both loops, so after the inner loop it still names the last edge
            // code tried; the search-mode result string is built from it.
            int zzKL = 0;
            // breitekleergross marks a type rejected for size or for a missing edge code. bhb
            // marks any failed check, and v200m_s marks a failed check in search mode, where the
            // next edge is tried instead. Any of them still set after the inner loop keeps the
            // type out.
            bool breitekleergross;
            bool v200m_s, bhb;
            foreach (string t in möglicheTypen)
            {
                // The spacings must be set before DimensionenBestimmen,
                // BerechneSpaltgeschwindigkeit and BerechneDruckverlust run, since these divide by
                // PlattenabstandS1 + PlattenabstandS2.
                HolePlattenabständeInMillimeter(t, tauscher, out tauscher.PlattenabstandS1, out tauscher.PlattenabstandS2);
                breitekleergross = false;
                v200m_s = false;
                bhb = false;
                // Reset for each type so that a flag or edge length left over from the previous
                // candidate cannot affect this one.
                tauscher.ab_flag = false;
                tauscher.kantl = 0;
                // Positions 0–1 and 2–3 are the exhaust-side and outside-air-side spacing codes,
                // e.g. "0910" gives 9 and 10; HoleKanten uses both to list the allowed edge codes.
                double nt1 = double.Parse(t.Substring(0, 2));
                double nt2 = double.Parse(t.Substring(2, 2));
                List<int> klListeMögliche = PlattentauscherUtilities.HoleKanten(tauscher, (int)nt1, (int)nt2);
                for (int i = 0; i < klListeMögliche.Count; i++)
                {
                    // Reset for each edge, so only a failure on the current edge decides whether
                    // the loop moves on or the type is rejected.
                    bhb = false;
                    v200m_s = false;
                    if (vorkalkulation)
                    {
                        zzKL = klListeMögliche[i];
                    }
                    else
                    {
                        // Outside search mode the edge code comes from the type itself, e.g.
                        // "0909.17" gives 17. If HoleKanten does not offer that code for the
                        // spacing pair, the whole type is dropped.
                        zzKL = int.Parse(t.Substring(5, 2));
                        if (!klListeMögliche.Contains(zzKL))
                        {
                            breitekleergross = true;
                            break;
                        }
                    }

                    // Builds the working type, e.g. "0909" with edge 7 gives "0909.07".
                    // SetzeEvbetoTypFelder then stores its three codes on the HE, where later
                    // steps read them.
                    tauscher.cTyp = t.Substring(0, 4) + "." + zzKL.ToString().PadLeft(2, '0');
                    tauscher.SetzeEvbetoTypFelder(tauscher.cTyp.Substring(0, 2), tauscher.cTyp.Substring(2, 2), tauscher.cTyp.Substring(5, 2));
                    PWTTypKonstanten konstantenFL;
                    PWTTypKonstanten konstantenAL;
                    // The constants depend on spacing and edge code, so they are fetched again for
                    // every edge tried.
                    HoleKonstanten(tauscher.cTyp, tauscher, out konstantenFL, out konstantenAL);

                    // Fills A1, A2, Diagonale and Baulänge for this edge; the size checks below
                    // read them.
                    int j = DimensionenBestimmen(tauscher.cTyp, tauscher);
                    // Stored on the HE so the built-in diagonal check can include the damper
                    // allowance for this edge.
                    tauscher.DiagonalenZuschlagFürSuche = HoleBaulängenZuschlagFürKlappe(tauscher, zzKL);
                    // Built-in housings are limited by diagonal plus damper allowance, or by the
                    // larger Softcool height value for IstSoftcoolProdukt. Flanged housings are
                    // limited by each side length from NTypen.HoleA1/HoleA2 against maxDiagonal.
                    if (tauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Einbautyp)
                    {
                        double neededDiagonal;
                        if (tauscher.IstSoftcoolProdukt)
                        {
                            neededDiagonal = Math.Max(PlattentauscherUtilities.HoleSoftcoolMassHAsDouble(tauscher), tauscher.Diagonale + tauscher.DiagonalenZuschlagFürSuche);
                        }
                        else
                        {
                            neededDiagonal = tauscher.Diagonale + tauscher.DiagonalenZuschlagFürSuche;
                        }

                        // A type too large for the maximum diagonal ends the edge loop with
                        // breitekleergross, so no further edge of this spacing pair is tried.
                        if (tauscher.maximaleDiagonaleDefiniert && tauscher.maxDiagonal < neededDiagonal)
                        {
                            breitekleergross = true;
                            break;
                        }
                    }
                    else
                    {
                        // A maxDiagonal of 0 means no limit here. This matches Berechnen, which
                        // sets maximaleDiagonaleDefiniert only for positive values.
                        if (tauscher.maximaleDiagonaleDefiniert && tauscher.maxDiagonal != 0)
                        {

                            double a1 = NTypen.HoleA1(tauscher, zzKL);
                            double a2 = NTypen.HoleA2(tauscher, zzKL);
                            if (tauscher.maxDiagonal < a1 | tauscher.maxDiagonal < a2)
                            {
                                breitekleergross = true;
                                break;
                            }
                        }
                    }

                    // kantl must be set before the width, speed and pressure steps, all of which
                    // divide by kantl/1000.
                    tauscher.kantl = HoleKantenlängeFürBerechnung(tauscher, zzKL);
                    // FlanschBreite stays on the HE; BerechneSoftcoolBreiteVonAktiverBreite reads
                    // it later.
                    tauscher.FlanschBreite = BerechneHauptFlanschbreite(tauscher);
                    try
                    {
                        // Called with throwException false, yet a width needing more than two
                        // divisions still raises BreiteUngültig here, and BerechneBypass can raise
                        // BypassNichtMöglich. Both land in the catch below and count as a failed
                        // check.
                        BerechneAktiveBreiteMitBypassUndTeilung(tauscher, konstantenFL, konstantenAL, zzKL, false);
                    }
                    catch (WinpolyException)
                    {
                        // In search mode a failure skips to the next edge code; with a fixed edge
                        // it ends the type.
                        bhb = true;
                        if (vorkalkulation)
                        {
                            v200m_s = true;
                            continue;
                        }
                        break;
                    }
                    // Both gap speeds must lie within 0.5..20. The non-throwing variant is used so
                    // the loop decides itself whether to go on.
                    if (!BerechneSpaltgeschwindigkeit(tauscher, false))
                    {
                        bhb = true;
                        if (vorkalkulation)
                        {
                            v200m_s = true;
                            continue;
                        }
                        break;
                    }

                    // How strict this check is depends on lDruckTest and nTeilDruck, which
                    // Berechnen sets and raises between search passes.
                    if (!BerechneDruckverlust(tauscher, konstantenFL, konstantenAL, false))
                    {
                        bhb = true;
                        if (vorkalkulation)
                        {
                            v200m_s = true;
                            continue;
                        }
                        break;
                    }

                    try
                    {
                        // Sets rueckw1 (dry) and rueckw2 (humid). A value of 0 or below means the
                        // correlation gave no usable result, so the edge is rejected like any
                        // other failed check.
                        BerechneTheoretischeWirkungsgrade(tauscher, konstantenFL, konstantenAL);
                        if (tauscher.rueckw2 <= 0 || tauscher.rueckw1 <= 0)
                        {
                            bhb = true;
                            if (vorkalkulation)
                            {
                                v200m_s = true;
                                continue;
                            }
                            break;
                        }

                        // First the outlet states, then the condensate from them. A counterflow
                        // pair then replaces the effectiveness, pressure loss and outlet values
                        // with the two-exchanger result.
                        BerechneAustrittsWerte(tauscher);
                        BerechneKondensation(tauscher);
                        if (tauscher.ZweiTauscherImGegensinn)
                        {
                            GegenströmerBerechnen(tauscher, konstantenAL);
                        }
                    }
                    catch (WinpolyException)
                    {
                        bhb = true;
                        if (vorkalkulation)
                        {
                            v200m_s = true;
                            continue;
                        }
                        break;
                    }

                    // minEff and maxEff are percentages while the rueckw values are fractions,
                    // hence the /100; minEff 60 and maxEff 80 accept 0.60..0.80.
                    // WirkungsgradTrocken decides whether the dry or the humid value is judged.
                    double desiredEffectivness;
                    if (tauscher.WirkungsgradTrocken)
                    {
                        desiredEffectivness = tauscher.rueckw1;
                    }
                    else
                    {
                        desiredEffectivness = tauscher.rueckw2;
                    }

                    if (desiredEffectivness > tauscher.maxEff / 100 | desiredEffectivness < tauscher.minEff / 100)
                    {
                        bhb = true;
                        if (vorkalkulation)
                        {
                            v200m_s = true;
                            continue;
                        }
                        break;
                    }

                    // Reached only when every check passed. v200m_s is false here because it is
                    // reset at the top of each pass, so the loop stops at the first passing edge.
                    if (v200m_s) continue;
                    break;
                }

                // A type counts as found when no flag was raised on the last edge examined.
                if (!breitekleergross && !(bhb | v200m_s))
                {
                    if (vorkalkulation)
                    {
                        // Search-mode result such as "0909.20"; k_werte later widens it to a range
                        // of edge codes.
                        lösungen.Add(t + "." + zzKL.ToString().PadLeft(2, '0'));
                    }
                    else
                    {
                        // Full results are computed only in the fixed-edge pass: power, price and
                        // weight, effectiveness (including the EN13053 clone run), then outlet
                        // density and volume.
                        BerechneLeistung(tauscher);
                        BerechnePreisUndGewicht(tauscher, tauscher.cTyp);
                        BerechneEffizienzUndEffektivitäten(tauscher);
                        BerechneAustrittsDichteUndVolumen(tauscher);

                        tauscher.Lösungen.Add(tauscher, tauscher.cTyp);
                    }
                }
            }
        }

        /// <summary>
        /// Fills outlet density and outlet volume flow for both streams. For StandardVolumen the
        /// outlet equals the inlet. For effective, nominal and mass-flow input the density is
        /// recomputed from outlet temperature, absolute humidity and HX.Level, and volume = mass ×
        /// 3600 / density, e.g. mass 1.2 at density 1.2 gives 3600. Any other method leaves the
        /// fields untouched.
        /// </summary>
        private static void BerechneAustrittsDichteUndVolumen(HE tauscher)
        {
            switch (tauscher.Methode)
            {
                case AllgemeineTypen.VolumenstromTyp.StandardVolumen:
                    tauscher.rhoEAOut = tauscher.rhoEAIn;
                    tauscher.rhoSAOut = tauscher.rhoSAIn;
                    tauscher.VolumenFortluftAustritt = tauscher.VolumenFortluftEintritt;
                    tauscher.VolumenAussenluftAustritt = tauscher.VolumenAussenluftEintritt;

                    return;
                case AllgemeineTypen.VolumenstromTyp.EffektivesVolumen:
                case AllgemeineTypen.VolumenstromTyp.NennVolumen:
                case AllgemeineTypen.VolumenstromTyp.Massenstrom:
                    break;
                default:
                    return;
            }

            tauscher.rhoEAOut = HXFormeln.BerechneDichteMitAbsoluterFeuchte(tauscher.t12, tauscher.HX.Level, tauscher.Feuchte12);
            tauscher.rhoSAOut = HXFormeln.BerechneDichteMitAbsoluterFeuchte(tauscher.t22, tauscher.HX.Level, tauscher.Feuchte22);
            tauscher.VolumenFortluftAustritt = tauscher.MasseFortluft*3600/tauscher.rhoEAOut;
            tauscher.VolumenAussenluftAustritt = tauscher.MasseAussenluft*3600/tauscher.rhoSAOut;
        }

        /// <summary>
        /// Calculates the one type given in Evbetotyp without searching. It runs dimensions, damper
        /// allowance, edge length, flange, active width, gap speed and pressure loss, each throwing
        /// on failure. Then it runs either the Softcool cooling model or the thermal chain, and
        /// replaces Lösungen with one entry whose type string carries the active width. With
        /// vorgabeAktiveBreiteFürDatenExport the width is used as given, without bypass or
        /// division. The gap-speed check then does not throw, and the effectiveness and
        /// price/weight steps are skipped.
        /// </summary>
        internal static void BerechneTauscher(HE tauscher, double? vorgabeAktiveBreiteFürDatenExport = null)
        {
            // A null HE is ignored rather than rejected.
            if (tauscher == null)
            {
                return;
            }

            string evbetotyp = tauscher.Evbetotyp;

            PWTTypKonstanten konstantenFL;
            PWTTypKonstanten konstantenAL;
            HoleKonstanten(evbetotyp, tauscher, out konstantenFL, out konstantenAL);
            HolePlattenabständeInMillimeter(evbetotyp, tauscher, out tauscher.PlattenabstandS1, out tauscher.PlattenabstandS2);
            // The edge code returned here also drives the damper allowance and edge length below.
            int nKl = DimensionenBestimmen(evbetotyp, tauscher);

            tauscher.DiagonalenZuschlagFürSuche = HoleBaulängenZuschlagFürKlappe(tauscher, nKl);

            tauscher.kantl = HoleKantenlängeFürBerechnung(tauscher, nKl);

            tauscher.FlanschBreite = BerechneHauptFlanschbreite(tauscher);

            if (!vorgabeAktiveBreiteFürDatenExport.HasValue)
            {
                BerechneAktiveBreiteMitBypassUndTeilung(tauscher, konstantenFL, konstantenAL, nKl, true);
            }
            else
            {
                // Preset width: bypass width and division count are set to 0, so the stored result
                // describes an undivided block without bypass.
                tauscher.Bypassbreite = 0;
                tauscher.AktiveBreite = vorgabeAktiveBreiteFürDatenExport.Value;
                tauscher.mx = 0;
            }

            // Throws on an out-of-range gap speed only when the width was computed, not when it
            // was preset.
            BerechneSpaltgeschwindigkeit(tauscher, !vorgabeAktiveBreiteFürDatenExport.HasValue);
            BerechneDruckverlust(tauscher, konstantenFL, konstantenAL, true);
            // Softcool cooling replaces the effectiveness, outlet, condensate and power steps with
            // the results of SoftcoolBerechnungen, which can also throw on an unsuitable width.
            if (tauscher.IstSoftcoolKühlBetrieb)
            {
                BerechneSoftcoolspezifischeWerte(tauscher);
            }
            else
            {
                BerechneTheoretischeWirkungsgrade(tauscher, konstantenFL, konstantenAL);
                BerechneAustrittsWerte(tauscher);
                BerechneKondensation(tauscher);
                if (tauscher.ZweiTauscherImGegensinn)
                {
                    GegenströmerBerechnen(tauscher, konstantenAL);
                }

                BerechneLeistung(tauscher);
                if (!vorgabeAktiveBreiteFürDatenExport.HasValue)
                {
                    BerechneEffizienzUndEffektivitäten(tauscher);
                }
            }

            BerechneAustrittsDichteUndVolumen(tauscher);

            // The maximum differential pressure depends only on the block material.
            tauscher.MaxDifferenzDruck = PlattentauscherUtilities.HoleMaximalenDifferenzDruckWert(tauscher.Blockmaterial);

            BerechneDichtigkeitsdaten(tauscher);

            tauscher.Einfriergrenze = BerechneEinfriergrenze(tauscher);

            // nGesBreite: for a bypass without sheet the bypass width is taken off the total, and
            // for a middle bypass the rest is halved, e.g. Width 1200 and bypass 200 give 500.
            if (tauscher.MitBypass && tauscher.BypassOhneBlech)
            {
                if (!tauscher.BypassMitte)
                {
                    tauscher.nGesBreite = tauscher.Width - tauscher.Bypassbreite;
                }
                else
                {
                    tauscher.nGesBreite = (tauscher.Width - tauscher.Bypassbreite)/2;
                }
            }
            else
            {
                tauscher.nGesBreite = tauscher.Width;
            }

            // Result type: the first seven characters plus the floored active width padded to four
            // digits, e.g. "0909.20" and 1850.7 give "0909.201850".
            string newTyp = evbetotyp.Substring(0, 7);
            newTyp += ((int) Math.Floor(tauscher.AktiveBreite)).ToString(CultureInfo.InvariantCulture).PadLeft(4, '0');
            if (!vorgabeAktiveBreiteFürDatenExport.HasValue)
            {
                BerechnePreisUndGewicht(tauscher, newTyp);
            }

            // Cleared first so the HE carries exactly one result.
            tauscher.Lösungen.Clear();
            tauscher.Lösungen.Add(tauscher, newTyp);
        }

        /// <summary>
        /// Sets the pressure-loss increase from the housing key (PP for plastic blocks, VB for
        /// IstVapoblocBlock, otherwise ANCA), spacing type, edge type, differential pressure and
        /// outside-air loss. The absolute value is that percentage of DruckverlustAussenluft, e.g.
        /// 150 at 4 % gives 6. Both tightness fields get fixed values.
        /// </summary>
        private static void BerechneDichtigkeitsdaten(HE tauscher)
        {
            string gehäuseSpezifikation;
            if (PlattentauscherTypen.IstKunststoffBlock(tauscher.Blockmaterial))
            {
                gehäuseSpezifikation = "PP"; // Polypropylen
            }
            else if (PlattentauscherTypen.IstVapoblocBlock(tauscher.Blockmaterial))
            {
                gehäuseSpezifikation = "VB"; // Vapobloc
            }
            else
            {
                gehäuseSpezifikation = "ANCA"; // Rostfrei
            }

            tauscher.DruckverlustErhöhungProzent = Druckverlusterhöhungen.BerechneDruckverlusterhöhungInProzent(gehäuseSpezifikation, tauscher.AussenluftAbstandTyp, tauscher.KantenLängeTyp, tauscher.DifferenzDruck, tauscher.DruckverlustAussenluft);
            tauscher.DruckverlustErhöhungAbsolut = tauscher.DruckverlustAussenluft*tauscher.DruckverlustErhöhungProzent/100.0;

            tauscher.DichtigkeitOACF = 1.0;
            tauscher.DichtigkeitEATR = 0.0;
        }

        /// <summary>
        /// Computes EN13053 efficiency, its class and the ErP 2018 values by recalculating a clone
        /// at fixed conditions. These are inlet temperatures 25 and 5, both masses equal to the
        /// outside-air mass, zero humidity and level 0. The clone is marked with -1000, so when its
        /// nested Berechnen reaches this method again it returns at once and the recursion stops.
        /// The efficiency is capped at 96.3. Any exception in the clone run leaves efficiency 0 and
        /// class -1.
        /// </summary>
        private static void BerechneEffizienzMitStandardGrössen(HE tauscher)
        {
            if (tauscher.LeistungsEffizienzEN13053 == -1000)
            {
                // In diesem Fall wird keine EN13053 Berechnung durchgeführt! 
                return;
            }

            //Clone zum Berechnen von Effizienz nach EN13053
            HE tauscherClone = UIUtilities.Clone(tauscher);
            tauscherClone.LeistungsEffizienzEN13053 = -1000;
            tauscherClone.t21 = 5;
            tauscherClone.t11 = 25;
            tauscherClone.Methode = AllgemeineTypen.VolumenstromTyp.Massenstrom;
            tauscherClone.MasseAussenluft = tauscher.MasseAussenluft;
            tauscherClone.MasseFortluft = tauscher.MasseAussenluft;
            tauscherClone.Feuchte11 = 0;
            tauscherClone.Feuchte21 = 0;
            tauscherClone.RLF11 = 0;
            tauscherClone.RLF21 = 0;
            tauscherClone.HX.Level = 0;

            if (!tauscher.Spezialtyp)
            {
                // Non-special HEs hand the clone the type just evaluated.
                tauscherClone.Evbetotyp = tauscher.cTyp;
            }
            try
            {
                Berechnen(tauscherClone, null);

                // Enthalpy change of the clone's outside air times its mass flow, passed to the
                // EN13053 routine as transferred power.
                double h = (tauscherClone.Enth21 - tauscherClone.Enth22)*tauscherClone.MasseAussenluft;
                UIUtilities.Berechne13053Effizienz(tauscherClone.rueckw1, tauscherClone.MasseAussenluft,
                    tauscherClone.DruckverlustAbluft, tauscherClone.DruckverlustAussenluft, h, out tauscher.HKlasseEN13053,
                    out tauscher.LeistungsEffizienzEN13053);

                if (tauscher.LeistungsEffizienzEN13053 > 96.3)
                {
                    tauscher.LeistungsEffizienzEN13053 = 96.3;
                }
                // The ErP routine gets the sum of both pressure losses and the outside-air mass
                // divided by 1.2 as flow.
                UIUtilities.BerechneErpWerte(tauscherClone.rueckw1, tauscherClone.DruckverlustAbluft + tauscherClone.DruckverlustAussenluft, tauscherClone.MasseAussenluft/1.2, out tauscher.IstErp2018Erfüllt, out tauscher.ThermischeEffizienzErp2018);
            }
            catch (Exception)
            {
                tauscher.LeistungsEffizienzEN13053 = 0;
                tauscher.HKlasseEN13053 = -1;
            }
        }

        /// <summary>
        /// Runs the Softcool cooling model for the current active width and copies its results into
        /// the HE. Flows are first put on a standard-volume basis. StandardVolumen input is used as
        /// is; otherwise operating volume × inlet density / standard density. The outside-air
        /// humidity passes through unchanged and only its temperature changes. Afterwards the
        /// allowed Width range comes from the model's minimum and maximum active width.
        /// </summary>
        private static void BerechneSoftcoolspezifischeWerte(HE tauscher)
        {
            double abluftVolumenstrom;
            double aussenluftVolumenstrom;
            if (tauscher.Methode == AllgemeineTypen.VolumenstromTyp.StandardVolumen) // Wird schon beim impotieren von LA&L umgerechnet
            {
                abluftVolumenstrom = tauscher.VolumenFortluftEintritt;
                aussenluftVolumenstrom = tauscher.VolumenAussenluftEintritt;
            }
            else
            {
                var standardDichte = HXFormeln.BerechneStandardVolumenDichte(tauscher.HX.Level);
                abluftVolumenstrom = tauscher.BetriebsvolumenFortluftEintritt*tauscher.rhoEAIn/standardDichte;
                aussenluftVolumenstrom = tauscher.BetriebsvolumenAussenluftEintritt*tauscher.rhoSAIn/standardDichte;
            }
            var softcoolKühlbetrieb = new SoftcoolKühlbetrieb(abluftVolumenstrom, tauscher.Feuchte11, tauscher.t11, aussenluftVolumenstrom, tauscher.Feuchte21, tauscher.t21, tauscher.AktiveBreite, tauscher.HX.P0, tauscher.AbluftAbstandTyp, tauscher.KantenLängeTyp);
            SoftcoolBerechnungen.BerechneTauscher(softcoolKühlbetrieb);
            tauscher.AbluftVerweilzeit = softcoolKühlbetrieb.BerechnungsErgebnis.AbluftVerweilzeit;
            tauscher.AussenluftVerweilzeit = softcoolKühlbetrieb.BerechnungsErgebnis.AussenluftVerweilzeit;
            tauscher.AussenluftAbkühlung = softcoolKühlbetrieb.BerechnungsErgebnis.AussenluftAbkühlug;
            tauscher.Taupunkt = softcoolKühlbetrieb.BerechnungsErgebnis.AbluftTaupunkt;
            tauscher.Wasserbedarf = softcoolKühlbetrieb.BerechnungsErgebnis.Wasserbedarf;
            tauscher.t22 = softcoolKühlbetrieb.BerechnungsErgebnis.AussenLuftAusstrittTemperatur;
            tauscher.t22Trocken = tauscher.t22;
            tauscher.Feuchte22 = tauscher.Feuchte21;
            tauscher.Enth22 = tauscher.HX.EnthalpieAusTempUndFeuchte(tauscher.t22, tauscher.Feuchte22);
            var wex = WinpolyExceptionType.noError;
            // An absolute humidity above saturation is reported as RLF 100; any other conversion
            // error is rethrown as a WinpolyException.
            tauscher.RLF22 = tauscher.HX.RLFAusTempUndFeuchte(tauscher.t22, tauscher.Feuchte22, false, out wex);
            if (wex == WinpolyExceptionType.AbsFeuchteZuGross)
            {
                tauscher.RLF22 = 100;
            }
            else if (wex != WinpolyExceptionType.noError)
            {
                throw new WinpolyException(wex);
            }

            // KühlLeistung is negated so cooling shows as negative power; total and dry power are
            // equal in this mode.
            tauscher.Leistung = -1*softcoolKühlbetrieb.BerechnungsErgebnis.KühlLeistung;
            tauscher.LeistungTrocken = tauscher.Leistung;
            BerechneMinMaxBreiteFürSoftcool(tauscher, softcoolKühlbetrieb.BerechnungsErgebnis.MinAktiveBreite, softcoolKühlbetrieb.BerechnungsErgebnis.MaxAktiveBreite);
            // A Width below the model's minimum throws with the message key to lower the volume,
            // one above the maximum with the key to raise it.
            if (tauscher.Width < tauscher.MinSoftcoolBreite)
            {
                throw new WinpolyException(WinpolyExceptionType.BreiteUngültig, "Plattentauscher.Meldungen.VolumenVerringern");
            }
            if (tauscher.Width > tauscher.MaxSoftcoolBreite)
            {
                throw new WinpolyException(WinpolyExceptionType.BreiteUngültig, "Plattentauscher.Meldungen.VolumenErhöhen");
            }
        }

        /// <summary>
        /// Power. For IstVapoblocBlock it is the absolute enthalpy gain of the outside air times
        /// its mass. Otherwise it is sensible: heating uses outside-air mass × 1.004832 × (t22 −
        /// t21), e.g. 1.2 × 1.004832 × 15 ≈ 18.09; cooling uses the exhaust mass and temperature
        /// change, negated. The dry share scales by rueckw1/rueckw2, so 0.70 and 0.75 turn 18.09
        /// into about 16.88. Evaluieren rejects rueckw2 ≤ 0 before this runs.
        /// </summary>
        private static void BerechneLeistung(HE tauscher)
        {
            if (PlattentauscherTypen.IstVapoblocBlock(tauscher.Blockmaterial))
            {
                // Hier wird die Wärmemenge in die Aussenluft eingegeben
                tauscher.Leistung = Math.Abs(tauscher.MasseAussenluft * (tauscher.Enth22 - tauscher.Enth21));
                tauscher.LeistungTrocken = tauscher.Leistung;
                return;
            }

            if (!IstKühlgerät(tauscher)) //heizen
            {
                tauscher.Leistung = tauscher.MasseAussenluft * 1.004832 * (tauscher.t22 - tauscher.t21);
            }
            else //kühlen
            {
                tauscher.Leistung = -1*tauscher.MasseFortluft*1.004832*(tauscher.t12 - tauscher.t11);
            }

            tauscher.LeistungTrocken = tauscher.Leistung*tauscher.rueckw1/tauscher.rueckw2;
        }

        /// <summary>
        /// Condensate. When heating it is the exhaust humidity drop (inlet from
        /// HoleGerechneteFeuchte11 minus Feuchte12) × exhaust mass × 3.6, e.g. a drop of 0.5 at
        /// mass 1.0 gives 1.8. Cooling does the same on the outside-air side.
        /// </summary>
        private static void BerechneKondensation(HE tauscher)
        {
            if (!IstKühlgerät(tauscher)) //heizen 
            {
                double feuchte11;
                feuchte11 = HoleGerechneteFeuchte11(tauscher);
                double delta = feuchte11 - tauscher.Feuchte12;
                tauscher.Kondensatmenge = delta*tauscher.MasseFortluft*3.6;
            }
            else //kühlen
            {
                double feuchte21 = HoleGerechneteFeuchte21(tauscher);
                double delta = feuchte21 - tauscher.Feuchte22;
                tauscher.Kondensatmenge = delta*tauscher.MasseAussenluft*3.6;
            }

            // Amounts below 0.3, including negative ones, are reported as 0.
            if (tauscher.Kondensatmenge < 0.3)
            {
                tauscher.Kondensatmenge = 0;
            }
        }

        /// <summary>
        /// The nKl ≥ 14 test uses whatever is passed. Evaluieren and BerechneTauscher pass the
        /// candidate edge code, while DimensionenBestimmen passes tauscher.KantenLängeTyp. A bypass
        /// without damper, or no bypass, returns 0.
        /// </summary>
        public static double HoleBaulängenZuschlagFürKlappe(HE tauscher, int nKl)
        {
            // A damper adds length: 30 for one Sydelix damper, 117 from edge 14 or for stainless,
            // otherwise 65. Each value is doubled with a recirculation damper.
            if (tauscher.MitBypass && !tauscher.BypassOhneKlappe)
            {
                // The multiplier is 2 with a recirculation damper, else 1; e.g. edge 14 with a
                // recirculation damper gives 2 × 117 = 234.
                double valueKlappeSydelix = tauscher.MitUmluftklappe ? 2.0 : 1.0;
                // The MitSydelixBypassKlappen test comes first, so those dampers get 30 per damper
                // even at edge 14 or in stainless.
                if (PlattentauscherUtilities.MitSydelixBypassKlappen(tauscher))
                {
                    return valueKlappeSydelix*30;
                }
                bool istEdelstahl = BypassTypen.IstEdelstahlKlappe(tauscher.BypassKlappenmaterial);
                if (nKl >= 14 | istEdelstahl)
                {
                    return valueKlappeSydelix*117; // 66+46+5
                }
                return valueKlappeSydelix*65;
            }

            return 0;
        }

        /// <summary>
        /// Berechnet die Breite des Tauschers und die aktive Breite anhand der erfassten Bypasslänge, oder als Teilung.
        /// </summary>
        /// <param name="tauscher"></param>
        /// <param name="nKl"></param>
        /// <param name="nKantlyTeil"></param>
        /// <param name="throwException"></param>
        /// <returns>Rückgabe gibt true, wenn alles berechnet wurde, bzw. false, wenn die Breite auch mit zwei Teilungen zu groß ist.</returns>
        private static bool BerechneTeilung(HE tauscher, int nKl, double nKantlyTeil, bool throwException)
        {
            // Resets the division count before counting again. newActBreite is only a trial copy;
            // AktiveBreite itself is reduced once, at the end, by one Teilungsabzug per division
            // plus any extra flange deduction.
            bool stop = false;
            tauscher.mx = 0;
            double newActBreite = tauscher.AktiveBreite;
            int maxAktiveBreiteOhneTeilung;
            // Width limit per block: 1800 for plastic, 1450 for IstVapoblocBlock, otherwise from
            // edge length and housing type.
            if (PlattentauscherTypen.IstKunststoffBlock(tauscher.Blockmaterial))
            {
                maxAktiveBreiteOhneTeilung = 1800; //SPezial Kunststoff
            }
            else if (PlattentauscherTypen.IstVapoblocBlock(tauscher.Blockmaterial))
            {
                maxAktiveBreiteOhneTeilung = 1450;
            }
            else
            {
                maxAktiveBreiteOhneTeilung = BerechneMaximaleAktiveBreiteOhneTeilungFürStandardTauscher(tauscher, nKantlyTeil); // This is the maximum Block for non divided formats
            }

            // Each pass that still exceeds the limit adds one division, at most two. Worked
            // example: limit 2050, width 4500, built-in with flange 25 (deduction 50).
            // 4500−2050−50 = 2400 gives mx 1; 2400−2050−50 = 300 gives mx 2; 300 fits and the loop
            // ends. AktiveBreite becomes 4500 − 2 × 50 = 4400. A third needed division throws
            // BreiteUngültig or returns false.
            do
            {
                // loop for dividing the width of exchanger
                bool istAktiveBreiteKleinerAlsMaximalzulässigeAktiveBreite = maxAktiveBreiteOhneTeilung < newActBreite;
                if (istAktiveBreiteKleinerAlsMaximalzulässigeAktiveBreite)
                {
                    if (tauscher.mx == 2)
                    {
                        if (throwException)
                        {
                            throw new WinpolyException(WinpolyExceptionType.BreiteUngültig);
                        }
                        return false;
                    }
                    // With a middle bypass the first split halves the width instead of subtracting
                    // the limit. The division counted for that split is taken back after the loop.
                    if (tauscher.MitBypass && tauscher.BypassMitte && tauscher.mx == 0) //wenn zweiter Boden einer Bypassbreite dann /2
                    {
                        newActBreite /= 2;
                    }
                    else
                    {
                        newActBreite -= maxAktiveBreiteOhneTeilung;
                    }

                    newActBreite -= BerechneTeilungsAbzug(tauscher);

                    tauscher.mx++;
                }
                else
                {
                    break;
                }
            } while (!stop);

            // Takes back the halving pass. Example: 4600 with a middle bypass and deduction 100
            // becomes 2200 (mx 1), then 50 (mx 2), and ends with mx 1.
            if (tauscher.MitBypass && tauscher.BypassMitte && tauscher.mx > 0)
            {
                tauscher.mx--;
            }

            // TeilungNotwendig is also set for a built-in middle bypass and for flanged types
            // wider than 3000, even when mx is 0.
            bool bypassMitte = tauscher.MitBypass && tauscher.BypassMitte && tauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Einbautyp;
            if (tauscher.mx > 0 | bypassMitte || IstNTypRahmenteilungWegenBreiteNotwendig(tauscher))
            {
                tauscher.TeilungNotwendig = true;
            }
            else
            {
                tauscher.TeilungNotwendig = false;
            }
            // A division requested by BreiteGeteilt, or forced by a flanged width over 3000,
            // counts as one division unless a middle bypass already splits the block.
            if (tauscher.BreiteGeteilt && tauscher.mx == 0 && (!tauscher.MitBypass || !tauscher.BypassMitte))
            {
                tauscher.mx = 1;
            }

            // Rahmenteilung wegen der Breite nicht möglich bei N-Typen größer 3000mm da dann nur WWW verbaut wird.
            if (IstNTypRahmenteilungWegenBreiteNotwendig(tauscher) && tauscher.mx == 0 && (!tauscher.MitBypass || !tauscher.BypassMitte))
            {
                tauscher.mx = 1;
            }

            // Berechnung des Zusatzflansches von ArrayBoxen
            double zusatzFlaschAbzug = 0;
            // Extra deductions for flanged housings with middle bypass. Non-plastic blocks lose
            // two N flanges when over 3000 wide or BreiteGeteilt; plastic blocks, when divided or
            // BreiteGeteilt, lose two N flanges minus the profile height 20.
            if (tauscher.MitBypass && tauscher.BypassMitte && (IstNTypRahmenteilungWegenBreiteNotwendig(tauscher) || tauscher.BreiteGeteilt) && tauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Anflanschtyp && !PlattentauscherTypen.IstKunststoffBlock(tauscher.Blockmaterial))
            {
                zusatzFlaschAbzug = 2*BerechneNTypFlanschBreite(tauscher.Blockmaterial, tauscher.KantenLängeTyp);
            }
            if (tauscher.MitBypass && tauscher.BypassMitte && (tauscher.TeilungNotwendig | tauscher.BreiteGeteilt) && tauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Anflanschtyp && PlattentauscherTypen.IstKunststoffBlock(tauscher.Blockmaterial))
            {
                zusatzFlaschAbzug += 2*BerechneNTypFlanschBreite(tauscher.Blockmaterial, tauscher.KantenLängeTyp) - m_KunststoffBypassBodenhöhe;
            }

            // One Teilungsabzug per counted division, taken off the real AktiveBreite together
            // with the extra flange deduction.
            double ewfHelper = 0;
            for (int mxcnt = 1; mxcnt <= tauscher.mx; mxcnt++)
            {
                ewfHelper = ewfHelper + BerechneTeilungsAbzug(tauscher);
            }
            tauscher.AktiveBreite -= ewfHelper + zusatzFlaschAbzug;
            return true;
        }

       /// <summary>
       /// Raises a bypass narrower than the HoleMinBypassBreite minimum to that minimum and keeps
       /// wider ones. The length type passed reflects whether the length was entered, which decides
       /// the special-user minimum of 70.
       /// </summary>
       private static void ValidiereBypassbreite(HE tauscher)
        {
            double minBypassBreite = HoleMinBypassBreite(!tauscher.BypassOhneKlappe, tauscher.BypassMitte, tauscher.Blockmaterial, tauscher.BypasslängeErfasst ? BypassTypen.BypasslängeTyp.Erfasst : BypassTypen.BypasslängeTyp.Berechnet);
            if (tauscher.Bypassbreite < minBypassBreite)
            {
                tauscher.Bypassbreite = minBypassBreite;
            }
        }

        /// <summary>
        /// Bei  N-Typen (Arraybox) wird die Rahmenteilung wegen der Breite nicht möglich bei N-Typen größer 3000mm da dann nur WWW verbaut wird. 
        /// Siehe auch Methode <see cref="BerechneTeilungsAbzug"/> wo dieser Wert genutzt wird.
        /// </summary>
        /// <param name="tauscher">Der zu analysierende Tauscher.</param>
        /// <returns>Gibt <code>true</code>, wenn es ein NTyp ist (also horizontale Teilung möglich) und die Breite gröerÖ 3000mm ist, sonst false.</returns>
        private static bool IstNTypRahmenteilungWegenBreiteNotwendig(HE tauscher)
        {
            // Only housing type and total Width decide; a built-in housing never qualifies, a
            // flanged one does from Width 3001.
            if (tauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Anflanschtyp && tauscher.Width > 3000)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Width lost per division. The flange width is the N flange for flanged plastic, or where
        /// N floors replace W floors; otherwise it is the W flange, plus an N flange for any
        /// flanged housing. It is counted four times with a middle bypass and twice otherwise, e.g.
        /// an aluminium built-in block at edge 14 (W 35) without bypass loses 70.
        /// </summary>
        private static double BerechneTeilungsAbzug(HE p)
        {
            double flanschHelper;
            if (PlattentauscherTypen.IstKunststoffBlock(p.Blockmaterial) && p.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Anflanschtyp)
            {
                flanschHelper = BerechneNTypFlanschBreite(p.Blockmaterial, p.KantenLängeTyp); // Spezial Kunststoff Geht nicht.
            }
            else if (WerdenNBödenVonWTypVerwendet(p)) // Aneineiderung von W und N Flanschen für horizontale Teilung
            {
                flanschHelper = BerechneNTypFlanschBreite(p.Blockmaterial, p.KantenLängeTyp);
            }
            else
            {
                flanschHelper = BerechneWTypFlanschBreite(p.Blockmaterial, p.KantenLängeTyp, p.IstSoftcoolProdukt); // Geht ohne Teilung daher immer der gleiche wert.
                if (p.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Anflanschtyp)
                {
                    flanschHelper += BerechneNTypFlanschBreite(p.Blockmaterial, p.KantenLängeTyp);
                }
            }
            double ewfHelper = 0;
            if (p.MitBypass && p.BypassMitte)
            {
                ewfHelper = ewfHelper + 4*flanschHelper;
            }
            else
            {
                ewfHelper = ewfHelper + 2*flanschHelper;
            }
            return ewfHelper;
        }

        /// <summary>
        /// Flange deduction before any division. W flanges: plastic built-in counts 2 to 5
        /// depending on bypass, position and sheet, flanged plastic 0, other blocks 4 with a middle
        /// bypass, else 2. N flanges: 2 for any flanged housing, plus 20 per bypass profile for
        /// flanged plastic. E.g. a stainless built-in block at edge 10 with middle bypass loses 4 ×
        /// 25 = 100.
        /// </summary>
        private static double BerechneFlanschAbzügeOhneTeilung(HE tauscher)
        {
            int numWFlansche = 0;
            // Berechnung Flanschabzug ohne Teilung
            if (PlattentauscherTypen.IstKunststoffBlock(tauscher.Blockmaterial))
            {
                // Kunststoff mit/ohne Bypass
                if (tauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Einbautyp)
                {
                    if (tauscher.MitBypass == true)
                    {
                        if (tauscher.BypassMitte)
                        {
                            if (tauscher.BypassOhneBlech)
                            {
                                numWFlansche = 4;
                            }
                            else
                            {
                                numWFlansche = 5;
                            }
                        }
                        else
                        {
                            if (tauscher.BypassOhneBlech)
                            {
                                numWFlansche = 2;
                            }
                            else
                            {
                                numWFlansche = 3;
                            }
                        }
                    }
                    else
                    {
                        numWFlansche = 2;
                    }
                }
            }
            else if (tauscher.MitBypass == true) //ohne Kunsttoff = Alu oder Stahl etc.. nur Einbau ist möglich daher Anflanschtyp ausklammenr
            {
                if (tauscher.BypassMitte)
                {
                    numWFlansche = 4;
                }
                else
                {
                    numWFlansche = 2;
                }
            }
            else // keine Klappe sonst standardsettings für Flansche
            {
                numWFlansche = 2;
            }

            int numNFlansche = 0;
            double zusatzFlaschAbzug = 0;
            if (tauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Anflanschtyp)
            {
                if (PlattentauscherTypen.IstKunststoffBlock(tauscher.Blockmaterial))
                {
                    // Kunststoffanflanschtyp
                    int numProfile = 0;
                    if (tauscher.MitBypass)
                    {
                        if (tauscher.BypassMitte)
                        {
                            numNFlansche = 2;
                            numProfile = 2;
                        }
                        else
                        {
                            numNFlansche = 2;
                            numProfile = 1;
                        }
                    }
                    else
                    {
                        numNFlansche = 2;
                    }
                    zusatzFlaschAbzug = numProfile*m_KunststoffBypassBodenhöhe;
                }
                else
                {
                    // Alle anderen anflanschtypen
                    numNFlansche = 2;
                }
            }

            // Only true for flanged, non-plastic housings without bypass, where numWFlansche is 2,
            // so the W flanges drop to 0 and only the two N flanges remain.
            if (WerdenNBödenVonWTypVerwendet(tauscher)) // Aneineiderung von W und N Flanschen wenn es ein CA oder AN boxe ist sowie bei einer Small - Horinzontal teilung
            // Dies sollte so nicht benutzt werden, da es Abweichungen zu der von Offenbach getesteten Variante gibt aber wird im Speziellen so verlangt.
            {
                numWFlansche = numWFlansche - 2;
            }

            double flanschHelper = 0;
            if ((numWFlansche > 0))
            {
                flanschHelper = flanschHelper + numWFlansche*BerechneWTypFlanschBreite(tauscher.Blockmaterial, tauscher.KantenLängeTyp, tauscher.IstSoftcoolProdukt);
            }
            if (numNFlansche > 0)
            {
                flanschHelper = flanschHelper + numNFlansche*BerechneNTypFlanschBreite(tauscher.Blockmaterial, tauscher.KantenLängeTyp);
            }
            flanschHelper += zusatzFlaschAbzug; //Abzug falls Kunststoff und Anflansch (Boden CA) und Bypasshöhe kann von der Nutzbaren Breite abgezogen werden 
            return flanschHelper;
        }

        /// <summary>
        /// True only for flanged, non-plastic housings without bypass of either series AN with both
        /// spacing types 5, or series CA with edge type below 14, or edge type 14 in plain
        /// aluminium. The flange deductions then use N flanges in place of W flanges.
        /// </summary>
        private static bool WerdenNBödenVonWTypVerwendet(HE tauscher)
        {
            if (tauscher.Gehäusetyp != PlattentauscherTypen.Gehäusetyp.Anflanschtyp)
            {
                return false;
            }

            if (tauscher.MitBypass)
            {
                return false;
            }

            //keine Bypässe

            if (PlattentauscherTypen.IstKunststoffBlock(tauscher.Blockmaterial))
            {
                return false;
            }

            //kein Kunststoffblock

            bool bothAbstandTypes5 = tauscher.AussenluftAbstandTyp == 5 && tauscher.AbluftAbstandTyp == 5;

            // Anflanschtyp ohne Kunststoffblock und ohne Bypässe
            if (tauscher.Baureihe == PlattentauscherTypen.Baureihe.AN & bothAbstandTypes5) // nur Hortzintale Tauschersysteme mit N Flansch und WWW Kombination verwenden
            {
                return true;
            }
            if (tauscher.Baureihe == PlattentauscherTypen.Baureihe.CA) // nur Vertikale Tauschersysteme
            {
                // 14 mit einbaurtyp aus Edelstahl (3 WWW sizes) die Extranachfrage hat sich nicht durchgesetzt. (bis Typ 9 wird die kombination verwendet auf anfordern ab10 grenzt die Verpackungsgrenze
                // daher bleiben diese als W Typen AUf einnanderfolgend nebeneinander
                if (tauscher.KantenLängeTyp < 14)
                {
                    return true;
                }
                if (tauscher.KantenLängeTyp == 14 && tauscher.Blockmaterial == PlattentauscherTypen.Blockmaterial.Aluminium)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The main flange is the N flange for flanged housings and the W flange otherwise; it is
        /// stored as FlanschBreite.
        /// </summary>
        private static double BerechneHauptFlanschbreite(HE tauscher)
        {
            if (tauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Anflanschtyp)
            {
                return BerechneNTypFlanschBreite(tauscher.Blockmaterial, tauscher.KantenLängeTyp);
            }
            return BerechneWTypFlanschBreite(tauscher.Blockmaterial, tauscher.KantenLängeTyp, tauscher.IstSoftcoolProdukt);
        }

        /// <summary>
        /// The N flange width comes from the NTypen table for block material and edge type.
        /// </summary>
        private static double BerechneNTypFlanschBreite(PlattentauscherTypen.Blockmaterial blockmaterial, int nKl)
        {
            return NTypen.HoleE(blockmaterial, nKl);
        }

        /// <summary>
        /// W flange width: 20 for every plastic block, 35 for plain aluminium at edge types 14, 28
        /// and 42, 35 for Softcool products from edge type 14, otherwise 25.
        /// </summary>
        private static double BerechneWTypFlanschBreite(PlattentauscherTypen.Blockmaterial blockmaterial, int nKl, bool istSoftcoolProdukt)
        {
            if (PlattentauscherTypen.IstKunststoffBlock(blockmaterial))
            {
                //keine Einbautyp Flanschhöhe
                return m_KunststoffBypassBodenhöhe;
            }
            if(blockmaterial == PlattentauscherTypen.Blockmaterial.Aluminium)
            {
                switch (nKl)
                {
                    case 14:
                    case 28:
                    case 42:
                        return 35;
                }
            }
            if (istSoftcoolProdukt && nKl >= 14)
            {
                return 35;
            }
            else
            {
                return 25;
            }
        }

        /// <summary>
        /// Lädt die notwendigen Dimensionen aus der Datebank in den Tauscher laden
        /// </summary>
        /// <param name="gewählterTyp"></param>
        /// <param name="tauscher"></param>
        /// <returns></returns>
        private static int DimensionenBestimmen(string gewählterTyp, HE tauscher)
        {
            // Flanged housings, plastic blocks and IstVapoblocBlock use their own tables. Any
            // other block is sized here from its edge code: both sides start at edge × 100 and
            // grow by f × abf and a possible damper allowance, giving the rounded diagonal and
            // Baulänge. For example "0909.20" in aluminium without damper gives 2000 + 2 × 5 =
            // 2010 per side and √(2010² + 2010²) ≈ 2842.6 → 2843. The edge code used is returned.
            if (tauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Anflanschtyp)
            {
                return DimensionenFürNTypBestimmen(gewählterTyp, tauscher);
            }
            if (PlattentauscherTypen.IstKunststoffBlock(tauscher.Blockmaterial))
            {
                return DimensionenFürKunststoffBestimmen(gewählterTyp, tauscher);
            }
            if (PlattentauscherTypen.IstVapoblocBlock(tauscher.Blockmaterial))
            {
                return DimensionenFürVapoblocBestimmen(gewählterTyp, tauscher);
            }

            int kl = 0;
            int abf;
            int f;

            // "W" tauscher mit Kantenlängen-Indizes 8 bis 42
            if (gewählterTyp.Substring(5, 2) != "##") // Wenn es keinem Stern Typ entspricht
            {
                tauscher.kanteAUL = double.Parse(gewählterTyp.Substring(5, 2))*100.0;
                tauscher.kanteFOL = tauscher.kanteAUL;
                kl = int.Parse(gewählterTyp.Substring(5, 2));
                tauscher.A1 = kl*100.0;
                tauscher.A2 = tauscher.A1;
            }
            else
            {
                tauscher.A2 = tauscher.kanteFOL;
                tauscher.A1 = tauscher.kanteAUL;
                if (tauscher.MitBypass)
                {
                    bool gleich = false;
                    double hkl = tauscher.kanteFOL/100.0;
                    double gkl = tauscher.kanteAUL/100.0; //wenn bypass mit kleinere seite

                    //c2-spalte bestimmen (von höhe)
                    double vergl2 = 0;
                    double vergl1 = 0;
                    int cvgl2 = 0;
                    int cvgl1 = 0;
                    int cLänge = 0;
                    // Nearest table value for the FOL edge in hundreds. It finds the first m from
                    // 1 whose bracket m..m+1 holds the value and takes m+1 only if strictly
                    // closer, so values 16 and 18 with 17 give 16. A value outside every bracket
                    // takes the last entry, and index 0 is never chosen.
                    for (int m = 1; (m <= (tauscher.m_AlleKLWerte.Count - 2)); m++)
                    {
                        if ((int) hkl >= tauscher.m_AlleKLWerte[m] & (int) hkl <= tauscher.m_AlleKLWerte[m + 1]) //überprüfe werte in tabelle j=spalte 2 m=zeilen..
                        {
                            // Quasirundung könnte hier auch gemacht werden.. nutzt aber keinem oder macht zumindest keinen Sinn! 
                            if ((tauscher.m_AlleKLWerte[m + 1] - (int) hkl) < Math.Abs(tauscher.m_AlleKLWerte[m] - (int) hkl))
                            {
                                cvgl1 = m + 1;
                            }
                            else
                            {
                                cvgl1 = m;
                            }
                            gleich = true;
                            break;
                        }
                    }
                    if (!gleich)
                    {
                        cvgl1 = tauscher.m_AlleKLWerte.Count - 1;
                    }
                    vergl1 = tauscher.m_AlleKLWerte[cvgl1];

                    // c1-spalte bestimmen (von breite)
                    gleich = false;
                    // Same nearest-value search for the AUL edge.
                    for (int m = 1; (m <= (tauscher.m_AlleKLWerte.Count - 2)); m++)
                    {
                        if ((int) gkl >= tauscher.m_AlleKLWerte[m] & (int) gkl <= tauscher.m_AlleKLWerte[m + 1])
                        {
                            gleich = true;
                            if ((tauscher.m_AlleKLWerte[m + 1] - (int) gkl) < Math.Abs(tauscher.m_AlleKLWerte[m] - (int) gkl))
                            {
                                cvgl2 = m + 1;
                            }
                            else
                            {
                                cvgl2 = m;
                            }
                            break;
                        }
                    }
                    if (!gleich)
                    {
                        cvgl2 = tauscher.m_AlleKLWerte.Count - 1;
                    }
                    vergl2 = tauscher.m_AlleKLWerte[cvgl2];
                    // The edge code follows the side that carries the bypass.
                    if (tauscher.BypassInFortluft)
                    {
                        kl = (int) vergl1;
                        cLänge = cvgl1;
                    }
                    else
                    {
                        kl = (int) vergl2;
                        cLänge = cvgl1;
                    }
                }
                else
                {
                    // Without bypass the FOL edge in hundreds is truncated to the edge code.
                    kl = (int) (tauscher.kanteFOL/100.0);
                }
            }
            // A bypass with damper adds 2 to A1.
            if (tauscher.MitBypass && !tauscher.BypassOhneKlappe)
            {
                tauscher.A1 += 2;
            }

            // Per-edge multiplier f: edge codes 14 and 28 depend on the block material, other
            // codes follow a fixed table with default 1. abf is 4 for stainless and 5 otherwise,
            // and both sides grow by f × abf, e.g. stainless at edge 28 adds 4 × 4 = 16.
            if (kl == 14)
            {
                switch (tauscher.Blockmaterial)
                {
                    case PlattentauscherTypen.Blockmaterial.Aluminium:
                    case PlattentauscherTypen.Blockmaterial.AluminiumEpoxy:
                        f = 1;
                        break;
                    case PlattentauscherTypen.Blockmaterial.Edelstahl:
                        f = 2;
                        break;
                    case PlattentauscherTypen.Blockmaterial.AluminiumHydrophil:
                        f = 2;
                        break;
                    default:
                        f = 1;
                        break;
                }
            }
            else if (kl == 28)
            {
                switch (tauscher.Blockmaterial)
                {
                    case PlattentauscherTypen.Blockmaterial.Aluminium:
                    case PlattentauscherTypen.Blockmaterial.AluminiumEpoxy:
                        f = 2;
                        break;
                    case PlattentauscherTypen.Blockmaterial.Edelstahl:
                        f = 4;
                        break;
                    default:
                        f = 1;
                        break;
                }
            }
            else
            {
                switch (kl)
                {
                    case 16:
                    case 18:
                    case 20:
                    case 24:
                        f = 2;
                        break;
                    case 27:
                    case 30:
                    case 36:
                    case 42:
                        f = 3;
                        break;
                    case 32:
                    case 40:
                        f = 4;
                        break;
                    default:
                        f = 1;
                        break;
                }
            }

            if (tauscher.Blockmaterial == PlattentauscherTypen.Blockmaterial.Edelstahl)
            {
                abf = 4;
            }
            else
            {
                abf = 5;
            }

            tauscher.A1 += f*abf;
            tauscher.A2 += f*abf;
            // Hydrophilic aluminium at edges 14 to 18 takes 5 back off A2 only.
            if (kl >= 14 && kl <= 18 && tauscher.Blockmaterial == PlattentauscherTypen.Blockmaterial.AluminiumHydrophil)
            {
                tauscher.A2 -= 5;
            }

            if (tauscher.IstSoftcoolProdukt)
            {
                tauscher.SoftcoolKBreite = HoleSoftcoolKBreite(tauscher);
            }

            // The diagonal is rounded to whole units before Baulänge and the size checks in
            // Evaluieren use it.
            tauscher.Diagonale = Math.Sqrt(Math.Pow(tauscher.A2, 2) + Math.Pow(tauscher.A1, 2));
            tauscher.Diagonale = Math.Round(tauscher.Diagonale);

            tauscher.Baulänge = tauscher.Diagonale;
            tauscher.Baulänge += HoleBaulängenZuschlagFürKlappe(tauscher, tauscher.KantenLängeTyp);
            if (tauscher.IstSoftcoolProdukt)
            {
                tauscher.Baulänge += tauscher.SoftcoolKBreite;
            }

            return kl;
        }

        /// <summary>
        /// K width added to Baulänge for Softcool products. Every edge type other than 8, 9, 10 and
        /// 12 gets 81.
        /// </summary>
        private static double HoleSoftcoolKBreite(HE tauscher)
        {
            switch (tauscher.KantenLängeTyp)
            {
                case 8:
                    return 161;
                case 9:
                    return 125;
                case 10:
                    return 90;
                case 12:
                    return 72;
                default: //case 14,16,18
                    return 81;
            }
        }

        /// <summary>
        /// Flanged types take sides and edge code from the NTypen tables. Diagonale and Baulänge
        /// are set to 0, and Evaluieren checks flanged types by side lengths instead. Edge lengths
        /// come from the plastic or IstVapoblocBlock tables, otherwise edge code × 100.
        /// </summary>
        private static int DimensionenFürNTypBestimmen(string gewählterTyp, HE tauscher)
        {
            tauscher.A1 = NTypen.HoleA1(tauscher);
            tauscher.A2 = NTypen.HoleA2(tauscher);
            tauscher.Diagonale = 0;
            tauscher.Baulänge = 0;
            int kl = NTypen.HoleKL(tauscher);
            if (PlattentauscherTypen.IstKunststoffBlock(tauscher.Blockmaterial))
            {
                tauscher.kanteAUL = Kunststofftypen.HoleKantenlängeFürBerechnung(kl);
                tauscher.kanteFOL = tauscher.kanteAUL;
            }
            else if (PlattentauscherTypen.IstVapoblocBlock(tauscher.Blockmaterial))
            {
                tauscher.kanteAUL = VapoblocTypen.HoleKantenlängeFürBerechnung(kl);
                tauscher.kanteFOL = tauscher.kanteAUL;
            }
            else
            {
                tauscher.kanteAUL = kl*100;
                tauscher.kanteFOL = tauscher.kanteAUL;
            }
            return kl;
        }

        /// <summary>
        /// Plastic blocks read the edge code at positions 5–6 and take sides and diagonal from the
        /// Kunststofftypen table, which already distinguishes damper or no damper. A damper adds
        /// the length allowance to Baulänge and 2 to A1.
        /// </summary>
        private static int DimensionenFürKunststoffBestimmen(string gewählterTyp, HE tauscher)
        {
            int kantenlängeTyp = int.Parse(gewählterTyp.Substring(5, 2));
            Kunststofftypen.HoleAbmessungen(kantenlängeTyp, tauscher.MitBypass && !tauscher.BypassOhneKlappe, out tauscher.A2, out tauscher.A1, out tauscher.Diagonale);
            tauscher.Baulänge = tauscher.Diagonale;
            if (tauscher.MitBypass && !tauscher.BypassOhneKlappe)
            {
                tauscher.Baulänge += HoleBaulängenZuschlagFürKlappe(tauscher, kantenlängeTyp);
                tauscher.A1 += 2;
            }

            tauscher.kanteAUL = Kunststofftypen.HoleKantenlängeFürBerechnung(kantenlängeTyp);
            tauscher.kanteFOL = tauscher.kanteAUL;
            return kantenlängeTyp;
        }

        /// <summary>
        /// Same pattern as the plastic variant, using the VapoblocTypen tables.
        /// </summary>
        private static int DimensionenFürVapoblocBestimmen(string gewählterTyp, HE tauscher)
        {
            int kantenlängeTyp = int.Parse(gewählterTyp.Substring(5, 2));
            VapoblocTypen.HoleAbmessungen(kantenlängeTyp, tauscher.MitBypass && !tauscher.BypassOhneKlappe, out tauscher.A2, out tauscher.A1, out tauscher.Diagonale);
            tauscher.Baulänge = tauscher.Diagonale;
            if (tauscher.MitBypass && !tauscher.BypassOhneKlappe)
            {
                tauscher.Baulänge += HoleBaulängenZuschlagFürKlappe(tauscher, kantenlängeTyp);
                tauscher.A1 += 2;
            }

            tauscher.kanteAUL = VapoblocTypen.HoleKantenlängeFürBerechnung(kantenlängeTyp);
            tauscher.kanteFOL = tauscher.kanteAUL;
            return kantenlängeTyp;
        }

        /// <summary>
        /// Price from database cost rows. It returns false, and the caller then stores price 0,
        /// when a needed row, factor table, currency factor or matching customer row is missing. It
        /// also returns false for configurations it does not price: recirculation damper,
        /// non-aluminium damper, unequal edges, and bypass on a flanged housing. The sum of all
        /// cost items is multiplied by the customer, settings and currency factors, rounded, then
        /// multiplied by the part count.
        /// </summary>
        private static bool PreisBestimmen(string gewählterTyp, HE tauscher, out double preis, out string waehrung, out string kundenID, out DateTime? preisfaktorenZuletztGeändert)
        {
            KundenfaktorenDataTable kundenFaktoren = null;
            preis = 0.0;
            waehrung = "";
            kundenID = null;
            preisfaktorenZuletztGeändert = null;
            // Null unless the data came from an external file; every DetailPreisHinzufügen call
            // returns before touching it in that case.
            var cER = ErzeugePreisBuilder(tauscher, gewählterTyp);

            if (tauscher.MitBypass && tauscher.MitUmluftklappe) //With Exhaustair Control
            {
                return false;
            }
            if (tauscher.MitBypass && !tauscher.BypassOhneKlappe && tauscher.BypassKlappenmaterial != BypassTypen.BypassKlappenmaterial.Aluminium)
            {
                return false;
            }
            // A bypass without sheet is priced like no bypass.
            bool mitBypass = tauscher.MitBypass && !tauscher.BypassOhneBlech;

            // Factor table by product: VB for IstVapoblocProdukt; AN for series AN, Softcool or
            // hydrophilic aluminium; CA for series CA. Any other series is not priced.
            if (tauscher.IstVapoblocProdukt)
            {
                if (AllgemeineParameter.KundenfaktorenVB != null)
                {
                    kundenFaktoren = AllgemeineParameter.KundenfaktorenVB;
                    kundenID = kundenFaktoren.KundenID;
                    preisfaktorenZuletztGeändert = kundenFaktoren.Datum;
                }
            }
            else if (tauscher.Baureihe == PlattentauscherTypen.Baureihe.AN || tauscher.IstSoftcoolProdukt || tauscher.Blockmaterial == PlattentauscherTypen.Blockmaterial.AluminiumHydrophil)
            {
                if (AllgemeineParameter.KundenfaktorenAN != null)
                {
                    kundenFaktoren = AllgemeineParameter.KundenfaktorenAN;
                    kundenID = kundenFaktoren.KundenID;
                    preisfaktorenZuletztGeändert = kundenFaktoren.Datum;
                }
            }
            else if (tauscher.Baureihe == PlattentauscherTypen.Baureihe.CA)
            {
                if (AllgemeineParameter.KundenfaktorenCA != null)
                {
                    kundenFaktoren = AllgemeineParameter.KundenfaktorenCA;
                    kundenID = kundenFaktoren.KundenID;
                    preisfaktorenZuletztGeändert = kundenFaktoren.Datum;
                }
            }
            else
            {
                return false;
            }

            if (kundenFaktoren == null || kundenFaktoren.Count == 0)
            {
                return false;
            }
            if (tauscher.kanteAUL != tauscher.kanteFOL)
            {
                return false;
            }

            // Divided plastic blocks are priced per part, e.g. mx 1 and AktiveBreite 3000 give two
            // parts of 1500, and the final price is doubled.
            int anzahlTeile = PlattentauscherTypen.IstKunststoffBlock(tauscher.Blockmaterial) && tauscher.mx > 0 ? tauscher.mx + 1 : 1; //Preisberechnung und Gewichtsberechnung auf die Teiltauscher aufsplitten.
            double abluftBreite = tauscher.AktiveBreite/anzahlTeile;
            double aussenLuftBreite = tauscher.Width/anzahlTeile;
            int klTyp = tauscher.KantenLängeTyp;
            var typ = gewählterTyp.Substring(0, 4);
            string gruppe = !tauscher.IstVapoblocProdukt && tauscher.Baureihe == PlattentauscherTypen.Baureihe.AN ? "BLOCK-AN" : "BLOCK";
            if (tauscher.IstSoftcoolProdukt)
            {
                gruppe = "BLOCK-AN";
            }
            string material = HoleBlockMaterialString(tauscher.Blockmaterial, false);
            if (material == null)
            {
                return false;
            }

            string gehäuseMaterial = HoleGehäuseString(tauscher.Gehäusematerial, tauscher.IstVapoblocProdukt, tauscher.Gehäusetyp, tauscher.Baureihe == PlattentauscherTypen.Baureihe.AN, false);

            if (string.IsNullOrEmpty(gehäuseMaterial))
            {
                return false;
            }
            if (string.IsNullOrEmpty(material))
            {
                return false;
            }

            PWTPreise.PWTKostenPosition kostenPosition = HolePositionFürPlattenabstand(typ, gruppe, material, klTyp);
            if (kostenPosition == null)
            {
                return false;
            }

            double blockPreis;
            if (kostenPosition.GP == null)
            {
                return false;
            }
            // Block price = fixed part GP + active width per part × the edge constant.
            blockPreis = (double) kostenPosition.GP + (abluftBreite*kostenPosition.KantenKonstanten[klTyp]);
            DetailPreisHinzufügen(cER, "Blockpreis", blockPreis, typ, gruppe, material, klTyp);

            double dichtungPreis;
            if (PlattentauscherTypen.IstKunststoffBlock(tauscher.Blockmaterial))
            {
                dichtungPreis = 0;
            }
            else
            {
                // Sealing = base row (edge constant × width + GP) × a factor chosen by standard or
                // extra sealing and by sealant; plastic blocks have no sealing cost.
                PWTPreise.PWTKostenPosition dichtungPos = HolePositionFürPlattenabstand(typ, "DICHTUNG BASIS", "", klTyp);
                if ((dichtungPos == null) || (dichtungPos.GP == null))
                {
                    return false;
                }
                double dichtungHelper = (dichtungPos.KantenKonstanten[klTyp]*abluftBreite) + ((double) dichtungPos.GP);
                string p5a;
                string p5b;

                if (tauscher.ZusätzlichAbgedichtet)
                {
                    p5a = "W";
                    p5b = "ZUSÄTZLICH GEDICHTET FAKTOR";
                }
                else
                {
                    p5a = "W";
                    p5b = "STANDARD GEDICHTET FAKTOR";
                }

                string p5c = HoleDichtungMaterialString(tauscher.Dichtstoff);
                PWTPreise.PWTKostenPosition dichtungsPos2 = PWTPreise.HolePosition(p5a, p5b, p5c, klTyp);
                if ((dichtungsPos2 == null) || (dichtungsPos2.GP == null))
                {
                    return false;
                }
                double negligableHelper = dichtungsPos2.KantenKonstanten[klTyp];
                dichtungPreis = dichtungHelper*negligableHelper;
                DetailPreisHinzufügen(cER, "Dichtung", dichtungPreis, p5a, p5b, p5c, klTyp);
            }
            string p2a;
            // W rows price built-in housings, N rows flanged ones; the same key selects packaging
            // rows below.
            if (tauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Einbautyp)
            {
                p2a = "W";
            }
            else
            {
                p2a = "N";
            }
            PWTPreise.PWTKostenPosition p3 = PWTPreise.HolePosition(p2a, "GEHÄUSE GP", gehäuseMaterial, klTyp);
            if (p3 == null)
            {
                return false;
            }
            double p4 = p3.KantenKonstanten[klTyp];
            DetailPreisHinzufügen(cER, "Gehäuse GP", p4, p2a, "GEHÄUSE GP", gehäuseMaterial, klTyp);
            PWTPreise.PWTKostenPosition p5 = PWTPreise.HolePosition(p2a, "GEHÄUSE MMP", gehäuseMaterial, klTyp);
            if (p5 == null)
            {
                return false;
            }
            double p6 = abluftBreite*p5.KantenKonstanten[klTyp];
            DetailPreisHinzufügen(cER, "Gehäuse MMP", p6, p2a, "GEHÄUSE MMP", gehäuseMaterial, klTyp);
            double p7 = p4 + p6;
            double p8 = 0;
            // Extra-floor labour applies to divided blocks priced as one part, or to a middle
            // bypass with mx 0. It counts mx floors plus one for a middle bypass, so mx 0 with a
            // middle bypass counts 1.
            if ((tauscher.mx > 0 && anzahlTeile == 1) || (tauscher.MitBypass && tauscher.BypassMitte && tauscher.mx == 0))
            {
                // Für Teilungen größer einem (zusätzlich zum bereits berücksichtigeten doppelten Gehäuseflansch) muss die Produktionsarbeit des Zusatzblechs eingrechnet werden.
                string p9A = "W";
                string p9B = "ARBEIT ZUSATZBODEN";
                PWTPreise.PWTKostenPosition p9 = PWTPreise.HolePosition(p9A, p9B, gehäuseMaterial, klTyp);
                if (p9 == null)
                {
                    return false;
                }
                double anzahlZusatzböden = tauscher.mx;
                if (tauscher.MitBypass && tauscher.BypassMitte)
                {
                    // Eigentlich anzahlZusatzböden + 2 aber die horizontalen Flansche werden schon am Anfang zu den Gehäusekosten addiert.
                    anzahlZusatzböden = anzahlZusatzböden + 1;
                }
                p8 = p9.KantenKonstanten[klTyp]*anzahlZusatzböden;
                DetailPreisHinzufügen(cER, "Arbeit Zusatzboden", p8, p9A, p9B, gehäuseMaterial, klTyp);
            }
            double p10 = 0; //bypass gp
            double p12 = 0; //umluftklappen
            // Bypass items: bypass GP + bypass width × MMP; damper GP + outside width × MMP from
            // the aluminium rows (middle or side variant); labour except for IstVapoblocProdukt.
            if (mitBypass)
            {
                if (tauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Anflanschtyp)
                {
                    return false;
                }
                PWTPreise.PWTKostenPosition p13 = PWTPreise.HolePosition("WBY", "BYPASS GP", gehäuseMaterial, klTyp);
                if (p13 == null)
                {
                    return false;
                }
                double p14 = p13.KantenKonstanten[klTyp];
                p10 = p14;
                DetailPreisHinzufügen(cER, "Bypass GP", p14, "WBY", "BYPASS GP", gehäuseMaterial, klTyp);
                PWTPreise.PWTKostenPosition p15 = PWTPreise.HolePosition("WBY", "BYPASS MMP", gehäuseMaterial, klTyp);
                if (p15 == null)
                {
                    return false;
                }
                double p16 = tauscher.Bypassbreite*p15.KantenKonstanten[klTyp];
                DetailPreisHinzufügen(cER, "Bypass MMP", p16, "WBY", "BYPASS MMP", gehäuseMaterial, klTyp);
                p10 += p16;

                if (!tauscher.BypassOhneKlappe)
                {
                    string p20 = tauscher.BypassMitte ? "KLAPPE MITTE GP" : "KLAPPE GP";
                    PWTPreise.PWTKostenPosition p21 = PWTPreise.HolePosition("WBY", p20, "ALU", klTyp);
                    if (p21 == null)
                    {
                        return false;
                    }
                    double p22 = p21.KantenKonstanten[klTyp];
                    p12 = p22;
                    DetailPreisHinzufügen(cER, "Bypass Klappe GP", p22, "WBY", p20, "ALU", klTyp);
                    string p24 = tauscher.BypassMitte ? "KLAPPE MITTE MMP" : "KLAPPE MMP";
                    PWTPreise.PWTKostenPosition p25 = PWTPreise.HolePosition("WBY", p24, "ALU", klTyp);
                    if (p25 == null)
                    {
                        return false;
                    }
                    double p26 = aussenLuftBreite*p25.KantenKonstanten[klTyp];
                    DetailPreisHinzufügen(cER, "Bypass Klappe MMP", p26, "WBY", p24, "ALU", klTyp);
                    p12 += p26;
                }
                if (!tauscher.IstVapoblocProdukt)
                {
                    PWTPreise.PWTKostenPosition p17 = PWTPreise.HolePosition("WBY", "ARBEIT", "", klTyp);
                    if (p17 == null)
                    {
                        return false;
                    }
                    double p18 = p17.KantenKonstanten[klTyp];
                    p10 += p18;
                    DetailPreisHinzufügen(cER, "Bypass Arbeit", p18, "WBY", "ARBEIT", "", klTyp);
                }
            }
            // Packaging is GP plus a width-dependent MMP; both end up in p26A.
            PWTPreise.PWTKostenPosition p25A = PWTPreise.HolePosition(p2a, "VERPACKUNG GP", "", klTyp);
            if (p25A == null)
            {
                return false;
            }
            double p26A = p25A.KantenKonstanten[klTyp];
            DetailPreisHinzufügen(cER, "Verpackung GP", p26A, p2a, "VERPACKUNG GP", "", klTyp);
            PWTPreise.PWTKostenPosition p27 = PWTPreise.HolePosition(p2a, "VERPACKUNG MMP", "", klTyp);
            if (p27 == null)
            {
                return false;
            }
            double p28 = p27.KantenKonstanten[klTyp];
            double p29;
            if (mitBypass)
            {
                if (!tauscher.BypassOhneBlech)
                {
                    p29 = aussenLuftBreite*p28;
                }
                else
                {
                    p29 = (abluftBreite + 50)*p28;
                }
            }
            else
            {
                p29 = aussenLuftBreite*p28;
            }
            p26A += p29;
            DetailPreisHinzufügen(cER, "Verpackung MMP", p29, p2a, "VERPACKUNG MMP", "", klTyp);

            double p29A = 0;
            // Aluminium and epoxy aluminium blocks from an active width per part of 1200 get
            // extra-sheet labour (GP + outside width × MMP), except IstVapoblocProdukt.
            if (tauscher.Blockmaterial == PlattentauscherTypen.Blockmaterial.Aluminium || tauscher.Blockmaterial == PlattentauscherTypen.Blockmaterial.AluminiumEpoxy)
            {
                if (abluftBreite >= 1200)
                {
                    if (!tauscher.IstVapoblocProdukt)
                    {
                        PWTPreise.PWTKostenPosition p29PosGP = PWTPreise.HolePosition(p2a, "ARBEIT ZUSATZBLECH GP", "", null);
                        if (p29PosGP == null)
                        {
                            return false;
                        }
                        p29A = p29PosGP.KantenKonstanten[klTyp];
                        DetailPreisHinzufügen(cER, "Zusatzblech GP", p29A, p2a, "ARBEIT ZUSATZBLECH GP", "", klTyp);
                        PWTPreise.PWTKostenPosition p29PosMMP = PWTPreise.HolePosition(p2a, "ARBEIT ZUSATZBLECH MMP", "", null);
                        if (p29PosMMP == null)
                        {
                            return false;
                        }
                        double p30 = aussenLuftBreite*p29PosMMP.KantenKonstanten[klTyp];
                        DetailPreisHinzufügen(cER, "Zusatzblech MMP", p30, p2a, "ARBEIT ZUSATZBLECH MMP", "", klTyp);
                        p29A += p30;
                    }
                }
            }

            double softcoolkPreis = 0;
            // Softcool aggregate = edge constant + outside width × EPmm; a missing EPmm or edge
            // key fails the price.
            if (tauscher.IstSoftcoolProdukt)
            {
                PWTPreise.PWTKostenPosition schPos = PWTPreise.HolePosition("SC", "SOFTCOOL AGGREGAT", "", null);
                if (schPos == null)
                {
                    return false;
                }
                if (schPos.EPmm == null)
                {
                    return false;
                }
                if (!schPos.KantenKonstanten.ContainsKey(klTyp))
                {
                    return false;
                }
                var helper = (double) schPos.EPmm;
                var helper2 = schPos.KantenKonstanten[klTyp];
                softcoolkPreis = helper2 + aussenLuftBreite*helper;
                DetailPreisHinzufügen(cER, "SC Aggregat", softcoolkPreis, "SC", "SOFTCOOL AGGREGAT", "", klTyp);
            }

            // Category appended to the candidate in Filtervergleich. Plastic uses the material
            // name, Softcool "SC" (null + "SC" gives "SC"), hydrophilic "HP", and stainless "E2"
            // or "E4" by housing steel. Otherwise it stays null and the candidate carries no
            // category.
            string materialFilter = null;
            if (PlattentauscherTypen.IstKunststoffBlock(tauscher.Blockmaterial))
            {
                materialFilter = tauscher.Blockmaterial.ToString();
            }
            else if (tauscher.IstSoftcoolProdukt)
            {
                materialFilter += "SC";

            }
            else if (tauscher.Blockmaterial == PlattentauscherTypen.Blockmaterial.AluminiumHydrophil)
            {
                materialFilter = "HP";
            }
            else if (tauscher.Blockmaterial == PlattentauscherTypen.Blockmaterial.Edelstahl)
            {
                if (tauscher.Gehäusematerial == PlattentauscherTypen.Gehäusematerial.Edelstahl4301)
                {
                    materialFilter += "E2";
                }
                else if (tauscher.Gehäusematerial == PlattentauscherTypen.Gehäusematerial.Edelstahl4404)
                {
                    materialFilter += "E4";
                }
            }

            // Rows are scanned from last to first and the first match decides, so later rows take
            // precedence; deleted rows are skipped.
            for (int i = (kundenFaktoren.Count - 1); i >= 0; i--)
            {
                KundenfaktorenRow kfItem = kundenFaktoren[i];
                if (kfItem.RowState == DataRowState.Deleted)
                {
                    continue;
                }
                bool schwerwiegend = false;
                // For Softcool a row "SC" matches every type, rows ending in "-SC" or "-SC*" go
                // through the pattern match, and all other rows are ignored.
                if (tauscher.IstSoftcoolProdukt)
                {
                    string filter = kfItem.TTP.Trim().ToUpperInvariant();
                    if (kfItem.TTP.Trim().ToUpperInvariant() == "SC")
                    {
                        schwerwiegend = true;
                    }
                    else if (filter.EndsWith("-SC") || filter.EndsWith("-SC*"))
                    {
                        schwerwiegend = Filtervergleich(mitBypass, gewählterTyp, filter, materialFilter);
                    }
                }
                else
                {
                    schwerwiegend = Filtervergleich(mitBypass, gewählterTyp, kfItem.TTP, materialFilter);
                }
                if (schwerwiegend)
                {
                    double? currenyFaktor = kundenFaktoren.WährungsFaktor_CHF == null ? (double?) null : (double) kundenFaktoren.WährungsFaktor_CHF.Value;
                    if (currenyFaktor == null)
                    {
                        return false;
                    }

                    double faktor = (double) kfItem.F;
                    double winpolyFaktor = AllgemeineParameter.Einstellungen.Faktor;
                    // A settings factor of 0 is treated as 1 so it cannot zero the price.
                    if (winpolyFaktor == 0)
                    {
                        winpolyFaktor = 1;
                    }

                    preis = (blockPreis + dichtungPreis + p7 + p10 + p12 + p26A + p29A + p8 + softcoolkPreis)*(faktor)*(winpolyFaktor);
                    DetailPreisHinzufügen(cER, "Kundenspez. Faktor", faktor);
                    DetailPreisHinzufügen(cER, "Einstellungen Faktor", winpolyFaktor);
                    DetailPreisHinzufügen(cER, "Währungsfaktor (CHF)", currenyFaktor.Value);
                    DetailPreisHinzufügen(cER, "Anzahl Teile bei Berechnung", anzahlTeile);

                    waehrung = kundenFaktoren.Währung;
                    // The currency factor is applied before rounding, the part count after it.
                    preis = Math.Round(preis*currenyFaktor.Value);
                    preis = preis*anzahlTeile;

                    // The breakdown text is stored only when the data came from an external file.
                    if (PWTPreise.SindDatenVonExternerDatei && tauscher.ProjektDaten != null)
                    {
                        tauscher.ProjektDaten.ProduktHinweise = cER.ToString();
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Maps the sealant to the material key of the sealing-factor rows; any other enum value
        /// throws.
        /// </summary>
        private static string HoleDichtungMaterialString(PlattentauscherTypen.Dichtstoff tauscherDichtstoff)
        {
            switch (tauscherDichtstoff)
            {
                case PlattentauscherTypen.Dichtstoff.PUDichtstoff:
                    return "PU";
                case PlattentauscherTypen.Dichtstoff.SilikonDichtstoff:
                    return "SILIKON";
                case PlattentauscherTypen.Dichtstoff.KeramikDichtstoff:
                    return "KERAMISCH";
                case PlattentauscherTypen.Dichtstoff.LoesungsmittelhaltigerDichtstoff:
                    return "EPPLE";
                default:
                    // Dieser Fall sollte nicht existieren, da die ENUM Dichtstoff nur die Möglichkeiten kennt.
                    throw new ArgumentOutOfRangeException("tauscherDichtstoff", tauscherDichtstoff, null);
            }
        }

        /// <summary>
        /// Looks up a cost row for the spacing pair. A mixed pair such as "0910" without its own
        /// row averages the rows of "0909" and "1010". EPmm and GP are averaged only when both rows
        /// have a value, e.g. GP 100 and 140 give 120, and edge constants only for edges present in
        /// both. An equal pair without row, or a missing half, returns null.
        /// </summary>
        private static PWTPreise.PWTKostenPosition HolePositionFürPlattenabstand(string plattenabstandTyp, string gruppe, string material, int? kantenlängeTyp)
        {
            PWTPreise.PWTKostenPosition kostenPosition = PWTPreise.HolePosition(plattenabstandTyp, gruppe, material, kantenlängeTyp);
            if (kostenPosition == null)
            {
                string g1tpsarb = plattenabstandTyp.Substring(0, 2);
                string f1typ = plattenabstandTyp.Substring(2, 2);
                if (g1tpsarb != f1typ)
                {
                    PWTPreise.PWTKostenPosition rz1 = PWTPreise.HolePosition(g1tpsarb + g1tpsarb, gruppe, material, kantenlängeTyp); // Es kann sein, dass der Plattenabstand nur einmal angegeben werden muss. Er sich aber bei den doppelten Tauscher nicht ändert.
                    if (rz1 == null)
                    {
                        return null;
                    }
                    PWTPreise.PWTKostenPosition rz2 = PWTPreise.HolePosition(f1typ + f1typ, gruppe, material, kantenlängeTyp);
                    if (rz2 == null)
                    {
                        return null;
                    }
                    double? newEPmm = null;
                    if (rz1.EPmm != null && rz2.EPmm != null)
                    {
                        newEPmm = (rz1.EPmm.Value + rz2.EPmm.Value)/2;
                    }
                    double? newGP = null;
                    if (rz1.GP != null && rz2.GP != null)
                    {
                        newGP = (rz1.GP.Value + rz2.GP.Value)/2;
                    }
                    var newKantenKonstanten = new Dictionary<int, double>();
                    foreach (KeyValuePair<int, double> wert in rz1.KantenKonstanten)
                    {
                        double wert2;
                        if (rz2.KantenKonstanten.TryGetValue(wert.Key, out wert2))
                        {
                            newKantenKonstanten.Add(wert.Key, (wert.Value + wert2)/2);
                        }
                    }
                    return new PWTPreise.PWTKostenPosition(plattenabstandTyp, gruppe, material, newEPmm, newGP, newKantenKonstanten);
                }
                return null;
            }
            return kostenPosition;
        }

        /// <summary>
        /// Writes "name: value" with at least one integer digit and two decimals, using the current
        /// culture; nothing is written unless price data came from an external file.
        /// </summary>
        private static void DetailPreisHinzufügen(StringBuilder sb, string bezeichnung, double wert)
        {
            if (!PWTPreise.SindDatenVonExternerDatei)
            {
                return;
            }
            sb.AppendLine(bezeichnung + ": " + wert.ToString("##########0.00"));
        }

        /// <summary>
        /// Same line with the lookup keys appended, formatted with the invariant culture.
        /// </summary>
        private static void DetailPreisHinzufügen(StringBuilder sb, string bezeichnung, double preis, string typ, string gruppe, string material, int kantenlängeTyp)
        {
            if (!PWTPreise.SindDatenVonExternerDatei)
            {
                return;
            }
            sb.AppendLine(bezeichnung + ": " + preis.ToString("##########0.00", CultureInfo.InvariantCulture) + "        (" + typ + ", " + gruppe + ", " + material + ", " + kantenlängeTyp.ToString(CultureInfo.InvariantCulture) + ")");
        }

        /// <summary>
        /// Starts the breakdown with a header naming the full type description; returns null when
        /// no breakdown is kept.
        /// </summary>
        private static StringBuilder ErzeugePreisBuilder(HE tauscher, string cTyp)
        {
            if (!PWTPreise.SindDatenVonExternerDatei)
            {
                return null;
            }

            string typbeschreibung = PlattentauscherUtilities.HoleKompletteTypbeschreibung(tauscher, cTyp);
            var cER = new StringBuilder(Environment.NewLine + "Preis für " + typbeschreibung + "--------------------");
            cER.AppendLine();
            return cER;
        }

        /// <summary>
        /// Weight from weight rows: block weight = active width × edge constant / 1000. To this
        /// come floors (× mx), the Softcool aggregate, the housing fixed part plus active width ×
        /// variable part, and for a bypass with damper the damper fixed part plus Width × variable
        /// part. Unequal edges, unmapped materials, missing rows, stainless dampers or a rounded
        /// result of 0 return false.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1118:ParameterMustNotSpanMultipleLines", Justification = "Absichtlich so gruppiert.")]
        private static bool GewichtBestimmen(string gewählterTyp, HE tauscher, out double gewicht)
        {
            gewicht = 0;
            int tkl = tauscher.KantenLängeTyp;
            if (tauscher.kanteAUL != tauscher.kanteFOL)
            {
                return false;
            }
            // Blöcke Gewicht
            string material = HoleBlockMaterialString(tauscher.Blockmaterial, true);
            if (string.IsNullOrEmpty(material))
            {
                return false;
            }

            PWTGewichte.PWTGewichtPosition positionBlockgweicht = PWTGewichte.HolePosition(gewählterTyp.Substring(0, 4), "GEWICHT BLOCK", material, tkl);
            if (positionBlockgweicht == null)
            {
                return false;
            }
            double h4 = tauscher.AktiveBreite;
            double h5 = h4*positionBlockgweicht.KantenKonstanten[tkl]/1000;

            // Gehäuse Gewicht
            material = HoleGehäuseString(tauscher.Gehäusematerial, tauscher.IstVapoblocProdukt, tauscher.Gehäusetyp, tauscher.Baureihe == PlattentauscherTypen.Baureihe.AN, true);
            if (string.IsNullOrEmpty(material))
            {
                return false;
            }

            // Each division adds one floor weight.
            if (tauscher.mx > 0)
            {
                // Für Teilungen größer einem ist auch das Gewicht des Zusatzbodens zu beachten.
                PWTGewichte.PWTGewichtPosition bodengewichtPosition = PWTGewichte.HolePosition("TEILGEW", "BODENGEWICHT", material, tkl);
                if (bodengewichtPosition == null)
                {
                    return false;
                }
                double h13 = bodengewichtPosition.KantenKonstanten[tkl]*tauscher.mx;
                h5 += h13;
            }
            if (tauscher.IstSoftcoolProdukt)
            {
                PWTGewichte.PWTGewichtPosition softcoolGewichtPosition = PWTGewichte.HolePosition("SC", "SOFTCOOL AGGREGAT", null, tkl);
                if (softcoolGewichtPosition == null)
                {
                    return false;
                }
                h5 += softcoolGewichtPosition.KantenKonstanten[tkl];
            }

            // Housing rows are "N" for flanged and "W" for built-in; any bypass switches to "WBY",
            // even for a flanged housing.
            bool istNTyp = tauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Anflanschtyp;
            string gehäuseGewichtWot = istNTyp ? "N" : "W";
            if (tauscher.MitBypass)
            {
                gehäuseGewichtWot = "WBY";
            }

            // Gehäuse Konstanter Teil
            var positionGehäuseGewichtKonstanterTeil = PWTGewichte.HolePosition(gehäuseGewichtWot, "GEWICHT GEHÄUSE GG", material, tkl);
            if (positionGehäuseGewichtKonstanterTeil == null)
            {
                return false;
            }
            h5 += positionGehäuseGewichtKonstanterTeil.KantenKonstanten[tkl];

            // Gehäuse veränderlicher Teil
            var positionGehäuseGewichtVeränderlicherTeil = PWTGewichte.HolePosition(gehäuseGewichtWot, "GEWICHT GEHÄUSE MMG", material, tkl);
            if (positionGehäuseGewichtVeränderlicherTeil == null)
            {
                return false;
            }
            h5 += h4*positionGehäuseGewichtVeränderlicherTeil.KantenKonstanten[tkl];

            // Bypass Gewicht
            if (!tauscher.BypassOhneKlappe && tauscher.MitBypass)
            {
                if (tauscher.BypassKlappenmaterial == BypassTypen.BypassKlappenmaterial.Edelstahl)
                {
                    return false;
                }

                var positionKlappenGewichtKonstanterTeil = PWTGewichte.HolePosition(gehäuseGewichtWot, "GEWICHT KLAPPE GG", "ALU", tkl);
                if (positionKlappenGewichtKonstanterTeil == null)
                {
                    return false;
                }
                h5 += positionKlappenGewichtKonstanterTeil.KantenKonstanten[tkl];
                
                var positionKlappenGewichtVeränderlicherTeil = PWTGewichte.HolePosition(gehäuseGewichtWot, "GEWICHT KLAPPE MMG", "ALU", tkl);
                if (positionKlappenGewichtVeränderlicherTeil == null)
                {
                    return false;
                }
                h5 += tauscher.Width*positionKlappenGewichtVeränderlicherTeil.KantenKonstanten[tkl];
            }

            gewicht = Math.Round(h5, 0);
            if (gewicht == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Housing key for price or weight rows. In price lookups IstVapoblocProdukt housings know
        /// only aluminium and galvanised steel and give null otherwise. Flanged aluminium and
        /// galvanised housings get series-specific price keys, and both stainless grades share
        /// "EDELST" for weight. A null key makes the caller return false.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1116:ParameterList", Justification = "Absichtlich so gruppiert")]
        private static string HoleGehäuseString(PlattentauscherTypen.Gehäusematerial gehäuseMaterial, bool vapoblocGehäuse, PlattentauscherTypen.Gehäusetyp gehäuseTyp, bool istANTyp, bool fürGewichtBerechnung)
        {
            string material = null;
            if (vapoblocGehäuse && !fürGewichtBerechnung)
            {
                if (gehäuseMaterial == PlattentauscherTypen.Gehäusematerial.Aluminium)
                {
                    material = "VAPALU";
                }
                else if (gehäuseMaterial == PlattentauscherTypen.Gehäusematerial.StahlVerzinkt)
                {
                    material = "VAPSTV";
                }
            }
            else
            {
                switch (gehäuseMaterial)
                {
                    case PlattentauscherTypen.Gehäusematerial.Aluminium:
                        if (PlattentauscherTypen.IstNTyp(gehäuseTyp) && !fürGewichtBerechnung)
                        {
                            material = istANTyp ? "ALU-AN" : "ALU-CA";
                        }
                        else
                        {
                            material = "ALU";
                        }
                        break;
                    case PlattentauscherTypen.Gehäusematerial.AluRALbeschichtet:
                        material = "ALUPB";
                        break;
                    case PlattentauscherTypen.Gehäusematerial.Edelstahl4301:
                        if (fürGewichtBerechnung)
                        {
                            material = "EDELST";
                        }
                        else
                        {
                            material = "V2A";
                        }
                        break;
                    case PlattentauscherTypen.Gehäusematerial.Edelstahl4404:
                        if (fürGewichtBerechnung)
                        {
                            material = "EDELST";
                        }
                        else
                        {
                            material = "V4A";
                        }
                        break;
                    case PlattentauscherTypen.Gehäusematerial.StahlLackiert:
                        material = "STPB";
                        break;
                    case PlattentauscherTypen.Gehäusematerial.StahlVerzinkt:
                        if (PlattentauscherTypen.IstNTyp(gehäuseTyp) && !fürGewichtBerechnung)
                        {
                            material = istANTyp ? "STV-AN" : "STV-CA";
                        }
                        else
                        {
                            material = "STV";
                        }
                        break;
                    case PlattentauscherTypen.Gehäusematerial.PP:
                        material = "PP";
                        break;
                    case PlattentauscherTypen.Gehäusematerial.PVC:
                        material = "PVC";
                        break;
                }
            }
            return material;
        }

        /// <summary>
        /// Block key: stainless is "EDELST" for weight and "V4A" for price; values not listed give
        /// null, which makes the caller return false.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1116:ParameterList", Justification = "Absichtlich so gruppiert")]
        private static string HoleBlockMaterialString(PlattentauscherTypen.Blockmaterial blockMaterial, bool fürGewichtBerechnung)
        {
            string material = null;
            switch (blockMaterial)
            {
                case PlattentauscherTypen.Blockmaterial.Aluminium:
                    material = "ALU";
                    break;
                case PlattentauscherTypen.Blockmaterial.AluminiumEpoxy:
                    material = "ALU-EP";
                    break;
                case PlattentauscherTypen.Blockmaterial.Edelstahl:
                    if (fürGewichtBerechnung)
                    {
                        material = "EDELST";
                    }
                    else
                    {
                        material = "V4A";
                    }
                    break;
                case PlattentauscherTypen.Blockmaterial.PolymerAlu:
                    material = "VAPALU";
                    break;
                case PlattentauscherTypen.Blockmaterial.PP:
                    material = "PP";
                    break;
                case PlattentauscherTypen.Blockmaterial.PVC:
                    material = "PVC";
                    break;
                case PlattentauscherTypen.Blockmaterial.AluminiumHydrophil:
                    material = "ALU-HP";
                    break;
            }
            return material;
        }

        #endregion

        /// <summary>
        /// Berechnet ein HE.
        /// </summary>
        /// <param name="tauscher">das Tauscher zu berechnen</param>
        /// <param name="vorgabeAktiveBreiteFürBerechnung">wird nur bei der Koppelung Einstromige Anlage gesetzt. In diesem Fall wird festgelegt, dass beide Böden gleich groß werden sollen.
        /// Darf ansonsten nur in Tests genutzt werden um wenigere Iterationen zu berechnen.
        /// Im Fall von vorgabeAktiveBreiteFürBerechnung = NULL ist die aktive Breite variabel und der Tauscher muss evt bei der Kopplung einstromige Anlage angepasst werden wegen den stückigen Bodenbreiten.
        /// </param>
        /// <exception cref="WinpolyException"></exception>
        public static void Berechnen(HE tauscher, double? vorgabeAktiveBreiteFürBerechnung = null)
        {
            // Input checks run first, each throwing its own exception type. Series, method and
            // block material must be defined, series AN excludes stainless blocks, and the housing
            // material must be set. Aluminium blocks accept inlet temperatures up to 200, and the
            // differential pressure may not exceed the block-material limit.
            if (tauscher.Baureihe == PlattentauscherTypen.Baureihe.NichtDefiniert)
            {
                throw new WinpolyException(WinpolyExceptionType.BaureiheNichtDefiniert);
            }

            if (tauscher.Methode == AllgemeineTypen.VolumenstromTyp.NichtDefiniert)
            {
                throw new WinpolyException(WinpolyExceptionType.BerechnungsmethodeNichtDefiniert);
            }

            if (tauscher.Blockmaterial == PlattentauscherTypen.Blockmaterial.NichtDefiniert)
            {
                throw new WinpolyException(WinpolyExceptionType.BlockmaterialNichtDefiniert);
            }

            if (tauscher.Baureihe == PlattentauscherTypen.Baureihe.AN && tauscher.Blockmaterial == PlattentauscherTypen.Blockmaterial.Edelstahl)
            {
                throw new WinpolyException(WinpolyExceptionType.BlockmaterialUngültig);
            }

            if (tauscher.Gehäusematerial == PlattentauscherTypen.Gehäusematerial.NichtDefiniert)
            {
                throw new WinpolyException(WinpolyExceptionType.GehäusematerialUngültig);
            }

            if (tauscher.t11 > 200 && PlattentauscherTypen.IstAluminiumBlock(tauscher.Blockmaterial))
            {
                var ex = new WinpolyException(WinpolyExceptionType.TemperaturEintrittFortluftZuGross, "Fehlermeldungen.MaxTemperaturAlu", true, new[] { new PhysicalQuantityParameter(PhysicalQuantityType.Temperature, 200, true) });
                throw ex;
            }

            if (tauscher.t21 > 200 && PlattentauscherTypen.IstAluminiumBlock(tauscher.Blockmaterial))
            {
                var ex = new WinpolyException(WinpolyExceptionType.TemperaturEintrittAussenluftZuGross, "Fehlermeldungen.MaxTemperaturAlu", true, new[] { new PhysicalQuantityParameter(PhysicalQuantityType.Temperature, 200, true) });
                throw ex;
            }

            if (tauscher.DifferenzDruck > PlattentauscherUtilities.HoleMaximalenDifferenzDruckWert(tauscher.Blockmaterial))
            {
                var ex = new WinpolyException(WinpolyExceptionType.DifferenzdruckZuGross, "Fehlermeldungen.DifferenzdruckZuGross", false, new[] { new PhysicalQuantityParameter(PhysicalQuantityType.PressureDifference, PlattentauscherUtilities.HoleMaximalenDifferenzDruckWert(tauscher.Blockmaterial), true) });
                throw ex;
            }

            // Flow inputs must be positive for the chosen method; QtyEA and QtySA keep the values
            // as entered.
            switch (tauscher.Methode)
            {
                case AllgemeineTypen.VolumenstromTyp.StandardVolumen:
                case AllgemeineTypen.VolumenstromTyp.EffektivesVolumen:
                case AllgemeineTypen.VolumenstromTyp.NennVolumen:
                    if (tauscher.VolumenFortluftEintritt <= 0)
                    {
                        throw new WinpolyException(WinpolyExceptionType.VolumenstromFortluftNichtDefiniert);
                    }
                    if (tauscher.VolumenAussenluftEintritt <= 0)
                    {
                        throw new WinpolyException(WinpolyExceptionType.VolumenstromAussenluftNichtDefiniert);
                    }
                    tauscher.QtyEA = tauscher.VolumenFortluftEintritt;
                    tauscher.QtySA = tauscher.VolumenAussenluftEintritt;
                    break;
                case AllgemeineTypen.VolumenstromTyp.Massenstrom:
                    if (tauscher.MasseFortluft <= 0)
                    {
                        throw new WinpolyException(WinpolyExceptionType.MassenstromFortluftNichtDefiniert);
                    }
                    if (tauscher.MasseAussenluft <= 0)
                    {
                        throw new WinpolyException(WinpolyExceptionType.MassenstromAussenluftNichtDefiniert);
                    }
                    tauscher.QtyEA = tauscher.MasseFortluft;
                    tauscher.QtySA = tauscher.MasseAussenluft;
                    break;
            }

            if (tauscher.RLF11 < 0 || tauscher.RLF11 > 100)
            {
                throw new WinpolyException(WinpolyExceptionType.RLFFortluftUngültig);
            }

            // Humidity input: a non-zero RLF wins and yields the absolute humidity. RLF 0 with a
            // given absolute humidity yields the RLF, and both 0 means dry air. The enthalpy
            // follows from temperature and RLF in every case.
            if (tauscher.RLF11 == 0)
            {
                if (tauscher.Feuchte11 == 0)
                {
                    tauscher.Enth11 = tauscher.HX.EnthBerechnenAusTempUndRLF(tauscher.t11, tauscher.RLF11);
                }
                else
                {
                    tauscher.RLF11 = tauscher.HX.RLFAusTempUndFeuchte(tauscher.t11, tauscher.Feuchte11);
                    tauscher.Enth11 = tauscher.HX.EnthBerechnenAusTempUndRLF(tauscher.t11, tauscher.RLF11);
                }
            }
            else
            {
                tauscher.Feuchte11 = tauscher.HX.FeuchteBerechnenAusTempUndRLF(tauscher.t11, tauscher.RLF11);
                tauscher.Enth11 = tauscher.HX.EnthBerechnenAusTempUndRLF(tauscher.t11, tauscher.RLF11);
            }

            if (tauscher.RLF21 < 0 || tauscher.RLF21 > 100)
            {
                throw new WinpolyException(WinpolyExceptionType.RLFAussenluftUngültig);
            }

            if (tauscher.RLF21 == 0)
            {
                if (tauscher.Feuchte21 == 0)
                {
                    tauscher.Enth21 = tauscher.HX.EnthBerechnenAusTempUndRLF(tauscher.t21, tauscher.RLF21);
                }
                else
                {
                    tauscher.RLF21 = tauscher.HX.RLFAusTempUndFeuchte(tauscher.t21, tauscher.Feuchte21);
                    tauscher.Enth21 = tauscher.HX.EnthBerechnenAusTempUndRLF(tauscher.t21, tauscher.RLF21);
                }
            }
            else
            {
                tauscher.Feuchte21 = tauscher.HX.FeuchteBerechnenAusTempUndRLF(tauscher.t21, tauscher.RLF21);
                tauscher.Enth21 = tauscher.HX.EnthBerechnenAusTempUndRLF(tauscher.t21, tauscher.RLF21);
            }

            // Not checked when a width is preset.
            if (tauscher.Width < 150 && !vorgabeAktiveBreiteFürBerechnung.HasValue) //min Breite mit einbau Gehäuse 150 (4x25 + Min tauschbreite 50)
            {
                throw new WinpolyException(WinpolyExceptionType.BreiteUngültig);
            }

            // A maximum diagonal of 0 or below is stored as 0 and means no limit.
            if (tauscher.maxDiagonal > 0)
            {
                tauscher.maximaleDiagonaleDefiniert = true;
            }
            else
            {
                tauscher.maximaleDiagonaleDefiniert = false;
                tauscher.maxDiagonal = 0;
            }

            // Searches for non-special types need a pressure-loss limit and an efficiency window
            // with 0 < minEff < maxEff ≤ 100.
            if (tauscher.maxPrLossEA == 0 && !tauscher.Spezialtyp)
            {
                throw new WinpolyException(WinpolyExceptionType.MaximalerDruckverlustNichtDefiniert);
            }

            if (!tauscher.Spezialtyp)
            {
                if (tauscher.minEff == 0 || tauscher.maxEff == 0 || tauscher.minEff > 100 || tauscher.maxEff > 100 || tauscher.minEff == tauscher.maxEff || tauscher.maxEff < tauscher.minEff)
                {
                    throw new WinpolyException(WinpolyExceptionType.VorgabeWirkungsgradUngültig);
                }
            }
            // Falls Länge erfasst prüfe erst einmal dann ... ansonsten wird Tauscher einach weniger breit. 
            if (tauscher.MitBypass && tauscher.BypasslängeErfasst && Convert.ToInt32(tauscher.ErfassteBypasslänge) > Convert.ToInt32(tauscher.Width - 130))
            {
                throw new WinpolyException(WinpolyExceptionType.BypassZuBreit);
            }

            // Temperaturprüfung
            if (tauscher.t21 == tauscher.t11)
            {
                throw new WinpolyException(WinpolyExceptionType.TemperaturenUngültig);
            }
            if (tauscher.IstSoftcoolProdukt && tauscher.MitBypass && tauscher.BypassMitte)
            {
                throw new WinpolyException(WinpolyExceptionType.BypassNichtMöglich);
            }

            // Both sides share the exhaust-air pressure-loss limit.
            tauscher.maxPrLossSA = tauscher.maxPrLossEA;
            tauscher.lDruckTest = true;
            // Per method this sets per-second flow, inlet densities, masses and operating volumes.
            // StandardVolumen uses the standard density on both sides, and EffektivesVolumen takes
            // the entered volume as operating volume. Massenstrom derives volumes from mass.
            // NennVolumen derives mass with the nominal density and then the operating volume with
            // the actual inlet density. E.g. 3600 entered at density 1.2 gives a per-second flow
            // of 1 and mass 1.2.
            switch (tauscher.Methode)
            {
                case AllgemeineTypen.VolumenstromTyp.StandardVolumen:
                    tauscher.GeschwindigkeitFortluft = tauscher.VolumenFortluftEintritt/3600;
                    tauscher.GeschwindigkeitAussenluft = tauscher.VolumenAussenluftEintritt/3600;
                    tauscher.rhoEAIn = HXFormeln.BerechneStandardVolumenDichte(tauscher.HX.Level);
                    tauscher.rhoSAIn = tauscher.rhoEAIn;
                    tauscher.MasseFortluft = tauscher.GeschwindigkeitFortluft*tauscher.rhoEAIn;
                    tauscher.MasseAussenluft = tauscher.GeschwindigkeitAussenluft*tauscher.rhoSAIn;
                    tauscher.BetriebsvolumenFortluftEintritt = tauscher.VolumenFortluftEintritt;
                    tauscher.BetriebsvolumenAussenluftEintritt = tauscher.VolumenAussenluftEintritt;
                    break;
                case AllgemeineTypen.VolumenstromTyp.EffektivesVolumen:
                    tauscher.GeschwindigkeitFortluft = tauscher.VolumenFortluftEintritt/3600;
                    tauscher.GeschwindigkeitAussenluft = tauscher.VolumenAussenluftEintritt/3600;
                    tauscher.rhoEAIn = HXFormeln.BerechneDichteMitAbsoluterFeuchte(tauscher.t11, tauscher.HX.Level, tauscher.Feuchte11);
                    tauscher.rhoSAIn = HXFormeln.BerechneDichteMitAbsoluterFeuchte(tauscher.t21, tauscher.HX.Level, tauscher.Feuchte21);
                    tauscher.MasseFortluft = tauscher.GeschwindigkeitFortluft*tauscher.rhoEAIn;
                    tauscher.MasseAussenluft = tauscher.GeschwindigkeitAussenluft*tauscher.rhoSAIn;
                    tauscher.BetriebsvolumenFortluftEintritt = tauscher.VolumenFortluftEintritt;
                    tauscher.BetriebsvolumenAussenluftEintritt = tauscher.VolumenAussenluftEintritt;
                    break;
                case AllgemeineTypen.VolumenstromTyp.Massenstrom:
                    tauscher.rhoEAIn = HXFormeln.BerechneDichteMitAbsoluterFeuchte(tauscher.t11, tauscher.HX.Level, tauscher.Feuchte11);
                    tauscher.rhoSAIn = HXFormeln.BerechneDichteMitAbsoluterFeuchte(tauscher.t21, tauscher.HX.Level, tauscher.Feuchte21);
                    tauscher.GeschwindigkeitFortluft = tauscher.MasseFortluft/tauscher.rhoEAIn;
                    tauscher.GeschwindigkeitAussenluft = tauscher.MasseAussenluft/tauscher.rhoSAIn;
                    tauscher.VolumenFortluftEintritt = tauscher.MasseFortluft*3600/tauscher.rhoEAIn;
                    tauscher.VolumenAussenluftEintritt = tauscher.MasseAussenluft*3600/tauscher.rhoSAIn;
                    tauscher.BetriebsvolumenFortluftEintritt = tauscher.VolumenFortluftEintritt;
                    tauscher.BetriebsvolumenAussenluftEintritt = tauscher.VolumenAussenluftEintritt;
                    break;
                case AllgemeineTypen.VolumenstromTyp.NennVolumen:
                    double dichteNennvolumen = HXFormeln.BerechneNennvolumenDichte(tauscher.HX.Level);
                    tauscher.MasseFortluft = tauscher.VolumenFortluftEintritt/3600*dichteNennvolumen;
                    tauscher.MasseAussenluft = tauscher.VolumenAussenluftEintritt/3600*dichteNennvolumen;
                    tauscher.rhoEAIn = HXFormeln.BerechneDichteMitAbsoluterFeuchte(tauscher.t11, tauscher.HX.Level, tauscher.Feuchte11);
                    tauscher.rhoSAIn = HXFormeln.BerechneDichteMitAbsoluterFeuchte(tauscher.t21, tauscher.HX.Level, tauscher.Feuchte21);
                    tauscher.BetriebsvolumenFortluftEintritt = tauscher.MasseFortluft*3600/tauscher.rhoEAIn;
                    tauscher.BetriebsvolumenAussenluftEintritt = tauscher.MasseAussenluft*3600/tauscher.rhoSAIn;
                    tauscher.GeschwindigkeitFortluft = tauscher.MasseFortluft/tauscher.rhoEAIn;
                    tauscher.GeschwindigkeitAussenluft = tauscher.MasseAussenluft/tauscher.rhoSAIn;
                    break;
            }

            // Special types skip the search and calculate the type given in Field2, but only if
            // its positions 5–6 parse as a number; otherwise nothing is calculated and no
            // exception is raised.
            if (tauscher.Spezialtyp)
            {
                tauscher.cTyp = tauscher.Field2.Substring(0, 7);
                tauscher.InitialisiereKLWerte();
                tauscher.nTeilDruck = 100;
                int nKl = 0;

                if (Int32.TryParse(tauscher.Field2.Substring(5, 2), out nKl))
                {
                    BerechneTauscher(tauscher, vorgabeAktiveBreiteFürBerechnung);
                }
            }
            else
            {
                double v;
                v = Math.Min(tauscher.GeschwindigkeitFortluft, tauscher.GeschwindigkeitAussenluft);
                tauscher.InitialisiereKLWerte();

                tauscher.MaximaleDiagonaleZuKlein = false;
                tauscher.lDruckTest = true;
                tauscher.nTeilDruck = 3;

                // The search starts with the spacing pairs and a lower pressure bound of a third
                // of the limit.
                List<string> rz1 = HoleGrundtypen(tauscher);
                var rz2 = new List<string>();
                Evaluieren(true, tauscher, rz1, rz2);
                // With at most one hit the search is repeated with a looser lower bound:
                // nTeilDruck 3 again, then 5, 7 and 9. It stops once more than two hits are found,
                // and no hit at all ends in keineLösung.
                if (rz2.Count <= 1)
                {
                    tauscher.lDruckTest = true;
                    tauscher.nTeilDruck = 3;
                    for (int i = 1; i <= 4; i++)
                    {
                        rz2.Clear();
                        Evaluieren(true, tauscher, rz1, rz2);
                        if (rz2.Count > 2)
                        {
                            break;
                        }
                        tauscher.nTeilDruck += 2;
                    }
                    if (rz2.Count == 0)
                    {
                        throw new WinpolyException(WinpolyExceptionType.keineLösung);
                    }
                }

                var dTypen = new List<string>();
                // Widens each hit to a range of edge codes for the exact pass, which fills
                // tauscher.Lösungen and throws keineLösung if nothing passes.
                k_werte(tauscher, rz2, dTypen);
                Evaluieren(false, tauscher, dTypen, null);
                if (tauscher.Lösungen.Count == 0)
                {
                    throw new WinpolyException(WinpolyExceptionType.keineLösung);
                }
            }
        }

        /// <summary>
        /// Sucht die für die Anforderungen passenden Tauscher.
        /// </summary>
        /// <param name="tauscher">das Tauscherobjekt mit den zu prüfenden Anforderungen</param>
        /// <returns>liste mit gültigen HEs basierend auf dem Anforderungstauscher (und mitgegebenen Kopie).</returns>
        internal static IEnumerable<HE> SucheMöglicheTauscher(HE tauscher)
        {
            // Runs the search on a clone so the caller's HE is not written to. Each solution is
            // then recalculated on a fresh clone of the original with Evbetotyp set to that
            // solution's type. keineLösung from the search gives an empty list and other search
            // errors propagate. A failing recalculation only drops that candidate.
            if (tauscher == null)
            {
                throw new ArgumentNullException("tauscher");
            }

            var clone = tauscher.Clone();

            try
            {
                Berechnen(clone);
            }
            catch (WinpolyException e)
            {
                if (e.ExceptionTypeAsInt32 == (int) WinpolyExceptionType.keineLösung)
                {
                    return new List<HE>();
                }
                throw;
            }

            if (clone.Lösungen.Count == 0)
            {
                return new List<HE>();
            }
            else
            {
                var result = new List<HE>();
                foreach (Lösung winpolyErgebnis in clone.Lösungen)
                {
                    // Exakte Berechnungen durchführen
                    HE visualErgebnis = tauscher.Clone();
                    visualErgebnis.Lösungen.Clear();
                    visualErgebnis.Evbetotyp = winpolyErgebnis.Typ;
                    try
                    {
                        Berechnen(visualErgebnis);
                        if (visualErgebnis.HatLösung)
                        {
                            result.Add(visualErgebnis);
                        }
                    }
                        // ReSharper disable once EmptyGeneralCatchClause
                    catch (Exception)
                    {
                        // nichts passiert, einfach da das vergleichen nur eine hilfestellung ist.
                        // wenn es mal zu Problemen mit dem Generieren kommt muss auch aufgerufende Methode angepasst werden.
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Gegen Stromer berechnen
        /// </summary>
        private static void GegenströmerBerechnen(HE tauscher, PWTTypKonstanten konstanten)
        {
            // Two exchangers in series, solved twice on clones: once dry, giving rueckw1, and once
            // with the real humidities, giving rueckw2. After capping, pressure losses and areas
            // are summed from the dry pair, and outlet values, condensate and power are recomputed
            // on the HE. The per-exchanger step reads p and h, which both callers set with
            // BerechneTheoretischeWirkungsgrade beforehand. Baulänge doubles for the two blocks.
            HE T1 = tauscher.Clone(), T2 = tauscher.Clone();
            double rwz, r3fz;

            GegenströmerRückwärmzahlUndRückFeuchtzahlBerechnen(T1, T2, konstanten, true, out rwz, out r3fz);

            tauscher.rueckw1 = rwz;
            HE T3F = tauscher.Clone(), T4F = tauscher.Clone();
            double r3wz, rfz;
            GegenströmerRückwärmzahlUndRückFeuchtzahlBerechnen(T3F, T4F, konstanten, false, out r3wz, out rfz);
            tauscher.rueckw2 = r3wz;
            TauscherAusgeben("T1 Feucht", T3F);
            TauscherAusgeben("T2 Feucht", T4F);

            Rueckw1UndRueckw2Limitieren(tauscher);

            tauscher.DruckverlustAbluft = T1.DruckverlustAbluft + T2.DruckverlustAbluft;
            tauscher.DruckverlustAussenluft = T1.DruckverlustAussenluft + T2.DruckverlustAussenluft;
            tauscher.StandardDruckverlustAbluft = T1.StandardDruckverlustAbluft + T2.StandardDruckverlustAbluft;
            tauscher.StandardDruckverlustAussenluft = T1.StandardDruckverlustAussenluft + T2.StandardDruckverlustAussenluft;
            tauscher.oberfl = T1.oberfl + T2.oberfl;
            tauscher.heizfl = T1.heizfl + T2.heizfl;
            bool istBerechnunrOhneRfzNotwendig = false;
            // For IstVapoblocProdukt the humid-pass RFZ is kept, and BerechneAustrittsWerte is
            // told not to recompute it.
            if (tauscher.IstVapoblocProdukt)
            {
                tauscher.RFZ = rfz;
                istBerechnunrOhneRfzNotwendig = true;
            }

            BerechneAustrittsWerte(tauscher, istBerechnunrOhneRfzNotwendig);
            BerechneRWZAussenluft(tauscher);
            BerechneKondensation(tauscher);
            BerechneLeistung(tauscher);

            tauscher.v1 = T1.v1;
            tauscher.v2 = T1.v2;

            tauscher.Baulänge = 2 * tauscher.Baulänge;
        }

        /// <param name="T1">Erster Tauscher der Gegenstromanordnung.</param>
        /// <param name="T2">Zweiter Tauscher der Gegenstromanordnung.</param>
        /// <param name="konstanten"></param>
        /// <param name="trockenBerechnen"></param>
        /// <param name="rwz"></param>
        /// <param name="rfz"></param>
        /// <exception cref="WinpolyException"></exception>
        private static void GegenströmerRückwärmzahlUndRückFeuchtzahlBerechnen(HE T1, HE T2, PWTTypKonstanten konstanten, bool trockenBerechnen, out double rwz, out double rfz)
        {
            // Clears the pair flag on both clones so code that reads it treats each as a single
            // exchanger. Then T1 is solved and its exhaust outlet becomes T2's exhaust inlet. T2
            // is solved and its outside-air outlet becomes T1's outside-air inlet, until
            // temperature and enthalpy both change by less than 0.005 % relative.
            T1.ZweiTauscherImGegensinn = false;
            T2.ZweiTauscherImGegensinn = false;
            bool kühlen = IstKühlgerät(T1);
            if (trockenBerechnen)
            {
                T1.Feuchte11 = 0;
                T1.RLF11 = 0;
                T1.Feuchte21 = 0;
                T1.RLF21 = 0;
                T2.Feuchte11 = 0;
                T2.RLF11 = 0;
                T2.Feuchte21 = 0;
                T2.RLF21 = 0;
            }
            bool stop = false;
            int k = 0;
            do
            {
                k++;
                Rueckw1UndRueckw2Berechnen(T1, konstanten);
                BerechneAustrittsWerte(T1);
                T2.t11 = T1.t12;
                T2.Enth11 = T1.Enth12;
                T2.Feuchte11 = T1.Feuchte12;
                T2.RLF11 = T1.RLF12;
                Rueckw1UndRueckw2Berechnen(T2, konstanten);
                BerechneAustrittsWerte(T2);

                var vgl1 = Math.Abs((T1.t21 - T2.t22)/T1.t21);
                var vgl2 = Math.Abs((T1.Enth21 - T2.Enth22)/T1.Enth21);
                stop = vgl1 < 0.00005 && vgl2 < 0.00005;
                if (!stop)
                {
                    T1.t21 = T2.t22;
                    T1.Enth21 = T2.Enth22;
                    T1.Feuchte21 = T2.Feuchte22;
                    T1.RLF21 = T2.RLF22;
                }
            } while (!stop);

            double t12Gegenstrom = T1.t22;
            double t22Gegenstrom = T1.t11;
            double t11Gegenstrom = T2.t21;
            double uVerhältnis = T1.MasseAussenluft/T1.MasseFortluft;
            if (kühlen)
            {
                uVerhältnis = 1/uVerhältnis;
            }
            // Combined effectiveness of two stages: (ε1 + ε2 − (1+u)ε1ε2)/(1 − uε1ε2), with u the
            // mass ratio outside/exhaust when heating and its inverse when cooling. E.g. ε1 = ε2 =
            // 0.5 and u = 1 give (1 − 0.5)/(1 − 0.25) ≈ 0.667.
            rwz = (T1.rueckw2 + T2.rueckw2 - (1 + uVerhältnis)*T1.rueckw2*T2.rueckw2)/(1 - uVerhältnis*T1.rueckw2*T2.rueckw2);
            rfz = (T1.RFZ + T2.RFZ - (1 + uVerhältnis)*T1.RFZ*T2.RFZ)/(1 - uVerhältnis*T1.RFZ*T2.RFZ);
        }

        private static void TauscherAusgeben(string name, HE tauscher)
        {
        }

        /// <summary>
        /// Starting bypass width for BerechneBypass: 30 % of the active width, rounded, or the
        /// minimum if that is larger; e.g. 1000 gives 300, while 300 gives 90 and becomes 105 for a
        /// side bypass with damper.
        /// </summary>
        private static double StartbreiteBypass(HE tauscher)
        {
            double st1 = 0.3*tauscher.AktiveBreite;
            double min = HoleMinBypassBreite(!tauscher.BypassOhneKlappe, tauscher.BypassMitte, tauscher.Blockmaterial, BypassTypen.BypasslängeTyp.Berechnet);
            if (st1 < min)
            {
                return min;
            }
            return Math.Round(st1, 0);
        }

        /// <summary>
        /// Minimum bypass width: 80 for plastic blocks, 70 without damper, 70 for an entered length
        /// by a special user, 130 for a middle bypass, else 105. IstEvbetoBenutzer makes any caller
        /// a special user.
        /// </summary>
        internal static double HoleMinBypassBreite(bool mitKlappe, bool istBypassMitte, PlattentauscherTypen.Blockmaterial blockmaterial, BypassTypen.BypasslängeTyp längenTyp, bool spezialBenutzer = false)
        {
            if (AllgemeineParameter.IstEvbetoBenutzer())
            {
                spezialBenutzer = true;
            }

            if (PlattentauscherTypen.IstKunststoffBlock(blockmaterial))
            {
                return 80; //Kunststofftypen
            }
            if (mitKlappe == false)
            {
                return 70;
            }
            if (längenTyp == BypassTypen.BypasslängeTyp.Erfasst & spezialBenutzer)
            {
                // für Spezialbenutzer muss die erfasste Bypassbreite fest sein, also nicht höher
                return 70;
            }
            if (istBypassMitte)
            {
                return 130;
            }
            return 105;
        }

        /// <summary>
        /// Widens search hits to edge codes for the exact pass. Plastic blocks get every edge
        /// listed for the spacing. Other blocks get all valid edges from the hit's edge minus 13
        /// (or from 1 when that edge is 13 or less) up to 42. E.g. "0909.20" gives "0909.07" to
        /// "0909.42" as far as KanteGültig allows. Duplicates across hits are kept.
        /// </summary>
        private static void k_werte(HE p, List<string> aSource1, List<string> aSource2)
        {
            if (PlattentauscherTypen.IstKunststoffBlock(p.Blockmaterial))
            {
                foreach (string s in aSource1)
                {
                    if (!string.IsNullOrEmpty(s))
                    {
                        int abstand = int.Parse(s.Substring(0, 2));
                        foreach (int l in Kunststofftypen.HoleKantenFürAbstand(abstand))
                        {
                            aSource2.Add(s.Substring(0, 5) + l.ToString().PadLeft(2, '0'));
                        }
                    }
                }
            }
            else
            {
                aSource2.Clear();
                const int delta = 3;
                foreach (string s in aSource1)
                {
                    int kl = int.Parse(s.Substring(5, 2));
                    int min;
                    if (kl - 10 > delta)
                    {
                        min = kl - 10 - delta;
                    }
                    else
                    {
                        min = 1;
                    }
                    const int max = 42;
                    for (int i = min; i <= max; i++)
                    {
                        if (p.KanteGültig(i))
                        {
                            string ts = s.Substring(0, 5) + i.ToString().PadLeft(2, '0');
                            aSource2.Add(ts);
                        }
                    }
                }
            }
        }
      
        /// <summary>
        /// Unpacks the pressure-loss constants of both sides.
        /// </summary>
        private static bool BerechneDruckverlust(HE tauscher, PWTTypKonstanten konstantenFL, PWTTypKonstanten konstantenAL, bool throwException)
        {
            return BerechneDruckverlust(tauscher, konstantenFL.aP, konstantenAL.aP, konstantenFL.eP, konstantenAL.eP, throwException);
        }

        /// <summary>
        /// Actual losses use inlet densities and gap speeds; standard losses use density 1.2 and
        /// speeds from mass/1.2. Special types adopt the actual losses as limits and always pass.
        /// With lDruckTest the limits are halved for a two-exchanger pair, and NennVolumen compares
        /// standard losses. A side above 1.1 × its limit fails. When both losses are equal within
        /// 0.0001, a side below limit / nTeilDruck also fails, so limit 200 with nTeilDruck 3
        /// accepts 66.7..220.
        /// </summary>
        private static bool BerechneDruckverlust(HE tauscher, double aPFL, double aPAL, double ePFL, double ePAL, bool throwException)
        {
            double p3 = tauscher.kantl/1000;
            tauscher.DruckverlustAbluft = BerechneTauscherDruckverlust(aPFL, ePFL, tauscher.rhoEAIn, tauscher.v1, p3);
            tauscher.DruckverlustAussenluft = BerechneTauscherDruckverlust(aPAL, ePAL, tauscher.rhoSAIn, tauscher.v2, p3);
            double p4 = tauscher.AktiveBreite/1000/(tauscher.PlattenabstandS1 + tauscher.PlattenabstandS2);
            double p5 = tauscher.MasseFortluft/1.2/(p4*tauscher.PlattenabstandS1*(tauscher.kantl/1000));
            double p6 = tauscher.MasseAussenluft/1.2/(p4*tauscher.PlattenabstandS2*(tauscher.kantl/1000));
            tauscher.StandardDruckverlustAbluft = BerechneTauscherDruckverlust(aPFL, ePFL, 1.2, p5, p3);
            tauscher.StandardDruckverlustAussenluft = BerechneTauscherDruckverlust(aPAL, ePAL, 1.2, p6, p3);

            if (tauscher.Spezialtyp)
            {
                tauscher.maxPrLossEA = tauscher.DruckverlustAbluft;
                tauscher.maxPrLossSA = tauscher.DruckverlustAussenluft;
                return true;
            }
            if (tauscher.lDruckTest)
            {
                bool p7 = true;
                double p8 = tauscher.maxPrLossEA;
                double p9 = tauscher.maxPrLossSA;
                if (tauscher.ZweiTauscherImGegensinn)
                {
                    p8 = p8/2;
                    p9 = p9/2;
                }
                double druckverlustVergleichAbluft;
                double druckverlustVergleichAussenluft;
                if (tauscher.Methode == AllgemeineTypen.VolumenstromTyp.NennVolumen)
                {
                    druckverlustVergleichAbluft = tauscher.StandardDruckverlustAbluft;
                    druckverlustVergleichAussenluft = tauscher.StandardDruckverlustAussenluft;
                }
                else
                {
                    druckverlustVergleichAbluft = tauscher.DruckverlustAbluft;
                    druckverlustVergleichAussenluft = tauscher.DruckverlustAussenluft;
                }
                if (Math.Abs(druckverlustVergleichAbluft - druckverlustVergleichAussenluft) < 0.0001)
                {
                    if (1.1*p8 < druckverlustVergleichAbluft | 1.1*p9 < druckverlustVergleichAussenluft | druckverlustVergleichAbluft < p8/tauscher.nTeilDruck ||druckverlustVergleichAussenluft < p9/tauscher.nTeilDruck)
                    {
                        p7 = false;
                    }
                }
                else
                {
                    if (1.1*p8 < druckverlustVergleichAbluft || 1.1*p9 < druckverlustVergleichAussenluft)
                    {
                        p7 = false;
                    }
                }
                if (!p7)
                {
                    if (throwException)
                    {
                        throw new WinpolyException(WinpolyExceptionType.DruckverlustZuGross);
                    }
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Pressure loss = aP × ρ × v^eP × L, e.g. aP 2, ρ 1.2, v 2, eP 1.5 and L 0.6 give about
        /// 4.07.
        /// </summary>
        internal static double BerechneTauscherDruckverlust(double aP, double eP, double rho, double v, double kantenlänge_m)
        {
            return aP * rho * Math.Pow(v, eP) * kantenlänge_m;
        }

        /// <summary>
        /// Both gap speeds must lie within 0.5..20 inclusive; the first failing side decides the
        /// exception type.
        /// </summary>
        private static bool TestSpaltgeschwindikeit(HE p, bool throwException)
        {
            double c = 20;
            if (p.v1 > c)
            {
                if (throwException)
                {
                    throw new WinpolyException(WinpolyExceptionType.AnströmgeschwindikeitZuGross);
                }
                return false;
            }
            if (p.v1 < 0.5)
            {
                if (throwException)
                {
                    throw new WinpolyException(WinpolyExceptionType.AnströmVzuKlein);
                }
                return false;
            }
            if (p.v2 > c)
            {
                if (throwException)
                {
                    throw new WinpolyException(WinpolyExceptionType.AnströmgeschwindikeitZuGross);
                }
                return false;
            }
            else if (p.v2 < 0.5)
            {
                if (throwException)
                {
                    throw new WinpolyException(WinpolyExceptionType.AnströmVzuKlein);
                }
                return false;
            }
            return true;
        }

        private static double Rueckw1UndRueckw2Berechnen(HE tauscher, PWTTypKonstanten konstanten)
        {
            // Dry effectiveness rueckw1 = p × h. Humid rueckw2 = rueckw1 × a factor built from the
            // inlet RLF (outside air when cooling, exhaust when heating) and log10 of the inlet
            // temperature difference. With RLF 57 and a difference of 10^1.5 ≈ 31.6 both terms
            // vanish and the factor is RWZ2_fk. Both values are capped and rueckw2 is returned.
            double p3 = tauscher.t11 - tauscher.t21;
            double p4 = tauscher.h;
            double p5 = (IstKühlgerät(tauscher) ? tauscher.RLF21 : tauscher.RLF11) - RWZ2_DeltaRelHeaIn;
            if (p3 < 0)
            {
                p3 = -p3;
            }
            // A zero difference is replaced by 1 so the logarithm stays finite.
            if (p3 == 0)
            {
                p3 = 1;
            }
            double p6 = Math.Log10(p3) - 1.5;
            double p7 = RWZ2_aa*p5;
            double p8 = RWZ2_bb*p6;
            double p9 = 0.0000249670200000000*p5*p5;
            double p10 = RWZ2_dd*p5*p6;
            double p11 = RWZ2_ee*p6*p6;
            double p5a = RWZ2_fk + p7 + p8 + p9 + p10 - p11;
            // Below RLF 10 the factor is 1, and a factor below 1 becomes 1.00001.
            if (IstKühlgerät(tauscher))
            {
                if (tauscher.RLF21 < 10)
                {
                    p5a = 1;
                }
            }
            else if (tauscher.RLF11 < 10)
            {
                p5a = 1;
            }
            if (p5a < 1)
            {
                p5a = 1.00001;
            }
            // Only the fractional part is scaled by fkFaktor, e.g. 1.2 with fkFaktor 0.5 becomes
            // 1.1.
            p5a = Math.Truncate(p5a) + (p5a - Math.Truncate(p5a))*konstanten.fkFaktor;
            tauscher.rueckw1 = tauscher.p*p4;
            tauscher.rueckw2 = tauscher.rueckw1*p5a;
            Rueckw1UndRueckw2Limitieren(tauscher);
            return tauscher.rueckw2;
        }

        /// <summary>
        /// Pattern match of a customer-factor row against "W" + type ("WBY" + type with bypass),
        /// with "-" + category appended when given. Each filter character must equal the
        /// candidate's or be "?". A filter longer than the candidate fails and a shorter one
        /// matches as prefix, so "W0909.??" matches "W0909.20". A category requires a filter
        /// containing "-".
        /// </summary>
        private static bool Filtervergleich(bool mitBypass, string cTyp, string typFilter, string typKategorie)
        {
            if (string.IsNullOrEmpty(cTyp) || string.IsNullOrEmpty(typFilter))
            {
                return false;
            }
            if (!string.IsNullOrEmpty(typKategorie) && !typFilter.Contains("-")) //Filter ist nur für Kuststofftypen und Bypass relevant.
            {
                return false;
            }

            string d1 = "";
            if (mitBypass)
            {
                d1 = "WBY" + cTyp;
            }
            else
            {
                d1 = "W" + cTyp;
            }
            if (!string.IsNullOrEmpty(typKategorie))
            {
                d1 = d1 + "-" + typKategorie; //Bypassfilter -ALU oder -BLOCKMATERIALL - etc.
            }

            for (int i = 0; i < typFilter.Length; i++)
            {
                if (i < d1.Length)
                {
                    if ((typFilter.Substring(i, 1) != "?") && (typFilter.Substring(i, 1) != d1.Substring(i, 1)))
                        // ist k leer oder niht gleich ist dann nicht gleich
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Reihenentwicklung für die Berechnung der Rückwärmzahl
        /// </summary>
        /// <param name="nC"></param>
        /// <param name="nG"></param>
        /// <returns></returns>
        internal static double x0_fkt(double nC, double nG)
        {
            // Double series Σi nG^i/i! · Σj>i (j−i)·nC^j/j!, at most 101 terms each; q9Arr[i]
            // builds up to j! as j grows. Each inner sum stops when a term falls to 1/10000 of its
            // partial sum, and the outer sum likewise. BerechneTheoretischeWirkungsgrade uses the
            // result for p.
            double q4 = 0;
            double q5 = 0;
            double q6 = 0;
            double q7 = 0;
            var q8Arr = new double[101];
            var q9Arr = new double[101];
            for (int i = 0; i <= 100; i++)
            {
                q6 = 0;
                if (i > 0)
                {
                    q8Arr[i] = q8Arr[i - 1]*i;
                }
                else
                {
                    q8Arr[i] = 1;
                }
                q9Arr[i] = q8Arr[i];
                for (int j = i + 1; j <= 100; j++)
                {
                    q9Arr[i] = q9Arr[i]*j;
                    q7 = Math.Pow(nC, j)*(j - i)/q9Arr[i];
                    q6 = q6 + q7;
                    if (q7 <= q6/10000)
                    {
                        break;
                    }
                }
                if (i > 0)
                {
                    q5 = q6*Math.Pow(nG, i)/q8Arr[i];
                }
                else
                {
                    q5 = q6*Math.Pow(nG, i);
                }
                q4 = q4 + q5;
                if (q5 <= q4/10000)
                {
                    break;
                }
            }
            double x0FktReturn = q4;
            return x0FktReturn;
        }

        /// <summary>
        /// Parses both spacing codes and the edge code, e.g. "0910.20" gives 9, 10 and 20, and
        /// fetches each side's constants. The series key is CA by default, PP for plastic, VB for
        /// IstVapoblocProdukt, and AN for series AN or Softcool. Any lookup failure becomes
        /// KeinEvbetoStandard.
        /// </summary>
        private static void HoleKonstanten(string typ, HE tauscher, out PWTTypKonstanten konstantenFL, out PWTTypKonstanten konstantenAL)
        {
            int nt1 = int.Parse(typ.Substring(0, 2), CultureInfo.InvariantCulture); //Plattenabstand abluft
            int nt2 = int.Parse(typ.Substring(2, 2), CultureInfo.InvariantCulture); //Plattenabstand aussenluft
            int nKl = int.Parse(typ.Substring(5, 2), CultureInfo.InvariantCulture); //kantenlängetyp abluft
            string bauReihe = "CA";
            if (PlattentauscherTypen.IstKunststoffBlock(tauscher.Blockmaterial))
            {
                bauReihe = "PP";
            }
            else if (tauscher.IstVapoblocProdukt)
            {
                bauReihe = "VB";
            }
            else if (tauscher.Baureihe == PlattentauscherTypen.Baureihe.AN)
            {
                bauReihe = "AN";
            }
            else if(tauscher.IstSoftcoolProdukt)
            {
                bauReihe = "AN";
            }
            try
            {
                konstantenFL = PWTTechnischeKonstanten.HoleTypKonstanten(nt1, nKl, bauReihe);
            }
            catch
            {
                throw new WinpolyException(WinpolyExceptionType.KeinEvbetoStandard);
            }
            try
            {
                konstantenAL = PWTTechnischeKonstanten.HoleTypKonstanten(nt2, nKl, bauReihe);
            }
            catch
            {
                throw new WinpolyException(WinpolyExceptionType.KeinEvbetoStandard);
            }
        }

        /// <summary>
        /// Parses the spacing codes at positions 0–3 and converts them for the block material.
        /// </summary>
        private static void HolePlattenabständeInMillimeter(string typ, HE tauscher, out double plattenAbstandInMillimeter1, out double plattenAbstandInMillimeter2)
        {
            int nt1 = int.Parse(typ.Substring(0, 2));
            int nt2 = int.Parse(typ.Substring(2, 2));
            HolePlattenabständeInMillimeter(nt1, nt2, tauscher.Blockmaterial, out plattenAbstandInMillimeter1, out plattenAbstandInMillimeter2);
        }

        public static void HolePlattenabständeInMillimeter(int abstandTyp1, int abstandTyp2, PlattentauscherTypen.Blockmaterial blockmaterial, out double plattenAbstandInMillimeter1, out double plattenAbstandInMillimeter2)
        {
            plattenAbstandInMillimeter1 = PlattentauscherUtilities.HolePlattenabstandInMillimenter(abstandTyp1, blockmaterial);
            plattenAbstandInMillimeter2 = PlattentauscherUtilities.HolePlattenabstandInMillimenter(abstandTyp2, blockmaterial);
        }

        /// <summary>
        /// Edge length used in the formulas: from the plastic or IstVapoblocBlock tables, otherwise
        /// edge code × 100, e.g. 20 gives 2000.
        /// </summary>
        private static double HoleKantenlängeFürBerechnung(HE tauscher, int nKl)
        {
            if (PlattentauscherTypen.IstKunststoffBlock(tauscher.Blockmaterial))
            {
                return Kunststofftypen.HoleKantenlängeFürBerechnung(nKl);
            }
            if (PlattentauscherTypen.IstVapoblocBlock(tauscher.Blockmaterial))
            {
                return VapoblocTypen.HoleKantenlängeFürBerechnung(nKl);
            }
            return 100*nKl;
        }
        
        /// <summary>
        /// Price and weight are looked up independently. A failed price sets 0 and clears currency
        /// and factor metadata; a failed weight sets 0.
        /// </summary>
        private static void BerechnePreisUndGewicht(HE tauscher, string cTyp)
        {
            string w;
            double p;
            string kundeID;
            DateTime? preisfaktorenZuletztGeändert;
            if (PreisBestimmen(cTyp, tauscher, out p, out w, out kundeID, out preisfaktorenZuletztGeändert))
            {
                tauscher.Preis = p;
                tauscher.Waehrung = w;
                tauscher.m_PreisFaktorenKundenID = kundeID;
                tauscher.m_PreisFaktorenZuletztGeändert = preisfaktorenZuletztGeändert;
            }
            else
            {
                tauscher.Preis = 0;
                tauscher.Waehrung = "";
                tauscher.m_PreisFaktorenKundenID = null;
                tauscher.m_PreisFaktorenZuletztGeändert = null;
            }
            double gewicht;
            if (GewichtBestimmen(cTyp, tauscher, out gewicht))
            {
                tauscher.Gewicht = gewicht;
            }
            else
            {
                tauscher.Gewicht = 0;
            }
        }

        /// <summary>
        /// Ohne Einschränkung der Grössen bzw. fester Vorgaben mit Teilung, unter Berücksichtigung des Bypass, aber nur wenn keine Länge vorgegeben.
        /// Schwierig zu merken
        ///  * Berechnet als erstes die AktiveBreite vom Gehäuseabzug und von der Vorgabe Bypass,
        ///  * im nächsten Methodenschritt wird dann geprüft ob es notwendig ist die AktiveBreite
        ///    wegen Teilung anzupassen bzw. mit doppelten Böden zu berechnen, wobei die Anzahl an Böden wieder angepasst wird.
        ///  * Im letzten Berechnungsschritt wird der Bypass neu berechnet, wenn geteilt wurde und die Bypasslänge nicht erfasst ist.
        /// </summary>
        /// <param name="tauscher"></param>
        /// <param name="konstantenFL"></param>
        /// <param name="konstantenAL"></param>
        /// <param name="nKl"></param>
        /// <param name="throwException"></param>
        private static void BerechneAktiveBreiteMitBypassUndTeilung(HE tauscher, PWTTypKonstanten konstantenFL, PWTTypKonstanten konstantenAL, int nKl, bool throwException)
        {
            // Edge lengths above 1400 are halved for the block-width limit, e.g. kantl 1800 gives
            // 900, and 900 × 3.5 is then capped at 2050 for standard blocks.
            double p3 = tauscher.kantl;
            if (p3 > 1400)
            {
                p3 = p3/2;
            }
            // The active width starts as Width minus the undivided flanges. An entered bypass
            // length is taken off directly; otherwise BerechneBypass sizes the bypass.
            tauscher.AktiveBreite = tauscher.Width - BerechneFlanschAbzügeOhneTeilung(tauscher);
            if (tauscher.MitBypass && tauscher.BypasslängeErfasst)
            {
                tauscher.Bypassbreite = tauscher.ErfassteBypasslänge;
                tauscher.AktiveBreite -= tauscher.Bypassbreite;
            }
            if (!tauscher.BypasslängeErfasst && tauscher.MitBypass)
            {
                BerechneBypass(tauscher, konstantenFL, konstantenAL);
            }
            // BerechneTeilung returns false only when not throwing; that case becomes
            // BreiteUngültig here as well, so search callers also see an exception.
            if (!BerechneTeilung(tauscher, nKl, p3, throwException))
            {
                throw new WinpolyException(WinpolyExceptionType.BreiteUngültig);
            }
            // After a division a computed bypass is resized: its old width is added back so
            // BerechneBypass starts from the pre-bypass width, and the new width is subtracted
            // again.
            if (tauscher.MitBypass && tauscher.mx > 0 && !tauscher.BypasslängeErfasst)
            {
                tauscher.AktiveBreite = tauscher.AktiveBreite + tauscher.Bypassbreite;
                BerechneBypass(tauscher, konstantenFL, konstantenAL);
            }
            BerechneBypassAnströmGeschwindigkeitUndDruckverlust(tauscher);
        }

        /// <summary>
        /// Bypass face speed v = flow / ((kantl/1000 − 0.05) × (bypass − frame deduction)/1000) and
        /// loss 1.35 × ρ/2 × v² on the side carrying the bypass. E.g. flow 1, kantl 1000, bypass
        /// 300 and deduction 40 give v ≈ 4.05 and a loss of about 13.3 at ρ 1.2. Without bypass
        /// only the speed is reset to 0.
        /// </summary>
        private static void BerechneBypassAnströmGeschwindigkeitUndDruckverlust(HE tauscher)
        {
            if (!tauscher.MitBypass)
            {
                tauscher.BypassAnströmGeschwindigkeit = 0;
                return;
            }
            double p4 = tauscher.kantl/1000;
            double p5 = tauscher.Bypassbreite - HoleBypassRahmenAbzug(tauscher);
            double v;
            double p6;
            if (tauscher.BypassInFortluft)
            {
                v = tauscher.GeschwindigkeitFortluft/((p4 - 0.05)*(p5/1000));
                p6 = 1.35*tauscher.rhoEAIn/2*v*v;
            }
            else
            {
                v = tauscher.GeschwindigkeitAussenluft/((p4 - 0.05)*(p5/1000));
                p6 = 1.35*tauscher.rhoSAIn/2*v*v;
            }
            tauscher.BypassAnströmGeschwindigkeit = v;
            tauscher.BypassDruckverlust = p6;
        }

        /// <summary>
        /// Searches the bypass width at which the bypass loss matches the block loss within 1 %.
        /// The bounds start at 0 and active width minus frame. A block loss below the bypass loss
        /// widens the bypass halfway to the upper bound; otherwise it narrows halfway to the last
        /// lower value. More than 30 passes throw BypassNichtMöglich. The result is rounded with
        /// the frame added, raised to the minimum and taken off the active width.
        /// </summary>
        private static void BerechneBypass(HE tauscher, PWTTypKonstanten konstantenFL, PWTTypKonstanten konstantenAL)
        {
            double rej = HoleBypassRahmenAbzug(tauscher);
            double st1 = StartbreiteBypass(tauscher);
            double bt2 = tauscher.AktiveBreite;
            double et1 = bt2 - st1 - rej; /* Min-Aktive-Breite */
            double endBreiteBypass = 0; /* Für Iterationsprogramm*/
            double kantlytart = tauscher.kantl/1000;
            bool finis = true;

            int iterierungszahl = 0;
            double globaleMaximaleAktiveBreite = bt2 - rej; //Letzte Bypass Größe die nicht angenommen wurde.

            while (finis)
            {
                iterierungszahl++;
                double helperVFDBY = 0;
                double helperStaticP = 0;
                if (tauscher.BypassInFortluft)
                {
                    // Abluft den i.d.R. kleinere Druckverlust ist - Überprüfung AL stehen dennoch im Ergebnis
                    helperVFDBY = tauscher.GeschwindigkeitFortluft/((kantlytart - 0.05)*(st1/1000));
                    // Darf nur an der Stelle neu berechnet werden falls FOL im Bypass ist. 
                    helperStaticP = (1.35*tauscher.rhoEAIn/2)*helperVFDBY*helperVFDBY;
                }
                else
                {
                    // Überprüfung ob AL im Bypass
                    helperVFDBY = tauscher.GeschwindigkeitAussenluft/((kantlytart - 0.05)*(st1/1000));
                    helperStaticP = (1.35*tauscher.rhoSAIn/2)*helperVFDBY*helperVFDBY;
                }

                helperVFDBY = (bt2 - st1 - rej)/1000/(tauscher.PlattenabstandS1 + tauscher.PlattenabstandS2);
                // v1, v2 and the losses written here are trial values;
                // BerechneSpaltgeschwindigkeit and BerechneDruckverlust overwrite them afterwards
                // in both callers.
                tauscher.v1 = tauscher.GeschwindigkeitFortluft/(helperVFDBY*tauscher.PlattenabstandS1*(tauscher.kantl/1000));
                tauscher.v2 = tauscher.GeschwindigkeitAussenluft/(helperVFDBY*tauscher.PlattenabstandS2*(tauscher.kantl/1000));

                tauscher.DruckverlustAbluft = BerechneTauscherDruckverlust(konstantenFL.aP, konstantenFL.eP, tauscher.rhoEAIn, tauscher.v1, kantlytart);
                tauscher.DruckverlustAussenluft = BerechneTauscherDruckverlust(konstantenAL.aP, konstantenAL.eP, tauscher.rhoSAIn, tauscher.v2, kantlytart);
                double p7;
                if (tauscher.BypassInFortluft)
                {
                    p7 = tauscher.DruckverlustAbluft;
                    finis = Math.Abs((tauscher.DruckverlustAbluft - helperStaticP)/helperStaticP) >= 0.01;
                }
                else
                {
                    p7 = tauscher.DruckverlustAussenluft;
                    finis = Math.Abs((tauscher.DruckverlustAussenluft - helperStaticP)/helperStaticP) >= 0.01;
                }
                if (p7 < helperStaticP)
                {
                    endBreiteBypass = st1;
                    st1 = st1 + ((globaleMaximaleAktiveBreite - st1)/2);
                }
                else
                {
                    globaleMaximaleAktiveBreite = st1;
                    st1 = st1 - ((st1 - endBreiteBypass)/2);
                }
                et1 = bt2 - st1 - rej;
                if (iterierungszahl > 30)
                {
                    throw new WinpolyException(WinpolyExceptionType.BypassNichtMöglich);
                }
            } /* Ende while */
            // The stored bypass width includes the frame deduction.
            tauscher.Bypassbreite = Math.Round(st1 + rej, 0);
            ValidiereBypassbreite(tauscher);
            tauscher.AktiveBreite = bt2 - tauscher.Bypassbreite;
        }

        /// <summary>
        /// Hole Bypassrahmenabzug: 0 bei Kunststoffblöcken oder ohne Bypass, ansonsten abhängig davon, ob der Bypass eine Klappe hat.
        /// </summary>
        /// <param name="tauscher"></param>
        /// <returns></returns>
        private static double HoleBypassRahmenAbzug(HE tauscher)
        {
            // The deduction is 40 with a damper and 25 without.
            double rej = 0;
            if (!PlattentauscherTypen.IstKunststoffBlock(tauscher.Blockmaterial) && tauscher.MitBypass)
            {
                if (tauscher.BypassOhneKlappe)
                {
                    rej = 25;
                }
                else
                {
                    rej = 40;
                }
            }
            return rej;
        }

        /// <summary>
        /// Berechnet die Austrittswerte anhand einer mittleren Temperatur (ohne Verluste).
        /// </summary>
        /// <param name="tauscher">Tauscherklasse</param>
        /// <param name="rfzNichtBerechnen">
        /// Soll Rückfeuchtzahl nicht berechnet werden. 
        /// Nur in Situationen benutzen wo die Rückfeuchtzahl bereits gesetzt ist.
        /// Vapobloc-Tauscher nutzen die Rückfeuchtzahl für die Berechnung von Ziel-Enthalpy (Feuchte und Temperatur).
        /// </param>
        private static void BerechneAustrittsWerte(HE tauscher, bool rfzNichtBerechnen = false)
        {
            bool kühlen = IstKühlgerät(tauscher);
            if (!rfzNichtBerechnen)
            {
                BerechneRückfeuchtzahl(tauscher); // Nur für Vapobloc der sich sonst wirklich wie ein normaler Tauscher Verhält
            }
            // Heating: dry outlet t22Trocken = t21 + rueckw1 × (t11 − t21), e.g. 22 and −5 with
            // 0.7 give 13.9. The actual outlet uses rueckw2, except for IstVapoblocProdukt, which
            // keeps the dry value.
            if (!kühlen) //heizen 
            {
                tauscher.t22Trocken = (tauscher.t11 - tauscher.t21)*tauscher.rueckw1 + tauscher.t21; // Bevor die Feinstellung von Vapobloc vorgenommmen wird muss die trockene Temperatur berechnet werden (für VO2 Vapobloc)
                if (!tauscher.IstVapoblocProdukt)
                {
                    tauscher.t22 = (tauscher.t11 - tauscher.t21)*tauscher.rueckw2 + tauscher.t21;
                }
                else
                {
                    tauscher.t22 = tauscher.t22Trocken; // Da die "Timperatur" RWZ nicht definiert ist wird die trockene temperatur als Basis gewählt
                }

                // The outside-air outlet humidity is the adjusted inlet humidity, capped at
                // saturation at t22 and floored at 0. Reaching saturation pins RLF22 to 100 and
                // recomputes RFZ from the capped value.
                double feibigkc11A = HoleGerechneteFeuchte21(tauscher);
                double curfeo11Feibigkc11B = tauscher.HX.FeuchteBerechnenAusTempUndRLF(tauscher.t22, 100);
                tauscher.Feuchte22 = Math.Max(0, Math.Min(feibigkc11A, curfeo11Feibigkc11B));

                tauscher.Enth22 = tauscher.HX.EnthalpieAusTempUndFeuchte(tauscher.t22, tauscher.Feuchte22);

                if (tauscher.Feuchte22 == curfeo11Feibigkc11B && tauscher.Feuchte22 != 0) // Falls max Feuchte erreicht wird dann eindeutige rlf 100
                    {
                    tauscher.RLF22 = 100;
                    tauscher.RFZ = Math.Abs((tauscher.Feuchte21 - tauscher.Feuchte22)/(tauscher.Feuchte21 - tauscher.Feuchte11));
                }
                else
                {
                    tauscher.RLF22 = tauscher.HX.RLFAusTempUndFeuchte(tauscher.t22, tauscher.Feuchte22);
                }

                double feibigkc11 = HoleGerechneteFeuchte11(tauscher);

                // Energy balance: the exhaust loses the outside-air enthalpy gain divided by the
                // mass ratio h.
                double delta_enth22 = (tauscher.Enth22 - tauscher.Enth21)/tauscher.h;
                tauscher.Enth12 = tauscher.Enth11 - delta_enth22;
                // Exhaust above 100 is treated as dry: RLF and humidity 0, temperature from
                // rueckw1/h.
                if (tauscher.t11 > 100)
                {
                    tauscher.RLF12 = 0;
                    tauscher.t12 = (tauscher.t21 - tauscher.t11)/tauscher.h*tauscher.rueckw1 + tauscher.t11;
                    tauscher.Feuchte12 = 0;
                }
                else
                {
                    tauscher.RLF12 = tauscher.HX.RLFBerechnenAusEnthalpieUndFeuchte(tauscher.Enth12, feibigkc11);
                    if (tauscher.RLF12 < 100)
                    {
                        // The exhaust does not condense (RLF below 100), so the humid factor does
                        // not apply. rueckw2 is set to rueckw1 and the whole method reruns once;
                        // on the rerun both are equal and this branch is not taken again.
                        if (Math.Abs(tauscher.rueckw1 - tauscher.rueckw2) > 0.0001)
                        {
                            tauscher.rueckw2 = tauscher.rueckw1;
                            BerechneAustrittsWerte(tauscher, rfzNichtBerechnen);
                            return;
                        }
                        tauscher.t12 = (tauscher.t21 - tauscher.t11)/tauscher.h*tauscher.rueckw1 + tauscher.t11;
                        tauscher.Feuchte12 = feibigkc11;
                    }
                    else
                    {
                        // Condensing exhaust: temperature and humidity follow from its enthalpy at
                        // the computed RLF.
                        tauscher.t12 = tauscher.HX.TemperaturBerechnenAusEnthalpieUndRLF(tauscher.Enth12, tauscher.RLF12);
                        tauscher.Feuchte12 = tauscher.HX.FeuchteBerechnenAusTempUndRLF(tauscher.t12, tauscher.RLF12);
                    }
                }
            }
            else //kühlen
            {
                // Cooling mirrors heating with the streams swapped: the exhaust outlet comes from
                // the effectiveness, the outside air from the energy balance, and the outside air
                // is the stream that may condense and trigger the single rerun.
                double t12Helper = (tauscher.t21 - tauscher.t11)*tauscher.rueckw1 + tauscher.t11;
                if (!tauscher.IstVapoblocProdukt)
                {
                    tauscher.t12 = (tauscher.t21 - tauscher.t11)*tauscher.rueckw2 + tauscher.t11;
                }
                else
                {
                    tauscher.t12 = t12Helper;
                }

                double feibigkc11A = HoleGerechneteFeuchte11(tauscher);
                double curfeo11Feibigkc11B = tauscher.HX.FeuchteBerechnenAusTempUndRLF(tauscher.t12, 100);
                tauscher.Feuchte12 = Math.Max(0, Math.Min(feibigkc11A, curfeo11Feibigkc11B));
                if (tauscher.Feuchte12 == curfeo11Feibigkc11B && tauscher.Feuchte12 != 0) // Falls max Feuchte erreicht wird dann eindeutige rlf 100
                    {
                    tauscher.RLF12 = 100;
                    tauscher.RFZ = Math.Abs((tauscher.Feuchte11 - tauscher.Feuchte12)/(tauscher.Feuchte21 - tauscher.Feuchte11));
                }
                else
                {
                    tauscher.RLF12 = tauscher.HX.RLFAusTempUndFeuchte(tauscher.t12, tauscher.Feuchte12);
                }
                tauscher.Enth12 = tauscher.HX.EnthalpieAusTempUndFeuchte(tauscher.t12, tauscher.Feuchte12);
                double feibigkc21 = HoleGerechneteFeuchte21(tauscher);
                double delta_enth22 = (tauscher.Enth12 - tauscher.Enth11)/tauscher.h;
                tauscher.Enth22 = tauscher.Enth21 - delta_enth22;

                tauscher.t22Trocken = (tauscher.t11 - tauscher.t21)/tauscher.h*tauscher.rueckw1 + tauscher.t21; // Trockene Temperatur für Feinzinrichtung VO2 Vapobloc
                if (tauscher.t21 > 100)
                {
                    tauscher.RLF22 = 0;
                    tauscher.t22 = (tauscher.t11 - tauscher.t21)/tauscher.h*tauscher.rueckw2 + tauscher.t21;
                    tauscher.Feuchte22 = 0;
                }
                else
                {
                    double rlf = tauscher.HX.RLFBerechnenAusEnthalpieUndFeuchte(tauscher.Enth22, feibigkc21);
                    if (rlf < 100)
                    {
                        if (Math.Abs(tauscher.rueckw1 - tauscher.rueckw2) > 0.0001)
                        {
                            tauscher.rueckw2 = tauscher.rueckw1;
                            BerechneAustrittsWerte(tauscher, rfzNichtBerechnen);
                            return;
                        }
                        tauscher.RLF22 = rlf;
                        tauscher.t22 = (tauscher.t11 - tauscher.t21)/tauscher.h*tauscher.rueckw1 + tauscher.t21;
                        tauscher.Feuchte22 = feibigkc21;
                    }
                    else
                    {
                        tauscher.RLF22 = rlf;
                        tauscher.t22 = tauscher.HX.TemperaturBerechnenAusEnthalpieUndRLF(tauscher.Enth22, tauscher.RLF22);
                        tauscher.Feuchte22 = tauscher.HX.FeuchteBerechnenAusTempUndRLF(tauscher.t22, tauscher.RLF22);
                    }
                }
            }
            // With equal inlet humidities RFZ is marked NaN; HoleGerechneteFeuchte21 then returns
            // the inlet humidity unchanged.
            if (tauscher.IstVapoblocProdukt && tauscher.Feuchte11 == tauscher.Feuchte21) // Zustandsgleichgewicht
            {
                tauscher.RFZ = double.NaN;
            }

            // Percentages and wet-bulb temperatures are derived from the final outlet states.
            BerechneRWZAussenluft(tauscher);
            BerechneRFZAussenluft(tauscher);
            tauscher.FeuchtTemperatur12 = tauscher.HX.FeuchtTemperaturBeiTrockenTemperaturUndAbsoluterFeuchte(tauscher.t12, tauscher.Feuchte12);
            tauscher.FeuchtTemperatur22 = tauscher.HX.FeuchtTemperaturBeiTrockenTemperaturUndAbsoluterFeuchte(tauscher.t22, tauscher.Feuchte22);
        }

        /// <summary>
        /// Berechnet die Rückwärmezahl von der Aussenluft.
        /// </summary>
        /// <param name="tauscher">Der zu analysierende Tauscher.</param>
        private static void BerechneRWZAussenluft(HE tauscher)
        {
            // Share of the possible outside-air temperature change, humid and dry, in percent;
            // 13.9 between −5 and 22 gives 70. Berechnen rejects t11 = t21, which would divide by
            // zero.
            tauscher.RWZ_AUL_Feucht = (tauscher.t22 - tauscher.t21)/(tauscher.t11 - tauscher.t21)*100;
            tauscher.RWZ_AUL_Trocken = (tauscher.t22Trocken - tauscher.t21)/(tauscher.t11 - tauscher.t21)*100;
        }

        /// <summary>
        /// Berechnet die Rückfeuchtzahl von der Aussenluft.
        /// </summary>
        /// <param name="tauscher">Der zu analysierende Tauscher.</param>
        private static void BerechneRFZAussenluft(HE tauscher)
        {
            // Humidity share of the outside air in percent, only for IstVapoblocProdukt; other HEs
            // keep their previous RFZ_AUL.
            if (tauscher.IstVapoblocProdukt)
            {
                tauscher.RFZ_AUL = (tauscher.Feuchte22 - tauscher.Feuchte21)/(tauscher.Feuchte11 - tauscher.Feuchte21)*100;
            }
        }

        /// <summary>
        /// For IstVapoblocProdukt only, RFZ comes from the spacing type, the edge code at positions
        /// 5–6 of cTyp (so cTyp must already hold a full type), the active width and both inlet
        /// streams. Other blocks keep their RFZ.
        /// </summary>
        private static void BerechneRückfeuchtzahl(HE tauscher)
        {
            if (tauscher.IstVapoblocProdukt)
            {
                int rfzTauscherArt = int.Parse(tauscher.cTyp.Substring(5, 2));
                VapoblocFeuchteKonstanten.VapoblocLuftstrom aussenluftstromParameter = new VapoblocFeuchteKonstanten.VapoblocLuftstrom(tauscher.MasseAussenluft, tauscher.RLF21, tauscher.t21, tauscher.Level);
                VapoblocFeuchteKonstanten.VapoblocLuftstrom fortluftParameter = new VapoblocFeuchteKonstanten.VapoblocLuftstrom(tauscher.MasseFortluft, tauscher.RLF11, tauscher.t11, tauscher.Level);
                int abstand = tauscher.AbluftAbstandTyp;
                tauscher.RFZ = VapoblocFeuchteKonstanten.BerechneRückfeuchtzahl(abstand, rfzTauscherArt, tauscher.AktiveBreite, aussenluftstromParameter, fortluftParameter);
            }
        }

        /// <summary>
        /// wenn rfz benutzt wird, muss Feuchte/Enthalpie auf der Gegenstromseite korrigiert werden (mehr Feuchte als ohne Rfz wenn Kühlen / weniger wenn Heizen)
        /// </summary>
        /// <param name="tauscher"></param>
        /// <returns></returns>
        private static double HoleGerechneteFeuchte11(HE tauscher)
        {
            // Adjusted exhaust inlet humidity F11 − (F11 − F21)/h1 × RFZ, with h1 = h when heating
            // and 1 when cooling; 8 and 2 with h 1 and RFZ 0.5 give 5. Other blocks use Feuchte11
            // unchanged.
            if (tauscher.IstVapoblocProdukt)
            {
                double h1 = IstKühlgerät(tauscher) ? 1 : tauscher.h;
                double deltaFeuchte = (tauscher.Feuchte11 - tauscher.Feuchte21)/h1;
                double maxWäremeübertragung = tauscher.Feuchte11 - deltaFeuchte*tauscher.RFZ;
                return maxWäremeübertragung;
            }
            return tauscher.Feuchte11;
        }

        /// <summary>
        /// Adjusted outside-air humidity F21 + (F11 − F21)/h1 × RFZ, with h1 = h when cooling and 1
        /// when heating; a NaN RFZ leaves F21 unchanged.
        /// </summary>
        private static double HoleGerechneteFeuchte21(HE tauscher)
        {
            if (tauscher.IstVapoblocProdukt)
            {
                double h1 = IstKühlgerät(tauscher) ? tauscher.h : 1;
                double feuchtigkeitsAustausch = (tauscher.Feuchte11 - tauscher.Feuchte21)/h1;
                if (!double.IsNaN(tauscher.RFZ))
                {
                    double feuchteAmEintrittStattischenKondensator = tauscher.Feuchte21 + feuchtigkeitsAustausch*tauscher.RFZ;
                    return feuchteAmEintrittStattischenKondensator;
                }
                else
                {
                    return tauscher.Feuchte21;
                }
            }
            return tauscher.Feuchte21;
        }

        /// <summary>
        /// Cooling when the exhaust inlet is colder than the outside air. Equal temperatures would
        /// count as heating, but Berechnen rejects them.
        /// </summary>
        public static bool IstKühlgerät(HE tauscher)
        {
            return tauscher.t11 < tauscher.t21;
        }

        /// <summary>
        /// Gap speed per side = per-second flow / ((active width/1000)/(S1 + S2) × own spacing ×
        /// kantl/1000), followed by the range test.
        /// </summary>
        private static bool BerechneSpaltgeschwindigkeit(HE tauscher, bool throwException)
        {
            double h4 = tauscher.AktiveBreite/1000/(tauscher.PlattenabstandS1 + tauscher.PlattenabstandS2);
            tauscher.v1 = tauscher.GeschwindigkeitFortluft/(h4*tauscher.PlattenabstandS1*(tauscher.kantl/1000));
            tauscher.v2 = tauscher.GeschwindigkeitAussenluft/(h4*tauscher.PlattenabstandS2*(tauscher.kantl/1000));
            return TestSpaltgeschwindikeit(tauscher, throwException);
        }

        /// <summary>
        /// Face speeds of both streams over one shared area, active width × edge length (both
        /// /1000): 1.5 × 0.6 = 0.9, so flow 1.8 gives 2.0.
        /// </summary>
        public static void BerechneAnströmgeschwindigkeiten(HE tauscher, out double anström1, out double anström2)
        {
            double fallrohrquerschnittAbAussenluft = tauscher.AktiveBreite/1000*(tauscher.kantl/1000);
            anström1 = tauscher.GeschwindigkeitFortluft/fallrohrquerschnittAbAussenluft;
            anström2 = tauscher.GeschwindigkeitAussenluft/fallrohrquerschnittAbAussenluft;
        }

        private static void BerechneTheoretischeWirkungsgrade(HE tauscher, PWTTypKonstanten konstantenFL, PWTTypKonstanten konstantenAL)
        {
            // The transfer coefficient of each side is aK·v^eK + bK·v + cK, and the smaller one is
            // used. Transfer area = ((2000 × width/1000/(S1+S2)) − 1) × (kanteFOL/1000)², and the
            // surface is 2.4 times that. p = 1 − x0_fkt(h·py1, py1)·e^(−py1−h·py1)/(h·py1) with
            // py1 = k·A/(mass × 1004). It is then scaled by the side constant m and capped at
            // 0.972.
            double helperFL = tauscher.AktiveBreite/1000/(tauscher.PlattenabstandS1 + tauscher.PlattenabstandS2);
            double g1Helper;

            double py2Helper;
            double h4Helper;

            g1Helper = (konstantenFL.aK*Math.Pow(tauscher.v1, konstantenFL.eK)) + konstantenFL.bK*tauscher.v1 + konstantenFL.cK;
            py2Helper = (konstantenAL.aK*Math.Pow(tauscher.v2, konstantenAL.eK)) + konstantenAL.bK*tauscher.v2 + konstantenAL.cK;

            if (g1Helper <= py2Helper)
            {
                h4Helper = g1Helper;
            }
            else
            {
                h4Helper = py2Helper;
            }

            tauscher.heizfl = ((2000*helperFL) - 1)*(tauscher.kanteFOL/1000)*(tauscher.kanteFOL/1000); //wärmetauscherfläche ka
            tauscher.oberfl = tauscher.heizfl*2.4;
            // h is exhaust/outside-air mass when heating and outside/exhaust when cooling; the
            // same choice picks the mass in py1 and the side constant m.
            tauscher.h = IstKühlgerät(tauscher) ? tauscher.MasseAussenluft/tauscher.MasseFortluft : tauscher.MasseFortluft/tauscher.MasseAussenluft;
            double px1Helper = IstKühlgerät(tauscher) ? tauscher.MasseAussenluft : tauscher.MasseFortluft;
            double py1Helper = h4Helper*tauscher.heizfl/(px1Helper*1004);
            double eh1Helper = tauscher.h*py1Helper;
            tauscher.p = 1 - (x0_fkt(eh1Helper, py1Helper)*Math.Exp(-py1Helper - eh1Helper)/eh1Helper);
            tauscher.p = tauscher.p*(IstKühlgerät(tauscher) ? konstantenAL.m : konstantenFL.m);
            if (tauscher.p > 0.972)
            {
                tauscher.p = 0.972;
            }
            // Uses the outside-air constants' fkFaktor when heating and the exhaust constants'
            // when cooling; p1 keeps the returned rueckw2.
            tauscher.p1 = Rueckw1UndRueckw2Berechnen(tauscher, IstKühlgerät(tauscher) ? konstantenFL : konstantenAL);
        }

        /// <summary>
        /// Betriebscharakteristik über Reihenentwicklung
        /// </summary>
        /// <param name="R"></param>
        /// <param name="NTU"></param>
        /// <returns></returns>
        internal static double BerechneP(double R, double NTU)
        {
            double sum2 = 0, sum3 = 0;
            for (int I = 0; I < 100; I++)
            {
                double sum1 = 0;
                double sum11 = 0;
                double factorial = 1;
                for (int k = 0; k <= I; k++)
                {
                    if (k > 0) factorial = factorial*k;
                    sum1 = sum1 + (1/factorial)*Math.Pow(NTU, k);
                    sum11 = sum11 + (1/factorial)*Math.Pow(R*NTU, k);
                }
                sum2 = (1 - Math.Exp(-NTU)*sum1)*(1 - Math.Exp(-R*NTU)*sum11);
                sum3 = sum3 + sum2;
            }
            double P = (1/(R*NTU))*sum3;
            return P;
        }

        /// <summary>
        /// brauche BerechneP (identisch nachrechenbar RHV VDI WÄRMEATLAS)
        /// </summary>
        /// <param name="ntu1"></param>
        /// <param name="ntu2"></param>
        /// <returns></returns>
        private static void BerechneP_GD(double ntu1, double ntu2, out double p1, out double p2)
        {
            // p1 and p2 use the same double series as x0_fkt with the arguments swapped for each,
            // divided by ntu2 and ntu1 respectively; the inner loops stop before j = 100.
            double sum = 0;
            double glie = 0;
            double ws = 0;
            double zsum = 0;
            double ft = 1;
            double fti = 1;

            for (int i = 0; i <= 100; i++)
            {
                glie = 0;
                if (i > 0)
                {
                    ft = ft*i;
                }
                fti = ft;
                for (int j = i + 1; j < 100; j++)
                {
                    fti = fti*j;
                    zsum = (Math.Pow(ntu2, j)*(j - i))/fti;
                    glie = glie + zsum;
                    if (zsum <= glie/10000)
                    {
                        break;
                    }
                }
                if (i > 0)
                {
                    ws = (glie*Math.Pow(ntu1, i))/ft;
                }
                else
                {
                    ws = (glie*Math.Pow(ntu1, i));
                }
                sum = sum + ws;
                if (ws <= sum/10000)
                {
                    break;
                }
            }
            p1 = 1 - ((sum*Math.Exp(-ntu1 - ntu2))/ntu2);

            double sum1 = 0;
            double glie1 = 0;
            double ws1 = 0;
            double zsum1 = 0;
            double ft1 = 1;
            double fti1 = 1;

            for (int i = 0; i <= 100; i++)
            {
                glie1 = 0;
                if (i > 0)
                {
                    ft1 = ft1*i;
                }
                fti1 = ft1;
                for (int j = i + 1; j < 100; j++)
                {
                    fti1 = fti1*j;
                    zsum1 = (Math.Pow(ntu1, j)*(j - i))/fti1;
                    glie1 = glie1 + zsum1;
                    if (zsum1 <= glie1/10000)
                    {
                        break;
                    }
                }
                if (i > 0)
                {
                    ws1 = (glie1*Math.Pow(ntu2, i))/ft1;
                }
                else
                {
                    ws1 = (glie1*Math.Pow(ntu2, i));
                }
                sum1 = sum1 + ws1;
                if (ws1 <= sum1/10000)
                {
                    break;
                }
            }
            p2 = 1 - ((sum1*Math.Exp(-ntu2 - ntu1))/ntu1);
        }

        /// <summary>
        /// brauche ich für effizienz berechnung
        /// </summary>
        /// <param name="mittlereTemp"></param>
        /// <returns></returns>
        private static double BerechneSpezifischeWärmeKapazität(double mittlereTemp)
        {
            // Polynomial in absolute temperature T = mittlereTemp + 273: 1000 + a1·T + b1·T² +
            // c1·T³, about 1000.51 at 20.
            const double a1 = -0.11488;
            const double b1 = 0.00045855;
            const double c1 = -2.064e-07;

            double t = mittlereTemp + 273;
            double cp = 1000 + a1*t + b1*Math.Pow(t, 2) + c1*Math.Pow(t, 3);
            return cp;
        }

        /// <summary>
        /// berechne e13053 effizienz nach standardbetingungen
        /// </summary>
        private static void BerechneEffizienzUndEffektivitäten(HE tauscher)
        {
            // Zuerst wird eine Berechnung mit Standard Einstellungen durchgeführt, um Effizienzkennzeichnung nach EN13053 zu ermöglichen.
            BerechneEffizienzMitStandardGrössen(tauscher);

            // Now the just calculated eV/eS values is used to be transfomred to ef/es values.
            double c = Math.Max(tauscher.MasseAussenluft, tauscher.MasseFortluft)/Math.Min(tauscher.MasseAussenluft, tauscher.MasseFortluft);
            // Scaled by c = larger mass / smaller mass; 1.2 and 1.0 with RWZ_AUL_Trocken 70 give
            // 0.84. Each value is capped at 0.963.
            tauscher.SensibleEffektivitätTrocken = c*(tauscher.RWZ_AUL_Trocken/100);
            tauscher.SensibleEffektivitätFeucht = c*(tauscher.RWZ_AUL_Feucht/100);
            if (tauscher.SensibleEffektivitätTrocken > m_MaxRückWärmezahl)
            {
                tauscher.SensibleEffektivitätTrocken = m_MaxRückWärmezahl;
            }
            if (tauscher.SensibleEffektivitätFeucht > m_MaxRückWärmezahl)
            {
                tauscher.SensibleEffektivitätFeucht = m_MaxRückWärmezahl;
            }
            // Latent effectiveness is set only for IstVapoblocBlock, from RFZ_AUL in the same way.
            if (PlattentauscherTypen.IstVapoblocBlock(tauscher.Blockmaterial))
            {
                tauscher.LatenteEffektivität = c*tauscher.RFZ_AUL/100;
                if (tauscher.LatenteEffektivität > m_MaxRückWärmezahl)
                {
                    tauscher.LatenteEffektivität = m_MaxRückWärmezahl;
                }
            }
        }

        /// <summary>
        ///  Grundtypen aus den möglichen Plattenabständen, z.B. 0909, 1010
        /// </summary>
        /// <param name="tauscher"></param>
        /// <returns></returns>
        private static List<string> HoleGrundtypen(HE tauscher)
        {
            // Padded with the invariant culture so codes below 10 get a leading zero.
            var result = new List<string>();
            foreach (int i in PlattentauscherUtilities.HoleAbstände(tauscher))
            {
                string ts = i.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0');
                result.Add(ts + ts);
            }
            return result;
        }

        /// <summary>
        /// The minimum is rounded up and the maximum down so both stay inside the model's range;
        /// BerechneSoftcoolspezifischeWerte compares Width against them.
        /// </summary>
        private static void BerechneMinMaxBreiteFürSoftcool(HE tauscher, double minAktiveBreite, double maxAktiveBreite)
        {
            tauscher.MinSoftcoolBreite = Math.Ceiling(BerechneSoftcoolBreiteVonAktiverBreite(tauscher, minAktiveBreite));
            tauscher.MaxSoftcoolBreite = Math.Floor(BerechneSoftcoolBreiteVonAktiverBreite(tauscher, maxAktiveBreite));
            tauscher.IstMinMaxSoftcoolBreiteBerechnet = true;
        }

        /// <summary>
        /// Width needed for a Softcool active width: active + 2 flanges + 2 flanges per division +
        /// bypass, clamped to 150..8000. Divisions are floor(active/limit), or twice
        /// floor(half/limit) for a middle bypass. E.g. 2500 with limit 2050 and flange 25, without
        /// bypass: 2500 + 50 + 50 = 2600.
        /// </summary>
        private static double BerechneSoftcoolBreiteVonAktiverBreite(HE tauscher, double aktiveBreite)
        {
            double flanschabmessungen = 2*tauscher.FlanschBreite;
            double maximaleBlockbreiteOhneTeilung = BerechneMaximaleAktiveBreiteOhneTeilungFürStandardTauscher(tauscher, tauscher.KantenLängeTyp*100);
            int anzahlTeilungen;
            if (tauscher.MitBypass && tauscher.BypassMitte)
            {
                anzahlTeilungen = ((int) Math.Floor((aktiveBreite/2)/maximaleBlockbreiteOhneTeilung))*2;
            }
            else
            {
                anzahlTeilungen = (int) Math.Floor(aktiveBreite/maximaleBlockbreiteOhneTeilung);
            }
            double bypasslängeBeiAktiverBreite = BerechneBypassBeiAktiverBreite(tauscher, aktiveBreite);
            double resultat = aktiveBreite + flanschabmessungen + flanschabmessungen*anzahlTeilungen + bypasslängeBeiAktiverBreite;
            return Math.Min(Math.Max(150, resultat), 8000);
        }

        /// <summary>
        /// Bypass width for a given active width: 0 without bypass, the entered length if there is
        /// one. Otherwise it is estimated from the block loss at that width and the bypass speed
        /// that gives the same loss, and it is at least the minimum. Constants come from Evbetotyp,
        /// which must hold a full type string.
        /// </summary>
        private static double BerechneBypassBeiAktiverBreite(HE tauscher, double aktiveBreite)
        {
            if (!tauscher.MitBypass)
            {
                return 0;
            }
            if (tauscher.BypasslängeErfasst)
            {
                return tauscher.ErfassteBypasslänge;
            }
            double helperFL = aktiveBreite/1000/(tauscher.PlattenabstandS1 + tauscher.PlattenabstandS2);
            double bypassHöhe = tauscher.KantenLängeTyp/10.0;
            double kantenLänge = tauscher.KantenLängeTyp;
            string cTyp = tauscher.Evbetotyp;
            PWTTypKonstanten konstantenFL;
            PWTTypKonstanten konstantenAL;
            HoleKonstanten(cTyp, tauscher, out konstantenFL, out konstantenAL);
            double helperFL1;
            double geschwindigkeit;
            double rho;
            if (tauscher.BypassInFortluft)
            {
                double v1 = tauscher.GeschwindigkeitFortluft/(helperFL*tauscher.PlattenabstandS1*bypassHöhe);
                helperFL1 = BerechneTauscherDruckverlust(konstantenFL.aP, konstantenFL.eP, tauscher.rhoEAIn, v1, bypassHöhe);
                geschwindigkeit = tauscher.GeschwindigkeitFortluft;
                rho = tauscher.rhoEAIn;
            }
            else
            {
                double v2 = tauscher.GeschwindigkeitAussenluft/(helperFL*tauscher.PlattenabstandS2*bypassHöhe);
                helperFL1 = BerechneTauscherDruckverlust(konstantenAL.aP, konstantenAL.eP, tauscher.rhoSAIn, v2, bypassHöhe);
                geschwindigkeit = tauscher.GeschwindigkeitAussenluft;
                rho = tauscher.rhoSAIn;
            }
            // Speed with equal loss = √(loss / (1.35 × ρ/2)); width = flow / (that speed ×
            // (edge/10 − 0.05)) × 1000.
            double helperFL2 = geschwindigkeit/(Math.Sqrt(helperFL1/(1.35*rho/2))*((kantenLänge/10.0) - 0.05))*1000;
            return Math.Max(HoleMinBypassBreite(!tauscher.BypassOhneKlappe, tauscher.BypassMitte, tauscher.Blockmaterial, BypassTypen.BypasslängeTyp.Berechnet), helperFL2);
        }

        /// <summary>
        /// Berechnet die Schwellenwert der Block-Abmessungen des Standard-Tauchers im Sinne, dass die Blockmaße lieferbar sind oder der Block geteilt werden muss.
        /// Berücksichtigt die mögliche Maße vom W-Tauscher, N-Tauscher und Edelstahlblöcke.
        /// </summary>
        /// <param name="tauscher"></param>
        /// <param name="kantenlänge_mm"></param>
        /// <returns></returns>
        private static int BerechneMaximaleAktiveBreiteOhneTeilungFürStandardTauscher(HE tauscher, double kantenlänge_mm)
        {
            // Block-width limit: 2050, or 1800 for stainless, or 2300 for any flanged housing
            // (checked last, so it wins). It is then at most 3.5 × edge length from 600 up and 5 ×
            // edge length below, e.g. 400 gives 2000 and 500 gives 2050.
            double max = 2050;
            if (tauscher.Blockmaterial == PlattentauscherTypen.Blockmaterial.Edelstahl)
            {
                max = 1800;
            }
            if (tauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Anflanschtyp)
            {
                max = 2300;
            }
            if (kantenlänge_mm >= 600)
            {
                return (int) Math.Min(kantenlänge_mm*3.5, max);
            }
            return (int) Math.Min(kantenlänge_mm*5, max);
        }

        /// <summary>
        /// Caps rueckw1 and rueckw2 at min(0.963, 0.963 × h), e.g. h 0.8 gives 0.7704; values below
        /// the cap are unchanged. Heating and cooling use the same cap.
        /// </summary>
        private static void Rueckw1UndRueckw2Limitieren(HE tauscher)
        {
            if (!IstKühlgerät(tauscher)) //heizen
            {
                double fmax = Math.Min(m_MaxRückWärmezahl, m_MaxRückWärmezahl*tauscher.h);
                if (tauscher.rueckw1 > fmax)
                {
                    tauscher.rueckw1 = fmax;
                }
                if (tauscher.rueckw2 > fmax)
                {
                    tauscher.rueckw2 = fmax;
                }
            }
            else //kühlen
            {
                double fmax = Math.Min(m_MaxRückWärmezahl, m_MaxRückWärmezahl*tauscher.h);
                if (tauscher.rueckw1 > fmax)
                {
                    tauscher.rueckw1 = fmax;
                }
                if (tauscher.rueckw2 > fmax)
                {
                    tauscher.rueckw2 = fmax;
                }
            }
        }

        /// <summary>
        /// Einfriergrenze von Vapobloc Tauschern wird nur für Spezialbenutzer angegeben und aus der Feuchte berechnet.
        /// Für andere Tauscher im Heizbetrieb bei 18..26 °C und mindestens 10 % rel. Feuchte gilt -7.1 °C.
        /// </summary>
        /// <param name="tauscher"></param>
        /// <returns></returns>
        private static double? BerechneEinfriergrenze(HE tauscher)
        {
            // The checks run in order and the first one that applies returns null;
            // IstVapoblocProdukt values come from VapoblocEinfriergrenzen using the exhaust inlet
            // absolute humidity.
            if (tauscher.IstVapoblocProdukt && !AllgemeineParameter.IstEvbetoBenutzer())
            {
                return null;
            }
            if (tauscher.t11 < 18 || tauscher.t11 > 26)
            {
                return null;
            }
            if (tauscher.RLF11 < 10)
            {
                return null;
            }
            if (IstKühlgerät(tauscher))
            {
                return null;
            }
            if (tauscher.IstVapoblocProdukt)
            {
                return VapoblocEinfriergrenzen.BerechneEinfriergrenze(tauscher.Feuchte11);
            }
            return -7.1;
        }

    }
}
