/*
 * Dialog that binds each TextBox on the form to a public field of a ProjektDaten object by
 * reflection, using the TextBox's Tag as the field name. The constructor first copies the field
 * values into the boxes, and only then subscribes TextBox_TextChanged, which writes every edit
 * straight into the same object; there is nothing to undo when the dialog closes. Label and button
 * captions come from UiCustomization for the current language's two-letter code.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace CalvoNor.Net
{
    #region Maske für das Datenformular des Projekts (z.B. Benutzerdefinitionen)
    internal partial class frmBratalorProjektDaten : Form
    {
        //Verweis auf die Projektdaten im Dokument(stellt Kundenname und Bemerkungstext zur Verfügung)
        private readonly ProjektDaten m_ProjektDaten;

        /// <summary>
        /// Standardkonstruktor --> für Designer
        /// </summary>
        public frmBratalorProjektDaten()
            : this(new ProjektDaten())
        {
        }

        public frmBratalorProjektDaten(ProjektDaten projektDaten)
        {
            InitializeComponent();
            this.m_ProjektDaten = projektDaten;

            //Feldinhalte vorhandener Daten laden
            foreach (var c in this.Controls)
            {
                TextBox txtBox = c as TextBox;
                if (txtBox != null)
                    txtBox.Text = (string)typeof(ProjektDaten).GetField((string)txtBox.Tag).GetValue(this.m_ProjektDaten);
            }

            TextÄnderungenRegistrieren(true);

            ApplyTexts();
        }

        private void TextÄnderungenRegistrieren(bool anmelden)
        {
            foreach (var c in Controls)
            {
                TextBox txtBox = c as TextBox;
                if (txtBox != null)
                {
                    if (anmelden)
                        txtBox.TextChanged += TextBox_TextChanged;
                    else
                        txtBox.TextChanged -= TextBox_TextChanged;
                }
            }
        }

        /// <summary>
        /// Änderungen im Dokument hail übergeben
        /// </summary>

        private void TextBox_TextChanged(object sender, System.EventArgs e)
        {
            TextBox txtBox = (TextBox)sender;
            // Writes into the shared data object immediately, on every text change.
            typeof(ProjektDaten).GetField((string)txtBox.Tag).SetValue(this.m_ProjektDaten, txtBox.Text);
        }

        private void ApplyTexts()
        {
            // Label and button texts are looked up by control name, e.g.
            // "Bratalor.InputMask.ProjectDetails.lblCustomerName". Renaming a control changes its
            // key.
            foreach (var item in this.Controls.OfType<Control>())
            {
                // Only labels and buttons get new captions; TextBox contents are left as loaded.
                var lbl = item as Label;
                if (lbl != null)
                    lbl.Text = GetPrjMaskText(item.Name);
                var button = item as Button;
                if (button != null)
                    button.Text = GetPrjMaskText(item.Name);
            }
        }

        private string GetPrjMaskText(string controlName)
        {
            return UiCustomization.Instance.GetText(TextService.Instance.CurrentLanguage.TwoLetterIsoCode, "Bratalor.InputMask.ProjectDetails." + controlName);
        }
    }
    #endregion
}
