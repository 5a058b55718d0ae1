/*
 * Sizes and rates counterflow plate heat exchangers described by a Gegenstrom object and writes
 * every result back onto that object. BerechneTauscher validates the inputs and works out the
 * bypass width, the split into part products, per-part mass flows, dry and wet heat recovery,
 * pressure drops, outlet air states, output, weight, dimensions, price and messages.
 * BerechneMöglicheTauscher clones one template for each height type, plate spacing type and
 * housing material, runs BerechneTauscher on each clone with throwExceptions false and keeps the
 * clones that meet the search limits. Order matters inside BerechneTauscher: bypass width comes
 * before split count, split count before part widths, part widths before flows and efficiencies,
 * and outlet states before power, price and messages. Several helpers read static settings such as
 * AllgemeineParameter.GrenzenDeaktivieren, KundenfaktorenRP and IstServiceMode, so results depend
 * on that shared state.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.Globalization;
using System.Collections.Generic;

namespace CalvoNor.Net
{
    /// <summary>
    /// Holds no fields besides constants, so each call depends only on its arguments and on the
    /// static settings classes it reads, such as AllgemeineParameter and Spezialkunden.
    /// </summary>
    internal static class GegenstromBerechnungen
    {
        /// <summary>
        /// Upper cap for the outdoor heat recovery ratio, moisture recovery ratio, the wet
        /// efficiency and both effectiveness values: anything computed above 0.963 is clamped to
        /// it. BerechneEffizienz applies the same cap in percent, as 96.3.
        /// </summary>
        private const double m_MaxRückWärmezahl = 0.963;
        /// <summary>
        /// Bypass frame deduction when a flap is fitted, chosen by HoleBypassRahmenAbzug;
        /// BerechneBypassBreite adds it onto the iterated free width and
        /// BerechneBypassAnströmgeschwindigkeit subtracts it again to get the open width.
        /// </summary>
        public const double BypassMitKlappenabzug = 47d;
        /// <summary>
        /// Smaller frame deduction used for a bypass without flap.
        /// </summary>
        public const double BypassOhneKlappenabzug = 14d;
        /// <summary>
        /// Base value for HoleLamellenüberdeckungsAbzug, which subtracts the Bodenhöhe of the type
        /// from it and doubles the remainder for a middle bypass.
        /// </summary>
        public const double BypassLamellenüberdeckungsAbzug = 25d;

        /// <summary>
        /// Führt die Berechnung des Wärmetauschers aus.
        /// Dabei werden bereits alle benötigten Hilfswerte berechnet und der neue Wärmetauscher wird zurückgegeben.
        /// </summary>
        /// <param name="tauscher">Der bereits vorbereitete Plattenwärmetauscher (Kopie).</param>
        /// <param name="throwExceptions">Gibt an, ob Exceptions geworfen oder als Rückgabewert ausgegeben werden.</param>
        /// <returns>Rückgabewert der Exception oder WinpolyExceptionType.noError bei throwExceptions = false</returns>
        public static WinpolyExceptionType BerechneTauscher(Gegenstrom tauscher, EnvironmentMode environmentMode, bool throwExceptions = true)
        {
            // Only the CV series may be calculated in the AHRI mode. This check throws whatever
            // throwExceptions says, so callers in search mode receive an exception here instead of
            // a returned code.
            if(environmentMode == EnvironmentMode.AHRI)
            {
                if(tauscher.GegenstromTyp.Baureihe != GegenstromTypen.Baureihe.CV)
                {
                    throw new WinpolyException(WinpolyExceptionType.NichMöglichInAHRIVersion);
                }
            }

            // Result flags and message lists are reset first, so any early return leaves Berechnet
            // false, which is what BerechneMöglicheTauscher uses to drop a variant. The new lists
            // also keep messages from an earlier run on the same object out of this one.
            tauscher.Berechnet = false;
            tauscher.IstVonRekPlusDllBerechnet = false;
            tauscher.Warnungen = new List<Gegenstrom.MeldungsId>();
            tauscher.Hinweise = new List<Gegenstrom.MeldungsId>();

            // Prüfung: Ist überhaupt ein Temperaturunterschied vorhanden
            if (Math.Abs(tauscher.T21 - tauscher.T11) < 0.01)
            {
                // Inlet temperatures closer than 0.01 count as equal; the heat recovery ratio
                // later divides by T11 - T21. Each validation below follows this pattern: return
                // the error code when throwExceptions is false, otherwise throw a WinpolyException
                // carrying the same code.
                if (!throwExceptions)
                {
                    return WinpolyExceptionType.TemperaturenUngültig;
                }
                throw new WinpolyException(WinpolyExceptionType.TemperaturenUngültig);
            }

            // Prüfung: Breitengrenzen
            if (tauscher.Breite > GegenstromUtilities.HoleMaxTauscherBreite(tauscher.GegenstromTyp))
            {
                // The maximum width comes per type from GegenstromUtilities.HoleMaxTauscherBreite;
                // the minimum width is checked later, because it depends on whether and how wide a
                // bypass is.
                if (!throwExceptions)
                {
                    return WinpolyExceptionType.BreiteUngültig;
                }
                throw new WinpolyException(WinpolyExceptionType.BreiteUngültig);
            }

            if(environmentMode == EnvironmentMode.AHRI)
            {
                if(tauscher.GegenstromTyp.Baureihe != GegenstromTypen.Baureihe.CV)
                {
                    throw new WinpolyException(WinpolyExceptionType.BlockmaterialUngültig);
                }
            }

            // Prüfungen Mengenverhältnis
            double min;
            double max;
            // The ratio is outdoor volume Menge21 over exhaust volume Menge11. Example: 3000 over
            // 2000 gives 1.5, which passes the default range 0.1 to 10 but fails the AHRI range
            // 0.8 to 1.25.
            HoleMinMaxAussenluftAbluftMengenverhältnis(environmentMode, out min, out max);
            double verhältnis = tauscher.Menge21 / tauscher.Menge11;
            if (verhältnis < min)
            {
                if (!throwExceptions)
                {
                    return WinpolyExceptionType.LuftmengenverhältnisNichtMöglich;
                }
                throw new WinpolyException(WinpolyExceptionType.LuftmengenverhältnisNichtMöglich);
            }
            // Both bounds report the same code, so a caller cannot tell from it whether the ratio
            // was too small or too large.
            if (verhältnis > max)
            {
                if (!throwExceptions)
                {
                    return WinpolyExceptionType.LuftmengenverhältnisNichtMöglich;
                }
                throw new WinpolyException(WinpolyExceptionType.LuftmengenverhältnisNichtMöglich);
            }

            // Prüfung: Differenzdruckgrenze
            if (tauscher.DifferenzDruck > GegenstromUtilities.HoleMaximalenDifferenzDruckWert(tauscher.GegenstromTyp))
            {
                // The thrown variant carries the maximum as a PressureDifference parameter for the
                // message text; the returned code carries no value.
                if (!throwExceptions)
                {
                    return WinpolyExceptionType.DifferenzdruckZuGross;
                }
                throw new WinpolyException(WinpolyExceptionType.DifferenzdruckZuGross, "Fehlermeldungen.DifferenzdruckZuGross", false, 
                    new[] { new PhysicalQuantityParameter(PhysicalQuantityType.PressureDifference, GegenstromUtilities.HoleMaximalenDifferenzDruckWert(tauscher.GegenstromTyp), true) });
            }

            // Prüfung: Blockmaterialgrenzen
            if ((!(GegenstromUtilities.HoleMöglicheBlockmaterialien(tauscher.GegenstromTyp.Baureihe, tauscher.GegenstromTyp.HöhenTyp, tauscher.GegenstromTyp.PlattenabstandTyp).Contains(tauscher.Blockmaterial))))
            {
                // The block material must appear in the list GegenstromUtilities gives for this
                // series, height type and plate spacing type.
                if (!throwExceptions)
                {
                    return WinpolyExceptionType.BlockmaterialUngültig;
                }
                throw new WinpolyException(WinpolyExceptionType.BlockmaterialUngültig);
            }

            // The housing material is checked the same way against the list for the same series,
            // height type and plate spacing type.
            if ((!(GegenstromUtilities.HoleMöglicheGehäuseMaterialen(tauscher.GegenstromTyp.Baureihe, tauscher.GegenstromTyp.HöhenTyp, tauscher.GegenstromTyp.PlattenabstandTyp).Contains(tauscher.Gehäusematerial))))
            {
                if (!throwExceptions)
                {
                    return WinpolyExceptionType.GehäusematerialUngültig;
                }
                throw new WinpolyException(WinpolyExceptionType.GehäusematerialUngültig);
            }

            // Prüfung Gehäusematerial
            if (tauscher.GegenstromTyp.Baureihe == GegenstromTypen.Baureihe.CR)
            {
                // For the CR series the pairing holds both ways: AluminiumEpoxy blocks need
                // AluRALbeschichtet housing, and AluRALbeschichtet housing is accepted only with
                // AluminiumEpoxy blocks. Both mismatches report GehäusematerialUngültig.
                if ((tauscher.Blockmaterial == PlattentauscherTypen.Blockmaterial.AluminiumEpoxy) &&
                    (!(tauscher.Gehäusematerial == PlattentauscherTypen.Gehäusematerial.AluRALbeschichtet)))
                {
                    if (!throwExceptions)
                    {
                        return WinpolyExceptionType.GehäusematerialUngültig;
                    }
                    throw new WinpolyException(WinpolyExceptionType.GehäusematerialUngültig);
                }
                if ((!(tauscher.Blockmaterial == PlattentauscherTypen.Blockmaterial.AluminiumEpoxy)) &&
                    (tauscher.Gehäusematerial == PlattentauscherTypen.Gehäusematerial.AluRALbeschichtet))
                {
                    if (!throwExceptions)
                    {
                        return WinpolyExceptionType.GehäusematerialUngültig;
                    }
                    throw new WinpolyException(WinpolyExceptionType.GehäusematerialUngültig);
                }
            }

            // Berechnung: Bypass + Temperaturverhältnisse
            if (tauscher.Bypass.MitBypass)
            {
                // IstMitKlappe, false enthält keinen Spaltdruckabfall
                bool mitKlappe = !tauscher.Bypass.OhneKlappe;
                // Bypass sizing works on the outdoor stream. Its density comes from T21, the
                // altitude Level and EintrittAussenluftAbsoluteFeuchte as stored on the object
                // when the call starts; that property is overwritten further down. The operating
                // volume flow then follows from Menge21 according to StromTyp.
                double volumenstrom = tauscher.Menge21;
                double temperatur = tauscher.T21;
                double absoluteFeuchte = tauscher.EintrittAussenluftAbsoluteFeuchte;
                double dichte = GegenstromUtilities.BerechneDichte(temperatur, tauscher.Level, absoluteFeuchte);
                double effektiverVolumenstrom = GegenstromUtilities.BerechneEffektivesVolumen(volumenstrom, tauscher.StromTyp, dichte, tauscher.Level);

                double bypassBreite;
                // A manual bypass width is validated, not recalculated. The total width must hold
                // the type minimum plus the bypass, and the bypass must lie between
                // HoleMinBypassBreite and HoleMaxBypassBreite for the flap setting.
                if (tauscher.Bypass.ManuelleBypassBreite != null)
                {
                    bypassBreite = (double)tauscher.Bypass.ManuelleBypassBreite;
                    double minBreiteTyp = HoleMinTauscherBreite(tauscher.GegenstromTyp);
                    // Example: a non-Kombi CR type has minimum width 150, so a manual bypass of
                    // 200 needs a total width of at least 350.
                    double minBreite = minBreiteTyp + bypassBreite;
                    if (tauscher.Breite < minBreite)
                    {
                        if (!throwExceptions)
                        {
                            return WinpolyExceptionType.BreiteUngültig;
                        }
                        throw new WinpolyException(WinpolyExceptionType.BreiteUngültig);
                    }
                    if (bypassBreite > HoleMaxBypassBreite(mitKlappe))
                    {
                        if (!throwExceptions)
                        {
                            return WinpolyExceptionType.BypassZuBreit;
                        }
                        throw new WinpolyException(WinpolyExceptionType.BypassZuBreit);
                    }
                    if (bypassBreite < HoleMinBypassBreite(mitKlappe, tauscher))
                    {
                        if (!throwExceptions)
                        {
                            return WinpolyExceptionType.BypassbreiteZuKlein;
                        }
                        throw new WinpolyException(WinpolyExceptionType.BypassbreiteZuKlein);
                    }
                }
                else
                {
                    // For an automatic bypass, the width left after the type minimum must at least
                    // hold the minimum bypass. For a non-Kombi CR with flap and no special minimum
                    // this is 150 plus 105, so widths below 255 are rejected.
                    double minAktiverBereich = HoleMinBypassBreite(mitKlappe, tauscher);
                    double minGesamtAnströmung = HoleMinTauscherBreite(tauscher.GegenstromTyp);
                    double möglicherMindestBypass = tauscher.Breite - minGesamtAnströmung;

                    if (möglicherMindestBypass < minAktiverBereich)
                    {
                        if (!throwExceptions)
                        {
                            return WinpolyExceptionType.BreiteUngültig;
                        }
                        throw new WinpolyException(WinpolyExceptionType.BreiteUngültig);
                    }

                    // Alles hat Breite 100, weil CReinzel aussen mit je 50 zu 100 zusammengezogen wird
                    // => einheitlicher Code für Bypasskorrektur bei Innenmaßen des CR
                    // => Reihenfolge wichtig: AbmessungB (Nennbreite) bestimmen und davon runden und dann Korrekturen daran durchführen.
                    double bypassRahmenAbzug = HoleBypassRahmenAbzug(tauscher.Bypass.OhneKlappe);
                    // The slat overlap deduction is not taken off the width here;
                    // BerechneBypassBreite subtracts it from the remaining core width on each
                    // iteration.
                    double bypassLaNuAbzug = HoleLamellenüberdeckungsAbzug(tauscher.GegenstromTyp, tauscher.Bypass);
                    // First pass: the split count is estimated from the full width with no bypass,
                    // because the bypass width is not known yet. The outer frame deduction and,
                    // for height types from 106, the internal frame deduction then give the inner
                    // width used for sizing.
                    int anzahlTeilungen = BerechneAnzahlTeilungen(tauscher.GegenstromTyp, tauscher.Breite, 0, false);
                    double breite = tauscher.Breite - HoleRahmenAbzug(tauscher.GegenstromTyp, tauscher.Bypass, anzahlTeilungen);
                    double internerRahmenAbzug = HoleInternenRahmenAbzug(tauscher.GegenstromTyp, breite);
                    breite = breite - internerRahmenAbzug;

                    // BerechneBypassBreite balances the bypass pressure drop against the core
                    // pressure drop for this inner width; KorrigiereBypass then raises a too-small
                    // result to the minimum and rejects one above the maximum.
                    bypassBreite = BerechneBypassBreite(tauscher.GegenstromTyp, !tauscher.Bypass.OhneKlappe, breite, bypassRahmenAbzug, bypassLaNuAbzug, dichte, effektiverVolumenstrom, tauscher.Bypass.MinAutoBypassBreite, environmentMode);
                    WinpolyExceptionType? korrektur = KorrigiereBypass(ref bypassBreite, mitKlappe, tauscher, throwExceptions);
                    // A non-null value means the bypass exceeded the maximum while throwExceptions
                    // is false; the code goes straight back to the caller.
                    if (korrektur != null)
                    {
                        return korrektur.Value;
                    }

                    // Second pass: with the bypass width known the split count can change, because
                    // below height type 106 it depends on the width minus the bypass. Outer and
                    // internal frame deductions are recomputed for the new count.
                    int finalAnzahlTeilungen = BerechneAnzahlTeilungen(tauscher.GegenstromTyp, tauscher.Breite, bypassBreite, tauscher.Bypass.MitBypass && tauscher.Bypass.Mittig);
                    double finalInnereBreite = tauscher.Breite - HoleRahmenAbzug(tauscher.GegenstromTyp, tauscher.Bypass, finalAnzahlTeilungen);
                    double finalerInternerRahmenAbzug = HoleInternenRahmenAbzug(tauscher.GegenstromTyp, finalInnereBreite);
                    finalInnereBreite = finalInnereBreite - finalerInternerRahmenAbzug;
                    // Only when the split count or the internal frame deduction changed is the
                    // bypass sized again on the new inner width; otherwise the first result
                    // stands.
                    if (finalAnzahlTeilungen != anzahlTeilungen || internerRahmenAbzug != finalerInternerRahmenAbzug)
                    {
                        double origBwBreite = bypassBreite;
                        bypassBreite = BerechneBypassBreite(tauscher.GegenstromTyp, !tauscher.Bypass.OhneKlappe, finalInnereBreite, bypassRahmenAbzug, bypassLaNuAbzug, dichte, effektiverVolumenstrom, tauscher.Bypass.MinAutoBypassBreite, environmentMode);
                        korrektur = KorrigiereBypass(ref bypassBreite, mitKlappe, tauscher, throwExceptions);
                        if (korrektur != null)
                        {
                            return korrektur.Value;
                        }

                        // If the resized bypass would lead to yet another split count, the larger
                        // of the two bypass widths is kept and no further pass runs.
                        if (finalAnzahlTeilungen != BerechneAnzahlTeilungen(tauscher.GegenstromTyp, tauscher.Breite, bypassBreite, tauscher.Bypass.MitBypass && tauscher.Bypass.Mittig))
                        {
                            bypassBreite = Math.Max(origBwBreite, bypassBreite);
                        }
                    }
                }

                // NettoBreite is the width left for the exchanger core. The bypass velocity uses
                // the outdoor operating volume flow and the flap or no-flap frame deduction; its
                // pressure drop follows from that velocity and the outdoor density.
                tauscher.NettoBreite = tauscher.Breite - bypassBreite;
                tauscher.BypassBreite = bypassBreite;
                tauscher.BypassGeschwindigkeit = BerechneBypassAnströmgeschwindigkeit(tauscher.GegenstromTyp, !tauscher.Bypass.OhneKlappe, bypassBreite, HoleBypassRahmenAbzug(tauscher.Bypass.OhneKlappe), effektiverVolumenstrom);
                tauscher.BypassDruckverlust = BerechneBypassDruckverlust((double)tauscher.BypassGeschwindigkeit, dichte);
            }
            else
            {
                // Without a bypass only the type minimum width applies, and the bypass results are
                // set to null so values from an earlier run on this object do not remain.
                if (tauscher.Breite < HoleMinTauscherBreite(tauscher.GegenstromTyp))
                {
                    if (!throwExceptions)
                    {
                        return WinpolyExceptionType.BreiteUngültig;
                    }
                    throw new WinpolyException(WinpolyExceptionType.BreiteUngültig);
                }

                tauscher.NettoBreite = tauscher.Breite;
                tauscher.BypassBreite = null;
                tauscher.BypassGeschwindigkeit = null;
                tauscher.BypassDruckverlust = null;
            }

            // The final split count uses the stored bypass width, or 0 without one;
            // TeilungNotwendig is true whenever at least one split results.
            tauscher.AnzahlTeilungen = BerechneAnzahlTeilungen(tauscher.GegenstromTyp, tauscher.Breite, tauscher.BypassBreite ?? 0, tauscher.Bypass.MitBypass && tauscher.Bypass.Mittig);
            tauscher.TeilungNotwendig = tauscher.AnzahlTeilungen > 0;
            // Hinzugefügt bei Bypass-mittig am 23.04.2013.
            if (tauscher.Bypass.MitBypass && tauscher.Bypass.Mittig)
            {
                // A middle bypass on height types below 106 always splits the core, so one split
                // is forced even when the width alone would need none.
                if (tauscher.GegenstromTyp.HöhenTyp < 106)
                {
                    if (tauscher.AnzahlTeilungen == 0)
                    {
                        tauscher.AnzahlTeilungen = 1;
                    }
                    tauscher.TeilungNotwendig = true;
                }
            }

            // 2011-06-09: Issue: Teilung im Gerät wird nicht ausgegeben.
            if (tauscher.BreiteGeteilt && !tauscher.TeilungNotwendig)
            {
                // A split requested through BreiteGeteilt counts as one split when the width needs
                // none; TeilungNotwendig is left as it is.
                tauscher.AnzahlTeilungen = 1;
            }

            // "Spezialfall" bei > HT 106 und ohne Bypass => Teilung in der Mitte durch 2 CK => Breite müss validiert und gesetzt werden
            // siehe Bugzilla 3478, ich fasse aber so zusammen
            if (tauscher.GegenstromTyp.HöhenTyp >= 106)
            {
                // For height types from 106 the core is built from smaller part types. The bypass
                // and the outer frame deduction come off the total width, and the rest is shared
                // equally between AnzahlTeilungen + 1 sections.
                double aktiveBreite = tauscher.Breite - (tauscher.BypassBreite ?? 0) - HoleRahmenAbzug(tauscher.GegenstromTyp, tauscher.Bypass, tauscher.AnzahlTeilungen);

                // Das in die Block-stehenden Breite für Teilung in der Mitte ohne Bypass wird zur aktiven Breite durch Division
                // durch die Anzahl der Teile.
                aktiveBreite /= (tauscher.AnzahlTeilungen + 1);

                // hier muss ein teilType1 - pseudotauscher konstruiert werden, um ihn dann in der Berechnung der teilungen (diese sind CK 125) zu benutzen
                GegenstromTypBeschreibung teilTyp = CRUtilities.HoleTeilTyp1(tauscher.GegenstromTyp);
                // Each section is split again by the rules of the part type from
                // CRUtilities.HoleTeilTyp1, so the part count is sections times pieces per
                // section. Example: width 2000 without bypass gives 0 splits and a 100 deduction,
                // leaving 1900; if the part type splits that once, there are 2 parts of width 950.
                int nachfolgendeTeile = BerechneAnzahlTeilungen(teilTyp, aktiveBreite, 0, false); // Wie oft muss die Anströmung geteilt werden?

                int teileBreite = nachfolgendeTeile + 1;    // für die weitere Berechnung hier +1
                tauscher.AnzahlTeilProdukte = (nachfolgendeTeile + 1) * (tauscher.AnzahlTeilungen + 1);  // die aktive Breite
                tauscher.TeilBreite = Math.Round(aktiveBreite / teileBreite); // breite der Serie
                tauscher.TeilProduktTyp = GegenstromUtilities.HoleProduktTyp(tauscher.GegenstromTyp, tauscher.TeilBreite, false, null, null, PlattentauscherTypen.Plattenanordnung.undef, false, tauscher.Blockmaterial, tauscher.Gehäusematerial);
                // The active width of a part is its width minus a floor on each side, two
                // Bodenhöhe in total.
                tauscher.TeilAktiveBreite = tauscher.TeilBreite - (2 * HoleBodenHöhe(tauscher.GegenstromTyp));
            }
            else
            {
                // Below height type 106 the net width is shared evenly and rounded with
                // Math.Round, whose default rounds halves to even: a net width of 1805 over 2
                // parts gives 902.5, stored as 902.
                if (tauscher.AnzahlTeilungen > 0)
                {
                    tauscher.AnzahlTeilProdukte = tauscher.AnzahlTeilungen + 1;
                    tauscher.TeilBreite = Math.Round(tauscher.NettoBreite / tauscher.AnzahlTeilProdukte);
                    tauscher.TeilProduktTyp = GegenstromUtilities.HoleProduktTyp(tauscher.GegenstromTyp, tauscher.TeilBreite, false, null, null, PlattentauscherTypen.Plattenanordnung.undef, false, tauscher.Blockmaterial, tauscher.Gehäusematerial);
                }
                else
                {
                    // With no split there is one part, its width is the whole net width, and no
                    // separate part product type is set.
                    tauscher.AnzahlTeilProdukte = 1;
                    tauscher.TeilBreite = tauscher.NettoBreite;
                    tauscher.TeilProduktTyp = null;
                }

                tauscher.TeilAktiveBreite = tauscher.TeilBreite - (2 * HoleBodenHöhe(tauscher.GegenstromTyp));
            }

            // All thermal values from here are per part product: both flows are divided by
            // AnzahlTeilProdukte, and condensate and output are multiplied back by it when stored.
            HX hx = new HX(tauscher.Level);
            // Inlet relative humidities are turned into absolute humidities by the HX helper for
            // the given altitude; both densities below depend on them.
            double absoluteFeuchte11 = hx.FeuchteBerechnenAusTempUndRLF(tauscher.T11, tauscher.Phi11);
            double absoluteFeuchte21 = hx.FeuchteBerechnenAusTempUndRLF(tauscher.T21, tauscher.Phi21);
            double aktiveBreiteFinal = tauscher.TeilAktiveBreite;
            double innenBreite = tauscher.TeilBreite;
            // Efficiency and gap velocities use the active part width after the slat overlap
            // deduction, while BerechneAustrittsWerte later receives the active width before that
            // deduction.
            double aktiveBreiteNachLamellenabzug = aktiveBreiteFinal - HoleLamellenüberdeckungsAbzug(tauscher.GegenstromTyp, tauscher.Bypass);
            double effektiverVolumenstromAbluftProTeilProdukt = tauscher.Menge11 / tauscher.AnzahlTeilProdukte;
            double effektiverVolumenstromAussenluftProTeilProdukt = tauscher.Menge21 / tauscher.AnzahlTeilProdukte;
            double dichteABL = GegenstromUtilities.BerechneDichte(tauscher.T11, tauscher.Level, absoluteFeuchte11);
            double dichteAUL = GegenstromUtilities.BerechneDichte(tauscher.T21, tauscher.Level, absoluteFeuchte21);
            double massenstromABL = GegenstromUtilities.BerechneMassenstrom(effektiverVolumenstromAbluftProTeilProdukt, tauscher.StromTyp, dichteABL, tauscher.Level);
            double massenstromAUL = GegenstromUtilities.BerechneMassenstrom(effektiverVolumenstromAussenluftProTeilProdukt, tauscher.StromTyp, dichteAUL, tauscher.Level);
            // The dry efficiency is referred to the outdoor stream when the exhaust is warmer (T11
            // > T21) and to the exhaust stream otherwise, so it describes the stream that is being
            // heated.
            double kWert = BerechneTrockenWirkungsgrad(tauscher.GegenstromTyp, aktiveBreiteNachLamellenabzug, massenstromAUL, dichteAUL, massenstromABL, dichteABL, tauscher.T11 > tauscher.T21, environmentMode);
            // The wet correction uses the relative humidity of the warmer inlet stream, the inlet
            // temperature difference and a type factor from GegenstromKonstanten.
            double phi = tauscher.T11 > tauscher.T21 ? tauscher.Phi11 : tauscher.Phi21;
            double typFaktor = BerechneRWZFeuchtFaktor(tauscher.GegenstromTyp);
            double feuchtRWZ = BerechneFeuchtWirkungsgrad(kWert, tauscher.T11 - tauscher.T21, phi, typFaktor);

            // Gap velocities are twice the face velocity, and the pressure drops are looked up
            // from them at each stream's actual density.
            double spaltGeschwindigkeit11 = BerechneSpaltGeschwindigkeit(tauscher.GegenstromTyp, aktiveBreiteNachLamellenabzug, massenstromABL, dichteABL);
            double druckverlust11 = BerechneDruckverlust(tauscher.GegenstromTyp, spaltGeschwindigkeit11, dichteABL, environmentMode);
            double spaltGeschwindigkeit21 = BerechneSpaltGeschwindigkeit(tauscher.GegenstromTyp, aktiveBreiteNachLamellenabzug, massenstromAUL, dichteAUL);
            double druckverlust21 = BerechneDruckverlust(tauscher.GegenstromTyp, spaltGeschwindigkeit21, dichteAUL, environmentMode);

            // The same pressure drops at a fixed density of 1.2 give the standard values. They are
            // checked against the mode's limits, and the search compares them when flows are given
            // as nominal volume.
            double standardDichte = 1.2;
            double standardSpaltGeschwindigkeit11 = BerechneSpaltGeschwindigkeit(tauscher.GegenstromTyp, aktiveBreiteNachLamellenabzug, massenstromABL, standardDichte);
            double standardDruckverlust11 = BerechneDruckverlust(tauscher.GegenstromTyp, standardSpaltGeschwindigkeit11, standardDichte, environmentMode);
            double standardSpaltGeschwindigkeit21 = BerechneSpaltGeschwindigkeit(tauscher.GegenstromTyp, aktiveBreiteNachLamellenabzug, massenstromAUL, standardDichte);
            double standardDruckverlust21 = BerechneDruckverlust(tauscher.GegenstromTyp, standardSpaltGeschwindigkeit21, standardDichte, environmentMode);

            WinpolyExceptionType standardError = PrüfeMinMaxStandardDruckverlust(
                 environmentMode, standardDruckverlust11, standardDruckverlust21, throwExceptions);

            // The standard pressure drop check has already returned or thrown according to
            // throwExceptions; any code other than noError ends the calculation here.
            if (standardError != WinpolyExceptionType.noError) return standardError;

            double minGeschwindigkeit;
            double maxGeschwindigkeit;
            // Velocity limits are face velocities, so they are doubled for comparison with gap
            // velocities, with 0.001 slack on each side. Example: the default maximum 9 becomes
            // 18.001, the AHRI maximum 3 becomes 6.001.
            HoleMinMaxAnströmgeschwindigkeit(environmentMode, out minGeschwindigkeit, out maxGeschwindigkeit);

            const double EPSILON = 0.001;
            double minGrenze = minGeschwindigkeit * 2 - EPSILON;
            double maxGrenze = maxGeschwindigkeit * 2 + EPSILON;

            // NaN gap velocities are rejected even when GrenzenDeaktivieren switches the lower
            // limit off. The upper check needs no such switch, because disabled limits give
            // Double.MaxValue, and doubling that gives positive infinity.
            if ((!AllgemeineParameter.GrenzenDeaktivieren && ((spaltGeschwindigkeit11 < minGrenze) || (spaltGeschwindigkeit21 < minGrenze))) || (Double.IsNaN(spaltGeschwindigkeit11) || Double.IsNaN(spaltGeschwindigkeit21)))
            {
                if (!throwExceptions)
                {
                    return WinpolyExceptionType.AnströmVzuKlein;
                }
                throw new WinpolyException(WinpolyExceptionType.AnströmVzuKlein);
            }
            if ((spaltGeschwindigkeit11 > maxGrenze) || (spaltGeschwindigkeit21 > maxGrenze))
            {
                if (!throwExceptions)
                {
                    return WinpolyExceptionType.AnströmgeschwindikeitZuGross;
                }
                throw new WinpolyException(WinpolyExceptionType.AnströmgeschwindikeitZuGross);
            }

            double absoluteFeuchte12;
            double kondensatMenge12;
            double temperatur12;
            double temperaturTrocken12;
            double absoluteFeuchte22;
            double kondensatMenge22;
            double temperatur22;
            double temperaturTrocken22;

            // feuchtRWZ is passed by ref: when BerechneAustrittsWerte finds no condensation it
            // sets it to the dry value kWert, and that changed value is what
            // BerechneLeistungÜberTemperaturen receives below.
            BerechneAustrittsWerte(tauscher.GegenstromTyp, absoluteFeuchte11, massenstromABL, tauscher.T11, absoluteFeuchte21, massenstromAUL, tauscher.T21, ref feuchtRWZ, kWert, tauscher.Level, aktiveBreiteFinal, environmentMode,
                out absoluteFeuchte12, out kondensatMenge12, out temperatur12, out temperaturTrocken12, out absoluteFeuchte22, out kondensatMenge22, out temperatur22, out temperaturTrocken22);

            // Wet-bulb temperatures of both outlets are derived from the outlet dry temperature
            // and absolute humidity by HX.
            tauscher.AustrittAussenluftFeuchtTemperatur = hx.FeuchtTemperaturBeiTrockenTemperaturUndAbsoluterFeuchte(temperatur22, absoluteFeuchte22);
            tauscher.AustrittAbluftFeuchtTemperatur = hx.FeuchtTemperaturBeiTrockenTemperaturUndAbsoluterFeuchte(temperatur12, absoluteFeuchte12);

            // Only the CV series exchanges moisture between the streams; for the others the
            // outdoor absolute humidity is passed through unchanged and the moisture recovery
            // ratio stays 0.
            var mitFeuchteÜbertragung = tauscher.GegenstromTyp.Baureihe == GegenstromTypen.Baureihe.CV;

            double rückfeuchteZahlAussenluft = 0;
            if (mitFeuchteÜbertragung)
            {
                rückfeuchteZahlAussenluft = BerechneRFZAussenluft(absoluteFeuchte11, absoluteFeuchte21, absoluteFeuchte22);
            }

            double leistungFeucht;
            double leistungTrocken;

            if (mitFeuchteÜbertragung)
            {   
                // For CV the output is the outdoor mass flow times its enthalpy rise, taken as an
                // absolute value, and the dry output is set equal to it.
                double enthalpieAussenluft21 = GegenstromUtilities.BerechneEnthalpieAusTempUndFeuchte(tauscher.T21, absoluteFeuchte21);
                double enthalpieAussenluft22 = GegenstromUtilities.BerechneEnthalpieAusTempUndFeuchte(temperatur22, absoluteFeuchte22);
                // Diese Berechnung ist nicht direkt korrekt für den CV, da die absolute feuchte von teils kondensierter Luft im AUL-Austritt nicht beachtet wird.
                // Vgl. Story #3604
                BerechneLeistungÜberEnthalpien(massenstromAUL, enthalpieAussenluft21, enthalpieAussenluft22, out leistungFeucht, out leistungTrocken);
            }
            else
            {
                // Other series compute output from the temperature change of one stream; the dry
                // output is the wet one scaled by dry over wet efficiency.
                BerechneLeistungÜberTemperaturen(tauscher.T11, temperatur12, massenstromABL, tauscher.T21, temperatur22, massenstromAUL, kWert, feuchtRWZ, out leistungFeucht, out leistungTrocken);
            }

            double teilAnströmBreite = innenBreite;
            int teileAnströmung = tauscher.AnzahlTeilProdukte;
            // For height types from 106 weight is taken per section, not per part product: the net
            // width over AnzahlTeilungen + 1, counted that many times.
            if (tauscher.GegenstromTyp.HöhenTyp >= 106)
            {
                teilAnströmBreite = tauscher.NettoBreite / (tauscher.AnzahlTeilungen + 1);
                teileAnströmung = tauscher.AnzahlTeilungen + 1;
            }
            double? gewicht = BerechneGewicht(tauscher.GegenstromTyp, tauscher.Bypass, tauscher.BypassBreite, teilAnströmBreite, teileAnströmung);
            double abmessungA, abmessungH, abmessungD, plattenAbstand;
            double? abmessungE, abmessungL, abmessungF;
            // Housing dimensions depend only on type and bypass flap settings, not on the width;
            // the width is stored separately as AbmessungB.
            BerechneAbmessungen(tauscher.GegenstromTyp, tauscher.Bypass, out abmessungA, out abmessungH, out abmessungD, out plattenAbstand, out abmessungE, out abmessungL, out abmessungF);
            double abmessungB = tauscher.Breite;
            double? preis;
            string währung;
            string kundenID;
            DateTime? preisfaktorenZuletztGeändert;

            // The price stays null when no customer factor table is loaded or a needed price row
            // or factor is missing; the calculation continues either way.
            BerechnePreis(tauscher, out preis, out währung, out kundenID, out preisfaktorenZuletztGeändert);

            // Inlet states are recomputed for the whole unit from Menge11 and Menge21, not per
            // part product.
            tauscher.EintrittAbluftAbsoluteFeuchte = absoluteFeuchte11;
            tauscher.EintrittAbluftDichte = GegenstromUtilities.BerechneDichte(tauscher.T11, tauscher.Level, tauscher.EintrittAbluftAbsoluteFeuchte);
            tauscher.EintrittAbluftBetriebsvolumenstrom = GegenstromUtilities.BerechneEffektivesVolumen(tauscher.Menge11, tauscher.StromTyp, tauscher.EintrittAbluftDichte, tauscher.Level);
            // For nominal flows the given Menge is stored as the volume flow; otherwise the
            // operating volume flow is stored.
            tauscher.EintrittAbluftVolumenstrom = tauscher.StromTyp == AllgemeineTypen.VolumenstromTyp.NennVolumen ? tauscher.Menge11 : tauscher.EintrittAbluftBetriebsvolumenstrom;
            tauscher.EintrittAbluftMassenstrom = GegenstromUtilities.BerechneMassenstrom(tauscher.Menge11, tauscher.StromTyp, tauscher.EintrittAbluftDichte, tauscher.Level);
            tauscher.EintrittAbluftEnthalpie = GegenstromUtilities.BerechneEnthalpieAusTempUndFeuchte(tauscher.T11, tauscher.EintrittAbluftAbsoluteFeuchte);

            tauscher.EintrittAussenluftAbsoluteFeuchte = absoluteFeuchte21;
            tauscher.EintrittAussenluftDichte = GegenstromUtilities.BerechneDichte(tauscher.T21, tauscher.Level, tauscher.EintrittAussenluftAbsoluteFeuchte);
            tauscher.EintrittAussenluftBetriebsvolumenstrom = GegenstromUtilities.BerechneEffektivesVolumen(tauscher.Menge21, tauscher.StromTyp, tauscher.EintrittAussenluftDichte, tauscher.Level);
            tauscher.EintrittAussenluftVolumenstrom = tauscher.StromTyp == AllgemeineTypen.VolumenstromTyp.NennVolumen ? tauscher.Menge21 : tauscher.EintrittAussenluftBetriebsvolumenstrom;
            tauscher.EintrittAussenluftMassenstrom = GegenstromUtilities.BerechneMassenstrom(tauscher.Menge21, tauscher.StromTyp, tauscher.EintrittAussenluftDichte, tauscher.Level);
            tauscher.EintrittAussenluftEnthalpie = GegenstromUtilities.BerechneEnthalpieAusTempUndFeuchte(tauscher.T21, tauscher.EintrittAussenluftAbsoluteFeuchte);

            tauscher.AustrittAbluftTemperatur = temperatur12;
            tauscher.AustrittAbluftDichte = GegenstromUtilities.BerechneDichte(temperatur12, tauscher.Level, absoluteFeuchte12);
            // Mass flow passes through unchanged, so the outlet mass equals the inlet mass, and
            // the outlet volume follows from it at the outlet density.
            tauscher.AustrittAbluftMassenstrom = tauscher.EintrittAbluftMassenstrom;
            tauscher.AustrittAbluftVolumen = GegenstromUtilities.BerechneEffektivesVolumen(tauscher.EintrittAbluftMassenstrom, AllgemeineTypen.VolumenstromTyp.Massenstrom, tauscher.AustrittAbluftDichte, tauscher.Level);
            tauscher.AustrittAbluftAbsoluteFeuchte = absoluteFeuchte12;
            tauscher.AustrittAbluftRelativeFeuchte = GegenstromUtilities.BerechneRLFAusTemperaturUndFeuchte(temperatur12, absoluteFeuchte12, tauscher.Level);
            tauscher.AustrittAbluftEnthalpie = GegenstromUtilities.BerechneEnthalpieAusTempUndFeuchte(tauscher.AustrittAbluftTemperatur, tauscher.AustrittAbluftAbsoluteFeuchte);

            tauscher.AustrittAussenluftTemperatur = temperatur22;
            tauscher.AustrittAussenluftDichte = GegenstromUtilities.BerechneDichte(temperatur22, tauscher.Level, absoluteFeuchte22);
            tauscher.AustrittAussenluftMassenstrom = tauscher.EintrittAussenluftMassenstrom;
            tauscher.AustrittAussenluftVolumen = GegenstromUtilities.BerechneEffektivesVolumen(tauscher.EintrittAussenluftMassenstrom, AllgemeineTypen.VolumenstromTyp.Massenstrom, tauscher.AustrittAussenluftDichte, tauscher.Level);
            tauscher.AustrittAussenluftAbsoluteFeuchte = absoluteFeuchte22;
            tauscher.AustrittAussenluftRelativeFeuchte = GegenstromUtilities.BerechneRLFAusTemperaturUndFeuchte(temperatur22, absoluteFeuchte22, tauscher.Level);
            tauscher.AustrittAussenluftEnthalpie = GegenstromUtilities.BerechneEnthalpieAusTempUndFeuchte(tauscher.AustrittAussenluftTemperatur, tauscher.AustrittAussenluftAbsoluteFeuchte);

            // Condensate per part product is multiplied by the part count to give the unit total.
            tauscher.ErgebnisAbluftKondensation = kondensatMenge12 * tauscher.AnzahlTeilProdukte;
            // Stored velocities are face velocities, half the gap velocities checked above.
            tauscher.ErgebnisAbluftGeschwindigkeit = spaltGeschwindigkeit11 / 2;
            tauscher.ErgebnisAbluftDruckverlust = druckverlust11;
            tauscher.ErgebnisAbluftStandardDruckverlust = standardDruckverlust11;

            tauscher.ErgebnisAussenluftKondensation = kondensatMenge22 * tauscher.AnzahlTeilProdukte;
            tauscher.ErgebnisAussenluftGeschwindigkeit = spaltGeschwindigkeit21 / 2;
            tauscher.ErgebnisAussenluftDruckverlust = druckverlust21;
            tauscher.ErgebnisAussenluftStandardDruckverlust = standardDruckverlust21;

            // Wet and dry heat recovery ratios are both referred to the outdoor side, using the
            // wet and dry outdoor outlet temperatures.
            tauscher.ErgebnisAussenluftRückwärmezahlFeucht = BerechneRWZAussenluft(tauscher.T11, tauscher.T21, temperatur22);
            tauscher.ErgebnisAussenluftRückwärmezahlTrocken = BerechneRWZAussenluft(tauscher.T11, tauscher.T21, temperaturTrocken22);

            tauscher.ErgebnisAussenluftLeistung = leistungFeucht * tauscher.AnzahlTeilProdukte;
            tauscher.ErgebnisAussenluftLeistungTrocken = leistungTrocken * tauscher.AnzahlTeilProdukte;
            tauscher.ErgebnisAussenluftRückfeuchtezahl = rückfeuchteZahlAussenluft;

            tauscher.AbmessungA = abmessungA;
            tauscher.AbmessungB = abmessungB;
            tauscher.AbmessungH = abmessungH;
            tauscher.AbmessungD = abmessungD;
            tauscher.AbmessungE = abmessungE;
            tauscher.AbmessungL = abmessungL;
            tauscher.AbmessungF = abmessungF;
            tauscher.Plattenabstand = plattenAbstand;
            tauscher.AbmessungC = null;

            // AbmessungC is the width of one active section and is set only for a middle bypass, a
            // split core, or a bypass without sheet. For height types from 106 it is half the
            // width without bypass whenever there is a bypass or split; below 106 it divides by
            // the part count.
            if ((tauscher.Bypass.MitBypass && tauscher.Bypass.Mittig) ||
                (tauscher.AnzahlTeilungen > 0 || (tauscher.Bypass.MitBypass && tauscher.Bypass.OhneBlech)))
            {
                double bypBreite = tauscher.BypassBreite ?? 0;
                if (tauscher.GegenstromTyp.HöhenTyp >= 106)
                {
                    int aktiveBereiche = tauscher.Bypass.MitBypass || tauscher.AnzahlTeilungen > 0 ? 2 : 1;
                    tauscher.AbmessungC = (tauscher.Breite - bypBreite) / aktiveBereiche;
                }
                else
                {
                    tauscher.AbmessungC = (tauscher.Breite - bypBreite) / (tauscher.AnzahlTeilungen + 1);
                }
            }

            // AbmessungT is one section plus the bypass width. Example: width 1500, bypass 200,
            // one split below height type 106 gives C = 1300 / 2 = 650 and T = 850; both are
            // rounded down to whole numbers.
            tauscher.AbmessungT = null;
            if (tauscher.Bypass.MitBypass && tauscher.AnzahlTeilungen > 0)
            {
                tauscher.AbmessungT = (double) tauscher.AbmessungC + (double) tauscher.BypassBreite;
            }

            if (tauscher.AbmessungT != null)
            {
                tauscher.AbmessungT = Math.Floor((double) tauscher.AbmessungT);
            }
            if (tauscher.AbmessungC != null)
            {
                tauscher.AbmessungC = Math.Floor((double) tauscher.AbmessungC);
            }

            // IstEuroventZertifiziert is true for all CR and CK types and for CV types up to
            // height type 95.
            tauscher.IstEuroventZertifiziert = tauscher.GegenstromTyp.Baureihe == GegenstromTypen.Baureihe.CR ||
                                               (tauscher.GegenstromTyp.Baureihe == GegenstromTypen.Baureihe.CV && tauscher.GegenstromTyp.HöhenTyp <= 95) ||
                                               tauscher.GegenstromTyp.Baureihe == GegenstromTypen.Baureihe.CK;
            // IstTüvZertifiziert holds only for CR up to height type 95, and is cleared again for
            // plate spacing types above 26.
            tauscher.IstTüvZertifiziert = tauscher.GegenstromTyp.Baureihe == GegenstromTypen.Baureihe.CR && tauscher.GegenstromTyp.HöhenTyp <= 95;
            if (tauscher.GegenstromTyp.Baureihe == GegenstromTypen.Baureihe.CR)
            {
                // siehe TFS #42696
                if (tauscher.GegenstromTyp.PlattenabstandTyp > 26)
                {
                    tauscher.IstTüvZertifiziert = false;
                }
            }

            // The AHRI flag needs both the AHRI mode and inlet values inside the AHRI working
            // range.
            tauscher.IstAhriZertifiziert = environmentMode == EnvironmentMode.AHRI && SindEintrittsWerteImAhriAnwendungsbereich(tauscher);

            tauscher.Preis = preis;
            tauscher.Währung = währung;
            tauscher.PreisFaktorenKundenID = kundenID;
            tauscher.PreisFaktorenZuletztGeändert = preisfaktorenZuletztGeändert;
            // A weight of null, from a missing weight table entry, stays null; otherwise it is
            // rounded to a whole number.
            tauscher.Gewicht = gewicht == null ? null : (double?)Math.Round((double)gewicht);

            tauscher.MaxDifferenzDruck = GegenstromUtilities.HoleMaximalenDifferenzDruckWert(tauscher.GegenstromTyp);
            // Einfriergrenze reads T11, T21 and the stored exhaust condensate, and
            // BerechneDichtigkeitsdaten reads ErgebnisAussenluftDruckverlust, so both must run
            // after those results are written.
            tauscher.Einfriergrenze = BerechneEinfriergrenze(tauscher);
            BerechneDichtigkeitsdaten(tauscher);

            // Total effectiveness is computed from the stored whole-unit inlet and outlet states
            // of both streams.
            tauscher.ErgebnisAussenluftTotalEffektivität = UIUtilities.BerechneTotalEffektivität(tauscher.EintrittAbluftMassenstrom, tauscher.T11, tauscher.EintrittAbluftAbsoluteFeuchte, tauscher.AustrittAbluftTemperatur, tauscher.AustrittAbluftAbsoluteFeuchte, tauscher.EintrittAussenluftMassenstrom, tauscher.T21, tauscher.EintrittAussenluftAbsoluteFeuchte, tauscher.AustrittAussenluftTemperatur, tauscher.AustrittAussenluftAbsoluteFeuchte);
            tauscher.ErgebnisAussenluftSensibleEffektivitätTrocken = BerechneSensibleEffektivität(tauscher.EintrittAussenluftMassenstrom, tauscher.EintrittAbluftMassenstrom, tauscher.ErgebnisAussenluftRückwärmezahlTrocken);
            tauscher.ErgebnisAussenluftSensibleEffektivitätFeucht = BerechneSensibleEffektivität(tauscher.EintrittAussenluftMassenstrom, tauscher.EintrittAbluftMassenstrom, tauscher.ErgebnisAussenluftRückwärmezahlFeucht);

            // Latent effectiveness is only set for CV; for other series the property keeps
            // whatever value it already had.
            if (mitFeuchteÜbertragung)
            {
                tauscher.ErgebnisAussenluftLatenteEffektivität = BerechneLatenteEffektivität(tauscher.EintrittAussenluftMassenstrom, tauscher.EintrittAbluftMassenstrom, tauscher.ErgebnisAussenluftRückfeuchtezahl);
            }

            // Warnings and hints read temperatures, pressure drops, condensate and Einfriergrenze,
            // so they must come after all of these are stored.
            SetzeWarnungenUndHinweise(tauscher, environmentMode);
            // The efficiency class and the related thresholds are computed at fixed reference
            // conditions from the active part width and the per-part outdoor mass flow.
            BerechneEffizienz(tauscher.GegenstromTyp, aktiveBreiteNachLamellenabzug, massenstromAUL, tauscher.AustrittAussenluftMassenstrom, out var lEffizienz, out var hKlass, out var erfüllt, out var erpEff, environmentMode);

            tauscher.ErgebnisAussenluftLeistungsEffizienz = lEffizienz;
            tauscher.ErgebnisAussenluftHKlasse = hKlass;
            tauscher.ErgebnisAussenluftIstErp2018Erfüllt = erfüllt;
            tauscher.ErgebnisAussenluftThermischeEffizienzErp2018 = erpEff;

            // Berechnet is set only after every result is written, so an exception anywhere above
            // leaves it false.
            tauscher.Berechnet = true;
            return WinpolyExceptionType.noError;
        }

        /// <summary>
        /// Minimum total width: 400 for Kombi types, 50 for the CV and CK series, 150 for the
        /// others.
        /// </summary>
        internal static double HoleMinTauscherBreite(GegenstromTypBeschreibung gegenstromTyp)
            => gegenstromTyp.IstKombi
                ? 400
                : gegenstromTyp.Baureihe == GegenstromTypen.Baureihe.CV || gegenstromTyp.Baureihe == GegenstromTypen.Baureihe.CK ? 50 : 150;

        /// <summary>
        /// Bounds for the ratio outdoor volume over exhaust volume, used only by BerechneTauscher.
        /// </summary>
        private static void HoleMinMaxAussenluftAbluftMengenverhältnis(EnvironmentMode mode, out double minVerhältnis, out double maxVerhältnis)
        {
            if (AllgemeineParameter.GrenzenDeaktivieren)
            {
                // With limits disabled the range is practically open; the lower bound stays just
                // above zero.
                minVerhältnis = 0.00000001;
                maxVerhältnis = Double.MaxValue;
                return;
            }

            if (mode == EnvironmentMode.AHRI)
            {
                minVerhältnis = 0.8;
                maxVerhältnis = 1.25;
            }
            else
            {
                minVerhältnis = 0.1;
                maxVerhältnis = 10.0;
            }
        }
        /// <summary>
        /// Leakage data: the pressure drop increase in percent comes from the series name, plate
        /// spacing, height type, differential pressure and outdoor pressure drop, and its absolute
        /// value is that drop times the percentage over 100. Example: 150 Pa at 4 % gives 6 Pa.
        /// OACF is set to 1.
        /// </summary>
        private static void BerechneDichtigkeitsdaten(Gegenstrom tauscher)
        {
            tauscher.DruckverlustErhöhungProzent = Druckverlusterhöhungen.BerechneDruckverlusterhöhungInProzent(tauscher.GegenstromTyp.Baureihe.ToString(), tauscher.GegenstromTyp.PlattenabstandTyp, tauscher.GegenstromTyp.HöhenTyp, tauscher.DifferenzDruck, tauscher.ErgebnisAussenluftDruckverlust);
            tauscher.DruckverlustErhöhungAbsolut = tauscher.ErgebnisAussenluftDruckverlust * tauscher.DruckverlustErhöhungProzent / 100;
            tauscher.DichtigkeitOACF = 1;
            tauscher.DichtigkeitEATR = BerechneEATRInProzent(tauscher.GegenstromTyp, tauscher.ErgebnisAussenluftGeschwindigkeit, tauscher.DifferenzDruck);
        }

        private static double BerechneEATRInProzent(GegenstromTypBeschreibung typ, double aussenluftGeschwindigkeit, double differenzDruck)
        {
            return 0;
        }

        /// <summary>
        /// Raises a too-small bypass to the minimum instead of failing, but a too-wide one is an
        /// error. Returns null when the width is acceptable, the error code when throwExceptions is
        /// false, and throws otherwise. Example with a flap: 80 becomes 105; 420 fails against the
        /// maximum 400.
        /// </summary>
        private static WinpolyExceptionType? KorrigiereBypass(ref double bypassBreite, bool mitKlappe, Gegenstrom tauscher, bool throwExceptions)
        {
            // Bypass auf die minimal mögliche Breite korrigieren
            if (bypassBreite < HoleMinBypassBreite(mitKlappe, tauscher))
            {
                bypassBreite = HoleMinBypassBreite(mitKlappe, tauscher);
            }

            // Maximale Bypassbreite prüfen
            if (bypassBreite > HoleMaxBypassBreite(mitKlappe))
            {
                if (!throwExceptions)
                {
                    return WinpolyExceptionType.BypassZuBreit;
                }
                throw new WinpolyException(WinpolyExceptionType.BypassZuBreit);
            }
            return null;
        }

        /// <summary>
        /// Face velocity limits: minimum 0.5 in both modes, maximum 3 in the AHRI mode and 9
        /// otherwise; disabled limits give 0 and Double.MaxValue.
        /// </summary>
        private static void HoleMinMaxAnströmgeschwindigkeit(EnvironmentMode environmentMode, out double min, out double max)
        {
            if (AllgemeineParameter.GrenzenDeaktivieren)
            {
                min = 0;
                max = Double.MaxValue;
                return;
            }

            if(environmentMode == EnvironmentMode.AHRI)
            {
                min = 0.5;
                max = 3;
                return;
            }

            min = 0.5;
            max = 9;
        }

        /// <summary>
        /// Berechnet alle Wärmetauscher für die Suche.
        /// </summary>
        internal static List<Gegenstrom> BerechneMöglicheTauscher(Gegenstrom gegenstrom, EnvironmentMode mode, SuchEinstellungen suchEinstellungen)
        {
            // Width, both maximum pressure drops and both efficiency bounds are required; any
            // missing value throws before a single variant is calculated.
            if (gegenstrom == null)
            {
                throw new ArgumentNullException("gegenstrom");
            }

            if (suchEinstellungen == null)
            {
                throw new ArgumentNullException("suchEinstellungen");
            }

            if (!suchEinstellungen.Breite.HasValue)
            {
                throw new WinpolyException(WinpolyExceptionType.BreiteUngültig);
            }
            if ((!suchEinstellungen.MaxDruckverlustEA.HasValue) || (!suchEinstellungen.MaxDruckverlustSA.HasValue))
            {
                throw new WinpolyException(WinpolyExceptionType.MaximalerDruckverlustNichtDefiniert);
            }
            if (!suchEinstellungen.VonWirkungsgrad.HasValue)
            {
                throw new WinpolyException(WinpolyExceptionType.VorgabeWirkungsgradUngültig);
            }
            if (!suchEinstellungen.BisWirkungsgrad.HasValue)
            {
                throw new WinpolyException(WinpolyExceptionType.VorgabeWirkungsgradUngültig);
            }

            // Collects every variant that calculates and passes all filters.
            List<Gegenstrom> mögliche = new List<Gegenstrom>();

            // (Gehäusematerial Stahl verzinkt = Gehäusematerial Aluminium) für die Suchergebnisse einfach unterschiedliche Gehäusematerialien durchiterieren
            IEnumerable<PlattentauscherTypen.Gehäusematerial> gehäusematerialien = new[] { gegenstrom.Gehäusematerial };
            // Galvanized steel and aluminium housings are treated as interchangeable, so choosing
            // either tries both and each can become its own result.
            if ((gegenstrom.Gehäusematerial == PlattentauscherTypen.Gehäusematerial.StahlVerzinkt) || (gegenstrom.Gehäusematerial == PlattentauscherTypen.Gehäusematerial.Aluminium))
            {
                gehäusematerialien = new[] { PlattentauscherTypen.Gehäusematerial.StahlVerzinkt, PlattentauscherTypen.Gehäusematerial.Aluminium };
            }

            GegenstromTypBeschreibung typ = gegenstrom.GegenstromTyp;
            // Each combination of height type of the series, plate spacing type valid for that
            // height and housing material is calculated on its own clone from
            // GegenstromSerializer.CloneGegenstrom.
            foreach (int höhe in GegenstromUtilities.HoleMöglicheHöhenTypen(typ.Baureihe, null))
            {
                foreach (int abstand in GegenstromUtilities.HoleMöglichePlattenabstandTypen(typ.Baureihe, höhe))
                {
                    foreach (var teilGehäusematerial in gehäusematerialien)
                    {
                        try
                        {
                            // Alle Parameter setzen
                            Gegenstrom tauscher = GegenstromSerializer.CloneGegenstrom(gegenstrom);
                            tauscher.GegenstromTyp = new GegenstromTypBeschreibung(gegenstrom.GegenstromTyp.Baureihe, höhe, abstand);
                            tauscher.Breite = suchEinstellungen.Breite.Value;
                            tauscher.Gehäusematerial = teilGehäusematerial;
                            // Flap and sheet options depend on the type, so they are reloaded for
                            // the new type, and the chosen bypass settings are corrected to fit
                            // them before the calculation.
                            tauscher.Bypass.BypassMöglichkeiten.KlappenMöglichkeiten = GegenstromUtilities.HoleKlappenMöglichkeiten(tauscher.GegenstromTyp);
                            tauscher.Bypass.BypassMöglichkeiten.IstOhneBlechMöglich = GegenstromUtilities.HoleIstBypassOhneBlechMöglich(tauscher.GegenstromTyp);
                            tauscher.Bypass.KorrigiereKlappen();
                            tauscher.Bypass.KorrigiereIstOhneBlech();

                            // Wärmetauscher (Kopie) berechnen
                            BerechneTauscher(tauscher, mode, false);
                            // The returned code is not used; Berechnet alone tells whether the run
                            // finished, since it is still false after every early return.
                            if (!tauscher.Berechnet)
                            {
                                continue; // Berechnung fehlgeschlagen. Zum nächsten Tauscher.
                            }

                            // Prüfen, ob die maximale Diagonale eingehalten wird
                            if (suchEinstellungen.MaxDiagonale.HasValue)
                            {
                                // The diagonal is AbmessungE when it is set, which happens for
                                // units with a bypass flap, and AbmessungH otherwise.
                                double diagonale = (tauscher.AbmessungE == null ? tauscher.AbmessungH : (double)tauscher.AbmessungE);
                                if (diagonale > suchEinstellungen.MaxDiagonale.Value)
                                {
                                    continue; // Diagonale überschreitet die eingegebene maximale Diagonale.
                                }
                            }
                            // With the filter on, only variants for which BerechneEffizienz
                            // reported ErgebnisAussenluftIstErp2018Erfüllt are kept.
                            if (suchEinstellungen.ErPFilter)
                            {
                                if (!tauscher.ErgebnisAussenluftIstErp2018Erfüllt)
                                {
                                    continue;
                                }
                            }

                            double druckverlustAbluft;
                            double druckverlustFrischluft;
                            // For nominal flows the standard-density pressure drops are compared,
                            // otherwise the drops at actual density.
                            if (tauscher.StromTyp == AllgemeineTypen.VolumenstromTyp.NennVolumen)
                            {
                                druckverlustAbluft = tauscher.ErgebnisAbluftStandardDruckverlust;
                                druckverlustFrischluft = tauscher.ErgebnisAussenluftStandardDruckverlust;
                            }
                            else
                            {
                                druckverlustAbluft = tauscher.ErgebnisAbluftDruckverlust;
                                druckverlustFrischluft = tauscher.ErgebnisAussenluftDruckverlust;
                            }

                            // There is 10 % tolerance over the requested maximum: a limit of 200
                            // accepts up to 220.
                            if (druckverlustAbluft > 1.1 * suchEinstellungen.MaxDruckverlustEA.Value)
                            {
                                continue; // Abluft-Druckverlust überschreitet Maximum.
                            }
                            if (druckverlustFrischluft > 1.1 * suchEinstellungen.MaxDruckverlustSA.Value)
                            {
                                continue; // Außenluft-Druckverlust überschreitet Maximum.
                            }

                            // Prüfen ob Wirkungsgrad eingehalten wird
                            double minWirkungsgrad = Math.Min(suchEinstellungen.VonWirkungsgrad.Value, suchEinstellungen.BisWirkungsgrad.Value);
                            // Von and Bis may be given in either order. The efficiency ratio is
                            // compared in percent, so 0.78 counts as 78, and the wet or dry value
                            // is chosen by WirkungsgradTrocken.
                            double maxWirkungsgrad = Math.Max(suchEinstellungen.VonWirkungsgrad.Value, suchEinstellungen.BisWirkungsgrad.Value);

                            double wirkungsgrad = suchEinstellungen.WirkungsgradTrocken ?
                                                      tauscher.ErgebnisAussenluftRückwärmezahlTrocken : tauscher.ErgebnisAussenluftRückwärmezahlFeucht;
                            wirkungsgrad *= 100;

                            if (wirkungsgrad < minWirkungsgrad)
                            {
                                continue; // Wirkungsgrad ist zu klein.
                            }
                            if (wirkungsgrad > maxWirkungsgrad)
                            {
                                continue; // Wirkungsgrad ist zu groß.
                            }

                            // Alle Prüfungen bestanden => in die Liste aufnehmen
                            mögliche.Add(tauscher);
                        }
                        catch (Exception)
                        {
                            // Mit den gegebenen Parametern kann ein Wärmetauscher nicht berechnet werden.
                        }
                    }
                }
            }

            // An empty list is reported as keineLösung rather than returned. Exceptions from
            // single variants are swallowed by the catch, so they only show up as missing entries.
            if (mögliche.Count == 0)
            {
                throw new WinpolyException(WinpolyExceptionType.keineLösung);
            }
            return mögliche;
        }

        /// <summary>
        /// Berechnet den Druckverlust.
        /// </summary>
        public static double BerechneDruckverlust(GegenstromTypBeschreibung typ, double spaltGeschwindigkeit, double dichte, EnvironmentMode environmentMode)
        {
            // Looks the pressure drop up in the type's data points by gap velocity and density;
            // the mode selects the data set.
            return GegenstromDatenpunkte.HoleDruckverlust(typ, spaltGeschwindigkeit, dichte, environmentMode);
        }

        /// <summary>
        /// Berechnet den trockenen Wirkungsgrad.
        /// </summary>
        public static double BerechneTrockenWirkungsgrad(GegenstromTypBeschreibung typ, double aktiveBreite, double masseAUL, double dichteAUL, double masseABL, double dichteABL,
            bool berechneAULWirkungsgrad, EnvironmentMode environmentMode)
        {
            // Each stream gets its own heat transfer coefficient from its gap velocity. The two
            // are combined in series, and the result goes with the heat transfer area into the NTU
            // method.
            double spaltAUL = BerechneSpaltGeschwindigkeit(typ, aktiveBreite, masseAUL, dichteAUL);
            double kWertAUL = BerechneKWert(typ, spaltAUL, environmentMode);
            double spaltABL = BerechneSpaltGeschwindigkeit(typ, aktiveBreite, masseABL, dichteABL);
            double kWertABL = BerechneKWert(typ, spaltABL, environmentMode);
            double gemittelterKWert = BerechneGemitteltenKWert(kWertAUL, kWertABL);
            double heizflächeInQuadratmeter = BerechneHeizflächeInQuadratmeter(typ, aktiveBreite);
            return BerechneWirkungsgrad(gemittelterKWert, heizflächeInQuadratmeter, masseAUL, masseABL, berechneAULWirkungsgrad);
        }

        /// <summary>
        /// Berechnet den Wärmeübertragungsgrad für die AUL (im Referenz-Excel AULWirkungsgrad genannt).
        /// </summary>
        private static double BerechneWirkungsgrad(double kWert, double heizflächeInQuadratmeter, double masseAUL, double masseABL,
            bool berechneAULWirkungsgrad)
        {
            // Swapping the masses makes the exhaust the reference stream, so the same formula
            // yields the efficiency of either side.
            if (!berechneAULWirkungsgrad)
            {
                // Bei AULWirkungsgrad ist der Brüter mit AUL als Bezugsmassenstrom.
                // Bei ABLWirkungsgrad halt mit ABL.
                Swap(ref masseAUL, ref masseABL);
            }

            // After the optional swap masseAUL holds the reference stream, the one whose
            // efficiency is returned.
            double bezugsmassenstrom = masseAUL;
            double spezC = 1004; // Referenz: Siehe Excel, Zelle Kugel2, Wert 1004 war hardcoded.
            double spezWärmeBezugsmassenstrom = spezC * bezugsmassenstrom;
            // NTU is the coefficient times the area over the heat capacity rate of the reference
            // stream, using a fixed specific heat of 1004.
            double nTU = kWert * heizflächeInQuadratmeter / spezWärmeBezugsmassenstrom; //Anzahl der Übertragungseinheiten

            double wirkungsgrad;

            //Formel nach VDI2094
            if (Math.Abs(masseAUL - masseABL) < 0.00001)
            {
                // Fall Abluft = Außenluftstrom
                wirkungsgrad = nTU / (1 + nTU);
            }
            else
            {
                // Fall Abluft != Außenluftstrom
                double r = masseAUL / masseABL;
                // Example: NTU 3 with equal flows gives 3 / 4 = 0.75. With r = 0.5 it gives (1 −
                // e^−1.5) / (1 − 0.5·e^−1.5) ≈ 0.874, so a reference stream smaller than the other
                // one reaches a higher efficiency.
                wirkungsgrad = (1 - Math.Exp(nTU * (r - 1))) / (1 - r * Math.Exp(nTU * (r - 1)));
            }

            return wirkungsgrad;
        }

        /// <summary>
        /// Berechnet den notwendigen Außenluftbypass.
        /// </summary>
        /// <param name="minBypassBreite">Die minimale automatische Bypassbreite</param>
        private static double BerechneBypassBreite(GegenstromTypBeschreibung typ, bool mitKlappe, double breite, double bypassRahmenabzug,
            double bypassLamellenüberdeckungsAbzug, double dichte, double volumenstrom, double? minBypassBreite, EnvironmentMode environmentMode)
        {
            // Iterative balance: starting from a bypass of 100, the outdoor pressure drop through
            // the remaining core is compared with the drop through the bypass, and the bypass
            // width is rescaled until both match.
            double bypassBreite = 100; //D26  hier Start mit Typbezeichnung vor Abzug der Nachrüstklappe
            double rest = breite - bypassBreite - bypassRahmenabzug;
            bool iterationVollständig = true;
            while (iterationVollständig)
            {
                // The core width left over on each pass is the inner width minus the bypass, its
                // frame deduction and the slat overlap deduction.
                double effektiveBreite = rest - bypassLamellenüberdeckungsAbzug;
                double anströmfläche = BerechneAnströmfläche(typ, effektiveBreite);
                double anströmhöheInMillimeter = anströmfläche / effektiveBreite * Math.Pow(10, 6);
                double anströmgeschwindigkeit = volumenstrom / Constants.HourToSeconds / anströmfläche;
                // druckverlust holds the gap velocity, twice the face velocity, which is the input
                // BerechneDruckverlust expects.
                double druckverlust = anströmgeschwindigkeit * 2;
                double dpAussen = BerechneDruckverlust(typ, druckverlust, dichte, environmentMode); //Außenluftdruckverlust bei 100-er Bypass
                // Without a flap a fixed 10 comes off the opening height; with a flap the type's
                // slat height deduction from CRUtilities is used instead.
                double bypassklappenhöhenabzug = 10;
                if (mitKlappe)
                {
                    bypassklappenhöhenabzug = CRUtilities.HoleBypassLamellenHöhenabzug(typ);
                }

                // The bypass opening is the core face height less the height deduction, times the
                // current bypass width; both factors are divided by 1000 before multiplying.
                double daMaxAußen = (anströmhöheInMillimeter - bypassklappenhöhenabzug) / 1000 * (bypassBreite / 1000);
                double außenluftströmung = volumenstrom / Constants.HourToSeconds / daMaxAußen; //U27 Bypassgeschwindigkeit

                double dpBypass = BerechneBypassDruckverlust(außenluftströmung, dichte); //Bypassdruckverlust
                // faktor equals 1 / sqrt(dpAussen / dpBypass): when the bypass loses more pressure
                // than the core the bypass is widened, otherwise narrowed. Example: dpAussen 100
                // and dpBypass 144 give faktor 1.2.
                double faktor = 1 / Math.Sqrt(1 + (dpAussen - dpBypass) / dpBypass); //u34
                // The loop ends once the two drops differ by at most 1 % of the bypass drop; every
                // other pass rescales the bypass and recomputes the remaining width.
                iterationVollständig = Math.Abs((dpAussen - dpBypass) / dpBypass) > .01;
                if (iterationVollständig)
                {
                    bypassBreite = bypassBreite * faktor;
                    rest = breite - bypassBreite - bypassRahmenabzug;
                }
            }

            // The frame deduction is added back, so the result is the gross bypass width including
            // its frame. A configured minimum automatic width wins when the result is smaller and
            // is rounded with RoundNearest5Ceiling; otherwise RoundNearest5 is applied.
            double resultat = bypassBreite + bypassRahmenabzug;

            if (minBypassBreite.HasValue && resultat < minBypassBreite.Value)
            {
                return Utilities.RoundNearest5Ceiling(minBypassBreite.Value);
            }
            return Utilities.RoundNearest5(resultat);
        }

        /// <summary>
        /// Berechnet die Bypass-Anströmgeschwindigkeit
        /// </summary>
        internal static double BerechneBypassAnströmgeschwindigkeit(GegenstromTypBeschreibung typ, bool mitKlappe, double bypassBreite,
            double bypassRahmenabzug, double volumenstrom)
        {
            // The open width is the gross bypass width less its frame deduction, and the open
            // height is the type's face height less 10, or less the slat height deduction with a
            // flap.
            double außenBreite = (bypassBreite - bypassRahmenabzug); //U5 in erstCS21_bothv1.xlsm
            double außenLuftHöhe = CRUtilities.HoleAnströmhöhe(typ);
            double außenluftklappenhöhenabzug = 10;
            if (mitKlappe)
            {
                außenluftklappenhöhenabzug = CRUtilities.HoleBypassLamellenHöhenabzug(typ);
            }

            // volumenstrom is divided by Constants.HourToSeconds, so it is expected per hour, and
            // the result is the air velocity in the open bypass area.
            double daMaxAußen = (außenLuftHöhe - außenluftklappenhöhenabzug) / 1000 * (außenBreite / 1000); // 10 rechenblatt S.60
            return volumenstrom / Constants.HourToSeconds / daMaxAußen;
        }

        /// <summary>
        /// Berechnet den Luftdruckverlust im Bypass in Pa
        /// </summary>
        /// <param name="vBypass">Die Luftgeschwindigkeit im Bypass</param>
        /// <param name="dichte"></param>
        private static double BerechneBypassDruckverlust(double vBypass, double dichte)
        {
            // Example: density 1.2 and velocity 5 give 1.35 × 1.2 / 2 × 25 = 20.25.
            double bwDruckverlust = 1.35 * dichte / 2 * vBypass * vBypass; //rechenblatt S.49
            return bwDruckverlust;
        }

        /// <summary>
        /// Minimum bypass width: 50 without flap, 105 with flap unless a special type minimum
        /// applies.
        /// </summary>
        public static double HoleMinBypassBreite(bool mitKlappe, Gegenstrom gegenstrom, bool spezialKundenBreiteErlauben = true)
        {
            if (!mitKlappe)
            {
                return 50;
            }

            // The special minimum is only considered when spezialKundenBreiteErlauben is true;
            // SetzeWarnungenUndHinweise passes false so it can detect widths that rely on it.
            if (spezialKundenBreiteErlauben)
            {
                var speziel = HoleMinBypassBreiteFürSpezialTyp(gegenstrom);
                if (speziel.HasValue)
                {
                    return speziel.Value;
                }
            }

            return 105;
        }

        /// <summary>
        /// The limit is 400 with and without a flap.
        /// </summary>
        public static double HoleMaxBypassBreite(bool mitKlappe)
        {
            return 400;
        }

        /// <summary>
        /// Turns the dry heat recovery ratio into a wet one with a correction factor k. k is a
        /// polynomial in the deviation of relative humidity from 57 and in log10 of the inlet
        /// temperature difference, scaled by the type factor.
        /// </summary>
        public static double BerechneFeuchtWirkungsgrad(double trockenRWZ, double deltaEintrittsTemperaturen, double relativeFeuchte, double typFaktor)
        {
            double dTemp = deltaEintrittsTemperaturen;
            double z41 = relativeFeuchte - 57;     //Abweichung der Feuchte von der Bezugsbedingung (s. Tabelle wdat)

            if (dTemp < 0)
            {
                dTemp = -dTemp;
            }

            // The temperature difference is used as an absolute value, and 0 is replaced by 1 so
            // that Log10 stays finite; dtmp1 is then −1.5.
            if (dTemp == 0)
            {
                dTemp = 1;
            }

            double dtmp1 = Math.Log10(dTemp) - 1.5;

            double z40 = 0.00480395 * z41;
            double z42 = 0.2839955 * dtmp1;
            double z43 = 0.00002496702 * z41 * z41;
            double z44 = 0.00167073 * z41 * dtmp1;
            double z45 = 0.2037419 * (dtmp1 * dtmp1);

            // Example: at 57 % humidity and a difference of about 31.6 (log10 = 1.5) all deviation
            // terms vanish and k = 1.116628.
            double k = 1.116628 + z40 + z42 + z43 + z44 - z45;

            // Below 10 % relative humidity k is 1, and since the fractional part is then 0, the
            // wet ratio equals the dry ratio apart from the cap.
            if (relativeFeuchte < 10)
            {
                k = 1;
            }

            // k below 1 is raised to just above 1, so the wet ratio is never below the dry one.
            // Example: 57 % and a difference of 10 give k ≈ 1.1166 − 0.1420 − 0.0509 ≈ 0.924,
            // raised to 1.00001.
            if (k < 1)
            {
                k = 1.00001;
            }

            // Only the fractional part of k is scaled by typFaktor: k 1.116628 with factor 0.5
            // becomes 1.058314, so a dry 0.8 becomes about 0.847.
            k = Math.Truncate(k) + (k - Math.Truncate(k)) * typFaktor;

            // Both the dry input and the wet result are capped at 0.963.
            if (trockenRWZ > m_MaxRückWärmezahl)
            {
                trockenRWZ = m_MaxRückWärmezahl;
            }

            double feuchtRWZ = trockenRWZ * k;

            if (feuchtRWZ > m_MaxRückWärmezahl)
            {
                feuchtRWZ = m_MaxRückWärmezahl;
            }

            return feuchtRWZ;
        }

        public static double BerechneKWert(GegenstromTypBeschreibung typ, double spaltGeschwindigkeit, EnvironmentMode environmentMode)
        {
            return GegenstromDatenpunkte.HoleKWert(typ, spaltGeschwindigkeit, environmentMode);
        }

        /// <summary>
        /// The gap velocity is twice the face velocity.
        /// </summary>
        private static double BerechneSpaltGeschwindigkeit(GegenstromTypBeschreibung typ, double aktiveBreite, double masseProSekunde,
            double dichte)
        {
            return BerechneAnströmGeschwindigkeit(typ, aktiveBreite, masseProSekunde, dichte) * 2;
        }

        /// <summary>
        /// The face velocity is mass flow over density, which gives the volume flow per second,
        /// divided by the type's face area for this active width.
        /// </summary>
        internal static double BerechneAnströmGeschwindigkeit(GegenstromTypBeschreibung typ, double aktiveBreite, double masseProSekunde,
            double dichte)
        {
            double volumenStromProSekunde = masseProSekunde / dichte;
            double anströmfläche = BerechneAnströmfläche(typ, aktiveBreite);
            return volumenStromProSekunde / anströmfläche;
        }

        private static double BerechneAnströmfläche(GegenstromTypBeschreibung typ, double aktiveBreite)
        {
            return CRUtilities.HoleAnströmfläche(typ, aktiveBreite);
        }
        private static double BerechneHeizflächeInQuadratmeter(GegenstromTypBeschreibung typ, double aktiveBreite)
        {
            return GegenstromUtilities.HoleHeizflächeInQuadratmeter(typ, aktiveBreite);
        }

        /// <summary>
        /// The two coefficients are combined in series. Example: 20 and 30 give 1 / (1/40 + 1/60) =
        /// 24; equal coefficients return that same value.
        /// </summary>
        private static double BerechneGemitteltenKWert(double kWert1, double kWert2)
        {
            double gemittelterKWert = 1 / (1 / (2 * kWert1) + 1 / (2 * kWert2)); //D52
            return gemittelterKWert;
        }

        /// <summary>
        /// Adds up core, bypass housing, flap and console weights from the weight table. Any
        /// missing entry that the configuration needs makes the whole result null instead of a
        /// partial sum.
        /// </summary>
        private static double? BerechneGewicht(GegenstromTypBeschreibung typ, BypassBeschreibung bypass, double? bypassBreite, double teilBreite, int anzahlTeilProdukte)
        {
            double korpus = 0;
            var korpusGewicht = GegenstromGewichte.HoleGewichtPosition(typ, GegenstromGewichte.GruppenTyp.Basis);
            if (korpusGewicht == null || korpusGewicht.GrundGewicht == null || korpusGewicht.MillimeterGewicht == null)
            {                
                return null;
            }

            // Core weight is base weight plus weight per width times the part width, and it is
            // counted once per part in the final sum.
            korpus = ((double)korpusGewicht.GrundGewicht) + teilBreite * ((double)korpusGewicht.MillimeterGewicht);
            double bypassKorpus = 0;
            double bypassKlappe = 0;
            double bypassKon = 0;
            // Bypass housing weight only applies to a bypass with sheet; without a bypass or with
            // OhneBlech the bypass terms stay 0.
            if (bypass != null && bypass.MitBypass == true && bypass.OhneBlech == false)
            {
                if (bypassBreite == null || korpusGewicht.BypassGrundGewicht == null || korpusGewicht.BypassMillimeterGewicht == null)
                {
                    return null;
                }
                bypassKorpus = ((double)korpusGewicht.BypassGrundGewicht) + (((double)korpusGewicht.BypassMillimeterGewicht) * ((double)bypassBreite));
                // The flap spans all parts plus the bypass, so its weight per width uses that
                // total length.
                double länge = teilBreite * anzahlTeilProdukte + ((double)bypassBreite);
                if (bypass.OhneKlappe == false)
                {
                    // The three aluminium flap materials share the weight key "ALU"; every other
                    // material looks up "UNBEKANNT".
                    string klappenmaterial = "UNBEKANNT";
                    if (bypass.Klappenmaterial == BypassTypen.BypassKlappenmaterial.AluRALbeschichtet
                        || bypass.Klappenmaterial == BypassTypen.BypassKlappenmaterial.Alu
                        || bypass.Klappenmaterial == BypassTypen.BypassKlappenmaterial.AluSilikonVerdichtet)
                    {
                        klappenmaterial = "ALU";
                    }
                    var klappenGewicht = GegenstromGewichte.HoleGewichtPosition(typ, GegenstromGewichte.GruppenTyp.BypKlappe, klappenmaterial);
                    if (klappenGewicht == null || klappenGewicht.GrundGewicht == null || klappenGewicht.MillimeterGewicht == null)
                    {
                        return null;
                    }
                    bypassKlappe = ((double)klappenGewicht.GrundGewicht) + länge * ((double)klappenGewicht.MillimeterGewicht);
                    // A console weight is added only for a flap with an inner drive shaft.
                    if (bypass.Antriebsposition == BypassTypen.BypassAntriebsposition.InnenliegendeAntriebswelle)
                    {
                        var konGewicht = GegenstromGewichte.HoleGewichtPosition(typ, GegenstromGewichte.GruppenTyp.BypKonsole);
                        if (konGewicht == null || konGewicht.GrundGewicht == null)
                        {
                            return null;
                        }
                        bypassKon = (double)konGewicht.GrundGewicht;
                    }
                }
            }

            // Example: 2 parts of 40 each, bypass housing 10 and flap 8 give 2 × 40 + 10 + 8 + 0 =
            // 98.
            return anzahlTeilProdukte * korpus + bypassKorpus + bypassKlappe + bypassKon;
        }

        private static double BerechneRWZFeuchtFaktor(GegenstromTypBeschreibung typ)
        {
            return GegenstromKonstanten.HoleRWZFeuchtFaktor(typ);
        }

        /// <summary>
        /// Returns the number of splits, that is parts minus one. Widths beyond what the largest
        /// allowed split count can hold throw BreiteUngültig directly, whatever throwExceptions a
        /// caller was given.
        /// </summary>
        internal static int BerechneAnzahlTeilungen(GegenstromTypBeschreibung typ, double breite, double bypassBreite, bool bypassMitte)
        {
            bool istEinVier4Gerät = typ.HöhenTyp < 106;

            // Maximum width per part: 1000 below height type 106, 700 for CV height types 17, 23
            // and 27, and for CV height type 36 either 500 (plate spacing 22) or 700. Height types
            // from 106 use fixed limits below and never read this value.
            double grenzeZumGroßen4erAnstatt5er = istEinVier4Gerät ? 1000.0 : 0.0;

            if (typ.Baureihe == GegenstromTypen.Baureihe.CV && (typ.HöhenTyp == 17 || typ.HöhenTyp == 23 || typ.HöhenTyp == 27))
            {
                grenzeZumGroßen4erAnstatt5er = 700.0;
            }

            if (typ.Baureihe == GegenstromTypen.Baureihe.CV && typ.HöhenTyp == 36)
            {
                if (typ.PlattenabstandTyp == 22)
                {
                    grenzeZumGroßen4erAnstatt5er = 500.0;
                }
                else
                {
                    grenzeZumGroßen4erAnstatt5er = 700.0;
                }
            }

            // Height types from 106 ignore the bypass: up to 2250 no split, up to 4500 one split,
            // anything wider throws.
            if (istEinVier4Gerät == false)
            {
                if (breite <= 2250)
                {
                    return 0;
                }
                if (breite <= 4500)
                {
                    return 1;
                }
                throw new WinpolyException(WinpolyExceptionType.BreiteUngültig);
            }

            // Example with limit 1000: width 1800 without bypass gives 1 split; 2400 gives 2
            // splits, because 2400 / 3 = 800 fits.
            double breiteOhneBypass = breite - bypassBreite;
            if (breiteOhneBypass <= grenzeZumGroßen4erAnstatt5er)
            {
                // nur ein Produkt
                return 0;
            }
            if (breiteOhneBypass <= 2 * grenzeZumGroßen4erAnstatt5er)
            {
                // zwei Produkte
                return 1;
            }

            // With a middle bypass more than two parts means 3 splits and four parts. Example:
            // 3200 fails without a middle bypass (3200 / 3 > 1000) but passes with one (3200 / 4 =
            // 800).
            if (bypassMitte == true)
            {
                if (breiteOhneBypass / 4 > grenzeZumGroßen4erAnstatt5er)
                {
                    //Breite überschritten
                    throw new WinpolyException(WinpolyExceptionType.BreiteUngültig);
                }
                return 3;
            }

            // Without a middle bypass three parts are the most allowed.
            if (breiteOhneBypass / 3 > grenzeZumGroßen4erAnstatt5er)
            {
                //Breite überschritten
                throw new WinpolyException(WinpolyExceptionType.BreiteUngültig);
            }
            return 2;
        }

        /// <summary>
        /// Ermittelt die Abmessungen
        /// </summary>
        public static void BerechneAbmessungen(GegenstromTypBeschreibung typ, BypassBeschreibung bypass, out double abmessungA, 
            out double abmessungH, out double abmessungD, out double plattenAbstand, out double? abmessungE, out double? abmessungL, out double? abmessungF)
        {
            // Base dimensions come from CRUtilities; E and L are only set when the bypass has a
            // flap, otherwise both are null.
            var istMitBypassKlappe = bypass.MitBypass && !bypass.OhneKlappe;
            CRUtilities.HoleAbmessungen(typ, istMitBypassKlappe, out abmessungA, out abmessungH, out abmessungD, out abmessungF);
            plattenAbstand = GegenstromUtilities.BerechnePlattenabstand(typ.Baureihe, typ.HöhenTyp, typ.PlattenabstandTyp);

            if (istMitBypassKlappe)
            {
                // From height type 106, E and L add 46 to H and A.
                if (typ.HöhenTyp >= 106)
                {
                    abmessungE = abmessungH + 46;
                    abmessungL = abmessungA + 46;
                }
                else
                {
                    // Für ErP 2015 bzw. 2018 Änderungen.
                    double delta = 45d;
                    // Below height type 106 the allowance is 45, raised to 83 for height type 31
                    // and to 63 for height type 39 when the drive shaft is inside.
                    var istInnenliegendeAntriebswelle = bypass.Antriebsposition == BypassTypen.BypassAntriebsposition.InnenliegendeAntriebswelle;
                    if (istInnenliegendeAntriebswelle && typ.HöhenTyp == 31)
                    {
                        delta = 83d;
                    }
                    if (istInnenliegendeAntriebswelle && typ.HöhenTyp == 39)
                    {
                        delta = 63;
                    }

                    abmessungE = abmessungH + delta;
                    abmessungL = abmessungA + delta;
                }
            }
            else
            {
                abmessungE = null;
                abmessungL = null;
            }
        }

        /// <summary>
        /// Berechnet die Austrittswerte beider Luftströme.
        /// </summary>
        private static void BerechneAustrittsWerte(GegenstromTypBeschreibung typ, double absoluteFeuchte11, double masse11, double t11, double absoluteFeuchte21, double masse21,
            double t21, ref double rwzFeuchtErwärmendeSeite, double rwzTrockenErwärmendeSeite, double höheÜberMeer, double aktiveBreite, EnvironmentMode mode, out double absoluteFeuchte12,
            out double kondensatMenge12, out double t12, out double t12Trocken, out double absoluteFeuchte22, out double kondensatMenge22, out double t22, out double t22Trocken)
        {
            // Computes both outlet states. Side 11 must be the warm side, so the inputs are
            // swapped when the outdoor air is warmer, and the outputs are swapped back at the end.
            // The wet ratio can be changed through ref when no condensation occurs.
            double massenstromVerhältnis = masse11 / masse21; // D71
            // HX Objekt
            HX rechner = new HX(höheÜberMeer);

            bool swapNeeded = false;
            // After the swap the mass ratio is inverted so it still means warm-side mass over
            // cold-side mass.
            if (t11 < t21)
            {
                // Fall Außenluft auf der wärmegebenden Seite: Temps vertauschen, damit Berechnung durchgeführt wird.
                // Am Ende muss das Ergebnis entsprechend getauscht werden.
                swapNeeded = true;
                Swap(ref absoluteFeuchte11, ref absoluteFeuchte21);
                Swap(ref masse11, ref masse21);
                Swap(ref t11, ref t21);
                massenstromVerhältnis = 1 / massenstromVerhältnis;
            }

            var mitFeuchteÜbertragung = typ.Baureihe == GegenstromTypen.Baureihe.CV;

            //Ausströmung
            t22Trocken = (t11 - t21) * rwzTrockenErwärmendeSeite + t21; //I42
            // Example: t11 22, t21 −5 and dry ratio 0.8 give t22Trocken = 27 × 0.8 − 5 = 16.6. CV
            // takes this dry temperature as its wet result too; other series apply the wet ratio
            // instead.
            if (mitFeuchteÜbertragung)
            {
                t22 = t22Trocken;
            }
            else
            {
                t22 = (t11 - t21) * rwzFeuchtErwärmendeSeite + t21; //J42
            }

            double absoluteFeuchte22Theoretisch = 0;

            // CV moisture transfer: the cold stream gains a share of the humidity difference given
            // by the theoretical moisture recovery ratio from GegenstromFeuchteKonstanten.
            if (mitFeuchteÜbertragung)
            {
                var dichteAbluft = GegenstromUtilities.BerechneDichte(t11, höheÜberMeer, absoluteFeuchte11);
                var dichteAussenluft = GegenstromUtilities.BerechneDichte(t21, höheÜberMeer, absoluteFeuchte21);
                var rückfeuchtezahl = BerechneTheoretischeRückfeuchtzahl(typ, aktiveBreite, t11, masse11, dichteAbluft, t21, masse21, dichteAussenluft, mode);
                var feuchteDelta = swapNeeded ? (absoluteFeuchte11 - absoluteFeuchte21) : (absoluteFeuchte11 - absoluteFeuchte21);
                var feuchteDeltaTheoretisch = (absoluteFeuchte11 - absoluteFeuchte21) / massenstromVerhältnis;

                // Theoretical outdoor outlet humidity: the cold inlet humidity plus the ratio
                // times the humidity difference between the streams.
                var feuchte22Theoretisch = absoluteFeuchte21 + feuchteDelta * rückfeuchtezahl;
                var feuchte22SättigungMaximal = rechner.FeuchteBerechnenAusTempUndRLF(t22, 100);  // bei 100% Luft-Rh
                // The result is clamped between 0 and the saturation humidity at t22.
                absoluteFeuchte22 = Math.Max(0, Math.Min(feuchte22Theoretisch, feuchte22SättigungMaximal));

                // When saturation limited the outlet humidity, the ratio is recomputed from the
                // humidity actually gained, so the exhaust-side balance below matches it.
                if (absoluteFeuchte22 == feuchte22SättigungMaximal && absoluteFeuchte22 != 0)
                {
                    // Notwendig wenn die absolute Feuchte auf der Außenluftseite auf den Max-Wert begrenzt wird.
                    // Beeinflusst absoluteFeuchte12 27.10.2013
                    rückfeuchtezahl = (absoluteFeuchte21 - absoluteFeuchte22) / (absoluteFeuchte21 - absoluteFeuchte11);
                }

                // The warm stream loses the transferred humidity scaled by the mass ratio; this
                // theoretical value replaces the inlet humidity in the exhaust checks below.
                absoluteFeuchte22Theoretisch = absoluteFeuchte11 - feuchteDeltaTheoretisch * rückfeuchtezahl;
            }
            else
            {
                absoluteFeuchte22 = absoluteFeuchte21;
            }

            // Before any swap back, the cold stream never condenses here; only the warm side can
            // produce condensate.
            kondensatMenge22 = 0; //M42

            //Absaugung
            t12Trocken = (t21 - t11) / massenstromVerhältnis * rwzTrockenErwärmendeSeite + t11;

            // The warm stream cools by the cold stream's temperature rise scaled by the mass
            // ratio; equal masses in the example above give 22 − 21.6 = 0.4. Above 100 the
            // humidity model is skipped: dry outlet temperature, no condensate and humidity 0.
            if (t11 > 100)
            {
                t12 = t12Trocken;
                kondensatMenge12 = 0; //G42
                absoluteFeuchte12 = 0; //E42
            }
            else
            {
                // Berechnungsansatz: Der Temperatur-Abfall wird über die Enthalpie berechnet.
                double enthalpieAUL21 = GegenstromUtilities.BerechneEnthalpieAusTempUndFeuchte(t21, absoluteFeuchte21);
                double enthalpieAUL22 = GegenstromUtilities.BerechneEnthalpieAusTempUndFeuchte(t22, absoluteFeuchte22);
                // Energy balance: the enthalpy the cold stream gains, divided by the mass ratio,
                // is what the warm stream loses per unit of its own mass.
                double enthalpieDelta = (enthalpieAUL22 - enthalpieAUL21) / massenstromVerhältnis; // D24 x24Download_update_v5.xlsm
                double enthalpieAbluft = GegenstromUtilities.BerechneEnthalpieAusTempUndFeuchte(t11, absoluteFeuchte11);
                double enthalpieAußenluft = enthalpieAbluft - enthalpieDelta;

                // Berechnung des Feuchtegehalts
                double maximalAbsoluteFeuchte = rechner.FeuchteBerechnenAusTempUndRLF(t12Trocken, 100);
                // wartungsmodus is true when the saturation humidity at the dry outlet temperature
                // exceeds the humidity the warm stream carries, meaning it cannot condense.
                bool wartungsmodus = maximalAbsoluteFeuchte > (mitFeuchteÜbertragung ? absoluteFeuchte22Theoretisch : absoluteFeuchte11);

                // The relative humidity follows from the warm outlet enthalpy and humidity; for
                // non-CV series the outlet temperature is then derived from enthalpy and that
                // humidity.
                double rlf = rechner.RLFBerechnenAusEnthalpieUndFeuchte(enthalpieAußenluft, mitFeuchteÜbertragung ? absoluteFeuchte22Theoretisch : absoluteFeuchte11);
                if (mitFeuchteÜbertragung)
                {
                    t12 = t12Trocken;
                }
                else
                {
                    t12 = rechner.TemperaturBerechnenAusEnthalpieUndRLF(enthalpieAußenluft, rlf);
                }             

                // The outlet absolute humidity is read back at the resulting temperature and
                // relative humidity; the drop from the inlet humidity is the condensate.
                absoluteFeuchte12 = rechner.FeuchteBerechnenAusTempUndRLF(t12, rlf);

                // Wartungsmodus: Temperatur und Enthalpie konstant halten.
                if (wartungsmodus)
                {
                    // When no condensation occurs but wet and dry ratios differ, the wet ratio is
                    // set to the dry one and the whole calculation runs again. Inputs are swapped
                    // back first because the recursive call does its own swap; the second pass
                    // ends, since both ratios are then equal.
                    if (Math.Abs(rwzFeuchtErwärmendeSeite - rwzTrockenErwärmendeSeite) > 0.0001)
                    {
                        rwzFeuchtErwärmendeSeite = rwzTrockenErwärmendeSeite;
                        if (swapNeeded == true)
                        {
                            Swap(ref absoluteFeuchte11, ref absoluteFeuchte21);
                            Swap(ref masse11, ref masse21);
                            Swap(ref t11, ref t21);
                        }

                        BerechneAustrittsWerte(typ, absoluteFeuchte11, masse11, t11, absoluteFeuchte21, masse21, t21, ref rwzFeuchtErwärmendeSeite,
                            rwzTrockenErwärmendeSeite, höheÜberMeer, aktiveBreite, mode, out absoluteFeuchte12, out kondensatMenge12, out t12, out t12Trocken,
                            out absoluteFeuchte22, out kondensatMenge22, out t22, out t22Trocken);

                        // return skips the swap at the end, because the recursive call has already
                        // swapped its own outputs.
                        return; // !!!! => Wegen der Rekursion hier aussteigen (d.h. Swap am Ende beachten)
                    }
                    else
                    {
                        // No condensation with equal ratios: the warm stream leaves at the dry
                        // temperature with its humidity unchanged.
                        kondensatMenge12 = 0;

                        t12 = t12Trocken;
                        absoluteFeuchte12 = mitFeuchteÜbertragung ? absoluteFeuchte22Theoretisch : absoluteFeuchte11;
                    }
                }
                else
                {
                    // Condensate is the humidity drop times the warm stream mass flow times 3.6.
                    double feuchteDelta = (mitFeuchteÜbertragung ? absoluteFeuchte22Theoretisch : absoluteFeuchte11)  - absoluteFeuchte12;
                    kondensatMenge12 = feuchteDelta * masse11 * 3.6; //G42
                }
            }

            // Ergebnisse vertauschen wenn im Block die Temps vertauscht werden mussten.
            if (swapNeeded)
            {
                Swap(ref absoluteFeuchte12, ref absoluteFeuchte22);
                Swap(ref kondensatMenge12, ref kondensatMenge22);
                Swap(ref t12, ref t22);
                Swap(ref t12Trocken, ref t22Trocken);
            }
        }

        /// <summary>
        /// Exchanges two values in place; used for swapping warm and cold sides.
        /// </summary>
        private static void Swap(ref double value1, ref double value2)
        {
            var zwischenwertValue1 = value1;
            value1 = value2;
            value2 = zwischenwertValue1;
        }

        /// <summary>
        /// When the exhaust is warmer the output is the outdoor stream's heat gain; otherwise it is
        /// the exhaust stream's heat gain, with its sign flipped. Dry output scales it by dry over
        /// wet efficiency; when BerechneAustrittsWerte made them equal, both outputs match.
        /// </summary>
        private static void BerechneLeistungÜberTemperaturen(double t11, double t12, double m11, double t21, double t22, double m21, double rwzTrocken, double rwzFeucht, out double leistungFeucht, out double leistungTrocken)
        {
            if (t11 > t21)
            {
                leistungFeucht = m21 * HX.cpLuft * (t22 - t21);
            }
            else
            {
                leistungFeucht = -1 * m11 * HX.cpLuft * (t12 - t11);
            }

            leistungTrocken = leistungFeucht * rwzTrocken / rwzFeucht;
        }
        /// <summary>
        /// Output is the absolute enthalpy change of the outdoor stream times its mass flow, so the
        /// sign does not depend on which stream is warmer.
        /// </summary>
        private static void BerechneLeistungÜberEnthalpien(double m21, double enth21, double enth22, out double leistungFeucht, out double leistungTrocken)
        {
            leistungFeucht = Math.Abs(m21 * (enth22 - enth21));
            leistungTrocken = leistungFeucht;
        }

        /// <summary>
        /// Builds the customer price from base, bypass, flap and transport prices. All outputs stay
        /// null when a factor table, factor or price row is missing, and they are set together only
        /// at the end.
        /// </summary>
        internal static void BerechnePreis(Gegenstrom tauscher, out double? preis, out string währung, out string kundenID, out DateTime? preisfaktorenZuletztGeändert)
        {
            preis = null;
            währung = null;
            kundenID = null;
            preisfaktorenZuletztGeändert = null;

            // Without a customer factor table no price is computed at all.
            if (AllgemeineParameter.KundenfaktorenRP == null)
            {
                return;
            }

            string kundenWährung;
            string produktTyp = tauscher.ProduktTyp;

            // With a bypass flap the letters BY are inserted after the first two characters of the
            // product type, so the product type needs at least two characters.
            if(tauscher.Bypass.MitBypass && !tauscher.Bypass.OhneKlappe)
            {
                produktTyp = produktTyp.Substring(0, 2) + "BY" + produktTyp.Substring(2);
            }

            // The factor lookup also yields the customer currency and its EUR and CHF conversion
            // factors; a missing base factor or CHF factor ends pricing.
            double? kundenFaktorBasis = HoleKundenFaktorBasis(tauscher, AllgemeineParameter.KundenfaktorenRP, produktTyp, out kundenWährung, out double? kundenWährungsFaktorEUR, out double? kundenWährungsFaktorCHF);
            if (kundenFaktorBasis == null)
            {
                return;
            }
            if (kundenWährungsFaktorCHF == null)
            {
                return;
            }

            // The second dash-separated part of the product type must parse as an integer, and it
            // selects the height-type price rows.
            string[] aufgespaltenerProdukttyp = produktTyp.Split('-');
            int hightType = int.Parse(aufgespaltenerProdukttyp[1], CultureInfo.InvariantCulture);
            GegenstromPreise.TypBasisPreise typBasisPreis = GegenstromPreise.HoleTypBasisPreise(tauscher.GegenstromTyp, hightType);
            if (typBasisPreis == null)
            {
                return;
            }
            GegenstromPreise.BypassPreise bypassPreise = null;
            GegenstromPreise.KlappenPreise klappenPreise = null;
            // Bypass and flap price rows are only loaded for a bypass with sheet; a missing row
            // ends pricing.
            if (tauscher.Bypass.BypassTyp != BypassTypen.BypassTyp.OhneBypass && tauscher.Bypass.OhneBlech == false)
            {
                bypassPreise = GegenstromPreise.HoleBypassPreise(tauscher.GegenstromTyp, hightType, tauscher.Gehäusematerial);
                if(bypassPreise == null)
                {
                    return;
                }
                if (tauscher.Bypass.OhneKlappe == false)
                {
                    klappenPreise = GegenstromPreise.HoleKlappenPreise(tauscher.GegenstromTyp, tauscher.Bypass.Mittig, tauscher.Bypass.Klappenmaterial, hightType);
                    if (klappenPreise == null)
                    {
                        return;
                    }
                }
            }

            // Global settings factor applied to both material and transport amounts.
            double einstellungenFaktor = AllgemeineParameter.Einstellungen.Faktor;

            // Prices are per part width. Example: net width 1205.7 with one split casts to 1205
            // and divides as integers by 2, giving 602; without a split Convert.ToInt32 rounds to
            // 1206.
            int teilung = tauscher.AnzahlTeilungen + 1;
            int aktiveBreiteRounded = Convert.ToInt32(tauscher.NettoBreite);
            if (tauscher.AnzahlTeilungen > 0)
            {
                aktiveBreiteRounded = (int)tauscher.NettoBreite / teilung;
            }
            double? breitenPreis = null;
            string breitenPreisWährung = "";
            double? kundenpreis = null;
            breitenPreis = BerechneBreitenPreis(typBasisPreis, aktiveBreiteRounded, out breitenPreisWährung);
            if (breitenPreis == null)
            {
                return;
            }
            // The width price of one part is multiplied by the part count before conversion into
            // the customer currency.
            breitenPreis = breitenPreis * teilung;
            kundenpreis = BerechneKundenwährungPreis(breitenPreis, breitenPreisWährung, kundenWährungsFaktorEUR.Value, kundenWährungsFaktorCHF.Value);
            double bypassBasisPreis = 0;
            string bypassWährung = "";
            double bypassKundenpreis = 0;
            double bypassKlappenpreis = 0;
            string bypassklappenWährung = "";
            double bypassKlappenKundenpreis = 0;
            if (tauscher.Bypass.MitBypass && !tauscher.Bypass.OhneBlech)
            {
                // The bypass price uses the stored bypass width rounded to an integer.
                double? bypassNetto = BerechneBreitenPreis(bypassPreise, Convert.ToInt32((double) tauscher.BypassBreite), out bypassWährung);
                if (bypassNetto == null)
                {
                    return;
                }
                bypassBasisPreis = (double)bypassNetto;
                double? bypassCurrent = BerechneKundenwährungPreis(bypassBasisPreis, bypassWährung, kundenWährungsFaktorEUR.Value, kundenWährungsFaktorCHF.Value);
                if (bypassCurrent == null)
                {
                    return;
                }
                bypassKundenpreis = (double)bypassCurrent;
                if (tauscher.Bypass.OhneKlappe == false)
                {
                    // The flap price is based on the total width minus 60.
                    double bypassklappenPreisBreite = tauscher.Breite - 60;
                    double? bypassklappenNetto = BerechneBreitenPreis(klappenPreise, bypassklappenPreisBreite, out bypassklappenWährung);
                    if(bypassklappenNetto == null)
                    {
                        return;
                    }
                    bypassKlappenpreis = (double)bypassklappenNetto;
                    double? bypassklappenCurrent = BerechneKundenwährungPreis(bypassKlappenpreis, bypassklappenWährung, kundenWährungsFaktorEUR.Value, kundenWährungsFaktorCHF.Value);
                    if (bypassklappenCurrent == null)
                    {
                        return;
                    }
                    bypassKlappenKundenpreis = (double)bypassklappenCurrent;
                }
            }

            double? kalkulationspreisTransport = 0;
            double kundenfaktorTransport = 0;

            // Transport is only charged for a bypass with flap and an existing transport price;
            // without a customer factor for transport the factor 1 is used.
            if (tauscher.Bypass.MitBypass && !tauscher.Bypass.OhneKlappe)
            {
                var transportpreisposition = GegenstromPreise.HoleTransportPreise(tauscher.GegenstromTyp);
                if(transportpreisposition != null && transportpreisposition.Preis != null)
                {
                    kalkulationspreisTransport = transportpreisposition.Preis;

                    double? explicitKundenfaktorTransport = Utilities.HoleKundenFaktorFeature(
                        AllgemeineParameter.KundenfaktorenRP, "CR_TRANSPORT");
                    if (explicitKundenfaktorTransport != null)
                    {
                        kundenfaktorTransport = (double)explicitKundenfaktorTransport;
                    }
                    else
                    {
                        // Fallback, wenn kein Kundenfaktor für den Transport hinterlegt ist.
                        kundenfaktorTransport = 1;
                    }
                }
            }

            // Example: a converted price of 550 with no bypass, customer factor 0.9 and settings
            // factor 1 gives 495.
            var kompletterMaterialbetrag = ((double)kundenpreis + bypassKundenpreis + bypassKlappenKundenpreis) * kundenFaktorBasis.Value * einstellungenFaktor;
            // The transport price is treated as EUR and converted with the EUR factor.
            var kompletterTransportbetrag = kundenWährungsFaktorEUR.Value * einstellungenFaktor * (double)kalkulationspreisTransport * kundenfaktorTransport;

            // Issue #3673
            if (PWTPreise.SindDatenVonExternerDatei || Debugger.IsAttached)
            {
                // A text breakdown of all price parts replaces the project's product hints, only
                // when price data come from an external file or a debugger is attached, and only
                // when project data exist.
                if (tauscher.ProjektDaten != null)
                {
                    var sb = new System.Text.StringBuilder();

                    ZeileHinzufügen(sb, "Gerät Ohne Bypass Basis: ", breitenPreis.Value,  breitenPreisWährung, kundenpreis.Value);
                    ZeileHinzufügen(sb, "Bypass Basis: ", bypassBasisPreis, bypassWährung, bypassKundenpreis);
                    ZeileHinzufügen(sb, "Bypass Klappen: ", bypassKlappenpreis, bypassklappenWährung, bypassKlappenKundenpreis);
                    ZeileHinzufügen(sb, "Transport Basis: ", (double) kalkulationspreisTransport, "EUR", (double) kalkulationspreisTransport * (double) kundenWährungsFaktorEUR);

                    sb.AppendLine("Kundenfaktor (allg.): " + kundenFaktorBasis.Value.ToString(CultureInfo.InvariantCulture));
                    sb.AppendLine("Kundenfaktor (Transport): " + kundenfaktorTransport.ToString(CultureInfo.InvariantCulture));
                    sb.AppendLine("Währungsfaktor (EUR): " + kundenWährungsFaktorEUR.Value.ToString(CultureInfo.InvariantCulture));
                    sb.AppendLine("Einstellungen-Faktor: " + einstellungenFaktor.ToString(CultureInfo.InvariantCulture));

                    tauscher.ProjektDaten.ProduktHinweise = sb.ToString();
                }
            }

            // The final price is the sum of material and transport amounts, rounded to a whole
            // number.
            preis = Math.Round(kompletterMaterialbetrag + kompletterTransportbetrag);
            kundenID = AllgemeineParameter.KundenfaktorenRP.KundenID;
            preisfaktorenZuletztGeändert = AllgemeineParameter.KundenfaktorenRP.Datum;
            währung = kundenWährung;
        }

        private static void ZeileHinzufügen(System.Text.StringBuilder sb, string text, double kalkPreis, string kalkWährung, double endPreis)
        {
            sb.AppendLine(
                $"{text}{Environment.NewLine}Kalkulation ({kalkWährung}): {kalkPreis.ToString(CultureInfo.InvariantCulture)}{Environment.NewLine}Preis Kundenwährung: {endPreis.ToString(CultureInfo.InvariantCulture)}{Environment.NewLine}");
        }

        /// <summary>
        /// Returns base price plus price per width times the width, with the row's calculation
        /// currency. A null row throws; a missing base or per-width price returns null.
        /// </summary>
        private static double? BerechneBreitenPreis(GegenstromPreise.IPreisZeile preiszeile, double breite, out string zeilenWährung)
        {
            if (preiszeile == null)
            {
                throw new ArgumentNullException("preiszeile");
            }
            zeilenWährung = null;
            double preis;

            if (preiszeile.Grundpreis == null)
            {
                return null;
            }
            if (preiszeile.Millimeterpreis == null)
            {
                return null;
            }
            // Example: base 100 and 0.5 per unit of width at width 800 give 500.
            preis = (double)preiszeile.Grundpreis + (double)preiszeile.Millimeterpreis * breite;
            zeilenWährung = preiszeile.KalkulationsWährung;
            return preis;
        }

        /// <summary>
        /// Converts a calculation price into the customer currency with the EUR or CHF factor. A
        /// null price or empty currency returns null; any other currency throws
        /// NotSupportedException.
        /// </summary>
        private static double? BerechneKundenwährungPreis(double? kalkulationsPreis, string kalkulationsWährung, double eurFaktor, double chfFaktor)
        {
            if (kalkulationsPreis == null)
            {
                return null;
            }

            if (string.IsNullOrEmpty(kalkulationsWährung))
            {
                return null;
            }

            // Example: 500 EUR with factor 1.1 gives 550.
            if (kalkulationsWährung == "EUR")
            {
                double kundenWährungsFaktor = eurFaktor;
                return kundenWährungsFaktor * kalkulationsPreis;
            }
            if (kalkulationsWährung == "CHF")
            {
                double kundenWährungsFaktor = chfFaktor;
                return kundenWährungsFaktor * kalkulationsPreis;
            }

            throw new NotSupportedException();
        }

        /// <summary>
        /// Looks the base customer factor up by product type and also returns currency and
        /// conversion factors.
        /// </summary>
        private static double? HoleKundenFaktorBasis(Gegenstrom tauscher, KundenfaktorenDataTable faktorenTabelle, string produktTyp,
            out string währung, out double? kundenWährungsfaktorEUR, out double? kundenWährungsfaktorCHF)
        {
            var faktor = Utilities.HoleKundenFaktorBasis(faktorenTabelle, produktTyp, out währung,
                                                         out kundenWährungsfaktorEUR, out kundenWährungsfaktorCHF);

            if (faktor == null)
            {
                // For CR only, a missing factor is retried with the older product type string
                // built from net width, bypass and plate arrangement.
                if (tauscher.GegenstromTyp.Baureihe == GegenstromTypen.Baureihe.CR)
                {
                    faktor = Utilities.HoleKundenFaktorBasis(AllgemeineParameter.KundenfaktorenRP,
                                                             GegenstromUtilities.HoleAltenRekPlusProduktTyp(tauscher.GegenstromTyp, tauscher.NettoBreite, false,
                                                                 tauscher.Bypass, tauscher.BypassBreite, tauscher.Plattenanordnung),
                                                             out währung,
                                                             out kundenWährungsfaktorEUR, out kundenWährungsfaktorCHF);
                }
            }

            return faktor;
        }

        /// <summary>
        /// Outdoor heat recovery ratio, capped at 0.963. Example: t11 22, t21 −5 and t22 16.6 give
        /// 21.6 / 27 = 0.8.
        /// </summary>
        private static double BerechneRWZAussenluft(double t11, double t21, double t22)
        {
            double rückwärmezahlAußenluft = (t22 - t21) / (t11 - t21);
            if (rückwärmezahlAußenluft > m_MaxRückWärmezahl)
            {
                rückwärmezahlAußenluft = m_MaxRückWärmezahl;
            }
            return rückwärmezahlAußenluft;
        }

        /// <summary>
        /// Outdoor moisture recovery ratio: humidity gained over the inlet humidity difference,
        /// capped at 0.963.
        /// </summary>
        private static double BerechneRFZAussenluft(double feuchte11, double feuchte21, double feuchte22)
        {
            double rückfeuchtezahlAußenluft = (feuchte22 - feuchte21) / (feuchte11 - feuchte21);
            if (rückfeuchtezahlAußenluft > m_MaxRückWärmezahl)
            {
                rückfeuchtezahlAußenluft = m_MaxRückWärmezahl;
            }
            return rückfeuchtezahlAußenluft;
        }

        /// <summary>
        /// UIUtilities receives the exhaust mass first and the outdoor mass second; the result is
        /// capped at 0.963.
        /// </summary>
        private static double BerechneSensibleEffektivität(double masseAUL, double masseABL,
                                                           double wirkungsgrad)
        {
            double wert = UIUtilities.BerechneSensibleEffektivität(masseABL, masseAUL, wirkungsgrad);
            if (wert > m_MaxRückWärmezahl)
            {
                wert = m_MaxRückWärmezahl;
            }
            return wert;
        }

        private static double BerechneLatenteEffektivität(double masseAUL, double masseABL,
                                                          double wirkungsgrad)
        {
            double wert = UIUtilities.BerechneLatenteEffektivität(masseABL, masseAUL, wirkungsgrad);
            if (wert > m_MaxRückWärmezahl)
            {
                wert = m_MaxRückWärmezahl;
            }
            return wert;
        }

        /// <summary>
        /// Computes efficiency figures at fixed reference conditions, independent of the user's
        /// inlet states: warm side 25, cold side 5, dry air at altitude 0, and the same mass flow
        /// on both sides.
        /// </summary>
        private static void BerechneEffizienz(GegenstromTypBeschreibung typ, double aktiveBreite, double masseAUL, double gesamtMasseAUL, out double leistungsEffizienz,
            out int HKlasse, out bool istErpErfüllt, out double thermischeEffizienzErp2018, EnvironmentMode environmentMode)
        {
            // Reference densities at 25 and 5 with altitude and humidity 0.
            double dichteWarm = GegenstromUtilities.BerechneDichte(25, 0, 0);
            double dichteKalt = GegenstromUtilities.BerechneDichte(5, 0, 0);
            // Both sides get the outdoor mass flow, so the dry efficiency uses the equal-flow case
            // NTU / (1 + NTU).
            double wirkungsgrad = BerechneTrockenWirkungsgrad(typ, aktiveBreite, masseAUL, dichteKalt, masseAUL, dichteWarm, true, environmentMode);

            double spaltgeschwindigkeit = BerechneSpaltGeschwindigkeit(typ, aktiveBreite, masseAUL, dichteWarm);
            double druckVerlust11 = BerechneDruckverlust(typ, spaltgeschwindigkeit, dichteWarm, environmentMode);
            double spaltgeschwindigkeitVerlust = BerechneSpaltGeschwindigkeit(typ, aktiveBreite, masseAUL, dichteKalt);
            double druckVerlust21 = BerechneDruckverlust(typ, spaltgeschwindigkeitVerlust, dichteKalt, environmentMode);

            double absoluteFeuchte12;
            double kondensatMenge12;
            double temperatur12;
            double temperaturTrocken12;
            double absoluteFeuchte22;
            double kondensatMenge22;
            double temperatur22;
            double temperaturTrocken22;
            // Outlet states at reference conditions; the same dry efficiency is passed as wet and
            // dry ratio, so the recursion inside does not trigger.
            BerechneAustrittsWerte(typ, 0, masseAUL, 25, 0, masseAUL, 5,
                                   ref wirkungsgrad, wirkungsgrad, 0, aktiveBreite, environmentMode, out absoluteFeuchte12, out kondensatMenge12, out temperatur12, out temperaturTrocken12,
                                   out absoluteFeuchte22, out kondensatMenge22, out temperatur22, out temperaturTrocken22);
            const double enthalpieTemperatur = 5;
            const double enthalpieFeuchte = 0;
            double enthalpieDB = GegenstromUtilities.BerechneEnthalpieAusTempUndFeuchte(enthalpieTemperatur, enthalpieFeuchte);
            // Heat output at reference conditions from the enthalpy difference between dry air at
            // 5 and the dry outdoor outlet temperature, times the mass flow.
            double enthalpieABL = GegenstromUtilities.BerechneEnthalpieAusTempUndFeuchte(temperaturTrocken22, 0);
            double wärmeleistung = (enthalpieDB - enthalpieABL) * masseAUL;

            // Efficiency class and performance efficiency come from UIUtilities; the performance
            // value is capped at 96.3.
            UIUtilities.Berechne13053Effizienz(wirkungsgrad, masseAUL, druckVerlust21, druckVerlust11, wärmeleistung, out HKlasse, out leistungsEffizienz);
            if(leistungsEffizienz > 96.3)
            {
                leistungsEffizienz = 96.3;
            }
            // The thresholds flag and its thermal efficiency are derived from the dry efficiency
            // alone.
            UIUtilities.BerechneErpWerte(wirkungsgrad, out istErpErfüllt, out thermischeEffizienzErp2018);
        }

        private static double BerechneTheoretischeRückfeuchtzahl(GegenstromTypBeschreibung typ, double aktiveBreite, double t11, double masse11, double dichte11, double t21, double masse21, double dichte21, EnvironmentMode mode)
        {
            return GegenstromFeuchteKonstanten.BerechneRückfeuchtzahl(typ, aktiveBreite, t11, masse11, dichte11, t21, masse21, dichte21, mode);
        }

        /// <summary>
        /// Adds warnings and hints to the lists cleared at the start of BerechneTauscher; it only
        /// reads stored results and adds nothing twice within one run.
        /// </summary>
        private static void SetzeWarnungenUndHinweise(Gegenstrom tauscher, EnvironmentMode environmentMode)
        {
            double tempgrenzeAbluft = GegenstromUtilities.HoleMaxEmpfohlenerBereich(tauscher.GegenstromTyp.Baureihe);
            // Both inlet temperatures are checked against −40 and the series maximum from
            // GegenstromUtilities.
            if (tauscher.T11 < -40 || tauscher.T11 > tempgrenzeAbluft)
            {
                tauscher.Warnungen.Add(Gegenstrom.MeldungsId.AbluftTemperaturAusserhalbDesErlaubtenBereichs);
            }
            if (tauscher.T21 < -40 || tauscher.T21 > tempgrenzeAbluft)
            {
                tauscher.Warnungen.Add(Gegenstrom.MeldungsId.AussenluftTemperaturAusserhalbDesErlaubtenBereichs);
            }
            // Pressure drops above 400 on either side give a warning.
            if (tauscher.ErgebnisAbluftDruckverlust > 400 || tauscher.ErgebnisAussenluftDruckverlust > 400)
            {
                tauscher.Warnungen.Add(Gegenstrom.MeldungsId.DruckverlustGrösser400Pa);
            }
            // Condensation counts only above 0.05 on either side.
            bool istKondensation = tauscher.ErgebnisAbluftKondensation > 0.05 || tauscher.ErgebnisAussenluftKondensation > 0.05;
            // In the AHRI mode exactly one of the two range hints is always added.
            if(environmentMode == EnvironmentMode.AHRI)
            {
                if(SindEintrittsWerteImAhriAnwendungsbereich(tauscher))
                {
                    tauscher.Hinweise.Add(Gegenstrom.MeldungsId.AhriZertifiziert);
                }
                else
                {
                    tauscher.Hinweise.Add(Gegenstrom.MeldungsId.AusserhalbAhriAnwendungsbereich);
                }
            }
            if (istKondensation)
            {
                tauscher.Hinweise.Add(Gegenstrom.MeldungsId.Kondensation);
            }
            if (tauscher.Bypass.MitBypass)
            {
                // The manual bypass hint is skipped when the width was taken over through
                // IstBypassbreiteÜbernommenVonFall1.
                if (tauscher.Bypass.ManuelleBypassBreite != null && tauscher.IstBypassbreiteÜbernommenVonFall1 == false)
                {
                    tauscher.Hinweise.Add(Gegenstrom.MeldungsId.ManuellerBypassDruckverlustBeachten);
                }
            }
            // The freezing hint is suppressed in service mode.
            if (!AllgemeineParameter.IstServiceMode)
            {
                if (tauscher.Einfriergrenze != null)
                {
                    tauscher.Hinweise.Add(Gegenstrom.MeldungsId.Einfriergrenze);
                }
            }
            if (tauscher.Bypass.MitBypass)
            {
                if (tauscher.Bypass.ManuelleBypassBreite != null)
                {
                    // A manual width below the regular minimum, computed without the special
                    // minimum, can only have passed through the special type minimum, so the
                    // special type hint is added.
                    if (tauscher.Bypass.ManuelleBypassBreite < HoleMinBypassBreite(!tauscher.Bypass.OhneKlappe, tauscher, false))
                    {
                        tauscher.Hinweise.Add(Gegenstrom.MeldungsId.SpeziellerKundenTyp);
                    }
                }
            }

            // A split unit with a bypass that has sheet gets a hint that the width is not split in
            // the middle.
            if (tauscher.BreiteGeteilt || tauscher.TeilungNotwendig)
            {
                if (tauscher.Bypass.MitBypass && !tauscher.Bypass.OhneBlech)
                {
                    tauscher.Hinweise.Add(Gegenstrom.MeldungsId.BreiteNichtInDerMitteGeteilt);
                }
            }

            // CV units above 250 on either side get a hint about the maximum differential
            // pressure.
            const double MAX_DRUCKVERLUST = 250.0;
            if (tauscher.GegenstromTyp.Baureihe == GegenstromTypen.Baureihe.CV)
            {
                if (tauscher.ErgebnisAbluftDruckverlust > MAX_DRUCKVERLUST || tauscher.ErgebnisAussenluftDruckverlust > MAX_DRUCKVERLUST)
                {
                    tauscher.Hinweise.Add(Gegenstrom.MeldungsId.MaximalenDifferenzdruckBeachten);
                }
            }
        }

        /// <summary>
        /// Slat overlap deduction: 25 minus the floor height for a bypass with flap, doubled for a
        /// middle bypass, otherwise 0.
        /// </summary>
        private static double HoleLamellenüberdeckungsAbzug(GegenstromTypBeschreibung typ, BypassBeschreibung bypass)
        {
            if (typ.HöhenTyp >= 106)
            {
                // Bei Höhentypen ab 106 wird der Lamellenüberdeckungsabzug nicht benötigt.
                return 0;
            }

            // Example: a floor height of 10 gives 15, or 30 with a middle bypass.
            double la = BypassLamellenüberdeckungsAbzug - HoleBodenHöhe(typ);

            if (bypass.MitBypass && bypass.OhneKlappe == false)
            {
                if (bypass.Mittig == true)
                {
                    return la * 2;
                }
                return la;
            }
            return 0;
        }

        private static double HoleBodenHöhe(GegenstromTypBeschreibung typ)
        {
            return GegenstromDatenpunkte.HoleBodenhöhe(typ.Baureihe, typ.HöhenTyp);
        }

        private static double HoleBypassRahmenAbzug(bool ohneKlappe)
        {
            return !ohneKlappe ? BypassMitKlappenabzug : BypassOhneKlappenabzug;
        }

        /// <summary>
        /// Below height type 106 each part loses two floor heights, so one split takes four floor
        /// heights off the width.
        /// </summary>
        internal static double HoleRahmenAbzug(GegenstromTypBeschreibung typ, BypassBeschreibung bypass, int anzahlTeilungen)
        {
            if (typ.HöhenTyp < 106)
            {
                int anzahlBlockprodukte = anzahlTeilungen + 1;
                return anzahlBlockprodukte * (2 * HoleBodenHöhe(typ));
            }

            // From height type 106: 100 without split, 150 without split but with a middle bypass,
            // and 200 with a split.
            if (anzahlTeilungen == 0)
            {
                if (bypass != null && bypass.MitBypass && bypass.Mittig)
                {
                    return 150;
                }

                return 100;
            }

            // Bei 106 Typen wird die Breite mit insgesamt 200 mm reduziert; wenn eine Teilung benötigt wird.
            return 200;
        }

        /// <summary>
        /// Internal frame deduction for height types from 106: each part of the part type loses two
        /// floor heights of the main type; below 106 it is 0.
        /// </summary>
        internal static double HoleInternenRahmenAbzug(GegenstromTypBeschreibung typ, double innereBreite)
        {
            if (typ.HöhenTyp < 106)
            {
                return 0;
            }

            // The part count comes from splitting the inner width by the rules of the part type
            // from CRUtilities.HoleTeilTyp1.
            GegenstromTypBeschreibung teilTyp = CRUtilities.HoleTeilTyp1(typ);
            int nachfolgendeTeile = BerechneAnzahlTeilungen(teilTyp, innereBreite, 0, false); // Wie oft muss die Anströmung geteilt werden?
            return (nachfolgendeTeile + 1) * (2 * HoleBodenHöhe(typ));
        }

        /// <summary>
        /// Active width without bypass: the total width minus outer and internal frame deductions,
        /// applied in the same order as in BerechneTauscher.
        /// </summary>
        public static double BerechneAktiveBreite(GegenstromTypBeschreibung typ, double breite)
        {
            int anzahlTeilungen = BerechneAnzahlTeilungen(typ, breite, 0, false);
            double rahmenAbzug = HoleRahmenAbzug(typ, null, anzahlTeilungen);
            double internerRahmenAbzug = HoleInternenRahmenAbzug(typ, breite - rahmenAbzug);
            return breite - (rahmenAbzug + internerRahmenAbzug);
        }

        /// <summary>
        /// Returns null unless the outdoor inlet is at or below 0, the exhaust condenses and the
        /// exhaust is not colder than the outdoor air.
        /// </summary>
        private static double? BerechneEinfriergrenze(Gegenstrom tauscher)
        {
            bool einfrierenMöglich = tauscher.T21 <= 0 && tauscher.ErgebnisAbluftKondensation > 0;
            if (!einfrierenMöglich)
            {
                return null; // Nicht möglich
            }

            if (tauscher.T11 < tauscher.T21)
            {
                return null; // Nicht möglich
            }

            // CV takes the limit from a table keyed by the exhaust inlet humidity; all other
            // series use a fixed value.
            if (tauscher.GegenstromTyp.Baureihe == GegenstromTypen.Baureihe.CV)
            {
                return VapoblocEinfriergrenzen.BerechneEinfriergrenze(tauscher.EintrittAbluftAbsoluteFeuchte);
            }

            const double CONST_EINFRIERGRENZE_6061 = -7.9;
            return CONST_EINFRIERGRENZE_6061;
        }

        /// <summary>
        /// Returns 90 only when the Spezialkunden switch is set and a CR or CV unit of height type
        /// 31 and plate spacing type 22 has a width within 0.001 of 405; otherwise null.
        /// </summary>
        internal static double? HoleMinBypassBreiteFürSpezialTyp(Gegenstrom gegenstrom)
        {
            if (gegenstrom == null) { throw new ArgumentNullException("gegenstrom"); }

            if (Spezialkunden.IstTalnoLia)
            {
                var teil = gegenstrom.GegenstromTyp;
                if ((teil.Baureihe == GegenstromTypen.Baureihe.CR) || (teil.Baureihe == GegenstromTypen.Baureihe.CV))
                {
                    if (teil.HöhenTyp == 31 && teil.PlattenabstandTyp == 22 && (Math.Abs(gegenstrom.Breite - 405.0) < 0.001)) // TFS #28546
                    {
                        // Ticket #1376 Ausführung sollte 405mm Breite haben / Mindestbreite in der Mitte 90mm
                        return 90.0;

                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Passes altitude, both mass flows, inlet temperatures and inlet humidities to
        /// AhriUtilities; the outlet mass flows equal the inlet mass flows.
        /// </summary>
        internal static bool SindEintrittsWerteImAhriAnwendungsbereich(Gegenstrom tauscher)
        {
            return AhriUtilities.SindEintrittsWerteImAhriArbeitsbereich(tauscher.Level,
                tauscher.AustrittAussenluftMassenstrom,
                tauscher.T21,
                tauscher.EintrittAussenluftAbsoluteFeuchte,
                tauscher.AustrittAbluftMassenstrom,
                tauscher.T11,
                tauscher.EintrittAbluftAbsoluteFeuchte);
        }

        /// <summary>
        /// Checks both standard pressure drops against the same bounds; a null bound is not
        /// checked, which is the case outside the AHRI mode when limits are active.
        /// </summary>
        private static WinpolyExceptionType PrüfeMinMaxStandardDruckverlust(
            EnvironmentMode environmentMode,
            double standardDruckverlustAUL,
            double standardDruckverlustABL,
            bool throwException = true)
        {
            double? min;
            double? max;
            HoleMinMaxStandardDruckverlust(environmentMode, out min, out max);
            
            // Too small is checked before too large, so a value failing both reports
            // DruckverlustZuKlein.
            if (min != null)
            {
                if (standardDruckverlustAUL < min || standardDruckverlustABL < min)
                {
                    if (!throwException)
                    {
                        return WinpolyExceptionType.DruckverlustZuKlein;
                    }
                    throw new WinpolyException(WinpolyExceptionType.DruckverlustZuKlein);
                }
            }

            if (max != null)
            {
                if (standardDruckverlustAUL > max || standardDruckverlustABL > max)
                {
                    if (!throwException)
                    {
                        return WinpolyExceptionType.DruckverlustZuGross;
                    }
                    throw new WinpolyException(WinpolyExceptionType.DruckverlustZuGross);
                }
            }

            return WinpolyExceptionType.noError;
        }

        /// <summary>
        /// Standard pressure drop bounds: 0 to 300 in the AHRI mode, none in the default mode, and
        /// 0 to Double.MaxValue when limits are disabled.
        /// </summary>
        private static void HoleMinMaxStandardDruckverlust(EnvironmentMode mode, out double? min, out double? max)
        {
            if (AllgemeineParameter.GrenzenDeaktivieren)
            {
                min = 0;
                max = double.MaxValue;
                return;
            }

            if (mode == EnvironmentMode.AHRI)
            {
                min = 0;
                max = 300;
                return;
            }

            min = null;
            max = null;
        }
    }
}
