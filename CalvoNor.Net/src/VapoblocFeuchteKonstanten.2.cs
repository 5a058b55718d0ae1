/*
 * Computes the moisture recovery of a Vapobloc block from measured curves that are read once from
 * an embedded XML resource and then cached. Each curve belongs to one edge-length type and plate
 * spacing and holds three winter and three summer points. When outside and exhaust mass flows
 * differ, the curve value is divided by the ratio of two dry efficiencies, one with equal masses
 * and one with the real masses. ErstelleFeuchteKonstanten produces the XML by searching, for each
 * type, the gap velocity that gives set exhaust pressure drops, and its attribute names must match
 * what LadeTypKurven reads. Each curve gets an RfzBerechnung, which calls back into this class's
 * velocity and correction methods.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace CalvoNor.Net
{
    /// <summary>
    /// Die Vapobloc-Typen mit den individuellen Feuchte-Konstanten
    /// </summary>
    internal static class VapoblocFeuchteKonstanten
    {
        /// <summary>
        /// Passed together with the embedded resource to Utilities.HoleEingebetteDatei when the
        /// curves are loaded.
        /// </summary>
        public const string DatenbankDateiName = "VapoblocFeuchteKonstanten.xml";

        /// <summary>
        /// Die Vapobloc-Typen mit den unterschiedlichen Feuchte-Konstanten
        /// </summary>
        private static List<RfzKurve> m_TypKurven;

        /// <summary>
        /// Berechnet die Rückfeuchtezahl, die mit dem Vapobloc erreicht wird.
        /// </summary>
        internal static double BerechneRückfeuchtzahl(int abstandTyp, int kantenlängeTyp, double aktiveBreite, VapoblocLuftstrom aussenLuftstrom, VapoblocLuftstrom abLuftstrom)
        {
            // The spacing is looked up here in millimetres because HoleTyp matches curves on that
            // value, not on the spacing type.
            double plattenabstand = VapoblocTypen.HoleAbstandInMillimeterFürBerechnung(abstandTyp);
            RfzKurve typ = HoleTyp(kantenlängeTyp, plattenabstand);

            // The halved velocity from BerechneAnströmGeschwindigkeit is doubled back here, so the
            // curve gets the full velocity through the active half of the block. Both use the
            // outside-air mass, as the curve's measured points do.
            var aussenAnströmGeschwindigkeit = BerechneAnströmGeschwindigkeit(kantenlängeTyp, plattenabstand, aktiveBreite, aussenLuftstrom.MasseInKgProSekunde, aussenLuftstrom.Dichte) * 2;
            var abAnströmGeschwindigkeit = BerechneAnströmGeschwindigkeit(kantenlängeTyp, plattenabstand, aktiveBreite, aussenLuftstrom.MasseInKgProSekunde, abLuftstrom.Dichte) * 2;

            // The curve receives both temperatures and both velocities and returns the uncorrected
            // value.
            double rfz = typ.BerechneRückfeuchtzahl(abLuftstrom.Temperatur, aussenLuftstrom.Temperatur, aussenAnströmGeschwindigkeit, abAnströmGeschwindigkeit);

            // Exhaust warmer than outside air counts as winter, for example 20 °C against -12 °C.
            var istWinterfall = abLuftstrom.Temperatur > aussenLuftstrom.Temperatur;
            double rwzFaktor = BerechneRWZFaktor(abstandTyp, kantenlängeTyp, aktiveBreite, aussenLuftstrom, abLuftstrom, istWinterfall);

            // With equal masses the factor is 1 and rfz is returned unchanged; otherwise the
            // equal-mass efficiency is divided by the real efficiency, and rfz is divided by that
            // ratio.
            double rwz = rfz / rwzFaktor;

            return rwz;
        }

        /// <summary>
        /// Ermittelt den Kurvenwert der Rückfeuchtezahl.
        /// </summary>
        internal static double BerechneRückfeuchtzahlKurvenwert(int abstandTyp, int kantenlängeTyp, double aktiveBreite, double spaltGeschwindigkeit, bool istSommerfall)
        {
            double plattenabstand = VapoblocTypen.HoleAbstandInMillimeterFürBerechnung(abstandTyp);
            RfzKurve typ = HoleTyp(kantenlängeTyp, plattenabstand);

            // The same gap velocity is given for both streams, so this reads the bare curve
            // without any mass-ratio correction.
            double rfz = typ.BerechneRückfeuchtzahl(spaltGeschwindigkeit, spaltGeschwindigkeit, istSommerfall);

            return rfz;
        }

        private static double BerechneRWZFaktor(int abstandTyp, int kantenlängeTyp, double aktiveBreite, VapoblocLuftstrom aussenLuftstrom, VapoblocLuftstrom abLuftstrom, bool istWinterfall)
        {
            // Mass flows that differ by less than 0.0001 kg/s are treated as equal, which skips
            // two efficiency computations.
            if (Math.Abs(aussenLuftstrom.MasseInKgProSekunde - abLuftstrom.MasseInKgProSekunde) < 0.0001)
            {
                return 1;
            }

            // This hypothetical exhaust stream keeps the density of the real one and changes only
            // the mass flow, so streams built from mass and density work as well.
            var abLuftHypo = new VapoblocLuftstrom(aussenLuftstrom.MasseInKgProSekunde, abLuftstrom.Dichte);

            // Dividing the efficiency for equal masses by the efficiency for the real masses gives
            // the factor that BerechneRückfeuchtzahl divides the curve value by.
            var wtAußenluftHypo = BerechneTrockenWirkungsgrad(abstandTyp, kantenlängeTyp, aktiveBreite, aussenLuftstrom, abLuftHypo, istWinterfall);
            var wt = BerechneTrockenWirkungsgrad(abstandTyp, kantenlängeTyp, aktiveBreite, aussenLuftstrom, abLuftstrom, istWinterfall);
            var rwzFaktor = wtAußenluftHypo / wt;

            return rwzFaktor;
        }

        /// <summary>
        /// Berechnet die Anströmgeschwindigkeit.
        /// </summary>
        internal static double BerechneAnströmGeschwindigkeit(int kantenLängeTyp, double plattenAbstandInMillimeter, double aktiveBreite, double masseProSekunde, double dichte)
        {
            // Worked case, if the edge length is 600: width 950 and spacing 2 give 0.95 / 4 =
            // 0.2375; 1.2 kg/s at 1.2 kg/m³ is 1 m³/s; 1 / (0.2375 × 2 × 0.6) ≈ 3.51, halved to
            // about 1.75.
            double kantenlänge = VapoblocTypen.HoleKantenlängeFürBerechnung(kantenLängeTyp);

            double aktiveHöhe = aktiveBreite / 1000 / (plattenAbstandInMillimeter + plattenAbstandInMillimeter);

            double volumenstromProSekunde = masseProSekunde / dichte;

            double anströmGeschwindigkeitInMeterProSekunde = volumenstromProSekunde / (aktiveHöhe * plattenAbstandInMillimeter * (kantenlänge / 1000));

            // Durch den Boden-, Decken- Elementu-Aufbau strömt die Luft nur durch die Hälfte der Blockhöhe durch.
            double halbeAnströmGeschwindigkeitInMeterProSekunde = anströmGeschwindigkeitInMeterProSekunde / 2;
            return halbeAnströmGeschwindigkeitInMeterProSekunde;
        }

        /// <summary>
        /// Ermittelt die Vapobloc-Typ-Konstanten für die Datensätze.
        /// </summary>
        private static RfzKurve HoleTyp(int kantenLängeTyp, double plattenAbstandInMillimeter)
        {
            // Linear search; the first curve whose edge-length type matches and whose spacing
            // equals the requested one exactly is returned, and null is returned if none matches.
            // The spacing must therefore equal the P value stored in the XML exactly.
            foreach (var typ in TypKurven)
            {
                var d = (VapoblocTyp)typ.Typ;
                if (d.KantenlängeTyp == kantenLängeTyp && d.PlattenabstandInMillimeter == plattenAbstandInMillimeter)
                {
                    return typ;
                }
            }
            return null;
        }

        /// <summary>
        /// Ermittelt die Vapobloc-Typ-Konstanten für die Datensätze.
        /// </summary>
        private static List<RfzKurve> TypKurven
        {
            get
            {
                // The first access parses the resource, and every later access returns the same
                // list.
                if (m_TypKurven == null)
                {
                    m_TypKurven = LadeTypKurven(new RfzBerechnung());
                }
                return m_TypKurven;
            }
        }

        private static List<RfzKurve> LadeTypKurven(IRfzBerechnung berechnung)
        {
            using (Stream strm = Utilities.HoleEingebetteDatei(global::CalvoNor.Net.Properties.Resources.VapoblocFeuchteKonstanten, VapoblocFeuchteKonstanten.DatenbankDateiName))
            {
                var doc = new XmlDocument();
                doc.Load(strm);
                var results = new List<RfzKurve>();
                // Non-element child nodes, such as comments or whitespace, are skipped; each
                // element yields one curve.
                foreach (XmlNode typXmlNode in doc.DocumentElement.ChildNodes)
                {
                    var typXml = typXmlNode as XmlElement;
                    if (typXml != null)
                    {
                        var kl = int.Parse(typXml.GetAttribute("KL"), CultureInfo.InvariantCulture);
                        var p = double.Parse(typXml.GetAttribute("P"), CultureInfo.InvariantCulture);
                        var aktiveBreite = int.Parse(typXml.GetAttribute("AktiveBreite"), CultureInfo.InvariantCulture);

                        // false stands for the winter points, prefixed "w", and true for the
                        // summer points, prefixed "s". This order must match the way
                        // ErstelleFeuchteKonstanten writes them.
                        var wertArten = new[] { false, true };

                        var wertXmlKürzel = new List<RfzMesspunkt>();
                        var wertTFTKürzel = new List<RfzMesspunkt>();
                        foreach (var wertArt in wertArten)
                        {
                            var wertKürzelStr = wertArt ? "s" : "w";
                            var zahlen = new[] { 1, 2, 3 };
                            foreach (var zahl in zahlen)
                            {
                                var zahlStr = zahl.ToString(CultureInfo.InvariantCulture);
                                var wertKürzel = wertKürzelStr + zahlStr;

                                // The file stores masses per hour, and dividing by 3600 gives kg
                                // per second; ErmittleRfzMesspunkt multiplies by 3600 when the
                                // file is written.
                                var masseAUL = double.Parse(typXml.GetAttribute(wertKürzel + "MasseAUL"), CultureInfo.InvariantCulture) / 3600;
                                var dichteAUL = double.Parse(typXml.GetAttribute(wertKürzel + "DichteAUL"), CultureInfo.InvariantCulture);

                                var masseABL = double.Parse(typXml.GetAttribute(wertKürzel + "MasseABL"), CultureInfo.InvariantCulture) / 3600;
                                var dichteABL = double.Parse(typXml.GetAttribute(wertKürzel + "DichteABL"), CultureInfo.InvariantCulture);

                                var rfzWert = double.Parse(typXml.GetAttribute(wertKürzel + "Rfz"), CultureInfo.InvariantCulture);
                                // The last argument is !wertArt, so true marks a winter point.
                                var messpunkt = new RfzMesspunkt(masseAUL, dichteAUL, masseABL, dichteABL, rfzWert, !wertArt);
                                if (wertArt)
                                {
                                    wertTFTKürzel.Add(messpunkt);
                                }
                                else
                                {
                                    wertXmlKürzel.Add(messpunkt);
                                }
                            }
                        }

                        // The winter list is passed before the summer list, and the shared
                        // RfzBerechnung gives each curve its callbacks.
                        results.Add(new RfzKurve(new VapoblocTyp(kl, p), aktiveBreite, wertXmlKürzel, wertTFTKürzel, berechnung));
                    }
                }
                return results;
            }
        }

        /// <summary>
        /// Berechnet und erstellt die Konstanten-Datei.
        /// </summary>
        internal static void ErstelleFeuchteKonstanten()
        {
            // The general parameters are loaded before any exchanger is computed in the loops
            // below.
            AllgemeineParameter.Load(true, false);
            try
            {
                var doc = new XmlDocument();
                var rfzDatenpunkteElement = doc.CreateElement("VapoblocRfzDatenpunkte");
                doc.AppendChild(rfzDatenpunkteElement);
                // One element is written for each edge type of the AN series, PolymerAlu, built-in
                // housing, and for each spacing type available with that edge type.
                foreach (var kantenTyp in PlattentauscherUtilities.HoleKanten(PlattentauscherTypen.PlattentauscherUnterTyp.Vapobloc, PlattentauscherTypen.Blockmaterial.PolymerAlu, PlattentauscherTypen.Gehäusetyp.Einbautyp, PlattentauscherTypen.Baureihe.AN, null, null))
                {
                    foreach (var abstandTyp in PlattentauscherUtilities.HoleAbstände(PlattentauscherTypen.PlattentauscherUnterTyp.Vapobloc, PlattentauscherTypen.Blockmaterial.PolymerAlu, PlattentauscherTypen.Baureihe.AN, kantenTyp))
                    {
                        var tauscherElement = doc.CreateElement("VapoblocRfzTypDatenpunkte");
                        rfzDatenpunkteElement.AppendChild(tauscherElement);

                        // Every generated curve uses an active width of 950, which is stored in
                        // the AktiveBreite attribute.
                        const double aktiveBreite = 950;
                        var plattenAbstand = PlattentauscherUtilities.HolePlattenabstandInMillimenter(abstandTyp, PlattentauscherTypen.Blockmaterial.PolymerAlu);
                        tauscherElement.SetAttribute("KL", kantenTyp.ToString(CultureInfo.InvariantCulture));
                        tauscherElement.SetAttribute("P", plattenAbstand.ToString(CultureInfo.InvariantCulture));
                        tauscherElement.SetAttribute("AktiveBreite", aktiveBreite.ToString(CultureInfo.InvariantCulture));

                        // The three target exhaust pressure drops are numbered 1 to 3 in the
                        // attribute names, so summer at 200 is written as "s2".
                        double[] wertPunkte = { 100, 200, 300 };

                        var wertArten = new[] { false, true };
                        foreach (var wertArt in wertArten)
                        {
                            var wertKürzel = wertArt ? "s" : "w";
                            int zahlPraefix = 1;
                            foreach (var wertPunkt in wertPunkte)
                            {
                                var zahlStr = zahlPraefix.ToString(CultureInfo.InvariantCulture);
                                string tag = wertKürzel + zahlStr;

                                var messpunkt = ErmittleRfzMesspunkt(abstandTyp, kantenTyp, aktiveBreite, wertPunkt, wertArt);
                                tauscherElement.SetAttribute(tag + "MasseAUL", messpunkt.MasseAUL.ToString(CultureInfo.InvariantCulture));
                                tauscherElement.SetAttribute(tag + "DichteAUL", messpunkt.DichteAUL.ToString(CultureInfo.InvariantCulture));

                                tauscherElement.SetAttribute(tag + "MasseABL", messpunkt.MasseABL.ToString(CultureInfo.InvariantCulture));
                                tauscherElement.SetAttribute(tag + "DichteABL", messpunkt.DichteABL.ToString(CultureInfo.InvariantCulture));

                                tauscherElement.SetAttribute(tag + "Rfz", messpunkt.Rfz.ToString(CultureInfo.InvariantCulture));

                                zahlPraefix++;
                            }
                        }
                    }
                }
                doc.Save(@"C:\temp\VapoblocFeuchteKonstanten.xml");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Searches by bisection-like steps for the gap velocity at which the computed exhaust
        /// pressure drop lies within 0.1 of druckVerlust, then returns masses per hour, both
        /// densities and the exchanger's RFZ at that point.
        /// </summary>
        private static RfzMesspunkt ErmittleRfzMesspunkt(int abstandTyp, int kantenTyp, double aktiveBreite, double druckVerlust, bool istSommerFall)
        {
            double spaltGeschwindigkeit = 3;
            double schritt = 0.5;
            bool istErstesMal = false;
            int zähler = 0;
            do
            {
                zähler++;

                // The exchanger is computed at twice the gap velocity, which matches the doubling
                // of the halved face velocity elsewhere in this class.
                var tauscher = BerechneTauscher(abstandTyp, kantenTyp, aktiveBreite, spaltGeschwindigkeit * 2, istSommerFall, AllgemeineTypen.VolumenstromTyp.StandardVolumen);
                double druckverlustAbluft = tauscher.DruckverlustAbluft;
                if (Math.Abs(druckVerlust - druckverlustAbluft) < 0.1)
                {
                    double dichteAUL = HXFormeln.BerechneDichteMitAbsoluterFeuchte(tauscher.t21, tauscher.Level, tauscher.Feuchte21);
                    double dichteABL = HXFormeln.BerechneDichteMitAbsoluterFeuchte(tauscher.t11, tauscher.Level, tauscher.Feuchte11);
                    double rfz = tauscher.RFZ;
                    // Masses are multiplied by 3600 so the file holds per-hour values, and
                    // !istSommerFall marks winter points.
                    return new RfzMesspunkt(tauscher.MasseAussenluft * 3600, dichteAUL, tauscher.MasseFortluft * 3600, dichteABL, rfz, !istSommerFall);
                }

                double vorzeichen = druckverlustAbluft - druckVerlust;
                bool istGrößer = vorzeichen >= 0;
                // The step halves whenever the drop lands on the other side of the target than in
                // the previous pass. Because istErstesMal starts false, a first drop above the
                // target already halves it. Trace with target 100: at 3 the drop is 150, the step
                // becomes 0.25 and the velocity 2.75; at 2.75 the drop is 90, the step becomes
                // 0.125 and the velocity 2.875.
                if (istErstesMal != istGrößer)
                {
                    schritt /= 2;
                }
                spaltGeschwindigkeit += (-schritt) * Math.Sign(vorzeichen);
                // A negative velocity is reset to 0.01 so the next exchanger computation still
                // gets a positive flow.
                if (spaltGeschwindigkeit < 0)
                {
                    spaltGeschwindigkeit = 0.01;
                }
                istErstesMal = istGrößer;
            } while (zähler <= 100);
            throw new NotSupportedException();
        }

        /// <summary>
        /// For a fixed type (spacing 15, edge 6, width 950) and winter streams, this sweeps the
        /// exhaust mass as outside mass divided by factors from 0.3 upward in steps of 0.1. It
        /// writes a tab-separated row per factor with both masses, the factor, the dry efficiency
        /// and the ratio of the equal-mass efficiency to it.
        /// </summary>
        public static void MassenfaktorUntersuchen()
        {
            int abstandTyp = 15;
            int kantenlängeTyp = 6;
            double aktiveBreite = 950;
            var aussenLuftstrom = new VapoblocLuftstrom(1, 90, -12, 0);
            var abLuftstrom = new VapoblocLuftstrom(1, 40, 20, 0);

            var sb = new StringBuilder();
            sb.Append("masseAUL");
            sb.Append("\t");
            sb.Append("masseABL");
            sb.Append("\t");
            sb.Append("m");
            sb.Append("\t");
            sb.Append("rwz");
            sb.Append("\t");
            sb.AppendLine("rwzStd/rwz");

            var istWinterfall = abLuftstrom.Temperatur > aussenLuftstrom.Temperatur;
            double wtStd = BerechneTrockenWirkungsgrad(abstandTyp, kantenlängeTyp, aktiveBreite, aussenLuftstrom, abLuftstrom, istWinterfall);

            for (double faktor = 0.3; faktor <= 2; faktor += 0.1)
            {
                double massenstrom = aussenLuftstrom.MasseInKgProSekunde / faktor;
                var newAbLuftstrom = new VapoblocLuftstrom(massenstrom, abLuftstrom.RelativeFeuchte, abLuftstrom.Temperatur, abLuftstrom.HöheÜberMeer);

                var wt = BerechneTrockenWirkungsgrad(abstandTyp, kantenlängeTyp, aktiveBreite, aussenLuftstrom, newAbLuftstrom, istWinterfall);

                sb.Append(aussenLuftstrom.MasseInKgProSekunde);
                sb.Append("\t");
                sb.Append(massenstrom);
                sb.Append("\t");
                sb.Append(faktor);
                sb.Append("\t");
                sb.Append(wt);
                sb.Append("\t");
                sb.AppendLine((wtStd / wt).ToString(CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Computes a dry efficiency from the type constants' curve a·v^e + b·v + c, using the
        /// smaller of the two streams' values, and turns it into an NTU-based efficiency scaled by
        /// the mass ratio.
        /// </summary>
        internal static double BerechneTrockenWirkungsgrad(int plattenabstandTyp, int kantenlängeTyp, double aktiveBreite, VapoblocLuftstrom aussenLuftstrom, VapoblocLuftstrom abLuftstrom, bool istWinterfall)
        {
            var typKonst = PWTTechnischeKonstanten.HoleTypKonstanten(plattenabstandTyp, kantenlängeTyp, "VB");

            double plattenabstand = VapoblocTypen.HoleAbstandInMillimeterFürBerechnung(plattenabstandTyp);
            var aktiveHöhe = aktiveBreite / 1000 / (2 * plattenabstand);
            double kantenlängeInZentimeter = kantenlängeTyp * 100;
            // With width 950 and spacing 2, aktiveHöhe is 0.2375 and 2000 × 0.2375 − 1 = 474; edge
            // type 6 gives 600, and 0.6² = 0.36, so the constant is 170.64.
            var epsKonstante = (2000 * aktiveHöhe - 1) * (kantenlängeInZentimeter / 1000) * (kantenlängeInZentimeter / 1000);

            var istAußenluftVerändert = !istWinterfall;
            // In winter the ratio is exhaust over outside mass, and in summer outside over
            // exhaust.
            double faktor = istAußenluftVerändert ? aussenLuftstrom.MasseInKgProSekunde / abLuftstrom.MasseInKgProSekunde : abLuftstrom.MasseInKgProSekunde / aussenLuftstrom.MasseInKgProSekunde;

            var aussenAnströmGeschwindigkeit = BerechneAnströmGeschwindigkeit(kantenlängeTyp, plattenabstand, aktiveBreite, abLuftstrom.MasseInKgProSekunde, abLuftstrom.Dichte) * 2;
            var abAnströmGeschwindigkeit = BerechneAnströmGeschwindigkeit(kantenlängeTyp, plattenabstand, aktiveBreite, aussenLuftstrom.MasseInKgProSekunde, aussenLuftstrom.Dichte) * 2;

            var eps1 = typKonst.aK * Math.Pow(aussenAnströmGeschwindigkeit, typKonst.eK) + typKonst.bK * aussenAnströmGeschwindigkeit + typKonst.cK;
            var eps2 = typKonst.aK * Math.Pow(abAnströmGeschwindigkeit, typKonst.eK) + typKonst.bK * abAnströmGeschwindigkeit + typKonst.cK;
            var eps = Math.Min(eps1, eps2);
            // The mass in the NTU denominator is the outside air in summer and the exhaust air in
            // winter, matching the stream in the denominator of faktor.
            var massenstrom = istAußenluftVerändert ? aussenLuftstrom.MasseInKgProSekunde : abLuftstrom.MasseInKgProSekunde;
            var ntu = eps * epsKonstante / (massenstrom * 1004);
            var r = faktor * ntu;
            var x0 = 1 - PlattentauscherBerechnungen.x0_fkt(r, ntu) * Math.Exp(-ntu - r) / r;

            // Ggf. Einbeziehung der Korrekturkonstante.
            x0 *= typKonst.m;

            // Ein Wert über 97 Prozent ist physikalisch nicht möglich, daher wird dann 97 Prozent gesetzt.
            if (x0 > 0.972)
            {
                x0 = 0.972;
            }

            // The 0.972 cap applies before this multiplication, so with faktor above 1 the
            // returned value can exceed 0.972.
            var x = x0 * faktor;
            return x;
        }

        /// <summary>
        /// Sets up a PolymerAlu Vapobloc exchanger with aluminium housing at level 0, giving both
        /// inlets the same volume flow, and runs the full plate-exchanger computation on it.
        /// </summary>
        private static HE BerechneTauscher(int abstandTyp, int kantenTyp, double aktiveBreite, double spaltGeschwindigkeit, bool istSommerFall, AllgemeineTypen.VolumenstromTyp stromTyp)
        {
            var tauscher = new HE(PlattentauscherTypen.PlattentauscherUnterTyp.Vapobloc);

            tauscher.Baureihe = PlattentauscherTypen.Baureihe.CA;
            tauscher.Blockmaterial = PlattentauscherTypen.Blockmaterial.PolymerAlu;
            tauscher.Gehäusematerial = PlattentauscherTypen.Gehäusematerial.Aluminium;
            tauscher.Level = 0;
            tauscher.Methode = stromTyp;
            tauscher.AktiveBreite = aktiveBreite;
            // The spacing type is written twice, then a dot and the edge type, each padded to two
            // digits: spacing 15 with edge 6 gives "1515.06".
            var tauscherTyp = abstandTyp.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0') + abstandTyp.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0') + "." + kantenTyp.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0');
            tauscher.Evbetotyp = tauscherTyp;

            var volumenstrom = BerechneVolumen(abstandTyp, kantenTyp, spaltGeschwindigkeit, aktiveBreite);
            tauscher.VolumenFortluftEintritt = volumenstrom;
            tauscher.VolumenAussenluftEintritt = volumenstrom;

            // Index 11 is the exhaust and 21 the outside air, as the density calls in
            // ErmittleRfzMesspunkt show. Winter uses 20 °C/40 % exhaust and -12 °C/90 % outside
            // air; summer keeps the exhaust and changes only the outside air.
            tauscher.t11 = 20;
            tauscher.RLF11 = 40;
            tauscher.t21 = -12;
            tauscher.RLF21 = 90;

            if (istSommerFall)
            {
                tauscher.t11 = 20;
                tauscher.RLF11 = 40;
                tauscher.t21 = 32;
                tauscher.RLF21 = 22;
            }
            PlattentauscherBerechnungen.Berechnen(tauscher, aktiveBreite);
            return tauscher;
        }

        private static double BerechneVolumen(int abstandTyp, int kantenTyp, double spaltGeschwindigkeit, double aktiveBreite)
        {
            var kantenLängeInMeter = VapoblocTypen.HoleKantenlängeFürBerechnung(kantenTyp);

            // Flow goes through half the active width. If the edge length is 600, velocity 6 with
            // width 950 gives 6 × 0.475 × 0.6 = 1.71 m³/s, which is 6156 per hour.
            var volumenProSekunde = spaltGeschwindigkeit * (aktiveBreite / 2 / 1000) * (kantenLängeInMeter / 1000);
            var volumenProStunde = volumenProSekunde * 3600;

            return volumenProStunde;
        }

        /// <summary>
        /// Der Vapobloc-Typ mit den relevanten Eigenschaften.
        /// </summary>
        internal class VapoblocTyp
        {
            public int KantenlängeTyp
            {
                get;
                private set;
            }

            public double PlattenabstandInMillimeter
            {
                get;
                private set;
            }

            public VapoblocTyp(int kl, double plattenabstandInMillimeter)
            {
                this.KantenlängeTyp = kl;
                this.PlattenabstandInMillimeter = plattenabstandInMillimeter;
            }
        }

        /// <summary>
        /// Der Luftstrom mit den von der RWZ-Berechnung benötigten Eigenschaften.
        /// </summary>
        internal class VapoblocLuftstrom
        {
            private double? m_Dichte;

            private double? m_Temperatur;

            /// <summary>
            /// Die Masse des Luftstroms.
            /// </summary>
            public double MasseInKgProSekunde
            {
                get;
                private set;
            }

            /// <summary>
            /// Die relative Feuchte des Luftstroms.
            /// </summary>
            public double RelativeFeuchte
            {
                get;
                private set;
            }

            /// <summary>
            /// Die HöheÜberMeer, auf der die Messung ermittelt worden ist.
            /// </summary>
            public double HöheÜberMeer
            {
                get;
                private set;
            }

            /// <summary>
            /// Die Temperatur des Luftstroms.
            /// </summary>
            public double Temperatur
            {
                get
                {
                    if (!m_Temperatur.HasValue)
                    {
                        throw new NotSupportedException();
                    }

                    return m_Temperatur.Value;
                }
            }

            /// <summary>
            /// Die Dichte des Luftstroms.
            /// </summary>
            public double Dichte
            {
                get
                {
                    if (!m_Dichte.HasValue)
                    {
                        m_Dichte = HXFormeln.BerechneDichteMitRelativerFeuchte(Temperatur, HöheÜberMeer, RelativeFeuchte);
                    }

                    return m_Dichte.Value;
                }
            }

            /// <summary>
            /// Die Standardluftdichte des Luftstroms.
            /// </summary>
            public double StandardVolumenDichte
            {
                get
                {
                    // Unlike Dichte, this value is computed anew on every read, from the altitude
                    // alone.
                    return HXFormeln.BerechneStandardVolumenDichte(HöheÜberMeer);
                }
            }

            public VapoblocLuftstrom(double masseInKgProSekunde, double dichte)
            {
                this.MasseInKgProSekunde = masseInKgProSekunde;
                this.m_Dichte = dichte;
            }

            public VapoblocLuftstrom(double masseInKgProSekunde, double rlf, double t, double l)
            {
                this.MasseInKgProSekunde = masseInKgProSekunde;
                this.RelativeFeuchte = rlf;
                this.m_Temperatur = t;
                this.HöheÜberMeer = l;
            }
        }

        /// <summary>
        /// Die Berechnung der Rückfeuchtung.
        /// </summary>
        private class RfzBerechnung : IRfzBerechnung
        {
            public double BerechneAnströmGeschwindigkeit(Object t, double aktiveBreite, double masseProSekunde, double dichte)
            {
                var typ = (VapoblocTyp)t;
                return VapoblocFeuchteKonstanten.BerechneAnströmGeschwindigkeit(typ.KantenlängeTyp, typ.PlattenabstandInMillimeter, aktiveBreite,masseProSekunde, dichte);
            }

            public double BerechneRWZFaktor(object typObjekt, double breiteOderAktiveBreite, double masseAUL, double dichteAUL, double masseABL, double dichteABL, bool istWinterfall)
            {
                var typ = (VapoblocTyp)typObjekt;
                // The correction works on spacing types, so the curve's millimetre spacing is
                // turned back into a type, and the streams are built from mass and density only.
                int abstandTyp = VapoblocTypen.HoleAbstandTyp(typ.PlattenabstandInMillimeter);

                var aussenLuftstrom = new VapoblocLuftstrom(masseAUL, dichteAUL);
                var abLuftstrom = new VapoblocLuftstrom(masseABL, dichteABL);

                var rwzFaktor = VapoblocFeuchteKonstanten.BerechneRWZFaktor(abstandTyp, typ.KantenlängeTyp, breiteOderAktiveBreite, aussenLuftstrom, abLuftstrom, istWinterfall);
                return rwzFaktor;
            }
        }
    }
}
