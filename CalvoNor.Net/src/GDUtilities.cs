/*
 * Helpers that read a GD exchanger object and turn its fields into values for selection lists,
 * messages, printouts and images. Callers pass the exchanger in, and most methods combine one or
 * two of its fields with TextService lookups or UnitSystemManager display conversions.
 * HoleAktuelleMeldungen relies on IstStandardMaterial, which checks the exchanger's material and
 * conductivity against AllgemeineParameter.WärmeleitfähigkeitKonstanten. The class holds no
 * fields, so calls can come in any order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using CalvoNor.Net.Dienste;
using CalvoNor.Net.Serialisierung;

namespace CalvoNor.Net
{
	static class GDUtilities
	{
		public const string StandardMaterial = "Edelstahl 1.4301";
		/// <summary>
		/// The enum values are cast to int and used as Meldung codes, with warnings at 500 and
		/// hints at 400 and above.
		/// </summary>
		public enum WarnungTyp
		{
			DifferenzdruckZuGross = 500
		}
		
		public enum HinweisTyp
		{
			AbschlussblecheSchützen = 400,
			MaterialEinsatzMussGeprüftWerden = 401
		}
		
		public const double StandardLeitfähigkeit = 20.8;
		
		/// <summary>
		/// Builds a new list on each call, holding these four values in this order, not sorted.
		/// </summary>
		public static List<int> HoleKanten(int? abstand)
		{
			List<int> nummernListe = new List<int>();
			nummernListe.Add(24);
			nummernListe.Add(48);
			nummernListe.Add(96);
			nummernListe.Add(12);
			
			return nummernListe;
		}
		
		/// <summary>
		/// Each check also tests meldungsTyp, so a Warnung request can only yield the pressure
		/// warning and a Hinweis request only the two hints. Any other type gets an empty list. For
		/// example, DifferenzDruck 25000 with MaxDifferenzDruck 20000 and type Warnung gives one
		/// message with code 500.
		/// </summary>
		public static List<Meldung> HoleAktuelleMeldungen(UnitSystemManager unitSystemManager, GD tauscher, MeldungsTyp meldungsTyp)
		{
			List<Meldung> meldungsTextListe = new List<Meldung>();
			
			if (meldungsTyp == MeldungsTyp.Warnung && tauscher.DifferenzDruck > tauscher.MaxDifferenzDruck)
			{
				string meldungsText = TextService.Get("Fehlermeldungen.DifferenzdruckZuGross");
				// The text resource is used as a format string, and its placeholder receives the
				// limit converted to the current display unit.
				meldungsText = string.Format(meldungsText, unitSystemManager.ConvertToDisplayText(PhysicalQuantityType.PressureDifference, tauscher.MaxDifferenzDruck));
				meldungsTextListe.Add(new Meldung((int)WarnungTyp.DifferenzdruckZuGross , meldungsText, MeldungsTyp.Warnung));
			}
			
			if (meldungsTyp == MeldungsTyp.Hinweis && !tauscher.m_MitStützrahmen)
			{
				string meldungsText = TextService.Get("Fehlermeldungen.AbschlussblecheSchützen");
				meldungsTextListe.Add(new Meldung((int)HinweisTyp.AbschlussblecheSchützen, meldungsText, MeldungsTyp.Hinweis));
			}
			// A material that is not in the list, or a listed one whose conductivity differs even
			// slightly, adds hint 401.
			if (meldungsTyp == MeldungsTyp.Hinweis && !IstStandardMaterial(tauscher.Material, tauscher.lambda_mat))
			{
				string meldungsText = TextService.Get("Fehlermeldungen.MaterialEinsatzMussGeprüftWerden");
				meldungsTextListe.Add(new Meldung((int)HinweisTyp.MaterialEinsatzMussGeprüftWerden, meldungsText, MeldungsTyp.Hinweis));
			}
			
			return meldungsTextListe;
		}
		
		public static List<int> HolePlattenabstände(int? kante)
		{
			List<int> nummernListe = new List<int>();
			nummernListe.Add(15);
			nummernListe.Add(25);
			nummernListe.Add(35);
			nummernListe.Add(45);
			nummernListe.Add(65);
			nummernListe.Add(85);
			return nummernListe;
		}
		
		/// <summary>
		/// Edge 24 gives 1000, and every other edge, including unlisted values, gives 1500.
		/// </summary>
		public static int MaximaleAktiveBreite(int kante)
		{
			if (kante == 24)
			{
				return 1000;
			}
			return 1500;
		}
		
		public static double HolePlattenquadrat(GD tauscher)
		{
			return tauscher.kantl;
		}
		
		public static double HoleFlansch(GD tauscher)
		{
			return tauscher.m_Flansch;
		}
		
		public static double HoleHöhe(GD tauscher)
		{
			return tauscher.anghohe;
		}
		
		public static double HolePlattenabstand1(GD tauscher)
		{
			return tauscher.pa1;
		}
		
		public static double HolePlattenabstand2(GD tauscher)
		{
			return tauscher.pa2;
		}
		
		public static double HoleMaterialDicke(GD tauscher)
		{
			return tauscher.mat_dicke;
		}
		
		public static double HoleWelldicke(GD tauscher)
		{
			return tauscher.welldicke;
		}
		
		/// <summary>
		/// The stored count is doubled, so nl 30 is reported as 60 layers.
		/// </summary>
		public static double HoleAnzahlLagen(GD tauscher)
		{
			return tauscher.nl * 2;
		}
		
		public static string HolePlattenanordnung(GD tauscher)
		{
			if (tauscher.m_Plattenanordnung == GDTypen.Plattenanordnung.Stehend)
			{
				return TextService.Get("Plattentauscher.Ausdruck.PlattenanordnungStehend");
			}
			return TextService.Get("Plattentauscher.Ausdruck.PlattenanordnungLiegend");
		}
		
		/// <summary>
		/// Without frame or stand, the standard text is returned. Otherwise the chosen parts are
		/// comma-joined, frame first, so both give "frame text, stand text".
		/// </summary>
		public static string HoleKonstruktion(GD tauscher)
		{
			if (!tauscher.m_MitGestell && !tauscher.m_MitStützrahmen)
			{
				return TextService.Get("GD.Ausdruck.StandardKonstruktion");
			}
			
			List<string> konstruktionTexte = new List<string>();
			if (tauscher.m_MitStützrahmen)
			{
				konstruktionTexte.Add(TextService.Get("frmMain.chkStützRahmen.Text"));
			}
			if (tauscher.m_MitGestell)
			{
				konstruktionTexte.Add(TextService.Get("frmMain.chkGestell.Text"));
			}
			return String.Join(", ", konstruktionTexte);
		}
		
		public static string HoleLochbild(GD tauscher)
		{
			string text = tauscher.m_MitLochbild ? "Plattentauscher.Ausdruck.Ja" : "Plattentauscher.Ausdruck.Nein";
			return TextService.Get(text);
		}
		
		/// <summary>
		/// The resource name is built from parts in a fixed order, for example a single, lying
		/// exchanger with support frame becomes "GD_einzeln_liegend_Stützrahmen". The Bitmap cast
		/// requires the resource object to be a bitmap.
		/// </summary>
		public static Image HoleTauscherBild(GD tauscher)
		{
			if (tauscher == null)
			{
				return null;
			}

			var resourceNameBuilder = new System.Text.StringBuilder("GD");
			if (tauscher.InSerieGeschaltet)
			{
				resourceNameBuilder.Append("_in_Serie");
			}
			else
			{
				resourceNameBuilder.Append("_einzeln");
			}
			if (tauscher.m_Plattenanordnung == GDTypen.Plattenanordnung.Liegend)
			{
				resourceNameBuilder.Append("_liegend");
			}
			else
			{
				resourceNameBuilder.Append("_stehend");
			}
			if (tauscher.m_MitStützrahmen)
			{
				resourceNameBuilder.Append("_Stützrahmen");
			}
			if (tauscher.m_MitGestell)
			{
				resourceNameBuilder.Append("_Gestell");
			}
			if (tauscher.m_MitLochbild)
			{
				resourceNameBuilder.Append("_Lochbild");
			}
			var resourceName = resourceNameBuilder.ToString();
			return (System.Drawing.Bitmap)CalvoNor.Net.Properties.Resources.ResourceManager.GetObject(resourceName, CalvoNor.Net.Properties.Resources.Culture);
		}
		
		/// <summary>
		/// kantl is truncated to int, and only these four edge sizes map to a length. Any other
		/// value returns 0, so 960.7 gives 1160, while 961 gives 0.
		/// </summary>
		public static double HoleLänge(GD tauscher)
		{
			switch ((int)tauscher.kantl)
			{
				case 240:
					return 340;
				case 480:
					return 580;
				case 960:
					return 1160;
				case 1200:
					return 1400;
				default:
					return 0;
			}
		}
		
		/// <summary>
		/// Only a set alternative weight counts as present; otherwise the caller's placeholder text
		/// is returned unchanged. For series connection, the per-piece text is appended.
		/// </summary>
		public static string HoleGewicht(UnitSystemManager unitSystemManager, GD tauscher, string nichtVorhandenText)
		{
			string gewichtMitEinheit = null;
			double gewicht = 0;
			bool istGewichtVorhanden;
			if (tauscher.m_ProjektDaten.IstAlternativGewichtGesetzt())
			{
				gewicht = tauscher.m_ProjektDaten.AlternativGewicht;
				istGewichtVorhanden = true;
			}
			else
			{
				istGewichtVorhanden = false;
			}
			if (istGewichtVorhanden)
			{
				gewichtMitEinheit = unitSystemManager.ConvertToDisplayText(PhysicalQuantityType.Weight, gewicht);
				if (tauscher.InSerieGeschaltet)
				{
					gewichtMitEinheit += " " + TextService.Get("Allgemein.Ausdruck.ProStück");
				}
			}
			else
			{
				gewichtMitEinheit = nichtVorhandenText;
			}
			return gewichtMitEinheit;
		}
		
		/// <summary>
		/// A price of zero or less counts as missing. "###0.00" gives two decimals without
		/// grouping, so 1234.5 with "EUR" becomes "1234.50 EUR".
		/// </summary>
		public static void HolePreis(GD tauscher, string preisNichtVorhanden, out string preisMitWährung, out string totalPreis)
		{
			double preis = tauscher.m_ProjektDaten.AlternativPreis;
			string währung = tauscher.m_ProjektDaten.Währung;
			if (preis > 0)
			{
				preisMitWährung = preis.ToString("###0.00") + " " + währung;
				if (tauscher.InSerieGeschaltet)
				{
					preisMitWährung += " " + TextService.Get("Allgemein.Ausdruck.ProStück");
				}
			}
			else
			{
				preisMitWährung = preisNichtVorhanden;
			}
			// Series connection is priced as two units, so 1234.5 yields a total of "2469.00 EUR"
			// plus the total text. Otherwise totalPreis is null.
			if (preis > 0 && tauscher.InSerieGeschaltet)
			{
				totalPreis = (2 * preis).ToString("###0.00") + " " + währung + " " + TextService.Get("Allgemein.Ausdruck.Total");
			}
			else
			{
				totalPreis = null;
			}
		}
		
		public static string HoleMaximalenDifferenzDruck(UnitSystemManager unitSystemManager, GD tauscher)
		{
			double druck = tauscher.MaxDifferenzDruck;
			// The value is converted as a pressure-loss quantity and then inserted into the
			// localized sentence's placeholder.
			string druckMitEinheit = unitSystemManager.ConvertToDisplayText(PhysicalQuantityType.PressureLoss, druck);
			return String.Format(TextService.Get("Allgemein.Ausdruck.MaxDifferenzDruck"), druckMitEinheit);
		}
		
		public static string HoleMaximalenÜberdruckGegenUmgebnung(UnitSystemManager unitSystemManager, GD tauscher)
		{
			double druck = tauscher.MaxÜberdruckGegenUmgebung;
			string druckMitEinheit = unitSystemManager.ConvertToDisplayText(PhysicalQuantityType.PressureLoss, druck);
			return String.Format(TextService.Get("Allgemein.Ausdruck.MaxÜberdruckGegenUmgebung"), druckMitEinheit);
		}
		
		public static double HoleMaximalenÜberdruckGegenUmgebnung(GD tauscher)
		{
			// With a support frame the limit is 20000, otherwise 1000. This overload returns a
			// number, while the one above returns formatted text.
			int max = tauscher.m_MitStützrahmen ? 20000 : 1000;
			return max;
		}
		
		public static double HoleMaximalenDifferenzDruckWert(GD tauscher)
		{
			return 20_000;
		}
		
		/// <summary>
		/// Returns true as soon as one table entry matches both the material name and lambda within
		/// 1e-10. A listed material with a conductivity of 21.0 where the entry holds 20.8 returns
		/// false.
		/// </summary>
		public static bool IstStandardMaterial(string tauscherMaterial, double lambda)
		{
			foreach (var materialEigenschaft in AllgemeineParameter.WärmeleitfähigkeitKonstanten)
			{
				if (materialEigenschaft.IstMaterial(tauscherMaterial) && Math.Abs(lambda - materialEigenschaft.WärmeLeitfähigkeit) < 1e-10)
				{
					return true;
				}
			}
			return false;
		}
	}
}
