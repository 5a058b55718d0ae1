using System;

namespace CalvoNor.Net
{
	/// <summary>
	/// Fragt beim Besitzer einer Ausgabebox den Parameter für die Umrechnung des angezeigten Wertes
	/// ab (z.B. EnthalpieConverterParameters für BTU/lb).
	/// </summary>
	class ConverterParameterRequestedEventArgs : EventArgs
	{
		/// <summary>Gibt an, ob der Parameter für den zweiten Wert der Box gefragt ist.</summary>
		public bool IsSecondary { get; private set; }

		/// <summary>Der Parameter für die Umrechnung; bleibt er null, wird ohne Parameter umgerechnet.</summary>
		public object ConverterParameter { get; set; }

		public ConverterParameterRequestedEventArgs(bool isSecondary)
		{
			this.IsSecondary = isSecondary;
		}
	}
}
