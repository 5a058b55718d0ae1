/*
 * Shows the dimensions of a heat exchanger's solution as read-only length fields, hides rows that
 * do not apply, and stacks the visible rows without gaps. The constructor sets up the fields and
 * lays them out. AktualisiereAbmessungen fills or clears the values and sets visibility, then runs
 * the layout again.
 */
using System.Windows.Forms;

namespace CalvoNor.Net
{
  internal partial class AbmessungenControl : UserControl
  {
    /// <summary>
    /// Fixes the top-to-bottom order of the rows. LayoutControls walks this array, so a new field
    /// must be added here to be positioned.
    /// </summary>
    private readonly NumberOutputTextBox[] m_Reihenfolge;

    public AbmessungenControl()
    {
      InitializeComponent();

      m_Reihenfolge = new NumberOutputTextBox[]
      {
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
        txtTauscherbreite,
        txtTauscherbreiteC
      };

      // Every field shows a length with its unit appended.
      foreach (NumberOutputTextBox c in m_Reihenfolge)
      {
        c.PhysicalQuantityType = PhysicalQuantityType.Length;
        c.AppendUnit = true;
      }

      // höher aufgelöst für Halbe
      txtPlattenabstandS1.ExtraPrecision = 1;
      txtPlattenabstandS2.ExtraPrecision = 1;

      LayoutControls();
    }

    /// <summary>
    /// Fills every field from the solution's calculated values. If there is no solution, it clears
    /// the fields instead.
    /// </summary>
    public void AktualisiereAbmessungen(HE verwendeterTauscher)
    {
      if (verwendeterTauscher.HatLösung)
      {
        Lösung l = verwendeterTauscher.Lösung;

        // For the flange-mounted housing type, the diagonal and overall length rows are hidden.
        bool anflanschtyp = verwendeterTauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Anflanschtyp;

        txtLänge.Value = PlattentauscherUtilities.HoleA1(verwendeterTauscher, l);
        txtHöheA2.Value = PlattentauscherUtilities.HoleA2(verwendeterTauscher, l);
        txtBreiteB.Value = PlattentauscherUtilities.HoleBreite(verwendeterTauscher, l);

        txtDiagonale.Value = PlattentauscherUtilities.HoleDiagonale(verwendeterTauscher, l);
        txtDiagonale.Visible = !anflanschtyp;
        lblDiagonale.Visible = !anflanschtyp;

        txtBaulänge.Value = PlattentauscherUtilities.HoleBaulänge(verwendeterTauscher, l);
        txtBaulänge.Visible = !anflanschtyp;
        lblBaulänge.Visible = !anflanschtyp;

        txtPlattenabstandS1.Value = PlattentauscherUtilities.HolePlattenAbstandS1(verwendeterTauscher, l);
        txtPlattenabstandS2.Value = PlattentauscherUtilities.HolePlattenAbstandS2(verwendeterTauscher, l);

        txtFlanschbreite.Value = PlattentauscherUtilities.HoleFlanschBreite(verwendeterTauscher, l);

        txtBypassMass.Value = PlattentauscherUtilities.HoleBypass(verwendeterTauscher, l);
        txtBypassMass.Visible = verwendeterTauscher.MitBypass;
        lblBypassMass.Visible = verwendeterTauscher.MitBypass;

        txtAktiveBreite.Value = PlattentauscherUtilities.HoleAktiveBreite(verwendeterTauscher, l);

        // Only the T and C widths decide visibility by nullness; an absent value hides both the
        // label and the field.
        double? t = PlattentauscherUtilities.HoleTauscherBreiteT(verwendeterTauscher, l);
        txtTauscherbreite.Value = t;
        txtTauscherbreite.Visible = t != null;
        lblTauscherbreite.Visible = t != null;

        double? c = PlattentauscherUtilities.HoleTauscherBreiteC(verwendeterTauscher, l);
        txtTauscherbreiteC.Value = c;
        txtTauscherbreiteC.Visible = c != null;
        lblTauscherbreiteC.Visible = c != null;
      }
      else
      {
        // Visibility is not touched here, so rows hidden for the previous exchanger stay hidden
        // while their values are cleared.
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
        txtTauscherbreiteC.Value = null;
        txtAktiveBreite.Value = null;
      }

      // Visibility may have changed, so the visible rows are stacked again.
      LayoutControls();
    }

    private void LayoutControls()
    {
      // Each visible row moves down 24 units: rows land at 1, 25, 49 and so on, before scaling.
      // Hidden rows take no space.
      int linie = 1;
      const int abstandZeilen = 24;
      foreach (System.Windows.Forms.TextBox t in m_Reihenfolge)
      {
        bool sichtbar = t.Visible;
        if (sichtbar)
        {
          t.Top = UIUtilities.GetScaledY(linie);
          // Finds the label by swapping the "txt" prefix for "lbl". Every field needs a label
          // named this way, or lbl is null and the next line throws.
          Label lbl = (Label)Controls["lbl" + t.Name.Substring(3)];
          lbl.Top = UIUtilities.GetScaledY(linie + 1);
          linie += abstandZeilen;
        }
      }
    }
  }
}
