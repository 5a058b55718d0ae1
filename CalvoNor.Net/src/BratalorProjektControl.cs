/*
 * Shows the project fields of a ProjektDaten object as a row of text boxes. Each box is bound both
 * ways to the public string field of that object named by the box's Tag. Reset must run before the
 * user types, because it supplies the object that TextBox_TextChanged writes into through
 * reflection. Labels and the button take their captions from UiCustomization for the current
 * language, and they are refreshed whenever TextService reports a language change. The Details
 * button opens a modal dialog on the same object and then raises ProjectDataChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Lang = System.Linq.Enumerable;

namespace CalvoNor.Net
{
    internal partial class BratalorProjektControl : UserControl, IProjectPanel, ILanguageInvariantControlsSupport
    {
        #region data

        private ProjektDaten m_ProjektDaten;

        private LocalUnitSystemManager m_LocalUnitSystemManager;

        private IProdukt m_Produkt;

        #endregion

        #region ctor

        public BratalorProjektControl()
        {
            this.InitializeComponent();

            // Replaces the designer's fixed background colour of every text box with the shared
            // colour from UIUtilities.
            foreach (object ctlObj in this.Controls)
            {
                TextBox txt = ctlObj as TextBox;
                if (txt != null)
                {
                    txt.BackColor = UIUtilities.HoleEvbetoOrangeHell();
                }
            }

            // Binding starts here so that edits are written back. Until Reset supplies data,
            // m_ProjektDaten is null and the write-back has no object to write into.
            this.TextÄnderungenRegistrieren(true);
            TextService.Instance.PropertyChanged += Instance_PropertyChanged;
        }

        #endregion

        #region IDisposable

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            // The TextService singleton holds a reference to this handler. Removing it lets the
            // control be collected and stops language changes from reaching a disposed control.
            TextService.Instance.PropertyChanged -= Instance_PropertyChanged;
        }

        #endregion

        #region IProjectPanel

        public event System.EventHandler ProjectDataChanged;

        public void Reset(ProjektDaten projektDaten, IProdukt produkt, LocalUnitSystemManager unitSystemManager)
        {
            m_ProjektDaten = projektDaten;
            m_Produkt = produkt;
            m_LocalUnitSystemManager = unitSystemManager;

            // A blank superblock count is stored as "1" in the data object itself before the boxes
            // are filled, so txtNumberOfSuperblocks shows 1.
            if (String.IsNullOrEmpty(m_ProjektDaten.ExtensionFeld2))
            {
                m_ProjektDaten.ExtensionFeld2 = "1";
            }

            // Detaching first keeps each Text assignment below from firing TextBox_TextChanged and
            // writing the value straight back into the fields.
            this.TextÄnderungenRegistrieren(false);
            foreach (object ctlObj in this.Controls)
            {
                TextBox txt = ctlObj as TextBox;
                if (txt != null)
                {
                    // Each Tag must name a public instance string field of ProjektDaten; for
                    // example, txtProject reads the field Projekt.
                    txt.Text = (String)typeof(ProjektDaten).GetField((String)txt.Tag).GetValue(m_ProjektDaten);
                }
            }
            this.TextÄnderungenRegistrieren(true);
            this.ApplyTexts();
        }

        #endregion

        #region event handling

        private void buttonDetails_Click(object sender, EventArgs e)
        {
            frmBratalorProjektDaten frm = new frmBratalorProjektDaten(m_ProjektDaten);
            frm.ShowDialog(this);
            // Raised once the dialog closes, whatever the user chose in it.
            if (ProjectDataChanged != null)
            {
                ProjectDataChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// An/Abmeldung der TextChanged-Events aller TextBoxen des Projektbereichs
        /// </summary>
        private void TextÄnderungenRegistrieren(bool anmelden)
        {
            foreach (object ctlObj in this.Controls)
            {
                TextBox txt = ctlObj as TextBox;
                if (txt != null)
                {
                    if (anmelden)
                        txt.TextChanged += this.TextBox_TextChanged;
                    else
                        txt.TextChanged -= this.TextBox_TextChanged;
                }
            }
        }

        private void TextBox_TextChanged(object sender, System.EventArgs e)
        {
            TextBox txt = (TextBox)sender;
            // Every change replaces the whole field value; for example, typing into txtUnitTag
            // sets ExtensionFeld1.
            typeof(ProjektDaten).GetField((String)txt.Tag).SetValue(m_ProjektDaten, txt.Text);
        }

        #endregion

        #region ILanguageInvariantControlsSupport

        public List<string> GetExcludedControls()
        {
            List<string> controlNamesToExclude = new List<string>();
            foreach (Control c in this.Controls.OfType<Control>())
            {
                if (c is Label || c is Button)
                {
                    controlNamesToExclude.Add(c.Name);
                }
            }
            return controlNamesToExclude;
        }

        #endregion

        #region internal helpers

        private void ApplyTexts()
        {
            foreach (Control c in this.Controls.OfType<Control>())
            {
                Label lbl = c as Label;
                if (lbl != null)
                {
                    lbl.Text = GetPrjMaskText(c.Name);
                }
                Button btn = c as Button;
                if (btn != null)
                {
                    btn.Text = GetPrjMaskText(c.Name);
                }
            }
        }

        private string GetPrjMaskText(string controlName)
        {
            // For the label lblProject the key is "Bratalor.InputMask.ProjectSection.lblProject",
            // looked up in the current two-letter language.
            return UiCustomization.Instance.GetText(TextService.Instance.CurrentLanguage.TwoLetterIsoCode, "Bratalor.InputMask.ProjectSection." + controlName);
        }

        private void Instance_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentLanguage")
            {
                this.ApplyTexts();
            }
        }

        #endregion
    }
}
