using System;
using System.Globalization;
using System.Windows.Forms;

namespace CalvoNor.Net.KonstantenErmittlung
{
	/// <summary>
	/// Ermittlung der Rückwärmzahl- und Druckkonstanten eines Plattentauschertyps aus drei
	/// Messpunkten mit KonstantenBerechnung (F11, nur Evbeto). Die Zeilen der Tabelle sind
	/// ṁ AUL und ṁ ABL [kg/h], ρ AUL und ρ ABL [kg/m³], die Soll-Rückwärmzahl, V [m³/h] und der
	/// Druckverlust p [Pa] (nur Messpunkte 1 und 2); die Spalten die Messpunkte 1 bis 3.
	/// </summary>
	internal partial class frmKonstantenBerechnung : Form
	{
		private const int ZeileMasseAUL = 0, ZeileMasseABL = 1, ZeileDichteAUL = 2, ZeileDichteABL = 3, ZeileRückwärmzahl = 4, ZeileVolumen = 5, ZeileDruck = 6;

		public frmKonstantenBerechnung()
		{
			InitializeComponent();
		}

		private double Lese(TextBox textBox)
		{
			double wert;
			if (!double.TryParse(textBox.Text, NumberStyles.Any, CultureInfo.CurrentCulture, out wert))
			{
				textBox.Focus();
				throw new FormatException(textBox.Name + ": " + textBox.Text);
			}
			return wert;
		}

		/// <summary>Überträgt die Eingaben in die Felder von KonstantenBerechnung (Index 1 bis 3).</summary>
		private void EingabenÜbernehmen()
		{
			KonstantenBerechnung.Kantenlaenge = Lese(txtKantenlänge);
			KonstantenBerechnung.Breite = Lese(txtBreite);
			KonstantenBerechnung.typ = Lese(txtTyp);
			for (int i = 1; i <= 3; i++)
			{
				KonstantenBerechnung.mAUL[i] = Lese(m_Eingaben[ZeileMasseAUL, i - 1]);
				KonstantenBerechnung.mABL[i] = Lese(m_Eingaben[ZeileMasseABL, i - 1]);
				KonstantenBerechnung.rhoAUL[i] = Lese(m_Eingaben[ZeileDichteAUL, i - 1]);
				KonstantenBerechnung.rhoABL[i] = Lese(m_Eingaben[ZeileDichteABL, i - 1]);
				KonstantenBerechnung.RückwärmzahlenSoll[i] = Lese(m_Eingaben[ZeileRückwärmzahl, i - 1]);
				KonstantenBerechnung.V[i] = Lese(m_Eingaben[ZeileVolumen, i - 1]);
			}
			KonstantenBerechnung.p1 = Lese(m_Eingaben[ZeileDruck, 0]);
			KonstantenBerechnung.p2 = Lese(m_Eingaben[ZeileDruck, 1]);
		}

		private void buttonRückwärmzahlKonstanten_Click(object sender, EventArgs e)
		{
			try
			{
				EingabenÜbernehmen();
				KonstantenBerechnung.BerechneRückwärmzahlKonstanten();
				KonstantenBerechnung.GleichungRechnen();
				txtKonstante1.Text = KonstantenBerechnung.konstanten[1].ToString(CultureInfo.CurrentCulture);
				txtKonstante2.Text = KonstantenBerechnung.konstanten[2].ToString(CultureInfo.CurrentCulture);
				txtKonstante3.Text = KonstantenBerechnung.konstanten[3].ToString(CultureInfo.CurrentCulture);
			}
			catch (FormatException ex)
			{
				MessageBox.Show(this, ex.Message);
			}
		}

		private void buttonDruckkonstanten_Click(object sender, EventArgs e)
		{
			try
			{
				EingabenÜbernehmen();
				KonstantenBerechnung.Druckkonstanten();
				txtAp.Text = KonstantenBerechnung.ap.ToString(CultureInfo.CurrentCulture);
				txtEp.Text = KonstantenBerechnung.ep.ToString(CultureInfo.CurrentCulture);
			}
			catch (FormatException ex)
			{
				MessageBox.Show(this, ex.Message);
			}
		}

		private void buttonDateienErzeugen_Click(object sender, EventArgs e)
		{
			// Den Ordner im Explorer zeigen gibt es nur unter Windows.
			KonstantenUtilities.ErzeugeKonstantenDateien(Environment.OSVersion.Platform == PlatformID.Win32NT);
		}

		private void buttonDateienEinlesen_Click(object sender, EventArgs e)
		{
			KonstantenUtilities.KonstantenDateienNeuEinlesen();
		}
	}
}
