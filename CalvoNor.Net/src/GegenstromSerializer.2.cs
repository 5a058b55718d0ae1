/*
 * Converts counter-cross heat exchanger objects (Gegenstrom) to and from an XML document rooted at
 * CounterCrossHeatExchanger, working through file paths, streams or an in-memory copy. Every write
 * path here ends in the static Serialize(Gegenstrom, Stream, bool), which builds the element tree,
 * optionally signs it and saves it. Every read path here ends in DeserializeInternal(XmlDocument,
 * …), reached by way of the Stream overload that parses the XML. Reading accepts older layouts by
 * falling back on legacy attributes and remapping plate-distance values for files stamped with an
 * old application version, and it rejects construction options this exchanger type does not
 * support. CloneGegenstrom chains both directions through a MemoryStream with signing and
 * signature checking turned off.
 */
namespace CalvoNor.Net
{
    using System;
    using System.IO;
    using System.Xml;
	using System.Globalization;

    #region class GegenstromSerializer

    /// <summary>
    /// Implements the product data object serializer interface for Gegenstrom, while the static
    /// members give typed access by path, by stream and for cloning.
    /// </summary>
    internal class GegenstromSerializer : IProduktDatenObjektSerialisierer
    {
        public void Serialize(Stream stream, IProduktDatenObjekt datenObjekt)
        {
            // A data object of another type fails this cast with InvalidCastException; a null
            // object passes the cast and is then rejected by Serialize with ArgumentNullException
            // for "tauscher".
            Gegenstrom obj = (Gegenstrom)datenObjekt;
            // Signing is always requested on the interface path.
            Serialize(obj, stream, true);
        }

        public IProduktDatenObjekt Deserialize(Stream stream)
        {
            // Uses the default options: the signature is checked, the type is validated against
            // known data points, and plate-distance errors throw.
            return DeserializeInternal(stream);
        }

        public static Gegenstrom Deserialize(string zielpfad)
        {
            // An empty path is rejected with ArgumentNullException as well, not only a null one.
            if (string.IsNullOrEmpty(zielpfad))
            {
                throw new ArgumentNullException("zielpfad");
            }

            // FileMode.Open requires the file to exist; opening a missing file throws before any
            // XML is read.
            using (FileStream zielDatei = new FileStream(zielpfad, FileMode.Open, FileAccess.Read))
            {
                return DeserializeInternal(zielDatei);
            }
        }

        // .......................................................
        public static void Serialize(Gegenstrom obj, string zielpfad)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            if (string.IsNullOrEmpty(zielpfad))
            {
                throw new ArgumentNullException("zielpfad");
            }

            // FileMode.Create replaces an existing file at the path, truncating its old content.
            using (FileStream stream = new FileStream(zielpfad, FileMode.Create, FileAccess.Write))
            {
                // Takes the default useSignature of true, so files written through this overload
                // are signed.
                Serialize(obj, stream);

                stream.Flush();
                stream.Close();
            }
        }

        // .......................................................
        public static Gegenstrom CloneGegenstrom(Gegenstrom original, bool fürSuche = false, bool fehlerIgnorieren = true)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                // Written unsigned, and read back below with considerSignature false, so the copy
                // never loses its project data to a failed signature check.
                Serialize(original, memoryStream, false);
                // Save leaves the position at the end of the stream; without rewinding, Load would
                // find no content.
                memoryStream.Seek(0, SeekOrigin.Begin);
                Gegenstrom klon = DeserializeInternal(memoryStream, false, fürSuche, fehlerIgnorieren);
                return klon;
            }
        }

        // .......................................................
        public static void Serialize(Gegenstrom tauscher, Stream stream, bool useSignature = true)
        {
            if (tauscher == null)
            {
                throw new ArgumentNullException("tauscher");
            }

            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }

            XmlDocument document = new XmlDocument();
            XmlElement root = document.CreateElement("CounterCrossHeatExchanger");
            document.AppendChild(root);
            root.SetAttribute("applicationVersion", AppUpdaterUtilities.GetApplicationVersion().ToString());

            XmlElement environmentElem = UIUtilities.CreateChildElement(root, "Environment");
            environmentElem.SetAttribute("level", tauscher.Level.ToString(CultureInfo.InvariantCulture));
            environmentElem.SetAttribute("pressureDifference", tauscher.DifferenzDruck.ToString(CultureInfo.InvariantCulture));
            environmentElem.SetAttribute("flowType", AllgemeineTypen.HoleFlowTypeVonStromTyp(tauscher.StromTyp));

            XmlElement flowParamElem = UIUtilities.CreateChildElement(root, "FlowParameters");
            XmlElement supplyElement = UIUtilities.CreateChildElement(flowParamElem, "Supply");
            supplyElement.SetAttribute("temperature", tauscher.T21.ToString(CultureInfo.InvariantCulture));
            supplyElement.SetAttribute("flow", tauscher.Menge21.ToString(CultureInfo.InvariantCulture));
            supplyElement.SetAttribute("relativeHumidity", tauscher.Phi21.ToString(CultureInfo.InvariantCulture));

            XmlElement exhaustElement = UIUtilities.CreateChildElement(flowParamElem, "Exhaust");
            exhaustElement.SetAttribute("temperature", tauscher.T11.ToString(CultureInfo.InvariantCulture));
            exhaustElement.SetAttribute("flow", tauscher.Menge11.ToString(CultureInfo.InvariantCulture));
            exhaustElement.SetAttribute("relativeHumidity", tauscher.Phi11.ToString(CultureInfo.InvariantCulture));

            // The alternative flow values are always written; the reader treats this element as
            // optional and leaves the alternative properties untouched when it is missing.
            XmlElement alternativeFlowParamElem = UIUtilities.CreateChildElement(root, "AlternativeFlowParameters");
            XmlElement alternativeSupplyElement = UIUtilities.CreateChildElement(alternativeFlowParamElem, "Supply");
            alternativeSupplyElement.SetAttribute("temperature", tauscher.AlternativT21.ToString(CultureInfo.InvariantCulture));
            alternativeSupplyElement.SetAttribute("flow", tauscher.AlternativMenge21.ToString(CultureInfo.InvariantCulture));
            alternativeSupplyElement.SetAttribute("relativeHumidity", tauscher.AlternativPhi21.ToString(CultureInfo.InvariantCulture));

            XmlElement alternativeExhaustElement = UIUtilities.CreateChildElement(alternativeFlowParamElem, "Exhaust");
            alternativeExhaustElement.SetAttribute("temperature", tauscher.AlternativT11.ToString(CultureInfo.InvariantCulture));
            alternativeExhaustElement.SetAttribute("flow", tauscher.AlternativMenge11.ToString(CultureInfo.InvariantCulture));
            alternativeExhaustElement.SetAttribute("relativeHumidity", tauscher.AlternativPhi11.ToString(CultureInfo.InvariantCulture));

            XmlElement deviceDescriptionElem = UIUtilities.CreateChildElement(root, "DeviceDescription");

            // The Bypass element is written only when a bypass is present; on reading, a missing
            // element means the object keeps its default bypass description.
            if (tauscher.Bypass.MitBypass)
            {
                XmlElement bypassElem = XmlUtilities.CreateChildElement(deviceDescriptionElem, "Bypass");
                BypassBeschreibungSerializer.Serialize(bypassElem, tauscher.Bypass);
            }

            XmlElement typeElement = UIUtilities.CreateChildElement(deviceDescriptionElem, "Type");
            // Only plateLengthType is written, never typeId, so the reader takes its fallback
            // branch for documents produced here.
            typeElement.SetAttribute("plateLengthType", tauscher.GegenstromTyp.HöhenTyp.ToString(CultureInfo.InvariantCulture));

            // Both plate-distance attributes receive the same single PlattenabstandTyp value,
            // which satisfies the reader's requirement that the supply and exhaust values are
            // equal.
            typeElement.SetAttribute("plateDistanceExhaustAirType", tauscher.GegenstromTyp.PlattenabstandTyp.ToString(CultureInfo.InvariantCulture));
            typeElement.SetAttribute("plateDistanceSupplyAirType", tauscher.GegenstromTyp.PlattenabstandTyp.ToString(CultureInfo.InvariantCulture));

            typeElement.SetAttribute("width", tauscher.Breite.ToString(CultureInfo.InvariantCulture));

            if (!string.IsNullOrEmpty(tauscher.DimensionenVomGerätetyp))
            {
                typeElement.SetAttribute("dimensionsFromDeviceType", tauscher.DimensionenVomGerätetyp);
            }

            // Stored as the enum name; the reader parses it back with GetAttributeAsEnum, and a
            // series without a mapping is stored as undef.
            typeElement.SetAttribute("constructionType", HoleConstructionTypeVonBaureihe(tauscher.GegenstromTyp.Baureihe).ToString());

            XmlElement constructionElement = UIUtilities.CreateChildElement(deviceDescriptionElem, "Construction");
            constructionElement.SetAttribute("widthDivided", tauscher.BreiteGeteilt.ToString(CultureInfo.InvariantCulture));

            // Default values are omitted: the reader supplies Stehend for a missing
            // platesLayoutType and Aluminium for a missing casingMaterial, so the round trip
            // yields the same values.
            if (tauscher.Plattenanordnung != PlattentauscherTypen.Plattenanordnung.Stehend)
            {
                constructionElement.SetAttribute("platesLayoutType", XmlUtilities.GetEnumValueEN(tauscher.Plattenanordnung));
            }

            if (tauscher.Gehäusematerial != PlattentauscherTypen.Gehäusematerial.Aluminium)
            {
                constructionElement.SetAttribute("casingMaterial", XmlUtilities.GetEnumValueEN(tauscher.Gehäusematerial));
            }

            if (tauscher.EingebettetesDokument != null)
            {
                XmlElement elemente = UIUtilities.CreateChildElement(root, "EmbeddedDocument");
                tauscher.EingebettetesDokument.ErzeugeXml(elemente);
            }

            if (tauscher.ProjektDaten != null)
            {
                XmlElement projektElemente = UIUtilities.CreateChildElement(root, "ProjectData");
                tauscher.ProjektDaten.ErzeugeXml(projektElemente);
            }

            // Signing is the last change to the document before it is saved.
            if (useSignature)
            {
                XmlUtilities.SignXml(document);
            }

            document.Save(stream);
        }
        // .......................................................
        private static Gegenstrom DeserializeInternal(Stream stream, bool considerSignature = true, bool fürSuche = false, bool fehlerIgnorieren = false)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }

            XmlDocument document = new XmlDocument();
            // With no resolver, Load does not fetch external resources such as DTDs or entities
            // referenced by the document.
            document.XmlResolver = null;
            document.Load(stream);
            return DeserializeInternal(document, considerSignature, fürSuche, fehlerIgnorieren);
        }

        // -----------------------------------------------------------------
        internal static Gegenstrom DeserializeInternal(XmlDocument document, bool considerSignature = true, bool fürSuche = false, bool fehlerIgnorieren = false)
        {
            if (document == null)
            {
                throw new ArgumentNullException("document");
            }

            Gegenstrom gegenstrom = new Gegenstrom();
            XmlElement documentElement = document.DocumentElement;
            // GetAttribute returns an empty string when the attribute is absent, which the version
            // check below treats as "no remapping".
            gegenstrom.ApplikationsVersion = documentElement.GetAttribute("applicationVersion");

            gegenstrom.PreisKundenID = XmlUtilities.GetAttributeAsString(documentElement, "customerID");
            gegenstrom.PreisDatenpfad = XmlUtilities.GetAttributeAsString(documentElement, "dataPath");

            XmlElement environmentElem = XmlUtilities.GetFirstElement(documentElement, "Environment");
            // Documents without a level attribute store an absolute pressure instead; it is set as
            // P0 on an HX calculator and the level that calculator derives is used.
            if (environmentElem.HasAttribute("level"))
            {
                gegenstrom.Level = XmlUtilities.GetAttributeAsDouble(environmentElem, "level");
            }
            else
            {
                double PressureP = XmlUtilities.GetAttributeAsDouble(environmentElem, "pressure");
                HX hxclc = new HX(0);
                hxclc.P0 = PressureP;
                gegenstrom.Level = hxclc.Level;
            }
            gegenstrom.DifferenzDruck = XmlUtilities.GetAttributeAsDouble(environmentElem, "pressureDifference");
            // Older documents carry the enum name in calculationMethod instead of the flowType
            // string.
            if (environmentElem.HasAttribute("flowType"))
            {
                gegenstrom.StromTyp = AllgemeineTypen.HoleStromTypVonFlowType(environmentElem.GetAttribute("flowType"));
            }
            else
            {
                gegenstrom.StromTyp = XmlUtilities.GetAttributeAsEnum<AllgemeineTypen.VolumenstromTyp>(environmentElem, "calculationMethod");
            }

            XmlElement flowParamElem = XmlUtilities.GetFirstElement(documentElement, "FlowParameters");
            XmlElement supplyElement = XmlUtilities.GetFirstElement(flowParamElem, "Supply");
            gegenstrom.T21 = XmlUtilities.GetAttributeAsDouble(supplyElement, "temperature");
            gegenstrom.Menge21 = XmlUtilities.GetAttributeAsDouble(supplyElement, "flow");
            gegenstrom.Phi21 = XmlUtilities.GetAttributeAsDouble(supplyElement, "relativeHumidity");

            XmlElement exhaustElement = XmlUtilities.GetFirstElement(flowParamElem, "Exhaust");
            gegenstrom.T11 = XmlUtilities.GetAttributeAsDouble(exhaustElement, "temperature");
            gegenstrom.Menge11 = XmlUtilities.GetAttributeAsDouble(exhaustElement, "flow");
            gegenstrom.Phi11 = XmlUtilities.GetAttributeAsDouble(exhaustElement, "relativeHumidity");

            // The true argument makes this lookup optional, so documents without alternative flow
            // values still load.
            XmlElement alternativeFlowParamElem = XmlUtilities.GetFirstElement(documentElement, "AlternativeFlowParameters", true);
            if (alternativeFlowParamElem != null)
            {
                XmlElement alternativeSupplyElement = XmlUtilities.GetFirstElement(alternativeFlowParamElem, "Supply");
                gegenstrom.AlternativT21 = XmlUtilities.GetAttributeAsDouble(alternativeSupplyElement, "temperature");
                gegenstrom.AlternativMenge21 = XmlUtilities.GetAttributeAsDouble(alternativeSupplyElement, "flow");
                gegenstrom.AlternativPhi21 = XmlUtilities.GetAttributeAsDouble(alternativeSupplyElement, "relativeHumidity");

                XmlElement alternativeExhaustElement = XmlUtilities.GetFirstElement(alternativeFlowParamElem, "Exhaust");
                gegenstrom.AlternativT11 = XmlUtilities.GetAttributeAsDouble(alternativeExhaustElement, "temperature");
                gegenstrom.AlternativMenge11 = XmlUtilities.GetAttributeAsDouble(alternativeExhaustElement, "flow");
                gegenstrom.AlternativPhi11 = XmlUtilities.GetAttributeAsDouble(alternativeExhaustElement, "relativeHumidity");
            }

            XmlElement typeElement = XmlUtilities.GetFirstElement(documentElement, "Type");
            int typeId;
            // An explicit typeId wins; otherwise plateLengthType is used, and 23 is passed as the
            // default for documents that have neither.
            if (typeElement.HasAttribute("typeId"))
            {
                typeId = XmlUtilities.GetAttributeAsInt32(typeElement, "typeId");
            }
            else
            {
                typeId = XmlUtilities.GetAttributeAsInt32(typeElement, "plateLengthType", 23);
            }

            ConstructionType constructionType;
            // GetAttribute yields an empty string when the attribute is missing, so this
            // comparison needs no null check; "rekplus" in any letter case is mapped to CR
            // directly.
            if (typeElement.GetAttribute("constructionType").ToLower(CultureInfo.InvariantCulture) == "rekplus")
            {
                constructionType = ConstructionType.CR;
            }
            else
            {
                // CR is passed as the default for a missing constructionType.
                constructionType = XmlUtilities.GetAttributeAsEnum<ConstructionType>(typeElement, "constructionType", ConstructionType.CR);
            }

            // RekPlus and CR both map to the CR series, so a document with RekPlus is written back
            // as CR.
            GegenstromTypen.Baureihe baureihe = HoleBaureiheVonConstructionType(constructionType);

            int plattenabstandTypZuluft;
            if (typeElement.HasAttribute("plateDistanceSupplyAirType"))
            {
                plattenabstandTypZuluft = XmlUtilities.GetAttributeAsInt32(typeElement, "plateDistanceSupplyAirType");
            }
            else
            {
                // Without an explicit value, the smallest plate-distance type known for this
                // series and type id is used; the same rule fills the exhaust side below, so both
                // sides agree when both attributes are missing.
                plattenabstandTypZuluft = GegenstromDatenpunkte.HoleKleinstenPlattenabstandTypFürTeilTyp(baureihe, typeId);
            }

            int plattenabstandTypAbluft;
            if (typeElement.HasAttribute("plateDistanceExhaustAirType"))
            {
                plattenabstandTypAbluft = XmlUtilities.GetAttributeAsInt32(typeElement, "plateDistanceExhaustAirType");
            }
            else
            {
                plattenabstandTypAbluft = GegenstromDatenpunkte.HoleKleinstenPlattenabstandTypFürTeilTyp(baureihe, typeId);
            }

            if (!string.IsNullOrEmpty(gegenstrom.ApplikationsVersion) && new Version(gegenstrom.ApplikationsVersion) <= new Version(9, 2, 2, 0))
            {
                // In der alten Version war der Parameter plateDistanceExhaustAirType für Enthalpie und Zuluftseite vertauscht.
                // Die Werte passen aber genau zusammen, ggf. einfach tauschen.
                if (plattenabstandTypAbluft == 35)
                {
                    plattenabstandTypAbluft = 26;
                }

                if (plattenabstandTypZuluft == 35)
                {
                    plattenabstandTypZuluft = 26;
                }
            }

            // Supply and exhaust must carry the same plate-distance type, since only one value is
            // stored in the type description below.
            if (plattenabstandTypZuluft != plattenabstandTypAbluft && fehlerIgnorieren == false)
            {
                throw new WinpolyException(WinpolyExceptionType.PlattenabstandUngültig);
            }

            // The existence check is skipped in search mode or when errors are ignored, so such
            // objects may carry a combination that is not in the data points.
            if (!fürSuche && !GegenstromDatenpunkte.IstTypVorhanden(baureihe, typeId, plattenabstandTypAbluft) && fehlerIgnorieren == false)
            {
                throw new WinpolyException(WinpolyExceptionType.PlattenabstandUngültig);
            }

            // Only the exhaust value is used; after the checks above it equals the supply value
            // unless errors were ignored.
            gegenstrom.GegenstromTyp = new GegenstromTypBeschreibung(baureihe, typeId, plattenabstandTypAbluft);
            gegenstrom.Breite = XmlUtilities.GetAttributeAsDouble(typeElement, "width");
            gegenstrom.DimensionenVomGerätetyp = XmlUtilities.GetAttributeAsString(typeElement, "dimensionsFromDeviceType");

            XmlElement bypassElem = XmlUtilities.GetFirstElement(documentElement, "Bypass", true);
            if (bypassElem != null)
            {
                // In search mode the bypass description is created without a heat exchanger type.
                var dummyGegenstromTyp = !fürSuche ? gegenstrom.GegenstromTyp : (GegenstromTypBeschreibung?)null;
                BypassBeschreibung bypass = Gegenstrom.ErzeugeBypassBeschreibung(dummyGegenstromTyp);
                BypassBeschreibungSerializer.Deserialize(bypassElem, bypass);
                gegenstrom.Bypass = bypass;
            }

            XmlElement constructionElement = XmlUtilities.GetFirstElement(documentElement, "Construction", true);
            if (constructionElement != null)
            {
                // The spelling "widthDevided" is read first when present; otherwise
                // "widthDivided", the name Serialize writes, is used.
                if (constructionElement.HasAttribute("widthDevided"))
                {
                    gegenstrom.BreiteGeteilt = XmlUtilities.GetAttributeAsBoolean(constructionElement, "widthDevided");
                }
                else
                {
                    gegenstrom.BreiteGeteilt = XmlUtilities.GetAttributeAsBoolean(constructionElement, "widthDivided");
                }

                // A missing blocMaterialType falls back to the block material derived from the
                // type id and series, which is how documents written by Serialize get theirs, as
                // it never writes this attribute.
                gegenstrom.Blockmaterial = XmlUtilities.GetAttributeAsEnum<PlattentauscherTypen.Blockmaterial>(
                    constructionElement, "blocMaterialType", GegenstromUtilities.HoleBlockMaterialVonTyp(typeId, gegenstrom.GegenstromTyp.Baureihe));
                gegenstrom.Gehäusematerial = XmlUtilities.GetAttributeAsEnum<PlattentauscherTypen.Gehäusematerial>(
                    constructionElement, "casingMaterial", PlattentauscherTypen.Gehäusematerial.Aluminium);
                gegenstrom.Plattenanordnung = XmlUtilities.GetAttributeAsEnum<PlattentauscherTypen.Plattenanordnung>(
                    constructionElement, "platesLayoutType", PlattentauscherTypen.Plattenanordnung.Stehend);

                // An inSeries attribute set to false is accepted; only true is rejected.
                if (constructionElement.HasAttribute("inSeries"))
                {
                    bool inserie = XmlUtilities.GetAttributeAsBoolean(constructionElement, "inSeries");
                    if (inserie)
                    {
                        throw new WinpolyException(WinpolyExceptionType.InSerieUngültig);
                    }
                }

                // The mere presence of these attributes is rejected, whatever their value.
                if (constructionElement.HasAttribute("sealingType"))
                {
                    throw new NotSupportedException("Attribute 'sealingType' not supported for counter-cross heatexchangers");
                }

                if (constructionElement.HasAttribute("additionallyTightened"))
                {
                    throw new NotSupportedException("Attribute 'additionallyTightened' not supported for counter-cross heatexchangers");
                }

                // A missing casingType is accepted; when present it must be Einbautyp.
                if (constructionElement.HasAttribute("casingType"))
                {
                    PlattentauscherTypen.Gehäusetyp gehäusetyp = XmlUtilities.GetAttributeAsEnum<PlattentauscherTypen.Gehäusetyp>(constructionElement, "casingType");
                    if (gehäusetyp != PlattentauscherTypen.Gehäusetyp.Einbautyp)
                    {
                        throw new WinpolyException(WinpolyExceptionType.GehäusetypUngültig);
                    }
                }
            }
            else
            {
                // Without a Construction element the defaults match those used for missing
                // attributes above, except that Plattenanordnung is not assigned here.
                gegenstrom.BreiteGeteilt = false;
                gegenstrom.Blockmaterial = GegenstromUtilities.HoleBlockMaterialVonTyp(typeId, gegenstrom.GegenstromTyp.Baureihe);
                gegenstrom.Gehäusematerial = PlattentauscherTypen.Gehäusematerial.Aluminium;
            }

            // SelectSingleNode with a plain name looks only at direct children of the root; the
            // cast yields null when nothing is found.
            XmlElement elemente = (XmlElement)documentElement.SelectSingleNode("EmbeddedDocument");
            if (elemente != null)
            {
                gegenstrom.EingebettetesDokument = EingebettetesDokument.LeseVonXml(elemente);
            }

            XmlElement projektElemente = (XmlElement)documentElement.SelectSingleNode("ProjectData");
            if (projektElemente != null)
            {
                gegenstrom.ProjektDaten = ProjektDaten.LeseVonXml(projektElemente);
            }


            // Verification runs after everything is read, and a failed check replaces only the
            // project data with an empty instance; the rest of the object, including any embedded
            // document, is kept.
            if (considerSignature && !XmlUtilities.VerifyXmlFile(document))
            {
                // Evtl Anhänge löschen
                gegenstrom.ProjektDaten = new ProjektDaten();
            }

            return gegenstrom;
        }

        // -----------------------------------------------------------------
        private static ConstructionType HoleConstructionTypeVonBaureihe(GegenstromTypen.Baureihe baureihe)
        {
            switch (baureihe)
            {
                case GegenstromTypen.Baureihe.CR:
                    return ConstructionType.CR;

                case GegenstromTypen.Baureihe.CV:
                    return ConstructionType.CV;

                case GegenstromTypen.Baureihe.CK:
                    return ConstructionType.CK;

                default:
                    return ConstructionType.undef;
            }
        }

        // -----------------------------------------------------------------
        private static GegenstromTypen.Baureihe HoleBaureiheVonConstructionType(ConstructionType constructionType)
        {
            switch (constructionType)
            {
                case ConstructionType.RekPlus:
                case ConstructionType.CR:
                    return GegenstromTypen.Baureihe.CR;

                case ConstructionType.CV:
                    return GegenstromTypen.Baureihe.CV;

                case ConstructionType.CK:
                    return GegenstromTypen.Baureihe.CK;

                default:
                    return GegenstromTypen.Baureihe.undef;
            }
        }
    }
    #endregion class GegenstromSerializer
}
