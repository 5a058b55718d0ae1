/*
 * Provides an abstract search dialog for plate exchanger types. Subclasses supply the default
 * efficiency range and a context id, and they compute and fill the Resultate list. The constructor
 * sets the column headers with units. OnLoad then fills the filter controls from defaults overlaid
 * with the last stored settings, loads the customer types, attaches the change handlers, sets
 * m_IsLoaded and runs the first search. After that, every input change goes through
 * EingabeGeändert, which reads the controls into a SuchEinstellungen, hands it to
 * ErgebnisseBerechnenUndAnzeigen and stores it in a static field shared by every instance of every
 * subclass.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

namespace CalvoNor.Net
{
    /// <summary>
    /// Suchdialog für Plattentauscher
    /// </summary>
    internal abstract class frmTypSuche : WinpolyForm, IInputContainer, IUnitSystemMangerSupport
    {
        /// <summary>
        /// Appended in parentheses to the window title by SetzeTitel when not empty.
        /// </summary>
        private readonly string m_VerwendeterFall;
        /// <summary>
        /// Read only by SetzeTitel, to put the product name into the title.
        /// </summary>
        private readonly IProduktContext m_Context;
        /// <summary>
        /// Settings of the most recent search that got past the validation step in
        /// ErgebnisseSuchen; null until that first happens.
        /// </summary>
        private SuchEinstellungen m_VerwendeteSuchEinstellungen;
        /// <summary>
        /// Static, so one value is shared by all dialogs for the process lifetime. It is written by
        /// SpeichereEinstellungen and read by HoleInitEinstellungen and HoleGesetzteEinstellungen;
        /// it is null until the first save.
        /// </summary>
        private static SuchEinstellungen m_GlobaleLetzteEinstellungen;
        private readonly UnitSystemManager m_UnitSystemManager;

        /// <summary>
        /// Stays false until the end of OnLoad, so EingabeGeändert ignores CheckedChanged events
        /// that fire while the controls are being built and filled.
        /// </summary>
        private bool m_IsLoaded;

        /// <summary>
        /// Throws the RequestValidation event.
        /// </summary>
        public event RequestValidationEventHandler RequestValidation;

        public SuchEinstellungen VerwendeteSuchEinstellungen
        {
            get { return m_VerwendeteSuchEinstellungen; }
        }

        public bool IstTypGewählt
        {
            get { return Resultate.SelectedItems.Count > 0; }
        }

        /// <summary>
        /// Returns the first-column text of the first selected row, or null when nothing is
        /// selected; Resultate has MultiSelect off, so there is at most one.
        /// </summary>
        public string GewählterTyp
        {
            get
            {
                if (Resultate.SelectedIndices.Count > 0)
                {
                    ListViewItem listItem = Resultate.SelectedItems[0];
                    return listItem.Text;
                }
                return null;
            }
        }

        /// <summary>
        /// Null makes OnLoad leave inpBreite invalid (empty) unless a subclass returns a width.
        /// </summary>
        protected virtual double? InitBreite
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// OnLoad only honours this when IstInSerieGeschaltetMöglich is also true.
        /// </summary>
        protected virtual bool InitInSerieGeschaltet
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// When false, OnLoad removes column 9 from Resultate.
        /// </summary>
        protected virtual bool MitAULAbkühlungsSpalte
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gates both the enabled state of the arrangement radios and the restored side-by-side
        /// choice.
        /// </summary>
        protected virtual bool IstAnordnungNebeneinanderMöglich
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// When false, OnLoad forces dry mode and disables both radios, and SpeichereEinstellungen
        /// keeps the previously stored dry flag.
        /// </summary>
        protected virtual bool IstWirkungsgradFeuchtMöglich
        {
            get
            {
                return true;
            }
        }

        protected virtual bool IstInSerieGeschaltetMöglich
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Controls visibility only. HoleGesetzteEinstellungen reads the series radios only when
        /// rbAlle is both visible and enabled (see IstBaureihenAuswahlMöglich); otherwise the
        /// remembered or default filter is passed on.
        /// </summary>
        protected virtual bool IstBaureihenAuswahlSichtbar
        {
            get
            {
                return false;
            }
        }

        protected virtual bool IstBaureihenAuswahlMöglich
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// A non-empty value replaces the base text of lblMaxDiagonale in OnLoad.
        /// </summary>
        protected virtual string AlternativBezeichnungFürMaxDiagonale
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Supplies the efficiency range used when no stored range exists for the same search
        /// context.
        /// </summary>
        protected abstract void HoleStandardWirkungsgradBereich(out double von, out double bis);
        /// <summary>
        /// Must fill Resultate for the given settings. A WinpolyException thrown here is caught by
        /// ErgebnisseSuchen and its message is shown in lblMeldung.
        /// </summary>
        protected abstract void ErgebnisseBerechnenUndAnzeigen(SuchEinstellungen suchEinstellungen);
        /// <summary>
        /// Stored in each settings object. For example, with a stored context "A" holding 60–80 %,
        /// a dialog whose id is "B" starts with the subclass defaults instead.
        /// </summary>
        protected abstract string HoleSuchContextId();

        /// <summary>
        /// Set once by the constructor. Standard mode shows the ErP and H-class columns and the ErP
        /// checkbox; any other mode replaces column 10 with total effectiveness, drops column 11
        /// and hides the ErP controls.
        /// </summary>
        protected EnvironmentMode EnvironmentMode { get; }

        public UnitSystemManager UnitSystemManager
        {
            get { return m_UnitSystemManager; }
        }

        /// <summary>
        /// Only builds the controls. The unit system manager, context and environment mode stay
        /// unset, so the protected constructor is the one that prepares the dialog for use.
        /// </summary>
        public frmTypSuche()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Lets subclasses reach the "Grundtyp wählen" radio button.
        /// </summary>
        protected RadioButton KundengerätRadioButton
        {
            get { return radioButtonGrundtypen; }
        }

        protected RadioButton ANRadioButton
        {
            get { return rbAN; }
        }

        /// <summary>
        /// Chains to this() so the controls exist before the column headers and ranges below are
        /// set.
        /// </summary>
        protected frmTypSuche(EnvironmentMode environmentMode,
                              IProduktContext context,
                              string verwendeterFall,
                              UnitSystemManager unitSystemManager,
                              PlattentauscherTypen.Blockmaterial blockmaterial = PlattentauscherTypen.Blockmaterial.Aluminium)
            : this()
        {
            m_UnitSystemManager = unitSystemManager;

            // Default label text id; AktualisiereBreiteUndDiagonale switches it to the height text
            // in side-by-side mode.
            lblBreite.AlternativeTextId = "frmTypSuche.lblBreite.Text";

            m_VerwendeterFall = verwendeterFall;
            m_Context = context;
            EnvironmentMode = environmentMode;

            // Spaltenüberschriften setzen, da Einheiten unbekannt sind

            Resultate.Columns[0].Text = TextService.Get("Plattentauscher.Suchergebnis.Typ");
            // Headers are set by index, so they depend on the twelve-column order built in
            // InitializeComponent.
            Resultate.Columns[1].Text = TextService.Get("Plattentauscher.Suchergebnis.Bypass");
            // Fixed unit: for example, text "X" becomes "X [%]".
            Resultate.Columns[2].Text = HoleTextMitEinheit("Plattentauscher.Suchergebnis.RückwärmezahlFeucht", "%");
            Resultate.Columns[3].Text = HoleTextMitEinheit("Plattentauscher.Suchergebnis.RückwärmezahlTrocken", "%");
            // Units come from the unit system manager, so the headers match the active unit
            // system.
            Resultate.Columns[4].Text = HoleTextMitEinheit("Plattentauscher.Suchergebnis.AustrittTemperatur", PhysicalQuantityType.Temperature);
            Resultate.Columns[5].Text = HoleTextMitEinheit("Plattentauscher.Suchergebnis.DruckverlustAbluft", PhysicalQuantityType.PressureLoss);
            Resultate.Columns[6].Text = HoleTextMitEinheit("Plattentauscher.Suchergebnis.DruckverlustAussenluft", PhysicalQuantityType.PressureLoss);
            Resultate.Columns[7].Text = HoleTextMitEinheit("Plattentauscher.Suchergebnis.Leistung", PhysicalQuantityType.Power);
            Resultate.Columns[8].Text = TextService.Get("Plattentauscher.Suchergebnis.Preis");
            Resultate.Columns[9].Text = HoleTextMitEinheit("Plattentauscher.Suchergebnis.AULAbkühlung", PhysicalQuantityType.Temperature);

            if (EnvironmentMode == EnvironmentMode.Standard)
            {
                // An empty unit makes the string overload add no brackets.
                Resultate.Columns[10].Text = HoleTextMitEinheit("Plattentauscher.Suchergebnis.ErP", "");
                Resultate.Columns[11].Text = HoleTextMitEinheit("Plattentauscher.Suchergebnis.HKlasse", "");
            }
            else
            {
                Resultate.Columns[10].Text = HoleTextMitEinheit("Plattentauscher.Suchergebnis.TotaleEffektivität", "%");
                // Removing 11 here and 9 later in OnLoad works because the higher index goes
                // first, so index 9 still names the AUL column.
                Resultate.Columns.RemoveAt(11);
            }

            // Replaces the 0–99.9 range given in InitializeComponent with 0.1–100.
            inpVonWirkungsgrad.MinValue = 0.1;
            inpVonWirkungsgrad.MaxValue = 100;
            inpBisWirkungsgrad.MinValue = 0.1;
            inpBisWirkungsgrad.MaxValue = 100;

            // Attached here rather than in OnLoad, so the accept button follows the selection from
            // the start.
            Resultate.SelectedIndexChanged += Resultate_SelectedIndexChanged;

            // The AN and CA radio captions depend on the block material, which defaults to
            // aluminium.
            AktualisiereBaureihenBeschriftung(blockmaterial);
        }

        /// <summary>
        /// Always appends the unit in brackets, e.g. text "X" and unit "Pa" give "X [Pa]".
        /// </summary>
        protected string HoleTextMitEinheit(string textId, PhysicalQuantityType physicalQuantityType)
        {
            StringBuilder resultTextBuilder = new StringBuilder(TextService.Get(textId));

            resultTextBuilder.Append(" [");
            resultTextBuilder.Append(m_UnitSystemManager.GetUnit(physicalQuantityType));
            resultTextBuilder.Append("]");

            return resultTextBuilder.ToString();
        }

        /// <summary>
        /// Adds the bracketed unit only when unit is neither null nor empty.
        /// </summary>
        protected string HoleTextMitEinheit(string textId, string unit)
        {
            StringBuilder resultTextBuilder = new StringBuilder(TextService.Get(textId));

            if (!String.IsNullOrEmpty(unit))
            {
                resultTextBuilder.Append(" [");
                resultTextBuilder.Append(unit);
                resultTextBuilder.Append("]");
            }

            return resultTextBuilder.ToString();
        }

        /// <summary>
        /// Null or empty text hides the message label instead of showing an empty one.
        /// </summary>
        protected void MeldungAusgeben(string text)
        {
            if (String.IsNullOrEmpty(text))
            {
                lblMeldung.Visible = false;
                return;
            }

            lblMeldung.Visible = true;
            lblMeldung.Text = text;
        }

        /// <summary>
        /// Central reaction to every input change. Because it saves after each search, the static
        /// settings follow live edits, not only a closed dialog.
        /// </summary>
        protected virtual void EingabeGeändert()
        {
            if (!m_IsLoaded)
                return;

            // Clears the list before ErgebnisseSuchen runs.
            Resultate.Items.Clear();
            ErgebnisseSuchen();
            SpeichereEinstellungen();
        }

        /// <summary>
        /// Starts from the AllgemeineParameter defaults and the subclass values, then overwrites
        /// them with the last stored settings, if any. The width is never restored, because
        /// SpeichereEinstellungen stores it as null.
        /// </summary>
        protected virtual SuchEinstellungen HoleInitEinstellungen()
        {
            SuchEinstellungen einstellungen = new SuchEinstellungen();

            double standardVon;
            double standardBis;

            HoleStandardWirkungsgradBereich(out standardVon, out standardBis);

            einstellungen.Breite = InitBreite;
            einstellungen.MaxDiagonale = null;
            einstellungen.MaxDruckverlustEA = AllgemeineParameter.Einstellungen.MaximalerDruckverlust;
            einstellungen.MaxDruckverlustSA = AllgemeineParameter.Einstellungen.MaximalerDruckverlust;
            einstellungen.BaureihenFilter = AllgemeineParameter.Einstellungen.BaureihenFilter;
            einstellungen.VonWirkungsgrad = standardVon;
            einstellungen.BisWirkungsgrad = standardBis;
            einstellungen.Kundentyp = null;
            // Not taken from the stored settings, so the dialog always opens in dry mode.
            einstellungen.WirkungsgradTrocken = true;
            einstellungen.GeräteNebeneinander = false;
            einstellungen.ErPFilter = false;

            if (m_GlobaleLetzteEinstellungen != null)
            {
                einstellungen.MaxDiagonale = m_GlobaleLetzteEinstellungen.MaxDiagonale;
                einstellungen.ErPFilter = m_GlobaleLetzteEinstellungen.ErPFilter;
                einstellungen.MaxDruckverlustEA = m_GlobaleLetzteEinstellungen.MaxDruckverlustEA;
                einstellungen.MaxDruckverlustSA = m_GlobaleLetzteEinstellungen.MaxDruckverlustSA;
                einstellungen.BaureihenFilter = m_GlobaleLetzteEinstellungen.BaureihenFilter;
                einstellungen.GeräteNebeneinander = m_GlobaleLetzteEinstellungen.GeräteNebeneinander;
                einstellungen.Kundentyp = m_GlobaleLetzteEinstellungen.Kundentyp;

                // The efficiency range carries over only between dialogs with the same search
                // context id.
                if (m_GlobaleLetzteEinstellungen.SuchContextId == HoleSuchContextId())
                {
                    einstellungen.VonWirkungsgrad = m_GlobaleLetzteEinstellungen.VonWirkungsgrad;
                    einstellungen.BisWirkungsgrad = m_GlobaleLetzteEinstellungen.BisWirkungsgrad;
                }
            }

            return einstellungen;
        }

        /// <summary>
        /// Reads the current controls into a new settings object; any input that is not valid
        /// becomes null.
        /// </summary>
        protected virtual SuchEinstellungen HoleGesetzteEinstellungen()
        {
            SuchEinstellungen einstellungen = new SuchEinstellungen();

            einstellungen.SuchContextId = HoleSuchContextId();

            if (inpMaximaleDiagonale.IsValid) einstellungen.MaxDiagonale = inpMaximaleDiagonale.Value;
            else einstellungen.MaxDiagonale = null;

            // One pressure-loss input fills both the EA and SA limits.
            if (inpMaximaleDruckverlustFortluft.IsValid)
            {
                einstellungen.MaxDruckverlustEA = inpMaximaleDruckverlustFortluft.Value;
                einstellungen.MaxDruckverlustSA = einstellungen.MaxDruckverlustEA;
            }
            else
            {
                einstellungen.MaxDruckverlustEA = null;
                einstellungen.MaxDruckverlustSA = null;
            }

            if (inpVonWirkungsgrad.IsValid) einstellungen.VonWirkungsgrad = inpVonWirkungsgrad.Value;
            else einstellungen.VonWirkungsgrad = null;

            if (inpBisWirkungsgrad.IsValid) einstellungen.BisWirkungsgrad = inpBisWirkungsgrad.Value;
            else einstellungen.BisWirkungsgrad = null;

            einstellungen.WirkungsgradTrocken = rbDry.Checked;
            einstellungen.GeräteNebeneinander = radioNebeneinander.Checked;
            einstellungen.InSerieGeschaltet = chkInSerieGeschaltet.Checked;

            // Fallback chain: the global default, then the last stored filter, then the radios,
            // but only when the series choice is visible and enabled.
            BaureihenFilter baureihenFilter = AllgemeineParameter.Einstellungen.BaureihenFilter;

            if (m_GlobaleLetzteEinstellungen != null)
                baureihenFilter = m_GlobaleLetzteEinstellungen.BaureihenFilter;

            if (rbAlle.Visible && rbAlle.Enabled)
            {
                if (rbAN.Checked)
                    baureihenFilter = BaureihenFilter.AN;
                else if (rbCA.Checked)
                    baureihenFilter = BaureihenFilter.CA;
                else
                    baureihenFilter = BaureihenFilter.Alle;
            }

            einstellungen.BaureihenFilter = baureihenFilter;

            // Kundentyp stays null when "Alle" is checked or no customer type is selected.
            KundentypEintrag eintrag = cbGrundtypen.SelectedItem as KundentypEintrag;

            if (eintrag != null && !radioButtonAlle.Checked)
                einstellungen.Kundentyp = eintrag.Row.KUNDTYP;

            if (inpBreite.IsValid) einstellungen.Breite = inpBreite.Value;
            else einstellungen.Breite = null;

            // Read even when the checkbox is hidden; OnLoad unchecks it outside Standard mode, so
            // it is false there.
            einstellungen.ErPFilter = chkErP2018.Checked;

            return einstellungen;
        }

        /// <summary>
        /// Order matters. Control values are written before the change handlers are attached and
        /// before m_IsLoaded is set, so no search runs until the single EingabeGeändert call at the
        /// end.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            SetzeTitel();

            if (!string.IsNullOrEmpty(AlternativBezeichnungFürMaxDiagonale))
                lblMaxDiagonale.AlternativeBaseText = AlternativBezeichnungFürMaxDiagonale;

            if (!MitAULAbkühlungsSpalte)
                Resultate.Columns.RemoveAt(9);

            SuchEinstellungen init = HoleInitEinstellungen();

            if (init.Breite.HasValue) inpBreite.Value = init.Breite.Value;
            else inpBreite.SetInvalid();

            if (init.MaxDiagonale.HasValue) inpMaximaleDiagonale.Value = init.MaxDiagonale.Value;
            else inpMaximaleDiagonale.SetInvalid();

            if (init.MaxDruckverlustEA.HasValue) inpMaximaleDruckverlustFortluft.Value = init.MaxDruckverlustEA.Value;
            else inpMaximaleDruckverlustFortluft.SetInvalid();

            if (init.VonWirkungsgrad.HasValue) inpVonWirkungsgrad.Value = init.VonWirkungsgrad.Value;
            else inpVonWirkungsgrad.SetInvalid();

            if (init.BisWirkungsgrad.HasValue) inpBisWirkungsgrad.Value = init.BisWirkungsgrad.Value;
            else inpBisWirkungsgrad.SetInvalid();

            // Dry is forced when wet is not possible. rbWet is set explicitly as the inverse.
            rbDry.Checked = (init.WirkungsgradTrocken || !IstWirkungsgradFeuchtMöglich);
            rbWet.Checked = !rbDry.Checked;

            if (!IstWirkungsgradFeuchtMöglich)
            {
                rbDry.Enabled = false;
                rbWet.Enabled = false;
            }

            chkInSerieGeschaltet.Checked = InitInSerieGeschaltet && IstInSerieGeschaltetMöglich;
            chkInSerieGeschaltet.Enabled = IstInSerieGeschaltetMöglich;

            if (EnvironmentMode == EnvironmentMode.Standard)
            {
                chkErP2018.Checked = init.ErPFilter;
            }
            else
            {
                chkErP2018.Checked = false;
                chkErP2018.Visible = false;
                lblErP2018.Visible = false;
            }

            lblBaureihe.Visible = IstBaureihenAuswahlSichtbar;
            rbAlle.Visible = IstBaureihenAuswahlSichtbar;
            rbAN.Visible = IstBaureihenAuswahlSichtbar;
            rbCA.Visible = IstBaureihenAuswahlSichtbar;

            rbAlle.Enabled = IstBaureihenAuswahlMöglich;
            rbAN.Enabled = IstBaureihenAuswahlMöglich;
            rbCA.Enabled = IstBaureihenAuswahlMöglich;

            // The stored series filter is restored into the radios only when the series choice is
            // enabled.
            if (IstBaureihenAuswahlMöglich && IstBaureihenAuswahlMöglich)
            {
                switch (init.BaureihenFilter)
                {
                    case BaureihenFilter.Alle:
                        rbAlle.Checked = true;
                        break;
                    case BaureihenFilter.AN:
                        rbAN.Checked = true;
                        break;
                    case BaureihenFilter.CA:
                        rbCA.Checked = true;
                        break;
                }
            }

            // Kundentypen laden

            KundentypEintrag selectedItem = null;

            // Rows with an empty KUNDTYP get no combo entry and can never be selected. If several
            // rows match the stored type, the last match wins.
            if (AllgemeineParameter.KundentypenVorhanden)
            {
                foreach (KundentypenRow row in AllgemeineParameter.Kundentypen.Rows)
                {
                    KundentypEintrag eintrag = null;

                    if (!String.IsNullOrEmpty(row.KUNDTYP))
                    {
                        eintrag = new KundentypEintrag(row);
                        cbGrundtypen.Items.Add(eintrag);
                    }

                    if (!String.IsNullOrEmpty(init.Kundentyp) && row.KUNDTYP == init.Kundentyp)
                        selectedItem = eintrag;
                }
            }

            // With no entries, the customer-type radio is disabled and the dialog stays on "Alle".
            if (cbGrundtypen.Items.Count == 0)
            {
                radioButtonGrundtypen.Checked = false;
                radioButtonGrundtypen.Enabled = false;
            }

            // Restores a saved customer type. No CheckedChanged handler is attached yet, so this
            // triggers no search.
            if (!String.IsNullOrEmpty(init.Kundentyp) && selectedItem != null)
            {
                radioButtonGrundtypen.Checked = true;
                cbGrundtypen.SelectedItem = selectedItem;
            }

            // Side-by-side is restored only if that arrangement is allowed for this dialog.
            radioNebeneinander.Checked = init.GeräteNebeneinander & IstAnordnungNebeneinanderMöglich;

            // Syncs the enabled states and fills width and diagonal from the restored type.
            AktualisiereGrundtypControls();

            radioButtonAlle.CheckedChanged += new EventHandler(radioButtonAlle_CheckedChanged);
            radioButtonGrundtypen.CheckedChanged += new EventHandler(radioButtonGrundtypen_CheckedChanged);
            radioButtonÜbereinander.CheckedChanged += new EventHandler(radioButtonÜbereinander_CheckedChanged);
            radioNebeneinander.CheckedChanged += new EventHandler(radioNebeneinander_CheckedChanged);
            cbGrundtypen.SelectedIndexChanged += new EventHandler(cbGrundtypen_SelectedIndexChanged);
            inpBreite.ValueChanged += new EventHandler(inpBreite_ValueChanged);
            inpMaximaleDiagonale.ValueChanged += new EventHandler(inpMaximaleDiagonale_ValueChanged);
            inpMaximaleDruckverlustFortluft.ValueChanged += new EventHandler(inpMaximaleDruckverlustFortluft_ValueChanged);
            inpVonWirkungsgrad.ValueChanged += new EventHandler(inpWirkungsgrad_ValueChanged);
            inpBisWirkungsgrad.ValueChanged += new EventHandler(inpWirkungsgrad_ValueChanged);
            Resultate.DoubleClick += new EventHandler(Resultate_DoubleClick);

            // Set before the first search, because EingabeGeändert returns early while this is
            // false.
            m_IsLoaded = true;

            EingabeGeändert();
        }

        /// <summary>
        /// Takes a fraction: 0.734 gives "73.4%" ("73,4%" under a German culture), followed by a
        /// check mark when erfüllt is true.
        /// </summary>
        protected string HoleFormatierteErPEffizienz(double erpEffizienz, bool erfüllt)
        {
            string result = (erpEffizienz * 100.0).ToString("0.0", CultureInfo.CurrentCulture) + "%";

            if (erfüllt)
                result += "  ✔";

            return result;
        }

        /// <summary>
        /// Takes a value already in percent: 72.34 and class 2 give "72.3%  H2"; the class number
        /// uses the invariant culture.
        /// </summary>
        protected string HoleFormatierteHKlasseEffizienz(double effizienz, int hKlasse)
        {
            return effizienz.ToString("0.0", CultureInfo.CurrentCulture) + "%  H" + hKlasse.ToString(CultureInfo.InvariantCulture);
        }

        /// <seealso cref="WinpolyForm.GetExcludedControls()" />
        public override List<string> GetExcludedControls()
        {
            // Names of controls handed to WinpolyForm through this override.
            List<string> liste = new List<string>();

            liste.Add("lblWirkungsgradBereich");
            liste.Add("lblBreite");
            liste.Add("lblMaxDiagonale");
            liste.Add("chkInSerieGeschaltet");
            liste.Add("chkErP2018");
            liste.Add("rbAN");
            liste.Add("rbCA");

            return liste;
        }

        /// <summary>
        /// Cancel skips saving, but settings stored by EingabeGeändert during editing remain.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            if (DialogResult != DialogResult.Cancel)
                SpeichereEinstellungen();

            base.OnClosed(e);
        }

        /// <summary>
        /// Fills the product name into the localized title format and appends the case name, e.g.
        /// "… (X)".
        /// </summary>
        private void SetzeTitel()
        {
            string titel = String.Format(TextService.Get("frmTypSuche.Text"), TextService.Get(m_Context.Produkt.ProduktBeschreibung.NameId));

            if (!String.IsNullOrEmpty(m_VerwendeterFall))
            {
                titel += " (" + m_VerwendeterFall + ")";
            }

            Text = titel;
        }

        /// <summary>
        /// Double-clicking the list accepts the selection as OK.
        /// </summary>
        private void Resultate_DoubleClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Only WinpolyException is caught; other exceptions propagate. The settings are stored
        /// before the computation, so VerwendeteSuchEinstellungen reflects the attempted search
        /// even if it throws.
        /// </summary>
        private void ErgebnisseSuchen()
        {
            try
            {
                if (!ValidateTextBoxes())
                    return;

                Resultate.Items.Clear();
                MeldungAusgeben(null);

                m_VerwendeteSuchEinstellungen = HoleGesetzteEinstellungen();

                ErgebnisseBerechnenUndAnzeigen(m_VerwendeteSuchEinstellungen);
            }
            catch (WinpolyException ex)
            {
                MeldungAusgeben(ex.GetSpecificMessage(m_UnitSystemManager));
            }
        }

        private void inpBreite_ValueChanged(object sender, EventArgs e)
        {
            EingabeGeändert();
        }

        private void inpMaximaleDiagonale_ValueChanged(object sender, EventArgs e)
        {
            EingabeGeändert();
        }

        private void inpMaximaleDruckverlustFortluft_ValueChanged(object sender, EventArgs e)
        {
            EingabeGeändert();
        }

        /// <summary>
        /// Shared by both efficiency bounds.
        /// </summary>
        private void inpWirkungsgrad_ValueChanged(object sender, EventArgs e)
        {
            if (!m_IsLoaded)
                return;

            EingabeGeändert();
        }

        /// <summary>
        /// Updates width and diagonal only; it does not call EingabeGeändert itself.
        /// </summary>
        private void cbGrundtypen_SelectedIndexChanged(object sender, EventArgs e)
        {
            AktualisiereBreiteUndDiagonale();
        }

        private void radioNebeneinander_CheckedChanged(object sender, EventArgs e)
        {
            AktualisiereBreiteUndDiagonale();
        }

        /// <summary>
        /// The two arrangement radios share panel1, so one switch raises both handlers.
        /// AktualisiereBreiteUndDiagonale then runs twice, and EingabeGeändert runs once from here.
        /// </summary>
        private void radioButtonÜbereinander_CheckedChanged(object sender, EventArgs e)
        {
            AktualisiereBreiteUndDiagonale();
            EingabeGeändert();
        }

        /// <summary>
        /// radioButtonAlle and this radio share groupBoxGrundTyp, so a switch raises both handlers,
        /// and only this one searches.
        /// </summary>
        private void radioButtonGrundtypen_CheckedChanged(object sender, EventArgs e)
        {
            AktualisiereGrundtypControls();
            EingabeGeändert();
        }

        private void radioButtonAlle_CheckedChanged(object sender, EventArgs e)
        {
            AktualisiereGrundtypControls();
        }

        /// <summary>
        /// In customer-type mode, width and diagonal come from the type and are locked; in "Alle"
        /// mode they are editable and the arrangement radios are disabled.
        /// </summary>
        private void AktualisiereGrundtypControls()
        {
            cbGrundtypen.Enabled = radioButtonGrundtypen.Checked;
            radioButtonÜbereinander.Enabled = radioButtonGrundtypen.Checked & IstAnordnungNebeneinanderMöglich;
            radioNebeneinander.Enabled = radioButtonGrundtypen.Checked & IstAnordnungNebeneinanderMöglich;
            inpBreite.Enabled = !radioButtonGrundtypen.Checked;
            inpMaximaleDiagonale.Enabled = !radioButtonGrundtypen.Checked;

            AktualisiereBreiteUndDiagonale();
        }

        /// <summary>
        /// Derives the limits from the selected row. Side by side: BREITE 1000 and ABZ_BREITE 100
        /// give diagonal 2·1000−100 = 1900, and the width field shows HOEHE−ABZ_HOEHE (e.g. 800−50
        /// = 750) under the height label. Stacked swaps BREITE and HOEHE.
        /// </summary>
        private void AktualisiereBreiteUndDiagonale()
        {
            if (radioButtonGrundtypen.Checked)
            {
                if (cbGrundtypen.SelectedIndex >= 0)
                {
                    KundentypEintrag eintrag = (KundentypEintrag)cbGrundtypen.SelectedItem;

                    if (radioNebeneinander.Checked)
                    {
                        SetzeWertOderInvalid(inpMaximaleDiagonale, 2 * eintrag.Row.BREITE - eintrag.Row.ABZ_BREITE);
                        SetzeWertOderInvalid(inpBreite, eintrag.Row.HOEHE - eintrag.Row.ABZ_HOEHE);
                        lblBreite.AlternativeTextId = "frmTypSuche.lblHöhe.Text";
                    }
                    else
                    {
                        SetzeWertOderInvalid(inpMaximaleDiagonale, 2 * eintrag.Row.HOEHE - eintrag.Row.ABZ_HOEHE);
                        SetzeWertOderInvalid(inpBreite, eintrag.Row.BREITE - eintrag.Row.ABZ_BREITE);
                        lblBreite.AlternativeTextId = "frmTypSuche.lblBreite.Text";
                    }
                }
                else
                {
                    // No type is selected, so both inputs are emptied and marked invalid.
                    lblBreite.AlternativeTextId = "frmTypSuche.lblBreite.Text";
                    inpBreite.Text = "";
                    inpBreite.SetInvalid();
                    inpMaximaleDiagonale.Text = "";
                    inpMaximaleDiagonale.SetInvalid();
                }
            }
            else
            {
                // In "Alle" mode only the label is reset; the typed values stay.
                lblBreite.AlternativeTextId = "frmTypSuche.lblBreite.Text";
            }
        }

        /// <summary>
        /// Writes the value and reads it back. If the box holds a different value, it is set to 0
        /// and marked invalid, so HoleGesetzteEinstellungen yields null for it.
        /// </summary>
        private void SetzeWertOderInvalid(NumberInputTextBox textBox, double wert)
        {
            textBox.Value = wert;

            if (textBox.Value != wert)
            {
                textBox.Value = 0.0;
                textBox.SetInvalid();
            }
        }

        private bool ValidateTextBoxes()
        {
            return true;
        }

        /// <summary>
        /// Width is stored as null, so it never carries over. When the dry/wet choice is disabled,
        /// the previous flag is kept, or false on the first save.
        /// </summary>
        private void SpeichereEinstellungen()
        {
            SuchEinstellungen alteEinstellungen = m_GlobaleLetzteEinstellungen;

            m_GlobaleLetzteEinstellungen = HoleGesetzteEinstellungen();
            m_GlobaleLetzteEinstellungen.Breite = null;

            if (!rbDry.Enabled)
            {
                if (alteEinstellungen != null)
                    m_GlobaleLetzteEinstellungen.WirkungsgradTrocken = alteEinstellungen.WirkungsgradTrocken;
                else
                    m_GlobaleLetzteEinstellungen.WirkungsgradTrocken = false;
            }
        }

        /// <summary>
        /// Also wired to chkErP2018 in InitializeComponent.
        /// </summary>
        private void chkInSerieGeschaltet_CheckedChanged(object sender, EventArgs e)
        {
            EingabeGeändert();
        }

        /// <summary>
        /// The accept button is enabled exactly while a row is selected.
        /// </summary>
        private void Resultate_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Resultate.SelectedItems.Count > 0)
            {
                buttonÜbernehmen.Enabled = true;
            }
            else
            {
                buttonÜbernehmen.Enabled = false;
            }
        }

        private void rbAlle_CheckedChanged(object sender, EventArgs e)
        {
            EingabeGeändert();
        }

        private void rbAN_CheckedChanged(object sender, EventArgs e)
        {
            EingabeGeändert();
        }

        private void rbCA_CheckedChanged(object sender, EventArgs e)
        {
            EingabeGeändert();
        }

        /// <summary>
        /// rbDry and rbWet share groupBoxSuchFilter, so one toggle raises both handlers and runs
        /// the search twice; the series radios in panel2 behave the same way.
        /// </summary>
        private void rbWet_CheckedChanged(object sender, EventArgs e)
        {
            EingabeGeändert();
        }

        private void rbDry_CheckedChanged(object sender, EventArgs e)
        {
            EingabeGeändert();
        }

        /// <summary>
        /// Sets the AN and CA captions from the series name for the given block material.
        /// </summary>
        private void AktualisiereBaureihenBeschriftung(PlattentauscherTypen.Blockmaterial blockmaterial)
        {
            rbAN.Text = PlattentauscherUtilities.HoleBaureiheAlsString(PlattentauscherTypen.Baureihe.AN, blockmaterial);
            rbCA.Text = PlattentauscherUtilities.HoleBaureiheAlsString(PlattentauscherTypen.Baureihe.CA, blockmaterial);
        }

        #region Designer-Code

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. The twelve columns added here fix the indices the constructor uses.
        /// rbDry, radioButtonÜbereinander and radioButtonAlle start checked, buttonÜbernehmen
        /// starts disabled, and the CheckedChanged handlers for the series radios, dry/wet and both
        /// checkboxes are attached here, before m_IsLoaded is set.
        /// </summary>
        private void InitializeComponent()
        {
            this.Resultate = new System.Windows.Forms.ListView();
            this.hTyp = new System.Windows.Forms.ColumnHeader();
            this.hByp = new System.Windows.Forms.ColumnHeader();
            this.hRWZAF = new System.Windows.Forms.ColumnHeader();
            this.hRWZAT = new System.Windows.Forms.ColumnHeader();
            this.hTAA = new System.Windows.Forms.ColumnHeader();
            this.hDVF = new System.Windows.Forms.ColumnHeader();
            this.hDVA = new System.Windows.Forms.ColumnHeader();
            this.hLeistung = new System.Windows.Forms.ColumnHeader();
            this.hPreis = new System.Windows.Forms.ColumnHeader();
            this.hAULAbkühlung = new System.Windows.Forms.ColumnHeader();
            this.hErP = new System.Windows.Forms.ColumnHeader();
            this.hKlasse = new System.Windows.Forms.ColumnHeader();
            this.groupBoxSuchFilter = new System.Windows.Forms.GroupBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rbAN = new System.Windows.Forms.RadioButton();
            this.rbAlle = new System.Windows.Forms.RadioButton();
            this.rbCA = new System.Windows.Forms.RadioButton();
            this.chkErP2018 = new System.Windows.Forms.CheckBox();
            this.chkInSerieGeschaltet = new System.Windows.Forms.CheckBox();
            this.lblBis = new System.Windows.Forms.Label();
            this.rbDry = new System.Windows.Forms.RadioButton();
            this.rbWet = new System.Windows.Forms.RadioButton();
            this.inpVonWirkungsgrad = new CalvoNor.Net.NumberInputTextBox();
            this.inpBisWirkungsgrad = new CalvoNor.Net.NumberInputTextBox();
            this.lblWirkungsgrad = new CalvoNor.Net.NumberLabel();
            this.inpMaximaleDruckverlustFortluft = new CalvoNor.Net.NumberInputTextBox();
            this.lblMaxDruckverlust = new CalvoNor.Net.NumberLabel();
            this.inpMaximaleDiagonale = new CalvoNor.Net.NumberInputTextBox();
            this.lblErP2018 = new System.Windows.Forms.Label();
            this.lblInSerieGeschaltet = new System.Windows.Forms.Label();
            this.lblMaxDiagonale = new CalvoNor.Net.NumberLabel();
            this.inpBreite = new CalvoNor.Net.NumberInputTextBox();
            this.lblBaureihe = new System.Windows.Forms.Label();
            this.lblResultat = new System.Windows.Forms.Label();
            this.lblAufbau = new System.Windows.Forms.Label();
            this.lblBreite = new CalvoNor.Net.NumberLabel();
            this.groupBoxGrundTyp = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.radioNebeneinander = new System.Windows.Forms.RadioButton();
            this.radioButtonÜbereinander = new System.Windows.Forms.RadioButton();
            this.cbGrundtypen = new System.Windows.Forms.ComboBox();
            this.radioButtonGrundtypen = new System.Windows.Forms.RadioButton();
            this.radioButtonAlle = new System.Windows.Forms.RadioButton();
            this.buttonSchließen = new System.Windows.Forms.Button();
            this.buttonÜbernehmen = new System.Windows.Forms.Button();
            this.lblMeldung = new System.Windows.Forms.Label();
            this.groupBoxSuchFilter.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBoxGrundTyp.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Resultate
            // 
            this.Resultate.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Resultate.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.hTyp,
            this.hByp,
            this.hRWZAF,
            this.hRWZAT,
            this.hTAA,
            this.hDVF,
            this.hDVA,
            this.hLeistung,
            this.hPreis,
            this.hAULAbkühlung,
            this.hErP,
            this.hKlasse});
            this.Resultate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.Resultate.FullRowSelect = true;
            this.Resultate.GridLines = true;
            this.Resultate.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.Resultate.HideSelection = false;
            this.Resultate.Location = new System.Drawing.Point(2, 148);
            this.Resultate.MultiSelect = false;
            this.Resultate.Name = "Resultate";
            this.Resultate.Size = new System.Drawing.Size(1107, 311);
            this.Resultate.TabIndex = 3;
            this.Resultate.TabStop = false;
            this.Resultate.UseCompatibleStateImageBehavior = false;
            this.Resultate.View = System.Windows.Forms.View.Details;
            // 
            // hTyp
            // 
            this.hTyp.Text = "Typ";
            this.hTyp.Width = 135;
            // 
            // hByp
            // 
            this.hByp.Text = "Bypass";
            this.hByp.Width = 66;
            // 
            // hRWZAF
            // 
            this.hRWZAF.Text = "AUL feu";
            this.hRWZAF.Width = 87;
            // 
            // hRWZAT
            // 
            this.hRWZAT.Text = "AUL tr";
            this.hRWZAT.Width = 87;
            // 
            // hTAA
            // 
            this.hTAA.Text = "AUL aus [°C]";
            this.hTAA.Width = 104;
            // 
            // hDVF
            // 
            this.hDVF.Text = "p ABL [Pa]";
            this.hDVF.Width = 91;
            // 
            // hDVA
            // 
            this.hDVA.Text = "p AUL[Pa]";
            this.hDVA.Width = 89;
            // 
            // hLeistung
            // 
            this.hLeistung.Text = "Leistung [kW]";
            this.hLeistung.Width = 100;
            // 
            // hPreis
            // 
            this.hPreis.Text = "Preis";
            this.hPreis.Width = 110;
            // 
            // hAULAbkühlung
            // 
            this.hAULAbkühlung.Text = "AUL Abk. [°C]";
            this.hAULAbkühlung.Width = 100;
            // 
            // hErP
            // 
            this.hErP.Text = "ErP";
            this.hErP.Width = 100;
            // 
            // hKlasse
            // 
            this.hKlasse.Text = "H-Klasse";
            this.hKlasse.Width = 100;
            // 
            // groupBoxSuchFilter
            // 
            this.groupBoxSuchFilter.Controls.Add(this.panel2);
            this.groupBoxSuchFilter.Controls.Add(this.chkErP2018);
            this.groupBoxSuchFilter.Controls.Add(this.chkInSerieGeschaltet);
            this.groupBoxSuchFilter.Controls.Add(this.lblBis);
            this.groupBoxSuchFilter.Controls.Add(this.rbDry);
            this.groupBoxSuchFilter.Controls.Add(this.rbWet);
            this.groupBoxSuchFilter.Controls.Add(this.inpVonWirkungsgrad);
            this.groupBoxSuchFilter.Controls.Add(this.inpBisWirkungsgrad);
            this.groupBoxSuchFilter.Controls.Add(this.lblWirkungsgrad);
            this.groupBoxSuchFilter.Controls.Add(this.inpMaximaleDruckverlustFortluft);
            this.groupBoxSuchFilter.Controls.Add(this.lblMaxDruckverlust);
            this.groupBoxSuchFilter.Controls.Add(this.inpMaximaleDiagonale);
            this.groupBoxSuchFilter.Controls.Add(this.lblErP2018);
            this.groupBoxSuchFilter.Controls.Add(this.lblInSerieGeschaltet);
            this.groupBoxSuchFilter.Controls.Add(this.lblMaxDiagonale);
            this.groupBoxSuchFilter.Controls.Add(this.inpBreite);
            this.groupBoxSuchFilter.Controls.Add(this.lblBaureihe);
            this.groupBoxSuchFilter.Controls.Add(this.lblResultat);
            this.groupBoxSuchFilter.Controls.Add(this.lblAufbau);
            this.groupBoxSuchFilter.Controls.Add(this.lblBreite);
            this.groupBoxSuchFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxSuchFilter.Location = new System.Drawing.Point(2, 2);
            this.groupBoxSuchFilter.Name = "groupBoxSuchFilter";
            this.groupBoxSuchFilter.Size = new System.Drawing.Size(755, 140);
            this.groupBoxSuchFilter.TabIndex = 0;
            this.groupBoxSuchFilter.TabStop = false;
            this.groupBoxSuchFilter.Text = "Filter";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rbAN);
            this.panel2.Controls.Add(this.rbAlle);
            this.panel2.Controls.Add(this.rbCA);
            this.panel2.Location = new System.Drawing.Point(194, 112);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(144, 25);
            this.panel2.TabIndex = 106;
            // 
            // rbAN
            // 
            this.rbAN.AutoSize = true;
            this.rbAN.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.rbAN.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbAN.Location = new System.Drawing.Point(52, 0);
            this.rbAN.Name = "rbAN";
            this.rbAN.Size = new System.Drawing.Size(45, 20);
            this.rbAN.TabIndex = 4;
            this.rbAN.Text = "AN";
            this.rbAN.UseVisualStyleBackColor = true;
            this.rbAN.CheckedChanged += new System.EventHandler(this.rbAN_CheckedChanged);
            // 
            // rbAlle
            // 
            this.rbAlle.AutoSize = true;
            this.rbAlle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.rbAlle.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbAlle.Location = new System.Drawing.Point(3, 0);
            this.rbAlle.Name = "rbAlle";
            this.rbAlle.Size = new System.Drawing.Size(49, 20);
            this.rbAlle.TabIndex = 3;
            this.rbAlle.Text = "Alle";
            this.rbAlle.UseVisualStyleBackColor = true;
            this.rbAlle.CheckedChanged += new System.EventHandler(this.rbAlle_CheckedChanged);
            // 
            // rbCA
            // 
            this.rbCA.AutoSize = true;
            this.rbCA.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.rbCA.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbCA.Location = new System.Drawing.Point(98, 0);
            this.rbCA.Name = "rbCA";
            this.rbCA.Size = new System.Drawing.Size(44, 20);
            this.rbCA.TabIndex = 5;
            this.rbCA.Text = "CA";
            this.rbCA.UseVisualStyleBackColor = true;
            this.rbCA.CheckedChanged += new System.EventHandler(this.rbCA_CheckedChanged);
            // 
            // chkErP2018
            // 
            this.chkErP2018.AutoSize = true;
            this.chkErP2018.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.chkErP2018.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkErP2018.Location = new System.Drawing.Point(528, 114);
            this.chkErP2018.Margin = new System.Windows.Forms.Padding(4);
            this.chkErP2018.Name = "chkErP2018";
            this.chkErP2018.Size = new System.Drawing.Size(15, 14);
            this.chkErP2018.TabIndex = 2;
            this.chkErP2018.UseVisualStyleBackColor = true;
            this.chkErP2018.CheckedChanged += new System.EventHandler(this.chkInSerieGeschaltet_CheckedChanged);
            // 
            // chkInSerieGeschaltet
            // 
            this.chkInSerieGeschaltet.AutoSize = true;
            this.chkInSerieGeschaltet.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.chkInSerieGeschaltet.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkInSerieGeschaltet.Location = new System.Drawing.Point(198, 93);
            this.chkInSerieGeschaltet.Margin = new System.Windows.Forms.Padding(4);
            this.chkInSerieGeschaltet.Name = "chkInSerieGeschaltet";
            this.chkInSerieGeschaltet.Size = new System.Drawing.Size(15, 14);
            this.chkInSerieGeschaltet.TabIndex = 2;
            this.chkInSerieGeschaltet.UseVisualStyleBackColor = true;
            this.chkInSerieGeschaltet.CheckedChanged += new System.EventHandler(this.chkInSerieGeschaltet_CheckedChanged);
            // 
            // lblBis
            // 
            this.lblBis.AutoSize = true;
            this.lblBis.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblBis.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblBis.Location = new System.Drawing.Point(616, 66);
            this.lblBis.Name = "lblBis";
            this.lblBis.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lblBis.Size = new System.Drawing.Size(26, 16);
            this.lblBis.TabIndex = 105;
            this.lblBis.Text = "bis";
            this.lblBis.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // rbDry
            // 
            this.rbDry.AutoSize = true;
            this.rbDry.Checked = true;
            this.rbDry.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.rbDry.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbDry.Location = new System.Drawing.Point(528, 89);
            this.rbDry.Name = "rbDry";
            this.rbDry.Size = new System.Drawing.Size(70, 20);
            this.rbDry.TabIndex = 9;
            this.rbDry.TabStop = true;
            this.rbDry.Text = "trocken";
            this.rbDry.UseVisualStyleBackColor = true;
            this.rbDry.CheckedChanged += new System.EventHandler(this.rbDry_CheckedChanged);
            // 
            // rbWet
            // 
            this.rbWet.AutoSize = true;
            this.rbWet.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.rbWet.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbWet.Location = new System.Drawing.Point(618, 89);
            this.rbWet.Name = "rbWet";
            this.rbWet.Size = new System.Drawing.Size(61, 20);
            this.rbWet.TabIndex = 10;
            this.rbWet.Text = "feucht";
            this.rbWet.UseVisualStyleBackColor = true;
            this.rbWet.CheckedChanged += new System.EventHandler(this.rbWet_CheckedChanged);
            // 
            // inpVonWirkungsgrad
            // 
            this.inpVonWirkungsgrad.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.inpVonWirkungsgrad.Location = new System.Drawing.Point(528, 63);
            this.inpVonWirkungsgrad.Margin = new System.Windows.Forms.Padding(4);
            this.inpVonWirkungsgrad.MaxValue = 99.9D;
            this.inpVonWirkungsgrad.MinValue = 0D;
            this.inpVonWirkungsgrad.Name = "inpVonWirkungsgrad";
            this.inpVonWirkungsgrad.Precision = 0;
            this.inpVonWirkungsgrad.Size = new System.Drawing.Size(83, 22);
            this.inpVonWirkungsgrad.TabIndex = 7;
            this.inpVonWirkungsgrad.Value = 0D;
            this.inpVonWirkungsgrad.ValueOrNull = new double?(0D);
            // 
            // inpBisWirkungsgrad
            // 
            this.inpBisWirkungsgrad.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.inpBisWirkungsgrad.Location = new System.Drawing.Point(649, 63);
            this.inpBisWirkungsgrad.Margin = new System.Windows.Forms.Padding(4);
            this.inpBisWirkungsgrad.MaxValue = 99.9D;
            this.inpBisWirkungsgrad.MinValue = 0D;
            this.inpBisWirkungsgrad.Name = "inpBisWirkungsgrad";
            this.inpBisWirkungsgrad.Precision = 0;
            this.inpBisWirkungsgrad.Size = new System.Drawing.Size(83, 22);
            this.inpBisWirkungsgrad.TabIndex = 8;
            this.inpBisWirkungsgrad.Value = 0D;
            this.inpBisWirkungsgrad.ValueOrNull = new double?(0D);
            // 
            // lblWirkungsgrad
            // 
            this.lblWirkungsgrad.AlternativeUnit = "%";
            this.lblWirkungsgrad.AutoEllipsis = true;
            this.lblWirkungsgrad.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblWirkungsgrad.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblWirkungsgrad.Location = new System.Drawing.Point(370, 63);
            this.lblWirkungsgrad.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblWirkungsgrad.Name = "lblWirkungsgrad";
            this.lblWirkungsgrad.Size = new System.Drawing.Size(149, 16);
            this.lblWirkungsgrad.TabIndex = 102;
            this.lblWirkungsgrad.Text = "Rückwärmezahl [%]:";
            this.lblWirkungsgrad.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // inpMaximaleDruckverlustFortluft
            // 
            this.inpMaximaleDruckverlustFortluft.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.inpMaximaleDruckverlustFortluft.Location = new System.Drawing.Point(528, 37);
            this.inpMaximaleDruckverlustFortluft.Margin = new System.Windows.Forms.Padding(4);
            this.inpMaximaleDruckverlustFortluft.MaxValue = 0D;
            this.inpMaximaleDruckverlustFortluft.MinValue = 0D;
            this.inpMaximaleDruckverlustFortluft.Name = "inpMaximaleDruckverlustFortluft";
            this.inpMaximaleDruckverlustFortluft.PhysicalQuantityType = new CalvoNor.Net.PhysicalQuantityType?(CalvoNor.Net.PhysicalQuantityType.PressureLoss);
            this.inpMaximaleDruckverlustFortluft.Precision = 0;
            this.inpMaximaleDruckverlustFortluft.Size = new System.Drawing.Size(83, 22);
            this.inpMaximaleDruckverlustFortluft.TabIndex = 6;
            this.inpMaximaleDruckverlustFortluft.Value = 0D;
            this.inpMaximaleDruckverlustFortluft.ValueOrNull = new double?(0D);
            // 
            // lblMaxDruckverlust
            // 
            this.lblMaxDruckverlust.AutoEllipsis = true;
            this.lblMaxDruckverlust.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblMaxDruckverlust.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblMaxDruckverlust.Location = new System.Drawing.Point(344, 43);
            this.lblMaxDruckverlust.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblMaxDruckverlust.Name = "lblMaxDruckverlust";
            this.lblMaxDruckverlust.PhysicalQuantityType = new CalvoNor.Net.PhysicalQuantityType?(CalvoNor.Net.PhysicalQuantityType.PressureLoss);
            this.lblMaxDruckverlust.Size = new System.Drawing.Size(175, 16);
            this.lblMaxDruckverlust.TabIndex = 100;
            this.lblMaxDruckverlust.Text = "max. Druckverlust [Pa]:";
            this.lblMaxDruckverlust.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // inpMaximaleDiagonale
            // 
            this.inpMaximaleDiagonale.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.inpMaximaleDiagonale.Location = new System.Drawing.Point(198, 65);
            this.inpMaximaleDiagonale.Margin = new System.Windows.Forms.Padding(4);
            this.inpMaximaleDiagonale.MaxValue = 0D;
            this.inpMaximaleDiagonale.MinValue = 0D;
            this.inpMaximaleDiagonale.Name = "inpMaximaleDiagonale";
            this.inpMaximaleDiagonale.PhysicalQuantityType = new CalvoNor.Net.PhysicalQuantityType?(CalvoNor.Net.PhysicalQuantityType.Length);
            this.inpMaximaleDiagonale.Precision = 0;
            this.inpMaximaleDiagonale.Size = new System.Drawing.Size(83, 22);
            this.inpMaximaleDiagonale.TabIndex = 1;
            this.inpMaximaleDiagonale.Value = 0D;
            this.inpMaximaleDiagonale.ValueOrNull = new double?(0D);
            // 
            // lblErP2018
            // 
            this.lblErP2018.AutoEllipsis = true;
            this.lblErP2018.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblErP2018.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblErP2018.Location = new System.Drawing.Point(433, 112);
            this.lblErP2018.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblErP2018.Name = "lblErP2018";
            this.lblErP2018.Size = new System.Drawing.Size(86, 16);
            this.lblErP2018.TabIndex = 98;
            this.lblErP2018.Text = "ErP 2018:";
            this.lblErP2018.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblInSerieGeschaltet
            // 
            this.lblInSerieGeschaltet.AutoEllipsis = true;
            this.lblInSerieGeschaltet.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblInSerieGeschaltet.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblInSerieGeschaltet.Location = new System.Drawing.Point(28, 89);
            this.lblInSerieGeschaltet.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblInSerieGeschaltet.Name = "lblInSerieGeschaltet";
            this.lblInSerieGeschaltet.Size = new System.Drawing.Size(162, 16);
            this.lblInSerieGeschaltet.TabIndex = 98;
            this.lblInSerieGeschaltet.Text = "in Serie geschaltet:";
            // 
            // lblMaxDiagonale
            // 
            this.lblMaxDiagonale.AutoEllipsis = true;
            this.lblMaxDiagonale.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblMaxDiagonale.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblMaxDiagonale.Location = new System.Drawing.Point(28, 66);
            this.lblMaxDiagonale.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblMaxDiagonale.Name = "lblMaxDiagonale";
            this.lblMaxDiagonale.PhysicalQuantityType = new CalvoNor.Net.PhysicalQuantityType?(CalvoNor.Net.PhysicalQuantityType.Length);
            this.lblMaxDiagonale.Size = new System.Drawing.Size(162, 16);
            this.lblMaxDiagonale.TabIndex = 98;
            this.lblMaxDiagonale.Text = "max. Diagonale [mm]:";
            // 
            // inpBreite
            // 
            this.inpBreite.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.inpBreite.Location = new System.Drawing.Point(198, 40);
            this.inpBreite.Margin = new System.Windows.Forms.Padding(4);
            this.inpBreite.MaxValue = 8000D;
            this.inpBreite.MinValue = 150D;
            this.inpBreite.Name = "inpBreite";
            this.inpBreite.PhysicalQuantityType = new CalvoNor.Net.PhysicalQuantityType?(CalvoNor.Net.PhysicalQuantityType.Length);
            this.inpBreite.Precision = 0;
            this.inpBreite.Size = new System.Drawing.Size(83, 22);
            this.inpBreite.TabIndex = 0;
            this.inpBreite.Value = 0D;
            this.inpBreite.ValueOrNull = new double?(0D);
            // 
            // lblBaureihe
            // 
            this.lblBaureihe.AutoEllipsis = true;
            this.lblBaureihe.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblBaureihe.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblBaureihe.Location = new System.Drawing.Point(28, 112);
            this.lblBaureihe.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblBaureihe.Name = "lblBaureihe";
            this.lblBaureihe.Size = new System.Drawing.Size(162, 16);
            this.lblBaureihe.TabIndex = 95;
            this.lblBaureihe.Text = "Baureihe:";
            // 
            // lblResultat
            // 
            this.lblResultat.AutoEllipsis = true;
            this.lblResultat.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblResultat.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblResultat.Location = new System.Drawing.Point(377, 20);
            this.lblResultat.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblResultat.Name = "lblResultat";
            this.lblResultat.Size = new System.Drawing.Size(142, 16);
            this.lblResultat.TabIndex = 95;
            this.lblResultat.Text = "Resultat";
            // 
            // lblAufbau
            // 
            this.lblAufbau.AutoEllipsis = true;
            this.lblAufbau.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAufbau.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblAufbau.Location = new System.Drawing.Point(28, 20);
            this.lblAufbau.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblAufbau.Name = "lblAufbau";
            this.lblAufbau.Size = new System.Drawing.Size(162, 16);
            this.lblAufbau.TabIndex = 95;
            this.lblAufbau.Text = "Aufbau";
            // 
            // lblBreite
            // 
            this.lblBreite.AutoEllipsis = true;
            this.lblBreite.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblBreite.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblBreite.Location = new System.Drawing.Point(28, 43);
            this.lblBreite.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblBreite.Name = "lblBreite";
            this.lblBreite.PhysicalQuantityType = new CalvoNor.Net.PhysicalQuantityType?(CalvoNor.Net.PhysicalQuantityType.Length);
            this.lblBreite.Size = new System.Drawing.Size(162, 16);
            this.lblBreite.TabIndex = 95;
            this.lblBreite.Text = "Breite [mm]:";
            // 
            // groupBoxGrundTyp
            // 
            this.groupBoxGrundTyp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxGrundTyp.Controls.Add(this.panel1);
            this.groupBoxGrundTyp.Controls.Add(this.cbGrundtypen);
            this.groupBoxGrundTyp.Controls.Add(this.radioButtonGrundtypen);
            this.groupBoxGrundTyp.Controls.Add(this.radioButtonAlle);
            this.groupBoxGrundTyp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxGrundTyp.Location = new System.Drawing.Point(763, 2);
            this.groupBoxGrundTyp.Name = "groupBoxGrundTyp";
            this.groupBoxGrundTyp.Size = new System.Drawing.Size(346, 140);
            this.groupBoxGrundTyp.TabIndex = 1;
            this.groupBoxGrundTyp.TabStop = false;
            this.groupBoxGrundTyp.Text = "Grundtyp";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radioNebeneinander);
            this.panel1.Controls.Add(this.radioButtonÜbereinander);
            this.panel1.Location = new System.Drawing.Point(136, 74);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(185, 58);
            this.panel1.TabIndex = 105;
            // 
            // radioNebeneinander
            // 
            this.radioNebeneinander.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.radioNebeneinander.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.radioNebeneinander.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.radioNebeneinander.Location = new System.Drawing.Point(3, 25);
            this.radioNebeneinander.Name = "radioNebeneinander";
            this.radioNebeneinander.Size = new System.Drawing.Size(179, 23);
            this.radioNebeneinander.TabIndex = 1;
            this.radioNebeneinander.Text = "Geräte nebeneinander";
            this.radioNebeneinander.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.radioNebeneinander.UseVisualStyleBackColor = true;
            // 
            // radioButtonÜbereinander
            // 
            this.radioButtonÜbereinander.AutoSize = true;
            this.radioButtonÜbereinander.Checked = true;
            this.radioButtonÜbereinander.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.radioButtonÜbereinander.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.radioButtonÜbereinander.Location = new System.Drawing.Point(3, 3);
            this.radioButtonÜbereinander.Name = "radioButtonÜbereinander";
            this.radioButtonÜbereinander.Size = new System.Drawing.Size(150, 20);
            this.radioButtonÜbereinander.TabIndex = 0;
            this.radioButtonÜbereinander.TabStop = true;
            this.radioButtonÜbereinander.Text = "Geräte übereinander";
            this.radioButtonÜbereinander.UseVisualStyleBackColor = true;
            // 
            // cbGrundtypen
            // 
            this.cbGrundtypen.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbGrundtypen.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.cbGrundtypen.FormattingEnabled = true;
            this.cbGrundtypen.Location = new System.Drawing.Point(136, 43);
            this.cbGrundtypen.Margin = new System.Windows.Forms.Padding(4);
            this.cbGrundtypen.Name = "cbGrundtypen";
            this.cbGrundtypen.Size = new System.Drawing.Size(185, 24);
            this.cbGrundtypen.TabIndex = 2;
            this.cbGrundtypen.TabStop = false;
            // 
            // radioButtonGrundtypen
            // 
            this.radioButtonGrundtypen.AutoSize = true;
            this.radioButtonGrundtypen.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.radioButtonGrundtypen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.radioButtonGrundtypen.Location = new System.Drawing.Point(118, 18);
            this.radioButtonGrundtypen.Name = "radioButtonGrundtypen";
            this.radioButtonGrundtypen.Size = new System.Drawing.Size(125, 20);
            this.radioButtonGrundtypen.TabIndex = 1;
            this.radioButtonGrundtypen.Text = "Grundtyp wählen";
            this.radioButtonGrundtypen.UseVisualStyleBackColor = true;
            // 
            // radioButtonAlle
            // 
            this.radioButtonAlle.AutoSize = true;
            this.radioButtonAlle.Checked = true;
            this.radioButtonAlle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.radioButtonAlle.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.radioButtonAlle.Location = new System.Drawing.Point(24, 21);
            this.radioButtonAlle.Name = "radioButtonAlle";
            this.radioButtonAlle.Size = new System.Drawing.Size(49, 20);
            this.radioButtonAlle.TabIndex = 0;
            this.radioButtonAlle.TabStop = true;
            this.radioButtonAlle.Text = "Alle";
            this.radioButtonAlle.UseVisualStyleBackColor = true;
            // 
            // buttonSchließen
            // 
            this.buttonSchließen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSchließen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonSchließen.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.buttonSchließen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonSchließen.Location = new System.Drawing.Point(908, 463);
            this.buttonSchließen.Name = "buttonSchließen";
            this.buttonSchließen.Size = new System.Drawing.Size(98, 25);
            this.buttonSchließen.TabIndex = 5;
            this.buttonSchließen.Text = "Abbrechen";
            this.buttonSchließen.UseVisualStyleBackColor = true;
            // 
            // buttonÜbernehmen
            // 
            this.buttonÜbernehmen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonÜbernehmen.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonÜbernehmen.Enabled = false;
            this.buttonÜbernehmen.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.buttonÜbernehmen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonÜbernehmen.Location = new System.Drawing.Point(1012, 463);
            this.buttonÜbernehmen.Name = "buttonÜbernehmen";
            this.buttonÜbernehmen.Size = new System.Drawing.Size(98, 25);
            this.buttonÜbernehmen.TabIndex = 4;
            this.buttonÜbernehmen.Text = "Übernehmen";
            this.buttonÜbernehmen.UseVisualStyleBackColor = true;
            // 
            // lblMeldung
            // 
            this.lblMeldung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMeldung.AutoEllipsis = true;
            this.lblMeldung.BackColor = System.Drawing.SystemColors.Control;
            this.lblMeldung.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMeldung.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblMeldung.Location = new System.Drawing.Point(9, 468);
            this.lblMeldung.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblMeldung.Name = "lblMeldung";
            this.lblMeldung.Size = new System.Drawing.Size(892, 16);
            this.lblMeldung.TabIndex = 96;
            this.lblMeldung.Visible = false;
            // 
            // frmTypSuche
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.buttonSchließen;
            this.ClientSize = new System.Drawing.Size(1112, 493);
            this.Controls.Add(this.lblMeldung);
            this.Controls.Add(this.buttonSchließen);
            this.Controls.Add(this.buttonÜbernehmen);
            this.Controls.Add(this.groupBoxGrundTyp);
            this.Controls.Add(this.groupBoxSuchFilter);
            this.Controls.Add(this.Resultate);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(875, 394);
            this.Name = "frmTypSuche";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Plattentauscher suchen";
            this.groupBoxSuchFilter.ResumeLayout(false);
            this.groupBoxSuchFilter.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.groupBoxGrundTyp.ResumeLayout(false);
            this.groupBoxGrundTyp.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Wraps a customer-type row; ToString returns KUNDTYP, which is the text the combo box
        /// shows.
        /// </summary>
        internal sealed class KundentypEintrag
        {
            public KundentypenRow Row { get; private set; }

            internal KundentypEintrag(KundentypenRow row)
            {
                Row = row;
            }

            public override string ToString()
            {
                return Row.KUNDTYP;
            }
        }

        private IContainer components;
        /// <summary>
        /// Public so the results can be filled and read from outside the base class.
        /// </summary>
        public ListView Resultate;
        private ColumnHeader hTyp;
        private ColumnHeader hByp;
        private ColumnHeader hRWZAF;
        private ColumnHeader hTAA;
        private ColumnHeader hDVF;
        private ColumnHeader hDVA;
        private ColumnHeader hLeistung;
        private ColumnHeader hPreis;
        private GroupBox groupBoxSuchFilter;
        private RadioButton rbDry;
        private RadioButton rbWet;
        private NumberLabel lblWirkungsgrad;
        private NumberInputTextBox inpMaximaleDruckverlustFortluft;
        private NumberLabel lblMaxDruckverlust;
        private NumberInputTextBox inpMaximaleDiagonale;
        private NumberLabel lblMaxDiagonale;
        private NumberInputTextBox inpBreite;
        private NumberLabel lblBreite;
        private GroupBox groupBoxGrundTyp;
        private RadioButton radioButtonGrundtypen;
        private RadioButton radioButtonAlle;
        private Button buttonSchließen;
        private Button buttonÜbernehmen;
        private ComboBox cbGrundtypen;
        private Panel panel1;
        private RadioButton radioNebeneinander;
        private RadioButton radioButtonÜbereinander;
        private ColumnHeader hAULAbkühlung;
        private CheckBox chkInSerieGeschaltet;
        private Label lblBis;
        private NumberInputTextBox inpVonWirkungsgrad;
        private NumberInputTextBox inpBisWirkungsgrad;
        private ColumnHeader hRWZAT;
        private RadioButton rbCA;
        private RadioButton rbAN;
        private RadioButton rbAlle;
        private Label lblInSerieGeschaltet;
        private Label lblBaureihe;
        private Label lblResultat;
        private Label lblAufbau;
        private Panel panel2;
        private ColumnHeader hErP;
        private ColumnHeader hKlasse;
        private CheckBox chkErP2018;
        private Label lblErP2018;
        private Label lblMeldung;

        #endregion
    }
}
