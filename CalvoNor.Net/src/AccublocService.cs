/*
 * Exposes the Accubloc calculation to COM clients, which pass either single values or an XML
 * request and get back an XML string. CalculateXml parses the request and forwards to the full
 * Calculate overload; the obsolete overloads reach it too, with a pressure difference of 0.
 * Calculate loads general parameters and prices, fills an Accubloc, checks ranges, runs
 * AccublocBerechnungen.Berechnen and serializes the result. Failures come back as an
 * AccublocResult document carrying an errorCode rather than a normal result. The warning and note
 * codes listed in a result are turned into text by GetWarningText and GetNoteText.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Xml;

namespace CalvoNor.Net
{
    /// <summary>
    /// AutoDual generates a COM class interface from the public members, so adding, removing or
    /// reordering public members changes the layout that early-bound clients see.
    /// </summary>
    [Guid("F9A073ED-D899-4848-B0F9-9682870F244B")]
    [ProgId("Evbeto.WinPoly.Net.AccublocService")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class AccublocService
    {
        [ComVisible(true)]
        [Obsolete("Use the new extended Calculate method")]
        public string Calculate(string customerId, string dataPath, double supplyMass, double supplyTemperature, double supplyRelativeHumidity, double exhaustMass, double exhaustTemperature, double exhaustRelativeHumidity, double pressureEnvironment, double height, double width, double storageBlocLength, bool uponEachOtherLayouted, VentilatorsLayoutType ventilatorsLayout, StorageMaterialType storageMaterial)
        {
            // Mass-flow variant: the storage length is passed on as the type string in invariant
            // culture, e.g. 400.0 becomes "400", together with FlowType.Mass and a pressure
            // difference of 0.
            return this.Calculate(customerId, dataPath, FlowType.Mass, supplyMass, supplyTemperature, supplyRelativeHumidity, exhaustMass, exhaustTemperature, exhaustRelativeHumidity, pressureEnvironment, height, width, storageBlocLength.ToString(CultureInfo.InvariantCulture), uponEachOtherLayouted, ventilatorsLayout, storageMaterial, 0);
        }

        [ComVisible(true)]
        [Obsolete("Use the new extended Calculate method")]
        public string Calculate(string customerId, string dataPath, FlowType flowType, double supplyFlow, double supplyTemperature, double supplyRelativeHumidity, double exhaustFlow, double exhaustTemperature, double exhaustRelativeHumidity, double pressureEnvironment, double height, double width, double storageBlocLength, bool uponEachOtherLayouted, VentilatorsLayoutType ventilatorsLayout, StorageMaterialType storageMaterial)
        {
            // Same conversion as above, but the caller chooses the flow type; the pressure
            // difference is still fixed at 0.
            return this.Calculate(customerId, dataPath, flowType, supplyFlow, supplyTemperature, supplyRelativeHumidity, exhaustFlow, exhaustTemperature, exhaustRelativeHumidity, pressureEnvironment, height, width, storageBlocLength.ToString(CultureInfo.InvariantCulture), uponEachOtherLayouted, ventilatorsLayout, storageMaterial, 0);
        }

        [ComVisible(true)]
        [Obsolete("Use the new extended Calculate method")]
        public string Calculate(string customerId, string dataPath, FlowType flowType, double supplyFlow, double supplyTemperature, double supplyRelativeHumidity, double exhaustFlow, double exhaustTemperature, double exhaustRelativeHumidity, double pressureEnvironment, double height, double width, string type, bool uponEachOtherLayouted, VentilatorsLayoutType ventilatorsLayout, StorageMaterialType storageMaterial)
        {
            // Forwards unchanged and adds only a pressure difference of 0.
            return this.Calculate(customerId, dataPath, flowType, supplyFlow, supplyTemperature, supplyRelativeHumidity, exhaustFlow, exhaustTemperature, exhaustRelativeHumidity, pressureEnvironment, height, width, type, uponEachOtherLayouted, ventilatorsLayout, storageMaterial, 0);
        }

        [ComVisible(true)]
        public string CalculateXml(string inParametersXml)
        {
            // Only a null argument throws; every later problem is reported as error XML.
            if (inParametersXml == null) { throw new ArgumentNullException("inParametersXml"); }

            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, LoadXml does not fetch external DTDs or entities named in the
            // request.
            xmlDoc.XmlResolver = null;
            try
            {
                xmlDoc.LoadXml(inParametersXml);
            }
            catch (Exception ex)
            {
                // Malformed XML is reported as XmlParsingError, without a calculation error code.
                return PlateHeatExchangerHelper.GetErrorXml(ex.Message, ErrorCode.XmlParsingError);
            }

            try
            {
                string customerId = XmlUtilities.GetAttributeAsString(xmlDoc.DocumentElement, "customerID", null);
                string dataPath = XmlUtilities.GetAttributeAsString(xmlDoc.DocumentElement, "dataPath", null);

                XmlElement environmentElem = XmlUtilities.GetFirstElement(xmlDoc.DocumentElement, "Environment", false);
                double pressureEnvironment;
                // A level attribute takes precedence: it is handed to a new HX and that object's
                // P0 becomes the pressure. The pressure attribute is read only when level is
                // absent, and it defaults to 0 when missing.
                if (environmentElem.HasAttribute("level"))
                {
                    double level = XmlUtilities.GetAttributeAsDouble(environmentElem, "level", 0);
                    HX hx = new HX(level);
                    pressureEnvironment = hx.P0;
                }
                else
                {
                    pressureEnvironment = XmlUtilities.GetAttributeAsDouble(environmentElem, "pressure", 0);
                }

                // pressureDifference defaults to 0; flowType is read with no default.
                double pressureDifference = XmlUtilities.GetAttributeAsDouble(environmentElem, "pressureDifference", 0);
                FlowType flowType = XmlUtilities.GetAttributeAsEnum<FlowType>(environmentElem, "flowType");

                XmlElement flowParameters = XmlUtilities.GetFirstElement(xmlDoc.DocumentElement, "FlowParameters", false);

                XmlElement supplyFlowParameters = XmlUtilities.GetFirstElement(flowParameters, "Supply", false);
                // These flow reads pass no default value, unlike the Environment attributes above.
                double supplyFlow = XmlUtilities.GetAttributeAsDouble(supplyFlowParameters, "flow");
                double supplyTemperature = XmlUtilities.GetAttributeAsDouble(supplyFlowParameters, "temperature");
                double supplyRelativeHumidity = XmlUtilities.GetAttributeAsDouble(supplyFlowParameters, "relativeHumidity");

                XmlElement exhaustFlowParameters = XmlUtilities.GetFirstElement(flowParameters, "Exhaust", false);
                double exhaustFlow = XmlUtilities.GetAttributeAsDouble(exhaustFlowParameters, "flow");
                double exhaustTemperature = XmlUtilities.GetAttributeAsDouble(exhaustFlowParameters, "temperature");
                double exhaustRelativeHumidity = XmlUtilities.GetAttributeAsDouble(exhaustFlowParameters, "relativeHumidity");

                XmlElement deviceDescription = XmlUtilities.GetFirstElement(xmlDoc.DocumentElement, "DeviceDescription", false);

                XmlElement typeParameters = XmlUtilities.GetFirstElement(deviceDescription, "Type", false);
                // Width and height are read as integers and widen to double when passed to
                // Calculate.
                int width = XmlUtilities.GetAttributeAsInt32(typeParameters, "width");
                int height = XmlUtilities.GetAttributeAsInt32(typeParameters, "height");
                // XmlElement.GetAttribute returns an empty string, not null, when the attribute is
                // missing.
                string type = typeParameters.GetAttribute("type");

                XmlElement constructionParameters = XmlUtilities.GetFirstElement(deviceDescription, "Construction", false);
                // Calculate inverts this flag into AnordnungLiegend.
                bool uponEachOtherLayouted = XmlUtilities.GetAttributeAsBoolean(constructionParameters, "uponEachOtherLayouted");
                StorageMaterialType storageMaterial = XmlUtilities.GetAttributeAsEnum<StorageMaterialType>(constructionParameters, "storageMaterial");
                VentilatorsLayoutType ventilatorsLayout = XmlUtilities.GetAttributeAsEnum<VentilatorsLayoutType>(constructionParameters, "ventilatorsLayout");

                // Calculate turns failures inside its own try block into error XML. The exceptions
                // it throws before that block, for a rejected flow type or an unknown type, land
                // in the catch below.
                return Calculate(customerId, dataPath, flowType, supplyFlow, supplyTemperature, supplyRelativeHumidity, exhaustFlow, exhaustTemperature, exhaustRelativeHumidity, pressureEnvironment, height, width, type, uponEachOtherLayouted, ventilatorsLayout, storageMaterial, pressureDifference);
            }
            catch (Exception ex)
            {
                // Only WinpolyException maps to CalculationError with its numeric type. Any other
                // exception, ArgumentException included, is reported as XmlParsingError.
                WinpolyException wex = ex as WinpolyException;
                if (wex != null)
                {
                    return PlateHeatExchangerHelper.GetErrorXml(wex.Message, ErrorCode.CalculationError, wex.ExceptionTypeAsInt32);
                }
                else if (ex is ArgumentException)
                {
                    return PlateHeatExchangerHelper.GetErrorXml(ex.Message, ErrorCode.XmlParsingError);
                }
                else
                {
                    return PlateHeatExchangerHelper.GetErrorXml(ex.Message, ErrorCode.XmlParsingError);
                }
            }
        }

        /// <summary>
        /// Gibt alle möglichen Typnamen zurück
        /// </summary>
        /// <returns>Alle möglichen Typnamen</returns>
        public IEnumerable<string> GetPossibleTypes()
        {
            // Same source as the static GetAllTypes; a caller can pass any of these names as the
            // type argument of Calculate.
            return AccublocDatenpunkte.HoleAlleTypen();
        }

        /// <summary>
        /// Entry point that all the other overloads reach. The order matters: parameters and prices
        /// first, then the flow type mapping, then filling the Accubloc, then pressure and absolute
        /// humidity, then Validieren, then Berechnen. A rejected flow type or unknown type throws
        /// WinpolyException straight to the caller, while failures inside the try come back as
        /// error XML.
        /// </summary>
        [ComVisible(true)]
        public string Calculate(string customerId, string dataPath, FlowType flowType, double supplyFlow, double supplyTemperature, double supplyRelativeHumidity, double exhaustFlow, double exhaustTemperature, double exhaustRelativeHumidity, double pressureEnvironment, double height, double width, string type, bool uponEachOtherLayouted, VentilatorsLayoutType ventilatorsLayout, StorageMaterialType storageMaterial, double pressureDifference)
        {
            //Service mode
            if(AllgemeineParameter.Einstellungen == null)
            {
                // Loaded only while the settings are still null, so later calls reuse what the
                // first call loaded.
                AllgemeineParameter.Load(false, true);
            }
            // Prices are read on every call for the given customer and data path.
            AllgemeineParameter.PreisfaktorenEinlesenFürService(customerId, dataPath);
            // The mapping goes by the enum member's name, e.g. FlowType.Mass is passed as "Mass".
            AllgemeineTypen.VolumenstromTyp volumenstromTyp = AllgemeineTypen.HoleStromTypVonFlowType(flowType.ToString());

            // The effective-volume flow type is rejected here, before the try block below, so this
            // exception reaches the caller of Calculate.
            if (volumenstromTyp == AllgemeineTypen.VolumenstromTyp.EffektivesVolumen)
            {
                throw new WinpolyException(WinpolyExceptionType.BerechnungsmethodeNichtDefiniert, null, false);
            }

            Accubloc accubloc = new Accubloc(volumenstromTyp);

            // Supply values go into Field6, t21 and phi21, and exhaust values into Field2, t11 and
            // phi11. Validieren and the result XML read the same fields.
            accubloc.Field6 = supplyFlow;
            accubloc.Field2 = exhaustFlow;
            accubloc.t11 = exhaustTemperature;
            accubloc.t21 = supplyTemperature;
            accubloc.phi11 = exhaustRelativeHumidity;
            accubloc.phi21 = supplyRelativeHumidity;
            // The caller's type string is converted once; the check below and the check in
            // Validieren both use the converted code.
            accubloc.AccublocTyp = Accubloc.NeuenTypCodeErmitteln(type);
            accubloc.Breite = width;
            accubloc.Höhe = height;

            // L is taken from the converted type. An unknown type throws EvbetotypUngültig outside
            // the try block.
            if (AccublocDatenpunkte.IstTypVorhanden(accubloc.AccublocTyp))
            {
                accubloc.L = Accubloc.HoleSpeicherlänge(accubloc.AccublocTyp);
            }
            else
            {
                throw new WinpolyException(WinpolyExceptionType.EvbetotypUngültig, null, false);
            }
            
            // Inverted: uponEachOtherLayouted true gives AnordnungLiegend false.
            accubloc.AnordnungLiegend = !uponEachOtherLayouted;
            // Plain numeric casts, so each public enum value must match the internal enum member
            // with the same number; reordering either enum changes the mapping.
            accubloc.VentilatorenAnordnung = (AccublocTypen.VentilatorenAnordnung)ventilatorsLayout;
            accubloc.SpeicherMaterial = (AccublocTypen.SpeicherMaterial)storageMaterial;
            accubloc.DifferenzDruck = pressureDifference;
            XmlDocument doc;

            try
            {
                //Berechnung durchführen 
                HX hx = new HX(0);
                // The HX is created with 0 and then given the caller's pressure. Its Level is
                // copied to the Accubloc, and its P0 must lie between 500 and 1500 inclusive.
                hx.P0 = pressureEnvironment;
                accubloc.Level = hx.Level;
                PrüfeBereich(hx.P0, 500, 1500, WinpolyExceptionType.UmgebungsdruckUngültig);

                // The absolute humidities x11 and x21 are computed here from temperature and
                // relative humidity, not passed in by the caller.
                accubloc.x11 = hx.FeuchteBerechnenAusTempUndRLF(accubloc.t11, accubloc.phi11);
                accubloc.x21 = hx.FeuchteBerechnenAusTempUndRLF(accubloc.t21, accubloc.phi21);

                // Validation runs before Berechnen, so out-of-range input stops before the
                // calculation.
                Validieren(accubloc);
                AccublocBerechnungen.Berechnen(accubloc);
            }
            catch (Exception ex)
            {
                // A WinpolyException keeps its message and numeric type. Any other exception is
                // reported with calculation error code 1.
                WinpolyException wex = ex as WinpolyException;
                if (wex != null)
                {
                    // Fange WinpolyExceptions und gebe sie entsprechend zurück
                    return this.GetErrorXml(wex.Message, wex.ExceptionTypeAsInt32);
                }
                else
                {
                    return this.GetErrorXml(ex.Message, 1);
                }
            }
            // Reached only after a successful calculation.
            doc = ErzeugeErgebnisXml(accubloc);
            return doc.OuterXml;
        }

        /// <summary>
        /// Enum.IsDefined on the int rejects codes that are not MeldungsId values. Only
        /// NiedrigerDruckverlust and EinfrierGefahr have warning text; every other id returns null.
        /// </summary>
        [ComVisible(true)]
        public string GetWarningText(int warningCode)
        {
            if (!Enum.IsDefined(typeof(AccublocUtilities.MeldungsId), warningCode))
            {
                return null;
            }

            switch ((AccublocUtilities.MeldungsId)warningCode)
            {
                case AccublocUtilities.MeldungsId.NiedrigerDruckverlust:
                    return "Low pressure loss. Data may not be precise.";
                case AccublocUtilities.MeldungsId.EinfrierGefahr:
                    return "Please be aware of freezing risk.";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Same filter as GetWarningText. NiedrigerDruckverlust has a note text here that differs
        /// from its warning text.
        /// </summary>
        [ComVisible(true)]
        public string GetNoteText(int noteCode)
        {
            if (!Enum.IsDefined(typeof(AccublocUtilities.MeldungsId), noteCode))
            {
                return null;
            }

            switch ((AccublocUtilities.MeldungsId)noteCode)
            {
                case AccublocUtilities.MeldungsId.SaugseitigDruckseitig:
                    return "Position of fans can result in higher alteration of pressure within the ducting. Recommendation: both fans should be positioned behind Accubloc (in airstream direction).";
                case AccublocUtilities.MeldungsId.DruckverlustHinweis:
                    return "High pressure drop can result in disturbing alterations of pressure within the duct.";
                case AccublocUtilities.MeldungsId.NiedrigerDruckverlust:
                    return "Attention. Low pressure loss. Data may not be precise.";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Prüft, ob die Eingaben gültig sind
        /// </summary>
        private void Validieren(Accubloc tauscher)
        {
            // Volumenstrom
            PrüfeBereich(tauscher.Field2, 0, 100000, WinpolyExceptionType.EintrittAbuluftUngültig);
            // Flows are accepted from 0 to 100000 inclusive, so a zero flow passes.
            PrüfeBereich(tauscher.Field6, 0, 100000, WinpolyExceptionType.EintrittAussenluftUngültig);

            // Temperatur
            PrüfeBereich(tauscher.t11, -273, 100, WinpolyExceptionType.TemperaturEintrittFortluftZuGross);
            // Temperatures are accepted from -273 to 100 inclusive.
            PrüfeBereich(tauscher.t21, -273, 100, WinpolyExceptionType.TemperaturEintrittAussenluftZuGross);

            // Feuchte
            PrüfeBereich(tauscher.phi11, 0, 100, WinpolyExceptionType.RelFeuchteUngültig);
            // Both humidities share one error type, so the error does not say which stream failed.
            PrüfeBereich(tauscher.phi21, 0, 100, WinpolyExceptionType.RelFeuchteUngültig);

            // Speicherlänge
            if (tauscher.L != 400 && tauscher.L != 500 && tauscher.L != 600)
            {
                // L must be exactly 400, 500 or 600; any other value from HoleSpeicherlänge is
                // rejected.
                throw new WinpolyException(WinpolyExceptionType.UngültigeSpeicherlänge, null, false);
            }
            // Kein 500er Aluminium
            if (tauscher.L == 500 && tauscher.SpeicherMaterial == AccublocTypen.SpeicherMaterial.AluminiumSorption)
            {
                // AluminiumSorption is refused only at length 500; lengths 400 and 600 allow it.
                throw new WinpolyException(WinpolyExceptionType.BlockmaterialUngültig, null, false);
            }
            // Höhe / Breite
            PrüfeBereich(tauscher.Höhe, 900, 8000, WinpolyExceptionType.HöheUngültig);
            // Height runs from 900 to 8000 and width from 600 to 8000, both inclusive; e.g. height
            // 850 throws HöheUngültig.
            PrüfeBereich(tauscher.Breite, 600, 8000, WinpolyExceptionType.BreiteUngültig);

            // ProduktTyp
            if (!AccublocDatenpunkte.IstTypVorhanden(tauscher.AccublocTyp))
            {
                throw new WinpolyException(WinpolyExceptionType.UngültigeSpeicherlänge, null, false);
            }
        }

        /// <summary>
        /// Prüft einen Bereich und wirft ggf. eine WinpolyException
        /// </summary>
        private void PrüfeBereich(double checkValue, double min, double max, WinpolyExceptionType error)
        {
            // Both bounds are inclusive. A NaN value passes, since both comparisons are false for
            // NaN.
            if (checkValue < min || checkValue > max)
            {
                throw new WinpolyException(error, null, false);
            }
        }

        /// <summary>
        /// Builds an AccublocResult root with errorCode Succeeded and optional warning and note
        /// code lists. Under it go CommonResults with Supply and Exhaust children, then InResults
        /// and OutResults. Every number is written in invariant culture, so the decimal separator
        /// is a point whatever the locale.
        /// </summary>
        private XmlDocument ErzeugeErgebnisXml(Accubloc accubloc)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("AccublocResult");
            doc.AppendChild(root);

            root.SetAttribute("errorCode", ((int)ErrorCode.Succeeded).ToString(CultureInfo.InvariantCulture));

            // The attribute is written only when at least one warning exists; the list of ids is
            // built by Utilities.ConvertInt32ListToString, and GetWarningText turns each id into
            // text.
            List<Meldung> warnungen = AccublocUtilities.HoleAktuelleWarnungen(null, accubloc);
            if (warnungen != null && warnungen.Count > 0)
            {
                List<int> wngIds = UIUtilities.HoleMeldungsIds(warnungen);
                string wngIdsStr = Utilities.ConvertInt32ListToString(wngIds);
                root.SetAttribute("warningCodes", wngIdsStr);
            }

            // Notes follow the same pattern; GetNoteText turns these ids into text.
            List<Meldung> hinweise = AccublocUtilities.HoleAktuelleHinweise(accubloc);
            if (hinweise != null && hinweise.Count > 0)
            {
                List<int> hintIds = UIUtilities.HoleMeldungsIds(hinweise);
                string hintIdsStr = Utilities.ConvertInt32ListToString(hintIds);
                root.SetAttribute("noteCodes", hintIdsStr);
            }

            XmlElement commonResults = UIUtilities.CreateChildElement(root, "CommonResults");

            commonResults.SetAttribute("energyEfficiencyInPercentage", accubloc.LeistungsEffizienz.ToString(CultureInfo.InvariantCulture));
            commonResults.SetAttribute("productType", accubloc.ProduktTyp);
            commonResults.SetAttribute("maxPressureDifference", accubloc.MaxDifferenzDruck.ToString(CultureInfo.InvariantCulture));
            commonResults.SetAttribute("leakageEATR", accubloc.DichtigkeitEATR.ToString(CultureInfo.InvariantCulture));
            commonResults.SetAttribute("leakageOACF", accubloc.DichtigkeitOACF.ToString(CultureInfo.InvariantCulture));
            commonResults.SetAttribute("energyClass", accubloc.HKlasse.ToString(CultureInfo.InvariantCulture));
            commonResults.SetAttribute("erpThermalEfficiencyInPercentage", accubloc.ThermischeEffizienzErp2018.ToString(CultureInfo.InvariantCulture));
            // Boolean.ToString writes "True" or "False".
            commonResults.SetAttribute("erp2018Qualified", accubloc.IstErp2018Erfüllt.ToString(CultureInfo.InvariantCulture));
            // These effectiveness values are fractions scaled to percent, e.g. 0.75 is written as
            // "75".
            commonResults.SetAttribute("totalEffectivenessDryInPercentage", (accubloc.SensibleEffektivitätTrocken * 100).ToString(CultureInfo.InvariantCulture));
            commonResults.SetAttribute("latentEffectivenessInPercentage", (accubloc.LatenteEffektivität * 100).ToString(CultureInfo.InvariantCulture));
            commonResults.SetAttribute("heatRecoveryFigureDryInPercentage", (accubloc.RWZ * 100).ToString(CultureInfo.InvariantCulture));
            commonResults.SetAttribute("humidityEfficiencyInPercentage", (accubloc.RFZ * 100).ToString(CultureInfo.InvariantCulture));
            commonResults.SetAttribute("PowerInkW", accubloc.Leistung.ToString(CultureInfo.InvariantCulture));
            commonResults.SetAttribute("constructionLength", accubloc.Baulänge.ToString(CultureInfo.InvariantCulture));

            // Price and weight are written only when positive, so a missing attribute means the
            // value was zero or negative.
            if (accubloc.Preis > 0)
            {
                ServiceUtilities.SchreibePreis(commonResults, accubloc.Preis, accubloc.Währung);
            }

            if (accubloc.Gewicht > 0)
            {
                commonResults.SetAttribute("weightInKg", accubloc.Gewicht.ToString(CultureInfo.InvariantCulture));
            }

            XmlElement prdSupply = UIUtilities.CreateChildElement(commonResults, "Supply");
            prdSupply.SetAttribute("pressureDropInPa", accubloc.DruckverlustAussenluft.ToString(CultureInfo.InvariantCulture));
            prdSupply.SetAttribute("standardPressureDropInPa", accubloc.StandardDruckverlustAussenluft.ToString(CultureInfo.InvariantCulture));
            prdSupply.SetAttribute("faceVelocityInMeterPerSecond", accubloc.GeschwindigkeitAussenluft.ToString(CultureInfo.InvariantCulture));
            prdSupply.SetAttribute("condensateInLitresPerHour", accubloc.Kondensat.ToString(CultureInfo.InvariantCulture));

            XmlElement prdExhaust = UIUtilities.CreateChildElement(commonResults, "Exhaust");
            prdExhaust.SetAttribute("pressureDropInPa", accubloc.DruckverlustAbluft.ToString(CultureInfo.InvariantCulture));
            prdExhaust.SetAttribute("standardPressureDropInPa", accubloc.StandardDruckverlustAbluft.ToString(CultureInfo.InvariantCulture));
            prdExhaust.SetAttribute("faceVelocityInMeterPerSecond", accubloc.GeschwindigkeitAbluft.ToString(CultureInfo.InvariantCulture));
            prdExhaust.SetAttribute("condensateInLitresPerHour", accubloc.Kondensat.ToString(CultureInfo.InvariantCulture));
           
            
            // InResults shows the inlet states: Supply comes from the *21 fields and Exhaust from
            // the *11 fields.
            XmlElement inResults = UIUtilities.CreateChildElement(root, "InResults");

            XmlElement inSupply = UIUtilities.CreateChildElement(inResults, "Supply");
            inSupply.SetAttribute("volumeFlowInCubicMetrePerHour", accubloc.V21.ToString(CultureInfo.InvariantCulture));
            inSupply.SetAttribute("densityInKgPerCubicDecimeter", accubloc.rho21.ToString(CultureInfo.InvariantCulture));
            inSupply.SetAttribute("enthalpyInKJPerKg", accubloc.h21.ToString(CultureInfo.InvariantCulture));
            inSupply.SetAttribute("absoluteHumidityInGrammPerKg", accubloc.x21.ToString(CultureInfo.InvariantCulture));
            inSupply.SetAttribute("relativeHumidityInPercentage", accubloc.phi21.ToString(CultureInfo.InvariantCulture));

            XmlElement inExhaust = UIUtilities.CreateChildElement(inResults, "Exhaust");
            inExhaust.SetAttribute("volumeFlowInCubicMetrePerHour", accubloc.V11.ToString(CultureInfo.InvariantCulture));
            inExhaust.SetAttribute("densityInKgPerCubicDecimeter", accubloc.rho11.ToString(CultureInfo.InvariantCulture));
            inExhaust.SetAttribute("enthalpyInKJPerKg", accubloc.h11.ToString(CultureInfo.InvariantCulture));
            inExhaust.SetAttribute("absoluteHumidityInGrammPerKg", accubloc.x11.ToString(CultureInfo.InvariantCulture));
            inExhaust.SetAttribute("relativeHumidityInPercentage", accubloc.phi11.ToString(CultureInfo.InvariantCulture));

            // OutResults shows the outlet states from the *22 and *12 fields and, unlike
            // InResults, adds a temperature.
            XmlElement outResults = UIUtilities.CreateChildElement(root, "OutResults");

            XmlElement outSupply = UIUtilities.CreateChildElement(outResults, "Supply");
            outSupply.SetAttribute("volumeFlowInCubicMetrePerHour", accubloc.V22.ToString(CultureInfo.InvariantCulture));
            outSupply.SetAttribute("densityInKgPerCubicDecimeter", accubloc.rho22.ToString(CultureInfo.InvariantCulture));
            outSupply.SetAttribute("enthalpyInKJPerKg", accubloc.h22.ToString(CultureInfo.InvariantCulture));
            outSupply.SetAttribute("absoluteHumidityInGrammPerKg", accubloc.x22.ToString(CultureInfo.InvariantCulture));
            outSupply.SetAttribute("relativeHumidityInPercentage", accubloc.phi22.ToString(CultureInfo.InvariantCulture));
            outSupply.SetAttribute("temperature", accubloc.t22.ToString(CultureInfo.InvariantCulture));

            XmlElement outExhaust = UIUtilities.CreateChildElement(outResults, "Exhaust");
            outExhaust.SetAttribute("volumeFlowInCubicMetrePerHour", accubloc.V12.ToString(CultureInfo.InvariantCulture));
            outExhaust.SetAttribute("densityInKgPerCubicDecimeter", accubloc.rho12.ToString(CultureInfo.InvariantCulture));
            outExhaust.SetAttribute("enthalpyInKJPerKg", accubloc.h12.ToString(CultureInfo.InvariantCulture));
            outExhaust.SetAttribute("absoluteHumidityInGrammPerKg", accubloc.x12.ToString(CultureInfo.InvariantCulture));
            outExhaust.SetAttribute("relativeHumidityInPercentage", accubloc.phi12.ToString(CultureInfo.InvariantCulture));
            outExhaust.SetAttribute("temperature", accubloc.t12.ToString(CultureInfo.InvariantCulture));

            return doc;
        }

        /// <summary>
        /// Static counterpart of GetPossibleTypes that returns the list type directly.
        /// </summary>
        public static List<string> GetAllTypes()
        {
            return AccublocDatenpunkte.HoleAlleTypen();
        }

        /// <summary>
        /// Uses the same root name as a successful result, so clients always read errorCode first;
        /// here it is always CalculationError. Both callers in this class pass a code, so
        /// calculationErrorCode is always written.
        /// </summary>
        private string GetErrorXml(string text, int? calculationErrorCode)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("AccublocResult");
            doc.AppendChild(root);

            root.SetAttribute("errorCode", ((int)ErrorCode.CalculationError).ToString(CultureInfo.InvariantCulture));
            if (calculationErrorCode != null)
            {
                root.SetAttribute("calculationErrorCode", calculationErrorCode.Value.ToString(CultureInfo.InvariantCulture));
            }
            
            root.SetAttribute("message", text);

            return doc.OuterXml;
        }
    }
}
