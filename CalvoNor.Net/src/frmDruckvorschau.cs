using System;

namespace CalvoNor.Net
{
	/// <summary>
	/// Seitenansicht des Dokuments des Druck-Clients; "Drucken" druckt über den Client aus der
	/// Vorschau heraus.
	/// </summary>
	internal partial class frmDruckvorschau : WinpolyForm
	{
		private readonly IPrintFormClient m_Client;

		public frmDruckvorschau(IPrintFormClient client)
		{
			InitializeComponent();
			m_Client = client;
			this.printPreviewControl.Document = client.PrintDocument;
		}

		private void buttonDrucken_Click(object sender, EventArgs e)
		{
			m_Client.DirektDrucken(this);
		}
	}
}
