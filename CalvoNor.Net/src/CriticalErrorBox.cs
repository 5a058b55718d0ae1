using System.Windows.Forms;

namespace CalvoNor.Net
{
	/// <summary>
	/// Zeigt das Protokoll eines unbehandelten Fehlers. Verwendet bewusst keine Texte des
	/// TextService, da der Fehler auch beim Laden der Texte entstanden sein kann.
	/// </summary>
	internal partial class CriticalErrorBox : Form
	{
		public CriticalErrorBox(string fehlerText)
		{
			InitializeComponent();
			this.txtFehler.Text = fehlerText;
		}
	}
}
