using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace CalvoNor.Net
{
	/// <summary>
	/// Basis der Programmfenster. Setzt beim Laden und bei jedem Sprachwechsel die Texte der Controls
	/// aus dem TextService mit der Id "&lt;Formular&gt;.&lt;Control&gt;.Text" (auch für Controls in
	/// Benutzersteuerelementen); ohne Text in der Sprache bleibt der Designer-Text stehen. Controls aus
	/// GetExcludedControls (des Formulars und der ILanguageInvariantControlsSupport-Kinder) werden
	/// übersprungen.
	/// </summary>
	internal class WinpolyForm : Form, ILanguageInvariantControlsSupport
	{
		/// <summary>Tooltip des Formulars, den die Eingabefelder für ihre Grenzwerte verwenden.</summary>
		internal class WinpolyToolTip : System.Windows.Forms.ToolTip
		{
		}

		private readonly WinpolyToolTip m_ToolTip = new WinpolyToolTip();
		private bool m_TextServiceAbonniert;

		public WinpolyToolTip ToolTip
		{
			get { return m_ToolTip; }
		}

		/// <summary>True, solange ApplyTexts läuft; Änderungsereignisse der Controls sind dann keine Eingaben.</summary>
		[Browsable(false)]
		public bool InApplyTexts { get; private set; }

		/// <summary>Nach jedem Setzen der Texte.</summary>
		public event EventHandler TextsApplied;

		public virtual List<string> GetExcludedControls()
		{
			return new List<string>();
		}

		protected override void OnLoad(EventArgs e)
		{
			if (!UIUtilities.IsDesignerHosted(this))
			{
				TexteSetzen();
				TextService.Instance.PropertyChanged += TextService_PropertyChanged;
				m_TextServiceAbonniert = true;
			}

			base.OnLoad(e);
		}

		private void TextService_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "CurrentLanguage")
			{
				TexteSetzen();
			}
		}

		/// <summary>
		/// InApplyTexts gilt für den ganzen Aufruf, auch für das, was Überschreibungen nach
		/// base.ApplyTexts() tun (z.B. Comboboxen neu füllen).
		/// </summary>
		private void TexteSetzen()
		{
			InApplyTexts = true;
			try
			{
				ApplyTexts();
			}
			finally
			{
				InApplyTexts = false;
			}

			if (TextsApplied != null)
			{
				TextsApplied(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Setzt die Texte des Formulars und aller Controls. Abgeleitete Formulare setzen danach ihre
		/// im Code gebildeten Texte.
		/// </summary>
		protected virtual void ApplyTexts()
		{
			string text = HoleText(this.Name + ".Text");
			if (text != null)
			{
				this.Text = text;
			}

			ApplyTextsInternal(this);
		}

		/// <summary>
		/// Setzt die Texte der Kinder von <paramref name="control"/>, z.B. eines neu erzeugten
		/// Produkt-Controls, das noch nicht im Formular liegt.
		/// </summary>
		protected void ApplyTextsInternal(Control control)
		{
			List<string> ausgeschlossen = GetExcludedControls() ?? new List<string>();
			ApplyTextsInternal(control, ausgeschlossen);
		}

		private void ApplyTextsInternal(Control control, List<string> ausgeschlossen)
		{
			ILanguageInvariantControlsSupport support = control as ILanguageInvariantControlsSupport;
			if (support != null && control != this)
			{
				List<string> eigene = support.GetExcludedControls();
				if (eigene != null)
				{
					ausgeschlossen = new List<string>(ausgeschlossen);
					ausgeschlossen.AddRange(eigene);
				}
			}

			foreach (Control kind in control.Controls)
			{
				if (!ausgeschlossen.Contains(kind.Name))
				{
					SetzeText(kind);
				}

				ApplyTextsInternal(kind, ausgeschlossen);
			}
		}

		/// <summary>
		/// Eingabe- und Auswahlfelder zeigen Werte, NumberLabels bilden ihren Text selbst (mit Einheit),
		/// Benutzersteuerelemente haben keinen sichtbaren Text: sie werden nicht gesetzt.
		/// </summary>
		private void SetzeText(Control control)
		{
			if (String.IsNullOrEmpty(control.Name) || control is TextBoxBase || control is ListControl
				|| control is UpDownBase || control is NumberLabel || control is UserControl)
			{
				return;
			}

			string text = HoleText(this.Name + "." + control.Name + ".Text");
			if (text != null)
			{
				control.Text = text;
			}
		}

		/// <summary>
		/// Text der aktuellen Sprache (sonst der Ersatzsprache) oder null, wenn die Id fehlt; der
		/// TextService liefert für eine fehlende Id "&lt;Id&gt;".
		/// </summary>
		private static string HoleText(string textId)
		{
			string text = TextService.Get(textId);
			return text == "<" + textId + ">" ? null : text;
		}

		protected override void Dispose(bool disposing)
		{
			if (m_TextServiceAbonniert)
			{
				TextService.Instance.PropertyChanged -= TextService_PropertyChanged;
				m_TextServiceAbonniert = false;
			}

			if (disposing)
			{
				m_ToolTip.Dispose();
			}

			base.Dispose(disposing);
		}
	}
}
