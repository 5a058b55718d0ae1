using System;
using System.Collections.Generic;

namespace CalvoNor.Net
{
	/// <summary>
	/// kWert (W/m²K) über der Spaltgeschwindigkeit (m/s) eines Gegenstromtyps. Jeder Messpunkt
	/// ergibt aus seinem trockenen Wirkungsgrad einen kWert (Umkehrung der Formel nach VDI 2094 in
	/// GegenstromBerechnungen.BerechneWirkungsgrad, Bezug Außenluft); durch den ersten und den
	/// letzten Messpunkt wird k = a·v^b gelegt. Es werden mindestens zwei Messpunkte gebraucht.
	/// </summary>
	internal class GegenstromkWertKurve
	{
		private readonly Potenzfunktion m_Kurve;

		public GegenstromkWertKurve(List<GegenstromMesspunkt2> messpunkte)
		{
			List<VorgabePunkt> punkte = new List<VorgabePunkt>();
			foreach (GegenstromMesspunkt2 messpunkt in messpunkte)
			{
				WirkungsgradMesspunkt wirkungsgrad = messpunkt.Wirkungsgrad;
				// Die Spaltgeschwindigkeit ist die doppelte Anströmgeschwindigkeit, hier über beide
				// Luftseiten gemittelt, wie der gemittelte kWert der Berechnung.
				double spaltGeschwindigkeit = messpunkt.BerechneAnströmgeschwindigkeit(wirkungsgrad.MasseAussenluft, wirkungsgrad.DichteAussenluft)
					+ messpunkt.BerechneAnströmgeschwindigkeit(wirkungsgrad.MasseAbluft, wirkungsgrad.DichteAbluft);
				punkte.Add(new VorgabePunkt(spaltGeschwindigkeit, BerechneKWert(messpunkt)));
			}
			m_Kurve = new Potenzfunktion(punkte[0], punkte[punkte.Count - 1]);
		}

		public double BerechnekWert(double spaltGeschwindigkeit)
		{
			return m_Kurve.BerechneY(spaltGeschwindigkeit);
		}

		private static double BerechneKWert(GegenstromMesspunkt2 messpunkt)
		{
			IGegenstromAufbau aufbau = messpunkt.GegenstromAufbau;
			GegenstromTypBeschreibung typ = new GegenstromTypBeschreibung(aufbau.TypFilter.Baureihe.Value, aufbau.TypFilter.HöhenTyp.Value, aufbau.TypFilter.PlattenabstandTyp.Value);
			double heizfläche = GegenstromUtilities.HoleHeizflächeInQuadratmeter(typ, GegenstromBerechnungen.BerechneAktiveBreite(typ, aufbau.Breite));
			WirkungsgradMesspunkt wirkungsgrad = messpunkt.Wirkungsgrad;
			if (Math.Abs(wirkungsgrad.MasseAussenluft - wirkungsgrad.MasseAbluft) < 0.00001)
			{
				return GegenstromUtilities.BerechneKWert(wirkungsgrad.MasseAussenluft, wirkungsgrad.WirkungsgradAussenluft, heizfläche);
			}

			// ε = (1 - e^(NTU·(r-1))) / (1 - r·e^(NTU·(r-1))) nach NTU aufgelöst, r = AUL / ABL.
			double r = wirkungsgrad.MasseAussenluft / wirkungsgrad.MasseAbluft;
			double nTU = Math.Log((1 - r * wirkungsgrad.WirkungsgradAussenluft) / (1 - wirkungsgrad.WirkungsgradAussenluft)) / (1 - r);
			return nTU * 1004 * wirkungsgrad.MasseAussenluft / heizfläche;
		}
	}
}
