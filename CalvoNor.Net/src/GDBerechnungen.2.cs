/*
 * Sizes a plate heat exchanger for two air streams and writes every input-derived and result value
 * back onto the GD object passed in. Berechnen first validates the inputs. It then derives inlet
 * densities and mass flows and decodes the fixed-position BasisTyp code into profile pitches, edge
 * length, height and sheet thickness. Next it runs the geometry helpers, the property and
 * efficiency routines, the pressure-drop and power step, and finally volumes, velocities and
 * efficiency classes. The helpers share no state except the GD fields, and each reads fields
 * written by earlier ones, so their call order matters. Berechnet and m_ProduktTyp are set only
 * after every step has succeeded.
 */
using System;

namespace CalvoNor.Net
{
	/// <summary>
	/// Stateless apart from the m_MaxRückWärmezahl cap; every helper takes the GD instance and
	/// mutates it in place.
	/// </summary>
	internal static class GDBerechnungen
	{
		/// <summary>
		/// Entry point that runs the whole calculation; any WinpolyException, parse error or
		/// Substring range error aborts it and leaves Berechnet false and m_ProduktTyp null.
		/// </summary>
		public static void Berechnen( GD tauscher )
		{
			// Reset first so that a calculation that throws part-way never leaves the object
			// marked as computed.
			tauscher.Berechnet = false;

			PrüfeEingaben( tauscher );

			// Clear the previous results so that a failed run cannot leave a stale type name
			// behind.
			tauscher.m_ProduktTyp = null;
			tauscher.ErgebnisBasisTyp = null;

			// Without given densities, the density uses a pressure of 1013 scaled by
			// exp(-0.000125·level), divided by 2.8705·T. At level 0 and 20 °C this gives
			// 1013/(2.8705·293.15) ≈ 1.204. Otherwise nP (times 100000), the humidity nX (divided
			// by 1000) and the gas constants nRl and nRw give the humid-air density.
			if ( !tauscher.DichteDefiniert )
			{
				// Eintrittszustände (die Dichte rho12 und rho22 am Austritt wird am Ende der Berechung neu berechnet)
				tauscher.Rho11 = 1013.0 * Math.Exp( -0.000125 * tauscher.level ) / ( 2.8705 * ( tauscher.temp11 + 273.15 ) );
				tauscher.Rho21 = 1013.0 * Math.Exp( -0.000125 * tauscher.level ) / ( 2.8705 * ( tauscher.temp21 + 273.15 ) );
			}
			else
			{
				// Eintrittszustände (die Dichte rho12 und rho22 am Austritt wird am Ende der Berechung neu berechnet)
				tauscher.Rho11 = 100000.0 * ( tauscher.nP1 / ( tauscher.temp11 + 273.15 ) ) * ( ( 1.0 + tauscher.nX1 / 1000.0 ) / ( tauscher.nRl + ( tauscher.nX1 / 1000.0 ) * tauscher.nRw ) );
				tauscher.Rho21 = 100000.0 * ( tauscher.nP2 / ( tauscher.temp21 + 273.15 ) ) * ( ( 1.0 + tauscher.nX2 / 1000.0 ) / ( tauscher.nRl + ( tauscher.nX2 / 1000.0 ) * tauscher.nRw ) );
			}

			// Mass flows in kg/s. A mass-flow input is taken as is; an effective volume in m³/h is
			// multiplied by the inlet density and divided by 3600, so 3600 m³/h at 1.2 kg/m³
			// becomes 1.2 kg/s. Any other stream type is not rejected by PrüfeEingaben, so it is
			// rejected here.
			if ( tauscher.m_StromTyp == AllgemeineTypen.VolumenstromTyp.Massenstrom )
			{
				// Massen
				tauscher.masse1 = tauscher.Menge1;
				tauscher.masse2 = tauscher.Menge2;
			}
			else if ( tauscher.m_StromTyp == AllgemeineTypen.VolumenstromTyp.EffektivesVolumen )
			{
				// Massen
				tauscher.masse1 = tauscher.Menge1 * tauscher.Rho11 / 3600.0;
				tauscher.masse2 = tauscher.Menge2 * tauscher.Rho21 / 3600.0;
			}
			else
			{
				throw new WinpolyException( WinpolyExceptionType.BerechnungGescheitert );
			}

			// Validity flags for the two profile families and the two sides; 0.0 means the side
			// matched that family, 1.0 means it did not.
			double ungültig1 = 0.0;
			double ungültig2 = 0.0;
			double ungültig3 = 0.0;
			double ungültig4 = 0.0;

			// BasisTyp is read by position: chars 0–1 are profile side 1, 2–3 profile side 2, 5–6
			// the edge code, 7–10 the height and 12–13 the sheet thickness. The string therefore
			// needs at least 14 characters, and these fields must be digits.
			double profil1 = Int32.Parse( tauscher.BasisTyp.Substring( 0, 2 ) );
			double profil2 = Int32.Parse( tauscher.BasisTyp.Substring( 2, 2 ) );
			double kantenCode = Int32.Parse( tauscher.BasisTyp.Substring( 5, 2 ) );
			double vde = 1.0;

			// A non-"00" thickness code is stored in tenths, so "05" gives mat_dicke 0.5. Only in
			// that case is welldicke forced to 0.1; with "00" both keep their earlier values.
			if ( tauscher.BasisTyp.Substring( 12, 2 ) != "00" )
			{
				tauscher.mat_dicke = Int32.Parse( tauscher.BasisTyp.Substring( 12, 2 ) ) / 10.0;
				tauscher.welldicke = 0.1;
			}

			// Stegdicke entspricht der Welldicke
			tauscher.sr1 = tauscher.welldicke;
			// Both web thicknesses are used by hydr_diam and wirk_grad, so they must be set before
			// the geometry helpers run.
			tauscher.sr2 = tauscher.sr1;

			// Prüfen, ob Evbetotypen gültig sind
			if ( ( ( profil1 == 5 || profil1 == 15 || profil1 == 25 || profil1 == 35 || profil1 == 45 || profil1 == 65 || profil1 == 85 )
				&& ( kantenCode == 12 || kantenCode == 96 || kantenCode == 48 || kantenCode == 24 || kantenCode == 32 ) ) )
			{
				// Mapping code 12 to 120 changes kantenCode for all later blocks, which is why the
				// side-2 list and the second family's side-1 list also accept 120.
				if ( kantenCode == 12 )
					kantenCode = 120;

				tauscher.kantl = kantenCode * 10;
				// Pitch from the profile number: 5→2.0, 25→4.0, 85→10.0. These first-family values
				// are exactly the pitches that hydr_diam has a web-width table entry for.
				tauscher.pa1 = ( profil1 + 15 ) / 10.0;
				ungültig1 = 0.0;
			}
			else
			{
				ungültig1 = 1.0;
			}

			if ( ( ( profil2 == 5 || profil2 == 15 || profil2 == 25 || profil2 == 35 || profil2 == 45 || profil2 == 65 || profil2 == 85 )
				&& ( kantenCode == 12 || kantenCode == 96 || kantenCode == 48 || kantenCode == 24 || kantenCode == 32 || kantenCode == 120 ) ) )
			{
				tauscher.kantl = kantenCode * 10;
				tauscher.pa2 = ( profil2 + 15 ) / 10.0;
				ungültig2 = 0.0;
			}
			else
			{
				ungültig2 = 1.0;
			}

			if ( ( ( profil1 == 5 || profil1 == 20 || profil1 == 40 || profil1 == 60 || profil1 == 80 || profil1 == 12 )
				&& ( kantenCode == 2 || kantenCode == 3 || kantenCode == 4 || kantenCode == 5 || kantenCode == 6 || kantenCode == 7 || kantenCode == 8 || kantenCode == 9 || kantenCode == 10 || kantenCode == 12
				|| kantenCode == 14 || kantenCode == 16 || kantenCode == 18 || kantenCode == 20 || kantenCode == 24 || kantenCode == 27 || kantenCode == 30 || kantenCode == 32 || kantenCode == 36 || kantenCode == 40 || kantenCode == 50 || kantenCode == 120 ) ) )
			{
				tauscher.kantl = kantenCode * 10;
				tauscher.pa1 = ( profil1 + 15 ) / 10.0;

				// Profile 12 breaks the (p+15)/10 rule, which would give 2.7, and is fixed at
				// 13.5.
				if ( profil1 == 12 )
					tauscher.pa1 = 13.5;

				ungültig3 = 0.0;
			}
			else
			{
				ungültig3 = 1.0;
			}

			if ( ( ( profil2 == 5 || profil2 == 20 || profil2 == 40 || profil2 == 60 || profil2 == 80 || profil2 == 12 )
				&& ( kantenCode == 2 || kantenCode == 3 || kantenCode == 4 || kantenCode == 5 || kantenCode == 6 || kantenCode == 7 || kantenCode == 8 || kantenCode == 9 || kantenCode == 10 || kantenCode == 12
				|| kantenCode == 14 || kantenCode == 16 || kantenCode == 18 || kantenCode == 20 || kantenCode == 24 || kantenCode == 27 || kantenCode == 30 || kantenCode == 32 || kantenCode == 36 || kantenCode == 40 || kantenCode == 50 ) ) )
			{
				tauscher.pa2 = ( profil2 + 15 ) / 10.0;

				if ( profil2 == 12 )
					tauscher.pa2 = 13.5;

				tauscher.kantl = kantenCode * 10;
				ungültig4 = 0.0;
			}
			else
			{
				ungültig4 = 1.0;
			}

			// The type is accepted if both sides fit the first family or both fit the second.
			// Example: profiles 25/25 with edge code 12 pass the first family as 120, so kantl =
			// 1200 and kl = 1.2, even though both second-family flags are 1.
			if ( ungültig1 == 0.0 && ungültig2 == 0.0 || ungültig3 == 0.0 && ungültig4 == 0.0 )
			{
				tauscher.kl = tauscher.kantl / 1000.0;
			}
			else
			{
				throw new WinpolyException( WinpolyExceptionType.EvbetotypUngültig );
			}

			// Chars 7–10 are checked against the allowed range before use. Below 150 is always
			// rejected. When kantl is exactly 240 the upper limit is 1000; otherwise it is 1500.
			// The limit is passed to the exception as a length parameter.
			int small_kantl = Int32.Parse( tauscher.BasisTyp.Substring( 7, 4 ) );

			// Aktive Breite: 150 mm - 1.500 mm je nach Evbeto-Höhe
			if ( small_kantl < 150 )
			{
				throw new WinpolyException( WinpolyExceptionType.BreiteUngültig, "Fehlermeldungen.AktiveBreiteZuKlein", false, new PhysicalQuantityParameter[] { new PhysicalQuantityParameter( PhysicalQuantityType.Length, 150.0, true ) } );
			}
			else
			{
				if ( tauscher.kantl == 240.0 && small_kantl > 1000 )
				{
					throw new WinpolyException( WinpolyExceptionType.BreiteUngültig, "Fehlermeldungen.AktiveBreiteZuGross", false, new PhysicalQuantityParameter[] { new PhysicalQuantityParameter( PhysicalQuantityType.Length, tauscher.kantl, true ), new PhysicalQuantityParameter( PhysicalQuantityType.Length, 1000.0, true ) } );
				}
				else
				{
					if ( small_kantl > 1500 )
					{
						throw new WinpolyException( WinpolyExceptionType.BreiteUngültig, "Fehlermeldungen.AktiveBreiteZuGross", false, new PhysicalQuantityParameter[] { new PhysicalQuantityParameter( PhysicalQuantityType.Length, tauscher.kantl, true ), new PhysicalQuantityParameter( PhysicalQuantityType.Length, 1500.0, true ) } );
					}
				}
			}

			// Active Höhe in mm
			tauscher.anghohe = Int32.Parse( tauscher.BasisTyp.Substring( 7, 4 ) );

			// Anzahl der Gesamtschichten
			tauscher.nl = ( tauscher.anghohe - ( tauscher.pa1 + tauscher.pa2 + vde ) ) / ( tauscher.pa1 + tauscher.pa2 + 2.0 * tauscher.mat_dicke );
			// The height is rounded up to whole layers, so it never ends below the requested
			// value. Example: requested 800, pa1 = pa2 = 4, vde = 1, mat_dicke 0.5. Then (800 −
			// 9)/9 = 87.9, which rounds up to 88 layers, and the height becomes 88·9 + 9 = 801.
			tauscher.nl = Math.Ceiling( tauscher.nl );
			tauscher.anghohe = tauscher.nl * ( tauscher.pa1 + tauscher.pa2 + 2.0 * tauscher.mat_dicke ) + ( tauscher.pa1 + tauscher.pa2 + vde );

			Int32 sw_anghohe = Convert.ToInt32( tauscher.anghohe );

			// Ergebnis-Bausteintyp
			string bausteintypv = tauscher.mat_dicke == 0.5 ? "05" : "00";
			// The result code keeps the first 7 characters, inserts the rounded height zero-padded
			// to 4 digits, and appends "05" only for a 0.5 thickness; in the example above this
			// gives "…0801.05".
			tauscher.ErgebnisBasisTyp = tauscher.BasisTyp.Substring( 0, 7 ) + sw_anghohe.ToString().PadLeft( 4, '0' ) + "." + bausteintypv;

			tauscher.ah = tauscher.anghohe / 1000.0;

			// These must run in this order. ripp_area needs s1, s2, c1 and c2 from hydr_diam.
			// ges_area needs the heating and fin areas. pack_dicht needs total areas and gap
			// volumes. ueb_area needs b1, b2 and ah. stoff_wert later needs a_frei from frei_quer.
			// c1 and c2 are overwritten by wirk_grad, so the geometry must be finished first.
			hydr_diam( tauscher );
			ripp_area( tauscher );
			heiz_area( tauscher );
			ges_area( tauscher );
			spalt_vol( tauscher );
			pack_dicht( tauscher );
			ueb_area( tauscher );
			frei_quer( tauscher );

			// Starting efficiencies of 0.5 give the first outlet temperatures. The loop repeats
			// until both mean temperatures are within ±10 K of the values from before the last
			// property update.
			double wirk_tp1 = 0.5;
			double wirk_tp2 = 0.5;
			double atemp1;
			double atemp2;

			do
			{
				stoff_wert( tauscher, wirk_tp1, wirk_tp2 );
				wirk_grad( tauscher, ref wirk_tp1, ref wirk_tp2 );
				atemp1 = tauscher.mitt_temp1;
				atemp2 = tauscher.mitt_temp2;
				wirk_tp1 = tauscher.p1;
				wirk_tp2 = tauscher.p2;
				// Re-evaluating the properties with the new efficiencies makes temp12, temp22,
				// densities, cp and Stanton numbers consistent with the final p1 and p2 used
				// below.
				stoff_wert( tauscher, wirk_tp1, wirk_tp2 );
			} while ( ( tauscher.mitt_temp1 + 10.0 >= atemp1 && tauscher.mitt_temp1 - 10.0 <= atemp1
				   && tauscher.mitt_temp2 + 10.0 >= atemp2 && tauscher.mitt_temp2 - 10.0 <= atemp2 ) != true );

			// Pressure drop must come before BerechneEffizienz, which consumes druckv1, druckv2
			// and Mleistg. It may also replace p1 and p2 for series operation.
			druck_verl_und_resultatwerte( tauscher );

			BerechneVolumenUndGeschwindigkeit( tauscher );
			BerechneEffizienz( tauscher );

			// The helper is built for the site altitude and returns a temperature for each outlet
			// from its dry temperature and the stream's humidity nX.
			HX hx = new HX( tauscher.level );

			tauscher.FeuchtTemperatur12 = hx.FeuchtTemperaturBeiTrockenTemperaturUndAbsoluterFeuchte( tauscher.temp12, tauscher.nX1 );
			tauscher.FeuchtTemperatur22 = hx.FeuchtTemperaturBeiTrockenTemperaturUndAbsoluterFeuchte( tauscher.temp22, tauscher.nX2 );

			// Set only after all steps have completed, together with Berechnet.
			tauscher.m_ProduktTyp = "GD-" + tauscher.ErgebnisBasisTyp;
			tauscher.Berechnet = true;
		}

		/// <summary>
		/// Caps an efficiency at 0.963 in place; there is no lower bound, so values below zero pass
		/// through unchanged.
		/// </summary>
		private static void BegrenzeWirkungsGrad( ref double p )
		{
			if ( p > m_MaxRückWärmezahl )
			{
				p = m_MaxRückWärmezahl;
			}
		}

		/// <summary>
		/// Rejects a zero Menge1 or Menge2 with an exception specific to the stream type, checking
		/// Menge1 first. Other stream types are not checked here. A null or empty BasisTyp is
		/// rejected for every type.
		/// </summary>
		private static void PrüfeEingaben( GD tauscher )
		{
			// Es ist entweder die Verwendung des Volumenstroms am Eintritt oder Gesamtluftmassenstrom zulässig
			switch ( tauscher.m_StromTyp )
			{
				case AllgemeineTypen.VolumenstromTyp.Massenstrom:
					{
						if ( tauscher.Menge1 == 0.0 )
						{
							throw new WinpolyException( WinpolyExceptionType.MassenstromFortluftNichtDefiniert );
						}
						else if ( tauscher.Menge2 == 0.0 )
						{
							throw new WinpolyException( WinpolyExceptionType.MassenstromAussenluftNichtDefiniert );
						}
						break;
					}

				case AllgemeineTypen.VolumenstromTyp.EffektivesVolumen:
					{
						if ( tauscher.Menge1 == 0.0 )
						{
							throw new WinpolyException( WinpolyExceptionType.VolumenstromFortluftNichtDefiniert );
						}
						else if ( tauscher.Menge2 == 0.0 )
						{
							throw new WinpolyException( WinpolyExceptionType.VolumenstromAussenluftNichtDefiniert );
						}
						break;
					}
			}

			if ( String.IsNullOrEmpty( tauscher.BasisTyp ) )
			{
				throw new WinpolyException( WinpolyExceptionType.EvbetotypUngültig );
			}
		}

		/// <summary>
		/// Treats each channel as a triangle with base c (looked up from the pitch) and height pa −
		/// sr, and stores dh = 4·area/perimeter in metres. A pitch without a table entry leaves c
		/// at 0. Example: pa1 = 4, sr1 = 0.1 gives c1 = 12 and s1 = √(36 + 3.9²) ≈ 7.156. The area
		/// is 23.4 and the perimeter 2·7.156 + 11.9 ≈ 26.21, so dh1 ≈ 0.00357.
		/// </summary>
		private static void hydr_diam( GD tauscher )
		{
			double sr = tauscher.pa1 - tauscher.sr1;
			double z = tauscher.pa2 - tauscher.sr2;

			tauscher.c1 = 0.0;
			tauscher.c2 = 0.0;

			// Steg unterschiedlicher Zahndicken
			if ( tauscher.pa1 == 2 ) tauscher.c1 = 5.0;
			if ( tauscher.pa1 == 3 ) tauscher.c1 = 10.0;
			if ( tauscher.pa1 == 4 ) tauscher.c1 = 12.0;
			if ( tauscher.pa1 == 5 ) tauscher.c1 = 14.2;
			if ( tauscher.pa1 == 6 ) tauscher.c1 = 16.7;
			if ( tauscher.pa1 == 8 ) tauscher.c1 = 19.1;
			if ( tauscher.pa1 == 10 ) tauscher.c1 = 21.0;

			tauscher.s1 = Math.Sqrt( ( tauscher.c1 * tauscher.c1 ) / 4.0 + sr * sr );
			double u = sr * tauscher.c1 / 2.0;
			double umfang1 = 2.0 * tauscher.s1 + ( tauscher.c1 - tauscher.sr1 );
			tauscher.dh1 = 4.0 * u / umfang1 / 1000.0;

			// Steg unterschiedlicher Zahndicken
			if ( tauscher.pa2 == 2 ) tauscher.c2 = 5.0;
			if ( tauscher.pa2 == 3 ) tauscher.c2 = 10.0;
			if ( tauscher.pa2 == 4 ) tauscher.c2 = 12.0;
			if ( tauscher.pa2 == 5 ) tauscher.c2 = 14.2;
			if ( tauscher.pa2 == 6 ) tauscher.c2 = 16.7;
			if ( tauscher.pa2 == 8 ) tauscher.c2 = 19.1;
			if ( tauscher.pa2 == 10 ) tauscher.c2 = 21.0;

			tauscher.s2 = Math.Sqrt( tauscher.c2 * tauscher.c2 / 4.0 + z * z );
			double u1 = z * tauscher.c2 / 2.0;
			double umfang2 = 2.0 * tauscher.s2 + ( tauscher.c2 - tauscher.sr2 );
			tauscher.dh2 = 4.0 * u1 / umfang2 / 1000.0;
		}

		/// <summary>
		/// tr is 2000/c, so c = 12 gives 166.7. The fin area multiplies this by the edge length
		/// minus 0.04, two flanks, 0.95 and the flank length s. With kl = 1.2 and s1 = 7.156 that
		/// is about 2.63.
		/// </summary>
		private static void ripp_area( GD tauscher )
		{
			tauscher.tr1 = 2000.0 / tauscher.c1;
			tauscher.tr2 = 2000.0 / tauscher.c2;
			tauscher.a_ripp1 = tauscher.tr1 * ( tauscher.kl - 0.04 ) * 2.0 * 0.95 * tauscher.s1 / 1000.0;
			tauscher.a_ripp2 = tauscher.tr2 * ( tauscher.kl - 0.04 ) * 2.0 * 0.95 * tauscher.s2 / 1000.0;
		}

		/// <summary>
		/// The plate area per side is two squares of edge kl, so kl = 1.2 gives 2.88 for both
		/// sides.
		/// </summary>
		private static void heiz_area( GD tauscher )
		{
			tauscher.a_heiz1 = 2.0 * tauscher.kl * tauscher.kl;
			tauscher.a_heiz2 = 2.0 * tauscher.kl * tauscher.kl;
		}

		private static void ges_area( GD tauscher )
		{
			tauscher.a_ges1 = tauscher.a_heiz1 + tauscher.a_ripp1;
			tauscher.a_ges2 = tauscher.a_heiz2 + tauscher.a_ripp2;
		}

		/// <summary>
		/// Gap volume is the pitch in metres times the plate square, so pa1 = 4 and kl = 1.2 give
		/// 0.00576.
		/// </summary>
		private static void spalt_vol( GD tauscher )
		{
			tauscher.v_spalt1 = tauscher.pa1 / 1000.0 * tauscher.kl * tauscher.kl;
			tauscher.v_spalt2 = tauscher.pa2 / 1000.0 * tauscher.kl * tauscher.kl;
		}

		/// <summary>
		/// Surface per gap volume; with the numbers above, (2.88 + 2.63)/0.00576 ≈ 957.
		/// </summary>
		private static void pack_dicht( GD tauscher )
		{
			tauscher.b1 = tauscher.a_ges1 / tauscher.v_spalt1;
			tauscher.b2 = tauscher.a_ges2 / tauscher.v_spalt2;
		}

		/// <summary>
		/// Scales the packing density by the side's share of one layer pitch and by the block
		/// volume kl²·ah, giving the heat-transfer area of each side.
		/// </summary>
		private static void ueb_area( GD tauscher )
		{
			double ah = tauscher.kl * tauscher.kl * tauscher.ah;
			double phi01 = tauscher.pa1 * tauscher.b1 / ( tauscher.pa1 + tauscher.pa2 + 2.0 * tauscher.mat_dicke );
			double phi02 = tauscher.pa2 * tauscher.b2 / ( tauscher.pa1 + tauscher.pa2 + 2.0 * tauscher.mat_dicke );
			tauscher.a_ueb1 = phi01 * ah;
			tauscher.a_ueb2 = phi02 * ah;
		}

		/// <summary>
		/// The open fraction is the side's pitch over the full layer pitch. Example: 4/(4 + 4 + 1)
		/// = 0.444; with kl = 1.2 and ah = 0.801, a_frei ≈ 0.444·0.961 ≈ 0.427.
		/// </summary>
		private static void frei_quer( GD tauscher )
		{
			tauscher.phi1 = tauscher.pa1 / ( tauscher.pa1 + tauscher.pa2 + 2.0 * tauscher.mat_dicke );
			tauscher.phi2 = tauscher.pa2 / ( tauscher.pa1 + tauscher.pa2 + 2.0 * tauscher.mat_dicke );
			double fa = tauscher.kl * tauscher.ah;
			tauscher.a_frei1 = tauscher.phi1 * fa;
			tauscher.a_frei2 = tauscher.phi2 * fa;
		}

		/// <summary>
		/// Recomputes outlet temperatures, mean temperatures, densities, viscosity, cp,
		/// conductivity, Prandtl, mass flux, Reynolds number, friction factor and Stanton number
		/// for the given efficiencies. It is called twice per loop pass in Berechnen.
		/// </summary>
		private static void stoff_wert( GD tauscher, double wirk_tp1, double wirk_tp2 )
		{
			BerechneAustrittsTemperaturen( tauscher, wirk_tp1, wirk_tp2 );
			BerechneMittlereTemperatur( tauscher );

			double tm2 = tauscher.mitt_temp2 + 273.0;
			double tm1 = tauscher.mitt_temp1 + 273.0;

			BerechneSpezifischesVolumenUndDichte( tauscher );

			// Viscosity in Pa·s from Sutherland's law with 110.8 K, evaluated at the mean
			// temperature in kelvin.
			tauscher.dynvisc1 = 1.4578 * Math.Pow( tm1, 0.5 ) / ( 1.0 + 110.8 / tm1 ) / 1000000;
			tauscher.dynvisc2 = 1.4578 * Math.Pow( tm2, 0.5 ) / ( 1.0 + 110.8 / tm2 ) / 1000000;

			BerechneSpezifischeWärmeKapazität( tauscher );

			tauscher.wlf1 = 0.0;
			tauscher.wlf2 = 0.0;

			double a = 0.0048;
			double b = 0.00007358;
			double c = 0.000000011820;
			double d = 0.000000000000553;
			double e = 0.00000000000000021333;
			double dtm1 = tm1;
			double dtm2 = tm2;
			double htm1 = Math.Pow( tm1, 2 );
			double htm2 = Math.Pow( tm2, 2 );

			// Thermal conductivity of air in W/(m·K), as a polynomial in T up to T⁴.
			tauscher.wlf1 = a + b * dtm1 - c * htm1 - d * htm1 * dtm1 + e * htm1 * htm1;
			tauscher.wlf2 = a + b * dtm2 - c * htm2 - d * htm2 * dtm2 + e * htm2 * htm2;

			// Prandtl number = viscosity·cp/conductivity per side.
			tauscher.prandtl1 = tauscher.dynvisc1 * tauscher.cp1 / tauscher.wlf1;
			tauscher.prandtl2 = tauscher.dynvisc2 * tauscher.cp1 / tauscher.wlf2;

			// Pr^0.66 divides the Colburn-type factor rei to give the Stanton number at the end.
			double rei_ein1 = Math.Pow( tauscher.prandtl1, 0.66 );
			double rei_ein2 = Math.Pow( tauscher.prandtl2, 0.66 );

			// Mass flux G = mass flow/free cross-section; Re = G·dh/viscosity.
			tauscher.msd1 = tauscher.masse1 / tauscher.a_frei1;
			tauscher.msd2 = tauscher.masse2 / tauscher.a_frei2;

			double re1 = tauscher.msd1 * tauscher.dh1 / tauscher.dynvisc1;
			double re2 = tauscher.msd2 * tauscher.dh2 / tauscher.dynvisc2;

			// Reynolds numbers below 300 are raised to 300, so the correlations always start at
			// the lowest band; above 8000 the calculation throws. Example: Re = 1500 uses the
			// 0.03634·Re^−0.285622 band. cf uses the same formula in all bands.
			re1 = ( re1 < 300.0 ) ? 300.0 : re1;
			re2 = ( re2 < 300.0 ) ? 300.0 : re2;

			double rei1 = 0.0;

			if ( re1 >= 300.0 && re1 < 1000.0 )
			{
				rei1 = 0.037928 - 0.004767 * Math.Log( re1 );
				tauscher.cf1 = 1.26876 * Math.Pow( re1, -0.59567 );
			}
			else if ( re1 >= 1000.0 && re1 < 2000.0 )
			{
				rei1 = 0.03634 * Math.Pow( re1, -0.285622 );
				tauscher.cf1 = 1.26876 * Math.Pow( re1, -0.59567 );
			}
			else if ( re1 >= 2000.0 && re1 <= 8000.0 )
			{
				rei1 = 0.0082 - 0.0005 * Math.Log( re1 );
				tauscher.cf1 = 1.26876 * Math.Pow( re1, -0.59567 );
			}
			else
			{
				throw new WinpolyException( WinpolyExceptionType.BerechnungGescheitert );
			}

			double rei2 = 0.0;

			if ( re2 >= 300.0 && re2 < 1000.0 )
			{
				rei2 = 0.037928 - 0.004767 * Math.Log( re2 );
				tauscher.cf2 = 1.26876 * Math.Pow( re2, -0.59567 );
			}
			else if ( re2 >= 1000.0 && re2 < 2000.0 )
			{
				rei2 = 0.03634 * Math.Pow( re2, -0.285622 );
				tauscher.cf2 = 1.26876 * Math.Pow( re2, -0.59567 );
			}
			else if ( re2 >= 2000.0 && re2 <= 8000.0 )
			{
				rei2 = 0.0082 - 0.0005 * Math.Log( re2 );
				tauscher.cf2 = 1.26876 * Math.Pow( re2, -0.59567 );
			}
			else
			{
				throw new WinpolyException( WinpolyExceptionType.BerechnungGescheitert );
			}

			// St = j/Pr^0.66; wirk_grad turns this into a heat-transfer coefficient.
			tauscher.st1 = rei1 / rei_ein1;
			tauscher.st2 = rei2 / rei_ein2;
		}

		/// <summary>
		/// Cubic fit in kelvin multiplied by 1000, so cp comes out near 1000 J/(kg·K) rather than
		/// in kJ; BerechneLeistung divides by 1000 again.
		/// </summary>
		private static void BerechneSpezifischeWärmeKapazität( GD tauscher )
		{
			double tm2 = tauscher.mitt_temp2 + 273.0;
			double tm1 = tauscher.mitt_temp1 + 273.0;

			// C_p scheint in Evbeto um 1000 zu klein zu sein!
			tauscher.cp1 = 1.00 * 1000.0 - 0.00011488 * tm1 * 1000.0 + 0.00000045855 * Math.Pow( tm1, 2.0 ) * 1000.0 - 0.0000000002064 * Math.Pow( tm1, 3.0 ) * 1000.0;
			tauscher.cp2 = 1.00 * 1000.0 - 0.00011488 * tm2 * 1000.0 + 0.00000045855 * Math.Pow( tm2, 2.0 ) * 1000.0 - 0.0000000002064 * Math.Pow( tm2, 3.0 ) * 1000.0;
		}

		/// <summary>
		/// Mean temperatures use only the inlet temperatures. Example: 22 °C and −5 °C give 0.7·22
		/// + 0.3·(−5) = 13.9 for side 1 and 3.1 for side 2.
		/// </summary>
		private static void BerechneMittlereTemperatur( GD tauscher )
		{
			// statt Integrale: mittlere Gewichtung
			tauscher.mitt_temp1 = 0.7 * tauscher.temp11 + 0.3 * tauscher.temp21;
			tauscher.mitt_temp2 = 0.7 * tauscher.temp21 + 0.3 * tauscher.temp11;
		}

		/// <summary>
		/// Without given densities, the specific volumes follow 2.871·(T + 273)/1000, so 20 °C
		/// gives 0.841 m³/kg and the altitude is ignored here. With densities, the outlet densities
		/// are computed like the inlet ones and inverted. Side 1 uses Rho11 from Berechnen, so it
		/// must already be set.
		/// </summary>
		private static void BerechneSpezifischesVolumenUndDichte( GD tauscher )
		{
			if ( !tauscher.DichteDefiniert )
			{
				tauscher.vol11_spez = 2.871 * ( tauscher.temp11 + 273.0 ) / 1.0E+03;
				tauscher.vol12_spez = 2.871 * ( tauscher.temp12 + 273.0 ) / 1.0E+03;
				tauscher.vol21_spez = 2.871 * ( tauscher.temp21 + 273.0 ) / 1.0E+03;
				tauscher.vol22_spez = 2.871 * ( tauscher.temp22 + 273.0 ) / 1.0E+03;
			}
			else
			{
				tauscher.Rho12 = 100000.0 * ( tauscher.nP1 / ( tauscher.temp12 + 273.15 ) ) * ( ( 1.0 + tauscher.nX1 / 1000.0 ) / ( tauscher.nRl + ( tauscher.nX1 / 1000.0 ) * tauscher.nRw ) );
				tauscher.Rho22 = 100000.0 * ( tauscher.nP2 / ( tauscher.temp22 + 273.15 ) ) * ( ( 1.0 + tauscher.nX2 / 1000.0 ) / ( tauscher.nRl + ( tauscher.nX2 / 1000.0 ) * tauscher.nRw ) );

				// Spezifische Volumen am Ein- und Austritt
				tauscher.vol11_spez = 1.0 / tauscher.Rho11;
				tauscher.vol21_spez = 1.0 / tauscher.Rho21;
				tauscher.vol12_spez = 1.0 / tauscher.Rho12;
				tauscher.vol22_spez = 1.0 / tauscher.Rho22;
			}

			// The arithmetic mean of inlet and outlet specific volume feeds the friction term of
			// the pressure drop.
			tauscher.vol1_spez_mitt = ( tauscher.vol11_spez + tauscher.vol12_spez ) / 2.0;
			tauscher.vol2_spez_mitt = ( tauscher.vol21_spez + tauscher.vol22_spez ) / 2.0;
		}

		/// <summary>
		/// Outlet = inlet + efficiency·(other inlet − own inlet). Example: 22 °C and −5 °C with
		/// both efficiencies 0.5 give 8.5 °C on both sides.
		/// </summary>
		private static void BerechneAustrittsTemperaturen( GD tauscher, double wirk_tp1, double wirk_tp2 )
		{
			tauscher.temp22 = wirk_tp2 * ( tauscher.temp11 - tauscher.temp21 ) + tauscher.temp21;
			tauscher.temp12 = wirk_tp1 * ( tauscher.temp21 - tauscher.temp11 ) + tauscher.temp11;
		}

		/// <summary>
		/// Turns the Stanton numbers into heat-transfer coefficients and an overall k, then into
		/// NTU values. It evaluates a double series for each side's efficiency and caps each result
		/// at 0.963.
		/// </summary>
		private static void wirk_grad( GD tauscher, ref double wirk_fikt1, ref double wirk_fikt2 )
		{
			tauscher.alfa1 = tauscher.st1 * tauscher.msd1 * tauscher.cp1;
			tauscher.alfa2 = tauscher.st2 * tauscher.msd2 * tauscher.cp2;
			// Fin parameter √(2α/(λ·t)); the factor 2000 instead of 2 accounts for the web
			// thickness being in mm. The fin argument then uses half the pitch, converted from mm.
			double ripp_par1 = Math.Sqrt( 2000.0 * tauscher.alfa1 / ( tauscher.lambda_mat * tauscher.sr1 ) );  // Faktoren 1000
			double ripp_par2 = Math.Sqrt( 2000.0 * tauscher.alfa2 / ( tauscher.lambda_mat * tauscher.sr2 ) );
			double ob_rip_par1 = ripp_par1 * tauscher.pa1 / 2000.0;
			double ob_rip_par2 = ripp_par2 * tauscher.pa2 / 2000.0;

			// Temperaturprofil über die Höhe des Stegs in Ausstrichsrichtung
			tauscher.ripp1_wirk = 1.1093 * Math.Pow( 2.718282, -0.3934 * ob_rip_par1 ) * 0.35;
			tauscher.ripp2_wirk = 1.1093 * Math.Pow( 2.718282, -0.3934 * ob_rip_par2 ) * 0.35;
			// Surface efficiency: only the fin share of the total area is derated by the fin
			// efficiency.
			tauscher.ob1_wirk = 1.0 - ( tauscher.a_ripp1 / tauscher.a_ges1 ) * ( 1.0 - tauscher.ripp1_wirk );
			tauscher.ob2_wirk = 1.0 - ( tauscher.a_ripp2 / tauscher.a_ges2 ) * ( 1.0 - tauscher.ripp2_wirk );
			// Series resistances of both sides, with side 1 referred to side 2 through the area
			// ratio a_ueb1/a_ueb2.
			double ges_kof = 1.0 / ( tauscher.ob2_wirk * tauscher.alfa2 ) + 1.0 / ( ( tauscher.a_ueb1 / tauscher.a_ueb2 ) * tauscher.ob1_wirk * tauscher.alfa1 );
			tauscher.k = 1.0 / ges_kof;
			// c1 and c2 now hold capacity rates in W/K, replacing the web widths from hydr_diam;
			// the series formula in druck_verl_und_resultatwerte relies on these capacity rates.
			tauscher.c1 = tauscher.masse1 * tauscher.cp1;
			tauscher.c2 = tauscher.masse2 * tauscher.cp2;
			tauscher.verh_c = tauscher.c1 / tauscher.c2;
			tauscher.ntu1 = tauscher.a_ueb1 * tauscher.k / tauscher.c1;
			tauscher.ntu2 = tauscher.a_ueb2 * tauscher.k / tauscher.c2;

			double res_sum;

			res_sum = 0.0;
			double res_sum2 = 0.0;
			double erg;
			double ntu2_pow;
			double tauscher_fract = 1.0;
			double help_fract = 1.0;

			// p1 = 1 − e^−(NTU1+NTU2)/NTU2 · Σj NTU1^j/j! · Σn>j (n−j)·NTU2^n/n!. tauscher_fract
			// holds j!, and help_fract grows from j! to n!. Each sum stops when a term falls to
			// 1/10000 of its running total, or at j = 100 and n = 99.
			for ( int j = 0; j <= 100; j++ )
			{
				erg = 0.0;

				// Fakultät für Exponent j
				if ( j > 0 ) tauscher_fract *= j;
				help_fract = tauscher_fract;

				for ( int n = ( j + 1 ); n < 100; n++ )
				{
					help_fract *= n;
					ntu2_pow = Math.Pow( tauscher.ntu2, n ) * ( n - j ) / help_fract;
					erg += ntu2_pow;

					if ( ntu2_pow <= erg / 10000.0 )
					{
						break;
					}
				}

				if ( j > 0 )
				{
					res_sum2 = erg * Math.Pow( tauscher.ntu1, j ) / tauscher_fract;
				}
				else
				{
					res_sum2 = erg * Math.Pow( tauscher.ntu1, j );
				}

				res_sum += res_sum2;

				if ( res_sum2 <= res_sum / 10000.0 )
				{
					break;
				}
			}

			// NTU2 is a divisor here, so a zero side-2 area or k would give a non-finite
			// efficiency before the cap.
			tauscher.p1 = 1.0 - res_sum * Math.Exp( -tauscher.ntu1 - tauscher.ntu2 ) / tauscher.ntu2;

			BegrenzeWirkungsGrad( ref tauscher.p1 );

			// The caller's efficiency is replaced only when it differs at three decimals;
			// Berechnen overwrites it from p1 anyway.
			if ( Math.Round( tauscher.p1, 3 ) != Math.Round( wirk_fikt1, 3 ) )
			{
				wirk_fikt1 = tauscher.p1;
			}

			double res_sum3 = 0.0;
			double res_sum4 = 0.0;
			double erg1 = 0.0;
			double ntu1_pow;
			double tauscher_fract1 = 1.0;
			double help_fract1 = 1.0;

			// Same series with the roles of NTU1 and NTU2 swapped, giving the side-2 efficiency.
			for ( int j = 0; j <= 100; j++ )
			{
				erg1 = 0.0;

				// Fakultät für Exponent j
				if ( j > 0 ) tauscher_fract1 *= j;
				help_fract1 = tauscher_fract1;

				for ( int n = ( j + 1 ); n < 100; n++ )
				{
					help_fract1 *= n;
					ntu1_pow = Math.Pow( tauscher.ntu1, n ) * ( n - j ) / help_fract1;
					erg1 += ntu1_pow;

					if ( ntu1_pow <= erg1 / 10000.0 )
					{
						break;
					}
				}

				if ( j > 0 )
				{
					res_sum4 = erg1 * Math.Pow( tauscher.ntu2, j ) / tauscher_fract1;
				}
				else
				{
					res_sum4 = erg1 * Math.Pow( tauscher.ntu2, j );
				}

				res_sum3 += res_sum4;

				if ( res_sum4 <= res_sum3 / 10000.0 )
				{
					break;
				}
			}

			tauscher.p2 = 1.0 - res_sum3 * Math.Exp( -tauscher.ntu2 - tauscher.ntu1 ) / tauscher.ntu1;
			BegrenzeWirkungsGrad( ref tauscher.p2 );

			if ( Math.Round( tauscher.p2, 3 ) != Math.Round( wirk_fikt2, 3 ) )
			{
				wirk_fikt2 = tauscher.p2;
			}
		}

		/// <summary>
		/// Pressure drop per side: G²·v_in/2 times (entry loss 1.185 + 1 − φ² + acceleration
		/// 2(v_out/v_in − 1) + friction cf·(A_ueb/A_frei)·v_mean/v_in − exit term 1 − φ² +
		/// 0.08·v_out/v_in).
		/// </summary>
		private static void druck_verl_und_resultatwerte( GD tauscher )
		{
			double ech1 = tauscher.a_ueb1 / tauscher.a_frei1;
			double ech2 = tauscher.a_ueb2 / tauscher.a_frei2;
			double psi_e = 1.185;
			double psi_a = -0.08;
			double druckv1a = Math.Pow( tauscher.msd1, 2 ) * tauscher.vol11_spez / 2.0;
			double druckv1b = psi_e + 1.0 - Math.Pow( tauscher.phi1, 2.0 );
			double druckv1c1 = 2.0 * ( tauscher.vol12_spez / tauscher.vol11_spez - 1.0 );
			double druckv1c = tauscher.cf1 * ech1 * tauscher.vol1_spez_mitt / tauscher.vol11_spez;
			double druckv1d = 1.0 - Math.Pow( tauscher.phi1, 2.0 ) - psi_a * ( tauscher.vol12_spez / tauscher.vol11_spez );
			tauscher.druckv1 = druckv1a * ( druckv1b + druckv1c1 + druckv1c - druckv1d );
			double druckv2a = Math.Pow( tauscher.msd2, 2.0 ) * ( tauscher.vol21_spez / 2.0 );
			double druckv2b = psi_e + 1.0 - Math.Pow( tauscher.phi2, 2.0 );
			double druckv2c1 = 2.0 * ( tauscher.vol22_spez / tauscher.vol21_spez - 1.0 );
			double druckv2c = tauscher.cf2 * ech2 * tauscher.vol2_spez_mitt / tauscher.vol21_spez;
			double druckv2d = 1.0 - Math.Pow( tauscher.phi2, 2.0 ) - psi_a * ( tauscher.vol22_spez / tauscher.vol21_spez );
			tauscher.druckv2 = druckv2a * ( druckv2b + druckv2c1 + druckv2c - druckv2d );

			BerechneLeistung( tauscher );

			// For two units in series each efficiency becomes (2p − (1+R)p²)/(1 − R·p²), with R
			// the capacity-rate ratio. Example: R = 1 and p = 0.6 give 0.48/0.64 = 0.75. The
			// result is capped at 0.963.
			if ( tauscher.InSerieGeschaltet )
			{
				// Zweistufen-Betrieb, daher neue Wirkungsgrade
				tauscher.p1 = ( 2.0 * tauscher.p1 - ( 1.0 + tauscher.c1 / tauscher.c2 ) * tauscher.p1 * tauscher.p1 ) / ( 1.0 - ( tauscher.c1 / tauscher.c2 ) * tauscher.p1 * tauscher.p1 );
				BegrenzeWirkungsGrad( ref tauscher.p1 );

				tauscher.p2 = ( 2.0 * tauscher.p2 - ( 1.0 + tauscher.c2 / tauscher.c1 ) * tauscher.p2 * tauscher.p2 ) / ( 1.0 - ( tauscher.c2 / tauscher.c1 ) * tauscher.p2 * tauscher.p2 );
				BegrenzeWirkungsGrad( ref tauscher.p2 );

				// Austrittstemperaturen und mittleren Temperaturen neu berechnen
				BerechneAustrittsTemperaturen( tauscher, tauscher.p1, tauscher.p2 );
				// Outlet densities must follow the new outlet temperatures before power and
				// volumes are recomputed.
				BerechneSpezifischesVolumenUndDichte( tauscher );

				// The pressure drops are doubled from the single-stage values computed above; the
				// new densities do not enter them.
				tauscher.druckv1 += tauscher.druckv1;
				tauscher.druckv2 += tauscher.druckv2;

				BerechneMittlereTemperatur( tauscher );
				BerechneSpezifischeWärmeKapazität( tauscher );

				BerechneLeistung( tauscher );
			}

			// Stores the maximum differential pressure that GDUtilities returns for this
			// exchanger.
			tauscher.MaxDifferenzDruck = GDUtilities.HoleMaximalenDifferenzDruckWert( tauscher );
		}

		/// <summary>
		/// Power from side 1 only: mass flow·cp/1000·temperature drop. Example: 1.2 kg/s, cp 1006
		/// and 22 → 8.5 °C give about 16.3.
		/// </summary>
		private static void BerechneLeistung( GD tauscher )
		{
			tauscher.Mleistg = tauscher.masse1 * ( tauscher.cp1 / 1000.0 ) * ( tauscher.temp11 - tauscher.temp12 );
		}

		/// <summary>
		/// Volume flows in m³/h follow from the mass flows and the inlet and outlet densities.
		/// Velocity uses the inlet volume over the height times plate dimension from GDUtilities in
		/// mm², converted to m². Example: 3600 m³/h over 0.96 m² gives about 1.04 m/s.
		/// </summary>
		private static void BerechneVolumenUndGeschwindigkeit( GD tauscher )
		{
			// Volumen-Ströme überall im System
			// Volumen-Strom in M3/h (eintritt und austritt)
			tauscher.Volumen1Eintritt = tauscher.masse1 * 3600.0 / tauscher.Rho11;
			tauscher.Volumen1Austritt = tauscher.masse1 * 3600.0 / tauscher.Rho12;
			tauscher.Volumen2Eintritt = tauscher.masse2 * 3600.0 / tauscher.Rho21;
			tauscher.Volumen2Austritt = tauscher.masse2 * 3600.0 / tauscher.Rho22;

			// Spaltquerschnittsfläche in m² = (H*L)/1000000
			double spaltquerschnittsfläche = ( GDUtilities.HoleHöhe( tauscher ) * GDUtilities.HolePlattenquadrat( tauscher ) ) / 1000.0 / 1000.0;

			// Geschwindigkeit in m/s
			tauscher.Geschwindigkeit1 = ( tauscher.Volumen1Eintritt / 3600.0 ) / spaltquerschnittsfläche;
			tauscher.Geschwindigkeit2 = ( tauscher.Volumen2Eintritt / 3600.0 ) / spaltquerschnittsfläche;
		}

		/// <summary>
		/// Passes p1, masse2, both pressure drops and the power to UIUtilities, which writes
		/// HKlasse and LeistungsEffizienz directly into the object's fields.
		/// </summary>
		private static void BerechneEffizienz( GD tauscher )
		{
			// Effizienz berechnen
			UIUtilities.Berechne13053Effizienz( tauscher.p1, tauscher.masse2, tauscher.druckv1, tauscher.druckv2, tauscher.Mleistg, out tauscher.HKlasse, out tauscher.LeistungsEffizienz );

			// Sensible Effektivität (trocken)
			double m = Math.Max( tauscher.masse1, tauscher.masse2 ) / Math.Min( tauscher.masse1, tauscher.masse2 );
			// The efficiency is scaled by the larger-to-smaller mass-flow ratio, then capped.
			// Example: 1.0 and 1.2 kg/s with p1 = 0.7 give 0.84; p1 = 0.85 would give 1.02 and is
			// capped at 0.963.
			tauscher.SensibleEffektivitätTrocken = m * tauscher.p1;
			if ( tauscher.SensibleEffektivitätTrocken > m_MaxRückWärmezahl )
			{
				tauscher.SensibleEffektivitätTrocken = m_MaxRückWärmezahl;
			}
		}

		/// <summary>
		/// Shared upper cap for both efficiencies, the series-corrected efficiencies and the dry
		/// sensible effectiveness.
		/// </summary>
		private static double m_MaxRückWärmezahl = 0.963;
	}
}
