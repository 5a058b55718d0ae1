namespace CalvoNor.Net
{
    partial class ProjektControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        private void InitializeComponent()
        {
            this.txtBeschreibung = new System.Windows.Forms.TextBox();
            this.txtProjekt = new System.Windows.Forms.TextBox();
            this.txtKunde = new System.Windows.Forms.TextBox();
            this.lblBeschreibung = new System.Windows.Forms.Label();
            this.lblProjekt = new System.Windows.Forms.Label();
            this.buttonDetails = new System.Windows.Forms.Button();
            this.lblKunde = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // txtBeschreibung
            // 
            this.txtBeschreibung.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtBeschreibung.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtBeschreibung.Location = new System.Drawing.Point(262, 16);
            this.txtBeschreibung.Name = "txtBeschreibung";
            this.txtBeschreibung.Size = new System.Drawing.Size(212, 22);
            this.txtBeschreibung.TabIndex = 40;
            // 
            // txtProjekt
            // 
            this.txtProjekt.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtProjekt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtProjekt.Location = new System.Drawing.Point(120, 17);
            this.txtProjekt.Name = "txtProjekt";
            this.txtProjekt.Size = new System.Drawing.Size(125, 22);
            this.txtProjekt.TabIndex = 39;
            // 
            // txtKunde
            // 
            this.txtKunde.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtKunde.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtKunde.Location = new System.Drawing.Point(0, 17);
            this.txtKunde.Name = "txtKunde";
            this.txtKunde.Size = new System.Drawing.Size(114, 22);
            this.txtKunde.TabIndex = 38;
            // 
            // lblBeschreibung
            // 
            this.lblBeschreibung.AutoSize = true;
            this.lblBeschreibung.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblBeschreibung.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblBeschreibung.Location = new System.Drawing.Point(261, -1);
            this.lblBeschreibung.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblBeschreibung.Name = "lblBeschreibung";
            this.lblBeschreibung.Size = new System.Drawing.Size(91, 16);
            this.lblBeschreibung.TabIndex = 41;
            this.lblBeschreibung.Text = "Beschreibung";
            // 
            // lblProjekt
            // 
            this.lblProjekt.AutoSize = true;
            this.lblProjekt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblProjekt.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblProjekt.Location = new System.Drawing.Point(119, 0);
            this.lblProjekt.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblProjekt.Name = "lblProjekt";
            this.lblProjekt.Size = new System.Drawing.Size(50, 16);
            this.lblProjekt.TabIndex = 42;
            this.lblProjekt.Text = "Projekt";
            // 
            // buttonDetails
            // 
            this.buttonDetails.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.buttonDetails.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonDetails.Location = new System.Drawing.Point(480, 13);
            this.buttonDetails.Name = "buttonDetails";
            this.buttonDetails.Size = new System.Drawing.Size(84, 25);
            this.buttonDetails.TabIndex = 44;
            this.buttonDetails.Text = "Details...";
            this.buttonDetails.UseVisualStyleBackColor = true;
            this.buttonDetails.Click += new System.EventHandler(this.buttonDetails_Click);
            // 
            // lblKunde
            // 
            this.lblKunde.AutoSize = true;
            this.lblKunde.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblKunde.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblKunde.Location = new System.Drawing.Point(-3, 0);
            this.lblKunde.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblKunde.Name = "lblKunde";
            this.lblKunde.Size = new System.Drawing.Size(46, 16);
            this.lblKunde.TabIndex = 43;
            this.lblKunde.Text = "Kunde";
            // 
            // ProjektControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.txtBeschreibung);
            this.Controls.Add(this.txtProjekt);
            this.Controls.Add(this.txtKunde);
            this.Controls.Add(this.lblBeschreibung);
            this.Controls.Add(this.lblProjekt);
            this.Controls.Add(this.buttonDetails);
            this.Controls.Add(this.lblKunde);
            this.Name = "ProjektControl";
            this.Size = new System.Drawing.Size(594, 47);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox txtBeschreibung;
        private System.Windows.Forms.TextBox txtProjekt;
        private System.Windows.Forms.TextBox txtKunde;
        private System.Windows.Forms.Label lblBeschreibung;
        private System.Windows.Forms.Label lblProjekt;
        private System.Windows.Forms.Button buttonDetails;
        private System.Windows.Forms.Label lblKunde;
    }
}
