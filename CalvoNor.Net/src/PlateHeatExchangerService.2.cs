/*
 * Turns a plate heat exchanger request into result XML for COM clients, using plain strings for
 * both input and output. Calculate parses the request XML and fills an HE exchanger with flows,
 * air states, construction and bypass data. It then validates the exchanger and returns either one
 * result or, when a SearchCriteria element is present, every candidate found. Counter-cross
 * construction types, and warning or note codes from the counter-cross message enum, go to
 * CounterCrossHeatExchangerService instead. Errors are not thrown to the caller but returned as
 * error XML from PlateHeatExchangerHelper.GetErrorXml, with WinpolyException types carried as
 * numeric codes. The first calculation in a process loads the shared AllgemeineParameter settings,
 * and every calculation reloads price factors for its customer and data path.
 */
#pragma warning disable 436

using System;
using System.IO;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using RekPlus.Software.Component.License;
using CalvoNor.Net;

namespace CalvoNor.Net
{
    /// <summary>
    /// WinPoly Dienst-Schnittstelle mit folgenden Funktionen:
    /// <list type="Bullet">
    /// <item><description><see cref="Calculate"/> Berechnung der Bilanzdaten eines Plattentauschers
    /// (Rück-/Abluftdaten, Ventilatorleistung, Kühler-, erhitzerleistung, Leistung des Nachverwärmers)</description></item>
    /// <item><description><see cref="GetPossiblePlateLengthTypes"/> Liefert die möglichen Kanten-Längen Typen für gegebene Daten.</description></item>
    /// <item><description><see cref="GetPossiblePlateDistanceTypes"/> Liefert die möglichen Plattenabstände für gegebene Daten. </description></item>
    /// <item><description><see cref="GetWarningText"/> Liefert den Text zu einem Warning Code.</description></item>
    /// <item><description><see cref="GetNoteText"/> Liefert den Text zu einem Hinweis code.</description></item>
    /// </list>
    /// </summary>
    [Guid("C436F0E0-5FC4-47F7-80DB-C0B77068695E")]
    [ProgId("Evbeto.WinPoly.Net.PlateHeatExchangerService")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class PlateHeatExchangerService
    {
        /// <summary>
        /// Hauptmethode mit deren Hilfe Berechnungen durchgeführt werden können.
        /// </summary>
        /// <param name="inParametersXml">
        /// Eingabeparameter als XML Dokument.
        /// 
        /// Aufbau:
        /// <code>
        ///   &lt;XXX-Request customerID="1234512" dataPath="c:\Data"&gt;
        ///   &lt;DeviceDescription&gt;
        ///     &lt;Type constructionType="CA" plateLengthType="57" plateDistanceSupplyAirType="21" plateDistanceExhaustAirType="21" width="900"/&gt;
        ///     &lt;Construction blocMaterialType="AL" sealingType="Cark" additionallyTightened="false" casingType="Anflanschtyp"
        ///                      casingMaterial="verzinkterStahl" platesLayoutType="Stehend" inSeries="true" widthDevided="false"/&gt;
        ///     &lt;Bypass /&gt;
        ///   &lt;/DeviceDescription&gt;
        ///   &lt;FlowParameters&gt;
        ///     &lt;Supply flow="5903" temperature="10" relativeHumidity="50" /&gt;
        ///     &lt;Exhaust flow="5763" temperature="23" relativeHumidity="50" /&gt;
        ///   &lt;/FlowParameters&gt;
        ///   &lt;Environment pressure="94500" pressureDifference="100"/&gt;
        /// &lt;/XXX-Request&gt;
        /// </code>
        /// 2. dataPath ist der Pfad zum SEP-konform aufgebauten Datenverzeichnis
        ///    an dem sich das WinPoly zugehörige Verzeichnis befindet.
        /// 3. constructionType
        ///    <list type="Bullet">
        ///    <item><description>CR</description></item>
        ///    <item><description>CV</description></item>
        ///    <item><description>CA</description></item>
        ///    <item><description>RekPlus</description></item>
        ///    <item><description>AN</description></item>
        ///    </list>
        /// 4. blocMaterialType
        ///    <list type="Bullet">
        ///    <item><description>AL</description></item>
        ///    <item><description>AH</description></item>
        ///    <item><description>PP</description></item>
        ///    <item><description>AAl</description></item>
        ///    <item><description>PVC</description></item>
        ///    <item><description>Es</description></item>
        ///    </list>
        /// 5. sealingType
        ///    <list type="Bullet">
        ///    <item><description>Cark</description></item>
        ///    <item><description>Roehr</description></item>
        ///    <item><description>Silik</description></item>
        ///    </list>
        /// 6. casingType
        ///    <list type="Bullet">
        ///    <item><description>Einbautyp</description></item>
        ///    <item><description>Anflanschtyp</description></item>
        ///    </list>
        /// 7. casingMaterial
        ///    <list type="Bullet">
        ///    <item><description>verzinkterStahl</description></item>
        ///    <item><description>edelstahl</description></item>
        ///    <item><description>kunststoff</description></item>
        ///    <item><description>aluminium</description></item>
        ///    </list>
        /// 8. platesLayoutType
        ///    <list type="Bullet">
        ///    <item><description>Stehend</description></item>
        ///    <item><description>Liegend</description></item>
        ///    </list>
        /// 9. flowType:
        ///    <list type="Bullet">
        ///    <item><description>trueVolumeFlow</description></item>
        ///    <item><description>effectiveVolumeFlow</description></item>
        ///    <item><description>massFlow</description></item>
        ///    </list>
        /// </param>
        /// <returns>
        /// Ergebnisse der Berechnung als XML Dokument.
        /// 
        /// Aufbau:
        /// <code>
        /// &lt;PlateHeatExchangerResult errorCode="" warningCodes="" noteCodes=""&gt;
        ///   &lt;CommonResults ... &gt;
        ///     &lt;Supply ... /&gt;
        ///     &lt;Exhaust ... /&gt;
        ///   &lt;/CommonResults&gt;
        ///   &lt;Dimensions ... /&gt;
        ///   &lt;InResults&gt;
        ///     &lt;Supply ... /&gt;
        ///     &lt;Exhaust ... /&gt;
        ///   &lt;/InResults&gt;
        ///   &lt;OutResults&gt;
        ///     &lt;Supply ... /&gt;
        ///     &lt;Exhaust ... /&gt;
        ///   &lt;/OutResults&gt;
        /// &lt;/PlateHeatExchangerResult&gt;
        /// 
        ///    Bei einer Suche werden die Ergebnisse in &lt;PlateHeatExchangerResults&gt; zusammengefasst.
        ///    
        ///    Die Attribute von CommonResults sind
        ///    <list type="Table">
        ///    <item><description>productType: Produktbezeichnung</description></item>
        ///    <item><description>energyEfficiencyInPercentage: Leistungszahl</description></item>
        ///    <item><description>energyClass: Energieklasse gemäß EN 13053</description></item>
        ///    <item><description>maxPressureDifference: Maximaler Differenzdruck gemäß EN 308</description></item>        
        ///    <item><description>pressureDropIncreaseAbsolute: Absoluter Druckverlust</description></item>   
        ///    <item><description>pressureDropIncreasePercentage: Relativer Druckverlust</description></item>
        ///    <item><description>leakageEATR: Leckage EATR gemäß EN 308</description></item> 
        ///    <item><description>leakageOACF: Leckage OACF gemäß EN 308</description></item>        
        ///    <item><description>weightInKg: Gewicht</description></item>  
        ///    <item><description>startOfFreezing: Einfriergrenze</description></item>
        ///    <item><description>bypassPressureDropInPa: DRuckverlust im Bypass gemäss EN 308</description></item>        
        ///    <item><description>bypassFaceVelocityInMeterPerSecond: Anströmungsgeschwindigkeit im Bypass gemäss EN 308</description></item>
        ///    <item><description>supplyAirCooling: Temperatur Außenluftaustritt</description></item>   
        ///    <item><description>waterDemandInKgPerHour: Wasserbedarf</description></item>   
        ///    <item><description>totalEffectivenessDryInPercentage: Sensibler Wirkungsgrad trocken</description></item>   
        ///    <item><description>totalEffectivenessWetInPercentage: Sensibler Wirkungsgrad feucht</description></item>
        ///    <item><description>heatRecoveryFigureDryInPercentage: Rückwärmzahl trocken gemäß EN 308</description></item>
        ///    <item><description>heatRecoveryFigureWetInPercentage: Rückwärmzahl feucht gemäß EN 308 </description></item>
        ///    <item><description>totalEffectivenessInPercentage: Sensibler Wirkungsgrad ges. (Vapobloc) </description></item>
        ///    <item><description>latentEffectivenessInPercentage: LatenterWirkungsgrad (Vapobloc) </description></item>
        ///    <item><description>humidityEfficiencyInPercentage: Feuchteübertragungs-Wirkungsgrad (Vapobloc) </description></item>
        ///    <item><description>erpThermalEfficiencyInPercentage: Thermischer Wirkungsgrad gemäß ERP2018 </description></item>
        ///    <item><description>erp2018Qualified: Erfüllung ERP2018 </description></item>
        ///    </list>
        ///    
        ///    Die Attribute von Supply und Exhaust sind
        ///    <list type="Table">
        ///    <item><description>pressureDropInPa: Druckverlust in Pa</description></item>
        ///    <item><description>standardPressureDropInPa: Druckverlust bei Nominalvolumenstrom in Pa</description></item>
        ///    <item><description>faceVelocityInMeterPerSecond: Anströmgeschwindigkeit in m/s</description></item>
        ///    <item><description>condensateInLitresPerHour: Kondensatmenge in l/h</description></item>
        ///    </list>
        ///    
        ///    Die Attribute von Dimensions sind
        ///    <list type="Table">
        ///    <item><description>length: Länge von Außenluft- und Fortluftwärmetauscher in mm</description></item>
        ///    <item><description>height: Höhe mm</description></item>
        ///    <item><description>width: Breite mm</description></item>
        ///    <item><description>diagonal: Diagonale der Fronfläche mm (gemäß Leitfaden ER und Hygiene)</description></item>
        ///    <item><description>constructionLength: Baulänge des Plattentauschers in mm (inkl. Flanschen Rück- und Abluft)</description></item>
        ///    <item><description>plateDistanceExhaust: Plattenabstand Abluft in mm</description></item>
        ///    <item><description>plateDistanceSupply: Plattenabstand Außenluft in mm</description></item>
        ///    <item><description>flangeWidth: Flanschbreite in mm</description></item>
        ///    <item><description>activeWidth: Aktive Breite</description></item>
        ///    <item><description>widthDivided: Breite geteilt</description></item>
        ///    <item><description>bypassLength: Effektive Höhe des Bypass in mm</description></item>
        ///    </list>
        ///    
        ///    Die Attribute von InResults/Supply und InResults/Exhaust sind
        ///    <list type="Table">
        ///    <item><description>volumeFlowInCubicMetrePerHour: Volumenstrom nach Plattentauschereintritt in m3/h</description></item>
        ///    <item><description>massFlowInKgPerSecond: Massenstrom in kg/s</description></item>
        ///    <item><description>densityInKgPerCubicDecimeter: Dichte in kg/m3</description></item>
        ///    <item><description>enthalpyInKJPerKg: Enthalpie in kJ/kg</description></item>
        ///    <item><description>absoluteHumidityInGrammPerKg: Absolute Feuchte in g/kg</description></item>
        ///    <item><description>relativeHumidityInPercentage: Relative Feuchte in Prozent</description></item>
        ///    </list>  
        ///    
        ///    Die Attribute von OutResults/Supply und OutResults/Exhaust sind
        ///    <list type="Table">
        ///    <item><description>volumeFlowInCubicMetrePerHour: Volumenstrom nach Plattentauscheraustritt in m3/h</description></item>
        ///    <item><description>massFlowInKgPerSecond: Massenstrom in kg/s</description></item>
        ///    <item><description>densityInKgPerCubicDecimeter: Dichte in kg/m3</description></item>
        ///    <item><description>enthalpyInKJPerKg: Enthalpie in kJ/kg</description></item>
        ///    <item><description>absoluteHumidityInGrammPerKg: Absolute Feuchte in g/kg</description></item>
        ///    <item><description>relativeHumidityInPercentage: Relative Feuchte in Prozent</description></item>
        ///    <item><description>temperature: Temperatur in °C</description></item>
        ///    </list>
        /// </returns>
        [ComVisible(true)]
        public string Calculate(string inParametersXml)
        {
            // A new document is built on every call, so two calls share no parsed state; only the
            // static AllgemeineParameter settings persist between them.
            XmlDocument inParamsDocument = new XmlDocument();

            // XML Parsing
            try
            {
                // LoadXml throws on malformed text, so a parse failure is reported separately from
                // any failure in the calculation itself.
                inParamsDocument.LoadXml(inParametersXml);
            }
            catch (Exception ex)
            {
                // Parse failures come back as XmlParsingError with the parser's message; the
                // caller always receives an XML string and never an exception.
                return PlateHeatExchangerHelper.GetErrorXml(ex.Message, ErrorCode.XmlParsingError);
            }

            // Berechnung
            try
            {
                // The third argument is false for elements used without a null check and true for
                // SearchCriteria and Bypass, which are checked for null before use.
                var deviceDescriptionElement = XmlUtilities.GetFirstElement(inParamsDocument.DocumentElement, "DeviceDescription", false);
                // The Type element supplies constructionType, which falls back to CA when absent,
                // and later the plate length, both plate distance types and the width.
                var typeElement = XmlUtilities.GetFirstElement(deviceDescriptionElement, "Type", false);

                // construction type is needed to handle the counter cross heat exchangers differently...
                PlattentauscherTypen.KonstruktionsTyp constructionType = XmlUtilities.GetAttributeAsEnum<PlattentauscherTypen.KonstruktionsTyp>(typeElement, "constructionType", PlattentauscherTypen.KonstruktionsTyp.CA);

                // Suchkriterien einlesen
                var searchCriteriaXmlElement = XmlUtilities.GetFirstElement(inParamsDocument.DocumentElement, "SearchCriteria", true);
                // searchCriteria stays null when the request has no SearchCriteria element, and
                // the private Calculate treats null as a single calculation instead of a search.
                SearchCriteria searchCriteria = null;
                if (searchCriteriaXmlElement != null)
                {
                    // maxEff is assigned on every branch below, so the compiler accepts it without
                    // an initial value; wetRecoveryRatio stays null only in the generic branch.
                    double maxEff;
                    bool? wetRecoveryRatio = null;

                    // The minimum heat recovery figure is looked up in a fixed order: the generic
                    // attribute first, then the wet one, then the dry one. An explicit value of 0
                    // counts as absent and moves on to the next attribute.
                    var oldMinHeatRecoveryFigureInPercentage = XmlUtilities.GetAttributeAsDouble(searchCriteriaXmlElement, "minHeatRecoveryFigureInPercentage", 0d);
                    if (oldMinHeatRecoveryFigureInPercentage == 0)
                    {
                        oldMinHeatRecoveryFigureInPercentage = XmlUtilities.GetAttributeAsDouble(searchCriteriaXmlElement, "minHeatRecoveryFigureWetInPercentage", 0d);
                        // The wet flag is set before the wet value is known to be nonzero; if the
                        // wet value is also 0, the dry branch overwrites the flag with false. So
                        // wet 0 with dry 65 gives min 65 and a flag of false.
                        wetRecoveryRatio = true;
                        if (oldMinHeatRecoveryFigureInPercentage == 0)
                        {
                            // In the dry branch an absent maximum defaults to 0, whereas the
                            // generic and wet branches default the maximum to the minimum just
                            // read.
                            oldMinHeatRecoveryFigureInPercentage = XmlUtilities.GetAttributeAsDouble(searchCriteriaXmlElement, "minHeatRecoveryFigureDryInPercentage", 0d);
                            maxEff = XmlUtilities.GetAttributeAsDouble(searchCriteriaXmlElement, "maxHeatRecoveryFigureDryInPercentage", 0d);
                            wetRecoveryRatio = false;
                        }
                        else
                        {
                            // An absent wet maximum takes the minimum, so
                            // minHeatRecoveryFigureWetInPercentage="70" alone gives a range from
                            // 70 to 70.
                            maxEff = XmlUtilities.GetAttributeAsDouble(searchCriteriaXmlElement, "maxHeatRecoveryFigureWetInPercentage",
                                                                       oldMinHeatRecoveryFigureInPercentage);
                        }
                    }
                    else
                    {
                        // The generic branch leaves wetRecoveryRatio null, and
                        // ErzeugeSuchErgebnisXml then picks wet or dry from the product type.
                        maxEff = XmlUtilities.GetAttributeAsDouble(searchCriteriaXmlElement, "maxHeatRecoveryFigureInPercentage",
                                                                   oldMinHeatRecoveryFigureInPercentage);
                    }

                    // A single maxPressureDropInPa attribute applies to both air sides and takes
                    // precedence over the per-side attributes.
                    var oldMaxPressureDifferenceInPa = XmlUtilities.GetAttributeAsDouble(searchCriteriaXmlElement, "maxPressureDropInPa", 0d);

                    double maxPressureDropExhaustAir;
                    double maxPressureDropSupplyAir;
                    // For example, maxPressureDropInPa="150" sets both limits to 150 even if
                    // maxPressureDropInPaSupplyAir is also present; only a value of 0 or an absent
                    // attribute lets the per-side attributes apply.
                    if (oldMaxPressureDifferenceInPa != 0)
                    {
                        maxPressureDropExhaustAir = oldMaxPressureDifferenceInPa;
                        maxPressureDropSupplyAir = oldMaxPressureDifferenceInPa;
                    }
                    else
                    {
                        // Per-side limits default to 0 when their attributes are absent.
                        maxPressureDropSupplyAir = XmlUtilities.GetAttributeAsDouble(searchCriteriaXmlElement, "maxPressureDropInPaSupplyAir", 0d);
                        maxPressureDropExhaustAir = XmlUtilities.GetAttributeAsDouble(searchCriteriaXmlElement, "maxPressureDropInPaExhaustAir", 0d);
                    }

                    // maxExtent of 0, whether absent or explicit, becomes null below, and null
                    // tells the search that no maximum diagonal is set.
                    var maxExtent = XmlUtilities.GetAttributeAsDouble(searchCriteriaXmlElement, "maxExtent", 0d);

                    // Arguments go in constructor order: minimum, maximum, wet flag, extent, then
                    // supply before exhaust pressure drop. This is the reverse of the
                    // exhaust-then-supply order used when the local variables were declared.
                    searchCriteria = new SearchCriteria(
                        oldMinHeatRecoveryFigureInPercentage,
                        maxEff,
                        wetRecoveryRatio,
                        (maxExtent == 0 ? (double?)null : maxExtent),
                        maxPressureDropSupplyAir,
                        maxPressureDropExhaustAir);
                }

                // The cast converts the enum by its underlying number, so both enums must give a
                // construction the same integer value. Counter-cross types take the whole document
                // and the criteria, and none of the parsing below runs for them.
                if (CounterCrossHeatExchangerService.IsCounterCrossHeatExchanger((ConstructionType)constructionType))
                {
                    return CounterCrossHeatExchangerService.Calculate(
                        inParamsDocument,
                        searchCriteria);
                }

                // customerID and dataPath become null when absent and are only used to load price
                // factors in the private Calculate.
                var kundenID = XmlUtilities.GetAttributeAsString(inParamsDocument.DocumentElement, "customerID", null);
                var dataPath = XmlUtilities.GetAttributeAsString(inParamsDocument.DocumentElement, "dataPath", null);

                // Umgebungsbedingungen einlesen
                var environmentElement = XmlUtilities.GetFirstElement(inParamsDocument.DocumentElement, "Environment", false);

                double pressureEnvironment;
                // A level attribute takes precedence over pressure; the level is converted through
                // HX and its P0 becomes the ambient pressure used from here on.
                if (environmentElement.HasAttribute("level"))
                {
                    var level = XmlUtilities.GetAttributeAsDouble(environmentElement, "level", 0d);

                    var hx = new HX(level);
                    pressureEnvironment = hx.P0;
                }
                else
                {
                    // Without level or pressure, the ambient pressure becomes 0.
                    pressureEnvironment = XmlUtilities.GetAttributeAsDouble(environmentElement, "pressure", 0d);
                }

                // pressureDifference defaults to 0 and is stored on the exchanger as
                // DifferenzDruck.
                double pressureDifference = XmlUtilities.GetAttributeAsDouble(environmentElement, "pressureDifference", 0d);
                AllgemeineTypen.VolumenstromTyp calculationMethod;
                // A flowType string is mapped through AllgemeineTypen.HoleStromTypVonFlowType.
                // Otherwise the calculationMethod attribute is parsed as the enum directly, with
                // no fallback value.
                if (environmentElement.HasAttribute("flowType"))
                {
                    calculationMethod = AllgemeineTypen.HoleStromTypVonFlowType(
                        environmentElement.GetAttribute("flowType"));
                }
                else
                {
                    calculationMethod = XmlUtilities.GetAttributeAsEnum<AllgemeineTypen.VolumenstromTyp>(environmentElement, "calculationMethod");
                }

                // Belegung der Tauscherdaten
                var flowParametersElement = XmlUtilities.GetFirstElement(inParamsDocument.DocumentElement, "FlowParameters", false);

                #region Außenluft

                XmlElement supplyElement = XmlUtilities.GetFirstElement(flowParametersElement, "Supply", false);
                // The two-argument overloads used for flow, temperature and humidity pass no
                // fallback value, unlike the three-argument calls elsewhere in this method.
                double supplyFlow = XmlUtilities.GetAttributeAsDouble(supplyElement, "flow");
                double supplyTemperature = XmlUtilities.GetAttributeAsDouble(supplyElement, "temperature");
                double supplyRelativeHumidity = XmlUtilities.GetAttributeAsDouble(supplyElement, "relativeHumidity");
                #endregion

                #region Abluft

                // Exhaust air is read in the same way as supply air and needs the same three
                // attributes.
                XmlElement exhaustElement = XmlUtilities.GetFirstElement(flowParametersElement, "Exhaust", false);
                double exhaustFlow = XmlUtilities.GetAttributeAsDouble(exhaustElement, "flow");
                double exhaustTemperature = XmlUtilities.GetAttributeAsDouble(exhaustElement, "temperature");
                double exhaustRelativeHumidity = XmlUtilities.GetAttributeAsDouble(exhaustElement, "relativeHumidity");

                #endregion

                #region Construction Daten

                XmlElement constructionElement = XmlUtilities.GetFirstElement(deviceDescriptionElement, "Construction", false);
                // The bloc material and sealing type are read with no fallback value. The bloc
                // material also decides the default for additionallyTightened on the next lines.
                var blockMaterialType = XmlUtilities.GetAttributeAsEnum<PlattentauscherTypen.Blockmaterial>(constructionElement, "blocMaterialType");
                var sealingType = XmlUtilities.GetAttributeAsEnum<PlattentauscherTypen.Dichtstoff>(constructionElement, "sealingType");
                // When additionallyTightened is absent, it defaults to true for plastic blocs and
                // for Softcool constructions (SCCooling, SCPHE), and to false otherwise.
                // Validieren later requires it for those cases.
                var additionallyTightened = XmlUtilities.GetAttributeAsBoolean(constructionElement, "additionallyTightened", PlattentauscherTypen.IstKunststoffBlock(blockMaterialType) || IstSoftcoolProdukt(constructionType));
                // Casing type falls back to Einbautyp, plate layout to Stehend and inSeries to
                // false, while casing material is required.
                var casingType = XmlUtilities.GetAttributeAsEnum<PlattentauscherTypen.Gehäusetyp>(constructionElement, "casingType", PlattentauscherTypen.Gehäusetyp.Einbautyp);
                var casingMaterial = XmlUtilities.GetAttributeAsEnum<PlattentauscherTypen.Gehäusematerial>(constructionElement, "casingMaterial");
                var platesLayoutType = XmlUtilities.GetAttributeAsEnum<PlattentauscherTypen.Plattenanordnung>(constructionElement, "platesLayoutType", PlattentauscherTypen.Plattenanordnung.Stehend);
                var inSeries = XmlUtilities.GetAttributeAsBoolean(constructionElement, "inSeries", false);
                var widthDivided = false;
                // If the element carries widthDevided, the spelling used in the documented
                // request, that attribute decides and widthDivided is ignored. Otherwise
                // widthDivided is read, defaulting to false.
                if (constructionElement.HasAttribute("widthDevided"))
                {
                    widthDivided = XmlUtilities.GetAttributeAsBoolean(constructionElement, "widthDevided", false);
                }
                else
                {
                    widthDivided = XmlUtilities.GetAttributeAsBoolean(constructionElement, "widthDivided", false);
                }

                #endregion

                #region Bypass

                XmlElement bypassElement = XmlUtilities.GetFirstElement(deviceDescriptionElement, "Bypass", true);
                // A bypass description without a bypass is built first from the casing, the
                // material and the Softcool flag. A Bypass element, if present, is deserialized
                // into that same object, so attributes it omits keep these defaults.
                BypassBeschreibung bypass = HE.ErzeugeBypassBeschreibungOhneBypass(casingType, blockMaterialType, IstSoftcoolProdukt(constructionType));
                if (bypassElement != null)
                {
                    BypassBeschreibungSerializer.Deserialize(bypassElement, bypass);
                }

                #endregion

                // The plate length and both distance types default to 0, while width has no
                // fallback value. With every type missing, Evbetotyp later becomes "0000.00".
                int plateLengthType = XmlUtilities.GetAttributeAsInt32(typeElement, "plateLengthType", 0);
                int plateDistanceSupplyAirType = XmlUtilities.GetAttributeAsInt32(typeElement, "plateDistanceSupplyAirType", 0);
                int plateDistanceExhaustAirType = XmlUtilities.GetAttributeAsInt32(typeElement, "plateDistanceExhaustAirType", 0);
                int width = XmlUtilities.GetAttributeAsInt32(typeElement, "width");

                // From here on, the private overload works on typed values only; the XML has been
                // consumed completely.
                return Calculate(kundenID, dataPath,
                                 supplyFlow, supplyTemperature, supplyRelativeHumidity,
                                 exhaustFlow, exhaustTemperature, exhaustRelativeHumidity,
                                 pressureEnvironment, calculationMethod, pressureDifference,
                                 blockMaterialType, sealingType, additionallyTightened, casingType, casingMaterial, platesLayoutType, inSeries, widthDivided, bypass,
                                 plateLengthType, plateDistanceSupplyAirType, plateDistanceExhaustAirType, width, constructionType, searchCriteria);
            }
            catch (Exception ex)
            {
                // Validation and calculation errors raised as WinpolyException, including those
                // from the counter-cross path and the search path, become CalculationError and
                // carry their exception type as an integer.
                WinpolyException winpolyException = ex as WinpolyException;
                if (winpolyException != null)
                {
                    return PlateHeatExchangerHelper.GetErrorXml(winpolyException.Message,
                                                                ErrorCode.CalculationError, winpolyException.ExceptionTypeAsInt32);
                }

                // Fehler, die aufgrund nicht vorhandener Felder in der XML auftreten können 
                var argumentException = ex as ArgumentException;
                // Argument errors, which the existing note ties to missing XML fields, are
                // reported as XmlParsingError with their own message.
                if (argumentException != null)
                {
                    return PlateHeatExchangerHelper.GetErrorXml(argumentException.Message,
                                                                ErrorCode.XmlParsingError);
                }

                // Every other exception type also ends up as XmlParsingError, even when it comes
                // from the calculation rather than from the XML.
                return PlateHeatExchangerHelper.GetErrorXml(ex.Message, ErrorCode.XmlParsingError);
            }
        }

        /// <summary>
        /// Liefert die möglichen Kanten-Längen Typen für gegebene Daten.
        /// </summary>
        /// <param name="blocMaterialType">Blockmaterial (siehe Calculate)</param>
        /// <param name="casingType">Gehäusetyp (siehe Calculate)</param>
        /// <param name="constructionType">Konstruktionstyp (siehe Calculate)</param>
        /// <returns>Liste der möglichen Typen, die für Plattenlänge verwendet werden können.</returns>
        [ComVisible(true)]
        public string GetPossiblePlateLengthTypes(
            int blocMaterialType, int casingType, int constructionType)
        {
            // Counter-cross types are answered by CounterCrossHeatExchangerService, and the plate
            // lookup is skipped.
            if (CounterCrossHeatExchangerService.IsCounterCrossHeatExchanger((ConstructionType)constructionType))
            {
                return CounterCrossHeatExchangerService.GetPossiblePlateLengthTypes(blocMaterialType, casingType, (ConstructionType)constructionType);
            }

            // The integers are cast to enums without a range check, so a number that is not a
            // defined member still passes into HoleKanten.
            var blocMaterialTypeAsEnum = (PlattentauscherTypen.Blockmaterial)blocMaterialType;
            var casingTypeAsEnum = (PlattentauscherTypen.Gehäusetyp)casingType;
            // The construction type decides both the series (AN or CA) and, together with the
            // material, the exchanger subtype handed to HoleKanten.
            var baureihe = HoleBaureiheVonConstructionType((PlattentauscherTypen.KonstruktionsTyp)constructionType);
            var kanten = PlattentauscherUtilities.HoleKanten(
                                    HoleUntertypVonBlockMaterialUndConstructionType(blocMaterialTypeAsEnum, (PlattentauscherTypen.KonstruktionsTyp)constructionType), 
                                    blocMaterialTypeAsEnum,
                                    casingTypeAsEnum,
                                    baureihe,
                                    null,
                                    null);
            // The length types come back as one string in the format of
            // Utilities.ConvertInt32ListToString, and OutputAllTypes reads it back with
            // GetListFromString.
            return Utilities.ConvertInt32ListToString(kanten);
        }

        /// <summary>
        /// Liefert die möglichen Plattenabstände für gegebene Daten. 
        /// </summary>
        /// <param name="blocMaterialType">Blockmaterial (siehe Calculate)</param>
        /// <param name="constructionType">Konstruktionstyp (siehe Calculate)</param>
        /// <param name="plateLengthType">Plattenlänge (siehe GetPossiblePlateLengthTypes)</param>
        /// <returns>Liste der möglichen Typen, die für Plattenabstand genutzt werden können.</returns>
        [ComVisible(true)]
        public string GetPossiblePlateDistanceTypes(
            int blocMaterialType, int constructionType, int plateLengthType)
        {
            if (CounterCrossHeatExchangerService.IsCounterCrossHeatExchanger((ConstructionType)constructionType))
            {
                // Unlike the length query, this forwards plateLengthType instead of a casing type,
                // because distances depend on material, construction and length only.
                return CounterCrossHeatExchangerService.GetPossiblePlateDistanceTypes(blocMaterialType, plateLengthType, (ConstructionType)constructionType);
            }

            var blocMaterialTypeAsEnum = (PlattentauscherTypen.Blockmaterial)blocMaterialType;
            var baureihe = HoleBaureiheVonConstructionType((PlattentauscherTypen.KonstruktionsTyp)constructionType);
            // HoleAbstände gets the subtype, the material, the series and the chosen length type,
            // and its integer list is returned as a single string.
            var abstände = PlattentauscherUtilities.HoleAbstände(
                HoleUntertypVonBlockMaterialUndConstructionType(blocMaterialTypeAsEnum, (PlattentauscherTypen.KonstruktionsTyp)constructionType),
                   blocMaterialTypeAsEnum, baureihe, plateLengthType);
            return Utilities.ConvertInt32ListToString(abstände);
        }

        /// <summary>
        /// Output all possible types for development purposes.
        /// </summary>
        internal static string OutputAllTypes()
        {
            // The table starts with a blank line, followed by one section for installation casings
            // and one for flange casings.
            var builder = new StringBuilder();
            builder.AppendLine();

            builder.AppendLine("Installation types *************************************************************************");
            builder.AppendLine();

            // Each call appends a header and its rows for one construction type combined with the
            // installation casing.
            OutputAllTypes(builder, ConstructionType.Default, CasingType.Installation);
            OutputAllTypes(builder, ConstructionType.AN, CasingType.Installation);
            OutputAllTypes(builder, ConstructionType.Softcool_PHE, CasingType.Installation);
            OutputAllTypes(builder, ConstructionType.CR, CasingType.Installation);
            OutputAllTypes(builder, ConstructionType.CV, CasingType.Installation);
            OutputAllTypes(builder, ConstructionType.CK, CasingType.Installation);

            builder.AppendLine();

            builder.AppendLine("Flage types *************************************************************************");
            builder.AppendLine();

            // Only Default, AN and Softcool_PHE are listed with flange casings, a shorter set than
            // the installation section above.
            OutputAllTypes(builder, ConstructionType.Default, CasingType.Flange);
            OutputAllTypes(builder, ConstructionType.AN, CasingType.Flange);
            OutputAllTypes(builder, ConstructionType.Softcool_PHE, CasingType.Flange);

            return builder.ToString();
        }

        internal static void OutputAllTypesForDebugging()
        {
            var builder = new StringBuilder();
        }

        /// <summary>
        /// Builds the rows for one construction and casing: for each plate length, materials that
        /// allow exactly the same distance list are merged into one row.
        /// </summary>
        internal static void OutputAllTypes(StringBuilder sb, ConstructionType constructionType, CasingType casingType)
        {
            OutputHeader(sb, constructionType, casingType);
            // An instance is created because the public length and distance queries are instance
            // methods, while this method is static.
            var calculator = new PlateHeatExchangerService();

            var allPlateLengthsForConstructionType = new List<int>();
            var validConstructionTypes = new List<BlocMaterialType>();
            var constructionTypeToMaterials = new Dictionary<BlocMaterialType, List<int>>();

            // Every bloc material enum value is queried, and a material with no lengths simply
            // contributes nothing.
            foreach (BlocMaterialType material in Enum.GetValues(typeof(BlocMaterialType)))
            {
                // The returned string is parsed back into integers so the lengths can be merged
                // and sorted numerically.
                var possiblePlateLenghts = GetListFromString(calculator.GetPossiblePlateLengthTypes((int)material, (int)casingType, (int)constructionType));

                // we handle this differently, we set the possible plate length to empty... note that for softcool products we do not have any pp/pvc blocs we do not care about it...
                if(
                    constructionType == ConstructionType.AN
                    || constructionType == ConstructionType.Softcool_Cooling
                    || constructionType == ConstructionType.Softcool_PHE
                )
                {
                    // For AN and Softcool constructions, plastic and Vapobloc materials are given
                    // an empty length list, so they never appear in those sections of the table.
                    if(PlattentauscherTypen.IstKunststoffBlock((PlattentauscherTypen.Blockmaterial)material) || PlattentauscherTypen.IstVapoblocBlock((PlattentauscherTypen.Blockmaterial)material))
                    {
                        possiblePlateLenghts = new List<int>();
                    }                    
                }

                // Each material gets an entry, even when its list is empty, so the lookup by
                // material below never misses.
                constructionTypeToMaterials.Add(material, possiblePlateLenghts);

                // A material is added to validConstructionTypes only when it has at least one
                // length, because the inner loop body never runs for an empty list.
                foreach (var x in possiblePlateLenghts)
                {
                    if (!allPlateLengthsForConstructionType.Contains(x))
                    {
                        allPlateLengthsForConstructionType.Add(x);
                    }

                    if (!validConstructionTypes.Contains(material))
                    {
                        validConstructionTypes.Add(material);
                    }
                }
            }

            // Sorting the union of lengths makes the rows come out in ascending plate length,
            // whatever order the materials were queried in.
            allPlateLengthsForConstructionType.Sort();

            foreach (int plateLength in allPlateLengthsForConstructionType)
            {
                // The key is the whole distance string, so two materials share a row only when
                // their distance lists match exactly, character for character.
                var dict = new Dictionary<string, List<BlocMaterialType>>();

                foreach (var consType in validConstructionTypes)
                {
                    if (constructionTypeToMaterials[consType].Contains(plateLength))
                    {
                        // now we have to find out which plate distances are valid... string list :/
                        // I expect this to be a i32 result list...
                        var distancesToMaterials = calculator.GetPossiblePlateDistanceTypes((int)consType, (int)constructionType, plateLength);
                        // Materials with no distances for this length are left out, so a length
                        // can produce no rows at all.
                        if (!string.IsNullOrEmpty(distancesToMaterials))
                        {
                            List<BlocMaterialType> existingMaterials;

                            if (!dict.TryGetValue(distancesToMaterials, out existingMaterials))
                            {
                                existingMaterials = new List<BlocMaterialType>();
                                dict.Add(distancesToMaterials, existingMaterials);
                            }

                            existingMaterials.Add(consType);
                        }
                    }
                }

                // Each distinct distance list becomes one row that names all the materials sharing
                // it.
                foreach (var pair in dict)
                {
                    OutputRow(sb, constructionType, pair.Value, plateLength, pair.Key);
                }
            }
        }

        /// <summary>
        /// The column headings here must stay in the order that OutputRowString writes its values:
        /// construction, materials, length, distances.
        /// </summary>
        internal static void OutputHeader(StringBuilder sb, ConstructionType constructionType, CasingType casingType)
        {
            sb.AppendLine();
            sb.AppendLine("Construction: " + constructionType.ToString() + "; casing type:" + casingType + "------------------------------------------------");
            sb.AppendLine();
            sb.Append("Construction"); sb.Append('\t');
            sb.Append("Supported bloc materials"); sb.Append('\t');
            sb.Append("Plate length"); sb.Append('\t');
            sb.AppendLine("Plate distances");
        }

        private static void OutputRow(StringBuilder sb, ConstructionType constructionType, IEnumerable<BlocMaterialType> materials, int plateLength, string possiblePlateDistances)
        {
            // Starting from null marks the first material, so the separator goes only between
            // names: materials M1 and M2 give "M1;M2". An empty sequence leaves the value null.
            string materialString = null;

            foreach (var material in materials)
            {
                if (materialString != null)
                {
                    materialString = materialString + ";" + material;
                }
                else
                {
                    materialString = material.ToString();
                }
            }

            // The plate length is formatted with the invariant culture, so its digits do not
            // depend on the machine's regional settings.
            OutputRowString(sb, GetStringFromEnum(constructionType),
                materialString, plateLength.ToString(CultureInfo.InvariantCulture), possiblePlateDistances);
        }

        private static string GetStringFromEnum<T>(T value) where T : struct
        {
            // The enum's member name is used as text, or its number when the value has no named
            // member.
            return value.ToString();
        }

        private static void OutputRowString(StringBuilder sb, string constructionType, string material, string plateLength, string possiblePlateDistances)
        {
            // Columns are separated by tabs, and the row ends with a line break after the distance
            // list.
            sb.Append(constructionType); sb.Append('\t');
            sb.Append(material); sb.Append('\t');
            sb.Append(plateLength); sb.Append('\t');
            sb.AppendLine(possiblePlateDistances);
        }

        private static List<CasingType> GetCasingType(ConstructionType constructionType)
        {
            // CR, CV, RekPlus and both Softcool constructions get only the installation casing;
            // every other construction gets installation and flange.
            var list = new List<CasingType>();

            if (constructionType == ConstructionType.CR || constructionType == ConstructionType.CV
                || constructionType == ConstructionType.RekPlus || constructionType == ConstructionType.Softcool_Cooling || constructionType == ConstructionType.Softcool_PHE)
            {
                list.Add(CasingType.Installation);
            }
            else
            {
                list.Add(CasingType.Installation);
                list.Add(CasingType.Flange);
            }

            return list;
        }

        private static List<int> GetListFromString(string commaSeparatedList)
        {
            var list = new List<int>();

            // A null or empty string gives an empty list instead of a parse error, which is what a
            // material without lengths returns.
            if (string.IsNullOrEmpty(commaSeparatedList))
            {
                return list;
            }

            // The text is split on ';', the separator this code expects from the lists returned by
            // the length query. For example, "57; 63" becomes 57 and 63 after trimming.
            var values = commaSeparatedList.Split(';');

            foreach (var value in values)
            {
                // A piece that is not an integer makes Int32.Parse throw, and the exception leaves
                // OutputAllTypes unhandled.
                list.Add(Int32.Parse(value.Trim(), CultureInfo.InvariantCulture));
            }

            return list;
        }

        /// <summary>
        /// Liefert den Text zu einem Warning Code.
        /// </summary>
        /// <param name="warningCode">Warning Code</param>
        /// <returns>Warntext</returns>
        [ComVisible(true)]
        public string GetWarningText(int warningCode)
        {
            // The counter-cross message enum is checked first, so a code defined in both enums
            // always gets the counter-cross text.
            if (Enum.IsDefined(typeof(Gegenstrom.MeldungsId), warningCode))
                return CounterCrossHeatExchangerService.GetWarningText(warningCode);

            // Codes that are in neither enum give null, which the caller has to treat as unknown.
            if (!Enum.IsDefined(typeof(PlattentauscherUtilities.WarnungTyp), warningCode))
            {
                // es handelt sich um einen unbekannten Warning Code
                return null;
            }

            // The texts are in English, unlike the German identifiers, because they are returned
            // to clients.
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
                    return "Bloc material PP/PVC: Entering temperature exhaust air to high.";

                case PlattentauscherUtilities.WarnungTyp.KunststoffTemperaturEintrittAussenluftZuGross:
                    return "Bloc material PP/PVC: Entering temperature supply air to high.";

                case PlattentauscherUtilities.WarnungTyp.PolymerTemperaturEintrittAbluftZuGross:
                    return "Vapobloc: Entering temperature exhaust air to high.";

                case PlattentauscherUtilities.WarnungTyp.PolymerTemperaturEintrittAussenluftZuGross:
                    return "Vapobloc: Entering temperature supply air to high.";

                case PlattentauscherUtilities.WarnungTyp.AusgabewerteUngenau:
                    return "Softcool: Supply air humidity is too hight; the out values might be incorrect (condensate).";

                case PlattentauscherUtilities.WarnungTyp.ManuellerBypassZuklein:
                    return "Bypass too small. See documentation for minimum bypass.";

                // The default also catches WarnungTyp members that are only used as notes, so a
                // note code passed here gives null.
                default:
                    // es handelt sich um einen unbekannten Warning Code
                    return null;
            }
        }

        /// <summary>
        /// Liefert den Text zu einem Hinweis code.
        /// </summary>
        /// <param name="noteCode">Hinweis Code</param>
        /// <returns>Hinweistext</returns>
        [ComVisible(true)]
        public string GetNoteText(int noteCode)
        {
            // Notes use the same order as warnings: the counter-cross enum first, then WarnungTyp.
            if (Enum.IsDefined(typeof(Gegenstrom.MeldungsId), noteCode))
                return CounterCrossHeatExchangerService.GetNoteText(noteCode);

            // Notes share the WarnungTyp enum with warnings, so the enum alone does not tell a
            // note from a warning.
            if (!Enum.IsDefined(typeof(PlattentauscherUtilities.WarnungTyp), noteCode))
            {
                // es handelt sich um einen unbekannten Note Code
                return null;
            }

            // Only the five note members have texts here; any other member, including warning
            // codes, falls through to null.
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

                default:
                    // es handelt sich um einen unbekannten Note Code
                    return null;
            }
        }

        #region Calculate

        /// <summary>
        /// Copies the typed request values onto a new HE, stores derived humidity and enthalpy, and
        /// then hands the exchanger to either the single-result or the search-result builder.
        /// </summary>
        private string Calculate(
            string kundenID, string dataPath,
            double supplyFlow, double supplyTemperature, double supplyRelativeHumidity,
            double exhaustFlow, double exhaustTemperature, double exhaustRelativeHumidity,
            double pressureEnvironment, AllgemeineTypen.VolumenstromTyp calculationMethod, double pressureDifference,
            PlattentauscherTypen.Blockmaterial blocMaterialType, PlattentauscherTypen.Dichtstoff sealingType, bool additionallyTightened, PlattentauscherTypen.Gehäusetyp casingType, PlattentauscherTypen.Gehäusematerial casingMaterial,
            PlattentauscherTypen.Plattenanordnung platesLayoutType, bool inSeries, bool widthDivided, BypassBeschreibung bypass,
            int plateLengthType, int plateDistanceSupplyAirType, int plateDistanceExhaustAirType, int width, PlattentauscherTypen.KonstruktionsTyp constructionType, SearchCriteria searchCriteria)
        {
            #region Öffentlichen Einstellungen laden

            // The shared settings are loaded only while Einstellungen is null, so only the first
            // call in a process pays for it. That state is static and shared by all instances.
            if (AllgemeineParameter.Einstellungen == null)
            {
                AllgemeineParameter.Load(false, true);
            }

            // Price factors are read again on every call for the given customer and data path, so
            // later results use that customer's prices.
            AllgemeineParameter.PreisfaktorenEinlesenFürService(kundenID, dataPath);

            #endregion

            // The exchanger subtype is fixed when it is constructed, from the bloc material and
            // the construction type, and the later validation reads it back through
            // HoleConstructionType.
            HE tauscher = new HE(HoleUntertypVonBlockMaterialUndConstructionType(blocMaterialType, constructionType));
            tauscher.Methode = calculationMethod;

            // The three volume methods store the flows as inlet volumes, and the mass method
            // stores them as masses. A method that none of these cases matches sets neither pair.
            switch (calculationMethod)
            {
                case AllgemeineTypen.VolumenstromTyp.StandardVolumen:
                case AllgemeineTypen.VolumenstromTyp.EffektivesVolumen:
                case AllgemeineTypen.VolumenstromTyp.NennVolumen:
                    tauscher.VolumenFortluftEintritt = exhaustFlow;
                    tauscher.VolumenAussenluftEintritt = supplyFlow;
                    break;

                case AllgemeineTypen.VolumenstromTyp.Massenstrom:
                    tauscher.MasseFortluft = exhaustFlow;
                    tauscher.MasseAussenluft = supplyFlow;
                    break;
            }

            // Volumenstroeme Eintritt setzen
            tauscher.QtyEA = exhaustFlow;
            // QtyEA and QtySA receive the raw flow values whatever the method, and these are the
            // values Validieren range-checks.
            tauscher.QtySA = supplyFlow;

            // Temperaturen
            tauscher.t11 = exhaustTemperature;
            // The first digit of these suffixes marks the air side (1 exhaust, 2 supply) and the
            // second marks inlet or outlet, as the result writer shows by reading t12 and t22 as
            // outlet temperatures.
            tauscher.t21 = supplyTemperature;

            // Relative Feuchte
            tauscher.RLF11 = exhaustRelativeHumidity;
            tauscher.RLF21 = supplyRelativeHumidity;

            // HX, Level Berechnung
            var hx = new HX(0d);
            // A zero-level HX is given the ambient pressure, and both its Level and P0 are then
            // copied to the exchanger, so level and pressure come from the same HX instance.
            hx.P0 = pressureEnvironment;

            // The level is written both to tauscher.HX and to tauscher.Level, so both places hold
            // the same value.
            tauscher.HX.level = hx.Level;
            tauscher.HX.p0 = hx.P0;
            tauscher.Level = hx.Level;

            // Druck
            tauscher.DifferenzDruck = pressureDifference;

            // Feuchte aus der Relativen Feuchte berechnen
            tauscher.Feuchte11 = hx.FeuchteBerechnenAusTempUndRLF(exhaustTemperature, exhaustRelativeHumidity);
            // Absolute humidity has to be computed before enthalpy, because the enthalpy calls
            // read Feuchte11 and Feuchte21.
            tauscher.Feuchte21 = hx.FeuchteBerechnenAusTempUndRLF(supplyTemperature, supplyRelativeHumidity);

            // Enthalpie
            tauscher.Enth11 = hx.EnthalpieAusTempUndFeuchte(tauscher.t11, tauscher.Feuchte11);
            // Enthalpy uses the values just stored on the exchanger, so it matches the inlet state
            // reported later in InResults.
            tauscher.Enth21 = hx.EnthalpieAusTempUndFeuchte(tauscher.t21, tauscher.Feuchte21);

            tauscher.Blockmaterial = blocMaterialType;
            tauscher.Dichtstoff = sealingType;
            tauscher.ZusätzlichAbgedichtet = additionallyTightened;
            tauscher.Gehäusetyp = casingType;
            tauscher.Gehäusematerial = casingMaterial;
            tauscher.Plattenanordnung = platesLayoutType;
            tauscher.ZweiTauscherImGegensinn = inSeries;
            tauscher.BreiteGeteilt = widthDivided;
            // The series is derived again from the construction type: AN and both Softcool
            // constructions give AN, and everything else gives CA.
            tauscher.Baureihe = HoleBaureiheVonConstructionType(constructionType);
            // The bypass description, which may have been filled from XML, is applied to the
            // exchanger here, and Validieren later checks it through properties such as MitBypass.
            tauscher.SetzeBypass(bypass);
            // The type code is the exhaust distance, then the supply distance, a dot and the
            // length, each padded to two digits. For example, 21, 21 and 57 give "2121.57", and 5,
            // 12 and 7 give "0512.07"; three-digit values are not shortened.
            tauscher.Evbetotyp = plateDistanceExhaustAirType.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0') + plateDistanceSupplyAirType.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0') + "." + plateLengthType.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0');
            tauscher.Width = width;

            // A null searchCriteria means one fixed exchanger is calculated; otherwise a search
            // runs and may return several results.
            if (searchCriteria == null)
            {
                return ErzeugeEinzelErgebnisXml(tauscher);
            }

            return ErzeugeSuchErgebnisXml(tauscher, searchCriteria);
        }

        /// <summary>
        /// Validieren Bereiche, liefert bei Fehlern wenn technisch möglich mögliche Werte zurück.
        /// </summary>
        /// <param name="tauscher">Tauscher mit valizerendn Werten</param>
        /// <param name="suchen">Nur zum Suche validieren </param>
        private static void Validieren(HE tauscher, bool suchen)
        {
            // Checks run in a fixed order and the first failure throws, so the caller only ever
            // sees one validation error. Both flows must lie from 0 to 100000 inclusive.
            PrüfeBereich(tauscher.QtyEA, 0d, 100000d, WinpolyExceptionType.EintrittAbuluftUngültig);
            PrüfeBereich(tauscher.QtySA, 0d, 100000d, WinpolyExceptionType.EintrittAussenluftUngültig);

            // Inlet temperatures are accepted from -273 to 100 inclusive.
            PrüfeBereich(tauscher.t11, -273d, 100d, WinpolyExceptionType.TemperaturEintrittFortluftZuGross);
            PrüfeBereich(tauscher.t21, -273d, 100d, WinpolyExceptionType.TemperaturEintrittAussenluftZuGross);
            // The ambient pressure stored on the exchanger's HX must lie from 500 to 1500
            // inclusive.
            PrüfeBereich(tauscher.HX.P0, 500d, 1500d, WinpolyExceptionType.UmgebungsdruckUngültig);

            // When not searching, the exchanger's length type must be one that the length query
            // offers for its material, casing and construction; a search picks lengths itself, so
            // this check is skipped there.
            if (!suchen)
            {
                // liegen alle Parameter im gültigen Bereich?
                var possiblePlateLenghts = Utilities.ConvertStringToInt32List(
                    GetPossiblePlateLengthTypesInternal(
                        (int)tauscher.Blockmaterial,
                        (int)tauscher.Gehäusetyp,
                        (int)HoleConstructionType(tauscher)));
                // A length type not in the list, for example 0 from a missing attribute, throws
                // KantenlängeUngültig.
                if (!possiblePlateLenghts.Contains(tauscher.KantenLängeTyp))
                {
                    throw new WinpolyException(WinpolyExceptionType.KantenlängeUngültig);
                }
            }

            // These two polymer bloc materials are rejected whether or not a search is running.
            if(tauscher.Blockmaterial == PlattentauscherTypen.Blockmaterial.PolymerAluminiumEpoxy || tauscher.Blockmaterial == PlattentauscherTypen.Blockmaterial.PolymerEdelstahl)
            {
                throw new WinpolyException(WinpolyExceptionType.BlockmaterialUngültig);
            }
            
            // Softcool products accept only the AluminiumHydrophil bloc.
            if(tauscher.IstSoftcoolProdukt && tauscher.Blockmaterial != PlattentauscherTypen.Blockmaterial.AluminiumHydrophil)
            {
                throw new WinpolyException(WinpolyExceptionType.BlockmaterialUngültig);
            }

            // AluminiumHydrophil is accepted only for Softcool products or for exchangers in the
            // AN series.
            if(tauscher.Blockmaterial == PlattentauscherTypen.Blockmaterial.AluminiumHydrophil && !tauscher.IstSoftcoolProdukt && tauscher.Baureihe != PlattentauscherTypen.Baureihe.AN)
            {
                throw new WinpolyException(WinpolyExceptionType.BlockmaterialUngültig);
            }

            // The two distance types are checked against the distances for the exchanger's
            // material, construction and length; this comes after the length check, which makes
            // sure the length is valid first.
            if (!suchen)
            {
                // liegen alle Parameter im gültigen Bereich?
                var possiblePlateDistances = Utilities.ConvertStringToInt32List(
                    GetPossiblePlateDistanceTypesInternal(
                        (int)tauscher.Blockmaterial,
                        (int)HoleConstructionType(tauscher),
                        tauscher.KantenLängeTyp));
                // Both sides must be in the list, so one invalid side is enough to throw
                // PlattenabstandUngültig.
                if (!possiblePlateDistances.Contains(tauscher.AussenluftAbstandTyp) || !possiblePlateDistances.Contains(tauscher.AbluftAbstandTyp))
                {
                    throw new WinpolyException(WinpolyExceptionType.PlattenabstandUngültig);
                }

                // For Vapobloc and Softcool products, a pair such as 21 and 25 fails even when
                // both values are valid on their own.
                if (tauscher.IstVapoblocProdukt || tauscher.IstSoftcoolProdukt)
                {
                    // TauscherTyp Vapobloc und Softcool benötigen gleiche Plattenabstände
                    if (tauscher.AussenluftAbstandTyp != tauscher.AbluftAbstandTyp)
                    {
                        throw new WinpolyException(WinpolyExceptionType.PlattenabstandUngültig);
                    }
                }
            }

            // Width must lie from 150 to 8000 inclusive, and this applies in search mode too.
            PrüfeBereich(tauscher.Width, 150d, 8000d, WinpolyExceptionType.BreiteUngültig);

            // Softcool products cannot have a bypass in the middle.
            if(tauscher.IstSoftcoolProdukt && tauscher.MitBypass && tauscher.BypassMitte)
            {
                throw new WinpolyException(WinpolyExceptionType.BypassNichtMöglich);
            }

            // The casing material must be one of those allowed for the bloc material and the
            // Softcool flag.
            var moeglicheGehäusematerialen = PlattentauscherUtilities.HoleMöglicheGehäuseMaterialen(tauscher.Blockmaterial, tauscher.IstSoftcoolProdukt);
            if (!moeglicheGehäusematerialen.Contains(tauscher.Gehäusematerial))
            {
                throw new WinpolyException(WinpolyExceptionType.GehäusematerialUngültig);
            }

            // Plastic and Vapobloc blocs accept only Carkit sealing.
            if (PlattentauscherTypen.IstKunststoffBlock(tauscher.Blockmaterial) || PlattentauscherTypen.IstVapoblocBlock(tauscher.Blockmaterial))
            {
                if (tauscher.Dichtstoff != PlattentauscherTypen.Dichtstoff.Carkit)
                {
                    throw new WinpolyException(WinpolyExceptionType.DichtstoffUngültig);
                }
            }

            // Liegend is rejected for plastic blocs, Softcool and Vapobloc products, before the
            // tightening check below.
            if (PlattentauscherTypen.IstKunststoffBlock(tauscher.Blockmaterial) || tauscher.IstSoftcoolProdukt || tauscher.IstVapoblocProdukt)
            {
                // Alle diese Produkte erlauben kein liegendes Design
                if (tauscher.Plattenanordnung == PlattentauscherTypen.Plattenanordnung.Liegend)
                {
                    throw new WinpolyException(WinpolyExceptionType.PlattenanordnungUngültig);
                }
            }

            // Horizontal layout, plastic blocs and Softcool products all require additional
            // tightening, which is why Calculate defaults it to true for plastic and Softcool.
            if (PlattentauscherTypen.IstKunststoffBlock(tauscher.Blockmaterial) || tauscher.Plattenanordnung == PlattentauscherTypen.Plattenanordnung.Liegend || tauscher.IstSoftcoolProdukt)
            {
                if (!tauscher.ZusätzlichAbgedichtet)
                {
                    throw new WinpolyException(WinpolyExceptionType.ZusätzlichGedichtetUngültig);
                }
            }

            // Softcool products cannot be built as two exchangers in series.
            if (tauscher.IstSoftcoolProdukt && tauscher.ZweiTauscherImGegensinn)
            {
                throw new WinpolyException(WinpolyExceptionType.InSerieUngültig);
            }

            // Two exchangers in series never take a bypass, whatever the product type.
            if (tauscher.ZweiTauscherImGegensinn && tauscher.MitBypass)
            {
                throw new WinpolyException(WinpolyExceptionType.BypassNichtMöglich);
            }

            // A flange casing with a bypass cannot also have a recirculation damper.
            if (tauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Anflanschtyp && tauscher.MitBypass && tauscher.MitUmluftklappe)
            {
                throw new WinpolyException(WinpolyExceptionType.UmluftklappeNichtMöglich);
            }

            // Softcool products cannot have the bypass on the exhaust side.
            if (tauscher.MitBypass && tauscher.BypassInFortluft && tauscher.IstSoftcoolProdukt)
            {
                throw new WinpolyException(WinpolyExceptionType.BypassNichtMöglich);
            }

            // A bypass must sit on the supply side, on the exhaust side, or on both.
            if (tauscher.MitBypass && !tauscher.BypassInAussenluft && !tauscher.BypassInFortluft)
            {
                throw new WinpolyException(WinpolyExceptionType.BypassNichtMöglich);
            }

            // The rules inside this block apply only when a bypass exists.
            if (tauscher.MitBypass)
            {
                // A flange casing cannot have a bypass without a sheet.
                if (tauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Anflanschtyp && tauscher.BypassOhneBlech)
                {
                    throw new WinpolyException(WinpolyExceptionType.BypassNichtMöglich);
                }

                // A flange casing with a non-plastic bloc needs a damper in its bypass.
                if (tauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Anflanschtyp && !PlattentauscherTypen.IstKunststoffBlock(tauscher.Blockmaterial) && tauscher.BypassOhneKlappe)
                {
                    throw new WinpolyException(WinpolyExceptionType.BypassNichtMöglich);
                }

                // A bypass without a sheet must also be without a damper.
                if (tauscher.BypassOhneBlech && !tauscher.BypassOhneKlappe)
                {
                    throw new WinpolyException(WinpolyExceptionType.BypassNichtMöglich);
                }

                // A captured bypass length of 0 skips the check. Any other value must lie between
                // the minimum width for the damper, position and material and 10000, and the two
                // directions report different errors.
                if (tauscher.ErfassteBypasslänge != 0d)
                {
                    PrüfeBereich(tauscher.ErfassteBypasslänge,
                        PlattentauscherBerechnungen.HoleMinBypassBreite(!tauscher.BypassOhneKlappe, tauscher.BypassMitte,
                          tauscher.Blockmaterial, BypassTypen.BypasslängeTyp.Erfasst, true), 10000d, WinpolyExceptionType.BypassbreiteZuKlein,
                          WinpolyExceptionType.BypassZuBreit);
                }
            }
        }

        /// <summary>
        /// Both bounds are inclusive. When no separate error is given for values that are too
        /// large, the low-side error is used for both directions, so a width of 100 or of 9000 both
        /// give BreiteUngültig.
        /// </summary>
        private static void PrüfeBereich(double checkValue, double min, double max, WinpolyExceptionType toSmallError, WinpolyExceptionType? toLargeError = null)
        {
            if (checkValue < min)
            {
                throw new WinpolyException(toSmallError);
            }
            if (checkValue > max)
            {
                throw new WinpolyException(toLargeError ?? toSmallError);
            }
        }

        #region Suche
        /// <summary>
        /// Sucht alle möglichen Lösungen anhand der übergebenen Parameter.
        /// </summary>
        /// <returns>Möglicherweise mehrere mögliche Lösungen</returns>
        private string ErzeugeSuchErgebnisXml(HE tauscher, SearchCriteria searchCriteria)
        {
            tauscher.Evbetotyp = null; // Suchen aktiv

            // Suche nicht bei Kühlbetrieb Softcool
            if (tauscher.IstSoftcoolKühlBetrieb)
            {
                throw new WinpolyException(WinpolyExceptionType.undef);
            }

            // The search limits are copied onto the exchanger itself, which is where
            // SucheMöglicheTauscher reads them.
            tauscher.minEff = searchCriteria.MinHeatRecoveryFigure;
            tauscher.maxEff = searchCriteria.MaxHeatRecoveryFigure;

            // Vapobloc searches always use the dry figure. Otherwise, a wet flag of true means dry
            // is false and a flag of false means dry is true; with no flag, the product's Vapobloc
            // state is used, which is false in this branch.
            if (tauscher.IstVapoblocProdukt)
            {
                tauscher.WirkungsgradTrocken = true;
            }
            else
            {
                // nur Relevant für Rekuperatoren
                tauscher.WirkungsgradTrocken = searchCriteria.IsWetHeatRecoveryFigure.HasValue ? !searchCriteria.IsWetHeatRecoveryFigure.Value : tauscher.IstVapoblocProdukt;
            }

            // A maximum diagonal applies only when a nonzero maxExtent was sent, and the flag
            // makes sure an old maxDiagonal value is not used otherwise.
            if (searchCriteria.MaxExtent.HasValue)
            {
                tauscher.maxDiagonal = searchCriteria.MaxExtent.Value;
                tauscher.maximaleDiagonaleDefiniert = true;
            }
            else
            {
                tauscher.maximaleDiagonaleDefiniert = false;
            }

            // A pressure loss limit of 0 is passed on unchanged; this code does not assign it any
            // meaning.
            tauscher.maxPrLossEA = searchCriteria.MaxPressureLossExhaustAir;
            tauscher.maxPrLossSA = searchCriteria.MaxPressureLossSupplyAir;

            IEnumerable<HE> möglicheTauscher;
            try
            {
                // Search mode skips the length and distance checks, because the requested types
                // were cleared above and the search picks them itself.
                Validieren(tauscher, suchen: true);
                // Validation and search share one try block, so an error in either one gives a
                // single error result.
                möglicheTauscher = PlattentauscherBerechnungen.SucheMöglicheTauscher(tauscher);
            }
            catch (Exception ex)
            {
                WinpolyException winpolyException = ex as WinpolyException;
                if (winpolyException != null)
                {
                    return PlateHeatExchangerHelper.GetErrorXml(winpolyException.Message,
                        ErrorCode.CalculationError, winpolyException.ExceptionTypeAsInt32);
                }

                // Errors that are not a WinpolyException are reported as CalculationError with
                // exception type 1.
                return PlateHeatExchangerHelper.GetErrorXml(ex.Message, ErrorCode.CalculationError, 1);
            }

            // Search results always have a PlateHeatExchangerResults root element, one child per
            // candidate, in the order the search returns them.
            var resultDocument = new XmlDocument();
            var resultsElement = resultDocument.CreateElement("PlateHeatExchangerResults");
            resultDocument.AppendChild(resultsElement);

            // A null or empty result from the search gives an empty root element rather than an
            // error.
            if (möglicheTauscher != null)
            {
                foreach (var t in möglicheTauscher)
                {
                    ErzeugePlateHeatExchangerResultElement(resultsElement, t);
                }
            }

            return resultDocument.OuterXml;
        }
        #endregion
        /// <summary>
        /// Berechnet die Lösung.
        /// </summary>
        /// <returns>Einzelne Lösung</returns>
        private static string ErzeugeEinzelErgebnisXml(HE tauscher)
        {
            // The single-result path validates with length and distance checks enabled and then
            // calculates without a second argument.
            try
            {
                Validieren(tauscher, suchen: false);
                // Validation must finish before Berechnen runs, so an invalid type combination
                // never reaches the calculation.
                PlattentauscherBerechnungen.Berechnen(tauscher, null);
            }
            catch (Exception ex)
            {
                WinpolyException winpolyException = ex as WinpolyException;
                if (winpolyException != null)
                {
                    return PlateHeatExchangerHelper.GetErrorXml(winpolyException.Message,
                                                                ErrorCode.CalculationError, winpolyException.ExceptionTypeAsInt32);
                }

                // As in the search path, an unexpected exception becomes CalculationError with
                // exception type 1.
                return PlateHeatExchangerHelper.GetErrorXml(ex.Message, ErrorCode.CalculationError, 1);
            }

            var resultDocument = new XmlDocument();
            // The result element is appended directly to the document, so PlateHeatExchangerResult
            // becomes the root element here instead of being wrapped in PlateHeatExchangerResults.
            ErzeugePlateHeatExchangerResultElement(resultDocument, tauscher);
            return resultDocument.OuterXml;
        }

        /// <summary>
        /// Speichert Tauscher
        /// </summary>
        private static void SpeichereTauscher(HE tauscher)
        {
            // The file extension depends on the subtype: Standard gives wca, Vapobloc gives wpvb
            // and all four Softcool subtypes give wpsc. Any other subtype keeps "unknown".
            var extension = "unknown";
            switch (tauscher.UnterTyp)
            {
                case PlattentauscherTypen.PlattentauscherUnterTyp.Standard:
                    extension = "wca";
                    break;

                case PlattentauscherTypen.PlattentauscherUnterTyp.Vapobloc:
                    extension = "wpvb";
                    break;

                case PlattentauscherTypen.PlattentauscherUnterTyp.SoftcoolWRG:
                case PlattentauscherTypen.PlattentauscherUnterTyp.SoftcoolKühlBetrieb:
                case PlattentauscherTypen.PlattentauscherUnterTyp.SoftcoolDatacenterKühlBetrieb:
                case PlattentauscherTypen.PlattentauscherUnterTyp.SoftcoolDatacenterWRG:
                    extension = "wpsc";
                    break;
            }

            // The exchanger is written next to the executing assembly as blackbox.<extension>,
            // replacing the file from an earlier call with the same subtype.
            HE.Serialize(tauscher, Path.Combine(
                Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "blackbox." + extension));
        }

        private static void ErzeugePlateHeatExchangerResultElement(XmlNode parentElement, HE tauscher)
        {
            // Results are read from two places: values from the calculated solution come from
            // result, and inputs and derived states come from the exchanger itself.
            var result = tauscher.Lösung;

            // parentElement ist entweder ein XmlDocument oder ein XmlElement wenn mehrere Lösungen erzeugt werden sollen.
            // parentDocument beschafft das XmlDocument, das verwendet wird um neue Elemente zu erzeugen.
            var parentDocument = parentElement is XmlDocument ? (XmlDocument)parentElement : parentElement.OwnerDocument;

            // The element is created through the owning document and appended at once, so in a
            // search each candidate becomes a further child of the results element.
            var plateHeatExchangerResult = parentDocument.CreateElement("PlateHeatExchangerResult");
            parentElement.AppendChild(plateHeatExchangerResult);

            // A result element always reports error code 0, because errors never get this far.
            plateHeatExchangerResult.SetAttribute("errorCode", 0.ToString(CultureInfo.InvariantCulture));

            // Warning codes
            var warnings = PlattentauscherUtilities.HoleAktuelleMeldungen(null, tauscher, MeldungsTyp.Warnung, true);
            // The warning and note attributes are written only when at least one message exists,
            // so their absence means none.
            if (warnings != null && warnings.Count > 0)
            {
                // The message IDs are joined into one string in the same list format as the length
                // and distance queries, so clients can look each code up with GetWarningText.
                var warningCoes = UIUtilities.HoleMeldungsIds(warnings);
                var warningCodeString = Utilities.ConvertInt32ListToString(warningCoes);

                plateHeatExchangerResult.SetAttribute("warningCodes", warningCodeString);
            }

            // Note codes
            var notes = PlattentauscherUtilities.HoleAktuelleMeldungen(null, tauscher, MeldungsTyp.Hinweis, true);
            // Notes are gathered in the same way as warnings but filtered by the note message
            // type.
            if (notes != null && notes.Count > 0)
            {
                var noteCoes = UIUtilities.HoleMeldungsIds(notes);
                var noteCodeString = Utilities.ConvertInt32ListToString(noteCoes);

                plateHeatExchangerResult.SetAttribute("noteCodes", noteCodeString);
            }

            XmlElement commonResults = UIUtilities.CreateChildElement(plateHeatExchangerResult, "CommonResults");
            // Numbers are written with the invariant culture so a client in any locale reads a dot
            // as the decimal separator.
            commonResults.SetAttribute("energyEfficiencyInPercentage", tauscher.LeistungsEffizienzEN13053.ToString(CultureInfo.InvariantCulture));
            commonResults.SetAttribute("productType", tauscher.ProduktTyp);
            commonResults.SetAttribute("maxPressureDifference", tauscher.MaxDifferenzDruck.ToString(CultureInfo.InvariantCulture));
            commonResults.SetAttribute("pressureDropIncreaseAbsolute", tauscher.DruckverlustErhöhungAbsolut.ToString(CultureInfo.InvariantCulture));
            commonResults.SetAttribute("pressureDropIncreasePercentage", tauscher.DruckverlustErhöhungProzent.ToString(CultureInfo.InvariantCulture));
            commonResults.SetAttribute("leakageEATR", tauscher.DichtigkeitEATR.ToString(CultureInfo.InvariantCulture));
            commonResults.SetAttribute("leakageOACF", tauscher.DichtigkeitOACF.ToString(CultureInfo.InvariantCulture));
            // Softcool cooling omits the energy class and the ERP2018 values; booleans are written
            // as "True" or "False".
            if (!tauscher.IstSoftcoolKühlBetrieb)
            {
                commonResults.SetAttribute("energyClass", tauscher.HKlasseEN13053.ToString(CultureInfo.InvariantCulture));
                commonResults.SetAttribute("erpThermalEfficiencyInPercentage", tauscher.ThermischeEffizienzErp2018.ToString(CultureInfo.InvariantCulture));
                commonResults.SetAttribute("erp2018Qualified", tauscher.IstErp2018Erfüllt.ToString(CultureInfo.InvariantCulture));
            }

            // The freezing limit is written only when the calculation produced one.
            if (tauscher.Einfriergrenze.HasValue)
            {
                commonResults.SetAttribute("startOfFreezing", tauscher.Einfriergrenze.Value.ToString(CultureInfo.InvariantCulture));
            }

            // Bypass pressure drop and velocity are only written when a bypass exists.
            if (tauscher.MitBypass)
            {
                commonResults.SetAttribute("bypassPressureDropInPa", tauscher.BypassDruckverlust.ToString(CultureInfo.InvariantCulture));
                commonResults.SetAttribute("bypassFaceVelocityInMeterPerSecond", tauscher.BypassAnströmGeschwindigkeit.ToString(CultureInfo.InvariantCulture));
            }

            // Non-Vapobloc blocs get either cooling values (Softcool cooling) or dry and wet
            // effectiveness and recovery figures, while Vapobloc blocs get total, latent and
            // humidity figures. Fractions are scaled to percent, so 0.725 is written as "72.5".
            if (!PlattentauscherTypen.IstVapoblocBlock(tauscher.Blockmaterial))
            {
                if (tauscher.IstSoftcoolKühlBetrieb)
                {
                    commonResults.SetAttribute("supplyAirCooling", tauscher.AussenluftAbkühlung.ToString(CultureInfo.InvariantCulture));
                    commonResults.SetAttribute("waterDemandInKgPerHour", tauscher.Wasserbedarf.ToString(CultureInfo.InvariantCulture));
                }
                else
                {
                    // The dry and wet recovery figures are both written for ordinary heat
                    // recovery, not only the one the search was limited by.
                    commonResults.SetAttribute("totalEffectivenessDryInPercentage", (tauscher.SensibleEffektivitätTrocken * 100).ToString(CultureInfo.InvariantCulture));
                    commonResults.SetAttribute("totalEffectivenessWetInPercentage", (tauscher.SensibleEffektivitätFeucht * 100).ToString(CultureInfo.InvariantCulture));

                    // WRG ist auch feucht & trocken !
                    commonResults.SetAttribute("heatRecoveryFigureDryInPercentage", (result.HRFSAdry * 100).ToString(CultureInfo.InvariantCulture));
                    commonResults.SetAttribute("heatRecoveryFigureWetInPercentage", (result.HRFSAwet * 100).ToString(CultureInfo.InvariantCulture));
                }
            }
            else
            {
                // The Vapobloc branch writes heatRecoveryFigureInPercentage from the dry value, an
                // attribute the non-Vapobloc branch never writes.
                commonResults.SetAttribute("totalEffectivenessInPercentage", (tauscher.SensibleEffektivitätTrocken * 100).ToString(CultureInfo.InvariantCulture));
                commonResults.SetAttribute("latentEffectivenessInPercentage", (tauscher.LatenteEffektivität * 100).ToString(CultureInfo.InvariantCulture));
                commonResults.SetAttribute("heatRecoveryFigureInPercentage", (result.HRFSAdry * 100).ToString(CultureInfo.InvariantCulture));
                commonResults.SetAttribute("humidityEfficiencyInPercentage", (tauscher.RFZ * 100).ToString(CultureInfo.InvariantCulture));
            }

            // Both power values are written for every product type.
            commonResults.SetAttribute("PowerDryInkW", tauscher.LeistungTrocken.ToString(CultureInfo.InvariantCulture));
            commonResults.SetAttribute("PowerWetInkW", tauscher.Leistung.ToString(CultureInfo.InvariantCulture));

            // Weight and price are written only when positive, so an absent attribute means zero
            // or not calculated.
            if (tauscher.Gewicht > 0)
            {
                commonResults.SetAttribute("weightInKg", tauscher.Gewicht.ToString(CultureInfo.InvariantCulture));
            }

            if (tauscher.Preis > 0)
            {
                ServiceUtilities.SchreibePreis(commonResults, tauscher.Preis, tauscher.Waehrung);
            }

            // The single condensate value goes to the supply side for cooling devices and to the
            // exhaust side otherwise, with 0 on the other side; a cooling device with Cond 3 gives
            // supply 3 and exhaust 0.
            var condensate = !PlattentauscherBerechnungen.IstKühlgerät(tauscher) ? result.Cond : 0;
            var condensateCooler = PlattentauscherBerechnungen.IstKühlgerät(tauscher) ? result.Cond : 0;

            XmlElement supply = UIUtilities.CreateChildElement(commonResults, "Supply");
            supply.SetAttribute("pressureDropInPa", result.pVSA.ToString(CultureInfo.InvariantCulture));
            supply.SetAttribute("standardPressureDropInPa", tauscher.StandardDruckverlustAussenluft.ToString(CultureInfo.InvariantCulture));
            supply.SetAttribute("faceVelocityInMeterPerSecond", result.vSA.ToString(CultureInfo.InvariantCulture));
            // Both condensate attributes are left out for Softcool cooling.
            if (!tauscher.IstSoftcoolKühlBetrieb)
            {
                supply.SetAttribute("condensateInLitresPerHour", condensateCooler.ToString(CultureInfo.InvariantCulture));
            }

            XmlElement exhaust = UIUtilities.CreateChildElement(commonResults, "Exhaust");
            exhaust.SetAttribute("pressureDropInPa", result.pVEA.ToString(CultureInfo.InvariantCulture));
            exhaust.SetAttribute("standardPressureDropInPa", tauscher.StandardDruckverlustAbluft.ToString(CultureInfo.InvariantCulture));
            exhaust.SetAttribute("faceVelocityInMeterPerSecond", result.vEA.ToString(CultureInfo.InvariantCulture));
            if (!tauscher.IstSoftcoolKühlBetrieb)
            {
                exhaust.SetAttribute("condensateInLitresPerHour", condensate.ToString(CultureInfo.InvariantCulture));
            }

            // Lengths are written as the solution holds them. Only flangeWidth is worked out from
            // both the exchanger and the solution.
            XmlElement dimensions = UIUtilities.CreateChildElement(plateHeatExchangerResult, "Dimensions");
            dimensions.SetAttribute("length", result.A1.ToString(CultureInfo.InvariantCulture));
            dimensions.SetAttribute("height", result.A2.ToString(CultureInfo.InvariantCulture));
            dimensions.SetAttribute("width", result.Width.ToString(CultureInfo.InvariantCulture));
            dimensions.SetAttribute("diagonal", result.Diagonal.ToString(CultureInfo.InvariantCulture));
            dimensions.SetAttribute("constructionLength", result.ConstrWidth.ToString(CultureInfo.InvariantCulture));
            // The exhaust distance comes from the solution and the supply distance from the
            // exchanger's PlattenabstandS2.
            dimensions.SetAttribute("plateDistanceExhaust", result.Plattenabstand.ToString(CultureInfo.InvariantCulture));
            dimensions.SetAttribute("plateDistanceSupply", tauscher.PlattenabstandS2.ToString(CultureInfo.InvariantCulture));
            dimensions.SetAttribute("flangeWidth", PlattentauscherUtilities.HoleFlanschBreiteAsDouble(tauscher, result).ToString(CultureInfo.InvariantCulture));
            dimensions.SetAttribute("activeWidth", result.AktiveBreite.ToString(CultureInfo.InvariantCulture));
            // widthDivided is written as the result of mx > 0, not by echoing the request flag.
            dimensions.SetAttribute("widthDivided", (tauscher.mx > 0).ToString(CultureInfo.InvariantCulture));
            if (tauscher.MitBypass)
            {
                dimensions.SetAttribute("bypassLength", result.BypassLength.ToString(CultureInfo.InvariantCulture));
            }

            XmlElement inResults = UIUtilities.CreateChildElement(plateHeatExchangerResult, "InResults");
            XmlElement supplyIn = UIUtilities.CreateChildElement(inResults, "Supply");

            
            // Inlet volume and density come from the solution. Mass, enthalpy, humidity and
            // relative humidity are the values the exchanger already held at the inlet.
            supplyIn.SetAttribute("volumeFlowInCubicMetrePerHour", result.VSAIn.ToString(CultureInfo.InvariantCulture));
            supplyIn.SetAttribute("massFlowInKgPerSecond", tauscher.MasseAussenluft.ToString(CultureInfo.InvariantCulture));
            supplyIn.SetAttribute("densityInKgPerCubicDecimeter", result.dSAIn.ToString(CultureInfo.InvariantCulture));
            supplyIn.SetAttribute("enthalpyInKJPerKg", tauscher.Enth21.ToString(CultureInfo.InvariantCulture));
            supplyIn.SetAttribute("absoluteHumidityInGrammPerKg", tauscher.Feuchte21.ToString(CultureInfo.InvariantCulture));
            supplyIn.SetAttribute("relativeHumidityInPercentage", tauscher.RLF21.ToString(CultureInfo.InvariantCulture));

            XmlElement exhaustIn = UIUtilities.CreateChildElement(inResults, "Exhaust");
            exhaustIn.SetAttribute("volumeFlowInCubicMetrePerHour", result.VEAIn.ToString(CultureInfo.InvariantCulture));
            exhaustIn.SetAttribute("massFlowInKgPerSecond", tauscher.MasseFortluft.ToString(CultureInfo.InvariantCulture));
            exhaustIn.SetAttribute("densityInKgPerCubicDecimeter", result.dEAIn.ToString(CultureInfo.InvariantCulture));
            exhaustIn.SetAttribute("enthalpyInKJPerKg", tauscher.Enth11.ToString(CultureInfo.InvariantCulture));
            exhaustIn.SetAttribute("absoluteHumidityInGrammPerKg", tauscher.Feuchte11.ToString(CultureInfo.InvariantCulture));
            exhaustIn.SetAttribute("relativeHumidityInPercentage", tauscher.RLF11.ToString(CultureInfo.InvariantCulture));

            XmlElement outResults = UIUtilities.CreateChildElement(plateHeatExchangerResult, "OutResults");
            XmlElement supplyOut = UIUtilities.CreateChildElement(outResults, "Supply");
            // Outlet mass flow repeats the inlet mass, because the same mass properties are read
            // for both.
            supplyOut.SetAttribute("volumeFlowInCubicMetrePerHour", result.VSAOut.ToString(CultureInfo.InvariantCulture));
            supplyOut.SetAttribute("massFlowInKgPerSecond", tauscher.MasseAussenluft.ToString(CultureInfo.InvariantCulture));
            supplyOut.SetAttribute("densityInKgPerCubicDecimeter", result.dSAOut.ToString(CultureInfo.InvariantCulture));
            supplyOut.SetAttribute("enthalpyInKJPerKg", tauscher.Enth22.ToString(CultureInfo.InvariantCulture));
            supplyOut.SetAttribute("absoluteHumidityInGrammPerKg", tauscher.Feuchte22.ToString(CultureInfo.InvariantCulture));
            supplyOut.SetAttribute("relativeHumidityInPercentage", tauscher.RLF22.ToString(CultureInfo.InvariantCulture));
            supplyOut.SetAttribute("temperature", tauscher.t22.ToString(CultureInfo.InvariantCulture));

            XmlElement exhaustOut = UIUtilities.CreateChildElement(outResults, "Exhaust");
            exhaustOut.SetAttribute("volumeFlowInCubicMetrePerHour", result.VEAOut.ToString(CultureInfo.InvariantCulture));
            exhaustOut.SetAttribute("massFlowInKgPerSecond", tauscher.MasseFortluft.ToString(CultureInfo.InvariantCulture));
            exhaustOut.SetAttribute("densityInKgPerCubicDecimeter", result.dEAOut.ToString(CultureInfo.InvariantCulture));

            // For Softcool cooling, the outlet exhaust gets only volume, mass and density, without
            // enthalpy, humidity or temperature.
            if (!tauscher.IstSoftcoolKühlBetrieb)
            {
                exhaustOut.SetAttribute("enthalpyInKJPerKg", tauscher.Enth12.ToString(CultureInfo.InvariantCulture));
                exhaustOut.SetAttribute("absoluteHumidityInGrammPerKg", tauscher.Feuchte12.ToString(CultureInfo.InvariantCulture));
                exhaustOut.SetAttribute("relativeHumidityInPercentage", tauscher.RLF12.ToString(CultureInfo.InvariantCulture));
                exhaustOut.SetAttribute("temperature", tauscher.t12.ToString(CultureInfo.InvariantCulture));
            }
        }
        #endregion

        #region Helper Methoden

        private static PlattentauscherTypen.Baureihe HoleBaureiheVonConstructionType(PlattentauscherTypen.KonstruktionsTyp constructionType)
        {
            // AN and both Softcool constructions map to the AN series, and any other value,
            // including an undefined number, maps to CA.
            switch (constructionType)
            {
                case PlattentauscherTypen.KonstruktionsTyp.AN:
                case PlattentauscherTypen.KonstruktionsTyp.SCCooling:
                case PlattentauscherTypen.KonstruktionsTyp.SCPHE:
                    return PlattentauscherTypen.Baureihe.AN;
                default:
                    return PlattentauscherTypen.Baureihe.CA;
            }
        }

        private static PlattentauscherTypen.PlattentauscherUnterTyp HoleUntertypVonBlockMaterialUndConstructionType(
            PlattentauscherTypen.Blockmaterial blockmaterial, PlattentauscherTypen.KonstruktionsTyp constructionType)
        {
            // The Vapobloc material is checked first, so a Vapobloc bloc with SCCooling still
            // gives the Vapobloc subtype. Only after that does the construction pick a Softcool
            // subtype.
            if (PlattentauscherTypen.IstVapoblocBlock(blockmaterial)) return PlattentauscherTypen.PlattentauscherUnterTyp.Vapobloc;
            if (constructionType == PlattentauscherTypen.KonstruktionsTyp.SCCooling) return PlattentauscherTypen.PlattentauscherUnterTyp.SoftcoolKühlBetrieb;
            if (constructionType == PlattentauscherTypen.KonstruktionsTyp.SCPHE) return PlattentauscherTypen.PlattentauscherUnterTyp.SoftcoolWRG;
            return PlattentauscherTypen.PlattentauscherUnterTyp.Standard;
        }

        /// <summary>
        /// This is the reverse of the mapping used when building the exchanger, and it returns only
        /// SCCooling, SCPHE, AN or CA. Because of this, Validieren looks up lengths and distances
        /// for these types only.
        /// </summary>
        private static PlattentauscherTypen.KonstruktionsTyp HoleConstructionType(HE tauscher)
        {
            // Checks run in this order, so a Vapobloc exchanger in the AN series maps to AN and
            // one in the CA series maps to CA.
            if (tauscher.UnterTyp == PlattentauscherTypen.PlattentauscherUnterTyp.SoftcoolKühlBetrieb) return PlattentauscherTypen.KonstruktionsTyp.SCCooling;
            if (tauscher.UnterTyp == PlattentauscherTypen.PlattentauscherUnterTyp.SoftcoolWRG) return PlattentauscherTypen.KonstruktionsTyp.SCPHE;
            if (tauscher.Baureihe == PlattentauscherTypen.Baureihe.AN) return PlattentauscherTypen.KonstruktionsTyp.AN;
            return PlattentauscherTypen.KonstruktionsTyp.CA;
        }

        /// <summary>
        /// Liefert die möglichen Kanten-Längen Typen für gegebene Daten.
        /// </summary>
        /// <param name="blocMaterialType">Blockmaterial (siehe Calculate)</param>
        /// <param name="casingType">Gehäusetyp (siehe Calculate)</param>
        /// <param name="constructionType">Konstruktionstyp (siehe Calculate)</param>
        /// <returns>Liste der möglichen Typen, die für Plattenlänge verwendet werden können.</returns>
        private static string GetPossiblePlateLengthTypesInternal(
            int blocMaterialType, int casingType, int constructionType)
        {
            // Performs the same steps as the public GetPossiblePlateLengthTypes, but as a static
            // method so that the static Validieren can call it without an instance.
            if (CounterCrossHeatExchangerService.IsCounterCrossHeatExchanger((ConstructionType)constructionType))
            {
                return CounterCrossHeatExchangerService.GetPossiblePlateLengthTypes(blocMaterialType, casingType, (ConstructionType)constructionType);
            }

            var blocMaterialTypeAsEnum = (PlattentauscherTypen.Blockmaterial)blocMaterialType;
            var casingTypeAsEnum = (PlattentauscherTypen.Gehäusetyp)casingType;
            var baureihe = HoleBaureiheVonConstructionType((PlattentauscherTypen.KonstruktionsTyp)constructionType);
            var kanten = PlattentauscherUtilities.HoleKanten(
                                    HoleUntertypVonBlockMaterialUndConstructionType(blocMaterialTypeAsEnum, (PlattentauscherTypen.KonstruktionsTyp)constructionType),
                                    blocMaterialTypeAsEnum,
                                    casingTypeAsEnum,
                                    baureihe,
                                    null,
                                    null);
            return Utilities.ConvertInt32ListToString(kanten);
        }

        /// <summary>
        /// Liefert die möglichen Plattenabstände für gegebene Daten. 
        /// </summary>
        /// <param name="blocMaterialType">Blockmaterial (siehe Calculate)</param>
        /// <param name="constructionType">Konstruktionstyp (siehe Calculate)</param>
        /// <param name="plateLengthType">Plattenlänge (siehe GetPossiblePlateLengthTypes)</param>
        /// <returns>Liste der möglichen Typen, die für Plattenabstand genutzt werden können.</returns>
        private static string GetPossiblePlateDistanceTypesInternal(
            int blocMaterialType, int constructionType, int plateLengthType)
        {
            // Performs the same steps as the public GetPossiblePlateDistanceTypes, but as a static
            // method for use from Validieren.
            if (CounterCrossHeatExchangerService.IsCounterCrossHeatExchanger((ConstructionType)constructionType))
            {
                return CounterCrossHeatExchangerService.GetPossiblePlateDistanceTypes(blocMaterialType, plateLengthType, (ConstructionType)constructionType);
            }

            var blocMaterialTypeAsEnum = (PlattentauscherTypen.Blockmaterial)blocMaterialType;
            var baureihe = HoleBaureiheVonConstructionType((PlattentauscherTypen.KonstruktionsTyp)constructionType);
            var abstände = PlattentauscherUtilities.HoleAbstände(
                HoleUntertypVonBlockMaterialUndConstructionType(blocMaterialTypeAsEnum, (PlattentauscherTypen.KonstruktionsTyp)constructionType),
                   blocMaterialTypeAsEnum, baureihe, plateLengthType);
            return Utilities.ConvertInt32ListToString(abstände);
        }

        private static bool IstSoftcoolProdukt(PlattentauscherTypen.KonstruktionsTyp constructionType)
        {
            // Only SCCooling and SCPHE count as Softcool. This drives the additionallyTightened
            // default and the default bypass description in the public Calculate.
            return constructionType == PlattentauscherTypen.KonstruktionsTyp.SCCooling || constructionType == PlattentauscherTypen.KonstruktionsTyp.SCPHE;
        }

        #endregion
    }
}
