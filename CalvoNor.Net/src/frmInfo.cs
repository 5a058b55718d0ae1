/*
 * Info dialog showing the application name and version, which is computed at startup rather than
 * taken from the language texts.
 */
using System.Collections.Generic;

namespace CalvoNor.Net
{
	/// <summary>
	/// Info-Fenster mit Programmname und Version.
	/// </summary>
	internal partial class frmInfo : WinpolyForm
	{
		public frmInfo()
		{
			InitializeComponent();
			this.lblApplikation.Text = UIUtilities.HoleApplikationsNameMitVersion(Program.GetStartupEnvironmentMode());
		}

		public override List<string> GetExcludedControls()
		{
			// Excluded so loading or switching language never overwrites the computed label text.
			return new List<string> { lblApplikation.Name };
		}
	}
}
