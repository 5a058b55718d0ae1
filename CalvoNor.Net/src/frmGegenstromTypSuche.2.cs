/*
 * A search form for Gegenstrom exchangers, built on the shared frmTypSuche. On load it adapts two
 * result columns. When a search runs, it asks GegenstromBerechnungen for candidates and adds one
 * list row per candidate, keeping the candidate object in the row's Tag. The overrides feed the
 * base form fixed choices: no cooling column, no side-by-side arrangement, a maximum height label,
 * a 60 to 100 default efficiency range and a context id taken from the product context.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Globalization;

namespace CalvoNor.Net
{
    class frmGegenstromTypSuche : frmTypSuche
    {
        private readonly Gegenstrom m_Gegenstrom;
        private readonly IProduktContext m_Context;

        public frmGegenstromTypSuche(Gegenstrom gegenstrom, IProduktContext context, string verwendeterFall, UnitSystemManager unitSystemManager)
            : base(context, verwendeterFall, unitSystemManager)
        {
            m_Context = context;
            m_Gegenstrom = gegenstrom;
        }

        protected override void OnLoad(EventArgs e)
        {
            // Base loading runs first, then the existing columns are adjusted; column 1 holds the
            // bypass text and column 2 the first recovery value of each row built below.
            base.OnLoad(e);

            if (m_Gegenstrom.Bypass.MitBypass)
            {
                this.Resultate.Columns[1].Width += 30;
            }

            // The check uses the form's own Gegenstrom, the same one that decides whether rows
            // show the moisture recovery figure or the wet heat recovery figure.
            if (m_Gegenstrom.GegenstromTyp.Baureihe == GegenstromTypen.Baureihe.CV)
            {
                this.Resultate.Columns[2].Text = this.HoleTextMitEinheit("Plattentauscher.Suchergebnis.Rückfeuchtzahl", "%");
            }
        }

        protected override void ErgebnisseBerechnenUndAnzeigen(SuchEinstellungen suchEinstellungen)
        {
            List<Gegenstrom> typen = null;

            try
            {
                // On WinpolyException the message is shown as a warning and the method returns
                // without adding any row; other exceptions are not caught here.
                typen = GegenstromBerechnungen.BerechneMöglicheTauscher(this.m_Gegenstrom, suchEinstellungen);
            }
            catch (WinpolyException ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.GetSpecificMessage(m_Context.UnitSystemManager), "Winpoly.Net", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }


            if (typen != null && typen.Count > 0)
            {
                foreach (Gegenstrom weitererTyp in typen)
                {
                    string typbezeichnung = weitererTyp.ProduktTypOhneBypass;
                    string bypass;
                    if (weitererTyp.Bypass.MitBypass)
                    {
                        // When OhneBlech is false the bypass type text is shown; otherwise the
                        // bypass width is shown as a display length, which needs BypassBreite to
                        // have a value.
                        if (!weitererTyp.Bypass.OhneBlech)
                        {
                            bypass = weitererTyp.Bypass.HoleBypassTyp(weitererTyp.BypassBreite, weitererTyp.Plattenanordnung);
                        }
                        else
                        {
                            bypass = this.UnitSystemManager.ConvertToDisplayText(PhysicalQuantityType.Length, weitererTyp.BypassBreite.Value, true, 0);
                        }
                    }
                    else
                    {
                        bypass = TextService.Get("Plattentauscher.Ausdruck.Nein");
                    }

                    // Ratios are fractions scaled to percent with one decimal, so 0.8234 gives
                    // 82.3.
                    string rww = (m_Gegenstrom.GegenstromTyp.Baureihe == GegenstromTypen.Baureihe.CV) ? (weitererTyp.ErgebnisAussenluftRückfeuchtezahl * 100.0).ToString("###0.0") : (weitererTyp.ErgebnisAussenluftRückwärmezahlFeucht * 100.0).ToString("###0.0");
                    string rwt = (weitererTyp.ErgebnisAussenluftRückwärmezahlTrocken * 100.0).ToString("###0.0");
                    string taul = this.UnitSystemManager.ConvertToDisplayText(PhysicalQuantityType.Temperature, weitererTyp.AustrittAussenluftTemperatur, false, 0);

                    // For nominal volume flow the standard pressure losses are shown; otherwise
                    // the calculated ones are used.
                    bool istNennVolumenstrom = (weitererTyp.StromTyp == AllgemeineTypen.VolumenstromTyp.NennVolumen);
                    string pAB = this.UnitSystemManager.ConvertToDisplayText(PhysicalQuantityType.PressureLoss, istNennVolumenstrom ? weitererTyp.ErgebnisAbluftStandardDruckverlust : weitererTyp.ErgebnisAbluftDruckverlust, false, 0);
                    string pAU = this.UnitSystemManager.ConvertToDisplayText(PhysicalQuantityType.PressureLoss, istNennVolumenstrom ? weitererTyp.ErgebnisAussenluftStandardDruckverlust : weitererTyp.ErgebnisAussenluftDruckverlust, false, 0);
                    string p = this.UnitSystemManager.ConvertToDisplayText(PhysicalQuantityType.Power, weitererTyp.ErgebnisAussenluftLeistung, false, 0);
                    string preis = "";
                    // A missing price shows ---; otherwise the currency, a space and the price
                    // rounded to whole units, so 1234.6 in EUR gives EUR 1235.
                    if (!weitererTyp.Preis.HasValue)
                    {
                        preis = "---";
                    }
                    else
                    {
                        preis = weitererTyp.Währung + " " + weitererTyp.Preis.Value.ToString("####0");
                    }

                    // The order of these nine texts must match the list's column order.
                    List<string> zeile = new List<string>(new string[] { typbezeichnung, bypass, rww, rwt, taul, pAB, pAU, p, preis });
                    ListViewItem li = new ListViewItem(zeile.ToArray());
                    // The candidate object is kept in Tag so that a selected row can be mapped
                    // back to its Gegenstrom.
                    li.Tag = weitererTyp;
                    this.Resultate.Items.Add(li);
                }
            }
        }

        protected override double? InitBreite
        {
            get
            {
                // A width of zero or below means none, so the base form receives null instead of
                // 0.
                return (m_Gegenstrom.Breite > 0.0) ? m_Gegenstrom.Breite : (double?)null;
            }
        }

        protected override bool MitAULAbkühlungsSpalte
        {
            get { return false; }
        }

        protected override bool IstAnordnungNebeneinanderMöglich
        {
            get { return false; }
        }

        protected override string AlternativBezeichnungFürMaxDiagonale
        {
            get { return TextService.Get("GegenstromTauscher.Allgemein.MaximaleHöhe"); }
        }

        protected override void HoleStandardWirkungsgradBereich(out double von, out double bis)
        {
            von = 60.0;
            bis = 100.0;
        }

        protected override string HoleSuchContextId()
        {
            // Built with the invariant culture so the id does not change with regional settings;
            // form id 7 and name id X give 7_X.
            return m_Context.FormularId.ToString(CultureInfo.InvariantCulture) + "_" + m_Context.Produkt.ProduktBeschreibung.NameId;
        }
    }
}
