using System;

namespace CalvoNor.Net
{
	/// <summary>
	/// Er wird verwendet, um Änderungen der Ergebnisberechnungen zu signalisieren.
	/// </summary>
	class ErgebnisseChangedEventArgs : EventArgs
	{
		/// <summary>Gibt den Fall, bei dem die Ergebnisse geändert wurden.</summary>
		/// <value>Der Fall.</value>
		public Fall Fall { get; private set; }

		/// <summary>
		/// Initialisiert eine neue Instanz des <see cref="ErgebnisseChangedEventArgs"/> Klasse.
		/// </summary>
		/// <param name="fall">Der Fall.</param>
		public ErgebnisseChangedEventArgs(Fall fall)
		{
			// Set once at construction; handlers only read it.
			this.Fall = fall;
		}
	}
}
