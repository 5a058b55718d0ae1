namespace CalvoNor.Net
{
	partial class frmErweiterteErgebnisse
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
			this.listViewErgebnisse = new System.Windows.Forms.ListView();
			this.columnName = new System.Windows.Forms.ColumnHeader();
			this.columnWert = new System.Windows.Forms.ColumnHeader();
			this.buttonSchließen = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// listViewErgebnisse
			// 
			this.listViewErgebnisse.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.listViewErgebnisse.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnName,
			this.columnWert});
			this.listViewErgebnisse.FullRowSelect = true;
			this.listViewErgebnisse.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.listViewErgebnisse.Location = new System.Drawing.Point(12, 12);
			this.listViewErgebnisse.Name = "listViewErgebnisse";
			this.listViewErgebnisse.Size = new System.Drawing.Size(460, 300);
			this.listViewErgebnisse.TabIndex = 1;
			this.listViewErgebnisse.View = System.Windows.Forms.View.Details;
			// 
			// columnName
			// 
			this.columnName.Width = 300;
			// 
			// columnWert
			// 
			this.columnWert.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnWert.Width = 140;
			// 
			// buttonSchließen
			// 
			this.buttonSchließen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonSchließen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonSchließen.Location = new System.Drawing.Point(374, 322);
			this.buttonSchließen.Name = "buttonSchließen";
			this.buttonSchließen.Size = new System.Drawing.Size(98, 25);
			this.buttonSchließen.TabIndex = 0;
			this.buttonSchließen.Text = "Schließen";
			this.buttonSchließen.UseVisualStyleBackColor = true;
			// 
			// frmErweiterteErgebnisse
			// 
			this.CancelButton = this.buttonSchließen;
			this.ClientSize = new System.Drawing.Size(484, 357);
			this.Controls.Add(this.listViewErgebnisse);
			this.Controls.Add(this.buttonSchließen);
			this.MinimizeBox = false;
			this.Name = "frmErweiterteErgebnisse";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Weitere Ergebnisse";
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.ListView listViewErgebnisse;
		private System.Windows.Forms.ColumnHeader columnName;
		private System.Windows.Forms.ColumnHeader columnWert;
		private System.Windows.Forms.Button buttonSchließen;
	}
}
