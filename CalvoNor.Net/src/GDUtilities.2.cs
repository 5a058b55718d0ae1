/*
 * Static helpers that read values from a GD object, the tauscher, and turn them into option lists,
 * numbers, localized texts, warnings and a picture. Accessor methods copy single fields unchanged.
 * Text methods look up resource keys through TextService and format quantities through
 * UnitSystemManager. The series-connection flag InSerieGeschaltet, the support-frame flag
 * m_TragrahmenKonstruktion and the plate orientation steer several results at once, so changing
 * one of them affects the weight, price, image and pressure output together.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace CalvoNor.Net
{



	static class GDUtilities
	{
		public const string StandardMaterial = "Edelstahl 1.4301";
		public const double StandardLeitfähigkeit = 20.8;

		/// <summary>
		/// Builds a new list on each call holding 24, 48, 96 and 12 in that order, unsorted, so
		/// callers may change it freely.
		/// </summary>
		public static List<int> HoleKanten( int? abstand)
		{
			var kanten = new List<int>(  );
			kanten.Add( 24 );
			kanten.Add( 48 );
			kanten.Add( 96 );
			kanten.Add( 12 );
			return kanten;
		}

		public enum WarnungTyp
		{
			/// <summary>
			/// The member's value, 500, is cast to int and used as the Meldung code.
			/// </summary>
			DifferenzdruckZuGross = 500,
		};


		public static List<Meldung> HoleAktuelleMeldungen( UnitSystemManager unitSystemManager, GD tauscher, MeldungsTyp meldungsTyp )
		{
			var meldungen = new List<Meldung>();
			// Only the Warnung type can produce an entry. Any other type, or a pressure at or
			// below the maximum, returns an empty list, never null.
			if( meldungsTyp == MeldungsTyp.Warnung && tauscher.DifferenzDruck > tauscher.MaxDifferenzDruck )
			{
				string dieWarnmeldung = string.Format(
					TextService.Get( "Fehlermeldungen.DifferenzdruckZuGross" ),
					unitSystemManager.ConvertToDisplayText( PhysicalQuantityType.PressureDifference, tauscher.MaxDifferenzDruck, true, 0 ) );

				meldungen.Add( new Meldung( (int)WarnungTyp.DifferenzdruckZuGross, dieWarnmeldung, MeldungsTyp.Warnung, null ) );
			}
			return meldungen;
		}

		/// <summary>
		/// Returns a fresh list of six spacings, ascending from 15 to 85, whatever kante is.
		/// </summary>
		public static List<int> HolePlattenabstände( int? kante )
		{
			var abstände = new List<int>(  );
			abstände.Add( 15 );
			abstände.Add( 25 );
			abstände.Add( 35 );
			abstände.Add( 45 );
			abstände.Add( 65 );
			abstände.Add( 85 );
			return abstände;
		}

		public static int MaximaleAktiveBreite( int kante )
		{
			// Only edge 24 is limited to 1000. Every other value, including unknown ones, gets
			// 1500.
			if( kante == 24 ) return 1000;

			return 1500;
		}

		public static double HolePlattenquadrat( GD tauscher )
		{
			return tauscher.kantl;
		}

		public static double HoleFlansch( GD tauscher )
		{
			return tauscher.m_Flansch;
		}

		public static double HoleHöhe( GD tauscher )
		{
			return tauscher.anghohe;
		}

		public static double HolePlattenabstand1( GD tauscher )
		{
			return tauscher.pa1;
		}

		public static double HolePlattenabstand2( GD tauscher )
		{
			return tauscher.pa2;
		}

		public static double HoleMaterialDicke( GD tauscher )
		{
			return tauscher.mat_dicke;
		}

		public static double HoleWelldicke( GD tauscher )
		{
			return tauscher.welldicke;
		}

		public static double HoleAnzahlLagen( GD tauscher )
		{
			// Doubles nl, so nl = 5 gives 10 layers.
			return tauscher.nl*2;
		}

		public static String HolePlattenanordnung( GD tauscher )
		{
			if( tauscher.m_Plattenanordnung == GDTypen.Plattenanordnung.Stehend )
			{
				return TextService.Get( "Plattentauscher.Ausdruck.PlattenanordnungStehend" );
			}
			else
			{
				return TextService.Get( "Plattentauscher.Ausdruck.PlattenanordnungLiegend" );
			}
		}

		public static String HoleKonstruktion( GD tauscher )
		{
			if( tauscher.m_TragrahmenKonstruktion )
			{
				return TextService.Get( "frmMain.chkTragRahmen.Text" );
			}
			else
			{
				return TextService.Get( "GD.Ausdruck.StandardKonstruktion" );
			}
		}

		public static Image HoleTauscherBild( GD tauscher )
		{
			// A null tauscher gives no image instead of throwing.
			if( tauscher == null )
			{
				return null;
			}
			string art = "1fach";
			string richtung = "liegend";
			string mitGestell = "";
			if( tauscher.m_TragrahmenKonstruktion == true )
			{
				mitGestell = "_mit_Gestell";
			}
			if( tauscher.InSerieGeschaltet == true )
			{
				art = "2fach";
			}
			if( tauscher.m_Plattenanordnung == GDTypen.Plattenanordnung.Stehend )
			{
				richtung = "stehend";
			}
			// For example, a series-connected, standing unit with a frame yields
			// "GD_2fach_stehend_mit_Gestell". A name missing from the resources returns null, and
			// the cast passes that null through.
			string name = "GD_" + art + "_" + richtung + mitGestell;
			object value = CalvoNor.Net.Properties.Resources.ResourceManager.GetObject( name, CalvoNor.Net.Properties.Resources.Culture );
			return (Bitmap)value;
		}

		public static double HoleLänge( GD tauscher )
		{
			int länge;
			// kantl is truncated to int before matching, so 960.7 gives 1160. The lengths add 100
			// to 240 and 480 and 200 to 960 and 1200. Any other edge returns 0.
			switch( (int)tauscher.kantl )
			{
				case 240:
					länge = 340;
					break;
				case 480:
					länge = 580;
					break;
				case 960:
					länge = 1160;
					break;
				case 1200:
					länge = 1400;
					break;
				default:
					länge = 0;
					break;
			}
			return länge;
		}

		public static String HoleGewicht(UnitSystemManager unitSystemManager, GD tauscher, String nichtVorhandenText)
		{
			string gewicht = null;
			bool existiert;
			double wert = 0;
			// Only an explicitly set alternative weight is shown. Otherwise the caller's
			// placeholder text is returned.
			if( tauscher.m_ProjektDaten.IstAlternativGewichtGesetzt() == true )
			{
				wert = tauscher.m_ProjektDaten.AlternativGewicht;
				existiert = true;
			}
			else
			{
				existiert = false;
			}
			if( existiert == true )
			{
				gewicht = unitSystemManager.ConvertToDisplayText(PhysicalQuantityType.Weight,wert,true, 0);

				if( tauscher.InSerieGeschaltet == true )
				{
					gewicht = gewicht + " " + TextService.Get( "Allgemein.Ausdruck.ProStück" );
				}
			}
			else
			{
				gewicht = nichtVorhandenText;
			}
			return gewicht;
		}

		public static void HolePreis(GD tauscher, String preisNichtVorhanden, out String preisMitWährung, out String totalPreis)
		{
			double preis = tauscher.m_ProjektDaten.AlternativPreis;
			string währung = tauscher.m_ProjektDaten.Währung;
			// A price of zero or less counts as missing. "###0.00" always shows two decimals, so
			// 12.5 becomes "12.50".
			if( preis > 0 )
			{
				preisMitWährung = preis.ToString( "###0.00" ) + " " + währung;
			}
			else
			{
				preisMitWährung = preisNichtVorhanden;
			}
			// Only series units get a total, at twice the unit price. For example, 12.5 gives
			// "25.00". Otherwise totalPreis is null, not the placeholder.
			if( preis > 0 && tauscher.InSerieGeschaltet == true )
			{
				totalPreis = ( 2 * preis ).ToString( "###0.00" ) + " " + währung + " " + TextService.Get( "Allgemein.Ausdruck.Total" );
			}
			else
			{
				totalPreis = null;
			}
		}

		public static String HoleMaximalenDifferenzDruck( UnitSystemManager unitSystemManager, GD tauscher )
		{
			double MaxDruck = tauscher.MaxDifferenzDruck;
			// Formats the same MaxDifferenzDruck that the warning checks, but as a PressureLoss
			// quantity.
			string display = unitSystemManager.ConvertToDisplayText(PhysicalQuantityType.PressureLoss, MaxDruck, true, 0);
			return String.Format( TextService.Get( "Allgemein.Ausdruck.MaxDifferenzDruck" ), display );
		}
		public static double HoleMaximalenDifferenzDruckWert(GD tauscher)
		{
			// A support frame raises the limit from 20000 to 30000, which is returned as a double.
			int MaximalerDifferenzDruck = (tauscher.m_TragrahmenKonstruktion == true) ? 30000: 20000;
			return MaximalerDifferenzDruck;
		}
	}
}
