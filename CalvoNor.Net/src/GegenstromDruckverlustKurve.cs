using System.Collections.Generic;

namespace CalvoNor.Net
{
	/// <summary>
	/// Druckverlust (Pa) über Spaltgeschwindigkeit (m/s) und Dichte (kg/m³) eines Gegenstromtyps:
	/// Δp = A·ρ·v^E durch den ersten und den letzten Messpunkt (Potenzfunktion2, Messwerte auf die
	/// Dichte 1 bezogen), mal dem Druckverlustkorrekturfaktor der Platte (ohne Faktor 1).
	/// </summary>
	internal class GegenstromDruckverlustKurve
	{
		private readonly Potenzfunktion2 m_Kurve;

		private readonly double m_KorrekturFaktor;

		public GegenstromDruckverlustKurve(List<GegenstromMesspunkt2> messpunkte, double? korrekturFaktor)
		{
			List<VorgabePunkt2> punkte = new List<VorgabePunkt2>();
			foreach (GegenstromMesspunkt2 messpunkt in messpunkte)
			{
				DruckverlustMesspunkt2 druckverlust = messpunkt.Druckverlust;
				double spaltGeschwindigkeit = messpunkt.BerechneAnströmgeschwindigkeit(druckverlust.Masse, druckverlust.Dichte) * 2;
				punkte.Add(new VorgabePunkt2(1, spaltGeschwindigkeit, druckverlust.Druckverlust / druckverlust.Dichte));
			}
			m_Kurve = new Potenzfunktion2(punkte);
			m_KorrekturFaktor = korrekturFaktor ?? 1;
		}

		public double BerechneDruckverlust(double spaltGeschwindigkeit, double dichte)
		{
			return m_Kurve.BerechneY(dichte, spaltGeschwindigkeit) * m_KorrekturFaktor;
		}
	}
}
