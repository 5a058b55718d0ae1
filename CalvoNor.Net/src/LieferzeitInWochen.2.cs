namespace CalvoNor.Net
{
    /// <summary>
    /// Datendefinition für die Anzeige der Lieferzeit
    /// </summary>
    internal class LieferzeitInWochen
    {

        public int? Von { get; private set; }

        public int? Bis { get; private set; }

        /// <summary>
        /// Either bound may be null. Nothing checks that von is not greater than bis.
        /// </summary>
        public LieferzeitInWochen(int? von, int? bis)

        {
            Von = von;
            Bis = bis;
        }

		
	}
}
