/*
 * Builds the secondary dimension rows of a heat exchanger at run time, as one label and one
 * read-only length box per letter code. Initialize picks one of two letter sets by the softcool
 * flag and creates the controls. It must run before any other method, because those methods loop
 * over m_Reihenfolge and fail while it is null. AktualisiereAbmessungen fills or clears the boxes,
 * hides the bypass-related rows, and restacks the visible rows. HoleNebenMasseFürAusdruck then
 * reads the visible rows back as text.
 */
#region Using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using rekplus.Net;

#endregion

namespace CalvoNor.Net {
  internal class NebenmasseControl : UserControl, ILanguageInvariantControlsSupport {
    #region Fields (2) 

    private IContainer components;
    /// <summary>
    /// Letter codes in display order; they name the controls as "lbl" plus the letter and "txt"
    /// plus the letter. The field stays null until Initialize runs.
    /// </summary>
    private string[] m_Reihenfolge;
    /// <summary>
    /// Chooses which update routine AktualisiereAbmessungen uses; it must match the letter set,
    /// because each routine looks up its own letters.
    /// </summary>
    private bool m_IstSoftcool;
    #endregion Fields 

    #region Constructors (1) 

    public NebenmasseControl() {
      InitializeComponent();
    }
    #endregion Constructors 

    #region Methods (8) 

    // Public Methods (6) 

    public List<string> GetExcludedControls() {
      // Returns the names of the generated labels, such as "lblC", and an empty list before
      // Initialize.
      var excludedControls = new List<string>();

      if (m_Reihenfolge != null) {
        foreach (var land in m_Reihenfolge) {
          excludedControls.Add("lbl" + land);
        }
      }

      return excludedControls;
    }

    public void Initialize(bool istSoftcool) {
      m_IstSoftcool = istSoftcool;

      if (istSoftcool) {
        m_Reihenfolge = new[] {
                                "C",
                                "F",
                                "G",
                                "H",
                                "K",
                                };
      } else {
        m_Reihenfolge = new[] {
                                "F",
                                "M",
                                "N",
                                "O",
                                "P",
                              };
      }

      // Each call adds a new set of controls to Controls.
      ErzeugeControls();
    }

    public List<String> HoleNebenMasseFürAusdruck() {
      var ergebnis = new List<string>();

      foreach (var text in m_Reihenfolge) {
        var txt = HoleTextBox(text);
        var lbl = HoleLabel(text);

        // Visibility is taken from the label, which is toggled together with its box.
        if (lbl.Visible) {
          // Keeps only the text before the first space, so a shown "120 mm" becomes "C 120". An
          // empty box still yields one empty token, which gives "C ".
          var values = txt.Text.Split(' ');

          ergebnis.Add(text + " " + values[0]);
        }
      }

      return ergebnis;
    }

    // Private Methods (6) 

    private void ErzeugeControls() {
      foreach (var text in m_Reihenfolge) {
        // Labels and boxes all start at the same fixed spot; LayoutControls moves them into rows
        // afterwards.
        var lbl = new Label() {
                                AutoSize = true,
                                Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F),
                                ImeMode = ImeMode.NoControl,
                                Location = new System.Drawing.Point(0, 88),
                                Margin = new Padding(0, 0, 3, 0),
                                Name = "lbl" + text,
                                TabStop = false,
                                Text = text + ":"
                              };
        Controls.Add(lbl);

        // The box sits at x = 25, to the right of the short label "C:".
        var txt = new NumberOutputTextBox() {
                                              BackColor = System.Drawing.SystemColors.Control,
                                              Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F),
                                              Location = new System.Drawing.Point(25, 85),
                                              Name = "txt" + text,
                                              ReadOnly = true,
                                              Size = new System.Drawing.Size(69, 22),
                                              TabIndex = 47,
                                              TabStop = false,
                        PhysicalQuantityType = PhysicalQuantityType.Length,
                        AppendUnit = true
                                            };
        Controls.Add(txt);
      }
    }

    public void AktualisiereAbmessungen(HE verwendeterTauscher) {
      if (verwendeterTauscher.HatLösung) {
        if (m_IstSoftcool) {
          AktualisiereSoftcoolMasse(verwendeterTauscher);
        } else {
          AktualisiereNTypMasse(verwendeterTauscher);
        }

      } else {
        LöscheTextFelder();
      }

      LayoutControls();
    }

    private void AktualisiereSoftcoolMasse(HE verwendeterTauscher) {
      // G is shown only when there is a bypass that also has a flap.
      var istMitBypass = verwendeterTauscher.MitBypass && !verwendeterTauscher.BypassOhneKlappe;
      HoleTextBox("G").Visible = istMitBypass;
      HoleLabel("G").Visible = istMitBypass;

      HoleTextBox("C").Value = PlattentauscherUtilities.HoleSoftcoolMassC(
        verwendeterTauscher, true);
      HoleTextBox("F").Value = PlattentauscherUtilities.HoleSoftcoolMassF(
        verwendeterTauscher, true);

      // When G is hidden its value is not recomputed, so it keeps whatever it last held.
      if (istMitBypass) {
        HoleTextBox("G").Value = PlattentauscherUtilities.HoleSoftcoolMassG(
          verwendeterTauscher, true);
      }

      HoleTextBox("H").Value = PlattentauscherUtilities.HoleSoftcoolMassH(
        verwendeterTauscher, true);
      HoleTextBox("K").Value = PlattentauscherUtilities.HoleSoftcoolMassK(
        verwendeterTauscher, true);
    }

    private void AktualisiereNTypMasse(HE verwendeterTauscher) {
      HoleTextBox("F").Value = PlattentauscherUtilities.HoleNTypMassF(verwendeterTauscher,
                                                                      true);
      HoleTextBox("M").Value = PlattentauscherUtilities.HoleNTypMassM(verwendeterTauscher,
                                                                      true);
      HoleTextBox("N").Value = PlattentauscherUtilities.HoleNTypMassN(verwendeterTauscher,
                                                                      true);

      // O and P are computed only with a bypass; otherwise they keep old values but are hidden
      // just below.
      if (verwendeterTauscher.MitBypass) {
        HoleTextBox("O").Value = PlattentauscherUtilities.HoleNTypMassO(verwendeterTauscher,
                                                                        true);
        HoleTextBox("P").Value = PlattentauscherUtilities.HoleNTypMassP(verwendeterTauscher,
                                                                        true);
      }
      HoleTextBox("O").Visible = verwendeterTauscher.MitBypass;
      HoleLabel("O").Visible = verwendeterTauscher.MitBypass;
      HoleTextBox("P").Visible = verwendeterTauscher.MitBypass;
      HoleLabel("P").Visible = verwendeterTauscher.MitBypass;
    }

    /// <summary>
    /// Clears values only; visibility stays as the last update left it.
    /// </summary>
    private void LöscheTextFelder() {
      foreach (var land in m_Reihenfolge) {
        var txt = HoleTextBox(land);
        txt.Value = null;
      }
    }

    private void LayoutControls() {
      // Same stacking as elsewhere: start at 1, step 24 per visible row, label one pixel lower.
      // Softcool without bypass gives C 1, F 25, H 49, K 73.
      var y = 1;
      var inc = 24;
      foreach (var wert in m_Reihenfolge) {
        var txt = HoleTextBox(wert);
        var lbl = HoleLabel(wert);
        // Hidden rows are skipped, so they take no vertical space.
        var visible = txt.Visible;

        if (visible) {
          txt.Top = y;
          lbl.Top = y + 1;
          y += inc;
        }
      }
    }

    private Label HoleLabel(string name) {
      // Controls returns null for an unknown key, and casting null gives null, so a wrong letter
      // only fails when the caller uses the result.
      return (Label)Controls["lbl" + name];
    }

    private NumberOutputTextBox HoleTextBox(string name) {
      return (NumberOutputTextBox)Controls["txt" + name];
    }
    // Protected Methods (1) 

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    #endregion Methods 

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.SuspendLayout();
      // 
      // NebenmasseControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.Name = "NebenmasseControl";
      this.Size = new System.Drawing.Size(94, 213);
      this.ResumeLayout(false);
    }

    #endregion
  }
}
