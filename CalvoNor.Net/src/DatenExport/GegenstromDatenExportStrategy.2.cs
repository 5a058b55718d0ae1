/*
 * Counterflow exchanger strategy for one Baureihe. List and key queries delegate to
 * GegenstromUtilities, GegenstromDatenpunkte and GegenstromTypBeschreibung. Performance values
 * come from BerechneTauscher, which converts the halved gap velocity and the active width into the
 * reference stream's mass flow. It then fills a Gegenstrom object with the inlet conditions, the
 * R-scaled second stream and the total width including the floor deduction, and runs
 * GegenstromBerechnungen.BerechneTauscher. Each query repeats this calculation from the current
 * property values. The gap velocity for a given pressure drop is found by a stepwise search over
 * repeated pressure drop calculations.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using CalvoNor.Net._Core.DatenExport;

namespace CalvoNor.Net.DatenExport
{
    internal class GegenstromDatenExportStrategy : DatenExportStrategy
    {
        private readonly GegenstromTypen.Baureihe m_Baureihe;

        /// <summary>
        /// Only the inlet temperatures get defaults here (-12 outdoor, 22 exhaust). Humidities,
        /// altitude, LuftTyp and R keep their base values until a caller sets them.
        /// </summary>
        public GegenstromDatenExportStrategy(GegenstromTypen.Baureihe konstruktionsTyp, double eintrittAussenluftTemperatur = -12, double eintrittAbluftTemperatur = 22)
        {
            m_Baureihe = konstruktionsTyp;
            EintrittAussenluftTemperatur = eintrittAussenluftTemperatur;
            EintrittAbluftTemperatur = eintrittAbluftTemperatur;
        }

        public override BreitenEingabeMethode BreitenEingabeMethode
        {
            get { return BreitenEingabeMethode.Breite; }
        }

        /// <summary>
        /// The number of divisions follows from the width. The outer frame deduction depends on
        /// that count. The internal deduction is computed on the width minus the outer frame. The
        /// result is the sum of both deductions.
        /// </summary>
        public override double HoleAbzugFürBöden(int abstandTyp, int kantenTyp, double breite)
        {
            GegenstromTypBeschreibung typ = new GegenstromTypBeschreibung(m_Baureihe, kantenTyp, abstandTyp);
            int anzahlTeilungen = GegenstromBerechnungen.BerechneAnzahlTeilungen(typ, breite, 0);
            double rahmenAbzug = GegenstromBerechnungen.HoleRahmenAbzug(typ, null, anzahlTeilungen);
            double internenRahmenAbzug = GegenstromBerechnungen.HoleInternenRahmenAbzug(typ, breite - rahmenAbzug);
            return rahmenAbzug + internenRahmenAbzug;
        }

        public override string Name
        {
            get { return m_Baureihe.ToString(); }
        }

        /// <summary>
        /// One entry per plate spacing type of the series, formatted with the invariant culture.
        /// Unlike the edge list, entries are not padded.
        /// </summary>
        public override List<string> HoleMöglichePlattenabstände()
        {
            List<string> ergebnis = new List<string>(1);
            foreach (int type in GegenstromUtilities.HoleMöglichePlattenabstandTypen(m_Baureihe, null, null))
            {
                ergebnis.Add(type.ToString(CultureInfo.InvariantCulture));
            }
            return ergebnis;
        }

        public override bool IstTypMöglich(int abstandTyp, int kantenTyp)
        {
            return GegenstromDatenpunkte.IstTypVorhanden(m_Baureihe, kantenTyp, abstandTyp);
        }

        public override List<string> HoleMöglicheKanten(int aktuellerAbstand)
        {
            List<string> ergebnis = new List<string>();
            // Entries come from the height types of the series; each is padded to two digits, e.g.
            // 5 becomes "05".
            foreach (int type in GegenstromUtilities.HoleMöglicheHöhenTypen(m_Baureihe, null, null))
            {
                ergebnis.Add(type.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0'));
            }
            return ergebnis;
        }

        public override string HoleTypSchlüssel(int abstandTyp, int kantenTyp, double breite)
        {
            GegenstromTypBeschreibung typDesc = new GegenstromTypBeschreibung(m_Baureihe, kantenTyp, abstandTyp);
            // The width enters the product key; the fixed false and null arguments are passed
            // through unchanged.
            return typDesc.HoleProduktTyp(breite, false, null);
        }

        public override double BerechneTrockenWirkungsgrad(int abstandTyp, int kantenTyp, double aktiveBreite, double spaltGeschwindigkeit)
        {
            Gegenstrom result = BerechneTauscher(abstandTyp, kantenTyp, spaltGeschwindigkeit, aktiveBreite);
            // Dry efficiency is read from the outdoor air side of the full calculation.
            return result.ErgebnisAussenluftRückwärmezahlTrocken;
        }

        public override double BerechneFeuchtWirkungsgrad(int abstandTyp, int kantenTyp, double aktiveBreite, double spaltGeschwindigkeit)
        {
            // Series CV reports no moist efficiency; it reports a Rückfeuchtzahl instead (see
            // BerechneRückfeuchtzahl).
            if (m_Baureihe == GegenstromTypen.Baureihe.CV)
                return 0.0;

            Gegenstrom result = BerechneTauscher(abstandTyp, kantenTyp, spaltGeschwindigkeit, aktiveBreite);
            return result.ErgebnisAussenluftRückwärmezahlFeucht;
        }      

        public override double BerechneRückfeuchtzahl(int abstandTyp, int kantenTyp, double aktiveBreite, double spaltGeschwindigkeit)
        {
            // Only series CV has a Rückfeuchtzahl; every other series returns 0.
            if (m_Baureihe != GegenstromTypen.Baureihe.CV)
                return 0.0;           

            Gegenstrom result = BerechneTauscher(abstandTyp, kantenTyp, spaltGeschwindigkeit, aktiveBreite);
            return result.ErgebnisAussenluftRückfeuchtezahl;
        }

        public override double BerechneDruckverlust(int abstandTyp, int kantenTyp, double aktiveBreite, double spaltGeschwindigkeit, bool standardDruckverlust)
        {
            // The true argument makes GegenstromBerechnungen.BerechneTauscher receive false as its
            // second argument; every other query here passes true. The pressure drop search in
            // BerechneSpaltGeschwindigkeitBeiDruckverlust calls this method repeatedly.
            Gegenstrom result = BerechneTauscher(abstandTyp, kantenTyp, spaltGeschwindigkeit, aktiveBreite, true);
            if (LuftTyp == LuftTyp.Abluft)
            {
                return standardDruckverlust ? result.ErgebnisAbluftStandardDruckverlust : result.ErgebnisAbluftDruckverlust;
            }
            else
            {
                return standardDruckverlust ? result.ErgebnisAussenluftStandardDruckverlust : result.ErgebnisAussenluftDruckverlust;
            }
        }

        public override double BerechneRFZKurvenwert(int abstandTyp, int kantenTyp, double aktiveBreite, double spaltGeschwindigkeit, bool istSommerfall)
        {
            // Delegates to the counterflow moisture constants with the raw arguments; the series
            // is not passed on.
            return GegenstromFeuchteKonstanten.BerechneRückfeuchtzahlKurvenwert(abstandTyp, kantenTyp, aktiveBreite, spaltGeschwindigkeit, istSommerfall);
        }

        /// <summary>
        /// Worked example: velocity 4, face height 500 mm, width 1000 mm. The actual velocity is 2,
        /// the volume is 2·0.5·1.0·3600 = 3600 per hour, and with density 1.2 the result is
        /// 3600·1.2/3600 = 1.2 per second. This is the same mass flow that BerechneTauscher derives
        /// without the 3600 pair.
        /// </summary>
        public override double BerechneMassenstrom(int abstandTyp, int kantenTyp, double spaltGeschwindigkeit, double aktiveBreite)
        {
            var typ = new GegenstromTypBeschreibung(m_Baureihe, kantenTyp, abstandTyp);

            double anströmhöhe = CRUtilities.HoleAnströmhöhe(typ);
            double istSpaltgeschwindigkeit = spaltGeschwindigkeit / 2;
            double volumen = istSpaltgeschwindigkeit * (anströmhöhe / 1000 * (aktiveBreite / 1000) * 3600);
            double stromLuftstromDichte = HoleEffektiveLuftstromDichte();
            double massenStrom = (volumen * stromLuftstromDichte) / 3600;

            return massenStrom;
        }

        public override double BerechnekWert(int abstandTyp, int kantenTyp, double aktiveBreite, double spaltGeschwindigkeit)
        {
            // The k-value depends only on the type description and the gap velocity.
            return GegenstromBerechnungen.BerechneKWert(HoleGegenstromTypBeschreibung(abstandTyp, kantenTyp, aktiveBreite), spaltGeschwindigkeit);
        }

        /// <summary>
        /// Berechnet für eine angegebene Plattentauscher-Kombination die nötige Spaltgeschwindigkeit bei vorgegebenem Druckverlust.
        /// </summary>
        public override double BerechneSpaltGeschwindigkeitBeiDruckverlust(int abstandTyp, int kantenTyp, double aktiveBreite, double druckVerlust, bool standardDruckverlust)
        {
            // The search runs on half the gap velocity and starts at 3, i.e. a full velocity of 6,
            // with a step of 0.5.
            const double DEFAULT_SPALTGESCHWINDIGKEIT_HALB = 3;
            const double DEFAULT_DELTA_SPALTGESCHWINDIGKEIT = 0.5;            
            double spaltgeschwindigkeit = DEFAULT_SPALTGESCHWINDIGKEIT_HALB;
            double deltaSpaltgeschwindigkeit = DEFAULT_DELTA_SPALTGESCHWINDIGKEIT;
            // Starts as false, so a first pressure drop at or above the target already counts as a
            // sign change and halves the step.
            bool deltaDP_Vorzeichen = false;
            //* Schleife um gewünschte Druckverlust-Nachkommaziffern wiederholen
            int anzahlIterationen = 0;
            // Runs at most 51 evaluations: the counter reaches 51 before the loop condition fails.
            do
            {
                anzahlIterationen++;

                // The pressure drop is evaluated at the doubled value, because
                // BerechneDruckverlust expects the full gap velocity.
                double dp = BerechneDruckverlust(abstandTyp, kantenTyp, aktiveBreite, spaltgeschwindigkeit * 2, standardDruckverlust);
                if (Math.Abs(druckVerlust - dp) < 0.1)
                {
                    // Accepts a deviation below 0.1 and returns the full velocity. Example: target
                    // 100, pressure drop 99.95 at half velocity 2.5 returns 5.
                    return spaltgeschwindigkeit * 2;
                }

                // A positive difference means the pressure drop is too high, so the velocity is
                // lowered by the step, and vice versa.
                double deltaDP = (dp - druckVerlust);

                // ändert sich die Vorzeichen der Druckdifferenz wird die Intervallänge halbiert (da dann die 
                // gesuchte Nulldurchgang der Funktion im Intervall liegen muß)
                bool deltaDP_NeuesVorzeichen = deltaDP >= 0;
                if (deltaDP_Vorzeichen != deltaDP_NeuesVorzeichen)
                {
                    // Trace: target 100, first pressure drop 150 at 6. The sign is new (true vs.
                    // false), so the step becomes 0.25 and the half velocity moves from 3 to 2.75.
                    deltaSpaltgeschwindigkeit = deltaSpaltgeschwindigkeit / 2;
                }
                spaltgeschwindigkeit += -deltaSpaltgeschwindigkeit * Math.Sign(deltaDP);
                if (spaltgeschwindigkeit < 0)
                {
                    // Keeps the velocity positive when a large step would push it below zero.
                    spaltgeschwindigkeit = 0.01;
                }
                deltaDP_Vorzeichen = deltaDP_NeuesVorzeichen;

            } while (anzahlIterationen <= 50);

            // Reached when no velocity within 0.1 of the target is found in 51 evaluations.
            throw new NotSupportedException();
        }

        public override double BerechneSpaltGeschwindigkeitBeiVolumen(int abstandTyp, int kante, double aktiveBreite, double stdVolume)
        {
            GegenstromTypBeschreibung typ = new GegenstromTypBeschreibung(m_Baureihe, kante, abstandTyp);

            double anströmhöhe = CRUtilities.HoleAnströmhöhe(typ);
            // Inverse of the BerechneMassenstrom geometry. Example: 3600 per hour through 500 mm ×
            // 1000 mm gives 3600/(0.5·1·3600) = 2, which is returned doubled as 4. The volume is
            // used as given, without any density conversion.
            double istSpaltgeschwindigkeit = stdVolume / (anströmhöhe / 1000 * (aktiveBreite / 1000) * 3600);
            return istSpaltgeschwindigkeit * 2;
        }

        private Gegenstrom BerechneTauscher(int abstandTyp, int kantenTyp, double spaltGeschwindigkeit, double aktiveBreite, bool berechneOhneDruckverlustGrenzprüfung = false)
        {
            Gegenstrom ergebnis = new Gegenstrom();

            // Callers pass twice the actual gap velocity, so it is halved before the area is
            // applied.
            double istSpaltgeschwindigkeit = spaltGeschwindigkeit / 2;
            double anströmhöhe = CRUtilities.HoleAnströmhöhe(new GegenstromTypBeschreibung(m_Baureihe, kantenTyp, abstandTyp));
            // Volume per second, since there is no factor of 3600 here, unlike
            // BerechneMassenstrom. The mass flow is therefore volume times density.
            double volumen = istSpaltgeschwindigkeit * (anströmhöhe / 1000 * (aktiveBreite / 1000));
            double stromLuftstromDichte = HoleEffektiveLuftstromDichte();
            double massenStrom = (volumen * stromLuftstromDichte);

            ergebnis.GegenstromTyp = new GegenstromTypBeschreibung(m_Baureihe, kantenTyp, abstandTyp);
            // The calculation needs the total width; the deduction is estimated from the active
            // width by HoleBodenAbzugVonAktiverBreite.
            ergebnis.Breite = aktiveBreite + HoleBodenAbzugVonAktiverBreite(ergebnis.GegenstromTyp.PlattenabstandTyp, ergebnis.GegenstromTyp.HöhenTyp, aktiveBreite);
            ergebnis.StromTyp = AllgemeineTypen.VolumenstromTyp.Massenstrom;
            ergebnis.Level = HöheÜberMeer;
            // Index 11 holds the exhaust inlet and index 21 the outdoor air inlet.
            ergebnis.T11 = EintrittAbluftTemperatur;
            ergebnis.Phi11 = EintrittAbluftRLF;
            ergebnis.T21 = EintrittAussenluftTemperatur;
            ergebnis.Phi21 = EintrittAussenluftRLF;
            // The reference stream gets the computed mass flow and the other stream is scaled by
            // R. E.g. R = 1.1 with Abluft as reference gives an outdoor stream 1.1 times the
            // exhaust stream.
            if (LuftTyp == LuftTyp.Abluft)
            {
                ergebnis.Menge11 = massenStrom;
                ergebnis.Menge21 = massenStrom * R;
            }
            else
            {
                ergebnis.Menge11 = massenStrom / R;
                ergebnis.Menge21 = massenStrom;
            }
            GegenstromBerechnungen.BerechneTauscher(ergebnis, !berechneOhneDruckverlustGrenzprüfung);

            return ergebnis;
        }

        /// <summary>
        /// The deduction depends on the total width, which is not yet known. One correction step is
        /// taken: the deduction at the active width is added to form an estimate, and the deduction
        /// at that estimate is returned. E.g. 60 at 1000 and 70 at 1060 returns 70.
        /// </summary>
        private double HoleBodenAbzugVonAktiverBreite(int abstandTyp, int kantenTyp, double aktiveBreite)
        {
            double schätzbreite = aktiveBreite;
            double sicherheitsabzug1 = HoleAbzugFürBöden(abstandTyp, kantenTyp, schätzbreite);
            schätzbreite += sicherheitsabzug1;
            double endabzug = HoleAbzugFürBöden(abstandTyp, kantenTyp, schätzbreite);
            return endabzug;
        }

        private GegenstromTypBeschreibung HoleGegenstromTypBeschreibung(int abstandTyp, int kantenTyp, double aktiveBreite)
        {
            return new GegenstromTypBeschreibung(m_Baureihe, kantenTyp, abstandTyp);
        }
    }
} // Ende Namensraum
