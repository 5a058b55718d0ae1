using System.Drawing;

namespace CalvoNor.Net
{
	/// <summary>
	/// Zeigt die Warnungen und Hinweise beider Fälle, je mit dem Symbol der schwersten Meldung.
	/// </summary>
	internal partial class frmMeldungen : WinpolyForm
	{
		public frmMeldungen(string textFall1, Image bildFall1, string textFall2, Image bildFall2)
		{
			InitializeComponent();
			this.txtFall1.Text = textFall1;
			this.pictureBoxFall1.Image = bildFall1;
			this.txtFall2.Text = textFall2;
			this.pictureBoxFall2.Image = bildFall2;
		}
	}
}
