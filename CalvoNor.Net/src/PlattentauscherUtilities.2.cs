/*
 * Static helpers that turn a heat exchanger (HE) and its calculated solution (Lösung) into what
 * the UI and printouts show. They produce resource ids and cached images of the housing variant,
 * localized material, arrangement and seal texts, formatted weight and price, dimension values,
 * type codes, selectable plate spacings and edge lengths, and lists of notes and warnings. Most
 * methods read HE properties and return a value without changing the exchanger; the warning pass
 * of HoleAktuelleMeldungen is the exception, as it writes RLF22 back. The only shared state is a
 * static image cache keyed by resource id, filled by HoleTauscherBild through the two private id
 * builders.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Soap;
using System.Globalization;
using System.Drawing;
using System.Windows.Forms;
using CalvoNor.Net.Properties;
using rekplus.Trace;


namespace CalvoNor.Net
{
	/// <summary>
	/// Holds no instance state; the image cache below is its only static field.
	/// </summary>
	internal static class PlattentauscherUtilities {

		#region " Einbautyp / Anflanschtyp"

		/// <summary>
		/// Returns true only when all of these hold: a bypass with a flap, a flap material of Undef
		/// or AluRALbeschichtet, a block that is not plastic, and an Einbautyp housing. For
		/// example, an Anflanschtyp exchanger with an Undef flap gives false. HoleEinbautypBildId
		/// and HoleBypassBeschreibung both branch on this result.
		/// </summary>
		public static bool MitEnginiaBypassKlappen(HE tauscher) {
			if (tauscher.MitBypass && !tauscher.BypassOhneKlappe) {
				if (tauscher.BypassKlappenmaterial == BypassTypen.BypassKlappenmaterial.Undef ||
				    tauscher.BypassKlappenmaterial == BypassTypen.BypassKlappenmaterial.AluRALbeschichtet) {
					if (!PlattentauscherTypen.IstKunststoffBlock(tauscher.Blockmaterial) &&
					    tauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Einbautyp) {
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Maps an image resource id to the Image loaded for it, so each id reaches the
		/// ResourceManager once and later callers share the stored instance. A missing resource is
		/// stored as null and keeps returning null without a new lookup.
		/// </summary>
		private static readonly Dictionary<string, Image> m_TauscherBilder = new Dictionary<string, Image>();

		/// <summary>
		/// Chooses the id builder by housing type, then serves the image from m_TauscherBilder or
		/// loads and stores it. A null exchanger throws ArgumentNullException, and a housing other
		/// than Einbautyp or Anflanschtyp throws NotSupportedException. A null or empty id returns
		/// null without touching the cache.
		/// </summary>
		public static Image HoleTauscherBild(HE tauscher) {
			if (tauscher == null ) {
				throw new ArgumentNullException("tauscher");
			}

			Image resultBild = null;
			string bildId = null;

			if (tauscher != null) {
				switch (tauscher.Gehäusetyp) {
					case PlattentauscherTypen.Gehäusetyp.Einbautyp:
						bildId = HoleEinbautypBildId(tauscher);
						break;
					case PlattentauscherTypen.Gehäusetyp.Anflanschtyp:
						bildId = HoleAnflanschtypBildId(tauscher);
						break;
					default:
						throw new NotSupportedException();
				}
			}

			// TryGetValue fills resultBild on a hit, so the resource is loaded and added only on a
			// miss.
			if (!string.IsNullOrEmpty(bildId)
			    && !m_TauscherBilder.TryGetValue(bildId, out resultBild)) {
				// Resources.Culture selects the culture of the lookup; a resource that exists but
				// is not an Image makes the cast throw InvalidCastException.
				resultBild = (Image)Resources.ResourceManager.GetObject(bildId, Resources.Culture);
				m_TauscherBilder.Add(bildId, resultBild);
			}
			return resultBild;
		}

		/// <summary>
		/// Builds the resource id for a flange-mounted housing from four choices: bypass (MitBypass
		/// with a sheet), width split (TeilungNotwendig or BreiteGeteilt), series pair and plastic
		/// block. Plastic blocks get the __KS_ suffix, and only plastic bypass ids tell flap from
		/// no flap. Example: bypass, BypassMitte false, BreiteGeteilt true, plastic block and no
		/// flap give NBY_Breite_geteilt__ohne_Klappe___KS_.
		/// </summary>
		private static string HoleAnflanschtypBildId(HE tauscher) {
			if (tauscher != null) {
				// A bypass without a sheet (BypassOhneBlech) is drawn like the plain N variants.
				bool mitBypass = tauscher.MitBypass && !tauscher.BypassOhneBlech;
				bool breiteGeteilt = tauscher.TeilungNotwendig || tauscher.BreiteGeteilt;
				var isNonMetalBlockType = PlattentauscherTypen.IstKunststoffBlock(tauscher.Blockmaterial);
				if (!mitBypass) {
					if (!breiteGeteilt) {
						if (tauscher.ZweiTauscherImGegensinn) {
							if (isNonMetalBlockType) {
								return "N_in_Serie__KS_";
							} else {
								return "N_in_Serie";
							}
						} else {
							if (isNonMetalBlockType) {
								return "N__KS_";
							} else {
								return "N";
							}
						}
					} else {
						if (tauscher.ZweiTauscherImGegensinn) {
							if (isNonMetalBlockType) {
								return "N_Breite_geteilt_in_Serie__KS_";
							} else {
								return "N_Breite_geteilt__in_Serie";
							}
						} else {
							if (isNonMetalBlockType) {
								return "N_Breite_geteilt__KS_";
							} else {
								return "N_Breite_geteilt";
							}
						}
					}
				} else if (tauscher.BypassMitte & breiteGeteilt) {
					if (isNonMetalBlockType) {
						if (tauscher.BypassOhneKlappe) {
							return "NBY_Bypass_mittig__ohne_Klappe____Breite_geteilt__KS_";
						} else {
							return "NBY_Bypass_mittig___Breite_geteilt__KS_";
						}
					} else {
						return "NBY_Bypass_mittig___Breite_geteilt";
					}
				} else if (tauscher.BypassMitte) {
					if (isNonMetalBlockType) {
						if (tauscher.BypassOhneKlappe) {
							return "NBY_Bypass_mittig__ohne_Klappe___KS_";
						} else {
							return "NBY_Bypass_mittig__KS_";
						}
					} else {
						return "NBY_Bypass_mittig";
					}
				} else if (tauscher.BreiteGeteilt) {
					if (isNonMetalBlockType) {
						if (tauscher.BypassOhneKlappe) {
							return "NBY_Breite_geteilt__ohne_Klappe___KS_";
						} else {
							return "NBY_Breite_geteilt__KS_";
						}
					} else {
						return "NBY_Breite_geteilt";
					}
				} else {
					if (isNonMetalBlockType) {
						if (tauscher.BypassOhneKlappe) {
							return "NBY__ohne_Klappe___KS_";
						} else {
							return "NBY__KS_";
						}
					} else {
						return "NBY";
					}
				}

			}
			// Reached only for a null exchanger.
			return null;
		}

		/// <summary>
		/// Builds the id for a built-in housing. Softcool products pick one of four fixed ids by
		/// Bauform and bypass. Other exchangers start from W, WBY or WBU and append suffixes in a
		/// fixed order: series, middle bypass, no sheet, width split, then flap type. Example: a
		/// bypass with Umluftklappe, a series pair, BypassMitte, mx above 0, a flap, edge length 16
		/// and no Enginia flap give WBU_in_Serie_Bypass_mittig_Klappe_5031; the width branch adds
		/// nothing for a middle bypass with a flap.
		/// </summary>
		private static string HoleEinbautypBildId(HE tauscher) {
			// For Softcool a bypass without a sheet counts as no bypass. For other types MitBypass
			// alone decides, and BypassOhneBlech then only adds _OhneBlech below.
			var mitBypass = tauscher.IstSoftcoolProdukt ?
				(tauscher.MitBypass && !tauscher.BypassOhneBlech) :
				(tauscher.MitBypass);

			if (tauscher != null) {
				// Any Bauform other than BauformA takes the Bauform B ids.
				if (tauscher.IstSoftcoolProdukt) {
					if (tauscher.SoftcoolBauform == PlattentauscherTypen.SoftcoolBauform.BauformA) {
						if (!mitBypass) {
							return "SC___ohne_Bypass_Bauform_A";
						} else {
							return "SC___Bauform_A";
						}
					} else {
						if (!mitBypass) {
							return "SC___ohne_Bypass_Bauform_B";
						} else {
							return "SC___Bauform_B";
						}
					}
				} else {
					string bezeichner = "W";

					if (mitBypass) {
						if (tauscher.MitUmluftklappe) {
							bezeichner = "WBU";
						} else {
							bezeichner = "WBY";
						}
					}

					if (tauscher.ZweiTauscherImGegensinn) {
						bezeichner += "_in_Serie";
					}

					if (mitBypass && tauscher.BypassMitte) {
						bezeichner += "_Bypass_mittig";
					}

					if (mitBypass && tauscher.BypassOhneBlech) {
						bezeichner += "_OhneBlech";
					}

					// A positive mx marks a split width. Without a bypass it always adds
					// _Breite_geteilt. With a bypass, a suffix is added only when a sheet is
					// present and the bypass has no flap: _BreiteManuellGeteilt for a middle
					// bypass with BreiteGeteilt set, or _BreiteGeteilt for a bypass that is not in
					// the middle.
					if (tauscher.mx > 0) {
						if (!mitBypass) {
							bezeichner += "_Breite_geteilt";
						} else {
							if (!tauscher.BypassOhneBlech) {
								if (tauscher.BypassMitte && tauscher.BypassOhneKlappe && tauscher.BreiteGeteilt) {
									bezeichner += "_BreiteManuellGeteilt";
								} else if (tauscher.BypassOhneKlappe && !tauscher.BypassMitte) {
									bezeichner += "_BreiteGeteilt";
								}
							}
						}
					}

					// Flap suffix: an edge length of 14 or more, or a stainless flap, gives
					// _Klappe_5031 unless MitEnginiaBypassKlappen holds; every other case gives
					// _Klappe_5132. Example: edge length 10 with a flap for which
					// IstEdelstahlKlappe is false gives _Klappe_5132.
					if (mitBypass && !tauscher.BypassOhneKlappe) {
						int kantenlänge = 0;
						if (!string.IsNullOrEmpty(tauscher.Evbetotyp)) {
							// Reads two characters from position 5 of Evbetotyp as the edge
							// length; a shorter or non-numeric string makes Substring or int.Parse
							// throw.
							kantenlänge = int.Parse(tauscher.Evbetotyp.Substring(5, 2));
						} else {
							// Without an Evbetotyp the edge length comes from KantenLängeTyp.
							kantenlänge = tauscher.KantenLängeTyp;
						}

						if (kantenlänge >= 14 || BypassTypen.IstEdelstahlKlappe(tauscher.BypassKlappenmaterial)) {
							if (!MitEnginiaBypassKlappen(tauscher)) {
								// Edelstahlklappen oder grösser als K=14
								bezeichner += "_Klappe_5031";
							} else {
								// Enginia Klappen
								bezeichner += "_Klappe_5132";
							}
						} else {
							// Aluklappen 
							bezeichner += "_Klappe_5132";
						}
					}

					return bezeichner;
				}

			} else {
				return null;
			}
		}
		#endregion

		#region " Informations-Daten Methoden "

		/// <summary>
		/// Maps the block material to its localized name; a value not listed in the switch returns
		/// null.
		/// </summary>
		public static string HoleBlockMaterial(HE tauscher) {
			string blockmat = null;
			switch (tauscher.Blockmaterial) {
				case PlattentauscherTypen.Blockmaterial.Aluminium:
					blockmat = TextService.Get("Plattentauscher.BlockMaterial.Alu");
					break;
				case PlattentauscherTypen.Blockmaterial.AluminiumEpoxy:
					blockmat = TextService.Get("Plattentauscher.BlockMaterial.AluEp");
					break;
				case PlattentauscherTypen.Blockmaterial.Edelstahl:
					blockmat = TextService.Get("Plattentauscher.BlockMaterial.Edelstahl");
					break;
				case PlattentauscherTypen.Blockmaterial.PP:
					blockmat = TextService.Get("Plattentauscher.BlockMaterial.PP");
					break;
				case PlattentauscherTypen.Blockmaterial.PVC:
					blockmat = TextService.Get("Plattentauscher.BlockMaterial.PVC");
					break;
				case PlattentauscherTypen.Blockmaterial.PolymerAlu:
					blockmat = TextService.Get("Plattentauscher.BlockMaterial.PolymerAlu");
					break;
				case PlattentauscherTypen.Blockmaterial.PolymerAluminiumEpoxy:
					blockmat = TextService.Get("Plattentauscher.BlockMaterial.PolymerAluminiumEpoxy");
					break;
				case PlattentauscherTypen.Blockmaterial.PolymerEdelstahl:
					blockmat = TextService.Get("Plattentauscher.BlockMaterial.PolymerEdelstahl");
					break;
				case PlattentauscherTypen.Blockmaterial.AluminiumHydrophil:
					blockmat = TextService.Get("Plattentauscher.BlockMaterial.AluHydrophil");
					break;
			}

			return blockmat;
		}

		/// <summary>
		/// Maps the housing material to its localized name; a value not listed in the switch
		/// returns null.
		/// </summary>
		public static string HoleGehäuseMaterial(HE tauscher) {
			string gehäusemat = null;			
			switch (tauscher.Gehäusematerial) {
				case PlattentauscherTypen.Gehäusematerial.Aluminium:
					gehäusemat = TextService.Get("Plattentauscher.GehäuseMaterial.Aluminium");
					break;
				case PlattentauscherTypen.Gehäusematerial.AluRALbeschichtet:
					gehäusemat = TextService.Get("Plattentauscher.GehäuseMaterial.AluminiumRALbeschichtet");
					break;
				case PlattentauscherTypen.Gehäusematerial.StahlVerzinkt:
					gehäusemat = TextService.Get("Plattentauscher.GehäuseMaterial.StahlVerzinkt");
					break;
				case PlattentauscherTypen.Gehäusematerial.StahlLackiert:
					gehäusemat = TextService.Get("Plattentauscher.GehäuseMaterial.StahlLackiert");
					break;
				case PlattentauscherTypen.Gehäusematerial.Edelstahl4301:
					gehäusemat = TextService.Get("Plattentauscher.GehäuseMaterial.Edelstahl4301");
					break;
				case PlattentauscherTypen.Gehäusematerial.Edelstahl4404:
					gehäusemat = TextService.Get("Plattentauscher.GehäuseMaterial.Edelstahl4404");
					break;
				case PlattentauscherTypen.Gehäusematerial.PP:
					gehäusemat = TextService.Get("Plattentauscher.GehäuseMaterial.PP");
					break;
				case PlattentauscherTypen.Gehäusematerial.PVC:
					gehäusemat = TextService.Get("Plattentauscher.GehäuseMaterial.PVC");
					break;
			}

			return gehäusemat;
		}

		#endregion

		#region "Gewicht / Preis"

		/// <summary>
		/// Returns null when lösung is null. Otherwise the alternative project weight wins when it
		/// is set and berechnetesGewicht is false. Failing that, the calculated weight is shown
		/// unless its integer part is 0, in which case nichtVorhandenText is returned. Example: a
		/// calculated 0.7 truncates to 0 and yields the placeholder, while 12.4 is converted to
		/// display text. Counterflow solutions get the per-piece text appended.
		/// </summary>
		public static string HoleGewicht(UnitSystemManager unitSystemManager, HE tauscher, Lösung lösung, bool berechnetesGewicht, string nichtVorhandenText) {
			if (unitSystemManager == null) {
				throw new ArgumentNullException("unitSystemManager");
			}

			string gewicht = null;
			// wert starts as the calculated weight, so the plain path needs no further assignment.
			double wert = lösung != null ? lösung.Gewicht : 0;
			bool setzeGewicht = true;

			if (lösung != null) {
				// The zero check is skipped on the alternative path, so an alternative weight is
				// shown even when the calculated one is 0.
				if (tauscher.ProjektDaten.IstAlternativGewichtGesetzt() && !berechnetesGewicht) {
					wert = tauscher.ProjektDaten.AlternativGewicht;
				} else if ((int)lösung.Gewicht == 0) {
					setzeGewicht = false;
				}

				if (setzeGewicht) {
					gewicht = unitSystemManager.ConvertToDisplayText(PhysicalQuantityType.Weight, wert, true, 0);
					if (lösung.Gegenstrom) {
						gewicht = gewicht + " " + TextService.Get("Allgemein.Ausdruck.ProStück");
					}
				} else {
					gewicht = nichtVorhandenText;
				}
			}

			return gewicht;
		}

		/// <summary>
		/// Sets both out values on every path. preisMitWährung is the price with two decimals and
		/// the currency, or preisNichtVorhanden when the price is 0 or less. totalPreis is set only
		/// for a positive price on a counterflow solution and is then twice the price; otherwise it
		/// is null. Example: price 1234.5 gives 1234.50 plus currency, and 2469.00 plus currency
		/// and the Total text, with the decimal separator of the current culture.
		/// </summary>
		public static void HolePreis(HE tauscher, Lösung lösung, bool berechneterPreis,
			string preisNichtVorhanden, out string preisMitWährung, out string totalPreis) {
						
			// An alternative price counts only when it is above 0 and berechneterPreis is false.
			// The currency comes from the same source as the price, so the two always match.
			var ladeAlternativPreis = ((tauscher.ProjektDaten.AlternativPreis > 0) && !berechneterPreis);
			// lösung is needed only when no alternative price is used.
			var preis = ladeAlternativPreis ? tauscher.ProjektDaten.AlternativPreis : lösung.Preis;
			var währung = ladeAlternativPreis ? tauscher.ProjektDaten.Währung : lösung.Waehrung;

			if (preis > 0) {
				preisMitWährung = preis.ToString("###0.00") + " " + währung;
			} else {
				preisMitWährung = preisNichtVorhanden;
			}

			if (preis > 0 && lösung != null && lösung.Gegenstrom) {
				totalPreis = (2 * preis).ToString("###0.00") + " " + währung + " " + TextService.Get("Allgemein.Ausdruck.Total");
			} else {
				totalPreis = null;
			}
		}

		#endregion

		/// <summary>
		/// Plain accessors: each returns a value stored on lösung, or on tauscher for the
		/// Verweilzeit, Taupunkt and S2 getters, without any calculation. A null argument that a
		/// getter reads throws NullReferenceException.
		/// </summary>
		public static double HoleA1(HE tauscher, Lösung lösung) {
			return lösung.A1;
		}

		public static double HoleBreite(HE tauscher, Lösung lösung) {
			return lösung.Width;
		}

		public static double HoleA2(HE tauscher, Lösung lösung) {
			return lösung.A2;
		}

		public static double HoleDiagonale(HE tauscher, Lösung lösung) {
			return lösung.Diagonal;
		}

		public static double HoleBaulänge(HE tauscher, Lösung lösung) {
			return lösung.ConstrWidth;
		}

		public static double HolePlattenAbstandS1(HE tauscher, Lösung lösung) {
			return lösung.Plattenabstand;
		}

		public static double HoleAbluftVerweilzeit(HE tauscher) {
			return tauscher.AbluftVerweilzeit;
		}

		public static double HoleAussenluftVerweilzeit(HE tauscher) {
			return tauscher.AussenluftVerweilzeit;
		}

		public static double HoleTaupunkt(HE tauscher) {
			return tauscher.Taupunkt;
		}

		public static double HolePlattenAbstandS2(HE tauscher, Lösung lösung) {
			return tauscher.PlattenabstandS2;
		}

		public static double HoleFlanschBreite(HE tauscher, Lösung lösung) {
			return HoleFlanschBreiteAsDouble(tauscher, lösung);
		}

		/// <summary>
		/// Uses the solution's flange width, except for Anflanschtyp housings, where NTypen.HoleE
		/// supplies the value instead.
		/// </summary>
		public static double HoleFlanschBreiteAsDouble(HE tauscher, Lösung lösung) {
			var fbreite = lösung.FlanschBreite;

			if (tauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Anflanschtyp) {
				fbreite = NTypen.HoleE(tauscher);
			}
			return fbreite;
		}

		public static double HoleBypass(HE tauscher, Lösung lösung) {
			return lösung.BypassLength;
		}

		public static double HoleTauscherBreite(HE tauscher, Lösung lösung) {
			return lösung.Tauscherbreite;
		}

		public static double HoleAktiveBreite(HE tauscher, Lösung lösung) {
			return lösung.AktiveBreite;
		}

		/// <summary>
		/// Fills the seal's text template with its maximum temperature from
		/// HoleMaximaleDichtstoffTemperatur, converted for display; for example, PUDichtstoff puts
		/// 90 into the template.
		/// </summary>
		public static string HoleDichtstoff(UnitSystemManager unitSystemManager, PlattentauscherTypen.Dichtstoff dichtstoff) {
			var textId = HoleDichtstoffTextId(dichtstoff);
			var temp = unitSystemManager.ConvertToDisplayText(PhysicalQuantityType.Temperature, HoleMaximaleDichtstoffTemperatur(dichtstoff), true, -1);
			return string.Format(TextService.Get(textId), temp);
		}

		/// <summary>
		/// Works like HoleDichtstoff, but looks up the text id with Kurz appended for the short
		/// form.
		/// </summary>
		public static string HoleDichtstoffKurz(UnitSystemManager unitSystemManager, PlattentauscherTypen.Dichtstoff dichtstoff) {
			var textId = HoleDichtstoffTextId(dichtstoff) + "Kurz";
			var temp = unitSystemManager.ConvertToDisplayText(PhysicalQuantityType.Temperature, HoleMaximaleDichtstoffTemperatur(dichtstoff), true, -1);
			return string.Format(TextService.Get(textId), temp);
		}

		// Liefert das Mass F im U89 Blatt
		public static double HoleNTypMassF(HE tauscher, bool mitEinheit) {
			return NTypen.HoleF(tauscher);
		}

		/// <summary>
		/// The M, N, O and P getters likewise hand straight through to NTypen.
		/// </summary>
		public static double HoleNTypMassM(HE tauscher, bool mitEinheit) {
			return NTypen.HoleM(tauscher);
		}

		public static double HoleNTypMassN(HE tauscher, bool mitEinheit) {
			return NTypen.HoleN(tauscher);
		}

		public static double HoleNTypMassO(HE tauscher, bool mitEinheit) {
			return NTypen.HoleO(tauscher);
		}

		public static double HoleNTypMassP(HE tauscher, bool mitEinheit) {
			return NTypen.HoleP(tauscher);
		}

		/// <summary>
		/// C is half the diagonal plus the K width, rounded to whole units. Math.Round rounds
		/// halves to even, so 615.5 becomes 616 and 614.5 becomes 614.
		/// </summary>
		public static double HoleSoftcoolMassC(HE tauscher, bool mitEinheit) {
			return Math.Round(tauscher.Diagonale / 2 + tauscher.SoftcoolKBreite, 0);
		}

		public static double HoleSoftcoolMassF(HE tauscher, bool mitEinheit) {
			return Math.Round(tauscher.Diagonale / 2, 0);
		}

		public static double HoleSoftcoolMassH(HE tauscher, bool mitEinheit) {
			return HoleSoftcoolMassHAsDouble(tauscher);
		}

		/// <summary>
		/// H is the sum of the separately rounded C and F. Example: Diagonale 1131 and
		/// SoftcoolKBreite 50 give C = round(615.5) = 616 and F = round(565.5) = 566, so H = 1182,
		/// one more than rounding 1181 once.
		/// </summary>
		public static double HoleSoftcoolMassHAsDouble(HE tauscher) {
			return Math.Round(tauscher.Diagonale / 2 + tauscher.SoftcoolKBreite, 0)
			 + (Math.Round(tauscher.Diagonale / 2, 0));
		}

		public static double HoleSoftcoolMassK(HE tauscher, bool mitEinheit) {
			return tauscher.SoftcoolKBreite;
		}

		/// <summary>
		/// G is the extra construction length for the flap, taken from PlattentauscherBerechnungen
		/// for the exchanger's edge length type.
		/// </summary>
		public static double HoleSoftcoolMassG(HE tauscher, bool mitEinheit) {
			return PlattentauscherBerechnungen.HoleBaulängenZuschlagFürKlappe(tauscher, tauscher.KantenLängeTyp);
		}

		/// <summary>
		/// Adds at most one actuator note: two actuators for Enginia flaps at edge length 16 or
		/// more, one for any other bypass with a flap. Enginia flaps below 16 get the single note,
		/// because Enginia implies a bypass with a flap. The notes then go, with the plate
		/// arrangement and the data-center flag, to the text builder of the bypass description.
		/// </summary>
		public static string HoleBypassBeschreibung(HE tauscher, UnitSystemManager unitSystemManager) {
			var hinweisTexte = new List<string>();

			if (PlattentauscherUtilities.MitEnginiaBypassKlappen(tauscher) && tauscher.KantenLängeTyp >= 16) {
				hinweisTexte.Add(TextService.Get("Plattentauscher.BypassDetails.ZweiStellmotorenBauseits"));
			} else if (tauscher.MitBypass && !tauscher.BypassOhneKlappe) {
				hinweisTexte.Add(TextService.Get("Plattentauscher.BypassDetails.EinStellmotorBauseits"));
			}

			return tauscher.HoleBypassBeschreibung()
				.HoleTextBeschreibung(unitSystemManager, tauscher.Plattenanordnung, hinweisTexte, tauscher.IstDatacenterSoftcoolProdukt);
		}

		public static string HoleAnordnung(HE tauscher) {
			if (tauscher.ZweiTauscherImGegensinn) {
				return TextService.Get("Plattentauscher.Ausdruck.InSerieGeschaltet");
			} else {
				return TextService.Get("Plattentauscher.Ausdruck.Einzeln");
			}
		}

		/// <summary>
		/// Any arrangement other than stehend is shown as liegend.
		/// </summary>
		public static string HolePlattenanordnung(HE tauscher) {
			if (tauscher.Plattenanordnung == PlattentauscherTypen.Plattenanordnung.stehend) {
				return TextService.Get("Plattentauscher.Ausdruck.PlattenanordnungStehend");
			} else {
				return TextService.Get("Plattentauscher.Ausdruck.PlattenanordnungLiegend");
			}
		}

		/// <summary>
		/// The width counts as split when mx is positive or a split is required.
		/// </summary>
		public static string HoleBreiteGeteilt(HE tauscher) {
			if (tauscher.mx > 0 || tauscher.TeilungNotwendig) {
				return TextService.Get("Plattentauscher.Ausdruck.Ja");
			} else {
				return TextService.Get("Plattentauscher.Ausdruck.Nein");
			}
		}

		public static string HoleZusätzlichGedichtet(HE tauscher, Lösung lösung) {
			if (tauscher.ZusätzlichAbgedichtet) {
				return TextService.Get("Plattentauscher.Ausdruck.Ja");
			} else {
				return TextService.Get("Plattentauscher.Ausdruck.Nein");
			}
		}

		/// <summary>
		/// Any Bauform other than BauformA is shown as Bauform B.
		/// </summary>
		public static string HoleSoftcoolBauform(HE tauscher) {
			if (tauscher.SoftcoolBauform == PlattentauscherTypen.SoftcoolBauform.BauformA) {
				return TextService.Get("Plattentauscher.Bauform.BauformA");
			} else {
				return TextService.Get("Plattentauscher.Bauform.BauformB");
			}
		}

		#region " Abstände / Kanten"

		/// <summary>
		/// Passes the exchanger's subtype, block material and series to the overload below.
		/// </summary>
		public static List<int> HoleAbstände(HE tauscher, int? kante) {
			return HoleAbstände(tauscher.UnterTyp, tauscher.Blockmaterial, tauscher.Baureihe, kante);
		}

		/// <summary>
		/// Returns a new list of plate spacings. Plastic and Vapobloc blocks copy their own tables,
		/// filtered by edge length when kante is given. For other blocks the global table is
		/// filtered: Softcool products keep only spacings 15 to 80, and spacing 10 is kept only for
		/// series AN when ANmit10Spezial is set. Example: a = 10 on another series is dropped, and
		/// a = 12 on a Softcool product is dropped.
		/// </summary>
		public static List<int> HoleAbstände(PlattentauscherTypen.PlattentauscherUnterTyp unterTyp,
			PlattentauscherTypen.Blockmaterial blockMaterial,
			PlattentauscherTypen.Baureihe baureihe, int? kante) {

			var abstände = new List<int>();

			if (PlattentauscherTypen.IstKunststoffBlock(blockMaterial)) {
				if (!kante.HasValue) {
					abstände = new List<int>(Kunststofftypen.AlleAbstände);
				} else {
					abstände = new List<int>(Kunststofftypen.HoleAbständeFürKante((int)kante));
				}
			} else if (PlattentauscherTypen.IstVapoblocBlock(blockMaterial)) {
				if (!kante.HasValue) {
					abstände = new List<int>(VapoblocTypen.AlleAbstände);
				} else {
					abstände = new List<int>(VapoblocTypen.HoleAbständeFürKante((int)kante));
				}
			} else {
				foreach (int a in PWTTechnischeKonstanten.AlleAbstände) {
					if (!PlattentauscherTypen.IstSoftcoolProdukt(unterTyp) || (a >= 15 && a <= 80)) {
						if (a != 10 || (baureihe == PlattentauscherTypen.Baureihe.AN && PlattentauscherBerechnungen.ANmit10Spezial)) {
							abstände.Add(a);
						}
					}
				}
			}
			return abstände;
		}



		/// <summary>
		/// Converts the edge lengths from HoleKanten to invariant two-digit strings, for example 8
		/// to 08 while 14 stays 14. They follow a leading empty entry, so the result holds one more
		/// item than the int list. A null exchanger throws ArgumentNullException.
		/// </summary>
		public static List<string> HoleKantenAsString(HE tauscher, int? abstand1, int? abstand2) {
			if (tauscher == null) {
				throw new ArgumentNullException ("tauscher");
			}

			var liste = HoleKanten(tauscher, abstand1, abstand2);
			var resultListe = new List<string>();
			resultListe.Add("");
			foreach (var a in liste) {
				resultListe.Add(a.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0')); 
			}
			return resultListe;
		}

		public static List<int> HoleKanten(HE tauscher, int? abstand1, int? abstand2) {
			return HoleKanten(tauscher.UnterTyp, tauscher.Blockmaterial, tauscher.Gehäusetyp, tauscher.Baureihe, abstand1, abstand2);
		}

		/// <summary>
		/// Returns the edge lengths allowed for a subtype and block. Standard plastic and Vapobloc
		/// blocks use their own tables, filtered by abstand1 when it is given. Flange-mounted
		/// plastic blocks also drop every length above NTypen.HoleMaximaleKantenlänge, while
		/// Vapobloc lengths are not cut by that limit. All other combinations filter the values
		/// from HE.HoleKLWerte in the loop below.
		/// </summary>
		public static List<int> HoleKanten(PlattentauscherTypen.PlattentauscherUnterTyp unterTyp,
			PlattentauscherTypen.Blockmaterial blockMaterial,
			PlattentauscherTypen.Gehäusetyp gehäusetyp,
			PlattentauscherTypen.Baureihe baureihe, int? abstand1, int? abstand2) {

			var anflanschtyp = gehäusetyp == PlattentauscherTypen.Gehäusetyp.Anflanschtyp;
			var kanten = new List<int>();

			if (unterTyp == PlattentauscherTypen.PlattentauscherUnterTyp.Standard && PlattentauscherTypen.IstKunststoffBlock(blockMaterial)) {
				if (!abstand1.HasValue) {
					kanten = new List<int>(Kunststofftypen.AlleKanten);
				} else {
					kanten = new List<int>(Kunststofftypen.HoleKantenFürAbstand((int)abstand1));
				}
				if (anflanschtyp) {
					var maxKLänge = NTypen.HoleMaximaleKantenlänge(blockMaterial);
					// Iterates over a copy from ToArray, so removing items from kanten cannot
					// disturb the loop.
					foreach (int k in kanten.ToArray()) {
						if (k > maxKLänge) {
							kanten.Remove(k);
						}
					}
				}
			} else if (unterTyp == PlattentauscherTypen.PlattentauscherUnterTyp.Vapobloc && PlattentauscherTypen.IstVapoblocBlock(blockMaterial)) {
				if (!abstand1.HasValue) {
					kanten = new List<int>(VapoblocTypen.HoleAlleKanten(blockMaterial));
				} else {
					kanten = new List<int>(VapoblocTypen.HoleKantenFürAbstand(blockMaterial, (int)abstand1));
				}
			} else {
				List<int> liste = HE.HoleKLWerte(unterTyp, blockMaterial);

				var edelstahl = blockMaterial == PlattentauscherTypen.Blockmaterial.Edelstahl;
				var aluminiumHydrophilType = blockMaterial == PlattentauscherTypen.Blockmaterial.AluminiumHydrophil;

				// Starts at index 1, so the first KL value is never offered. Stainless blocks drop
				// 7, 8, 14 and 16; hydrophilic aluminium drops everything below 6 as well as 7.
				// Each break ends the whole scan: at the first length above 10 when either spacing
				// is 5, or at the first length above the flange maximum on Anflanschtyp. Null
				// spacings never equal 5. Example: KL values 0, 6, 8, 12, 9 with abstand1 = 5 give
				// only 6 and 8.
				for (int i = 1; i < liste.Count; i++) {
					int k_new = liste[i];
					if (!edelstahl || (k_new != 7 && k_new != 8 && k_new != 14 && k_new != 16)) {
						if (!aluminiumHydrophilType || (k_new >= 6 && k_new != 7)) {
							if (abstand1.HasValue || abstand2.HasValue) {
								if (k_new > 10 && (abstand1 == 5 || abstand2 == 5)) {
									break;
								}
							}

							if (anflanschtyp && (k_new > NTypen.HoleMaximaleKantenlänge(blockMaterial))) {
								break;
							}

							kanten.Add(k_new);

						}
					}
				}
			}

			return kanten;
		}

		#endregion

		#region " Typ-Infos"

		/// <summary>
		/// Builds the full type label: product prefix, then cTyp, then one material or product
		/// suffix chosen by the first matching test, then an asterisk when extra sealing is set.
		/// The order matters: a plastic Softcool block gets the plastic suffix, which is the enum
		/// name of the block material, such as -PP. Example: built-in housing, bypass with sheet,
		/// epoxy aluminium, not Vapobloc or Softcool, series not AN, extra sealing gives WBY + cTyp
		/// + -CB*.
		/// </summary>
		public static string HoleKompletteTypbeschreibung(HE tauscher, string cTyp) {
			string type = null;
			string pKennung = HoleProduktKennung(tauscher);
			type = pKennung + cTyp;

			if (PlattentauscherTypen.IstKunststoffBlock(tauscher.Blockmaterial)) {
				type = type + "-" + tauscher.Blockmaterial.ToString();
			} else if (tauscher.IstVapoblocProdukt) {
				type += "-VB";
			} else if (tauscher.IstSoftcoolProdukt) {
				type += "-SC";
			} else if (tauscher.Blockmaterial == PlattentauscherTypen.Blockmaterial.AluminiumHydrophil) {
				type += "-HP";
			} else if (tauscher.Baureihe == PlattentauscherTypen.Baureihe.AN) {
				if (tauscher.Blockmaterial == PlattentauscherTypen.Blockmaterial.AluminiumEpoxy) {
					type += "-AB";
				} else {
					type += "-AN";
				}
			} else if (tauscher.Blockmaterial == PlattentauscherTypen.Blockmaterial.Edelstahl && tauscher.Gehäusematerial == PlattentauscherTypen.Gehäusematerial.Edelstahl4301) {
				// Austauscher aus Edelstahl mit Gehäuse aus 4.301
				type += "-E2";
			} else if (tauscher.Blockmaterial == PlattentauscherTypen.Blockmaterial.Edelstahl && tauscher.Gehäusematerial == PlattentauscherTypen.Gehäusematerial.Edelstahl4404) {
				// Austauscher aus Edelstahl mit Gehäuse aus 4.404
				type += "-E4";
			} else if (tauscher.Blockmaterial == PlattentauscherTypen.Blockmaterial.AluminiumEpoxy) {
				// Aluminiumblock epoxidiert//
				type += "-CB";
			} else {
				// Aluminiumblock
				type += "-CA";
			}

			if (tauscher.ZusätzlichAbgedichtet) {
				type += "*";
			}
			return type;
		}

		/// <summary>
		/// W or N by housing, with BY added when a bypass with a sheet is present; any other
		/// housing type throws NotSupportedException. Unlike HoleEinbautypBildId, the Umluftklappe
		/// never changes this prefix.
		/// </summary>
		public static string HoleProduktKennung(HE tauscher) {
			var mitBypass = tauscher.MitBypass && !tauscher.BypassOhneBlech;
			string pKennung = null;

			if (tauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Einbautyp) {
				if (mitBypass) {
					pKennung = "WBY";
				} else {
					pKennung = "W";
				}
			} else if (tauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Anflanschtyp) {
				if (mitBypass) {
					pKennung = "NBY";
				} else {
					pKennung = "N";
				}
			} else {
				throw new NotSupportedException();
			}
			return pKennung;
		}

		#endregion

		#region " Meldungen "

		/// <summary>
		/// Collects messages of one kind. For Hinweis it notes low pressure loss, a manually
		/// entered bypass, silicone or solvent seals, a split width with bypass, high dry
		/// efficiency on a single exchanger, condensate and, outside service mode, the freezing
		/// limit. For Warnung it checks the inlet temperatures t11 and t21 against the limits of
		/// flap, coating, seal, plastic and Vapobloc, and against -26, plus the manual bypass
		/// length for DLL callers and the Softcool humidity. Any other type returns an empty list.
		/// </summary>
		public static List<Meldung> HoleAktuelleMeldungen(UnitSystemManager unitSystemManager, HE tauscher, MeldungsTyp meldungsTyp, bool fürDll = false) {
			var resultItems = new List<Meldung>();

			var hatLösung = tauscher.HatLösung;

			if (meldungsTyp == MeldungsTyp.Hinweis) {
				if (hatLösung) {
					// Either side below 60 triggers the note. Lösung is read only when HatLösung
					// is true.
					if (tauscher.Lösung.pVEA < 60 || tauscher.Lösung.pVSA < 60) {
						// Niedriger Druckverlust
						var msg = TextService.Get("Allgemein.Meldungen.WarnungDruck");
						resultItems.Add(new Meldung((int)WarnungTyp.NiedrigerDruckverlust, msg, MeldungsTyp.Hinweis));
					}
				}

				// Only a bypass length entered by the user and not taken over through
				// IstBypassbreiteÜbernommenVonFall1 gets the pressure-loss reminder.
				if (tauscher.MitBypass && tauscher.BypasslängeErfasst && !tauscher.IstBypassbreiteÜbernommenVonFall1) {
					var msg = HoleAnzeigeTextFürBypass(unitSystemManager, "Allgemein.Meldungen.ManuellerBypassDruckverlustBeachten",
						tauscher.BypassDruckverlust, tauscher.BypassAnströmGeschwindigkeit);
					resultItems.Add(new Meldung((int)WarnungTyp.ManuellerBypassDruckverlustBeachten, msg, MeldungsTyp.Hinweis));
				}

				if (tauscher.Dichtstoff == PlattentauscherTypen.Dichtstoff.SilikonDichtstoff) {
					resultItems.Add(new Meldung((int)WarnungTyp.SilikonhaltigerDichtstoff, TextService.Get("Plattentauscher.Ausdruck.SilikonWarnung"), MeldungsTyp.Hinweis));
				}

				if (tauscher.Dichtstoff == PlattentauscherTypen.Dichtstoff.LoesungsmittelhaltigerDichtstoff) {
					resultItems.Add(new Meldung((int)WarnungTyp.LoesungsmittelhaltigerDichtstoff, TextService.Get("Plattentauscher.Ausdruck.LoesungsmittelhaltigerDichtstoffWarnung"), MeldungsTyp.Hinweis));
				}

				if (tauscher.BreiteGeteilt && tauscher.MitBypass && !tauscher.BypassOhneBlech) {
					resultItems.Add(new Meldung((int)WarnungTyp.BreiteNichtInDerMitteGeteilt, TextService.Get("Allgemein.Meldungen.BreiteNichtInDerMitteGeteilt"), MeldungsTyp.Hinweis));
				}

				// Example: RWZ_AUL_Trocken of 80 on a single exchanger triggers the note, 79.9
				// does not, and a series pair never does. Condensate likewise needs more than
				// 0.05; exactly 0.05 adds nothing.
				if (tauscher.RWZ_AUL_Trocken >= 80 && !tauscher.ZweiTauscherImGegensinn) {
					resultItems.Add(new Meldung((int)WarnungTyp.DatenAusserhalbStandardBereich, TextService.Get("Fehlermeldungen.DatenAusserhalbStandardBereich"), MeldungsTyp.Hinweis));
				}

				if (tauscher.Kondensatmenge > 0.05) {
					resultItems.Add(new Meldung((int)WarnungTyp.Kondensation, TextService.Get("Allgemein.Meldungen.Kondensation"), MeldungsTyp.Hinweis));
				}

				if (!AllgemeineParameter.IstServiceMode)
				{
					if (tauscher.Einfriergrenze.HasValue)
					{
						// Passes 0 as the extra precision instead of the -1 default, and stores
						// the limit value on the Meldung as well.
						var msg = HoleAnzeigeTextMitTemp(unitSystemManager, "Allgemein.Meldungen.Einfriergrenze", tauscher.Einfriergrenze.Value, 0);
						resultItems.Add(new Meldung((int)WarnungTyp.Einfriergrenze, msg, MeldungsTyp.Hinweis, tauscher.Einfriergrenze.Value));
					}
				}
			} else if (meldungsTyp == MeldungsTyp.Warnung) {
				// Bypass Klappenmaterial
				if (tauscher.MitBypass) {
					// The flap limit applies only when both a flap and a sheet exist. This block
					// and the three similar blocks after it share one pattern: if both inlets are
					// over the limit, one combined message is added, otherwise only the side over
					// the limit is reported. Each block therefore adds at most one message, and
					// the combined case carries the Abluft warning code.
					if (!tauscher.BypassOhneKlappe && !tauscher.BypassOhneBlech) {
						var maxTemp = HoleMaximaleKlappenTemperatur(tauscher.BypassKlappenmaterial);
						// Example: an Alu flap (limit 80) with t11 = 85 and t21 = 20 adds only the
						// Fortluft message.
						if (tauscher.t11 > maxTemp && tauscher.t21 > maxTemp) {
							var msg = TextService.Get("Fehlermeldungen.EintrittTemperaturenZuGross");
							msg += "\n";
							msg += HoleAnzeigeTextMitTemp(unitSystemManager, "Fehlermeldungen.MaxTemperaturKlappe", maxTemp);
							resultItems.Add(new Meldung((int)WarnungTyp.KlappeTemperaturEintrittAbluftZuGross, msg));
						} else if (tauscher.t11 > maxTemp) {
							var msg = TextService.Get("Fehlermeldungen.EintrittFortluftZuGross");
							msg += "\n";
							msg += HoleAnzeigeTextMitTemp(unitSystemManager, "Fehlermeldungen.MaxTemperaturKlappe", maxTemp);
							resultItems.Add(new Meldung((int)WarnungTyp.KlappeTemperaturEintrittAbluftZuGross, msg));
						} else if (tauscher.t21 > maxTemp) {
							var msg = TextService.Get("Fehlermeldungen.EintrittAussenluftZuGross");
							msg += "\n";
							msg += HoleAnzeigeTextMitTemp(unitSystemManager, "Fehlermeldungen.MaxTemperaturKlappe", maxTemp);
							resultItems.Add(new Meldung((int)WarnungTyp.KlappeTemperaturEintrittAussenluftZuGross, msg));
						}
					}

					// Runs only when fürDll is set and a bypass length was entered; the message
					// carries the fixed text Not used alongside the ManuellerBypassZuklein code.
					if (fürDll) {
						if (tauscher.ErfassteBypasslänge != 0) {
							var minBypassBreite = PlattentauscherBerechnungen.HoleMinBypassBreite(!tauscher.BypassOhneKlappe, tauscher.BypassMitte, tauscher.Blockmaterial, BypassTypen.BypasslängeTyp.Erfasst, false);
							if (tauscher.ErfassteBypasslänge < minBypassBreite) {
								resultItems.Add(new Meldung((int)WarnungTyp.ManuellerBypassZuklein, "Not used"));
							}
						}
					}
				}

				// Epoxy blocks and coated housings both use the fixed 90 from
				// HoleMaximaleBeschichtetTemperatur, so an epoxy block in a coated housing can add
				// two messages for the same temperatures.
				if (tauscher.Blockmaterial == PlattentauscherTypen.Blockmaterial.AluminiumEpoxy) {
					var maxTemp = HoleMaximaleBeschichtetTemperatur();
					if (tauscher.t11 > maxTemp && tauscher.t21 > maxTemp) {
						var msg = TextService.Get("Fehlermeldungen.EintrittTemperaturenZuGross");
						msg += "\n";
						msg += HoleAnzeigeTextMitTemp(unitSystemManager, "Fehlermeldungen.MaxTemperaturAluEpoxy", maxTemp);
						resultItems.Add(new Meldung((int)WarnungTyp.KlappeTemperaturEintrittAbluftZuGross, msg));
					} else if (tauscher.t11 > maxTemp) {
						var msg = TextService.Get("Fehlermeldungen.EintrittFortluftZuGross");
						msg += "\n";
						msg += HoleAnzeigeTextMitTemp(unitSystemManager, "Fehlermeldungen.MaxTemperaturAluEpoxy", maxTemp);
						resultItems.Add(new Meldung((int)WarnungTyp.KlappeTemperaturEintrittAbluftZuGross, msg));
					} else if (tauscher.t21 > maxTemp) {
						var msg = TextService.Get("Fehlermeldungen.EintrittAussenluftZuGross");
						msg += "\n";
						msg += HoleAnzeigeTextMitTemp(unitSystemManager, "Fehlermeldungen.MaxTemperaturAluEpoxy", maxTemp);
						resultItems.Add(new Meldung((int)WarnungTyp.KlappeTemperaturEintrittAussenluftZuGross, msg));
					}
				}

				// Gehäusematerial beschichtet
				if (tauscher.Gehäusematerial == PlattentauscherTypen.Gehäusematerial.AluRALbeschichtet ||
					tauscher.Gehäusematerial == PlattentauscherTypen.Gehäusematerial.StahlLackiert) {

					var maxTemp = HoleMaximaleBeschichtetTemperatur();
					if (tauscher.t11 > maxTemp && tauscher.t21 > maxTemp) {
						var msg = TextService.Get("Fehlermeldungen.EintrittTemperaturenZuGross");
						msg += "\n";
						msg += HoleAnzeigeTextMitTemp(unitSystemManager, "Fehlermeldungen.MaxTemperaturBeschichtetesGehäuse", maxTemp);
						resultItems.Add(new Meldung((int)WarnungTyp.KlappeTemperaturEintrittAbluftZuGross, msg));
					} else if (tauscher.t11 > maxTemp) {
						var msg = TextService.Get("Fehlermeldungen.EintrittFortluftZuGross");
						msg += "\n";
						msg += HoleAnzeigeTextMitTemp(unitSystemManager, "Fehlermeldungen.MaxTemperaturBeschichtetesGehäuse", maxTemp);
						resultItems.Add(new Meldung((int)WarnungTyp.KlappeTemperaturEintrittAbluftZuGross, msg));
					} else if (tauscher.t21 > maxTemp) {
						var msg = TextService.Get("Fehlermeldungen.EintrittAussenluftZuGross");
						msg += "\n";
						msg += HoleAnzeigeTextMitTemp(unitSystemManager, "Fehlermeldungen.MaxTemperaturBeschichtetesGehäuse", maxTemp);
						resultItems.Add(new Meldung((int)WarnungTyp.KlappeTemperaturEintrittAussenluftZuGross, msg));
					}
				}

				// Dichtstoff
				if (tauscher.Dichtstoff != PlattentauscherTypen.Dichtstoff.undef) {
					var maxTemp = HoleMaximaleDichtstoffTemperatur(tauscher.Dichtstoff);
					if (tauscher.t11 > maxTemp && tauscher.t21 > maxTemp) {
						var msg = TextService.Get("Fehlermeldungen.EintrittTemperaturenZuGross");
						msg += "\n";
						msg += HoleAnzeigeTextMitTemp(unitSystemManager, "Fehlermeldungen.MaxTemperaturDichtstoff", maxTemp);
						resultItems.Add(new Meldung((int)WarnungTyp.DichtstoffTemperaturEintrittAbluftZuGross, msg));
					} else if (tauscher.t11 > maxTemp) {
						var msg = TextService.Get("Fehlermeldungen.EintrittFortluftZuGross");
						msg += "\n";
						msg += HoleAnzeigeTextMitTemp(unitSystemManager, "Fehlermeldungen.MaxTemperaturDichtstoff", maxTemp);
						resultItems.Add(new Meldung((int)WarnungTyp.DichtstoffTemperaturEintrittAbluftZuGross, msg));
					} else if (tauscher.t21 > maxTemp) {
						var msg = TextService.Get("Fehlermeldungen.EintrittAussenluftZuGross");
						msg += "\n";
						msg += HoleAnzeigeTextMitTemp(unitSystemManager, "Fehlermeldungen.MaxTemperaturDichtstoff", maxTemp);
						resultItems.Add(new Meldung((int)WarnungTyp.DichtstoffTemperaturEintrittAussenluftZuGross, msg));
					}
				}

				// Warnung bei Temperaturen unterhalb des Grenzwertes 
				if (tauscher.t11 < -26 || tauscher.t21 < -26) {
					var msg = HoleAnzeigeTextMitTemp(unitSystemManager, "Allgemein.Meldungen.WarnungTemperaturUnterhalb", -26);
					resultItems.Add(new Meldung((int)WarnungTyp.EinfrierGefahr, msg));
				}

				// Kunststoff
				if (PlattentauscherTypen.IstKunststoffBlock(tauscher.Blockmaterial)) {
					if (tauscher.t11 > 90) {
						var msg = TextService.Get("Fehlermeldungen.EintrittFortluftZuGross");
						msg += "\n";
						msg += HoleAnzeigeTextMitTemp(unitSystemManager, "Fehlermeldungen.MaxTemperaturKunststoff", 90);
						resultItems.Add(new Meldung((int)WarnungTyp.KunststoffTemperaturEintrittAbluftZuGross, msg));
					}
					if (tauscher.t21 > 90) {
						var msg = TextService.Get("Fehlermeldungen.EintrittAussenluftZuGross");
						msg += "\n";
						msg += HoleAnzeigeTextMitTemp(unitSystemManager, "Fehlermeldungen.MaxTemperaturKunststoff", 90);
						resultItems.Add(new Meldung((int)WarnungTyp.KunststoffTemperaturEintrittAussenluftZuGross, msg));
					}
				}

				// Vapobloc
				if (PlattentauscherTypen.IstVapoblocBlock(tauscher.Blockmaterial)) {
					// Also checked per side; the trigger is 50, while the text quotes 65.
					if (tauscher.t11 > 50) {
						var msg = TextService.Get("Fehlermeldungen.EintrittFortluftZuGross");
						msg += "\n";
						// Der maximale Wert schwankt zwischen 50 - 65 C Grad
						msg += HoleAnzeigeTextMitTemp(unitSystemManager, "Fehlermeldungen.MaxTemperaturVapobloc", 65);
						resultItems.Add(new Meldung((int)WarnungTyp.PolymerTemperaturEintrittAbluftZuGross, msg));
					}
					if (tauscher.t21 > 50) {
						var msg = TextService.Get("Fehlermeldungen.EintrittAussenluftZuGross");
						msg += "\n";
						// Der maximale Wert schwankt zwischen 50 - 65 C Grad
						msg += HoleAnzeigeTextMitTemp(unitSystemManager, "Fehlermeldungen.MaxTemperaturVapobloc", 65);
						resultItems.Add(new Meldung((int)WarnungTyp.PolymerTemperaturEintrittAussenluftZuGross, msg));
					}
				}

				// Side effect: recalculates RLF22 from t22 and Feuchte22 through tauscher.HX and
				// stores it on the exchanger, so each Warnung pass for a Softcool product
				// overwrites that value. Only an absolute humidity flagged as too high adds a
				// message.
				if (tauscher.IstSoftcoolProdukt) {
					var warnungAbsoluteFeuchte = WinpolyExceptionType.noError;
					tauscher.RLF22 = tauscher.HX.RLFAusTempUndFeuchte(tauscher.t22, tauscher.Feuchte22, false, out warnungAbsoluteFeuchte);
					if (warnungAbsoluteFeuchte == WinpolyExceptionType.AbsFeuchteZuGross) {
						resultItems.Add(new Meldung((int)WarnungTyp.AusgabewerteUngenau, TextService.Get("Fehlermeldungen.AusgabewerteUngenau")));
					}
				}
			}

			return resultItems;
		}

		// Formatiert eine Temparatur abhängig vom verwendeten Units-Setting
		private static string HoleAnzeigeTextMitTemp(UnitSystemManager unitSystemManager, string formatTextId, double temperatur, int? addExttraPrecision = null) {
			string temp;

			if (unitSystemManager != null) {
				temp = unitSystemManager.ConvertToDisplayText(PhysicalQuantityType.Temperature, temperatur, true, addExttraPrecision ?? -1);
			} else {
				temp = temperatur.ToString(CultureInfo.CurrentCulture) + "°C";
			}
			return string.Format(TextService.Get(formatTextId), temp);
		}

		// Formatiert einen Text für den Bypass mit der Bypassgeschwindigkeit und dem Druckverlust
		private static string HoleAnzeigeTextFürBypass(UnitSystemManager unitSystemManager, string formatTextId, double druckverlust, double geschwindigkeit) {
			string pressureLossStrg;

			if (unitSystemManager != null) {
				pressureLossStrg = unitSystemManager.ConvertToDisplayText(PhysicalQuantityType.PressureLoss,druckverlust, true);
			} else {
				pressureLossStrg = druckverlust.ToString(CultureInfo.CurrentCulture) + "Pa";
			}

			string faceVelocityStrg;
			if (unitSystemManager != null) {
				faceVelocityStrg = unitSystemManager.ConvertToDisplayText(PhysicalQuantityType.FaceVelocity, geschwindigkeit, true);
			} else {
				faceVelocityStrg = geschwindigkeit.ToString(CultureInfo.CurrentCulture) + "m/s";
			}

			return string.Format(TextService.Get(formatTextId), pressureLossStrg, faceVelocityStrg);
		}

		/// <summary>
		/// Limits per flap material: Alu and RAL-coated Alu share 80, silicone-sealed Alu gets 200,
		/// and Edelstahl, Undef and every unlisted material get 600.
		/// </summary>
		public static double HoleMaximaleKlappenTemperatur(BypassTypen.BypassKlappenmaterial klappenmaterial) {
			switch (klappenmaterial) {
				case BypassTypen.BypassKlappenmaterial.Alu:
					return 80;
				case BypassTypen.BypassKlappenmaterial.AluSilikonVerdichtet:
					return 200;
				case BypassTypen.BypassKlappenmaterial.AluRALbeschichtet:
					return 80;
				case BypassTypen.BypassKlappenmaterial.Edelstahl:
					return 600;
				default:
					return 600;
			}
		}

		public static double HoleMaximaleBeschichtetTemperatur() {
			return 90.0;
		}

		/// <summary>
		/// Undef and any unlisted seal fall to the default 600, but HoleAktuelleMeldungen skips
		/// undef before asking.
		/// </summary>
		public static double HoleMaximaleDichtstoffTemperatur(PlattentauscherTypen.Dichtstoff dichtstoff) {
			switch (dichtstoff) {
				case PlattentauscherTypen.Dichtstoff.PUDichtstoff:
					return 90;
				case PlattentauscherTypen.Dichtstoff.SilikonDichtstoff:
					return 250;
				case PlattentauscherTypen.Dichtstoff.LoesungsmittelhaltigerDichtstoff:
					return 400;
				case PlattentauscherTypen.Dichtstoff.KeramikDichtstoff:
					return 600;
				default:
					return 600;
			}
		}

		#endregion

		/// <summary>
		/// Returns housing materials in display order. Plastic blocks get only PP and PVC.
		/// Edelstahl blocks that are not plastic get only the two stainless grades. Other blocks
		/// get painted steel, aluminium, RAL-coated aluminium and both stainless grades, with
		/// galvanized steel first when the product is not Softcool. Example: a Softcool block that
		/// is neither plastic nor Edelstahl yields five materials, starting with StahlLackiert.
		/// </summary>
		public static List<PlattentauscherTypen.Gehäusematerial> HoleMöglicheGehäuseMaterialen(PlattentauscherTypen.Blockmaterial blockMaterial, bool istSoftcool) {
			var result = new List<PlattentauscherTypen.Gehäusematerial>();

			if (!PlattentauscherTypen.IstKunststoffBlock(blockMaterial) && blockMaterial != PlattentauscherTypen.Blockmaterial.Edelstahl) {
				if (!istSoftcool) {
					result.Add(PlattentauscherTypen.Gehäusematerial.StahlVerzinkt);
				}
				result.Add(PlattentauscherTypen.Gehäusematerial.StahlLackiert);
				result.Add(PlattentauscherTypen.Gehäusematerial.Aluminium);
				result.Add(PlattentauscherTypen.Gehäusematerial.AluRALbeschichtet);
			}

			if (!PlattentauscherTypen.IstKunststoffBlock(blockMaterial)) {
				result.Add(PlattentauscherTypen.Gehäusematerial.Edelstahl4301);
				result.Add(PlattentauscherTypen.Gehäusematerial.Edelstahl4404);
			}

			if (PlattentauscherTypen.IstKunststoffBlock(blockMaterial)) {
				result.Add(PlattentauscherTypen.Gehäusematerial.PP);
				result.Add(PlattentauscherTypen.Gehäusematerial.PVC);
			}
			return result;
		}

		#region "Differenzdruck"

		/// <summary>
		/// Formats tauscher.MaxDifferenzDruck as a pressure-loss value and inserts it into the
		/// MaxDifferenzDruck template; a null unitSystemManager throws NullReferenceException.
		/// </summary>
		public static string HoleMaximalenDifferenzDruckFürAusdruck(UnitSystemManager unitSystemManager, HE tauscher) {
			var wert = tauscher.MaxDifferenzDruck;
			var templateText = "Allgemein.Ausdruck.MaxDifferenzDruck";
			var strg = unitSystemManager.ConvertToDisplayText(PhysicalQuantityType.PressureLoss, wert, true, 0);
			return string.Format(TextService.Get(templateText), strg);
		}

		/// <summary>
		/// The switch has only a default branch, so the if chain decides: plastic blocks 2000,
		/// Vapobloc 1200, every other block 10000.
		/// </summary>
		public static int HoleMaximalenDifferenzDruckWert(PlattentauscherTypen.Blockmaterial blockMaterial) {
			switch (blockMaterial) {
				default:
					if (PlattentauscherTypen.IstKunststoffBlock(blockMaterial)) {
						return 2000;
					} else if (PlattentauscherTypen.IstVapoblocBlock(blockMaterial)) {
						return 1200;
					} else {
						return 10000;
					}
			}
		}

		#endregion

		/// <summary>
		/// Example: a series pair whose solution type is X gives 2 x X, and no solution gives ---.
		/// </summary>
		public static string HoleAnzeigeTyp(HE tauscher) {
			Lösung l = tauscher.Lösung;
			if (l == null) {
				return "---";
			}
			if (tauscher.ZweiTauscherImGegensinn) {
				return "2 x " + l.Type;
			} else {
				return l.Type;
			}
		}

		/// <summary>
		/// Converts a spacing type code to the spacing used in calculations. Plastic and Vapobloc
		/// blocks use their own tables. Other blocks use (code + 15) / 10, with code 12 as the one
		/// exception at 13.5. Example: code 25 gives 4.0 and code 30 gives 4.5, where the formula
		/// would have given 2.7 for code 12.
		/// </summary>
		public static double HolePlattenabstandInMillimenter(int abstandTyp, PlattentauscherTypen.Blockmaterial blockmaterial) {
			double abstand;
			if (PlattentauscherTypen.IstKunststoffBlock(blockmaterial)) {
				abstand = Kunststofftypen.HoleAbstandFürBerechnung(abstandTyp);
			} else if (PlattentauscherTypen.IstVapoblocBlock(blockmaterial)) {
				abstand = VapoblocTypen.HoleAbstandInMillimeterFürBerechnung(abstandTyp);
			} else {
				if (abstandTyp == 12) {
					abstand = 13.5;
				} else {
					abstand = (abstandTyp + 15.0) / 10.0;
				}
			}
			return abstand;
		}

		/// <summary>
		/// Returns the text id for a seal; undef and any value not in the switch give null.
		/// </summary>
		private static string HoleDichtstoffTextId(PlattentauscherTypen.Dichtstoff dichtstoff) {
			string textId = null;
			if (dichtstoff == PlattentauscherTypen.Dichtstoff.undef) {
				return null;
			} else switch (dichtstoff) {
				case PlattentauscherTypen.Dichtstoff.PUDichtstoff:
					textId = "Plattentauscher.Dichtstoff.PUDichtstoff";
					break;
				case PlattentauscherTypen.Dichtstoff.SilikonDichtstoff:
					textId = "Plattentauscher.Dichtstoff.SilikonhaltigerDichtstoff";
					break;
				case PlattentauscherTypen.Dichtstoff.KeramikDichtstoff:
					textId = "Plattentauscher.Dichtstoff.KeramischerDichtstoff";
					break;
				case PlattentauscherTypen.Dichtstoff.LoesungsmittelhaltigerDichtstoff:
					textId = "Plattentauscher.Dichtstoff.LösungsmittelhaltigerDichtstoff";
					break;
			}
			return textId;
		}

		/// <summary>
		/// Each Meldung built here carries one of these values cast to int, so changing a number
		/// changes the code attached to that message. The coating checks reuse the Klappe codes.
		/// </summary>
		public enum WarnungTyp : int { 
			NiedrigerDruckverlust = 1,
			EinfrierGefahr = 2,
			KlappeTemperaturEintrittAbluftZuGross = 3,
			KlappeTemperaturEintrittAussenluftZuGross = 4,
			DichtstoffTemperaturEintrittAbluftZuGross = 5,
			DichtstoffTemperaturEintrittAussenluftZuGross = 6,
			KunststoffTemperaturEintrittAbluftZuGross = 7,
			KunststoffTemperaturEintrittAussenluftZuGross = 8,
			PolymerTemperaturEintrittAbluftZuGross = 9,
			PolymerTemperaturEintrittAussenluftZuGross = 10,
			AusgabewerteUngenau = 11,
			SilikonhaltigerDichtstoff = 12,
			DatenAusserhalbStandardBereich = 13,
			Kondensation = 14,
			ManuellerBypassZuklein = 15,
			ManuellerBypassDruckverlustBeachten = 16,
			Einfriergrenze = 17,
			LoesungsmittelhaltigerDichtstoff = 18,
			BreiteNichtInDerMitteGeteilt = 19
		}
	}
}
