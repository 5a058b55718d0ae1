using System;

namespace CalvoNor.Net
{
	/// <summary>
	/// Eingabenvalidierungsereignisargumente.
	/// </summary>
	class ExtendedInputValidationEventArgs : EventArgs
	{
		/// <summary>
		/// Ruft <c>true</c> ab, wenn die Eingabe gültig ist, andernfalls <c>false</c>, oder legt den Wert fest.
		/// </summary>
		public bool IsValid { get; set; }

		/// <summary>Ruft den neuen Wert ab.</summary>
		public double NewValue { get; private set; }

		/// <summary>
		/// Ruft den geänderten Neuer Wert ab oder legt ihn fest. (Wert wird intern überschrieben oder <c>null</c>)
		/// </summary>
		public double? ModifiedNewValue { get; set; }

		/// <summary>
		/// NewValue is fixed at creation. Handlers report the value to use through
		/// ModifiedNewValue, and IsValid starts as false.
		/// </summary>
		public ExtendedInputValidationEventArgs(double newValue)
		{
			this.NewValue = newValue;
		}
	}
}
