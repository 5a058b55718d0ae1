/*
 * Keeps customer-specific device type definitions in a DataTable and saves them to and loads them
 * from an XML file. Each row holds a type name, width, height, width and height reductions, a
 * comment and a list of wrapped exchanger objects; typed row accessors read the columns through
 * fields that InitClass creates and InitVars binds again after cloning or deserialization.
 * Serialize writes a "DeviceTypes" root with Base64 attributes and one "DeviceType" element per
 * row, turning each exchanger into Base64 through a serializer looked up by type name. Deserialize
 * reverses this, drops exchangers that cannot be read and fills LastModified and CustomerID from
 * the root attributes. The file also holds the row change event arguments and the plate exchanger
 * enums with their grouping checks.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Runtime.Serialization;
using System.IO;
using System.Xml;
using System.Globalization;

namespace CalvoNor.Net
{
    /// <summary>
    /// Datatypklasse zur Definition von Kundenspezifischen Benamsungen von Anlagen
    /// </summary>
    [Serializable]
    public class KundentypenDataTable : DataTable, System.Collections.IEnumerable
    {
        /// <summary>
        /// Column references used by every typed accessor; InitClass creates them in the public
        /// constructor, InitVars looks them up by name after Clone or the serialization
        /// constructor, and they stay null if neither has run.
        /// </summary>
        private DataColumn columnPOSNO;
        private DataColumn columnKUNDTYP;
        private DataColumn columnBREITE;
        private DataColumn columnHOEHE;
        private DataColumn columnABZ_HOEHE;
        private DataColumn columnABZ_BREITE;
        private DataColumn columnBEMERKUNG;
        private DataColumn columnTAUSCHERLISTE;

        /// <summary>
        /// Name der Tabelle
        /// </summary>
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }
        /// <summary>
        /// Kept apart from TableName and starts as an empty string, so Name is never null until a
        /// caller sets it to null.
        /// </summary>
        private string name = "";

        /// <summary>
        /// Zeitpunkt der letzten Änderung
        /// Falls <code>null</code> wurde noch nicht gespeichert
        /// </summary>
        internal DateTime? LastModified { get; set; }

        /// <summary>
        /// Kundenkennung
        /// </summary>
        internal String CustomerID { get; set; }

        /// <summary>
        /// DatenbankKennung aus Kundenkennung und, falls gespeichert, dem Datum der letzten Änderung.
        /// </summary>
        public String DatenbankKennung
        {
            get
            {
                // Built only from CustomerID and LastModified: a null or empty CustomerID is
                // returned as it is, even when LastModified is set.
                string datenbankKennung = this.CustomerID;
                if (!String.IsNullOrEmpty(datenbankKennung))
                {
                    if (this.LastModified.HasValue)
                    {
                        // The date is appended in invariant culture as six digits (two each for
                        // year, month, day), so "K1" with a stored modification time gives "K1 "
                        // followed by those digits.
                        datenbankKennung = datenbankKennung + " " + this.LastModified.Value.ToString("yyMMdd", System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
                return datenbankKennung;
            }
        }

        /// <summary>
        /// Initiates a new instance of the KundentypenDataTable class.
        /// </summary>
        public KundentypenDataTable()
        {
            // BeginInit and EndInit wrap the column creation so the table is only complete once
            // all eight columns exist.
            this.TableName = "Kundentypen";
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }

        /// <summary>
        /// Copies table-level settings only: no columns or rows are created and InitClass is not
        /// run, so the column fields stay null until InitVars is called. The source table must
        /// belong to a DataSet because its DataSet's settings are read for comparison.
        /// </summary>
        internal KundentypenDataTable(DataTable table)
        {
            this.TableName = table.TableName;
            // CaseSensitive, Locale and Namespace are taken over only where the source table
            // differs from its DataSet; otherwise this table keeps its own defaults.
            if (table.CaseSensitive != table.DataSet.CaseSensitive)
            {
                this.CaseSensitive = table.CaseSensitive;
            }

            if (table.Locale.ToString() != table.DataSet.Locale.ToString())
            {
                this.Locale = table.Locale;
            }

            if (table.Namespace != table.DataSet.Namespace)
            {
                this.Namespace = table.Namespace;
            }

            this.Prefix = table.Prefix;
            this.MinimumCapacity = table.MinimumCapacity;
        }

        /// <summary>
        /// The base constructor restores the columns from the serialized data, so only the cached
        /// column fields need binding by name.
        /// </summary>
        protected KundentypenDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            this.InitVars();
        }

        public DataColumn POSNOColumn
        {
            get { return this.columnPOSNO; }
        }

        public DataColumn KUNDTYPColumn
        {
            get { return this.columnKUNDTYP; }
        }

        public DataColumn BREITEColumn
        {
            get { return this.columnBREITE; }
        }

        public DataColumn HOEHEColumn
        {
            get { return this.columnHOEHE; }
        }

        public DataColumn ABZ_HOEHEColumn
        {
            get { return this.columnABZ_HOEHE; }
        }

        public DataColumn ABZ_BREITEColumn
        {
            get { return this.columnABZ_BREITE; }
        }

        public DataColumn BEMERKUNGColumn
        {
            get { return this.columnBEMERKUNG; }
        }

        public DataColumn TAUSCHERLISTEColumn
        {
            get { return this.columnTAUSCHERLISTE; }
        }

        public int Count
        {
            get { return this.Rows.Count; }
        }

        /// <summary>
        /// The cast holds because NewRowFromBuilder creates every row of this table as a
        /// KundentypenRow.
        /// </summary>
        public KundentypenRow this[int index]
        {
            get { return ((KundentypenRow)(this.Rows[index])); }
        }

        /// <summary>
        /// These four events are raised from the OnRow overrides below, each after the base handler
        /// has run and only while someone is subscribed.
        /// </summary>
        public event KundentypenRow.KundentypenRowChangeEventHandler KundentypenRowChanging;

        public event KundentypenRow.KundentypenRowChangeEventHandler KundentypenRowChanged;

        public event KundentypenRow.KundentypenRowChangeEventHandler KundentypenRowDeleting;

        public event KundentypenRow.KundentypenRowChangeEventHandler KundentypenRowDeleted;

        /// <summary>
        /// Enumerates the Rows collection, so a foreach over the table yields its KundentypenRow
        /// objects.
        /// </summary>
        public virtual System.Collections.IEnumerator GetEnumerator()
        {
            return this.Rows.GetEnumerator();
        }

        public override DataTable Clone()
        {
            // base.Clone creates the copy through CreateInstance, so the cast to
            // KundentypenDataTable holds; InitVars then points the column fields at the clone's
            // own columns instead of leaving them null.
            KundentypenDataTable cln = ((KundentypenDataTable)(base.Clone()));
            cln.InitVars();
            return cln;
        }

        protected override DataTable CreateInstance()
        {
            return new KundentypenDataTable();
        }

        /// <summary>
        /// Looks each column up by its name; a column that is absent leaves its field null and the
        /// matching typed accessor unusable.
        /// </summary>
        internal void InitVars()
        {
            this.columnPOSNO = base.Columns["POSNO"];
            this.columnKUNDTYP = base.Columns["KUNDTYP"];
            this.columnBREITE = base.Columns["BREITE"];
            this.columnHOEHE = base.Columns["HOEHE"];
            this.columnABZ_HOEHE = base.Columns["ABZ_HOEHE"];
            this.columnABZ_BREITE = base.Columns["ABZ_BREITE"];
            this.columnBEMERKUNG = base.Columns["BEMERKUNG"];
            this.columnTAUSCHERLISTE = base.Columns["TAUSCHERLISTE"];
        }

        /// <summary>
        /// Defines the eight columns in a fixed order; TAUSCHERLISTE is typed as Object so it can
        /// hold a List of TauscherWrapper objects.
        /// </summary>
        private void InitClass()
        {
            this.columnPOSNO = new DataColumn("POSNO", typeof(System.String), null, System.Data.MappingType.Element);
            base.Columns.Add(this.columnPOSNO);
            this.columnKUNDTYP = new DataColumn("KUNDTYP", typeof(System.String), null, System.Data.MappingType.Element);
            base.Columns.Add(this.columnKUNDTYP);
            this.columnBREITE = new DataColumn("BREITE", typeof(System.Double), null, System.Data.MappingType.Element);
            base.Columns.Add(this.columnBREITE);
            this.columnHOEHE = new DataColumn("HOEHE", typeof(System.Double), null, System.Data.MappingType.Element);
            base.Columns.Add(this.columnHOEHE);
            this.columnABZ_HOEHE = new DataColumn("ABZ_HOEHE", typeof(System.Double), null, System.Data.MappingType.Element);
            base.Columns.Add(this.columnABZ_HOEHE);
            this.columnABZ_BREITE = new DataColumn("ABZ_BREITE", typeof(System.Double), null, System.Data.MappingType.Element);
            base.Columns.Add(this.columnABZ_BREITE);
            this.columnBEMERKUNG = new DataColumn("BEMERKUNG", typeof(System.String), null, System.Data.MappingType.Element);
            base.Columns.Add(this.columnBEMERKUNG);
            this.columnTAUSCHERLISTE = new DataColumn("TAUSCHERLISTE", typeof(System.Object), null, System.Data.MappingType.Element);
            base.Columns.Add(this.columnTAUSCHERLISTE);

            // Only the three string columns get a length limit of 255 characters; assigning a
            // longer string to them fails.
            this.columnPOSNO.MaxLength = 255;
            this.columnKUNDTYP.MaxLength = 255;
            this.columnBEMERKUNG.MaxLength = 255;
        }

        public KundentypenRow NewKundentypenRow()
        {
            // NewRow goes through NewRowFromBuilder, so the cast always yields a KundentypenRow;
            // the row is not yet part of the table until it is added to Rows.
            return ((KundentypenRow)(this.NewRow()));
        }

        protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
        {
            return new KundentypenRow(builder);
        }

        protected override System.Type GetRowType()
        {
            return typeof(KundentypenRow);
        }

        /// <summary>
        /// Base handling runs first; then the typed event gets the same row cast to KundentypenRow
        /// together with the original action. The three overrides below follow the same order.
        /// </summary>
        protected override void OnRowChanged(DataRowChangeEventArgs e)
        {
            base.OnRowChanged(e);
            if ((this.KundentypenRowChanged != null))
            {
                this.KundentypenRowChanged(this, new KundentypenRowChangeEvent(((KundentypenRow)(e.Row)), e.Action));
            }
        }

        protected override void OnRowChanging(DataRowChangeEventArgs e)
        {
            base.OnRowChanging(e);
            if ((this.KundentypenRowChanging != null))
            {
                this.KundentypenRowChanging(this, new KundentypenRowChangeEvent(((KundentypenRow)(e.Row)), e.Action));
            }
        }

        protected override void OnRowDeleted(DataRowChangeEventArgs e)
        {
            base.OnRowDeleted(e);
            if ((this.KundentypenRowDeleted != null))
            {
                this.KundentypenRowDeleted(this, new KundentypenRowChangeEvent(((KundentypenRow)(e.Row)), e.Action));
            }
        }

        protected override void OnRowDeleting(DataRowChangeEventArgs e)
        {
            base.OnRowDeleting(e);
            if ((this.KundentypenRowDeleting != null))
            {
                this.KundentypenRowDeleting(this, new KundentypenRowChangeEvent(((KundentypenRow)(e.Row)), e.Action));
            }
        }

        /// <summary>
        /// Rows.Remove takes the row out of the collection at once instead of marking it deleted.
        /// </summary>
        public void RemoveKundentypenRow(KundentypenRow row)
        {
            this.Rows.Remove(row);
        }

        /// <summary>
        /// Returns a new table filled from the file at zielpfad. If anything fails and the file
        /// exists, the exception is rethrown unchanged; if the file does not exist, an empty table
        /// is returned and any rows read so far are discarded.
        /// </summary>
        public static KundentypenDataTable Deserialize(string zielpfad)
        {
            KundentypenDataTable dataTable = new KundentypenDataTable();
            XmlDocument xDoc = new XmlDocument();
            // With no resolver, Load does not fetch external resources referenced by the document.
            xDoc.XmlResolver = null;
            try
            {
                xDoc.Load(zielpfad);

                // GetAttribute returns an empty string for a missing attribute, so a file without
                // it leaves LastModified null and the table counts as never saved.
                string lastModified = xDoc.DocumentElement.GetAttribute("lastModified");
                if (!String.IsNullOrEmpty(lastModified))
                {
                    // The attribute holds Base64 of UTF-8 text written by Serialize in invariant
                    // culture, so it is decoded first and parsed with the same culture.
                    lastModified = GetDecryptedString(lastModified);
                    dataTable.LastModified = Convert.ToDateTime(lastModified, CultureInfo.InvariantCulture);
                }
                string customerId = xDoc.DocumentElement.GetAttribute("customerID");
                if (!String.IsNullOrEmpty(customerId))
                {
                    dataTable.CustomerID = GetDecryptedString(customerId);
                }

                // Every child node of the root is cast to XmlElement; each one becomes one table
                // row through ErzeugeKundenTypTableRow.
                foreach (XmlElement typeElement in xDoc.DocumentElement.ChildNodes)
                {
                    ErzeugeKundenTypTableRow(typeElement, dataTable);
                }
            }
            catch (Exception)
            {
                if (File.Exists(zielpfad))
                {
                    throw;
                }
                return new KundentypenDataTable();
            }
            return dataTable;
        }

        /// <summary>
        /// Writes the table to zielpfad as XML and, as a side effect, stamps the table:
        /// LastModified becomes the current time and CustomerID the file name without extension, so
        /// saving to "K1.xml" sets CustomerID to "K1" and changes DatenbankKennung.
        /// </summary>
        public static void Serialize(KundentypenDataTable obj, string zielpfad)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                XmlElement rootElement = doc.CreateElement("DeviceTypes");
                doc.AppendChild(rootElement);

                obj.LastModified = DateTime.Now;
                obj.CustomerID = Path.GetFileNameWithoutExtension(zielpfad);

                // LastModified was set on the line above, so Value cannot fail here; both
                // attributes go through GetEncrytedString.
                rootElement.SetAttribute("lastModified", GetEncrytedString(obj.LastModified.Value.ToString(CultureInfo.InvariantCulture)));
                rootElement.SetAttribute("customerID", GetEncrytedString(obj.CustomerID));

                // POSNO is not part of the XML form, so it is lost on a save and load round trip.
                foreach (KundentypenRow row in obj.Rows)
                {
                    ErzeugeKundenTypRowElement(rootElement, row);
                }

                // The target directory is created when missing, so saving to a new folder works
                // without a separate setup step.
                string zielverzeichnis = Path.GetDirectoryName(zielpfad);
                if (!Directory.Exists(zielverzeichnis))
                {
                    Directory.CreateDirectory(zielverzeichnis);
                }
                doc.Save(zielpfad);
            }
            catch (Exception ex)
            {
                // Es ist ein Fehler aufgetreten.
                ex.Data["File"] = zielpfad;
                // The target path is attached to the exception's Data under "File" and the same
                // exception is rethrown, keeping its stack trace.
                throw;
            }
        }

        /// <summary>
        /// Turns the text into its UTF-8 bytes and then into Base64; null or empty input gives
        /// null.
        /// </summary>
        private static String GetEncrytedString(String text)
        {
            if (String.IsNullOrEmpty(text))
            {
                return null;
            }
            byte[] textBytes = System.Text.Encoding.UTF8.GetBytes(text);
            return Convert.ToBase64String(textBytes);
        }

        /// <summary>
        /// Reverses GetEncrytedString; null or empty gives null, and text that is not valid Base64
        /// throws a FormatException that reaches the catch in Deserialize.
        /// </summary>
        private static String GetDecryptedString(String text)
        {
            if (String.IsNullOrEmpty(text))
            {
                return null;
            }
            byte[] textBytes = Convert.FromBase64String(text);
            return System.Text.Encoding.UTF8.GetString(textBytes);
        }

        /// <summary>
        /// Writes one "DeviceType" element per row with English element names mapped to the
        /// columns. The "Dimensionings" container is written only when the row has a list with at
        /// least one entry.
        /// </summary>
        private static void ErzeugeKundenTypRowElement(XmlElement rootElement, KundentypenRow row)
        {
            XmlElement typeElement = UIUtilities.CreateChildElement(rootElement, "DeviceType");
            SetRowValue(typeElement, "DeviceTypeName", row, "KUNDTYP");
            SetRowValue(typeElement, "Width", row, "BREITE");
            SetRowValue(typeElement, "Height", row, "HOEHE");
            SetRowValue(typeElement, "WidthReduction", row, "ABZ_BREITE");
            SetRowValue(typeElement, "HeightReduction", row, "ABZ_HOEHE");
            SetRowValue(typeElement, "Comment", row, "BEMERKUNG");
            if (row.HatTAUSCHERLISTE())
            {
                if (row.TAUSCHERLISTE.Count > 0)
                {
                    XmlElement dimensioningElements = UIUtilities.CreateChildElement(typeElement, "Dimensionings");
                    foreach (TauscherWrapper wrapper in row.TAUSCHERLISTE)
                    {
                        XmlElement dimensioningElement = UIUtilities.CreateChildElement(dimensioningElements, "Dimensioning");

                        if (!String.IsNullOrEmpty(wrapper.ProduktTyp))
                        {
                            // The productType attribute is left out when the wrapper's product
                            // type is empty; reading then takes the product type from the restored
                            // object.
                            dimensioningElement.SetAttribute("productType", wrapper.ProduktTyp);
                        }

                        // The full type name written here is the key HoleSerialisierer matches
                        // when the file is read back.
                        dimensioningElement.SetAttribute("dataObjectType", wrapper.Tauscher.GetType().FullName);
                        dimensioningElement.InnerText = HoleTauscherAlsUTF8String(wrapper.Tauscher);
                    }
                }
            }
        }

        /// <summary>
        /// Serialisiert das IProduktdatenobjekt in eine base64 kodierte UTF-8 Zeichenkette
        /// </summary>
        /// <param name="tauscher">Tauscher. Darf nicht null sein.</param>
        /// <returns>Tauscher als base64 kodierte UTF_8 Ztxt</returns>
        private static String HoleTauscherAlsUTF8String(IProduktDatenObjekt tauscher)
        {
            // Looks up the serializer by the object's full type name, the same key stored in
            // dataObjectType; the serialized bytes are returned as Base64 text.
            IProduktDatenObjektSerialisierer serialisierer = HoleSerialisierer(tauscher.GetType().FullName);
            // Serialisierung
            try
            {
                using (MemoryStream memoryStreamNew = new MemoryStream())
                {
                    serialisierer.Serialize(memoryStreamNew, tauscher);
                    byte[] dump = memoryStreamNew.ToArray();
                    return System.Convert.ToBase64String(dump);
                }
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Liest ein Tauscherobjekt aus einem UTF-8 TextStream aus
        /// </summary>
        /// <param name="datenObjektTyp">Vollständiger Name des Datenobjekttyps</param>
        /// <param name="daten">base64 kodierte Daten</param>
        /// <returns>Tauscher oder null</returns>
        private static IProduktDatenObjekt HoleTauscherAusUTF8String(String datenObjektTyp, String daten)
        {
            // A type name that no product description knows gives null, and the caller then leaves
            // that exchanger out of the row.
            IProduktDatenObjektSerialisierer serialisierer = HoleSerialisierer(datenObjektTyp);

            if (serialisierer == null)
            {
                return null;
            }

            // Deserialisierung
            try
            {
                // Any failure in Base64 decoding or in the serializer returns null, so one
                // unreadable exchanger is dropped without stopping the load of the rest of the
                // file.
                byte[] dump = Convert.FromBase64String(daten);
                using (MemoryStream stream = new MemoryStream(dump))
                {
                    IProduktDatenObjekt deviceOld = serialisierer.Deserialize(stream);
                    return deviceOld;
                }
            }
            catch (System.Exception)
            {
                // Wenn Fehler im Tauscher dann nicht laden
                return null;
            }
        }

        /// <summary>
        /// Holt den Serialisierer für den angegebenen Tauschertyp.
        /// Dabei wird nur der Klassenname ohne Assemblyname verwendet.
        /// </summary>
        /// <param name="datenObjektTyp">Vollständiger Name des Datenobjekttyps</param>
        /// <returns>Serialisierer</returns>
        private static IProduktDatenObjektSerialisierer HoleSerialisierer(String datenObjektTyp)
        {
            // Goes through the product descriptions in order and takes the first match; for each
            // description the exact full name is checked before compatibility, so an earlier
            // compatible description wins over a later exact one. With no match the result is
            // null.
            foreach (IProduktbeschreibung produktBeschreibung in AllgemeineParameter.Produktbeschreibungen)
            {
                if (produktBeschreibung.DatenObjektTyp.FullName == datenObjektTyp)
                {
                    return produktBeschreibung.Serialisierer;
                }
                else if (Utilities.IstKompatiblesDatenObjektTypUnterstützt(produktBeschreibung, datenObjektTyp))
                {
                    // Umbenennung innerhalb der Versionen
                    return produktBeschreibung.Serialisierer;
                }
            }
            return null;
        }


        /// <summary>
        /// Writes the column value as the text of a new child element; a DBNull column keeps the
        /// text null, which the reader treats as DBNull. Numbers use invariant culture, so 1.5 is
        /// written as "1.5" on any system locale.
        /// </summary>
        private static XmlElement SetRowValue(XmlElement rowElement, string elementName, KundentypenRow row, string columnName)
        {
            String outerXml = null;
            if (!row.IsNull(columnName))
            {
                outerXml = Convert.ToString(row[columnName], CultureInfo.InvariantCulture);
            }
            XmlElement querschnittLeitungElement = UIUtilities.CreateChildElement(rowElement, elementName);
            querschnittLeitungElement.InnerText = outerXml;

            return querschnittLeitungElement;
        }

        /// <summary>
        /// Builds one row from a "DeviceType" element: the six plain columns first, then the
        /// exchanger list, and adds the row to the table last.
        /// </summary>
        private static void ErzeugeKundenTypTableRow(XmlElement deviceTypeElement, KundentypenDataTable dataTable)
        {
            KundentypenRow row = dataTable.NewKundentypenRow();
            SetTableRowValue(row, deviceTypeElement, "DeviceTypeName", "KUNDTYP");
            SetTableRowValue(row, deviceTypeElement, "Width", "BREITE");
            SetTableRowValue(row, deviceTypeElement, "Height", "HOEHE");
            SetTableRowValue(row, deviceTypeElement, "WidthReduction", "ABZ_BREITE");
            SetTableRowValue(row, deviceTypeElement, "HeightReduction", "ABZ_HOEHE");
            SetTableRowValue(row, deviceTypeElement, "Comment", "BEMERKUNG");
            List<XmlElement> dimensionings = new List<XmlElement>();
            // Newer files hold a "Dimensionings" container; older files have a single
            // "Dimensioning" element directly under the device type, which is read as a list of
            // one.
            XmlElement dimensioningsElement = deviceTypeElement.SelectSingleNode("Dimensionings") as XmlElement;
            if (dimensioningsElement != null)
            {
                foreach (XmlElement dimensioningElement in dimensioningsElement.ChildNodes)
                {
                    dimensionings.Add(dimensioningElement);
                }
            }
            else
            {
                // Abwärtskompatibel wegen Versionswechsel
                XmlElement dimensioningElementUpgrading = deviceTypeElement.SelectSingleNode("Dimensioning") as XmlElement;
                if (dimensioningElementUpgrading != null)
                {
                    dimensionings.Add(dimensioningElementUpgrading);
                }
            }

            // The TAUSCHERLISTE column is set only when at least one dimensioning element exists;
            // otherwise it stays DBNull and HatTAUSCHERLISTE returns false.
            if (dimensionings.Count > 0)
            {
                List<TauscherWrapper> tauscherListe = new List<TauscherWrapper>();
                // The list is stored in the row before it is filled, and the row keeps this same
                // list, so the Adds below appear in the row; if every entry is dropped, the row
                // holds an empty list.
                row.TAUSCHERLISTE = tauscherListe;
                foreach (XmlElement dimensioningElement in dimensionings)
                {
                    // Die Unterklasseninformation ermitteln, wenn gesetzt
                    String typeName = dimensioningElement.GetAttribute("dataObjectType");
                    // Wenn der Typname nicht angegeben wurde, dann ist der Tauschertyp unter der Produkt-Beschreibung angegeben.
                    String productType = dimensioningElement.GetAttribute("productType");

                    // Die serialisierten Tauscher holen
                    String tauscherAlsString = dimensioningElement.InnerText;

                    // An entry with empty text is skipped.
                    if (!String.IsNullOrEmpty(tauscherAlsString))
                    {
                        IProduktDatenObjekt tauscher;
                        // A missing dataObjectType marks the older storage format, read by
                        // UIUtilities.GetObjectFromUTF8String; otherwise the serializer for the
                        // named type is used.
                        if (String.IsNullOrEmpty(typeName))
                        {
                            // Alte Serialisierung
                            tauscher = (IProduktDatenObjekt)UIUtilities.GetObjectFromUTF8String(tauscherAlsString);
                        }
                        else
                        {
                            // Neue Serialisierung
                            tauscher = HoleTauscherAusUTF8String(typeName, tauscherAlsString);
                        }

                        if (tauscher != null)
                        {
                            // Abwärtskompatibilität für Versionswechsel in der Produktstruktur:
                            // Wenn kein productType-Attribut gesetzt ist, den Produkttyp
                            // aus dem gelesenen DatenObjekt übernehmen.
                            if (String.IsNullOrEmpty(productType))
                            {
                                // TauscherWrapper rejects a null product type, so the value taken
                                // from the object must not be null, or the ArgumentNullException
                                // reaches Deserialize.
                                productType = tauscher.ProduktTyp;
                            }
                            tauscherListe.Add(new TauscherWrapper(tauscher, productType));
                        }
                    }
                }
            }
            // The row is added only after all its columns are set, so the RowChanging and
            // RowChanged events see the complete data.
            dataTable.Rows.Add(row);
        }

        /// <summary>
        /// A missing element or empty text gives DBNull; other text is converted to the column's
        /// data type in invariant culture, so "1.5" becomes the double 1.5, while text that cannot
        /// be converted throws. The returned text is not used by the caller.
        /// </summary>
        private static String SetTableRowValue(KundentypenRow row, XmlElement deviceTypeElement, string elementName, string columnName)
        {
            String value = null;
            XmlElement element = deviceTypeElement.SelectSingleNode(elementName) as XmlElement;
            if (element != null)
            {
                value = element.InnerText;
            }
            if (String.IsNullOrEmpty(value))
            {
                row[columnName] = System.Convert.DBNull;
            }
            else
            {
                object val = System.Convert.ChangeType(value, row.Table.Columns[columnName].DataType, CultureInfo.InvariantCulture);
                row[columnName] = val;
            }

            return value;
        }
    }

    /// <summary>
    /// Row definition
    /// </summary>
    public class KundentypenRow : DataRow
    {
        /// <summary>
        /// The owning table, cast once in the constructor, gives every accessor its column
        /// references.
        /// </summary>
        private KundentypenDataTable tableKundentypen;

        internal KundentypenRow(DataRowBuilder rb)
            : base(rb)
        {
            this.tableKundentypen = ((KundentypenDataTable)(this.Table));
        }

        /// <summary>
        /// A DBNull value fails the string cast and is reported as a StrongTypingException; check
        /// IsPOSNONull first. KUNDTYP below returns null instead.
        /// </summary>
        public string POSNO
        {
            get
            {
                try
                {
                    return ((string)(this[this.tableKundentypen.POSNOColumn]));
                }
                catch (InvalidCastException e)
                {
                    throw new StrongTypingException("The value for column \'POSNO\' in table \'Kundentypen\' is DBNull.", e);
                }
            }
            set { this[this.tableKundentypen.POSNOColumn] = value; }
        }

        public string KUNDTYP
        {
            get
            {
                try
                {
                    // DBNull is turned into null here, so this getter only throws when the stored
                    // value is not a string.
                    if (((this[this.tableKundentypen.KUNDTYPColumn] is DBNull)))
                        return null;
                    else
                        return ((string)(this[this.tableKundentypen.KUNDTYPColumn]));
                }
                catch (InvalidCastException e)
                {
                    throw new StrongTypingException("The value for column \'KUNDTYP\' in table \'Kundentypen\' is DBNull.", e);
                }
            }
            set { this[this.tableKundentypen.KUNDTYPColumn] = value; }
        }

        /// <summary>
        /// A DBNull width reads as 0, so a stored 0 and a missing value look the same; IsBREITENull
        /// tells them apart. HOEHE, ABZ_HOEHE and ABZ_BREITE below work the same way.
        /// </summary>
        public double BREITE
        {
            get
            {
                try
                {
                    if (this.IsBREITENull())
                    {
                        return 0;
                    }
                    else
                    {
                        return ((double)(this[this.tableKundentypen.BREITEColumn]));
                    }
                }
                catch (InvalidCastException e)
                {
                    throw new StrongTypingException("The value for column \'BREITE\' in table \'Kundentypen\' is DBNull.", e);
                }
            }
            set { this[this.tableKundentypen.BREITEColumn] = value; }
        }

        /// <summary>
        /// DBNull reads as 0, as with BREITE; use IsHOEHENull to tell a missing height from a
        /// stored 0.
        /// </summary>
        public double HOEHE
        {
            get
            {
                try
                {
                    if (this.IsHOEHENull())
                    {
                        return 0;
                    }
                    else
                    {
                        return ((double)(this[this.tableKundentypen.HOEHEColumn]));
                    }
                }
                catch (InvalidCastException e)
                {
                    throw new StrongTypingException("The value for column \'HOEHE\' in table \'Kundentypen\' is DBNull.", e);
                }
            }
            set { this[this.tableKundentypen.HOEHEColumn] = value; }
        }

        /// <summary>
        /// DBNull reads as 0; use IsABZ_HOEHENull to tell a missing height reduction from a stored
        /// 0.
        /// </summary>
        public double ABZ_HOEHE
        {
            get
            {
                try
                {
                    if (this.IsABZ_HOEHENull())
                    {
                        return 0;
                    }
                    else
                    {
                        return ((double)(this[this.tableKundentypen.ABZ_HOEHEColumn]));
                    }
                }
                catch (InvalidCastException e)
                {
                    throw new StrongTypingException("The value for column \'ABZ_HOEHE\' in table \'Kundentypen\' is DBNull.", e);
                }
            }
            set { this[this.tableKundentypen.ABZ_HOEHEColumn] = value; }
        }

        /// <summary>
        /// DBNull reads as 0; use IsABZ_BREITENull to tell a missing width reduction from a stored
        /// 0.
        /// </summary>
        public double ABZ_BREITE
        {
            get
            {
                try
                {
                    if (this.IsABZ_BREITENull())
                    {
                        return 0;
                    }
                    else
                    {
                        return ((double)(this[this.tableKundentypen.ABZ_BREITEColumn]));
                    }
                }
                catch (InvalidCastException e)
                {
                    throw new StrongTypingException("The value for column \'ABZ_BREITE\' in table \'Kundentypen\' is DBNull.", e);
                }
            }
            set { this[this.tableKundentypen.ABZ_BREITEColumn] = value; }
        }

        /// <summary>
        /// Unlike KUNDTYP, a DBNull comment throws a StrongTypingException; check IsBEMERKUNGNull
        /// first.
        /// </summary>
        public string BEMERKUNG
        {
            get
            {
                try
                {
                    return ((string)(this[this.tableKundentypen.BEMERKUNGColumn]));
                }
                catch (InvalidCastException e)
                {
                    throw new StrongTypingException("The value for column \'BEMERKUNG\' in table \'Kundentypen\' is DBNull.", e);
                }
            }
            set { this[this.tableKundentypen.BEMERKUNGColumn] = value; }
        }

        /// <summary>
        /// A DBNull column throws a StrongTypingException here, which is why the serializer checks
        /// HatTAUSCHERLISTE before reading it.
        /// </summary>
        internal List<TauscherWrapper> TAUSCHERLISTE
        {
            get
            {
                try
                {
                    return ((List<TauscherWrapper>)(this[this.tableKundentypen.TAUSCHERLISTEColumn]));
                }
                catch (InvalidCastException e)
                {
                    throw new StrongTypingException("The value for column \'TAUSCHERLISTE\' in table \'Kundentypen\' is DBNull.", e);
                }
            }
            set { this[this.tableKundentypen.TAUSCHERLISTEColumn] = value; }
        }

        public Boolean HatTAUSCHERLISTE()
        {
            // The DBNull test runs first, so the getter is only reached when a value is stored and
            // cannot throw on a missing list.
            return !IsTAUSCHERLISTENull() && TAUSCHERLISTE != null;
        }

        public Boolean IsTAUSCHERLISTENull()
        {
            return this.IsNull(this.tableKundentypen.TAUSCHERLISTEColumn);
        }

        public void SetTAUSCHERLISTENull()
        {
            // Resetting to DBNull makes HatTAUSCHERLISTE false, and the row is then written
            // without a "Dimensionings" element.
            this[this.tableKundentypen.TAUSCHERLISTEColumn] = System.Convert.DBNull;
        }

        public bool IsPOSNONull()
        {
            return this.IsNull(this.tableKundentypen.POSNOColumn);
        }
        public void SetPOSNONull()
        {
            this[this.tableKundentypen.POSNOColumn] = System.Convert.DBNull;
        }

        public bool IsKUNDTYPNull()
        {
            return this.IsNull(this.tableKundentypen.KUNDTYPColumn);
        }
        public void SetKUNDTYPNull()
        {
            this[this.tableKundentypen.KUNDTYPColumn] = System.Convert.DBNull;
        }

        public bool IsBREITENull()
        {
            return this.IsNull(this.tableKundentypen.BREITEColumn);
        }
        public void SetBREITENull()
        {
            this[this.tableKundentypen.BREITEColumn] = System.Convert.DBNull;
        }

        public bool IsHOEHENull()
        {
            return this.IsNull(this.tableKundentypen.HOEHEColumn);
        }
        public void SetHOEHENull()
        {
            this[this.tableKundentypen.HOEHEColumn] = System.Convert.DBNull;
        }

        public bool IsABZ_HOEHENull()
        {
            return this.IsNull(this.tableKundentypen.ABZ_HOEHEColumn);
        }
        public void SetABZ_HOEHENull()
        {
            this[this.tableKundentypen.ABZ_HOEHEColumn] = System.Convert.DBNull;
        }

        public bool IsABZ_BREITENull()
        {
            return this.IsNull(this.tableKundentypen.ABZ_BREITEColumn);
        }
        public void SetABZ_BREITENull()
        {
            this[this.tableKundentypen.ABZ_BREITEColumn] = System.Convert.DBNull;
        }

        public bool IsBEMERKUNGNull()
        {
            return this.IsNull(this.tableKundentypen.BEMERKUNGColumn);
        }
        public void SetBEMERKUNGNull()
        {
            this[this.tableKundentypen.BEMERKUNGColumn] = System.Convert.DBNull;
        }

        /// <summary>
        /// Handler type for the four typed row events of KundentypenDataTable.
        /// </summary>
        public delegate void KundentypenRowChangeEventHandler(object sender, KundentypenRowChangeEvent e);
    }

    /// <summary>
    /// Row event argument class
    /// </summary>
    public class KundentypenRowChangeEvent : EventArgs
    {
        /// <summary>
        /// Row and action are fixed at construction and exposed read-only.
        /// </summary>
        private KundentypenRow eventRow;

        private DataRowAction eventAction;

        public KundentypenRowChangeEvent(KundentypenRow row, DataRowAction action)
        {
            this.eventRow = row;
            this.eventAction = action;
        }

        public KundentypenRow Row
        {
            get { return this.eventRow; }
        }

        public DataRowAction Action
        {
            get { return this.eventAction; }
        }
    }

    /// <summary>
    /// The grouping checks below compare enum values directly; a value added to an enum belongs to
    /// no group until it is added to the matching check.
    /// </summary>
    internal static class PlattentauscherTypen
    {
        /// <summary>
        /// Baureihen des Plattentauschers
        /// </summary>
        public enum Baureihe
        {
            /// <summary>
            /// Here undef is 0, so the default value of the enum is undef; Dichtstoff,
            /// Plattenanordnung and SoftcoolBauform use -1 for undef instead.
            /// </summary>
            undef = 0,
            CA = 1,
            AN = 2
        }

        /// <summary>
        /// Material des Blocks
        /// </summary>
        public enum Blockmaterial
        {
            undef = 0,
            Aluminium = 1,
            AluminiumEpoxy = 2,
            Edelstahl = 3,
            PP = 4,
            PVC = 5,
            PolymerAlu = 6,
            PolymerAluminiumEpoxy = 7,
            PolymerEdelstahl = 8,
            AluminiumHydrophil = 9,
            PolymerPP = 10,
            PPPET = 11
        }

        /// <summary>
        /// Dichtstoff des Blocks
        /// </summary>
        public enum Dichtstoff
        {
            /// <summary>
            /// undef is -1 because 0 is PUDichtstoff, so default(Dichtstoff) is PUDichtstoff and
            /// not undef.
            /// </summary>
            undef = -1,
            PUDichtstoff = 0,
            SilikonDichtstoff = 1,
            KeramikDichtstoff = 2,
            LoesungsmittelhaltigerDichtstoff = 3
        }

        /// <summary>
        /// Material des Gehäuses
        /// </summary>
        public enum Gehäusematerial
        {
            undef = 0,
            StahlVerzinkt = 1,
            StahlLackiert = 2,
            Edelstahl4301 = 3,
            Edelstahl4404 = 4,
            Aluminium = 5,
            PP = 6,
            PVC = 7,
            AluRALbeschichtet = 8
        }

        /// <summary>
        /// Gehäusetypen
        /// </summary>
        public enum Gehäusetyp
        {
            undef = 0,
            Einbautyp = 1,
            Anflanschtyp = 2
        }

        /// <summary>
        /// Konstruktionstyp. Wird verwendet, um bestimmte Parameter im Fenster zu verstecken
        /// </summary>
        public enum KonstruktionsTyp
        {
            undef = 0,
            CA = 1,
            AN = 2,
            SCPHE = 3,
            SCCooling = 4,
            RekPlus = 5,
            CR = 6,
            CV = 7,
            CK = 8
        }

        /// <summary>
        /// Plattenanordnungen
        /// </summary>
        public enum Plattenanordnung
        {
            /// <summary>
            /// undef is -1 because 0 is Stehend, so a default value means upright plates.
            /// </summary>
            undef = -1,
            Stehend = 0,
            Liegend = 1
        }

        /// <summary>
        /// mögliche Unterklassen des Plattentauschers
        /// </summary>
        public enum PlattentauscherUnterTyp
        {
            /// <summary>
            /// No undef member: Standard is 0 and therefore the default value.
            /// </summary>
            Standard,
            Vapobloc,
            SoftcoolWRG,
            SoftcoolKühlBetrieb,
            SoftcoolDatacenterWRG,
            SoftcoolDatacenterKühlBetrieb
        }

        /// <summary>
        /// Baugröße für SoftCool Produkt
        /// </summary>
        public enum SoftcoolBauform
        {
            /// <summary>
            /// undef is -1, so default(SoftcoolBauform) is BauformA.
            /// </summary>
            undef = -1,
            BauformA = 0,
            BauformB = 1
        }

        /// <summary>
        /// Prüft, ob das Material des Blocks Aluminium (Metall) ist
        /// </summary>
        /// <param name="material">Materialart</param>
        /// <returns>true, falls Aluminium, sonst false</returns>
        public static Boolean IstAluminiumBlock(Blockmaterial material)
        {
            // True for three of the eleven block materials; the polymer variants are counted by
            // IstVapoblocBlock instead.
            return material == Blockmaterial.Aluminium ||
                   material == Blockmaterial.AluminiumEpoxy ||
                   material == Blockmaterial.AluminiumHydrophil;
        }

        /// <summary>
        /// Prüft, ob das Material des Blocks Kunststoff ist
        /// </summary>
        /// <param name="material">Materialart</param>
        /// <returns>true, falls Kunststoff, sonst false</returns>
        public static Boolean IstKunststoffBlock(Blockmaterial material)
        {
            // Only PP and PVC count; PolymerPP and PPPET fall in none of the three material
            // groups.
            return material == Blockmaterial.PP ||
                   material == Blockmaterial.PVC;
        }

        /// <summary>
        /// Prüft, ob das Material des Blocks Vapoblocmaterial ist
        /// </summary>
        /// <param name="material">Materialart</param>
        /// <returns>true, falls Vapoblocmaterial, sonst false</returns>
        public static Boolean IstVapoblocBlock(Blockmaterial material)
        {
            return material == Blockmaterial.PolymerAlu ||
                   material == Blockmaterial.PolymerAluminiumEpoxy ||
                   material == Blockmaterial.PolymerEdelstahl;
        }

        /// <summary>
        /// Prüft, ob der PlattentauscherUnterTyp ein Softcool Produkt ist, d.h. Typ für WRG oder KühlBterieb.
        /// </summary>
        /// <param name="unterTyp">unterTyp</param>
        /// <returns>true, falls Softcool Produkt, sonst false</returns>
        public static Boolean IstSoftcoolProdukt(PlattentauscherUnterTyp unterTyp)
        {
            // Covers four of the six subtypes: the two plain Softcool subtypes plus the two data
            // center subtypes through IstDatacenterSoftcoolProdukt.
            return unterTyp == PlattentauscherUnterTyp.SoftcoolWRG ||
                unterTyp == PlattentauscherUnterTyp.SoftcoolKühlBetrieb ||
                IstDatacenterSoftcoolProdukt(unterTyp);
        }

        /// <summary>
        /// Prüft, ob der PlattentauscherUnterTyp ein Softcool Produkt für Rechenzentren ist. 
        /// d.h. Typ für WRG oder KühlBterieb.
        /// </summary>
        /// <param name="unterTyp">unterTyp</param>
        /// <returns>true, falls Softcool Produkt für Rechenzentren, sonst false</returns>
        public static Boolean IstDatacenterSoftcoolProdukt(PlattentauscherUnterTyp unterTyp)
        {
            return unterTyp == PlattentauscherUnterTyp.SoftcoolDatacenterKühlBetrieb ||
                unterTyp == PlattentauscherUnterTyp.SoftcoolDatacenterWRG;
        }

        /// <summary>
        /// Prüft, ob der PlattentauscherUnterTyp ein Softcool Produkt für Kühlbetrieb ist.
        /// </summary>
        /// <param name="unterTyp">unterTyp</param>
        /// <returns>true, falls Softcool Produkt für Kühlbetrieb, sonst false</returns>
        public static Boolean IsSoftcoolKühlBetrieb(PlattentauscherUnterTyp unterTyp)
        {
            // True for the cooling subtype of both the plain and the data center Softcool lines,
            // but for no heat recovery subtype.
            return unterTyp == PlattentauscherUnterTyp.SoftcoolDatacenterKühlBetrieb ||
                unterTyp == PlattentauscherUnterTyp.SoftcoolKühlBetrieb;
        }

        /// <summary>
        /// Prüft, ob der Gehäusetyp Anflanschtyp ist
        /// </summary>
        /// <param name="gehäusetyp">Gehäusetyp</param>
        /// <returns>true, falls Anflanschtyp, sonst false</returns>
        public static Boolean IstNTyp(Gehäusetyp gehäusetyp)
        {
            // True only for Anflanschtyp; undef and Einbautyp give false.
            return gehäusetyp == Gehäusetyp.Anflanschtyp;
        }
    }
}
