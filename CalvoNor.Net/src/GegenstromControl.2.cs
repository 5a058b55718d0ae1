/*
 * Edits one counterflow heat exchanger configuration that is held twice, as a Fall1 and a Fall2
 * Gegenstrom object, and keeps both in step: each input handler writes the chosen series, type,
 * plate spacing, width, materials, orientation or bypass into Fall1 and copies it into Fall2.
 * After a change, ProdukteigenschaftenGeändert asks WerteBerechnen for a calculation.
 * WerteBerechnen merges repeated requests into one BeginInvoke call of WerteBerechnenDelayed. That
 * method calculates the needed cases through BerechneTauscher, stores success flags and error
 * messages, and refreshes dimensions, weight, price and picture from whichever case has a result.
 * Handlers that refill combo boxes detach themselves first so that programmatic selection changes
 * do not re-enter them, and most handlers return early while the context is loading or applying
 * texts. The nested entry classes wrap typed values for the combo boxes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Threading; 
using System.Globalization;
using System.ComponentModel;
using System.Drawing;
using CalvoNor.Net.Utilities;

namespace CalvoNor.Net 
{
  /// <summary>
  /// Eingabesteuerung für Gegenstromwärmetauscher.
  /// </summary>
  internal class GegenstromControl : UserControl, IProduktControl, ILanguageInvariantControlsSupport, IMeldungenSupport
  {
    /// <summary>
    /// Suffixes of the dimension rows. LayoutAbmessungenControls stacks the visible rows in exactly
    /// this order and finds each control by prefixing "lbl" or "txtAbmessung", so every name must
    /// match a child control name.
    /// </summary>
    static readonly string[] m_AlleControls = new string[] { "A", "B", "C", "H", "D", "Plattenabstand", "E", "L", "BypassMass" };

    /// <summary>
    /// Exchanger objects for both cases. Handlers write Fall1 first and copy into Fall2, and
    /// several places give both the same reference (GegenstromTyp, a bypass from the dialog).
    /// </summary>
    private Gegenstrom m_Fall1Tauscher;
    private Gegenstrom m_Fall2Tauscher;
    private readonly IProduktContext m_Context;
    /// <summary>
    /// Changed only through SetzeIstErfolgreich, which raises the matching Ist...ErfolgreichChanged
    /// event when the value flips.
    /// </summary>
    private bool m_IstFall1Erfolgreich = false;
    private bool m_IstFall2Erfolgreich = false;
    /// <summary>
    /// Clone of the bypass last confirmed in the dialog while the orientation was standing.
    /// optStehend_CheckedChanged puts it back on return to standing; ResetControls and a
    /// confirmation in lying orientation clear it.
    /// </summary>
    private BypassBeschreibung m_LetzterStehendBypass = null;
    /// <summary>
    /// Orientation the user had before KorrigierePlattenanordnung locked it to standing. Null until
    /// then, and restoring with null selects Liegend.
    /// </summary>
    private PlattentauscherTypen.Plattenanordnung? m_LetzteGewähltePlattenanordnung = null;
    private readonly UnitSystemManager m_UnitSystemManager;
    /// <summary>
    /// Last error message per case, written by BerechneTauscher through SetzeFehlerMeldung; null
    /// means no error.
    /// </summary>
    private FehlerMeldung m_FehlerMeldungsIdFall1;
    private FehlerMeldung m_FehlerMeldungsIdFall2;
    /// <summary>
    /// Beinhaltet den letzten Fall, auf den sich <see cref="m_BerechnungAbgelegt"/> bezieht, oder <see cref="WinPoly.Net.Fall.undef"/>, 
    /// wenn keine Berechnung verzögert wird.
    /// </summary>
    private Fall m_FallDelayed = Fall.undef;
    /// <summary>
    /// Wird <see langword="true"/> gesetzt, wenn die Berechnungen verzögert wurden. 
    /// </summary>
    private bool m_BerechnungAbgelegt = false;

    private System.ComponentModel.IContainer components = null;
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
    private System.Windows.Forms.Label lblInfosLink;
    private NumberLabel lblBreite;
    private System.Windows.Forms.Label lblEingabePlattenabstand;
    private System.Windows.Forms.ComboBox cbPlattenabstand;
    private System.Windows.Forms.GroupBox groupBoxModell;
    private System.Windows.Forms.RadioButton optVapobloc;
    private System.Windows.Forms.RadioButton optKunststoff;
    private System.Windows.Forms.RadioButton optStandard;

    /// <summary>
    /// Neuer Wert der Feuchteübertragung.
    /// </summary>
    public event EventHandler MitFeuchteÜbertragungGeändert;

    /// <summary>
    /// Builds only the child controls. Combo contents, event wiring and context subscriptions come
    /// from the other constructor.
    /// </summary>
    public GegenstromControl()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Stores the context and both exchanger objects, fills and wires the inputs, optionally hides
    /// the bypass controls, and subscribes to settings and unit system changes. With a null context
    /// no unit manager is taken, and m_UnitSystemManager stays null.
    /// </summary>
    public GegenstromControl(IProduktContext context, Gegenstrom fall1Tauscher, Gegenstrom fall2Tauscher, bool benutzeRekPlusDll)
      : this()
    {
      m_Context = context;
      m_Fall1Tauscher = fall1Tauscher;
      m_Fall2Tauscher = fall2Tauscher;
      InitControls();

      // With this flag set, the bypass dialog cannot be opened from this control.
      if (benutzeRekPlusDll)
      {
        this.buttonBypass.Visible = false;
        this.lblBypass.Visible = false;
      }

      if (m_Context != null) 
      {
        m_Context.EinstellungenGeändert += new EventHandler(m_Context_EinstellungenGeändert);
        m_UnitSystemManager = m_Context.UnitSystemManager;
        // A unit change only rebuilds the weight text; see
        // m_LocalUnitSystemManager_PropertyChanged.
        m_UnitSystemManager.PropertyChanged += new PropertyChangedEventHandler(m_LocalUnitSystemManager_PropertyChanged);
      }
    }

    /// <summary>
    /// Liefert die Vereinigung der Meldung, wobei doppelte Meldungen nicht mehrfach vorkommen dürfen.
    /// </summary>
    /// <param name="fall1Meldungen"></param>
    /// <param name="fall2Meldungen"></param>
    /// <returns></returns>
    public IEnumerable<Meldung> MeldungenVereinen(IEnumerable<Meldung> fall1Meldungen, IEnumerable<Meldung> fall2Meldungen)
    {
      if (fall1Meldungen == null)
        throw new ArgumentNullException("fall1Meldungen");

      if (fall2Meldungen == null)
        throw new ArgumentNullException("fall2Meldungen");      

      // Starts with every Fall1 message, Fall1 duplicates included, then adds each Fall2 message
      // whose id does not occur among the Fall1 messages. The lookup runs against the Fall1 input
      // and not against the growing result, so two Fall2 messages with the same new id are both
      // added.
      List<Meldung> ergebnis = new List<Meldung>(fall1Meldungen);
      foreach (Meldung fall2Meldung in fall2Meldungen)
      {
        Meldung vorhandeneSelbeID = fall1Meldungen.FirstOrDefault(a => a.MeldungsId == fall2Meldung.MeldungsId);
        // For id 17 the larger Daten wins, and both Daten must be boxed doubles or the cast
        // throws. Fall1 with 2.0 and Fall2 with 3.5 leaves only the Fall2 message, at the end of
        // the list; with 3.5 against 2.0 the Fall1 message stays.
        if (vorhandeneSelbeID == null)
          ergebnis.Add(fall2Meldung);
        else if (fall2Meldung.MeldungsId == 17 && (double)vorhandeneSelbeID.Daten < (double)fall2Meldung.Daten)
        {
          ergebnis.Remove(vorhandeneSelbeID);
          ergebnis.Add(fall2Meldung);
        }
      }
      return ergebnis;
    }

		private void m_Context_EinstellungenGeändert(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Verwendete Ressourcen bereinigen
		/// </summary>
		/// <param name="disposing">bei true werden verwaltete Ressourcen gelöscht; ansonsten nur nicht verwaltete Ressourcen.</param>
		protected override void Dispose( bool disposing )
		{
      // Detaching with a new delegate instance works because delegates compare equal when target
      // and method match.
      if (disposing)
      {
        if (m_Context != null) 
          m_Context.EinstellungenGeändert -= new EventHandler(m_Context_EinstellungenGeändert);

        if (components != null) 
          components.Dispose();
      }

      // The unit system subscription is removed even when disposing is false.
      if (m_UnitSystemManager != null)
        m_UnitSystemManager.PropertyChanged -= new PropertyChangedEventHandler(m_LocalUnitSystemManager_PropertyChanged);

      base.Dispose(disposing);
		}
      

    /// <summary>
    /// Fills the combo boxes with CR series start values and attaches the change handlers. Calling
    /// it a second time would attach every handler twice.
    /// </summary>
    private void InitControls()
    {
      // Initialisierungen, die nur einmal benötigt werden
      UIUtilities.FülleComboBox(cbGehäuseMaterial,
        HoleGehäuseMaterialEinträge(GegenstromTypen.Baureihe.CR),
        false);

      UIUtilities.FülleComboBox(cbTyp, HoleTypEinträge(GegenstromTypen.Baureihe.CR, null), false);
      // Block material starts empty and disabled and is filled only once a type is selected.
      UIUtilities.FülleComboBox<ComboBoxEintrag>(cbBlockMaterial, null, false);
      cbGehäuseMaterial.SelectedIndex = 0;
      cbGehäuseMaterial.Enabled = true;

      // Die wählbaren Standard-Blockmaterialien sind für alle Arten gleich.
      cbBlockMaterial.Enabled = false;
      // Handlers are attached after the initial fill, so setting SelectedIndex above starts no
      // calculation.
      cbTyp.SelectedValueChanged += cbTyp_SelectedValueChanged;
      txtBreite.ValueChanged += new EventHandler(txtBreite_ValueChanged);
      cbPlattenabstand.SelectedValueChanged += new EventHandler(cbPlattenabstand_SelectedValueChanged);
      cbGehäuseMaterial.SelectedIndexChanged += new EventHandler(cbGehäuseMaterial_SelectedIndexChanged);
      chkBreiteGeteilt.CheckedChanged += new EventHandler(chkBreiteGeteilt_CheckedChanged);
      optStehend.CheckedChanged += optStehend_CheckedChanged;
      optKunststoff.CheckedChanged += optModell_CheckedChanged;
      optStandard.CheckedChanged += optModell_CheckedChanged;
      optVapobloc.CheckedChanged += optModell_CheckedChanged;
    }

    /// <summary>
    /// Copies the selected casing material into both cases and recalculates. While texts are
    /// reapplied or a drawing loads, the handler does nothing, so restored values are not
    /// overwritten.
    /// </summary>
    void cbGehäuseMaterial_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (m_Context.InApplyTexts)
        return;

      if (m_Context.InLoading)
        return;

      if (cbGehäuseMaterial.SelectedItem != null)
      {
        m_Fall1Tauscher.Gehäusematerial = ((GehäuseMaterialEintrag)cbGehäuseMaterial.SelectedItem).TypedValue;
        m_Fall2Tauscher.Gehäusematerial = m_Fall1Tauscher.Gehäusematerial;

        ProdukteigenschaftenGeändert();
      }
    }

    /// <summary>
    /// Replaces both exchanger objects without touching the UI. ResetControls has to follow for the
    /// controls to show them; until then m_LetzterStehendBypass still belongs to the earlier state.
    /// </summary>
    internal void SetzeTauscher(Gegenstrom fall1Tauscher, Gegenstrom fall2Tauscher)
    {
      m_Fall1Tauscher = fall1Tauscher;
      m_Fall2Tauscher = fall2Tauscher;
    }

    /// <summary>
    /// Refills plate spacing and block material for the newly selected height type and rebuilds
    /// GegenstromTyp. Detaching itself first keeps the refills from re-entering this handler.
    /// </summary>
    void cbTyp_SelectedValueChanged(object sender, EventArgs e)
    {
      if (m_Context.InApplyTexts)
        return;
      
      cbTyp.SelectedValueChanged -= cbTyp_SelectedValueChanged;

      if (cbTyp.SelectedItem != null)
      {
        // Plate spacing is refilled before AktualisiereGegenstromTyp reads the selection, so the
        // type is built from an entry valid for the new height type.
        UIUtilities.FülleComboBox(
          cbPlattenabstand,
          HolePlattenabstandEintrage(HoleGewählteBaureihe(), HoleGewähltenTyp()), 
          false);

        AktualisiereGegenstromTyp(HoleGewähltenTyp(), HoleGewähltenPlattenabstand(), HoleGewählteBaureihe());

        // HoleBlockMaterialEinträge returns a one-element list, so index 0 is the only entry and
        // SelectedItem is not null for the cast.
        UIUtilities.FülleComboBox(
          cbBlockMaterial,
          HoleBlockMaterialEinträge(HoleGewählteBaureihe(), HoleGewähltenTyp()),
          false);
        
        // Es mus genau einen Eintrag geben, der ausgewählt wird
        cbBlockMaterial.SelectedIndex = 0;
        m_Fall1Tauscher.Blockmaterial = ((BlockMaterialEintrag)cbBlockMaterial.SelectedItem).TypedValue;
        m_Fall2Tauscher.Blockmaterial = m_Fall1Tauscher.Blockmaterial;

        // A manual type change drops the base type shown after a type search.
        LöscheGrundTyp();
      }
      
      cbTyp.SelectedValueChanged += cbTyp_SelectedValueChanged;

      // Runs whether or not a type is selected, because the allowed bypass and orientation depend
      // on GegenstromTyp.
      KorrigiereBypass();
      KorrigierePlattenanordnung();

      ProdukteigenschaftenGeändert();
    }

    /// <summary>
    /// Same pattern as the type handler, but only GegenstromTyp and the base type are affected.
    /// </summary>
    void cbPlattenabstand_SelectedValueChanged(object sender, EventArgs e)
    {
      if (m_Context.InApplyTexts)
        return;
      
      cbPlattenabstand.SelectedValueChanged -= cbPlattenabstand_SelectedValueChanged;

      if (cbPlattenabstand.SelectedItem != null)
      {
        AktualisiereGegenstromTyp(HoleGewähltenTyp(), HoleGewähltenPlattenabstand(), HoleGewählteBaureihe());

        LöscheGrundTyp();
      }

      cbPlattenabstand.SelectedValueChanged += cbPlattenabstand_SelectedValueChanged;

      ProdukteigenschaftenGeändert();
    }

    /// <summary>
    /// Builds a GegenstromTypBeschreibung from the UI selections and shares the same instance with
    /// Fall2. If either value is null, it falls back to the first height type of the series and the
    /// first plate spacing allowed for the series and the given height type. That height type may
    /// itself be null. Both lists must be non-empty, or indexing with [0] throws.
    /// </summary>
    private void AktualisiereGegenstromTyp(int? höhenTyp, int? plattenabstandTyp, GegenstromTypen.Baureihe baureihe)
    {
      if (höhenTyp != null && plattenabstandTyp != null) // Alle Felder im UI ausgefüllt
      {
        m_Fall1Tauscher.GegenstromTyp = new GegenstromTypBeschreibung(
          baureihe,
          höhenTyp.Value,
          plattenabstandTyp.Value);

        m_Fall2Tauscher.GegenstromTyp = m_Fall1Tauscher.GegenstromTyp;
      }
      else // Nicht alle Felder im UI ausgefüllt --> ersten Wert auswählen
      {
        int höhenTypErster = GegenstromDatenpunkte.HoleAlleHöhenTypen(baureihe, null)[0];
        int plattenabstandErster = GegenstromDatenpunkte.HoleAllePlattenabstandTypen(baureihe, höhenTyp)[0];
        m_Fall1Tauscher.GegenstromTyp = new GegenstromTypBeschreibung(
          baureihe, höhenTypErster, plattenabstandErster);

        m_Fall2Tauscher.GegenstromTyp = m_Fall1Tauscher.GegenstromTyp;
      }
    }

    /// <summary>
    /// An invalid width leaves both Breite values unchanged but still recalculates.
    /// HoleFehlendeEingabeMeldung then reports the missing width instead of calculating with the
    /// old one.
    /// </summary>
    void txtBreite_ValueChanged(object sender, EventArgs e)
    {
      if (txtBreite.IsValid)
      {
        m_Fall1Tauscher.Breite = txtBreite.Value;
        m_Fall2Tauscher.Breite = m_Fall1Tauscher.Breite;
        LöscheGrundTyp();
      }

      // The width bounds the largest bypass width (see HoleMaxBypassBreite), so the bypass is
      // rechecked on every change.
      KorrigiereBypass();

      ProdukteigenschaftenGeändert();
    }

    void chkBreiteGeteilt_CheckedChanged(object sender, EventArgs e)
    {
      // While a drawing loads, BreiteGeteilt is neither overwritten nor recalculated.
      if (m_Context.InLoading)
        return;

      m_Fall1Tauscher.BreiteGeteilt = chkBreiteGeteilt.Checked;
      m_Fall2Tauscher.BreiteGeteilt = m_Fall1Tauscher.BreiteGeteilt;

      ProdukteigenschaftenGeändert();
    }

    /// <summary>
    /// Sets the orientation of both cases. On a switch to standing, the remembered standing bypass
    /// is put back as a fresh clone, so later bypass edits do not alter the remembered copy.
    /// KorrigiereBypass then fits the bypass to the orientation.
    /// </summary>
    void optStehend_CheckedChanged(object sender, EventArgs e)
    {
      if (m_Context.InLoading)
        return;

      m_Fall1Tauscher.Plattenanordnung = optStehend.Checked ? PlattentauscherTypen.Plattenanordnung.Stehend : PlattentauscherTypen.Plattenanordnung.Liegend;
      m_Fall2Tauscher.Plattenanordnung = m_Fall1Tauscher.Plattenanordnung;

      // Falls sich der Fall1Tauscher stehend ist und einen stehenden Bypass hat, muss der stehende Bypass
      // gemerkt werden, bis der Tauscher wieder in den stehenden Zustand versetzt wird.
      if (m_Fall1Tauscher.Plattenanordnung == PlattentauscherTypen.Plattenanordnung.Stehend && m_LetzterStehendBypass != null)
      {
        m_Fall1Tauscher.Bypass = m_LetzterStehendBypass.Clone();
        m_Fall2Tauscher.Bypass = m_Fall1Tauscher.Bypass;
      }
      KorrigiereBypass();

      ProdukteigenschaftenGeändert();
    }

    /// <summary>
    /// Switches the series. CheckedChanged fires for the radio button losing its check as well, so
    /// this may run twice per switch; each run reads the currently checked button through
    /// HoleGewählteBaureihe.
    /// </summary>
    void optModell_CheckedChanged(object sender, EventArgs e)
    {
      if (m_Context.InLoading)
        return;

      KorrigierePlattenanordnung();

      // Je nach BaureiheGegenstromtyp ändert sich der Plattenabstand
      AktualisiereGegenstromTyp(HoleGewähltenTyp(), HoleGewähltenPlattenabstand(), HoleGewählteBaureihe());
      //Bug #3492 einige Gegenstromtauscher verfügen über kein "Sandwich Blockmaterial" 
      cbBlockMaterial.Enabled = (cbBlockMaterial.Items.Count > 1);
      // The type list is refilled for the new series with its handler detached, so the refill does
      // not trigger the type handler's own refills.
      cbTyp.SelectedValueChanged -= cbTyp_SelectedValueChanged;

      UIUtilities.FülleComboBox(
      cbTyp,
      HoleTypEinträge(HoleGewählteBaureihe(), null),
      true);

      cbTyp.SelectedValueChanged += cbTyp_SelectedValueChanged;

      // Füllen der Plattenabstände
      UIUtilities.FülleComboBox(
        cbPlattenabstand,
        HolePlattenabstandEintrage(m_Fall1Tauscher.GegenstromTyp.Baureihe, HoleGewähltenTyp()), 
        false);   

      // The casing list depends on the series, since CK offers a second entry. It is refilled and
      // reset to the first entry, Aluminium.
      UIUtilities.FülleComboBox(cbGehäuseMaterial,
        HoleGehäuseMaterialEinträge(HoleGewählteBaureihe()),
      false);
      
      cbGehäuseMaterial.SelectedIndex = 0;
      m_Fall1Tauscher.Gehäusematerial = ((GehäuseMaterialEintrag)cbGehäuseMaterial.SelectedItem).TypedValue;
      m_Fall2Tauscher.Gehäusematerial = m_Fall1Tauscher.Gehäusematerial;

      // Empty text covers both no selection and an entry with a negative value, which TypEintrag
      // displays as an empty string. Block material is then cleared instead of filled.
      if (string.IsNullOrEmpty(cbTyp.Text))
      {
        UIUtilities.FülleComboBox<ComboBoxEintrag>(
             cbBlockMaterial,
             null,
             false);
      }
      else
      {
        UIUtilities.FülleComboBox(
             cbBlockMaterial,
             HoleBlockMaterialEinträge(
               m_Fall1Tauscher.GegenstromTyp.Baureihe,
               m_Fall1Tauscher.GegenstromTyp.HöhenTyp),
             false);

        cbBlockMaterial.SelectedIndex = 0;

        m_Fall1Tauscher.Blockmaterial = ((BlockMaterialEintrag)cbBlockMaterial.SelectedItem).TypedValue;
        m_Fall2Tauscher.Blockmaterial = m_Fall1Tauscher.Blockmaterial;
      }

      LöscheGrundTyp();

      ProdukteigenschaftenGeändert();

      // Raised after every series switch so that listeners re-read whether humidity transfer
      // applies.
      if (MitFeuchteÜbertragungGeändert != null)
        MitFeuchteÜbertragungGeändert(this, EventArgs.Empty);
    }

    #region IProduktControl Member

    /// <summary>
    /// Returns a new list on each call.
    /// </summary>
    public List<string> GetExcludedControls()
    {
      List<String> excludedControls = new List<String>();
      //ungültig, da die Controls in dem Steuerelement nicht bei handleCreated registriert sind.
      excludedControls.Add("cbTyp");
      excludedControls.Add("chkEffizienzEffektiv");
      excludedControls.Add("chkDatenpunkte2");
      return excludedControls;
    }

    public event EventHandler ProduktEigenschaftenChanged;

    public event EventHandler<ErgebnisseChangedEventArgs> ErgebnisseChanged;

    /// <summary>
    /// Any other value, such as undef, yields null.
    /// </summary>
    public FehlerMeldung HoleAktuelleFehlerMeldung(Fall fall)
    {
      if (fall == Fall.Fall1)
        return m_FehlerMeldungsIdFall1;
      else if (fall == Fall.Fall2)
        return m_FehlerMeldungsIdFall2;
      else
        return null;
    }

    public bool IstFall1Erfolgreich
    {
      get { return m_IstFall1Erfolgreich; }
    }

    public bool IstFall2Erfolgreich
    {
      get { return m_IstFall2Erfolgreich; }
    }

    /// <summary>
    /// Every case other than Fall1, undef included, reads the Fall2 exchanger. Any type other than
    /// Warnung returns hints.
    /// </summary>
    public IEnumerable<Meldung> HoleAktuelleMeldungen(Fall fall, MeldungsTyp typ)
    {
      Gegenstrom tauscher = null;
      if (fall == Fall.Fall1)
        tauscher = m_Fall1Tauscher;
      else
        tauscher = m_Fall2Tauscher;

      if (typ == MeldungsTyp.Warnung)
        return GegenstromUtilities.HoleAktuelleWarnungen(m_Context.UnitSystemManager, tauscher, false);
      else
        return GegenstromUtilities.HoleAktuelleHinweise(m_Context.UnitSystemManager, tauscher);
    }

    public event EventHandler IstFall1ErfolgreichChanged;

    public event EventHandler IstFall2ErfolgreichChanged;
      
    /// <summary>
    /// Loads the UI from the Fall1 exchanger. The type and spacing handlers are detached while
    /// those combos are filled, so their selection changes neither overwrite the model nor start
    /// calculations. Spacing is filled after the type is selected because its list depends on the
    /// height type.
    /// </summary>
    public void ResetControls()
    {
      m_LetzterStehendBypass = null;
      // Checking a series radio raises optModell_CheckedChanged, which returns at once only while
      // the context is loading.
      SetzeGewählteBaureihe(m_Fall1Tauscher.GegenstromTyp.Baureihe);
      // Da nur ein Fall angezeigt wird, können Werte aus Fall1 genommen werden
      cbTyp.SelectedValueChanged -= cbTyp_SelectedValueChanged;
      cbPlattenabstand.SelectedValueChanged -= cbPlattenabstand_SelectedValueChanged;

      UIUtilities.FülleComboBox(
        cbTyp,
        HoleTypEinträge(m_Fall1Tauscher.GegenstromTyp.Baureihe, null),
      false);
      
      UIUtilities.SetzeComboBoxSelektion(cbTyp, m_Fall1Tauscher.GegenstromTyp.HöhenTyp);

      UIUtilities.FülleComboBox(
        cbPlattenabstand,
        HolePlattenabstandEintrage(m_Fall1Tauscher.GegenstromTyp.Baureihe, m_Fall1Tauscher.GegenstromTyp.HöhenTyp), 
        false);

      UIUtilities.SetzeComboBoxSelektion(cbPlattenabstand, m_Fall1Tauscher.GegenstromTyp.PlattenabstandTyp);

      cbPlattenabstand.SelectedValueChanged += cbPlattenabstand_SelectedValueChanged;
      cbTyp.SelectedValueChanged += cbTyp_SelectedValueChanged;

      UIUtilities.FülleComboBox(cbGehäuseMaterial,
        HoleGehäuseMaterialEinträge(m_Fall1Tauscher.GegenstromTyp.Baureihe),
        false);
      
      UIUtilities.SetzeComboBoxSelektion(cbGehäuseMaterial, (int)m_Fall1Tauscher.Gehäusematerial);

      if (string.IsNullOrEmpty(cbTyp.Text))
      {
        UIUtilities.FülleComboBox<ComboBoxEintrag>(
             cbBlockMaterial,
             null,
             false);
      }
      else
      {
        UIUtilities.FülleComboBox(
             cbBlockMaterial,
             HoleBlockMaterialEinträge(
               m_Fall1Tauscher.GegenstromTyp.Baureihe,
               m_Fall1Tauscher.GegenstromTyp.HöhenTyp),
             false);

        cbBlockMaterial.SelectedIndex = 0;
      }

      // The width is written without its handler, so no calculation starts. A width of zero or
      // less shows as invalid instead of as a number.
      txtBreite.ValueChanged -= txtBreite_ValueChanged;
      if (m_Fall1Tauscher.Breite <= 0)
        txtBreite.SetInvalid();
      else
        txtBreite.Value = m_Fall1Tauscher.Breite;
      txtBreite.ValueChanged += txtBreite_ValueChanged;

      // These three are set with their handlers attached; those handlers return early only while
      // the context is loading.
      chkBreiteGeteilt.Checked = m_Fall1Tauscher.BreiteGeteilt;
      optStehend.Checked = (m_Fall1Tauscher.Plattenanordnung == PlattentauscherTypen.Plattenanordnung.Stehend);
      optLiegend.Checked = (m_Fall1Tauscher.Plattenanordnung == PlattentauscherTypen.Plattenanordnung.Liegend);
      
      // Falls Grundtyp vorhanden, anzeigen
      if (!string.IsNullOrEmpty(m_Fall1Tauscher.DimensionenVomGerätetyp))
      {
        lblGrundtyp.Text = m_Fall1Tauscher.DimensionenVomGerätetyp;
        lblGrundtyp.Visible = true;
      }
      else
      {
        lblGrundtyp.Visible = false;
      }

      if (MitFeuchteÜbertragungGeändert != null)
        MitFeuchteÜbertragungGeändert(this, EventArgs.Empty);
    }

    /// <summary>
    /// Berechnet die Wärmetauscher
    /// </summary>
    /// <param name="fall">gibt an für welchen Wärmetauscher die Berechnung durchgeführt wird. 
    /// Bei <see cref="WinPoly.Net.Fall.undef"/> wird für alle Wärmetauscher berechnet.</param>
    /// <param name="synchron">true bedeutet, dass die Berechnung aufgrund der Oberflächenerstellung
    /// synchron innerhalb des UI-Threads ausgeführt wird. Wird synchron=false übergeben, wird die 
    /// Berechnung verzögert ausgeführt. Synchron muss immer false übergeben werden, wenn keine 
    /// Oberflächenerstellung erfolgt!</param>
    public void BerechneWerte(Fall fall, bool synchron)
    {
      WerteBerechnen(fall, synchron);
    }

    #endregion

    /// <summary>
    /// Queues or runs a calculation. The first request stores its case and sets
    /// m_BerechnungAbgelegt. Later requests before the queued run only widen the stored case: Fall1
    /// followed by Fall2 leaves undef, so both cases are calculated in one run. With no window
    /// handle and synchron false, the request is dropped.
    /// </summary>
    private void WerteBerechnen(Fall fall, bool synchron)
    {
      if (synchron || IsHandleCreated ) // Berechnen ist nur möglich wenn das Handle erzeugt wurde.
      {        
        if (!m_BerechnungAbgelegt)
        {
          m_FallDelayed = fall;
          m_BerechnungAbgelegt = true;
          // BeginInvoke posts to the UI thread's message queue, so several changes within one UI
          // event end in a single calculation.
          if (!synchron)
            BeginInvoke(new ThreadStart(WerteBerechnenDelayed)); // Berechnungen werden verzögert ausgeführt.
        }
        else // Berechnung bereits abgelegt.
        {
          if (fall != m_FallDelayed)
            m_FallDelayed = Fall.undef; // Bei unterschiedlichen Werten --> BerechneTauscher (Fall.undef) wird aufgerufen.
        }

        // A synchronous call runs at once. A BeginInvoke posted earlier then finds the flag
        // cleared and returns.
        if (synchron)
          WerteBerechnenDelayed();
      }
    }

    /// <summary>
    /// Führt verzögerte Berechnungen aus.
    /// </summary>
    private void WerteBerechnenDelayed()
    {
      // Nothing queued, or a synchronous run already handled it.
      if (!m_BerechnungAbgelegt)
        return;
      
      try
      {
        // Product type before the calculation, compared afterwards so that
        // ProduktEigenschaftenChanged is raised only when it changed.
        string produktTypAlt = HoleTyp();
        Fall fallDelayed = m_FallDelayed;

        // Fall1 is calculated first because Fall2 may need its bypass width. Fall2 is also
        // recalculated after a Fall1-only request whenever Fall1 has a bypass with automatic
        // width.
        if (fallDelayed == Fall.undef || fallDelayed == Fall.Fall1)
          BerechneTauscher(Fall.Fall1);

        // Falls sich die Bypassbreite von Fall1 geändert hat, muss Fall2 neu berechnet werden.
        if (fallDelayed == Fall.undef || fallDelayed == Fall.Fall2 || (m_Fall1Tauscher.Bypass.MitBypass && m_Fall1Tauscher.Bypass.ManuelleBypassBreite == null))
        {
          // Fall2 takes that width only when Fall1 succeeded. Fall1 BypassBreite 250 with
          // ManuelleBypassBreite null gives Fall2 a manual width of 250, flagged as taken from
          // Fall1. Both are reset right after the calculation, so the Fall2 model keeps its
          // automatic setting.
          bool übernehmeBypassbreitenDaten = IstFall1Erfolgreich && m_Fall1Tauscher.Bypass.MitBypass && m_Fall1Tauscher.Bypass.ManuelleBypassBreite == null;
          if (übernehmeBypassbreitenDaten)
          {
            m_Fall2Tauscher.Bypass.ManuelleBypassBreite = m_Fall1Tauscher.BypassBreite;
            m_Fall2Tauscher.IstBypassbreiteÜbernommenVonFall1 =true;
          }

          BerechneTauscher(Fall.Fall2);

          if (übernehmeBypassbreitenDaten)
          {
            m_Fall2Tauscher.Bypass.ManuelleBypassBreite = null;
            m_Fall2Tauscher.IstBypassbreiteÜbernommenVonFall1 = false;
          }
        }


        AktualisiereAbmessungen();
        AktualisiereTypSuchenButton();

        if (produktTypAlt != HoleTyp())
          OnProduktEigenschaftenChanged();
      }
      finally
      {
        // Cleared even when a calculation throws, so later requests are not blocked.
        m_BerechnungAbgelegt = false;
      }
    }

    void ProdukteigenschaftenGeändert()
    {
      //Bug #3226: Es muss geprüft werden, ob gerade eine Zeichnung geladen wird. 
      //Andernfalls werden die Berechnungen evtl. Ergebnisse überschreiben.
      if (!m_Context.InLoading)
      {
        // Raised before the queued calculation runs, so listeners see the new inputs but not the
        // new results; results arrive through ErgebnisseChanged.
        WerteBerechnen(Fall.undef, false);
        OnProduktEigenschaftenChanged();
      }
    }

    void OnProduktEigenschaftenChanged()
    {
      if (ProduktEigenschaftenChanged != null)
        ProduktEigenschaftenChanged(this, EventArgs.Empty);
    }

         

    #region Combefüllen

    /// <summary>
    /// Always exactly one entry: the block material belonging to the type and series.
    /// </summary>
    private static List<BlockMaterialEintrag> HoleBlockMaterialEinträge(GegenstromTypen.Baureihe baureihe, int? typ)
    {
      List<BlockMaterialEintrag> result = new List<BlockMaterialEintrag>();
      result.Add(GegenstromUtilities.HoleBlockMaterialEintrag(GegenstromUtilities.HoleBlockMaterialVonTyp(typ, baureihe)));
      return result;
    }

    /// <summary>
    /// Aluminium always comes first, which callers rely on when they select index 0.
    /// </summary>
    private List<GehäuseMaterialEintrag> HoleGehäuseMaterialEinträge(GegenstromTypen.Baureihe baureihe)
    {
      List<GehäuseMaterialEintrag> result = new List<GehäuseMaterialEintrag>();
      result.Add(GegenstromUtilities.HoleGehäuseMaterialEintrag(PlattentauscherTypen.Gehäusematerial.Aluminium));
      if (baureihe == GegenstromTypen.Baureihe.CK) // Bei den CK-Typen hat der Anwender zusätzlich noch Alu RAL beschichtet zur Auswahl.
      {
        result.Add(GegenstromUtilities.HoleGehäuseMaterialEintrag(PlattentauscherTypen.Gehäusematerial.AluRALbeschichtet));
      }
      return result;
    }

    /// <summary>
    /// The second parameter is passed on unchanged as the third argument; callers here pass null.
    /// </summary>
    private List<TypEintrag> HoleTypEinträge(GegenstromTypen.Baureihe baureihe, int? plattenabstandTypen)
    {
      List<TypEintrag> result = new List<TypEintrag>();
      foreach (int typ in GegenstromUtilities.HoleMöglicheHöhenTypen(baureihe, null, plattenabstandTypen))
      {
        result.Add(GegenstromUtilities.HoleTypEintrag(typ));
      }
      return result;
    }

    /// <summary>
    /// Liefert alle möglichen Plattenabstände für die Baureihe und den Höhentyp.
    /// </summary>
    /// <returns></returns>
    private List<PlattenabstandEintrag> HolePlattenabstandEintrage(GegenstromTypen.Baureihe baureihe, int? höhenTyp)
    {
      // One entry per plate spacing type allowed for the series and height type; a null height
      // type is passed on as is.
      List<PlattenabstandEintrag> result = new List<PlattenabstandEintrag>();

      foreach (int plattenabstandTyp in GegenstromUtilities.HoleMöglichePlattenabstandTypen(baureihe, null, höhenTyp))
      {
        result.Add(new PlattenabstandEintrag(plattenabstandTyp));
      }
      return result;
    }

    #endregion

    /// <summary>
    /// Calculates one case. It clears warnings and Berechnet, checks for missing input first in the
    /// context and then in this control, and only then calls GegenstromBerechnungen. A
    /// WinpolyException becomes the error message; any other exception propagates out before the
    /// flags, message and event are set.
    /// </summary>
    private void BerechneTauscher(Fall fall)
    {      
      Gegenstrom tauscher = (fall == Fall.Fall1) ? m_Fall1Tauscher : m_Fall2Tauscher;
      FehlerMeldung fehlerMeldung = null;
      bool erfolgreich = false;
      tauscher.Warnungen = null;
      tauscher.Berechnet = false;

      if (m_Context != null)
      {
        // With no context, no missing-input check runs and the calculation is attempted directly.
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
          GegenstromBerechnungen.BerechneTauscher(tauscher, true);
          erfolgreich = tauscher.Berechnet;
        }
        catch (WinpolyException ex)
        {
          fehlerMeldung = new FehlerMeldung(ex);
        }

        // A calculation that neither succeeded nor threw still gets a generic message, so a failed
        // case that reaches SetzeFehlerMeldung always carries one.
        if (!erfolgreich && fehlerMeldung == null)
          fehlerMeldung = new FehlerMeldung("GegenstromTauscher.Meldungen.BerechnungNichtMöglich");

        // On success the product reads the results from the context's exchanger of the same case.
        if (erfolgreich && m_Context != null)
          m_Context.Produkt.LeseTauscherParameter(fall, fall == Fall.Fall1 ? m_Context.Fall1Tauscher : m_Context.Fall2Tauscher, false);
      }

      SetzeIstErfolgreich(fall, erfolgreich);
      SetzeFehlerMeldung(fall, fehlerMeldung);

      SetzeIstErfolgreich(fall, erfolgreich);

      // Raised for each calculated case, whether it succeeded or not.
      if (ErgebnisseChanged != null)
        ErgebnisseChanged(this, new ErgebnisseChangedEventArgs(fall));
    }

    /// <summary>
    /// Undef leaves both messages untouched.
    /// </summary>
    private void SetzeFehlerMeldung(Fall fall, FehlerMeldung fehlerMeldung)
    {
      if (fall == Fall.Fall1)
        m_FehlerMeldungsIdFall1 = fehlerMeldung;
      else if (fall == Fall.Fall2)
        m_FehlerMeldungsIdFall2 = fehlerMeldung;
    }

    /// <summary>
    /// Checks only this control's own inputs: a valid width, then a selected type. A missing width
    /// is reported before a missing type.
    /// </summary>
    internal FehlerMeldung HoleFehlendeEingabeMeldung()
    {
      if (txtBreite.IsValid == false)
        return new FehlerMeldung("GegenstromTauscher.Meldungen.BreiteNichtVorhanden");
      if (cbTyp.SelectedIndex < 0)
        return new FehlerMeldung("GegenstromTauscher.Meldungen.TypNichtVorhanden");

      return null;
    }

    /// <summary>
    /// The events fire only when the flag actually changes.
    /// </summary>
    private void SetzeIstErfolgreich(Fall fall, bool erfolgreich)
    {
      if (fall == Fall.Fall1)
      {
        if (erfolgreich != m_IstFall1Erfolgreich)
        {
          m_IstFall1Erfolgreich = erfolgreich;
          if (IstFall1ErfolgreichChanged != null)
            IstFall1ErfolgreichChanged(this, EventArgs.Empty);
        }
      }
      else if (erfolgreich != m_IstFall2Erfolgreich)
      {
        m_IstFall2Erfolgreich = erfolgreich;
        if (IstFall2ErfolgreichChanged != null)
          IstFall2ErfolgreichChanged(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Fall1's type wins when both cases were calculated; null when neither was.
    /// </summary>
    private String HoleTyp()
    {
      if (m_Fall1Tauscher.Berechnet == true)
        return m_Fall1Tauscher.ProduktTyp;
      else if (m_Fall2Tauscher.Berechnet == true)
        return m_Fall2Tauscher.ProduktTyp;
      else
        return null;
    }

    /// <summary>
    /// Shows the weight of the case chosen by HoleTauscherFürErgebnisse. For Evbeto users, a
    /// differing non-empty client weight is appended in parentheses: "120 kg" and "118 kg" give
    /// "120 kg (118 kg)".
    /// </summary>
    private void AktualisiereGewicht()
    {
      Gegenstrom tauscher = this.HoleTauscherFürErgebnisse();

      if (tauscher.Berechnet == false)
      {
        txtGewicht.Text = null;
      }
      else
      {
        String gewicht = GegenstromUtilities.HoleGewicht(m_UnitSystemManager, tauscher, false, "---");
        String gewichtClient = null;

        if (AllgemeineParameter.IstEvbetoBenutzer())
          gewichtClient = GegenstromUtilities.HoleGewicht(m_UnitSystemManager, tauscher, true, null);


        if (gewichtClient != gewicht && !String.IsNullOrEmpty(gewichtClient))
          txtGewicht.Text = gewicht + " (" + gewichtClient + ")";
        else
          txtGewicht.Text = gewicht;
      }
    }

    /// <summary>
    /// Fills the dimensions box from the displayed case. Without a result, the values and price are
    /// cleared and the box gets its default title, while row visibility stays as last set. Layout,
    /// picture, split checkbox and info link are refreshed in both cases.
    /// </summary>
    private void AktualisiereAbmessungen()
    {
      Gegenstrom tauscher = this.HoleTauscherFürErgebnisse();

      //Abmessungen & Gewicht
      if (tauscher.Berechnet)
      {
        /* Abmessungen */
        groupBoxAbmessungen.Text = GegenstromUtilities.HoleErweitertenAnzeigeProduktTyp(tauscher);

        txtAbmessungA.Value = GegenstromUtilities.HoleAbmessungA(tauscher);
        txtAbmessungB.Value = GegenstromUtilities.HoleAbmessungB(tauscher);
        txtAbmessungC.Value = GegenstromUtilities.HoleAbmessungC(tauscher);
        txtAbmessungH.Value = GegenstromUtilities.HoleAbmessungH(tauscher);
        txtAbmessungD.Value = GegenstromUtilities.HoleAbmessungD(tauscher);
        txtAbmessungE.Value = GegenstromUtilities.HoleAbmessungE(tauscher);
        txtAbmessungL.Value = GegenstromUtilities.HoleAbmessungL(tauscher);
        txtAbmessungPlattenabstand.Value = GegenstromUtilities.HolePlattenabstand(tauscher);

        //Updaten der Sichtbarkeit
        this.lblE.Visible = tauscher.AbmessungE != null;
        this.txtAbmessungE.Visible = tauscher.AbmessungE != null;
        //Updaten der Sichtbarkeit
        this.lblL.Visible = tauscher.AbmessungL != null;
        this.txtAbmessungL.Visible = tauscher.AbmessungL != null;
        //Updaten der Sichtbarkeit
        this.lblC.Visible = tauscher.AbmessungC != null;
        this.txtAbmessungC.Visible = tauscher.AbmessungC != null;

        // The bypass row appears only when the exchanger reports a bypass width.
        if (tauscher.BypassBreite != null)
        {
          this.txtAbmessungBypassMass.Value = GegenstromUtilities.HoleBypassAbmessung(tauscher);
          this.lblBypassMass.Visible = true;
          this.txtAbmessungBypassMass.Visible = true;
        }
        else
        {
          this.lblBypassMass.Visible = false;
          this.txtAbmessungBypassMass.Visible = false;
        }

        /* Gewicht */
        AktualisiereGewicht();

        /* Preis */
        String preis = GegenstromUtilities.HolePreis(tauscher, false, "---");
        String preisClient = null;

        // The client price follows the weight pattern and is queried only when prices are
        // selectable.
        if (AllgemeineParameter.PreiseWählbar)
          preisClient = GegenstromUtilities.HolePreis(tauscher, true, "---");

        if (preisClient != preis && !String.IsNullOrEmpty(preisClient))
          txtPreis.Text = preis + " (" + preisClient + ")";
        else
          txtPreis.Text = preis;
      }
      else
      {
        // Rücksetzten der Anzeige
        groupBoxAbmessungen.Text = TextService.Get("frmMain.groupBoxAbmessungen.Text");
        txtAbmessungA.Value = null;
        txtAbmessungB.Value = null;
        txtAbmessungC.Value = null;
        txtAbmessungD.Value = null;
        txtAbmessungH.Value = null;
        txtAbmessungE.Value = null;
        txtAbmessungL.Value = null;
        txtAbmessungPlattenabstand.Value = null;
        txtAbmessungBypassMass.Value = null;
        txtPreis.Text = null;
      }

      // Must follow the visibility updates, since it places only visible rows.
      LayoutAbmessungenControls();

      tauscherBildControl.AktualisiereBild(GegenstromUtilities.HoleTauscherBild(tauscher));
      AktualisiereBreiteGeteilt(tauscher, tauscher.Berechnet);

      AktualisiereInfosLink(tauscher.Berechnet);
    }

    /// <summary>
    /// Places the link 5 pixels right of the group box title, after an 8 pixel margin: a title 120
    /// pixels wide puts the link at x = 133. Without a handle the location is left unchanged.
    /// </summary>
    private void AktualisiereInfosLink(bool istErfolgreich)
    {
      lblInfosLink.Visible = istErfolgreich;
      if (istErfolgreich)
      {
        if (groupBoxAbmessungen.IsHandleCreated)
        {
          using (Graphics g = groupBoxAbmessungen.CreateGraphics())
          {
            Size textBreite = TextRenderer.MeasureText(g, groupBoxAbmessungen.Text, groupBoxAbmessungen.Font);
            lblInfosLink.Location = new Point(8 + textBreite.Width + 5, lblInfosLink.Top);
          }
        }
      }

    }

    /// <summary>
    /// Enabled unconditionally after every calculation run.
    /// </summary>
    private void AktualisiereTypSuchenButton()
    {
      this.buttonTypSuchen.Enabled = true;
    }

    /// <summary>
    /// When the calculated exchanger needs a split, the checkbox is forced on and locked; only the
    /// checkbox changes, not the model's BreiteGeteilt. Otherwise the box is enabled and shows the
    /// model value. Both branches detach the handler, so the programmatic change neither writes
    /// back nor starts another calculation.
    /// </summary>
    private void AktualisiereBreiteGeteilt(Gegenstrom tauscher, bool gültig)
    {
      if (gültig && tauscher.TeilungNotwendig)
      {
        chkBreiteGeteilt.CheckedChanged -= chkBreiteGeteilt_CheckedChanged;
        chkBreiteGeteilt.Checked = true;
        chkBreiteGeteilt.Enabled = false;
        chkBreiteGeteilt.CheckedChanged += chkBreiteGeteilt_CheckedChanged;
      }
      else
      {
        chkBreiteGeteilt.CheckedChanged -= chkBreiteGeteilt_CheckedChanged;
        chkBreiteGeteilt.Enabled = true;
        chkBreiteGeteilt.Checked = tauscher.BreiteGeteilt;
        chkBreiteGeteilt.CheckedChanged += chkBreiteGeteilt_CheckedChanged;
      }
    }

    /// <summary>
    /// Opens the type search for the first case whose context reports no missing input, Fall1
    /// preferred; the two flags are true when no message came back. If both cases lack input, a
    /// message box is shown instead.
    /// </summary>
    private void buttonTypSuchen_Click(object sender, EventArgs e)
    {
      //Bug #4762: Es muss geprüft werden, ob die fehlenden Eingaben für Fall 1 UND Fall 2 vorhanden sind.
      bool fall1FehlendeEingabenVorhanden = m_Context.HoleFehlendeEingabeMeldung(Fall.Fall1) == null;
      bool fall2FehlendeEingabenVorhanden = m_Context.HoleFehlendeEingabeMeldung(Fall.Fall2) == null;

      if (!(fall1FehlendeEingabenVorhanden || fall2FehlendeEingabenVorhanden))
      {
        MessageBox.Show(TextService.Get("Plattentauscher.Meldungen.UngenügendEintrittsWerte"), "Winpoly.Net", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        return;
      }

      String fallDescription = null;
      if (fall1FehlendeEingabenVorhanden)
      {
        fallDescription = TextService.Get("Allgemein.Ausdruck.Fall1");
      }
      else
      {
        fallDescription = TextService.Get("Allgemein.Ausdruck.Fall2");
      }

      // A clone keeps edits made in the dialog away from the model until OK.
      Gegenstrom gegenstrom = fall1FehlendeEingabenVorhanden ? m_Fall1Tauscher.Clone() : m_Fall2Tauscher.Clone();
      frmGegenstromTypSuche frmGegenstromSuche = new frmGegenstromTypSuche(gegenstrom, m_Context, fallDescription, m_UnitSystemManager);
      if (frmGegenstromSuche.ShowDialog(this) == System.Windows.Forms.DialogResult.OK && frmGegenstromSuche.IstTypGewählt == true)
      {
        if (frmGegenstromSuche.VerwendeteSuchEinstellungen == null)
          return;

        // A search result without a width is not supported and throws.
        if (frmGegenstromSuche.VerwendeteSuchEinstellungen.Breite == null)
          throw new NotSupportedException();

        // The width is also written straight into both cases, independent of the text box handler.
        txtBreite.Value = frmGegenstromSuche.VerwendeteSuchEinstellungen.Breite.Value;
        m_Fall1Tauscher.Breite = txtBreite.Value;
        m_Fall2Tauscher.Breite = m_Fall1Tauscher.Breite;

        String typ = (String)frmGegenstromSuche.GewählterTyp;

        // The type is built from the string returned by the search and shared by both cases.
        m_Fall1Tauscher.GegenstromTyp = new GegenstromTypBeschreibung(typ);
        m_Fall2Tauscher.GegenstromTyp = m_Fall1Tauscher.GegenstromTyp;

        int? plattenabstandTyp = m_Fall1Tauscher.GegenstromTyp.PlattenabstandTyp;

        // Setzen der Werte für den Typ und den Plattenabstand -> das löst das Füllen und setzen der Blockmaterialien aus
        UIUtilities.SetzeComboBoxSelektion(cbTyp, m_Fall1Tauscher.GegenstromTyp.HöhenTyp);
        UIUtilities.SetzeComboBoxSelektion(cbPlattenabstand, plattenabstandTyp);

        // The base type is set after the combo selections. The type and spacing handlers call
        // LöscheGrundTyp, which would otherwise clear it again.
        if (!String.IsNullOrEmpty(frmGegenstromSuche.VerwendeteSuchEinstellungen.Kundentyp))
        {
          m_Fall1Tauscher.DimensionenVomGerätetyp = frmGegenstromSuche.VerwendeteSuchEinstellungen.Kundentyp;
          m_Fall2Tauscher.DimensionenVomGerätetyp = m_Fall1Tauscher.DimensionenVomGerätetyp;

          lblGrundtyp.Text = frmGegenstromSuche.VerwendeteSuchEinstellungen.Kundentyp;
          lblGrundtyp.Visible = true;
        }
        else
        {
          m_Fall1Tauscher.DimensionenVomGerätetyp = null;
          m_Fall2Tauscher.DimensionenVomGerätetyp = null;
          lblGrundtyp.Visible = false;
        }

        ProdukteigenschaftenGeändert();
      }
    }

    /// <summary>
    /// Called on manual type, spacing and series changes and on a valid width change.
    /// </summary>
    private void LöscheGrundTyp()
    {
      lblGrundtyp.Visible = false;
      m_Fall1Tauscher.DimensionenVomGerätetyp = null;
      m_Fall2Tauscher.DimensionenVomGerätetyp = null;
    }

    /// <summary>
    /// Opens the bypass dialog with both cases and three width ranges. A case is editable only when
    /// neither the context nor this control reports missing input.
    /// </summary>
    private void buttonBypass_Click(object sender, EventArgs e)
    {
      bool fall1MöglicheEingabe = m_Context.HoleFehlendeEingabeMeldung(Fall.Fall1) == null && HoleFehlendeEingabeMeldung() == null;
      bool fall2MöglicheEingabe = m_Context.HoleFehlendeEingabeMeldung(Fall.Fall2) == null && HoleFehlendeEingabeMeldung() == null;

      GegenstromBypassContext context = new GegenstromBypassContext(m_Fall1Tauscher, m_Fall2Tauscher, fall1MöglicheEingabe, fall2MöglicheEingabe);

      // The first two ranges both use the limits with flap; the third uses the limits without
      // flap.
      Range alleBypassBreiten = new Range(HoleMinBypassBreite(true), HoleMaxBypassBreite(true));
      Range bypassOhne = new Range(HoleMinBypassBreite(true), HoleMaxBypassBreite(true));
      Range bypassOhneMitBlech = new Range(HoleMinBypassBreite(false), HoleMaxBypassBreite(false));

      // The picture key depends on the series: CR uses one key, every other series the other.
      string bild = (m_Fall1Tauscher.GegenstromTyp.Baureihe == GegenstromTypen.Baureihe.CR ? "31" : "36S");

      frmBypassMitBildAuswahl frmBypass = new frmBypassMitBildAuswahl(
        m_Fall1Tauscher.Bypass,
        context,
        alleBypassBreiten,
        bypassOhne,
        bypassOhneMitBlech,
        m_Fall1Tauscher.Plattenanordnung,
        m_UnitSystemManager,
        bild);
      if (frmBypass.ShowDialog() == DialogResult.OK)
      {
        // Both cases receive the same BypassBeschreibung instance, so a later change to that
        // object shows in both.
        m_Fall1Tauscher.Bypass = frmBypass.BypassBeschreibung;
        m_Fall2Tauscher.Bypass = frmBypass.BypassBeschreibung;

        // Only a bypass confirmed in standing orientation is remembered; confirming in lying
        // orientation forgets the previous one.
        if (m_Fall1Tauscher.Plattenanordnung == PlattentauscherTypen.Plattenanordnung.Stehend)
        {
          m_LetzterStehendBypass = frmBypass.BypassBeschreibung.Clone();
        }
        else
        {
          m_LetzterStehendBypass = null;
        }

        ProdukteigenschaftenGeändert();
      }
    }

    /// <summary>
    /// The minimum comes from Fall1 alone, and Fall2 is corrected with the same limits.
    /// </summary>
    private double HoleMinBypassBreite(bool mitKlappe)
    {
      return GegenstromBerechnungen.HoleMinBypassBreite(mitKlappe, m_Fall1Tauscher, true);
    }

    /// <summary>
    /// The upper limit is clamped by the width and never falls below the minimum. With minimum 150,
    /// maximum 800 and width 600 it is max(150, min(800, 500)) = 500; with width 200 it is max(150,
    /// 100) = 150. With an invalid width, only the global maximum applies.
    /// </summary>
    private double HoleMaxBypassBreite(bool mitKlappe)
    {
      if (txtBreite.IsValid)
      {
        return Math.Max(
          GegenstromBerechnungen.HoleMinBypassBreite(mitKlappe, m_Fall1Tauscher, true),
          Math.Min(GegenstromBerechnungen.HoleMaxBypassBreite(mitKlappe), m_Fall1Tauscher.Breite - 100));
      }
      else
      {
        return GegenstromBerechnungen.HoleMaxBypassBreite(mitKlappe);
      }
    }

    #region Korrekturen

    /// <summary>
    /// Locks standing orientation for CR height types from 81 that are not in the list; type 95,
    /// for example, disables both radios with Stehend checked. The user's previous choice is saved
    /// only while the radios are still enabled, so a second locked pass does not overwrite it. Once
    /// a type allows both again, the saved choice is restored.
    /// </summary>
    private void KorrigierePlattenanordnung()
    {
      // Bei folgenden Gerätetypen ab 81 sind sowohl die liegende als auch die stehende Einbaulage möglich:
      // 106, 120 und 134.
      // Bei den übrigen Gerätetypen ab 81 ist immer die stehende Einbaulage erforderlich.
      List<int> stehendeEinbaulageTypen = new List<int>(new int[] { 106, 120, 134 });
      bool typErlaubtStehend = m_Fall1Tauscher.GegenstromTyp.Baureihe != GegenstromTypen.Baureihe.CR ||
        m_Fall1Tauscher.GegenstromTyp.HöhenTyp < 81 ||
        stehendeEinbaulageTypen.Contains(m_Fall1Tauscher.GegenstromTyp.HöhenTyp);
      
      if (!typErlaubtStehend)
      {
        if (optStehend.Enabled)
          m_LetzteGewähltePlattenanordnung = optStehend.Checked ? PlattentauscherTypen.Plattenanordnung.Stehend : PlattentauscherTypen.Plattenanordnung.Liegend;

        // If optStehend was not yet checked, this raises optStehend_CheckedChanged, which also
        // writes the orientation and corrects the bypass unless the context is loading.
        this.optStehend.Checked = true;
        this.optLiegend.Checked = false;
        this.optLiegend.Enabled = false;
        this.optStehend.Enabled = false;

        m_Fall1Tauscher.Plattenanordnung = PlattentauscherTypen.Plattenanordnung.Stehend;
        m_Fall2Tauscher.Plattenanordnung = m_Fall1Tauscher.Plattenanordnung;
      }
      else
      {
        // Restored only when leaving the locked state; while the radios were enabled, the user's
        // selection stands.
        if (!optStehend.Enabled)
        {
          this.optStehend.Checked = m_LetzteGewähltePlattenanordnung == PlattentauscherTypen.Plattenanordnung.Stehend;
          this.optLiegend.Checked = !optStehend.Checked;
        }

        this.optLiegend.Enabled = true;
        this.optStehend.Enabled = true;
      }
    }

    /// <summary>
    /// Recomputes the bypass options from the current type for both cases and lets each bypass drop
    /// options that are no longer possible. If Fall1 has a bypass and its correction reports a
    /// change, Fall2 is corrected with Fall1's flap setting and a recalculation is requested.
    /// </summary>
    private void KorrigiereBypass()
    {
      Gegenstrom fall1Tauscher = m_Fall1Tauscher;
      Gegenstrom fall2Tauscher = m_Fall2Tauscher;
      bool istOhneBlechMöglich = GegenstromUtilities.HoleIstBypassOhneBlechMöglich(fall1Tauscher.GegenstromTyp);
      fall1Tauscher.Bypass.BypassMöglichkeiten.IstOhneBlechMöglich = istOhneBlechMöglich;
      fall2Tauscher.Bypass.BypassMöglichkeiten.IstOhneBlechMöglich = istOhneBlechMöglich;
      fall1Tauscher.Bypass.KorrigiereIstOhneBlech();
      fall2Tauscher.Bypass.KorrigiereIstOhneBlech();

      BypassMöglichkeiten.KlappenMöglichkeitenTyp möglichkeiten = GegenstromUtilities.HoleKlappenMöglichkeiten(fall1Tauscher.GegenstromTyp);
      fall1Tauscher.Bypass.BypassMöglichkeiten.KlappenMöglichkeiten = möglichkeiten;
      fall2Tauscher.Bypass.BypassMöglichkeiten.KlappenMöglichkeiten = möglichkeiten;

      // Falls der Fall 2 fälschlicherweise ohne Blech oder mit Klappe eingestellt ist, wird fall2 automatisch auf einen möglichen Wert gesetzt.
      if (fall1Tauscher.Bypass.MitBypass)
      {
        if (fall1Tauscher.Bypass.KorrigiereBypass(fall1Tauscher.Plattenanordnung, HoleMinBypassBreite(!fall1Tauscher.Bypass.OhneKlappe), HoleMaxBypassBreite(!fall1Tauscher.Bypass.OhneKlappe)))
        {
          fall2Tauscher.Bypass.KorrigiereBypass(fall2Tauscher.Plattenanordnung, HoleMinBypassBreite(!fall1Tauscher.Bypass.OhneKlappe), HoleMaxBypassBreite(!fall1Tauscher.Bypass.OhneKlappe));
          // Callers request a calculation afterwards too; the m_BerechnungAbgelegt flag merges
          // both requests into one run.
          ProdukteigenschaftenGeändert();
        }
      }
    }

    /// <summary>
    /// Stacks visible rows from y = 18 in 24 pixel steps, labels one pixel lower. With C, E and L
    /// hidden and the bypass row shown, A, B, H, D, Plattenabstand and BypassMass land at 18, 42,
    /// 66, 90, 114 and 138. Hidden rows keep their old position.
    /// </summary>
    private void LayoutAbmessungenControls()
    {
      int top = 18;
      foreach (string controlName in m_AlleControls)
      {
        TextBox abmessungText = HoleTextBox(controlName);
        Label abmessungLabel = HoleLabel(controlName);
        if (abmessungText.Visible)
        {
          abmessungText.Top = top;
          abmessungLabel.Top = top + 1;
          top = top + 24;
        }
      }
    }

    /// <summary>
    /// A name that does not exist makes the collection return null, and the caller's Visible access
    /// then throws.
    /// </summary>
    private Label HoleLabel(string name)
    {
      return (Label)groupBoxAbmessungen.Controls["lbl" + name];
    }

    private TextBox HoleTextBox(string name)
    {
      return (TextBox)groupBoxAbmessungen.Controls["txtAbmessung" + name];
    }

    #endregion

    /// <summary>
    /// The German file is used only when the current language's culture id is "de", compared
    /// case-insensitively; any other language, or none, gets the default file.
    /// </summary>
    private void lblInfosLink_Click(object sender, EventArgs e)
    {
      string datei = "Key-Code_CR2.pdf";

      if (TextService.Instance.CurrentLanguage != null && 
        TextService.Instance.CurrentLanguage.CultureId.ToLower(CultureInfo.InvariantCulture) == "de")
      {
        datei = "Typenschluessel_CR2.pdf";
      }

      InfoFileOpener.ShowInfoFile(datei);
    }

    void m_LocalUnitSystemManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      AktualisiereGewicht();
    }

    /// <summary>
    /// Fall2 is displayed only when Fall1 has no result and Fall2 has one; otherwise Fall1 is
    /// displayed, even when neither is calculated.
    /// </summary>
    private Gegenstrom HoleTauscherFürErgebnisse()
    {
      return !this.m_Fall1Tauscher.Berechnet && this.m_Fall2Tauscher.Berechnet ? m_Fall2Tauscher : m_Fall1Tauscher;
    }

    /// <summary>
    /// Retourniert den gewählten Plattenabstand.
    /// </summary>
    /// <returns></returns>
    private int? HoleGewähltenPlattenabstand()
    {
      // No selection, an item of another kind, or an entry with a negative value all give null.
      PlattenabstandEintrag pe = cbPlattenabstand.SelectedItem as PlattenabstandEintrag;
      if (pe == null)
        return null;
      return pe.NullableValue;
    }

    /// <summary>
    /// Retourniert den gewählten Typ.
    /// </summary>
    /// <returns></returns>
    private int? HoleGewähltenTyp()
    {
      // Same mapping as for plate spacing: no selection or a negative value gives null.
      TypEintrag ty = cbTyp.SelectedItem as TypEintrag;
      if (ty == null)
        return null;
      return ty.NullableValue;
    }

    private GegenstromTypen.Baureihe HoleGewählteBaureihe()
    {
      // Standard maps to CR and Vapobloc to CV; anything else, including no checked button, maps
      // to CK.
      return optStandard.Checked ? GegenstromTypen.Baureihe.CR : (optVapobloc.Checked ? GegenstromTypen.Baureihe.CV : GegenstromTypen.Baureihe.CK);
    }

    private void SetzeGewählteBaureihe(GegenstromTypen.Baureihe baureihe)
    {
      // A series not listed here leaves all radios unchanged.
      if (baureihe == GegenstromTypen.Baureihe.CK)
        optKunststoff.Checked = true;
      else if (baureihe == GegenstromTypen.Baureihe.CR)
        optStandard.Checked = true;
      else if (baureihe == GegenstromTypen.Baureihe.CV)
        optVapobloc.Checked = true;
    }

    /// <summary>
    /// Creates and positions all child controls. The Name values set here are the keys used by
    /// HoleLabel and HoleTextBox, and the positions of the dimension rows are replaced by
    /// LayoutAbmessungenControls after each update. The width input accepts 100 to 2850.
    /// </summary>
    private void InitializeComponent()
    {
      this.groupBoxAbmessungen = new System.Windows.Forms.GroupBox();
      this.txtAbmessungD = new NumberOutputTextBox();
      this.txtAbmessungH = new NumberOutputTextBox();
      this.txtAbmessungPlattenabstand = new NumberOutputTextBox();
      this.txtAbmessungBypassMass = new NumberOutputTextBox();
      this.txtAbmessungL = new NumberOutputTextBox();
      this.txtAbmessungB = new NumberOutputTextBox();
      this.txtAbmessungE = new NumberOutputTextBox();
      this.lblE = new System.Windows.Forms.Label();
      this.lblPlattenabstand = new System.Windows.Forms.Label();
      this.lblBypassMass = new System.Windows.Forms.Label();
      this.txtAbmessungC = new NumberOutputTextBox();
      this.txtAbmessungA = new NumberOutputTextBox();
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
      this.buttonTypSuchen = new System.Windows.Forms.Button();
      this.lblTyp = new System.Windows.Forms.Label();
      this.lblBlockMaterial = new System.Windows.Forms.Label();
      this.cbTyp = new System.Windows.Forms.ComboBox();
      this.lblGehäuseMaterial = new System.Windows.Forms.Label();
      this.cbGehäuseMaterial = new System.Windows.Forms.ComboBox();
      this.groupBoxAufbau = new System.Windows.Forms.GroupBox();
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
      this.lblInfosLink = new System.Windows.Forms.Label();
      this.groupBoxModell = new System.Windows.Forms.GroupBox();
      this.optVapobloc = new System.Windows.Forms.RadioButton();
      this.optKunststoff = new System.Windows.Forms.RadioButton();
      this.optStandard = new System.Windows.Forms.RadioButton();
      this.groupBoxAbmessungen.SuspendLayout();
      this.groupBoxAufbau.SuspendLayout();
      this.groupBoxTypenSchlüssel.SuspendLayout();
      this.groupBoxModell.SuspendLayout();
      this.SuspendLayout();
      // 
      // groupBoxAbmessungen
      // 
      this.groupBoxAbmessungen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
        | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBoxAbmessungen.Controls.Add(this.txtAbmessungD);
      this.groupBoxAbmessungen.Controls.Add(this.txtAbmessungH);
      this.groupBoxAbmessungen.Controls.Add(this.txtAbmessungPlattenabstand);
      this.groupBoxAbmessungen.Controls.Add(this.txtAbmessungBypassMass);
      this.groupBoxAbmessungen.Controls.Add(this.txtAbmessungL);
      this.groupBoxAbmessungen.Controls.Add(this.txtAbmessungB);
      this.groupBoxAbmessungen.Controls.Add(this.txtAbmessungE);
      this.groupBoxAbmessungen.Controls.Add(this.lblE);
      this.groupBoxAbmessungen.Controls.Add(this.lblPlattenabstand);
      this.groupBoxAbmessungen.Controls.Add(this.lblBypassMass);
      this.groupBoxAbmessungen.Controls.Add(this.txtAbmessungC);
      this.groupBoxAbmessungen.Controls.Add(this.txtAbmessungA);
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
      this.groupBoxAbmessungen.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
      this.groupBoxAbmessungen.Location = new System.Drawing.Point(0, 201);
      this.groupBoxAbmessungen.Name = "groupBoxAbmessungen";
      this.groupBoxAbmessungen.Size = new System.Drawing.Size(781, 299);
      this.groupBoxAbmessungen.TabIndex = 103;
      this.groupBoxAbmessungen.TabStop = false;
      this.groupBoxAbmessungen.Text = "Abmessungen";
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
      this.tauscherBildControl.Location = new System.Drawing.Point(200, 42);
      this.tauscherBildControl.Margin = new System.Windows.Forms.Padding(0);
      this.tauscherBildControl.Name = "tauscherBildControl";
      this.tauscherBildControl.Size = new System.Drawing.Size(572, 246);
      this.tauscherBildControl.TabIndex = 27;
      // 
      // txtPreis
      // 
      this.txtPreis.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right)));
      this.txtPreis.BackColor = System.Drawing.SystemColors.Control;
      this.txtPreis.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
      this.txtPreis.Location = new System.Drawing.Point(600, 16);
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
      this.txtGewicht.Location = new System.Drawing.Point(328, 16);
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
      this.lblGewicht.Location = new System.Drawing.Point(221, 19);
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
      this.lblPreis.Location = new System.Drawing.Point(504, 18);
      this.lblPreis.Name = "lblPreis";
      this.lblPreis.Size = new System.Drawing.Size(93, 16);
      this.lblPreis.TabIndex = 16;
      this.lblPreis.Text = "Preis:";
      this.lblPreis.TextAlign = System.Drawing.ContentAlignment.TopRight;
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
      this.txtBreite.MaxValue = 2850D;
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
      // lblInfosLink
      // 
      this.lblInfosLink.AutoSize = true;
      this.lblInfosLink.Cursor = System.Windows.Forms.Cursors.Hand;
      this.lblInfosLink.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblInfosLink.ForeColor = System.Drawing.Color.Blue;
      this.lblInfosLink.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.lblInfosLink.Location = new System.Drawing.Point(8, 202);
      this.lblInfosLink.Name = "lblInfosLink";
      this.lblInfosLink.Size = new System.Drawing.Size(26, 12);
      this.lblInfosLink.TabIndex = 37;
      this.lblInfosLink.Text = "Infos";
      this.lblInfosLink.Click += new System.EventHandler(this.lblInfosLink_Click);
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
      this.optVapobloc.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
      this.optVapobloc.Location = new System.Drawing.Point(13, 56);
      this.optVapobloc.Name = "optVapobloc";
      this.optVapobloc.Size = new System.Drawing.Size(236, 20);
      this.optVapobloc.TabIndex = 36;
      this.optVapobloc.Text = "Vapobloc (mit Feuchteübertragung)";
      this.optVapobloc.UseVisualStyleBackColor = true;
      // 
      // optKunststoff
      // 
      this.optKunststoff.AutoSize = true;
      this.optKunststoff.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
      this.optKunststoff.Location = new System.Drawing.Point(12, 81);
      this.optKunststoff.Name = "optKunststoff";
      this.optKunststoff.Size = new System.Drawing.Size(82, 20);
      this.optKunststoff.TabIndex = 36;
      this.optKunststoff.Text = "Kunststoff";
      this.optKunststoff.UseVisualStyleBackColor = true;
      // 
      // optStandard
      // 
      this.optStandard.AutoSize = true;
      this.optStandard.Checked = true;
      this.optStandard.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
      this.optStandard.Location = new System.Drawing.Point(13, 30);
      this.optStandard.Name = "optStandard";
      this.optStandard.Size = new System.Drawing.Size(81, 20);
      this.optStandard.TabIndex = 36;
      this.optStandard.TabStop = true;
      this.optStandard.Text = "Standard";
      this.optStandard.UseVisualStyleBackColor = true;
      // 
      // GegenstromControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.Controls.Add(this.groupBoxModell);
      this.Controls.Add(this.groupBoxAufbau);
      this.Controls.Add(this.groupBoxTypenSchlüssel);
      this.Controls.Add(this.lblInfosLink);
      this.Controls.Add(this.groupBoxAbmessungen);
      this.Name = "GegenstromControl";
      this.Size = new System.Drawing.Size(781, 507);
      this.groupBoxAbmessungen.ResumeLayout(false);
      this.groupBoxAbmessungen.PerformLayout();
      this.groupBoxAufbau.ResumeLayout(false);
      this.groupBoxAufbau.PerformLayout();
      this.groupBoxTypenSchlüssel.ResumeLayout(false);
      this.groupBoxTypenSchlüssel.PerformLayout();
      this.groupBoxModell.ResumeLayout(false);
      this.groupBoxModell.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    /// <summary>
    /// Combo entry holding a block material. It passes false as the third base argument, like the
    /// casing entry, whereas type and spacing entries pass true.
    /// </summary>
    internal sealed class BlockMaterialEintrag : TypedComboBoxEintrag<PlattentauscherTypen.Blockmaterial>
    {
      public BlockMaterialEintrag(string textId, PlattentauscherTypen.Blockmaterial blockMaterial)
        : base(textId, blockMaterial, false)
      {
      }
    }

    internal sealed class GehäuseMaterialEintrag : TypedComboBoxEintrag<PlattentauscherTypen.Gehäusematerial>
    {
      public GehäuseMaterialEintrag(string textId, PlattentauscherTypen.Gehäusematerial gehäuseMaterial)
        : base(textId, gehäuseMaterial, false)
      {
      }
    }

    /// <summary>
    /// Height type entry. The parameterless constructor holds -1, which NullableValue maps to null
    /// and ToString to an empty string. Value 36 is displayed as "36S"; any other value uses the
    /// base text.
    /// </summary>
    internal sealed class TypEintrag : TypedComboBoxEintrag<int>
    {
      public TypEintrag(string textId, int typ) : base(textId, typ, true) { }


      public TypEintrag() : base(null, -1, true) { }

      public int? NullableValue
      {
        get { return this.Value < 0 ? null : (int?)this.Value; }
      }

      public override string ToString()
      {
        if (this.Value == 36)
          return "36S";
        else if (this.Value < 0)
          return "";
        return base.ToString();
      }
    }

    /// <summary>
    /// Plate spacing entry whose value is divided by ten and shown with one decimal inside a
    /// localized format: 35 becomes "3.5". Negative values mean no spacing and display as empty.
    /// </summary>
    internal sealed class PlattenabstandEintrag : TypedComboBoxEintrag<int>
    {
      public PlattenabstandEintrag(int typ) : base(null, typ, true) { }

      public PlattenabstandEintrag() : base(null, -1, true) { }

      public int? NullableValue
      {
        get { return this.Value < 0 ? null : (int?)this.Value; }
      }

      public override string ToString()
      {
        return this.Value < 0 ? "" : String.Format(TextService.Get("GegenstromTauscher.Allgemein.PlattenabstandInMM"), ((double)Value / 10d).ToString("0.0"));
      }
    }
  }
}
