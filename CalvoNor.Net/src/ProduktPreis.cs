/*
 * Immutable pairing of a price amount with its currency text.
 */
namespace CalvoNor.Net
{
	public class ProduktPreis
	{
		public double Preis { get; }
		public string Währung { get; }

		public ProduktPreis(double preis, string währung)
		{
			Preis = preis;
			Währung = währung;
		}
	}
}
