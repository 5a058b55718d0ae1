using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CalvoNor.Net
{
    /// <summary>
    /// Zeigt Nebenmasse für einen Plattentauscher im Ausdruck an.
    /// Die Nebenmasse werden für jeden Tauschertyp (NTyp, Softcool) einzeln aufgeführt.
    /// </summary>
    internal class NebenmasseControl : UserControl, ILanguageInvariantControlsSupport
    {
        /// <summary>
        /// Reihenfolge der Masse in den Dropdown-Boxen.
        /// </summary>
        private string[] m_Reihenfolge;

        /// <summary>
        /// Enthält true für Softcool und false für NTyp.
        /// </summary>
        private bool m_IstSoftcool;

        private IContainer components;

        /// <summary>
        /// Standardkonstruktor.
        /// </summary>
        public NebenmasseControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gibt die Namen aller Beschriftungen dieses Controls zurück.
        /// </summary>
        /// <returns>Eine Liste mit Bezeichnern</returns>
        public List<string> GetExcludedControls()
        {
            List<string> result = new List<string>();

            // This may be called before Initialize, and then no labels are excluded.
            if (m_Reihenfolge != null)
            {
                foreach (string key in m_Reihenfolge)
                {
                    // The names must match those given in ErzeugeControls, or the label letters
                    // would be translated.
                    result.Add("lbl" + key);
                }
            }

            return result;
        }

        /// <summary>
        /// Initialisiert dieses Control.
        /// </summary>
        /// <param name="istSoftcool">true, wenn Softcool-Masse angezeigt werden sollen</param>
        public void Initialize(bool istSoftcool)
        {
            m_IstSoftcool = istSoftcool;

            if (istSoftcool)
            {
                m_Reihenfolge = new string[] { "M", "F", "G", "H", "K" };
            }
            else
            {
                m_Reihenfolge = new string[] { "F", "M", "N", "O", "P" };
            }

            ErzeugeControls();
        }

        public List<string> HoleNebenMasseFürAusdruck()
        {
            List<string> myResult = new List<string>();

            // Initialize must run first; before that m_Reihenfolge is null and this loop throws.
            foreach (string key in m_Reihenfolge)
            {
                TextBox myTextBox = HoleTextBox(key);
                Label myLabel = HoleLabel(key);

                // The label's visibility decides whether a row is printed. This drops rows hidden
                // for a missing bypass, even though their boxes may still hold older values.
                if (myLabel.Visible)
                {
                    // Only the text before the first space is kept, so a text such as "120 mm"
                    // gives the entry "F 120". A cleared box gives just the key and a space,
                    // because splitting an empty text yields one empty part.
                    string[] myParts = myTextBox.Text.Split(' ');
                    myResult.Add(key + " " + myParts[0]);
                }
            }

            return myResult;
        }

        /// <summary>
        /// Legt die Controls der ganzen Zeilen fest.
        /// Reihenfolge ist: F, M, N, O, P bzw. M, F, G, H, K mit Beschriftungen.
        /// </summary>
        private void ErzeugeControls()
        {
            // All rows start at the same place; LayoutControls later sets only their Top, so
            // labels stay at left 0 and boxes at left 25.
            foreach (string key in m_Reihenfolge)
            {
                Label myLabel = new Label();
                myLabel.AutoSize = true;
                myLabel.Font = new Font("Microsoft Sans Serif", 9.75F);
                myLabel.ImeMode = ImeMode.NoControl;
                myLabel.Location = new Point(0, 88);
                myLabel.Margin = new Padding(0, 0, 3, 0);
                myLabel.Name = "lbl" + key;
                myLabel.TabStop = false;
                myLabel.Text = key + ":";
                Controls.Add(myLabel);

                NumberOutputTextBox myTextBox = new NumberOutputTextBox();
                myTextBox.BackColor = SystemColors.Control;
                myTextBox.Font = new Font("Microsoft Sans Serif", 9.75F);
                myTextBox.Location = new Point(25, 85);
                myTextBox.Name = "txt" + key;
                myTextBox.ReadOnly = true;
                myTextBox.Size = new Size(69, 22);
                myTextBox.TabIndex = 47;
                myTextBox.TabStop = false;
                myTextBox.PhysicalQuantityType = PhysicalQuantityType.Length;
                myTextBox.AppendUnit = true;
                Controls.Add(myTextBox);
            }
        }

        /// <summary>
        /// Aktualisiert die Abmessungen für den übergebenen Plattentauscher.
        /// </summary>
        /// <param name="verwendeterTauscher">Der Plattentauscher</param>
        public void AktualisiereAbmessungen(HE verwendeterTauscher)
        {
            if (verwendeterTauscher.HatLösung)
            {
                if (m_IstSoftcool)
                {
                    AktualisiereSoftcoolMasse(verwendeterTauscher);
                }
                else
                {
                    AktualisiereNTypMasse(verwendeterTauscher);
                }
            }
            else
            {
                LöscheTextFelder();
            }

            // This runs even without a solution, so rows keep the visibility from the last update.
            LayoutControls();
        }

        /// <summary>
        /// Aktualisiert die Softcool-Abmessungen für den übergebenen Plattentauscher.
        /// </summary>
        /// <param name="verwendeterTauscher">Der Plattentauscher</param>
        private void AktualisiereSoftcoolMasse(HE verwendeterTauscher)
        {
            // G is shown only when a bypass is fitted and BypassOhneKlappe is false.
            bool eineKlappeMitBeschreibung = verwendeterTauscher.MitBypass && !verwendeterTauscher.BypassOhneKlappe;

            HoleTextBox("G").Visible = eineKlappeMitBeschreibung;
            HoleLabel("G").Visible = eineKlappeMitBeschreibung;

            HoleTextBox("M").Value = PlattentauscherUtilities.HoleSoftcoolMassM(verwendeterTauscher);
            HoleTextBox("F").Value = PlattentauscherUtilities.HoleSoftcoolMassF(verwendeterTauscher);

            // G is read only when shown; while hidden it keeps its old value but is not printed.
            if (eineKlappeMitBeschreibung)
            {
                HoleTextBox("G").Value = PlattentauscherUtilities.HoleSoftcoolMassG(verwendeterTauscher);
            }

            HoleTextBox("H").Value = PlattentauscherUtilities.HoleSoftcoolMassH(verwendeterTauscher);
            HoleTextBox("K").Value = PlattentauscherUtilities.HoleSoftcoolMassK(verwendeterTauscher);
        }

        /// <summary>
        /// Aktualisiert die Abmessungen für den NTyp-Plattentauscher.
        /// </summary>
        /// <param name="verwendeterTauscher">Der Plattentauscher</param>
        private void AktualisiereNTypMasse(HE verwendeterTauscher)
        {
            HoleTextBox("F").Value = PlattentauscherUtilities.HoleNTypMassF(verwendeterTauscher);
            HoleTextBox("M").Value = PlattentauscherUtilities.HoleNTypMassM(verwendeterTauscher);
            HoleTextBox("N").Value = PlattentauscherUtilities.HoleNTypMassN(verwendeterTauscher);

            // O and P are only computed with a bypass; otherwise they keep old values and are
            // hidden below.
            if (verwendeterTauscher.MitBypass)
            {
                HoleTextBox("O").Value = PlattentauscherUtilities.HoleNTypMassO(verwendeterTauscher);
                HoleTextBox("P").Value = PlattentauscherUtilities.HoleNTypMassP(verwendeterTauscher);
            }

            HoleTextBox("O").Visible = verwendeterTauscher.MitBypass;
            HoleLabel("O").Visible = verwendeterTauscher.MitBypass;
            HoleTextBox("P").Visible = verwendeterTauscher.MitBypass;
            HoleLabel("P").Visible = verwendeterTauscher.MitBypass;
        }

        /// <summary>
        /// Löscht den Inhalt aller Text-Felder.
        /// </summary>
        private void LöscheTextFelder()
        {
            foreach (string key in m_Reihenfolge)
            {
                NumberOutputTextBox myTextBox = HoleTextBox(key);
                // Only the values are cleared; visibility stays as it was.
                myTextBox.Value = null;
            }
        }

        /// <summary>
        /// Legt die Positionen der Controls fest. Es werden jeweils nur die Zeilen untereinander angeordnet, deren Textbox sichtbar ist.
        /// </summary>
        private void LayoutControls()
        {
            // Visible rows are stacked without gaps. With three visible rows their tops are 1, 25
            // and 49; the label sits one pixel lower than its box.
            int myYPosition = 1;
            int myLineHeight = 24;

            foreach (string key in m_Reihenfolge)
            {
                TextBox myTextBox = HoleTextBox(key);
                Label myLabel = HoleLabel(key);

                // Only the text box is checked, because every update sets a label and its box
                // visible together.
                bool isVisible = myTextBox.Visible;

                if (isVisible)
                {
                    myTextBox.Top = myYPosition;
                    myLabel.Top = myYPosition + 1;
                    myYPosition += myLineHeight;
                }
            }
        }

        /// <summary>
        /// Gibt das Label mit dem gegebenen Namen zurück.
        /// </summary>
        /// <param name="name">Der Name des Labels</param>
        /// <returns>Die Instanz des Labels</returns>
        private Label HoleLabel(String name)
        {
            // The indexer returns null for an unknown name, so callers must pass a key from
            // m_Reihenfolge.
            return (Label)Controls["lbl" + name];
        }

        /// <summary>
        /// Gibt die Textbox mit dem gegebenen Namen zurück.
        /// </summary>
        /// <param name="name">Der Name der Textbox</param>
        /// <returns>Die Instanz der Textbox</returns>
        private NumberOutputTextBox HoleTextBox(String name)
        {
            return (NumberOutputTextBox)Controls["txt" + name];
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Name = "NebenmasseControl";
            this.Size = new Size(94, 213);
            this.ResumeLayout(false);
        }
    }
}
