/*
 * Dialog that turns chosen exchanger types, plate spacings, edge lengths and widths into a table
 * of one quantity (y) evaluated over a range of another quantity (x), and puts that table on the
 * clipboard. The type combo picks one DatenExportStrategy from a fixed list. Its change handler
 * stores that strategy in m_DatenExportStrategy and refills the spacing and edge-length combos,
 * and each 'Bis' box holds only the items from the 'Von' selection onward. On the copy button,
 * Berechnen reads the x values, widths and inlet conditions and pushes the conditions into the
 * shared strategy. For every allowed spacing/edge/width combination it converts each x value into
 * a gap speed and then into the y quantity. The height and pressure boxes update each other when
 * either loses focus.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using CalvoNor.Net._Core.DatenExport;

namespace CalvoNor.Net.DatenExport
{
    partial class frmDatenExport : Form
    {
        /// <summary>
        /// Strategy for the type currently chosen in cbTyp. It stays null until
        /// cbTyp_SelectedIndexChanged runs, and Berechnen returns at once while it is null. The
        /// same instance is reused across exports, so inlet values pushed into it stay set between
        /// runs.
        /// </summary>
        DatenExportStrategy m_DatenExportStrategy;
        /// <summary>
        /// Fixed set of strategies filled in the constructor. Their Name values fill cbTyp in the
        /// same order, and the selection handler matches them back by text.
        /// </summary>
        readonly List<DatenExportStrategy> m_UnterstützteModelle;
        /// <summary>
        /// Master table pairing the text shown in the axis combos with its quantity type; the table
        /// order is the combo order. Both axis lists are filtered copies holding these same
        /// instances, and HoleGrössenEintrag searches here.
        /// </summary>
        private static readonly List<DatenExportGrösseEintrag> m_AlleDatenExportGrösseEinträge
            = new List<DatenExportGrösseEintrag>(new[]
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
                new DatenExportGrösseEintrag("k-Wert", DatenExportGrösseTypen.KWert)
            });

        /// <summary>
        /// Returns a new list of the 10 quantities usable as x input. The six efficiency,
        /// moisture-ratio and k-value entries are dropped, because BerechneSpaltGeschwindigkeitBeiX
        /// has no conversion for them and throws.
        /// </summary>
        private static IEnumerable<DatenExportGrösseEintrag> HoleEinträgeFürXAchse()
        {
            // The copy is the list that gets trimmed, while the loop runs over the static table,
            // so the table is never changed and no list is modified while it is being enumerated.
            List<DatenExportGrösseEintrag> result = new List<DatenExportGrösseEintrag>(m_AlleDatenExportGrösseEinträge);
            foreach (var eintrag in m_AlleDatenExportGrösseEinträge)
            {
                if (eintrag.TypedValue == DatenExportGrösseTypen.RWZFeucht ||
                    eintrag.TypedValue == DatenExportGrösseTypen.RWZTrocken ||
                    eintrag.TypedValue == DatenExportGrösseTypen.Rückfeuchtzahl ||
                    eintrag.TypedValue == DatenExportGrösseTypen.RückfeuchtzahlWinterKurve ||
                    eintrag.TypedValue == DatenExportGrösseTypen.RückfeuchtzahlSommerKurve ||
                    eintrag.TypedValue == DatenExportGrösseTypen.KWert)
                {
                    result.Remove(eintrag);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the 12 quantities allowed as y output. The four speed entries are removed
        /// because the y switch in the row method has no case for them.
        /// </summary>
        private static IEnumerable<DatenExportGrösseEintrag> HoleEinträgeFürYAchse()
        {
            List<DatenExportGrösseEintrag> result = new List<DatenExportGrösseEintrag>(m_AlleDatenExportGrösseEinträge);
            foreach (var eintrag in m_AlleDatenExportGrösseEinträge)
            {
                if (eintrag.TypedValue == DatenExportGrösseTypen.Anströmgeschwindigkeit ||
                    eintrag.TypedValue == DatenExportGrösseTypen.StdAnströmgeschwindigkeit ||
                    eintrag.TypedValue == DatenExportGrösseTypen.Spaltgeschwindigkeit ||
                    eintrag.TypedValue == DatenExportGrösseTypen.StdSpaltgeschwindigkeit)
                {
                    result.Remove(eintrag);
                }
            }
            return result;
        }

        /// <summary>
        /// The strategy list must exist before cbTyp is filled and selected below. Selecting a type
        /// raises cbTyp_SelectedIndexChanged (wired during InitializeComponent), which reads the
        /// list and the strategy.
        /// </summary>
        public frmDatenExport()
        {
            m_UnterstützteModelle = new List<DatenExportStrategy>();
            m_UnterstützteModelle.Add(new PWTDatenExportStrategy(PWTDatenExportTyp.AN));
            m_UnterstützteModelle.Add(new PWTDatenExportStrategy(PWTDatenExportTyp.CA));
            m_UnterstützteModelle.Add(new PWTDatenExportStrategy(PWTDatenExportTyp.VB));
            m_UnterstützteModelle.Add(new PWTDatenExportStrategy(PWTDatenExportTyp.PP_PVC));
            m_UnterstützteModelle.Add(new GegenstromDatenExportStrategy(GegenstromTypen.Baureihe.CR, -12, 22));
            m_UnterstützteModelle.Add(new GegenstromDatenExportStrategy(GegenstromTypen.Baureihe.CV, -12, 22));
            m_UnterstützteModelle.Add(new GegenstromDatenExportStrategy(GegenstromTypen.Baureihe.CK, -12, 22));


            InitializeComponent();

            foreach (var unterstütztesModell in m_UnterstützteModelle)
            {
                cbTyp.Items.Add(unterstütztesModell.Name);
            }
            // Selecting the first type raises SelectedIndexChanged, which sets
            // m_DatenExportStrategy and fills the spacing and edge-length combos. Without this
            // step the strategy stays null and the copy button does nothing.
            cbTyp.SelectedIndex = 0;

            // Each axis combo gets its own filtered list. The next two lines replace the selection
            // made by binding with the defaults: face speed on x and dry RWZ on y. Those instances
            // come from the master table, so they are found in the bound lists.
            cbXAchse.DataSource = HoleEinträgeFürXAchse();
            cbYAchse.DataSource = HoleEinträgeFürYAchse();

            cbXAchse.SelectedItem = HoleGrössenEintrag(DatenExportGrösseTypen.Anströmgeschwindigkeit);
            cbYAchse.SelectedItem = HoleGrössenEintrag(DatenExportGrösseTypen.RWZTrocken);
            // Each handler recomputes the other box. Assigning Text does not raise LostFocus, so
            // the two handlers cannot trigger each other in a loop.
            txtLuftdruck.LostFocus += txtLuftdruck_LostFocus;
            txtHöheÜberMeer.LostFocus += txtHöheÜberMeer_LostFocus;

            // These defaults run after InitializeComponent and replace the texts set there. They
            // are formatted with the current culture because HoleXWerte and
            // ÜbernehmeEintrittswerte parse with it. The x range 0.5 to 9 in steps of 0.5 gives 18
            // points for the default face-speed axis.
            txtXVon.Text = 0.5.ToString(CultureInfo.CurrentCulture);
            txtXBis.Text = 9.ToString(CultureInfo.CurrentCulture);
            txtXSchrittWeite.Text = 0.5.ToString(CultureInfo.CurrentCulture);
            txtAULTemperatur.Text = 5.ToString(CultureInfo.CurrentCulture);
            txtABLTemperatur.Text = 25.ToString(CultureInfo.CurrentCulture);
            txtAULRelFeuchte.Text = 0.ToString(CultureInfo.CurrentCulture);
            txtABLRelFeuchte.Text = 0.ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Finds the master-table entry for a type by linear search. Returning the master instance
        /// matters because the axis lists hold the same instances, so assigning it as SelectedItem
        /// matches. Throws NotSupportedException for a type that is not in the table.
        /// </summary>
        private DatenExportGrösseEintrag HoleGrössenEintrag(DatenExportGrösseTypen datenExportGrösseTypen)
        {
            foreach (var eintrag in m_AlleDatenExportGrösseEinträge)
            {
                if (eintrag.TypedValue == datenExportGrösseTypen)
                {
                    return eintrag;
                }
            }
            throw new NotSupportedException();
        }

        /// <summary>
        /// Any exception from the export, for example a format error while parsing the x range, is
        /// shown in a message box instead of leaving the event handler, and nothing is copied.
        /// </summary>
        private void buttonInZwischenablage_Click(object sender, EventArgs e)
        {
            try
            {
                Berechnen();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Fehler: " + ex.Message, "FEHLER");
            }
        }

        /// <summary>
        /// Order matters here. The ranges are read first, and their format errors throw to the
        /// click handler. Then the x header row is built and the widths are parsed; width errors
        /// show their own message and return null. Only after that are the inlet values pushed into
        /// the strategy, before any row is computed.
        /// </summary>
        private void Berechnen()
        {
            if (m_DatenExportStrategy == null)
                return;
            IEnumerable<int> plattenAbstände = HolePlattenAbstände();
            IEnumerable<int> kantenLängen = HoleKantenlängen();
            IEnumerable<double> xWerte = HoleXWerte();

            List<List<string>> alle = new List<List<string>>();

            // Header row: the axis label in the first cell, then each x value rounded to the digit
            // count of the x quantity. Every data row below lines up with it cell by cell.
            List<string> xLine = new List<string>();
            xLine.Add(HoleDatenbeschriftung());
            var aktuellerEintrag = (DatenExportGrösseEintrag)cbXAchse.SelectedItem;
            foreach (var xWert in xWerte)
            {
                int nachkommastellen = HoleNachkommastellen(aktuellerEintrag.TypedValue);
                xLine.Add(Math.Round(xWert, nachkommastellen).ToString(CultureInfo.CurrentCulture));
            }
            alle.Add(xLine);

            // A null result means the width text could not be parsed and a message was already
            // shown, so this method just leaves.
            IEnumerable<double> eingegebeneBreiten = HoleEingegebeneBreiten();
            if (eingegebeneBreiten == null)
                return;

            // Parsing stops at the first bad field, but the fields before it have already been
            // written to the shared strategy.
            if (!ÜbernehmeEintrittswerte())
            {
                MessageBox.Show(this, "Fehler bei den Eintrittswerten", "FEHLER");
                return;
            }

            // One block of rows per width, and both width arguments of the row method receive this
            // same value. Counterflow strategies loop edge length outside and spacing inside; all
            // others loop spacing outside and edge length inside, which fixes the row order.
            // Combinations the strategy rejects come back as null and are left out.
            foreach (var eingegebeneBreite in eingegebeneBreiten)
            {
                double breite = eingegebeneBreite;
                try
                {
                    // The finally block restores the cursor even when a row computation throws;
                    // the exception still reaches the click handler.
                    Cursor = Cursors.WaitCursor;
                    if (m_DatenExportStrategy is GegenstromDatenExportStrategy)
                    {
                        foreach (var kante in kantenLängen)
                        {
                            foreach (var abstand in plattenAbstände)
                            {
                                var zeile = Berechnen(abstand, kante, xWerte, breite, eingegebeneBreite);
                                if (zeile != null)
                                {
                                    alle.Add(zeile);
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (var abstand in plattenAbstände)
                        {
                            foreach (var kante in kantenLängen)
                            {
                                var zeile = Berechnen(abstand, kante, xWerte, breite, eingegebeneBreite);
                                if (zeile != null)
                                {
                                    alle.Add(zeile);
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
            // Two renderings of the same table: one separated by the current culture's list
            // separator and one separated by tabs. Both start with the version line and the
            // environment line, and separators go only between cells, never after the last one.
            StringBuilder alleDatenMitFormat = new StringBuilder();
            StringBuilder alleDatenSmall = new StringBuilder();
            string version = "Winpoly.Net V" + AppUpdaterUtilities.GetApplicationVersion() + Environment.NewLine;
            alleDatenMitFormat.Append(version);
            alleDatenSmall.Append(version);
            string umgebungsdaten = HoleUmgebungsdaten() + Environment.NewLine;
            alleDatenMitFormat.Append(umgebungsdaten);
            alleDatenSmall.Append(umgebungsdaten);
            foreach (var zeile in alle)
            {
                for (int i = 0; i < zeile.Count; i++)
                {
                    var eintrag = zeile[i];
                    alleDatenMitFormat.Append(eintrag);
                    alleDatenSmall.Append(eintrag);
                    if (i < zeile.Count - 1)
                    {
                        alleDatenMitFormat.Append(CultureInfo.CurrentCulture.TextInfo.ListSeparator);
                        alleDatenSmall.Append('\t');
                    }
                }
                alleDatenMitFormat.Append(Environment.NewLine);
                alleDatenSmall.Append(Environment.NewLine);
            }

            // The tab-separated text is passed first and the list-separator text second.
            ClipbardUtilities.SetToClipboard(alleDatenSmall.ToString(), alleDatenMitFormat.ToString());
        }

        /// <summary>
        /// Builds the environment line from the raw text of the input boxes, not from parsed
        /// values, so the header shows exactly what was typed. Ref reads ABL only when optABL is
        /// checked.
        /// </summary>
        private string HoleUmgebungsdaten()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("AUL: t=" + txtAULTemperatur.Text + "°C; ");
            sb.Append("phi=" + txtAULRelFeuchte.Text + "%  |  ");
            sb.Append("ABL: t=" + txtABLTemperatur.Text + "°C; ");
            sb.Append("phi=" + txtABLRelFeuchte.Text + "%  |  ");
            sb.Append("R=" + txtR.Text + "; ");
            sb.Append("H=" + txtHöheÜberMeer.Text + "m; ");
            sb.Append("p(H)=" + txtLuftdruck.Text + "hPa; ");
            sb.Append("Ref=" + (optABL.Checked ? "ABL" : "AUL"));
            return sb.ToString();
        }

        /// <summary>
        /// Builds one output row for a spacing/edge/width combination, or returns null when the
        /// strategy says the combination does not exist. The first cell is the strategy's type key,
        /// followed by one y value per x value.
        /// </summary>
        private List<string> Berechnen(int abstand, int kante, IEnumerable<double> xWerte, double breite, double eingegebeneBreite)
        {
            if (!m_DatenExportStrategy.IstTypMöglich(abstand, kante))
                return null;

            // With the width entry method Breite, the typed value is reduced by the strategy's
            // HoleAbzugFürBöden deduction. For example, 500 typed with a deduction of 20 computes
            // with 480. With the other method the typed value is used as is.
            double aktiveBreite = eingegebeneBreite;
            if (m_DatenExportStrategy.BreitenEingabeMethode == BreitenEingabeMethode.Breite)
            {
                aktiveBreite -= m_DatenExportStrategy.HoleAbzugFürBöden(abstand, kante, breite);
            }

            List<string> zeile = new List<string>();
            // The type key is built from the typed width, not from the reduced one.
            string typName = m_DatenExportStrategy.HoleTypSchlüssel(abstand, kante, breite);
            zeile.Add(typName);

            var yAchsenEintrag = (DatenExportGrösseEintrag)cbYAchse.SelectedItem;
            // Rounding digits depend only on the y quantity, so they are fetched once per row.
            int nachkommastellen = HoleNachkommastellen(yAchsenEintrag.TypedValue);
            foreach (var xWert in xWerte)
            {
                // Starts as null, so any failure below leaves the cell as ---.
                double? yWert = null;
                try
                {
                    // Every y quantity is computed from the gap speed, so the x value is first
                    // converted into one according to the x-axis quantity.
                    double spaltGeschwindigkeit = BerechneSpaltGeschwindigkeitBeiX(abstand, kante, aktiveBreite, xWert);

                    switch (((DatenExportGrösseEintrag)cbYAchse.SelectedItem).TypedValue)
                    {
                        case DatenExportGrösseTypen.Druckverlust:
                            yWert = m_DatenExportStrategy.BerechneDruckverlust(abstand, kante, aktiveBreite, spaltGeschwindigkeit, false);
                            break;
                        case DatenExportGrösseTypen.StdDruckverlust:
                            yWert = m_DatenExportStrategy.BerechneDruckverlust(abstand, kante, aktiveBreite, spaltGeschwindigkeit, true);
                            break;
                        // Operating volume in m3/h from mass flow in kg/s is m * 3600 / density;
                        // for example, 0.6 kg/s at 1.2 kg/m3 gives 1800 m3/h.
                        case DatenExportGrösseTypen.Betriebsvolumen:
                            var massenstromBetriebsvolumen = m_DatenExportStrategy.BerechneMassenstrom(abstand, kante, spaltGeschwindigkeit, aktiveBreite);
                            var dichteBetriebsvolumen = m_DatenExportStrategy.HoleEffektiveLuftstromDichte();
                            yWert = massenstromBetriebsvolumen * 3600.0 / dichteBetriebsvolumen;
                            break;
                        // Nominal volume divides by the density HXFormeln gives for the strategy's
                        // height instead of by the operating density.
                        case DatenExportGrösseTypen.Nennvolumen:
                            var massenstromNennvolumen = m_DatenExportStrategy.BerechneMassenstrom(abstand, kante, spaltGeschwindigkeit, aktiveBreite);
                            var dichteNennvolumen = HXFormeln.BerechneNennvolumenDichte(m_DatenExportStrategy.HöheÜberMeer);
                            yWert = massenstromNennvolumen * 3600.0 / dichteNennvolumen;
                            break;
                        case DatenExportGrösseTypen.MassenstromProSekunde:
                            yWert = m_DatenExportStrategy.BerechneMassenstrom(abstand, kante, spaltGeschwindigkeit, aktiveBreite);
                            break;
                        // kg/h is the kg/s result times 3600.
                        case DatenExportGrösseTypen.MassenstromProStunde:
                            yWert = m_DatenExportStrategy.BerechneMassenstrom(abstand, kante, spaltGeschwindigkeit, aktiveBreite) * 3600.0;
                            break;
                        case DatenExportGrösseTypen.RWZTrocken:
                            yWert = m_DatenExportStrategy.BerechneTrockenWirkungsgrad(abstand, kante, aktiveBreite, spaltGeschwindigkeit);
                            break;
                        case DatenExportGrösseTypen.RWZFeucht:
                            yWert = m_DatenExportStrategy.BerechneFeuchtWirkungsgrad(abstand, kante, aktiveBreite, spaltGeschwindigkeit);
                            break;
                        case DatenExportGrösseTypen.Rückfeuchtzahl:
                            yWert = m_DatenExportStrategy.BerechneRückfeuchtzahl(abstand, kante, aktiveBreite, spaltGeschwindigkeit);
                            break;
                        case DatenExportGrösseTypen.RückfeuchtzahlWinterKurve:
                            yWert = m_DatenExportStrategy.BerechneRFZKurvenwert(abstand, kante, aktiveBreite, spaltGeschwindigkeit, false);
                            break;
                        case DatenExportGrösseTypen.RückfeuchtzahlSommerKurve:
                            yWert = m_DatenExportStrategy.BerechneRFZKurvenwert(abstand, kante, aktiveBreite, spaltGeschwindigkeit, true);
                            break;
                        case DatenExportGrösseTypen.KWert:
                            yWert = m_DatenExportStrategy.BerechnekWert(abstand, kante, aktiveBreite, spaltGeschwindigkeit);
                            break;
                        // The four speed quantities would land here; they are kept out of the y
                        // list.
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                }
                catch (Exception)
                {
                }
                // Any exception from the conversion or from the strategy is swallowed above. The
                // cell then shows --- and the row goes on with the next x value.
                if (yWert == null)
                {
                    zeile.Add("---");
                }
                else
                {
                    zeile.Add(Math.Round(yWert.Value, nachkommastellen).ToString(CultureInfo.CurrentCulture));
                }
            }

            return zeile;
        }

        /// <summary>
        /// Parses the width field. A single token such as 500 is parsed as a double; "from-to" or
        /// "from-to:step" is parsed as integers and expanded inclusively with a default step of
        /// 100. For example, 100-900:50 gives 17 widths from 100 to 900, and 100-300 gives 100,
        /// 200, 300. A "to" below "from" gives an empty list, so only the header row is copied.
        /// </summary>
        private IEnumerable<double> HoleEingegebeneBreiten()
        {
            string[] tokens = txtAktiveBreite.Text.Split('-');
            List<double> result = new List<double>();
            try
            {
                if (tokens.Length == 1)
                {
                    result.Add(double.Parse(tokens[0]));
                }
                else
                {
                    int schrittWeite = 100; // Standard-Schrittweite
                    int von = int.Parse(tokens[0]);
                    string[] tokens2 = tokens[1].Split(':');
                    int bis;
                    if (tokens2.Length == 1)
                    {
                        // Without a colon, tokens[1] is the whole upper bound.
                        bis = int.Parse(tokens[1]);
                    }
                    else
                    {
                        bis = int.Parse(tokens2[0]);
                        schrittWeite = int.Parse(tokens2[1]);
                    }
                    for (int zahl = von; zahl <= bis; zahl += schrittWeite)
                    {
                        result.Add(zahl);
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show(this, "Fehler bei Eingabe Aktive Breite", "FEHLER");
                return null;
            }
            return result;
        }

        /// <summary>
        /// Label for the header row's first cell, for example "(Anströmgeschw. [m/s]; RWZ
        /// (trocken))" with the default axes.
        /// </summary>
        string HoleDatenbeschriftung()
        {
            return "(" + cbXAchse.Text + "; " + cbYAchse.Text + ")";
        }

        /// <summary>
        /// Converts one x value of the selected x quantity into the gap speed that every strategy
        /// calculation takes. Pressure and volume inputs are inverted by the strategy; speed and
        /// mass-flow inputs are converted here first.
        /// </summary>
        private double BerechneSpaltGeschwindigkeitBeiX(int abstand, int kante, double aktiveBreite, double x)
        {
            switch (((DatenExportGrösseEintrag)cbXAchse.SelectedItem).TypedValue)
            {
                case DatenExportGrösseTypen.Druckverlust:
                    return m_DatenExportStrategy.BerechneSpaltGeschwindigkeitBeiDruckverlust(abstand, kante, aktiveBreite, x, false);
                case DatenExportGrösseTypen.StdDruckverlust:
                    return m_DatenExportStrategy.BerechneSpaltGeschwindigkeitBeiDruckverlust(abstand, kante, aktiveBreite, x, true);
                // Face speed becomes gap speed by a fixed factor of 2, so 1.5 m/s becomes 3.0 m/s.
                case DatenExportGrösseTypen.Anströmgeschwindigkeit:
                    return x*2.0;
                // Standard face speed is doubled and scaled by 1.2 / operating density; x = 1 m/s
                // at 1.0 kg/m3 gives 2 * 1.2 = 2.4 m/s.
                case DatenExportGrösseTypen.StdAnströmgeschwindigkeit:
                    var effektiveDichte = m_DatenExportStrategy.HoleEffektiveLuftstromDichte();
                    var normDichte = 1.2; //KgM3
                    return (x * 2.0) * (normDichte / effektiveDichte);
                case DatenExportGrösseTypen.Spaltgeschwindigkeit:
                    return x;
                // The same density ratio applies, without the factor 2.
                case DatenExportGrösseTypen.StdSpaltgeschwindigkeit:
                    var effektiveDichte2 = m_DatenExportStrategy.HoleEffektiveLuftstromDichte();
                    var normDichte2 = 1.2; //KgM3

                    var spaltGeschwindigkeitImNorm = x;
                    var spaltGeschwindigkeitImBetrieb = spaltGeschwindigkeitImNorm * (normDichte2 / effektiveDichte2);
                    return spaltGeschwindigkeitImBetrieb;
                case DatenExportGrösseTypen.Betriebsvolumen:
                    return m_DatenExportStrategy.BerechneSpaltGeschwindigkeitBeiVolumen(abstand, kante, aktiveBreite, x);
                // Nominal volume is scaled by nominal / operating density and then inverted like
                // the operating volume. For example, 1000 m3/h with densities 1.2 and 1.0 gives
                // 1200 m3/h.
                case DatenExportGrösseTypen.Nennvolumen:
                    var effektiveDichte3 = m_DatenExportStrategy.HoleEffektiveLuftstromDichte();
                    var dichteNennvolumen = HXFormeln.BerechneNennvolumenDichte(m_DatenExportStrategy.HöheÜberMeer);
                    var volumenNennvolumen = x * (dichteNennvolumen / effektiveDichte3);
                    var spaltGeschwindigkeit = m_DatenExportStrategy.BerechneSpaltGeschwindigkeitBeiVolumen(abstand, kante, aktiveBreite, volumenNennvolumen);
                    return spaltGeschwindigkeit;
                // kg/s becomes operating m3/h as x / density * 3600; for example, 0.5 kg/s at 1.25
                // kg/m3 gives 1440 m3/h.
                case DatenExportGrösseTypen.MassenstromProSekunde:
                    var massenstrom = x;
                    var effektiveDichte5 = m_DatenExportStrategy.HoleEffektiveLuftstromDichte();
                    var betriebsvolumen = massenstrom / effektiveDichte5 * 3600.0;
                    var spaltGeschwindigkeit2 = m_DatenExportStrategy.BerechneSpaltGeschwindigkeitBeiVolumen(abstand, kante, aktiveBreite, betriebsvolumen);
                    return spaltGeschwindigkeit2;
                // kg/h divided by density is already m3/h, so no factor 3600 is needed; 1440 kg/h
                // at 1.2 kg/m3 gives 1200 m3/h.
                case DatenExportGrösseTypen.MassenstromProStunde:
                    var eingegebenerMassenstrom = x;
                    var effektiveDichte6 = m_DatenExportStrategy.HoleEffektiveLuftstromDichte();
                    var betriebsvolumenMassenstromProStunde = eingegebenerMassenstrom/effektiveDichte6;
                    var spaltGeschwindigkeitFürMassenstromProStunde = m_DatenExportStrategy.BerechneSpaltGeschwindigkeitBeiVolumen(abstand, kante, aktiveBreite, betriebsvolumenMassenstromProStunde);
                    return spaltGeschwindigkeitFürMassenstromProStunde;
                // Only the y-only quantities land here, and they are not offered in the x list.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Decimal digits used when rounding for output: 0 for pressures, volumes and kg/h; 2 for
        /// speeds; 3 for kg/s, the efficiencies, the moisture ratios and the k-value. Any other
        /// type throws, so a new enum value needs a case here.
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
                    return 3;
                case DatenExportGrösseTypen.RWZFeucht:
                    return 3;
                case DatenExportGrösseTypen.Rückfeuchtzahl:
                case DatenExportGrösseTypen.RückfeuchtzahlWinterKurve:
                case DatenExportGrösseTypen.RückfeuchtzahlSommerKurve:
                    return 3;
                case DatenExportGrösseTypen.KWert:
                    return 3;
                default:
                    throw new ArgumentOutOfRangeException("grösse");
            }
        }

        /// <summary>
        /// Reads the x range with the current culture; parse errors throw to the click handler. An
        /// empty 'bis' means a single point, and when von equals bis the step box is not read.
        /// Values grow from von while they stay within bis plus 1e-7, a tolerance that keeps the
        /// end point despite accumulated rounding, so 0.5 to 9 step 0.5 gives 18 values. A negative
        /// step, or a bis below von, yields only von.
        /// </summary>
        private IEnumerable<double> HoleXWerte()
        {
            double von = double.Parse(txtXVon.Text);
            double bis = von;
            if (!string.IsNullOrEmpty(txtXBis.Text))
            {
                bis = double.Parse(txtXBis.Text);
            }
            double schrittweite = 1;
            if (von != bis)
            {
                schrittweite = double.Parse(txtXSchrittWeite.Text);
            }

            List<double> result = new List<double>();
            result.Add(von);
            double next = von + schrittweite;
            while (schrittweite >= 0 && next <= bis + 0.0000001)
            {
                result.Add(next);
                next += schrittweite;
                // With a zero step the loop ends after one pass.
                if (schrittweite == 0)
                    break;
            }
            return result;
        }

        /// <summary>
        /// cbKLBis lists only the items from cbKLVon's selection onward, so its index is an offset
        /// from cbKLVon's index. For example, with items 10, 20, 30, 40, 20 selected (index 1) and
        /// 40 picked in cbKLBis (index 2), i runs from 1 to 3 and yields 20, 30, 40. Items are
        /// parsed with the invariant culture.
        /// </summary>
        private IEnumerable<int> HoleKantenlängen()
        {
            List<int> result = new List<int>();
            for (int i = cbKLVon.SelectedIndex; i <= cbKLVon.SelectedIndex + cbKLBis.SelectedIndex; i++)
            {
                var value = int.Parse(cbKLVon.Items[i].ToString(), CultureInfo.InvariantCulture);
                result.Add(value);
            }
            return result;
        }

        /// <summary>
        /// Uses the same offset scheme as HoleKantenlängen, applied to the spacing combos.
        /// </summary>
        private IEnumerable<int> HolePlattenAbstände()
        {
            List<int> result = new List<int>();
            for (int i = cbPVon.SelectedIndex; i <= cbPVon.SelectedIndex + cbPBis.SelectedIndex; i++)
            {
                var value = int.Parse(cbPVon.Items[i].ToString(), CultureInfo.InvariantCulture);
                result.Add(value);
            }
            return result;
        }

        /// <summary>
        /// Refills the spacing combos from the strategy. The Von handler is detached while its data
        /// source changes, because rebinding can raise SelectedIndexChanged and would re-enter this
        /// method. The list is copied before trimming because cbPVon stays bound to the original.
        /// </summary>
        private void UpdatePlattenabstandBox()
        {
            List<string> plattenabstände = m_DatenExportStrategy.HoleMöglichePlattenabstände();
            cbPVon.SelectedIndexChanged -= cbPVon_SelectedIndexChanged;
            SetzeDatenquelle(cbPVon, plattenabstände);
            cbPVon.SelectedIndexChanged += cbPVon_SelectedIndexChanged;
            plattenabstände = new List<string>(plattenabstände);
            // offset is the index of the last item before the selection, or -1 when the first item
            // is selected. For example, 5, 7, 10 with 7 selected removes 5 and leaves 7, 10 for
            // cbPBis.
            var offset = plattenabstände.IndexOf((string)cbPVon.SelectedItem) - 1;
            if (offset >= 0)
            {
                plattenabstände.RemoveRange(0, offset + 1);
            }
            SetzeDatenquelle(cbPBis, plattenabstände);
        }

        /// <summary>
        /// Edge lengths depend on the selected spacing, so this must run after
        /// UpdatePlattenabstandBox has settled cbPVon. Detaching the handler and trimming work as
        /// for the spacing combos.
        /// </summary>
        private void UpdateKantenlängeBox()
        {
            var plattenabstand = int.Parse((string)cbPVon.SelectedItem, CultureInfo.InvariantCulture);
            List<string> kantenLängen = m_DatenExportStrategy.HoleMöglicheKanten(plattenabstand);
            cbKLVon.SelectedIndexChanged -= cbKLVon_SelectedIndexChanged;
            SetzeDatenquelle(cbKLVon, kantenLängen);
            cbKLVon.SelectedIndexChanged += cbKLVon_SelectedIndexChanged;
            kantenLängen = new List<string>(kantenLängen);
            var offset = kantenLängen.IndexOf((string)cbKLVon.SelectedItem) - 1;
            if (offset >= 0)
            {
                kantenLängen.RemoveRange(0, offset + 1);
            }
            SetzeDatenquelle(cbKLBis, kantenLängen);
        }

        /// <summary>
        /// Rebinds a combo and keeps its selected text if the new list still contains it; otherwise
        /// the first item is selected. For example, 7 selected and a new list 5, 10 ends with 5
        /// selected.
        /// </summary>
        private void SetzeDatenquelle(ComboBox comboBox, object source)
        {
            string selektiert = (string)comboBox.SelectedItem;
            comboBox.DataSource = source;
            comboBox.SelectedItem = selektiert;
            if (comboBox.SelectedIndex < 0)
            {
                comboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// A new start spacing trims cbPBis, and because edge lengths depend on spacing, both
        /// edge-length combos are refreshed too.
        /// </summary>
        private void cbPVon_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdatePlattenabstandBox();
            UpdateKantenlängeBox();
        }

        /// <summary>
        /// Takes the first strategy whose Name equals the combo text and relabels the width field
        /// according to its width entry method. Then the dependent combos are rebuilt for the new
        /// type, keeping each selection where the same text is still offered.
        /// </summary>
        private void cbTyp_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_DatenExportStrategy = null;
            foreach (var unterstütztesModell in m_UnterstützteModelle)
            {
                if (unterstütztesModell.Name == cbTyp.Text)
                {
                    m_DatenExportStrategy = unterstütztesModell;
                    if (m_DatenExportStrategy.BreitenEingabeMethode == BreitenEingabeMethode.AkitveBreite)
                        lblAktiveBreite.Text = "Aktive Breite [mm]";
                    else
                        lblAktiveBreite.Text = "Breite [mm]";
                    break;
                }
            }

            UpdatePlattenabstandBox();
            UpdateKantenlängeBox();
        }

        /// <summary>
        /// Rebuilds cbKLBis so it starts at the new start edge length; cbKLVon keeps its selection
        /// through SetzeDatenquelle.
        /// </summary>
        private void cbKLVon_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateKantenlängeBox();
        }

        /// <summary>
        /// Copies the inlet conditions into the shared strategy in a fixed order, parsing each with
        /// NumberStyles.Any and the current culture, and returns false at the first unparsable
        /// field. The pressure box is only checked for a valid number; the strategy receives the
        /// height.
        /// </summary>
        private bool ÜbernehmeEintrittswerte()
        {
            double tmp;
            if (double.TryParse(txtR.Text, NumberStyles.Any, CultureInfo.CurrentCulture, out tmp))
            {
                m_DatenExportStrategy.R = tmp;
            }
            else return false;
            if (double.TryParse(txtABLTemperatur.Text, NumberStyles.Any, CultureInfo.CurrentCulture, out tmp))
            {
                m_DatenExportStrategy.EintrittAbluftTemperatur = tmp;
            }
            else return false;
            if (double.TryParse(txtABLRelFeuchte.Text, NumberStyles.Any, CultureInfo.CurrentCulture, out tmp))
            {
                m_DatenExportStrategy.EintrittAbluftRLF = tmp;
            }
            else return false;
            if (double.TryParse(txtAULTemperatur.Text, NumberStyles.Any, CultureInfo.CurrentCulture, out tmp))
            {
                m_DatenExportStrategy.EintrittAussenluftTemperatur = tmp;
            }
            else return false;
            if (double.TryParse(txtAULRelFeuchte.Text, NumberStyles.Any, CultureInfo.CurrentCulture, out tmp))
            {
                m_DatenExportStrategy.EintrittAussenluftRLF = tmp;
            }
            else return false;

            if (double.TryParse(txtHöheÜberMeer.Text, NumberStyles.Any, CultureInfo.CurrentCulture, out tmp))
            {
                m_DatenExportStrategy.HöheÜberMeer = tmp;
            }
            else return false;

            if (!double.TryParse(txtLuftdruck.Text, NumberStyles.Any, CultureInfo.CurrentCulture, out tmp))
            {
                return false;
            }

            // The radio choice sets which air stream the strategy treats as the reference.
            if (optABL.Checked)
                m_DatenExportStrategy.LuftTyp = LuftTyp.Abluft;
            else
                m_DatenExportStrategy.LuftTyp = LuftTyp.Aussenluft;

            return true;
        }

        /// <summary>
        /// Copies the text returned by PlateHeatExchangerService.OutputAllTypes and passes null as
        /// the second clipboard text.
        /// </summary>
        private void buttonAlleTypKombinationen_Click(object sender, EventArgs e)
        {
            string kennungen = PlateHeatExchangerService.OutputAllTypes();
            ClipbardUtilities.SetToClipboard(kennungen, null);
        }

        /// <summary>
        /// When the height box loses focus, the pressure is recomputed from it and shown with two
        /// decimals. Unparsable input, or an exception from the conversion, clears the pressure
        /// box.
        /// </summary>
        private void txtHöheÜberMeer_LostFocus(object sender, EventArgs e)
        {
            try
            {
                double meereshöhe;
                if (double.TryParse(txtHöheÜberMeer.Text, NumberStyles.Any, CultureInfo.CurrentCulture, out meereshöhe))
                {
                    txtLuftdruck.Text = HX.BerechneUmgebungsdruck(meereshöhe).ToString("0.00", CultureInfo.CurrentCulture);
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
        /// Inverse of the height handler: the height is recomputed from the pressure and shown as
        /// whole metres, and failures clear the height box.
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
    }
}
