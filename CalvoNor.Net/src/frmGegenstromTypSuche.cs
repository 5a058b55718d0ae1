/*
 * Shows counterflow exchanger search results in the inherited result list. OnLoad adapts column
 * width and headings to the exchanger being searched for. ErgebnisseBerechnenUndAnzeigen receives
 * search settings, runs the calculation and appends one row per candidate, tagging each row with
 * its exchanger object. The overridden members supply counterflow-specific values for the base
 * form: an initial width, two switches turned off, a label, the default efficiency range and a
 * search context id.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace CalvoNor.Net
{
    internal class frmGegenstromTypSuche : frmTypSuche
    {
        /// <summary>
        /// The exchanger being searched for; its bypass and series decide the column layout and
        /// which recovery figure each row shows.
        /// </summary>
        private readonly Gegenstrom m_Gegenstrom;
        private readonly IProduktContext m_Context;

        /// <summary>
        /// Passes aluminium as block material to the base form; the context is kept for error texts
        /// and the search id.
        /// </summary>
        public frmGegenstromTypSuche(Gegenstrom gegenstrom, EnvironmentMode environmentMode, IProduktContext context, 
            string verwendeterFall, UnitSystemManager unitSystemManager)
            : base(environmentMode, context, verwendeterFall, unitSystemManager, PlattentauscherTypen.Blockmaterial.Aluminium)
        {
            m_Context = context;
            m_Gegenstrom = gegenstrom;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (m_Gegenstrom.Bypass.MitBypass)
            {
                // A bypass adds text to column 1, so that column is widened by 30 on load.
                Resultate.Columns[1].Width += 30;
            }

            // Überschrift für CV-Typen anpassen
            if (m_Gegenstrom.GegenstromTyp.Baureihe == GegenstromTypen.Baureihe.CV)
            {
                // For the CV series, column 2 shows the moisture recovery ratio instead, and the
                // rows pick the matching value using the same test.
                Resultate.Columns[2].Text = HoleTextMitEinheit("Plattentauscher.Suchergebnis.Rückfeuchtzahl", "%");
            }
        }

        protected override void ErgebnisseBerechnenUndAnzeigen(SuchEinstellungen suchEinstellungen)
        {
            // Clears any earlier message before a new run.
            MeldungAusgeben(null);
            List<Gegenstrom> ergebnisse = null;
            try
            {
                ergebnisse = GegenstromBerechnungen.BerechneMöglicheTauscher(m_Gegenstrom, EnvironmentMode, suchEinstellungen);
            }
            catch (WinpolyException ex)
            {
                // On a calculation error the message is shown in the current unit system and no
                // rows are added.
                MeldungAusgeben(ex.GetSpecificMessage(m_Context.UnitSystemManager));
                return;
            }

            // A null or empty result adds no rows.
            if (ergebnisse != null && ergebnisse.Count > 0)
            {
                foreach (var tauscher in ergebnisse)
                {
                    var typ = tauscher.ProduktTypOhneBypass;
                    string bypassTyp;
                    if (tauscher.Bypass.MitBypass)
                    {
                        if (tauscher.Bypass.OhneBlech)
                        {
                            // Without a plate, the bypass is described by its width with unit;
                            // otherwise it is described by the type text derived from width and
                            // plate arrangement.
                            bypassTyp = UnitSystemManager.ConvertToDisplayText(PhysicalQuantityType.Length, (double)tauscher.BypassBreite, appendUnit: true, addExtraPrecision: 0);
                        }
                        else
                        {
                            bypassTyp = tauscher.Bypass.HoleBypassTyp(tauscher.BypassBreite, tauscher.Plattenanordnung);
                        }
                    }
                    else
                    {
                        bypassTyp = TextService.Get("Plattentauscher.Ausdruck.Nein");
                    }

                    // Both ratios arrive as fractions and are shown as percentages with one
                    // decimal in the current culture, so 0.8234 gives 82.3. The series test uses
                    // the searched exchanger, so every row matches the column 2 heading.
                    string rueckfeuchtezahl = m_Gegenstrom.GegenstromTyp.Baureihe == GegenstromTypen.Baureihe.CV ? (tauscher.ErgebnisAussenluftRückfeuchtezahl * 100).ToString("###0.0") : (tauscher.ErgebnisAussenluftRückwärmezahlFeucht * 100).ToString("###0.0");
                    string rueckwaermezahlTrocken = (tauscher.ErgebnisAussenluftRückwärmezahlTrocken * 100).ToString("###0.0");

                    string austrittAussenluftTemperatur = UnitSystemManager.ConvertToDisplayText(PhysicalQuantityType.Temperature, tauscher.AustrittAussenluftTemperatur, appendUnit: false, addExtraPrecision: 0);

                    // For nominal volume the standard pressure losses are shown; otherwise the
                    // calculated ones are shown.
                    bool nennVolumen = tauscher.StromTyp == AllgemeineTypen.VolumenstromTyp.NennVolumen;

                    string abluftDruckverlust = UnitSystemManager.ConvertToDisplayText(PhysicalQuantityType.PressureLoss, nennVolumen ? tauscher.ErgebnisAbluftStandardDruckverlust : tauscher.ErgebnisAbluftDruckverlust, appendUnit: false, addExtraPrecision: 0);
                    string aussenluftDruckverlust = UnitSystemManager.ConvertToDisplayText(PhysicalQuantityType.PressureLoss, nennVolumen ? tauscher.ErgebnisAussenluftStandardDruckverlust : tauscher.ErgebnisAussenluftDruckverlust, appendUnit: false, addExtraPrecision: 0);


                    string leistung = UnitSystemManager.ConvertToDisplayText(PhysicalQuantityType.Power, tauscher.ErgebnisAussenluftLeistung, appendUnit: false, addExtraPrecision: 0);


                    string preistext = "";
                    // A missing price shows as ---; otherwise the row shows the currency, a space
                    // and the price rounded to a whole number, so 1234.6 becomes 1235.
                    if (!tauscher.Preis.HasValue)
                        preistext = "---";
                    else
                        preistext = tauscher.Währung + " " + tauscher.Preis.Value.ToString("####0");

                    // Nine entries common to both modes; the mode-specific ones are appended
                    // below.
                    var elemente = new List<string> { typ, bypassTyp, rueckfeuchtezahl, rueckwaermezahlTrocken, austrittAussenluftTemperatur, abluftDruckverlust, aussenluftDruckverlust, leistung, preistext };

                    // Standard mode appends two values and AHRI one, so a row has eleven or ten
                    // entries. The columns must follow this order.
                    if (EnvironmentMode == EnvironmentMode.Standard)
                    {
                        string thermischeEffizienzErP2018 = HoleFormatierteErPEffizienz(tauscher.ErgebnisAussenluftThermischeEffizienzErp2018, tauscher.ErgebnisAussenluftIstErp2018Erfüllt);
                        string hKlasseEffizienz = HoleFormatierteHKlasseEffizienz(tauscher.ErgebnisAussenluftLeistungsEffizienz, tauscher.ErgebnisAussenluftHKlasse);

                        elemente.Add(thermischeEffizienzErP2018);
                        elemente.Add(hKlasseEffizienz);
                    }
                    else
                    {
                        var totaleWirkungsgrad = (tauscher.ErgebnisAussenluftTotalEffektivität * 100).ToString("###0.0");
                        elemente.Add(totaleWirkungsgrad);
                    }

                    // The exchanger is stored in Tag so that a selected row leads back to its full
                    // result.
                    var lvItem = new ListViewItem(elemente.ToArray()) { Tag = tauscher };

                    Resultate.Items.Add(lvItem);
                }
            }
        }

        protected override double? InitBreite
        {
            // A width of 0 or less falls back to 1000, so -5 gives 1000 while 800 stays 800.
            get { return m_Gegenstrom.Breite <= 0 ? 1000 : m_Gegenstrom.Breite; }
        }

        protected override bool MitAULAbkühlungsSpalte
        {
            // Counterflow searches show no outdoor-air cooling column and, below, do not allow a
            // side-by-side arrangement.
            get { return false; }
        }
        protected override bool IstAnordnungNebeneinanderMöglich
        {
            get { return false; }
        }

        protected override string AlternativBezeichnungFürMaxDiagonale
        {
            // The base form's maximum-diagonal label is replaced by a maximum-height text here.
            get { return TextService.Get("GegenstromTauscher.Allgemein.MaximaleHöhe"); }
        }

        protected override void HoleStandardWirkungsgradBereich(out double von, out double bis)
        {
            // The default efficiency filter for counterflow exchangers spans 60 to 100.
            von = 60;
            bis = 100;
        }

        protected override string HoleSuchContextId()
        {
            // The id joins the form id, formatted with the invariant culture so its digits do not
            // vary with locale, and the product name id with an underscore, so 3 and NameId "abc"
            // give "3_abc".
            return m_Context.FormularId.ToString(CultureInfo.InvariantCulture) + "_" + m_Context.Produkt.ProduktBeschreibung.NameId;
        }
    }
}
