/*
 * Pairs a pressure-loss point with an efficiency point and computes inflow velocities for the
 * counterflow build attached through SetzeAufbau. GegenstromAufbau stays null until SetzeAufbau is
 * called, and BerechneAnströmgeschwindigkeit reads it, so the build must be set first.
 */
namespace CalvoNor.Net
{
	#region GegenstromMesspunkt2 Class

	/// <summary>
	/// Messpunkt eines Gegenstromtauschers mit Druckverlust und Wirkungsgrad.
	/// </summary>
	internal class GegenstromMesspunkt2
	{
		#region Constructors

		public GegenstromMesspunkt2(DruckverlustMesspunkt2 druckverlust, WirkungsgradMesspunkt wirkungsgrad)
		{
			this.Druckverlust = druckverlust;
			this.Wirkungsgrad = wirkungsgrad;
		}

		#endregion Constructors

		#region Properties

		public DruckverlustMesspunkt2 Druckverlust { get; private set; }

		public IGegenstromAufbau GegenstromAufbau { get; private set; }

		public WirkungsgradMesspunkt Wirkungsgrad { get; private set; }

		#endregion Properties

		#region Methods

		internal void SetzeAufbau(IGegenstromAufbau aufbau)
		{
			this.GegenstromAufbau = aufbau;
		}

		/// <summary>
		/// Builds the type description from the build's TypFilter and turns its Breite into the
		/// active width before the velocity calculation.
		/// </summary>
		internal double BerechneAnströmgeschwindigkeit(double masseProSekunde, double dichte)
		{
			GegenstromTypBeschreibung typ = new GegenstromTypBeschreibung(GegenstromAufbau.TypFilter.Baureihe.Value, GegenstromAufbau.TypFilter.HöhenTyp.Value, GegenstromAufbau.TypFilter.PlattenabstandTyp.Value);
			var aktiveBreite = GegenstromBerechnungen.BerechneAktiveBreite(typ, GegenstromAufbau.Breite);
			return GegenstromBerechnungen.BerechneAnströmGeschwindigkeit(typ, aktiveBreite, masseProSekunde, dichte);
		}

		#endregion Methods
	}

	#endregion GegenstromMesspunkt2 Class
}
