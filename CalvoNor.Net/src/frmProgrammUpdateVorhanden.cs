/*
 * Asks the user to confirm installing a newly available version, which the message says needs
 * administrator mode. buttonJa closes the dialog with DialogResult.OK and buttonNein with
 * DialogResult.Cancel, so a caller learns the answer from ShowDialog's return value. The
 * constructor replaces the designer texts with localized ones from TextService once
 * InitializeComponent has created the controls.
 */
using System;
using System.Windows.Forms;

namespace CalvoNor.Net
{
    internal class frmProgrammUpdateVorhanden : Form
    {
        #region Things that should NOT be translated
        #region Standard-Dialog
        private System.ComponentModel.IContainer components;
        private GroupBox groupBoxUpdateDurchführen;

        private Button buttonNein;
        private Button buttonJa;
        private Label lblMeldung;
        /// <summary>
        /// Unlike the other texts, this control's designer text is not replaced in the constructor.
        /// </summary>
        private VersionsverlaufLabel versionsverlaufLabel1;


        #endregion
        #endregion



        public frmProgrammUpdateVorhanden()
        {
            InitializeComponent();

            groupBoxUpdateDurchführen.Text = TextService.Get("frmProgrammUpdateVorhanden.groupBoxUpdateDurchführen.Text");
            lblMeldung.Text = TextService.Get("frmProgrammUpdateVorhanden.lblMeldung.Text");
            buttonJa.Text = TextService.Get("frmProgrammUpdateVorhanden.buttonJa.Text");
            buttonNein.Text = TextService.Get("frmProgrammUpdateVorhanden.buttonNein.Text");
            this.Text = TextService.Get("frmProgrammUpdateVorhanden.Text");
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Visual Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.groupBoxUpdateDurchführen = new System.Windows.Forms.GroupBox();
			this.lblMeldung = new System.Windows.Forms.Label();
			this.buttonNein = new System.Windows.Forms.Button();
			this.buttonJa = new System.Windows.Forms.Button();
			this.versionsverlaufLabel1 = new CalvoNor.Net.VersionsverlaufLabel();
			this.groupBoxUpdateDurchführen.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxUpdateDurchführen
			// 
			this.groupBoxUpdateDurchführen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxUpdateDurchführen.Controls.Add(this.versionsverlaufLabel1);
			this.groupBoxUpdateDurchführen.Controls.Add(this.lblMeldung);
			this.groupBoxUpdateDurchführen.Controls.Add(this.buttonNein);
			this.groupBoxUpdateDurchführen.Controls.Add(this.buttonJa);
			this.groupBoxUpdateDurchführen.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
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
			// versionsverlaufLabel1
			// 
			this.versionsverlaufLabel1.AutoSize = true;
			this.versionsverlaufLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.versionsverlaufLabel1.Location = new System.Drawing.Point(7, 80);
			this.versionsverlaufLabel1.Name = "versionsverlaufLabel1";
			this.versionsverlaufLabel1.Size = new System.Drawing.Size(215, 16);
			this.versionsverlaufLabel1.TabIndex = 24;
			this.versionsverlaufLabel1.Text = "Information about software updates";
			// 
			// frmProgrammUpdateVorhanden
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(698, 106);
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
			this.groupBoxUpdateDurchführen.PerformLayout();
			this.ResumeLayout(false);

        }
        #endregion
    }
}
