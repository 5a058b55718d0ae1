/*
 * Sizes a GD plate heat exchanger between two gas streams (side 1 and side 2) and writes every
 * input check, intermediate value and result back into the GD object passed to Berechnen.
 * Berechnen checks the inputs, turns the flow amounts into mass flows, and decodes the type string
 * BasisTyp into plate spacings, edge length and height. It rounds the height up to whole plate
 * pitches and computes the channel geometry. It then repeats fluid-property and efficiency
 * calculations until the mean temperatures settle, and derives pressure losses, power, volumes,
 * velocities and effectiveness. The helpers share state only through GD fields, so their call
 * order matters: later steps read fields that earlier ones wrote.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Data.SqlClient;
using System.Data.OleDb;
using rekplus.Util;

namespace CalvoNor.Net
{
	internal static class GDBerechnungen
	{
		/// <summary>
		/// Upper limit for efficiencies p1 and p2 and for the sensible effectiveness.
		/// </summary>
		private static double m_MaxRückWärmezahl = .963;
		
		/// <summary>
		/// Nach der Normberechnung
		/// </summary>
		public static void Berechnen(GD tauscher)
		{
            // Berechnet and the result type strings are cleared first, so if any later step
            // throws, the object stays marked as not calculated.
            tauscher.Berechnet = false;
			PrüfeEingaben(tauscher);
			tauscher.m_ProduktTyp = null;
			tauscher.ErgebnisBasisTyp = null;

            // Inlet densities are computed once here; stoff_wert later adds the outlet densities
            // for each new temperature guess.
            tauscher.Rho11 = BerechneDichte(tauscher.temp11, tauscher.nP1, tauscher.nX1 / 1000);
            tauscher.Rho21 = BerechneDichte(tauscher.temp21, tauscher.nP2, tauscher.nX2 / 1000);	
			
			// With Massenstrom the amounts are used as mass flows directly. With EffektivesVolumen
			// an hourly volume is turned into mass per second; for example Menge1 3600 and Rho11
			// 1.2 give masse1 3600 * 1.2 / 3600 = 1.2.
			if (tauscher.m_StromTyp == AllgemeineTypen.VolumenstromTyp.Massenstrom)
			{
				tauscher.masse1 = tauscher.Menge1;
				tauscher.masse2 = tauscher.Menge2;
			}
			else if (tauscher.m_StromTyp == AllgemeineTypen.VolumenstromTyp.EffektivesVolumen)
			{
				tauscher.masse1 = tauscher.Menge1 * tauscher.Rho11 / 3600;
				tauscher.masse2 = tauscher.Menge2 * tauscher.Rho21 / 3600;
			}
			else
			{
                throw new WinpolyException(WinpolyExceptionType.BerechnungGescheitert, false);
			}

            {
            // Each polbtyp and kantltyp flag is 0 when its side matches one of the two accepted
            // type schemes and 1 when it does not. dicht is the extra height term used in the
            // plate-count formula.
            double polbtyp1 = 0, polbtyp2 = 0, kantltyp1 = 0, kantltyp2 = 0;
			double dicht = 1;
			// Layout of BasisTyp: characters 0-1 are the side 1 spacing, 2-3 the side 2 spacing,
			// 5-6 the edge length code, 7-10 the height and 12-13 the material thickness code. A
			// string shorter than 14 characters makes Substring throw, and non-digits make
			// int.Parse throw.
			double basständ1 = int.Parse(tauscher.BasisTyp.Substring(0, 2));
            double basständ2 = int.Parse(tauscher.BasisTyp.Substring(2, 2));
            double kantl = int.Parse(tauscher.BasisTyp.Substring(5, 2));
    		// Code "00" keeps the existing mat_dicke and welldicke. Any other code gives thickness
    		// in tenths (for example "05" gives 0.5) and forces welldicke to 0.1.
    		if (tauscher.BasisTyp.Substring(12, 2) != "00")
            {
    			tauscher.mat_dicke = int.Parse(tauscher.BasisTyp.Substring(12, 2))/10d;
                tauscher.welldicke = .1;
            }

			tauscher.sr1 = tauscher.welldicke;
			tauscher.sr2 = tauscher.sr1;

			// First scheme: spacing in {5,15,25,35,45,65,85} and edge code in {12,96,48,24,32}.
			// The spacing becomes pa1 = (spacing + 15) / 10, so 25 gives 4. Edge code 12 is
			// rewritten to 120 before scaling, which gives tauscher.kantl 1200.
			if 
			(
				basständ1 != 5 &&
				basständ1 != 15 &&
				basständ1 != 25 &&
				basständ1 != 35 &&
				basständ1 != 45 &&
				basständ1 != 65 &&
				basständ1 != 85
			)
			{
				polbtyp1 = 1;
			}
			else
			{
				if 
				(
					kantl == 12 ||
					kantl == 96 ||
					kantl == 48 ||
					kantl == 24 ||
					kantl == 32
				)
				{
					if (kantl == 12)
						kantl = 120;
					tauscher.kantl = kantl * 10;
					tauscher.pa1 = (basständ1 + 15) / 10;
					polbtyp1 = 0;
				}
				else
				{
					polbtyp1 = 1;					
				}
			}

			// Same first-scheme test for side 2. It reads the local kantl, which the side 1 branch
			// may already have changed from 12 to 120; that is why 120 is accepted here.
			if 
			(
				basständ2 != 5 &&
				basständ2 != 15 &&
				basständ2 != 25 &&
				basständ2 != 35 &&
				basständ2 != 45 &&
				basständ2 != 65 &&
				basständ2 != 85
			)
			{
				polbtyp2 = 1;
			}
			else
			{
				if 
				(
					kantl == 12 ||
					kantl == 96 ||
					kantl == 48 ||
					kantl == 24 ||
					kantl == 32 ||
					kantl == 120
				)
				{
					tauscher.kantl = kantl * 10;
					tauscher.pa2 = (basständ2 + 15) / 10;
					polbtyp2 = 0;
				}
				else
				{
					polbtyp2 = 1;					
				}
			}

			// Second scheme: spacing in {5,20,40,60,80,12} plus a longer list of edge codes. For
			// example, spacing 20 gives pa1 = 3.5, and spacing 12 is fixed at 13.5. Each matching
			// block overwrites tauscher.kantl and pa1, so the last match wins.
			if 
			(
				(basständ1 == 5 ||
				basständ1 == 20 ||
				basständ1 == 40 ||
				basständ1 == 60 ||
				basständ1 == 80 ||
				basständ1 == 12
				)
			)
			{
				if 
				(
					kantl == 2 ||
					kantl == 3 ||
					kantl == 4 ||
					kantl == 5 ||
					kantl == 6 ||
					kantl == 7 ||
					kantl == 8 ||
					kantl == 9 ||
					kantl == 10 ||
					kantl == 12 ||  
					kantl == 14 ||
					kantl == 16 ||
					kantl == 18 ||
					kantl == 20 ||
					kantl == 24 ||
					kantl == 27 ||
					kantl == 30 ||
					kantl == 32 ||
					kantl == 36 ||
					kantl == 40 ||
					kantl == 50 ||
					kantl == 120
				)
				{
					tauscher.pa1 = (basständ1 + 15) / 10;
					if (basständ1 == 12)
					{
						tauscher.pa1 = 13.5;
					}
					tauscher.kantl = kantl * 10;
					kantltyp1 = 0;
				}
				else
				{
					kantltyp1 = 1;
				}              
			}
			else
			{
				kantltyp1 = 1;
			}

			// Side 2 version of the second scheme. Unlike side 1, its edge list does not contain
			// 120.
			if 
			(
				(basständ2 == 5 ||
				basständ2 == 20 ||
				basständ2 == 40 ||
				basständ2 == 60 ||
				basständ2 == 80 ||
				basständ2 == 12
				)
			)
			{
				if 
				(
					kantl == 2 ||
					kantl == 3 ||
					kantl == 4 ||
					kantl == 5 ||
					kantl == 6 ||
					kantl == 7 ||
					kantl == 8 ||
					kantl == 9 ||
					kantl == 10 ||
					kantl == 12 ||  
					kantl == 14 ||
					kantl == 16 ||
					kantl == 18 ||
					kantl == 20 ||
					kantl == 24 ||
					kantl == 27 ||
					kantl == 30 ||
					kantl == 32 ||
					kantl == 36 ||
					kantl == 40 ||
					kantl == 50
				)
				{
					tauscher.pa2 = (basständ2 + 15) / 10;
					if (basständ2 == 12)
					{
						tauscher.pa2 = 13.5;
					}
					tauscher.kantl = kantl * 10;
					kantltyp2 = 0;
				}
				else
				{
					kantltyp2 = 1;
				}  
			}
			else
			{
				kantltyp2 = 1;
			}                              

			// Both sides must satisfy the same scheme; a mixed match is rejected. kl is the edge
			// length in metres: edge code 24 gives kantl 240 and kl 0.24.
			if ((polbtyp1 == 0 && polbtyp2 == 0) || (kantltyp1 == 0 && kantltyp2 == 0))
			{
				tauscher.kl = tauscher.kantl / 1000d;
			}
			else
			{
                throw new WinpolyException(WinpolyExceptionType.EvbetotypUngültig, false);
			}

            // Requested height limits: below 150 is rejected, above 1500 is rejected, and edge 240
            // also rejects anything above 1000.
            int anghohe = int.Parse(tauscher.BasisTyp.Substring(7, 4));

       		if (anghohe < 150) 
			{
                WinpolyException ex = new WinpolyException(WinpolyExceptionType.BreiteUngültig, "Fehlermeldungen.AktiveBreiteZuKlein", false, new[] { new PhysicalQuantityParameter(PhysicalQuantityType.Length, 150, true) });
                throw ex;
			}

            if ((tauscher.kantl == 240) && (anghohe > 1000))
                {
                    WinpolyException ex1 = new WinpolyException(WinpolyExceptionType.BreiteUngültig, "Fehlermeldungen.AktiveBreiteZuGross", false, new[]{
                        new PhysicalQuantityParameter(PhysicalQuantityType.Length, tauscher.kantl, true),
						new PhysicalQuantityParameter(PhysicalQuantityType.Length, 1000, true)});
                    throw ex1;
                }
            if (anghohe > 1500) 
			{
                WinpolyException ex2 = new WinpolyException(WinpolyExceptionType.BreiteUngültig, "Fehlermeldungen.AktiveBreiteZuGross", false, new[]{
                    new PhysicalQuantityParameter(PhysicalQuantityType.Length, tauscher.kantl, true),
                    new PhysicalQuantityParameter(PhysicalQuantityType.Length, 1500, true)});
                throw ex2;
			}

            // An inlet temperature above 800 on either side is allowed only when the material is
            // not a standard material.
            if (tauscher.temp11 > 800d || tauscher.temp21 > 800d)
            {
                if (GDUtilities.IstStandardMaterial(tauscher.Material, tauscher.lambda_mat))
                {
                    WinpolyException ex3 = new WinpolyException(WinpolyExceptionType.TemperaturenUngültig, "Fehlermeldungen.StandardMaterialNichtMöglich", false,
                        new[] { new PhysicalQuantityParameter(PhysicalQuantityType.Temperature, 800, true) });
                    throw ex3;
                }
            }

            // kantl / 10 gives back the edge code, so edges 240 and 480 limit the flange m_Flansch
            // to at most 25.
            int kanteninteger = (int)(tauscher.kantl / 10d);
			switch (kanteninteger)
			{
				case 24:
				{
                    if (tauscher.m_Flansch > 25d)
					{
                        WinpolyException ex4 = new WinpolyException(WinpolyExceptionType.KantenlängeUngültig, "Fehlermeldungen.MaxFlanschFürKantenlängeÜberschritten", false,
                            new[] { new PhysicalQuantityParameter(PhysicalQuantityType.Length, 25, true) });
                        throw ex4;
					}
					break;
				}

				case 48:
				{
                    if (tauscher.m_Flansch > 25d)
					{
                        WinpolyException ex4 = new WinpolyException(WinpolyExceptionType.KantenlängeUngültig, "Fehlermeldungen.MaxFlanschFürKantenlängeÜberschritten", false,
                            new[] { new PhysicalQuantityParameter(PhysicalQuantityType.Length, 25, true) });
                        throw ex4;
					}
					break;
				}
            }

			tauscher.anghohe = int.Parse(tauscher.BasisTyp.Substring(7, 4));

			// Plate count: nl = (height - (pa1 + pa2 + dicht)) / (one pitch pa1 + pa2 + 2 *
			// mat_dicke), rounded up, and the height is rebuilt from nl, so the result is never
			// below the request. Example: height 500, pa1 = pa2 = 4, mat_dicke 0.5 gives (500 - 9)
			// / 9 = 54.6, so nl = 55 and the height becomes 55 * 9 + 9 = 504.
			tauscher.nl = (tauscher.anghohe - (tauscher.pa1 + tauscher.pa2 + dicht)) / (tauscher.pa1 + tauscher.pa2 + 2*tauscher.mat_dicke);
			tauscher.nl = Math.Ceiling(tauscher.nl);
			tauscher.anghohe = (tauscher.nl * (tauscher.pa1 + tauscher.pa2 + 2*tauscher.mat_dicke) + (tauscher.pa1 + tauscher.pa2 + dicht));

			// Convert.ToInt32 rounds to the nearest integer. The suffix is "05" only when
			// mat_dicke is exactly 0.5.
			int intAnghohe = Convert.ToInt32(tauscher.anghohe);
            string test = tauscher.mat_dicke == 0.5 ? "05" : "00";
            // The result type keeps the first 7 characters and inserts the rounded height padded
            // to 4 digits, so 504 becomes "0504".
            tauscher.ErgebnisBasisTyp = tauscher.BasisTyp.Substring(0, 7) + intAnghohe.ToString().PadLeft(4, '0') + "." + test;

			tauscher.ah = tauscher.anghohe / 1000d;


			// Geometry order: hydr_diam sets c1, c2, s1 and s2 for ripp_area; heiz_area and
			// ripp_area feed ges_area; ges_area and spalt_vol feed pack_dicht; pack_dicht feeds
			// ueb_area. frei_quer supplies a_frei, which stoff_wert needs.
			hydr_diam(tauscher);
			ripp_area(tauscher);
			heiz_area(tauscher);
			ges_area(tauscher);
			spalt_vol(tauscher);			
			pack_dicht(tauscher);			
			ueb_area(tauscher);
			frei_quer(tauscher);

			// Both efficiencies start at 0.5. Each pass evaluates fluid properties for the current
			// guess, lets wirk_grad solve p1 and p2, and re-evaluates with them. The loop ends
			// when both mean temperatures are within 10 of their values before the re-evaluation.
			double wirk_tp1 = 0.5, wirk_tp2 = 0.5;
			double mean1, mean2;

			do
			{
				stoff_wert(tauscher, wirk_tp1, wirk_tp2);
				wirk_grad(tauscher, ref wirk_tp1, ref wirk_tp2);
				mean1 = tauscher.mitt_temp1;
				mean2 = tauscher.mitt_temp2;
				wirk_tp1 = tauscher.p1;
				wirk_tp2 = tauscher.p2;
				// This second stoff_wert call leaves temp12, temp22, densities, cf and st matching
				// the final p1 and p2, which the pressure-loss step reads.
				stoff_wert(tauscher, wirk_tp1, wirk_tp2);
			} while (!(tauscher.mitt_temp1 + 10 >= mean1 && tauscher.mitt_temp1 - 10 <= mean1 && tauscher.mitt_temp2 + 10 >= mean2 && tauscher.mitt_temp2 - 10 <= mean2));

			druck_verl_und_resultatwerte(tauscher);

            BerechneVolumenUndGeschwindigkeit(tauscher);
            BerechneEffizienz(tauscher);

            // Wet-bulb temperatures are taken at the outlet dry temperatures with the unchanged
            // inlet absolute humidities.
            tauscher.FeuchtTemperatur12 = new HX(tauscher.nP1).FeuchtTemperaturBeiTrockenTemperaturUndAbsoluterFeuchte(tauscher.temp12, tauscher.nX1);
            tauscher.FeuchtTemperatur22 = new HX(tauscher.nP2).FeuchtTemperaturBeiTrockenTemperaturUndAbsoluterFeuchte(tauscher.temp22, tauscher.nX2);

            tauscher.m_ProduktTyp = "GD-" + tauscher.ErgebnisBasisTyp;
            // Berechnet is set only after every step has succeeded.
            tauscher.Berechnet = true;
		}
        }

        /// <summary>
        /// Clamps only from above; values below the limit, negative ones included, pass unchanged.
        /// </summary>
        private static void BegrenzeWirkungsGrad(ref double p)
        {
            if (p > m_MaxRückWärmezahl)
            {
                p = m_MaxRückWärmezahl;
            }
        }

        /// <summary>
        /// A zero amount on either side is rejected with a message chosen by stream type. Other
        /// stream types pass this check but are rejected in Berechnen. A null or empty BasisTyp is
        /// rejected here, but its length is not checked.
        /// </summary>
        private static void PrüfeEingaben(GD tauscher)
        {
            switch (tauscher.m_StromTyp)
            {
                case AllgemeineTypen.VolumenstromTyp.Massenstrom:
                    if (tauscher.Menge1 == 0.0)
                    {
                        throw new WinpolyException(WinpolyExceptionType.MassenstromFortluftNichtDefiniert, false);
                    }
                    if (tauscher.Menge2 == 0.0)
                    {
                        throw new WinpolyException(WinpolyExceptionType.MassenstromAussenluftNichtDefiniert, false);
                    }
                    break;
                case AllgemeineTypen.VolumenstromTyp.EffektivesVolumen:
                    if (tauscher.Menge1 == 0.0)
                    {
                        throw new WinpolyException(WinpolyExceptionType.VolumenstromFortluftNichtDefiniert, false);
                    }
                    if (tauscher.Menge2 == 0.0)
                    {
                        throw new WinpolyException(WinpolyExceptionType.VolumenstromAussenluftNichtDefiniert, false);
                    }
                    break;
            }
            if (string.IsNullOrEmpty(tauscher.BasisTyp))
            {
                throw new WinpolyException(WinpolyExceptionType.EvbetotypUngültig, false);
            }
        }

        /// <summary>
        /// c1 and c2 are looked up from the spacing: 2 gives 5, 3 gives 10, 4 gives 12, 5 gives
        /// 14.2, 6 gives 16.7, 8 gives 19.1 and 10 gives 21. Any other spacing leaves c at 0. y is
        /// the spacing minus wall thickness sr.
        /// </summary>
        private static void hydr_diam(GD tauscher)
        {
			double y1, y2;

			y1 = tauscher.pa1 - tauscher.sr1;
			y2 = tauscher.pa2 - tauscher.sr2;
			tauscher.c1 = 0;
			tauscher.c2 = 0;

			if (tauscher.pa1 == 2)
			{
				tauscher.c1 = 5;
			}

			if (tauscher.pa1 == 3)
			{
				tauscher.c1 = 10;
			}

			if (tauscher.pa1 == 4)
			{
				tauscher.c1 = 12;
			}

			if (tauscher.pa1 == 5)
			{
				tauscher.c1 = 14.2;
			}

			if (tauscher.pa1 == 6)
			{
				tauscher.c1 = 16.7;
			}

			if (tauscher.pa1 == 8)
			{
				tauscher.c1 = 19.1;
			}

			if (tauscher.pa1 == 10)
			{
				tauscher.c1 = 21;
			}

            // The channel is a triangle of base c and height y. s is the flank length, a the area
            // and b the wetted perimeter, and dh = 4a / b, converted to metres. Example: pa1 4,
            // sr1 0.1, c1 12 give y 3.9, s1 7.156, a 23.4, b 26.21 and dh1 about 0.00357.
            tauscher.s1 = Math.Sqrt(tauscher.c1 * tauscher.c1 / 4 + y1 * y1);
			double a = y1 * tauscher.c1 / 2;
            double b = 2 * tauscher.s1 + (tauscher.c1 - tauscher.sr1);
			tauscher.dh1 = 4 * a / b / 1000;

			if (tauscher.pa2 == 2)
			{
				tauscher.c2 = 5;
			}

			if (tauscher.pa2 == 3)
			{
				tauscher.c2 = 10;
			}

			if (tauscher.pa2 == 4)
			{
				tauscher.c2 = 12;
			}

			if (tauscher.pa2 == 5)
			{
				tauscher.c2 = 14.2;
			}

			if (tauscher.pa2 == 6)
			{
				tauscher.c2 = 16.7;
			}

			if (tauscher.pa2 == 8)
			{
				tauscher.c2 = 19.1;
			}

			if (tauscher.pa2 == 10)
			{
				tauscher.c2 = 21;
			}

            tauscher.s2 = Math.Sqrt(tauscher.c2 * tauscher.c2 / 4 + y2 * y2);
			double a1 = y2 * tauscher.c2 / 2;
            double b1 = 2 * tauscher.s2 + (tauscher.c2 - tauscher.sr2);
			tauscher.dh2 = 4 * a1 / b1 / 1000;
		}

		/// <summary>
		/// tr is the number of corrugations over a width of 2000 at pitch c. The fin area
		/// multiplies it by the usable edge length (kl minus 0.04), both flanks, a 0.95 factor and
		/// the flank length s. This reads c1 and c2 before wirk_grad overwrites them.
		/// </summary>
		private static void ripp_area(GD tauscher)
        {
			double x1, x2;
			x1 = 2000 / tauscher.c1;
			x2 = 2000 / tauscher.c2;
			tauscher.tr1 = x1;
			tauscher.tr2 = x2;
			tauscher.a_ripp1 = tauscher.tr1 * (tauscher.kl - .04) * 2 * .95 * tauscher.s1 / 1000;
			tauscher.a_ripp2 = tauscher.tr2 * (tauscher.kl - .04) * 2 * .95 * tauscher.s2 / 1000;
		}

		private static void heiz_area(GD tauscher)
		{
			// Both plate faces of a kl by kl square count as primary area, the same for each side.
			tauscher.a_heiz1 = 2 * tauscher.kl * tauscher.kl;
			tauscher.a_heiz2 = 2 * tauscher.kl * tauscher.kl;
		}

		private static void ges_area(GD tauscher)
		{
			tauscher.a_ges1 = tauscher.a_heiz1 + tauscher.a_ripp1;
			tauscher.a_ges2 = tauscher.a_heiz2 + tauscher.a_ripp2;
		}

		private static void spalt_vol(GD tauscher)
		{
			// Gap volume of one channel: spacing in metres times the plate square.
			tauscher.v_spalt1 = tauscher.pa1 / 1000 * tauscher.kl * tauscher.kl;
			tauscher.v_spalt2 = tauscher.pa2 / 1000 * tauscher.kl * tauscher.kl;
		}

		private static void pack_dicht(GD tauscher)
		{
			// Surface density: total transfer area per channel volume.
			tauscher.b1 = tauscher.a_ges1 / tauscher.v_spalt1;
			tauscher.b2 = tauscher.a_ges2 / tauscher.v_spalt2;
		}

		private static void ueb_area(GD tauscher)
		{
			double x, x1, x2;

			x = tauscher.kl * tauscher.kl * tauscher.ah;
			// Each side's share of one plate pitch, times its surface density and the block volume
			// kl * kl * ah, gives the side's transfer area.
			x1 = tauscher.pa1 * tauscher.b1 / (tauscher.pa1 + tauscher.pa2 + 2* tauscher.mat_dicke);
			x2 = tauscher.pa2 * tauscher.b2/ (tauscher.pa1 + tauscher.pa2 + 2* tauscher.mat_dicke);
			tauscher.a_ueb1 = x1 * x;
			tauscher.a_ueb2 = x2 * x;
		}

		private static void frei_quer(GD tauscher)
		{
			double x, x1;

			// phi is the side's share of one pitch. For example pa1 = pa2 = 4 and mat_dicke 0.5
			// give phi 4 / 9 = 0.444, so kl 0.24 and ah 0.504 give a_frei1 about 0.0538.
			tauscher.phi1 = tauscher.pa1 / (tauscher.pa1 + tauscher.pa2 + 2 * tauscher.mat_dicke);
			tauscher.phi2 = tauscher.pa2 / (tauscher.pa1 + tauscher.pa2 + 2 * tauscher.mat_dicke);
			x = tauscher.kl * tauscher.ah;
			x1 = x * tauscher.phi1;
			tauscher.a_frei1 = x1;
			x1 = x * tauscher.phi2;
			tauscher.a_frei2 = x1;
		}

		/// <summary>
		/// Evaluates gas properties at the mean temperatures converted to kelvin by adding 273:
		/// viscosity by the Sutherland form, cp, and thermal conductivity from a fourth-order
		/// polynomial. From these it builds the Prandtl number, mass flux, Reynolds number and the
		/// Stanton number st used by wirk_grad.
		/// </summary>
		private static void stoff_wert(GD tauscher, double wirk_tp1, double wirk_tp2)
		{
			BerechneAustrittsTemperaturen(tauscher, wirk_tp1, wirk_tp2);

			BerechneMittlereTemperatur(tauscher);

			double temp2 = tauscher.mitt_temp2 + 273;
			double temp1 = tauscher.mitt_temp1 + 273;

			BerechneSpezifischesVolumenUndDichte(tauscher);

			tauscher.dynvisc1 = (1.4578 * Math.Pow(temp1, .5)) / (1 + 110.8 / temp1) / 1000000;
			tauscher.dynvisc2 = (1.4578 * Math.Pow(temp2, .5)) / (1 + 110.8 / temp2) / 1000000;


			BerechneSpezifischeWärmeKapazität(tauscher);

            tauscher.wlf1 = 0;
            tauscher.wlf2 = 0;
			double z = 4.8 * Math.Pow(10, -3);
			double z1 = 7.358 * Math.Pow(10, -5);
			double z2 = 1.182 * Math.Pow(10, -8);
			double z3 = 5.53 * Math.Pow(10, -13);
			double z4 = 2.1333 * Math.Pow(10, -16);
			double x = temp1;
			double x1 = temp2;
            double w = Math.Pow(temp1, 2);
            double w1 = Math.Pow(temp2, 2);
			tauscher.wlf1 = z + z1 * x - z2 * w - z3 * w*x + z4 * w*w;
			tauscher.wlf2 = z + z1 * x1 - z2 * w1 - z3 * w1*x1 + z4 * w1*w1;
			tauscher.prandtl1 = tauscher.dynvisc1 * tauscher.cp1 / tauscher.wlf1;
			tauscher.prandtl2 = tauscher.dynvisc2 * tauscher.cp2 / tauscher.wlf2;
			double y5 = Math.Pow(tauscher.prandtl1, .66);
			double z5 = Math.Pow(tauscher.prandtl2, .66);
			tauscher.msd1 = tauscher.masse1 / tauscher.a_frei1;
			tauscher.msd2 = tauscher.masse2 / tauscher.a_frei2;
			// Reynolds number from mass flux, hydraulic diameter and viscosity. Values below 300
			// are raised to 300, so only values above 8000, or NaN, reach the throwing branch.
			double y6 = tauscher.msd1 * tauscher.dh1 / tauscher.dynvisc1;
			double z6 = tauscher.msd2 * tauscher.dh2 / tauscher.dynvisc2;
			y6 = (y6 < 300) ? 300 : y6;
			z6 = (z6 < 300) ? 300 : z6;

            double f = 0;

			// Three fitted ranges give f; cf uses the same power law in every range.
			if (y6 >= 300 && y6 < 1000)
			{
				f = 0.037928 - 0.004767 * Math.Log(y6);
				tauscher.cf1 = 1.26876 * Math.Pow(y6, -.59567);
			}
			else if (y6 >= 1000 && y6 < 2000)
			{
				f = 0.03634 * Math.Pow(y6, -.285622);
				tauscher.cf1 = 1.26876 * Math.Pow(y6, -.59567);
			}
			else if (y6 >= 2000 && y6 <= 8000)
			{
				f = 0.0082 - 0.0005 * Math.Log(y6);
				tauscher.cf1 = 1.26876 * Math.Pow(y6, -.59567);
			}
			else
			{
                throw new WinpolyException(WinpolyExceptionType.BerechnungGescheitert, false);
			}

            double f1=0;
			if (z6 >= 300 && z6 < 1000)
			{
				f1 = 0.037928 - 0.004767 * Math.Log(z6);
				tauscher.cf2 = 1.26876 * Math.Pow(z6, -.59567);
			}
			else if (z6 >= 1000 && z6 < 2000)
			{
				f1 = 0.03634 * Math.Pow(z6, -.285622);
				tauscher.cf2 = 1.26876 * Math.Pow(z6, -.59567);
			}
			else if (z6 >= 2000 && z6 <= 8000)
			{
				f1 = 0.0082 - 0.0005 * Math.Log(z6);
				tauscher.cf2 = 1.26876 * Math.Pow(z6, -.59567);
			}
			else
			{
                throw new WinpolyException(WinpolyExceptionType.BerechnungGescheitert, false);
			}

			// Dividing f by Pr^0.66 gives the Stanton number.
			tauscher.st1 = f / y5;
			tauscher.st2 = f1 / z5;
		}

		private static void BerechneSpezifischeWärmeKapazität(GD tauscher)
        {
            double temp2 = tauscher.mitt_temp2 + 273;
            double temp1 = tauscher.mitt_temp1 + 273;

			// Cubic fit in kelvin; at 293 K it gives about 1000.5.
			tauscher.cp1 = 1000d - .11488d * temp1 + .00045855d * Math.Pow(temp1, 2) - .000000206400d * Math.Pow(temp1, 3);
			tauscher.cp2 = 1000d - .11488d * temp2 + .00045855d * Math.Pow(temp2, 2) - .000000206400d * Math.Pow(temp2, 3);
		}

		private static void BerechneMittlereTemperatur(GD tauscher)
		{
			// Weighted 0.7 / 0.3 toward the own inlet, using inlet temperatures only: temp11 20
			// and temp21 0 give mitt_temp1 14 and mitt_temp2 6.
			tauscher.mitt_temp1 = 0.7d * tauscher.temp11 + 0.3d * tauscher.temp21;
			tauscher.mitt_temp2 = 0.7d * tauscher.temp21 + 0.3d * tauscher.temp11;
		}

		private static void BerechneSpezifischesVolumenUndDichte(GD tauscher)
		{
            // Outlet densities follow the current outlet temperatures. Inlet values Rho11 and
            // Rho21 come from Berechnen, and the mean specific volumes average inlet and outlet.
            tauscher.Rho12 = BerechneDichte(tauscher.temp12, tauscher.nP1, tauscher.nX1 / 1000);
            tauscher.Rho22 = BerechneDichte(tauscher.temp22, tauscher.nP2, tauscher.nX2 / 1000);
			tauscher.vol11_spez = 1 / tauscher.Rho11;
			tauscher.vol21_spez = 1 / tauscher.Rho21;
			tauscher.vol12_spez = 1 / tauscher.Rho12;
			tauscher.vol22_spez = 1 / tauscher.Rho22;
			tauscher.vol1_spez_mitt = (tauscher.vol11_spez + tauscher.vol12_spez) / 2d;
			tauscher.vol2_spez_mitt = (tauscher.vol21_spez + tauscher.vol22_spez) / 2d;
		}

		private static void BerechneAustrittsTemperaturen(GD tauscher, double wirk_tp1, double wirk_tp2)
		{
			// Each outlet moves the given fraction of the inlet difference toward the other inlet;
			// with inlets 20 and 0 and efficiencies 0.5 both outlets are 10.
			tauscher.temp22 = wirk_tp2 * (tauscher.temp11 - tauscher.temp21) + tauscher.temp21;
			tauscher.temp12 = wirk_tp1 * (tauscher.temp21 - tauscher.temp11) + tauscher.temp11;
		}

		private static void wirk_grad(GD tauscher, ref double wirk_fikt1, ref double wirk_fikt2)
		{
			// alfa is the heat transfer coefficient from St * G * cp. x is the fin parameter from
			// alfa, wall conductivity lambda_mat and wall thickness sr, and y3 scales it by half
			// the spacing.
			tauscher.alfa1 = tauscher.st1 * tauscher.msd1 * tauscher.cp1;
			tauscher.alfa2 = tauscher.st2 * tauscher.msd2 * tauscher.cp2;

            double x = Math.Sqrt(2000 * tauscher.alfa1 / (tauscher.lambda_mat * tauscher.sr1));
            double x1 = Math.Sqrt(2000 * tauscher.alfa2 / (tauscher.lambda_mat * tauscher.sr2));

			double y3 = x * tauscher.pa1 / 2000;
			double y4 = x1 * tauscher.pa2 / 2000;

			// Fin efficiency comes from an exponential fit. The surface efficiency weights it by
			// the fin share of the total area.
			tauscher.ripp1_wirk = 1.1093 * Math.Pow(2.718282, -.3934 * y3) * 0.35d;
			tauscher.ripp2_wirk = 1.1093 * Math.Pow(2.718282, -.3934 * y4) * 0.35d;
			tauscher.ob1_wirk = 1 - (tauscher.a_ripp1 / tauscher.a_ges1) * (1 - tauscher.ripp1_wirk);
			tauscher.ob2_wirk = 1 - (tauscher.a_ripp2 / tauscher.a_ges2) * (1 - tauscher.ripp2_wirk);

			// k combines both film resistances in series, with side 1 referred to side 2 through
			// the area ratio a_ueb1 / a_ueb2.
			double w3 = 1 / (tauscher.ob2_wirk * tauscher.alfa2) + 1 / (tauscher.a_ueb1 / tauscher.a_ueb2 * tauscher.ob1_wirk * tauscher.alfa1);
			tauscher.k = 1 / w3;

			// c1 and c2 are overwritten here with heat capacity rates, replacing the corrugation
			// pitch set by hydr_diam; later readers such as the serial formula see the rates. NTU
			// = area * k / rate.
			tauscher.c1 = tauscher.masse1 * tauscher.cp1;
			tauscher.c2 = tauscher.masse2 * tauscher.cp2;
			tauscher.verh_c = tauscher.c1 / tauscher.c2;
			tauscher.ntu1 = tauscher.a_ueb1 * tauscher.k / tauscher.c1;
			tauscher.ntu2 = tauscher.a_ueb2 * tauscher.k / tauscher.c2;

            while (true)
            {
                double f = 0;
                double f1 = 0;
                double f2 = 0;
                double f3 = 0;
                double t = 1;
                double t1 = 1;


                // Double series: the outer sum over m uses ntu1^m / m!, with t holding m!. The
                // inner sum over n > m uses (n - m) * ntu2^n / n!, where t1 grows from m! to n!.
                // Each sum stops once a term is at most 1/10000 of its running total, or at index
                // 100.
                for (int val = 0; val <= 100; val++)
                {
                    f2 = 0;
                    if (val > 0)
                    {
                        t *= (val);
                    }
                    t1 = t;
                    for (int val1 = val + 1; val1 < 100; val1++)
                    {
                        t1 *= val1;
                        f3 = (Math.Pow(tauscher.ntu2, val1) * (val1 - val)) / t1;
                        f2 += f3;
                        if (f3 <= f2 / 10000)
                        {
                            break;
                        }
                    }
                    if (val > 0)
                    {
                        f1 = f2 * Math.Pow(tauscher.ntu1, val) / t;
                    }
                    else
                    {
                        f1 = f2 * Math.Pow(tauscher.ntu1, val);
                    }
                    f += f1;
                    if (f1 <= f / 10000)
                    {
                        break;
                    }
                }
                tauscher.p1 = 1 - (f * Math.Exp(-tauscher.ntu1 - tauscher.ntu2)) / tauscher.ntu2;
                BegrenzeWirkungsGrad(ref tauscher.p1);
                // Nothing in this loop changes ntu1 or ntu2, so a second pass reproduces p1 and
                // the loop ends after at most two passes. The ref parameter passes the result back
                // to the caller.
                if (Math.Round(tauscher.p1, 3) == Math.Round(wirk_fikt1, 3))
                {
                    break;
                }
                else
                {
                    wirk_fikt1 = tauscher.p1;
                }
            }

            // Mirror of the first loop with the roles of ntu1 and ntu2 swapped. Here t1 holds the
            // outer factorial and t the inner one.
            while (true)
            {
                double f = 0;
                double f1 = 0;
                double f2 = 0;
                double f3 = 0;
                double t = 1;
                double t1 = 1;

                for (int val = 0; val <= 100; val++)
                {
                    f2 = 0;
                    if (val > 0)
                    {
                        t1 *= val;
                    }
                    t = t1;
                    for (int val1 = val + 1; val1 < 100; val1++)
                    {
                        t *= val1;
                        f3 = Math.Pow(tauscher.ntu1, val1) * (val1 - val) / t;
                        f2 += f3;
                        if (f3 <= f2 / 10000)
                        {
                            break;
                        }
                    }
                    if (val > 0)
                    {
                        f1 = f2 * Math.Pow(tauscher.ntu2, val) / t1;
                    }
                    else
                    {
                        f1 = f2 * Math.Pow(tauscher.ntu2, val);
                    }
                    f += f1;
                    if (f1 <= f / 10000)
                    {
                        break;
                    }
                }
                tauscher.p2 = 1 - (f * Math.Exp(-tauscher.ntu2 - tauscher.ntu1)) / tauscher.ntu1;
                BegrenzeWirkungsGrad(ref tauscher.p2);
                if (Math.Round(tauscher.p2, 3) == Math.Round(wirk_fikt2, 3))
                {
                    break;
                }
                else
                {
                    wirk_fikt2 = tauscher.p2;
                }
            }
		}

		private static void druck_verl_und_resultatwerte(GD tauscher)
        {
            // x is the ratio of transfer area to free cross-section.
            double x = tauscher.a_ueb1 / tauscher.a_frei1;
            double x1 = tauscher.a_ueb2 / tauscher.a_frei2;

            double y = 1.185;
            double z = -.08;


            // Pressure drop = G^2 * v_in / 2 times the sum of an inlet term using y, an
            // acceleration term from the outlet/inlet volume ratio, and a friction term cf * x *
            // v_mean / v_in, minus an outlet term using z.
            double y1 = Math.Pow(tauscher.msd1, 2) * tauscher.vol11_spez / 2;
            double z1 = y + 1 - Math.Pow(tauscher.phi1, 2);
            double z2 = 2 * (tauscher.vol12_spez / tauscher.vol11_spez - 1);
            double z3 = (tauscher.cf1 * x) * tauscher.vol1_spez_mitt / tauscher.vol11_spez;
            double z4 = 1 - Math.Pow(tauscher.phi1, 2) - z * (tauscher.vol12_spez / tauscher.vol11_spez);
			tauscher.druckv1 = (y1 * (z1 + z2 + z3 - z4));

			double y2 = Math.Pow(tauscher.msd2, 2) * (tauscher.vol21_spez / 2);
			double z5 = y + 1 - Math.Pow(tauscher.phi2, 2);
			double z6 = 2 * (tauscher.vol22_spez / tauscher.vol21_spez - 1);
			double z7 = (tauscher.cf2 * x1) * tauscher.vol2_spez_mitt / tauscher.vol21_spez;
			double z8 = 1 - Math.Pow(tauscher.phi2, 2) - z * (tauscher.vol22_spez / tauscher.vol21_spez);
			tauscher.druckv2 = (y2 * (z5 + z6 + z7 - z8));

            BerechneLeistung(tauscher);
            // Two units in series: p' = (2p - (1 + R)p^2) / (1 - R p^2) with R = c1 / c2; for R 1
            // and p 0.5 this gives 0.667. Outlet temperatures, densities and power are then
            // recomputed, and the single-unit pressure losses are doubled.
            if (tauscher.InSerieGeschaltet)
            {
                tauscher.p1 = (2*tauscher.p1 - (1 + (tauscher.c1/tauscher.c2))*tauscher.p1*tauscher.p1) / (1 - (tauscher.c1/tauscher.c2)*(tauscher.p1*tauscher.p1));
                BegrenzeWirkungsGrad(ref tauscher.p1);
                tauscher.p2 = (2 * tauscher.p2 - (1 + (tauscher.c2 / tauscher.c1)) * tauscher.p2 * tauscher.p2) / (1 - (tauscher.c2 / tauscher.c1) * (tauscher.p2 * tauscher.p2));
                BegrenzeWirkungsGrad(ref tauscher.p2);

                BerechneAustrittsTemperaturen(tauscher, tauscher.p1, tauscher.p2);
                BerechneSpezifischesVolumenUndDichte(tauscher);

                tauscher.druckv1 = tauscher.druckv1 + tauscher.druckv1;
                tauscher.druckv2 = tauscher.druckv2 + tauscher.druckv2;

                BerechneMittlereTemperatur(tauscher);
                BerechneSpezifischeWärmeKapazität(tauscher);
                BerechneLeistung(tauscher);
            }
            tauscher.MaxDifferenzDruck = GDUtilities.HoleMaximalenDifferenzDruckWert(tauscher);
            tauscher.MaxÜberdruckGegenUmgebung = GDUtilities.HoleMaximalenÜberdruckGegenUmgebnung(tauscher);
		}

        private static void BerechneLeistung(GD tauscher)
        {
            // Heat flow on side 1 from mass flow, cp / 1000 and the side 1 temperature drop;
            // masse1 1.2, cp1 1000 and a 10-degree drop give 12. It is positive when side 1 cools.
            tauscher.Mleistg = tauscher.masse1 * (tauscher.cp1 / 1000) * (tauscher.temp11 - tauscher.temp12);
        }

        private static void BerechneVolumenUndGeschwindigkeit(GD tauscher)
        {
            // Hourly volumes at inlet and outlet. The velocities use the inlet volume per second
            // over a cross-section built from GDUtilities values, divided by 1000 * 1000.
            tauscher.Volumen1Eintritt = tauscher.masse1 * 3600 / tauscher.Rho11;
            tauscher.Volumen1Austritt = tauscher.masse1 * 3600 / tauscher.Rho12;
            tauscher.Volumen2Eintritt = tauscher.masse2 * 3600 / tauscher.Rho21;
            tauscher.Volumen2Austritt = tauscher.masse2 * 3600 / tauscher.Rho22;

            double plattenQuerschnitt = GDUtilities.HoleHöhe(tauscher)*GDUtilities.HolePlattenquadrat(tauscher)/(1000*1000);
            tauscher.Geschwindigkeit1 = tauscher.Volumen1Eintritt / 3600 / plattenQuerschnitt;
            tauscher.Geschwindigkeit2 = tauscher.Volumen2Eintritt / 3600 / plattenQuerschnitt;
        }

        private static void BerechneEffizienz(GD tauscher)
        {
            // Effectiveness is computed from both mass flows and p2, then capped at the same limit
            // as p1 and p2.
            tauscher.SensibleEffektivitätTrocken = UIUtilities.BerechneSensibleEffektivität(tauscher.masse1, tauscher.masse2, tauscher.p2);
            if (tauscher.SensibleEffektivitätTrocken > m_MaxRückWärmezahl)
            {
                tauscher.SensibleEffektivitätTrocken = m_MaxRückWärmezahl;
            }
        }

        private static double BerechneDichte(double temperatur, double p0, double absoluteFeuchte)
        {
            // The humidity argument is divided by 1000 once more before being passed to
            // HXFormeln.rho.
            double rho = HXFormeln.rho(p0, absoluteFeuchte / 1000, temperatur);

            return rho;
        }
	}
}
