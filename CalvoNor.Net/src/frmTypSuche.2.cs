/*
 * Provides the shared dialog for searching exchanger types. Derived forms supply the default
 * efficiency range, a search context key and the result computation. This base class owns the
 * filter controls, the result list and the remembered settings. On load, HoleInitEinstellungen
 * merges program defaults with the static settings of the last search and writes them into the
 * controls before any change handlers are attached. The search button copies the controls into a
 * SuchEinstellungen through HoleGesetzteEinstellungen and hands it to
 * ErgebnisseBerechnenUndAnzeigen, and most later filter edits clear the list again. The settings
 * are stored in the shared static field after each search and on every close that is not a cancel,
 * so the next dialog of any derived kind starts from them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RekPlus.Text;

namespace CalvoNor.Net
{
    internal abstract class frmTypSuche : CalvonorForm, IInputContainer, IUnitSystemMangerSupport
    {
        /// <summary>
        /// Shown in parentheses after the product name in the window title when it is not null or
        /// empty.
        /// </summary>
        private readonly string m_VerwendeterFall;
        private readonly IProduktContext m_Context;
        /// <summary>
        /// Settings of the last search started in this dialog; stays null until the search button
        /// has read the controls once.
        /// </summary>
        private SuchEinstellungen m_VerwendeteSuchEinstellungen;
        /// <summary>
        /// Static, so shared by every instance of every derived form in the process.
        /// SpeichereEinstellungen writes it; it is read when a dialog loads and when the series
        /// filter falls back to its last value.
        /// </summary>
        private static SuchEinstellungen m_GlobaleLetzteEinstellungen;
        /// <summary>
        /// Supplies the units for column headers and for exception messages; set only by the
        /// protected constructor.
        /// </summary>
        private readonly UnitSystemManager m_UnitSystemManager;
        /// <summary>
        /// False until the end of OnLoad. While it is false ErgebnisseLöschen does nothing, so the
        /// CheckedChanged handlers wired in InitializeComponent cannot clear results while initial
        /// values are written.
        /// </summary>
        private bool m_IsLoaded;

        private IContainer components;
        /// <summary>
        /// Public list of results. Its ten columns are addressed by index in the constructor and in
        /// OnLoad, so the column order in InitializeComponent must stay as it is.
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
        private Button buttonSuchen;
        private ComboBox cbGrundtypen;
        private Panel panel1;
        private RadioButton radioNebeneinander;
        private RadioButton radioButtonÜbereinander;
        private ColumnHeader hAULAbkühlung;
        private CheckBox chkInSerieGeschaltet;
        private Label lblBis;
        private Label lblVon;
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

        #region Constructor
        /// <summary>
        /// Builds only the controls and leaves the context, the case text and the unit manager
        /// unset; derived forms use the protected constructor, which chains here first.
        /// </summary>
        public frmTypSuche()
        {
            InitializeComponent();
        }
        #endregion Constructor

        #region Implementation of IInputContainer
        public event RequestValidationEventHandler RequestValidation;
        #endregion Implementation of IInputContainer

        #region Public Properties
        public SuchEinstellungen VerwendeteSuchEinstellungen
        {
            get { return m_VerwendeteSuchEinstellungen; }
        }

        public bool IstTypGewählt
        {
            // MultiSelect is off in InitializeComponent, so at most one row can be selected.
            get { return (Resultate.SelectedItems.Count > 0); }
        }

        public string GewählterTyp
        {
            get
            {
                // Returns the first-column text of the selected row, or null when nothing is
                // selected.
                if (Resultate.SelectedIndices.Count > 0)
                {
                    ListViewItem item = Resultate.SelectedItems[0];

                    return item.Text;
                }
                return null;
            }
        }
        #endregion Public Properties

        #region frmTypSuche-Properties

        /// <summary>
        /// Die anfängliche Baubreite.
        /// </summary>
        /// <returns>Die Baubreite, oder <c>null</c>.</returns>
        protected virtual double? InitBreite
        {
            // Null makes OnLoad mark the width box invalid instead of filling it.
            get { return null; }
        }

        /// <summary>
        /// Legt fest, ob per Default als "in Serie geschaltet" gesucht wird.
        /// </summary>
        /// <returns></returns>
        protected virtual bool InitInSerieGeschaltet
        {
            // Only takes effect if IstInSerieGeschaltetMöglich is also true, because OnLoad ANDs
            // the two.
            get { return false; }
        }

        /// <summary>
        /// Legt fest, ob die Spaltenüberschrift 'AUL abkühlen' angezeigt wird.
        /// </summary>
        /// <returns></returns>
        protected virtual bool MitAULAbkühlungsSpalte
        {
            // When false, OnLoad removes column 9 after the constructor has already given it its
            // header text.
            get { return true; }
        }

        /// <summary>
        /// Legt feste, ob die Anordnung 'Nebeneinander' möglich ist.
        /// </summary>
        /// <returns></returns>
        protected virtual bool IstAnordnungNebeneinanderMöglich
        {
            // Also limits radioNebeneinander in OnLoad, and the arrangement radios are enabled
            // only together with a selected base type.
            get { return true; }
        }

        /// <summary>
        /// Legt feste, ob die Wirkungsgrad-Option 'Feucht' möglich ist.
        /// </summary>
        /// <returns></returns>
        protected virtual bool IstWirkungsgradFeuchtMöglich
        {
            // When false, dry is forced and both efficiency radios are disabled.
            // SpeichereEinstellungen then keeps the previously stored dry flag.
            get { return true; }
        }

        /// <summary>
        /// Legt feste, ob die Option 'In Serie geschaltet' möglich ist.
        /// </summary>
        /// <returns></returns>
        protected virtual bool IstInSerieGeschaltetMöglich
        {
            // With the default of false, the series check box is unchecked and disabled.
            get { return false; }
        }

        /// <summary>
        /// Legt feste, ob die Baureihenauswahl sichtbar ist.
        /// </summary>
        /// <returns></returns>
        protected virtual bool IstBaureihenAuswahlSichtbar
        {
            // Visibility and enabling are separate. HoleGesetzteEinstellungen reads the series
            // radios only when rbAlle is both visible and enabled; otherwise the remembered or
            // default filter is used.
            get { return false; }
        }
        
        /// <summary>
        /// Legt fest, ob die Baureihenauswahl möglich ist.
        /// </summary>
        /// <returns></returns>
        protected virtual bool IstBaureihenAuswahlMöglich
        {
            get { return false; }
        }

        /// <summary>
        /// Alternative Bezeichnung für Max. Diagonale (bspw. "Max. Tiefe" für Rekuperatoren).
        /// </summary>
        /// <returns></returns>
        protected virtual string AlternativBezeichnungFürMaxDiagonale
        {
            // Null or empty keeps the label's own text for the diagonal field.
            get { return null; }
        }

        public UnitSystemManager UnitSystemManager
        {
            get
            {
                return m_UnitSystemManager;
            }
        }
        #endregion frmTypSuche-Properties

        #region frmTypSuche-Methoden

        #region Berechnungslogik
        /// <summary>
        /// Stellt den Standard-Wirkungsgrad-Bereich zur Verfügung.
        /// </summary>
        /// <returns>Das Wertepaar für den Wirkungsgrad-Bereich ("von", "bis").</returns>
        protected abstract void HoleStandardWirkungsgradBereich(out double von, out double bis);

        /// <summary>
        /// Berechnet die Ergebnisse und zeigt diese an.
        /// </summary>
        protected abstract void ErgebnisseBerechnenUndAnzeigen(SuchEinstellungen suchEinstellungen);
        #endregion Berechnungslogik

        /// <summary>
        /// Hole den Call-Context-Suchschlüssel für die Suche
        /// </summary>
        protected abstract string HoleSuchContextId();
        #endregion frmTypSuche-Methoden

        #region Protected Helper Methods
        /// <summary>
        /// Give derived forms access to the base type radio and the AN series radio.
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
        /// Chains to the parameterless constructor so that InitializeComponent has created the
        /// controls before any of them are touched here. Column indices 0 to 9 follow the AddRange
        /// order in InitializeComponent. For example, index 2 is hRWZAF and gets the wet recovery
        /// header with a percent unit.
        /// </summary>
        protected frmTypSuche(IProduktContext context, string verwendeterFall, UnitSystemManager unitSystemManager)
            : this()
        {
            m_UnitSystemManager = unitSystemManager;
            lblBreite.AlternativeTextId = "frmTypSuche.lblBreite.Text";

            m_VerwendeterFall = verwendeterFall;
            m_Context = context;

            Resultate.Columns[0].Text = TextService.Get("Plattentauscher.Suchergebnis.Typ");
            Resultate.Columns[1].Text = TextService.Get("Plattentauscher.Suchergebnis.Bypass");
            Resultate.Columns[2].Text = HoleTextMitEinheit("Plattentauscher.Suchergebnis.RückwärmezahlFeucht", "%");
            Resultate.Columns[3].Text = HoleTextMitEinheit("Plattentauscher.Suchergebnis.RückwärmezahlTrocken", "%");
            Resultate.Columns[4].Text = HoleTextMitEinheit("Plattentauscher.Suchergebnis.AustrittTemperatur", PhysicalQuantityType.Temperature);
            Resultate.Columns[5].Text = HoleTextMitEinheit("Plattentauscher.Suchergebnis.DruckverlustAbluft", PhysicalQuantityType.PressureLoss);
            Resultate.Columns[6].Text = HoleTextMitEinheit("Plattentauscher.Suchergebnis.DruckverlustAussenluft", PhysicalQuantityType.PressureLoss);
            Resultate.Columns[7].Text = HoleTextMitEinheit("Plattentauscher.Suchergebnis.Leistung", PhysicalQuantityType.Power);
            Resultate.Columns[8].Text = TextService.Get("Plattentauscher.Suchergebnis.Preis");
            Resultate.Columns[9].Text = HoleTextMitEinheit("Plattentauscher.Suchergebnis.AULAbkühlung", PhysicalQuantityType.Temperature);

            // These limits replace the 0 to 99.9 range set in InitializeComponent, because this
            // runs after it, so the efficiency inputs end up accepting 0.1 to 100.
            inpVonWirkungsgrad.MinValue = 0.1;
            inpVonWirkungsgrad.MaxValue = 100;
            inpBisWirkungsgrad.MinValue = 0.1;
            inpBisWirkungsgrad.MaxValue = 100;

            // Keeps the accept button enabled only while a row is selected.
            Resultate.SelectedIndexChanged += Resultate_SelectedIndexChanged;
        }

        /// <summary>
        /// Builds a header from the localized text followed by the unit of the given quantity in
        /// square brackets, so the columns follow the active unit system. For PressureLoss the
        /// result is the text, a space and the current pressure unit in brackets.
        /// </summary>
        protected string HoleTextMitEinheit(string textId, PhysicalQuantityType physicalQuantityType)
        {
            var text = new System.Text.StringBuilder(TextService.Get(textId));
            text.Append(" [");
            text.Append(m_UnitSystemManager.GetUnit(physicalQuantityType));
            text.Append("]");
            return text.ToString();
        }

        /// <summary>
        /// Same layout with a fixed unit string: for "%" it appends " [%]", and a null or empty
        /// unit leaves only the localized text.
        /// </summary>
        protected string HoleTextMitEinheit(string textId, string unit)
        {
            var text = new System.Text.StringBuilder(TextService.Get(textId));
            if (!string.IsNullOrEmpty(unit))
            {
                text.Append(" [");
                text.Append(unit);
                text.Append("]");
            }
            
            return text.ToString();
        }

        /// <summary>
        /// Derived forms can override this to clear more state. The guard makes every call before
        /// the end of OnLoad a no-op.
        /// </summary>
        protected virtual void ErgebnisseLöschen()
        {
            if (!m_IsLoaded)
            {
                return;
            }
            Resultate.Items.Clear();
        }

        /// <summary>
        /// Starts from program defaults and the efficiency range of the derived form. If a search
        /// has been remembered, it then takes that search's diagonal, pressure losses, series
        /// filter, arrangement and base type. Breite always comes from InitBreite.
        /// </summary>
        protected virtual SuchEinstellungen HoleInitEinstellungen()
        {
            var result = new SuchEinstellungen();

            double init_von;
            double init_bis;

            HoleStandardWirkungsgradBereich(out init_von, out init_bis);
            
            result.Breite = InitBreite;
            result.MaxDiagonale = null;
            result.MaxDruckverlustEA = AllgemeineParameter.Einstellungen.MaximalerDruckverlust;
            result.MaxDruckverlustSA = AllgemeineParameter.Einstellungen.MaximalerDruckverlust;
            result.BaureihenFilter = AllgemeineParameter.Einstellungen.BaureihenFilter;
            result.VonWirkungsgrad = init_von;
            result.BisWirkungsgrad = init_bis;
            result.Kundentyp = null;
            // Dry is the default only when wet is not offered; the remembered flag is not applied
            // here.
            result.WirkungsgradTrocken = !IstWirkungsgradFeuchtMöglich;
            result.GeräteNebeneinander = false;
            
            if (m_GlobaleLetzteEinstellungen == null)
            {
                return result;
            }
            result.MaxDiagonale = m_GlobaleLetzteEinstellungen.MaxDiagonale;
            result.MaxDruckverlustEA = m_GlobaleLetzteEinstellungen.MaxDruckverlustEA;
            result.MaxDruckverlustSA = m_GlobaleLetzteEinstellungen.MaxDruckverlustSA;
            result.BaureihenFilter = m_GlobaleLetzteEinstellungen.BaureihenFilter;
            result.GeräteNebeneinander = m_GlobaleLetzteEinstellungen.GeräteNebeneinander;
            result.Kundentyp = m_GlobaleLetzteEinstellungen.Kundentyp;
            // The efficiency range is reused only for the same context key. For example, a
            // remembered range of 60 to 80 from another context is ignored, and the range from
            // HoleStandardWirkungsgradBereich stays.
            if (m_GlobaleLetzteEinstellungen.SuchContextId == HoleSuchContextId())
            {
                result.VonWirkungsgrad = m_GlobaleLetzteEinstellungen.VonWirkungsgrad;
                result.BisWirkungsgrad = m_GlobaleLetzteEinstellungen.BisWirkungsgrad;
            }
            return result;
        }

        /// <summary>
        /// Reads the current controls into a new SuchEinstellungen tagged with this form's context
        /// key. Each number box that is not valid yields null for its field.
        /// </summary>
        protected virtual SuchEinstellungen HoleGesetzteEinstellungen()
        {
            var result = new SuchEinstellungen();

            result.SuchContextId = HoleSuchContextId();

            if (inpMaximaleDiagonale.IsValid)
            {
                result.MaxDiagonale = inpMaximaleDiagonale.Value;
            }
            else
            {
                result.MaxDiagonale = null;
            }
            // One input feeds both pressure loss limits, EA and SA.
            if (inpMaximaleDruckverlustFortluft.IsValid)
            {
                result.MaxDruckverlustEA = inpMaximaleDruckverlustFortluft.Value;
                result.MaxDruckverlustSA = result.MaxDruckverlustEA;
            }
            else
            {
                result.MaxDruckverlustEA = null;
                result.MaxDruckverlustSA = null;
            }
            if (inpVonWirkungsgrad.IsValid)
            {
                result.VonWirkungsgrad = inpVonWirkungsgrad.Value;
            }
            else
            {
                result.VonWirkungsgrad = null;
            }
            if (inpBisWirkungsgrad.IsValid)
            {
                result.BisWirkungsgrad = inpBisWirkungsgrad.Value;
            }
            else
            {
                result.BisWirkungsgrad = null;
            }
            result.WirkungsgradTrocken = rbDry.Checked;
            result.GeräteNebeneinander = radioNebeneinander.Checked;
            result.InSerieGeschaltet = chkInSerieGeschaltet.Checked;

            // The series filter falls back to the remembered value, then to the program setting,
            // unless the radios are visible and enabled.
            var baureihenFilter = AllgemeineParameter.Einstellungen.BaureihenFilter;
            if (m_GlobaleLetzteEinstellungen != null)
            {
                baureihenFilter = m_GlobaleLetzteEinstellungen.BaureihenFilter;
            }       
            if (rbAlle.Visible && rbAlle.Enabled)
            {
                if (rbAN.Checked)
                {
                    baureihenFilter = BaureihenFilter.AN;
                }
                else if (rbCA.Checked)
                {
                    baureihenFilter = BaureihenFilter.CA;
                }
                else
                {
                    baureihenFilter = BaureihenFilter.Alle;
                }
            }

            result.BaureihenFilter = baureihenFilter;
            
            // The as cast yields null for anything that is not an entry. Kundentyp is set only
            // when an entry is selected and radioButtonAlle is not checked; otherwise it keeps
            // whatever value a new SuchEinstellungen has.
            var kundentypEintrag = cbGrundtypen.SelectedItem as KundentypEintrag;
            if (kundentypEintrag != null && !radioButtonAlle.Checked)
            {
                result.Kundentyp = kundentypEintrag.Row.KUNDTYP;
            }
            if (inpBreite.IsValid)
            {
                result.Breite = inpBreite.Value;
            }
            else
            {
                result.Breite = null;
            }
            return result;
        }
        #endregion Protected Helper Methods

        #region Event-Handler Methods

        /// <summary>
        /// Order matters here. Initial values are written into the controls first and the change
        /// handlers are attached afterwards, so filling the form neither recalculates width and
        /// diagonal nor clears results. m_IsLoaded is set last.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            SetzeTitel();

            if (!string.IsNullOrEmpty(AlternativBezeichnungFürMaxDiagonale))
            {
                lblMaxDiagonale.AlternativeBaseText = AlternativBezeichnungFürMaxDiagonale;
            }

            if (!MitAULAbkühlungsSpalte)
            {
                // Index 9 is hAULAbkühlung, the last column added in InitializeComponent.
                Resultate.Columns.RemoveAt(9);
            }

            // Each missing value marks its box invalid instead of leaving the designer's 0 in
            // place.
            var initEinstellungen = HoleInitEinstellungen();
            if (initEinstellungen.Breite.HasValue)
            {
                inpBreite.Value = initEinstellungen.Breite.Value;
            }
            else
            {
                inpBreite.SetInvalid();
            }
            if (initEinstellungen.MaxDiagonale.HasValue)
            {
                inpMaximaleDiagonale.Value = initEinstellungen.MaxDiagonale.Value;
            }
            else
            {
                inpMaximaleDiagonale.SetInvalid();
            }
            if (initEinstellungen.MaxDruckverlustEA.HasValue)
            {
                inpMaximaleDruckverlustFortluft.Value = initEinstellungen.MaxDruckverlustEA.Value;
            }
            else
            {
                inpMaximaleDruckverlustFortluft.SetInvalid();
            }
            if (initEinstellungen.VonWirkungsgrad.HasValue)
            {
                inpVonWirkungsgrad.Value = initEinstellungen.VonWirkungsgrad.Value;
            }
            else
            {
                inpVonWirkungsgrad.SetInvalid();
            }
            if (initEinstellungen.BisWirkungsgrad.HasValue)
            {
                inpBisWirkungsgrad.Value = initEinstellungen.BisWirkungsgrad.Value;
            }
            else
            {
                inpBisWirkungsgrad.SetInvalid();
            }
            // Forces dry when wet is not offered, whatever the remembered flag says.
            rbDry.Checked = initEinstellungen.WirkungsgradTrocken || !IstWirkungsgradFeuchtMöglich;
            if (!IstWirkungsgradFeuchtMöglich)
            {
                rbDry.Enabled = false;
                rbWet.Enabled = false;
            }

            chkInSerieGeschaltet.Checked = InitInSerieGeschaltet && IstInSerieGeschaltetMöglich;
            chkInSerieGeschaltet.Enabled = IstInSerieGeschaltetMöglich;

            lblBaureihe.Visible = IstBaureihenAuswahlSichtbar;
            rbAlle.Visible = IstBaureihenAuswahlSichtbar;
            rbAN.Visible = IstBaureihenAuswahlSichtbar;
            rbCA.Visible = IstBaureihenAuswahlSichtbar;

            rbAlle.Enabled = IstBaureihenAuswahlMöglich;
            rbAN.Enabled = IstBaureihenAuswahlMöglich;
            rbCA.Enabled = IstBaureihenAuswahlMöglich;
            if (IstBaureihenAuswahlMöglich && IstBaureihenAuswahlMöglich)
            {
                // Selects the radio that matches the initial filter; any other value leaves the
                // radios as they are.
                switch (initEinstellungen.BaureihenFilter)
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

            // Fills the base type list from the program tables, skipping rows with an empty
            // KUNDTYP. The remembered base type is matched by text, and a match always has an
            // entry, because a matching row's KUNDTYP is then non-empty.
            KundentypEintrag initKundentyp = null;
            if (AllgemeineParameter.KundentypenVorhanden)
            {
                foreach (KundentypenRow row in AllgemeineParameter.Kundentypen.Rows)
                {
                    KundentypEintrag eintrag = null;
                    if (!string.IsNullOrEmpty(row.KUNDTYP))
                    {
                        eintrag = new KundentypEintrag(row);
                        cbGrundtypen.Items.Add(eintrag);
                    }
                    if (!string.IsNullOrEmpty(initEinstellungen.Kundentyp) && (row.KUNDTYP == initEinstellungen.Kundentyp))
                    {
                        initKundentyp = eintrag;
                    }
                }
            }

            // With no entries, the base type option cannot be chosen.
            if (cbGrundtypen.Items.Count == 0)
            {
                radioButtonGrundtypen.Checked = false;
                radioButtonGrundtypen.Enabled = false;
            }

            // A remembered base type that is no longer in the table leaves the all option
            // selected, as set in InitializeComponent.
            if (!string.IsNullOrEmpty(initEinstellungen.Kundentyp) && (initKundentyp != null))
            {
                radioButtonGrundtypen.Checked = true;
                cbGrundtypen.SelectedItem = initKundentyp;
            }
            radioNebeneinander.Checked = initEinstellungen.GeräteNebeneinander && IstAnordnungNebeneinanderMöglich;
            // Called directly because the handlers below are not attached yet. When a base type is
            // selected, this overwrites the width and diagonal loaded above with values derived
            // from that type.
            AktualisiereGrundtypControls();
            radioButtonAlle.CheckedChanged += radioButtonAlle_CheckedChanged;
            radioButtonGrundtypen.CheckedChanged += radioButtonGrundtypen_CheckedChanged;
            radioButtonÜbereinander.CheckedChanged += radioButtonÜbereinander_CheckedChanged;
            radioNebeneinander.CheckedChanged += radioNebeneinander_CheckedChanged;
            cbGrundtypen.SelectedIndexChanged += cbGrundtypen_SelectedIndexChanged;
            inpBreite.ValueChanged += inpBreite_ValueChanged;
            inpMaximaleDiagonale.ValueChanged += inpMaximaleDiagonale_ValueChanged;
            inpMaximaleDruckverlustFortluft.ValueChanged += inpMaximaleDruckverlustFortluft_ValueChanged;
            inpVonWirkungsgrad.ValueChanged += inpWirkungsgrad_ValueChanged;
            inpBisWirkungsgrad.ValueChanged += inpWirkungsgrad_ValueChanged;
            buttonSuchen.Click += buttonSuchen_Click;
            Resultate.DoubleClick += Resultate_DoubleClick;

            m_IsLoaded = true;
            // Clears any list content now that the guard is open.
            ErgebnisseLöschen();            
        }

        /// <summary>
        /// Returns a new list on each call, so the caller may change it freely.
        /// </summary>
        public override List<string> GetExcludedControls()
        {
            var result = new List<string>();
            result.Add("lblWirkungsgradBereich");
            result.Add("lblBreite");
            result.Add("lblMaxDiagonale");
            result.Add("chkInSerieGeschaltet");
            return result;
        }

        /// <summary>
        /// Closing with the cancel button or with Escape, which is the CancelButton, gives Cancel
        /// and skips saving. OK from the accept button or a double click stores the current
        /// filters.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            if (DialogResult != DialogResult.Cancel)
            {
                SpeichereEinstellungen();
            }

            base.OnClosed(e);
        }

        private void SetzeTitel()
        {
            // The localized title pattern gets the localized product name as its argument.
            var titel = string.Format(TextService.Get("frmTypSuche.Text"), TextService.Get(m_Context.Produkt.ProduktBeschreibung.NameId));
            if (!string.IsNullOrEmpty(m_VerwendeterFall))
            {
                titel = titel + " (" + m_VerwendeterFall + ")";                
            }
            Text = titel;
        }

        /// <summary>
        /// A double click accepts the selected row the same way as the accept button, whose
        /// DialogResult is also OK.
        /// </summary>
        private void Resultate_DoubleClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Saves even when the search showed an error, because ErgebnisseSuchen handles
        /// CalvonorException itself.
        /// </summary>
        private void buttonSuchen_Click(object sender, EventArgs e)
        {
            ErgebnisseSuchen();
            SpeichereEinstellungen();
        }

        /// <summary>
        /// Old rows are removed before the controls are read. The settings used are kept in
        /// m_VerwendeteSuchEinstellungen so callers can read them after the dialog closes.
        /// </summary>
        private void ErgebnisseSuchen()
        {
            try
            {
                if (!ValidateTextBoxes())
                {
                    return;
                }
                
                /**** 'alte' Ergebnisse löschen *****/
                Resultate.Items.Clear();
                /***************************************/
                this.m_VerwendeteSuchEinstellungen = HoleGesetzteEinstellungen();
                ErgebnisseBerechnenUndAnzeigen(m_VerwendeteSuchEinstellungen);
                
            }
            catch (CalvonorException exc)
            {
                // Only CalvonorException is shown to the user. Any other exception propagates.
                MessageBox.Show(exc.GetSpecificMessage(m_UnitSystemManager), "Calvonor.Net", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// The value handlers clear results only after load, through the guard in
        /// ErgebnisseLöschen.
        /// </summary>
        private void inpBreite_ValueChanged(object sender, EventArgs e)
        {
            ErgebnisseLöschen();
        }

        private void inpMaximaleDiagonale_ValueChanged(object sender, EventArgs e)
        {
            ErgebnisseLöschen();
        }

        private void inpMaximaleDruckverlustFortluft_ValueChanged(object sender, EventArgs e)
        {
            ErgebnisseLöschen();
        }

        private void inpWirkungsgrad_ValueChanged(object sender, EventArgs e)
        {
            if (!m_IsLoaded)
            {
                return;
            }
            ErgebnisseLöschen();
        }

        /// <summary>
        /// Changing the base type rewrites width and diagonal, and any change to those boxes then
        /// goes through their ValueChanged handlers.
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
        /// Both arrangement radios fire when the choice flips, so clearing here covers a switch in
        /// either direction.
        /// </summary>
        private void radioButtonÜbereinander_CheckedChanged(object sender, EventArgs e)
        {
            AktualisiereBreiteUndDiagonale();
            ErgebnisseLöschen();
        }

        /// <summary>
        /// Paired with radioButtonAlle in the same way: only this handler clears, which covers both
        /// directions of the switch.
        /// </summary>
        private void radioButtonGrundtypen_CheckedChanged(object sender, EventArgs e)
        {
            AktualisiereGrundtypControls();
            ErgebnisseLöschen();
        }

        private void radioButtonAlle_CheckedChanged(object sender, EventArgs e)
        {
            AktualisiereGrundtypControls();
        }

        /// <summary>
        /// With a base type selected, width and diagonal come from the type and are locked, and the
        /// arrangement radios open only if side by side is allowed. With all types, the user enters
        /// width and diagonal.
        /// </summary>
        private void AktualisiereGrundtypControls()
        {
            cbGrundtypen.Enabled = radioButtonGrundtypen.Checked;
            radioButtonÜbereinander.Enabled = radioButtonGrundtypen.Checked && IstAnordnungNebeneinanderMöglich;
            radioNebeneinander.Enabled = radioButtonGrundtypen.Checked && IstAnordnungNebeneinanderMöglich;
            inpBreite.Enabled = !radioButtonGrundtypen.Checked;
            inpMaximaleDiagonale.Enabled = !radioButtonGrundtypen.Checked;

            AktualisiereBreiteUndDiagonale();
        }

        /// <summary>
        /// Derives the limits from the selected row. Side by side, the diagonal is 2·BREITE −
        /// ABZ_BREITE and the width is HOEHE − ABZ_HOEHE, shown under the height label. For
        /// example, BREITE 600, ABZ_BREITE 50, HOEHE 800 and ABZ_HOEHE 40 give 1150 and 760.
        /// Stacked swaps the roles, giving 2·800 − 40 = 1560 and 600 − 50 = 550.
        /// </summary>
        private void AktualisiereBreiteUndDiagonale()
        {
            if (radioButtonGrundtypen.Checked)
            {
                if (cbGrundtypen.SelectedIndex >= 0)
                {
                    var eintrag = (KundentypEintrag)cbGrundtypen.SelectedItem;
                    if (radioNebeneinander.Checked)
                    {
                        SetzeWertOderInvalid(inpMaximaleDiagonale, (2.0 * eintrag.Row.BREITE) - eintrag.Row.ABZ_BREITE);
                        SetzeWertOderInvalid(inpBreite, eintrag.Row.HOEHE - eintrag.Row.ABZ_HOEHE);
                        lblBreite.AlternativeTextId = "frmTypSuche.lblHöhe.Text";
                    }
                    else
                    {
                        SetzeWertOderInvalid(inpMaximaleDiagonale, (2.0 * eintrag.Row.HOEHE) - eintrag.Row.ABZ_HOEHE);
                        SetzeWertOderInvalid(inpBreite, eintrag.Row.BREITE - eintrag.Row.ABZ_BREITE);
                        lblBreite.AlternativeTextId = "frmTypSuche.lblBreite.Text";
                    }
                }
                else
                {
                    // A base type is chosen but none is selected, so both boxes are emptied and
                    // marked invalid, and the search gets null for them.
                    lblBreite.AlternativeTextId = "frmTypSuche.lblBreite.Text";
                    inpBreite.Text = "";
                    inpBreite.SetInvalid();
                    inpMaximaleDiagonale.Text = "";
                    inpMaximaleDiagonale.SetInvalid();
                }
            }
            else
            {
                lblBreite.AlternativeTextId = "frmTypSuche.lblBreite.Text";
            }
        }

        /// <summary>
        /// Assigns the value and reads it back. If the box does not return exactly the assigned
        /// number, it is reset to 0 and marked invalid, so HoleGesetzteEinstellungen passes null
        /// rather than a different limit.
        /// </summary>
        private void SetzeWertOderInvalid(NumberInputTextBox textBox, double wert)
        {
            textBox.Value = wert;
            if (textBox.Value != wert)
            {
                textBox.Value = 0;
                textBox.SetInvalid();
            }
        }

        private bool ValidateTextBoxes()
        {
            return true;
        }

        /// <summary>
        /// Snapshots the controls into the shared field. Breite is dropped so the next dialog
        /// starts from InitBreite. When the dry radio is disabled the form forced dry, so the
        /// stored flag is carried over from the previous snapshot, or set to false if there was
        /// none.
        /// </summary>
        private void SpeichereEinstellungen()
        {
            var letzeEinstellungen = m_GlobaleLetzteEinstellungen;
            m_GlobaleLetzteEinstellungen = HoleGesetzteEinstellungen();
            m_GlobaleLetzteEinstellungen.Breite = null;
            if (!rbDry.Enabled)
            {
                if (letzeEinstellungen != null)
                {
                    m_GlobaleLetzteEinstellungen.WirkungsgradTrocken = letzeEinstellungen.WirkungsgradTrocken;
                }
                else
                {
                    m_GlobaleLetzteEinstellungen.WirkungsgradTrocken = false;
                }
            }
        }

        private void chkInSerieGeschaltet_CheckedChanged(object sender, EventArgs e)
        {
            ErgebnisseLöschen();
        }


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
            ErgebnisseLöschen();
        }

        private void rbAN_CheckedChanged(object sender, EventArgs e)
        {
            ErgebnisseLöschen();
        }

        private void rbCA_CheckedChanged(object sender, EventArgs e)
        {
            ErgebnisseLöschen();
        }

        private void rbWet_CheckedChanged(object sender, EventArgs e)
        {
            ErgebnisseLöschen();
        }

        private void rbDry_CheckedChanged(object sender, EventArgs e)
        {
            ErgebnisseLöschen();
        }
        #endregion Event-Handler Methods

        #region Componentdesigner- und Komponenten-Methoden

        /// <summary>
        /// Standard disposal of the designer component container before the base form is disposed.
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
        /// Designer layout. The efficiency ranges set here are replaced by the protected
        /// constructor. The two bottom buttons carry DialogResult values that close the modal
        /// dialog with OK or Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.Resultate = new ListView();
            this.hTyp = new ColumnHeader();
            this.hByp = new ColumnHeader();
            this.hRWZAF = new ColumnHeader();
            this.hRWZAT = new ColumnHeader();
            this.hTAA = new ColumnHeader();
            this.hDVF = new ColumnHeader();
            this.hDVA = new ColumnHeader();
            this.hLeistung = new ColumnHeader();
            this.hPreis = new ColumnHeader();
            this.hAULAbkühlung = new ColumnHeader();
            this.groupBoxSuchFilter = new GroupBox();
            this.panel2 = new Panel();
            this.rbAN = new RadioButton();
            this.rbAlle = new RadioButton();
            this.rbCA = new RadioButton();
            this.buttonSuchen = new Button();
            this.chkInSerieGeschaltet = new CheckBox();
            this.lblVon = new Label();
            this.lblBis = new Label();
            this.rbDry = new RadioButton();
            this.rbWet = new RadioButton();
            this.inpVonWirkungsgrad = new NumberInputTextBox();
            this.inpBisWirkungsgrad = new NumberInputTextBox();
            this.lblWirkungsgrad = new NumberLabel();
            this.inpMaximaleDruckverlustFortluft = new NumberInputTextBox();
            this.lblMaxDruckverlust = new NumberLabel();
            this.inpMaximaleDiagonale = new NumberInputTextBox();
            this.lblInSerieGeschaltet = new Label();
            this.lblMaxDiagonale = new NumberLabel();
            this.inpBreite = new NumberInputTextBox();
            this.lblBaureihe = new Label();
            this.lblResultat = new Label();
            this.lblAufbau = new Label();
            this.lblBreite = new NumberLabel();
            this.groupBoxGrundTyp = new GroupBox();
            this.panel1 = new Panel();
            this.radioNebeneinander = new RadioButton();
            this.radioButtonÜbereinander = new RadioButton();
            this.cbGrundtypen = new ComboBox();
            this.radioButtonGrundtypen = new RadioButton();
            this.radioButtonAlle = new RadioButton();
            this.buttonSchließen = new Button();
            this.buttonÜbernehmen = new Button();
            this.groupBoxSuchFilter.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBoxGrundTyp.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Resultate
            // 
            this.Resultate.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.Resultate.Columns.AddRange(new ColumnHeader[] {
                this.hTyp,
                this.hByp,
                this.hRWZAF,
                this.hRWZAT,
                this.hTAA,
                this.hDVF,
                this.hDVA,
                this.hLeistung,
                this.hPreis,
                this.hAULAbkühlung});
            this.Resultate.Font = new Font("Microsoft Sans Serif", 9.75F);
            this.Resultate.FullRowSelect = true;
            this.Resultate.GridLines = true;
            this.Resultate.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.Resultate.HideSelection = false;
            this.Resultate.Location = new Point(2, 148);
            this.Resultate.MultiSelect = false;
            this.Resultate.Name = "Resultate";
            this.Resultate.Size = new Size(1107, 316);
            this.Resultate.TabIndex = 3;
            this.Resultate.TabStop = false;
            this.Resultate.UseCompatibleStateImageBehavior = false;
            this.Resultate.View = View.Details;
            // 
            // Spalten
            // 
            this.hTyp.Text = "Typ";
            this.hTyp.Width = 135;
            this.hByp.Text = "Bypass";
            this.hByp.Width = 66;
            this.hRWZAF.Text = "AUL feu";
            this.hRWZAF.Width = 87;
            this.hRWZAT.Text = "AUL tr";
            this.hRWZAT.Width = 87;
            this.hTAA.Text = "AUL aus [°C]";
            this.hTAA.Width = 104;
            this.hDVF.Text = "p ABL [Pa]";
            this.hDVF.Width = 91;
            this.hDVA.Text = "p AUL[Pa]";
            this.hDVA.Width = 89;
            this.hLeistung.Text = "Leistung [kW]";
            this.hLeistung.Width = 100;
            this.hPreis.Text = "Preis";
            this.hPreis.Width = 110;
            this.hAULAbkühlung.Text = "AUL Abk. [°C]";
            this.hAULAbkühlung.Width = 100;
            // 
            // groupBoxSuchFilter
            // 
            this.groupBoxSuchFilter.Controls.Add(this.panel2);
            this.groupBoxSuchFilter.Controls.Add(this.buttonSuchen);
            this.groupBoxSuchFilter.Controls.Add(this.chkInSerieGeschaltet);
            this.groupBoxSuchFilter.Controls.Add(this.lblVon);
            this.groupBoxSuchFilter.Controls.Add(this.lblBis);
            this.groupBoxSuchFilter.Controls.Add(this.rbDry);
            this.groupBoxSuchFilter.Controls.Add(this.rbWet);
            this.groupBoxSuchFilter.Controls.Add(this.inpVonWirkungsgrad);
            this.groupBoxSuchFilter.Controls.Add(this.inpBisWirkungsgrad);
            this.groupBoxSuchFilter.Controls.Add(this.lblWirkungsgrad);
            this.groupBoxSuchFilter.Controls.Add(this.inpMaximaleDruckverlustFortluft);
            this.groupBoxSuchFilter.Controls.Add(this.lblMaxDruckverlust);
            this.groupBoxSuchFilter.Controls.Add(this.inpMaximaleDiagonale);
            this.groupBoxSuchFilter.Controls.Add(this.lblInSerieGeschaltet);
            this.groupBoxSuchFilter.Controls.Add(this.lblMaxDiagonale);
            this.groupBoxSuchFilter.Controls.Add(this.inpBreite);
            this.groupBoxSuchFilter.Controls.Add(this.lblBaureihe);
            this.groupBoxSuchFilter.Controls.Add(this.lblResultat);
            this.groupBoxSuchFilter.Controls.Add(this.lblAufbau);
            this.groupBoxSuchFilter.Controls.Add(this.lblBreite);
            this.groupBoxSuchFilter.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold);
            this.groupBoxSuchFilter.Location = new Point(2, 2);
            this.groupBoxSuchFilter.Name = "groupBoxSuchFilter";
            this.groupBoxSuchFilter.Size = new Size(755, 140);
            this.groupBoxSuchFilter.TabIndex = 0;
            this.groupBoxSuchFilter.TabStop = false;
            this.groupBoxSuchFilter.Text = "Filter";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rbAN);
            this.panel2.Controls.Add(this.rbAlle);
            this.panel2.Controls.Add(this.rbCA);
            this.panel2.Location = new Point(194, 112);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(207, 25);
            this.panel2.TabIndex = 106;
            // 
            // rbAN
            // 
            this.rbAN.AutoSize = true;
            this.rbAN.Font = new Font("Microsoft Sans Serif", 9.75F);
            this.rbAN.ImeMode = ImeMode.NoControl;
            this.rbAN.Location = new Point(58, 0);
            this.rbAN.Name = "rbAN";
            this.rbAN.Size = new Size(45, 20);
            this.rbAN.TabIndex = 4;
            this.rbAN.Text = "AN";
            this.rbAN.UseVisualStyleBackColor = true;
            this.rbAN.CheckedChanged += new EventHandler(this.rbAN_CheckedChanged);
            // 
            // rbAlle
            // 
            this.rbAlle.AutoSize = true;
            this.rbAlle.Font = new Font("Microsoft Sans Serif", 9.75F);
            this.rbAlle.ImeMode = ImeMode.NoControl;
            this.rbAlle.Location = new Point(3, 0);
            this.rbAlle.Name = "rbAlle";
            this.rbAlle.Size = new Size(49, 20);
            this.rbAlle.TabIndex = 3;
            this.rbAlle.Text = "Alle";
            this.rbAlle.UseVisualStyleBackColor = true;
            this.rbAlle.CheckedChanged += new EventHandler(this.rbAlle_CheckedChanged);
            // 
            // rbCA
            // 
            this.rbCA.AutoSize = true;
            this.rbCA.Font = new Font("Microsoft Sans Serif", 9.75F);
            this.rbCA.ImeMode = ImeMode.NoControl;
            this.rbCA.Location = new Point(111, 0);
            this.rbCA.Name = "rbCA";
            this.rbCA.Size = new Size(44, 20);
            this.rbCA.TabIndex = 5;
            this.rbCA.Text = "CA";
            this.rbCA.UseVisualStyleBackColor = true;
            this.rbCA.CheckedChanged += new EventHandler(this.rbCA_CheckedChanged);
            // 
            // buttonSuchen
            // 
            this.buttonSuchen.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonSuchen.Font = new Font("Microsoft Sans Serif", 9.75F);
            this.buttonSuchen.ImeMode = ImeMode.NoControl;
            this.buttonSuchen.Location = new Point(651, 16);
            this.buttonSuchen.Name = "buttonSuchen";
            this.buttonSuchen.Size = new Size(98, 25);
            this.buttonSuchen.TabIndex = 11;
            this.buttonSuchen.Text = "Suchen";
            this.buttonSuchen.UseVisualStyleBackColor = true;
            // 
            // chkInSerieGeschaltet
            // 
            this.chkInSerieGeschaltet.AutoSize = true;
            this.chkInSerieGeschaltet.Font = new Font("Microsoft Sans Serif", 9.75F);
            this.chkInSerieGeschaltet.ImeMode = ImeMode.NoControl;
            this.chkInSerieGeschaltet.Location = new Point(198, 93);
            this.chkInSerieGeschaltet.Margin = new Padding(4);
            this.chkInSerieGeschaltet.Name = "chkInSerieGeschaltet";
            this.chkInSerieGeschaltet.Size = new Size(15, 14);
            this.chkInSerieGeschaltet.TabIndex = 2;
            this.chkInSerieGeschaltet.UseVisualStyleBackColor = true;
            this.chkInSerieGeschaltet.CheckedChanged += new EventHandler(this.chkInSerieGeschaltet_CheckedChanged);
            // 
            // lblVon
            // 
            this.lblVon.AutoSize = true;
            this.lblVon.Font = new Font("Microsoft Sans Serif", 9.75F);
            this.lblVon.ImeMode = ImeMode.NoControl;
            this.lblVon.Location = new Point(492, 65);
            this.lblVon.Name = "lblVon";
            this.lblVon.RightToLeft = RightToLeft.Yes;
            this.lblVon.Size = new Size(30, 16);
            this.lblVon.TabIndex = 105;
            this.lblVon.Text = "von";
            this.lblVon.TextAlign = ContentAlignment.MiddleRight;
            // 
            // lblBis
            // 
            this.lblBis.AutoSize = true;
            this.lblBis.Font = new Font("Microsoft Sans Serif", 9.75F);
            this.lblBis.ImeMode = ImeMode.NoControl;
            this.lblBis.Location = new Point(496, 89);
            this.lblBis.Name = "lblBis";
            this.lblBis.RightToLeft = RightToLeft.Yes;
            this.lblBis.Size = new Size(26, 16);
            this.lblBis.TabIndex = 105;
            this.lblBis.Text = "bis";
            this.lblBis.TextAlign = ContentAlignment.MiddleRight;
            // 
            // rbDry
            // 
            this.rbDry.AutoSize = true;
            this.rbDry.Font = new Font("Microsoft Sans Serif", 9.75F);
            this.rbDry.ImeMode = ImeMode.NoControl;
            this.rbDry.Location = new Point(571, 113);
            this.rbDry.Name = "rbDry";
            this.rbDry.Size = new Size(70, 20);
            this.rbDry.TabIndex = 10;
            this.rbDry.Text = "trocken";
            this.rbDry.UseVisualStyleBackColor = true;
            this.rbDry.CheckedChanged += new EventHandler(this.rbDry_CheckedChanged);
            // 
            // rbWet
            // 
            this.rbWet.AutoSize = true;
            this.rbWet.Checked = true;
            this.rbWet.Font = new Font("Microsoft Sans Serif", 9.75F);
            this.rbWet.ImeMode = ImeMode.NoControl;
            this.rbWet.Location = new Point(492, 113);
            this.rbWet.Name = "rbWet";
            this.rbWet.Size = new Size(61, 20);
            this.rbWet.TabIndex = 9;
            this.rbWet.TabStop = true;
            this.rbWet.Text = "feucht";
            this.rbWet.UseVisualStyleBackColor = true;
            this.rbWet.CheckedChanged += new EventHandler(this.rbWet_CheckedChanged);
            // 
            // inpVonWirkungsgrad
            // 
            this.inpVonWirkungsgrad.Font = new Font("Microsoft Sans Serif", 9.75F);
            this.inpVonWirkungsgrad.Location = new Point(528, 63);
            this.inpVonWirkungsgrad.Margin = new Padding(4);
            this.inpVonWirkungsgrad.MaxValue = 99.9;
            this.inpVonWirkungsgrad.MinValue = 0;
            this.inpVonWirkungsgrad.Name = "inpVonWirkungsgrad";
            this.inpVonWirkungsgrad.Precision = 0;
            this.inpVonWirkungsgrad.Size = new Size(83, 22);
            this.inpVonWirkungsgrad.TabIndex = 7;
            this.inpVonWirkungsgrad.Value = 0;
            this.inpVonWirkungsgrad.ValueOrNull = 0;
            // 
            // inpBisWirkungsgrad
            // 
            this.inpBisWirkungsgrad.Font = new Font("Microsoft Sans Serif", 9.75F);
            this.inpBisWirkungsgrad.Location = new Point(528, 89);
            this.inpBisWirkungsgrad.Margin = new Padding(4);
            this.inpBisWirkungsgrad.MaxValue = 99.9;
            this.inpBisWirkungsgrad.MinValue = 0;
            this.inpBisWirkungsgrad.Name = "inpBisWirkungsgrad";
            this.inpBisWirkungsgrad.Precision = 0;
            this.inpBisWirkungsgrad.Size = new Size(83, 22);
            this.inpBisWirkungsgrad.TabIndex = 8;
            this.inpBisWirkungsgrad.Value = 0;
            this.inpBisWirkungsgrad.ValueOrNull = 0;
            // 
            // lblWirkungsgrad
            // 
            this.lblWirkungsgrad.AlternativeUnit = "%";
            this.lblWirkungsgrad.AutoEllipsis = true;
            this.lblWirkungsgrad.Font = new Font("Microsoft Sans Serif", 9.75F);
            this.lblWirkungsgrad.ImeMode = ImeMode.NoControl;
            this.lblWirkungsgrad.Location = new Point(344, 65);
            this.lblWirkungsgrad.Margin = new Padding(4, 0, 4, 0);
            this.lblWirkungsgrad.Name = "lblWirkungsgrad";
            this.lblWirkungsgrad.Size = new Size(149, 16);
            this.lblWirkungsgrad.TabIndex = 102;
            this.lblWirkungsgrad.Text = "Rückwärmezahl [%]:";
            // 
            // inpMaximaleDruckverlustFortluft
            // 
            this.inpMaximaleDruckverlustFortluft.Font = new Font("Microsoft Sans Serif", 9.75F);
            this.inpMaximaleDruckverlustFortluft.Location = new Point(528, 37);
            this.inpMaximaleDruckverlustFortluft.Margin = new Padding(4);
            this.inpMaximaleDruckverlustFortluft.MaxValue = 0;
            this.inpMaximaleDruckverlustFortluft.MinValue = 0;
            this.inpMaximaleDruckverlustFortluft.Name = "inpMaximaleDruckverlustFortluft";
            this.inpMaximaleDruckverlustFortluft.PhysicalQuantityType = PhysicalQuantityType.PressureLoss;
            this.inpMaximaleDruckverlustFortluft.Precision = 0;
            this.inpMaximaleDruckverlustFortluft.Size = new Size(83, 22);
            this.inpMaximaleDruckverlustFortluft.TabIndex = 6;
            this.inpMaximaleDruckverlustFortluft.Value = 0;
            this.inpMaximaleDruckverlustFortluft.ValueOrNull = 0;
            // 
            // lblMaxDruckverlust
            // 
            this.lblMaxDruckverlust.AutoEllipsis = true;
            this.lblMaxDruckverlust.Font = new Font("Microsoft Sans Serif", 9.75F);
            this.lblMaxDruckverlust.ImeMode = ImeMode.NoControl;
            this.lblMaxDruckverlust.Location = new Point(344, 43);
            this.lblMaxDruckverlust.Margin = new Padding(4, 0, 4, 0);
            this.lblMaxDruckverlust.Name = "lblMaxDruckverlust";
            this.lblMaxDruckverlust.PhysicalQuantityType = PhysicalQuantityType.PressureLoss;
            this.lblMaxDruckverlust.Size = new Size(175, 16);
            this.lblMaxDruckverlust.TabIndex = 100;
            this.lblMaxDruckverlust.Text = "max. Druckverlust [Pa]:";
            // 
            // inpMaximaleDiagonale
            // 
            this.inpMaximaleDiagonale.Font = new Font("Microsoft Sans Serif", 9.75F);
            this.inpMaximaleDiagonale.Location = new Point(198, 65);
            this.inpMaximaleDiagonale.Margin = new Padding(4);
            this.inpMaximaleDiagonale.MaxValue = 0;
            this.inpMaximaleDiagonale.MinValue = 0;
            this.inpMaximaleDiagonale.Name = "inpMaximaleDiagonale";
            this.inpMaximaleDiagonale.PhysicalQuantityType = PhysicalQuantityType.Length;
            this.inpMaximaleDiagonale.Precision = 0;
            this.inpMaximaleDiagonale.Size = new Size(83, 22);
            this.inpMaximaleDiagonale.TabIndex = 1;
            this.inpMaximaleDiagonale.Value = 0;
            this.inpMaximaleDiagonale.ValueOrNull = 0;
            // 
            // lblInSerieGeschaltet
            // 
            this.lblInSerieGeschaltet.AutoEllipsis = true;
            this.lblInSerieGeschaltet.Font = new Font("Microsoft Sans Serif", 9.75F);
            this.lblInSerieGeschaltet.ImeMode = ImeMode.NoControl;
            this.lblInSerieGeschaltet.Location = new Point(28, 89);
            this.lblInSerieGeschaltet.Margin = new Padding(4, 0, 4, 0);
            this.lblInSerieGeschaltet.Name = "lblInSerieGeschaltet";
            this.lblInSerieGeschaltet.Size = new Size(162, 16);
            this.lblInSerieGeschaltet.TabIndex = 98;
            this.lblInSerieGeschaltet.Text = "in Serie geschaltet:";
            // 
            // lblMaxDiagonale
            // 
            this.lblMaxDiagonale.AutoEllipsis = true;
            this.lblMaxDiagonale.Font = new Font("Microsoft Sans Serif", 9.75F);
            this.lblMaxDiagonale.ImeMode = ImeMode.NoControl;
            this.lblMaxDiagonale.Location = new Point(28, 66);
            this.lblMaxDiagonale.Margin = new Padding(4, 0, 4, 0);
            this.lblMaxDiagonale.Name = "lblMaxDiagonale";
            this.lblMaxDiagonale.PhysicalQuantityType = PhysicalQuantityType.Length;
            this.lblMaxDiagonale.Size = new Size(162, 16);
            this.lblMaxDiagonale.TabIndex = 98;
            this.lblMaxDiagonale.Text = "max. Diagonale [mm]:";
            // 
            // inpBreite
            // 
            this.inpBreite.Font = new Font("Microsoft Sans Serif", 9.75F);
            this.inpBreite.Location = new Point(198, 40);
            this.inpBreite.Margin = new Padding(4);
            this.inpBreite.MaxValue = 8000;
            this.inpBreite.MinValue = 150;
            this.inpBreite.Name = "inpBreite";
            this.inpBreite.PhysicalQuantityType = PhysicalQuantityType.Length;
            this.inpBreite.Precision = 0;
            this.inpBreite.Size = new Size(83, 22);
            this.inpBreite.TabIndex = 0;
            this.inpBreite.Value = 0;
            this.inpBreite.ValueOrNull = 0;
            // 
            // lblBaureihe
            // 
            this.lblBaureihe.AutoEllipsis = true;
            this.lblBaureihe.Font = new Font("Microsoft Sans Serif", 9.75F);
            this.lblBaureihe.ImeMode = ImeMode.NoControl;
            this.lblBaureihe.Location = new Point(28, 112);
            this.lblBaureihe.Margin = new Padding(4, 0, 4, 0);
            this.lblBaureihe.Name = "lblBaureihe";
            this.lblBaureihe.Size = new Size(162, 16);
            this.lblBaureihe.TabIndex = 95;
            this.lblBaureihe.Text = "Baureihe:";
            // 
            // lblResultat
            // 
            this.lblResultat.AutoEllipsis = true;
            this.lblResultat.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Underline, GraphicsUnit.Point, 0);
            this.lblResultat.ImeMode = ImeMode.NoControl;
            this.lblResultat.Location = new Point(344, 20);
            this.lblResultat.Margin = new Padding(4, 0, 4, 0);
            this.lblResultat.Name = "lblResultat";
            this.lblResultat.Size = new Size(162, 16);
            this.lblResultat.TabIndex = 95;
            this.lblResultat.Text = "Resultat";
            // 
            // lblAufbau
            // 
            this.lblAufbau.AutoEllipsis = true;
            this.lblAufbau.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Underline, GraphicsUnit.Point, 0);
            this.lblAufbau.ImeMode = ImeMode.NoControl;
            this.lblAufbau.Location = new Point(28, 20);
            this.lblAufbau.Margin = new Padding(4, 0, 4, 0);
            this.lblAufbau.Name = "lblAufbau";
            this.lblAufbau.Size = new Size(162, 16);
            this.lblAufbau.TabIndex = 95;
            this.lblAufbau.Text = "Aufbau";
            // 
            // lblBreite
            // 
            this.lblBreite.AutoEllipsis = true;
            this.lblBreite.Font = new Font("Microsoft Sans Serif", 9.75F);
            this.lblBreite.ImeMode = ImeMode.NoControl;
            this.lblBreite.Location = new Point(28, 43);
            this.lblBreite.Margin = new Padding(4, 0, 4, 0);
            this.lblBreite.Name = "lblBreite";
            this.lblBreite.PhysicalQuantityType = PhysicalQuantityType.Length;
            this.lblBreite.Size = new Size(162, 16);
            this.lblBreite.TabIndex = 95;
            this.lblBreite.Text = "Breite [mm]:";
            // 
            // groupBoxGrundTyp
            // 
            this.groupBoxGrundTyp.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBoxGrundTyp.Controls.Add(this.panel1);
            this.groupBoxGrundTyp.Controls.Add(this.cbGrundtypen);
            this.groupBoxGrundTyp.Controls.Add(this.radioButtonGrundtypen);
            this.groupBoxGrundTyp.Controls.Add(this.radioButtonAlle);
            this.groupBoxGrundTyp.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold);
            this.groupBoxGrundTyp.Location = new Point(763, 2);
            this.groupBoxGrundTyp.Name = "groupBoxGrundTyp";
            this.groupBoxGrundTyp.Size = new Size(346, 140);
            this.groupBoxGrundTyp.TabIndex = 1;
            this.groupBoxGrundTyp.TabStop = false;
            this.groupBoxGrundTyp.Text = "Grundtyp";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radioNebeneinander);
            this.panel1.Controls.Add(this.radioButtonÜbereinander);
            this.panel1.Location = new Point(136, 74);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(185, 58);
            this.panel1.TabIndex = 105;
            // 
            // radioNebeneinander
            // 
            this.radioNebeneinander.CheckAlign = ContentAlignment.TopLeft;
            this.radioNebeneinander.Font = new Font("Microsoft Sans Serif", 9.75F);
            this.radioNebeneinander.ImeMode = ImeMode.NoControl;
            this.radioNebeneinander.Location = new Point(3, 25);
            this.radioNebeneinander.Name = "radioNebeneinander";
            this.radioNebeneinander.Size = new Size(179, 23);
            this.radioNebeneinander.TabIndex = 1;
            this.radioNebeneinander.Text = "Geräte nebeneinander";
            this.radioNebeneinander.TextAlign = ContentAlignment.TopLeft;
            this.radioNebeneinander.UseVisualStyleBackColor = true;
            // 
            // radioButtonÜbereinander
            // 
            this.radioButtonÜbereinander.AutoSize = true;
            this.radioButtonÜbereinander.Checked = true;
            this.radioButtonÜbereinander.Font = new Font("Microsoft Sans Serif", 9.75F);
            this.radioButtonÜbereinander.ImeMode = ImeMode.NoControl;
            this.radioButtonÜbereinander.Location = new Point(3, 3);
            this.radioButtonÜbereinander.Name = "radioButtonÜbereinander";
            this.radioButtonÜbereinander.Size = new Size(150, 20);
            this.radioButtonÜbereinander.TabIndex = 0;
            this.radioButtonÜbereinander.TabStop = true;
            this.radioButtonÜbereinander.Text = "Geräte übereinander";
            this.radioButtonÜbereinander.UseVisualStyleBackColor = true;
            // 
            // cbGrundtypen
            // 
            this.cbGrundtypen.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbGrundtypen.Font = new Font("Microsoft Sans Serif", 9.75F);
            this.cbGrundtypen.FormattingEnabled = true;
            this.cbGrundtypen.Location = new Point(136, 43);
            this.cbGrundtypen.Margin = new Padding(4);
            this.cbGrundtypen.Name = "cbGrundtypen";
            this.cbGrundtypen.Size = new Size(185, 24);
            this.cbGrundtypen.TabIndex = 2;
            this.cbGrundtypen.TabStop = false;
            // 
            // radioButtonGrundtypen
            // 
            this.radioButtonGrundtypen.AutoSize = true;
            this.radioButtonGrundtypen.Font = new Font("Microsoft Sans Serif", 9.75F);
            this.radioButtonGrundtypen.ImeMode = ImeMode.NoControl;
            this.radioButtonGrundtypen.Location = new Point(118, 18);
            this.radioButtonGrundtypen.Name = "radioButtonGrundtypen";
            this.radioButtonGrundtypen.Size = new Size(125, 20);
            this.radioButtonGrundtypen.TabIndex = 1;
            this.radioButtonGrundtypen.Text = "Grundtyp wählen";
            this.radioButtonGrundtypen.UseVisualStyleBackColor = true;
            // 
            // radioButtonAlle
            // 
            this.radioButtonAlle.AutoSize = true;
            this.radioButtonAlle.Checked = true;
            this.radioButtonAlle.Font = new Font("Microsoft Sans Serif", 9.75F);
            this.radioButtonAlle.ImeMode = ImeMode.NoControl;
            this.radioButtonAlle.Location = new Point(24, 21);
            this.radioButtonAlle.Name = "radioButtonAlle";
            this.radioButtonAlle.Size = new Size(49, 20);
            this.radioButtonAlle.TabIndex = 0;
            this.radioButtonAlle.TabStop = true;
            this.radioButtonAlle.Text = "Alle";
            this.radioButtonAlle.UseVisualStyleBackColor = true;
            // 
            // buttonSchließen
            // 
            this.buttonSchließen.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonSchließen.DialogResult = DialogResult.Cancel;
            this.buttonSchließen.Font = new Font("Microsoft Sans Serif", 9.75F);
            this.buttonSchließen.ImeMode = ImeMode.NoControl;
            this.buttonSchließen.Location = new Point(908, 468);
            this.buttonSchließen.Name = "buttonSchließen";
            this.buttonSchließen.Size = new Size(98, 25);
            this.buttonSchließen.TabIndex = 5;
            this.buttonSchließen.Text = "Abbrechen";
            this.buttonSchließen.UseVisualStyleBackColor = true;
            // 
            // buttonÜbernehmen
            // 
            this.buttonÜbernehmen.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonÜbernehmen.DialogResult = DialogResult.OK;
            this.buttonÜbernehmen.Enabled = false;
            this.buttonÜbernehmen.Font = new Font("Microsoft Sans Serif", 9.75F);
            this.buttonÜbernehmen.ImeMode = ImeMode.NoControl;
            this.buttonÜbernehmen.Location = new Point(1012, 468);
            this.buttonÜbernehmen.Name = "buttonÜbernehmen";
            this.buttonÜbernehmen.Size = new Size(98, 25);
            this.buttonÜbernehmen.TabIndex = 4;
            this.buttonÜbernehmen.Text = "Übernehmen";
            this.buttonÜbernehmen.UseVisualStyleBackColor = true;
            // 
            // frmTypSuche
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.CancelButton = this.buttonSchließen;
            this.ClientSize = new Size(1112, 498);
            this.Controls.Add(this.buttonSchließen);
            this.Controls.Add(this.buttonÜbernehmen);
            this.Controls.Add(this.groupBoxGrundTyp);
            this.Controls.Add(this.groupBoxSuchFilter);
            this.Controls.Add(this.Resultate);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(875, 394);
            this.Name = "frmTypSuche";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterParent;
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
        #endregion Componentdesigner- und Komponenten-Methoden

        /// <summary>
        /// Combo box item that wraps a base type row. The combo box shows ToString, which is the
        /// KUNDTYP text, and the row is read back to derive width and diagonal.
        /// </summary>
        internal sealed class KundentypEintrag
        {            
            public KundentypenRow Row { get; private set; }

            internal KundentypEintrag(KundentypenRow row)
            {
                this.Row = row;
            }

            public override string ToString()
            {
                return Row.KUNDTYP;
            }
        }
    }
}
