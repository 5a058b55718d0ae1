/*
 * Converts a Gegenstrom to and from an XML document whose root is CounterCrossHeatExchanger,
 * either through the IProduktDatenObjektSerialisierer instance methods, through file paths, or as
 * an in-memory clone. Every writing path ends in the static Serialize(Gegenstrom, Stream, bool),
 * which builds the whole document, optionally signs it and saves it. Every reading path ends in
 * DeserializeInternal(XmlDocument, ...), which rebuilds the object section by section. Reading
 * also accepts alternative attributes and applies version-dependent corrections based on the
 * stored applicationVersion. Two small switch helpers map between the Baureihe enum and the
 * ConstructionType written to the file.
 */
using System;
using System.Linq;
using System.Xml;
using System.IO;
using System.Globalization;

namespace CalvoNor.Net
{
    /// <summary>
    /// This class supports serialization and deserialization operations of a <see cref="Gegenstrom"/> instance.
    /// </summary>
    /// <remarks>
    /// Use the <see cref="Serialize"/> and <see cref="Deserialize"/> methods to perform serialization and deserialization operations.
    /// </remarks>
    internal class GegenstromSerializer : IProduktDatenObjektSerialisierer
    {
        /// <summary>
        /// Serializes the specified <see cref="Gegenstrom"/> object to the specified <see cref="Stream"/> .
        /// </summary>
        /// <remarks>
        /// The specified <see cref="Stream"/> will not be closed after the operation.
        /// </remarks>
        /// <param name="datenObjekt">The data object to serialize.</param>
        ///<param name="stream">The target stream</param>
        /// <exception cref="ArgumentNullException"></exception>
        public void Serialize(Stream stream, IProduktDatenObjekt datenObjekt)
        {
            // A null datenObjekt casts to null and is then rejected by the static overload with an
            // ArgumentNullException; an object of another type fails here with an
            // InvalidCastException. The arguments are swapped to reach the static overload, which
            // signs by default.
            var gegenstrom = (Gegenstrom)datenObjekt;
            Serialize(gegenstrom, stream);
        }

        /// <summary>
        /// Deserializes a <see cref="Gegenstrom"/> from a <see cref="Stream"/>.
        /// </summary>
        /// <remarks>
        /// The specified <see cref="Stream"/> will not be closed after the operation.
        /// </remarks>
        /// <param name="stream">The source steam.</param>
        /// <returns>The deserialized <see cref="Gegenstrom"/>.</returns>
        /// <exception cref="InvalidOperationException"></exception>
        /// <exception cref="WinpolyException"></exception>
        /// <exception cref="ArgumentNullException"></exception>
        public IProduktDatenObjekt Deserialize(Stream stream)
        {
            // Reads with all defaults: the signature is checked, the search mode is off and errors
            // are not ignored, so bad plate distance combinations throw.
            return DeserializeInternal(stream);
        }

        /// <summary>
        /// Deserializes an <see cref="Gegenstrom"/> from a file at a specific path.
        /// </summary>
        /// <param name="zielpfad">A string that represents the file path for de-serialization.</param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="FileNotFoundException">If the target file could not be found.</exception>
        /// <exception cref="FileLoadException">If the target file could not be read.</exception>
        /// <exception cref="ArgumentException">If the target file is empty, or holds bad XML data.</exception>
        public static Gegenstrom Deserialize(string zielpfad)
        {
            // An empty string is rejected with the same exception as null.
            if (string.IsNullOrEmpty(zielpfad))
                throw new ArgumentNullException("zielpfad");

            // FileMode.Open requires the file to exist; the using block disposes the stream even
            // when parsing throws.
            using (var stream=new FileStream(zielpfad,FileMode.Open, FileAccess.Read))
            {
                return DeserializeInternal(stream);
            }
        }

        /// <summary>
        /// Serializes an <see cref="Gegenstrom"/> to a file at a specific path.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="zielpfad">A string that represents the file path for serialization.</param>
        /// <exception cref="ArgumentNullException"></exception>
        public static void Serialize(Gegenstrom obj, string zielpfad)
        {
            // Both arguments are checked before the file is opened, so a null object never creates
            // or truncates the target file.
            if (obj == null)
                throw new ArgumentNullException("obj");
            if (string.IsNullOrEmpty(zielpfad))
                throw new ArgumentNullException("zielpfad");

            // FileMode.Create replaces any existing file at the path with the new content.
            using (var stream = new FileStream(zielpfad, FileMode.Create, FileAccess.Write))
            {
                Serialize(obj, stream);
                stream.Flush();
                stream.Close();
            }
        }    

        /// <summary>
        /// Gets a non-signed deep clone of an <see cref="Gegenstrom"/> instance.
        /// </summary>
        /// <param name="original">The original object.</param>
        /// <param name="fürSuche">Determines if this clone is used for device search purpose. The methods does make some additional checks on the deserialized object.</param>
        /// <param name="fehlerIgnorieren">If set to true, some restrictions on the deserialized object are ignored.</param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="InvalidOperationException"></exception>
        public static Gegenstrom CloneGegenstrom(Gegenstrom original, bool fürSuche=false, bool fehlerIgnorieren=true)
        {
            // With fehlerIgnorieren defaulting to true, a clone skips both plate distance checks
            // unless the caller asks for them.
            using (var stream = new MemoryStream())
            {
                // Written without a signature, so the matching read below must not check one;
                // otherwise verification would fail and the clone would lose its ProjektDaten.
                Serialize(original, stream, false);
                // The stream position is at the end after saving and must be rewound before
                // reading it back.
                stream.Seek(0, SeekOrigin.Begin);
                // A null original is rejected inside Serialize with
                // ArgumentNullException("tauscher").
                return DeserializeInternal(stream,false, fürSuche, fehlerIgnorieren);
            }      
        }

        /// <summary>
        /// Builds the full XML tree in memory and writes it to the stream in one Save call, leaving
        /// the stream open; useSignature false is used for in-memory clones.
        /// </summary>
        public static void Serialize(Gegenstrom tauscher, Stream stream, bool useSignature = true)
        {
            if (tauscher == null)
                throw new ArgumentNullException("tauscher");
            if (stream == null)
                throw new ArgumentNullException("stream");

            #region Grundlegendes
            // Sections are appended in the order root attributes, Environment, FlowParameters,
            // AlternativeFlowParameters, DeviceDescription, then the optional EmbeddedDocument and
            // ProjectData.
            XmlDocument document = new XmlDocument();
            XmlElement root = document.CreateElement("CounterCrossHeatExchanger");
            document.AppendChild(root);
            // The version written here is what DeserializeInternal later compares against to
            // decide which corrections to apply.
            root.SetAttribute("applicationVersion", AppUpdaterUtilities.GetApplicationVersion().ToString());
            #endregion

            #region Environment
            XmlElement environmentElement = UIUtilities.CreateChildElement(root, "Environment");
            // Numbers are written with the invariant culture, so a value such as 1.5 is stored as
            // "1.5" whatever the machine culture is.
            environmentElement.SetAttribute("level", tauscher.Level.ToString(CultureInfo.InvariantCulture));
            environmentElement.SetAttribute("pressureDifference", tauscher.DifferenzDruck.ToString(CultureInfo.InvariantCulture));
            environmentElement.SetAttribute("flowType", AllgemeineTypen.HoleFlowTypeVonStromTyp(tauscher.StromTyp));
            #endregion

            #region Flow
            XmlElement flowElement = UIUtilities.CreateChildElement(root, "FlowParameters");
            XmlElement supplyElement = UIUtilities.CreateChildElement(flowElement, "Supply");
            supplyElement.SetAttribute("temperature", tauscher.T21.ToString(CultureInfo.InvariantCulture));
            supplyElement.SetAttribute("flow", tauscher.Menge21.ToString(CultureInfo.InvariantCulture));
            supplyElement.SetAttribute("relativeHumidity", tauscher.Phi21.ToString(CultureInfo.InvariantCulture));
            XmlElement exhaustElement = UIUtilities.CreateChildElement(flowElement, "Exhaust");
            exhaustElement.SetAttribute("temperature", tauscher.T11.ToString(CultureInfo.InvariantCulture));
            exhaustElement.SetAttribute("flow", tauscher.Menge11.ToString(CultureInfo.InvariantCulture));
            exhaustElement.SetAttribute("relativeHumidity", tauscher.Phi11.ToString(CultureInfo.InvariantCulture));
            #endregion

            #region AlternativeFlow
            XmlElement alternativeFlowElement = UIUtilities.CreateChildElement(root, "AlternativeFlowParameters");
            XmlElement alternativeSupplyElement = UIUtilities.CreateChildElement(alternativeFlowElement, "Supply");
            alternativeSupplyElement.SetAttribute("temperature", tauscher.AlternativT21.ToString(CultureInfo.InvariantCulture));
            alternativeSupplyElement.SetAttribute("flow", tauscher.AlternativMenge21.ToString(CultureInfo.InvariantCulture));
            alternativeSupplyElement.SetAttribute("relativeHumidity", tauscher.AlternativPhi21.ToString(CultureInfo.InvariantCulture));
            XmlElement alternativeExhaustElement = UIUtilities.CreateChildElement(alternativeFlowElement, "Exhaust");
            alternativeExhaustElement.SetAttribute("temperature", tauscher.AlternativT11.ToString(CultureInfo.InvariantCulture));
            alternativeExhaustElement.SetAttribute("flow", tauscher.AlternativMenge11.ToString(CultureInfo.InvariantCulture));
            alternativeExhaustElement.SetAttribute("relativeHumidity", tauscher.AlternativPhi11.ToString(CultureInfo.InvariantCulture));
            #endregion

            #region DeviceDescription
            XmlElement deviceElement = UIUtilities.CreateChildElement(root, "DeviceDescription");
            // The Bypass element is written only when a bypass is present; on reading, a missing
            // element leaves the Bypass set by the Gegenstrom constructor.
            if (tauscher.Bypass.MitBypass)
            {
                var bypassElement = XmlUtilities.CreateChildElement(deviceElement, "Bypass");
                BypassBeschreibungSerializer.Serialize(bypassElement, tauscher.Bypass);
            }
            var typeElement = UIUtilities.CreateChildElement(deviceElement, "Type");
            typeElement.SetAttribute("plateLengthType", tauscher.GegenstromTyp.HöhenTyp.ToString(CultureInfo.InvariantCulture));
            typeElement.SetAttribute("plateDistanceExhaustAirType", tauscher.GegenstromTyp.PlattenabstandTyp.ToString(CultureInfo.InvariantCulture));
            // Both plate distance attributes are written from the same PlattenabstandTyp, so a
            // file written here always passes the equality check during reading.
            typeElement.SetAttribute("plateDistanceSupplyAirType", tauscher.GegenstromTyp.PlattenabstandTyp.ToString(CultureInfo.InvariantCulture));
            typeElement.SetAttribute("width", tauscher.Breite.ToString(CultureInfo.InvariantCulture));
            // The attribute is left out for null or empty values; the reader then gets null back.
            if (!string.IsNullOrEmpty(tauscher.DimensionenVomGerätetyp))
                typeElement.SetAttribute("dimensionsFromDeviceType", tauscher.DimensionenVomGerätetyp);
            // The enum name is written, for example "CR"; the reader maps it back through
            // HoleBaureiheVonConstructionType.
            typeElement.SetAttribute("constructionType", HoleConstructionTypeVonBaureihe(tauscher.GegenstromTyp.Baureihe).ToString());
            var constructionElement = UIUtilities.CreateChildElement(deviceElement, "Construction");

            constructionElement.SetAttribute("widthDivided", tauscher.BreiteGeteilt.ToString(CultureInfo.InvariantCulture));
            // An undefined layout is not written; the reader then falls back to Stehend.
            if (tauscher.Plattenanordnung != PlattentauscherTypen.Plattenanordnung.undef)
                constructionElement.SetAttribute("platesLayoutType", XmlUtilities.GetEnumValueEN(tauscher.Plattenanordnung));
            constructionElement.SetAttribute("casingMaterial", XmlUtilities.GetEnumValueEN(tauscher.Gehäusematerial));
            constructionElement.SetAttribute("blocMaterialType", XmlUtilities.GetEnumValueEN(tauscher.Blockmaterial));
            #endregion

            // Embedded document and project data each write their own content into a child element
            // created here.
            if (tauscher.EingebettetesDokument != null)
            {
                var eingebettetesDocumentElement = UIUtilities.CreateChildElement(root, "EmbeddedDocument");
                tauscher.EingebettetesDokument.ErzeugeXml(eingebettetesDocumentElement);
            }

            if (tauscher.ProjektDaten != null)
            {
                var projektDatenElement = UIUtilities.CreateChildElement(root, "ProjectData");
                tauscher.ProjektDaten.ErzeugeXml(projektDatenElement);
            }


            // Signing is the last change before saving, so every element built above is already in
            // the document when it is signed.
            if (useSignature)
                XmlUtilities.SignXml(document);

            // Save writes to the stream without closing it; callers own the stream.
            document.Save(stream);
        }

        /// <summary>
        /// Loads the whole stream into an XmlDocument, then delegates to the document overload with
        /// the same flags.
        /// </summary>
        private static Gegenstrom DeserializeInternal(Stream stream, bool considerSignature = true, bool fürSuche= false, bool fehlerIgnorieren = false)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");

            XmlDocument document = new XmlDocument();
            // With no resolver, external resources referenced by the XML are not fetched while
            // loading.
            document.XmlResolver = null;
            document.Load(stream);
            // Parse errors from Load surface as XmlException before any Gegenstrom is created.
            return DeserializeInternal(document, considerSignature, fürSuche, fehlerIgnorieren);
           
        }
        /// <summary>
        /// Rebuilds a Gegenstrom from a loaded document. Mandatory sections (Environment,
        /// FlowParameters, Type) are looked up without the optional flag, while
        /// AlternativeFlowParameters, Bypass and Construction may be missing. considerSignature
        /// controls only whether ProjektDaten survive a failed verification; fürSuche skips the
        /// type existence check and builds the bypass without a type; fehlerIgnorieren skips both
        /// plate distance checks.
        /// </summary>
        internal static Gegenstrom DeserializeInternal(XmlDocument document, bool considerSignature = true, bool fürSuche= false, bool fehlerIgnorieren = false)
        {
            if (document == null)
                throw new ArgumentNullException("document");

            #region Grundlegendes
            Gegenstrom tauscher = new Gegenstrom();
            // The root name is not checked, so any root element is read as long as the expected
            // children are found.
            XmlElement root = document.DocumentElement;
            tauscher.ApplikationsVersion = root.GetAttribute("applicationVersion");
            // Serialize in this class writes neither customerID nor dataPath; both are read with
            // null as the third argument.
            tauscher.PreisKundenID = XmlUtilities.GetAttributeAsString(root,"customerID", null);
            tauscher.PreisDatenpfad = XmlUtilities.GetAttributeAsString(root, "dataPath", null);
            #endregion

            #region Environment
            // When "level" is present it wins; otherwise a "pressure" value is converted into a
            // level.
            var environmentElement= XmlUtilities.GetFirstElement(root, "Environment");
            if (environmentElement.HasAttribute("level" ))
            {
                tauscher.Level = XmlUtilities.GetAttributeAsDouble(environmentElement, "level");
            }
            else
            {
                // The conversion goes through an HX instance: its P0 is set to the stored pressure
                // and its Level is read back.
                var pressure = XmlUtilities.GetAttributeAsDouble(environmentElement, "pressure");
                var hx = new HX(0);
                hx.P0 = pressure;
                tauscher.Level = hx.Level;
            }
            tauscher.DifferenzDruck = XmlUtilities.GetAttributeAsDouble(environmentElement, "pressureDifference");
            // "flowType" is the attribute Serialize writes; "calculationMethod" is read as the
            // enum only when flowType is absent.
            if (environmentElement.HasAttribute("flowType"))
            {
                tauscher.StromTyp = AllgemeineTypen.HoleStromTypVonFlowType(environmentElement.GetAttribute("flowType"));
            }
            else
            {
                tauscher.StromTyp = XmlUtilities.GetAttributeAsEnum<AllgemeineTypen.VolumenstromTyp>(environmentElement, "calculationMethod");
            }
            #endregion

            #region Flow
            var flowElement=XmlUtilities.GetFirstElement(root, "FlowParameters");
            var supplyElement = XmlUtilities.GetFirstElement(flowElement, "Supply");
            tauscher.T21 = XmlUtilities.GetAttributeAsDouble(supplyElement, "temperature");
            tauscher.Menge21 = XmlUtilities.GetAttributeAsDouble(supplyElement, "flow");
            tauscher.Phi21 = XmlUtilities.GetAttributeAsDouble(supplyElement, "relativeHumidity");
            var exhaustElement = XmlUtilities.GetFirstElement(flowElement, "Exhaust");
            tauscher.T11 = XmlUtilities.GetAttributeAsDouble(exhaustElement, "temperature");
            tauscher.Menge11 = XmlUtilities.GetAttributeAsDouble(exhaustElement, "flow");
            tauscher.Phi11 = XmlUtilities.GetAttributeAsDouble(exhaustElement, "relativeHumidity");
            #endregion

            #region Alternative Flow
            // The third argument marks the section as optional; when it is missing, the
            // alternative values keep whatever the Gegenstrom constructor set.
            var alternativeFlowElement = XmlUtilities.GetFirstElement(root, "AlternativeFlowParameters", true);
            if (alternativeFlowElement != null)
            {
                var alternativeSupplyElement = XmlUtilities.GetFirstElement(alternativeFlowElement, "Supply");
                tauscher.AlternativT21 = XmlUtilities.GetAttributeAsDouble(alternativeSupplyElement, "temperature");
                tauscher.AlternativMenge21 = XmlUtilities.GetAttributeAsDouble(alternativeSupplyElement, "flow");
                tauscher.AlternativPhi21 = XmlUtilities.GetAttributeAsDouble(alternativeSupplyElement, "relativeHumidity");
                var alternativeExhaustElement = XmlUtilities.GetFirstElement(alternativeFlowElement, "Exhaust");
                tauscher.AlternativT11 = XmlUtilities.GetAttributeAsDouble(alternativeExhaustElement, "temperature");
                tauscher.AlternativMenge11 = XmlUtilities.GetAttributeAsDouble(alternativeExhaustElement, "flow");
                tauscher.AlternativPhi11 = XmlUtilities.GetAttributeAsDouble(alternativeExhaustElement, "relativeHumidity");
            }
            #endregion

            #region Device
            // "typeId" takes precedence over "plateLengthType"; without either, plateLengthType is
            // read with 23 as the third argument.
            var typeElement = XmlUtilities.GetFirstElement(root, "Type");
            int höhenTyp;
            if (typeElement.HasAttribute("typeId") )
            {
                höhenTyp = XmlUtilities.GetAttributeAsInt32(typeElement, "typeId");
            }
            else
            {
                höhenTyp = XmlUtilities.GetAttributeAsInt32(typeElement, "plateLengthType", 23);    
            }

            GegenstromTypen.Baureihe baureihe;
            ConstructionType constructionType;
            // The text "rekplus" is matched without regard to case and treated as CR before any
            // enum parsing; any other value is parsed with CR as the fallback.
            if (typeElement.GetAttribute("constructionType").ToLower(CultureInfo.InvariantCulture) == "rekplus")
                constructionType= ConstructionType.CR;
            else
                constructionType = XmlUtilities.GetAttributeAsEnum<ConstructionType>(typeElement, "constructionType", ConstructionType.CR);
            // The Baureihe is derived only from the construction type, so it drives both the plate
            // distance fallbacks and every later lookup.
            baureihe = HoleBaureiheVonConstructionType(constructionType);

            int plattenAbstandsTypZuluft;
            if (typeElement.HasAttribute("plateDistanceSupplyAirType"))
            {
                plattenAbstandsTypZuluft = XmlUtilities.GetAttributeAsInt32(typeElement, "plateDistanceSupplyAirType");
            }
            else
            {
                // A missing plate distance attribute is filled with the smallest plate distance
                // type known for this Baureihe and höhenTyp, independently for each side.
                plattenAbstandsTypZuluft = GegenstromDatenpunkte.HoleKleinstenPlattenabstandTypFürTeilTyp(baureihe, höhenTyp);
            }
            int plattenAbstandsTypAbluft;
            if (typeElement.HasAttribute("plateDistanceExhaustAirType"))
            {
                plattenAbstandsTypAbluft = XmlUtilities.GetAttributeAsInt32(typeElement, "plateDistanceExhaustAirType");
            }
            else
            {
                plattenAbstandsTypAbluft = GegenstromDatenpunkte.HoleKleinstenPlattenabstandTypFürTeilTyp(baureihe, höhenTyp);
            }

            // The version corrections below run before the validity checks, so those checks see
            // the corrected values. new Version throws on a string that is not a valid version.
            if (!string.IsNullOrEmpty(tauscher.ApplikationsVersion))
            {
                if (new Version(tauscher.ApplikationsVersion) <= new Version("9.2.2.0"))
                {
                    if (plattenAbstandsTypAbluft == 35)
                        plattenAbstandsTypAbluft = 26;
                    if (plattenAbstandsTypZuluft == 35)
                        plattenAbstandsTypZuluft = 26;
                }
            }
            if (!string.IsNullOrEmpty(tauscher.ApplikationsVersion))
            {
                var aktApplikationsVersion = new Version(tauscher.ApplikationsVersion);
                if (aktApplikationsVersion < new Version("9.2.12.0") && constructionType == ConstructionType.CV)
                {
                    if (höhenTyp == 23)
                    {
                        if (plattenAbstandsTypAbluft == 22) 
                            plattenAbstandsTypAbluft = 23;
                        if (plattenAbstandsTypZuluft == 22)
                            plattenAbstandsTypZuluft = 23;
                    }
                    if (höhenTyp == 36)           
                    {                        
                        if (plattenAbstandsTypAbluft == 25) 
                            plattenAbstandsTypAbluft = 23;
                        if (plattenAbstandsTypZuluft == 25)
                            plattenAbstandsTypZuluft = 23;
                    }
                }
                if (aktApplikationsVersion < new Version("9.2.12.11") && constructionType == ConstructionType.CV)
                {                    
                    if (höhenTyp == 17 || höhenTyp == 27)
                    {
                        if (plattenAbstandsTypAbluft == 22) 
                            plattenAbstandsTypAbluft = 23;
                        if (plattenAbstandsTypZuluft == 22)
                            plattenAbstandsTypZuluft = 23;
                    }
                }
            }

            // Different supply and exhaust distances are rejected unless errors are ignored,
            // because the type description below stores only one distance.
            if (plattenAbstandsTypZuluft != plattenAbstandsTypAbluft && !fehlerIgnorieren)
                throw new WinpolyException(WinpolyExceptionType.PlattenabstandUngültig, null);
            // The existence check is skipped in search mode or when errors are ignored, so such
            // reads can yield types not listed in GegenstromDatenpunkte.
            if (!fürSuche && !GegenstromDatenpunkte.IstTypVorhanden(baureihe, höhenTyp, plattenAbstandsTypAbluft)&& !fehlerIgnorieren)
                throw new WinpolyException(WinpolyExceptionType.PlattenabstandUngültig, null);

            // The exhaust value defines the type; the supply value is still used for the material
            // lookups further down.
            tauscher.GegenstromTyp = new GegenstromTypBeschreibung(baureihe, höhenTyp, plattenAbstandsTypAbluft);
            tauscher.Breite = XmlUtilities.GetAttributeAsDouble(typeElement, "width");

            tauscher.DimensionenVomGerätetyp = XmlUtilities.GetAttributeAsString(typeElement, "dimensionsFromDeviceType", null);
                          
            var bypassElement = XmlUtilities.GetFirstElement(root, "Bypass", true);
            if (bypassElement != null)
            {
                // In search mode the bypass is created with an empty type, so it does not depend
                // on the exchanger type read above.
                var gegenstromBeschreibung = fürSuche ? new Nullable<GegenstromTypBeschreibung>() : tauscher.GegenstromTyp;
                var bypass = Gegenstrom.ErzeugeBypassBeschreibung(gegenstromBeschreibung);
                BypassBeschreibungSerializer.Deserialize(bypassElement, bypass);
                tauscher.Bypass = bypass;
            }

            // Without a Construction element, the defaults in the else branch are used and
            // Plattenanordnung keeps its constructor value.
            var constructionElement = XmlUtilities.GetFirstElement(root, "Construction", true);
            if (constructionElement != null)
            {
                // The "widthDevided" spelling is read when present; otherwise "widthDivided", the
                // name Serialize writes, is used.
                if (constructionElement.HasAttribute("widthDevided"))
                    tauscher.BreiteGeteilt = XmlUtilities.GetAttributeAsBoolean(constructionElement, "widthDevided");
                else
                    tauscher.BreiteGeteilt = XmlUtilities.GetAttributeAsBoolean(constructionElement, "widthDivided");
                // A missing block material attribute falls back to the standard material for this
                // Baureihe, höhenTyp and supply plate distance.
                tauscher.Blockmaterial = XmlUtilities.GetAttributeAsEnum<PlattentauscherTypen.Blockmaterial>(constructionElement, "blocMaterialType",
                    GegenstromUtilities.HoleStandardBlockMaterial(tauscher.GegenstromTyp.Baureihe, höhenTyp, plattenAbstandsTypZuluft));

                var möglicheMaterialien = GegenstromUtilities.HoleMöglicheGehäuseMaterialen(tauscher.GegenstromTyp.Baureihe, höhenTyp, plattenAbstandsTypZuluft);
                // The default casing is the first allowed material, or Aluminium when no list
                // exists; an empty list gives the element type's default value.
                var standardGehäusematerial = möglicheMaterialien == null ? (int)PlattentauscherTypen.Gehäusematerial.Aluminium : (int)möglicheMaterialien.FirstOrDefault();

                var gehausematerial = (PlattentauscherTypen.Gehäusematerial)standardGehäusematerial;

                if (!string.IsNullOrEmpty(tauscher.ApplikationsVersion))
                {
                    if (new Version(tauscher.ApplikationsVersion) < new Version("9.2.12.0"))
                    {
                        if (plattenAbstandsTypZuluft == 25 && höhenTyp == 36)
                        {
                            gehausematerial = PlattentauscherTypen.Gehäusematerial.StahlVerzinkt;
                        }
                    }
                }

                tauscher.Gehäusematerial = XmlUtilities.GetAttributeAsEnum<PlattentauscherTypen.Gehäusematerial>(constructionElement, "casingMaterial",
                    gehausematerial);
                if (!string.IsNullOrEmpty(tauscher.ApplikationsVersion))
                {
                    // Unlike the default above, this override replaces the stored casing material
                    // for CV with höhenTyp 23 in files before 9.2.12.0.
                    if (new Version(tauscher.ApplikationsVersion) < new Version("9.2.12.0") && tauscher.GegenstromTyp.Baureihe== GegenstromTypen.Baureihe.CV && tauscher.GegenstromTyp.HöhenTyp == 23)
                    {
                        tauscher.Gehäusematerial = PlattentauscherTypen.Gehäusematerial.StahlVerzinkt;
                    }
                }
                if (!string.IsNullOrEmpty(tauscher.ApplikationsVersion))
                {
                    var aktApplikationsVersion = new Version(tauscher.ApplikationsVersion);
                    // This override applies to höhenTyp 17 or 27 for every Baureihe, not only CV.
                    if (aktApplikationsVersion < new Version("9.2.12.11") && (höhenTyp ==17 || höhenTyp==27))
                        tauscher.Gehäusematerial = PlattentauscherTypen.Gehäusematerial.StahlVerzinkt;

                    if (aktApplikationsVersion < new Version("9.2.12.11") && tauscher.GegenstromTyp.Baureihe == GegenstromTypen.Baureihe.CV)
                        if (tauscher.Gehäusematerial == PlattentauscherTypen.Gehäusematerial.StahlVerzinkt)
                            tauscher.Blockmaterial = PlattentauscherTypen.Blockmaterial.PolymerABS;
                }
                // Stehend is also what a file gets when Serialize skipped an undefined layout.
                tauscher.Plattenanordnung = XmlUtilities.GetAttributeAsEnum<PlattentauscherTypen.Plattenanordnung>(constructionElement, "platesLayoutType", PlattentauscherTypen.Plattenanordnung.Stehend);
                // Only a true value is rejected; "inSeries" set to false is accepted and ignored.
                if (constructionElement.HasAttribute("inSeries"))
                {
                    if (XmlUtilities.GetAttributeAsBoolean(constructionElement, "inSeries") == true)
                        throw new WinpolyException(WinpolyExceptionType.InSerieUngültig, null);
                }
                // These attributes are never written by Serialize and cause the whole read to fail
                // if present.
                if (constructionElement.HasAttribute("sealingType"))
                    throw new NotSupportedException("Attribute 'sealingType' not supported for counter-cross heatexchangers");
                if (constructionElement.HasAttribute("additionallyTightened"))
                    throw new NotSupportedException("Attribute 'additionallyTightened' not supported for counter-cross heatexchangers");
                // A casing type is accepted only when it equals Einbautyp; it is not stored on the
                // object.
                if (constructionElement.HasAttribute("casingType"))
                {
                    PlattentauscherTypen.Gehäusetyp geht = XmlUtilities.GetAttributeAsEnum<PlattentauscherTypen.Gehäusetyp>(constructionElement, "casingType");
                    if (geht != PlattentauscherTypen.Gehäusetyp.Einbautyp)
                        throw new WinpolyException(WinpolyExceptionType.GehäusetypUngültig, null);
                }
            }
            else
            {
                // Defaults for a document without a Construction section: undivided width, the
                // standard block material and an Aluminium casing.
                tauscher.BreiteGeteilt = false;
                tauscher.Blockmaterial = GegenstromUtilities.HoleStandardBlockMaterial(tauscher.GegenstromTyp.Baureihe, höhenTyp, plattenAbstandsTypZuluft);
                tauscher.Gehäusematerial = PlattentauscherTypen.Gehäusematerial.Aluminium;
            }
            #endregion

            // SelectSingleNode with a plain name looks only at direct children of the root.
            var eingebettetesDocumentElement = (XmlElement)root.SelectSingleNode("EmbeddedDocument");
            if (eingebettetesDocumentElement != null)
            {
                tauscher.EingebettetesDokument = EingebettetesDokument.LeseVonXml(eingebettetesDocumentElement);
            }

            var projektdatenElement = (XmlElement)root.SelectSingleNode("ProjectData");
            if (projektdatenElement != null)
            {
                tauscher.ProjektDaten = ProjektDaten.LeseVonXml(projektdatenElement);
            }

            // A failed verification does not reject the document; only the project data are
            // replaced with an empty ProjektDaten, and every other value read above is kept.
            if (considerSignature)
            {
                if (XmlUtilities.VerifyXmlFile(document) == false)
                    tauscher.ProjektDaten = new ProjektDaten();
            }
            return tauscher;
        }

        /// <summary>
        /// Maps each Baureihe to the ConstructionType of the same name; any other value gives
        /// ConstructionType.undef.
        /// </summary>
        static ConstructionType HoleConstructionTypeVonBaureihe(GegenstromTypen.Baureihe baureihe)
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
        /// <summary>
        /// Reverse of HoleConstructionTypeVonBaureihe, except that RekPlus also maps to CR;
        /// unmatched values give Baureihe.undef.
        /// </summary>
        static GegenstromTypen.Baureihe HoleBaureiheVonConstructionType(ConstructionType constructionType)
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
}
