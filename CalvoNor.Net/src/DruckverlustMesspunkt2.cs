namespace CalvoNor.Net
{
	/// <summary>
	/// Gemessener Druckverlust eines Gegenstromtyps: Massenstrom in kg/s, Dichte in kg/m³,
	/// Druckverlust in Pa.
	/// </summary>
	internal class DruckverlustMesspunkt2
	{
		public DruckverlustMesspunkt2(double masse, double dichte, double druckverlust)
		{
			Masse = masse;
			Dichte = dichte;
			Druckverlust = druckverlust;
		}

		public double Masse { get; private set; }

		public double Dichte { get; private set; }

		public double Druckverlust { get; private set; }
	}
}
