/*
 * Shows a modal dialog for editing a bypass description, keeping the description passed in and
 * editing a clone of it. The constructor fills the combo boxes, enables or hides options the
 * description's capabilities rule out, and then calls AktualisiereControls. Each event handler
 * writes one control's value into the clone and calls AktualisiereControls again, which re-derives
 * the length limits, corrects the clone and redraws every control and the picture.
 * AktualisiereControls detaches all handlers while it sets controls and re-attaches them at its
 * end, so its own changes never re-enter the handlers. The BypassBeschreibung property returns the
 * clone only when the dialog closed with OK.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using CalvoNor.Net;

namespace CalvoNor.Net {

	/// <summary>
	/// Summary description for frmBypass.
	/// </summary>
	internal class frmBypass : WinpolyForm, IUnitSystemMangerSupport {

		private class BypassEintrag : TypedComboBoxEintrag<BypassTypen.BypassTyp> {
			public BypassEintrag(string textId, BypassTypen.BypassTyp typ)
				: base(textId, typ, false) {
			}
		}

		/// <summary>
		/// The base receives a null text id; ToString supplies the display text instead, built from
		/// the material and the unit system.
		/// </summary>
		private class BypassKlappenmaterialEintrag : TypedComboBoxEintrag<BypassTypen.BypassKlappenmaterial> {
			private readonly UnitSystemManager m_UnitSystemManager;

			public BypassKlappenmaterialEintrag(BypassTypen.BypassKlappenmaterial typ, UnitSystemManager unitSystemManager)
				: base(null, typ, false) {
				this.m_UnitSystemManager = unitSystemManager;
			}

			public override string ToString() {
				return BypassBeschreibung.HoleKlappenmaterial(m_UnitSystemManager, this.TypedValue);
			}
		}

		private class BypasslängeTypEintrag : TypedComboBoxEintrag<BypassTypen.BypasslängeTyp> {
			public BypasslängeTypEintrag(string textId, BypassTypen.BypasslängeTyp typ)
				: base(textId, typ, false) {
			}
		}

		private class BypassPositionEintrag : TypedComboBoxEintrag<BypassTypen.BypassPosition> {
			public BypassPositionEintrag(string textId, BypassTypen.BypassPosition typ)
				: base(textId, typ, false) {
			}
		}

		private class BypassAntriebEintrag : TypedComboBoxEintrag<BypassTypen.BypassAntriebsposition> {
			public BypassAntriebEintrag(string textId, BypassTypen.BypassAntriebsposition typ)
				: base(textId, typ, false) {
			}
		}

		/// <summary>
		/// The unchanged description from the caller, returned when the dialog is not confirmed.
		/// </summary>
		private readonly BypassBeschreibung m_InitialeBypassBeschreibung;
		/// <summary>
		/// A clone of the initial description; every handler edits this one object in place.
		/// </summary>
		private readonly BypassBeschreibung m_AktuelleBypassBeschreibung;

		private readonly IBypassContext m_BypassContext;

		private readonly double m_MinBypassBreiteMitKlappeSeitlich;

		private readonly double m_MinBypassBreiteMitKlappeMittig;

		private readonly double m_MinBypassBreiteOhneKlappe;

		private readonly double? m_MinBypassBreiteMitKlappeErfasstEvbetoUser;

		private readonly double m_MaxBypassBreite;

		private readonly double m_MinNettoBreite;

		/// <summary>
		/// Total width; when null the maximum bypass width is m_MaxBypassBreite alone, without
		/// subtracting m_MinNettoBreite.
		/// </summary>
		private readonly double? m_Breite;

		private readonly bool m_IstManuelleBreiteGeteilt;

		private readonly UnitSystemManager m_UnitSystemManager;

		private readonly bool m_IstDataCenterSoftcool;

		private readonly bool m_IstBypassMitteErlaubt;
		/// <summary>
		/// When set, ApplyTexts writes this width, converted to display units, into the label of
		/// the centre checkbox.
		/// </summary>
		private readonly int? m_BypassMitteAb;

		private System.ComponentModel.IContainer components;
		private CheckBox cbBypassOhneBlech;
		private CheckBox cbBypassOhneKlappe;
		private CheckBox cbBypassMitte;
		private NumberInputTextBox inpBypassLänge;
		private ComboBox cbBypassLänge;
		private ComboBox cbBypass;
		private Button buttonÜbernehmen;
		private Button buttonAbbrechen;
		private ComboBox cbKlappenmaterial;
		private Label lblKlappenmaterial;
		private CheckBox cbMitUmluftklappe;
		private GroupBox groupBoxBild;
		private TauscherBildControl tauscherBildControl;
		private Label lblTyp;
		private Label lblLänge;
		private Label lblLängenEinheit;

		public BypassBeschreibung BypassBeschreibung {
			get {
				// In debug builds, reading before an OK close trips the assertion; otherwise the
				// initial description is returned, so Cancel discards all edits.
				Debug.Assert(DialogResult == DialogResult.OK);
				if (this.DialogResult == DialogResult.OK) {
					return m_AktuelleBypassBeschreibung;
				}
				return m_InitialeBypassBeschreibung;
			}
		}

		public frmBypass() {
			InitializeComponent();
		}

		public frmBypass(BypassBeschreibung beschreibung,
						 IBypassContext bypassContext,
						 double? breite,
						 double minBypassBreiteMitKlappeSeitlich,
						 double minBypassBreiteMitKlappeMittig,
						 double minBypassBreiteOhneKlappe,
						 double? minBypassBreiteMitKlappeErfasstEvbetoUser,
						 double maxBypassBreite,
						 double minNettoBreite,
						 UnitSystemManager unitSystemManager,
						 bool istManuelleBreiteGeteilt,
						 bool istDataCenterSoftcool,
						 bool istBypassMitteErlaubt,
						 int? bypassMitteAbBreite)
			: this() {
			this.m_InitialeBypassBeschreibung = beschreibung;
			this.m_MinBypassBreiteMitKlappeSeitlich = minBypassBreiteMitKlappeSeitlich;
			this.m_MinBypassBreiteMitKlappeMittig = minBypassBreiteMitKlappeMittig;
			this.m_MinBypassBreiteOhneKlappe = minBypassBreiteOhneKlappe;
			this.m_MinBypassBreiteMitKlappeErfasstEvbetoUser = minBypassBreiteMitKlappeErfasstEvbetoUser;
			this.m_UnitSystemManager = unitSystemManager;
			this.m_IstManuelleBreiteGeteilt = istManuelleBreiteGeteilt;
			this.m_IstBypassMitteErlaubt = istBypassMitteErlaubt;
			this.m_BypassMitteAb = bypassMitteAbBreite;
			// Unit text for the length input, so the designer's default label text is replaced at
			// construction.
			this.lblLängenEinheit.Text = unitSystemManager.GetUnit(PhysicalQuantityType.Length);

			// Bypasslänge max. anzeigen
			this.m_MaxBypassBreite = maxBypassBreite;
			this.m_MinNettoBreite = minNettoBreite;
			this.m_Breite = breite;

			this.m_BypassContext = bypassContext;

			this.m_IstDataCenterSoftcool = istDataCenterSoftcool;

			// The combo boxes are filled before the first AktualisiereControls call, which selects
			// entries in them.
			FülleBypassTypComboBox();
			FülleKlappenmaterialComboBox(beschreibung.BypassMöglichkeiten.UnterstützteKlappenmaterialien);
			FülleBypasslängeComboBox();

			// Kontrolle entaktivieren, die hier nicht unterstützt werden
			if (!beschreibung.BypassMöglichkeiten.IstOhneBlechMöglich) {
				cbBypassOhneBlech.Checked = false;
				cbBypassOhneBlech.Enabled = false;
			}
			cbBypassMitte.Enabled = istBypassMitteErlaubt;
			this.m_IstBypassMitteErlaubt = istBypassMitteErlaubt;

			if (!beschreibung.BypassMöglichkeiten.IstMitUmluftKlappeMöglich) {
				cbMitUmluftklappe.Checked = false;
			}
			cbMitUmluftklappe.Visible = beschreibung.BypassMöglichkeiten.IstMitUmluftKlappeMöglich;

			// Handlers are still detached here: Advise is first called at the end of
			// AktualisiereControls, so the Checked changes made above raise no edits.
			this.m_AktuelleBypassBeschreibung = beschreibung.Clone();
			AktualisiereControls(this.m_AktuelleBypassBeschreibung);
		}

		protected override void ApplyTexts() {
			base.ApplyTexts();
			// Without a threshold the checkbox keeps its normal text.
			if (this.m_BypassMitteAb != null) {
				string length = this.UnitSystemManager.ConvertToDisplayText(PhysicalQuantityType.Length,
			    (double)this.m_BypassMitteAb,
			    true);
				this.cbBypassMitte.Text = string.Format(TextService.Get("frmBypass.cbBypassMitteAb.Text"), length);
			}
		}
		public UnitSystemManager UnitSystemManager {
			get { return m_UnitSystemManager; }
		}

		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			this.Text = TextService.Get("frmBypass.Text");
			// The size reached after loading becomes the minimum, so the user can enlarge the
			// dialog but not shrink it.
			this.MinimumSize = this.Size;
		}

		/// <summary>
		/// Both controls get their text from this form's code: the group box title in
		/// AktualisiereBildUndTypSchlüssel, the unit label in the constructor.
		/// </summary>
		public override List<string> GetExcludedControls() {
			var list = new List<string> {
				"groupBoxBild",
				"lblLängenEinheit"
			};
			return list;
		}

		#region Aktualisierung

		private void AktualisiereControls(BypassBeschreibung beschreibung) {
			// Detaching first means the selections and Checked values set below do not call the
			// handlers, which would each call this method again.
			Unadvise();
			UIUtilities.SetzeComboBoxSelektion(cbBypass, (int)beschreibung.BypassTyp);
			if (beschreibung.MitBypass) {
				// Without plate is not offered in the centre of a divided width, so it is cleared
				// before the limits and the other options are worked out.
				if (beschreibung.Mittig && m_IstManuelleBreiteGeteilt) {
					beschreibung.OhneBlech = false;
				}
				this.inpBypassLänge.MinValue = HoleMinBypassBreite(beschreibung);
				if (this.m_Breite != null) {
					// Example: width 1200, net minimum 1000, max 600 and min 105 give Min(600,
					// 200) = 200, then Max(105, 200) = 200. Width 1050 gives 50, raised to 105, so
					// the maximum never falls below the minimum.
					this.inpBypassLänge.MaxValue = Math.Max(this.inpBypassLänge.MinValue,
						Math.Min(m_MaxBypassBreite, m_Breite.Value - this.m_MinNettoBreite));
				} else {
					this.inpBypassLänge.MaxValue = this.m_MaxBypassBreite;
				}
				// The description is corrected against the same limits the input box uses, before
				// its values are copied into the controls.
				beschreibung.KorrigiereBypass(PlattentauscherTypen.Plattenanordnung.undef, this.inpBypassLänge.MinValue, this.inpBypassLänge.MaxValue);
				if (beschreibung.OhneBlech) {
					beschreibung.MitUmluftKlappe = false;
				}
				// Enabled before selecting; afterwards the box stays enabled only if an entry
				// ended up selected.
				this.cbKlappenmaterial.Enabled = true;
				UIUtilities.SetzeComboBoxSelektion(cbKlappenmaterial, (int)beschreibung.Klappenmaterial);
				this.cbKlappenmaterial.Enabled = cbKlappenmaterial.SelectedIndex >= 0;
				this.cbBypassLänge.Enabled = true;
				// A null manual width means the length is computed; in that case
				// AktualisiereBildUndTypSchlüssel fills the input from the context instead.
				BypassTypen.BypasslängeTyp längenTyp = beschreibung.ManuelleBypassBreite == null
														 ? BypassTypen.BypasslängeTyp.Berechnet
														 : BypassTypen.BypasslängeTyp.Erfasst;
				UIUtilities.SetzeComboBoxSelektion(cbBypassLänge, (int)längenTyp);
				this.inpBypassLänge.Enabled = längenTyp == BypassTypen.BypasslängeTyp.Erfasst;
				if (längenTyp == BypassTypen.BypasslängeTyp.Erfasst) {
					this.inpBypassLänge.Value = (double)beschreibung.ManuelleBypassBreite;
				}
				if (beschreibung.BypassMöglichkeiten.IstMitUmluftKlappeMöglich &&
						!beschreibung.OhneBlech) {
					this.cbMitUmluftklappe.Enabled = true;
				} else {
					this.cbMitUmluftklappe.Enabled = false;
				}
				this.cbMitUmluftklappe.Checked = beschreibung.MitUmluftKlappe;
				// Mittig
				this.cbBypassMitte.Enabled = m_IstBypassMitteErlaubt;
				if (m_IstBypassMitteErlaubt) {
					cbBypassMitte.Checked = beschreibung.Mittig;
				}
				// Ohne Blech
				this.cbBypassOhneBlech.Enabled = beschreibung.BypassMöglichkeiten.IstOhneBlechMöglich
					&& (!beschreibung.Mittig || !m_IstManuelleBreiteGeteilt);
				// Shown as checked only when the option is also enabled, so a disabled box never
				// displays a stale tick.
				cbBypassOhneBlech.Checked = beschreibung.OhneBlech && cbBypassOhneBlech.Enabled;

				// Ohne Klappe
				this.cbBypassOhneKlappe.Enabled = beschreibung.BypassMöglichkeiten.IstOhneKlappeMöglich && !beschreibung.OhneBlech;
				this.cbBypassOhneKlappe.Checked = beschreibung.OhneKlappe;
			} else {
				this.cbKlappenmaterial.Enabled = false;
				this.cbKlappenmaterial.SelectedIndex = -1;
				this.cbBypassLänge.Enabled = false;
				this.cbBypassLänge.SelectedIndex = -1;
				this.inpBypassLänge.Enabled = false;
				this.cbBypassOhneBlech.Enabled = false;
				this.cbBypassMitte.Enabled = false;
				this.cbBypassOhneKlappe.Enabled = false;
				this.cbMitUmluftklappe.Enabled = false;
			}
			AktualisiereBildUndTypSchlüssel(beschreibung);
			Advise();
		}

		/// <summary>
		/// Example: with a manual width and a user minimum given, that minimum wins. Otherwise
		/// OhneKlappe picks the no-flap minimum before position is looked at, then Mittig picks the
		/// centre minimum, else the side minimum.
		/// </summary>
		private double HoleMinBypassBreite(BypassBeschreibung beschreibung) {
			double minBypassBreite;
			if (beschreibung.ManuelleBypassBreite != null
					&& this.m_MinBypassBreiteMitKlappeErfasstEvbetoUser != null) {
				minBypassBreite = (double)m_MinBypassBreiteMitKlappeErfasstEvbetoUser;
			} else {
				minBypassBreite = beschreibung.OhneKlappe
									  ? this.m_MinBypassBreiteOhneKlappe
									  : beschreibung.Mittig
											? this.m_MinBypassBreiteMitKlappeMittig
											: this.m_MinBypassBreiteMitKlappeSeitlich;
			}
			return minBypassBreite;
		}

		private void AktualisiereBildUndTypSchlüssel(BypassBeschreibung beschreibung) {
			if (m_BypassContext != null) {
				double? dreiSeiten;
				Image image;
				// The context returns a length and an image for the description; the length is
				// null when it has none.
				m_BypassContext.HoleBypassInfos(beschreibung, out dreiSeiten, out image);
				// An entered width takes the place of the context's length.
				if (beschreibung.ManuelleBypassBreite != null) {
					dreiSeiten = beschreibung.ManuelleBypassBreite.Value;
				}
				string groupBoxTitle;
				// The title is read from the working clone, which is the same object every caller
				// passes in.
				if (this.m_AktuelleBypassBeschreibung.BypassTyp == BypassTypen.BypassTyp.OhneBypass) {
					groupBoxTitle = TextService.Get("Plattentauscher.Bypass.GewälterBypass")
						+ " " + TextService.Get("Plattentauscher.Bypass.KeinBypass");
				} else {
					if (this.m_AktuelleBypassBeschreibung.OhneBlech) {
						groupBoxTitle = TextService.Get("Plattentauscher.Bypass.GewälterBypass")
							+ " " + TextService.Get("Plattentauscher.Bypass.OhneBlech");
					} else {
						groupBoxTitle = TextService.Get("Plattentauscher.Bypass.GewälterBypass");
					}
				}
				this.groupBoxBild.Text = groupBoxTitle;
				// Only in computed mode is the input overwritten; a missing computed length marks
				// the input invalid instead of showing a number.
				if (beschreibung.ManuelleBypassBreite == null) {
					if (dreiSeiten != null) {
						this.inpBypassLänge.Value = (double)dreiSeiten;
					} else {
						this.inpBypassLänge.SetInvalid();
					}
				}
				this.tauscherBildControl.AktualisiereBild(image);
			} else {
				var groupBoxTitle = TextService.Get("Plattentauscher.Bypass.GewälterBypass") + " TODO";
				this.groupBoxBild.Text = groupBoxTitle;
				this.tauscherBildControl.AktualisiereBild((Image)null);
			}
		}

		#endregion

		#region Beobachtung

		/// <summary>
		/// Must mirror Unadvise exactly; a handler attached twice would run twice per change.
		/// </summary>
		private void Advise() {
			cbBypass.SelectedIndexChanged += cbBypass_SelectedIndexChanged;
			cbBypassLänge.SelectedIndexChanged += cbBypassLänge_SelectedIndexChanged;
			inpBypassLänge.ValueChanged += inpBypassLänge_ValueChanged;
			cbBypassOhneBlech.CheckedChanged += cbBypassOhneBlech_CheckedChanged;
			cbBypassOhneKlappe.CheckedChanged += cbBypassOhneKlappe_CheckedChanged;
			cbMitUmluftklappe.CheckedChanged += cbMitUmluftklappe_CheckedChanged;
			cbBypassMitte.CheckedChanged += cbBypassMitte_CheckedChanged;
			cbKlappenmaterial.SelectedIndexChanged += cbKlappenmaterial_SelectedIndexChanged;
		}

		private void Unadvise() {
			cbBypass.SelectedIndexChanged -= cbBypass_SelectedIndexChanged;
			cbBypassLänge.SelectedIndexChanged -= cbBypassLänge_SelectedIndexChanged;
			inpBypassLänge.ValueChanged -= inpBypassLänge_ValueChanged;
			cbBypassOhneBlech.CheckedChanged -= cbBypassOhneBlech_CheckedChanged;
			cbBypassOhneKlappe.CheckedChanged -= cbBypassOhneKlappe_CheckedChanged;
			cbMitUmluftklappe.CheckedChanged -= cbMitUmluftklappe_CheckedChanged;
			cbBypassMitte.CheckedChanged -= cbBypassMitte_CheckedChanged;
			cbKlappenmaterial.SelectedIndexChanged -= cbKlappenmaterial_SelectedIndexChanged;
		}

		private void cbBypassMitte_CheckedChanged(object sender, EventArgs e) {
			// wenn keine Mitte möglich ist, dann von Seite übernehmen
			this.m_AktuelleBypassBeschreibung.BypassPosition =
				cbBypassMitte.Checked ? BypassTypen.BypassPosition.Mittig : BypassTypen.BypassPosition.Seitlich;
			AktualisiereControls(this.m_AktuelleBypassBeschreibung);
		}

		private void cbMitUmluftklappe_CheckedChanged(object sender, EventArgs e) {
			this.m_AktuelleBypassBeschreibung.MitUmluftKlappe = cbMitUmluftklappe.Checked;
			AktualisiereControls(this.m_AktuelleBypassBeschreibung);
		}

		private void inpBypassLänge_ValueChanged(object sender, EventArgs e) {
			// Typing only changes the description in entered mode, and limits are not re-evaluated
			// until another control calls AktualisiereControls.
			if (this.m_AktuelleBypassBeschreibung.ManuelleBypassBreite != null) {
				this.m_AktuelleBypassBeschreibung.ManuelleBypassBreite = inpBypassLänge.Value;
			}
		}

		private void cbBypassLänge_SelectedIndexChanged(object sender, EventArgs e) {
			// SelectedItem is null after AktualisiereControls clears the selection with no bypass,
			// so nothing is written then.
			if (cbBypassLänge.SelectedItem != null) {
				var längenTyp = ((BypasslängeTypEintrag)cbBypassLänge.SelectedItem).TypedValue;
				if (längenTyp == BypassTypen.BypasslängeTyp.Berechnet) {
					this.m_AktuelleBypassBeschreibung.ManuelleBypassBreite = null;
				} else if (inpBypassLänge.IsValid) {
					this.m_AktuelleBypassBeschreibung.ManuelleBypassBreite = inpBypassLänge.Value;
				} else {
					this.m_AktuelleBypassBeschreibung.ManuelleBypassBreite = inpBypassLänge.MinValue;
				}
				AktualisiereControls(this.m_AktuelleBypassBeschreibung);
			}
		}

		private void cbBypassOhneKlappe_CheckedChanged(object sender, EventArgs e) {
			this.m_AktuelleBypassBeschreibung.OhneKlappe = cbBypassOhneKlappe.Checked;
			AktualisiereControls(this.m_AktuelleBypassBeschreibung);
		}

		private void cbBypass_SelectedIndexChanged(object sender, EventArgs e) {
			// Selection changes raised while the base is applying texts are ignored, so they do
			// not alter the description.
			if (InApplyTexts) {
				return;
			}
			if (cbBypass.SelectedItem != null) {
				this.m_AktuelleBypassBeschreibung.BypassTyp = ((BypassEintrag)cbBypass.SelectedItem).TypedValue;
				AktualisiereControls(this.m_AktuelleBypassBeschreibung);
			}
		}

		private void cbBypassOhneBlech_CheckedChanged(object sender, EventArgs e) {
			this.m_AktuelleBypassBeschreibung.OhneBlech = cbBypassOhneBlech.Checked;
			AktualisiereControls(this.m_AktuelleBypassBeschreibung);
		}

		private void cbKlappenmaterial_SelectedIndexChanged(object sender, EventArgs e) {
			if (InApplyTexts) {
				return;
			}
			if (cbKlappenmaterial.SelectedItem != null) {
				this.m_AktuelleBypassBeschreibung.Klappenmaterial = ((BypassKlappenmaterialEintrag)cbKlappenmaterial.SelectedItem).TypedValue;
				AktualisiereControls(this.m_AktuelleBypassBeschreibung);
			}
		}

		#endregion

		#region FülleControls

		/// <summary>
		/// One entry per supported material, in the order given by the description's capabilities.
		/// </summary>
		private void FülleKlappenmaterialComboBox(IEnumerable<BypassTypen.BypassKlappenmaterial> klappenmaterialien) {
			foreach (var material in klappenmaterialien) {
				cbKlappenmaterial.Items.Add(new BypassKlappenmaterialEintrag(material, m_UnitSystemManager));
			}
		}

		private void FülleBypassTypComboBox() {
			// Without bypass is always offered; the exhaust entry only when the capabilities allow
			// it.
			cbBypass.Items.Add(new BypassEintrag("Plattentauscher.Bypass.OhneBypass", BypassTypen.BypassTyp.OhneBypass));
			if (m_InitialeBypassBeschreibung.BypassMöglichkeiten.IstAbluftBypassMöglich) {
				cbBypass.Items.Add(new BypassEintrag("Plattentauscher.Bypass.BypassInAbluft", BypassTypen.BypassTyp.BypassInAbluft));
			}
			string textId = "Plattentauscher.Bypass.BypassInAussenluft";
			// The last entry's enum value is the same either way; only its text differs for a
			// data-center unit.
			if (this.m_IstDataCenterSoftcool) {
				textId = "Plattentauscher.Bypass.BypassInUmluft";
			}
			cbBypass.Items.Add(new BypassEintrag(textId, BypassTypen.BypassTyp.BypassInAussenluft));
		}

		private void FülleBypasslängeComboBox() {
			cbBypassLänge.Items.Add(new BypasslängeTypEintrag("Plattentauscher.Bypasslänge.Berechnet", BypassTypen.BypasslängeTyp.Berechnet));
			cbBypassLänge.Items.Add(new BypasslängeTypEintrag("Plattentauscher.Bypasslänge.Erfasst", BypassTypen.BypasslängeTyp.Erfasst));
		}

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout; the input's MinValue and MaxValue here are replaced by
		/// AktualisiereControls on the first update.
		/// </summary>
		private void InitializeComponent() {
			this.cbBypassOhneBlech = new System.Windows.Forms.CheckBox();
			this.cbBypassOhneKlappe = new System.Windows.Forms.CheckBox();
			this.cbBypassMitte = new System.Windows.Forms.CheckBox();
			this.inpBypassLänge = new CalvoNor.Net.NumberInputTextBox();
			this.cbBypassLänge = new System.Windows.Forms.ComboBox();
			this.cbBypass = new System.Windows.Forms.ComboBox();
			this.buttonÜbernehmen = new System.Windows.Forms.Button();
			this.buttonAbbrechen = new System.Windows.Forms.Button();
			this.cbKlappenmaterial = new System.Windows.Forms.ComboBox();
			this.lblKlappenmaterial = new System.Windows.Forms.Label();
			this.cbMitUmluftklappe = new System.Windows.Forms.CheckBox();
			this.groupBoxBild = new System.Windows.Forms.GroupBox();
			this.tauscherBildControl = new CalvoNor.Net.TauscherBildControl();
			this.lblTyp = new System.Windows.Forms.Label();
			this.lblLänge = new System.Windows.Forms.Label();
			this.lblLängenEinheit = new System.Windows.Forms.Label();
			this.groupBoxBild.SuspendLayout();
			this.SuspendLayout();
			// 
			// cbBypassOhneBlech
			// 
			this.cbBypassOhneBlech.AutoSize = true;
			this.cbBypassOhneBlech.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.cbBypassOhneBlech.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.cbBypassOhneBlech.Location = new System.Drawing.Point(14, 258);
			this.cbBypassOhneBlech.Margin = new System.Windows.Forms.Padding(4);
			this.cbBypassOhneBlech.Name = "cbBypassOhneBlech";
			this.cbBypassOhneBlech.Size = new System.Drawing.Size(139, 20);
			this.cbBypassOhneBlech.TabIndex = 7;
			this.cbBypassOhneBlech.Text = "ohne Bypassblech";
			this.cbBypassOhneBlech.UseVisualStyleBackColor = true;
			// 
			// cbBypassOhneKlappe
			// 
			this.cbBypassOhneKlappe.AutoSize = true;
			this.cbBypassOhneKlappe.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.cbBypassOhneKlappe.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.cbBypassOhneKlappe.Location = new System.Drawing.Point(14, 285);
			this.cbBypassOhneKlappe.Margin = new System.Windows.Forms.Padding(4);
			this.cbBypassOhneKlappe.Name = "cbBypassOhneKlappe";
			this.cbBypassOhneKlappe.Size = new System.Drawing.Size(148, 20);
			this.cbBypassOhneKlappe.TabIndex = 8;
			this.cbBypassOhneKlappe.Text = "ohne Bypassklappe";
			this.cbBypassOhneKlappe.UseVisualStyleBackColor = true;
			// 
			// cbBypassMitte
			// 
			this.cbBypassMitte.AutoSize = true;
			this.cbBypassMitte.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.cbBypassMitte.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.cbBypassMitte.Location = new System.Drawing.Point(14, 232);
			this.cbBypassMitte.Margin = new System.Windows.Forms.Padding(4);
			this.cbBypassMitte.Name = "cbBypassMitte";
			this.cbBypassMitte.Size = new System.Drawing.Size(117, 20);
			this.cbBypassMitte.TabIndex = 6;
			this.cbBypassMitte.Text = "Bypass in Mitte";
			this.cbBypassMitte.UseVisualStyleBackColor = true;
			// 
			// inpBypassLänge
			// 
			this.inpBypassLänge.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.inpBypassLänge.Location = new System.Drawing.Point(480, 24);
			this.inpBypassLänge.Margin = new System.Windows.Forms.Padding(4);
			this.inpBypassLänge.MaxLength = 6;
			this.inpBypassLänge.MaxValue = 100000;
			this.inpBypassLänge.MinValue = 105;
			this.inpBypassLänge.Name = "inpBypassLänge";
			this.inpBypassLänge.PhysicalQuantityType = CalvoNor.Net.PhysicalQuantityType.Length;
			this.inpBypassLänge.Precision = 0;
			this.inpBypassLänge.Size = new System.Drawing.Size(73, 22);
			this.inpBypassLänge.TabIndex = 2;
			this.inpBypassLänge.Value = 0;
			// 
			// cbBypassLänge
			// 
			this.cbBypassLänge.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbBypassLänge.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.cbBypassLänge.FormattingEnabled = true;
			this.cbBypassLänge.Location = new System.Drawing.Point(248, 24);
			this.cbBypassLänge.Margin = new System.Windows.Forms.Padding(4);
			this.cbBypassLänge.Name = "cbBypassLänge";
			this.cbBypassLänge.Size = new System.Drawing.Size(221, 24);
			this.cbBypassLänge.TabIndex = 1;
			// 
			// cbBypass
			// 
			this.cbBypass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbBypass.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.cbBypass.FormattingEnabled = true;
			this.cbBypass.Location = new System.Drawing.Point(14, 24);
			this.cbBypass.Margin = new System.Windows.Forms.Padding(4);
			this.cbBypass.Name = "cbBypass";
			this.cbBypass.Size = new System.Drawing.Size(221, 24);
			this.cbBypass.TabIndex = 0;
			// 
			// buttonÜbernehmen
			// 
			this.buttonÜbernehmen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonÜbernehmen.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonÜbernehmen.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.buttonÜbernehmen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.buttonÜbernehmen.Location = new System.Drawing.Point(600, 433);
			this.buttonÜbernehmen.Name = "buttonÜbernehmen";
			this.buttonÜbernehmen.Size = new System.Drawing.Size(98, 25);
			this.buttonÜbernehmen.TabIndex = 10;
			this.buttonÜbernehmen.Text = "Übernehmen";
			this.buttonÜbernehmen.UseVisualStyleBackColor = true;
			// 
			// buttonAbbrechen
			// 
			this.buttonAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonAbbrechen.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.buttonAbbrechen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.buttonAbbrechen.Location = new System.Drawing.Point(496, 434);
			this.buttonAbbrechen.Name = "buttonAbbrechen";
			this.buttonAbbrechen.Size = new System.Drawing.Size(98, 25);
			this.buttonAbbrechen.TabIndex = 11;
			this.buttonAbbrechen.Text = "Abbrechen";
			this.buttonAbbrechen.UseVisualStyleBackColor = true;
			// 
			// cbKlappenmaterial
			// 
			this.cbKlappenmaterial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbKlappenmaterial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.cbKlappenmaterial.FormattingEnabled = true;
			this.cbKlappenmaterial.Location = new System.Drawing.Point(14, 77);
			this.cbKlappenmaterial.Margin = new System.Windows.Forms.Padding(4);
			this.cbKlappenmaterial.Name = "cbKlappenmaterial";
			this.cbKlappenmaterial.Size = new System.Drawing.Size(221, 24);
			this.cbKlappenmaterial.TabIndex = 3;
			// 
			// lblKlappenmaterial
			// 
			this.lblKlappenmaterial.AutoSize = true;
			this.lblKlappenmaterial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblKlappenmaterial.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblKlappenmaterial.Location = new System.Drawing.Point(14, 57);
			this.lblKlappenmaterial.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblKlappenmaterial.Name = "lblKlappenmaterial";
			this.lblKlappenmaterial.Size = new System.Drawing.Size(110, 16);
			this.lblKlappenmaterial.TabIndex = 96;
			this.lblKlappenmaterial.Text = "Klappen-Material";
			// 
			// cbMitUmluftklappe
			// 
			this.cbMitUmluftklappe.AutoSize = true;
			this.cbMitUmluftklappe.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.cbMitUmluftklappe.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.cbMitUmluftklappe.Location = new System.Drawing.Point(14, 312);
			this.cbMitUmluftklappe.Margin = new System.Windows.Forms.Padding(4);
			this.cbMitUmluftklappe.Name = "cbMitUmluftklappe";
			this.cbMitUmluftklappe.Size = new System.Drawing.Size(126, 20);
			this.cbMitUmluftklappe.TabIndex = 9;
			this.cbMitUmluftklappe.Text = "Mit Umluftklappe";
			this.cbMitUmluftklappe.UseVisualStyleBackColor = true;
			// 
			// groupBoxBild
			// 
			this.groupBoxBild.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxBild.Controls.Add(this.tauscherBildControl);
			this.groupBoxBild.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
			this.groupBoxBild.Location = new System.Drawing.Point(248, 56);
			this.groupBoxBild.Name = "groupBoxBild";
			this.groupBoxBild.Size = new System.Drawing.Size(452, 370);
			this.groupBoxBild.TabIndex = 97;
			this.groupBoxBild.TabStop = false;
			this.groupBoxBild.Text = "Bypass: XYZ";
			// 
			// tauscherBildControl
			// 
			this.tauscherBildControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tauscherBildControl.BackColor = System.Drawing.Color.White;
			this.tauscherBildControl.Location = new System.Drawing.Point(8, 24);
			this.tauscherBildControl.Name = "tauscherBildControl";
			this.tauscherBildControl.Size = new System.Drawing.Size(436, 338);
			this.tauscherBildControl.TabIndex = 0;
			// 
			// lblTyp
			// 
			this.lblTyp.AutoSize = true;
			this.lblTyp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblTyp.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblTyp.Location = new System.Drawing.Point(14, 4);
			this.lblTyp.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblTyp.Name = "lblTyp";
			this.lblTyp.Size = new System.Drawing.Size(32, 16);
			this.lblTyp.TabIndex = 96;
			this.lblTyp.Text = "Typ";
			// 
			// lblLänge
			// 
			this.lblLänge.AutoSize = true;
			this.lblLänge.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblLänge.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblLänge.Location = new System.Drawing.Point(250, 4);
			this.lblLänge.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblLänge.Name = "lblLänge";
			this.lblLänge.Size = new System.Drawing.Size(46, 16);
			this.lblLänge.TabIndex = 96;
			this.lblLänge.Text = "Länge";
			// 
			// lblLängenEinheit
			// 
			this.lblLängenEinheit.AutoSize = true;
			this.lblLängenEinheit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblLängenEinheit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblLängenEinheit.Location = new System.Drawing.Point(557, 28);
			this.lblLängenEinheit.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblLängenEinheit.Name = "lblLängenEinheit";
			this.lblLängenEinheit.Size = new System.Drawing.Size(30, 16);
			this.lblLängenEinheit.TabIndex = 96;
			this.lblLängenEinheit.Text = "mm";
			// 
			// frmBypass
			// 
			this.AcceptButton = this.buttonÜbernehmen;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.CancelButton = this.buttonAbbrechen;
			this.ClientSize = new System.Drawing.Size(706, 464);
			this.Controls.Add(this.groupBoxBild);
			this.Controls.Add(this.lblLänge);
			this.Controls.Add(this.lblLängenEinheit);
			this.Controls.Add(this.lblTyp);
			this.Controls.Add(this.lblKlappenmaterial);
			this.Controls.Add(this.buttonAbbrechen);
			this.Controls.Add(this.buttonÜbernehmen);
			this.Controls.Add(this.cbMitUmluftklappe);
			this.Controls.Add(this.cbBypassOhneBlech);
			this.Controls.Add(this.cbBypassOhneKlappe);
			this.Controls.Add(this.cbBypassMitte);
			this.Controls.Add(this.inpBypassLänge);
			this.Controls.Add(this.cbKlappenmaterial);
			this.Controls.Add(this.cbBypassLänge);
			this.Controls.Add(this.cbBypass);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBypass";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Bypass festlegen";
			this.groupBoxBild.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion Windows Form Designer generated code
	}
}
