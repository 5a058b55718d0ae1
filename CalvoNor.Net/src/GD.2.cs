/*
 * Holds the inputs, product settings and calculated results of a GD unit, and reads and writes the
 * inputs and product settings as an XML document whose root is GDType. The inputs cover two cases,
 * each with two media. DichteDefiniert chooses how they are stored: humidity and pressure per
 * medium when true, or a single level value when false. Calculated fields and several working
 * fields are not persisted, so a loaded object holds inputs only. Clone copies an object by
 * writing it to a memory stream, reading it back, and then running GDBerechnungen.Berechnen on the
 * copy.
 */
#region Using directives

using System;
using System.Xml;
using System.Globalization;
using System.IO;



#endregion

namespace CalvoNor.Net
{
	/// <summary>
	/// GD - Gegenstromdaten
	/// </summary>
	internal sealed class GD : IProduktDatenObjekt
	{
		#region Fields

		/// <summary>
		/// level is stored only while DichteDefiniert is false. DifferenzDruck is written on every
		/// save and reads back as 0 when its attribute is missing.
		/// </summary>
		public double
			// AIT-Daten
			level,
			DifferenzDruck;
		/// <summary>
		/// Stored as "Mass" or "Volume". On reading, any text other than "Mass" becomes
		/// EffektivesVolumen.
		/// </summary>
		public AllgemeineTypen.VolumenstromTyp
			m_StromTyp;
		/// <summary>
		/// The unprefixed fields are case 1 and the Fall2_ fields are case 2. The fields ending in
		/// 1 belong to medium 1 and those ending in 2 to medium 2. The nX and nP values are
		/// persisted only while DichteDefiniert is true. The material values are stored as
		/// attributes of the Material element.
		/// </summary>
		public double
			// Feldwerte 1
			Menge1,
			temp11,
			nP1,
			nX1,
			// Feldwerte 2
			Menge2,
			temp21,
			nP2,
			nX2,
			// Feldwerte 3 (Daten fr Fall 2)
			Fall2_Menge1,
			Fall2_temp11,
			Fall2_nP1,
			Fall2_nX1,
			Fall2_Menge2,
			Fall2_temp21,
			Fall2_nP2,
			Fall2_nX2,
			lambda_mat,
			nKiloPreis,
			welldicke,
			mat_dicke;
		/// <summary>
		/// BasisTyp and Material are persisted. ErgebnisBasisTyp is neither written nor read by
		/// this class.
		/// </summary>
		public string
			Material,
			BasisTyp,
			ErgebnisBasisTyp;
		public bool
			InSerieGeschaltet;
		/// <summary>
		/// These fields are neither written nor read by Serialize or Deserialize, so a clone holds
		/// them only if the calculation sets them.
		/// </summary>
		public double
			kantl,
			kl,
			ah,
			temp12,
			temp22;
		/// <summary>
		/// The constructor assigns this flange width. Deserialize keeps it when the Flange element
		/// is missing.
		/// </summary>
		public const double DefaultFlanschBreite = 25.0;
		/// <summary>
		/// Readonly instance values set by their initializers. This class does not persist them.
		/// </summary>
		public readonly double
			nRw = 461.9,
			nRl = 287.2;
		/// <summary>
		/// Chooses the input format: true means per-medium humidity and pressure, false means one
		/// level value. Deserialize clears it only when a level attribute is present.
		/// </summary>
		public bool
			DichteDefiniert = true;
		/// <summary>
		/// Calculation results. None of them is serialized, so after Deserialize they stay at zero
		/// until a calculation fills them.
		/// </summary>
		public double
		   // Berechnungsergebnisse
			// Parameter 1
			Rho11,
			Rho21,
			Rho12,
			Rho22,
			masse1,
			masse2,
			c1,
			p1,
			pp1,
			k,
			alfa1,
			pa1,
			dh1,
			sr1,
			s1,
			st1,
			cp1,
			cf1,
			tr1,
			phi1,
			verh_c,
			a_ges1,
			a_ripp1,
			a_heiz1,
			v_spalt1,
			b1,
			a_ueb1,
			a_frei1,
			ripp1_wirk,
			ob1_wirk,
			mitt_temp1,
			ntu1,
			msd1,
			prandtl1,
			dynvisc1,
			vol11_spez,
			vol12_spez,
			vol1_spez_mitt,
			// Parameter 2
			p2,
			pp2,
			c2,
			pa2,
			dh2,
			sr2,
			s2,
			st2,
			cp2,
			cf2,
			tr2,
			alfa2,
			phi2,
			a_ges2,
			a_ripp2,
			a_heiz2,
			v_spalt2,
			b2,
			a_ueb2,
			a_frei2,
			ripp2_wirk,
			ob2_wirk,
			mitt_temp2,
			ntu2,
			msd2,
			prandtl2,
			dynvisc2,
			wlf1,
			wlf2,
			vol21_spez,
			vol22_spez,
			vol2_spez_mitt,
			// Parameter 3
			Mleistg,
			druckv1,
			druckv2,
			anghohe,
			nl;
		/// <summary>
		/// m_ProduktTyp comes from the productType attribute. m_ApplikationsVersion holds the
		/// version found in the loaded file.
		/// </summary>
		public string m_ProduktTyp,
			m_ApplikationsVersion;
		/// <summary>
		/// Both are optional. When null, their XML elements are left out, and when those elements
		/// are missing on reading, the fields stay null.
		/// </summary>
		public ProjektDaten m_ProjektDaten;
		public EingebettetesDokument m_EingebettetesDokument;
		public string Dateipfad;
		/// <summary>
		/// PlatesLayout, SupportingFrame and Flange are optional on reading, so older files fall
		/// back to the constructor values.
		/// </summary>
		public GDTypen.Plattenanordnung m_Plattenanordnung;
		public bool m_TragrahmenKonstruktion;
		public double m_Flansch;
		/// <summary>
		/// This field and the ones below it to Berechnet are not part of the XML format.
		/// </summary>
		public double Volumen1Eintritt, Volumen1Austritt,
			Volumen2Eintritt, Volumen2Austritt;
		public double Geschwindigkeit1, Geschwindigkeit2;
		public int HKlasse;
		public double LeistungsEffizienz;
		public double LatenteEffektivität;
		public double SensibleEffektivitätTrocken;
		public double FeuchtTemperatur12;
		public double FeuchtTemperatur22;
		public double MaxDifferenzDruck;
		public bool Berechnet;
		#endregion Fields

		#region Constructors

		/// <summary>
		/// Deserialize starts from these defaults and overwrites only what the file contains.
		/// </summary>
		public GD()
		{
			DichteDefiniert = true;
			m_Plattenanordnung = GDTypen.Plattenanordnung.Stehend;
			m_Flansch = DefaultFlanschBreite;
			DifferenzDruck = 0;
		}
		#endregion Constructors
		#region Public Methods

		public string ProduktTyp
		{
			get
			{
				return m_ProduktTyp;
			}
		}
		ProjektDaten IProduktDatenObjekt.ProjektDaten
		{
			get { return m_ProjektDaten; }
		}

		/// <summary>
		/// GD hat keine Preistabelle; ein Preis wird nur in den Projektdaten von Hand eingetragen.
		/// </summary>
		public ProduktPreis BerechnePreis()
		{
			return null;
		}

		public void LöscheEingebettetesDokument()
		{
			m_EingebettetesDokument = null;
		}

		public EingebettetesDokument EingebettetesDokument
		{
			get
			{
				return m_EingebettetesDokument;
			}
		}
		public string ApplikationsVersion
		{
			get
			{
				return m_ApplikationsVersion;
			}
		}
		public LieferzeitInWochen StandardLieferzeitInWochen
		{
			get
			{
				// Both parts of the delivery time are passed as null.
				return new LieferzeitInWochen(null, null);
			}
		}
		/// <summary>
		/// The XML round trip copies only the persisted inputs and product settings. Every result
		/// field is rebuilt by the calculation that follows.
		/// </summary>
		public GD Clone()
		{
			GD clone = null;
			using (MemoryStream stream = new MemoryStream())
			{
				Serialize(this, stream);
				// The stream must be rewound after writing; otherwise the load starts at the end
				// of the stream and finds no XML.
				stream.Position = 0;
				clone = Deserialize(stream);
			}
			// Any exception from the calculation is swallowed, so the clone is still returned,
			// though possibly with incomplete results.
			try
			{
				// The check uses this object's ProduktTyp, which the clone has copied through the
				// productType attribute.
				if (!string.IsNullOrEmpty(ProduktTyp))
					GDBerechnungen.Berechnen(clone);
			}
			catch (Exception)
			{
			}
			return clone;
		}

		/// <summary>
		/// FileMode.Create overwrites an existing file at the target path.
		/// </summary>
		public static void Serialize(GD obj, string zielpfad)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");
			if (string.IsNullOrEmpty(zielpfad))
				throw new ArgumentNullException("zielpfad");

			using (FileStream stream = new FileStream(zielpfad,
					 FileMode.Create,
					 FileAccess.Write))
			{
				Serialize(obj, stream);
				stream.Flush();
				stream.Close();
			}
		}
		public static void Serialize(GD tauscher, Stream stream)
		{
			if (tauscher == null)
				throw new ArgumentNullException("tauscher");
			if (stream == null)
				throw new ArgumentNullException("stream");
			// XmlDokument anlegen
			XmlDocument doc = new XmlDocument();
			XmlElement root = doc.CreateElement("GDType");
			doc.AppendChild(root);
			// The version written is that of the running application, not m_ApplikationsVersion,
			// so load-then-save stamps the current version.
			root.SetAttribute("applicationVersion", AppUpdaterUtilities.GetApplicationVersion().ToString());
			root.SetAttribute("productType", tauscher.ProduktTyp);
			// Eingabedaten abspeichern
			XmlElement entry = UIUtilities.CreateChildElement(root, "EntryParameters");
			// The presence of level tells Deserialize to clear DichteDefiniert, so a file never
			// holds both formats.
			if (!tauscher.DichteDefiniert)
				entry.SetAttribute("level", tauscher.level.ToString(CultureInfo.InvariantCulture));
			entry.SetAttribute("pressureDifference", tauscher.DifferenzDruck.ToString(CultureInfo.InvariantCulture));
			entry.SetAttribute("flowType", HoleFlowTypeVonStromTyp(tauscher.m_StromTyp));
			// Fall 1
			XmlElement case1 = UIUtilities.CreateChildElement(entry, "Case1");
			XmlElement med1 = UIUtilities.CreateChildElement(case1, "Medium1");
			med1.SetAttribute("temperature", tauscher.temp11.ToString(CultureInfo.InvariantCulture));
			med1.SetAttribute("flow", tauscher.Menge1.ToString(CultureInfo.InvariantCulture));
			if (tauscher.DichteDefiniert)
			{
				med1.SetAttribute("absoluteHumidity", tauscher.nX1.ToString(CultureInfo.InvariantCulture));
				med1.SetAttribute("pressure", tauscher.nP1.ToString(CultureInfo.InvariantCulture));
			}
			XmlElement med2 = UIUtilities.CreateChildElement(case1, "Medium2");
			med2.SetAttribute("temperature", tauscher.temp21.ToString(CultureInfo.InvariantCulture));
			med2.SetAttribute("flow", tauscher.Menge2.ToString(CultureInfo.InvariantCulture));
			if (tauscher.DichteDefiniert)
			{
				med2.SetAttribute("absoluteHumidity", tauscher.nX2.ToString(CultureInfo.InvariantCulture));
				med2.SetAttribute("pressure", tauscher.nP2.ToString(CultureInfo.InvariantCulture));
			}
			// Fall 2
			XmlElement case2 = UIUtilities.CreateChildElement(entry, "Case2");
			XmlElement med3 = UIUtilities.CreateChildElement(case2, "Medium1");
			med3.SetAttribute("temperature", tauscher.Fall2_temp11.ToString(CultureInfo.InvariantCulture));
			med3.SetAttribute("flow", tauscher.Fall2_Menge1.ToString(CultureInfo.InvariantCulture));
			if (tauscher.DichteDefiniert)
			{
				med3.SetAttribute("absoluteHumidity", tauscher.Fall2_nX1.ToString(CultureInfo.InvariantCulture));
				med3.SetAttribute("pressure", tauscher.Fall2_nP1.ToString(CultureInfo.InvariantCulture));
			}
			XmlElement med4 = UIUtilities.CreateChildElement(case2, "Medium2");
			med4.SetAttribute("temperature", tauscher.Fall2_temp21.ToString(CultureInfo.InvariantCulture));
			med4.SetAttribute("flow", tauscher.Fall2_Menge2.ToString(CultureInfo.InvariantCulture));
			if (tauscher.DichteDefiniert)
			{
				med4.SetAttribute("absoluteHumidity", tauscher.Fall2_nX2.ToString(CultureInfo.InvariantCulture));
				med4.SetAttribute("pressure", tauscher.Fall2_nP2.ToString(CultureInfo.InvariantCulture));
			}

			// Produktdaten abspeichern

			XmlElement prod = UIUtilities.CreateChildElement(root, "ProductProperties");
			XmlElement bt = UIUtilities.CreateChildElement(prod, "BaseType");
			bt.InnerText = tauscher.BasisTyp;
			XmlElement iss = UIUtilities.CreateChildElement(prod, "InSeries");
			// Bool values are written as "True" or "False", which Convert.ToBoolean accepts when
			// reading.
			iss.InnerText = tauscher.InSerieGeschaltet.ToString(CultureInfo.InvariantCulture);
			XmlElement pl = UIUtilities.CreateChildElement(prod, "PlatesLayout");
			// The enum is written as its integer. Enum.Parse accepts that numeric string when
			// reading.
			pl.InnerText = ((int)tauscher.m_Plattenanordnung).ToString(CultureInfo.InvariantCulture);
			XmlElement sf = UIUtilities.CreateChildElement(prod, "SupportingFrame");
			sf.InnerText = tauscher.m_TragrahmenKonstruktion.ToString(CultureInfo.InvariantCulture);
			XmlElement fl = UIUtilities.CreateChildElement(prod, "Flange");
			fl.InnerText = tauscher.m_Flansch.ToString(CultureInfo.InvariantCulture);
			XmlElement mat = UIUtilities.CreateChildElement(prod, "Material");
			mat.SetAttribute("mattThickness", tauscher.mat_dicke.ToString(CultureInfo.InvariantCulture));
			mat.SetAttribute("waveThickness", tauscher.welldicke.ToString(CultureInfo.InvariantCulture));
			mat.SetAttribute("heatConductivity", tauscher.lambda_mat.ToString(CultureInfo.InvariantCulture));
			mat.SetAttribute("materialName", tauscher.Material);

			// Each optional part serializes itself into its own child element.
			if (tauscher.EingebettetesDokument != null)
			{
				XmlElement dokument = UIUtilities.CreateChildElement(root, "EmbeddedDocument");
				tauscher.EingebettetesDokument.ErzeugeXml(dokument);
			}
			if (tauscher.m_ProjektDaten != null)
			{
				XmlElement projekt = UIUtilities.CreateChildElement(root, "ProjectData");
				tauscher.m_ProjektDaten.ErzeugeXml(projekt);
			}
			// The document is saved without closing the stream, so the caller can rewind it, as
			// Clone does.
			doc.Save(stream);
		}
		/// <summary>
		/// A missing flowType attribute gives an empty string and therefore EffektivesVolumen.
		/// </summary>
		private static AllgemeineTypen.VolumenstromTyp HoleStromTypVonFlowType(string flowType)
		{
			const string cMass = "Mass";
			if (flowType == cMass)
				return AllgemeineTypen.VolumenstromTyp.Massenstrom;
			return AllgemeineTypen.VolumenstromTyp.EffektivesVolumen;
		}
		private static string HoleFlowTypeVonStromTyp(AllgemeineTypen.VolumenstromTyp stromTyp)
		{
			const string cVolume = "Volume";
			const string cMass = "Mass";
			if (stromTyp == AllgemeineTypen.VolumenstromTyp.Massenstrom)
				return cMass;
			return cVolume;
		}
		/// <summary>
		/// FileMode.Open throws if the file does not exist.
		/// </summary>
		public static GD Deserialize(string zielpfad)
		{
			if (string.IsNullOrEmpty(zielpfad))
				throw new ArgumentNullException("zielpfad");

			using (FileStream stream = new FileStream(zielpfad,
					FileMode.Open,
					FileAccess.Read))
			{
				return GD.Deserialize(stream);
			}
		}

		/// <summary>
		/// EntryParameters, Case1, Case2, both Medium elements of each case, ProductProperties,
		/// BaseType, InSeries and Material are required. If any of them is missing, a null element
		/// is dereferenced and the call throws.
		/// </summary>
		public static GD Deserialize(Stream stream)
		{
			if (stream == null)
				throw new ArgumentNullException("stream");
			// get data
			GD tauscher = new GD();
			XmlDocument doc = new XmlDocument();
			doc.Load(stream);
			XmlElement root = doc.DocumentElement;
			// The version is kept as text exactly as found in the file.
			tauscher.m_ApplikationsVersion = root.GetAttribute("applicationVersion");
			tauscher.m_ProduktTyp = root.GetAttribute("productType");
			// Eingabedaten
			XmlElement entry = (XmlElement)root.SelectSingleNode("EntryParameters");
			// DichteDefiniert is true on a freshly constructed GD and is cleared when level is
			// present. The writer stores level only when DichteDefiniert is false and humidity and
			// pressure only when it is true, so these two branches are mutually exclusive.
			if (entry.HasAttribute("level"))
				tauscher.DichteDefiniert = false;
			if (!tauscher.DichteDefiniert)
			{
				string szlevel = entry.GetAttribute("level");
				if (!string.IsNullOrEmpty(szlevel))
					tauscher.level = double.Parse(szlevel, CultureInfo.InvariantCulture);
			}
			// An empty or missing pressureDifference resets the value to 0 rather than keeping the
			// earlier value.
			string sapressure = entry.GetAttribute("pressureDifference");
			if (!string.IsNullOrEmpty(sapressure))
				tauscher.DifferenzDruck = double.Parse(sapressure, CultureInfo.InvariantCulture);
			else
				tauscher.DifferenzDruck = 0;
			tauscher.m_StromTyp = HoleStromTypVonFlowType(entry.GetAttribute("flowType"));
			// Fall 1
			XmlElement case1 = (XmlElement)entry.SelectSingleNode("Case1");
			XmlElement med1 = (XmlElement)case1.SelectSingleNode("Medium1");
			// temperature and flow are required. An empty attribute makes double.Parse throw a
			// FormatException.
			tauscher.temp11 = double.Parse(med1.GetAttribute("temperature"), CultureInfo.InvariantCulture);
			tauscher.Menge1 = double.Parse(med1.GetAttribute("flow"), CultureInfo.InvariantCulture);
			// When DichteDefiniert is true here, absoluteHumidity and pressure must be present
			// in the file. A missing attribute gives an empty string and double.Parse then throws.
			if (tauscher.DichteDefiniert)
			{
				tauscher.nX1 = double.Parse(med1.GetAttribute("absoluteHumidity"), CultureInfo.InvariantCulture);
				tauscher.nP1 = double.Parse(med1.GetAttribute("pressure"), CultureInfo.InvariantCulture);
			}
			XmlElement med2 = (XmlElement)case1.SelectSingleNode("Medium2");
			tauscher.temp21 = double.Parse(med2.GetAttribute("temperature"), CultureInfo.InvariantCulture);
			tauscher.Menge2 = double.Parse(med2.GetAttribute("flow"), CultureInfo.InvariantCulture);
			if (tauscher.DichteDefiniert)
			{
				tauscher.nX2 = double.Parse(med2.GetAttribute("absoluteHumidity"), CultureInfo.InvariantCulture);
				tauscher.nP2 = double.Parse(med2.GetAttribute("pressure"), CultureInfo.InvariantCulture);
			}
			// Fall 2
			XmlElement case2 = (XmlElement)entry.SelectSingleNode("Case2");
			XmlElement med3 = (XmlElement)case2.SelectSingleNode("Medium1");
			tauscher.Fall2_temp11 = double.Parse(med3.GetAttribute("temperature"), CultureInfo.InvariantCulture);
			tauscher.Fall2_Menge1 = double.Parse(med3.GetAttribute("flow"), CultureInfo.InvariantCulture);
			if (tauscher.DichteDefiniert)
			{
				tauscher.Fall2_nX1 = double.Parse(med3.GetAttribute("absoluteHumidity"), CultureInfo.InvariantCulture);
				tauscher.Fall2_nP1 = double.Parse(med3.GetAttribute("pressure"), CultureInfo.InvariantCulture);
			}
			XmlElement med4 = (XmlElement)case2.SelectSingleNode("Medium2");
			tauscher.Fall2_temp21 = double.Parse(med4.GetAttribute("temperature"), CultureInfo.InvariantCulture);
			tauscher.Fall2_Menge2 = double.Parse(med4.GetAttribute("flow"), CultureInfo.InvariantCulture);
			if (tauscher.DichteDefiniert)
			{
				tauscher.Fall2_nX2 = double.Parse(med4.GetAttribute("absoluteHumidity"), CultureInfo.InvariantCulture);
				tauscher.Fall2_nP2 = double.Parse(med4.GetAttribute("pressure"), CultureInfo.InvariantCulture);
			}
			// Produktdaten
			XmlElement prod = (XmlElement)root.SelectSingleNode("ProductProperties");
			XmlElement bt = (XmlElement)prod.SelectSingleNode("BaseType");
			tauscher.BasisTyp = bt.InnerText;
			XmlElement pl = (XmlElement)prod.SelectSingleNode("PlatesLayout");
			// If this element is missing, m_Plattenanordnung stays at Stehend.
			if (pl != null)
				tauscher.m_Plattenanordnung = (GDTypen.Plattenanordnung)Enum.Parse(typeof(GDTypen.Plattenanordnung), pl.InnerText);
			XmlElement sf = (XmlElement)prod.SelectSingleNode("SupportingFrame");
			// If this element is missing, m_TragrahmenKonstruktion stays false.
			if (sf != null)
				tauscher.m_TragrahmenKonstruktion = Convert.ToBoolean(sf.InnerText, CultureInfo.InvariantCulture);
			XmlElement fl = (XmlElement)prod.SelectSingleNode("Flange");
			// If this element is missing, m_Flansch stays at DefaultFlanschBreite, which is 25.0.
			if (fl != null)
				tauscher.m_Flansch = Convert.ToDouble(fl.InnerText, CultureInfo.InvariantCulture);
			XmlElement iss = (XmlElement)prod.SelectSingleNode("InSeries");
			// InSeries has no null check, so the element must be present.
			tauscher.InSerieGeschaltet = Convert.ToBoolean(iss.InnerText, CultureInfo.InvariantCulture);
			XmlElement mat = (XmlElement)prod.SelectSingleNode("Material");
			// All three material attributes must parse as numbers, while materialName may be
			// missing and then reads back as an empty string.
			tauscher.mat_dicke = double.Parse(mat.GetAttribute("mattThickness"), CultureInfo.InvariantCulture);
			tauscher.welldicke = double.Parse(mat.GetAttribute("waveThickness"), CultureInfo.InvariantCulture);
			tauscher.lambda_mat = double.Parse(mat.GetAttribute("heatConductivity"), CultureInfo.InvariantCulture);
			tauscher.Material = mat.GetAttribute("materialName");

			XmlElement dok = (XmlElement)root.SelectSingleNode("EmbeddedDocument");
			if (dok != null)
				tauscher.m_EingebettetesDokument = EingebettetesDokument.LeseVonXml(dok);
			XmlElement proj = (XmlElement)root.SelectSingleNode("ProjectData");
			if (proj != null)
				tauscher.m_ProjektDaten = ProjektDaten.LeseVonXml(proj);
			// For example, with temp11 = 120 and temp21 = 20, nX1 and nX2 both become 0 and nP1
			// and nP2 are kept. This rule applies whether or not DichteDefiniert is set.
			if (tauscher.temp11 > 100 || tauscher.temp21 > 100)
			{
				tauscher.nX1 = 0; tauscher.nX2 = 0;
			}
			// Case 2 is checked separately, so a hot case 1 leaves the case 2 humidities
			// unchanged.
			if (tauscher.Fall2_temp11 > 100 || tauscher.Fall2_temp21 > 100)
			{
				tauscher.Fall2_nX1 = 0; tauscher.Fall2_nX2 = 0;
			}
			return tauscher;
		}

		#endregion Public Methods
	}
}
