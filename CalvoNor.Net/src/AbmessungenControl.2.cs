/*
 * Shows the computed main dimensions of a plate heat exchanger as a column of read-only length
 * fields, each with its label. The constructor fixes the row order in m_Reihenfolge and sets the
 * display options. AktualisiereAbmessungen then fills every field from PlattentauscherUtilities,
 * or clears them when there is no solution, and switches some rows on or off by housing type and
 * bypass options. LayoutControls restacks the rows each time so hidden rows leave no gap.
 */
#region Using

using System.ComponentModel;
using System.Windows.Forms;
using rekplus.Net;

#endregion

namespace CalvoNor.Net {
  internal class AbmessungenControl : UserControl {
    #region Fields (14) 

    /// <summary>
    /// Fixed top-to-bottom row order used by LayoutControls; each entry's name after the "txt"
    /// prefix must match a label named "lbl" plus the same suffix.
    /// </summary>
    private readonly NumberOutputTextBox[] m_Reihenfolge;
    private IContainer components;
    private NumberOutputTextBox txtAktiveBreite;
    private NumberOutputTextBox txtTauscherbreite;
    private NumberOutputTextBox txtBypassMass;
    private NumberOutputTextBox txtFlanschbreite;
    private NumberOutputTextBox txtPlattenabstandS2;
    private NumberOutputTextBox txtPlattenabstandS1;
    private NumberOutputTextBox txtBaulänge;
    private NumberOutputTextBox txtDiagonale;
    private NumberOutputTextBox txtHöheA2;
    private NumberOutputTextBox txtBreiteB;

    private NumberOutputTextBox txtLänge;
    private Label lblBypassMass;
    private Label lblAktiveBreite;
    private Label lblTauscherbreite;
    private Label lblLänge;
    private Label lblFlanschbreite;
    private Label lblBreiteB;
    private Label lblPlattenabstandS2;
    private Label lblPlattenabstandS1;

    private Label lblHöheA2;
    private Label lblBaulänge;

    private Label lblDiagonale;
    #endregion Fields 

    #region Constructors (1) 

    public AbmessungenControl() {
      InitializeComponent();

      // Built after InitializeComponent because the designer creates the text boxes this array
      // refers to.
      m_Reihenfolge = new[] {
                              txtLänge,
                              txtHöheA2,
                              txtBreiteB,
                              txtDiagonale,
                              txtBaulänge,
                              txtPlattenabstandS1,
                              txtPlattenabstandS2,
                              txtFlanschbreite,
                              txtBypassMass,
                              txtAktiveBreite,
                              txtTauscherbreite
                            };

      // Every row shows a length, so each box formats its value as a length and adds the unit
      // text.
      foreach (var numberOutputTextBox in m_Reihenfolge) {
        numberOutputTextBox.PhysicalQuantityType = PhysicalQuantityType.Length;
        numberOutputTextBox.AppendUnit = true;
      }

      // The two plate spacing values get one more decimal place than the other dimensions.
      txtPlattenabstandS1.ExtraPrecision = 1;
      txtPlattenabstandS2.ExtraPrecision = 1;

      LayoutControls();
    }
    #endregion Constructors 

    #region Methods (4) 

    // Public Methods (1) 

    public void AktualisiereAbmessungen(HE verwendeterTauscher) {
      // Without a solution there are no dimensions to fetch, so the else branch only clears the
      // values.
      if (verwendeterTauscher.HatLösung) {
        var lösung = verwendeterTauscher.Lösung;
        // A flange-mounted housing has no diagonal or overall length, so those two rows are hidden
        // for it.
        var anflanschtyp = verwendeterTauscher.Gehäusetyp ==
                           PlattentauscherTypen.Gehäusetyp.Anflanschtyp;

        txtLänge.Value = PlattentauscherUtilities.HoleA1(verwendeterTauscher, lösung);
        // A1
        txtHöheA2.Value = PlattentauscherUtilities.HoleA2(verwendeterTauscher, lösung);
        // A2
        txtBreiteB.Value = PlattentauscherUtilities.HoleBreite(verwendeterTauscher, lösung);
        // B
        txtDiagonale.Value = PlattentauscherUtilities.HoleDiagonale(verwendeterTauscher,
                                                                    lösung);
        txtDiagonale.Visible = !anflanschtyp;
        lblDiagonale.Visible = !anflanschtyp;
        // D
        txtBaulänge.Value = PlattentauscherUtilities.HoleBaulänge(verwendeterTauscher,
                                                                  lösung);
        txtBaulänge.Visible = !anflanschtyp;
        lblBaulänge.Visible = !anflanschtyp;
        txtPlattenabstandS1.Value = PlattentauscherUtilities.HolePlattenAbstandS1(
          verwendeterTauscher, lösung);
        txtPlattenabstandS2.Value = PlattentauscherUtilities.HolePlattenAbstandS2(
          verwendeterTauscher, lösung);
        txtFlanschbreite.Value = PlattentauscherUtilities.HoleFlanschBreite(
          verwendeterTauscher, lösung);
        // Bypass
        txtBypassMass.Value = PlattentauscherUtilities.HoleBypass(verwendeterTauscher,
                                                                  lösung);
        // The bypass row appears only for exchangers with a bypass, though its value is fetched in
        // every case.
        txtBypassMass.Visible = verwendeterTauscher.MitBypass;
        lblBypassMass.Visible = verwendeterTauscher.MitBypass;
        txtAktiveBreite.Value = PlattentauscherUtilities.HoleAktiveBreite(verwendeterTauscher,
                                                                          lösung);
        txtTauscherbreite.Value = PlattentauscherUtilities.HoleTauscherBreite(verwendeterTauscher,
                                                                              lösung);
        // Unlike the other toggles, this one reads a flag on the solution rather than on the
        // exchanger.
        txtTauscherbreite.Visible = lösung.BypassOhneBlech;
        lblTauscherbreite.Visible = lösung.BypassOhneBlech;
      } else {
        // Only the values are cleared; each row keeps the visibility set by the last update that
        // had a solution.
        txtLänge.Value = null;
        txtBreiteB.Value = null;
        txtHöheA2.Value = null;
        txtDiagonale.Value = null;
        txtBaulänge.Value = null;
        txtPlattenabstandS1.Value = null;
        txtPlattenabstandS2.Value = null;
        txtFlanschbreite.Value = null;
        txtBypassMass.Value = null;
        txtTauscherbreite.Value = null;
        txtAktiveBreite.Value = null;
      }
      // Runs after the visibility changes above so the rows close up around any hidden ones.
      LayoutControls();
    }

    private void LayoutControls() {
      // Rows start at y = 1 and step 24 pixels per visible row, before DPI scaling; with Diagonale
      // and Baulänge hidden, Länge, Höhe and Breite sit at 1, 25 and 49, and S1 moves up to 73.
      var y = 1;
      var inc = 24;
      foreach (var txt in m_Reihenfolge) {
        var visible = txt.Visible;

        if (visible) {
          txt.Top = UIUtilities.GetScaledY(y);
          // Derives the label from the box name, so "txtLänge" gives "lblLänge"; if no label has
          // that name the lookup returns null and the next line throws.
          var lbl = (Label) Controls["lbl" + txt.Name.Substring(3)];
          // The label sits one pixel lower than its box, which lines up the text baselines.
          lbl.Top = UIUtilities.GetScaledY(y + 1);
          y += inc;
        }
      }
    }
    // Protected Methods (1) 

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    protected override void OnVisibleChanged(System.EventArgs e) {
      base.OnVisibleChanged(e);
      // Rows report their own visibility only while the panel is shown, so restack on showing.
      if (Visible) {
        LayoutControls();
      }
    }
    #endregion Methods 

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.lblBypassMass = new System.Windows.Forms.Label();
      this.lblAktiveBreite = new System.Windows.Forms.Label();
      this.lblTauscherbreite = new System.Windows.Forms.Label();
      this.lblLänge = new System.Windows.Forms.Label();
      this.lblFlanschbreite = new System.Windows.Forms.Label();
      this.lblBreiteB = new System.Windows.Forms.Label();
      this.lblPlattenabstandS2 = new System.Windows.Forms.Label();
      this.lblPlattenabstandS1 = new System.Windows.Forms.Label();
      this.lblHöheA2 = new System.Windows.Forms.Label();
      this.lblBaulänge = new System.Windows.Forms.Label();
      this.lblDiagonale = new System.Windows.Forms.Label();
      this.txtAktiveBreite = new CalvoNor.Net.NumberOutputTextBox();
      this.txtTauscherbreite = new CalvoNor.Net.NumberOutputTextBox();
      this.txtBypassMass = new CalvoNor.Net.NumberOutputTextBox();
      this.txtFlanschbreite = new CalvoNor.Net.NumberOutputTextBox();
      this.txtPlattenabstandS2 = new CalvoNor.Net.NumberOutputTextBox();
      this.txtPlattenabstandS1 = new CalvoNor.Net.NumberOutputTextBox();
      this.txtBaulänge = new CalvoNor.Net.NumberOutputTextBox();
      this.txtDiagonale = new CalvoNor.Net.NumberOutputTextBox();
      this.txtHöheA2 = new CalvoNor.Net.NumberOutputTextBox();
      this.txtBreiteB = new CalvoNor.Net.NumberOutputTextBox();
      this.txtLänge = new CalvoNor.Net.NumberOutputTextBox();
      this.SuspendLayout();
      // 
      // lblBypassMass
      // 
      this.lblBypassMass.AutoEllipsis = true;
      this.lblBypassMass.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
      this.lblBypassMass.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.lblBypassMass.Location = new System.Drawing.Point(0, 193);
      this.lblBypassMass.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
      this.lblBypassMass.Name = "lblBypassMass";
      this.lblBypassMass.Size = new System.Drawing.Size(130, 16);
      this.lblBypassMass.TabIndex = 37;
      this.lblBypassMass.Text = "Bypass:";
      // 
      // lblAktiveBreite
      // 
      this.lblAktiveBreite.AutoEllipsis = true;
      this.lblAktiveBreite.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
      this.lblAktiveBreite.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.lblAktiveBreite.Location = new System.Drawing.Point(0, 217);
      this.lblAktiveBreite.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
      this.lblAktiveBreite.Name = "lblAktiveBreite";
      this.lblAktiveBreite.Size = new System.Drawing.Size(130, 16);
      this.lblAktiveBreite.TabIndex = 36;
      this.lblAktiveBreite.Text = "Aktive Breite";
      // 
      // lblTauscherbreite
      // 
      this.lblTauscherbreite.AutoEllipsis = true;
      this.lblTauscherbreite.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
      this.lblTauscherbreite.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.lblTauscherbreite.Location = new System.Drawing.Point(0, 240);
      this.lblTauscherbreite.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
      this.lblTauscherbreite.Name = "lblTauscherbreite";
      this.lblTauscherbreite.Size = new System.Drawing.Size(130, 16);
      this.lblTauscherbreite.TabIndex = 35;
      this.lblTauscherbreite.Text = "Tauscherbreite (T):";
      // 
      // lblLänge
      // 
      this.lblLänge.AutoEllipsis = true;
      this.lblLänge.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
      this.lblLänge.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.lblLänge.Location = new System.Drawing.Point(0, 0);
      this.lblLänge.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
      this.lblLänge.Name = "lblLänge";
      this.lblLänge.Size = new System.Drawing.Size(130, 16);
      this.lblLänge.TabIndex = 27;
      this.lblLänge.Text = "Länge (A1):";
      // 
      // lblFlanschbreite
      // 
      this.lblFlanschbreite.AutoEllipsis = true;
      this.lblFlanschbreite.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
      this.lblFlanschbreite.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.lblFlanschbreite.Location = new System.Drawing.Point(0, 169);
      this.lblFlanschbreite.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
      this.lblFlanschbreite.Name = "lblFlanschbreite";
      this.lblFlanschbreite.Size = new System.Drawing.Size(130, 16);
      this.lblFlanschbreite.TabIndex = 34;
      this.lblFlanschbreite.Text = "Rahmenbreite (E):";
      // 
      // lblBreiteB
      // 
      this.lblBreiteB.AutoEllipsis = true;
      this.lblBreiteB.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
      this.lblBreiteB.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.lblBreiteB.Location = new System.Drawing.Point(0, 44);
      this.lblBreiteB.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
      this.lblBreiteB.Name = "lblBreiteB";
      this.lblBreiteB.Size = new System.Drawing.Size(130, 16);
      this.lblBreiteB.TabIndex = 28;
      this.lblBreiteB.Text = "Breite (B):";
      // 
      // lblPlattenabstandS2
      // 
      this.lblPlattenabstandS2.AutoEllipsis = true;
      this.lblPlattenabstandS2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
      this.lblPlattenabstandS2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.lblPlattenabstandS2.Location = new System.Drawing.Point(0, 145);
      this.lblPlattenabstandS2.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
      this.lblPlattenabstandS2.Name = "lblPlattenabstandS2";
      this.lblPlattenabstandS2.Size = new System.Drawing.Size(130, 16);
      this.lblPlattenabstandS2.TabIndex = 32;
      this.lblPlattenabstandS2.Text = "Plattenabstand (S2):";
      // 
      // lblPlattenabstandS1
      // 
      this.lblPlattenabstandS1.AutoEllipsis = true;
      this.lblPlattenabstandS1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
      this.lblPlattenabstandS1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.lblPlattenabstandS1.Location = new System.Drawing.Point(0, 121);
      this.lblPlattenabstandS1.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
      this.lblPlattenabstandS1.Name = "lblPlattenabstandS1";
      this.lblPlattenabstandS1.Size = new System.Drawing.Size(130, 16);
      this.lblPlattenabstandS1.TabIndex = 33;
      this.lblPlattenabstandS1.Text = "Plattenabstand (S1):";
      // 
      // lblHöheA2
      // 
      this.lblHöheA2.AutoEllipsis = true;
      this.lblHöheA2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
      this.lblHöheA2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.lblHöheA2.Location = new System.Drawing.Point(-1, 28);
      this.lblHöheA2.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
      this.lblHöheA2.Name = "lblHöheA2";
      this.lblHöheA2.Size = new System.Drawing.Size(130, 16);
      this.lblHöheA2.TabIndex = 29;
      this.lblHöheA2.Text = "Höhe (A2):";
      // 
      // lblBaulänge
      // 
      this.lblBaulänge.AutoEllipsis = true;
      this.lblBaulänge.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
      this.lblBaulänge.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.lblBaulänge.Location = new System.Drawing.Point(0, 97);
      this.lblBaulänge.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
      this.lblBaulänge.Name = "lblBaulänge";
      this.lblBaulänge.Size = new System.Drawing.Size(130, 16);
      this.lblBaulänge.TabIndex = 31;
      this.lblBaulänge.Text = "Baulänge (L):";
      // 
      // lblDiagonale
      // 
      this.lblDiagonale.AutoEllipsis = true;
      this.lblDiagonale.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
      this.lblDiagonale.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.lblDiagonale.Location = new System.Drawing.Point(0, 72);
      this.lblDiagonale.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
      this.lblDiagonale.Name = "lblDiagonale";
      this.lblDiagonale.Size = new System.Drawing.Size(130, 16);
      this.lblDiagonale.TabIndex = 30;
      this.lblDiagonale.Text = "Diagonale (D):";
      // 
      // txtAktiveBreite
      // 
      this.txtAktiveBreite.BackColor = System.Drawing.SystemColors.Control;
      this.txtAktiveBreite.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
      this.txtAktiveBreite.Location = new System.Drawing.Point(132, 217);
      this.txtAktiveBreite.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.txtAktiveBreite.Name = "txtAktiveBreite";
      this.txtAktiveBreite.ReadOnly = true;
      this.txtAktiveBreite.Size = new System.Drawing.Size(69, 22);
      this.txtAktiveBreite.TabIndex = 38;
      this.txtAktiveBreite.TabStop = false;
      this.txtAktiveBreite.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // txtTauscherbreite
      // 
      this.txtTauscherbreite.BackColor = System.Drawing.SystemColors.Control;
      this.txtTauscherbreite.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
      this.txtTauscherbreite.Location = new System.Drawing.Point(131, 240);
      this.txtTauscherbreite.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.txtTauscherbreite.Name = "txtTauscherbreite";
      this.txtTauscherbreite.ReadOnly = true;
      this.txtTauscherbreite.Size = new System.Drawing.Size(69, 22);
      this.txtTauscherbreite.TabIndex = 42;
      this.txtTauscherbreite.TabStop = false;
      this.txtTauscherbreite.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // txtBypassMass
      // 
      this.txtBypassMass.BackColor = System.Drawing.SystemColors.Control;
      this.txtBypassMass.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
      this.txtBypassMass.Location = new System.Drawing.Point(132, 193);
      this.txtBypassMass.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.txtBypassMass.Name = "txtBypassMass";
      this.txtBypassMass.ReadOnly = true;
      this.txtBypassMass.Size = new System.Drawing.Size(69, 22);
      this.txtBypassMass.TabIndex = 43;
      this.txtBypassMass.TabStop = false;
      this.txtBypassMass.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // txtFlanschbreite
      // 
      this.txtFlanschbreite.BackColor = System.Drawing.SystemColors.Control;
      this.txtFlanschbreite.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
      this.txtFlanschbreite.Location = new System.Drawing.Point(131, 169);
      this.txtFlanschbreite.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.txtFlanschbreite.Name = "txtFlanschbreite";
      this.txtFlanschbreite.ReadOnly = true;
      this.txtFlanschbreite.Size = new System.Drawing.Size(69, 22);
      this.txtFlanschbreite.TabIndex = 41;
      this.txtFlanschbreite.TabStop = false;
      this.txtFlanschbreite.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // txtPlattenabstandS2
      // 
      this.txtPlattenabstandS2.BackColor = System.Drawing.SystemColors.Control;
      this.txtPlattenabstandS2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
      this.txtPlattenabstandS2.Location = new System.Drawing.Point(131, 145);
      this.txtPlattenabstandS2.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.txtPlattenabstandS2.Name = "txtPlattenabstandS2";
      this.txtPlattenabstandS2.ReadOnly = true;
      this.txtPlattenabstandS2.Size = new System.Drawing.Size(69, 22);
      this.txtPlattenabstandS2.TabIndex = 39;
      this.txtPlattenabstandS2.TabStop = false;
      this.txtPlattenabstandS2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // txtPlattenabstandS1
      // 
      this.txtPlattenabstandS1.BackColor = System.Drawing.SystemColors.Control;
      this.txtPlattenabstandS1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
      this.txtPlattenabstandS1.Location = new System.Drawing.Point(131, 121);
      this.txtPlattenabstandS1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.txtPlattenabstandS1.Name = "txtPlattenabstandS1";
      this.txtPlattenabstandS1.ReadOnly = true;
      this.txtPlattenabstandS1.Size = new System.Drawing.Size(69, 22);
      this.txtPlattenabstandS1.TabIndex = 40;
      this.txtPlattenabstandS1.TabStop = false;
      this.txtPlattenabstandS1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // txtBaulänge
      // 
      this.txtBaulänge.BackColor = System.Drawing.SystemColors.Control;
      this.txtBaulänge.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
      this.txtBaulänge.Location = new System.Drawing.Point(131, 97);
      this.txtBaulänge.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.txtBaulänge.Name = "txtBaulänge";
      this.txtBaulänge.ReadOnly = true;
      this.txtBaulänge.Size = new System.Drawing.Size(69, 22);
      this.txtBaulänge.TabIndex = 47;
      this.txtBaulänge.TabStop = false;
      this.txtBaulänge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // txtDiagonale
      // 
      this.txtDiagonale.BackColor = System.Drawing.SystemColors.Control;
      this.txtDiagonale.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
      this.txtDiagonale.Location = new System.Drawing.Point(131, 72);
      this.txtDiagonale.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.txtDiagonale.Name = "txtDiagonale";
      this.txtDiagonale.ReadOnly = true;
      this.txtDiagonale.Size = new System.Drawing.Size(69, 22);
      this.txtDiagonale.TabIndex = 48;
      this.txtDiagonale.TabStop = false;
      this.txtDiagonale.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // txtHöheA2
      // 
      this.txtHöheA2.BackColor = System.Drawing.SystemColors.Control;
      this.txtHöheA2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
      this.txtHöheA2.Location = new System.Drawing.Point(131, 28);
      this.txtHöheA2.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.txtHöheA2.Name = "txtHöheA2";
      this.txtHöheA2.ReadOnly = true;
      this.txtHöheA2.Size = new System.Drawing.Size(69, 22);
      this.txtHöheA2.TabIndex = 46;
      this.txtHöheA2.TabStop = false;
      this.txtHöheA2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // txtBreiteB
      // 
      this.txtBreiteB.BackColor = System.Drawing.SystemColors.Control;
      this.txtBreiteB.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
      this.txtBreiteB.Location = new System.Drawing.Point(131, 44);
      this.txtBreiteB.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.txtBreiteB.Name = "txtBreiteB";
      this.txtBreiteB.ReadOnly = true;
      this.txtBreiteB.Size = new System.Drawing.Size(69, 22);
      this.txtBreiteB.TabIndex = 44;
      this.txtBreiteB.TabStop = false;
      this.txtBreiteB.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // txtLänge
      // 
      this.txtLänge.BackColor = System.Drawing.SystemColors.Control;
      this.txtLänge.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
      this.txtLänge.Location = new System.Drawing.Point(131, 0);
      this.txtLänge.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.txtLänge.Name = "txtLänge";
      this.txtLänge.ReadOnly = true;
      this.txtLänge.Size = new System.Drawing.Size(69, 22);
      this.txtLänge.TabIndex = 45;
      this.txtLänge.TabStop = false;
      this.txtLänge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // AbmessungenControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.Controls.Add(this.txtAktiveBreite);
      this.Controls.Add(this.txtTauscherbreite);
      this.Controls.Add(this.txtBypassMass);
      this.Controls.Add(this.txtFlanschbreite);
      this.Controls.Add(this.txtPlattenabstandS2);
      this.Controls.Add(this.txtPlattenabstandS1);
      this.Controls.Add(this.txtBaulänge);
      this.Controls.Add(this.txtDiagonale);
      this.Controls.Add(this.txtHöheA2);
      this.Controls.Add(this.txtBreiteB);
      this.Controls.Add(this.txtLänge);
      this.Controls.Add(this.lblBypassMass);
      this.Controls.Add(this.lblAktiveBreite);
      this.Controls.Add(this.lblTauscherbreite);
      this.Controls.Add(this.lblLänge);
      this.Controls.Add(this.lblFlanschbreite);
      this.Controls.Add(this.lblBreiteB);
      this.Controls.Add(this.lblPlattenabstandS2);
      this.Controls.Add(this.lblPlattenabstandS1);
      this.Controls.Add(this.lblHöheA2);
      this.Controls.Add(this.lblBaulänge);
      this.Controls.Add(this.lblDiagonale);
      this.Name = "AbmessungenControl";
      this.Size = new System.Drawing.Size(204, 283);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion
  }
}
