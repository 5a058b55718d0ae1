namespace CalvoNor.Net
{
	/// <summary>
	/// Beschreibt den zweiten Teil einer NumberLabel-Beschriftung ("Text [Einheit] / Text2 [Einheit2]:").
	/// </summary>
	class NumberLabelOutputDescription
	{
		/// <summary>Hat Vorrang vor <see cref="AlternativeUnit"/>.</summary>
		public PhysicalQuantityType? PhysicalQuantityType { get; private set; }

		/// <summary>Feste Einheit, wenn keine physikalische Grösse angegeben ist.</summary>
		public string AlternativeUnit { get; private set; }

		public string AlternativeTextId { get; private set; }

		public NumberLabelOutputDescription(PhysicalQuantityType? grösse, string fixeEinheit, string labelTextId)
		{
			this.PhysicalQuantityType = grösse;
			this.AlternativeUnit = fixeEinheit;
			this.AlternativeTextId = labelTextId;
		}
	}
}
