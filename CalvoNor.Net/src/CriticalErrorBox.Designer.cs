namespace CalvoNor.Net
{
	partial class CriticalErrorBox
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
			this.lblHinweis = new System.Windows.Forms.Label();
			this.txtFehler = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblHinweis
			// 
			this.lblHinweis.AutoSize = true;
			this.lblHinweis.Location = new System.Drawing.Point(12, 9);
			this.lblHinweis.Name = "lblHinweis";
			this.lblHinweis.Text = "Es ist ein schwerwiegender Fehler aufgetreten (An unexpected error occurred):";
			// 
			// txtFehler
			// 
			this.txtFehler.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.txtFehler.Location = new System.Drawing.Point(12, 32);
			this.txtFehler.Multiline = true;
			this.txtFehler.Name = "txtFehler";
			this.txtFehler.ReadOnly = true;
			this.txtFehler.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtFehler.Size = new System.Drawing.Size(560, 280);
			this.txtFehler.TabIndex = 1;
			this.txtFehler.WordWrap = false;
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(474, 322);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(98, 25);
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			// 
			// CriticalErrorBox
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonOK;
			this.ClientSize = new System.Drawing.Size(584, 357);
			this.Controls.Add(this.lblHinweis);
			this.Controls.Add(this.txtFehler);
			this.Controls.Add(this.buttonOK);
			this.MinimizeBox = false;
			this.Name = "CriticalErrorBox";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Winpoly.Net";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label lblHinweis;
		private System.Windows.Forms.TextBox txtFehler;
		private System.Windows.Forms.Button buttonOK;
	}
}
