namespace CalvoNor.Net
{
    using System;

    /// <summary>
    /// Kapselt eine Meldung, die in einem Dialog angezeigt werden kann.
    /// </summary>
    internal class Meldung
    {
        /// <summary>
        /// Liefert die Id der Meldung.
        /// </summary>
        public Int32 MeldungsId { get; }

        /// <summary>
        /// Liefert den Text der Meldung.
        /// </summary>
        public string Text { get; }

        /// <summary>
        /// Liefert die Art der Meldung.
        /// </summary>
        public MeldungsTyp Typ { get; }

        /// <summary>
        /// Liefert den zusätzlichen Daten, die mit der Meldung gespeichert wurden
        /// </summary>
        public object Daten { get; }

        /// <summary>
        /// This form always produces a Warnung and leaves Daten null.
        /// </summary>
        public Meldung(Int32 code, String text)
        {
            MeldungsId = code;
            Text = text;
            Typ = MeldungsTyp.Warnung;
        }

        /// <summary>
        /// Daten is optional and stays null when omitted.
        /// </summary>
        public Meldung(Int32 code, String text, MeldungsTyp meldungsTyp, Object daten = null)
        {
            MeldungsId = code;
            Text = text;
            Typ = meldungsTyp;
            Daten = daten;
        }


	}
}
