using System.Collections.Generic;
using System.Windows.Forms;

namespace CalvoNor.Net
{
	/// <summary>
	/// Listet die erweiterten Ergebnisse des Produkts (Name und Wert je Zeile).
	/// </summary>
	internal partial class frmErweiterteErgebnisse : WinpolyForm
	{
		public frmErweiterteErgebnisse(List<NamedValue> zeilen)
		{
			InitializeComponent();
			foreach (NamedValue zeile in zeilen)
			{
				this.listViewErgebnisse.Items.Add(new ListViewItem(new[] { zeile.Name, zeile.Value }));
			}
		}
	}
}
