/*
 * Rates and sizes air-to-air plate heat exchangers. From the inlet air states and flows it derives
 * active width, bypass, block splitting, channel velocities, pressure losses, recovery ratios,
 * outlet states, condensate, power, efficiency indices, price and weight. Berechnen validates the
 * inputs and converts flows to mass flows. It then either computes one given type via
 * BerechneTauscher or searches: a pre-calculation Evaluieren pass over symmetric spacing types,
 * k_werte to widen the edge lengths, and a final Evaluieren pass that stores the passing types.
 * All values live in fields of the passed HE object, which each step reads and overwrites, so step
 * order matters. Failures return false or, with throwException set, throw WinpolyException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;

// ReSharper disable InconsistentNaming
// ReSharper disable StringIndexOfIsCultureSpecific.1
// ReSharper disable StringIndexOfIsCultureSpecific.2
// ReSharper disable ConditionIsAlwaysTrueOrFalse
namespace CalvoNor.Net
{
	internal static class PlattentauscherBerechnungen
	{
		#region Constants

		// "Konstanten für nx-Werte Berechnung"
		private const double RWZ2_DeltaRelHeaIn = 57;

		/// <summary>
		/// Coefficients of the wet-operation factor polynomial in Rueckw1UndRueckw2Berechnen. aa
		/// scales the humidity term, bb and ee the log-temperature term and its square, dd the
		/// mixed term, and fk is the constant the polynomial starts from.
		/// </summary>
		private const double RWZ2_aa = 0.00480395;
		private const double RWZ2_bb = 0.2839955;
		private const double RWZ2_cc = 0.2496702;
		private const double RWZ2_dd = 0.00167073;
		private const double RWZ2_ee = 0.2037419;
		private const double RWZ2_fk = 1.116628;

		/// <summary>
		/// Floor height used for plastic blocks wherever a W floor width or a plastic flange
		/// deduction is needed: BerechneWTypFlanschBreite, BerechneTeilungsAbzug and the extra
		/// bypass floors in BerechneFlanschAbzügeOhneTeilung.
		/// </summary>
		private const double m_KunststoffBypassBodenhöhe = 20;
		/// <summary>
		/// Berechnen rejects IstSoftcoolProdukt with a middle bypass when Width is below this
		/// value, so a Width of 3000 fails and 3001 passes.
		/// </summary>
		public const double MinBreiteFürBypassMitteBeiSoftcool = 3001;
		/// <summary>
		/// Sentinel written into LeistungsEffizienzEN13053 of the standard-condition copy.
		/// BerechneEffizienzMitStandardGrössen returns at once when it sees it, so the copy's own
		/// Berechnen run does not start yet another copy.
		/// </summary>
		private const double m_EffizienzBerechnung = -1000;
		/// <summary>
		/// Upper cap for rueckw1 and rueckw2 (further scaled by h in Rueckw1UndRueckw2Limitieren),
		/// for sensible and latent effectiveness, and, times 100, for the EN13053 efficiency.
		/// </summary>
		private const double m_MaxRückWärmezahl = 0.963;

		#endregion Constants

		#region Properties

		/// <summary>
		/// Only forwards the Spezialkunden flag; nothing else here reads it.
		/// </summary>
		public static bool ANmit10Spezial => Spezialkunden.IstTalnoLia;

		#endregion Properties

		#region Evaluate

		/// <summary>
		/// Tests each type in möglicheTypen over edge lengths and keeps the ones that pass every
		/// check. With vorkalkulation true, the edges from HoleKanten are tried in turn until one
		/// passes, and "nnmm.kk" strings go into lösungen. With vorkalkulation false, the edge is
		/// fixed by the type string, lösungen is not read, and each passing type is priced, weighed
		/// and added to tauscher.Lösungen. The whole calculation runs in the shared tauscher, so
		/// after the loop its fields hold the last edge tried.
		/// </summary>
		public static void Evaluieren(bool vorkalkulation, EnvironmentMode environmentMode, HE tauscher, List<string> möglicheTypen, List<string> lösungen)
		{
			var nKl = 0;
			var nichtGefunden = false;
			var nichtMöglich = false;
			var druckverlustNichtMöglich = false;
			// In AHRI mode only IstVapoblocProdukt exchangers are evaluated. Otherwise the method
			// leaves both result lists untouched.
			if (environmentMode == EnvironmentMode.AHRI && !tauscher.IstVapoblocProdukt)
			{
				return;
			}
			foreach (var cTyp in möglicheTypen)
			{
				// Spacings are set per type before the edge loop, because the velocity, bypass and
				// pressure-loss steps divide by PlattenabstandS1 and PlattenabstandS2.
				HolePlattenabständeInMillimeter(cTyp, tauscher, out tauscher.PlattenabstandS1, out tauscher.PlattenabstandS2);
				nichtGefunden = false;
				nichtMöglich = false;
				druckverlustNichtMöglich = false;
				// The flags are reset per type so that a failure on the previous type cannot block
				// this one.
				tauscher.ab_flag = false;
				tauscher.kantl = 0;
				// Characters 0-1 and 2-3 are the spacing types of the two air sides; for example,
				// "0510" gives 5 and 10. HoleKanten returns the edge lengths available for that
				// pair.
				var n = double.Parse(cTyp.Substring(0, 2));
				var m = double.Parse(cTyp.Substring(2, 2));
				var haeufigkeiten = PlattentauscherUtilities.HoleKanten(tauscher, (int)n, (int)m);
				// The flags are reset at the top of every edge iteration, so after the loop they
				// describe only the last edge tried.
				for (var ikl = 0; ikl < haeufigkeiten.Count; ikl++)
				{
					druckverlustNichtMöglich = false;
					nichtMöglich = false;
					// Pre-calculation tries every listed edge. The final pass reads the edge from
					// characters 5-6 of "nnmm.kk" and drops the type if that edge is not offered
					// for the spacing pair.
					if (vorkalkulation)
					{
						nKl = haeufigkeiten[ikl];
					}
					else
					{
						nKl = int.Parse(cTyp.Substring(5, 2));
						if (!haeufigkeiten.Contains(nKl))
						{
							nichtGefunden = true;
							break;
						}
					}
					// Rebuilds the full type with a two-digit edge; for example, "0505" with edge
					// 8 gives "0505.08". SetzeEvbetoTypFelder receives its three parts.
					tauscher.cTyp = cTyp.Substring(0, 4) + "." + nKl.ToString().PadLeft(2, '0');
					tauscher.SetzeEvbetoTypFelder(tauscher.cTyp.Substring(0, 2), tauscher.cTyp.Substring(2, 2), tauscher.cTyp.Substring(5, 2));
					// HoleKonstanten throws a WinpolyException when the table has no entry. That
					// call sits outside the try blocks, so the exception leaves Evaluieren.
					HoleKonstanten(tauscher.cTyp, tauscher, out var konstantenFL, out var konstantenAL);
					// DimensionenBestimmen must run before the diagonal test below, because it
					// fills A1, A2, Diagonale and the kanteAUL/kanteFOL edges.
					var nKl1 = DimensionenBestimmen(tauscher.cTyp, tauscher);
					tauscher.DiagonalenZuschlagFürSuche = HoleBaulängenZuschlagFürKlappe(tauscher, nKl);
					// For Einbautyp, the required length is the diagonal plus the flap allowance,
					// or for IstSoftcoolProdukt the larger of that and the softcool dimension. It
					// is compared with maxDiagonal. Other housing types compare each of the NTypen
					// A1 and A2 values instead. A type that is too long ends the edge loop at
					// once, even in pre-calculation.
					if (tauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Einbautyp)
					{
						double baulaengeFuerSuche;
						if (tauscher.IstSoftcoolProdukt)
						{
							baulaengeFuerSuche = Math.Max(PlattentauscherUtilities.HoleSoftcoolMassHAsDouble(tauscher), (tauscher.Diagonale + tauscher.DiagonalenZuschlagFürSuche));
						}
						else
						{
							baulaengeFuerSuche = tauscher.Diagonale + tauscher.DiagonalenZuschlagFürSuche;
						}
						if (tauscher.maximaleDiagonaleDefiniert && tauscher.maxDiagonal < baulaengeFuerSuche)
						{
							nichtGefunden = true;
							break;
						}
					}
					else
					{
						if (tauscher.maximaleDiagonaleDefiniert && tauscher.maxDiagonal != 0)
						{
							var a1 = NTypen.HoleA1(tauscher, nKl);
							var a2 = NTypen.HoleA2(tauscher, nKl);
							if ((tauscher.maxDiagonal < a1) | (tauscher.maxDiagonal < a2))
							{
								nichtGefunden = true;
								break;
							}
						}
					}
					// kantl and FlanschBreite must be set before the active-width step. Bypass
					// sizing, velocities and pressure losses read kantl.
					tauscher.kantl = HoleKantenlängeFürBerechnung(tauscher, nKl);
					tauscher.FlanschBreite = BerechneHauptFlanschbreite(tauscher);
					// A WinpolyException from width, bypass or split sizing makes pre-calculation
					// skip to the next edge and makes the final pass give up on this type.
					try
					{
						BerechneAktiveBreiteMitBypassUndTeilung(tauscher, konstantenFL, konstantenAL, nKl, environmentMode, false);
					}
					catch (WinpolyException)
					{
						druckverlustNichtMöglich = true;
						if (vorkalkulation)
						{
							nichtMöglich = true;

							continue;
						}

						break;
					}
					// The checks run in dependency order. BerechneSpaltgeschwindigkeit sets v1 and
					// v2, which BerechneDruckverlust and the efficiency step then read. Each
					// failure rejects the edge, ending the loop in the final pass and moving on in
					// pre-calculation.
					if (!PrüfeLuftmengenVerhältnis(environmentMode, tauscher, false))
					{
						druckverlustNichtMöglich = true;
						if (!vorkalkulation)
						{
							break;
						}

						nichtMöglich = true;
					}
					else if (!BerechneSpaltgeschwindigkeit(tauscher, environmentMode, false))
					{
						druckverlustNichtMöglich = true;
						if (!vorkalkulation)
						{
							break;
						}

						nichtMöglich = true;
					}
					else if (!BerechneDruckverlust(tauscher, environmentMode, konstantenFL, konstantenAL, false))
					{
						druckverlustNichtMöglich = true;
						if (!vorkalkulation)
						{
							break;
						}

						nichtMöglich = true;
					}
					else
					{
						try
						{
							// Non-positive recovery ratios mean the correlations gave no usable
							// result, so the edge is treated like a failed check.
							BerechneTheoretischeWirkungsgrade(tauscher, konstantenFL, konstantenAL);
							if (tauscher.rueckw2 <= 0 || tauscher.rueckw1 <= 0)
							{
								druckverlustNichtMöglich = true;
								if (vorkalkulation)
								{
									nichtMöglich = true;

									continue;
								}

								break;
							}
							// Order matters here. Outlet values need rueckw1, rueckw2 and h.
							// Condensate needs Feuchte12 or Feuchte22. The series calculation
							// overwrites the recovery values and losses. Effectiveness reads the
							// RWZ_AUL values.
							BerechneAustrittsWerte(tauscher, environmentMode);
							BerechneKondensation(tauscher);
							if (tauscher.ZweiTauscherImGegensinn)
							{
								InSerieTauscherBerechnen(tauscher, konstantenAL, environmentMode);
							}
							BerechneEffizienzUndEffektivitäten(tauscher, environmentMode);
						}
						catch (WinpolyException)
						{
							druckverlustNichtMöglich = true;
							if (vorkalkulation)
							{
								nichtMöglich = true;

								continue;
							}

							break;
						}
						// The recovery used for the efficiency window is the dry one (rueckw1)
						// when WirkungsgradTrocken is set, otherwise the wet one. minEff and
						// maxEff are percentages; for example, 65 and 80 accept 0.65 to 0.80.
						var w = tauscher.WirkungsgradTrocken ? tauscher.rueckw1 : tauscher.rueckw2;
						if (w > tauscher.maxEff / 100d || w < tauscher.minEff / 100d)
						{
							druckverlustNichtMöglich = true;
							if (!vorkalkulation)
							{
								break;
							}

							nichtMöglich = true;
						}
						else if (tauscher.sucheErp2018Notwendig && !tauscher.IstErp2018Erfüllt)
						{
							druckverlustNichtMöglich = true;
							if (!vorkalkulation)
							{
								break;
							}

							nichtMöglich = true;
						}
						else if (!nichtMöglich)
						{
							break;
						}
					}
				}
				// A type counts only when the loop ended on a passing edge and no diagonal limit
				// was hit.
				if (!nichtGefunden && !(druckverlustNichtMöglich | nichtMöglich))
				{
					if (vorkalkulation)
					{
						// In pre-calculation cTyp has four characters, so the stored string has
						// the form "0505.08", which k_werte later parses at positions 5-6.
						lösungen.Add(cTyp + "." + nKl.ToString().PadLeft(2, '0'));
					}
					else
					{
						Debug.Assert(tauscher != null, "tauscher != null");
						// Power, price, weight, indices and outlet densities are only computed for
						// types that passed, because they do not affect acceptance.
						BerechneLeistung(tauscher);
						BerechnePreisUndGewicht(tauscher, tauscher.cTyp);
						BerechneEffizienzUndEffektivitäten(tauscher, environmentMode);
						BerechneAustrittsDichteUndVolumen(tauscher);
						tauscher.Lösungen.Add(tauscher, tauscher.cTyp);
					}
				}
			}
		}

		/// <summary>
		/// Outlet densities use the outlet temperature and absolute humidity at the pressure level
		/// in HX.Level. Outlet volume flows per hour are mass flow × 3600 / density; for example,
		/// 1.2 kg/s at 1.15 kg/m³ gives about 3757. Any Methode other than the four listed leaves
		/// the fields unchanged.
		/// </summary>
		private static void BerechneAustrittsDichteUndVolumen(HE tauscher)
		{
			switch (tauscher.Methode)
			{
				case AllgemeineTypen.VolumenstromTyp.StandardVolumen:
				case AllgemeineTypen.VolumenstromTyp.Massenstrom:
				case AllgemeineTypen.VolumenstromTyp.EffektivesVolumen:
				case AllgemeineTypen.VolumenstromTyp.NennVolumen:
					tauscher.rhoEAOut = HXFormeln.BerechneDichteMitAbsoluterFeuchte(
						tauscher.t12,
						tauscher.HX.Level,
						tauscher.Feuchte12
						);
					tauscher.rhoSAOut = HXFormeln.BerechneDichteMitAbsoluterFeuchte(
						tauscher.t22,
						tauscher.HX.Level,
						tauscher.Feuchte22
						);
					tauscher.VolumenFortluftAustritt = tauscher.MasseFortluft * 3600 / tauscher.rhoEAOut;
					tauscher.VolumenAussenluftAustritt = tauscher.MasseAussenluft * 3600 / tauscher.rhoSAOut;
					break;
			}
		}

		#endregion Evaluate

		#region BerechneTauscher

		/// <summary>
		/// Computes one fixed type, taken from the selected type string, with no search. It runs
		/// the same chain as Evaluieren but with throwException true, so each limit violation
		/// throws. It then derives part widths, builds the result type string with the active width
		/// appended, prices it, and replaces tauscher.Lösungen with this single entry. With
		/// vorgabeAktiveBreiteFürDatenExport set, the width is taken as given, no bypass or split
		/// is sized, and the velocity check, effectiveness and price are skipped.
		/// </summary>
		internal static void BerechneTauscher(
			HE tauscher,
			EnvironmentMode environmentMode,
			double? vorgabeAktiveBreiteFürDatenExport = null)
		{
			// A null tauscher returns without any result.
			if (tauscher == null)
			{
				return;
			}
			// The selected type string must hold at least "nnmm.kk", because the spacing parsers
			// and the result string at the end read characters 0-6.
			var gewählterTyp = tauscher.Evbetotyp;
			HoleKonstanten(gewählterTyp, tauscher, out var konstantenFL, out var konstantenAL);
			HolePlattenabständeInMillimeter(gewählterTyp, tauscher, out tauscher.PlattenabstandS1, out tauscher.PlattenabstandS2);
			var nKl = DimensionenBestimmen(gewählterTyp, tauscher);
			tauscher.DiagonalenZuschlagFürSuche = HoleBaulängenZuschlagFürKlappe(tauscher, nKl);
			tauscher.kantl = HoleKantenlängeFürBerechnung(tauscher, nKl);
			tauscher.FlanschBreite = BerechneHauptFlanschbreite(tauscher);
			if (vorgabeAktiveBreiteFürDatenExport == null)
			{
				// With throwException true, an impossible width, bypass or split aborts the whole
				// calculation instead of returning false.
				BerechneAktiveBreiteMitBypassUndTeilung(tauscher, konstantenFL, konstantenAL, nKl, environmentMode, true);
			}
			else
			{
				// With a preset width, the bypass width and split count are zeroed so that later
				// width and price steps see a plain block.
				tauscher.Bypassbreite = 0;
				tauscher.AktiveBreite = vorgabeAktiveBreiteFürDatenExport.Value;
				tauscher.AktiveBreite = vorgabeAktiveBreiteFürDatenExport.Value;
				tauscher.mx = 0;
			}
			// Return values are ignored here because both checks throw when throwException is
			// true. The velocity check throws only when no preset width is given.
			PrüfeLuftmengenVerhältnis(environmentMode, tauscher, true);
			BerechneSpaltgeschwindigkeit(tauscher, environmentMode, vorgabeAktiveBreiteFürDatenExport == null);
			BerechneDruckverlust(tauscher, environmentMode, konstantenFL, konstantenAL, true);
			// The softcool cooling mode replaces the recovery-ratio chain with
			// SoftcoolBerechnungen; that mode sets outlet state and power directly.
			if (tauscher.IstSoftcoolKühlBetrieb)
			{
				BerechneSoftcoolspezifischeWerte(tauscher, environmentMode);
			}
			else
			{
				BerechneTheoretischeWirkungsgrade(tauscher, konstantenFL, konstantenAL);
				BerechneAustrittsWerte(tauscher, environmentMode);
				BerechneKondensation(tauscher);
				if (tauscher.ZweiTauscherImGegensinn)
				{
					InSerieTauscherBerechnen(tauscher, konstantenAL, environmentMode);
				}
				BerechneLeistung(tauscher);
				if (vorgabeAktiveBreiteFürDatenExport == null)
				{
					BerechneEffizienzUndEffektivitäten(tauscher, environmentMode);
				}
			}
			BerechneAustrittsDichteUndVolumen(tauscher);
			// MaxDifferenzDruck is refreshed here; Berechnen compares DifferenzDruck against the
			// same value before any sizing.
			tauscher.MaxDifferenzDruck = PlattentauscherUtilities.HoleMaximalenDifferenzDruckWert(tauscher.Blockmaterial);
			BerechneDichtigkeitsdaten(tauscher);
			tauscher.Einfriergrenze = BerechneEinfriergrenze(tauscher);
			// A softcool exchanger with a middle bypass is reported as one C width, half the total
			// Width, with no T width.
			if (tauscher.IstSoftcoolProdukt
				&& tauscher.MitBypass
				&& tauscher.BypassMitte)
			{
				tauscher.TauscherBreiteT = null;
				tauscher.TauscherBreiteC = tauscher.Width / 2;
			}
			else
			{
				// mx counts partitions, so the block count is mx+1. With a middle bypass the
				// blocks sit on both sides, hence (mx+1−1)×2. Example: Width 4000, middle bypass
				// 400, mx 1 gives 2 blocks, so each is (4000−400)/2 = 1800 wide. C, the width
				// including the bypass, is 1800+400 = 2200.
				var anzTauscher = tauscher.mx + 1;
				if (tauscher.MitBypass
					&& tauscher.BypassMitte)
				{
					anzTauscher = (anzTauscher - 1) * 2;
				}
				var bypassAbzug = (tauscher.MitBypass) ? tauscher.Bypassbreite : 0;
				var tbreitegenau = (tauscher.Width - bypassAbzug) / anzTauscher;
				// A T width is reported only for split, partitioned or sheetless-bypass designs. A
				// C width exists only when a bypass and more than one block are present.
				if (tauscher.BreiteGeteilt
					|| tauscher.TeilungNotwendig
					|| (tauscher.MitBypass && tauscher.BypassOhneBlech))
				{
					tauscher.TauscherBreiteT = tbreitegenau;
				}
				else
				{
					tauscher.TauscherBreiteT = null;
				}

				if (tauscher.MitBypass && (anzTauscher > 1))
				{
					tauscher.TauscherBreiteC = tbreitegenau + tauscher.Bypassbreite;
				}
				else
				{
					tauscher.TauscherBreiteC = null;
				}
			}

			#region Breiten runden
			//Die Breiten sollen immer abgerundet werden, damit man sicher die gewünschte Breite erreicht

			if (tauscher.TauscherBreiteT != null)
			{
				tauscher.TauscherBreiteT = Math.Floor(Convert.ToDouble(tauscher.TauscherBreiteT));
			}
			if (tauscher.TauscherBreiteC != null)
			{
				tauscher.TauscherBreiteC = Math.Floor(Convert.ToDouble(tauscher.TauscherBreiteC));
			}

			#endregion

			// The result type appends the floored active width as four digits; for example,
			// "0505.08" with 1450.7 gives "0505.081450".
			var typ = gewählterTyp.Substring(0, 7);
			typ += ((int)Math.Floor(tauscher.AktiveBreite)).ToString(CultureInfo.InvariantCulture).PadLeft(4, '0');
			if (vorgabeAktiveBreiteFürDatenExport == null)
			{
				BerechnePreisUndGewicht(tauscher, typ);
			}
			// The previous solution list is cleared so that this single computed type is the only
			// entry.
			tauscher.AnzahlBypassKlappenStellmotoren = PlattentauscherUtilities.HoleAnzahlStellMoteren(tauscher);
			tauscher.Lösungen.Clear();
			tauscher.Lösungen.Add(tauscher, typ);
		}

		/// <summary>
		/// Picks the material key for the leakage table (plastic "PP", IstVapoblocBlock "VB",
		/// otherwise "ANCA"). It stores the percentage pressure-loss increase for the given spacing
		/// type, edge type, differential pressure and outdoor-air loss. The absolute value is that
		/// percentage of DruckverlustAussenluft; for example, 2 % of 150 Pa is 3 Pa.
		/// </summary>
		private static void BerechneDichtigkeitsdaten(HE tauscher)
		{
			var materialString = "ANCA";
			if (PlattentauscherTypen.IstKunststoffBlock(tauscher.Blockmaterial))
			{
				materialString = "PP";
			}
			else if (PlattentauscherTypen.IstVapoblocBlock(tauscher.Blockmaterial))
			{
				materialString = "VB";
			}
			tauscher.DruckverlustErhöhungProzent = Druckverlusterhöhungen.BerechneDruckverlusterhöhungInProzent(
				materialString,
				tauscher.AussenluftAbstandTyp,
				tauscher.KantenLängeTyp,
				tauscher.DifferenzDruck,
				tauscher.DruckverlustAussenluft);
			tauscher.DruckverlustErhöhungAbsolut = tauscher.DruckverlustAussenluft * tauscher.DruckverlustErhöhungProzent / 100;
			tauscher.DichtigkeitOACF = 1;
			tauscher.DichtigkeitEATR = 0;
		}

		/// <summary>
		/// True exactly when LeistungsEffizienzEN13053 holds the sentinel, which only the
		/// standard-condition copy has.
		/// </summary>
		private static bool IstEffizienzBerechnung(HE tauscher)
		{
			if (tauscher.LeistungsEffizienzEN13053 == m_EffizienzBerechnung)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Derives the EN13053 class and efficiency and the ErP values from a cloned exchanger run
		/// at fixed reference conditions. The clone uses 25 °C exhaust, 5 °C outdoor air, dry air,
		/// equal mass flows taken from the outdoor side, and level 0. The clone carries the
		/// sentinel so that its own Berechnen run does not recurse here.
		/// </summary>
		private static void BerechneEffizienzMitStandardGrössen(HE tauscher, EnvironmentMode environmentMode)
		{
			if (tauscher.LeistungsEffizienzEN13053 == m_EffizienzBerechnung)
			{
				return;
			}
			var kopie = UIUtilities.Clone(tauscher);
			kopie.LeistungsEffizienzEN13053 = m_EffizienzBerechnung;
			kopie.t21 = 5;
			kopie.t11 = 25;
			kopie.Methode = AllgemeineTypen.VolumenstromTyp.Massenstrom;
			kopie.MasseAussenluft = tauscher.MasseAussenluft;
			// Both mass flows are set to the outdoor-air value so that the reference run is
			// balanced regardless of the real flows.
			kopie.MasseFortluft = tauscher.MasseAussenluft;
			kopie.Feuchte11 = 0;
			kopie.Feuchte21 = 0;
			kopie.RLF11 = 0;
			kopie.RLF21 = 0;
			kopie.HX.Level = 0;
			if (!tauscher.Spezialtyp)
			{
				// Non-special exchangers pass the current candidate type into the clone's type
				// field.
				kopie.Evbetotyp = tauscher.cTyp;
			}
			try
			{
				if (environmentMode == EnvironmentMode.AHRI)
				{
					// AHRI certification is judged from the real inlet values of the original, not
					// from the clone.
					tauscher.IstAhriZertifiziert = PlattentauscherUtilities.SindEintrittsWerteImAhriAnwendungsbereich(tauscher, environmentMode);
				}
				Berechnen(kopie, environmentMode);
				// Transferred heat of the reference run: the outdoor-air enthalpy rise times its
				// mass flow. It feeds the EN13053 calculation together with the clone's pressure
				// losses and dry recovery.
				var dQ = (kopie.Enth21 - kopie.Enth22) * kopie.MasseAussenluft;
				UIUtilities.Berechne13053Effizienz(kopie.rueckw1, kopie.MasseAussenluft, kopie.DruckverlustAbluft, kopie.DruckverlustAussenluft, dQ, out tauscher.HKlasseEN13053, out tauscher.LeistungsEffizienzEN13053);
				// The efficiency is capped at 96.3 %, the percentage form of m_MaxRückWärmezahl.
				if (tauscher.LeistungsEffizienzEN13053 > m_MaxRückWärmezahl * 100)
				{
					tauscher.LeistungsEffizienzEN13053 = m_MaxRückWärmezahl * 100;
				}
				UIUtilities.BerechneErpWerte(kopie.rueckw1, out tauscher.IstErp2018Erfüllt, out tauscher.ThermischeEffizienzErp2018);
			}
			catch (Exception)
			{
				tauscher.LeistungsEffizienzEN13053 = 0;
				tauscher.HKlasseEN13053 = -1;
			}
		}

		/// <summary>
		/// Softcool cooling mode. Inlet volumes are brought to a 1.2 kg/m³ basis unless they
		/// already are standard volumes; for example, 1000 m³/h at 1.16 kg/m³ becomes about 967.
		/// SoftcoolBerechnungen then computes the results. The outdoor-air outlet keeps its
		/// absolute humidity and only its temperature drops. An oversaturated result is reported as
		/// 100 % RH, and any other humidity error throws. Finally the Width must lie inside the
		/// computed softcool width range.
		/// </summary>
		private static void BerechneSoftcoolspezifischeWerte(HE tauscher, EnvironmentMode environmentMode)
		{
			Debug.Assert(tauscher.IstSoftcoolKühlBetrieb);
			double volFL;
			double volAL;
			if (tauscher.Methode == AllgemeineTypen.VolumenstromTyp.StandardVolumen)
			{
				volFL = tauscher.VolumenFortluftEintritt;
				volAL = tauscher.VolumenAussenluftEintritt;
			}
			else
			{
				const double volToStandardDensity = 1.2;
				volFL = tauscher.BetriebsvolumenFortluftEintritt * tauscher.rhoEAIn / volToStandardDensity;
				volAL = tauscher.BetriebsvolumenAussenluftEintritt * tauscher.rhoSAIn / volToStandardDensity;
			}
			var softcool = new SoftcoolKühlbetrieb(volFL, tauscher.Feuchte11, tauscher.t11, volAL,
				tauscher.Feuchte21, tauscher.t21, tauscher.AktiveBreite, tauscher.HX.P0,
				tauscher.AbluftAbstandTyp, tauscher.KantenLängeTyp);
			SoftcoolBerechnungen.BerechneTauscher(softcool);
			tauscher.AbluftVerweilzeit = softcool.BerechnungsErgebnis.AbluftVerweilzeit;
			tauscher.AussenluftVerweilzeit = softcool.BerechnungsErgebnis.AussenluftVerweilzeit;
			tauscher.AussenluftAbkühlung = softcool.BerechnungsErgebnis.AussenluftAbkühlug;
			tauscher.Taupunkt = softcool.BerechnungsErgebnis.AbluftTaupunkt;
			tauscher.Wasserbedarf = softcool.BerechnungsErgebnis.Wasserbedarf;
			tauscher.t22 = softcool.BerechnungsErgebnis.AussenLuftAusstrittTemperatur;
			tauscher.t22Trocken = tauscher.t22;
			tauscher.Feuchte22 = tauscher.Feuchte21;
			tauscher.Enth22 = tauscher.HX.EnthalpieAusTempUndFeuchte(tauscher.t22, tauscher.Feuchte22);
			var relFeuchte22 = WinpolyExceptionType.noError;
			tauscher.RLF22 = tauscher.HX.RLFAusTempUndFeuchte(tauscher.t22, tauscher.Feuchte22, false, out relFeuchte22);
			if (relFeuchte22 == WinpolyExceptionType.AbsFeuchteZuGross)
			{
				tauscher.RLF22 = 100;
			}
			else if (relFeuchte22 != WinpolyExceptionType.noError)
			{
				throw new WinpolyException(relFeuchte22);
			}
			// The cooling power is negated to match the sign convention of BerechneLeistung, where
			// cooling gives negative power.
			tauscher.Leistung = - softcool.BerechnungsErgebnis.KühlLeistung;
			tauscher.LeistungTrocken = tauscher.Leistung;
			BerechneMinMaxBreiteFürSoftcool(tauscher, softcool.BerechnungsErgebnis.MinAktiveBreite, softcool.BerechnungsErgebnis.MaxAktiveBreite, environmentMode);
			if (tauscher.Width < tauscher.MinSoftcoolBreite)
			{
				throw new WinpolyException(WinpolyExceptionType.BreiteUngültig, "Plattentauscher.Meldungen.VolumenVerringern");
			}
			if (tauscher.Width > tauscher.MaxSoftcoolBreite)
			{
				throw new WinpolyException(WinpolyExceptionType.BreiteUngültig, "Plattentauscher.Meldungen.VolumenErhöhen");
			}
		}

		/// <summary>
		/// Power from the supply side. IstVapoblocBlock uses the magnitude of the enthalpy change,
		/// which includes latent heat. Other blocks use cpLuft × temperature change, on the outdoor
		/// side when heating and on the exhaust side (negated) when cooling. LeistungTrocken scales
		/// by rueckw1/rueckw2; for example, 10 kW at 0.7/0.8 gives 8.75 kW.
		/// </summary>
		private static void BerechneLeistung(HE tauscher)
		{
			if (PlattentauscherTypen.IstVapoblocBlock(tauscher.Blockmaterial))
			{
				tauscher.Leistung = Math.Abs(tauscher.MasseAussenluft * (tauscher.Enth22 - tauscher.Enth21));
				tauscher.LeistungTrocken = tauscher.Leistung;
				return;
			}
			if (!IstKühlgerät(tauscher))
			{
				tauscher.Leistung = tauscher.MasseAussenluft * HX.cpLuft * (tauscher.t22 - tauscher.t21);
			}
			else
			{
				tauscher.Leistung = -1.0 * tauscher.MasseFortluft * HX.cpLuft * (tauscher.t12 - tauscher.t11);
			}
			tauscher.LeistungTrocken = tauscher.Leistung * tauscher.rueckw1 / tauscher.rueckw2;
		}

		/// <summary>
		/// Condensate is the drop in absolute humidity on the cooled side (exhaust when heating,
		/// outdoor air when cooling) × that side's mass flow × 3.6. For IstVapoblocProdukt, the
		/// inlet humidity is first reduced by the moisture handed over. Results below 0.3 count as
		/// no condensate; for example, a drop of 0.1 × 0.5 × 3.6 = 0.18 gives 0.
		/// </summary>
		private static void BerechneKondensation(HE tauscher)
		{
			Debug.Assert(tauscher != null, "tauscher != null");
			if (!IstKühlgerät(tauscher))
			{
				var gerechneteFeuchte11 = HoleGerechneteFeuchte11(tauscher);
				var x2 = gerechneteFeuchte11 - tauscher.Feuchte12;
				tauscher.Kondensatmenge = x2 * tauscher.MasseFortluft * 3.6;
			}
			else
			{
				var gerechneteFeuchte21 = HoleGerechneteFeuchte21(tauscher);
				var x2 = gerechneteFeuchte21 - tauscher.Feuchte22;
				tauscher.Kondensatmenge = x2 * tauscher.MasseAussenluft * 3.6;
			}
			if (tauscher.Kondensatmenge < 0.3)
			{
				tauscher.Kondensatmenge = 0;
			}
		}

		/// <summary>
		/// Extra length for bypass flaps, doubled when a recirculation flap is also fitted. It is
		/// 30 when the PlattentauscherUtilities flap check holds, 117 for edge type 14 or more or
		/// stainless flaps, otherwise 65. Example: edge 10, aluminium flap, with recirculation flap
		/// gives 2 × 65 = 130. Without a bypass, or with a bypass that has no flap, it is 0.
		/// </summary>
		public static double HoleBaulängenZuschlagFürKlappe(HE tauscher, int nKl)
		{
			if (tauscher.MitBypass && !tauscher.BypassOhneKlappe)
			{
				var factor = tauscher.MitUmluftklappe ? 2d : 1d;
				if (PlattentauscherUtilities.MitEnginiaBypassKlappen(tauscher))
				{
					return factor * 30;
				}
				var edelstahlKlappe = BypassTypen.IstEdelstahlKlappe(tauscher.BypassKlappenmaterial);
				if ((nKl >= 14) | edelstahlKlappe)
				{
					return factor * 117;
				}
				return factor * 65;
			}
			return 0;
		}

		/// <summary>
		/// Decides how many partitions (mx, at most 2, or at most 1 for IstSoftcoolProdukt) the
		/// active width needs and deducts their floor widths from AktiveBreite. A local width is
		/// reduced per partition until it fits the maximum unsplit width. A weight above 2000
		/// forces a partition, but only on the first pass. Example, plastic Einbautyp, width 4000:
		/// 4000−1800−40 = 2160, then 2160−1800−40 = 320, so mx = 2 and AktiveBreite loses 80.
		/// Needing a third partition returns false, or throws when throwException is set.
		/// </summary>
		private static bool BerechneTeilung(HE tauscher, int nKl, double nKantlyTeil, bool throwException)
		{
			var stop = false;
			tauscher.mx = 0;
			var actBreit = tauscher.AktiveBreite;
			int maxAktiveBreiteOhneTeilung;
			if (PlattentauscherTypen.IstKunststoffBlock(tauscher.Blockmaterial))
			{
				maxAktiveBreiteOhneTeilung = 1800;
			}
			else if (PlattentauscherTypen.IstVapoblocBlock(tauscher.Blockmaterial))
			{
				maxAktiveBreiteOhneTeilung = 1450;
			}
			else
			{
				// For metal blocks the unsplit limit depends on the edge length passed in, which
				// the caller halves for edges above 1400 mm.
				maxAktiveBreiteOhneTeilung = BerechneMaximaleAktiveBreiteOhneTeilungFürStandardTauscher(tauscher, nKantlyTeil);
			}

			double? g = GewichtBestimmen(tauscher.cTyp, tauscher);
			do
			{
				var need = (maxAktiveBreiteOhneTeilung < actBreit) || (g != null && g.Value > 2000);
				// g is cleared after the first test, so later passes decide on width alone.
				g = null;
				if (need)
				{
					if (tauscher.mx == 2 || (tauscher.IstSoftcoolProdukt && tauscher.mx == 1))
					{
						if (throwException)
						{
							throw new WinpolyException(WinpolyExceptionType.BreiteUngültig);
						}
						return false;
					}
					// A middle bypass without a partition yet splits the width in two halves, so
					// the first partition halves the width instead of subtracting the maximum.
					if (tauscher.MitBypass && tauscher.BypassMitte && tauscher.mx == 0)
					{
						actBreit /= 2;
					}
					else
					{
						actBreit -= maxAktiveBreiteOhneTeilung;
					}
					actBreit -= BerechneTeilungsAbzug(tauscher, tauscher.mx + 1);
					tauscher.mx++;
				}
				else
				{
					stop = true;
				}
			} while (!stop);
			var bypassMitte = tauscher.MitBypass && tauscher.BypassMitte;
			// A partition or a middle bypass, or a flange type wider than 3000, marks the design
			// as split. A split or user-divided design then gets at least one partition, except
			// that the width rule alone adds none when a middle bypass already exists.
			if ((tauscher.mx > 0) | bypassMitte || IstNTypRahmenteilungWegenBreiteNotwendig(tauscher))
			{
				tauscher.TeilungNotwendig = true;
			}
			else
			{
				tauscher.TeilungNotwendig = false;
			}
			if (tauscher.BreiteGeteilt || tauscher.TeilungNotwendig)
			{
				if (tauscher.mx == 0)
				{
					tauscher.mx = 1;
				}
			}
			if (IstNTypRahmenteilungWegenBreiteNotwendig(tauscher) && tauscher.mx == 0)
			{
				if (!tauscher.MitBypass || !tauscher.BypassMitte)
				{
					tauscher.mx = 1;
				}
			}
			// The deduction is recomputed from partition 1 to mx, because mx may have been raised
			// after the loop. Only this sum is taken off the real AktiveBreite; the loop's local
			// width is discarded.
			var correction = 0d;
			for (var i = 1; i <= tauscher.mx; i++)
			{
				correction += BerechneTeilungsAbzug(tauscher, i);
			}
			tauscher.AktiveBreite -= correction;
			return true;
		}

		/// <summary>
		/// Raises the bypass width to the larger of MinAutoBypassBreite (when set) and the rule
		/// minimum from HoleMinBypassBreite. It never lowers it.
		/// </summary>
		private static void ValidiereBypassbreite(HE tauscher)
		{
			var bypassMinBreite = HoleMinBypassBreite(!tauscher.BypassOhneKlappe, tauscher.BypassMitte,
				tauscher.Blockmaterial, tauscher.BypasslängeErfasst ? BypassTypen.BypasslängeTyp.Erfasst : BypassTypen.BypasslängeTyp.Berechnet);

			if (tauscher.MinAutoBypassBreite != null
					&& tauscher.Bypassbreite < tauscher.MinAutoBypassBreite)
			{
				tauscher.Bypassbreite = tauscher.MinAutoBypassBreite.Value;
			}
			if (tauscher.Bypassbreite < bypassMinBreite)
			{
				tauscher.Bypassbreite = bypassMinBreite;
			}
		}

		/// <summary>
		/// Flange (Anflanschtyp) housings wider than 3000 need a frame division whatever the block
		/// width.
		/// </summary>
		private static bool IstNTypRahmenteilungWegenBreiteNotwendig(HE tauscher)
		{
			if (tauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Anflanschtyp && tauscher.Width > 3000)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Width lost per partition. dUL is one floor height: 20 for plastic flange types, the N
		/// flange width when N floors replace W floors, otherwise the W flange width plus, on
		/// flange types, the N flange width. Partition 1 with a middle bypass costs 2·dUL (dUL for
		/// plastic flange types). Later partitions with a middle bypass cost 4·dUL, and all others
		/// 2·dUL. Example: metal Einbautyp with W flange 25 and no bypass gives 50 per partition.
		/// </summary>
		private static double BerechneTeilungsAbzug(HE tauscher, int teilung)
		{
			double dUL;
			if (PlattentauscherTypen.IstKunststoffBlock(tauscher.Blockmaterial) &&
				tauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Anflanschtyp)
			{
				dUL = m_KunststoffBypassBodenhöhe;
			}
			else if (WerdenNBödenVonWTypVerwendet(tauscher))
			{
				dUL = BerechneNTypFlanschBreite(tauscher.Blockmaterial, tauscher.KantenLängeTyp);
			}
			else
			{
				dUL = BerechneWTypFlanschBreite(tauscher.Blockmaterial, tauscher.KantenLängeTyp, tauscher.IstSoftcoolProdukt);
				if (tauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Anflanschtyp)
				{
					dUL += BerechneNTypFlanschBreite(tauscher.Blockmaterial, tauscher.KantenLängeTyp);
				}
			}
			double value;
			if (tauscher.MitBypass && tauscher.BypassMitte && teilung == 1)
			{
				if (PlattentauscherTypen.IstKunststoffBlock(tauscher.Blockmaterial) &&
					tauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Anflanschtyp)
				{
					value = dUL;
				}
				else
				{
					value = 2 * dUL;
				}
			}
			else if (tauscher.MitBypass && tauscher.BypassMitte)
			{
				value = 4 * dUL;
			}
			else
			{
				value = 2 * dUL;
			}
			return value;
		}

		/// <summary>
		/// Total floor height taken off the Width before any partition. It counts W floors (2 for
		/// metal, 2 or 3 for plastic Einbautyp depending on a bypass sheet, 0 for plastic flange
		/// types) and 2 N floors on flange types. Plastic flange types add 20 per bypass floor.
		/// When N floors replace W floors, two W floors are dropped. Example: metal Einbautyp with
		/// W flange 25 gives 50, so Width 1500 leaves 1450.
		/// </summary>
		private static double BerechneFlanschAbzügeOhneTeilung(HE tauscher)
		{
			// Anzahl der W Böden (mit Dichteblech)
			int nWBden;
			if (PlattentauscherTypen.IstKunststoffBlock(tauscher.Blockmaterial))
			{
				if (tauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Einbautyp)
				{
					if (tauscher.MitBypass)
					{
						if (tauscher.BypassMitte)
						{
							if (tauscher.BypassOhneBlech)
							{
								nWBden = 2;
							}
							else
							{
								nWBden = 3;
							}
						}
						else
						{
							if (tauscher.BypassOhneBlech)
							{
								nWBden = 2;
							}
							else
							{
								nWBden = 3;
							}
						}
					}
					else
					{
						nWBden = 2;
					}
				}
				else
				{
					nWBden = 0;
				}
			}
			else
			{
				nWBden = 2;
			}

			// Anzahl der N Böden bei Anflanschung
			int nNBden = 0;
			var wübtauscher = 0d;
			if (tauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Anflanschtyp)
			{
				if (PlattentauscherTypen.IstKunststoffBlock(tauscher.Blockmaterial))
				{
					int nbtWertW = 0;
					if (tauscher.MitBypass)
					{
						if (tauscher.BypassMitte)
						{
							nNBden = 2;
							nbtWertW = 2;
						}
						else
						{
							nNBden = 2;
							nbtWertW = 1;
						}
					}
					else
					{
						nNBden = 2;
					}
					wübtauscher = nbtWertW * m_KunststoffBypassBodenhöhe;
				}
				else
				{
					nNBden = 2;
				}
			}

			// bei NTauschern wird ein oder mehrere W-Böden verwendet
			if (WerdenNBödenVonWTypVerwendet(tauscher))
			{
				nWBden -= 2;
			}
			// Höhen der Böden bestimmen

			double bodenHoehe = 0;
			if (nWBden > 0)
			{
				bodenHoehe += nWBden * BerechneWTypFlanschBreite(tauscher.Blockmaterial, tauscher.KantenLängeTyp, tauscher.IstSoftcoolProdukt);
			}
			if (nNBden > 0)
			{
				if (nNBden > 0)
				{
					bodenHoehe += nNBden * BerechneNTypFlanschBreite(tauscher.Blockmaterial, tauscher.KantenLängeTyp);
				}
			}
			bodenHoehe += wübtauscher;
			return bodenHoehe;
		}

		/// <summary>
		/// True only for metal flange types without a bypass that meet one of these: AN series with
		/// spacing type 5 on both sides, IstVapoblocProdukt with edge type below 10, or CA series
		/// with edge type below 14.
		/// </summary>
		private static bool WerdenNBödenVonWTypVerwendet(HE tauscher)
		{
			if (tauscher.Gehäusetyp != PlattentauscherTypen.Gehäusetyp.Anflanschtyp)
			{
				return false;
			}
			if (tauscher.MitBypass)
			{
				return false;
			}
			if (PlattentauscherTypen.IstKunststoffBlock(tauscher.Blockmaterial))
			{
				return false;
			}
			var dämmanforderung = tauscher.AussenluftAbstandTyp == 5
				&& tauscher.AbluftAbstandTyp == 5;

			if (tauscher.Baureihe == PlattentauscherTypen.Baureihe.AN & dämmanforderung)
			{
				return true;
			}
			if (tauscher.IstVapoblocProdukt)
			{
				if (tauscher.KantenLängeTyp < 10)
				{
					return true;
				}
				return false;
			}
			if (tauscher.Baureihe == PlattentauscherTypen.Baureihe.CA &&
				tauscher.KantenLängeTyp < 14)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Flange types use the N flange width, all others the W flange width. The result is stored
		/// as FlanschBreite and later doubled in the softcool width estimate.
		/// </summary>
		private static double BerechneHauptFlanschbreite(HE tauscher)
		{
			if (tauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Anflanschtyp)
			{
				return BerechneNTypFlanschBreite(tauscher.Blockmaterial, tauscher.KantenLängeTyp);
			}
			return BerechneWTypFlanschBreite(tauscher.Blockmaterial, tauscher.KantenLängeTyp, tauscher.IstSoftcoolProdukt);
		}

		private static double BerechneNTypFlanschBreite(PlattentauscherTypen.Blockmaterial blockmaterial, int nKl)
		{
			return NTypen.HoleE(blockmaterial, nKl);
		}

		/// <summary>
		/// W floor width: 20 for plastic, 35 for stainless blocks at edge types 14, 28 or 42 or for
		/// softcool at edge type 14 or more, otherwise 25.
		/// </summary>
		private static double BerechneWTypFlanschBreite(PlattentauscherTypen.Blockmaterial blockmaterial, int nKl, bool istSoftcoolProdukt)
		{
			if (PlattentauscherTypen.IstKunststoffBlock(blockmaterial))
			{
				return m_KunststoffBypassBodenhöhe;
			}
			var edelstahlFestFalz = blockmaterial == PlattentauscherTypen.Blockmaterial.Edelstahl;
			if (edelstahlFestFalz && (nKl == 14 || nKl == 28 || nKl == 42))
			{
				return 35;
			}
			if (istSoftcoolProdukt && nKl >= 14)
			{
				return 35;
			}
			return 25;
		}

		/// <summary>
		/// Fills A1, A2, Diagonale, Baulänge and the calculation edges kanteAUL/kanteFOL for the
		/// housing and block type, and returns the edge type. Flange, plastic and IstVapoblocBlock
		/// types use their own tables. Metal Einbautyp uses
		/// HoleBasisAbmessungenVonMetallischenTauschern, adds 2 to A1 when a bypass flap is fitted,
		/// and rounds the diagonal. Example: edge 6 with aluminium housing gives 605 × 605, so the
		/// diagonal is √(2·605²) ≈ 855.6, rounded to 856.
		/// </summary>
		private static int DimensionenBestimmen(string gewählterTyp, HE tauscher)
		{
			if (tauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Anflanschtyp)
			{
				return DimensionenFürNTypBestimmen(gewählterTyp, tauscher);
			}
			if (PlattentauscherTypen.IstKunststoffBlock(tauscher.Blockmaterial))
			{
				return DimensionenFürKunststoffBestimmen(gewählterTyp, tauscher);
			}
			if (PlattentauscherTypen.IstVapoblocBlock(tauscher.Blockmaterial))
			{
				return DimensionenFürVapoblocBestimmen(gewählterTyp, tauscher);
			}
			var nKl = int.Parse(gewählterTyp.Substring(5, 2));
			HoleBasisAbmessungenVonMetallischenTauschern(
				tauscher.Blockmaterial,
				tauscher.Gehäusematerial,
				nKl,
				out var a1,
				out var a2,
				out var kantenlaengeFuerBerechnung
				);
			tauscher.kanteAUL = kantenlaengeFuerBerechnung;
			tauscher.kanteFOL = kantenlaengeFuerBerechnung;
			tauscher.A1 = a1;
			tauscher.A2 = a2;
			if (tauscher.MitBypass && !tauscher.BypassOhneKlappe)
			{
				tauscher.A1 += 2;
			}
			if (tauscher.IstSoftcoolProdukt)
			{
				tauscher.SoftcoolKBreite = HoleSoftcoolKBreite(tauscher);
			}
			// Begrenzungspunkt des Evbetoks selber noch nicht berücksichtigt
			tauscher.Diagonale = Math.Sqrt(Math.Pow(tauscher.A2, 2) + Math.Pow(tauscher.A1, 2));
			tauscher.Diagonale = Math.Round(tauscher.Diagonale);
			// Begrenzungspunkt des Evbetoks berücksichtigt
			tauscher.Baulänge = tauscher.Diagonale;
			// The flap allowance here uses KantenLängeTyp of the exchanger rather than the parsed
			// nKl. Softcool adds its K width on top.
			tauscher.Baulänge += HoleBaulängenZuschlagFürKlappe(tauscher, tauscher.KantenLängeTyp);
			if (tauscher.IstSoftcoolProdukt)
			{
				tauscher.Baulänge += tauscher.SoftcoolKBreite;
			}
			return nKl;
		}

		/// <summary>
		/// Block side lengths of metal types: edge type × 100 plus z housing allowances, where z
		/// depends on edge type and block material. Example: edge 28 with aluminium block and
		/// Edelstahl4301 housing gives z = 4 and allowance 4, so 2800 + 16 = 2816. Hydrophilic
		/// aluminium at edges 14-18 loses 5 on A2; for example, edge 16 with aluminium housing
		/// gives 1610 and 1605. The calculation edge is edge type × 100 without any allowance.
		/// </summary>
		internal static void HoleBasisAbmessungenVonMetallischenTauschern(
			PlattentauscherTypen.Blockmaterial blockmaterial,
			PlattentauscherTypen.Gehäusematerial gehäuseMaterial,
			int nKl,
			out double a1,
			out double a2,
			out double kantenlängeFürBerechnung
			)
		{
			var aufschlag = GehäuseKantenlängenAufschlag(gehäuseMaterial);
			a1 = nKl * 100;
			a2 = a1;
			kantenlängeFürBerechnung = nKl * 100;
			double z = 1;
			if (nKl == 14)
			{
				switch (blockmaterial)
				{
					case PlattentauscherTypen.Blockmaterial.Aluminium:
					case PlattentauscherTypen.Blockmaterial.AluminiumEpoxy:
					case PlattentauscherTypen.Blockmaterial.AluminiumHydrophil:
						z = 2;
						break;

					default:
						z = 1;
						break;
				}
			}
			else if (nKl == 28)
			{
				switch (blockmaterial)
				{
					case PlattentauscherTypen.Blockmaterial.Aluminium:
					case PlattentauscherTypen.Blockmaterial.AluminiumEpoxy:
						z = 4;
						break;
					case PlattentauscherTypen.Blockmaterial.Edelstahl:
						z = 2;
						break;
					default:
						z = 1;
						break;
				}
			}
			else
			{
				switch (nKl)
				{
					case 16:
					case 18:
					case 20:
					case 24:
						z = 2;
						break;

					case 27:
					case 30:
					case 36:
					case 42:
						z = 3;
						break;

					case 32:
					case 40:
						z = 4;
						break;

					default:
						z = 1;
						break;
				}
			}
			a1 += z * aufschlag;
			a2 += z * aufschlag;
			if (nKl >= 14 && nKl <= 18 && blockmaterial == PlattentauscherTypen.Blockmaterial.AluminiumHydrophil)
			{
				a2 -= 5;
			}
		}

		/// <summary>
		/// Housing allowance per multiple: 4 for both stainless grades, 5 for every other material,
		/// including null.
		/// </summary>
		public static int GehäuseKantenlängenAufschlag(PlattentauscherTypen.Gehäusematerial? material)
		{
			if (material == PlattentauscherTypen.Gehäusematerial.Edelstahl4301 || material == PlattentauscherTypen.Gehäusematerial.Edelstahl4404)
			{
				return 4;
			}
			return 5;
		}

		/// <summary>
		/// Softcool K width by edge type: 161, 125, 90 and 72 for 8, 9, 10 and 12, and 81 for 14
		/// and for any other value.
		/// </summary>
		private static double HoleSoftcoolKBreite(HE tauscher)
		{
			switch (tauscher.KantenLängeTyp)
			{
				case 8:
					return 161;

				case 9:
					return 125;

				case 10:
					return 90;

				case 12:
					return 72;

				case 14:
					return 81;

				case 16:
					return 81;

				case 18:
					return 81;

				default:
					return 81;
			}
		}

		/// <summary>
		/// Flange types take A1, A2 and the edge from NTypen. They set Diagonale and Baulänge to 0,
		/// which makes the Einbautyp diagonal test in Evaluieren use the A1/A2 values instead.
		/// Plastic and IstVapoblocBlock edges come from their tables, and metal edges are edge type
		/// × 100 mm.
		/// </summary>
		private static int DimensionenFürNTypBestimmen(string gewählterTyp, HE tauscher)
		{
			tauscher.A1 = NTypen.HoleA1(tauscher);
			tauscher.A2 = NTypen.HoleA2(tauscher);
			tauscher.Diagonale = 0;
			tauscher.Baulänge = 0;

			// Kantenlänge in mm bestimmen
			var nKl = NTypen.HoleKL(tauscher);
			if (PlattentauscherTypen.IstKunststoffBlock(tauscher.Blockmaterial))
			{
				tauscher.kanteAUL = Kunststofftypen.HoleKantenlängeFürBerechnung(nKl);
				tauscher.kanteFOL = tauscher.kanteAUL;
			}
			else if (PlattentauscherTypen.IstVapoblocBlock(tauscher.Blockmaterial))
			{
				tauscher.kanteAUL = VapoblocTypen.HoleKantenlängeFürBerechnung(nKl, false);
				tauscher.kanteFOL = tauscher.kanteAUL;
			}
			else
			{
				tauscher.kanteAUL = nKl * 100;
				tauscher.kanteFOL = tauscher.kanteAUL;
			}
			return nKl;
		}

		/// <summary>
		/// Plastic dimensions come from the Kunststofftypen table; A2 is the first out value and A1
		/// the second. A bypass flap adds the flap allowance to Baulänge and 2 to A1, as for metal
		/// types.
		/// </summary>
		private static int DimensionenFürKunststoffBestimmen(string gewählterTyp, HE tauscher)
		{
			var nKl = int.Parse(gewählterTyp.Substring(5, 2));
			Kunststofftypen.HoleAbmessungen(nKl, out tauscher.A2, out tauscher.A1, out tauscher.Diagonale);
			tauscher.Baulänge = tauscher.Diagonale;
			if (tauscher.MitBypass && !tauscher.BypassOhneKlappe)
			{
				tauscher.Baulänge += HoleBaulängenZuschlagFürKlappe(tauscher, nKl);
				tauscher.A1 += 2;
			}

			tauscher.kanteAUL = Kunststofftypen.HoleKantenlängeFürBerechnung(nKl);
			tauscher.kanteFOL = tauscher.kanteAUL;
			return nKl;
		}

		/// <summary>
		/// Same as the plastic case, but the table also depends on the housing material.
		/// </summary>
		private static int DimensionenFürVapoblocBestimmen(string gewählterTyp, HE tauscher)
		{
			var nKl = int.Parse(gewählterTyp.Substring(5, 2));
			VapoblocTypen.HoleAbmessungen(nKl, tauscher.Gehäusematerial, out tauscher.A2, out tauscher.A1, out tauscher.Diagonale);
			tauscher.Baulänge = tauscher.Diagonale;
			if (tauscher.MitBypass && !tauscher.BypassOhneKlappe)
			{
				tauscher.Baulänge += HoleBaulängenZuschlagFürKlappe(tauscher, nKl);
				tauscher.A1 += 2;
			}

			tauscher.kanteAUL = VapoblocTypen.HoleKantenlängeFürBerechnung(nKl, false);
			tauscher.kanteFOL = tauscher.kanteAUL;
			return nKl;
		}
		#endregion BerechneTauscher

		#region PreisUndGewicht

		#region Preis
		/// <summary>
		/// Builds the list price from catalogue positions and returns false whenever a rule or a
		/// catalogue entry is missing. The caller then stores price 0. Each cost is a fixed GP part
		/// plus a per-width MMP part at the edge type. The parts are: block, sealing, housing,
		/// extra floor labour, bypass frame and flap, hole pattern, packing and spray units. Their
		/// sum is multiplied by the customer factor, the global factor and the CHF rate, rounded,
		/// then multiplied by the number of plastic blocks. Detail lines are collected only for
		/// external price data.
		/// </summary>
		private static bool PreisBestimmen(
			string gewählterTyp,
			HE tauscher,
			out double preis,
			out string waehrung,
			out string kundenID,
			out DateTime? preisfaktorenZuletztGeändert
			)
		{
			KundenfaktorenDataTable faktorenTabelle = null;
			preis = 0;
			waehrung = "";
			kundenID = null;
			preisfaktorenZuletztGeändert = null;
			// sb is null unless the price data come from an external file. Every
			// DetailPreisHinzufügen overload returns before touching sb in that case.
			var sb = ErzeugePreisBuilder(tauscher, gewählterTyp);
			// Bypasses with a recirculation flap, and flap materials other than the two aluminium
			// kinds, have no price here.
			if (tauscher.MitBypass && tauscher.MitUmluftklappe)
			{
				return false;
			}
			if (tauscher.MitBypass
					&& !tauscher.BypassOhneKlappe
					&& (tauscher.BypassKlappenmaterial != BypassTypen.BypassKlappenmaterial.Alu
						&& tauscher.BypassKlappenmaterial !=
						BypassTypen.BypassKlappenmaterial.AluRALbeschichtet))
			{
				return false;
			}
			var bypassblech = tauscher.MitBypass && !tauscher.BypassOhneBlech;
			// The factor table is chosen by product: IstVapoblocProdukt, then AN series, softcool
			// or hydrophilic aluminium, then CA series. Any other series returns false.
			if (tauscher.IstVapoblocProdukt)
			{
				if (AllgemeineParameter.KundenfaktorenVB != null)
				{
					faktorenTabelle = AllgemeineParameter.KundenfaktorenVB;
					kundenID = faktorenTabelle.KundenID;
					preisfaktorenZuletztGeändert = faktorenTabelle.Datum;
				}
			}
			else if ((tauscher.Baureihe == PlattentauscherTypen.Baureihe.AN) || tauscher.IstSoftcoolProdukt || tauscher.Blockmaterial == PlattentauscherTypen.Blockmaterial.AluminiumHydrophil)
			{
				if (AllgemeineParameter.KundenfaktorenAN != null)
				{
					faktorenTabelle = AllgemeineParameter.KundenfaktorenAN;
					kundenID = faktorenTabelle.KundenID;
					preisfaktorenZuletztGeändert = faktorenTabelle.Datum;
				}
			}
			else if (tauscher.Baureihe == PlattentauscherTypen.Baureihe.CA)
			{
				if (AllgemeineParameter.KundenfaktorenCA != null)
				{
					faktorenTabelle = AllgemeineParameter.KundenfaktorenCA;
					kundenID = faktorenTabelle.KundenID;
					preisfaktorenZuletztGeändert = faktorenTabelle.Datum;
				}
			}
			else
			{
				return false;
			}
			if (faktorenTabelle == null || faktorenTabelle.Count == 0)
			{
				return false;
			}
			// The price tables assume one edge length for both air sides.
			if (tauscher.kanteAUL != tauscher.kanteFOL)
			{
				return false;
			}
			// For plastic blocks each partition is a separate block. The price is therefore built
			// for one block of width/teile and multiplied by teile at the end; for example, mx = 1
			// with AktiveBreite 3000 prices a 1500 block twice.
			var teile = 1;
			if (PlattentauscherTypen.IstKunststoffBlock(tauscher.Blockmaterial) && tauscher.mx > 0)
			{
				// Beim Kunsttoff ist 1 Tauscher ein Block, daher muss 1 dazu gezählt werden
				teile = tauscher.mx + 1;
			}
			var breite = tauscher.AktiveBreite / teile;
			var breiteMitFlanschAbzug = tauscher.Width / teile;
			var nKL = tauscher.KantenLängeTyp;
			var plattenabstand = gewählterTyp.Substring(0, 4);
			// "BLOCK-AN" is used for the AN series and always for softcool, "BLOCK" for everything
			// else, including IstVapoblocProdukt.
			var blockKatalogName = tauscher.IstVapoblocProdukt || tauscher.Baureihe != PlattentauscherTypen.Baureihe.AN ? "BLOCK" : "BLOCK-AN";
			var gehäuseKatalog = tauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Einbautyp ? "W" : "N";
			if (tauscher.IstSoftcoolProdukt)
			{
				blockKatalogName = "BLOCK-AN";
			}
			var blockMaterial = HoleBlockMaterialString(tauscher.Blockmaterial, false);
			if (blockMaterial == null)
			{
				return false;
			}
			var gehäuseMaterial = HoleGehäuseString(tauscher.Gehäusematerial, tauscher.IstVapoblocProdukt, tauscher.Gehäusetyp, tauscher.Baureihe == PlattentauscherTypen.Baureihe.AN, false);
			if (string.IsNullOrEmpty(gehäuseMaterial))
			{
				return false;
			}
			if (string.IsNullOrEmpty(blockMaterial))
			{
				return false;
			}
			// Block spacings without a catalogue entry of their own fall back to the mean of the
			// two symmetric spacings in HolePositionFürPlattenabstand.
			var pMMP = HolePositionFürPlattenabstand(plattenabstand, blockKatalogName + " MMP", blockMaterial, nKL);
			if (pMMP == null)
			{
				return false;
			}

			var pGP = PWTPreise.HolePosition(gehäuseKatalog, blockKatalogName + " GP", blockMaterial, nKL);
			if (pGP == null)
			{
				return false;
			}
			var preisEquipGP = pGP.KantenKonstanten[nKL];
			// Example: a GP of 200 and an MMP constant of 0.5 at width 1000 give a block price of
			// 200 + 500 = 700.
			var preisEquipMMP = breite * pMMP.KantenKonstanten[nKL];
			var preisEquipMitTeilung = preisEquipGP + preisEquipMMP;
			DetailPreisHinzufügen(sb, "Blockpreis GP", preisEquipGP, gehäuseKatalog, blockKatalogName + " GP", blockMaterial, nKL);
			DetailPreisHinzufügen(sb, "Blockpreis MMP", preisEquipMMP, plattenabstand, blockKatalogName + " MMP", blockMaterial, nKL);

			#region Dichtungswest

			var preisDichtung = 0d;
			// Only metal blocks are sealed. Seal length is per-width constant × width + fixed
			// part, and the sealant factor depends on standard or additional sealing and on the
			// sealant material.
			if (!PlattentauscherTypen.IstKunststoffBlock(tauscher.Blockmaterial) && !PlattentauscherTypen.IstVapoblocBlock(tauscher.Blockmaterial))
			{
				var pDichtung = HolePositionFürPlattenabstand(plattenabstand, "DICHTUNG BASIS", "", nKL);
				if (pDichtung == null || pDichtung.GP == null)
				{
					return false;
				}
				var gesamtDichtungMeter = pDichtung.KantenKonstanten[nKL] * breite + pDichtung.GP.Value;

				var gedichtetTyp = "STANDARD GEDICHTET FAKTOR";
				if (tauscher.ZusätzlichAbgedichtet)
				{
					gedichtetTyp = "ZUSÄTZLICH GEDICHTET FAKTOR";
				}
				var material = HoleDichtungMaterialString(tauscher.Dichtstoff);
				var pGedicht = PWTPreise.HolePosition("W", gedichtetTyp, material, nKL);
				if (pGedicht == null || pGedicht.GP == null)
				{
					return false;
				}
				var gedichtetFaktor = pGedicht.KantenKonstanten[nKL];
				preisDichtung = gesamtDichtungMeter * gedichtetFaktor;
				DetailPreisHinzufügen(sb, "Dichtung", preisDichtung, "W", gedichtetTyp, material, nKL);
			}

			#endregion Dichtungswest

			var pGehäuseGP = PWTPreise.HolePosition(gehäuseKatalog, "GEHÄUSE GP", gehäuseMaterial, nKL);
			if (pGehäuseGP == null)
			{
				return false;
			}
			var GehaeuseKonstanteGP = pGehäuseGP.KantenKonstanten[nKL];
			DetailPreisHinzufügen(sb, "Gehäuse GP", GehaeuseKonstanteGP, gehäuseKatalog, "GEHÄUSE GP", gehäuseMaterial, nKL);
			var pGehaeuseMMP = PWTPreise.HolePosition(gehäuseKatalog, "GEHÄUSE MMP", gehäuseMaterial, nKL);
			if (pGehaeuseMMP == null)
			{
				return false;
			}
			var preisGehaeuseMMP = breite * pGehaeuseMMP.KantenKonstanten[nKL];
			DetailPreisHinzufügen(sb, "Gehäuse MMP", preisGehaeuseMMP, gehäuseKatalog, "GEHÄUSE MMP", gehäuseMaterial, nKL);
			var gehäusePreis = GehaeuseKonstanteGP + preisGehaeuseMMP;

			#region Arbeit Zusatzboden

			var preisAZB = 0d;
			// Labour for extra floors applies when partitions exist but are not priced as separate
			// plastic blocks, or for a middle bypass without a partition. Its multiplier is mx,
			// plus 1 for a middle bypass; for example, mx = 1 with a middle bypass gives 2.
			if ((tauscher.mx > 0 && teile == 1) ||
				tauscher.MitBypass && tauscher.BypassMitte && tauscher.mx == 0)
			{
				var pAZB = PWTPreise.HolePosition("W", "ARBEIT ZUSATZBODEN", gehäuseMaterial, nKL);
				if (pAZB == null)
				{
					return false;
				}
				var multiplikatorAZB = (double)tauscher.mx;
				if (tauscher.MitBypass && tauscher.BypassMitte)
				{
					multiplikatorAZB += 1;
				}
				preisAZB = pAZB.KantenKonstanten[nKL] * multiplikatorAZB;
				DetailPreisHinzufügen(sb, "Arbeit Zusatzboden", preisAZB, "W", "ARBEIT ZUSATZBODEN", gehäuseMaterial, nKL);
			}

			#endregion

			#region Bypass

			var bypassMenge = 0d;
			var preisBypassklappe = 0d;

			// Bypass frame prices apply only when the bypass has a sheet; flange types with such a
			// bypass have no price. Frame MMP scales with Bypassbreite, flap MMP with the per-part
			// Width, and labour is added for every product except IstVapoblocProdukt.
			if (bypassblech)
			{
				// Grund-Blechpreis für Bypass + Bypass Klappe

				var preisBypassBlechUndRahmen = 0d;

				if (tauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Anflanschtyp)
				{
					return false;
				}

				#region Bypass

				var bypassGehäuseMaterial = gehäuseMaterial;

				var pBypassRahmenGP = PWTPreise.HolePosition("WBY", "BYPASS GP", bypassGehäuseMaterial, nKL);

				if (pBypassRahmenGP == null)
				{
					return false;
				}

				var preisBypassRahmenGP = pBypassRahmenGP.KantenKonstanten[nKL];
				preisBypassBlechUndRahmen += preisBypassRahmenGP;
				DetailPreisHinzufügen(sb, "Bypass GP", preisBypassRahmenGP, "WBY", "BYPASS GP", bypassGehäuseMaterial, nKL);

				var pBypassRahmenMMP = PWTPreise.HolePosition("WBY", "BYPASS MMP", bypassGehäuseMaterial, nKL);

				if (pBypassRahmenMMP == null)
				{
					return false;
				}

				var preisBypassRahmenMMP = tauscher.Bypassbreite * pBypassRahmenMMP.KantenKonstanten[nKL];
				DetailPreisHinzufügen(sb, "Bypass MMP", preisBypassRahmenMMP, "WBY", "BYPASS MMP", bypassGehäuseMaterial, nKL);
				preisBypassBlechUndRahmen += preisBypassRahmenMMP;

				// Preis Bypass Klappe bestimmen

				if (!tauscher.BypassOhneKlappe)
				{
					var kategorieKlappe = tauscher.BypassMitte ? "KLAPPE MITTE GP" : "KLAPPE GP";
					string bypassKlappenMaterial;
					if (tauscher.BypassKlappenmaterial == BypassTypen.BypassKlappenmaterial.AluRALbeschichtet)
					{
						bypassKlappenMaterial = "ALUPB";
					}
					else if (tauscher.BypassKlappenmaterial == BypassTypen.BypassKlappenmaterial.Alu)
					{
						bypassKlappenMaterial = "ALU";
					}
					else
					{
						return false;
					}
					var pBypassKlappeGP = PWTPreise.HolePosition("WBY",
						kategorieKlappe, bypassKlappenMaterial, nKL);

					if (pBypassKlappeGP == null)
					{
						return false;
					}
					var preisBypassKlappe = pBypassKlappeGP.KantenKonstanten[nKL];
					DetailPreisHinzufügen(sb, "Bypass Klappe GP", preisBypassKlappe, "WBY", kategorieKlappe, bypassKlappenMaterial, nKL);

					var kategorieKlappeMMP = tauscher.BypassMitte ? "KLAPPE MITTE MMP" : "KLAPPE MMP";
					var pBypassKlappeMMP = PWTPreise.HolePosition("WBY",
						kategorieKlappeMMP, bypassKlappenMaterial, nKL);

					if (pBypassKlappeMMP == null)
					{
						return false;
					}
					var preisBypassKlappeMMP = breiteMitFlanschAbzug * pBypassKlappeMMP.KantenKonstanten[nKL];
					DetailPreisHinzufügen(sb, "Bypass Klappe MMP", preisBypassKlappeMMP, "WBY", kategorieKlappeMMP, bypassKlappenMaterial, nKL);
					preisBypassKlappe += preisBypassKlappeMMP;

					preisBypassklappe = preisBypassKlappe;

				}

				if (!tauscher.IstVapoblocProdukt)
				{
					var pBypassArbeit = PWTPreise.HolePosition("WBY", "ARBEIT", "", nKL);
					if (pBypassArbeit == null)
					{
						return false;
					}
					var preisBypassArbeit = pBypassArbeit.KantenKonstanten[nKL];
					preisBypassBlechUndRahmen += preisBypassArbeit;
					DetailPreisHinzufügen(sb, "Bypass Arbeit", preisBypassArbeit, "WBY", "ARBEIT", "", nKL);
				}

				bypassMenge = preisBypassBlechUndRahmen;

				#endregion
			}

			#endregion Bypass

			#region Lochbild Teil

			var preisLochbildTeil = 0d;
			var preisTeilTorGewindefutter = 0d;
			// N-type housings with a hole pattern pay labour per exchanger counted by
			// HoleAnzahlWärmeTauscher. Rivet-nut patterns add a GP plus EPmm × (active width +
			// bypass width when a bypass sheet exists); for example, 0.02 × (2000 + 300) = 46.
			if (PlattentauscherTypen.IstNTyp(tauscher.Gehäusetyp) &&
				tauscher.LochbildTyp != PlattentauscherTypen.LochbildTyp.Ohne)
			{
				var pLochbildTeil = PWTPreise.HolePosition("N", "ARBEIT LOCHBILD TEIL", "");
				if (pLochbildTeil == null || !pLochbildTeil.GP.HasValue)
				{
					return false;
				}
				// 2 bei Teilung das 2 Mal
				var anzahlWT = PlattentauscherUtilities.HoleAnzahlWärmeTauscher(tauscher);
				preisLochbildTeil = pLochbildTeil.GP.Value * anzahlWT;
				DetailPreisHinzufügen(sb, $"ARBEIT LOCHBILD TEIL ({anzahlWT}x)", preisLochbildTeil);
				if (tauscher.LochbildTyp != PlattentauscherTypen.LochbildTyp.Durchgangsbohrung)
				{
					string tygewKatalog = null;
					switch (tauscher.LochbildTyp)
					{
						case PlattentauscherTypen.LochbildTyp.EinzugsgewindeM8:
							tygewKatalog = "NIETMUTTERN M8";
							break;

						case PlattentauscherTypen.LochbildTyp.EinzugsgewindeM10:
							tygewKatalog = "NIETMUTTERN M10";
							break;
					}
					System.Diagnostics.Debug.Assert(tygewKatalog != null, "TYGEWKatalog wurde nicht gesetzt");
					var gehäuseMaterialString = HoleBasisGehäuseString(tauscher.Gehäusematerial);

					// GP
					var tryKatalog = tygewKatalog + " GP";
					var pTYGEWGP = PWTPreise.HolePosition("N", tryKatalog, gehäuseMaterialString, nKL);
					if (pTYGEWGP == null)
					{
						return false;
					}
					var tygewKonstanteGP = pTYGEWGP.KantenKonstanten[nKL];
					DetailPreisHinzufügen(sb, tryKatalog + " " + gehäuseMaterialString, tygewKonstanteGP);

					// MMP
					var tryKatalogMMP = tygewKatalog + " MMP";
					var pTYGEWMMP = PWTPreise.HolePosition("N", tryKatalogMMP, gehäuseMaterialString);
					if (pTYGEWMMP == null || !pTYGEWMMP.EPmm.HasValue)
					{
						return false;
					}
					var bypassbreite = tauscher.MitBypass && !tauscher.BypassOhneBlech ? tauscher.Bypassbreite : 0;
					var preisTYGEWMMP = pTYGEWMMP.EPmm.Value * (tauscher.AktiveBreite + bypassbreite);
					DetailPreisHinzufügen(sb, tryKatalogMMP + " " + gehäuseMaterialString, preisTYGEWMMP);
					preisTeilTorGewindefutter = tygewKonstanteGP + preisTYGEWMMP;
				}
			}

			#endregion Lochbild Teil

			var pVerpackungGP = PWTPreise.HolePosition(gehäuseKatalog, "VERPACKUNG GP", "", nKL);
			if (pVerpackungGP == null)
			{
				return false;
			}
			var preisEquipVerpackungGP = pVerpackungGP.KantenKonstanten[nKL];
			DetailPreisHinzufügen(sb, "Verpackung GP", preisEquipVerpackungGP, gehäuseKatalog, "VERPACKUNG GP", "", nKL);
			var pVerpackungMMP = PWTPreise.HolePosition(gehäuseKatalog, "VERPACKUNG MMP", "", nKL);
			if (pVerpackungMMP == null)
			{
				return false;
			}
			var verpackungKonstanteMMP = pVerpackungMMP.KantenKonstanten[nKL];
			double preisEquipVerpackungMMP;
			// Packing MMP uses the per-part Width. The sheetless bypass case would use the
			// per-part active width plus 50 instead.
			if (bypassblech)
			{
				if (!tauscher.BypassOhneBlech)
				{
					preisEquipVerpackungMMP = breiteMitFlanschAbzug * verpackungKonstanteMMP;
				}
				else
				{
					preisEquipVerpackungMMP = (breite + 50.0) * verpackungKonstanteMMP;
				}
			}
			else
			{
				preisEquipVerpackungMMP = breiteMitFlanschAbzug * verpackungKonstanteMMP;
			}
			preisEquipVerpackungGP += preisEquipVerpackungMMP;
			DetailPreisHinzufügen(sb, "Verpackung MMP", preisEquipVerpackungMMP, gehäuseKatalog, "VERPACKUNG MMP", "", nKL);

			#region Softcool-Aggregat

			double preisSoftcoolAggregat = 0;
			// The spray units cost count × edge constant plus Width per part × EPmm, and the
			// position must contain the current edge.
			if (tauscher.IstSoftcoolProdukt)
			{
				// Preis pro Stk., unabhängig von der kante.
				var pSprayHead = PWTPreise.HolePosition("SC", "SOFTCOOL AGGREGAT", "");
				if (pSprayHead == null || !pSprayHead.EPmm.HasValue || !pSprayHead.KantenKonstanten.ContainsKey(nKL))
				{
					return false;
				}
				var stkPreis = pSprayHead.EPmm.Value;
				var kPreis = pSprayHead.KantenKonstanten[nKL];
				var anzahlSprayHeads = PlattentauscherUtilities.HoleAnzahlSoftcoolSprühAggregate(tauscher);
				preisSoftcoolAggregat = anzahlSprayHeads * kPreis + breiteMitFlanschAbzug * stkPreis;
				var multPostfix = " (" + anzahlSprayHeads.ToString() + ")";
				DetailPreisHinzufügen(sb, "SC Aggregat", preisSoftcoolAggregat, "SC", "SOFTCOOL AGGREGAT" + multPostfix, "", nKL);
			}

			#endregion

			var preisEquipFaktor = AllgemeineParameter.Einstellungen.Faktor;
			// A global factor of 0 is treated as 1 so that a missing setting does not zero the
			// price.
			if (preisEquipFaktor == 0)
			{
				preisEquipFaktor = 1;
			}
			var kundenFaktor = HoleKundenFaktorBasis(tauscher, faktorenTabelle, gewählterTyp, out waehrung, out _, out var kundenWährungsfaktorCHF);
			if (kundenWährungsfaktorCHF == null || string.IsNullOrEmpty(waehrung) || kundenFaktor == null)
			{
				return false;
			}

			preis =
				(preisEquipMitTeilung +
				preisDichtung +
				gehäusePreis +
				bypassMenge +
				preisBypassklappe +
				preisLochbildTeil +
				preisTeilTorGewindefutter +
				preisEquipVerpackungGP +
				preisAZB +
				preisSoftcoolAggregat)
					* kundenFaktor.Value
					* preisEquipFaktor;

			DetailPreisHinzufügen(sb, "Kundenspez. Typ-Faktor", kundenFaktor.Value);
			DetailPreisHinzufügen(sb, "", preisEquipFaktor);
			DetailPreisHinzufügen(sb, "Währungsfaktor CHF", kundenWährungsfaktorCHF.Value);
			DetailPreisHinzufügen(sb, "", waehrung);
			DetailPreisHinzufügen(sb, "Anzahl Teile bei Berechnung", teile);

			// Example: a sum of 1000, customer factor 1.2, global factor 1 and CHF rate 0.95 give
			// round(1140) = 1140. With two plastic blocks, the result is then 2280.
			preis = Math.Round(preis * kundenWährungsfaktorCHF.Value);

			// da wir die Tauschergröße als maximale Breite eingeben,
			// da wir den Preis des gesamten Evbetoks berechnen müssen,
			// da wir den Preis mehrfach bei Tauscher > max angewendet haben (mehrfache Blöcke)
			preis = preis * teile;

			// The detail breakdown is attached to the project only for external price data and
			// when ProjektDaten exists.
			if (PWTPreise.SindDatenVonExternerDatei && tauscher.ProjektDaten != null)
			{
				tauscher.ProjektDaten.ProduktHinweise = sb.ToString();
			}
			return true;
		}

		/// <summary>
		/// Finds the customer factor row for the type and returns its F value together with
		/// currency and rate data, with row values overriding table values. A category suffix is
		/// built first: the block enum name for plastic, "SC" for softcool (null + "SC" gives
		/// "SC"), "HP" for hydrophilic aluminium, and "E2"/"E4" for stainless blocks by housing
		/// grade. Rows are scanned from last to first, deleted rows are skipped, and the first
		/// match wins, so later rows take precedence. Null means no row matched.
		/// </summary>
		private static double? HoleKundenFaktorBasis(
			HE tauscher,
			KundenfaktorenDataTable faktorenTabelle,
			string gewählterTyp,
			out string währung,
			out double? kundenWährungsfaktorEUR,
			out double? kundenWährungsfaktorCHF
			)
		{
			währung = null;
			kundenWährungsfaktorCHF = null;
			kundenWährungsfaktorEUR = null;
			if (faktorenTabelle == null)
			{
				return null;
			}
			// Only a bypass with a sheet counts as a bypass for filter matching, adding the "WBY"
			// prefix.
			var mitBypass = tauscher.MitBypass && !tauscher.BypassOhneBlech;
			var kundenFaktorBasis = (string)null;
			if (PlattentauscherTypen.IstKunststoffBlock(tauscher.Blockmaterial))
			{
				kundenFaktorBasis = tauscher.Blockmaterial.ToString();
			}
			else if (tauscher.IstSoftcoolProdukt)
			{
				kundenFaktorBasis += "SC";
			}
			else if (tauscher.Blockmaterial == PlattentauscherTypen.Blockmaterial.AluminiumHydrophil)
			{
				kundenFaktorBasis = "HP";
			}
			else if (tauscher.Blockmaterial == PlattentauscherTypen.Blockmaterial.Edelstahl)
			{
				if (tauscher.Gehäusematerial == PlattentauscherTypen.Gehäusematerial.Edelstahl4301)
				{
					kundenFaktorBasis += "E2";
				}
				else if (tauscher.Gehäusematerial == PlattentauscherTypen.Gehäusematerial.Edelstahl4404)
				{
					kundenFaktorBasis += "E4";
				}
			}

			for (var iFaktor = faktorenTabelle.Count - 1; iFaktor >= 0; iFaktor--)
			{
				var faktorenRow = faktorenTabelle[iFaktor];
				if (faktorenRow.RowState != DataRowState.Deleted)
				{
					var istMatch = false;
					// For softcool, a row whose filter is exactly "SC" matches on its own. Rows
					// ending in "-SC" or "-SC*" go through the pattern comparison, and all other
					// rows are ignored.
					if (tauscher.IstSoftcoolProdukt)
					{
						var trimmtyp = faktorenRow.TTP.Trim().ToUpperInvariant();
						if (faktorenRow.TTP.Trim().ToUpperInvariant() == "SC")
						{
							istMatch = true;
						}
						else if (trimmtyp.EndsWith("-SC") || trimmtyp.EndsWith("-SC*"))
						{
							istMatch = Filtervergleich(mitBypass, gewählterTyp, trimmtyp, kundenFaktorBasis);
						}
					}
					else
					{
						istMatch = Filtervergleich(mitBypass, gewählterTyp, faktorenRow.TTP, kundenFaktorBasis);
					}
					if (istMatch)
					{
						währung = faktorenTabelle.Währung;
						kundenWährungsfaktorEUR =
							faktorenTabelle.WährungsFaktor_EUR == null
								? (double?)null 
								: faktorenTabelle.WährungsFaktor_EUR.Value;
						kundenWährungsfaktorCHF =
							faktorenTabelle.WährungsFaktor_CHF == null
								? (double?)null 
								: faktorenTabelle.WährungsFaktor_CHF.Value;
						if (!string.IsNullOrEmpty(faktorenRow.Waehrung))
						{
							währung = faktorenRow.Waehrung;
						}
						if (faktorenRow.CHFFaktor != null)
						{
							kundenWährungsfaktorCHF = faktorenRow.CHFFaktor;
						}
						if (faktorenRow.EURFaktor != null)
						{
							kundenWährungsfaktorEUR = faktorenRow.EURFaktor;
						}
						return faktorenRow.F;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Maps the sealant to its catalogue key; an unlisted value throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		private static string HoleDichtungMaterialString(PlattentauscherTypen.Dichtstoff tauscherDichtstoff)
		{
			switch (tauscherDichtstoff)
			{
				case PlattentauscherTypen.Dichtstoff.PUDichtstoff:
					return "PU";
				case PlattentauscherTypen.Dichtstoff.SilikonDichtstoff:
					return "SILIKON";
				case PlattentauscherTypen.Dichtstoff.KeramikDichtstoff:
					return "KERAMISCH";
				case PlattentauscherTypen.Dichtstoff.LoesungsmittelhaltigerDichtstoff:
					return "EPPLE";
				default:
					throw new ArgumentOutOfRangeException(nameof(tauscherDichtstoff), tauscherDichtstoff, null);
			}
		}

		/// <summary>
		/// Looks up a catalogue position for a spacing pair. When "nnmm" with unequal halves is
		/// missing, it builds one from the means of "nnnn" and "mmmm"; for example, "0510" is
		/// averaged from "0505" and "1010". EPmm and GP are averaged only when both are present,
		/// and edge constants only for edges present in both. A missing symmetric entry returns
		/// null.
		/// </summary>
		private static PWTPreise.PWTKostenPosition HolePositionFürPlattenabstand(string plattenabstandTyp, string gruppe, string material, int? kantenlängeTyp)
		{
			var p = PWTPreise.HolePosition(plattenabstandTyp, gruppe, material, kantenlängeTyp);
			if (p == null)
			{
				// könnten Daten für den Mittelwert sein "0510" fehlt
				var abstand1 = plattenabstandTyp.Substring(0, 2);
				var abstand2 = plattenabstandTyp.Substring(2, 2);
				if (abstand1 != abstand2)
				{
					var p1 = PWTPreise.HolePosition(abstand1 + abstand1, gruppe, material, kantenlängeTyp);
					if (p1 == null)
					{
						return null;
					}
					var p2 = PWTPreise.HolePosition(abstand2 + abstand2, gruppe, material, kantenlängeTyp);
					if (p2 == null)
					{
						return null;
					}
					double? EPmmMittelwert = null;
					if (p1.EPmm != null && p2.EPmm != null)
					{
						EPmmMittelwert = (p1.EPmm.Value + p2.EPmm.Value) / 2;
					}
					double? GPMittelwert = null;
					if (p1.GP != null && p2.GP != null)
					{
						GPMittelwert = (p1.GP.Value + p2.GP.Value) / 2;
					}
					var kkMittelwert = new Dictionary<int, double>();
					foreach (var kv1 in p1.KantenKonstanten)
					{
						double v2;
						if (p2.KantenKonstanten.TryGetValue(kv1.Key, out v2))
						{
							kkMittelwert.Add(kv1.Key, (kv1.Value + v2) / 2);
						}
					}
					return new PWTPreise.PWTKostenPosition(plattenabstandTyp, gruppe, material, EPmmMittelwert, GPMittelwert, kkMittelwert);
				}
				return null;
			}
			return p;
		}

		/// <summary>
		/// Detail lines are written only when the price data come from an external file; otherwise
		/// sb is null and nothing happens.
		/// </summary>
		private static void DetailPreisHinzufügen(StringBuilder sb, string bezeichnung, double wert)
		{
			if (!PWTPreise.SindDatenVonExternerDatei)
			{
				return;
			}
			sb.AppendLine(bezeichnung + ": " + wert.ToString("##########0.00"));
		}

		private static void DetailPreisHinzufügen(StringBuilder sb, string bezeichnung, string wert)
		{
			if (!PWTPreise.SindDatenVonExternerDatei)
			{
				return;
			}
			sb.AppendLine(bezeichnung + ": " + wert);
		}

		/// <summary>
		/// Formats the price with the invariant culture and appends the catalogue key (type, group,
		/// material, edge type) in brackets for tracing.
		/// </summary>
		private static void DetailPreisHinzufügen(StringBuilder sb, string bezeichnung, double preis, string typ, string gruppe, string material, int kantenlängeTyp)
		{
			if (!PWTPreise.SindDatenVonExternerDatei)
			{
				return;
			}
			sb.AppendLine(bezeichnung + ": " + preis.ToString("##########0.00", CultureInfo.InvariantCulture) +
				"        (" + typ + ", " + gruppe + ", " + material + ", " + kantenlängeTyp.ToString(CultureInfo.InvariantCulture) + ")");
		}

		/// <summary>
		/// Returns null unless external price data are active, which is the condition every detail
		/// writer checks before using sb.
		/// </summary>
		private static StringBuilder ErzeugePreisBuilder(HE tauscher, string cTyp)
		{
			if (!PWTPreise.SindDatenVonExternerDatei)
			{
				return null;
			}
			var komplettTyp = PlattentauscherUtilities.HoleKompletteTypbeschreibung(tauscher, cTyp);
			var sb = new StringBuilder(Environment.NewLine + "Preis für " + komplettTyp + "--------------------");
			sb.AppendLine();
			return sb;
		}

		#endregion Preis

		#region Gewicht

		/// <summary>
		/// Estimates weight in the same GP/MMP fashion from the weight catalogue. Block weight is
		/// active width × edge constant / 1000. A floor weight is added per partition, and a spray
		/// unit for softcool. Housing adds a fixed value plus width × constant, and a bypass flap
		/// adds its own fixed and Width-based parts. Stainless flaps and any missing entry give
		/// null. A result that rounds to 0 is also null, which the callers treat as "no weight".
		/// </summary>
		private static double? GewichtBestimmen(string gewählterTyp, HE tauscher)
		{
			var nKl = tauscher.KantenLängeTyp;
			var blockMaterialString = HoleBlockMaterialString(tauscher.Blockmaterial, true);
			if (string.IsNullOrEmpty(blockMaterialString))
			{
				return null;
			}
			var pBlock = PWTGewichte.HolePosition(gewählterTyp.Substring(0, 4), "GEWICHT BLOCK", blockMaterialString, nKl);
			if (pBlock == null)
			{
				return null;
			}
			var breite = tauscher.AktiveBreite;
			var gewicht = breite * pBlock.KantenKonstanten[nKl] / 1000;
			// The same variable is reused for the housing material key in its weight form
			// ("EDELST" for both stainless grades).
			blockMaterialString = HoleGehäuseString(tauscher.Gehäusematerial, tauscher.IstVapoblocProdukt, tauscher.Gehäusetyp, tauscher.Baureihe == PlattentauscherTypen.Baureihe.AN, true);
			if (string.IsNullOrEmpty(blockMaterialString))
			{
				return null;
			}
			if (tauscher.mx > 0)
			{
				// zusätzliche Bodenteile
				var pTBOD = PWTGewichte.HolePosition("TEILGEW", "BODENGEWICHT", blockMaterialString, nKl);
				if (pTBOD == null)
				{
					return null;
				}
				var preisTBOD = pTBOD.KantenKonstanten[nKl] * tauscher.mx;
				gewicht += preisTBOD;
			}
			if (tauscher.IstSoftcoolProdukt)
			{
				// Gewicht Sprayheads

				var pSprayHead = PWTGewichte.HolePosition("SC", "SOFTCOOL AGGREGAT", null, nKl);
				if (pSprayHead == null)
				{
					return null;
				}
				// per Stk (kante steht in der Position schon so drin!)
				gewicht += pSprayHead.KantenKonstanten[nKl];
			}

			// Housing weights come from group "N" or "W", or "WBY" whenever a bypass exists.
			var faKatalogKostengruppe = tauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Anflanschtyp ? "N" : "W";
			if (tauscher.MitBypass)
			{
				faKatalogKostengruppe = "WBY";
			}
			var pGehGG = PWTGewichte.HolePosition(faKatalogKostengruppe, "GEWICHT GEHÄUSE GG",
				blockMaterialString, nKl);
			if (pGehGG == null)
			{
				return null;
			}

			var gehäuseKonstanteGG = pGehGG.KantenKonstanten[nKl];
			gewicht += gehäuseKonstanteGG;

			var pGehMMG = PWTGewichte.HolePosition(faKatalogKostengruppe, "GEWICHT GEHÄUSE MMG",
				blockMaterialString, nKl);
			if (pGehMMG == null)
			{
				return null;
			}
			gewicht += breite * pGehMMG.KantenKonstanten[nKl];

			if (!tauscher.BypassOhneKlappe && tauscher.MitBypass)
			{
				if (tauscher.BypassKlappenmaterial == BypassTypen.BypassKlappenmaterial.Edelstahl)
				{
					return null;
				}
				var pKlappGG = PWTGewichte.HolePosition(faKatalogKostengruppe, "GEWICHT KLAPPE GG", "ALU", nKl);
				if (pKlappGG == null)
				{
					return null;
				}
				gewicht += pKlappGG.KantenKonstanten[nKl];

				var pKlappMMG = PWTGewichte.HolePosition(faKatalogKostengruppe, "GEWICHT KLAPPE MMG", "ALU", nKl);
				if (pKlappMMG == null)
				{
					return null;
				}
				gewicht += tauscher.Width * pKlappMMG.KantenKonstanten[nKl];
			}

			var r = Math.Round(gewicht, 0);
			return r == 0 ? (double?)null : r;
		}

		/// <summary>
		/// Maps the housing material to a catalogue key. Price lookups for IstVapoblocProdukt use
		/// the VAP keys and return null for any other material, which makes PreisBestimmen fail.
		/// N-type aluminium and galvanised steel get an "-AN" or "-CA" suffix for prices but not
		/// for weights. Stainless grades use "EDELST" for weights.
		/// </summary>
		private static string HoleGehäuseString(
			PlattentauscherTypen.Gehäusematerial gehäuseMaterial,
			bool vapoblocGehäuse,
			PlattentauscherTypen.Gehäusetyp gehäuseTyp,
			bool istANTyp,
			bool fürGewichtBerechnung)
		{
			string gehäuseMaterialString = null;
			if (vapoblocGehäuse && !fürGewichtBerechnung)
			{
				// Vapobloc
				if (gehäuseMaterial == PlattentauscherTypen.Gehäusematerial.Aluminium)
				{
					gehäuseMaterialString = "VAPALU";
				}
				else if (gehäuseMaterial == PlattentauscherTypen.Gehäusematerial.StahlVerzinkt)
				{
					gehäuseMaterialString = "VAPSTV";
				}
				else if (gehäuseMaterial == PlattentauscherTypen.Gehäusematerial.AluRALbeschichtet)
				{
					gehäuseMaterialString = "VAPALUPB";
				}
				else if (gehäuseMaterial == PlattentauscherTypen.Gehäusematerial.StahlLackiert)
				{
					gehäuseMaterialString = "VAPSTPB";
				}
			}
			else
			{
				switch (gehäuseMaterial)
				{
					case PlattentauscherTypen.Gehäusematerial.Aluminium:
						gehäuseMaterialString = PlattentauscherTypen.IstNTyp(gehäuseTyp) && !fürGewichtBerechnung ? (istANTyp ? "ALU-AN" : "ALU-CA") : "ALU";
						break;

					case PlattentauscherTypen.Gehäusematerial.AluRALbeschichtet:
						gehäuseMaterialString = "ALUPB";
						break;

					case PlattentauscherTypen.Gehäusematerial.Edelstahl4301:
						gehäuseMaterialString = fürGewichtBerechnung ? "EDELST" : "V2A";
						break;

					case PlattentauscherTypen.Gehäusematerial.Edelstahl4404:
						gehäuseMaterialString = fürGewichtBerechnung ? "EDELST" : "V4A";
						break;

					case PlattentauscherTypen.Gehäusematerial.StahlLackiert:
						gehäuseMaterialString = "STPB";
						break;

					case PlattentauscherTypen.Gehäusematerial.StahlVerzinkt:
						gehäuseMaterialString = PlattentauscherTypen.IstNTyp(gehäuseTyp) && !fürGewichtBerechnung ? (istANTyp ? "STV-AN" : "STV-CA") : "STV";
						break;

					case PlattentauscherTypen.Gehäusematerial.PP:
						gehäuseMaterialString = "PP";
						break;
				}
			}

			return gehäuseMaterialString;
		}

		/// <summary>
		/// Plain housing key without series suffix, used for rivet-nut positions. undef returns
		/// null and an unlisted value throws.
		/// </summary>
		private static string HoleBasisGehäuseString(PlattentauscherTypen.Gehäusematerial gehäusematerial)
		{
			string basismaterialGehäuse;

			switch (gehäusematerial)
			{
				case PlattentauscherTypen.Gehäusematerial.undef:
					return null;
				case PlattentauscherTypen.Gehäusematerial.StahlVerzinkt:
					basismaterialGehäuse = "STV";
					break;
				case PlattentauscherTypen.Gehäusematerial.StahlLackiert:
					basismaterialGehäuse = "STPB";
					break;
				case PlattentauscherTypen.Gehäusematerial.Edelstahl4301:
					basismaterialGehäuse = "V2A";
					break;
				case PlattentauscherTypen.Gehäusematerial.Edelstahl4404:
					basismaterialGehäuse = "V4A";
					break;
				case PlattentauscherTypen.Gehäusematerial.Aluminium:
					basismaterialGehäuse = "ALU";
					break;
				case PlattentauscherTypen.Gehäusematerial.PP:
					basismaterialGehäuse = "PP";
					break;
				case PlattentauscherTypen.Gehäusematerial.AluRALbeschichtet:
					basismaterialGehäuse = "ALUPB";
					break;
				default:
					throw new ArgumentOutOfRangeException(nameof(gehäusematerial), gehäusematerial, null);
			}

			return basismaterialGehäuse;
		}

		/// <summary>
		/// Block material key. Stainless is "V4A" for prices and "EDELST" for weights. Any unlisted
		/// material, such as undef, returns null, which both callers treat as no result.
		/// </summary>
		private static string HoleBlockMaterialString(PlattentauscherTypen.Blockmaterial blockMaterial, bool fürGewichtBerechnung)
		{
			string material = null;
			switch (blockMaterial)
			{
				case PlattentauscherTypen.Blockmaterial.Aluminium:
					material = "ALU";
					break;

				case PlattentauscherTypen.Blockmaterial.AluminiumEpoxy:
					material = "ALU-EP";
					break;

				case PlattentauscherTypen.Blockmaterial.Edelstahl:
					material = fürGewichtBerechnung ? "EDELST" : "V4A";
					break;

				case PlattentauscherTypen.Blockmaterial.PolymerAlu:
					material = "VAPALU";
					break;

				case PlattentauscherTypen.Blockmaterial.PP:
					material = "PP";
					break;

				case PlattentauscherTypen.Blockmaterial.AluminiumHydrophil:
					material = "ALU-HP";
					break;
			}

			return material;
		}
		#endregion Gewicht

		#endregion PreisUndGewicht

		#region Berechnen

		/// <summary>
		/// Entry point. It validates the inputs and throws a WinpolyException for each missing or
		/// out-of-range value. It fills the humidity and enthalpy of both inlets and converts the
		/// flow basis into mass flows, operating volumes and densities. A special type is computed
		/// directly. Otherwise a search runs: a pre-calculation pass, retried with a looser lower
		/// pressure limit when at most one type survives, then edge widening via k_werte and a
		/// final pass. It throws keineLösung when nothing remains.
		/// </summary>
		public static void Berechnen(HE tauscher, EnvironmentMode environmentMode, double? vorgabeAktiveBreiteFürBerechnung = null)
		{
			if (tauscher.Baureihe == PlattentauscherTypen.Baureihe.undef)
			{
				throw new WinpolyException(WinpolyExceptionType.BaureiheNichtDefiniert);
			}
			if (tauscher.Methode == AllgemeineTypen.VolumenstromTyp.undef)
			{
				throw new WinpolyException(WinpolyExceptionType.BerechnungsmethodeNichtDefiniert);
			}
			if (tauscher.Blockmaterial == PlattentauscherTypen.Blockmaterial.undef)
			{
				throw new WinpolyException(WinpolyExceptionType.BlockmaterialNichtDefiniert);
			}
			if ((tauscher.Baureihe == PlattentauscherTypen.Baureihe.AN) && (tauscher.Blockmaterial == PlattentauscherTypen.Blockmaterial.Edelstahl))
			{
				throw new WinpolyException(WinpolyExceptionType.BlockmaterialUngültig);
			}
			if (environmentMode == EnvironmentMode.AHRI &&
				!tauscher.IstVapoblocProdukt)
			{
				throw new WinpolyException(WinpolyExceptionType.BlockmaterialUngültig);
			}
			if (tauscher.Gehäusematerial == PlattentauscherTypen.Gehäusematerial.undef)
			{
				throw new WinpolyException(WinpolyExceptionType.GehäusematerialUngültig);
			}
			// Aluminium blocks are limited to 200 °C on either inlet; for example, 210 °C exhaust
			// throws.
			if ((tauscher.t11 > 200) && PlattentauscherTypen.IstAluminiumBlock(tauscher.Blockmaterial))
			{
				throw new WinpolyException(WinpolyExceptionType.TemperaturEintrittFortluftZuGross,
					"Fehlermeldungen.MaxTemperaturAlu",
					true,
					new[] { new PhysicalQuantityParameter(PhysicalQuantityType.Temperature, 200, true) });
			}
			if ((tauscher.t21 > 200) && PlattentauscherTypen.IstAluminiumBlock(tauscher.Blockmaterial))
			{
				throw new WinpolyException(WinpolyExceptionType.TemperaturEintrittAussenluftZuGross,
					"Fehlermeldungen.MaxTemperaturAlu",
					true,
					new[] { new PhysicalQuantityParameter(PhysicalQuantityType.Temperature, 200, true) });
			}
			if (tauscher.DifferenzDruck > PlattentauscherUtilities.HoleMaximalenDifferenzDruckWert(tauscher.Blockmaterial))
			{
				throw new WinpolyException(WinpolyExceptionType.DifferenzdruckZuGross, "Fehlermeldungen.DifferenzdruckZuGross",
					false,
					new[] { new PhysicalQuantityParameter(PhysicalQuantityType.PressureDifference, PlattentauscherUtilities.HoleMaximalenDifferenzDruckWert(tauscher.Blockmaterial), true) });
			}

			// The volume methods need positive inlet volumes and the mass method positive mass
			// flows. QtyEA and QtySA keep the given values.
			switch (tauscher.Methode)
			{
				case AllgemeineTypen.VolumenstromTyp.StandardVolumen:
				case AllgemeineTypen.VolumenstromTyp.EffektivesVolumen:
				case AllgemeineTypen.VolumenstromTyp.NennVolumen:
					if (tauscher.VolumenFortluftEintritt <= 0)
					{
						throw new WinpolyException(WinpolyExceptionType.VolumenstromFortluftNichtDefiniert);
					}
					if (tauscher.VolumenAussenluftEintritt <= 0)
					{
						throw new WinpolyException(WinpolyExceptionType.VolumenstromAussenluftNichtDefiniert);
					}
					tauscher.QtyEA = tauscher.VolumenFortluftEintritt;
					tauscher.QtySA = tauscher.VolumenAussenluftEintritt;
					break;

				case AllgemeineTypen.VolumenstromTyp.Massenstrom:
					if (tauscher.MasseFortluft <= 0)
					{
						throw new WinpolyException(WinpolyExceptionType.MassenstromFortluftNichtDefiniert);
					}
					if (tauscher.MasseAussenluft <= 0)
					{
						throw new WinpolyException(WinpolyExceptionType.MassenstromAussenluftNichtDefiniert);
					}
					tauscher.QtyEA = tauscher.MasseFortluft;
					tauscher.QtySA = tauscher.MasseAussenluft;
					break;
			}
			if ((tauscher.RLF11 < 0) || (tauscher.RLF11 > 100))
			{
				throw new WinpolyException(WinpolyExceptionType.RLFFortluftUngültig);
			}
			// RH 0 means "not given". If an absolute humidity was entered, RH is derived from it;
			// otherwise the air is treated as dry. A given RH always overrides the entered
			// absolute humidity.
			if (tauscher.RLF11 == 0)
			{
				if (tauscher.Feuchte11 == 0)
				{
					tauscher.Enth11 = tauscher.HX.EnthBerechnenAusTempUndRLF(tauscher.t11, tauscher.RLF11);
				}
				else
				{
					tauscher.RLF11 = tauscher.HX.RLFAusTempUndFeuchte(tauscher.t11, tauscher.Feuchte11);
					tauscher.Enth11 = tauscher.HX.EnthBerechnenAusTempUndRLF(tauscher.t11, tauscher.RLF11);
				}
			}
			else
			{
				// relative Luftfeuchte gegeben
				tauscher.Feuchte11 = tauscher.HX.FeuchteBerechnenAusTempUndRLF(tauscher.t11, tauscher.RLF11);
				tauscher.Enth11 = tauscher.HX.EnthBerechnenAusTempUndRLF(tauscher.t11, tauscher.RLF11);
			}
			if ((tauscher.RLF21 < 0) || (tauscher.RLF21 > 100))
			{
				throw new WinpolyException(WinpolyExceptionType.RLFAussenluftUngültig);
			}
			if (tauscher.RLF21 == 0)
			{
				// relative Luftfeuchte nicht gegeben
				if (tauscher.Feuchte21 == 0)
				{
					tauscher.Enth21 = tauscher.HX.EnthBerechnenAusTempUndRLF(tauscher.t21, tauscher.RLF21);
				}
				else
				{
					tauscher.RLF21 = tauscher.HX.RLFAusTempUndFeuchte(tauscher.t21, tauscher.Feuchte21);
					tauscher.Enth21 = tauscher.HX.EnthBerechnenAusTempUndRLF(tauscher.t21, tauscher.RLF21);
				}
			}
			else
			{
				// relative Luftfeuchte gegeben
				tauscher.Feuchte21 = tauscher.HX.FeuchteBerechnenAusTempUndRLF(tauscher.t21, tauscher.RLF21);
				tauscher.Enth21 = tauscher.HX.EnthBerechnenAusTempUndRLF(tauscher.t21, tauscher.RLF21);
			}
			// The 150 minimum applies only when no active width is preset.
			if (tauscher.Width < 150 && vorgabeAktiveBreiteFürBerechnung == null)
			{
				throw new WinpolyException(WinpolyExceptionType.BreiteUngültig);
			}
			// A maxDiagonal of 0 or below means no length limit and is normalised to 0.
			if (tauscher.maxDiagonal > 0)
			{
				tauscher.maximaleDiagonaleDefiniert = true;
			}
			else
			{
				tauscher.maximaleDiagonaleDefiniert = false;
				tauscher.maxDiagonal = 0;
			}
			if ((tauscher.maxPrLossEA == 0) && !tauscher.Spezialtyp)
			{
				throw new WinpolyException(WinpolyExceptionType.MaximalerDruckverlustNichtDefiniert);
			}
			if (!tauscher.Spezialtyp)
			{
				// Efficiency bounds are percentages. Both must be in 1..100 and minEff must be
				// strictly below maxEff; for example, 60/60 and 80/70 both throw.
				if ((tauscher.minEff == 0) || (tauscher.maxEff == 0) || (tauscher.minEff > 100) || (tauscher.maxEff > 100) || (tauscher.minEff == tauscher.maxEff) || (tauscher.maxEff < tauscher.minEff))
				{
					throw new WinpolyException(WinpolyExceptionType.VorgabeWirkungsgradUngültig);
				}
			}
			// A fixed bypass length may be at most Width − 130; for example, Width 1000 allows
			// 870.
			if (tauscher.MitBypass && tauscher.BypasslängeErfasst && (Convert.ToInt32(tauscher.ErfassteBypasslänge) > Convert.ToInt32(tauscher.Width - 130)))
			{
				throw new WinpolyException(WinpolyExceptionType.BypassZuBreit);
			}
			// Equal inlet temperatures are rejected. The recovery ratios divide by their
			// difference, and IstKühlgerät decides by comparing them.
			if (tauscher.t21 == tauscher.t11)
			{
				throw new WinpolyException(WinpolyExceptionType.TemperaturenUngültig);
			}
			if (tauscher.IstSoftcoolProdukt
				&& tauscher.MitBypass
				&& tauscher.BypassMitte
				&& tauscher.Width < MinBreiteFürBypassMitteBeiSoftcool)
			{
				throw new WinpolyException(WinpolyExceptionType.BypassNichtMöglich);
			}

			// The exhaust pressure limit is applied to both air sides.
			tauscher.maxPrLossSA = tauscher.maxPrLossEA;
			tauscher.lDruckTest = true;
			// The mass flow per second is derived from the chosen basis. Effective volumes use the
			// real inlet densities. Standard volumes use 1.2 kg/m³ and nominal volumes a
			// level-dependent density; for example, 3600 m³/h standard gives 1.2 kg/s. The
			// Geschwindigkeit fields hold the volume per second at inlet density, which the
			// velocity and bypass steps divide by flow areas.
			switch (tauscher.Methode)
			{
				case AllgemeineTypen.VolumenstromTyp.EffektivesVolumen:
					tauscher.GeschwindigkeitFortluft = tauscher.VolumenFortluftEintritt / 3600.0;
					tauscher.GeschwindigkeitAussenluft = tauscher.VolumenAussenluftEintritt / 3600.0;
					tauscher.rhoEAIn = HXFormeln.BerechneDichteMitAbsoluterFeuchte(tauscher.t11,
						tauscher.HX.Level, tauscher.Feuchte11);
					tauscher.rhoSAIn = HXFormeln.BerechneDichteMitAbsoluterFeuchte(tauscher.t21,
						tauscher.HX.Level, tauscher.Feuchte21);
					tauscher.MasseFortluft = tauscher.GeschwindigkeitFortluft * tauscher.rhoEAIn;
					tauscher.MasseAussenluft = tauscher.GeschwindigkeitAussenluft * tauscher.rhoSAIn;
					tauscher.BetriebsvolumenFortluftEintritt = tauscher.VolumenFortluftEintritt;
					tauscher.BetriebsvolumenAussenluftEintritt = tauscher.VolumenAussenluftEintritt;
					break;

				case AllgemeineTypen.VolumenstromTyp.Massenstrom:
					tauscher.rhoEAIn = HXFormeln.BerechneDichteMitAbsoluterFeuchte(tauscher.t11,
						tauscher.HX.Level, tauscher.Feuchte11);
					tauscher.rhoSAIn = HXFormeln.BerechneDichteMitAbsoluterFeuchte(tauscher.t21,
						tauscher.HX.Level, tauscher.Feuchte21);
					tauscher.GeschwindigkeitFortluft = tauscher.MasseFortluft / tauscher.rhoEAIn;
					tauscher.GeschwindigkeitAussenluft = tauscher.MasseAussenluft / tauscher.rhoSAIn;
					tauscher.VolumenFortluftEintritt = tauscher.MasseFortluft * 3600.0 / tauscher.rhoEAIn;
					tauscher.VolumenAussenluftEintritt = tauscher.MasseAussenluft * 3600.0 / tauscher.rhoSAIn;
					tauscher.BetriebsvolumenFortluftEintritt = tauscher.VolumenFortluftEintritt;
					tauscher.BetriebsvolumenAussenluftEintritt = tauscher.VolumenAussenluftEintritt;
					break;

				case AllgemeineTypen.VolumenstromTyp.StandardVolumen:
				case AllgemeineTypen.VolumenstromTyp.NennVolumen:
					const double standardDichte = 1.2;
					var testDichte = standardDichte;
					if (tauscher.Methode == AllgemeineTypen.VolumenstromTyp.NennVolumen)
					{
						testDichte = HXFormeln.BerechneNennvolumenDichte(tauscher.HX.Level);
					}
					tauscher.MasseFortluft = tauscher.VolumenFortluftEintritt / 3600.0 * testDichte;
					tauscher.MasseAussenluft = tauscher.VolumenAussenluftEintritt / 3600.0 * testDichte;
					tauscher.rhoEAIn = HXFormeln.BerechneDichteMitAbsoluterFeuchte(tauscher.t11,
						tauscher.HX.Level, tauscher.Feuchte11);
					tauscher.rhoSAIn = HXFormeln.BerechneDichteMitAbsoluterFeuchte(tauscher.t21,
						tauscher.HX.Level, tauscher.Feuchte21);
					tauscher.BetriebsvolumenFortluftEintritt = tauscher.MasseFortluft * 3600.0 / tauscher.rhoEAIn;
					tauscher.BetriebsvolumenAussenluftEintritt = tauscher.MasseAussenluft * 3600.0 / tauscher.rhoSAIn;
					tauscher.GeschwindigkeitFortluft = tauscher.MasseFortluft / tauscher.rhoEAIn;
					tauscher.GeschwindigkeitAussenluft = tauscher.MasseAussenluft / tauscher.rhoSAIn;
					break;
			}
			// A special type is computed only when characters 5-6 of Field2 form a number.
			// nTeilDruck 100 makes the lower pressure bound nearly irrelevant.
			if (tauscher.Spezialtyp)
			{
				tauscher.cTyp = tauscher.Field2.Substring(0, 7);
				tauscher.InitialisiereKLWerte();
				tauscher.nTeilDruck = 100;
				if (int.TryParse(tauscher.Field2.Substring(5, 2), out _))
				{
					BerechneTauscher(tauscher, environmentMode, vorgabeAktiveBreiteFürBerechnung);
				}
			}
			else
			{
				tauscher.InitialisiereKLWerte();
				tauscher.MaximaleDiagonaleZuKlein = false;
				tauscher.lDruckTest = true;
				tauscher.nTeilDruck = 3;
				var grundtypenInfo = HoleGrundtypen(tauscher);
				var kl_werte_clean = new List<string>();
				Evaluieren(true, environmentMode, tauscher, grundtypenInfo, kl_werte_clean);
				// When at most one type survives, the pass is repeated with nTeilDruck 3, 5, 7 and
				// 9, stopping once more than two survive. With an allowed loss of 200 Pa, the
				// lower bound for balanced losses drops from 66.7 to 22.2 Pa.
				if (kl_werte_clean.Count <= 1)
				{
					tauscher.lDruckTest = true;
					tauscher.nTeilDruck = 3;
					for (var itest = 1; itest <= 4; itest++)
					{
						kl_werte_clean.Clear();
						Evaluieren(true, environmentMode, tauscher, grundtypenInfo, kl_werte_clean);
						if (kl_werte_clean.Count > 2)
						{
							break;
						}
						tauscher.nTeilDruck++;
						tauscher.nTeilDruck++;
					}
					if (kl_werte_clean.Count == 0)
					{
						throw new WinpolyException(WinpolyExceptionType.keineLösung);
					}
				}
				var tempWerte = new List<string>();
				// The surviving types are widened to neighbouring edges, and the final pass then
				// computes each candidate fully into tauscher.Lösungen.
				k_werte(tauscher, kl_werte_clean, tempWerte);
				Evaluieren(false, environmentMode, tauscher, tempWerte, null);
				if (tauscher.Lösungen.Count == 0)
				{
					throw new WinpolyException(WinpolyExceptionType.keineLösung);
				}
			}
		}

		/// <summary>
		/// Runs the search on a clone and recomputes each found type on a fresh clone of the input
		/// with that type set. Only clones with a result are returned. No solution gives an empty
		/// list, other WinpolyExceptions from the search propagate, and any failure of a single
		/// recomputation just drops that type.
		/// </summary>
		internal static IEnumerable<HE> SucheMöglicheTauscher(HE tauscher, EnvironmentMode environmentMode)
		{
			if (tauscher == null)
			{
				throw new ArgumentNullException(nameof(tauscher));
			}
			var localTauscher = tauscher.Clone();
			try
			{
				Berechnen(localTauscher, environmentMode);
			}
			catch (WinpolyException ex)
			{
				if (ex.ExceptionTypeAsInt32 == (int)WinpolyExceptionType.keineLösung)
				{
					return new List<HE>();
				}
				throw;
			}
			if (localTauscher.Lösungen.Count == 0)
			{
				return new List<HE>();
			}
			var resultingTauscher = new List<HE>();
			foreach (var lösung in localTauscher.Lösungen)
			{
				var nextTauscher = tauscher.Clone();
				nextTauscher.Lösungen.Clear();
				nextTauscher.Evbetotyp = lösung.Typ;
				try
				{
					Berechnen(nextTauscher, environmentMode);
					if (nextTauscher.HatLösung)
					{
						resultingTauscher.Add(nextTauscher);
					}
				}
				catch (Exception)
				{
					// ignore
				}
			}
			return resultingTauscher;
		}

		/// <summary>
		/// Two identical units coupled in opposite directions. A dry pass gives rueckw1 and a pass
		/// with real humidity gives rueckw2, each from two clones iterated to a steady state.
		/// Pressure losses and areas are the sums over the dry-pass clones. Outlet values,
		/// condensate and power are then recomputed for the combined unit, whose length is doubled.
		/// For IstVapoblocProdukt the combined moisture ratio is kept fixed instead of being
		/// recomputed.
		/// </summary>
		private static void InSerieTauscherBerechnen(HE tauscher, PWTTypKonstanten konstanten, EnvironmentMode mode)
		{
			var tauscherA = tauscher.Clone();
			var T1 = tauscher.Clone();
			InSerieRückwärmzahlUndRückFeuchtzahlBerechnen(tauscherA, T1, konstanten, true, mode, out var rwz1temp, out var rfz1temp);
			tauscher.rueckw1 = rwz1temp;
			var T2 = tauscher.Clone();
			var Two = tauscher.Clone();
			InSerieRückwärmzahlUndRückFeuchtzahlBerechnen(T2, Two, konstanten, false, mode, out var rwz2temp, out var rfz2temp);
			tauscher.rueckw2 = rwz2temp;
			tauscher.DruckverlustAbluft = tauscherA.DruckverlustAbluft + T1.DruckverlustAbluft;
			tauscher.DruckverlustAussenluft = tauscherA.DruckverlustAussenluft + T1.DruckverlustAussenluft;
			tauscher.StandardDruckverlustAbluft = tauscherA.StandardDruckverlustAbluft + T1.StandardDruckverlustAbluft;
			tauscher.StandardDruckverlustAussenluft = tauscherA.StandardDruckverlustAussenluft + T1.StandardDruckverlustAussenluft;
			tauscher.oberfl = tauscherA.oberfl + T1.oberfl;
			tauscher.heizfl = tauscherA.heizfl + T1.heizfl;
			var fixRFZ = false;
			if (tauscher.IstVapoblocProdukt)
			{
				tauscher.RFZ = rfz2temp;
				fixRFZ = true;
			}
			BerechneAustrittsWerte(tauscher, mode, fixRFZ);

			BerechneRWZAussenluft(tauscher);
			BerechneKondensation(tauscher);
			BerechneLeistung(tauscher);

			tauscher.v1 = tauscherA.v1;
			tauscher.v2 = tauscherA.v2;
			tauscher.Baulänge = 2 * tauscher.Baulänge;
		}

		/// <summary>
		/// Iterates the two coupled units: unit T1's exhaust outlet feeds unit T2's exhaust inlet,
		/// and T2's supply outlet becomes T1's supply inlet until temperature and enthalpy change
		/// by less than 5e-5 relative, or 101 passes. The two ratios are combined with the capacity
		/// ratio R: (r1 + r2 − (1+R)·r1·r2) / (1 − R·r1·r2). Example: r1 = r2 = 0.5, R = 1 gives
		/// 0.5/0.75 = 0.667.
		/// </summary>
		private static void InSerieRückwärmzahlUndRückFeuchtzahlBerechnen(HE T1, HE T2, PWTTypKonstanten konstanten, bool trockenBerechnen, EnvironmentMode mode, out double rwz, out double rfz)
		{
			// The clones must not recurse into the series calculation themselves.
			T1.ZweiTauscherImGegensinn = false;
			T2.ZweiTauscherImGegensinn = false;
			var kuehlgeraet = IstKühlgerät(T1);
			if (trockenBerechnen)
			{
				T1.Feuchte11 = 0;
				T1.RLF11 = 0;
				T1.Feuchte21 = 0;
				T1.RLF21 = 0;
				T2.Feuchte11 = 0;
				T2.RLF11 = 0;
				T2.Feuchte21 = 0;
				T2.RLF21 = 0;
			}
			var converged = false;
			var count = 0;
			do
			{
				if (count > 100)
				{
					break;
				}
				count++;
				Rueckw1UndRueckw2Berechnen(T1, konstanten);
				BerechneAustrittsWerte(T1, mode);
				T2.t11 = T1.t12;
				T2.Enth11 = T1.Enth12;
				T2.Feuchte11 = T1.Feuchte12;
				T2.RLF11 = T1.RLF12;
				Rueckw1UndRueckw2Berechnen(T2, konstanten);
				BerechneAustrittsWerte(T2, mode);
				var deltaT21 = Math.Abs((T1.t21 - T2.t22) / T1.t21);
				var deltaEnth21 = Math.Abs((T1.Enth21 - T2.Enth22) / T1.Enth21);
				converged = deltaT21 < 0.00005 && deltaEnth21 < 0.00005;
				if (!converged)
				{
					T1.t21 = T2.t22;
					T1.Enth21 = T2.Enth22;
					T1.Feuchte21 = T2.Feuchte22;
					T1.RLF21 = T2.RLF22;
				}
			} while (!converged);

			var t22 = T1.t22;
			var t11 = T1.t11;
			var t21 = T2.t21;
			// R is outdoor over exhaust mass flow, inverted for cooling, matching the side used
			// for h.
			var dampfkoeff = T1.MasseAussenluftFürBerechnung() / T1.MasseFortluftFürBerechnung();
			if (kuehlgeraet)
			{
				dampfkoeff = 1.0 / dampfkoeff;
			}
			rwz = (T1.rueckw2 + T2.rueckw2 - (1 + dampfkoeff) * T1.rueckw2 * T2.rueckw2) / (1 - dampfkoeff * T1.rueckw2 * T2.rueckw2);
			rfz = (T1.RFZ + T2.RFZ - (1 + dampfkoeff) * T1.RFZ * T2.RFZ) / (1 - dampfkoeff * T1.RFZ * T2.RFZ);
		}

		private static void TauscherAusgeben(string name, HE tauscher)
		{
		}

		/// <summary>
		/// First bypass guess for the width search: 30 % of the active width, rounded, but at least
		/// the rule minimum. Example: 1000 gives 300, while 200 gives 60 and so returns the minimum
		/// of 105.
		/// </summary>
		private static double StartbreiteBypass(HE tauscher)
		{
			var startbreiteBypass = 0.3 * tauscher.AktiveBreite;
			var bypassMinBreite = HoleMinBypassBreite(!tauscher.BypassOhneKlappe, tauscher.BypassMitte,
				tauscher.Blockmaterial, BypassTypen.BypasslängeTyp.Berechnet);

			if (startbreiteBypass < bypassMinBreite)
			{
				return bypassMinBreite;
			}
			return Math.Round(startbreiteBypass, 0);
		}

		/// <summary>
		/// Minimum bypass width: 80 for plastic, 70 without a flap, and 70 for a fixed length when
		/// AllgemeineParameter marks the user as special (or spezialBenutzer is passed). Otherwise
		/// it is 130 with a middle bypass (115 for PolymerAlu when the Spezialkunden flag holds)
		/// and 105 for a side bypass.
		/// </summary>
		internal static double HoleMinBypassBreite(bool mitKlappe, bool istBypassMitte, PlattentauscherTypen.Blockmaterial blockmaterial, BypassTypen.BypasslängeTyp längenTyp, bool spezialBenutzer = false)
		{
			if (AllgemeineParameter.IstEvbetoBenutzer())
			{
				spezialBenutzer = true;
			}
			if (PlattentauscherTypen.IstKunststoffBlock(blockmaterial))
			{
				return 80;
			}
			if (!mitKlappe)
			{
				return 70;
			}
			if (((längenTyp == BypassTypen.BypasslängeTyp.Erfasst)) & spezialBenutzer)
			{
				return 70;
			}
			if (istBypassMitte)
			{
				if (Spezialkunden.IstTalnoLia && blockmaterial == PlattentauscherTypen.Blockmaterial.PolymerAlu)
				{
					return 115;
				}
				return 130;
			}
			return 105;
		}

		/// <summary>
		/// Expands pre-calculation results into final candidates. For plastic, every edge
		/// Kunststofftypen offers for the spacing is appended. For metal, the list is rebuilt with
		/// every valid edge from max(1, k−13) to 42 for each result with edge k; for example,
		/// "0505.20" yields the valid edges 7 to 42 and "0505.12" starts at 1.
		/// </summary>
		private static void k_werte(HE p, List<string> aSource1, List<string> aSource2)
		{
			if (PlattentauscherTypen.IstKunststoffBlock(p.Blockmaterial))
			{
				foreach (var kl in aSource1)
				{
					if (string.IsNullOrEmpty(kl)) { continue; }
					var nAbst = int.Parse(kl.Substring(0, 2));
					foreach (var nKl in Kunststofftypen.HoleKantenFürAbstand(nAbst))
					{
						aSource2.Add(kl.Substring(0, 5) + nKl.ToString().PadLeft(2, '0'));
					}
				}
				return;
			}
			aSource2.Clear();
			foreach (var currentKl in aSource1)
			{
				var h = 3;
				var k = int.Parse(currentKl.Substring(5, 2));
				int l;
				if (k - 10 > h)
				{
					l = k - 10 - h;
				}
				else
				{
					l = 1;
				}
				for (int m = 42, ic = l; ic <= m; ic++)
				{
					if (p.KanteGültig(ic))
					{
						var typMitKante = currentKl.Substring(0, 5) + ic.ToString().PadLeft(2, '0');
						aSource2.Add(typMitKante);
					}
				}
			}
		}

		/// <summary>
		/// Overload that unpacks the pressure-loss coefficient and exponent of each side from the
		/// type constants.
		/// </summary>
		private static bool BerechneDruckverlust(
			HE tauscher,
			EnvironmentMode environmentMode,
			PWTTypKonstanten konstantenFL,
			PWTTypKonstanten konstantenAL,
			bool throwException)
		{
			return BerechneDruckverlust(tauscher, environmentMode, konstantenFL.aP, konstantenAL.aP, konstantenFL.eP, konstantenAL.eP, throwException);
		}

		/// <summary>
		/// Computes real and standard pressure losses of both sides and checks them against the
		/// limits. Standard losses assume 1.2 kg/m³ with velocities from mass/1.2 over the channel
		/// area. The channel width per side is active width / (S1+S2) × S; for example, width 1000
		/// with S1 = S2 = 3 gives 0.5 m per side. Special types adopt the real losses as their
		/// limits. Otherwise, for nominal volumes the standard losses are checked, and for other
		/// methods the real ones.
		/// </summary>
		private static bool BerechneDruckverlust(
			HE tauscher,
			EnvironmentMode environmentMode,
			double aPFL,
			double aPAL,
			double ePFL,
			double ePAL,
			bool throwException)
		{
			var kantlenlaengeZuBerechnung_m = tauscher.kantl / 1000d;
			var vapoblocTyp = HoleVapoblocTypOderNull(tauscher);
			tauscher.DruckverlustAbluft = BerechneTauscherDruckverlust(
				aPFL,
				ePFL,
				tauscher.rhoEAIn,
				tauscher.v1,
				kantlenlaengeZuBerechnung_m,
				tauscher.IstVapoblocKombi(),
				environmentMode,
				vapoblocTyp);

			tauscher.DruckverlustAussenluft = BerechneTauscherDruckverlust(
				aPAL,
				ePAL,
				tauscher.rhoSAIn,
				tauscher.v2,
				kantlenlaengeZuBerechnung_m,
				tauscher.IstVapoblocKombi(),
				environmentMode,
				vapoblocTyp);

			var act3 = tauscher.AktiveBreite / 1000.0 / (tauscher.PlattenabstandS1 + tauscher.PlattenabstandS2);
			var v31 = tauscher.MasseFortluftFürBerechnung() / 1.2 / (act3 * tauscher.PlattenabstandS1 * (tauscher.kantl / 1000));
			var v32 = tauscher.MasseAussenluftFürBerechnung() / 1.2 / (act3 * tauscher.PlattenabstandS2 * (tauscher.kantl / 1000));
			tauscher.StandardDruckverlustAbluft = BerechneTauscherDruckverlust(
				aPFL,
				ePFL,
				1.2,
				v31,
				kantlenlaengeZuBerechnung_m,
				tauscher.IstVapoblocKombi(),
				environmentMode,
				vapoblocTyp);
			tauscher.StandardDruckverlustAussenluft = BerechneTauscherDruckverlust(
				aPAL,
				ePAL,
				1.2,
				v32,
				kantlenlaengeZuBerechnung_m,
				tauscher.IstVapoblocKombi(),
				environmentMode,
				vapoblocTyp);
			if (!PrüfeMinMaxStandardDruckverlust(environmentMode, tauscher, throwException))
			{
				return false;
			}
			if (tauscher.Spezialtyp)
			{
				tauscher.maxPrLossEA = tauscher.DruckverlustAbluft;
				tauscher.maxPrLossSA = tauscher.DruckverlustAussenluft;
				return true;
			}

			// Wirkungsgrad bei bestimmter Teilung wird überprüft
			if (tauscher.lDruckTest)
			{
				var prLossOK = true;
				var allowedDruckverlustAbluft = tauscher.maxPrLossEA;
				var allowedDruckverlustAußenluft = tauscher.maxPrLossSA;
				// Each of the two coupled units may use only half of the allowed loss.
				if (tauscher.ZweiTauscherImGegensinn)
				{
					allowedDruckverlustAbluft /= 2.0;
					allowedDruckverlustAußenluft /= 2.0;
				}
				double prLossEA;
				double prLossSA;
				if (tauscher.Methode == AllgemeineTypen.VolumenstromTyp.NennVolumen)
				{
					prLossEA = tauscher.StandardDruckverlustAbluft;
					prLossSA = tauscher.StandardDruckverlustAussenluft;
				}
				else
				{
					prLossEA = tauscher.DruckverlustAbluft;
					prLossSA = tauscher.DruckverlustAussenluft;
				}

				// Losses up to 10 % above the limit are accepted. Only when both sides' losses are
				// practically equal is a lower bound of limit / nTeilDruck also enforced; for
				// example, 200 Pa and nTeilDruck 3 reject losses under 66.7 Pa.
				if (Math.Abs(prLossEA - prLossSA) < 0.0001)
				{
					if (1.1 * allowedDruckverlustAbluft < prLossEA || 1.1 * allowedDruckverlustAußenluft < prLossSA || prLossEA < allowedDruckverlustAbluft / tauscher.nTeilDruck || prLossSA < allowedDruckverlustAußenluft / tauscher.nTeilDruck)
					{
						prLossOK = false;
					}
				}
				else
				{
					if (1.1 * allowedDruckverlustAbluft < prLossEA || 1.1 * allowedDruckverlustAußenluft < prLossSA)
					{
						prLossOK = false;
					}
				}
				if (!prLossOK)
				{
					if (throwException)
					{
						throw new WinpolyException(WinpolyExceptionType.DruckverlustZuGross);
					}
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Loss = aP · ρ · v^eP · edge length in metres. The combined variant adds 10 %, and
		/// IstVapoblocProdukt types are scaled by the correction factor of their type and mode.
		/// </summary>
		private static double BerechneTauscherDruckverlust(
			double aP,
			double eP,
			double rho,
			double v,
			double kantenlänge_m,
			bool istVBKombi,
			EnvironmentMode environmentMode,
			VapoblocTyp vapoblocTyp)
		{
			var druckverlust = aP * rho * Math.Pow(v, eP) * kantenlänge_m;
			if (istVBKombi)
			{
				druckverlust *= 1.1;
			}
			if (vapoblocTyp != null)
			{
				var faktor = HoleDruckverlustKorrekturFaktor(environmentMode, vapoblocTyp);
				druckverlust *= faktor;
			}

			return druckverlust;
		}

		/// <summary>
		/// Checks both channel velocities against twice the face-velocity limits with a 0.001
		/// margin; for example, the default 0.5..10 becomes 0.999..20.001. NaN always fails. With
		/// limits disabled, the minimum test is skipped and the maximum is infinite.
		/// </summary>
		private static bool TestSpaltgeschwindikeit(HE p, EnvironmentMode environmentMode, bool throwException)
		{
			HoleMinMaxAnströmgeschwindigkeit(environmentMode, out var MinAnströmgeschwindigkeit, out var MaxAnströmgeschwindigkeit);

			var minAnströmgeschwindigkeit = MinAnströmgeschwindigkeit * 2.0 - 0.001;
			var maxAnströmgeschwindigkeit = MaxAnströmgeschwindigkeit * 2.0 + 0.001;
			var v1 = p.v1;
			var v2 = p.v2;
			if ((!AllgemeineParameter.GrenzenDeaktivieren && (v1 < minAnströmgeschwindigkeit || v2 < minAnströmgeschwindigkeit)) || (double.IsNaN(v1) || double.IsNaN(v2)))
			{
				if (!throwException)
				{
					return false;
				}
				throw new WinpolyException(WinpolyExceptionType.AnströmVzuKlein);
			}
			if (v1 > maxAnströmgeschwindigkeit || v2 > maxAnströmgeschwindigkeit)
			{
				if (!throwException)
				{
					return false;
				}
				throw new WinpolyException(WinpolyExceptionType.AnströmgeschwindikeitZuGross);
			}
			return true;
		}

		/// <summary>
		/// Face velocity limits: 0.5 to 3 in AHRI mode, 0.5 to 10 otherwise, and 0 to
		/// double.MaxValue when limits are disabled.
		/// </summary>
		private static void HoleMinMaxAnströmgeschwindigkeit(EnvironmentMode environmentMode, out double min, out double max)
		{
			if (AllgemeineParameter.GrenzenDeaktivieren)
			{
				min = 0;
				max = double.MaxValue;
			}
			else if (environmentMode == EnvironmentMode.AHRI)
			{
				min = 0.5;
				max = 3.0;
			}
			else
			{
				min = 0.5;
				max = 10;
			}
		}

		/// <summary>
		/// Sets rueckw1 = p·h as the dry ratio and rueckw2 = rueckw1 × a wet factor, then caps both
		/// and returns rueckw2. The wet factor is a polynomial in (RH of the warm inlet − 57) and
		/// log10(|ΔT|) − 1.5; for example, ΔT 20 gives −0.199. Inlets below 10 % RH use 1, and
		/// values below 1 are lifted to 1.00001. Only the part above the integer is scaled by
		/// fkFaktor; for example, 1.2 with fkFaktor 0.5 gives 1.1.
		/// </summary>
		private static double Rueckw1UndRueckw2Berechnen(HE tauscher, PWTTypKonstanten konstanten)
		{
			var deltaTemp = tauscher.t11 - tauscher.t21;
			var heizflaechenAbzug = tauscher.h;
			var kernfeuchte = (IstKühlgerät(tauscher) ? tauscher.RLF21 : tauscher.RLF11) - RWZ2_DeltaRelHeaIn;
			if (deltaTemp < 0)
			{
				deltaTemp = -deltaTemp;
			}
			// A zero temperature difference is replaced by 1 so that log10 stays finite.
			if (deltaTemp == 0)
			{
				deltaTemp = 1;
			}
			var DeltaTemSpaltbreite = Math.Log10(deltaTemp) - 1.5;
			var a = RWZ2_aa * kernfeuchte;
			var b = RWZ2_bb * DeltaTemSpaltbreite;
			var c = 2.496702e-05 * kernfeuchte * kernfeuchte;
			var d = RWZ2_dd * kernfeuchte * DeltaTemSpaltbreite;
			var e = RWZ2_ee * DeltaTemSpaltbreite * DeltaTemSpaltbreite;
			var rwz2RAW1 = RWZ2_fk + a + b + c + d - e;
			if (IstKühlgerät(tauscher))
			{
				if (tauscher.RLF21 < 10)
				{
					rwz2RAW1 = 1;
				}
			}
			else if (tauscher.RLF11 < 10)
			{
				rwz2RAW1 = 1;
			}
			if (rwz2RAW1 < 1)
			{
				rwz2RAW1 = 1.00001;
			}
			rwz2RAW1 = Math.Truncate(rwz2RAW1) + ((rwz2RAW1 - Math.Truncate(rwz2RAW1)) * konstanten.fkFaktor);
			tauscher.rueckw1 = tauscher.p * heizflaechenAbzug;
			tauscher.rueckw2 = tauscher.rueckw1 * rwz2RAW1;
			Rueckw1UndRueckw2Limitieren(tauscher);
			return tauscher.rueckw2;
		}

		/// <summary>
		/// Matches a filter against "W" or "WBY" + type, with "-category" appended when a category
		/// exists. Each filter character must equal the type character or be "?". A filter longer
		/// than the type fails, while a shorter one matches as a prefix. With a category, the
		/// filter must contain "-". Example: "0505.08" without bypass and category "E2" becomes
		/// "W0505.08-E2", which "W????.08-E2" matches.
		/// </summary>
		private static bool Filtervergleich(bool mitBypass, string cTyp, string typFilter, string typKategorie)
		{
			if (string.IsNullOrEmpty(cTyp) || string.IsNullOrEmpty(typFilter))
			{
				return false;
			}
			if (!string.IsNullOrEmpty(typKategorie) && !typFilter.Contains("-"))
			{
				return false;
			}
			string fullCtyp;
			if (mitBypass)
			{
				fullCtyp = "WBY" + cTyp;
			}
			else
			{
				fullCtyp = "W" + cTyp;
			}
			if (!string.IsNullOrEmpty(typKategorie))
			{
				fullCtyp += "-" + typKategorie;
			}
			for (var i = 0; i < typFilter.Length; i++)
			{
				if (i < fullCtyp.Length)
				{
					if (typFilter.Substring(i, 1) != "?" && typFilter.Substring(i, 1) != fullCtyp.Substring(i, 1))
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Double series used for the recovery ratio p: the sum over r of nG^r/r! × Σ_{i&gt;r}
		/// nC^i·(i−r)/i!. founti holds i! and facti holds r!. Each inner and outer sum stops at 100
		/// terms, or once a term falls to 1/10000 of its running sum.
		/// </summary>
		internal static double x0_fkt(double nC, double nG)
		{
			var xO = 0d;
			var lo = 0d;
			var lu = 0d;
			var fact = 0d;
			var facti = 1d;
			var founti = 1d;
			for (var foR = 0; foR <= 100; foR++)
			{
				lu = 0;
				if (foR > 0)
				{
					facti *= foR;
				}
				founti = facti;
				for (var foI = foR + 1; foI <= 100; foI++)
				{
					founti *= foI;
					fact = Math.Pow(nC, foI) * (foI - foR) / founti;
					lu += fact;
					if (fact <= lu / 10000)
					{
						break;
					}
				}

				if (foR > 0)
				{
					lo = lu * Math.Pow(nG, foR) / facti;
				}
				else
				{
					lo = lu * Math.Pow(nG, foR);
				}

				xO += lo;
				if (lo <= xO / 10000)
				{
					break;
				}
			}

			return xO;
		}

		#region HelperFunctions

		/// <summary>
		/// Fetches the heat-transfer and pressure-loss constants for each side from the spacing
		/// types and edge type. The series key is "PP" for plastic, "VB" for IstVapoblocProdukt,
		/// "AN" for the AN series or softcool, and "CA" otherwise. Any failure of the lookup
		/// becomes a WinpolyException.
		/// </summary>
		private static void HoleKonstanten(string typ, HE tauscher, out PWTTypKonstanten konstantenFL, out PWTTypKonstanten konstantenAL)
		{
			var plattenabstandTypFL = int.Parse(typ.Substring(0, 2), CultureInfo.InvariantCulture);
			var plattenabstandTypAL = int.Parse(typ.Substring(2, 2), CultureInfo.InvariantCulture);
			var nKl = int.Parse(typ.Substring(5, 2), CultureInfo.InvariantCulture);
			var materialString = "CA";
			if (PlattentauscherTypen.IstKunststoffBlock(tauscher.Blockmaterial))
			{
				materialString = "PP";
			}
			else if (tauscher.IstVapoblocProdukt)
			{
				materialString = "VB";
			}
			else if (tauscher.Baureihe == PlattentauscherTypen.Baureihe.AN)
			{
				materialString = "AN";
			}
			else if (tauscher.IstSoftcoolProdukt)
			{
				materialString = "AN";
			}
			try
			{
				konstantenFL = PWTTechnischeKonstanten.HoleTypKonstanten(plattenabstandTypFL, nKl, materialString);
			}
			catch
			{
				throw new WinpolyException(WinpolyExceptionType.KeinEvbetoStandard);
			}

			try
			{
				konstantenAL = PWTTechnischeKonstanten.HoleTypKonstanten(plattenabstandTypAL, nKl, materialString);
			}
			catch
			{
				throw new WinpolyException(WinpolyExceptionType.KeinEvbetoStandard);
			}
		}

		private static void HolePlattenabständeInMillimeter(string typ, HE tauscher, out double plattenAbstandInMillimeter1, out double plattenAbstandInMillimeter2)
		{
			var abstandTyp1 = int.Parse(typ.Substring(0, 2));
			var abstandTyp2 = int.Parse(typ.Substring(2, 2));
			HolePlattenabständeInMillimeter(abstandTyp1, abstandTyp2, tauscher.Blockmaterial, out plattenAbstandInMillimeter1, out plattenAbstandInMillimeter2);
		}

		/// <summary>
		/// Converts both spacing types to millimetres through the table for the block material.
		/// </summary>
		public static void HolePlattenabständeInMillimeter(int abstandTyp1, int abstandTyp2, PlattentauscherTypen.Blockmaterial blockmaterial, out double plattenAbstandInMillimeter1, out double plattenAbstandInMillimeter2)
		{
			plattenAbstandInMillimeter1 = PlattentauscherUtilities.HolePlattenabstandInMillimenter(abstandTyp1, blockmaterial);
			plattenAbstandInMillimeter2 = PlattentauscherUtilities.HolePlattenabstandInMillimenter(abstandTyp2, blockmaterial);
		}

		/// <summary>
		/// Calculation edge in millimetres: from the plastic or IstVapoblocBlock tables, otherwise
		/// edge type × 100, so 8 gives 800.
		/// </summary>
		private static double HoleKantenlängeFürBerechnung(HE tauscher, int nKl)
		{
			if (PlattentauscherTypen.IstKunststoffBlock(tauscher.Blockmaterial))
			{
				return Kunststofftypen.HoleKantenlängeFürBerechnung(nKl);
			}
			if (PlattentauscherTypen.IstVapoblocBlock(tauscher.Blockmaterial))
			{
				return VapoblocTypen.HoleKantenlängeFürBerechnung(nKl, false);
			}
			return 100 * nKl;
		}

		/// <summary>
		/// Stores price, currency and factor source, or resets all four when no price could be
		/// built. The weight falls back to 0 when GewichtBestimmen returns null.
		/// </summary>
		private static void BerechnePreisUndGewicht(HE tauscher, string cTyp)
		{
			var w = "";
			double p;
			string kundenID;
			DateTime? preisfaktorenZuletztGeändert;
			if (PreisBestimmen(cTyp, tauscher, out p, out w, out kundenID, out preisfaktorenZuletztGeändert))
			{
				tauscher.Preis = p;
				tauscher.Waehrung = w;
				tauscher.m_PreisFaktorenKundenID = kundenID;
				tauscher.m_PreisFaktorenZuletztGeändert = preisfaktorenZuletztGeändert;
			}
			else
			{
				tauscher.Preis = 0;
				tauscher.Waehrung = "";
				tauscher.m_PreisFaktorenKundenID = null;
				tauscher.m_PreisFaktorenZuletztGeändert = null;
			}
			var gew = GewichtBestimmen(cTyp, tauscher);
			tauscher.Gewicht = gew ?? 0;
		}

		/// <summary>
		/// Sizes the active width. Floor heights are taken off Width, then a fixed bypass length or
		/// a bypass found by BerechneBypass. BerechneTeilung then splits the block. When a split
		/// happened with an automatic bypass, the bypass is added back and sized again for the new
		/// width. The edge passed to the split limit is halved above 1400 mm; for example, 1600
		/// gives 800 and so a limit of min(2800, 2050) = 2050. Bypass velocity and loss are
		/// computed last.
		/// </summary>
		private static void BerechneAktiveBreiteMitBypassUndTeilung(
			HE tauscher,
			PWTTypKonstanten konstantenFL,
			PWTTypKonstanten konstantenAL,
			int nKl,
			EnvironmentMode environmentMode,
			bool throwException)
		{
			double kantlMax;
			var kantl = tauscher.kantl;
			if (kantl > 1400)
			{
				kantlMax = kantl / 2;
			}
			else
			{
				kantlMax = kantl;
			}
			// Aktive Breite ermitteln
			tauscher.AktiveBreite = tauscher.Width - BerechneFlanschAbzügeOhneTeilung(tauscher);

			if (tauscher.MitBypass && tauscher.BypasslängeErfasst)
			{
				tauscher.Bypassbreite = tauscher.ErfassteBypasslänge;
				tauscher.AktiveBreite -= tauscher.Bypassbreite;
			}

			// Falls Bypass mit Auto-Länge kombiniert Bypass bestimmen
			if (!tauscher.BypasslängeErfasst && tauscher.MitBypass)
			{
				BerechneBypass(tauscher, konstantenFL, konstantenAL, environmentMode);
			}

			if (!BerechneTeilung(tauscher, nKl, kantlMax, throwException))
			{
				throw new WinpolyException(WinpolyExceptionType.BreiteUngültig);
			}
			if (tauscher.MitBypass && tauscher.mx > 0 && !tauscher.BypasslängeErfasst)
			{
				tauscher.AktiveBreite += tauscher.Bypassbreite;
				BerechneBypass(tauscher, konstantenFL, konstantenAL, environmentMode);
			}
			BerechneBypassAnströmGeschwindigkeitUndDruckverlust(tauscher);
		}

		/// <summary>
		/// Bypass face velocity = flow per second / ((edge − 0.05 m) × net bypass width). The loss
		/// is 1.35 × ρ/2 × v². Example: 1 m³/s, edge 0.6 m and net width 300 mm give 6.06 m/s and
		/// about 29.8 Pa at 1.2 kg/m³.
		/// </summary>
		private static void BerechneBypassAnströmGeschwindigkeitUndDruckverlust(HE tauscher)
		{
			if (!tauscher.MitBypass)
			{
				tauscher.BypassAnströmGeschwindigkeit = 0;
				return;
			}
			var kantl = tauscher.kantl / 1000d;
			var bypassRahmenAbzug = HoleBypassRahmenAbzug(tauscher);
			var bypassbreite = tauscher.Bypassbreite - bypassRahmenAbzug;
			double bypasshoehe;
			double druckverlustBypass;
			if (tauscher.BypassInFortluft)
			{
				bypasshoehe = (tauscher.GeschwindigkeitFortluftFürBerechnung()) / ((kantl - 0.05) * (bypassbreite / 1000.0));
				druckverlustBypass = 1.35 * tauscher.rhoEAIn / 2 * bypasshoehe * bypasshoehe;
			}
			else
			{
				bypasshoehe = (tauscher.GeschwindigkeitAussenluftFürBerechnung()) / ((kantl - 0.05) * (bypassbreite / 1000.0));
				druckverlustBypass = 1.35 * tauscher.rhoSAIn / 2 * bypasshoehe * bypasshoehe;
			}
			tauscher.BypassAnströmGeschwindigkeit = bypasshoehe;
			tauscher.BypassDruckverlust = druckverlustBypass;
		}

		/// <summary>
		/// Bisects the bypass width until the core loss on the bypassed side is within 1 % of the
		/// bypass loss. A core loss that is too small widens the bypass toward maxi, and a loss
		/// that is too large narrows it toward mini. More than 30 rounds throw BypassNichtMöglich.
		/// The frame deduction is added back, the width rounded and validated, and the result
		/// subtracted from the active width. v1, v2 and the loss fields are overwritten along the
		/// way.
		/// </summary>
		private static void BerechneBypass(HE tauscher, PWTTypKonstanten konstantenFL, PWTTypKonstanten konstantenAL, EnvironmentMode environmentMode)
		{
			var bypassRahmenAbzug = HoleBypassRahmenAbzug(tauscher);
			var b = StartbreiteBypass(tauscher);
			var aktiveBreite = tauscher.AktiveBreite;
			var d = aktiveBreite - b - bypassRahmenAbzug;
			double v3;
			var kantl = tauscher.kantl / 1000d;
			var erg = true;
			var r = 0;
			var mini = 0d;
			var maxi = aktiveBreite - bypassRahmenAbzug;
			while (erg)
			{
				r++;
				double bypasshoehe;
				double druckverlustBypass;
				if (tauscher.BypassInFortluft)
				{
					bypasshoehe = (tauscher.GeschwindigkeitFortluftFürBerechnung()) / ((kantl - 0.05) * (b / 1000.0));
					druckverlustBypass = 1.35 * tauscher.rhoEAIn / 2 * bypasshoehe * bypasshoehe;
				}
				else
				{
					bypasshoehe = (tauscher.GeschwindigkeitAussenluftFürBerechnung()) / ((kantl - 0.05) * (b / 1000.0));
					druckverlustBypass = 1.35 * tauscher.rhoSAIn / 2 * bypasshoehe * bypasshoehe;
				}
				v3 = d / 1000.0 / (tauscher.PlattenabstandS1 + tauscher.PlattenabstandS2);
				tauscher.v1 = (tauscher.GeschwindigkeitFortluftFürBerechnung()) / (v3 * tauscher.PlattenabstandS1 * kantl);
				tauscher.v2 = (tauscher.GeschwindigkeitAussenluftFürBerechnung()) / (v3 * tauscher.PlattenabstandS2 * kantl);
				tauscher.DruckverlustAbluft = BerechneTauscherDruckverlust(konstantenFL.aP, konstantenFL.eP, tauscher.rhoEAIn, tauscher.v1, kantl, tauscher.IstVapoblocKombi(), environmentMode, HoleVapoblocTypOderNull(tauscher));
				tauscher.DruckverlustAussenluft = BerechneTauscherDruckverlust(konstantenAL.aP, konstantenAL.eP, tauscher.rhoSAIn, tauscher.v2, kantl, tauscher.IstVapoblocKombi(), environmentMode, HoleVapoblocTypOderNull(tauscher));
				double testDruck;
				if (tauscher.BypassInFortluft)
				{
					testDruck = tauscher.DruckverlustAbluft;
					erg = Math.Abs(((tauscher.DruckverlustAbluft - druckverlustBypass) / druckverlustBypass)) >= 0.01;
				}
				else
				{
					testDruck = tauscher.DruckverlustAussenluft;
					erg = Math.Abs(((tauscher.DruckverlustAussenluft - druckverlustBypass) / druckverlustBypass)) >= 0.01;
				}
				if (testDruck < druckverlustBypass)
				{
					mini = b;
					b += (maxi - b) / 2.0;
				}
				else
				{
					maxi = b;
					b -= (b - mini) / 2.0;
				}
				d = aktiveBreite - b - bypassRahmenAbzug;
				if (r > 30)
				{
					throw new WinpolyException(WinpolyExceptionType.BypassNichtMöglich);
				}
			}
			tauscher.Bypassbreite = Math.Round(b + bypassRahmenAbzug, 0);
			ValidiereBypassbreite(tauscher);
			tauscher.AktiveBreite = aktiveBreite - tauscher.Bypassbreite;
		}

		/// <summary>
		/// Frame width lost inside the bypass: 25 without a flap and 40 with one. It is 0 for
		/// plastic blocks or without a bypass.
		/// </summary>
		private static double HoleBypassRahmenAbzug(HE tauscher)
		{
			var bypassRahmenAbzug = 0d;
			if (!PlattentauscherTypen.IstKunststoffBlock(tauscher.Blockmaterial) && tauscher.MitBypass)
			{
				if (tauscher.BypassOhneKlappe)
				{
					bypassRahmenAbzug = 25.0;
				}
				else
				{
					bypassRahmenAbzug = 40.0;
				}
			}
			return bypassRahmenAbzug;
		}

		/// <summary>
		/// Outlet states from the recovery ratios. When heating, the supply outlet is t21 + ratio ×
		/// (t11 − t21), with the wet ratio unless IstVapoblocProdukt, and its humidity is capped at
		/// saturation. The exhaust outlet follows from the enthalpy balance Enth12 = Enth11 −
		/// ΔEnth_supply/h. If the exhaust does not saturate, the dry ratio applies to both, so a
		/// differing rueckw2 is set equal and the method runs once more. Cooling mirrors this with
		/// the sides swapped. Example: t11 22, t21 −5, rueckw1 0.7 gives a dry supply outlet of
		/// 13.9 °C.
		/// </summary>
		private static void BerechneAustrittsWerte(HE tauscher, EnvironmentMode mode, bool rfzNichtBerechnen = false)
		{
			var kuehlgeraet = IstKühlgerät(tauscher);
			if (!rfzNichtBerechnen)
			{
				BerechneRückfeuchtzahl(tauscher, mode);
			}
			if (!kuehlgeraet)
			{
				tauscher.t22Trocken = (tauscher.t11 - tauscher.t21) * tauscher.rueckw1 + tauscher.t21;
				if (!tauscher.IstVapoblocProdukt)
				{
					tauscher.t22 = (tauscher.t11 - tauscher.t21) * tauscher.rueckw2 + tauscher.t21;
				}
				else
				{
					tauscher.t22 = tauscher.t22Trocken;
				}
				var gerechneteFeuchte21 = HoleGerechneteFeuchte21(tauscher);
				var maxTemperatureFeuchte22 = tauscher.HX.FeuchteBerechnenAusTempUndRLF(tauscher.t22, 100.0);
				tauscher.Feuchte22 = Math.Max(0, Math.Min(gerechneteFeuchte21, maxTemperatureFeuchte22));
				tauscher.Enth22 = tauscher.HX.EnthalpieAusTempUndFeuchte(tauscher.t22, tauscher.Feuchte22);
				// Saturated outlet air gets 100 % RH, and the moisture ratio is recomputed from
				// the capped humidity.
				if (tauscher.Feuchte22 == maxTemperatureFeuchte22 && tauscher.Feuchte22 != 0)
				{
					tauscher.RLF22 = 100;
					tauscher.RFZ = Math.Abs((tauscher.Feuchte21 - tauscher.Feuchte22) / (tauscher.Feuchte21 - tauscher.Feuchte11));
				}
				else
				{
					tauscher.RLF22 = tauscher.HX.RLFAusTempUndFeuchte(tauscher.t22, tauscher.Feuchte22);
				}

				// Feuchte-Berechnung
				var gerechneteFeuchte11 = HoleGerechneteFeuchte11(tauscher);
				var dh = (tauscher.Enth22 - tauscher.Enth21) / tauscher.h;
				tauscher.Enth12 = tauscher.Enth11 - dh;
				// Exhaust above 100 °C is treated as dry, with the temperature taken directly from
				// the dry ratio.
				if (tauscher.t11 > 100)
				{
					tauscher.RLF12 = 0;
					tauscher.t12 = (tauscher.t21 - tauscher.t11) / tauscher.h * tauscher.rueckw1 + tauscher.t11;
					tauscher.Feuchte12 = 0;
				}
				else
				{
					var temperature12 = (tauscher.t21 - tauscher.t11) / tauscher.h * tauscher.rueckw1 + tauscher.t11;
					var maxFeuchte12 = tauscher.HX.FeuchteBerechnenAusTempUndRLF(temperature12, 100.0);
					var cond12 = maxFeuchte12 > gerechneteFeuchte11;
					if (cond12)
					{
						tauscher.RLF12 = tauscher.HX.RLFBerechnenAusEnthalpieUndFeuchte(tauscher.Enth12, gerechneteFeuchte11);
						if (Math.Abs(tauscher.rueckw1 - tauscher.rueckw2) > 0.0001)
						{
							tauscher.rueckw2 = tauscher.rueckw1;
							BerechneAustrittsWerte(tauscher, mode, rfzNichtBerechnen);
							return;
						}
						tauscher.t12 = temperature12;
						tauscher.Feuchte12 = gerechneteFeuchte11;
					}
					else
					{
						tauscher.RLF12 = 100;
						tauscher.t12 = tauscher.HX.TemperaturBerechnenAusEnthalpieUndRLF(tauscher.Enth12, tauscher.RLF12);
						tauscher.Feuchte12 = tauscher.HX.FeuchteBerechnenAusTempUndRLF(tauscher.t12, tauscher.RLF12);
					}
				}
			}
			else
			{
				tauscher.t12 = (tauscher.t21 - tauscher.t11) * tauscher.rueckw1 + tauscher.t11;
				if (!tauscher.IstVapoblocProdukt)
				{
					tauscher.t12 = (tauscher.t21 - tauscher.t11) * tauscher.rueckw2 + tauscher.t11;
				}
				var gerechneteFeuchte11 = HoleGerechneteFeuchte11(tauscher);
				var maxFeuchte12 = tauscher.HX.FeuchteBerechnenAusTempUndRLF(tauscher.t12, 100.0);
				tauscher.Feuchte12 = Math.Max(0, Math.Min(gerechneteFeuchte11, maxFeuchte12));
				if (tauscher.Feuchte12 == maxFeuchte12 && tauscher.Feuchte12 != 0)
				{
					tauscher.RLF12 = 100;
					tauscher.RFZ = Math.Abs((tauscher.Feuchte11 - tauscher.Feuchte12) / (tauscher.Feuchte21 - tauscher.Feuchte11));
				}
				else
				{
					tauscher.RLF12 = tauscher.HX.RLFAusTempUndFeuchte(tauscher.t12, tauscher.Feuchte12);
				}
				tauscher.Enth12 = tauscher.HX.EnthalpieAusTempUndFeuchte(tauscher.t12, tauscher.Feuchte12);

				// Feuchte-Berechnung
				var gerechneteFeuchte21 = HoleGerechneteFeuchte21(tauscher);
				var dh = (tauscher.Enth12 - tauscher.Enth11) / tauscher.h;
				tauscher.Enth22 = tauscher.Enth21 - dh;
				tauscher.t22Trocken = (tauscher.t11 - tauscher.t21) / tauscher.h * tauscher.rueckw1 + tauscher.t21;
				if (tauscher.t21 > 100)
				{
					tauscher.RLF22 = 0;
					tauscher.t22 = (tauscher.t11 - tauscher.t21) / tauscher.h * tauscher.rueckw2 + tauscher.t21;
					tauscher.Feuchte22 = 0;
				}
				else
				{
					var temperature22 = (tauscher.t11 - tauscher.t21) / tauscher.h * tauscher.rueckw1 + tauscher.t21;
					var maxFeuchte22 = tauscher.HX.FeuchteBerechnenAusTempUndRLF(temperature22, 100.0);
					var cond22 = maxFeuchte22 > gerechneteFeuchte21;
					if (cond22)
					{
						if (Math.Abs(tauscher.rueckw1 - tauscher.rueckw2) > 0.0001)
						{
							tauscher.rueckw2 = tauscher.rueckw1;
							BerechneAustrittsWerte(tauscher, mode, rfzNichtBerechnen);
							return;
						}
						tauscher.RLF22 = tauscher.HX.RLFBerechnenAusEnthalpieUndFeuchte(tauscher.Enth22, gerechneteFeuchte21);
						tauscher.t22 = (tauscher.t11 - tauscher.t21) / tauscher.h * tauscher.rueckw1 + tauscher.t21;
						tauscher.Feuchte22 = gerechneteFeuchte21;
					}
					else
					{
						tauscher.RLF22 = 100;
						tauscher.t22 = tauscher.HX.TemperaturBerechnenAusEnthalpieUndRLF(tauscher.Enth22, tauscher.RLF22);
						tauscher.Feuchte22 = tauscher.HX.FeuchteBerechnenAusTempUndRLF(tauscher.t22, tauscher.RLF22);
					}
				}
			}
			if (tauscher.IstVapoblocProdukt)
			{
				// With equal inlet humidities no moisture ratio is defined, so RFZ becomes NaN;
				// HoleGerechneteFeuchte21 then keeps the inlet humidity.
				if (tauscher.Feuchte11 == tauscher.Feuchte21)
				{
					tauscher.RFZ = double.NaN;
				}
			}
			// Rückwärmzahl Außenluft
			BerechneRWZAussenluft(tauscher);
			BerechneRFZAussenluft(tauscher);
			tauscher.FeuchtTemperatur12 = tauscher.HX.FeuchtTemperaturBeiTrockenTemperaturUndAbsoluterFeuchte(tauscher.t12, tauscher.Feuchte12);
			tauscher.FeuchtTemperatur22 = tauscher.HX.FeuchtTemperaturBeiTrockenTemperaturUndAbsoluterFeuchte(tauscher.t22, tauscher.Feuchte22);
		}

		/// <summary>
		/// Supply-side temperature ratios in percent, wet and dry; for example, outlet 13.9, inlet
		/// −5 and exhaust 22 give 70 %.
		/// </summary>
		private static void BerechneRWZAussenluft(HE tauscher)
		{
			tauscher.RWZ_AUL_Feucht = (tauscher.t22 - tauscher.t21) / (tauscher.t11 - tauscher.t21) * 100;
			tauscher.RWZ_AUL_Trocken = (tauscher.t22Trocken - tauscher.t21) / (tauscher.t11 - tauscher.t21) * 100;
		}

		/// <summary>
		/// Moisture ratio of the supply side in percent, computed only for IstVapoblocProdukt.
		/// </summary>
		private static void BerechneRFZAussenluft(HE tauscher)
		{
			if (tauscher.IstVapoblocProdukt)
			{
				tauscher.RFZ_AUL = (tauscher.Feuchte22 - tauscher.Feuchte21) / (tauscher.Feuchte11 - tauscher.Feuchte21) * 100;
			}
		}

		/// <summary>
		/// Only IstVapoblocProdukt exchangers have a moisture ratio. It is looked up from both air
		/// streams, the exhaust spacing type, the mapped edge type and the active width.
		/// </summary>
		private static void BerechneRückfeuchtzahl(HE tauscher, EnvironmentMode environmentMode)
		{
			if (tauscher.IstVapoblocProdukt)
			{
				var kantenlaengeTyp = VapoblocTypen.HoleKantenlängeTypFürBerechnung(tauscher.KantenLängeTyp);
				var oluft = new VapoblocFeuchteKonstanten.VapoblocLuftstrom(tauscher.MasseAussenluftFürBerechnung(), tauscher.RLF21, tauscher.t21, tauscher.Level);
				var fluft = new VapoblocFeuchteKonstanten.VapoblocLuftstrom(tauscher.MasseFortluftFürBerechnung(), tauscher.RLF11, tauscher.t11, tauscher.Level);
				var plattenabstandTyp = tauscher.AbluftAbstandTyp;

				tauscher.RFZ = VapoblocFeuchteKonstanten.BerechneRückfeuchtzahl(plattenabstandTyp, kantenlaengeTyp, tauscher.AktiveBreite, oluft, fluft, environmentMode);
			}
		}

		/// <summary>
		/// For IstVapoblocProdukt the exhaust humidity after moisture transfer is Feuchte11 − RFZ ×
		/// (Feuchte11 − Feuchte21)/h, with h replaced by 1 when cooling. Other exchangers keep
		/// Feuchte11.
		/// </summary>
		private static double HoleGerechneteFeuchte11(HE tauscher)
		{
			if (tauscher.IstVapoblocProdukt)
			{
				var h = IstKühlgerät(tauscher) ? 1.0 : tauscher.h;
				var dampfkoeff2 = (tauscher.Feuchte11 - tauscher.Feuchte21) / h;
				var newFeuchte11 = tauscher.Feuchte11 - dampfkoeff2 * tauscher.RFZ;
				return newFeuchte11;
			}
			return tauscher.Feuchte11;
		}

		/// <summary>
		/// Mirror of the exhaust case: the supply humidity rises by RFZ × the humidity difference
		/// (divided by h only when cooling). A NaN RFZ keeps Feuchte21.
		/// </summary>
		private static double HoleGerechneteFeuchte21(HE tauscher)
		{
			if (tauscher.IstVapoblocProdukt)
			{
				var h = IstKühlgerät(tauscher) ? tauscher.h : 1.0;
				var dampfkoeff = (tauscher.Feuchte11 - tauscher.Feuchte21) / h;
				if (!double.IsNaN(tauscher.RFZ))
				{
					var newFeuchte21 = tauscher.Feuchte21 + dampfkoeff * tauscher.RFZ;
					return newFeuchte21;
				}
				return tauscher.Feuchte21;
			}
			return tauscher.Feuchte21;
		}

		/// <summary>
		/// Cooling mode means the exhaust inlet is colder than the outdoor inlet. This decides
		/// which side is treated as warm in every rate calculation.
		/// </summary>
		public static bool IstKühlgerät(HE tauscher)
		{
			return tauscher.t11 < tauscher.t21;
		}

		/// <summary>
		/// Channel velocities: flow per second / (active width share of the side × edge length).
		/// Example: width 1000, S1 = S2 = 3, edge 0.6 m and 0.6 m³/s give 0.6/(0.5 × 0.6) = 2 m/s.
		/// </summary>
		private static bool BerechneSpaltgeschwindigkeit(HE tauscher, EnvironmentMode environmentMode, bool throwException)
		{
			var act3 = (tauscher.AktiveBreite / 1000.0) / (tauscher.PlattenabstandS1 + tauscher.PlattenabstandS2);
			tauscher.v1 = (tauscher.GeschwindigkeitFortluftFürBerechnung()) / (act3 * tauscher.PlattenabstandS1 * (tauscher.kantl / 1000.0));
			tauscher.v2 = (tauscher.GeschwindigkeitAussenluftFürBerechnung()) / (act3 * tauscher.PlattenabstandS2 * (tauscher.kantl / 1000.0));
			return TestSpaltgeschwindikeit(tauscher, environmentMode, throwException);
		}

		/// <summary>
		/// Face velocities over the full active width × edge, without dividing by the channel
		/// share.
		/// </summary>
		public static void BerechneAnströmgeschwindigkeiten(HE tauscher, out double anström1, out double anström2)
		{
			var aktiveBreite = tauscher.AktiveBreite / 1000.0;
			var kantl = tauscher.kantl / 1000d;
			var anströmFläche = aktiveBreite * kantl;
			anström1 = (tauscher.GeschwindigkeitFortluftFürBerechnung()) / anströmFläche;
			anström2 = (tauscher.GeschwindigkeitAussenluftFürBerechnung()) / anströmFläche;
		}

		/// <summary>
		/// Computes the dry recovery p. The transfer coefficient k is the smaller of the two sides'
		/// velocity correlations. The heating area is (2000·v3 − 1) × edge², with v3 =
		/// width/1000/(S1+S2); for example, 1000/6 mm with a 0.6 m edge gives 332.3 × 0.36 ≈ 119.6
		/// m². h is the mass-flow ratio of the warm side over the other side. ka = k·A/(ṁ·1004),
		/// and p = 1 − x0_fkt(h·ka, ka)·e^(−ka−h·ka)/(h·ka). p is scaled by the side constant m and
		/// capped at 0.972.
		/// </summary>
		private static void BerechneTheoretischeWirkungsgrade(HE tauscher, PWTTypKonstanten konstantenFL, PWTTypKonstanten konstantenAL)
		{
			var v3 = tauscher.AktiveBreite / 1000.0 / (tauscher.PlattenabstandS1 + tauscher.PlattenabstandS2);
			var k1 = konstantenFL.aK * Math.Pow(tauscher.v1, konstantenFL.eK) + konstantenFL.bK * tauscher.v1 + konstantenFL.cK;
			var k2 = konstantenAL.aK * Math.Pow(tauscher.v2, konstantenAL.eK) + konstantenAL.bK * tauscher.v2 + konstantenAL.cK;
			double k;
			if (k1 <= k2)
			{
				k = k1;
			}
			else
			{
				k = k2;
			}
			tauscher.heizfl = ((2000 * v3) - 1) * (tauscher.kanteFOL / 1000.0) * (tauscher.kanteFOL / 1000.0);
			tauscher.oberfl = tauscher.heizfl * 2.4;
			if (IstKühlgerät(tauscher))
			{
				tauscher.h = tauscher.MasseAussenluftFürBerechnung() / tauscher.MasseFortluftFürBerechnung();
			}
			else
			{
				tauscher.h = tauscher.MasseFortluftFürBerechnung() / tauscher.MasseAussenluftFürBerechnung();
			}

			double massenstrom;
			if (IstKühlgerät(tauscher))
			{
				massenstrom = tauscher.MasseAussenluftFürBerechnung();
			}
			else
			{
				massenstrom = tauscher.MasseFortluftFürBerechnung();
			}

			var ka = k * tauscher.heizfl / ((massenstrom) * 1004);
			var x = tauscher.h * ka;
			tauscher.p = 1 - (x0_fkt(x, ka) * Math.Exp(-ka - x) / x);
			if (IstKühlgerät(tauscher))
			{
				tauscher.p = tauscher.p * konstantenAL.m;
			}
			else
			{
				tauscher.p = tauscher.p * konstantenFL.m;
			}

			if (tauscher.p > 0.972)
			{
				tauscher.p = 0.972;
			}

			// The wet factor uses the constants of the side opposite to the one whose m scaled p.
			if (IstKühlgerät(tauscher))
			{
				tauscher.p1 = Rueckw1UndRueckw2Berechnen(tauscher, konstantenFL);
			}
			else
			{
				tauscher.p1 = Rueckw1UndRueckw2Berechnen(tauscher, konstantenAL);
			}
		}

		/// <summary>
		/// Series form of P for ratio R and NTU: 1/(R·NTU) times the sum over i &lt; 100 of the
		/// product of the two truncated exponential remainders.
		/// </summary>
		internal static double BerechneP(double R, double NTU)
		{
			var P = 0d;
			for (var i = 0; i < 100; i++)
			{
				var summe1 = 0d;
				var summe2 = 0d;
				var faktor3 = 1d;
				for (var j = 0; j <= i; j++)
				{
					if (j > 0)
					{
						faktor3 *= j;
					}
					summe1 += (1 / faktor3) * Math.Pow(NTU, j);
					summe2 += (1 / faktor3) * Math.Pow(R * NTU, j);
				}
				var product = ((1 - (Math.Exp(-NTU) * summe1)) * (1 - (Math.Exp(-(R * NTU)) * summe2)));
				P += product;
			}
			return (1 / (R * NTU)) * P;
		}

		/// <summary>
		/// Two series of the same form as x0_fkt with the roles of ntu1 and ntu2 swapped, giving p1
		/// and p2 for each side. The inner loops stop below 100 terms or at the 1/10000 threshold.
		/// </summary>
		private static void BerechneP_GD(double ntu1, double ntu2, out double p1, out double p2)
		{
			var summe1 = 0d;
			var fakultät1 = 1d;
			for (var count = 0; count <= 100; count++)
			{
				var teilsumme = 0d;
				if (count > 0)
				{
					fakultät1 *= count;
				}
				var faktor = fakultät1;
				for (var loopcount = count + 1; loopcount < 100; loopcount++)
				{
					faktor *= loopcount;
					var wert = Math.Pow(ntu2, loopcount) * (loopcount - count) / faktor;
					teilsumme += wert;
					if (wert <= teilsumme / 10000)
					{
						break;
					}
				}
				double summand;
				if (count > 0)
				{
					summand = teilsumme * Math.Pow(ntu1, count) / fakultät1;
				}
				else
				{
					summand = teilsumme * Math.Pow(ntu1, count);
				}
				summe1 += summand;
				if (summand <= summe1 / 10000)
				{
					break;
				}
			}
			p1 = 1 - summe1 * Math.Exp(-ntu1 - ntu2) / ntu2;

			var summe2 = 0d;
			var fakultät2 = 1d;
			for (var count = 0; count <= 100; count++)
			{
				var teilsumme = 0d;
				if (count > 0)
				{
					fakultät2 *= count;
				}
				var faktor = fakultät2;
				for (var loopcount = count + 1; loopcount < 100; loopcount++)
				{
					faktor *= loopcount;
					var wert = Math.Pow(ntu1, loopcount) * (loopcount - count) / faktor;
					teilsumme += wert;
					if (wert <= teilsumme / 10000)
					{
						break;
					}
				}
				double summand;
				if (count > 0)
				{
					summand = teilsumme * Math.Pow(ntu2, count) / fakultät2;
				}
				else
				{
					summand = teilsumme * Math.Pow(ntu2, count);
				}
				summe2 += summand;
				if (summand <= summe2 / 10000)
				{
					break;
				}
			}
			p2 = 1 - summe2 * Math.Exp(-ntu2 - ntu1) / ntu1;
		}

		/// <summary>
		/// Total effectiveness comes from both inlet and outlet states. The standard-condition
		/// efficiency runs on a clone. Sensible effectiveness, dry and wet, comes from the supply
		/// temperature ratios, and latent effectiveness from the moisture ratio for
		/// IstVapoblocBlock. All are capped at 0.963.
		/// </summary>
		private static void BerechneEffizienzUndEffektivitäten(HE tauscher, EnvironmentMode environmentMode)
		{
			tauscher.TotalEffektivität = UIUtilities.BerechneTotalEffektivität(
				tauscher.MasseFortluft, tauscher.t11, tauscher.Feuchte11, tauscher.t12, tauscher.Feuchte12,
				tauscher.MasseAussenluft, tauscher.t21, tauscher.Feuchte21, tauscher.t22, tauscher.Feuchte22);
			BerechneEffizienzMitStandardGrössen(tauscher, environmentMode);

			tauscher.SensibleEffektivitätTrocken = UIUtilities.BerechneSensibleEffektivität(tauscher.MasseFortluftFürBerechnung(),
				tauscher.MasseAussenluftFürBerechnung(),
				tauscher.RWZ_AUL_Trocken / 100);
			tauscher.SensibleEffektivitätFeucht = UIUtilities.BerechneSensibleEffektivität(tauscher.MasseFortluftFürBerechnung(),
				tauscher.MasseAussenluftFürBerechnung(),
				tauscher.RWZ_AUL_Feucht / 100);
			if (tauscher.SensibleEffektivitätTrocken > m_MaxRückWärmezahl)
			{
				tauscher.SensibleEffektivitätTrocken = m_MaxRückWärmezahl;
			}
			if (tauscher.SensibleEffektivitätFeucht > m_MaxRückWärmezahl)
			{
				tauscher.SensibleEffektivitätFeucht = m_MaxRückWärmezahl;
			}
			if (PlattentauscherTypen.IstVapoblocBlock(tauscher.Blockmaterial))
			{
				tauscher.LatenteEffektivität = UIUtilities.BerechneSensibleEffektivität(tauscher.MasseFortluftFürBerechnung(),
				tauscher.MasseAussenluftFürBerechnung(),
				tauscher.RFZ_AUL / 100);
				if (tauscher.LatenteEffektivität > m_MaxRückWärmezahl)
				{
					tauscher.LatenteEffektivität = m_MaxRückWärmezahl;
				}
			}
		}

		/// <summary>
		/// Builds symmetric spacing types from HoleAbstände; for example, 5 gives "0505". These are
		/// the only types the pre-calculation pass tries.
		/// </summary>
		private static List<string> HoleGrundtypen(HE tauscher)
		{
			var haeufigkeiten = PlattentauscherUtilities.HoleAbstände(tauscher);
			var kl_werte = new List<string>();
			foreach (var häufigkeit in haeufigkeiten)
			{
				var abstand = häufigkeit.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0');
				kl_werte.Add(abstand + abstand);
			}
			return kl_werte;
		}

		/// <summary>
		/// The minimum width is rounded up and the maximum down, so the stored range lies inside
		/// the computed one.
		/// </summary>
		private static void BerechneMinMaxBreiteFürSoftcool(HE tauscher, double minAktiveBreite, double maxAktiveBreite, EnvironmentMode environmentMode)
		{
			tauscher.MinSoftcoolBreite = Math.Ceiling(BerechneSoftcoolBreiteVonAktiverBreite(tauscher, minAktiveBreite, environmentMode));
			tauscher.MaxSoftcoolBreite = Math.Floor(BerechneSoftcoolBreiteVonAktiverBreite(tauscher, maxAktiveBreite, environmentMode));
			tauscher.IstMinMaxSoftcoolBreiteBerechnet = true;
		}

		/// <summary>
		/// Estimates the overall Width for a given active width: active + 2·flange + 2·flange per
		/// partition wall + bypass, clamped to 150..8000. Walls are floor(active / unsplit limit),
		/// counted per half and doubled for a middle bypass. Example: active 2500, flange 25, edge
		/// 8 with limit 2050 and no bypass gives 2500 + 50 + 50 = 2600.
		/// </summary>
		private static double BerechneSoftcoolBreiteVonAktiverBreite(HE tauscher, double aktiveBreite, EnvironmentMode environmentMode)
		{
			// Annahme: Die Breite ist nur von der Anzahl der Teilung und vom Bypass abhängig.
			var kBreite = 2 * tauscher.FlanschBreite;
			var maxAktiveBreiteOhneTeilung = BerechneMaximaleAktiveBreiteOhneTeilungFürStandardTauscher(tauscher, tauscher.KantenLängeTyp * 100.0);
			int anzTeilungWaende;
			if (tauscher.MitBypass && tauscher.BypassMitte)
			{
				anzTeilungWaende = (int)Math.Floor(aktiveBreite / 2.0 / maxAktiveBreiteOhneTeilung) * 2;
			}
			else
			{
				anzTeilungWaende = (int)Math.Floor(aktiveBreite / maxAktiveBreiteOhneTeilung);
			}
			var bypassBreite = BerechneBypassBeiAktiverBreite(tauscher, aktiveBreite, environmentMode);
			var gesamtBreite = aktiveBreite + kBreite + kBreite * anzTeilungWaende + bypassBreite;
			return Math.Min(Math.Max(150, gesamtBreite), 8000);
		}

		/// <summary>
		/// Bypass width needed for a given active width. A fixed length is returned as entered.
		/// Otherwise the core loss at that width is inverted through the bypass loss formula, v =
		/// √(Δp/(1.35·ρ/2)), and width = flow / (v × (edge/10 − 0.05)) × 1000. The result is at
		/// least the rule minimum.
		/// </summary>
		private static double BerechneBypassBeiAktiverBreite(HE tauscher, double aktiveBreite, EnvironmentMode environmentMode)
		{
			if (!tauscher.MitBypass)
			{
				return 0;
			}
			if (tauscher.BypasslängeErfasst)
			{
				return tauscher.ErfassteBypasslänge;
			}

			var v3 = aktiveBreite / 1000.0 / (tauscher.PlattenabstandS1 + tauscher.PlattenabstandS2);
			var kantl = tauscher.KantenLängeTyp / 10d;

			var kantenlaengeTyp = tauscher.KantenLängeTyp;
			if (tauscher.UnterTyp == PlattentauscherTypen.PlattentauscherUnterTyp.Vapobloc)
			{
				kantenlaengeTyp = VapoblocTypen.HoleKantenlängeTypFürBerechnung(kantenlaengeTyp);
			}

			var typ = tauscher.Evbetotyp;
			PWTTypKonstanten konstantenFL, konstantenAL;
			HoleKonstanten(typ, tauscher, out konstantenFL, out konstantenAL);

			double strgroesBy;
			double v1BP;
			double p1BP;
			double v2BP;
			if (tauscher.BypassInFortluft)
			{
				var vv1BP = tauscher.GeschwindigkeitFortluftFürBerechnung() / (v3 * tauscher.PlattenabstandS1 * kantl);
				p1BP = BerechneTauscherDruckverlust(konstantenFL.aP, konstantenFL.eP, tauscher.rhoEAIn, vv1BP, kantl, tauscher.IstVapoblocKombi(), environmentMode, HoleVapoblocTypOderNull(tauscher));
				v1BP = tauscher.GeschwindigkeitFortluftFürBerechnung();
				v2BP = tauscher.rhoEAIn;
			}
			else
			{
				var vv2BP = tauscher.GeschwindigkeitAussenluftFürBerechnung() / (v3 * tauscher.PlattenabstandS2 * kantl);
				p1BP = BerechneTauscherDruckverlust(konstantenAL.aP, konstantenAL.eP, tauscher.rhoSAIn, vv2BP, kantl, tauscher.IstVapoblocKombi(), environmentMode, HoleVapoblocTypOderNull(tauscher));
				v1BP = tauscher.GeschwindigkeitAussenluftFürBerechnung();
				v2BP = tauscher.rhoSAIn;
			}
			strgroesBy = v1BP / (Math.Sqrt(p1BP / (1.35 * v2BP / 2d)) * ((kantenlaengeTyp / 10d) - 0.05)) * 1000.0;

			return Math.Max(HoleMinBypassBreite(!tauscher.BypassOhneKlappe, tauscher.BypassMitte,
				tauscher.Blockmaterial, BypassTypen.BypasslängeTyp.Berechnet), strgroesBy);
		}

		/// <summary>
		/// Largest active width without a partition: edge × 3.5 from 600 mm, otherwise edge × 5. It
		/// is limited to 2050, 1800 for stainless blocks and 2300 for flange types. Example: 400 mm
		/// gives 2000, and 1000 mm gives 2050.
		/// </summary>
		private static int BerechneMaximaleAktiveBreiteOhneTeilungFürStandardTauscher(HE tauscher, double kantenlänge_mm)
		{
			var maximaleAktiveBreite = 2050;
			if (tauscher.Blockmaterial == PlattentauscherTypen.Blockmaterial.Edelstahl)
			{
				maximaleAktiveBreite = 1800;
			}
			if (tauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Anflanschtyp)
			{
				maximaleAktiveBreite = 2300;
			}
			if (kantenlänge_mm >= 600)
			{
				return (int)Math.Min(kantenlänge_mm * 3.5, maximaleAktiveBreite);
			}
			return (int)Math.Min(kantenlänge_mm * 5.0, maximaleAktiveBreite);
		}

		/// <summary>
		/// Caps both recovery ratios at min(0.963, 0.963·h); for example, h 0.8 gives 0.7704. Both
		/// branches apply the same cap.
		/// </summary>
		private static void Rueckw1UndRueckw2Limitieren(HE tauscher)
		{
			if (!IstKühlgerät(tauscher))
			{
				// Feuchtberechnung
				var rueckw1Limit = m_MaxRückWärmezahl * tauscher.h;
				var rueckw1Limit2 = Math.Min(m_MaxRückWärmezahl, rueckw1Limit);
				if (tauscher.rueckw1 > rueckw1Limit2)
				{
					tauscher.rueckw1 = rueckw1Limit2;
				}
				if (tauscher.rueckw2 > rueckw1Limit2)
				{
					tauscher.rueckw2 = rueckw1Limit2;
				}
			}
			else
			{
				var rueckw1Limit = Math.Min(m_MaxRückWärmezahl, m_MaxRückWärmezahl * tauscher.h);
				if (tauscher.rueckw1 > rueckw1Limit)
				{
					tauscher.rueckw1 = rueckw1Limit;
				}
				if (tauscher.rueckw2 > rueckw1Limit)
				{
					tauscher.rueckw2 = rueckw1Limit;
				}
			}
		}

		/// <summary>
		/// Freezing limit: only when the outdoor inlet is at or below 0 °C, condensate forms, and
		/// the exchanger is heating. IstVapoblocProdukt uses a humidity-dependent table, all others
		/// −7.1. Otherwise the result is null.
		/// </summary>
		private static double? BerechneEinfriergrenze(HE tauscher)
		{
			var isFrostGefahr = tauscher.t21 <= 0 && tauscher.Kondensatmenge > 0;
			if (!isFrostGefahr)
			{
				return null;
			}
			var isEinfriergefahrGefährlich = !IstKühlgerät(tauscher);
			if (!isEinfriergefahrGefährlich)
			{
				return null;
			}

			if (tauscher.IstVapoblocProdukt)
			{
				return VapoblocEinfriergrenzen.BerechneEinfriergrenze(tauscher.Feuchte11);
			}
			return -7.1;
		}

		/// <summary>
		/// Standard losses on both sides must lie within the mode limits. A missing bound is not
		/// checked; in AHRI mode, for example, 320 Pa exceeds the 300 maximum.
		/// </summary>
		private static bool PrüfeMinMaxStandardDruckverlust(EnvironmentMode environmentMode, HE tauscher, bool throwException = true)
		{
			HoleMinMaxStandardDruckverlust(environmentMode, out var minDruckverlust, out var maxDruckverlust);
			if (minDruckverlust.HasValue && ((tauscher.StandardDruckverlustAussenluft < minDruckverlust.Value) || (tauscher.StandardDruckverlustAbluft < minDruckverlust.Value)))
			{
				if (!throwException)
				{
					return false;
				}
				throw new WinpolyException(WinpolyExceptionType.DruckverlustZuKlein);
			}
			if (maxDruckverlust.HasValue && ((tauscher.StandardDruckverlustAussenluft > maxDruckverlust.Value) || (tauscher.StandardDruckverlustAbluft > maxDruckverlust.Value)))
			{
				if (!throwException)
				{
					return false;
				}
				throw new WinpolyException(WinpolyExceptionType.DruckverlustZuGross);
			}
			return true;
		}

		/// <summary>
		/// Outdoor-to-exhaust mass ratio check. Only AHRI mode limits it to 0.8..1.25, so 1.3 fails
		/// there and passes elsewhere. Disabled limits accept any ratio.
		/// </summary>
		private static bool PrüfeLuftmengenVerhältnis(EnvironmentMode environmentMode, HE tauscher, bool throwException = true)
		{
			HoleMinMaxAussenluftAbluftMengenverhältnis(environmentMode, out var minVerhältnis, out var maxVerhältnis);
			var tatsächlicheVerhältnis = tauscher.MasseAussenluft / tauscher.MasseFortluft;
			if ((minVerhältnis.HasValue && (tatsächlicheVerhältnis < minVerhältnis)) || (maxVerhältnis.HasValue && (tatsächlicheVerhältnis > maxVerhältnis)))
			{
				if (!throwException)
				{
					return false;
				}
				throw new WinpolyException(WinpolyExceptionType.LuftmengenverhältnisNichtMöglich);
			}
			return true;
		}

		private static void HoleMinMaxAussenluftAbluftMengenverhältnis(EnvironmentMode mode, out double? minVerhältnis, out double? maxVerhältnis)
		{
			if (AllgemeineParameter.GrenzenDeaktivieren)
			{
				minVerhältnis = 0;
				maxVerhältnis = double.MaxValue;
			}
			else if ((mode == EnvironmentMode.AHRI))
			{
				minVerhältnis = 0.8;
				maxVerhältnis = 1.25;
			}
			else
			{
				minVerhältnis = null;
				maxVerhältnis = null;
			}
		}

		/// <summary>
		/// Standard loss bounds: 0..300 in AHRI mode, 0..double.MaxValue with limits disabled, and
		/// none otherwise.
		/// </summary>
		private static void HoleMinMaxStandardDruckverlust(EnvironmentMode mode, out double? min, out double? max)
		{

			if (AllgemeineParameter.GrenzenDeaktivieren)
			{
				min = 0;
				max = double.MaxValue;
			}
			else if ((mode == EnvironmentMode.AHRI))
			{
				min = 0.0;
				max = 300;
			}
			else
			{
				min = null;
				max = null;
			}
		}

		/// <summary>
		/// Pressure-loss correction per type string, from the AHRI or the standard correction set.
		/// </summary>
		private static double HoleDruckverlustKorrekturFaktor(EnvironmentMode environmentMode, VapoblocTyp vapoblocTyp)
		{
			var s = environmentMode == EnvironmentMode.AHRI ? VapoblocKonstantenKorrekturen.Ahri : VapoblocKonstantenKorrekturen.Standard;
			var t = s.HoleTypKorrektur(vapoblocTyp.ToString());
			return t.PFaktor;
		}

		/// <summary>
		/// Returns a type built from edge type and exhaust spacing for IstVapoblocProdukt. Null
		/// switches off the correction in BerechneTauscherDruckverlust.
		/// </summary>
		private static VapoblocTyp HoleVapoblocTypOderNull(HE tauscher)
		{
			if (tauscher.IstVapoblocProdukt)
			{
				return new VapoblocTyp(tauscher.KantenLängeTyp, tauscher.PlattenabstandS1);
			}
			return null;
		}
		#endregion HelperFunctions

		#endregion Berechnen
	}

}
