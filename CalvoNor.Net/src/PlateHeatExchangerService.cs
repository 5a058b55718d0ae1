/*
 * Exposes plate heat exchanger design to COM clients: the public Calculate takes an XML request
 * and returns either result XML or error XML. It reads the environment, airflows, construction and
 * optional search criteria. Counter-cross construction types go whole to
 * CounterCrossHeatExchangerService. All other types fill one HE, which Validieren checks before
 * either a single design or a search over types runs, and ErzeugePlateHeatExchangerResultElement
 * turns each resulting HE into a PlateHeatExchangerResult element. The length and distance lookups
 * and the warning and note texts serve the client and Validieren alike, while the internal
 * OutputAllTypes group prints size tables as tab-separated text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using static CalvoNor.Net.AllgemeineTypen;
using static CalvoNor.Net.PlattentauscherTypen;

namespace CalvoNor.Net
{
    /// <summary>
    /// Clients find this class by its fixed Guid and ProgId, so changing either breaks callers that
    /// registered it. AutoDual publishes the public methods in a dual interface whose layout
    /// follows their order, so adding or reordering public members changes what early-bound clients
    /// see.
    /// </summary>
    [Guid("C436F0E0-5FC4-47F7-80DB-C0B77068695E")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ProgId("Evbeto.WinPoly.Net.PlateHeatExchangerService")]
    public class PlateHeatExchangerService
    {
        #region Hauptfunktionen

        /// <summary>
        /// Never throws to the COM caller: a parse failure and every exception inside become error
        /// XML built by PlateHeatExchangerHelper.GetErrorXml. When tracing is enabled, the finally
        /// block records the raw request and the value of outXml.
        /// </summary>
        [ComVisible(true)]
        public string Calculate(string inParametersXml)
        {
            XmlDocument inDocument = new XmlDocument();
            // Stays "Error" unless a branch assigns it. The WinpolyException catch returns without
            // assigning it, so in that case the trace in the finally block receives this initial
            // value.
            string outXml = "Error";
            try
            {
                // A separate try, so a malformed document is reported as XmlParsingError with the
                // parser's own message before any element is looked up.
                try
                {
                    inDocument.LoadXml(inParametersXml);
                }
                catch (Exception ex)
                {
                    outXml = PlateHeatExchangerHelper.GetErrorXml(ex.Message, ErrorCode.XmlParsingError);
                    return outXml;
                }

                // Elements read with false are used without a null check. SearchCriteria and
                // Bypass are read with true and are tested for null before use.
                XmlElement deviceDescriptionElement = XmlUtilities.GetFirstElement(inDocument.DocumentElement, "DeviceDescription", false);
                XmlElement typeElement = XmlUtilities.GetFirstElement(deviceDescriptionElement, "Type", false);

                // A missing constructionType defaults to KonstruktionsTyp.CA. This value decides
                // the counter-cross branch below and, later, the series, the subtype and whether
                // the product counts as SC.
                PlattentauscherTypen.KonstruktionsTyp konstruktionsTyp = XmlUtilities.GetAttributeAsEnum<PlattentauscherTypen.KonstruktionsTyp>(typeElement, "constructionType", PlattentauscherTypen.KonstruktionsTyp.CA);

                // Ermittlung des Suchkriterium bzw. der Suchkriterien
                XmlElement searchCriteriaElement = XmlUtilities.GetFirstElement(inDocument.DocumentElement, "SearchCriteria", true);
                SearchCriteria searchCriteria = null;

                // Without this element searchCriteria stays null, and the private Calculate then
                // runs a single design for the given type instead of a search.
                if (searchCriteriaElement != null)
                {
                    double? minHeatRecoveryFigure;
                    double? maxHeatRecoveryFigure;
                    bool? isWetHeatRecoveryFigure = null;

                    // Three attribute pairs are tried in turn, each falling through when its
                    // minimum reads 0. The plain pair leaves isWetHeatRecoveryFigure null, the Wet
                    // pair sets it true, and the Dry pair sets it false. Example: only
                    // minHeatRecoveryFigureWetInPercentage="65" gives min 65, max 65 and wet true.
                    // A minimum written as 0 counts as absent.
                    minHeatRecoveryFigure = XmlUtilities.GetAttributeAsDouble(searchCriteriaElement, "minHeatRecoveryFigureInPercentage", 0);
                    if (minHeatRecoveryFigure == 0)
                    {
                        minHeatRecoveryFigure = XmlUtilities.GetAttributeAsDouble(searchCriteriaElement, "minHeatRecoveryFigureWetInPercentage", 0);
                        isWetHeatRecoveryFigure = true;

                        if (minHeatRecoveryFigure == 0)
                        {
                            minHeatRecoveryFigure = XmlUtilities.GetAttributeAsDouble(searchCriteriaElement, "minHeatRecoveryFigureDryInPercentage", 0);
                            maxHeatRecoveryFigure = XmlUtilities.GetAttributeAsDouble(searchCriteriaElement, "maxHeatRecoveryFigureDryInPercentage", 0);
                            isWetHeatRecoveryFigure = false;
                        }
                        else
                        {
                            // The wet and the plain maximum both default to the minimum just read,
                            // so omitting the maximum narrows the accepted range to that one
                            // value.
                            maxHeatRecoveryFigure = XmlUtilities.GetAttributeAsDouble(searchCriteriaElement, "maxHeatRecoveryFigureWetInPercentage", minHeatRecoveryFigure.Value);
                        }
                    }
                    else
                    {
                        maxHeatRecoveryFigure = XmlUtilities.GetAttributeAsDouble(searchCriteriaElement, "maxHeatRecoveryFigureInPercentage", minHeatRecoveryFigure.Value);
                    }

                    // A single maxPressureDropInPa applies to both airstreams. Only when it reads
                    // 0 are the separate supply and exhaust limits read, each defaulting to 0.
                    double? maxPressureLoss = XmlUtilities.GetAttributeAsDouble(searchCriteriaElement, "maxPressureDropInPa", 0);
                    double? maxPressureLossExhaustAir;
                    double? maxPressureLossSupplyAir;
                    if (maxPressureLoss != 0)
                    {
                        maxPressureLossExhaustAir = maxPressureLoss;
                        maxPressureLossSupplyAir = maxPressureLoss;
                    }
                    else
                    {
                        maxPressureLossSupplyAir = XmlUtilities.GetAttributeAsDouble(searchCriteriaElement, "maxPressureDropInPaSupplyAir", 0);
                        maxPressureLossExhaustAir = XmlUtilities.GetAttributeAsDouble(searchCriteriaElement, "maxPressureDropInPaExhaustAir", 0);
                    }
                    
                    // A maxExtent of 0, whether written or defaulted, is passed on as null, so
                    // ErzeugeSuchErgebnisXml sets no diagonal limit.
                    double? maxDiagonal = XmlUtilities.GetAttributeAsDouble(searchCriteriaElement, "maxExtent", 0);
                    bool isErp2018Required = XmlUtilities.GetAttributeAsBoolean(searchCriteriaElement, "isErp2018Required", false);

                    searchCriteria = new SearchCriteria(minHeatRecoveryFigure.Value, maxHeatRecoveryFigure.Value, isWetHeatRecoveryFigure,
                    maxDiagonal == 0 ? null : maxDiagonal, maxPressureLossSupplyAir.Value, maxPressureLossExhaustAir.Value, isErp2018Required);
                }

                // Gegenstrom oder Kreuzgegenstrom-Suche
                if (CounterCrossHeatExchangerService.IsCounterCrossHeatExchanger((ConstructionType)konstruktionsTyp))
                {
                    // Counter-cross types receive the whole parsed document and the search
                    // criteria read above. None of the attributes below are read for them.
                    outXml = CounterCrossHeatExchangerService.Calculate(inDocument, searchCriteria, Program.GetStartupEnvironmentMode());
                    return outXml;
                }                

                // Einzelauslegung bzw. Suche über den Raster
                string customerId = XmlUtilities.GetAttributeAsString(inDocument.DocumentElement, "customerID", null);
                // customerId and dataPath default to null and are handed to
                // AllgemeineParameter.PreisfaktorenEinlesenFürService in the private Calculate.
                string dataPath = XmlUtilities.GetAttributeAsString(inDocument.DocumentElement, "dataPath", null);

                XmlElement environmentElement = XmlUtilities.GetFirstElement(inDocument.DocumentElement, "Environment", false);
                double pressureEnvironment;
                // A level attribute, when present, takes precedence over pressure: a new HX built
                // from the level supplies P0. Otherwise the pressure attribute is read, with a
                // default of 0.
                if (environmentElement.HasAttribute("level"))
                {
                    double level = XmlUtilities.GetAttributeAsDouble(environmentElement, "level", 0);
                    HX hx = new HX(level);
                    pressureEnvironment = hx.P0;
                }
                else
                {
                    pressureEnvironment = XmlUtilities.GetAttributeAsDouble(environmentElement, "pressure", 0);
                }

                // Defaults to 0 and ends up in tauscher.DifferenzDruck.
                double pressureDifference = XmlUtilities.GetAttributeAsDouble(environmentElement, "pressureDifference", 0);

                AllgemeineTypen.VolumenstromTyp calculationMethod;
                // flowType, when present, is mapped by AllgemeineTypen.HoleStromTypVonFlowType and
                // takes precedence over calculationMethod, which is read without a default.
                if (environmentElement.HasAttribute("flowType"))
                {
                    calculationMethod = AllgemeineTypen.HoleStromTypVonFlowType(environmentElement.GetAttribute("flowType"));
                }
                else
                {
                    calculationMethod = XmlUtilities.GetAttributeAsEnum<AllgemeineTypen.VolumenstromTyp>(environmentElement, "calculationMethod");
                }


                XmlElement flowParametersElement = XmlUtilities.GetFirstElement(inDocument.DocumentElement, "FlowParameters", false);
                XmlElement supplyElement = XmlUtilities.GetFirstElement(flowParametersElement, "Supply", false);
                // Flow, temperature and relative humidity are read without defaults. Validieren
                // later holds flows to 0 to 100000 and inlet temperatures to -273 to 100.
                double supplyFlow = XmlUtilities.GetAttributeAsDouble(supplyElement, "flow");
                double supplyTemperature = XmlUtilities.GetAttributeAsDouble(supplyElement, "temperature");
                double supplyRelativeHumidity = XmlUtilities.GetAttributeAsDouble(supplyElement, "relativeHumidity");

                XmlElement exhaustElement = XmlUtilities.GetFirstElement(flowParametersElement, "Exhaust", false);
                double exhaustFlow = XmlUtilities.GetAttributeAsDouble(exhaustElement, "flow");
                double exhaustTemperature = XmlUtilities.GetAttributeAsDouble(exhaustElement, "temperature");
                double exhaustRelativeHumidity = XmlUtilities.GetAttributeAsDouble(exhaustElement, "relativeHumidity");


                XmlElement constructionElement = XmlUtilities.GetFirstElement(deviceDescriptionElement, "Construction", false);
                PlattentauscherTypen.Blockmaterial blocMaterialType = XmlUtilities.GetAttributeAsEnum<PlattentauscherTypen.Blockmaterial>(constructionElement, "blocMaterialType");
                PlattentauscherTypen.Dichtstoff sealingType = XmlUtilities.GetAttributeAsEnum<PlattentauscherTypen.Dichtstoff>(constructionElement, "sealingType");
                // additionallyTightened defaults to true for plastic blocks and both SC
                // construction types. Validieren requires ZusätzlichAbgedichtet for exactly these
                // cases, so leaving the attribute out passes that rule.
                bool additionallyTightened = XmlUtilities.GetAttributeAsBoolean(constructionElement, "additionallyTightened", (PlattentauscherTypen.IstKunststoffBlock(blocMaterialType) || IstSoftcoolProdukt(konstruktionsTyp)));
                // When omitted, casing type, hole pattern and plate layout default to Einbautyp,
                // Ohne and Stehend. These values pass Validieren's hole-pattern and layout rules.
                PlattentauscherTypen.Gehäusetyp casingType = XmlUtilities.GetAttributeAsEnum<PlattentauscherTypen.Gehäusetyp>(constructionElement, "casingType", PlattentauscherTypen.Gehäusetyp.Einbautyp);
                PlattentauscherTypen.LochbildTyp lochbild = XmlUtilities.GetAttributeAsEnum<PlattentauscherTypen.LochbildTyp>(constructionElement, "holePatternType", PlattentauscherTypen.LochbildTyp.Ohne);
                PlattentauscherTypen.Gehäusematerial casingMaterial = XmlUtilities.GetAttributeAsEnum<PlattentauscherTypen.Gehäusematerial>(constructionElement, "casingMaterial");
                PlattentauscherTypen.Plattenanordnung platesLayoutType = XmlUtilities.GetAttributeAsEnum<PlattentauscherTypen.Plattenanordnung>(constructionElement, "platesLayoutType", PlattentauscherTypen.Plattenanordnung.Stehend);
                Boolean inSeries = XmlUtilities.GetAttributeAsBoolean(constructionElement, "inSeries", false);

                Boolean widthDivided = false;
                // Both spellings of the width-division attribute are accepted. When both are
                // present, the widthDevided one is used.
                if (constructionElement.HasAttribute("widthDevided"))
                {
                    widthDivided = XmlUtilities.GetAttributeAsBoolean(constructionElement, "widthDevided", false);
                }
                else
                {
                    widthDivided = XmlUtilities.GetAttributeAsBoolean(constructionElement, "widthDivided", false);
                }

                // Bypass
                XmlElement bypassElement = XmlUtilities.GetFirstElement(deviceDescriptionElement, "Bypass", true);
                // Starts from a description without a bypass, built for this casing, block
                // material and product kind. When a Bypass element exists, Deserialize receives
                // this object together with the element; otherwise the description is used as it
                // is.
                BypassBeschreibung bypass = HE.ErzeugeBypassBeschreibungOhneBypass(casingType, blocMaterialType, IstSoftcoolProdukt(konstruktionsTyp)); // Fallback: kein Bypass
                if (bypassElement != null)
                {
                    BypassBeschreibungSerializer.Deserialize(bypassElement, bypass);
                }

                // Size selectors default to 0. In single mode Validieren checks them against the
                // allowed lengths and distances. In search mode the type string built from them is
                // cleared before the search.
                int plateLengthType = XmlUtilities.GetAttributeAsInt32(typeElement, "plateLengthType", 0);
                int plateDistanceSupplyAirType = XmlUtilities.GetAttributeAsInt32(typeElement, "plateDistanceSupplyAirType", 0);
                int plateDistanceExhaustAirType = XmlUtilities.GetAttributeAsInt32(typeElement, "plateDistanceExhaustAirType", 0);
                // Width has no default, and Validieren requires it to lie between 150 and 8000.
                int width = XmlUtilities.GetAttributeAsInt32(typeElement, "width");

                // Program.GetStartupEnvironmentMode() supplies the mode. In AHRI mode, the private
                // Calculate rejects every unit that is not IstVapoblocProdukt.
                outXml = Calculate(customerId, dataPath, supplyFlow, supplyTemperature, supplyRelativeHumidity, exhaustFlow,
                    exhaustTemperature, exhaustRelativeHumidity, pressureEnvironment, calculationMethod, pressureDifference,
                    blocMaterialType, sealingType, additionallyTightened, casingType, casingMaterial, lochbild, platesLayoutType, inSeries, widthDivided, bypass, plateLengthType, plateDistanceSupplyAirType, 
                    plateDistanceExhaustAirType, width, konstruktionsTyp, searchCriteria, Program.GetStartupEnvironmentMode());
                return outXml;
            }
            catch (Exception ex)
            {
                // Calculation errors keep their numeric exception type in the error XML. Any other
                // exception, ArgumentException included, is reported as XmlParsingError with its
                // message.
                WinpolyException wex = ex as WinpolyException;
                if (wex != null)
                {
                    return PlateHeatExchangerHelper.GetErrorXml(wex.Message, ErrorCode.CalculationError, wex.ExceptionTypeAsInt32);
                }
                if (ex is ArgumentException argumentException)
                {
                    outXml = PlateHeatExchangerHelper.GetErrorXml(argumentException.Message, ErrorCode.XmlParsingError);
                    return outXml;
                }
                outXml = PlateHeatExchangerHelper.GetErrorXml(ex.Message, ErrorCode.XmlParsingError);
                return outXml;
            }
            finally
            {
                // Runs for every exit path, including a failed parse, so the trace always holds
                // the raw request text.
                if (PlateHeatExchangerTraceSupport.IsEnabled)
                {
                    PlateHeatExchangerTraceSupport.Trace(inParametersXml, outXml);
                }
            }
        }

        #endregion

        #region Schnittstellenfunktionen

        // untypisiert wegen COM-Interop
        [ComVisible(true)]
        public string GetPossiblePlateLengthTypes(int blocMaterialType, int casingType, int constructionType)
        {
            // The same integer is cast to ConstructionType for this branch test and to
            // KonstruktionsTyp below, so both enums are read with the same numeric values. The
            // result is the text from Utilities.ConvertInt32ListToString, which GetListFromString
            // splits on ';'.
            if (CounterCrossHeatExchangerService.IsCounterCrossHeatExchanger((ConstructionType)constructionType))
            {
                return CounterCrossHeatExchangerService.GetPossiblePlateLengthTypes(blocMaterialType, casingType, (ConstructionType)constructionType);
            }
            else
            {
                PlattentauscherTypen.Blockmaterial blockMaterial = (PlattentauscherTypen.Blockmaterial)blocMaterialType;
                PlattentauscherTypen.Gehäusetyp gehäuseTyp = (PlattentauscherTypen.Gehäusetyp)casingType;
                PlattentauscherTypen.Baureihe baureihe = HoleBaureiheVonConstructionType((PlattentauscherTypen.KonstruktionsTyp)constructionType);
                // The subtype comes first from the block material, since a block for which
                // IstVapoblocBlock holds overrides the construction type. The series comes from
                // the construction type, so both SC types query the AN series.
                List<int> possiblePolySizesInclFlagesSizes = PlattentauscherUtilities.HoleKanten(HoleUntertypVonBlockMaterialUndConstructionType(blockMaterial, (PlattentauscherTypen.KonstruktionsTyp)constructionType), blockMaterial, gehäuseTyp, baureihe);
                return Utilities.ConvertInt32ListToString(possiblePolySizesInclFlagesSizes);
            }
        }

        // untypisiert wegen COM-Interop
        [ComVisible(true)]
        public string GetPossiblePlateDistanceTypes(int blocMaterialType, int constructionType, int plateLengthType)
        {
            // Dispatches the same way as GetPossiblePlateLengthTypes. plateLengthType narrows the
            // result to the distances offered for that length.
            if (CounterCrossHeatExchangerService.IsCounterCrossHeatExchanger((ConstructionType)constructionType))
            {
                return CounterCrossHeatExchangerService.GetPossiblePlateDistanceTypes(blocMaterialType, plateLengthType, (ConstructionType)constructionType);
            }
            else
            {
                PlattentauscherTypen.Blockmaterial blockMaterial = (PlattentauscherTypen.Blockmaterial)blocMaterialType;
                PlattentauscherTypen.Baureihe baureihe = HoleBaureiheVonConstructionType((PlattentauscherTypen.KonstruktionsTyp)constructionType);
                List<int> possiblePlateDistancesInclFlagesSizes = PlattentauscherUtilities.HoleAbstände(HoleUntertypVonBlockMaterialUndConstructionType(blockMaterial, (PlattentauscherTypen.KonstruktionsTyp)constructionType), blockMaterial, baureihe, plateLengthType);
                return Utilities.ConvertInt32ListToString(possiblePlateDistancesInclFlagesSizes);
            }
        }

        // untypisiert wegen COM-Interop
        [ComVisible(true)]
        public string GetAllPossibleAircalcTypeDimensions()
        {
            // Forces AllgemeineParameter.StandardBenutzerErzwingen while the table is built and
            // resets it in finally, so an exception does not leave the flag set. The flag is
            // static, so code running at the same time sees it too. Rows are written in export
            // layout without headers. AN and VB replace the enum names as row labels in the first
            // two calls.
            AllgemeineParameter.StandardBenutzerErzwingen = true;
            try
            {
                StringBuilder sb = new StringBuilder();
                // AN is limited to AluminiumEpoxy and the default construction to PolymerAlu. CR,
                // CV and CK accept every material that yields plate lengths.
                OutputAllTypes(sb, ConstructionType.AN, CasingType.Installation, new List<BlocMaterialType> { BlocMaterialType.AluminiumEpoxy }, "AN", true);
                OutputAllTypes(sb, ConstructionType.Default, CasingType.Installation, new List<BlocMaterialType> { BlocMaterialType.PolymerAlu }, "VB", true);
                OutputAllTypes(sb, ConstructionType.CR, CasingType.Installation, null, null, true);
                OutputAllTypes(sb, ConstructionType.CV, CasingType.Installation, null, null, true);
                OutputAllTypes(sb, ConstructionType.CK, CasingType.Installation, null, null, true);

                return sb.ToString();
            }
            finally
            {
                AllgemeineParameter.StandardBenutzerErzwingen = false;
            }
        }

        /// <summary>
        /// All three outputs start at 0 and stay 0 for any combination no branch handles.
        /// Counter-cross types delegate completely. A PolymerAlu block in series CA yields only f.
        /// Other plastic CA blocks yield height and width but not f. Series AN yields only f.
        /// </summary>
        private static void GetDimensions(int blocMaterialType, int constructionType, int plateLengthType, out double width, out double height, out double f)
        {
            width = 0;
            height = 0;
            f = 0;
            if (CounterCrossHeatExchangerService.IsCounterCrossHeatExchanger((ConstructionType)constructionType))
            {
                CounterCrossHeatExchangerService.GetDimensions(blocMaterialType, plateLengthType, (ConstructionType)constructionType, out width, out height, out f);
                return;
            }
            PlattentauscherTypen.Blockmaterial blocMaterial = (PlattentauscherTypen.Blockmaterial)blocMaterialType;
            PlattentauscherTypen.Baureihe baureihe = HoleBaureiheVonConstructionType((PlattentauscherTypen.KonstruktionsTyp)constructionType);
            if (blocMaterial == Blockmaterial.PolymerAlu && baureihe == Baureihe.CA)
            {
                f = VapoblocTypen.HoleKantenlängeInMillimeter(plateLengthType);
            }
            else if (baureihe == Baureihe.CA && PlattentauscherTypen.IstKunststoffBlock(blocMaterial))
            {
                double w;
                // The out order here is height, then width; the third value is discarded.
                Kunststofftypen.HoleAbmessungen(plateLengthType, out height, out width, out w);
            }
            else if (baureihe == Baureihe.AN)
            {
                double h;
                double c;
                // Only f is kept. The lookup always uses aluminium casing, and h and c are
                // discarded.
                PlattentauscherBerechnungen.HoleBasisAbmessungenVonMetallischenTauschern(blocMaterial, PlattentauscherTypen.Gehäusematerial.Aluminium, plateLengthType, out f, out h, out c);
            }
        }

        // nur für Integrationstest sichtbar
        internal static string OutputAllTypes(bool onlyInstallation)
        {
            // Builds the complete readable table, with a header and a block of rows for each
            // construction and casing pair. When onlyInstallation is true, the section titles and
            // the flange block are left out.
            StringBuilder sb = new StringBuilder();
            sb.AppendLine();
            if (!onlyInstallation)
            {
                sb.AppendLine("Installation types *************************************************************************");
            }
            sb.AppendLine();
            // The default construction is listed three times with disjoint material filters and
            // labels VB, PP and CA, so each material group gets its own header and row label.
            OutputAllTypes(sb, ConstructionType.Default, CasingType.Installation, new List<BlocMaterialType> { BlocMaterialType.PolymerAlu }, "VB");
            OutputAllTypes(sb, ConstructionType.Default, CasingType.Installation, new List<BlocMaterialType> { BlocMaterialType.PP }, "PP");
            OutputAllTypes(sb, ConstructionType.Default, CasingType.Installation, new List<BlocMaterialType> { BlocMaterialType.StainlessSteel, BlocMaterialType.Aluminium, BlocMaterialType.AluminiumEpoxy }, "CA");
            OutputAllTypes(sb, ConstructionType.AN, CasingType.Installation, null, "AN");
            OutputAllTypes(sb, ConstructionType.CR, CasingType.Installation);
            OutputAllTypes(sb, ConstructionType.CV, CasingType.Installation);
            OutputAllTypes(sb, ConstructionType.CK, CasingType.Installation);
            sb.AppendLine();

            if (!onlyInstallation)
            {
                sb.AppendLine("Flage types *************************************************************************");
                sb.AppendLine();
                // Flange blocks use no material filter and no label, so every material that
                // returns lengths for Flange appears.
                OutputAllTypes(sb, ConstructionType.Default, CasingType.Flange);
                OutputAllTypes(sb, ConstructionType.AN, CasingType.Flange);
                OutputAllTypes(sb, ConstructionType.Softcool_PHE, CasingType.Flange);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Writes the table to PolyTypes.txt on the current user's desktop, deleting any existing
        /// file of that name first.
        /// </summary>
        internal static void OutputAllTypesForDebugging(bool onlyInstallationTypes)
        {
            string types = OutputAllTypes(onlyInstallationTypes);
            string fileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "PolyTypes.txt");
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }
            File.WriteAllText(fileName, types);
        }

        /// <summary>
        /// Appends the rows for one construction and casing type. In the first pass, each
        /// BlocMaterialType allowed by allowedMaterials (null allows all) gets its lengths from
        /// GetPossiblePlateLengthTypes, and a sorted union of all lengths is gathered. In the
        /// second pass, materials with identical distance strings for a length share one row.
        /// Example: if PP and Aluminium both return "2;3" for length 5, a single row lists
        /// "PP;Aluminium".
        /// </summary>
        internal static void OutputAllTypes(StringBuilder sb, ConstructionType constructionType, CasingType casingType,
            List<BlocMaterialType> allowedMaterials = null, string productId = null, bool forInterfaceExport = false)
        {
            if (!forInterfaceExport)
            {
                OutputHeader(sb, constructionType, casingType);
            }
            // This instance exists only to call the public lookup methods, which use no instance
            // state.
            PlateHeatExchangerService service = new PlateHeatExchangerService();

            List<int> possiblePlateLengths = new List<int>();
            List<BlocMaterialType> usedMaterials = new List<BlocMaterialType>();
            Dictionary<BlocMaterialType, List<int>> materialPlateLengthes = new Dictionary<BlocMaterialType, List<int>>();
            foreach (BlocMaterialType material in Enum.GetValues(typeof(BlocMaterialType)))
            {
                if (allowedMaterials == null || allowedMaterials.Contains(material))
                {
                    List<int> plateLengths = GetListFromString(service.GetPossiblePlateLengthTypes((int)material, (int)casingType, (int)constructionType));

                    // For AN and both SC constructions, plastic and IstVapoblocBlock materials get
                    // no rows, because their length list is replaced by an empty one.
                    if (constructionType == ConstructionType.AN || constructionType == ConstructionType.Softcool_Cooling || constructionType == ConstructionType.Softcool_PHE)
                    // Bei Produkten die mit Vapobloc verwaltet werden gibt es diese Einschränkungen nicht
                    {
                        if (PlattentauscherTypen.IstKunststoffBlock((PlattentauscherTypen.Blockmaterial)material) || PlattentauscherTypen.IstVapoblocBlock((PlattentauscherTypen.Blockmaterial)material))
                        {
                            plateLengths = new List<int>();
                        }
                    }

                    materialPlateLengthes.Add(material, plateLengths);
                    foreach (int plateLength in plateLengths)
                    {
                        if (!possiblePlateLengths.Contains(plateLength))
                        {
                            possiblePlateLengths.Add(plateLength);
                        }
                        // A material is recorded as used only when it returns at least one length.
                        // Materials without sizes therefore never reach the second pass.
                        if (!usedMaterials.Contains(material))
                        {
                            usedMaterials.Add(material);
                        }
                    }
                }
            }
            // Rows come out in ascending plate length.
            possiblePlateLengths.Sort();
            foreach (int plateLength in possiblePlateLengths)
            {
                Dictionary<string, List<BlocMaterialType>> distanceMaterials = new Dictionary<string, List<BlocMaterialType>>();
                foreach (BlocMaterialType material in usedMaterials)
                {
                    if (allowedMaterials == null || allowedMaterials.Contains(material))
                    {
                        List<int> plateLengths = materialPlateLengthes[material];
                        if (plateLengths.Contains(plateLength))
                        {
                            string distances = service.GetPossiblePlateDistanceTypes((int)material, (int)constructionType, plateLength);
                            // An empty distance string produces no row for that material and
                            // length.
                            if (!string.IsNullOrEmpty(distances))
                            {
                                List<BlocMaterialType> materials;
                                // Keying by the exact distance text merges materials only when
                                // their lists match character for character.
                                if (!distanceMaterials.TryGetValue(distances, out materials))
                                {
                                    materials = new List<BlocMaterialType>();
                                    distanceMaterials.Add(distances, materials);
                                }
                                materials.Add(material);
                            }
                        }
                    }
                }
                foreach (KeyValuePair<string, List<BlocMaterialType>> item in distanceMaterials)
                {
                    OutputRow(sb, constructionType, item.Value, plateLength, item.Key, productId, forInterfaceExport);
                }
            }
        }

        /// <summary>
        /// Writes a section title and tab-separated column names. OutputAllTypes calls it only when
        /// forInterfaceExport is false.
        /// </summary>
        internal static void OutputHeader(StringBuilder sb, ConstructionType constructionType, CasingType casingType)
        {
            sb.AppendLine();
            sb.AppendLine("Construction: " + constructionType.ToString() + "; casing type:" + casingType.ToString() + "------------------------------------------------");
            sb.AppendLine();

            sb.Append("Construction");
            sb.Append('\t');
            sb.Append("Supported bloc materials");
            sb.Append('\t');
            sb.Append("Plate length");
            sb.Append('\t');
            sb.Append("Plate distances");
            sb.Append('\t');
            sb.Append("F");
            sb.Append('\t');
            sb.Append("Height");
            sb.Append('\t');
            sb.AppendLine("Width");
        }

        /// <summary>
        /// Joins material names with ';' in the given order. The row is labelled with productId
        /// when that is non-empty, otherwise with the construction name. Dimensions come from
        /// GetDimensions for the first material only, so grouped materials share one width, height
        /// and f. The caller's groups always hold at least one material.
        /// </summary>
        private static void OutputRow(StringBuilder sb, ConstructionType constructionType, IEnumerable<BlocMaterialType> materials,
            int plateLength,
            string possiblePlateDistances, string productId = null, bool forExport = false)
        {
            string ct = GetStringFromEnum<ConstructionType>(constructionType);
            if (!string.IsNullOrEmpty(productId))
            {
                ct = productId;
            }
            string mt = null;
            foreach (BlocMaterialType material in materials)
            {
                if (mt != null)
                {
                    mt = mt + ";" + material.ToString();
                }
                else
                {
                    mt = material.ToString();
                }
            }
            double width;
            double height;
            double f;
            GetDimensions((int)materials.First(), (int)constructionType, plateLength, out width, out height, out f);
            OutputRowString(sb, ct, mt, plateLength.ToString(CultureInfo.InvariantCulture), possiblePlateDistances, width.ToString(CultureInfo.InvariantCulture), height.ToString(CultureInfo.InvariantCulture), f.ToString(CultureInfo.InvariantCulture), forExport);
        }

        /// <summary>
        /// Returns the enum member's name through ToString.
        /// </summary>
        private static string GetStringFromEnum<T>(T value) where T : struct
        {
            return value.ToString();
        }

        /// <summary>
        /// Writes one tab-separated line: construction, material (left out in export), length, f,
        /// height, width, a constant "0" column in export only, then the distances. Example in
        /// export for AN, length 12, f 600 and distances "3;4": AN, 12, 600, 0, 0, 0, 3;4.
        /// </summary>
        private static void OutputRowString(StringBuilder sb, string constructionType, string material, string plateLength,
            string possiblePlateDistances, string width, string height, string f, bool forInterfaceExport = false)
        {
            sb.Append(constructionType);
            sb.Append('\t');
            if (!forInterfaceExport)
            {
                sb.Append(material);
                sb.Append('\t');
            }
            sb.Append(plateLength);
            sb.Append('\t');
            sb.Append(f);
            sb.Append('\t');
            sb.Append(height);
            sb.Append('\t');
            sb.Append(width);
            sb.Append('\t');
            if (forInterfaceExport)
            {
                sb.Append("0");
                sb.Append('\t');
            }
            sb.Append(possiblePlateDistances);
            sb.AppendLine();
        }
        
        /// <summary>
        /// CR, CV, RekPlus and both SC constructions return only Installation. Every other
        /// construction type returns Installation and Flange.
        /// </summary>
        private static List<CasingType> GetCasingType(ConstructionType constructionType)
        {
            List<CasingType> res = new List<CasingType>();
            if (constructionType == ConstructionType.CR || constructionType == ConstructionType.CV || constructionType == ConstructionType.RekPlus ||
                constructionType == ConstructionType.Softcool_Cooling || constructionType == ConstructionType.Softcool_PHE)
            {
                res.Add(CasingType.Installation);
            }
            else
            {
                res.Add(CasingType.Installation);
                res.Add(CasingType.Flange);
            }
            return res;
        }

        /// <summary>
        /// Parses the ';'-separated text and trims spaces, so "3; 12" gives [3, 12]. Null or empty
        /// text gives an empty list. A non-numeric item, or an empty one left by a trailing ';',
        /// makes int.Parse throw.
        /// </summary>
        private static List<int> GetListFromString(string commaSeparatedList)
        {
            List<int> res = new List<int>();
            if (string.IsNullOrEmpty(commaSeparatedList))
            {
                return res;
            }
            string[] values = commaSeparatedList.Split(';');
            foreach (string val in values)
            {
                res.Add(int.Parse(val.Trim(), CultureInfo.InvariantCulture));
            }
            return res;
        }

        /// <summary>
        /// Returns English text for a warning code, or null for a code it does not handle.
        /// Gegenstrom.MeldungsId is checked first, so a value defined in both enums gets the
        /// counter-cross text. Other codes must be defined WarnungTyp values. Any WarnungTyp
        /// without a case here, such as those answered by GetNoteText, falls to default and returns
        /// null.
        /// </summary>
        [ComVisible(true)]
        public string GetWarningText(int warningCode)
        {
            if (Enum.IsDefined(typeof(Gegenstrom.MeldungsId), warningCode))
            {
                return CounterCrossHeatExchangerService.GetWarningText(warningCode);
            }

            if (!Enum.IsDefined(typeof(PlattentauscherUtilities.WarnungTyp), warningCode))
            {
                return null;
            }

            switch ((PlattentauscherUtilities.WarnungTyp)warningCode)
            {
                case PlattentauscherUtilities.WarnungTyp.KlappeTemperaturEintrittAbluftZuGross:
                    return "Bypass damper: Entering temperature exhaust air to high.";
                case PlattentauscherUtilities.WarnungTyp.KlappeTemperaturEintrittAussenluftZuGross:
                    return "Bypass damper: Entering temperature supply air to high.";
                case PlattentauscherUtilities.WarnungTyp.DichtstoffTemperaturEintrittAbluftZuGross:
                    return "Sealant: Entering temperature exhaust air to high.";
                case PlattentauscherUtilities.WarnungTyp.DichtstoffTemperaturEintrittAussenluftZuGross:
                    return "Sealant: Entering temperature supply air to high.";
                case PlattentauscherUtilities.WarnungTyp.EinfrierGefahr:
                    return "Please be aware of freezing risk.";
                case PlattentauscherUtilities.WarnungTyp.KunststoffTemperaturEintrittAbluftZuGross:
                    return "Bloc material: Entering temperature exhaust air to high.";
                case PlattentauscherUtilities.WarnungTyp.KunststoffTemperaturEintrittAussenluftZuGross:
                    return "Bloc material: Entering temperature supply air to high.";
                case PlattentauscherUtilities.WarnungTyp.PolymerTemperaturEintrittAbluftZuGross:
                    return "Vapobloc: Entering temperature exhaust air to high.";
                case PlattentauscherUtilities.WarnungTyp.PolymerTemperaturEintrittAussenluftZuGross:
                    return "Vapobloc: Entering temperature supply air to high.";
                case PlattentauscherUtilities.WarnungTyp.AusgabewerteUngenau:
                    return "Softcool: Supply air humidity is too hight; the out values might be incorrect (condensate).";
                case PlattentauscherUtilities.WarnungTyp.NichtGeprüfteDatenBeiLuftmengenverhältnis:
                    return "Softcool: Performance of unbalanced airflow below 2:3 ratio are not verified and not guaranteed.";
                case PlattentauscherUtilities.WarnungTyp.MitReduzierterDifferenzdruckFestigkeit:
                    return "AN: Reduced pressure difference stability. Please select series 'CA' or 'CB'.";
                case PlattentauscherUtilities.WarnungTyp.ManuellerBypassZuklein:
                    return "Bypass too small. See documentation for minimum bypass.";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Uses the same lookup order and the same WarnungTyp enum as GetWarningText, but answers
        /// only the note values. Undefined codes, and WarnungTyp values without a case here, return
        /// null.
        /// </summary>
        [ComVisible(true)]
        public string GetNoteText(int noteCode)
        {
            if (Enum.IsDefined(typeof(Gegenstrom.MeldungsId), noteCode))
            {
                return CounterCrossHeatExchangerService.GetNoteText(noteCode);
            }

            if (!Enum.IsDefined(typeof(PlattentauscherUtilities.WarnungTyp), noteCode))
            {
                return null;
            }

            switch ((PlattentauscherUtilities.WarnungTyp)noteCode)
            {
                case PlattentauscherUtilities.WarnungTyp.NiedrigerDruckverlust:
                    return "Low pressure drop. Data may not be precise.";
                case PlattentauscherUtilities.WarnungTyp.SilikonhaltigerDichtstoff:
                    return "Silicone sealing!";
                case PlattentauscherUtilities.WarnungTyp.DatenAusserhalbStandardBereich:
                    return "The data are outside the standard range. The results were determined theoretically and not verified by measurements - deviations are possible.";
                case PlattentauscherUtilities.WarnungTyp.Kondensation:
                    return "Condensation!";
                case PlattentauscherUtilities.WarnungTyp.ManuellerBypassDruckverlustBeachten:
                    return "Bypass width entered manually. Note the pressure drop through the bypass.";
                case PlattentauscherUtilities.WarnungTyp.MaximalenDifferenzdruckBeachten:
                    return "High pressure drop. Note max. differential pressure!";
                case PlattentauscherUtilities.WarnungTyp.TransportMasseBeachten:
                    return "Attention: Pay attention to transport dimensions.";
                case PlattentauscherUtilities.WarnungTyp.AusserhalbAhriAnwendungsbereich:
                    return "Application Rating is outside the scope of the AHRI ERV Certification Program but is rated in accordance with AHRI Standard 1060.";
                case PlattentauscherUtilities.WarnungTyp.AhriZertifiziert:
                    return "Certified in accordance with the AHRI ERV Certification Program, which is based on AHRI Standard 1060. Certified units may be found in the AHRI Directory at www.ahridirectory.org.";
                default:
                    return null;
            }
        }

        #endregion

        #region Hilfsfunktionen

        /// <summary>
        /// Turns the parsed request into an HE and runs either the single design or the search.
        /// Settings are loaded only while AllgemeineParameter.Einstellungen is still null, but
        /// price factors are read again on every call. In AHRI mode, units that are not
        /// IstVapoblocProdukt throw. The public Calculate turns that exception into
        /// CalculationError XML.
        /// </summary>
        private string Calculate(string kundenID, string dataPath, double supplyFlow, double supplyTemperature,
            double supplyRelativeHumidity, double exhaustFlow, double exhaustTemperature, double exhaustRelativeHumidity,
            double pressureEnvironment, AllgemeineTypen.VolumenstromTyp calculationMethod, double pressureDifference, Blockmaterial blocMaterialType, Dichtstoff sealingType, bool additionallyTightened,
            Gehäusetyp casingType, Gehäusematerial casingMaterial, LochbildTyp lochbild, Plattenanordnung platesLayoutType, bool inSeries, bool widthDivided, BypassBeschreibung bypass, int plateLengthType,
            int plateDistanceSupplyAirType, int plateDistanceExhaustAirType, int width, 
            PlattentauscherTypen.KonstruktionsTyp constructionType, SearchCriteria searchCriteria, EnvironmentMode mode)
        {
            if (AllgemeineParameter.Einstellungen == null)
            {
                AllgemeineParameter.Load(false, true);
            }
            AllgemeineParameter.PreisfaktorenEinlesenFürService(kundenID, dataPath);

            // The subtype is fixed here from block material and construction type.
            // HoleConstructionType later reads it back through tauscher.UnterTyp.
            HE tauscher = new HE(HoleUntertypVonBlockMaterialUndConstructionType(blocMaterialType, constructionType));

            tauscher.Methode = calculationMethod;

            if (mode == EnvironmentMode.AHRI && !tauscher.IstVapoblocProdukt)
            {
                throw new WinpolyException(WinpolyExceptionType.NichMöglichInAHRIVersion);
            }

            // Erst die Volumina, dann zuerst die Temperatur und dann die Feuchte
            switch (calculationMethod)
            {
                // Volume-based methods set the inlet volumes and Massenstrom sets the masses; any
                // other method sets neither.
                case VolumenstromTyp.StandardVolumen:
                case VolumenstromTyp.EffektivesVolumen:
                case VolumenstromTyp.NennVolumen:
                    tauscher.VolumenFortluftEintritt = exhaustFlow;
                    tauscher.VolumenAussenluftEintritt = supplyFlow;
                    break;
                case VolumenstromTyp.Massenstrom:
                    tauscher.MasseFortluft = exhaustFlow;
                    tauscher.MasseAussenluft = supplyFlow;
                    break;
            }
            // QtyEA and QtySA receive the raw flows whatever the method, and Validieren
            // range-checks these two.
            tauscher.QtyEA = exhaustFlow;
            tauscher.QtySA = supplyFlow;
            tauscher.t11 = exhaustTemperature;
            tauscher.t21 = supplyTemperature;
            tauscher.RLF11 = exhaustRelativeHumidity;
            tauscher.RLF21 = supplyRelativeHumidity;

            // A temporary HX at level 0 gets the request pressure as P0. Its Level is read back
            // afterwards and copied to tauscher.HX.level and tauscher.Level.
            HX environment = new HX(0.0);
            environment.P0 = pressureEnvironment;
            tauscher.HX.level = environment.Level;
            tauscher.HX.p0 = environment.P0;
            tauscher.Level = environment.Level;

            tauscher.DifferenzDruck = pressureDifference;
            // Absolute humidity must come before enthalpy, because enthalpy takes temperature and
            // that humidity. Index 11 is the exhaust inlet and 21 the supply inlet.
            tauscher.Feuchte11 = environment.FeuchteBerechnenAusTempUndRLF(exhaustTemperature, exhaustRelativeHumidity);
            tauscher.Feuchte21 = environment.FeuchteBerechnenAusTempUndRLF(supplyTemperature, supplyRelativeHumidity);
            tauscher.Enth11 = environment.EnthalpieAusTempUndFeuchte(tauscher.t11, tauscher.Feuchte11);
            tauscher.Enth21 = environment.EnthalpieAusTempUndFeuchte(tauscher.t21, tauscher.Feuchte21);

            tauscher.Blockmaterial = blocMaterialType;
            tauscher.Dichtstoff = sealingType;
            tauscher.ZusätzlichAbgedichtet = additionallyTightened;
            tauscher.Gehäusetyp = casingType;
            tauscher.Gehäusematerial = casingMaterial;
            tauscher.Plattenanordnung = platesLayoutType;
            tauscher.ZweiTauscherImGegensinn = inSeries;
            tauscher.BreiteGeteilt = widthDivided;
            tauscher.LochbildTyp = lochbild;
            tauscher.Baureihe = HoleBaureiheVonConstructionType(constructionType);
            // SetzeBypass receives the description built in the public Calculate, which has no
            // bypass when the request had no Bypass element.
            tauscher.SetzeBypass(bypass);
            // The type key is the exhaust distance and the supply distance, each padded to two
            // digits, then '.' and the two-digit length. Example: exhaust 3, supply 4, length 12
            // gives "0304.12". Values above 99 are not cut, so 100 keeps three digits. Search mode
            // clears this string.
            tauscher.Evbetotyp = plateDistanceExhaustAirType.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0') + plateDistanceSupplyAirType.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0') + "." + plateLengthType.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0');
            tauscher.Width = width;
                        
            // Without search criteria the request is a single design of the type key above.
            if (searchCriteria == null)
            {
                return ErzeugeEinzelErgebnisXml(tauscher, mode);
            }
                            
            return ErzeugeSuchErgebnisXml(tauscher, searchCriteria, mode);
        }

        /// <summary>
        /// Throws a WinpolyException for the first rule the exchanger breaks, so the order of
        /// checks decides which error the caller sees. With suchen true the plate length and
        /// distance lookups are skipped, because search mode has cleared Evbetotyp. All other rules
        /// apply in both modes. Every property read here must already be set on tauscher.
        /// </summary>
        private static void Validieren(HE tauscher, bool suchen)
        {
            // Flows must lie between 0 and 100000 and inlet temperatures between -273 and 100,
            // bounds included. No separate too-large type is passed, so both directions raise the
            // same error.
            PrüfeBereich(tauscher.QtyEA, 0, 100000, WinpolyExceptionType.EintrittAbuluftUngültig);
            PrüfeBereich(tauscher.QtySA, 0, 100000, WinpolyExceptionType.EintrittAussenluftUngültig);
            PrüfeBereich(tauscher.t11, -273, 100, WinpolyExceptionType.TemperaturEintrittFortluftZuGross);
            PrüfeBereich(tauscher.t21, -273, 100, WinpolyExceptionType.TemperaturEintrittAussenluftZuGross);
            PrüfeBereich(tauscher.HX.P0, 500, 1500, WinpolyExceptionType.UmgebungsdruckUngültig);

            if (!suchen)
            {
                // Casts tauscher's enums back to integers for the internal lookup. The length type
                // must be among those offered for this material, casing and reconstructed
                // construction type.
                List<int> polySizes = Utilities.ConvertStringToInt32List(GetPossiblePlateLengthTypesInternal((int)tauscher.Blockmaterial, (int)tauscher.Gehäusetyp, (int)HoleConstructionType(tauscher)));
                if (!polySizes.Contains(tauscher.KantenLängeTyp))
                {
                    throw new WinpolyException(WinpolyExceptionType.KantenlängeUngültig);
                }
            }

            // Kombination Blockmaterial und Konstruktion, sowie BlockMaterial, PolySize und Plattenabstand prüfen
            if (tauscher.Blockmaterial == PlattentauscherTypen.Blockmaterial.PolymerAluminiumEpoxy ||
                tauscher.Blockmaterial == PlattentauscherTypen.Blockmaterial.PolymerEdelstahl)
            {
                throw new WinpolyException(WinpolyExceptionType.BlockmaterialUngültig);
            }
            else if (tauscher.IstSoftcoolProdukt && tauscher.Blockmaterial != PlattentauscherTypen.Blockmaterial.AluminiumHydrophil)
            {
                // SC products need AluminiumHydrophil. The checks before and after this one allow
                // AluminiumHydrophil otherwise only in series AN, and always reject the two
                // polymer-metal blocks.
                throw new WinpolyException(WinpolyExceptionType.BlockmaterialUngültig);
            }
            else if (tauscher.Blockmaterial == PlattentauscherTypen.Blockmaterial.AluminiumHydrophil && !tauscher.IstSoftcoolProdukt && tauscher.Baureihe != PlattentauscherTypen.Baureihe.AN)
            {
                throw new WinpolyException(WinpolyExceptionType.BlockmaterialUngültig);
            }

            if (!suchen)
            {
                // Both distance types must be offered for the chosen length. IstVapoblocProdukt
                // and IstSoftcoolProdukt units also need equal supply and exhaust distances: 3 and
                // 3 pass, while 3 and 4 throw PlattenabstandUngültig.
                List<int> möglicheAbstände = Utilities.ConvertStringToInt32List(GetPossiblePlateDistanceTypesInternal((int)tauscher.Blockmaterial, (int)HoleConstructionType(tauscher), tauscher.KantenLängeTyp));
                if (!möglicheAbstände.Contains(tauscher.AussenluftAbstandTyp) || !möglicheAbstände.Contains(tauscher.AbluftAbstandTyp))
                {
                    throw new WinpolyException(WinpolyExceptionType.PlattenabstandUngültig);
                }
                if (tauscher.IstVapoblocProdukt || tauscher.IstSoftcoolProdukt)
                {
                    if (tauscher.AussenluftAbstandTyp != tauscher.AbluftAbstandTyp)
                    {
                        throw new WinpolyException(WinpolyExceptionType.PlattenabstandUngültig);
                    }
                }
            }
            // Width is checked in both modes, with 150 and 8000 both allowed.
            PrüfeBereich(tauscher.Width, 150, 8000, WinpolyExceptionType.BreiteUngültig);

            if (tauscher.IstSoftcoolProdukt && tauscher.MitBypass && tauscher.BypassMitte)
            {
                throw new WinpolyException(WinpolyExceptionType.BypassNichtMöglich);
            }

            // Kombination Blockmaterial und Gehäusematerial
            List<Gehäusematerial> materialen = PlattentauscherUtilities.HoleMöglicheGehäuseMaterialen(tauscher.Blockmaterial, tauscher.IstSoftcoolProdukt);
            // The casing material must be in the list that HoleMöglicheGehäuseMaterialen returns
            // for this block material and SC flag.
            if (!materialen.Contains(tauscher.Gehäusematerial))
            {
                throw new WinpolyException(WinpolyExceptionType.GehäusematerialUngültig);
            }

            // Plastic and IstVapoblocBlock blocks take no sealant, so anything other than
            // Dichtstoff.undef is rejected.
            if (IstKunststoffBlock(tauscher.Blockmaterial) || IstVapoblocBlock(tauscher.Blockmaterial))
            {
                if (tauscher.Dichtstoff != Dichtstoff.undef)
                {
                    throw new WinpolyException(WinpolyExceptionType.DichtstoffUngültig);
                }
            }

            // Plastic blocks and SC products may not use the Liegend plate layout.
            if (IstKunststoffBlock(tauscher.Blockmaterial) || tauscher.IstSoftcoolProdukt)
            {
                if (tauscher.Plattenanordnung == Plattenanordnung.Liegend)
                {
                    throw new WinpolyException(WinpolyExceptionType.PlattenanordnungUngültig);
                }
            }

            // Zusätzlich abgedichtet: Hilfsregeln
            if ((IstKunststoffBlock(tauscher.Blockmaterial)) || 
                (tauscher.Plattenanordnung == Plattenanordnung.Liegend && !tauscher.IstVapoblocProdukt) ||
                (tauscher.IstSoftcoolProdukt))
            {
                // Plastic blocks, SC products, and Liegend layouts that are not IstVapoblocProdukt
                // must be additionally sealed. A metallic block with KeramikDichtstoff, outside
                // those cases, must not be.
                if (!tauscher.ZusätzlichAbgedichtet)
                {
                    throw new WinpolyException(WinpolyExceptionType.ZusätzlichGedichtetUngültig);
                }
            }
            else if (PlattentauscherTypen.IstMetallischerBlock(tauscher.Blockmaterial) &&
                (tauscher.Dichtstoff == Dichtstoff.KeramikDichtstoff) && tauscher.ZusätzlichAbgedichtet)
            {
                throw new WinpolyException(WinpolyExceptionType.ZusätzlichGedichtetUngültig);
            }


            // SC products cannot run as two exchangers in opposite direction.
            if (tauscher.IstSoftcoolProdukt && tauscher.ZweiTauscherImGegensinn)
            {
                throw new WinpolyException(WinpolyExceptionType.InSerieUngültig);
            }

            // A hole pattern other than Ohne needs a casing that is not Einbautyp and a block for
            // which IstKunststoff() is false.
            if (tauscher.IstKunststoff() || tauscher.Gehäusetyp == Gehäusetyp.Einbautyp)
            {
                if (tauscher.LochbildTyp != LochbildTyp.Ohne)
                {
                    throw new WinpolyException(WinpolyExceptionType.LochbildNichtMöglich);
                }
            }

            // Bypass rules start here: there is no bypass with two exchangers in series, and no
            // recirculation damper with a bypass on Anflanschtyp. SC products get no bypass in the
            // exhaust, and a bypass must sit in at least one airstream.
            if (tauscher.ZweiTauscherImGegensinn && tauscher.MitBypass)
            {
                throw new WinpolyException(WinpolyExceptionType.BypassNichtMöglich);
            }

            if (tauscher.Gehäusetyp == Gehäusetyp.Anflanschtyp && tauscher.MitBypass && tauscher.MitUmluftklappe)
            {
                throw new WinpolyException(WinpolyExceptionType.UmluftklappeNichtMöglich);
            }
            if (tauscher.MitBypass && tauscher.BypassInFortluft && tauscher.IstSoftcoolProdukt)
            {
                throw new WinpolyException(WinpolyExceptionType.BypassNichtMöglich);
            }
            if (tauscher.MitBypass && !tauscher.BypassInAussenluft && !tauscher.BypassInFortluft)
            {
                throw new WinpolyException(WinpolyExceptionType.BypassNichtMöglich);
            }
            if (tauscher.MitBypass)
            {
                // With a bypass, Anflanschtyp forbids BypassOhneBlech and, for blocks that are not
                // plastic, BypassOhneKlappe. BypassOhneBlech also requires BypassOhneKlappe.
                if (tauscher.Gehäusetyp == Gehäusetyp.Anflanschtyp && tauscher.BypassOhneBlech)
                {
                    throw new WinpolyException(WinpolyExceptionType.BypassNichtMöglich);
                }
                if (tauscher.Gehäusetyp == Gehäusetyp.Anflanschtyp && !PlattentauscherTypen.IstKunststoffBlock(tauscher.Blockmaterial) && tauscher.BypassOhneKlappe)
                {
                    throw new WinpolyException(WinpolyExceptionType.BypassNichtMöglich);
                }
                if (tauscher.BypassOhneBlech && !tauscher.BypassOhneKlappe)
                {
                    throw new WinpolyException(WinpolyExceptionType.BypassNichtMöglich);
                }
                // A recorded length of 0 skips this check. Otherwise it must lie between
                // HoleMinBypassBreite's minimum and 10000, with separate errors for too small and
                // too wide.
                if (tauscher.ErfassteBypasslänge != 0)
                {
                    PrüfeBereich(tauscher.ErfassteBypasslänge, PlattentauscherBerechnungen.HoleMinBypassBreite(!tauscher.BypassOhneKlappe, tauscher.BypassMitte, tauscher.Blockmaterial, BypassTypen.BypasslängeTyp.Erfasst, true), 10000, WinpolyExceptionType.BypassbreiteZuKlein, WinpolyExceptionType.BypassZuBreit);
                }

            }
        }

        /// <summary>
        /// Inclusive range check. Example with min 150 and max 8000: 150 and 8000 pass and 149
        /// throws toSmallError. 8001 throws toLargeError, or toSmallError again when no
        /// toLargeError was given.
        /// </summary>
        private static void PrüfeBereich(double checkValue, double min, double max, WinpolyExceptionType toSmallError, WinpolyExceptionType? toLargeError = null)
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
      
        /// <summary>
        /// Search mode: clears Evbetotyp, copies the criteria onto tauscher, validates with suchen
        /// true and asks PlattentauscherBerechnungen.SucheMöglicheTauscher for candidates. Each
        /// returned HE becomes one PlateHeatExchangerResult under a PlateHeatExchangerResults root.
        /// A null or empty candidate set gives an empty root, not an error.
        /// </summary>
        private string ErzeugeSuchErgebnisXml(HE tauscher, SearchCriteria searchCriteria, EnvironmentMode mode)
        {
            tauscher.Evbetotyp = null;

            // SC cooling cannot be searched. This throw lies outside the try below, so it reaches
            // the public Calculate's catch and becomes CalculationError XML carrying the
            // exception's type code.
            if (tauscher.IstSoftcoolKühlBetrieb)
            {
                throw new WinpolyException(WinpolyExceptionType.undef);
            }

            tauscher.minEff = searchCriteria.MinHeatRecoveryFigure;
            tauscher.maxEff = searchCriteria.MaxHeatRecoveryFigure;
            // IstVapoblocProdukt units always search on the dry figure. For other units a null
            // flag, from the plain attributes, takes the IstVapoblocProdukt value, which is false
            // in this branch, so WirkungsgradTrocken becomes false. True means wet and false means
            // dry.
            if (tauscher.IstVapoblocProdukt)
            {
                tauscher.WirkungsgradTrocken = true;
            }
            else
            {
                tauscher.WirkungsgradTrocken = searchCriteria.IsWetHeatRecoveryFigure == null ? tauscher.IstVapoblocProdukt : !searchCriteria.IsWetHeatRecoveryFigure.Value;
            }

            // maximaleDiagonaleDefiniert is set together with maxDiagonal and is reset to false
            // when no extent was given.
            if (searchCriteria.MaxExtent.HasValue)
            {
                tauscher.maxDiagonal = searchCriteria.MaxExtent.Value;
                tauscher.maximaleDiagonaleDefiniert = true;
            }
            else
            {
                tauscher.maximaleDiagonaleDefiniert = false;
            }

            tauscher.maxPrLossEA = searchCriteria.MaxPressureLossExhaustAir;
            tauscher.maxPrLossSA = searchCriteria.MaxPressureLossSupplyAir;
            tauscher.sucheErp2018Notwendig = searchCriteria.IsErp2018Required;
            IEnumerable<HE> foundHE;
            try
            {
                Validieren(tauscher, true);

                foundHE = PlattentauscherBerechnungen.SucheMöglicheTauscher(tauscher, mode);
            }
            catch (Exception ex)
            {
                WinpolyException wex = ex as WinpolyException;
                if (wex != null)
                {
                    return PlateHeatExchangerHelper.GetErrorXml(wex.Message, ErrorCode.CalculationError, wex.ExceptionTypeAsInt32);
                }
                return PlateHeatExchangerHelper.GetErrorXml(ex.Message, ErrorCode.CalculationError, 1);
            }
            

            XmlDocument outDocument = new XmlDocument();
            XmlElement plateHeatExchangerResults = outDocument.CreateElement("PlateHeatExchangerResults");
            outDocument.AppendChild(plateHeatExchangerResults);
            if (foundHE != null)
            {
                foreach (HE tauscher1 in foundHE)
                {
                    ErzeugePlateHeatExchangerResultElement(plateHeatExchangerResults, tauscher1, mode);
                }
            }

            return outDocument.OuterXml;
        }

        /// <summary>
        /// Single design: full validation including the length and distance lookups, then
        /// PlattentauscherBerechnungen.Berechnen fills tauscher's results. The result element
        /// becomes the document root itself, whereas the search wraps its results in
        /// PlateHeatExchangerResults.
        /// </summary>
        private static string ErzeugeEinzelErgebnisXml(HE tauscher, EnvironmentMode environmentMode)
        {
            try
            {
                Validieren(tauscher, false);

                PlattentauscherBerechnungen.Berechnen(tauscher, environmentMode);
            }
            catch (Exception ex)
            {
                WinpolyException wex = ex as WinpolyException;
                if (wex != null)
                {
                    return PlateHeatExchangerHelper.GetErrorXml(wex.Message, ErrorCode.CalculationError, wex.ExceptionTypeAsInt32);
                }
                return PlateHeatExchangerHelper.GetErrorXml(ex.Message, ErrorCode.CalculationError, 1);
            }

            XmlDocument outDocument = new XmlDocument();
            ErzeugePlateHeatExchangerResultElement(outDocument, tauscher, environmentMode);
            return outDocument.OuterXml;
        }

        /// <summary>
        /// Writes one PlateHeatExchangerResult under either an XmlDocument (single design, where it
        /// becomes the root) or an element (search list). The owner document is taken from that
        /// parent. Numbers use the invariant culture, so decimals are written with '.'. Fractions
        /// are multiplied by 100, so 0.75 is written as 75.
        /// </summary>
        private static void ErzeugePlateHeatExchangerResultElement(XmlNode parentElement, HE tauscher, EnvironmentMode environmentMode)
        {
            Lösung res = tauscher.Lösung;
            XmlDocument xmlDoc = parentElement is XmlDocument ? (XmlDocument)parentElement : parentElement.OwnerDocument;
            XmlElement plateHeatExchangerResult = xmlDoc.CreateElement("PlateHeatExchangerResult");
            parentElement.AppendChild(plateHeatExchangerResult);
            // errorCode 0 marks success. Failures never reach this method, because they return
            // error XML from GetErrorXml earlier.
            plateHeatExchangerResult.SetAttribute("errorCode", 0.ToString(CultureInfo.InvariantCulture));

            // Warning and note codes are written as ';'-separated lists and left out when there
            // are none.
            List<Meldung> fehlermeldungen = PlattentauscherUtilities.HoleAktuelleMeldungen(null, tauscher, MeldungsTyp.Warnung, Program.GetStartupEnvironmentMode(), true);
            if (fehlermeldungen != null && fehlermeldungen.Count > 0)
            {
                List<int> warningCodes = UIUtilities.HoleMeldungsIds(fehlermeldungen);
                string warningCodesString = Utilities.ConvertInt32ListToString(warningCodes);
                plateHeatExchangerResult.SetAttribute("warningCodes", warningCodesString);
            }

            List<Meldung> hinweise = PlattentauscherUtilities.HoleAktuelleMeldungen(null, tauscher, MeldungsTyp.Hinweis, Program.GetStartupEnvironmentMode(), true);
            if (hinweise != null && hinweise.Count > 0)
            {
                List<int> noteCodes = UIUtilities.HoleMeldungsIds(hinweise);
                string noteCodesString = Utilities.ConvertInt32ListToString(noteCodes);
                plateHeatExchangerResult.SetAttribute("noteCodes", noteCodesString);
            }

            XmlElement commonResults = UIUtilities.CreateChildElement(plateHeatExchangerResult, "CommonResults");
            commonResults.SetAttribute("energyEfficiencyInPercentage", tauscher.LeistungsEffizienzEN13053.ToString(CultureInfo.InvariantCulture));
            commonResults.SetAttribute("productType", tauscher.ProduktTyp);

            commonResults.SetAttribute("maxPressureDifference", tauscher.MaxDifferenzDruck.ToString(CultureInfo.InvariantCulture));
            commonResults.SetAttribute("pressureDropIncreaseAbsolute", tauscher.DruckverlustErhöhungAbsolut.ToString(CultureInfo.InvariantCulture));
            commonResults.SetAttribute("pressureDropIncreasePercentage", tauscher.DruckverlustErhöhungProzent.ToString(CultureInfo.InvariantCulture));

            commonResults.SetAttribute("leakageEATR", tauscher.DichtigkeitEATR.ToString(CultureInfo.InvariantCulture));
            commonResults.SetAttribute("leakageOACF", tauscher.DichtigkeitOACF.ToString(CultureInfo.InvariantCulture));
            // SC cooling units get no energy class or Erp 2018 attributes.
            if (!tauscher.IstSoftcoolKühlBetrieb)
            {
                commonResults.SetAttribute("energyClass", tauscher.HKlasseEN13053.ToString(CultureInfo.InvariantCulture));
                commonResults.SetAttribute("erpThermalEfficiencyInPercentage", tauscher.ThermischeEffizienzErp2018.ToString(CultureInfo.InvariantCulture));
                commonResults.SetAttribute("erp2018Qualified", tauscher.IstErp2018Erfüllt.ToString(CultureInfo.InvariantCulture));
            }
            if (tauscher.Einfriergrenze.HasValue)
            {
                commonResults.SetAttribute("startOfFreezing", tauscher.Einfriergrenze.Value.ToString(CultureInfo.InvariantCulture));
            }
            if (tauscher.MitBypass)
            {
                commonResults.SetAttribute("bypassPressureDropInPa", tauscher.BypassDruckverlust.ToString(CultureInfo.InvariantCulture));
                commonResults.SetAttribute("bypassFaceVelocityInMeterPerSecond", tauscher.BypassAnströmGeschwindigkeit.ToString(CultureInfo.InvariantCulture));
            }
            // Blocks for which IstVapoblocBlock is false report dry and wet figures, or cooling
            // and water demand for SC cooling. IstVapoblocBlock blocks report a single heat
            // recovery figure plus latent and humidity efficiencies.
            if (!PlattentauscherTypen.IstVapoblocBlock(tauscher.Blockmaterial))
            {
                if (tauscher.IstSoftcoolKühlBetrieb)
                {
                    commonResults.SetAttribute("supplyAirCooling", tauscher.AussenluftAbkühlung.ToString(CultureInfo.InvariantCulture));
                    commonResults.SetAttribute("waterDemandInKgPerHour", tauscher.Wasserbedarf.ToString(CultureInfo.InvariantCulture));
                }
                else
                {
                    commonResults.SetAttribute("totalEffectivenessAhri1061InPercentage", (tauscher.TotalEffektivität * 100).ToString(CultureInfo.InvariantCulture));
                    commonResults.SetAttribute("netSupplyAirflow", tauscher.NettoZuluftVolumen.ToString(CultureInfo.InvariantCulture));
                    commonResults.SetAttribute("totalEffectivenessDryInPercentage", (tauscher.SensibleEffektivitätTrocken*100).ToString(CultureInfo.InvariantCulture));
                    commonResults.SetAttribute("totalEffectivenessWetInPercentage", (tauscher.SensibleEffektivitätFeucht * 100).ToString(CultureInfo.InvariantCulture));
                    commonResults.SetAttribute("heatRecoveryFigureDryInPercentage", (res.HRFSAdry * 100).ToString(CultureInfo.InvariantCulture));
                    commonResults.SetAttribute("heatRecoveryFigureWetInPercentage", (res.HRFSAwet * 100).ToString(CultureInfo.InvariantCulture));
                }
            }
            else 
            {
                commonResults.SetAttribute("totalEffectivenessAhri1061InPercentage", (tauscher.TotalEffektivität * 100).ToString(CultureInfo.InvariantCulture));
                commonResults.SetAttribute("netSupplyAirflow", tauscher.NettoZuluftVolumen.ToString(CultureInfo.InvariantCulture));
                commonResults.SetAttribute("totalEffectivenessInPercentage", (tauscher.SensibleEffektivitätTrocken * 100).ToString(CultureInfo.InvariantCulture));
                commonResults.SetAttribute("latentEffectivenessInPercentage", (tauscher.LatenteEffektivität * 100).ToString(CultureInfo.InvariantCulture));
                commonResults.SetAttribute("heatRecoveryFigureInPercentage", (res.HRFSAdry * 100).ToString(CultureInfo.InvariantCulture));
                commonResults.SetAttribute("humidityEfficiencyInPercentage", (tauscher.RFZ * 100).ToString(CultureInfo.InvariantCulture));
            }
            // Dry and wet power are written for every unit.
            commonResults.SetAttribute("PowerDryInkW", tauscher.LeistungTrocken.ToString(CultureInfo.InvariantCulture));
            commonResults.SetAttribute("PowerWetInkW", tauscher.Leistung.ToString(CultureInfo.InvariantCulture));

            // Weight and price appear only when positive. SchreibePreis receives the price
            // together with tauscher.Waehrung.
            if (tauscher.Gewicht > 0)
            {
                commonResults.SetAttribute("weightInKg", tauscher.Gewicht.ToString(CultureInfo.InvariantCulture));
            }

            if (tauscher.Preis > 0)
            {
                ServiceUtilities.SchreibePreis(commonResults, tauscher.Preis, tauscher.Waehrung);
            }

            // When IstKühlgerät holds, the condensate is reported on the supply side; otherwise it
            // is reported on the exhaust side. The other side gets 0, and SC cooling omits both
            // values.
            double condensationExhaustAir = !PlattentauscherBerechnungen.IstKühlgerät(tauscher) ? res.Cond : 0;
            double condensationSupplyAir = PlattentauscherBerechnungen.IstKühlgerät(tauscher) ? res.Cond : 0;

            XmlElement supplyElement = UIUtilities.CreateChildElement(commonResults, "Supply");
            supplyElement.SetAttribute("pressureDropInPa", res.pVSA.ToString(CultureInfo.InvariantCulture));
            supplyElement.SetAttribute("standardPressureDropInPa", tauscher.StandardDruckverlustAussenluft.ToString(CultureInfo.InvariantCulture));
            supplyElement.SetAttribute("faceVelocityInMeterPerSecond", res.vSA.ToString(CultureInfo.InvariantCulture));
            if (!tauscher.IstSoftcoolKühlBetrieb)
            {
                supplyElement.SetAttribute("condensateInLitresPerHour", condensationSupplyAir.ToString(CultureInfo.InvariantCulture));
            }

            XmlElement exhaustElement = UIUtilities.CreateChildElement(commonResults, "Exhaust");
            exhaustElement.SetAttribute("pressureDropInPa", res.pVEA.ToString(CultureInfo.InvariantCulture));
            exhaustElement.SetAttribute("standardPressureDropInPa", tauscher.StandardDruckverlustAbluft.ToString(CultureInfo.InvariantCulture));
            exhaustElement.SetAttribute("faceVelocityInMeterPerSecond", res.vEA.ToString(CultureInfo.InvariantCulture));
            if (!tauscher.IstSoftcoolKühlBetrieb)
            {
                exhaustElement.SetAttribute("condensateInLitresPerHour", condensationExhaustAir.ToString(CultureInfo.InvariantCulture));
            }

            XmlElement dimensionsElement = UIUtilities.CreateChildElement(plateHeatExchangerResult, "Dimensions");
            dimensionsElement.SetAttribute("length", res.A1.ToString(CultureInfo.InvariantCulture));
            dimensionsElement.SetAttribute("height", res.A2.ToString(CultureInfo.InvariantCulture));
            dimensionsElement.SetAttribute("width", res.Width.ToString(CultureInfo.InvariantCulture));
            dimensionsElement.SetAttribute("diagonal", res.Diagonal.ToString(CultureInfo.InvariantCulture));
            dimensionsElement.SetAttribute("constructionLength", res.ConstrWidth.ToString(CultureInfo.InvariantCulture));
            dimensionsElement.SetAttribute("plateDistanceExhaust", res.Plattenabstand.ToString(CultureInfo.InvariantCulture));
            // The exhaust distance comes from the result, the supply distance from
            // tauscher.PlattenabstandS2.
            dimensionsElement.SetAttribute("plateDistanceSupply", tauscher.PlattenabstandS2.ToString(CultureInfo.InvariantCulture));
            dimensionsElement.SetAttribute("flangeWidth", PlattentauscherUtilities.HoleFlanschBreiteAsDouble(tauscher, res).ToString(CultureInfo.InvariantCulture));
            dimensionsElement.SetAttribute("activeWidth", res.AktiveBreite.ToString(CultureInfo.InvariantCulture));
            // widthDivided is derived from mx being greater than 0, not copied from the request.
            dimensionsElement.SetAttribute("widthDivided", (tauscher.mx > 0).ToString(CultureInfo.InvariantCulture));
            if (tauscher.MitBypass)
            {
                dimensionsElement.SetAttribute("bypassLength", res.BypassLength.ToString(CultureInfo.InvariantCulture));
                // The actuator count is written only for a bypass and only when it is positive.
                if (res.AnzahlBypassKlappenStellmotoren > 0)
                {
                    dimensionsElement.SetAttribute("numberOfDamperActuators", res.AnzahlBypassKlappenStellmotoren.ToString(CultureInfo.InvariantCulture));
                }
            }

            // InResults and OutResults show the same mass flows, because both read them from
            // tauscher rather than from the result.
            XmlElement inElement = UIUtilities.CreateChildElement(plateHeatExchangerResult, "InResults");
            XmlElement inSupply = UIUtilities.CreateChildElement(inElement, "Supply");
            inSupply.SetAttribute("volumeFlowInCubicMetrePerHour", res.VSAIn.ToString(CultureInfo.InvariantCulture));
            inSupply.SetAttribute("massFlowInKgPerSecond", tauscher.MasseAussenluft.ToString(CultureInfo.InvariantCulture));
            inSupply.SetAttribute("densityInKgPerCubicDecimeter", res.dSAIn.ToString(CultureInfo.InvariantCulture));
            inSupply.SetAttribute("enthalpyInKJPerKg", tauscher.Enth21.ToString(CultureInfo.InvariantCulture));
            inSupply.SetAttribute("absoluteHumidityInGrammPerKg", tauscher.Feuchte21.ToString(CultureInfo.InvariantCulture));
            inSupply.SetAttribute("relativeHumidityInPercentage", tauscher.RLF21.ToString(CultureInfo.InvariantCulture));

            XmlElement inExhaust = UIUtilities.CreateChildElement(inElement, "Exhaust");
            inExhaust.SetAttribute("volumeFlowInCubicMetrePerHour", res.VEAIn.ToString(CultureInfo.InvariantCulture));
            inExhaust.SetAttribute("massFlowInKgPerSecond", tauscher.MasseFortluft.ToString(CultureInfo.InvariantCulture));
            inExhaust.SetAttribute("densityInKgPerCubicDecimeter", res.dEAIn.ToString(CultureInfo.InvariantCulture));
            inExhaust.SetAttribute("enthalpyInKJPerKg", tauscher.Enth11.ToString(CultureInfo.InvariantCulture));
            inExhaust.SetAttribute("absoluteHumidityInGrammPerKg", tauscher.Feuchte11.ToString(CultureInfo.InvariantCulture));
            inExhaust.SetAttribute("relativeHumidityInPercentage", tauscher.RLF11.ToString(CultureInfo.InvariantCulture));

            XmlElement outElement = UIUtilities.CreateChildElement(plateHeatExchangerResult, "OutResults");
            XmlElement outSupply = UIUtilities.CreateChildElement(outElement, "Supply");
            outSupply.SetAttribute("volumeFlowInCubicMetrePerHour", res.VSAOut.ToString(CultureInfo.InvariantCulture));
            outSupply.SetAttribute("massFlowInKgPerSecond", tauscher.MasseAussenluft.ToString(CultureInfo.InvariantCulture));
            outSupply.SetAttribute("densityInKgPerCubicDecimeter", res.dSAOut.ToString(CultureInfo.InvariantCulture));
            outSupply.SetAttribute("enthalpyInKJPerKg", tauscher.Enth22.ToString(CultureInfo.InvariantCulture));
            outSupply.SetAttribute("absoluteHumidityInGrammPerKg", tauscher.Feuchte22.ToString(CultureInfo.InvariantCulture));
            outSupply.SetAttribute("relativeHumidityInPercentage", tauscher.RLF22.ToString(CultureInfo.InvariantCulture));
            outSupply.SetAttribute("temperature", tauscher.t22.ToString(CultureInfo.InvariantCulture));

            XmlElement outExhaust = UIUtilities.CreateChildElement(outElement, "Exhaust");
            outExhaust.SetAttribute("volumeFlowInCubicMetrePerHour", res.VEAOut.ToString(CultureInfo.InvariantCulture));
            outExhaust.SetAttribute("massFlowInKgPerSecond", tauscher.MasseFortluft.ToString(CultureInfo.InvariantCulture));
            outExhaust.SetAttribute("densityInKgPerCubicDecimeter", res.dEAOut.ToString(CultureInfo.InvariantCulture));
            // SC cooling omits the outlet exhaust state.
            if (!tauscher.IstSoftcoolKühlBetrieb)
            {
                outExhaust.SetAttribute("enthalpyInKJPerKg", tauscher.Enth12.ToString(CultureInfo.InvariantCulture));
                outExhaust.SetAttribute("absoluteHumidityInGrammPerKg", tauscher.Feuchte12.ToString(CultureInfo.InvariantCulture));
                outExhaust.SetAttribute("relativeHumidityInPercentage", tauscher.RLF12.ToString(CultureInfo.InvariantCulture));
                outExhaust.SetAttribute("temperature", tauscher.t12.ToString(CultureInfo.InvariantCulture));
            }
        }        

        /// <summary>
        /// AN and both SC construction types belong to series AN. Every other value maps to CA.
        /// </summary>
        private static Baureihe HoleBaureiheVonConstructionType(KonstruktionsTyp constructionType)
        {
            switch (constructionType)
            {
                case KonstruktionsTyp.AN:
                case KonstruktionsTyp.SCCooling:
                case KonstruktionsTyp.SCPHE:
                    return Baureihe.AN;
                default:
                    return PlattentauscherTypen.Baureihe.CA;
            }
        }

        /// <summary>
        /// A material for which IstVapoblocBlock holds gives PlattentauscherUnterTyp.Vapobloc
        /// whatever the construction type. Otherwise SCCooling and SCPHE give their SC subtypes,
        /// and every other type gives Standard.
        /// </summary>
        private static PlattentauscherTypen.PlattentauscherUnterTyp HoleUntertypVonBlockMaterialUndConstructionType(PlattentauscherTypen.Blockmaterial blockmaterial, PlattentauscherTypen.KonstruktionsTyp constructionType)
        {
            if (PlattentauscherTypen.IstVapoblocBlock(blockmaterial))
            {
                return PlattentauscherTypen.PlattentauscherUnterTyp.Vapobloc;
            }
            else if (constructionType == KonstruktionsTyp.SCCooling)
            {
                return PlattentauscherTypen.PlattentauscherUnterTyp.SoftcoolKühlBetrieb;
            }
            else if (constructionType == KonstruktionsTyp.SCPHE)
            {
                return PlattentauscherTypen.PlattentauscherUnterTyp.SoftcoolWRG;
            }
            else
            {
                return PlattentauscherTypen.PlattentauscherUnterTyp.Standard;
            }
        }

        /// <summary>
        /// Reverse of the mapping above, used for the length and spacing lookups during
        /// validation. A Vapobloc unit maps to AN or CA by its series.
        /// </summary>
        private static PlattentauscherTypen.KonstruktionsTyp HoleConstructionType(HE tauscher)
        {
            // The SC subtypes map back to their own construction types. All other units fall back
            // to AN or CA by series.
            if (tauscher.UnterTyp == PlattentauscherTypen.PlattentauscherUnterTyp.SoftcoolKühlBetrieb)
            {
                return PlattentauscherTypen.KonstruktionsTyp.SCCooling;
            }
            else if (tauscher.UnterTyp == PlattentauscherTypen.PlattentauscherUnterTyp.SoftcoolWRG)
            {
                return PlattentauscherTypen.KonstruktionsTyp.SCPHE;
            }
            else if (tauscher.Baureihe == PlattentauscherTypen.Baureihe.AN)
            {
                return PlattentauscherTypen.KonstruktionsTyp.AN;
            }
            else
            {
                return PlattentauscherTypen.KonstruktionsTyp.CA;
            }
        }

        /// <summary>
        /// Same lookup as the public GetPossiblePlateLengthTypes, except that null goes to
        /// HoleKanten's last two parameters. It is static so that the static Validieren can call
        /// it.
        /// </summary>
        private static string GetPossiblePlateLengthTypesInternal(int blocMaterialType, int casingType, int constructionType)
        {
            if (CounterCrossHeatExchangerService.IsCounterCrossHeatExchanger((ConstructionType)constructionType))
            {
                return CounterCrossHeatExchangerService.GetPossiblePlateLengthTypes(blocMaterialType, casingType, (ConstructionType)constructionType);
            }
            else
            {
                PlattentauscherTypen.Blockmaterial blockMaterial = (PlattentauscherTypen.Blockmaterial)blocMaterialType;
                PlattentauscherTypen.Gehäusetyp gehäuseTyp = (PlattentauscherTypen.Gehäusetyp)casingType;
                PlattentauscherTypen.Baureihe baureihe = HoleBaureiheVonConstructionType((PlattentauscherTypen.KonstruktionsTyp)constructionType);
                List<int> possiblePolySizesInclFlagesSizes = PlattentauscherUtilities.HoleKanten(HoleUntertypVonBlockMaterialUndConstructionType(blockMaterial, (PlattentauscherTypen.KonstruktionsTyp)constructionType), blockMaterial, gehäuseTyp, baureihe, null, null);
                return Utilities.ConvertInt32ListToString(possiblePolySizesInclFlagesSizes);
            }
        }

        /// <summary>
        /// Same lookup as the public GetPossiblePlateDistanceTypes, made static for use in
        /// Validieren.
        /// </summary>
        private static string GetPossiblePlateDistanceTypesInternal(int blocMaterialType, int constructionType, int plateLengthType)
        {
            if (CounterCrossHeatExchangerService.IsCounterCrossHeatExchanger((ConstructionType)constructionType))
            {
                return CounterCrossHeatExchangerService.GetPossiblePlateDistanceTypes(blocMaterialType, plateLengthType, (ConstructionType)constructionType);
            }
            else
            {
                PlattentauscherTypen.Blockmaterial blockMaterial = (PlattentauscherTypen.Blockmaterial)blocMaterialType;
                PlattentauscherTypen.Baureihe baureihe = HoleBaureiheVonConstructionType((PlattentauscherTypen.KonstruktionsTyp)constructionType);
                List<int> possiblePlateDistancesInclFlagesSizes = PlattentauscherUtilities.HoleAbstände(HoleUntertypVonBlockMaterialUndConstructionType(blockMaterial, (PlattentauscherTypen.KonstruktionsTyp)constructionType), blockMaterial, baureihe, plateLengthType);
                return Utilities.ConvertInt32ListToString(possiblePlateDistancesInclFlagesSizes);
            }
        }

        /// <summary>
        /// True for SCCooling and SCPHE. The public Calculate uses it on the raw construction type,
        /// before any HE exists.
        /// </summary>
        private static bool IstSoftcoolProdukt(KonstruktionsTyp constructionType)
        {
            return constructionType == PlattentauscherTypen.KonstruktionsTyp.SCCooling || constructionType == PlattentauscherTypen.KonstruktionsTyp.SCPHE;
        }

        #endregion
    }
}
