/*
 * Edits one plate heat exchanger configuration, held as two HE models (one per calculation case),
 * in a WinForms user control and shows the results. Each input handler copies its value into both
 * models, applies the rules that depend on it (bypass, additional sealing, sealant, series) and
 * then calls ProdukteigenschaftenGeändert, which queues a recalculation and raises
 * ProduktEigenschaftenChanged. The queued WerteBerechnenDelayed runs BerechneTauscher for the
 * needed cases, stores each case's error message and success flag, and refreshes dimensions,
 * weight, price and picture. Most handlers return early while the context reports InLoading or
 * InApplyTexts. Several detach their own or neighbouring handlers while they set combo boxes, so
 * that programmatic changes do not loop back into the models. InitControls fills the lists and
 * attaches the handlers once the window handle exists; ResetControls then pushes a model's state
 * into the controls.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using System;
using System.Diagnostics.CodeAnalysis;

using System.ComponentModel.Design;

namespace CalvoNor.Net
{
	/// <summary>
	/// Control für einen einzelnen Plattentauscher-Fall.
	/// </summary>
	internal class PlattentauscherControl : UserControl, IProduktControl, IErweiterteErgebnisse, IMeldungenSupport
	{
		/// <summary>
		/// Model for case 1. Most of the display is derived from it, and it is the source whenever
		/// a construction value is copied to case 2.
		/// </summary>
		private HE m_Fall1Tauscher;
		/// <summary>
		/// Model for case 2. For Softcool products its cooling-mode result supplies the allowed
		/// width range and the extended results.
		/// </summary>
		private HE m_Fall2Tauscher;

		/// <summary>
		/// Supplies the loading and text-application flags, the unit system, the missing-input
		/// checks and the product. Many handlers read its flags without a null check, so they
		/// expect a context to be set.
		/// </summary>
		private readonly IProduktContext m_Context;

		/// <summary>
		/// Changed only through SetzeIstErfolgreich, which raises the matching changed event when
		/// the value flips.
		/// </summary>
		private bool m_IstFall1Erfolgreich;
		private bool m_IstFall2Erfolgreich;

		/// <summary>
		/// Last user-chosen state of the additional-sealing checkbox. It is saved while the box is
		/// enabled and restored after a block material or arrangement change unlocks the box again.
		/// </summary>
		private bool m_LetzterZusätzlichGedichtet;
	    /// <summary>
	    /// Last AN choice, saved and restored around block material changes in the same way as the
	    /// sealing state. It starts as true, so AN is the first default.
	    /// </summary>
	    private bool m_LetzterANBaureihe = true;
	    /// <summary>
	    /// Standard lower and upper limit of the width input. They replace the Softcool limits
	    /// whenever those limits no longer apply.
	    /// </summary>
	    private const double m_StandardMinBreite = 150;
	    private const double m_StandardMaxBreite = 8000;

		private readonly EnvironmentMode m_EnvironmentMode;
		private readonly UnitSystemManager m_UnitSystemManager;

		/// <summary>
		/// Error from the last calculation of each case, null after a success.
		/// HoleAktuelleFehlerMeldung returns these values.
		/// </summary>
		private FehlerMeldung m_FehlerMeldungsIdFall1;
		private FehlerMeldung m_FehlerMeldungsIdFall2;

		/// <summary>
		/// Case of the queued calculation. It becomes Fall.undef when requests for different cases
		/// are merged, and then both cases are computed.
		/// </summary>
		private Fall m_FallDelayed;
		/// <summary>
		/// True from queuing until WerteBerechnenDelayed finishes. While it is set, further
		/// requests do not post another call.
		/// </summary>
		private bool m_BerechnungAbgelegt;

		#region Winform-Design
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBoxAbmessungen;
		private TauscherBildControl tauscherBildControl;
		private System.Windows.Forms.TextBox txtPreis;
		private System.Windows.Forms.TextBox txtGewicht;
		private System.Windows.Forms.Label lblGewicht;
		private System.Windows.Forms.Label lblPreis;
		private System.Windows.Forms.GroupBox groupBoxTypenSchlüssel;
		private System.Windows.Forms.Label lblGrundtyp;
		private NumberLabel lblBreite;
		private System.Windows.Forms.Label lblKantenlänge;
		private System.Windows.Forms.Button buttonTypSuchen;
		private System.Windows.Forms.ComboBox cbKantenlänge;
		private System.Windows.Forms.Label lblAbstandZuluft;
		private System.Windows.Forms.ComboBox cbZuluftAbstand;
		private System.Windows.Forms.Label lblAbstandAbluft;
		private System.Windows.Forms.ComboBox cbAbluftAbstand;
		private NumberInputTextBox txtBreite;
		private System.Windows.Forms.GroupBox groupBoxAufbau;
		private System.Windows.Forms.CheckBox chkGegensinn;
		private System.Windows.Forms.Button buttonBypass;
		private System.Windows.Forms.ComboBox cbGehäuseMaterial;
		private System.Windows.Forms.Label lblKoppelung;
		private System.Windows.Forms.Label lblGehäuseMaterial;
		private System.Windows.Forms.Label lblBypass;
		private System.Windows.Forms.Label lblBlockMaterial;
		private System.Windows.Forms.ComboBox cbBlockMaterial;
		private System.Windows.Forms.ComboBox cbDichtstoff;
		private System.Windows.Forms.CheckBox chkBreiteGeteilt;
		private System.Windows.Forms.CheckBox chkZusätzlichGedichtet;
		private System.Windows.Forms.ComboBox cbPlattenanordnung;
		private System.Windows.Forms.ComboBox cbGehäusetyp;
		private System.Windows.Forms.Label lblGehäusetyp;
		private AbmessungenControl abmessungenControl1;
		private NebenmasseControl nebenmasseControl1;
		private System.Windows.Forms.Label lblBauform;
		private System.Windows.Forms.ComboBox cbBauform;
		private System.Windows.Forms.RadioButton optCA;
		private System.Windows.Forms.RadioButton optAN;
		private System.Windows.Forms.Label lblBaureihe;
		private System.Windows.Forms.Label lblBildHinweis;
		private System.Windows.Forms.TextBox txtLieferbestandteile;
		private System.Windows.Forms.Label lblLieferbestandteile;
		private System.Windows.Forms.ComboBox cbLochbildTyp;
		private System.Windows.Forms.Label lblLochbildTyp;
		private PictureBox pictureBoxBypassInfo;
		private ToolTip toolTip;
		#endregion Winform-Design


		#region IErweiterteErgebnisse

		/// <summary>
		/// Extended results exist only when case 2 is a Softcool cooling calculation that
		/// succeeded; otherwise the list is empty. The list holds the outdoor-air and exhaust
		/// residence times with two decimals and an " s" suffix (1.234 becomes "1.23 s"), then a
		/// pair with null name and value, then the dew point converted by the unit system.
		/// </summary>
		public List<NamedValue> ErweiterteErgebnisse
		{
			get
			{
				var ergebnisListe = new List<NamedValue>();

				if (m_Fall2Tauscher.IstSoftcoolKühlBetrieb && this.IstFall2Erfolgreich)
				{
					ergebnisListe.Add(
							new NamedValue(
							TextService.Get("Plattentauscher.ErweiterteErgebnisse.AussenluftVerweilzeit"),
							PlattentauscherUtilities.HoleAussenluftVerweilzeit(m_Fall2Tauscher).ToString("##0.00") + " s"));
					ergebnisListe.Add(
							new NamedValue(
							TextService.Get("Plattentauscher.ErweiterteErgebnisse.AbluftVerweilzeit"),
							PlattentauscherUtilities.HoleAbluftVerweilzeit(m_Fall2Tauscher).ToString("##0.00") + " s"));

					// This null/null pair separates the residence times from the dew point.
					ergebnisListe.Add(new NamedValue(null, null));

					ergebnisListe.Add(
							new NamedValue(
							TextService.Get("Plattentauscher.ErweiterteErgebnisse.Taupunkt"),
							m_UnitSystemManager.ConvertToDisplayText(
								PhysicalQuantityType.Temperature,
								PlattentauscherUtilities.HoleTaupunkt(m_Fall2Tauscher),
								true,
								0,
								null)));
				}

				return ergebnisListe;
			}
		}

		#endregion IErweiterteErgebnisse

		#region Control-Initialisierung
		/// <summary>
		/// Answers a service request with the control itself when it implements the requested type,
		/// for example IMeldungenSupport or IErweiterteErgebnisse. Any other type is passed to the
		/// base class.
		/// </summary>
		protected override object GetService(Type serviceType)
        {
            if (serviceType.IsInstanceOfType(this))
            {
                return this;
            }

            return base.GetService(serviceType);
        }
        protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);

			// Setup is skipped inside the Windows Forms designer. At runtime it fills the combo
			// boxes, attaches the handlers and listens for language changes so the bypass tooltip
			// can be rebuilt.
			if (!UIUtilities.IsDesignerHosted(this))
			{
				InitControls();

				TextService.Instance.PropertyChanged += Instance_PropertyChanged;
			}
		}
		#endregion Control-Initialisierung

		#region IProduktControl

		/// <summary>
		/// Raised through OnProduktEigenschaftenChanged after user edits, and also when a
		/// calculation changes the resulting type name.
		/// </summary>
		public event EventHandler ProduktEigenschaftenChanged;

		/// <summary>
		/// Raised at the end of every BerechneTauscher call for the case just computed, whether or
		/// not it succeeded.
		/// </summary>
		public event EventHandler<ErgebnisseChangedEventArgs> ErgebnisseChanged;

		#endregion IProduktControl

		#region Berechnungsfehler

		/// <summary>
		/// Returns the stored error for Fall1 or Fall2, and null for any other case value.
		/// </summary>
		public FehlerMeldung HoleAktuelleFehlerMeldung(Fall fall)
		{
			if (fall == Fall.Fall1)
			{
				return m_FehlerMeldungsIdFall1;
			}
			else if (fall == Fall.Fall2)
			{
				return m_FehlerMeldungsIdFall2;
			}

			return null;
		}
		#endregion Berechnungsfehler

		#region IMeldungenSupport

		public IEnumerable<Meldung> HoleAktuelleMeldungen(Fall fall, MeldungsTyp typ)
		{
			// Fall.undef is rejected; any value other than Fall1 is treated as case 2.
			if (fall == Fall.undef)
			{
				throw new NotSupportedException();
			}

			bool ergebnissVorhanden;
			HE tauscher;
			if (fall == Fall.Fall1)
			{
				ergebnissVorhanden = IstFall1Erfolgreich;
				tauscher = m_Fall1Tauscher;
			}
			else
			{
				ergebnissVorhanden = IstFall2Erfolgreich;
				tauscher = m_Fall2Tauscher;
			}

			// Messages are built only for a case whose last calculation succeeded. Otherwise an
			// empty list is returned.
			if (ergebnissVorhanden)
			{
				return PlattentauscherUtilities.HoleAktuelleMeldungen(m_Context.UnitSystemManager, tauscher, typ, m_EnvironmentMode, false);
			}

			return new List<Meldung>();
		}

		/// <summary>
		/// Ermittelt ob die Berechnung in Fall 1 erfolgreich war.
		/// </summary>
		public bool IstFall1Erfolgreich
		{
			get { return m_IstFall1Erfolgreich; }
		}

		/// <summary>
		/// Ermittelt ob die Berechnung in Fall 2 erfolgreich war.
		/// </summary>
		public bool IstFall2Erfolgreich
		{
			get { return m_IstFall2Erfolgreich; }
		}

		public event EventHandler IstFall1ErfolgreichChanged;

		public event EventHandler IstFall2ErfolgreichChanged;
		#endregion IMeldungenSupport

		#region Generische Methoden

		/// <summary>
		/// Public entry point. With synchronous true the calculation runs at once; otherwise it is
		/// queued on the UI thread, see WerteBerechnen.
		/// </summary>
		public void BerechneWerte(Fall fall, bool synchron)
		{
			WerteBerechnen(fall, synchron);
		}

		public void ResetControls()
		{
	        // Read before any combo box is touched, because the change handlers can rewrite
	        // Evbetotyp through SetzeTypBezeichnung.
	        string letzterTyp = m_Fall1Tauscher.Evbetotyp;

			// Each combo box selects the entry whose value matches the case-1 model. Setting
			// SelectedItem raises the attached handlers, which write back into the models unless
			// the context is loading.
			var cbEintrag = UIUtilities.SucheComboBoxEintrag(cbBlockMaterial, (int)m_Fall1Tauscher.Blockmaterial);
			cbBlockMaterial.SelectedItem = cbEintrag;

			cbEintrag = UIUtilities.SucheComboBoxEintrag(cbGehäuseMaterial, (int)m_Fall1Tauscher.Gehäusematerial);
			cbGehäuseMaterial.SelectedItem = cbEintrag;

			cbEintrag = UIUtilities.SucheComboBoxEintrag(cbDichtstoff, (int)m_Fall1Tauscher.Dichtstoff);
			cbDichtstoff.SelectedItem = cbEintrag;

			cbEintrag = UIUtilities.SucheComboBoxEintrag(cbGehäusetyp, (int)m_Fall1Tauscher.Gehäusetyp);
			cbGehäusetyp.SelectedItem = cbEintrag;

			cbEintrag = UIUtilities.SucheComboBoxEintrag(cbLochbildTyp, (int)m_Fall1Tauscher.LochbildTyp);
			cbLochbildTyp.SelectedItem = cbEintrag;

			cbEintrag = UIUtilities.SucheComboBoxEintrag(cbPlattenanordnung, (int)m_Fall1Tauscher.Plattenanordnung);
			cbPlattenanordnung.SelectedItem = cbEintrag;

			if (m_Fall1Tauscher.IstSoftcoolProdukt)
			{
				cbEintrag = UIUtilities.SucheComboBoxEintrag(cbBauform, (int)m_Fall1Tauscher.SoftcoolBauform);
				cbBauform.SelectedItem = cbEintrag;
			}

			this.chkZusätzlichGedichtet.Checked = m_Fall1Tauscher.ZusätzlichAbgedichtet;

			optAN.Checked = m_Fall1Tauscher.Baureihe == PlattentauscherTypen.Baureihe.AN;
			optCA.Checked = !optAN.Checked;

			this.chkGegensinn.Checked = m_Fall1Tauscher.ZweiTauscherImGegensinn;
			this.chkBreiteGeteilt.Checked = m_Fall1Tauscher.BreiteGeteilt;
			// A width of zero counts as not entered. The text box is marked invalid, and
			// HoleFehlendeEingabeMeldung later reports the width as missing.
			if (m_Fall1Tauscher.Width == 0)
			{
				this.txtBreite.SetInvalid();
			}
			else
			{
				this.txtBreite.Value = m_Fall1Tauscher.Width;
			}
			// Spacing and edge lists are rebuilt for the current model before the saved type is
			// selected in them.
			AktualsiereTypComboBoxes();

			// Evbetotyp has the fixed layout "AAZZ.KK": two exhaust digits, two supply digits, a
			// dot and the edge. Example: "0608.45" gives 06, 08 and 45. It must be at least 7
			// characters long, or Substring throws.
			if (!string.IsNullOrEmpty(letzterTyp))
			{
				SetzePlattenabstandComboBox(cbAbluftAbstand, letzterTyp.Substring(0, 2));
				SetzePlattenabstandComboBox(cbZuluftAbstand, letzterTyp.Substring(2, 2));

				// The edge list depends on both chosen spacings, so it is rebuilt only after both
				// spacing boxes are set.
				AktualisiereKantenComboBox();
				this.cbKantenlänge.Text = letzterTyp.Substring(5, 2);
				// If the saved edge is not among the offered entries, the text does not take. The
				// selection is then cleared, so the type counts as incomplete.
				if (this.cbKantenlänge.Text != letzterTyp.Substring(5, 2))
				{
					this.cbKantenlänge.SelectedIndex = -1;
				}

				// Field1 holds the customer type taken from a type search and is shown as the base
				// type label.
				if (!string.IsNullOrEmpty(m_Fall1Tauscher.Field1))
				{
					lblGrundtyp.Text = m_Fall1Tauscher.Field1;
					lblGrundtyp.Visible = true;
				}
			}

			// Softcool products show the design selection and lock series connection, sealant,
			// housing type and plate arrangement.
			if (m_Fall1Tauscher.IstSoftcoolProdukt)
			{
				lblBauform.Visible = true;
				cbBauform.Visible = true;

				chkGegensinn.Checked = false;
				chkGegensinn.Enabled = false;

				cbDichtstoff.Enabled = false;
				cbGehäusetyp.Enabled = false;
				cbPlattenanordnung.Enabled = false;
			}

			if (m_Fall1Tauscher.IstVapoblocKombi())
			{
				chkGegensinn.Checked = false;
				chkGegensinn.Enabled = false;
			}

			// The refresh calls below derive enabled, visible and forced states from the restored
			// selections, so they run after every value has been set.
			SetzeTypBezeichnung();
			AktualisiereDichtstoff();
			KorrigiereZusätzlichGedichtet();
			AktualisiereANBaureihe();
			AktualisiereBypassBeschreibung();
			AktualisiereTypSuchenButton();
			AktualisiereSoftcoolBauform();
			AktualisiereBaureihenBeschriftung();
			AktualisiereLochbildTyp();
		}
		#endregion Generische Methoden

		#region Konstruktor
		/// <summary>
		/// Used directly by the designer and chained by the runtime constructor. It only builds the
		/// controls and hooks the sealant drop-down events.
		/// </summary>
		public PlattentauscherControl()
		{
			InitializeComponent();

			this.cbDichtstoff.DropDown += new EventHandler(CbDichtstoff_DropDown);
			this.cbDichtstoff.DropDownClosed += new EventHandler(CbDichtstoff_DropDownClosed);
		}

		/// <summary>
		/// Closing the sealant list switches every entry back to its short text. The items are
		/// removed and re-added so the combo box picks up the new ToString result, and the
		/// selection index is restored afterwards.
		/// </summary>
		private void CbDichtstoff_DropDownClosed(object sender, EventArgs e)
		{
			var selectedIndex = cbDichtstoff.SelectedIndex;
			var items = cbDichtstoff.Items.Cast<DichtstoffEintrag>().ToList();
			cbDichtstoff.Items.Clear();
			foreach (var item in items)
			{
				item.Closed = true;
				cbDichtstoff.Items.Add(item);
			}
			cbDichtstoff.SelectedIndex = selectedIndex;
		}

		/// <summary>
		/// Opening the list switches every entry to its long text in the same way, keeping the
		/// selected index.
		/// </summary>
		private void CbDichtstoff_DropDown(object sender, EventArgs e)
		{
			var selectedIndex = cbDichtstoff.SelectedIndex;
			var items = cbDichtstoff.Items.Cast<DichtstoffEintrag>().ToList();
			cbDichtstoff.Items.Clear();
			foreach (var item in items)
			{
				item.Closed = false;
				cbDichtstoff.Items.Add(item);
			}
			cbDichtstoff.SelectedIndex = selectedIndex;
		}

		public PlattentauscherControl(
			EnvironmentMode environmentMode,
			IProduktContext context,
			HE fall1Tauscher,
			HE fall2Tauscher)
			: this()
		{
			m_EnvironmentMode = environmentMode;

			m_Context = context;

			m_Fall1Tauscher = fall1Tauscher;
			m_Fall2Tauscher = fall2Tauscher;
			
			// The unit-system subscription exists only when a context is given; the
			// customer-change subscription is always made. Dispose removes both.
			if (m_Context != null)
			{
				m_UnitSystemManager = m_Context.UnitSystemManager;
				m_UnitSystemManager.PropertyChanged += m_LocalUnitSystemManager_PropertyChanged;
			}

			Spezialkunden.NotifyKundeGeändert += Spezialkunden_NotifyKundeGeändert;
		}

		/// <summary>
		/// Aktualisiert die Tauscher. Wird aktuell nur nach dem Laden verwendet,
		/// da einige Referenzen empfangen wurden,
		/// nachdem die Instanz des Controls erzeugt wurde.
		/// </summary>
		/// <param name="fall1Tauscher"></param>
		/// <param name="fall2Tauscher"></param>
		internal void SetzeTauscher(HE fall1Tauscher, HE fall2Tauscher)
		{
			// Only the references are replaced. The controls keep their state until ResetControls
			// or a handler refreshes them.
			m_Fall1Tauscher = fall1Tauscher;
			m_Fall2Tauscher = fall2Tauscher;
		}

		internal List<string> HoleNebenMasse()
		{
			// Secondary dimensions are returned for printing only while their panel is shown;
			// otherwise the list is empty.
			if (nebenmasseControl1.Visible)
			{
				return nebenmasseControl1.HoleNebenMasseFürAusdruck();
			}

			return new List<string>();
		}
		#endregion Konstruktor

		#region Overrides

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);

			// Unsubscribing from TextService, the unit system and the static customer event keeps
			// these long-lived sources from holding and calling into a disposed control.
			TextService.Instance.PropertyChanged -= Instance_PropertyChanged;

			if (m_UnitSystemManager != null)
			{
				m_UnitSystemManager.PropertyChanged -= m_LocalUnitSystemManager_PropertyChanged;
			}

			Spezialkunden.NotifyKundeGeändert -= Spezialkunden_NotifyKundeGeändert;
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);

			// The picture area is sized from the group box, so it must follow every resize.
			LayoutTauscherBildControl();
		}
		#endregion Overrides
		#region Instance-EventHandlers
		private void Instance_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only a language change is handled; it rebuilds the bypass tooltip text.
			if (e.PropertyName == "CurrentLanguage")
			{
				AktualisiereBypassBeschreibung();
			}
		}
		#endregion Instance-EventHandlers

		#region Initialisierung
		private void InitControls()
		{
			// The secondary dimensions panel is set up differently for Softcool products.
			nebenmasseControl1.Initialize(m_Fall1Tauscher.IstSoftcoolProdukt);

			// cbBlockMaterial is filled first, because the housing material and plate arrangement
			// lists below are derived from its current selection.
			UIUtilities.FülleComboBox(cbBlockMaterial, HoleBlockMaterialEinträge(), false);
			UIUtilities.FülleComboBox(cbDichtstoff, HoleDichtstoffEinträge(), false);
			UIUtilities.FülleComboBox(cbGehäusetyp, HoleGehäuseTypEinträge(), false);
			UIUtilities.FülleComboBox(cbLochbildTyp, HoleLochbildTypEinträge(), false);
			UIUtilities.FülleComboBox(
				cbGehäuseMaterial,
				HoleGehäuseMaterialEinträge(((BlockMaterialEintrag)cbBlockMaterial.SelectedItem).TypedValue),
				false);
			UIUtilities.FülleComboBox(
				cbPlattenanordnung,
				HolePlattenanordnungEinträge(((BlockMaterialEintrag)cbBlockMaterial.SelectedItem).TypedValue),
				false);
			UIUtilities.FülleComboBox(cbBauform, HoleBauformEinträge(), false);

			// The wide drop-down leaves room for the long sealant texts shown while the list is
			// open.
			cbDichtstoff.DropDownWidth = 250;

			// Handlers are attached only after all lists are filled, so the initial filling
			// neither writes into the models nor starts calculations.
			this.cbBlockMaterial.SelectedValueChanged += new EventHandler(cbBlockMaterial_SelectedValueChanged);
			this.cbGehäuseMaterial.SelectedValueChanged += new EventHandler(cbGehäuseMaterial_SelectedValueChanged);
			this.cbDichtstoff.SelectedValueChanged += new EventHandler(cbDichtstoff_SelectedValueChanged);
			this.cbPlattenanordnung.SelectedValueChanged += new EventHandler(cbPlattenanordnung_SelectedValueChanged);
			this.cbGehäusetyp.SelectedValueChanged += new EventHandler(cbGehäusetyp_SelectedValueChanged);
			this.cbLochbildTyp.SelectedValueChanged += new EventHandler(CbLochbildTyp_SelectedValueChanged);
			this.cbBauform.SelectedValueChanged += new EventHandler(cbBauform_SelectedValueChanged);
			this.optAN.CheckedChanged += new EventHandler(optBaureihe_CheckedChanged);
			this.optCA.CheckedChanged += new EventHandler(optBaureihe_CheckedChanged);

			this.chkGegensinn.CheckedChanged += new EventHandler(chkGegensinn_CheckedChanged);
			this.chkZusätzlichGedichtet.CheckedChanged += new EventHandler(chkZusätzlichGedichtet_CheckedChanged);
			this.chkBreiteGeteilt.CheckedChanged += new EventHandler(chkBreiteGeteilt_CheckedChanged);

			this.txtBreite.ValueChanged += new EventHandler(txtBreite_ValueChanged);
			this.txtBreite.ExtendedErrorMessageEvent += new NumberInputTextBox.ExtendedErrorMessageDelegate(txtBreite_ExtendedErrorMessageEvent);

			this.cbZuluftAbstand.SelectedValueChanged += new EventHandler(cbZuluftAbstand_SelectedValueChanged);
			this.cbAbluftAbstand.SelectedValueChanged += new EventHandler(cbAbluftAbstand_SelectedValueChanged);
			this.cbKantenlänge.SelectedValueChanged += new EventHandler(cbKantenlänge_SelectedValueChanged);

			this.buttonTypSuchen.Click += new EventHandler(buttonTypSuchen_Click);
			this.buttonBypass.Click += new EventHandler(buttonBypass_Click);
		}

		/// <summary>
		/// Both radio buttons share this handler, so one click raises it twice. The second request
		/// finds a calculation already queued for the same case and adds no new one.
		/// </summary>
		private void optBaureihe_CheckedChanged(object sender, EventArgs e)
		{
			if (m_Context.InLoading)
			{
				return;
			}

			var baureihe = optAN.Checked ? PlattentauscherTypen.Baureihe.AN : PlattentauscherTypen.Baureihe.CA;

			m_Fall1Tauscher.Baureihe = baureihe;
			m_Fall2Tauscher.Baureihe = baureihe;
			// The available spacings depend on the series, so the lists are rebuilt.
			AktualsiereTypComboBoxes();

			ProdukteigenschaftenGeändert();
		}

		private void chkGegensinn_CheckedChanged(object sender, EventArgs e)
		{
			// The bypass button follows the checkbox even while loading; the models are written
			// only outside loading.
			buttonBypass.Enabled = !chkGegensinn.Checked;

			if (!m_Context.InLoading)
			{
				m_Fall1Tauscher.ZweiTauscherImGegensinn = chkGegensinn.Checked;
				m_Fall2Tauscher.ZweiTauscherImGegensinn = chkGegensinn.Checked;

				if (chkGegensinn.Checked)
				{
					// Switching to series connection sets Field22 to zero on both models.
					m_Fall1Tauscher.Field22 = 0;
					m_Fall2Tauscher.Field22 = 0;
				}

				AktualisiereBypassBeschreibung();
				ProdukteigenschaftenGeändert();
			}
		}

		private void buttonBypass_Click(object sender, EventArgs e)
		{
			// The dialog starts from the case-1 bypass. Only on OK is the new bypass written to
			// both models, after which split width, tooltip and design lock are refreshed and a
			// recalculation is queued.
			var alteBypassBeschreibung = m_Fall1Tauscher.HoleBypassBeschreibung();

			var context = new PlattentauscherBypassContext(m_Fall1Tauscher, m_Fall2Tauscher,
					m_EnvironmentMode,
					HoleFehlendeEingabeMeldung() == null);

			// A captured-length minimum is offered only to Evbeto users; for everyone else it
			// stays null.
			double? minBreite = null;
            if (AllgemeineParameter.IstEvbetoBenutzer())
			{
				minBreite = PlattentauscherBerechnungen.HoleMinBypassBreite(
                    false,
                    false, 
                    m_Fall1Tauscher.Blockmaterial, 
                    BypassTypen.BypasslängeTyp.Erfasst,
                    false);
			}

			// Width splitting is offered for every non-Softcool product, and for Softcool only
			// from 3001 upward: a width of 3000 gives false, 3001 gives true.
			bool breiteGeteiltErlaubt = !m_Fall1Tauscher.IstSoftcoolProdukt;

			if (m_Fall1Tauscher.IstSoftcoolProdukt && m_Fall1Tauscher.Width >= 3001)
			{
				breiteGeteiltErlaubt = true;
			}

			var frmBypass = new frmBypass(
					alteBypassBeschreibung,
					context,
					this.txtBreite.IsValid ? (double?)this.txtBreite.Value : null,
					PlattentauscherBerechnungen.HoleMinBypassBreite(true, false, m_Fall1Tauscher.Blockmaterial, BypassTypen.BypasslängeTyp.Berechnet, false),
					PlattentauscherBerechnungen.HoleMinBypassBreite(true, true, m_Fall1Tauscher.Blockmaterial, BypassTypen.BypasslängeTyp.Berechnet, false),
					PlattentauscherBerechnungen.HoleMinBypassBreite(false, false, m_Fall1Tauscher.Blockmaterial, BypassTypen.BypasslängeTyp.Berechnet, false),
					minBreite,
					100000,
					130,
					m_UnitSystemManager,
					m_Fall1Tauscher.BreiteGeteilt,
					m_Fall1Tauscher.IstDatacenterSoftcoolProdukt,
					breiteGeteiltErlaubt,
					m_Fall1Tauscher.IstSoftcoolProdukt ? new int?(3001) : null);

			var result = frmBypass.ShowDialog();
			if (result == DialogResult.OK)
			{
				m_Fall1Tauscher.SetzeBypass(frmBypass.BypassBeschreibung);
				m_Fall2Tauscher.SetzeBypass(frmBypass.BypassBeschreibung);

				// A new middle bypass can force the split-width checkbox on, so it is refreshed
				// from case 1.
				AktualisiereBreiteGeteilt(m_Fall1Tauscher);

				AktualisiereBypassBeschreibung();
				AktualisiereSoftcoolBauform();
				ProdukteigenschaftenGeändert();
			}
		}

		private void chkBreiteGeteilt_CheckedChanged(object sender, EventArgs e)
		{
			if (m_Context.InLoading)
			{
				return;
			}

			m_Fall1Tauscher.BreiteGeteilt = chkBreiteGeteilt.Checked;
			m_Fall2Tauscher.BreiteGeteilt = m_Fall1Tauscher.BreiteGeteilt;

			// A changed split can make the current bypass invalid, see KorrigiereBypass.
			KorrigiereBypass();

			AktualisiereBypassBeschreibung();
			ProdukteigenschaftenGeändert();
		}

		private void cbDichtstoff_SelectedValueChanged(object sender, EventArgs e)
		{
			if (m_Context.InApplyTexts)
			{
				return;
			}

			// While loading, the model is not written, but the sealing checkbox is still
			// re-evaluated against the current selection.
			if (!m_Context.InLoading)
			{
				// The cast requires a selected entry; the lists always contain one, because
				// AktualisiereDichtstoff and ResetControls select by value.
				m_Fall1Tauscher.Dichtstoff = ((DichtstoffEintrag)cbDichtstoff.SelectedItem).TypedValue;
				m_Fall2Tauscher.Dichtstoff = m_Fall1Tauscher.Dichtstoff;
			}

			KorrigiereZusätzlichGedichtet();
			ProdukteigenschaftenGeändert();
		}

		private void cbBauform_SelectedValueChanged(object sender, EventArgs e)
		{
			if (m_Context.InApplyTexts)
			{
				return;
			}

			if (!m_Context.InLoading)
			{
				// The Softcool design is copied to case 2 like every other construction value.
				m_Fall1Tauscher.SoftcoolBauform = ((SoftcoolBaufromEintrag)cbBauform.SelectedItem).TypedValue;
				m_Fall2Tauscher.SoftcoolBauform = m_Fall1Tauscher.SoftcoolBauform;
			}

			ProdukteigenschaftenGeändert();
		}

		private void cbGehäusetyp_SelectedValueChanged(object sender, EventArgs e)
		{
			if (m_Context.InApplyTexts || m_Context.InLoading)
			{
				return;
			}

			// The housing type is copied to both models before bypass, type lists and hole pattern
			// are updated, because all three read it from the case-1 model.
			m_Fall1Tauscher.Gehäusetyp = ((GehäuseTypEintrag)cbGehäusetyp.SelectedItem).TypedValue;
			m_Fall2Tauscher.Gehäusetyp = m_Fall1Tauscher.Gehäusetyp;

			//KorrigiereBypass bevor Bypass-Beschreibung aktuallisiert wird!
			if (!m_Context.InLoading && m_Fall1Tauscher.MitBypass)
			{
				KorrigiereBypass();
			}

			// Spacing lists are refilled from the updated model, which clears any edge filter.
			AktualsiereTypComboBoxes();
			AktualisiereBypassBeschreibung();
			AktualisiereLochbildTyp();

			ProdukteigenschaftenGeändert();
		}

		private void CbLochbildTyp_SelectedValueChanged(object sender, EventArgs e)
		{
			if (m_Context.InApplyTexts || m_Context.InLoading)
			{
				return;
			}

			m_Fall1Tauscher.LochbildTyp = ((LochbildTypEintrag)cbLochbildTyp.SelectedItem).TypedValue;
			m_Fall2Tauscher.LochbildTyp = m_Fall1Tauscher.LochbildTyp;

			ProdukteigenschaftenGeändert();
		}

		private void cbPlattenanordnung_SelectedValueChanged(object sender, EventArgs e)
		{
			if (m_Context.InApplyTexts || m_Context.InLoading)
			{
				return;
			}

			// The checkbox state is saved while the user can still edit it. Example: checked with
			// upright plates; switching to lying forces it checked and locked; switching back
			// unlocks it, and the saved value is restored.
			if (this.chkZusätzlichGedichtet.Enabled)
			{
				m_LetzterZusätzlichGedichtet = this.chkZusätzlichGedichtet.Checked;
			}

			m_Fall1Tauscher.Plattenanordnung = ((PlattenanordnungEintrag)cbPlattenanordnung.SelectedItem).TypedValue;
			m_Fall2Tauscher.Plattenanordnung = m_Fall1Tauscher.Plattenanordnung;

			KorrigiereZusätzlichGedichtet();
			if (this.chkZusätzlichGedichtet.Enabled)
			{
				this.chkZusätzlichGedichtet.Checked = m_LetzterZusätzlichGedichtet;
			}

			ProdukteigenschaftenGeändert();
		}

		private void cbGehäuseMaterial_SelectedValueChanged(object sender, EventArgs e)
		{
			if (m_Context.InApplyTexts || m_Context.InLoading)
			{
				return;
			}

			var gehäuseMaterial = ((GehäuseMaterialEintrag)cbGehäuseMaterial.SelectedItem).TypedValue;

			// Both cases always get the same housing material.
			m_Fall1Tauscher.Gehäusematerial = gehäuseMaterial;
			m_Fall2Tauscher.Gehäusematerial = gehäuseMaterial;

			ProdukteigenschaftenGeändert();
		}

		private void chkZusätzlichGedichtet_CheckedChanged(object sender, EventArgs e)
		{
			if (m_Context.InLoading)
			{
				return;
			}

			// Restoring the remembered state in other handlers also passes through here and writes
			// the model.
			m_Fall1Tauscher.ZusätzlichAbgedichtet = this.chkZusätzlichGedichtet.Checked;
			m_Fall2Tauscher.ZusätzlichAbgedichtet = m_Fall1Tauscher.ZusätzlichAbgedichtet;
			ProdukteigenschaftenGeändert();
		}

		private void cbBlockMaterial_SelectedValueChanged(object sender, EventArgs e)
		{
			// Also runs while loading (only InApplyTexts returns early), so dependent lists and
			// locks follow the loaded block material; during loading the models themselves are
			// left untouched.
			if (m_Context.InApplyTexts)
			{
				return;
			}

			if (this.chkZusätzlichGedichtet.Enabled)
			{
				m_LetzterZusätzlichGedichtet = this.chkZusätzlichGedichtet.Checked;
			}
			if (this.optAN.Enabled)
			{
				m_LetzterANBaureihe = this.optAN.Checked;
			}

			var blockMaterial = ((BlockMaterialEintrag)cbBlockMaterial.SelectedItem).TypedValue;

			if (!m_Context.InLoading)
			{
				bool oldIstKunststoffBlock = PlattentauscherTypen.IstKunststoffBlock(m_Fall1Tauscher.Blockmaterial);
				bool istKunststoffBlock = PlattentauscherTypen.IstKunststoffBlock(blockMaterial);

				//#33548 und #33554 - Tabelle mit Lieferzeitinformation löschen bei Kunststoff-Alu / Alu-Kunststoff
				if ((oldIstKunststoffBlock && !istKunststoffBlock) || (!oldIstKunststoffBlock && istKunststoffBlock))
				{
					m_Fall1Tauscher.ProjektDaten.LöscheLieferzeit();
				}

				m_Fall1Tauscher.Blockmaterial = blockMaterial;
				m_Fall2Tauscher.Blockmaterial = blockMaterial;
			}

			// Housing materials depend on the block, so the list is rebuilt before a plastic block
			// forces PP housing.
			UIUtilities.FülleComboBox(cbGehäuseMaterial, HoleGehäuseMaterialEinträge(blockMaterial), false);

			if (!m_Context.InLoading)
			{
				if (PlattentauscherTypen.IstKunststoffBlock(blockMaterial))
				{
					var gehäuseMaterial = PlattentauscherTypen.Gehäusematerial.PP;
					this.cbGehäuseMaterial.SelectedItem = UIUtilities.SucheComboBoxEintrag(cbGehäuseMaterial, (int)gehäuseMaterial);
				}
			}

			// Plastic blocks lose the lying arrangement, so this list is rebuilt as well.
			UIUtilities.FülleComboBox(cbPlattenanordnung, HolePlattenanordnungEinträge(blockMaterial), false);

			AktualisiereDichtstoff();
			KorrigiereZusätzlichGedichtet();
			if (this.chkZusätzlichGedichtet.Enabled)
			{
				this.chkZusätzlichGedichtet.Checked = m_LetzterZusätzlichGedichtet;
			}

			// The series is restored like the sealing checkbox, but only if AktualisiereANBaureihe
			// leaves the radio buttons enabled.
			AktualisiereANBaureihe();
			if (this.optAN.Enabled)
			{
				this.optAN.Checked = m_LetzterANBaureihe;
				this.optCA.Checked = !this.optAN.Checked;
			}

			// The bypass is checked last among the model rules, because its minimum length depends
			// on the block material just written.
			KorrigiereBypass();

			AktualsiereTypComboBoxes();
			AktualisiereBaureihenBeschriftung();
			AktualisiereLochbildTyp();

			ProdukteigenschaftenGeändert();
		}

		private void cbAbluftAbstand_SelectedValueChanged(object sender, EventArgs e)
		{
			if (m_Context.InApplyTexts || m_Context.InLoading)
			{
				return;
			}

			// Both spacing handlers are detached while the other box is set, so that change does
			// not re-enter either handler.
			cbAbluftAbstand.SelectedValueChanged -= new EventHandler(cbAbluftAbstand_SelectedValueChanged);
			cbZuluftAbstand.SelectedValueChanged -= new EventHandler(cbZuluftAbstand_SelectedValueChanged);

			bool synchronisiert = false;
			// In synchronised mode the supply box follows the exhaust box whenever the two differ,
			// even to the empty entry. Otherwise the supply box follows only when an exhaust
			// spacing is chosen. Either way, choosing exhaust spacing 8 also sets supply to 8.
			if (PlattenAbständeSynchronisieren())
			{
				if (HoleGewähltenPlattenabstandNullable(cbAbluftAbstand) != HoleGewähltenPlattenabstandNullable(cbZuluftAbstand))
				{
					SetzePlattenabstandComboBox(cbZuluftAbstand, HoleGewähltenPlattenabstandNullable(cbAbluftAbstand));
					synchronisiert = true;
				}
			}

			if (!synchronisiert && IstPlattenabstandGewählt(cbAbluftAbstand))
			{
				SetzePlattenabstandComboBox(cbZuluftAbstand, HoleGewähltenPlattenabstand(cbAbluftAbstand));
			}

			AktualisiereKantenComboBox();

			cbAbluftAbstand.SelectedValueChanged += new EventHandler(cbAbluftAbstand_SelectedValueChanged);
			cbZuluftAbstand.SelectedValueChanged += new EventHandler(cbZuluftAbstand_SelectedValueChanged);

			// The type string is rebuilt after the handlers are re-attached. A base type from an
			// earlier search no longer matches, so its label is hidden.
			SetzeTypBezeichnung();
			LöscheGrundTyp();

			ProdukteigenschaftenGeändert();
		}

		private void cbZuluftAbstand_SelectedValueChanged(object sender, EventArgs e)
		{
			if (m_Context.InApplyTexts || m_Context.InLoading)
			{
				return;
			}

			cbZuluftAbstand.SelectedValueChanged -= new EventHandler(cbZuluftAbstand_SelectedValueChanged);
			cbAbluftAbstand.SelectedValueChanged -= new EventHandler(cbAbluftAbstand_SelectedValueChanged);

			// Supply is copied into exhaust only in synchronised mode; otherwise the two spacings
			// may differ.
			if (PlattenAbständeSynchronisieren())
			{
				if (HoleGewähltenPlattenabstandNullable(cbAbluftAbstand) != HoleGewähltenPlattenabstandNullable(cbZuluftAbstand))
				{
					SetzePlattenabstandComboBox(cbAbluftAbstand, HoleGewähltenPlattenabstandNullable(cbZuluftAbstand));
				}
			}

			AktualisiereKantenComboBox();

			cbZuluftAbstand.SelectedValueChanged += new EventHandler(cbZuluftAbstand_SelectedValueChanged);
			cbAbluftAbstand.SelectedValueChanged += new EventHandler(cbAbluftAbstand_SelectedValueChanged);

			SetzeTypBezeichnung();
			LöscheGrundTyp();

			ProdukteigenschaftenGeändert();
		}

		/// <summary>
		/// Does not check InLoading, so it also runs while loading.
		/// </summary>
		private void cbKantenlänge_SelectedValueChanged(object sender, EventArgs e)
		{
			if (m_Context.InApplyTexts)
			{
				return;
			}

			cbKantenlänge.SelectedValueChanged -= cbKantenlänge_SelectedValueChanged;

			// An empty edge text gives null, which means no edge filter; any other text must parse
			// as an integer.
			int? kanteKey = null;
			if (!string.IsNullOrEmpty(cbKantenlänge.Text))
			{
				kanteKey = GetInt32FromString(cbKantenlänge.Text);
			}

			// Both spacing lists are refilled with the spacings valid for this edge. The handler
			// stays detached meanwhile, so a change of the edge selection during the refill does
			// not re-enter it.
			UIUtilities.FülleComboBox(cbZuluftAbstand, HolePlattenabstandEinträge(m_Fall1Tauscher, kanteKey), false);
			UIUtilities.FülleComboBox(cbAbluftAbstand, HolePlattenabstandEinträge(m_Fall1Tauscher, kanteKey), false);

			KorrigiereBypass();

			// The edge decides whether series connection is possible, see AktualisiereInSerie.
			AktualisiereInSerie(kanteKey);

			this.cbKantenlänge.SelectedValueChanged += new EventHandler(cbKantenlänge_SelectedValueChanged);

			SetzeTypBezeichnung();
			LöscheGrundTyp();

			AktualisiereBypassBeschreibung();
			ProdukteigenschaftenGeändert();
		}

		private void AktualisiereInSerie(int? kantelängeTyp)
		{
			// A Vapobloc subtype with a combination edge switches series connection off and locks
			// it. Any other case unlocks it without changing its value.
			if (kantelängeTyp.HasValue && m_Fall1Tauscher.UnterTyp == PlattentauscherTypen.PlattentauscherUnterTyp.Vapobloc && VapoblocTypen.IstKombiKante(kantelängeTyp.Value))
			{
				this.chkGegensinn.Checked = false;
				this.chkGegensinn.Enabled = false;
			}
			else
			{
				this.chkGegensinn.Enabled = true;
			}
		}

		private void m_LocalUnitSystemManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// A unit change affects the weight text, the sealant texts and the bypass tooltip.
			AktualisiereGewicht();

			//hack die Beschriftung des Dichtstoffes aktuallisieren
			cbDichtstoff.SelectedValueChanged -= cbDichtstoff_SelectedValueChanged;
			UIUtilities.RefreshComboBox(cbDichtstoff);
			cbDichtstoff.SelectedValueChanged += cbDichtstoff_SelectedValueChanged;

			AktualisiereBypassBeschreibung();
		}

		private void txtBreite_ValueChanged(object sender, EventArgs e)
		{
			ErgebnisLöschen(Fall.undef);

			// The width is copied to both models, and the bypass is re-checked because its maximum
			// length depends on the width.
			if (!m_Context.InLoading)
			{
				m_Fall1Tauscher.Width = this.txtBreite.Value;
				m_Fall2Tauscher.Width = this.txtBreite.Value;
				KorrigiereBypass();
			}

			ProdukteigenschaftenGeändert();
			AktualisiereTypSuchenButton();
		}

		private String txtBreite_ExtendedErrorMessageEvent(object sender, double inputValue)
		{
			// A custom message is returned only for Softcool products and only while the limits
			// differ from the standard range, that is after SetzeMinMaxTauscherBreite. Example:
			// with limits 600 to 2400, input 500 gives the reduce-volume text and 2500 the
			// increase-volume text; in all other cases the result is null.
			if (m_Fall1Tauscher.IstSoftcoolProdukt)
			{
				if (txtBreite.MinValue != m_StandardMinBreite || txtBreite.MaxValue != m_StandardMaxBreite)
				{
					if (inputValue < txtBreite.MinValue)
					{
						return TextService.Get("Plattentauscher.Meldungen.VolumenVerringern");
					}
					if (inputValue > txtBreite.MaxValue)
					{
						return TextService.Get("Plattentauscher.Meldungen.VolumenErhöhen");
					}
				}
			}

			return null;
		}

		private void buttonTypSuchen_Click(object sender, EventArgs e)
		{
			StarteTypSuche();
		}

		#endregion Initialisierung

		#region Anzeige Abmessungen
		private void AktualisiereAbmessungen()
		{
			// Shows the results of the case chosen by HoleTauscherFürErgebnisse, which is case 1
			// unless only case 2 has a solution.
			var tauscher = this.HoleTauscherFürErgebnisse();
			abmessungenControl1.AktualisiereAbmessungen(tauscher);

			if (tauscher.HatLösung)
			{
				var lösung = tauscher.Lösung;

				groupBoxAbmessungen.Text = PlattentauscherUtilities.HoleAnzeigeTyp(tauscher);

				AktualisiereGewicht();

				string anzeige;
				string anzeigeSoftcool;
				// "---" is the fallback text of the main price.
				PlattentauscherUtilities.HolePreis(
							tauscher,
							lösung,
							false,
							"---",
							out anzeige,
							out anzeigeSoftcool);

				// A second price is computed only when prices are selectable. It is shown in
				// brackets only if it is not empty and differs from the first, so "1200" and
				// "1300" give "1200 (1300)".
				string preisPoly = null;
				if (AllgemeineParameter.PreiseWählbar)
				{
					PlattentauscherUtilities.HolePreis(
								tauscher,
								lösung,
								true,
								null,
								out preisPoly,
								out anzeigeSoftcool);
				}

				if (preisPoly == anzeige || string.IsNullOrEmpty(preisPoly))
				{
					this.txtPreis.Text = anzeige;
				}
				else
				{
					this.txtPreis.Text = anzeige + " (" + preisPoly + ")";
				}

				// For two units in series a per-piece suffix is appended, except to the "---"
				// placeholder.
				if (tauscher.ZweiTauscherImGegensinn && this.txtPreis.Text != "---")
				{
					this.txtPreis.Text += " " + TextService.Get("Allgemein.Ausdruck.ProStück");
				}
			}
			else
			{
				groupBoxAbmessungen.Text = TextService.Get("frmMain.groupBoxAbmessungen.Text");
				txtGewicht.Text = "";
				txtPreis.Text = "";
			}

			// The secondary dimensions panel is shown for a flange housing with a non-plastic
			// block, and for any Softcool product.
			if ((tauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Anflanschtyp && !PlattentauscherTypen.IstKunststoffBlock(tauscher.Blockmaterial)) ||
				tauscher.IstSoftcoolProdukt)
			{
				nebenmasseControl1.Visible = true;
				nebenmasseControl1.AktualisiereAbmessungen(tauscher);
			}
			else
			{
				nebenmasseControl1.Visible = false;
			}

			// Layout runs after the panel visibility is set, because the picture position depends
			// on it.
			LayoutTauscherBildControl();

			var tauscherbild = PlattentauscherUtilities.HoleTauscherBild(tauscher);
			var tauscherBildGrafik = tauscherbild.Bild;
			// The warning label is shown whenever the picture is not realistic.
			lblBildHinweis.Visible = !tauscherbild.IstRealistisch;

			tauscherBildControl.AktualisiereBild(tauscherBildGrafik);

			var liefergegenstände = PlattentauscherUtilities.HoleLieferbestandteile(tauscher);

			// Delivery items are shown only with a solution and a non-empty text.
			if (tauscher.HatLösung && !string.IsNullOrEmpty(liefergegenstände))
			{
				lblLieferbestandteile.Visible = true;
				txtLieferbestandteile.Visible = true;
				txtLieferbestandteile.Text = liefergegenstände;
			}
			else
			{
				lblLieferbestandteile.Visible = false;
				txtLieferbestandteile.Visible = false;
			}

			// The split-width checkbox follows the shown model, since a solution can require a
			// split.
			AktualisiereBreiteGeteilt(tauscher);
		}

		/// <summary>
		/// Same pattern as the price: the second weight is shown only for Evbeto users and only
		/// if it differs.
		/// </summary>
		private void AktualisiereGewicht()
		{
			var tauscher = this.HoleTauscherFürErgebnisse();
			if (tauscher.HatLösung)
			{
				var lösung = tauscher.Lösung;

				string gewicht = PlattentauscherUtilities.HoleGewicht(m_UnitSystemManager, tauscher, lösung, false, "---");
				
				string gewichtPoly = null;
				if (AllgemeineParameter.IstEvbetoBenutzer())
				{
					gewichtPoly = PlattentauscherUtilities.HoleGewicht(m_UnitSystemManager, tauscher, lösung, true, null);
				}

				if (gewichtPoly == gewicht || string.IsNullOrEmpty(gewichtPoly))
				{
					this.txtGewicht.Text = gewicht;
				}
				else
				{
					this.txtGewicht.Text = gewicht + " (" + gewichtPoly + ")";
				}
			}
			else
			{
				this.txtGewicht.Text = null;
			}
		}

		private void AktualisiereSoftcoolBauform()
		{
			// A Softcool product with a middle bypass locks the design selection; every other
			// state unlocks it.
			if (m_Fall1Tauscher.IstSoftcoolProdukt && m_Fall1Tauscher.MitBypass && m_Fall1Tauscher.BypassMitte)
			{
				cbBauform.Enabled = false;
			}
			else
			{
				cbBauform.Enabled = true;
			}
		}

		private void AktualisiereBreiteGeteilt(HE tauscher)
		{
			// A split needed by the solution, or a middle bypass, forces the checkbox on and locks
			// it. The handler is detached while Checked is set, so this display update neither
			// writes the model nor recalculates.
			if ((tauscher.HatLösung && tauscher.TeilungNotwendig) || (tauscher.MitBypass && tauscher.BypassMitte))
			{
				this.chkBreiteGeteilt.CheckedChanged -= new EventHandler(chkBreiteGeteilt_CheckedChanged);
				this.chkBreiteGeteilt.Checked = true;
				this.chkBreiteGeteilt.Enabled = false;
				this.chkBreiteGeteilt.CheckedChanged += new EventHandler(chkBreiteGeteilt_CheckedChanged);
			}
			else
			{
				// Otherwise the checkbox mirrors the given model, locked only when case 1 has a
				// middle bypass without sheet.
				if (m_Fall1Tauscher.MitBypass && m_Fall1Tauscher.BypassMitte && m_Fall1Tauscher.BypassOhneBlech)
				{
					this.chkBreiteGeteilt.Enabled = false;
				}
				else
				{
					this.chkBreiteGeteilt.Enabled = true;
				}
				this.chkBreiteGeteilt.CheckedChanged -= new EventHandler(chkBreiteGeteilt_CheckedChanged);
				this.chkBreiteGeteilt.Checked = tauscher.BreiteGeteilt;
				this.chkBreiteGeteilt.CheckedChanged += new EventHandler(chkBreiteGeteilt_CheckedChanged);
			}
		}

		private void AktualisiereANBaureihe()
		{
			// Softcool is fixed to AN and Vapobloc to CA, with the choice hidden. Setting Checked
			// raises optBaureihe_CheckedChanged, which writes the series outside loading.
			if (m_Fall1Tauscher.IstSoftcoolProdukt || m_Fall1Tauscher.IstVapoblocProdukt)
			{
				if (m_Fall1Tauscher.IstSoftcoolProdukt)
				{
					optAN.Checked = true;
				}
				else
				{
					optAN.Checked = false;
				}

				optCA.Checked = !optAN.Checked;
				optAN.Visible = false;
				optCA.Visible = false;
				lblBaureihe.Visible = false;
				return;
			}

			// For other products the block material decides: hydrophilic aluminium locks AN,
			// aluminium and aluminium epoxy leave both options free, and every other material
			// locks CA.
			var blockMaterial = ((BlockMaterialEintrag)cbBlockMaterial.SelectedItem).TypedValue;

			if (blockMaterial == PlattentauscherTypen.Blockmaterial.AluminiumHydrophil)
			{
				this.optAN.Checked = true;
				this.optCA.Checked = !this.optAN.Checked;
				this.optAN.Enabled = false;
				this.optCA.Enabled = false;
			}
			else if (blockMaterial == PlattentauscherTypen.Blockmaterial.Aluminium || blockMaterial == PlattentauscherTypen.Blockmaterial.AluminiumEpoxy)
			{
				this.optAN.Enabled = true;
				this.optCA.Enabled = true;
			}
			else
			{
				this.optAN.Checked = false;
				this.optCA.Checked = !this.optAN.Checked;
				this.optAN.Enabled = false;
				this.optCA.Enabled = false;
			}
		}

		private void AktualisiereDichtstoff()
		{
			var blockMaterial = ((BlockMaterialEintrag)cbBlockMaterial.SelectedItem).TypedValue;
			// Plastic blocks, Vapobloc and Softcool force PU sealant and lock the box. Otherwise
			// the box is unlocked and the current selection kept.
			if (PlattentauscherTypen.IstKunststoffBlock(blockMaterial) || m_Fall1Tauscher.IstVapoblocProdukt || m_Fall1Tauscher.IstSoftcoolProdukt)
			{
				var eintrag = UIUtilities.SucheComboBoxEintrag(cbDichtstoff, (int)PlattentauscherTypen.Dichtstoff.PUDichtstoff);
				cbDichtstoff.SelectedItem = eintrag;
				cbDichtstoff.Enabled = false;
			}
			else
			{
				cbDichtstoff.Enabled = true;
			}
		}

		private void AktualisiereLochbildTyp()
		{
			// The hole pattern is hidden and reset to Ohne for plastic models or a built-in
			// housing.
			if (m_Fall1Tauscher.IstKunststoff() || m_Fall1Tauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Einbautyp)
			{
				lblLochbildTyp.Visible = false;
				cbLochbildTyp.Visible = false;

				var eintrag = UIUtilities.SucheComboBoxEintrag(cbLochbildTyp, (int)PlattentauscherTypen.LochbildTyp.Ohne);
				cbLochbildTyp.SelectedItem = eintrag;
			}
			else
			{
				lblLochbildTyp.Visible = true;
				cbLochbildTyp.Visible = true;
			}
		}

		private void AktualisiereBypassBeschreibung()
		{
			var bypassBeschreibung = PlattentauscherUtilities.HoleBypassBeschreibung(m_Fall1Tauscher, m_UnitSystemManager, Environment.NewLine);

			// The info icon is shown only with a bypass and a non-empty description, which then
			// becomes its tooltip.
			if (string.IsNullOrEmpty(bypassBeschreibung) || !m_Fall1Tauscher.MitBypass)
			{
				this.pictureBoxBypassInfo.Visible = false;
			}
			else
			{
				this.pictureBoxBypassInfo.Visible = true;
				this.toolTip.SetToolTip(this.pictureBoxBypassInfo, bypassBeschreibung);
			}
		}
		#endregion Anzeige Abmessungen

		#region Berechnung
		/// <summary>
		/// Löscht die Meldungen in den Steuerelementen, falls vorhanden,
		/// die bei der letzten Berechnung aufgetaucht sind.
		/// </summary>
		/// <param name="fall">Der Fall, für den die Meldungen gelöscht werden sollen.</param>
		private void ErgebnisLöschen(Fall fall)
		{
		}

		private void WerteBerechnen(Fall fall, bool synchron)
		{
			// Merges calculation requests. Without a window handle and without synchronous mode
			// nothing happens. The first request stores its case, sets the flag and, unless
			// synchronous, posts WerteBerechnenDelayed. A request for another case before that
			// call runs switches to Fall.undef: Fall1 then Fall2 gives undef, while Fall1 twice
			// stays Fall1.
			if (synchron || this.IsHandleCreated)
			{
				if (!m_BerechnungAbgelegt)
				{
					m_FallDelayed = fall;
					m_BerechnungAbgelegt = true;

					if (!synchron)
					{
						this.BeginInvoke(new ThreadStart(WerteBerechnenDelayed));
					}
				}
				else if (fall != m_FallDelayed)
				{
					//Von Fall1 auf Fall2 und wieder zurück oder Fall2 auf Fall 1 und wieder zurück!
					m_FallDelayed = Fall.undef;
				}

				// A synchronous request runs the calculation at once; a call posted earlier later
				// finds the flag cleared and returns.
				if (synchron)
				{
					WerteBerechnenDelayed();
				}
			}
		}

		private void WerteBerechnenDelayed()
		{
			if (!m_BerechnungAbgelegt)
			{
				//keine Berechnung abgelegt!
				return;
			}

			try
			{
				// The type name before the calculation is compared afterwards; if the calculation
				// changed it, listeners are notified.
				string alteBezeichnung = HoleTyp();

				var fall = m_FallDelayed;
				if (fall == Fall.undef || fall == Fall.Fall1)
				{
					BerechneTauscher(Fall.Fall1);
				}

				//nur rechnen wenn notwendig, da bei der Bypassberechnung gerechnet wird
				bool neuerBypassNotwendig = m_Fall1Tauscher.MitBypass && !m_Fall1Tauscher.BypasslängeErfasst;
				if (fall == Fall.undef || fall == Fall.Fall2 || neuerBypassNotwendig)
				{
					// For the case-2 run, the bypass width computed in case 1 is set as an entered
					// length in case 2. It is reset to zero and not-entered afterwards, so case 2
					// uses the same bypass without keeping it as a user setting.
					bool bypasslängeÜbernehmen = IstFall1Erfolgreich && m_Fall1Tauscher.MitBypass && !m_Fall1Tauscher.BypasslängeErfasst;
					if (bypasslängeÜbernehmen)
					{
						m_Fall2Tauscher.ErfassteBypasslänge = m_Fall1Tauscher.Bypassbreite;
						m_Fall2Tauscher.BypasslängeErfasst = true;
						m_Fall2Tauscher.IstBypassbreiteÜbernommenVonFall1 = true;
					}

					BerechneTauscher(Fall.Fall2);

					if (bypasslängeÜbernehmen)
					{
						m_Fall2Tauscher.ErfassteBypasslänge = 0;
						m_Fall2Tauscher.BypasslängeErfasst = false;
						m_Fall2Tauscher.IstBypassbreiteÜbernommenVonFall1 = false;
					}
				}

				// Display refresh happens only after both cases have been computed.
				AktualisiereAbmessungen();

				AktualisiereTypSuchenButton();

				if (alteBezeichnung != HoleTyp())
				{
					OnProduktEigenschaftenChanged();
				}
			}
			finally
			{
				// The flag is cleared even when a calculation throws, so later requests can queue
				// again.
				m_BerechnungAbgelegt = false;
			}
		}

		private string HoleTyp()
		{
			// Returns the solution type of case 1, or that of case 2 if only it has one; null
			// without any solution.
			Lösung lösung = null;
			if (m_Fall1Tauscher.HatLösung)
			{
				lösung = m_Fall1Tauscher.Lösung;
			}
			else if (m_Fall2Tauscher.HatLösung)
			{
				lösung = m_Fall2Tauscher.Lösung;
			}
			if (lösung != null)
			{
				return lösung.Type;
			}
			return null;
		}

		private void SetzeIstErfolgreich(Fall fall, bool erfolgreich)
		{
			if (fall == Fall.Fall1)
			{
				// Events fire only when the value actually changes.
				if (erfolgreich != m_IstFall1Erfolgreich)
				{
					m_IstFall1Erfolgreich = erfolgreich;

					if (IstFall1ErfolgreichChanged != null)
					{
						IstFall1ErfolgreichChanged(this, EventArgs.Empty);
					}
				}
			}
			else
			{
				if (erfolgreich != m_IstFall2Erfolgreich)
				{
					m_IstFall2Erfolgreich = erfolgreich;

					if (IstFall2ErfolgreichChanged != null)
					{
						IstFall2ErfolgreichChanged(this, EventArgs.Empty);
					}
				}
			}
		}

		private bool BerechneTauscher(Fall fall)
		{
			// Previous solutions and derived values are cleared first, so a failed run leaves no
			// stale result.
			var tauscherZuBerechnen = fall == Fall.Fall1 ? m_Fall1Tauscher : m_Fall2Tauscher;
			FehlerMeldung fehlerMeldung = null;
			
			bool istBerechnungErfolgreich = false;

			tauscherZuBerechnen.Lösungen.Clear();
			tauscherZuBerechnen.IstMinMaxSoftcoolBreiteBerechnet = false;
			tauscherZuBerechnen.InternalProduktTyp = null;
			tauscherZuBerechnen.kanteFOL = 0;
			tauscherZuBerechnen.kanteAUL = 0;


			// Missing inputs reported by the context take precedence over this control's own
			// checks. With any missing input no calculation runs and that message is stored.
			if (m_Context != null)
			{
				fehlerMeldung = m_Context.HoleFehlendeEingabeMeldung(fall);
				if (fehlerMeldung == null)
				{
					fehlerMeldung = HoleFehlendeEingabeMeldung();
				}
			}

			if (fehlerMeldung == null)
			{
				try
				{
					PlattentauscherBerechnungen.Berechnen(
								tauscherZuBerechnen,
								m_EnvironmentMode,
								null);

					//IstMinMaxSoftcoolBreiteBerechnet ist property, welche
					//die Berechnung angestoßt!
					if ((object)tauscherZuBerechnen == m_Fall2Tauscher && tauscherZuBerechnen.HatLösung && tauscherZuBerechnen.IstSoftcoolKühlBetrieb)
					{
						SetzeMinMaxTauscherBreite(m_Fall2Tauscher);
					}
					else if(!IstFall2Erfolgreich)
					{
						this.txtBreite.MinValue = m_StandardMinBreite; 
						this.txtBreite.MaxValue = m_StandardMaxBreite;
					}

					//#32076
					istBerechnungErfolgreich = tauscherZuBerechnen.HatLösung;
				}
				catch (WinpolyException exception)
				{
					// The exception becomes the case's error. Softcool limits are still applied if
					// they were computed before the failure.
					fehlerMeldung = new FehlerMeldung(exception);

					if ((object)tauscherZuBerechnen == m_Fall2Tauscher && tauscherZuBerechnen.IstMinMaxSoftcoolBreiteBerechnet && tauscherZuBerechnen.IstSoftcoolKühlBetrieb)
					{
						SetzeMinMaxTauscherBreite(m_Fall2Tauscher);
					}
					else if (!IstFall2Erfolgreich)
					{
						this.txtBreite.MinValue = m_StandardMinBreite; 
						this.txtBreite.MaxValue = m_StandardMaxBreite;
					}
				}

				// A run that ends without a solution and without an exception still gets the
				// BerechnungNichtMöglich message.
				if (!istBerechnungErfolgreich && fehlerMeldung == null)
				{
					fehlerMeldung = new FehlerMeldung("Accubloc.Meldungen.BerechnungNichtMöglich");
				}

				//Bei Vollsortiment die Bezeichung setzen
				if (istBerechnungErfolgreich && m_Context != null)
				{
					// On success the product reads the parameters of the context's model for this
					// case.
					m_Context.Produkt.LeseTauscherParameter(fall, fall == Fall.Fall1 ? m_Context.Fall1Tauscher : m_Context.Fall2Tauscher, false);
				}
			}
			else if ((object)tauscherZuBerechnen == m_Fall2Tauscher && tauscherZuBerechnen.IstSoftcoolKühlBetrieb)
			{
				this.txtBreite.MinValue = m_StandardMinBreite;
				this.txtBreite.MaxValue = m_StandardMaxBreite;
			}

			SetzeFehlerMeldung(fall, fehlerMeldung);

			SetzeIstErfolgreich(fall, istBerechnungErfolgreich);

			if (this.ErgebnisseChanged != null)
			{
				this.ErgebnisseChanged(this, new ErgebnisseChangedEventArgs(fall));
			}

			return istBerechnungErfolgreich;
		}

		private void SetzeFehlerMeldung(Fall fall, FehlerMeldung fehlerMeldung)
		{
			// Case values other than Fall1 and Fall2 are ignored.
			if (fall == Fall.Fall1)
			{
				m_FehlerMeldungsIdFall1 = fehlerMeldung;
			}
			else if (fall == Fall.Fall2)
			{
				m_FehlerMeldungsIdFall2 = fehlerMeldung;
			}
		}

		private void SetzeMinMaxTauscherBreite(HE softCoolKühlbetriebTauscher)
		{
			// Applies the Softcool width range of the case-2 model.
			// txtBreite_ExtendedErrorMessageEvent detects these limits by comparing them with the
			// standard constants.
			this.txtBreite.MinValue = softCoolKühlbetriebTauscher.MinSoftcoolBreite; 
			this.txtBreite.MaxValue = softCoolKühlbetriebTauscher.MaxSoftcoolBreite; 
		}

		private FehlerMeldung HoleFehlendeEingabeMeldung()
		{
			// Inputs are checked in a fixed order and the first missing one wins: width, type
			// string, block material, housing material, arrangement, edge, supply spacing, exhaust
			// spacing. The last three reuse the missing-type key. Null means complete.
			string fehlendeEingabeId = null;
			if (!this.txtBreite.IsValid)
			{
				fehlendeEingabeId = "Plattentauscher.Meldungen.BreiteNichtVorhanden";
			}
			else if (string.IsNullOrEmpty(m_Fall1Tauscher.Evbetotyp))
			{
				fehlendeEingabeId = "Plattentauscher.Meldungen.TypNichtVorhanden";
			}
			else if (this.cbBlockMaterial.SelectedIndex < 0)
			{
				fehlendeEingabeId = "Plattentauscher.Meldungen.BlockMaterialNichtVorhanden";
			}
			else if (this.cbGehäuseMaterial.SelectedIndex < 0)
			{
				fehlendeEingabeId = "Plattentauscher.Meldungen.GehäuseNichtVorhanden";
			}
			else if (this.cbPlattenanordnung.SelectedIndex < 0)
			{
				fehlendeEingabeId = "Plattentauscher.Meldungen.PlattenanordnungNichtVorhanden";
			}
			else if (this.cbKantenlänge.SelectedIndex < 0)
			{
				fehlendeEingabeId = "Plattentauscher.Meldungen.TypNichtVorhanden";
			}
			else if (this.cbZuluftAbstand.SelectedIndex < 0)
			{
				fehlendeEingabeId = "Plattentauscher.Meldungen.TypNichtVorhanden";
			}
			else if (this.cbAbluftAbstand.SelectedIndex < 0)
			{
				fehlendeEingabeId = "Plattentauscher.Meldungen.TypNichtVorhanden";
			}

			if (string.IsNullOrEmpty(fehlendeEingabeId))
			{
				return null;
			}

			return new FehlerMeldung(fehlendeEingabeId);
		}

		private void KorrigiereBypass()
		{
			// Normalises the bypass options on both models step by step. If any step changed
			// something, the tooltip is rebuilt and a recalculation queued. It is called after
			// width, split, edge, housing and block changes.
			bool änderungErfolgt = false;

			#region Korrektur softcool-aktuell
			// A Softcool middle bypass needs a width of at least 3001: at 2500 the bypass is
			// removed and the middle flag cleared.
			if (m_Fall1Tauscher.IstSoftcoolProdukt && m_Fall1Tauscher.MitBypass && m_Fall1Tauscher.BypassMitte && m_Fall1Tauscher.Width < 3001)
			{
				m_Fall1Tauscher.BypassTyp = BypassTypen.BypassTyp.OhneBypass;
				m_Fall2Tauscher.BypassTyp = BypassTypen.BypassTyp.OhneBypass;
				m_Fall1Tauscher.BypassMitte = false;
				m_Fall2Tauscher.BypassMitte = false;
				änderungErfolgt = true;
			}


			// A Vapobloc combination with a bypass cannot keep the recirculation flap.
			if (m_Fall1Tauscher.IstVapoblocKombi() && m_Fall1Tauscher.MitBypass && m_Fall1Tauscher.MitUmluftklappe)
			{
				m_Fall1Tauscher.MitUmluftklappe = false;
				m_Fall2Tauscher.MitUmluftklappe = false;
				änderungErfolgt = true;
			}
			#endregion

			#region Korrektur bei festgelegter Bypasslänge
			// An entered bypass length is clamped between the minimum from HoleMinBypassBreite and
			// the width minus 130. Example: with a minimum of 200 and a width of 1000, a length of
			// 50 becomes 200 and 950 becomes 870. The clamped value is written as entered length
			// and bypass width on both models.
			if (m_Fall1Tauscher.BypasslängeErfasst)
			{
				var minBypassbreite = PlattentauscherBerechnungen.HoleMinBypassBreite(
					!m_Fall1Tauscher.BypassOhneKlappe,
					m_Fall1Tauscher.BypassMitte,
					m_Fall1Tauscher.Blockmaterial,
					BypassTypen.BypasslängeTyp.Erfasst,
					false);
				var maxBypassbreite = m_Fall1Tauscher.Width - 130;

				var oldBypasslänge = m_Fall1Tauscher.ErfassteBypasslänge;

				var bypasslänge = m_Fall1Tauscher.ErfassteBypasslänge;
				if (bypasslänge < minBypassbreite)
				{
					bypasslänge = minBypassbreite;
				}
				if (bypasslänge > maxBypassbreite)
				{
					bypasslänge = maxBypassbreite;
				}

				m_Fall1Tauscher.ErfassteBypasslänge = bypasslänge;
				m_Fall2Tauscher.ErfassteBypasslänge = bypasslänge;

				m_Fall1Tauscher.Bypassbreite = bypasslänge;
				m_Fall2Tauscher.Bypassbreite = m_Fall1Tauscher.Bypassbreite;

				if (bypasslänge != oldBypasslänge)
				{
					änderungErfolgt = true;
				}
			}
			#endregion

			#region ungültige Bypassoptionen für Anflanschtyp
			// For a flange housing with a non-plastic block, a bypass without flap is turned off
			// and an undefined flap material becomes Alu. Every flange housing loses the
			// recirculation flap and the no-sheet option.
			if (m_Fall1Tauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Anflanschtyp)
			{
				if (!PlattentauscherTypen.IstKunststoffBlock(m_Fall1Tauscher.Blockmaterial))
				{
					if (m_Fall1Tauscher.BypassOhneKlappe)
					{
						m_Fall1Tauscher.BypassOhneKlappe = false;
						m_Fall2Tauscher.BypassOhneKlappe = m_Fall1Tauscher.BypassOhneKlappe;
						änderungErfolgt = true;
					}

					if (m_Fall1Tauscher.BypassKlappenmaterial == BypassTypen.BypassKlappenmaterial.undef)
					{
						m_Fall1Tauscher.BypassKlappenmaterial = BypassTypen.BypassKlappenmaterial.Alu;
						m_Fall2Tauscher.BypassKlappenmaterial = m_Fall1Tauscher.BypassKlappenmaterial;
						änderungErfolgt = true;
					}
				}

				if (m_Fall1Tauscher.MitUmluftklappe)
				{
					m_Fall1Tauscher.MitUmluftklappe = false;
					m_Fall2Tauscher.MitUmluftklappe = m_Fall1Tauscher.MitUmluftklappe;
					änderungErfolgt = true;
				}

				if (m_Fall1Tauscher.BypassOhneBlech)
				{
					m_Fall1Tauscher.BypassOhneBlech = false;
					m_Fall2Tauscher.BypassOhneBlech = m_Fall1Tauscher.BypassOhneBlech;
					änderungErfolgt = true;
				}
			}
			#endregion

			//breite Geteilt einstellen
			if (m_Fall1Tauscher.BreiteGeteilt && m_Fall1Tauscher.MitBypass && m_Fall1Tauscher.BypassMitte && m_Fall1Tauscher.BypassOhneBlech)
			{
				// A split width together with a middle bypass without sheet removes the bypass
				// entirely.
				m_Fall1Tauscher.BypassTyp = BypassTypen.BypassTyp.OhneBypass;
				m_Fall2Tauscher.BypassTyp = m_Fall1Tauscher.BypassTyp;

				änderungErfolgt = true;
			}

			if (änderungErfolgt)
			{
				AktualisiereBypassBeschreibung();
				ProdukteigenschaftenGeändert();
			}
		}

		/// <summary>
		/// Setzt (nachdem die Evbetottypen geändert werden) die Typen in den ComboBoxen auf die neue Typen entsprechenden Abstände.
		/// </summary>
		private void AktualsiereTypComboBoxes()
		{
			// Handlers are detached during the refill, so the refill neither changes the other
			// spacing box nor rewrites the type.
			cbAbluftAbstand.SelectedValueChanged -= new EventHandler(cbAbluftAbstand_SelectedValueChanged);
			cbZuluftAbstand.SelectedValueChanged -= new EventHandler(cbZuluftAbstand_SelectedValueChanged);

			UIUtilities.FülleComboBox(cbZuluftAbstand, HolePlattenabstandEinträge(m_Fall1Tauscher, null), false);
			UIUtilities.FülleComboBox(cbAbluftAbstand, HolePlattenabstandEinträge(m_Fall1Tauscher, null), false);

			cbAbluftAbstand.SelectedValueChanged += new EventHandler(cbAbluftAbstand_SelectedValueChanged);
			cbZuluftAbstand.SelectedValueChanged += new EventHandler(cbZuluftAbstand_SelectedValueChanged);

			// The edge list is rebuilt from whatever spacings remain selected.
			AktualisiereKantenComboBox();
		}

		/// <summary>
		/// Die Anhängige ComboBox für die Kantenlänge, einhängen.
		/// </summary>
		private void AktualisiereKantenComboBox()
		{
			// Unselected sides are passed as null, so edges are filtered only by the spacings
			// actually chosen.
			int? gewählterPlattenabstandAbluft = null;
			if (IstPlattenabstandGewählt(cbAbluftAbstand))
			{
				gewählterPlattenabstandAbluft = HoleGewähltenPlattenabstand(this.cbAbluftAbstand);
			}

			int? gewählterPlattenabstandZuluft = null;
			if (IstPlattenabstandGewählt(cbZuluftAbstand))
			{
				gewählterPlattenabstandZuluft = HoleGewähltenPlattenabstand(this.cbZuluftAbstand);
			}

			UIUtilities.FülleComboBox(cbKantenlänge, PlattentauscherUtilities.HoleKantenAsString(m_Fall1Tauscher, gewählterPlattenabstandAbluft, gewählterPlattenabstandZuluft), false);
		}

		private int GetInt32FromString(string p)
		{
			// Throws for text that is not an integer.
			return Convert.ToInt32(p);
		}


		#region ComboboxEinträge
		private List<BlockMaterialEintrag> HoleBlockMaterialEinträge()
		{
			var result = new List<BlockMaterialEintrag>();

			// Vapobloc products offer only polymer aluminium, and Softcool only hydrophilic
			// aluminium. All others get five materials, with hydrophilic aluminium last.
			if (!m_Fall1Tauscher.IstVapoblocProdukt)
			{
				if (!m_Fall1Tauscher.IstSoftcoolProdukt)
				{
					result.Add(new BlockMaterialEintrag("Plattentauscher.BlockMaterial.Alu", PlattentauscherTypen.Blockmaterial.Aluminium));
					result.Add(new BlockMaterialEintrag("Plattentauscher.BlockMaterial.AluEp", PlattentauscherTypen.Blockmaterial.AluminiumEpoxy));
					result.Add(new BlockMaterialEintrag("Plattentauscher.BlockMaterial.Edelstahl", PlattentauscherTypen.Blockmaterial.Edelstahl));
					result.Add(new BlockMaterialEintrag("Plattentauscher.BlockMaterial.PP", PlattentauscherTypen.Blockmaterial.PP));
				}

				result.Add(new BlockMaterialEintrag("Plattentauscher.BlockMaterial.AluHydrophil", PlattentauscherTypen.Blockmaterial.AluminiumHydrophil));
			}
			else
			{
				result.Add(new BlockMaterialEintrag("Plattentauscher.BlockMaterial.PolymerAlu", PlattentauscherTypen.Blockmaterial.PolymerAlu));
			}

			return result;
		}

		private List<GehäuseTypEintrag> HoleGehäuseTypEinträge()
		{
			var result = new List<GehäuseTypEintrag>();

			// Softcool products offer only the built-in housing.
			result.Add(new GehäuseTypEintrag("Plattentauscher.Gehäusetyp.Einbautyp", PlattentauscherTypen.Gehäusetyp.Einbautyp));
			if (!m_Fall1Tauscher.IstSoftcoolProdukt)
			{
				result.Add(new GehäuseTypEintrag("Plattentauscher.Gehäusetyp.Anflanschtyp", PlattentauscherTypen.Gehäusetyp.Anflanschtyp));
			}

			return result;
		}

		private List<LochbildTypEintrag> HoleLochbildTypEinträge()
		{
			var result = new List<LochbildTypEintrag>();

			result.Add(new LochbildTypEintrag("Plattentauscher.LochbildTyp.Ohne", PlattentauscherTypen.LochbildTyp.Ohne));
			result.Add(new LochbildTypEintrag("Plattentauscher.LochbildTyp.Durchgangsbohrung", PlattentauscherTypen.LochbildTyp.Durchgangsbohrung));
			result.Add(new LochbildTypEintrag("Plattentauscher.LochbildTyp.EinzugsgewindeM8", PlattentauscherTypen.LochbildTyp.EinzugsgewindeM8));
			result.Add(new LochbildTypEintrag("Plattentauscher.LochbildTyp.EinzugsgewindeM10", PlattentauscherTypen.LochbildTyp.EinzugsgewindeM10));


			return result;
		}

		private List<DichtstoffEintrag> HoleDichtstoffEinträge()
		{
			var result = new List<DichtstoffEintrag>();

			// Each entry keeps the unit system manager it uses to build its texts.
			result.Add(new DichtstoffEintrag(PlattentauscherTypen.Dichtstoff.PUDichtstoff, m_UnitSystemManager));
			result.Add(new DichtstoffEintrag(PlattentauscherTypen.Dichtstoff.SilikonDichtstoff, m_UnitSystemManager));
			result.Add(new DichtstoffEintrag(PlattentauscherTypen.Dichtstoff.LoesungsmittelhaltigerDichtstoff, m_UnitSystemManager));
			result.Add(new DichtstoffEintrag(PlattentauscherTypen.Dichtstoff.KeramikDichtstoff, m_UnitSystemManager));

			return result;
		}

		private static List<SoftcoolBaufromEintrag> HoleBauformEinträge()
		{
			var result = new List<SoftcoolBaufromEintrag>();

			result.Add(new SoftcoolBaufromEintrag("Plattentauscher.Bauform.BauformA", PlattentauscherTypen.SoftcoolBauform.BauformA));
			result.Add(new SoftcoolBaufromEintrag("Plattentauscher.Bauform.BauformB", PlattentauscherTypen.SoftcoolBauform.BauformB));

			return result;
		}

		private static GehäuseMaterialEintrag HoleGehäuseMaterialEintrag(PlattentauscherTypen.Gehäusematerial gehäuseMaterial)
		{
			string textId = null;

			// A material not listed in the switch keeps a null text key.
			switch (gehäuseMaterial)
			{
				case PlattentauscherTypen.Gehäusematerial.StahlVerzinkt:
					textId = "Plattentauscher.GehäuseMaterial.StahlVerzinkt";
					break;
				case PlattentauscherTypen.Gehäusematerial.StahlLackiert:
					textId = "Plattentauscher.GehäuseMaterial.StahlLackiert";
					break;
				case PlattentauscherTypen.Gehäusematerial.Aluminium:
					textId = "Plattentauscher.GehäuseMaterial.Aluminium";
					break;
				case PlattentauscherTypen.Gehäusematerial.AluRALbeschichtet:
					textId = "Plattentauscher.GehäuseMaterial.AluminiumRALbeschichtet";
					break;
				case PlattentauscherTypen.Gehäusematerial.Edelstahl4301:
					textId = "Plattentauscher.GehäuseMaterial.Edelstahl4301";
					break;
				case PlattentauscherTypen.Gehäusematerial.Edelstahl4404:
					textId = "Plattentauscher.GehäuseMaterial.Edelstahl4404";
					break;
				case PlattentauscherTypen.Gehäusematerial.PP:
					textId = "Plattentauscher.GehäuseMaterial.PP";
					break;
			}

			return new GehäuseMaterialEintrag(textId, gehäuseMaterial);
		}

		private List<GehäuseMaterialEintrag> HoleGehäuseMaterialEinträge(PlattentauscherTypen.Blockmaterial blockMaterial)
		{
			var result = new List<GehäuseMaterialEintrag>();

			var gehäuseMaterialen = PlattentauscherUtilities.HoleMöglicheGehäuseMaterialen(blockMaterial, m_Fall1Tauscher.IstSoftcoolProdukt);
			foreach (var gehäuseMaterial in gehäuseMaterialen)
			{
				result.Add(HoleGehäuseMaterialEintrag(gehäuseMaterial));
			}

			return result;
		}

		private List<PlattenanordnungEintrag> HolePlattenanordnungEinträge(PlattentauscherTypen.Blockmaterial blockMaterial)
		{
			var result = new List<PlattenanordnungEintrag>();

			// Upright is always offered.
			result.Add(new PlattenanordnungEintrag("Plattentauscher.Plattenanordnung.Stehend", PlattentauscherTypen.Plattenanordnung.Stehend));

			// Liegend nicht bei Kunststoff-Blöcken und Softcool
			if (!PlattentauscherTypen.IstKunststoffBlock(blockMaterial) && !m_Fall1Tauscher.IstSoftcoolProdukt)
			{
				result.Add(new PlattenanordnungEintrag("Plattentauscher.Plattenanordnung.Liegend", PlattentauscherTypen.Plattenanordnung.Liegend));
			}

			return result;
		}

		private static List<PlattenabstandEintrag> HolePlattenabstandEinträge(HE tauscher, int? kante)
		{
			var result = new List<PlattenabstandEintrag>();

			// The first entry is the placeholder with value -1, so the box can show no spacing.
			// The other entries come from HoleAbstände for the model and optional edge, each with
			// its spacing in millimetres.
			result.Add(new PlattenabstandEintrag());

			var abstände = PlattentauscherUtilities.HoleAbstände(tauscher, kante);
			foreach (var abstand in abstände)
			{
				result.Add(new PlattenabstandEintrag(abstand, PlattentauscherUtilities.HolePlattenabstandInMillimenter(abstand, tauscher.Blockmaterial)));
			}

			return result;
		}

		/// <summary>
		/// Combo box entry types that pair a text key with a typed enum value.
		/// </summary>
		internal sealed class BlockMaterialEintrag : TypedComboBoxEintrag<PlattentauscherTypen.Blockmaterial>
		{
			public BlockMaterialEintrag(string textId, PlattentauscherTypen.Blockmaterial blockMaterial)
				: base(textId, blockMaterial, false)
			{ }
		}

		internal sealed class GehäuseMaterialEintrag : TypedComboBoxEintrag<PlattentauscherTypen.Gehäusematerial>
		{
			public GehäuseMaterialEintrag(string textId, PlattentauscherTypen.Gehäusematerial gehäuseMaterial)
				: base(textId, gehäuseMaterial, false)
			{ }
		}

		internal sealed class GehäuseTypEintrag : TypedComboBoxEintrag<PlattentauscherTypen.Gehäusetyp>
		{
			public GehäuseTypEintrag(string textId, PlattentauscherTypen.Gehäusetyp gehäusetyp)
				: base(textId, gehäusetyp, false)
			{ }
		}

		internal sealed class LochbildTypEintrag : TypedComboBoxEintrag<PlattentauscherTypen.LochbildTyp>
		{
			public LochbildTypEintrag(string textId, PlattentauscherTypen.LochbildTyp lochbildTyp)
				: base(textId, lochbildTyp, false)
			{ }
		}

		internal sealed class PlattenanordnungEintrag : TypedComboBoxEintrag<PlattentauscherTypen.Plattenanordnung>
		{
			public PlattenanordnungEintrag(string textId, PlattentauscherTypen.Plattenanordnung anordnung)
				: base(textId, anordnung, false)
			{ }
		}

		internal class DichtstoffEintrag : TypedComboBoxEintrag<PlattentauscherTypen.Dichtstoff>
		{
			/// <summary>
			/// Closed is true by default, so the closed box shows the short text. The drop-down
			/// handlers switch entries to the long text while the list is open.
			/// </summary>
			readonly UnitSystemManager m_LocalUnitSystemManager;
			public DichtstoffEintrag(
				PlattentauscherTypen.Dichtstoff typ,
				UnitSystemManager unitSystemManager)
				: base(null, typ, false)
			{
				m_LocalUnitSystemManager = unitSystemManager;
				this.Closed = true;
			}

			public bool Closed { get; set; }

			public override string ToString()
			{
				if (Closed)
				{
					return this.HoleKurzText();
				}

				return PlattentauscherUtilities.HoleDichtstoff(m_LocalUnitSystemManager, this.TypedValue);
			}

			public string HoleKurzText()
			{
				return PlattentauscherUtilities.HoleDichtstoffKurz(m_LocalUnitSystemManager, this.TypedValue);
			}
		}

		internal class SoftcoolBaufromEintrag : TypedComboBoxEintrag<PlattentauscherTypen.SoftcoolBauform>
		{
			public SoftcoolBaufromEintrag(string textId, PlattentauscherTypen.SoftcoolBauform bauform)
				: base(textId, bauform, false)
			{ }
		}

		/// <summary>
		/// The value -1 marks the placeholder entry; NullableValue maps any negative value to null.
		/// </summary>
		internal class PlattenabstandEintrag : TypedComboBoxEintrag<int>
		{
			readonly double m_Millimeter;

			public PlattenabstandEintrag(int plattenabstandTyp, double millimeter)
				: base(null, plattenabstandTyp, false)
			{
				m_Millimeter = millimeter;
			}

			public PlattenabstandEintrag()
				: base(null, -1, false)
			{
			}

			public int? NullableValue
			{
				get
				{
					if (this.Value < 0)
					{
						return null;
					}
					return Value;
				}
			}

			public override string ToString()
			{
				// The placeholder renders as empty text. Otherwise the number is zero-padded and
				// followed by the localized spacing text with the millimetres to one decimal, so 5
				// becomes "05 - " plus that text.
				if (this.Value < 0)
				{
					return "";
				}

				string retStr = this.Value.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0') + " - ";

				return retStr + String.Format(TextService.Get("GegenstromTauscher.Allgemein.PlattenabstandInMM"), m_Millimeter.ToString("0.0"));
			}
		}

		#endregion ComboboxEinträge
		#endregion Berechnung

		#region Produkteigenschaften

		private void LöscheGrundTyp()
		{
			// Hides the base type label after the type was changed by hand.
			lblGrundtyp.Visible = false;
		}

		private void SetzeTypBezeichnung()
		{
			// Nothing is written while loading.
			if (!m_Context.InLoading)
			{
				// Evbetotyp is built only when exhaust spacing, supply spacing and edge are all
				// chosen: 3, 12 and "60" give "0312.60". Otherwise it is set to null on both
				// models.
				if (IstPlattenabstandGewählt(cbZuluftAbstand) && IstPlattenabstandGewählt(cbAbluftAbstand) && cbKantenlänge.Text != "")
				{
					m_Fall1Tauscher.Evbetotyp =
						HoleGewähltenPlattenabstandString(cbAbluftAbstand) +
						HoleGewähltenPlattenabstandString(cbZuluftAbstand) +
						"." + cbKantenlänge.Text;

					m_Fall2Tauscher.Evbetotyp = m_Fall1Tauscher.Evbetotyp;
				}
				else
				{
					m_Fall1Tauscher.Evbetotyp = null;
					m_Fall2Tauscher.Evbetotyp = null;
				}

				// The type fields are set in every case, with empty strings for spacings that are
				// not chosen.
				m_Fall1Tauscher.SetzeEvbetoTypFelder(
					HoleGewähltenPlattenabstandString(cbAbluftAbstand),
					HoleGewähltenPlattenabstandString(cbZuluftAbstand),
					cbKantenlänge.Text);

				m_Fall2Tauscher.SetzeEvbetoTypFelder(
					HoleGewähltenPlattenabstandString(cbAbluftAbstand),
					HoleGewähltenPlattenabstandString(cbZuluftAbstand),
					cbKantenlänge.Text);
			}
		}
		#endregion Produkteigenschaften

		#region Typsuche
		private void StarteTypSuche()
		{
			// At least one case must be complete, and Softcool products need case 1.
			bool eingabeFall1Vollständig = m_Context.HoleFehlendeEingabeMeldung(Fall.Fall1) == null;
			bool eingabeFall2Vollständig = m_Context.HoleFehlendeEingabeMeldung(Fall.Fall2) == null;

			if (!eingabeFall1Vollständig && !eingabeFall2Vollständig)
			{
				MessageBox.Show(
						TextService.Get("Plattentauscher.Meldungen.UngenügendEintrittsWerte"),
						"Winpoly.Net",
						MessageBoxButtons.OK,
						MessageBoxIcon.Exclamation);
				return;
			}

			if (m_Fall1Tauscher.IstSoftcoolProdukt && !eingabeFall1Vollständig)
			{
				MessageBox.Show(
						string.Format(TextService.Get("Plattentauscher.Meldungen.UngenügendEintrittsWerteBeiWRGBetrieb"), 
                        TextService.Get("Plattentauscher.Ausdruck.WRGBetrieb")),
						"Winpoly.Net",
						MessageBoxButtons.OK,
						MessageBoxIcon.Exclamation);
				return;
			}

			string fallTitel = null;

			// Title: Softcool with case 2 incomplete gets the WRG operation title, and Softcool
			// with both cases complete gets none. Other products get case 1 if it is complete,
			// otherwise case 2.
			if (m_Fall1Tauscher.IstSoftcoolProdukt)
			{
				if (!eingabeFall2Vollständig)
				{
					fallTitel = TextService.Get("Plattentauscher.Ausdruck.WRGBetrieb");
				}
			}
			else if (eingabeFall1Vollständig)
			{
				fallTitel = TextService.Get("Allgemein.Ausdruck.Fall1");
			}
			else
			{
				fallTitel = TextService.Get("Allgemein.Ausdruck.Fall2");
			}

			// The dialog works on clones, so the models stay unchanged unless the user confirms.
			var ausgangsTauscher = eingabeFall1Vollständig ? m_Fall1Tauscher.Clone() : m_Fall2Tauscher.Clone();

			// The cooling model is passed only for Softcool products with a complete case 2.
			HE softCoolKühlbetriebTauscher = eingabeFall2Vollständig && m_Fall1Tauscher.IstSoftcoolProdukt ? m_Fall2Tauscher.Clone() : null; 

			var frmTypsuche = new frmPlattentauscherTypSuche(ausgangsTauscher, m_EnvironmentMode, m_Context, fallTitel, m_UnitSystemManager, softCoolKühlbetriebTauscher);
			if (frmTypsuche.ShowDialog(this) == DialogResult.OK)
			{
				// Results are applied only when search settings exist and a type was chosen.
				if (frmTypsuche.VerwendeteSuchEinstellungen != null && !string.IsNullOrEmpty(frmTypsuche.GewählterEvbetoTyp)) // if not canceled
				{
	                // The standard range is restored before the found width is written, so the
	                // width is checked against it rather than against leftover Softcool limits.
	                txtBreite.MinValue = m_StandardMinBreite;
	                txtBreite.MaxValue = m_StandardMaxBreite;

					// A search result without a width is rejected with NotSupportedException.
					if (!frmTypsuche.VerwendeteSuchEinstellungen.Breite.HasValue)
					{
						throw new NotSupportedException();
					}

					m_Fall2Tauscher.Width = frmTypsuche.VerwendeteSuchEinstellungen.Breite.Value;
					m_Fall1Tauscher.Width = m_Fall2Tauscher.Width;
					// Setting the text box value raises txtBreite_ValueChanged, which writes the
					// width again and re-checks the bypass.
					this.txtBreite.Value = frmTypsuche.VerwendeteSuchEinstellungen.Breite.Value;

					m_Fall1Tauscher.ZweiTauscherImGegensinn = frmTypsuche.VerwendeteSuchEinstellungen.InSerieGeschaltet;
					m_Fall2Tauscher.ZweiTauscherImGegensinn = m_Fall1Tauscher.ZweiTauscherImGegensinn;
					this.chkGegensinn.Checked = m_Fall1Tauscher.ZweiTauscherImGegensinn;

					if (m_Fall1Tauscher.BypasslängeErfasst)
					{
						m_Fall1Tauscher.ErfassteBypasslänge = frmTypsuche.ErfassteBypassLänge;
						m_Fall2Tauscher.ErfassteBypasslänge = frmTypsuche.ErfassteBypassLänge;
						AktualisiereBypassBeschreibung();
					}

					string evbetoTyp = frmTypsuche.GewählterEvbetoTyp;

					if (!string.IsNullOrEmpty(evbetoTyp))
					{
						// Exhaust is set before supply because the exhaust handler may copy its
						// value into the supply box; the explicit supply value then wins. Each set
						// raises the handlers that rebuild the lists and the type string.
						SetzePlattenabstandComboBox(cbAbluftAbstand, evbetoTyp.Substring(0, 2));
						SetzePlattenabstandComboBox(cbZuluftAbstand, evbetoTyp.Substring(2, 2));
						this.cbKantenlänge.Text = evbetoTyp.Substring(5, 2);

						PlattentauscherTypen.Baureihe baureihe = frmTypsuche.GewählteBaureihe;
						// The series is applied only when it is defined and the block is
						// aluminium.
						if (baureihe != PlattentauscherTypen.Baureihe.undef
							&& PlattentauscherTypen.IstAluminiumBlock(m_Fall1Tauscher.Blockmaterial))
						{
							optAN.Checked = baureihe == PlattentauscherTypen.Baureihe.AN;
							optCA.Checked = !optAN.Checked;
						}
					}

					// A customer type is stored as Field1 and shown as the base type. Side-by-side
					// units select lying plates; otherwise upright plates are selected.
					if (!string.IsNullOrEmpty(frmTypsuche.VerwendeteSuchEinstellungen.Kundentyp))
					{
						m_Fall1Tauscher.Field1 = frmTypsuche.VerwendeteSuchEinstellungen.Kundentyp;
						m_Fall2Tauscher.Field1 = m_Fall1Tauscher.Field1;
						lblGrundtyp.Text = frmTypsuche.VerwendeteSuchEinstellungen.Kundentyp;
						lblGrundtyp.Visible = true;

						if (!frmTypsuche.VerwendeteSuchEinstellungen.GeräteNebeneinander)
						{
							UIUtilities.SetzeComboBoxSelektion(this.cbPlattenanordnung,
															   (int)PlattentauscherTypen.Plattenanordnung.Stehend);
						}
						else
						{
							UIUtilities.SetzeComboBoxSelektion(this.cbPlattenanordnung,
															   (int)PlattentauscherTypen.Plattenanordnung.Liegend);
						}
					}
					else
					{
						// Without a customer type, the base type is cleared on both models.
						m_Fall1Tauscher.Field1 = null;
						m_Fall2Tauscher.Field1 = null;
						lblGrundtyp.Visible = false;
					}

					ProdukteigenschaftenGeändert();
				}
			}
		}

		/// <summary>
		/// Berechnet die Änderungen
		/// </summary>
		private void ProdukteigenschaftenGeändert()
		{
			// While loading nothing is queued or raised. Otherwise a recalculation of both cases
			// is queued before listeners are told.
			if (!m_Context.InLoading)
			{
				WerteBerechnen(Fall.undef, false);
				OnProduktEigenschaftenChanged();
			}
		}

		private void OnProduktEigenschaftenChanged()
		{
			if (this.ProduktEigenschaftenChanged != null)
			{
				ProduktEigenschaftenChanged(this, EventArgs.Empty);
			}
		}
		#endregion Typsuche
		#region Steuerelementanbindung

		private void AktualisiereTypSuchenButton()
		{
            // The search button is enabled in every state.
            buttonTypSuchen.Enabled = true;
		}

		private void KorrigiereZusätzlichGedichtet()
		{
			// Both combo boxes must have a selection, since their items are cast directly.
			var blockMaterial = ((BlockMaterialEintrag)cbBlockMaterial.SelectedItem).TypedValue;
			var anordnung = ((PlattenanordnungEintrag)cbPlattenanordnung.SelectedItem).TypedValue;

			bool änderungErfolgt = true;

			bool zusätzlichGedichtetAnzeigen = true;
			// Rules are checked in order: a plastic block, or lying plates without a Vapobloc
			// block, forces the box checked. Vapobloc forces it unchecked and hides it. Softcool
			// forces it checked. A metallic block with ceramic sealant forces it unchecked. In
			// every other case the box is unlocked.
			if (PlattentauscherTypen.IstKunststoffBlock(blockMaterial) || (anordnung == PlattentauscherTypen.Plattenanordnung.Liegend && !PlattentauscherTypen.IstVapoblocBlock(blockMaterial)))
			{
				this.chkZusätzlichGedichtet.Checked = true;
				this.chkZusätzlichGedichtet.Enabled = false;
			}
			else if (PlattentauscherTypen.IstVapoblocBlock(blockMaterial))
			{
				this.chkZusätzlichGedichtet.Checked = false;
				this.chkZusätzlichGedichtet.Enabled = false;
				zusätzlichGedichtetAnzeigen = false;
			}
			else if (m_Fall1Tauscher.IstSoftcoolProdukt)
			{
				this.chkZusätzlichGedichtet.Checked = true;
				this.chkZusätzlichGedichtet.Enabled = false;
			}
			else if ((PlattentauscherTypen.IstMetallischerBlock(m_Fall1Tauscher.Blockmaterial)
				&& m_Fall1Tauscher.Dichtstoff == PlattentauscherTypen.Dichtstoff.KeramikDichtstoff))
			{
				this.chkZusätzlichGedichtet.Checked = false;
				this.chkZusätzlichGedichtet.Enabled = false;
			}
			else
			{
				änderungErfolgt = false;
				this.chkZusätzlichGedichtet.Enabled = true;
			}

			this.chkZusätzlichGedichtet.Visible = zusätzlichGedichtetAnzeigen;

			// Wert setzen, wenn gesperrt
			if (änderungErfolgt)
			{
				m_Fall1Tauscher.ZusätzlichAbgedichtet = this.chkZusätzlichGedichtet.Checked;
				m_Fall2Tauscher.ZusätzlichAbgedichtet = m_Fall1Tauscher.ZusätzlichAbgedichtet;
			}
		}

		/// <summary>
		/// Die Position des TauscherBildControls aktuallisieren
		/// </summary>
		private void LayoutTauscherBildControl()
		{
			// With the secondary panel hidden, the picture starts at that panel's left edge; with
			// the panel shown, it starts at the weight box. Its height is the group box client
			// height minus 10 minus the top, so a client height of 427 and a top of 40 give 377.
			var y = nebenmasseControl1.Top;
			var width = txtPreis.Right;

			var height = this.groupBoxAbmessungen.ClientSize.Height - 10;
			var x = nebenmasseControl1.Left;
			if (nebenmasseControl1.Visible)
			{
				x = this.txtGewicht.Left;
			}

			tauscherBildControl.SetBounds(x, y + 2, width - x, height - y);
		}

		/// <summary>
		/// Synchronisiere die Plattenabstände, wenn notwendig.
		/// </summary>
		/// <returns>true, wenn Plattenabstand synchronisiert werden müssen, sonst false</returns>
		private bool PlattenAbständeSynchronisieren()
		{
			// Synchronised mode applies to plastic blocks, Vapobloc blocks, Softcool products, and
			// AN standard models under the ANmit10Spezial flag when either spacing is 10. Example:
			// AN standard with exhaust 10 and supply 8 gives true.
			var plattenabstandAbluft = HoleGewähltenPlattenabstandNullable(cbAbluftAbstand);
			var plattenabstandZuluft = HoleGewähltenPlattenabstandNullable(cbZuluftAbstand);

			bool anNur10ax;
			if (PlattentauscherBerechnungen.ANmit10Spezial && 
					m_Fall1Tauscher.Baureihe == PlattentauscherTypen.Baureihe.AN &&
					m_Fall1Tauscher.UnterTyp == PlattentauscherTypen.PlattentauscherUnterTyp.Standard)
			{
				if (plattenabstandAbluft == 10 || plattenabstandZuluft == 10)
				{
					anNur10ax = true;
				}
				else
				{
					anNur10ax = false;
				}
				
			}
			else
			{
				anNur10ax = false;
			}

			bool alternativ =
					PlattentauscherTypen.IstKunststoffBlock(m_Fall1Tauscher.Blockmaterial) ||
					anNur10ax ||
					PlattentauscherTypen.IstVapoblocBlock(m_Fall1Tauscher.Blockmaterial) ||
					m_Fall1Tauscher.IstSoftcoolProdukt;

			return alternativ;
		}

		private HE HoleTauscherFürErgebnisse()
		{
			// Case 2 is shown only when it alone has a solution.
			if (!m_Fall1Tauscher.HatLösung && m_Fall2Tauscher.HatLösung)
			{
				return m_Fall2Tauscher;
			}

			return m_Fall1Tauscher;
		}

		#region Hilfsmethoden
		private static bool IstPlattenabstandGewählt(ComboBox comboBox)
		{
			// The placeholder entry and an empty selection both count as not chosen.
			var eintrag = (PlattenabstandEintrag)comboBox.SelectedItem;
			if (eintrag == null)
			{
				return false;
			}
			if (!eintrag.NullableValue.HasValue)
			{
				return false;
			}
			return true;
		}

		private static int HoleGewähltenPlattenabstand(ComboBox comboBox)
		{
			// Callers check IstPlattenabstandGewählt first; for the placeholder or an empty
			// selection this access throws.
			var eintrag = (PlattenabstandEintrag)comboBox.SelectedItem;
			return eintrag.NullableValue.Value;
		}

		private static int? HoleGewähltenPlattenabstandNullable(ComboBox comboBox)
		{
			var eintrag = (PlattenabstandEintrag)comboBox.SelectedItem;
			if (eintrag == null)
			{
				return null;
			}
			return eintrag.NullableValue;
		}

		private static string HoleGewähltenPlattenabstandString(ComboBox comboBox)
		{
			var eintrag = (PlattenabstandEintrag)comboBox.SelectedItem;
			if (eintrag == null)
			{
				return string.Empty;
			}
			if (!eintrag.NullableValue.HasValue)
			{
				return string.Empty;
			}

			// Zero-padded to two digits, so 3 becomes "03", which matches the first four
			// characters of Evbetotyp.
			return eintrag.NullableValue.Value.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0');
		}

		private static void SetzePlattenabstandComboBox(ComboBox comboBox, string abstandTypString)
		{
			int? abstandTyp = null;
			int intAbstand;
			// Text that fails to parse becomes null, which selects the placeholder entry.
			if (!string.IsNullOrEmpty(abstandTypString) && int.TryParse(abstandTypString, NumberStyles.Any, CultureInfo.InvariantCulture, out intAbstand))
			{
				abstandTyp = intAbstand;
			}

			SetzePlattenabstandComboBox(comboBox, abstandTyp);
		}

		private static void SetzePlattenabstandComboBox(ComboBox comboBox, int? abstandTyp)
		{
			PlattenabstandEintrag alternativeItem = null;
			// A null value matches the placeholder. A value that is not in the list leaves the box
			// with no selection at all.
			foreach (PlattenabstandEintrag item in comboBox.Items)
			{
				if (item.NullableValue == abstandTyp)
				{
					alternativeItem = item;
					break;
				}
			}
			comboBox.SelectedItem = alternativeItem;
		}

		#endregion Hilfsmethoden

		private void Spezialkunden_NotifyKundeGeändert(object sender, EventArgs e)
		{
			// A customer change can change the offered spacings, so the lists are rebuilt.
			AktualsiereTypComboBoxes();
		}
		#endregion Steuerelementanbindung

		#region IMeldungenSupport

		/// <summary>
		/// Vereint die Meldungen von Fall 1 und Fall 2.
		/// Identische Meldungen von Fall 1 und Fall 2 werden vereint.
		/// Nicht identische Meldungen werden nicht vereint, sondern einzeln aufgelistet. 
		/// </summary>
		/// <param name="fall1Meldungen">Fall1Meldung.</param>
		/// <param name="fall2Meldungen">Fall2Meldungen.</param>
		/// <returns>Fall1-Meldungen und nicht in Fall1 enthaltende Fall2-Meldungen.</returns>
		public IEnumerable<Meldung> MeldungenVereinen(
				IEnumerable<Meldung> fall1Meldungen,
				IEnumerable<Meldung> fall2Meldungen)
		{
			// Null arguments are rejected.
			if (fall1Meldungen == null)
			{
				throw new ArgumentNullException("fall1Meldungen");
			}
			if (fall2Meldungen == null)
			{
				throw new ArgumentNullException("fall2Meldungen");
			}

			// The result starts with all case-1 messages.
			var result = new List<Meldung>(fall1Meldungen);

			foreach (var fall2Meldung in fall2Meldungen)
			{
				// Case-2 messages with an id not found in case 1 are appended. Duplicate ids are
				// dropped, except for Einfriergrenze, where the larger data value wins: 2.0 in
				// case 1 and 3.5 in case 2 keep the case-2 message.
				var meldungFall1 = fall1Meldungen.FirstOrDefault(a => a.MeldungsId == fall2Meldung.MeldungsId);
				if (meldungFall1 == null)
				{
					result.Add(fall2Meldung);
					
					continue;
				}

				if (fall2Meldung.MeldungsId == (int)PlattentauscherUtilities.WarnungTyp.Einfriergrenze && (double)meldungFall1.Daten < (double)fall2Meldung.Daten)
				{
					result.Remove(meldungFall1);
					result.Add(fall2Meldung);
				}
				//ansonsten Daten ignorieren, da
				//einmal reichen pro Fall
			}

			// If each case has an AHRI message and their ids differ, both are moved to the front,
			// case 1 first, each prefixed with its case title.
			var fall1MeldungAhriNr = fall1Meldungen.FirstOrDefault(IstAhriHinweisMeldung);
			var fall2MeldungAhriNr = fall2Meldungen.FirstOrDefault(IstAhriHinweisMeldung);
			if(fall1MeldungAhriNr!=null&& fall2MeldungAhriNr!=null && fall1MeldungAhriNr.MeldungsId!= fall2MeldungAhriNr.MeldungsId)
			{
				result.Remove(fall1MeldungAhriNr);
				result.Insert(0,ErzeugeMeldungMitFallPräfix(fall1MeldungAhriNr, Fall.Fall1));
				
				result.Remove(fall2MeldungAhriNr);
				result.Insert(1,ErzeugeMeldungMitFallPräfix(fall2MeldungAhriNr, Fall.Fall2));
			}


			return result;
		}

		private Meldung ErzeugeMeldungMitFallPräfix(Meldung meldung, Fall fall)
		{
			// Builds a new message with the same id, type and data; only the text gets the case
			// prefix.
			var meldungText = HoleFallTitel(fall) + ": " + meldung.Text;
				
			return new Meldung(meldung.MeldungsId, meldungText, meldung.Typ, meldung.Daten);
		}


		private string HoleFallTitel(Fall fall)
		{
			// The product's own case naming is used when it implements IFallDarstellungen.
			// Otherwise the text key is built from the enum name, so Fall.Fall1 gives
			// "Allgemein.Ausdruck.Fall1".
			var fallDarstellungen = m_Context.Produkt as IFallDarstellungen;
			if (fallDarstellungen != null)
			{
				return fallDarstellungen.HoleFallDarstellung(fall).Bezeichnung;
			}
			return TextService.Get("Allgemein.Ausdruck." + fall);
		}
		private static bool IstAhriHinweisMeldung(Meldung meldung)
		{
			// AHRI certified and outside AHRI range both count as AHRI notes.
			if (meldung.MeldungsId == (int)PlattentauscherUtilities.WarnungTyp.AhriZertifiziert)
			{
				return true;
			}

			if (meldung.MeldungsId == (int)PlattentauscherUtilities.WarnungTyp.AusserhalbAhriAnwendungsbereich)
			{
				return true;
			}

			return false;
		}
		#endregion IMeldungenSupport

		#region Layout
		private void AktualisiereBaureihenBeschriftung()
		{
			// The radio button labels depend on the block material, so they are refreshed after
			// block changes.
			optAN.Text = PlattentauscherUtilities.HoleBaureiheAlsString(PlattentauscherTypen.Baureihe.AN, m_Fall1Tauscher.Blockmaterial);
			optCA.Text = PlattentauscherUtilities.HoleBaureiheAlsString(PlattentauscherTypen.Baureihe.CA, m_Fall1Tauscher.Blockmaterial);
		}

		#endregion

		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Designer-generated layout. The width input starts with the standard range and the value
		/// 0.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.groupBoxAbmessungen = new System.Windows.Forms.GroupBox();
			this.txtLieferbestandteile = new System.Windows.Forms.TextBox();
			this.lblBildHinweis = new System.Windows.Forms.Label();
			this.nebenmasseControl1 = new NebenmasseControl();
			this.abmessungenControl1 = new AbmessungenControl();
			this.tauscherBildControl = new TauscherBildControl();
			this.txtPreis = new System.Windows.Forms.TextBox();
			this.txtGewicht = new System.Windows.Forms.TextBox();
			this.lblLieferbestandteile = new System.Windows.Forms.Label();
			this.lblGewicht = new System.Windows.Forms.Label();
			this.lblPreis = new System.Windows.Forms.Label();
			this.groupBoxTypenSchlüssel = new System.Windows.Forms.GroupBox();
			this.txtBreite = new NumberInputTextBox();
			this.optCA = new System.Windows.Forms.RadioButton();
			this.optAN = new System.Windows.Forms.RadioButton();
			this.lblGrundtyp = new System.Windows.Forms.Label();
			this.lblBreite = new NumberLabel();
			this.buttonTypSuchen = new System.Windows.Forms.Button();
			this.lblAbstandZuluft = new System.Windows.Forms.Label();
			this.cbZuluftAbstand = new System.Windows.Forms.ComboBox();
			this.lblAbstandAbluft = new System.Windows.Forms.Label();
			this.cbAbluftAbstand = new System.Windows.Forms.ComboBox();
			this.lblBaureihe = new System.Windows.Forms.Label();
			this.lblBauform = new System.Windows.Forms.Label();
			this.cbBauform = new System.Windows.Forms.ComboBox();
			this.cbKantenlänge = new System.Windows.Forms.ComboBox();
			this.lblKantenlänge = new System.Windows.Forms.Label();
			this.groupBoxAufbau = new System.Windows.Forms.GroupBox();
			this.pictureBoxBypassInfo = new System.Windows.Forms.PictureBox();
			this.chkBreiteGeteilt = new System.Windows.Forms.CheckBox();
			this.chkGegensinn = new System.Windows.Forms.CheckBox();
			this.buttonBypass = new System.Windows.Forms.Button();
			this.chkZusätzlichGedichtet = new System.Windows.Forms.CheckBox();
			this.cbPlattenanordnung = new System.Windows.Forms.ComboBox();
			this.cbGehäusetyp = new System.Windows.Forms.ComboBox();
			this.cbLochbildTyp = new System.Windows.Forms.ComboBox();
			this.cbGehäuseMaterial = new System.Windows.Forms.ComboBox();
			this.lblGehäusetyp = new System.Windows.Forms.Label();
			this.lblKoppelung = new System.Windows.Forms.Label();
			this.lblLochbildTyp = new System.Windows.Forms.Label();
			this.lblGehäuseMaterial = new System.Windows.Forms.Label();
			this.lblBypass = new System.Windows.Forms.Label();
			this.lblBlockMaterial = new System.Windows.Forms.Label();
			this.cbDichtstoff = new System.Windows.Forms.ComboBox();
			this.cbBlockMaterial = new System.Windows.Forms.ComboBox();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.groupBoxAbmessungen.SuspendLayout();
			this.groupBoxTypenSchlüssel.SuspendLayout();
			this.groupBoxAufbau.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxBypassInfo)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBoxAbmessungen
			// 
			this.groupBoxAbmessungen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxAbmessungen.Controls.Add(this.txtLieferbestandteile);
			this.groupBoxAbmessungen.Controls.Add(this.lblBildHinweis);
			this.groupBoxAbmessungen.Controls.Add(this.nebenmasseControl1);
			this.groupBoxAbmessungen.Controls.Add(this.abmessungenControl1);
			this.groupBoxAbmessungen.Controls.Add(this.tauscherBildControl);
			this.groupBoxAbmessungen.Controls.Add(this.txtPreis);
			this.groupBoxAbmessungen.Controls.Add(this.txtGewicht);
			this.groupBoxAbmessungen.Controls.Add(this.lblLieferbestandteile);
			this.groupBoxAbmessungen.Controls.Add(this.lblGewicht);
			this.groupBoxAbmessungen.Controls.Add(this.lblPreis);
			this.groupBoxAbmessungen.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
			this.groupBoxAbmessungen.Location = new System.Drawing.Point(0, 201);
			this.groupBoxAbmessungen.Name = "groupBoxAbmessungen";
			this.groupBoxAbmessungen.Size = new System.Drawing.Size(781, 427);
			this.groupBoxAbmessungen.TabIndex = 100;
			this.groupBoxAbmessungen.TabStop = false;
			this.groupBoxAbmessungen.Text = "Abmessungen";
			// 
			// txtLieferbestandteile
			// 
			this.txtLieferbestandteile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.txtLieferbestandteile.BackColor = System.Drawing.SystemColors.Control;
			this.txtLieferbestandteile.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.txtLieferbestandteile.Location = new System.Drawing.Point(15, 350);
			this.txtLieferbestandteile.Multiline = true;
			this.txtLieferbestandteile.Name = "txtLieferbestandteile";
			this.txtLieferbestandteile.ReadOnly = true;
			this.txtLieferbestandteile.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtLieferbestandteile.Size = new System.Drawing.Size(195, 64);
			this.txtLieferbestandteile.TabIndex = 32;
			this.txtLieferbestandteile.TabStop = false;
			// 
			// lblBildHinweis
			// 
			this.lblBildHinweis.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.lblBildHinweis.BackColor = System.Drawing.Color.White;
			this.lblBildHinweis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.lblBildHinweis.ForeColor = System.Drawing.Color.Red;
			this.lblBildHinweis.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblBildHinweis.Location = new System.Drawing.Point(567, 386);
			this.lblBildHinweis.Name = "lblBildHinweis";
			this.lblBildHinweis.Size = new System.Drawing.Size(204, 27);
			this.lblBildHinweis.TabIndex = 30;
			this.lblBildHinweis.Text = "Achtung: Bild entspricht nicht dem tatsächlichem Aufbau!";
			this.lblBildHinweis.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.lblBildHinweis.Visible = false;
			// 
			// nebenmasseControl1
			// 
			this.nebenmasseControl1.Location = new System.Drawing.Point(221, 40);
			this.nebenmasseControl1.Name = "nebenmasseControl1";
			this.nebenmasseControl1.Size = new System.Drawing.Size(94, 213);
			this.nebenmasseControl1.TabIndex = 29;
			// 
			// abmessungenControl1
			// 
			this.abmessungenControl1.Location = new System.Drawing.Point(10, 17);
			this.abmessungenControl1.Name = "abmessungenControl1";
			this.abmessungenControl1.Size = new System.Drawing.Size(204, 303);
			this.abmessungenControl1.TabIndex = 28;
			// 
			// tauscherBildControl
			// 
			this.tauscherBildControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tauscherBildControl.BackColor = System.Drawing.Color.White;
			this.tauscherBildControl.Location = new System.Drawing.Point(328, 42);
			this.tauscherBildControl.Margin = new System.Windows.Forms.Padding(0);
			this.tauscherBildControl.Name = "tauscherBildControl";
			this.tauscherBildControl.Size = new System.Drawing.Size(444, 374);
			this.tauscherBildControl.TabIndex = 27;
			// 
			// txtPreis
			// 
			this.txtPreis.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.txtPreis.BackColor = System.Drawing.SystemColors.Control;
			this.txtPreis.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.txtPreis.Location = new System.Drawing.Point(600, 17);
			this.txtPreis.Name = "txtPreis";
			this.txtPreis.ReadOnly = true;
			this.txtPreis.Size = new System.Drawing.Size(171, 22);
			this.txtPreis.TabIndex = 26;
			this.txtPreis.TabStop = false;
			// 
			// txtGewicht
			// 
			this.txtGewicht.BackColor = System.Drawing.SystemColors.Control;
			this.txtGewicht.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.txtGewicht.Location = new System.Drawing.Point(328, 17);
			this.txtGewicht.Name = "txtGewicht";
			this.txtGewicht.ReadOnly = true;
			this.txtGewicht.Size = new System.Drawing.Size(170, 22);
			this.txtGewicht.TabIndex = 26;
			this.txtGewicht.TabStop = false;
			// 
			// lblLieferbestandteile
			// 
			this.lblLieferbestandteile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblLieferbestandteile.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblLieferbestandteile.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblLieferbestandteile.Location = new System.Drawing.Point(12, 331);
			this.lblLieferbestandteile.Name = "lblLieferbestandteile";
			this.lblLieferbestandteile.Size = new System.Drawing.Size(142, 16);
			this.lblLieferbestandteile.TabIndex = 15;
			this.lblLieferbestandteile.Text = "Lieferbestandteile:";
			// 
			// lblGewicht
			// 
			this.lblGewicht.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblGewicht.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblGewicht.Location = new System.Drawing.Point(221, 20);
			this.lblGewicht.Name = "lblGewicht";
			this.lblGewicht.Size = new System.Drawing.Size(101, 16);
			this.lblGewicht.TabIndex = 15;
			this.lblGewicht.Text = "Gewicht:";
			this.lblGewicht.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblPreis
			// 
			this.lblPreis.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblPreis.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblPreis.Location = new System.Drawing.Point(504, 19);
			this.lblPreis.Name = "lblPreis";
			this.lblPreis.Size = new System.Drawing.Size(93, 16);
			this.lblPreis.TabIndex = 16;
			this.lblPreis.Text = "Preis:";
			this.lblPreis.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// groupBoxTypenSchlüssel
			// 
			this.groupBoxTypenSchlüssel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxTypenSchlüssel.Controls.Add(this.txtBreite);
			this.groupBoxTypenSchlüssel.Controls.Add(this.optCA);
			this.groupBoxTypenSchlüssel.Controls.Add(this.optAN);
			this.groupBoxTypenSchlüssel.Controls.Add(this.lblGrundtyp);
			this.groupBoxTypenSchlüssel.Controls.Add(this.lblBreite);
			this.groupBoxTypenSchlüssel.Controls.Add(this.buttonTypSuchen);
			this.groupBoxTypenSchlüssel.Controls.Add(this.lblAbstandZuluft);
			this.groupBoxTypenSchlüssel.Controls.Add(this.cbZuluftAbstand);
			this.groupBoxTypenSchlüssel.Controls.Add(this.lblAbstandAbluft);
			this.groupBoxTypenSchlüssel.Controls.Add(this.cbAbluftAbstand);
			this.groupBoxTypenSchlüssel.Controls.Add(this.lblBaureihe);
			this.groupBoxTypenSchlüssel.Controls.Add(this.lblBauform);
			this.groupBoxTypenSchlüssel.Controls.Add(this.cbBauform);
			this.groupBoxTypenSchlüssel.Controls.Add(this.cbKantenlänge);
			this.groupBoxTypenSchlüssel.Controls.Add(this.lblKantenlänge);
			this.groupBoxTypenSchlüssel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
			this.groupBoxTypenSchlüssel.Location = new System.Drawing.Point(0, 127);
			this.groupBoxTypenSchlüssel.Name = "groupBoxTypenSchlüssel";
			this.groupBoxTypenSchlüssel.Size = new System.Drawing.Size(781, 67);
			this.groupBoxTypenSchlüssel.TabIndex = 99;
			this.groupBoxTypenSchlüssel.TabStop = false;
			this.groupBoxTypenSchlüssel.Text = "Typ";
			// 
			// txtBreite
			// 
			this.txtBreite.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.txtBreite.Location = new System.Drawing.Point(240, 39);
			this.txtBreite.Margin = new System.Windows.Forms.Padding(4);
			this.txtBreite.MaxValue = m_StandardMaxBreite;
			this.txtBreite.MinValue = m_StandardMinBreite;
			this.txtBreite.Name = "txtBreite";
			this.txtBreite.PhysicalQuantityType = PhysicalQuantityType.Length;
			this.txtBreite.Precision = 0;
			this.txtBreite.Size = new System.Drawing.Size(80, 22);
			this.txtBreite.TabIndex = 2;
			this.txtBreite.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtBreite.Value = 0D;
			this.txtBreite.ValueOrNull = 0D;
			// 
			// optCA
			// 
			this.optCA.AutoSize = true;
			this.optCA.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.optCA.Location = new System.Drawing.Point(674, 40);
			this.optCA.Name = "optCA";
			this.optCA.Size = new System.Drawing.Size(44, 20);
			this.optCA.TabIndex = 32;
			this.optCA.TabStop = true;
			this.optCA.Text = "CA";
			this.optCA.UseVisualStyleBackColor = true;
			// 
			// optAN
			// 
			this.optAN.AutoSize = true;
			this.optAN.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.optAN.Location = new System.Drawing.Point(610, 40);
			this.optAN.Name = "optAN";
			this.optAN.Size = new System.Drawing.Size(45, 20);
			this.optAN.TabIndex = 32;
			this.optAN.TabStop = true;
			this.optAN.Text = "AN";
			this.optAN.UseVisualStyleBackColor = true;
			// 
			// lblGrundtyp
			// 
			this.lblGrundtyp.AutoSize = true;
			this.lblGrundtyp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Italic);
			this.lblGrundtyp.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblGrundtyp.Location = new System.Drawing.Point(11, 20);
			this.lblGrundtyp.Name = "lblGrundtyp";
			this.lblGrundtyp.Size = new System.Drawing.Size(102, 16);
			this.lblGrundtyp.TabIndex = 28;
			this.lblGrundtyp.Text = "Grundtyp: Test1";
			this.lblGrundtyp.Visible = false;
			// 
			// lblBreite
			// 
			this.lblBreite.AutoEllipsis = true;
			this.lblBreite.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblBreite.HideColonSuffix = true;
			this.lblBreite.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblBreite.Location = new System.Drawing.Point(239, 20);
			this.lblBreite.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblBreite.Name = "lblBreite";
			this.lblBreite.PhysicalQuantityType = PhysicalQuantityType.Length;
			this.lblBreite.Size = new System.Drawing.Size(81, 16);
			this.lblBreite.TabIndex = 31;
			this.lblBreite.Text = "Breite";
			// 
			// buttonTypSuchen
			// 
			this.buttonTypSuchen.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.buttonTypSuchen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.buttonTypSuchen.Location = new System.Drawing.Point(13, 38);
			this.buttonTypSuchen.Name = "buttonTypSuchen";
			this.buttonTypSuchen.Size = new System.Drawing.Size(98, 25);
			this.buttonTypSuchen.TabIndex = 0;
			this.buttonTypSuchen.Text = "Suchen...";
			this.buttonTypSuchen.UseVisualStyleBackColor = true;
			// 
			// lblAbstandZuluft
			// 
			this.lblAbstandZuluft.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblAbstandZuluft.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblAbstandZuluft.Location = new System.Drawing.Point(331, 42);
			this.lblAbstandZuluft.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblAbstandZuluft.Name = "lblAbstandZuluft";
			this.lblAbstandZuluft.Size = new System.Drawing.Size(167, 16);
			this.lblAbstandZuluft.TabIndex = 31;
			this.lblAbstandZuluft.Text = "Plattenabstand (Zuluft)";
			this.lblAbstandZuluft.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// cbZuluftAbstand
			// 
			this.cbZuluftAbstand.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbZuluftAbstand.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.cbZuluftAbstand.FormattingEnabled = true;
			this.cbZuluftAbstand.Location = new System.Drawing.Point(501, 39);
			this.cbZuluftAbstand.Margin = new System.Windows.Forms.Padding(4);
			this.cbZuluftAbstand.Name = "cbZuluftAbstand";
			this.cbZuluftAbstand.Size = new System.Drawing.Size(96, 24);
			this.cbZuluftAbstand.TabIndex = 4;
			// 
			// lblAbstandAbluft
			// 
			this.lblAbstandAbluft.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblAbstandAbluft.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblAbstandAbluft.Location = new System.Drawing.Point(344, 16);
			this.lblAbstandAbluft.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblAbstandAbluft.Name = "lblAbstandAbluft";
			this.lblAbstandAbluft.Size = new System.Drawing.Size(154, 16);
			this.lblAbstandAbluft.TabIndex = 31;
			this.lblAbstandAbluft.Text = "Plattenabstand (Abluft)";
			this.lblAbstandAbluft.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// cbAbluftAbstand
			// 
			this.cbAbluftAbstand.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbAbluftAbstand.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.cbAbluftAbstand.FormattingEnabled = true;
			this.cbAbluftAbstand.Location = new System.Drawing.Point(501, 12);
			this.cbAbluftAbstand.Margin = new System.Windows.Forms.Padding(4);
			this.cbAbluftAbstand.Name = "cbAbluftAbstand";
			this.cbAbluftAbstand.Size = new System.Drawing.Size(96, 24);
			this.cbAbluftAbstand.TabIndex = 3;
			// 
			// lblBaureihe
			// 
			this.lblBaureihe.AutoSize = true;
			this.lblBaureihe.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblBaureihe.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblBaureihe.Location = new System.Drawing.Point(605, 21);
			this.lblBaureihe.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblBaureihe.Name = "lblBaureihe";
			this.lblBaureihe.Size = new System.Drawing.Size(62, 16);
			this.lblBaureihe.TabIndex = 31;
			this.lblBaureihe.Text = "Baureihe";
			// 
			// lblBauform
			// 
			this.lblBauform.AutoSize = true;
			this.lblBauform.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblBauform.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblBauform.Location = new System.Drawing.Point(605, 21);
			this.lblBauform.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblBauform.Name = "lblBauform";
			this.lblBauform.Size = new System.Drawing.Size(58, 16);
			this.lblBauform.TabIndex = 31;
			this.lblBauform.Text = "Bauform";
			this.lblBauform.Visible = false;
			// 
			// cbBauform
			// 
			this.cbBauform.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbBauform.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.cbBauform.FormattingEnabled = true;
			this.cbBauform.Location = new System.Drawing.Point(610, 39);
			this.cbBauform.Margin = new System.Windows.Forms.Padding(4);
			this.cbBauform.Name = "cbBauform";
			this.cbBauform.Size = new System.Drawing.Size(161, 24);
			this.cbBauform.TabIndex = 2;
			this.cbBauform.Visible = false;
			// 
			// cbKantenlänge
			// 
			this.cbKantenlänge.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbKantenlänge.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.cbKantenlänge.FormattingEnabled = true;
			this.cbKantenlänge.Location = new System.Drawing.Point(144, 39);
			this.cbKantenlänge.Margin = new System.Windows.Forms.Padding(4);
			this.cbKantenlänge.Name = "cbKantenlänge";
			this.cbKantenlänge.Size = new System.Drawing.Size(83, 24);
			this.cbKantenlänge.TabIndex = 1;
			// 
			// lblKantenlänge
			// 
			this.lblKantenlänge.AutoSize = true;
			this.lblKantenlänge.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblKantenlänge.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblKantenlänge.Location = new System.Drawing.Point(142, 20);
			this.lblKantenlänge.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblKantenlänge.Name = "lblKantenlänge";
			this.lblKantenlänge.Size = new System.Drawing.Size(83, 16);
			this.lblKantenlänge.TabIndex = 31;
			this.lblKantenlänge.Text = "Kantenlänge";
			// 
			// groupBoxAufbau
			// 
			this.groupBoxAufbau.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxAufbau.Controls.Add(this.pictureBoxBypassInfo);
			this.groupBoxAufbau.Controls.Add(this.chkBreiteGeteilt);
			this.groupBoxAufbau.Controls.Add(this.chkGegensinn);
			this.groupBoxAufbau.Controls.Add(this.buttonBypass);
			this.groupBoxAufbau.Controls.Add(this.chkZusätzlichGedichtet);
			this.groupBoxAufbau.Controls.Add(this.cbPlattenanordnung);
			this.groupBoxAufbau.Controls.Add(this.cbGehäusetyp);
			this.groupBoxAufbau.Controls.Add(this.cbLochbildTyp);
			this.groupBoxAufbau.Controls.Add(this.cbGehäuseMaterial);
			this.groupBoxAufbau.Controls.Add(this.lblGehäusetyp);
			this.groupBoxAufbau.Controls.Add(this.lblKoppelung);
			this.groupBoxAufbau.Controls.Add(this.lblLochbildTyp);
			this.groupBoxAufbau.Controls.Add(this.lblGehäuseMaterial);
			this.groupBoxAufbau.Controls.Add(this.lblBypass);
			this.groupBoxAufbau.Controls.Add(this.lblBlockMaterial);
			this.groupBoxAufbau.Controls.Add(this.cbDichtstoff);
			this.groupBoxAufbau.Controls.Add(this.cbBlockMaterial);
			this.groupBoxAufbau.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
			this.groupBoxAufbau.Location = new System.Drawing.Point(0, 0);
			this.groupBoxAufbau.Name = "groupBoxAufbau";
			this.groupBoxAufbau.Size = new System.Drawing.Size(781, 122);
			this.groupBoxAufbau.TabIndex = 98;
			this.groupBoxAufbau.TabStop = false;
			this.groupBoxAufbau.Text = "Aufbau";
			// 
			// pictureBoxBypassInfo
			// 
			this.pictureBoxBypassInfo.Image = CalvoNor.Net.Properties.Resources.info_sign;
			this.pictureBoxBypassInfo.Location = new System.Drawing.Point(465, 43);
			this.pictureBoxBypassInfo.Margin = new System.Windows.Forms.Padding(0);
			this.pictureBoxBypassInfo.Name = "pictureBoxBypassInfo";
			this.pictureBoxBypassInfo.Size = new System.Drawing.Size(20, 20);
			this.pictureBoxBypassInfo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBoxBypassInfo.TabIndex = 45;
			this.pictureBoxBypassInfo.TabStop = false;
			// 
			// chkBreiteGeteilt
			// 
			this.chkBreiteGeteilt.AutoSize = true;
			this.chkBreiteGeteilt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.chkBreiteGeteilt.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.chkBreiteGeteilt.Location = new System.Drawing.Point(574, 95);
			this.chkBreiteGeteilt.Margin = new System.Windows.Forms.Padding(4);
			this.chkBreiteGeteilt.Name = "chkBreiteGeteilt";
			this.chkBreiteGeteilt.Size = new System.Drawing.Size(101, 20);
			this.chkBreiteGeteilt.TabIndex = 7;
			this.chkBreiteGeteilt.Text = "Breite geteilt";
			this.chkBreiteGeteilt.UseVisualStyleBackColor = true;
			// 
			// chkGegensinn
			// 
			this.chkGegensinn.AutoSize = true;
			this.chkGegensinn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.chkGegensinn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.chkGegensinn.Location = new System.Drawing.Point(574, 70);
			this.chkGegensinn.Margin = new System.Windows.Forms.Padding(4);
			this.chkGegensinn.Name = "chkGegensinn";
			this.chkGegensinn.Size = new System.Drawing.Size(137, 20);
			this.chkGegensinn.TabIndex = 6;
			this.chkGegensinn.Text = "in Serie geschaltet";
			this.chkGegensinn.UseVisualStyleBackColor = true;
			// 
			// buttonBypass
			// 
			this.buttonBypass.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.buttonBypass.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.buttonBypass.Location = new System.Drawing.Point(386, 40);
			this.buttonBypass.Name = "buttonBypass";
			this.buttonBypass.Size = new System.Drawing.Size(75, 25);
			this.buttonBypass.TabIndex = 7;
			this.buttonBypass.Text = "Bypass...";
			this.buttonBypass.UseVisualStyleBackColor = true;
			// 
			// chkZusätzlichGedichtet
			// 
			this.chkZusätzlichGedichtet.AutoSize = true;
			this.chkZusätzlichGedichtet.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.chkZusätzlichGedichtet.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.chkZusätzlichGedichtet.Location = new System.Drawing.Point(10, 95);
			this.chkZusätzlichGedichtet.Margin = new System.Windows.Forms.Padding(4);
			this.chkZusätzlichGedichtet.Name = "chkZusätzlichGedichtet";
			this.chkZusätzlichGedichtet.Size = new System.Drawing.Size(144, 20);
			this.chkZusätzlichGedichtet.TabIndex = 2;
			this.chkZusätzlichGedichtet.Text = "Zusätzlich gedichtet";
			this.chkZusätzlichGedichtet.UseVisualStyleBackColor = true;
			// 
			// cbPlattenanordnung
			// 
			this.cbPlattenanordnung.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPlattenanordnung.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.cbPlattenanordnung.FormattingEnabled = true;
			this.cbPlattenanordnung.Location = new System.Drawing.Point(574, 40);
			this.cbPlattenanordnung.Margin = new System.Windows.Forms.Padding(4);
			this.cbPlattenanordnung.Name = "cbPlattenanordnung";
			this.cbPlattenanordnung.Size = new System.Drawing.Size(171, 24);
			this.cbPlattenanordnung.TabIndex = 4;
			// 
			// cbGehäusetyp
			// 
			this.cbGehäusetyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbGehäusetyp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.cbGehäusetyp.FormattingEnabled = true;
			this.cbGehäusetyp.Location = new System.Drawing.Point(198, 40);
			this.cbGehäusetyp.Margin = new System.Windows.Forms.Padding(4);
			this.cbGehäusetyp.Name = "cbGehäusetyp";
			this.cbGehäusetyp.Size = new System.Drawing.Size(171, 24);
			this.cbGehäusetyp.TabIndex = 4;
			// 
			// cbLochbildTyp
			// 
			this.cbLochbildTyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbLochbildTyp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.cbLochbildTyp.FormattingEnabled = true;
			this.cbLochbildTyp.Location = new System.Drawing.Point(386, 89);
			this.cbLochbildTyp.Margin = new System.Windows.Forms.Padding(4);
			this.cbLochbildTyp.Name = "cbLochbildTyp";
			this.cbLochbildTyp.Size = new System.Drawing.Size(171, 24);
			this.cbLochbildTyp.TabIndex = 4;
			// 
			// cbGehäuseMaterial
			// 
			this.cbGehäuseMaterial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbGehäuseMaterial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.cbGehäuseMaterial.FormattingEnabled = true;
			this.cbGehäuseMaterial.Location = new System.Drawing.Point(198, 89);
			this.cbGehäuseMaterial.Margin = new System.Windows.Forms.Padding(4);
			this.cbGehäuseMaterial.Name = "cbGehäuseMaterial";
			this.cbGehäuseMaterial.Size = new System.Drawing.Size(171, 24);
			this.cbGehäuseMaterial.TabIndex = 4;
			// 
			// lblGehäusetyp
			// 
			this.lblGehäusetyp.AutoSize = true;
			this.lblGehäusetyp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblGehäusetyp.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblGehäusetyp.Location = new System.Drawing.Point(195, 21);
			this.lblGehäusetyp.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblGehäusetyp.Name = "lblGehäusetyp";
			this.lblGehäusetyp.Size = new System.Drawing.Size(74, 16);
			this.lblGehäusetyp.TabIndex = 31;
			this.lblGehäusetyp.Text = "Geäusetyp";
			// 
			// lblKoppelung
			// 
			this.lblKoppelung.AutoSize = true;
			this.lblKoppelung.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblKoppelung.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblKoppelung.Location = new System.Drawing.Point(571, 20);
			this.lblKoppelung.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblKoppelung.Name = "lblKoppelung";
			this.lblKoppelung.Size = new System.Drawing.Size(73, 16);
			this.lblKoppelung.TabIndex = 31;
			this.lblKoppelung.Text = "Anordnung";
			// 
			// lblLochbildTyp
			// 
			this.lblLochbildTyp.AutoSize = true;
			this.lblLochbildTyp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblLochbildTyp.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblLochbildTyp.Location = new System.Drawing.Point(383, 72);
			this.lblLochbildTyp.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblLochbildTyp.Name = "lblLochbildTyp";
			this.lblLochbildTyp.Size = new System.Drawing.Size(59, 16);
			this.lblLochbildTyp.TabIndex = 31;
			this.lblLochbildTyp.Text = "Lochbild";
			// 
			// lblGehäuseMaterial
			// 
			this.lblGehäuseMaterial.AutoSize = true;
			this.lblGehäuseMaterial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblGehäuseMaterial.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblGehäuseMaterial.Location = new System.Drawing.Point(195, 70);
			this.lblGehäuseMaterial.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblGehäuseMaterial.Name = "lblGehäuseMaterial";
			this.lblGehäuseMaterial.Size = new System.Drawing.Size(115, 16);
			this.lblGehäuseMaterial.TabIndex = 31;
			this.lblGehäuseMaterial.Text = "Gehäuse-Material";
			// 
			// lblBypass
			// 
			this.lblBypass.AutoSize = true;
			this.lblBypass.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblBypass.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblBypass.Location = new System.Drawing.Point(383, 22);
			this.lblBypass.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblBypass.Name = "lblBypass";
			this.lblBypass.Size = new System.Drawing.Size(54, 16);
			this.lblBypass.TabIndex = 31;
			this.lblBypass.Text = "Bypass";
			// 
			// lblBlockMaterial
			// 
			this.lblBlockMaterial.AutoSize = true;
			this.lblBlockMaterial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblBlockMaterial.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblBlockMaterial.Location = new System.Drawing.Point(10, 21);
			this.lblBlockMaterial.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblBlockMaterial.Name = "lblBlockMaterial";
			this.lblBlockMaterial.Size = new System.Drawing.Size(94, 16);
			this.lblBlockMaterial.TabIndex = 31;
			this.lblBlockMaterial.Text = "Block-Material";
			// 
			// cbDichtstoff
			// 
			this.cbDichtstoff.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbDichtstoff.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.cbDichtstoff.FormattingEnabled = true;
			this.cbDichtstoff.Location = new System.Drawing.Point(10, 68);
			this.cbDichtstoff.Margin = new System.Windows.Forms.Padding(4);
			this.cbDichtstoff.Name = "cbDichtstoff";
			this.cbDichtstoff.Size = new System.Drawing.Size(171, 24);
			this.cbDichtstoff.TabIndex = 1;
			// 
			// cbBlockMaterial
			// 
			this.cbBlockMaterial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbBlockMaterial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.cbBlockMaterial.FormattingEnabled = true;
			this.cbBlockMaterial.Location = new System.Drawing.Point(10, 40);
			this.cbBlockMaterial.Margin = new System.Windows.Forms.Padding(4);
			this.cbBlockMaterial.Name = "cbBlockMaterial";
			this.cbBlockMaterial.Size = new System.Drawing.Size(171, 24);
			this.cbBlockMaterial.TabIndex = 0;
			// 
			// toolTip
			// 
			this.toolTip.AutomaticDelay = 0;
			this.toolTip.AutoPopDelay = 32767;
			this.toolTip.InitialDelay = 100;
			this.toolTip.ReshowDelay = 100;
			// 
			// PlattentauscherControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.groupBoxAbmessungen);
			this.Controls.Add(this.groupBoxTypenSchlüssel);
			this.Controls.Add(this.groupBoxAufbau);
			this.Name = "PlattentauscherControl";
			this.Size = new System.Drawing.Size(781, 627);
			this.groupBoxAbmessungen.ResumeLayout(false);
			this.groupBoxAbmessungen.PerformLayout();
			this.groupBoxTypenSchlüssel.ResumeLayout(false);
			this.groupBoxTypenSchlüssel.PerformLayout();
			this.groupBoxAufbau.ResumeLayout(false);
			this.groupBoxAufbau.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxBypassInfo)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
