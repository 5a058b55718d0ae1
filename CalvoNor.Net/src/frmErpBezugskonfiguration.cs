/*
 * Shows the ErP reference-configuration document in a read-only, borderless rich text box. The
 * document is picked from embedded German or English RTF resources by the current UI language. The
 * Close button is also the form's cancel button, so Escape closes the dialog too.
 */
using System;
using System.IO;
using System.Windows.Forms;
using CalvoNor.Net.Properties;

namespace CalvoNor.Net
{
    internal class frmErpBezugskonfiguration : Form
    {
        private System.ComponentModel.IContainer components;
        private Button buttonSchließen;
        private RichTextBox richTextBox;

        public frmErpBezugskonfiguration()
        {
            InitializeComponent();

            this.Text = TextService.Get("frmErpBezugskonfiguration.Text");

            // Anzeige Dokumentation ErP Bezugskonfiguration
            string lang = TextService.Instance.CurrentLanguage.CultureId.Substring(0, 2).ToLowerInvariant();
            // Only the first two letters of the culture id are compared, after lowercasing, so
            // "de-DE" or "DE-AT" select the German document and every other language falls back to
            // English.
            byte[] bezugskonfiguration = lang == "de"
                                             ? Resources.ErPBezugskonfiguration_de
                                             : Resources.ErPBezugskonfiguration_en;

            // The resource bytes are read as RichText, so both resources must hold RTF content.
            richTextBox.LoadFile(new MemoryStream(bezugskonfiguration), RichTextBoxStreamType.RichText);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        private void InitializeComponent()
        {
            this.buttonSchließen = new System.Windows.Forms.Button();
            this.richTextBox = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // buttonSchließen
            // 
            this.buttonSchließen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSchließen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonSchließen.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.buttonSchließen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonSchließen.Location = new System.Drawing.Point(356, 164);
            this.buttonSchließen.Name = "buttonSchließen";
            this.buttonSchließen.Size = new System.Drawing.Size(98, 25);
            this.buttonSchließen.TabIndex = 38;
            this.buttonSchließen.Text = "Schließen";
            this.buttonSchließen.UseVisualStyleBackColor = true;
            // 
            // richTextBox
            // 
            this.richTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.richTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBox.Location = new System.Drawing.Point(4, 4);
            this.richTextBox.Name = "richTextBox";
            this.richTextBox.ReadOnly = true;
            this.richTextBox.Size = new System.Drawing.Size(450, 151);
            this.richTextBox.TabIndex = 39;
            this.richTextBox.Text = "";
            // 
            // frmErpBezugskonfiguration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.buttonSchließen;
            this.ClientSize = new System.Drawing.Size(461, 198);
            this.Controls.Add(this.richTextBox);
            this.Controls.Add(this.buttonSchließen);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmErpBezugskonfiguration";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Bezugskonfiguration für ErP Berechnung";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
