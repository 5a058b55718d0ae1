/*
 * Implements the export calculations for the plate exchanger variants selected by
 * PWTDatenExportTyp: AN, CA, VB and PP. Most calculations build a fresh HE via ErzeugeTauscher and
 * set altitude, active width, type string, inlet conditions and both mass flows from the
 * base-class properties. They then run PlattentauscherBerechnungen.Berechnen and read one result.
 * The k-value and the pressure-to-velocity inversion skip that path and evaluate the fitted
 * constants from PWTTechnischeKonstanten directly. Edge length for PP and VB comes from their own
 * tables.
 */
using System;
using System.Collections.Generic;
using System.Globalization;


namespace CalvoNor.Net.DatenExport {
    internal sealed class PWTDatenExportStrategy : DatenExportStrategy {
        private readonly PWTDatenExportTyp m_Typ;
        public PWTDatenExportStrategy(PWTDatenExportTyp typ) {
            m_Typ = typ;
        }

        public override string Name {
            get {
                if (m_Typ == PWTDatenExportTyp.PP) {
                    return "PP"; //Weil alle anderen Typen den Enum haben
                }
                return m_Typ.ToString();
            }
        }

        public override List<string> HoleMöglichePlattenabstände() {
            HE he = ErzeugeTauscher();
            return HoleAbständeAsString(he, null);
        }

        public override List<string> HoleMöglicheKanten(int aktuellerAbstand) {
            HE he = ErzeugeTauscher();
            List<string> result = PlattentauscherUtilities.HoleKantenAsString(he, aktuellerAbstand, aktuellerAbstand);
            // Drops the first entry of the list returned by HoleKantenAsString; RemoveAt throws
            // ArgumentOutOfRangeException if that list is empty.
            result.RemoveAt(0);
            return result;
        }

        public override bool IstTypMöglich(int abstandTyp, int kantenTyp) {
            // Every spacing and edge combination is accepted here, without a data lookup.
            return true;
        }

        public override string HoleTypSchlüssel(int abstandTyp, int kantenTyp, double aktiveBreite) {
            // The key is the type, the spacing written twice as two digits, a dot, the two-digit
            // edge and the width padded to four characters. For example, CA, 5, 4 and 600 give
            // CA_0505.040600. A fractional width keeps its decimal point.
            return this.m_Typ.ToString() + "_" + abstandTyp.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0') + abstandTyp.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0') + "." + kantenTyp.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0') + aktiveBreite.ToString(CultureInfo.InvariantCulture).PadLeft(4, '0');
        }

        public override double BerechneTrockenWirkungsgrad(int abstandTyp, int kantenTyp, double aktiveBreite, double spaltGeschwindigkeit, EnvironmentMode environmentMode) {
            // HE reports this efficiency in percent; dividing by 100 returns a fraction.
            return this.BerechneTauscher(abstandTyp, kantenTyp, aktiveBreite, spaltGeschwindigkeit, environmentMode).RWZ_AUL_Trocken / 100;
        }

        public override double BerechneFeuchtWirkungsgrad(int abstandTyp, int kantenTyp, double aktiveBreite, double spaltGeschwindigkeit, EnvironmentMode environmentMode) {
            // VB returns no moisture efficiency and is the only type for which
            // BerechneRückfeuchtzahl is non-zero.
            if (this.m_Typ == PWTDatenExportTyp.VB) {
                return 0;
            }
            return this.BerechneTauscher(abstandTyp, kantenTyp, aktiveBreite, spaltGeschwindigkeit, environmentMode).RWZ_AUL_Feucht / 100;
        }

        public override double BerechneRückfeuchtzahl(int abstandTyp, int kantenTyp, double aktiveBreite, double spaltGeschwindigkeit, EnvironmentMode environmentMode) {
            if (this.m_Typ != PWTDatenExportTyp.VB) {
                return 0;
            }
            // RFZ is returned as HE provides it, without the division by 100 applied to the
            // efficiencies.
            return this.BerechneTauscher(abstandTyp, kantenTyp, aktiveBreite, spaltGeschwindigkeit, environmentMode).RFZ;
        }

        public override double BerechneDruckverlust(int abstandTyp, int kantenTyp, double aktiveBreite, double spaltGeschwindigkeit, bool standardDruckverlust, EnvironmentMode environmentMode) {
            var tauscher = this.BerechneTauscher(abstandTyp, kantenTyp, aktiveBreite, spaltGeschwindigkeit, environmentMode);
            if (this.LuftTyp == LuftTyp.Abluft) {
                if (standardDruckverlust) {
                    return tauscher.StandardDruckverlustAbluft;
                }
                return tauscher.DruckverlustAbluft;
            }
            if (standardDruckverlust) {
                return tauscher.StandardDruckverlustAussenluft;
            }
            return tauscher.DruckverlustAussenluft;
        }

        public override double BerechneRFZKurvenwert(int abstandTyp, int kantenTyp, double aktiveBreite, double spaltGeschwindigkeit, bool istSommerfall, EnvironmentMode environmentMode) {
            return VapoblocFeuchteKonstanten.BerechneRückfeuchtzahlKurvenwert(abstandTyp, kantenTyp, aktiveBreite, spaltGeschwindigkeit, istSommerfall, environmentMode);
        }

        public override double BerechneMassenstrom(int abstandTyp, int kantenTyp, double spaltGeschwindigkeit, double aktiveBreite) {
            double kantenlänge = this.HoleKantenlängeFürBerechnung(kantenTyp);
            // Halves the width instead of the velocity. Gap velocity 4, aktiveBreite 1000 and edge
            // length 400 give 4 × 0.5 × 0.4 = 0.8 per second, and 0.96 at density 1.2. No
            // HourToSeconds factor is involved.
            double volumenStrom = ((spaltGeschwindigkeit) * (aktiveBreite / 2.0 / 1000.0)) * (kantenlänge / 1000.0);
            double dichte = this.HoleEffektiveLuftstromDichte();

            return volumenStrom * dichte;
        }

        public override double BerechnekWert(int abstandTyp, int kantenTyp, double aktiveBreite, double spaltGeschwindigkeit, EnvironmentMode environmentMode) {
            var konstanten = PWTTechnischeKonstanten.HoleTypKonstanten(abstandTyp, kantenTyp, this.HoleGewähltenTypString());
            // Fitted curve aK·v^eK + bK·v + cK in gap velocity. For example, aK 10, eK 0.5, bK 2
            // and cK 5 at v 4 give 10·2 + 8 + 5 = 33.
            return konstanten.aK * Math.Pow(spaltGeschwindigkeit, konstanten.eK) + konstanten.bK * spaltGeschwindigkeit + konstanten.cK;
        }

        public override double BerechneDruckverlustErhöhung(int abstandTyp, int kantenTyp, double aktiveBreite, double spaltGeschwindigkeit, EnvironmentMode environmentMode) {
            var tauscher = this.BerechneTauscher(abstandTyp, kantenTyp, aktiveBreite, spaltGeschwindigkeit, environmentMode);
            return tauscher.DruckverlustErhöhungAbsolut;
        }

        /// <summary>
        /// Solves dp = divisor · aP · dichte · kantenlänge · v^eP for v in closed form. For
        /// example, dp 100, aP 50, dichte 1.2, kantenlänge 0.4 and eP 2 give v = √(100/24) ≈ 2.04.
        /// </summary>
        public override double BerechneSpaltGeschwindigkeitBeiDruckverlust(int abstandTyp, int kantenTyp, double aktiveBreite, double druckVerlust, bool standardDruckverlust, EnvironmentMode environmentMode) {
            double kantenlänge = this.HoleKantenlängeFürBerechnung(kantenTyp) / 1000.0;
            var konstanten = PWTTechnischeKonstanten.HoleTypKonstanten(abstandTyp, kantenTyp, this.HoleGewähltenTypString());
            bool istVapoblocKeuztyp = this.IstVapoblocBlockTyp() && VapoblocTypen.IstKombiKante(kantenTyp);
            // Vapobloc combined edges divide by 1.1 here and have their result doubled at the end.
            double divisor = istVapoblocKeuztyp ? 1.1 : 1.0;
            // For the standard loss, density 1.2 is used, and v is then scaled by 1.2 over the
            // actual density; at an actual density of 1.0, 2.04 becomes about 2.45.
            double dichte = standardDruckverlust ? 1.2 : this.HoleEffektiveLuftstromDichte();
            double v = Math.Pow(druckVerlust / (divisor * konstanten.aP * dichte * kantenlänge), 1.0 / konstanten.eP);
            if (standardDruckverlust) {
                //Weil wenn der DP als Standard gewählt ist, ist das v immer mit Dichte 1.2 zur Berechnung des Dp notwendig, daher muss das v umgerechnet werden, so dass die Rückrechnung wieder stimmt
                v = v * (1.2 / this.HoleEffektiveLuftstromDichte());
            }
            if (istVapoblocKeuztyp) {
                v *= 2;
            }
            return v;
        }

        public override double BerechneSpaltGeschwindigkeitBeiVolumen(int abstandTyp, int kante, double aktiveBreite, double effektivesVolumen) {
            double kantenlänge = this.HoleKantenlängeFürBerechnung(kante);

            // Volume divided by edge length, width and HourToSeconds, then doubled, matching the
            // halved width in BerechneMassenstrom.
            double anströmgeschwindigkeit = effektivesVolumen / ((kantenlänge / 1000.0) * (aktiveBreite / 1000.0) * Constants.HourToSeconds);

            return anströmgeschwindigkeit * 2;
        }

        /// <summary>
        /// Holt den gewählten Typ als String wie er in der Datenbank verlangt wird. pp ist dabei ein Sonderfall.
        /// </summary>
        private string HoleGewähltenTypString() {
            if (m_Typ == PWTDatenExportTyp.PP) {
                return "PP"; //Weil alle anderen Typen den Enum haben
            }
            return this.m_Typ.ToString();
        }

        /// <summary>
        /// PP and VB look up edge length in their own tables; every other type uses 100 per step,
        /// so nKl 4 gives 400, which callers divide by 1000.
        /// </summary>
        private double HoleKantenlängeFürBerechnung(int nKl) {
            if (this.IstKunststoffTyp()) {
                return Kunststofftypen.HoleKantenlängeFürBerechnung(nKl);
            }
            if (IstVapoblocBlockTyp()) {
                return VapoblocTypen.HoleKantenlängeFürBerechnung(nKl, false);
            }

            return 100 * nKl;
        }

        private bool IstKunststoffTyp() {
            return m_Typ == PWTDatenExportTyp.PP;
        }

        private bool IstVapoblocBlockTyp() {
            return m_Typ == PWTDatenExportTyp.VB;
        }

        /// <summary>
        /// VB and PP are built on the CA series and differ only in subtype or materials. An
        /// unlisted type leaves he null, which HoleAbständeAsString rejects with
        /// ArgumentNullException.
        /// </summary>
        private HE ErzeugeTauscher() {
            HE he = null;
            if (m_Typ == PWTDatenExportTyp.AN) {
                he = new HE(PlattentauscherTypen.PlattentauscherUnterTyp.Standard);
                he.Baureihe = PlattentauscherTypen.Baureihe.AN;
                he.Blockmaterial = PlattentauscherTypen.Blockmaterial.Aluminium;
                he.Gehäusematerial = PlattentauscherTypen.Gehäusematerial.Aluminium;
            }
            else if (m_Typ == PWTDatenExportTyp.CA) {
                he = new HE(PlattentauscherTypen.PlattentauscherUnterTyp.Standard);
                he.Baureihe = PlattentauscherTypen.Baureihe.CA;
                he.Blockmaterial = PlattentauscherTypen.Blockmaterial.Aluminium;
                he.Gehäusematerial = PlattentauscherTypen.Gehäusematerial.Aluminium;
            }
            else if (m_Typ == PWTDatenExportTyp.VB) {
                he = new HE(PlattentauscherTypen.PlattentauscherUnterTyp.Vapobloc);
                he.Baureihe = PlattentauscherTypen.Baureihe.CA;
                he.Blockmaterial = PlattentauscherTypen.Blockmaterial.PolymerAlu;
                he.Gehäusematerial = PlattentauscherTypen.Gehäusematerial.Aluminium;
            }
            else if (m_Typ == PWTDatenExportTyp.PP) {
                he = new HE(PlattentauscherTypen.PlattentauscherUnterTyp.Standard);
                he.Baureihe = PlattentauscherTypen.Baureihe.CA;
                he.Blockmaterial = PlattentauscherTypen.Blockmaterial.PP;
                he.Gehäusematerial = PlattentauscherTypen.Gehäusematerial.PP;
            }
            return he;
        }

        private HE BerechneTauscher(int abstandTyp, int kantenTyp, double aktiveBreite, double spaltGeschwindigkeit, EnvironmentMode environmentMode) {
            HE he = this.ErzeugeTauscher();
            he.Level = this.HöheÜberMeer;
            he.Methode = AllgemeineTypen.VolumenstromTyp.Massenstrom;
            he.AktiveBreite = aktiveBreite;

            //z.B.: 0505.04
            string polybloctyp = abstandTyp.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0') +
                                 abstandTyp.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0') + "." +
                                 kantenTyp.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0');
            he.Evbetotyp = polybloctyp;

            // Same velocity-to-mass-flow rule as BerechneMassenstrom, so the exchanger is computed
            // at the flow that method reports.
            double massenstrom = BerechneMassenstrom(abstandTyp, kantenTyp, spaltGeschwindigkeit, aktiveBreite);


            // MasseFortluft carries the exhaust-side flow and MasseAussenluft the outdoor one. The
            // stream named by LuftTyp gets massenstrom and the other gets it scaled by R, so 0.96
            // with R 2 under Aussenluft gives 0.48 exhaust.
            if (this.LuftTyp == LuftTyp.Abluft) {
                he.MasseFortluft = massenstrom;
                he.MasseAussenluft = massenstrom * this.R;
            }
            else {
                he.MasseFortluft = massenstrom / this.R;
                he.MasseAussenluft = massenstrom;
            }
            he.t11 = this.EintrittAbluftTemperatur;
            he.RLF11 = this.EintrittAbluftRLF;
            he.t21 = this.EintrittAussenluftTemperatur;
            he.RLF21 = this.EintrittAussenluftRLF;
            he.DifferenzDruck = this.DifferenzDruck;
            PlattentauscherBerechnungen.Berechnen(he, environmentMode, aktiveBreite);
            return he;
        }

        private static List<string> HoleAbständeAsString(HE tauscher, int? kante) {
            if (tauscher == null) {
                throw new ArgumentNullException("tauscher");
            }
            // A null kante is passed through to HoleAbstände; each spacing comes back as a
            // two-digit string, so 5 becomes 05.
            List<int> abstände = PlattentauscherUtilities.HoleAbstände(tauscher, kante);
            var result = new List<string>();
            foreach (int abstand in abstände) {
                result.Add(abstand.ToString().PadLeft(2, '0'));
            }
            return result;
        }
    }
}
