/*
 * Takes an XML parameter document for a plate heat exchanger of the RekPlus, CR, CV or CK
 * construction types and turns it into an XML result string, either one calculated exchanger or a
 * list of search hits. Calculate first makes sure the shared static settings in
 * AllgemeineParameter are loaded, reads price factors, deserializes the input into a Gegenstrom,
 * and then CalculateInternal validates, calculates and serializes it. Failures anywhere in that
 * path come back as error XML from PlateHeatExchangerHelper.GetErrorXml rather than as exceptions.
 * The one exception is a null input document, which throws. The other members are stateless
 * lookups for callers: allowed plate length and distance types, dimensions of a type, and English
 * texts for the warning and note codes written into the result.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace CalvoNor.Net
{
	/// <summary>
	/// Dieser Service-Provider deckt die Funktionalität von Gegenstrom und Kreuzstrom Wärmeübertrager ab.
	/// </summary>
	internal static class CounterCrossHeatExchangerService
	{
		/// <summary>
		/// Two-phase entry point. Setup and deserialization run inside one try, and the calculation
		/// runs after it. The third deserializer flag is true exactly when search criteria are
		/// given, so the same input document serves both single calculation and search.
		/// </summary>
		internal static string Calculate(XmlDocument inParametersXml, SearchCriteria searchCriteria, EnvironmentMode environmentMode)
		{
			// This check sits outside the try, so a null document throws to the caller instead of
			// being returned as error XML.
			if (inParametersXml == null) throw new ArgumentNullException("inParametersXml");

			Gegenstrom tauscher;

			try
			{
				// Allgemeine Parameter müssen geladen sein
				if (AllgemeineParameter.Einstellungen == null)
				{
					// Settings are loaded only when they are still null, so the first call pays
					// the load cost and later calls reuse the shared static settings.
					AllgemeineParameter.Load(false, true);
				}
				// Reads customerID and dataPath from the root element. CalculateInternal later
				// reads price factors again from the deserialized exchanger, so both reads must be
				// kept consistent when either changes.
				LadePreiseUndFeatures(inParametersXml);
				tauscher = GegenstromSerializer.DeserializeInternal(inParametersXml, false, searchCriteria != null, false);
			}
			catch (Exception ex)
			{
				// Errors in the setup phase are split by kind. A WinpolyException keeps its type
				// number as a CalculationError, and anything else is reported as an
				// XmlParsingError.
				WinpolyException winpolyEx = ex as WinpolyException;
				if (winpolyEx != null)
				{
					return PlateHeatExchangerHelper.GetErrorXml(winpolyEx.Message, ErrorCode.CalculationError, winpolyEx.ExceptionTypeAsInt32);
				}
				return PlateHeatExchangerHelper.GetErrorXml(ex.Message, ErrorCode.XmlParsingError);
			}

			// Called outside the try, so anything CalculateInternal throws before its own try
			// blocks reaches the caller unconverted.
			return CalculateInternal(tauscher, environmentMode, searchCriteria);
		}

		/// <summary>
		/// Membership test for exactly four construction types; every other value gives false.
		/// </summary>
		internal static bool IsCounterCrossHeatExchanger(ConstructionType constructionType)
		{
			if (constructionType == ConstructionType.RekPlus
				|| constructionType == ConstructionType.CR
				|| constructionType == ConstructionType.CV
				|| constructionType == ConstructionType.CK)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns a <c>;</c>-separated string contaning possible plate lengths types for the construction type.
		/// </summary>
		internal static string GetPossiblePlateLengthTypes(int blocMaterialType, int casingType, ConstructionType constructionType)
		{
			// The series is resolved before the type check, which cannot fail because
			// HoleBaureiheVonConstructionType maps any unknown type to CR. The int-to-enum casts
			// below are not range-checked, so an undefined number simply fails the Contains test
			// and yields null.
			GegenstromTypen.Baureihe series = HoleBaureiheVonConstructionType(constructionType);
			if (!IsCounterCrossHeatExchanger(constructionType))
			{
				return null;
			}

			PlattentauscherTypen.Blockmaterial blockMaterial = (PlattentauscherTypen.Blockmaterial)blocMaterialType;
			if (!GegenstromUtilities.HoleMöglicheBlockmaterialienVonBaureihe(series).Contains(blockMaterial))
			{
				return null;
			}

			PlattentauscherTypen.Gehäusetyp gehäusetyp = (PlattentauscherTypen.Gehäusetyp)casingType;
			// Only the Einbautyp casing has length types here; any other casing returns null, as
			// do a foreign construction type and a block material the series does not allow.
			if (gehäusetyp != PlattentauscherTypen.Gehäusetyp.Einbautyp)
			{
				return null;
			}

			// The possible heights depend on both series and block material, which is why the
			// material must pass the check above first.
			List<int> plateLengthTypes = new List<int>(GegenstromUtilities.HoleMöglicheHöhenTypen(series, blockMaterial));

			return Utilities.ConvertInt32ListToString(plateLengthTypes);
		}

		/// <summary>
		/// Returns a <c>;</c>-separated string contaning possible plate distances types for the construction type.
		/// </summary>
		internal static string GetPossiblePlateDistanceTypes(int blocMaterialType, int plateLengthType, ConstructionType constructionType)
		{
			// Uses the same series and block-material gate as the length lookup but skips the
			// casing check, and adds one more gate: the given plateLengthType must be among the
			// lengths allowed for this series and material.
			GegenstromTypen.Baureihe series = HoleBaureiheVonConstructionType(constructionType);
			if (!IsCounterCrossHeatExchanger(constructionType))
			{
				return null;
			}

			PlattentauscherTypen.Blockmaterial blockMaterial = (PlattentauscherTypen.Blockmaterial)blocMaterialType;
			if (!GegenstromUtilities.HoleMöglicheBlockmaterialienVonBaureihe(series).Contains(blockMaterial))
			{
				return null;
			}

			List<int> plateLengthTypes = new List<int>(GegenstromUtilities.HoleMöglicheHöhenTypen(series, blockMaterial));
			if (!plateLengthTypes.Contains(plateLengthType))
			{
				return null;
			}

			// Distance types depend only on series and length type, so block material matters here
			// only through the gate above.
			List<int> plateDistanceTypes = GegenstromUtilities.HoleMöglichePlattenabstandTypen(series, plateLengthType);

			return Utilities.ConvertInt32ListToString(plateDistanceTypes);
		}

		/// <summary>
		/// Looks up the type data for the first plate distance type of the series and length type
		/// and returns its H, AohneKlappe and AnströmHöhe. No construction-type or material check
		/// is made here, and unknown construction types resolve to the CR series.
		/// </summary>
		internal static void GetDimensions(int blocMaterialType, int plateLengthType, ConstructionType constructionType, out double width, out double height, out double f)
		{
			GegenstromTypen.Baureihe series = HoleBaureiheVonConstructionType(constructionType);
			List<int> plateDistancTypes = GegenstromUtilities.HoleMöglichePlattenabstandTypen(series, plateLengthType);
			// FirstOrDefault on an empty list yields 0, not null. So the all-zero result below is
			// returned only when the distance list itself is null, and an empty list leads to a
			// lookup with distance 0.
			int? plateDistance = plateDistancTypes == null ? (int?)null : plateDistancTypes.FirstOrDefault();

			if (!plateDistance.HasValue)
			{
				width = 0d;
				height = 0d;
				f = 0d;
				return;
			}
			GegenstromTypDaten gegTypDaten = GegenstromDatenpunkte.HoleGegenstromTypDaten(new GegenstromTypBeschreibung(series, plateLengthType, plateDistance.Value));
			height = gegTypDaten.H;
			width = gegTypDaten.AohneKlappe;
			f = gegTypDaten.AnströmHöhe;
		}

		/// <summary>
		/// Maps a code from the warningCodes result attribute to English text. Codes that are not
		/// defined MeldungsId values return null, and so do defined ids that are not among the five
		/// warnings below, such as the note ids.
		/// </summary>
		internal static string GetWarningText(int warningCode)
		{
			if (!Enum.IsDefined(typeof(Gegenstrom.MeldungsId), warningCode))
			{
				return null; 
			}

			switch ((Gegenstrom.MeldungsId)warningCode)
			{
				case Gegenstrom.MeldungsId.Einfriergrenze:
					return "Consider freezing possibility";
				case Gegenstrom.MeldungsId.DruckverlustGrösser400Pa:
					return "Pressure drop exceeds 400 Pa!";
				case Gegenstrom.MeldungsId.AbluftTemperaturAusserhalbDesErlaubtenBereichs:
					return "Exhaust air temperatur not in valid range";
				case Gegenstrom.MeldungsId.AussenluftTemperaturAusserhalbDesErlaubtenBereichs:
					return "Supply air temperatur not in valid range";
				case Gegenstrom.MeldungsId.ManuellerBypassZuklein:
					return "Bypass too small. See documentation for minimum bypass.";
				default:
					return null;
			}
		}

		/// <summary>
		/// Counterpart of GetWarningText for codes from the noteCodes attribute. Only the seven
		/// note ids below have text; warning ids and undefined codes return null.
		/// </summary>
		internal static string GetNoteText(int noteCode)
		{
			if (!Enum.IsDefined(typeof(Gegenstrom.MeldungsId), noteCode))
			{
				return null;
			}

			switch ((Gegenstrom.MeldungsId)noteCode)
			{
				case Gegenstrom.MeldungsId.Kondensation:
					return "Condensation!";
				case Gegenstrom.MeldungsId.ManuellerBypassDruckverlustBeachten:
					return "Bypass width entered manually. Note the pressure drop through the bypass.";
				case Gegenstrom.MeldungsId.BreiteNichtInDerMitteGeteilt:
					return "Attention: Width is not divided in the middle!";
				case Gegenstrom.MeldungsId.SpeziellerKundenTyp:
					return "The current exchanger design is customer-specific enabled.";
				case Gegenstrom.MeldungsId.MaximalenDifferenzdruckBeachten:
					return "Pressure drop over specific limit, note max. differential pressure!";
				case Gegenstrom.MeldungsId.AusserhalbAhriAnwendungsbereich:
					return "Application Rating is outside the scope of the AHRI ERV Certification Program but is rated in accordance with AHRI Standard 1060.";
				case Gegenstrom.MeldungsId.AhriZertifiziert:
					return "Certified in accordance with the AHRI ERV Certification Program, which is based on AHRI Standard 1060. Certified units may be found in the AHRI Directory at www.ahridirectory.org.";
				default:
					return null;
			}
		}

		#region internal basic calculation

		/// <summary>
		/// Throws a WinpolyException on the first failing rule, so only one error type is reported
		/// per call. With suchen set, the checks tied to a concrete chosen type are skipped: block
		/// material, casing material, the bypass object's own validation and the height type. The
		/// input range checks always run.
		/// </summary>
		private static void Validieren(Gegenstrom tauscher, bool suchen)
		{
			if (!suchen)
			{
				// The block material must be one the series allows. The casing check below relies
				// on the type's series, height type and distance type.
				if (!GegenstromUtilities.HoleMöglicheBlockmaterialienVonBaureihe(tauscher.GegenstromTyp.Baureihe).Contains(tauscher.Blockmaterial))
				{
					throw new WinpolyException(WinpolyExceptionType.BlockmaterialUngültig);
				}
			}

			if (!suchen)
			{
				if (!GegenstromUtilities.HoleMöglicheGehäuseMaterialen(tauscher.GegenstromTyp.Baureihe, tauscher.GegenstromTyp.HöhenTyp, tauscher.GegenstromTyp.PlattenabstandTyp).Contains(tauscher.Gehäusematerial))
				{
					throw new WinpolyException(WinpolyExceptionType.GehäusematerialUngültig);
				}
			}

			if (tauscher.Bypass.MitBypass)
			{
				if (tauscher.Bypass.ManuelleBypassBreite.HasValue)
				{
					// A manual bypass width must lie inclusively between a minimum and a maximum.
					// Both limits depend on whether a flap is fitted, which is the negation of
					// OhneKlappe. Each end has its own error type.
					CheckRange(tauscher.Bypass.ManuelleBypassBreite.Value, GegenstromBerechnungen.HoleMinBypassBreite(!tauscher.Bypass.OhneKlappe, tauscher, true), GegenstromBerechnungen.HoleMaxBypassBreite(!tauscher.Bypass.OhneKlappe),
						WinpolyExceptionType.BypassbreiteZuKlein, WinpolyExceptionType.BypassZuBreit);
				}

				// A bypass with a flap in the Liegend plate arrangement is accepted only with the
				// InnenliegendeAntriebswelle drive position.
				if (!tauscher.Bypass.OhneKlappe && tauscher.Plattenanordnung == PlattentauscherTypen.Plattenanordnung.Liegend && tauscher.Bypass.Antriebsposition != BypassTypen.BypassAntriebsposition.InnenliegendeAntriebswelle)
				{
					throw new WinpolyException(WinpolyExceptionType.BypassNichtMöglich);
				}

				if (!suchen)
				{
					tauscher.Bypass.Validieren();
				}
			}

			// Height types of 81 and above are rejected in the Liegend arrangement, whatever the
			// bypass setting.
			if (tauscher.GegenstromTyp.HöhenTyp >= 81 && tauscher.Plattenanordnung == PlattentauscherTypen.Plattenanordnung.Liegend)
			{
				throw new WinpolyException(WinpolyExceptionType.PlattenanordnungUngültig);
			}

			// These bounds are inclusive and pass no toLargeError, so each value uses one error
			// type for both ends. For example, T11 = -60 throws TemperaturEintrittFortluftZuGross
			// just as T11 = 95 does.
			CheckRange(tauscher.Menge11, 0.0d, 100000.0d, WinpolyExceptionType.EintrittAbuluftUngültig);
			CheckRange(tauscher.Menge21, 0.0d, 100000.0d, WinpolyExceptionType.EintrittAussenluftUngültig);
			CheckRange(tauscher.T11, -50.0d, 90.0d, WinpolyExceptionType.TemperaturEintrittFortluftZuGross);
			CheckRange(tauscher.T21, -50.0d, 90.0d, WinpolyExceptionType.TemperaturEintrittAussenluftZuGross);
			CheckRange(tauscher.Phi11, 0.0d, 100.0d, WinpolyExceptionType.RelFeuchteUngültig);
			CheckRange(tauscher.Phi21, 0.0d, 100.0d, WinpolyExceptionType.RelFeuchteUngültig);

			if (!suchen)
			{
				// Last check in full mode: the type's height must be allowed for its series and
				// block material.
				List<int> possibleHeights = new List<int>(GegenstromUtilities.HoleMöglicheHöhenTypen(tauscher.GegenstromTyp.Baureihe, tauscher.Blockmaterial));
				if (!possibleHeights.Contains(tauscher.GegenstromTyp.HöhenTyp))
				{
					throw new WinpolyException(WinpolyExceptionType.KantenlängeUngültig);
				}
			}
		}

		/// <summary>
		/// Inclusive range check, so a value equal to min or max passes. When toLargeError is null,
		/// the too-small type is reused for the upper bound; for example, CheckRange(120, 0, 100,
		/// X) throws X.
		/// </summary>
		private static void CheckRange(double checkValue, double min, double max, WinpolyExceptionType toSmallError, WinpolyExceptionType? toLargeError = null)
		{
			if (checkValue < min)
			{
				throw new WinpolyException(toSmallError);
			}
			if (checkValue > max)
			{
				throw new WinpolyException(toLargeError.HasValue ? toLargeError.Value : toSmallError);
			}
		}

		#endregion

		#region Xml Result Generation

		private static string CalculateInternal(Gegenstrom gegenstrom, EnvironmentMode environmentMode, SearchCriteria searchCriteria)
		{
			// Price factors are reloaded from the exchanger's own PreisKundenID and
			// PreisDatenpfad. This replaces what LadePreiseUndFeatures set from the root
			// attributes before any pricing happens here.
			AllgemeineParameter.PreisfaktorenEinlesenFürService(gegenstrom.PreisKundenID, gegenstrom.PreisDatenpfad);

			// Without criteria, one exchanger is fully validated and calculated. Errors become
			// CalculationError XML carrying the WinpolyException type number, or 1 for any other
			// exception.
			if (searchCriteria == null)
			{
				try
				{
					Validieren(gegenstrom, false);

					GegenstromBerechnungen.BerechneTauscher(gegenstrom, environmentMode, true);
				}
				catch (Exception ex)
				{
					WinpolyException winpolyEx = ex as WinpolyException;
					if (winpolyEx != null)
					{
						return PlateHeatExchangerHelper.GetErrorXml(winpolyEx.Message, ErrorCode.CalculationError, winpolyEx.ExceptionTypeAsInt32);
					}
					else
					{
						return PlateHeatExchangerHelper.GetErrorXml(ex.Message, ErrorCode.CalculationError, 1);
					}
				}
				// Serialization runs outside the try, so an exception while building the result
				// XML propagates to the caller.
				return ErzeugeEinzelErgebnisXml(gegenstrom, environmentMode);
			}
			else
			{
				return ErzeugeSuchErgebnisXml(gegenstrom, environmentMode, searchCriteria);
			}
		}

		/// <summary>
		/// Validates in search mode, translates the criteria into SuchEinstellungen, runs the
		/// search and wraps every hit in one results root. The width comes from the input
		/// exchanger, not from the criteria.
		/// </summary>
		private static string ErzeugeSuchErgebnisXml(Gegenstrom gegenstrom, EnvironmentMode environmentMode, SearchCriteria searchCriteria)
		{
			// Vorberechnen/Prüfen auf Gültigkeit
			try
			{
				Validieren(gegenstrom, true);
			}
			catch (Exception ex)
			{
				WinpolyException winpolyEx = ex as WinpolyException;
				if (winpolyEx != null)
				{
					return PlateHeatExchangerHelper.GetErrorXml(winpolyEx.Message, ErrorCode.CalculationError, winpolyEx.ExceptionTypeAsInt32);
				}
				return PlateHeatExchangerHelper.GetErrorXml(ex.Message, ErrorCode.CalculationError, 1);
			}

			SuchEinstellungen suchEinstellungen = new SuchEinstellungen();
			suchEinstellungen.Breite = gegenstrom.Breite;
			suchEinstellungen.Kundentyp = null;
			suchEinstellungen.MaxDiagonale = searchCriteria.MaxExtent;
			suchEinstellungen.MaxDruckverlustEA = searchCriteria.MaxPressureLossExhaustAir;
			suchEinstellungen.MaxDruckverlustSA = searchCriteria.MaxPressureLossSupplyAir;
			suchEinstellungen.VonWirkungsgrad = searchCriteria.MinHeatRecoveryFigure;
			suchEinstellungen.BisWirkungsgrad = searchCriteria.MaxHeatRecoveryFigure;
			suchEinstellungen.ErPFilter = searchCriteria.IsErp2018Required;
			// Dry efficiency is selected only when the flag is present and false. Traced: null
			// gives false, true gives false, and false gives true.
			suchEinstellungen.WirkungsgradTrocken = searchCriteria.IsWetHeatRecoveryFigure.HasValue && !searchCriteria.IsWetHeatRecoveryFigure.Value;
			// Starts as null so that the keineLösung path below can leave it unset and still reach
			// the XML building.
			List<Gegenstrom> moeglicheTauscher = null;
			try
			{
				moeglicheTauscher = GegenstromBerechnungen.BerechneMöglicheTauscher(gegenstrom, environmentMode, suchEinstellungen);
			}
			catch (Exception ex)
			{
				WinpolyException winpolyEx = ex as WinpolyException;
				// A WinpolyException of type keineLösung is not reported as an error. The list
				// stays null and the method goes on to return a results root with no
				// PlateHeatExchangerResult children.
				if (winpolyEx == null || winpolyEx.ExceptionTypeAsInt32 != (int)WinpolyExceptionType.keineLösung)
				{
					if (winpolyEx != null)
					{
						return PlateHeatExchangerHelper.GetErrorXml(winpolyEx.Message, ErrorCode.CalculationError, winpolyEx.ExceptionTypeAsInt32);
					}
					else
					{
						return PlateHeatExchangerHelper.GetErrorXml(ex.Message, ErrorCode.CalculationError, 1);
					}
				}
			}

			// The root is written even with no hits, so an empty search returns a
			// PlateHeatExchangerResults element without children rather than error XML.
			XmlDocument document = new XmlDocument();
			XmlElement resultRootElement = document.CreateElement("PlateHeatExchangerResults");
			document.AppendChild(resultRootElement);

			if (moeglicheTauscher != null)
			{
				foreach (Gegenstrom tauscher in moeglicheTauscher)
				{
					// Each hit is appended to the shared root in list order. The string the helper
					// returns is not used here, because the caller serializes the whole document
					// once at the end.
					ErzeugePlateHeatExchangerResultElement(resultRootElement, tauscher, environmentMode);
				}
			}

			return document.OuterXml;
		}

		/// <summary>
		/// Here the result element becomes the document root itself. So a single calculation
		/// returns a PlateHeatExchangerResult root, while a search returns a
		/// PlateHeatExchangerResults root with such children.
		/// </summary>
		private static string ErzeugeEinzelErgebnisXml(Gegenstrom tauscher, EnvironmentMode environmentMode)
		{
			XmlDocument document = new XmlDocument();
			ErzeugePlateHeatExchangerResultElement(document, tauscher, environmentMode);
			return document.OuterXml;
		}

		/// <summary>
		/// Builds one PlateHeatExchangerResult element under the given parent and returns the
		/// OuterXml of the whole owning document, not just this element. The parent may be the
		/// XmlDocument itself, whose OwnerDocument is null, hence the type test.
		/// </summary>
		private static string ErzeugePlateHeatExchangerResultElement(XmlNode parentElement, Gegenstrom tauscher, EnvironmentMode environmentMode)
		{
			XmlDocument document = parentElement is XmlDocument ? (XmlDocument)parentElement : parentElement.OwnerDocument;

			XmlElement heatXchangerResultElement = document.CreateElement("PlateHeatExchangerResult");
			parentElement.AppendChild(heatXchangerResultElement);

			// Always Succeeded here, because failures never reach this method; they are returned
			// earlier as GetErrorXml strings.
			heatXchangerResultElement.SetAttribute("errorCode", ((int)ErrorCode.Succeeded).ToString(CultureInfo.InvariantCulture));

			// The warningCodes and noteCodes attributes are written only when their lists are
			// non-empty. Their ids are the ones GetWarningText and GetNoteText translate.
			List<Meldung> warnungen = GegenstromUtilities.HoleAktuelleWarnungen(null, tauscher, true);
			if (warnungen != null && warnungen.Count > 0)
			{
				List<int> warnungIds = UIUtilities.HoleMeldungsIds(warnungen);
				string s = Utilities.ConvertInt32ListToString(warnungIds);
				heatXchangerResultElement.SetAttribute("warningCodes", s);
			}

			List<Meldung> hinweise = GegenstromUtilities.HoleAktuelleHinweise(null, tauscher);
			if (hinweise != null && hinweise.Count > 0)
			{
				List<int> hinweisIds = UIUtilities.HoleMeldungsIds(hinweise);
				string s = Utilities.ConvertInt32ListToString(hinweisIds);
				heatXchangerResultElement.SetAttribute("noteCodes", s);
			}

			XmlElement commonResultsElement = UIUtilities.CreateChildElement(heatXchangerResultElement, "CommonResults");
			// All numbers use the invariant culture, so decimals always use a point whatever the
			// server culture. Booleans such as erp2018Qualified come out as True or False.
			commonResultsElement.SetAttribute("energyEfficiencyInPercentage", tauscher.ErgebnisAussenluftLeistungsEffizienz.ToString(CultureInfo.InvariantCulture));
			commonResultsElement.SetAttribute("productType", tauscher.ProduktTyp);
			commonResultsElement.SetAttribute("maxPressureDifference", tauscher.MaxDifferenzDruck.ToString(CultureInfo.InvariantCulture));
			commonResultsElement.SetAttribute("pressureDropIncreaseAbsolute", tauscher.DruckverlustErhöhungAbsolut.ToString(CultureInfo.InvariantCulture));
			commonResultsElement.SetAttribute("pressureDropIncreasePercentage", tauscher.DruckverlustErhöhungProzent.ToString(CultureInfo.InvariantCulture));
			commonResultsElement.SetAttribute("leakageEATR", tauscher.DichtigkeitEATR.ToString(CultureInfo.InvariantCulture));
			commonResultsElement.SetAttribute("leakageOACF", tauscher.DichtigkeitOACF.ToString(CultureInfo.InvariantCulture));

			commonResultsElement.SetAttribute("energyClass", tauscher.ErgebnisAussenluftHKlasse.ToString(CultureInfo.InvariantCulture));
			commonResultsElement.SetAttribute("erpThermalEfficiencyInPercentage", tauscher.ErgebnisAussenluftThermischeEffizienzErp2018.ToString(CultureInfo.InvariantCulture));
			commonResultsElement.SetAttribute("erp2018Qualified", tauscher.ErgebnisAussenluftIstErp2018Erfüllt.ToString(CultureInfo.InvariantCulture));
			// Optional values appear as attributes only when they hold a value, so consumers must
			// handle their absence.
			if (tauscher.Einfriergrenze != null)
			{
				commonResultsElement.SetAttribute("startOfFreezing", tauscher.Einfriergrenze.Value.ToString(CultureInfo.InvariantCulture));
			}
			if (tauscher.Bypass.MitBypass)
			{
				// Bypass pressure drop and velocity are written only together, when both are
				// non-null.
				if (tauscher.BypassDruckverlust != null && tauscher.BypassGeschwindigkeit != null)
				{
					commonResultsElement.SetAttribute("bypassPressureDropInPa", tauscher.BypassDruckverlust.Value.ToString(CultureInfo.InvariantCulture));
					commonResultsElement.SetAttribute("bypassFaceVelocityInMeterPerSecond", tauscher.BypassGeschwindigkeit.Value.ToString(CultureInfo.InvariantCulture));
				}
			}
			// Without moisture transfer, totalEffectivenessInPercentage and
			// totalEffectivenessDryInPercentage carry the same dry sensible value. Fractions are
			// scaled by 100, so 0.75 becomes "75".
			if (!tauscher.MitFeuchteÜbertragung)
			{
				commonResultsElement.SetAttribute("totalEffectivenessInPercentage", (tauscher.ErgebnisAussenluftSensibleEffektivitätTrocken * 100.0).ToString(CultureInfo.InvariantCulture));
				commonResultsElement.SetAttribute("totalEffectivenessDryInPercentage", (tauscher.ErgebnisAussenluftSensibleEffektivitätTrocken * 100.0).ToString(CultureInfo.InvariantCulture));
				commonResultsElement.SetAttribute("totalEffectivenessWetInPercentage", (tauscher.ErgebnisAussenluftSensibleEffektivitätFeucht * 100.0).ToString(CultureInfo.InvariantCulture));
				commonResultsElement.SetAttribute("heatRecoveryFigureDryInPercentage", (tauscher.ErgebnisAussenluftRückwärmezahlTrocken * 100.0).ToString(CultureInfo.InvariantCulture));
				commonResultsElement.SetAttribute("heatRecoveryFigureWetInPercentage", (tauscher.ErgebnisAussenluftRückwärmezahlFeucht * 100.0).ToString(CultureInfo.InvariantCulture));
			}
			else
			{
				// With moisture transfer, the AHRI total, latent and humidity figures are added,
				// while totalEffectivenessInPercentage still comes from the dry sensible
				// effectiveness.
				commonResultsElement.SetAttribute("totalEffectivenessAhri1061InPercentage", (tauscher.ErgebnisAussenluftTotalEffektivität * 100.0).ToString(CultureInfo.InvariantCulture));
				commonResultsElement.SetAttribute("netSupplyAirflow", tauscher.NettoZuluftVolumen.ToString(CultureInfo.InvariantCulture));
				commonResultsElement.SetAttribute("totalEffectivenessInPercentage", (tauscher.ErgebnisAussenluftSensibleEffektivitätTrocken * 100.0).ToString(CultureInfo.InvariantCulture));
				commonResultsElement.SetAttribute("latentEffectivenessInPercentage", (tauscher.ErgebnisAussenluftLatenteEffektivität * 100.0).ToString(CultureInfo.InvariantCulture));
				commonResultsElement.SetAttribute("heatRecoveryFigureInPercentage", (tauscher.ErgebnisAussenluftRückwärmezahlTrocken * 100.0).ToString(CultureInfo.InvariantCulture));
				commonResultsElement.SetAttribute("humidityEfficiencyInPercentage", (tauscher.ErgebnisAussenluftRückfeuchtezahl * 100.0).ToString(CultureInfo.InvariantCulture));
			}
			commonResultsElement.SetAttribute("PowerDryInkW", tauscher.ErgebnisAussenluftLeistungTrocken.ToString(CultureInfo.InvariantCulture));
			commonResultsElement.SetAttribute("PowerWetInkW", tauscher.ErgebnisAussenluftLeistung.ToString(CultureInfo.InvariantCulture));
			if (tauscher.Gewicht != null)
			{
				commonResultsElement.SetAttribute("weightInKg", tauscher.Gewicht.Value.ToString(CultureInfo.InvariantCulture));
			}
			if (tauscher.Preis != null)
			{
				ServiceUtilities.SchreibePreis(commonResultsElement, tauscher.Preis.Value, tauscher.Währung);
			}

			XmlElement supplyElement = UIUtilities.CreateChildElement(commonResultsElement, "Supply");
			supplyElement.SetAttribute("pressureDropInPa", tauscher.ErgebnisAussenluftDruckverlust.ToString(CultureInfo.InvariantCulture));
			supplyElement.SetAttribute("standardPressureDropInPa", tauscher.ErgebnisAussenluftStandardDruckverlust.ToString(CultureInfo.InvariantCulture));
			supplyElement.SetAttribute("faceVelocityInMeterPerSecond", tauscher.ErgebnisAussenluftGeschwindigkeit.ToString(CultureInfo.InvariantCulture));
			supplyElement.SetAttribute("condensateInLitresPerHour", tauscher.ErgebnisAussenluftKondensation.ToString(CultureInfo.InvariantCulture));

			XmlElement exhaustElement = UIUtilities.CreateChildElement(commonResultsElement, "Exhaust");
			exhaustElement.SetAttribute("pressureDropInPa", tauscher.ErgebnisAbluftDruckverlust.ToString(CultureInfo.InvariantCulture));
			exhaustElement.SetAttribute("standardPressureDropInPa", tauscher.ErgebnisAbluftStandardDruckverlust.ToString(CultureInfo.InvariantCulture));
			exhaustElement.SetAttribute("faceVelocityInMeterPerSecond", tauscher.ErgebnisAbluftGeschwindigkeit.ToString(CultureInfo.InvariantCulture));
			exhaustElement.SetAttribute("condensateInLitresPerHour", tauscher.ErgebnisAbluftKondensation.ToString(CultureInfo.InvariantCulture));

			XmlElement dimensionSerialization = UIUtilities.CreateChildElement(heatXchangerResultElement, "Dimensions");
			// Length prefers AbmessungL and falls back to AbmessungA when it is null. Height
			// prefers AbmessungE over AbmessungH in the same way.
			dimensionSerialization.SetAttribute("length", (tauscher.AbmessungL ?? tauscher.AbmessungA).ToString(CultureInfo.InvariantCulture));
			dimensionSerialization.SetAttribute("height", (tauscher.AbmessungE ?? tauscher.AbmessungH).ToString(CultureInfo.InvariantCulture));
			dimensionSerialization.SetAttribute("width", tauscher.Breite.ToString(CultureInfo.InvariantCulture));
			dimensionSerialization.SetAttribute("plateDistanceExhaust", tauscher.Plattenabstand.ToString(CultureInfo.InvariantCulture));
			// Both sides get the same single Plattenabstand value.
			dimensionSerialization.SetAttribute("plateDistanceSupply", tauscher.Plattenabstand.ToString(CultureInfo.InvariantCulture));
			// True only when the exchanger consists of more than one sub-product.
			dimensionSerialization.SetAttribute("widthDivided", (tauscher.AnzahlTeilProdukte > 1).ToString(CultureInfo.InvariantCulture));

			if (tauscher.Bypass.MitBypass)
			{
				// Requires BypassBreite to hold a value whenever MitBypass is set, because .Value
				// is read without a check.
				dimensionSerialization.SetAttribute("bypassLength", tauscher.BypassBreite.Value.ToString(CultureInfo.InvariantCulture));
			}

			XmlElement productionResultSerialization = UIUtilities.CreateChildElement(heatXchangerResultElement, "InResults");

			// InResults carries the inlet state. Supply is filled from the EintrittAussenluft
			// values with Phi21, and Exhaust from the EintrittAbluft values with Phi11.
			XmlElement intakeElement = UIUtilities.CreateChildElement(productionResultSerialization, "Supply");
			intakeElement.SetAttribute("volumeFlowInCubicMetrePerHour", tauscher.EintrittAussenluftBetriebsvolumenstrom.ToString(CultureInfo.InvariantCulture));
			intakeElement.SetAttribute("massFlowInKgPerSecond", tauscher.EintrittAussenluftMassenstrom.ToString(CultureInfo.InvariantCulture));
			intakeElement.SetAttribute("densityInKgPerCubicDecimeter", tauscher.EintrittAussenluftDichte.ToString(CultureInfo.InvariantCulture));
			intakeElement.SetAttribute("enthalpyInKJPerKg", tauscher.EintrittAussenluftEnthalpie.ToString(CultureInfo.InvariantCulture));
			intakeElement.SetAttribute("absoluteHumidityInGrammPerKg", tauscher.EintrittAussenluftAbsoluteFeuchte.ToString(CultureInfo.InvariantCulture));
			intakeElement.SetAttribute("relativeHumidityInPercentage", tauscher.Phi21.ToString(CultureInfo.InvariantCulture));

			XmlElement refluxElement = UIUtilities.CreateChildElement(productionResultSerialization, "Exhaust");
			refluxElement.SetAttribute("volumeFlowInCubicMetrePerHour", tauscher.EintrittAbluftBetriebsvolumenstrom.ToString(CultureInfo.InvariantCulture));
			refluxElement.SetAttribute("massFlowInKgPerSecond", tauscher.EintrittAbluftMassenstrom.ToString(CultureInfo.InvariantCulture));
			refluxElement.SetAttribute("densityInKgPerCubicDecimeter", tauscher.EintrittAbluftDichte.ToString(CultureInfo.InvariantCulture));
			refluxElement.SetAttribute("enthalpyInKJPerKg", tauscher.EintrittAbluftEnthalpie.ToString(CultureInfo.InvariantCulture));
			refluxElement.SetAttribute("absoluteHumidityInGrammPerKg", tauscher.EintrittAbluftAbsoluteFeuchte.ToString(CultureInfo.InvariantCulture));
			refluxElement.SetAttribute("relativeHumidityInPercentage", tauscher.Phi11.ToString(CultureInfo.InvariantCulture));

			// OutResults mirrors InResults for the outlet side but also carries a temperature, and
			// its relative humidity is calculated rather than taken from the input.
			XmlElement outResultsSerial = UIUtilities.CreateChildElement(heatXchangerResultElement, "OutResults");

			XmlElement outSupplyElement = UIUtilities.CreateChildElement(outResultsSerial, "Supply");
			outSupplyElement.SetAttribute("volumeFlowInCubicMetrePerHour", tauscher.AustrittAussenluftVolumen.ToString(CultureInfo.InvariantCulture));
			outSupplyElement.SetAttribute("massFlowInKgPerSecond", tauscher.AustrittAussenluftMassenstrom.ToString(CultureInfo.InvariantCulture));
			outSupplyElement.SetAttribute("densityInKgPerCubicDecimeter", tauscher.AustrittAussenluftDichte.ToString(CultureInfo.InvariantCulture));
			outSupplyElement.SetAttribute("enthalpyInKJPerKg", tauscher.AustrittAussenluftEnthalpie.ToString(CultureInfo.InvariantCulture));
			outSupplyElement.SetAttribute("absoluteHumidityInGrammPerKg", tauscher.AustrittAussenluftAbsoluteFeuchte.ToString(CultureInfo.InvariantCulture));
			outSupplyElement.SetAttribute("relativeHumidityInPercentage", tauscher.AustrittAussenluftRelativeFeuchte.ToString(CultureInfo.InvariantCulture));
			outSupplyElement.SetAttribute("temperature", tauscher.AustrittAussenluftTemperatur.ToString(CultureInfo.InvariantCulture));

			XmlElement outExhaustElement = UIUtilities.CreateChildElement(outResultsSerial, "Exhaust");
			outExhaustElement.SetAttribute("volumeFlowInCubicMetrePerHour", tauscher.AustrittAbluftVolumen.ToString(CultureInfo.InvariantCulture));
			outExhaustElement.SetAttribute("massFlowInKgPerSecond", tauscher.AustrittAbluftMassenstrom.ToString(CultureInfo.InvariantCulture));
			outExhaustElement.SetAttribute("densityInKgPerCubicDecimeter", tauscher.AustrittAbluftDichte.ToString(CultureInfo.InvariantCulture));
			outExhaustElement.SetAttribute("enthalpyInKJPerKg", tauscher.AustrittAbluftEnthalpie.ToString(CultureInfo.InvariantCulture));
			outExhaustElement.SetAttribute("absoluteHumidityInGrammPerKg", tauscher.AustrittAbluftAbsoluteFeuchte.ToString(CultureInfo.InvariantCulture));
			outExhaustElement.SetAttribute("relativeHumidityInPercentage", tauscher.AustrittAbluftRelativeFeuchte.ToString(CultureInfo.InvariantCulture));
			outExhaustElement.SetAttribute("temperature", tauscher.AustrittAbluftTemperatur.ToString(CultureInfo.InvariantCulture));

			return document.OuterXml;
		}
		#endregion

		/// <summary>
		/// Sets price factors.
		/// </summary>
		private static void LadePreiseUndFeatures(XmlDocument document)
		{
			if (document == null)
			{
				throw new ArgumentNullException("document");
			}
			// Missing customerID or dataPath attributes are passed on as null, the default given
			// to GetAttributeAsString.
			XmlElement documentRootElement = document.DocumentElement;
			string kundenId = XmlUtilities.GetAttributeAsString(documentRootElement, "customerID", null);
			string datenPfad = XmlUtilities.GetAttributeAsString(documentRootElement, "dataPath", null);
			AllgemeineParameter.PreisfaktorenEinlesenFürService(kundenId, datenPfad);
		}

		/// <summary>
		/// Only CV and CK have their own series. Every other construction type, including RekPlus,
		/// CR and types outside this service, resolves to CR.
		/// </summary>
		private static GegenstromTypen.Baureihe HoleBaureiheVonConstructionType(ConstructionType constructionType)
		{
			switch (constructionType)
			{
				case ConstructionType.CV:
					return GegenstromTypen.Baureihe.CV;
				case ConstructionType.CK:
					return GegenstromTypen.Baureihe.CK;
				default:
					return GegenstromTypen.Baureihe.CR;
			}
		}
	}
}
