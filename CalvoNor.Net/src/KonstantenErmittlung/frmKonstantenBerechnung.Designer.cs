namespace CalvoNor.Net.KonstantenErmittlung
{
	partial class frmKonstantenBerechnung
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

		/// <summary>
		/// Die Tabelle der Messpunkte (m_Eingaben[Zeile, Messpunkt]) wird in Schleifen angelegt.
		/// </summary>
		private void InitializeComponent()
		{
			string[] zeilenTexte = { "ṁ AUL [kg/h]", "ṁ ABL [kg/h]", "ρ AUL [kg/m³]", "ρ ABL [kg/m³]", "RWZ soll [-]", "V [m³/h]", "p [Pa]" };
			this.m_Eingaben = new System.Windows.Forms.TextBox[zeilenTexte.Length, 3];
			this.SuspendLayout();

			this.Controls.Add(NeuesLabel("Kantenlänge [m]", 12, 15));
			this.txtKantenlänge = NeueTextBox("txtKantenlänge", 130, 12);
			this.Controls.Add(NeuesLabel("Breite [m]", 250, 15));
			this.txtBreite = NeueTextBox("txtBreite", 340, 12);
			this.Controls.Add(NeuesLabel("Typ", 460, 15));
			this.txtTyp = NeueTextBox("txtTyp", 500, 12);

			for (int punkt = 0; punkt < 3; punkt++)
			{
				this.Controls.Add(NeuesLabel("Messpunkt " + (punkt + 1), 130 + punkt * 120, 50));
			}
			for (int zeile = 0; zeile < zeilenTexte.Length; zeile++)
			{
				this.Controls.Add(NeuesLabel(zeilenTexte[zeile], 12, 75 + zeile * 28));
				for (int punkt = 0; punkt < 3; punkt++)
				{
					this.m_Eingaben[zeile, punkt] = NeueTextBox("txtZeile" + zeile + "Punkt" + (punkt + 1), 130 + punkt * 120, 72 + zeile * 28);
				}
			}
			// Der Druckverlust geht nur für die Messpunkte 1 und 2 ein.
			this.m_Eingaben[ZeileDruck, 2].Enabled = false;

			this.buttonRückwärmzahlKonstanten = NeuerButton("buttonRückwärmzahlKonstanten", "RWZ-Konstanten berechnen", 12, 280);
			this.buttonRückwärmzahlKonstanten.Click += new System.EventHandler(this.buttonRückwärmzahlKonstanten_Click);
			this.Controls.Add(NeuesLabel("Konstanten 1 / 2 / 3", 12, 318));
			this.txtKonstante1 = NeueTextBox("txtKonstante1", 130, 315);
			this.txtKonstante2 = NeueTextBox("txtKonstante2", 250, 315);
			this.txtKonstante3 = NeueTextBox("txtKonstante3", 370, 315);

			this.buttonDruckkonstanten = NeuerButton("buttonDruckkonstanten", "Druckkonstanten berechnen", 12, 350);
			this.buttonDruckkonstanten.Click += new System.EventHandler(this.buttonDruckkonstanten_Click);
			this.Controls.Add(NeuesLabel("ap / ep", 12, 388));
			this.txtAp = NeueTextBox("txtAp", 130, 385);
			this.txtEp = NeueTextBox("txtEp", 250, 385);
			this.txtKonstante1.ReadOnly = this.txtKonstante2.ReadOnly = this.txtKonstante3.ReadOnly = this.txtAp.ReadOnly = this.txtEp.ReadOnly = true;

			this.buttonDateienErzeugen = NeuerButton("buttonDateienErzeugen", "Konstantendateien erzeugen", 12, 430);
			this.buttonDateienErzeugen.Click += new System.EventHandler(this.buttonDateienErzeugen_Click);
			this.buttonDateienEinlesen = NeuerButton("buttonDateienEinlesen", "Konstantendateien neu einlesen", 240, 430);
			this.buttonDateienEinlesen.Click += new System.EventHandler(this.buttonDateienEinlesen_Click);
			// 
			// frmKonstantenBerechnung
			// 
			this.ClientSize = new System.Drawing.Size(620, 470);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmKonstantenBerechnung";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Konstantenberechnung";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label NeuesLabel(string text, int x, int y)
		{
			System.Windows.Forms.Label label = new System.Windows.Forms.Label();
			label.AutoSize = true;
			label.Location = new System.Drawing.Point(x, y);
			label.Text = text;
			return label;
		}

		private System.Windows.Forms.TextBox NeueTextBox(string name, int x, int y)
		{
			System.Windows.Forms.TextBox textBox = new System.Windows.Forms.TextBox();
			textBox.Location = new System.Drawing.Point(x, y);
			textBox.Name = name;
			textBox.Size = new System.Drawing.Size(110, 20);
			textBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.Controls.Add(textBox);
			return textBox;
		}

		private System.Windows.Forms.Button NeuerButton(string name, string text, int x, int y)
		{
			System.Windows.Forms.Button button = new System.Windows.Forms.Button();
			button.Location = new System.Drawing.Point(x, y);
			button.Name = name;
			button.Size = new System.Drawing.Size(220, 25);
			button.Text = text;
			button.UseVisualStyleBackColor = true;
			this.Controls.Add(button);
			return button;
		}

		#endregion

		private System.Windows.Forms.TextBox[,] m_Eingaben;
		private System.Windows.Forms.TextBox txtKantenlänge;
		private System.Windows.Forms.TextBox txtBreite;
		private System.Windows.Forms.TextBox txtTyp;
		private System.Windows.Forms.Button buttonRückwärmzahlKonstanten;
		private System.Windows.Forms.TextBox txtKonstante1;
		private System.Windows.Forms.TextBox txtKonstante2;
		private System.Windows.Forms.TextBox txtKonstante3;
		private System.Windows.Forms.Button buttonDruckkonstanten;
		private System.Windows.Forms.TextBox txtAp;
		private System.Windows.Forms.TextBox txtEp;
		private System.Windows.Forms.Button buttonDateienErzeugen;
		private System.Windows.Forms.Button buttonDateienEinlesen;
	}
}
