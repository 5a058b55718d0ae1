/*
 * Plate heat exchanger strategy for one PWTDatenExportTyp. ErzeugeTauscher builds an HE preset
 * with sub type, series, block and housing material for each type, and spacing and edge lists are
 * read from PlattentauscherUtilities for that preset. Performance values come from
 * BerechneTauscher, which adds a type key, the mass flows derived from the gap velocity and the
 * inlet conditions to the preset, then runs PlattentauscherBerechnungen.Berechnen. The k-value and
 * the gap velocity for a pressure drop skip that calculation and evaluate fitted formulas from
 * PWTTechnischeKonstanten directly. The edge length used depends on whether the type is plastic,
 * Vapobloc or another type.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
namespace CalvoNor.Net.DatenExport
{
    internal sealed class PWTDatenExportStrategy : DatenExportStrategy
    {
        private readonly PWTDatenExportTyp m_Typ;

        public PWTDatenExportStrategy(PWTDatenExportTyp typ)
        {
            m_Typ = typ;
        }

        public override string Name
        {
            get
            {
                // Display name only; the constant lookup uses "PP" for this type (see
                // HoleGewähltenTypString).
                if (m_Typ == PWTDatenExportTyp.PP_PVC)
                    return "PP/PVC";
                return m_Typ.ToString();
            }
        }

        public override List<string> HoleMöglichePlattenabstände()
        {
            HE tauscher = ErzeugeTauscher();
            // No edge filter is passed, so all spacings of the preset are listed, padded to two
            // digits.
            var abstände = HoleAbständeAsString(tauscher, null);

            return abstände;
        }

        public override List<string> HoleMöglicheKanten(int aktuellerAbstand)
        {
            HE tauscher = ErzeugeTauscher();
            // The current spacing is passed as both spacing arguments.
            var kanten = PlattentauscherUtilities.HoleKantenAsString(tauscher, aktuellerAbstand, aktuellerAbstand);
            // Drops the first entry of the returned list; an empty list would make RemoveAt throw
            // ArgumentOutOfRangeException.
            kanten.RemoveAt(0);
            return kanten;
        }

        public override bool IstTypMöglich(int abstandTyp, int kantenTyp)
        {
            // Every combination is accepted; the offered lists alone limit what can be chosen.
            return true;
        }

        public override string HoleTypSchlüssel(int abstandTyp, int kantenTyp, double aktiveBreite)
        {
            // Format: type name, "_", spacing twice, ".", edge, width padded to four characters.
            // E.g. CA, 3, 6, 600 gives "CA_0303.060600". A width such as 600.5 keeps its decimals
            // and is not padded.
            string result = m_Typ.ToString() + "_" + abstandTyp.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0') + abstandTyp.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0') + "." + kantenTyp.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0') + aktiveBreite.ToString(CultureInfo.InvariantCulture).PadLeft(4, '0');
            return result;
        }

        public override double BerechneTrockenWirkungsgrad(int abstandTyp, int kantenTyp, double aktiveBreite, double spaltGeschwindigkeit)
        {
            HE result = BerechneTauscher(abstandTyp, kantenTyp, aktiveBreite, spaltGeschwindigkeit);
            // The calculation reports the efficiency in percent; dividing by 100 returns a
            // fraction, e.g. 65 becomes 0.65.
            return result.RWZ_AUL_Trocken / 100D;
        }

        public override double BerechneFeuchtWirkungsgrad(int abstandTyp, int kantenTyp, double aktiveBreite, double spaltGeschwindigkeit)
        {
            // Vapobloc reports no moist efficiency but a Rückfeuchtzahl instead.
            if (m_Typ == PWTDatenExportTyp.VB)
                return 0.0;

            HE result = BerechneTauscher(abstandTyp, kantenTyp, aktiveBreite, spaltGeschwindigkeit);
            return result.RWZ_AUL_Feucht / 100D;
        }

        public override double BerechneRückfeuchtzahl(int abstandTyp, int kantenTyp, double aktiveBreite, double spaltGeschwindigkeit)
        {
            // Only the Vapobloc type has a Rückfeuchtzahl. It is returned as the calculation gives
            // it, without the division by 100.
            if (m_Typ != PWTDatenExportTyp.VB)
                return 0.0;            

            HE result = BerechneTauscher(abstandTyp, kantenTyp, aktiveBreite, spaltGeschwindigkeit);
            return result.RFZ;
        }

        public override double BerechneDruckverlust(int abstandTyp, int kantenTyp, double aktiveBreite, double spaltGeschwindigkeit, bool standardDruckverlust)
        {
            HE result = BerechneTauscher(abstandTyp, kantenTyp, aktiveBreite, spaltGeschwindigkeit);
            if (LuftTyp == LuftTyp.Abluft)
            {
                return standardDruckverlust ? result.StandardDruckverlustAbluft : result.DruckverlustAbluft;
            }
            else
            {
                return standardDruckverlust ? result.StandardDruckverlustAussenluft : result.DruckverlustAussenluft;
            }
        }

        public override double BerechneRFZKurvenwert(int abstandTyp, int kantenTyp, double aktiveBreite, double spaltGeschwindigkeit, bool istSommerfall)
        {
            // Uses the Vapobloc moisture constants whatever the selected type is.
            return VapoblocFeuchteKonstanten.BerechneRückfeuchtzahlKurvenwert(abstandTyp, kantenTyp, aktiveBreite, spaltGeschwindigkeit, istSommerfall);
        }

        public override double BerechneMassenstrom(int abstandTyp, int kantenTyp, double spaltGeschwindigkeit, double aktiveBreite)
        {
            double höheBerechnung = HoleKantenlängeFürBerechnung(kantenTyp);
            // Uses half the active width instead of halving the velocity, so the result matches
            // the counterflow convention. Example: velocity 2, width 1000 mm, edge length 500 mm
            // gives 2·0.5·0.5 = 0.5 per second, and with density 1.2 the mass flow is 0.6.
            double istSpaltgeschwindigkeit = spaltGeschwindigkeit * ((aktiveBreite / 2) / 1000) * (höheBerechnung / 1000);
            double volumen = istSpaltgeschwindigkeit;
            double stromLuftstromDichte = HoleEffektiveLuftstromDichte();
            double massenStrom = volumen * stromLuftstromDichte;
            return massenStrom;
        }

        public override double BerechnekWert(int abstandTyp, int kantenTyp, double aktiveBreite, double spaltGeschwindigkeit)
        {
            PWTTypKonstanten typ = PWTTechnischeKonstanten.HoleTypKonstanten(abstandTyp, kantenTyp, HoleGewähltenTypString());
            // Fitted curve k = aK·v^eK + bK·v + cK, with v being the gap velocity exactly as
            // passed in.
            double kWert = typ.aK * Math.Pow(spaltGeschwindigkeit, typ.eK) + typ.bK * spaltGeschwindigkeit + typ.cK;
            return kWert;
        }

        public override double BerechneSpaltGeschwindigkeitBeiDruckverlust(int abstandTyp, int kantenTyp, double aktiveBreite, double druckVerlust, bool standardDruckverlust)
        {
            // Edge length converted from mm to m.
            double k = HoleKantenlängeFürBerechnung(kantenTyp) / 1000;
            PWTTypKonstanten typ = PWTTechnischeKonstanten.HoleTypKonstanten(abstandTyp, kantenTyp, HoleGewähltenTypString());
            double rho = standardDruckverlust ? 1.2 : HoleEffektiveLuftstromDichte();
            // Inverts dp = aP·rho·k·v^eP to v = (dp/(aP·rho·k))^(1/eP). Example: aP 1, eP 2, rho
            // 1.2, k 0.5 and dp 60 give (60/0.6)^0.5 = 10.
            double res = Math.Pow(druckVerlust / (typ.aP * rho * k), 1 / typ.eP);
            if (standardDruckverlust)
            {
                // A standard pressure drop is solved at density 1.2 and then scaled by 1.2 over
                // the actual density. E.g. with density 1.0, a velocity of 10 becomes 12.
                res *= 1.2 / HoleEffektiveLuftstromDichte();
            }
            return res;
        }

        public override double BerechneSpaltGeschwindigkeitBeiVolumen(int abstandTyp, int kante, double aktiveBreite, double effektivesVolumen)
        {
            double höheBerechnung = HoleKantenlängeFürBerechnung(kante);
            
            // Inverse of BerechneMassenstrom: the volume per hour is divided by 3600 and the full
            // face area. Doubling the result undoes the half width used there.
            double istspaltgeschwindigkeit = effektivesVolumen / (höheBerechnung / 1000 * (aktiveBreite / 1000) * 3600);
            return istspaltgeschwindigkeit * 2;
        }

        private string HoleGewähltenTypString()
        {
            // PP_PVC looks up its constants under "PP"; every other type uses its enum name.
            if (m_Typ == PWTDatenExportTyp.PP_PVC)
                return "PP";
            return m_Typ.ToString();
        }

        /// <summary>
        /// Plastic and Vapobloc types look up their edge length. Other types use 100 mm per edge
        /// type number, e.g. 6 gives 600.
        /// </summary>
        private double HoleKantenlängeFürBerechnung(int nKl)
        {
            if (IstKunststoffTyp())
            {
                return Kunststofftypen.HoleKantenlängeFürBerechnung(nKl);
            }
            else if (IstVapoblocBlockTyp())
            {
                return VapoblocTypen.HoleKantenlängeFürBerechnung(nKl);
            }
            return 100 * nKl;
        }

        private bool IstKunststoffTyp()
        {
            return m_Typ == PWTDatenExportTyp.PP_PVC;
        }

        private bool IstVapoblocBlockTyp()
        {
            return m_Typ == PWTDatenExportTyp.VB;
        }

        /// <summary>
        /// Every type except AN uses series CA and differs in sub type and materials. A type not
        /// listed here leaves the result null, which HoleAbständeAsString rejects with
        /// ArgumentNullException.
        /// </summary>
        private HE ErzeugeTauscher()
        {
            HE tauscher = null;
            if (m_Typ == PWTDatenExportTyp.AN)
            {
                tauscher = new HE(PlattentauscherTypen.PlattentauscherUnterTyp.Standard);
                tauscher.Baureihe = PlattentauscherTypen.Baureihe.AN;
                tauscher.Blockmaterial = PlattentauscherTypen.Blockmaterial.Aluminium;
                tauscher.Gehäusematerial = PlattentauscherTypen.Gehäusematerial.Aluminium;
            }
            else if (m_Typ == PWTDatenExportTyp.CA)
            {
                tauscher = new HE(PlattentauscherTypen.PlattentauscherUnterTyp.Standard);
                tauscher.Baureihe = PlattentauscherTypen.Baureihe.CA;
                tauscher.Blockmaterial = PlattentauscherTypen.Blockmaterial.Aluminium;
                tauscher.Gehäusematerial = PlattentauscherTypen.Gehäusematerial.Aluminium;
            }
            else if (m_Typ == PWTDatenExportTyp.VB)
            {
                tauscher = new HE(PlattentauscherTypen.PlattentauscherUnterTyp.Vapobloc);
                tauscher.Baureihe = PlattentauscherTypen.Baureihe.CA;
                tauscher.Blockmaterial = PlattentauscherTypen.Blockmaterial.PolymerAlu;
                tauscher.Gehäusematerial = PlattentauscherTypen.Gehäusematerial.Aluminium;
            }
            else if (m_Typ == PWTDatenExportTyp.PP_PVC)
            {
                tauscher = new HE(PlattentauscherTypen.PlattentauscherUnterTyp.Standard);
                tauscher.Baureihe = PlattentauscherTypen.Baureihe.CA;
                tauscher.Blockmaterial = PlattentauscherTypen.Blockmaterial.PP;
                tauscher.Gehäusematerial = PlattentauscherTypen.Gehäusematerial.PP;
            }
            return tauscher;
        }

        /// <summary>
        /// Each call builds a fresh preset, so results depend only on the arguments and the current
        /// property values.
        /// </summary>
        private HE BerechneTauscher(int abstandTyp, int kantenTyp, double aktiveBreite, double spaltGeschwindigkeit)
        {
            HE ergebnis = ErzeugeTauscher();

            ergebnis.Level = HöheÜberMeer;
            ergebnis.Methode = AllgemeineTypen.VolumenstromTyp.Massenstrom;
            ergebnis.AktiveBreite = aktiveBreite;
            // Key without type name and width, e.g. spacing 3 and edge 6 give "0303.06". The width
            // is set separately through AktiveBreite and passed to Berechnen.
            string schlüssel = abstandTyp.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0') + abstandTyp.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0') + "." + kantenTyp.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0');
            ergebnis.Evbetotyp = schlüssel;
            double massenstrom = BerechneMassenstrom(abstandTyp, kantenTyp, spaltGeschwindigkeit, aktiveBreite);
            // Same R scaling as the counterflow strategy: the reference stream gets the mass flow,
            // and the other stream is multiplied or divided by R.
            if (LuftTyp == LuftTyp.Abluft)
            {
                ergebnis.MasseFortluft = massenstrom;
                ergebnis.MasseAussenluft = massenstrom * R;
            }
            else
            {
                ergebnis.MasseFortluft = massenstrom / R;
                ergebnis.MasseAussenluft = massenstrom;
            }
            ergebnis.t11 = EintrittAbluftTemperatur;
            ergebnis.RLF11 = EintrittAbluftRLF;
            ergebnis.t21 = EintrittAussenluftTemperatur;
            ergebnis.RLF21 = EintrittAussenluftRLF;
            PlattentauscherBerechnungen.Berechnen(ergebnis, aktiveBreite);

            return ergebnis;
        }

        private static List<string> HoleAbständeAsString(HE tauscher, int? kante)
        {
            if (tauscher == null)
                throw new ArgumentNullException("tauscher");

            // A null kante requests spacings for all edges; each value is padded to two digits,
            // e.g. 3 becomes "03".
            var abstände = PlattentauscherUtilities.HoleAbstände(tauscher, kante);
            var asString = new List<string>();
            foreach (var a in abstände)
            {
                asString.Add(a.ToString().PadLeft(2, '0'));
            }
            return asString;
        }
    }
} // Ende Namensraum
