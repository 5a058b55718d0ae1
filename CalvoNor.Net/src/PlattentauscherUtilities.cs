/*
 * Turns an HE heat exchanger and its Lösung into the values the rest of the program shows or
 * checks: picture lookup, localized texts, dimensions, selectable plate spacings and edges, type
 * codes, delivery contents and user messages. Most methods read properties of the HE and look
 * texts up through TextService, converting units with a UnitSystemManager where one is passed.
 * Several methods build on one another: HoleKanten calls HoleAbstände for each candidate edge,
 * HoleLieferbestandteile uses HoleAnzahlWärmeTauscher and HoleAnzahlStellMoteren, and
 * HoleAktuelleMeldungen uses the temperature limit getters and the AHRI checks. The only shared
 * state is the static picture cache, which HoleTauscherBild fills the first time each picture id
 * is requested. HoleAktuelleMeldungen also writes RLF22 on Softcool exchangers, so calling it
 * changes the exchanger.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using CalvoNor.Net.Properties;

namespace CalvoNor.Net
{
    /// <summary>
    /// CalvoNor spezifische Extensions für Plattentauschern.
    /// </summary>
    internal static class PlattentauscherUtilities
    {
        /// <summary>
        /// Message codes for the Meldung objects built in HoleAktuelleMeldungen. Each member is
        /// cast to int and passed as the Meldung id, so renumbering a member changes the id that
        /// readers of the messages receive. Every member is raised somewhere in
        /// HoleAktuelleMeldungen, and the epoxy block and coated casing temperature checks report
        /// under the Klappe codes 3 and 4.
        /// </summary>
        public enum WarnungTyp
        {
            NiedrigerDruckverlust = 1,
            EinfrierGefahr = 2,
            KlappeTemperaturEintrittAbluftZuGross = 3, // Max 80 deg (90 deg beschichtet)
            KlappeTemperaturEintrittAussenluftZuGross = 4, // Max 80 deg (90 deg beschichtet)
            DichtstoffTemperaturEintrittAbluftZuGross = 5,
            DichtstoffTemperaturEintrittAussenluftZuGross = 6,
            KunststoffTemperaturEintrittAbluftZuGross = 7,
            KunststoffTemperaturEintrittAussenluftZuGross = 8,
            PolymerTemperaturEintrittAbluftZuGross = 9,
            PolymerTemperaturEintrittAussenluftZuGross = 10,
            AusgabewerteUngenau = 11,
            SilikonhaltigerDichtstoff = 12,
            DatenAusserhalbStandardBereich = 13,
            Kondensation = 14,
            ManuellerBypassZuklein = 15,
            ManuellerBypassDruckverlustBeachten = 16,
            Einfriergrenze = 17,
            LoesungsmittelhaltigerDichtstoff = 18,
            BreiteNichtInDerMitteGeteilt = 19,
            MaximalenDifferenzdruckBeachten = 20,
            TransportMasseBeachten = 21,
            NichtGeprüfteDatenBeiLuftmengenverhältnis = 22,
            MitReduzierterDifferenzdruckFestigkeit = 23,
            AusserhalbAhriAnwendungsbereich = 24,
            AhriZertifiziert = 25,
        }

        #region Bypassklappen

        /// <summary>
        /// Prüft, ob der Tauscher einen Bypass mit Enginia Bypassklappen besitzt.
        /// </summary>
        /// <param name="tauscher"></param>
        public static bool MitEnginiaBypassKlappen(HE tauscher)
        {
            // Returns true only when four conditions hold in turn: a bypass that has a flap, a
            // flap of plain or RAL-coated aluminium, a block that IstKunststoffBlock does not
            // count as plastic, and an Einbautyp casing. Any other combination, including a bypass
            // without flap, falls through to false. HoleAnzahlStellMoteren uses this result to
            // decide whether edge types above 14 need two actuators.
            if (tauscher.MitBypass && !tauscher.BypassOhneKlappe)
            {
                if (tauscher.BypassKlappenmaterial == BypassTypen.BypassKlappenmaterial.Alu ||
                    tauscher.BypassKlappenmaterial == BypassTypen.BypassKlappenmaterial.AluRALbeschichtet)
                {
                    if (!PlattentauscherTypen.IstKunststoffBlock(tauscher.Blockmaterial))
                    {
                        // Die neuen Bypass gibt es nur für Einbautypen
                        if (tauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Einbautyp)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        #endregion Bypassklappen

        #region Bilder

        /// <summary>
        /// Cache of loaded pictures keyed by the id from HoleTauscherBildId, which is the resource
        /// name plus the mx count. It is static, so entries live for the whole process and are
        /// shared by all exchangers. HoleTauscherBild only ever adds to it, and nothing in this
        /// class removes entries.
        /// </summary>
        private static readonly Dictionary<string, TauscherBild> m_TauscherBilder = new Dictionary<string, TauscherBild>();

        /// <summary>
        /// Holt das passende Bild zum Tauscher.
        /// Die interne Rückgabe der Methode wir zwischengespeichtert und bei wiederholten Aufrufen nur noch aus dem Speicher geholt.
        /// </summary>
        /// <param name="tauscher"></param>
        /// <returns></returns>
        public static TauscherBild HoleTauscherBild(HE tauscher)
        {
            // Null is rejected before the id lookup, because HoleTauscherBildId would otherwise
            // return quietly with a null id.
            if (tauscher == null)
            {
                throw new ArgumentNullException("tauscher");
            }

            bool istRealistisch;
            string bildId;
            string resourceBildId;
            // The id and the resource name differ. The resource name selects the image in the
            // resources, while the id also carries the mx count. Two exchangers that share a
            // drawing but differ in mx therefore get separate cache entries, and those entries may
            // differ in istRealistisch.
            HoleTauscherBildId(tauscher, out bildId, out resourceBildId, out istRealistisch);

            TauscherBild tauscherBild;
            if (!String.IsNullOrEmpty(bildId))
            {
                // TryGetValue runs before Add, so Add never sees a repeated key. On a miss the
                // image is read once from the resource manager with Resources.Culture and the new
                // TauscherBild is stored. Later calls with the same id return that same cached
                // instance.
                if (!m_TauscherBilder.TryGetValue(bildId, out tauscherBild))
                {
                    // The cast treats the resource object as an Image. ResourceManager.GetObject
                    // returns null for a name it does not know, and the TauscherBild is then built
                    // around a null image and cached under that id.
                    var img = (Image)Resources.ResourceManager.GetObject(resourceBildId, Resources.Culture);

                    tauscherBild = new TauscherBild(img, istRealistisch);
                    m_TauscherBilder.Add(bildId, tauscherBild);
                }
            }
            else
            {
                // Without an id nothing is looked up or cached. Each such call returns a fresh
                // TauscherBild with no image and istRealistisch true.
                return new TauscherBild(null, true);
            }

            return tauscherBild;
        }

        /// <summary>
        /// Builds the picture resource name from tokens added in a fixed order: type, bypass
        /// details, division, series, Softcool form and aggregates, then hole pattern. The joined
        /// name is the resource key used by HoleTauscherBild, so token order and spelling decide
        /// which image is found. Example: an Einbautyp standard block with a centred bypass that
        /// has sheet and flap, no recirculation flap and mx 0 gives
        /// "WStandard_Bypass_Mittig_MitKlappe_1Geteilt". Its id is the same name with "_0"
        /// appended. istRealistisch is cleared for combinations that the picture does not show
        /// exactly.
        /// </summary>
        private static void HoleTauscherBildId(HE tauscher, out string bildId, out string bildResourceName, out bool istRealistisch)
        {
            // These defaults are what the caller receives when tauscher is null: both names null
            // and istRealistisch true.
            bildId = null;
            bildResourceName = null;
            istRealistisch = true;
            List<string> texte;

            if (tauscher == null)
            {
                return;
            }

            texte = new List<String>();

            // Typ
            string typ;
            // Casing types other than Einbautyp and Anflanschtyp throw
            // ArgumentOutOfRangeException. Within Einbautyp the checks run in order, so an
            // exchanger for which IstVapoblocKombi() is true gets VBK even if it is also a
            // Softcool product, and a Softcool exchanger never gets WPP.
            switch (tauscher.Gehäusetyp)
            {
                case PlattentauscherTypen.Gehäusetyp.Einbautyp:
                    if (tauscher.IstVapoblocKombi())
                    {
                        typ = "VBK";
                    }
                    else if (tauscher.IstSoftcoolProdukt)
                    {
                        typ = "SC";
                    }
                    else if (tauscher.IstKunststoff())
                    {
                        typ = "WPP";
                    }
                    else
                    {
                        typ = "WStandard";
                    }
                    break;
                case PlattentauscherTypen.Gehäusetyp.Anflanschtyp:
                    if (tauscher.IstKunststoff())
                    {
                        typ = "NPP";
                    }
                    else
                    {
                        typ = "N";
                    }
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            texte.Add(typ);

            // Bypass und Umluftklappe
            var mitBypass = tauscher.MitBypass;
            if (mitBypass)
            {
                texte.Add("Bypass");

                if (tauscher.BypassMitte)
                {
                    texte.Add("Mittig");
                }

                // Flap and recirculation tokens are only added when the bypass has a sheet. A
                // bypass without sheet gets OhneBlech instead, so MitKlappe and OhneBlech never
                // appear together in one name.
                if (!tauscher.BypassOhneBlech)
                {
                    if (!tauscher.BypassOhneKlappe)
                    {
                        texte.Add("MitKlappe");
                    }

                    if (tauscher.MitUmluftklappe)
                    {
                        texte.Add("MitUmluft");
                    }
                }

                if (tauscher.BypassOhneBlech)
                {
                    texte.Add("OhneBlech");
                }
            }

            // Teilung
            var anzahlUeberSchieberteilung = tauscher.mx;
            // A split counts in either of two ways. A slide division needs a solution plus either
            // mx above zero or TeilungNotwendig, and a width split is BreiteGeteilt or a centred
            // bypass. Only one 1Geteilt token is added whatever the number of splits; the count
            // reaches the id through mx instead.
            var istAuchGeteilt = (tauscher.HatLösung &&
                (tauscher.mx > 0 || tauscher.TeilungNotwendig)) || // Schieberteilung
                (tauscher.BreiteGeteilt || (mitBypass && tauscher.BypassMitte)); // Breitenteilung
            if (istAuchGeteilt)
            {
                texte.Add("1Geteilt");
            }

            // Zwei Tauscher
            if (tauscher.ZweiTauscherImGegensinn)
            {
                texte.Add("InSerie");
            }

            // Aggregate Softcool
            if (tauscher.IstSoftcoolProdukt)
            {
                // The aggregate count comes from HoleAnzahlSoftcoolSprühAggregate: 2 from a width
                // of 3001 up, otherwise 1.
                var aggregateMenge = HoleAnzahlSoftcoolSprühAggregate(tauscher);

                // Befindet sich der Bypass nicht in der Mitte?
                if (!mitBypass || !tauscher.BypassMitte)
                {
                    // A Bauform token is added unless the bypass is centred. Without any bypass it
                    // is only added when there is exactly one aggregate. Example: no bypass and
                    // width 3200 gives 2 aggregates, no Bauform token and the 2Aggregate token.
                    // With a side bypass at the same width the Bauform token is added and
                    // istRealistisch is cleared.
                    if (aggregateMenge != 2 || mitBypass)
                    {
                        if (tauscher.SoftcoolBauform == PlattentauscherTypen.SoftcoolBauform.BauformA)
                        {
                            texte.Add("BauformA");
                        }
                        else
                        {
                            texte.Add("BauformB");
                        }
                    }
                }

                // With two aggregates and a side bypass, no token describes that layout, so the
                // code only flags the picture as not realistic. In every other two-aggregate case
                // the 2Aggregate token is added.
                if (aggregateMenge == 2)
                {
                    if (mitBypass && !tauscher.BypassMitte) // Sind vor und hinter der Bypassklappe
                    {
                        istRealistisch = false;
                    }
                    else // Sonst ist der Aussen gemeint
                    {
                        texte.Add("2Aggregate");
                    }
                }
            }

            // N-Typen
            if (PlattentauscherTypen.IstNTyp(tauscher.Gehäusetyp))
            {
                // Only N casing types get a hole-pattern token. LochbildTyp values other than the
                // three listed add nothing to the name.
                switch (tauscher.LochbildTyp)
                {
                    case PlattentauscherTypen.LochbildTyp.Durchgangsbohrung:
                        texte.Add("Loch");
                        break;
                    case PlattentauscherTypen.LochbildTyp.EinzugsgewindeM8:
                    case PlattentauscherTypen.LochbildTyp.EinzugsgewindeM10:
                        texte.Add("Gewinde");
                        break;
                }
            }

            // Tokens are joined with underscores, so for example the tokens N and Loch become
            // "N_Loch".
            bildResourceName = String.Join("_", texte.ToArray());
            // More than one slide division, meaning mx above 1, flags the picture as not realistic
            // whatever the other tokens are.
            if (anzahlUeberSchieberteilung > 1)
            {
                istRealistisch = false;
            }

            if (mitBypass && tauscher.BypassMitte)
            {
                if (anzahlUeberSchieberteilung > 1)
                {
                    istRealistisch = false;
                }
            }

            // For example, mx 0 and mx 3 share one resource name but give ids ending in "_0" and
            // "_3", so they are cached separately.
            bildId = bildResourceName + "_" + anzahlUeberSchieberteilung;
        }

        #endregion Bilder

        #region Textwerte

        /// <summary>
        /// Holt das Blockmaterial des Tauschers als Text.
        /// </summary>
        /// <param name="tauscher"></param>
        public static string HoleBlockMaterial(HE tauscher)
        {
            // Each listed block material maps to one TextService key. Any other value returns
            // null, not an empty string.
            string returnValue = null;
            switch (tauscher.Blockmaterial)
            {
                case PlattentauscherTypen.Blockmaterial.Aluminium:
                    returnValue = TextService.Get("Plattentauscher.BlockMaterial.Alu");
                    break;
                case PlattentauscherTypen.Blockmaterial.AluminiumEpoxy:
                    returnValue = TextService.Get("Plattentauscher.BlockMaterial.AluEp");
                    break;
                case PlattentauscherTypen.Blockmaterial.Edelstahl:
                    returnValue = TextService.Get("Plattentauscher.BlockMaterial.Edelstahl");
                    break;
                case PlattentauscherTypen.Blockmaterial.PP:
                    returnValue = TextService.Get("Plattentauscher.BlockMaterial.PP");
                    break;
                case PlattentauscherTypen.Blockmaterial.PolymerAlu:
                    returnValue = TextService.Get("Plattentauscher.BlockMaterial.PolymerAlu");
                    break;
                case PlattentauscherTypen.Blockmaterial.PolymerAluminiumEpoxy:
                    returnValue = TextService.Get("Plattentauscher.BlockMaterial.PolymerAluminiumEpoxy");
                    break;
                case PlattentauscherTypen.Blockmaterial.PolymerEdelstahl:
                    returnValue = TextService.Get("Plattentauscher.BlockMaterial.PolymerEdelstahl");
                    break;
                case PlattentauscherTypen.Blockmaterial.AluminiumHydrophil:
                    returnValue = TextService.Get("Plattentauscher.BlockMaterial.AluHydrophil");
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// Holt das Gehäusematerial des Tauschers als Text.
        /// </summary>
        /// <param name="tauscher"></param>
        public static string HoleGehäuseMaterial(HE tauscher)
        {
            // Any casing material without a case here returns null. Callers have to handle that
            // result.
            string returnValue = null;
            switch (tauscher.Gehäusematerial)
            {
                case PlattentauscherTypen.Gehäusematerial.Aluminium:
                    returnValue = TextService.Get("Plattentauscher.GehäuseMaterial.Aluminium");
                    break;
                case PlattentauscherTypen.Gehäusematerial.AluRALbeschichtet:
                    returnValue = TextService.Get("Plattentauscher.GehäuseMaterial.AluminiumRALbeschichtet");
                    break;
                case PlattentauscherTypen.Gehäusematerial.StahlVerzinkt:
                    returnValue = TextService.Get("Plattentauscher.GehäuseMaterial.StahlVerzinkt");
                    break;
                case PlattentauscherTypen.Gehäusematerial.StahlLackiert:
                    returnValue = TextService.Get("Plattentauscher.GehäuseMaterial.StahlLackiert");
                    break;
                case PlattentauscherTypen.Gehäusematerial.Edelstahl4301:
                    returnValue = TextService.Get("Plattentauscher.GehäuseMaterial.Edelstahl4301");
                    break;
                case PlattentauscherTypen.Gehäusematerial.Edelstahl4404:
                    returnValue = TextService.Get("Plattentauscher.GehäuseMaterial.Edelstahl4404");
                    break;
                case PlattentauscherTypen.Gehäusematerial.PP:
                    returnValue = TextService.Get("Plattentauscher.GehäuseMaterial.PP");
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// Holt den Lochbild-Typ des Tauschers als Text.
        /// </summary>
        /// <param name="tauscher"></param>
        public static string HoleLochbildTyp(HE tauscher)
        {
            // The key is built from the enum member name, so Durchgangsbohrung looks up
            // "Plattentauscher.LochbildTyp.Durchgangsbohrung". Renaming a LochbildTyp member
            // therefore changes which text is found.
            return TextService.Get("Plattentauscher.LochbildTyp." + tauscher.LochbildTyp.ToString());
        }

        /// <summary>
        /// Holt die Beschreibung der Baureihe als Text.
        /// </summary>
        /// <param name="baureihe"></param>
        /// <param name="blockmaterial"></param>
        /// <returns></returns>
        public static string HoleBaureiheAlsString(PlattentauscherTypen.Baureihe baureihe, PlattentauscherTypen.Blockmaterial blockmaterial)
        {
            // An epoxy block switches the series text: AN becomes AB and every other series
            // becomes CB. For other materials AN stays AN and every other series becomes CA.
            // HoleAktuelleMeldungen calls this with CA to name the series in the reduced-pressure
            // warning.
            if (blockmaterial == PlattentauscherTypen.Blockmaterial.AluminiumEpoxy)
            {
                if (baureihe == PlattentauscherTypen.Baureihe.AN)
                {
                    return TextService.Get("PlattentauscherBaureihen.AB");
                }
                return TextService.Get("PlattentauscherBaureihen.CB");
            }

            if (baureihe == PlattentauscherTypen.Baureihe.AN)
            {
                return TextService.Get("PlattentauscherBaureihen.AN");
            }

            return TextService.Get("PlattentauscherBaureihen.CA");
        }

        /// <summary>
        /// Holt das Gewich des Tauschers als Text.
        /// </summary>
        /// <param name="unitSystemManager"></param>
        /// <param name="tauscher"></param>
        /// <param name="lösung"></param>
        /// <param name="berechnetesGewicht"></param>
        /// <param name="nichtVorhandenText"></param>
        public static string HoleGewicht(UnitSystemManager unitSystemManager, HE tauscher, Lösung lösung, bool berechnetesGewicht, string nichtVorhandenText)
        {
            // The manager is checked up front, but a null lösung is allowed. A null lösung skips
            // every branch below, and the method then returns null rather than nichtVorhandenText.
            if (unitSystemManager == null)
            {
                throw new ArgumentNullException("unitSystemManager");
            }

            string returnValue = null;
            Double tatsächlichesGewicht = lösung != null ? lösung.Gewicht : 0;

            bool hatGewicht = true;

            if (lösung != null)
            {
                // An alternative weight from the project data replaces the computed weight only
                // when berechnetesGewicht is false. In that case the zero check below is skipped,
                // so the alternative weight is always displayed.
                if (tauscher.ProjektDaten.IstAlternativGewichtGesetzt() == true && berechnetesGewicht == false)
                {
                    tatsächlichesGewicht = tauscher.ProjektDaten.AlternativGewicht;
                }
                else
                {
                    // The int cast truncates, so a computed weight below 1, for example 0.7,
                    // counts as missing and yields nichtVorhandenText.
                    if ((int)lösung.Gewicht == 0)
                    {
                        hatGewicht = false;
                    }
                }

                if (hatGewicht == true)
                {
                    returnValue = unitSystemManager.ConvertToDisplayText(PhysicalQuantityType.Weight, tatsächlichesGewicht);
                    // Gegenstrom solutions get the per-piece text appended after a space.
                    if (lösung.Gegenstrom)
                    {
                        returnValue = returnValue + " " + TextService.Get("Allgemein.Ausdruck.ProStück");
                    }
                }
                else
                {
                    returnValue = nichtVorhandenText;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Holt den Preis des Tauschers.
        /// </summary>
        /// <param name="tauscher"></param>
        /// <param name="lösung"></param>
        /// <param name="berechneterPreis"></param>
        /// <param name="preisNichtVorhanden"></param>
        /// <param name="preisMitWährung"></param>
        /// <param name="totalPreis"></param>
        public static void HolePreis(HE tauscher, Lösung lösung, bool berechneterPreis, string preisNichtVorhanden, out string preisMitWährung, out string totalPreis)
        {
            string proStück;

            // The alternative price and its currency are used together only when the price is
            // positive and berechneterPreis is false. Otherwise price and currency both come from
            // the solution, so the pair never mixes sources.
            bool istAlternativPreis = (tauscher.ProjektDaten.AlternativPreis > 0 && berechneterPreis == false);

            double preisTmp = istAlternativPreis
                                ? tauscher.ProjektDaten.AlternativPreis
                                : lösung.Preis;

            string währung = istAlternativPreis
                                 ? tauscher.ProjektDaten.Währung
                                 : lösung.Waehrung;

            if (preisTmp > 0)
            {
                // The format "###0.00" always shows two decimals and no group separator, using the
                // current culture's decimal mark. For example, 1234.5 becomes "1234.50" followed
                // by the currency.
                preisMitWährung = preisTmp.ToString("###0.00") + " " + währung;
                if (lösung.Gegenstrom)
                {
                    proStück = preisMitWährung + " " + TextService.Get("Allgemein.Ausdruck.ProStück");
                }
            }
            else
            {
                // A zero or negative price shows the caller's placeholder text instead.
                preisMitWährung = preisNichtVorhanden;
            }

            // Gegenstrom solutions also get a total of twice the price: 1234.5 gives "2469.00",
            // the currency and the Total text. For every other case, including a non-positive
            // price, totalPreis is null.
            if (preisTmp > 0 && lösung.Gegenstrom)
            {
                totalPreis = (2 * preisTmp).ToString("###0.00") + " " + währung + " " + TextService.Get("Allgemein.Ausdruck.Total");
            }
            else
            {
                totalPreis = null;
            }
        }

        #endregion Textwerte

        #region Zahlwerte

        /// <summary>
        /// The dimension getters below return solution values unchanged, with these exceptions.
        /// HolePlattenAbstandS2 and the dwell time and dew point getters read the exchanger itself,
        /// and the flange width depends on the casing type.
        /// </summary>
        public static double HoleA1(HE tauscher, Lösung lösung)
        {
            return lösung.A1;
        }

        public static double HoleBreite(HE tauscher, Lösung lösung)
        {
            return lösung.Width;
        }

        public static double HoleA2(HE tauscher, Lösung lösung)
        {
            return lösung.A2;
        }

        public static double HoleDiagonale(HE tauscher, Lösung lösung)
        {
            return lösung.Diagonal;
        }

        /// <summary>
        /// The Baulänge value is the solution's ConstrWidth, while HoleBreite returns Width.
        /// </summary>
        public static double HoleBaulänge(HE tauscher, Lösung lösung)
        {
            return lösung.ConstrWidth;
        }

        /// <summary>
        /// Holt das Plattenabstand S1 (Zwischenraum zwischen den Plattenpaketen des Tauschers).
        /// </summary>
        /// <param name="tauscher"></param>
        /// <param name="lösung"></param>
        public static double HolePlattenAbstandS1(HE tauscher, Lösung lösung)
        {
            return lösung.Plattenabstand;
        }

        public static double HoleAbluftVerweilzeit(HE tauscher)
        {
            return tauscher.AbluftVerweilzeit;
        }

        public static double HoleAussenluftVerweilzeit(HE tauscher)
        {
            return tauscher.AussenluftVerweilzeit;
        }

        public static double HoleTaupunkt(HE tauscher)
        {
            return tauscher.Taupunkt;
        }

        /// <summary>
        /// Holt das Plattenabstand S2 (Zwischenraum zwischen den Platten des Plattenpakets).
        /// </summary>
        /// <param name="tauscher"></param>
        /// <param name="lösung"></param>
        public static double HolePlattenAbstandS2(HE tauscher, Lösung lösung)
        {
            // S2 is read from the exchanger's PlattenabstandS2, not from the solution.
            return tauscher.PlattenabstandS2;
        }

        /// <summary>
        /// Delegates to HoleFlanschBreiteAsDouble, so both methods always return the same value.
        /// </summary>
        public static double HoleFlanschBreite(HE tauscher, Lösung lösung)
        {
            return HoleFlanschBreiteAsDouble(tauscher, lösung);
        }

        public static double HoleFlanschBreiteAsDouble(HE tauscher, Lösung lösung)
        {
            var flanschBreite = lösung.FlanschBreite;

            // For Anflanschtyp casings the flange width is replaced by the E dimension from
            // NTypen. Other casings keep the solution's FlanschBreite.
            if (tauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Anflanschtyp)
            {
                flanschBreite = NTypen.HoleE(tauscher);
            }

            return flanschBreite;
        }

        /// <summary>
        /// Holt den Bypass des Tauschers.
        /// </summary>
        /// <param name="tauscher"></param>
        /// <param name="lösung"></param>
        public static double HoleBypass(HE tauscher, Lösung lösung)
        {
            return lösung.BypassLength;
        }

        /// <summary>
        /// Holt das T-Maß des Tauschers.
        /// </summary>
        /// <param name="tauscher"></param>
        /// <param name="lösung"></param>
        public static double? HoleTauscherBreiteT(HE tauscher, Lösung lösung)
        {
            // The T dimension is nullable and is passed on unchanged, null included.
            return lösung.TauscherbreiteT;
        }

        /// <summary>
        /// Holt das C-Maß des Tauschers.
        /// </summary>
        /// <param name="tauscher"></param>
        /// <param name="lösung"></param>
        public static double? HoleTauscherBreiteC(HE tauscher, Lösung lösung)
        {
            return lösung.TauscherbreiteC;
        }

        public static double HoleAktiveBreite(HE tauscher, Lösung lösung)
        {
            return lösung.AktiveBreite;
        }

        #endregion Zahlwerte

        #region Anzeigewerte

        /// <summary>
        /// Holt den Dichtstoff als formatierter Text.
        /// z. B. "230°C Dichtstoff"
        /// </summary>
        /// <param name="unitSystemManager">Der UnitSystemManager für das Konvertieren der Einheit.</param>
        /// <param name="dichtstoff">Der Dichtstoff.</param>
        public static string HoleDichtstoff(UnitSystemManager unitSystemManager, PlattentauscherTypen.Dichtstoff dichtstoff)
        {
            // The text id comes from HoleDichtstoffTextId and is null for undef. The temperature
            // is the sealant limit from HoleMaximaleDichtstoffTemperatur, for example 250 for
            // silicone. It is converted with extra precision -1 and inserted as the only format
            // argument of the looked-up text.
            var textId = HoleDichtstoffTextId(dichtstoff);

            // 110°C Dichtstoff
            var temp = unitSystemManager.ConvertToDisplayText(PhysicalQuantityType.Temperature, HoleMaximaleDichtstoffTemperatur(dichtstoff), addExtraPrecision: -1);
            return String.Format(TextService.Get(textId), temp);
        }

        /// <summary>
        /// Holt den Dichtstoff (kurz) als formatierter Text.
        /// z. B. "230°C"
        /// </summary>
        /// <param name="unitSystemManager">Der UnitSystemManager für das Konvertieren der Einheit.</param>
        /// <param name="dichtstoff">Der Dichtstoff.</param>
        public static string HoleDichtstoffKurz(UnitSystemManager unitSystemManager, PlattentauscherTypen.Dichtstoff dichtstoff)
        {
            // This uses the same key with "Kurz" appended, so each sealant needs both a long and a
            // short text resource.
            var textId = HoleDichtstoffTextId(dichtstoff) + "Kurz";
            var temp = unitSystemManager.ConvertToDisplayText(PhysicalQuantityType.Temperature, HoleMaximaleDichtstoffTemperatur(dichtstoff), addExtraPrecision: -1);
            return string.Format(TextService.Get(textId), temp);
        }

        /// <summary>
        /// Holt den Prospektmaß F in mm.
        /// </summary>
        /// <param name="tauscher">Der Tauscher, für das F berechnet wird.</param>
        /// <returns>Prospektmaß F in mm.</returns>
        public static double HoleNTypMassF(HE tauscher)
        {
            // The N-type brochure dimensions F, M, N, O and P are all taken from NTypen without
            // further processing.
            return NTypen.HoleF(tauscher);
        }

        /// <summary>
        /// Holt den Prospektmaß M in mm.
        /// </summary>
        /// <param name="tauscher">Der Tauscher, für das M berechnet wird.</param>
        /// <returns>Prospektmaß M in mm.</returns>
        public static double HoleNTypMassM(HE tauscher)
        {
            return NTypen.HoleM(tauscher);
        }

        /// <summary>
        /// Holt den Prospektmaß N in mm.
        /// </summary>
        /// <param name="tauscher">Der Tauscher, für das N berechnet wird.</param>
        /// <returns>Prospektmaß N in mm.</returns>
        public static double HoleNTypMassN(HE tauscher)
        {
            return NTypen.HoleN(tauscher);
        }

        /// <summary>
        /// Holt den Prospektmaß O in mm.
        /// </summary>
        /// <param name="tauscher">Der Tauscher, für das O berechnet wird.</param>
        /// <returns>Prospektmaß O in mm.</returns>
        public static double HoleNTypMassO(HE tauscher)
        {
            return NTypen.HoleO(tauscher);
        }

        /// <summary>
        /// Holt den Prospektmaß P in mm.
        /// </summary>
        /// <param name="tauscher">Der Tauscher, für das P berechnet wird.</param>
        /// <returns>Prospektmaß P in mm.</returns>
        public static double HoleNTypMassP(HE tauscher)
        {
            return NTypen.HoleP(tauscher);
        }


        public static double HoleSoftcoolMassM(HE tauscher)
        {
            // M is half the diagonal plus the K width, rounded to whole millimetres by Math.Round,
            // which rounds halves to even by default. For example, Diagonale 1001 and K 300 give
            // 800.5, which rounds to 800.
            return Math.Round(tauscher.Diagonale / 2 + tauscher.SoftcoolKBreite, 0);
        }

        public static double HoleSoftcoolMassF(HE tauscher)
        {
            // F is half the diagonal rounded the same way, so a diagonal of 1001 gives 500.5,
            // which rounds to 500.
            return Math.Round(tauscher.Diagonale / 2, 0);
        }

        /// <summary>
        /// Holt den Prospektmaß H in mm.
        /// </summary>
        /// <param name="tauscher">Der Tauscher, für das H berechnet wird.</param>
        /// <returns>Prospektmaß H in mm.</returns>
        public static double HoleSoftcoolMassH(HE tauscher)
        {
            // Returns exactly the value of HoleSoftcoolMassHAsDouble.
            return HoleSoftcoolMassHAsDouble(tauscher);
        }

        /// <summary>
        /// Holt den Prospektmaß H in mm.
        /// </summary>
        /// <param name="tauscher">Der Tauscher, für das H berechnet wird.</param>
        /// <returns>Prospektmaß H in mm.</returns>
        public static double HoleSoftcoolMassHAsDouble(HE tauscher)
        {
            // H is the sum of the separately rounded M and F, which can differ from rounding the
            // total. With Diagonale 1001 and K 300 this gives 800 + 500 = 1300, while the
            // unrounded total is 1301.
            return Math.Round(tauscher.Diagonale / 2 + tauscher.SoftcoolKBreite, 0) + Math.Round(tauscher.Diagonale / 2, 0);
        }

        /// <summary>
        /// Holt den Prospektmaß K in mm.
        /// </summary>
        /// <param name="tauscher">Der Tauscher, für das K berechnet wird.</param>
        /// <returns>Prospektmaß K in mm.</returns>
        public static double HoleSoftcoolMassK(HE tauscher)
        {
            // K is the exchanger's SoftcoolKBreite unchanged, the same value that M and H add to
            // half the diagonal.
            return tauscher.SoftcoolKBreite;
        }

        public static double HoleSoftcoolMassG(HE tauscher)
        {
            // G is the construction length allowance for the flap, computed by
            // PlattentauscherBerechnungen for the exchanger's edge type.
            return PlattentauscherBerechnungen.HoleBaulängenZuschlagFürKlappe(tauscher, tauscher.KantenLängeTyp);
        }


        /// <summary>
        /// Prüft, ob Stellmotoren in der Regel bauseits benötigt werden.
        /// </summary>
        /// <returns>
        /// Anzahl der zu berücksichtigenden Stellmotoren.
        /// 0 = keine bauseits.
        /// </returns>
        public static int HoleAnzahlStellMoteren(HE tauscher)
        {
            // No bypass, a bypass without sheet, or a bypass without flap needs no actuator on
            // site, so 0 is returned before any size rule is applied.
            if (!tauscher.MitBypass || tauscher.BypassOhneBlech || tauscher.BypassOhneKlappe)
            {
                return 0;
            }

            var returnValue = 1;
            // Size rules by block kind, checked in order. IstVapoblocKombi gives 4 from edge type
            // 30 up and 2 below. Plastic blocks give 1 up to 14, 2 up to 24 and 3 above.
            // MitEnginiaBypassKlappen with an edge type above 14 gives 2, and everything else
            // keeps 1. Example: a plastic block with edge type 20 gives 2.
            if (tauscher.IstVapoblocKombi())
            {
                if (tauscher.KantenLängeTyp >= 30)
                {
                    returnValue = 4;
                }
                else
                {
                    returnValue = 2;
                }
            }
            else if (tauscher.IstKunststoff())
            {
                if (tauscher.KantenLängeTyp <= 14)
                {
                    returnValue = 1;
                }
                else if (tauscher.KantenLängeTyp <= 24)
                {
                    returnValue = 2;
                }
                else
                {
                    returnValue = 3;
                }
            }
            else if (MitEnginiaBypassKlappen(tauscher) && tauscher.KantenLängeTyp > 14)
            {
                returnValue = 2;
            }

            // Softcool with a centred bypass doubles the count, so 2 becomes 4. This runs after
            // the size rules, so it applies to every branch.
            if (tauscher.IstSoftcoolProdukt && tauscher.BypassMitte)
            {
                returnValue *= 2;
            }

            return returnValue;
        }

        public static int HoleAnzahlSoftcoolSprühAggregate(HE tauscher)
        {
            if (!tauscher.IstSoftcoolProdukt)
            {
                return 0;
            }

            // The count depends only on the width: 3000 gives 1 and 3001 gives 2. Non-Softcool
            // exchangers always get 0.
            if (tauscher.Width >= 3001)
            {
                return 2;
            }

            return 1;
        }

        public static string HoleBypassBeschreibung(HE tauscher, UnitSystemManager unitSystemManager, string trennzeichen = ", ")
        {
            // The actuator line is built first and passed as extra entries into the exchanger's
            // own bypass description, which joins them using trennzeichen (", " by default). One
            // actuator uses a fixed text, several use a format text with the count, and zero adds
            // nothing.
            var returnValue = new List<string>();

            if (tauscher.MitBypass)
            {
                var anzahl = HoleAnzahlStellMoteren(tauscher);
                if (anzahl != 0)
                {
                    if (anzahl == 1)
                    {
                        returnValue.Add(TextService.Get("Plattentauscher.BypassDetails.EinStellmotorBauseits"));
                    }
                    else
                    {
                        returnValue.Add(String.Format(TextService.Get("Plattentauscher.BypassDetails.XStellmotorenBauseits"), anzahl));
                    }
                }
            }

            return tauscher.HoleBypassBeschreibung().HoleTextBeschreibung(unitSystemManager, tauscher.Plattenanordnung, trennzeichen, returnValue, tauscher.IstDatacenterSoftcoolProdukt);
        }

        public static string HoleAnordnung(HE tauscher)
        {
            // Two exchangers in series get the series text; every other exchanger gets the single
            // text.
            if (tauscher.ZweiTauscherImGegensinn)
            {
                return TextService.Get("Plattentauscher.Ausdruck.InSerieGeschaltet");
            }
            return TextService.Get("Plattentauscher.Ausdruck.Einzeln");
        }

        public static string HolePlattenanordnung(HE tauscher)
        {
            if (tauscher.Plattenanordnung == PlattentauscherTypen.Plattenanordnung.Stehend)
            {
                return TextService.Get("Plattentauscher.Ausdruck.PlattenanordnungStehend");
            }
            return TextService.Get("Plattentauscher.Ausdruck.PlattenanordnungLiegend");
        }

        /// <summary>
        /// The answer is yes when mx is above zero or a split is required. BreiteGeteilt on its own
        /// does not count here, unlike in the picture id.
        /// </summary>
        public static string HoleBreiteGeteilt(HE tauscher)
        {
            if (tauscher.mx > 0 || tauscher.TeilungNotwendig)
            {
                return TextService.Get("Plattentauscher.Ausdruck.Ja");
            }
            return TextService.Get("Plattentauscher.Ausdruck.Nein");
        }

        public static string HoleZusätzlichGedichtet(HE tauscher, Lösung lösung)
        {
            if (tauscher.ZusätzlichAbgedichtet)
            {
                return TextService.Get("Plattentauscher.Ausdruck.Ja");
            }
            return TextService.Get("Plattentauscher.Ausdruck.Nein");
        }

        public static string HoleSoftcoolBauform(HE tauscher)
        {
            if (tauscher.SoftcoolBauform == PlattentauscherTypen.SoftcoolBauform.BauformA)
            {
                return TextService.Get("Plattentauscher.Bauform.BauformA");
            }
            return TextService.Get("Plattentauscher.Bauform.BauformB");
        }

        /// <summary>
        /// Mirrors the condition under which HoleTauscherBildId considers a Bauform token: a
        /// Softcool product without a centred bypass. It does not apply the picture's extra rule
        /// for two aggregates without a bypass.
        /// </summary>
        public static bool IsSoftcoolBauformVorhanden(HE tauscher)
        {
            if (tauscher.IstSoftcoolProdukt)
            {
                if (!tauscher.MitBypass || !tauscher.BypassMitte)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion Anzeigewerte

        #region Auswahllisten

        /// <overloads>
        /// Holt die möglichen Abstände aus für einen Plattentauscher nach den bestehenden
        /// Regeln der Abstände.
        /// Die Kante wird optional berücksichtigt. Der rückgabewert kann bei den optionalen
        /// Parametern <paramref name="kante" /> dann gegebenenfalls reduziert werden,
        /// um bestimmte zusätzliche Regeln zu berücksichtigen.
        /// </overloads>
        /// <param name="tauscher">Plattentauscher.</param>
        /// <param name="kante">Kante.</param>
        /// <returns>Mögliche Abstände.</returns>
        public static List<int> HoleAbstände(HE tauscher, int? kante = null)
        {
            // Unpacks the exchanger's sub-type, block material and series, then calls the general
            // overload.
            return HoleAbstände(tauscher.UnterTyp, tauscher.Blockmaterial, tauscher.Baureihe, kante);
        }

        /// <overloads>
        /// Holt die möglichen Abstände aus für einen Plattentauscher nach den bestehenden
        /// Regeln der Abstände.
        /// Die Kante wird optional berücksichtigt. Der rückgabewert kann bei den optionalen
        /// Parametern <paramref name="kante" /> dann gegebenenfalls reduziert werden,
        /// um bestimmte zusätzliche Regeln zu berücksichtigen.
        /// </overloads>
        /// <param name="unterTyp">Unter Typ.</param>
        /// <param name="blockMaterial">Block Material.</param>
        /// <param name="baureihe">Plattentauscher Baureihe.</param>
        /// <param name="kante">Kante.</param>
        /// <returns>Mögliche Abstände.</returns>
        public static List<int> HoleAbstände(PlattentauscherTypen.PlattentauscherUnterTyp unterTyp, PlattentauscherTypen.Blockmaterial blockMaterial, PlattentauscherTypen.Baureihe baureihe, int? kante)
        {
            var returnValue = new List<int>();
            // Plastic and Vapobloc blocks take their spacings from their own type tables: all
            // spacings, or only those for the given edge. Because new List copies the table,
            // callers can change the returned list without touching the tables.
            if (PlattentauscherTypen.IstKunststoffBlock(blockMaterial))
            {
                if (!kante.HasValue)
                {
                    returnValue = new List<int>(Kunststofftypen.AlleAbstände);
                }
                else
                {
                    returnValue = new List<int>(Kunststofftypen.HoleAbständeFürKante(kante.Value));
                }
            }
            else if (PlattentauscherTypen.IstVapoblocBlock(blockMaterial))
            {
                if (!kante.HasValue)
                {
                    returnValue = new List<int>(VapoblocTypen.AlleAbstände);
                }
                else
                {
                    returnValue = new List<int>(VapoblocTypen.HoleAbständeFürKante(kante.Value));
                }
            }
            else
            {
                // Metal blocks filter the global spacing list in sequence, so the result keeps
                // that list's order.
                foreach (int abstand in PWTTechnischeKonstanten.AlleAbstände)
                {
                    // Softcool sub-types only allow spacings from 15 to 80 inclusive.
                    if (!PlattentauscherTypen.IstSoftcoolProdukt(unterTyp) || (abstand >= 15 && abstand <= 80)) // Soft-Cool
                    {
                        // Spacing 10 is kept only for series AN when ANmit10Spezial is set.
                        if (abstand != 10 || (baureihe == PlattentauscherTypen.Baureihe.AN && PlattentauscherBerechnungen.ANmit10Spezial))
                        {
                            // Because && binds tighter than ||, this drops spacings 80 and 12 only
                            // for series AN with an Aluminium block.
                            if (baureihe != PlattentauscherTypen.Baureihe.AN || (abstand != 80 && abstand != 12 || blockMaterial != PlattentauscherTypen.Blockmaterial.Aluminium))
                            {
                                if (kante != null)
                                {
                                    // kante / 2 is integer division on int?, so zzS1Gezogen is
                                    // true only for edges 15 through 21. For example, 21 / 2 = 10
                                    // passes, while 22 / 2 = 11 fails.
                                    var zzS1Gezogen = kante > 14 && ((kante / 2) <= 10); // Kante größer 14 und halbe Kante kleiner gleich 10

                                    // For edges above 10, spacing 5 is always dropped. Spacing 15
                                    // is also dropped for series CA unless the edge lies between
                                    // 15 and 21. Example for CA: edge 12 drops 5 and 15, edge 18
                                    // drops only 5, edge 24 drops 5 and 15, and edges of 10 or
                                    // less drop neither.
                                    if (kante > 10 &&
                                        (abstand == 5 || (!zzS1Gezogen && baureihe == PlattentauscherTypen.Baureihe.CA && abstand == 15)))
                                    {
                                        continue;
                                    }
                                }
                                returnValue.Add(abstand);
                            }
                        }
                    }
                }
            }

            return returnValue;
        }

        /// <overloads>
        /// Holt die Kanten eines Tauschers als von der Oberfläche
        /// gefilterte Liste von ganzzahligen Millimeterwerten, prefixiert mit einem
        /// leeren String an der ersten Position.
        /// Abhängig von den Parameter <paramref name="abstand1" /> und
        /// <paramref name="abstand2" /> können die resultierenden Kanten weiter eingeschränkt werden.
        /// </overloads>
        /// <param name="tauscher">Plattentauscher.</param>
        /// <param name="abstand1">Abstand 1.</param>
        /// <param name="abstand2">Abstand 2.</param>
        /// <returns>Liste von Kanten als string.</returns>
        public static List<string> HoleKantenAsString(HE tauscher, int? abstand1, int? abstand2)
        {
            // The result starts with an empty entry, then each edge written with invariant digits
            // and padded to two characters. So 8 becomes "08", 12 stays "12" and 100 stays "100".
            if (tauscher == null)
            {
                throw new ArgumentNullException("tauscher");
            }

            var kanten = HoleKanten(tauscher, abstand1, abstand2);
            var returnValue = new List<string>();
            returnValue.Add("");
            foreach (var kante in kanten)
            {
                returnValue.Add(kante.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0'));
            }
            return returnValue;
        }

        /// <overloads>
        /// Holt die Kanten eines Tauschers als von der Oberfläche und dem Gehäusetyp
        /// gefilterten Liste.
        /// Abhängig von den Parameter <paramref name="abstand1" /> und
        /// <paramref name="abstand2" /> können die resultierenden Kanten weiter eingeschränkt werden.
        /// </overloads>
        /// <param name="tauscher">Plattentauscher.</param>
        /// <param name="abstand1">Abstand 1.</param>
        /// <param name="abstand2">Abstand 2.</param>
        /// <returns>Liste von Kanten.</returns>
        public static List<int> HoleKanten(HE tauscher, int? abstand1, int? abstand2)
        {
            // N-Tauscher und Kunststofftauscher haben jeweils besondere Gehäusetyp-basierten Filter für die möglichen Kanten.
            // Der Aufruf von HE.HoleMöglicheTypKanten(...) vereinigt sie.
            return HoleKanten(tauscher.UnterTyp, tauscher.Blockmaterial, tauscher.Gehäusetyp, tauscher.Baureihe, abstand1, abstand2);
        }

        /// <overloads>
        /// Holt die Kanten von der Oberfläche und dem Gehäusetyp
        /// gefilterten Liste.
        /// Abhängig von den Parameter <paramref name="abstand1" /> und
        /// <paramref name="abstand2" /> können die resultierenden Kanten weiter eingeschränkt werden.
        /// </overloads>
        /// <param name="unterTyp">Unter Typ.</param>
        /// <param name="blockMaterial">Block Material.</param>
        /// <param name="gehäusetyp">Tauscher Gehäusetyp.</param>
        /// <param name="baureihe">Plattentauscher Baureihe.</param>
        /// <param name="abstand1">Abstand 1.</param>
        /// <param name="abstand2">Abstand 2.</param>
        /// <returns>Liste von Kanten.</returns>
        public static List<int> HoleKanten(PlattentauscherTypen.PlattentauscherUnterTyp unterTyp, PlattentauscherTypen.Blockmaterial blockMaterial, PlattentauscherTypen.Gehäusetyp gehäusetyp, PlattentauscherTypen.Baureihe baureihe, int? abstand1 = null, int? abstand2 = null)
        {
            // Starts from the edges HE allows for the sub-type, material and casing. For each
            // given spacing, only edges whose own spacing list contains it survive; a missing
            // spacing keeps all edges. Example: asking for spacing 5 on a metal block drops every
            // edge above 10, because HoleAbstände removes 5 for those edges.
            List<int> kanten = HE.HoleMöglicheTypKanten(unterTyp, blockMaterial, gehäusetyp);

            var kantenFürAbstand1 = new List<int>();
            if (abstand1.HasValue == true)
            {
                // HoleAbstände is recomputed for every candidate edge. The cost therefore grows
                // with the number of edges times the length of the spacing list.
                kantenFürAbstand1 = kanten.Where(a => HoleAbstände(unterTyp, blockMaterial, baureihe, a).Contains(abstand1.Value)).ToList();
            }
            else
            {
                kantenFürAbstand1 = kanten.ToList();
            }

            var kantenFürAbstand2 = new List<int>();
            if (abstand2.HasValue == true)
            {
                kantenFürAbstand2 = kanten.Where(a => HoleAbstände(unterTyp, blockMaterial, baureihe, a).Contains(abstand2.Value)).ToList();
            }
            else
            {
                kantenFürAbstand2 = kanten.ToList();
            }

            // Intersect drops duplicates and OrderBy sorts ascending, so the order from
            // HoleMöglicheTypKanten is not kept.
            return kantenFürAbstand1.Intersect(kantenFürAbstand2).OrderBy(a => a).ToList();
        }

        #endregion Auswahllisten

        #region Typbeschreibung

        /// <summary>
        /// Holt die komplette Typbeschreibung des Tauschers.
        /// </summary>
        /// <param name="tauscher">Plattentauscher.</param>
        /// <param name="cTyp">ist für N-Tausches der Teil des Kurztypes nach dem Bindestrich</param>
        /// <returns>Typbeschreibung.</returns>
        public static string HoleKompletteTypbeschreibung(HE tauscher, string cTyp)
        {
            // The result is the product code, then cTyp unchanged, then a suffix from the first
            // matching rule, then "*" when the exchanger is additionally sealed. The order of the
            // checks decides the suffix. A plastic block gets "-" plus its enum name, for example
            // "-PP", before any product flag is read. Epoxy in series AN gives -AB and in other
            // series -CB. Example: Einbautyp with bypass, Edelstahl block in an Edelstahl4404
            // casing, series CA, additionally sealed gives "WBY" + cTyp + "-E4*".
            string retVal = null;

            var produktKennung = HoleProduktKennung(tauscher);
            retVal = produktKennung + cTyp;

            if (PlattentauscherTypen.IstKunststoffBlock(tauscher.Blockmaterial))
            {
                retVal = retVal + "-" + tauscher.Blockmaterial;
            }
            else if (tauscher.IstVapoblocProdukt)
            {
                retVal += "-VB";
            }
            else if (tauscher.IstSoftcoolProdukt)
            {
                retVal += "-SC";
            }
            else if (tauscher.Blockmaterial == PlattentauscherTypen.Blockmaterial.AluminiumHydrophil)
            {
                retVal += "-HP";
            }
            else if (tauscher.Baureihe == PlattentauscherTypen.Baureihe.AN)
            {
                if (tauscher.Blockmaterial == PlattentauscherTypen.Blockmaterial.AluminiumEpoxy)
                {
                    retVal += "-AB";
                }
                else
                {
                    retVal += "-AN";
                }
            }
            else if (tauscher.Blockmaterial == PlattentauscherTypen.Blockmaterial.Edelstahl && tauscher.Gehäusematerial == PlattentauscherTypen.Gehäusematerial.Edelstahl4301)
            {
                retVal += "-E2";
            }
            else if (tauscher.Blockmaterial == PlattentauscherTypen.Blockmaterial.Edelstahl && tauscher.Gehäusematerial == PlattentauscherTypen.Gehäusematerial.Edelstahl4404)
            {
                retVal += "-E4";
            }
            else if (tauscher.Blockmaterial == PlattentauscherTypen.Blockmaterial.AluminiumEpoxy)
            {
                retVal += "-CB";
            }
            else
            {
                retVal += "-CA";
            }

            if (tauscher.ZusätzlichAbgedichtet)
            {
                retVal += "*";
            }

            return retVal;
        }

        /// <summary>
        /// Holt den Produkt Kennung (z. B. "WBY", "W" oder "N").
        /// </summary>
        /// <param name="tauscher">Plattentauscher.</param>
        /// <returns>Produkt Kennung.</returns>
        public static string HoleProduktKennung(HE tauscher)
        {
            // A bypass without sheet counts as no bypass here, so such exchangers get W or N
            // instead of WBY or NBY. Casing types other than the two handled throw
            // NotSupportedException.
            var mitBypass = tauscher.MitBypass && !tauscher.BypassOhneBlech;
            string retVal = null;

            if (tauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Einbautyp)
            {
                if (mitBypass)
                {
                    retVal = "WBY";
                }
                else
                {
                    retVal = "W";
                }
            }
            else if (tauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Anflanschtyp)
            {
                if (mitBypass)
                {
                    retVal = "NBY";
                }
                else
                {
                    retVal = "N";
                }
            }
            else
            {
                throw new NotSupportedException();
            }

            return retVal;
        }
        #endregion

        #region Meldungen

        /// <summary>
        /// Holt die aktuellen Meldungen des Tauschers (Warnungen, Infomeldungen).
        /// </summary>
        /// <param name="unitSystemManager">Der UnitSystemManager für das Konvertieren der Einheiten.</param>
        /// <param name="tauscher">Mit welchem <paramref name="tauscher" /> aktueller Meldungen ermittelt werden sollen.</param>
        /// <param name="meldungsTyp">Welchen Meldungstyp die zu ermittelnden aktuellen Meldungen haben sollen.</param>
        /// <param name="environmentMode">Das Environment für die AHRI Meldungen.</param>
        /// <param name="fürDll">Ob die Meldungen für die DLL-Schnittstelle gedacht sind.</param>
        public static List<Meldung> HoleAktuelleMeldungen(UnitSystemManager unitSystemManager, HE tauscher, MeldungsTyp meldungsTyp, EnvironmentMode environmentMode, bool fürDll = false)
        {
            // Only Hinweis and Warnung produce entries; any other MeldungsTyp returns an empty
            // list. Messages are appended in the order of the checks, and several can fire for one
            // exchanger.
            var returnValue = new List<Meldung>();
            var hatLösung = tauscher.HatLösung;

            if (meldungsTyp == MeldungsTyp.Hinweis) // Hinweis
            {
                if (hatLösung)
                {
                    // A pressure loss below 60 on either side gives the low-pressure note. This
                    // check needs a solution because it reads tauscher.Lösung.
                    if (tauscher.Lösung.pVEA < 60 || tauscher.Lösung.pVSA < 60)
                    {
                        returnValue.Add(new Meldung((int)WarnungTyp.NiedrigerDruckverlust, TextService.Get("Allgemein.Meldungen.WarnungDruck"), MeldungsTyp.Hinweis));
                    }
                }

                // Only bypass lengths that were entered by hand and not taken over from Fall1 get
                // the note. It shows the bypass pressure loss and the face velocity.
                if (tauscher.MitBypass && tauscher.BypasslängeErfasst && !tauscher.IstBypassbreiteÜbernommenVonFall1)
                {
                    var warnung = HoleAnzeigeTextFürBypass(unitSystemManager, "Allgemein.Meldungen.ManuellerBypassDruckverlustBeachten", tauscher.BypassDruckverlust, tauscher.BypassAnströmGeschwindigkeit);
                    returnValue.Add(new Meldung((int)WarnungTyp.ManuellerBypassDruckverlustBeachten, warnung, MeldungsTyp.Hinweis));
                }

                if (tauscher.Dichtstoff == PlattentauscherTypen.Dichtstoff.SilikonDichtstoff)
                {
                    returnValue.Add(new Meldung((int)WarnungTyp.SilikonhaltigerDichtstoff, TextService.Get("Plattentauscher.Ausdruck.SilikonWarnung"), MeldungsTyp.Hinweis));
                }
                if (tauscher.Dichtstoff == PlattentauscherTypen.Dichtstoff.LoesungsmittelhaltigerDichtstoff)
                {
                    returnValue.Add(new Meldung((int)WarnungTyp.LoesungsmittelhaltigerDichtstoff, TextService.Get("Plattentauscher.Ausdruck.LoesungsmittelhaltigerDichtstoffWarnung"), MeldungsTyp.Hinweis));
                }
                // A split width with a bypass that has a sheet gets the not-split-in-the-middle
                // note. The note is skipped only for Softcool exchangers with a centred bypass.
                if (tauscher.BreiteGeteilt || tauscher.TeilungNotwendig)
                {
                    if (tauscher.MitBypass && !tauscher.BypassOhneBlech)
                    {
                        if (!tauscher.IstSoftcoolProdukt || !tauscher.MitBypass || !tauscher.BypassMitte)
                        {
                            returnValue.Add(new Meldung((int)WarnungTyp.BreiteNichtInDerMitteGeteilt, TextService.Get("Allgemein.Meldungen.BreiteNichtInDerMitteGeteilt"), MeldungsTyp.Hinweis));
                        }
                    }
                }
                // RWZ_AUL_Trocken of 85 or more is flagged only for single exchangers, not for two
                // exchangers in series.
                if (tauscher.RWZ_AUL_Trocken >= 85 && !tauscher.ZweiTauscherImGegensinn)
                {
                    returnValue.Add(new Meldung((int)WarnungTyp.DatenAusserhalbStandardBereich, TextService.Get("Fehlermeldungen.DatenAusserhalbStandardBereich"), MeldungsTyp.Hinweis));
                }
                // Any condensate amount above 0.05 adds the condensation note.
                if (tauscher.Kondensatmenge > 0.05)
                {
                    returnValue.Add(new Meldung((int)WarnungTyp.Kondensation, TextService.Get("Allgemein.Meldungen.Kondensation"), MeldungsTyp.Hinweis));
                }
                // The freezing limit note is suppressed in service mode and needs a value. It is
                // formatted with extra precision 0 instead of the default -1, and the raw limit is
                // passed as its value.
                if (AllgemeineParameter.IstServiceMode == false)
                {
                    if (tauscher.Einfriergrenze.HasValue)
                    {
                        returnValue.Add(new Meldung((int)WarnungTyp.Einfriergrenze, HoleAnzeigeTextMitTemp(unitSystemManager, "Allgemein.Meldungen.Einfriergrenze", tauscher.Einfriergrenze.Value, 0), MeldungsTyp.Hinweis, tauscher.Einfriergrenze.Value));
                    }
                }
                if (tauscher.IstVapoblocProdukt)
                {
                    // Products with IstVapoblocProdukt get the differential-pressure note when
                    // either pressure loss exceeds 250. The 250 is converted for display and also
                    // passed as the value.
                    if (tauscher.DruckverlustAussenluft > 250 || tauscher.DruckverlustAbluft > 250)
                    {
                        returnValue.Add(new Meldung((int)WarnungTyp.MaximalenDifferenzdruckBeachten, HoleAnzeigeTextMitDruckverlust(unitSystemManager, "Allgemein.Meldungen.MaximalenDifferenzdruckBeachten", 250), MeldungsTyp.Hinweis, 250d));
                    }
                }
                // Edge type 28 and above gets the transport dimension note.
                if (tauscher.KantenLängeTyp >= 28)
                {
                    returnValue.Add(new Meldung((int)WarnungTyp.TransportMasseBeachten, TextService.Get("Allgemein.Meldungen.TransportMasseBeachten"), MeldungsTyp.Hinweis));
                }

                // AHRI notes appear only in AHRI mode for IstVapoblocProdukt, and then exactly one
                // of the two is added: certified, or outside the range.
                if (IstAhriProdukt(tauscher, environmentMode))
                {
                    if (SindEintrittsWerteImAhriAnwendungsbereich(tauscher, environmentMode))
                    {
                        returnValue.Add(new Meldung((int)WarnungTyp.AhriZertifiziert, TextService.Get("Allgemein.Meldungen.AhriZertifiziert"), MeldungsTyp.Hinweis));
                    }
                    else
                    {
                        returnValue.Add(new Meldung((int)WarnungTyp.AusserhalbAhriAnwendungsbereich, TextService.Get("Allgemein.Meldungen.AusserhalbAhriAnwendungsbereich"), MeldungsTyp.Hinweis));
                    }
                }
            }
            else if (meldungsTyp == MeldungsTyp.Warnung)
            {
                double temp;
                // Flap temperature checks apply only to bypasses with both sheet and flap, using
                // the limit from HoleMaximaleKlappenTemperatur. When both inlet temperatures t11
                // and t21 exceed it, one combined message is added; otherwise one message for
                // whichever side exceeds. Example: an aluminium flap has limit 80, so t11 85 with
                // t21 20 gives only the exhaust-side message.
                if (tauscher.MitBypass)
                {
                    if (!tauscher.BypassOhneKlappe && !tauscher.BypassOhneBlech)
                    {
                        var maxTemp = HoleMaximaleKlappenTemperatur(tauscher.BypassKlappenmaterial);
                        if (tauscher.t11 > maxTemp && tauscher.t21 > maxTemp)
                        {
                            var msg = TextService.Get("Fehlermeldungen.EintrittTemperaturenZuGross");
                            // Each temperature warning is the lead text, a line break from
                            // Environment.NewLine, and then the formatted limit text.
                            msg += Environment.NewLine;
                            msg += HoleAnzeigeTextMitTemp(unitSystemManager, "Fehlermeldungen.MaxTemperaturKlappe", maxTemp);
                            returnValue.Add(new Meldung((int)WarnungTyp.KlappeTemperaturEintrittAbluftZuGross, msg));
                        }
                        else if (tauscher.t11 > maxTemp)
                        {
                            var msg = TextService.Get("Fehlermeldungen.EintrittFortluftZuGross");
                            msg += Environment.NewLine;
                            msg += HoleAnzeigeTextMitTemp(unitSystemManager, "Fehlermeldungen.MaxTemperaturKlappe", maxTemp);
                            returnValue.Add(new Meldung((int)WarnungTyp.KlappeTemperaturEintrittAbluftZuGross, msg));
                        }
                        else if (tauscher.t21 > maxTemp)
                        {
                            var msg = TextService.Get("Fehlermeldungen.EintrittAussenluftZuGross");
                            msg += Environment.NewLine;
                            msg += HoleAnzeigeTextMitTemp(unitSystemManager, "Fehlermeldungen.MaxTemperaturKlappe", maxTemp);
                            returnValue.Add(new Meldung((int)WarnungTyp.KlappeTemperaturEintrittAussenluftZuGross, msg));
                        }
                    }

                    // The minimum bypass check runs only for the DLL interface, and only when a
                    // non-zero bypass length was entered. Its message carries a fixed string
                    // rather than a looked-up text.
                    if (fürDll == true)
                    {
                        if (tauscher.ErfassteBypasslänge != 0)
                        {
                            var minBypass = PlattentauscherBerechnungen.HoleMinBypassBreite(!tauscher.BypassOhneKlappe, tauscher.BypassMitte, tauscher.Blockmaterial, BypassTypen.BypasslängeTyp.Erfasst, false);
                            if (tauscher.ErfassteBypasslänge < minBypass)
                            {
                                returnValue.Add(new Meldung((int)WarnungTyp.ManuellerBypassZuklein, "Not used"));
                            }
                        }
                    }
                }

                // Epoxy blocks use the coated limit of 90 with the same both-sides or one-side
                // pattern.
                if (tauscher.Blockmaterial == PlattentauscherTypen.Blockmaterial.AluminiumEpoxy)
                {
                    temp = HoleMaximaleBeschichtetTemperatur();
                    if (tauscher.t11 > temp && tauscher.t21 > temp)
                    {
                        var msg = TextService.Get("Fehlermeldungen.EintrittTemperaturenZuGross");
                        msg += Environment.NewLine;
                        msg += HoleAnzeigeTextMitTemp(unitSystemManager, "Fehlermeldungen.MaxTemperaturAluEpoxy", temp);
                        returnValue.Add(new Meldung((int)WarnungTyp.KlappeTemperaturEintrittAbluftZuGross, msg));
                    }
                    else if (tauscher.t11 > temp)
                    {
                        var msg = TextService.Get("Fehlermeldungen.EintrittFortluftZuGross");
                        msg += Environment.NewLine;
                        msg += HoleAnzeigeTextMitTemp(unitSystemManager, "Fehlermeldungen.MaxTemperaturAluEpoxy", temp);
                        returnValue.Add(new Meldung((int)WarnungTyp.KlappeTemperaturEintrittAbluftZuGross, msg));
                    }
                    else if (tauscher.t21 > temp)
                    {
                        var msg = TextService.Get("Fehlermeldungen.EintrittAussenluftZuGross");
                        msg += Environment.NewLine;
                        msg += HoleAnzeigeTextMitTemp(unitSystemManager, "Fehlermeldungen.MaxTemperaturAluEpoxy", temp);
                        returnValue.Add(new Meldung((int)WarnungTyp.KlappeTemperaturEintrittAussenluftZuGross, msg));
                    }
                }

                // Coated casings, meaning RAL aluminium or painted steel, are checked against the
                // same limit of 90. An epoxy block in a coated casing can therefore give two
                // messages for one inlet temperature.
                if (tauscher.Gehäusematerial == PlattentauscherTypen.Gehäusematerial.AluRALbeschichtet ||
                    tauscher.Gehäusematerial == PlattentauscherTypen.Gehäusematerial.StahlLackiert)
                {
                    temp = HoleMaximaleBeschichtetTemperatur();
                    if (tauscher.t11 > temp && tauscher.t21 > temp)
                    {
                        var msg = TextService.Get("Fehlermeldungen.EintrittTemperaturenZuGross");
                        msg += Environment.NewLine;
                        msg += HoleAnzeigeTextMitTemp(unitSystemManager, "Fehlermeldungen.MaxTemperaturBeschichtetesGehäuse", temp);
                        returnValue.Add(new Meldung((int)WarnungTyp.KlappeTemperaturEintrittAbluftZuGross, msg));
                    }
                    else if (tauscher.t11 > temp)
                    {
                        var msg = TextService.Get("Fehlermeldungen.EintrittFortluftZuGross");
                        msg += Environment.NewLine;
                        msg += HoleAnzeigeTextMitTemp(unitSystemManager, "Fehlermeldungen.MaxTemperaturBeschichtetesGehäuse", temp);
                        returnValue.Add(new Meldung((int)WarnungTyp.KlappeTemperaturEintrittAbluftZuGross, msg));
                    }
                    else if (tauscher.t21 > temp)
                    {
                        var msg = TextService.Get("Fehlermeldungen.EintrittAussenluftZuGross");
                        msg += Environment.NewLine;
                        msg += HoleAnzeigeTextMitTemp(unitSystemManager, "Fehlermeldungen.MaxTemperaturBeschichtetesGehäuse", temp);
                        returnValue.Add(new Meldung((int)WarnungTyp.KlappeTemperaturEintrittAussenluftZuGross, msg));
                    }
                }

                // Sealant limits come from HoleMaximaleDichtstoffTemperatur, and undef skips the
                // check. Example: PU has limit 90, so t11 95 with t21 95 gives one combined
                // message.
                if (tauscher.Dichtstoff != PlattentauscherTypen.Dichtstoff.undef)
                {
                    temp = HoleMaximaleDichtstoffTemperatur(tauscher.Dichtstoff);
                    if (tauscher.t11 > temp && tauscher.t21 > temp)
                    {
                        var msg = TextService.Get("Fehlermeldungen.EintrittTemperaturenZuGross");
                        msg += Environment.NewLine;
                        msg += HoleAnzeigeTextMitTemp(unitSystemManager, "Fehlermeldungen.MaxTemperaturDichtstoff", temp);
                        returnValue.Add(new Meldung((int)WarnungTyp.DichtstoffTemperaturEintrittAbluftZuGross, msg));
                    }
                    else if (tauscher.t11 > temp)
                    {
                        var msg = TextService.Get("Fehlermeldungen.EintrittFortluftZuGross");
                        msg += Environment.NewLine;
                        msg += HoleAnzeigeTextMitTemp(unitSystemManager, "Fehlermeldungen.MaxTemperaturDichtstoff", temp);
                        returnValue.Add(new Meldung((int)WarnungTyp.DichtstoffTemperaturEintrittAbluftZuGross, msg));
                    }
                    else if (tauscher.t21 > temp)
                    {
                        var msg = TextService.Get("Fehlermeldungen.EintrittAussenluftZuGross");
                        msg += Environment.NewLine;
                        msg += HoleAnzeigeTextMitTemp(unitSystemManager, "Fehlermeldungen.MaxTemperaturDichtstoff", temp);
                        returnValue.Add(new Meldung((int)WarnungTyp.DichtstoffTemperaturEintrittAussenluftZuGross, msg));
                    }
                }

                // Either inlet temperature below -26 gives a single freezing warning, with the
                // threshold formatted at the default precision.
                if (tauscher.t11 < -26 || tauscher.t21 < -26)
                {
                    var msg = HoleAnzeigeTextMitTemp(unitSystemManager, "Allgemein.Meldungen.WarnungTemperaturUnterhalb", -26);
                    returnValue.Add(new Meldung((int)WarnungTyp.EinfrierGefahr, msg));
                }

                // Plastic blocks are checked one side at a time with no combined message, so two
                // sides over the limit give two entries. The limit is 90 for PP and 60 for other
                // plastic blocks. The text key gets the block enum name appended, as in
                // "Fehlermeldungen.MaxTemperaturKunststoffPP".
                if (PlattentauscherTypen.IstKunststoffBlock(tauscher.Blockmaterial))
                {
                    var istPolymer = (tauscher.Blockmaterial == PlattentauscherTypen.Blockmaterial.PP);
                    var maxTemp = 60.0d;
                    if (istPolymer)
                    {
                        maxTemp = 90.0d;
                    }
                    if (tauscher.t11 > maxTemp)
                    {
                        var msg = TextService.Get("Fehlermeldungen.EintrittFortluftZuGross");
                        msg += Environment.NewLine;
                        msg += HoleAnzeigeTextMitTemp(unitSystemManager, "Fehlermeldungen.MaxTemperaturKunststoff" + tauscher.Blockmaterial, maxTemp);
                        returnValue.Add(new Meldung((int)WarnungTyp.KunststoffTemperaturEintrittAbluftZuGross, msg));
                    }
                    if (tauscher.t21 > maxTemp)
                    {
                        var msg = TextService.Get("Fehlermeldungen.EintrittAussenluftZuGross");
                        msg += Environment.NewLine;
                        msg += HoleAnzeigeTextMitTemp(unitSystemManager, "Fehlermeldungen.MaxTemperaturKunststoff" + tauscher.Blockmaterial, maxTemp);
                        returnValue.Add(new Meldung((int)WarnungTyp.KunststoffTemperaturEintrittAussenluftZuGross, msg));
                    }
                }

                // Vapobloc blocks use a fixed limit of 60, also checked one side at a time.
                var resinMax = 60.0d;
                if (PlattentauscherTypen.IstVapoblocBlock(tauscher.Blockmaterial))
                {
                    if (tauscher.t11 > resinMax)
                    {
                        var msg = TextService.Get("Fehlermeldungen.EintrittFortluftZuGross");
                        msg += Environment.NewLine;
                        msg += HoleAnzeigeTextMitTemp(unitSystemManager, "Fehlermeldungen.MaxTemperaturVapobloc", resinMax);
                        returnValue.Add(new Meldung((int)WarnungTyp.PolymerTemperaturEintrittAbluftZuGross, msg));
                    }
                    if (tauscher.t21 > resinMax)
                    {
                        var msg = TextService.Get("Fehlermeldungen.EintrittAussenluftZuGross");
                        msg += Environment.NewLine;
                        msg += HoleAnzeigeTextMitTemp(unitSystemManager, "Fehlermeldungen.MaxTemperaturVapobloc", resinMax);
                        returnValue.Add(new Meldung((int)WarnungTyp.PolymerTemperaturEintrittAussenluftZuGross, msg));
                    }
                }

                // For Softcool this branch recomputes RLF22 from t22 and Feuchte22 through HX and
                // stores it on the exchanger. An AbsFeuchteZuGross result adds the
                // imprecise-output warning.
                if (tauscher.IstSoftcoolProdukt)
                {
                    var exception = WinpolyExceptionType.noError;
                    tauscher.RLF22 = tauscher.HX.RLFAusTempUndFeuchte(tauscher.t22, tauscher.Feuchte22, false, out exception);
                    if (exception == WinpolyExceptionType.AbsFeuchteZuGross)
                    {
                        returnValue.Add(new Meldung((int)WarnungTyp.AusgabewerteUngenau, TextService.Get("Fehlermeldungen.AusgabewerteUngenau")));
                    }

                    var luftmengeNichtInDelta15Prozent = false;
                    // The ratio tested depends on the mode. In cooling the outdoor air mass must
                    // reach two thirds of the exhaust mass; otherwise the exhaust mass must reach
                    // two thirds of the outdoor mass. Example in cooling: exhaust 3000 and outdoor
                    // 1900 is below 2000 and warns, while outdoor 2000 does not.
                    if (tauscher.IstSoftcoolKühlBetrieb)
                    {
                        luftmengeNichtInDelta15Prozent = tauscher.MasseAussenluft < tauscher.MasseFortluft * (double)2 / (double)3;
                    }
                    else
                    {
                        luftmengeNichtInDelta15Prozent = tauscher.MasseFortluft < tauscher.MasseAussenluft * (double)2 / (double)3;
                    }

                    if (luftmengeNichtInDelta15Prozent)
                    {
                        returnValue.Add(new Meldung((int)WarnungTyp.NichtGeprüfteDatenBeiLuftmengenverhältnis, TextService.Get("Fehlermeldungen.NichtGeprüfteDatenBeiLuftmengenverhältnis")));
                    }
                }

                // The warning names the series through HoleBaureiheAlsString with CA, which gives
                // CB for epoxy blocks and CA otherwise.
                if (IstMitReduzierterDifferenzDruckFestigkeit(tauscher))
                {
                    var baureiheAsText = HoleBaureiheAlsString(PlattentauscherTypen.Baureihe.CA, tauscher.Blockmaterial);
                    returnValue.Add(new Meldung((int)WarnungTyp.MitReduzierterDifferenzdruckFestigkeit, string.Format(TextService.Get("Fehlermeldungen.MitReduzierterDifferenzdruckFestigkeit"), baureiheAsText)));
                }
            }
            return returnValue;
        }

        /// <summary>
        /// True only for IstStandardProdukt in series AN with t11 strictly above 120, so exactly
        /// 120 stays false. The same test hides the value in
        /// HoleMaximaleDifferenzDruckFestigkeitFürAusdruck.
        /// </summary>
        public static bool IstMitReduzierterDifferenzDruckFestigkeit(HE tauscher)
        {
            if (tauscher.IstStandardProdukt && tauscher.Baureihe == PlattentauscherTypen.Baureihe.AN && tauscher.t11 > 120)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Holt den Anzeigetext für eine Temperatur. 
        /// </summary>
        private static string HoleAnzeigeTextMitTemp(UnitSystemManager unitSystemManager, string formatTextId, double temperatur, int? addExttraPrecision = null)
        {
            // Without a UnitSystemManager the value is printed in the current culture with a plain
            // °C suffix, so -26 becomes "-26°C". With a manager, the precision is -1 unless the
            // caller passes another. The text is then the only format argument.
            string text;
            if (unitSystemManager != null)
            {
                text = unitSystemManager.ConvertToDisplayText(PhysicalQuantityType.Temperature, temperatur, addExtraPrecision: addExttraPrecision ?? - 1);
            }
            else
            {
                text = temperatur.ToString(CultureInfo.CurrentCulture) + "°C";
            }

            return String.Format(TextService.Get(formatTextId), text);
        }

        /// <summary>
        /// Holt den Anzeigetext für einen Druckverlust.
        /// </summary>
        private static string HoleAnzeigeTextMitDruckverlust(UnitSystemManager unitSystemManager, string formatTextId, double druckverlust)
        {
            // Falls back to the current-culture number with a "Pa" suffix when no manager is
            // given. The manager path uses its default precision.
            string text;
            if (unitSystemManager != null)
            {
                text = unitSystemManager.ConvertToDisplayText(PhysicalQuantityType.PressureLoss, druckverlust);
            }
            else
            {
                text = druckverlust.ToString(CultureInfo.CurrentCulture) + "Pa";
            }

            return String.Format(TextService.Get(formatTextId), text);
        }

        /// <summary>
        /// Holt den Anzeigetext für einen Bypass.
        /// </summary>
        private static string HoleAnzeigeTextFürBypass(UnitSystemManager unitSystemManager, string formatTextId, double druckverlust, double geschwindigkeit)
        {
            // Pressure and velocity are converted separately, each at precision -1. They become
            // the first and second format arguments, with "Pa" and "m/s" as fallbacks when no
            // manager is given.
            string druckText;
            if (unitSystemManager != null)
            {
                druckText = unitSystemManager.ConvertToDisplayText(PhysicalQuantityType.PressureLoss, druckverlust, addExtraPrecision: -1);
            }
            else
            {
                druckText = druckverlust.ToString(CultureInfo.CurrentCulture) + "Pa";
            }

            string geschwindigkeitText;
            if (unitSystemManager != null)
            {
                geschwindigkeitText = unitSystemManager.ConvertToDisplayText(PhysicalQuantityType.FaceVelocity, geschwindigkeit, addExtraPrecision: -1);
            }
            else
            {
                geschwindigkeitText = geschwindigkeit.ToString(CultureInfo.CurrentCulture) + "m/s";
            }

            return String.Format(TextService.Get(formatTextId), druckText, geschwindigkeitText);
        }

        /// <summary>
        /// Holt die maximale Klappentemperatur.
        /// </summary>
        /// <param name="klappenmaterial">Klappenmaterial.</param>
        /// <returns>Maximale Klappentemperatur.</returns>
        public static double HoleMaximaleKlappenTemperatur(BypassTypen.BypassKlappenmaterial klappenmaterial)
        {
            // Limits by flap material: plain and RAL-coated aluminium 80, silicone-sealed
            // aluminium 200, stainless steel 600. Any other value also gets 600.
            switch (klappenmaterial)
            {
                case BypassTypen.BypassKlappenmaterial.Alu:
                    return 80;
                case BypassTypen.BypassKlappenmaterial.AluSilikonVerdichtet:
                    return 200;
                case BypassTypen.BypassKlappenmaterial.AluRALbeschichtet:
                    return 80;
                case BypassTypen.BypassKlappenmaterial.Edelstahl:
                    return 600;
                default:
                    return 600;
            }
        }

        /// <summary>
        /// Holt die Maximaltemperatur beschichtete Platte.
        /// </summary>
        /// <returns>Maximaltemperatur beschichteter Platte.</returns>
        public static double HoleMaximaleBeschichtetTemperatur()
        {
            // The fixed limit of 90 is used for epoxy blocks and for coated casings.
            return 90;
        }

        /// <summary>
        /// Holt die Maximaltemperatur des Dichtstoff.
        /// </summary>
        /// <returns>Maximaltemperatur Dichtstoff.</returns>
        public static double HoleMaximaleDichtstoffTemperatur(PlattentauscherTypen.Dichtstoff dichtstoff)
        {
            // Limits: PU 90, silicone 250, solvent-based 400, ceramic 600. undef and any other
            // value also return 600.
            switch (dichtstoff)
            {
                case PlattentauscherTypen.Dichtstoff.PUDichtstoff:
                    return 90;
                case PlattentauscherTypen.Dichtstoff.SilikonDichtstoff:
                    return 250;
                case PlattentauscherTypen.Dichtstoff.LoesungsmittelhaltigerDichtstoff:
                    return 400;
                case PlattentauscherTypen.Dichtstoff.KeramikDichtstoff:
                    return 600;
                default:
                    return 600;
            }
        }

        /// <summary>
        /// Holt mögliche Gehäusematerialen.
        /// </summary>
        /// <param name="blockMaterial">Blockmaterial.</param>
        /// <returns>
        /// Mögliche Gehäusematerialen.
        /// </returns>
        public static List<PlattentauscherTypen.Gehäusematerial> HoleMöglicheGehäuseMaterialen(PlattentauscherTypen.Blockmaterial blockMaterial, bool istSoftcool)
        {
            // Metal blocks other than Edelstahl get steel and aluminium casings, leaving out
            // StahlVerzinkt for Softcool. Every non-plastic block gets both stainless casings, and
            // plastic blocks get only PP. Example: Aluminium without Softcool gives six materials,
            // and Edelstahl gives only Edelstahl4301 and Edelstahl4404.
            var returnValue = new List<PlattentauscherTypen.Gehäusematerial>();
            if (!PlattentauscherTypen.IstKunststoffBlock(blockMaterial) && blockMaterial != PlattentauscherTypen.Blockmaterial.Edelstahl)
            {
                if (!istSoftcool)
                {
                    returnValue.Add(PlattentauscherTypen.Gehäusematerial.StahlVerzinkt);
                }
                returnValue.Add(PlattentauscherTypen.Gehäusematerial.StahlLackiert);
                returnValue.Add(PlattentauscherTypen.Gehäusematerial.Aluminium);
                returnValue.Add(PlattentauscherTypen.Gehäusematerial.AluRALbeschichtet);
            }

            if (!PlattentauscherTypen.IstKunststoffBlock(blockMaterial))
            {
                returnValue.Add(PlattentauscherTypen.Gehäusematerial.Edelstahl4301);
                returnValue.Add(PlattentauscherTypen.Gehäusematerial.Edelstahl4404);
            }

            if (PlattentauscherTypen.IstKunststoffBlock(blockMaterial))
            {
                returnValue.Add(PlattentauscherTypen.Gehäusematerial.PP);
            }
            return returnValue;
        }

        public static string HoleMaximaleDifferenzDruckFestigkeitFürAusdruck(UnitSystemManager unitSystemManager, HE tauscher)
        {
            // Returns an empty string, not null, when the reduced differential pressure applies.
            // Otherwise MaxDifferenzDruck is converted as a pressure loss.
            if (IstMitReduzierterDifferenzDruckFestigkeit(tauscher))
            {
                return "";
            }

            var maxDifferenzDruck = tauscher.MaxDifferenzDruck;
            var textId = "Allgemein.Ausdruck.MaxDifferenzDruck";
            var wert = unitSystemManager.ConvertToDisplayText(PhysicalQuantityType.PressureLoss, maxDifferenzDruck);

            return string.Format(TextService.Get(textId), wert);
        }

        /// <summary>
        /// Holt die maximale Differenzdruckfestigkeit des Tauschers.
        /// </summary>
        /// <param name="blockMaterial">Blockmaterial.</param>
        /// <returns>Maximale Differenzdruckfestigkeit.</returns>
        public static int HoleMaximalenDifferenzDruckWert(PlattentauscherTypen.Blockmaterial blockMaterial)
        {
            // Plastic 2000, Vapobloc 1200, every other block 10000. The plastic test runs first.
            if (PlattentauscherTypen.IstKunststoffBlock(blockMaterial))
            {
                return 2000;
            }
            if (PlattentauscherTypen.IstVapoblocBlock(blockMaterial))
            {
                return 1200;
            }
            return 10000;
        }

        /// <summary>
        /// Holt den Anzeigetyp der Lösung.
        /// </summary>
        /// <param name="tauscher">Plattentauscher.</param>
        /// <returns>Der für die Anzeige bestimmte Typ.</returns>
        public static string HoleAnzeigeTyp(HE tauscher)
        {
            // Without a solution the placeholder "---" is returned. Two exchangers in series get
            // the "2 x " prefix on the solution type.
            Lösung lösung = tauscher.Lösung;

            if (lösung == null)
            {
                return "---";
            }

            if (tauscher.ZweiTauscherImGegensinn)
            {
                return "2 x " + lösung.Type;
            }

            return lösung.Type;
        }

        /// <summary>
        /// Holt den Plattenabstand in Millimeter des Plattentauschers für diese abstandTyp.
        /// </summary>
        /// <param name="abstandTyp">Der ermittelte Abstandtyp.</param>
        /// <param name="blockmaterial">Plattentauscherblockmaterial.</param>
        public static double HolePlattenabstandInMillimenter(int abstandTyp, PlattentauscherTypen.Blockmaterial blockmaterial)
        {
            // Plastic and Vapobloc blocks use their own tables. For other blocks, spacing type 12
            // maps to 13.5 instead of the 2.7 the formula would give. Every other type uses (type
            // + 15) / 10 in floating point, so 25 gives 4.0 and 5 gives 2.0.
            double returnWert;
            if (PlattentauscherTypen.IstKunststoffBlock(blockmaterial))
            {
                returnWert = Kunststofftypen.HoleAbstandFürBerechnung(abstandTyp);
            }
            else if (PlattentauscherTypen.IstVapoblocBlock(blockmaterial))
            {
                returnWert = VapoblocTypen.HoleAbstandInMillimeterFürBerechnung(abstandTyp);
            }
            else if (abstandTyp == 12)
            {
                returnWert = 13.5;
            }
            else
            {
                returnWert = ((double)abstandTyp + 15) / 10;
            }

            return returnWert;
        }

        /// <summary>
        /// Holt die Text-Ressource Id für die Dichtstofftextbeschreibung.
        /// </summary>
        /// <param name="dichtstoff">Der Dichtstoff.</param>
        /// <returns>
        /// Text Ressource Id.
        /// Wenn der Dichtstoff PlattentauscherTypen.Dichstoff.undef ist, so wird null gezurückgegeben.
        /// </returns>
        private static String HoleDichtstoffTextId(PlattentauscherTypen.Dichtstoff dichtstoff)
        {
            string textId = null;

            // undef returns null early, and any other member without a case also leaves null.
            if (dichtstoff == PlattentauscherTypen.Dichtstoff.undef)
            {
                return null;
            }

            switch (dichtstoff)
            {
                case PlattentauscherTypen.Dichtstoff.PUDichtstoff:
                    textId = "Plattentauscher.Dichtstoff.PUDichtstoff";
                    break;
                case PlattentauscherTypen.Dichtstoff.SilikonDichtstoff:
                    textId = "Plattentauscher.Dichtstoff.SilikonhaltigerDichtstoff";
                    break;
                case PlattentauscherTypen.Dichtstoff.KeramikDichtstoff:
                    textId = "Plattentauscher.Dichtstoff.KeramischerDichtstoff";
                    break;
                case PlattentauscherTypen.Dichtstoff.LoesungsmittelhaltigerDichtstoff:
                    textId = "Plattentauscher.Dichtstoff.LösungsmittelhaltigerDichtstoff";
                    break;
            }

            return textId;
        }

        public static int HoleAnzahlWärmeTauscher(HE tauscher)
        {
            int anzTauscherJeLuftstrom;
            // Exchangers per air stream start at mx + 1. A required split with mx 0 adds one,
            // giving 2, and mx 2 with a centred bypass is set to 4 instead of 3. Two exchangers in
            // series double the total. Example: mx 1 in series gives (1 + 1) × 2 = 4.
            anzTauscherJeLuftstrom = tauscher.mx + 1;

            if (tauscher.mx == 0 && tauscher.TeilungNotwendig)
            {
                tauscher.TeilungNotwendig = true;
                anzTauscherJeLuftstrom += 1;
            }
            if (tauscher.mx == 2 && tauscher.MitBypass && tauscher.BypassMitte)
            {
                anzTauscherJeLuftstrom = 4;
            }

            var anzTauscher = (tauscher.ZweiTauscherImGegensinn ? 2 : 1) * anzTauscherJeLuftstrom;
            return anzTauscher;
        }

        /// <summary>
        /// Gibt die zulieferten Bestandteile des Tauschers als Text zurück.
        /// z.B.: (12 + Bypass + Klappe + MS) + (12 + Klappe + MS)
        /// </summary>
        /// <param name="tauscher"></param>
        public static string HoleLieferbestandteile(HE tauscher)
        {
            int anzTauscherGesamt;
            // The total comes from HoleAnzahlWärmeTauscher. A single exchanger returns null, so no
            // delivery text is produced.
            anzTauscherGesamt = HoleAnzahlWärmeTauscher(tauscher);

            // Kein String bei nur einem Tauscher
            if (anzTauscherGesamt == 1)
            {
                return null;
            }

            // Softcool exchangers from width 3001 with a bypass use the module text instead of the
            // generic builder.
            if (tauscher.IstSoftcoolProdukt && tauscher.Width >= 3001 && tauscher.MitBypass)
            {
                return HoleLieferbestandteileSoftcoolModule(tauscher);
            }
            else
            {
                var anzahlStellmotoren = HoleAnzahlStellMoteren(tauscher);

                // Anflanschtyp casings list no actuators, whatever HoleAnzahlStellMoteren
                // returned.
                if (tauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Anflanschtyp)
                {
                    anzahlStellmotoren = 0;
                }

                // Aggregates are counted only for Softcool; every other exchanger passes 0.
                return UIUtilities.HoleLieferbestandteile(anzTauscherGesamt, tauscher.MitBypass, tauscher.BypassOhneBlech, anzahlStellmotoren, tauscher.IstSoftcoolProdukt ? HoleAnzahlSoftcoolSprühAggregate(tauscher) : 0);
            }
        }

        private static string HoleLieferbestandteileSoftcoolModule(HE tauscher)
        {
            var list = new List<string>();
            // A centred bypass gives one line: two exchangers, bypass, flap and spray aggregate.
            // Otherwise there are two lines with one exchanger, a flap and an aggregate each, and
            // only the first includes the bypass. The list is handed to
            // UIUtilities.HoleLieferbestandteile.
            if (tauscher.MitBypass && tauscher.BypassMitte)
            {
                list.Add(String.Format(TextService.Get("Lieferbestandteile.AnzahlWärmetauscher"), 2)
                    + " + " + TextService.Get("Lieferbestandteile.Bypass")
                    + " + " + TextService.Get("Lieferbestandteile.Bypassklappe")
                    + " + " + TextService.Get("Lieferbestandteile.Sprühaggregat"));
            }
            else
            {
                list.Add(String.Format(TextService.Get("Lieferbestandteile.AnzahlWärmetauscher"), 1)
                    + " + " + TextService.Get("Lieferbestandteile.Bypass")
                    + " + " + TextService.Get("Lieferbestandteile.Bypassklappe")
                    + " + " + TextService.Get("Lieferbestandteile.Sprühaggregat")
                    );
                list.Add(String.Format(TextService.Get("Lieferbestandteile.AnzahlWärmetauscher"), 1)
                    + " + " + TextService.Get("Lieferbestandteile.Bypassklappe")
                    + " + " + TextService.Get("Lieferbestandteile.Sprühaggregat"));
            }

            return UIUtilities.HoleLieferbestandteile(list);
        }

        /// <summary>
        /// Prüft, ob die Plattentauscherkonfiguration durch die AHRI-zertifiziert sind.
        /// </summary>
        /// <param name="tauscher">Plattentauscher.</param>
        /// <param name="environmentMode">Das Environment für die AHRI Meldungen.</param>
        public static bool IstAhriProdukt(HE tauscher, EnvironmentMode environmentMode)
        {
            // Both AHRI checks first require AHRI mode and IstVapoblocProdukt. Outside that,
            // SindEintrittsWerteImAhriAnwendungsbereich also returns false.
            if (environmentMode !=  EnvironmentMode.AHRI)
            {
                return false;
            }

            if (!tauscher.IstVapoblocProdukt)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Prüft, ob die Eintrittswerte im AHRI Anwendungsbereich sind.
        /// </summary>
        /// <param name="tauscher">Plattentauscher.</param>
        /// <param name="environmentMode">Das Environment für die AHRI Meldungen.</param>
        public static bool SindEintrittsWerteImAhriAnwendungsbereich(HE tauscher, EnvironmentMode environmentMode)
        {
            if (environmentMode != EnvironmentMode.AHRI)
            {
                return false;
            }

            if (!tauscher.IstVapoblocProdukt)
            {
                return false;
            }

            // Arguments are passed in this order: Level, then MasseAussenluft, t21 and Feuchte21,
            // then MasseFortluft, t11 and Feuchte11.
            return AhriUtilities.SindEintrittsWerteImAhriArbeitsbereich(tauscher.Level, tauscher.MasseAussenluft, tauscher.t21, tauscher.Feuchte21, tauscher.MasseFortluft, tauscher.t11, tauscher.Feuchte11);
        }
        #endregion
    }
}
