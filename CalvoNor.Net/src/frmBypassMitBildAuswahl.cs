/*
 * A modal dialog in which the user edits the bypass of a plate heat exchanger through radio-button
 * groups, a width input and two image-tile containers for the bypass position and the drive
 * position. The constructor clones the incoming description. If the clone has no bypass, it
 * presets one and loads the stored standard settings. Every user change is written into that
 * clone, and then AktualisiereControls rebuilds the whole UI from it, including the preview image
 * and the heading text. While it does so, all change handlers are detached so that setting
 * controls cannot re-enter the handlers. The caller reads the clone through BypassBeschreibung
 * only when the dialog closed with OK; otherwise it gets back the untouched original.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;

namespace CalvoNor.Net
{
  internal class frmBypassMitBildAuswahl : WinpolyForm, IUnitSystemMangerSupport
  {
    /// <summary>
    /// Which set of position tiles is loaded into bypassItemsBypassPosition; KeineAuswahl means no
    /// list (null) because there is no bypass.
    /// </summary>
    enum BypassPositionsListenTyp
    {
      KeineAuswahl,
      MitKlappe,
      OhneKlappe,
      OhneBlech
    }

    /// <summary>
    /// Which set of drive-position tiles is loaded into bypassItemsAntriebsposition; KeineAuswahl
    /// means no list because there is no bypass or no flap.
    /// </summary>
    enum AntriebsPositionsListenTyp
    {
      KeineAuswahl,
      BypassSeitlich,
      BypassMittig
    }


    /// <summary>
    /// Result of the dialog: the edited clone after OK, otherwise the description passed to the
    /// constructor, so Cancel or closing the window discards every edit.
    /// </summary>
    public BypassBeschreibung BypassBeschreibung
    {
      get
      {
        // DialogResult becomes OK through buttonÜbernehmen, whose DialogResult is set to OK in
        // InitializeComponent.
        return (DialogResult == DialogResult.OK) ? m_AktuelleBypassBeschreibung : m_InitialeBypassBeschreibung;
      }
    }


    /// <summary>
    /// The caller's description, never modified here; it is returned unless the dialog ends with
    /// OK.
    /// </summary>
    private readonly BypassBeschreibung m_InitialeBypassBeschreibung;
    /// <summary>
    /// Working clone that every handler mutates and every refresh reads; it is readonly as a
    /// reference only, and its contents change constantly.
    /// </summary>
    private readonly BypassBeschreibung m_AktuelleBypassBeschreibung;
    /// <summary>
    /// Supplies the standard-file key and the computed bypass info; AktualisiereBildUndTypSchlüssel
    /// throws NotSupportedException when this is null.
    /// </summary>
    private readonly IBypassContext m_BypassContext;
    private readonly PlattentauscherTypen.Plattenanordnung m_Plattenanordnung;
    /// <summary>
    /// Remembers which tile list is currently loaded, so the list is rebuilt only when its type
    /// changes.
    /// </summary>
    private BypassPositionsListenTyp m_AktuelleBypassPositionsListe;
    private AntriebsPositionsListenTyp m_AktuelleAntriebsPositionsListe;
    /// <summary>
    /// Three allowed width ranges; AktualisiereControls picks one per refresh, depending on flap
    /// and manual or automatic width.
    /// </summary>
    private readonly Range m_BypassBreiteBereichMitKlappeAutomatisch;
    private readonly Range m_BypassBreiteBereichMitKlappeManuell;
    private readonly Range m_BypassBreiteBereichOhneKlappe;
    private readonly UnitSystemManager m_UnitSystemManager;

    /// <summary>
    /// Designer-Konstruktor: Damit der Designer immer einen Konstruktor ohne Argumente findet.
    /// </summary>
    private frmBypassMitBildAuswahl() :
      base()
    {
      // The designer layout must exist before the public constructor touches any control, which is
      // why that constructor chains to this one.
      InitializeComponent();
    }

    /// <summary>
    /// Stores the inputs, tags the radio buttons, clones the description, and when there is no
    /// bypass presets one from the standard file before the first refresh.
    /// </summary>
    public frmBypassMitBildAuswahl(BypassBeschreibung beschreibung,
                                   IBypassContext bypassContext,
                                   Range bypassBreiteBereichMitKlappeAutomatisch,
                                   Range bypassBreiteBereichMitKlappeManuell,
                                   Range bypassBreiteBereichOhneKlappe,
                                   PlattentauscherTypen.Plattenanordnung plattenanordnung,
                                   UnitSystemManager localUnitSystemManager) :
      this()
    {
      m_InitialeBypassBeschreibung = beschreibung;
      m_BypassContext = bypassContext;
      m_Plattenanordnung = plattenanordnung;
      m_UnitSystemManager = localUnitSystemManager;

      m_BypassBreiteBereichMitKlappeAutomatisch = bypassBreiteBereichMitKlappeAutomatisch;
      m_BypassBreiteBereichMitKlappeManuell = bypassBreiteBereichMitKlappeManuell;
      m_BypassBreiteBereichOhneKlappe = bypassBreiteBereichOhneKlappe;

      // Must run before AktualisiereControls, because SetzeRadioButton and HoleTagWert unbox the
      // Tag values assigned there.
      InitializeRadioButtons();

      lblMillimeter.Text = localUnitSystemManager.GetUnit(PhysicalQuantityType.Length);

      // Working on a clone keeps the original intact for the Cancel path of the BypassBeschreibung
      // property.
      m_AktuelleBypassBeschreibung = beschreibung.Clone();

      // When the dialog opens on a description without a bypass, the user sees a bypass proposal
      // instead of an empty state, and Cancel still returns the original.
      if (!m_AktuelleBypassBeschreibung.MitBypass)
      {
        if (!m_AktuelleBypassBeschreibung.BypassMöglichkeiten.IstMitBlechMöglich) // Spezialfall Bleistift/Magellan: Es ist nur ein Bypass ohne Blech möglich
        {
          m_AktuelleBypassBeschreibung.OhneKlappe = true;
          m_AktuelleBypassBeschreibung.OhneBlech = true;
          m_AktuelleBypassBeschreibung.BypassTyp = BypassTypen.BypassTyp.MitBypass;
        }
        else
        {
          // A flap is switched off only when the possibilities allow no flap at all; otherwise the
          // flap setting from the clone or the standard file stays.
          if (m_AktuelleBypassBeschreibung.BypassMöglichkeiten.KlappenMöglichkeiten == BypassMöglichkeiten.KlappenMöglichkeitenTyp.NurOhneKlappe)
          {
            m_AktuelleBypassBeschreibung.OhneKlappe = true;
          }
          m_AktuelleBypassBeschreibung.BypassTyp = BypassTypen.BypassTyp.MitBypass;
        }

        // Fills the clone with the saved standard values, keyed by the context's file key; this
        // happens after the type flags are set above.
        BypassBeschreibungSerializer.LeseStandardBypassDatei(m_AktuelleBypassBeschreibung, m_BypassContext.HoleStandardBypassDateiKürzel());
      }

      // First refresh; handlers are attached only at the end of AktualisiereControls, so none are
      // active before this call.
      AktualisiereControls(m_AktuelleBypassBeschreibung);
    }

    public UnitSystemManager UnitSystemManager
    {
      get { return m_UnitSystemManager; }
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

      // Text des Formulars von Hand setzen. Die Designer-Generierung dieser Style-Einstellung führt zu
      // Problemen im Modal-Dialog.
      Text = TextService.Get("frmBypassMitBildAuswahl.Text");
      // Fixes the current size as the lower limit, so the window can grow through its anchored
      // groups but never shrink below the layout.
      MinimumSize = Size; // Minimale Größe = Designer-Einstellung (entspricht dem Inhalt)
    }

    /// <summary>
    /// Replaces the designer texts of the shaft and material buttons with labels built from the
    /// enum values through the unit system manager, so lengths appear in the active unit.
    /// </summary>
    protected override void ApplyTexts()
    {
      base.ApplyTexts();

      radioButtonQ12_60mm.Text = BypassBeschreibung.HoleAntriebswelle(m_UnitSystemManager, BypassTypen.BypassAntriebswelle.Quadratisch12mmLength60mm);
      radioButtonQ12_100mm.Text = BypassBeschreibung.HoleAntriebswelle(m_UnitSystemManager, BypassTypen.BypassAntriebswelle.Quadratisch12mmLength100mm);
      radioButtonQ12_150mm.Text = BypassBeschreibung.HoleAntriebswelle(m_UnitSystemManager, BypassTypen.BypassAntriebswelle.Quadratisch12mmLength150mm);
      radioButtonD16_100mm.Text = BypassBeschreibung.HoleAntriebswelle(m_UnitSystemManager, BypassTypen.BypassAntriebswelle.Durchmesser16mmLength100mm);
      radioButtonAlu.Text = BypassBeschreibung.HoleKlappenmaterial(m_UnitSystemManager, BypassTypen.BypassKlappenmaterial.Alu);
      radioButtonAluBeschichtet.Text = BypassBeschreibung.HoleKlappenmaterial(m_UnitSystemManager, BypassTypen.BypassKlappenmaterial.AluRALbeschichtet);
      radioButtonAluSilikonverdichtet.Text = BypassBeschreibung.HoleKlappenmaterial(m_UnitSystemManager, BypassTypen.BypassKlappenmaterial.AluSilikonVerdichtet);
      radioButtonEdelstahl14301.Text = BypassBeschreibung.HoleKlappenmaterial(m_UnitSystemManager, BypassTypen.BypassKlappenmaterial.Edelstahl14301);
      radioButtonEdelstahl14571.Text = BypassBeschreibung.HoleKlappenmaterial(m_UnitSystemManager, BypassTypen.BypassKlappenmaterial.Edelstahl14571);
      radioButtonMitKlappe.Text = TextService.Get("frmBypassMitBildAuswahl.radioButtonMitKlappe.Text");
    }

    /// <summary>
    /// Returns the names of groupBoxBild and lblMillimeter to the base form; both get their texts
    /// at runtime from this class, the heading in AktualisiereBildUndTypSchlüssel and the unit
    /// label in the constructor.
    /// </summary>
    public override List<string> GetExcludedControls()
    {
      var result = new List<string>();
      result.Add(groupBoxBild.Name);
      result.Add(lblMillimeter.Name);
      return result;
    }
  
    #region Aktualisierung der Controls

    /// <summary>
    /// Central refresh that rebuilds every control from the given description; every handler in
    /// this class ends by calling it with the working clone.
    /// </summary>
    private void AktualisiereControls(BypassBeschreibung beschreibung)
    {
      // Setting Checked, Value or SelectedItem below raises the same events the handlers listen
      // to; without detaching them first, each assignment would re-enter a handler and recurse
      // into this method.
      UnadviseControls();

      Range bypassBreiteBereich;

      // Range choice: a bypass without a flap uses the no-flap range, a set manual width uses the
      // manual range, and anything else uses the automatic range.
      if (beschreibung.MitBypass && beschreibung.OhneKlappe)
      {
        bypassBreiteBereich = m_BypassBreiteBereichOhneKlappe;
      }
      else if (beschreibung.ManuelleBypassBreite != null)
      {
        bypassBreiteBereich = m_BypassBreiteBereichMitKlappeManuell;
      }
      else
      {
        bypassBreiteBereich = m_BypassBreiteBereichMitKlappeAutomatisch;
      }

      inpBypassLänge.MinValue = bypassBreiteBereich.Min;
      inpBypassLänge.MaxValue = bypassBreiteBereich.Max;

      // The limits must be on the input before this call, because the correction reads them back
      // from inpBypassLänge and may change the description to fit the plate arrangement and range.
      beschreibung.KorrigiereBypass(m_Plattenanordnung, inpBypassLänge.MinValue, inpBypassLänge.MaxValue);

      // Hauptgruppe
      if (beschreibung.MitBypass)
      {
        // Only a bypass without sheet selects the no-sheet button; otherwise the plain bypass
        // button is checked, and the no-sheet option is disabled when the possibilities forbid it.
        if (beschreibung.BypassMöglichkeiten.IstOhneBlechMöglich)
        {
          if (beschreibung.OhneBlech)
          {
            radioButtonOhneBypassBlech.Checked = true;
          }
          else
          {
            radioButtonMitBypass.Checked = true;
          }
        }
        else
        {
          radioButtonMitBypass.Checked = true;
          radioButtonOhneBypassBlech.Enabled = false;
        }
      }
      else
      {
        radioButtonOhneBypass.Checked = true;
      }

      if (beschreibung.MitBypass)
      {
        // Bypassbreite
        SetzeRadioButtonGruppeEnabled(panelBypassBreite, true);
        // Manual mode is detected by a non-null ManuelleBypassBreite, and the input is editable
        // only in that mode.
        SetzeRadioButton(panelBypassBreite, (beschreibung.ManuelleBypassBreite != null) ? BypassTypen.BypasslängeTyp.Erfasst : BypassTypen.BypasslängeTyp.Berechnet);
        inpBypassLänge.Enabled = beschreibung.ManuelleBypassBreite != null;
        if (beschreibung.ManuelleBypassBreite != null)
        {
          inpBypassLänge.Value = beschreibung.ManuelleBypassBreite.Value;
        }

        // Klappe
        SetzeRadioButtonGruppeEnabled(panelKlappe, (!beschreibung.OhneBlech) && (beschreibung.BypassMöglichkeiten.KlappenMöglichkeiten == BypassMöglichkeiten.KlappenMöglichkeitenTyp.KeineEinschränkung));
        if (!beschreibung.OhneBlech)
        {
          radioButtonOhneKlappe.Checked = beschreibung.OhneKlappe;
          radioButtonMitKlappe.Checked = !beschreibung.OhneKlappe;
        }

        // Klappenmaterial
        SetzeRadioButtonGruppeEnabled(panelMaterial, !beschreibung.OhneKlappe, beschreibung.BypassMöglichkeiten.UnterstützteKlappenmaterialien);
        if (!beschreibung.OhneKlappe)
        {
          SetzeRadioButton(panelMaterial, beschreibung.Klappenmaterial);
        }

        // Antrieb
        IEnumerable<BypassTypen.BypassAntriebswelle> unterstützteAntriebswellen = null;
        // With the inner drive shaft only the two 12 mm square shafts of 60 mm and 100 mm stay
        // selectable; a null list leaves all four shafts enabled.
        if (beschreibung.Antriebsposition == BypassTypen.BypassAntriebsposition.InnenliegendeAntriebswelle)
        {
          unterstützteAntriebswellen = new BypassTypen.BypassAntriebswelle[] { BypassTypen.BypassAntriebswelle.Quadratisch12mmLength60mm, BypassTypen.BypassAntriebswelle.Quadratisch12mmLength100mm };
        }
        SetzeRadioButtonGruppeEnabled(groupBoxAntrieb, !beschreibung.OhneKlappe, unterstützteAntriebswellen);
        if (!beschreibung.OhneKlappe)
        {
          SetzeRadioButton(groupBoxAntrieb, beschreibung.Antriebswelle);
        }
      }
      else
      {
        // Without a bypass every dependent group is disabled and unchecked, and the width input is
        // cleared and locked.
        SetzeRadioButtonGruppeEnabled(panelBypassBreite, false);
        SetzeRadioButtonGruppeEnabled(panelKlappe, false);
        SetzeRadioButtonGruppeEnabled(panelMaterial, false);
        SetzeRadioButtonGruppeEnabled(groupBoxAntrieb, false);
        inpBypassLänge.SetInvalid();
        inpBypassLänge.Enabled = false;
      }

      // Container
      AktualisiereBypassPositionsContainer(beschreibung);
      AktualisiereAntriebsPositionsContainer(beschreibung);

      // Bild
      AktualisiereBildUndTypSchlüssel(beschreibung);

      buttonAlsStandard.Enabled = beschreibung.MitBypass;
      // Applied after the groups above, so the plain bypass option follows IstMitBlechMöglich
      // whatever branch ran.
      radioButtonMitBypass.Enabled = beschreibung.BypassMöglichkeiten.IstMitBlechMöglich;

      // Handlers are attached again only once every control reflects the description; this pairs
      // with UnadviseControls at the top.
      AdviseControls();
    }

    /// <summary>
    /// Sets the preview image, the group heading and, in automatic mode, the displayed width from
    /// the context's computed length.
    /// </summary>
    private void AktualisiereBildUndTypSchlüssel(BypassBeschreibung beschreibung)
    {
      if (m_BypassContext != null)
      {
        double? manuelleBypasslänge;
        Image bild;

        // The name is derived from the description alone; HoleVorschauBildName gives the naming
        // scheme.
        string bildName = HoleVorschauBildName(beschreibung);
        // The context supplies the computed length, which is needed when no manual width is set.
        m_BypassContext.HoleBypassInfos(beschreibung, out manuelleBypasslänge, out bild);

        bild = HoleBild(bildName);
        // A manual width takes precedence over the computed length for the heading text.
        if (beschreibung.ManuelleBypassBreite != null)
        {
          manuelleBypasslänge = beschreibung.ManuelleBypassBreite;
        }

        string text;
        // The heading reads the working clone, not the parameter; every call in this class passes
        // the clone, so both are the same object.
        if (m_AktuelleBypassBeschreibung.BypassTyp == BypassTypen.BypassTyp.undef)
        {
          text = TextService.Get("Plattentauscher.Bypass.GewälterBypass") + " " + TextService.Get("Plattentauscher.Bypass.KeinBypass");
        }
        else if (m_AktuelleBypassBeschreibung.OhneBlech)
        {
          text = TextService.Get("Plattentauscher.Bypass.GewälterBypass") + " " + TextService.Get("Plattentauscher.Bypass.OhneBlech");
        }
        else
        {
          text = TextService.Get("Plattentauscher.Bypass.GewälterBypass") + " " + beschreibung.HoleBypassTyp(manuelleBypasslänge, m_Plattenanordnung);
        }
        groupBoxBild.Text = text;

        // In automatic mode the input shows the computed length, or is cleared when the context
        // returns none; a manual width is left as the user typed it.
        if (beschreibung.ManuelleBypassBreite == null)
        {
          if (manuelleBypasslänge != null)
          {
            inpBypassLänge.Value = manuelleBypasslänge.Value;
          }
          else
          {
            inpBypassLänge.SetInvalid();
          }
        }

        // The picture control receives the name, not the Image loaded above.
        tauscherBildControl.AktualisiereBild(bildName);
      }
      else
      {
        throw new NotSupportedException();
      }
    }

    /// <summary>
    /// Typing a width affects the description only in manual mode, and it refreshes just the
    /// picture and heading, not the whole dialog.
    /// </summary>
    private void inpBypassLänge_ValueChanged(object sender, EventArgs e)
    {
      // Invalid or incomplete input is ignored, so the description keeps its last valid width.
      if (inpBypassLänge.IsValid)
      {
        if (m_AktuelleBypassBeschreibung.ManuelleBypassBreite != null)
        {
          m_AktuelleBypassBeschreibung.ManuelleBypassBreite = inpBypassLänge.Value;
          AktualisiereBildUndTypSchlüssel(m_AktuelleBypassBeschreibung);
        }
      }
    }

    /// <summary>
    /// Aktualisiert den Container mit der Bypass-Position.
    /// </summary>
    private void AktualisiereBypassPositionsContainer(BypassBeschreibung beschreibung)
    {
      // The tile size is set on every call, overriding the 50 by 50 set in the designer.
      bypassItemsBypassPosition.BoxBreite = 120;
      bypassItemsBypassPosition.BoxHöhe = 120;

      BypassPositionsListenTyp neuerPositionsListenTyp = BypassPositionsListenTyp.KeineAuswahl;
      if (beschreibung.MitBypass)
      {
        if (beschreibung.OhneBlech)
        {
          neuerPositionsListenTyp = BypassPositionsListenTyp.OhneBlech;
        }
        else
        {
          if (beschreibung.OhneKlappe)
          {
            neuerPositionsListenTyp = BypassPositionsListenTyp.OhneKlappe;
          }
          else
          {
            neuerPositionsListenTyp = BypassPositionsListenTyp.MitKlappe;
          }
        }
      }


      // Rebuilding only on a type change keeps the existing tile objects and their loaded images
      // while the user clicks within the same variant.
      if (neuerPositionsListenTyp != m_AktuelleBypassPositionsListe)
      {
        List<BypassItemBeschreibung> neueBypassitemBeschreibungen = HoleBypassPositionsBeschreibungen(neuerPositionsListenTyp);
        m_AktuelleBypassPositionsListe = neuerPositionsListenTyp;
        bypassItemsBypassPosition.BypassItemBeschreibungen = neueBypassitemBeschreibungen;
      }

      // Selektion einstellen
      if (bypassItemsBypassPosition.BypassItemBeschreibungen != null)
      {
        // A tile matches when Tag1 equals BypassPosition and Tag2 equals TauscherOrientierung;
        // both sides are null for no-sheet and central tiles, and TypChanged sets the orientation
        // to null in those cases so they can match. With no match, the previous selection is not
        // cleared.
        foreach (var bypassItem in bypassItemsBypassPosition.BypassItemBeschreibungen)
        {
          BypassTypen.BypassPosition tag1Wert = (BypassTypen.BypassPosition)bypassItem.Tag1;
          int? tag2Wert = (int?)bypassItem.Tag2;

          if ((tag1Wert == beschreibung.BypassPosition) && (tag2Wert == beschreibung.TauscherOrientierung))
          {
            bypassItemsBypassPosition.SelectedItem = bypassItem;
            break;
          }
        }
      }
    }

    /// <summary>
    /// Builds the tile list: two tiles without sheet, or nine tiles with or without a flap;
    /// KeineAuswahl gives null so the container shows nothing.
    /// </summary>
    private static List<BypassItemBeschreibung> HoleBypassPositionsBeschreibungen(BypassPositionsListenTyp positionsListenTyp)
    {
      if (positionsListenTyp == BypassPositionsListenTyp.KeineAuswahl)
      {
        return null;
      }

      var result = new List<BypassItemBeschreibung>();
      if (positionsListenTyp == BypassPositionsListenTyp.OhneBlech)
      {
        string bildItem1 = "GSP_OhneBlech_Seitlich.jpg";
        string bildItem2 = "GSP_OhneBlech_Mittig.jpg";
        // Without sheet there is a side tile at position A and a central tile, both without
        // orientation; the fourth argument is 1 for both.
        result.Add(new BypassItemBeschreibung(bildItem1, HoleBild(bildItem1), null, 1, BypassTypen.BypassPosition.A, null, false));
        result.Add(new BypassItemBeschreibung(bildItem2, HoleBild(bildItem2), null, 1, BypassTypen.BypassPosition.Mittig, null, false));
      }
      else
      {
        string typ = (positionsListenTyp == BypassPositionsListenTyp.OhneKlappe) ? "OhneKlappe" : "MitKlappe";

        // Alle 8 Bilder aufnehmen, um sie zu Laden.
        Dictionary<string, BypassItemBeschreibung> bildItems = new Dictionary<string, BypassItemBeschreibung>();
        // Builds all eight side tiles for positions A and B with orientations 1 to 4; the fourth
        // argument is 1 for orientations 1 and 4 and 2 for orientations 2 and 3.
        for (char position = 'A'; position <= 'B'; position++)
        {
          BypassTypen.BypassPosition tag1Wert = (position == 'A') ? BypassTypen.BypassPosition.A : BypassTypen.BypassPosition.B;

          for (int orientierung = 1; orientierung <= 4; orientierung++)
          {
            int tag2Wert;
            switch (orientierung)
            {
              case 1:
              case 4:
                tag2Wert = 1;
                break;
              default:
                tag2Wert = 2;
                break;
            }

            // For example, position B with orientation 3 without a flap gives
            // "GSP_OhneKlappe_PositionB_3.jpg", stored under the key "B3".
            string bildItem = "GSP_" + typ + "_Position" + position + "_" + orientierung.ToString(CultureInfo.InvariantCulture) + ".jpg";

            // Dictionary.Add would throw on a duplicate key, but each of the eight position and
            // orientation pairs occurs exactly once.
            bildItems.Add(position.ToString() + orientierung.ToString(CultureInfo.InvariantCulture),
                          new BypassItemBeschreibung(bildItem, HoleBild(bildItem), null, tag2Wert, tag1Wert, orientierung, false));
          }
        }

        // Die 8 "Positionsbilder" aufnehmen
        result.AddRange(new BypassItemBeschreibung[] {
                        bildItems["A1"],
                        bildItems["B4"],
                        bildItems["B1"],
                        bildItems["A4"],
                        bildItems["B3"],
                        bildItems["A2"],
                        bildItems["A3"],
                        bildItems["B2"]});
        // Mittig
        string bildItemMittig = "GSP_" + typ + "_Mittig.jpg";
        // The central tile always comes last, after the eight side tiles in the fixed order above,
        // and carries no orientation.
        result.Add(new BypassItemBeschreibung(bildItemMittig, HoleBild(bildItemMittig), null, null, BypassTypen.BypassPosition.Mittig, null, false));
      }

      Debug.Assert(result != null);
      return result;
    }

    /// <summary>
    /// Chooses the preview resource name: the GSV prefix for no bypass and for variants with a
    /// flap, which also get a drive-position suffix, and the GSP prefix for variants without a flap
    /// or without sheet.
    /// </summary>
    private static string HoleVorschauBildName(BypassBeschreibung beschreibung)
    {
      if (!beschreibung.MitBypass)
      {
        return "GSV_OhneBypass.jpg";
      }
      else if (beschreibung.MitBypass && beschreibung.OhneBlech)
      {
        // This uses the Mittig property of the description, while the drive suffix below is given
        // whether BypassPosition equals Mittig.
        if (beschreibung.Mittig)
        {
          return "GSP_OhneBlech_Mittig.jpg";
        }
        else
        {
          return "GSP_OhneBlech_Seitlich.jpg";
        }
      }
      else
      {
        string typ = beschreibung.OhneKlappe ? "OhneKlappe" : "MitKlappe";
        if (beschreibung.Mittig)
        {
          if (beschreibung.OhneKlappe)
          {
            return "GSP_" + typ + "_Mittig.jpg";
          }
          else
          {
            return "GSV_" + typ + "_Mittig_" + GegenstromUtilities.HoleAntriebspositionKennung(beschreibung.Antriebsposition, beschreibung.BypassPosition == BypassTypen.BypassPosition.Mittig) + ".jpg";
          }
        }
        else
        {
          // Any position other than A is drawn as B, and a missing orientation falls back to 1;
          // for example, without a flap at position A with no orientation the name is
          // "GSP_OhneKlappe_PositionA_1.jpg".
          string position = beschreibung.BypassPosition == BypassTypen.BypassPosition.A ? "A" : "B";
          int orientierung = beschreibung.TauscherOrientierung != null ? beschreibung.TauscherOrientierung.Value : 1;
          if (beschreibung.OhneKlappe)
          {
            return "GSP_" + typ + "_Position" + position + "_" + orientierung.ToString(CultureInfo.InvariantCulture) + ".jpg";
          }
          else
          {
            return "GSV_" + typ + "_Position" + position + "_" + orientierung.ToString(CultureInfo.InvariantCulture) + "_" + GegenstromUtilities.HoleAntriebspositionKennung(beschreibung.Antriebsposition, beschreibung.BypassPosition == BypassTypen.BypassPosition.Mittig) + ".jpg";
          }
        }
      }
    }

    /// <summary>
    /// Loads an image from the project resources by the file name cut at its first dot, so
    /// "GSP_OhneBlech_Mittig.jpg" looks up "GSP_OhneBlech_Mittig".
    /// </summary>
    private static Image HoleBild(string item)
    {
      string[] itemSplit = item.Split('.');
      string itemOhneExtension = itemSplit[0];

      // ResourceManager.GetObject returns null when no such resource exists, so a wrong name
      // yields a null image and not an exception.
      return (Image)Properties.Resources.ResourceManager.GetObject(itemOhneExtension, Properties.Resources.Culture);
    }

    /// <summary>
    /// Aktualisiert den Container mit der Antriebsposition.
    /// </summary>
    private void AktualisiereAntriebsPositionsContainer(BypassBeschreibung beschreibung)
    {
      // The box size is reassigned on every call and differs from the position container to fit
      // the multi-line captions.
      bypassItemsAntriebsposition.BoxBreite = 158;
      bypassItemsAntriebsposition.BoxHöhe = 150;

      AntriebsPositionsListenTyp neuerPositionsListenTyp = AntriebsPositionsListenTyp.KeineAuswahl;
      if (beschreibung.MitBypass && (!beschreibung.OhneKlappe))
      {
        if (beschreibung.BypassPosition == BypassTypen.BypassPosition.Mittig)
        {
          neuerPositionsListenTyp = AntriebsPositionsListenTyp.BypassMittig;
        }
        else
        {
          neuerPositionsListenTyp = AntriebsPositionsListenTyp.BypassSeitlich;
        }
      }

      // As with the position tiles, the list is rebuilt only when the list type changes; the
      // captions depend on the description and plate arrangement, so they are rebuilt only at such
      // a change.
      if (neuerPositionsListenTyp != m_AktuelleAntriebsPositionsListe)
      {
        List<BypassItemBeschreibung> neueBypassitemBeschreibungen = HoleAntriebsPositionsBeschreibungen(neuerPositionsListenTyp, beschreibung, m_Plattenanordnung);
        m_AktuelleAntriebsPositionsListe = neuerPositionsListenTyp;
        bypassItemsAntriebsposition.BypassItemBeschreibungen = neueBypassitemBeschreibungen;
      }

      // Selektion einstellen
      if (bypassItemsAntriebsposition.BypassItemBeschreibungen != null)
      {
        foreach (var bypassItem in bypassItemsAntriebsposition.BypassItemBeschreibungen)
        {
          BypassTypen.BypassAntriebsposition tag1Wert = (BypassTypen.BypassAntriebsposition)bypassItem.Tag1;

          // The match is on Tag1 alone, because the drive tiles carry no second tag.
          if (tag1Wert == beschreibung.Antriebsposition)
          {
            bypassItemsAntriebsposition.SelectedItem = bypassItem;
            break;
          }
        }
      }
    }

    /// <summary>
    /// Builds three drive tiles in a fixed order: outer shaft on the exchanger or front side, outer
    /// shaft on the bypass or rear side, and inner shaft.
    /// </summary>
    private static List<BypassItemBeschreibung> HoleAntriebsPositionsBeschreibungen(AntriebsPositionsListenTyp positionsListenTyp, BypassBeschreibung beschreibung, PlattentauscherTypen.Plattenanordnung plattenanordnung)
    {
      if (positionsListenTyp == AntriebsPositionsListenTyp.KeineAuswahl)
      {
        return null;
      }

      var result = new List<BypassItemBeschreibung>();

      string typ;
      if (positionsListenTyp == AntriebsPositionsListenTyp.BypassMittig)
      {
        typ = "Mittig";
      }
      else
      {
        typ = "Seitlich";
      }
      var at = new BypassTypen.BypassAntriebsposition[] { BypassTypen.BypassAntriebsposition.AussenliegendeAntriebswelleTauscherseiteOderVorne, BypassTypen.BypassAntriebsposition.AussenliegendeAntriebswelleBypassseiteOderHinten, BypassTypen.BypassAntriebsposition.InnenliegendeAntriebswelle };
      for (int i = 1; i <= at.Length; i++)
      {
        var antriebsposition = at[i - 1];
        // The same suffix function is used by HoleVorschauBildName, so tile and preview names
        // share one naming scheme; the central flag comes from the list type here.
        string positionsKennung = GegenstromUtilities.HoleAntriebspositionKennung(antriebsposition, positionsListenTyp == AntriebsPositionsListenTyp.BypassMittig);
        string bildItem = "GSA_" + typ + "_" + positionsKennung + ".jpg";
        string positionsText = BypassBeschreibung.HoleAntriebspositionText(antriebsposition, beschreibung.Mittig, plattenanordnung);
        // Semicolons in the caption become line breaks so the text wraps inside the tile.
        positionsText = positionsText.Replace(";", Environment.NewLine);
        // With a lying plate arrangement both outer-shaft tiles are flagged as default; with any
        // other arrangement none is.
        bool istDefault = (plattenanordnung == PlattentauscherTypen.Plattenanordnung.Liegend) && (antriebsposition != BypassTypen.BypassAntriebsposition.InnenliegendeAntriebswelle);
        result.Add(new BypassItemBeschreibung(bildItem, HoleBild(bildItem), positionsText, null, antriebsposition, null, istDefault));
      }

      Debug.Assert(result != null);
      return result;
    }
    #endregion

    #region Unterstützung für Events
    /// <summary>
    /// Attaches every change handler; it must stay symmetric with UnadviseControls so that each
    /// refresh leaves exactly one subscription per event.
    /// </summary>
    private void AdviseControls()
    {
      AdviseRadioButtons(panelBypass, TypChanged);
      AdviseRadioButtons(panelBypassBreite, BypassBreiteChanged);
      AdviseRadioButtons(panelKlappe, KlappeChanged);
      AdviseRadioButtons(panelMaterial, MaterialChanged);
      AdviseRadioButtons(groupBoxAntrieb, AntriebswelleChanged);
      bypassItemsBypassPosition.SelectedItemIdChanged += bypassItemsBypassPosition_SelectedItemIdChanged;
      bypassItemsAntriebsposition.SelectedItemIdChanged += bypassItemsAntriebsposition_SelectedItemIdChanged;
      inpBypassLänge.ValueChanged += inpBypassLänge_ValueChanged;
    }

    private void UnadviseControls()
    {
      UnadviseRadioButtons(panelBypass, TypChanged);
      UnadviseRadioButtons(panelBypassBreite, BypassBreiteChanged);
      UnadviseRadioButtons(panelKlappe, KlappeChanged);
      UnadviseRadioButtons(panelMaterial, MaterialChanged);
      UnadviseRadioButtons(groupBoxAntrieb, AntriebswelleChanged);
      bypassItemsBypassPosition.SelectedItemIdChanged -= bypassItemsBypassPosition_SelectedItemIdChanged;
      bypassItemsAntriebsposition.SelectedItemIdChanged -= bypassItemsAntriebsposition_SelectedItemIdChanged;
      inpBypassLänge.ValueChanged -= inpBypassLänge_ValueChanged;
    }

    /// <summary>
    /// Subscribes the handler to the direct RadioButton children only, so labels, the input and the
    /// tile container inside the same container are skipped.
    /// </summary>
    private void AdviseRadioButtons(Control container, EventHandler handler)
    {
      foreach (Control c in container.Controls)
      {
        var r = c as RadioButton;
        if (r != null)
        {
          r.CheckedChanged += handler;
        }
      }
    }

    /// <summary>
    /// Removing a handler that is not attached does nothing, so the first refresh from the
    /// constructor can call this safely.
    /// </summary>
    private void UnadviseRadioButtons(Control container, EventHandler handler)
    {
      foreach (Control c in container.Controls)
      {
        var r = c as RadioButton;
        if (r != null)
        {
          r.CheckedChanged -= handler;
        }
      }
    }

    /// <summary>
    /// Einmaliges Initialisieren der RadiButtons
    /// </summary>
    private void InitializeRadioButtons()
    {
      //panelBypass
      radioButtonMitBypass.Tag = BypassTypen.BypassTyp.MitBypass;
      radioButtonOhneBypass.Tag = BypassTypen.BypassTyp.OhneBypass;
      // The no-sheet button carries undef; TypChanged reads undef as a bypass without sheet and
      // does not store it as the bypass type.
      radioButtonOhneBypassBlech.Tag = BypassTypen.BypassTyp.undef;

      //panelBypassBreite
      radioButtonBreiteAutomatisch.Tag = BypassTypen.BypasslängeTyp.Berechnet;
      radioButtonBreiteManuell.Tag = BypassTypen.BypasslängeTyp.Erfasst;

      //panelMaterial
      radioButtonAlu.Tag = BypassTypen.BypassKlappenmaterial.Alu;
      radioButtonAluBeschichtet.Tag = BypassTypen.BypassKlappenmaterial.AluRALbeschichtet;
      radioButtonAluSilikonverdichtet.Tag = BypassTypen.BypassKlappenmaterial.AluSilikonVerdichtet;
      radioButtonEdelstahl14301.Tag = BypassTypen.BypassKlappenmaterial.Edelstahl14301;
      radioButtonEdelstahl14571.Tag = BypassTypen.BypassKlappenmaterial.Edelstahl14571;

      //groupBoxAntrieb
      radioButtonQ12_60mm.Tag = BypassTypen.BypassAntriebswelle.Quadratisch12mmLength60mm;
      radioButtonQ12_100mm.Tag = BypassTypen.BypassAntriebswelle.Quadratisch12mmLength100mm;
      radioButtonQ12_150mm.Tag = BypassTypen.BypassAntriebswelle.Quadratisch12mmLength150mm;
      radioButtonD16_100mm.Tag = BypassTypen.BypassAntriebswelle.Durchmesser16mmLength100mm;
    }

    /// <summary>
    /// CheckedChanged fires for the button losing its check and for the one gaining it; only the
    /// newly checked one is processed, so each switch causes a single refresh.
    /// </summary>
    private void TypChanged(object sender, EventArgs e)
    {
      RadioButton button = (RadioButton)sender;
      if (button.Checked)
      {
        BypassTypen.BypassTyp typ = HoleTagWert<BypassTypen.BypassTyp>(button);
        // No sheet means a bypass with OhneBlech set, a side position reset to A while a central
        // one is kept, and no orientation, matching the Tag2 of the no-sheet tiles.
        if (typ == BypassTypen.BypassTyp.undef)
        {
          m_AktuelleBypassBeschreibung.OhneBlech = true;
          m_AktuelleBypassBeschreibung.BypassTyp = BypassTypen.BypassTyp.MitBypass;
          if (m_AktuelleBypassBeschreibung.BypassPosition != BypassTypen.BypassPosition.Mittig)
          {
            m_AktuelleBypassBeschreibung.BypassPosition = BypassTypen.BypassPosition.A;
          }
          m_AktuelleBypassBeschreibung.TauscherOrientierung = null;
        }
        else
        {
          m_AktuelleBypassBeschreibung.BypassTyp = typ;
          m_AktuelleBypassBeschreibung.OhneBlech = false;
          // For a side bypass a missing orientation is set to 1 so a tile can match;
          // KorrigiereBypass in the following refresh sets the remaining values.
          if (m_AktuelleBypassBeschreibung.MitBypass)
          {
            if (m_AktuelleBypassBeschreibung.BypassPosition == BypassTypen.BypassPosition.Mittig)
            {
              m_AktuelleBypassBeschreibung.TauscherOrientierung = null;
            }
            else
            {
              // Der Rest wird durch die Korrektur ausgefüllt
              if (m_AktuelleBypassBeschreibung.TauscherOrientierung == null)
              {
                m_AktuelleBypassBeschreibung.TauscherOrientierung = 1;
              }
            }
          }
        }
        AktualisiereControls(m_AktuelleBypassBeschreibung);
      }
    }

    /// <summary>
    /// Choosing automatic clears the manual width; choosing manual takes the current input if
    /// valid, otherwise the current minimum of the input.
    /// </summary>
    private void BypassBreiteChanged(object sender, EventArgs e)
    {
      RadioButton button = (RadioButton)sender;
      if (button.Checked)
      {
        var typ = HoleTagWert<BypassTypen.BypasslängeTyp>(button);
        if (typ == BypassTypen.BypasslängeTyp.Berechnet)
        {
          m_AktuelleBypassBeschreibung.ManuelleBypassBreite = null;
        }
        else
        {
          if (inpBypassLänge.IsValid)
          {
            m_AktuelleBypassBeschreibung.ManuelleBypassBreite = inpBypassLänge.Value;
          }
          else
          {
            // For example, with the input cleared and a range starting at 105, the manual width
            // becomes 105, and the refresh then switches to the manual range and corrects against
            // it.
            m_AktuelleBypassBeschreibung.ManuelleBypassBreite = inpBypassLänge.MinValue;
          }
        }
        AktualisiereControls(m_AktuelleBypassBeschreibung);
      }
    }

    private void KlappeChanged(object sender, EventArgs e)
    {
      RadioButton button = (RadioButton)sender;
      if (button.Checked)
      {
        // The flap state is derived from which button is checked, because the flap buttons have no
        // Tag.
        m_AktuelleBypassBeschreibung.OhneKlappe = (button == radioButtonOhneKlappe);
        AktualisiereControls(m_AktuelleBypassBeschreibung);
      }
    }

    private void MaterialChanged(object sender, EventArgs e)
    {
      RadioButton button = (RadioButton)sender;
      if (button.Checked)
      {
        var typ = HoleTagWert<BypassTypen.BypassKlappenmaterial>(button);
        m_AktuelleBypassBeschreibung.Klappenmaterial = typ;
        AktualisiereControls(m_AktuelleBypassBeschreibung);
      }
    }

    private void AntriebswelleChanged(object sender, EventArgs e)
    {
      RadioButton button = (RadioButton)sender;
      if (button.Checked)
      {
        var typ = HoleTagWert<BypassTypen.BypassAntriebswelle>(button);
        m_AktuelleBypassBeschreibung.Antriebswelle = typ;
        AktualisiereControls(m_AktuelleBypassBeschreibung);
      }
    }

    /// <summary>
    /// A null selection, for example while the list is being replaced, is ignored so the
    /// description keeps its drive position.
    /// </summary>
    private void bypassItemsAntriebsposition_SelectedItemIdChanged(object sender, EventArgs e)
    {
      BypassItemBeschreibung selectedItem = bypassItemsAntriebsposition.SelectedItem;
      if (selectedItem != null)
      {
        m_AktuelleBypassBeschreibung.Antriebsposition = (BypassTypen.BypassAntriebsposition)selectedItem.Tag1;
        AktualisiereControls(m_AktuelleBypassBeschreibung);
      }
    }

    private void bypassItemsBypassPosition_SelectedItemIdChanged(object sender, EventArgs e)
    {
      BypassItemBeschreibung selectedItem = bypassItemsBypassPosition.SelectedItem;
      if (selectedItem != null)
      {
        // Position and orientation come from the tile's two tags; side tiles also carry an
        // orientation from 1 to 4, while no-sheet and central tiles give null.
        m_AktuelleBypassBeschreibung.BypassPosition = (BypassTypen.BypassPosition)selectedItem.Tag1;
        m_AktuelleBypassBeschreibung.TauscherOrientierung = (int?)selectedItem.Tag2;
        AktualisiereControls(m_AktuelleBypassBeschreibung);
      }
    }
    #endregion

    #region Commen Techniques
    /// <summary>
    /// Unboxing cast: it throws InvalidCastException if the Tag is null or holds a different enum,
    /// so it works only on buttons tagged in InitializeRadioButtons.
    /// </summary>
    private T HoleTagWert<T>(RadioButton button) where T : struct
    {
      return (T)button.Tag;
    }

    /// <summary>
    /// Checks the first direct RadioButton child whose tag equals the value; if none matches it
    /// throws NotSupportedException, so every value that reaches here needs a tagged button.
    /// </summary>
    private void SetzeRadioButton<T>(Control container, T wert) where T : struct
    {
      foreach (Control c in container.Controls)
      {
        var r = c as RadioButton;
        if (r != null)
        {
          if (HoleTagWert<T>(r).Equals(wert))
          {
            r.Checked = true;
            return;
          }
        }
      }
      throw new NotSupportedException();
    }

    /// <summary>
    /// Enables or disables each RadioButton child and unchecks every disabled one, so a disabled
    /// option never stays checked; a null list of supported values allows every button that the
    /// flag enables.
    /// </summary>
    private void SetzeRadioButtonGruppeEnabled(Control container, bool enabled, System.Collections.IEnumerable unterstützteWerte = null)
    {
      foreach (Control c in container.Controls)
      {
        var r = c as RadioButton;
        if (r != null)
        {
          // For example, with the inner shaft list only the 60 mm and 100 mm square shafts stay
          // enabled, and the 150 mm and 16 mm buttons are unchecked and disabled.
          bool valueEnabled = enabled && IstWertVorhanden(unterstützteWerte, r.Tag);

          if (!valueEnabled)
          {
            r.Checked = false;
          }
          r.Enabled = valueEnabled;
        }
      }
    }

    /// <summary>
    /// Compares with object.Equals on boxed values, so a supported value matches a Tag only when
    /// both are the same enum type with the same value.
    /// </summary>
    private bool IstWertVorhanden(System.Collections.IEnumerable unterstützteWerte, object wert)
    {
      if (unterstützteWerte == null)
      {
        return true;
      }

      else
      {
        foreach (object o in unterstützteWerte)
        {
          if (o.Equals(wert))
          {
            return true;
          }
        }
        return false;
      }
    }
    #endregion

    #region "Als Standard speichern"
    /// <summary>
    /// Saves the current working settings as the standard that the constructor loads for
    /// descriptions without a bypass; nothing is written without a bypass.
    /// </summary>
    private void buttonAlsStandard_Click(object sender, EventArgs e)
    {
      if (m_AktuelleBypassBeschreibung.MitBypass)
      {
        BypassBeschreibungSerializer.SchreibeStandardBypassDatei(m_AktuelleBypassBeschreibung, m_BypassContext.HoleStandardBypassDateiKürzel());
      }
    }
    #endregion

    #region Toleranzbereinigung
    /// <summary>
    /// Every entered length is replaced by Utilities.RoundNearest5 of itself and reported as valid.
    /// </summary>
    private void inpBypassLänge_ExtendedInputValidation(object sender, ExtendedInputValidationEventArgs e)
    {
      e.ModifiedNewValue = Utilities.RoundNearest5(e.NewValue);
      e.IsValid = true;
    }
    #endregion

    #region Windows Form Designer generated code

    /// <summary>
    /// Designer container; Dispose releases it together with the form.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer-generated layout: creates the controls, nests the radio buttons into the panels
    /// whose Controls collections the advise and enable helpers walk, and links OK, Cancel and the
    /// save button.
    /// </summary>
    private void InitializeComponent()
    {
      this.buttonÜbernehmen = new System.Windows.Forms.Button();
      this.buttonAbbrechen = new System.Windows.Forms.Button();
      this.groupBoxBild = new System.Windows.Forms.GroupBox();
      this.tauscherBildControl = new TauscherBildControl();
      this.groupBoxBypasstyp = new System.Windows.Forms.GroupBox();
      this.panelBypassBreite = new System.Windows.Forms.Panel();
      this.lblMillimeter = new System.Windows.Forms.Label();
      this.inpBypassLänge = new NumberInputTextBox();
      this.radioButtonBreiteAutomatisch = new System.Windows.Forms.RadioButton();
      this.radioButtonBreiteManuell = new System.Windows.Forms.RadioButton();
      this.panelBypass = new System.Windows.Forms.Panel();
      this.radioButtonOhneBypassBlech = new System.Windows.Forms.RadioButton();
      this.radioButtonOhneBypass = new System.Windows.Forms.RadioButton();
      this.radioButtonMitBypass = new System.Windows.Forms.RadioButton();
      this.lblBypassBreite = new System.Windows.Forms.Label();
      this.groupBoxPosition = new System.Windows.Forms.GroupBox();
      this.bypassItemsBypassPosition = new BypassItemContainer();
      this.groupBoxAntrieb = new System.Windows.Forms.GroupBox();
      this.radioButtonD16_100mm = new System.Windows.Forms.RadioButton();
      this.radioButtonQ12_150mm = new System.Windows.Forms.RadioButton();
      this.radioButtonQ12_100mm = new System.Windows.Forms.RadioButton();
      this.radioButtonQ12_60mm = new System.Windows.Forms.RadioButton();
      this.bypassItemsAntriebsposition = new BypassItemContainer();
      this.lblAntriebsposition = new System.Windows.Forms.Label();
      this.lblAntriebswelle = new System.Windows.Forms.Label();
      this.groupBoxKlappe = new System.Windows.Forms.GroupBox();
      this.panelMaterial = new System.Windows.Forms.Panel();
      this.radioButtonAlu = new System.Windows.Forms.RadioButton();
      this.radioButtonEdelstahl14571 = new System.Windows.Forms.RadioButton();
      this.radioButtonEdelstahl14301 = new System.Windows.Forms.RadioButton();
      this.radioButtonAluSilikonverdichtet = new System.Windows.Forms.RadioButton();
      this.radioButtonAluBeschichtet = new System.Windows.Forms.RadioButton();
      this.panelKlappe = new System.Windows.Forms.Panel();
      this.radioButtonMitKlappe = new System.Windows.Forms.RadioButton();
      this.radioButtonOhneKlappe = new System.Windows.Forms.RadioButton();
      this.lblMaterial = new System.Windows.Forms.Label();
      this.buttonAlsStandard = new System.Windows.Forms.Button();
      this.groupBoxBild.SuspendLayout();
      this.groupBoxBypasstyp.SuspendLayout();
      this.panelBypassBreite.SuspendLayout();
      this.panelBypass.SuspendLayout();
      this.groupBoxPosition.SuspendLayout();
      this.groupBoxAntrieb.SuspendLayout();
      this.groupBoxKlappe.SuspendLayout();
      this.panelMaterial.SuspendLayout();
      this.panelKlappe.SuspendLayout();
      this.SuspendLayout();
      // 
      // buttonÜbernehmen
      // 
      this.buttonÜbernehmen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonÜbernehmen.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.buttonÜbernehmen.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
      this.buttonÜbernehmen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.buttonÜbernehmen.Location = new System.Drawing.Point(1043, 624);
      this.buttonÜbernehmen.Name = "buttonÜbernehmen";
      this.buttonÜbernehmen.Size = new System.Drawing.Size(98, 25);
      this.buttonÜbernehmen.TabIndex = 0;
      this.buttonÜbernehmen.Text = "Übernehmen";
      this.buttonÜbernehmen.UseVisualStyleBackColor = true;
      // 
      // buttonAbbrechen
      // 
      this.buttonAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonAbbrechen.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
      this.buttonAbbrechen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.buttonAbbrechen.Location = new System.Drawing.Point(939, 624);
      this.buttonAbbrechen.Name = "buttonAbbrechen";
      this.buttonAbbrechen.Size = new System.Drawing.Size(98, 25);
      this.buttonAbbrechen.TabIndex = 1;
      this.buttonAbbrechen.Text = "Abbrechen";
      this.buttonAbbrechen.UseVisualStyleBackColor = true;
      // 
      // groupBoxBild
      // 
      this.groupBoxBild.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBoxBild.Controls.Add(this.tauscherBildControl);
      this.groupBoxBild.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
      this.groupBoxBild.Location = new System.Drawing.Point(520, 296);
      this.groupBoxBild.Name = "groupBoxBild";
      this.groupBoxBild.Size = new System.Drawing.Size(621, 327);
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
      this.tauscherBildControl.Location = new System.Drawing.Point(8, 33);
      this.tauscherBildControl.Name = "tauscherBildControl";
      this.tauscherBildControl.Size = new System.Drawing.Size(605, 287);
      this.tauscherBildControl.TabIndex = 0;
      // 
      // groupBoxBypasstyp
      // 
      this.groupBoxBypasstyp.Controls.Add(this.panelBypassBreite);
      this.groupBoxBypasstyp.Controls.Add(this.panelBypass);
      this.groupBoxBypasstyp.Controls.Add(this.lblBypassBreite);
      this.groupBoxBypasstyp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
      this.groupBoxBypasstyp.Location = new System.Drawing.Point(8, 8);
      this.groupBoxBypasstyp.Name = "groupBoxBypasstyp";
      this.groupBoxBypasstyp.Size = new System.Drawing.Size(237, 280);
      this.groupBoxBypasstyp.TabIndex = 98;
      this.groupBoxBypasstyp.TabStop = false;
      this.groupBoxBypasstyp.Text = "Bypasstyp";
      // 
      // panelBypassBreite
      // 
      this.panelBypassBreite.Controls.Add(this.lblMillimeter);
      this.panelBypassBreite.Controls.Add(this.inpBypassLänge);
      this.panelBypassBreite.Controls.Add(this.radioButtonBreiteAutomatisch);
      this.panelBypassBreite.Controls.Add(this.radioButtonBreiteManuell);
      this.panelBypassBreite.Location = new System.Drawing.Point(16, 136);
      this.panelBypassBreite.Name = "panelBypassBreite";
      this.panelBypassBreite.Size = new System.Drawing.Size(208, 88);
      this.panelBypassBreite.TabIndex = 116;
      // 
      // lblMillimeter
      // 
      this.lblMillimeter.AutoSize = true;
      this.lblMillimeter.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
      this.lblMillimeter.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.lblMillimeter.Location = new System.Drawing.Point(81, 57);
      this.lblMillimeter.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.lblMillimeter.Name = "lblMillimeter";
      this.lblMillimeter.Size = new System.Drawing.Size(30, 16);
      this.lblMillimeter.TabIndex = 3;
      this.lblMillimeter.Text = "mm";
      // 
      // inpBypassLänge
      // 
      this.inpBypassLänge.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
      this.inpBypassLänge.Location = new System.Drawing.Point(4, 53);
      this.inpBypassLänge.Margin = new System.Windows.Forms.Padding(4);
      this.inpBypassLänge.MaxLength = 6;
      this.inpBypassLänge.MaxValue = 100000D;
      this.inpBypassLänge.MinValue = 105D;
      this.inpBypassLänge.Name = "inpBypassLänge";
      this.inpBypassLänge.PhysicalQuantityType = PhysicalQuantityType.Length;
      this.inpBypassLänge.Precision = 0;
      this.inpBypassLänge.Size = new System.Drawing.Size(73, 22);
      this.inpBypassLänge.TabIndex = 2;
      this.inpBypassLänge.Value = 0D;
      this.inpBypassLänge.ValueOrNull = 0D;
      this.inpBypassLänge.ExtendedInputValidation += new System.EventHandler<ExtendedInputValidationEventArgs>(this.inpBypassLänge_ExtendedInputValidation);
      // 
      // radioButtonBreiteAutomatisch
      // 
      this.radioButtonBreiteAutomatisch.AutoSize = true;
      this.radioButtonBreiteAutomatisch.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.radioButtonBreiteAutomatisch.Location = new System.Drawing.Point(0, 5);
      this.radioButtonBreiteAutomatisch.Name = "radioButtonBreiteAutomatisch";
      this.radioButtonBreiteAutomatisch.Size = new System.Drawing.Size(99, 20);
      this.radioButtonBreiteAutomatisch.TabIndex = 0;
      this.radioButtonBreiteAutomatisch.TabStop = true;
      this.radioButtonBreiteAutomatisch.Text = "Automatisch";
      this.radioButtonBreiteAutomatisch.UseVisualStyleBackColor = true;
      // 
      // radioButtonBreiteManuell
      // 
      this.radioButtonBreiteManuell.AutoSize = true;
      this.radioButtonBreiteManuell.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.radioButtonBreiteManuell.Location = new System.Drawing.Point(0, 29);
      this.radioButtonBreiteManuell.Name = "radioButtonBreiteManuell";
      this.radioButtonBreiteManuell.Size = new System.Drawing.Size(73, 20);
      this.radioButtonBreiteManuell.TabIndex = 1;
      this.radioButtonBreiteManuell.TabStop = true;
      this.radioButtonBreiteManuell.Text = "Manuell";
      this.radioButtonBreiteManuell.UseVisualStyleBackColor = true;
      // 
      // panelBypass
      // 
      this.panelBypass.Controls.Add(this.radioButtonOhneBypassBlech);
      this.panelBypass.Controls.Add(this.radioButtonOhneBypass);
      this.panelBypass.Controls.Add(this.radioButtonMitBypass);
      this.panelBypass.Location = new System.Drawing.Point(16, 24);
      this.panelBypass.Name = "panelBypass";
      this.panelBypass.Size = new System.Drawing.Size(208, 80);
      this.panelBypass.TabIndex = 116;
      // 
      // radioButtonOhneBypassBlech
      // 
      this.radioButtonOhneBypassBlech.AutoSize = true;
      this.radioButtonOhneBypassBlech.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.radioButtonOhneBypassBlech.Location = new System.Drawing.Point(0, 51);
      this.radioButtonOhneBypassBlech.Name = "radioButtonOhneBypassBlech";
      this.radioButtonOhneBypassBlech.Size = new System.Drawing.Size(140, 20);
      this.radioButtonOhneBypassBlech.TabIndex = 2;
      this.radioButtonOhneBypassBlech.TabStop = true;
      this.radioButtonOhneBypassBlech.Text = "Ohne Bypassblech";
      this.radioButtonOhneBypassBlech.UseVisualStyleBackColor = true;
      // 
      // radioButtonOhneBypass
      // 
      this.radioButtonOhneBypass.AutoSize = true;
      this.radioButtonOhneBypass.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.radioButtonOhneBypass.Location = new System.Drawing.Point(0, 28);
      this.radioButtonOhneBypass.Name = "radioButtonOhneBypass";
      this.radioButtonOhneBypass.Size = new System.Drawing.Size(107, 20);
      this.radioButtonOhneBypass.TabIndex = 1;
      this.radioButtonOhneBypass.TabStop = true;
      this.radioButtonOhneBypass.Text = "Ohne Bypass";
      this.radioButtonOhneBypass.UseVisualStyleBackColor = true;
      // 
      // radioButtonMitBypass
      // 
      this.radioButtonMitBypass.AutoSize = true;
      this.radioButtonMitBypass.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.radioButtonMitBypass.Location = new System.Drawing.Point(0, 8);
      this.radioButtonMitBypass.Name = "radioButtonMitBypass";
      this.radioButtonMitBypass.Size = new System.Drawing.Size(92, 20);
      this.radioButtonMitBypass.TabIndex = 0;
      this.radioButtonMitBypass.TabStop = true;
      this.radioButtonMitBypass.Text = "Mit Bypass";
      this.radioButtonMitBypass.UseVisualStyleBackColor = true;
      // 
      // lblBypassBreite
      // 
      this.lblBypassBreite.AutoSize = true;
      this.lblBypassBreite.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
      this.lblBypassBreite.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.lblBypassBreite.Location = new System.Drawing.Point(8, 117);
      this.lblBypassBreite.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.lblBypassBreite.Name = "lblBypassBreite";
      this.lblBypassBreite.Size = new System.Drawing.Size(93, 16);
      this.lblBypassBreite.TabIndex = 115;
      this.lblBypassBreite.Text = "Bypass-Breite";
      // 
      // groupBoxPosition
      // 
      this.groupBoxPosition.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBoxPosition.Controls.Add(this.bypassItemsBypassPosition);
      this.groupBoxPosition.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
      this.groupBoxPosition.Location = new System.Drawing.Point(520, 8);
      this.groupBoxPosition.Name = "groupBoxPosition";
      this.groupBoxPosition.Size = new System.Drawing.Size(622, 280);
      this.groupBoxPosition.TabIndex = 116;
      this.groupBoxPosition.TabStop = false;
      this.groupBoxPosition.Text = "Position";
      // 
      // bypassItemsBypassPosition
      // 
      this.bypassItemsBypassPosition.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.bypassItemsBypassPosition.BoxBreite = 50;
      this.bypassItemsBypassPosition.BoxHöhe = 50;
      this.bypassItemsBypassPosition.BypassItemBeschreibungen = null;
      this.bypassItemsBypassPosition.Location = new System.Drawing.Point(8, 24);
      this.bypassItemsBypassPosition.Name = "bypassItemsBypassPosition";
      this.bypassItemsBypassPosition.SelectedItem = null;
      this.bypassItemsBypassPosition.Size = new System.Drawing.Size(606, 248);
      this.bypassItemsBypassPosition.TabIndex = 0;
      // 
      // groupBoxAntrieb
      // 
      this.groupBoxAntrieb.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
      this.groupBoxAntrieb.Controls.Add(this.radioButtonD16_100mm);
      this.groupBoxAntrieb.Controls.Add(this.radioButtonQ12_150mm);
      this.groupBoxAntrieb.Controls.Add(this.radioButtonQ12_100mm);
      this.groupBoxAntrieb.Controls.Add(this.radioButtonQ12_60mm);
      this.groupBoxAntrieb.Controls.Add(this.bypassItemsAntriebsposition);
      this.groupBoxAntrieb.Controls.Add(this.lblAntriebsposition);
      this.groupBoxAntrieb.Controls.Add(this.lblAntriebswelle);
      this.groupBoxAntrieb.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
      this.groupBoxAntrieb.Location = new System.Drawing.Point(8, 296);
      this.groupBoxAntrieb.Name = "groupBoxAntrieb";
      this.groupBoxAntrieb.Size = new System.Drawing.Size(504, 327);
      this.groupBoxAntrieb.TabIndex = 97;
      this.groupBoxAntrieb.TabStop = false;
      this.groupBoxAntrieb.Text = "Antrieb";
      // 
      // radioButtonD16_100mm
      // 
      this.radioButtonD16_100mm.AutoSize = true;
      this.radioButtonD16_100mm.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.radioButtonD16_100mm.Location = new System.Drawing.Point(16, 222);
      this.radioButtonD16_100mm.Name = "radioButtonD16_100mm";
      this.radioButtonD16_100mm.Size = new System.Drawing.Size(232, 20);
      this.radioButtonD16_100mm.TabIndex = 1;
      this.radioButtonD16_100mm.TabStop = true;
      this.radioButtonD16_100mm.Text = "Durchmesser 16mm - Länge 60mm";
      this.radioButtonD16_100mm.UseVisualStyleBackColor = true;
      // 
      // radioButtonQ12_150mm
      // 
      this.radioButtonQ12_150mm.AutoSize = true;
      this.radioButtonQ12_150mm.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.radioButtonQ12_150mm.Location = new System.Drawing.Point(16, 270);
      this.radioButtonQ12_150mm.Name = "radioButtonQ12_150mm";
      this.radioButtonQ12_150mm.Size = new System.Drawing.Size(257, 20);
      this.radioButtonQ12_150mm.TabIndex = 3;
      this.radioButtonQ12_150mm.TabStop = true;
      this.radioButtonQ12_150mm.Text = "Quadratisch 12 x 12mm - Länge 150mm";
      this.radioButtonQ12_150mm.UseVisualStyleBackColor = true;
      // 
      // radioButtonQ12_100mm
      // 
      this.radioButtonQ12_100mm.AutoSize = true;
      this.radioButtonQ12_100mm.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.radioButtonQ12_100mm.Location = new System.Drawing.Point(16, 246);
      this.radioButtonQ12_100mm.Name = "radioButtonQ12_100mm";
      this.radioButtonQ12_100mm.Size = new System.Drawing.Size(257, 20);
      this.radioButtonQ12_100mm.TabIndex = 2;
      this.radioButtonQ12_100mm.TabStop = true;
      this.radioButtonQ12_100mm.Text = "Quadratisch 12 x 12mm - Länge 100mm";
      this.radioButtonQ12_100mm.UseVisualStyleBackColor = true;
      // 
      // radioButtonQ12_60mm
      // 
      this.radioButtonQ12_60mm.AutoSize = true;
      this.radioButtonQ12_60mm.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.radioButtonQ12_60mm.Location = new System.Drawing.Point(16, 294);
      this.radioButtonQ12_60mm.Name = "radioButtonQ12_60mm";
      this.radioButtonQ12_60mm.Size = new System.Drawing.Size(250, 20);
      this.radioButtonQ12_60mm.TabIndex = 4;
      this.radioButtonQ12_60mm.TabStop = true;
      this.radioButtonQ12_60mm.Text = "Quadratisch 12 x 12mm - Länge 60mm";
      this.radioButtonQ12_60mm.UseVisualStyleBackColor = true;
      // 
      // bypassItemsAntriebsposition
      // 
      this.bypassItemsAntriebsposition.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
      this.bypassItemsAntriebsposition.BoxBreite = 50;
      this.bypassItemsAntriebsposition.BoxHöhe = 50;
      this.bypassItemsAntriebsposition.BypassItemBeschreibungen = null;
      this.bypassItemsAntriebsposition.Location = new System.Drawing.Point(11, 33);
      this.bypassItemsAntriebsposition.Name = "bypassItemsAntriebsposition";
      this.bypassItemsAntriebsposition.SelectedItem = null;
      this.bypassItemsAntriebsposition.Size = new System.Drawing.Size(481, 160);
      this.bypassItemsAntriebsposition.TabIndex = 0;
      // 
      // lblAntriebsposition
      // 
      this.lblAntriebsposition.AutoSize = true;
      this.lblAntriebsposition.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
      this.lblAntriebsposition.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.lblAntriebsposition.Location = new System.Drawing.Point(8, 16);
      this.lblAntriebsposition.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.lblAntriebsposition.Name = "lblAntriebsposition";
      this.lblAntriebsposition.Size = new System.Drawing.Size(107, 16);
      this.lblAntriebsposition.TabIndex = 98;
      this.lblAntriebsposition.Text = "Antriebsposition:";
      // 
      // lblAntriebswelle
      // 
      this.lblAntriebswelle.AutoSize = true;
      this.lblAntriebswelle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
      this.lblAntriebswelle.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.lblAntriebswelle.Location = new System.Drawing.Point(8, 202);
      this.lblAntriebswelle.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.lblAntriebswelle.Name = "lblAntriebswelle";
      this.lblAntriebswelle.Size = new System.Drawing.Size(91, 16);
      this.lblAntriebswelle.TabIndex = 98;
      this.lblAntriebswelle.Text = "Antriebswelle:";
      // 
      // groupBoxKlappe
      // 
      this.groupBoxKlappe.Controls.Add(this.panelMaterial);
      this.groupBoxKlappe.Controls.Add(this.panelKlappe);
      this.groupBoxKlappe.Controls.Add(this.lblMaterial);
      this.groupBoxKlappe.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
      this.groupBoxKlappe.Location = new System.Drawing.Point(248, 8);
      this.groupBoxKlappe.Name = "groupBoxKlappe";
      this.groupBoxKlappe.Size = new System.Drawing.Size(264, 280);
      this.groupBoxKlappe.TabIndex = 98;
      this.groupBoxKlappe.TabStop = false;
      this.groupBoxKlappe.Text = "Klappe";
      // 
      // panelMaterial
      // 
      this.panelMaterial.Controls.Add(this.radioButtonAlu);
      this.panelMaterial.Controls.Add(this.radioButtonEdelstahl14571);
      this.panelMaterial.Controls.Add(this.radioButtonEdelstahl14301);
      this.panelMaterial.Controls.Add(this.radioButtonAluSilikonverdichtet);
      this.panelMaterial.Controls.Add(this.radioButtonAluBeschichtet);
      this.panelMaterial.Location = new System.Drawing.Point(16, 136);
      this.panelMaterial.Name = "panelMaterial";
      this.panelMaterial.Size = new System.Drawing.Size(246, 136);
      this.panelMaterial.TabIndex = 116;
      // 
      // radioButtonAlu
      // 
      this.radioButtonAlu.AutoSize = true;
      this.radioButtonAlu.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.radioButtonAlu.Location = new System.Drawing.Point(0, 4);
      this.radioButtonAlu.Name = "radioButtonAlu";
      this.radioButtonAlu.Size = new System.Drawing.Size(153, 20);
      this.radioButtonAlu.TabIndex = 0;
      this.radioButtonAlu.TabStop = true;
      this.radioButtonAlu.Text = "Aluminium (bis 120°C)";
      this.radioButtonAlu.UseVisualStyleBackColor = true;
      // 
      // radioButtonEdelstahl14571
      // 
      this.radioButtonEdelstahl14571.AutoSize = true;
      this.radioButtonEdelstahl14571.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.radioButtonEdelstahl14571.Location = new System.Drawing.Point(0, 100);
      this.radioButtonEdelstahl14571.Name = "radioButtonEdelstahl14571";
      this.radioButtonEdelstahl14571.Size = new System.Drawing.Size(189, 20);
      this.radioButtonEdelstahl14571.TabIndex = 4;
      this.radioButtonEdelstahl14571.TabStop = true;
      this.radioButtonEdelstahl14571.Text = "Edelstahl 1.4571 (bis 600°C)";
      this.radioButtonEdelstahl14571.UseVisualStyleBackColor = true;
      // 
      // radioButtonEdelstahl14301
      // 
      this.radioButtonEdelstahl14301.AutoSize = true;
      this.radioButtonEdelstahl14301.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.radioButtonEdelstahl14301.Location = new System.Drawing.Point(0, 76);
      this.radioButtonEdelstahl14301.Name = "radioButtonEdelstahl14301";
      this.radioButtonEdelstahl14301.Size = new System.Drawing.Size(189, 20);
      this.radioButtonEdelstahl14301.TabIndex = 3;
      this.radioButtonEdelstahl14301.TabStop = true;
      this.radioButtonEdelstahl14301.Text = "Edelstahl 1.4301 (bis 600°C)";
      this.radioButtonEdelstahl14301.UseVisualStyleBackColor = true;
      // 
      // radioButtonAluSilikonverdichtet
      // 
      this.radioButtonAluSilikonverdichtet.AutoSize = true;
      this.radioButtonAluSilikonverdichtet.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.radioButtonAluSilikonverdichtet.Location = new System.Drawing.Point(0, 52);
      this.radioButtonAluSilikonverdichtet.Name = "radioButtonAluSilikonverdichtet";
      this.radioButtonAluSilikonverdichtet.Size = new System.Drawing.Size(216, 20);
      this.radioButtonAluSilikonverdichtet.TabIndex = 2;
      this.radioButtonAluSilikonverdichtet.TabStop = true;
      this.radioButtonAluSilikonverdichtet.Text = "Aluminium silikonver. (bis 200°C)";
      this.radioButtonAluSilikonverdichtet.UseVisualStyleBackColor = true;
      // 
      // radioButtonAluBeschichtet
      // 
      this.radioButtonAluBeschichtet.AutoSize = true;
      this.radioButtonAluBeschichtet.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.radioButtonAluBeschichtet.Location = new System.Drawing.Point(0, 27);
      this.radioButtonAluBeschichtet.Name = "radioButtonAluBeschichtet";
      this.radioButtonAluBeschichtet.Size = new System.Drawing.Size(189, 20);
      this.radioButtonAluBeschichtet.TabIndex = 1;
      this.radioButtonAluBeschichtet.TabStop = true;
      this.radioButtonAluBeschichtet.Text = "Aluminium besch. (bis 90°C)";
      this.radioButtonAluBeschichtet.UseVisualStyleBackColor = true;
      // 
      // panelKlappe
      // 
      this.panelKlappe.Controls.Add(this.radioButtonMitKlappe);
      this.panelKlappe.Controls.Add(this.radioButtonOhneKlappe);
      this.panelKlappe.Location = new System.Drawing.Point(16, 24);
      this.panelKlappe.Name = "panelKlappe";
      this.panelKlappe.Size = new System.Drawing.Size(232, 56);
      this.panelKlappe.TabIndex = 116;
      // 
      // radioButtonMitKlappe
      // 
      this.radioButtonMitKlappe.AutoSize = true;
      this.radioButtonMitKlappe.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.radioButtonMitKlappe.Location = new System.Drawing.Point(0, 5);
      this.radioButtonMitKlappe.Name = "radioButtonMitKlappe";
      this.radioButtonMitKlappe.Size = new System.Drawing.Size(89, 20);
      this.radioButtonMitKlappe.TabIndex = 0;
      this.radioButtonMitKlappe.TabStop = true;
      this.radioButtonMitKlappe.Text = "Mit Klappe";
      this.radioButtonMitKlappe.UseVisualStyleBackColor = true;
      // 
      // radioButtonOhneKlappe
      // 
      this.radioButtonOhneKlappe.AutoSize = true;
      this.radioButtonOhneKlappe.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.radioButtonOhneKlappe.Location = new System.Drawing.Point(0, 28);
      this.radioButtonOhneKlappe.Name = "radioButtonOhneKlappe";
      this.radioButtonOhneKlappe.Size = new System.Drawing.Size(104, 20);
      this.radioButtonOhneKlappe.TabIndex = 1;
      this.radioButtonOhneKlappe.TabStop = true;
      this.radioButtonOhneKlappe.Text = "Ohne Klappe";
      this.radioButtonOhneKlappe.UseVisualStyleBackColor = true;
      // 
      // lblMaterial
      // 
      this.lblMaterial.AutoSize = true;
      this.lblMaterial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
      this.lblMaterial.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.lblMaterial.Location = new System.Drawing.Point(8, 117);
      this.lblMaterial.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.lblMaterial.Name = "lblMaterial";
      this.lblMaterial.Size = new System.Drawing.Size(62, 16);
      this.lblMaterial.TabIndex = 115;
      this.lblMaterial.Text = " Material:";
      // 
      // buttonAlsStandard
      // 
      this.buttonAlsStandard.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.buttonAlsStandard.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
      this.buttonAlsStandard.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.buttonAlsStandard.Location = new System.Drawing.Point(9, 624);
      this.buttonAlsStandard.Name = "buttonAlsStandard";
      this.buttonAlsStandard.Size = new System.Drawing.Size(200, 25);
      this.buttonAlsStandard.TabIndex = 2;
      this.buttonAlsStandard.Text = "Als Standard speichern";
      this.buttonAlsStandard.UseVisualStyleBackColor = true;
      this.buttonAlsStandard.Click += new System.EventHandler(this.buttonAlsStandard_Click);
      // 
      // frmBypassMitBildAuswahl
      // 
      this.AcceptButton = this.buttonÜbernehmen;
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.CancelButton = this.buttonAbbrechen;
      this.ClientSize = new System.Drawing.Size(1149, 655);
      this.Controls.Add(this.groupBoxKlappe);
      this.Controls.Add(this.groupBoxBypasstyp);
      this.Controls.Add(this.groupBoxPosition);
      this.Controls.Add(this.groupBoxAntrieb);
      this.Controls.Add(this.groupBoxBild);
      this.Controls.Add(this.buttonAlsStandard);
      this.Controls.Add(this.buttonAbbrechen);
      this.Controls.Add(this.buttonÜbernehmen);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "frmBypassMitBildAuswahl";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Bypass festlegen";
      this.groupBoxBild.ResumeLayout(false);
      this.groupBoxBypasstyp.ResumeLayout(false);
      this.groupBoxBypasstyp.PerformLayout();
      this.panelBypassBreite.ResumeLayout(false);
      this.panelBypassBreite.PerformLayout();
      this.panelBypass.ResumeLayout(false);
      this.panelBypass.PerformLayout();
      this.groupBoxPosition.ResumeLayout(false);
      this.groupBoxAntrieb.ResumeLayout(false);
      this.groupBoxAntrieb.PerformLayout();
      this.groupBoxKlappe.ResumeLayout(false);
      this.groupBoxKlappe.PerformLayout();
      this.panelMaterial.ResumeLayout(false);
      this.panelMaterial.PerformLayout();
      this.panelKlappe.ResumeLayout(false);
      this.panelKlappe.PerformLayout();
      this.ResumeLayout(false);
    }

    private System.Windows.Forms.Button buttonÜbernehmen;
    private System.Windows.Forms.Button buttonAbbrechen;
    private System.Windows.Forms.GroupBox groupBoxBild;
    private TauscherBildControl tauscherBildControl;
    private System.Windows.Forms.GroupBox groupBoxBypasstyp;
    private System.Windows.Forms.GroupBox groupBoxAntrieb;
    /// <summary>
    /// Tile list and selection of this container are set only by
    /// AktualisiereAntriebsPositionsContainer; its selection event is handled while advised.
    /// </summary>
    private BypassItemContainer bypassItemsAntriebsposition;
    private System.Windows.Forms.Label lblAntriebswelle;
    private System.Windows.Forms.Label lblAntriebsposition;
    private System.Windows.Forms.GroupBox groupBoxPosition;
    private System.Windows.Forms.Label lblBypassBreite;
    private System.Windows.Forms.RadioButton radioButtonOhneBypassBlech;
    private System.Windows.Forms.RadioButton radioButtonMitBypass;
    private System.Windows.Forms.RadioButton radioButtonOhneBypass;
    private System.Windows.Forms.RadioButton radioButtonD16_100mm;
    private System.Windows.Forms.RadioButton radioButtonQ12_150mm;
    private System.Windows.Forms.RadioButton radioButtonQ12_100mm;
    private System.Windows.Forms.RadioButton radioButtonQ12_60mm;
    private System.Windows.Forms.Panel panelBypassBreite;
    private System.Windows.Forms.Label lblMillimeter;
    /// <summary>
    /// Its limits are overwritten on every refresh from the chosen range, and its rounding runs
    /// through the ExtendedInputValidation handler.
    /// </summary>
    private NumberInputTextBox inpBypassLänge;
    private System.Windows.Forms.RadioButton radioButtonBreiteAutomatisch;
    private System.Windows.Forms.RadioButton radioButtonBreiteManuell;
    private System.Windows.Forms.Panel panelBypass;
    /// <summary>
    /// Holds the position tiles built by HoleBypassPositionsBeschreibungen; replacing its list
    /// happens only while the handlers are detached.
    /// </summary>
    private BypassItemContainer bypassItemsBypassPosition;
    private System.Windows.Forms.GroupBox groupBoxKlappe;
    private System.Windows.Forms.Panel panelMaterial;
    private System.Windows.Forms.RadioButton radioButtonAlu;
    private System.Windows.Forms.RadioButton radioButtonEdelstahl14571;
    private System.Windows.Forms.RadioButton radioButtonEdelstahl14301;
    private System.Windows.Forms.RadioButton radioButtonAluSilikonverdichtet;
    private System.Windows.Forms.RadioButton radioButtonAluBeschichtet;
    private System.Windows.Forms.Panel panelKlappe;
    private System.Windows.Forms.RadioButton radioButtonMitKlappe;
    private System.Windows.Forms.RadioButton radioButtonOhneKlappe;
    private System.Windows.Forms.Label lblMaterial;
    private System.Windows.Forms.Button buttonAlsStandard;

    #endregion
  }
}
