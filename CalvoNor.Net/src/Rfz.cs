/*
 * Computes a Rückfeuchtzahl from two inflow velocities. RfzKurve adds per-type offsets to the
 * measured points and keeps one RfzKurveFürFall for each pairing of summer/winter with
 * Standard/AHRI. Each RfzKurveFürFall converts its points into velocity/Rfz pairs through the
 * IRfzBerechnung of the shared RfzTauscherTyp, and builds its curves on the first query. A query
 * averages the two velocities. It then evaluates a parabola through the measured points, a
 * parabola toward zero velocity below them, or one of two straight lines above them.
 */
using System;
using System.Collections.Generic;

namespace CalvoNor.Net
{
	/// <summary>
	/// Die Rückfeuchtzahl Kurve
	/// </summary>
	internal class RfzKurve
	{
		/// <summary>
		/// One curve per season and environment mode; the overload taking a bool picks among them.
		/// </summary>
		private readonly RfzKurveFürFall m_SommerfallStandard;
		private readonly RfzKurveFürFall m_WinterfallStandard;
		private readonly RfzKurveFürFall m_SommerfallAhri;
		private readonly RfzKurveFürFall m_WinterfallAhri;

		public object Typ { get; private set; }

		public double Breite { get; private set; }

		public RfzKurve(object typ, double breite, List<RfzMesspunkt> winterMesspunkte, List<RfzMesspunkt> sommerMesspunkte, IRfzBerechnung berechnung, KonstantenKorrekturen standard, KonstantenKorrekturen ahri)
		{
			Typ = typ;
			Breite = breite;
			RfzTauscherTyp tauscherTyp = new RfzTauscherTyp(typ, berechnung, breite);

			// All four curves share one RfzTauscherTyp instance. The Standard and AHRI curves get
			// separately corrected copies of the same measured points, so the input lists are not
			// changed.
			m_WinterfallStandard = new RfzKurveFürFall(tauscherTyp, HoleKorrigierteMesspunkte(winterMesspunkte, standard, typ.ToString()), EnvironmentMode.Standard);
			m_SommerfallStandard = new RfzKurveFürFall(tauscherTyp, HoleKorrigierteMesspunkte(sommerMesspunkte, standard, typ.ToString()), EnvironmentMode.Standard);
			m_WinterfallAhri = new RfzKurveFürFall(tauscherTyp, HoleKorrigierteMesspunkte(winterMesspunkte, ahri, typ.ToString()), EnvironmentMode.AHRI);
			m_SommerfallAhri = new RfzKurveFürFall(tauscherTyp, HoleKorrigierteMesspunkte(sommerMesspunkte, ahri, typ.ToString()), EnvironmentMode.AHRI);
		}

		public double BerechneRückfeuchtzahl(double t11, double t21, double v11, double v21, EnvironmentMode environmentMode)
		{
			// Summer is chosen only when both temperatures are at least 18. For example, t11 = 20
			// and t21 = 17 gives the winter curve.
			return BerechneRückfeuchtzahl(v11, v21, t11 >= 18 && t21 >= 18, environmentMode);
		}

		private static List<RfzMesspunkt> HoleKorrigierteMesspunkte(List<RfzMesspunkt> messpunkte, KonstantenKorrekturen korrekturBasis, String typ)
		{
			List<RfzMesspunkt> result = new List<RfzMesspunkt>();

			// Offsets are picked by position in the list, 1 to 3, so a fourth point throws
			// NotSupportedException.
			int messPunktIndex = 1;
			foreach (RfzMesspunkt punkt in messpunkte)
			{
				double korrektur;

				KonstantenTypKorrektur korrekturTyp = korrekturBasis.HoleTypKorrektur(typ);

				// The winter or summer offsets depend on the point's own IstWinterfall flag, not
				// on which list the point came from.
				if (punkt.IstWinterfall)
				{
					switch (messPunktIndex)
					{
						case 1:
							korrektur = korrekturTyp.W1RfzOffset;
							break;
						case 2:
							korrektur = korrekturTyp.W2RfzOffset;
							break;
						case 3:
							korrektur = korrekturTyp.W3RfzOffset;
							break;
						default:
							throw new NotSupportedException();
					}
				}
				else
				{
					switch (messPunktIndex)
					{
						case 1:
							korrektur = korrekturTyp.S1RfzOffset;
							break;
						case 2:
							korrektur = korrekturTyp.S2RfzOffset;
							break;
						case 3:
							korrektur = korrekturTyp.S3RfzOffset;
							break;
						default:
							throw new NotSupportedException();
					}
				}

				// The offset is added to the measured Rfz. An offset of 0.02 on an Rfz of 0.80
				// gives 0.82.
				RfzMesspunkt neuerMesspunkt = punkt.Clone((korrektur + punkt.Rfz));
				result.Add(neuerMesspunkt);

				messPunktIndex++;
			}

			return result;

		}

		/// <summary>
		/// Liefert die Rückfeuchtzahl in % wenn der Anlagentyp und die Luftgeschwindigkeit übereinstimmen.
		/// </summary>
		/// <param name="v11">Anströmgeschwindigkeit in m/s</param>
		/// <param name="v21">Anströmgeschwindigkeit in m/s</param>
		/// <param name="istSommerfall">Wird benötigt um den richtigen Leistungsanspruch zu finden</param>
		public double BerechneRückfeuchtzahl(double v11, double v21, bool istSommerfall, EnvironmentMode environmentMode)
		{
			// Any mode other than Standard uses the AHRI curves.
			if (istSommerfall)
			{
				if (environmentMode== EnvironmentMode.Standard)
				{
					return m_SommerfallStandard.BerechneRückfeuchtzahl(v11, v21);
				}
				else
				{
					return m_SommerfallAhri.BerechneRückfeuchtzahl(v11, v21);
				}
			}
			if (environmentMode == EnvironmentMode.Standard)
			{
				return m_WinterfallStandard.BerechneRückfeuchtzahl(v11, v21);
			}
			return m_WinterfallAhri.BerechneRückfeuchtzahl(v11, v21);
		}
	}

	internal class RfzKurveFürFall
	{
		private readonly List<RfzMesspunkt> m_Messpunkte;

		private Parabel m_HauptKurve;
		private Parabel m_KurveVorne;
		private Gerade m_KurveHinten1;
		private Gerade m_KurveHinten2;
		private readonly RfzTauscherTyp m_TauscherTyp;
		private List<VorgabePunkt> m_HauptkurvenPunkte;
		private readonly EnvironmentMode m_EnvironmentMode;
		/// <summary>
		/// Velocity boundary between the first and second straight line above the measured range.
		/// </summary>
		private const double m_MaxHinten1Geschwindigkeit = 6;


		public RfzKurveFürFall(RfzTauscherTyp tauscherTyp, List<RfzMesspunkt> messpunkte, EnvironmentMode environmentMode)
		{
			m_EnvironmentMode = environmentMode;
			m_TauscherTyp = tauscherTyp;
			m_Messpunkte = messpunkte;
		}

		public double BerechneRückfeuchtzahl(double v11, double v21)
		{
			// Curves are built lazily on the first call and then reused.
			if (m_HauptKurve == null)
			{
				ErzeugeKurven();
			}


			double vMittel = (v11 + v21) / 2;

			double rueckFeuchtzahl;
			// Points are reached by index 0 and 2, so ranges assume the first point has the lowest
			// and the third the highest velocity.
			if (vMittel < m_HauptkurvenPunkte[0].X)
			{
				rueckFeuchtzahl = m_KurveVorne.BerechneY(vMittel);
			}
			else if (vMittel > m_HauptkurvenPunkte[2].X) //Für jeden Fall ueber dem Anspruch
			{
				// Between the third point and 6 m/s the line through points 2 and 3 continues the
				// main curve; beyond that, the flatter second line is used.
				if (vMittel <= m_MaxHinten1Geschwindigkeit)
				{
					rueckFeuchtzahl = m_KurveHinten1.BerechneY(vMittel);
				}
				else
				{
					rueckFeuchtzahl = m_KurveHinten2.BerechneY(vMittel);
				}
			}
			else // Den im Bereich des Anspruchs
			{
				rueckFeuchtzahl = m_HauptKurve.BerechneY(vMittel);
			}

			return rueckFeuchtzahl;
		}

		private void ErzeugeKurven()
		{
			// nimmt die Messpunkte als Vorgabepunkte auf
			List<VorgabePunkt> vorgabePunkte = new List<VorgabePunkt>();

			// Erstmal die Hauptpunkte für den Anspruch holen
			foreach (RfzMesspunkt messpunkt in m_Messpunkte)
			{
				// Anströmgeschwindigkeiten
				double v1AUL = BerechneAnströmgeschwindigkeit(messpunkt.MasseAUL, messpunkt.DichteAUL);
				double v1ABL = BerechneAnströmgeschwindigkeit(messpunkt.MasseAUL, messpunkt.DichteABL);

				double v = v1AUL + v1ABL;

				// Y of each main point is the measured Rfz scaled by the factor from
				// BerechneRWZFaktor for this environment mode and season.
				double korrekturFaktor = m_TauscherTyp.RfzBerechnung.BerechneRWZFaktor(m_TauscherTyp.Typ, m_TauscherTyp.Breite, messpunkt.MasseAUL, messpunkt.DichteAUL, messpunkt.MasseABL, messpunkt.DichteABL, messpunkt.IstWinterfall, m_EnvironmentMode);
				double rfz = messpunkt.Rfz * korrekturFaktor;


				vorgabePunkte.Add(new VorgabePunkt(v, rfz));
			}

			// Kurve für den Anspruch
			m_HauptkurvenPunkte = vorgabePunkte;
			// ErzeugeKurven reads indexes 0 to 2, so exactly three corrected points are needed.
			m_HauptKurve = new Parabel(vorgabePunkte);

			// Kurve vor den Anspruch
			var Punkte = new VorgabePunkt[] {new VorgabePunkt(0, .95),
				vorgabePunkte[0],
				vorgabePunkte[1]};

			// The front parabola runs through (0, 0.95) and the first two measured points, so it
			// meets the main curve at the first point.
			m_KurveVorne = new Parabel(Punkte);

			// Kurve hinter den Anspruch
			m_KurveHinten1 = new Gerade(vorgabePunkte[1], vorgabePunkte[2]);

			// lineare Kurve hinten ab max Wert
			double mx = m_MaxHinten1Geschwindigkeit;
			double mRfz;
			// The second line starts where the first one ends. If the third point already lies
			// above 6 m/s, it starts at that point instead, so the curve stays continuous either
			// way.
			if (vorgabePunkte[2].X > m_MaxHinten1Geschwindigkeit)
			{
				mx = vorgabePunkte[2].X;
				mRfz = vorgabePunkte[2].Y;
			}
			else
			{
				mx = m_MaxHinten1Geschwindigkeit;
				mRfz = m_KurveHinten1.BerechneY(mx);
			}

			double mxn = mx + 10;

			// daraus Berechnung
			double mRfzn = mRfz - 0.0177 * (mxn - mx);
			m_KurveHinten2 = new Gerade(new VorgabePunkt(mx, mRfz), new VorgabePunkt(mxn, mRfzn));

		}

		private double BerechneAnströmgeschwindigkeit(double masseProSekunde, double dichte)
		{
			double breite = m_TauscherTyp.Breite;
			object typ = m_TauscherTyp.Typ;
			return m_TauscherTyp.RfzBerechnung.BerechneAnströmGeschwindigkeit(typ, breite, masseProSekunde, dichte);
		}
	}

	/// <summary>
	/// Kapselt einen Rückfeuchtzahl Messpunkt
	/// </summary>
	class RfzMesspunkt
	{
		public double MasseAUL { get; private set; }
		public double DichteAUL { get; private set; }
		public double MasseABL { get; private set; }
		public double DichteABL { get; private set; }
		public double Rfz { get; private set; }
		public bool IstWinterfall { get; private set; }


		public RfzMesspunkt(double masseAUL, double dichteAUL, double masseABL, double dichteABL, double rfz, bool istWinterfall)
		{
			MasseAUL = masseAUL;
			DichteAUL = dichteAUL;
			MasseABL = masseABL;
			DichteABL = dichteABL;
			Rfz = rfz;
			IstWinterfall = istWinterfall;
		}

		/// <summary>
		/// Copies every value except Rfz, which is replaced by neueRFZ.
		/// </summary>
		public RfzMesspunkt Clone(double neueRFZ)
		{

			RfzMesspunkt kopie = new RfzMesspunkt(MasseAUL, DichteAUL, MasseABL, DichteABL, neueRFZ, IstWinterfall);
			return kopie;
		}
	}




	/// <summary>
	/// Kapselt die Information zu einem Tauschertyp
	/// </summary>
	public class RfzTauscherTyp
	{
		/// <summary>
		/// Typ and Breite are passed unchanged to each IRfzBerechnung call.
		/// </summary>
		public object Typ { get; private set; }
		public IRfzBerechnung RfzBerechnung { get; private set; }
		public double Breite { get; private set; }

		public RfzTauscherTyp(object typ, IRfzBerechnung rfzBerechnung, double breite)
		{
			Typ = typ;
			RfzBerechnung = rfzBerechnung;
			Breite = breite;
		}

	}

}
