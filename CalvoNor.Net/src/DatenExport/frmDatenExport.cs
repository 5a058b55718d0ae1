/*
 * Builds a window that tabulates heat-exchanger results over a range of one chosen input quantity
 * and copies the table to the clipboard as both tab-separated and CSV text. The user picks a model
 * strategy, ranges of plate gaps, edge lengths and widths, an x quantity with from/to/step, and a
 * y quantity. Berechnen turns each x value into a gap velocity through
 * BerechneSpaltGeschwindigkeitBeiX and asks the strategy for the y value at that velocity. The
 * selected strategy in m_DatenExportStrategy is shared state: cbTyp_SelectedIndexChanged sets it,
 * the Update…Box methods fill the range boxes from it, and ÜbernehmeEintrittswerte writes the
 * entry conditions into it before any row is computed. The global
 * AllgemeineParameter.GrenzenDeaktivieren flag is switched on while the window is open and off
 * when it closes, and the inputs are saved on close and restored on open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CalvoNor.Net._Core.DatenExport;

namespace CalvoNor.Net.DatenExport
{
    internal class frmDatenExport : Form
    {
        /// <summary>
        /// Master table of every exportable quantity with its display text; its order is the order
        /// shown in both axis dropdowns. HoleGrössenEintrag and the axis filters return these very
        /// instances, so selecting one by reference in a combo box works.
        /// </summary>
        private static readonly List<DatenExportGrösseEintrag> m_AlleDatenExportGrösseEinträge = new List
            <DatenExportGrösseEintrag>(new[]
                {
                    new DatenExportGrösseEintrag("Druckverlust [Pa]", DatenExportGrösseTypen.Druckverlust),
                    new DatenExportGrösseEintrag("Std.-Druckverlust [Pa]", DatenExportGrösseTypen.StdDruckverlust),
                    new DatenExportGrösseEintrag("Anströmgeschw. [m/s]", DatenExportGrösseTypen.Anströmgeschwindigkeit),
                    new DatenExportGrösseEintrag("Std.-Anströmgeschw. [m/s]", DatenExportGrösseTypen.StdAnströmgeschwindigkeit),
                    new DatenExportGrösseEintrag("Spaltgeschw. [m/s]", DatenExportGrösseTypen.Spaltgeschwindigkeit),
                    new DatenExportGrösseEintrag("Std.-Spaltgeschw. [m/s]", DatenExportGrösseTypen.StdSpaltgeschwindigkeit),
                    new DatenExportGrösseEintrag("Betriebsvolumen [m3/h]", DatenExportGrösseTypen.Betriebsvolumen),
                    new DatenExportGrösseEintrag("Nennvolumen [m3/h]", DatenExportGrösseTypen.Nennvolumen),
                    new DatenExportGrösseEintrag("Massenstrom [kg/s]", DatenExportGrösseTypen.MassenstromProSekunde),
                    new DatenExportGrösseEintrag("Massenstrom [kg/h]", DatenExportGrösseTypen.MassenstromProStunde),
                    new DatenExportGrösseEintrag("RWZ (trocken)", DatenExportGrösseTypen.RWZTrocken),
                    new DatenExportGrösseEintrag("RWZ (feucht)", DatenExportGrösseTypen.RWZFeucht),
                    new DatenExportGrösseEintrag("Rückfeuchtzahl", DatenExportGrösseTypen.Rückfeuchtzahl),
                    new DatenExportGrösseEintrag("Rückfeuchtzahl W-Kurve", DatenExportGrösseTypen.RückfeuchtzahlWinterKurve),
                    new DatenExportGrösseEintrag("Rückfeuchtzahl S-Kurve", DatenExportGrösseTypen.RückfeuchtzahlSommerKurve),
                    new DatenExportGrösseEintrag("k-Wert", DatenExportGrösseTypen.KWert),
                    new DatenExportGrösseEintrag("Druckverlusterhöhung [Pa]", DatenExportGrösseTypen.DruckverlustErhöhung),
                });

        /// <summary>
        /// Strategy for the model currently chosen in cbTyp; null until cbTyp_SelectedIndexChanged
        /// finds a matching name, and Berechnen does nothing while it is null.
        /// </summary>
        private DatenExportStrategy m_DatenExportStrategy;
        /// <summary>
        /// Every selectable model strategy; cbTyp lists their Name values in this order, and
        /// cbTyp_SelectedIndexChanged finds the active one by comparing names.
        /// </summary>
        private readonly List<DatenExportStrategy> m_UnterstützteModelle;

        /// <summary>
        /// Quantities allowed as the independent x variable: the master list minus the quantities
        /// that only come out at the end of the calculation chain, since they cannot be converted
        /// back into a gap velocity.
        /// </summary>
        private static IEnumerable<DatenExportGrösseEintrag> HoleEinträgeFürXAchse()
        {
            // Works on a copy, so the removals below leave the static master list intact for the
            // other axis and for HoleGrössenEintrag.
            var result = new List<DatenExportGrösseEintrag>(m_AlleDatenExportGrösseEinträge);
            foreach (var datenExportGrösseEintrag in m_AlleDatenExportGrösseEinträge)
            {
                //Achtung: Die Hierarchie der Berechnungen sieht aufwärts wie folgt aus
                //- Rückfeuchtzahl
                //- Spaltgeschwindigkeit
                //- Druckverlust (oder Volumen-/MassenstromEigenschaft)
                //- Kantenlänge und Plattenabstand
                //- Mittlere Breite zwischen Zu- Ableitung


                //Deshalb dürfen nicht benutzt werden:
                //- Konkrete RWZ-Werte
                //- Konkrete Rückfeuchtzahlen
                //- KWert
                //- Druckverlusterhöhung

                if (datenExportGrösseEintrag.TypedValue == DatenExportGrösseTypen.RWZFeucht ||
                    datenExportGrösseEintrag.TypedValue == DatenExportGrösseTypen.RWZTrocken ||
                    datenExportGrösseEintrag.TypedValue == DatenExportGrösseTypen.Rückfeuchtzahl ||
                    datenExportGrösseEintrag.TypedValue == DatenExportGrösseTypen.RückfeuchtzahlWinterKurve ||
                    datenExportGrösseEintrag.TypedValue == DatenExportGrösseTypen.RückfeuchtzahlSommerKurve ||
                    datenExportGrösseEintrag.TypedValue == DatenExportGrösseTypen.KWert ||
                    datenExportGrösseEintrag.TypedValue == DatenExportGrösseTypen.DruckverlustErhöhung)
                {
                    // Removing by instance is possible because result was copied from the same
                    // list being iterated; iterating the master list rather than result avoids
                    // modifying the collection that is being enumerated.
                    result.Remove(datenExportGrösseEintrag);
                }
            }

            // Leaves 10 of the 17 entries: pressure drops, velocities, volumes and mass flows.
            return result;
        }
        /// <summary>
        /// Quantities allowed as the dependent y variable: everything except the approach and gap
        /// velocities, which are only inputs to the calculation in Berechnen(int, int, …).
        /// </summary>
        private static IEnumerable<DatenExportGrösseEintrag> HoleEinträgeFürYAchse()
        {
            var result = new List<DatenExportGrösseEintrag>(m_AlleDatenExportGrösseEinträge);
            foreach (var datenExportGrösseEintrag in m_AlleDatenExportGrösseEinträge)
            {
                //Achtung: Die Hierarchie der Berechnungen sieht aufwärts wie folgt aus
                //- Rückfeuchtzahl ODER Spaltgeschwindigkeit
                //- Druckverlust 
                //- Kantenlänge und Plattenabstand
                //- Mittlere Breite zwischen Zu- Ableitung

                //Deshalb dürfen nicht benutzt werden:
                //- Anströmgeschwindigkeiten
                //- Spaltgeschwindigkeiten

                if (datenExportGrösseEintrag.TypedValue == DatenExportGrösseTypen.Anströmgeschwindigkeit ||
                    datenExportGrösseEintrag.TypedValue == DatenExportGrösseTypen.StdAnströmgeschwindigkeit ||
                    datenExportGrösseEintrag.TypedValue == DatenExportGrösseTypen.Spaltgeschwindigkeit ||
                    datenExportGrösseEintrag.TypedValue == DatenExportGrösseTypen.StdSpaltgeschwindigkeit)
                {
                    // Same copy-then-remove pattern as the x-axis filter; 13 of the 17 entries
                    // remain.
                    result.Remove(datenExportGrösseEintrag);
                }
            }

            // The four removed velocity entries are also missing from the y switch in
            // Berechnen(int, int, …), which would hit its default branch for them.
            return result;
        }

        /// <summary>
        /// initialMode only decides whether the AHRI radio button starts checked; the Standard
        /// button is already checked by the designer.
        /// </summary>
        public frmDatenExport(EnvironmentMode initialMode)
        {

            // Switched on before any strategy is built or any calculation runs, and switched back
            // off in OnClosing, so the lifted limits apply only while this window is open.
            AllgemeineParameter.GrenzenDeaktivieren = true;

            m_UnterstützteModelle = new List<DatenExportStrategy>();
            // Four PWT variants are added, then three counter-flow series; the cbTyp entries
            // follow this order, so index 0 below selects the first PWT strategy.
            m_UnterstützteModelle.Add(new PWTDatenExportStrategy(PWTDatenExportTyp.AN));
            m_UnterstützteModelle.Add(new PWTDatenExportStrategy(PWTDatenExportTyp.CA));
            m_UnterstützteModelle.Add(new PWTDatenExportStrategy(PWTDatenExportTyp.VB));
            m_UnterstützteModelle.Add(new PWTDatenExportStrategy(PWTDatenExportTyp.PP));
            // The two numeric constructor arguments are passed unchanged to each counter-flow
            // strategy.
            m_UnterstützteModelle.Add(new GegenstromDatenExportStrategy(GegenstromTypen.Baureihe.CR, -12, 22));
            m_UnterstützteModelle.Add(new GegenstromDatenExportStrategy(GegenstromTypen.Baureihe.CV, -12, 22));
            m_UnterstützteModelle.Add(new GegenstromDatenExportStrategy(GegenstromTypen.Baureihe.CK, -12, 22));

            // Must run before any control is touched below; the defaults set afterwards replace
            // several designer texts, e.g. txtXVon goes from "50" to 0.5.
            InitializeComponent();
            if (initialMode == EnvironmentMode.AHRI)
            {
                this.radioButtonAHRI.Checked = true;
            }
            foreach (var datenExportStrategy in m_UnterstützteModelle)
            {
                cbTyp.Items.Add(datenExportStrategy.Name);
            }
            // Setting the index raises cbTyp_SelectedIndexChanged, which assigns
            // m_DatenExportStrategy and fills the plate-gap and edge-length boxes, replacing the
            // item lists set up in the designer.
            cbTyp.SelectedIndex = 0;
            this.cbXAchse.DataSource = HoleEinträgeFürXAchse();
            this.cbYAchse.DataSource = HoleEinträgeFürYAchse();

            // Works because both filtered lists hold the same instances that HoleGrössenEintrag
            // returns from the master table.
            this.cbXAchse.SelectedItem = HoleGrössenEintrag(DatenExportGrösseTypen.Anströmgeschwindigkeit);
            this.cbYAchse.SelectedItem = HoleGrössenEintrag(DatenExportGrösseTypen.RWZTrocken);

            // The two handlers keep height and air pressure consistent: leaving one box recomputes
            // the other.
            this.txtLuftdruck.LostFocus += new System.EventHandler(this.txtLuftdruck_LostFocus);
            this.txtHöheÜberMeer.LostFocus += new System.EventHandler(this.txtHöheÜberMeer_LostFocus);

            // Defaults give x = 0.5 to 9 in steps of 0.5, i.e. 18 columns; culture formatting
            // matches the culture-based parsing in HoleXWerte.
            txtXVon.Text = 0.5.ToString(CultureInfo.CurrentCulture);
            txtXBis.Text = 9.ToString(CultureInfo.CurrentCulture);
            txtXSchrittWeite.Text = 0.5.ToString(CultureInfo.CurrentCulture);

            txtAULTemperatur.Text = 5.ToString(CultureInfo.CurrentCulture);
            txtABLTemperatur.Text = 25.ToString(CultureInfo.CurrentCulture);
            txtAULRelFeuchte.Text = 0.ToString(CultureInfo.CurrentCulture);
            txtABLRelFeuchte.Text = 0.ToString(CultureInfo.CurrentCulture);
            // The flag is true at this point, so the box starts checked; its CheckedChanged
            // handler writes the same value back.
            cbGrenzenDeaktivieren.Checked = AllgemeineParameter.GrenzenDeaktivieren;
            // Runs last so saved settings override all defaults set above; if nothing is stored
            // the defaults stay.
            EinstellungenLaden();
        }

        /// <summary>
        /// Resets the global limit flag before the base handling, then persists the current inputs
        /// for the next opening.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            AllgemeineParameter.GrenzenDeaktivieren = false;
            base.OnClosing(e);
            EinstellungenSpeichern();
        }

        /// <summary>
        /// Linear search of the master table by enum value; NotSupportedException would be thrown
        /// only for a value that has no entry in the table.
        /// </summary>
        private DatenExportGrösseEintrag HoleGrössenEintrag(DatenExportGrösseTypen datenExportGrösseTypen)
        {
            foreach (var grösseEintrag in m_AlleDatenExportGrösseEinträge)
            {
                if (grösseEintrag.TypedValue == datenExportGrösseTypen)
                {
                    return grösseEintrag;
                }
            }
            throw new NotSupportedException();
        }

        /// <summary>
        /// Any exception from the calculation, including parse errors from the x range boxes, is
        /// shown to the user instead of escaping the event.
        /// </summary>
        private void buttonInZwischenablage_Click(object sender, EventArgs e)
        {
            try
            {
                Berechnen();
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, "Fehler: " + exception.Message, "FEHLER");
            }
        }

        /// <summary>
        /// Does nothing until a type is selected; parse errors from the x range or the box texts
        /// reach buttonInZwischenablage_Click as exceptions.
        /// </summary>
        private void Berechnen()
        {
            // No strategy means no matching type is selected; the click is silently ignored.
            if (m_DatenExportStrategy == null)
            {
                return;
            }
            // Plate gaps and edge lengths come from the range boxes; the x values come from the
            // from/to/step text boxes.
            IEnumerable<int> plattenabstände = this.HolePlattenAbstände();
            IEnumerable<int> kantenlängen = this.HoleKantenlängen();
            IEnumerable<double> xWerte = this.HoleXWerte();

            var datenreihen = new List<List<string>>();

            var zeile0 = new List<string>();

            // The top-left cell names both axes, e.g. "(Anströmgeschw. [m/s]; RWZ (trocken))".
            zeile0.Add(HoleDatenbeschriftung());

            var grösseEintrag = (DatenExportGrösseEintrag)cbXAchse.SelectedItem;

            foreach (var xWert in xWerte)
            {
                // The x header values are rounded with the x quantity's decimal count, so 0.5
                // shows as 0.5 for velocities but as 0 for a pressure drop.
                int nachkommastellen = HoleNachkommastellen(grösseEintrag.TypedValue);
                zeile0.Add(Math.Round(xWert, nachkommastellen).ToString(CultureInfo.CurrentCulture));
            }

            // The header row is complete before the widths are parsed; if the width text is
            // invalid the method returns after HoleEingegebeneBreiten has shown its own message,
            // and nothing reaches the clipboard.
            datenreihen.Add(zeile0);

            IEnumerable<double> eingegebneBreiten = this.HoleEingegebeneBreiten();
            if (eingegebneBreiten == null)
            {
                return;
            }
            // Entry conditions must be in the strategy before the first row, because every
            // strategy calculation below reads them.
            if (!ÜbernehmeEintrittswerte())
            {
                MessageBox.Show(this, "Fehler bei den Eintrittswerten", "FEHLER");
                return;
            }
            // Every width produces a full block of rows over all plate-gap/edge combinations, so
            // rows are grouped by width first.
            foreach (var eingegebneBreite in eingegebneBreiten)
            {
                //Aktive Breite zur Verfüg stellen
                double eingegebneBreite1 = eingegebneBreite;
                try
                {
                    // The cursor is reset in finally, so an exception reaching buttonInZwischenablage_Click does
                    // not leave the wait cursor.
                    Cursor = Cursors.WaitCursor;

                    if (m_DatenExportStrategy is GegenstromDatenExportStrategy)
                    {
                        //Hier sind die Kanten die äussere Iteration
                        // -> die Reihenfolge stimmt überein, so wie der Katalog die Einheiten sortiert.

                        foreach (var kante in kantenlängen)
                        {
                            foreach (var abstand in plattenabstände)
                            {
                                // The same width is passed twice: once for the type key and the
                                // floor deduction, once as the starting value of the width used in
                                // the calculations.
                                var zeile = Berechnen(abstand, kante, xWerte, eingegebneBreite, eingegebneBreite1);
                                // A null row means the strategy rejects this gap/edge combination;
                                // it is left out rather than written as an empty line.
                                if (zeile != null)
                                {
                                    datenreihen.Add(zeile);
                                }
                            }
                        }
                    }
                    else
                    {
                        //Hier sind die Plattenabstände die äussere Iteration
                        // -> die Reihenfolge stimmt überein, so wie der Katalog die Einheiten sortiert.

                        foreach (var abstand in plattenabstände)
                        {
                            foreach (var kante in kantenlängen)
                            {
                                var zeile = Berechnen(abstand, kante, xWerte, eingegebneBreite, eingegebneBreite1);
                                if (zeile != null)
                                {
                                    datenreihen.Add(zeile);
                                }
                            }
                        }
                    }
                }
                finally
                {
                    Cursor = Cursors.Default;
                }
            }

            var builderCsv = new StringBuilder();
            var builderTab = new StringBuilder();

            // First output line: program version and the selected calculation mode.
            string loggingText = "Winpoly.Net V" + AppUpdaterUtilities.GetApplicationVersion() + " " + HoleEnvironmentMode().ToString() + Environment.NewLine;

            builderCsv.Append(loggingText);
            builderTab.Append(loggingText);

            // Second line echoes the entered conditions as typed, so a pasted table records what
            // it was computed for.
            string environmentData = HoleUmgebungsdaten() +Environment.NewLine;

            builderCsv.Append(environmentData);
            builderTab.Append(environmentData);


            foreach (var data in datenreihen)
            {
                for (int i = 0; i < data.Count; i++)
                {
                    var dataElement = data[i];
                    builderCsv.Append(dataElement);
                    builderTab.Append(dataElement);

                    if (i < data.Count - 1)
                    {
                        // builderCsv gets the culture's list separator and builderTab the
                        // tab.
                        builderCsv.Append(CultureInfo.CurrentCulture.TextInfo.ListSeparator);
                        builderTab.Append('\t');
                    }
                }
                builderCsv.Append(Environment.NewLine);
                builderTab.Append(Environment.NewLine);
            }

            // Both renderings of the same table are handed over together: the tab-separated text
            // first, the CSV text second.
            ClipbardUtilities.SetToClipboard(builderTab.ToString(), builderCsv.ToString());
        }

        /// <summary>
        /// Uses the raw box texts rather than parsed values, so the line shows exactly what the
        /// user typed, e.g. "AUL: t=5°C; phi=0%  |  ABL: t=25°C; …".
        /// </summary>
        private string HoleUmgebungsdaten()
        {
            var builder = new StringBuilder();
            builder.Append("AUL: t=" + txtAULTemperatur.Text + "°C; ");
            builder.Append("phi=" + txtAULRelFeuchte.Text + "%  |  ");
            builder.Append("ABL: t=" + txtABLTemperatur.Text + "°C; ");
            builder.Append("phi=" + txtABLRelFeuchte.Text + "%  |  ");
            builder.Append("R=" + txtR.Text + "; ");
            builder.Append("H=" + txtHöheÜberMeer.Text + "m; ");
            builder.Append("p(H)=" + txtLuftdruck.Text + "hPa; ");
            builder.Append("Ref=" + (optABL.Checked ? "ABL" : "AUL"));
            return builder.ToString();
        }

        /// <summary>
        /// Builds one output row for a gap/edge/width combination: the type key followed by one y
        /// value per x value, or null if the strategy says the combination is not possible.
        /// </summary>
        private List<string> Berechnen(int abstand, int kante, IEnumerable<double> xWerte, double breite,
            double eingegebneBreite)
        {
            if (!m_DatenExportStrategy.IstTypMöglich(abstand, kante))
            {
                return null;
            }

            // Width used in the calculations; for strategies that take the total width, the
            // deduction for the end plates is subtracted first, e.g. 500 minus a deduction of 20
            // gives 480.
            double aktiveBreite = eingegebneBreite;
            if (m_DatenExportStrategy.BreitenEingabeMethode == BreitenEingabeMethode.Breite)
            {
                aktiveBreite -= m_DatenExportStrategy.HoleAbzugFürBöden(abstand, kante, breite);
            }


            var zeile = new List<string>();
            // The type key is built from the entered width, not the reduced one, so the label
            // matches what the user typed.
            string typSchlüssel = m_DatenExportStrategy.HoleTypSchlüssel(abstand, kante, breite);
            zeile.Add(typSchlüssel);

            var yGrösseEintrag = (DatenExportGrösseEintrag)cbYAchse.SelectedItem;
            // Decimal places are looked up once per row from the y quantity, since every cell in
            // the row has the same unit.
            int nachkommastellen = HoleNachkommastellen(yGrösseEintrag.TypedValue);

            foreach (var x in xWerte)
            {
                double? yWert = null;
                try
                {
                    // Every y quantity is computed from a gap velocity, so x is first converted to
                    // one according to the x quantity.
                    double spaltGeschwindigkeit = this.BerechneSpaltGeschwindigkeitBeiX(abstand, kante, aktiveBreite, x);

                    var grösseEintrag = (DatenExportGrösseEintrag)cbYAchse.SelectedItem;
                    switch (grösseEintrag.TypedValue)
                    {
                        case DatenExportGrösseTypen.Druckverlust:
                            yWert = m_DatenExportStrategy.BerechneDruckverlust(abstand, kante, aktiveBreite, spaltGeschwindigkeit, false, HoleEnvironmentMode());
                            break;
                        case DatenExportGrösseTypen.StdDruckverlust:
                            yWert = m_DatenExportStrategy.BerechneDruckverlust(abstand, kante, aktiveBreite, spaltGeschwindigkeit, true, HoleEnvironmentMode());
                            break;
                        case DatenExportGrösseTypen.Betriebsvolumen:
                            {
                                double massenstrom = m_DatenExportStrategy.BerechneMassenstrom(abstand, kante, spaltGeschwindigkeit, aktiveBreite);
                                double luftstromDichte = m_DatenExportStrategy.HoleEffektiveLuftstromDichte();
                                // Mass flow per second scaled to per hour and divided by the
                                // operating density gives an operating volume flow in m3/h.
                                yWert = (massenstrom * Constants.HourToSeconds) / luftstromDichte;
                            }
                            break;
                        case DatenExportGrösseTypen.Nennvolumen:
                            {
                                double massenstrom = m_DatenExportStrategy.BerechneMassenstrom(abstand, kante, spaltGeschwindigkeit, aktiveBreite);

                                // The nominal volume uses the standard density at the entered
                                // height instead of the operating density.
                                double standardDichte = HXFormeln.BerechneNennvolumenDichte(m_DatenExportStrategy.HöheÜberMeer);
                                yWert = (massenstrom * Constants.HourToSeconds) / standardDichte;
                            }
                            break;
                        case DatenExportGrösseTypen.MassenstromProSekunde:
                            yWert = m_DatenExportStrategy.BerechneMassenstrom(abstand, kante, spaltGeschwindigkeit, aktiveBreite);
                            break;
                        case DatenExportGrösseTypen.MassenstromProStunde:
                            // Mass flow per second converted to per hour with the same factor used
                            // for the volume flows.
                            yWert = m_DatenExportStrategy.BerechneMassenstrom(abstand, kante, spaltGeschwindigkeit, aktiveBreite) * Constants.HourToSeconds;
                            break;
                        case DatenExportGrösseTypen.RWZTrocken:
                            yWert = m_DatenExportStrategy.BerechneTrockenWirkungsgrad(abstand, kante, aktiveBreite, spaltGeschwindigkeit, HoleEnvironmentMode());
                            break;
                        case DatenExportGrösseTypen.RWZFeucht:
                            yWert = m_DatenExportStrategy.BerechneFeuchtWirkungsgrad(abstand, kante, aktiveBreite, spaltGeschwindigkeit, HoleEnvironmentMode());
                            break;
                        case DatenExportGrösseTypen.Rückfeuchtzahl:
                            yWert = m_DatenExportStrategy.BerechneRückfeuchtzahl(abstand, kante, aktiveBreite, spaltGeschwindigkeit, HoleEnvironmentMode());
                            break;
                        case DatenExportGrösseTypen.RückfeuchtzahlWinterKurve:
                            // The last argument picks the curve: false gives the winter curve,
                            // true the summer curve.
                            yWert = m_DatenExportStrategy.BerechneRFZKurvenwert(abstand, kante, aktiveBreite, spaltGeschwindigkeit, false, HoleEnvironmentMode());
                            break;
                        case DatenExportGrösseTypen.RückfeuchtzahlSommerKurve:
                            yWert = m_DatenExportStrategy.BerechneRFZKurvenwert(abstand, kante, aktiveBreite, spaltGeschwindigkeit, true, HoleEnvironmentMode());
                            break;
                        case DatenExportGrösseTypen.KWert:
                            yWert = m_DatenExportStrategy.BerechnekWert(abstand, kante, aktiveBreite, spaltGeschwindigkeit, HoleEnvironmentMode());
                            break;
                        case DatenExportGrösseTypen.DruckverlustErhöhung:
                            yWert = m_DatenExportStrategy.BerechneDruckverlustErhöhung(abstand, kante, aktiveBreite, spaltGeschwindigkeit, HoleEnvironmentMode());
                            break;
                        default:
                            // Reached for the four velocity quantities, which the y-axis list does
                            // not offer.
                            throw new ArgumentOutOfRangeException();
                    }
                }
                catch (Exception)
                {
                }

                if (!yWert.HasValue)
                {
                    // An empty cell keeps the row aligned with the header, so each column stays
                    // under its x value.
                    zeile.Add("");
                }
                else
                {
                    zeile.Add(Math.Round(yWert.Value, nachkommastellen).ToString(CultureInfo.CurrentCulture));
                }
            }
            return zeile;
        }

        /// <summary>
        /// Parses the width box: either one number, or an integer range "von-bis" with an optional
        /// ":step"; without a step, 100 is used.
        /// </summary>
        private IEnumerable<double> HoleEingegebeneBreiten()
        {
            string[] teile = this.txtAktiveBreite.Text.Split(new[] { '-' });
            List<double> result = new List<double>();
            try
            {
                if (teile.Length == 1)
                {
                    // A single value is parsed as a double with the current culture, e.g. "500"
                    // gives [500].
                    result.Add(double.Parse(teile[0]));
                }
                else
                {
                    int schrittweite = 100;
                    int von = int.Parse(teile[0]);
                    string[] bisTeile = teile[1].Split(new[] { ':' });
                    // "100-900:50" gives von 100, bis 900, step 50 and the 17 widths 100, 150, …,
                    // 900; "300-500" gives 300, 400, 500.
                    int bis = bisTeile.Length == 1 ? int.Parse(teile[1]) : int.Parse(bisTeile[0]);
                    if (bisTeile.Length != 1)
                    {
                        schrittweite = int.Parse(bisTeile[1]);
                    }
                    for (int i = von; i <= bis; i += schrittweite)
                    {
                        result.Add(i);
                        // A step of 0 would never advance, so only the start width is kept.
                        if (schrittweite == 0)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any parse failure is reported here and signalled to Berechnen by returning null.
                MessageBox.Show(this, "Fehler bei Eingabe Aktive Breite", "FEHLER");
                return null;
            }
            return result;
        }

        private string HoleDatenbeschriftung()
        {
            return "(" + cbXAchse.Text + "; " + cbYAchse.Text + ")";
        }

        /// <summary>
        /// Converts an x value of the selected x quantity into the gap velocity that all strategy
        /// calculations take as input.
        /// </summary>
        private double BerechneSpaltGeschwindigkeitBeiX(int abstandTyp, int kante, double aktiveBreite, double x)
        {

            var xGrösseEintrag = (DatenExportGrösseEintrag)cbXAchse.SelectedItem;
            switch (xGrösseEintrag.TypedValue)
            {
                case DatenExportGrösseTypen.Druckverlust:
                    // The strategy inverts its pressure-drop relation; the boolean selects the
                    // standard pressure drop as in the y-side switch.
                    return m_DatenExportStrategy.BerechneSpaltGeschwindigkeitBeiDruckverlust(abstandTyp, kante, aktiveBreite, x, false, HoleEnvironmentMode());
                case DatenExportGrösseTypen.StdDruckverlust:
                    return m_DatenExportStrategy.BerechneSpaltGeschwindigkeitBeiDruckverlust(abstandTyp, kante, aktiveBreite, x, true, HoleEnvironmentMode());
                case DatenExportGrösseTypen.Anströmgeschwindigkeit:
                    //v = Spaltgeschwindigkeit / 2
                    return x * 2;
                case DatenExportGrösseTypen.StdAnströmgeschwindigkeit:
                    double luftstromDichte = m_DatenExportStrategy.HoleEffektiveLuftstromDichte();
                    const double stdLuftstromDichte = 1.2;

                    // Scales by 1.2 over the operating density before doubling, e.g. x = 1.5 at
                    // density 1.1 gives 1.5 · 2 · 1.2 / 1.1 ≈ 3.27.
                    return x * 2 * (stdLuftstromDichte / luftstromDichte);

                case DatenExportGrösseTypen.Spaltgeschwindigkeit:
                    return x;
                case DatenExportGrösseTypen.StdSpaltgeschwindigkeit:
                    {
                        double luftstromDichte1 = m_DatenExportStrategy.HoleEffektiveLuftstromDichte();
                        const double stdLuftstromDichte1 = 1.2;

                        // Same density scaling as the standard approach velocity but without the
                        // factor 2, e.g. 3.0 at density 1.1 gives about 3.27.
                        return x * (stdLuftstromDichte1 / luftstromDichte1);
                    }
                case DatenExportGrösseTypen.Betriebsvolumen:
                    return m_DatenExportStrategy.BerechneSpaltGeschwindigkeitBeiVolumen(abstandTyp, kante, aktiveBreite, x);
                case DatenExportGrösseTypen.Nennvolumen:
                    {
                        double effektiveLuftstromDichte = m_DatenExportStrategy.HoleEffektiveLuftstromDichte();
                        double standardDichte = HXFormeln.BerechneNennvolumenDichte(m_DatenExportStrategy.HöheÜberMeer);

                        // Nominal volume is turned into operating volume with the ratio of
                        // standard to operating density, then handled like the operating-volume
                        // case.
                        double betriebsvolumenstrom = x * (standardDichte / effektiveLuftstromDichte);

                        return m_DatenExportStrategy.BerechneSpaltGeschwindigkeitBeiVolumen(abstandTyp, kante, aktiveBreite, betriebsvolumenstrom);
                    }
                case DatenExportGrösseTypen.MassenstromProSekunde:
                    {
                        //Massenstrom [kg/s] -> Betriebsvolumenstrom [m3/h] -> Spaltgeschwindigkeit
                        double massenstrom = x;
                        double dichte = m_DatenExportStrategy.HoleEffektiveLuftstromDichte();
                        // kg/s divided by density gives m3/s, and the hour factor turns that into
                        // the m3/h the volume conversion expects.
                        double betriebsvolumenstrom = massenstrom / dichte * Constants.HourToSeconds;
                        return m_DatenExportStrategy.BerechneSpaltGeschwindigkeitBeiVolumen(abstandTyp, kante, aktiveBreite, betriebsvolumenstrom);
                    }
                case DatenExportGrösseTypen.MassenstromProStunde:
                    {
                        //Massenstrom [kg/h] -> Betriebsvolumenstrom [m3/h] -> Spaltgeschwindigkeit
                        double massenstrom = x;
                        double dichte = m_DatenExportStrategy.HoleEffektiveLuftstromDichte();
                        // kg/h divided by density already gives m3/h, so no time factor is applied
                        // here.
                        double betriebsvolumenstrom = massenstrom / dichte;
                        return m_DatenExportStrategy.BerechneSpaltGeschwindigkeitBeiVolumen(abstandTyp, kante, aktiveBreite, betriebsvolumenstrom);
                    }
                default:
                    // Reached for the quantities removed from the x-axis list; Berechnen(int, int,
                    // …) turns the exception into an empty cell.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Decimal places for rounding a quantity in the output, used for both the header x values
        /// and the y cells; e.g. a mass flow in kg/s of 0.12345 becomes 0.123.
        /// </summary>
        private static int HoleNachkommastellen(DatenExportGrösseTypen grösse)
        {
            switch (grösse)
            {
                case DatenExportGrösseTypen.Druckverlust:
                    return 0;
                case DatenExportGrösseTypen.StdDruckverlust:
                    return 0;
                case DatenExportGrösseTypen.Anströmgeschwindigkeit:
                    return 2;
                case DatenExportGrösseTypen.StdAnströmgeschwindigkeit:
                    return 2;
                case DatenExportGrösseTypen.Spaltgeschwindigkeit:
                    return 2;
                case DatenExportGrösseTypen.StdSpaltgeschwindigkeit:
                    return 2;
                case DatenExportGrösseTypen.Betriebsvolumen:
                    return 0;
                case DatenExportGrösseTypen.Nennvolumen:
                    return 0;
                case DatenExportGrösseTypen.MassenstromProSekunde:
                    return 3;
                case DatenExportGrösseTypen.MassenstromProStunde:
                    return 0;
                case DatenExportGrösseTypen.RWZTrocken:
                case DatenExportGrösseTypen.RWZFeucht:
                case DatenExportGrösseTypen.Rückfeuchtzahl:
                case DatenExportGrösseTypen.RückfeuchtzahlWinterKurve:
                case DatenExportGrösseTypen.RückfeuchtzahlSommerKurve:
                    return 3;
                case DatenExportGrösseTypen.KWert:
                    return 3;
                case DatenExportGrösseTypen.DruckverlustErhöhung:
                    return 0;
                default:
                    // Every enum value in the master table has a case, so this is reached only for
                    // a value outside that table.
                    throw new ArgumentOutOfRangeException("grösse");
            }
        }

        /// <summary>
        /// Builds the x values from the from/to/step boxes with current-culture parsing; invalid
        /// numbers throw and are reported by the click handler.
        /// </summary>
        private IEnumerable<double> HoleXWerte()
        {
            double von = double.Parse(txtXVon.Text);
            // An empty "bis" box means a single x value equal to "von".
            double bis = von;
            if (!string.IsNullOrEmpty(txtXBis.Text))
            {
                bis = double.Parse(txtXBis.Text);
            }
            // The step box is only read when there is a range; with von equal to bis the step of
            // 1.0 ends the loop right away.
            double schrittweite = 1.0;
            if (von != bis)
            {
                schrittweite = double.Parse(txtXSchrittWeite.Text);
            }

            var result = new List<double>();
            result.Add(von);

            // von is always the first value; further values start one step later.
            double xWert = von+schrittweite;
            // The small tolerance keeps the end value despite rounding in the repeated additions,
            // e.g. 0.5 to 9 in steps of 0.5 still ends with 9. A negative step skips the loop and
            // leaves only von.
            while (schrittweite >= 0.0 && xWert <= bis + (1.0E-7))
            {
                result.Add(xWert);
                xWert += schrittweite;
                // A step of 0 adds von a second time and then stops instead of looping forever.
                if (schrittweite == 0.0)
                {
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// cbKLBis lists only the entries from the selected cbKLVon item onward, so its index is an
        /// offset from the cbKLVon index; e.g. Von list [300, 400, 500, 600], Von at index 1 and
        /// Bis at index 2 (600) yield i = 1…3, giving 400, 500, 600.
        /// </summary>
        private IEnumerable<int> HoleKantenlängen()
        {
            var result = new List<int>();
            for (int i = cbKLVon.SelectedIndex; i <= cbKLVon.SelectedIndex + cbKLBis.SelectedIndex; i++)
            {
                // Items are parsed with the invariant culture, as the strategy supplies them as
                // plain digit strings.
                int wert = int.Parse(cbKLVon.Items[i].ToString(), CultureInfo.InvariantCulture);
                result.Add(wert);
            }
            return result;
        }

        /// <summary>
        /// Same offset scheme as HoleKantenlängen, with cbPBis holding the entries from the
        /// selected cbPVon item onward.
        /// </summary>
        private IEnumerable<int> HolePlattenAbstände()
        {
            var result = new List<int>();
            for (int i = cbPVon.SelectedIndex; i <= cbPVon.SelectedIndex + cbPBis.SelectedIndex; i++)
            {
                int wert = int.Parse(cbPVon.Items[i].ToString(), CultureInfo.InvariantCulture);
                result.Add(wert);
            }
            return result;
        }

        /// <summary>
        /// Refreshes the plate-gap boxes from the current strategy: cbPVon gets every possible gap,
        /// cbPBis only those from the chosen start gap onward.
        /// </summary>
        private void UpdatePlattenabstandBox()
        {
            var abstände = m_DatenExportStrategy.HoleMöglichePlattenabstände();
            #region Plattenabstände setzen

            // Setting the data source changes the selection, which would re-enter
            // cbPVon_SelectedIndexChanged and this method; the handler is detached while the list
            // is replaced.
            cbPVon.SelectedIndexChanged -= cbPVon_SelectedIndexChanged;
            SetzeDatenquelle(cbPVon, abstände);
            cbPVon.SelectedIndexChanged += cbPVon_SelectedIndexChanged;

            #endregion
            #region Gültigkeit von Plattenabstand bis

            // A fresh copy is trimmed, so the strategy's list and cbPVon's data source are not
            // changed.
            abstände = new List<string>(abstände);
            // Index of the entry just before the selected start gap; e.g. a selection at position
            // 2 gives 1 and removes the first two entries. A selection at position 0, or none,
            // gives a negative value and removes nothing.
            int index = abstände.IndexOf((string)cbPVon.SelectedItem) - 1;
            if (index >= 0)
            {
                abstände.RemoveRange(0, index + 1);
            }
            SetzeDatenquelle(cbPBis, abstände);

            #endregion
        }

        /// <summary>
        /// Refreshes the edge-length boxes; the possible edges depend on the selected plate gap, so
        /// cbPVon must already hold a valid selection.
        /// </summary>
        private void UpdateKantenlängeBox()
        {
            var kantenParameter = m_DatenExportStrategy.HoleMöglicheKanten(int.Parse((string)cbPVon.SelectedItem, CultureInfo.InvariantCulture));
            #region Kanten setzen

            // Detached for the same reason as cbPVon: replacing the list would otherwise re-enter
            // cbKLVon_SelectedIndexChanged.
            cbKLVon.SelectedIndexChanged -= cbKLVon_SelectedIndexChanged;
            SetzeDatenquelle(cbKLVon, kantenParameter);
            cbKLVon.SelectedIndexChanged += cbKLVon_SelectedIndexChanged;

            #endregion
            #region Gültigkeit von Kante Bis

            // Trimmed like the plate-gap list, so cbKLBis starts with the selected start edge and
            // the index offset in HoleKantenlängen holds.
            kantenParameter = new List<string>(kantenParameter);
            int index = kantenParameter.IndexOf((string)cbKLVon.SelectedItem) - 1;
            if (index >= 0)
            {
                kantenParameter.RemoveRange(0, index + 1);
            }
            SetzeDatenquelle(cbKLBis, kantenParameter);

            #endregion
        }

        /// <summary>
        /// Replaces the list while keeping the previous choice if the new list still contains it;
        /// otherwise the first entry is selected.
        /// </summary>
        private void SetzeDatenquelle(ComboBox comboBox, object source)
        {
            var selected = (string)comboBox.SelectedItem;
            comboBox.DataSource = source;
            comboBox.SelectedItem = selected;
            if (comboBox.SelectedIndex < 0)
            {
                comboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// A new start gap changes both the allowed end gaps and the possible edge lengths, so both
        /// boxes are rebuilt in this order.
        /// </summary>
        private void cbPVon_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdatePlattenabstandBox();
            UpdateKantenlängeBox();
        }

        /// <summary>
        /// Picks the strategy whose Name equals the shown text and relabels the width box to match
        /// how that strategy expects the width, then rebuilds the range boxes from it.
        /// </summary>
        private void cbTyp_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_DatenExportStrategy = null;
            foreach (var item in m_UnterstützteModelle)
            {
                if (item.Name == cbTyp.Text)
                {
                    m_DatenExportStrategy = item;
                    // The label tells the user whether the entered width is used as is or has the
                    // end-plate deduction subtracted in Berechnen(int, int, …).
                    if (m_DatenExportStrategy.BreitenEingabeMethode == BreitenEingabeMethode.AktiveBreite)
                    {
                        lblAktiveBreite.Text = "Aktive Breite [mm]";
                    }
                    else
                    {
                        lblAktiveBreite.Text = "Breite [mm]";
                    }
                    break;
                }
            }
            UpdatePlattenabstandBox();
            UpdateKantenlängeBox();
        }

        /// <summary>
        /// Only the end-edge list depends on the start edge, so the plate-gap boxes are left alone.
        /// </summary>
        private void cbKLVon_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateKantenlängeBox();
        }

        /// <summary>
        /// Copies the entry-condition boxes into the strategy in a fixed order and returns false at
        /// the first unparsable value; values assigned before that point stay in the strategy.
        /// </summary>
        private bool ÜbernehmeEintrittswerte()
        {
            double wert;
            if (double.TryParse(txtR.Text, NumberStyles.Any, CultureInfo.CurrentCulture, out wert))
            {
                m_DatenExportStrategy.R = wert;
            }
            else
            {
                return false;
            }

            if (double.TryParse(txtDifferenzDruck.Text, NumberStyles.Any, CultureInfo.CurrentCulture, out wert))
            {
                m_DatenExportStrategy.DifferenzDruck = wert;
            }
            else
            {
                return false;
            }

            if (double.TryParse(txtABLTemperatur.Text, NumberStyles.Any, CultureInfo.CurrentCulture, out wert))
            {
                m_DatenExportStrategy.EintrittAbluftTemperatur = wert;
            }
            else
            {
                return false;
            }

            if (double.TryParse(txtABLRelFeuchte.Text, NumberStyles.Any, CultureInfo.CurrentCulture, out wert))
            {
                m_DatenExportStrategy.EintrittAbluftRLF = wert;
            }
            else
            {
                return false;
            }

            if (double.TryParse(txtAULTemperatur.Text, NumberStyles.Any, CultureInfo.CurrentCulture, out wert))
            {
                m_DatenExportStrategy.EintrittAussenluftTemperatur = wert;
            }
            else
            {
                return false;
            }

            if (double.TryParse(txtAULRelFeuchte.Text, NumberStyles.Any, CultureInfo.CurrentCulture, out wert))
            {
                m_DatenExportStrategy.EintrittAussenluftRLF = wert;
            }
            else
            {
                return false;
            }

            if (double.TryParse(txtHöheÜberMeer.Text, NumberStyles.Any, CultureInfo.CurrentCulture, out wert))
            {
                m_DatenExportStrategy.HöheÜberMeer = wert;
            }
            else
            {
                return false;
            }

            // Air pressure is only checked here, not passed on; the strategy receives the height,
            // which the LostFocus handlers keep in step with the pressure.
            if (!double.TryParse(txtLuftdruck.Text, NumberStyles.Any, CultureInfo.CurrentCulture, out wert))
            {
                return false;
            }

            // The reference air stream for the calculations follows the ABL/AUL radio buttons.
            if (optABL.Checked)
            {
                m_DatenExportStrategy.LuftTyp = LuftTyp.Abluft;
            }
            else
            {
                m_DatenExportStrategy.LuftTyp = LuftTyp.Aussenluft;
            }

            return true;
        }

        /// <summary>
        /// Copies the type-dimension list from the service to the clipboard; null is passed for the
        /// CSV text.
        /// </summary>
        private void buttonAlleTypKombinationen_Click(object sender, EventArgs e)
        {
            var service = new PlateHeatExchangerService();
            String data = service.GetAllPossibleAircalcTypeDimensions();
            ClipbardUtilities.SetToClipboard(data, null);

        }

        /// <summary>
        /// Recomputes the pressure from the height with two decimals; an unparsable height or a
        /// failing calculation empties the pressure box.
        /// </summary>
        private void txtHöheÜberMeer_LostFocus(object sender, EventArgs e)
        {
            try
            {
                double hoehe;
                if (double.TryParse(txtHöheÜberMeer.Text, NumberStyles.Any, CultureInfo.CurrentCulture, out hoehe))
                {
                    txtLuftdruck.Text = HX.BerechneUmgebungsdruck(hoehe).ToString("0.00", CultureInfo.CurrentCulture);
                }
                else
                {
                    txtLuftdruck.Text = "";
                }
            }
            catch (Exception)
            {
                txtLuftdruck.Text = "";
            }
        }

        /// <summary>
        /// Inverse of the height handler: the height is computed from the pressure and rounded to
        /// whole metres; a failure empties the height box.
        /// </summary>
        private void txtLuftdruck_LostFocus(object sender, EventArgs e)
        {
            try
            {
                double luftdruck;
                if (double.TryParse(txtLuftdruck.Text, NumberStyles.Any, CultureInfo.CurrentCulture, out luftdruck))
                {
                    txtHöheÜberMeer.Text = HX.BerechneHöheÜberMeer(luftdruck).ToString("0", CultureInfo.CurrentCulture);
                }
                else
                {
                    txtHöheÜberMeer.Text = "";
                }
            }
            catch (Exception)
            {
                txtHöheÜberMeer.Text = "";
            }
        }

        /// <summary>
        /// Stores the box texts as typed, so they can be restored unchanged in EinstellungenLaden;
        /// the air pressure and differential pressure boxes are not part of the settings.
        /// </summary>
        private void EinstellungenSpeichern()
        {
            var datenExportEinstellungen = new DatenExportEinstellungen
            {
                Typ = cbTyp.Text,
                AktiveBreite = txtAktiveBreite.Text,
                PlattenabstandTypVon = cbPVon.Text,
                PlattenabstandTypBis = cbPBis.Text,
                KantenlängeTypVon = cbKLVon.Text,
                KantenlängeTypBis = cbKLBis.Text,
                XAchsenTyp = cbXAchse.Text,
                XAchseVon = txtXVon.Text,
                XAchseBis = txtXBis.Text,
                XAchseSchrittweite = txtXSchrittWeite.Text,
                YAchsenTyp = cbYAchse.Text,
                LuftstromTyp = optABL.Checked ? "ABL" : "AUL",
                R = txtR.Text,
                HöheÜberMeer = txtHöheÜberMeer.Text,
                AussenluftTemperatur = txtAULTemperatur.Text,
                AussenluftRelFreuchte = txtAULRelFeuchte.Text,
                AbluftTemperatur = txtABLTemperatur.Text,
                AbluftRelFeuchte = txtABLRelFeuchte.Text,
            };
            datenExportEinstellungen.Serialize();
        }

        private void EinstellungenLaden()
        {
            // A null result means there are no stored settings, so the constructor defaults
            // remain.
            var datenExportEinstellungen = DatenExportEinstellungen.Deserialize();
            if (datenExportEinstellungen == null)
            {
                return;
            }
            // The order matters: setting the type rebuilds the range boxes, and setting a start
            // gap or start edge rebuilds its end list, so each end value is set after its start
            // value.
            cbTyp.Text = datenExportEinstellungen.Typ;
            txtAktiveBreite.Text = datenExportEinstellungen.AktiveBreite;
            cbPVon.Text = datenExportEinstellungen.PlattenabstandTypVon;
            cbPBis.Text = datenExportEinstellungen.PlattenabstandTypBis;
            cbKLVon.Text = datenExportEinstellungen.KantenlängeTypVon;
            cbKLBis.Text = datenExportEinstellungen.KantenlängeTypBis;
            cbXAchse.Text = datenExportEinstellungen.XAchsenTyp;
            txtXVon.Text = datenExportEinstellungen.XAchseVon;
            txtXBis.Text = datenExportEinstellungen.XAchseBis;
            txtXSchrittWeite.Text = datenExportEinstellungen.XAchseSchrittweite;
            cbYAchse.Text = datenExportEinstellungen.YAchsenTyp;
            // Any value other than "ABL" selects the outdoor-air button.
            if (datenExportEinstellungen.LuftstromTyp == "ABL")
            {
                optABL.Checked = true;
            }
            else
            {
                optAUL.Checked = true;
            }
            txtR.Text = datenExportEinstellungen.R;
            txtHöheÜberMeer.Text = datenExportEinstellungen.HöheÜberMeer;
            txtAULTemperatur.Text = datenExportEinstellungen.AussenluftTemperatur;
            txtAULRelFeuchte.Text = datenExportEinstellungen.AussenluftRelFreuchte;
            txtABLTemperatur.Text = datenExportEinstellungen.AbluftTemperatur;
            txtABLRelFeuchte.Text = datenExportEinstellungen.AbluftRelFeuchte;
        }

        /// <summary>
        /// The two radio buttons share panel1, so exactly one is checked; anything but Standard
        /// counts as AHRI.
        /// </summary>
        private EnvironmentMode HoleEnvironmentMode()
        {
            return this.radioButtonStandard.Checked ? EnvironmentMode.Standard : EnvironmentMode.AHRI;
        }

        /// <summary>
        /// Lets the user switch the global limit flag off while the window is open; OnClosing
        /// resets it to false.
        /// </summary>
        private void cbGrenzenDeaktivieren_CheckedChanged(object sender, EventArgs e)
        {
            AllgemeineParameter.GrenzenDeaktivieren = cbGrenzenDeaktivieren.Checked;
        }

        #region UI

        /// <summary>
        /// Container for designer-created components, released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out all controls. Several texts set here, such as the x range and
        /// temperatures, are overwritten in the constructor, and the four range combo boxes get
        /// their real lists from SetzeDatenquelle.
        /// </summary>
        private void InitializeComponent()
        {
            this.label18 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.lblAktiveBreite = new System.Windows.Forms.Label();
            this.txtAktiveBreite = new System.Windows.Forms.TextBox();
            this.buttonInZwischenablage = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtXVon = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtXBis = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cbTyp = new System.Windows.Forms.ComboBox();
            this.txtXSchrittWeite = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.cbYAchse = new System.Windows.Forms.ComboBox();
            this.cbPVon = new System.Windows.Forms.ComboBox();
            this.cbPBis = new System.Windows.Forms.ComboBox();
            this.cbKLVon = new System.Windows.Forms.ComboBox();
            this.cbKLBis = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txtR = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.txtAULTemperatur = new System.Windows.Forms.TextBox();
            this.txtABLTemperatur = new System.Windows.Forms.TextBox();
            this.txtAULRelFeuchte = new System.Windows.Forms.TextBox();
            this.txtABLRelFeuchte = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.buttonAlleTypKombinationen = new System.Windows.Forms.Button();
            this.txtHöheÜberMeer = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.cbXAchse = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.optABL = new System.Windows.Forms.RadioButton();
            this.optAUL = new System.Windows.Forms.RadioButton();
            this.txtLuftdruck = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.txtDifferenzDruck = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.radioButtonAHRI = new System.Windows.Forms.RadioButton();
            this.radioButtonStandard = new System.Windows.Forms.RadioButton();
            this.cbGrenzenDeaktivieren = new System.Windows.Forms.CheckBox();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label18.Location = new System.Drawing.Point(8, 120);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(104, 16);
            this.label18.TabIndex = 108;
            this.label18.Text = "Kantenlängetyp:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(11, 88);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(130, 16);
            this.label8.TabIndex = 106;
            this.label8.Text = "Plattenabst. (z.B. 20):";
            // 
            // lblAktiveBreite
            // 
            this.lblAktiveBreite.AutoSize = true;
            this.lblAktiveBreite.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAktiveBreite.Location = new System.Drawing.Point(11, 41);
            this.lblAktiveBreite.Name = "lblAktiveBreite";
            this.lblAktiveBreite.Size = new System.Drawing.Size(119, 16);
            this.lblAktiveBreite.TabIndex = 107;
            this.lblAktiveBreite.Text = "Aktive Breite [mm]:\r\n";
            // 
            // txtAktiveBreite
            // 
            this.txtAktiveBreite.Location = new System.Drawing.Point(168, 40);
            this.txtAktiveBreite.Name = "txtAktiveBreite";
            this.txtAktiveBreite.Size = new System.Drawing.Size(192, 20);
            this.txtAktiveBreite.TabIndex = 1;
            this.txtAktiveBreite.Text = "500";
            // 
            // buttonInZwischenablage
            // 
            this.buttonInZwischenablage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonInZwischenablage.Location = new System.Drawing.Point(222, 543);
            this.buttonInZwischenablage.Name = "buttonInZwischenablage";
            this.buttonInZwischenablage.Size = new System.Drawing.Size(138, 39);
            this.buttonInZwischenablage.TabIndex = 20;
            this.buttonInZwischenablage.Text = "Datenreihen in Zwischenablage";
            this.buttonInZwischenablage.UseVisualStyleBackColor = true;
            this.buttonInZwischenablage.Click += new System.EventHandler(this.buttonInZwischenablage_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(168, 120);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(30, 16);
            this.label1.TabIndex = 108;
            this.label1.Text = "von";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(264, 120);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(26, 16);
            this.label2.TabIndex = 108;
            this.label2.Text = "bis";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(236, 181);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(30, 16);
            this.label4.TabIndex = 108;
            this.label4.Text = "von";
            // 
            // txtXVon
            // 
            this.txtXVon.Location = new System.Drawing.Point(276, 181);
            this.txtXVon.Name = "txtXVon";
            this.txtXVon.Size = new System.Drawing.Size(56, 20);
            this.txtXVon.TabIndex = 7;
            this.txtXVon.Text = "50";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(240, 206);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(26, 16);
            this.label5.TabIndex = 108;
            this.label5.Text = "bis";
            // 
            // txtXBis
            // 
            this.txtXBis.Location = new System.Drawing.Point(276, 205);
            this.txtXBis.Name = "txtXBis";
            this.txtXBis.Size = new System.Drawing.Size(56, 20);
            this.txtXBis.TabIndex = 8;
            this.txtXBis.Text = "500";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(8, 8);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(35, 16);
            this.label6.TabIndex = 107;
            this.label6.Text = "Typ";
            // 
            // cbTyp
            // 
            this.cbTyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTyp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.cbTyp.FormattingEnabled = true;
            this.cbTyp.Location = new System.Drawing.Point(168, 8);
            this.cbTyp.Margin = new System.Windows.Forms.Padding(4);
            this.cbTyp.Name = "cbTyp";
            this.cbTyp.Size = new System.Drawing.Size(192, 24);
            this.cbTyp.TabIndex = 0;
            this.cbTyp.SelectedIndexChanged += new System.EventHandler(this.cbTyp_SelectedIndexChanged);
            // 
            // txtXSchrittWeite
            // 
            this.txtXSchrittWeite.Location = new System.Drawing.Point(276, 229);
            this.txtXSchrittWeite.Name = "txtXSchrittWeite";
            this.txtXSchrittWeite.Size = new System.Drawing.Size(56, 20);
            this.txtXSchrittWeite.TabIndex = 9;
            this.txtXSchrittWeite.Text = "50";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(168, 88);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(30, 16);
            this.label10.TabIndex = 108;
            this.label10.Text = "von";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(264, 88);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(26, 16);
            this.label11.TabIndex = 108;
            this.label11.Text = "bis";
            // 
            // cbYAchse
            // 
            this.cbYAchse.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbYAchse.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.cbYAchse.FormattingEnabled = true;
            this.cbYAchse.Location = new System.Drawing.Point(12, 273);
            this.cbYAchse.Margin = new System.Windows.Forms.Padding(4);
            this.cbYAchse.Name = "cbYAchse";
            this.cbYAchse.Size = new System.Drawing.Size(202, 24);
            this.cbYAchse.TabIndex = 10;
            // 
            // cbPVon
            // 
            this.cbPVon.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPVon.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbPVon.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.cbPVon.FormattingEnabled = true;
            this.cbPVon.Items.AddRange(new object[] {
            "AN",
            "CA",
            "VB",
            "PP"});
            this.cbPVon.Location = new System.Drawing.Point(200, 88);
            this.cbPVon.Margin = new System.Windows.Forms.Padding(4);
            this.cbPVon.Name = "cbPVon";
            this.cbPVon.Size = new System.Drawing.Size(56, 24);
            this.cbPVon.TabIndex = 2;
            this.cbPVon.SelectedIndexChanged += new System.EventHandler(this.cbPVon_SelectedIndexChanged);
            // 
            // cbPBis
            // 
            this.cbPBis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPBis.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbPBis.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.cbPBis.FormattingEnabled = true;
            this.cbPBis.Items.AddRange(new object[] {
            "AN",
            "CA",
            "VB",
            "PP"});
            this.cbPBis.Location = new System.Drawing.Point(304, 88);
            this.cbPBis.Margin = new System.Windows.Forms.Padding(4);
            this.cbPBis.Name = "cbPBis";
            this.cbPBis.Size = new System.Drawing.Size(56, 24);
            this.cbPBis.TabIndex = 3;
            // 
            // cbKLVon
            // 
            this.cbKLVon.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbKLVon.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbKLVon.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.cbKLVon.FormattingEnabled = true;
            this.cbKLVon.Items.AddRange(new object[] {
            "AN",
            "CA",
            "VB",
            "PP"});
            this.cbKLVon.Location = new System.Drawing.Point(200, 120);
            this.cbKLVon.Margin = new System.Windows.Forms.Padding(4);
            this.cbKLVon.Name = "cbKLVon";
            this.cbKLVon.Size = new System.Drawing.Size(56, 24);
            this.cbKLVon.TabIndex = 4;
            this.cbKLVon.SelectedIndexChanged += new System.EventHandler(this.cbKLVon_SelectedIndexChanged);
            // 
            // cbKLBis
            // 
            this.cbKLBis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbKLBis.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbKLBis.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.cbKLBis.FormattingEnabled = true;
            this.cbKLBis.Items.AddRange(new object[] {
            "AN",
            "CA",
            "VB",
            "PP"});
            this.cbKLBis.Location = new System.Drawing.Point(304, 120);
            this.cbKLBis.Margin = new System.Windows.Forms.Padding(4);
            this.cbKLBis.Name = "cbKLBis";
            this.cbKLBis.Size = new System.Drawing.Size(56, 24);
            this.cbKLBis.TabIndex = 5;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.Location = new System.Drawing.Point(8, 162);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(63, 16);
            this.label13.TabIndex = 17;
            this.label13.Text = "x-Achse";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(10, 253);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 16);
            this.label3.TabIndex = 108;
            this.label3.Text = "y-Achse";
            // 
            // txtR
            // 
            this.txtR.Location = new System.Drawing.Point(134, 399);
            this.txtR.Name = "txtR";
            this.txtR.Size = new System.Drawing.Size(64, 20);
            this.txtR.TabIndex = 11;
            this.txtR.Text = "1";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(14, 400);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(109, 16);
            this.label12.TabIndex = 107;
            this.label12.Text = "R (mAUL/mABL):";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.Location = new System.Drawing.Point(10, 384);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(51, 16);
            this.label14.TabIndex = 107;
            this.label14.Text = "Eintritt";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.Location = new System.Drawing.Point(134, 464);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(69, 16);
            this.label15.TabIndex = 107;
            this.label15.Text = "Aussenluft";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.Location = new System.Drawing.Point(219, 464);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(41, 16);
            this.label16.TabIndex = 107;
            this.label16.Text = "Abluft";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label17.Location = new System.Drawing.Point(14, 488);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(102, 16);
            this.label17.TabIndex = 107;
            this.label17.Text = "Temperatur [°C]";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label19.Location = new System.Drawing.Point(14, 512);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(106, 16);
            this.label19.TabIndex = 107;
            this.label19.Text = "Rel. Feuchte [%]";
            // 
            // txtAULTemperatur
            // 
            this.txtAULTemperatur.Location = new System.Drawing.Point(134, 488);
            this.txtAULTemperatur.Name = "txtAULTemperatur";
            this.txtAULTemperatur.Size = new System.Drawing.Size(64, 20);
            this.txtAULTemperatur.TabIndex = 15;
            this.txtAULTemperatur.Text = "-12";
            // 
            // txtABLTemperatur
            // 
            this.txtABLTemperatur.Location = new System.Drawing.Point(211, 488);
            this.txtABLTemperatur.Name = "txtABLTemperatur";
            this.txtABLTemperatur.Size = new System.Drawing.Size(64, 20);
            this.txtABLTemperatur.TabIndex = 17;
            this.txtABLTemperatur.Text = "20";
            // 
            // txtAULRelFeuchte
            // 
            this.txtAULRelFeuchte.Location = new System.Drawing.Point(134, 512);
            this.txtAULRelFeuchte.Name = "txtAULRelFeuchte";
            this.txtAULRelFeuchte.Size = new System.Drawing.Size(64, 20);
            this.txtAULRelFeuchte.TabIndex = 16;
            this.txtAULRelFeuchte.Text = "90";
            // 
            // txtABLRelFeuchte
            // 
            this.txtABLRelFeuchte.Location = new System.Drawing.Point(211, 512);
            this.txtABLRelFeuchte.Name = "txtABLRelFeuchte";
            this.txtABLRelFeuchte.Size = new System.Drawing.Size(64, 20);
            this.txtABLRelFeuchte.TabIndex = 18;
            this.txtABLRelFeuchte.Text = "40";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label20.Location = new System.Drawing.Point(11, 59);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(98, 16);
            this.label20.TabIndex = 107;
            this.label20.Text = "z. B. 100-900:50";
            // 
            // buttonAlleTypKombinationen
            // 
            this.buttonAlleTypKombinationen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonAlleTypKombinationen.Location = new System.Drawing.Point(12, 543);
            this.buttonAlleTypKombinationen.Name = "buttonAlleTypKombinationen";
            this.buttonAlleTypKombinationen.Size = new System.Drawing.Size(138, 39);
            this.buttonAlleTypKombinationen.TabIndex = 19;
            this.buttonAlleTypKombinationen.Text = "Aircalc-Typen in Zwischenablage";
            this.buttonAlleTypKombinationen.UseVisualStyleBackColor = true;
            this.buttonAlleTypKombinationen.Click += new System.EventHandler(this.buttonAlleTypKombinationen_Click);
            // 
            // txtHöheÜberMeer
            // 
            this.txtHöheÜberMeer.Location = new System.Drawing.Point(288, 400);
            this.txtHöheÜberMeer.Name = "txtHöheÜberMeer";
            this.txtHöheÜberMeer.Size = new System.Drawing.Size(64, 20);
            this.txtHöheÜberMeer.TabIndex = 13;
            this.txtHöheÜberMeer.Text = "0";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(216, 399);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(66, 16);
            this.label9.TabIndex = 107;
            this.label9.Text = "Höhe [m]:";
            // 
            // cbXAchse
            // 
            this.cbXAchse.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbXAchse.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.cbXAchse.FormattingEnabled = true;
            this.cbXAchse.Location = new System.Drawing.Point(12, 182);
            this.cbXAchse.Margin = new System.Windows.Forms.Padding(4);
            this.cbXAchse.Name = "cbXAchse";
            this.cbXAchse.Size = new System.Drawing.Size(202, 24);
            this.cbXAchse.TabIndex = 6;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(191, 229);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(75, 16);
            this.label7.TabIndex = 108;
            this.label7.Text = "Schrittweite";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label21.Location = new System.Drawing.Point(9, 314);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(70, 16);
            this.label21.TabIndex = 109;
            this.label21.Text = "Luftstrom";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.optABL);
            this.panel2.Controls.Add(this.optAUL);
            this.panel2.Location = new System.Drawing.Point(11, 332);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(139, 29);
            this.panel2.TabIndex = 110;
            // 
            // optABL
            // 
            this.optABL.AutoSize = true;
            this.optABL.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.optABL.Location = new System.Drawing.Point(63, 3);
            this.optABL.Name = "optABL";
            this.optABL.Size = new System.Drawing.Size(51, 20);
            this.optABL.TabIndex = 1;
            this.optABL.Text = "ABL";
            this.optABL.UseVisualStyleBackColor = true;
            // 
            // optAUL
            // 
            this.optAUL.AutoSize = true;
            this.optAUL.Checked = true;
            this.optAUL.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.optAUL.Location = new System.Drawing.Point(4, 3);
            this.optAUL.Name = "optAUL";
            this.optAUL.Size = new System.Drawing.Size(52, 20);
            this.optAUL.TabIndex = 0;
            this.optAUL.TabStop = true;
            this.optAUL.Text = "AUL";
            this.optAUL.UseVisualStyleBackColor = true;
            // 
            // txtLuftdruck
            // 
            this.txtLuftdruck.Location = new System.Drawing.Point(288, 426);
            this.txtLuftdruck.Name = "txtLuftdruck";
            this.txtLuftdruck.Size = new System.Drawing.Size(64, 20);
            this.txtLuftdruck.TabIndex = 14;
            this.txtLuftdruck.Text = "1013.25";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label22.Location = new System.Drawing.Point(201, 426);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(81, 16);
            this.label22.TabIndex = 107;
            this.label22.Text = "Druck [hPa]:";
            // 
            // txtDifferenzDruck
            // 
            this.txtDifferenzDruck.Location = new System.Drawing.Point(134, 425);
            this.txtDifferenzDruck.Name = "txtDifferenzDruck";
            this.txtDifferenzDruck.Size = new System.Drawing.Size(64, 20);
            this.txtDifferenzDruck.TabIndex = 12;
            this.txtDifferenzDruck.Text = "0";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label23.Location = new System.Drawing.Point(23, 426);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(100, 16);
            this.label23.TabIndex = 107;
            this.label23.Text = "Diff.-Druck [Pa]:";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label24.Location = new System.Drawing.Point(169, 314);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(90, 16);
            this.label24.TabIndex = 109;
            this.label24.Text = "Berechnung";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radioButtonAHRI);
            this.panel1.Controls.Add(this.radioButtonStandard);
            this.panel1.Location = new System.Drawing.Point(171, 332);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(181, 29);
            this.panel1.TabIndex = 110;
            // 
            // radioButtonAHRI
            // 
            this.radioButtonAHRI.AutoSize = true;
            this.radioButtonAHRI.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.radioButtonAHRI.Location = new System.Drawing.Point(98, 3);
            this.radioButtonAHRI.Name = "radioButtonAHRI";
            this.radioButtonAHRI.Size = new System.Drawing.Size(58, 20);
            this.radioButtonAHRI.TabIndex = 1;
            this.radioButtonAHRI.Text = "AHRI";
            this.radioButtonAHRI.UseVisualStyleBackColor = true;
            // 
            // radioButtonStandard
            // 
            this.radioButtonStandard.AutoSize = true;
            this.radioButtonStandard.Checked = true;
            this.radioButtonStandard.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.radioButtonStandard.Location = new System.Drawing.Point(4, 3);
            this.radioButtonStandard.Name = "radioButtonStandard";
            this.radioButtonStandard.Size = new System.Drawing.Size(81, 20);
            this.radioButtonStandard.TabIndex = 0;
            this.radioButtonStandard.TabStop = true;
            this.radioButtonStandard.Text = "Standard";
            this.radioButtonStandard.UseVisualStyleBackColor = true;
            // 
            // cbGrenzenDeaktivieren
            // 
            this.cbGrenzenDeaktivieren.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.cbGrenzenDeaktivieren.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbGrenzenDeaktivieren.Location = new System.Drawing.Point(174, 364);
            this.cbGrenzenDeaktivieren.Margin = new System.Windows.Forms.Padding(4);
            this.cbGrenzenDeaktivieren.Name = "cbGrenzenDeaktivieren";
            this.cbGrenzenDeaktivieren.Size = new System.Drawing.Size(176, 23);
            this.cbGrenzenDeaktivieren.TabIndex = 111;
            this.cbGrenzenDeaktivieren.Text = "Grenzen deaktivieren";
            this.cbGrenzenDeaktivieren.UseVisualStyleBackColor = true;
            this.cbGrenzenDeaktivieren.CheckedChanged += new System.EventHandler(this.cbGrenzenDeaktivieren_CheckedChanged);
            // 
            // frmDatenExport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(371, 594);
            this.Controls.Add(this.cbGrenzenDeaktivieren);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label24);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.cbXAchse);
            this.Controls.Add(this.cbYAchse);
            this.Controls.Add(this.cbKLBis);
            this.Controls.Add(this.cbKLVon);
            this.Controls.Add(this.cbPBis);
            this.Controls.Add(this.cbPVon);
            this.Controls.Add(this.cbTyp);
            this.Controls.Add(this.buttonAlleTypKombinationen);
            this.Controls.Add(this.buttonInZwischenablage);
            this.Controls.Add(this.txtXSchrittWeite);
            this.Controls.Add(this.txtXBis);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.txtXVon);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label23);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.lblAktiveBreite);
            this.Controls.Add(this.txtABLTemperatur);
            this.Controls.Add(this.txtABLRelFeuchte);
            this.Controls.Add(this.txtAULRelFeuchte);
            this.Controls.Add(this.txtLuftdruck);
            this.Controls.Add(this.txtAULTemperatur);
            this.Controls.Add(this.txtDifferenzDruck);
            this.Controls.Add(this.txtHöheÜberMeer);
            this.Controls.Add(this.txtR);
            this.Controls.Add(this.txtAktiveBreite);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDatenExport";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Daten-Export";
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private Label label18;
        private Label label8;
        private Label lblAktiveBreite;
        private TextBox txtAktiveBreite;
        #endregion

        private Button buttonInZwischenablage;
        private Label label1;
        private Label label2;
        private Label label4;
        private TextBox txtXVon;
        private Label label5;
        private TextBox txtXBis;
        private Label label6;
        /// <summary>
        /// Lists the strategy names from m_UnterstützteModelle; its selection drives which strategy
        /// the whole window uses.
        /// </summary>
        private ComboBox cbTyp;
        private TextBox txtXSchrittWeite;
        private Label label10;
        private Label label11;
        private ComboBox cbYAchse;
        /// <summary>
        /// Holds every plate gap the strategy allows; its selection also filters cbPBis and the
        /// possible edge lengths.
        /// </summary>
        private ComboBox cbPVon;
        private ComboBox cbPBis;
        /// <summary>
        /// Holds every edge length possible for the selected start gap; its selection filters
        /// cbKLBis.
        /// </summary>
        private ComboBox cbKLVon;
        private ComboBox cbKLBis;
        private Label label13;
        private Label label3;
        private TextBox txtR;
        private Label label12;
        private Label label14;
        private Label label15;
        private Label label16;
        private Label label17;
        private Label label19;
        private TextBox txtAULTemperatur;
        private TextBox txtABLTemperatur;
        private TextBox txtAULRelFeuchte;
        private TextBox txtABLRelFeuchte;
        private Label label20;
        private Button buttonAlleTypKombinationen;
        private TextBox txtHöheÜberMeer;
        private Label label9;
        private ComboBox cbXAchse;
        private Label label7;
        private Label label21;
        private Panel panel2;
        private RadioButton optABL;
        private RadioButton optAUL;
        /// <summary>
        /// Kept in step with txtHöheÜberMeer through the LostFocus handlers wired in the
        /// constructor.
        /// </summary>
        private TextBox txtLuftdruck;
        private Label label22;
        private TextBox txtDifferenzDruck;
        private Label label23;
        private Label label24;
        private Panel panel1;
        private RadioButton radioButtonAHRI;
        private RadioButton radioButtonStandard;
        /// <summary>
        /// Mirrors AllgemeineParameter.GrenzenDeaktivieren, which the constructor sets to true
        /// before checking this box.
        /// </summary>
        private CheckBox cbGrenzenDeaktivieren;
    }
}
