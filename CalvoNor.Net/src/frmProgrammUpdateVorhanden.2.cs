/*
 * Asks whether to install an available new version and shows the given RTF bytes in a news feed
 * control below the question. Ja closes with DialogResult OK and Nein with Cancel. That result is
 * the only way the choice leaves the form.
 */
using System;
using System.Windows.Forms;

namespace CalvoNor.Net
{
    internal class frmProgrammUpdateVorhanden : Form
    {
        private System.ComponentModel.IContainer components;
        private GroupBox groupBoxUpdateDurchführen;
        private _Base._Controls.NewsFeed newsFeed1;
        private Button buttonNein;
        private Button buttonJa;
        private Label lblMeldung;

        public frmProgrammUpdateVorhanden(byte[] rtfContent)
        {
            InitializeComponent();

            this.groupBoxUpdateDurchführen.Text = TextService.Get("frmProgrammUpdateVorhanden.groupBoxUpdateDurchführen.Text");
            this.lblMeldung.Text = TextService.Get("frmProgrammUpdateVorhanden.lblMeldung.Text ");
            this.buttonJa.Text = TextService.Get("frmProgrammUpdateVorhanden.buttonJa.Text");
            this.buttonNein.Text = TextService.Get("frmProgrammUpdateVorhanden.buttonNein.Text");
            this.Text = TextService.Get("frmProgrammUpdateVorhanden.Text");

            // The bytes are handed on unchanged after the captions are set, and how they are
            // rendered is decided by the NewsFeed control.
            this.newsFeed1.SetOnlineNewsFeed(rtfContent);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBoxUpdateDurchführen = new System.Windows.Forms.GroupBox();
            this.lblMeldung = new System.Windows.Forms.Label();
            this.buttonNein = new System.Windows.Forms.Button();
            this.buttonJa = new System.Windows.Forms.Button();
            this.newsFeed1 = new CalvoNor.Net._Base._Controls.NewsFeed();
            this.groupBoxUpdateDurchführen.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxUpdateDurchführen
            // 
            this.groupBoxUpdateDurchführen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxUpdateDurchführen.Controls.Add(this.lblMeldung);
            this.groupBoxUpdateDurchführen.Controls.Add(this.buttonNein);
            this.groupBoxUpdateDurchführen.Controls.Add(this.buttonJa);
            this.groupBoxUpdateDurchführen.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))));
            this.groupBoxUpdateDurchführen.Location = new System.Drawing.Point(2, 2);
            this.groupBoxUpdateDurchführen.Name = "groupBoxUpdateDurchführen";
            this.groupBoxUpdateDurchführen.Size = new System.Drawing.Size(693, 102);
            this.groupBoxUpdateDurchführen.TabIndex = 97;
            this.groupBoxUpdateDurchführen.TabStop = false;
            this.groupBoxUpdateDurchführen.Text = "Update durchführen";
            // 
            // lblMeldung
            // 
            this.lblMeldung.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblMeldung.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblMeldung.Location = new System.Drawing.Point(7, 28);
            this.lblMeldung.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblMeldung.Name = "lblMeldung";
            this.lblMeldung.Size = new System.Drawing.Size(676, 39);
            this.lblMeldung.TabIndex = 23;
            this.lblMeldung.Text = "Eine neue Version ist vorhanden. Die Anwendung muss für die Installation im Admin" +
    "istrator-Modus ausgeführt werden. Wollen Sie damit fortfahren?";
            // 
            // buttonNein
            // 
            this.buttonNein.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonNein.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonNein.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.buttonNein.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonNein.Location = new System.Drawing.Point(575, 70);
            this.buttonNein.Name = "buttonNein";
            this.buttonNein.Size = new System.Drawing.Size(98, 25);
            this.buttonNein.TabIndex = 3;
            this.buttonNein.Text = "Nein";
            this.buttonNein.UseVisualStyleBackColor = true;
            // 
            // buttonJa
            // 
            this.buttonJa.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonJa.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonJa.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.buttonJa.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonJa.Location = new System.Drawing.Point(471, 71);
            this.buttonJa.Name = "buttonJa";
            this.buttonJa.Size = new System.Drawing.Size(98, 25);
            this.buttonJa.TabIndex = 2;
            this.buttonJa.Text = "Ja";
            this.buttonJa.UseVisualStyleBackColor = true;
            // 
            // newsFeed1
            // 
            this.newsFeed1.BackColor = System.Drawing.Color.White;
            this.newsFeed1.Location = new System.Drawing.Point(2, 110);
            this.newsFeed1.Name = "newsFeed1";
            this.newsFeed1.Size = new System.Drawing.Size(693, 403);
            this.newsFeed1.TabIndex = 98;
            // 
            // frmProgrammUpdateVorhanden
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(698, 516);
            this.Controls.Add(this.newsFeed1);
            this.Controls.Add(this.groupBoxUpdateDurchführen);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmProgrammUpdateVorhanden";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Neue Programm-Version verfügbar";
            this.groupBoxUpdateDurchführen.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
