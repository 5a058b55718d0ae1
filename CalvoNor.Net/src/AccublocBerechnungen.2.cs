/*
 * Rates an Accubloc exchanger. Berechnen turns the input flows into mass flows, densities and
 * velocities, checks the limits, and then hands the object to Lösungberechnen. Lösungberechnen
 * splits the two streams into a hotter and a colder side, solves the outlet temperatures, and then
 * fills in humidity, leakage, price and weight. Every step reads and writes fields of the one
 * Accubloc passed in, so later steps depend on values set earlier: Baulänge must exist before the
 * leakage data, and M22 before the efficiency rating. The efficiency rating runs Berechnen again
 * on a clone with fixed inputs, and a sentinel in LeistungsEffizienz stops that from recursing.
 * Pricing and weight look up constants by product type, height and storage length, and return
 * false instead of throwing when a lookup is missing.
 */
using AllgemeineTypen.Extensions;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using CalvoNor.Net;

namespace CalvoNor.Net
{
	internal static class AccublocBerechnungen
	{
		/// <summary>
		/// PreisBestimmen gives no price for Sonstige, and Zweimotorig adds a motor position to the
		/// price.
		/// </summary>
		public enum AccublocGrösse
		{
			Einmotorig,
			Zweimotorig,
			Sonstige
		}

		/// <summary>
		/// Upper bound on recovery and effectiveness ratios across this class. It is used directly
		/// in Lösungberechnen and BerechneEffizienz, as the clamp in KorrigiereRFZ, and times 100
		/// for the percentage LeistungsEffizienz.
		/// </summary>
		private static double m_MaxRückWärmezahl = 0.973;

		/// <summary>
		/// Storage lengths that price and weight accept. Passing this check guarantees the key
		/// lookup in IstGeteilt succeeds, because these are the keys of
		/// m_MinQuerschnitteFürTeilung.
		/// </summary>
		private static readonly List<int> m_UnterstützteSpeicherlängen = new List<int>() { 400, 500, 600 };

		/// <summary>
		/// Cross-section in square metres, per storage length, at or above which IstGeteilt treats
		/// a unit up to 2400 high as split; the longer the storage, the smaller the threshold.
		/// </summary>
		private static readonly Dictionary<int, double> m_MinQuerschnitteFürTeilung = new Dictionary<int, double>() // [Accubloct.m2]
		{
			{ 400, 3.00 },
			{ 500, 2.48 },
			{ 600, 2.10 },
		};

		/// <summary>
		/// Share of the hotter stream's humidity drop that is credited to the other stream, in both
		/// BerechneKondensation and BerechneFeuchteÜberTragungAufKondensationsBasis.
		/// </summary>
		private const double m_ÜbertragenerFeuchteAnteil = 0.87;

		/// <summary>
		/// Entry point. Resets Berechnet, derives mass flows, densities and operating volumes for
		/// the selected flow method, validates sizes and velocities, then solves. Berechnet becomes
		/// true only after every step succeeds; any invalid input throws a CalvonorException.
		/// </summary>
		public static void Berechnen(Accubloc tauscher)
		{
			// Cleared first so that a call which throws part way leaves the object marked as not
			// calculated, even if an earlier call succeeded.
			tauscher.Berechnet = false;
			// L is read later by the pressure drop lookup, Baulänge, pricing, weight and
			// IstGeteilt, so it must be set before any of them.
			tauscher.L = Accubloc.HoleSpeicherlänge(tauscher.AccublocTyp);

			switch (tauscher.Methode)
			{
				// Both streams get the same density from the Level, and the given volumes double
				// as operating volumes. Example: V11 = 3600 with density 1.2 gives M11 = 3600 *
				// 1.2 / 3600 = 1.2.
				case AllgemeineTypen.VolumenstromTyp.StandardVolumen:
					if (tauscher.V11 == 0)
						throw new CalvonorException(CalvonorExceptionType.VolumenstromFortluftNichtDefiniert);
					if (tauscher.V21 == 0)
						throw new CalvonorException(CalvonorExceptionType.VolumenstromAussenluftNichtDefiniert);

					tauscher.rho11 = BerechneStandardVolumenDichte(tauscher.Level);
					tauscher.M11 = tauscher.V11 * tauscher.rho11 / 3600d;

					tauscher.rho21 = BerechneStandardVolumenDichte(tauscher.Level);
					tauscher.M21 = tauscher.V21 * tauscher.rho21 / 3600d;

					tauscher.BetriebsvolumenAbluft = tauscher.V11;
					tauscher.BetriebsvolumenAussenluft = tauscher.V21;
					break;
				// Here the mass flows are the inputs; V11 and V21 are overwritten by M * 3600 /
				// rho, with rho taken at each inlet's temperature and humidity (humidity divided
				// by 1000).
				case AllgemeineTypen.VolumenstromTyp.Massenstrom:
					if (tauscher.M11 == 0)
						throw new CalvonorException(CalvonorExceptionType.MassenstromFortluftNichtDefiniert);
					if (tauscher.M21 == 0)
						throw new CalvonorException(CalvonorExceptionType.MassenstromAussenluftNichtDefiniert);

					tauscher.rho11 = HXFormeln.rho(tauscher.p, tauscher.x11 / 1000d, tauscher.t11);
					tauscher.V11 = (tauscher.M11 * 3600) / tauscher.rho11;

					tauscher.rho21 = HXFormeln.rho(tauscher.p, tauscher.x21 / 1000d, tauscher.t21);
					tauscher.V21 = (tauscher.M21 * 3600) / tauscher.rho21;

					tauscher.BetriebsvolumenAbluft = tauscher.V11;
					tauscher.BetriebsvolumenAussenluft = tauscher.V21;
					break;
				// Mass flows use one nominal density for both streams, while operating volumes use
				// each stream's own inlet density. So V11 stays as entered and
				// BetriebsvolumenAbluft can differ from it.
				case AllgemeineTypen.VolumenstromTyp.NennVolumen:
					if (tauscher.V11 == 0)
						throw new CalvonorException(CalvonorExceptionType.VolumenstromFortluftNichtDefiniert);
					if (tauscher.V21 == 0)
						throw new CalvonorException(CalvonorExceptionType.VolumenstromAussenluftNichtDefiniert);

					double rhoNain = HXFormeln.BerechneNennvolumenDichte(tauscher.Level);

					tauscher.M11 = tauscher.V11 * rhoNain / 3600;
					tauscher.M21 = tauscher.V21 * rhoNain / 3600;
					// BetriebsDichte
					tauscher.rho11 = HXFormeln.rho(tauscher.p, tauscher.x11 / 1000, tauscher.t11);
					tauscher.rho21 = HXFormeln.rho(tauscher.p, tauscher.x21 / 1000, tauscher.t21);

					tauscher.BetriebsvolumenAbluft = (tauscher.M11 * 3600) / tauscher.rho11;
					tauscher.BetriebsvolumenAussenluft = (tauscher.M21 * 3600) / tauscher.rho21;
					break;
			}
			// Geschwindigkeiten
			if (tauscher.Breite == 0)
				throw new CalvonorException(CalvonorExceptionType.BreiteNichtDefiniert);
			if (tauscher.Höhe == 0)
				throw new CalvonorException(CalvonorExceptionType.HöheNichtDefiniert);
			// Example: an operating volume of 7200 with Af = 1 gives 2.0. Each stream must lie
			// within 0.5 to 20, bounds included, or a CalvonorException is thrown.
			tauscher.GeschwindigkeitAbluft = BerechneGeschwindigkeit(tauscher.BetriebsvolumenAbluft, tauscher.Af);
			tauscher.GeschwindigkeitAussenluft = BerechneGeschwindigkeit(tauscher.BetriebsvolumenAussenluft, tauscher.Af);
			if (tauscher.GeschwindigkeitAbluft < 0.5)
				throw new CalvonorException(CalvonorExceptionType.AnströmVzuKlein);
			if (tauscher.GeschwindigkeitAbluft > 20)
				throw new CalvonorException(CalvonorExceptionType.AnströmgeschwindikeitZuGross);
			if (tauscher.GeschwindigkeitAussenluft < 0.5)
				throw new CalvonorException(CalvonorExceptionType.AnströmVzuKlein);
			if (tauscher.GeschwindigkeitAussenluft > 20)
				throw new CalvonorException(CalvonorExceptionType.AnströmgeschwindikeitZuGross);

			// MaxDifferenzdruck
			tauscher.MaxDifferenzDruck = AccublocUtilities.HoleMaximalenDifferenzDruckWert(tauscher);
			// The thrown exception carries the maximum as a pressure-difference parameter, so the
			// message can show the limit.
			if (tauscher.DifferenzDruck > tauscher.MaxDifferenzDruck)
			{
				CalvonorException ex = new CalvonorException(CalvonorExceptionType.DifferenzdruckZuGross, "Fehlermeldungen.DifferenzdruckZuGross", false,
					new PhysicalQuantityParameter[] { new PhysicalQuantityParameter(PhysicalQuantityType.PressureDifference, AccublocUtilities.HoleMaximalenDifferenzDruckWert(tauscher), true) });
				throw ex;
			}

			// Operating pressure drops use the operating velocity and the inlet density of each
			// stream.
			tauscher.DruckverlustAbluft = Accubloc.Druckverlust(tauscher.AccublocTyp, tauscher.GeschwindigkeitAbluft, tauscher.rho11);
			tauscher.DruckverlustAussenluft = Accubloc.Druckverlust(tauscher.AccublocTyp, tauscher.GeschwindigkeitAussenluft, tauscher.rho21);

			double standardDichte = 1.2;

			// Standard drops re-express each mass flow as a volume at density 1.2, so they do not
			// depend on the flow method or the inlet state. Example: M11 = 1.5 gives 1.5 * 3600 /
			// 1.2 = 4500.
			double standardGeschwindigkeitAbluft = BerechneGeschwindigkeit(tauscher.M11 * 3600 / standardDichte, tauscher.Af);
			double standardGeschwindigkeitAussenluft = BerechneGeschwindigkeit(tauscher.M21 * 3600 / standardDichte, tauscher.Af);
			tauscher.StandardDruckverlustAbluft = Accubloc.Druckverlust(tauscher.AccublocTyp, standardGeschwindigkeitAbluft, standardDichte);
			tauscher.StandardDruckverlustAussenluft = Accubloc.Druckverlust(tauscher.AccublocTyp, standardGeschwindigkeitAussenluft, standardDichte);

			// Baulänge is L plus a fixed allowance. Example: L = 500, not liegend, velocities 1.5
			// and 2.5 give 500 + 1080 = 1580, because both velocities must be below 2 for the 880
			// allowance. BerechneDichtigkeitsdaten inside Lösungberechnen reads this value, so it
			// must be set before the type check and solve that follow.
			if (tauscher.AnordnungLiegend)
			{
				tauscher.Baulänge = tauscher.L + 1180;
			}
			else
			{
				if (tauscher.GeschwindigkeitAbluft < 2 && tauscher.GeschwindigkeitAussenluft < 2)
					tauscher.Baulänge = tauscher.L + 880;
				else
					tauscher.Baulänge = tauscher.L + 1080;
			}

			// Typenkontrolle
			if (AccublocDatenpunkte.HoleAlleTypen().Contains(tauscher.AccublocTyp) == false)
				throw new CalvonorException(CalvonorExceptionType.UngültigeSpeicherlänge);

			// Berechnung durchführen
			if (Lösungberechnen(tauscher))
			{
				// Enthalpien
				tauscher.h12 = HXFormeln.h(tauscher.x12 / 1000, tauscher.t12);
				// The enthalpies need the outlet temperatures and humidities that Lösungberechnen
				// has just written. The following RFZ is 0 when both inlet humidities are equal.
				// Example: x11 = 10, x21 = 4, x22 = 7 give (7 - 4) / (10 - 4) = 0.5.
				tauscher.h22 = HXFormeln.h(tauscher.x22 / 1000, tauscher.t22);
				// RFZ
				tauscher.RFZ = (tauscher.x11 - tauscher.x21) != 0 ? (tauscher.x22 - tauscher.x21) / (tauscher.x11 - tauscher.x21) : 0;
				// Reads the outlet humidities and both mass flows, so it must come after the
				// solve.
				BerechneKondensation(tauscher);
				// Leistung
				tauscher.Leistung = System.Math.Abs(tauscher.M21 * (tauscher.h22 - tauscher.h21));
				// Volumenströme
				switch (tauscher.Methode)
				{
					// For standard volumes, outlet volume and density are copied from the inlet
					// and mass follows from them. The other two methods keep the mass flow
					// constant and recompute density at the outlet state.
					case AllgemeineTypen.VolumenstromTyp.StandardVolumen:
						tauscher.V12 = tauscher.V11;
						tauscher.rho12 = tauscher.rho11;
						tauscher.M12 = tauscher.V12 * tauscher.rho12 / 3600;

						tauscher.rho22 = tauscher.rho21;
						tauscher.V22 = tauscher.V21;
						tauscher.M22 = tauscher.V22 * tauscher.rho22 / 3600;
						break;
					case AllgemeineTypen.VolumenstromTyp.Massenstrom:
					case AllgemeineTypen.VolumenstromTyp.NennVolumen:
						tauscher.M12 = tauscher.M11;
						tauscher.rho12 = HXFormeln.rho(tauscher.p, tauscher.x12 / 1000, tauscher.t12);
						tauscher.V12 = (tauscher.M12 * 3600) / tauscher.rho12;

						tauscher.M22 = tauscher.M21;
						tauscher.rho22 = HXFormeln.rho(tauscher.p, tauscher.x22 / 1000, tauscher.t22);
						tauscher.V22 = (tauscher.M22 * 3600) / tauscher.rho22;
						break;
				}
				// M22, set just above, becomes both mass flows of the clone rated inside, so this
				// call must stay after the outlet flow switch.
				BerechneEffizienz(tauscher);

				HX hx = new HX(tauscher.Level);
				tauscher.FeuchtTemperatur12 = hx.FeuchtTemperaturBeiTrockenTemperaturUndAbsoluterFeuchte(tauscher.t12, tauscher.x12);
				tauscher.FeuchtTemperatur22 = hx.FeuchtTemperaturBeiTrockenTemperaturUndAbsoluterFeuchte(tauscher.t22, tauscher.x22);

				// Set only here, after every step has finished without throwing.
				tauscher.Berechnet = true;
			}
			else
				throw new CalvonorException(CalvonorExceptionType.BerechnungGescheitert);
		}

		/// <summary>
		/// Divides the hourly volume by 3600 and by af. Example: 9000 and af = 0.5 give 5.0.
		/// </summary>
		private static double BerechneGeschwindigkeit(double volumen, double af)
		{
			return (volumen / 3600d) / af;
		}

		/// <summary>
		/// The hotter inlet is chosen by t11 &gt; t21; on a tie the outdoor stream counts as hot.
		/// Kondensat = ((xHT - xHF) / k * 0.87 - (xGF - xGT)) * MHT * 3.6, with k = MGT / MHT.
		/// Example: xHT = 10, xHF = 6, xGT = 4, xGF = 7, both masses 1 gives (3.48 - 3) * 3.6 =
		/// 1.728.
		/// </summary>
		private static void BerechneKondensation(Accubloc accubloc)
		{
			double xHT;
			double xGT;
			double xHF;
			double xGF;
			double MHT;
			double MGT;
			if (accubloc.t11 > accubloc.t21)    // heißer Teil ist Fortluft
			{
				MHT = accubloc.M11;
				MGT = accubloc.M21;
				xHT = accubloc.x11;
				xGT = accubloc.x21;
				xHF = accubloc.x12;
				xGF = accubloc.x22;
			}
			else
			{
				MHT = accubloc.M21;
				MGT = accubloc.M11;
				xHT = accubloc.x21;
				xGT = accubloc.x11;
				xHF = accubloc.x22;
				xGF = accubloc.x12;
			}
			double k = MGT / MHT;
			double kondensat = ((((double)xHT - (double)xHF) / (k)) * m_ÜbertragenerFeuchteAnteil - ((double)xGF - (double)xGT)) * (double)MHT * 3600 / (double)1000;
			accubloc.Kondensat = kondensat;
		}

		/// <summary>
		/// Aluminium storage always uses the condensation model. Otherwise summer sorption applies
		/// only when both inlets are at least 18, so t11 = 22 with t21 = 17 takes the winter path.
		/// </summary>
		private static void BerechneFeuchteÜbertragung(Accubloc accubloc)
		{
			if (accubloc.SpeicherMaterial == AccublocTypen.SpeicherMaterial.Aluminium)
			{
				BerechneFeuchteÜbertragungAluminium(accubloc);
			}
			else if (accubloc.t11 >= 18 && accubloc.t21 >= 18)
			{
				BerechneFeuchteÜbertragungSorptionSommer(accubloc);
			}
			else
			{
				BerechneFeuchteÜbertragungSorptionWinter(accubloc);
			}
		}

		/// <summary>
		/// Winter first applies the condensation result and replaces it with sorption only when its
		/// humidity ratio falls below corrRWZ. Example: RWZ = 0.8 gives corrRWZ = 0.68, and with
		/// x11 = 10, x21 = 4 the sorption transfer is 6 * 0.68 = 4.08.
		/// </summary>
		private static void BerechneFeuchteÜbertragungSorptionWinter(Accubloc accubloc)
		{
			double dFeuchteDifferenz = accubloc.x11 - accubloc.x21;
			// corr rwz, should be: 0.9 * rwz * (1 - 0.15)
			double corrRWZ = KorrigiereRFZ(accubloc.RWZ * 0.85);

			BerechneFeuchteÜberTragungAufKondensationsBasis(accubloc);

			double rFZ = (accubloc.x22 - accubloc.x21) / (accubloc.x11 - accubloc.x21);
			if (rFZ < corrRWZ)
			{
				BerechneFeuchteÜbertragungSorption(accubloc, dFeuchteDifferenz * corrRWZ);
			}
		}

		/// <summary>
		/// The outdoor stream gains the transfer and the exhaust loses the same amount per
		/// kilogram, independent of the mass flows. Example: x21 = 4, x11 = 10, transfer 4.08 give
		/// x22 = 8.08 and x12 = 5.92, unless a saturation ceiling applies.
		/// </summary>
		private static void BerechneFeuchteÜbertragungSorption(Accubloc accubloc, double aussenluftFeuchteÜbertragung)
		{
			// Feuchte außen Sommer
			double xGF = accubloc.x21 + aussenluftFeuchteÜbertragung;
			// The ceiling uses the outlet temperature t22 that Lösungberechnen has already set. If
			// xGF is capped, the reduced gain is what the exhaust loses below.
			double xGFMax = MaxFeuchteBeiSättigung(accubloc.p, accubloc.t22);

			if (xGF > xGFMax)
				xGF = xGFMax;

			accubloc.x22 = xGF;

			// Feuchte innen
			double xHF = accubloc.x11 - (xGF - accubloc.x21);
			// auf MaxWerte prüfen
			double xHFMax = MaxFeuchteBeiSättigung(accubloc.p, accubloc.t12);

			// Capping only the exhaust value breaks the balance between gain and loss, but keeps
			// phi12 within the ceiling.
			if (xHF > xHFMax)
				xHF = xHFMax;

			accubloc.x12 = xHF;
			accubloc.phi12 = HXFormeln.phi(accubloc.p, accubloc.t12, accubloc.x12 / 1000) * 100;
			accubloc.phi22 = HXFormeln.phi(accubloc.p, accubloc.t22, accubloc.x22 / 1000) * 100;
		}

		/// <summary>
		/// Summer skips the condensation step and applies sorption directly. Example: RWZ = 0.8
		/// gives 0.8 * 0.78 = 0.624.
		/// </summary>
		private static void BerechneFeuchteÜbertragungSorptionSommer(Accubloc accubloc)
		{
			double dFeuchteDifferenz = accubloc.x11 - accubloc.x21;
			// corr rwz, should be: 0.9 * rwz * (1 - 0.15) * (30 / 38)
			double corrRWZ = KorrigiereRFZ(accubloc.RWZ * 0.78);

			BerechneFeuchteÜbertragungSorption(accubloc, dFeuchteDifferenz * corrRWZ);
		}

		/// <summary>
		/// Clamps into 0 to m_MaxRückWärmezahl. Example: RWZ 1.2 * 0.85 = 1.02 becomes 0.973.
		/// </summary>
		private static double KorrigiereRFZ(double RFZ)
		{
			if (RFZ < 0)
			{
				return 0;
			}
			else if (RFZ > m_MaxRückWärmezahl)
			{
				return m_MaxRückWärmezahl;
			}
			else
			{
				return RFZ;
			}
		}

		private static void BerechneFeuchteÜbertragungAluminium(Accubloc accubloc)
		{
			BerechneFeuchteÜberTragungAufKondensationsBasis(accubloc);
		}

		/// <summary>
		/// The hot side is picked as in BerechneKondensation. Here t_G holds the hot stream's
		/// outlet temperature and t_H the cold stream's outlet temperature, so each saturation
		/// check uses the temperature the stream leaves at.
		/// </summary>
		private static void BerechneFeuchteÜberTragungAufKondensationsBasis(Accubloc accubloc)
		{
			double t_G;
			double t_H;
			double M_H;
			double M_G;
			double x_H;
			double x_G;

			bool heißerTeilIstAbluft = true;

			if (accubloc.t11 > accubloc.t21) // heißer Teil ist Abluft
			{
				t_G = accubloc.t12;
				t_H = accubloc.t22;

				M_H = accubloc.M11;
				M_G = accubloc.M21;

				x_H = accubloc.x11;
				x_G = accubloc.x21;
			}
			else     // heißer Teil ist Aussenluft
			{
				heißerTeilIstAbluft = false;

				t_G = accubloc.t22;
				t_H = accubloc.t12;

				M_H = accubloc.M21;
				M_G = accubloc.M11;

				x_H = accubloc.x21;
				x_G = accubloc.x11;
			}

			// Feuchte im heißen Teil
			double phi_H = 99;
			// The hot stream leaves at 99 percent relative humidity at its outlet temperature,
			// unless its inlet is already drier.
			double x_H_neu = HXFormeln.x(phi_H / 100, accubloc.p, t_G) * 1000;

			// A drier inlet means nothing condenses: the outlet keeps the inlet humidity, its phi
			// is recomputed, and the transfer below becomes 0.
			if (x_H_neu > x_H)
			{
				x_H_neu = x_H;
				phi_H = HXFormeln.phi(accubloc.p, t_G, x_H_neu / 1000) * 100;
			}

			// The transfer is per kilogram of hot stream, scaled by M_H / M_G for the cold stream.
			// Example: x_H = 10, x_H_neu = 7, M_H = 2, M_G = 1 give 2.61 and x_G_neu = x_G + 5.22.
			double feuchteTransfer = (x_H - x_H_neu) * m_ÜbertragenerFeuchteAnteil;
			double x_G_neu = x_G + (feuchteTransfer / M_G) * M_H;

			double phi_G = HXFormeln.phi(accubloc.p, t_H, x_G_neu / 1000) * 100;

			// Limits the cold stream to 97 percent relative humidity and recomputes its humidity
			// to match.
			if (phi_G > 97)
			{
				phi_G = 97;
				x_G_neu = HXFormeln.x(phi_G / 100, accubloc.p, t_H) * 1000;
			}

			// Maps the hot and cold results back onto the 12 and 22 fields according to which
			// inlet was hotter.
			if (heißerTeilIstAbluft)
			{
				accubloc.x12 = x_H_neu;
				accubloc.x22 = x_G_neu;
				accubloc.phi12 = phi_H;
				accubloc.phi22 = phi_G;
			}
			else
			{
				accubloc.x12 = x_G_neu;
				accubloc.x22 = x_H_neu;
				accubloc.phi12 = phi_G;
				accubloc.phi22 = phi_H;
			}
		}

		/// <summary>
		/// Sets the rating values first and then caps them. The effectiveness values scale RWZ and
		/// RFZ by the larger-to-smaller mass flow ratio, which is at least 1.
		/// </summary>
		private static void BerechneEffizienz(Accubloc tauscher)
		{
			BerechneEffizienzMitStandardGrössen(tauscher);

			// RWZ-Korr.
			if (tauscher.LeistungsEffizienz > m_MaxRückWärmezahl * 100)
				tauscher.LeistungsEffizienz = m_MaxRückWärmezahl * 100;

			// sensibleEffektivität gem. VDI6022 1100[%] = M1 / M2 * RWZ
			double mRatio = System.Math.Max(tauscher.M11, tauscher.M21) / System.Math.Min(tauscher.M11, tauscher.M21);
			// Example: M11 = 2, M21 = 1, RWZ = 0.45 give 2 * 0.45 = 0.9, which stays below the
			// cap; RWZ = 0.6 would give 1.2, capped to 0.973.
			tauscher.SensibleEffektivitätTrocken = mRatio * tauscher.RWZ; // RFZ(x) mit RWZ(t) ist fast derselbe Wert; dann: korrigiertesRFZ = aktuellesRFZ * 0,95
			if (tauscher.SensibleEffektivitätTrocken > m_MaxRückWärmezahl)
				tauscher.SensibleEffektivitätTrocken = m_MaxRückWärmezahl;
			tauscher.LatenteEffektivität = mRatio * tauscher.RFZ;
			if (tauscher.LatenteEffektivität > m_MaxRückWärmezahl)
				tauscher.LatenteEffektivität = m_MaxRückWärmezahl;
		}

		/// <summary>
		/// Solves outlet temperatures from two lookups of recovery ratio by velocity, one for the
		/// hot stream and one for the cold stream. The cold outlet is t_G + 0.5 * RWZhot * dT + 0.5
		/// * RWZcold * dT * M_H / M_G, and the hot outlet follows from the energy balance. Either
		/// side's effectiveness is capped at m_MaxRückWärmezahl. After writing the temperatures it
		/// runs humidity, leakage, price and weight, each of which reads values set before it.
		/// </summary>
		public static bool Lösungberechnen(Accubloc tauscher)
		{
			double heißergestroGeschwindigkeit = 0;
			double kalterGestroGeschwindigkeit = 0;
			// Temperaturen im heißern Stoom.
			double t_H = 0;
			// Temperaturen im kalten Stoom.
			double t_G = 0;
			// Temperatur im heißern Stroom nach der Schreibe.
			double t_HN = 0;
			// Temperatur im heißern Stroom vor der Schreibe.
			double t_GN = 0;
			// Massenstrom im heißern Strom
			double M_H = 0;
			// Massenstrom im kalten Strom
			double M_G = 0;
			// Feuchte im heißern Strom vor der Schreibe
			double x_H = 0;
			// Feuchte im kalten Strom vor der Schreibe
			double x_G = 0;
			// reltivefeuchte im heißern Strom
			double phi_HN = 0;
			// reltivefeuchte im kalten Strom
			double phi_GN = 0;
			// Feuchte im heißern Strom nach der Schreibe
			double x_HN = 0;
			// Feuchte im kalten Strom nach der Schreibe
			double x_GN = 0;

			// Decides whether the hot or the cold results go into t12, x12 and phi12 in the
			// write-back.
			bool heißerTeilIstAbluft = true;

			if (tauscher.t11 > tauscher.t21)    // t Abluft hoeher als Aussenluft
			{
				heißergestroGeschwindigkeit = tauscher.GeschwindigkeitAbluft;
				kalterGestroGeschwindigkeit = tauscher.GeschwindigkeitAussenluft;
				t_H = tauscher.t11;
				t_G = tauscher.t21;
				M_H = tauscher.M11;
				M_G = tauscher.M21;
				x_H = tauscher.x11;
				x_G = tauscher.x21;
			}
			else if (tauscher.t21 > tauscher.t11)  // t Aussenluft hoeher als Abluft
			{
				heißerTeilIstAbluft = false;

				heißergestroGeschwindigkeit = tauscher.GeschwindigkeitAussenluft;
				kalterGestroGeschwindigkeit = tauscher.GeschwindigkeitAbluft;

				t_H = tauscher.t21;
				t_G = tauscher.t11;
				M_H = tauscher.M21;
				M_G = tauscher.M11;
				x_H = tauscher.x21;
				x_G = tauscher.x11;
			}
			else
			{
				// Equal inlet temperatures give no hot side, and every ratio below would divide by
				// zero.
				throw new CalvonorException(CalvonorExceptionType.TemperaturenUngültig);
			}

			// Rückwärmezahl für jeden Ström bestimmen
			double heißerTeilRWZ = BerechneRWZ(tauscher.AccublocTyp, heißergestroGeschwindigkeit);
			// Example: with both ratios 0.8, t_H = 25, t_G = 5 and equal masses, the cold term is
			// 8 + 8, so t_GN = 21 and t_HN = 9. Both effectivenesses are then 0.8.
			double kalterTeilRWZ = BerechneRWZ(tauscher.AccublocTyp, kalterGestroGeschwindigkeit);

			double RWZm = 0;
			double RWZ2 = 0;

			// Temperatur im Kalten Strom bestimmen
			// RWZm = Integral von RWZHewert(t_H) mit t_H=t_G bis t_HN
			// RWZ2 = Integral von RWZKelewert(t_G) mit t_G=t_G bis t_GN
			// RWZm*(tHoch-tGN)+RWZ2*(tGN-tGTK) = tHoch-tHN
			RWZm = 0.5 * heißerTeilRWZ * (t_H - t_G);
			// Example: M_H = 2, M_G = 1 doubles this term to 16. That gives t_GN = 29 and EffG =
			// 1.2, which the cap below lowers to 0.973, so t_GN = 24.46.
			RWZ2 = 0.5 * kalterTeilRWZ * (t_H - t_G) * M_H / M_G;

			double Term = RWZm + RWZ2;

			// GN auflösen
			t_GN = t_G + Term;

			// Effektivität im kalten STrom
			double EffG = (t_GN - t_G) / (t_H - t_G);

			// wird Grenzwert erreicht?
			if (EffG > m_MaxRückWärmezahl)
			{
				// Continuing the example: t_HN = 25 - 19.46 * 1 / 2 = 15.27 and EffH = 0.4865. The
				// second cap only triggers when M_G exceeds M_H.
				EffG = m_MaxRückWärmezahl;
				// t_gn korrigieren:
				t_GN = t_G + EffG * (t_H - t_G);
			}

			// t HN bestimmen
			t_HN = t_H - (t_GN - t_G) * M_G / M_H;

			// Effektivität im heißern Strom
			var EffH = (t_HN - t_H) / (t_G - t_H);

			// ideale Effektivität?
			if (EffH > m_MaxRückWärmezahl)
			{
				// Caps the hot side and recomputes the cold outlet from the energy balance, so
				// EffG drops below the cap in this case.
				t_HN = t_H + m_MaxRückWärmezahl * (t_G - t_H);
				// neue t_GN bestimmen
				t_GN = t_G + (t_H - t_HN) * M_H / M_G;
				// neue EffH und EffG bestimmen
				EffH = (t_HN - t_H) / (t_G - t_H);
				EffG = (t_GN - t_G) / (t_H - t_G);
			}

			// The humidity values written here are still 0; BerechneFeuchteÜbertragung overwrites
			// x12, x22, phi12 and phi22 on every branch.
			if (heißerTeilIstAbluft)
			{
				tauscher.t12 = t_HN;
				tauscher.t22 = t_GN;
				tauscher.RWZ = EffG;
				tauscher.RWZAbluft = EffH;
				tauscher.x12 = x_HN;
				tauscher.x22 = x_GN;
				tauscher.phi12 = phi_HN;
				tauscher.phi22 = phi_GN;
			}
			else
			{
				tauscher.t12 = t_GN;
				tauscher.t22 = t_HN;
				tauscher.RWZ = EffH;
				tauscher.RWZAbluft = EffG;
				tauscher.x12 = x_GN;
				tauscher.x22 = x_HN;
				tauscher.phi12 = phi_GN;
				tauscher.phi22 = phi_HN;
			}

			// Feuchtigkeitausatschung rechnen
			BerechneFeuchteÜbertragung(tauscher);

			// Dischtheitaüdatten rechnen
			BerechneDichtigkeitsdaten(tauscher);




			// A missing price clears all four price fields, so no stale value from an earlier
			// calculation survives.
			string währung;
			double preis;
			string kundenID;
			DateTime? preisfaktorenZuletztGeändert;
			if (PreisBestimmen(tauscher, out preis, out währung, out kundenID, out preisfaktorenZuletztGeändert))
			{
				tauscher.Preis = preis;
				tauscher.Währung = währung;
				tauscher.m_PreisFaktorenKundenID = kundenID;
				tauscher.m_PreisFaktorenZuletztGeändert = preisfaktorenZuletztGeändert;
			}
			else
			{
				tauscher.Preis = 0;
				tauscher.Währung = null;
				tauscher.m_PreisFaktorenKundenID = null;
				tauscher.m_PreisFaktorenZuletztGeändert = null;
			}

			double gewicht;
			// The bool result is ignored: a failed lookup leaves gewicht at 0, and that is stored.
			GewichtBestimmen(tauscher, out gewicht);
			tauscher.Gewicht = gewicht;


			// Returns only true; a failure surfaces as a thrown exception.
			return true;
		}

		/// <summary>
		/// Returns false, with all outputs already reset, as soon as a required factor or position
		/// is missing. The calculation price is base + width + split + motor + sorption surcharge.
		/// The customer price multiplies it by customer, currency and settings factors and is then
		/// rounded.
		/// </summary>
		private static bool PreisBestimmen(Accubloc accubloc, out double preis, out string währung, out string kundenID, out DateTime? preisfaktorenZuletztGeändert)
		{
			preis = 0;
			währung = null;
			kundenID = null;
			preisfaktorenZuletztGeändert = null;

			if (AllgemeineParameter.KundenfaktorenAC == null)
				return false;

			// L must equal one of the supported lengths after conversion to int.
			int speicherLänge = Convert.ToInt32(accubloc.L);
			if (m_UnterstützteSpeicherlängen.Contains(speicherLänge) == false)
				return false;

			AccublocBerechnungen.AccublocGrösse grösse = HoleAccublocGrösse(accubloc);
			if (grösse == AccublocBerechnungen.AccublocGrösse.Sonstige)
				return false;

			bool istGeteilt = IstGeteilt(accubloc);
			string material = "ALU";
			string produktTypMaterial = accubloc.ProduktTyp;
			if (accubloc.SpeicherMaterial == AccublocTypen.SpeicherMaterial.AluminiumSorption)
			{
				// For sorption material the first two characters of ProduktTyp are replaced by
				// "AC"; this requires ProduktTyp to have at least two characters.
				produktTypMaterial = "AC" + produktTypMaterial.Substring(2);
			}

			StringBuilder detailPreisBuilder = ErzeugePreisBuilder(accubloc, produktTypMaterial);

			ACPreise.ACKostenPosition breitenPosition = ACPreise.HolePosition(produktTypMaterial, "MMPBreite", material, false);
			if (breitenPosition == null)
				return false;
			// Preis-Arrays haben immer 2 Einträge (für teilige und ungeteilte Aggregate)
			double? hKonstanteBreite = AccublocUtilities.HoleHKonstante(breitenPosition.HKonstanten, accubloc.Höhe, true);
			if (hKonstanteBreite == null)
				return false;

			// The width price is a height-dependent constant times Breite in the same units.
			double preisBreite = hKonstanteBreite.Value * accubloc.Breite;
			DetailPreisHinzufügen(detailPreisBuilder, preisBreite, "MMPBreite");

			ACPreise.ACKostenPosition grundPosition = ACPreise.HolePosition(produktTypMaterial, "Grundpreis", material, false);
			if (grundPosition == null)
				return false;
			double? sorptionsFaktor = null;
			if (accubloc.SpeicherMaterial == AccublocTypen.SpeicherMaterial.AluminiumSorption)
			{
				sorptionsFaktor = grundPosition.SorptionsFaktor;
				if (sorptionsFaktor == null)
					return false;
			}

			double preisGrund = 0;
			double? hKonstanteGrund = AccublocUtilities.HoleHKonstante(grundPosition.HKonstanten, accubloc.Höhe, false);
			if (hKonstanteGrund == null)
				return false;

			preisGrund = hKonstanteGrund.Value;
			DetailPreisHinzufügen(detailPreisBuilder, preisGrund, "Grundpreis", material);

			double preisTeilung = 0;

			// The split surcharge is also proportional to Breite and needs a TeilungEP on the
			// width position.
			if (istGeteilt)
			{
				if (breitenPosition.TeilungEP == null)
					return false;

				preisTeilung = accubloc.Breite * breitenPosition.TeilungEP.Value;
				DetailPreisHinzufügen(detailPreisBuilder, preisTeilung, "TeilungEP");
			}

			double preisMotor = 0;

			// The motor position depends on orientation and on whether the type is classic; only
			// Zweimotorig units pay it.
			if (grösse == AccublocBerechnungen.AccublocGrösse.Zweimotorig)
			{
				if (accubloc.AnordnungLiegend)
				{
					string position = Accubloc.IstClassicTyp(accubloc.AccublocTyp) ? "ZWEIMOTORIG_N" : "ZWEIMOTORIG_N_SML";
					ACPreise.ACKostenPosition motorPosition = ACPreise.HolePosition(position, null, null, true);
					if (motorPosition == null)
						return false;

					if (motorPosition.GP == null)
						return false;
					preisMotor = motorPosition.GP.Value;
					DetailPreisHinzufügen(detailPreisBuilder, preisMotor, position);
				}
				else
				{
					string position = Accubloc.IstClassicTyp(accubloc.AccublocTyp) ? "ZWEIMOTORIG_Ü" : "ZWEIMOTORIG_Ü_SML";
					ACPreise.ACKostenPosition motorPosition = ACPreise.HolePosition(position, null, null, true);
					if (motorPosition == null)
						return false;

					if (motorPosition.GP == null)
						return false;
					preisMotor = motorPosition.GP.Value;
					DetailPreisHinzufügen(detailPreisBuilder, preisMotor, position);
				}
			}

			double preisSorption = 0;

			if (accubloc.SpeicherMaterial == AccublocTypen.SpeicherMaterial.AluminiumSorption)
			{
				// Uses the cross-section in square metres. Example: Höhe 1500, Breite 2000 and
				// factor 100 give 100 * 1.5 * 2 = 300.
				preisSorption = sorptionsFaktor.Value * accubloc.Höhe / 1000.0 * accubloc.Breite / 1000.0;
				DetailPreisHinzufügen(detailPreisBuilder, preisSorption, "SorptionsMehrpreis");
			}

			var kalkulationsPreis = preisGrund + preisBreite + preisTeilung + preisMotor + preisSorption;
			DetailPreisHinzufügen(detailPreisBuilder, kalkulationsPreis, "KalkulationsPreis");

			// Kundenfaktor bestimmen
			double? basisFaktor;
			double? währungsFaktor;
			// The lookup first uses the unmodified ProduktTyp; for sorption it falls back to the
			// AC-prefixed type. The second call overwrites währung.
			double? kundenFaktor =
				Utilities.HoleKundenFaktorBasis(AllgemeineParameter.KundenfaktorenAC, accubloc.ProduktTyp, out währung, out basisFaktor, out währungsFaktor);
			if (kundenFaktor == null && accubloc.SpeicherMaterial == AccublocTypen.SpeicherMaterial.AluminiumSorption)
			{
				kundenFaktor = Utilities.HoleKundenFaktorBasis(AllgemeineParameter.KundenfaktorenAC, produktTypMaterial, out währung, out basisFaktor, out währungsFaktor);
			}
			if (kundenFaktor == null)
				return false;
			if (währungsFaktor == null)
				return false;

			double einstellungsFaktor = AllgemeineParameter.Einstellungen.Faktor;

			// Example: 5000 * 1.1 * 0.9 * 1.0 = 4950.
			var kundenPreis = kalkulationsPreis * kundenFaktor.Value * währungsFaktor.Value * einstellungsFaktor;
			DetailPreisHinzufügen(detailPreisBuilder, kundenFaktor.Value, "KundenFaktor");
			DetailPreisHinzufügen(detailPreisBuilder, währungsFaktor.Value, "WährungsFaktor");
			DetailPreisHinzufügen(detailPreisBuilder, einstellungsFaktor, "EinstellungenFaktor");
			DetailPreisHinzufügen(detailPreisBuilder, kundenPreis, "KundenPreis");

			// Ergebnis
			preis = System.Math.Round(kundenPreis);
			kundenID = AllgemeineParameter.KundenfaktorenAC.KundenID;
			preisfaktorenZuletztGeändert = AllgemeineParameter.KundenfaktorenAC.Datum;
			// The detail text is kept only when prices come from an external file and there is
			// project data to hold it.
			if (ACPreise.SindDatenVonExternerDatei && accubloc.ProjektDaten != null)
			{
				accubloc.ProjektDaten.ProduktHinweise = detailPreisBuilder.ToString();
			}
			return true;
		}

		/// <summary>
		/// Does nothing when the builder is null, which ErzeugePreisBuilder returns when no
		/// external price file is used.
		/// </summary>
		private static void DetailPreisHinzufügen(StringBuilder sb, double preis, string bezeichnung, string material = null)
		{
			if (PWTPreise.SindDatenVonExternerDatei == false || sb == null)
				return;
			if (!String.IsNullOrEmpty(material))
			{
				bezeichnung = bezeichnung + " (" + material + ")";
			}
			// Example: "Grundpreis" with material ALU and 1234.5 writes "Grundpreis (ALU):
			// 1234.50", using a dot as separator regardless of culture.
			sb.AppendLine(bezeichnung + ": " + preis.ToString("##########0.00", CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// A null result switches off all detail lines for this price run.
		/// </summary>
		private static StringBuilder ErzeugePreisBuilder(Accubloc tauscher, string produktTyp)
		{
			if (ACPreise.SindDatenVonExternerDatei == false)
				return null;
			var detailPreisBuilder = new StringBuilder(Environment.NewLine + "Preis für " + produktTyp + "--------------------");
			detailPreisBuilder.AppendLine();
			return detailPreisBuilder;
		}

		/// <summary>
		/// Accepts either orientation. Example: 2600 × 2300 passes the first test, while 2600 ×
		/// 2500 fails both, because each test needs both sides below its limits.
		/// </summary>
		internal static bool IstStandardAccubloc(Accubloc accubloc)
		{
			if (accubloc.Breite < 2850 && accubloc.Höhe < 2400)
				return true;
			else if (accubloc.Breite < 2400 && accubloc.Höhe < 2850)
				return true;

			return false;
		}

		/// <summary>
		/// Volume flows above 50000 on either stream rule out a size before the dimensions are
		/// checked. Non-standard dimensions count as Zweimotorig only with the EinmotorigFortluft
		/// arrangement.
		/// </summary>
		internal static AccublocGrösse HoleAccublocGrösse(Accubloc accubloc)
		{
			if (accubloc.V11 > 50000 || accubloc.V21 > 50000)
				return AccublocGrösse.Sonstige;

			if (IstStandardAccubloc(accubloc))
				return AccublocGrösse.Einmotorig;

			if (accubloc.VentilatorenAnordnung == Accubloc.VentilatorenAnordnend.EinmotorigFortluft)
				return AccublocGrösse.Zweimotorig;

			return AccublocGrösse.Sonstige;
		}

		private static double BerechneRWZ(string accublocTyp, double v)
		{
			return AccublocDatenpunkte.HoleRWZ(accublocTyp, v);
		}

		/// <summary>
		/// Weight = base weight + weight per square metre times the cross-section, rounded.
		/// Example: 400 + 50 * 2000 * 1500 / 1000000 = 550.
		/// </summary>
		private static bool GewichtBestimmen(Accubloc accubloc, out double gewicht)
		{
			gewicht = 0;

			// Units taller than 2400 skip the length check, because IstGeteilt treats them as
			// split without looking up L.
			if (accubloc.Höhe <= 2400 && m_UnterstützteSpeicherlängen.Contains(Convert.ToInt32(accubloc.L)) == false)
				return false;

			bool istGeteilt = IstGeteilt(accubloc);
			string position = "GG 2 Speicher";
			if (istGeteilt)
			{
				position = "GG 4 Speicher";
			}
			ACGewichte.ACGewichtPosition grundPosition = ACGewichte.HolePosition(accubloc.ProduktTyp, position);
			if (grundPosition == null)
				return false;
			double? grundPreisKonstante = AccublocUtilities.HoleHKonstante(grundPosition.HKonstanten, accubloc.Höhe, true);
			if (grundPreisKonstante == null)
				return false;

			ACGewichte.ACGewichtPosition breitenPosition = ACGewichte.HolePosition(accubloc.ProduktTyp, "Gewicht/m2");
			if (breitenPosition == null)
				return false;

			double? preisKonstante = AccublocUtilities.HoleHKonstante(breitenPosition.HKonstanten, accubloc.Höhe, true);
			if (preisKonstante == null)
				return false;

			double neuerpreis = grundPreisKonstante.Value + preisKonstante.Value * accubloc.Höhe * accubloc.Breite / 1000000;

			neuerpreis = Math.Round(neuerpreis);
			gewicht = neuerpreis;

			return true;
		}

		private static double HoleQuerschnittInQuadratMeter(Accubloc accubloc)
		{
			return (accubloc.Breite * accubloc.Höhe) / 1000000;
		}

		/// <summary>
		/// Height above 2400 always means split. Otherwise the cross-section is compared with the
		/// threshold for L, which throws for an L not in the table. Example: L = 500 and 1600 ×
		/// 1600 gives 2.56 ≥ 2.48, so the unit is split.
		/// </summary>
		private static bool IstGeteilt(Accubloc accubloc)
		{
			double querschnitt = HoleQuerschnittInQuadratMeter(accubloc);
			bool istGeteilt = false;
			// The height test must come first, since only lower units reach the dictionary lookup.
			if (accubloc.Höhe > 2400)
				istGeteilt = true;
			else
				if (querschnitt >= m_MinQuerschnitteFürTeilung[Convert.ToInt32(accubloc.L)])
				istGeteilt = true;
			return istGeteilt;
		}

		/// <summary>
		/// Ceiling for the sorption outlets: HXFormeln.x at 0.99, scaled by 1000 like the stored
		/// humidity values.
		/// </summary>
		private static double MaxFeuchteBeiSättigung(double p, double t)
		{
			return HXFormeln.x(0.99, p, t) * 1000;
		}

		/// <summary>
		/// Rates the exchanger on a clone with fixed inlets of 25 and 5, zero humidity, Level 0,
		/// and both mass flows equal to M22. The sentinel makes the clone's own Berechnen return
		/// from this method at once, so there is no recursion.
		/// </summary>
		private static void BerechneEffizienzMitStandardGrössen(Accubloc tauscher)
		{
			const double deactivateIteration = -1000.0;

			// Also lets a caller switch the rating off by setting this value beforehand.
			if (tauscher.LeistungsEffizienz == deactivateIteration)
				return;

			// Effizienz VDI6022
			// VDI 6022-6 : Effizienz bei: 20 >> 5 °C und 12 >> 30 °C, x: 5/5g/kg und 20/12:11g/kg beide Fälle mit Jahresdurchschnittlichen Volumenstrom m22
			// ggf. noch mit allen HP-Feldern ausgeben.
			// HK1: >= 67%  HK2: >= 55%  HK3: >= 47%  HK4: >= 44%

			// clone tauscher; deaktivate iterator for no recursion
			Accubloc kloneTauscher = tauscher.Clone();
			// Must be set before Berechnen runs on the clone, or the clone would rate itself again
			// without end.
			kloneTauscher.LeistungsEffizienz = deactivateIteration;

			// input modification of dieser copy
			kloneTauscher.t21 = 5;
			// Since t11 > t21 on the clone, the exhaust is always the hot side in this rating run.
			kloneTauscher.t11 = 25;

			kloneTauscher.Methode = AllgemeineTypen.VolumenstromTyp.Massenstrom;
			kloneTauscher.M11 = tauscher.M22;
			kloneTauscher.M21 = tauscher.M22;

			kloneTauscher.x11 = 0;
			kloneTauscher.x21 = 0;
			kloneTauscher.phi11 = 0;
			kloneTauscher.phi22 = 0;
			kloneTauscher.Level = 0;

			try
			{
				// Berechnung durchführen
				Berechnen(kloneTauscher);

				// Berechnung der Effizienz
				double effektivitätEffizienz = (kloneTauscher.h21 - kloneTauscher.h22) * kloneTauscher.M21;

				// Effektivität direkt aus Rad Rückwärmezahl ableiten über 13053
				UIUtilities.Berechne13053Effizienz(kloneTauscher.RWZ, kloneTauscher.M21, kloneTauscher.DruckverlustAbluft,
					kloneTauscher.DruckverlustAussenluft, effektivitätEffizienz, out var hklasse, out var leistungsEffizienz);
				// HKlasse and LeistungsEffizienz come from the clone's RWZ, mass flow, pressure
				// drops and enthalpy-based power.
				tauscher.HKlasse = hklasse;
				tauscher.LeistungsEffizienz = leistungsEffizienz;

				if (tauscher.LeistungsEffizienz > m_MaxRückWärmezahl * 100)
					tauscher.LeistungsEffizienz = m_MaxRückWärmezahl * 100;

				// Leistungseffizienz am für die ErP-Berechnung geänderten Eingaben ermitteln
				UIUtilities.BerechneErpWerte(kloneTauscher.RWZ,
					kloneTauscher.DruckverlustAbluft + kloneTauscher.DruckverlustAussenluft,
					kloneTauscher.M22 / 1.2,
					out bool istErp2018, out double thermischeEffizienzErp2018);
				// The ErP values use the clone's summed pressure drop and M22 divided by 1.2.
				tauscher.IstErp2018Erfüllt = istErp2018;
				tauscher.ThermischeEffizienzErp2018 = thermischeEffizienzErp2018;
			}
			catch (Exception)
			{
				// Any exception from the clone run, including a limit check on the fixed inputs,
				// leaves neutral defaults instead of failing the main calculation.
				tauscher.LeistungsEffizienz = 0;
				tauscher.HKlasse = -1;
				tauscher.IstErp2018Erfüllt = false;
				tauscher.ThermischeEffizienzErp2018 = 0;
			}
		}

		/// <summary>
		/// Relies on Baulänge having been set in Berechnen. A LängeManuell of 0 or more replaces
		/// it, and the cast to int drops any fraction.
		/// </summary>
		private static void BerechneDichtigkeitsdaten(Accubloc tauscher)
		{
			tauscher.DichtigkeitOACF = 1;

			// Flächentyp und EATR.
			double aggregatlänge = (tauscher.LängeManuell >= 0.0 ? tauscher.LängeManuell : tauscher.Baulänge);

			var bestenFlächenTypFürAC = Dichtigkeitsdaten.HoleBestenFlächenTypFürAC((int)aggregatlänge);

			tauscher.DichtigkeitEATR = Dichtigkeitsdaten.BerecheEATRInProzent("AC", null, bestenFlächenTypFürAC, tauscher.GeschwindigkeitAussenluft);
		}


		private static double BerechneStandardVolumenDichte(double level)
		{
			return HXFormeln.BerechneStandardVolumenDichte(level);
		}
	}
}
