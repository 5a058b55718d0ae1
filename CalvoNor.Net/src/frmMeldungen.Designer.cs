namespace CalvoNor.Net
{
	partial class frmMeldungen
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
			this.groupBoxFall1 = new System.Windows.Forms.GroupBox();
			this.pictureBoxFall1 = new System.Windows.Forms.PictureBox();
			this.txtFall1 = new System.Windows.Forms.TextBox();
			this.groupBoxFall2 = new System.Windows.Forms.GroupBox();
			this.pictureBoxFall2 = new System.Windows.Forms.PictureBox();
			this.txtFall2 = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.groupBoxFall1.SuspendLayout();
			this.groupBoxFall2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxFall1
			// 
			this.groupBoxFall1.Controls.Add(this.pictureBoxFall1);
			this.groupBoxFall1.Controls.Add(this.txtFall1);
			this.groupBoxFall1.Location = new System.Drawing.Point(12, 12);
			this.groupBoxFall1.Name = "groupBoxFall1";
			this.groupBoxFall1.Size = new System.Drawing.Size(460, 150);
			this.groupBoxFall1.TabIndex = 1;
			this.groupBoxFall1.TabStop = false;
			this.groupBoxFall1.Text = "Fall 1";
			// 
			// pictureBoxFall1
			// 
			this.pictureBoxFall1.Location = new System.Drawing.Point(10, 22);
			this.pictureBoxFall1.Name = "pictureBoxFall1";
			this.pictureBoxFall1.Size = new System.Drawing.Size(32, 32);
			this.pictureBoxFall1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			// 
			// txtFall1
			// 
			this.txtFall1.Location = new System.Drawing.Point(52, 22);
			this.txtFall1.Multiline = true;
			this.txtFall1.Name = "txtFall1";
			this.txtFall1.ReadOnly = true;
			this.txtFall1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtFall1.Size = new System.Drawing.Size(398, 118);
			this.txtFall1.TabIndex = 0;
			// 
			// groupBoxFall2
			// 
			this.groupBoxFall2.Controls.Add(this.pictureBoxFall2);
			this.groupBoxFall2.Controls.Add(this.txtFall2);
			this.groupBoxFall2.Location = new System.Drawing.Point(12, 170);
			this.groupBoxFall2.Name = "groupBoxFall2";
			this.groupBoxFall2.Size = new System.Drawing.Size(460, 150);
			this.groupBoxFall2.TabIndex = 2;
			this.groupBoxFall2.TabStop = false;
			this.groupBoxFall2.Text = "Fall 2";
			// 
			// pictureBoxFall2
			// 
			this.pictureBoxFall2.Location = new System.Drawing.Point(10, 22);
			this.pictureBoxFall2.Name = "pictureBoxFall2";
			this.pictureBoxFall2.Size = new System.Drawing.Size(32, 32);
			this.pictureBoxFall2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			// 
			// txtFall2
			// 
			this.txtFall2.Location = new System.Drawing.Point(52, 22);
			this.txtFall2.Multiline = true;
			this.txtFall2.Name = "txtFall2";
			this.txtFall2.ReadOnly = true;
			this.txtFall2.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtFall2.Size = new System.Drawing.Size(398, 118);
			this.txtFall2.TabIndex = 0;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(374, 330);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(98, 25);
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			// 
			// frmMeldungen
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonOK;
			this.ClientSize = new System.Drawing.Size(484, 365);
			this.Controls.Add(this.groupBoxFall1);
			this.Controls.Add(this.groupBoxFall2);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmMeldungen";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Hinweise";
			this.groupBoxFall1.ResumeLayout(false);
			this.groupBoxFall1.PerformLayout();
			this.groupBoxFall2.ResumeLayout(false);
			this.groupBoxFall2.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.GroupBox groupBoxFall1;
		private System.Windows.Forms.PictureBox pictureBoxFall1;
		private System.Windows.Forms.TextBox txtFall1;
		private System.Windows.Forms.GroupBox groupBoxFall2;
		private System.Windows.Forms.PictureBox pictureBoxFall2;
		private System.Windows.Forms.TextBox txtFall2;
		private System.Windows.Forms.Button buttonOK;
	}
}
