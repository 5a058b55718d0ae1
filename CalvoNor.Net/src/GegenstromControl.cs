/*
 * A Windows Forms user control for editing one counterflow plate exchanger that is held as two
 * Gegenstrom objects, one for case 1 and one for case 2. Each input handler writes the chosen
 * series, height type, plate spacing, materials, width, orientation or bypass into the case 1
 * exchanger and copies it to case 2, then calls ProdukteigenschaftenGeändert. That method sets the
 * width limits, queues a calculation through WerteBerechnen and raises
 * ProduktEigenschaftenChanged. The queued WerteBerechnenDelayed runs BerechneTauscher for the
 * cases it needs, stores each case's error message and success flag, and redraws dimensions,
 * price, weight and picture. Handlers detach themselves while combo boxes are refilled by code, so
 * a refill does not start a second round of updates. The constructor taking a context wires up the
 * controls, and ResetControls loads the inputs from the case 1 exchanger.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

using CalvoNor.Net.Properties;


using System.Linq;



namespace CalvoNor.Net
{
	/// <summary>
	/// Raises ProduktEigenschaftenChanged, ErgebnisseChanged, ProduktKategorieChanged,
	/// MitFeuchteÜbertragungGeändert and the two success-flag events for the surrounding product;
	/// the messages and success flags are read per case through the methods below.
	/// </summary>
	internal class GegenstromControl : UserControl, IProduktControl, ILanguageInvariantControlsSupport, IMeldungenSupport, IProduktKategorieSupport
	{
		#region Konstruktoren

		/// <summary>
		/// Creates the two history stores before InitializeComponent builds the child controls;
		/// only the other constructor fills combo boxes and attaches the input handlers.
		/// </summary>
		public GegenstromControl()
		{
			m_PlattenabstandHistorie = new GegenstromPlattenabstandHistorie();
			m_BlockmaterialHistorie = new GegenstromBlockmaterialHistorie();
			InitializeComponent();
		}

		/// <summary>
		/// The context, the environment mode and both exchangers are stored before InitControls,
		/// because the methods it calls build their entries from the series and may reach these
		/// fields.
		/// </summary>
		public GegenstromControl(EnvironmentMode environmentMode, IProduktContext context, Gegenstrom fall1Tauscher,
			Gegenstrom fall2Tauscher, bool benutzeRekPlusDll)
			: this()
		{
			m_EnvironmentMode = environmentMode;
			m_Context = context;
			m_Fall1Tauscher = fall1Tauscher;
			m_Fall2Tauscher = fall2Tauscher;
			InitControls();

			// With benutzeRekPlusDll set, the bypass button and its label are hidden, so the
			// bypass dialog cannot be opened from this control.
			if (benutzeRekPlusDll == true)
			{
				buttonBypass.Visible = false;
				lblBypass.Visible = false;
			}

			// A unit system change only reformats the weight, see
			// m_LocalUnitSystemManager_PropertyChanged.
			if (m_Context != null)
			{
				m_Context.EinstellungenGeändert += new EventHandler(m_Context_EinstellungenGeändert);
				m_UnitSystemManager = m_Context.UnitSystemManager;
				m_UnitSystemManager.PropertyChanged +=
					new PropertyChangedEventHandler(m_LocalUnitSystemManager_PropertyChanged);
			}

			// The text service subscription is skipped in the designer; a language change rebuilds
			// the bypass tooltip text.
			if (!UIUtilities.IsDesignerHosted(this))
			{
				TextService.Instance.PropertyChanged +=
					new PropertyChangedEventHandler(Instance_PropertyChanged);
			}

			// Für AHRI Bilder: Modellwahl ausblenden!
			if (m_EnvironmentMode == EnvironmentMode.AHRI)
			{
				// In AHRI mode the model group is hidden and the Aufbau group takes the left edge
				// and the width of the type group.
				this.groupBoxModell.Visible = false;
				this.groupBoxAufbau.Left = this.groupBoxTypenSchlüssel.Left;
				this.groupBoxAufbau.Top = this.groupBoxAufbau.Top;
				this.groupBoxAufbau.Width = this.groupBoxTypenSchlüssel.Width;
			}
		}

		#endregion Konstruktoren

		private void m_Context_EinstellungenGeändert(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Removes the handlers from the context, the text service and the unit system manager so
		/// these publishers no longer reference this control; a new delegate removes the old one
		/// because delegates compare by target and method.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
            if (disposing && (components != null))
            {
				if (m_Context != null)
				{
					m_Context.EinstellungenGeändert -= new EventHandler(m_Context_EinstellungenGeändert);
				}

				components.Dispose();
			}

			TextService.Instance.PropertyChanged -= new PropertyChangedEventHandler(Instance_PropertyChanged);

            if (m_UnitSystemManager != null)
            {
                m_UnitSystemManager.PropertyChanged -= new PropertyChangedEventHandler(m_LocalUnitSystemManager_PropertyChanged);
            }

            base.Dispose(disposing);
		}

		/// <summary>
		/// Starts with the CR series and no type filter. The block material list stays empty and
		/// disabled until a type is chosen. The handlers are attached only after SelectedIndex is
		/// set to 0, so the first fill does not run them; the block material handler is attached in
		/// InitializeComponent.
		/// </summary>
		private void InitControls()
		{
			UIUtilities.FülleComboBox<ComboBoxEintrag>(cbGehäuseMaterial, HoleGehäuseMaterialEinträge(GegenstromTypen.Baureihe.CR, null, null), false);
			UIUtilities.FülleComboBox<ComboBoxEintrag>(cbTyp, HoleTypEinträge(GegenstromTypen.Baureihe.CR, null), false);
			UIUtilities.FülleComboBox<ComboBoxEintrag>(cbBlockMaterial, null, false);
			cbGehäuseMaterial.SelectedIndex = 0;
			cbGehäuseMaterial.Enabled = true;
			cbBlockMaterial.Enabled = false;

			cbTyp.SelectedValueChanged += new EventHandler(cbTyp_SelectedValueChanged);
			txtBreite.ValueChanged += new EventHandler(txtBreite_ValueChanged);
			cbPlattenabstand.SelectedValueChanged += new EventHandler(cbPlattenabstand_SelectedValueChanged);
			cbGehäuseMaterial.SelectedIndexChanged += new EventHandler(cbGehäuseMaterial_SelectedIndexChanged);
			chkBreiteGeteilt.CheckedChanged += new EventHandler(chkBreiteGeteilt_CheckedChanged);
			optStehend.CheckedChanged += new EventHandler(optStehend_CheckedChanged);
			optKunststoff.CheckedChanged += new EventHandler(optModell_CheckedChanged);
			optStandard.CheckedChanged += new EventHandler(optModell_CheckedChanged);
			optVapobloc.CheckedChanged += new EventHandler(optModell_CheckedChanged);
		}

		#region Konstanten

		/// <summary>
		/// Liste der Controls der Abmessungen. Die Reihenfolge der Elemente bestimmt die Position im Dialog.
		/// </summary>
		private static readonly string[] m_AlleControls = new string[] { "A", "B", "C", "T", "H", "D", "F", "Plattenabstand", "E", "L", "BypassMass" };

		#endregion Konstanten

		#region Felder

		/// <summary>
		/// The case 1 exchanger is the one every handler writes first; the value is then copied to
		/// m_Fall2Tauscher so both cases share the same construction.
		/// </summary>
		private Gegenstrom m_Fall1Tauscher;
		private Gegenstrom m_Fall2Tauscher;
		private readonly IProduktContext m_Context;
		/// <summary>
		/// Last known success per case; only SetzeIstErfolgreich changes these, and it raises the
		/// matching event when a value flips.
		/// </summary>
		private bool m_IstFall1Erfolgreich;
		private bool m_IstFall2Erfolgreich;

		/// <summary>
		/// Für AHRI: Erlaubt die Wiederherstellung der Bypass Methode bei der Rückkehr zu Stehend.
		/// </summary>
		private BypassBeschreibung m_LetzterStehendBypass;
		/// <summary>
		/// Orientation the user had before KorrigierePlattenanordnung forced Stehend, restored when
		/// the lock is lifted again.
		/// </summary>
		private PlattentauscherTypen.Plattenanordnung? m_LetzteGewähltePlattenanordnung;
		private readonly UnitSystemManager m_UnitSystemManager;
		private readonly EnvironmentMode m_EnvironmentMode;

		/// <summary>
		/// Error message of the last calculation for each case, null after a successful run.
		/// </summary>
		private FehlerMeldung m_FehlerMeldungsIdFall1;
		private FehlerMeldung m_FehlerMeldungsIdFall2;
		/// <summary>
		/// Remembers the last plate spacing per series and height type, and the last block material
		/// per series, so switching back restores the previous choice.
		/// </summary>
		private GegenstromPlattenabstandHistorie m_PlattenabstandHistorie;
		private GegenstromBlockmaterialHistorie m_BlockmaterialHistorie;
		/// <summary>
		/// True while AktualisierePlattenabstandEinträge refills the spacing box, so the selection
		/// handler does not store that selection made by code in the history.
		/// </summary>
		private bool m_InAktualisierePlattenabstandEinträge;

		/// <summary>
		/// Case the pending calculation is for; Fall.undef means both cases are recalculated.
		/// </summary>
		private Fall m_FallDelayed;
		/// <summary>
		/// True from the moment a calculation is queued until it has finished, so that further
		/// requests join the queued one instead of queuing another.
		/// </summary>
		private bool m_BerechnungAbgelegt;

		#endregion Felder

		#region Private Types

		/// <summary>
		/// Combo entry carrying a housing material; selections are restored by passing the material
		/// cast to int to SetzeComboBoxSelektion.
		/// </summary>
		internal sealed class GehäuseMaterialEintrag : TypedComboBoxEintrag<PlattentauscherTypen.Gehäusematerial>
		{
			public GehäuseMaterialEintrag(string textId, PlattentauscherTypen.Gehäusematerial gehäuseMaterial)
				: base(textId, gehäuseMaterial, false)
			{
			}
		}

		internal sealed class BlockMaterialEintrag : TypedComboBoxEintrag<PlattentauscherTypen.Blockmaterial>
		{
			public BlockMaterialEintrag(string textId, PlattentauscherTypen.Blockmaterial blockMaterial)
				: base(textId, blockMaterial, false)
			{
			}
		}

		/// <summary>
		/// Combo entry for a height type; the parameterless form carries -1 and stands for the
		/// blank entry.
		/// </summary>
		internal sealed class TypEintrag : TypedComboBoxEintrag<int>
		{
			public TypEintrag(string textId, int typ)
				: base(textId, typ, true)
			{
			}

			public TypEintrag()
				: base(null, -1, true)
			{
			}

			/// <summary>
			/// Maps the blank entry's negative value to null, so callers treat it as "no type
			/// selected".
			/// </summary>
			public int? NullableValue
			{
				get
				{
					if (this.Value < 0)
					{
						return null;
					}
					return this.Value;
				}
			}

			/// <summary>
			/// Height type 36 is shown as "36S", the blank entry as an empty string, and every
			/// other value by the base class.
			/// </summary>
			public override string ToString()
			{
				if (Value == 36)
				{
					return "36S";
				}
				else
				{
					if (Value < 0)
					{
						return "";
					}
					return base.ToString();
				}
			}
		}

		/// <summary>
		/// Einträge für die ComboBox cbPlattenabstand.
		/// </summary>
		internal sealed class PlattenabstandEintrag : TypedComboBoxEintrag<int>
		{
			/// <summary>
			/// Combo entry for a plate spacing type; -1 marks the blank entry.
			/// </summary>
			public PlattenabstandEintrag(int typ)
				: base(null, typ, true)
			{
			}

			public PlattenabstandEintrag()
				: base(null, -1, true)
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
					return this.Value;
				}
			}

			/// <summary>
			/// Shows the value divided by 10 with one decimal in the localized spacing text, e.g.
			/// 25 becomes "2.5" (or "2,5" under a German culture).
			/// </summary>
			public override string ToString()
			{
				if (Value < 0)
				{
					return "";
				}
				return String.Format(TextService.Get("GegenstromTauscher.Allgemein.PlattenabstandInMM"), (Value / 10.0).ToString("0.0"));
			}
		}

		#endregion Private Types

		#region Methoden

		#region Eigenschaften

		/// <summary>
		/// Only swaps the exchanger references; nothing is recalculated or redisplayed here.
		/// </summary>
		internal void SetzeTauscher(Gegenstrom fall1Tauscher, Gegenstrom fall2Tauscher)
		{
			m_Fall1Tauscher = fall1Tauscher;
			m_Fall2Tauscher = fall2Tauscher;
		}

		/// <summary>
		/// Eine Liste mit Elementnamen, die beim Sichern von der Elementliste ausgenommen werden.
		/// </summary>
		public List<string> GetExcludedControls()
		{
			List<string> result = new List<string>();
			result.Add("cbTyp");
			result.Add("chkEffizienzEffektiv");
			result.Add("chkDatenpunkte2");
			return result;
		}

		#endregion Eigenschaften

		#region Ereignisse

		/// <summary>
		/// Tritt ein, wenn die Produkteigenschaften geändert werden.
		/// </summary>
		public event EventHandler ProduktEigenschaftenChanged;

		/// <summary>
		/// Tritt ein, wenn sich die Ergebnisse ändern.
		/// </summary>
		public event EventHandler<ErgebnisseChangedEventArgs> ErgebnisseChanged;

		/// <summary>
		/// Tritt ein, wenn das Modell geändert wurde.
		/// </summary>
		public event EventHandler ProduktKategorieChanged;

		#region AHRI

		/// <summary>
		/// Tritt ein, wenn die Mit-Feuchteübertragung geändert wurde.
		/// </summary>
		public event EventHandler MitFeuchteÜbertragungGeändert;

		#endregion AHRI

		#region Ergebnisse

		/// <summary>
		/// Returns the message stored by the last BerechneTauscher for that case; Fall.undef and
		/// successful cases give null.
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
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Starts from all case 1 messages and adds each case 2 message whose id case 1 lacks. For
		/// the freezing limit, the entry with the larger Daten wins: with case 1 at -5 and case 2
		/// at -3, the case 2 message replaces case 1's. If both cases carry different AHRI notes,
		/// both move to the front, prefixed with their case title. Equal AHRI ids stay as one
		/// message without a prefix.
		/// </summary>
		public IEnumerable<Meldung> MeldungenVereinen(IEnumerable<Meldung> fall1Meldungen, IEnumerable<Meldung> fall2Meldungen)
		{
			if (fall1Meldungen == null)
				throw new ArgumentNullException("fall1Meldungen");
			if (fall2Meldungen == null)
				throw new ArgumentNullException("fall2Meldungen");

			List<Meldung> kombiniert = new List<Meldung>(fall1Meldungen);
			foreach (Meldung fall2Meldung in fall2Meldungen)
			{
				Meldung fall1Meldung =
					fall1Meldungen.FirstOrDefault(delegate(Meldung meldung)
					{
						return meldung.MeldungsId == fall2Meldung.MeldungsId;
					});
				if (fall1Meldung == null)
					// Meldung gibt es nicht für diesen Fall, also wird die übermittelt.
					kombiniert.Add(fall2Meldung);
				else if (fall2Meldung.MeldungsId == (int)Gegenstrom.MeldungsId.Einfriergrenze
					&& (double)fall1Meldung.Daten < (double)fall2Meldung.Daten)
				{
					// Maximum ist im zweiten Fall höher, deshalb wird die Meldung
					// ausgetauscht.
					kombiniert.Remove(fall1Meldung);
					kombiniert.Add(fall2Meldung);
				}
			}

			// Hinweise mit Fallbezeichnung vor die vereinigte Meldungsliste anzeigen.
			Meldung ahriMeldungFall1 = fall1Meldungen.FirstOrDefault(IstAhriHinweisMeldung);
			Meldung ahriMeldungFall2 = fall2Meldungen.FirstOrDefault(IstAhriHinweisMeldung);
			if (ahriMeldungFall1 != null && ahriMeldungFall2 != null && ahriMeldungFall1.MeldungsId != ahriMeldungFall2.MeldungsId)
			{
				kombiniert.Remove(ahriMeldungFall1);
				kombiniert.Insert(0, ErzeugeMeldungMitFallPräfix(ahriMeldungFall1, Fall.Fall1));
				kombiniert.Remove(ahriMeldungFall2);
				kombiniert.Insert(1, ErzeugeMeldungMitFallPräfix(ahriMeldungFall2, Fall.Fall2));
			}

			return kombiniert;
		}

		/// <summary>
		/// Builds a new message with the same id, type and data and the text "&lt;case title&gt;:
		/// &lt;text&gt;"; the original message is left unchanged.
		/// </summary>
		private Meldung ErzeugeMeldungMitFallPräfix(Meldung meldung, Fall fall)
		{
			string text = HoleFallTitel(fall) + ": " + meldung.Text;
			return new Meldung(meldung.MeldungsId, text, meldung.Typ, meldung.Daten);
		}

		/// <summary>
		/// Uses the product's own case naming when it provides one, otherwise the text key
		/// "Allgemein.Ausdruck.Fall1" or "…Fall2".
		/// </summary>
		private string HoleFallTitel(Fall fall)
		{
			var darstellungen = m_Context.Produkt as IFallDarstellungen;
			if (darstellungen != null)
			{
				return darstellungen.HoleFallDarstellung(fall).Bezeichnung;
			}
			return TextService.Get("Allgemein.Ausdruck." + fall.ToString());
		}

		/// <summary>
		/// Only the two AHRI ids count as notes that MeldungenVereinen labels per case.
		/// </summary>
		private static bool IstAhriHinweisMeldung(Meldung meldung)
		{
			if (meldung.MeldungsId == (int)Gegenstrom.MeldungsId.AhriZertifiziert)
			{
				return true;
			}

			if (meldung.MeldungsId == (int)Gegenstrom.MeldungsId.AusserhalbAhriAnwendungsbereich)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Any case other than Fall1, Fall.undef included, reads the case 2 exchanger; Warnung
		/// returns warnings and every other type returns hints.
		/// </summary>
		public IEnumerable<Meldung> HoleAktuelleMeldungen(Fall fall, MeldungsTyp typ)
		{
			Gegenstrom tauscher = null;
			if (fall == Fall.Fall1)
			{
				tauscher = m_Fall1Tauscher;
			}
			else
			{
				tauscher = m_Fall2Tauscher;
			}

			if (typ == MeldungsTyp.Warnung)
			{
				return GegenstromUtilities.HoleAktuelleWarnungen(m_Context.UnitSystemManager, tauscher, false);
			}
			else
			{
				return GegenstromUtilities.HoleAktuelleHinweise(m_Context.UnitSystemManager, tauscher);
			}
		}

		public event EventHandler IstFall1ErfolgreichChanged;

		public event EventHandler IstFall2ErfolgreichChanged;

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

		#endregion Ergebnisse

		#endregion Ereignisse

		/// <summary>
		/// Loads every input from the case 1 exchanger. The series radio is set first, so the type,
		/// spacing and material lists are built for that series. The type and spacing handlers are
		/// detached during the refill so restoring the stored values does not rebuild entries or
		/// overwrite the model. The width limits are set last, because they depend on the type that
		/// was just shown.
		/// </summary>
		public void ResetControls()
		{
			//
			// 1. Den Daten-Holder auf die Steuerelemente setzen
			//
			m_LetzterStehendBypass = null;
			SetzeGewählteBaureihe(m_Fall1Tauscher.GegenstromTyp.Baureihe);

			this.cbTyp.SelectedValueChanged -= cbTyp_SelectedValueChanged;
			this.cbPlattenabstand.SelectedValueChanged -= cbPlattenabstand_SelectedValueChanged;

			UIUtilities.FülleComboBox(this.cbTyp, HoleTypEinträge(m_Fall1Tauscher.GegenstromTyp.Baureihe, null), false);
			UIUtilities.SetzeComboBoxSelektion(this.cbTyp, m_Fall1Tauscher.GegenstromTyp.HöhenTyp);
			UIUtilities.FülleComboBox(this.cbPlattenabstand, HolePlattenabstandEintrage(m_Fall1Tauscher.GegenstromTyp.Baureihe, m_Fall1Tauscher.GegenstromTyp.HöhenTyp), false);
			UIUtilities.SetzeComboBoxSelektion(this.cbPlattenabstand, m_Fall1Tauscher.GegenstromTyp.PlattenabstandTyp);
			this.cbPlattenabstand.SelectedValueChanged += cbPlattenabstand_SelectedValueChanged;
			this.cbTyp.SelectedValueChanged += cbTyp_SelectedValueChanged;

			UIUtilities.FülleComboBox(this.cbGehäuseMaterial, HoleGehäuseMaterialEinträge(m_Fall1Tauscher.GegenstromTyp.Baureihe, m_Fall1Tauscher.GegenstromTyp.HöhenTyp, m_Fall1Tauscher.GegenstromTyp.PlattenabstandTyp), false);
			UIUtilities.SetzeComboBoxSelektion(this.cbGehäuseMaterial, (int)m_Fall1Tauscher.Gehäusematerial);

			// Without a selected type there is no filter for block materials, so that list stays
			// empty.
			if (String.IsNullOrEmpty(cbTyp.Text))
			{
				UIUtilities.FülleComboBox<ComboBoxEintrag>(cbBlockMaterial, null, false);
			}
			else
			{
				UIUtilities.FülleComboBox(cbBlockMaterial, HoleBlockMaterialEinträge(m_Fall1Tauscher.GegenstromTyp.Baureihe, m_Fall1Tauscher.GegenstromTyp.HöhenTyp, m_Fall1Tauscher.GegenstromTyp.PlattenabstandTyp), false);
				UIUtilities.SetzeComboBoxSelektion(this.cbBlockMaterial, (int)m_Fall1Tauscher.Blockmaterial);
			}

			// A width of zero or less marks the field invalid instead of showing 0, and the
			// handler is detached so the value is not written back.
			txtBreite.ValueChanged -= txtBreite_ValueChanged;
			if (m_Fall1Tauscher.Breite <= 0)
			{
				txtBreite.SetInvalid();
			}
			else
			{
				txtBreite.Value = m_Fall1Tauscher.Breite;
			}
			txtBreite.ValueChanged += txtBreite_ValueChanged;

			this.chkBreiteGeteilt.Checked = m_Fall1Tauscher.BreiteGeteilt;

			optStehend.Checked = m_Fall1Tauscher.Plattenanordnung == PlattentauscherTypen.Plattenanordnung.Stehend;
			optLiegend.Checked = m_Fall1Tauscher.Plattenanordnung == PlattentauscherTypen.Plattenanordnung.Liegend;

			if (!String.IsNullOrEmpty(m_Fall1Tauscher.DimensionenVomGerätetyp))
			{
				lblGrundtyp.Text = m_Fall1Tauscher.DimensionenVomGerätetyp;
				lblGrundtyp.Visible = true;
			}
			else
			{
				lblGrundtyp.Visible = false;
			}

			if (MitFeuchteÜbertragungGeändert != null)
			{
				MitFeuchteÜbertragungGeändert.Invoke(this, EventArgs.Empty);
			}

			AktualisiereBypassBeschreibung();
			MinMaxBreiteSetzen();
		}

		/// <summary>
		/// Turns each block material allowed for the series, height and spacing into a combo entry;
		/// null filters are passed through unchanged.
		/// </summary>
		private static List<BlockMaterialEintrag> HoleBlockMaterialEinträge(GegenstromTypen.Baureihe baureihe, int? höhenTyp, int? plattenabstandTyp)
		{
			return
				(from blockMaterial in GegenstromUtilities.HoleMöglicheBlockmaterialien(baureihe, höhenTyp, plattenabstandTyp)
				 select GegenstromUtilities.HoleBlockMaterialEintrag(blockMaterial)).ToList();
		}

		private List<GehäuseMaterialEintrag> HoleGehäuseMaterialEinträge(GegenstromTypen.Baureihe baureihe, int? höhenTyp, int? plattenabstandTyp)
		{
			List<GehäuseMaterialEintrag> alleEinträge = (from gehäuseMaterial in
							GegenstromUtilities.HoleMöglicheGehäuseMaterialen(baureihe, höhenTyp, plattenabstandTyp)
														 select GegenstromUtilities.HoleGehäuseMaterialEintrag(gehäuseMaterial)).ToList();

			return alleEinträge;
		}

		/// <summary>
		/// The second parameter is a plate spacing filter, not a height; the heights are looked up
		/// with no height filter.
		/// </summary>
		private List<TypEintrag> HoleTypEinträge(GegenstromTypen.Baureihe baureihe, int? plattenabstandTypen)
		{
			List<TypEintrag> result = new List<TypEintrag>();
			foreach (int datenpunkt in GegenstromUtilities.HoleMöglicheHöhenTypen(baureihe, null, plattenabstandTypen))
			{
				result.Add(GegenstromUtilities.HoleTypEintrag(datenpunkt));
			}

			return result;
		}

		private List<PlattenabstandEintrag> HolePlattenabstandEintrage(GegenstromTypen.Baureihe baureihe, int? höhenTyp)
		{
			List<PlattenabstandEintrag> result = new List<PlattenabstandEintrag>();
			List<int> lAllePlattenabstandTypen = GegenstromUtilities.HoleMöglichePlattenabstandTypen(baureihe, höhenTyp);

			foreach(int plattenAbstand in lAllePlattenabstandTypen )
			{
				result.Add(new PlattenabstandEintrag(plattenAbstand));
			}

			return result;
		}

		#region Berechnung

		/// <summary>
		/// Public entry for a calculation; with synchron true the calculation runs before this
		/// returns.
		/// </summary>
		public void BerechneWerte(Fall fall, bool synchron)
		{
			WerteBerechnen(fall, synchron);
		}

		/// <summary>
		/// Example: an asynchronous request for Fall1 stores Fall1, sets the flag and posts
		/// WerteBerechnenDelayed. A Fall2 request that arrives before the post runs finds the flag
		/// set and, since the case differs, switches to Fall.undef so both cases are computed once.
		/// Without a window handle BeginInvoke cannot post, so an asynchronous request is then
		/// dropped. A synchronous call runs the merged request at once, and the posted call later
		/// finds the flag cleared and returns.
		/// </summary>
		private void WerteBerechnen(Fall fall, bool synchron)
		{
			// Nur dann ausführen, wenn das Handle für das Control erzeugt wurde.
			// Sonst gibt es eine Exception.
			if (synchron || this.IsHandleCreated)
			{
				if (!m_BerechnungAbgelegt)
				{
					m_FallDelayed = fall;
					m_BerechnungAbgelegt = true;

					// zur Entkopplung des Aufrufs der Berechnung.
					// Sonst wird das Drop-Down-Fenster nicht geschlossen.
					if (!synchron)
						BeginInvoke(new ThreadStart(WerteBerechnenDelayed));
				}
				else
				{
					if (fall != m_FallDelayed)
						m_FallDelayed = Fall.undef;
				}

				if (synchron)
					WerteBerechnenDelayed();
			}
		}

		/// <summary>
		/// Ends at once when an earlier synchronous run already handled the queued request.
		/// </summary>
		private void WerteBerechnenDelayed()
		{
			if (!m_BerechnungAbgelegt)
				return;

			try
			{
				string old = HoleTyp();
				Fall fallDelayed = m_FallDelayed;

				if (fallDelayed == Fall.undef || fallDelayed == Fall.Fall1)
					BerechneTauscher(Fall.Fall1);

				// Case 2 is also recalculated when case 1 has a bypass without a manual width,
				// because case 2 then borrows case 1's computed bypass width. The borrowed width
				// is set only for the calculation and reset to null afterwards, so case 2's bypass
				// stays automatic.
				if (fallDelayed == Fall.undef || fallDelayed == Fall.Fall2 ||
						(m_Fall1Tauscher.Bypass.MitBypass && m_Fall1Tauscher.Bypass.ManuelleBypassBreite == null))
				{
					bool bypassÜbernehmen = IstFall1Erfolgreich &&
						m_Fall1Tauscher.Bypass.MitBypass && m_Fall1Tauscher.Bypass.ManuelleBypassBreite == null;
					if (bypassÜbernehmen)
					{
						m_Fall2Tauscher.Bypass.ManuelleBypassBreite = m_Fall1Tauscher.BypassBreite;
						m_Fall2Tauscher.IstBypassbreiteÜbernommenVonFall1 = true;
					}

					BerechneTauscher(Fall.Fall2);

					if (bypassÜbernehmen)
					{
						m_Fall2Tauscher.Bypass.ManuelleBypassBreite = null;
						m_Fall2Tauscher.IstBypassbreiteÜbernommenVonFall1 = false;
					}
				}

				AktualisiereAbmessungen();
				AktualisiereTypSuchenButton();

				// The product type is compared before and after, so listeners hear of a type that
				// changed through the calculation alone.
				if (old != HoleTyp())
					OnProduktEigenschaftenChanged();

			}
			finally
			{
				// Cleared in finally so a calculation that throws does not block every later
				// request.
				m_BerechnungAbgelegt = false;
			}
		}

		/// <summary>
		/// Marks the width invalid when it lies outside the limits of the current type, then sets
		/// the limits. Example: width 150 and minimum 200 makes the field invalid, and
		/// HoleFehlendeEingabeMeldung then reports the width as missing. An empty field (null)
		/// compares false and stays as it is.
		/// </summary>
		private void MinMaxBreiteSetzen()
		{
			double minTauscherBreite = GegenstromBerechnungen.HoleMinTauscherBreite(m_Fall1Tauscher.GegenstromTyp);
			if (txtBreite.ValueOrNull < minTauscherBreite)
				txtBreite.SetInvalid();
			txtBreite.MinValue = minTauscherBreite;

			double maxTauscherBreite = GegenstromUtilities.HoleMaxTauscherBreite(m_Fall1Tauscher.GegenstromTyp);
			if (txtBreite.ValueOrNull > maxTauscherBreite)
				txtBreite.SetInvalid();
			txtBreite.MaxValue = maxTauscherBreite;
		}

		/// <summary>
		/// Berechnet alle Produkteigenschaften neu und tritt das Ereignis <see cref="ProduktEigenschaftenChanged"/> ein.
		/// </summary>
		private void ProdukteigenschaftenGeändert()
		{
			if (!m_Context.InLoading)
			{
				MinMaxBreiteSetzen();
				WerteBerechnen(Fall.undef, false);
				OnProduktEigenschaftenChanged();
			}
		}

		private void OnProduktEigenschaftenChanged()
		{
			if (ProduktEigenschaftenChanged != null)
			{
				ProduktEigenschaftenChanged.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Clears the warnings and the computed flag, then checks the context's inputs for this
		/// case and, if they are complete, the width and type here. Without a context these checks
		/// are skipped. Only with no message does the calculation run. A WinpolyException becomes
		/// the message; an unsuccessful run without an exception gets a generic message. On success
		/// the product reads the exchanger parameters for this case. Afterwards the flag and
		/// message are stored and ErgebnisseChanged is raised for the case.
		/// </summary>
		private void BerechneTauscher(Fall fall)
		{
			Gegenstrom tauscher = (fall == Fall.Fall1 ? m_Fall1Tauscher : m_Fall2Tauscher);
			FehlerMeldung fehlerMeldung = null;

			bool istErfolgreich = false;
			tauscher.Warnungen = null;
			tauscher.Berechnet = false;

			if (m_Context != null)
			{
				fehlerMeldung = m_Context.HoleFehlendeEingabeMeldung(fall);

				// Wenn die Eingaben vollständig sind, dann die Berechnung selbst durchführen
				if (fehlerMeldung == null)
				{
					fehlerMeldung = HoleFehlendeEingabeMeldung();
				}
			}

			if (fehlerMeldung == null)
			{
				try
				{
					GegenstromBerechnungen.BerechneTauscher(tauscher, m_EnvironmentMode, true);

					istErfolgreich = tauscher.Berechnet;
				}
				catch (WinpolyException ex)
				{
					fehlerMeldung = new FehlerMeldung(ex);
				}

				if (istErfolgreich == false && fehlerMeldung == null)
				{
					fehlerMeldung = new FehlerMeldung("GegenstromTauscher.Meldungen.BerechnungNichtMöglich");
				}

				if (istErfolgreich == true && m_Context != null)
				{
					m_Context.Produkt.LeseTauscherParameter(fall, (fall == Fall.Fall1 ? m_Context.Fall1Tauscher : m_Context.Fall2Tauscher), false);
				}
			}

			SetzeIstErfolgreich(fall, istErfolgreich);
			SetzeFehlerMeldung(fall, fehlerMeldung);

			SetzeIstErfolgreich(fall, istErfolgreich);
			if (ErgebnisseChanged != null)
			{
				ErgebnisseChanged.Invoke(this, new ErgebnisseChangedEventArgs(fall));
			}
		}

		/// <summary>
		/// Fall.undef stores nothing.
		/// </summary>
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

		/// <summary>
		/// The width is checked before the type, so only the first missing input is reported.
		/// </summary>
		internal FehlerMeldung HoleFehlendeEingabeMeldung()
		{
			if (!this.txtBreite.IsValid)
			{
				return new FehlerMeldung("GegenstromTauscher.Meldungen.BreiteNichtVorhanden");
			}

			if (cbTyp.SelectedIndex < 0)
			{
				return new FehlerMeldung("GegenstromTauscher.Meldungen.TypNichtVorhanden");
			}

			return null;
		}

		/// <summary>
		/// Raises the event only when the value actually changes; every case other than Fall1
		/// updates case 2.
		/// </summary>
		private void SetzeIstErfolgreich(Fall fall, bool erfolgreich)
		{
			if (fall == Fall.Fall1)
			{
				if (erfolgreich != m_IstFall1Erfolgreich)
				{
					m_IstFall1Erfolgreich = erfolgreich;
					if (IstFall1ErfolgreichChanged != null)
					{
						IstFall1ErfolgreichChanged.Invoke(this, EventArgs.Empty);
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
						IstFall2ErfolgreichChanged.Invoke(this, EventArgs.Empty);
					}
				}
			}
		}

		/// <summary>
		/// Prefers case 1's product type, falls back to case 2, and gives null when neither case is
		/// computed.
		/// </summary>
		private string HoleTyp()
		{
			if (m_Fall1Tauscher.Berechnet)
			{
				return m_Fall1Tauscher.ProduktTyp;
			}
			if (m_Fall2Tauscher.Berechnet)
			{
				return m_Fall2Tauscher.ProduktTyp;
			}
			return null;
		}

		#endregion Berechnung

		#region Aktualisierung der Anzeige

        /// <summary>
        /// AHRI 1360-2012
        /// Für AHRI wurde eine neue Kategorie eingeführt für Gehäuse-Materialien.
        /// </summary>
		private void AktualisiereGehäuseMaterialien()
		{
			cbGehäuseMaterial.SelectedIndexChanged -= cbGehäuseMaterial_SelectedIndexChanged;

			GehäuseMaterialEintrag gehäuseMaterialEintrag = cbGehäuseMaterial.SelectedItem as GehäuseMaterialEintrag;
			int? alteSelektion = null;
			if (gehäuseMaterialEintrag != null)
			{
				alteSelektion = gehäuseMaterialEintrag.Value;
			}

			UIUtilities.FülleComboBox(cbGehäuseMaterial, HoleGehäuseMaterialEinträge(HoleGewählteBaureihe(), HoleGewähltenTyp(), HoleGewähltenPlattenabstand()), false);

			if (alteSelektion != null)
			{
				UIUtilities.SetzeComboBoxSelektion(cbGehäuseMaterial, (int)alteSelektion);
				if (cbGehäuseMaterial.SelectedIndex < 0)
				{
					cbGehäuseMaterial.SelectedIndex = 0;
				}
			}
			else
			{
				cbGehäuseMaterial.SelectedIndex = 0;
			}

			// Werte von Gehäusematerial aus dem neu gewählten Typen in Produkt übernehmen
			m_Fall1Tauscher.Gehäusematerial = ((GehäuseMaterialEintrag)cbGehäuseMaterial.SelectedItem).TypedValue;
			m_Fall2Tauscher.Gehäusematerial = m_Fall1Tauscher.Gehäusematerial;

			cbGehäuseMaterial.SelectedIndexChanged += new EventHandler(cbGehäuseMaterial_SelectedIndexChanged);
		}

		/// <summary>
		/// Befüllt die Combobox mit den vorkommenden Blockmaterialien.
		/// </summary>
		private void AktualisiereBlockMaterialien()
		{
			cbBlockMaterial.SelectedIndexChanged -= cbBlockMaterial_SelectedIndexChanged;

			var höhenTyp = HoleGewähltenTyp();
			var plattenabstandTyp = HoleGewähltenPlattenabstand();
			UIUtilities.FülleComboBox(cbBlockMaterial, HoleBlockMaterialEinträge(HoleGewählteBaureihe(), höhenTyp, plattenabstandTyp), false);

			PlattentauscherTypen.Blockmaterial? gewähltesBlockMaterial =
				m_BlockmaterialHistorie.HoleLetzteAuswahlOderDefault(HoleGewählteBaureihe());
			if (höhenTyp != null)
			{
				var möglicheBlockmaterialien = GegenstromUtilities.HoleMöglicheBlockmaterialien(HoleGewählteBaureihe(), höhenTyp, null);
				if (!möglicheBlockmaterialien.Contains(gewähltesBlockMaterial.Value))
				{
					gewähltesBlockMaterial = null;
				}
			}
			if (cbBlockMaterial.SelectedItem != null)
			{
				if (gewähltesBlockMaterial != null)
				{
					UIUtilities.SetzeComboBoxSelektion(cbBlockMaterial, (int)gewähltesBlockMaterial);
				}
				if (cbBlockMaterial.SelectedIndex < 0 && cbBlockMaterial.Items.Count > 0)
				{
					cbBlockMaterial.SelectedIndex = 0;
				}

				// Werte aus neu gewähltem Blockmaterial in Produkt übernehmen
				m_Fall1Tauscher.Blockmaterial = ((BlockMaterialEintrag)cbBlockMaterial.SelectedItem).TypedValue;
				m_Fall2Tauscher.Blockmaterial = m_Fall1Tauscher.Blockmaterial;
			}


			cbBlockMaterial.SelectedIndexChanged += new EventHandler(cbBlockMaterial_SelectedIndexChanged);
		}

		/// <summary>
		/// Aktualisiert die Ausgabefelder mit den zur Verfügung stehenden Abmessungen sowie alle Angaben die sich dadurch auch
		/// ergeben.
		/// </summary>
		private void AktualisiereAbmessungen()
		{
			Gegenstrom tauscher = HoleTauscherFürErgebnisse();

			//
			// Zusatzinformationen
			//
			if (tauscher.Berechnet)
			{
				groupBoxAbmessungen.Text = GegenstromUtilities.HoleErweitertenAnzeigeProduktTyp(tauscher);
				this.txtAbmessungA.Value = (double?)tauscher.AbmessungA;
				this.txtAbmessungB.Value = (double?)tauscher.AbmessungB;
				this.txtAbmessungC.Value = (double?)tauscher.AbmessungC;
				this.txtAbmessungH.Value = (double?)tauscher.AbmessungH;
				this.txtAbmessungD.Value = (double?)tauscher.AbmessungD;
				this.txtAbmessungE.Value = (double?)tauscher.AbmessungE;
				this.txtAbmessungL.Value = (double?)tauscher.AbmessungL;
				this.txtAbmessungT.Value = (double?)tauscher.AbmessungT;
				this.txtAbmessungF.Value = (double?)tauscher.AbmessungF;
				this.txtAbmessungPlattenabstand.Value = (double?)GegenstromUtilities.HolePlattenabstand(tauscher);

				// AHRI ist die Tiefe F auf die aussenkante bezogen, nicht direkt zum lichten Abstand der Platten.
				this.txtAbmessungF.Visible = (tauscher.AbmessungF != null);
				this.lblF.Visible = (tauscher.AbmessungF != null);

                // AHRI 1360-2012: Dicke "T" des Tauscherblocks
                this.txtAbmessungT.Visible = (tauscher.AbmessungT != null);
                this.lblT.Visible = (tauscher.AbmessungT != null);

				// AHRI ist die E-Seite auf die aussenkante bezogen.
				this.lblE.Visible = (tauscher.AbmessungE != null);
				this.txtAbmessungE.Visible = (tauscher.AbmessungE != null);

				this.lblL.Visible = (tauscher.AbmessungL != null);
                this.txtAbmessungL.Visible = (tauscher.AbmessungL != null);
				this.lblC.Visible = (tauscher.AbmessungC != null);
				this.txtAbmessungC.Visible = (tauscher.AbmessungC != null);

				if (tauscher.BypassBreite != null)
				{
					this.txtAbmessungBypassMass.Value = GegenstromUtilities.HoleBypassAbmessung(tauscher);
					lblBypassMass.Visible = true;
					txtAbmessungBypassMass.Visible = true;
				}
				else
				{
					lblBypassMass.Visible = false;
					txtAbmessungBypassMass.Visible = false;
				}

				// Ausgabe des Gewichts
				AktualisiereGewicht();

				// Ausgabe des Preises
				string preisAlum = GegenstromUtilities.HolePreis(tauscher, false, "---");
				string preisEvbeto = null;
				// A second price is added in parentheses only when prices are selectable and it
				// differs, e.g. "1200" and "1350" give "1200 (1350)".
				if (AllgemeineParameter.PreiseWählbar)
				{
					preisEvbeto = GegenstromUtilities.HolePreis(tauscher, true, "---");
				}
				if (preisEvbeto == preisAlum || String.IsNullOrEmpty(preisEvbeto))
				{
					this.txtPreis.Text = preisAlum;
				}
				else
				{
					this.txtPreis.Text = preisAlum + " (" + preisEvbeto + ")";
				}
			}
			else
			{
				groupBoxAbmessungen.Text = TextService.Get("frmMain.groupBoxAbmessungen.Text");
				this.txtAbmessungA.Value = null;
				this.txtAbmessungB.Value = null;
				this.txtAbmessungC.Value = null;
				this.txtAbmessungD.Value = null;
				this.txtAbmessungH.Value = null;
				this.txtAbmessungE.Value = null;
				this.txtAbmessungL.Value = null;
				this.txtAbmessungPlattenabstand.Value = null;
				this.txtAbmessungBypassMass.Value = null;

				this.txtPreis.Text = null;
			}

			// Die Höhe der Texboxen neu einstellen.
			LayoutAbmessungenControls();

			// The picture is refreshed even without a result, and the hint label appears whenever
			// the picture is not realistic.
			TauscherBild bild = GegenstromUtilities.HoleTauscherBild(tauscher);
			Image image = bild.Bild;
			this.lblBildHinweis.Visible = !bild.IstRealistisch;

			// Das Bild wird neu gezeichnet.
			tauscherBildControl.AktualisiereBild(image);

			string lieferbestandteile = GegenstromUtilities.HoleLieferbestandteile(tauscher);
			if (tauscher.Berechnet && !String.IsNullOrEmpty(lieferbestandteile))
			{
				lblLieferbestandteile.Visible = true;
				txtLieferbestandteile.Visible = true;
				this.txtLieferbestandteile.Text = lieferbestandteile;
			}
			else
			{
				lblLieferbestandteile.Visible = false;
				txtLieferbestandteile.Visible = false;
			}

			AktualisiereBreiteGeteilt(tauscher, tauscher.Berechnet);
			AktualisiereInfosLink(tauscher.Berechnet);
		}

		/// <summary>
		/// Places the info icon just right of the group box caption at x = 8 + text width + 5, e.g.
		/// a caption 120 px wide puts it at 133. Measuring the caption needs the handle, so the
		/// icon keeps its place before the handle exists.
		/// </summary>
		private void AktualisiereInfosLink(bool istErfolgreich)
		{
			pictureBoxTypInfos.Visible = istErfolgreich;

			if (istErfolgreich && groupBoxAbmessungen.IsHandleCreated)
			{
				using (Graphics g = groupBoxAbmessungen.CreateGraphics())
				{
					Size groupBoxTextSize = TextRenderer.MeasureText(g, groupBoxAbmessungen.Text, groupBoxAbmessungen.Font);
					pictureBoxTypInfos.Location = new Point(8 + groupBoxTextSize.Width + 5, pictureBoxTypInfos.Top);
				}
			}
		}

		/// <summary>
		/// The bypass description becomes a multi-line tooltip on the info icon; the icon is hidden
		/// when there is no bypass or no text.
		/// </summary>
		private void AktualisiereBypassBeschreibung()
		{
			string beschreibung = this.m_Fall1Tauscher.Bypass.HoleTextBeschreibung(m_UnitSystemManager, m_Fall1Tauscher.Plattenanordnung,
				Environment.NewLine, null, false);
			if (String.IsNullOrEmpty(beschreibung) || m_Fall1Tauscher.Bypass.MitBypass == false)
			{
				pictureBoxBypassInfo.Visible = false;
			}
			else
			{
				pictureBoxBypassInfo.Visible = true;
				toolTip.SetToolTip(pictureBoxBypassInfo, beschreibung);
			}
		}

		private void AktualisiereTypSuchenButton()
		{
			buttonTypSuchen.Enabled = true;
		}



		/// <summary>
		/// Diese Methode aktiviert/deaktiviert das CheckBox-Control 'chkBreiteGeteilt'. Außerdem wird geprüft, ob der Wert des Controls
		/// geändert werden müsste.
		/// </summary>
		/// <param name="tauscher">Der Tauscher, dessen Werte angezeigt werden.</param>
		/// <param name="gültig">Gibt an, ob die angezeigten Werte gültig sind.</param>
		private void AktualisiereBreiteGeteilt(Gegenstrom tauscher, bool gültig)
		{
			if (gültig && tauscher.TeilungNotwendig)
			{
				chkBreiteGeteilt.CheckedChanged -= chkBreiteGeteilt_CheckedChanged;
				chkBreiteGeteilt.Checked = true;
				chkBreiteGeteilt.Enabled = false;
				chkBreiteGeteilt.CheckedChanged += new EventHandler(chkBreiteGeteilt_CheckedChanged);
			}
			else
			{
				chkBreiteGeteilt.CheckedChanged -= chkBreiteGeteilt_CheckedChanged;
				this.chkBreiteGeteilt.Enabled = true;
				this.chkBreiteGeteilt.Checked = tauscher.BreiteGeteilt;
				chkBreiteGeteilt.CheckedChanged += new EventHandler(chkBreiteGeteilt_CheckedChanged);
			}
		}

		#endregion Aktualisierung der Anzeige

		#region Ereignisbehandlung

		/// <summary>
		/// For the CR series, aluminium housing selects the aluminium block and coated housing
		/// selects the epoxy block. That selection runs the block handler, which maps back to the
		/// same housing, and SetzeGehäuseMaterialComboBox then changes nothing, so the pair settles
		/// after one round. The two recalculation requests are merged by WerteBerechnen.
		/// </summary>
		private void cbGehäuseMaterial_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_Context.InApplyTexts)
			{
				return;
			}
			if (m_Context.InLoading)
			{
				return;
			}

			if (cbGehäuseMaterial.SelectedItem != null)
			{
				m_Fall1Tauscher.Gehäusematerial = ((GehäuseMaterialEintrag)cbGehäuseMaterial.SelectedItem).TypedValue;
				m_Fall2Tauscher.Gehäusematerial = m_Fall1Tauscher.Gehäusematerial;

				if (BlockUndGehäuseMaterialienSynchronisieren())
				{
					switch (m_Fall1Tauscher.Gehäusematerial)
					{
						case PlattentauscherTypen.Gehäusematerial.Aluminium:
							SetzeBlockMaterialComboBox(PlattentauscherTypen.Blockmaterial.Aluminium);
							break;
						case PlattentauscherTypen.Gehäusematerial.AluRALbeschichtet:
							SetzeBlockMaterialComboBox(PlattentauscherTypen.Blockmaterial.AluminiumEpoxy);
							break;
					}
				}

				ProdukteigenschaftenGeändert();
			}
		}

		/// <summary>
		/// The chosen block material is stored per series in the history before it is written into
		/// both exchangers.
		/// </summary>
		private void cbBlockMaterial_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_Context.InApplyTexts)
			{
				return;
			}
			if (m_Context.InLoading)
			{
				return;
			}

			if (cbBlockMaterial.SelectedItem != null)
			{
				PlattentauscherTypen.Blockmaterial blockMaterial = ((BlockMaterialEintrag)cbBlockMaterial.SelectedItem).TypedValue;
				m_BlockmaterialHistorie.SpeichereAuswahl(HoleGewählteBaureihe(), blockMaterial);

				m_Fall1Tauscher.Blockmaterial = blockMaterial;
				m_Fall2Tauscher.Blockmaterial = m_Fall1Tauscher.Blockmaterial;

				if (BlockUndGehäuseMaterialienSynchronisieren())
				{
					switch (m_Fall1Tauscher.Blockmaterial)
					{
						case PlattentauscherTypen.Blockmaterial.Aluminium:
							SetzeGehäuseMaterialComboBox(PlattentauscherTypen.Gehäusematerial.Aluminium);
							break;
						case PlattentauscherTypen.Blockmaterial.AluminiumEpoxy:
							SetzeGehäuseMaterialComboBox(PlattentauscherTypen.Gehäusematerial.AluRALbeschichtet);
							break;
					}
				}

				ProdukteigenschaftenGeändert();
			}
		}

		/// <summary>
		/// Detaches itself while the dependent lists are rebuilt. The order is: spacing entries for
		/// the new type (restored from the history), the type description, clearing the base type,
		/// then housing and block materials. The bypass and orientation corrections run after the
		/// handler is reattached, even when no type is selected.
		/// </summary>
		private void cbTyp_SelectedValueChanged(object sender, EventArgs e)
		{
			if (m_Context.InApplyTexts)
			{
				return;
			}

			cbTyp.SelectedValueChanged -= cbTyp_SelectedValueChanged;

			if (cbTyp.SelectedItem != null)
			{
				AktualisierePlattenabstandEinträge(HoleGewählteBaureihe(), HoleGewähltenTyp());
				AktualisiereGegenstromTyp(HoleGewähltenTyp(), HoleGewähltenPlattenabstand(), HoleGewählteBaureihe());
				LöscheGrundTyp();
				AktualisiereGehäuseMaterialien();
				AktualisiereBlockMaterialien();
			}

			cbTyp.SelectedValueChanged += new EventHandler(cbTyp_SelectedValueChanged);

			KorrigiereBypass();
			KorrigierePlattenanordnung();
			ProdukteigenschaftenGeändert();
		}

		/// <summary>
		/// The flag keeps this selection made by code out of the spacing history; without a type
		/// the list is filled but no selection is restored.
		/// </summary>
		private void AktualisierePlattenabstandEinträge(GegenstromTypen.Baureihe baureihe, int? typ)
		{
			m_InAktualisierePlattenabstandEinträge = true;

			UIUtilities.FülleComboBox(cbPlattenabstand, HolePlattenabstandEintrage(baureihe, typ), false);
			if (typ != null)
			{
				UIUtilities.SetzeComboBoxSelektion(cbPlattenabstand, m_PlattenabstandHistorie.HoleLetzteAuswahlOderDefault(baureihe, typ.Value));
			}

			m_InAktualisierePlattenabstandEinträge = false;
		}

		private void cbPlattenabstand_SelectedValueChanged(object sender, EventArgs e)
		{
			if (m_Context.InApplyTexts)
			{
				return;
			}

			cbPlattenabstand.SelectedValueChanged -= cbPlattenabstand_SelectedValueChanged;

			// The values are read before anything changes, so the history stores the pair that was
			// actually selected.
			int? höhenTyp = HoleGewähltenTyp();
			int? plattenabstandTyp = HoleGewähltenPlattenabstand();
			GegenstromTypen.Baureihe baureihe = HoleGewählteBaureihe();

			if (cbPlattenabstand.SelectedItem != null)
			{
				AktualisiereGegenstromTyp(höhenTyp, plattenabstandTyp, baureihe);
				LöscheGrundTyp();
				AktualisiereGehäuseMaterialien();
				AktualisiereBlockMaterialien();
			}

			// Only a choice made by the user is stored; refills from
			// AktualisierePlattenabstandEinträge are skipped.
			if (plattenabstandTyp != null && höhenTyp != null && !m_InAktualisierePlattenabstandEinträge)
			{
				m_PlattenabstandHistorie.SpeichereAuswahl(baureihe, höhenTyp.Value, plattenabstandTyp.Value);
			}

			cbPlattenabstand.SelectedValueChanged += new EventHandler(cbPlattenabstand_SelectedValueChanged);

			ProdukteigenschaftenGeändert();
		}

		/// <summary>
		/// With both values set, the description is built from them. Otherwise it falls back to the
		/// first height type of the series and the first spacing listed for the given height (or
		/// for the series when the height is null). Both lists must not be empty, because element 0
		/// is read.
		/// </summary>
		private void AktualisiereGegenstromTyp(int? höhenTyp, int? plattenabstandTyp, GegenstromTypen.Baureihe baureihe)
		{
			if (höhenTyp != null && plattenabstandTyp != null)
			{
				m_Fall1Tauscher.GegenstromTyp = new GegenstromTypBeschreibung(baureihe, höhenTyp.Value, plattenabstandTyp.Value);
				m_Fall2Tauscher.GegenstromTyp = m_Fall1Tauscher.GegenstromTyp;
				return;
			}

			int ersterHöhenTyp = GegenstromDatenpunkte.HoleAlleHöhenTypen(baureihe, null)[0];
			int ersterPlattenabstandTyp = GegenstromDatenpunkte.HoleAllePlattenabstandTypen(baureihe, höhenTyp)[0];
			m_Fall1Tauscher.GegenstromTyp = new GegenstromTypBeschreibung(baureihe, ersterHöhenTyp, ersterPlattenabstandTyp);
			m_Fall2Tauscher.GegenstromTyp = m_Fall1Tauscher.GegenstromTyp;
		}

		/// <summary>
		/// Invalid input leaves the model width unchanged but still runs the bypass correction and
		/// a recalculation, which then reports the missing width.
		/// </summary>
		private void txtBreite_ValueChanged(object sender, EventArgs e)
		{
			if (txtBreite.IsValid)
			{
				m_Fall1Tauscher.Breite = txtBreite.Value;
				m_Fall2Tauscher.Breite = m_Fall1Tauscher.Breite;
				LöscheGrundTyp();
			}

			KorrigiereBypass();
			ProdukteigenschaftenGeändert();
		}

		private void chkBreiteGeteilt_CheckedChanged(object sender, EventArgs e)
		{
			if (m_Context.InLoading)
			{
				return;
			}

			m_Fall1Tauscher.BreiteGeteilt = chkBreiteGeteilt.Checked;
			m_Fall2Tauscher.BreiteGeteilt = m_Fall1Tauscher.BreiteGeteilt;
			ProdukteigenschaftenGeändert();
		}

		/// <summary>
		/// Returning to Stehend restores a clone of the last bypass chosen for that orientation;
		/// both cases then share the same Bypass instance.
		/// </summary>
		private void optStehend_CheckedChanged(object sender, EventArgs e)
		{
			if (m_Context.InLoading)
			{
				return;
			}

			m_Fall1Tauscher.Plattenanordnung = optStehend.Checked ? PlattentauscherTypen.Plattenanordnung.Stehend
				: PlattentauscherTypen.Plattenanordnung.Liegend;
			m_Fall2Tauscher.Plattenanordnung = m_Fall1Tauscher.Plattenanordnung;

			if (m_Fall1Tauscher.Plattenanordnung == PlattentauscherTypen.Plattenanordnung.Stehend && m_LetzterStehendBypass != null)
			{
				m_Fall1Tauscher.Bypass = m_LetzterStehendBypass.Clone();
				m_Fall2Tauscher.Bypass = m_Fall1Tauscher.Bypass;
			}

			KorrigiereBypass();
			ProdukteigenschaftenGeändert();
		}

		private void optModell_CheckedChanged(object sender, EventArgs e)
		{
			if (m_Context.InLoading)
			{
				return;
			}

			ModellGeändert();
		}

		/// <summary>
		/// Behandelt den Klick auf 'Suchen'.
		/// </summary>
		/// <param name="sender">Das ButtonTypSuchen-Control.</param>
		/// <param name="e">Daten.</param>
		private void buttonTypSuchen_Click(object sender, EventArgs e)
		{
			// Workaround: hier noch MSGBOX anzeigen, da hier erst WerteBerechnen(undef) aufgerufen wird.
			// Beim erstmaligen Öffnen soll noch nicht die Eingaben der Gegenseite verwendet werden!
			bool datenFall1Vollständig = m_Context.HoleFehlendeEingabeMeldung(Fall.Fall1) == null;
			bool datenFall2Vollständig = m_Context.HoleFehlendeEingabeMeldung(Fall.Fall2) == null;
			if (!(datenFall1Vollständig || datenFall2Vollständig))
			{
				MessageBox.Show(
					TextService.Get("Plattentauscher.Meldungen.UngenügendEintrittsWerte"),
					"Winpoly.Net", MessageBoxButtons.OK, MessageBoxIcon.Warning);

				return;
			}

			string beschreibung = null;
			if (datenFall1Vollständig)
			{
				beschreibung = TextService.Get("Allgemein.Ausdruck.Fall1");
			}
			else
			{
				beschreibung = TextService.Get("Allgemein.Ausdruck.Fall2");
			}

			Gegenstrom tauscher = (datenFall1Vollständig ? m_Fall1Tauscher.Clone() : m_Fall2Tauscher.Clone());
			frmGegenstromTypSuche frm = new frmGegenstromTypSuche(tauscher, this.m_EnvironmentMode, m_Context, beschreibung, m_UnitSystemManager);
			if (frm.ShowDialog(this) == DialogResult.OK && frm.IstTypGewählt && frm.VerwendeteSuchEinstellungen != null)
			{
				if (frm.VerwendeteSuchEinstellungen.Breite.HasValue == false)
				{
					throw new NotSupportedException();
				}

				this.txtBreite.Value = frm.VerwendeteSuchEinstellungen.Breite.Value;
				m_Fall1Tauscher.Breite = txtBreite.Value;
				m_Fall2Tauscher.Breite = m_Fall1Tauscher.Breite;

				// Die Derivate Z,A,B, etc. vom Produktcode ableiten
				string produktTyp = frm.GewählterTyp;
				m_Fall1Tauscher.GegenstromTyp = new GegenstromTypBeschreibung(produktTyp);
				m_Fall2Tauscher.GegenstromTyp = m_Fall1Tauscher.GegenstromTyp;
				int plattenabstand = m_Fall1Tauscher.GegenstromTyp.PlattenabstandTyp;

				// Die Ausgabe in die Felder schreiben
				UIUtilities.SetzeComboBoxSelektion(cbTyp, m_Fall1Tauscher.GegenstromTyp.HöhenTyp);
				UIUtilities.SetzeComboBoxSelektion(cbPlattenabstand, plattenabstand);
				UIUtilities.SetzeComboBoxSelektion(cbBlockMaterial, (int)HoleBlockMaterialVonProduktTyp(produktTyp));
				UIUtilities.SetzeComboBoxSelektion(cbGehäuseMaterial, (int)HoleGehäuseMaterialVonTyp(produktTyp));

				if (!String.IsNullOrEmpty(frm.VerwendeteSuchEinstellungen.Kundentyp))
				{
					m_Fall1Tauscher.DimensionenVomGerätetyp = frm.VerwendeteSuchEinstellungen.Kundentyp;
					m_Fall2Tauscher.DimensionenVomGerätetyp = m_Fall1Tauscher.DimensionenVomGerätetyp;
					lblGrundtyp.Text = frm.VerwendeteSuchEinstellungen.Kundentyp;
					lblGrundtyp.Visible = true;
				}
				else
				{
					m_Fall1Tauscher.DimensionenVomGerätetyp = null;
					m_Fall2Tauscher.DimensionenVomGerätetyp = null;
					lblGrundtyp.Visible = false;
				}

				AktualisiereBypassBeschreibung();

				ProdukteigenschaftenGeändert();
			}
		}

		/// <summary>
		/// When the type allows exactly one block material, that one is used; otherwise a code
		/// starting with "CB" gives the epoxy block and any other code the aluminium block.
		/// </summary>
		private PlattentauscherTypen.Blockmaterial HoleBlockMaterialVonProduktTyp(string produktTyp)
		{
			var typeForProduct = new GegenstromTypBeschreibung(produktTyp);
			var filteredBlockMaterial = GegenstromUtilities.HoleMöglicheBlockmaterialien(typeForProduct.Baureihe, typeForProduct.HöhenTyp, typeForProduct.PlattenabstandTyp);
			if (filteredBlockMaterial.Count() == 1)
			{
				return filteredBlockMaterial.First();
			}

			if (produktTyp.StartsWith("CB"))
			{
				return PlattentauscherTypen.Blockmaterial.AluminiumEpoxy;
			}
			else
			{
				return PlattentauscherTypen.Blockmaterial.Aluminium;
			}
		}

		/// <summary>
		/// Parses the second dash-separated part of the code with the invariant culture: 1 gives
		/// PP, 2 Aluminium, 3 AluRALbeschichtet, 4 StahlVerzinkt, and anything else undef. A code
		/// without a dash throws IndexOutOfRangeException, and a part that is not a number throws
		/// FormatException.
		/// </summary>
		private PlattentauscherTypen.Gehäusematerial HoleGehäuseMaterialVonTyp(string produktTyp)
		{
			var produktTypArray = produktTyp.Split('-');
			var typeCode = int.Parse(produktTypArray[1], CultureInfo.InvariantCulture);

			switch (typeCode)
			{
				case 1:
					return PlattentauscherTypen.Gehäusematerial.PP;
				case 2:
					return PlattentauscherTypen.Gehäusematerial.Aluminium;
				case 3:
					return PlattentauscherTypen.Gehäusematerial.AluRALbeschichtet;
				case 4:
					return PlattentauscherTypen.Gehäusematerial.StahlVerzinkt;
				default:
					return PlattentauscherTypen.Gehäusematerial.undef;
			}
		}

		/// <summary>
		/// Removes the customer type taken from the search, since any manual edit means the
		/// dimensions no longer come from that type.
		/// </summary>
		private void LöscheGrundTyp()
		{
			lblGrundtyp.Visible = false;
			m_Fall1Tauscher.DimensionenVomGerätetyp = null;
			m_Fall2Tauscher.DimensionenVomGerätetyp = null;
		}

		/// <summary>
		/// Behandelt den Klick auf 'Bypass'.
		/// </summary>
		/// <param name="sender">Das ButtonBypass-Control.</param>
		/// <param name="e">Daten.</param>
		private void buttonBypass_Click(object sender, EventArgs e)
		{
			bool fall1Vollständig = m_Context.HoleFehlendeEingabeMeldung(Fall.Fall1) == null &&
				this.HoleFehlendeEingabeMeldung() == null;
			bool fall2Vollständig = m_Context.HoleFehlendeEingabeMeldung(Fall.Fall2) == null &&
				this.HoleFehlendeEingabeMeldung() == null;
			GegenstromBypassContext context = new GegenstromBypassContext(m_Fall1Tauscher, m_Fall2Tauscher, m_EnvironmentMode,
				fall1Vollständig, fall2Vollständig);

			Range rangeMitKlappe = new Range(HoleMinBypassBreite(true), HoleMaxBypassBreite(true));
			Range rangeOhneKlappe = new Range(HoleMinBypassBreite(true), HoleMaxBypassBreite(true));
			Range rangeOhneKlappeOhneBlech = new Range(HoleMinBypassBreite(false), HoleMaxBypassBreite(false));
			bool ohneBlechMöglich = GegenstromUtilities.IstBypassMitBlechErlaubt(m_Fall1Tauscher.GegenstromTyp);

			frmBypassMitBildAuswahl frm = new frmBypassMitBildAuswahl(m_Fall1Tauscher.Bypass, context,
				rangeMitKlappe, rangeOhneKlappe, rangeOhneKlappeOhneBlech,
				m_Fall1Tauscher.Plattenanordnung, m_UnitSystemManager);
			if (frm.ShowDialog() == DialogResult.OK)
			{
				m_Fall1Tauscher.Bypass = frm.BypassBeschreibung;
				m_Fall2Tauscher.Bypass = frm.BypassBeschreibung;
				if (m_Fall1Tauscher.Plattenanordnung == PlattentauscherTypen.Plattenanordnung.Stehend)
				{
					m_LetzterStehendBypass = frm.BypassBeschreibung.Clone();
				}
				else
				{
					m_LetzterStehendBypass = null;
				}
				AktualisiereBypassBeschreibung();

				ProdukteigenschaftenGeändert();
			}
		}

		private double HoleMinBypassBreite(bool mitKlappe)
		{
			return GegenstromBerechnungen.HoleMinBypassBreite(mitKlappe, m_Fall1Tauscher, true);
		}

		/// <summary>
		/// Clamps the upper limit to the room left by the width. Example: width 1000, minimum
		/// exchanger width 600, absolute maximum 500 and minimum bypass 100 give max(100, min(500,
		/// 400)) = 400. A width of 650 leaves 50, which is raised to the minimum of 100. With an
		/// invalid width the absolute maximum applies.
		/// </summary>
		private double HoleMaxBypassBreite(bool mitKlappe)
		{
			if (!this.txtBreite.IsValid)
			{
				return GegenstromBerechnungen.HoleMaxBypassBreite(mitKlappe);
			}
			return Math.Max(
					GegenstromBerechnungen.HoleMinBypassBreite(mitKlappe, m_Fall1Tauscher, true),
					Math.Min(GegenstromBerechnungen.HoleMaxBypassBreite(mitKlappe),
						m_Fall1Tauscher.Breite - GegenstromBerechnungen.HoleMinTauscherBreite(m_Fall1Tauscher.GegenstromTyp)));
		}

		/// <summary>
		/// CR types with a height type of 81 or more leave the orientation free only for the listed
		/// heights. All others are forced to Stehend with both radios disabled. Lower CR heights
		/// and the other series are always free. The user's choice is saved only while the radios
		/// are still enabled, so a second lock does not overwrite it. Setting Checked runs
		/// optStehend_CheckedChanged, which writes the orientation and requests a recalculation.
		/// </summary>
		private void KorrigierePlattenanordnung()
		{
			// Vorerst gesperrt, ausser für manche CR2
			List<int> CR2PlattenObenGesperrt = new List<int>() { 106, 120, 134 };

			bool plattenOben;
			if (m_Fall1Tauscher.GegenstromTyp.Baureihe == GegenstromTypen.Baureihe.CR &&
				m_Fall1Tauscher.GegenstromTyp.HöhenTyp >= 81)
			{
				plattenOben = CR2PlattenObenGesperrt.Contains(m_Fall1Tauscher.GegenstromTyp.HöhenTyp);
			}
			else
			{
				plattenOben = true;
			}

			if (!plattenOben)
			{
				if (optStehend.Enabled)
				{
					m_LetzteGewähltePlattenanordnung = optStehend.Checked ? PlattentauscherTypen.Plattenanordnung.Stehend
						: PlattentauscherTypen.Plattenanordnung.Liegend;
				}

				// WICHTIG: Erst Checked, dann Enabled, sonst ist in jedem Fall das richtige gecheckt.
				optStehend.Checked = true;
				optLiegend.Checked = false;
				optLiegend.Enabled = false;
				optStehend.Enabled = false;

				m_Fall1Tauscher.Plattenanordnung = PlattentauscherTypen.Plattenanordnung.Stehend;
				m_Fall2Tauscher.Plattenanordnung = m_Fall1Tauscher.Plattenanordnung;
			}
			else
			{
				if (!optStehend.Enabled)
				{
					optStehend.Checked = m_LetzteGewähltePlattenanordnung == PlattentauscherTypen.Plattenanordnung.Stehend;
					optLiegend.Checked = !optStehend.Checked;
				}
				optLiegend.Enabled = true;
				optStehend.Enabled = true;
			}
		}

		/// <summary>
		/// Updates the bypass options allowed by the type in both cases and lets each bypass adjust
		/// its flags to them. With an active bypass, case 1 is fitted into the width limits for its
		/// flap setting. Only if that changed anything is case 2 fitted with the same limits, based
		/// on case 1's flap setting, and a recalculation requested.
		/// </summary>
		private void KorrigiereBypass()
		{
			// Bypass ohne Blech
			bool ohneBlechMöglich = GegenstromUtilities.HoleIstBypassOhneBlechMöglich(m_Fall1Tauscher.GegenstromTyp);
			m_Fall1Tauscher.Bypass.BypassMöglichkeiten.IstOhneBlechMöglich = ohneBlechMöglich;
			m_Fall2Tauscher.Bypass.BypassMöglichkeiten.IstOhneBlechMöglich = ohneBlechMöglich;
			m_Fall1Tauscher.Bypass.KorrigiereIstOhneBlech();
			m_Fall2Tauscher.Bypass.KorrigiereIstOhneBlech();

			// Bypass mit Blech
			bool blechOhneKlappeMöglich = GegenstromUtilities.IstBypassMitBlechErlaubt(m_Fall1Tauscher.GegenstromTyp);
			m_Fall1Tauscher.Bypass.BypassMöglichkeiten.IstMitBlechMöglich = blechOhneKlappeMöglich;
			m_Fall2Tauscher.Bypass.BypassMöglichkeiten.IstMitBlechMöglich = blechOhneKlappeMöglich;
			m_Fall1Tauscher.Bypass.KorrigiereIstMitBlech();
			m_Fall2Tauscher.Bypass.KorrigiereIstMitBlech();

			// Bypass-Klappenmöglichkeiten des Tauschertyps
			BypassMöglichkeiten.KlappenMöglichkeitenTyp klappenMöglichkeiten = GegenstromUtilities.HoleKlappenMöglichkeiten(m_Fall1Tauscher.GegenstromTyp);
			m_Fall1Tauscher.Bypass.BypassMöglichkeiten.KlappenMöglichkeiten = klappenMöglichkeiten;
			m_Fall2Tauscher.Bypass.BypassMöglichkeiten.KlappenMöglichkeiten = klappenMöglichkeiten;

			if (m_Fall1Tauscher.Bypass.MitBypass == true)
			{
				if (m_Fall1Tauscher.Bypass.KorrigiereBypass(m_Fall1Tauscher.Plattenanordnung, HoleMinBypassBreite(!m_Fall1Tauscher.Bypass.OhneKlappe),
						HoleMaxBypassBreite(!m_Fall1Tauscher.Bypass.OhneKlappe)) == true)
				{
					// Wenn sich der Fall 1 geändert hat.
					m_Fall2Tauscher.Bypass.KorrigiereBypass(m_Fall2Tauscher.Plattenanordnung, HoleMinBypassBreite(!m_Fall1Tauscher.Bypass.OhneKlappe),
						HoleMaxBypassBreite(!m_Fall1Tauscher.Bypass.OhneKlappe));
					ProdukteigenschaftenGeändert();
				}

				AktualisiereBypassBeschreibung();
			}
		}

		/// <summary>
		/// Sortiert dynamisch die Abmessungen-Feldergruppe, als kopmakte Anordung unter dem Bild.
		/// </summary>
		private void LayoutAbmessungenControls()
		{
			// Die Höhe der Texboxen neu einstellen, dabei nur die Texboxen verwenden, die 
			// immer parallet zu den Label laufen.
			int top = 22;
			// Stacks visible text boxes in the order of m_AlleControls, starting at 22 in steps of
			// 24 with each label 1 px lower; hidden boxes take no slot. E.g. A and B visible, C
			// hidden, T visible give 22, 46 and 70. Every name must have a matching "txtAbmessung"
			// box and "lbl" label in the group box.
			foreach (string controlName in m_AlleControls)
			{
				TextBox textBox = HoleTextBox(controlName);
				Label label = HoleLabel(controlName);

				if (textBox.Visible == true)
				{
					textBox.Top = top;
					label.Top = top + 1;
					top = top + 24;
				}
			}
		}

		private Label HoleLabel(string name)
		{
			return (Label)this.groupBoxAbmessungen.Controls["lbl" + name];
		}

		private TextBox HoleTextBox(string name)
		{
			return (TextBox)this.groupBoxAbmessungen.Controls["txtAbmessung" + name];
		}

		#endregion Ereignisbehandlung

		#region Anzeige Gewicht

		// Abt. 3715
		private void m_LocalUnitSystemManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			AktualisiereGewicht();
		}

		/// <summary>
		/// Without a computed result the weight is cleared; the second weight is computed only for
		/// Evbeto users.
		/// </summary>
		private void AktualisiereGewicht()
		{
			Gegenstrom tauscher = HoleTauscherFürErgebnisse();
			if (!tauscher.Berechnet)
			{
				txtGewicht.Text = null;
				return;
			}

			string gewicht = GegenstromUtilities.HoleGewicht(m_UnitSystemManager, tauscher, false, "---");
			string gewichtEvbeto = null;
			if (AllgemeineParameter.IstEvbetoBenutzer())
			{
				gewichtEvbeto = GegenstromUtilities.HoleGewicht(m_UnitSystemManager, tauscher, true, null);
			}
			// Same rule as for the price: gewichtEvbeto is appended only when it is present and
			// differs.
			if (gewichtEvbeto == gewicht || String.IsNullOrEmpty(gewichtEvbeto))
			{
				txtGewicht.Text = gewicht;
			}
			else
			{
				txtGewicht.Text = gewicht + " (" + gewichtEvbeto + ")";
			}
		}

		#endregion Anzeige Gewicht

		#region Liefere Werte zurück

		/// <summary>
		/// Case 1 is shown unless only case 2 is computed: both computed or neither gives case 1,
		/// only case 2 computed gives case 2.
		/// </summary>
		private Gegenstrom HoleTauscherFürErgebnisse()
		{
			return (m_Fall1Tauscher.Berechnet || !m_Fall2Tauscher.Berechnet ? m_Fall1Tauscher : m_Fall2Tauscher);
		}

		/// <summary>
		/// Gibt den in der ComboBox <see cref="cbPlattenabstand"/> gewählten Plattenabstand zurück. Wenn nichts gewählt ist
		/// dann wird <see langword="null"/> zurückgegeben.
		/// </summary>
		/// <returns>Siehe Beschreibung.</returns>
		private int? HoleGewähltenPlattenabstand()
		{
			PlattenabstandEintrag eintrag = cbPlattenabstand.SelectedItem as PlattenabstandEintrag;

			if (eintrag == null)
			{
				return null;
			}
			return eintrag.NullableValue;
		}

		private int? HoleGewähltenTyp()
		{
			TypEintrag gewählterTyp = cbTyp.SelectedItem as TypEintrag;
			if (gewählterTyp == null)
			{
				return null;
			}
			return gewählterTyp.NullableValue;
		}

		/// <summary>
		/// Standard gives CR, Vapobloc gives CV, and anything else, Kunststoff included, gives CK.
		/// </summary>
		private GegenstromTypen.Baureihe HoleGewählteBaureihe()
		{
			if (optStandard.Checked)
			{
				return GegenstromTypen.Baureihe.CR;
			}
			if (optVapobloc.Checked)
			{
				return GegenstromTypen.Baureihe.CV;
			}
			return GegenstromTypen.Baureihe.CK;
		}

		/// <summary>
		/// Casts directly, so an item of another type would throw; an empty selection gives null.
		/// </summary>
		private PlattentauscherTypen.Blockmaterial? HoleGewähltesBlockMaterialNullable()
		{
			BlockMaterialEintrag aktuelleSelektion = (BlockMaterialEintrag)cbBlockMaterial.SelectedItem;
			if (aktuelleSelektion == null)
			{
				return null;
			}
			return aktuelleSelektion.TypedValue;
		}

		private PlattentauscherTypen.Gehäusematerial? HoleGewähltesGehäuseMaterialNullable()
		{
			GehäuseMaterialEintrag aktuelleSelektion = (GehäuseMaterialEintrag)cbGehäuseMaterial.SelectedItem;
			if (aktuelleSelektion == null)
			{
				return null;
			}
			return aktuelleSelektion.TypedValue;
		}

		#endregion Liefere Werte zurück

		/// <summary>
		/// Checking a radio runs optModell_CheckedChanged unless the context is loading; series not
		/// listed leave the radios unchanged.
		/// </summary>
		private void SetzeGewählteBaureihe(GegenstromTypen.Baureihe baureihe)
		{
			switch (baureihe)
			{
				case GegenstromTypen.Baureihe.CK:
					optKunststoff.Checked = true;
					break;
				case GegenstromTypen.Baureihe.CR:
					optStandard.Checked = true;
					break;
				case GegenstromTypen.Baureihe.CV:
					optVapobloc.Checked = true;
					break;
			}
		}

		/// <summary>
		/// Only a language change is handled, so the bypass tooltip text is rebuilt in the new
		/// language.
		/// </summary>
		private void Instance_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "CurrentLanguage")
			{
				AktualisiereBypassBeschreibung();
			}
		}

		#endregion Methoden

		/// <summary>
		/// Vapobloc reports Enthalpie; Standard and Kunststoff both report Standard. Setting
		/// Standard moves away only from Vapobloc and keeps Kunststoff. ModellGeändert runs at the
		/// end of every set, and a radio that actually switched also runs it through its own
		/// handler unless the context is loading.
		/// </summary>
		public ProduktKategorie ProduktKategorie
		{
			get
			{
				if (optVapobloc.Checked)
				{
					return ProduktKategorie.Enthalpie;
				}
				else
				{
					return ProduktKategorie.Standard;
				}
			}
			set
			{
				if (value == ProduktKategorie.Enthalpie)
				{
					if (optVapobloc.Checked != true)
					{
						optVapobloc.Checked = true;
					}
				}
				else if (value == ProduktKategorie.Standard)
				{
					if (optVapobloc.Checked == true)
					{
						optStandard.Checked = true;
					}
				}
				ModellGeändert();
			}
		}
		
		/// <summary>
		/// Opens the German key code sheet when the current language id is "de", otherwise the
		/// English one.
		/// </summary>
		private void pictureBoxTypInfos_Click(object sender, EventArgs e)
		{
			string filename = @"Key-Code_CR2.pdf";
            // Evbeto setzt default language auf Englisch, einzige Übersetzung ist de, daher reicht 'if de' zur Erkennung.
            if (TextService.Instance.CurrentLanguage != null && TextService.Instance.CurrentLanguage.CultureId.ToLower(CultureInfo.InvariantCulture) == "de")
            {
                filename = @"Typenschluessel_CR2.pdf";
			}

			PdfFileOpener.ShowInfoFile(filename, WebUtilities.HoleInfoUrl(@"https://download.example/info"));
		}

		/// <summary>
		/// Applies a series change. The order is: orientation lock, type description for the new
		/// series, type list (handler detached), spacing, housing and block materials, then the
		/// block box is enabled only with more than one entry, CR synchronization, clearing the
		/// base type and the bypass correction. A recalculation is requested before the
		/// moisture-transfer and category events are raised.
		/// </summary>
		private void ModellGeändert()
		{
			KorrigierePlattenanordnung();
			AktualisiereGegenstromTyp(HoleGewähltenTyp(), HoleGewähltenPlattenabstand(), HoleGewählteBaureihe());

			cbTyp.SelectedValueChanged -= cbTyp_SelectedValueChanged;
			UIUtilities.FülleComboBox(this.cbTyp, HoleTypEinträge(HoleGewählteBaureihe(), null), true);
			cbTyp.SelectedValueChanged += cbTyp_SelectedValueChanged;
			AktualisierePlattenabstandEinträge(m_Fall1Tauscher.GegenstromTyp.Baureihe, HoleGewähltenTyp());
			AktualisiereGehäuseMaterialien();
			AktualisiereBlockMaterialien();
			//Abt. 3837
			cbBlockMaterial.Enabled = cbBlockMaterial.Items.Count > 1;
			if (BlockUndGehäuseMaterialienSynchronisieren())
			{
				switch (m_Fall1Tauscher.Gehäusematerial)
				{
					case PlattentauscherTypen.Gehäusematerial.Aluminium:
						SetzeBlockMaterialComboBox(PlattentauscherTypen.Blockmaterial.Aluminium);
						break;
					case PlattentauscherTypen.Gehäusematerial.AluRALbeschichtet:
						SetzeBlockMaterialComboBox(PlattentauscherTypen.Blockmaterial.AluminiumEpoxy);
						break;
				}
			}

			LöscheGrundTyp();
			KorrigiereBypass();

			ProdukteigenschaftenGeändert();

			if (MitFeuchteÜbertragungGeändert != null)
			{
				MitFeuchteÜbertragungGeändert.Invoke(this, EventArgs.Empty);
			}

			if (ProduktKategorieChanged != null)
			{
				ProduktKategorieChanged.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Only the CR series ties block and housing material together.
		/// </summary>
		private bool BlockUndGehäuseMaterialienSynchronisieren()
		{
			if (HoleGewählteBaureihe() == GegenstromTypen.Baureihe.CR)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Setzt die CB für das Blockmaterial nach dem übergebenen Wert.
		/// </summary>
		private void SetzeBlockMaterialComboBox(PlattentauscherTypen.Blockmaterial blockmaterial)
		{
			BlockMaterialEintrag eintragToSetup = null;
			foreach (BlockMaterialEintrag eintrag in cbBlockMaterial.Items)
			{
				if (eintrag.TypedValue == blockmaterial)
				{
					eintragToSetup = eintrag;
					break;
				}
			}

			if (cbBlockMaterial.SelectedItem != eintragToSetup)
			{
				cbBlockMaterial.SelectedItem = eintragToSetup;
			}
		}

		/// <summary>
		/// Setzt die CB für das Gehäusematerial nach dem übergebenen Wert.
		/// </summary>
		private void SetzeGehäuseMaterialComboBox(PlattentauscherTypen.Gehäusematerial gehäuseMaterial)
		{
			// Same rule as for the block material: no match clears the selection, and an equal
			// selection is left alone so the housing handler does not run.
			GehäuseMaterialEintrag eintragToSetup = null;
			foreach (GehäuseMaterialEintrag eintrag in cbGehäuseMaterial.Items)
			{
				if (eintrag.TypedValue == gehäuseMaterial)
				{
					eintragToSetup = eintrag;
					break;
				}
			}

			if (cbGehäuseMaterial.SelectedItem != eintragToSetup)
			{
				cbGehäuseMaterial.SelectedItem = eintragToSetup;
			}
		}

		#region Vom Komponenten-Designer generierter Code

		/// <summary>
		/// Designer container owning the tooltip; Dispose releases it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBoxAbmessungen;
		private TauscherBildControl tauscherBildControl;
		private System.Windows.Forms.TextBox txtPreis;
		private System.Windows.Forms.TextBox txtGewicht;
		private System.Windows.Forms.Label lblGewicht;
		private System.Windows.Forms.Label lblPreis;
		private System.Windows.Forms.Button buttonTypSuchen;
		private System.Windows.Forms.Label lblTyp;
		private System.Windows.Forms.Label lblBlockMaterial;
		private System.Windows.Forms.ComboBox cbTyp;
		private System.Windows.Forms.Label lblGehäuseMaterial;
		private System.Windows.Forms.ComboBox cbGehäuseMaterial;
		private System.Windows.Forms.GroupBox groupBoxAufbau;
		private System.Windows.Forms.ComboBox cbBlockMaterial;
		private System.Windows.Forms.GroupBox groupBoxTypenSchlüssel;
		private NumberInputTextBox txtBreite;
		private NumberOutputTextBox txtAbmessungH;
		private NumberOutputTextBox txtAbmessungL;
		private NumberOutputTextBox txtAbmessungB;
		private NumberOutputTextBox txtAbmessungE;
		private System.Windows.Forms.Label lblE;
		private NumberOutputTextBox txtAbmessungA;
		private System.Windows.Forms.Label lblL;
		private System.Windows.Forms.Label lblA;
		private System.Windows.Forms.Label lblB;
		private System.Windows.Forms.Label lblH;
		private NumberOutputTextBox txtAbmessungPlattenabstand;
		private System.Windows.Forms.Label lblPlattenabstand;
		private System.Windows.Forms.CheckBox chkBreiteGeteilt;
		private System.Windows.Forms.Label lblGrundtyp;
		private System.Windows.Forms.Button buttonBypass;
		private System.Windows.Forms.Label lblBypass;
		private NumberOutputTextBox txtAbmessungBypassMass;
		private System.Windows.Forms.Label lblBypassMass;
		private NumberOutputTextBox txtAbmessungD;
		private System.Windows.Forms.Label lblD;
		private NumberOutputTextBox txtAbmessungC;
		private System.Windows.Forms.Label lblC;
		private System.Windows.Forms.Label lblEinbaulage;
		private System.Windows.Forms.RadioButton optLiegend;
		private System.Windows.Forms.RadioButton optStehend;
		private NumberLabel lblBreite;
		private System.Windows.Forms.Label lblEingabePlattenabstand;
		private System.Windows.Forms.ComboBox cbPlattenabstand;
		private System.Windows.Forms.GroupBox groupBoxModell;
		private System.Windows.Forms.RadioButton optVapobloc;
		private System.Windows.Forms.RadioButton optKunststoff;
		private System.Windows.Forms.RadioButton optStandard;
		private NumberOutputTextBox txtAbmessungT;
		private System.Windows.Forms.Label lblT;
		private NumberOutputTextBox txtAbmessungF;
		private System.Windows.Forms.Label lblF;
		private System.Windows.Forms.Label lblBildHinweis;
		private System.Windows.Forms.TextBox txtLieferbestandteile;
		private System.Windows.Forms.Label lblLieferbestandteile;
		private System.Windows.Forms.PictureBox pictureBoxBypassInfo;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.PictureBox pictureBoxTypInfos;

		/// <summary>
		/// Builds the layout. optVapobloc and optStehend start checked, and the block material
		/// handler is attached here while the other input handlers are attached in InitControls.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.groupBoxAbmessungen = new System.Windows.Forms.GroupBox();
			this.txtLieferbestandteile = new System.Windows.Forms.TextBox();
			this.lblLieferbestandteile = new System.Windows.Forms.Label();
			this.lblBildHinweis = new System.Windows.Forms.Label();
			this.txtAbmessungD = new NumberOutputTextBox();
			this.txtAbmessungH = new NumberOutputTextBox();
			this.txtAbmessungPlattenabstand = new NumberOutputTextBox();
			this.txtAbmessungBypassMass = new NumberOutputTextBox();
			this.txtAbmessungF = new NumberOutputTextBox();
			this.txtAbmessungT = new NumberOutputTextBox();
			this.txtAbmessungL = new NumberOutputTextBox();
			this.txtAbmessungB = new NumberOutputTextBox();
			this.txtAbmessungE = new NumberOutputTextBox();
			this.lblE = new System.Windows.Forms.Label();
			this.lblPlattenabstand = new System.Windows.Forms.Label();
			this.lblBypassMass = new System.Windows.Forms.Label();
			this.txtAbmessungC = new NumberOutputTextBox();
			this.lblF = new System.Windows.Forms.Label();
			this.txtAbmessungA = new NumberOutputTextBox();
			this.lblT = new System.Windows.Forms.Label();
			this.lblC = new System.Windows.Forms.Label();
			this.lblL = new System.Windows.Forms.Label();
			this.lblA = new System.Windows.Forms.Label();
			this.lblD = new System.Windows.Forms.Label();
			this.lblB = new System.Windows.Forms.Label();
			this.lblH = new System.Windows.Forms.Label();
			this.tauscherBildControl = new TauscherBildControl();
			this.txtPreis = new System.Windows.Forms.TextBox();
			this.txtGewicht = new System.Windows.Forms.TextBox();
			this.lblGewicht = new System.Windows.Forms.Label();
			this.lblPreis = new System.Windows.Forms.Label();
			this.pictureBoxTypInfos = new System.Windows.Forms.PictureBox();
			this.buttonTypSuchen = new System.Windows.Forms.Button();
			this.lblTyp = new System.Windows.Forms.Label();
			this.lblBlockMaterial = new System.Windows.Forms.Label();
			this.cbTyp = new System.Windows.Forms.ComboBox();
			this.lblGehäuseMaterial = new System.Windows.Forms.Label();
			this.cbGehäuseMaterial = new System.Windows.Forms.ComboBox();
			this.groupBoxAufbau = new System.Windows.Forms.GroupBox();
			this.pictureBoxBypassInfo = new System.Windows.Forms.PictureBox();
			this.optLiegend = new System.Windows.Forms.RadioButton();
			this.optStehend = new System.Windows.Forms.RadioButton();
			this.buttonBypass = new System.Windows.Forms.Button();
			this.lblEinbaulage = new System.Windows.Forms.Label();
			this.lblBypass = new System.Windows.Forms.Label();
			this.cbBlockMaterial = new System.Windows.Forms.ComboBox();
			this.groupBoxTypenSchlüssel = new System.Windows.Forms.GroupBox();
			this.lblGrundtyp = new System.Windows.Forms.Label();
			this.chkBreiteGeteilt = new System.Windows.Forms.CheckBox();
			this.txtBreite = new NumberInputTextBox();
			this.lblBreite = new NumberLabel();
			this.lblEingabePlattenabstand = new System.Windows.Forms.Label();
			this.cbPlattenabstand = new System.Windows.Forms.ComboBox();
			this.groupBoxModell = new System.Windows.Forms.GroupBox();
			this.optVapobloc = new System.Windows.Forms.RadioButton();
			this.optKunststoff = new System.Windows.Forms.RadioButton();
			this.optStandard = new System.Windows.Forms.RadioButton();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.groupBoxAbmessungen.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxTypInfos)).BeginInit();
			this.groupBoxAufbau.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxBypassInfo)).BeginInit();
			this.groupBoxTypenSchlüssel.SuspendLayout();
			this.groupBoxModell.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxAbmessungen
			// 
			this.groupBoxAbmessungen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxAbmessungen.Controls.Add(this.txtLieferbestandteile);
			this.groupBoxAbmessungen.Controls.Add(this.lblLieferbestandteile);
			this.groupBoxAbmessungen.Controls.Add(this.lblBildHinweis);
			this.groupBoxAbmessungen.Controls.Add(this.txtAbmessungD);
			this.groupBoxAbmessungen.Controls.Add(this.txtAbmessungH);
			this.groupBoxAbmessungen.Controls.Add(this.txtAbmessungPlattenabstand);
			this.groupBoxAbmessungen.Controls.Add(this.txtAbmessungBypassMass);
			this.groupBoxAbmessungen.Controls.Add(this.txtAbmessungF);
			this.groupBoxAbmessungen.Controls.Add(this.txtAbmessungT);
			this.groupBoxAbmessungen.Controls.Add(this.txtAbmessungL);
			this.groupBoxAbmessungen.Controls.Add(this.txtAbmessungB);
			this.groupBoxAbmessungen.Controls.Add(this.txtAbmessungE);
			this.groupBoxAbmessungen.Controls.Add(this.lblE);
			this.groupBoxAbmessungen.Controls.Add(this.lblPlattenabstand);
			this.groupBoxAbmessungen.Controls.Add(this.lblBypassMass);
			this.groupBoxAbmessungen.Controls.Add(this.txtAbmessungC);
			this.groupBoxAbmessungen.Controls.Add(this.lblF);
			this.groupBoxAbmessungen.Controls.Add(this.txtAbmessungA);
			this.groupBoxAbmessungen.Controls.Add(this.lblT);
			this.groupBoxAbmessungen.Controls.Add(this.lblC);
			this.groupBoxAbmessungen.Controls.Add(this.lblL);
			this.groupBoxAbmessungen.Controls.Add(this.lblA);
			this.groupBoxAbmessungen.Controls.Add(this.lblD);
			this.groupBoxAbmessungen.Controls.Add(this.lblB);
			this.groupBoxAbmessungen.Controls.Add(this.lblH);
			this.groupBoxAbmessungen.Controls.Add(this.tauscherBildControl);
			this.groupBoxAbmessungen.Controls.Add(this.txtPreis);
			this.groupBoxAbmessungen.Controls.Add(this.txtGewicht);
			this.groupBoxAbmessungen.Controls.Add(this.lblGewicht);
			this.groupBoxAbmessungen.Controls.Add(this.lblPreis);
			this.groupBoxAbmessungen.Controls.Add(this.pictureBoxTypInfos);
			this.groupBoxAbmessungen.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
			this.groupBoxAbmessungen.Location = new System.Drawing.Point(0, 201);
			this.groupBoxAbmessungen.Name = "groupBoxAbmessungen";
			this.groupBoxAbmessungen.Size = new System.Drawing.Size(781, 427);
			this.groupBoxAbmessungen.TabIndex = 103;
			this.groupBoxAbmessungen.TabStop = false;
			this.groupBoxAbmessungen.Text = "Abmessungen";
			// 
			// txtLieferbestandteile
			// 
			this.txtLieferbestandteile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.txtLieferbestandteile.BackColor = System.Drawing.SystemColors.Control;
			this.txtLieferbestandteile.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.txtLieferbestandteile.Location = new System.Drawing.Point(11, 352);
			this.txtLieferbestandteile.Multiline = true;
			this.txtLieferbestandteile.Name = "txtLieferbestandteile";
			this.txtLieferbestandteile.ReadOnly = true;
			this.txtLieferbestandteile.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtLieferbestandteile.Size = new System.Drawing.Size(181, 64);
			this.txtLieferbestandteile.TabIndex = 105;
			this.txtLieferbestandteile.TabStop = false;
			// 
			// lblLieferbestandteile
			// 
			this.lblLieferbestandteile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblLieferbestandteile.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblLieferbestandteile.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblLieferbestandteile.Location = new System.Drawing.Point(8, 333);
			this.lblLieferbestandteile.Name = "lblLieferbestandteile";
			this.lblLieferbestandteile.Size = new System.Drawing.Size(142, 16);
			this.lblLieferbestandteile.TabIndex = 104;
			this.lblLieferbestandteile.Text = "Lieferbestandteile:";
			// 
			// lblBildHinweis
			// 
			this.lblBildHinweis.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.lblBildHinweis.BackColor = System.Drawing.Color.White;
			this.lblBildHinweis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.lblBildHinweis.ForeColor = System.Drawing.Color.Red;
			this.lblBildHinweis.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblBildHinweis.Location = new System.Drawing.Point(566, 389);
			this.lblBildHinweis.Name = "lblBildHinweis";
			this.lblBildHinweis.Size = new System.Drawing.Size(204, 27);
			this.lblBildHinweis.TabIndex = 41;
			this.lblBildHinweis.Text = "Achtung: Bild entspricht nicht dem tatsächlichem Aufbau!";
			this.lblBildHinweis.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.lblBildHinweis.Visible = false;
			// 
			// txtAbmessungD
			// 
			this.txtAbmessungD.AppendUnit = true;
			this.txtAbmessungD.BackColor = System.Drawing.SystemColors.Control;
			this.txtAbmessungD.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.txtAbmessungD.Location = new System.Drawing.Point(112, 112);
			this.txtAbmessungD.Margin = new System.Windows.Forms.Padding(4);
			this.txtAbmessungD.Name = "txtAbmessungD";
			this.txtAbmessungD.PhysicalQuantityType = PhysicalQuantityType.Length;
			this.txtAbmessungD.ReadOnly = true;
			this.txtAbmessungD.Size = new System.Drawing.Size(81, 22);
			this.txtAbmessungD.TabIndex = 38;
			this.txtAbmessungD.TabStop = false;
			this.txtAbmessungD.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// txtAbmessungH
			// 
			this.txtAbmessungH.AppendUnit = true;
			this.txtAbmessungH.BackColor = System.Drawing.SystemColors.Control;
			this.txtAbmessungH.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.txtAbmessungH.Location = new System.Drawing.Point(112, 88);
			this.txtAbmessungH.Margin = new System.Windows.Forms.Padding(4);
			this.txtAbmessungH.Name = "txtAbmessungH";
			this.txtAbmessungH.PhysicalQuantityType = PhysicalQuantityType.Length;
			this.txtAbmessungH.ReadOnly = true;
			this.txtAbmessungH.Size = new System.Drawing.Size(81, 22);
			this.txtAbmessungH.TabIndex = 38;
			this.txtAbmessungH.TabStop = false;
			this.txtAbmessungH.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// txtAbmessungPlattenabstand
			// 
			this.txtAbmessungPlattenabstand.AppendUnit = true;
			this.txtAbmessungPlattenabstand.BackColor = System.Drawing.SystemColors.Control;
			this.txtAbmessungPlattenabstand.ExtraPrecision = 1;
			this.txtAbmessungPlattenabstand.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.txtAbmessungPlattenabstand.Location = new System.Drawing.Point(112, 136);
			this.txtAbmessungPlattenabstand.Margin = new System.Windows.Forms.Padding(4);
			this.txtAbmessungPlattenabstand.Name = "txtAbmessungPlattenabstand";
			this.txtAbmessungPlattenabstand.PhysicalQuantityType = PhysicalQuantityType.Length;
			this.txtAbmessungPlattenabstand.ReadOnly = true;
			this.txtAbmessungPlattenabstand.Size = new System.Drawing.Size(80, 22);
			this.txtAbmessungPlattenabstand.TabIndex = 39;
			this.txtAbmessungPlattenabstand.TabStop = false;
			this.txtAbmessungPlattenabstand.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// txtAbmessungBypassMass
			// 
			this.txtAbmessungBypassMass.AppendUnit = true;
			this.txtAbmessungBypassMass.BackColor = System.Drawing.SystemColors.Control;
			this.txtAbmessungBypassMass.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.txtAbmessungBypassMass.Location = new System.Drawing.Point(112, 208);
			this.txtAbmessungBypassMass.Margin = new System.Windows.Forms.Padding(4);
			this.txtAbmessungBypassMass.Name = "txtAbmessungBypassMass";
			this.txtAbmessungBypassMass.PhysicalQuantityType = PhysicalQuantityType.Length;
			this.txtAbmessungBypassMass.ReadOnly = true;
			this.txtAbmessungBypassMass.Size = new System.Drawing.Size(80, 22);
			this.txtAbmessungBypassMass.TabIndex = 39;
			this.txtAbmessungBypassMass.TabStop = false;
			this.txtAbmessungBypassMass.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// txtAbmessungF
			// 
			this.txtAbmessungF.AppendUnit = true;
			this.txtAbmessungF.BackColor = System.Drawing.SystemColors.Control;
			this.txtAbmessungF.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.txtAbmessungF.Location = new System.Drawing.Point(112, 266);
			this.txtAbmessungF.Margin = new System.Windows.Forms.Padding(4);
			this.txtAbmessungF.Name = "txtAbmessungF";
			this.txtAbmessungF.PhysicalQuantityType = PhysicalQuantityType.Length;
			this.txtAbmessungF.ReadOnly = true;
			this.txtAbmessungF.Size = new System.Drawing.Size(80, 22);
			this.txtAbmessungF.TabIndex = 39;
			this.txtAbmessungF.TabStop = false;
			this.txtAbmessungF.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// txtAbmessungT
			// 
			this.txtAbmessungT.AppendUnit = true;
			this.txtAbmessungT.BackColor = System.Drawing.SystemColors.Control;
			this.txtAbmessungT.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.txtAbmessungT.Location = new System.Drawing.Point(112, 238);
			this.txtAbmessungT.Margin = new System.Windows.Forms.Padding(4);
			this.txtAbmessungT.Name = "txtAbmessungT";
			this.txtAbmessungT.PhysicalQuantityType = PhysicalQuantityType.Length;
			this.txtAbmessungT.ReadOnly = true;
			this.txtAbmessungT.Size = new System.Drawing.Size(80, 22);
			this.txtAbmessungT.TabIndex = 39;
			this.txtAbmessungT.TabStop = false;
			this.txtAbmessungT.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// txtAbmessungL
			// 
			this.txtAbmessungL.AppendUnit = true;
			this.txtAbmessungL.BackColor = System.Drawing.SystemColors.Control;
			this.txtAbmessungL.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.txtAbmessungL.Location = new System.Drawing.Point(112, 184);
			this.txtAbmessungL.Margin = new System.Windows.Forms.Padding(4);
			this.txtAbmessungL.Name = "txtAbmessungL";
			this.txtAbmessungL.PhysicalQuantityType = PhysicalQuantityType.Length;
			this.txtAbmessungL.ReadOnly = true;
			this.txtAbmessungL.Size = new System.Drawing.Size(80, 22);
			this.txtAbmessungL.TabIndex = 39;
			this.txtAbmessungL.TabStop = false;
			this.txtAbmessungL.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// txtAbmessungB
			// 
			this.txtAbmessungB.AppendUnit = true;
			this.txtAbmessungB.BackColor = System.Drawing.SystemColors.Control;
			this.txtAbmessungB.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.txtAbmessungB.Location = new System.Drawing.Point(112, 40);
			this.txtAbmessungB.Margin = new System.Windows.Forms.Padding(4);
			this.txtAbmessungB.Name = "txtAbmessungB";
			this.txtAbmessungB.PhysicalQuantityType = PhysicalQuantityType.Length;
			this.txtAbmessungB.ReadOnly = true;
			this.txtAbmessungB.Size = new System.Drawing.Size(80, 22);
			this.txtAbmessungB.TabIndex = 39;
			this.txtAbmessungB.TabStop = false;
			this.txtAbmessungB.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// txtAbmessungE
			// 
			this.txtAbmessungE.AppendUnit = true;
			this.txtAbmessungE.BackColor = System.Drawing.SystemColors.Control;
			this.txtAbmessungE.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.txtAbmessungE.Location = new System.Drawing.Point(112, 160);
			this.txtAbmessungE.Margin = new System.Windows.Forms.Padding(4);
			this.txtAbmessungE.Name = "txtAbmessungE";
			this.txtAbmessungE.PhysicalQuantityType = PhysicalQuantityType.Length;
			this.txtAbmessungE.ReadOnly = true;
			this.txtAbmessungE.Size = new System.Drawing.Size(80, 22);
			this.txtAbmessungE.TabIndex = 40;
			this.txtAbmessungE.TabStop = false;
			this.txtAbmessungE.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// lblE
			// 
			this.lblE.AutoEllipsis = true;
			this.lblE.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblE.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblE.Location = new System.Drawing.Point(8, 163);
			this.lblE.Name = "lblE";
			this.lblE.Size = new System.Drawing.Size(101, 16);
			this.lblE.TabIndex = 35;
			this.lblE.Text = "E:";
			// 
			// lblPlattenabstand
			// 
			this.lblPlattenabstand.AutoEllipsis = true;
			this.lblPlattenabstand.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblPlattenabstand.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblPlattenabstand.Location = new System.Drawing.Point(8, 139);
			this.lblPlattenabstand.Name = "lblPlattenabstand";
			this.lblPlattenabstand.Size = new System.Drawing.Size(101, 16);
			this.lblPlattenabstand.TabIndex = 36;
			this.lblPlattenabstand.Text = "Plattenabstand:";
			// 
			// lblBypassMass
			// 
			this.lblBypassMass.AutoEllipsis = true;
			this.lblBypassMass.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblBypassMass.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblBypassMass.Location = new System.Drawing.Point(8, 211);
			this.lblBypassMass.Name = "lblBypassMass";
			this.lblBypassMass.Size = new System.Drawing.Size(101, 16);
			this.lblBypassMass.TabIndex = 36;
			this.lblBypassMass.Text = "Bypass (Byp):";
			// 
			// txtAbmessungC
			// 
			this.txtAbmessungC.AppendUnit = true;
			this.txtAbmessungC.BackColor = System.Drawing.SystemColors.Control;
			this.txtAbmessungC.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.txtAbmessungC.Location = new System.Drawing.Point(112, 63);
			this.txtAbmessungC.Margin = new System.Windows.Forms.Padding(4);
			this.txtAbmessungC.Name = "txtAbmessungC";
			this.txtAbmessungC.PhysicalQuantityType = PhysicalQuantityType.Length;
			this.txtAbmessungC.ReadOnly = true;
			this.txtAbmessungC.Size = new System.Drawing.Size(80, 22);
			this.txtAbmessungC.TabIndex = 40;
			this.txtAbmessungC.TabStop = false;
			this.txtAbmessungC.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// lblF
			// 
			this.lblF.AutoEllipsis = true;
			this.lblF.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblF.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblF.Location = new System.Drawing.Point(8, 269);
			this.lblF.Name = "lblF";
			this.lblF.Size = new System.Drawing.Size(101, 16);
			this.lblF.TabIndex = 36;
			this.lblF.Text = "F:";
			// 
			// txtAbmessungA
			// 
			this.txtAbmessungA.AppendUnit = true;
			this.txtAbmessungA.BackColor = System.Drawing.SystemColors.Control;
			this.txtAbmessungA.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.txtAbmessungA.Location = new System.Drawing.Point(112, 16);
			this.txtAbmessungA.Margin = new System.Windows.Forms.Padding(4);
			this.txtAbmessungA.Name = "txtAbmessungA";
			this.txtAbmessungA.PhysicalQuantityType = PhysicalQuantityType.Length;
			this.txtAbmessungA.ReadOnly = true;
			this.txtAbmessungA.Size = new System.Drawing.Size(80, 22);
			this.txtAbmessungA.TabIndex = 40;
			this.txtAbmessungA.TabStop = false;
			this.txtAbmessungA.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// lblT
			// 
			this.lblT.AutoEllipsis = true;
			this.lblT.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblT.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblT.Location = new System.Drawing.Point(8, 241);
			this.lblT.Name = "lblT";
			this.lblT.Size = new System.Drawing.Size(101, 16);
			this.lblT.TabIndex = 36;
			this.lblT.Text = "T:";
			// 
			// lblC
			// 
			this.lblC.AutoEllipsis = true;
			this.lblC.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblC.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblC.Location = new System.Drawing.Point(8, 66);
			this.lblC.Name = "lblC";
			this.lblC.Size = new System.Drawing.Size(101, 16);
			this.lblC.TabIndex = 35;
			this.lblC.Text = "C:";
			// 
			// lblL
			// 
			this.lblL.AutoEllipsis = true;
			this.lblL.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblL.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblL.Location = new System.Drawing.Point(8, 187);
			this.lblL.Name = "lblL";
			this.lblL.Size = new System.Drawing.Size(101, 16);
			this.lblL.TabIndex = 36;
			this.lblL.Text = "L:";
			// 
			// lblA
			// 
			this.lblA.AutoEllipsis = true;
			this.lblA.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblA.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblA.Location = new System.Drawing.Point(8, 19);
			this.lblA.Name = "lblA";
			this.lblA.Size = new System.Drawing.Size(101, 16);
			this.lblA.TabIndex = 35;
			this.lblA.Text = "A:";
			// 
			// lblD
			// 
			this.lblD.AutoEllipsis = true;
			this.lblD.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblD.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblD.Location = new System.Drawing.Point(8, 115);
			this.lblD.Name = "lblD";
			this.lblD.Size = new System.Drawing.Size(101, 16);
			this.lblD.TabIndex = 37;
			this.lblD.Text = "D:";
			// 
			// lblB
			// 
			this.lblB.AutoEllipsis = true;
			this.lblB.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblB.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblB.Location = new System.Drawing.Point(8, 43);
			this.lblB.Name = "lblB";
			this.lblB.Size = new System.Drawing.Size(101, 16);
			this.lblB.TabIndex = 36;
			this.lblB.Text = "B:";
			// 
			// lblH
			// 
			this.lblH.AutoEllipsis = true;
			this.lblH.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblH.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblH.Location = new System.Drawing.Point(8, 91);
			this.lblH.Name = "lblH";
			this.lblH.Size = new System.Drawing.Size(101, 16);
			this.lblH.TabIndex = 37;
			this.lblH.Text = "H:";
			// 
			// tauscherBildControl
			// 
			this.tauscherBildControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tauscherBildControl.BackColor = System.Drawing.Color.White;
			this.tauscherBildControl.Location = new System.Drawing.Point(200, 46);
			this.tauscherBildControl.Margin = new System.Windows.Forms.Padding(0);
			this.tauscherBildControl.Name = "tauscherBildControl";
			this.tauscherBildControl.Size = new System.Drawing.Size(572, 370);
			this.tauscherBildControl.TabIndex = 27;
			// 
			// txtPreis
			// 
			this.txtPreis.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.txtPreis.BackColor = System.Drawing.SystemColors.Control;
			this.txtPreis.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.txtPreis.Location = new System.Drawing.Point(600, 21);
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
			this.txtGewicht.Location = new System.Drawing.Point(328, 21);
			this.txtGewicht.Margin = new System.Windows.Forms.Padding(4);
			this.txtGewicht.Name = "txtGewicht";
			this.txtGewicht.ReadOnly = true;
			this.txtGewicht.Size = new System.Drawing.Size(170, 22);
			this.txtGewicht.TabIndex = 26;
			this.txtGewicht.TabStop = false;
			this.txtGewicht.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// lblGewicht
			// 
			this.lblGewicht.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblGewicht.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblGewicht.Location = new System.Drawing.Point(221, 24);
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
			this.lblPreis.Location = new System.Drawing.Point(504, 23);
			this.lblPreis.Name = "lblPreis";
			this.lblPreis.Size = new System.Drawing.Size(93, 16);
			this.lblPreis.TabIndex = 16;
			this.lblPreis.Text = "Preis:";
			this.lblPreis.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// pictureBoxTypInfos
			// 
			this.pictureBoxTypInfos.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pictureBoxTypInfos.Image = global::CalvoNor.Net.Properties.Resources.info_sign;
			this.pictureBoxTypInfos.Location = new System.Drawing.Point(114, -1);
			this.pictureBoxTypInfos.Margin = new System.Windows.Forms.Padding(0);
			this.pictureBoxTypInfos.Name = "pictureBoxTypInfos";
			this.pictureBoxTypInfos.Size = new System.Drawing.Size(20, 20);
			this.pictureBoxTypInfos.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBoxTypInfos.TabIndex = 104;
			this.pictureBoxTypInfos.TabStop = false;
			this.pictureBoxTypInfos.Click += new System.EventHandler(this.pictureBoxTypInfos_Click);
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
			this.buttonTypSuchen.Click += new System.EventHandler(this.buttonTypSuchen_Click);
			// 
			// lblTyp
			// 
			this.lblTyp.AutoSize = true;
			this.lblTyp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblTyp.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblTyp.Location = new System.Drawing.Point(200, 19);
			this.lblTyp.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblTyp.Name = "lblTyp";
			this.lblTyp.Size = new System.Drawing.Size(62, 16);
			this.lblTyp.TabIndex = 31;
			this.lblTyp.Text = "Baureihe";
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
			// cbTyp
			// 
			this.cbTyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbTyp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.cbTyp.FormattingEnabled = true;
			this.cbTyp.Location = new System.Drawing.Point(200, 38);
			this.cbTyp.Margin = new System.Windows.Forms.Padding(4);
			this.cbTyp.Name = "cbTyp";
			this.cbTyp.Size = new System.Drawing.Size(83, 24);
			this.cbTyp.TabIndex = 1;
			// 
			// lblGehäuseMaterial
			// 
			this.lblGehäuseMaterial.AutoSize = true;
			this.lblGehäuseMaterial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblGehäuseMaterial.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblGehäuseMaterial.Location = new System.Drawing.Point(10, 72);
			this.lblGehäuseMaterial.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblGehäuseMaterial.Name = "lblGehäuseMaterial";
			this.lblGehäuseMaterial.Size = new System.Drawing.Size(115, 16);
			this.lblGehäuseMaterial.TabIndex = 31;
			this.lblGehäuseMaterial.Text = "Gehäuse-Material";
			// 
			// cbGehäuseMaterial
			// 
			this.cbGehäuseMaterial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbGehäuseMaterial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.cbGehäuseMaterial.FormattingEnabled = true;
			this.cbGehäuseMaterial.Location = new System.Drawing.Point(10, 91);
			this.cbGehäuseMaterial.Margin = new System.Windows.Forms.Padding(4);
			this.cbGehäuseMaterial.Name = "cbGehäuseMaterial";
			this.cbGehäuseMaterial.Size = new System.Drawing.Size(171, 24);
			this.cbGehäuseMaterial.TabIndex = 1;
			// 
			// groupBoxAufbau
			// 
			this.groupBoxAufbau.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxAufbau.Controls.Add(this.pictureBoxBypassInfo);
			this.groupBoxAufbau.Controls.Add(this.optLiegend);
			this.groupBoxAufbau.Controls.Add(this.optStehend);
			this.groupBoxAufbau.Controls.Add(this.buttonBypass);
			this.groupBoxAufbau.Controls.Add(this.lblEinbaulage);
			this.groupBoxAufbau.Controls.Add(this.lblBypass);
			this.groupBoxAufbau.Controls.Add(this.cbGehäuseMaterial);
			this.groupBoxAufbau.Controls.Add(this.lblGehäuseMaterial);
			this.groupBoxAufbau.Controls.Add(this.lblBlockMaterial);
			this.groupBoxAufbau.Controls.Add(this.cbBlockMaterial);
			this.groupBoxAufbau.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
			this.groupBoxAufbau.Location = new System.Drawing.Point(266, 0);
			this.groupBoxAufbau.Name = "groupBoxAufbau";
			this.groupBoxAufbau.Size = new System.Drawing.Size(514, 122);
			this.groupBoxAufbau.TabIndex = 101;
			this.groupBoxAufbau.TabStop = false;
			this.groupBoxAufbau.Text = "Aufbau";
			// 
			// pictureBoxBypassInfo
			// 
			this.pictureBoxBypassInfo.Image = global::CalvoNor.Net.Properties.Resources.info_sign;
			this.pictureBoxBypassInfo.Location = new System.Drawing.Point(286, 43);
			this.pictureBoxBypassInfo.Margin = new System.Windows.Forms.Padding(0);
			this.pictureBoxBypassInfo.Name = "pictureBoxBypassInfo";
			this.pictureBoxBypassInfo.Size = new System.Drawing.Size(20, 20);
			this.pictureBoxBypassInfo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBoxBypassInfo.TabIndex = 104;
			this.pictureBoxBypassInfo.TabStop = false;
			// 
			// optLiegend
			// 
			this.optLiegend.AutoSize = true;
			this.optLiegend.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.optLiegend.Location = new System.Drawing.Point(298, 91);
			this.optLiegend.Name = "optLiegend";
			this.optLiegend.Size = new System.Drawing.Size(75, 20);
			this.optLiegend.TabIndex = 37;
			this.optLiegend.Text = "Liegend";
			this.optLiegend.UseVisualStyleBackColor = true;
			// 
			// optStehend
			// 
			this.optStehend.AutoSize = true;
			this.optStehend.Checked = true;
			this.optStehend.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.optStehend.Location = new System.Drawing.Point(211, 91);
			this.optStehend.Name = "optStehend";
			this.optStehend.Size = new System.Drawing.Size(76, 20);
			this.optStehend.TabIndex = 36;
			this.optStehend.TabStop = true;
			this.optStehend.Text = "Stehend";
			this.optStehend.UseVisualStyleBackColor = true;
			// 
			// buttonBypass
			// 
			this.buttonBypass.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.buttonBypass.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.buttonBypass.Location = new System.Drawing.Point(208, 40);
			this.buttonBypass.Name = "buttonBypass";
			this.buttonBypass.Size = new System.Drawing.Size(75, 25);
			this.buttonBypass.TabIndex = 33;
			this.buttonBypass.Text = "Bypass...";
			this.buttonBypass.UseVisualStyleBackColor = true;
			this.buttonBypass.Click += new System.EventHandler(this.buttonBypass_Click);
			// 
			// lblEinbaulage
			// 
			this.lblEinbaulage.AutoSize = true;
			this.lblEinbaulage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblEinbaulage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblEinbaulage.Location = new System.Drawing.Point(208, 72);
			this.lblEinbaulage.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblEinbaulage.Name = "lblEinbaulage";
			this.lblEinbaulage.Size = new System.Drawing.Size(77, 16);
			this.lblEinbaulage.TabIndex = 34;
			this.lblEinbaulage.Text = "Einbaulage";
			// 
			// lblBypass
			// 
			this.lblBypass.AutoSize = true;
			this.lblBypass.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblBypass.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblBypass.Location = new System.Drawing.Point(208, 21);
			this.lblBypass.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblBypass.Name = "lblBypass";
			this.lblBypass.Size = new System.Drawing.Size(54, 16);
			this.lblBypass.TabIndex = 34;
			this.lblBypass.Text = "Bypass";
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
			this.cbBlockMaterial.SelectedIndexChanged += new System.EventHandler(this.cbBlockMaterial_SelectedIndexChanged);
			// 
			// groupBoxTypenSchlüssel
			// 
			this.groupBoxTypenSchlüssel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxTypenSchlüssel.Controls.Add(this.lblGrundtyp);
			this.groupBoxTypenSchlüssel.Controls.Add(this.chkBreiteGeteilt);
			this.groupBoxTypenSchlüssel.Controls.Add(this.txtBreite);
			this.groupBoxTypenSchlüssel.Controls.Add(this.lblBreite);
			this.groupBoxTypenSchlüssel.Controls.Add(this.lblEingabePlattenabstand);
			this.groupBoxTypenSchlüssel.Controls.Add(this.lblTyp);
			this.groupBoxTypenSchlüssel.Controls.Add(this.cbPlattenabstand);
			this.groupBoxTypenSchlüssel.Controls.Add(this.cbTyp);
			this.groupBoxTypenSchlüssel.Controls.Add(this.buttonTypSuchen);
			this.groupBoxTypenSchlüssel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
			this.groupBoxTypenSchlüssel.Location = new System.Drawing.Point(0, 127);
			this.groupBoxTypenSchlüssel.Name = "groupBoxTypenSchlüssel";
			this.groupBoxTypenSchlüssel.Size = new System.Drawing.Size(781, 67);
			this.groupBoxTypenSchlüssel.TabIndex = 102;
			this.groupBoxTypenSchlüssel.TabStop = false;
			this.groupBoxTypenSchlüssel.Text = "Typ";
			// 
			// lblGrundtyp
			// 
			this.lblGrundtyp.AutoSize = true;
			this.lblGrundtyp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Italic);
			this.lblGrundtyp.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblGrundtyp.Location = new System.Drawing.Point(16, 22);
			this.lblGrundtyp.Name = "lblGrundtyp";
			this.lblGrundtyp.Size = new System.Drawing.Size(102, 16);
			this.lblGrundtyp.TabIndex = 33;
			this.lblGrundtyp.Text = "Grundtyp: Test1";
			this.lblGrundtyp.Visible = false;
			// 
			// chkBreiteGeteilt
			// 
			this.chkBreiteGeteilt.AutoSize = true;
			this.chkBreiteGeteilt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.chkBreiteGeteilt.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.chkBreiteGeteilt.Location = new System.Drawing.Point(507, 39);
			this.chkBreiteGeteilt.Margin = new System.Windows.Forms.Padding(4);
			this.chkBreiteGeteilt.Name = "chkBreiteGeteilt";
			this.chkBreiteGeteilt.Size = new System.Drawing.Size(101, 20);
			this.chkBreiteGeteilt.TabIndex = 32;
			this.chkBreiteGeteilt.Text = "Breite geteilt";
			this.chkBreiteGeteilt.UseVisualStyleBackColor = true;
			// 
			// txtBreite
			// 
			this.txtBreite.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.txtBreite.Location = new System.Drawing.Point(301, 39);
			this.txtBreite.Margin = new System.Windows.Forms.Padding(4);
			this.txtBreite.MaxValue = 3000D;
			this.txtBreite.MinValue = 100D;
			this.txtBreite.Name = "txtBreite";
			this.txtBreite.PhysicalQuantityType = PhysicalQuantityType.Length;
			this.txtBreite.Precision = 0;
			this.txtBreite.Size = new System.Drawing.Size(70, 22);
			this.txtBreite.TabIndex = 2;
			this.txtBreite.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtBreite.Value = 0D;
			this.txtBreite.ValueOrNull = 0D;
			// 
			// lblBreite
			// 
			this.lblBreite.AutoEllipsis = true;
			this.lblBreite.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblBreite.HideColonSuffix = true;
			this.lblBreite.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblBreite.Location = new System.Drawing.Point(302, 20);
			this.lblBreite.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblBreite.Name = "lblBreite";
			this.lblBreite.PhysicalQuantityType = PhysicalQuantityType.Length;
			this.lblBreite.Size = new System.Drawing.Size(85, 16);
			this.lblBreite.TabIndex = 31;
			this.lblBreite.Text = "Breite";
			// 
			// lblEingabePlattenabstand
			// 
			this.lblEingabePlattenabstand.AutoSize = true;
			this.lblEingabePlattenabstand.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblEingabePlattenabstand.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblEingabePlattenabstand.Location = new System.Drawing.Point(395, 18);
			this.lblEingabePlattenabstand.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblEingabePlattenabstand.Name = "lblEingabePlattenabstand";
			this.lblEingabePlattenabstand.Size = new System.Drawing.Size(98, 16);
			this.lblEingabePlattenabstand.TabIndex = 31;
			this.lblEingabePlattenabstand.Text = "Plattenabstand";
			// 
			// cbPlattenabstand
			// 
			this.cbPlattenabstand.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPlattenabstand.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.cbPlattenabstand.FormattingEnabled = true;
			this.cbPlattenabstand.Location = new System.Drawing.Point(395, 37);
			this.cbPlattenabstand.Margin = new System.Windows.Forms.Padding(4);
			this.cbPlattenabstand.Name = "cbPlattenabstand";
			this.cbPlattenabstand.Size = new System.Drawing.Size(83, 24);
			this.cbPlattenabstand.TabIndex = 1;
			// 
			// groupBoxModell
			// 
			this.groupBoxModell.Controls.Add(this.optVapobloc);
			this.groupBoxModell.Controls.Add(this.optKunststoff);
			this.groupBoxModell.Controls.Add(this.optStandard);
			this.groupBoxModell.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
			this.groupBoxModell.Location = new System.Drawing.Point(0, 0);
			this.groupBoxModell.Name = "groupBoxModell";
			this.groupBoxModell.Size = new System.Drawing.Size(260, 122);
			this.groupBoxModell.TabIndex = 101;
			this.groupBoxModell.TabStop = false;
			this.groupBoxModell.Text = "Modell";
			// 
			// optVapobloc
			// 
			this.optVapobloc.AutoSize = true;
			this.optVapobloc.Checked = true;
			this.optVapobloc.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.optVapobloc.Location = new System.Drawing.Point(13, 56);
			this.optVapobloc.Name = "optVapobloc";
			this.optVapobloc.Size = new System.Drawing.Size(236, 20);
			this.optVapobloc.TabIndex = 36;
			this.optVapobloc.TabStop = true;
			this.optVapobloc.Text = "Vapobloc (mit Feuchteübertragung)";
			this.optVapobloc.UseVisualStyleBackColor = true;
			// 
			// optKunststoff
			// 
			this.optKunststoff.AutoSize = true;
			this.optKunststoff.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.optKunststoff.Location = new System.Drawing.Point(13, 81);
			this.optKunststoff.Name = "optKunststoff";
			this.optKunststoff.Size = new System.Drawing.Size(82, 20);
			this.optKunststoff.TabIndex = 36;
			this.optKunststoff.Text = "Kunststoff";
			this.optKunststoff.UseVisualStyleBackColor = true;
			// 
			// optStandard
			// 
			this.optStandard.AutoSize = true;
			this.optStandard.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.optStandard.Location = new System.Drawing.Point(13, 30);
			this.optStandard.Name = "optStandard";
			this.optStandard.Size = new System.Drawing.Size(81, 20);
			this.optStandard.TabIndex = 36;
			this.optStandard.Text = "Standard";
			this.optStandard.UseVisualStyleBackColor = true;
			// 
			// toolTip
			// 
			this.toolTip.AutomaticDelay = 0;
			this.toolTip.AutoPopDelay = 32767;
			this.toolTip.InitialDelay = 100;
			this.toolTip.ReshowDelay = 100;
			// 
			// GegenstromControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.groupBoxModell);
			this.Controls.Add(this.groupBoxAufbau);
			this.Controls.Add(this.groupBoxTypenSchlüssel);
			this.Controls.Add(this.groupBoxAbmessungen);
			this.Name = "GegenstromControl";
			this.Size = new System.Drawing.Size(781, 627);
			this.groupBoxAbmessungen.ResumeLayout(false);
			this.groupBoxAbmessungen.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxTypInfos)).EndInit();
			this.groupBoxAufbau.ResumeLayout(false);
			this.groupBoxAufbau.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxBypassInfo)).EndInit();
			this.groupBoxTypenSchlüssel.ResumeLayout(false);
			this.groupBoxTypenSchlüssel.PerformLayout();
			this.groupBoxModell.ResumeLayout(false);
			this.groupBoxModell.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion Vom Komponenten-Designer generierter Code
	}
}
