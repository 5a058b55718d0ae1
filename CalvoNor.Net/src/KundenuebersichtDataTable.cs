/*
 * Defines a typed DataTable with a fixed schema of twenty-five columns whose rows are
 * KundenübersichtRow objects, and saves and loads such tables as SOAP files. The parameterless
 * constructor builds the schema in InitClass. Clone and the serialization constructor instead call
 * InitVars, which rebinds the column fields by name to columns that already exist. When a file is
 * loaded, the OnDeserialized hook adds any factor, VB, AC or RP columns that an older file lacks.
 * Deserialize then copies every row by name into a freshly built table, so the table it returns
 * has the full current column set. DataTable's row change and delete callbacks are raised again as
 * typed events carrying the KundenübersichtRow.
 */
namespace CalvoNor.Net {
    using System;
    using System.Data;
    using System.Runtime.Serialization;
    using System.Collections;
    
    
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [Serializable()]
    public class KundenübersichtDataTable : DataTable, System.Collections.IEnumerable {
        
        /// <summary>
        /// Each column field caches the DataColumn of the same name so the typed accessors need no
        /// name lookups. InitClass creates the columns, InitVars rebinds them after cloning or
        /// deserialization, and the compatibility hooks fill in any left null.
        /// </summary>
        private DataColumn columnKD_KENNER;
        
        private DataColumn columnKUNDE;
        
        private DataColumn columnSACHBEARBEITER;
        
        private DataColumn columnEMAIL;
        
        /// <summary>
        /// Currency column; InitClass limits it to 3 characters, so assigning a 4-character string
        /// throws.
        /// </summary>
        private DataColumn columnWÄHRUNG;
        
        /// <summary>
        /// The two factor columns are the only float columns, and they are the ones
        /// OnDeserializedMethod re-creates when the field is still null after loading.
        /// </summary>
        private DataColumn columnWÄHRUNGSFAKTOR_EUR;
        
        private DataColumn columnWÄHRUNGSFAKTOR_CHF;
        
        /// <summary>
        /// AN starts a triple of a bool flag plus VERSION and DATUM strings; CA, VB, AC and RP
        /// repeat the same pattern.
        /// </summary>
        private DataColumn columnAN;
        
        private DataColumn columnAN_VERSION;
        
        private DataColumn columnAN_DATUM;
        
        private DataColumn columnCA;
        
        private DataColumn columnCA_VERSION;
        
        private DataColumn columnCA_DATUM;
        
        private DataColumn columnVB;
        
        private DataColumn columnVB_VERSION;
        
        private DataColumn columnVB_DATUM;
        
        private DataColumn columnAC;
        
        private DataColumn columnAC_VERSION;
        
        private DataColumn columnAC_DATUM;
        
        private DataColumn columnRP;
        
        private DataColumn columnRP_VERSION;
        
        private DataColumn columnRP_DATUM;
        
        private DataColumn columnKONSTANTEN;
        
        private DataColumn columnDATENBANK;
        
        private DataColumn columnSOFTWARE;
        
        /// <summary>
        ///Represents the name of this instance of the WinPoly.NetDataTable class.
        ///</summary>
        public string Name
        {
            // Name is held only in the private field below and is separate from
            // DataTable.TableName; it starts as an empty string.
            set
            {
                this.name = value;
            }
            get
            {
                return (this.name);
            }
        }string name = "";
        
        /// <summary>
        ///Initializes a new instance of the WinPoly.NetDataTable class.
        ///</summary>
        public KundenübersichtDataTable() {
            // The table name is fixed here and does not follow the class name, so every table
            // built this way shares it.
            this.TableName = "Kundenverwaltung";
            // BeginInit and EndInit bracket InitClass so that all twenty-five columns are added
            // while the table is in initialization mode and are finalized together.
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }
        
        /// <summary>
        ///Initializes a new instance of the WinPoly.NetDataTable class with the specified <see cref='System.Data.DataTable'/>.
        ///Used instead of the Clone() method.
        ///</summary>
        internal KundenübersichtDataTable(DataTable table) {
            // Copies only table-level settings, not columns or rows. The source table must belong
            // to a DataSet because table.DataSet is read below.
            this.TableName = table.TableName;
            // CaseSensitive, Locale and Namespace are copied only when the source overrides its
            // DataSet's value; otherwise this table keeps its own defaults.
            if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                this.CaseSensitive = table.CaseSensitive;
            }
            // Locales are compared by their culture names. For example, "de-DE" on both the table
            // and the DataSet counts as equal, so no locale is copied.
            if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                this.Locale = table.Locale;
            }
            if ((table.Namespace != table.DataSet.Namespace)) {
                this.Namespace = table.Namespace;
            }
            this.Prefix = table.Prefix;
            this.MinimumCapacity = table.MinimumCapacity;
        }
        
        /// <summary>
        ///Initializes a new instance of the WinPoly.NetDataTable class with SerializationInfo.
        ///</summary>
        protected KundenübersichtDataTable(SerializationInfo info, StreamingContext context) : 
                base(info, context) {
            // The base constructor restores the columns and rows from the stream, and InitVars
            // then points the fields at them. A column absent from the stream leaves its field
            // null until OnDeserializedMethod adds it.
            this.InitVars();
        }
        
        /// <summary>
        ///Gets the 'KD_KENNER' value of this table.  
        ///</summary>
        public DataColumn KD_KENNERColumn {
            // The column getters return the cached fields and do no lookup. They reflect whatever
            // the last InitClass, InitVars or compatibility hook stored.
            get {
                return (this.columnKD_KENNER);
            }
        }
        
        /// <summary>
        ///Gets the 'KUNDE' value of this table.  
        ///</summary>
        public DataColumn KUNDEColumn {
            get {
                return (this.columnKUNDE);
            }
        }
        
        /// <summary>
        ///Gets the 'SACHBEARBEITER' value of this table.  
        ///</summary>
        public DataColumn SACHBEARBEITERColumn {
            get {
                return (this.columnSACHBEARBEITER);
            }
        }
        
        /// <summary>
        ///Gets the 'EMAIL' value of this table.  
        ///</summary>
        public DataColumn EMAILColumn {
            get {
                return (this.columnEMAIL);
            }
        }
        
        /// <summary>
        ///Gets the 'WÄHRUNG' value of this table.  
        ///</summary>
        public DataColumn WÄHRUNGColumn {
            get {
                return (this.columnWÄHRUNG);
            }
        }
        
        /// <summary>
        ///Gets the 'WÄHRUNGSFAKTOR_EUR' value of this table.  
        ///</summary>
        public DataColumn WÄHRUNGSFAKTOR_EURColumn {
            get {
                return (this.columnWÄHRUNGSFAKTOR_EUR);
            }
        }
        
        /// <summary>
        ///Gets the 'WÄHRUNGSFAKTOR_CHF' value of this table.  
        ///</summary>
        public DataColumn WÄHRUNGSFAKTOR_CHFColumn {
            get {
                return (this.columnWÄHRUNGSFAKTOR_CHF);
            }
        }
        
        /// <summary>
        ///Gets the 'AN' value of this table.  
        ///</summary>
        public DataColumn ANColumn {
            get {
                return (this.columnAN);
            }
        }
        
        /// <summary>
        ///Gets the 'AN_VERSION' value of this table.  
        ///</summary>
        public DataColumn AN_VERSIONColumn {
            get {
                return (this.columnAN_VERSION);
            }
        }
        
        /// <summary>
        ///Gets the 'AN_DATUM' value of this table.  
        ///</summary>
        public DataColumn AN_DATUMColumn {
            get {
                return (this.columnAN_DATUM);
            }
        }
        
        /// <summary>
        ///Gets the 'CA' value of this table.  
        ///</summary>
        public DataColumn CAColumn {
            get {
                return (this.columnCA);
            }
        }
        
        /// <summary>
        ///Gets the 'CA_VERSION' value of this table.  
        ///</summary>
        public DataColumn CA_VERSIONColumn {
            get {
                return (this.columnCA_VERSION);
            }
        }
        
        /// <summary>
        ///Gets the 'CA_DATUM' value of this table.  
        ///</summary>
        public DataColumn CA_DATUMColumn {
            get {
                return (this.columnCA_DATUM);
            }
        }
        
        /// <summary>
        ///Gets the 'VB' value of this table.  
        ///</summary>
        public DataColumn VBColumn {
            get {
                return (this.columnVB);
            }
        }
        
        /// <summary>
        ///Gets the 'VB_VERSION' value of this table.  
        ///</summary>
        public DataColumn VB_VERSIONColumn {
            get {
                return (this.columnVB_VERSION);
            }
        }
        
        /// <summary>
        ///Gets the 'VB_DATUM' value of this table.  
        ///</summary>
        public DataColumn VB_DATUMColumn {
            get {
                return (this.columnVB_DATUM);
            }
        }
        
        /// <summary>
        ///Gets the 'AC' value of this table.  
        ///</summary>
        public DataColumn ACColumn {
            get {
                return (this.columnAC);
            }
        }
        
        /// <summary>
        ///Gets the 'AC_VERSION' value of this table.  
        ///</summary>
        public DataColumn AC_VERSIONColumn {
            get {
                return (this.columnAC_VERSION);
            }
        }
        
        /// <summary>
        ///Gets the 'AC_DATUM' value of this table.  
        ///</summary>
        public DataColumn AC_DATUMColumn {
            get {
                return (this.columnAC_DATUM);
            }
        }
        
        /// <summary>
        ///Gets the 'RP' value of this table.  
        ///</summary>
        public DataColumn RPColumn {
            get {
                return (this.columnRP);
            }
        }
        
        /// <summary>
        ///Gets the 'RP_VERSION' value of this table.  
        ///</summary>
        public DataColumn RP_VERSIONColumn {
            get {
                return (this.columnRP_VERSION);
            }
        }
        
        /// <summary>
        ///Gets the 'RP_DATUM' value of this table.  
        ///</summary>
        public DataColumn RP_DATUMColumn {
            get {
                return (this.columnRP_DATUM);
            }
        }
        
        /// <summary>
        ///Gets the 'KONSTANTEN' value of this table.  
        ///</summary>
        public DataColumn KONSTANTENColumn {
            get {
                return (this.columnKONSTANTEN);
            }
        }
        
        /// <summary>
        ///Gets the 'DATENBANK' value of this table.  
        ///</summary>
        public DataColumn DATENBANKColumn {
            get {
                return (this.columnDATENBANK);
            }
        }
        
        /// <summary>
        ///Gets the 'SOFTWARE' value of this table.  
        ///</summary>
        public DataColumn SOFTWAREColumn {
            get {
                return (this.columnSOFTWARE);
            }
        }
        
        /// <summary>
        ///Gets the WinPoly.KundenübersichtRow at the specified index.
        ///</summary>
        public KundenübersichtRow this[int index] {
            // The cast holds because NewRowFromBuilder creates every row as a KundenübersichtRow.
            // An out-of-range index throws from the row collection.
            get {
                return ((KundenübersichtRow)(this.Rows[index]));
            }
        }
        
        
        /// <summary>
        ///Occurs before a row in the table is changed.
        ///</summary>
        public event KundenübersichtRow.KundenübersichtRowChangeEventHandler KundenübersichtRowChanging;
        
        /// <summary>
        ///Occurs after a row in the table is changed.
        ///</summary>
        public event KundenübersichtRow.KundenübersichtRowChangeEventHandler KundenübersichtRowChanged;
        
        /// <summary>
        ///Occurs before a row is deleted from the table.
        ///</summary>
        public event KundenübersichtRow.KundenübersichtRowChangeEventHandler KundenübersichtRowDeleting;
        
        /// <summary>
        ///Occurs after a row is deleted from the table.
        ///</summary>
        public event KundenübersichtRow.KundenübersichtRowChangeEventHandler KundenübersichtRowDeleted;
        
        /// <summary>
        ///Adds a KundenübersichtRow to the collection.
        ///</summary>
        public void AddKundenübersichtRow(KundenübersichtRow row) {
            // The row must have been created by this table, for example through
            // NewKundenübersichtRow, and must not already be attached; otherwise Rows.Add throws.
            this.Rows.Add(row);
        }
        
        /// <summary>
        /// Neue Zeile hinzufügen
        /// </summary>
        public KundenübersichtRow AddKundenübersichtRow(
                    string KD_KENNER, 
                    string KUNDE, 
                    string SACHBEARBEITER,
                    string EMAIL, 
                    string WÄHRUNG, 
                    object WÄHRUNGSFAKTOR_EUR, 
                    object WÄHRUNGSFAKTOR_CHF, 
                    bool AN, 
                    string AN_VERSION, 
                    string AN_DATUM, 
                    bool CA, 
                    string CA_VERSION, 
                    string CA_DATUM, 
                    bool VB, 
                    string VB_VERSION, 
                    string VB_DATUM, 
                    bool AC, 
                    string AC_VERSION, 
                    string AC_DATUM, 
                    bool RP, 
                    string RP_VERSION, 
                    string RP_DATUM, 
                    string KONSTANTEN, 
                    string DATENBANK, 
                    string SOFTWARE) 
            {
            // NewRow goes through NewRowFromBuilder, which makes the cast valid and gives the row
            // this table's current columns.
            KundenübersichtRow rowKundenübersichtRow = ((KundenübersichtRow)(this.NewRow()));
            // ItemArray assigns by position, so this order must match the order in which InitClass
            // adds the columns. For example, element 5 lands in WÄHRUNGSFAKTOR_EUR. The factors
            // are typed object so that DBNull.Value can pass through as well as a float.
            object[] columnValuesArray = new object[] {
                    KD_KENNER,
                    KUNDE, 
                    SACHBEARBEITER,
                    EMAIL, 
                    WÄHRUNG, 
                    WÄHRUNGSFAKTOR_EUR, 
                    WÄHRUNGSFAKTOR_CHF, 
                    AN, 
                    AN_VERSION, 
                    AN_DATUM, 
                    CA, 
                    CA_VERSION, 
                    CA_DATUM, 
                    VB, 
                    VB_VERSION, 
                    VB_DATUM, 
                    AC, 
                    AC_VERSION, 
                    AC_DATUM, 
                    RP, 
                    RP_VERSION, 
                    RP_DATUM, 
                    KONSTANTEN, 
                    DATENBANK, 
                    SOFTWARE};
            // Each value is converted to its column's type while it is assigned. A value that
            // cannot become a float or bool, or a string longer than its column's MaxLength,
            // throws here before the row is added.
            rowKundenübersichtRow.ItemArray = columnValuesArray;
            // Adding the row raises RowChanging and RowChanged with the Add action, so the typed
            // events fire, and the new row's state is Added.
            this.Rows.Add(rowKundenübersichtRow);
            return rowKundenübersichtRow;
        }
        
        /// <summary>
        ///Returns the entire collection of WinPoly.KundenübersichtRow objects.
        ///</summary>
        public virtual System.Collections.IEnumerator GetEnumerator() {
            // Enumerates the rows as plain objects, so callers of foreach must cast each one to
            // KundenübersichtRow.
            return this.Rows.GetEnumerator();
        }
        
        /// <summary>
        ///Creates a clone of this table.
        ///</summary>
        public override DataTable Clone() {
            // base.Clone builds the copy through CreateInstance. InitVars then points the clone's
            // fields at the columns the clone ends up with, matched by name.
            KundenübersichtDataTable cln = ((KundenübersichtDataTable)(base.Clone()));
            cln.InitVars();
            return cln;
        }
        
        /// <summary>
        ///Creates a new instance of the DataTable class.
        ///</summary>
        protected override DataTable CreateInstance() {
            // The DataTable machinery calls this when it needs an empty instance, so clones keep
            // this subclass type rather than becoming a plain DataTable.
            return new KundenübersichtDataTable();
        }
        
        /// <summary>
        /// The formatter runs this after the serialization constructor has restored the table and
        /// InitVars has run, so a null field means the stream had no column of that name.
        /// </summary>
        [OnDeserializedAttribute()]
        internal void OnDeserializedMethod(StreamingContext context) {
            
            //Sorge für rückwärts Kompatibilität
            if ((this.columnWÄHRUNGSFAKTOR_EUR == null)) {
                // A column added to a table that already has rows gives those rows DBNull in it. A
                // file without factors therefore loads with DBNull factors, which Deserialize
                // passes on unchanged through the string indexer.
                this.columnWÄHRUNGSFAKTOR_EUR = new DataColumn("WÄHRUNGSFAKTOR_EUR", typeof(float), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnWÄHRUNGSFAKTOR_EUR);
            }
            if ((this.columnWÄHRUNGSFAKTOR_CHF == null)) {
                this.columnWÄHRUNGSFAKTOR_CHF = new DataColumn("WÄHRUNGSFAKTOR_CHF", typeof(float), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnWÄHRUNGSFAKTOR_CHF);
            }
            // The VB, AC and RP groups are checked after the factors, so every missing compatible
            // column is present before Deserialize reads the rows.
            this.SetNewColumns(context);
        }
        
        /// <summary>
        /// The string indexer of the column collection returns null for a missing name, so any
        /// column absent from the underlying table leaves its field null rather than throwing.
        /// </summary>
        internal void InitVars() {
            this.columnKD_KENNER = base.Columns["KD_KENNER"];
            this.columnKUNDE = base.Columns["KUNDE"];
            this.columnSACHBEARBEITER = base.Columns["SACHBEARBEITER"];
            this.columnEMAIL = base.Columns["EMAIL"];
            this.columnWÄHRUNG = base.Columns["WÄHRUNG"];
            this.columnWÄHRUNGSFAKTOR_EUR = base.Columns["WÄHRUNGSFAKTOR_EUR"];
            this.columnWÄHRUNGSFAKTOR_CHF = base.Columns["WÄHRUNGSFAKTOR_CHF"];
            this.columnAN = base.Columns["AN"];
            this.columnAN_VERSION = base.Columns["AN_VERSION"];
            this.columnAN_DATUM = base.Columns["AN_DATUM"];
            this.columnCA = base.Columns["CA"];
            this.columnCA_VERSION = base.Columns["CA_VERSION"];
            this.columnCA_DATUM = base.Columns["CA_DATUM"];
            this.columnVB = base.Columns["VB"];
            this.columnVB_VERSION = base.Columns["VB_VERSION"];
            this.columnVB_DATUM = base.Columns["VB_DATUM"];
            this.columnAC = base.Columns["AC"];
            this.columnAC_VERSION = base.Columns["AC_VERSION"];
            this.columnAC_DATUM = base.Columns["AC_DATUM"];
            this.columnRP = base.Columns["RP"];
            this.columnRP_VERSION = base.Columns["RP_VERSION"];
            this.columnRP_DATUM = base.Columns["RP_DATUM"];
            this.columnKONSTANTEN = base.Columns["KONSTANTEN"];
            this.columnDATENBANK = base.Columns["DATENBANK"];
            this.columnSOFTWARE = base.Columns["SOFTWARE"];
        }
        
        /// <summary>
        /// The order of the Add calls fixes the column ordinals that AddKundenübersichtRow relies
        /// on for ItemArray. Three of the column types are used: string, float for the two factors,
        /// and bool for the five flags.
        /// </summary>
        private void InitClass() {
            this.columnKD_KENNER = new DataColumn("KD_KENNER", typeof(string), null, System.Data.MappingType.Element);
            base.Columns.Add(this.columnKD_KENNER);
            this.columnKUNDE = new DataColumn("KUNDE", typeof(string), null, System.Data.MappingType.Element);
            base.Columns.Add(this.columnKUNDE);
            this.columnSACHBEARBEITER = new DataColumn("SACHBEARBEITER", typeof(string), null, System.Data.MappingType.Element);
            base.Columns.Add(this.columnSACHBEARBEITER);
            this.columnEMAIL = new DataColumn("EMAIL", typeof(string), null, System.Data.MappingType.Element);
            base.Columns.Add(this.columnEMAIL);
            this.columnWÄHRUNG = new DataColumn("WÄHRUNG", typeof(string), null, System.Data.MappingType.Element);
            base.Columns.Add(this.columnWÄHRUNG);
            this.columnWÄHRUNGSFAKTOR_EUR = new DataColumn("WÄHRUNGSFAKTOR_EUR", typeof(float), null, System.Data.MappingType.Element);
            base.Columns.Add(this.columnWÄHRUNGSFAKTOR_EUR);
            this.columnWÄHRUNGSFAKTOR_CHF = new DataColumn("WÄHRUNGSFAKTOR_CHF", typeof(float), null, System.Data.MappingType.Element);
            base.Columns.Add(this.columnWÄHRUNGSFAKTOR_CHF);
            this.columnAN = new DataColumn("AN", typeof(bool), null, System.Data.MappingType.Element);
            base.Columns.Add(this.columnAN);
            this.columnAN_VERSION = new DataColumn("AN_VERSION", typeof(string), null, System.Data.MappingType.Element);
            base.Columns.Add(this.columnAN_VERSION);
            this.columnAN_DATUM = new DataColumn("AN_DATUM", typeof(string), null, System.Data.MappingType.Element);
            base.Columns.Add(this.columnAN_DATUM);
            this.columnCA = new DataColumn("CA", typeof(bool), null, System.Data.MappingType.Element);
            base.Columns.Add(this.columnCA);
            this.columnCA_VERSION = new DataColumn("CA_VERSION", typeof(string), null, System.Data.MappingType.Element);
            base.Columns.Add(this.columnCA_VERSION);
            this.columnCA_DATUM = new DataColumn("CA_DATUM", typeof(string), null, System.Data.MappingType.Element);
            base.Columns.Add(this.columnCA_DATUM);
            this.columnVB = new DataColumn("VB", typeof(bool), null, System.Data.MappingType.Element);
            base.Columns.Add(this.columnVB);
            this.columnVB_VERSION = new DataColumn("VB_VERSION", typeof(string), null, System.Data.MappingType.Element);
            base.Columns.Add(this.columnVB_VERSION);
            this.columnVB_DATUM = new DataColumn("VB_DATUM", typeof(string), null, System.Data.MappingType.Element);
            base.Columns.Add(this.columnVB_DATUM);
            this.columnAC = new DataColumn("AC", typeof(bool), null, System.Data.MappingType.Element);
            base.Columns.Add(this.columnAC);
            this.columnAC_VERSION = new DataColumn("AC_VERSION", typeof(string), null, System.Data.MappingType.Element);
            base.Columns.Add(this.columnAC_VERSION);
            this.columnAC_DATUM = new DataColumn("AC_DATUM", typeof(string), null, System.Data.MappingType.Element);
            base.Columns.Add(this.columnAC_DATUM);
            this.columnRP = new DataColumn("RP", typeof(bool), null, System.Data.MappingType.Element);
            base.Columns.Add(this.columnRP);
            this.columnRP_VERSION = new DataColumn("RP_VERSION", typeof(string), null, System.Data.MappingType.Element);
            base.Columns.Add(this.columnRP_VERSION);
            this.columnRP_DATUM = new DataColumn("RP_DATUM", typeof(string), null, System.Data.MappingType.Element);
            base.Columns.Add(this.columnRP_DATUM);
            this.columnKONSTANTEN = new DataColumn("KONSTANTEN", typeof(string), null, System.Data.MappingType.Element);
            base.Columns.Add(this.columnKONSTANTEN);
            this.columnDATENBANK = new DataColumn("DATENBANK", typeof(string), null, System.Data.MappingType.Element);
            base.Columns.Add(this.columnDATENBANK);
            this.columnSOFTWARE = new DataColumn("SOFTWARE", typeof(string), null, System.Data.MappingType.Element);
            base.Columns.Add(this.columnSOFTWARE);
            // MaxLength applies only to these string columns. AC_VERSION, AC_DATUM, RP_VERSION and
            // RP_DATUM keep the default of -1, meaning no limit.
            this.columnKD_KENNER.MaxLength = 18;
            this.columnKUNDE.MaxLength = 40;
            this.columnSACHBEARBEITER.MaxLength = 40;
            this.columnEMAIL.MaxLength = 40;
            this.columnWÄHRUNG.MaxLength = 3;
            this.columnAN_VERSION.MaxLength = 40;
            this.columnAN_DATUM.MaxLength = 40;
            this.columnCA_VERSION.MaxLength = 40;
            this.columnCA_DATUM.MaxLength = 40;
            this.columnVB_VERSION.MaxLength = 40;
            this.columnVB_DATUM.MaxLength = 40;
            this.columnKONSTANTEN.MaxLength = 40;
            this.columnDATENBANK.MaxLength = 40;
            this.columnSOFTWARE.MaxLength = 40;
        }

        /// <summary>
        /// Runs as the OnSerialized callback after this table is written, and OnDeserializedMethod
        /// also calls it directly. Each group is added as a whole triple, and only when its bool
        /// column is missing. For example, a table that has VB but lacks VB_DATUM gets nothing
        /// added for that group.
        /// </summary>
        [OnSerializedAttribute()]
        internal void SetNewColumns(StreamingContext context) {
            
            //Sorge für rückwärts Kompatibilität
            if ((base.Columns.Contains("VB") == false)) {
                // Columns added here go to the end of the column order. In an older loaded table
                // the ordinals can therefore differ from those set by InitClass, which is why
                // Deserialize copies values by name rather than by position.
                this.columnVB = new DataColumn("VB", typeof(bool), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnVB);
                this.columnVB_VERSION = new DataColumn("VB_VERSION", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnVB_VERSION);
                this.columnVB_DATUM = new DataColumn("VB_DATUM", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnVB_DATUM);
            }
            if ((base.Columns.Contains("AC") == false)) {
                this.columnAC = new DataColumn("AC", typeof(bool), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnAC);
                this.columnAC_VERSION = new DataColumn("AC_VERSION", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnAC_VERSION);
                this.columnAC_DATUM = new DataColumn("AC_DATUM", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnAC_DATUM);
            }
            if ((base.Columns.Contains("RP") == false)) {
                this.columnRP = new DataColumn("RP", typeof(bool), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnRP);
                this.columnRP_VERSION = new DataColumn("RP_VERSION", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnRP_VERSION);
                this.columnRP_DATUM = new DataColumn("RP_DATUM", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnRP_DATUM);
            }
        }

        /// <summary>
        ///Gets a new WinPoly.KundenübersichtRow object.
        ///</summary>
        public KundenübersichtRow NewKundenübersichtRow() {
            // Returns a detached row with the current schema. It becomes part of the table only
            // when it is passed to AddKundenübersichtRow(row).
            return ((KundenübersichtRow)(this.NewRow()));
        }
        
        /// <summary>
        ///Creates a new WinPoly.KundenübersichtRow object.
        ///</summary>
        protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
            // The DataTable calls this for every new row, including rows restored during
            // deserialization. That is what keeps the casts to KundenübersichtRow throughout the
            // class valid.
            return new KundenübersichtRow(builder);
        }
        
        /// <summary>
        ///Gets the typed row type.
        ///</summary>
        protected override Type GetRowType() {
            // Reports the typed row class to the DataTable machinery so it matches the rows
            // NewRowFromBuilder produces.
            return typeof(KundenübersichtRow);
        }
        
        /// <summary>
        ///Raises the KundenübersichtRowChanged event.
        ///</summary>
        protected override void OnRowChanged(DataRowChangeEventArgs e) {
            // The base call comes first, so handlers attached to the plain RowChanged event run
            // before the typed event. The typed event is raised only when at least one handler is
            // attached.
            base.OnRowChanged(e);
            if ((this.KundenübersichtRowChanged != null)) {
                this.KundenübersichtRowChanged(this, new KundenübersichtRowChangeEvent(((KundenübersichtRow)(e.Row)), e.Action));
            }
        }
        
        /// <summary>
        ///Raises the KundenübersichtRowChanging event.
        ///</summary>
        protected override void OnRowChanging(DataRowChangeEventArgs e) {
            // Fires before a change is applied. An exception thrown by a handler of either event
            // propagates out of the call that changed the row, and the change is not applied.
            base.OnRowChanging(e);
            if ((this.KundenübersichtRowChanging != null)) {
                this.KundenübersichtRowChanging(this, new KundenübersichtRowChangeEvent(((KundenübersichtRow)(e.Row)), e.Action));
            }
        }
        
        /// <summary>
        ///Raises the KundenübersichtRowDeleted event.
        ///</summary>
        protected override void OnRowDeleted(DataRowChangeEventArgs e) {
            // Fires after the row has been marked deleted, with the same ordering as OnRowChanged:
            // base handlers first, then the typed event.
            base.OnRowDeleted(e);
            if ((this.KundenübersichtRowDeleted != null)) {
                this.KundenübersichtRowDeleted(this, new KundenübersichtRowChangeEvent(((KundenübersichtRow)(e.Row)), e.Action));
            }
        }
        
        /// <summary>
        ///Raises the KundenübersichtRowDeleting event. 
        ///</summary>
        protected override void OnRowDeleting(DataRowChangeEventArgs e) {
            // Fires before the row is marked deleted, so handlers still see the row as it was.
            base.OnRowDeleting(e);
            if ((this.KundenübersichtRowDeleting != null)) {
                this.KundenübersichtRowDeleting(this, new KundenübersichtRowChangeEvent(((KundenübersichtRow)(e.Row)), e.Action));
            }
        }
        
        /// <summary>
        ///Removes the specified WinPoly.KundenübersichtRow object from this collection.
        ///</summary>
        public void RemoveKundenübersichtRow(KundenübersichtRow row) {
            // Takes the row out of the collection completely rather than marking it deleted, so it
            // leaves no pending deletion behind for a later AcceptChanges.
            this.Rows.Remove(row);
        }
        
        /// <summary>
        /// Reads a table written by Serialize and returns a new table with the full current schema.
        /// It holds the same rows as the file, each in the Added state. Any failure in opening,
        /// reading, casting or copying is rethrown as a plain Exception whose message carries the
        /// original message and whose Data["File"] holds the path.
        /// </summary>
        public static KundenübersichtDataTable Deserialize(string Zielpfad) {
            
            // Tabelle is overwritten by the deserialized object. Tabelle2 is the full-schema table
            // that receives the copied rows and is returned.
            KundenübersichtDataTable Tabelle = new KundenübersichtDataTable();
            KundenübersichtDataTable Tabelle2 = new KundenübersichtDataTable();
            
            try {
                //Öffnen einen Filestreams mit den erstellten Serialize-Objekt
                System.IO.FileStream fs = new System.IO.FileStream(Zielpfad, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                //Erzeuge einen SOAP-Formatter - er sorgt für die Serialisierung
                System.Runtime.Serialization.Formatters.Soap.SoapFormatter formatter =new System.Runtime.Serialization.Formatters.Soap.SoapFormatter();
                //Der Soap erhält einen Formatstyle 
                formatter.TypeFormat = System.Runtime.Serialization.Formatters.FormatterTypeStyle.XsdString;
                // The binder is set before Deserialize, so it takes part in resolving the type
                // names stored in the file.
                formatter.Binder = new SimpleBinder();
                //Die Variable bekommt die DataTable aus dem Deserialize 
                Tabelle = (KundenübersichtDataTable)formatter.Deserialize(fs);
                
                // Copies each row through named accessors into the new table. Values therefore
                // land in the right columns even when the loaded table's column order differs. The
                // factors are read through the string indexer, so DBNull stays DBNull instead of
                // going through a typed getter.
                for (int i=0;i<Tabelle.Rows.Count;i++) {
                    KundenübersichtRow rRow = Tabelle[i];
                    Tabelle2.AddKundenübersichtRow(rRow.KD_KENNER, 
                                        rRow.KUNDE, 
                                        rRow.SACHBEARBEITER,
                                        rRow.EMAIL, 
                                        rRow.WÄHRUNG, 
                                        rRow["WÄHRUNGSFAKTOR_EUR"], 
                                        rRow["WÄHRUNGSFAKTOR_CHF"], 
                                        rRow.AN, 
                                        rRow.AN_VERSION, 
                                        rRow.AN_DATUM,
                                        rRow.CA, 
                                        rRow.CA_VERSION, 
                                        rRow.CA_DATUM,
                                        rRow.VB, 
                                        rRow.VB_VERSION, 
                                        rRow.VB_DATUM,
                                        rRow.AC, 
                                        rRow.AC_VERSION, 
                                        rRow.AC_DATUM,
                                        rRow.RP, 
                                        rRow.RP_VERSION, 
                                        rRow.RP_DATUM,
                                        rRow.KONSTANTEN, 
                                        rRow.DATENBANK, 
                                        rRow.SOFTWARE);
                    }
                // Reached only when reading and copying succeed.
                fs.Close();                
            }
            catch(Exception ex) {
                // Only the original message is kept; the new Exception wraps no inner exception.
                Exception fileargumentexception = new System.Exception("Deserializing failed:" + ex.Message);
                string Filename = Zielpfad;
                fileargumentexception.Data.Add("File", Filename);
                throw fileargumentexception;
            }
            // Returns the rebuilt copy rather than the table read from the file.
            return Tabelle2;
        }

        /// <summary>
        /// Writes the whole table, its schema and rows, to the given path as SOAP using the
        /// XsdString type format that Deserialize also uses. Once the formatter has finished, the
        /// OnSerialized hook SetNewColumns runs on obj.
        /// </summary>
        public static void Serialize(KundenübersichtDataTable obj, string zielpfad) {
            
            try {
                // FileMode.Create makes a new file or truncates an existing one, so a previous
                // file at this path is replaced.
                System.IO.FileStream fs = new System.IO.FileStream(zielpfad, System.IO.FileMode.Create);
                // Erzeuge einen SOAP-Formatter - er sorgt für die Serialisierung
                System.Runtime.Serialization.Formatters.Soap.SoapFormatter formatter = new System.Runtime.Serialization.Formatters.Soap.SoapFormatter();
                // Der Soap-Formatter erhält einen Type-Style 
                formatter.TypeFormat = System.Runtime.Serialization.Formatters.FormatterTypeStyle.XsdString;
                // Der Soap-Formatter erhält das Objekt, welches serialisiert werden soll
                formatter.Serialize(fs, obj);
                // Reached only when serialization succeeds.
                fs.Close();
            }
            catch {
                // Any failure is replaced by this fixed message, with the path in Data["File"] and
                // no details of the original exception.
                Exception fileargumentexception = new System.Exception("Serialzing failed");
                string Filename = zielpfad;
                fileargumentexception.Data.Add("File", Filename);
                throw fileargumentexception;
            }
        }
    }
}
