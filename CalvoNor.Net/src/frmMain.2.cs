/*
 * Main calculation window: the user picks a product, enters inlet air data for two cases, and sees
 * the outlet values, results, hints and an efficiency rating for both cases side by side. Two
 * TauscherParameter objects, one per case, are the shared state. The window writes them into the
 * current IProdukt and asks its product control to calculate. The control answers through events
 * that update the outlet, result and hint areas. LadeProdukt is the single entry for switching
 * products, opening files and loading device types, and m_InLoading suppresses input handlers
 * while it runs. Customer and device-type selections read database files and decide which
 * device-type entries are offered.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CalvoNor.Net.DatenExport;
using CalvoNor.Net.KonstantenErmittlung;
using CalvoNor.Net.Properties;
using CalvoNor.Net.TextEditor;

namespace CalvoNor.Net
{
    internal class frmMain : WinpolyForm, IInputContainer, IProduktContext, IUnitSystemMangerSupport
    {
        /// <summary>
        /// Product type id handed to the constructor; OnLoad uses it only when no file path was
        /// given.
        /// </summary>
        private readonly string m_LoadProduktTypeId;
        /// <summary>
        /// File path handed to the constructor; when set, OnLoad opens this file instead of
        /// creating the product type.
        /// </summary>
        private readonly string m_LoadZuÖffnendeDatei;
        /// <summary>
        /// Parameters of case 1, created once in the constructor and kept for the form's lifetime;
        /// the entry, outlet and result controls and the product all work on this same instance.
        /// </summary>
        private readonly TauscherParameter m_Fall1Tauscher;
        /// <summary>
        /// Parameters of case 2, the counterpart of m_Fall1Tauscher, shared with the case 2
        /// controls in the same way.
        /// </summary>
        private readonly TauscherParameter m_Fall2Tauscher;
        /// <summary>
        /// Control of the current product, or null while no product is loaded; its events drive the
        /// result display.
        /// </summary>
        private IProduktControl m_ProduktControl;
        private IProdukt m_Produkt;
        private readonly ProjektDaten m_ProjektDaten;
        /// <summary>
        /// Cache of products already created in this window, keyed by product id, so switching back
        /// to a product reuses its instance and its state; created lazily by LadeProdukt.
        /// </summary>
        private Dictionary<string, IProdukt> m_GeladeneProdukte;
        /// <summary>
        /// Result row labels created at run time; ManageErgebnisLabels keeps their count equal to
        /// the number of result rows of the current product.
        /// </summary>
        private readonly List<NumberLabel> m_ErgebnisLabels;
        /// <summary>
        /// Number taken from Program.NextFormId and shown in the title when greater than zero, so
        /// several open windows can be told apart.
        /// </summary>
        private readonly int m_FormId;
        /// <summary>
        /// Folder of the last "save as", used as the first choice for the dialog's start folder.
        /// </summary>
        private string m_LetzterSpeicherpfad;
        private string m_LetzterÖffnenpfad;
        /// <summary>
        /// True while LadeProdukt runs; the value handlers check it so that setting controls from
        /// loaded data is not taken as user input.
        /// </summary>
        private bool m_InLoading;
        private readonly AppUpdater m_AppUpdater;
        private readonly DokumentenDrucker m_Drucker;
        private readonly LocalUnitSystemManager m_LocalUnitSystemManager;

        private IContainer components;
        private ContextMenuStrip contextMenuStripBaureihe;
        private ToolStripMenuItem contextMenuBaureiheAN;
        private ToolStripMenuItem contextMenuBaureiheCA;
        private ContextMenuStrip contextMenuStripMethode;
        private ToolStripMenuItem contextMenuMethodeKlimatechnik;
        private ToolStripMenuItem contextMenuMethodeMassenstrom;
        private ToolStripMenuItem contextMenuMethodeVerfahrenstechnik;
        public ToolStrip toolStrip;
        private ToolStripButton saveToolStripButton;
        private ToolStripButton saveAsToolStripButton;
        private ToolStripSeparator toolStripSeparateMethode;
        private ToolStripButton printToolStripButton;
        private ToolStripButton printPreviewToolStripButton;
        private ToolStripComboBox toolStripComboBoxKunden;
        private GroupBox groupBoxEintritt;
        private Label lblFall2;
        private Label lblAussenluftFall2;
        private Label lblAussenluftFall1;
        private Label lblAbluftFall2;
        private Label lblFall1;
        private Label lblProduktControlDummy;
        private Label lblAbluftFall1;
        private ComboBox cbStrom;
        private NumberLabel lblAbsFeuchteEintritt;
        private NumberLabel lblTemperaturEintritt;
        private GroupBox groupBoxAustritt;
        private NumberLabel lblDichteAustritt;
        private NumberLabel lblAbsFeuchteAustritt;
        private NumberLabel lblMassenstrommAustritt;
        private NumberLabel lblRelFeuchteAustritt;
        private NumberLabel lblVolumenstromAustritt;
        private NumberLabel lblTemperaturAustritt;
        private GroupBox groupBoxErgebnis;
        private NumberInputTextBox txtLevel;
        private NumberLabel lblLevel;
        private TextBox txtHinweisFall2;
        private TextBox txtHinweisFall1;
        private Label lblHinweise;
        private EintrittControl eintrittControlFall1;
        private EintrittControl eintrittControlFall2;
        private AustrittControl austrittControlFall2;
        private AustrittControl austrittControlFall1;
        private ErgebnisControl ergebnisControlFall2;
        private ErgebnisControl ergebnisControlFall1;
        private NumberLabel lblEnthalpieAustritt;
        private NumberLabel lblEnthalpieEintritt;
        private GroupBox groupBoxProjekt;
        private Button buttonDetails;
        private Label lblKunde;
        private Label lblProjekt;
        private TextBox txtBeschreibung;
        private TextBox txtProjekt;
        private TextBox txtKunde;
        private Label lblBeschreibung;
        private NumberInputTextBox txtUmgebungsdruck;
        private NumberLabel lblUmgebungsdruck;
        private ToolStripComboBox toolStripComboBoxSprachen;
        private GroupBox groupBoxProdukt;
        private ComboBox cbProdukt;
        private GroupBox groupBoxUmgebung;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripDropDownButton settingsToolStripDropDownButton;
        private ToolStripMenuItem vorgabenToolStripMenuItem;
        private ToolStripMenuItem kundentypenToolStripMenuItem;
        private ToolStripMenuItem updateToolStripMenuItem;
        private ToolStripButton infoToolStripButton;
        private Label lblEffizienz;
        private Label lblEffizienzWert;
        private Button buttonMengeNachFall2;
        private Button buttonHinweiseAnzeigen;
        private ToolStripButton newToolStripButton;
        private ToolStripLabel toolStripLabelKunde;
        private ToolStripLabel toolStripLabelGerätetyp;
        private ToolStripComboBox toolStripComboBoxGerätetypen;
        private ToolStripButton openToolStripButton;
        private ToolStripButton printPreviewAlteVersionToolStripButton;
        private Button buttonWeitereErgebnisse;
        private ToolStripButton toolStripButtonIP;
        private ToolStripButton toolStripButtonSI;
        private ToolStripSeparator toolStripSeparator1;
        private ComboBox cbAlternativeFeuchte;
        private NumberLabel lblDifferenzDruck;
        private NumberInputTextBox txtDifferenzDruck;
        private Label lblInfosLink;
        private PictureBox pictureBoxErpErfüllt;
        private ToolStripMenuItem programmUpdateToolStripMenuItem;

        /// <summary>
        /// Number of this window as shown in its title.
        /// </summary>
        public int FormularId
        {
            get
            {
                return m_FormId;
            }
        }

        public event EventHandler GerätetypenAktualisiert;

        public event EventHandler EinstellungenGeändert;

        public event EventHandler TexteAngepasst;

        /// <summary>
        /// True while a product or file is being loaded into the window.
        /// </summary>
        public bool InLoading
        {
            get { return m_InLoading; }
        }

        /// <summary>
        /// Finds the first missing input for a case: the entry control of that case is asked first,
        /// then altitude, ambient pressure and differential pressure are checked in this order.
        /// Returns null when nothing is missing. Example: with all case inputs set but an empty
        /// pressure box, the pressure text id is returned.
        /// </summary>
        public FehlerMeldung HoleFehlendeEingabeMeldung(Fall fall)
        {
            string textId;
            if (fall == Fall.Fall1)
            {
                textId = eintrittControlFall1.HoleFehlendeEingabeMeldungId();
            }
            else
            {
                textId = eintrittControlFall2.HoleFehlendeEingabeMeldungId();
            }

            if (string.IsNullOrEmpty(textId))
            {
                if (string.IsNullOrEmpty(txtLevel.Text))
                {
                    textId = "Allgemein.Eingabefehler.HöheÜberMeerNichtVorhanden";
                }
                else if (string.IsNullOrEmpty(txtUmgebungsdruck.Text))
                {
                    textId = "Allgemein.Eingabefehler.UmgebungsdruckNichtVorhanden";
                }
                else if (string.IsNullOrEmpty(txtDifferenzDruck.Text))
                {
                    textId = "Allgemein.Eingabefehler.DifferenzdruckNichtVorhanden";
                }
            }

            if (string.IsNullOrEmpty(textId))
            {
                return null;
            }

            return new FehlerMeldung(textId);
        }

        /// <summary>
        /// Redraws the outlet values of one case. Without a product control the case counts as not
        /// successful, so the outlet control shows its failed state.
        /// </summary>
        public void AktualisiereAustritt(Fall fall)
        {
            bool istErfolgreich = false;
            if (m_ProduktControl != null)
            {
                istErfolgreich = fall == Fall.Fall2 ? m_ProduktControl.IstFall2Erfolgreich : m_ProduktControl.IstFall1Erfolgreich;
            }

            if (fall == Fall.Fall2)
            {
                austrittControlFall2.AktualisiereAnzeige(istErfolgreich);
            }
            else
            {
                austrittControlFall1.AktualisiereAnzeige(istErfolgreich);
            }
        }

        /// <summary>
        /// Refreshes the result column and hint box of one case, then the efficiency line. The
        /// efficiency shown comes from case 1 when it succeeded, otherwise from case 2, otherwise
        /// the line is emptied. The success mark is shown only when the ErP 2018 flag is exactly
        /// true, so a null flag hides it.
        /// </summary>
        private void AktualisiereErgebnis(Fall fall, FehlerMeldung fehlerMeldung, IEnumerable<string> meldungen)
        {
            bool istErfolgreich = false;
            if (m_ProduktControl != null)
            {
                istErfolgreich = fall == Fall.Fall2 ? m_ProduktControl.IstFall2Erfolgreich : m_ProduktControl.IstFall1Erfolgreich;
            }

            if (fall == Fall.Fall2)
            {
                ergebnisControlFall2.AktualisiereAnzeige(istErfolgreich);
                SetzeHinweisText(txtHinweisFall2, fehlerMeldung, meldungen, istErfolgreich);
            }
            else if (fall == Fall.Fall1)
            {
                ergebnisControlFall1.AktualisiereAnzeige(istErfolgreich);
                SetzeHinweisText(txtHinweisFall1, fehlerMeldung, meldungen, istErfolgreich);
            }

            if (m_ProduktControl != null)
            {
                bool? ist2018Erfüllt = null;
                if (m_ProduktControl.IstFall1Erfolgreich)
                {
                    lblEffizienzWert.Text = UIUtilities.HoleErpEffizienzWert(m_Fall1Tauscher);
                    ist2018Erfüllt = m_Fall1Tauscher.Aussenluft.Ergebnis.IstErp2018Erfüllt;
                }
                else if (m_ProduktControl.IstFall2Erfolgreich)
                {
                    lblEffizienzWert.Text = UIUtilities.HoleErpEffizienzWert(m_Fall2Tauscher);
                    ist2018Erfüllt = m_Fall2Tauscher.Aussenluft.Ergebnis.IstErp2018Erfüllt;
                }
                else
                {
                    lblEffizienzWert.Text = "";
                }

                // An empty value hides the whole efficiency line: caption, mark and info link.
                if (string.IsNullOrEmpty(lblEffizienzWert.Text))
                {
                    lblEffizienz.Text = "";
                    pictureBoxErpErfüllt.Visible = false;
                    lblInfosLink.Visible = false;
                }
                else
                {
                    lblEffizienz.Text = TextService.Get("Allgemein.Ausdruck.ErpEffizienz");
                    pictureBoxErpErfüllt.Visible = (ist2018Erfüllt == true);
                    lblInfosLink.Visible = true;
                }

                LayouteEffizientWerte();
                SetzeSichtbarkeitVonWeitereErgebnisseAnzeigen();
            }
        }

        /// <summary>
        /// Centres the efficiency value between the left edge of the case 1 result column and the
        /// right edge of the case 2 column, and puts the mark 3 pixels to its right. Example with
        /// the designer sizes: 183 and 508 give a middle of 183 + 325 / 2 = 345, so an 88-pixel
        /// label starts at 301 and the mark at 392.
        /// </summary>
        private void LayouteEffizientWerte()
        {
            int leftBorderX = ergebnisControlFall1.Left;
            int rightBorderX = ergebnisControlFall2.Right;
            int mitteX = leftBorderX + ((rightBorderX - leftBorderX) / 2);

            lblEffizienzWert.Left = mitteX - (lblEffizienzWert.Width / 2);
            pictureBoxErpErfüllt.Left = lblEffizienzWert.Right + 3;
        }

        public IProdukt Produkt
        {
            get
            {
                return m_Produkt;
            }
        }

        public TauscherParameter Fall1Tauscher
        {
            get { return m_Fall1Tauscher; }
        }

        public TauscherParameter Fall2Tauscher
        {
            get { return m_Fall2Tauscher; }
        }

        /// <summary>
        /// Returns the database id of the customer device types only when the device-type box is
        /// visible, enabled and set to an entry other than index 0; index 0 is the "no device type"
        /// entry, and null is returned then.
        /// </summary>
        public string DatenbankKennung
        {
            get
            {
                if (toolStripComboBoxGerätetypen.Visible &&
                   toolStripComboBoxGerätetypen.Enabled &&
                   toolStripComboBoxGerätetypen.SelectedIndex != 0)
                {
                    return AllgemeineParameter.Kundentypen.DatenbankKennung;
                }
                return null;
            }
        }

        /// <summary>
        /// Builds an embedded document from the current product's printer with the current time and
        /// the two strings the printer returns; returns null without a product.
        /// </summary>
        public EingebettetesDokument ErzeugeEingebettetesDokument()
        {
            if (m_Produkt != null)
            {
                TauscherDrucker drucker = m_Produkt.ErzeugeTauscherDrucker();
                string customText;
                string airPlusIndex;
                drucker.HoleStringVonBild(out customText, out airPlusIndex);
                return new EingebettetesDokument(DateTime.Now, customText, airPlusIndex);
            }
            return null;
        }

        /// <summary>
        /// Flow type chosen in the flow box. The cast needs a selected entry, which InitControls
        /// and ResetStromComboBox provide.
        /// </summary>
        public AllgemeineTypen.VolumenstromTyp VolumenstromTyp
        {
            get
            {
                var stromTyp = ((StromEintrag)cbStrom.SelectedItem).TypedValue;
                return stromTyp;
            }
        }

        public event RequestValidationEventHandler RequestValidation;

        public UnitSystemManager UnitSystemManager
        {
            get { return m_LocalUnitSystemManager; }
        }

        /// <summary>
        /// Default constructor: opens the window for the first product in the list of product
        /// descriptions.
        /// </summary>
        public frmMain()
            : this(HoleProduktEinträge()[0].TypedValue, null)
        {
        }

        /// <summary>
        /// Sets up the window without loading a product; loading happens in OnLoad. The unit
        /// manager, the result label list, the project data and both case parameter objects are
        /// created before InitializeComponent and InitControls, because InitControls hands them to
        /// the case controls.
        /// </summary>
        public frmMain(string produktTypeId, string zuÖffnendeDatei = null)
        {
            // Each window has its own unit manager, started with the global unit system; its
            // changes are handled in m_LocalUnitSystemManager_PropertyChanged.
            m_LocalUnitSystemManager = new LocalUnitSystemManager(AllgemeineParameter.GlobalUnitSystemManager.UnitSystem);
            m_LocalUnitSystemManager.PropertyChanged += m_LocalUnitSystemManager_PropertyChanged;

            m_LoadProduktTypeId = produktTypeId;
            m_LoadZuÖffnendeDatei = zuÖffnendeDatei;
            m_FormId = Program.NextFormId;
            m_ErgebnisLabels = new List<NumberLabel>();
            m_ProjektDaten = new ProjektDaten
            {
                SachbearbeiterEvbeto = AllgemeineParameter.Einstellungen.EvbetoSachbearbeiter,
                GültigkeitInMonate = AllgemeineParameter.Einstellungen.GültigkeitInMonate
            };

            m_Fall1Tauscher = new TauscherParameter();
            m_Fall2Tauscher = new TauscherParameter();

            // Lets the form see key presses before its controls, so the function keys in
            // ProcessCmdKey work from any field.
            KeyPreview = true;

            InitializeComponent();

            cbProdukt.BackColor = UIUtilities.HoleEvbetoOrange();
            cbProdukt.ForeColor = Color.White;
            cbProdukt.Font = new Font(cbProdukt.Font, FontStyle.Bold);

            int x;
            int y;
            // Puts the window at the stored position when the setting can be parsed; otherwise the
            // designer's centre-screen start stays.
            if (UIUtilities.GetWindowStartupPlacementFromString(AllgemeineParameter.Einstellungen.WindowPosition, out x, out y))
            {
                StartPosition = FormStartPosition.Manual;
                Left = x;
                Top = y;
            }

            toolStripComboBoxKunden.SelectedIndexChanged += toolStripComboBoxKunden_SelectedIndexChanged;
            toolStripComboBoxGerätetypen.SelectedIndexChanged += toolStripComboBoxGerätetypen_SelectedIndexChanged;

            printPreviewToolStripButton.Click += printPreviewToolStripButton_Click;
            printToolStripButton.Click += printToolStripButton_Click;
            printPreviewAlteVersionToolStripButton.Click += printPreviewAlteVersionToolStripButton_Click;
            saveToolStripButton.Click += saveToolStripButton_Click;
            saveAsToolStripButton.Click += saveAsToolStripButton_Click;
            openToolStripButton.Click += openToolStripButton_Click;

            InitControls();
            AktualisiereLeistenTexte();

            AktualsiereGerätetypenComboBox();

            lblEffizienzWert.BackColor = UIUtilities.HoleEvbetoOrangeHell();
            lblEffizienz.BackColor = UIUtilities.HoleEvbetoOrangeHell();
            lblInfosLink.BackColor = UIUtilities.HoleEvbetoOrangeHell();
            pictureBoxErpErfüllt.BackColor = UIUtilities.HoleEvbetoOrangeHell();

            txtProjekt.BackColor = UIUtilities.HoleEvbetoOrangeHell();
            txtKunde.BackColor = UIUtilities.HoleEvbetoOrangeHell();
            txtBeschreibung.BackColor = UIUtilities.HoleEvbetoOrangeHell();

            // In the designer there is no application updater, so its events and the title update
            // are skipped there.
            if (!DesignMode)
            {
                m_AppUpdater = Program.AppUpdater;
                m_AppUpdater.IsDownloadingChanged += m_AppUpdater_IsDownloadingChanged;
                m_AppUpdater.ProgressPercentageChanged += m_AppUpdater_ProgressPercentageChanged;

                AktualisiereTitel();
            }

            m_Drucker = new DokumentenDrucker(this);

            buttonWeitereErgebnisse.Image = Resources.Details.ToBitmap();

            AktualisiereEinheitenToolbarButtons();
        }

        /// <summary>
        /// Disposes the designer components and the window's own unit manager and detaches the unit
        /// handler.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            if (m_LocalUnitSystemManager != null)
            {
                m_LocalUnitSystemManager.Dispose();
                m_LocalUnitSystemManager.PropertyChanged -= m_LocalUnitSystemManager_PropertyChanged;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Reacts to changes of the window's unit manager. A new humidity input mode only relabels
        /// fields. A new unit system also updates the unit shown in each flow entry (mass units for
        /// mass flow, volume units for the rest), redraws the flow box with its handler detached,
        /// and rebuilds both hint texts, because FehlerMeldung.GetText formats with the current
        /// units.
        /// </summary>
        private void m_LocalUnitSystemManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "AlternativeHumidityInputType")
            {
                AktualisiereAlternativeFeuchteEingabeMethode();
            }
            else if (e.PropertyName == "UnitSystem")
            {
                foreach (StromEintrag eintrag in cbStrom.Items)
                {
                    if (eintrag.TypedValue == AllgemeineTypen.VolumenstromTyp.StandardVolumen)
                    {
                        eintrag.Unit = m_LocalUnitSystemManager.GetUnit(PhysicalQuantityType.AirVolume);
                    }
                    if (eintrag.TypedValue == AllgemeineTypen.VolumenstromTyp.EffektivesVolumen)
                    {
                        eintrag.Unit = m_LocalUnitSystemManager.GetUnit(PhysicalQuantityType.AirVolume);
                    }
                    if (eintrag.TypedValue == AllgemeineTypen.VolumenstromTyp.NennVolumen)
                    {
                        eintrag.Unit = m_LocalUnitSystemManager.GetUnit(PhysicalQuantityType.AirVolume);
                    }
                    if (eintrag.TypedValue == AllgemeineTypen.VolumenstromTyp.Massenstrom)
                    {
                        eintrag.Unit = m_LocalUnitSystemManager.GetUnit(PhysicalQuantityType.AirMass);
                    }
                }

                // The refresh could fire the selection handler and start a recalculation;
                // detaching it keeps the refresh to display only.
                cbStrom.SelectedValueChanged -= cbStrom_SelectedValueChanged;
                UIUtilities.RefreshComboBox(cbStrom);
                cbStrom.SelectedValueChanged += cbStrom_SelectedValueChanged;

                AktualisiereAlternativeFeuchteEingabeMethode();

                FehlerMeldung fehlerMeldung1 = null;
                IEnumerable<string> meldungen1 = null;
                bool istErfolgreich1 = false;
                FehlerMeldung fehlerMeldung2 = null;
                IEnumerable<string> meldungen2 = null;
                bool istErfolgreich2 = false;

                if (m_ProduktControl != null)
                {
                    fehlerMeldung1 = m_ProduktControl.HoleAktuelleFehlerMeldung(Fall.Fall1);
                    meldungen1 = UIUtilities.HoleAlleMeldungen(m_ProduktControl, Fall.Fall1);
                    istErfolgreich1 = m_ProduktControl.IstFall1Erfolgreich;
                    fehlerMeldung2 = m_ProduktControl.HoleAktuelleFehlerMeldung(Fall.Fall2);
                    meldungen2 = UIUtilities.HoleAlleMeldungen(m_ProduktControl, Fall.Fall2);
                    istErfolgreich2 = m_ProduktControl.IstFall2Erfolgreich;
                }

                SetzeHinweisText(txtHinweisFall1, fehlerMeldung1, meldungen1, istErfolgreich1);
                SetzeHinweisText(txtHinweisFall2, fehlerMeldung2, meldungen2, istErfolgreich2);

                AktualisiereEinheitenToolbarButtons();
            }
        }

        /// <summary>
        /// Checks the IP button when the window's unit system id is "IP" and the SI button for any
        /// other id, so exactly one of the two is checked.
        /// </summary>
        private void AktualisiereEinheitenToolbarButtons()
        {
            if (m_LocalUnitSystemManager.UnitSystem.Id == "IP")
            {
                toolStripButtonIP.CheckState = CheckState.Checked;
                toolStripButtonSI.CheckState = CheckState.Unchecked;
            }
            else
            {
                toolStripButtonIP.CheckState = CheckState.Unchecked;
                toolStripButtonSI.CheckState = CheckState.Checked;
            }
        }

        /// <summary>
        /// Relabels the temperature and humidity fields for the chosen humidity input mode and the
        /// product's outlet mode (Normal without product), then selects the matching entry in the
        /// humidity box.
        /// </summary>
        private void AktualisiereAlternativeFeuchteEingabeMethode()
        {
            var austrittsAngabeTyp = AustrittsAngabeTyp.Normal;
            if (m_Produkt != null)
            {
                austrittsAngabeTyp = m_Produkt.AustrittsAngabeTyp;
            }

            var alternativeFeuchteEingabe = m_LocalUnitSystemManager.AlternativeHumidityInputType;

            lblTemperaturEintritt.AlternativeBaseText = UIUtilities.HoleTemperaturBasisText(
                LuftStromSeite.Eintritt,
                alternativeFeuchteEingabe,
                austrittsAngabeTyp);

            // For wet-bulb input the outlet humidity label shows a temperature and needs
            // temperature units; for relative humidity its quantity is null and the fixed "%" unit
            // of the label is used.
            PhysicalQuantityType? relativeHumidType = alternativeFeuchteEingabe != AlternativeHumidityInputType.RelativeHumidity
                ? PhysicalQuantityType.Temperature
                : (PhysicalQuantityType?)null;
            lblRelFeuchteAustritt.PhysicalQuantityType = relativeHumidType;
            lblRelFeuchteAustritt.AlternativeBaseText = UIUtilities.HoleAlternativeFeuchteText(
                LuftStromSeite.Austritt,
                alternativeFeuchteEingabe);
            lblTemperaturAustritt.AlternativeBaseText = UIUtilities.HoleTemperaturBasisText(
                LuftStromSeite.Austritt,
                alternativeFeuchteEingabe,
                austrittsAngabeTyp);

            // Detached so that redrawing and reselecting the entry does not write the mode back
            // into the unit manager, which would raise PropertyChanged and call this method again.
            cbAlternativeFeuchte.SelectedValueChanged -= cbAlternativeFeuchte_SelectedValueChanged;
            UIUtilities.RefreshComboBox(cbAlternativeFeuchte);
            cbAlternativeFeuchte.SelectedValueChanged += cbAlternativeFeuchte_SelectedValueChanged;

            ComboBoxEintrag eintrag = UIUtilities.SucheComboBoxEintrag(cbAlternativeFeuchte, (int)alternativeFeuchteEingabe);
            cbAlternativeFeuchte.SelectedItem = eintrag;
        }

        private void printPreviewAlteVersionToolStripButton_Click(object sender, EventArgs e)
        {
            m_Drucker.SeitenansichtVonAlterVersionAnzeigen();
        }

        /// <summary>
        /// Asks Program whether the window may close; if closing is cancelled nothing is saved.
        /// Position, language and global unit system are written to the settings only when the
        /// window is not minimized, so a minimized position is never stored.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            Program.IsClosing(this, e);
            if (e.Cancel)
            {
                return;
            }

            if (WindowState != FormWindowState.Minimized)
            {
                AllgemeineParameter.Einstellungen.WindowPosition = UIUtilities.GetWindowStartupPlacementAsString(
                    Convert.ToInt32(Left, CultureInfo.InvariantCulture),
                    Convert.ToInt32(Top, CultureInfo.InvariantCulture));

                AllgemeineParameter.Einstellungen.CultureID = TextService.Instance.CurrentLanguage.CultureId;
                AllgemeineParameter.Einstellungen.UnitSystemId = AllgemeineParameter.GlobalUnitSystemManager.UnitSystem.Id;

                Preferences.Serialize(AllgemeineParameter.Einstellungen);
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            if (m_AppUpdater != null)
            {
                m_AppUpdater.IsDownloadingChanged -= m_AppUpdater_IsDownloadingChanged;
                m_AppUpdater.ProgressPercentageChanged -= m_AppUpdater_ProgressPercentageChanged;
            }

            TextService.Instance.Refreshed -= Instance_Refreshed;
        }

        /// <summary>
        /// Function keys: F10, F11 and F12 open the text editor, the constant calculation and the
        /// data export only when the user check in AllgemeineParameter passes; their errors are
        /// shown as a message. F2 resets the device type and reloads the current product with the
        /// preset values for debugging.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F10 && AllgemeineParameter.IstEvbetoBenutzer())
            {
                try
                {
                    frmTextEditor.Create();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                return true;
            }
            if (keyData == Keys.F11 && AllgemeineParameter.IstEvbetoBenutzer())
            {
                try
                {
                    frmKonstantenBerechnung frmKonstantenBerechnung = new frmKonstantenBerechnung();
                    frmKonstantenBerechnung.Show(this);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                return true;
            }
            if (keyData == Keys.F12 && AllgemeineParameter.IstEvbetoBenutzer())
            {
                try
                {
                    frmDatenExport frmDatenExport = new frmDatenExport();
                    frmDatenExport.Show(this);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                return true;
            }
            if (keyData == Keys.F2)
            {
                LöscheGerätetypenAuswahl();
                LadeProdukt(m_Produkt.ProduktBeschreibung.ProduktId, null, true);
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Loads the product or the file given to the constructor once the window exists,
        /// calculates both cases and subscribes to language reloads; the subscription is removed in
        /// OnClosed.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (string.IsNullOrEmpty(m_LoadZuÖffnendeDatei))
            {
                LadeProdukt(m_LoadProduktTypeId, null, false);
            }
            else
            {
                LadeProdukt(null, m_LoadZuÖffnendeDatei, false);
            }
            WerteBerechnen(Fall.undef);
            AktualisiereTitel();

            TextService.Instance.Refreshed += Instance_Refreshed;
        }

        /// <summary>
        /// Rebuilds the language box after the text service reloaded its languages, with the
        /// selection handler detached so the current language is not set again.
        /// </summary>
        private void Instance_Refreshed(object sender, EventArgs e)
        {
            toolStripComboBoxSprachen.SelectedIndexChanged -= toolStripComboBoxSprachen_SelectedIndexChanged;
            toolStripComboBoxSprachen.Items.Clear();
            foreach (TextLanguage language in TextService.Instance.Languages)
            {
                toolStripComboBoxSprachen.Items.Add(language);
            }
            toolStripComboBoxSprachen.SelectedItem = TextService.Instance.CurrentLanguage;
            toolStripComboBoxSprachen.SelectedIndexChanged += toolStripComboBoxSprachen_SelectedIndexChanged;
        }

        /// <summary>
        /// Keeps the hint row fitted to the result group after every size change.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            LayoutHinweisZeile();
        }

        /// <summary>
        /// Runs after a language change. With a handle, the two toolbar boxes are refilled so their
        /// entries show the new texts and the calculation is repeated; without a handle only the
        /// titles, tooltips, case names and humidity labels are renewed. Listeners of
        /// TexteAngepasst are told last.
        /// </summary>
        protected override void ApplyTexts()
        {
            base.ApplyTexts();

            if (IsHandleCreated)
            {
                toolStripComboBoxKunden.SelectedIndexChanged -= toolStripComboBoxKunden_SelectedIndexChanged;
                RefreshToolComboBox(toolStripComboBoxKunden);
                toolStripComboBoxKunden.SelectedIndexChanged += toolStripComboBoxKunden_SelectedIndexChanged;
                toolStripComboBoxGerätetypen.SelectedIndexChanged -= toolStripComboBoxGerätetypen_SelectedIndexChanged;
                RefreshToolComboBox(toolStripComboBoxGerätetypen);
                toolStripComboBoxGerätetypen.SelectedIndexChanged += toolStripComboBoxGerätetypen_SelectedIndexChanged;

                AktualisiereErgebnisLayout();

                WerteBerechnen(Fall.undef);
            }

            AktualisiereTitel();
            AktualisiereLeistenTexte();
            AktualsiereToolButtons();
            AktalisiereSprachAuswahl();
            AktualisiereFallBezeichnungen();
            AktualisiereAlternativeFeuchteEingabeMethode();

            if (TexteAngepasst != null)
            {
                TexteAngepasst(this, EventArgs.Empty);
            }
        }

        private void AktalisiereSprachAuswahl()
        {
            toolStripComboBoxSprachen.SelectedItem = TextService.Instance.CurrentLanguage;
        }

        /// <summary>
        /// Names of controls whose texts the base text logic leaves alone; several of them, such as
        /// lblEffizienz and lblEffizienzWert, get their texts from this form's code.
        /// </summary>
        public override List<string> GetExcludedControls()
        {
            List<string> result = new List<string>();
            result.Add("groupBoxAbmessungen");
            result.Add("lblGrundtyp");
            result.Add("lblEffizienzWert");
            result.Add("buttonHinweiseAnzeigen");
            result.Add("buttonWeitereErgebnisse");
            result.Add("buttonMengeNachFall2");
            result.Add("lblTemperaturAustritt");
            result.Add("lblEffizienz");
            return result;
        }

        /// <summary>
        /// Writes the chosen flow type into both cases, tells both entry controls the previous
        /// type, relays the result rows and recalculates both cases. Ignored while texts are being
        /// applied.
        /// </summary>
        private void cbStrom_SelectedValueChanged(object sender, EventArgs e)
        {
            if (InApplyTexts)
            {
                return;
            }

            AllgemeineTypen.VolumenstromTyp alterTyp = m_Fall1Tauscher.StromTyp;
            var neuerTyp = ((StromEintrag)cbStrom.SelectedItem).TypedValue;
            m_Fall1Tauscher.StromTyp = neuerTyp;
            m_Fall2Tauscher.StromTyp = neuerTyp;
            eintrittControlFall1.SetzeVolumenstromTyp(alterTyp);
            eintrittControlFall2.SetzeVolumenstromTyp(alterTyp);
            AktualisiereErgebnisLayout();
            WerteBerechnen(Fall.undef);
        }

        /// <summary>
        /// Stores the chosen humidity input mode in the unit manager; the resulting PropertyChanged
        /// relabels the fields.
        /// </summary>
        private void cbAlternativeFeuchte_SelectedValueChanged(object sender, EventArgs e)
        {
            var methode = ((AlternativeFeuchteEintrag)cbAlternativeFeuchte.SelectedItem).TypedValue;
            m_LocalUnitSystemManager.AlternativeHumidityInputType = methode;
        }

        /// <summary>
        /// A product chosen by the user clears the product-specific project fields and the device
        /// type before the new product is loaded.
        /// </summary>
        private void cbProdukt_SelectedValueChanged(object sender, EventArgs e)
        {
            if (!InApplyTexts)
            {
                string produktId = null;
                if (cbProdukt.SelectedItem != null)
                {
                    produktId = ((ProduktEintrag)cbProdukt.SelectedItem).TypedValue;
                }
                LöscheProduktspezifischeFelder();
                LöscheGerätetypenAuswahl();
                LadeProdukt(produktId, null, false);
            }
        }

        /// <summary>
        /// Altitude input: stored in both cases, then the pressure that the ambient data holds
        /// afterwards is shown in the pressure box and the inlet humidity and enthalpy are redrawn.
        /// The pressure handler is detached while doing so, otherwise both handlers would set each
        /// other in turn. A calculation error is shown, and both cases are recalculated in any
        /// case.
        /// </summary>
        private void txtLevel_ValueChanged(object sender, EventArgs e)
        {
            if (m_InLoading)
            {
                return;
            }

            m_Fall1Tauscher.Umgebung.Level = txtLevel.Value;
            m_Fall2Tauscher.Umgebung.Level = m_Fall1Tauscher.Umgebung.Level;

            try
            {
                txtUmgebungsdruck.ValueChanged -= txtUmgebungsdruck_ValueChanged;
                txtUmgebungsdruck.Value = m_Fall1Tauscher.Umgebung.Umgebungsdruck;
                txtUmgebungsdruck.ValueChanged += txtUmgebungsdruck_ValueChanged;
                eintrittControlFall1.AktualisiereAbsoluteFeuchteUndEnthalpie();
                eintrittControlFall2.AktualisiereAbsoluteFeuchteUndEnthalpie();
            }
            catch (WinpolyException ex)
            {
                MessageBox.Show(ex.GetSpecificMessage(m_LocalUnitSystemManager), "Winpoly.Net", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                WerteBerechnen(Fall.undef);
            }
        }

        /// <summary>
        /// Counterpart of txtLevel_ValueChanged: the pressure is stored in both cases and the
        /// altitude held afterwards is shown in the altitude box, with that box's handler detached.
        /// </summary>
        private void txtUmgebungsdruck_ValueChanged(object sender, EventArgs e)
        {
            if (m_InLoading)
            {
                return;
            }

            m_Fall1Tauscher.Umgebung.Umgebungsdruck = txtUmgebungsdruck.Value;
            m_Fall2Tauscher.Umgebung.Umgebungsdruck = m_Fall1Tauscher.Umgebung.Umgebungsdruck;

            try
            {
                txtLevel.ValueChanged -= txtLevel_ValueChanged;
                txtLevel.Value = m_Fall1Tauscher.Umgebung.Level;
                txtLevel.ValueChanged += txtLevel_ValueChanged;
                eintrittControlFall1.AktualisiereAbsoluteFeuchteUndEnthalpie();
                eintrittControlFall2.AktualisiereAbsoluteFeuchteUndEnthalpie();
            }
            catch (WinpolyException ex)
            {
                MessageBox.Show(ex.GetSpecificMessage(m_LocalUnitSystemManager), "Winpoly.Net", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                WerteBerechnen(Fall.undef);
            }
        }

        /// <summary>
        /// Differential pressure is stored in both cases and both are recalculated; unlike altitude
        /// and pressure it has no linked field.
        /// </summary>
        private void txtDifferenzDruck_ValueChanged(object sender, EventArgs e)
        {
            if (m_InLoading)
            {
                return;
            }

            m_Fall1Tauscher.Umgebung.DifferenzDruck = txtDifferenzDruck.Value;
            m_Fall2Tauscher.Umgebung.DifferenzDruck = m_Fall1Tauscher.Umgebung.DifferenzDruck;
            WerteBerechnen(Fall.undef);
        }

        /// <summary>
        /// Saves to the product's current file when it has one, otherwise asks for a path. A save
        /// error only shows a message; the buttons and title are refreshed either way.
        /// </summary>
        private void saveToolStripButton_Click(object sender, EventArgs e)
        {
            ValidateTextBoxes();

            if (!string.IsNullOrEmpty(m_Produkt.Dateipfad))
            {
                try
                {
                    m_Produkt.Speichern(m_Produkt.Dateipfad);
                }
                catch (Exception)
                {
                    MessageBox.Show(TextService.Get("Allgemein.FehlerBeimSpeichern"), "Winpoly.Net", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                AktualsiereToolButtons();
                AktualisiereTitel();
            }
            else
            {
                SpeichernUnter();
            }
        }

        private void saveAsToolStripButton_Click(object sender, EventArgs e)
        {
            ValidateTextBoxes();

            SpeichernUnter();
        }

        private void printPreviewToolStripButton_Click(object sender, EventArgs e)
        {
            ValidateTextBoxes();

            m_Drucker.SeitenansichtAnzeigen();
        }

        private void printToolStripButton_Click(object sender, EventArgs e)
        {
            ValidateTextBoxes();

            try
            {
                m_Drucker.Drucken();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Winpoly.Net", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Customer selection. The customer name field is overwritten only when it is empty or
        /// still holds the name of the previously selected customer, so a name typed by the user
        /// stays. Example: the field reads the name of customer A and B is chosen, so it becomes B;
        /// if the user had typed their own text it stays. The placeholder clears the name, the id
        /// and the tooltip.
        /// </summary>
        private void toolStripComboBoxKunden_SelectedIndexChanged(object sender, EventArgs e)
        {
            var wählbarerKunde = (KundenEintrag)toolStripComboBoxKunden.SelectedItem;

            if (wählbarerKunde != null && !wählbarerKunde.IstKeinKunde)
            {
                if (string.IsNullOrEmpty(txtKunde.Text) || (HoleKundeVonKundenId(m_ProjektDaten.KundenID) == txtKunde.Text))
                {
                    // While loading, the name comes from the loaded project data and must not be
                    // replaced.
                    if (!m_InLoading)
                    {
                        txtKunde.Text = wählbarerKunde.KUNDE;
                    }
                }

                m_ProjektDaten.KundenID = wählbarerKunde.KD_KENNER;
                toolStripComboBoxKunden.ToolTipText = wählbarerKunde.KUNDE + " (" + wählbarerKunde.KD_KENNER + ")";
            }
            else
            {
                txtKunde.Text = null;
                m_ProjektDaten.KundenID = null;
                toolStripComboBoxKunden.ToolTipText = null;
            }

            // Price factors and device types are read only for a real customer (index above 0, the
            // placeholder) and an existing database path. The device-type file is "<customer
            // id>GT.DAT" in the Gerätetypen folder; when it is missing an empty table is used, so
            // device types still count as present.
            if (toolStripComboBoxKunden.SelectedIndex > 0 && AllgemeineParameter.IstDatenbankPfadVorhanden)
            {
                AllgemeineParameter.PreisfaktorenEinlesen(wählbarerKunde == null ? null : wählbarerKunde.KD_KENNER, Path.Combine(AllgemeineParameter.DatenbankPfad, "Preisfaktoren"));
                string path = Path.Combine(AllgemeineParameter.DatenbankPfad, "Gerätetypen");
                path = Path.Combine(path, wählbarerKunde.KD_KENNER + "GT.DAT");
                if (File.Exists(path))
                {
                    AllgemeineParameter.Kundentypen = KundentypenDataTable.Deserialize(path);
                }
                else
                {
                    AllgemeineParameter.Kundentypen = new KundentypenDataTable();
                }
                AllgemeineParameter.KundentypenFilename = path;
                AllgemeineParameter.KundentypenVorhanden = true;
            }
            else
            {
                AllgemeineParameter.PreisfaktorenEinlesen(null, null);
                AllgemeineParameter.KundentypenVorhanden = false;
                AllgemeineParameter.Kundentypen = null;
            }

            // Device types, toolbar state and listeners follow the new customer, then both cases
            // are recalculated with the new prices.
            AktualsiereGerätetypenComboBox();
            AktualsiereToolButtons();
            if (GerätetypenAktualisiert != null)
            {
                GerätetypenAktualisiert(this, EventArgs.Empty);
            }
            WerteBerechnen(Fall.undef);
        }

        /// <summary>
        /// Fills the device-type box: index 0 is always the "no device type" entry. A customer row
        /// is offered only when it has a name and a non-empty exchanger list, and only with the
        /// first exchanger of that list that belongs to the current product; without a product no
        /// row qualifies. More than one entry means at least one real device type, so the box is
        /// enabled and reset to index 0 with its handler detached.
        /// </summary>
        private void AktualsiereGerätetypenComboBox()
        {
            List<GerätetypEintrag> gerätetypen = new List<GerätetypEintrag>();
            gerätetypen.Add(new GerätetypEintrag());

            if (AllgemeineParameter.KundentypenVorhanden)
            {
                foreach (KundentypenRow row in AllgemeineParameter.Kundentypen)
                {
                    if (row.HatTAUSCHERLISTE() && row.TAUSCHERLISTE.Count > 0 && !string.IsNullOrEmpty(row.KUNDTYP))
                    {
                        TauscherWrapper ersterTauscher = null;
                        if (m_Produkt != null)
                        {
                            foreach (TauscherWrapper tauscher in row.TAUSCHERLISTE)
                            {
                                if (m_Produkt.ProduktBeschreibung.IstDatenObjektvonProdukt(tauscher.Tauscher))
                                {
                                    ersterTauscher = tauscher;
                                    break;
                                }
                            }
                        }

                        if (ersterTauscher != null)
                        {
                            gerätetypen.Add(new GerätetypEintrag(row, ersterTauscher));
                        }
                    }
                }
            }

            if (gerätetypen.Count > 1)
            {
                toolStripComboBoxGerätetypen.Enabled = true;
                toolStripComboBoxGerätetypen.Visible = true;
                toolStripLabelGerätetyp.Visible = true;
                toolStripComboBoxGerätetypen.SelectedIndexChanged -= toolStripComboBoxGerätetypen_SelectedIndexChanged;
                toolStripComboBoxGerätetypen.Items.Clear();
                toolStripComboBoxGerätetypen.Items.AddRange(gerätetypen.ToArray());
                toolStripComboBoxGerätetypen.SelectedIndex = 0;
                toolStripComboBoxGerätetypen.SelectedIndexChanged += toolStripComboBoxGerätetypen_SelectedIndexChanged;
                updateToolStripMenuItem.Enabled = false;
            }
            else
            {
                // With nothing to choose the box is emptied and disabled; it stays visible when
                // prices can be chosen, so the customer toolbar keeps its layout.
                toolStripComboBoxGerätetypen.Items.Clear();
                toolStripComboBoxGerätetypen.Enabled = false;
                if (!AllgemeineParameter.PreiseWählbar)
                {
                    toolStripComboBoxGerätetypen.Visible = false;
                    toolStripLabelGerätetyp.Visible = false;
                }
            }
            updateToolStripMenuItem.Enabled = !AllgemeineParameter.IstEvbetoBenutzer();
        }

        /// <summary>
        /// One-time setup from the constructor: fills the customer, language, flow, humidity and
        /// product boxes and hooks up their handlers after filling, so filling does not start loads
        /// or calculations. Each case control is tied to its case parameter object and the window's
        /// unit manager.
        /// </summary>
        private void InitControls()
        {
            if (AllgemeineParameter.PreiseWählbar)
            {
                toolStripComboBoxKunden.Visible = true;
                KundendatenInitialisieren();
            }
            if (AllgemeineParameter.KundentypenVorhanden)
            {
                toolStripComboBoxGerätetypen.Visible = true;
                toolStripLabelGerätetyp.Visible = true;
            }

            foreach (TextLanguage language in TextService.Instance.Languages)
            {
                toolStripComboBoxSprachen.Items.Add(language);
            }
            toolStripComboBoxSprachen.SelectedItem = TextService.Instance.CurrentLanguage;
            toolStripComboBoxSprachen.SelectedIndexChanged += toolStripComboBoxSprachen_SelectedIndexChanged;
            toolStripButtonSI.Click += toolStripButtonSI_Click;
            toolStripButtonIP.Click += toolStripButtonIP_Click;

            txtProjekt.TextChanged += txtProjekt_TextChanged;
            txtKunde.TextChanged += txtKunde_TextChanged;
            txtBeschreibung.TextChanged += txtBeschreibung_TextChanged;

            UIUtilities.FülleComboBox(cbStrom, HoleStromEinträge(null), false);
            cbStrom.SelectedValueChanged += cbStrom_SelectedValueChanged;

            UIUtilities.FülleComboBox(cbAlternativeFeuchte, HoleAlternativeFeuchteEinträge(), false);
            cbAlternativeFeuchte.SelectedValueChanged += cbAlternativeFeuchte_SelectedValueChanged;
            AktualisiereAlternativeFeuchteEingabeMethode();

            UIUtilities.FülleComboBox(cbProdukt, HoleProduktEinträge(), false);
            cbProdukt.SelectedValueChanged += cbProdukt_SelectedValueChanged;

            txtLevel.ValueChanged += txtLevel_ValueChanged;
            txtUmgebungsdruck.ValueChanged += txtUmgebungsdruck_ValueChanged;
            txtDifferenzDruck.ValueChanged += txtDifferenzDruck_ValueChanged;

            eintrittControlFall1.Initialize(m_Fall1Tauscher, m_LocalUnitSystemManager);
            eintrittControlFall1.RequestWerteBerechnen += eintrittControl_RequestWerteBerechnen;
            eintrittControlFall2.Initialize(m_Fall2Tauscher, m_LocalUnitSystemManager);
            eintrittControlFall2.RequestWerteBerechnen += eintrittControl_RequestWerteBerechnen;

            austrittControlFall1.Initialize(m_Fall1Tauscher, m_LocalUnitSystemManager);
            austrittControlFall2.Initialize(m_Fall2Tauscher, m_LocalUnitSystemManager);

            ergebnisControlFall1.Initialize(m_Fall1Tauscher, Fall.Fall1);
            ergebnisControlFall2.Initialize(m_Fall2Tauscher, Fall.Fall2);
        }

        /// <summary>
        /// Switches to SI only when SI is not active yet; the change goes to the global unit
        /// manager, from which the window's own manager is expected to follow.
        /// </summary>
        private void toolStripButtonSI_Click(object sender, EventArgs e)
        {
            ValidateTextBoxes();
            if (toolStripButtonSI.CheckState == CheckState.Unchecked)
            {
                UpdateUnitSystem(AllgemeineParameter.GlobalUnitSystemManager["SI"]);
            }
        }

        private void toolStripButtonIP_Click(object sender, EventArgs e)
        {
            ValidateTextBoxes();
            if (toolStripButtonIP.CheckState == CheckState.Unchecked)
            {
                UpdateUnitSystem(AllgemeineParameter.GlobalUnitSystemManager["IP"]);
            }
        }

        private void UpdateUnitSystem(UnitSystem unitSystem)
        {
            AllgemeineParameter.GlobalUnitSystemManager.UnitSystem = unitSystem;
        }

        /// <summary>
        /// A chosen language is handed to the text service; the texts are then applied through
        /// ApplyTexts.
        /// </summary>
        private void toolStripComboBoxSprachen_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (toolStripComboBoxSprachen.SelectedItem != null)
            {
                TextService.Instance.ChangeLanguage((TextLanguage)toolStripComboBoxSprachen.SelectedItem);
            }
        }

        /// <summary>
        /// Gets the product's control, applies the current texts, and places it at the hidden
        /// placeholder label, filling the rest of the client area. Example with the designer sizes:
        /// 1304 - 524 - 3 = 777 pixels wide and 820 - 203 - 2 = 615 high. The anchors make it grow
        /// with the window.
        /// </summary>
        private IProduktControl ErzeugeProduktControl(IProdukt produkt)
        {
            IProduktControl produktControl = produkt.HoleProduktControl();

            Control produktControlAsControl = (Control)produktControl;
            produktControlAsControl.Visible = true;
            ApplyTextsInternal(produktControlAsControl);
            produktControlAsControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.Controls.Add(produktControlAsControl);
            produktControlAsControl.Location = lblProduktControlDummy.Location;
            produktControlAsControl.Size = new Size(ClientSize.Width - produktControlAsControl.Location.X - 3, ClientSize.Height - produktControlAsControl.Location.Y - 2);
            return produktControl;
        }

        private void m_ProduktControl_IstFall1ErfolgreichChanged(object sender, EventArgs e)
        {
            AktualsiereToolButtons();
        }

        /// <summary>
        /// An entry control asks for a recalculation; only the case of the sender is calculated,
        /// and nothing happens without a product control.
        /// </summary>
        private void eintrittControl_RequestWerteBerechnen(object sender, EventArgs e)
        {
            if (m_ProduktControl != null)
            {
                if (sender == eintrittControlFall2)
                {
                    WerteBerechnen(Fall.Fall2);
                }
                else
                {
                    WerteBerechnen(Fall.Fall1);
                }
            }
        }

        /// <summary>
        /// One entry per product description, in the order AllgemeineParameter lists them; the
        /// first entry is what the default constructor opens.
        /// </summary>
        private static List<ProduktEintrag> HoleProduktEinträge()
        {
            List<ProduktEintrag> result = new List<ProduktEintrag>();
            foreach (IProduktbeschreibung produktbeschreibung in AllgemeineParameter.Produktbeschreibungen)
            {
                result.Add(new ProduktEintrag(produktbeschreibung.NameId,
                    produktbeschreibung.ProduktId));
            }
            return result;
        }

        /// <summary>
        /// Builds the flow entries in a fixed order: nominal, standard volume, effective volume,
        /// mass flow. Null means every type; otherwise only listed types are included. Mass flow
        /// carries the mass unit, the others the volume unit.
        /// </summary>
        private List<StromEintrag> HoleStromEinträge(List<AllgemeineTypen.VolumenstromTyp> unterstütztemethoden)
        {
            List<StromEintrag> result = new List<StromEintrag>();

            if (unterstütztemethoden == null || unterstütztemethoden.Contains(AllgemeineTypen.VolumenstromTyp.NennVolumen))
            {
                result.Add(new StromEintrag("Menge.NennVolumen", m_LocalUnitSystemManager.GetUnit(PhysicalQuantityType.AirVolume), AllgemeineTypen.VolumenstromTyp.NennVolumen));
            }

            if (unterstütztemethoden == null || unterstütztemethoden.Contains(AllgemeineTypen.VolumenstromTyp.StandardVolumen))
            {
                result.Add(new StromEintrag("Menge.KVolumenstrom", m_LocalUnitSystemManager.GetUnit(PhysicalQuantityType.AirVolume), AllgemeineTypen.VolumenstromTyp.StandardVolumen));
            }

            if (unterstütztemethoden == null || unterstütztemethoden.Contains(AllgemeineTypen.VolumenstromTyp.EffektivesVolumen))
            {
                result.Add(new StromEintrag("Menge.VVolumenstrom", m_LocalUnitSystemManager.GetUnit(PhysicalQuantityType.AirVolume), AllgemeineTypen.VolumenstromTyp.EffektivesVolumen));
            }

            if (unterstütztemethoden == null || unterstütztemethoden.Contains(AllgemeineTypen.VolumenstromTyp.Massenstrom))
            {
                result.Add(new StromEintrag("Menge.Massenstrom", m_LocalUnitSystemManager.GetUnit(PhysicalQuantityType.AirMass), AllgemeineTypen.VolumenstromTyp.Massenstrom));
            }

            return result;
        }

        /// <summary>
        /// The two humidity input modes offered: relative humidity and wet-bulb temperature.
        /// </summary>
        private List<AlternativeFeuchteEintrag> HoleAlternativeFeuchteEinträge()
        {
            List<AlternativeFeuchteEintrag> result = new List<AlternativeFeuchteEintrag>();
            result.Add(new AlternativeFeuchteEintrag(m_LocalUnitSystemManager, AlternativeHumidityInputType.RelativeHumidity));
            result.Add(new AlternativeFeuchteEintrag(m_LocalUnitSystemManager, AlternativeHumidityInputType.WetBulbTemperature));
            return result;
        }

        /// <summary>
        /// Lets subscribers validate their input before save, print or unit change; returns false
        /// when any of them cancelled, true when nobody listens.
        /// </summary>
        private bool ValidateTextBoxes()
        {
            if (RequestValidation != null)
            {
                RequestValidationEventArgs eventArgs = new RequestValidationEventArgs();
                RequestValidation(this, eventArgs);

                return !eventArgs.IsCanceled;
            }
            return true;
        }

        /// <summary>
        /// Reads the customer list from Kundenübersicht\Kunden.DAT under the database path, sorted
        /// by customer name, behind a placeholder entry at index 0 that is selected. If the file is
        /// missing a message names the path; an exception while reading is caught and the box keeps
        /// its previous content.
        /// </summary>
        private void KundendatenInitialisieren()
        {
            try
            {
                if (AllgemeineParameter.IstDatenbankPfadVorhanden && 
                    File.Exists(Path.Combine(AllgemeineParameter.DatenbankPfad, @"Kundenübersicht\Kunden.DAT")))
                {
                    KundenübersichtDataTable table = KundenübersichtDataTable.Deserialize(
                        Path.Combine(AllgemeineParameter.DatenbankPfad, @"Kundenübersicht\Kunden.DAT"));

                    toolStripComboBoxKunden.Items.Clear();
                    toolStripComboBoxKunden.Items.Add(new KundenEintrag());

                    DataView view = table.DefaultView;
                    view.Sort = "KUNDE";
                    DataTable orderedTable = view.ToTable();
                    foreach (DataRow row in orderedTable.Rows)
                    {
                        toolStripComboBoxKunden.Items.Add(new KundenEintrag(row));
                    }

                    toolStripComboBoxKunden.SelectedItem = toolStripComboBoxKunden.Items[0];
                    toolStripComboBoxKunden.Visible = true;
                    toolStripLabelKunde.Visible = true;
                    toolStripComboBoxGerätetypen.Visible = true;
                    toolStripLabelGerätetyp.Visible = true;
                }
                else
                {
                    MessageBox.Show(TextService.Get("PlattentauscherMeldungen.PreiseNichtGefunden") + Path.Combine(AllgemeineParameter.DatenbankPfad, @"Kundenübersicht\Kunden.DAT"));
                }
            }
            catch (Exception e)
            {
                string message = e.Message;
            }
        }

        /// <summary>
        /// Save and print are enabled when at least one case calculated successfully. The
        /// customer-type menu and the old-version preview are shown only when prices can be chosen;
        /// the preview is then enabled only when the product's data holds an embedded document.
        /// </summary>
        private void AktualsiereToolButtons()
        {
            bool istErfolgreich = m_ProduktControl != null &&
                (m_ProduktControl.IstFall1Erfolgreich || m_ProduktControl.IstFall2Erfolgreich);
            printPreviewToolStripButton.Enabled = istErfolgreich;
            printToolStripButton.Enabled = istErfolgreich;
            saveToolStripButton.Enabled = istErfolgreich;
            saveAsToolStripButton.Enabled = istErfolgreich;

            if (!AllgemeineParameter.PreiseWählbar && !DesignMode)
            {
                kundentypenToolStripMenuItem.Visible = false;
                printPreviewAlteVersionToolStripButton.Visible = false;
            }
            else
            {
                kundentypenToolStripMenuItem.Visible = true;
                kundentypenToolStripMenuItem.Enabled = AllgemeineParameter.KundentypenVorhanden;
                printPreviewAlteVersionToolStripButton.Visible = true;
                printPreviewAlteVersionToolStripButton.Enabled = (m_Produkt != null) &&
                    (m_Produkt.HoleDatenObjekt(false).EingebettetesDokument != null);
            }

            // The database update entry is hidden in server mode unless the user is an
            // administrator.
            updateToolStripMenuItem.Visible = !Utilities.IstServerBetrieb || Utilities.IsUserAnAdmin;
        }

        /// <summary>
        /// Asks for a path, starting in the last used folder or the configured save folder, and
        /// appends the product's file extension when it is missing, compared without regard to
        /// case. Example: "anlage" becomes "anlage." plus the extension, while a name already
        /// ending with it in upper case stays unchanged.
        /// </summary>
        private void SpeichernUnter()
        {
            if (m_Produkt == null)
            {
                return;
            }

            SaveFileDialog dateiDialog = new SaveFileDialog();
            dateiDialog.InitialDirectory = UIUtilities.HolePfad(m_LetzterSpeicherpfad, AllgemeineParameter.Einstellungen.Speicherpfad);
            dateiDialog.Filter = UIUtilities.HoleSpeichernUnterFilter(m_Produkt.ProduktBeschreibung);

            if (dateiDialog.ShowDialog(this) == DialogResult.OK)
            {
                string speicherpfad = dateiDialog.FileName;
                string erweiterung = "." + m_Produkt.ProduktBeschreibung.DateiErweiterung;
                if (!speicherpfad.EndsWith(erweiterung, StringComparison.InvariantCultureIgnoreCase))
                {
                    speicherpfad += erweiterung;
                }

                try
                {
                    m_Produkt.Speichern(speicherpfad);
                }
                catch (Exception)
                {
                    MessageBox.Show(TextService.Get("Allgemein.FehlerBeimSpeichern"), "Winpoly.Net", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                AktualisiereTitel();
                AktualsiereToolButtons();
                m_LetzterSpeicherpfad = Path.GetDirectoryName(speicherpfad);
            }
        }

        /// <summary>
        /// Writes the case parameters into the product and lets the product control calculate.
        /// Fall.undef means both cases; Fall1 or Fall2 writes only that case. Without a product or
        /// control, the outlet and result areas are redrawn in their failed state.
        /// </summary>
        private void WerteBerechnen(Fall fall, bool synchron)
        {
            if ((m_Produkt != null) && (m_ProduktControl != null))
            {
                if ((fall == Fall.undef) || (fall == Fall.Fall1))
                {
                    m_Produkt.SchreibeTauscherParameter(Fall.Fall1, m_Fall1Tauscher);
                }
                if ((fall == Fall.undef) || (fall == Fall.Fall2))
                {
                    m_Produkt.SchreibeTauscherParameter(Fall.Fall2, m_Fall2Tauscher);
                }

                m_ProduktControl.BerechneWerte(fall, synchron);
            }
            else
            {
                AktualisiereAustritt(Fall.Fall2);
                AktualisiereAustritt(Fall.Fall1);
                AktualisiereErgebnis(Fall.Fall2, null, null);
                AktualisiereErgebnis(Fall.Fall1, null, null);
            }
        }

        private void WerteBerechnen(Fall fall)
        {
            WerteBerechnen(fall, false);
        }

        /// <summary>
        /// Loads a product by id, from a file path, or from a product data object, and rebuilds the
        /// window for it. Needs an id or a source. m_InLoading is set for the whole run so value
        /// handlers do not react. On any error a message is shown and the state taken before
        /// loading is loaded again, so the window returns to the previous product.
        /// </summary>
        private void LadeProdukt(string produktId, object quelle, bool vorbelegenFürDebugging)
        {
            IProduktbeschreibung vorhandenesProdukt = m_Produkt == null ? null : m_Produkt.ProduktBeschreibung;

            if (string.IsNullOrEmpty(produktId) && (quelle == null))
            {
                throw new NotSupportedException("Kein Produkt oder Typ vorgegeben beim Laden");
            }

            m_InLoading = true;
            IProduktDatenObjekt statusVorDemLaden = null;

            if (m_Produkt != null)
            {
                // Snapshot of the current product's data, used only to restore it after a failed
                // load.
                statusVorDemLaden = m_Produkt.HoleDatenObjekt(true);
            }

            try
            {
                string dateipfad = quelle as string;

                // Without an id, the product type is taken from the file or from the data object.
                if (string.IsNullOrEmpty(produktId))
                {
                    if (!string.IsNullOrEmpty(dateipfad))
                    {
                        produktId = Utilities.HoleProduktIdVonDatei(dateipfad);
                    }
                    else
                    {
                        produktId = Utilities.HoleProduktIdVonObjekt((IProduktDatenObjekt)quelle);
                    }
                }

                if (string.IsNullOrEmpty(produktId))
                {
                    throw new NotSupportedException("Unbekannter Produkttyp");
                }

                // Selects the product in the box with its handler detached, since the handler
                // would start another load.
                cbProdukt.SelectedValueChanged -= cbProdukt_SelectedValueChanged;
                cbProdukt.SelectedItem = UIUtilities.SucheComboBoxEintrag(cbProdukt, produktId);
                cbProdukt.SelectedValueChanged += cbProdukt_SelectedValueChanged;
                EntladeProdukt();

                if (m_GeladeneProdukte == null)
                {
                    m_GeladeneProdukte = new Dictionary<string, IProdukt>();
                }
                bool erzeugeDenInitialenZustandFürDiesesProdukt = false;
                bool tauscherParameterWurdenVorbelegt = false;
                bool produktWurdeInitialisiert = false;
                // A product not yet created in this window is made from its description, cached
                // and initialized; a cached product keeps its data from before.
                if (!m_GeladeneProdukte.TryGetValue(produktId, out m_Produkt))
                {
                    IProduktbeschreibung produktBeschreibung = Utilities.HoleProduktBeschreibungVonProduktTypId(produktId);
                    m_Produkt = produktBeschreibung.ErzeugeProdukt();
                    erzeugeDenInitialenZustandFürDiesesProdukt = true;
                    m_GeladeneProdukte.Add(produktId, m_Produkt);
                    if (m_Produkt != null)
                    {
                        produktWurdeInitialisiert = m_Produkt.Initialize(this, m_ProjektDaten);
                    }
                }
                m_Produkt.ErgebnisZeilenChanged += m_Produkt_ErgebnisZeilenChanged;
                m_Produkt.AustrittsAngabeTypChanged += m_Produkt_AustrittsAngabeTypChanged;

                m_ProjektDaten.LöscheLieferzeit();
                if (m_Produkt != null)
                {
                    AktualisiereErgebnisLayout();
                    // A file, a data object or the debug preset is loaded into the product. Loaded
                    // data may hold a customer id, which the visible customer selection overrides.
                    if ((quelle != null) || vorbelegenFürDebugging)
                    {
                        if (!string.IsNullOrEmpty(dateipfad) || (quelle == null))
                        {
                            m_Produkt.Laden(dateipfad, vorbelegenFürDebugging);
                        }
                        else
                        {
                            m_Produkt.Laden((IProduktDatenObjekt)quelle);
                        }
                        if (toolStripComboBoxKunden.Visible)
                        {
                            KundenEintrag wählbarerKunde = (KundenEintrag)toolStripComboBoxKunden.SelectedItem;
                            if (wählbarerKunde != null && !wählbarerKunde.IstKeinKunde)
                            {
                                m_ProjektDaten.KundenID = wählbarerKunde.KD_KENNER;
                            }
                        }
                    }
                    else if (!erzeugeDenInitialenZustandFürDiesesProdukt)
                    {
                        m_Produkt.LöscheDateipfad();
                    }

                    ResetStromComboBox();
                    // The case parameters come from the product when something was loaded, when
                    // this is the window's only product, for the debug preset, or when
                    // initialization asked for it. Otherwise the current inputs are handed to the
                    // new product, so they carry over when switching products.
                    if (((quelle != null) || (m_GeladeneProdukte.Count == 1)) || vorbelegenFürDebugging || produktWurdeInitialisiert)
                    {
                        m_Produkt.LeseTauscherParameter(Fall.Fall1, m_Fall1Tauscher, true);
                        m_Produkt.LeseTauscherParameter(Fall.Fall2, m_Fall2Tauscher, true);
                        tauscherParameterWurdenVorbelegt = true;
                    }
                    else
                    {
                        m_Produkt.SchreibeTauscherParameter(Fall.Fall1, m_Fall1Tauscher);
                        m_Produkt.SchreibeTauscherParameter(Fall.Fall2, m_Fall2Tauscher);
                    }

                    // Reuses the product's control when it is already on the form, otherwise adds
                    // it; then its events are connected again, since EntladeProdukt removed them.
                    m_ProduktControl = this.Controls.Contains((Control)m_Produkt.HoleProduktControl()) ? m_Produkt.HoleProduktControl() : ErzeugeProduktControl(m_Produkt);
                    m_ProduktControl.IstFall1ErfolgreichChanged += m_ProduktControl_IstFall1ErfolgreichChanged;
                    m_ProduktControl.IstFall2ErfolgreichChanged += m_ProduktControl_IstFall2ErfolgreichChanged;
                    m_ProduktControl.ProduktEigenschaftenChanged += m_ProduktControl_ProduktEigenschaftenGeändert;
                    m_ProduktControl.ErgebnisseChanged += m_ProduktControl_ErgebnisseChanged;
                    ((Control)m_ProduktControl).Visible = true;
                    ((Control)m_ProduktControl).PerformLayout(null, null);
                }

                ResetControls(vorbelegenFürDebugging || (quelle != null), tauscherParameterWurdenVorbelegt);

                AktualsiereToolButtons();
                AktualisiereFallBezeichnungen();
                AktualisiereAlternativeFeuchteEingabeMethode();
                // Synchronous calculation, so results are ready when loading ends.
                WerteBerechnen(Fall.undef, true);

                if (quelle is string && !string.IsNullOrEmpty((string)quelle))
                {
                    // Versionscheck komplett asynchron, weil wir sonst unser Exception-Handling mit der
                    // Modalitaet der Messageboxes durcheinander bringen.
                    if (IsHandleCreated)
                    {
                        // The version check for a file load is queued on the message loop once the
                        // window has a handle.
                        BeginInvoke(new ThreadStart(this.PrüfeVersionDerGeladenenAuslegung));
                    }
                    else
                    {
                        PrüfeVersionDerGeladenenAuslegung();
                    }
                }
            }
            catch (Exception)
            {
                m_InLoading = false;
                MessageBox.Show(TextService.Get("Allgemein.FehlerBeimLaden"), "Winpoly.Net", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                if (statusVorDemLaden != null)
                {
                    LöscheGerätetypenAuswahl();
                    LadeProdukt(null, statusVorDemLaden, false);
                }
            }
            finally
            {
                m_InLoading = false;
            }

            // Device types depend on the product, so the box is refilled when the product
            // description changed.
            IProduktbeschreibung neuProdukt = m_Produkt == null ? null : m_Produkt.ProduktBeschreibung;
            if (neuProdukt != vorhandenesProdukt)
            {
                AktualsiereGerätetypenComboBox();
            }
        }

        private void m_Produkt_AustrittsAngabeTypChanged(object sender, EventArgs e)
        {
            AktualisiereAlternativeFeuchteEingabeMethode();
        }

        private void m_Produkt_ErgebnisZeilenChanged(object sender, EventArgs e)
        {
            AktualisiereErgebnisLayout();
        }

        /// <summary>
        /// Sets the case titles and the two air-stream names per case from the product's case
        /// descriptions.
        /// </summary>
        private void AktualisiereFallBezeichnungen()
        {
            if (m_Produkt != null)
            {
                IFallDarstellungen fallDarstellungen = UIUtilities.HoleFallDarstellungen(m_Produkt);
                IFallDarstellung fall1 = fallDarstellungen.HoleFallDarstellung(Fall.Fall1);
                lblFall1.Text = fall1.Bezeichnung;
                lblAussenluftFall1.Text = fall1.Luftstrom1Bezeichnung;
                lblAbluftFall1.Text = fall1.Luftstrom2Bezeichnung;

                IFallDarstellung fall2 = fallDarstellungen.HoleFallDarstellung(Fall.Fall2);
                lblFall2.Text = fall2.Bezeichnung;
                lblAussenluftFall2.Text = fall2.Luftstrom1Bezeichnung;
                lblAbluftFall2.Text = fall2.Luftstrom2Bezeichnung;
            }
        }

        /// <summary>
        /// Warns the user when the opened file has no stored application version or an older one
        /// than the running program. Runs only when the user check in AllgemeineParameter passes.
        /// </summary>
        private void PrüfeVersionDerGeladenenAuslegung()
        {
            if (!AllgemeineParameter.IstEvbetoBenutzer())
            {
                return;
            }

            if (m_Produkt != null)
            {
                string appVersion = m_Produkt.HoleDatenObjekt(false).ApplikationsVersion;
                string versionsProblemMeldung = null;
                string dateiName = Path.GetFileName(m_Produkt.Dateipfad);
                if (string.IsNullOrEmpty(appVersion))
                {
                    versionsProblemMeldung = "Die Auslegung '" + dateiName +
                        "' wurde mit einer früheren Version erstellt (Versionsnummer unbekannt).";
                }
                else if (new Version(appVersion) < AppUpdaterUtilities.GetApplicationVersion())
                {
                    versionsProblemMeldung = "Die Auslegung '" + dateiName + "' wurde mit der früheren Version " +
                        appVersion + " erstellt.";
                }

                if (!string.IsNullOrEmpty(versionsProblemMeldung))
                {
                    MessageBox.Show(versionsProblemMeldung, "Winpoly.Net", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        private void m_ProduktControl_IstFall2ErfolgreichChanged(object sender, EventArgs e)
        {
            AktualsiereToolButtons();
        }

        /// <summary>
        /// A change of product properties by the user drops the product-specific project fields and
        /// resets the device type to the placeholder; ignored while loading.
        /// </summary>
        private void m_ProduktControl_ProduktEigenschaftenGeändert(object sender, EventArgs e)
        {
            if (!m_InLoading)
            {
                LöscheProduktspezifischeFelder();
                if (toolStripComboBoxGerätetypen.Enabled && toolStripComboBoxGerätetypen.Items.Count > 1)
                {
                    toolStripComboBoxGerätetypen.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Result events name their case; only the outlet and result area of that case is redrawn,
        /// with the error and hint messages of the sending control.
        /// </summary>
        private void m_ProduktControl_ErgebnisseChanged(object sender, ErgebnisseChangedEventArgs e)
        {
            IProduktControl produktControl = (IProduktControl)sender;
            AktualisiereAustritt(e.Fall);
            AktualisiereErgebnis(e.Fall, produktControl.HoleAktuelleFehlerMeldung(e.Fall), UIUtilities.HoleAlleMeldungen(produktControl, e.Fall));
        }

        /// <summary>
        /// Matches the result labels to the product's result rows, positions them, relays the rows
        /// to both result columns and places the hint row below them.
        /// </summary>
        private void AktualisiereErgebnisLayout()
        {
            if (m_Produkt != null)
            {
                List<ErgebnisZeilenBeschreibung> unterstützteZeilen = new List<ErgebnisZeilenBeschreibung>(m_Produkt.ErgebnisZeilen);
                ManageErgebnisLabels(unterstützteZeilen);
                LayoutErgebnisLabels(unterstützteZeilen);
                ergebnisControlFall1.AktualisiereLayout(unterstützteZeilen);
                ergebnisControlFall2.AktualisiereLayout(unterstützteZeilen);
                LayoutHinweisZeile();
            }
        }

        /// <summary>
        /// Places one label per result row, stepping down by one row height. Rows that open a new
        /// section (power, outside-air cooling, recirculation cooling, tightness, pressure loss)
        /// get an extra gap first. Example: a list starting with Leistung puts its first label at y
        /// = 3 plus the gap, scaled, plus the top of the case 1 column. A second output per row is
        /// set only when the row has exactly two outputs.
        /// </summary>
        private void LayoutErgebnisLabels(List<ErgebnisZeilenBeschreibung> unterstützteZeilen)
        {
            int currentX = 8;
            int currentY = 3;
            int hDifference = UIUtilities.ZeilenHöheInMaske;

            foreach (ErgebnisZeilenBeschreibung ergebnisZeilenBeschreibung in unterstützteZeilen)
            {
                ErgebnisZeile ergebnisZeile = ergebnisZeilenBeschreibung.ErgebnisZeile;
                if (ergebnisZeile == ErgebnisZeile.Leistung)
                {
                    currentY += UIUtilities.AbsatzZeilenHöheInMaske;
                }

                if (ergebnisZeile == ErgebnisZeile.AussenluftAbkühlung)
                {
                    currentY += UIUtilities.AbsatzZeilenHöheInMaske;
                }

                if (ergebnisZeile == ErgebnisZeile.UmluftAbkühlung)
                {
                    currentY += UIUtilities.AbsatzZeilenHöheInMaske;
                }

                if (ergebnisZeile == ErgebnisZeile.DichtigkeitOACFUndEATR)
                {
                    currentY += UIUtilities.AbsatzZeilenHöheInMaske;
                }

                if ((ergebnisZeile == ErgebnisZeile.Druckverlust) || (ergebnisZeile == ErgebnisZeile.StandardDruckverlust))
                {
                    currentY += UIUtilities.AbsatzZeilenHöheInMaske;
                }
                
                string textId = ergebnisZeilenBeschreibung.AusgabeInfos[0].LabelTextId;

                // The label is picked by the row's position in the list, so m_ErgebnisLabels must
                // hold at least as many labels as rows, as ManageErgebnisLabels ensures.
                int index = UIUtilities.IndexOfErgebnisZeile(unterstützteZeilen, ergebnisZeile);
                NumberLabel lbl = m_ErgebnisLabels[index];
                lbl.AlternativeTextId = textId;
                lbl.AlternativeUnit = ergebnisZeilenBeschreibung.AusgabeInfos[0].FixeEinheit;
                lbl.PhysicalQuantityType = ergebnisZeilenBeschreibung.AusgabeInfos[0].Grösse;
                if (ergebnisZeilenBeschreibung.AusgabeInfos.Count == 2)
                {
                    lbl.SecondLabelOutputDescription = new NumberLabelOutputDescription(
                        ergebnisZeilenBeschreibung.AusgabeInfos[1].Grösse,
                        ergebnisZeilenBeschreibung.AusgabeInfos[1].FixeEinheit,
                        ergebnisZeilenBeschreibung.AusgabeInfos[1].LabelTextId);
                }
                else
                {
                    lbl.SecondLabelOutputDescription = null;
                }
                lbl.Location = new Point(UIUtilities.GetScaledX(currentX), UIUtilities.GetScaledY(currentY) + ergebnisControlFall1.Top);
                lbl.Visible = true;

                currentY += hDifference;
            }
        }

        /// <summary>
        /// Makes the label count equal to the row count: surplus labels are removed from the front
        /// and disposed, missing ones are created. Example: 5 labels and 3 rows remove the first
        /// label twice.
        /// </summary>
        private void ManageErgebnisLabels(List<ErgebnisZeilenBeschreibung> zeilen)
        {
            if (m_ErgebnisLabels.Count > zeilen.Count)
            {
                int count = m_ErgebnisLabels.Count - zeilen.Count;
                for (int i = 0; i < count; i++)
                {
                    NumberLabel lbl = m_ErgebnisLabels[0];
                    groupBoxErgebnis.Controls.Remove(lbl);
                    lbl.Dispose();
                    m_ErgebnisLabels.Remove(lbl);
                }
            }

            if (m_ErgebnisLabels.Count < zeilen.Count)
            {
                int count = zeilen.Count - m_ErgebnisLabels.Count;
                for (int i = 0; i < count; i++)
                {
                    NumberLabel lbl = ErzeugeErgebnisLabel();
                    m_ErgebnisLabels.Add(lbl);
                }
            }
        }

        /// <summary>
        /// New result labels start hidden and with fixed size; LayoutErgebnisLabels sets text,
        /// units, position and visibility.
        /// </summary>
        private NumberLabel ErzeugeErgebnisLabel()
        {
            NumberLabel result = new NumberLabel();
            result.AutoSize = false;
            result.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            result.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            result.Location = new System.Drawing.Point(8, 94);
            result.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            result.Size = new System.Drawing.Size(176, 16);
            result.Visible = false;
            result.HideColonSuffix = true;
            groupBoxErgebnis.Controls.Add(result);
            return result;
        }

        /// <summary>
        /// Copies the shared ambient values into the boxes. For a new product without file and
        /// without preset values, the chosen flow type is written into both cases; otherwise the
        /// loaded flow type selects the box entry. The customer from the project data is selected,
        /// falling back to the placeholder. Entry controls are reset only when parameters were read
        /// from the product, else only their min and max limits are renewed.
        /// </summary>
        private void ResetControls(bool vorbelegteWerte, bool resetEintrittControls)
        {
            txtLevel.Value = m_Fall1Tauscher.Umgebung.Level;
            txtUmgebungsdruck.Value = m_Fall1Tauscher.Umgebung.Umgebungsdruck;
            txtDifferenzDruck.Value = m_Fall1Tauscher.Umgebung.DifferenzDruck;
            if (m_Produkt == null || (string.IsNullOrEmpty(m_Produkt.Dateipfad) && !vorbelegteWerte))
            {
                var idealerStromTyp = ((StromEintrag)cbStrom.SelectedItem).TypedValue;
                m_Fall1Tauscher.StromTyp = idealerStromTyp;
                m_Fall2Tauscher.StromTyp = idealerStromTyp;
            }
            else
            {
                ComboBoxEintrag eintrag = UIUtilities.SucheComboBoxEintrag(cbStrom, (int)m_Fall1Tauscher.StromTyp);
                cbStrom.SelectedValueChanged -= cbStrom_SelectedValueChanged;
                cbStrom.SelectedItem = eintrag;
                cbStrom.SelectedValueChanged += cbStrom_SelectedValueChanged;
                AktualisiereErgebnisLayout();
            }

            if (toolStripComboBoxKunden.Items.Count > 0)
            {
                bool erfolgreich = false;
                if (!string.IsNullOrEmpty(m_ProjektDaten.KundenID))
                {
                    foreach (KundenEintrag eintrag in toolStripComboBoxKunden.Items)
                    {
                        if (eintrag.KD_KENNER == m_ProjektDaten.KundenID)
                        {
                            toolStripComboBoxKunden.SelectedItem = eintrag;
                            erfolgreich = true;
                            break;
                        }
                    }
                }
                if (!erfolgreich)
                {
                    toolStripComboBoxKunden.SelectedItem = toolStripComboBoxKunden.Items[0];
                }
            }

            if (m_ProduktControl != null)
            {
                m_ProduktControl.ResetControls();
            }
            if (resetEintrittControls)
            {
                eintrittControlFall1.ResetControls(vorbelegteWerte || !string.IsNullOrEmpty(m_Produkt.Dateipfad),
                    UIUtilities.HoleMinMaxWerte(m_Produkt, Fall.Fall1, LuftTyp.Abluft),
                    UIUtilities.HoleMinMaxWerte(m_Produkt, Fall.Fall1, LuftTyp.Aussenluft));
                eintrittControlFall2.ResetControls(vorbelegteWerte || !string.IsNullOrEmpty(m_Produkt.Dateipfad),
                    UIUtilities.HoleMinMaxWerte(m_Produkt, Fall.Fall2, LuftTyp.Abluft),
                    UIUtilities.HoleMinMaxWerte(m_Produkt, Fall.Fall2, LuftTyp.Aussenluft));
            }
            else
            {
                eintrittControlFall1.ResetMinMaxWerte(UIUtilities.HoleMinMaxWerte(m_Produkt, Fall.Fall1, LuftTyp.Abluft),
                    UIUtilities.HoleMinMaxWerte(m_Produkt, Fall.Fall1, LuftTyp.Aussenluft));
                eintrittControlFall2.ResetMinMaxWerte(UIUtilities.HoleMinMaxWerte(m_Produkt, Fall.Fall2, LuftTyp.Abluft),
                    UIUtilities.HoleMinMaxWerte(m_Produkt, Fall.Fall2, LuftTyp.Aussenluft));
            }

            AktualisiereTitel();

            txtKunde.Text = m_ProjektDaten.Kunde;
            txtProjekt.Text = m_ProjektDaten.Projekt;
            txtBeschreibung.Text = m_ProjektDaten.Beschreibung;
        }

        /// <summary>
        /// Refills the flow box only when the product supports a different set of flow types than
        /// the box holds. Example: four entries and two supported types differ in count, so the box
        /// is refilled. The old type stays selected when still supported; otherwise the first entry
        /// is chosen and written into both cases.
        /// </summary>
        private void ResetStromComboBox()
        {
            if (m_Produkt != null)
            {
                List<AllgemeineTypen.VolumenstromTyp> unterstützteMethoden = new List<AllgemeineTypen.VolumenstromTyp>(m_Produkt.HoleUnterstützteLuftströme());
                bool muss = false;
                if (unterstützteMethoden.Count == cbStrom.Items.Count)
                {
                    foreach (StromEintrag eintrag in cbStrom.Items)
                    {
                        if (!unterstützteMethoden.Contains(eintrag.TypedValue))
                        {
                            muss = true;
                            break;
                        }
                    }
                }
                else
                {
                    muss = true;
                }

                if (muss)
                {
                    cbStrom.SelectedValueChanged -= cbStrom_SelectedValueChanged;
                    AllgemeineTypen.VolumenstromTyp? selektierteMethode = null;
                    if (cbStrom.SelectedItem != null)
                    {
                        selektierteMethode = ((StromEintrag)cbStrom.SelectedItem).TypedValue;
                    }
                    UIUtilities.FülleComboBox(cbStrom, HoleStromEinträge(unterstützteMethoden), false);
                    ComboBoxEintrag eintrag = selektierteMethode == null ? null : UIUtilities.SucheComboBoxEintrag(cbStrom, (int)selektierteMethode.Value);
                    if (eintrag != null)
                    {
                        cbStrom.SelectedItem = eintrag;
                    }
                    else
                    {
                        cbStrom.SelectedIndex = 0;
                        m_Fall2Tauscher.StromTyp = ((StromEintrag)cbStrom.SelectedItem).TypedValue;
                        m_Fall1Tauscher.StromTyp = m_Fall2Tauscher.StromTyp;
                    }
                    cbStrom.SelectedValueChanged += cbStrom_SelectedValueChanged;
                    AktualisiereErgebnisLayout();
                }
            }
        }

        /// <summary>
        /// Detaches all events of the current product and its control and hides the control, so
        /// events of a product no longer shown do not reach the window; the product itself stays in
        /// the cache.
        /// </summary>
        private void EntladeProdukt()
        {
            if (m_ProduktControl != null)
            {
                m_ProduktControl.IstFall1ErfolgreichChanged -= m_ProduktControl_IstFall1ErfolgreichChanged;
                m_ProduktControl.IstFall2ErfolgreichChanged -= m_ProduktControl_IstFall2ErfolgreichChanged;
                m_ProduktControl.ProduktEigenschaftenChanged -= m_ProduktControl_ProduktEigenschaftenGeändert;
                m_ProduktControl.ErgebnisseChanged -= m_ProduktControl_ErgebnisseChanged;
                ((Control)m_ProduktControl).Visible = false;
            }

            if (m_Produkt != null)
            {
                m_Produkt.ErgebnisZeilenChanged -= m_Produkt_ErgebnisZeilenChanged;
                m_Produkt.AustrittsAngabeTypChanged -= m_Produkt_AustrittsAngabeTypChanged;
            }

            m_ProduktControl = null;
            m_Produkt = null;
        }

        /// <summary>
        /// The project text boxes write straight into the project data on every change.
        /// </summary>
        private void txtBeschreibung_TextChanged(object sender, EventArgs e)
        {
            m_ProjektDaten.Beschreibung = txtBeschreibung.Text;
        }

        private void txtKunde_TextChanged(object sender, EventArgs e)
        {
            m_ProjektDaten.Kunde = txtKunde.Text;
        }

        private void txtProjekt_TextChanged(object sender, EventArgs e)
        {
            m_ProjektDaten.Projekt = txtProjekt.Text;
        }

        /// <summary>
        /// Opens the project details dialog with the product's standard delivery time and the
        /// customer-specific terms, then recalculates both cases, since the dialog edits the shared
        /// project data.
        /// </summary>
        private void buttonDetails_Click(object sender, EventArgs e)
        {
            string standardLieferzeit = null;
            if (m_Produkt != null)
            {
                LieferzeitInWochen wochen = m_Produkt.HoleDatenObjekt(false).StandardLieferzeitInWochen;
                if (wochen != null)
                {
                    standardLieferzeit = UIUtilities.HoleStandardLieferzeit(wochen);
                }
            }

            string kundenspezifischerText1 = null;
            string kundenspezifischerText2 = null;
            if (m_Produkt != null)
            {
                Utilities.HoleKundenspezifischeBedingungen(m_Produkt, out kundenspezifischerText1, out kundenspezifischerText2);
            }

            frmProjektDaten frmProjektDaten = new frmProjektDaten(m_ProjektDaten, m_LocalUnitSystemManager, standardLieferzeit, kundenspezifischerText1, kundenspezifischerText2);
            frmProjektDaten.ShowDialog(this);
            WerteBerechnen(Fall.undef);
        }

        /// <summary>
        /// Adds the same items again so their display texts are read anew after a language change,
        /// and restores the selected item.
        /// </summary>
        private void RefreshToolComboBox(ToolStripComboBox comboBox)
        {
            if (comboBox.Items.Count > 0)
            {
                List<object> items = new List<object>();
                foreach (object item in comboBox.Items)
                {
                    items.Add(item);
                }
                object currentItem = comboBox.SelectedItem;
                comboBox.BeginUpdate();
                comboBox.Items.Clear();
                foreach (object item in items)
                {
                    comboBox.Items.Add(item);
                }
                comboBox.SelectedItem = currentItem;
                comboBox.EndUpdate();
            }
        }

        /// <summary>
        /// Puts the hint label, both buttons and both hint boxes just below the lower of the two
        /// result columns and stretches the boxes to the bottom of the result group, never below
        /// zero height. Example at the designer sizes, if the scaled gap is 2: bottoms are 304, so
        /// the row starts at 306 and the boxes get 415 - 2 - 306 = 107.
        /// </summary>
        private void LayoutHinweisZeile()
        {
            if (m_Produkt == null)
            {
                return;
            }

            int puffer = UIUtilities.GetScaledY(2);
            int hinweisY = Math.Max(ergebnisControlFall1.Bottom, ergebnisControlFall2.Bottom) +
                puffer;
            lblHinweise.Top = hinweisY;
            buttonHinweiseAnzeigen.Top = hinweisY;
            buttonWeitereErgebnisse.Top = hinweisY;
            txtHinweisFall1.Top = hinweisY;
            txtHinweisFall2.Top = hinweisY;

            int txtHinweisHöhe = Math.Max(0,
                groupBoxErgebnis.Height - puffer - hinweisY);
            txtHinweisFall1.Height = txtHinweisHöhe;
            txtHinweisFall2.Height = txtHinweisHöhe;
        }

        /// <summary>
        /// Fills a case's hint box. Warnings are shown only for a successful case, separated by a
        /// blank line, in dark red. Otherwise the error message, if any, is shown in the normal
        /// colour. Hyphens are then replaced by minus signs, and the hint button is updated from
        /// both boxes.
        /// </summary>
        private void SetzeHinweisText(TextBox txtHinweis, FehlerMeldung meldung, IEnumerable<string> warnungen, bool istErfolgreich)
        {
            List<string> listenmeldung = new List<string>();
            if (warnungen != null)
            {
                listenmeldung = new List<string>(warnungen);
            }

            if ((listenmeldung.Count > 0) && istErfolgreich)
            {
                StringBuilder sb = new StringBuilder();
                bool istErsteAnzeige = true;
                foreach (string meldungTxt in listenmeldung)
                {
                    if (!istErsteAnzeige)
                    {
                        sb.Append(Environment.NewLine);
                        sb.Append(Environment.NewLine);
                    }
                    else
                    {
                        istErsteAnzeige = false;
                    }
                    sb.Append(meldungTxt);
                }
                txtHinweis.Text = sb.ToString();
                txtHinweis.ForeColor = Color.DarkRed;
            }
            else
            {
                if (meldung != null)
                {
                    txtHinweis.Text = meldung.GetText(m_LocalUnitSystemManager);
                }
                else
                {
                    txtHinweis.Text = null;
                }
                txtHinweis.ForeColor = ForeColor;
            }

            txtHinweis.Text = UIUtilities.BindestricheMitMinusErsetzen(txtHinweis.Text);
            SetzeHinweisIcon();
        }

        /// <summary>
        /// The text colour tells warnings from information: a dark red box in either case gives the
        /// warning icon, otherwise any text gives the info icon, and with no text at all the button
        /// is hidden.
        /// </summary>
        private void SetzeHinweisIcon()
        {
            bool warnung = false;
            bool info = false;
            if (!string.IsNullOrEmpty(txtHinweisFall1.Text))
            {
                if (txtHinweisFall1.ForeColor == Color.DarkRed)
                {
                    warnung = true;
                }
                else
                {
                    info = true;
                }
            }
            if (!string.IsNullOrEmpty(txtHinweisFall2.Text))
            {
                if (txtHinweisFall2.ForeColor == Color.DarkRed)
                {
                    warnung = true;
                }
                else
                {
                    info = true;
                }
            }

            if (warnung)
            {
                buttonHinweiseAnzeigen.Image = UIUtilities.HoleWarnungBild();
            }
            else if (info)
            {
                buttonHinweiseAnzeigen.Image = UIUtilities.HoleInfoBild();
            }
            buttonHinweiseAnzeigen.Visible = (warnung || info);
        }

        /// <summary>
        /// Title: program name with version, the window number when above zero, the server-mode
        /// note, the product name, and the download progress while an update downloads.
        /// </summary>
        private void AktualisiereTitel()
        {
            string produktName = null;
            if (m_Produkt != null)
            {
                produktName = UIUtilities.HoleProduktName(m_Produkt);
            }
            string serverBetrieb = Utilities.IstServerBetrieb ? " " + TextService.Get("Allgemein.ServerBetrieb") + " " : "";
            string titel = UIUtilities.HoleApplikationsNameMitVersion();
            if (m_FormId > 0)
            {
                titel += " (" + m_FormId.ToString() + ")";
            }
            titel += serverBetrieb;
            if (!string.IsNullOrEmpty(produktName))
            {
                titel += " - " + produktName;
            }
            Text = titel + HoleDownloadInfo();
        }

        private string HoleDownloadInfo()
        {
            if (m_AppUpdater != null && m_AppUpdater.IsDownloading)
            {
                return "          Download-Status: " + m_AppUpdater.ProgressPercentage.ToString() + "%";
            }
            return null;
        }

        /// <summary>
        /// Opens a file chosen by the user, starting in the last opened folder; the device type is
        /// reset first so its handler does not load another product afterwards.
        /// </summary>
        private void openToolStripButton_Click(object sender, EventArgs e)
        {
            string dateiname = null;
            OpenFileDialog dateiDialog = new OpenFileDialog();
            dateiDialog.InitialDirectory = UIUtilities.HolePfad(m_LetzterÖffnenpfad, AllgemeineParameter.Einstellungen.Speicherpfad);
            dateiDialog.Filter = UIUtilities.HoleAlleWinpolyDateienFilter();
            if (dateiDialog.ShowDialog(this) == DialogResult.OK)
            {
                dateiname = dateiDialog.FileName;
                m_LetzterÖffnenpfad = Path.GetDirectoryName(dateiname);
            }

            if (!string.IsNullOrEmpty(dateiname))
            {
                LöscheGerätetypenAuswahl();
                LadeProdukt(null, dateiname, false);
            }
        }

        /// <summary>
        /// Moves the device-type box back to the placeholder entry when real entries exist; its
        /// handler then clears the product-specific fields.
        /// </summary>
        private void LöscheGerätetypenAuswahl()
        {
            if (toolStripComboBoxGerätetypen.Enabled && toolStripComboBoxGerätetypen.Items.Count > 1)
            {
                toolStripComboBoxGerätetypen.SelectedIndex = 0;
            }
        }

        private void infoToolStripButton_Click(object sender, EventArgs e)
        {
            frmInfo frmInfo = new frmInfo();
            frmInfo.ShowDialog(this);
        }

        /// <summary>
        /// Opens the settings. When the database path changed (compared without regard to case),
        /// the parameters are loaded again and the customer and device-type toolbar is rebuilt. A
        /// changed unit system resets the global unit manager. Cancel leaves everything as it was.
        /// </summary>
        private void vorgabenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string orgVerzeichnis = AllgemeineParameter.DatenbankPfad;

            frmEinstellungen frmEinstellungen = new frmEinstellungen();
            DialogResult dialogResult = frmEinstellungen.ShowDialog(this);
            // Read before Dispose, since the flag belongs to the dialog.
            bool istEinheitenSystemGeändert = frmEinstellungen.IstEinheitenSystemGeändert;
            frmEinstellungen.Dispose();

            if (dialogResult != DialogResult.OK)
            {
                return;
            }

            if (string.Compare(orgVerzeichnis, AllgemeineParameter.DatenbankPfad, true, CultureInfo.InvariantCulture) != 0)
            {
                AllgemeineParameter.PreiseWählbar = false;
                AllgemeineParameter.KundentypenVorhanden = false;
                AllgemeineParameter.Load(false, false);

                if (AllgemeineParameter.PreiseWählbar)
                {
                    toolStripLabelKunde.Visible = true;
                    toolStripComboBoxKunden.Visible = true;
                    KundendatenInitialisieren();
                }
                else
                {
                    toolStripLabelKunde.Visible = false;
                    toolStripComboBoxKunden.Visible = false;
                }

                AktualisiereLeistenTexte();
                AktualsiereGerätetypenComboBox();
                AktualsiereToolButtons();
                if (GerätetypenAktualisiert != null)
                {
                    GerätetypenAktualisiert(this, EventArgs.Empty);
                }
                if (EinstellungenGeändert != null)
                {
                    EinstellungenGeändert(this, EventArgs.Empty);
                }
            }

            if (istEinheitenSystemGeändert)
            {
                AllgemeineParameter.GlobalUnitSystemManager.Reset();
            }
            WerteBerechnen(Fall.undef);
        }

        /// <summary>
        /// Opens the customer device-type dialog for the selected customer. A chosen type is loaded
        /// as the product; unsaved changes in the dialog make the table be read again from its
        /// file, and a save refills the device-type box.
        /// </summary>
        private void kundentypenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (AllgemeineParameter.PreiseWählbar && AllgemeineParameter.KundentypenVorhanden)
            {
                IProduktDatenObjekt ausgelegterStatus = m_Produkt != null && (m_Produkt.HoleProduktControl().IstFall2Erfolgreich || m_Produkt.HoleProduktControl().IstFall1Erfolgreich) ? m_Produkt.HoleDatenObjekt(true) : null;
                frmGerätetypen frmKundentypen = new frmGerätetypen((string)SelektierterKunde["KUNDE"]);
                frmKundentypen.ShowDialog();
                if (frmKundentypen.GewählterTyp != null)
                {
                    LöscheGerätetypenAuswahl();
                    LadeProdukt(null, frmKundentypen.GewählterTyp.Tauscher, false);
                }
                if (frmKundentypen.NichtGespeicherteÄnderungenVorhanden)
                {
                    AllgemeineParameter.Kundentypen = KundentypenDataTable.Deserialize(AllgemeineParameter.KundentypenFilename);
                }
                if (frmKundentypen.WurdeGespeichert)
                {
                    AktualsiereGerätetypenComboBox();
                }
                frmKundentypen.Dispose();
            }
        }

        /// <summary>
        /// Runs the database update and then refreshes what depends on the database.
        /// </summary>
        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DatenbankUpdate.Update(this);
            if (EinstellungenGeändert != null)
            {
                EinstellungenGeändert(this, EventArgs.Empty);
            }
            WerteBerechnen(Fall.undef);
            AktualsiereGerätetypenComboBox();
        }

        private void AktualisiereLeistenTexte()
        {
            openToolStripButton.ToolTipText = TextService.Get("Allgemein.Leiste.Öffnen");
            saveToolStripButton.ToolTipText = TextService.Get("Allgemein.Leiste.Speichern");
            saveAsToolStripButton.ToolTipText = TextService.Get("Allgemein.Leiste.SpeichernUnter");
            printToolStripButton.ToolTipText = TextService.Get("Allgemein.Leiste.Drucken");
            printPreviewToolStripButton.ToolTipText = TextService.Get("Allgemein.Leiste.Seitenansicht");
            settingsToolStripDropDownButton.ToolTipText = TextService.Get("Allgemein.Leiste.Einstellungen");
            infoToolStripButton.ToolTipText = TextService.Get("Allgemein.Leiste.Info");
            newToolStripButton.ToolTipText = TextService.Get("Allgemein.Leiste.NeuesFenster");
            toolStripButtonSI.ToolTipText = TextService.Get("Allgemein.Leiste.SI");
            toolStripButtonIP.ToolTipText = TextService.Get("Allgemein.Leiste.IP");

            vorgabenToolStripMenuItem.Text = TextService.Get("Allgemein.Leiste.Vorgaben");
            kundentypenToolStripMenuItem.Text = TextService.Get("Allgemein.Leiste.Kundentypen");
            updateToolStripMenuItem.Text = TextService.Get("Allgemein.Leiste.Update");
            programmUpdateToolStripMenuItem.Text = TextService.Get("Allgemein.Leiste.ProgrammUpdate");

            toolStripLabelGerätetyp.Text = TextService.Get("Allgemein.Leiste.Gerätetyp");
            toolStripLabelKunde.Text = TextService.Get("Allgemein.Leiste.Kunde");
        }

        /// <summary>
        /// Copies the volume and nominal volume of case 1 into case 2.
        /// </summary>
        private void buttonMengeNachFall2_Click(object sender, EventArgs e)
        {
            double? altesVolumen;
            double? altesNennVolumen;

            eintrittControlFall1.HoleVolumen(out altesVolumen, out altesNennVolumen);
            eintrittControlFall2.SetzeVolumen(altesVolumen, altesNennVolumen);
        }

        /// <summary>
        /// Shows the texts of both hint boxes in a dialog, each with the warning icon when its text
        /// is dark red, the info icon for other text, and no icon when empty.
        /// </summary>
        private void buttonHinweiseAnzeigen_Click(object sender, EventArgs e)
        {
            // Fall2
            string txtMeldung2 = txtHinweisFall2.Text;
            Image imgBild2 = null;
            if (!string.IsNullOrEmpty(txtHinweisFall2.Text))
            {
                if (txtHinweisFall2.ForeColor == Color.DarkRed)
                {
                    imgBild2 = UIUtilities.HoleWarnungBild();
                }
                else
                {
                    imgBild2 = UIUtilities.HoleInfoBild();
                }
            }

            // Fall1
            string txtMeldung1 = txtHinweisFall1.Text;
            Image imgBild1 = null;
            if (!string.IsNullOrEmpty(txtHinweisFall1.Text))
            {
                if (txtHinweisFall1.ForeColor == Color.DarkRed)
                {
                    imgBild1 = UIUtilities.HoleWarnungBild();
                }
                else
                {
                    imgBild1 = UIUtilities.HoleInfoBild();
                }
            }

            frmMeldungen frmMeldungen = new frmMeldungen(txtMeldung1, imgBild1, txtMeldung2, imgBild2);
            frmMeldungen.ShowDialog(this);
        }

        /// <summary>
        /// Opens another window with the product chosen here, offset by 15 pixels to the right and
        /// down.
        /// </summary>
        private void newToolStripButton_Click(object sender, EventArgs e)
        {
            string produktId;
            var produktEintrag = cbProdukt.SelectedItem as ProduktEintrag;
            if (produktEintrag != null)
            {
                produktId = produktEintrag.TypedValue;
            }
            else
            {
                produktId = PlattentauscherProduktBeschreibung.Instance.ProduktId;
            }

            frmMain main = new frmMain(produktId);
            main.Location = new Point(this.Left + 15, this.Top + 15);
            Program.ShowForm(main);
        }

        /// <summary>
        /// Data row of the selected customer, or null when the customer box is hidden, disabled or
        /// on the placeholder.
        /// </summary>
        private DataRow SelektierterKunde
        {
            get
            {
                if (toolStripComboBoxKunden.Visible && toolStripComboBoxKunden.Enabled)
                {
                    KundenEintrag eintrag = toolStripComboBoxKunden.SelectedItem as KundenEintrag;
                    if (eintrag != null && eintrag.IstKeinKunde == false)
                    {
                        return eintrag.KundenRow;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Updater events may come from another thread, so the title update is queued on the
        /// window's thread; exceptions from queueing, for example when the window has no handle,
        /// are dropped.
        /// </summary>
        private void m_AppUpdater_ProgressPercentageChanged(object sender, EventArgs e)
        {
            try
            {
                BeginInvoke(new ThreadStart(AktualisiereTitel));
            }
            catch (Exception)
            {
            }
        }

        private void m_AppUpdater_IsDownloadingChanged(object sender, EventArgs e)
        {
            try
            {
                BeginInvoke(new ThreadStart(AktualisiereTitel));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// A real device type loads its exchanger as product data; errors there are dropped. The
        /// placeholder clears the product-specific fields and recalculates.
        /// </summary>
        private void toolStripComboBoxGerätetypen_SelectedIndexChanged(object sender, EventArgs e)
        {
            GerätetypEintrag eintrag = toolStripComboBoxGerätetypen.SelectedItem as GerätetypEintrag;
            if (eintrag != null && eintrag.IstGerätetyp)
            {
                try
                {
                    LadeProdukt(null, eintrag.Tauscher, false);
                }
                catch (Exception)
                {
                }
            }
            else if (IsHandleCreated) // Wir wollen im Konstruktor nichts loeschen - sonst fehlen uns die kundenspezifischen Infos!
            {
                LöscheProduktspezifischeFelder();
                WerteBerechnen(Fall.undef);
            }
        }

        /// <summary>
        /// Clears alternative weight, alternative price and product hints of the project data,
        /// which belong to one product or device type.
        /// </summary>
        private void LöscheProduktspezifischeFelder()
        {
            if (m_ProjektDaten != null)
            {
                m_ProjektDaten.LöscheAlternativGewicht();
                m_ProjektDaten.LöscheAlternativPreis();
                m_ProjektDaten.LöscheProduktHinweise();
            }
        }

        /// <summary>
        /// Name of the customer with the given id in the customer box, or null when the id is empty
        /// or not found.
        /// </summary>
        private string HoleKundeVonKundenId(string kundenID)
        {
            if (!string.IsNullOrEmpty(kundenID))
            {
                foreach (KundenEintrag eintrag in toolStripComboBoxKunden.Items)
                {
                    if (eintrag.KD_KENNER == kundenID)
                    {
                        return eintrag.KUNDE;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Shows the extra results of the product control when it offers them and the list is not
        /// empty.
        /// </summary>
        private void buttonWeitereErgebnisse_Click(object sender, EventArgs e)
        {
            IErweiterteErgebnisse erweiterteErgebnisse = UIUtilities.GetServiceOfObjectOrNull<IErweiterteErgebnisse>(m_ProduktControl);
            if (erweiterteErgebnisse == null)
            {
                return;
            }
            List<NamedValue> customErgebnisse = erweiterteErgebnisse.ErweiterteErgebnisse;

            if (customErgebnisse != null && customErgebnisse.Count > 0)
            {
                frmErweiterteErgebnisse frmErgebnisse = new frmErweiterteErgebnisse(customErgebnisse);
                frmErgebnisse.ShowDialog(this);
            }
        }

        /// <summary>
        /// The extra results button is visible only when the product control offers a non-empty
        /// list and the user check in AllgemeineParameter passes.
        /// </summary>
        private void SetzeSichtbarkeitVonWeitereErgebnisseAnzeigen()
        {
            bool sichtbar = false;

            IErweiterteErgebnisse erweiterteErgebnisse = UIUtilities.GetServiceOfObjectOrNull<IErweiterteErgebnisse>(m_ProduktControl);
            if (erweiterteErgebnisse == null)
            {
                buttonWeitereErgebnisse.Visible = false;
                return;
            }
            List<NamedValue> customErgebnisse = erweiterteErgebnisse.ErweiterteErgebnisse;

            if (customErgebnisse != null && customErgebnisse.Count > 0)
            {
                sichtbar = true;
            }

            buttonWeitereErgebnisse.Visible = sichtbar && AllgemeineParameter.IstEvbetoBenutzer();
        }

        private void programmUpdateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmProgramUpdate frmProgramUpdate = new frmProgramUpdate();
            DialogResult dialogResult = frmProgramUpdate.ShowDialog(this);
            frmProgramUpdate.Dispose();
        }

        private void lblInfosLink_Click(object sender, EventArgs e)
        {
            frmErpBezugskonfiguration frmErpBezugskonfiguration = new frmErpBezugskonfiguration();
            frmErpBezugskonfiguration.ShowDialog(this);
        }

        /// <summary>
        /// Designer code that creates and places the controls; the constructor changes colours and
        /// positions afterwards.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmMain));
            contextMenuStripBaureihe = new ContextMenuStrip(components);
            contextMenuBaureiheAN = new ToolStripMenuItem();
            contextMenuBaureiheCA = new ToolStripMenuItem();
            contextMenuStripMethode = new ContextMenuStrip(components);
            contextMenuMethodeKlimatechnik = new ToolStripMenuItem();
            contextMenuMethodeMassenstrom = new ToolStripMenuItem();
            contextMenuMethodeVerfahrenstechnik = new ToolStripMenuItem();
            groupBoxProjekt = new GroupBox();
            txtBeschreibung = new TextBox();
            txtProjekt = new TextBox();
            txtKunde = new TextBox();
            lblBeschreibung = new Label();
            lblProjekt = new Label();
            buttonDetails = new Button();
            lblKunde = new Label();
            toolStrip = new ToolStrip();
            newToolStripButton = new ToolStripButton();
            openToolStripButton = new ToolStripButton();
            saveToolStripButton = new ToolStripButton();
            saveAsToolStripButton = new ToolStripButton();
            toolStripSeparator2 = new ToolStripSeparator();
            printToolStripButton = new ToolStripButton();
            printPreviewToolStripButton = new ToolStripButton();
            printPreviewAlteVersionToolStripButton = new ToolStripButton();
            toolStripSeparateMethode = new ToolStripSeparator();
            toolStripButtonSI = new ToolStripButton();
            toolStripButtonIP = new ToolStripButton();
            toolStripSeparator1 = new ToolStripSeparator();
            settingsToolStripDropDownButton = new ToolStripDropDownButton();
            vorgabenToolStripMenuItem = new ToolStripMenuItem();
            programmUpdateToolStripMenuItem = new ToolStripMenuItem();
            kundentypenToolStripMenuItem = new ToolStripMenuItem();
            updateToolStripMenuItem = new ToolStripMenuItem();
            infoToolStripButton = new ToolStripButton();
            toolStripLabelKunde = new ToolStripLabel();
            toolStripComboBoxKunden = new ToolStripComboBox();
            toolStripLabelGerätetyp = new ToolStripLabel();
            toolStripComboBoxGerätetypen = new ToolStripComboBox();
            toolStripComboBoxSprachen = new ToolStripComboBox();
            groupBoxAustritt = new GroupBox();
            austrittControlFall2 = new AustrittControl();
            austrittControlFall1 = new AustrittControl();
            lblDichteAustritt = new NumberLabel();
            lblEnthalpieAustritt = new NumberLabel();
            lblAbsFeuchteAustritt = new NumberLabel();
            lblMassenstrommAustritt = new NumberLabel();
            lblRelFeuchteAustritt = new NumberLabel();
            lblVolumenstromAustritt = new NumberLabel();
            lblTemperaturAustritt = new NumberLabel();
            groupBoxEintritt = new GroupBox();
            eintrittControlFall1 = new EintrittControl();
            eintrittControlFall2 = new EintrittControl();
            lblFall2 = new Label();
            lblAussenluftFall2 = new Label();
            lblAussenluftFall1 = new Label();
            buttonMengeNachFall2 = new Button();
            lblAbluftFall2 = new Label();
            lblFall1 = new Label();
            lblAbluftFall1 = new Label();
            cbStrom = new ComboBox();
            lblEnthalpieEintritt = new NumberLabel();
            lblAbsFeuchteEintritt = new NumberLabel();
            lblTemperaturEintritt = new NumberLabel();
            cbAlternativeFeuchte = new ComboBox();
            lblProduktControlDummy = new Label();
            txtUmgebungsdruck = new NumberInputTextBox();
            txtLevel = new NumberInputTextBox();
            lblUmgebungsdruck = new NumberLabel();
            lblLevel = new NumberLabel();
            groupBoxErgebnis = new GroupBox();
            pictureBoxErpErfüllt = new PictureBox();
            lblInfosLink = new Label();
            lblEffizienzWert = new Label();
            lblEffizienz = new Label();
            ergebnisControlFall1 = new ErgebnisControl();
            txtHinweisFall2 = new TextBox();
            txtHinweisFall1 = new TextBox();
            buttonWeitereErgebnisse = new Button();
            buttonHinweiseAnzeigen = new Button();
            lblHinweise = new Label();
            ergebnisControlFall2 = new ErgebnisControl();
            groupBoxProdukt = new GroupBox();
            cbProdukt = new ComboBox();
            groupBoxUmgebung = new GroupBox();
            txtDifferenzDruck = new NumberInputTextBox();
            lblDifferenzDruck = new NumberLabel();
            contextMenuStripBaureihe.SuspendLayout();
            contextMenuStripMethode.SuspendLayout();
            groupBoxProjekt.SuspendLayout();
            toolStrip.SuspendLayout();
            groupBoxAustritt.SuspendLayout();
            groupBoxEintritt.SuspendLayout();
            groupBoxErgebnis.SuspendLayout();
            ((ISupportInitialize)pictureBoxErpErfüllt).BeginInit();
            groupBoxProdukt.SuspendLayout();
            groupBoxUmgebung.SuspendLayout();
            SuspendLayout();
            // 
            // contextMenuStripBaureihe
            // 
            contextMenuStripBaureihe.Items.AddRange(new ToolStripItem[] { contextMenuBaureiheAN, contextMenuBaureiheCA });
            contextMenuStripBaureihe.Name = "contextMenuStripBaureihe";
            contextMenuStripBaureihe.Size = new Size(141, 48);
            // 
            // contextMenuBaureiheAN
            // 
            contextMenuBaureiheAN.Name = "contextMenuBaureiheAN";
            contextMenuBaureiheAN.Size = new Size(140, 22);
            contextMenuBaureiheAN.Text = "Baureihe AN";
            contextMenuBaureiheAN.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // contextMenuBaureiheCA
            // 
            contextMenuBaureiheCA.Name = "contextMenuBaureiheCA";
            contextMenuBaureiheCA.Size = new Size(140, 22);
            contextMenuBaureiheCA.Text = "Baureihe CA";
            // 
            // contextMenuStripMethode
            // 
            contextMenuStripMethode.Items.AddRange(new ToolStripItem[] { contextMenuMethodeKlimatechnik, contextMenuMethodeMassenstrom, contextMenuMethodeVerfahrenstechnik });
            contextMenuStripMethode.Name = "contextMenuStripMethode";
            contextMenuStripMethode.Size = new Size(169, 70);
            // 
            // contextMenuMethodeKlimatechnik
            // 
            contextMenuMethodeKlimatechnik.Name = "contextMenuMethodeKlimatechnik";
            contextMenuMethodeKlimatechnik.Size = new Size(168, 22);
            contextMenuMethodeKlimatechnik.Text = "Klimatechnik";
            // 
            // contextMenuMethodeMassenstrom
            // 
            contextMenuMethodeMassenstrom.Name = "contextMenuMethodeMassenstrom";
            contextMenuMethodeMassenstrom.Size = new Size(168, 22);
            contextMenuMethodeMassenstrom.Text = "Massenstrom";
            // 
            // contextMenuMethodeVerfahrenstechnik
            // 
            contextMenuMethodeVerfahrenstechnik.Name = "contextMenuMethodeVerfahrenstechnik";
            contextMenuMethodeVerfahrenstechnik.Size = new Size(168, 22);
            contextMenuMethodeVerfahrenstechnik.Text = "Verfahrenstechnik";
            // 
            // groupBoxProjekt
            // 
            groupBoxProjekt.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBoxProjekt.Controls.Add(txtBeschreibung);
            groupBoxProjekt.Controls.Add(txtProjekt);
            groupBoxProjekt.Controls.Add(txtKunde);
            groupBoxProjekt.Controls.Add(lblBeschreibung);
            groupBoxProjekt.Controls.Add(lblProjekt);
            groupBoxProjekt.Controls.Add(buttonDetails);
            groupBoxProjekt.Controls.Add(lblKunde);
            groupBoxProjekt.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold);
            groupBoxProjekt.Location = new Point(524, 29);
            groupBoxProjekt.Name = "groupBoxProjekt";
            groupBoxProjekt.Size = new Size(776, 72);
            groupBoxProjekt.TabIndex = 0;
            groupBoxProjekt.TabStop = false;
            groupBoxProjekt.Text = "Projekt";
            // 
            // txtBeschreibung
            // 
            txtBeschreibung.BackColor = Color.FromArgb(255, 255, 192);
            txtBeschreibung.Font = new Font("Microsoft Sans Serif", 9.75F);
            txtBeschreibung.Location = new Point(277, 40);
            txtBeschreibung.Name = "txtBeschreibung";
            txtBeschreibung.Size = new Size(212, 22);
            txtBeschreibung.TabIndex = 3;
            // 
            // txtProjekt
            // 
            txtProjekt.BackColor = Color.FromArgb(255, 255, 192);
            txtProjekt.Font = new Font("Microsoft Sans Serif", 9.75F);
            txtProjekt.Location = new Point(135, 41);
            txtProjekt.Name = "txtProjekt";
            txtProjekt.Size = new Size(125, 22);
            txtProjekt.TabIndex = 2;
            // 
            // txtKunde
            // 
            txtKunde.BackColor = Color.FromArgb(255, 255, 192);
            txtKunde.Font = new Font("Microsoft Sans Serif", 9.75F);
            txtKunde.Location = new Point(15, 41);
            txtKunde.Name = "txtKunde";
            txtKunde.Size = new Size(114, 22);
            txtKunde.TabIndex = 0;
            // 
            // lblBeschreibung
            // 
            lblBeschreibung.AutoSize = true;
            lblBeschreibung.Font = new Font("Microsoft Sans Serif", 9.75F);
            lblBeschreibung.ImeMode = ImeMode.NoControl;
            lblBeschreibung.Location = new Point(286, 23);
            lblBeschreibung.Margin = new Padding(4, 0, 4, 0);
            lblBeschreibung.Name = "lblBeschreibung";
            lblBeschreibung.Size = new Size(91, 16);
            lblBeschreibung.TabIndex = 36;
            lblBeschreibung.Text = "Beschreibung";
            // 
            // lblProjekt
            // 
            lblProjekt.AutoSize = true;
            lblProjekt.Font = new Font("Microsoft Sans Serif", 9.75F);
            lblProjekt.ImeMode = ImeMode.NoControl;
            lblProjekt.Location = new Point(134, 24);
            lblProjekt.Margin = new Padding(4, 0, 4, 0);
            lblProjekt.Name = "lblProjekt";
            lblProjekt.Size = new Size(50, 16);
            lblProjekt.TabIndex = 36;
            lblProjekt.Text = "Projekt";
            // 
            // buttonDetails
            // 
            buttonDetails.Font = new Font("Microsoft Sans Serif", 9.75F);
            buttonDetails.ImeMode = ImeMode.NoControl;
            buttonDetails.Location = new Point(495, 37);
            buttonDetails.Name = "buttonDetails";
            buttonDetails.Size = new Size(84, 25);
            buttonDetails.TabIndex = 37;
            buttonDetails.Text = "Details...";
            buttonDetails.UseVisualStyleBackColor = true;
            buttonDetails.Click += buttonDetails_Click;
            // 
            // lblKunde
            // 
            lblKunde.AutoSize = true;
            lblKunde.Font = new Font("Microsoft Sans Serif", 9.75F);
            lblKunde.ImeMode = ImeMode.NoControl;
            lblKunde.Location = new Point(12, 24);
            lblKunde.Margin = new Padding(4, 0, 4, 0);
            lblKunde.Name = "lblKunde";
            lblKunde.Size = new Size(46, 16);
            lblKunde.TabIndex = 36;
            lblKunde.Text = "Kunde";
            // 
            // toolStrip
            // 
            toolStrip.Items.AddRange(new ToolStripItem[] {
                newToolStripButton,
                openToolStripButton,
                saveToolStripButton,
                saveAsToolStripButton,
                toolStripSeparator2,
                printToolStripButton,
                printPreviewToolStripButton,
                printPreviewAlteVersionToolStripButton,
                toolStripSeparateMethode,
                toolStripButtonSI,
                toolStripButtonIP,
                toolStripSeparator1,
                settingsToolStripDropDownButton,
                infoToolStripButton,
                toolStripLabelKunde,
                toolStripComboBoxKunden,
                toolStripLabelGerätetyp,
                toolStripComboBoxGerätetypen,
                toolStripComboBoxSprachen });
            toolStrip.Location = new Point(0, 0);
            toolStrip.Name = "toolStrip";
            toolStrip.Size = new Size(1304, 26);
            toolStrip.TabIndex = 93;
            toolStrip.Text = "ToolStrip";
            // 
            // newToolStripButton
            // 
            newToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            newToolStripButton.Image = (Image)resources.GetObject("newToolStripButton.Image");
            newToolStripButton.ImageTransparentColor = Color.Magenta;
            newToolStripButton.Name = "newToolStripButton";
            newToolStripButton.Size = new Size(23, 23);
            newToolStripButton.Text = "Neues Fenster";
            newToolStripButton.Click += newToolStripButton_Click;
            // 
            // openToolStripButton
            // 
            openToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            openToolStripButton.Image = (Image)resources.GetObject("openToolStripButton.Image");
            openToolStripButton.ImageTransparentColor = Color.Magenta;
            openToolStripButton.Name = "openToolStripButton";
            openToolStripButton.Size = new Size(23, 23);
            openToolStripButton.Text = "openToolStripButton";
            // 
            // saveToolStripButton
            // 
            saveToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            saveToolStripButton.Enabled = false;
            saveToolStripButton.Image = (Image)resources.GetObject("saveToolStripButton.Image");
            saveToolStripButton.ImageTransparentColor = Color.Black;
            saveToolStripButton.Name = "saveToolStripButton";
            saveToolStripButton.Size = new Size(23, 23);
            saveToolStripButton.Text = "Speichern";
            saveToolStripButton.ToolTipText = "Speichern";
            // 
            // saveAsToolStripButton
            // 
            saveAsToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            saveAsToolStripButton.Enabled = false;
            saveAsToolStripButton.Image = (Image)resources.GetObject("saveAsToolStripButton.Image");
            saveAsToolStripButton.Name = "saveAsToolStripButton";
            saveAsToolStripButton.Size = new Size(23, 23);
            saveAsToolStripButton.Text = "Speichern unter";
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new Size(6, 26);
            // 
            // printToolStripButton
            // 
            printToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            printToolStripButton.Enabled = false;
            printToolStripButton.Image = (Image)resources.GetObject("printToolStripButton.Image");
            printToolStripButton.ImageTransparentColor = Color.Black;
            printToolStripButton.Name = "printToolStripButton";
            printToolStripButton.Size = new Size(23, 23);
            printToolStripButton.Text = "Drucken";
            printToolStripButton.ToolTipText = "Drucken";
            // 
            // printPreviewToolStripButton
            // 
            printPreviewToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            printPreviewToolStripButton.Enabled = false;
            printPreviewToolStripButton.Image = (Image)resources.GetObject("printPreviewToolStripButton.Image");
            printPreviewToolStripButton.ImageTransparentColor = Color.Black;
            printPreviewToolStripButton.Name = "printPreviewToolStripButton";
            printPreviewToolStripButton.Size = new Size(23, 23);
            printPreviewToolStripButton.Text = "Druckvorschau";
            printPreviewToolStripButton.ToolTipText = "Druckvorschau";
            // 
            // printPreviewAlteVersionToolStripButton
            // 
            printPreviewAlteVersionToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            printPreviewAlteVersionToolStripButton.Image = (Image)resources.GetObject("printPreviewAlteVersionToolStripButton.Image");
            printPreviewAlteVersionToolStripButton.ImageTransparentColor = Color.Magenta;
            printPreviewAlteVersionToolStripButton.Name = "printPreviewAlteVersionToolStripButton";
            printPreviewAlteVersionToolStripButton.Size = new Size(23, 23);
            printPreviewAlteVersionToolStripButton.Text = "Seitenansicht (letzte Speicherung)";
            // 
            // toolStripSeparateMethode
            // 
            toolStripSeparateMethode.Name = "toolStripSeparateMethode";
            toolStripSeparateMethode.Size = new Size(6, 26);
            // 
            // toolStripButtonSI
            // 
            toolStripButtonSI.Checked = true;
            toolStripButtonSI.CheckState = CheckState.Checked;
            toolStripButtonSI.DisplayStyle = ToolStripItemDisplayStyle.Text;
            toolStripButtonSI.ImageTransparentColor = Color.Magenta;
            toolStripButtonSI.Margin = new Padding(1, 1, 0, 2);
            toolStripButtonSI.Name = "toolStripButtonSI";
            toolStripButtonSI.Size = new Size(23, 23);
            toolStripButtonSI.Text = "SI";
            toolStripButtonSI.TextImageRelation = TextImageRelation.TextAboveImage;
            // 
            // toolStripButtonIP
            // 
            toolStripButtonIP.DisplayStyle = ToolStripItemDisplayStyle.Text;
            toolStripButtonIP.ImageTransparentColor = Color.Magenta;
            toolStripButtonIP.Margin = new Padding(1, 1, 1, 2);
            toolStripButtonIP.Name = "toolStripButtonIP";
            toolStripButtonIP.Size = new Size(23, 23);
            toolStripButtonIP.Text = "IP";
            toolStripButtonIP.TextImageRelation = TextImageRelation.TextAboveImage;
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(6, 26);
            // 
            // settingsToolStripDropDownButton
            // 
            settingsToolStripDropDownButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            settingsToolStripDropDownButton.DropDownItems.AddRange(new ToolStripItem[] {
                vorgabenToolStripMenuItem,
                programmUpdateToolStripMenuItem,
                kundentypenToolStripMenuItem,
                updateToolStripMenuItem });
            settingsToolStripDropDownButton.Image = (Image)resources.GetObject("settingsToolStripDropDownButton.Image");
            settingsToolStripDropDownButton.ImageTransparentColor = Color.Magenta;
            settingsToolStripDropDownButton.Name = "settingsToolStripDropDownButton";
            settingsToolStripDropDownButton.Size = new Size(29, 23);
            settingsToolStripDropDownButton.Text = "toolStripDropDownButton1";
            // 
            // vorgabenToolStripMenuItem
            // 
            vorgabenToolStripMenuItem.Name = "vorgabenToolStripMenuItem";
            vorgabenToolStripMenuItem.Size = new Size(174, 22);
            vorgabenToolStripMenuItem.Text = "Einstellungen";
            vorgabenToolStripMenuItem.Click += vorgabenToolStripMenuItem_Click;
            // 
            // programmUpdateToolStripMenuItem
            // 
            programmUpdateToolStripMenuItem.Name = "programmUpdateToolStripMenuItem";
            programmUpdateToolStripMenuItem.Size = new Size(174, 22);
            programmUpdateToolStripMenuItem.Text = "Programm-Update";
            programmUpdateToolStripMenuItem.Click += programmUpdateToolStripMenuItem_Click;
            // 
            // kundentypenToolStripMenuItem
            // 
            kundentypenToolStripMenuItem.Name = "kundentypenToolStripMenuItem";
            kundentypenToolStripMenuItem.Size = new Size(174, 22);
            kundentypenToolStripMenuItem.Text = "Kundentypen";
            kundentypenToolStripMenuItem.Click += kundentypenToolStripMenuItem_Click;
            // 
            // updateToolStripMenuItem
            // 
            updateToolStripMenuItem.Name = "updateToolStripMenuItem";
            updateToolStripMenuItem.Size = new Size(174, 22);
            updateToolStripMenuItem.Text = "Datenbank-Update";
            updateToolStripMenuItem.Click += updateToolStripMenuItem_Click;
            // 
            // infoToolStripButton
            // 
            infoToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            infoToolStripButton.Image = (Image)resources.GetObject("infoToolStripButton.Image");
            infoToolStripButton.ImageTransparentColor = Color.Magenta;
            infoToolStripButton.Name = "infoToolStripButton";
            infoToolStripButton.Size = new Size(23, 23);
            infoToolStripButton.Text = "toolStripButton";
            infoToolStripButton.Click += infoToolStripButton_Click;
            // 
            // toolStripLabelKunde
            // 
            toolStripLabelKunde.Font = new Font("Microsoft Sans Serif", 9.75F);
            toolStripLabelKunde.Name = "toolStripLabelKunde";
            toolStripLabelKunde.Size = new Size(49, 25);
            toolStripLabelKunde.Text = "Kunde:";
            toolStripLabelKunde.Visible = false;
            // 
            // toolStripComboBoxKunden
            // 
            toolStripComboBoxKunden.DropDownStyle = ComboBoxStyle.DropDownList;
            toolStripComboBoxKunden.Font = new Font("Tahoma", 11.25F);
            toolStripComboBoxKunden.Margin = new Padding(1, 2, 1, 0);
            toolStripComboBoxKunden.Name = "toolStripComboBoxKunden";
            toolStripComboBoxKunden.Size = new Size(200, 26);
            toolStripComboBoxKunden.Visible = false;
            // 
            // toolStripLabelGerätetyp
            // 
            toolStripLabelGerätetyp.Font = new Font("Microsoft Sans Serif", 9.75F);
            toolStripLabelGerätetyp.Name = "toolStripLabelGerätetyp";
            toolStripLabelGerätetyp.Size = new Size(70, 25);
            toolStripLabelGerätetyp.Text = "Gerätetyp:";
            toolStripLabelGerätetyp.Visible = false;
            // 
            // toolStripComboBoxGerätetypen
            // 
            toolStripComboBoxGerätetypen.DropDownStyle = ComboBoxStyle.DropDownList;
            toolStripComboBoxGerätetypen.Font = new Font("Tahoma", 11.25F);
            toolStripComboBoxGerätetypen.Margin = new Padding(1, 2, 1, 0);
            toolStripComboBoxGerätetypen.Name = "toolStripComboBoxGerätetypen";
            toolStripComboBoxGerätetypen.Size = new Size(200, 26);
            toolStripComboBoxGerätetypen.Visible = false;
            // 
            // toolStripComboBoxSprachen
            // 
            toolStripComboBoxSprachen.Alignment = ToolStripItemAlignment.Right;
            toolStripComboBoxSprachen.DropDownStyle = ComboBoxStyle.DropDownList;
            toolStripComboBoxSprachen.Font = new Font("Tahoma", 11.25F);
            toolStripComboBoxSprachen.Name = "toolStripComboBoxSprachen";
            toolStripComboBoxSprachen.RightToLeft = RightToLeft.No;
            toolStripComboBoxSprachen.Size = new Size(121, 26);
            // 
            // groupBoxAustritt
            // 
            groupBoxAustritt.Controls.Add(austrittControlFall2);
            groupBoxAustritt.Controls.Add(austrittControlFall1);
            groupBoxAustritt.Controls.Add(lblDichteAustritt);
            groupBoxAustritt.Controls.Add(lblEnthalpieAustritt);
            groupBoxAustritt.Controls.Add(lblAbsFeuchteAustritt);
            groupBoxAustritt.Controls.Add(lblMassenstrommAustritt);
            groupBoxAustritt.Controls.Add(lblRelFeuchteAustritt);
            groupBoxAustritt.Controls.Add(lblVolumenstromAustritt);
            groupBoxAustritt.Controls.Add(lblTemperaturAustritt);
            groupBoxAustritt.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold);
            groupBoxAustritt.Location = new Point(2, 203);
            groupBoxAustritt.Margin = new Padding(4);
            groupBoxAustritt.Name = "groupBoxAustritt";
            groupBoxAustritt.Padding = new Padding(4);
            groupBoxAustritt.Size = new Size(515, 194);
            groupBoxAustritt.TabIndex = 95;
            groupBoxAustritt.TabStop = false;
            groupBoxAustritt.Text = "Austritt";
            // 
            // austrittControlFall2
            // 
            austrittControlFall2.Location = new Point(355, 18);
            austrittControlFall2.Name = "austrittControlFall2";
            austrittControlFall2.Size = new Size(153, 164);
            austrittControlFall2.TabIndex = 25;
            // 
            // austrittControlFall1
            // 
            austrittControlFall1.Location = new Point(183, 18);
            austrittControlFall1.Name = "austrittControlFall1";
            austrittControlFall1.Size = new Size(153, 164);
            austrittControlFall1.TabIndex = 25;
            // 
            // lblDichteAustritt
            // 
            lblDichteAustritt.AutoEllipsis = true;
            lblDichteAustritt.Font = new Font("Microsoft Sans Serif", 9.75F);
            lblDichteAustritt.HideColonSuffix = true;
            lblDichteAustritt.ImeMode = ImeMode.NoControl;
            lblDichteAustritt.Location = new Point(8, 71);
            lblDichteAustritt.Margin = new Padding(4, 0, 4, 0);
            lblDichteAustritt.Name = "lblDichteAustritt";
            lblDichteAustritt.PhysicalQuantityType = PhysicalQuantityType.Density;
            lblDichteAustritt.Size = new Size(173, 16);
            lblDichteAustritt.TabIndex = 24;
            lblDichteAustritt.Text = "Dichte [kg/m3]:";
            // 
            // lblEnthalpieAustritt
            // 
            lblEnthalpieAustritt.AutoEllipsis = true;
            lblEnthalpieAustritt.Font = new Font("Microsoft Sans Serif", 9.75F);
            lblEnthalpieAustritt.HideColonSuffix = true;
            lblEnthalpieAustritt.ImeMode = ImeMode.NoControl;
            lblEnthalpieAustritt.Location = new Point(9, 163);
            lblEnthalpieAustritt.Margin = new Padding(4, 0, 4, 0);
            lblEnthalpieAustritt.Name = "lblEnthalpieAustritt";
            lblEnthalpieAustritt.PhysicalQuantityType = PhysicalQuantityType.Enthalpy;
            lblEnthalpieAustritt.Size = new Size(173, 16);
            lblEnthalpieAustritt.TabIndex = 24;
            lblEnthalpieAustritt.Text = "Enthalpie [kJ/kg]";
            // 
            // lblAbsFeuchteAustritt
            // 
            lblAbsFeuchteAustritt.AutoEllipsis = true;
            lblAbsFeuchteAustritt.Font = new Font("Microsoft Sans Serif", 9.75F);
            lblAbsFeuchteAustritt.HideColonSuffix = true;
            lblAbsFeuchteAustritt.ImeMode = ImeMode.NoControl;
            lblAbsFeuchteAustritt.Location = new Point(8, 141);
            lblAbsFeuchteAustritt.Margin = new Padding(4, 0, 4, 0);
            lblAbsFeuchteAustritt.Name = "lblAbsFeuchteAustritt";
            lblAbsFeuchteAustritt.PhysicalQuantityType = PhysicalQuantityType.AbsoluteHumidity;
            lblAbsFeuchteAustritt.Size = new Size(173, 16);
            lblAbsFeuchteAustritt.TabIndex = 24;
            lblAbsFeuchteAustritt.Text = "Absolute Feuchte [g/kg]:";
            // 
            // lblMassenstrommAustritt
            // 
            lblMassenstrommAustritt.AutoEllipsis = true;
            lblMassenstrommAustritt.Font = new Font("Microsoft Sans Serif", 9.75F);
            lblMassenstrommAustritt.HideColonSuffix = true;
            lblMassenstrommAustritt.ImeMode = ImeMode.NoControl;
            lblMassenstrommAustritt.Location = new Point(8, 47);
            lblMassenstrommAustritt.Margin = new Padding(4, 0, 4, 0);
            lblMassenstrommAustritt.Name = "lblMassenstrommAustritt";
            lblMassenstrommAustritt.PhysicalQuantityType = PhysicalQuantityType.AirMass;
            lblMassenstrommAustritt.Size = new Size(173, 16);
            lblMassenstrommAustritt.TabIndex = 21;
            lblMassenstrommAustritt.Text = "Massenstrom [kg/s]:";
            // 
            // lblRelFeuchteAustritt
            // 
            lblRelFeuchteAustritt.AlternativeUnit = "%";
            lblRelFeuchteAustritt.AutoEllipsis = true;
            lblRelFeuchteAustritt.Font = new Font("Microsoft Sans Serif", 9.75F);
            lblRelFeuchteAustritt.HideColonSuffix = true;
            lblRelFeuchteAustritt.ImeMode = ImeMode.NoControl;
            lblRelFeuchteAustritt.Location = new Point(8, 117);
            lblRelFeuchteAustritt.Margin = new Padding(4, 0, 4, 0);
            lblRelFeuchteAustritt.Name = "lblRelFeuchteAustritt";
            lblRelFeuchteAustritt.Size = new Size(173, 16);
            lblRelFeuchteAustritt.TabIndex = 21;
            lblRelFeuchteAustritt.Text = "Relative Feuchte [%]:";
            // 
            // lblVolumenstromAustritt
            // 
            lblVolumenstromAustritt.AutoEllipsis = true;
            lblVolumenstromAustritt.Font = new Font("Microsoft Sans Serif", 9.75F);
            lblVolumenstromAustritt.HideColonSuffix = true;
            lblVolumenstromAustritt.ImeMode = ImeMode.NoControl;
            lblVolumenstromAustritt.Location = new Point(8, 23);
            lblVolumenstromAustritt.Margin = new Padding(4, 0, 4, 0);
            lblVolumenstromAustritt.Name = "lblVolumenstromAustritt";
            lblVolumenstromAustritt.PhysicalQuantityType = PhysicalQuantityType.AirVolume;
            lblVolumenstromAustritt.Size = new Size(173, 16);
            lblVolumenstromAustritt.TabIndex = 20;
            lblVolumenstromAustritt.Text = "Volumenstrom [m3/h]:";
            // 
            // lblTemperaturAustritt
            // 
            lblTemperaturAustritt.AutoEllipsis = true;
            lblTemperaturAustritt.Font = new Font("Microsoft Sans Serif", 9.75F);
            lblTemperaturAustritt.HideColonSuffix = true;
            lblTemperaturAustritt.ImeMode = ImeMode.NoControl;
            lblTemperaturAustritt.Location = new Point(8, 94);
            lblTemperaturAustritt.Margin = new Padding(4, 0, 4, 0);
            lblTemperaturAustritt.Name = "lblTemperaturAustritt";
            lblTemperaturAustritt.PhysicalQuantityType = PhysicalQuantityType.Temperature;
            lblTemperaturAustritt.Size = new Size(173, 16);
            lblTemperaturAustritt.TabIndex = 20;
            lblTemperaturAustritt.Text = "Temperatur [°C]:";
            // 
            // groupBoxEintritt
            // 
            groupBoxEintritt.Controls.Add(eintrittControlFall1);
            groupBoxEintritt.Controls.Add(eintrittControlFall2);
            groupBoxEintritt.Controls.Add(lblFall2);
            groupBoxEintritt.Controls.Add(lblAussenluftFall2);
            groupBoxEintritt.Controls.Add(lblAussenluftFall1);
            groupBoxEintritt.Controls.Add(buttonMengeNachFall2);
            groupBoxEintritt.Controls.Add(lblAbluftFall2);
            groupBoxEintritt.Controls.Add(lblFall1);
            groupBoxEintritt.Controls.Add(lblAbluftFall1);
            groupBoxEintritt.Controls.Add(cbStrom);
            groupBoxEintritt.Controls.Add(lblEnthalpieEintritt);
            groupBoxEintritt.Controls.Add(lblAbsFeuchteEintritt);
            groupBoxEintritt.Controls.Add(lblTemperaturEintritt);
            groupBoxEintritt.Controls.Add(cbAlternativeFeuchte);
            groupBoxEintritt.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold);
            groupBoxEintritt.Location = new Point(2, 29);
            groupBoxEintritt.Margin = new Padding(4);
            groupBoxEintritt.Name = "groupBoxEintritt";
            groupBoxEintritt.Padding = new Padding(4);
            groupBoxEintritt.Size = new Size(515, 168);
            groupBoxEintritt.TabIndex = 1;
            groupBoxEintritt.TabStop = false;
            groupBoxEintritt.Text = "Eintritt";
            // 
            // eintrittControlFall1
            // 
            eintrittControlFall1.Location = new Point(184, 46);
            eintrittControlFall1.Margin = new Padding(4);
            eintrittControlFall1.Name = "eintrittControlFall1";
            eintrittControlFall1.Size = new Size(147, 120);
            eintrittControlFall1.TabIndex = 1;
            // 
            // eintrittControlFall2
            // 
            eintrittControlFall2.Location = new Point(355, 46);
            eintrittControlFall2.Margin = new Padding(4);
            eintrittControlFall2.Name = "eintrittControlFall2";
            eintrittControlFall2.Size = new Size(152, 120);
            eintrittControlFall2.TabIndex = 2;
            // 
            // lblFall2
            // 
            lblFall2.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold);
            lblFall2.ImeMode = ImeMode.NoControl;
            lblFall2.Location = new Point(344, 11);
            lblFall2.Margin = new Padding(4, 0, 4, 0);
            lblFall2.Name = "lblFall2";
            lblFall2.Size = new Size(161, 16);
            lblFall2.TabIndex = 31;
            lblFall2.Text = "Fall2";
            lblFall2.TextAlign = ContentAlignment.TopCenter;
            // 
            // lblAussenluftFall2
            // 
            lblAussenluftFall2.AutoSize = true;
            lblAussenluftFall2.Font = new Font("Microsoft Sans Serif", 9.75F);
            lblAussenluftFall2.ImeMode = ImeMode.NoControl;
            lblAussenluftFall2.Location = new Point(356, 27);
            lblAussenluftFall2.Margin = new Padding(4, 0, 4, 0);
            lblAussenluftFall2.Name = "lblAussenluftFall2";
            lblAussenluftFall2.Size = new Size(69, 16);
            lblAussenluftFall2.TabIndex = 31;
            lblAussenluftFall2.Text = "Aussenluft";
            // 
            // lblAussenluftFall1
            // 
            lblAussenluftFall1.AutoSize = true;
            lblAussenluftFall1.Font = new Font("Microsoft Sans Serif", 9.75F);
            lblAussenluftFall1.ImeMode = ImeMode.NoControl;
            lblAussenluftFall1.Location = new Point(184, 28);
            lblAussenluftFall1.Margin = new Padding(4, 0, 4, 0);
            lblAussenluftFall1.Name = "lblAussenluftFall1";
            lblAussenluftFall1.Size = new Size(69, 16);
            lblAussenluftFall1.TabIndex = 31;
            lblAussenluftFall1.Text = "Aussenluft";
            // 
            // buttonMengeNachFall2
            // 
            buttonMengeNachFall2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            buttonMengeNachFall2.ImeMode = ImeMode.NoControl;
            buttonMengeNachFall2.Location = new Point(330, 45);
            buttonMengeNachFall2.Margin = new Padding(0);
            buttonMengeNachFall2.Name = "buttonMengeNachFall2";
            buttonMengeNachFall2.Size = new Size(24, 24);
            buttonMengeNachFall2.TabIndex = 37;
            buttonMengeNachFall2.Text = ">";
            buttonMengeNachFall2.UseVisualStyleBackColor = true;
            buttonMengeNachFall2.Click += buttonMengeNachFall2_Click;
            // 
            // lblAbluftFall2
            // 
            lblAbluftFall2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            lblAbluftFall2.Font = new Font("Microsoft Sans Serif", 9.75F);
            lblAbluftFall2.ImeMode = ImeMode.NoControl;
            lblAbluftFall2.Location = new Point(433, 28);
            lblAbluftFall2.Margin = new Padding(4, 0, 4, 0);
            lblAbluftFall2.Name = "lblAbluftFall2";
            lblAbluftFall2.Size = new Size(69, 16);
            lblAbluftFall2.TabIndex = 30;
            lblAbluftFall2.Text = "Abluft";
            lblAbluftFall2.TextAlign = ContentAlignment.TopRight;
            // 
            // lblFall1
            // 
            lblFall1.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold);
            lblFall1.ImeMode = ImeMode.NoControl;
            lblFall1.Location = new Point(177, 11);
            lblFall1.Margin = new Padding(4, 0, 4, 0);
            lblFall1.Name = "lblFall1";
            lblFall1.Size = new Size(160, 16);
            lblFall1.TabIndex = 30;
            lblFall1.Text = "Fall1";
            lblFall1.TextAlign = ContentAlignment.TopCenter;
            // 
            // lblAbluftFall1
            // 
            lblAbluftFall1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            lblAbluftFall1.Font = new Font("Microsoft Sans Serif", 9.75F);
            lblAbluftFall1.ImeMode = ImeMode.NoControl;
            lblAbluftFall1.Location = new Point(261, 28);
            lblAbluftFall1.Margin = new Padding(4, 0, 4, 0);
            lblAbluftFall1.Name = "lblAbluftFall1";
            lblAbluftFall1.Size = new Size(70, 16);
            lblAbluftFall1.TabIndex = 30;
            lblAbluftFall1.Text = "Abluft";
            lblAbluftFall1.TextAlign = ContentAlignment.TopRight;
            // 
            // cbStrom
            // 
            cbStrom.DropDownStyle = ComboBoxStyle.DropDownList;
            cbStrom.Font = new Font("Microsoft Sans Serif", 9.75F);
            cbStrom.FormattingEnabled = true;
            cbStrom.Location = new Point(8, 45);
            cbStrom.Margin = new Padding(4);
            cbStrom.Name = "cbStrom";
            cbStrom.Size = new Size(173, 24);
            cbStrom.TabIndex = 0;
            // 
            // lblEnthalpieEintritt
            // 
            lblEnthalpieEintritt.AutoEllipsis = true;
            lblEnthalpieEintritt.Font = new Font("Microsoft Sans Serif", 9.75F);
            lblEnthalpieEintritt.HideColonSuffix = true;
            lblEnthalpieEintritt.ImeMode = ImeMode.NoControl;
            lblEnthalpieEintritt.Location = new Point(9, 143);
            lblEnthalpieEintritt.Margin = new Padding(4, 0, 4, 0);
            lblEnthalpieEintritt.Name = "lblEnthalpieEintritt";
            lblEnthalpieEintritt.PhysicalQuantityType = PhysicalQuantityType.Enthalpy;
            lblEnthalpieEintritt.Size = new Size(173, 16);
            lblEnthalpieEintritt.TabIndex = 24;
            lblEnthalpieEintritt.Text = "Enthalpie [kJ/kg]:";
            // 
            // lblAbsFeuchteEintritt
            // 
            lblAbsFeuchteEintritt.AutoEllipsis = true;
            lblAbsFeuchteEintritt.Font = new Font("Microsoft Sans Serif", 9.75F);
            lblAbsFeuchteEintritt.HideColonSuffix = true;
            lblAbsFeuchteEintritt.ImeMode = ImeMode.NoControl;
            lblAbsFeuchteEintritt.Location = new Point(8, 121);
            lblAbsFeuchteEintritt.Margin = new Padding(4, 0, 4, 0);
            lblAbsFeuchteEintritt.Name = "lblAbsFeuchteEintritt";
            lblAbsFeuchteEintritt.PhysicalQuantityType = PhysicalQuantityType.AbsoluteHumidity;
            lblAbsFeuchteEintritt.Size = new Size(173, 16);
            lblAbsFeuchteEintritt.TabIndex = 24;
            lblAbsFeuchteEintritt.Text = "Absolute Feuchte [g/kg]:";
            // 
            // lblTemperaturEintritt
            // 
            lblTemperaturEintritt.AutoEllipsis = true;
            lblTemperaturEintritt.Font = new Font("Microsoft Sans Serif", 9.75F);
            lblTemperaturEintritt.HideColonSuffix = true;
            lblTemperaturEintritt.ImeMode = ImeMode.NoControl;
            lblTemperaturEintritt.Location = new Point(8, 74);
            lblTemperaturEintritt.Margin = new Padding(4, 0, 4, 0);
            lblTemperaturEintritt.Name = "lblTemperaturEintritt";
            lblTemperaturEintritt.PhysicalQuantityType = PhysicalQuantityType.Temperature;
            lblTemperaturEintritt.Size = new Size(173, 16);
            lblTemperaturEintritt.TabIndex = 20;
            lblTemperaturEintritt.Text = "Temperatur [°C]:";
            // 
            // cbAlternativeFeuchte
            // 
            cbAlternativeFeuchte.DropDownStyle = ComboBoxStyle.DropDownList;
            cbAlternativeFeuchte.Font = new Font("Microsoft Sans Serif", 9.75F);
            cbAlternativeFeuchte.FormattingEnabled = true;
            cbAlternativeFeuchte.Location = new Point(8, 93);
            cbAlternativeFeuchte.Margin = new Padding(4);
            cbAlternativeFeuchte.Name = "cbAlternativeFeuchte";
            cbAlternativeFeuchte.Size = new Size(173, 24);
            cbAlternativeFeuchte.TabIndex = 38;
            // 
            // lblProduktControlDummy
            // 
            lblProduktControlDummy.Location = new Point(524, 203);
            lblProduktControlDummy.Name = "lblProduktControlDummy";
            lblProduktControlDummy.Size = new Size(2, 2);
            lblProduktControlDummy.TabIndex = 2;
            lblProduktControlDummy.Visible = false;
            // 
            // txtUmgebungsdruck
            // 
            txtUmgebungsdruck.Font = new Font("Microsoft Sans Serif", 9.75F);
            txtUmgebungsdruck.Location = new Point(172, 49);
            txtUmgebungsdruck.Margin = new Padding(4);
            txtUmgebungsdruck.MaxValue = 1500D;
            txtUmgebungsdruck.MinValue = 500D;
            txtUmgebungsdruck.Name = "txtUmgebungsdruck";
            txtUmgebungsdruck.PhysicalQuantityType = PhysicalQuantityType.AirPressure;
            txtUmgebungsdruck.Precision = 2;
            txtUmgebungsdruck.Size = new Size(68, 22);
            txtUmgebungsdruck.TabIndex = 6;
            txtUmgebungsdruck.Value = 0D;
            txtUmgebungsdruck.ValueOrNull = 0D;
            // 
            // txtLevel
            // 
            txtLevel.Font = new Font("Microsoft Sans Serif", 9.75F);
            txtLevel.Location = new Point(172, 17);
            txtLevel.Margin = new Padding(4);
            txtLevel.MaxValue = 4666D;
            txtLevel.MinValue = -4425D;
            txtLevel.Name = "txtLevel";
            txtLevel.PhysicalQuantityType = PhysicalQuantityType.HeightAboveSeaLevel;
            txtLevel.Precision = 0;
            txtLevel.Size = new Size(68, 22);
            txtLevel.TabIndex = 5;
            txtLevel.Value = 0D;
            txtLevel.ValueOrNull = 0D;
            // 
            // lblUmgebungsdruck
            // 
            lblUmgebungsdruck.AutoEllipsis = true;
            lblUmgebungsdruck.Font = new Font("Microsoft Sans Serif", 9.75F);
            lblUmgebungsdruck.HideColonSuffix = true;
            lblUmgebungsdruck.ImeMode = ImeMode.NoControl;
            lblUmgebungsdruck.Location = new Point(11, 52);
            lblUmgebungsdruck.Margin = new Padding(4, 0, 4, 0);
            lblUmgebungsdruck.Name = "lblUmgebungsdruck";
            lblUmgebungsdruck.PhysicalQuantityType = PhysicalQuantityType.AirPressure;
            lblUmgebungsdruck.Size = new Size(160, 16);
            lblUmgebungsdruck.TabIndex = 31;
            lblUmgebungsdruck.Text = "Druck [hPa]";
            // 
            // lblLevel
            // 
            lblLevel.AutoEllipsis = true;
            lblLevel.Font = new Font("Microsoft Sans Serif", 9.75F);
            lblLevel.HideColonSuffix = true;
            lblLevel.ImeMode = ImeMode.NoControl;
            lblLevel.Location = new Point(11, 20);
            lblLevel.Margin = new Padding(4, 0, 4, 0);
            lblLevel.Name = "lblLevel";
            lblLevel.PhysicalQuantityType = PhysicalQuantityType.HeightAboveSeaLevel;
            lblLevel.Size = new Size(147, 16);
            lblLevel.TabIndex = 31;
            lblLevel.Text = "Höhe über Meer [m]";
            // 
            // groupBoxErgebnis
            // 
            groupBoxErgebnis.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            groupBoxErgebnis.Controls.Add(pictureBoxErpErfüllt);
            groupBoxErgebnis.Controls.Add(lblInfosLink);
            groupBoxErgebnis.Controls.Add(lblEffizienzWert);
            groupBoxErgebnis.Controls.Add(lblEffizienz);
            groupBoxErgebnis.Controls.Add(ergebnisControlFall1);
            groupBoxErgebnis.Controls.Add(txtHinweisFall2);
            groupBoxErgebnis.Controls.Add(txtHinweisFall1);
            groupBoxErgebnis.Controls.Add(buttonWeitereErgebnisse);
            groupBoxErgebnis.Controls.Add(buttonHinweiseAnzeigen);
            groupBoxErgebnis.Controls.Add(lblHinweise);
            groupBoxErgebnis.Controls.Add(ergebnisControlFall2);
            groupBoxErgebnis.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold);
            groupBoxErgebnis.Location = new Point(2, 404);
            groupBoxErgebnis.Margin = new Padding(4);
            groupBoxErgebnis.Name = "groupBoxErgebnis";
            groupBoxErgebnis.Padding = new Padding(4);
            groupBoxErgebnis.Size = new Size(515, 415);
            groupBoxErgebnis.TabIndex = 95;
            groupBoxErgebnis.TabStop = false;
            groupBoxErgebnis.Text = "Resultat";
            // 
            // pictureBoxErpErfüllt
            // 
            pictureBoxErpErfüllt.BackColor = Color.Transparent;
            pictureBoxErpErfüllt.ErrorImage = Resources.Succeeded;
            pictureBoxErpErfüllt.Image = Resources.Succeeded;
            pictureBoxErpErfüllt.InitialImage = Resources.Succeeded;
            pictureBoxErpErfüllt.Location = new Point(393, 24);
            pictureBoxErpErfüllt.Margin = new Padding(0);
            pictureBoxErpErfüllt.Name = "pictureBoxErpErfüllt";
            pictureBoxErpErfüllt.Size = new Size(16, 16);
            pictureBoxErpErfüllt.SizeMode = PictureBoxSizeMode.CenterImage;
            pictureBoxErpErfüllt.TabIndex = 46;
            pictureBoxErpErfüllt.TabStop = false;
            pictureBoxErpErfüllt.Visible = false;
            // 
            // lblInfosLink
            // 
            lblInfosLink.AutoSize = true;
            lblInfosLink.BackColor = Color.Red;
            lblInfosLink.Cursor = Cursors.Hand;
            lblInfosLink.Font = new Font("Microsoft Sans Serif", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lblInfosLink.ForeColor = Color.Blue;
            lblInfosLink.ImeMode = ImeMode.NoControl;
            lblInfosLink.Location = new Point(473, 27);
            lblInfosLink.Name = "lblInfosLink";
            lblInfosLink.Size = new Size(26, 12);
            lblInfosLink.TabIndex = 41;
            lblInfosLink.Text = "Infos";
            lblInfosLink.Click += lblInfosLink_Click;
            // 
            // lblEffizienzWert
            // 
            lblEffizienzWert.AutoSize = true;
            lblEffizienzWert.BackColor = Color.Yellow;
            lblEffizienzWert.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold);
            lblEffizienzWert.ImeMode = ImeMode.NoControl;
            lblEffizienzWert.Location = new Point(301, 24);
            lblEffizienzWert.Margin = new Padding(4, 0, 4, 0);
            lblEffizienzWert.Name = "lblEffizienzWert";
            lblEffizienzWert.Size = new Size(88, 16);
            lblEffizienzWert.TabIndex = 20;
            lblEffizienzWert.Text = "Hintergrund";
            lblEffizienzWert.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblEffizienz
            // 
            lblEffizienz.BackColor = Color.Yellow;
            lblEffizienz.BorderStyle = BorderStyle.FixedSingle;
            lblEffizienz.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold);
            lblEffizienz.ImeMode = ImeMode.NoControl;
            lblEffizienz.Location = new Point(9, 22);
            lblEffizienz.Margin = new Padding(4, 0, 4, 0);
            lblEffizienz.Name = "lblEffizienz";
            lblEffizienz.Size = new Size(496, 20);
            lblEffizienz.TabIndex = 40;
            lblEffizienz.Text = "ERP";
            lblEffizienz.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ergebnisControlFall1
            // 
            ergebnisControlFall1.BackColor = Color.Transparent;
            ergebnisControlFall1.Location = new Point(183, 46);
            ergebnisControlFall1.Margin = new Padding(4);
            ergebnisControlFall1.Name = "ergebnisControlFall1";
            ergebnisControlFall1.Size = new Size(152, 258);
            ergebnisControlFall1.TabIndex = 39;
            // 
            // txtHinweisFall2
            // 
            txtHinweisFall2.BackColor = SystemColors.Control;
            txtHinweisFall2.Font = new Font("Microsoft Sans Serif", 9.75F);
            txtHinweisFall2.Location = new Point(358, 309);
            txtHinweisFall2.Multiline = true;
            txtHinweisFall2.Name = "txtHinweisFall2";
            txtHinweisFall2.ReadOnly = true;
            txtHinweisFall2.ScrollBars = ScrollBars.Vertical;
            txtHinweisFall2.Size = new Size(145, 45);
            txtHinweisFall2.TabIndex = 38;
            txtHinweisFall2.TabStop = false;
            // 
            // txtHinweisFall1
            // 
            txtHinweisFall1.BackColor = SystemColors.Control;
            txtHinweisFall1.Font = new Font("Microsoft Sans Serif", 9.75F);
            txtHinweisFall1.Location = new Point(185, 309);
            txtHinweisFall1.Multiline = true;
            txtHinweisFall1.Name = "txtHinweisFall1";
            txtHinweisFall1.ReadOnly = true;
            txtHinweisFall1.ScrollBars = ScrollBars.Vertical;
            txtHinweisFall1.Size = new Size(146, 45);
            txtHinweisFall1.TabIndex = 38;
            txtHinweisFall1.TabStop = false;
            // 
            // buttonWeitereErgebnisse
            // 
            buttonWeitereErgebnisse.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            buttonWeitereErgebnisse.ImeMode = ImeMode.NoControl;
            buttonWeitereErgebnisse.Location = new Point(92, 309);
            buttonWeitereErgebnisse.Margin = new Padding(0);
            buttonWeitereErgebnisse.Name = "buttonWeitereErgebnisse";
            buttonWeitereErgebnisse.Size = new Size(40, 40);
            buttonWeitereErgebnisse.TabIndex = 37;
            buttonWeitereErgebnisse.Text = "...";
            buttonWeitereErgebnisse.UseVisualStyleBackColor = true;
            buttonWeitereErgebnisse.Visible = false;
            buttonWeitereErgebnisse.Click += buttonWeitereErgebnisse_Click;
            // 
            // buttonHinweiseAnzeigen
            // 
            buttonHinweiseAnzeigen.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            buttonHinweiseAnzeigen.ImeMode = ImeMode.NoControl;
            buttonHinweiseAnzeigen.Location = new Point(133, 309);
            buttonHinweiseAnzeigen.Margin = new Padding(0);
            buttonHinweiseAnzeigen.Name = "buttonHinweiseAnzeigen";
            buttonHinweiseAnzeigen.Size = new Size(40, 40);
            buttonHinweiseAnzeigen.TabIndex = 37;
            buttonHinweiseAnzeigen.UseVisualStyleBackColor = true;
            buttonHinweiseAnzeigen.Visible = false;
            buttonHinweiseAnzeigen.Click += buttonHinweiseAnzeigen_Click;
            // 
            // lblHinweise
            // 
            lblHinweise.AutoSize = true;
            lblHinweise.Font = new Font("Microsoft Sans Serif", 9.75F);
            lblHinweise.ImeMode = ImeMode.NoControl;
            lblHinweise.Location = new Point(8, 309);
            lblHinweise.Margin = new Padding(4, 0, 4, 0);
            lblHinweise.Name = "lblHinweise";
            lblHinweise.Size = new Size(66, 16);
            lblHinweise.TabIndex = 24;
            lblHinweise.Text = "Hinweise:";
            // 
            // ergebnisControlFall2
            // 
            ergebnisControlFall2.BackColor = Color.Transparent;
            ergebnisControlFall2.Location = new Point(356, 46);
            ergebnisControlFall2.Margin = new Padding(6, 5, 6, 5);
            ergebnisControlFall2.Name = "ergebnisControlFall2";
            ergebnisControlFall2.Size = new Size(152, 258);
            ergebnisControlFall2.TabIndex = 39;
            // 
            // groupBoxProdukt
            // 
            groupBoxProdukt.Controls.Add(cbProdukt);
            groupBoxProdukt.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold);
            groupBoxProdukt.Location = new Point(524, 107);
            groupBoxProdukt.Name = "groupBoxProdukt";
            groupBoxProdukt.Size = new Size(260, 90);
            groupBoxProdukt.TabIndex = 98;
            groupBoxProdukt.TabStop = false;
            groupBoxProdukt.Text = "Produkt";
            // 
            // cbProdukt
            // 
            cbProdukt.DropDownStyle = ComboBoxStyle.DropDownList;
            cbProdukt.FlatStyle = FlatStyle.Flat;
            cbProdukt.Font = new Font("Microsoft Sans Serif", 9.75F);
            cbProdukt.FormattingEnabled = true;
            cbProdukt.Location = new Point(13, 38);
            cbProdukt.Margin = new Padding(4);
            cbProdukt.Name = "cbProdukt";
            cbProdukt.Size = new Size(232, 24);
            cbProdukt.TabIndex = 32;
            // 
            // groupBoxUmgebung
            // 
            groupBoxUmgebung.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBoxUmgebung.Controls.Add(lblUmgebungsdruck);
            groupBoxUmgebung.Controls.Add(lblLevel);
            groupBoxUmgebung.Controls.Add(txtDifferenzDruck);
            groupBoxUmgebung.Controls.Add(txtUmgebungsdruck);
            groupBoxUmgebung.Controls.Add(txtLevel);
            groupBoxUmgebung.Controls.Add(lblDifferenzDruck);
            groupBoxUmgebung.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold);
            groupBoxUmgebung.Location = new Point(790, 107);
            groupBoxUmgebung.Name = "groupBoxUmgebung";
            groupBoxUmgebung.Size = new Size(510, 90);
            groupBoxUmgebung.TabIndex = 99;
            groupBoxUmgebung.TabStop = false;
            groupBoxUmgebung.Text = "Umgebung";
            // 
            // txtDifferenzDruck
            // 
            txtDifferenzDruck.Font = new Font("Microsoft Sans Serif", 9.75F);
            txtDifferenzDruck.Location = new Point(435, 17);
            txtDifferenzDruck.Margin = new Padding(4);
            txtDifferenzDruck.MaxValue = 30000D;
            txtDifferenzDruck.MinValue = 0D;
            txtDifferenzDruck.Name = "txtDifferenzDruck";
            txtDifferenzDruck.PhysicalQuantityType = PhysicalQuantityType.PressureDifference;
            txtDifferenzDruck.Precision = 0;
            txtDifferenzDruck.Size = new Size(68, 22);
            txtDifferenzDruck.TabIndex = 5;
            txtDifferenzDruck.Value = 0D;
            txtDifferenzDruck.ValueOrNull = 0D;
            // 
            // lblDifferenzDruck
            // 
            lblDifferenzDruck.AutoEllipsis = true;
            lblDifferenzDruck.Font = new Font("Microsoft Sans Serif", 9.75F);
            lblDifferenzDruck.HideColonSuffix = true;
            lblDifferenzDruck.ImeMode = ImeMode.NoControl;
            lblDifferenzDruck.Location = new Point(248, 20);
            lblDifferenzDruck.Margin = new Padding(4, 0, 4, 0);
            lblDifferenzDruck.Name = "lblDifferenzDruck";
            lblDifferenzDruck.PhysicalQuantityType = PhysicalQuantityType.PressureDifference;
            lblDifferenzDruck.Size = new Size(189, 16);
            lblDifferenzDruck.TabIndex = 31;
            lblDifferenzDruck.Text = "Differenzdruck Δp22-11 [Pa]";
            // 
            // frmMain
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new Size(1304, 820);
            Controls.Add(lblProduktControlDummy);
            Controls.Add(toolStrip);
            Controls.Add(groupBoxEintritt);
            Controls.Add(groupBoxUmgebung);
            Controls.Add(groupBoxProjekt);
            Controls.Add(groupBoxProdukt);
            Controls.Add(groupBoxAustritt);
            Controls.Add(groupBoxErgebnis);
            Font = new Font("Microsoft Sans Serif", 9.75F);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Margin = new Padding(4);
            MinimumSize = new Size(1320, 858);
            Name = "frmMain";
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Plattentauscher";
            contextMenuStripBaureihe.ResumeLayout(false);
            contextMenuStripMethode.ResumeLayout(false);
            groupBoxProjekt.ResumeLayout(false);
            groupBoxProjekt.PerformLayout();
            toolStrip.ResumeLayout(false);
            toolStrip.PerformLayout();
            groupBoxAustritt.ResumeLayout(false);
            groupBoxEintritt.ResumeLayout(false);
            groupBoxEintritt.PerformLayout();
            groupBoxErgebnis.ResumeLayout(false);
            groupBoxErgebnis.PerformLayout();
            ((ISupportInitialize)pictureBoxErpErfüllt).EndInit();
            groupBoxProdukt.ResumeLayout(false);
            groupBoxUmgebung.ResumeLayout(false);
            groupBoxUmgebung.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Entry of the flow box: a flow type with a text id and the unit shown in brackets. Unit
        /// can be set so a unit system change can update the text without new entries.
        /// </summary>
        internal sealed class StromEintrag : TypedComboBoxEintrag<AllgemeineTypen.VolumenstromTyp>
        {
            public string Unit { get; set; }

            public StromEintrag(string textId, string unit, AllgemeineTypen.VolumenstromTyp berechnungsMethode)
                : base(textId, berechnungsMethode, false)
            {
                Unit = unit;
            }

            public override string ToString()
            {
                StringBuilder result = new StringBuilder(TextService.Get(TextId));
                result.Append(" [");
                result.Append(Unit);
                result.Append("]");
                return result.ToString();
            }
        }

        /// <summary>
        /// Entry of the humidity box; its text shows "%" for relative humidity and the current
        /// temperature unit for wet-bulb input, read from the unit manager each time the text is
        /// built.
        /// </summary>
        internal sealed class AlternativeFeuchteEintrag : TypedComboBoxEintrag<AlternativeHumidityInputType>
        {
            private readonly UnitSystemManager m_UnitSystemManager;

            public AlternativeFeuchteEintrag(UnitSystemManager unitSystemManager, AlternativeHumidityInputType wert)
                : base(null, wert, false)
            {
                m_UnitSystemManager = unitSystemManager;
            }

            public override string ToString()
            {
                string altFeuchteText = UIUtilities.HoleAlternativeFeuchteText(LuftStromSeite.Eintritt, TypedValue);

                string eingabeEinheit = "%";
                if (TypedValue == AlternativeHumidityInputType.WetBulbTemperature)
                {
                    eingabeEinheit = m_UnitSystemManager.GetUnit(PhysicalQuantityType.Temperature);
                }

                StringBuilder result = new StringBuilder(altFeuchteText);
                result.Append(" [");
                result.Append(eingabeEinheit);
                result.Append("]");
                return result.ToString();
            }
        }

        /// <summary>
        /// Entry of the product box, holding the product type id.
        /// </summary>
        internal sealed class ProduktEintrag : TypedComboBoxEintrag<string>
        {
            public ProduktEintrag(string textId, string produktTypId)
                : base(textId, produktTypId, false)
            {
            }
        }

        /// <summary>
        /// Entry of the device-type box. The parameterless constructor builds the placeholder,
        /// which has no row and returns null as exchanger.
        /// </summary>
        internal sealed class GerätetypEintrag
        {
            private KundentypenRow m_Row;
            private TauscherWrapper m_Tauscher;

            public GerätetypEintrag(KundentypenRow row, TauscherWrapper tauscher)
            {
                m_Row = row;
                m_Tauscher = tauscher;
            }

            public GerätetypEintrag()
            {
            }

            public bool IstGerätetyp
            {
                get { return m_Row != null; }
            }

            public string Name
            {
                get
                {
                    if (!IstGerätetyp)
                    {
                        return TextService.Get("Allgemein.KeinGerätetyp");
                    }
                    return m_Row.KUNDTYP;
                }
            }

            public object Tauscher
            {
                get
                {
                    if (m_Tauscher != null)
                    {
                        return m_Tauscher.Tauscher;
                    }
                    return null;
                }
            }

            public override string ToString()
            {
                return Name;
            }
        }

        /// <summary>
        /// Entry of the customer box wrapping a customer data row. Without a row it is the
        /// placeholder: its id is an empty string and its name the "no customer" text.
        /// </summary>
        internal sealed class KundenEintrag
        {
            private DataRow m_Row;

            public KundenEintrag(DataRow row)
            {
                m_Row = row;
            }

            public KundenEintrag()
            {
                m_Row = null;
            }

            public DataRow KundenRow
            {
                get { return m_Row; }
            }

            public bool IstKeinKunde
            {
                get { return m_Row == null; }
            }

            public string KD_KENNER
            {
                get
                {
                    if (IstKeinKunde)
                    {
                        return "";
                    }
                    return (string)m_Row["KD_KENNER"];
                }
            }

            public string KUNDE
            {
                get
                {
                    if (IstKeinKunde)
                    {
                        return TextService.Get("Allgemein.KeinKunde");
                    }
                    return (string)m_Row["KUNDE"];
                }
            }

            public override string ToString()
            {
                return KUNDE;
            }
        }
    }
}
