namespace CalvoNor.Net
{
	partial class frmDruckvorschau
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
			this.printPreviewControl = new System.Windows.Forms.PrintPreviewControl();
			this.panelButtons = new System.Windows.Forms.Panel();
			this.buttonDrucken = new System.Windows.Forms.Button();
			this.buttonSchließen = new System.Windows.Forms.Button();
			this.panelButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// printPreviewControl
			// 
			this.printPreviewControl.AutoZoom = true;
			this.printPreviewControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.printPreviewControl.Name = "printPreviewControl";
			this.printPreviewControl.TabIndex = 1;
			// 
			// panelButtons
			// 
			this.panelButtons.Controls.Add(this.buttonDrucken);
			this.panelButtons.Controls.Add(this.buttonSchließen);
			this.panelButtons.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelButtons.Name = "panelButtons";
			this.panelButtons.Size = new System.Drawing.Size(684, 37);
			this.panelButtons.TabIndex = 0;
			// 
			// buttonDrucken
			// 
			this.buttonDrucken.Location = new System.Drawing.Point(6, 6);
			this.buttonDrucken.Name = "buttonDrucken";
			this.buttonDrucken.Size = new System.Drawing.Size(98, 25);
			this.buttonDrucken.TabIndex = 0;
			this.buttonDrucken.Text = "Drucken";
			this.buttonDrucken.UseVisualStyleBackColor = true;
			this.buttonDrucken.Click += new System.EventHandler(this.buttonDrucken_Click);
			// 
			// buttonSchließen
			// 
			this.buttonSchließen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonSchließen.Location = new System.Drawing.Point(110, 6);
			this.buttonSchließen.Name = "buttonSchließen";
			this.buttonSchließen.Size = new System.Drawing.Size(98, 25);
			this.buttonSchließen.TabIndex = 1;
			this.buttonSchließen.Text = "Schließen";
			this.buttonSchließen.UseVisualStyleBackColor = true;
			// 
			// frmDruckvorschau
			// 
			this.CancelButton = this.buttonSchließen;
			this.ClientSize = new System.Drawing.Size(684, 861);
			this.Controls.Add(this.printPreviewControl);
			this.Controls.Add(this.panelButtons);
			this.MinimizeBox = false;
			this.Name = "frmDruckvorschau";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Seitenansicht";
			this.panelButtons.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.PrintPreviewControl printPreviewControl;
		private System.Windows.Forms.Panel panelButtons;
		private System.Windows.Forms.Button buttonDrucken;
		private System.Windows.Forms.Button buttonSchließen;
	}
}
