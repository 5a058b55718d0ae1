namespace CalvoNor.Net
{
	/// <summary>
	/// Beschreibt die Ausgabe eines (zweiten) Wertes in einer NumberOutputTextBox.
	/// </summary>
	class NumberValueOutputDescription
	{
		/// <summary>Index des Wertes im Werte-Array der Ergebniszeile.</summary>
		public int WertNrImArray { get; private set; }

		public bool IsSecondValue { get; private set; }

		/// <summary>Null: der Wert wird mit <see cref="Precision"/> fest formatiert.</summary>
		public PhysicalQuantityType? PhysicalQuantityType { get; private set; }

		public int? Precision { get; private set; }

		public int ExtraPrecision { get; set; }

		public bool AppendUnit { get; set; }

		public AlternativAusgabeTyp AlternativAusgabeTyp { get; private set; }

		public NumberValueOutputDescription(int wertNrImArray, bool isSecondValue, PhysicalQuantityType? grösse, int? genauigkeit, AlternativAusgabeTyp ausgabeTyp)
		{
			this.WertNrImArray = wertNrImArray;
			this.IsSecondValue = isSecondValue;
			this.PhysicalQuantityType = grösse;
			this.Precision = genauigkeit;
			this.AlternativAusgabeTyp = ausgabeTyp;
		}
	}
}
