/*
 * Main window of the exchanger design tool. It keeps two parameter sets, m_Fall1Tauscher and
 * m_Fall2Tauscher, which the shared inputs (height, pressures, flow type) and the inlet controls
 * write into. WerteBerechnen pushes them into the loaded product with SchreibeTauscherParameter
 * and asks the product control to calculate; results come back through ErgebnisseChanged into
 * AktualisiereAustritt and AktualisiereErgebnis. Products are created once per product id and
 * cached in m_GeladeneProdukte. LadeProdukt detaches the old product, attaches the cached or new
 * one, and resets the inputs, while m_InLoading makes the value handlers return early. Around
 * programmatic ComboBox refills the change handlers are detached, so a refill neither reloads a
 * product nor recalculates.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.Linq;
using CalvoNor.Net.TextEditor;
using CalvoNor.Net.DatenExport;
using CalvoNor.Net.KonstantenErmittlung;

#endregion

namespace CalvoNor.Net
{
	internal class frmMain : WinpolyForm, IInputContainer, IProduktContext, IUnitSystemMangerSupport
	{
		#region Fields

		/// <summary>
		/// Preferred minimum window size. It is used only when the screen's working area is at
		/// least this large and no debugger is attached. FrmMain_SizeChanged also uses it as the
		/// threshold below which scrolling is turned on.
		/// </summary>
		private static readonly Size m_DefaultMinimumSize = new Size(1320, 858);

		/// <summary>
		/// Fallback minimum for working areas smaller than 1320×858 or while debugging. It equals
		/// the MinimumSize set in InitializeComponent, so the window never goes below 800×600.
		/// </summary>
		private static readonly Size m_MinimumSizeOnSmallScreens = new Size(800, 600);

		/// <summary>
		/// Control of the current product. It is null from EntladeProdukt until LadeProdukt has
		/// attached the next control, and most readers check it for null before use.
		/// </summary>
		private IProduktControl m_ProduktControl;

		/// <summary>
		/// Product currently shown in this window. When set, it is one of the values cached in
		/// m_GeladeneProdukte, so switching back to a product reuses this object and its control.
		/// </summary>
		private IProdukt m_Produkt;

		/// <summary>
		/// Project data object shared for the window's lifetime: it is passed to each product's
		/// Initialize and to the project panel's Reset, and it carries the selected customer id
		/// (KundenID).
		/// </summary>
		private readonly ProjektDaten m_ProjektDaten;

		/// <summary>
		/// Products already created in this window, keyed by product id. It is created on the first
		/// load; entries are never removed, so each product type is initialized at most once per
		/// window.
		/// </summary>
		private Dictionary<string, IProdukt> m_GeladeneProdukte;

		/// <summary>
		/// Caption labels of the result rows in groupBoxErgebnis, one per displayed row.
		/// ManageErgebnisLabels keeps the count equal to the row count and LayoutErgebnisLabels
		/// addresses them by row index.
		/// </summary>
		private readonly List<NumberLabel> m_ErgebnisLabels;

		/// <summary>
		/// Number taken from Program.NextFormId; AktualisiereTitel appends it in parentheses when
		/// it is greater than zero.
		/// </summary>
		private readonly int m_FormId;

		/// <summary>
		/// Startup arguments stored by the constructor and used once in OnLoad. A non-empty file
		/// path takes precedence over product id and category.
		/// </summary>
		private readonly string m_LoadProduktTypeId;

		private readonly ProduktKategorie? m_LoadProduktKategorie;

		private readonly string m_LoadZuÖffnendeDatei;

		/// <summary>
		/// Last folder chosen in this window's save dialog; null until the first save, in which
		/// case HolePfad is also given the configured save path.
		/// </summary>
		private string m_LetzterSpeicherpfad;

		/// <summary>
		/// Last folder chosen in this window's open dialog, handled like m_LetzterSpeicherpfad.
		/// </summary>
		private string m_LetzterÖffnenpfad;

		/// <summary>
		/// True while LadeProdukt runs. The height, pressure and differential pressure handlers and
		/// the product property handler return early while it is set, so values written into the
		/// controls during loading are not copied back or cleared.
		/// </summary>
		private bool m_InLoading;

		/// <summary>
		/// Parameters of case 1. The environment inputs write both cases; LeseTauscherParameter
		/// fills this object from the product and SchreibeTauscherParameter hands it to the product
		/// before each calculation.
		/// </summary>
		private readonly TauscherParameter m_Fall1Tauscher;

		private readonly TauscherParameter m_Fall2Tauscher;

		/// <summary>
		/// Updater shared through Program. Its download events can come from another thread, so its
		/// handlers only queue AktualisiereTitel with BeginInvoke.
		/// </summary>
		private readonly AppUpdater m_AppUpdater;

		private readonly DokumentenDrucker m_Drucker;

		/// <summary>
		/// Top of both result controls while the efficiency header is shown; m_ErgebnisKopfzeileTop
		/// is used while it is hidden.
		/// </summary>
		private readonly int m_ErgebnisControlDefaultTop = 46;

		private readonly int m_ErgebnisKopfzeileTop = 22;

		/// <summary>
		/// Unit system manager of this window, created from the global unit system. Its
		/// PropertyChanged events for UnitSystem and AlternativeHumidityInputType drive the refresh
		/// of units, captions and results.
		/// </summary>
		private readonly LocalUnitSystemManager m_LocalUnitSystemManager;

		/// <summary>
		/// Mode fixed at construction. It selects the product list, whether the efficiency header
		/// appears, and the mode passed on to new windows and the data export.
		/// </summary>
		private readonly EnvironmentMode m_EnvironmentMode;

		private IContainer components = null;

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

		private Label lblErpEffizienz;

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

		private PictureBox pictureBoxErpErfüllt;

		private Label lblInfosLink;

		private ToolStripMenuItem programmUpdateToolStripMenuItem;

		private RadioButton optProduktOption2;

		private RadioButton optProduktOption1;

		private PictureBox pictureBoxProduktInfos;

		private Label lblHKlasseNorm;

		private Label lblErpNorm;

		private Label lblHKlasseEffizienz;

		private Label lblEffizienz;

		private ToolStripSeparator toolStripModusSeparator;

		private ToolStripMenuItem AHRIModusToolStripMenuItem;

		private ToolStripMenuItem standardToolStripMenuItem;

		#endregion

		#region Events

		/// <summary>
		/// Raised after a customer choice, a changed database path or a database update has rebuilt
		/// the device type list.
		/// </summary>
		public event EventHandler GerätetypenAktualisiert;

		/// <summary>
		/// Raised after the settings dialog changed the database path and after a database update.
		/// </summary>
		public event EventHandler EinstellungenGeändert;

		/// <summary>
		/// Raised at the end of ApplyTexts, after all texts of this window were refreshed.
		/// </summary>
		public event EventHandler TexteAngepasst;

		#endregion

		#region Properties

		public int FormularId
		{
			get { return m_FormId; }
		}

		public bool InLoading
		{
			get { return m_InLoading; }
		}

        public EnvironmentMode EnvironmentMode
        {
            get { return m_EnvironmentMode; }
        }

        #endregion

		#region IInputContainer members...

		/// <summary>
		/// Returns the first missing input of a case. A message from the case's inlet control wins;
		/// only if it gives none are height, ambient pressure and differential pressure checked, in
		/// that order, by empty text. Example: inlet complete, height filled, pressure and
		/// differential pressure empty gives the pressure message. With every field filled the
		/// result is null.
		/// </summary>
		public FehlerMeldung HoleFehlendeEingabeMeldung(Fall fall)
		{
			string meldungId;

			if (fall == Fall.Fall1)
			{
				meldungId = eintrittControlFall1.HoleFehlendeEingabeMeldungId();
			}
			else
			{
				meldungId = eintrittControlFall2.HoleFehlendeEingabeMeldungId();
			}

			if (String.IsNullOrEmpty(meldungId))
			{
				if (String.IsNullOrEmpty(this.txtLevel.Text))
				{
					meldungId = "Allgemein.Eingabefehler.HöheÜberMeerNichtVorhanden";
				}
				else if (String.IsNullOrEmpty(this.txtUmgebungsdruck.Text))
				{
					meldungId = "Allgemein.Eingabefehler.UmgebungsdruckNichtVorhanden";
				}
				else if (String.IsNullOrEmpty(this.txtDifferenzDruck.Text))
				{
					meldungId = "Allgemein.Eingabefehler.DifferenzdruckNichtVorhanden";
				}
			}

			if (String.IsNullOrEmpty(meldungId) == false)
			{
				return new FehlerMeldung(meldungId);
			}

			return null;
		}

		/// <summary>
		/// Refreshes one case's outlet display. Without a product control the case counts as
		/// failed, so the outlet control gets false together with the current flow type.
		/// </summary>
		public void AktualisiereAustritt(Fall fall)
		{
			var istErfolgreich = false;

			if (m_ProduktControl != null)
			{
				istErfolgreich = fall == Fall.Fall2 ? m_ProduktControl.IstFall2Erfolgreich : m_ProduktControl.IstFall1Erfolgreich;
			}

			if (fall == Fall.Fall2)
			{
				this.austrittControlFall2.AktualisiereAnzeige(istErfolgreich, this.VolumenstromTyp);
			}
			else
			{
				this.austrittControlFall1.AktualisiereAnzeige(istErfolgreich, this.VolumenstromTyp);
			}
		}

		/// <summary>
		/// Header and the 'more results' button are refreshed only while a product control exists.
		/// Only Fall1 and Fall2 update a result control; the notes box is set for any value, and
		/// any value other than Fall1 writes into case 2's box.
		/// </summary>
		private void AktualisiereErgebnis(Fall fall)
		{
			if (m_ProduktControl != null)
			{
				AktualisiereErgebnisKopfzeile();
				SetzeSichtbarkeitVonWeitereErgebnisseAnzeigen();
			}

			var istErfolgreich = false;

			if (m_ProduktControl != null)
			{
				istErfolgreich = fall == Fall.Fall2 ? m_ProduktControl.IstFall2Erfolgreich : m_ProduktControl.IstFall1Erfolgreich;
			}

			if (fall == Fall.Fall2)
			{
				ergebnisControlFall2.AktualisiereAnzeige(istErfolgreich);
			}
			else if (fall == Fall.Fall1)
			{
				ergebnisControlFall1.AktualisiereAnzeige(istErfolgreich);
			}

			SetzeHinweisText(fall);
		}

		/// <summary>
		/// Shows or hides the efficiency header above the results. Without header the labels are
		/// hidden and the result controls move up to 22. With header they sit at 46, and the values
		/// come from case 1 if it succeeded, else from case 2, else the texts are empty. Each norm
		/// label appears only when its value text is non-empty. Both branches relayout the rows,
		/// because the result controls' Top has changed.
		/// </summary>
		private void AktualisiereErgebnisKopfzeile()
		{
			if (this.IstMitKopfZeile() == false)
			{
				lblErpEffizienz.Visible = false;
				lblErpNorm.Visible = false;
				pictureBoxErpErfüllt.Visible = false;
				lblInfosLink.Visible = false;
				lblHKlasseEffizienz.Visible = false;
				lblHKlasseNorm.Visible = false;
				lblEffizienz.Visible = false;

				ergebnisControlFall1.Top = m_ErgebnisKopfzeileTop;
				ergebnisControlFall2.Top = ergebnisControlFall1.Top;

				AktualisiereErgebnisLayout();
			}
			else
			{
				lblEffizienz.Visible = true;
				lblHKlasseEffizienz.Visible = true;
				lblErpEffizienz.Visible = true;

				ergebnisControlFall1.Top = m_ErgebnisControlDefaultTop;
				ergebnisControlFall2.Top = ergebnisControlFall1.Top;

				// Stays null when neither case succeeded; pictureBoxErpErfüllt is then hidden
				// anyway because the efficiency text is empty.
				bool? erpErfüllt = null;

				if (m_ProduktControl.IstFall1Erfolgreich)
				{
					lblErpEffizienz.Text = UIUtilities.HoleErpEffizienzWert(m_Fall1Tauscher);
					erpErfüllt = m_Fall1Tauscher.Aussenluft.Ergebnis.IstErp2018Erfüllt;
				}
				else if (m_ProduktControl.IstFall2Erfolgreich)
				{
					lblErpEffizienz.Text = UIUtilities.HoleErpEffizienzWert(m_Fall2Tauscher);
					erpErfüllt = m_Fall2Tauscher.Aussenluft.Ergebnis.IstErp2018Erfüllt;
				}
				else
				{
					lblErpEffizienz.Text = "";
				}

				if (String.IsNullOrEmpty(lblErpEffizienz.Text))
				{
					lblErpNorm.Visible = false;
					pictureBoxErpErfüllt.Visible = false;
					lblInfosLink.Visible = false;
				}
				else
				{
					// The tick is shown only for a reported true; false and null hide it while the
					// value, norm label and info link stay visible.
					pictureBoxErpErfüllt.Visible = erpErfüllt == true;
					lblInfosLink.Visible = true;

					lblErpNorm.Text = "1253/2014:";
					lblErpNorm.Visible = true;
				}

				if (m_ProduktControl.IstFall1Erfolgreich)
				{
					lblHKlasseEffizienz.Text = UIUtilities.HoleHKlasseEffizienz(UnitSystemManager, m_Fall1Tauscher);
				}
				else if (m_ProduktControl.IstFall2Erfolgreich)
				{
					lblHKlasseEffizienz.Text = UIUtilities.HoleHKlasseEffizienz(UnitSystemManager, m_Fall2Tauscher);
				}
				else
				{
					lblHKlasseEffizienz.Text = "";
				}

				if (String.IsNullOrEmpty(lblHKlasseEffizienz.Text))
				{
					lblHKlasseNorm.Visible = false;
				}
				else
				{
					lblHKlasseNorm.Text = "EN13053:";
					lblHKlasseNorm.Visible = true;
				}

				AktualisiereErgebnisLayout();
			}
		}

		#endregion

		#region Minimumgröße des Fensters

		/// <summary>
		/// Chooses the minimum size for the screen the window is on, then shrinks the window to the
		/// working area. Example: a 1280×1024 working area is narrower than 1320, so the 800×600
		/// minimum applies and a 1304 pixel wide window is cut to 1280.
		/// </summary>
		private void UpdateMinimumSize()
		{
			Screen screen = Screen.FromControl(this);
			Rectangle area = screen.WorkingArea;

			if ((area.Width < m_DefaultMinimumSize.Width ||
				area.Height < m_DefaultMinimumSize.Height) ||
				Debugger.IsAttached)
			{
				MinimumSize = m_MinimumSizeOnSmallScreens;
			}
			else
			{
				MinimumSize = m_DefaultMinimumSize;
			}

			// Clamping comes after MinimumSize is set, because a Form does not go below its
			// MinimumSize and the smaller minimum is what allows the shrink.
			if (Width > area.Width)
			{
				Width = area.Width;
			}

			if (Height > area.Height)
			{
				Height = area.Height;
			}
		}

		#endregion

		#region IProduktSupport-Members...

		public IProdukt Produkt
		{
			get
			{
				return m_Produkt;
			}
		}

		public TauscherParameter Fall1Tauscher
		{
			get
			{
				return m_Fall1Tauscher;
			}
		}

		public TauscherParameter Fall2Tauscher
		{
			get
			{
				return m_Fall2Tauscher;
			}
		}

		#endregion
		
		/// <summary>
		/// Returns the device type database id only while the device type box is visible, enabled
		/// and not on index 0, which holds the 'no device type' entry; otherwise null.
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
		/// Renders the current product's exchanger printout into a string plus a hash value and
		/// wraps both with the current time. Without a product the result is null.
		/// </summary>
		public EingebettetesDokument ErzeugeEingebettetesDokument()
		{
			if (m_Produkt != null)
			{
				var drucker = m_Produkt.ErzeugeTauscherDrucker();

				string outputString;
				string hashValue;
				drucker.HoleStringVonBild(out outputString, out hashValue);

				return new EingebettetesDokument(DateTime.Now, outputString, hashValue);
			}

			return null;
		}

		#region IVolumenstromSupport Members

		/// <summary>
		/// Flow type chosen in cbStrom. While nothing is selected, for example during a refill,
		/// Massenstrom is returned.
		/// </summary>
		public CalvoNor.Net.AllgemeineTypen.VolumenstromTyp VolumenstromTyp
		{
			get
			{
				if (cbStrom.SelectedItem == null)
				{
					return CalvoNor.Net.AllgemeineTypen.VolumenstromTyp.Massenstrom;
				}

				return ((StromEintrag)cbStrom.SelectedItem).TypedValue;
			}
		}

		#endregion

		#region IProduktContext Members

		public UnitSystemManager UnitSystemManager
		{
			get
			{
				return this.m_LocalUnitSystemManager;
			}
		}

		/// <summary>
		/// Raised by ValidateTextBoxes before saving, printing, previewing and unit switching. A
		/// subscriber can set IsCanceled on the arguments.
		/// </summary>
		public event RequestValidationEventHandler RequestValidation;

        #endregion

        #region Konstruktoren

        /// <summary>
        /// Opens a window with the Gegenstrom product, category Enthalpie, in Standard mode.
        /// </summary>
        public frmMain() : this(
            GegenstromProduktBeschreibung.Instance.ProduktId,
            ProduktKategorie.Enthalpie, 
            EnvironmentMode.Standard)
		{
        }

        /// <summary>
        /// The order matters: the unit manager, project data and both parameter sets must exist
        /// before InitializeComponent and InitControls, because InitControls hands them to the
        /// inlet, outlet and result controls. No product is loaded here; that waits for OnLoad.
        /// </summary>
        public frmMain(string produktTypeId, ProduktKategorie? kategorie, EnvironmentMode environmentMode, string zuÖffnendeDatei = null)
		{
            m_EnvironmentMode = environmentMode;

            // Subscribed before any control uses the manager, so unit changes made later reach
            // this window.
            m_LocalUnitSystemManager = new LocalUnitSystemManager(AllgemeineParameter.GlobalUnitSystemManager.UnitSystem);
			m_LocalUnitSystemManager.PropertyChanged += m_LocalUnitSystemManager_PropertyChanged;

			KontantendateienListener.Instance.XmlDateiGeändert += Instance_XmlDateiGeändert;

			m_LoadProduktTypeId = produktTypeId;
			m_LoadProduktKategorie = kategorie;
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

			this.KeyPreview = true;

			this.InitializeComponent();

			this.cbProdukt.BackColor = UIUtilities.HoleEvbetoOrange();
			this.cbProdukt.ForeColor = Color.White;
			this.cbProdukt.Font = new Font(cbProdukt.Font, FontStyle.Bold);

			Int32 iTop = 0;
			Int32 iLeft = 0;

			// Restores the saved window position; if the saved string cannot be parsed, the
			// CenterScreen start position from InitializeComponent stays.
			var windowPos = AllgemeineParameter.Einstellungen.WindowPosition;

			if (UIUtilities.GetWindowStartupPlacementFromString(
					windowPos, out iLeft, out iTop))
			{
				this.StartPosition = FormStartPosition.Manual;

				this.Left = iLeft;
				this.Top = iTop;
			}

			// These toolbar handlers are wired here rather than in InitializeComponent. The
			// customer handler is already active when InitControls selects the first customer
			// entry, so that selection already runs it once.
			this.toolStripComboBoxKunden.SelectedIndexChanged += new EventHandler(this.toolStripComboBoxKunden_SelectedIndexChanged);
			this.toolStripComboBoxGerätetypen.SelectedIndexChanged += new EventHandler(this.toolStripComboBoxGerätetypen_SelectedIndexChanged);
			this.printPreviewToolStripButton.Click += new EventHandler(this.printPreviewToolStripButton_Click);
			this.printToolStripButton.Click += new EventHandler(this.printToolStripButton_Click);
			this.printPreviewAlteVersionToolStripButton.Click += new EventHandler(this.printPreviewAlteVersionToolStripButton_Click);
			this.saveToolStripButton.Click += new EventHandler(this.saveToolStripButton_Click);
			this.saveAsToolStripButton.Click += new EventHandler(this.saveAsToolStripButton_Click);
			this.openToolStripButton.Click += new EventHandler(this.openToolStripButton_Click);

			InitControls();

			AktualisiereLeistenTexte();

			AktualsiereGerätetypenComboBox();

			lblErpNorm.BackColor = UIUtilities.HoleEvbetoOrangeHell();
			lblErpEffizienz.BackColor = UIUtilities.HoleEvbetoOrangeHell();
			lblHKlasseNorm.BackColor = UIUtilities.HoleEvbetoOrangeHell();
			lblHKlasseEffizienz.BackColor = UIUtilities.HoleEvbetoOrangeHell();
			lblEffizienz.BackColor = UIUtilities.HoleEvbetoOrangeHell();
			pictureBoxErpErfüllt.BackColor = UIUtilities.HoleEvbetoOrangeHell();
			lblInfosLink.BackColor = UIUtilities.HoleEvbetoOrangeHell();
				
			if (this.DesignMode == false)
			{
				//Ist im Designer nicht möglich
				m_AppUpdater = Program.AppUpdater;
				m_AppUpdater.IsDownloadingChanged += m_AppUpdater_IsDownloadingChanged;
				m_AppUpdater.ProgressPercentageChanged += m_AppUpdater_ProgressPercentageChanged;

				AktualisiereTitel();
			}

			m_Drucker = new DokumentenDrucker(this);
			
			buttonWeitereErgebnisse.Image = Properties.Resources.Details.ToBitmap();

			AktualisiereEinheitenToolbarButtons();

			// The mode menu items are shown only when the special-user check in
			// AllgemeineParameter passes and the program was not started in AHRI mode. The item of
			// this window's own mode is disabled, since each item opens a new window of its mode.
			bool istModusMenüEinträgeAnzeigen = MitModusMenüpunkten();

			toolStripModusSeparator.Visible = istModusMenüEinträgeAnzeigen;
			AHRIModusToolStripMenuItem.Visible = istModusMenüEinträgeAnzeigen;
			standardToolStripMenuItem.Visible = istModusMenüEinträgeAnzeigen;

			if(istModusMenüEinträgeAnzeigen)
			{
				AHRIModusToolStripMenuItem.Click += AHRIModusToolStripMenuItem_Click;
				standardToolStripMenuItem.Click += StandardToolStripMenuItem_Click;

				AHRIModusToolStripMenuItem.Enabled = environmentMode != EnvironmentMode.AHRI;
                standardToolStripMenuItem.Enabled = environmentMode != EnvironmentMode.Standard;
			}

			// Layout, size and location handlers are attached last, after all controls and fields
			// they read exist.
			this.Load += this.FrmMain_Load;
			this.SizeChanged += FrmMain_SizeChanged;
			groupBoxProjekt.SizeChanged += GroupBoxProjekt_SizeChanged;
			groupBoxErgebnis.SizeChanged += GroupBoxErgebnis_SizeChanged;
			groupBoxUmgebung.SizeChanged += GroupBoxUmgebung_SizeChanged;
			LocationChanged += FrmMain_LocationChanged;
		}

		/// <summary>
		/// Moving to another screen can change the working area, so the minimum size is computed
		/// again.
		/// </summary>
		private void FrmMain_LocationChanged(object sender, EventArgs e)
		{
			UpdateMinimumSize();
		}

		private void Control_SizeChanged(object sender, EventArgs e)
		{
		}

		private void GroupBoxUmgebung_SizeChanged(object sender, EventArgs e)
		{
		}

		private void GroupBoxErgebnis_SizeChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Turns scrolling on while the window is smaller than 1320×858 in either direction and off
		/// otherwise, then stretches the groups and the product control to the client area.
		/// </summary>
		private void FrmMain_SizeChanged(object sender, EventArgs e)
		{
			var needAutoscroll = Width < m_DefaultMinimumSize.Width ||
				Height < m_DefaultMinimumSize.Height;

			if (needAutoscroll != AutoScroll)
			{
				//Neuen Autoscrollwert setzen
				AutoScroll = needAutoscroll;
			}

			ControlsLayouten();
		}

		/// <summary>
		/// Keeps the project panel filling the project group box whenever that box changes size.
		/// </summary>
		private void GroupBoxProjekt_SizeChanged(object sender, EventArgs e)
		{
			ProjektDatenControlLayouten();
		}

		#endregion

		#region Event-Delegates...

		/// <summary>
		/// Runs once: it unsubscribes itself, subscribes to language changes only outside the
		/// designer, and sets the minimum size for the screen the window starts on.
		/// </summary>
		private void FrmMain_Load(object sender, EventArgs e)
		{
			this.Load -= this.FrmMain_Load;

			if (!UIUtilities.IsDesignerHosted(this))
			{
				TextService.Instance.PropertyChanged += TextService_PropertyChanged;
			}

			UpdateMinimumSize();
		}

		/// <summary>
		/// True only when the special-user check passes and the program's startup mode is not AHRI.
		/// </summary>
		private static bool MitModusMenüpunkten()
		{
			var useAhriMode = AllgemeineParameter.IstEvbetoBenutzer() && 
				Program.GetStartupEnvironmentMode() != EnvironmentMode.AHRI;

			return useAhriMode;
		}

		/// <summary>
		/// Besides disposing the components, this detaches from KontantendateienListener and
		/// TextService, which are singletons and would otherwise keep calling into this window
		/// after it is gone.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			if (m_LocalUnitSystemManager != null)
			{
				m_LocalUnitSystemManager.Dispose();
				m_LocalUnitSystemManager.PropertyChanged -= m_LocalUnitSystemManager_PropertyChanged;
			}

			KontantendateienListener.Instance.XmlDateiGeändert -= Instance_XmlDateiGeändert;

			TextService.Instance.PropertyChanged -= TextService_PropertyChanged;

			base.Dispose(disposing);
		}

		/// <summary>
		/// Reacts to the window's unit manager. A humidity input change only updates captions. A
		/// unit system change gives every flow entry the unit of its type, redraws cbStrom,
		/// refreshes the humidity captions, notes of both cases, SI/IP buttons and result layout,
		/// and finally recalculates both cases.
		/// </summary>
		private void m_LocalUnitSystemManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "AlternativeHumidityInputType")
			{
				AktualisiereAlternativeFeuchteEingabeMethode();
			}
			else if (e.PropertyName == "UnitSystem")
			{
				//HINWEIS: Alle unterstützten Einheiten aktualisieren
				foreach (StromEintrag item in cbStrom.Items)
				{
					if (item.TypedValue == CalvoNor.Net.AllgemeineTypen.VolumenstromTyp.StandardVolumen)
					{
						item.Unit = m_LocalUnitSystemManager.GetUnit(PhysicalQuantityType.StandardAirVolume);
					}

					if (item.TypedValue == CalvoNor.Net.AllgemeineTypen.VolumenstromTyp.EffektivesVolumen)
					{
						item.Unit = m_LocalUnitSystemManager.GetUnit(PhysicalQuantityType.AirVolume);
					}

					if (item.TypedValue == CalvoNor.Net.AllgemeineTypen.VolumenstromTyp.NennVolumen)
					{
						item.Unit = m_LocalUnitSystemManager.GetUnit(PhysicalQuantityType.AirVolume);
					}

					if (item.TypedValue == CalvoNor.Net.AllgemeineTypen.VolumenstromTyp.Massenstrom)
					{
						item.Unit = m_LocalUnitSystemManager.GetUnit(PhysicalQuantityType.AirMass);
					}
				}

				// RefreshComboBox can raise SelectedValueChanged; with the handler detached,
				// redrawing the entries does not write flow types into the cases or start a
				// calculation.
				this.cbStrom.SelectedValueChanged -= cbStrom_SelectedValueChanged;

				UIUtilities.RefreshComboBox(this.cbStrom);

				this.cbStrom.SelectedValueChanged += cbStrom_SelectedValueChanged;

				AktualisiereAlternativeFeuchteEingabeMethode();

				FehlerMeldung letzteFehlerMeldungFall1;
				IEnumerable<Meldung> alleMeldungenFall1;
				bool istFall1Erfolgreich;
				FehlerMeldung letzteFehlerMeldungFall2;
				IEnumerable<Meldung> alleMeldungenFall2;
				bool istFall2Erfolgreich;

				letzteFehlerMeldungFall1 = null;
				alleMeldungenFall1 = null;
				istFall1Erfolgreich = false;
				letzteFehlerMeldungFall2 = null;
				alleMeldungenFall2 = null;
				istFall2Erfolgreich = false;

				if (m_ProduktControl != null)
				{
					letzteFehlerMeldungFall1 = m_ProduktControl.HoleAktuelleFehlerMeldung(Fall.Fall1);
					alleMeldungenFall1 = UIUtilities.HoleAlleMeldungen(m_ProduktControl, Fall.Fall1);
					istFall1Erfolgreich = m_ProduktControl.IstFall1Erfolgreich;

					letzteFehlerMeldungFall2 = m_ProduktControl.HoleAktuelleFehlerMeldung(Fall.Fall2);
					alleMeldungenFall2 = UIUtilities.HoleAlleMeldungen(m_ProduktControl, Fall.Fall2);
					istFall2Erfolgreich = m_ProduktControl.IstFall2Erfolgreich;
				}

				SetzeHinweisText(Fall.Fall1);
				SetzeHinweisText(Fall.Fall2);

				AktualisiereEinheitenToolbarButtons();
				AktualisiereErgebnis(Fall.Fall1);
				AktualisiereErgebnis(Fall.Fall2);
				AktualisiereErgebnisLayout();
				WerteBerechnen(Fall.undef);
			}
		}

		/// <summary>
		/// Exactly one of the two buttons is checked; any unit system whose id is not "IP" counts
		/// as SI.
		/// </summary>
		private void AktualisiereEinheitenToolbarButtons()
		{
			if (m_LocalUnitSystemManager.UnitSystem.Id == "IP")
			{
				this.toolStripButtonIP.CheckState = CheckState.Checked;
				this.toolStripButtonSI.CheckState = CheckState.Unchecked;
			}
			else
			{
				this.toolStripButtonIP.CheckState = CheckState.Unchecked;
				this.toolStripButtonSI.CheckState = CheckState.Checked;
			}
		}

		/// <summary>
		/// Applies the humidity input type to the captions. With wet bulb input the outlet humidity
		/// label gets the temperature quantity; with relative humidity its quantity is null and the
		/// AlternativeUnit "%" from InitializeComponent stays. Without a product the outlet is
		/// taken as AustrittsAngabeTyp.Normal.
		/// </summary>
		private void AktualisiereAlternativeFeuchteEingabeMethode()
		{
			AustrittsAngabeTyp austrittAngabeTyp = AustrittsAngabeTyp.Normal;

			if (m_Produkt != null)
			{
				austrittAngabeTyp = m_Produkt.AustrittsAngabeTyp;
			}

			var alternativeFeuchteTyp = m_LocalUnitSystemManager.AlternativeHumidityInputType;
			var ergebnisEinheitenTyp = alternativeFeuchteTyp != AlternativeHumidityInputType.RelativeHumidity ?
				(PhysicalQuantityType?)PhysicalQuantityType.Temperature : null;

			lblTemperaturEintritt.AlternativeBaseText = UIUtilities.HoleTemperaturBasisText(LuftStromSeite.Eintritt, alternativeFeuchteTyp, austrittAngabeTyp);
			lblRelFeuchteAustritt.PhysicalQuantityType = ergebnisEinheitenTyp;
			lblRelFeuchteAustritt.AlternativeBaseText = UIUtilities.HoleAlternativeFeuchteText(LuftStromSeite.Austritt, alternativeFeuchteTyp);
			lblTemperaturAustritt.AlternativeBaseText = UIUtilities.HoleTemperaturBasisText(LuftStromSeite.Austritt, alternativeFeuchteTyp, austrittAngabeTyp);

			// The humidity list is redrawn without its handler so the redraw does not write the
			// type back into the unit manager; afterwards the entry whose int value matches the
			// current type is selected.
			cbAlternativeFeuchte.SelectedValueChanged -= cbAlternativeFeuchte_SelectedValueChanged;

			UIUtilities.RefreshComboBox(cbAlternativeFeuchte);

			cbAlternativeFeuchte.SelectedValueChanged += cbAlternativeFeuchte_SelectedValueChanged;

			var alternativeFeuchteEintrag = UIUtilities.SucheComboBoxEintrag(cbAlternativeFeuchte, (int)(alternativeFeuchteTyp));
			cbAlternativeFeuchte.SelectedItem = alternativeFeuchteEintrag;
		}

		/// <summary>
		/// StandardVolumen gets its own caption and the standard air volume quantity; every other
		/// flow type, including Massenstrom, shows the volume caption with the air volume quantity.
		/// </summary>
		void AktualisiereVolumenstromAustritt()
		{
			if (this.VolumenstromTyp == CalvoNor.Net.AllgemeineTypen.VolumenstromTyp.StandardVolumen)
			{
				lblVolumenstromAustritt.AlternativeBaseText = TextService.Get("Plattentauscher.Ausdruck.StandardVolumen");
				lblVolumenstromAustritt.PhysicalQuantityType = PhysicalQuantityType.StandardAirVolume;
			}
			else
			{
				lblVolumenstromAustritt.AlternativeBaseText = TextService.Get("frmMain.lblVolumenstromAustritt.Text");
				lblVolumenstromAustritt.PhysicalQuantityType = PhysicalQuantityType.AirVolume;
			}
		}

		private void printPreviewAlteVersionToolStripButton_Click(object sender, EventArgs e)
		{
			this.m_Drucker.SeitenansichtVonAlterVersionAnzeigen();
		}

		/// <summary>
		/// Program.IsClosing can cancel the close; settings are saved only when it did not. A
		/// minimized window is skipped, because its Left and Top do not give a usable restore
		/// position.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);

			Program.IsClosing(this, e);

			if (e.Cancel)
			{
				return;
			}

			// Einstellungen speichern
			if (this.WindowState != FormWindowState.Minimized)
			{
				AllgemeineParameter.Einstellungen.WindowPosition = UIUtilities.GetWindowStartupPlacementAsString(Convert.ToInt32(Left, CultureInfo.InvariantCulture), Convert.ToInt32(Top, CultureInfo.InvariantCulture));
                AllgemeineParameter.Einstellungen.CultureID = TextService.Instance.CurrentLanguage.CultureId;
				AllgemeineParameter.Einstellungen.UnitSystemId = AllgemeineParameter.GlobalUnitSystemManager.UnitSystem.Id;
                Preferences.Serialize(AllgemeineParameter.Einstellungen);
			}
		}
		/// <summary>
		/// Detaches from the updater and from TextService.Refreshed, which OnLoad subscribed.
		/// </summary>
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
		/// F10, F11 and F12 open the text editor, the constant calculation and the data export only
		/// when the special-user check passes; an error during opening is shown as a message. F2
		/// clears the device type and reloads the current product with vorbelegenFürDebugging set,
		/// which fills its preset values. All handled keys return true so they go no further.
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
					var form = new frmKonstantenBerechnung();
					form.Show(this);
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
					var form = new frmDatenExport(this.m_EnvironmentMode);
					form.Show(this);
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

		#endregion

		#region Forminterne Events...

		/// <summary>
		/// Loads the file passed to the constructor, otherwise the startup product id and category,
		/// then recalculates both cases and sets the title. Refreshed is subscribed only now and
		/// removed in OnClosed.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			if (String.IsNullOrEmpty(m_LoadZuÖffnendeDatei))
			{
				LadeProdukt(m_LoadProduktTypeId, null, false, m_LoadProduktKategorie);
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
		/// Rebuilds the language list after the text service reloaded. The handler is off
		/// meanwhile, so selecting the current language again does not call ChangeLanguage.
		/// </summary>
		private void Instance_Refreshed(object sender, EventArgs e)
		{
			toolStripComboBoxSprachen.SelectedIndexChanged -= this.toolStripComboBoxSprachen_SelectedIndexChanged;

			toolStripComboBoxSprachen.Items.Clear();

			foreach (TextLanguage item in TextService.Instance.Languages)
			{
				toolStripComboBoxSprachen.Items.Add(item);
			}

			toolStripComboBoxSprachen.SelectedItem = TextService.Instance.CurrentLanguage;

			toolStripComboBoxSprachen.SelectedIndexChanged += this.toolStripComboBoxSprachen_SelectedIndexChanged;
		}

		/// <summary>
		/// The notes row depends on the result controls' bottoms and the group box height, so it is
		/// placed again on each resize.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			this.LayoutHinweisZeile();
		}

		/// <summary>
		/// After the base texts, the customer and device type lists are rebuilt from their own
		/// items so their ToString texts appear in the new language. Their handlers are detached,
		/// so the unchanged selection does not reload prices or a product. Relayout and
		/// recalculation happen only once the window handle exists; the title, toolbar texts, case
		/// captions and humidity and flow captions are refreshed always.
		/// </summary>
		protected override void ApplyTexts()
		{
			base.ApplyTexts();

			if (this.IsHandleCreated)
			{
				this.toolStripComboBoxKunden.SelectedIndexChanged -= this.toolStripComboBoxKunden_SelectedIndexChanged;
				this.RefreshToolComboBox(this.toolStripComboBoxKunden);
				this.toolStripComboBoxKunden.SelectedIndexChanged += this.toolStripComboBoxKunden_SelectedIndexChanged;

				this.toolStripComboBoxGerätetypen.SelectedIndexChanged -= this.toolStripComboBoxGerätetypen_SelectedIndexChanged;
				this.RefreshToolComboBox(this.toolStripComboBoxGerätetypen);
				this.toolStripComboBoxGerätetypen.SelectedIndexChanged += this.toolStripComboBoxGerätetypen_SelectedIndexChanged;

				AktualisiereErgebnisLayout();
				WerteBerechnen(Fall.undef);
			}

			AktualisiereTitel();
			AktualisiereLeistenTexte();
			this.AktualsiereToolButtons();
			this.AktalisiereSprachAuswahl();
			AktualisiereFallBezeichnungen();
			AktualisiereAlternativeFeuchteEingabeMethode();
			AktualisiereVolumenstromAustritt();

			if (this.TexteAngepasst != null)
			{
				TexteAngepasst(this, EventArgs.Empty);
			}
		}

		private void AktalisiereSprachAuswahl()
		{
			this.toolStripComboBoxSprachen.SelectedItem = TextService.Instance.CurrentLanguage;
		}

		/// <summary>
		/// Names of controls handed to the base class as excluded. Several of them get their text
		/// from code in this class, such as the header labels and the two product option buttons.
		/// </summary>
		public override List<string> GetExcludedControls()
		{
			var result = new List<string>();

			result.Add("groupBoxAbmessungen");
			result.Add("lblGrundtyp");
			result.Add("lblEffizienzWert");
			result.Add("buttonHinweiseAnzeigen");
			result.Add("buttonWeitereErgebnisse");
			result.Add("buttonMengeNachFall2");
			result.Add("lblTemperaturAustritt");

			result.Add("lblErpEffizienz");
			result.Add("lblErpNorm");
			result.Add("lblHKlasseEffizienz");
			result.Add("lblHKlasseNorm");
			result.Add("lblEffizienz");

			result.Add("optAN");
			result.Add("optCA");

			result.Add("optProduktOption1");
			result.Add("optProduktOption2");

			return result;
		}

		#endregion

		#region Controlevents

		/// <summary>
		/// The outlet caption is updated first, even during ApplyTexts. Otherwise the new flow type
		/// is written into both cases and the previous type is passed to both inlet controls before
		/// the layout is refreshed and both cases are recalculated.
		/// </summary>
		private void cbStrom_SelectedValueChanged(object sender, EventArgs e)
		{
			AktualisiereVolumenstromAustritt();

			if (InApplyTexts)
			{
				return;
			}

			var alt = m_Fall1Tauscher.StromTyp;
			var neu = ((StromEintrag)this.cbStrom.SelectedItem).TypedValue;

			m_Fall1Tauscher.StromTyp = neu;
			m_Fall2Tauscher.StromTyp = neu;

			eintrittControlFall1.SetzeVolumenstromTyp(alt);
			eintrittControlFall2.SetzeVolumenstromTyp(alt);

			AktualisiereErgebnisLayout();
			WerteBerechnen(Fall.undef);
		}

		/// <summary>
		/// Only stores the chosen type in the window's unit manager; its PropertyChanged handler
		/// then refreshes the captions.
		/// </summary>
		private void cbAlternativeFeuchte_SelectedValueChanged(object sender, EventArgs e)
		{
			var alternativeFeuchteEintrag = (AlternativeFeuchteEintrag)this.cbAlternativeFeuchte.SelectedItem;
			var alternativeFeuchteTyp = alternativeFeuchteEintrag.TypedValue;

			m_LocalUnitSystemManager.AlternativeHumidityInputType = alternativeFeuchteTyp;
		}

		/// <summary>
		/// An entry with its own product id loads that product; a group entry without an id loads
		/// its currently chosen option. The option buttons are then set for the entry. The title is
		/// refreshed even during ApplyTexts.
		/// </summary>
		private void cbProdukt_SelectedValueChanged(object sender, EventArgs e)
		{
			if (!this.InApplyTexts)
			{
				var eintrag = (ProduktEintrag)this.cbProdukt.SelectedItem;

				if (eintrag != null)
				{
					if (String.IsNullOrEmpty(eintrag.TypedValue) == false)
					{
						ProduktWechselAngefordert(eintrag.TypedValue, eintrag.ProduktKategorie);
					}
					else
					{
						ProduktWechselAngefordert(eintrag.GewählteOption.TypedValue, eintrag.GewählteOption.ProduktKategorie);
					}

					AktualisiereProduktOptionsAuswahl(eintrag);
				}
			}

			AktualisiereTitel();
		}

		/// <summary>
		/// Height and ambient pressure are coupled in Umgebung: after the height is written to both
		/// cases, the pressure box shows the pressure that Umgebung now holds. Its handler is
		/// removed meanwhile, so the value does not flow back and start the pressure handler. A
		/// WinpolyException is shown as a warning; both cases are recalculated either way.
		/// </summary>
		private void txtLevel_ValueChanged(object sender, EventArgs e)
		{
			if (m_InLoading)
			{
				return;
			}

			m_Fall1Tauscher.Umgebung.Level = this.txtLevel.Value;
			m_Fall2Tauscher.Umgebung.Level = m_Fall1Tauscher.Umgebung.Level;

			try
			{
				this.txtUmgebungsdruck.ValueChanged -= this.txtUmgebungsdruck_ValueChanged;
				this.txtUmgebungsdruck.Value = m_Fall1Tauscher.Umgebung.Umgebungsdruck;
				this.txtUmgebungsdruck.ValueChanged += this.txtUmgebungsdruck_ValueChanged;

				eintrittControlFall1.AktualisiereAbsoluteFeuchteUndEnthalpie();
				eintrittControlFall2.AktualisiereAbsoluteFeuchteUndEnthalpie();
			}
			catch (WinpolyException ex)
			{
				MessageBox.Show(ex.GetSpecificMessage(m_LocalUnitSystemManager), "Winpoly.Net", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				WerteBerechnen(Fall.undef);
			}
		}

		/// <summary>
		/// Mirror of the height handler: the pressure is written to both cases and the height box
		/// shows the height that Umgebung derives, without running the height handler.
		/// </summary>
		private void txtUmgebungsdruck_ValueChanged(object sender, EventArgs e)
		{
			if (m_InLoading)
			{
				return;
			}

			m_Fall1Tauscher.Umgebung.Umgebungsdruck = this.txtUmgebungsdruck.Value;
			m_Fall2Tauscher.Umgebung.Umgebungsdruck = m_Fall1Tauscher.Umgebung.Umgebungsdruck;

			try
			{
				this.txtLevel.ValueChanged -= this.txtLevel_ValueChanged;
				this.txtLevel.Value = m_Fall1Tauscher.Umgebung.Level;
				this.txtLevel.ValueChanged += this.txtLevel_ValueChanged;

				eintrittControlFall1.AktualisiereAbsoluteFeuchteUndEnthalpie();
				eintrittControlFall2.AktualisiereAbsoluteFeuchteUndEnthalpie();
			}
			catch (WinpolyException ex)
			{
				MessageBox.Show(ex.GetSpecificMessage(m_LocalUnitSystemManager), "Winpoly.Net", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				WerteBerechnen(Fall.undef);
			}
		}

		/// <summary>
		/// The differential pressure is not coupled to other inputs, so it is only copied to both
		/// cases before recalculating.
		/// </summary>
		private void txtDifferenzDruck_ValueChanged(object sender, EventArgs e)
		{
			if (m_InLoading)
			{
				return;
			}

			m_Fall1Tauscher.Umgebung.DifferenzDruck = this.txtDifferenzDruck.Value;
			m_Fall2Tauscher.Umgebung.DifferenzDruck = m_Fall1Tauscher.Umgebung.DifferenzDruck;
			      
			WerteBerechnen(Fall.undef);
		}

		/// <summary>
		/// Saves directly when the product already has a file path; otherwise it falls back to Save
		/// As. A failed save only shows a message; the title and buttons are refreshed in both
		/// outcomes.
		/// </summary>
		private void saveToolStripButton_Click(object sender, EventArgs e)
		{
			ValidateTextBoxes();

			// Immer unter Speichern unter anzeigen, falls Dateipfad nicht vorhanden.
			if (!String.IsNullOrEmpty(m_Produkt.Dateipfad))
			{
				// Direkt überschreiben
				try
				{
					m_Produkt.Speichern(m_Produkt.Dateipfad);
				}
				catch (Exception)
				{
					MessageBox.Show(TextService.Get("Allgemein.FehlerBeimSpeichern"), "Winpoly.Net",
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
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
				MessageBox.Show(ex.Message, "Winpoly.Net", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Reads and writes the customer name of the project panel, but only when the first child
		/// of the project group box is a ProjektControl. Other panel types read as null and ignore
		/// writes.
		/// </summary>
		string DefaultKundenFeld
		{
			get
			{
				if (this.groupBoxProjekt.HasChildren)
				{
					var projektControl = this.groupBoxProjekt.Controls[0] as ProjektControl;

					if (projektControl != null)
					{
						return projektControl.Kunde;
					}
				}

				return null;
			}
			set
			{
				if (this.groupBoxProjekt.HasChildren)
				{
					var projektControl = this.groupBoxProjekt.Controls[0] as ProjektControl;

					if (projektControl != null)
					{
						projektControl.Kunde = value;
					}
				}
			}
		}

		/// <summary>
		/// Applies a customer choice: sets the panel's customer field, stores the customer id and
		/// shows name and code as tooltip. With a real customer (index above 0) and a database
		/// path, that customer's price factors and device type file are loaded; otherwise prices
		/// and device types are cleared. Then the device type list is rebuilt, the toolbar updated,
		/// listeners informed and both cases recalculated.
		/// </summary>
		private void toolStripComboBoxKunden_SelectedIndexChanged(object sender, EventArgs e)
		{
			var kundenEintrag = (KundenEintrag)this.toolStripComboBoxKunden.SelectedItem;

			if (kundenEintrag != null && kundenEintrag.IstKeinKunde == false)
			{
				// Example: the previous id belonged to 'A' and the field still reads 'A'; choosing
				// 'B' replaces it by 'B'. If the user had typed 'C', the field keeps 'C' and only
				// the stored id changes.
				if (String.IsNullOrEmpty(this.DefaultKundenFeld) ||
					this.HoleKundeVonKundenId(m_ProjektDaten.KundenID) == this.DefaultKundenFeld)
				{
					//Nur überschreiben wenn leeres Feld, oder zuvor leeres vom Kundeneintrag oder vom Laden der Datei.
					if (!m_InLoading)
					{
						this.DefaultKundenFeld = kundenEintrag.KUNDE;
					}
				}

				m_ProjektDaten.KundenID = kundenEintrag.KD_KENNER;
				toolStripComboBoxKunden.ToolTipText = kundenEintrag.KUNDE + " (" + kundenEintrag.KD_KENNER + ")";
			}
			else
			{
				//Default für Kunde Löschen
				this.DefaultKundenFeld = null;
				m_ProjektDaten.KundenID = null;
				toolStripComboBoxKunden.ToolTipText = null;
			}
			
			if (this.toolStripComboBoxKunden.SelectedIndex > 0 && AllgemeineParameter.IstDatenbankPfadVorhanden)
			{
				//Preiswerte aktualisieren
				AllgemeineParameter.PreisfaktorenEinlesen(kundenEintrag == null ? null : kundenEintrag.KD_KENNER, Path.Combine(AllgemeineParameter.DatenbankPfad, @"Preisfaktoren"));

				//Gerätetypen aktualisieren
				//HINWEIS: Vor Aktualisierung der Gerätetypen-ComboBox
				string kundentypenDateiname = Path.Combine(AllgemeineParameter.DatenbankPfad, @"Gerätetypen");
				// The file is the customer code followed by "GT.DAT" in the Gerätetypen folder;
				// code K1 gives ...\Gerätetypen\K1GT.DAT. A missing file gives an empty table, so
				// device types are still counted as present.
				kundentypenDateiname = Path.Combine(kundentypenDateiname, kundenEintrag.KD_KENNER + "GT.DAT");
				if (File.Exists(kundentypenDateiname))
				{
					try
					{
						AllgemeineParameter.Kundentypen = KundentypenDataTable.Deserialize(kundentypenDateiname);
					}
					catch (Exception)
					{
						// An unreadable file leaves the device types off, so no save overwrites it.
						AllgemeineParameter.Kundentypen = null;
					}
				}
				else
				{
					AllgemeineParameter.Kundentypen = new KundentypenDataTable();
				}

				// The file name is stored even when the file is missing or unreadable; the device
				// type dialog path later reloads from it.
				AllgemeineParameter.KundentypenFilename = kundentypenDateiname;
				AllgemeineParameter.KundentypenVorhanden = AllgemeineParameter.Kundentypen != null;
			}
			else
			{
				//Preiswerte löschen
				AllgemeineParameter.PreisfaktorenEinlesen(null, null);

				AllgemeineParameter.KundentypenVorhanden = false;
				AllgemeineParameter.Kundentypen = null;
			}

			AktualsiereGerätetypenComboBox();

			AktualsiereToolButtons();

			if (GerätetypenAktualisiert != null)
			{
				GerätetypenAktualisiert(this, EventArgs.Empty);
			}

			this.WerteBerechnen(Fall.undef);
		}

		/// <summary>
		/// Builds the device type list. Index 0 is always the 'no device type' entry, followed by
		/// each customer row with a non-empty name whose exchanger list holds an object of the
		/// current product; the first such object is used. With only the placeholder the box is
		/// cleared and disabled, and it is hidden unless prices are selectable. Otherwise the box
		/// is refilled without its handler and set to the placeholder.
		/// </summary>
		private void AktualsiereGerätetypenComboBox()
		{
			var items = new List<GerätetypEintrag>();
			items.Add(new GerätetypEintrag());

			if (AllgemeineParameter.KundentypenVorhanden)
			{
				foreach (KundentypenRow row in AllgemeineParameter.Kundentypen)
				{
					if (row.HatTAUSCHERLISTE() &&
						row.TAUSCHERLISTE.Count > 0 &&
						String.IsNullOrEmpty(row.KUNDTYP) == false)
					{
						TauscherWrapper tauscher = null;

						if (m_Produkt != null)
						{
							foreach (TauscherWrapper item in row.TAUSCHERLISTE)
							{
								if (m_Produkt.ProduktBeschreibung.IstDatenObjektvonProdukt(item.Tauscher))
								{
									tauscher = item;
									break;
								}
							}
						}

						if (tauscher != null)
						{
							items.Add(new GerätetypEintrag(row, tauscher));
						}
					}
				}
			}

			if (items.Count > 1)
			{
				this.toolStripComboBoxGerätetypen.Enabled = true;
				this.toolStripComboBoxGerätetypen.Visible = true;
				this.toolStripLabelGerätetyp.Visible = true;

				this.toolStripComboBoxGerätetypen.SelectedIndexChanged -= this.toolStripComboBoxGerätetypen_SelectedIndexChanged;
				this.toolStripComboBoxGerätetypen.Items.Clear();
				this.toolStripComboBoxGerätetypen.Items.AddRange(items.ToArray());
				this.toolStripComboBoxGerätetypen.SelectedIndex = 0;
				this.toolStripComboBoxGerätetypen.SelectedIndexChanged += this.toolStripComboBoxGerätetypen_SelectedIndexChanged;

				this.updateToolStripMenuItem.Enabled = false;
			}
			else
			{
				this.toolStripComboBoxGerätetypen.Items.Clear();

				this.toolStripComboBoxGerätetypen.Enabled = false;

				if(AllgemeineParameter.PreiseWählbar == false)
				{
					this.toolStripComboBoxGerätetypen.Visible = false;
					this.toolStripLabelGerätetyp.Visible = false;
				}
			}

			updateToolStripMenuItem.Enabled = !AllgemeineParameter.IstEvbetoBenutzer();
		}

		#endregion

		#region ToolBar Events

		/// <summary>
		/// Fills the toolbar lists and the three combo boxes and wires their handlers, then passes
		/// each case's parameter set and the unit manager to its inlet, outlet and result controls.
		/// Each inlet control's RequestWerteBerechnen leads to a calculation of its own case.
		/// </summary>
		private void InitControls()
		{
			if (AllgemeineParameter.PreiseWählbar)
			{
				this.toolStripComboBoxKunden.Visible = true;
				KundendatenInitialisieren();
			}

			//Gerätetypen
			if (AllgemeineParameter.KundentypenVorhanden)
			{
				this.toolStripComboBoxGerätetypen.Visible = true;
				this.toolStripLabelGerätetyp.Visible = true;
			}

			//Sprache
			foreach (TextLanguage item in TextService.Instance.Languages)
			{
				toolStripComboBoxSprachen.Items.Add(item);
			}

			this.toolStripComboBoxSprachen.SelectedItem = TextService.Instance.CurrentLanguage;
			this.toolStripComboBoxSprachen.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxSprachen_SelectedIndexChanged);

			this.toolStripButtonSI.Click += toolStripButtonSI_Click;
			this.toolStripButtonIP.Click += toolStripButtonIP_Click;

			// cbStrom starts with all four flow types (a null filter); ResetStromComboBox later
			// narrows it to the types the loaded product supports.
			UIUtilities.FülleComboBox<ComboBoxEintrag>(cbStrom, this.HoleStromEinträge(null), false);
			this.cbStrom.SelectedValueChanged += cbStrom_SelectedValueChanged;
			this.AktualisiereVolumenstromAustritt();
			   
			UIUtilities.FülleComboBox<ComboBoxEintrag>(cbAlternativeFeuchte, this.HoleAlternativeFeuchteEinträge(), false);
			this.cbAlternativeFeuchte.SelectedValueChanged += cbAlternativeFeuchte_SelectedValueChanged;
			this.AktualisiereAlternativeFeuchteEingabeMethode();

			UIUtilities.FülleComboBox<ComboBoxEintrag>(cbProdukt, HoleProduktEinträge(m_EnvironmentMode), false);
			this.cbProdukt.SelectedValueChanged += this.cbProdukt_SelectedValueChanged;

			this.txtLevel.ValueChanged += txtLevel_ValueChanged;
			this.txtUmgebungsdruck.ValueChanged += txtUmgebungsdruck_ValueChanged;
			this.txtDifferenzDruck.ValueChanged += txtDifferenzDruck_ValueChanged;

			eintrittControlFall1.Initialize(m_Fall1Tauscher, m_LocalUnitSystemManager);
			eintrittControlFall1.RequestWerteBerechnen += eintrittControl_RequestWerteBerechnen;

			eintrittControlFall2.Initialize(m_Fall2Tauscher, m_LocalUnitSystemManager);
			eintrittControlFall2.RequestWerteBerechnen += eintrittControl_RequestWerteBerechnen;

			austrittControlFall1.Initialize(m_Fall1Tauscher, m_LocalUnitSystemManager);
			austrittControlFall2.Initialize(m_Fall2Tauscher, m_LocalUnitSystemManager);

			ergebnisControlFall1.Initialize(m_Fall1Tauscher, Fall.Fall1);
			ergebnisControlFall2.Initialize(m_Fall2Tauscher, Fall.Fall2);

			this.AktualisiereVolumenstromAustritt();
		}

		/// <summary>
		/// Validates pending input, then switches to SI only when SI is not already checked; the
		/// change is made on the global unit system manager.
		/// </summary>
		private void toolStripButtonSI_Click(object sender, EventArgs e)
		{
			this.ValidateTextBoxes();

			if (this.toolStripButtonSI.CheckState == CheckState.Unchecked)
			{
				this.UpdateUnitSystem(AllgemeineParameter.GlobalUnitSystemManager["SI"]);
			}
		}

		private void toolStripButtonIP_Click(object sender, EventArgs e)
		{
			this.ValidateTextBoxes();

			if (this.toolStripButtonIP.CheckState == CheckState.Unchecked)
			{
				this.UpdateUnitSystem(AllgemeineParameter.GlobalUnitSystemManager["IP"]);
			}
		}

		private void UpdateUnitSystem(UnitSystem unitSystem)
		{
			AllgemeineParameter.GlobalUnitSystemManager.UnitSystem = unitSystem;
		}

		/// <summary>
		/// A null selection, as while the list is being rebuilt, does not change the language.
		/// </summary>
		private void toolStripComboBoxSprachen_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (toolStripComboBoxSprachen.SelectedItem != null)
			{
				TextService.Instance.ChangeLanguage((TextLanguage)toolStripComboBoxSprachen.SelectedItem);
			}
		}

		#endregion

		#region Modulfunktionen

		/// <summary>
		/// Creates the product's control, translates it and adds it to the form at the position of
		/// the hidden placeholder label, offset by the current scroll position. It is anchored left
		/// and top, and ControlsLayouten and ProduktControlLayouten size it afterwards.
		/// </summary>
		private IProduktControl ErzeugeProduktControl(IProdukt produkt)
		{
			var produktControl = produkt.HoleProduktControl();
			var control = (Control)produktControl;
			control.Visible = true;

			ApplyTextsInternal(control);

			control.Anchor = AnchorStyles.Left | AnchorStyles.Top;

			this.Controls.Add(control);

			control.SizeChanged += Control_SizeChanged;

			control.Location = new Point(lblProduktControlDummy.Location.X + this.AutoScrollPosition.X, lblProduktControlDummy.Location.Y + this.AutoScrollPosition.Y);

			ProduktControlLayouten(control);

			return produktControl;
		}

		/// <summary>
		/// Stretches the result group down to the client bottom, and the project and environment
		/// groups to the right edge. Example without scrolling: client height 820 and result Top
		/// 404 give 820 − 4 − 404 = 412, above the floor of 411. The floors are 411 for the result
		/// height and 508 for the environment width.
		/// </summary>
		private void ControlsLayouten()
		{
			#region Ergebisanzeige
			{
				var maxHeight = this.ClientRectangle.Height - 4 - ((groupBoxErgebnis.Top - - this.AutoScrollPosition.Y));
				groupBoxErgebnis.Size = new Size(groupBoxErgebnis.Width, Math.Max(maxHeight, 411));
			}
			#endregion
			#region Projektdaten
			{
				ProjektDatenControlLayouten();
			}
			#endregion
			#region Umgebungsinformationen
			{
				var maxWidth = this.ClientRectangle.Width - 4 - ((this.groupBoxUmgebung.Left - this.AutoScrollPosition.X));
				this.groupBoxUmgebung.Size = new Size(Math.Max(maxWidth, 508), this.groupBoxUmgebung.Height);

				if (m_ProduktControl != null)
				{
					ProduktControlLayouten((Control)m_ProduktControl);
				}
			}
			#endregion
		}

		/// <summary>
		/// Stretches the product control to the client area with floors of 775 by 612. Example
		/// without scrolling: client 1304×820 and control at (524, 203) give width 1304 − 4 − 524 =
		/// 776 and height 820 − 4 − 203 = 613.
		/// </summary>
		private void ProduktControlLayouten(Control produktControl)
		{
			var maxWidth = this.ClientRectangle.Width - 4 - ((produktControl.Left - this.AutoScrollPosition.X));
			var maxHeight = this.ClientRectangle.Height - 4 - ((produktControl.Top - - this.AutoScrollPosition.Y));

			produktControl.Size = new Size(Math.Max(maxWidth, 775), Math.Max(maxHeight, 612));
		}

		#region Fall-Events

		private void m_ProduktControl_IstFall1ErfolgreichChanged(object sender, EventArgs e)
		{
			this.AktualsiereToolButtons();
		}

		/// <summary>
		/// Recalculates only the case whose inlet changed; any sender other than case 2's control
		/// counts as case 1. Nothing happens without a product control.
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

		#endregion

		/// <summary>
		/// In AHRI mode the list has two fixed entries. Otherwise there is one entry per product
		/// description: VapoblocProduktBeschreibung becomes a group with a Gegenstrom option
		/// (category Enthalpie) and its own option, and the Gegenstrom description gets category
		/// Standard. So the two Gegenstrom choices differ only by category, which
		/// AktualisiereProduktAuswahl relies on.
		/// </summary>
		private static List<ProduktEintrag> HoleProduktEinträge(EnvironmentMode mode)
		{
			List<ProduktEintrag> items = new List<ProduktEintrag>();

			if (mode == EnvironmentMode.AHRI)
			{
				items.Add(new ProduktEintrag("AHRIProdukte.Gegenströmer", GegenstromProduktBeschreibung.Instance.ProduktId, ProduktKategorie.Enthalpie));
				items.Add(new ProduktEintrag("AHRIProdukte.Kreuzströmer", VapoblocProduktBeschreibung.Instance.ProduktId));

				return items;
			}

			foreach (var item in AllgemeineParameter.Produktbeschreibungen)
			{
				if (item == VapoblocProduktBeschreibung.Instance)
				{
					var option1 = new ProduktEintrag("frmMain.optGegenstrom.Text", GegenstromProduktBeschreibung.Instance.ProduktId, ProduktKategorie.Enthalpie);
					var option2 = new ProduktEintrag("frmMain.optKreuzstrom.Text", VapoblocProduktBeschreibung.Instance.ProduktId);

					items.Add(new ProduktEintrag(item.NameId, new[] { option1, option2 }));
				}
				else if(item == GegenstromProduktBeschreibung.Instance)
				{
					items.Add(new ProduktEintrag(item.NameId, item.ProduktId, ProduktKategorie.Standard));
				}
				else
				{
					items.Add(new ProduktEintrag(item.NameId, item.ProduktId));
				}
			}

			return items;
		}

		/// <summary>
		/// A null list means all types. Entries always come in the order NennVolumen,
		/// StandardVolumen, EffektivesVolumen, Massenstrom, whatever the order of the given list,
		/// and each carries the unit of its quantity in the current unit system.
		/// </summary>
		private List<StromEintrag> HoleStromEinträge(List<CalvoNor.Net.AllgemeineTypen.VolumenstromTyp> unterstütztemethoden)
		{
			List<StromEintrag> items = new List<StromEintrag>();

			if (unterstütztemethoden == null ||
				unterstütztemethoden.Contains(CalvoNor.Net.AllgemeineTypen.VolumenstromTyp.NennVolumen))
			{
				items.Add(new StromEintrag("Menge.NennVolumen", m_LocalUnitSystemManager.GetUnit(PhysicalQuantityType.AirVolume), CalvoNor.Net.AllgemeineTypen.VolumenstromTyp.NennVolumen));
			}

			if (unterstütztemethoden == null ||
				unterstütztemethoden.Contains(CalvoNor.Net.AllgemeineTypen.VolumenstromTyp.StandardVolumen))
			{
				items.Add(new StromEintrag("Menge.KVolumenstrom", m_LocalUnitSystemManager.GetUnit(PhysicalQuantityType.StandardAirVolume), CalvoNor.Net.AllgemeineTypen.VolumenstromTyp.StandardVolumen));
			}

			if (unterstütztemethoden == null ||
				unterstütztemethoden.Contains(CalvoNor.Net.AllgemeineTypen.VolumenstromTyp.EffektivesVolumen))
			{
				items.Add(new StromEintrag("Menge.VVolumenstrom", m_LocalUnitSystemManager.GetUnit(PhysicalQuantityType.AirVolume), CalvoNor.Net.AllgemeineTypen.VolumenstromTyp.EffektivesVolumen));
			}

			if (unterstütztemethoden == null ||
				unterstütztemethoden.Contains(CalvoNor.Net.AllgemeineTypen.VolumenstromTyp.Massenstrom))
			{
				items.Add(new StromEintrag("Menge.Massenstrom", m_LocalUnitSystemManager.GetUnit(PhysicalQuantityType.AirMass), CalvoNor.Net.AllgemeineTypen.VolumenstromTyp.Massenstrom));
			}

			return items;
		}

		/// <summary>
		/// Two entries, relative humidity first; the humidity handler and
		/// AktualisiereAlternativeFeuchteEingabeMethode find them by their int value.
		/// </summary>
		private List<AlternativeFeuchteEintrag> HoleAlternativeFeuchteEinträge()
		{
			var result = new List<AlternativeFeuchteEintrag>();

			result.Add(new AlternativeFeuchteEintrag(m_LocalUnitSystemManager, AlternativeHumidityInputType.RelativeHumidity));
			result.Add(new AlternativeFeuchteEintrag(m_LocalUnitSystemManager, AlternativeHumidityInputType.WetBulbTemperature));

			return result;
		}

		/// <summary>
		/// Returns true without subscribers; otherwise false when any subscriber sets IsCanceled.
		/// </summary>
		private bool ValidateTextBoxes()
		{
			if (this.RequestValidation != null)
			{
				var args = new RequestValidationEventArgs();
				RequestValidation(this, args);

				return !args.IsCanceled;
			}

			return true;
		}

		/// <summary>
		/// Loads the customer overview file, adds the 'no customer' entry first and then all
		/// customers sorted by name, selects the first entry and shows the customer and device type
		/// controls. A missing file shows a message with the expected path. Any exception is
		/// swallowed, so the window opens without customers.
		/// </summary>
		private void KundendatenInitialisieren()
		{
			try
			{
				#region Kunden
				if (AllgemeineParameter.IstDatenbankPfadVorhanden &&
					File.Exists(Path.Combine(AllgemeineParameter.DatenbankPfad, @"Kundenübersicht\Kunden.DAT")))
				{
					var kundenübersicht = KundenübersichtDataTable.Deserialize(Path.Combine(AllgemeineParameter.DatenbankPfad, @"Kundenübersicht\Kunden.DAT"));

					this.toolStripComboBoxKunden.Items.Clear();
					this.toolStripComboBoxKunden.Items.Add(new KundenEintrag());

					var dataView = kundenübersicht.DefaultView;
					dataView.Sort = "KUNDE";
					var sortedDataTable = dataView.ToTable();

					foreach (DataRow item in sortedDataTable.Rows)
					{
						this.toolStripComboBoxKunden.Items.Add(new KundenEintrag(item));
					}

					if (this.toolStripComboBoxKunden.Items.Count > 0)
					{
						this.toolStripComboBoxKunden.SelectedItem = this.toolStripComboBoxKunden.Items[0];
					}

					this.toolStripComboBoxKunden.Visible = true;
					this.toolStripLabelKunde.Visible = true;
					this.toolStripComboBoxGerätetypen.Visible = true;
					this.toolStripLabelGerätetyp.Visible = true;
				}
				else
				{
					MessageBox.Show(TextService.Get("PlattentauscherMeldungen.PreiseNichtGefunden") + Path.Combine(AllgemeineParameter.DatenbankPfad, @"Kundenübersicht\Kunden.DAT"));
				}
				#endregion
			}
			catch (System.Exception)
			{
			}
		}

		#region Toolbar

		/// <summary>
		/// Save, Save As, print and preview need at least one successful case. The customer type
		/// menu and the preview of the last saved version are shown only when prices are selectable
		/// or in the designer; that preview is enabled only when the product's data object holds an
		/// embedded document.
		/// </summary>
		private void AktualsiereToolButtons()
		{
			var istProduktOk = m_ProduktControl != null && (m_ProduktControl.IstFall1Erfolgreich || m_ProduktControl.IstFall2Erfolgreich);

			this.printPreviewToolStripButton.Enabled = istProduktOk;
			this.printToolStripButton.Enabled = istProduktOk;
			this.saveToolStripButton.Enabled = istProduktOk;
			this.saveAsToolStripButton.Enabled = istProduktOk;
			   
			if (AllgemeineParameter.PreiseWählbar == false && this.DesignMode == false)
			{
				this.kundentypenToolStripMenuItem.Visible = false;
				this.printPreviewAlteVersionToolStripButton.Visible = false;
			}
			else
			{
				this.kundentypenToolStripMenuItem.Visible = true;
				this.kundentypenToolStripMenuItem.Enabled = AllgemeineParameter.KundentypenVorhanden;
				this.printPreviewAlteVersionToolStripButton.Visible = true;
				this.printPreviewAlteVersionToolStripButton.Enabled = m_Produkt != null && m_Produkt.HoleDatenObjekt(false).EingebettetesDokument != null;
			}

			// In server mode the database update menu is shown only to administrators.
			updateToolStripMenuItem.Visible = !Utilities.IstServerBetrieb || Utilities.IsUserAnAdmin;
		}

		/// <summary>
		/// Appends the product's extension when it is missing, compared without case. With
		/// extension "abc", "Projekt" becomes "Projekt.abc" while "Projekt.ABC" stays. The folder
		/// is remembered even when saving failed.
		/// </summary>
		private void SpeichernUnter()
		{
			if (this.m_Produkt == null)
			{
				return;
			}

			SaveFileDialog sfdSaveProject = new SaveFileDialog();

			sfdSaveProject.InitialDirectory = UIUtilities.HolePfad(m_LetzterSpeicherpfad, AllgemeineParameter.Einstellungen.Speicherpfad);

			// zulässige Dateifilter holen

			sfdSaveProject.Filter = UIUtilities.HoleSpeichernUnterFilter(m_Produkt.ProduktBeschreibung);

			// Dialog anzeigen
			if (sfdSaveProject.ShowDialog(this) == DialogResult.OK)
			{
				// Erweiterung anhängen falls nicht vorhanden
				string fileName = sfdSaveProject.FileName;
				var extension = "." + m_Produkt.ProduktBeschreibung.DateiErweiterung;

				if (fileName.EndsWith(extension, StringComparison.InvariantCultureIgnoreCase) == false)
				{
					fileName += extension;
				}

				// Dann speichern
				try
				{
					m_Produkt.Speichern(fileName);
				}
				catch (Exception)
				{
					MessageBox.Show(TextService.Get("Allgemein.FehlerBeimSpeichern"), "Winpoly.Net", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}

				AktualisiereTitel();

				AktualsiereToolButtons();

				m_LetzterSpeicherpfad = Path.GetDirectoryName(fileName);
			}
		}

		#endregion

		#region Calculation

		/// <summary>
		/// Hands the current inputs for the requested case (both for Fall.undef) to the product and
		/// starts its calculation, synchronous only when asked for; results arrive through
		/// ErgebnisseChanged. Without product or control, outlet and result displays of both cases
		/// are refreshed in their failed state.
		/// </summary>
		private void WerteBerechnen(Fall fall, bool synchron)
		{
			if (m_Produkt != null && m_ProduktControl != null)
			{
				if (fall == Fall.undef || fall == Fall.Fall1)
				{
					m_Produkt.SchreibeTauscherParameter(Fall.Fall1, m_Fall1Tauscher);
				}
				if (fall == Fall.undef || fall == Fall.Fall2)
				{
					m_Produkt.SchreibeTauscherParameter(Fall.Fall2, m_Fall2Tauscher);
				}

				m_ProduktControl.BerechneWerte(fall, synchron);
			}
			else
			{
				this.AktualisiereAustritt(Fall.Fall1);
				this.AktualisiereAustritt(Fall.Fall2);

				this.AktualisiereErgebnis(Fall.Fall1);
				this.AktualisiereErgebnis(Fall.Fall2);
			}
		}

		private void WerteBerechnen(Fall fall)
		{
			WerteBerechnen(fall, false);
		}

		#endregion

		#region Projektverwaltung

		/// <summary>
		/// Central load routine. It resolves the product id from the argument, the file or the data
		/// object, unloads the current product, takes the cached product for that id or creates and
		/// initializes one, and loads the file or object into it. It then syncs the parameter sets,
		/// attaches control and events, resets the inputs, restores category and selection, and
		/// recalculates synchronously. It throws NotSupportedException when neither id nor source
		/// is given.
		/// </summary>
		private void LadeProdukt(string produktId, object quelle, bool vorbelegenFürDebugging, ProduktKategorie? produktKategorie = null)
		{
			IProduktbeschreibung alteProduktbeschreibung = m_Produkt == null ? null : m_Produkt.ProduktBeschreibung;

			if (String.IsNullOrEmpty(produktId) && quelle == null)
			{
				throw new NotSupportedException("Kein Produkt oder Typ vorgegeben beim Laden");
			}

			this.m_InLoading = true;

			IProduktDatenObjekt ersatzDatenObjekt = null;

			if (m_Produkt != null)
			{
				// Copy of the current design, taken before anything changes, so a failed load can
				// restore it.
				ersatzDatenObjekt = m_Produkt.HoleDatenObjekt(true);
			}

			try
			{
				//Falls Dateiname übergeben, validieren, und Produkt-Id holen
				string quelleDateiPfad = quelle as string;
				if (String.IsNullOrEmpty(produktId))
				{
					if (!String.IsNullOrEmpty(quelleDateiPfad))
					{
						produktId = Utilities.HoleProduktIdVonDatei(quelleDateiPfad);
					}
					else
					{
						produktId = Utilities.HoleProduktIdVonObjekt((IProduktDatenObjekt)quelle);
					}
				}

				if (String.IsNullOrEmpty(produktId))
				{
					throw new NotSupportedException("Unbekannter Produkttyp");
				}

				EntladeProdukt();

				if (m_GeladeneProdukte == null)
				{
					m_GeladeneProdukte = new Dictionary<string, IProdukt>();
				}

				var neuesProdukt = false;
				var istErstesDatenObjektVomProdukt = false;
				var istLadenVomBusinessLayer = false;

				// TryGetValue writes m_Produkt directly; on a miss it is null until the
				// description creates the product.
				if (!m_GeladeneProdukte.TryGetValue(produktId, out m_Produkt))
				{
					IProduktbeschreibung produktBeschreibung = Utilities.HoleProduktBeschreibungVonProduktTypId(produktId);

					m_Produkt = produktBeschreibung.ErzeugeProdukt();
					neuesProdukt = true;

					m_GeladeneProdukte.Add(produktId, m_Produkt);

					//Produkt initialisieren
					if (m_Produkt != null)
					{
						istLadenVomBusinessLayer = m_Produkt.Initialize(this.EnvironmentMode, this, m_ProjektDaten);
					}
				}

				// The product's events are attached on every load because EntladeProdukt detaches
				// them on every unload.
				m_Produkt.ErgebnisZeilenChanged += m_Produkt_ErgebnisZeilenChanged;
				m_Produkt.AustrittsAngabeTypChanged += m_Produkt_AustrittsAngabeTypChanged;

				m_ProjektDaten.LöscheLieferzeit();

				if (m_Produkt != null)
				{
					AktualisiereErgebnisLayout();

					// A source or the debug preset means data is loaded into the product; a file
					// path, or no source at all with the preset, goes through Laden(string, bool),
					// an object source through Laden(IProduktDatenObjekt).
					if (quelle != null || vorbelegenFürDebugging)
					{
						// Dateipfad übergeben, sonst IProduktDatenObjekt

						if (!String.IsNullOrEmpty(quelleDateiPfad) || quelle == null)
						{
							m_Produkt.Laden(quelleDateiPfad, vorbelegenFürDebugging);
						}
						else
						{
							m_Produkt.Laden((IProduktDatenObjekt)quelle);
						}

						// ggf. Kunden-ID nach Laden aus ComboBox übernehmen
						if (toolStripComboBoxKunden.Visible)
						{
							KundenEintrag eintrag = (KundenEintrag)toolStripComboBoxKunden.SelectedItem;
							if (eintrag != null && eintrag.IstKeinKunde == false)
							{
								m_ProjektDaten.KundenID = eintrag.KD_KENNER;
							}
						}
					}
					else
					{
						// Switching back to a cached product without a source clears its file
						// path, so it counts as a new design again.
						if (neuesProdukt == false)
						{
							//Vorgaben, eventuelle vorherige Daten löschen
							m_Produkt.LöscheDateipfad();
						}
					}

					ResetStromComboBox();

					//Produktvorgaben vorbelegen bei neuem Produkt-Objekt und ersten Ladung
					if (quelle != null ||
						(neuesProdukt &&
						 m_GeladeneProdukte.Count == 1) ||
						vorbelegenFürDebugging ||
						istLadenVomBusinessLayer)
					{
						m_Produkt.LeseTauscherParameter(Fall.Fall1, m_Fall1Tauscher, true);
						m_Produkt.LeseTauscherParameter(Fall.Fall2, m_Fall2Tauscher, true);
						istErstesDatenObjektVomProdukt = true;
					}
					else
					{
						m_Produkt.SchreibeTauscherParameter(Fall.Fall1, m_Fall1Tauscher);
						m_Produkt.SchreibeTauscherParameter(Fall.Fall2, m_Fall2Tauscher);
					}

					// A product's control is created and added to the form once; later loads find
					// it in Controls and reuse it.
					m_ProduktControl = this.Controls.Contains((Control)m_Produkt.HoleProduktControl()) == false ?
						ErzeugeProduktControl(m_Produkt) :
						m_Produkt.HoleProduktControl();
					m_ProduktControl.IstFall1ErfolgreichChanged += this.m_ProduktControl_IstFall1ErfolgreichChanged;
					m_ProduktControl.IstFall2ErfolgreichChanged += this.m_ProduktControl_IstFall2ErfolgreichChanged;

					m_ProduktControl.ProduktEigenschaftenChanged += this.m_ProduktControl_ProduktEigenschaftenGeändert;
					//Ergebnisbehandlung im parent
					m_ProduktControl.ErgebnisseChanged += this.m_ProduktControl_ErgebnisseChanged;
					//Sichtbarkeit aktualisieren, da dieser Code ausgeführt wird bevor das erste mal OnVisibileChanged aufgerufen wird.
					((Control)m_ProduktControl).Visible = true;
					((Control)m_ProduktControl).PerformLayout();


					var produktKategorieSupport = m_ProduktControl as IProduktKategorieSupport;
					if (produktKategorieSupport != null)
					{
						produktKategorieSupport.ProduktKategorieChanged += ProduktKategorieSupport_ProduktKategorieChanged;
					}
				}

				// Inlet controls are fully reset only when the product's values were taken over;
				// otherwise only their min/max limits change and the entered values stay.
				ResetControls(vorbelegenFürDebugging || quelle != null, istErstesDatenObjektVomProdukt);

				if (m_Produkt != null)
				{
					// Without a requested category the control's current one is used; a requested
					// one is pushed into the control. The result is stored in the settings for the
					// next new window.
					if (produktKategorie == null)
					{
						var produktKategorieSupport = m_ProduktControl as IProduktKategorieSupport;
						if (produktKategorieSupport != null)
						{
							produktKategorie = produktKategorieSupport.ProduktKategorie;
						}
					}
					else
					{
						var produktKategorieSupport = m_ProduktControl as IProduktKategorieSupport;
						if (produktKategorieSupport != null)
						{
							produktKategorieSupport.ProduktKategorie = produktKategorie.Value;
						}
					}

					AktualisiereProduktAuswahl(m_Produkt.ProduktBeschreibung.ProduktId, produktKategorie);
					AktualisiereProduktInformationen(produktKategorie);

					AllgemeineParameter.Einstellungen.ZuletztVerwendetesProduktId = m_Produkt.ProduktBeschreibung.ProduktId;
					AllgemeineParameter.Einstellungen.ZuletztVerwendeteProduktKategorie = (int?)produktKategorie;
				}

				AktualsiereToolButtons();
				AktualisiereFallBezeichnungen();

				AktualisiereAlternativeFeuchteEingabeMethode();
				// Synchronous, so the version check below runs after the calculation has finished.
				WerteBerechnen(Fall.undef, true);

				//Dateiversion prüfen, falls Datei geladen wurde, und Datei geladen werden konnte
				if (quelle is string && String.IsNullOrEmpty((string)quelle) == false)
				{
					//Erst bei Laden durch Ctor, wird das Formular geladen, anderen Fällen ist es geladen.
					//HINWEIS: Muss hier erfolgen, nach dem die Berechnung stattfindet.
					if (this.IsHandleCreated)
					{
						// BeginInvoke queues the check behind the current message when the handle
						// exists; before that (the OnLoad path) it runs at once.
						this.BeginInvoke(new System.Threading.ThreadStart(PrüfeVersionDerGeladenenAuslegung));
					}
					else
					{
						this.PrüfeVersionDerGeladenenAuslegung();
					}
				}
			}
			catch (Exception)
			{
				this.m_InLoading = false;

				MessageBox.Show(TextService.Get("Allgemein.FehlerBeimLaden"), "Winpoly.Net", MessageBoxButtons.OK, MessageBoxIcon.Warning);

				//Letzte konsistente Auslegung laden
				if (ersatzDatenObjekt != null)
				{
					LöscheGerätetypenAuswahl();

					LadeProdukt(null, ersatzDatenObjekt, false);
				}
			}
			finally
			{
				this.m_InLoading = false;
			}

			// The device type list depends on the product, so it is rebuilt only when the product
			// description changed, including a change to or from null.
			var neueProduktbeschreibung = m_Produkt == null ? null : m_Produkt.ProduktBeschreibung;
			if(neueProduktbeschreibung != alteProduktbeschreibung)
			{
				AktualsiereGerätetypenComboBox();
			}
		}

		/// <summary>
		/// The info icon is visible only when the product names an info file for the current
		/// language and category.
		/// </summary>
		private void AktualisiereProduktInformationen(ProduktKategorie? aktiveProduktKategorie)
		{
			string informationsDatei = HoleAktuellenProduktInformationsDateiName(aktiveProduktKategorie);
			if (String.IsNullOrEmpty(informationsDatei))
			{
				pictureBoxProduktInfos.Visible = false;
				return;
			}

			pictureBoxProduktInfos.Visible = true;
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
		/// Case captions and the two air stream captions of each case come from the product, so
		/// they change with the product and the language.
		/// </summary>
		private void AktualisiereFallBezeichnungen()
		{
			if (m_Produkt != null)
			{
				var fallBezeichnungen = UIUtilities.HoleFallDarstellungen(m_Produkt);

				var fall1Bezeichnungen = fallBezeichnungen.HoleFallDarstellung(Fall.Fall1);
				this.lblFall1.Text = fall1Bezeichnungen.Bezeichnung;
				this.lblAussenluftFall1.Text = fall1Bezeichnungen.Luftstrom1Bezeichnung;
				this.lblAbluftFall1.Text = fall1Bezeichnungen.Luftstrom2Bezeichnung;

				var fall2Bezeichnungen = fallBezeichnungen.HoleFallDarstellung(Fall.Fall2);
				this.lblFall2.Text = fall2Bezeichnungen.Bezeichnung;
				this.lblAussenluftFall2.Text = fall2Bezeichnungen.Luftstrom1Bezeichnung;
				this.lblAbluftFall2.Text = fall2Bezeichnungen.Luftstrom2Bezeichnung;
			}
		}

		/// <summary>
		/// Warns only when the special-user check passes: when the saved application version is
		/// empty, or lower than the running version compared as System.Version. An equal or newer
		/// version gives no message.
		/// </summary>
		private void PrüfeVersionDerGeladenenAuslegung()
		{
			if (AllgemeineParameter.IstEvbetoBenutzer() == false)
			{
				return;
			}

			if (m_Produkt != null)
			{
				string versionUsed = m_Produkt.HoleDatenObjekt(false).ApplikationsVersion;
				string strMessage = null;
				string dateiname = Path.GetFileName(m_Produkt.Dateipfad);
				if (string.IsNullOrEmpty(versionUsed))
				{
					strMessage = "Die Auslegung '" + dateiname + "' wurde mit einer früheren Version erstellt (Versionsnummer unbekannt).";
				}
				else if (new Version(versionUsed) < AppUpdaterUtilities.GetApplicationVersion())
				{
					strMessage = "Die Auslegung '" + dateiname + "' wurde mit der früheren Version " + versionUsed + " erstellt.";
				}

				if (!String.IsNullOrEmpty(strMessage))
				{
					MessageBox.Show(strMessage, "Winpoly.Net",
						   MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}

		private void m_ProduktControl_IstFall2ErfolgreichChanged(object sender, EventArgs e)
		{
			AktualsiereToolButtons();
		}

		/// <summary>
		/// A property change by the user drops the alternative weight, price and product hints and
		/// resets the device type to 'none'; during loading nothing is changed.
		/// </summary>
		private void m_ProduktControl_ProduktEigenschaftenGeändert(object sender, EventArgs e)
		{
			if (m_InLoading == false)
			{
				LöscheProduktspezifischeFelder();

				if(this.toolStripComboBoxGerätetypen.Enabled && this.toolStripComboBoxGerätetypen.Items.Count > 1)
				{
					this.toolStripComboBoxGerätetypen.SelectedIndex = 0;
				}
			}
		}

		/// <summary>
		/// Results arrive per case, so only that case's outlet and result displays are refreshed.
		/// </summary>
		private void m_ProduktControl_ErgebnisseChanged(object sender, ErgebnisseChangedEventArgs e)
		{
			AktualisiereAustritt(e.Fall);
			AktualisiereErgebnis(e.Fall);
		}

		/// <summary>
		/// Rows come from the product. The total effectiveness and net supply volume rows are kept
		/// only while the efficiency header is hidden, that is in AHRI mode or with IP units.
		/// Labels, both result controls and the notes row are then laid out for the same row list.
		/// </summary>
		private void AktualisiereErgebnisLayout()
		{
			if (m_Produkt != null)
			{
				List<ErgebnisZeilenBeschreibung> unterstützteZeilen = new List<ErgebnisZeilenBeschreibung>(m_Produkt.ErgebnisZeilen);

				if (this.IstMitTotalEffektivitätZeile() == false)
				{
					ErgebnisZeilenBeschreibung totalEffizienzZeile = unterstützteZeilen.FirstOrDefault(a => a.ErgebnisZeile == ErgebnisZeile.TotalEffektivität);
					if (totalEffizienzZeile != null)
					{
						unterstützteZeilen.Remove(totalEffizienzZeile);
					}

					ErgebnisZeilenBeschreibung nettoTotalEffizienzZeile = unterstützteZeilen.FirstOrDefault(a => a.ErgebnisZeile == ErgebnisZeile.NettoZuluftVolumen);
					if (nettoTotalEffizienzZeile != null)
					{
						unterstützteZeilen.Remove(nettoTotalEffizienzZeile);
					}
				}

				ManageErgebnisLabels(unterstützteZeilen);
				LayoutErgebnisLabels(unterstützteZeilen);

				ergebnisControlFall1.AktualisiereLayout(unterstützteZeilen);
				ergebnisControlFall2.AktualisiereLayout(unterstützteZeilen);

				this.LayoutHinweisZeile();
			}
		}

		/// <summary>
		/// Places each caption at x 8 and a running y that starts at 3 and grows by
		/// ZeilenHöheInMaske per row, with an extra paragraph height before Leistung,
		/// DichtigkeitOACFUndEATR and the pressure drop rows. Scaled y is offset by case 1's result
		/// Top. Example: rows A, Leistung give A at 3 and Leistung at 3 plus one row height plus
		/// one paragraph height.
		/// </summary>
		private void LayoutErgebnisLabels(List<ErgebnisZeilenBeschreibung> unterstützteZeilen)
		{
			const int xPosition = 8;
			int zeilenHöhe = 3;
			var zeilenAbstand = UIUtilities.ZeilenHöheInMaske;

			foreach (var unterstützteZeile in unterstützteZeilen)
			{
				var ergebnisZeile = unterstützteZeile.ErgebnisZeile;

				if (ergebnisZeile == ErgebnisZeile.Leistung)
				{
					//Leerzeile
					zeilenHöhe += UIUtilities.AbsatzZeilenHöheInMaske;
				}

				if (ergebnisZeile == ErgebnisZeile.DichtigkeitOACFUndEATR)
				{
					//Leerzeile
					zeilenHöhe += UIUtilities.AbsatzZeilenHöheInMaske;
				}

				if (ergebnisZeile == ErgebnisZeile.Druckverlust ||
					ergebnisZeile == ErgebnisZeile.StandardDruckverlust)
				{
					//Leerzeile
					zeilenHöhe += UIUtilities.AbsatzZeilenHöheInMaske;
				}

				var labelTextId = unterstützteZeile.AusgabeInfos[0].LabelTextId;
				// The label is picked by the row's index in the list, which ManageErgebnisLabels
				// has made exactly as long as the row list.
				var zeilenIndex = UIUtilities.IndexOfErgebnisZeile(unterstützteZeilen, ergebnisZeile);

				NumberLabel label = this.m_ErgebnisLabels[zeilenIndex];
				label.AlternativeTextId = labelTextId;
				label.AlternativeUnit = unterstützteZeile.AusgabeInfos[0].FixeEinheit;
				label.PhysicalQuantityType = unterstützteZeile.AusgabeInfos[0].Grösse;

				// A second output description appears only for rows with exactly two outputs; any
				// other count clears it.
				if (unterstützteZeile.AusgabeInfos.Count == 2)
				{
					label.SecondLabelOutputDescription = new NumberLabelOutputDescription(unterstützteZeile.AusgabeInfos[1].Grösse, unterstützteZeile.AusgabeInfos[1].FixeEinheit, unterstützteZeile.AusgabeInfos[1].LabelTextId);
				}
				else
				{
					label.SecondLabelOutputDescription = null;
				}

				label.Location = new Point(UIUtilities.GetScaledX(xPosition), UIUtilities.GetScaledY(zeilenHöhe) + this.ergebnisControlFall1.Top);
				label.Visible = true;

				zeilenHöhe += zeilenAbstand;
			}
		}

		/// <summary>
		/// Surplus labels are taken from the front, removed from the group box and disposed;
		/// missing ones are created and appended. Example: 9 labels for 7 rows removes the first
		/// two, 5 labels for 7 rows adds two new ones.
		/// </summary>
		private void ManageErgebnisLabels(List<ErgebnisZeilenBeschreibung> zeilen)
		{
			//Managen der Anzahl Ergebnis-Labels; dynamisch erzeugen

			if (m_ErgebnisLabels.Count > zeilen.Count)
			{
				int count = m_ErgebnisLabels.Count - zeilen.Count;

				for (int i = 0; i < count; i++)
				{
					var label = m_ErgebnisLabels[0];

					groupBoxErgebnis.Controls.Remove(label);
					label.Dispose();

					m_ErgebnisLabels.Remove(label);
				}
			}

			if (m_ErgebnisLabels.Count < zeilen.Count)
			{
				int count = zeilen.Count - m_ErgebnisLabels.Count;

				for (int i = 0; i < count; i++)
				{
					var label = ErzeugeErgebnisLabel();

					m_ErgebnisLabels.Add(label);
				}
			}
		}

		/// <summary>
		/// New labels start hidden inside the result group box; LayoutErgebnisLabels sets their
		/// text, position and visibility.
		/// </summary>
		private NumberLabel ErzeugeErgebnisLabel()
		{
			NumberLabel label = new NumberLabel();

			label.AutoSize = false;
			label.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label.ImeMode = ImeMode.NoControl;
			label.Location = new Point(8, 94);
			label.Margin = new Padding(4, 0, 4, 0);
			label.Size = new Size(176, 16);
			label.Visible = false;

			label.HideColonSuffix = true;

			groupBoxErgebnis.Controls.Add(label);

			return label;
		}

		/// <summary>
		/// Copies case 1's environment into the text boxes. For no product, or one without file and
		/// presets, the selected flow type (NennVolumen if none) is written to both cases;
		/// otherwise cbStrom selects case 1's loaded type without firing. Then the customer
		/// matching the project's id is selected, the first entry if none matches, and the product
		/// and inlet controls are reset.
		/// </summary>
		private void ResetControls(bool vorbelegteWerte, bool resetEintrittControls)
		{
			this.txtLevel.Value = m_Fall1Tauscher.Umgebung.Level;
			this.txtUmgebungsdruck.Value = m_Fall1Tauscher.Umgebung.Umgebungsdruck;
			this.txtDifferenzDruck.Value = m_Fall1Tauscher.Umgebung.DifferenzDruck;

			if (m_Produkt == null || String.IsNullOrEmpty(m_Produkt.Dateipfad) && !vorbelegteWerte)
			{
				//Bei neuem Produkt, default setzen
				CalvoNor.Net.AllgemeineTypen.VolumenstromTyp stromTyp =
					((StromEintrag)this.cbStrom.SelectedItem)?.TypedValue ??
					CalvoNor.Net.AllgemeineTypen.VolumenstromTyp.NennVolumen;

				m_Fall1Tauscher.StromTyp = stromTyp;
				m_Fall2Tauscher.StromTyp = stromTyp;
			}
			else
			{
				ComboBoxEintrag strom = UIUtilities.SucheComboBoxEintrag(cbStrom, (int)m_Fall1Tauscher.StromTyp);
				this.cbStrom.SelectedValueChanged -= this.cbStrom_SelectedValueChanged;
				this.cbStrom.SelectedItem = strom;
				this.cbStrom.SelectedValueChanged += this.cbStrom_SelectedValueChanged;
				AktualisiereErgebnisLayout();
			}

			//Kundentypen
			if (this.toolStripComboBoxKunden.Items.Count > 0)
			{
				//Versuche Eintrag aus der Auswahl aufgrund der Kunden-ID zu finden
				bool found = false;
				// Selecting a customer runs the customer handler only when the selection changes;
				// with m_InLoading set it keeps the panel's customer field but still reloads
				// prices and device types.
				if (!String.IsNullOrEmpty(m_ProjektDaten.KundenID))
				{
					foreach (KundenEintrag eintrag in toolStripComboBoxKunden.Items)
					{
						if (eintrag.KD_KENNER == m_ProjektDaten.KundenID)
						{
							this.toolStripComboBoxKunden.SelectedItem = eintrag;
							found = true;
							break;
						}
					}
				}

				if (!found)
				{
					this.toolStripComboBoxKunden.SelectedItem = this.toolStripComboBoxKunden.Items[0];
				}
			}

			if (m_ProduktControl != null)
			{
				m_ProduktControl.ResetControls();
			}

			// A full inlet reset gets whether values are preset or from a file, plus min/max
			// limits per air type; the other branch updates only the limits.
			if (resetEintrittControls)
			{
				eintrittControlFall1.ResetControls(vorbelegteWerte || String.IsNullOrEmpty(m_Produkt.Dateipfad) == false,
					UIUtilities.HoleMinMaxWerte(m_Produkt, Fall.Fall1, LuftTyp.Abluft),
					UIUtilities.HoleMinMaxWerte(m_Produkt, Fall.Fall1, LuftTyp.Aussenluft));
				eintrittControlFall2.ResetControls(vorbelegteWerte || String.IsNullOrEmpty(m_Produkt.Dateipfad) == false,
					UIUtilities.HoleMinMaxWerte(m_Produkt, Fall.Fall2, LuftTyp.Abluft),
					UIUtilities.HoleMinMaxWerte(m_Produkt, Fall.Fall2, LuftTyp.Aussenluft));
			}
			else
			{
				eintrittControlFall1.ResetMinMaxWerte(
					UIUtilities.HoleMinMaxWerte(m_Produkt, Fall.Fall1, LuftTyp.Abluft),
					UIUtilities.HoleMinMaxWerte(m_Produkt, Fall.Fall1, LuftTyp.Aussenluft));
				eintrittControlFall2.ResetMinMaxWerte(
					UIUtilities.HoleMinMaxWerte(m_Produkt, Fall.Fall2, LuftTyp.Abluft),
					UIUtilities.HoleMinMaxWerte(m_Produkt, Fall.Fall2, LuftTyp.Aussenluft));
			}

			AktualisiereTitel();

			AktualisiereProjektDatenControl();
		}

		/// <summary>
		/// Rebuilds cbStrom only when the product's flow types differ from the listed ones by count
		/// or membership. The old choice stays if still offered; otherwise the first entry is
		/// chosen and written to both cases. Example: four listed types, product supports
		/// NennVolumen and Massenstrom, Massenstrom selected: the list shrinks to two and
		/// Massenstrom stays.
		/// </summary>
		private void ResetStromComboBox()
		{
			if (m_Produkt != null)
			{
				var meth = new List<AllgemeineTypen.VolumenstromTyp>(m_Produkt.HoleUnterstützteLuftströme());

				bool changed = false;

				if (meth.Count == this.cbStrom.Items.Count)
				{
					foreach (StromEintrag iMeth in cbStrom.Items)
					{
						if (meth.Contains(iMeth.TypedValue) == false)
						{
							changed = true;
							break;
						}
					}
				}
				else
				{
					changed = true;
				}

				if (changed)
				{
					this.cbStrom.SelectedValueChanged -= this.cbStrom_SelectedValueChanged;

					AllgemeineTypen.VolumenstromTyp? neueMeth = null;

					if (cbStrom.SelectedItem != null)
					{
						neueMeth = ((StromEintrag)cbStrom.SelectedItem).TypedValue;
					}

					UIUtilities.FülleComboBox<ComboBoxEintrag>(cbStrom, this.HoleStromEinträge(meth), false);

					ComboBoxEintrag strom = neueMeth == null ? null : UIUtilities.SucheComboBoxEintrag(cbStrom, (int)neueMeth.Value);
					if (strom != null)
					{
						cbStrom.SelectedItem = strom;
					}
					else
					{
						cbStrom.SelectedIndex = 0;
						m_Fall2Tauscher.StromTyp = ((StromEintrag)this.cbStrom.SelectedItem).TypedValue;
						m_Fall1Tauscher.StromTyp = m_Fall2Tauscher.StromTyp;
					}

					this.cbStrom.SelectedValueChanged += this.cbStrom_SelectedValueChanged;

					AktualisiereErgebnisLayout();
					AktualisiereVolumenstromAustritt();
				}
			}
		}

		/// <summary>
		/// Detaches every handler LadeProdukt attached and hides the control. Product and control
		/// stay in the cache and in Controls for later reuse.
		/// </summary>
		private void EntladeProdukt()
		{
			if (m_ProduktControl != null)
			{
				m_ProduktControl.IstFall1ErfolgreichChanged -= this.m_ProduktControl_IstFall1ErfolgreichChanged;
				m_ProduktControl.IstFall2ErfolgreichChanged -= this.m_ProduktControl_IstFall2ErfolgreichChanged;

				m_ProduktControl.ProduktEigenschaftenChanged -= this.m_ProduktControl_ProduktEigenschaftenGeändert;

				//Ergebnisbehandlung im parent
				m_ProduktControl.ErgebnisseChanged -= this.m_ProduktControl_ErgebnisseChanged;

				var produktKategorieSupport = m_ProduktControl as IProduktKategorieSupport;
				if (produktKategorieSupport != null)
				{
					produktKategorieSupport.ProduktKategorieChanged -= ProduktKategorieSupport_ProduktKategorieChanged;
				}

				((Control)m_ProduktControl).Visible = false;
			}

			if (m_Produkt != null)
			{
				m_Produkt.ErgebnisZeilenChanged -= m_Produkt_ErgebnisZeilenChanged;
				m_Produkt.AustrittsAngabeTypChanged -= m_Produkt_AustrittsAngabeTypChanged;
			}

			this.m_ProduktControl = null;
			this.m_Produkt = null;
		}

		/// <summary>
		/// Removing and re-adding the same items makes the box show their current ToString texts;
		/// the previous selection is restored. An empty box is left unchanged.
		/// </summary>
		private void RefreshToolComboBox(ToolStripComboBox comboBox)
		{
			if (comboBox.Items.Count > 0)
			{
				List<object> items = new List<object>();

				foreach (var item in comboBox.Items)
				{
					items.Add(item);
				}

				var selected = comboBox.SelectedItem;

				comboBox.BeginUpdate();
				comboBox.Items.Clear();

				foreach (var item in items)
				{
					comboBox.Items.Add(item);
				}

				comboBox.SelectedItem = selected;

				comboBox.EndUpdate();
			}
		}

		/// <summary>
		/// Places the notes row 4 scaled pixels below the taller result control and lets both notes
		/// boxes fill the rest of the group box, never negative. Example with scale 1: bottoms 304
		/// and 300 and group height 413 give y 308 and height 413 − 4 − 308 = 101.
		/// </summary>
		private void LayoutHinweisZeile()
		{
			if (this.m_Produkt == null)
			{
				return;
			}

			var abstand = UIUtilities.GetScaledY(4);
			var y = Math.Max(ergebnisControlFall1.Bottom, ergebnisControlFall2.Bottom) + abstand;

			this.lblHinweise.Top = y;
			buttonHinweiseAnzeigen.Top = y;
			buttonWeitereErgebnisse.Top = y;

			txtHinweisFall1.Top = y;
			txtHinweisFall2.Top = y;

			int height = Math.Max(0, groupBoxErgebnis.Height - abstand - y);
			txtHinweisFall1.Height = height;
			txtHinweisFall2.Height = height;
		}

		private IEnumerable<Meldung> HoleMeldungenFürFall(Fall fall)
		{
			if (m_ProduktControl != null)
			{
				return UIUtilities.HoleAlleMeldungen(this.m_ProduktControl, fall);
			}

			return new List<Meldung>();
		}

		/// <summary>
		/// Joins the texts with one empty line between them, then replaces hyphens via
		/// BindestricheMitMinusErsetzen. No messages give an empty string.
		/// </summary>
		private static string ErstelleMeldungenText(IEnumerable<Meldung> meldungen)
		{
			StringBuilder text = new StringBuilder();
			bool first = true;

			var meldungsTexte = meldungen.Select(a => a.Text);

			foreach (string item in meldungsTexte)
			{
				if (!first)
				{
					text.Append(Environment.NewLine);
					text.Append(Environment.NewLine);
				}
				else
				{
					first = false;
				}

				text.Append(item);
			}

			string result = text.ToString();
			result = UIUtilities.BindestricheMitMinusErsetzen(result);
			return result;
		}

		/// <summary>
		/// For a successful case with at least one message left after filtering out AHRI messages,
		/// the notes box shows those messages. Otherwise it shows the control's current error
		/// message, and if there is none it is cleared. The hint icon is refreshed afterwards.
		/// </summary>
		private void SetzeHinweisText(Fall fall)
		{
			var meldungen = HoleMeldungenFürFall(fall);
			meldungen = meldungen.Where(MeldungInMaskeAnzeigen).ToList();

			var istFallErfolgreich = false;
			FehlerMeldung letzteFehlerMeldung = null;

			if (m_Produkt != null && m_ProduktControl != null)
			{
				istFallErfolgreich = fall == Fall.Fall1 ? m_ProduktControl.IstFall1Erfolgreich : m_ProduktControl.IstFall2Erfolgreich;
				letzteFehlerMeldung = m_ProduktControl.HoleAktuelleFehlerMeldung(fall);
			}

			TextBox hinweisTextBox = fall == Fall.Fall1 ? txtHinweisFall1 : txtHinweisFall2;

			if (meldungen.Count() > 0 & istFallErfolgreich)
			{
				hinweisTextBox.Text = ErstelleMeldungenText(meldungen);
			}
			else if(letzteFehlerMeldung != null)
			{
				hinweisTextBox.Text = letzteFehlerMeldung.GetText(m_LocalUnitSystemManager);
				hinweisTextBox.Text = UIUtilities.BindestricheMitMinusErsetzen(hinweisTextBox.Text);
			}
			else
			{
				//Keine Hints oder Warnings vorhanden
				hinweisTextBox.Text = null;
			}
			
			SetzeHinweisIcon();
		}

		private bool MeldungInMaskeAnzeigen(Meldung meldung)
		{
			var istAhriMeldung = AhriUtilities.IstAhriMeldung(meldung.MeldungsId);
			return !istAhriMeldung;
		}

		/// <summary>
		/// Uses all messages of both cases, including AHRI messages filtered out of the notes
		/// boxes; a warning in either case wins over info. With neither, the button is hidden.
		/// </summary>
		private void SetzeHinweisIcon()
		{
			var fall1Messages = HoleMeldungenFürFall(Fall.Fall1).ToArray();
			var fall2Messages = HoleMeldungenFürFall(Fall.Fall2).ToArray();

			bool warningVorhanden = fall1Messages.Any(a => a.Typ == MeldungsTyp.Warnung) ||
				fall2Messages.Any(a => a.Typ == MeldungsTyp.Warnung);
			bool infoVorhanden = fall1Messages.Any(a => a.Typ == MeldungsTyp.Hinweis) ||
				fall2Messages.Any(a => a.Typ == MeldungsTyp.Hinweis);

			if (warningVorhanden)
			{
				this.buttonHinweiseAnzeigen.Image = UIUtilities.HoleWarnungBild();
			}
			else if (infoVorhanden)
			{
				this.buttonHinweiseAnzeigen.Image = UIUtilities.HoleInfoBild();
			}

			this.buttonHinweiseAnzeigen.Visible = warningVorhanden | infoVorhanden;
		}

		/// <summary>
		/// Builds name and version, the window number when above zero, then the loaded file name or
		/// else the product combo text, then the server marker and download progress. Example:
		/// window 2, no file, product text P, no server mode, no download gives name and version, "
		/// (2) - P".
		/// </summary>
		private void AktualisiereTitel()
		{
			var serverInfo = Utilities.IstServerBetrieb ? " " + TextService.Get("Allgemein.ServerBetrieb") + " " : "";

			var titel = UIUtilities.HoleApplikationsNameMitVersion(this.m_EnvironmentMode);

			if (m_FormId > 0)
			{
				titel = titel + " (" + m_FormId + ")";
			}

			string produktDateiname = null;

			if (m_Produkt != null)
			{
				produktDateiname = UIUtilities.HoleGeladeneDatei(m_Produkt);
			}

			if(String.IsNullOrEmpty(produktDateiname) == false)
			{
				titel = titel + " - " + produktDateiname;
			}
			else if(String.IsNullOrEmpty(this.cbProdukt.Text) == false)
			{
				titel = titel + " - " + cbProdukt.Text;
			}

			titel = titel + serverInfo;

			this.Text = titel + HoleDownloadInfo();
		}

		/// <summary>
		/// Null when no updater exists or nothing is downloading, so the title gets no progress
		/// part.
		/// </summary>
		private string HoleDownloadInfo()
		{
			if (this.m_AppUpdater != null && m_AppUpdater.IsDownloading)
			{
				return "          Download-Status: " + m_AppUpdater.ProgressPercentage + "%";
			}

			return null;
		}

		#endregion

		#region ToolStrip Buttons

		/// <summary>
		/// A cancelled dialog leaves the path null and nothing is loaded; otherwise the device type
		/// choice is cleared before the file is loaded.
		/// </summary>
		private void openToolStripButton_Click(object sender, EventArgs e)
		{
			string produktDatei = null;

			OpenFileDialog opfOpenProject = new OpenFileDialog();

			opfOpenProject.InitialDirectory = UIUtilities.HolePfad(m_LetzterÖffnenpfad, AllgemeineParameter.Einstellungen.Speicherpfad);

			// zulässige Dateifilter holen
			opfOpenProject.Filter = UIUtilities.HoleAlleWinpolyDateienFilter();

			// Dialog anzeigen
			if (opfOpenProject.ShowDialog(this) == DialogResult.OK)
			{
				produktDatei = opfOpenProject.FileName;
				m_LetzterÖffnenpfad = Path.GetDirectoryName(produktDatei);
			}

			if (String.IsNullOrEmpty(produktDatei) == false)
			{
				LöscheGerätetypenAuswahl();

				LadeProdukt(null, produktDatei, false);
			}
		}

		/// <summary>
		/// Resets to the 'no device type' entry only when there are real entries. The index change
		/// runs the device type handler, which clears product fields and recalculates; an index
		/// already at 0 raises nothing.
		/// </summary>
		private void LöscheGerätetypenAuswahl()
		{
			if(this.toolStripComboBoxGerätetypen.Enabled && this.toolStripComboBoxGerätetypen.Items.Count > 1)
			{
				this.toolStripComboBoxGerätetypen.SelectedIndex = 0;
			}
		}

		private void infoToolStripButton_Click(object sender, EventArgs e)
		{
			frmInfo frmInfo = new frmInfo();
			frmInfo.ShowDialog(this);
		}

		/// <summary>
		/// The unit flag is read before the dialog is disposed. Cancel returns without
		/// recalculating. Only a database path change, compared without case, clears the price and
		/// device type flags, reloads the parameters and shows or hides the customer controls
		/// before listeners are informed. A changed unit system resets the global manager.
		/// </summary>
		private void vorgabenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			var oldDatabasePath = AllgemeineParameter.DatenbankPfad;

			var dlg = new frmEinstellungen();
			var dialogResult = dlg.ShowDialog(this);
			var unitSystemGeändert = dlg.IstEinheitenSystemGeändert;

			dlg.Dispose();

			if (dialogResult != DialogResult.OK)
			{
				return;
			}

			if (String.Compare(oldDatabasePath, AllgemeineParameter.DatenbankPfad, true, CultureInfo.InvariantCulture) != 0)
			{
				AllgemeineParameter.PreiseWählbar = false;
				AllgemeineParameter.KundentypenVorhanden = false;

				AllgemeineParameter.Load(false, false);

				if (AllgemeineParameter.PreiseWählbar)
				{
					this.toolStripLabelKunde.Visible = true;
					this.toolStripComboBoxKunden.Visible = true;

					KundendatenInitialisieren();
				}
				else
				{
					this.toolStripLabelKunde.Visible = false;
					this.toolStripComboBoxKunden.Visible = false;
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

			if(unitSystemGeändert)
			{
				AllgemeineParameter.GlobalUnitSystemManager.Reset();
			}

			WerteBerechnen(Fall.undef);
		}

		/// <summary>
		/// Opens the device type editor for the selected customer; a chosen type is loaded as the
		/// current product. Unsaved editor changes are dropped by reading the customer's file
		/// again, and after a save the device type list is rebuilt.
		/// </summary>
		private void kundentypenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (AllgemeineParameter.PreiseWählbar && AllgemeineParameter.KundentypenVorhanden)
			{
				//Änderung von Kundenspezifischen Daten
				var ersatzAuslegung = m_Produkt != null && (m_Produkt.HoleProduktControl().IstFall2Erfolgreich || m_Produkt.HoleProduktControl().IstFall1Erfolgreich) ?
					m_Produkt.HoleDatenObjekt(true) : null;

				frmGerätetypen dlg = new frmGerätetypen((string)SelektierterKunde["KUNDE"], this.EnvironmentMode);
				dlg.ShowDialog();

				if (dlg.GewählterTyp != null)
				{
					LöscheGerätetypenAuswahl();
					LadeProdukt(null, dlg.GewählterTyp.Tauscher, false);
				}

				//Nach Laden des Tauschers, muss man die Geräteauswahl bereinigen; falls eine Änderung oder gespeichert wurde
				if (dlg.NichtGespeicherteÄnderungenVorhanden)
				{
					//Nicht gespeicherte Änderungen; neu laden
					AllgemeineParameter.Kundentypen = KundentypenDataTable.Deserialize(AllgemeineParameter.KundentypenFilename);
				}

				if (dlg.WurdeGespeichert)
				{
					//Falls gespeichert wurde, Gerätetypen neu laden
					AktualsiereGerätetypenComboBox();
				}


				dlg.Dispose();
			}
		}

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
			this.openToolStripButton.ToolTipText = TextService.Get("Allgemein.Leiste.Öffnen");
			this.saveToolStripButton.ToolTipText = TextService.Get("Allgemein.Leiste.Speichern");
			this.saveAsToolStripButton.ToolTipText = TextService.Get("Allgemein.Leiste.SpeichernUnter");
			this.printToolStripButton.ToolTipText = TextService.Get("Allgemein.Leiste.Drucken");
			this.printPreviewToolStripButton.ToolTipText = TextService.Get("Allgemein.Leiste.Seitenansicht");
			this.settingsToolStripDropDownButton.ToolTipText = TextService.Get("Allgemein.Leiste.Einstellungen");
			this.infoToolStripButton.ToolTipText = TextService.Get("Allgemein.Leiste.Info");
			this.newToolStripButton.ToolTipText = TextService.Get("Allgemein.Leiste.NeuesFenster");
			this.toolStripButtonSI.ToolTipText = TextService.Get("Allgemein.Leiste.SI");
			this.toolStripButtonIP.ToolTipText = TextService.Get("Allgemein.Leiste.IP");

			this.vorgabenToolStripMenuItem.Text = TextService.Get("Allgemein.Leiste.Vorgaben");
			this.kundentypenToolStripMenuItem.Text = TextService.Get("Allgemein.Leiste.Kundentypen");
			this.updateToolStripMenuItem.Text = TextService.Get("Allgemein.Leiste.Update");
			this.programmUpdateToolStripMenuItem.Text = TextService.Get("Allgemein.Leiste.ProgrammUpdate");

			this.toolStripLabelGerätetyp.Text = TextService.Get("Allgemein.Leiste.Gerätetyp");
			this.toolStripLabelKunde.Text = TextService.Get("Allgemein.Leiste.Kunde");
		}

		/// <summary>
		/// Copies the two volume values from case 1's inlet control to case 2's inlet control.
		/// </summary>
		private void buttonMengeNachFall2_Click(object sender, EventArgs e)
		{
			double? volumen;
			double? außenluftZulaufVolumen;

			eintrittControlFall1.HoleVolumen(out volumen, out außenluftZulaufVolumen);

			eintrittControlFall2.SetzeVolumen(volumen, außenluftZulaufVolumen);
		}

		/// <summary>
		/// Unlike the notes boxes, the dialog gets every message of both cases, each with its own
		/// warning or info image.
		/// </summary>
		private void buttonHinweiseAnzeigen_Click(object sender, EventArgs e)
		{
			Meldung[] messagesFall1 = HoleMeldungenFürFall(Fall.Fall1).ToArray();
			string textFall1 = ErstelleMeldungenText(messagesFall1);
			Image messageIconFall1 = HoleMeldungenBild(messagesFall1);

			Meldung[] messageFall2 = HoleMeldungenFürFall(Fall.Fall2).ToArray();
			string textFall2 = ErstelleMeldungenText(messageFall2);
			Image messageIconFall2 = HoleMeldungenBild(messageFall2);

			frmMeldungen frmMeldungen = new frmMeldungen(textFall1, messageIconFall1, textFall2, messageIconFall2);
			frmMeldungen.ShowDialog(this);
		}

		/// <summary>
		/// Warning image when any message is a warning, info image for other messages, null for an
		/// empty array.
		/// </summary>
		private static Image HoleMeldungenBild(Meldung[] meldungen)
		{
			if (meldungen.Any())
			{
				if (meldungen.Any(a => a.Typ == MeldungsTyp.Warnung))
				{
					return UIUtilities.HoleWarnungBild();
				}
				else
				{
					return UIUtilities.HoleInfoBild();
				}
			}

			return null;
		}

		private void newToolStripButton_Click(object sender, EventArgs e)
		{
			ShowNewForm(this.m_EnvironmentMode);
		}

		/// <summary>
		/// Row of the chosen customer; null while the box is hidden or disabled, or on the 'no
		/// customer' entry.
		/// </summary>
		private DataRow SelektierterKunde
		{
			get
			{
				if (toolStripComboBoxKunden.Visible && toolStripComboBoxKunden.Enabled)
				{
					var eintrag = toolStripComboBoxKunden.SelectedItem as KundenEintrag;
					if (eintrag != null && eintrag.IstKeinKunde == false)
					{
						return eintrag.KundenRow;
					}
				}

				return null;
			}
		}

		/// <summary>
		/// BeginInvoke throws while the window has no handle or is gone; such updates are dropped
		/// and the next event sets the title again.
		/// </summary>
		void m_AppUpdater_ProgressPercentageChanged(object sender, EventArgs e)
		{
			try
			{
				this.BeginInvoke(new System.Threading.ThreadStart(this.AktualisiereTitel));
			}
			catch (Exception)
			{
			}
		}

		void m_AppUpdater_IsDownloadingChanged(object sender, EventArgs e)
		{
			try
			{
				//Download Änderung kann über Thread aufgerufen werden, daher zusätzlich invoken.
				this.BeginInvoke(new System.Threading.ThreadStart(this.AktualisiereTitel));
			}
			catch (Exception)
			{
			}
		}

		#endregion

		/// <summary>
		/// A real device type has its data object adjusted and loaded as the product; exceptions
		/// from that are ignored. The 'none' entry clears product-specific fields and recalculates,
		/// once the handle exists.
		/// </summary>
		private void toolStripComboBoxGerätetypen_SelectedIndexChanged(object sender, EventArgs e)
		{
			var eintrag = this.toolStripComboBoxGerätetypen.SelectedItem as GerätetypEintrag;
			if (eintrag != null && eintrag.IstGerätetyp)
			{
				try
				{
					UpgradeGeräteTypenTauscher(eintrag.Tauscher);
					LadeProdukt(null, eintrag.Tauscher, false);
				}
				catch (Exception) { }
            }
            else if(this.IsHandleCreated)
            {
                LöscheProduktspezifischeFelder();
                WerteBerechnen(Fall.undef);
            }
		}

		/// <summary>
		/// For the three data object types checked here, a StandardVolumen flow type is replaced by
		/// NennVolumen; other objects and other flow types stay as they are. The object is changed
		/// in place, so the device type entry holding it changes as well.
		/// </summary>
		private void UpgradeGeräteTypenTauscher(object eintragTauscher)
		{
			var he = eintragTauscher as HE;
			if (he != null)
			{
				if (he.Methode == AllgemeineTypen.VolumenstromTyp.StandardVolumen)
				{
					he.Methode = AllgemeineTypen.VolumenstromTyp.NennVolumen;
				}
			}

			var accu = eintragTauscher as CalvoNor.Net.Accubloc;
			if (accu != null)
			{
				if (accu.Methode == AllgemeineTypen.VolumenstromTyp.StandardVolumen)
				{
					accu.Methode = AllgemeineTypen.VolumenstromTyp.NennVolumen;
				}
			}

			var gegenstrom = eintragTauscher as Gegenstrom;
			if(gegenstrom != null)
			{
				if(gegenstrom.StromTyp == AllgemeineTypen.VolumenstromTyp.StandardVolumen)
				{
					gegenstrom.StromTyp = AllgemeineTypen.VolumenstromTyp.NennVolumen;
				}
			}
		}

		/// <summary>
		/// Clears the project's alternative weight, alternative price and product hints, which
		/// belong to the previous product or device type.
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
		/// Linear search over the customer entries; null for an empty id or when no entry has that
		/// code.
		/// </summary>
		private string HoleKundeVonKundenId(string kundenID)
		{
			if (!String.IsNullOrEmpty(kundenID))
			{
				foreach (KundenEintrag k in this.toolStripComboBoxKunden.Items)
				{
					if (k.KD_KENNER == kundenID)
					{
						return k.KUNDE;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Opens the extended results only when the product control offers them and the list is not
		/// empty.
		/// </summary>
		private void buttonWeitereErgebnisse_Click(object sender, EventArgs e)
		{
			var produktErgebnisse = UIUtilities.GetServiceOfObjectOrNull<IErweiterteErgebnisse>(m_ProduktControl);
			if (produktErgebnisse == null)
			{
				return;
			}

			var zeilen = produktErgebnisse.ErweiterteErgebnisse;
			if (zeilen != null && zeilen.Count > 0)
			{
				frmErweiterteErgebnisse frmerg = new frmErweiterteErgebnisse(zeilen);
				frmerg.ShowDialog(this);
			}
		}

		/// <summary>
		/// The button is shown only when the control offers extended results, the list is not empty
		/// and the special-user check passes.
		/// </summary>
		private void SetzeSichtbarkeitVonWeitereErgebnisseAnzeigen()
		{
			bool visible = false;

			var produktErgebnisse = UIUtilities.GetServiceOfObjectOrNull<IErweiterteErgebnisse>(m_ProduktControl);

			if (produktErgebnisse == null)
			{
				this.buttonWeitereErgebnisse.Visible = false;
				return;
			}

			var moreResults = produktErgebnisse.ErweiterteErgebnisse;

			if (moreResults != null && moreResults.Count > 0)
			{
				visible = true;
			}

			this.buttonWeitereErgebnisse.Visible = visible && AllgemeineParameter.IstEvbetoBenutzer();
		}

		private void programmUpdateToolStripMenuItem_Click(object sender, EventArgs e)
		{
			var dlgUpdate = new frmProgramUpdate();
			dlgUpdate.ShowDialog(this);
			dlgUpdate.Dispose();
		}

		private void lblInfosLink_Click(object sender, EventArgs e)
		{
			frmErpBezugskonfiguration frmErpBezugskonfiguration = new frmErpBezugskonfiguration();
			frmErpBezugskonfiguration.ShowDialog(this);
		}

		/// <summary>
		/// Acts only for the button that became checked, not the one that was cleared. It loads
		/// that option's product and stores the option as the group entry's choice, so reselecting
		/// the group brings it back.
		/// </summary>
		private void optProduktOption1_CheckedChanged(object sender, EventArgs e)
		{
			if (this.optProduktOption1.Checked == false)
			{
				return;
			}

			var produktEintrag = (ProduktEintrag)this.optProduktOption1.Tag;
			ProduktWechselAngefordert(produktEintrag.TypedValue, produktEintrag.ProduktKategorie);

			var gewählterEintrag = (ProduktEintrag)cbProdukt.SelectedItem;
			if (gewählterEintrag != null)
			{
				gewählterEintrag.GewählteOption = produktEintrag;
			}
		}

		private void optProduktOption2_CheckedChanged(object sender, EventArgs e)
		{
			if (this.optProduktOption2.Checked == false)
			{
				return;
			}

			var produktEintrag = (ProduktEintrag)this.optProduktOption2.Tag;
			ProduktWechselAngefordert(produktEintrag.TypedValue, produktEintrag.ProduktKategorie);

			var gewählterEintrag = (ProduktEintrag)cbProdukt.SelectedItem;
			if (gewählterEintrag != null)
			{
				gewählterEintrag.GewählteOption = produktEintrag;
			}
		}

		/// <summary>
		/// Product-specific project fields and the device type choice belong to the old product, so
		/// they are cleared before loading the new product without a source.
		/// </summary>
		private void ProduktWechselAngefordert(string produktTypId, ProduktKategorie? produktKategorie)
		{
			LöscheProduktspezifischeFelder();
			LöscheGerätetypenAuswahl();

			LadeProdukt(produktTypId, null, false, produktKategorie);
		}

		/// <summary>
		/// Keeps the product combo, option buttons and info icon in line with a category the
		/// product control changed itself.
		/// </summary>
		void ProduktKategorieSupport_ProduktKategorieChanged(object sender, EventArgs e)
		{
			var produktKategorieSupport = (IProduktKategorieSupport)sender;
			AktualisiereProduktAuswahl(m_Produkt.ProduktBeschreibung.ProduktId, produktKategorieSupport.ProduktKategorie);
			AktualisiereProduktInformationen(produktKategorieSupport.ProduktKategorie);
		}

		/// <summary>
		/// Finds the entry for product id and category: a plain entry must match both, a group
		/// entry matches through one of its options, which becomes its choice. An option match does
		/// not end the outer loop, so a later plain match replaces it. The entry is selected
		/// without the handler, so no reload happens; with no match the selection becomes null.
		/// </summary>
		private void AktualisiereProduktAuswahl(string produktId, ProduktKategorie? produktKategorie)
		{
			ProduktEintrag eintrag = null;

			foreach (ProduktEintrag item in cbProdukt.Items)
			{
				//Auswahl setzen:
				//-Bei Optionsgruppe über Option, z.B. Vapobloc Kreuzströmer
				//-Bei einfacher Auswahl immer

				if (item.TypedValue == produktId)
				{
					if (item.ProduktKategorie == produktKategorie)
					{
						eintrag = item;
						break;
					}
				}

				if (item.Optionen != null)
				{
					foreach (var item1 in item.Optionen)
					{
						if (item1.TypedValue == produktId &&
							item1.ProduktKategorie == produktKategorie)
						{
							eintrag = item;
							eintrag.GewählteOption = item1;
							break;
						}
					}
				}
			}

			cbProdukt.SelectedValueChanged -= cbProdukt_SelectedValueChanged;
			cbProdukt.SelectedItem = eintrag;
			cbProdukt.SelectedValueChanged += cbProdukt_SelectedValueChanged;

			AktualisiereProduktOptionsAuswahl(eintrag);
		}

		/// <summary>
		/// Group entries show two radio buttons for the first and last option and check the one
		/// matching the current choice; their handlers are off meanwhile so checking does not load
		/// a product. Plain entries hide both buttons; null changes nothing.
		/// </summary>
		private void AktualisiereProduktOptionsAuswahl(ProduktEintrag selektierterEintrag)
		{
			if (selektierterEintrag != null)
			{
				if (selektierterEintrag.Optionen == null)
				{
					this.optProduktOption1.Visible = false;
					this.optProduktOption2.Visible = false;
					return;
				}

				var option1 = selektierterEintrag.Optionen.First();
				this.optProduktOption1.Tag = option1;
				this.optProduktOption1.Text = TextService.Get(option1.TextId);

				var option2 = selektierterEintrag.Optionen.Last();
				this.optProduktOption2.Tag = option2;
				this.optProduktOption2.Text = TextService.Get(option2.TextId);

				this.optProduktOption1.Visible = true;
				this.optProduktOption2.Visible = true;

				this.optProduktOption1.CheckedChanged -= this.optProduktOption1_CheckedChanged;
				this.optProduktOption2.CheckedChanged -= this.optProduktOption2_CheckedChanged;

				this.optProduktOption1.Checked = option1 == selektierterEintrag.GewählteOption;
				this.optProduktOption2.Checked = option2 == selektierterEintrag.GewählteOption;

				this.optProduktOption1.CheckedChanged += this.optProduktOption1_CheckedChanged;
				this.optProduktOption2.CheckedChanged += this.optProduktOption2_CheckedChanged;
			}
		}

		/// <summary>
		/// Only a language change needs the option texts and the outlet volume caption set again
		/// here; other properties are ignored.
		/// </summary>
		private void TextService_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if(e.PropertyName == "CurrentLanguage")
			{
				AktualisiereProduktOptionsAuswahl((ProduktEintrag)cbProdukt.SelectedItem);

				AktualisiereVolumenstromAustritt();
			}
		}

		/// <summary>
		/// Opens the product's info file for the current language and the control's category, if
		/// the product names one.
		/// </summary>
		private void pictureBoxProduktInfos_Click(object sender, EventArgs e)
		{
			ProduktKategorie? produktKategorie = null;

			var produktKategorieSupport = m_ProduktControl as IProduktKategorieSupport;
			if (produktKategorieSupport != null)
			{
				produktKategorie = produktKategorieSupport.ProduktKategorie;
			}

			string filename = HoleAktuellenProduktInformationsDateiName(produktKategorie);

			if (String.IsNullOrEmpty(filename) == false)
			{
				PdfFileOpener.ShowInfoFile(filename, WebUtilities.HoleInfoUrl("https://download.evbeto.example/info"));
			}
		}

		/// <summary>
		/// The culture id is lowercased before the lookup; without product or description the
		/// result is null.
		/// </summary>
		private string HoleAktuellenProduktInformationsDateiName(ProduktKategorie? aktiveProduktKategorie)
		{
			var informationsDatei = m_Produkt?.ProduktBeschreibung?.HoleProduktInformationsDateiName(
				TextService.Instance.CurrentLanguage.CultureId.ToLowerInvariant(),
				aktiveProduktKategorie);
			return informationsDatei;
		}

		/// <summary>
		/// Keeps one project panel in the group box whose .NET type name matches the one configured
		/// for the current product. A mismatching panel is removed, disposed and replaced by an
		/// instance created by reflection. The panel is then reset with project data, product and
		/// units, and only the ProjektControl type is translated here.
		/// </summary>
		private void AktualisiereProjektDatenControl()
		{
			var projektControl = groupBoxProjekt.Controls.OfType<IProjectPanel>().FirstOrDefault();

			var changeControl = false;

			//Prüfe ob in GroupBox ein Panel vorhanden ist; falls nicht erzeuge es
			if (projektControl == null)
			{
				changeControl = true;
			}
			else
			{
				//Prüfe ob das vorhandene Panel dem für das Produkt konfigurierten Typ entspricht
				var projektControlTypeName = UiCustomization.Instance.GetPanelDotNetType(CustomPanelType.ProjectPanel, m_Produkt.ProduktBeschreibung.ProduktId);
				if (projektControl.GetType().FullName != projektControlTypeName)
				{
					changeControl = true;
				}
			}

			if (changeControl)
			{
				if (projektControl != null)
				{
					//Lösche alten ProjektControl aus Groupbox
					groupBoxProjekt.Controls.Remove((Control)projektControl);
					((IDisposable)projektControl).Dispose();
					projektControl.ProjectDataChanged -= NeuesPanel_ProjectDataChanged;
				}


				var projektControlTypeName = UiCustomization.Instance.GetPanelDotNetType(CustomPanelType.ProjectPanel, m_Produkt.ProduktBeschreibung.ProduktId);
				// Type.GetType resolves a type outside the calling assembly and mscorlib only from
				// an assembly-qualified name; for an unknown name it returns null and
				// CreateInstance throws.
				var neuesProjektControl = (IProjectPanel)Activator.CreateInstance(Type.GetType(projektControlTypeName));

				//Füge neuen ProjektControl in Groupbox
				this.groupBoxProjekt.Controls.Add((Control)neuesProjektControl);
				neuesProjektControl.ProjectDataChanged += NeuesPanel_ProjectDataChanged;
			}

			//Projektpanel aktualisieren. Auslegung wird in nachfolgendem Schritt geladen.
			projektControl = groupBoxProjekt.Controls.OfType<IProjectPanel>().First();

			projektControl.Reset(m_ProjektDaten, m_Produkt, m_LocalUnitSystemManager);

			if (projektControl is ProjektControl)
			{
				ApplyTextsInternal((Control)projektControl);
			}

			ProjektDatenControlLayouten();
		}

		/// <summary>
		/// Example without scrolling: client width 1304 and group Left 524 give 1304 − 4 − 524 =
		/// 776, above the floor 768; the panel then gets bounds 14, 23, 761 and the group height
		/// minus 25.
		/// </summary>
		private void ProjektDatenControlLayouten()
		{
			#region Projektdaten
			{
				var maxWidth = this.ClientRectangle.Width - 4 - ((groupBoxProjekt.Left - this.AutoScrollPosition.X));
				groupBoxProjekt.Size = new Size(Math.Max(maxWidth, 768), groupBoxProjekt.Height);

				var projektControl = (Control)groupBoxProjekt.Controls.OfType<IProjectPanel>().FirstOrDefault();
				if (projektControl != null)
				{
					projektControl.SetBounds(14, 23, groupBoxProjekt.Width - 15, groupBoxProjekt.Height - 25);
				}
			}
			#endregion
		}

		private void NeuesPanel_ProjectDataChanged(object sender, EventArgs e)
		{
			WerteBerechnen(Fall.undef);
		}

		private void StandardToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ShowNewForm(EnvironmentMode.Standard);
		}

		private void AHRIModusToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ShowNewForm(EnvironmentMode.AHRI);
		}

		/// <summary>
		/// AHRI: the chosen option of the selected entry, or the entry itself, is used, and a
		/// product that is not an AHRI product falls back to Gegenstrom with Enthalpie. Standard:
		/// the last used product and category from the settings, else Gegenstrom without category.
		/// The new window opens 15 pixels right of and below this one.
		/// </summary>
		private void ShowNewForm(EnvironmentMode mode)
        {
            string typeId;
            ProduktKategorie? produktKategorie = null;

            if (mode == EnvironmentMode.AHRI)
            {
                var ahriProdukt = this.cbProdukt.SelectedItem as ProduktEintrag;
                if (ahriProdukt != null)
                {
                    if (ahriProdukt.GewählteOption != null)
                    {
                        ahriProdukt = ahriProdukt.GewählteOption;
                    }

                    typeId = ahriProdukt.TypedValue;
                    produktKategorie = ahriProdukt.ProduktKategorie;
                }
                else
                {
                    typeId = PlattentauscherProduktBeschreibung.Instance.ProduktId;
                }

                if (AhriUtilities.IstAhriProdukt(typeId, produktKategorie) == false)
                {
                    typeId = GegenstromProduktBeschreibung.Instance.ProduktId;
                    produktKategorie = ProduktKategorie.Enthalpie;
                }
            }
            else if (String.IsNullOrEmpty(AllgemeineParameter.Einstellungen.ZuletztVerwendetesProduktId) == false)
            {
                typeId = AllgemeineParameter.Einstellungen.ZuletztVerwendetesProduktId;
                produktKategorie = (ProduktKategorie?)AllgemeineParameter.Einstellungen.ZuletztVerwendeteProduktKategorie;
            }
            else
            {
                typeId = GegenstromProduktBeschreibung.Instance.ProduktId;
            }

            var newForm = new frmMain(typeId, produktKategorie, mode);

            newForm.Location = new Point(this.Left + 15, this.Top + 15);

            Program.ShowForm(newForm);
        }

		/// <summary>
		/// The header is hidden in AHRI mode and for any IP unit system; every other case shows it.
		/// </summary>
		private bool IstMitKopfZeile()
		{
			if (this.m_EnvironmentMode == EnvironmentMode.AHRI)
			{
				return false;
			}

			return !(this.m_LocalUnitSystemManager.UnitSystem is IpUnitSystem);
		}

		private bool IstMitTotalEffektivitätZeile()
		{
			return !this.IstMitKopfZeile();
		}

		/// <summary>
		/// A changed constants file can change results, so both cases are recalculated.
		/// </summary>
		void Instance_XmlDateiGeändert(object sender, EventArgs e)
		{
			WerteBerechnen(Fall.undef);
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Builds the controls and their layout. Most toolbar, combo and text box handlers are
		/// attached later in the constructor and InitControls, not here.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
			this.contextMenuStripBaureihe = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.contextMenuBaureiheAN = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuBaureiheCA = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuStripMethode = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.contextMenuMethodeKlimatechnik = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuMethodeMassenstrom = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuMethodeVerfahrenstechnik = new System.Windows.Forms.ToolStripMenuItem();
			this.groupBoxProjekt = new System.Windows.Forms.GroupBox();
			this.toolStrip = new System.Windows.Forms.ToolStrip();
			this.newToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.openToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.saveToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.saveAsToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.printToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.printPreviewToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.printPreviewAlteVersionToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparateMethode = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonSI = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonIP = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.settingsToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
			this.vorgabenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.programmUpdateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.kundentypenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.updateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripModusSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.AHRIModusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.standardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.infoToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripLabelKunde = new System.Windows.Forms.ToolStripLabel();
			this.toolStripComboBoxKunden = new System.Windows.Forms.ToolStripComboBox();
			this.toolStripLabelGerätetyp = new System.Windows.Forms.ToolStripLabel();
			this.toolStripComboBoxGerätetypen = new System.Windows.Forms.ToolStripComboBox();
			this.toolStripComboBoxSprachen = new System.Windows.Forms.ToolStripComboBox();
			this.groupBoxAustritt = new System.Windows.Forms.GroupBox();
			this.austrittControlFall2 = new AustrittControl();
			this.austrittControlFall1 = new AustrittControl();
			this.lblDichteAustritt = new NumberLabel();
			this.lblEnthalpieAustritt = new NumberLabel();
			this.lblAbsFeuchteAustritt = new NumberLabel();
			this.lblMassenstrommAustritt = new NumberLabel();
			this.lblRelFeuchteAustritt = new NumberLabel();
			this.lblVolumenstromAustritt = new NumberLabel();
			this.lblTemperaturAustritt = new NumberLabel();
			this.groupBoxEintritt = new System.Windows.Forms.GroupBox();
			this.eintrittControlFall1 = new EintrittControl();
			this.eintrittControlFall2 = new EintrittControl();
			this.lblFall2 = new System.Windows.Forms.Label();
			this.lblAussenluftFall2 = new System.Windows.Forms.Label();
			this.lblAussenluftFall1 = new System.Windows.Forms.Label();
			this.buttonMengeNachFall2 = new System.Windows.Forms.Button();
			this.lblAbluftFall2 = new System.Windows.Forms.Label();
			this.lblFall1 = new System.Windows.Forms.Label();
			this.lblAbluftFall1 = new System.Windows.Forms.Label();
			this.cbStrom = new System.Windows.Forms.ComboBox();
			this.lblEnthalpieEintritt = new NumberLabel();
			this.lblAbsFeuchteEintritt = new NumberLabel();
			this.lblTemperaturEintritt = new NumberLabel();
			this.cbAlternativeFeuchte = new System.Windows.Forms.ComboBox();
			this.lblProduktControlDummy = new System.Windows.Forms.Label();
			this.txtUmgebungsdruck = new NumberInputTextBox();
			this.txtLevel = new NumberInputTextBox();
			this.lblUmgebungsdruck = new NumberLabel();
			this.lblLevel = new NumberLabel();
			this.groupBoxErgebnis = new System.Windows.Forms.GroupBox();
			this.pictureBoxErpErfüllt = new System.Windows.Forms.PictureBox();
			this.lblInfosLink = new System.Windows.Forms.Label();
			this.lblHKlasseNorm = new System.Windows.Forms.Label();
			this.lblErpNorm = new System.Windows.Forms.Label();
			this.lblHKlasseEffizienz = new System.Windows.Forms.Label();
			this.lblErpEffizienz = new System.Windows.Forms.Label();
			this.lblEffizienz = new System.Windows.Forms.Label();
			this.ergebnisControlFall1 = new ErgebnisControl();
			this.txtHinweisFall2 = new System.Windows.Forms.TextBox();
			this.txtHinweisFall1 = new System.Windows.Forms.TextBox();
			this.buttonWeitereErgebnisse = new System.Windows.Forms.Button();
			this.buttonHinweiseAnzeigen = new System.Windows.Forms.Button();
			this.lblHinweise = new System.Windows.Forms.Label();
			this.ergebnisControlFall2 = new ErgebnisControl();
			this.groupBoxProdukt = new System.Windows.Forms.GroupBox();
			this.pictureBoxProduktInfos = new System.Windows.Forms.PictureBox();
			this.optProduktOption2 = new System.Windows.Forms.RadioButton();
			this.optProduktOption1 = new System.Windows.Forms.RadioButton();
			this.cbProdukt = new System.Windows.Forms.ComboBox();
			this.groupBoxUmgebung = new System.Windows.Forms.GroupBox();
			this.txtDifferenzDruck = new NumberInputTextBox();
			this.lblDifferenzDruck = new NumberLabel();
			this.contextMenuStripBaureihe.SuspendLayout();
			this.contextMenuStripMethode.SuspendLayout();
			this.toolStrip.SuspendLayout();
			this.groupBoxAustritt.SuspendLayout();
			this.groupBoxEintritt.SuspendLayout();
			this.groupBoxErgebnis.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxErpErfüllt)).BeginInit();
			this.groupBoxProdukt.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxProduktInfos)).BeginInit();
			this.groupBoxUmgebung.SuspendLayout();
			this.SuspendLayout();
			// 
			// contextMenuStripBaureihe
			// 
			this.contextMenuStripBaureihe.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.contextMenuBaureiheAN,
			this.contextMenuBaureiheCA});
			this.contextMenuStripBaureihe.Name = "contextMenuStripBaureihe";
			this.contextMenuStripBaureihe.Size = new System.Drawing.Size(141, 48);
			// 
			// contextMenuBaureiheAN
			// 
			this.contextMenuBaureiheAN.Name = "contextMenuBaureiheAN";
			this.contextMenuBaureiheAN.Size = new System.Drawing.Size(140, 22);
			this.contextMenuBaureiheAN.Text = "Baureihe AN";
			this.contextMenuBaureiheAN.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// contextMenuBaureiheCA
			// 
			this.contextMenuBaureiheCA.Name = "contextMenuBaureiheCA";
			this.contextMenuBaureiheCA.Size = new System.Drawing.Size(140, 22);
			this.contextMenuBaureiheCA.Text = "Baureihe CA";
			// 
			// contextMenuStripMethode
			// 
			this.contextMenuStripMethode.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.contextMenuMethodeKlimatechnik,
			this.contextMenuMethodeMassenstrom,
			this.contextMenuMethodeVerfahrenstechnik});
			this.contextMenuStripMethode.Name = "contextMenuStripMethode";
			this.contextMenuStripMethode.Size = new System.Drawing.Size(169, 70);
			// 
			// contextMenuMethodeKlimatechnik
			// 
			this.contextMenuMethodeKlimatechnik.Name = "contextMenuMethodeKlimatechnik";
			this.contextMenuMethodeKlimatechnik.Size = new System.Drawing.Size(168, 22);
			this.contextMenuMethodeKlimatechnik.Text = "StandardVolumen";
			// 
			// contextMenuMethodeMassenstrom
			// 
			this.contextMenuMethodeMassenstrom.Name = "contextMenuMethodeMassenstrom";
			this.contextMenuMethodeMassenstrom.Size = new System.Drawing.Size(168, 22);
			this.contextMenuMethodeMassenstrom.Text = "Massenstrom";
			// 
			// contextMenuMethodeVerfahrenstechnik
			// 
			this.contextMenuMethodeVerfahrenstechnik.Name = "contextMenuMethodeVerfahrenstechnik";
			this.contextMenuMethodeVerfahrenstechnik.Size = new System.Drawing.Size(168, 22);
			this.contextMenuMethodeVerfahrenstechnik.Text = "Verfahrenstechnik";
			// 
			// groupBoxProjekt
			// 
			this.groupBoxProjekt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
			this.groupBoxProjekt.Location = new System.Drawing.Point(524, 29);
			this.groupBoxProjekt.MinimumSize = new System.Drawing.Size(774, 72);
			this.groupBoxProjekt.Name = "groupBoxProjekt";
			this.groupBoxProjekt.Size = new System.Drawing.Size(774, 72);
			this.groupBoxProjekt.TabIndex = 0;
			this.groupBoxProjekt.TabStop = false;
			this.groupBoxProjekt.Text = "Projekt";
			// 
			// toolStrip
			// 
			this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.newToolStripButton,
			this.openToolStripButton,
			this.saveToolStripButton,
			this.saveAsToolStripButton,
			this.toolStripSeparator2,
			this.printToolStripButton,
			this.printPreviewToolStripButton,
			this.printPreviewAlteVersionToolStripButton,
			this.toolStripSeparateMethode,
			this.toolStripButtonSI,
			this.toolStripButtonIP,
			this.toolStripSeparator1,
			this.settingsToolStripDropDownButton,
			this.infoToolStripButton,
			this.toolStripLabelKunde,
			this.toolStripComboBoxKunden,
			this.toolStripLabelGerätetyp,
			this.toolStripComboBoxGerätetypen,
			this.toolStripComboBoxSprachen});
			this.toolStrip.Location = new System.Drawing.Point(0, 0);
			this.toolStrip.Name = "toolStrip";
			this.toolStrip.Size = new System.Drawing.Size(1304, 26);
			this.toolStrip.TabIndex = 93;
			this.toolStrip.Text = "ToolStrip";
			// 
			// newToolStripButton
			// 
			this.newToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.newToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("newToolStripButton.Image")));
			this.newToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.newToolStripButton.Name = "newToolStripButton";
			this.newToolStripButton.Size = new System.Drawing.Size(23, 23);
			this.newToolStripButton.Text = "Neues Fenster";
			this.newToolStripButton.Click += new System.EventHandler(this.newToolStripButton_Click);
			// 
			// openToolStripButton
			// 
			this.openToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.openToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("openToolStripButton.Image")));
			this.openToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.openToolStripButton.Name = "openToolStripButton";
			this.openToolStripButton.Size = new System.Drawing.Size(23, 23);
			this.openToolStripButton.Text = "openToolStripButton";
			// 
			// saveToolStripButton
			// 
			this.saveToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.saveToolStripButton.Enabled = false;
			this.saveToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("saveToolStripButton.Image")));
			this.saveToolStripButton.ImageTransparentColor = System.Drawing.Color.Black;
			this.saveToolStripButton.Name = "saveToolStripButton";
			this.saveToolStripButton.Size = new System.Drawing.Size(23, 23);
			this.saveToolStripButton.Text = "Speichern";
			this.saveToolStripButton.ToolTipText = "Speichern";
			// 
			// saveAsToolStripButton
			// 
			this.saveAsToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.saveAsToolStripButton.Enabled = false;
			this.saveAsToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("saveAsToolStripButton.Image")));
			this.saveAsToolStripButton.Name = "saveAsToolStripButton";
			this.saveAsToolStripButton.Size = new System.Drawing.Size(23, 23);
			this.saveAsToolStripButton.Text = "Speichern unter";
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 26);
			// 
			// printToolStripButton
			// 
			this.printToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.printToolStripButton.Enabled = false;
			this.printToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("printToolStripButton.Image")));
			this.printToolStripButton.ImageTransparentColor = System.Drawing.Color.Black;
			this.printToolStripButton.Name = "printToolStripButton";
			this.printToolStripButton.Size = new System.Drawing.Size(23, 23);
			this.printToolStripButton.Text = "Drucken";
			this.printToolStripButton.ToolTipText = "Drucken";
			// 
			// printPreviewToolStripButton
			// 
			this.printPreviewToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.printPreviewToolStripButton.Enabled = false;
			this.printPreviewToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("printPreviewToolStripButton.Image")));
			this.printPreviewToolStripButton.ImageTransparentColor = System.Drawing.Color.Black;
			this.printPreviewToolStripButton.Name = "printPreviewToolStripButton";
			this.printPreviewToolStripButton.Size = new System.Drawing.Size(23, 23);
			this.printPreviewToolStripButton.Text = "Druckvorschau";
			this.printPreviewToolStripButton.ToolTipText = "Druckvorschau";
			// 
			// printPreviewAlteVersionToolStripButton
			// 
			this.printPreviewAlteVersionToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.printPreviewAlteVersionToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("printPreviewAlteVersionToolStripButton.Image")));
			this.printPreviewAlteVersionToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.printPreviewAlteVersionToolStripButton.Name = "printPreviewAlteVersionToolStripButton";
			this.printPreviewAlteVersionToolStripButton.Size = new System.Drawing.Size(23, 23);
			this.printPreviewAlteVersionToolStripButton.Text = "Seitenansicht (letzte Speicherung)";
			// 
			// toolStripSeparateMethode
			// 
			this.toolStripSeparateMethode.Name = "toolStripSeparateMethode";
			this.toolStripSeparateMethode.Size = new System.Drawing.Size(6, 26);
			// 
			// toolStripButtonSI
			// 
			this.toolStripButtonSI.Checked = true;
			this.toolStripButtonSI.CheckState = System.Windows.Forms.CheckState.Checked;
			this.toolStripButtonSI.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripButtonSI.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonSI.Margin = new System.Windows.Forms.Padding(1, 1, 0, 2);
			this.toolStripButtonSI.Name = "toolStripButtonSI";
			this.toolStripButtonSI.Size = new System.Drawing.Size(23, 23);
			this.toolStripButtonSI.Text = "SI";
			this.toolStripButtonSI.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
			// 
			// toolStripButtonIP
			// 
			this.toolStripButtonIP.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripButtonIP.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonIP.Margin = new System.Windows.Forms.Padding(1, 1, 1, 2);
			this.toolStripButtonIP.Name = "toolStripButtonIP";
			this.toolStripButtonIP.Size = new System.Drawing.Size(23, 23);
			this.toolStripButtonIP.Text = "IP";
			this.toolStripButtonIP.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 26);
			// 
			// settingsToolStripDropDownButton
			// 
			this.settingsToolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.settingsToolStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.vorgabenToolStripMenuItem,
			this.programmUpdateToolStripMenuItem,
			this.kundentypenToolStripMenuItem,
			this.updateToolStripMenuItem,
			this.toolStripModusSeparator,
			this.AHRIModusToolStripMenuItem,
			this.standardToolStripMenuItem});
			this.settingsToolStripDropDownButton.Image = ((System.Drawing.Image)(resources.GetObject("settingsToolStripDropDownButton.Image")));
			this.settingsToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.settingsToolStripDropDownButton.Name = "settingsToolStripDropDownButton";
			this.settingsToolStripDropDownButton.Size = new System.Drawing.Size(29, 23);
			this.settingsToolStripDropDownButton.Text = "toolStripDropDownButton1";
			// 
			// vorgabenToolStripMenuItem
			// 
			this.vorgabenToolStripMenuItem.Name = "vorgabenToolStripMenuItem";
			this.vorgabenToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
			this.vorgabenToolStripMenuItem.Text = "Einstellungen";
			this.vorgabenToolStripMenuItem.Click += new System.EventHandler(this.vorgabenToolStripMenuItem_Click);
			// 
			// programmUpdateToolStripMenuItem
			// 
			this.programmUpdateToolStripMenuItem.Name = "programmUpdateToolStripMenuItem";
			this.programmUpdateToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
			this.programmUpdateToolStripMenuItem.Text = "Programm-Update";
			this.programmUpdateToolStripMenuItem.Click += new System.EventHandler(this.programmUpdateToolStripMenuItem_Click);
			// 
			// kundentypenToolStripMenuItem
			// 
			this.kundentypenToolStripMenuItem.Name = "kundentypenToolStripMenuItem";
			this.kundentypenToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
			this.kundentypenToolStripMenuItem.Text = "Kundentypen";
			this.kundentypenToolStripMenuItem.Click += new System.EventHandler(this.kundentypenToolStripMenuItem_Click);
			// 
			// updateToolStripMenuItem
			// 
			this.updateToolStripMenuItem.Name = "updateToolStripMenuItem";
			this.updateToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
			this.updateToolStripMenuItem.Text = "Datenbank-Update";
			this.updateToolStripMenuItem.Click += new System.EventHandler(this.updateToolStripMenuItem_Click);
			// 
			// toolStripModusSeparator
			// 
			this.toolStripModusSeparator.Name = "toolStripModusSeparator";
			this.toolStripModusSeparator.Size = new System.Drawing.Size(171, 6);
			this.toolStripModusSeparator.Visible = false;
			// 
			// AHRIModusToolStripMenuItem
			// 
			this.AHRIModusToolStripMenuItem.Name = "AHRIModusToolStripMenuItem";
			this.AHRIModusToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
			this.AHRIModusToolStripMenuItem.Text = "Winpoly.Net AHRI";
			this.AHRIModusToolStripMenuItem.Visible = false;
			// 
			// standardToolStripMenuItem
			// 
			this.standardToolStripMenuItem.Name = "standardToolStripMenuItem";
			this.standardToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
			this.standardToolStripMenuItem.Text = "Winpoly.Net";
			this.standardToolStripMenuItem.Visible = false;
			// 
			// infoToolStripButton
			// 
			this.infoToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.infoToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("infoToolStripButton.Image")));
			this.infoToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.infoToolStripButton.Name = "infoToolStripButton";
			this.infoToolStripButton.Size = new System.Drawing.Size(23, 23);
			this.infoToolStripButton.Text = "toolStripButton";
			this.infoToolStripButton.Click += new System.EventHandler(this.infoToolStripButton_Click);
			// 
			// toolStripLabelKunde
			// 
			this.toolStripLabelKunde.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.toolStripLabelKunde.Name = "toolStripLabelKunde";
			this.toolStripLabelKunde.Size = new System.Drawing.Size(49, 25);
			this.toolStripLabelKunde.Text = "Kunde:";
			this.toolStripLabelKunde.Visible = false;
			// 
			// toolStripComboBoxKunden
			// 
			this.toolStripComboBoxKunden.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.toolStripComboBoxKunden.Font = new System.Drawing.Font("Tahoma", 11.25F);
			this.toolStripComboBoxKunden.Margin = new System.Windows.Forms.Padding(1, 2, 1, 0);
			this.toolStripComboBoxKunden.Name = "toolStripComboBoxKunden";
			this.toolStripComboBoxKunden.Size = new System.Drawing.Size(200, 26);
			this.toolStripComboBoxKunden.Visible = false;
			// 
			// toolStripLabelGerätetyp
			// 
			this.toolStripLabelGerätetyp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.toolStripLabelGerätetyp.Name = "toolStripLabelGerätetyp";
			this.toolStripLabelGerätetyp.Size = new System.Drawing.Size(70, 25);
			this.toolStripLabelGerätetyp.Text = "Gerätetyp:";
			this.toolStripLabelGerätetyp.Visible = false;
			// 
			// toolStripComboBoxGerätetypen
			// 
			this.toolStripComboBoxGerätetypen.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.toolStripComboBoxGerätetypen.Font = new System.Drawing.Font("Tahoma", 11.25F);
			this.toolStripComboBoxGerätetypen.Margin = new System.Windows.Forms.Padding(1, 2, 1, 0);
			this.toolStripComboBoxGerätetypen.Name = "toolStripComboBoxGerätetypen";
			this.toolStripComboBoxGerätetypen.Size = new System.Drawing.Size(200, 26);
			this.toolStripComboBoxGerätetypen.Visible = false;
			// 
			// toolStripComboBoxSprachen
			// 
			this.toolStripComboBoxSprachen.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.toolStripComboBoxSprachen.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.toolStripComboBoxSprachen.Font = new System.Drawing.Font("Tahoma", 11.25F);
			this.toolStripComboBoxSprachen.Name = "toolStripComboBoxSprachen";
			this.toolStripComboBoxSprachen.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.toolStripComboBoxSprachen.Size = new System.Drawing.Size(121, 26);
			// 
			// groupBoxAustritt
			// 
			this.groupBoxAustritt.Controls.Add(this.austrittControlFall2);
			this.groupBoxAustritt.Controls.Add(this.austrittControlFall1);
			this.groupBoxAustritt.Controls.Add(this.lblDichteAustritt);
			this.groupBoxAustritt.Controls.Add(this.lblEnthalpieAustritt);
			this.groupBoxAustritt.Controls.Add(this.lblAbsFeuchteAustritt);
			this.groupBoxAustritt.Controls.Add(this.lblMassenstrommAustritt);
			this.groupBoxAustritt.Controls.Add(this.lblRelFeuchteAustritt);
			this.groupBoxAustritt.Controls.Add(this.lblVolumenstromAustritt);
			this.groupBoxAustritt.Controls.Add(this.lblTemperaturAustritt);
			this.groupBoxAustritt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
			this.groupBoxAustritt.Location = new System.Drawing.Point(6, 203);
			this.groupBoxAustritt.Margin = new System.Windows.Forms.Padding(4);
			this.groupBoxAustritt.Name = "groupBoxAustritt";
			this.groupBoxAustritt.Padding = new System.Windows.Forms.Padding(4);
			this.groupBoxAustritt.Size = new System.Drawing.Size(511, 194);
			this.groupBoxAustritt.TabIndex = 95;
			this.groupBoxAustritt.TabStop = false;
			this.groupBoxAustritt.Text = "Austritt";
			// 
			// austrittControlFall2
			// 
			this.austrittControlFall2.Location = new System.Drawing.Point(355, 18);
			this.austrittControlFall2.Name = "austrittControlFall2";
			this.austrittControlFall2.Size = new System.Drawing.Size(153, 164);
			this.austrittControlFall2.TabIndex = 25;
			// 
			// austrittControlFall1
			// 
			this.austrittControlFall1.Location = new System.Drawing.Point(183, 18);
			this.austrittControlFall1.Name = "austrittControlFall1";
			this.austrittControlFall1.Size = new System.Drawing.Size(153, 164);
			this.austrittControlFall1.TabIndex = 25;
			// 
			// lblDichteAustritt
			// 
			this.lblDichteAustritt.AutoEllipsis = true;
			this.lblDichteAustritt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblDichteAustritt.HideColonSuffix = true;
			this.lblDichteAustritt.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblDichteAustritt.Location = new System.Drawing.Point(8, 71);
			this.lblDichteAustritt.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblDichteAustritt.Name = "lblDichteAustritt";
			this.lblDichteAustritt.PhysicalQuantityType = PhysicalQuantityType.Density;
			this.lblDichteAustritt.Size = new System.Drawing.Size(173, 16);
			this.lblDichteAustritt.TabIndex = 24;
			this.lblDichteAustritt.Text = "Dichte [kg/m3]:";
			// 
			// lblEnthalpieAustritt
			// 
			this.lblEnthalpieAustritt.AutoEllipsis = true;
			this.lblEnthalpieAustritt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblEnthalpieAustritt.HideColonSuffix = true;
			this.lblEnthalpieAustritt.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblEnthalpieAustritt.Location = new System.Drawing.Point(9, 163);
			this.lblEnthalpieAustritt.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblEnthalpieAustritt.Name = "lblEnthalpieAustritt";
			this.lblEnthalpieAustritt.PhysicalQuantityType = PhysicalQuantityType.Enthalpy;
			this.lblEnthalpieAustritt.Size = new System.Drawing.Size(173, 16);
			this.lblEnthalpieAustritt.TabIndex = 24;
			this.lblEnthalpieAustritt.Text = "Enthalpie [kJ/kg]";
			// 
			// lblAbsFeuchteAustritt
			// 
			this.lblAbsFeuchteAustritt.AutoEllipsis = true;
			this.lblAbsFeuchteAustritt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblAbsFeuchteAustritt.HideColonSuffix = true;
			this.lblAbsFeuchteAustritt.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblAbsFeuchteAustritt.Location = new System.Drawing.Point(8, 141);
			this.lblAbsFeuchteAustritt.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblAbsFeuchteAustritt.Name = "lblAbsFeuchteAustritt";
			this.lblAbsFeuchteAustritt.PhysicalQuantityType = PhysicalQuantityType.AbsoluteHumidity;
			this.lblAbsFeuchteAustritt.Size = new System.Drawing.Size(173, 16);
			this.lblAbsFeuchteAustritt.TabIndex = 24;
			this.lblAbsFeuchteAustritt.Text = "Absolute Feuchte [g/kg]:";
			// 
			// lblMassenstrommAustritt
			// 
			this.lblMassenstrommAustritt.AutoEllipsis = true;
			this.lblMassenstrommAustritt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblMassenstrommAustritt.HideColonSuffix = true;
			this.lblMassenstrommAustritt.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblMassenstrommAustritt.Location = new System.Drawing.Point(8, 47);
			this.lblMassenstrommAustritt.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblMassenstrommAustritt.Name = "lblMassenstrommAustritt";
			this.lblMassenstrommAustritt.PhysicalQuantityType = PhysicalQuantityType.AirMass;
			this.lblMassenstrommAustritt.Size = new System.Drawing.Size(173, 16);
			this.lblMassenstrommAustritt.TabIndex = 21;
			this.lblMassenstrommAustritt.Text = "Massenstrom [kg/s]:";
			// 
			// lblRelFeuchteAustritt
			// 
			this.lblRelFeuchteAustritt.AlternativeUnit = "%";
			this.lblRelFeuchteAustritt.AutoEllipsis = true;
			this.lblRelFeuchteAustritt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblRelFeuchteAustritt.HideColonSuffix = true;
			this.lblRelFeuchteAustritt.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblRelFeuchteAustritt.Location = new System.Drawing.Point(8, 117);
			this.lblRelFeuchteAustritt.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblRelFeuchteAustritt.Name = "lblRelFeuchteAustritt";
			this.lblRelFeuchteAustritt.Size = new System.Drawing.Size(173, 16);
			this.lblRelFeuchteAustritt.TabIndex = 21;
			this.lblRelFeuchteAustritt.Text = "Relative Feuchte [%]:";
			// 
			// lblVolumenstromAustritt
			// 
			this.lblVolumenstromAustritt.AutoEllipsis = true;
			this.lblVolumenstromAustritt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblVolumenstromAustritt.HideColonSuffix = true;
			this.lblVolumenstromAustritt.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblVolumenstromAustritt.Location = new System.Drawing.Point(8, 23);
			this.lblVolumenstromAustritt.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblVolumenstromAustritt.Name = "lblVolumenstromAustritt";
			this.lblVolumenstromAustritt.PhysicalQuantityType = PhysicalQuantityType.AirVolume;
			this.lblVolumenstromAustritt.Size = new System.Drawing.Size(173, 16);
			this.lblVolumenstromAustritt.TabIndex = 20;
			this.lblVolumenstromAustritt.Text = "Volumenstrom [m3/h]:";
			// 
			// lblTemperaturAustritt
			// 
			this.lblTemperaturAustritt.AutoEllipsis = true;
			this.lblTemperaturAustritt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblTemperaturAustritt.HideColonSuffix = true;
			this.lblTemperaturAustritt.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblTemperaturAustritt.Location = new System.Drawing.Point(8, 94);
			this.lblTemperaturAustritt.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblTemperaturAustritt.Name = "lblTemperaturAustritt";
			this.lblTemperaturAustritt.PhysicalQuantityType = PhysicalQuantityType.Temperature;
			this.lblTemperaturAustritt.Size = new System.Drawing.Size(173, 16);
			this.lblTemperaturAustritt.TabIndex = 20;
			this.lblTemperaturAustritt.Text = "Temperatur [°C]:";
			// 
			// groupBoxEintritt
			// 
			this.groupBoxEintritt.Controls.Add(this.eintrittControlFall1);
			this.groupBoxEintritt.Controls.Add(this.eintrittControlFall2);
			this.groupBoxEintritt.Controls.Add(this.lblFall2);
			this.groupBoxEintritt.Controls.Add(this.lblAussenluftFall2);
			this.groupBoxEintritt.Controls.Add(this.lblAussenluftFall1);
			this.groupBoxEintritt.Controls.Add(this.buttonMengeNachFall2);
			this.groupBoxEintritt.Controls.Add(this.lblAbluftFall2);
			this.groupBoxEintritt.Controls.Add(this.lblFall1);
			this.groupBoxEintritt.Controls.Add(this.lblAbluftFall1);
			this.groupBoxEintritt.Controls.Add(this.cbStrom);
			this.groupBoxEintritt.Controls.Add(this.lblEnthalpieEintritt);
			this.groupBoxEintritt.Controls.Add(this.lblAbsFeuchteEintritt);
			this.groupBoxEintritt.Controls.Add(this.lblTemperaturEintritt);
			this.groupBoxEintritt.Controls.Add(this.cbAlternativeFeuchte);
			this.groupBoxEintritt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
			this.groupBoxEintritt.Location = new System.Drawing.Point(6, 29);
			this.groupBoxEintritt.Margin = new System.Windows.Forms.Padding(4);
			this.groupBoxEintritt.Name = "groupBoxEintritt";
			this.groupBoxEintritt.Padding = new System.Windows.Forms.Padding(4);
			this.groupBoxEintritt.Size = new System.Drawing.Size(511, 168);
			this.groupBoxEintritt.TabIndex = 1;
			this.groupBoxEintritt.TabStop = false;
			this.groupBoxEintritt.Text = "Eintritt";
			// 
			// eintrittControlFall1
			// 
			this.eintrittControlFall1.Location = new System.Drawing.Point(183, 46);
			this.eintrittControlFall1.Margin = new System.Windows.Forms.Padding(4);
			this.eintrittControlFall1.Name = "eintrittControlFall1";
			this.eintrittControlFall1.Size = new System.Drawing.Size(153, 120);
			this.eintrittControlFall1.TabIndex = 1;
			// 
			// eintrittControlFall2
			// 
			this.eintrittControlFall2.Location = new System.Drawing.Point(355, 46);
			this.eintrittControlFall2.Margin = new System.Windows.Forms.Padding(4);
			this.eintrittControlFall2.Name = "eintrittControlFall2";
			this.eintrittControlFall2.Size = new System.Drawing.Size(153, 120);
			this.eintrittControlFall2.TabIndex = 2;
			// 
			// lblFall2
			// 
			this.lblFall2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
			this.lblFall2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblFall2.Location = new System.Drawing.Point(344, 11);
			this.lblFall2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblFall2.Name = "lblFall2";
			this.lblFall2.Size = new System.Drawing.Size(161, 16);
			this.lblFall2.TabIndex = 31;
			this.lblFall2.Text = "Fall2";
			this.lblFall2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lblAussenluftFall2
			// 
			this.lblAussenluftFall2.AutoSize = true;
			this.lblAussenluftFall2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblAussenluftFall2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblAussenluftFall2.Location = new System.Drawing.Point(356, 27);
			this.lblAussenluftFall2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblAussenluftFall2.Name = "lblAussenluftFall2";
			this.lblAussenluftFall2.Size = new System.Drawing.Size(69, 16);
			this.lblAussenluftFall2.TabIndex = 31;
			this.lblAussenluftFall2.Text = "Aussenluft";
			// 
			// lblAussenluftFall1
			// 
			this.lblAussenluftFall1.AutoSize = true;
			this.lblAussenluftFall1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblAussenluftFall1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblAussenluftFall1.Location = new System.Drawing.Point(184, 28);
			this.lblAussenluftFall1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblAussenluftFall1.Name = "lblAussenluftFall1";
			this.lblAussenluftFall1.Size = new System.Drawing.Size(69, 16);
			this.lblAussenluftFall1.TabIndex = 31;
			this.lblAussenluftFall1.Text = "Aussenluft";
			// 
			// buttonMengeNachFall2
			// 
			this.buttonMengeNachFall2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonMengeNachFall2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.buttonMengeNachFall2.Location = new System.Drawing.Point(330, 45);
			this.buttonMengeNachFall2.Margin = new System.Windows.Forms.Padding(0);
			this.buttonMengeNachFall2.Name = "buttonMengeNachFall2";
			this.buttonMengeNachFall2.Size = new System.Drawing.Size(24, 24);
			this.buttonMengeNachFall2.TabIndex = 37;
			this.buttonMengeNachFall2.Text = ">";
			this.buttonMengeNachFall2.UseVisualStyleBackColor = true;
			this.buttonMengeNachFall2.Click += new System.EventHandler(this.buttonMengeNachFall2_Click);
			// 
			// lblAbluftFall2
			// 
			this.lblAbluftFall2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblAbluftFall2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblAbluftFall2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblAbluftFall2.Location = new System.Drawing.Point(429, 28);
			this.lblAbluftFall2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblAbluftFall2.Name = "lblAbluftFall2";
			this.lblAbluftFall2.Size = new System.Drawing.Size(69, 16);
			this.lblAbluftFall2.TabIndex = 30;
			this.lblAbluftFall2.Text = "Abluft";
			this.lblAbluftFall2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblFall1
			// 
			this.lblFall1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
			this.lblFall1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblFall1.Location = new System.Drawing.Point(177, 11);
			this.lblFall1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblFall1.Name = "lblFall1";
			this.lblFall1.Size = new System.Drawing.Size(160, 16);
			this.lblFall1.TabIndex = 30;
			this.lblFall1.Text = "Fall1";
			this.lblFall1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lblAbluftFall1
			// 
			this.lblAbluftFall1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblAbluftFall1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblAbluftFall1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblAbluftFall1.Location = new System.Drawing.Point(257, 28);
			this.lblAbluftFall1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblAbluftFall1.Name = "lblAbluftFall1";
			this.lblAbluftFall1.Size = new System.Drawing.Size(70, 16);
			this.lblAbluftFall1.TabIndex = 30;
			this.lblAbluftFall1.Text = "Abluft";
			this.lblAbluftFall1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// cbStrom
			// 
			this.cbStrom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbStrom.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.cbStrom.FormattingEnabled = true;
			this.cbStrom.Location = new System.Drawing.Point(8, 45);
			this.cbStrom.Margin = new System.Windows.Forms.Padding(4);
			this.cbStrom.Name = "cbStrom";
			this.cbStrom.Size = new System.Drawing.Size(173, 24);
			this.cbStrom.TabIndex = 0;
			// 
			// lblEnthalpieEintritt
			// 
			this.lblEnthalpieEintritt.AutoEllipsis = true;
			this.lblEnthalpieEintritt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblEnthalpieEintritt.HideColonSuffix = true;
			this.lblEnthalpieEintritt.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblEnthalpieEintritt.Location = new System.Drawing.Point(9, 143);
			this.lblEnthalpieEintritt.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblEnthalpieEintritt.Name = "lblEnthalpieEintritt";
			this.lblEnthalpieEintritt.PhysicalQuantityType = PhysicalQuantityType.Enthalpy;
			this.lblEnthalpieEintritt.Size = new System.Drawing.Size(173, 16);
			this.lblEnthalpieEintritt.TabIndex = 24;
			this.lblEnthalpieEintritt.Text = "Enthalpie [kJ/kg]:";
			// 
			// lblAbsFeuchteEintritt
			// 
			this.lblAbsFeuchteEintritt.AutoEllipsis = true;
			this.lblAbsFeuchteEintritt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblAbsFeuchteEintritt.HideColonSuffix = true;
			this.lblAbsFeuchteEintritt.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblAbsFeuchteEintritt.Location = new System.Drawing.Point(8, 121);
			this.lblAbsFeuchteEintritt.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblAbsFeuchteEintritt.Name = "lblAbsFeuchteEintritt";
			this.lblAbsFeuchteEintritt.PhysicalQuantityType = PhysicalQuantityType.AbsoluteHumidity;
			this.lblAbsFeuchteEintritt.Size = new System.Drawing.Size(173, 16);
			this.lblAbsFeuchteEintritt.TabIndex = 24;
			this.lblAbsFeuchteEintritt.Text = "Absolute Feuchte [g/kg]:";
			// 
			// lblTemperaturEintritt
			// 
			this.lblTemperaturEintritt.AutoEllipsis = true;
			this.lblTemperaturEintritt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblTemperaturEintritt.HideColonSuffix = true;
			this.lblTemperaturEintritt.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblTemperaturEintritt.Location = new System.Drawing.Point(8, 74);
			this.lblTemperaturEintritt.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblTemperaturEintritt.Name = "lblTemperaturEintritt";
			this.lblTemperaturEintritt.PhysicalQuantityType = PhysicalQuantityType.Temperature;
			this.lblTemperaturEintritt.Size = new System.Drawing.Size(173, 16);
			this.lblTemperaturEintritt.TabIndex = 20;
			this.lblTemperaturEintritt.Text = "Temperatur [°C]:";
			// 
			// cbAlternativeFeuchte
			// 
			this.cbAlternativeFeuchte.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbAlternativeFeuchte.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.cbAlternativeFeuchte.FormattingEnabled = true;
			this.cbAlternativeFeuchte.Location = new System.Drawing.Point(8, 93);
			this.cbAlternativeFeuchte.Margin = new System.Windows.Forms.Padding(4);
			this.cbAlternativeFeuchte.Name = "cbAlternativeFeuchte";
			this.cbAlternativeFeuchte.Size = new System.Drawing.Size(173, 24);
			this.cbAlternativeFeuchte.TabIndex = 38;
			// 
			// lblProduktControlDummy
			// 
			this.lblProduktControlDummy.Location = new System.Drawing.Point(524, 203);
			this.lblProduktControlDummy.Name = "lblProduktControlDummy";
			this.lblProduktControlDummy.Size = new System.Drawing.Size(2, 2);
			this.lblProduktControlDummy.TabIndex = 2;
			this.lblProduktControlDummy.Visible = false;
			// 
			// txtUmgebungsdruck
			// 
			this.txtUmgebungsdruck.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.txtUmgebungsdruck.Location = new System.Drawing.Point(172, 49);
			this.txtUmgebungsdruck.Margin = new System.Windows.Forms.Padding(4);
			this.txtUmgebungsdruck.MaxValue = 1500D;
			this.txtUmgebungsdruck.MinValue = 500D;
			this.txtUmgebungsdruck.Name = "txtUmgebungsdruck";
			this.txtUmgebungsdruck.PhysicalQuantityType = PhysicalQuantityType.AirPressure;
			this.txtUmgebungsdruck.Precision = 2;
			this.txtUmgebungsdruck.Size = new System.Drawing.Size(68, 22);
			this.txtUmgebungsdruck.TabIndex = 6;
			this.txtUmgebungsdruck.Value = 0D;
			this.txtUmgebungsdruck.ValueOrNull = 0D;
			// 
			// txtLevel
			// 
			this.txtLevel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.txtLevel.Location = new System.Drawing.Point(172, 17);
			this.txtLevel.Margin = new System.Windows.Forms.Padding(4);
			this.txtLevel.MaxValue = 4666D;
			this.txtLevel.MinValue = -400D;
			this.txtLevel.Name = "txtLevel";
			this.txtLevel.PhysicalQuantityType = PhysicalQuantityType.HeightAboveSeaLevel;
			this.txtLevel.Precision = 0;
			this.txtLevel.Size = new System.Drawing.Size(68, 22);
			this.txtLevel.TabIndex = 5;
			this.txtLevel.Value = 0D;
			this.txtLevel.ValueOrNull = 0D;
			// 
			// lblUmgebungsdruck
			// 
			this.lblUmgebungsdruck.AutoEllipsis = true;
			this.lblUmgebungsdruck.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblUmgebungsdruck.HideColonSuffix = true;
			this.lblUmgebungsdruck.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblUmgebungsdruck.Location = new System.Drawing.Point(11, 52);
			this.lblUmgebungsdruck.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblUmgebungsdruck.Name = "lblUmgebungsdruck";
			this.lblUmgebungsdruck.PhysicalQuantityType = PhysicalQuantityType.AirPressure;
			this.lblUmgebungsdruck.Size = new System.Drawing.Size(160, 16);
			this.lblUmgebungsdruck.TabIndex = 31;
			this.lblUmgebungsdruck.Text = "Druck [hPa]";
			// 
			// lblLevel
			// 
			this.lblLevel.AutoEllipsis = true;
			this.lblLevel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblLevel.HideColonSuffix = true;
			this.lblLevel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblLevel.Location = new System.Drawing.Point(11, 20);
			this.lblLevel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblLevel.Name = "lblLevel";
			this.lblLevel.PhysicalQuantityType = PhysicalQuantityType.HeightAboveSeaLevel;
			this.lblLevel.Size = new System.Drawing.Size(147, 16);
			this.lblLevel.TabIndex = 31;
			this.lblLevel.Text = "Höhe über Meer [m]";
			// 
			// groupBoxErgebnis
			// 
			this.groupBoxErgebnis.Controls.Add(this.pictureBoxErpErfüllt);
			this.groupBoxErgebnis.Controls.Add(this.lblInfosLink);
			this.groupBoxErgebnis.Controls.Add(this.lblHKlasseNorm);
			this.groupBoxErgebnis.Controls.Add(this.lblErpNorm);
			this.groupBoxErgebnis.Controls.Add(this.lblHKlasseEffizienz);
			this.groupBoxErgebnis.Controls.Add(this.lblErpEffizienz);
			this.groupBoxErgebnis.Controls.Add(this.lblEffizienz);
			this.groupBoxErgebnis.Controls.Add(this.ergebnisControlFall1);
			this.groupBoxErgebnis.Controls.Add(this.txtHinweisFall2);
			this.groupBoxErgebnis.Controls.Add(this.txtHinweisFall1);
			this.groupBoxErgebnis.Controls.Add(this.buttonWeitereErgebnisse);
			this.groupBoxErgebnis.Controls.Add(this.buttonHinweiseAnzeigen);
			this.groupBoxErgebnis.Controls.Add(this.lblHinweise);
			this.groupBoxErgebnis.Controls.Add(this.ergebnisControlFall2);
			this.groupBoxErgebnis.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
			this.groupBoxErgebnis.Location = new System.Drawing.Point(6, 404);
			this.groupBoxErgebnis.Margin = new System.Windows.Forms.Padding(4);
			this.groupBoxErgebnis.Name = "groupBoxErgebnis";
			this.groupBoxErgebnis.Padding = new System.Windows.Forms.Padding(4);
			this.groupBoxErgebnis.Size = new System.Drawing.Size(511, 413);
			this.groupBoxErgebnis.TabIndex = 95;
			this.groupBoxErgebnis.TabStop = false;
			this.groupBoxErgebnis.Text = "Resultat";
			// 
			// pictureBoxErpErfüllt
			// 
			this.pictureBoxErpErfüllt.BackColor = System.Drawing.Color.Transparent;
			this.pictureBoxErpErfüllt.ErrorImage = Properties.Resources.Succeeded;
			this.pictureBoxErpErfüllt.Image = Properties.Resources.Succeeded;
			this.pictureBoxErpErfüllt.InitialImage = Properties.Resources.Succeeded;
			this.pictureBoxErpErfüllt.Location = new System.Drawing.Point(199, 24);
			this.pictureBoxErpErfüllt.Margin = new System.Windows.Forms.Padding(0);
			this.pictureBoxErpErfüllt.Name = "pictureBoxErpErfüllt";
			this.pictureBoxErpErfüllt.Size = new System.Drawing.Size(16, 16);
			this.pictureBoxErpErfüllt.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBoxErpErfüllt.TabIndex = 46;
			this.pictureBoxErpErfüllt.TabStop = false;
			this.pictureBoxErpErfüllt.Visible = false;
			// 
			// lblInfosLink
			// 
			this.lblInfosLink.AutoSize = true;
			this.lblInfosLink.BackColor = System.Drawing.Color.Red;
			this.lblInfosLink.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblInfosLink.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblInfosLink.ForeColor = System.Drawing.Color.Blue;
			this.lblInfosLink.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblInfosLink.Location = new System.Drawing.Point(219, 27);
			this.lblInfosLink.Name = "lblInfosLink";
			this.lblInfosLink.Size = new System.Drawing.Size(26, 12);
			this.lblInfosLink.TabIndex = 41;
			this.lblInfosLink.Text = "Infos";
			this.lblInfosLink.Click += new System.EventHandler(this.lblInfosLink_Click);
			// 
			// lblHKlasseNorm
			// 
			this.lblHKlasseNorm.AutoSize = true;
			this.lblHKlasseNorm.BackColor = System.Drawing.Color.Transparent;
			this.lblHKlasseNorm.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblHKlasseNorm.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblHKlasseNorm.Location = new System.Drawing.Point(364, 24);
			this.lblHKlasseNorm.Margin = new System.Windows.Forms.Padding(0);
			this.lblHKlasseNorm.Name = "lblHKlasseNorm";
			this.lblHKlasseNorm.Size = new System.Drawing.Size(65, 16);
			this.lblHKlasseNorm.TabIndex = 20;
			this.lblHKlasseNorm.Text = "EN13053:";
			this.lblHKlasseNorm.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblErpNorm
			// 
			this.lblErpNorm.AutoSize = true;
			this.lblErpNorm.BackColor = System.Drawing.Color.Transparent;
			this.lblErpNorm.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblErpNorm.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblErpNorm.Location = new System.Drawing.Point(10, 24);
			this.lblErpNorm.Margin = new System.Windows.Forms.Padding(4, 0, 0, 0);
			this.lblErpNorm.Name = "lblErpNorm";
			this.lblErpNorm.Size = new System.Drawing.Size(71, 16);
			this.lblErpNorm.TabIndex = 20;
			this.lblErpNorm.Text = "1253/2014:";
			this.lblErpNorm.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblHKlasseEffizienz
			// 
			this.lblHKlasseEffizienz.AutoSize = true;
			this.lblHKlasseEffizienz.BackColor = System.Drawing.Color.Transparent;
			this.lblHKlasseEffizienz.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
			this.lblHKlasseEffizienz.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblHKlasseEffizienz.Location = new System.Drawing.Point(428, 24);
			this.lblHKlasseEffizienz.Margin = new System.Windows.Forms.Padding(0, 0, 4, 0);
			this.lblHKlasseEffizienz.Name = "lblHKlasseEffizienz";
			this.lblHKlasseEffizienz.Size = new System.Drawing.Size(72, 16);
			this.lblHKlasseEffizienz.TabIndex = 20;
			this.lblHKlasseEffizienz.Text = "72.2% H3";
			this.lblHKlasseEffizienz.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblErpEffizienz
			// 
			this.lblErpEffizienz.AutoSize = true;
			this.lblErpEffizienz.BackColor = System.Drawing.Color.Transparent;
			this.lblErpEffizienz.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
			this.lblErpEffizienz.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblErpEffizienz.Location = new System.Drawing.Point(77, 24);
			this.lblErpEffizienz.Margin = new System.Windows.Forms.Padding(0);
			this.lblErpEffizienz.Name = "lblErpEffizienz";
			this.lblErpEffizienz.Size = new System.Drawing.Size(114, 16);
			this.lblErpEffizienz.TabIndex = 20;
			this.lblErpEffizienz.Text = "72.2% ErP 2018";
			this.lblErpEffizienz.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblEffizienz
			// 
			this.lblEffizienz.BackColor = System.Drawing.Color.Yellow;
			this.lblEffizienz.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblEffizienz.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
			this.lblEffizienz.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblEffizienz.Location = new System.Drawing.Point(9, 22);
			this.lblEffizienz.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblEffizienz.Name = "lblEffizienz";
			this.lblEffizienz.Size = new System.Drawing.Size(496, 20);
			this.lblEffizienz.TabIndex = 40;
			this.lblEffizienz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ergebnisControlFall1
			// 
			this.ergebnisControlFall1.BackColor = System.Drawing.Color.Transparent;
			this.ergebnisControlFall1.Location = new System.Drawing.Point(183, 46);
			this.ergebnisControlFall1.Margin = new System.Windows.Forms.Padding(4);
			this.ergebnisControlFall1.Name = "ergebnisControlFall1";
			this.ergebnisControlFall1.Size = new System.Drawing.Size(152, 258);
			this.ergebnisControlFall1.TabIndex = 39;
			// 
			// txtHinweisFall2
			// 
			this.txtHinweisFall2.BackColor = System.Drawing.SystemColors.Control;
			this.txtHinweisFall2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.txtHinweisFall2.Location = new System.Drawing.Point(358, 309);
			this.txtHinweisFall2.Multiline = true;
			this.txtHinweisFall2.Name = "txtHinweisFall2";
			this.txtHinweisFall2.ReadOnly = true;
			this.txtHinweisFall2.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtHinweisFall2.Size = new System.Drawing.Size(145, 45);
			this.txtHinweisFall2.TabIndex = 38;
			this.txtHinweisFall2.TabStop = false;
			// 
			// txtHinweisFall1
			// 
			this.txtHinweisFall1.BackColor = System.Drawing.SystemColors.Control;
			this.txtHinweisFall1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.txtHinweisFall1.Location = new System.Drawing.Point(185, 309);
			this.txtHinweisFall1.Multiline = true;
			this.txtHinweisFall1.Name = "txtHinweisFall1";
			this.txtHinweisFall1.ReadOnly = true;
			this.txtHinweisFall1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtHinweisFall1.Size = new System.Drawing.Size(146, 45);
			this.txtHinweisFall1.TabIndex = 38;
			this.txtHinweisFall1.TabStop = false;
			// 
			// buttonWeitereErgebnisse
			// 
			this.buttonWeitereErgebnisse.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonWeitereErgebnisse.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.buttonWeitereErgebnisse.Location = new System.Drawing.Point(92, 309);
			this.buttonWeitereErgebnisse.Margin = new System.Windows.Forms.Padding(0);
			this.buttonWeitereErgebnisse.Name = "buttonWeitereErgebnisse";
			this.buttonWeitereErgebnisse.Size = new System.Drawing.Size(40, 40);
			this.buttonWeitereErgebnisse.TabIndex = 37;
			this.buttonWeitereErgebnisse.Text = "...";
			this.buttonWeitereErgebnisse.UseVisualStyleBackColor = true;
			this.buttonWeitereErgebnisse.Visible = false;
			this.buttonWeitereErgebnisse.Click += new System.EventHandler(this.buttonWeitereErgebnisse_Click);
			// 
			// buttonHinweiseAnzeigen
			// 
			this.buttonHinweiseAnzeigen.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonHinweiseAnzeigen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.buttonHinweiseAnzeigen.Location = new System.Drawing.Point(133, 309);
			this.buttonHinweiseAnzeigen.Margin = new System.Windows.Forms.Padding(0);
			this.buttonHinweiseAnzeigen.Name = "buttonHinweiseAnzeigen";
			this.buttonHinweiseAnzeigen.Size = new System.Drawing.Size(40, 40);
			this.buttonHinweiseAnzeigen.TabIndex = 37;
			this.buttonHinweiseAnzeigen.UseVisualStyleBackColor = true;
			this.buttonHinweiseAnzeigen.Visible = false;
			this.buttonHinweiseAnzeigen.Click += new System.EventHandler(this.buttonHinweiseAnzeigen_Click);
			// 
			// lblHinweise
			// 
			this.lblHinweise.AutoSize = true;
			this.lblHinweise.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblHinweise.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblHinweise.Location = new System.Drawing.Point(8, 309);
			this.lblHinweise.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblHinweise.Name = "lblHinweise";
			this.lblHinweise.Size = new System.Drawing.Size(66, 16);
			this.lblHinweise.TabIndex = 24;
			this.lblHinweise.Text = "Hinweise:";
			// 
			// ergebnisControlFall2
			// 
			this.ergebnisControlFall2.BackColor = System.Drawing.Color.Transparent;
			this.ergebnisControlFall2.Location = new System.Drawing.Point(356, 46);
			this.ergebnisControlFall2.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
			this.ergebnisControlFall2.Name = "ergebnisControlFall2";
			this.ergebnisControlFall2.Size = new System.Drawing.Size(152, 258);
			this.ergebnisControlFall2.TabIndex = 39;
			// 
			// groupBoxProdukt
			// 
			this.groupBoxProdukt.Controls.Add(this.pictureBoxProduktInfos);
			this.groupBoxProdukt.Controls.Add(this.optProduktOption2);
			this.groupBoxProdukt.Controls.Add(this.optProduktOption1);
			this.groupBoxProdukt.Controls.Add(this.cbProdukt);
			this.groupBoxProdukt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
			this.groupBoxProdukt.Location = new System.Drawing.Point(524, 107);
			this.groupBoxProdukt.MinimumSize = new System.Drawing.Size(260, 90);
			this.groupBoxProdukt.Name = "groupBoxProdukt";
			this.groupBoxProdukt.Size = new System.Drawing.Size(260, 90);
			this.groupBoxProdukt.TabIndex = 98;
			this.groupBoxProdukt.TabStop = false;
			this.groupBoxProdukt.Text = "Produkt";
			// 
			// pictureBoxProduktInfos
			// 
			this.pictureBoxProduktInfos.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pictureBoxProduktInfos.Image = Properties.Resources.info_sign;
			this.pictureBoxProduktInfos.Location = new System.Drawing.Point(70, 0);
			this.pictureBoxProduktInfos.Margin = new System.Windows.Forms.Padding(0);
			this.pictureBoxProduktInfos.Name = "pictureBoxProduktInfos";
			this.pictureBoxProduktInfos.Size = new System.Drawing.Size(20, 20);
			this.pictureBoxProduktInfos.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBoxProduktInfos.TabIndex = 105;
			this.pictureBoxProduktInfos.TabStop = false;
			this.pictureBoxProduktInfos.Click += new System.EventHandler(this.pictureBoxProduktInfos_Click);
			// 
			// optProduktOption2
			// 
			this.optProduktOption2.AutoSize = true;
			this.optProduktOption2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.optProduktOption2.Location = new System.Drawing.Point(140, 65);
			this.optProduktOption2.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
			this.optProduktOption2.Name = "optProduktOption2";
			this.optProduktOption2.Size = new System.Drawing.Size(92, 20);
			this.optProduktOption2.TabIndex = 39;
			this.optProduktOption2.Text = "Kreuzstrom";
			this.optProduktOption2.UseVisualStyleBackColor = true;
			this.optProduktOption2.Visible = false;
			this.optProduktOption2.CheckedChanged += new System.EventHandler(this.optProduktOption2_CheckedChanged);
			// 
			// optProduktOption1
			// 
			this.optProduktOption1.AutoSize = true;
			this.optProduktOption1.Checked = true;
			this.optProduktOption1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.optProduktOption1.Location = new System.Drawing.Point(13, 65);
			this.optProduktOption1.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
			this.optProduktOption1.Name = "optProduktOption1";
			this.optProduktOption1.Size = new System.Drawing.Size(100, 20);
			this.optProduktOption1.TabIndex = 39;
			this.optProduktOption1.TabStop = true;
			this.optProduktOption1.Text = "Gegenstrom";
			this.optProduktOption1.UseVisualStyleBackColor = true;
			this.optProduktOption1.Visible = false;
			this.optProduktOption1.CheckedChanged += new System.EventHandler(this.optProduktOption1_CheckedChanged);
			// 
			// cbProdukt
			// 
			this.cbProdukt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbProdukt.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbProdukt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.cbProdukt.FormattingEnabled = true;
			this.cbProdukt.Location = new System.Drawing.Point(13, 37);
			this.cbProdukt.Margin = new System.Windows.Forms.Padding(4);
			this.cbProdukt.Name = "cbProdukt";
			this.cbProdukt.Size = new System.Drawing.Size(232, 24);
			this.cbProdukt.TabIndex = 32;
			// 
			// groupBoxUmgebung
			// 
			this.groupBoxUmgebung.Controls.Add(this.lblUmgebungsdruck);
			this.groupBoxUmgebung.Controls.Add(this.lblLevel);
			this.groupBoxUmgebung.Controls.Add(this.txtDifferenzDruck);
			this.groupBoxUmgebung.Controls.Add(this.txtUmgebungsdruck);
			this.groupBoxUmgebung.Controls.Add(this.txtLevel);
			this.groupBoxUmgebung.Controls.Add(this.lblDifferenzDruck);
			this.groupBoxUmgebung.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
			this.groupBoxUmgebung.Location = new System.Drawing.Point(790, 107);
			this.groupBoxUmgebung.Name = "groupBoxUmgebung";
			this.groupBoxUmgebung.Size = new System.Drawing.Size(508, 90);
			this.groupBoxUmgebung.TabIndex = 99;
			this.groupBoxUmgebung.TabStop = false;
			this.groupBoxUmgebung.Text = "Umgebung";
			// 
			// txtDifferenzDruck
			// 
			this.txtDifferenzDruck.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.txtDifferenzDruck.Location = new System.Drawing.Point(433, 17);
			this.txtDifferenzDruck.Margin = new System.Windows.Forms.Padding(4);
			this.txtDifferenzDruck.MaxValue = 30000D;
			this.txtDifferenzDruck.MinValue = 0D;
			this.txtDifferenzDruck.Name = "txtDifferenzDruck";
			this.txtDifferenzDruck.PhysicalQuantityType = PhysicalQuantityType.PressureDifference;
			this.txtDifferenzDruck.Precision = 0;
			this.txtDifferenzDruck.Size = new System.Drawing.Size(68, 22);
			this.txtDifferenzDruck.TabIndex = 5;
			this.txtDifferenzDruck.Value = 0D;
			this.txtDifferenzDruck.ValueOrNull = 0D;
			// 
			// lblDifferenzDruck
			// 
			this.lblDifferenzDruck.AutoEllipsis = true;
			this.lblDifferenzDruck.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblDifferenzDruck.HideColonSuffix = true;
			this.lblDifferenzDruck.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblDifferenzDruck.Location = new System.Drawing.Point(248, 20);
			this.lblDifferenzDruck.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblDifferenzDruck.Name = "lblDifferenzDruck";
			this.lblDifferenzDruck.PhysicalQuantityType = PhysicalQuantityType.PressureDifference;
			this.lblDifferenzDruck.Size = new System.Drawing.Size(189, 16);
			this.lblDifferenzDruck.TabIndex = 31;
			this.lblDifferenzDruck.Text = "Differenzdruck Δp22-11 [Pa]";
			// 
			// frmMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(1304, 820);
			this.Controls.Add(this.lblProduktControlDummy);
			this.Controls.Add(this.toolStrip);
			this.Controls.Add(this.groupBoxEintritt);
			this.Controls.Add(this.groupBoxUmgebung);
			this.Controls.Add(this.groupBoxProjekt);
			this.Controls.Add(this.groupBoxProdukt);
			this.Controls.Add(this.groupBoxAustritt);
			this.Controls.Add(this.groupBoxErgebnis);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.Icon = Properties.Resources.winpoly;
			this.Margin = new System.Windows.Forms.Padding(4);
			this.MinimumSize = new System.Drawing.Size(800, 600);
			this.Name = "frmMain";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Plattentauscher";
			this.contextMenuStripBaureihe.ResumeLayout(false);
			this.contextMenuStripMethode.ResumeLayout(false);
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.groupBoxAustritt.ResumeLayout(false);
			this.groupBoxEintritt.ResumeLayout(false);
			this.groupBoxEintritt.PerformLayout();
			this.groupBoxErgebnis.ResumeLayout(false);
			this.groupBoxErgebnis.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxErpErfüllt)).EndInit();
			this.groupBoxProdukt.ResumeLayout(false);
			this.groupBoxProdukt.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxProduktInfos)).EndInit();
			this.groupBoxUmgebung.ResumeLayout(false);
			this.groupBoxUmgebung.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		#region ComboBox-Einträge

		/// <summary>
		/// Shows "text [unit]". Unit can be set so that a unit system change updates existing
		/// entries before the list is redrawn.
		/// </summary>
		internal sealed class StromEintrag : TypedComboBoxEintrag<CalvoNor.Net.AllgemeineTypen.VolumenstromTyp>
		{
			public string Unit { get; set; }

			public StromEintrag(string textId, string unit, CalvoNor.Net.AllgemeineTypen.VolumenstromTyp berechnungsMethode)
				: base(textId, berechnungsMethode, false)
			{
				Unit = unit;
			}

			public override string ToString()
			{
				StringBuilder text = new StringBuilder(TextService.Get(TextId));
				text.Append(" [");
				text.Append(Unit);
				text.Append("]");
				return text.ToString();
			}
		}

		/// <summary>
		/// Has no text id; the caption comes from HoleAlternativeFeuchteText, and the unit is "%"
		/// for relative humidity or the manager's temperature unit for wet bulb temperature.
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
				string basisText = UIUtilities.HoleAlternativeFeuchteText(LuftStromSeite.Eintritt, TypedValue);
				string einheit = "%";

				if (TypedValue == AlternativeHumidityInputType.WetBulbTemperature)
				{
					einheit = m_UnitSystemManager.GetUnit(PhysicalQuantityType.Temperature);
				}

				StringBuilder text = new StringBuilder(basisText);
				text.Append(" [");
				text.Append(einheit);
				text.Append("]");
				return text.ToString();
			}
		}

		/// <summary>
		/// Either a plain entry with product id and optional category, or a group with options and
		/// a null id. A group starts with its first option chosen; the plain constructor rejects
		/// null text or id.
		/// </summary>
		internal sealed class ProduktEintrag : TypedComboBoxEintrag<string>
		{
			public IEnumerable<ProduktEintrag> Optionen { get; }

			public ProduktEintrag GewählteOption { get; set; }

			public ProduktKategorie? ProduktKategorie { get; }

			public ProduktEintrag(string textId, string produktTypId, ProduktKategorie? produktKategorie = null)
				: base(textId, produktTypId, false)
			{
				if (textId == null)
				{
					throw new ArgumentNullException("textId");
				}

				if (produktTypId == null)
				{
					throw new ArgumentNullException("produktTypId");
				}

				this.ProduktKategorie = produktKategorie;
			}

			public ProduktEintrag(string textId, IEnumerable<ProduktEintrag> optionen)
				: base(textId, null, false)
			{
				if (optionen == null)
				{
					throw new ArgumentNullException("optionen");
				}

				Optionen = optionen;
				GewählteOption = optionen.First();
			}
		}

		/// <summary>
		/// The parameterless instance is the 'no device type' placeholder at index 0; its Tauscher
		/// is null and its name is translated.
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
		/// Wraps a customer row. The parameterless instance is the 'no customer' entry, with an
		/// empty code and a translated name.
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

		#endregion
	}
}
