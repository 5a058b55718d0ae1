/*
 * Turns an XML request for a counterflow plate heat exchanger into an XML result string, either
 * for one unit or for a list of units found by a search. Calculate loads the global settings if
 * they are absent, reads price factors from the request's root attributes and deserializes the
 * request into a Gegenstrom. CalculateInternal then reads the price factors again, validates the
 * unit and either calculates it or searches for candidate units. Most failures come back as error
 * XML from PlateHeatExchangerHelper.GetErrorXml rather than as exceptions. The remaining methods
 * answer option queries, such as allowed plate lengths and plate distances, and map message ids to
 * English warning and note texts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Welsatia.Rekuplus;
using Heizkörper;
using WinPoly.Core.GeometryTransformation;
using PlattentauscherTypen = Welsatia.Rekuplus.PlattentauscherTypen;

namespace CalvoNor.Net
{
	/// <summary>
	/// Class that provides calculation functions for counterflow heat exchanger products
	/// </summary>
	internal static class CounterCrossHeatExchangerService
	{
		#region Methods

		/// <summary>
		/// Calculate a counterflow heat exchanger product
		/// </summary>
		/// <param name="inParametersXml">Function input parameters as xml document</param>
		/// <param name="searchCriteria">Optional search criterias in case of searching for possible solutions</param>
		internal static string Calculate(XmlDocument inParametersXml, SearchCriteria searchCriteria)
		{
			// A null request is thrown to the caller instead of being returned as error XML.
			if (inParametersXml == null)
				throw new ArgumentNullException("inParametersXml");

			// Declared outside the try so it can be used after the catch block; the catch returns,
			// so it is only used when deserialization succeeded.
			Gegenstrom plateHeatExchanger;
			try
			{
				// The static settings are loaded only when not yet present, so later calls reuse
				// the loaded Einstellungen.
				if (Welsatia.Rekuplus.AllgemeineParameter.Einstellungen == null)
					Welsatia.Rekuplus.AllgemeineParameter.Load(false, true);

				// Price factors are read from the root's customerID and dataPath attributes before
				// the request is deserialized.
				LadePreiseUndFeatures(inParametersXml);
				// The third flag passes whether search criteria were supplied, so deserialization
				// is told whether a search follows.
				plateHeatExchanger = GegenstromSerializer.DeserializeInternal(inParametersXml, false, (searchCriteria != null), false);
			}
			catch (Exception ex)
			{
				// A WinpolyException is reported as a calculation error and carries its numeric
				// exception type; any other exception at this stage is reported as an XML parsing
				// error with no type.
				WinpolyException winpolyException = ex as WinpolyException;
				if (winpolyException != null)
					return PlateHeatExchangerHelper.GetErrorXml(winpolyException.Message, ErrorCode.CalculationError, winpolyException.ExceptionTypeAsInt32);
				else
					return PlateHeatExchangerHelper.GetErrorXml(ex.Message, ErrorCode.XmlParsingError);
			}

			// Validation and calculation errors from here on are turned into error XML inside
			// CalculateInternal and the methods it calls.
			return CalculateInternal(plateHeatExchanger, searchCriteria);
		}

		/// <summary>
		/// Only these four construction types count as counterflow here; the option queries below
		/// return null for any other type.
		/// </summary>
		internal static bool IsCounterCrossHeatExchanger(ConstructionType constructionType)
		{
			return (
				constructionType == ConstructionType.RekPlus
				|| constructionType == ConstructionType.CR
				|| constructionType == ConstructionType.CV
				|| constructionType == ConstructionType.CK
				);
		}

		/// <summary>
		/// Returns the allowed plate length types as a string built by ConvertInt32ListToString, or
		/// null when the construction type, block material or casing type is not allowed.
		/// </summary>
		internal static string GetPossiblePlateLengthTypes(int blocMaterialType, int casingType, ConstructionType constructionType)
		{
			GegenstromTypen.Baureihe baureihe = HoleBaureiheVonConstructionType(constructionType);
			if (!IsCounterCrossHeatExchanger(constructionType))
				return null;

			// Only building-in casing type is valid for this combination
			PlattentauscherTypen.Blockmaterial blockmaterial = (PlattentauscherTypen.Blockmaterial)blocMaterialType;
			// The int is cast without a range check, so an undefined value is not an error; it is
			// simply absent from the allowed list and the method returns null.
			if (!GegenstromUtilities.HoleMöglicheBlockmaterialien(baureihe).Contains(blockmaterial))
				return null;
			PlattentauscherTypen.Gehäusetyp casingTyp = (PlattentauscherTypen.Gehäusetyp)casingType;
			// Example: a casing type other than Einbautyp returns null even when the block
			// material is allowed.
			if (casingTyp != PlattentauscherTypen.Gehäusetyp.Einbautyp)
				return null;

			// Copied into a List<int> so the conversion helper receives the type it expects.
			List<int> possiblePlateLenths = new List<int>(GegenstromUtilities.HoleMöglicheHöhenTypen(baureihe, blockmaterial));

			return Utilities.ConvertInt32ListToString(possiblePlateLenths);
		}

		/// <summary>
		/// Returns the allowed plate distance types for one block material and plate length, or
		/// null if any input is not allowed; unlike the plate length query, the casing type is not
		/// checked here.
		/// </summary>
		internal static string GetPossiblePlateDistanceTypes(int blocMaterialType, int plateLengthType, ConstructionType constructionType)
		{
			GegenstromTypen.Baureihe baureihe = HoleBaureiheVonConstructionType(constructionType);
			if (!IsCounterCrossHeatExchanger(constructionType))
				return null;

			PlattentauscherTypen.Blockmaterial blockmaterial = (PlattentauscherTypen.Blockmaterial)blocMaterialType;
			if (!GegenstromUtilities.HoleMöglicheBlockmaterialien(baureihe).Contains(blockmaterial))
				return null;
			// The plate length must be one of the lengths that GetPossiblePlateLengthTypes would
			// offer for the same series and material; otherwise null is returned.
			List<int> possiblePlateLenths = new List<int>(GegenstromUtilities.HoleMöglicheHöhenTypen(baureihe, blockmaterial));
			if (!possiblePlateLenths.Contains(plateLengthType))
				return null;

			// The distance list depends on series, material and plate length together, so a caller
			// must pick the length first.
			List<int> possiblePlateDistanceTypes = GegenstromUtilities.HoleMöglichePlattenabstandTypen(baureihe, blockmaterial, plateLengthType);

			return Utilities.ConvertInt32ListToString(possiblePlateDistanceTypes);
		}

		/// <summary>
		/// Enum.IsDefined rejects unknown ints before the cast. A defined id that is not one of
		/// these warning cases also returns null; for example, the Kondensation id gives null here
		/// but text from GetNoteText.
		/// </summary>
		internal static string GetWarningText(int warningCode)
		{
			if (!Enum.IsDefined(typeof(Gegenstrom.MeldungsId), warningCode))
				return null;

			Gegenstrom.MeldungsId id = (Gegenstrom.MeldungsId)warningCode;
			switch (id)
			{
				case Gegenstrom.MeldungsId.DruckverlustGrösser400Pa:
					return "Pressure drop exceeds 400 Pa!";
				case Gegenstrom.MeldungsId.AbluftTemperaturAusserhalbEmpfohlenerBereich:
					return "Exhaust air temperatur not in recommended range of -40°C to 80°C!";
				case Gegenstrom.MeldungsId.AussenluftTemperaturAusserhalbEmpfohlenerBereich:
					return "Supply air temperatur not in recommended range of -40°C to 80°C!";
				case Gegenstrom.MeldungsId.ManuellerBypassZuklein:
					return "Bypass too small. See documentation for minimum bypass.";
				default:
					return null;
			}
		}

		/// <summary>
		/// Same lookup as GetWarningText, but only for the two note ids; a warning id such as
		/// DruckverlustGrösser400Pa returns null here.
		/// </summary>
		internal static string GetNoteText(int noteCode)
		{
			if (!Enum.IsDefined(typeof(Gegenstrom.MeldungsId), noteCode))
				return null;

			Gegenstrom.MeldungsId id = (Gegenstrom.MeldungsId)noteCode;
			switch (id)
			{
				case Gegenstrom.MeldungsId.ManuellerBypassDruckverlustBeachten:
					return "Bypass width entered manually. Note the pressure drop through the bypass.";
				case Gegenstrom.MeldungsId.Kondensation:
					return "Condensation!";
				default:
					return null;
			}
		}

		/// <summary>
		/// Throws a WinpolyException at the first rule that fails. With suchen true, the checks on
		/// block material, casing material, bypass self-validation and height type are skipped; the
		/// bypass, plate arrangement, flow, temperature, humidity and width checks apply in both
		/// modes.
		/// </summary>
		private static void Validieren(Gegenstrom tauscher, bool suchen)
		{
			if (!suchen)
			{
				if (!GegenstromUtilities.HoleMöglicheBlockmaterialien(tauscher.GegenstromTyp.Baureihe).Contains(tauscher.Blockmaterial))
					throw new WinpolyException(WinpolyExceptionType.BlockmaterialUngültig);
			}
			// Outside a search, Aluminium is the only casing material accepted.
			if (!suchen && tauscher.Gehäusematerial != PlattentauscherTypen.Gehäusematerial.Aluminium)
				throw new WinpolyException(WinpolyExceptionType.GehäusematerialUngültig);

			if (tauscher.Bypass.MitBypass)
			{
				// A manual bypass width must lie between the minimum and maximum for a bypass with
				// or without a flap (the flag is !OhneKlappe); too small gives
				// BypassbreiteZuKlein, too large gives BypassZuBreit.
				if (tauscher.Bypass.ManuelleBypassBreite.HasValue)
					CheckRange(tauscher.Bypass.ManuelleBypassBreite.Value, GegenstromBerechnungen.HoleMinBypassBreite(!tauscher.Bypass.OhneKlappe, tauscher, true), GegenstromBerechnungen.HoleMaxBypassBreite(!tauscher.Bypass.OhneKlappe), WinpolyExceptionType.BypassbreiteZuKlein, WinpolyExceptionType.BypassZuBreit);
				// A bypass with a flap on a lying (Liegend) plate arrangement is accepted only
				// with the internal drive shaft position.
				if (!tauscher.Bypass.OhneKlappe && tauscher.Plattenanordnung == PlattentauscherTypen.Plattenanordnung.Liegend && tauscher.Bypass.Antriebsposition != BypassTypen.BypassAntriebsposition.InnenliegendeAntriebswelle)
					throw new WinpolyException(WinpolyExceptionType.BypassNichtMöglich);
				if (!suchen)
					tauscher.Bypass.Validieren();
			}

			// Example: a height type of 81 with a lying arrangement throws
			// PlattenanordnungUngültig, while 80 passes this check.
			if (tauscher.GegenstromTyp.HöhenTyp >= 81 && tauscher.Plattenanordnung == PlattentauscherTypen.Plattenanordnung.Liegend)
				throw new WinpolyException(WinpolyExceptionType.PlattenanordnungUngültig);

			// Flows must lie in 0 to 100000 inclusive. With a single error type, CheckRange uses
			// it for both bounds; for example, T11 = 95 and T11 = -60 both give
			// TemperaturEintrittFortluftZuGross.
			CheckRange(tauscher.Menge11, 0, 100000, WinpolyExceptionType.EintrittAbuluftUngültig);
			CheckRange(tauscher.Menge21, 0, 100000, WinpolyExceptionType.EintrittAussenluftUngültig);
			CheckRange(tauscher.T11, -50, 90, WinpolyExceptionType.TemperaturEintrittFortluftZuGross);
			CheckRange(tauscher.T21, -50, 90, WinpolyExceptionType.TemperaturEintrittAussenluftZuGross);
			CheckRange(tauscher.Phi11, 0, 100, WinpolyExceptionType.RelFeuchteUngültig);
			CheckRange(tauscher.Phi21, 0, 100, WinpolyExceptionType.RelFeuchteUngültig);
			// Width must lie in 100 to 2850 inclusive; 2851 gives BreiteUngültig.
			CheckRange(tauscher.Breite, 100, 2850, WinpolyExceptionType.BreiteUngültig);

			if (!suchen)
			{
				// Outside a search, the height type must be one that the series and block material
				// allow, which is the same list that GetPossiblePlateLengthTypes returns.
				List<int> mögichleHöhen = new List<int>(GegenstromUtilities.HoleMöglicheHöhenTypen(tauscher.GegenstromTyp.Baureihe, tauscher.Blockmaterial));
				if (!mögichleHöhen.Contains(tauscher.GegenstromTyp.HöhenTyp))
					throw new WinpolyException(WinpolyExceptionType.KantenlängeUngültig);
			}
		}

		/// <summary>
		/// Both bounds are inclusive. A value below min gives toSmallError, and a value above max
		/// gives toLargeError or, when that is null, toSmallError again. A NaN value passes, since
		/// both comparisons are false.
		/// </summary>
		private static void CheckRange(double checkValue, double min, double max, WinpolyExceptionType toSmallError, WinpolyExceptionType? toLargeError = null)
		{
			if (checkValue < min)
				throw new WinpolyException(toSmallError);
			if (checkValue > max)
				throw new WinpolyException(toLargeError != null ? toLargeError.Value : toSmallError);
		}
		#endregion
		#region Berechnung und XML-Erzeugung

		/// <summary>
		/// This second read of the price factors uses values held on the deserialized object rather
		/// than the raw root attributes.
		/// </summary>
		private static string CalculateInternal(Gegenstrom gegenstrom, SearchCriteria searchCriteria)
		{
			// Lesen der Preisfaktoren
			Welsatia.Rekuplus.AllgemeineParameter.PreisfaktorenEinlesenFürService(gegenstrom.PreisKundenID, gegenstrom.PreisDatenpfad);
			// Without criteria, a single unit is validated strictly and then calculated; with
			// criteria, the search path validates with the relaxed rules.
			if (searchCriteria == null)
			{
				try
				{
					Validieren(gegenstrom, false);
					GegenstromBerechnungen.BerechneTauscher(gegenstrom, true);
				}
				catch (Exception ex)
				{
					WinpolyException winpolyException = ex as WinpolyException;
					if (winpolyException != null)
						return PlateHeatExchangerHelper.GetErrorXml(winpolyException.Message, ErrorCode.CalculationError, winpolyException.ExceptionTypeAsInt32);
					else
						return PlateHeatExchangerHelper.GetErrorXml(ex.Message, ErrorCode.CalculationError, (int)WinpolyExceptionType.UnbehandelterFehler);
				}
				// Result XML is built only after validation and calculation have succeeded.
				return ErzeugeEinzelErgebnisXml(gegenstrom);
			}
			else
			{
				return ErzeugeSuchErgebnisXml(gegenstrom, searchCriteria);
			}
		}

		/// <summary>
		/// Validates with the relaxed rules, maps the search criteria onto SuchEinstellungen, runs
		/// the search and writes one result element per unit found under a
		/// PlateHeatExchangerResults root.
		/// </summary>
		private static string ErzeugeSuchErgebnisXml(Gegenstrom gegenstrom, SearchCriteria searchCriteria)
		{
			// Validation errors here are returned as error XML, as in the single-unit path.
			try
			{
				Validieren(gegenstrom, true);
			}
			catch (Exception ex)
			{
				WinpolyException winpolyException = ex as WinpolyException;
				if (winpolyException != null)
					return PlateHeatExchangerHelper.GetErrorXml(winpolyException.Message, ErrorCode.CalculationError, winpolyException.ExceptionTypeAsInt32);
				else
					return PlateHeatExchangerHelper.GetErrorXml(ex.Message, ErrorCode.CalculationError, (int)WinpolyExceptionType.UnbehandelterFehler);
			}

			SuchEinstellungen suchEinstellungen = new SuchEinstellungen();
			suchEinstellungen.Breite = gegenstrom.Breite;
			// No customer type is set for searches made through this service.
			suchEinstellungen.Kundentyp = null;
			suchEinstellungen.MaxDiagonale = searchCriteria.MaxExtent;
			suchEinstellungen.MaxDruckverlustEA = searchCriteria.MaxPressureLossExhaustAir;
			suchEinstellungen.MaxDruckverlustSA = searchCriteria.MaxPressureLossSupplyAir;
			suchEinstellungen.VonWirkungsgrad = searchCriteria.MinHeatRecoveryFigure;
			suchEinstellungen.BisWirkungsgrad = searchCriteria.MaxHeatRecoveryFigure;
			// WirkungsgradTrocken is the inverse of IsWetHeatRecoveryFigure: wet=true gives false,
			// wet=false gives true, and an unset value gives false.
			suchEinstellungen.WirkungsgradTrocken = (searchCriteria.IsWetHeatRecoveryFigure.HasValue) ? !searchCriteria.IsWetHeatRecoveryFigure.Value : false;

			List<Gegenstrom> resultList = null;
			try
			{
				resultList = GegenstromBerechnungen.BerechneMöglicheTauscher(gegenstrom, suchEinstellungen);
			}
			catch (Exception ex)
			{
				WinpolyException winpolyException = ex as WinpolyException;
				// SucheKeinTauscherGefunden is not treated as an error; resultList stays null and
				// the method returns an empty PlateHeatExchangerResults element. Any other failure
				// becomes error XML.
				if ((winpolyException == null) || (winpolyException.ExceptionTypeAsInt32 != (int)WinpolyExceptionType.SucheKeinTauscherGefunden))
				{
					if (winpolyException != null)
						return PlateHeatExchangerHelper.GetErrorXml(winpolyException.Message, ErrorCode.CalculationError, winpolyException.ExceptionTypeAsInt32);
					else
						return PlateHeatExchangerHelper.GetErrorXml(ex.Message, ErrorCode.CalculationError, (int)WinpolyExceptionType.UnbehandelterFehler);
				}
			}

			// Create the result as string
			XmlDocument outXmlDocument = new XmlDocument();
			// Root element for the search result; every unit found becomes one
			// PlateHeatExchangerResult child of it.
			XmlElement plateHeatExchangerResultsElement = outXmlDocument.CreateElement("PlateHeatExchangerResults"); ;
			outXmlDocument.AppendChild(plateHeatExchangerResultsElement);

			// resultList is null when the search found no exchanger, which leaves the root empty.
			if (resultList != null)
			{
				foreach (Gegenstrom casingPlateHeatExchanger in resultList)
				{
					// The returned string is ignored here; the call matters only because it
					// appends the child to the shared document.
					ErzeugePlateHeatExchangerResultElement(plateHeatExchangerResultsElement, casingPlateHeatExchanger);
				}
			}

			return outXmlDocument.OuterXml;
		}

		/// <summary>
		/// For a single unit, the PlateHeatExchangerResult element is the document root itself,
		/// while in a search it is nested under PlateHeatExchangerResults.
		/// </summary>
		private static string ErzeugeEinzelErgebnisXml(Gegenstrom tauscher)
		{
			// Create the result as string
			XmlDocument plateHeatExchangerResultXml = new XmlDocument();
			ErzeugePlateHeatExchangerResultElement(plateHeatExchangerResultXml, tauscher);

			return plateHeatExchangerResultXml.OuterXml;
		}

		private static string ErzeugePlateHeatExchangerResultElement(XmlNode parentElement, Gegenstrom tauscher)
		{
			// The parent is the document itself in the single-unit path or the results element in
			// the search path, and elements must be created through the owning document in both
			// cases.
			XmlDocument ownerDocument = (parentElement is XmlDocument) ? (XmlDocument)parentElement : parentElement.OwnerDocument;
			// Create "PlateHeatExchangerResult" element
			XmlElement plateHeatExchangerResultElement = ownerDocument.CreateElement("PlateHeatExchangerResult");
			parentElement.AppendChild(plateHeatExchangerResultElement);
			// Success results carry errorCode 0, written with the invariant culture like every
			// number below.
			plateHeatExchangerResultElement.SetAttribute("errorCode", 0.ToString(System.Globalization.CultureInfo.InvariantCulture));
			// warningCodes and noteCodes are written only when there is at least one message;
			// their ids can be turned into text with GetWarningText and GetNoteText.
			List<Meldung> warnings = GegenstromUtilities.HoleAktuelleWarnungen(null, tauscher, true);
			if (warnings != null && warnings.Count > 0)
			{
				List<int> warningCodes = UIUtilities.HoleMeldungsIds(warnings);
				string warningCodesString = Utilities.ConvertInt32ListToString(warningCodes);
				plateHeatExchangerResultElement.SetAttribute("warningCodes", warningCodesString);
			}

			List<Meldung> notes = GegenstromUtilities.HoleAktuelleHinweise(null, tauscher);
			if (notes != null && notes.Count > 0)
			{
				List<int> noteCodes = UIUtilities.HoleMeldungsIds(notes);
				string noteCodesString = Utilities.ConvertInt32ListToString(noteCodes);
				plateHeatExchangerResultElement.SetAttribute("noteCodes", noteCodesString);
			}

			XmlElement commonResultElement = UIUtilities.CreateChildElement(plateHeatExchangerResultElement, "CommonResults");
			commonResultElement.SetAttribute("energyEfficiencyInPercentage", tauscher.ErgebnisAussenluftLeistungsEffizienz.ToString(System.Globalization.CultureInfo.InvariantCulture));
			commonResultElement.SetAttribute("productType", tauscher.ProduktTyp);
			commonResultElement.SetAttribute("maxPressureDifference", tauscher.MaxDifferenzDruck.ToString(System.Globalization.CultureInfo.InvariantCulture));
			commonResultElement.SetAttribute("pressureDropIncreaseAbsolute", tauscher.DruckverlustErhöhungAbsolut.ToString(System.Globalization.CultureInfo.InvariantCulture));
			commonResultElement.SetAttribute("pressureDropIncreasePercentage", tauscher.DruckverlustErhöhungProzent.ToString(System.Globalization.CultureInfo.InvariantCulture));
			commonResultElement.SetAttribute("leakageEATR", tauscher.DichtigkeitEATR.ToString(System.Globalization.CultureInfo.InvariantCulture));
			commonResultElement.SetAttribute("leakageOACF", tauscher.DichtigkeitOACF.ToString(System.Globalization.CultureInfo.InvariantCulture));
			commonResultElement.SetAttribute("energyClass", tauscher.ErgebnisAussenluftHKlasse.ToString(System.Globalization.CultureInfo.InvariantCulture));
			commonResultElement.SetAttribute("erpThermalEfficiencyInPercentage", tauscher.ErgebnisAussenluftThermischeEffizienzErp2018.ToString(System.Globalization.CultureInfo.InvariantCulture));
			commonResultElement.SetAttribute("erp2018Qualified", tauscher.ErgebnisAussenluftIstErp2018Erfüllt.ToString(System.Globalization.CultureInfo.InvariantCulture));
			// Optional values are left out of the output rather than written as empty attributes
			// when they are null.
			if (tauscher.Einfriergrenze != null)
				commonResultElement.SetAttribute("startOfFreezing", tauscher.Einfriergrenze.Value.ToString(System.Globalization.CultureInfo.InvariantCulture));
			// Bypass values are written only when a bypass exists and both its pressure drop and
			// its velocity are set.
			if (tauscher.Bypass.MitBypass && (tauscher.BypassDruckverlust != null) && (tauscher.BypassGeschwindigkeit != null))
			{
				commonResultElement.SetAttribute("bypassPressureDropInPa", tauscher.BypassDruckverlust.Value.ToString(System.Globalization.CultureInfo.InvariantCulture));
				commonResultElement.SetAttribute("bypassFaceVelocityInMeterPerSecond", tauscher.BypassGeschwindigkeit.Value.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}
			// The stored values are fractions scaled to percent, so 0.78 becomes 78. Without
			// moisture transfer, dry and wet figures get separate attributes; with it, the dry
			// sensible figures appear under the combined names along with latent and humidity
			// figures.
			if (!tauscher.MitFeuchteÜbertragung)
			{
				commonResultElement.SetAttribute("totalEffectivenessDryInPercentage", (100 * tauscher.ErgebnisAussenluftSensibleEffektivitätTrocken).ToString(System.Globalization.CultureInfo.InvariantCulture));
				commonResultElement.SetAttribute("totalEffectivenessWetInPercentage", (100 * tauscher.ErgebnisAussenluftSensibleEffektivitätFeucht).ToString(System.Globalization.CultureInfo.InvariantCulture));
				commonResultElement.SetAttribute("heatRecoveryFigureDryInPercentage", (100 * tauscher.ErgebnisAussenluftRückwärmezahlTrocken).ToString(System.Globalization.CultureInfo.InvariantCulture));
				commonResultElement.SetAttribute("heatRecoveryFigureWetInPercentage", (100 * tauscher.ErgebnisAussenluftRückwärmezahlFeucht).ToString(System.Globalization.CultureInfo.InvariantCulture));
			}
			else
			{
				commonResultElement.SetAttribute("totalEffectivenessInPercentage", (100 * tauscher.ErgebnisAussenluftSensibleEffektivitätTrocken).ToString(System.Globalization.CultureInfo.InvariantCulture));
				commonResultElement.SetAttribute("latentEffectivenessInPercentage", (100 * tauscher.ErgebnisAussenluftLatenteEffektivität).ToString(System.Globalization.CultureInfo.InvariantCulture));
				commonResultElement.SetAttribute("heatRecoveryFigureInPercentage", (100 * tauscher.ErgebnisAussenluftRückwärmezahlTrocken).ToString(System.Globalization.CultureInfo.InvariantCulture));
				commonResultElement.SetAttribute("humidityEfficiencyInPercentage", (100 * tauscher.ErgebnisAussenluftRückfeuchtezahl).ToString(System.Globalization.CultureInfo.InvariantCulture));
			}
			// Power is written in both moisture modes: the dry power and the power with moisture.
			commonResultElement.SetAttribute("PowerDryInkW", tauscher.ErgebnisAussenluftLeistungTrocken.ToString(System.Globalization.CultureInfo.InvariantCulture));
			commonResultElement.SetAttribute("PowerWetInkW", tauscher.ErgebnisAussenluftLeistung.ToString(System.Globalization.CultureInfo.InvariantCulture));
			if (tauscher.Gewicht != null)
				commonResultElement.SetAttribute("weightInKg", tauscher.Gewicht.Value.ToString(System.Globalization.CultureInfo.InvariantCulture));
			if (tauscher.Preis != null)
				ServiceUtilities.SchreibePreis(commonResultElement, tauscher.Preis.Value, tauscher.Währung);

			// Create "Supply" element
			XmlElement supplyResultElement = UIUtilities.CreateChildElement(commonResultElement, "Supply");
			supplyResultElement.SetAttribute("pressureDropInPa", tauscher.ErgebnisAussenluftDruckverlust.ToString(System.Globalization.CultureInfo.InvariantCulture));
			supplyResultElement.SetAttribute("standardPressureDropInPa", tauscher.ErgebnisAussenluftStandardDruckverlust.ToString(System.Globalization.CultureInfo.InvariantCulture));
			supplyResultElement.SetAttribute("faceVelocityInMeterPerSecond", tauscher.ErgebnisAussenluftGeschwindigkeit.ToString(System.Globalization.CultureInfo.InvariantCulture));
			supplyResultElement.SetAttribute("condensateInLitresPerHour", tauscher.ErgebnisAussenluftKondensation.ToString(System.Globalization.CultureInfo.InvariantCulture));

			// Create "Exhaust" element
			XmlElement exhaustResultElement = UIUtilities.CreateChildElement(commonResultElement, "Exhaust");
			exhaustResultElement.SetAttribute("pressureDropInPa", tauscher.ErgebnisAbluftDruckverlust.ToString(System.Globalization.CultureInfo.InvariantCulture));
			exhaustResultElement.SetAttribute("standardPressureDropInPa", tauscher.ErgebnisAbluftStandardDruckverlust.ToString(System.Globalization.CultureInfo.InvariantCulture));
			exhaustResultElement.SetAttribute("faceVelocityInMeterPerSecond", tauscher.ErgebnisAbluftGeschwindigkeit.ToString(System.Globalization.CultureInfo.InvariantCulture));
			exhaustResultElement.SetAttribute("condensateInLitresPerHour", tauscher.ErgebnisAbluftKondensation.ToString(System.Globalization.CultureInfo.InvariantCulture));

			// Create "Dimensions" element
			XmlElement dimensionsElement = UIUtilities.CreateChildElement(plateHeatExchangerResultElement, "Dimensions");
			// Length uses AbmessungL when it is set and otherwise AbmessungA; height uses
			// AbmessungE when it is set and otherwise AbmessungH.
			dimensionsElement.SetAttribute("length", ((tauscher.AbmessungL != null) ? tauscher.AbmessungL.GetValueOrDefault() : tauscher.AbmessungA).ToString(System.Globalization.CultureInfo.InvariantCulture));
			dimensionsElement.SetAttribute("height", ((tauscher.AbmessungE != null) ? tauscher.AbmessungE.GetValueOrDefault() : tauscher.AbmessungH).ToString(System.Globalization.CultureInfo.InvariantCulture));
			dimensionsElement.SetAttribute("width", tauscher.Breite.ToString(System.Globalization.CultureInfo.InvariantCulture));
			// Exhaust and supply receive the same Plattenabstand value.
			dimensionsElement.SetAttribute("plateDistanceExhaust", tauscher.Plattenabstand.ToString(System.Globalization.CultureInfo.InvariantCulture));
			dimensionsElement.SetAttribute("plateDistanceSupply", tauscher.Plattenabstand.ToString(System.Globalization.CultureInfo.InvariantCulture));
			// Written as "True" when the unit is split into more than one part product, and
			// "False" otherwise.
			dimensionsElement.SetAttribute("widthDivided", (tauscher.AnzahlTeilProdukte > 1).ToString(System.Globalization.CultureInfo.InvariantCulture));
			if (tauscher.Bypass.MitBypass)
				dimensionsElement.SetAttribute("bypassLength", tauscher.BypassBreite.Value.ToString(System.Globalization.CultureInfo.InvariantCulture));

			// Inlet conditions per air side; relative humidity here echoes the input values Phi21
			// (supply) and Phi11 (exhaust).
			XmlElement inResultElement = UIUtilities.CreateChildElement(plateHeatExchangerResultElement, "InResults");
			// Create "Supply" element
			XmlElement inResultSupplyResultElement = UIUtilities.CreateChildElement(inResultElement, "Supply");
			inResultSupplyResultElement.SetAttribute("volumeFlowInCubicMetrePerHour", tauscher.EintrittAussenluftBetriebsvolumenstrom.ToString(System.Globalization.CultureInfo.InvariantCulture));
			inResultSupplyResultElement.SetAttribute("massFlowInKgPerSecond", tauscher.EintrittAussenluftMassenstrom.ToString(System.Globalization.CultureInfo.InvariantCulture));
			inResultSupplyResultElement.SetAttribute("densityInKgPerCubicDecimeter", tauscher.EintrittAussenluftDichte.ToString(System.Globalization.CultureInfo.InvariantCulture));
			inResultSupplyResultElement.SetAttribute("enthalpyInKJPerKg", tauscher.EintrittAussenluftEnthalpie.ToString(System.Globalization.CultureInfo.InvariantCulture));
			inResultSupplyResultElement.SetAttribute("absoluteHumidityInGrammPerKg", tauscher.EintrittAussenluftAbsoluteFeuchte.ToString(System.Globalization.CultureInfo.InvariantCulture));
			inResultSupplyResultElement.SetAttribute("relativeHumidityInPercentage", tauscher.Phi21.ToString(System.Globalization.CultureInfo.InvariantCulture));

			// Create "Exhaust" element
			XmlElement inResultExhaustResultElement = UIUtilities.CreateChildElement(inResultElement, "Exhaust");
			inResultExhaustResultElement.SetAttribute("volumeFlowInCubicMetrePerHour", tauscher.EintrittAbluftBetriebsvolumenstrom.ToString(System.Globalization.CultureInfo.InvariantCulture));
			inResultExhaustResultElement.SetAttribute("massFlowInKgPerSecond", tauscher.EintrittAbluftMassenstrom.ToString(System.Globalization.CultureInfo.InvariantCulture));
			inResultExhaustResultElement.SetAttribute("densityInKgPerCubicDecimeter", tauscher.EintrittAbluftDichte.ToString(System.Globalization.CultureInfo.InvariantCulture));
			inResultExhaustResultElement.SetAttribute("enthalpyInKJPerKg", tauscher.EintrittAbluftEnthalpie.ToString(System.Globalization.CultureInfo.InvariantCulture));
			inResultExhaustResultElement.SetAttribute("absoluteHumidityInGrammPerKg", tauscher.EintrittAbluftAbsoluteFeuchte.ToString(System.Globalization.CultureInfo.InvariantCulture));
			inResultExhaustResultElement.SetAttribute("relativeHumidityInPercentage", tauscher.Phi11.ToString(System.Globalization.CultureInfo.InvariantCulture));

			// Outlet conditions per air side; unlike the inlet section, these also include a
			// temperature.
			XmlElement outResultElement = UIUtilities.CreateChildElement(plateHeatExchangerResultElement, "OutResults");
			// Create "Supply" element
			XmlElement outResultSupplyResultElement = UIUtilities.CreateChildElement(outResultElement, "Supply");
			outResultSupplyResultElement.SetAttribute("volumeFlowInCubicMetrePerHour", tauscher.AustrittAussenluftVolumen.ToString(System.Globalization.CultureInfo.InvariantCulture));
			outResultSupplyResultElement.SetAttribute("massFlowInKgPerSecond", tauscher.AustrittAussenluftMassenstrom.ToString(System.Globalization.CultureInfo.InvariantCulture));
			outResultSupplyResultElement.SetAttribute("densityInKgPerCubicDecimeter", tauscher.AustrittAussenluftDichte.ToString(System.Globalization.CultureInfo.InvariantCulture));
			outResultSupplyResultElement.SetAttribute("enthalpyInKJPerKg", tauscher.AustrittAussenluftEnthalpie.ToString(System.Globalization.CultureInfo.InvariantCulture));
			outResultSupplyResultElement.SetAttribute("absoluteHumidityInGrammPerKg", tauscher.AustrittAussenluftAbsoluteFeuchte.ToString(System.Globalization.CultureInfo.InvariantCulture));
			outResultSupplyResultElement.SetAttribute("relativeHumidityInPercentage", tauscher.AustrittAussenluftRelativeFeuchte.ToString(System.Globalization.CultureInfo.InvariantCulture));
			outResultSupplyResultElement.SetAttribute("temperature", tauscher.AustrittAussenluftTemperatur.ToString(System.Globalization.CultureInfo.InvariantCulture));

			// Create "Exhaust" element
			XmlElement outResultExhaustResultElement = UIUtilities.CreateChildElement(outResultElement, "Exhaust");
			outResultExhaustResultElement.SetAttribute("volumeFlowInCubicMetrePerHour", tauscher.AustrittAbluftVolumen.ToString(System.Globalization.CultureInfo.InvariantCulture));
			outResultExhaustResultElement.SetAttribute("massFlowInKgPerSecond", tauscher.AustrittAbluftMassenstrom.ToString(System.Globalization.CultureInfo.InvariantCulture));
			outResultExhaustResultElement.SetAttribute("densityInKgPerCubicDecimeter", tauscher.AustrittAbluftDichte.ToString(System.Globalization.CultureInfo.InvariantCulture));
			outResultExhaustResultElement.SetAttribute("enthalpyInKJPerKg", tauscher.AustrittAbluftEnthalpie.ToString(System.Globalization.CultureInfo.InvariantCulture));
			outResultExhaustResultElement.SetAttribute("absoluteHumidityInGrammPerKg", tauscher.AustrittAbluftAbsoluteFeuchte.ToString(System.Globalization.CultureInfo.InvariantCulture));
			outResultExhaustResultElement.SetAttribute("relativeHumidityInPercentage", tauscher.AustrittAbluftRelativeFeuchte.ToString(System.Globalization.CultureInfo.InvariantCulture));
			outResultExhaustResultElement.SetAttribute("temperature", tauscher.AustrittAbluftTemperatur.ToString(System.Globalization.CultureInfo.InvariantCulture));

			// Returns the whole owner document, so in the search path this is the partial result
			// document, which the caller discards.
			return ownerDocument.OuterXml;
		}

		/// <summary>
		/// Reads the price factors from the customerID and dataPath root attributes; a missing
		/// attribute is passed on as null.
		/// </summary>
		private static void LadePreiseUndFeatures(XmlDocument document)
		{
			if (document == null)
				throw new ArgumentNullException("document");

			XmlElement rootElement = document.DocumentElement;
			string kundenId = XmlUtilities.GetAttributeAsString(rootElement, "customerID", null);
			string datenpfad = XmlUtilities.GetAttributeAsString(rootElement, "dataPath", null);
			Welsatia.Rekuplus.AllgemeineParameter.PreisfaktorenEinlesenFürService(kundenId, datenpfad);
		}

		/// <summary>
		/// CV and CK map to their own series, and every other type, RekPlus and CR included, maps
		/// to CR. The option queries call this before checking the construction type, so a
		/// non-counterflow type is mapped to CR and then rejected.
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

	#endregion
}
