/*
 * Static helpers for counterflow plate exchangers. They convert air flows between volume and mass,
 * derive psychrometric values, heat-transfer coefficients and heating surface, and decide which
 * block materials, height types and housing materials each series allows. They also build display
 * text and image resource ids for a Gegenstrom exchanger. The class holds no fields, so no call
 * order is needed. Several methods chain: HoleStandardBlockMaterial goes through
 * HoleMöglicheBlockmaterialien, HoleMöglicheHöhenTypen and HoleCVGrundTypen to
 * IstCVMitStahlGehäuse, with type data from GegenstromDatenpunkte. Display text comes from
 * TextService, and units are formatted by UnitSystemManager.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.Text;
using System.Globalization;
using System.Drawing;

namespace CalvoNor.Net
{
	internal static class GegenstromUtilities
	{
		/// <summary>
		/// Solves rwz = k·A / (k·A + cp·ṁ) for k: k = rwz/(1−rwz)·cp·ṁ/A. Example: rwz 0.8, ṁ 1
		/// kg/s, A 100 m² gives 4 · 1004 / 100 = 40.16. An rwz of 1 makes the denominator zero,
		/// which in double arithmetic yields infinity rather than an exception.
		/// </summary>
		public static double BerechneKWert(double massenStromProSekunde, double rwz, double heizflächeInQuadratmeter)
		{
			double spezifischeWärmeKapazitätLuft = 1004; //[J/kg*K]
			double leistung = spezifischeWärmeKapazitätLuft * massenStromProSekunde;
			return rwz / (1 - rwz) * (leistung / heizflächeInQuadratmeter);
		}

		/// <summary>
		/// Combination types allow 4500 and all others 2850, in whatever length unit the callers
		/// compare against.
		/// </summary>
		public static double HoleMaxTauscherBreite(GegenstromTypBeschreibung typ)
		{
			if (typ.IstKombi)
				return 4500;

			return 2850;
		}

		/// <summary>
		/// Builds an HX for the given level and passes its P0 and the absolute humidity to
		/// HXFormeln.rho, each divided by 1000 first, together with the temperature.
		/// </summary>
		public static double BerechneDichte(double temperatur, double level, double absoluteFeuchte)
		{
			HX hx = new HX(level);
			return HXFormeln.rho(hx.P0 / 1000.0, absoluteFeuchte / 1000.0, temperatur);
		}

		/// <summary>
		/// Moist-air enthalpy as dry-air part plus x times (vaporisation term + vapour heat
		/// capacity · t). Example: t 20, x 8 gives cpLuft·20 + 8·(0.0372 + 2.5) = cpLuft·20 +
		/// 20.2976.
		/// </summary>
		public static double BerechneEnthalpieAusTempUndFeuchte(double t, double x)
		{
			return HX.cpLuft * t + x * (0.00186 * t + 2.500);
		}

		/// <summary>
		/// Returns relative humidity in percent, capped at 100. Saturation at this temperature and
		/// level is checked first, so any x at or above the saturation humidity returns 100 without
		/// calling the conversion.
		/// </summary>
		public static double BerechneRLFAusTemperaturUndFeuchte(double t, double x, double level)
		{
			HX hx = new HX(level);
			if (hx.FeuchteBerechnenAusTempUndRLF(t, 100) <= x)
			{
				return 100;
			}
			else
			{
				WinpolyExceptionType type;
				// The conversion is asked not to throw so that the error type can be inspected.
				// Only the "too much humidity" case is turned into a value; every other error is
				// rethrown below.
				double rlf = hx.RLFAusTempUndFeuchte(t, x, throwException: false, errorResult: out type);
				// Too much humidity is also reported as 100 %. Every type other than noError
				// is treated as an error and thrown.
				if (type == WinpolyExceptionType.AbsFeuchteZuGross)
				{
					rlf = 100;
				}
				else if (type != WinpolyExceptionType.noError)
				{
					throw new WinpolyException(type);
				}
				return rlf;
			}
		}

		/// <summary>
		/// Same level-to-pressure step as BerechneDichte, but the pressure is passed through
		/// HX.FeuchteBerechnen unscaled.
		/// </summary>
		public static double BerechneAbsoluteFeuchte(double t, double rlf, double level)
		{
			HX hx = new HX(level);
			return HX.FeuchteBerechnen(t, rlf, hx.p0);
		}

		/// <summary>
		/// Converts a flow quantity to mass flow per second. Volume types are multiplied by their
		/// density and divided by Constants.HourToSeconds, so they are read as per-hour values.
		/// Massenstrom is returned unchanged, and any other type is treated as effective volume at
		/// effektiveDichte. Example with HourToSeconds at 3600: 3600 of standard volume gives 3600
		/// · 1.2 / 3600 = 1.2.
		/// </summary>
		public static double BerechneMassenstrom(double menge, AllgemeineTypen.VolumenstromTyp volumenstromTyp, double effektiveDichte, double level)
		{
			if (volumenstromTyp == AllgemeineTypen.VolumenstromTyp.NennVolumen)
			{
				double nennvolumenDichte = HXFormeln.BerechneNennvolumenDichte(level);
				return menge * nennvolumenDichte / Constants.HourToSeconds;
			}
			if (volumenstromTyp == AllgemeineTypen.VolumenstromTyp.StandardVolumen)
			{
				// Standard volume always uses the fixed density 1.2, independent of level and
				// effektiveDichte.
				double standardmassenstromDichte = 1.2;
				return menge * standardmassenstromDichte / Constants.HourToSeconds;
			}
			if (volumenstromTyp == AllgemeineTypen.VolumenstromTyp.Massenstrom)
			{
				return menge;
			}
			return menge * effektiveDichte / Constants.HourToSeconds;
		}

		/// <summary>
		/// Converts a flow quantity to effective volume. The two volume types are first turned into
		/// a mass flow at their own reference density, then fed back in as Massenstrom, so the
		/// recursion is only one level deep. The net effect is menge · reference density /
		/// effektiveDichte. Example: 1000 standard volume at effektiveDichte 1.0 gives 1200.
		/// </summary>
		public static double BerechneEffektivesVolumen(double menge, AllgemeineTypen.VolumenstromTyp volumenstromTyp, double effektiveDichte, double level)
		{
			if (volumenstromTyp == AllgemeineTypen.VolumenstromTyp.NennVolumen)
			{
				// Passing EffektivesVolumen with the nominal density makes BerechneMassenstrom
				// take its last branch, multiplying by exactly the density supplied here.
				double massenstrom = GegenstromUtilities.BerechneMassenstrom(menge, AllgemeineTypen.VolumenstromTyp.EffektivesVolumen, HXFormeln.BerechneNennvolumenDichte(level), level);
				return GegenstromUtilities.BerechneEffektivesVolumen(massenstrom, AllgemeineTypen.VolumenstromTyp.Massenstrom, effektiveDichte, level);
			}
			if (volumenstromTyp == AllgemeineTypen.VolumenstromTyp.StandardVolumen)
			{
				double massenstrom = GegenstromUtilities.BerechneMassenstrom(menge, AllgemeineTypen.VolumenstromTyp.EffektivesVolumen, 1.2, level);
				return GegenstromUtilities.BerechneEffektivesVolumen(massenstrom, AllgemeineTypen.VolumenstromTyp.Massenstrom, effektiveDichte, level);
			}
			if (volumenstromTyp == AllgemeineTypen.VolumenstromTyp.Massenstrom)
			{
				return menge * Constants.HourToSeconds / effektiveDichte;
			}

			// Any remaining type is already an effective volume and is returned as is.
			return menge;
		}

		/// <summary>
		/// Results from the REK+ DLL get the REK+ style name; only the other path uses the block
		/// and housing materials.
		/// </summary>
		public static string HoleProduktTyp(GegenstromTypBeschreibung typ, double breiteB, bool istGeteilt, BypassBeschreibung bypass, double? bypassBreite, PlattentauscherTypen.Plattenanordnung plattenanordnung, bool istVonRekPlusDllBerechnet, PlattentauscherTypen.Blockmaterial blockMaterial, PlattentauscherTypen.Gehäusematerial gehäuseMaterial)
		{
			if (istVonRekPlusDllBerechnet)
				return HoleAltenRekPlusProduktTyp(typ, breiteB, istGeteilt, bypass, bypassBreite, plattenanordnung);

			return typ.HoleProduktTyp(breiteB, istGeteilt, bypass, bypassBreite, plattenanordnung, blockMaterial, gehäuseMaterial, false);
		}

		/// <summary>
		/// Builds "REK+&lt;height&gt;-&lt;width&gt;-&lt;spacing&gt;[-&lt;bypass&gt;]" with
		/// invariant formatting. Example: height type 23, width 1199.6, spacing type 25, no bypass
		/// gives "REK+23-1200-25". Math.Round uses round-half-to-even, so a width of 1200.5 also
		/// gives 1200.
		/// </summary>
		public static string HoleAltenRekPlusProduktTyp(GegenstromTypBeschreibung typ, double breiteB, bool istGeteilt, BypassBeschreibung bypass, double? bypassBreite, PlattentauscherTypen.Plattenanordnung plattenanordnung)
		{
			int hoehe = typ.HöhenTyp;
			int plattenabstand = typ.PlattenabstandTyp;

			string bypasstext = "";
			// The bypass suffix appears only for a bypass that is present and built with a sheet;
			// a null bypass description is allowed.
			if (bypass != null && bypass.MitBypass && !bypass.OhneBlech)
			{
				bypasstext = "-" + bypass.HoleBypassTyp(bypassBreite, plattenanordnung);
			}

			return "REK+" + hoehe.ToString(CultureInfo.InvariantCulture) + "-" + Math.Round(breiteB).ToString(CultureInfo.InvariantCulture)
			       + "-" + plattenabstand.ToString(CultureInfo.InvariantCulture) + bypasstext;
		}

		public static string HolePreis(Gegenstrom tauscher, bool berechneterPreis, string preisNichtVorhanden)
		{
			string preisText;
			// A positive project alternative price wins unless the calculated price is explicitly
			// asked for. The currency is taken from the same source as the price, so the two
			// always match.
			bool altenPreisNehmen = tauscher.ProjektDaten.AlternativPreis > 0 && !berechneterPreis;
			double? preis = altenPreisNehmen ? tauscher.ProjektDaten.AlternativPreis : tauscher.Preis;
			string waehrung = altenPreisNehmen ? tauscher.ProjektDaten.Währung : tauscher.Währung;

			if (preis != null)
			{
				// The format gives two decimals and no thousands grouping. Because no culture is
				// passed, the decimal separator follows the current culture.
				preisText = preis.Value.ToString("###0.00") + " " + waehrung;
			}
			else
			{
				preisText = preisNichtVorhanden;
			}
			return preisText;
		}

		/// <summary>
		/// Maps a housing material to its list entry and text id. Any value other than the three
		/// listed throws NotSupportedException.
		/// </summary>
		public static GegenstromControl.GehäuseMaterialEintrag HoleGehäuseMaterialEintrag(PlattentauscherTypen.Gehäusematerial gehäuseMaterial)
		{
			if (gehäuseMaterial == PlattentauscherTypen.Gehäusematerial.Aluminium)
			{
				return new GegenstromControl.GehäuseMaterialEintrag("GegenstromTauscher.GehäuseMaterial.Aluminium", gehäuseMaterial);
			}
			if (gehäuseMaterial == PlattentauscherTypen.Gehäusematerial.AluRALbeschichtet)
			{
				return new GegenstromControl.GehäuseMaterialEintrag("GegenstromTauscher.GehäuseMaterial.AluminiumRALbeschichtet", gehäuseMaterial);
			}
			if (gehäuseMaterial == PlattentauscherTypen.Gehäusematerial.StahlVerzinkt)
			{
				return new GegenstromControl.GehäuseMaterialEintrag("GegenstromTauscher.GehäuseMaterial.StahlVerzinkt", gehäuseMaterial);
			}
			throw new NotSupportedException();
		}

		public static string HoleGehäuseMaterial(Gegenstrom tauscher)
		{
			return TextService.Get(GegenstromUtilities.HoleGehäuseMaterialEintrag(tauscher.Gehäusematerial).TextId);
		}

		/// <summary>
		/// Only Stehend gives the standing text; every other arrangement value is shown as lying.
		/// </summary>
		public static string HoleEinbaulage(Gegenstrom tauscher)
		{
			if (tauscher.Plattenanordnung == PlattentauscherTypen.Plattenanordnung.Stehend)
			{
				return TextService.Get("Plattentauscher.Ausdruck.PlattenanordnungStehend");
			}
			else
			{
				return TextService.Get("Plattentauscher.Ausdruck.PlattenanordnungLiegend");
			}
		}

		/// <summary>
		/// Maps a block material to its list entry and text id. undef and any value not listed
		/// throw NotSupportedException.
		/// </summary>
		public static GegenstromControl.BlockMaterialEintrag HoleBlockMaterialEintrag(PlattentauscherTypen.Blockmaterial blockmaterial)
		{
			switch (blockmaterial)
			{
				case PlattentauscherTypen.Blockmaterial.Aluminium:
					return new GegenstromControl.BlockMaterialEintrag("GegenstromTauscher.BlockMaterial.Aluminium", blockmaterial);

				case PlattentauscherTypen.Blockmaterial.AluminiumEpoxy:
					return new GegenstromControl.BlockMaterialEintrag("GegenstromTauscher.BlockMaterial.AluminiumEpoxy", blockmaterial);

				case PlattentauscherTypen.Blockmaterial.PolymerAlu:
					return new GegenstromControl.BlockMaterialEintrag("GegenstromTauscher.BlockMaterial.PolymerAlu", blockmaterial);

				case PlattentauscherTypen.Blockmaterial.PolymerPP:
					return new GegenstromControl.BlockMaterialEintrag("GegenstromTauscher.BlockMaterial.PolymerPP", blockmaterial);

				case PlattentauscherTypen.Blockmaterial.PPPET:
					return new GegenstromControl.BlockMaterialEintrag("GegenstromTauscher.BlockMaterial.PPPET", blockmaterial);

				case PlattentauscherTypen.Blockmaterial.PolymerABS:
					return new GegenstromControl.BlockMaterialEintrag("GegenstromTauscher.BlockMaterial.PolymerABS", blockmaterial);

				default:
					throw new NotSupportedException();
			}
		}

		public static string HoleBlockMaterial(Gegenstrom tauscher)
		{
			return TextService.Get(GegenstromUtilities.HoleBlockMaterialEintrag(tauscher.Blockmaterial).TextId);
		}

		/// <summary>
		/// The entry's display text is the type number in invariant culture, for example 36 becomes
		/// "36".
		/// </summary>
		public static GegenstromControl.TypEintrag HoleTypEintrag(int typ)
		{
			return new GegenstromControl.TypEintrag(typ.ToString(CultureInfo.InvariantCulture), typ);
		}

		/// <summary>
		/// The order matters: HoleStandardBlockMaterial takes the first allowed entry, so the
		/// defaults are Aluminium for CR, PolymerPP for CV and PPPET for CK. A series not listed
		/// gets an empty list.
		/// </summary>
		public static List<PlattentauscherTypen.Blockmaterial> HoleMöglicheBlockmaterialienVonBaureihe(GegenstromTypen.Baureihe baureihe)
		{
			List<PlattentauscherTypen.Blockmaterial> möglicheBlockmaterialien = new List<PlattentauscherTypen.Blockmaterial>();
			if (baureihe == GegenstromTypen.Baureihe.CR)
			{
				möglicheBlockmaterialien.Add(PlattentauscherTypen.Blockmaterial.Aluminium);
				möglicheBlockmaterialien.Add(PlattentauscherTypen.Blockmaterial.AluminiumEpoxy);
			}
			else if (baureihe == GegenstromTypen.Baureihe.CV)
			{
				möglicheBlockmaterialien.Add(PlattentauscherTypen.Blockmaterial.PolymerPP);
				möglicheBlockmaterialien.Add(PlattentauscherTypen.Blockmaterial.PolymerABS);
			}
			else if (baureihe == GegenstromTypen.Baureihe.CK)
			{
				möglicheBlockmaterialien.Add(PlattentauscherTypen.Blockmaterial.PPPET);
			}
			return möglicheBlockmaterialien;
		}

		/// <summary>
		/// A missing type or any series other than CV allows a bypass with sheet. For CV, only
		/// height types 17, 23, 27 and 36 exclude it.
		/// </summary>
		public static bool IstBypassMitBlechErlaubt(GegenstromTypBeschreibung? typ)
		{
			if (typ == null)
				return true;
			if (typ.Value.Baureihe != GegenstromTypen.Baureihe.CV)
				return true;

			int[] typenOhneBlechmöglichkeit = new[] { 17, 23, 27, 36 };
			if (typenOhneBlechmöglichkeit.Contains(typ.Value.HöhenTyp))
				return false;

			return true;
		}

		/// <summary>
		/// blockmaterial only affects CV, where it splits the height types by housing. A series
		/// other than CR, CV or CK throws.
		/// </summary>
		public static List<int> HoleMöglicheHöhenTypen(GegenstromTypen.Baureihe baureihe, PlattentauscherTypen.Blockmaterial? blockmaterial, int? plattenabstandTyp = null)
		{
			if (baureihe == GegenstromTypen.Baureihe.CR)
			{
				return GegenstromUtilities.HoleCRHöhenTypen(plattenabstandTyp);
			}
			else if (baureihe == GegenstromTypen.Baureihe.CV)
			{
				return GegenstromUtilities.HoleCVGrundTypen(blockmaterial, plattenabstandTyp);
			}
			else if (baureihe == GegenstromTypen.Baureihe.CK)
			{
				return GegenstromUtilities.HoleCKGrundTypen(plattenabstandTyp);
			}

			throw new NotSupportedException();
		}

		public static List<int> HoleMöglichePlattenabstandTypen(GegenstromTypen.Baureihe baureihe, int? höhenTyp = null)
		{
			return GegenstromDatenpunkte.HoleAllePlattenabstandTypen(baureihe, höhenTyp);
		}

		/// <summary>
		/// Returns the allowed housing materials in display order, steel first when present.
		/// Examples: CV 36/23 gives only steel, CV 36/22 gives only Aluminium, CR with both types
		/// known gives Aluminium and RAL-coated, and CR with an unknown height gives all three.
		/// </summary>
		public static List<PlattentauscherTypen.Gehäusematerial> HoleMöglicheGehäuseMaterialen(GegenstromTypen.Baureihe baureihe, int? höhenTyp, int? plattenabstandTyp)
		{
			List<PlattentauscherTypen.Gehäusematerial> möglicheGehäuseMaterialien = new List<PlattentauscherTypen.Gehäusematerial>();
			bool istCVMitStahlGehäuse = GegenstromUtilities.IstCVMitStahlGehäuse(baureihe, höhenTyp, plattenabstandTyp);
			// Generell muss der Tauscher mit verzinktem Gehäuse gebaut werden können, in den Fällen, wo auch aluminium Gehäuse
			// (andere Baureihen CR, od. CV ausserhalb der Grenze) wird es nicht mehr zur Verfügung stehen
			// Wenn kein Höhen- oder kein Plattenabstandstyp überhaupt bekannt ist, dann geht es um das allgemeine Material, also alle möglichen
			// Gehäuse stehen zur Verfügung
			if (istCVMitStahlGehäuse || höhenTyp == null || plattenabstandTyp == null)
				möglicheGehäuseMaterialien.Add(PlattentauscherTypen.Gehäusematerial.StahlVerzinkt);

			// Aluminium variants are only offered for combinations that are not forced to a steel
			// housing.
			if (istCVMitStahlGehäuse == false)
			{
				möglicheGehäuseMaterialien.Add(PlattentauscherTypen.Gehäusematerial.Aluminium);

				bool istAluminiumRALbeschichtetNichtMöglich = false;
				if (baureihe == GegenstromTypen.Baureihe.CV && (höhenTyp == 17 || höhenTyp == 27 || (höhenTyp == 36 && plattenabstandTyp == 22)))
				{
					istAluminiumRALbeschichtetNichtMöglich = true;
				}

				if (istAluminiumRALbeschichtetNichtMöglich == false)
					möglicheGehäuseMaterialien.Add(PlattentauscherTypen.Gehäusematerial.AluRALbeschichtet);
			}
			return möglicheGehäuseMaterialien;
		}

		/// <summary>
		/// True only for CV. Height types 17, 23 and 27 qualify at any spacing; 36 qualifies with
		/// spacing type 23 or 25, or with unknown spacing. So CV 36 without spacing counts as
		/// steel, while CV 36/22 does not.
		/// </summary>
		public static bool IstCVMitStahlGehäuse(GegenstromTypen.Baureihe baureihe, int? höhenTyp, int? plattenabstandTyp)
		{
			bool istCVMitStahlGehäuse = baureihe == GegenstromTypen.Baureihe.CV
			                                      && ((höhenTyp == 36 && (plattenabstandTyp == 23 || plattenabstandTyp == 25 || plattenabstandTyp == null)) || höhenTyp == 27 || höhenTyp == 23 || höhenTyp == 17);
			return istCVMitStahlGehäuse;
		}

		public static List<int> HoleCRHöhenTypen(int? plattenabstandTyp = null)
		{
			// The data list is copied into a new list, so callers can change the result without
			// touching the data source.
			return new List<int>(GegenstromDatenpunkte.HoleAlleHöhenTypen(GegenstromTypen.Baureihe.CR, plattenabstandTyp));
		}

		public static List<int> HoleCKGrundTypen(int? plattenabstandTyp = null)
		{
			return new List<int>(GegenstromDatenpunkte.HoleAlleHöhenTypen(GegenstromTypen.Baureihe.CK, plattenabstandTyp));
		}

		/// <summary>
		/// With height and spacing both known, a series material is kept only if its height list
		/// for that spacing contains the height. With only the height known, the spacing filter is
		/// skipped. With no height, all series materials are returned and any spacing is ignored.
		/// Example: CV 36/22 keeps PolymerPP and drops PolymerABS, because 36/22 has no steel
		/// housing.
		/// </summary>
		public static IEnumerable<PlattentauscherTypen.Blockmaterial> HoleMöglicheBlockmaterialien(GegenstromTypen.Baureihe baureihe, int? typ, int? plattenabstandTyp = null)
		{
			if (typ == null || plattenabstandTyp == null)
			{
				List<PlattentauscherTypen.Blockmaterial> möglicheBlockmaterialienVonBaureihe = GegenstromUtilities.HoleMöglicheBlockmaterialienVonBaureihe(baureihe);
				if (typ != null)
				{
					List<PlattentauscherTypen.Blockmaterial> result = new List<PlattentauscherTypen.Blockmaterial>();
					foreach (PlattentauscherTypen.Blockmaterial blockmaterial in möglicheBlockmaterialienVonBaureihe)
					{
						if (GegenstromUtilities.HoleMöglicheHöhenTypen(baureihe, blockmaterial).Contains(typ.Value))
						{
							result.Add(blockmaterial);
						}
					}
					return result;
				}
				return möglicheBlockmaterialienVonBaureihe;
			}
			else
			{
				List<PlattentauscherTypen.Blockmaterial> result = new List<PlattentauscherTypen.Blockmaterial>();
				foreach (PlattentauscherTypen.Blockmaterial blockmaterial in GegenstromUtilities.HoleMöglicheBlockmaterialienVonBaureihe(baureihe))
				{
					if (GegenstromUtilities.HoleMöglicheHöhenTypen(baureihe, blockmaterial, plattenabstandTyp).Contains(typ.Value))
					{
						result.Add(blockmaterial);
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Returns undef when no material fits, otherwise the first match in the order given by
		/// HoleMöglicheBlockmaterialienVonBaureihe.
		/// </summary>
		public static PlattentauscherTypen.Blockmaterial HoleStandardBlockMaterial(GegenstromTypen.Baureihe baureihe, int? typ, int? plattenabstandTyp = null)
		{
			IEnumerable<PlattentauscherTypen.Blockmaterial> möglicheBlockmaterialien = GegenstromUtilities.HoleMöglicheBlockmaterialien(baureihe, typ, plattenabstandTyp);
			if (möglicheBlockmaterialien.Count() == 0)
				return PlattentauscherTypen.Blockmaterial.undef;
			return möglicheBlockmaterialien.First();
		}

		/// <summary>
		/// CV height types for the spacing, narrowed by material. PolymerABS keeps the
		/// steel-housing combinations, PolymerPP keeps the rest, and any other or null material
		/// leaves the list unfiltered. With unknown spacing, 36 counts as steel, so it goes to ABS
		/// and not to PP.
		/// </summary>
		private static List<int> HoleCVGrundTypen(PlattentauscherTypen.Blockmaterial? blockmaterial, int? plattenabstandTyp = null)
		{
			List<int> typen = GegenstromDatenpunkte.HoleAlleHöhenTypen(GegenstromTypen.Baureihe.CV, plattenabstandTyp);

			if (blockmaterial != null)
			{
				if (blockmaterial == PlattentauscherTypen.Blockmaterial.PolymerABS)
				{
					return typen.Where(a => IstCVMitStahlGehäuse(GegenstromTypen.Baureihe.CV, a, plattenabstandTyp)).ToList();
				}
				else if (blockmaterial == PlattentauscherTypen.Blockmaterial.PolymerPP)
				{
					return typen.Where(a => IstCVMitStahlGehäuse(GegenstromTypen.Baureihe.CV, a, plattenabstandTyp) == false).ToList();
				}
			}

			return typen;
		}

		/// <summary>
		/// Weight text in the display unit, with the value taken in kg. A set alternative weight
		/// wins unless the calculated weight is asked for. Otherwise a missing or zero calculated
		/// weight shows nichtVorhandenText.
		/// </summary>
		public static string HoleGewicht(UnitSystemManager unitSystemManager, Gegenstrom tauscher, bool berechnetesGewicht, string nichtVorhandenText)
		{
			string gewichtText = null;
			bool istGewichtVorhanden = tauscher.Gewicht != null;
			double gewWertKg = tauscher.Gewicht != null ? tauscher.Gewicht.Value : 0;

			// Wenn ein alternativ Gewicht gesetzt ist und nicht das berechnete Gewicht verlangt wird, dann nehme den alternativen Wert
			if (tauscher.ProjektDaten.IstAlternativGewichtGesetzt() && !berechnetesGewicht)
			{
				gewWertKg = tauscher.ProjektDaten.AlternativGewicht;
				istGewichtVorhanden = true;
			}
			else if (gewWertKg == 0)
			{
				istGewichtVorhanden = false;
			}

			if (istGewichtVorhanden)
			{
				gewichtText = unitSystemManager.ConvertToDisplayText(PhysicalQuantityType.Weight, gewWertKg, true, 0);
			}
			else
			{
				gewichtText = nichtVorhandenText;
			}

			return gewichtText;
		}

		/// <summary>
		/// Chooses the exchanger picture by composing a resource id. Example: height 23, bypass
		/// with flap, position A, not split and not centred, drive inside gives
		/// "GS_MitBypass_MitKlappe_PositionA_AntriebInnen". A centred bypass with position Mittig
		/// and no flap gives "GS_MitBypass_OhneKlappe_Mittig_BreiteGeteilt", because below height
		/// 106 a centred bypass counts as split.
		/// </summary>
		public static TauscherBild HoleTauscherBild(Gegenstrom tauscher)
		{
			// This local is true when the exchanger has no bypass, and every branch guarded by it
			// picks a bypass-free picture.
			bool mitBypass = !tauscher.Bypass.MitBypass;

			// Calculated exchangers count parts from their partitions; otherwise the split-width
			// flag gives 2 parts or 1.
			int anzahlWärmeTauscher = tauscher.Berechnet ? tauscher.AnzahlTeilungen + 1 : tauscher.BreiteGeteilt ? 2 : 1;

			bool istBreiteGeteilt = tauscher.AnzahlTeilungen > 0
										|| tauscher.BreiteGeteilt
										|| (tauscher.Bypass.MitBypass && tauscher.Bypass.Mittig && tauscher.GegenstromTyp.HöhenTyp < 106);

			if (mitBypass)
			{
				if (tauscher.GegenstromTyp.Baureihe == GegenstromTypen.Baureihe.CV)
				{
					if (tauscher.GegenstromTyp.HöhenTyp == 36)
					{
						// CV 36 with spacing 23 or 25 has its own picture set and skips the
						// generic id built below.
						if (tauscher.GegenstromTyp.PlattenabstandTyp == 25 || tauscher.GegenstromTyp.PlattenabstandTyp == 23)
						{
							string bildId = "GS36S_einzeln";
							if (anzahlWärmeTauscher == 2)
							{
								bildId = "GS36S_zweifach";
							}
							else if (anzahlWärmeTauscher >= 3)
							{
								bildId = "GS36S_dreifach";
							}
							return GegenstromUtilities.HoleTauscherBild(bildId, tauscher.AnzahlTeilungen, tauscher.Bypass.MitBypass);
						}
					}
				}
			}

			StringBuilder sb = new StringBuilder();

			// Height types from 106 up use the combination picture family.
			if (tauscher.GegenstromTyp.HöhenTyp >= 106)
				sb.Append("GS_Kombi_");
			else
				sb.Append("GS_");

			if (mitBypass)
			{
				// Three or more parts all share the "dreifach" picture.
				if (anzahlWärmeTauscher == 1)
				{
					sb.Append("einzeln");
				}
				else if (anzahlWärmeTauscher == 2)
				{
					sb.Append("zweifach");
				}
				else
				{
					sb.Append("dreifach");
				}
			}
			else
			{
				// The sheet-free variant decides split from AnzahlTeilungen alone, not from
				// istBreiteGeteilt.
				if (tauscher.Bypass.MitBypass && tauscher.Bypass.OhneBlech)
				{
					sb.Append("MitBypass_OhneBlech_");
					if (tauscher.Bypass.Mittig)
					{
						sb.Append("Mittig");
					}
					else
					{
						if (tauscher.AnzahlTeilungen > 0)
						{
							sb.Append("BreiteGeteilt_Seitlich");
						}
						else
						{
							sb.Append("Seitlich");
						}
					}
				}
				else if (tauscher.Bypass.MitBypass && !tauscher.Bypass.OhneKlappe)
				{
					sb.Append("MitBypass_MitKlappe");

					bool mittig = tauscher.Bypass.Mittig;
					string positionsKennung = GegenstromUtilities.HolePositionKennung(tauscher.Bypass.BypassPosition);
					string breiteGeteiltKennung = HoleBreiteGeteiltKennung(istBreiteGeteilt);
					string antriebspositionKennung = GegenstromUtilities.HoleAntriebspositionKennung(tauscher.Bypass.Antriebsposition, mittig);

					sb.Append("_" + positionsKennung);
					if (!string.IsNullOrEmpty(breiteGeteiltKennung))
					{
						sb.Append("_" + breiteGeteiltKennung);
					}
					sb.Append("_" + antriebspositionKennung);
				}
				else
				{
					sb.Append("MitBypass_OhneKlappe");

					bool mittig = tauscher.Bypass.Mittig;
					string positionsKennung = GegenstromUtilities.HolePositionKennung(tauscher.Bypass.BypassPosition);
					string breiteGeteiltKennung = HoleBreiteGeteiltKennung(istBreiteGeteilt);

					sb.Append("_" + positionsKennung);
					if (!string.IsNullOrEmpty(breiteGeteiltKennung))
					{
						sb.Append("_" + breiteGeteiltKennung);
					}
				}
			}

			return GegenstromUtilities.HoleTauscherBild(sb.ToString(), tauscher.AnzahlTeilungen, tauscher.Bypass.MitBypass);
		}

		/// <summary>
		/// Loads the picture from the assembly resources in the resource culture. Multiple pictures
		/// are shown except when there is more than one partition together with a bypass. For
		/// example, 2 partitions with a bypass give false, while 1 partition with a bypass gives
		/// true.
		/// </summary>
		private static TauscherBild HoleTauscherBild(string resourceId, int anzahlTeilungen, bool mitBypass)
		{
			Image bild = (Image)CalvoNor.Net.Properties.Resources.ResourceManager.GetObject(resourceId.ToString(), CalvoNor.Net.Properties.Resources.Culture);

			bool mehrereBilderAnzeigen = !(anzahlTeilungen > 1 && mitBypass);

			return new TauscherBild(bild, mehrereBilderAnzeigen);
		}

		/// <summary>
		/// Returning null lets the callers' IsNullOrEmpty check drop the segment and its underscore
		/// from the id.
		/// </summary>
		private static string HoleBreiteGeteiltKennung(bool geteilt)
		{
			if (geteilt)
			{
				return "BreiteGeteilt";
			}
			return null;
		}

		/// <summary>
		/// Turns the bypass position into its picture id segment; an unlisted position throws.
		/// </summary>
		private static string HolePositionKennung(BypassTypen.BypassPosition bypassPosition)
		{
			string positionsKennung;
			switch (bypassPosition)
			{
				case BypassTypen.BypassPosition.A:
					positionsKennung = "PositionA";
					break;
				case BypassTypen.BypassPosition.B:
					positionsKennung = "PositionB";
					break;
				case BypassTypen.BypassPosition.Mittig:
					positionsKennung = "Mittig";
					break;
				case BypassTypen.BypassPosition.Seitlich:
					positionsKennung = "Seitlich";
					break;
				default:
					throw new NotSupportedException();
			}
			return positionsKennung;
		}

		public static double HolePlattenabstand(Gegenstrom tauscher)
		{
			return tauscher.Plattenabstand;
		}

		public static double? HoleBypassAbmessung(Gegenstrom tauscher)
		{
			if (tauscher.BypassBreite != null)
			{
				return tauscher.BypassBreite.Value;
			}
			return null;
		}

		/// <summary>
		/// Formats the series limit as a pressure loss with no extra precision and inserts it into
		/// the localized template.
		/// </summary>
		public static string HoleMaximalenDifferenzDruckFürAusdruck(UnitSystemManager unitSystemManager, Gegenstrom tauscher)
		{
			string maximalerDifferenzDruck = unitSystemManager.ConvertToDisplayText(PhysicalQuantityType.PressureLoss, GegenstromUtilities.HoleMaximalenDifferenzDruckWert(tauscher.GegenstromTyp), true, 0);
			return string.Format(TextService.Get("Allgemein.Ausdruck.MaxDifferenzDruck"), maximalerDifferenzDruck);
		}

		/// <summary>
		/// CV types 17, 23, 27 and 36 get 500, other CV types 800, and CR and CK 1200. Any other
		/// series throws.
		/// </summary>
		public static int HoleMaximalenDifferenzDruckWert(GegenstromTypBeschreibung typ)
		{
			GegenstromTypen.Baureihe baureihe = typ.Baureihe;
			switch (baureihe)
			{
				case GegenstromTypen.Baureihe.CV:
					{
						int[] hoheren = new[] { 17, 23, 27, 36 };
						if (hoheren.Contains(typ.HöhenTyp))
						{
							return 500;
						}
						return 800;
					}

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

		/// <summary>
		/// Yes or no follows only AnzahlTeilungen, not the BreiteGeteilt flag.
		/// </summary>
		public static string HoleBreiteGeteilt(Gegenstrom tauscher)
		{
			if (tauscher.AnzahlTeilungen > 0)
			{
				return TextService.Get("Plattentauscher.Ausdruck.Ja");
			}
			return TextService.Get("Plattentauscher.Ausdruck.Nein");
		}

		/// <summary>
		/// Turns each stored warning id into a localized message. For DLL callers with a bypass, a
		/// manual bypass width below the calculated minimum also adds message 106 with fixed text.
		/// That minimum is computed for a flap whenever the bypass is not flagged OhneKlappe.
		/// </summary>
		public static List<Meldung> HoleAktuelleWarnungen(UnitSystemManager unitSystemManager, Gegenstrom tauscher, bool fürDll = false)
		{
			List<Meldung> meldungen = new List<Meldung>();
			if (tauscher.Warnungen != null)
			{
				foreach (Gegenstrom.MeldungsId meldungsId in tauscher.Warnungen)
				{
					meldungen.Add(new Meldung((int)meldungsId, HoleMeldungsText(unitSystemManager, meldungsId, tauscher), MeldungsTyp.Warnung));
				}
			}
			
			if (fürDll && tauscher.Bypass.MitBypass)
			{
				// Wenn die manuelle Bypassbreite kleiner als die minimale ist, wird diese Warnung hinzugefügt
				if (tauscher.Bypass.ManuelleBypassBreite.HasValue)
				{
					double minimaleBypassBreite = GegenstromBerechnungen.HoleMinBypassBreite(!tauscher.Bypass.OhneKlappe, tauscher, true);
					if (tauscher.Bypass.ManuelleBypassBreite.Value < minimaleBypassBreite)
					{
						// Unterhalb der minimalen Bypassbreite
						meldungen.Add(new Meldung(106, "Not used"));
					}
				}
			}

			return meldungen;
		}

		/// <summary>
		/// Turns each stored hint id into a localized message. The freeze-limit hint also carries
		/// its numeric value, so Einfriergrenze must be set whenever that id is present, or .Value
		/// throws.
		/// </summary>
		public static List<Meldung> HoleAktuelleHinweise(UnitSystemManager unitSystemManager, Gegenstrom tauscher)
		{
			List<Meldung> meldungen = new List<Meldung>();
			if (tauscher.Hinweise != null)
			{
				foreach (Gegenstrom.MeldungsId meldungsId in tauscher.Hinweise)
				{
					object value = null;
					if (meldungsId == Gegenstrom.MeldungsId.Einfriergrenze)
					{
						value = tauscher.Einfriergrenze.Value;
					}
					meldungen.Add(new Meldung((int)meldungsId, HoleMeldungsText(unitSystemManager, meldungsId, tauscher), MeldungsTyp.Hinweis, value));
				}
			}
			return meldungen;
		}

		/// <summary>
		/// Reports the REK+ DLL version for REK+ results and the data table version otherwise.
		/// </summary>
		public static string HoleKonstantenVersion(GegenstromTypBeschreibung typ, bool istMitRekPlusBerechnet)
		{
			if (istMitRekPlusBerechnet)
				return RekPlusUtilities.HoleRekPlusDllVersion();

			return GegenstromDatenpunkte.Version.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Upper outdoor and exhaust temperature bound for the range warnings: 60 for CV, 75
		/// otherwise, with −40 as the lower bound used below.
		/// </summary>
		public static double HoleMaxEmpfohlenerBereich(GegenstromTypen.Baureihe baureihe)
		{
			if (baureihe == GegenstromTypen.Baureihe.CV)
			{
				return 60;
			}
			return 75;
		}

		/// <summary>
		/// Chooses the text id and its format arguments for one message id. Without arguments the
		/// text is returned unformatted, so templates without placeholders are never passed to
		/// string.Format. An unlisted id throws NotSupportedException.
		/// </summary>
		private static string HoleMeldungsText(UnitSystemManager unitSystemManager, Gegenstrom.MeldungsId meldungsId, Gegenstrom tauscher)
		{
			List<object> ausdruckParameter = new List<object>();
			string text;
			switch (meldungsId)
			{
				case Gegenstrom.MeldungsId.DruckverlustGrösser400Pa:
					text = "GegenstromTauscher.Meldungen.DruckabfallMax400Pa";
					ausdruckParameter.Add(ConvertToDisplayTextOrDefault(unitSystemManager, PhysicalQuantityType.PressureLoss, 400, " Pa"));
					break;
				case Gegenstrom.MeldungsId.AussenluftTemperaturAusserhalbDesErlaubtenBereichs:
					text = "GegenstromTauscher.Meldungen.AussenluftAusserhalbDesErlaubtenBereichs";
					ausdruckParameter.Add(ConvertToDisplayTextOrDefault(unitSystemManager, PhysicalQuantityType.Temperature, -40, " °C"));
					ausdruckParameter.Add(ConvertToDisplayTextOrDefault(unitSystemManager, PhysicalQuantityType.Temperature, GegenstromUtilities.HoleMaxEmpfohlenerBereich(tauscher.GegenstromTyp.Baureihe), " °C"));
					break;

				case Gegenstrom.MeldungsId.AbluftTemperaturAusserhalbDesErlaubtenBereichs:
					text = "GegenstromTauscher.Meldungen.AbluftTemperaturAusserhalbDesErlaubtenBereichs";
					ausdruckParameter.Add(ConvertToDisplayTextOrDefault(unitSystemManager, PhysicalQuantityType.Temperature, -40, " °C"));
					ausdruckParameter.Add(ConvertToDisplayTextOrDefault(unitSystemManager, PhysicalQuantityType.Temperature, GegenstromUtilities.HoleMaxEmpfohlenerBereich(tauscher.GegenstromTyp.Baureihe), " °C"));
					break;

				case Gegenstrom.MeldungsId.Kondensation:
					text = "Allgemein.Meldungen.Kondensation";
					break;

				case Gegenstrom.MeldungsId.ManuellerBypassDruckverlustBeachten:
					text = "Allgemein.Meldungen.ManuellerBypassDruckverlustBeachten";

					double bypassGeschwindigkeit = tauscher.BypassGeschwindigkeit ?? 0;
					double bypassDruckverlust = tauscher.BypassDruckverlust ?? 0;
					ausdruckParameter.Add(ConvertToDisplayTextOrDefault(unitSystemManager, PhysicalQuantityType.PressureLoss, bypassDruckverlust, " Pa"));
					ausdruckParameter.Add(ConvertToDisplayTextOrDefault(unitSystemManager, PhysicalQuantityType.FaceVelocity, bypassGeschwindigkeit, " m/s"));
					break;

				case Gegenstrom.MeldungsId.Einfriergrenze:
					text = "Allgemein.Meldungen.Einfriergrenze";

					// A missing freeze limit is shown as −100 rather than failing.
					double einfriergrenze = tauscher.Einfriergrenze ?? -100;
					ausdruckParameter.Add(ConvertToDisplayTextOrDefault(unitSystemManager, PhysicalQuantityType.Temperature, einfriergrenze, " °C", 0));
					break;

				case Gegenstrom.MeldungsId.MaximalenDifferenzdruckBeachten:
					text = "Allgemein.Meldungen.MaximalenDifferenzdruckBeachten";

					double? maximalDifferenzdruck = 250;
					ausdruckParameter.Add(ConvertToDisplayTextOrDefault(unitSystemManager, PhysicalQuantityType.PressureLoss, (double)maximalDifferenzdruck, " Pa", 0));
					break;

				case Gegenstrom.MeldungsId.SpeziellerKundenTyp:
					text = "Allgemein.Meldungen.SpeziellerKundenTyp";
					break;

				case Gegenstrom.MeldungsId.ManuellerBypassZuklein:
					text = "Allgemein.Meldungen.ManuellerBypassZuKlein";
					break;

				case Gegenstrom.MeldungsId.BreiteNichtInDerMitteGeteilt:
					text = "Allgemein.Meldungen.BreiteNichtInDerMitteGeteilt";
					break;

				case Gegenstrom.MeldungsId.AusserhalbAhriAnwendungsbereich:
					text = "Allgemein.Meldungen.AusserhalbAhriAnwendungsbereich";
					break;
				
				case Gegenstrom.MeldungsId.AhriZertifiziert:
					text = "Allgemein.Meldungen.AhriZertifiziert";
					break;

				default:
					throw new NotSupportedException();
			}

			if (ausdruckParameter.Count == 0)
			{
				return TextService.Get(text);
			}
			return string.Format(TextService.Get(text), ausdruckParameter.ToArray());
		}

		/// <summary>
		/// Without a unit manager, the value is printed in the current culture followed by the
		/// given unit, for example 400 and " Pa" give "400 Pa". Temperatures use the requested
		/// extra precision, defaulting to −1. All other quantities always use 0.
		/// </summary>
		private static string ConvertToDisplayTextOrDefault(UnitSystemManager unitSystemManager, PhysicalQuantityType type, double defaultValue, string alternativeUnit, int? addExttraPrecision = null)
		{
			if (unitSystemManager == null)
			{
				return defaultValue.ToString(CultureInfo.CurrentCulture) + alternativeUnit;
			}

			if (type == PhysicalQuantityType.Temperature)
				return unitSystemManager.ConvertToDisplayText(type, defaultValue, true, addExttraPrecision ?? -1);

			return unitSystemManager.ConvertToDisplayText(type, defaultValue, true, 0);
		}

		/// <summary>
		/// Outside drive shafts are named by side when the bypass is not centred (bypass or
		/// exchanger side) and by front or back when it is centred. An inside shaft has one name.
		/// </summary>
		public static string HoleAntriebspositionKennung(BypassTypen.BypassAntriebsposition position, bool istMittig)
		{
			switch (position)
			{
				case BypassTypen.BypassAntriebsposition.AussenliegendeAntriebswelleBypassseiteOderHinten:
					if (!istMittig)
						return "AntriebAussenBypassseite";
					else
						return "AntriebAussenHinten";
				case BypassTypen.BypassAntriebsposition.AussenliegendeAntriebswelleTauscherseiteOderVorne:
					if (!istMittig)
						return "AntriebAussenTauscherseite";
					else
						return "AntriebAussenVorne";
				case BypassTypen.BypassAntriebsposition.InnenliegendeAntriebswelle:
					return "AntriebInnen";

				default:
					throw new NotSupportedException();
			}
		}

		/// <summary>
		/// Height types up to 27 allow only a bypass without flap; an unknown type imposes no
		/// limit.
		/// </summary>
		internal static BypassMöglichkeiten.KlappenMöglichkeitenTyp HoleKlappenMöglichkeiten(GegenstromTypBeschreibung? gegenstromTyp)
		{
			if (gegenstromTyp != null)
			{
				if (gegenstromTyp.Value.HöhenTyp <= 27)
				{
					return BypassMöglichkeiten.KlappenMöglichkeitenTyp.NurOhneKlappe;
				}
			}
			return BypassMöglichkeiten.KlappenMöglichkeitenTyp.KeineEinschränkung;
		}

		/// <summary>
		/// Height types from 106 up cannot have a bypass without sheet; an unknown type allows it.
		/// </summary>
		internal static bool HoleIstBypassOhneBlechMöglich(GegenstromTypBeschreibung? gegenstromTyp)
		{
			if (gegenstromTyp != null)
			{
				if (gegenstromTyp.Value.HöhenTyp >= 106)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Looks up the plate spacing for the exact series, height and spacing type in the data
		/// table.
		/// </summary>
		public static double BerechnePlattenabstand(GegenstromTypen.Baureihe baureihe, int höhenTyp, int plattenabstandTyp)
		{
			GegenstromTypDaten daten = GegenstromDatenpunkte.HoleGegenstromTypDaten(baureihe, höhenTyp, plattenabstandTyp);

			return daten.Plattenabstand;
		}

		/// <summary>
		/// Counts plate pairs across the active width, using a pitch of twice the spacing plus 0.1,
		/// then multiplies the count minus one by the area of both plate sides. Example: width
		/// 1000, spacing 4.9 gives a pitch of 10, so 100 pairs and 99 · 2 · plate area. Widths
		/// under two pitches give a count of 1 or 0 and so a zero or negative area.
		/// </summary>
		internal static double HoleHeizflächeInQuadratmeter(GegenstromTypBeschreibung typ, double aktiveBreite)
		{
			double plattenabstand = GegenstromUtilities.BerechnePlattenabstand(typ.Baureihe, typ.HöhenTyp, typ.PlattenabstandTyp);
			double anzahl = Math.Floor(aktiveBreite / (2.0 * (plattenabstand + 0.1)));
			double plattenAussenfläche = 2.0 * CRUtilities.HolePlattenflächeInQuadratmeter(typ);
			return plattenAussenfläche * (anzahl - 1.0);
		}

		/// <summary>
		/// Every filter field that is set must match, and unset fields match anything. A filter
		/// with MittelteilTyp never matches when mittelTeil is null.
		/// </summary>
		internal static bool IstPositionFürTyp(GegenstromTypBeschreibung typBeschreibung, GegenstromTypFilter positionsTyp, int? mittelTeil = null)
		{
			if (positionsTyp.Baureihe != null && positionsTyp.Baureihe.Value != typBeschreibung.Baureihe)
			{
				return false;
			}
			if (positionsTyp.HöhenTyp != null && positionsTyp.HöhenTyp.Value != typBeschreibung.HöhenTyp)
			{
				return false;
			}
			if (positionsTyp.PlattenabstandTyp != null && positionsTyp.PlattenabstandTyp.Value != typBeschreibung.PlattenabstandTyp)
			{
				return false;
			}
			if (positionsTyp.MittelteilTyp != null && positionsTyp.MittelteilTyp.Value != mittelTeil)
			{
				return false;
			}
			return true;
		}

		private static int HoleAnzahlWärmetauscher(Gegenstrom tauscher)
		{
			return tauscher.AnzahlTeilungen + 1;
		}

		/// <summary>
		/// A single exchanger has no separate delivery parts and returns null. Otherwise the part
		/// count, bypass flags and one flap (unless OhneKlappe) are passed on.
		/// </summary>
		public static string HoleLieferbestandteile(Gegenstrom tauscher)
		{
			int anzahlWärmetauscher = GegenstromUtilities.HoleAnzahlWärmetauscher(tauscher);
			if (anzahlWärmetauscher == 1)
				return null;

			return UIUtilities.HoleLieferbestandteile(
				anzahlWärmetauscher,
				tauscher.Bypass.MitBypass,
				tauscher.Bypass.OhneBlech,
				tauscher.Bypass.OhneKlappe ? 0 : 1, // Klappe
				0);
		}
	}
}
