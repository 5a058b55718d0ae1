/*
 * Lets the user switch the automatic update search at program start on or off, and offers the
 * setup download address as a clickable link and a copy button. The constructor localizes
 * captions, wires the two link handlers and seeds the checkbox from the stored setting. The
 * setting is written back only when the dialog closes with OK. In server operation only
 * administrators may change it.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace CalvoNor.Net
{
    internal class frmProgramUpdate : Form
    {
        private System.ComponentModel.IContainer components;
        private GroupBox groupBoxAutomatischAktualisieren;
        private CheckBox cbAutomatischeUpdateSuche;
        private GroupBox groupBoxProgrammDownloadLink;
        private Button buttonLinkKopieren;
        private LinkLabel linkAppDownload;
        private Button buttonAbbrechen;
        private Button buttonÜbernehmen;
        /// <summary>
        /// The same address is displayed, copied and opened, so changing it here changes all three.
        /// </summary>
        private readonly string m_SetupUrl = "https://downloads.example/programm/WinpolySetup.zip";

        public frmProgramUpdate()
        {
            InitializeComponent();

            this.groupBoxAutomatischAktualisieren.Text = TextService.Get("frmProgrammUpdate.groupBoxAutomatischAktualisieren.Text");
            this.cbAutomatischeUpdateSuche.Text = TextService.Get("frmProgrammUpdate.cbAutomatischeUpdateSuche.Text");
            this.groupBoxProgrammDownloadLink.Text = TextService.Get("frmProgrammUpdate.groupBoxProgrammDownloadLink.Text");
            this.buttonLinkKopieren.Text = TextService.Get("frmProgrammUpdate.buttonLinkKopieren.Text");
            this.buttonLinkKopieren.Click += ButtonLinkKopieren_Click;
            this.buttonAbbrechen.Text = TextService.Get("frmProgrammUpdate.buttonAbbrechen.Text");
            this.buttonÜbernehmen.Text = TextService.Get("frmProgrammUpdate.buttonÜbernehmen.Text");
            this.Text = TextService.Get("frmProgrammUpdate.Text");

            this.linkAppDownload.Text = m_SetupUrl;
            this.linkAppDownload.LinkClicked += LinkAppDownload_LinkClicked;

            // In server operation a non-administrator sees the box unchecked and disabled, even
            // when the stored setting is true.
            this.cbAutomatischeUpdateSuche.Checked = AllgemeineParameter.Einstellungen.AutomatischeUpdateSuche &&
                                           (!Utilities.IstServerBetrieb || Utilities.IsUserAnAdmin);
            cbAutomatischeUpdateSuche.Enabled = !Utilities.IstServerBetrieb || Utilities.IsUserAnAdmin;
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            // Übernehmen sets DialogResult to OK, while Abbrechen or closing the window leave the
            // setting untouched. The Enabled check keeps a disabled, forced-unchecked box from
            // overwriting the stored value.
            if (DialogResult == DialogResult.OK && cbAutomatischeUpdateSuche.Enabled)
            {
                AllgemeineParameter.Einstellungen.AutomatischeUpdateSuche = cbAutomatischeUpdateSuche.Checked;
            }
        }

        private void ButtonLinkKopieren_Click(object sender, EventArgs e)
        {
            try
            {
                // Any exception from the clipboard is caught and ignored, so the click then has no
                // visible effect.
                Clipboard.SetText(m_SetupUrl);
            }
            catch (Exception)
            {
            }
        }

        private void LinkAppDownload_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Process.Start with an address hands it to the shell's default handler, and any
                // exception it throws is discarded.
                Process.Start(m_SetupUrl);
            }
            catch (Exception)
            {
            }
        }

        private void buttonAbbrechen_Click(object sender, EventArgs e)
        {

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
            this.groupBoxAutomatischAktualisieren = new System.Windows.Forms.GroupBox();
            this.cbAutomatischeUpdateSuche = new System.Windows.Forms.CheckBox();
            this.groupBoxProgrammDownloadLink = new System.Windows.Forms.GroupBox();
            this.buttonLinkKopieren = new System.Windows.Forms.Button();
            this.linkAppDownload = new System.Windows.Forms.LinkLabel();
            this.buttonAbbrechen = new System.Windows.Forms.Button();
            this.buttonÜbernehmen = new System.Windows.Forms.Button();
            this.groupBoxAutomatischAktualisieren.SuspendLayout();
            this.groupBoxProgrammDownloadLink.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxAutomatischAktualisieren
            // 
            this.groupBoxAutomatischAktualisieren.Controls.Add(this.cbAutomatischeUpdateSuche);
            this.groupBoxAutomatischAktualisieren.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))));
            this.groupBoxAutomatischAktualisieren.Location = new System.Drawing.Point(3, 3);
            this.groupBoxAutomatischAktualisieren.Name = "groupBoxAutomatischAktualisieren";
            this.groupBoxAutomatischAktualisieren.Size = new System.Drawing.Size(420, 61);
            this.groupBoxAutomatischAktualisieren.TabIndex = 42;
            this.groupBoxAutomatischAktualisieren.TabStop = false;
            this.groupBoxAutomatischAktualisieren.Text = "Automatisch aktualisieren";
            // 
            // cbAutomatischeUpdateSuche
            // 
            this.cbAutomatischeUpdateSuche.AutoSize = true;
            this.cbAutomatischeUpdateSuche.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.cbAutomatischeUpdateSuche.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbAutomatischeUpdateSuche.Location = new System.Drawing.Point(7, 26);
            this.cbAutomatischeUpdateSuche.Margin = new System.Windows.Forms.Padding(4);
            this.cbAutomatischeUpdateSuche.Name = "cbAutomatischeUpdateSuche";
            this.cbAutomatischeUpdateSuche.Size = new System.Drawing.Size(350, 20);
            this.cbAutomatischeUpdateSuche.TabIndex = 5;
            this.cbAutomatischeUpdateSuche.Text = "Automatisch beim Programmstart nach Update suchen";
            this.cbAutomatischeUpdateSuche.UseVisualStyleBackColor = true;
            // 
            // groupBoxProgrammDownloadLink
            // 
            this.groupBoxProgrammDownloadLink.Controls.Add(this.buttonLinkKopieren);
            this.groupBoxProgrammDownloadLink.Controls.Add(this.linkAppDownload);
            this.groupBoxProgrammDownloadLink.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))));
            this.groupBoxProgrammDownloadLink.Location = new System.Drawing.Point(3, 70);
            this.groupBoxProgrammDownloadLink.Name = "groupBoxProgrammDownloadLink";
            this.groupBoxProgrammDownloadLink.Size = new System.Drawing.Size(420, 98);
            this.groupBoxProgrammDownloadLink.TabIndex = 43;
            this.groupBoxProgrammDownloadLink.TabStop = false;
            this.groupBoxProgrammDownloadLink.Text = "Programm-Download Link";
            // 
            // buttonLinkKopieren
            // 
            this.buttonLinkKopieren.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonLinkKopieren.Location = new System.Drawing.Point(7, 42);
            this.buttonLinkKopieren.Name = "buttonLinkKopieren";
            this.buttonLinkKopieren.Size = new System.Drawing.Size(112, 23);
            this.buttonLinkKopieren.TabIndex = 44;
            this.buttonLinkKopieren.Text = "Link kopieren";
            this.buttonLinkKopieren.UseVisualStyleBackColor = true;
            // 
            // linkAppDownload
            // 
            this.linkAppDownload.AutoSize = true;
            this.linkAppDownload.Location = new System.Drawing.Point(7, 22);
            this.linkAppDownload.Name = "linkAppDownload";
            this.linkAppDownload.Size = new System.Drawing.Size(129, 16);
            this.linkAppDownload.TabIndex = 0;
            this.linkAppDownload.TabStop = true;
            this.linkAppDownload.Text = "linkAppDownload";
            // 
            // buttonAbbrechen
            // 
            this.buttonAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonAbbrechen.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.buttonAbbrechen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonAbbrechen.Location = new System.Drawing.Point(212, 174);
            this.buttonAbbrechen.Name = "buttonAbbrechen";
            this.buttonAbbrechen.Size = new System.Drawing.Size(98, 25);
            this.buttonAbbrechen.TabIndex = 45;
            this.buttonAbbrechen.Text = "Abbrechen";
            this.buttonAbbrechen.UseVisualStyleBackColor = true;
            this.buttonAbbrechen.Click += new System.EventHandler(this.buttonAbbrechen_Click);
            // 
            // buttonÜbernehmen
            // 
            this.buttonÜbernehmen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonÜbernehmen.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonÜbernehmen.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.buttonÜbernehmen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonÜbernehmen.Location = new System.Drawing.Point(316, 174);
            this.buttonÜbernehmen.Name = "buttonÜbernehmen";
            this.buttonÜbernehmen.Size = new System.Drawing.Size(98, 25);
            this.buttonÜbernehmen.TabIndex = 44;
            this.buttonÜbernehmen.Text = "Übernehmen";
            this.buttonÜbernehmen.UseVisualStyleBackColor = true;
            // 
            // frmProgramUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(426, 204);
            this.Controls.Add(this.buttonAbbrechen);
            this.Controls.Add(this.buttonÜbernehmen);
            this.Controls.Add(this.groupBoxProgrammDownloadLink);
            this.Controls.Add(this.groupBoxAutomatischAktualisieren);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmProgramUpdate";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Programm-Update";
            this.groupBoxAutomatischAktualisieren.ResumeLayout(false);
            this.groupBoxAutomatischAktualisieren.PerformLayout();
            this.groupBoxProgrammDownloadLink.ResumeLayout(false);
            this.groupBoxProgrammDownloadLink.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
