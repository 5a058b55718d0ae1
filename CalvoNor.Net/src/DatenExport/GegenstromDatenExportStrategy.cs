/*
 * Implements the export calculations for one counterflow series by filling a Gegenstrom object
 * from the base-class conditions and running GegenstromBerechnungen on it. The private
 * BerechneTauscher is the shared path: it converts gap velocity and width to a mass flow, splits
 * that flow between the two streams via R and LuftTyp, widens the active width by the floor
 * deduction and computes the exchanger. The efficiency, humidity and pressure methods each build a
 * new exchanger this way and read one result field. Pressure-to-velocity is solved numerically by
 * repeated BerechneDruckverlust calls, while volume-to-velocity is solved algebraically.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace CalvoNor.Net.DatenExport {
    /// <summary>
    /// Export strategy for one counterflow series. Gap velocity is always twice the value the flow
    /// formulas use (anströmgeschwindigkeit = v / 2 throughout).
    /// </summary>
    internal class GegenstromDatenExportStrategy : DatenExportStrategy {
        private readonly GegenstromTypen.Baureihe m_Baureihe;

        /// <summary>
        /// Temperatures default to -12 for outdoor air and 22 for exhaust air. Humidities,
        /// differential pressure and altitude stay at zero until set.
        /// </summary>
        public GegenstromDatenExportStrategy(GegenstromTypen.Baureihe konstruktionsTyp, double eintrittAussenluftTemperatur = -12, double eintrittAbluftTemperatur = 22) {
            m_Baureihe = konstruktionsTyp;
            EintrittAussenluftTemperatur = eintrittAussenluftTemperatur;
            EintrittAbluftTemperatur = eintrittAbluftTemperatur;
        }

        public override CalvoNor.Net._Core.DatenExport.BreitenEingabeMethode BreitenEingabeMethode {
            get {
                return CalvoNor.Net._Core.DatenExport.BreitenEingabeMethode.Breite;
            }
        }

        /// <summary>
        /// The frame deduction depends on the number of divisions computed for breite. The internal
        /// deduction is then taken for breite minus that frame deduction, and the two are summed.
        /// </summary>
        public override double HoleAbzugFürBöden(int abstandTyp, int kantenTyp, double breite) {
            GegenstromTypBeschreibung kreuzungsTyp = new GegenstromTypBeschreibung(m_Baureihe, kantenTyp, abstandTyp);
            int nSollTeilungen = GegenstromBerechnungen.BerechneAnzahlTeilungen(kreuzungsTyp, breite, 0, false);
            double abzug = GegenstromBerechnungen.HoleRahmenAbzug(kreuzungsTyp, null, nSollTeilungen);
            double internerAbzug = GegenstromBerechnungen.HoleInternenRahmenAbzug(kreuzungsTyp, breite - abzug);
            return abzug + internerAbzug;
        }

        public override string Name {
            get {
                return this.m_Baureihe.ToString();
            }
        }

        public override List<string> HoleMöglichePlattenabstände() {
            var result = new List<string>(1);
            foreach (int abstand in GegenstromUtilities.HoleMöglichePlattenabstandTypen(this.m_Baureihe)) {
                result.Add(abstand.ToString(CultureInfo.InvariantCulture));
            }
            return result;
        }

        public override bool IstTypMöglich(int abstandTyp, int kantenTyp) {
            return GegenstromDatenpunkte.IstTypVorhanden(this.m_Baureihe, kantenTyp, abstandTyp);
        }

        public override List<string> HoleMöglicheKanten(int aktuellerAbstand) {
            var result = new List<string>();
            foreach (int typ in GegenstromUtilities.HoleMöglicheHöhenTypen(this.m_Baureihe, null)) {
                result.Add(typ.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0'));
            }
            return result;
        }

        public override string HoleTypSchlüssel(int abstandTyp, int kantenTyp, double breite) {
            //Selbes Verfahren wie: GegenstromTypBeschreibung.HoleProduktTypString
            GegenstromTypBeschreibung beschreibung = new GegenstromTypBeschreibung(m_Baureihe, kantenTyp, abstandTyp);
            return beschreibung.HoleProduktTyp(breite, false, null, null, PlattentauscherTypen.Plattenanordnung.undef, PlattentauscherTypen.Blockmaterial.Aluminium, PlattentauscherTypen.Gehäusematerial.Aluminium, false);
        }

        public override double BerechneTrockenWirkungsgrad(int abstandTyp, int kantenTyp, double aktiveBreite, double spaltGeschwindigkeit, EnvironmentMode environmentMode) {
            return this.BerechneTauscher(abstandTyp, kantenTyp, spaltGeschwindigkeit, aktiveBreite, environmentMode, false).ErgebnisAussenluftRückwärmezahlTrocken;
        }

        public override double BerechneFeuchtWirkungsgrad(int abstandTyp, int kantenTyp, double aktiveBreite, double spaltGeschwindigkeit, EnvironmentMode environmentMode) {
            // The CV series reports no moisture efficiency. Its humidity result comes from
            // BerechneRückfeuchtzahl instead, which in turn returns 0 for every other series.
            if (this.m_Baureihe == GegenstromTypen.Baureihe.CV) {
                return 0;
            }
            return this.BerechneTauscher(abstandTyp, kantenTyp, spaltGeschwindigkeit, aktiveBreite, environmentMode, false).ErgebnisAussenluftRückwärmezahlFeucht;
        }

        public override double BerechneRückfeuchtzahl(int abstandTyp, int kantenTyp, double aktiveBreite, double spaltGeschwindigkeit, EnvironmentMode environmentMode) {
            if (this.m_Baureihe != GegenstromTypen.Baureihe.CV) {
                return 0;
            }
            return this.BerechneTauscher(abstandTyp, kantenTyp, spaltGeschwindigkeit, aktiveBreite, environmentMode, false).ErgebnisAussenluftRückfeuchtezahl;
        }

        public override double BerechneDruckverlust(int abstandTyp, int kantenTyp, double aktiveBreite, double spaltGeschwindigkeit, bool standardDruckverlust, EnvironmentMode environmentMode) {
            // Passes true for berechneOhneDruckverlustGrenzprüfung, which BerechneTauscher hands
            // on negated to GegenstromBerechnungen; the efficiency methods pass false.
            var tauscher = this.BerechneTauscher(abstandTyp, kantenTyp, spaltGeschwindigkeit, aktiveBreite, environmentMode, true);
            if (this.LuftTyp == LuftTyp.Abluft) {
                if (standardDruckverlust) {
                    return tauscher.ErgebnisAbluftStandardDruckverlust;
                }
                return tauscher.ErgebnisAbluftDruckverlust;
            }
            if (standardDruckverlust) {
                return tauscher.ErgebnisAussenluftStandardDruckverlust;
            }
            return tauscher.ErgebnisAussenluftDruckverlust;
        }

        public override double BerechneRFZKurvenwert(int abstandTyp, int kantenTyp, double aktiveBreite, double spaltGeschwindigkeit, bool istSommerfall, EnvironmentMode mode) {
            return GegenstromFeuchteKonstanten.BerechneRückfeuchtzahlKurvenwert(abstandTyp, kantenTyp, aktiveBreite, spaltGeschwindigkeit, istSommerfall, mode);
        }

        public override double BerechneMassenstrom(int abstandTyp, int kantenTyp, double spaltGeschwindigkeit, double aktiveBreite) {
            double anströmhöhe = CRUtilities.HoleAnströmhöhe(new GegenstromTypBeschreibung(this.m_Baureihe, kantenTyp, abstandTyp));
            // Example: spaltGeschwindigkeit 4 gives 2 here. With anströmhöhe 500 and aktiveBreite
            // 1000 (each divided by 1000) the flow is 2 × 0.5 × 1.0 = 1 per second. Multiplying
            // and dividing by HourToSeconds cancel out, so at density 1.2 the result is 1.2.
            double anströmgeschwindigkeit = spaltGeschwindigkeit / 2;
            double volumenStrom = anströmgeschwindigkeit * ((anströmhöhe / 1000.0) * (aktiveBreite / 1000.0) * Constants.HourToSeconds);
            double dichte = this.HoleEffektiveLuftstromDichte();
            return volumenStrom * dichte / Constants.HourToSeconds;
        }

        public override double BerechnekWert(int abstandTyp, int kantenTyp, double aktiveBreite, double spaltGeschwindigkeit, EnvironmentMode environmentMode) {
            return GegenstromBerechnungen.BerechneKWert(HoleGegenstromTypBeschreibung(abstandTyp, kantenTyp, aktiveBreite), spaltGeschwindigkeit, environmentMode);
        }

        public override double BerechneDruckverlustErhöhung(int abstandTyp, int kantenTyp, double aktiveBreite, double spaltGeschwindigkeit, EnvironmentMode mode) {
            // Relies on the default false for the limit-check flag, unlike BerechneDruckverlust.
            var tauscher = this.BerechneTauscher(abstandTyp, kantenTyp, spaltGeschwindigkeit, aktiveBreite, mode);
            return tauscher.DruckverlustErhöhungAbsolut;
        }

        /// <summary>
        /// Searches for v, the halved velocity, starting at 3.0 with step 0.5. Each round compares
        /// the pressure loss at gap velocity 2·v with druckVerlust and returns 2·v once they differ
        /// by less than 0.1. The step moves v against the sign of the difference and is halved
        /// whenever that sign flips.
        /// </summary>
        public override double BerechneSpaltGeschwindigkeitBeiDruckverlust(int abstandTyp, int kantenTyp, double aktiveBreite, double druckVerlust, bool standardDruckverlust, EnvironmentMode mode) {
            //Nullstellensuche beginnend mit Startwert für v
            double v = 3.0;
            //Näherung von 0.5 Schritten:
            double stepValue = 0.5;
            // Starts as "below target". If the first loss already meets or exceeds druckVerlust,
            // the step is halved before the first move: dp 150 against 100 at v 3.0 gives step
            // 0.25 and v 2.75.
            bool oldDifferenceSign = false;
            int nCalcRounds = 0;
            do {
                nCalcRounds++;
                var dp = BerechneDruckverlust(abstandTyp, kantenTyp, aktiveBreite, v * 2, standardDruckverlust, mode);
                //Genauigkeit erreicht?
                if (Math.Abs(druckVerlust - dp) < 0.1) {
                    return v * 2;
                }

                //Lage des Ergebnis zum gesuchten Wert (unter oder oberhalb)
                var difference = (dp - druckVerlust);
                bool newDifferenceSign = difference >= 0;


                //Nullstelle überschissen?
                if (oldDifferenceSign != newDifferenceSign) {
                    //Schrittweite war zu gross, daher halbieren wir jetzt die Schrittweite
                    stepValue /= 2;
                }

                v += -stepValue * Math.Sign(difference);
                // Keeps v positive when stepping down would cross zero.
                if (v < 0) {
                    v = 0.01;
                }
                oldDifferenceSign = newDifferenceSign;
            } while (nCalcRounds <= 50);
            // The loop condition allows 51 evaluations. If none comes within 0.1,
            // NotSupportedException is thrown instead of returning an approximation.
            throw new NotSupportedException();
        }

        public override double BerechneSpaltGeschwindigkeitBeiVolumen(int abstandTyp, int kante, double aktiveBreite, double stdVolume) {
            double anströmhöhe = CRUtilities.HoleAnströmhöhe(new GegenstromTypBeschreibung(this.m_Baureihe, kante, abstandTyp));

            // Reverses BerechneMassenstrom: volume divided by approach area and HourToSeconds
            // gives the approach velocity, which is doubled back to gap velocity.
            double anströmgeschwindigkeit = stdVolume / ((anströmhöhe / 1000.0) * (aktiveBreite / 1000.0) * Constants.HourToSeconds);

            return anströmgeschwindigkeit * 2;
        }

        private Gegenstrom BerechneTauscher(int abstandTyp, int kantenTyp, double spaltGeschwindigkeit, double aktiveBreite, EnvironmentMode mode, bool berechneOhneDruckverlustGrenzprüfung = false) {
            Gegenstrom tauscher = new Gegenstrom();
            double anströmgeschwindigkeit = spaltGeschwindigkeit / 2;
            double anströmhöhe = CRUtilities.HoleAnströmhöhe(new GegenstromTypBeschreibung(m_Baureihe, kantenTyp, abstandTyp));
            double volumenStromProSekunde = anströmgeschwindigkeit * ((anströmhöhe / 1000.0) * (aktiveBreite / 1000.0));
            // A mass flow (volume flow per second × density, no 3600 factor). It matches
            // StromTyp Massenstrom and equals BerechneMassenstrom.
            double massenstrom = (volumenStromProSekunde * this.HoleEffektiveLuftstromDichte());

            tauscher.GegenstromTyp = new GegenstromTypBeschreibung(m_Baureihe, kantenTyp, abstandTyp);
            // Breite is the active width plus the floor deduction from
            // HoleBodenAbzugVonAktiverBreite, so the exchanger is calculated at that enlarged
            // width.
            tauscher.Breite = aktiveBreite + HoleBodenAbzugVonAktiverBreite(tauscher.GegenstromTyp.PlattenabstandTyp, tauscher.GegenstromTyp.HöhenTyp, aktiveBreite);
            tauscher.StromTyp = AllgemeineTypen.VolumenstromTyp.Massenstrom;
            tauscher.Level = this.HöheÜberMeer;
            tauscher.DifferenzDruck = this.DifferenzDruck;
            // Index 1 holds the exhaust-side values and index 2 the outdoor side, matching the
            // Menge assignments below.
            tauscher.T11 = this.EintrittAbluftTemperatur;
            tauscher.Phi11 = this.EintrittAbluftRLF;
            tauscher.T21 = this.EintrittAussenluftTemperatur;
            tauscher.Phi21 = this.EintrittAussenluftRLF;
            // The computed mass flow belongs to the stream named by LuftTyp, and the other stream
            // gets it scaled by R. With 1.2 and R 1.5, Abluft yields 1.2 exhaust and 1.8 outdoor,
            // while Aussenluft yields 0.8 exhaust and 1.2 outdoor.
            if (this.LuftTyp == LuftTyp.Abluft) {
                tauscher.Menge11 = massenstrom;
                tauscher.Menge21 = massenstrom * this.R;
            }
            else {
                tauscher.Menge11 = massenstrom / this.R;
                tauscher.Menge21 = massenstrom;
            }
            tauscher.Blockmaterial = GegenstromUtilities.HoleStandardBlockMaterial(m_Baureihe, kantenTyp, abstandTyp);
            // First throws InvalidOperationException if the series offers no housing material for
            // this type.
            tauscher.Gehäusematerial = GegenstromUtilities.HoleMöglicheGehäuseMaterialen(this.m_Baureihe, kantenTyp, abstandTyp).First();
            // Passes the negation of berechneOhneDruckverlustGrenzprüfung as the third argument.
            GegenstromBerechnungen.BerechneTauscher(tauscher, mode, !berechneOhneDruckverlustGrenzprüfung);
            return tauscher;
        }

        /// <summary>
        /// The deduction depends on the width it is computed for. It is therefore taken once at
        /// aktiveBreite and again at aktiveBreite plus that first deduction, and only the second
        /// value is returned. For example, a first deduction of 60 on 1000 leads to the deduction
        /// computed at 1060.
        /// </summary>
        private double HoleBodenAbzugVonAktiverBreite(int abstandTyp, int kantenTyp, double aktiveBreite) {
            double zielBreite = aktiveBreite;
            double abzug = this.HoleAbzugFürBöden(abstandTyp, kantenTyp, zielBreite);
            zielBreite += abzug;
            //zusätzlich noch mal überprüfen falls der erste Abzug noch nicht in die korrekt Haken passt 
            return HoleAbzugFürBöden(abstandTyp, kantenTyp, zielBreite);
        }

        private GegenstromTypBeschreibung HoleGegenstromTypBeschreibung(int abstandTyp, int kantenTyp, double aktiveBreite) {
            return new GegenstromTypBeschreibung(this.m_Baureihe, kantenTyp, abstandTyp);
        }
    }
}
