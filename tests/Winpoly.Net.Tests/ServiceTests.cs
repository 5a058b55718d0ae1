/*
 * Runs the plate, counterflow and Accubloc services in process with requests built as XML strings,
 * parses each XML reply and checks root name, error codes and result attributes against ranges.
 * Anfrage builds a winter request with equal supply and exhaust flows. Lade and Wert parse the
 * reply and read numeric attributes. The construction constants supply the Construction element.
 * Tests cover single ratings, searches returning several results, pricing from a customer factor
 * file written to a temporary folder, type lists, error replies and message text lookups.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using CalvoNor.Net;
using Xunit;

namespace Winpoly.Net.Tests
{
	/// <summary>
	/// The COM-visible services called in process as a COM client calls them (XML in, XML out), on the
	/// shipped sample data. The client's culture is German: the XML carries invariant numbers.
	/// </summary>
	public class ServiceTests
	{
		public ServiceTests()
		{
			// xUnit builds a new instance of the class for each test, so every test runs with this
			// culture on its thread.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
		}

		/// <summary>A request of the plate service: winter case, equal flows (m³/h).</summary>
		static string Anfrage(string flowType, double flow, string type, string construction, string searchCriteria = "")
		{
			// Under de-DE a plain ToString would write 1500.5 as "1500,5"; invariant formatting
			// keeps the request readable as XML numbers.
			string f = flow.ToString(CultureInfo.InvariantCulture);
			// The type and construction strings are pasted in as raw attribute text, and
			// searchCriteria as raw XML before the closing tag; with the empty default the request
			// has no SearchCriteria element and asks for a single rating.
			return "<Request><Environment level=\"0\" pressureDifference=\"0\" flowType=\"" + flowType + "\" />"
				+ "<FlowParameters><Supply flow=\"" + f + "\" temperature=\"-5\" relativeHumidity=\"80\" />"
				+ "<Exhaust flow=\"" + f + "\" temperature=\"22\" relativeHumidity=\"40\" /></FlowParameters>"
				+ "<DeviceDescription><Type " + type + " /><Construction " + construction + " /></DeviceDescription>"
				+ searchCriteria + "</Request>";
		}

		/// <summary>
		/// Construction attributes for the plate series, used by the plate rating, search and error
		/// cases.
		/// </summary>
		const string PlattenKonstruktion = "blocMaterialType=\"Aluminium\" sealingType=\"PU\" casingType=\"Installation\" casingMaterial=\"SteelGalvanised\"";
		/// <summary>
		/// Construction attributes for the counterflow (CR) requests.
		/// </summary>
		const string GegenstromKonstruktion = "widthDivided=\"false\" blocMaterialType=\"Aluminium\" casingMaterial=\"Aluminium\"";

		/// <summary>
		/// LoadXml throws on text that is not well-formed XML, so a reply that is not XML fails the
		/// test here.
		/// </summary>
		static XmlElement Lade(string xml)
		{
			var document = new XmlDocument();
			document.LoadXml(xml);
			return document.DocumentElement;
		}

		/// <summary>
		/// A missing path gives null and fails the test on the cast or call. Reading with the
		/// current de-DE culture would take "63.2" as 632, because '.' is the group separator
		/// there.
		/// </summary>
		static double Wert(XmlElement element, string pfad, string attribut)
		{
			return double.Parse(((XmlElement)element.SelectSingleNode(pfad)).GetAttribute(attribut), CultureInfo.InvariantCulture);
		}

		[Fact]
		public void PlateRatingReturnsTheResultOfTheRequestedType()
		{
			// Every type attribute is given (edge 6, gap 20 on both sides, width 600), so the
			// service returns one result rather than a list.
			string xml = new PlateHeatExchangerService().Calculate(Anfrage("StdVolume", 2000,
				"constructionType=\"Default\" plateLengthType=\"6\" plateDistanceSupplyAirType=\"20\" plateDistanceExhaustAirType=\"20\" width=\"600\"", PlattenKonstruktion));

			XmlElement ergebnis = Lade(xml);
			Assert.Equal("PlateHeatExchangerResult", ergebnis.Name);
			Assert.Equal("0", ergebnis.GetAttribute("errorCode"));
			Assert.StartsWith("W2020.06", ((XmlElement)ergebnis.SelectSingleNode("CommonResults")).GetAttribute("productType"));
			// The sample constants of gap 20 / edge 6 give a dry heat recovery of about 63 % at 2000 m³/h.
			Assert.InRange(Wert(ergebnis, "CommonResults", "heatRecoveryFigureDryInPercentage"), 55, 70);
			// The plate test reads the pressure drop on the exhaust side, the counterflow test on
			// the supply side.
			Assert.InRange(Wert(ergebnis, "CommonResults/Exhaust", "pressureDropInPa"), 50, 200);
			// The warmed supply air must stay between its inlet of -5 and the exhaust inlet of 22.
			Assert.InRange(Wert(ergebnis, "OutResults/Supply", "temperature"), -5, 22);
			// The requested width of 600 comes back in Dimensions.
			Assert.Equal(600, Wert(ergebnis, "Dimensions", "width"));
		}

		[Fact]
		public void PlateRatingIsPricedWithTheFactorsOfTheCustomerInTheDataPath()
		{
			// The folder name is fixed, so every run uses and then removes the same folder under
			// the temp path.
			string datenPfad = Path.Combine(Path.GetTempPath(), "WinpolyServiceTests");
			Directory.CreateDirectory(datenPfad);
			try
			{
				// A customer's price factor file for the CA series: factor 1 on every "W..." type, prices in EUR.
				var faktoren = new KundenfaktorenDataTable { KundenID = "SAMPLE", Währung = "EUR", Datum = DateTime.Now, WährungsFaktor_EUR = 1, WährungsFaktor_CHF = 1 };
				faktoren.AddKundenfaktorenRow(1, "W", 1.0);
				// The file name starts with the customer id that the request later names in
				// customerID.
				KundenfaktorenDataTable.SerializeConfident(faktoren, Path.Combine(datenPfad, "SAMPLE_2024CA.Dat"));
				// The customer id and the data folder are added as attributes of the Request root.
				string anfrage = Anfrage("StdVolume", 2000, "constructionType=\"Default\" plateLengthType=\"6\" plateDistanceSupplyAirType=\"20\" plateDistanceExhaustAirType=\"20\" width=\"600\"", PlattenKonstruktion)
					.Replace("<Request>", "<Request customerID=\"SAMPLE\" dataPath=\"" + datenPfad + "\">");

				XmlElement ergebnis = Lade(new PlateHeatExchangerService().Calculate(anfrage));
				Assert.True(Wert(ergebnis, "CommonResults", "priceInEUR") > 0);
				// Without a customer's factors there is no price.
				ergebnis = Lade(new PlateHeatExchangerService().Calculate(anfrage.Replace("SAMPLE", "OTHER")));
				Assert.False(((XmlElement)ergebnis.SelectSingleNode("CommonResults")).HasAttribute("priceInEUR"));
			}
			finally
			{
				// Runs even when an assertion fails, removing the factor file and folder
				// recursively.
				Directory.Delete(datenPfad, true);
			}
		}

		[Fact]
		public void PlateSearchListsTheTypesWithinTheCriteria()
		{
			// The Type element leaves out edge and gap types and SearchCriteria is added, so the
			// service searches and returns a list.
			string xml = new PlateHeatExchangerService().Calculate(Anfrage("StdVolume", 2000, "constructionType=\"Default\" width=\"600\"", PlattenKonstruktion,
				"<SearchCriteria minHeatRecoveryFigureDryInPercentage=\"50\" maxHeatRecoveryFigureDryInPercentage=\"90\" maxPressureDropInPa=\"150\" />"));

			XmlElement ergebnisse = Lade(xml);
			// A search reply has the plural root, with one PlateHeatExchangerResult child per type
			// found.
			Assert.Equal("PlateHeatExchangerResults", ergebnisse.Name);
			var lösungen = ergebnisse.SelectNodes("PlateHeatExchangerResult").Cast<XmlElement>().ToList();
			Assert.True(lösungen.Count > 1);
			Assert.All(lösungen, l => Assert.EndsWith("-CA", ((XmlElement)l.SelectSingleNode("CommonResults")).GetAttribute("productType")));
			Assert.All(lösungen, l => Assert.InRange(Wert(l, "CommonResults", "heatRecoveryFigureDryInPercentage"), 50, 90));
			// Pressure drop may exceed the 150 Pa limit by up to 10 %, i.e. up to 165 Pa.
			Assert.All(lösungen, l => Assert.InRange(Wert(l, "CommonResults/Exhaust", "pressureDropInPa"), 0, 1.1 * 150));
		}

		[Fact]
		public void CounterflowRatingIsHandedToTheCounterCrossService()
		{
			// constructionType CR sends the request to the counterflow calculation; flow is 1500
			// m³/h as nominal volume.
			string xml = new PlateHeatExchangerService().Calculate(Anfrage("NominalVolume", 1500,
				"constructionType=\"CR\" plateLengthType=\"53\" plateDistanceSupplyAirType=\"24\" plateDistanceExhaustAirType=\"24\" width=\"600\"", GegenstromKonstruktion));

			XmlElement ergebnis = Lade(xml);
			Assert.Equal("0", ergebnis.GetAttribute("errorCode"));
			// The expected type contains the requested length 53, width 0600 and gap 24.
			Assert.Equal("CR-2-53-0600-24", ((XmlElement)ergebnis.SelectSingleNode("CommonResults")).GetAttribute("productType"));
			// Near the second measured point of the sample curve (dry efficiency 0.80, 201 Pa).
			Assert.InRange(Wert(ergebnis, "CommonResults", "heatRecoveryFigureDryInPercentage"), 78, 82);
			Assert.InRange(Wert(ergebnis, "CommonResults/Supply", "pressureDropInPa"), 150, 250);
			Assert.InRange(Wert(ergebnis, "OutResults/Supply", "temperature"), -5, 22);
		}

		[Fact]
		public void CounterflowSearchKeepsTheTypesWithinThePressureDrop()
		{
			// Search with no edge or gap given, dry recovery between 70 and 95 % and at most 250
			// Pa.
			string xml = new PlateHeatExchangerService().Calculate(Anfrage("NominalVolume", 1500, "constructionType=\"CR\" width=\"600\"", GegenstromKonstruktion,
				"<SearchCriteria minHeatRecoveryFigureDryInPercentage=\"70\" maxHeatRecoveryFigureDryInPercentage=\"95\" maxPressureDropInPa=\"250\" />"));

			XmlElement ergebnisse = Lade(xml);
			Assert.Equal("PlateHeatExchangerResults", ergebnisse.Name);
			var typen = ergebnisse.SelectNodes("PlateHeatExchangerResult/CommonResults").Cast<XmlElement>().Select(e => e.GetAttribute("productType")).ToList();
			// CR 17 lies past 250 Pa at this flow, CR 53 and CR 67 within it.
			Assert.Contains("CR-2-53-0600-24", typen);
			Assert.Contains("CR-2-67-0600-26", typen);
			Assert.DoesNotContain(typen, t => t.StartsWith("CR-2-17-"));
			// Unlike the plate search, no margin over the 250 Pa limit is allowed here.
			Assert.All(ergebnisse.SelectNodes("PlateHeatExchangerResult").Cast<XmlElement>(),
				l => Assert.InRange(Wert(l, "CommonResults/Supply", "pressureDropInPa"), 0, 250));
		}

		[Fact]
		public void AccublocRatingReadsItsRequestXml()
		{
			// The Accubloc request names type, width and height in Type, and the construction
			// attributes are its own.
			string xml = new AccublocService().CalculateXml("<Request><Environment level=\"0\" pressureDifference=\"0\" flowType=\"NominalVolume\" />"
				+ "<FlowParameters><Supply flow=\"4000\" temperature=\"-5\" relativeHumidity=\"80\" /><Exhaust flow=\"4000\" temperature=\"22\" relativeHumidity=\"40\" /></FlowParameters>"
				+ "<DeviceDescription><Type type=\"5C20\" width=\"1200\" height=\"1200\" />"
				+ "<Construction uponEachOtherLayouted=\"true\" storageMaterial=\"Aluminium\" ventilatorsLayout=\"LowPressureSideLowPressureSide\" /></DeviceDescription></Request>");

			XmlElement ergebnis = Lade(xml);
			Assert.Equal("AccublocResult", ergebnis.Name);
			Assert.Equal("0", ergebnis.GetAttribute("errorCode"));
			Assert.StartsWith("AC-", ((XmlElement)ergebnis.SelectSingleNode("CommonResults")).GetAttribute("productType"));
			Assert.InRange(Wert(ergebnis, "CommonResults", "heatRecoveryFigureDryInPercentage"), 75, 90);
			Assert.InRange(Wert(ergebnis, "CommonResults/Supply", "pressureDropInPa"), 40, 250);
			Assert.InRange(Wert(ergebnis, "OutResults/Supply", "temperature"), -5, 22);
		}

		[Fact]
		public void TypeListsGiveTheLengthsSpacingsAndDimensionsAClientChoosesFrom()
		{
			// The type list methods take enum values as ints and return semicolon-separated
			// strings.
			var service = new PlateHeatExchangerService();
			// CA aluminium, installation type (codes of BlocMaterialType, CasingType, ConstructionType).
			Assert.Contains("6", service.GetPossiblePlateLengthTypes((int)BlocMaterialType.Aluminium, (int)CasingType.Installation, (int)ConstructionType.Default).Split(';'));
			Assert.Contains("20", service.GetPossiblePlateDistanceTypes((int)BlocMaterialType.Aluminium, (int)ConstructionType.Default, 6).Split(';'));
			// Counterflow lists come from the counter-cross service.
			Assert.Equal("24;30", service.GetPossiblePlateDistanceTypes((int)BlocMaterialType.Aluminium, (int)ConstructionType.CR, 53));

			// One row per product and length: id, length, f (face height), height, width, 0, spacings.
			var zeilen = service.GetAllPossibleAircalcTypeDimensions().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
			// Tab-separated row; only this counterflow row is checked in full, the AN and VB rows
			// by prefix.
			Assert.Contains("CR\t53\t347\t533\t758\t0\t24;30", zeilen);
			Assert.Contains(zeilen, z => z.StartsWith("AN\t6\t"));
			Assert.Contains(zeilen, z => z.StartsWith("VB\t6\t"));
		}

		/// <summary>
		/// Each row gives the service, the input, the expected root, errorCode and the expected
		/// calculation error code; errorCode 1 comes with no calculation error code, 2 with one.
		/// </summary>
		[Theory]
		// Not XML at all: a parsing error.
		[InlineData("plate", "<Request", "PlateHeatExchangerResult", 1, null)]
		// A width outside 150..8000 mm.
		[InlineData("plate", "constructionType=\"Default\" plateLengthType=\"6\" plateDistanceSupplyAirType=\"20\" plateDistanceExhaustAirType=\"20\" width=\"9000\"", "PlateHeatExchangerResult", 2, WinpolyExceptionType.BreiteUngültig)]
		// An edge type the CA series does not offer.
		[InlineData("plate", "constructionType=\"Default\" plateLengthType=\"11\" plateDistanceSupplyAirType=\"20\" plateDistanceExhaustAirType=\"20\" width=\"600\"", "PlateHeatExchangerResult", 2, WinpolyExceptionType.KantenlängeUngültig)]
		// An edge type that the Softcool construction does not offer, though the AN series does.
		[InlineData("plate", "<Request><Environment level=\"0\" pressureDifference=\"0\" flowType=\"StdVolume\" /><FlowParameters><Supply flow=\"2000\" temperature=\"-5\" relativeHumidity=\"80\" />"
			+ "<Exhaust flow=\"2000\" temperature=\"22\" relativeHumidity=\"40\" /></FlowParameters><DeviceDescription><Type constructionType=\"Softcool_PHE\" plateLengthType=\"6\" "
			+ "plateDistanceSupplyAirType=\"20\" plateDistanceExhaustAirType=\"20\" width=\"600\" /><Construction blocMaterialType=\"AluminiumHydrophil\" sealingType=\"PU\" "
			+ "casingType=\"Installation\" casingMaterial=\"SteelCoated\" /></DeviceDescription></Request>", "PlateHeatExchangerResult", 2, WinpolyExceptionType.KantenlängeUngültig)]
		// A hole pattern on an installation casing.
		[InlineData("plate", "<Request><Environment level=\"0\" pressureDifference=\"0\" flowType=\"StdVolume\" /><FlowParameters><Supply flow=\"2000\" temperature=\"-5\" relativeHumidity=\"80\" />"
			+ "<Exhaust flow=\"2000\" temperature=\"22\" relativeHumidity=\"40\" /></FlowParameters><DeviceDescription><Type constructionType=\"Default\" plateLengthType=\"6\" "
			+ "plateDistanceSupplyAirType=\"20\" plateDistanceExhaustAirType=\"20\" width=\"600\" /><Construction " + PlattenKonstruktion + " holePatternType=\"1\" /></DeviceDescription></Request>",
			"PlateHeatExchangerResult", 2, WinpolyExceptionType.LochbildNichtMöglich)]
		// A counterflow height/spacing without data.
		[InlineData("counterflow", "constructionType=\"CR\" plateLengthType=\"53\" plateDistanceSupplyAirType=\"26\" plateDistanceExhaustAirType=\"26\" width=\"600\"", "PlateHeatExchangerResult", 2, WinpolyExceptionType.PlattenabstandUngültig)]
		// An Accubloc lower than 900 mm (the Accubloc service's own error result).
		[InlineData("accubloc", "500", "AccublocResult", 2, WinpolyExceptionType.HöheUngültig)]
		public void RejectedInputsGiveTheErrorXml(string dienst, string eingabe, string wurzel, int errorCode, WinpolyExceptionType? fehler)
		{
			string xml;
			// For Accubloc the input is a number, parsed and passed positionally as the argument
			// after 1013.25, with width 1200.
			if (dienst == "accubloc")
			{
				xml = new AccublocService().Calculate(null, null, FlowType.NominalVolume, 4000, -5, 80, 4000, 22, 40, 1013.25, double.Parse(eingabe, CultureInfo.InvariantCulture), 1200,
					"5C20", true, VentilatorsLayoutType.LowPressureSideLowPressureSide, StorageMaterialType.Aluminium, 0);
			}
			else
			{
				// Input beginning with '<' goes in unchanged (the unclosed "<Request" and the full
				// requests); anything else is wrapped by Anfrage, with StdVolume and the plate
				// construction for "plate" and NominalVolume and the counterflow construction
				// otherwise, both at 2000 m³/h.
				xml = new PlateHeatExchangerService().Calculate(eingabe.StartsWith("<") ? eingabe
					: Anfrage(dienst == "plate" ? "StdVolume" : "NominalVolume", 2000, eingabe, dienst == "plate" ? PlattenKonstruktion : GegenstromKonstruktion));
			}

			XmlElement ergebnis = Lade(xml);
			Assert.Equal(wurzel, ergebnis.Name);
			Assert.Equal(errorCode.ToString(CultureInfo.InvariantCulture), ergebnis.GetAttribute("errorCode"));
			// GetAttribute returns an empty string for an absent attribute, so the parse error
			// case expects no calculationErrorCode at all.
			Assert.Equal(fehler.HasValue ? ((int)fehler.Value).ToString(CultureInfo.InvariantCulture) : "", ergebnis.GetAttribute("calculationErrorCode"));
			// Every error reply must carry a message text.
			Assert.NotEmpty(ergebnis.GetAttribute("message"));
		}

		[Fact]
		public void WarningAndNoteTextsAreLookedUpByTheirId()
		{
			var platten = new PlateHeatExchangerService();
			Assert.Equal("Please be aware of freezing risk.", platten.GetWarningText((int)PlattentauscherUtilities.WarnungTyp.EinfrierGefahr));
			Assert.Equal("Condensation!", platten.GetNoteText((int)PlattentauscherUtilities.WarnungTyp.Kondensation));
			// Counterflow ids are answered by the counter-cross service.
			Assert.Equal("Pressure drop exceeds 400 Pa!", platten.GetWarningText((int)Gegenstrom.MeldungsId.DruckverlustGrösser400Pa));
			Assert.Equal("Condensation!", platten.GetNoteText((int)Gegenstrom.MeldungsId.Kondensation));
			// A note id has no warning text; an unknown id has none at all.
			Assert.Null(platten.GetWarningText((int)PlattentauscherUtilities.WarnungTyp.Kondensation));
			Assert.Null(platten.GetNoteText(999));

			var accubloc = new AccublocService();
			// The Accubloc service has its own message ids and texts.
			Assert.Equal("Please be aware of freezing risk.", accubloc.GetWarningText((int)AccublocUtilities.MeldungsId.EinfrierGefahr));
			Assert.StartsWith("High pressure drop", accubloc.GetNoteText((int)AccublocUtilities.MeldungsId.DruckverlustHinweis));
			Assert.Null(accubloc.GetNoteText(999));
		}
	}
}
