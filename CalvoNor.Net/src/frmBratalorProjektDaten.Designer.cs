namespace CalvoNor.Net
{
    partial class frmBratalorProjektDaten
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

        #region Vom Windows Form-Designer generierter Code

        private void InitializeComponent()
        {
            this.txtCustomerContact = new System.Windows.Forms.TextBox();
            this.lblCustomerContact = new System.Windows.Forms.Label();
            this.buttonClose = new System.Windows.Forms.Button();
            this.lblCustomerName = new System.Windows.Forms.Label();
            this.txtCustomerName = new System.Windows.Forms.TextBox();
            this.lblSpecialNotes = new System.Windows.Forms.Label();
            this.txtSpecialNotes = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // txtCustomerContact
            // 
            this.txtCustomerContact.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtCustomerContact.Location = new System.Drawing.Point(13, 82);
            this.txtCustomerContact.Name = "txtCustomerContact";
            this.txtCustomerContact.Size = new System.Drawing.Size(295, 22);
            this.txtCustomerContact.TabIndex = 2;
            this.txtCustomerContact.Tag = "SachbearbeiterKunde";
            // 
            // lblCustomerContact
            // 
            this.lblCustomerContact.AutoSize = true;
            this.lblCustomerContact.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblCustomerContact.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblCustomerContact.Location = new System.Drawing.Point(10, 65);
            this.lblCustomerContact.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblCustomerContact.Name = "lblCustomerContact";
            this.lblCustomerContact.Size = new System.Drawing.Size(113, 16);
            this.lblCustomerContact.TabIndex = 38;
            this.lblCustomerContact.Text = "Customer Contact";
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.buttonClose.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonClose.Location = new System.Drawing.Point(214, 285);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(98, 25);
            this.buttonClose.TabIndex = 15;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // lblCustomerName
            // 
            this.lblCustomerName.AutoSize = true;
            this.lblCustomerName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblCustomerName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblCustomerName.Location = new System.Drawing.Point(10, 16);
            this.lblCustomerName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblCustomerName.Name = "lblCustomerName";
            this.lblCustomerName.Size = new System.Drawing.Size(105, 16);
            this.lblCustomerName.TabIndex = 38;
            this.lblCustomerName.Text = "Customer Name";
            // 
            // txtCustomerName
            // 
            this.txtCustomerName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtCustomerName.Location = new System.Drawing.Point(13, 33);
            this.txtCustomerName.Name = "txtCustomerName";
            this.txtCustomerName.Size = new System.Drawing.Size(295, 22);
            this.txtCustomerName.TabIndex = 0;
            this.txtCustomerName.Tag = "Kunde";
            // 
            // lblSpecialNotes
            // 
            this.lblSpecialNotes.AutoSize = true;
            this.lblSpecialNotes.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblSpecialNotes.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSpecialNotes.Location = new System.Drawing.Point(10, 118);
            this.lblSpecialNotes.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSpecialNotes.Name = "lblSpecialNotes";
            this.lblSpecialNotes.Size = new System.Drawing.Size(93, 16);
            this.lblSpecialNotes.TabIndex = 38;
            this.lblSpecialNotes.Text = "Special Notes";
            // 
            // txtSpecialNotes
            // 
            this.txtSpecialNotes.AcceptsReturn = true;
            this.txtSpecialNotes.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtSpecialNotes.Location = new System.Drawing.Point(13, 137);
            this.txtSpecialNotes.Multiline = true;
            this.txtSpecialNotes.Name = "txtSpecialNotes";
            this.txtSpecialNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtSpecialNotes.Size = new System.Drawing.Size(295, 123);
            this.txtSpecialNotes.TabIndex = 10;
            this.txtSpecialNotes.Tag = "ProduktHinweise";
            // 
            // frmBratalorProjektDaten
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(324, 322);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.txtSpecialNotes);
            this.Controls.Add(this.txtCustomerName);
            this.Controls.Add(this.txtCustomerContact);
            this.Controls.Add(this.lblCustomerName);
            this.Controls.Add(this.lblSpecialNotes);
            this.Controls.Add(this.lblCustomerContact);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBratalorProjektDaten";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Project Details";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox txtCustomerContact;
        private System.Windows.Forms.Label lblCustomerContact;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Label lblCustomerName;
        private System.Windows.Forms.TextBox txtCustomerName;
        private System.Windows.Forms.Label lblSpecialNotes;
        private System.Windows.Forms.TextBox txtSpecialNotes;
    }
}
