/*
 * Holds the inputs and computed results of one GD calculation object and converts the inputs to
 * and from an XML document. Serialize writes the entry parameters for two cases, the product
 * properties, and optionally an embedded document and project data under a GDType root;
 * Deserialize reads the same layout back, fills defaults for optional elements and clears
 * humidities for hot cases. No output field is written, so Clone round-trips through a memory
 * stream and then runs GDBerechnungen.Berechnen to refill them. The constructor's defaults matter,
 * because Deserialize keeps them whenever an optional element is absent.
 */
using System;
using System.IO;
using System.Xml;
using System.Globalization;
using System.Xml.Schema;
using CalvoNor.Net.ProjektFrame;

namespace CalvoNor.Net
{
    /// <summary>
    /// Eingabedaten eines GD-Berechnungobjekts
    /// Dieses Objekt wird von der Berechnung und von der Applikation verwendet.
    /// </summary>
    internal sealed class GD : IProduktDatenObjekt
    {
        #region Eingabedaten

        /// <summary>
        /// Written as the pressureDifference attribute of EntryParameters; when that attribute is
        /// missing or empty on reading, the value becomes 0.0.
        /// </summary>
        public double DifferenzDruck;
        /// <summary>
        /// Serialized through HoleFlowTypeVonStromTyp, so only Massenstrom keeps its identity:
        /// every other value is written as Volume and read back as EffektivesVolumen.
        /// </summary>
        public AllgemeineTypen.VolumenstromTyp m_StromTyp;
        /// <summary>
        /// Case 1 inputs: Menge1, temp11, nP1 and nX1 belong to medium 1, and the fields ending in
        /// 2 to medium 2. They are stored as the flow, temperature, pressure and absoluteHumidity
        /// attributes under Case1/Medium1 and Case1/Medium2.
        /// </summary>
        public double Menge1;
        public double temp11;
        public double nP1;
        public double nX1;
        public double Menge2;
        public double temp21;
        public double nP2;
        public double nX2;
        /// <summary>
        /// Mirror the case 1 fields one for one and are stored under Case2 with the same attribute
        /// names.
        /// </summary>
        public double Fall2_Menge1;
        public double Fall2_temp11;
        public double Fall2_nP1;
        public double Fall2_nX1;
        public double Fall2_Menge2;
        public double Fall2_temp21;
        public double Fall2_nP2;
        public double Fall2_nX2;
        /// <summary>
        /// lambda_mat, welldicke and mat_dicke are stored as the heatConductivity, waveThickness
        /// and mattThickness attributes of the Material element, next to the Material name as
        /// materialName.
        /// </summary>
        public double lambda_mat;
        public double welldicke;
        public double mat_dicke;
        public string Material;
        /// <summary>
        /// BasisTyp is stored as the inner text of BaseType; ErgebnisBasisTyp is not serialized and
        /// is empty after Clone or Deserialize unless the calculation sets it.
        /// </summary>
        public string BasisTyp;
        public string ErgebnisBasisTyp;
        /// <summary>
        /// Stored as InSeries; that element is required when reading.
        /// </summary>
        public bool InSerieGeschaltet;
        /// <summary>
        /// kantl, kl, ah, temp12 and temp22 are not serialized, so a deserialized object starts
        /// with them at 0 until something else assigns them.
        /// </summary>
        public double kantl;
        public double kl;
        public double ah;
        public double temp12;
        public double temp22;
        /// <summary>
        /// Written as the enum's integer value; Enum.Parse accepts that numeric text on reading,
        /// and a missing PlatesLayout element keeps the constructor default Stehend.
        /// </summary>
        public GDTypen.Plattenanordnung m_Plattenanordnung;
        /// <summary>
        /// If a document has no SubStructure element, Deserialize copies this flag into
        /// m_MitGestell.
        /// </summary>
        public bool m_MitStützrahmen;
        public bool m_MitGestell;
        public bool m_MitLochbild;
        /// <summary>
        /// Starts at DefaultFlanschBreite (25.0) and keeps that value when the Flange element is
        /// missing.
        /// </summary>
        public double m_Flansch;
        public const double DefaultFlanschBreite = 25.0;
        #endregion

        #region Ausgabedaten

        /// <summary>
        /// Results of the calculation. None of these fields are serialized; Clone restores them by
        /// running GDBerechnungen.Berechnen on the copy.
        /// </summary>
        public double Rho11;
        public double Rho21;
        public double Rho12;
        public double Rho22;
        public double masse1;
        public double masse2;
        public double c1;
        public double p1;
        public double pp1;
        public double k;
        public double alfa1;
        public double pa1;
        public double dh1;
        public double sr1;
        public double s1;
        public double st1;
        public double cp1;
        public double cf1;
        public double tr1;
        public double phi1;
        public double verh_c;
        public double a_ges1;
        public double a_ripp1;
        public double a_heiz1;
        public double v_spalt1;
        public double b1;
        public double a_ueb1;
        public double a_frei1;
        public double ripp1_wirk;
        public double ob1_wirk;
        public double mitt_temp1;
        public double ntu1;
        public double msd1;
        public double prandtl1;
        public double dynvisc1;
        public double vol11_spez;
        public double vol12_spez;
        public double vol1_spez_mitt;

        public double p2;
        public double pp2;
        public double c2;
        public double pa2;
        public double dh2;
        public double sr2;
        public double s2;
        public double st2;
        public double cp2;
        public double cf2;
        public double tr2;
        public double alfa2;
        public double phi2;
        public double a_ges2;
        public double a_ripp2;
        public double a_heiz2;
        public double v_spalt2;
        public double b2;
        public double a_ueb2;
        public double a_frei2;
        public double ripp2_wirk;
        public double ob2_wirk;
        public double mitt_temp2;
        public double ntu2;
        public double msd2;
        public double prandtl2;
        public double dynvisc2;
        public double wlf1;
        public double wlf2;
        public double vol21_spez;
        public double vol22_spez;
        public double vol2_spez_mitt;
        public double Mleistg;

        public double druckv1;
        public double druckv2;

        public double anghohe;
        public double nl;

        public double Volumen1Eintritt;
        public double Volumen1Austritt;
        public double Volumen2Eintritt;
        public double Volumen2Austritt;
        public double Geschwindigkeit1;
        public double Geschwindigkeit2;
        public int HKlasse;
        public double LeistungsEffizienz;
        public double LatenteEffektivität;
        public double SensibleEffektivitätTrocken;
        public double FeuchtTemperatur12;
        public double FeuchtTemperatur22;
        public double MaxDifferenzDruck;
        public double MaxÜberdruckGegenUmgebung;
        /// <summary>
        /// Not serialized, so it is false on a freshly deserialized object.
        /// </summary>
        public bool Berechnet;

        #endregion

        #region Allgemeine Eigenschaften

        /// <summary>
        /// Readonly instance fields with fixed initial values; they are not serialized and keep
        /// these values in every copy.
        /// </summary>
        public readonly double nRw = 461.9;
        public readonly double nRl = 287.2;
        /// <summary>
        /// Read from the productType attribute. Clone runs the calculation only when this is
        /// non-empty.
        /// </summary>
        public string m_ProduktTyp;
        /// <summary>
        /// Set only by Deserialize from the file; Serialize ignores this field and writes the
        /// version of the running application instead.
        /// </summary>
        public string m_ApplikationsVersion;
        public ProjektDaten m_ProjektDaten;
        public EingebettetesDokument m_EingebettetesDokument;

        /// <summary>
        /// These defaults act as fallbacks for Deserialize, which creates an object through this
        /// constructor and overwrites only what the document contains.
        /// </summary>
        public GD()
        {
            this.m_Plattenanordnung = GDTypen.Plattenanordnung.Stehend;
            this.m_Flansch = DefaultFlanschBreite;
            this.DifferenzDruck = 0.0;
        }

        /// <summary>
        /// Not serialized; a clone or a loaded object has it null.
        /// </summary>
        public string Dateipfad;

        #endregion

        #region IProduktDatenObjekt Implementation

        /// <summary>
        /// Explicit interface implementation, so this property is reachable only through an
        /// IProduktDatenObjekt reference; the class itself uses m_ProjektDaten.
        /// </summary>
        ProjektDaten IProduktDatenObjekt.ProjektDaten
        {
            get { return this.m_ProjektDaten; }
        }

        public string ProduktTyp
        {
            get { return this.m_ProduktTyp; }
        }

        public EingebettetesDokument EingebettetesDokument
        {
            get { return this.m_EingebettetesDokument; }
        }

        public string ApplikationsVersion
        {
            get { return this.m_ApplikationsVersion; }
        }

        /// <summary>
        /// Builds a new LieferzeitInWochen with both arguments null on each access.
        /// </summary>
        public LieferzeitInWochen StandardLieferzeitInWochen
        {
            get { return new LieferzeitInWochen(null, null); }
        }

        #endregion

        #region Clone

        /// <summary>
        /// Erzeugt eine tiefe Kopie dieses Tauscher-Objekts.
        /// </summary>
        public GD Clone()
        {
            // The deep copy is made by writing this object to XML and reading it back, so exactly
            // the serialized fields are copied and the rest start at their defaults.
            GD klon = null;

            using (MemoryStream stream = new MemoryStream())
            {
                GD.Serialize(this, stream);
                // Serialize leaves the stream positioned at its end; without rewinding,
                // Deserialize would read nothing and fail to load a document.
                stream.Position = 0;
                klon = GD.Deserialize(stream);
            }

            // Any exception from the calculation is swallowed, so the clone is returned with its
            // inputs intact but its result fields possibly unset or partly set.
            try
            {
                // Nur versuchen zu berechnen, wenn es ein gültiges Produkt ist
                if (!string.IsNullOrEmpty(this.ProduktTyp))
                {
                    GDBerechnungen.Berechnen(klon);
                }
            }
            catch (Exception)
            {
                // Bei Fehler wird auch Klon zurückgegeben.
            }

            return klon;
        }

        #endregion

        /// <summary>
        /// Returns null, so callers of the interface receive no price object for this product.
        /// </summary>
        public ProduktPreis BerechnePreis()
        {
            return null;
        }

        #region Serialization

        #region Serialize

        /// <summary>
        /// FileMode.Create replaces an existing file at zielpfad, so a previous file there is
        /// overwritten completely.
        /// </summary>
        public static void Serialize(GD obj, string zielpfad)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            if (string.IsNullOrEmpty(zielpfad))
                throw new ArgumentNullException("zielpfad");

            using (FileStream fs = new FileStream(zielpfad, FileMode.Create, FileAccess.Write))
            {
                GD.Serialize(obj, fs);
                // The using block disposes the stream as well; Flush and Close only make the write
                // explicit before that.
                fs.Flush();
                fs.Close();
            }
        }

        /// <summary>
        /// Builds the whole document in memory before writing: root GDType with version and product
        /// type, then EntryParameters with Case1 and Case2, then ProductProperties, then the
        /// optional EmbeddedDocument and ProjectData elements. Deserialize expects this layout.
        /// </summary>
        public static void Serialize(GD tauscher, Stream stream)
        {
            if (tauscher == null)
                throw new ArgumentNullException("tauscher");

            if (stream == null)
                throw new ArgumentNullException("stream");

            XmlDocument xmldoc = new XmlDocument();

            // Root-Element A
            XmlElement elementA = xmldoc.CreateElement("GDType");
            xmldoc.AppendChild(elementA);

            // The version recorded comes from the running application, not from
            // m_ApplikationsVersion.
            elementA.SetAttribute("applicationVersion", AppUpdaterUtilities.GetApplicationVersion().ToString());
            elementA.SetAttribute("productType", tauscher.ProduktTyp);

            // Entry-Parameters
            XmlElement elementB = UIUtilities.CreateChildElement(elementA, "EntryParameters");

            // Every number is formatted with the invariant culture, so the decimal separator is
            // always a period regardless of machine settings, matching the invariant parsing in
            // Deserialize.
            elementB.SetAttribute("pressureDifference", tauscher.DifferenzDruck.ToString(NumberFormatInfo.InvariantInfo));
            elementB.SetAttribute("flowType", HoleFlowTypeVonStromTyp(tauscher.m_StromTyp));

            XmlElement case1Element = UIUtilities.CreateChildElement(elementB, "Case1");
            XmlElement medium1Case1Element = UIUtilities.CreateChildElement(case1Element, "Medium1");
            medium1Case1Element.SetAttribute("temperature", tauscher.temp11.ToString(NumberFormatInfo.InvariantInfo));
            medium1Case1Element.SetAttribute("flow", tauscher.Menge1.ToString(NumberFormatInfo.InvariantInfo));
            medium1Case1Element.SetAttribute("absoluteHumidity", tauscher.nX1.ToString(NumberFormatInfo.InvariantInfo));
            medium1Case1Element.SetAttribute("pressure", tauscher.nP1.ToString(NumberFormatInfo.InvariantInfo));

            XmlElement medium2Case1Element = UIUtilities.CreateChildElement(case1Element, "Medium2");
            medium2Case1Element.SetAttribute("temperature", tauscher.temp21.ToString(NumberFormatInfo.InvariantInfo));
            medium2Case1Element.SetAttribute("flow", tauscher.Menge2.ToString(NumberFormatInfo.InvariantInfo));
            medium2Case1Element.SetAttribute("absoluteHumidity", tauscher.nX2.ToString(NumberFormatInfo.InvariantInfo));
            medium2Case1Element.SetAttribute("pressure", tauscher.nP2.ToString(NumberFormatInfo.InvariantInfo));

            XmlElement case2Element = UIUtilities.CreateChildElement(elementB, "Case2");
            XmlElement medium1Case2Element = UIUtilities.CreateChildElement(case2Element, "Medium1");
            medium1Case2Element.SetAttribute("temperature", tauscher.Fall2_temp11.ToString(NumberFormatInfo.InvariantInfo));
            medium1Case2Element.SetAttribute("flow", tauscher.Fall2_Menge1.ToString(NumberFormatInfo.InvariantInfo));
            medium1Case2Element.SetAttribute("absoluteHumidity", tauscher.Fall2_nX1.ToString(NumberFormatInfo.InvariantInfo));
            medium1Case2Element.SetAttribute("pressure", tauscher.Fall2_nP1.ToString(NumberFormatInfo.InvariantInfo));

            XmlElement medium2Case2Element = UIUtilities.CreateChildElement(case2Element, "Medium2");
            medium2Case2Element.SetAttribute("temperature", tauscher.Fall2_temp21.ToString(NumberFormatInfo.InvariantInfo));
            medium2Case2Element.SetAttribute("flow", tauscher.Fall2_Menge2.ToString(NumberFormatInfo.InvariantInfo));
            medium2Case2Element.SetAttribute("absoluteHumidity", tauscher.Fall2_nX2.ToString(NumberFormatInfo.InvariantInfo));
            medium2Case2Element.SetAttribute("pressure", tauscher.Fall2_nP2.ToString(NumberFormatInfo.InvariantInfo));

            // ProductProperties
            XmlElement elementf = UIUtilities.CreateChildElement(elementA, "ProductProperties");

            // BaseType is written even if BasisTyp is null, in which case it gets empty text.
            XmlElement baseTypeElement = UIUtilities.CreateChildElement(elementf, "BaseType");
            baseTypeElement.InnerText = tauscher.BasisTyp;

            XmlElement inSeriesElement = UIUtilities.CreateChildElement(elementf, "InSeries");
            // A bool formats as True or False, which Convert.ToBoolean reads back on loading.
            inSeriesElement.InnerText = tauscher.InSerieGeschaltet.ToString(NumberFormatInfo.InvariantInfo);

            XmlElement platesLayoutElement = UIUtilities.CreateChildElement(elementf, "PlatesLayout");
            // Casting to int stores the numeric enum value instead of its name.
            platesLayoutElement.InnerText = ((int)tauscher.m_Plattenanordnung).ToString(NumberFormatInfo.InvariantInfo);

            XmlElement supportingFrameElement = UIUtilities.CreateChildElement(elementf, "SupportingFrame");
            supportingFrameElement.InnerText = tauscher.m_MitStützrahmen.ToString(NumberFormatInfo.InvariantInfo);

            XmlElement subStructureElement = UIUtilities.CreateChildElement(elementf, "SubStructure");
            subStructureElement.InnerText = tauscher.m_MitGestell.ToString(NumberFormatInfo.InvariantInfo);

            XmlElement holePatternElement = UIUtilities.CreateChildElement(elementf, "HolePattern");
            holePatternElement.InnerText = tauscher.m_MitLochbild.ToString(NumberFormatInfo.InvariantInfo);

            XmlElement flangeElement = UIUtilities.CreateChildElement(elementf, "Flange");
            flangeElement.InnerText = tauscher.m_Flansch.ToString(NumberFormatInfo.InvariantInfo);

            XmlElement materialElement = UIUtilities.CreateChildElement(elementf, "Material");
            materialElement.SetAttribute("mattThickness", tauscher.mat_dicke.ToString(NumberFormatInfo.InvariantInfo));
            materialElement.SetAttribute("waveThickness", tauscher.welldicke.ToString(NumberFormatInfo.InvariantInfo));
            materialElement.SetAttribute("heatConductivity", tauscher.lambda_mat.ToString(NumberFormatInfo.InvariantInfo));
            materialElement.SetAttribute("materialName", tauscher.Material);

            // Dokument einbetten
            if (tauscher.EingebettetesDokument != null)
            {
                // The element is created only when a document is attached, so after
                // LöscheEingebettetesDokument no EmbeddedDocument element appears.
                XmlElement eingebettetesDokumentElement = UIUtilities.CreateChildElement(elementA, "EmbeddedDocument");
                tauscher.EingebettetesDokument.ErzeugeXml(eingebettetesDokumentElement);
            }

            // Project data is optional in the same way; Deserialize leaves m_ProjektDaten null
            // when the element is absent.
            if (tauscher.m_ProjektDaten != null)
            {
                XmlElement projectDataElement = UIUtilities.CreateChildElement(elementA, "ProjectData");
                tauscher.m_ProjektDaten.ErzeugeXml(projectDataElement);
            }

            // Writes to the caller's stream; Clone then rewinds that same stream to read the
            // document back.
            xmldoc.Save(stream);
        }



        #endregion

        #region Deserialize

        /// <summary>
        /// Only Massenstrom maps to Mass; every other enum value becomes Volume.
        /// </summary>
        private static string HoleFlowTypeVonStromTyp(AllgemeineTypen.VolumenstromTyp stromTyp)
        {
            return stromTyp == AllgemeineTypen.VolumenstromTyp.Massenstrom ? "Mass" : "Volume";
        }

        /// <summary>
        /// Only the exact text Mass gives Massenstrom; anything else, including a missing
        /// attribute, gives EffektivesVolumen.
        /// </summary>
        private static AllgemeineTypen.VolumenstromTyp HoleStromTypVonFlowType(string flowType)
        {
            return flowType == "Mass" ? AllgemeineTypen.VolumenstromTyp.Massenstrom : AllgemeineTypen.VolumenstromTyp.EffektivesVolumen;
        }

        /// <summary>
        /// FileMode.Open requires the file to exist; otherwise the FileStream constructor throws.
        /// </summary>
        public static GD Deserialize(string zielpfad)
        {
            if (string.IsNullOrEmpty(zielpfad))
                throw new ArgumentNullException("zielpfad");

            using (FileStream fs = new FileStream(zielpfad, FileMode.Open, FileAccess.Read))
            {
                return GD.Deserialize(fs);
            }
        }

        /// <summary>
        /// EntryParameters, Case1, Case2, all four Medium elements, BaseType, InSeries and Material
        /// are read without null checks, so a document lacking any of them ends in an exception;
        /// PlatesLayout, SupportingFrame, SubStructure, HolePattern, Flange, EmbeddedDocument and
        /// ProjectData are optional.
        /// </summary>
        public static GD Deserialize(Stream stream)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");

            GD tauscher = new GD();

            XmlDocument xmldoc = new XmlDocument();
            // With no resolver, the document cannot pull in external entities or DTDs while
            // loading.
            xmldoc.XmlResolver = null;
            xmldoc.Load(stream);

            XmlElement element = xmldoc.DocumentElement;

            tauscher.m_ApplikationsVersion = element.GetAttribute("applicationVersion");
            tauscher.m_ProduktTyp = element.GetAttribute("productType");

            XmlElement entryParamsElement = (XmlElement) element.SelectSingleNode("EntryParameters");

            string pressureDifferenceText = entryParamsElement.GetAttribute("pressureDifference");
            // pressureDifference is the only numeric attribute with a fallback; every other
            // numeric attribute must be present and parseable or double.Parse throws.
            if (!string.IsNullOrEmpty(pressureDifferenceText))
            {
                tauscher.DifferenzDruck = double.Parse(pressureDifferenceText, NumberFormatInfo.InvariantInfo);
            }
            else
            {
                tauscher.DifferenzDruck = 0.0; 
            }

            tauscher.m_StromTyp = HoleStromTypVonFlowType(entryParamsElement.GetAttribute("flowType"));

            XmlElement XmlCase1 = (XmlElement) entryParamsElement.SelectSingleNode("Case1");
            XmlElement medium1Case1 = (XmlElement)XmlCase1.SelectSingleNode("Medium1");
            // Parsed with the invariant culture to match Serialize; for example the text 21.5
            // gives 21.5 on any machine.
            tauscher.temp11 = double.Parse(medium1Case1.GetAttribute("temperature"), NumberFormatInfo.InvariantInfo);
            tauscher.Menge1 = double.Parse(medium1Case1.GetAttribute("flow"), NumberFormatInfo.InvariantInfo);
            tauscher.nX1 = double.Parse(medium1Case1.GetAttribute("absoluteHumidity"), NumberFormatInfo.InvariantInfo);
            tauscher.nP1 = double.Parse(medium1Case1.GetAttribute("pressure"), NumberFormatInfo.InvariantInfo);

            XmlElement medium2Case1 = (XmlElement)XmlCase1.SelectSingleNode("Medium2");
            tauscher.temp21 = double.Parse(medium2Case1.GetAttribute("temperature"), NumberFormatInfo.InvariantInfo);
            tauscher.Menge2 = double.Parse(medium2Case1.GetAttribute("flow"), NumberFormatInfo.InvariantInfo);
            tauscher.nX2 = double.Parse(medium2Case1.GetAttribute("absoluteHumidity"), NumberFormatInfo.InvariantInfo);
            tauscher.nP2 = double.Parse(medium2Case1.GetAttribute("pressure"), NumberFormatInfo.InvariantInfo);

            XmlElement XmlCase2 = (XmlElement) entryParamsElement.SelectSingleNode("Case2");
            XmlElement medium1Case2 = (XmlElement)XmlCase2.SelectSingleNode("Medium1");
            tauscher.Fall2_temp11 = double.Parse(medium1Case2.GetAttribute("temperature"), NumberFormatInfo.InvariantInfo);
            tauscher.Fall2_Menge1 = double.Parse(medium1Case2.GetAttribute("flow"), NumberFormatInfo.InvariantInfo);
            tauscher.Fall2_nX1 = double.Parse(medium1Case2.GetAttribute("absoluteHumidity"), NumberFormatInfo.InvariantInfo);
            tauscher.Fall2_nP1 = double.Parse(medium1Case2.GetAttribute("pressure"), NumberFormatInfo.InvariantInfo);

            XmlElement medium2Case2 = (XmlElement)XmlCase2.SelectSingleNode("Medium2");
            tauscher.Fall2_temp21 = double.Parse(medium2Case2.GetAttribute("temperature"), NumberFormatInfo.InvariantInfo);
            tauscher.Fall2_Menge2 = double.Parse(medium2Case2.GetAttribute("flow"), NumberFormatInfo.InvariantInfo);
            tauscher.Fall2_nX2 = double.Parse(medium2Case2.GetAttribute("absoluteHumidity"), NumberFormatInfo.InvariantInfo);
            tauscher.Fall2_nP2 = double.Parse(medium2Case2.GetAttribute("pressure"), NumberFormatInfo.InvariantInfo);

            XmlElement productPropertiesElement = (XmlElement)element.SelectSingleNode("ProductProperties");

            XmlElement baseTypeElement = (XmlElement)productPropertiesElement.SelectSingleNode("BaseType");
            tauscher.BasisTyp = baseTypeElement.InnerText;

            XmlElement platesLayoutElement = (XmlElement)productPropertiesElement.SelectSingleNode("PlatesLayout");
            if (platesLayoutElement != null)
                tauscher.m_Plattenanordnung = (GDTypen.Plattenanordnung)Enum.Parse(typeof(GDTypen.Plattenanordnung), platesLayoutElement.InnerText);

            XmlElement supportingFrameElement = (XmlElement)productPropertiesElement.SelectSingleNode("SupportingFrame");
            if (supportingFrameElement != null)
                tauscher.m_MitStützrahmen = Convert.ToBoolean(supportingFrameElement.InnerText, NumberFormatInfo.InvariantInfo);

            XmlElement subStructureElement = (XmlElement)productPropertiesElement.SelectSingleNode("SubStructure");
            // SupportingFrame is read first on purpose, because the fallback for SubStructure
            // copies its value.
            if (subStructureElement != null)
                tauscher.m_MitGestell = Convert.ToBoolean(subStructureElement.InnerText, NumberFormatInfo.InvariantInfo);
            else
                tauscher.m_MitGestell = tauscher.m_MitStützrahmen;

            XmlElement holePatternElement = (XmlElement)productPropertiesElement.SelectSingleNode("HolePattern");
            if (holePatternElement != null)
                tauscher.m_MitLochbild = Convert.ToBoolean(holePatternElement.InnerText, NumberFormatInfo.InvariantInfo);

            XmlElement flangeElement = (XmlElement)productPropertiesElement.SelectSingleNode("Flange");
            if (flangeElement != null)
                tauscher.m_Flansch = Convert.ToDouble(flangeElement.InnerText, NumberFormatInfo.InvariantInfo);

            XmlElement inSeriesElement = (XmlElement)productPropertiesElement.SelectSingleNode("InSeries");
            // Unlike the neighbouring flags, InSeries has no null check and must be present.
            tauscher.InSerieGeschaltet = Convert.ToBoolean(inSeriesElement.InnerText, NumberFormatInfo.InvariantInfo);

            XmlElement materialElement = (XmlElement)productPropertiesElement.SelectSingleNode("Material");
            tauscher.mat_dicke = double.Parse(materialElement.GetAttribute("mattThickness"), NumberFormatInfo.InvariantInfo);
            tauscher.welldicke = double.Parse(materialElement.GetAttribute("waveThickness"), NumberFormatInfo.InvariantInfo);
            tauscher.lambda_mat = double.Parse(materialElement.GetAttribute("heatConductivity"), NumberFormatInfo.InvariantInfo);
            tauscher.Material = materialElement.GetAttribute("materialName");

            // Eingebettetes Dokument
            XmlElement eingebettetesDokumentElement = (XmlElement)element.SelectSingleNode("EmbeddedDocument");
            // The embedded document is rebuilt only when the element exists; otherwise the field
            // stays null.
            if (eingebettetesDokumentElement != null)
            {
                tauscher.m_EingebettetesDokument = CalvoNor.Net.EingebettetesDokument.LeseVonXml(eingebettetesDokumentElement);
            }

            XmlElement projectDataElement = (XmlElement)element.SelectSingleNode("ProjectData");
            if (projectDataElement != null)
                tauscher.m_ProjektDaten = ProjektDaten.LeseVonXml(projectDataElement);

            // Runs after all values are parsed, so it overrides the humidities read from the file.
            // If either medium of case 1 is above 100.0, both nX1 and nX2 become 0; for example
            // temp11 = 120 and temp21 = 20 clears both, while exactly 100.0 changes nothing.
            if (tauscher.temp11 > 100.0 || tauscher.temp21 > 100.0)
            {
                // Zur Sicherheit: wenn die Temperatur höher 100'C liegt, dann immer X=0 annehmen
                tauscher.nX1 = 0.0;
                tauscher.nX2 = 0.0;
            }

            // Checked separately from case 1, so a hot case 1 leaves the case 2 humidities
            // untouched and the reverse.
            if (tauscher.Fall2_temp11 > 100.0 || tauscher.Fall2_temp21 > 100.0)
            {
                // Zur Sicherheit: wenn die Temperatur höher 100'C liegt, dann immer X=0 annehmen
                tauscher.Fall2_nX1 = 0.0;
                tauscher.Fall2_nX2 = 0.0;
            }



            return tauscher;
        }



        #endregion

        #endregion

        /// <summary>
        /// Drops the attached document; the next Serialize then writes no EmbeddedDocument element.
        /// </summary>
        public void LöscheEingebettetesDokument()
        {
            this.m_EingebettetesDokument = null;
        }
    }
}
