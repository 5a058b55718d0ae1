/*
 * Edits the construction and type of a plate heat exchanger for two calculation cases and keeps
 * the two model objects in step, with the Fall1 model acting as the source for the controls. When
 * the user changes a combo box, check box, radio button or the width, the handler writes the same
 * value into both models and runs dependent corrections for sealing, series, bypass and type
 * lists. It then calls ProdukteigenschaftenGeändert, which queues one recalculation through
 * WerteBerechnen and BeginInvoke; further requests made before that queued call runs are merged
 * into it. After the calculation, the error messages, success flags, dimensions, weight, price and
 * picture are refreshed and events tell the host. The context flags InLoading and InApplyTexts
 * stop handlers from writing into the models while data or texts are being loaded. Several
 * handlers detach themselves or their neighbours while they change other controls, so that those
 * changes do not re-enter them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Rekuperatorenbau.Utilities;
using System.Linq;
using System.Globalization;

namespace CalvoNor.Net
{
	/// <summary>
	/// Plugs into the host as a product control, a source of extended results and a source of
	/// messages. It holds one exchanger model per calculation case.
	/// </summary>
	[SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable")]
	internal class PlattentauscherControl : UserControl, IProduktControl, IErweiterteErgebnisse, IMeldungenSupport
	{
		#region Nested classes

		#region BlockMaterialEintrag

		/// <summary>
		/// Combo entry that pairs a localisation text id with a block material. Other code reads
		/// the material back through TypedValue after casting SelectedItem.
		/// </summary>
		internal sealed class BlockMaterialEintrag : TypedComboBoxEintrag<PlattentauscherTypen.Blockmaterial>
		{
			public BlockMaterialEintrag(string textId, PlattentauscherTypen.Blockmaterial blockMaterial)
				: base(textId, blockMaterial, false)
			{
			}
		}

		#endregion

		#region GehäuseMaterialEintrag

		/// <summary>
		/// Combo entry for a housing material. The text id comes from HoleGehäuseMaterialEintrag
		/// and can be null for a material that has no case there.
		/// </summary>
		internal sealed class GehäuseMaterialEintrag : TypedComboBoxEintrag<PlattentauscherTypen.Gehäusematerial>
		{
			public GehäuseMaterialEintrag(string textId, PlattentauscherTypen.Gehäusematerial gehäuseMaterial)
				: base(textId, gehäuseMaterial, false)
			{
			}
		}

		#endregion

		#region GehäuseTypEintrag

		/// <summary>
		/// Combo entry for a housing type. HoleGehäuseTypEinträge builds these entries, offering
		/// only the built-in type for Softcool products.
		/// </summary>
		internal sealed class GehäuseTypEintrag : TypedComboBoxEintrag<PlattentauscherTypen.Gehäusetyp>
		{
			public GehäuseTypEintrag(string textId, PlattentauscherTypen.Gehäusetyp gehäusetyp)
				: base(textId, gehäusetyp, false)
			{
			}
		}

		#endregion

		#region PlattenanordnungEintrag

		/// <summary>
		/// Combo entry for the plate arrangement. KorrigiereZusätzlichGedichtet reads the selection
		/// to decide whether extra sealing is forced.
		/// </summary>
		internal sealed class PlattenanordnungEintrag : TypedComboBoxEintrag<PlattentauscherTypen.Plattenanordnung>
		{
			public PlattenanordnungEintrag(string textId, PlattentauscherTypen.Plattenanordnung anordnung)
				: base(textId, anordnung, false)
			{
			}
		}

		#endregion

		#region DichtstoffEintrag

		/// <summary>
		/// Sealant entry with no text id. Its displayed text comes from ToString, which switches
		/// between a short and a full label depending on Closed; the drop-down handlers rebuild the
		/// item list so the combo picks up the change.
		/// </summary>
		internal class DichtstoffEintrag : TypedComboBoxEintrag<PlattentauscherTypen.Dichtstoff>
		{
			private readonly UnitSystemManager m_LocalUnitSystemManager;

			public DichtstoffEintrag(PlattentauscherTypen.Dichtstoff typ, UnitSystemManager unitSystemManager)
				: base(null, typ, false)
			{
				m_LocalUnitSystemManager = unitSystemManager;
				Closed = true; // Standardmässig geschlossen.
			}

			public bool Closed { get; set; }

			public override string ToString()
			{
				// A closed combo shows the short label; an open drop-down list shows the full
				// label from the utilities, formatted with the unit system manager.
				if (Closed)
				{
					return HoleKurzText();
				}

				return PlattentauscherUtilities.HoleDichtstoff(m_LocalUnitSystemManager, TypedValue);
			}

			public string HoleKurzText()
			{
				return PlattentauscherUtilities.HoleDichtstoffKurz(m_LocalUnitSystemManager, TypedValue);
			}


		}

		#endregion

		#region SoftcoolBaufromEintrag

		/// <summary>
		/// Combo entry for the Softcool design form. The cbBauform combo shows these entries only
		/// for Softcool products.
		/// </summary>
		internal class SoftcoolBaufromEintrag : TypedComboBoxEintrag<PlattentauscherTypen.SoftcoolBauform>
		{
			public SoftcoolBaufromEintrag(string textId, PlattentauscherTypen.SoftcoolBauform bauform)
				: base(textId, bauform, false)
			{
			}
		}

		#endregion

		#region PlattenabstandEintrag

		/// <summary>
		/// Entry holding a plate spacing type code as its int value together with its width in
		/// millimetres for display. A value of -1 marks the blank entry.
		/// </summary>
		internal class PlattenabstandEintrag : TypedComboBoxEintrag<int>
		{
			private readonly double m_Millimeter;

			public PlattenabstandEintrag(int plattenabstandTyp, double millimeter)
				: base(null, plattenabstandTyp, false)
			{
				m_Millimeter = millimeter;
			}

			/// <summary>
			/// Builds the blank entry with value -1. HolePlattenabstandEinträge puts it first in
			/// each spacing list, so a combo can show "no spacing" as a real item.
			/// </summary>
			public PlattenabstandEintrag()
				: base(null, -1, false)
			{
			}

			/// <summary>
			/// Maps the blank entry's negative value to null, so callers can compare selections as
			/// int? and treat blank like no selection.
			/// </summary>
			public int? NullableValue
			{
				get
				{
					if (Value < 0)
					{
						return null;
					}
					return Value;
				}
			}

			public override string ToString()
			{
				if (Value < 0)
				{
					return "";
				}

				// The code is padded to two digits before the millimetre text. For example, type 6
				// with 2.5 mm gives "06 - " followed by the formatted text with "2.5". The
				// millimetre value uses the current culture, so the decimal separator follows the
				// user's settings.
				string inMillimeter = Value.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0') + " - ";
				return inMillimeter + string.Format(TextService.Get("GegenstromTauscher.Allgemein.PlattenabstandInMM"), m_Millimeter.ToString("0.0"));
			}
		}

		#endregion
		
		#endregion

		#region Member

		/// <summary>
		/// Model for calculation case 1. ResetControls reads the controls' state from it, and
		/// handlers write each change to it and to m_Fall2Tauscher.
		/// </summary>
		private HE m_Fall1Tauscher;
		/// <summary>
		/// Model for calculation case 2. It gets the same construction values as case 1, and in
		/// Softcool cooling mode it also supplies the width limits and the extended results.
		/// </summary>
		private HE m_Fall2Tauscher;
		private readonly IProduktContext m_Context;
		/// <summary>
		/// Last success of case 1, set only through SetzeIstErfolgreich so the change event fires
		/// on transitions.
		/// </summary>
		private bool m_IstFall1Erfolgreich;
		private bool m_IstFall2Erfolgreich;
		/// <summary>
		/// Remembers the user's "additionally sealed" choice while the check box is forced and
		/// disabled, so it can be restored once the box becomes editable again.
		/// </summary>
		private bool m_LetzterZusätzlichGedichtet;
		/// <summary>
		/// Remembers the user's AN/CA choice across block material changes that lock the series. It
		/// starts as AN.
		/// </summary>
		private bool m_LetzterANBaureihe = true;

		/// <summary>
		/// Default width limits for txtBreite. They are restored whenever the Softcool cooling
		/// limits from case 2 do not apply.
		/// </summary>
		private const double m_StandardMinBreite = 150;
		private const double m_StandardMaxBreite = 8000;
		
		private readonly UnitSystemManager m_UnitSystemManager;

		// Die Berechnung wird nicht unmittelbar ausgeführt, wenn ein Ereignis dazu führt.
		private FehlerMeldung m_FehlerMeldungsIdFall1;
		/// <summary>
		/// Error of case 2 from the last calculation, or null if the calculation succeeded.
		/// HoleAktuelleFehlerMeldung returns it.
		/// </summary>
		private FehlerMeldung m_FehlerMeldungsIdFall2;
		/// <summary>
		/// The case that the queued calculation covers. Fall.undef means both cases, which is also
		/// used when requests for different cases were merged.
		/// </summary>
		private Fall m_FallDelayed;
		/// <summary>
		/// True from the moment a calculation is queued until WerteBerechnenDelayed finishes. A
		/// finally block clears it, so an exception during a calculation does not block later ones.
		/// </summary>
		private bool m_BerechnungAbgelegt;

		private System.ComponentModel.IContainer components = null;
		private GroupBox groupBoxAbmessungen;
		private TauscherBildControl tauscherBildControl;
		private TextBox txtPreis;
		private TextBox txtGewicht;
		private Label lblGewicht;
		private Label lblPreis;
		private GroupBox groupBoxTypenSchlüssel;
		private Label lblGrundtyp;
		private NumberLabel lblBreite;
		private Label lblKantenlänge;
		private Button buttonTypSuchen;
		private ComboBox cbKantenlänge;
		private Label lblAbstandZuluft;
		private ComboBox cbZuluftAbstand;
		private Label lblAbstandAbluft;
		private ComboBox cbAbluftAbstand;
		private NumberInputTextBox txtBreite;
		private GroupBox groupBoxAufbau;
		private TextBox txtBypassBeschreibung;
		private CheckBox chkGegensinn;
		private Button buttonBypass;
		private ComboBox cbGehäuseMaterial;
		private Label lblKoppelung;
		private Label lblGehäuseMaterial;
		private Label lblBypass;
		private Label lblBlockMaterial;
		private ComboBox cbBlockMaterial;
		private ComboBox cbDichtstoff;
		private CheckBox chkBreiteGeteilt;
		private CheckBox chkZusätzlichGedichtet;
		private ComboBox cbPlattenanordnung;
		private ComboBox cbGehäusetyp;
		private Label lblGehäusetyp;
		private AbmessungenControl abmessungenControl1;
		private NebenmasseControl nebenmasseControl1;
		private Label lblBauform;
		private ComboBox cbBauform;
		private RadioButton optCA;
		private RadioButton optAN;
		private Label lblBaureihe;

		#endregion		

		/// <summary>
		/// Gives extended results only when case 2 is in Softcool cooling mode and was calculated
		/// successfully; otherwise the list is empty. The two dwell times use "##0.00", so 1.234
		/// shows as "1.23 s". An empty NamedValue separates them from the dew point, which is
		/// converted to the current display units.
		/// </summary>
		public List<NamedValue> ErweiterteErgebnisse
		{
			get
			{
				var ergebnisse = new List<NamedValue>();

				if (m_Fall2Tauscher.IstSoftcoolKühlBetrieb && IstFall2Erfolgreich)
				{
					ergebnisse.Add(new NamedValue(TextService.Get("Plattentauscher.ErweiterteErgebnisse.AussenluftVerweilzeit"),
						PlattentauscherUtilities.HoleAussenluftVerweilzeit(m_Fall2Tauscher).ToString("##0.00") + " s"));

					ergebnisse.Add(new NamedValue(TextService.Get("Plattentauscher.ErweiterteErgebnisse.AbluftVerweilzeit"),
						PlattentauscherUtilities.HoleAbluftVerweilzeit(m_Fall2Tauscher).ToString("##0.00") + " s"));

					ergebnisse.Add(new NamedValue(null, null));
					ergebnisse.Add(new NamedValue(TextService.Get("Plattentauscher.ErweiterteErgebnisse.Taupunkt"),
						m_UnitSystemManager.ConvertToDisplayText(PhysicalQuantityType.Temperature, PlattentauscherUtilities.HoleTaupunkt(m_Fall2Tauscher), true, 0)));
				}

				return ergebnisse;
			}
		}

		/// <summary>
		/// Returns the control itself when the requested type is one it implements, such as
		/// IErweiterteErgebnisse. This lets a host find these interfaces through the service
		/// lookup; any other type goes to the base implementation.
		/// </summary>
		protected override object GetService(Type serviceType)
		{
			if (serviceType.IsInstanceOfType(this))
			{
				return this;
			}

			return base.GetService(serviceType);
		}

		#region Event handling

		/// <summary>
		/// Combos are filled and handlers are wired only once a window handle exists and the
		/// control is not hosted in the designer. InitControls therefore runs after both
		/// constructors, when the models are already set.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);

			if (!UIUtilities.IsDesignerHosted(this))
			{
				InitControls();
				TextService.Instance.PropertyChanged += Instance_PropertyChanged;
			}
		}

		public event EventHandler ProduktEigenschaftenChanged;

		public event EventHandler<ErgebnisseChangedEventArgs> ErgebnisseChanged;

		#endregion

		/// <summary>
		/// Returns the cached error of the last calculation for the case, and null for Fall.undef.
		/// </summary>
		public FehlerMeldung HoleAktuelleFehlerMeldung(Fall fall)
		{
			if (fall == Fall.Fall1)
			{
				return m_FehlerMeldungsIdFall1;
			}
			if (fall == Fall.Fall2)
			{
				return m_FehlerMeldungsIdFall2;
			}

			return null;
		}

		/// <summary>
		/// Fall.undef is rejected. A case that did not calculate successfully yields an empty list
		/// instead of messages from an old or partial result.
		/// </summary>
		public IEnumerable<Meldung> HoleAktuelleMeldungen(Fall fall, MeldungsTyp typ)
		{
			if (fall == Fall.undef)
			{
				throw new NotSupportedException();
			}

			bool istErfolgreich = false;
			HE tauscher = null;
			if (fall == Fall.Fall1)
			{
				istErfolgreich = IstFall1Erfolgreich;
				tauscher = m_Fall1Tauscher;
			}
			else
			{
				istErfolgreich = IstFall2Erfolgreich;
				tauscher = m_Fall2Tauscher;
			}

			if (!istErfolgreich)
			{
				return new List<Meldung>();
			}

			return PlattentauscherUtilities.HoleAktuelleMeldungen(m_Context.UnitSystemManager,
				tauscher, typ, false);
		}

		public bool IstFall1Erfolgreich
		{
			get
			{
				return m_IstFall1Erfolgreich;
			}
		}

		public bool IstFall2Erfolgreich
		{
			get
			{
				return m_IstFall2Erfolgreich;
			}
		}

		public event EventHandler IstFall1ErfolgreichChanged;

		public event EventHandler IstFall2ErfolgreichChanged;

		/// <summary>
		/// Public entry for the host. With synchronous set to true, the calculation runs before the
		/// call returns instead of being queued.
		/// </summary>
		public void BerechneWerte(Fall fall, bool synchron)
		{
			WerteBerechnen(fall, synchron);
		}

		#region ResetControls()

		/// <summary>
		/// Copies the state of the Fall1 model into every control. The type string is read as two
		/// digits of exhaust spacing, two digits of supply spacing, then the edge length at
		/// positions 5 and 6. For example, "0612.40" selects 06, 12 and edge 40; a non-empty string
		/// shorter than seven characters makes Substring throw.
		/// </summary>
		public void ResetControls()
		{
			string typ = m_Fall1Tauscher.Evbetotyp;

			ComboBoxEintrag item;
			item = UIUtilities.SucheComboBoxEintrag(cbBlockMaterial, (int)m_Fall1Tauscher.Blockmaterial);
			cbBlockMaterial.SelectedItem = item;

			item = UIUtilities.SucheComboBoxEintrag(cbGehäuseMaterial, (int)m_Fall1Tauscher.Gehäusematerial);
			cbGehäuseMaterial.SelectedItem = item;

			item = UIUtilities.SucheComboBoxEintrag(cbDichtstoff, (int)m_Fall1Tauscher.Dichtstoff);
			cbDichtstoff.SelectedItem = item;

			item = UIUtilities.SucheComboBoxEintrag(cbGehäusetyp, (int)m_Fall1Tauscher.Gehäusetyp);
			cbGehäusetyp.SelectedItem = item;

			item = UIUtilities.SucheComboBoxEintrag(cbPlattenanordnung, (int)m_Fall1Tauscher.Plattenanordnung);
			cbPlattenanordnung.SelectedItem = item;

			if (m_Fall1Tauscher.IstSoftcoolProdukt)
			{
				item = UIUtilities.SucheComboBoxEintrag(cbBauform, (int) m_Fall1Tauscher.SoftcoolBauform);
				cbBauform.SelectedItem = item;
			}

			chkZusätzlichGedichtet.Checked = m_Fall1Tauscher.ZusätzlichAbgedichtet;

			optAN.Checked = (m_Fall1Tauscher.Baureihe == PlattentauscherTypen.Baureihe.AN);
			optCA.Checked = !optAN.Checked;

			chkGegensinn.Checked = m_Fall1Tauscher.ZweiTauscherImGegensinn;
			chkBreiteGeteilt.Checked = m_Fall1Tauscher.BreiteGeteilt;
			// A width of 0 counts as "not entered". The text box is marked invalid, so
			// HoleFehlendeEingabeMeldung reports the missing width.
			if (m_Fall1Tauscher.Width == 0)
			{
				txtBreite.SetInvalid();
			}
			else
			{
				txtBreite.Value = m_Fall1Tauscher.Width;
			}

			// The spacing and edge lists are rebuilt from the model first, so the values taken
			// from the type string below can find matching items.
			AktualsiereTypComboBoxes();

			if (!string.IsNullOrEmpty(typ))
			{
				SetzePlattenabstandComboBox(cbAbluftAbstand, typ.Substring(0, 2));
				SetzePlattenabstandComboBox(cbZuluftAbstand, typ.Substring(2, 2));

				cbKantenlänge.Text = typ.Substring(5, 2);

				// With a DropDownList combo, setting Text selects a matching item only if one
				// exists. Reading Text back shows whether the edge length from the type is
				// offered.
				if (cbKantenlänge.Text != typ.Substring(5, 2))
				{
					// Gewünschter Wert existiert nicht in der ComboBox, daher löschen.
					cbKantenlänge.SelectedIndex = -1;
				}

				// The customer base type label is only switched on here. It stays as it was when
				// Field1 is empty.
				if (!string.IsNullOrEmpty(m_Fall1Tauscher.Field1))
				{
					lblGrundtyp.Text = m_Fall1Tauscher.Field1;
					lblGrundtyp.Visible = true;
				}
			}

			// Softcool products show the design form and lock series connection, sealant, housing
			// type and arrangement. Series connection is also unchecked, which updates the bypass
			// button through its handler.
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

			// The type designation is rebuilt first; the sealant, extra sealing, series, bypass
			// text and search button are then corrected in line with the block material and
			// product kind.
			SetzeTypBezeichnung();

			AktualisiereDichtstoff();
			KorrigiereZusätzlichGedichtet();
			AktualisiereANBaureihe();
			AktualisiereBypassBeschreibung();
			AktualisiereTypSuchenButton();
		}

		#endregion // ResetControls()

		/// <summary>
		/// Parameterless constructor for the designer. Only the sealant drop-down handlers are
		/// wired here; the rest are wired in InitControls once a handle exists.
		/// </summary>
		public PlattentauscherControl()
		{
			InitializeComponent();
			cbDichtstoff.DropDown += CbDichtstoff_DropDown;
			cbDichtstoff.DropDownClosed += CbDichtstoff_DropDownClosed;
		}

		/// <summary>
		/// Rebuilds the item list with Closed set to true, so the combo shows the short label again
		/// after the list closes. The index is saved first and restored afterwards, because
		/// clearing the items drops the selection.
		/// </summary>
		private void CbDichtstoff_DropDownClosed(object sender, EventArgs e)
		{
			int currentSelectedIndex = cbDichtstoff.SelectedIndex;
			// die einzige Moeglichkeit das Sel.K.T. umzuschreiben ist eine Liste zu
			// machen und zurueckzuschreiben. Wenn sich einmal die Anzahl der Eintraege
			// oder der sortiere Order veraendern soll, dann ist es einfacher die Kurzbez.
			// erst nach dem Schliessen der Liste anzuzeigen und waehrend der Liste zu schliessen
			List<DichtstoffEintrag> itemsList = cbDichtstoff.Items.Cast<DichtstoffEintrag>().ToList();
			cbDichtstoff.Items.Clear();
			foreach (var dichtstoffEintrag in itemsList)
			{
				dichtstoffEintrag.Closed = true; // close the drop down
				cbDichtstoff.Items.Add(dichtstoffEintrag);
			}
			cbDichtstoff.SelectedIndex = currentSelectedIndex;
		}

		/// <summary>
		/// Opposite step to the closing handler: before the list opens, the items are set to show
		/// their full labels, and the selection is restored by index.
		/// </summary>
		private void CbDichtstoff_DropDown(object sender, EventArgs e)
		{
			int currentSelectedIndex = cbDichtstoff.SelectedIndex;
			// die einzige Moeglichkeit das Sel.K.T. umzuschreiben ist eine Liste zu
			// machen und zurueckzuschreiben. Wenn sich einmal die Anzahl der Eintraege
			// oder der sortiere Order veraendern soll, dann ist es einfacher die Kurzbez.
			// erst nach dem Schliessen der Liste anzuzeigen und waehrend der Liste zu schliessen
			List<DichtstoffEintrag> itemsList = cbDichtstoff.Items.Cast<DichtstoffEintrag>().ToList();
			cbDichtstoff.Items.Clear();
			foreach (var dichtstoffEintrag in itemsList)
			{
				dichtstoffEintrag.Closed = false; // open the drop down
				cbDichtstoff.Items.Add(dichtstoffEintrag);
			}
			cbDichtstoff.SelectedIndex = currentSelectedIndex;
		}

		/// <summary>
		/// The context can be null; in that case no unit manager is taken and unit changes are not
		/// observed. The static customer event is subscribed to here and unsubscribed in Dispose.
		/// </summary>
		public PlattentauscherControl(IProduktContext context, HE fall1Tauscher,
			HE fall2Tauscher)
			: this()
		{
			m_Context = context;
			m_Fall1Tauscher = fall1Tauscher;
			m_Fall2Tauscher = fall2Tauscher;
			if(m_Context != null)
			{
				m_UnitSystemManager = m_Context.UnitSystemManager;
				m_UnitSystemManager.PropertyChanged += m_LocalUnitSystemManager_PropertyChanged;
			}

			Spezialkunden.NotifyKundeGeändert += Spezialkunden_NotifyKundeGeändert;
		}

		/// <summary>
		/// Swaps both models without touching any control. ResetControls then reads the new Fall1
		/// values into the controls.
		/// </summary>
		internal void SetzeTauscher(HE fall1Tauscher, HE fall2Tauscher)
		{
			m_Fall1Tauscher = fall1Tauscher;
			m_Fall2Tauscher = fall2Tauscher;
		}
		
		/// <summary>
		/// Returns secondary dimensions only while that control is visible. AktualisiereAbmessungen
		/// sets its visibility from the housing type, block material and product kind.
		/// </summary>
		internal List<string> HoleNebenMasse()
		{
			if (nebenmasseControl1.Visible)
			{
				return nebenmasseControl1.HoleNebenMasseFürAusdruck();
			}

			return new List<string>();
		}

		/// <summary>
		/// Besides the designer components, it removes the handlers from the text service
		/// singleton, the unit manager and the static customer event. Those sources would otherwise
		/// keep a reference to this control.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			
			base.Dispose(disposing);
			
			TextService.Instance.PropertyChanged -= Instance_PropertyChanged;
			if(m_UnitSystemManager != null)
			{
				m_UnitSystemManager.PropertyChanged -= m_LocalUnitSystemManager_PropertyChanged;
			}
			Spezialkunden.NotifyKundeGeändert -= Spezialkunden_NotifyKundeGeändert;
		}
		
		/// <summary>
		/// The picture's bounds depend on the positions of the price and dimension controls, so it
		/// is laid out again on every resize.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			
			LayoutTauscherBildControl();
		}

		/// <summary>
		/// Only the bypass text is rebuilt on a language change, because it is assembled in code
		/// rather than taken from a single text id.
		/// </summary>
		private void Instance_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "CurrentLanguage")
			{
				AktualisiereBypassBeschreibung();
			}
		}

		#region Events

		/// <summary>
		/// Fills the block material combo first, because the housing material and arrangement lists
		/// depend on the selected block; the cast expects that a block is selected after filling.
		/// Handlers are wired only after all combos are filled, so the initial fill does not write
		/// into the models or start a calculation.
		/// </summary>
		private void InitControls()
		{
			nebenmasseControl1.Initialize(m_Fall1Tauscher.IstSoftcoolProdukt);

			UIUtilities.FülleComboBox<ComboBoxEintrag>(cbBlockMaterial, HoleBlockMaterialEinträge(), false);
			UIUtilities.FülleComboBox<ComboBoxEintrag>(cbDichtstoff, HoleDichtstoffEinträge(), false);
			UIUtilities.FülleComboBox<ComboBoxEintrag>(cbGehäusetyp, HoleGehäuseTypEinträge(), false);
			UIUtilities.FülleComboBox<ComboBoxEintrag>(cbGehäuseMaterial, HoleGehäuseMaterialEinträge(((BlockMaterialEintrag)cbBlockMaterial.SelectedItem).TypedValue), false);
			UIUtilities.FülleComboBox<ComboBoxEintrag>(cbPlattenanordnung, HolePlattenanordnungEinträge(((BlockMaterialEintrag)cbBlockMaterial.SelectedItem).TypedValue), false);
			UIUtilities.FülleComboBox<ComboBoxEintrag>(cbBauform, HoleBauformEinträge(), false);
			// The open sealant list shows the full labels, so the drop-down is made wider than the
			// closed combo.
			cbDichtstoff.DropDownWidth = 250;

			cbBlockMaterial.SelectedValueChanged += cbBlockMaterial_SelectedValueChanged;
			cbGehäuseMaterial.SelectedValueChanged += cbGehäuseMaterial_SelectedValueChanged;
			cbDichtstoff.SelectedValueChanged += cbDichtstoff_SelectedValueChanged;
			cbPlattenanordnung.SelectedValueChanged += cbPlattenanordnung_SelectedValueChanged;
			cbGehäusetyp.SelectedValueChanged += cbGehäusetyp_SelectedValueChanged;
			cbBauform.SelectedValueChanged += cbBauform_SelectedValueChanged;

			optAN.CheckedChanged += optBaureihe_CheckedChanged;
			optCA.CheckedChanged += optBaureihe_CheckedChanged;

			chkGegensinn.CheckedChanged += chkGegensinn_CheckedChanged;
			chkZusätzlichGedichtet.CheckedChanged += chkZusätzlichGedichtet_CheckedChanged;
			chkBreiteGeteilt.CheckedChanged += chkBreiteGeteilt_CheckedChanged;
			txtBreite.ValueChanged += txtBreite_ValueChanged;
			txtBreite.ExtendedErrorMessageEvent += txtBreite_ExtendedErrorMessageEvent;

			cbZuluftAbstand.SelectedValueChanged += cbZuluftAbstand_SelectedValueChanged;
			cbAbluftAbstand.SelectedValueChanged += cbAbluftAbstand_SelectedValueChanged;
			cbKantenlänge.SelectedValueChanged += cbKantenlänge_SelectedValueChanged;

			buttonTypSuchen.Click += buttonTypSuchen_Click;
			buttonBypass.Click += buttonBypass_Click;
		}

		/// <summary>
		/// Both radio buttons share this handler, so one switch can run it twice. Each run reads
		/// optAN, so both runs write the same series into both models.
		/// </summary>
		private void optBaureihe_CheckedChanged(object sender, EventArgs e)
		{
			if (m_Context.InLoading)
			{
				return;
			}

			PlattentauscherTypen.Baureihe baureihe = optAN.Checked ?
				PlattentauscherTypen.Baureihe.AN : PlattentauscherTypen.Baureihe.CA;

			m_Fall1Tauscher.Baureihe = baureihe;
			m_Fall2Tauscher.Baureihe = baureihe;

			AktualsiereTypComboBoxes();
			ProdukteigenschaftenGeändert();
		}

		/// <summary>
		/// The bypass button follows the series check box even while loading. In series connection,
		/// Field22 is set to 0 on both models before the recalculation.
		/// </summary>
		private void chkGegensinn_CheckedChanged(object sender, EventArgs e)
		{
			buttonBypass.Enabled = !chkGegensinn.Checked;
			
			if (m_Context.InLoading)
			{
				return;
			}

			m_Fall1Tauscher.ZweiTauscherImGegensinn = chkGegensinn.Checked;
			m_Fall2Tauscher.ZweiTauscherImGegensinn = chkGegensinn.Checked;
			if (chkGegensinn.Checked)
			{
				m_Fall1Tauscher.Field22 = 0;
				m_Fall2Tauscher.Field22 = 0;
			}

			AktualisiereBypassBeschreibung();
			ProdukteigenschaftenGeändert();
		}

		/// <summary>
		/// Opens the bypass dialog with the current bypass and the width, which is null when the
		/// width text is invalid. The context tells the dialog whether inputs are complete. The
		/// minimum widths are passed for three flag combinations, plus one for entered lengths that
		/// only Evbeto users get. On OK, the new bypass goes into both models and the split-width
		/// box is refreshed.
		/// </summary>
		private void buttonBypass_Click(object sender, EventArgs e)
		{
			BypassBeschreibung bypassBeschreibung = m_Fall1Tauscher.HoleBypassBeschreibung();

			var bypassContext = new PlattentauscherBypassContext(m_Fall1Tauscher, m_Fall2Tauscher,
				HoleFehlendeEingabeMeldung() == null);

			var evbetoMinimalbreite = AllgemeineParameter.IstEvbetoBenutzer()
				? PlattentauscherBerechnungen.HoleMinBypassBreite(false, false, m_Fall1Tauscher.Blockmaterial, BypassTypen.BypasslängeTyp.Erfasst, false)
				: null as double?;

			// Splitting the width is offered in the dialog only for products that are not
			// Softcool.
			bool einstellungGeteiltMöglich = !m_Fall1Tauscher.IstSoftcoolProdukt;

			var f = new frmBypass(bypassBeschreibung, bypassContext,
				txtBreite.IsValid ? (double?)txtBreite.Value : null,
				PlattentauscherBerechnungen.HoleMinBypassBreite(true, false, m_Fall1Tauscher.Blockmaterial, BypassTypen.BypasslängeTyp.Berechnet, false),
				PlattentauscherBerechnungen.HoleMinBypassBreite(true, true, m_Fall1Tauscher.Blockmaterial, BypassTypen.BypasslängeTyp.Berechnet, false),
				PlattentauscherBerechnungen.HoleMinBypassBreite(false, false, m_Fall1Tauscher.Blockmaterial, BypassTypen.BypasslängeTyp.Berechnet, false),
				evbetoMinimalbreite,
				100000, 130,
				m_UnitSystemManager, m_Fall1Tauscher.BreiteGeteilt, m_Fall1Tauscher.IstDatacenterSoftcoolProdukt, einstellungGeteiltMöglich);

			var answ = f.ShowDialog();

			if (answ == DialogResult.OK)
			{
				m_Fall1Tauscher.SetzeBypass(f.BypassBeschreibung);
				m_Fall2Tauscher.SetzeBypass(f.BypassBeschreibung);
				AktualisiereBreiteGeteilt(m_Fall1Tauscher);
				AktualisiereBypassBeschreibung();
				ProdukteigenschaftenGeändert();
			}
		}

		/// <summary>
		/// After the split flag is written, KorrigiereBypass can remove a central bypass without
		/// sheet metal, since that combination is not kept together with a split width.
		/// </summary>
		private void chkBreiteGeteilt_CheckedChanged(object sender, EventArgs e)
		{
			if (m_Context.InLoading)
			{
				return;
			}

			m_Fall1Tauscher.BreiteGeteilt = chkBreiteGeteilt.Checked;
			m_Fall2Tauscher.BreiteGeteilt = m_Fall1Tauscher.BreiteGeteilt;
			KorrigiereBypass();
			AktualisiereBypassBeschreibung();

			ProdukteigenschaftenGeändert();
		}

		/// <summary>
		/// The handler returns during text refresh, which can rebuild the items. While loading, the
		/// models are not written, and the following call then also returns early.
		/// </summary>
		private void cbDichtstoff_SelectedValueChanged(object sender, EventArgs e)
		{
			if (m_Context.InApplyTexts)
			{
				return;
			}

			if (!m_Context.InLoading)
			{
				m_Fall1Tauscher.Dichtstoff = ((DichtstoffEintrag) cbDichtstoff.SelectedItem).TypedValue;
				m_Fall2Tauscher.Dichtstoff = m_Fall1Tauscher.Dichtstoff;
			}

			ProdukteigenschaftenGeändert();
		}

		/// <summary>
		/// Same pattern as the sealant handler: the design form chosen is copied to both models
		/// unless loading, and a recalculation is requested.
		/// </summary>
		private void cbBauform_SelectedValueChanged(object sender, EventArgs e)
		{
			if (m_Context.InApplyTexts)
			{
				return;
			}

			if (!m_Context.InLoading)
			{
				m_Fall1Tauscher.SoftcoolBauform = ((SoftcoolBaufromEintrag) cbBauform.SelectedItem).TypedValue;
				m_Fall2Tauscher.SoftcoolBauform = m_Fall1Tauscher.SoftcoolBauform;
			}

			ProdukteigenschaftenGeändert();
		}


		/// <summary>
		/// A housing type change can make the current bypass invalid, so the bypass is corrected
		/// when one is present. The spacing lists are then rebuilt, because their entries depend on
		/// the model.
		/// </summary>
		private void cbGehäusetyp_SelectedValueChanged(object sender, EventArgs e)
		{
			if (m_Context.InApplyTexts || m_Context.InLoading)
			{
				return;
			}

			m_Fall1Tauscher.Gehäusetyp = ((GehäuseTypEintrag)cbGehäusetyp.SelectedItem).TypedValue;
			m_Fall2Tauscher.Gehäusetyp = m_Fall1Tauscher.Gehäusetyp;
			if (!m_Context.InLoading && m_Fall1Tauscher.MitBypass)
			{
				KorrigiereBypass();
			}

			AktualsiereTypComboBoxes();
			AktualisiereBypassBeschreibung();
			ProdukteigenschaftenGeändert();
		}

		/// <summary>
		/// Saves the user's sealing choice before KorrigiereZusätzlichGedichtet may force it, and
		/// restores it if the box stays editable. For example, the user unchecks it and picks
		/// Liegend, which forces it checked and disabled. Going back to Stehend skips the save,
		/// because the box is disabled, so the earlier unchecked state comes back.
		/// </summary>
		private void cbPlattenanordnung_SelectedValueChanged(object sender, EventArgs e)
		{
			if (m_Context.InApplyTexts || m_Context.InLoading)
			{
				return;
			}

			if (chkZusätzlichGedichtet.Enabled)
			{
				m_LetzterZusätzlichGedichtet = chkZusätzlichGedichtet.Checked;
			}

			m_Fall1Tauscher.Plattenanordnung = ((PlattenanordnungEintrag)cbPlattenanordnung.SelectedItem).TypedValue;
			m_Fall2Tauscher.Plattenanordnung = m_Fall1Tauscher.Plattenanordnung;

			KorrigiereZusätzlichGedichtet();
			if (chkZusätzlichGedichtet.Enabled)
			{
				chkZusätzlichGedichtet.Checked = m_LetzterZusätzlichGedichtet;
			}

			ProdukteigenschaftenGeändert();
		}

		/// <summary>
		/// The housing material is written to both models; no other setting depends on it here.
		/// </summary>
		private void cbGehäuseMaterial_SelectedValueChanged(object sender, EventArgs e)
		{
			if (m_Context.InApplyTexts || m_Context.InLoading)
			{
				return;
			}

			PlattentauscherTypen.Gehäusematerial material = ((GehäuseMaterialEintrag)cbGehäuseMaterial.SelectedItem).TypedValue;
			m_Fall1Tauscher.Gehäusematerial = material;
			m_Fall2Tauscher.Gehäusematerial = material;
			ProdukteigenschaftenGeändert();
		}

		/// <summary>
		/// Copies the user's sealing choice to both models. KorrigiereZusätzlichGedichtet also
		/// writes the models when it forces the value.
		/// </summary>
		private void chkZusätzlichGedichtet_CheckedChanged(object sender, EventArgs e)
		{
			if (m_Context.InLoading)
			{
				return;
			}

			m_Fall1Tauscher.ZusätzlichAbgedichtet = chkZusätzlichGedichtet.Checked;
			m_Fall2Tauscher.ZusätzlichAbgedichtet = m_Fall1Tauscher.ZusätzlichAbgedichtet;
			ProdukteigenschaftenGeändert();
		}

		/// <summary>
		/// Saves the sealing and series choices before the dependent controls are re-evaluated. It
		/// then writes the block to both models, refills the housing material and arrangement lists
		/// for the new block, and reapplies sealant, sealing, series, bypass and type list rules in
		/// that order.
		/// </summary>
		private void cbBlockMaterial_SelectedValueChanged(object sender, EventArgs e)
		{
			if (m_Context.InApplyTexts)
			{
				return;
			}

			// Bei Kunststoff mus die Dichtung dicht sein.
			// Die Einstellung sichern.
			if (chkZusätzlichGedichtet.Enabled)
			{
				m_LetzterZusätzlichGedichtet = chkZusätzlichGedichtet.Checked;
			}
			if (optAN.Enabled)
			{
				m_LetzterANBaureihe = optAN.Checked;
			}

			var block = ((BlockMaterialEintrag)cbBlockMaterial.SelectedItem).TypedValue;

			if(!m_Context.InLoading)
			{
				bool waVorhanden = PlattentauscherTypen.IstKunststoffBlock(m_Fall1Tauscher.Blockmaterial);
				bool waNeu = PlattentauscherTypen.IstKunststoffBlock(block);
				// The delivery time is cleared only when the change crosses between plastic and
				// non-plastic blocks. For example, Aluminium to PP clears it, and PP to PVC does
				// not.
				if((waVorhanden && !waNeu) || (!waVorhanden && waNeu))
				{
					m_Fall1Tauscher.ProjektDaten.LöscheLieferzeit();
				}

				m_Fall1Tauscher.Blockmaterial = block;
				m_Fall2Tauscher.Blockmaterial = block;
			}

			UIUtilities.FülleComboBox<ComboBoxEintrag>(cbGehäuseMaterial, HoleGehäuseMaterialEinträge(block), false);
			if(!m_Context.InLoading && PlattentauscherTypen.IstKunststoffBlock(block))
			{
				// A plastic block forces a housing of the matching plastic: PP for a PP block, and
				// PVC for the other plastic block.
				var gehäuseMaterial = block == PlattentauscherTypen.Blockmaterial.PP
					? PlattentauscherTypen.Gehäusematerial.PP : PlattentauscherTypen.Gehäusematerial.PVC;
				cbGehäuseMaterial.SelectedItem = UIUtilities.SucheComboBoxEintrag(cbGehäuseMaterial, (int)gehäuseMaterial);
			}

			UIUtilities.FülleComboBox<ComboBoxEintrag>(cbPlattenanordnung, HolePlattenanordnungEinträge(block), false);
			AktualisiereDichtstoff();
			KorrigiereZusätzlichGedichtet();
			if (chkZusätzlichGedichtet.Enabled)
			{
				chkZusätzlichGedichtet.Checked = m_LetzterZusätzlichGedichtet;
			}

			// The saved AN/CA choice is restored only if the new block still lets the user choose
			// the series.
			AktualisiereANBaureihe();
			if (optAN.Enabled)
			{
				optAN.Checked = m_LetzterANBaureihe;
				optCA.Checked = !optAN.Checked;
			}

			KorrigiereBypass();
			AktualsiereTypComboBoxes();
			ProdukteigenschaftenGeändert();
		}

		// Plattenabstände in Synchronität bringen.
		// Falls eine synchrone Auswahl nicht möglich ist, das letzte Element entfernen.
		// (Z.B wenn ich abluftseitig 12 wähle und zuluftseitig auch, aber eine Kombination
		// 12-n nicht existiert)
		private void cbAbluftAbstand_SelectedValueChanged(object sender, EventArgs e)
		{
			// Both spacing handlers are detached while one combo sets the other, so the change
			// cannot bounce back and forth. The edge length list is then refilled with the lengths
			// that fit the chosen spacings; a side without a spacing passes null.
			if (m_Context.InApplyTexts || m_Context.InLoading)
			{
				return;
			}

			cbAbluftAbstand.SelectedValueChanged -= cbAbluftAbstand_SelectedValueChanged;
			cbZuluftAbstand.SelectedValueChanged -= cbZuluftAbstand_SelectedValueChanged;
			
			if (PlattenAbständeSynchronisieren())
			{
				if(HoleGewähltenPlattenabstandNullable(cbAbluftAbstand) != HoleGewähltenPlattenabstandNullable(cbZuluftAbstand))
				{
					SetzePlattenabstandComboBox(cbZuluftAbstand, HoleGewähltenPlattenabstandNullable(cbAbluftAbstand));
				}
			}
			else
			{
				if (IstPlattenabstandGewählt(cbAbluftAbstand))
				{
					// Without synchronisation, a spacing chosen on the exhaust side is still
					// copied to the supply side. The supply side can then be changed on its own
					// through its handler, which syncs only in synchronised mode.
					SetzePlattenabstandComboBox(cbZuluftAbstand, HoleGewähltenPlattenabstand(cbAbluftAbstand));
				}
			}

			int? abstandZuluftTyp = null;
			if (IstPlattenabstandGewählt(cbZuluftAbstand))
			{
				abstandZuluftTyp = HoleGewähltenPlattenabstandNullable(cbZuluftAbstand);
			}

			int? abstandAbluftTyp = null;
			if (IstPlattenabstandGewählt(cbAbluftAbstand))
			{
				abstandAbluftTyp = HoleGewähltenPlattenabstandNullable(cbAbluftAbstand);
			}
			UIUtilities.FülleComboBox(cbKantenlänge, PlattentauscherUtilities.HoleKantenAsString(m_Fall1Tauscher, abstandZuluftTyp, abstandAbluftTyp), false);

			cbAbluftAbstand.SelectedValueChanged += cbAbluftAbstand_SelectedValueChanged;
			cbZuluftAbstand.SelectedValueChanged += cbZuluftAbstand_SelectedValueChanged;

			// Choosing a spacing by hand makes the customer base type from a type search no longer
			// apply, so its label is hidden.
			SetzeTypBezeichnung();
			LöscheGrundTyp();
			ProdukteigenschaftenGeändert();
		}

		// Plattenabstände in Synchronität bringen.
		// Falls eine synchrone Auswahl nicht möglich ist, das letzte Element entfernen.
		// (Z.B wenn ich abluftseitig 12 wähle und zuluftseitig auch, aber eine Kombination
		// 12-n nicht existiert)
		private void cbZuluftAbstand_SelectedValueChanged(object sender, EventArgs e)
		{
			// Unlike the exhaust handler, the supply side copies its value across only in
			// synchronised mode. Otherwise the exhaust choice is left alone.
			if (m_Context.InApplyTexts || m_Context.InLoading)
			{
				return;
			}

			cbZuluftAbstand.SelectedValueChanged -= cbZuluftAbstand_SelectedValueChanged;
			cbAbluftAbstand.SelectedValueChanged -= cbAbluftAbstand_SelectedValueChanged;
			
			if (PlattenAbständeSynchronisieren())
			{
				if(HoleGewähltenPlattenabstandNullable(cbAbluftAbstand) != HoleGewähltenPlattenabstandNullable(cbZuluftAbstand))
				{
					SetzePlattenabstandComboBox(cbAbluftAbstand, HoleGewähltenPlattenabstandNullable(cbZuluftAbstand));
				}
			}

			int? abstandZuluftTyp = null;
			if (IstPlattenabstandGewählt(cbZuluftAbstand))
			{
				abstandZuluftTyp = HoleGewähltenPlattenabstand(cbZuluftAbstand);
			}

			int? abstandAbluftTyp = null;
			if (IstPlattenabstandGewählt(cbAbluftAbstand))
			{
				abstandAbluftTyp = HoleGewähltenPlattenabstand(cbAbluftAbstand);
			}
			UIUtilities.FülleComboBox(cbKantenlänge, PlattentauscherUtilities.HoleKantenAsString(m_Fall1Tauscher, abstandZuluftTyp, abstandAbluftTyp), false);

			cbZuluftAbstand.SelectedValueChanged += cbZuluftAbstand_SelectedValueChanged;
			cbAbluftAbstand.SelectedValueChanged += cbAbluftAbstand_SelectedValueChanged;

			SetzeTypBezeichnung();
			LöscheGrundTyp();
			ProdukteigenschaftenGeändert();
		}

		/// <summary>
		/// For plastic and Vapobloc blocks, the possible spacings depend on the edge length, so
		/// both spacing lists are rebuilt for the new edge; an empty text passes null. Other blocks
		/// keep their lists. The handler is detached while doing this.
		/// </summary>
		private void cbKantenlänge_SelectedValueChanged(object sender, EventArgs e)
		{
			if (m_Context.InApplyTexts)
			{
				return;
			}

			cbKantenlänge.SelectedValueChanged -= cbKantenlänge_SelectedValueChanged;
			if (PlattentauscherTypen.IstKunststoffBlock(m_Fall1Tauscher.Blockmaterial) 
				|| PlattentauscherTypen.IstVapoblocBlock(m_Fall1Tauscher.Blockmaterial))
			{
				int? kante = null;
				if (!string.IsNullOrEmpty(cbKantenlänge.Text))
				{
					kante = GetInt32FromString(cbKantenlänge.Text);
				}

				UIUtilities.FülleComboBox(cbZuluftAbstand, HolePlattenabstandEinträge(m_Fall1Tauscher, kante), false);
				UIUtilities.FülleComboBox(cbAbluftAbstand, HolePlattenabstandEinträge(m_Fall1Tauscher, kante), false);
			}

			cbKantenlänge.SelectedValueChanged += cbKantenlänge_SelectedValueChanged;

			SetzeTypBezeichnung();
			LöscheGrundTyp();
			AktualisiereBypassBeschreibung();
			ProdukteigenschaftenGeändert();
		}

		/// <summary>
		/// The weight text is reformatted for the new units. The sealant combo is refreshed with
		/// its handler detached, so the refresh does not write the model or start a calculation.
		/// </summary>
		void m_LocalUnitSystemManager_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			AktualisiereGewicht();

			// Hack: Dichtstoffe speziell behandeln, wegen der möglichen Kurzansicht.
			cbDichtstoff.SelectedValueChanged -= cbDichtstoff_SelectedValueChanged;
			UIUtilities.RefreshComboBox(cbDichtstoff);
			cbDichtstoff.SelectedValueChanged += cbDichtstoff_SelectedValueChanged;
		}

		/// <summary>
		/// The width is written to both models unless loading, and an entered bypass length is
		/// clamped to the new width in KorrigiereBypass.
		/// </summary>
		private void txtBreite_ValueChanged(object sender, EventArgs e)
		{
			ErgebnisLöschen(Fall.undef);
			if (!m_Context.InLoading)
			{
				m_Fall1Tauscher.Width = txtBreite.Value;
				m_Fall2Tauscher.Width = txtBreite.Value;
				KorrigiereBypass();
			}
			
			ProdukteigenschaftenGeändert();
			AktualisiereTypSuchenButton();
		}

		/// <summary>
		/// Gives an extended message only for Softcool products whose limits differ from the
		/// defaults, which means the cooling-mode limits from case 2 are active. Below the minimum
		/// it asks for less volume, above the maximum for more. Null means no extended text.
		/// </summary>
		private string txtBreite_ExtendedErrorMessageEvent(object sender, double inputValue)
		{
			if (m_Fall1Tauscher.IstSoftcoolProdukt)
			{
				if (txtBreite.MinValue != m_StandardMinBreite || txtBreite.MaxValue != m_StandardMaxBreite)
				{
					//Es liegt ein Werte ausserhalb des zulässigen Bereich vor.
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

		#endregion // Events

		#region Hilfsmethoden

		#region AktualisiereAbmessungen()

		/// <summary>
		/// Shows the results of the exchanger chosen by HoleTauscherFürErgebnisse. The display
		/// price uses "---" when none is available. If prices are selectable, a second price
		/// follows in brackets when it is not empty and differs, for example "1200 (1100)". Series
		/// connection adds a per-piece suffix unless the price is "---".
		/// </summary>
		private void AktualisiereAbmessungen()
		{
			HE tauscher = HoleTauscherFürErgebnisse();

			abmessungenControl1.AktualisiereAbmessungen(tauscher);

			if (tauscher.HatLösung)
			{
				Lösung lösung = tauscher.Lösung;
				groupBoxAbmessungen.Text = PlattentauscherUtilities.HoleAnzeigeTyp(tauscher);

				AktualisiereGewicht();

				String normalVerkaufspreisDisplay;
				String listenverkaufspreisDisplay;
				PlattentauscherUtilities.HolePreis(tauscher, lösung, false, "---", out normalVerkaufspreisDisplay, out listenverkaufspreisDisplay);
				string normalVerkaufpreis = null;
				if (AllgemeineParameter.PreiseWählbar)
				{
					PlattentauscherUtilities.HolePreis(tauscher, lösung, true, null, out normalVerkaufpreis, out listenverkaufspreisDisplay);

				}
				if (normalVerkaufpreis == normalVerkaufspreisDisplay || string.IsNullOrEmpty(normalVerkaufpreis))
				{
					txtPreis.Text = normalVerkaufspreisDisplay;
				}
				else
				{
					txtPreis.Text = normalVerkaufspreisDisplay + " (" + normalVerkaufpreis + ")";
				}

				if (tauscher.ZweiTauscherImGegensinn && txtPreis.Text != "---")
				{
					txtPreis.Text += " " + TextService.Get("Allgemein.Ausdruck.ProStück");
				}
			}
			else
			{
				groupBoxAbmessungen.Text = TextService.Get("frmMain.groupBoxAbmessungen.Text");

				txtGewicht.Text = "";
				txtPreis.Text = "";
			}

			// Secondary dimensions are shown for flange housings with a non-plastic block and for
			// every Softcool product.
			if ((tauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Anflanschtyp &&
				!PlattentauscherTypen.IstKunststoffBlock(tauscher.Blockmaterial))
				|| tauscher.IstSoftcoolProdukt)
			{
				nebenmasseControl1.Visible = true;
				nebenmasseControl1.AktualisiereAbmessungen(tauscher);
			}
			else
			{
				nebenmasseControl1.Visible = false;
			}

			// The layout runs after the visibility switch, because the picture's left edge depends
			// on whether the secondary dimensions are shown.
			LayoutTauscherBildControl();
			Image planZeichnung = null;
			planZeichnung = PlattentauscherUtilities.HoleTauscherBild(tauscher);

			tauscherBildControl.AktualisiereBild(planZeichnung);

			AktualisiereBreiteGeteilt(tauscher);
		}

		/// <summary>
		/// Evbeto users also see a second weight in brackets when it is not empty and differs from
		/// the display weight. Without a solution the text is cleared.
		/// </summary>
		private void AktualisiereGewicht()
		{
			HE tauscher = HoleTauscherFürErgebnisse();

			if (tauscher.HatLösung)
			{
				String normalGewichtDisplay = PlattentauscherUtilities.HoleGewicht(m_UnitSystemManager, tauscher, tauscher.Lösung, false, "---");
				string normalGewicht = null;
				if (AllgemeineParameter.IstEvbetoBenutzer())
				{
					normalGewicht = PlattentauscherUtilities.HoleGewicht(m_UnitSystemManager, tauscher, tauscher.Lösung, true, null);
				}
				if (normalGewicht == normalGewichtDisplay || string.IsNullOrEmpty(normalGewicht))
				{
					txtGewicht.Text = normalGewichtDisplay;
				}
				else
				{
					txtGewicht.Text = normalGewichtDisplay + " (" + normalGewicht + ")";
				}
			}
			else
			{
				txtGewicht.Text = null;
			}

			
		}

		/// <summary>
		/// When the solution requires splitting, the box is forced on and disabled with its handler
		/// detached. The model's flag is therefore not written here. Otherwise the box mirrors the
		/// model and is disabled only for a central bypass without sheet metal.
		/// </summary>
		private void AktualisiereBreiteGeteilt(HE tauscher)
		{
			if (tauscher.HatLösung && tauscher.TeilungNotwendig)
			{
				chkBreiteGeteilt.CheckedChanged -= chkBreiteGeteilt_CheckedChanged;
				chkBreiteGeteilt.Checked = true;
				chkBreiteGeteilt.Enabled = false;
				chkBreiteGeteilt.CheckedChanged += chkBreiteGeteilt_CheckedChanged;
			}
			else
			{
				if (m_Fall1Tauscher.MitBypass && m_Fall1Tauscher.BypassMitte && m_Fall1Tauscher.BypassOhneBlech)
				{
					chkBreiteGeteilt.Enabled = false;
				}
				else
				{
					chkBreiteGeteilt.Enabled = true;
				}

				chkBreiteGeteilt.CheckedChanged -= chkBreiteGeteilt_CheckedChanged;
				chkBreiteGeteilt.Checked = tauscher.BreiteGeteilt;
				chkBreiteGeteilt.CheckedChanged += chkBreiteGeteilt_CheckedChanged;
			}
		}

		/// <summary>
		/// Softcool forces AN and Vapobloc forces CA, and both hide the series choice. Otherwise
		/// hydrophilic aluminium forces AN, aluminium and epoxy aluminium allow a choice, and every
		/// other block forces CA. Setting Checked runs the series handler, which writes the models
		/// unless loading.
		/// </summary>
		private void AktualisiereANBaureihe()
		{
			if(m_Fall1Tauscher.IstSoftcoolProdukt || m_Fall1Tauscher.IstVapoblocProdukt)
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
			}
			else
			{
				PlattentauscherTypen.Blockmaterial blockmaterial = ((BlockMaterialEintrag)cbBlockMaterial.SelectedItem).TypedValue;

				if (blockmaterial == PlattentauscherTypen.Blockmaterial.AluminiumHydrophil)
				{
					// Ist immer Anflanschtyp.
					optAN.Checked = true;
					optCA.Checked = !optAN.Checked;

					optAN.Enabled = false;
					optCA.Enabled = false;
				}
				else if (blockmaterial == PlattentauscherTypen.Blockmaterial.Aluminium
						|| blockmaterial == PlattentauscherTypen.Blockmaterial.AluminiumEpoxy)
				{
					optAN.Enabled = true;
					optCA.Enabled = true;
				}
				else
				{
					optAN.Checked = false;
					optCA.Checked = !optAN.Checked;

					optAN.Enabled = false;
					optCA.Enabled = false;
				}
			}
		}

		/// <summary>
		/// Plastic blocks, Vapobloc and Softcool get the sealant entry with value 0 and a locked
		/// combo. Other blocks leave the current selection and unlock it.
		/// </summary>
		private void AktualisiereDichtstoff()
		{
			PlattentauscherTypen.Blockmaterial blockmaterial = ((BlockMaterialEintrag)cbBlockMaterial.SelectedItem).TypedValue;
			if (PlattentauscherTypen.IstKunststoffBlock(blockmaterial) 
				|| m_Fall1Tauscher.IstVapoblocProdukt||m_Fall1Tauscher.IstSoftcoolProdukt)
			{
				ComboBoxEintrag item = UIUtilities.SucheComboBoxEintrag(cbDichtstoff, 0);
				cbDichtstoff.SelectedItem = item;
				cbDichtstoff.Enabled = false;
			}
			else
			{
				cbDichtstoff.Enabled = true;
			}
		}

		/// <summary>
		/// The text comes from the Fall1 model only, so it reflects the bypass set for both cases.
		/// </summary>
		private void AktualisiereBypassBeschreibung()
		{
			txtBypassBeschreibung.Text = PlattentauscherUtilities.HoleBypassBeschreibung(m_Fall1Tauscher, m_UnitSystemManager);
		}

		#endregion

		private void ErgebnisLöschen(Fall fall)
		{
		}

		/// <summary>
		/// Merges calculation requests. The first request stores its case, sets the flag and,
		/// unless synchronous, posts WerteBerechnenDelayed with BeginInvoke. A later request for
		/// another case before that call runs changes the case to undef, so both are calculated.
		/// Without a handle, and when not synchronous, nothing happens.
		/// </summary>
		private void WerteBerechnen(Fall fall, bool synchron)
		{
			if (synchron || IsHandleCreated)
			{
				if (m_BerechnungAbgelegt)
				{
					if (fall != m_FallDelayed)
					{
						m_FallDelayed = Fall.undef;
					}
				}
				else
				{
					m_FallDelayed = fall;
					m_BerechnungAbgelegt = true;

					if (!synchron)
					{
						BeginInvoke(new ThreadStart(WerteBerechnenDelayed));
					}
				}

				// A synchronous call runs at once and clears the flag, so a call posted earlier
				// finds nothing to do when it arrives.
				if (synchron)
				{
					WerteBerechnenDelayed();
				}
			}
		}

		/// <summary>
		/// Case 1 is calculated for undef or Fall1. Case 2 is calculated for undef or Fall2, and
		/// also when a bypass without an entered length exists, because its width comes from case
		/// 1. The type is compared before and after, so hosts hear about a new type chosen by the
		/// calculation.
		/// </summary>
		private void WerteBerechnenDelayed()
		{
			if (!m_BerechnungAbgelegt)
			{
				return;
			}

			try
			{
				string typVorher = HoleTyp();
				switch (m_FallDelayed)
				{
					case Fall.undef:
					case Fall.Fall1:
						BerechneTauscher(Fall.Fall1);
						break;
				}

				bool bypassbreitefehlt = m_Fall1Tauscher.MitBypass && !m_Fall1Tauscher.BypasslängeErfasst;
				// bypassbreitefehlt is read before case 1 runs, and bypassbreitefehltJetzt after
				// it; the width is copied only when case 1 succeeded.
				if(m_FallDelayed == Fall.undef || m_FallDelayed == Fall.Fall2 || bypassbreitefehlt)
				{
					bool bypassbreitefehltJetzt = IstFall1Erfolgreich && m_Fall1Tauscher.MitBypass && !m_Fall1Tauscher.BypasslängeErfasst;
					if (bypassbreitefehltJetzt)
					{
						// Prüfung für Bypassbreite übernehmen.
						m_Fall2Tauscher.ErfassteBypasslänge = m_Fall1Tauscher.Bypassbreite;
						m_Fall2Tauscher.BypasslängeErfasst = true;
						m_Fall2Tauscher.IstBypassbreiteÜbernommenVonFall1 = true;
					}
					BerechneTauscher(Fall.Fall2);
					if (bypassbreitefehltJetzt)
					{
						// Prüfung für Bypassbreite übernehmen zurücksetzen.
						m_Fall2Tauscher.ErfassteBypasslänge = 0;
						m_Fall2Tauscher.BypasslängeErfasst = false;
						m_Fall2Tauscher.IstBypassbreiteÜbernommenVonFall1 = false;
					}
				}

				AktualisiereAbmessungen();
				AktualisiereTypSuchenButton();

				if (typVorher != HoleTyp())
				{
					OnProduktEigenschaftenChanged();
				}
			}
			finally
			{
				// Cleared even when a calculation throws, so the next request is not swallowed by
				// the merge logic.
				m_BerechnungAbgelegt = false;
			}
		}

		/// <summary>
		/// Prefers the solution of case 1 and falls back to case 2. The result is null when neither
		/// has a solution.
		/// </summary>
		private string HoleTyp()
		{
			Lösung lösung = null;
			if (m_Fall1Tauscher.HatLösung)
			{
				lösung = m_Fall1Tauscher.Lösung;
			}
			else if (m_Fall2Tauscher.HatLösung)
			{
				lösung = m_Fall2Tauscher.Lösung;
			}
			if(lösung!=null)
			{
				return lösung.Type;
			}
			return null;
		}

		#region SetzeIstErfolgreich(bool erfolgreich)

		// <summary>
		// Setzt den Fehler Cache und das Flag "IstErfolgreich".
		// </summary>
		private void SetzeIstErfolgreich(Fall fall, bool erfolgreich)
		{
			// The flag changes and its event fires only on an actual transition. Repeated results
			// with the same outcome stay silent.
			if (fall == Fall.Fall1)
			{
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
		#endregion  // SetzeIstErfolgreich()

		#region BerechneTauscher()

		// <summary>
		// Berechnet einen einzelnen Tauscher und detektiert eventuell auftretende Meldungen.
		// </summary>
		private bool BerechneTauscher(Fall fall)
		{
			// Clears the previous solutions and derived fields, then looks for missing inputs,
			// asking the context first and this control second. Without missing inputs it
			// calculates; a WinpolyException becomes the error message. It then stores the error
			// and success flag and raises ErgebnisseChanged whatever the outcome.
			HE tauscher;
			if (fall == Fall.Fall1)
			{
				tauscher = m_Fall1Tauscher;
			}
			else
			{
				tauscher = m_Fall2Tauscher;
			}
			
			FehlerMeldung fehlerMeldung = null;
			bool werteBerechnet = false;
			tauscher.Lösungen.Clear();
			tauscher.IstMinMaxSoftcoolBreiteBerechnet = false;
			tauscher.InternalProduktTyp = null;
			tauscher.kanteFOL = 0;
			tauscher.kanteAUL = 0;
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
					PlattentauscherBerechnungen.Berechnen(tauscher, null);
					// Only case 2 in Softcool cooling mode narrows the width limits. Otherwise the
					// defaults come back, unless case 2 succeeded earlier and its limits are still
					// meant to apply.
					if (tauscher == m_Fall2Tauscher && tauscher.HatLösung && tauscher.IstSoftcoolKühlBetrieb)
					{
						SetzeMinMaxTauscherBreite(m_Fall2Tauscher);
					}
					else if (!IstFall2Erfolgreich)
					{
						txtBreite.MinValue = m_StandardMinBreite;
						txtBreite.MaxValue = m_StandardMaxBreite;
					}

					werteBerechnet = tauscher.HatLösung;
				}
				catch (WinpolyException e)
				{
					fehlerMeldung = new FehlerMeldung(e);
					// A failed cooling calculation can still have computed the width limits, and
					// then they are applied so the error text for the width can use them.
					if (tauscher == m_Fall2Tauscher && tauscher.IstMinMaxSoftcoolBreiteBerechnet && tauscher.IstSoftcoolKühlBetrieb)
					{
						SetzeMinMaxTauscherBreite(m_Fall2Tauscher);
					}
					else if (!IstFall2Erfolgreich)
					{
						txtBreite.MinValue = m_StandardMinBreite;
						txtBreite.MaxValue = m_StandardMaxBreite;
					}
				}

				// A calculation that throws nothing but yields no solution still gets a generic
				// message, so a failed case never reports a null error.
				if (!werteBerechnet && fehlerMeldung == null) // Fallback
				{
					fehlerMeldung = new FehlerMeldung("Accubloc.Meldungen.BerechnungNichtMöglich");
				}

				if (werteBerechnet && m_Context != null)
				{
					// A successful result is read back into the context's product using the
					// context's exchanger for the same case.
					m_Context.Produkt.LeseTauscherParameter(fall, fall == Fall.Fall1 ? m_Context.Fall1Tauscher : m_Context.Fall2Tauscher, false);
				}
			}
			else if (tauscher == m_Fall2Tauscher && tauscher.IstSoftcoolKühlBetrieb)
			{
				txtBreite.MinValue = m_StandardMinBreite;
				txtBreite.MaxValue = m_StandardMaxBreite;
			}

			SetzeFehlerMeldung(fall, fehlerMeldung);
			SetzeIstErfolgreich(fall, werteBerechnet);
			if (ErgebnisseChanged != null)
			{
				ErgebnisseChanged(this, new ErgebnisseChangedEventArgs(fall));
			}

			return werteBerechnet;
		}

		#endregion  // BerechneTauscher()


		private void SetzeFehlerMeldung(Fall fall, FehlerMeldung fehlerMeldung)
		{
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
			txtBreite.MinValue = softCoolKühlbetriebTauscher.MinSoftcoolBreite;
			txtBreite.MaxValue = softCoolKühlbetriebTauscher.MaxSoftcoolBreite;
		}

		/// <summary>
		/// The checks run in a fixed order and the first gap wins: width, type, block, housing,
		/// arrangement, then edge and both spacings. The last three report the same missing-type
		/// message.
		/// </summary>
		private FehlerMeldung HoleFehlendeEingabeMeldung()
		{
			string meldungsId = null;
			if (!txtBreite.IsValid)
			{
				meldungsId = "Plattentauscher.Meldungen.BreiteNichtVorhanden";
			}
			else if (string.IsNullOrEmpty(m_Fall1Tauscher.Evbetotyp))
			{
				meldungsId = "Plattentauscher.Meldungen.TypNichtVorhanden";
			}
			else if (cbBlockMaterial.SelectedIndex < 0)
			{
				meldungsId = "Plattentauscher.Meldungen.BlockMaterialNichtVorhanden";
			}
			else if (cbGehäuseMaterial.SelectedIndex < 0)
			{
				meldungsId = "Plattentauscher.Meldungen.GehäuseNichtVorhanden";
			}
			else if (cbPlattenanordnung.SelectedIndex < 0)
			{
				meldungsId = "Plattentauscher.Meldungen.PlattenanordnungNichtVorhanden";
			}
			else if (cbKantenlänge.SelectedIndex < 0)
			{
				meldungsId = "Plattentauscher.Meldungen.TypNichtVorhanden";
			}
			else if (cbZuluftAbstand.SelectedIndex < 0)
			{
				meldungsId = "Plattentauscher.Meldungen.TypNichtVorhanden";
			}
			else if (cbAbluftAbstand.SelectedIndex < 0)
			{
				meldungsId = "Plattentauscher.Meldungen.TypNichtVorhanden";
			}

			if (string.IsNullOrEmpty(meldungsId))
			{
				return null;
			}

			return new FehlerMeldung(meldungsId);
		}

		/// <summary>
		/// Clamps an entered bypass length between the minimum for its flags and the width minus
		/// 130. For example, width 1000 and length 900 with a minimum of 300 gives 870. The maximum
		/// is applied last, so for width 300 and minimum 250 the result is 170. Any change triggers
		/// a new bypass text and a recalculation.
		/// </summary>
		private void KorrigiereBypass()
		{
			bool korrigiert = false;
			if (m_Fall1Tauscher.BypasslängeErfasst)
			{
				double minBreite = PlattentauscherBerechnungen.HoleMinBypassBreite(!m_Fall1Tauscher.BypassOhneKlappe,
					m_Fall1Tauscher.BypassMitte, m_Fall1Tauscher.Blockmaterial, BypassTypen.BypasslängeTyp.Erfasst, false);
				double maxBreite = m_Fall1Tauscher.Width - 130;

				double breite = m_Fall1Tauscher.ErfassteBypasslänge;
				double neueBreite = m_Fall1Tauscher.ErfassteBypasslänge;
				if (neueBreite < minBreite)
				{
					neueBreite = minBreite;
				}
				if (neueBreite > maxBreite)
				{
					neueBreite = maxBreite;
				}

				m_Fall1Tauscher.ErfassteBypasslänge = neueBreite;
				m_Fall2Tauscher.ErfassteBypasslänge = neueBreite;

				m_Fall1Tauscher.Bypassbreite = neueBreite;
				m_Fall2Tauscher.Bypassbreite = m_Fall1Tauscher.Bypassbreite;

				if (neueBreite != breite)
				{
					korrigiert = true;
				}
			}

			// Flange housings with a non-plastic block need a flap, whose material defaults to
			// aluminium; flange housings of any block drop the recirculation flap and the
			// sheet-free bypass.
			if (m_Fall1Tauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Anflanschtyp)
			{
				if (!PlattentauscherTypen.IstKunststoffBlock(m_Fall1Tauscher.Blockmaterial))
				{
					if (m_Fall1Tauscher.BypassOhneKlappe)
					{
						m_Fall1Tauscher.BypassOhneKlappe = false;
						m_Fall2Tauscher.BypassOhneKlappe = m_Fall1Tauscher.BypassOhneKlappe;
						korrigiert = true;
					}

					if (m_Fall1Tauscher.BypassKlappenmaterial == BypassTypen.BypassKlappenmaterial.undef)
					{
						m_Fall1Tauscher.BypassKlappenmaterial = BypassTypen.BypassKlappenmaterial.Alu;
						m_Fall2Tauscher.BypassKlappenmaterial = m_Fall1Tauscher.BypassKlappenmaterial;
						korrigiert = true;
					}
	
				}
				
				if (m_Fall1Tauscher.MitUmluftklappe)
				{
					m_Fall1Tauscher.MitUmluftklappe = false;
					m_Fall2Tauscher.MitUmluftklappe = m_Fall1Tauscher.MitUmluftklappe;
					korrigiert = true;
				}

				if (m_Fall1Tauscher.BypassOhneBlech)
				{
					m_Fall1Tauscher.BypassOhneBlech = false;
					m_Fall2Tauscher.BypassOhneBlech = m_Fall1Tauscher.BypassOhneBlech;
					korrigiert = true;
				}
			}

			// A central bypass without sheet metal is removed entirely when the width is split.
			// This matches the split-width box being locked for that combination.
			if (m_Fall1Tauscher.BreiteGeteilt && m_Fall1Tauscher.MitBypass && m_Fall1Tauscher.BypassMitte && m_Fall1Tauscher.BypassOhneBlech)
			{
				m_Fall1Tauscher.BypassTyp = BypassTypen.BypassTyp.OhneBypass;
				m_Fall2Tauscher.BypassTyp = m_Fall1Tauscher.BypassTyp;
				korrigiert = true;
			}

			// Callers also request a recalculation after this, and WerteBerechnen merges the two
			// requests into one.
			if (korrigiert)
			{
				AktualisiereBypassBeschreibung();
				ProdukteigenschaftenGeändert();
			}
		}

		/// <summary>
		/// Refills both spacing lists with every spacing for the model (edge null), with their
		/// handlers detached so the refill does not re-sync or rename the type. The edge list is
		/// then rebuilt from whatever spacings are still selected.
		/// </summary>
		private void AktualsiereTypComboBoxes()
		{
			cbAbluftAbstand.SelectedValueChanged -= cbAbluftAbstand_SelectedValueChanged;
			cbZuluftAbstand.SelectedValueChanged -= cbZuluftAbstand_SelectedValueChanged;

			UIUtilities.FülleComboBox(cbZuluftAbstand, HolePlattenabstandEinträge(m_Fall1Tauscher, null), false);
			UIUtilities.FülleComboBox(cbAbluftAbstand, HolePlattenabstandEinträge(m_Fall1Tauscher, null), false);

			cbAbluftAbstand.SelectedValueChanged += cbAbluftAbstand_SelectedValueChanged;
			cbZuluftAbstand.SelectedValueChanged += cbZuluftAbstand_SelectedValueChanged;

			int? abstandAbluftTyp = null;
			if (IstPlattenabstandGewählt(cbAbluftAbstand))
			{
				abstandAbluftTyp = HoleGewähltenPlattenabstand(cbAbluftAbstand);
			}

			int? abstandZuluftTyp = null;
			if (IstPlattenabstandGewählt(cbZuluftAbstand))
			{
				abstandZuluftTyp = HoleGewähltenPlattenabstand(cbZuluftAbstand);
			}

			// Argument order here is zuluft, abluft, as in the spacing handlers.
			UIUtilities.FülleComboBox(cbKantenlänge, PlattentauscherUtilities.HoleKantenAsString(m_Fall1Tauscher, abstandZuluftTyp, abstandAbluftTyp), false);
		}

		/// <summary>
		/// Uses the current culture and throws FormatException for non-numeric text, which is why
		/// the caller skips empty text.
		/// </summary>
		private int GetInt32FromString(string p)
		{
			return Convert.ToInt32(p);
		}

		#region Ausfüllung von ComboBoxes (Aufbau- und Typenschlüssel)

		/// <summary>
		/// Vapobloc offers only polymer aluminium, Softcool only hydrophilic aluminium, and other
		/// products offer six materials.
		/// </summary>
		private List<BlockMaterialEintrag> HoleBlockMaterialEinträge()
		{
			List<BlockMaterialEintrag> einträge = new List<BlockMaterialEintrag>();

			if (!m_Fall1Tauscher.IstVapoblocProdukt)
			{
				if(!m_Fall1Tauscher.IstSoftcoolProdukt)
				{
					einträge.Add(new BlockMaterialEintrag("Plattentauscher.BlockMaterial.Alu", PlattentauscherTypen.Blockmaterial.Aluminium));
					einträge.Add(new BlockMaterialEintrag("Plattentauscher.BlockMaterial.AluEp", PlattentauscherTypen.Blockmaterial.AluminiumEpoxy));
					einträge.Add(new BlockMaterialEintrag("Plattentauscher.BlockMaterial.Edelstahl", PlattentauscherTypen.Blockmaterial.Edelstahl));
					einträge.Add(new BlockMaterialEintrag("Plattentauscher.BlockMaterial.PP", PlattentauscherTypen.Blockmaterial.PP));
					einträge.Add(new BlockMaterialEintrag("Plattentauscher.BlockMaterial.PVC", PlattentauscherTypen.Blockmaterial.PVC));
				}

				einträge.Add(new BlockMaterialEintrag("Plattentauscher.BlockMaterial.AluHydrophil", PlattentauscherTypen.Blockmaterial.AluminiumHydrophil));
			}
			else
			{
				einträge.Add(new BlockMaterialEintrag("Plattentauscher.BlockMaterial.PolymerAlu", PlattentauscherTypen.Blockmaterial.PolymerAlu));
			}

			return einträge;
		}

		/// <summary>
		/// Softcool products get only the built-in housing; the others can also choose the flange
		/// type.
		/// </summary>
		private List<GehäuseTypEintrag> HoleGehäuseTypEinträge()
		{
			List<GehäuseTypEintrag> einträge = new List<GehäuseTypEintrag>();

			einträge.Add(new GehäuseTypEintrag("Plattentauscher.Gehäusetyp.Einbautyp", PlattentauscherTypen.Gehäusetyp.Einbautyp));
			if(!m_Fall1Tauscher.IstSoftcoolProdukt)
			{
				einträge.Add(new GehäuseTypEintrag("Plattentauscher.Gehäusetyp.Anflanschtyp", PlattentauscherTypen.Gehäusetyp.Anflanschtyp));
			}

			return einträge;
		}

		/// <summary>
		/// The four sealants share the unit manager so their labels can be reformatted when units
		/// change.
		/// </summary>
		private List<DichtstoffEintrag> HoleDichtstoffEinträge()
		{
			List<DichtstoffEintrag> einträge = new List<DichtstoffEintrag>();

			einträge.Add(new DichtstoffEintrag(PlattentauscherTypen.Dichtstoff.PUDichtstoff, m_UnitSystemManager));
			einträge.Add(new DichtstoffEintrag(PlattentauscherTypen.Dichtstoff.SilikonDichtstoff, m_UnitSystemManager));
			einträge.Add(new DichtstoffEintrag(PlattentauscherTypen.Dichtstoff.LoesungsmittelhaltigerDichtstoff, m_UnitSystemManager));
			einträge.Add(new DichtstoffEintrag(PlattentauscherTypen.Dichtstoff.KeramikDichtstoff, m_UnitSystemManager));

			return einträge;
		}

		private static List<SoftcoolBaufromEintrag> HoleBauformEinträge()
		{
			var einträge = new List<SoftcoolBaufromEintrag>();

			einträge.Add(new SoftcoolBaufromEintrag("Plattentauscher.Bauform.BauformA", PlattentauscherTypen.SoftcoolBauform.BauformA));
			einträge.Add(new SoftcoolBaufromEintrag("Plattentauscher.Bauform.BauformB", PlattentauscherTypen.SoftcoolBauform.BauformB));

			return einträge;
		}

		/// <summary>
		/// A material without a case keeps a null text id; the entry is still created.
		/// </summary>
		private static GehäuseMaterialEintrag HoleGehäuseMaterialEintrag(PlattentauscherTypen.Gehäusematerial gehäuseMaterial)
		{
			string textId = null;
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
				case PlattentauscherTypen.Gehäusematerial.PVC:
					textId = "Plattentauscher.GehäuseMaterial.PVC";
					break;
			}

			return new GehäuseMaterialEintrag(textId, gehäuseMaterial);
		}

		/// <summary>
		/// The allowed housing materials depend on the block material and on whether the product is
		/// Softcool.
		/// </summary>
		private List<GehäuseMaterialEintrag> HoleGehäuseMaterialEinträge(PlattentauscherTypen.Blockmaterial blockMaterial)
		{
			List<GehäuseMaterialEintrag> einträge = new List<GehäuseMaterialEintrag>();

			foreach (PlattentauscherTypen.Gehäusematerial selektion in
				PlattentauscherUtilities.HoleMöglicheGehäuseMaterialen(blockMaterial, m_Fall1Tauscher.IstSoftcoolProdukt))
			{
				einträge.Add(HoleGehäuseMaterialEintrag(selektion));
			}

			return einträge;
		}

		/// <summary>
		/// Liegend is offered only for non-plastic blocks on products that are neither Softcool nor
		/// Vapobloc; otherwise Stehend is the only entry.
		/// </summary>
		private List<PlattenanordnungEintrag> HolePlattenanordnungEinträge(PlattentauscherTypen.Blockmaterial blockMaterial)
		{
			List<PlattenanordnungEintrag> einträge = new List<PlattenanordnungEintrag>();

			einträge.Add(new PlattenanordnungEintrag("Plattentauscher.Plattenanordnung.Stehend", PlattentauscherTypen.Plattenanordnung.Stehend));
			if (!PlattentauscherTypen.IstKunststoffBlock(blockMaterial) 
				&& !m_Fall1Tauscher.IstSoftcoolProdukt&&!m_Fall1Tauscher.IstVapoblocProdukt)
			{
				einträge.Add(new PlattenanordnungEintrag("Plattentauscher.Plattenanordnung.Liegend", PlattentauscherTypen.Plattenanordnung.Liegend));
			}

			return einträge;
		}

		/// <summary>
		/// The blank entry comes first, followed by the spacings available for the model and the
		/// given edge length (null means any). Each spacing carries its millimetre width for the
		/// model's block material.
		/// </summary>
		private static List<PlattenabstandEintrag> HolePlattenabstandEinträge(HE tauscher, int? kante)
		{
			var einträge = new List<PlattenabstandEintrag>();

			einträge.Add(new PlattenabstandEintrag());
			List<int> abstände = PlattentauscherUtilities.HoleAbstände(tauscher, kante);
			foreach (int abstandTyp in abstände)
			{
				einträge.Add(new PlattenabstandEintrag(abstandTyp, PlattentauscherUtilities.HolePlattenabstandInMillimenter(abstandTyp, tauscher.Blockmaterial)));
			}
			return einträge;
		}

		#endregion

		#region Typenbezeichnung setzen

		/// <summary>
		/// Only hides the label; the Field1 value in the models is left unchanged.
		/// </summary>
		private void LöscheGrundTyp()
		{
			lblGrundtyp.Visible = false;
		}

		// <summary>
		// Setzt die Evbeto Typenbezeichnung.
		// </summary>
		private void SetzeTypBezeichnung()
		{
			// Builds the type from exhaust spacing, supply spacing and edge length. For example,
			// 6, 12 and "40" give "0612.40". If any part is missing the type becomes null, while
			// the individual fields are still passed on, with empty strings for the missing parts.
			// While loading, nothing is written.
			if(!m_Context.InLoading)
			{
				if (IstPlattenabstandGewählt(cbZuluftAbstand) && IstPlattenabstandGewählt(cbAbluftAbstand) && cbKantenlänge.Text != "")
				{
					m_Fall1Tauscher.Evbetotyp = HoleGewähltenPlattenabstandString(cbAbluftAbstand)
						+ HoleGewähltenPlattenabstandString(cbZuluftAbstand) + "." + cbKantenlänge.Text;
					m_Fall2Tauscher.Evbetotyp = m_Fall1Tauscher.Evbetotyp;
				}
				else
				{
					m_Fall1Tauscher.Evbetotyp = null;
					m_Fall2Tauscher.Evbetotyp = null;
				}

				m_Fall1Tauscher.SetzeEvbetoTypFelder(HoleGewähltenPlattenabstandString(cbAbluftAbstand),
					HoleGewähltenPlattenabstandString(cbZuluftAbstand), cbKantenlänge.Text);
				m_Fall2Tauscher.SetzeEvbetoTypFelder(HoleGewähltenPlattenabstandString(cbAbluftAbstand),
					HoleGewähltenPlattenabstandString(cbZuluftAbstand), cbKantenlänge.Text);
			}
		}
		
		#endregion

		/// <summary>
		/// Searching needs complete inputs in at least one case, and Softcool needs case 1. The
		/// dialog gets a copy from Clone of the complete case, preferring case 1, plus case 2 for
		/// Softcool. On OK it applies width, series connection, bypass length, spacings, edge
		/// length, series and the customer base type. Those control changes run their handlers, and
		/// the resulting recalculation requests are merged.
		/// </summary>
		private void StarteTypSuche()
		{
			bool horizontalTyp = null == m_Context.HoleFehlendeEingabeMeldung(Fall.Fall1);
			bool verticalTyp = null == m_Context.HoleFehlendeEingabeMeldung(Fall.Fall2);
			if (!horizontalTyp && !verticalTyp)
			{
				//Zumindest eine Fall muss mit den Eintrittswerten ausgefüllt werden.
				MessageBox.Show(TextService.Get("Plattentauscher.Meldungen.UngenügendEintrittsWerte"),
					"Winpoly.Net", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			if(m_Fall1Tauscher.IstSoftcoolProdukt && !horizontalTyp)
			{
				// die Eintrittwerte mussen angegeben werden
				MessageBox.Show(string.Format(TextService.Get("Plattentauscher.Meldungen.UngenügendEintrittsWerteBeiWRGBetrieb"), TextService.Get("Plattentauscher.Ausdruck.WRGBetrieb")),
					"Winpoly.Net", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			string titel = null;
			// For Softcool the title is set only when case 2 is incomplete; otherwise it stays
			// null.
			if (m_Fall1Tauscher.IstSoftcoolProdukt)
			{
				if (!verticalTyp)
				{
					titel = TextService.Get("Plattentauscher.Ausdruck.WRGBetrieb");
				}
			}
			else if (horizontalTyp)
			{
				titel = TextService.Get("Allgemein.Ausdruck.Fall1");
			}
			else
			{
				titel = TextService.Get("Allgemein.Ausdruck.Fall2");
			}

			HE horizontalTauscher = horizontalTyp ? m_Fall1Tauscher.Clone() : m_Fall2Tauscher.Clone();
			HE verticalTauscher = verticalTyp && m_Fall1Tauscher.IstSoftcoolProdukt ? m_Fall2Tauscher.Clone() : null;
			frmPlattentauscherTypSuche dialog = new frmPlattentauscherTypSuche(horizontalTauscher, m_Context,
				titel, m_UnitSystemManager, verticalTauscher);
			DialogResult result = dialog.ShowDialog(this);
			if (result == DialogResult.OK)
			{
				if (dialog.VerwendeteSuchEinstellungen != null
						&& !string.IsNullOrEmpty(dialog.GewählterEvbetoTyp))
				{
					// The default limits are restored before the new width is set, so the width
					// found by the search is not rejected by old cooling limits.
					txtBreite.MinValue = m_StandardMinBreite;
					txtBreite.MaxValue = m_StandardMaxBreite;

					// A search result must include a width; without one, NotSupportedException is
					// thrown before any model is changed.
					if (!dialog.VerwendeteSuchEinstellungen.Breite.HasValue)
					{
						throw new NotSupportedException();
					}
					m_Fall2Tauscher.Width = dialog.VerwendeteSuchEinstellungen.Breite.Value;
					m_Fall1Tauscher.Width = m_Fall2Tauscher.Width;
					txtBreite.Value = dialog.VerwendeteSuchEinstellungen.Breite.Value;
					m_Fall1Tauscher.ZweiTauscherImGegensinn = dialog.VerwendeteSuchEinstellungen.InSerieGeschaltet;
					m_Fall2Tauscher.ZweiTauscherImGegensinn = m_Fall1Tauscher.ZweiTauscherImGegensinn;
					chkGegensinn.Checked = m_Fall1Tauscher.ZweiTauscherImGegensinn;
					if (m_Fall1Tauscher.BypasslängeErfasst)
					{
						m_Fall1Tauscher.ErfassteBypasslänge = dialog.ErfassteBypassLänge;
						m_Fall2Tauscher.ErfassteBypasslänge = dialog.ErfassteBypassLänge;

						AktualisiereBypassBeschreibung();
					}

					string gewählterEvbetoTyp = dialog.GewählterEvbetoTyp;
					if (!string.IsNullOrEmpty(gewählterEvbetoTyp))
					{
						SetzePlattenabstandComboBox(cbAbluftAbstand, gewählterEvbetoTyp.Substring(0, 2));
						SetzePlattenabstandComboBox(cbZuluftAbstand, gewählterEvbetoTyp.Substring(2, 2));

						cbKantenlänge.Text = gewählterEvbetoTyp.Substring(5, 2);

						var baureihe = dialog.GewählteBaureihe;
						// The series from the search is applied only to aluminium blocks and only
						// when it is defined.
						if (baureihe != PlattentauscherTypen.Baureihe.undef && PlattentauscherTypen.IstAluminiumBlock(m_Fall1Tauscher.Blockmaterial))
						{
							optAN.Checked = (baureihe == PlattentauscherTypen.Baureihe.AN);
							optCA.Checked = !optAN.Checked;
						}
					}

					if (!string.IsNullOrEmpty(dialog.VerwendeteSuchEinstellungen.Kundentyp))
					{
						m_Fall1Tauscher.Field1 = dialog.VerwendeteSuchEinstellungen.Kundentyp;
						m_Fall2Tauscher.Field1 = m_Fall1Tauscher.Field1;
						lblGrundtyp.Text = dialog.VerwendeteSuchEinstellungen.Kundentyp;
						lblGrundtyp.Visible = true;
						
						// hier muss die Plattenanordung in die einzige mögliche Einstellung
						// geändert werden, falls die Geräte neben einander sind. Die Einstellung im Produkt
						// ist aber ggf sowo.
						if (!dialog.VerwendeteSuchEinstellungen.GeräteNebeneinander)
						{
							// Einstellung im Produkt kann dann auf stehend bleiben
							// da NUR stehend vom Datensatz her möglich ist.
							UIUtilities.SetzeComboBoxSelektion(cbPlattenanordnung, 0); // stehend
						}
						else
						{
							// Das Produkt muss umgestellt werden.
							UIUtilities.SetzeComboBoxSelektion(cbPlattenanordnung, 1); // liegend
						}
					}
					else
					{
						m_Fall1Tauscher.Field1 = null;
						m_Fall2Tauscher.Field1 = null;
						lblGrundtyp.Visible = false;
					}
					
					ProdukteigenschaftenGeändert();
				}
			}
		}

		/// <summary>
		/// Does nothing while loading. Otherwise it queues a calculation of both cases and tells
		/// the host at once, before the calculation has run.
		/// </summary>
		private void ProdukteigenschaftenGeändert()
		{
			if (m_Context.InLoading)
			{
				return;
			}
			
			WerteBerechnen(Fall.undef, false);

			OnProduktEigenschaftenChanged();
		}

		private void OnProduktEigenschaftenChanged()
		{
			if (ProduktEigenschaftenChanged != null)
			{
				ProduktEigenschaftenChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// The button stays enabled even without complete inputs, and StarteTypSuche checks them
		/// itself.
		/// </summary>
		private void AktualisiereTypSuchenButton()
		{
			buttonTypSuchen.Enabled = true;  // Der Fall1 wird für den Spezialfall (SR-WRG) auch gewollt mit fehlender Eingabe benutzt.
		}

		/// <summary>
		/// Plastic blocks, Liegend arrangement and Softcool force extra sealing on and lock it.
		/// Vapobloc forces it off and hides it. Otherwise the box is free and the model is not
		/// written here. Forcing Checked also runs the check box handler unless loading.
		/// </summary>
		private void KorrigiereZusätzlichGedichtet()
		{
			PlattentauscherTypen.Blockmaterial blockmaterial = ((BlockMaterialEintrag)cbBlockMaterial.SelectedItem).TypedValue; 
			PlattentauscherTypen.Plattenanordnung anordnung = ((PlattenanordnungEintrag)cbPlattenanordnung.SelectedItem).TypedValue;

			bool übernimmWert = true;
			bool zeigeCheckBox = true;
			if (PlattentauscherTypen.IstKunststoffBlock(blockmaterial) || anordnung == PlattentauscherTypen.Plattenanordnung.Liegend)
			{
				chkZusätzlichGedichtet.Checked = true;
				chkZusätzlichGedichtet.Enabled = false;
			}
			else if(PlattentauscherTypen.IstVapoblocBlock(blockmaterial))
			{
				chkZusätzlichGedichtet.Checked = false;
				chkZusätzlichGedichtet.Enabled = false;
				zeigeCheckBox = false;
			}
			else if (m_Fall1Tauscher.IstSoftcoolProdukt)
			{
				chkZusätzlichGedichtet.Checked = true;
				chkZusätzlichGedichtet.Enabled = false;
			}
			else
			{
				übernimmWert = false;
				chkZusätzlichGedichtet.Enabled = true;
			}
			chkZusätzlichGedichtet.Visible = zeigeCheckBox;
			if (übernimmWert)
			{
				m_Fall1Tauscher.ZusätzlichAbgedichtet = chkZusätzlichGedichtet.Checked;
				m_Fall2Tauscher.ZusätzlichAbgedichtet = m_Fall1Tauscher.ZusätzlichAbgedichtet;
			}
		}
		
		/// <summary>
		/// Fills the area from the secondary dimensions' top down to 4 px above the group's bottom,
		/// ending at the price box's right edge. At the designer sizes the width is 771 − 221 = 550
		/// while the secondary dimensions are hidden, and 771 − 328 = 443 from the weight box's
		/// left edge while they are visible.
		/// </summary>
		private void LayoutTauscherBildControl()
		{
			int top = nebenmasseControl1.Top;
			int right = txtPreis.Right;
			int bottom = groupBoxAbmessungen.ClientSize.Height - 4;
			int left = nebenmasseControl1.Left;
			
			if(nebenmasseControl1.Visible)
			{
				left = txtGewicht.Left;
			}
			
			tauscherBildControl.SetBounds(left, top + 2, right - left, bottom - top);
		}

		#region Statische Hilfsmethoden
		// Bei bestimmten Typen müssem der Zuluft- und Abluftabstand gleich sein.
		// Bei Kunststoffblockenm ist die Plattenstärke eigentlich überflüssig, da eine Kunststofffolie
		// zwischen den Platten liegt.
		// Beim T/1 gibt es nur diesen Typ, einmal 10er, einmal 12ner oder 6er.
		private bool PlattenAbständeSynchronisieren()
		{
			// Bei ANmit10 wird die Plattenabstand auch synchronisiert
			// wenn der Typ 10 ausgewählt ist, sonst ist die Aussazung für einen Sonderfall, wo das
			// Synchronisieren nicht erwünscht ist
			var abstandAbluft = HoleGewähltenPlattenabstandNullable(cbAbluftAbstand);
			var abstandZuluft = HoleGewähltenPlattenabstandNullable(cbZuluftAbstand);
			// True only with the special flag set, series AN, the normal subtype and a 10 on
			// either side. For example, exhaust 10 and supply 12 then sync, and exhaust 6 and
			// supply 12 do not.
			bool anMit10 = (PlattentauscherBerechnungen.ANmit10Spezial
				&& m_Fall1Tauscher.Baureihe == PlattentauscherTypen.Baureihe.AN
				&& m_Fall1Tauscher.UnterTyp == PlattentauscherTypen.UnterTyp.normal
				&& (abstandAbluft == 10 || abstandZuluft == 10));

			// Plastic, Vapobloc and Softcool sync in every case, whatever spacings are chosen.
			return PlattentauscherTypen.IstKunststoffBlock(m_Fall1Tauscher.Blockmaterial)
				 || anMit10 || PlattentauscherTypen.IstVapoblocBlock(m_Fall1Tauscher.Blockmaterial)||m_Fall1Tauscher.IstSoftcoolProdukt;
		}

		/// <summary>
		/// Case 2 is shown only when it alone has a solution; in every other situation case 1 is
		/// shown, even if it has no solution.
		/// </summary>
		private HE HoleTauscherFürErgebnisse()
		{
			if(m_Fall2Tauscher.HatLösung && !m_Fall1Tauscher.HatLösung)
			{
				return m_Fall2Tauscher;
			}
				
			return m_Fall1Tauscher;
		}

		#region Hilfsmethoden für die Plattenabstand-ComboBoxes

		/// <summary>
		/// False both for no selection and for the blank entry, so callers can call
		/// HoleGewähltenPlattenabstand safely afterwards.
		/// </summary>
		private static bool IstPlattenabstandGewählt(ComboBox comboBox)
		{
			var eintrag = (PlattenabstandEintrag)comboBox.SelectedItem;
			if (eintrag == null)
			{
				return false;
			}

			if (eintrag.NullableValue == null)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Expects a real spacing. A null selection gives a NullReferenceException, and the blank
		/// entry makes the int cast of a null value throw InvalidOperationException; callers check
		/// IstPlattenabstandGewählt first.
		/// </summary>
		private static int HoleGewähltenPlattenabstand(ComboBox comboBox)
		{
			var eintrag = (PlattenabstandEintrag)comboBox.SelectedItem;
			return (int)eintrag.NullableValue;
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

		/// <summary>
		/// Pads to two digits, so 6 becomes "06" and 12 stays "12"; no selection or the blank entry
		/// gives an empty string.
		/// </summary>
		private static string HoleGewähltenPlattenabstandString(ComboBox comboBox)
		{
			var eintrag = (PlattenabstandEintrag)comboBox.SelectedItem;
			if (eintrag == null)
			{
				return string.Empty;
			}

			var abstand = eintrag.NullableValue;
			if (abstand == null)
			{
				return string.Empty;
			}

			return ((int)abstand).ToString(CultureInfo.InvariantCulture).PadLeft(2, '0');
		}

		/// <summary>
		/// Parses with the invariant culture, so "06" selects spacing 6. Empty or unparsable text
		/// becomes null and selects the blank entry.
		/// </summary>
		private static void SetzePlattenabstandComboBox(ComboBox comboBox, string abstandTypString)
		{
			int? abstandTyp = null;

			int neueSelektion;
			if (!string.IsNullOrEmpty(abstandTypString)
				&& int.TryParse(abstandTypString, NumberStyles.Any, CultureInfo.InvariantCulture, out neueSelektion))
			{
				abstandTyp = neueSelektion;
			}

			SetzePlattenabstandComboBox(comboBox, abstandTyp);
		}

		/// <summary>
		/// Picks the first entry with an equal NullableValue, so null matches the blank entry. A
		/// value missing from the list leaves item null and clears the selection.
		/// </summary>
		private static void SetzePlattenabstandComboBox(ComboBox comboBox, int? abstandTyp)
		{
			PlattenabstandEintrag item = null;
			foreach (PlattenabstandEintrag eintrag in comboBox.Items)
			{
				if (eintrag.NullableValue == abstandTyp)
				{
					item = eintrag;
					break;
				}
			}

			comboBox.SelectedItem = item;
		}

		#endregion

		#endregion

		/// <summary>
		/// A change of special customer can change the available spacings, so both spacing lists
		/// and the edge length list are rebuilt.
		/// </summary>
		private void Spezialkunden_NotifyKundeGeändert(object sender, EventArgs e)
        {
            AktualsiereTypComboBoxes();
        }
		#endregion

		/// <summary>
		/// Starts with all case 1 messages and adds those from case 2 whose id is missing in case
		/// 1. For id 17 it keeps the message with the larger data value, so 5.0 in case 1 and 8.0
		/// in case 2 keep case 2. Data must be boxed doubles, otherwise the unboxing throws
		/// InvalidCastException.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1305:SpecifyIFormatProvider", MessageId = "System.Convert.ToString(System.Int32)")]
		public IEnumerable<Meldung> MeldungenVereinen(IEnumerable<Meldung> fall1Meldungen, IEnumerable<Meldung> fall2Meldungen)
		{
            if (fall1Meldungen == null)
            {
                throw new ArgumentNullException("fall1Meldungen");
            }

            if (fall2Meldungen == null)
            {
                throw new ArgumentNullException("fall2Meldungen");
            }

		    List<Meldung> verbundeneMeldungen = new List<Meldung>(fall1Meldungen);

            foreach (Meldung fall2Meldung in fall2Meldungen)
			{
				// The lookup searches the case 1 input rather than the merged list, so two case 2
				// messages with the same new id are both added.
				var fall1Meldung = fall1Meldungen.FirstOrDefault(a => a.MeldungsId == fall2Meldung.MeldungsId);
				if (fall1Meldung == null)
				{
                    verbundeneMeldungen.Add(fall2Meldung);
				}
				else if (fall2Meldung.MeldungsId == 17 /*MöglicheLeistung*/ && (double)fall1Meldung.Daten < (double)fall2Meldung.Daten)
				{
                    verbundeneMeldungen.Remove(fall1Meldung);
                    verbundeneMeldungen.Add(fall2Meldung);
				}
			}

			return verbundeneMeldungen;
		}

		#region Designer

		/// <summary>
		/// Designer layout of three stacked group boxes: construction at the top, type key below
		/// it, and dimensions with weight, price and picture at the bottom, anchored on all sides.
		/// The width box starts with the default limits from the constants.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBoxAbmessungen = new GroupBox();
			this.nebenmasseControl1 = new NebenmasseControl();
			this.abmessungenControl1 = new AbmessungenControl();
			this.tauscherBildControl = new TauscherBildControl();
			this.txtPreis = new TextBox();
			this.txtGewicht = new TextBox();
			this.lblGewicht = new Label();
			this.lblPreis = new Label();
			this.groupBoxTypenSchlüssel = new GroupBox();
			this.txtBreite = new NumberInputTextBox();
			this.optCA = new RadioButton();
			this.optAN = new RadioButton();
			this.lblGrundtyp = new Label();
			this.lblBreite = new NumberLabel();
			this.buttonTypSuchen = new Button();
			this.lblAbstandZuluft = new Label();
			this.cbZuluftAbstand = new ComboBox();
			this.lblAbstandAbluft = new Label();
			this.cbAbluftAbstand = new ComboBox();
			this.lblBaureihe = new Label();
			this.lblBauform = new Label();
			this.cbBauform = new ComboBox();
			this.cbKantenlänge = new ComboBox();
			this.lblKantenlänge = new Label();
			this.groupBoxAufbau = new GroupBox();
			this.txtBypassBeschreibung = new TextBox();
			this.chkBreiteGeteilt = new CheckBox();
			this.chkGegensinn = new CheckBox();
			this.buttonBypass = new Button();
			this.chkZusätzlichGedichtet = new CheckBox();
			this.cbPlattenanordnung = new ComboBox();
			this.cbGehäusetyp = new ComboBox();
			this.cbGehäuseMaterial = new ComboBox();
			this.lblGehäusetyp = new Label();
			this.lblKoppelung = new Label();
			this.lblGehäuseMaterial = new Label();
			this.lblBypass = new Label();
			this.lblBlockMaterial = new Label();
			this.cbDichtstoff = new ComboBox();
			this.cbBlockMaterial = new ComboBox();
			this.groupBoxAbmessungen.SuspendLayout();
			this.groupBoxTypenSchlüssel.SuspendLayout();
			this.groupBoxAufbau.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxAbmessungen
			// 
			this.groupBoxAbmessungen.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.groupBoxAbmessungen.Controls.Add(this.nebenmasseControl1);
			this.groupBoxAbmessungen.Controls.Add(this.abmessungenControl1);
			this.groupBoxAbmessungen.Controls.Add(this.tauscherBildControl);
			this.groupBoxAbmessungen.Controls.Add(this.txtPreis);
			this.groupBoxAbmessungen.Controls.Add(this.txtGewicht);
			this.groupBoxAbmessungen.Controls.Add(this.lblGewicht);
			this.groupBoxAbmessungen.Controls.Add(this.lblPreis);
			this.groupBoxAbmessungen.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold);
			this.groupBoxAbmessungen.Location = new Point(0, 201);
			this.groupBoxAbmessungen.Name = "groupBoxAbmessungen";
			this.groupBoxAbmessungen.Size = new Size(781, 307);
			this.groupBoxAbmessungen.TabIndex = 100;
			this.groupBoxAbmessungen.TabStop = false;
			this.groupBoxAbmessungen.Text = "Abmessungen";
			// 
			// nebenmasseControl1
			// 
			this.nebenmasseControl1.Location = new Point(221, 40);
			this.nebenmasseControl1.Name = "nebenmasseControl1";
			this.nebenmasseControl1.Size = new Size(94, 213);
			this.nebenmasseControl1.TabIndex = 29;
			// 
			// abmessungenControl1
			// 
			this.abmessungenControl1.Location = new Point(10, 17);
			this.abmessungenControl1.Name = "abmessungenControl1";
			this.abmessungenControl1.Size = new Size(204, 266);
			this.abmessungenControl1.TabIndex = 28;
			// 
			// tauscherBildControl
			// 
			this.tauscherBildControl.BackColor = Color.White;
			this.tauscherBildControl.Location = new Point(328, 42);
			this.tauscherBildControl.Margin = new Padding(0);
			this.tauscherBildControl.Name = "tauscherBildControl";
			this.tauscherBildControl.Size = new Size(444, 231);
			this.tauscherBildControl.TabIndex = 27;
			// 
			// txtPreis
			// 
			this.txtPreis.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.txtPreis.BackColor = SystemColors.Control;
			this.txtPreis.Font = new Font("Microsoft Sans Serif", 9.75F);
			this.txtPreis.Location = new Point(600, 17);
			this.txtPreis.Name = "txtPreis";
			this.txtPreis.ReadOnly = true;
			this.txtPreis.Size = new Size(171, 22);
			this.txtPreis.TabIndex = 26;
			this.txtPreis.TabStop = false;
			// 
			// txtGewicht
			// 
			this.txtGewicht.BackColor = SystemColors.Control;
			this.txtGewicht.Font = new Font("Microsoft Sans Serif", 9.75F);
			this.txtGewicht.Location = new Point(328, 17);
			this.txtGewicht.Name = "txtGewicht";
			this.txtGewicht.ReadOnly = true;
			this.txtGewicht.Size = new Size(170, 22);
			this.txtGewicht.TabIndex = 26;
			this.txtGewicht.TabStop = false;
			// 
			// lblGewicht
			// 
			this.lblGewicht.Font = new Font("Microsoft Sans Serif", 9.75F);
			this.lblGewicht.ImeMode = ImeMode.NoControl;
			this.lblGewicht.Location = new Point(221, 20);
			this.lblGewicht.Name = "lblGewicht";
			this.lblGewicht.Size = new Size(101, 16);
			this.lblGewicht.TabIndex = 15;
			this.lblGewicht.Text = "Gewicht:";
			this.lblGewicht.TextAlign = ContentAlignment.TopRight;
			// 
			// lblPreis
			// 
			this.lblPreis.Font = new Font("Microsoft Sans Serif", 9.75F);
			this.lblPreis.ImeMode = ImeMode.NoControl;
			this.lblPreis.Location = new Point(504, 19);
			this.lblPreis.Name = "lblPreis";
			this.lblPreis.Size = new Size(93, 16);
			this.lblPreis.TabIndex = 16;
			this.lblPreis.Text = "Preis:";
			this.lblPreis.TextAlign = ContentAlignment.TopRight;
			// 
			// groupBoxTypenSchlüssel
			// 
			this.groupBoxTypenSchlüssel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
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
			this.groupBoxTypenSchlüssel.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold);
			this.groupBoxTypenSchlüssel.Location = new Point(0, 127);
			this.groupBoxTypenSchlüssel.Name = "groupBoxTypenSchlüssel";
			this.groupBoxTypenSchlüssel.Size = new Size(781, 67);
			this.groupBoxTypenSchlüssel.TabIndex = 99;
			this.groupBoxTypenSchlüssel.TabStop = false;
			this.groupBoxTypenSchlüssel.Text = "Typ";
			// 
			// txtBreite
			// 
			this.txtBreite.Font = new Font("Microsoft Sans Serif", 9.75F);
			this.txtBreite.Location = new Point(240, 39);
			this.txtBreite.Margin = new Padding(4);
			this.txtBreite.MaxValue = m_StandardMaxBreite;
			this.txtBreite.MinValue = m_StandardMinBreite;
			this.txtBreite.Name = "txtBreite";
			this.txtBreite.PhysicalQuantityType = PhysicalQuantityType.Length;
			this.txtBreite.Precision = 0;
			this.txtBreite.Size = new Size(80, 22);
			this.txtBreite.TabIndex = 2;
			this.txtBreite.TextAlign = HorizontalAlignment.Right;
			this.txtBreite.Value = 0D;
			this.txtBreite.ValueOrNull = 0D;
			// 
			// optCA
			// 
			this.optCA.AutoSize = true;
			this.optCA.Font = new Font("Microsoft Sans Serif", 9.75F);
			this.optCA.Location = new Point(674, 40);
			this.optCA.Name = "optCA";
			this.optCA.Size = new Size(44, 20);
			this.optCA.TabIndex = 32;
			this.optCA.TabStop = true;
			this.optCA.Text = "CA";
			this.optCA.UseVisualStyleBackColor = true;
			// 
			// optAN
			// 
			this.optAN.AutoSize = true;
			this.optAN.Font = new Font("Microsoft Sans Serif", 9.75F);
			this.optAN.Location = new Point(610, 40);
			this.optAN.Name = "optAN";
			this.optAN.Size = new Size(45, 20);
			this.optAN.TabIndex = 32;
			this.optAN.TabStop = true;
			this.optAN.Text = "AN";
			this.optAN.UseVisualStyleBackColor = true;
			// 
			// lblGrundtyp
			// 
			this.lblGrundtyp.AutoSize = true;
			this.lblGrundtyp.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Italic);
			this.lblGrundtyp.ImeMode = ImeMode.NoControl;
			this.lblGrundtyp.Location = new Point(11, 20);
			this.lblGrundtyp.Name = "lblGrundtyp";
			this.lblGrundtyp.Size = new Size(102, 16);
			this.lblGrundtyp.TabIndex = 28;
			this.lblGrundtyp.Text = "Grundtyp: Test1";
			this.lblGrundtyp.Visible = false;
			// 
			// lblBreite
			// 
			this.lblBreite.AutoEllipsis = true;
			this.lblBreite.Font = new Font("Microsoft Sans Serif", 9.75F);
			this.lblBreite.HideColonSuffix = true;
			this.lblBreite.ImeMode = ImeMode.NoControl;
			this.lblBreite.Location = new Point(239, 20);
			this.lblBreite.Margin = new Padding(4, 0, 4, 0);
			this.lblBreite.Name = "lblBreite";
			this.lblBreite.PhysicalQuantityType = PhysicalQuantityType.Length;
			this.lblBreite.Size = new Size(81, 16);
			this.lblBreite.TabIndex = 31;
			this.lblBreite.Text = "Breite";
			// 
			// buttonTypSuchen
			// 
			this.buttonTypSuchen.Font = new Font("Microsoft Sans Serif", 9.75F);
			this.buttonTypSuchen.ImeMode = ImeMode.NoControl;
			this.buttonTypSuchen.Location = new Point(13, 38);
			this.buttonTypSuchen.Name = "buttonTypSuchen";
			this.buttonTypSuchen.Size = new Size(98, 25);
			this.buttonTypSuchen.TabIndex = 0;
			this.buttonTypSuchen.Text = "Suchen...";
			this.buttonTypSuchen.UseVisualStyleBackColor = true;
			// 
			// lblAbstandZuluft
			// 
			this.lblAbstandZuluft.Font = new Font("Microsoft Sans Serif", 9.75F);
			this.lblAbstandZuluft.ImeMode = ImeMode.NoControl;
			this.lblAbstandZuluft.Location = new Point(331, 42);
			this.lblAbstandZuluft.Margin = new Padding(4, 0, 4, 0);
			this.lblAbstandZuluft.Name = "lblAbstandZuluft";
			this.lblAbstandZuluft.Size = new Size(167, 16);
			this.lblAbstandZuluft.TabIndex = 31;
			this.lblAbstandZuluft.Text = "Plattenabstand (Zuluft)";
			this.lblAbstandZuluft.TextAlign = ContentAlignment.TopRight;
			// 
			// cbZuluftAbstand
			// 
			this.cbZuluftAbstand.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbZuluftAbstand.Font = new Font("Microsoft Sans Serif", 9.75F);
			this.cbZuluftAbstand.FormattingEnabled = true;
			this.cbZuluftAbstand.Location = new Point(501, 39);
			this.cbZuluftAbstand.Margin = new Padding(4);
			this.cbZuluftAbstand.Name = "cbZuluftAbstand";
			this.cbZuluftAbstand.Size = new Size(96, 24);
			this.cbZuluftAbstand.TabIndex = 4;
			// 
			// lblAbstandAbluft
			// 
			this.lblAbstandAbluft.Font = new Font("Microsoft Sans Serif", 9.75F);
			this.lblAbstandAbluft.ImeMode = ImeMode.NoControl;
			this.lblAbstandAbluft.Location = new Point(344, 16);
			this.lblAbstandAbluft.Margin = new Padding(4, 0, 4, 0);
			this.lblAbstandAbluft.Name = "lblAbstandAbluft";
			this.lblAbstandAbluft.Size = new Size(154, 16);
			this.lblAbstandAbluft.TabIndex = 31;
			this.lblAbstandAbluft.Text = "Plattenabstand (Abluft)";
			this.lblAbstandAbluft.TextAlign = ContentAlignment.TopRight;
			// 
			// cbAbluftAbstand
			// 
			this.cbAbluftAbstand.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbAbluftAbstand.Font = new Font("Microsoft Sans Serif", 9.75F);
			this.cbAbluftAbstand.FormattingEnabled = true;
			this.cbAbluftAbstand.Location = new Point(501, 12);
			this.cbAbluftAbstand.Margin = new Padding(4);
			this.cbAbluftAbstand.Name = "cbAbluftAbstand";
			this.cbAbluftAbstand.Size = new Size(96, 24);
			this.cbAbluftAbstand.TabIndex = 3;
			// 
			// lblBaureihe
			// 
			this.lblBaureihe.AutoSize = true;
			this.lblBaureihe.Font = new Font("Microsoft Sans Serif", 9.75F);
			this.lblBaureihe.ImeMode = ImeMode.NoControl;
			this.lblBaureihe.Location = new Point(605, 21);
			this.lblBaureihe.Margin = new Padding(4, 0, 4, 0);
			this.lblBaureihe.Name = "lblBaureihe";
			this.lblBaureihe.Size = new Size(62, 16);
			this.lblBaureihe.TabIndex = 31;
			this.lblBaureihe.Text = "Baureihe";
			// 
			// lblBauform
			// 
			this.lblBauform.AutoSize = true;
			this.lblBauform.Font = new Font("Microsoft Sans Serif", 9.75F);
			this.lblBauform.ImeMode = ImeMode.NoControl;
			this.lblBauform.Location = new Point(605, 21);
			this.lblBauform.Margin = new Padding(4, 0, 4, 0);
			this.lblBauform.Name = "lblBauform";
			this.lblBauform.Size = new Size(58, 16);
			this.lblBauform.TabIndex = 31;
			this.lblBauform.Text = "Bauform";
			this.lblBauform.Visible = false;
			// 
			// cbBauform
			// 
			this.cbBauform.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbBauform.Font = new Font("Microsoft Sans Serif", 9.75F);
			this.cbBauform.FormattingEnabled = true;
			this.cbBauform.Location = new Point(610, 39);
			this.cbBauform.Margin = new Padding(4);
			this.cbBauform.Name = "cbBauform";
			this.cbBauform.Size = new Size(161, 24);
			this.cbBauform.TabIndex = 2;
			this.cbBauform.Visible = false;
			// 
			// cbKantenlänge
			// 
			this.cbKantenlänge.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbKantenlänge.Font = new Font("Microsoft Sans Serif", 9.75F);
			this.cbKantenlänge.FormattingEnabled = true;
			this.cbKantenlänge.Location = new Point(144, 39);
			this.cbKantenlänge.Margin = new Padding(4);
			this.cbKantenlänge.Name = "cbKantenlänge";
			this.cbKantenlänge.Size = new Size(83, 24);
			this.cbKantenlänge.TabIndex = 1;
			// 
			// lblKantenlänge
			// 
			this.lblKantenlänge.AutoSize = true;
			this.lblKantenlänge.Font = new Font("Microsoft Sans Serif", 9.75F);
			this.lblKantenlänge.ImeMode = ImeMode.NoControl;
			this.lblKantenlänge.Location = new Point(142, 20);
			this.lblKantenlänge.Margin = new Padding(4, 0, 4, 0);
			this.lblKantenlänge.Name = "lblKantenlänge";
			this.lblKantenlänge.Size = new Size(83, 16);
			this.lblKantenlänge.TabIndex = 31;
			this.lblKantenlänge.Text = "Kantenlänge";
			// 
			// groupBoxAufbau
			// 
			this.groupBoxAufbau.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.groupBoxAufbau.Controls.Add(this.txtBypassBeschreibung);
			this.groupBoxAufbau.Controls.Add(this.chkBreiteGeteilt);
			this.groupBoxAufbau.Controls.Add(this.chkGegensinn);
			this.groupBoxAufbau.Controls.Add(this.buttonBypass);
			this.groupBoxAufbau.Controls.Add(this.chkZusätzlichGedichtet);
			this.groupBoxAufbau.Controls.Add(this.cbPlattenanordnung);
			this.groupBoxAufbau.Controls.Add(this.cbGehäusetyp);
			this.groupBoxAufbau.Controls.Add(this.cbGehäuseMaterial);
			this.groupBoxAufbau.Controls.Add(this.lblGehäusetyp);
			this.groupBoxAufbau.Controls.Add(this.lblKoppelung);
			this.groupBoxAufbau.Controls.Add(this.lblGehäuseMaterial);
			this.groupBoxAufbau.Controls.Add(this.lblBypass);
			this.groupBoxAufbau.Controls.Add(this.lblBlockMaterial);
			this.groupBoxAufbau.Controls.Add(this.cbDichtstoff);
			this.groupBoxAufbau.Controls.Add(this.cbBlockMaterial);
			this.groupBoxAufbau.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold);
			this.groupBoxAufbau.Location = new Point(0, 0);
			this.groupBoxAufbau.Name = "groupBoxAufbau";
			this.groupBoxAufbau.Size = new Size(781, 122);
			this.groupBoxAufbau.TabIndex = 98;
			this.groupBoxAufbau.TabStop = false;
			this.groupBoxAufbau.Text = "Aufbau";
			// 
			// txtBypassBeschreibung
			// 
			this.txtBypassBeschreibung.BackColor = SystemColors.Control;
			this.txtBypassBeschreibung.Font = new Font("Microsoft Sans Serif", 9.75F);
			this.txtBypassBeschreibung.Location = new Point(389, 40);
			this.txtBypassBeschreibung.Multiline = true;
			this.txtBypassBeschreibung.Name = "txtBypassBeschreibung";
			this.txtBypassBeschreibung.ReadOnly = true;
			this.txtBypassBeschreibung.Size = new Size(208, 46);
			this.txtBypassBeschreibung.TabIndex = 5;
			this.txtBypassBeschreibung.TabStop = false;
			// 
			// chkBreiteGeteilt
			// 
			this.chkBreiteGeteilt.AutoSize = true;
			this.chkBreiteGeteilt.Font = new Font("Microsoft Sans Serif", 9.75F);
			this.chkBreiteGeteilt.ImeMode = ImeMode.NoControl;
			this.chkBreiteGeteilt.Location = new Point(610, 91);
			this.chkBreiteGeteilt.Margin = new Padding(4);
			this.chkBreiteGeteilt.Name = "chkBreiteGeteilt";
			this.chkBreiteGeteilt.Size = new Size(101, 20);
			this.chkBreiteGeteilt.TabIndex = 7;
			this.chkBreiteGeteilt.Text = "Breite geteilt";
			this.chkBreiteGeteilt.UseVisualStyleBackColor = true;
			// 
			// chkGegensinn
			// 
			this.chkGegensinn.AutoSize = true;
			this.chkGegensinn.Font = new Font("Microsoft Sans Serif", 9.75F);
			this.chkGegensinn.ImeMode = ImeMode.NoControl;
			this.chkGegensinn.Location = new Point(610, 68);
			this.chkGegensinn.Margin = new Padding(4);
			this.chkGegensinn.Name = "chkGegensinn";
			this.chkGegensinn.Size = new Size(137, 20);
			this.chkGegensinn.TabIndex = 6;
			this.chkGegensinn.Text = "in Serie geschaltet";
			this.chkGegensinn.UseVisualStyleBackColor = true;
			// 
			// buttonBypass
			// 
			this.buttonBypass.Font = new Font("Microsoft Sans Serif", 9.75F);
			this.buttonBypass.ImeMode = ImeMode.NoControl;
			this.buttonBypass.Location = new Point(522, 88);
			this.buttonBypass.Name = "buttonBypass";
			this.buttonBypass.Size = new Size(75, 25);
			this.buttonBypass.TabIndex = 7;
			this.buttonBypass.Text = "Bypass...";
			this.buttonBypass.UseVisualStyleBackColor = true;
			// 
			// chkZusätzlichGedichtet
			// 
			this.chkZusätzlichGedichtet.AutoSize = true;
			this.chkZusätzlichGedichtet.Font = new Font("Microsoft Sans Serif", 9.75F);
			this.chkZusätzlichGedichtet.ImeMode = ImeMode.NoControl;
			this.chkZusätzlichGedichtet.Location = new Point(10, 100);
			this.chkZusätzlichGedichtet.Margin = new Padding(4);
			this.chkZusätzlichGedichtet.Name = "chkZusätzlichGedichtet";
			this.chkZusätzlichGedichtet.Size = new Size(144, 20);
			this.chkZusätzlichGedichtet.TabIndex = 2;
			this.chkZusätzlichGedichtet.Text = "Zusätzlich gedichtet";
			this.chkZusätzlichGedichtet.UseVisualStyleBackColor = true;
			// 
			// cbPlattenanordnung
			// 
			this.cbPlattenanordnung.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbPlattenanordnung.Font = new Font("Microsoft Sans Serif", 9.75F);
			this.cbPlattenanordnung.FormattingEnabled = true;
			this.cbPlattenanordnung.Location = new Point(610, 40);
			this.cbPlattenanordnung.Margin = new Padding(4);
			this.cbPlattenanordnung.Name = "cbPlattenanordnung";
			this.cbPlattenanordnung.Size = new Size(161, 24);
			this.cbPlattenanordnung.TabIndex = 4;
			// 
			// cbGehäusetyp
			// 
			this.cbGehäusetyp.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbGehäusetyp.Font = new Font("Microsoft Sans Serif", 9.75F);
			this.cbGehäusetyp.FormattingEnabled = true;
			this.cbGehäusetyp.Location = new Point(198, 40);
			this.cbGehäusetyp.Margin = new Padding(4);
			this.cbGehäusetyp.Name = "cbGehäusetyp";
			this.cbGehäusetyp.Size = new Size(171, 24);
			this.cbGehäusetyp.TabIndex = 4;
			// 
			// cbGehäuseMaterial
			// 
			this.cbGehäuseMaterial.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbGehäuseMaterial.Font = new Font("Microsoft Sans Serif", 9.75F);
			this.cbGehäuseMaterial.FormattingEnabled = true;
			this.cbGehäuseMaterial.Location = new Point(198, 89);
			this.cbGehäuseMaterial.Margin = new Padding(4);
			this.cbGehäuseMaterial.Name = "cbGehäuseMaterial";
			this.cbGehäuseMaterial.Size = new Size(171, 24);
			this.cbGehäuseMaterial.TabIndex = 4;
			// 
			// lblGehäusetyp
			// 
			this.lblGehäusetyp.AutoSize = true;
			this.lblGehäusetyp.Font = new Font("Microsoft Sans Serif", 9.75F);
			this.lblGehäusetyp.ImeMode = ImeMode.NoControl;
			this.lblGehäusetyp.Location = new Point(195, 21);
			this.lblGehäusetyp.Margin = new Padding(4, 0, 4, 0);
			this.lblGehäusetyp.Name = "lblGehäusetyp";
			this.lblGehäusetyp.Size = new Size(74, 16);
			this.lblGehäusetyp.TabIndex = 31;
			this.lblGehäusetyp.Text = "Geäusetyp";
			// 
			// lblKoppelung
			// 
			this.lblKoppelung.AutoSize = true;
			this.lblKoppelung.Font = new Font("Microsoft Sans Serif", 9.75F);
			this.lblKoppelung.ImeMode = ImeMode.NoControl;
			this.lblKoppelung.Location = new Point(607, 20);
			this.lblKoppelung.Margin = new Padding(4, 0, 4, 0);
			this.lblKoppelung.Name = "lblKoppelung";
			this.lblKoppelung.Size = new Size(73, 16);
			this.lblKoppelung.TabIndex = 31;
			this.lblKoppelung.Text = "Anordnung";
			// 
			// lblGehäuseMaterial
			// 
			this.lblGehäuseMaterial.AutoSize = true;
			this.lblGehäuseMaterial.Font = new Font("Microsoft Sans Serif", 9.75F);
			this.lblGehäuseMaterial.ImeMode = ImeMode.NoControl;
			this.lblGehäuseMaterial.Location = new Point(195, 70);
			this.lblGehäuseMaterial.Margin = new Padding(4, 0, 4, 0);
			this.lblGehäuseMaterial.Name = "lblGehäuseMaterial";
			this.lblGehäuseMaterial.Size = new Size(115, 16);
			this.lblGehäuseMaterial.TabIndex = 31;
			this.lblGehäuseMaterial.Text = "Gehäuse-Material";
			// 
			// lblBypass
			// 
			this.lblBypass.AutoSize = true;
			this.lblBypass.Font = new Font("Microsoft Sans Serif", 9.75F);
			this.lblBypass.ImeMode = ImeMode.NoControl;
			this.lblBypass.Location = new Point(386, 21);
			this.lblBypass.Margin = new Padding(4, 0, 4, 0);
			this.lblBypass.Name = "lblBypass";
			this.lblBypass.Size = new Size(54, 16);
			this.lblBypass.TabIndex = 31;
			this.lblBypass.Text = "Bypass";
			// 
			// lblBlockMaterial
			// 
			this.lblBlockMaterial.AutoSize = true;
			this.lblBlockMaterial.Font = new Font("Microsoft Sans Serif", 9.75F);
			this.lblBlockMaterial.ImeMode = ImeMode.NoControl;
			this.lblBlockMaterial.Location = new Point(10, 21);
			this.lblBlockMaterial.Margin = new Padding(4, 0, 4, 0);
			this.lblBlockMaterial.Name = "lblBlockMaterial";
			this.lblBlockMaterial.Size = new Size(94, 16);
			this.lblBlockMaterial.TabIndex = 31;
			this.lblBlockMaterial.Text = "Block-Material";
			// 
			// cbDichtstoff
			// 
			this.cbDichtstoff.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbDichtstoff.Font = new Font("Microsoft Sans Serif", 9.75F);
			this.cbDichtstoff.FormattingEnabled = true;
			this.cbDichtstoff.Location = new Point(10, 68);
			this.cbDichtstoff.Margin = new Padding(4);
			this.cbDichtstoff.Name = "cbDichtstoff";
			this.cbDichtstoff.Size = new Size(171, 24);
			this.cbDichtstoff.TabIndex = 1;
			// 
			// cbBlockMaterial
			// 
			this.cbBlockMaterial.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbBlockMaterial.Font = new Font("Microsoft Sans Serif", 9.75F);
			this.cbBlockMaterial.FormattingEnabled = true;
			this.cbBlockMaterial.Location = new Point(10, 40);
			this.cbBlockMaterial.Margin = new Padding(4);
			this.cbBlockMaterial.Name = "cbBlockMaterial";
			this.cbBlockMaterial.Size = new Size(171, 24);
			this.cbBlockMaterial.TabIndex = 0;
			// 
			// PlattentauscherControl
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.Controls.Add(this.groupBoxAbmessungen);
			this.Controls.Add(this.groupBoxTypenSchlüssel);
			this.Controls.Add(this.groupBoxAufbau);
			this.Name = "PlattentauscherControl";
			this.Size = new Size(781, 507);
			this.groupBoxAbmessungen.ResumeLayout(false);
			this.groupBoxAbmessungen.PerformLayout();
			this.groupBoxTypenSchlüssel.ResumeLayout(false);
			this.groupBoxTypenSchlüssel.PerformLayout();
			this.groupBoxAufbau.ResumeLayout(false);
			this.groupBoxAufbau.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
