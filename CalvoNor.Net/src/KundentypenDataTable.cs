/*
 * Keeps a customer's device types as a typed DataTable and saves it to or loads it from an XML
 * file. Serialize writes a DeviceTypes root with base64-encoded lastModified and customerID
 * attributes and one DeviceType element per row. Each exchanger object becomes base64 text from
 * the serializer registered for its type. Deserialize reverses this through
 * ErzeugeKundenTypTableRow and SetTableRowValue. Column fields are created by InitClass in the
 * public constructor and looked up again by name in InitVars, and every typed row accessor depends
 * on them. Base row notifications are re-raised as typed events.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Text;

namespace CalvoNor.Net
{
    using System;
    using System.Data;
    using System.Runtime.Serialization;
    using System.Xml;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text;

    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [Serializable()]
    public class KundentypenDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable
    {

        /// <summary>
        /// Backs Name only; the name is neither written to nor read from the XML file.
        /// </summary>
        private string name = "";

        private global::System.Data.DataColumn columnPOSNO;

        private global::System.Data.DataColumn columnKUNDTYP;

        private global::System.Data.DataColumn columnBREITE;

        private global::System.Data.DataColumn columnHOEHE;

        private global::System.Data.DataColumn columnABZ_HOEHE;

        private global::System.Data.DataColumn columnABZ_BREITE;

        private global::System.Data.DataColumn columnBEMERKUNG;

        private global::System.Data.DataColumn columnTAUSCHERLISTE;

        private global::System.Data.DataColumn columnGEAENDERTAM;

        /// <summary>
        /// Der Name der Datentabelle.
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// Datum der letzten Modifizierung.
        /// </summary>
        internal DateTime? LastModified { get; set; }

        /// <summary>
        /// Kundenkennung.
        /// </summary>
        internal string CustomerID { get; set; }

        /// <summary>
        /// Kundenkennung ergänzt um das Datum der letzten Änderung.
        /// </summary>
        public string DatenbankKennung
        {
            // The date is appended as two-digit year, month and day only when both an ID and a
            // date exist. Without an ID the result is that null or empty ID, even if a date is
            // set.
            get
            {
                string result = CustomerID;
                if (!string.IsNullOrEmpty(result) && LastModified.HasValue)
                {
                    result += " " + LastModified.Value.ToString("yyMMdd", CultureInfo.InvariantCulture);
                }

                return result;
            }
        }

        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public KundentypenDataTable()
        {
            // InitClass creates the columns inside a BeginInit/EndInit bracket and sets the column
            // fields, so typed accessors work on any table built this way.
            this.TableName = "Kundentypen";
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }

        /// <summary>
        /// Copies table-level settings only. Case sensitivity, locale and namespace are taken only
        /// where they differ from the owning DataSet, so the source table must belong to a DataSet.
        /// No columns are created and InitVars is not called, so the column fields stay null here.
        /// </summary>
        internal KundentypenDataTable(global::System.Data.DataTable table)
        {
            this.TableName = table.TableName;
            if ((table.CaseSensitive != table.DataSet.CaseSensitive))
            {
                this.CaseSensitive = table.CaseSensitive;
            }
            if ((table.Locale.ToString() != table.DataSet.Locale.ToString()))
            {
                this.Locale = table.Locale;
            }
            if ((table.Namespace != table.DataSet.Namespace))
            {
                this.Namespace = table.Namespace;
            }
            this.Prefix = table.Prefix;
            this.MinimumCapacity = table.MinimumCapacity;
        }

        protected KundentypenDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) :
                base(info, context)
        {
            // The columns come back with the serialized data, so only the cached column fields
            // need to be looked up again by name.
            this.InitVars();
        }

        /// <summary>
        /// These are typed counterparts of the base row events, raised from the OnRow overrides
        /// after the base handling has run.
        /// </summary>
        public event KundentypenRow.KundentypenRowChangeEventHandler KundentypenRowChanging;

        public event KundentypenRow.KundentypenRowChangeEventHandler KundentypenRowChanged;

        public event KundentypenRow.KundentypenRowChangeEventHandler KundentypenRowDeleting;

        public event KundentypenRow.KundentypenRowChangeEventHandler KundentypenRowDeleted;

        public global::System.Data.DataColumn POSNOColumn
        {
            get
            {
                return this.columnPOSNO;
            }
        }

        public global::System.Data.DataColumn KUNDTYPColumn
        {
            get
            {
                return this.columnKUNDTYP;
            }
        }

        public global::System.Data.DataColumn BREITEColumn
        {
            get
            {
                return this.columnBREITE;
            }
        }

        public global::System.Data.DataColumn HOEHEColumn
        {
            get
            {
                return this.columnHOEHE;
            }
        }

        public global::System.Data.DataColumn ABZ_HOEHEColumn
        {
            get
            {
                return this.columnABZ_HOEHE;
            }
        }

        public global::System.Data.DataColumn ABZ_BREITEColumn
        {
            get
            {
                return this.columnABZ_BREITE;
            }
        }

        public global::System.Data.DataColumn BEMERKUNGColumn
        {
            get
            {
                return this.columnBEMERKUNG;
            }
        }

        public DataColumn TAUSCHERLISTEColumn
        {
            get
            {
                return this.columnTAUSCHERLISTE;
            }
        }

        public DataColumn GEAENDERTAMColumn
        {
            get
            {
                return this.columnGEAENDERTAM;
            }
        }

        /// <summary>
        /// Anzahl.
        /// </summary>
        public int Count
        {
            get
            {
                return this.Rows.Count;
            }
        }

        /// <summary>
        ///Represents the strongly named DataRow class.
        ///</summary>
        public KundentypenRow this[int index]
        {
            get
            {
                // The cast holds because NewRowFromBuilder makes every row of this table a
                // KundentypenRow.
                return (KundentypenRow)(this.Rows[index]);
            }
        }

        public virtual global::System.Collections.IEnumerator GetEnumerator()
        {
            // Enumerates Rows, so foreach over the table yields KundentypenRow instances typed as
            // object.
            return this.Rows.GetEnumerator();
        }

        public override global::System.Data.DataTable Clone()
        {
            // The clone comes from CreateInstance. InitVars then looks the column fields up by
            // name in the clone, so its typed accessors refer to the clone's own columns.
            KundentypenDataTable cln = ((KundentypenDataTable)(base.Clone()));
            cln.InitVars();
            return cln;
        }

        protected override global::System.Data.DataTable CreateInstance()
        {
            // The base class calls this when it needs a new empty table of this type, for example
            // in Clone.
            return new KundentypenDataTable();
        }

        internal void InitVars()
        {
            // Each column is found by name; a column missing from Columns leaves its field null.
            this.columnPOSNO = base.Columns["POSNO"];
            this.columnKUNDTYP = base.Columns["KUNDTYP"];
            this.columnBREITE = base.Columns["BREITE"];
            this.columnHOEHE = base.Columns["HOEHE"];
            this.columnABZ_HOEHE = base.Columns["ABZ_HOEHE"];
            this.columnABZ_BREITE = base.Columns["ABZ_BREITE"];
            this.columnBEMERKUNG = base.Columns["BEMERKUNG"];
            this.columnTAUSCHERLISTE = base.Columns["TAUSCHERLISTE"];
            this.columnGEAENDERTAM = base.Columns["GEAENDERTAM"];
        }

        private void InitClass()
        {
            // These column names are also used by KundenTypVergleichsdaten, the XML mapping and
            // InitVars, so renaming one here means changing it in all of them.
            this.columnPOSNO = new global::System.Data.DataColumn("POSNO", typeof(string), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnPOSNO);
            this.columnKUNDTYP = new global::System.Data.DataColumn("KUNDTYP", typeof(string), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnKUNDTYP);
            this.columnBREITE = new global::System.Data.DataColumn("BREITE", typeof(double), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnBREITE);
            this.columnHOEHE = new global::System.Data.DataColumn("HOEHE", typeof(double), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnHOEHE);
            this.columnABZ_HOEHE = new global::System.Data.DataColumn("ABZ_HOEHE", typeof(double), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnABZ_HOEHE);
            this.columnABZ_BREITE = new global::System.Data.DataColumn("ABZ_BREITE", typeof(double), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnABZ_BREITE);
            this.columnBEMERKUNG = new global::System.Data.DataColumn("BEMERKUNG", typeof(string), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnBEMERKUNG);
            // Typed as object so the column can hold the in-memory exchanger list, which Serialize
            // writes separately under Dimensionings.
            this.columnTAUSCHERLISTE = new global::System.Data.DataColumn("TAUSCHERLISTE", typeof(object), null, MappingType.Element);
            base.Columns.Add(this.columnTAUSCHERLISTE);
            this.columnGEAENDERTAM = new global::System.Data.DataColumn("GEAENDERTAM", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnGEAENDERTAM);
            // The three string columns accept at most 255 characters; assigning a longer value
            // throws.
            this.columnPOSNO.MaxLength = 255;
            this.columnKUNDTYP.MaxLength = 255;
            this.columnBEMERKUNG.MaxLength = 255;
        }

        public KundentypenRow NewKundentypenRow()
        {
            return ((KundentypenRow)(this.NewRow()));
        }

        protected override global::System.Data.DataRow NewRowFromBuilder(DataRowBuilder builder)
        {
            // Lets NewRow create KundentypenRow objects, which the casts in NewKundentypenRow, the
            // indexer and the event overrides rely on.
            return new KundentypenRow(builder);
        }

        protected override global::System.Type GetRowType()
        {
            return typeof(KundentypenRow);
        }

        protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e)
        {
            // The base notification runs first, and the typed event fires only when a handler is
            // attached; the three overrides below follow the same pattern.
            base.OnRowChanged(e);
            if ((this.KundentypenRowChanged != null))
            {
                this.KundentypenRowChanged(this, new KundentypenRowChangeEvent(((KundentypenRow)(e.Row)), e.Action));
            }
        }

        protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e)
        {
            base.OnRowChanging(e);
            if ((this.KundentypenRowChanging != null))
            {
                this.KundentypenRowChanging(this, new KundentypenRowChangeEvent(((KundentypenRow)(e.Row)), e.Action));
            }
        }

        protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e)
        {
            base.OnRowDeleted(e);
            if ((this.KundentypenRowDeleted != null))
            {
                this.KundentypenRowDeleted(this, new KundentypenRowChangeEvent(((KundentypenRow)(e.Row)), e.Action));
            }
        }

        protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e)
        {
            base.OnRowDeleting(e);
            if ((this.KundentypenRowDeleting != null))
            {
                this.KundentypenRowDeleting(this, new KundentypenRowChangeEvent(((KundentypenRow)(e.Row)), e.Action));
            }
        }

        public void RemoveKundentypenRow(KundentypenRow row)
        {
            // Removes the row from the collection outright, rather than only marking it deleted.
            this.Rows.Remove(row);
        }

        /// <summary>
        /// Returns an empty table when the file or its directory does not exist. Any other load,
        /// decoding or conversion error propagates to the caller.
        /// </summary>
        public static KundentypenDataTable Deserialize(string zielpfad)
        {
            KundentypenDataTable result = new KundentypenDataTable();

            XmlDocument xmldoc = new XmlDocument();
            // Turns off resolution of external resources referenced by the file, such as DTDs or
            // external entities.
            xmldoc.XmlResolver = null;
            try
            {
                xmldoc.Load(zielpfad);

                // Verschlüsselte Werte wieder entschlüsseln.
                string encryptedCustomerId = xmldoc.DocumentElement.GetAttribute("customerID");
                // Both attributes are optional: a missing attribute reads as an empty string and
                // leaves the property null.
                if (!string.IsNullOrEmpty(encryptedCustomerId))
                {
                    result.CustomerID = GetDecryptedString(encryptedCustomerId);
                }

                string encryptedModified = xmldoc.DocumentElement.GetAttribute("lastModified");
                if (!string.IsNullOrEmpty(encryptedModified))
                {
                    encryptedModified = GetDecryptedString(encryptedModified);
                    // Parsed with the invariant culture to match the invariant text that Serialize
                    // writes.
                    result.LastModified = Convert.ToDateTime(encryptedModified, CultureInfo.InvariantCulture);
                }

                // Jetzt die einzelnen Zeilen holen.
                foreach (XmlElement element in xmldoc.DocumentElement.ChildNodes.OfType<XmlElement>())
                {
                    // Only element children become rows; comment and whitespace nodes are filtered
                    // out by OfType.
                    ErzeugeKundenTypTableRow(element, result);
                }
            }
            catch (FileNotFoundException)
            {
                return new KundentypenDataTable();
            }
            catch (DirectoryNotFoundException)
            {
                return new KundentypenDataTable();
            }

            return result;
        }

        /// <summary>
        /// Serialisiert das Objekt. Kundenkennung wird dem Dateinamen entnommen.
        /// </summary>
        public static void Serialize(KundentypenDataTable obj, string zielpfad)
        {
            try
            {
                XmlDocument xmldoc = new XmlDocument();
                XmlElement wurzelnode = xmldoc.CreateElement("DeviceTypes");
                xmldoc.AppendChild(wurzelnode);

                // This stamps the passed table itself. LastModified becomes the current local time
                // and CustomerID the file name without extension, so Kunden/ABC.xml gives ABC,
                // replacing any ID loaded earlier.
                obj.LastModified = DateTime.Now;
                obj.CustomerID = Path.GetFileNameWithoutExtension(zielpfad);

                // LastModified und CustomerID müssen verschlüsselt abgelegt werden.
                wurzelnode.SetAttribute("lastModified", GetEncrytedString(obj.LastModified.Value.ToString(CultureInfo.InvariantCulture)));
                // Like the date, which uses the invariant general format and so keeps whole
                // seconds only, the ID is stored as base64 of its UTF-8 bytes.
                wurzelnode.SetAttribute("customerID", GetEncrytedString(obj.CustomerID));

                // Rows are written in Rows order. POSNO is not part of the element and is lost on
                // a save/load round trip.
                foreach (KundentypenRow row in obj.Rows)
                {
                    ErzeugeKundenTypRowElement(wurzelnode, row);
                }

                // The whole document is built before any directory is created, so an error while
                // building leaves the disk untouched.
                string path = Path.GetDirectoryName(zielpfad);
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                xmldoc.Save(zielpfad);
            }
            catch (Exception ex)
            {
                // Tags the exception with the target path. The bare throw keeps the original stack
                // trace.
                ex.Data["File"] = zielpfad;
                throw;
            }
        }

        /// <summary>
        /// Returns null for null or empty text; otherwise it returns base64 of the UTF-8 bytes,
        /// which GetDecryptedString reverses.
        /// </summary>
        private static string GetEncrytedString(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }

            byte[] data = Encoding.UTF8.GetBytes(text);
            return Convert.ToBase64String(data);
        }

        private static string GetDecryptedString(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }

            // Text that is not valid base64 throws FormatException, which escapes Deserialize.
            byte[] data = Convert.FromBase64String(text);
            return Encoding.UTF8.GetString(data);
        }

        private static void ErzeugeKundenTypRowElement(XmlElement rootElement, KundentypenRow row)
        {
            // The element names are read back under the same names by ErzeugeKundenTypTableRow, so
            // the two methods must stay in step.
            XmlElement result = UIUtilities.CreateChildElement(rootElement, "DeviceType");
            SetRowValue(result, "DeviceTypeName", row, "KUNDTYP");
            SetRowValue(result, "Width", row, "BREITE");
            SetRowValue(result, "Height", row, "HOEHE");
            SetRowValue(result, "WidthReduction", row, "ABZ_BREITE");
            SetRowValue(result, "HeightReduction", row, "ABZ_HOEHE");
            SetRowValue(result, "Comment", row, "BEMERKUNG");
            SetRowValue(result, "ModifiedOn", row, "GEAENDERTAM");

            // The Dimensionings container is written only for a list with at least one entry; a
            // missing or empty list produces no container.
            if (row.HatTAUSCHERLISTE() && row.TAUSCHERLISTE.Count > 0)
            {
                XmlElement strukturElement = UIUtilities.CreateChildElement(result, "Dimensionings");
                foreach (TauscherWrapper tauscher in row.TAUSCHERLISTE)
                {
                    XmlElement tauscherElement = UIUtilities.CreateChildElement(strukturElement, "Dimensioning");
                    if (!string.IsNullOrEmpty(tauscher.ProduktTyp))
                    {
                        tauscherElement.SetAttribute("productType", tauscher.ProduktTyp);
                    }
                    // The full runtime type name chooses the serializer both here and, through
                    // HoleSerialisierer, on load.
                    tauscherElement.SetAttribute("dataObjectType", tauscher.Tauscher.GetType().FullName);
                    tauscherElement.InnerText = HoleTauscherAlsUTF8String(tauscher.Tauscher);
                }
            }
        }

        private static string HoleTauscherAlsUTF8String(IProduktDatenObjekt tauscher)
        {
            // The serializer is chosen by the object's runtime type name, and its output bytes are
            // stored as base64 text.
            IProduktDatenObjektSerialisierer serial = HoleSerialisierer(tauscher.GetType().FullName);
            try
            {
                using (MemoryStream buffer = new MemoryStream())
                {
                    serial.Serialize(buffer, tauscher);
                    byte[] data = buffer.ToArray();
                    return Convert.ToBase64String(data);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns null when no serializer matches, the text is not base64, or deserialization
        /// fails. The caller then skips that entry instead of aborting the load.
        /// </summary>
        private static IProduktDatenObjekt HoleTauscherAusUTF8String(string datenObjektTyp, string daten)
        {
            IProduktDatenObjektSerialisierer serial = HoleSerialisierer(datenObjektTyp);
            if (serial == null)
            {
                return null;
            }

            try
            {
                byte[] dataToDeserialize = Convert.FromBase64String(daten);
                using (MemoryStream buffer = new MemoryStream(dataToDeserialize))
                {
                    return serial.Deserialize(buffer);
                }
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        private static IProduktDatenObjektSerialisierer HoleSerialisierer(string datenObjektTyp)
        {
            // Descriptions are checked in list order, each first by exact type name and then by
            // compatibility. An earlier description that is merely compatible therefore wins over
            // a later exact match; if none fits, the result is null.
            foreach (var produktBeschreibung in AllgemeineParameter.Produktbeschreibungen)
            {
                if (produktBeschreibung.DatenObjektTyp.FullName == datenObjektTyp)
                {
                    return produktBeschreibung.Serialisierer;
                }

                if (Utilities.IstKompatiblesDatenObjektTypUnterstützt(produktBeschreibung, datenObjektTyp))
                {
                    return produktBeschreibung.Serialisierer;
                }
            }

            return null;
        }

        private static XmlElement SetRowValue(XmlElement rowElement, string elementName, KundentypenRow row, string columnName)
        {
            string valueToSet = null;
            // A null column becomes an empty element rather than a missing one. Values use the
            // invariant culture, so 12.5 is written as 12.5 whatever the user's locale.
            if (!row.IsNull(columnName))
            {
                valueToSet = Convert.ToString(row[columnName], CultureInfo.InvariantCulture);
            }

            XmlElement element = UIUtilities.CreateChildElement(rowElement, elementName);
            element.InnerText = valueToSet;

            return element;
        }

        private static void ErzeugeKundenTypTableRow(XmlElement deviceTypeElement, KundentypenDataTable dataTable)
        {
            KundentypenRow row = dataTable.NewKundentypenRow();
            string comparisonString = SetTableRowValue(row, deviceTypeElement, "DeviceTypeName", "KUNDTYP");
            SetTableRowValue(row, deviceTypeElement, "Width", "BREITE");
            SetTableRowValue(row, deviceTypeElement, "Height", "HOEHE");
            SetTableRowValue(row, deviceTypeElement, "WidthReduction", "ABZ_BREITE");
            SetTableRowValue(row, deviceTypeElement, "HeightReduction", "ABZ_HOEHE");
            SetTableRowValue(row, deviceTypeElement, "Comment", "BEMERKUNG");
            SetTableRowValue(row, deviceTypeElement, "ModifiedOn", "GEAENDERTAM");

            List<XmlElement> taucherDataNodes = new List<XmlElement>();
            // Two layouts are accepted: a Dimensionings container with any number of Dimensioning
            // children, or, when there is no container, one Dimensioning directly under
            // DeviceType.
            XmlElement strukturElement = deviceTypeElement.SelectSingleNode("Dimensionings") as XmlElement;
            if (strukturElement != null)
            {
                foreach (XmlElement tauscherElement in strukturElement.ChildNodes.OfType<XmlElement>())
                {
                    taucherDataNodes.Add(tauscherElement);
                }
            }
            else
            {
                XmlElement tauscherElement = deviceTypeElement.SelectSingleNode("Dimensioning") as XmlElement;
                if (tauscherElement != null)
                {
                    taucherDataNodes.Add(tauscherElement);
                }
            }

            // TAUSCHERLISTE is set only when at least one entry element exists, and it stays an
            // empty list if none of them yields an object. Otherwise the column stays DBNull.
            if (taucherDataNodes.Count > 0)
            {
                List<TauscherWrapper> tauscherList = new List<TauscherWrapper>();
                row.TAUSCHERLISTE = tauscherList;

                foreach (XmlElement tauscherElement in taucherDataNodes)
                {
                    string datenObjektTyp = tauscherElement.GetAttribute("dataObjectType");
                    string produktTyp = tauscherElement.GetAttribute("productType");
                    string daten = tauscherElement.InnerText;

                    if (!string.IsNullOrEmpty(daten))
                    {
                        IProduktDatenObjekt tauscher;
                        // An entry without dataObjectType falls back to
                        // UIUtilities.GetObjectFromUTF8String followed by a cast; an object of
                        // another type makes the cast throw.
                        if (string.IsNullOrEmpty(datenObjektTyp))
                        {
                            tauscher = (IProduktDatenObjekt)UIUtilities.GetObjectFromUTF8String(daten);
                        }
                        else
                        {
                            tauscher = HoleTauscherAusUTF8String(datenObjektTyp, daten);
                        }

                        if (tauscher != null)
                        {
                            // A missing or empty productType attribute is replaced by the object's
                            // own ProduktTyp.
                            if (string.IsNullOrEmpty(produktTyp))
                            {
                                produktTyp = tauscher.ProduktTyp;
                            }

                            tauscherList.Add(new TauscherWrapper(tauscher, produktTyp));
                        }
                    }
                }
            }

            // The row joins the table only after every column is set, so handlers see the finished
            // row in the Add notification.
            dataTable.Rows.Add(row);
        }

        /// <summary>
        /// Returns the raw element text, or null when the element is missing.
        /// </summary>
        private static string SetTableRowValue(KundentypenRow row, XmlElement deviceTypeElement, string elementName, string columnName)
        {
            string node = null;
            XmlElement element = deviceTypeElement.SelectSingleNode(elementName) as XmlElement;
            if (element != null)
            {
                node = element.InnerText;
            }

            // Missing and empty elements both become DBNull, matching SetRowValue, which writes
            // null columns as empty elements.
            if (string.IsNullOrEmpty(node))
            {
                row[columnName] = Convert.DBNull;
            }
            else
            {
                // Converts the text to the column's type with the invariant culture, so Width text
                // 12.5 becomes the double 12.5. Text that does not convert throws and ends the
                // whole Deserialize call.
                object convertedValue = Convert.ChangeType(node, row.Table.Columns[columnName].DataType, CultureInfo.InvariantCulture);
                row[columnName] = convertedValue;
            }

            return node;
        }
    }
}
