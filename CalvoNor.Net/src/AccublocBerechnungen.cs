/*
 * Sizes and rates an Accubloc regenerative heat exchanger and writes all results onto the passed
 * Accubloc instead of returning them. Berechnen turns the entered air flows into mass flows,
 * densities and operating volumes, checks dimensions and face velocities, and sets pressure losses
 * and build length. It then calls Lösungberechnen, which maps the warmer inlet onto one side,
 * derives outlet temperatures from the data-point RWZ capped at 0.973, and sets outlet humidities
 * with a condensation or sorption model chosen by storage material and inlet temperatures.
 * Lösungberechnen also fills leak data, price and weight. Back in Berechnen come enthalpies,
 * condensate, outlet flows, efficiencies and wet-bulb temperatures, and the efficiency step reruns
 * Berechnen on a clone at fixed standard conditions.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace CalvoNor.Net
{
	internal static class AccublocBerechnungen
	{
		/// <summary>
		/// Upper cap used for the RWZ values, the sorption factor from KorrigiereRFZ and the
		/// effectiveness results; LeistungsEffizienz is a percentage, so it is capped at this value
		/// times 100, which is 97.3.
		/// </summary>
		private static double m_MaxRückWärmezahl = 0.973; //#4834: Biggest RWZ in C2d, 97.3% --> Before was 0.965
		/// <summary>
		/// Storage lengths in millimetres that pricing accepts; for units up to 2400 mm high,
		/// weight also needs one of these lengths.
		/// </summary>
		private static readonly List<int> m_UnterstützteSpeicherlängen = new List<int>() { 400, 500, 600 };
		/// <summary>
		/// Minimum cross-section in square metres, keyed by storage length, from which a unit no
		/// taller than 2400 mm counts as split; a length missing here makes the lookup in
		/// IstGeteilt throw KeyNotFoundException.
		/// </summary>
		private static readonly Dictionary<int, double> m_MinQuerschnitteFürTeilung = new Dictionary<int, double>() { { 400, 3 }, { 500, 2.48 }, { 600, 2.1 } };

		/// <summary>
		/// Share of the warm stream's humidity drop, down to its saturation-limited outlet value,
		/// that the condensation model passes on to the cold stream.
		/// </summary>
		private const double m_ÜbertragenerFeuchteAnteil = 0.87; //#5077

		/// <summary>
		/// Size class used by pricing; Sonstige makes PreisBestimmen return no price.
		/// </summary>
		public enum AccublocGrösse
		{
			Einmotorig,
			Zweimotorig,
			Sonstige
		}

		/// <summary>
		/// Fills the derived values on tauscher in a fixed order, each block reading fields that
		/// the block before it set; the first invalid input throws a WinpolyException.
		/// </summary>
		public static void Berechnen(Accubloc tauscher)
		{
			// Cleared first so that any exception thrown below leaves the exchanger marked as not
			// calculated; only the last step of a successful run sets it back to true.
			tauscher.Berechnet = false;

			// L is the storage length in millimetres and drives build length, the split check,
			// price and weight.
			tauscher.L = AccublocTypInfo.Create(tauscher.AccublocTyp, tauscher.SpeicherMaterial).SpeicherlängeInMillimeter;

			double rho;

			switch (tauscher.Methode)
			{
				case AllgemeineTypen.VolumenstromTyp.StandardVolumen:
					// Standard volume: mass flows come from the fixed density 1.2, and the
					// operating volumes are then derived again from the real inlet densities;
					// humidity x is kept in g/kg and divided by 1000 for HXFormeln.
					if (tauscher.V11 == 0)
					{
						throw new WinpolyException(WinpolyExceptionType.VolumenstromFortluftNichtDefiniert);
					}
					if (tauscher.V21 == 0)
					{
						throw new WinpolyException(WinpolyExceptionType.VolumenstromAussenluftNichtDefiniert);
					}
					tauscher.rho11 = HXFormeln.rho(tauscher.p, tauscher.x11 / 1000.0, tauscher.t11);
					tauscher.M11 = tauscher.V11 * 1.2 / Constants.HourToSeconds;
					tauscher.rho21 = HXFormeln.rho(tauscher.p, tauscher.x21 / 1000.0, tauscher.t21);
					tauscher.M21 = tauscher.V21 * 1.2 / Constants.HourToSeconds;

					tauscher.BetriebsvolumenAbluft = tauscher.M11 * Constants.HourToSeconds / tauscher.rho11;
					tauscher.BetriebsvolumenAussenluft = tauscher.M21 * Constants.HourToSeconds / tauscher.rho21;

					break;
				case AllgemeineTypen.VolumenstromTyp.Massenstrom:
					// Mass flow input: the entered mass flows are kept, and V11 and V21 are
					// overwritten with the volumes at inlet density, so entered and operating
					// volume are the same here.
					if (tauscher.M11 == 0)
					{
						throw new WinpolyException(WinpolyExceptionType.MassenstromFortluftNichtDefiniert);
					}
					if (tauscher.M21 == 0)
					{
						throw new WinpolyException(WinpolyExceptionType.MassenstromAussenluftNichtDefiniert);
					}
					tauscher.rho11 = HXFormeln.rho(tauscher.p, tauscher.x11 / 1000.0, tauscher.t11);
					tauscher.V11 = tauscher.M11 * Constants.HourToSeconds / tauscher.rho11;
					tauscher.rho21 = HXFormeln.rho(tauscher.p, tauscher.x21 / 1000.0, tauscher.t21);
					tauscher.V21 = tauscher.M21 * Constants.HourToSeconds / tauscher.rho21;

					tauscher.BetriebsvolumenAbluft = tauscher.V11;
					tauscher.BetriebsvolumenAussenluft = tauscher.V21;

					break;

				case AllgemeineTypen.VolumenstromTyp.NennVolumen:
					if (tauscher.V11 == 0)
					{
						throw new WinpolyException(WinpolyExceptionType.VolumenstromFortluftNichtDefiniert);
					}
					if (tauscher.V21 == 0)
					{
						throw new WinpolyException(WinpolyExceptionType.VolumenstromAussenluftNichtDefiniert);
					}
					// Nominal volume: the mass flow uses a density that depends only on
					// tauscher.Level, and the operating volumes then follow from the real inlet
					// densities, as in the standard-volume case.
					double nominalVolumeDensity = HXFormeln.BerechneNennvolumenDichte(tauscher.Level);

					tauscher.M11 = tauscher.V11 * nominalVolumeDensity / Constants.HourToSeconds;
					tauscher.M21 = tauscher.V21 * nominalVolumeDensity / Constants.HourToSeconds;

					tauscher.rho11 = HXFormeln.rho(tauscher.p, tauscher.x11 / 1000.0, tauscher.t11);
					tauscher.rho21 = HXFormeln.rho(tauscher.p, tauscher.x21 / 1000.0, tauscher.t21);

					tauscher.BetriebsvolumenAbluft = tauscher.M11 * Constants.HourToSeconds / tauscher.rho11;
					tauscher.BetriebsvolumenAussenluft = tauscher.M21 * Constants.HourToSeconds / tauscher.rho21;

					break;
			}

			if (tauscher.Breite == 0)
			{
				throw new WinpolyException(WinpolyExceptionType.BreiteNichtDefiniert);
			}
			if (tauscher.Höhe == 0)
			{
				throw new WinpolyException(WinpolyExceptionType.HöheNichtDefiniert);
			}
			// Closed range: heights of exactly 1100 or 8000 pass.
			PrüfeBereich(tauscher.Höhe, 1100, 8000, WinpolyExceptionType.HöheUngültig);//Ticket 3598

			// Face velocity is the operating volume per second divided by the face area Af.
			tauscher.GeschwindigkeitAbluft = BerechneGeschwindigkeit(tauscher.BetriebsvolumenAbluft, tauscher.Af);
			tauscher.GeschwindigkeitAussenluft = BerechneGeschwindigkeit(tauscher.BetriebsvolumenAussenluft, tauscher.Af);

			// The lower limit of 0.5 can be switched off through GrenzenDeaktivieren, while the
			// upper limit of 20 always applies; both streams are checked the same way.
			if (!AllgemeineParameter.GrenzenDeaktivieren && tauscher.GeschwindigkeitAbluft < 0.5) //Use of button at dimensions
			{
				throw new WinpolyException(WinpolyExceptionType.AnströmVzuKlein);
			}
			if (tauscher.GeschwindigkeitAbluft > 20)
			{
				throw new WinpolyException(WinpolyExceptionType.AnströmgeschwindikeitZuGross);
			}
			if (!AllgemeineParameter.GrenzenDeaktivieren && tauscher.GeschwindigkeitAussenluft < 0.5) //Use of button at dimensions
			{
				throw new WinpolyException(WinpolyExceptionType.AnströmVzuKlein);
			}
			if (tauscher.GeschwindigkeitAussenluft > 20)
			{
				throw new WinpolyException(WinpolyExceptionType.AnströmgeschwindikeitZuGross);
			}
			// Stored before the comparison so the exchanger shows the limit even when the
			// exception is thrown; the exception also carries the limit as a pressure-difference
			// parameter.
			tauscher.MaxDifferenzDruck = AccublocUtilities.HoleMaximalenDifferenzDruckWert(tauscher);
			if (tauscher.DifferenzDruck > tauscher.MaxDifferenzDruck)
			{
				WinpolyException wp = new WinpolyException(
					WinpolyExceptionType.DifferenzdruckZuGross,
					"Fehlermeldungen.DifferenzdruckZuGross",
					false,
					new PhysicalQuantityParameter[] { new PhysicalQuantityParameter(PhysicalQuantityType.PressureDifference, AccublocUtilities.HoleMaximalenDifferenzDruckWert(tauscher), true) });
				throw wp;
			}

			// Operating pressure losses use each stream's real inlet density.
			tauscher.DruckverlustAbluft = Accubloc.Druckverlust(tauscher.AccublocTyp, tauscher.GeschwindigkeitAbluft, tauscher.rho11);
			tauscher.DruckverlustAussenluft = Accubloc.Druckverlust(tauscher.AccublocTyp, tauscher.GeschwindigkeitAussenluft, tauscher.rho21);

			// Standard pressure losses repeat the calculation with the mass flows turned into
			// volumes at 1.2, so they do not depend on the inlet state.
			rho = 1.2;
			double vaStandard = BerechneGeschwindigkeit(tauscher.M11 * Constants.HourToSeconds / rho, tauscher.Af);
			double vaStandardEin = BerechneGeschwindigkeit(tauscher.M21 * Constants.HourToSeconds / rho, tauscher.Af);
			tauscher.StandardDruckverlustAbluft = Accubloc.Druckverlust(tauscher.AccublocTyp, vaStandard, rho);
			tauscher.StandardDruckverlustAussenluft = Accubloc.Druckverlust(tauscher.AccublocTyp, vaStandardEin, rho);

			// Horizontal units always get L + 1140. Upright units get L + 940 only when both face
			// velocities are below 2, e.g. L 500 at 1.8 and 1.5 gives 1440; otherwise they also
			// get L + 1140.
			if (tauscher.AnordnungLiegend)
			{
				if (tauscher.L == 600)
				{//Type 600		
					tauscher.Baulänge = tauscher.L + 1140;
				}
				else
				{
					tauscher.Baulänge = tauscher.L + 1140;//The length is fixed, no impact by pressure loss
				}
			}
			else
			{
				if (tauscher.GeschwindigkeitAbluft < 2 && tauscher.GeschwindigkeitAussenluft < 2)
				{//A power factor does not exist for just 1 motor
					tauscher.Baulänge = tauscher.L + 940;
				}
				else
				{
					tauscher.Baulänge = tauscher.L + 1140;
				}
			}

			// Checked before Lösungberechnen because the RWZ lookup there reads the same data
			// points for this type.
			if (!AccublocDatenpunkte.HoleAlleTypen().Contains(tauscher.AccublocTyp))
			{
				//Speichertyp wird von Datapoints nicht unterstützt, z.B. bisher nicht freigeschaltete Speichertypen.
				throw new WinpolyException(WinpolyExceptionType.UngültigeSpeicherlänge);
			}

			// Lösungberechnen sets the outlet temperatures, humidities and phi values that every
			// step in this block reads.
			if (Lösungberechnen(tauscher))
			{
				tauscher.h12 = HXFormeln.h(tauscher.x12 / 1000.0, tauscher.t12);
				tauscher.h22 = HXFormeln.h(tauscher.x22 / 1000.0, tauscher.t22);

				// Humidity rise of the 21 stream relative to the inlet difference, e.g. x11 8, x21
				// 2, x22 5 gives 0.5; equal inlet humidities give 0 instead of dividing by zero.
				tauscher.RFZ = (tauscher.x11 - tauscher.x21) != 0 ? (tauscher.x22 - tauscher.x21) / (tauscher.x11 - tauscher.x21) : 0;

				// Reads phi12 and phi22 from the humidity model, so it must run after
				// Lösungberechnen.
				BerechneKondensation(tauscher);
				//übertragene Leistung
				tauscher.Leistung = Math.Abs(tauscher.M21 * (tauscher.h22 - tauscher.h21));   //Ticket 3598 restored displayed value now

				switch (tauscher.Methode)
				{
					case AllgemeineTypen.VolumenstromTyp.StandardVolumen:
					case AllgemeineTypen.VolumenstromTyp.NennVolumen:
					case AllgemeineTypen.VolumenstromTyp.Massenstrom:
						// Mass is kept across the exchanger, and only the outlet volumes change
						// with outlet density; other methods leave the outlet flows as they are.
						tauscher.M12 = tauscher.M11;
						tauscher.rho12 = HXFormeln.rho(tauscher.p, tauscher.x12 / 1000.0, tauscher.t12);
						tauscher.V12 = tauscher.M12 * Constants.HourToSeconds / tauscher.rho12;
						tauscher.M22 = tauscher.M21;
						tauscher.rho22 = HXFormeln.rho(tauscher.p, tauscher.x22 / 1000.0, tauscher.t22);
						tauscher.V22 = tauscher.M22 * Constants.HourToSeconds / tauscher.rho22;
						break;
					default:
						break;
				}

				// Runs after M22 is set, because the efficiency formulas read it.
				BerechneEffizienz(tauscher);

				HX hx = new HX(tauscher.Level);
				tauscher.FeuchtTemperatur12 = hx.FeuchtTemperaturBeiTrockenTemperaturUndAbsoluterFeuchte(tauscher.t12, tauscher.x12);
				tauscher.FeuchtTemperatur22 = hx.FeuchtTemperaturBeiTrockenTemperaturUndAbsoluterFeuchte(tauscher.t22, tauscher.x22);

				tauscher.Berechnet = true;
			}
			else
			{
				throw new WinpolyException(WinpolyExceptionType.BerechnungGescheitert);
			}
		}

		/// <summary>
		/// Turns an hourly volume into a per-second volume through Constants.HourToSeconds and
		/// divides by the face area.
		/// </summary>
		private static double BerechneGeschwindigkeit(double volumen, double af)
		{
			return volumen / Constants.HourToSeconds / af;
		}

		/// <summary>
		/// Yields condensate only when either outlet phi reaches 99. The stream with the warmer
		/// inlet gives up moisture; what it loses per unit of cold flow, minus what the cold stream
		/// gains, minus 13 percent of the warm-side drop, is condensate, never below zero. Example
		/// with equal flows, warm side 8 to 5 and cold side 2 to 4.5: 3 − 2.5 − 0.39 = 0.11, then
		/// multiplied by the warm mass flow and 3.6.
		/// </summary>
		private static void BerechneKondensation(Accubloc accubloc)
		{
			double xEin, xWarmeEin, xEta, xWarmeEta, massenstromEin, massenstromEta;
			bool hasCondensation = accubloc.phi12 >= 99.0 || accubloc.phi22 >= 99.0;
			if (accubloc.t11 > accubloc.t21)
			{
				massenstromEta = accubloc.M11;
				massenstromEin = accubloc.M21;
				xEta = accubloc.x11;
				xEin = accubloc.x21;
				xWarmeEta = accubloc.x12;
				xWarmeEin = accubloc.x22;
			}
			else
			{
				massenstromEta = accubloc.M21;
				massenstromEin = accubloc.M11;
				xEta = accubloc.x21;
				xEin = accubloc.x11;
				xWarmeEta = accubloc.x22;
				xWarmeEin = accubloc.x12;
			}
			double massenverhältnis = massenstromEin / massenstromEta;
			double kondensat = 0;
			if (hasCondensation)
			{
				double feuchteVerlust = ((xEta - xWarmeEta) / massenverhältnis) - (xWarmeEin - xEin);
				feuchteVerlust -= ((xEta - xWarmeEta) * 0.13);
				if (feuchteVerlust < 0)
				{
					feuchteVerlust = 0;
				}
				kondensat = feuchteVerlust * massenstromEta * 3.6;
			}
			accubloc.Kondensat = kondensat;
		}

		/// <summary>
		/// Aluminium always uses the condensation model; other materials use summer sorption when
		/// both inlets are at least 18 and winter sorption otherwise.
		/// </summary>
		private static void BerechneFeuchteÜbertragung(Accubloc accubloc)
		{
			if (accubloc.SpeicherMaterial == AccublocTypen.SpeicherMaterial.Aluminium)
			{//only for aluminum
				BerechneFeuchteÜbertragungAluminium(accubloc);
			}
			else if (accubloc.t11 >= 18.0 && accubloc.t21 >= 18.0)
			{//summer sorption
				BerechneFeuchteÜbertragungSorptionSommer(accubloc);
			}
			else
			{//winter sorption
				BerechneFeuchteÜbertragungSorptionWinter(accubloc);
			}
		}

		/// <summary>
		/// Throws the given error when the value lies outside the closed range from min to max.
		/// </summary>
		private static void PrüfeBereich(double checkValue, double min, double max, WinpolyExceptionType error)
		{
			if ((checkValue < min) || (checkValue > max))
			{
				throw new WinpolyException(error);
			}
		}

		/// <summary>
		/// Starts from the condensation result and switches to sorption only when its humidity
		/// ratio falls short of the target. Example: RWZ 0.8 gives the target 0.68, and a
		/// condensation ratio of 0.5 leads to sorption with 0.68.
		/// </summary>
		private static void BerechneFeuchteÜbertragungSorptionWinter(Accubloc accubloc)
		{
			double rfz = KorrigiereRFZ((accubloc.RWZ * 0.85));
			BerechneFeuchteÜberTragungAufKondensationsBasis(accubloc);

			double rfkond = ((accubloc.x22 - accubloc.x21) / (accubloc.x11 - accubloc.x21));
			if (rfkond < rfz)
			{
				BerechneFeuchteÜbertragungSorption(accubloc, rfz);
			}
		}

		/// <summary>
		/// Adds to the outdoor stream a share rfz of the humidity difference, with x11 scaled by
		/// the mass ratio. Example with equal flows, x11 8, x21 2 and rfz 0.6: the gain is 3.6, so
		/// x22 becomes 5.6 and x12 becomes 4.4, each capped at 99 percent saturation at its outlet
		/// temperature.
		/// </summary>
		private static void BerechneFeuchteÜbertragungSorption(Accubloc accubloc, double rfz)
		{
			double massenverhältnis = accubloc.M21 / accubloc.M11;

			double feuchteTransport = (accubloc.x11 * massenverhältnis - accubloc.x21) * rfz;
			double feuchteTransportMax = accubloc.x21 + feuchteTransport;
			double ausAussenluftMax = MaxFeuchteBeiSättigung(accubloc.p, accubloc.t22);
			if (feuchteTransportMax > ausAussenluftMax)
			{//cannot be more than sat. max
				feuchteTransportMax = ausAussenluftMax;
			}
			accubloc.x22 = feuchteTransportMax;
			// The exhaust side gives up what the outdoor side gained, scaled by M21/M11, and is
			// then capped at saturation at its outlet temperature.
			double ausFortluftMax = accubloc.x11 - ((feuchteTransportMax - accubloc.x21) * massenverhältnis);
			double maxFeuchteBeiSättigungFortluft = MaxFeuchteBeiSättigung(accubloc.p, accubloc.t12);
			if (ausFortluftMax > maxFeuchteBeiSättigungFortluft)
			{//cannot be more than sat. max
				ausFortluftMax = maxFeuchteBeiSättigungFortluft;
			}
			accubloc.x12 = ausFortluftMax;

			// phi is given in percent and comes from the capped humidities, so it never reflects a
			// value above saturation.
			accubloc.phi12 = HXFormeln.phi(accubloc.p, accubloc.t12, accubloc.x12 / 1000.0) * 100.0;
			accubloc.phi22 = HXFormeln.phi(accubloc.p, accubloc.t22, accubloc.x22 / 1000.0) * 100.0;
		}

		/// <summary>
		/// Summer uses RWZ times 0.78, e.g. 0.8 gives 0.624, and skips the condensation model
		/// entirely.
		/// </summary>
		private static void BerechneFeuchteÜbertragungSorptionSommer(Accubloc accubloc)
		{
			double rfz = KorrigiereRFZ((accubloc.RWZ * 0.78));
			BerechneFeuchteÜbertragungSorption(accubloc, rfz);
		}

		/// <summary>
		/// Clamps to the range 0 to 0.973; negative values become 0.
		/// </summary>
		private static double KorrigiereRFZ(double RFZ)
		{
			if (RFZ < 0)
			{
				return 0;
			}
			if (RFZ > m_MaxRückWärmezahl)
			{
				return m_MaxRückWärmezahl;
			}
			return RFZ;
		}

		private static void BerechneFeuchteÜbertragungAluminium(Accubloc accubloc)
		{
			BerechneFeuchteÜberTragungAufKondensationsBasis(accubloc);
		}

		/// <summary>
		/// This method calculates the moisture transfer which is based on the initial gradient 
		/// between the boundary to the frost point and the dew point.
		/// The inlet conditions are used.
		/// </summary>
		/// <param name="accubloc">instance of AccuBloc</param>
		private static void BerechneFeuchteÜberTragungAufKondensationsBasis(Accubloc accubloc)
		{
			bool ausAbluft = true;
			double ablufteintritt, aussenlufteintritt, massenstromWarm, massenstromKalt, absolutfeuchteAbluft, absolutfeuchteAussenluft;
			double maxF12, maxX12, maxF22, maxX22;

			// Maps the warmer inlet onto the Abluft variables, with its outlet temperature as the
			// saturation limit; ausAbluft records the mapping so the results can be written back
			// to the right streams.
			if (accubloc.t11 > accubloc.t21)
			{
				ablufteintritt = accubloc.t12;
				aussenlufteintritt = accubloc.t22;
				massenstromWarm = accubloc.M11;
				massenstromKalt = accubloc.M21;
				absolutfeuchteAbluft = accubloc.x11;
				absolutfeuchteAussenluft = accubloc.x21;
			}
			else
			{
				ausAbluft = false;
				ablufteintritt = accubloc.t22;
				aussenlufteintritt = accubloc.t12;
				massenstromWarm = accubloc.M21;
				massenstromKalt = accubloc.M11;
				absolutfeuchteAbluft = accubloc.x21;
				absolutfeuchteAussenluft = accubloc.x11;
			}

			// The warm stream may dry down to 99 percent saturation at its outlet temperature but
			// cannot leave more humid than it entered; in that case phi is recomputed from the
			// inlet humidity.
			maxF12 = 99.0;
			maxX12 = HXFormeln.x(maxF12 / 100.0, accubloc.p, ablufteintritt) * 1000.0;
			if (maxX12 > absolutfeuchteAbluft)
			{
				maxX12 = absolutfeuchteAbluft;
				maxF12 = HXFormeln.phi(accubloc.p, ablufteintritt, maxX12 / 1000.0) * 100.0;
			}
			// Example: warm inlet 8 and limit 5 give 2.61 transferred; with equal mass flows and a
			// cold inlet of 2, the cold outlet is 4.61.
			double uebertrageneFeuchte = (absolutfeuchteAbluft - maxX12) * m_ÜbertragenerFeuchteAnteil;
			maxX22 = absolutfeuchteAussenluft + (uebertrageneFeuchte / massenstromKalt * massenstromWarm);
			maxF22 = HXFormeln.phi(accubloc.p, aussenlufteintritt, maxX22 / 1000.0) * 100.0; ;
			// Cold outlet is capped at 97 percent, and its humidity is recomputed from that cap.
			if (maxF22 > 97.0)
			{
				maxF22 = 97.0;
				maxX22 = HXFormeln.x(maxF22 / 100.0, accubloc.p, aussenlufteintritt) * 1000.0;
			}
			if (ausAbluft)
			{
				accubloc.x12 = maxX12;
				accubloc.x22 = maxX22;
				accubloc.phi12 = maxF12;
				accubloc.phi22 = maxF22;
			}
			else
			{
				accubloc.x12 = maxX22;
				accubloc.x22 = maxX12;
				accubloc.phi12 = maxF22;
				accubloc.phi22 = maxF12;
			}
		}

		/// <summary>
		/// Sets total, power, sensible and latent effectiveness, each capped against 0.973 or 97.3.
		/// </summary>
		private static void BerechneEffizienz(Accubloc tauscher)
		{
			tauscher.TotalEffektivität = UIUtilities.BerechneTotalEffektivität(tauscher.M11, tauscher.t11, tauscher.x11, tauscher.t12, tauscher.x12, tauscher.M22, tauscher.t21, tauscher.x21, tauscher.t22, tauscher.x22);

			// Must run before the cap below, because it may overwrite LeistungsEffizienz.
			BerechneEffizienzMitStandardGrössen(tauscher);//#4231: previously done by PreisUpdaten, which will no longer happen
			if (tauscher.LeistungsEffizienz > m_MaxRückWärmezahl * 100.0)
			{
				tauscher.LeistungsEffizienz = m_MaxRückWärmezahl * 100.0;
			}

			// Sensible effectiveness uses RWZ; latent effectiveness calls the same routine with
			// RFZ in its place.
			tauscher.SensibleEffektivitätTrocken = UIUtilities.BerechneSensibleEffektivität(tauscher.M11, tauscher.M22, tauscher.RWZ);
			if (tauscher.SensibleEffektivitätTrocken > m_MaxRückWärmezahl)
			{
				tauscher.SensibleEffektivitätTrocken = m_MaxRückWärmezahl;
			}

			tauscher.LatenteEffektivität = UIUtilities.BerechneSensibleEffektivität(tauscher.M11, tauscher.M22, tauscher.RFZ);
			if (tauscher.LatenteEffektivität > m_MaxRückWärmezahl)
			{
				tauscher.LatenteEffektivität = m_MaxRückWärmezahl;
			}
		}

		/// <summary>
		/// Temperaturverhältnis, siehe "Qualitätsnachweis"
		/// </summary>
		/// <param name="tauscher">Zu berechnender Wärmetauscher</param>
		public static bool Lösungberechnen(Accubloc tauscher)
		{
			// Works on a copy in which 11 is always the warmer inlet and 21 the colder; GA, MA and
			// x11 belong to the warm side, GE, ME and x21 to the cold side.
			double GA = 0, GE = 0, t11 = 0, t21 = 0, MA = 0, ME = 0, x11, x21, t12, t22, x12, x22, phi12 = 0, phi22 = 0;
			double rwzAbluft = 0, rwzAussenluft = 0, rwzSoll = 0, af = 0, ed = 0, r21 = 0, r12 = 0;

			bool abluftWaermer = true;

			// Equal inlet temperatures are rejected because every ratio below divides by t11 −
			// t21.
			if (tauscher.t11 > tauscher.t21)
			{
				GA = tauscher.GeschwindigkeitAbluft;
				GE = tauscher.GeschwindigkeitAussenluft;
				t11 = tauscher.t11;
				t21 = tauscher.t21;
				MA = tauscher.M11;
				ME = tauscher.M21;
				x11 = tauscher.x11;
				x21 = tauscher.x21;
			}
			else if (tauscher.t21 > tauscher.t11)
			{
				abluftWaermer = false;
				GA = tauscher.GeschwindigkeitAussenluft;
				GE = tauscher.GeschwindigkeitAbluft;
				t11 = tauscher.t21;
				t21 = tauscher.t11;
				MA = tauscher.M21;
				ME = tauscher.M11;
				x11 = tauscher.x21;
				x21 = tauscher.x11;
			}
			else
			{
				throw new WinpolyException(WinpolyExceptionType.TemperaturenUngültig);
			}

			// Each stream's RWZ comes from the data points at that stream's face velocity.
			rwzAbluft = BerechneRWZ(tauscher.AccublocTyp, GA);
			rwzAussenluft = BerechneRWZ(tauscher.AccublocTyp, GE);

			//t12 = ed; t22 = af; dT = rwzSoll

			rwzSoll = 0;
			ed = 0;
			af = 0;

			// Cold-side temperature rise as the mean of both RWZ values, with the cold-side share
			// scaled by MA/ME. Example: t11 22, t21 −5, both RWZ 0.8 and equal flows give 10.8 +
			// 10.8 = 21.6, so af is 16.6 and rwzSoll is 0.8.
			rwzSoll = ((0.5 * rwzAbluft * (t11 - t21)) + ((0.5 * rwzAussenluft * (t11 - t21)) * MA / ME));
			af = t21 + rwzSoll;
			rwzSoll = (af - t21) / (t11 - t21);

			// Example: an rwzSoll of 0.99 is cut to 0.973, and af becomes −5 + 0.973 × 27 =
			// 21.271.
			if (rwzSoll > m_MaxRückWärmezahl)
			{
				rwzSoll = m_MaxRückWärmezahl;
				af = t21 + rwzSoll * (t11 - t21);
			}

			// Heat balance: the cold stream's gain, scaled by ME/MA, is taken from the warm
			// stream; in the example ed = 22 − 21.6 = 0.4 and rwzAbluft = 0.8.
			ed = t11 - (af - t21) * ME / MA;
			rwzAbluft = (ed - t11) / (t21 - t11);

			// If unequal flows push the warm-side ratio over the cap, the warm outlet is fixed at
			// the cap and the cold outlet is derived again from the balance, so both ratios are
			// recomputed together.
			if (rwzAbluft > m_MaxRückWärmezahl)
			{
				ed = t11 + m_MaxRückWärmezahl * (t21 - t11);
				af = t21 + (t11 - ed) * MA / ME;
				rwzAbluft = (ed - t11) / (t21 - t11);
				rwzSoll = (af - t21) / (t11 - t21);
			}

			// In both branches RWZ ends up as the ratio of the 21 stream and RWZAbluft as that of
			// the 11 stream. Humidities and phi are written as zero here;
			// BerechneFeuchteÜbertragung sets them on every path.
			if (abluftWaermer)
			{
				tauscher.t12 = ed;
				tauscher.t22 = af;
				tauscher.RWZ = rwzSoll;
				tauscher.RWZAbluft = rwzAbluft;

				tauscher.x12 = r12;
				tauscher.x22 = r21;
				tauscher.phi12 = phi12;
				tauscher.phi22 = phi22;
			}
			else
			{
				tauscher.t12 = af;
				tauscher.t22 = ed;
				tauscher.RWZ = rwzAbluft;
				tauscher.RWZAbluft = rwzSoll;

				tauscher.x12 = r21;
				tauscher.x22 = r12;
				tauscher.phi12 = phi22;
				tauscher.phi22 = phi12;
			}
			// Humidity transfer needs the outlet temperatures and RWZ just set, and leak data
			// needs Baulänge and the face velocity from Berechnen.
			BerechneFeuchteÜbertragung(tauscher);
			BerechneDichtigkeitsdaten(tauscher);

			string kundenID;
			double preis;
			string währung;
			DateTime? preisfaktorenZuletztGeändert;

			// A failed price lookup clears price, currency and customer data rather than keeping
			// values from an earlier run.
			if (PreisBestimmen(tauscher, out preis, out währung, out kundenID, out preisfaktorenZuletztGeändert))
			{
				tauscher.Preis = preis;
				tauscher.Währung = währung;
				tauscher.m_PreisFaktorenKundenID = kundenID;
				tauscher.m_PreisFaktorenZuletztGeändert = preisfaktorenZuletztGeändert;
			}
			else
			{
				tauscher.Preis = 0.0;
				tauscher.Währung = null;
				tauscher.m_PreisFaktorenKundenID = null;
				tauscher.m_PreisFaktorenZuletztGeändert = null;
			}

			// The success flag is ignored; when the weight cannot be found, Gewicht is 0.
			GewichtBestimmen(tauscher, out tauscher.Gewicht);

			// Every path that does not throw returns true.
			return true;
		}

		/// <summary>
		/// ProduktTyp = "ACxxxxx"
		/// </summary>
		/// <param name="accubloc"></param>
		/// <param name="preis"></param>
		/// <param name="währung"></param>
		/// <returns>true, falls ein Preis ermittelt werden konnte.</returns>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		private static bool PreisBestimmen(
			Accubloc accubloc,
			out double preis,
			out string währung,
			out string kundenID,
			out DateTime? preisfaktorenZuletztGeändert)
		{
			// Outputs start cleared so that each false return leaves them empty.
			preis = 0.0;
			währung = null;
			kundenID = null;
			preisfaktorenZuletztGeändert = null;

			if (AllgemeineParameter.KundenfaktorenAC == null)
			{
				return false;
			}

			// Convert.ToInt32 rounds L to a whole millimetre before the lookup.
			int speicherlänge = System.Convert.ToInt32(accubloc.L);
			if (!m_UnterstützteSpeicherlängen.Contains(speicherlänge))
			{//Speicherlänge wird nicht unterstüzt
				return false;
			}

			AccublocGrösse grösse = HoleAccublocGrösse(accubloc);
			if (grösse == AccublocGrösse.Sonstige)
			{//Produkttyp für die Preisberechnung nicht relevant
				return false;
			}

			// Reached only with a listed storage length, so the dictionary lookup in IstGeteilt
			// finds its key.
			bool istGeteilt = IstGeteilt(accubloc);

			string rohrMaterial = "ALU";
			string produktTyp = accubloc.AccublocTyp;

			StringBuilder preisBuilder = ErzeugePreisBuilder(accubloc, produktTyp);

			//MMPBreite
			ACPreise.ACKostenPosition posMmp = ACPreise.HolePosition(produktTyp, "MMPBreite", rohrMaterial, false);
			if (posMmp == null)
			{
				return false;
			}
			// Width-dependent part: a factor chosen by height, multiplied by the width.
			double? MmpFaktor = AccublocUtilities.HoleHKonstante(posMmp.HKonstanten, accubloc.Höhe, true);
			if (MmpFaktor == null)
			{
				return false;
			}
			double preisMmpBreite = MmpFaktor.Value * accubloc.Breite;
			DetailPreisHinzufügen(preisBuilder, preisMmpBreite, "MMPBreite");

			//Grundpreis
			ACPreise.ACKostenPosition posGrundpreis = ACPreise.HolePosition(produktTyp, "Grundpreis", rohrMaterial, false);
			if (posGrundpreis == null)
			{
				return false;
			}

			double? sorptionFaktor =null;
			// Sorption storage needs a sorption factor on the base-price position; without it
			// there is no price.
			if (accubloc.SpeicherMaterial == AccublocTypen.SpeicherMaterial.AluminiumSorption)
			{
				sorptionFaktor = posGrundpreis.SorptionsFaktor;
				if(!sorptionFaktor.HasValue)
				{
					return false;
				}
			}

			double preisGrundpreis = 0;

			double? grundPreisFaktor = AccublocUtilities.HoleHKonstante(posGrundpreis.HKonstanten, accubloc.Höhe, false);
			if (grundPreisFaktor == null)
			{
				return false;
			}
			preisGrundpreis = grundPreisFaktor.Value;
			DetailPreisHinzufügen(preisBuilder, preisGrundpreis, "Grundpreis", rohrMaterial);
			
			//TeilungEP
			double preisTeilungEP = 0;
			// Split units add a per-width surcharge from the MMPBreite position.
			if (istGeteilt)
			{
				if (posMmp.TeilungEP == null)
				{
					return false;
				}
				preisTeilungEP = accubloc.Breite * posMmp.TeilungEP.Value;
				DetailPreisHinzufügen(preisBuilder, preisTeilungEP, "TeilungEP");
			}

			//ZWEIMOTORIG_N, ZWEIMOTORIG_Ü
			double preisZweiMotorig = 0;
			// The two-motor surcharge position depends on orientation and on whether the type is a
			// classic one.
			if (grösse == AccublocGrösse.Zweimotorig)
			{
				if (accubloc.AnordnungLiegend)
				{
					string posName = Accubloc.IstClassicTyp(accubloc.AccublocTyp) ? "ZWEIMOTORIG_N" : "ZWEIMOTORIG_N_SML";
					ACPreise.ACKostenPosition posZweiMotorig = ACPreise.HolePosition(posName, null, null, true);
					if (posZweiMotorig == null)
					{
						return false;
					}
					if (posZweiMotorig.GP == null)
					{
						return false;
					}
					preisZweiMotorig = posZweiMotorig.GP.Value;
					DetailPreisHinzufügen(preisBuilder, preisZweiMotorig, posName);
				}
				else
				{
					string posName = Accubloc.IstClassicTyp(accubloc.AccublocTyp) ? "ZWEIMOTORIG_Ü" : "ZWEIMOTORIG_Ü_SML";
					ACPreise.ACKostenPosition posZweiMotorig = ACPreise.HolePosition(posName, null, null, true);
					if (posZweiMotorig == null)
					{
						return false;
					}
					if (posZweiMotorig.GP == null)
					{
						return false;
					}
					preisZweiMotorig = posZweiMotorig.GP.Value;
					DetailPreisHinzufügen(preisBuilder, preisZweiMotorig, posName);
				}
			}

			//MMPSorption
			double preisMmpSorption = 0;

			if (accubloc.SpeicherMaterial == AccublocTypen.SpeicherMaterial.AluminiumSorption)
			{
				// Example: factor 100 at 2000 × 1500 mm gives 100 × 2 × 1.5 = 300.
				preisMmpSorption = (sorptionFaktor.Value * accubloc.Höhe / 1000) * (accubloc.Breite / 1000);
				DetailPreisHinzufügen(preisBuilder, preisMmpSorption, "SorptionsMehrpreis");
			}

			// Plain sum of all parts; parts that do not apply stay 0.
			double kalkulationsPreis = preisGrundpreis + preisMmpBreite + preisTeilungEP +
				preisZweiMotorig + preisMmpSorption;
			DetailPreisHinzufügen(preisBuilder, kalkulationsPreis, "KalkulationsPreis");

			//KundenfaktorenBasis
			string produktTypKundenfaktoren = accubloc.ProduktTyp;
			if (accubloc.SpeicherMaterial == AccublocTypen.SpeicherMaterial.AluminiumSorption)
			{
				// For sorption units, customer factors are looked up under the product type with
				// its first two characters replaced by AC.
				produktTypKundenfaktoren = "AC" + produktTypKundenfaktoren.Substring(2);
			}
			double? zusatzFaktor;
			double? währungsFaktor;
			double? kundenFaktor = Utilities.HoleKundenFaktorBasis(AllgemeineParameter.KundenfaktorenAC, produktTypKundenfaktoren, out währung, out zusatzFaktor, out währungsFaktor);
			if (kundenFaktor == null)
			{
				return false;
			}

			//WährungFaktor
			if (währungsFaktor == null)
			{
				return false;
			}

			//EinstellungenFaktor
			double einstellungsFaktor = AllgemeineParameter.Einstellungen.Faktor;

			//Kundenpreis erzeugen
			double preisAcxxxxx = kalkulationsPreis * kundenFaktor.Value * währungsFaktor.Value * einstellungsFaktor;
			// Customer price = calculation price × customer factor × currency factor × settings
			// factor, e.g. 1000 × 1.1 × 1.2 × 1.0 = 1320, then rounded with Math.Round's default
			// round-half-to-even rule.
			DetailPreisHinzufügen(preisBuilder, kundenFaktor.Value, "KundenFaktor");
			DetailPreisHinzufügen(preisBuilder, währungsFaktor.Value, "WährungsFaktor");
			DetailPreisHinzufügen(preisBuilder, einstellungsFaktor, "EinstellungenFaktor");
			DetailPreisHinzufügen(preisBuilder, preisAcxxxxx, "KundenPreis");

			//Alles gut gegangen, jetzt liefern wir eine valide Info zurück.
			preis = Math.Round(preisAcxxxxx);

			kundenID = AllgemeineParameter.KundenfaktorenAC.KundenID;
			preisfaktorenZuletztGeändert = AllgemeineParameter.KundenfaktorenAC.Datum;

			// The breakdown text is stored only for externally loaded price data and when project
			// data exists.
			if (ACPreise.SindDatenVonExternerDatei && accubloc.ProjektDaten != null)
			{
				accubloc.ProjektDaten.ProduktHinweise = preisBuilder.ToString();
			}

			return true;
		}

		/// <summary>
		/// Appends "label (material): value" with two decimals in invariant culture; it does
		/// nothing unless PWTPreise data is external and a builder exists, and ErzeugePreisBuilder
		/// creates one only for external ACPreise data.
		/// </summary>
		private static void DetailPreisHinzufügen(StringBuilder sb, double preis, string bezeichnung, string material = null)
		{
			if (!PWTPreise.SindDatenVonExternerDatei || sb == null)
			{
				return;
			}

			if (!String.IsNullOrEmpty(material))
			{
				bezeichnung = bezeichnung + " (" + material + ")";
			}

			sb.AppendLine(bezeichnung + ": " + preis.ToString("##########0.00", System.Globalization.CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Returns null when ACPreise data is not external, which turns every later
		/// DetailPreisHinzufügen call into a no-op.
		/// </summary>
		private static StringBuilder ErzeugePreisBuilder(Accubloc tauscher, string produktTyp)
		{
			if (!ACPreise.SindDatenVonExternerDatei)
			{
				return null;
			}

			StringBuilder sb = new StringBuilder(Environment.NewLine + "Preis für " + produktTyp + "--------------------");
			sb.AppendLine();

			return sb;
		}

		/// <summary>
		/// Standard means a face of at most 9 square metres, e.g. 3000 × 3000 mm is exactly 9 and
		/// still counts.
		/// </summary>
		internal static bool IstStandardAccubloc(Accubloc accubloc)
		{
			//Breite und Höhe in Metern gerechnet
			double flaeche = (accubloc.Breite / 1000.0) * (accubloc.Höhe / 1000.0);
			if (flaeche <= 9.0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Order matters: a flow above 50000 gives Sonstige before the size is looked at; standard
		/// area gives Einmotorig; larger units count as Zweimotorig only with the suction-suction
		/// fan layout.
		/// </summary>
		internal static AccublocGrösse HoleAccublocGrösse(Accubloc accubloc)
		{
			if (accubloc.V11 > 50000 || accubloc.V21 > 50000)
			{
				return AccublocGrösse.Sonstige;
			}
			else if (IstStandardAccubloc(accubloc))
			{
				return AccublocGrösse.Einmotorig;
			}
			else if (accubloc.VentilatorenAnordnung == AccublocTypen.VentilatorenAnordnung.SaugseitigSaugseitig)
			{
				return AccublocGrösse.Zweimotorig;
			}
			else
			{
				return AccublocGrösse.Sonstige;
			}
		}

		private static double BerechneRWZ(string accublocTyp, double v)
		{
			return AccublocDatenpunkte.HoleRWZ(accublocTyp, v);
		}

		/// <summary>
		/// Weight = base weight for two or four storage blocks (four when split) plus weight per
		/// square metre times the face area, e.g. 200 + 50 × 2000 × 1500 / 1,000,000 = 350,
		/// rounded.
		/// </summary>
		private static bool GewichtBestimmen(Accubloc accubloc, out double gewicht)
		{
			gewicht = 0.0;

			string produktTyp = accubloc.AccublocTyp;
			// Units taller than 2400 count as split regardless of L, so only lower units need a
			// listed length for the lookup in IstGeteilt.
			if (accubloc.Höhe <= 2400 && !m_UnterstützteSpeicherlängen.Contains(System.Convert.ToInt32(accubloc.L)))
			{
				return false;
			}
			bool istGeteilt = IstGeteilt(accubloc);
			string posNameGewicht = ACGewichte.Grundgewicht2Speicher;
			if (istGeteilt)
			{
				posNameGewicht = ACGewichte.Grundgewicht4Speicher;
			}

			ACGewichte.ACGewichtPosition positionGewicht = ACGewichte.HolePosition(produktTyp, posNameGewicht);
			if (positionGewicht == null)
			{
				return false;
			}
			//Gewicht
			double? gewichtPos = AccublocUtilities.HoleHKonstante(positionGewicht.HKonstanten, accubloc.Höhe, true);
			if (gewichtPos == null)
			{
				return false;
			}

			ACGewichte.ACGewichtPosition positionGewichtProQM = ACGewichte.HolePosition(produktTyp, ACGewichte.GewichtProQm);
			if (positionGewichtProQM == null)
			{
				return false;
			}

			double? gewichtProQMPos = AccublocUtilities.HoleHKonstante(positionGewichtProQM.HKonstanten, accubloc.Höhe, true);
			if (gewichtProQMPos == null)
			{
				return false;
			}

			double accuGewicht = gewichtPos.Value + gewichtProQMPos.Value * accubloc.Höhe * accubloc.Breite / 1000000;

			accuGewicht = Math.Round(accuGewicht);
			gewicht = accuGewicht;

			return true;
		}

		/// <summary>
		/// Width and height are in millimetres, so dividing by 1,000,000 gives square metres.
		/// </summary>
		private static double HoleQuerschnittInQuadratMeter(Accubloc accubloc)
		{
			return (accubloc.Breite * accubloc.Höhe) / 1000000;
		}

		/// <summary>
		/// Taller than 2400 is always split; otherwise a unit is split once its cross-section
		/// reaches the threshold for its length, e.g. L 500 at 2000 × 1300 mm gives 2.6, which is
		/// at least 2.48.
		/// </summary>
		private static bool IstGeteilt(Accubloc accubloc)
		{
			double querschnittInQuadratmeter = HoleQuerschnittInQuadratMeter(accubloc);
			bool istGeteilt = false;
			if (accubloc.Höhe > 2400)
			{
				istGeteilt = true;
			}
			else
			{
				if (querschnittInQuadratmeter >= m_MinQuerschnitteFürTeilung[System.Convert.ToInt32(accubloc.L)])
				{
					istGeteilt = true;
				}
			}

			return istGeteilt;
		}

		/// <summary>
		/// Humidity in g/kg at 99 percent saturation, used as the ceiling in the sorption model.
		/// </summary>
		private static double MaxFeuchteBeiSättigung(double p, double t)
		{
			return HXFormeln.x(0.99, p, t) * 1000.0;
		}

		/// <summary>
		/// Recomputes the exchanger at fixed standard conditions on a clone to get power
		/// efficiency, HKlasse and the Erp 2018 values.
		/// </summary>
		private static void BerechneEffizienzMitStandardGrössen(Accubloc tauscher)
		{
			// The marker -1000 is set on the clone, so the nested Berechnen skips this step
			// instead of recursing without end.
			if (tauscher.LeistungsEffizienz == -1000.0)
			{//verhindert die erneute Berechnung der Standardgrössen
				return;
			}
			Accubloc at = tauscher.Clone();
			at.LeistungsEffizienz = -1000.0;
			// Standard state: 25 and 5 at the inlets, dry air, Level 0, mass-flow input.
			at.t21 = 5;
			at.t11 = 25;
			at.Methode = AllgemeineTypen.VolumenstromTyp.Massenstrom;
			// Both flows are set to M22, so the standard case is balanced.
			at.M11 = tauscher.M22;
			at.M21 = tauscher.M22;
			at.x11 = 0;
			at.x21 = 0;
			at.phi11 = 0;
			at.phi22 = 0;
			at.Level = 0;
			try
			{
				Berechnen(at);

				// Power from the clone's outdoor-air enthalpy change times its mass flow.
				var leistung = (at.h21 - at.h22) * at.M21;

				UIUtilities.Berechne13053Effizienz(at.RWZ, at.M21, at.DruckverlustAbluft, at.DruckverlustAussenluft, leistung, out tauscher.HKlasse, out tauscher.LeistungsEffizienz);

				if (tauscher.LeistungsEffizienz > m_MaxRückWärmezahl * 100.0)
				{
					tauscher.LeistungsEffizienz = m_MaxRückWärmezahl * 100.0;
				}
				bool thermischeEffizienzErfüllt;
				double thermischeEffizienzErp2018;
				UIUtilities.BerechneErpWerte(at.RWZ, out thermischeEffizienzErfüllt, out thermischeEffizienzErp2018);
				tauscher.IstErp2018Erfüllt = thermischeEffizienzErfüllt;
				tauscher.ThermischeEffizienzErp2018 = thermischeEffizienzErp2018;
			}
			catch (Exception)
			{
				// Any failure of the standard run resets the results to neutral values, with
				// HKlasse -1 as the marker.
				tauscher.LeistungsEffizienz = 0;
				tauscher.HKlasse = -1;
				tauscher.IstErp2018Erfüllt = false;
				tauscher.ThermischeEffizienzErp2018 = 0;
			}
		}
			  
		private static void BerechneDichtigkeitsdaten(Accubloc tauscher)
		{
			tauscher.DichtigkeitOACF = 1.0; //Only one value A per Class - so no calculation

			// A negative LängeManuell means Baulänge is used; the cast to int drops any fraction.
			double laenge = tauscher.LängeManuell >= 0 ? tauscher.LängeManuell : tauscher.Baulänge;
			int flaechenTyp = Dichtigkeitsdaten.HoleBestenFlächenTypFürAC((int)laenge);
			tauscher.DichtigkeitEATR = Dichtigkeitsdaten.BerecheEATRInProzent("AC", null, flaechenTyp, tauscher.GeschwindigkeitAussenluft);
		}
	}
}
