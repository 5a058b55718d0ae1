/*
 * Static, stateless helpers for a plate heat exchanger. They cover air-property formulas (density,
 * enthalpy, humidity, mass and volume flow, K value), lookups of allowed series, height-type,
 * plate-spacing and block-material combinations from GegenstromDatenpunkte, and text, price,
 * weight, image and message formatting for a computed Gegenstrom. Physics helpers build a fresh HX
 * from the level on every call, and display helpers go through TextService and an optional
 * UnitSystemManager. Some lookups chain: HoleBlockMaterialVonTyp uses HoleMöglicheBlockmaterialien
 * and then HoleMöglicheHöhenTypen, and HoleTauscherBild assembles a resource key from the Kennung
 * helpers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using CalvoNor.Net.Properties;
using WinPoly.OpenHX.Net.Constants;

namespace CalvoNor.Net
{
	internal static class GegenstromUtilities
	{
		/// <summary>
		/// Computes rwz / (1 - rwz) times the capacity flow W per unit heating area, with W = 1004
		/// * mass flow. For example, rwz 0.5, mass flow 1 and area 100 give 1 * 1004 / 100 = 10.04.
		/// An rwz of 1 divides by zero and yields infinity.
		/// </summary>
		public static double BerechneKWert(double massenStromProSekunde, double rwz, double heizflächeInQuadratmeter)
		{
			double spezifischeWärmekapazitätVonLuft = 1004;
			double w = spezifischeWärmekapazitätVonLuft * massenStromProSekunde;
			double kWert = rwz / (1.0 - rwz) * (w / heizflächeInQuadratmeter);
			return kWert;
		}

		/// <summary>
		/// StandardVolumen flows take a density that depends only on the level; every other flow
		/// type uses the state-dependent density from temperature, level and humidity.
		/// </summary>
		public static double BerechneDichteFürBerechnung(double temperatur, double level, double absoluteFeuchte, AllgemeineTypen.VolumenstromTyp stromTyp)
		{
			if (stromTyp == AllgemeineTypen.VolumenstromTyp.StandardVolumen)
				return HXFormeln.BerechneStandardVolumenDichte(level);
			else
			return BerechneDichte(temperatur, level, absoluteFeuchte);
		}

		private static double BerechneDichte(double temperatur, double level, double absoluteFeuchte)
		{
			HX hx = new HX(level);
			// Both the P0 of the HX built for this level and the absolute humidity are scaled by
			// 1/1000 before being passed to rho, together with the unscaled temperature.
			double dichte = HXFormeln.rho(hx.P0 / 1000, absoluteFeuchte / 1000, temperatur);
			return dichte;
		}

		/// <summary>
		/// Linear enthalpy formula. For example, t = 20 and x = 0.01 give 1.004 * 20 + 0.01 *
		/// (0.0372 + 2.5) = 20.08 + 0.025372 = 20.105372.
		/// </summary>
		public static double BerechneEnthalpieAusTempUndFeuchte(double t, double x)
		{
			return 1.004 * t + x * (0.00186 * t + 2.5);
		}

		public static double BerechneRLFAusTemperaturUndFeuchte(double t, double x, double level)
		{
			HX hx = new HX(level);
			WinpolyExceptionType winpolyExceptionType;
			// The error comes back through an out parameter instead of an exception.
			// AbsFeuchteZuGross is clamped to an RLF of 100, and any other non-None error is
			// rethrown as a WinpolyException.
			double rlf = hx.RLFAusTempUndFeuchte(t, x, false, out winpolyExceptionType);
			if (winpolyExceptionType == WinpolyExceptionType.AbsFeuchteZuGross)
				rlf = 100;
			else if (winpolyExceptionType != WinpolyExceptionType.None)
				throw new WinpolyException(winpolyExceptionType);
			return rlf;
		}

		public static double BerechneAbsoluteFeuchte(double t, double rlf, double level)
		{
			HX hx = new HX(level);
			return HX.FeuchteBerechnen(t, rlf, hx.p0);
		}

		/// <summary>
		/// Converts a flow quantity to mass flow. NennVolumen uses the nominal density for the
		/// level, Massenstrom passes through unchanged, and every other type uses effektiveDichte;
		/// both volume cases divide by 3600. For example, 3600 at density 1.2 gives 1.2.
		/// </summary>
		public static double BerechneMassenstrom(double menge, AllgemeineTypen.VolumenstromTyp volumenstromTyp, double effektiveDichte, double level)
		{
			if (volumenstromTyp == AllgemeineTypen.VolumenstromTyp.NennVolumen)
			{
				var nennVolumenDichte = HXFormeln.BerechneNennvolumenDichte(level);
				return menge * nennVolumenDichte / 3600.0;
			}
			if (volumenstromTyp == AllgemeineTypen.VolumenstromTyp.Massenstrom)
				return menge;
			return (menge * effektiveDichte) / 3600.0;
		}

		/// <summary>
		/// Inverse of BerechneMassenstrom: Massenstrom input becomes menge * 3600 /
		/// effektiveDichte, and effective or standard volume is returned as is. An effektiveDichte
		/// of 0 on the Massenstrom path yields infinity.
		/// </summary>
		public static double BerechneEffektivesVolumen(double menge, AllgemeineTypen.VolumenstromTyp volumenstromTyp, double effektiveDichte, double level)
		{
			if (volumenstromTyp == AllgemeineTypen.VolumenstromTyp.NennVolumen)
			{
				// A nominal volume is first turned into mass flow at the nominal density, then
				// converted back at the effective density through the Massenstrom branch. For
				// example, 3600 at nominal 1.2 and effective 1.0 gives mass 1.2, then 1.2 * 3600 /
				// 1.0 = 4320.
				var MassenStrom = BerechneMassenstrom(menge, AllgemeineTypen.VolumenstromTyp.EffektivesVolumen, HXFormeln.BerechneNennvolumenDichte(level), level);
				return BerechneEffektivesVolumen(MassenStrom, AllgemeineTypen.VolumenstromTyp.Massenstrom, effektiveDichte, level);
			}
			if (volumenstromTyp == AllgemeineTypen.VolumenstromTyp.Massenstrom)
				return (menge * 3600.0) / effektiveDichte;
			return menge;
		}

		public static string HoleProduktTyp(GegenstromTypBeschreibung typ, double breiteB, bool istGeteilt, BypassBeschreibung bypass, double? bypassBreite, PlattentauscherTypen.Plattenanordnung plattenanordnung, bool istVonRekPlusDllBerechnet)
		{
			// Results flagged as computed by the RekPlus DLL keep the legacy "REK+" naming; all
			// others are named by the type description itself.
			if (istVonRekPlusDllBerechnet)
				return HoleAltenRekPlusProduktTyp(typ, breiteB, istGeteilt, bypass, bypassBreite, plattenanordnung);
			else
			return typ.HoleProduktTyp(breiteB, istGeteilt, bypass, bypassBreite, plattenanordnung, false);
		}

		public static string HoleAltenRekPlusProduktTyp(GegenstromTypBeschreibung typ, double breiteB, bool istGeteilt, BypassBeschreibung bypass, double? bypassBreite, PlattentauscherTypen.Plattenanordnung plattenanordnung)
		{
			int grundTyp = typ.HöhenTyp;
			int plattenAbstand = typ.PlattenabstandTyp;

			string id = string.Empty;
			// The bypass suffix appears only when a bypass with its sheet is present. OhneBlech
			// bypasses and a null bypass add nothing.
			if (bypass != null && bypass.MitBypass && !bypass.OhneBlech)
				id += "-" + bypass.HoleBypassTyp(bypassBreite, plattenanordnung);

			// Builds "REK+<height type>-<rounded width>-<spacing type><suffix>". For example,
			// height 36, width 512.4 and spacing 3 give "REK+36-512-3". Math.Round rounds
			// midpoints to even, so 512.5 also gives 512.
			return "REK+" +
				grundTyp.ToString(CultureInfo.InvariantCulture) +
				"-" + Math.Round(breiteB).ToString(CultureInfo.InvariantCulture) +
				"-" + plattenAbstand.ToString(CultureInfo.InvariantCulture) + id;
		}

		public static string HolePreis(Gegenstrom tauscher, bool berechneterPreis, string preisNichtVorhanden)
		{
			string ergebnis;
			// A positive project alternative price overrides the computed one, unless the caller
			// explicitly asks for the computed price. The currency is then taken from the same
			// source, so price and currency never mix.
			bool verwendeAlternativPreis = tauscher.ProjektDaten.AlternativPreis > 0 && !berechneterPreis;

			double? preis = verwendeAlternativPreis ?
				tauscher.ProjektDaten.AlternativPreis :
				tauscher.Preis;

			string währung = verwendeAlternativPreis ?
				tauscher.ProjektDaten.Währung :
				tauscher.Währung;

			// "###0.00" always shows two decimals with no grouping, using the current culture's
			// decimal separator. For example, 1234.5 becomes "1234.50" followed by a space and the
			// currency. A null price yields the caller's fallback text.
			if (preis.HasValue)
				ergebnis = preis.Value.ToString("###0.00") + " " + währung;
			else
				ergebnis = preisNichtVorhanden;

			return ergebnis;
		}

		/// <summary>
		/// Maps a housing material to its text id. Only Aluminium and AluRALbeschichtet are
		/// supported; any other value throws NotSupportedException.
		/// </summary>
		public static GegenstromControl.GehäuseMaterialEintrag HoleGehäuseMaterialEintrag(PlattentauscherTypen.Gehäusematerial gehäuseMaterial)
		{
			if (gehäuseMaterial == PlattentauscherTypen.Gehäusematerial.Aluminium)
				return new GegenstromControl.GehäuseMaterialEintrag("GegenstromTauscher.GehäuseMaterial.Aluminium", gehäuseMaterial);
			if (gehäuseMaterial == PlattentauscherTypen.Gehäusematerial.AluRALbeschichtet)
				return new GegenstromControl.GehäuseMaterialEintrag("GegenstromTauscher.GehäuseMaterial.AluminiumRALbeschichtet",	gehäuseMaterial);
			throw new NotSupportedException();
		}

		public static string HoleGehäuseMaterial(Gegenstrom tauscher)
		{
			return TextService.Get(HoleGehäuseMaterialEintrag(tauscher.Gehäusematerial).TextId);
		}

		public static string HoleEinbaulage(Gegenstrom tauscher)
		{
			// Only Stehend selects the upright text; every other arrangement is reported as lying.
			return TextService.Get(tauscher.Plattenanordnung == PlattentauscherTypen.Plattenanordnung.Stehend ? "Plattentauscher.Ausdruck.PlattenanordnungStehend" : "Plattentauscher.Ausdruck.PlattenanordnungLiegend");
		}

		/// <summary>
		/// Covers four block materials. undef, which HoleBlockMaterialVonTyp can return, falls into
		/// default and throws NotSupportedException.
		/// </summary>
		public static GegenstromControl.BlockMaterialEintrag HoleBlockMaterialEintrag(PlattentauscherTypen.Blockmaterial blockmaterial)
		{
			switch (blockmaterial)
			{
				case PlattentauscherTypen.Blockmaterial.Aluminium:
					return new GegenstromControl.BlockMaterialEintrag("GegenstromTauscher.BlockMaterial.Aluminium", blockmaterial);
				case PlattentauscherTypen.Blockmaterial.PolymerAlu:
					return new GegenstromControl.BlockMaterialEintrag("GegenstromTauscher.BlockMaterial.PolymerAlu", blockmaterial);
				case PlattentauscherTypen.Blockmaterial.PolymerPP:
					return new GegenstromControl.BlockMaterialEintrag("GegenstromTauscher.BlockMaterial.PolymerPP", blockmaterial);
				case PlattentauscherTypen.Blockmaterial.PPPET:
					return new GegenstromControl.BlockMaterialEintrag("GegenstromTauscher.BlockMaterial.PPPET", blockmaterial);
				default:
					throw new NotSupportedException();
			}
		}

		public static string HoleBlockMaterial(Gegenstrom tauscher)
		{
			return TextService.Get(HoleBlockMaterialEintrag(tauscher.Blockmaterial).TextId);
		}

		/// <summary>
		/// The entry's display text is the number formatted with the invariant culture, so it shows
		/// no grouping separators.
		/// </summary>
		public static GegenstromControl.TypEintrag HoleTypEintrag(int typ)
		{
			return new GegenstromControl.TypEintrag(typ.ToString(CultureInfo.InvariantCulture), typ);
		}

		/// <summary>
		/// Each known series allows exactly one block material (CR aluminium, CV PolymerPP, CK
		/// PPPET); an unknown series yields an empty list.
		/// </summary>
		public static List<PlattentauscherTypen.Blockmaterial> HoleMöglicheBlockmaterialien(GegenstromTypen.Baureihe baureihe)
		{
			var result = new List<PlattentauscherTypen.Blockmaterial>();
			if (baureihe == GegenstromTypen.Baureihe.CR)
				result.Add(PlattentauscherTypen.Blockmaterial.Aluminium);
			else if (baureihe == GegenstromTypen.Baureihe.CV)
				result.Add(PlattentauscherTypen.Blockmaterial.PolymerPP);
			else if (baureihe == GegenstromTypen.Baureihe.CK)
				result.Add(PlattentauscherTypen.Blockmaterial.PPPET);
			return result;
		}

		/// <summary>
		/// Dispatches on the series. Any series other than CR, CV or CK throws
		/// NotSupportedException.
		/// </summary>
		public static List<int> HoleMöglicheHöhenTypen(GegenstromTypen.Baureihe baureihe, PlattentauscherTypen.Blockmaterial? blockmaterial, int? plattenabstandTyp = null)
		{
			if (baureihe == GegenstromTypen.Baureihe.CR)
				return HoleCRHöhenTypen(plattenabstandTyp);
			if (baureihe == GegenstromTypen.Baureihe.CV)
				return HoleCVGrundTypen(blockmaterial, plattenabstandTyp);
			if (baureihe == GegenstromTypen.Baureihe.CK)
				return HoleCKGrundTypen(plattenabstandTyp);
			throw new NotSupportedException();
		}

		public static List<int> HoleMöglichePlattenabstandTypen(GegenstromTypen.Baureihe baureihe, PlattentauscherTypen.Blockmaterial? blockmaterial, int? höhenTyp = null)
		{
			return GegenstromDatenpunkte.HoleAllePlattenabstandTypen(baureihe, höhenTyp);
		}

		public static List<int> HoleCRHöhenTypen(int? plattenabstandTyp = null)
		{
			// The data-point result is wrapped in a new list instance before being returned.
			var result = new List<int>(GegenstromDatenpunkte.HoleAlleHöhenTypen(GegenstromTypen.Baureihe.CR, plattenabstandTyp));
			return result;
		}

		public static List<int> HoleCKGrundTypen(int? plattenabstandTyp = null)
		{
			var result = new List<int>(GegenstromDatenpunkte.HoleAlleHöhenTypen(GegenstromTypen.Baureihe.CK, plattenabstandTyp));
			return result;
		}

		/// <summary>
		/// A null typ returns the first material of the series. Otherwise it returns the first
		/// material whose height types contain typ, and falls back to undef when nothing matches or
		/// the series has no materials.
		/// </summary>
		public static PlattentauscherTypen.Blockmaterial HoleBlockMaterialVonTyp(int? typ, GegenstromTypen.Baureihe baureihe)
		{
			foreach (var möglichesBlockmaterial in HoleMöglicheBlockmaterialien(baureihe))
			{
				if (typ == null)
					return möglichesBlockmaterial;
				else if (HoleMöglicheHöhenTypen(baureihe, möglichesBlockmaterial).Contains(typ.Value))
					return möglichesBlockmaterial;
			}

			return PlattentauscherTypen.Blockmaterial.undef;
		}

		private static List<int> HoleCVGrundTypen(PlattentauscherTypen.Blockmaterial? blockmaterial, int? plattenabstandTyp = null)
		{
			if (blockmaterial != null &&
				blockmaterial == PlattentauscherTypen.Blockmaterial.PolymerPP)
			{
				var grundTypen = GegenstromDatenpunkte.HoleAlleHöhenTypen(GegenstromTypen.Baureihe.CV, plattenabstandTyp);
				return grundTypen;
			}

			return GegenstromDatenpunkte.HoleAlleHöhenTypen(GegenstromTypen.Baureihe.CV, plattenabstandTyp);
		}

		/// <summary>
		/// Always returns a single value: 0 for height type 36 outside the CR series, and 2 in
		/// every other case.
		/// </summary>
		public static IEnumerable<int> HoleMöglicheMittelTeilLängenTypen(GegenstromTypen.Baureihe baureihe, int grundTyp)
		{
			var result = new List<int>();

			if (baureihe != GegenstromTypen.Baureihe.CR && grundTyp == 36)
			{
				result.Add(0);
			}
			else
			{
				result.Add(2);
			}

			return result;
		}

		public static string HoleGewicht(UnitSystemManager unitSystemManager, Gegenstrom tauscher, bool berechnetesGewicht, string nichtVorhandenText)
		{
			string ergebnis = null;

			bool gewichtVorhanden = tauscher.Gewicht != null;
			double gewicht = tauscher.Gewicht != null ? (double)tauscher.Gewicht : 0.0;

			// A set project alternative weight takes precedence unless the computed weight is
			// requested, and it is displayed even if it is 0. Without it, a null or zero computed
			// weight counts as missing and yields nichtVorhandenText.
			if (tauscher.ProjektDaten.IstAlternativGewichtGesetzt() && !berechnetesGewicht)
			{
				gewicht = tauscher.ProjektDaten.AlternativGewicht;
				gewichtVorhanden = true;
			}
			else if (gewicht == 0)
			{
				gewichtVorhanden = false;
			}
			if (gewichtVorhanden)
			{
				// Formats the weight in the active unit system with its unit and extra precision
				// 0.
				ergebnis = unitSystemManager.ConvertToDisplayText(PhysicalQuantityType.Weight, gewicht, true, 0);
			}
			else
				ergebnis = nichtVorhandenText;
			return ergebnis;
		}

		public static Image HoleTauscherBild(Gegenstrom tauscher)
		{
			bool untermiss = !tauscher.Bypass.MitBypass;
			// A computed exchanger counts AnzahlTeilungen + 1 parts; an uncomputed one counts 2 if
			// BreiteGeteilt is set, else 1. For example, two divisions give 3.
			int anzahlTauscher = tauscher.Berechnet ? tauscher.AnzahlTeilungen + 1 : tauscher.BreiteGeteilt ? 2 : 1;
			StringBuilder ressourceNamenBestandteile = new StringBuilder();

			// Height types from 106 upward use the "GS_Kombi_" image family, the same threshold at
			// which HoleIstBypassOhneBlechMöglich returns false.
			if (tauscher.GegenstromTyp.HöhenTyp >= 106)
				ressourceNamenBestandteile.Append("GS_Kombi_");
			else
				ressourceNamenBestandteile.Append("GS_");

			// Without a bypass the key ends in the part count, and any count of 3 or more maps to
			// "dreifach". For example, height 110 with two computed divisions gives
			// "GS_Kombi_dreifach".
			if (untermiss)
			{
				if (anzahlTauscher == 1)
					ressourceNamenBestandteile.Append("einzeln");
				else if (anzahlTauscher == 2)
					ressourceNamenBestandteile.Append("zweifach");
				else
					ressourceNamenBestandteile.Append("dreifach");
			}
			else if (tauscher.Bypass.MitBypass && tauscher.Bypass.OhneBlech)
			{
				ressourceNamenBestandteile.Append("MitBypass_OhneBlech_");
				if (tauscher.Bypass.Mittig == true)
					ressourceNamenBestandteile.Append("Mittig");
				else if (tauscher.AnzahlTeilungen > 0)
					ressourceNamenBestandteile.Append("BreiteGeteilt_Seitlich");
				else
					ressourceNamenBestandteile.Append("Seitlich");
			}
			else if (tauscher.Bypass.MitBypass && !tauscher.Bypass.OhneKlappe)
			{
				// Key layout: position, then an optional "BreiteGeteilt" only for a divided,
				// non-central bypass, then the drive position. For example:
				// "GS_MitBypass_MitKlappe_PositionA_BreiteGeteilt_AntriebAussenBypassseite".
				ressourceNamenBestandteile.Append("MitBypass_MitKlappe");
				bool b = tauscher.Bypass.Mittig;
				string part2 = HolePositionKennung(tauscher.Bypass.BypassPosition);
				string part3 = HoleBreiteGeteiltKennung(tauscher.AnzahlTeilungen > 0 && b == false);
				string part4 = HoleAntriebspositionKennung(tauscher.Bypass.Antriebsposition, b);
				ressourceNamenBestandteile.Append("_" + part2);
				if (!string.IsNullOrEmpty(part3))
					ressourceNamenBestandteile.Append("_" + part3);
				ressourceNamenBestandteile.Append("_" + part4);
			}
			else
			{
				// The remaining case is a bypass with sheet but without flap, so no drive position
				// is appended.
				ressourceNamenBestandteile.Append("MitBypass_OhneKlappe");
				bool b = tauscher.Bypass.Mittig;
				string part2 = HolePositionKennung(tauscher.Bypass.BypassPosition);
				string part3 = HoleBreiteGeteiltKennung(tauscher.AnzahlTeilungen > 0 && b == false);
				ressourceNamenBestandteile.Append("_" + part2);
				if (!string.IsNullOrEmpty(part3))
					ressourceNamenBestandteile.Append("_" + part3);
			}

			// ResourceManager.GetObject returns null when no resource has the assembled name, so
			// this method can return null.
			var bild = (Image)Properties.Resources.ResourceManager.GetObject(ressourceNamenBestandteile.ToString(), Properties.Resources.Culture);

			return bild;
		}

		private static string HoleBreiteGeteiltKennung(bool geteilt)
		{
			// Returning null rather than an empty segment lets the callers skip the part with
			// IsNullOrEmpty.
			if (geteilt)
				return "BreiteGeteilt";
			else
				return null;
		}

		private static string HolePositionKennung(BypassTypen.BypassPosition bypassPosition)
		{
			// Maps each bypass position to its key segment; any unlisted position throws
			// NotSupportedException.
			switch (bypassPosition)
			{
				case BypassTypen.BypassPosition.A:
					return "PositionA";
				case BypassTypen.BypassPosition.B:
					return "PositionB";
				case BypassTypen.BypassPosition.Mittig:
					return "Mittig";
				case BypassTypen.BypassPosition.Seitlich:
					return "Seitlich";
				default:
					throw new NotSupportedException();
			}
		}

		public static double HoleAbmessungA(Gegenstrom tauscher)
		{
			return tauscher.AbmessungA;
		}

		public static double HoleAbmessungB(Gegenstrom tauscher)
		{
			return tauscher.AbmessungB;
		}

		public static double? HoleAbmessungC(Gegenstrom tauscher)
		{
			// Unset optional dimensions stay null instead of defaulting to 0.
			if (tauscher.AbmessungC == null)
				return null;
			return tauscher.AbmessungC.Value;
		}

		public static double HoleAbmessungH(Gegenstrom tauscher)
		{
			return tauscher.AbmessungH;
		}

		public static double HoleAbmessungD(Gegenstrom tauscher)
		{
			return tauscher.AbmessungD;
		}

		public static double? HoleAbmessungL(Gegenstrom tauscher)
		{
			if (tauscher.AbmessungL == null)
				return null;
			return tauscher.AbmessungL.Value;
		}

		public static double? HoleAbmessungE(Gegenstrom tauscher)
		{
			if (tauscher.AbmessungE == null)
				return null;
			return tauscher.AbmessungE.Value;
		}

		public static double HolePlattenabstand(Gegenstrom tauscher)
		{
			return tauscher.Plattenabstand;
		}

		public static double? HoleBypassAbmessung(Gegenstrom tauscher)
		{
			if (tauscher.BypassBreite == null)
				return null;
			return tauscher.BypassBreite.Value;
		}

		public static string HoleMaximalenDifferenzDruckFürAusdruck(UnitSystemManager unitSystemManager, Gegenstrom tauscher)
		{
			// Converts the per-series maximum as a pressure loss with extra precision 0, then
			// inserts it into the localized template.
			var maximalerDifferenzDruck = unitSystemManager.ConvertToDisplayText(PhysicalQuantityType.PressureLoss, HoleMaximalenDifferenzDruckWert(tauscher.GegenstromTyp), true, 0);
			return string.Format(TextService.Get("Allgemein.Ausdruck.MaxDifferenzDruck"), maximalerDifferenzDruck);
		}

		public static int HoleMaximalenDifferenzDruckWert(GegenstromTypBeschreibung typ)
		{
			// Fixed limit per series: 800 for CV and 1200 for CR and CK. Any other series throws
			// NotSupportedException.
			switch (typ.Baureihe)
			{
				case GegenstromTypen.Baureihe.CV:
					return 800;
				case GegenstromTypen.Baureihe.CR:
					return 1200;
				case GegenstromTypen.Baureihe.CK:
					return 1200;
				default:
					throw new NotSupportedException();
			}
		}

		public static string HoleErweitertenAnzeigeProduktTyp(Gegenstrom tauscher)
		{
			return tauscher.ProduktTyp;
		}

		public static string HoleBreiteGeteilt(Gegenstrom tauscher)
		{
			// Any positive number of divisions counts as divided.
			if (tauscher.AnzahlTeilungen > 0)
				return TextService.Get("Plattentauscher.Ausdruck.Ja");
			else
				return TextService.Get("Plattentauscher.Ausdruck.Nein");
		}

		public static List<Meldung> HoleAktuelleWarnungen(UnitSystemManager unitSystemManager, Gegenstrom tauscher, bool fürDll = false)
		{
			var warnungen = new List<Meldung>();
			if (tauscher.Warnungen != null)
			{
				foreach (var warnung in tauscher.Warnungen)
				{
					// Each stored warning id becomes a Warnung message. Its numeric code is the
					// enum value, and its localized text comes from HoleMeldungsText.
					warnungen.Add(new Meldung((int)warnung, HoleMeldungsText(unitSystemManager, warnung, tauscher), MeldungsTyp.Warnung));
				}
			}
			// Extra check, only for the DLL path: when a manual bypass width is set and is
			// narrower than the minimum that HoleMinBypassBreite computes (with the flap flag
			// taken from OhneKlappe), message id 106 is added.
			if (fürDll && tauscher.Bypass.MitBypass)
			{
				if (tauscher.Bypass.ManuelleBypassBreite != null)
				{
					var mindestK = GegenstromBerechnungen.HoleMinBypassBreite(!tauscher.Bypass.OhneKlappe, tauscher, true);
					if (tauscher.Bypass.ManuelleBypassBreite.Value < mindestK)
					{
						warnungen.Add(new Meldung(106, "Not used"));
					}
				}
			}
			return warnungen;
		}

		public static List<Meldung> HoleAktuelleHinweise(UnitSystemManager unitSystemManager, Gegenstrom tauscher)
		{
		var result = new List<Meldung>();
			if (tauscher.Hinweise != null)
			{
				foreach (var hinweis in tauscher.Hinweise)
				{
					object wert = null;
					// Only the Einfriergrenze hint carries a value. Reading .Value requires
					// Einfriergrenze to be set whenever this hint is present, because
					// Nullable.Value throws otherwise.
					if (hinweis == Gegenstrom.MeldungsId.Einfriergrenze)
						wert = tauscher.Einfriergrenze.Value;
					result.Add(new Meldung((int)hinweis, HoleMeldungsText(unitSystemManager, hinweis, tauscher), MeldungsTyp.Hinweis, wert));
				}
			}
			return result;
		}

		public static string HoleKonstantenVersion(GegenstromTypBeschreibung typ, bool istMitRekPlusBerechnet)
		{
			// The version reported depends on which engine produced the result: the RekPlus DLL
			// version or the GegenstromDatenpunkte version, formatted with the invariant culture.
			if (istMitRekPlusBerechnet)
				return RekPlusUtilities.HoleRekPlusDllVersion();
			else
				return GegenstromDatenpunkte.Version.ToString(CultureInfo.InvariantCulture);
		}

		private static string HoleMeldungsText(UnitSystemManager unitSystemManager, Gegenstrom.MeldungsId meldungsId, Gegenstrom tauscher)
		{
			var parameter = new List<object>();
			string meldungsText;
			double manuellerMinimalerDruckVerlustWert;
			double manuelleMinimaleGeschwindigkeitWert;
			double einfriergrenzeWert;

			// Each message id picks a text id and the ordered placeholder values for
			// string.Format. An id without a case throws NotSupportedException.
			switch (meldungsId)
			{
				case Gegenstrom.MeldungsId.DruckverlustGrösser400Pa:
					meldungsText = "GegenstromTauscher.Meldungen.DruckabfallMax400Pa";
					parameter.Add(ConvertToDisplayTextOrDefault(unitSystemManager, PhysicalQuantityType.PressureLoss, 400, " Pa"));
					break;
				case Gegenstrom.MeldungsId.AussenluftTemperaturAusserhalbEmpfohlenerBereich:
					meldungsText = "GegenstromTauscher.Meldungen.AussenluftTemperaturAusserhalbEmpfohlenerBereich";
					parameter.Add(ConvertToDisplayTextOrDefault(unitSystemManager, PhysicalQuantityType.Temperature, -40, " °C"));
					parameter.Add(ConvertToDisplayTextOrDefault(unitSystemManager, PhysicalQuantityType.Temperature, 80, " °C"));
					break;
				case Gegenstrom.MeldungsId.AbluftTemperaturAusserhalbEmpfohlenerBereich:
					meldungsText = "GegenstromTauscher.Meldungen.AbluftTemperaturAusserhalbEmpfohlenerBereich";
					parameter.Add(ConvertToDisplayTextOrDefault(unitSystemManager, PhysicalQuantityType.Temperature, -40, " °C"));
					parameter.Add(ConvertToDisplayTextOrDefault(unitSystemManager, PhysicalQuantityType.Temperature, 80, " °C"));
					break;
				case Gegenstrom.MeldungsId.Kondensation:
					meldungsText = "Allgemein.Meldungen.Kondensation";
					break;
				case Gegenstrom.MeldungsId.ManuellerBypassDruckverlustBeachten:
					meldungsText = "Allgemein.Meldungen.ManuellerBypassDruckverlustBeachten";
					// Missing bypass velocity or pressure loss values are shown as 0. The pressure
					// loss is added first, so it fills placeholder {0} and the velocity fills {1}.
					manuelleMinimaleGeschwindigkeitWert = (tauscher.BypassGeschwindigkeit != null ? tauscher.BypassGeschwindigkeit.Value : 0);
					manuellerMinimalerDruckVerlustWert = (tauscher.BypassDruckverlust != null ? tauscher.BypassDruckverlust.Value : 0);
					parameter.Add(ConvertToDisplayTextOrDefault(unitSystemManager, PhysicalQuantityType.PressureLoss, manuellerMinimalerDruckVerlustWert, " Pa"));
					parameter.Add(ConvertToDisplayTextOrDefault(unitSystemManager, PhysicalQuantityType.FaceVelocity, manuelleMinimaleGeschwindigkeitWert, " m/s"));
					break;
				case Gegenstrom.MeldungsId.Einfriergrenze:
					meldungsText = "Allgemein.Meldungen.Einfriergrenze";
					// A missing freeze limit is shown as -100. Extra precision 0 is passed
					// explicitly, because temperatures otherwise default to -1 in
					// ConvertToDisplayTextOrDefault.
					einfriergrenzeWert = (tauscher.Einfriergrenze != null ? tauscher.Einfriergrenze.Value : -100);
					parameter.Add(ConvertToDisplayTextOrDefault(unitSystemManager, PhysicalQuantityType.Temperature, einfriergrenzeWert, " °C", 0));
					break;
				case Gegenstrom.MeldungsId.SpeziellerKundenTyp:
					meldungsText = "Allgemein.Meldungen.SpeziellerKundenTyp";
					break;
				case Gegenstrom.MeldungsId.ManuellerBypassZuklein:
					meldungsText = "Allgemein.Meldungen.ManuellerBypassZuKlein";
					break;
				case Gegenstrom.MeldungsId.BreiteNichtInDerMitteGeteilt:
					meldungsText = "Allgemein.Meldungen.BreiteNichtInDerMitteGeteilt";
					break;
				default:
					throw new NotSupportedException();
			}

			// Texts without placeholders skip string.Format, so braces in such texts are left
			// untouched.
			if (parameter.Count == 0)
				return TextService.Get(meldungsText);
			else
				return string.Format(TextService.Get(meldungsText), parameter.ToArray());
		}

		/// <summary>
		/// Wenn der unitSystemManager null ist, wird der defaultWert als String zurückgegeben,
		/// wobei per alternativeUnit eine alternative Einheit angehängt wird.
		/// NB: Die alternativeUnit wird nur bei defaultValue genutzt.
		/// </summary>
		private static string ConvertToDisplayTextOrDefault(UnitSystemManager unitSystemManager, PhysicalQuantityType type, double defaultValue, string alternativeUnit, int? addExttraPrecision = null)
		{
			if (unitSystemManager == null)
			{
				return defaultValue.ToString(CultureInfo.CurrentCulture) + alternativeUnit;
			}
			else
			{
				// Only temperatures honour the caller's extra precision, defaulting to -1; every
				// other quantity is formatted with extra precision 0.
				if (type == PhysicalQuantityType.Temperature)
					return unitSystemManager.ConvertToDisplayText(type, defaultValue, addUnit: true, addExtraPrecision: addExttraPrecision ?? -1);
				else
					return unitSystemManager.ConvertToDisplayText(type, defaultValue, addUnit: true, addExtraPrecision: 0);
			}
		}

		/// <summary>
		/// Outer drive shafts are named after front or back for a central bypass and after bypass
		/// or exchanger side otherwise. The inner shaft gets one key in both cases.
		/// </summary>
		public static string HoleAntriebspositionKennung(BypassTypen.BypassAntriebsposition position, bool istMittig)
		{
			switch (position)
			{
				case BypassTypen.BypassAntriebsposition.AussenliegendeAntriebswelleBypassseiteOderHinten:
					if (!istMittig)
						return "AntriebAussenBypassseite";
					return "AntriebAussenHinten";
				case BypassTypen.BypassAntriebsposition.AussenliegendeAntriebswelleTauscherseiteOderVorne:
					if (!istMittig)
						return "AntriebAussenTauscherseite";
					return "AntriebAussenVorne";
				case BypassTypen.BypassAntriebsposition.InnenliegendeAntriebswelle:
					return "AntriebInnen";
				default:
					throw new NotSupportedException();
			}
		}

		internal static BypassMöglichkeiten.KlappenMöglichkeitenTyp HoleKlappenMöglichkeiten(GegenstromTypBeschreibung? gegenstromTyp)
		{
			// Height types up to 27 restrict the bypass to flapless variants; an unknown type
			// (null) imposes no restriction.
			if (gegenstromTyp != null)
				if (gegenstromTyp.Value.HöhenTyp <= 27)
					return BypassMöglichkeiten.KlappenMöglichkeitenTyp.NurOhneKlappe;

			return BypassMöglichkeiten.KlappenMöglichkeitenTyp.KeineEinschränkung;
		}

		internal static bool HoleIstBypassOhneBlechMöglich(GegenstromTypBeschreibung? gegenstromTyp)
		{
			// Height types from 106 upward rule out a sheetless bypass; a null type allows it.
			if (gegenstromTyp != null)
				if (gegenstromTyp.Value.HöhenTyp >= 106)
					return false;

			return true;
		}

		public static double BerechnePlattenabstand(GegenstromTypen.Baureihe baureihe, int höhenTyp, int plattenabstandTyp)
		{
			GegenstromTypDaten daten = GegenstromDatenpunkte.HoleGegenstromTypDaten(baureihe, höhenTyp, plattenabstandTyp);
			return daten.Plattenabstand;
		}


		internal static double HoleHeizflächeInQuadratmeter(GegenstromTypBeschreibung typ, double aktiveBreite)
		{
			var plattenabstand = BerechnePlattenabstand(typ.Baureihe, typ.HöhenTyp, typ.PlattenabstandTyp);
			// Plate count is the floor of the active width divided by the pitch 2 * (spacing +
			// 0.1). For example, width 500 and spacing 2.4 give floor(500 / 5) = 100 plates.
			double anzahlPlatten = Math.Floor(aktiveBreite / (2.0 * (plattenabstand + 0.1)));
			double heizflächeEinerPlatteInQm = 2.0 * CRUtilities.HolePlattenflächeInQuadratmeter(typ);
			// Each plate contributes twice the single plate area, and the count is reduced by one,
			// so 100 plates multiply by 99 and a single plate gives zero.
			double result = heizflächeEinerPlatteInQm * (anzahlPlatten - 1);
			return result;
		}

		internal static bool IstPositionFürTyp(GegenstromTypBeschreibung typBeschreibung, GegenstromTypFilter positionsTyp)
		{
			// Each filter field that is null acts as a wildcard; every field that is set must
			// equal the type description's value.
			if (positionsTyp.Baureihe != null)
				if (positionsTyp.Baureihe != typBeschreibung.Baureihe)
					return false;
			if (positionsTyp.HöhenTyp != null)
				if (positionsTyp.HöhenTyp != typBeschreibung.HöhenTyp)
					return false;
			if (positionsTyp.PlattenabstandTyp != null)
				if (positionsTyp.PlattenabstandTyp != typBeschreibung.PlattenabstandTyp)
					return false;

			return true;
		}
	}
}
