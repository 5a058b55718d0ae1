/*
 * Holds a customer's per-position factor table in a typed DataTable and saves or loads it in two
 * ways. Each row carries a position number, a text of at most 40 characters, a factor F and
 * optional per-row currency data, while customer-wide header values (ID, name, series, currency,
 * version, date, EUR and CHF factors, terms) live in plain fields on the table. Serialize and
 * Deserialize write the DataTable itself through a SOAP formatter. The Confident pair instead
 * copies the header and the live rows into a KFE snapshot of KFER records sorted by position
 * number, stores that with a binary formatter, and on loading rebuilds a fresh table from the
 * snapshot row by row.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;

namespace CalvoNor.Net
{
	/// <summary>
	/// Represents the strongly named DataTable class.
	/// </summary>
	[Serializable()]
	public class KundenfaktorenDataTable : DataTable, System.Collections.IEnumerable
	{
		/// <summary>
		/// Column fields are set by InitClass for a new table and rebound by name through InitVars
		/// after deserialization or cloning; the row accessors reach the columns only through these
		/// fields.
		/// </summary>
		private DataColumn columnPOSNO;
		private DataColumn columnTTP;
		private DataColumn columnF;
		private DataColumn columnWaehrung;
		private DataColumn columnCHFFaktor;
		private DataColumn columnEURFaktor;

        /// <summary>
        /// Header values for the whole table, kept outside the columns; DeserializeConfident and
        /// KFE.Fill copy them field by field.
        /// </summary>
        private string name = "";
        private string f0 = "";
        private string f1 = "";
        private string f2 = "";
        private string f3 = "";
        [OptionalField]
        private int f4 = new int();
        [OptionalField]
        private DateTime datum = new DateTime(2000, 1, 1);
        [OptionalField]
        private Nullable<float> währungsFaktor_EUR;
        [OptionalField]
        private Nullable<float> währungsFaktor_CHF;
        [OptionalField]
        private string lieferbedingungen;
        [OptionalField]
        private string zahlungsbedingungen;

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }
        /// <summary>
        /// KundenID, KundenName, Baureihe, Währung and Version map onto f0 to f4, the same slots
        /// KFE uses.
        /// </summary>
        public string KundenID
        {
            get { return this.f0; }
            set { this.f0 = value; }
        }
        public string KundenName
        {
            get { return this.f1; }
            set { this.f1 = value; }
        }
        public string Baureihe
        {
            get { return this.f2; }
            set { this.f2 = value; }
        }
        public string Währung
        {
            get { return this.f3; }
            set { this.f3 = value; }
        }
        public int Version
        {
            get { return this.f4; }
            set { this.f4 = value; }
        }
        public Nullable<float> WährungsFaktor_EUR
        {
            get { return this.währungsFaktor_EUR; }
            set { this.währungsFaktor_EUR = value; }
        }
        public Nullable<float> WährungsFaktor_CHF
        {
            get { return this.währungsFaktor_CHF; }
            set { this.währungsFaktor_CHF = value; }
        }
        public string Lieferbedingungen
        {
            get { return this.lieferbedingungen; }
            set { this.lieferbedingungen = value; }
        }
        public string Zahlungsbedingungen
        {
            get { return this.zahlungsbedingungen; }
            set { this.zahlungsbedingungen = value; }
        }
        public DateTime Datum
        {
            get { return this.datum; }
            set { this.datum = value; }
        }
		/// <summary>
		/// Creates an empty table named Kundenfaktoren with all six columns; CreateInstance calls
		/// this when a clone is made.
		/// </summary>
		public KundenfaktorenDataTable()
		{
			this.TableName = "Kundenfaktoren";
			this.BeginInit();
			this.InitClass();
			this.EndInit();
		}
		
		/// <summary>
		/// Copies only table-level settings from another table, taking CaseSensitive, Locale and
		/// Namespace only where they differ from the source's DataSet; the source must belong to a
		/// DataSet, since its DataSet is read without a null check.
		/// </summary>
		internal KundenfaktorenDataTable(DataTable table)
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

		/// <summary>
		/// Used by the formatter when a serialized table is read: the base restores the columns,
		/// and InitVars then binds the column fields to them by name.
		/// </summary>
		protected KundenfaktorenDataTable(SerializationInfo info, StreamingContext context) : 
				base(info, context)
		{
			this.InitVars();
		}
		
		public DataColumn POSNOColumn
		{
			get
			{
				return this.columnPOSNO;
			}
		}
		
		public DataColumn TTPColumn
		{
			get
			{
				return this.columnTTP;
			}
		}
		
		public DataColumn FColumn
		{
			get
			{
				return this.columnF;
			}
		}
		
		public DataColumn WaehrungColumn
		{
			get
			{
				return this.columnWaehrung;
			}
		}

		public DataColumn CHFFaktorColumn
		{
			get
			{
				return this.columnCHFFaktor;
			}
		}

		public DataColumn EURFaktorColumn
		{
			get
			{
				return this.columnEURFaktor;
			}
		}

		/// <summary>
		/// Counts every row in Rows, so rows marked Deleted but not yet accepted are included;
		/// KFE.Fill filters them out.
		/// </summary>
		public int Count
		{
			get
			{
				return this.Rows.Count;
			}
		}
		
		/// <summary>
		/// Casts the row at the index; Rows throws for an index outside 0 to Count - 1.
		/// </summary>
		public KundenfaktorenRow this[int index]
		{
			get
			{
				return ((KundenfaktorenRow)(this.Rows[index]));
			}
		}
		
		public event KundenfaktorenRow.KundenfaktorenRowChangeEventHandler KundenfaktorenRowChanging;
		
		public event KundenfaktorenRow.KundenfaktorenRowChangeEventHandler KundenfaktorenRowChanged;
		
		public event KundenfaktorenRow.KundenfaktorenRowChangeEventHandler KundenfaktorenRowDeleting;
		
		public event KundenfaktorenRow.KundenfaktorenRowChangeEventHandler KundenfaktorenRowDeleted;

		/// <summary>
		/// Any failure, such as a row that already belongs to a table, is shown in a message box
		/// and is not passed on to the caller.
		/// </summary>
		public void AddKundenfaktorenRow(KundenfaktorenRow row)
		{
            try
            {
                this.Rows.Add(row);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
		}
		
		/// <summary>
		/// Fills only the first three columns through ItemArray, so Waehrung, CHFFaktor and
		/// EURFaktor stay null. For example, (10, "Motor", 1.25) gives a row with POSNO 10, TTP
		/// Motor and F 1.25. Unlike the overload above, errors from Rows.Add reach the caller.
		/// </summary>
		public KundenfaktorenRow AddKundenfaktorenRow(int POSNO, string TTP, double F)
		{
			KundenfaktorenRow rowKundenfaktorenRow = ((KundenfaktorenRow)(this.NewRow()));
			object[] columnValuesArray = new object[] {
					POSNO,
					TTP,
					F};
			rowKundenfaktorenRow.ItemArray = columnValuesArray;
			this.Rows.Add(rowKundenfaktorenRow);
			return rowKundenfaktorenRow;
		}
		
		public virtual IEnumerator GetEnumerator()
		{
			return this.Rows.GetEnumerator();
		}
		
		/// <summary>
		/// The base clone copies the schema into a table from CreateInstance; InitVars then rebinds
		/// the column fields so rows of the clone use its own columns. The header fields are not
		/// copied and start at their defaults.
		/// </summary>
		public override DataTable Clone()
		{
			KundenfaktorenDataTable cln = ((KundenfaktorenDataTable)(base.Clone()));
			cln.InitVars();
			return cln;
		}
		
		protected override DataTable CreateInstance()
		{
			return new KundenfaktorenDataTable();
		}
		
		/// <summary>
		/// Looks each column up by name, so these names must match those in InitClass and in any
		/// stored table.
		/// </summary>
		internal void InitVars()
		{
			this.columnPOSNO = base.Columns["POSNO"];
			this.columnTTP = base.Columns["TTP"];
			this.columnF = base.Columns["F"];
			this.columnWaehrung = base.Columns["Waehrung"];
			this.columnCHFFaktor = base.Columns["CHFFaktor"];
			this.columnEURFaktor = base.Columns["EURFaktor"];
		}
		
		private void InitClass()
		{
			this.columnPOSNO = new DataColumn("POSNO", typeof(int), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnPOSNO);
			this.columnTTP = new DataColumn("TTP", typeof(string), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnTTP);
			this.columnF = new DataColumn("F", typeof(double), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnF);
			// Values longer than 40 characters are rejected by the column.
			this.columnTTP.MaxLength = 40;
			// Optional per-row currency and currency factors; they override those of the table.
			this.columnWaehrung = new DataColumn("Waehrung", typeof(string), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnWaehrung);
			this.columnCHFFaktor = new DataColumn("CHFFaktor", typeof(double), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnCHFFaktor);
			this.columnEURFaktor = new DataColumn("EURFaktor", typeof(double), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnEURFaktor);
		}
		
		public KundenfaktorenRow NewKundenfaktorenRow()
		{
			return ((KundenfaktorenRow)(this.NewRow()));
		}
		
		/// <summary>
		/// Makes NewRow and the table's own row creation produce KundenfaktorenRow objects, which
		/// the casts throughout this class rely on.
		/// </summary>
		protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
		{
			return new KundenfaktorenRow(builder);
		}
		
		protected override Type GetRowType()
		{
			return typeof(KundenfaktorenRow);
		}
		
		/// <summary>
		/// Each of these overrides lets the base raise its untyped event first, then raises the
		/// typed event with the row cast to KundenfaktorenRow and the same action.
		/// </summary>
		protected override void OnRowChanged(DataRowChangeEventArgs e)
		{
			base.OnRowChanged(e);
			if ((this.KundenfaktorenRowChanged != null))
			{
				this.KundenfaktorenRowChanged(this, new KundenfaktorenRowChangeEvent(((KundenfaktorenRow)(e.Row)), e.Action));
			}
		}
		
		protected override void OnRowChanging(DataRowChangeEventArgs e)
		{
			base.OnRowChanging(e);
			if ((this.KundenfaktorenRowChanging != null))
			{
				this.KundenfaktorenRowChanging(this, new KundenfaktorenRowChangeEvent(((KundenfaktorenRow)(e.Row)), e.Action));
			}
		}
		
		protected override void OnRowDeleted(DataRowChangeEventArgs e)
		{
			base.OnRowDeleted(e);
			if ((this.KundenfaktorenRowDeleted != null))
			{
				this.KundenfaktorenRowDeleted(this, new KundenfaktorenRowChangeEvent(((KundenfaktorenRow)(e.Row)), e.Action));
			}
		}
		
		protected override void OnRowDeleting(DataRowChangeEventArgs e)
		{
			base.OnRowDeleting(e);
			if ((this.KundenfaktorenRowDeleting != null))
			{
				this.KundenfaktorenRowDeleting(this, new KundenfaktorenRowChangeEvent(((KundenfaktorenRow)(e.Row)), e.Action));
			}
		}

		public void RemoveKundenfaktorenRow(KundenfaktorenRow row)
		{
			this.Rows.Remove(row);
		}
		
		/// <summary>
		/// Reads a whole DataTable written by Serialize through a SOAP formatter using
		/// SimpleBinder. Any failure, including a missing file or a stored object of another type,
		/// is replaced by an exception with the message Deserializing failed and the path under the
		/// key File in its Data.
		/// </summary>
		public static KundenfaktorenDataTable Deserialize(string Zielpfad)
		{
			KundenfaktorenDataTable tmp = new KundenfaktorenDataTable();
			try
			{
				FileStream fs = new FileStream(Zielpfad, FileMode.Open, FileAccess.Read);
				SoapFormatter sf = new SoapFormatter();
				// Reader and writer both use the XsdString type format, so the two settings stay
				// matched.
				sf.TypeFormat=System.Runtime.Serialization.Formatters.FormatterTypeStyle.XsdString;
				sf.Binder = new SimpleBinder();
				tmp = (KundenfaktorenDataTable)sf.Deserialize(fs);
				fs.Close();
			}
			catch
			{
                Exception fe = new Exception("Deserializing failed");
                String fi = Zielpfad;
                fe.Data.Add("File", fi);
                throw fe;
			}
			return tmp;
		}
		
		public static void Serialize(KundenfaktorenDataTable obj, string Zielpfad)
		{
			try
			{
				// The path Standard is a no-op: nothing is written and no error is raised.
				if (Zielpfad=="Standard")
					return;
				// FileMode.Create replaces any existing file at the path.
				FileStream fs = new FileStream(Zielpfad, FileMode.Create);
				SoapFormatter sf = new SoapFormatter();
				sf.TypeFormat=System.Runtime.Serialization.Formatters.FormatterTypeStyle.XsdString;
				sf.Serialize(fs,obj);
				fs.Close();
			}
			catch
			{
                Exception fe = new Exception("Serialzing failed");
                String fi = Zielpfad;
                fe.Data.Add("File", fi);
                throw fe;
			}
		}
	
		/// <summary>
		/// Rebuilds a table from a KFE snapshot: header values are copied first, then each KFER
		/// record becomes a row in stored order, which is ascending POSNO when the file came from
		/// KFE.Serialize. Rows are added as new rows, so their state is Added and the change events
		/// fire for each one. Any failure, including one wrapped by KFE.Deserialize, surfaces as
		/// Deserializing failed with the path under File.
		/// </summary>
		public static KundenfaktorenDataTable DeserializeConfident(string Zielpfad)
		{
            try
            {
                KundenfaktorenDataTable tmp = new KundenfaktorenDataTable();
                KFE kfe = KFE.Deserialize(Zielpfad);
                tmp.Version = kfe.Version;
                tmp.KundenID = kfe.KundenID;
                tmp.KundenName = kfe.KundenName;
                tmp.Baureihe = kfe.Baureihe;
                tmp.Währung = kfe.Währung;
                tmp.Datum = kfe.Datum;
                tmp.WährungsFaktor_EUR = kfe.WährungsFaktor_EUR;
                tmp.WährungsFaktor_CHF = kfe.WährungsFaktor_CHF;
                tmp.Lieferbedingungen = kfe.Lieferbedingungen;
                tmp.Zahlungsbedingungen = kfe.Zahlungsbedingungen;
                for (int i = 0; i < kfe.recs.Count; i++)
                {
                    KFER kfer = ((KFER)kfe.recs[i]);
                    // The three-value overload leaves the currency columns null, so they are set
                    // afterwards; a null in the record keeps the column null.
                    KundenfaktorenRow row = tmp.AddKundenfaktorenRow(kfer.POSNO, kfer.TTP, kfer.F);
                    row.Waehrung = kfer.Waehrung;
                    row.CHFFaktor = kfer.CHFFaktor;
                    row.EURFaktor = kfer.EURFaktor;
                }
                return tmp;
            }
            catch
            {
                Exception fe = new Exception("Deserializing failed");
                String fi = Zielpfad;
                fe.Data.Add("File", fi);
                throw fe;
            }
		}

		/// <summary>
		/// Writes the snapshot format read by DeserializeConfident. KFE.Serialize shows its own
		/// failures in a message box and returns normally, so those do not reach this catch.
		/// </summary>
		public static void SerializeConfident(KundenfaktorenDataTable obj, string Zielpfad)
		{
			try
			{
				// As in Serialize, the path Standard writes nothing.
				if (Zielpfad=="Standard")
					return;
                KFE.Serialize(obj, Zielpfad);
			}
			catch
			{
                Exception fe = new Exception("Serialzing failed");
                String fi = Zielpfad;
                fe.Data.Add("File", fi);
                throw fe;
			}
		}
	}

	/// <summary>
	/// Represents strongly named DataRow class.
	/// </summary>
	public class KundenfaktorenRow : DataRow
	{
		/// <summary>
		/// Owning table, cached at construction so the accessors can reach its column fields.
		/// </summary>
		private KundenfaktorenDataTable tableKundenfaktoren;
		
		internal KundenfaktorenRow(DataRowBuilder rb) : 
				base(rb)
		{
			this.tableKundenfaktoren = ((KundenfaktorenDataTable)(this.Table));
		}
		
		/// <summary>
		/// A null cell makes the cast throw InvalidCastException, so null reads as 0 here, as an
		/// empty string for TTP and as 1 for F.
		/// </summary>
		public int POSNO
		{
			get
			{
                try
                {
                    return ((int)(this[this.tableKundenfaktoren.POSNOColumn]));
                }
                catch (InvalidCastException)
                {
                    return 0;
                }
			}
			set
			{
				this[this.tableKundenfaktoren.POSNOColumn] = value;
			}
		}
		
		public string TTP
		{
			get
			{
                try
                {
                    return ((string)(this[this.tableKundenfaktoren.TTPColumn]));
                }
                catch (InvalidCastException)
                {
                    return "";
                }
			}
			set
			{
				this[this.tableKundenfaktoren.TTPColumn] = value;
			}
		}
		
		public double F
		{
			get
			{
                try
                {
                    return ((double)(this[this.tableKundenfaktoren.FColumn]));
                }
                catch (InvalidCastException)
                {
                    return 1;
                }
			}
			set
			{
				this[this.tableKundenfaktoren.FColumn] = value;
			}
		}
		
		/// <summary>
		/// Unlike the three accessors above, the optional columns read a null cell as null and
		/// store a null value as DBNull.
		/// </summary>
		public string Waehrung
		{
			get
			{
				return this.IsNull(this.tableKundenfaktoren.WaehrungColumn) ? null : (string)this[this.tableKundenfaktoren.WaehrungColumn];
			}
			set
			{
				// A null string, or a double? without a value, boxes to null and is stored as
				// DBNull.
				this[this.tableKundenfaktoren.WaehrungColumn] = (object)value ?? System.Convert.DBNull;
			}
		}

		public double? CHFFaktor
		{
			get
			{
				return this.IsNull(this.tableKundenfaktoren.CHFFaktorColumn) ? (double?)null : (double)this[this.tableKundenfaktoren.CHFFaktorColumn];
			}
			set
			{
				this[this.tableKundenfaktoren.CHFFaktorColumn] = (object)value ?? System.Convert.DBNull;
			}
		}

		public double? EURFaktor
		{
			get
			{
				return this.IsNull(this.tableKundenfaktoren.EURFaktorColumn) ? (double?)null : (double)this[this.tableKundenfaktoren.EURFaktorColumn];
			}
			set
			{
				this[this.tableKundenfaktoren.EURFaktorColumn] = (object)value ?? System.Convert.DBNull;
			}
		}

		/// <summary>
		/// The Is...Null checks tell a stored null apart from the fallback values 0, empty string
		/// and 1 that the getters return for it.
		/// </summary>
		public bool IsPOSNONull()
		{
			return this.IsNull(this.tableKundenfaktoren.POSNOColumn);
		}
		
		/// <summary>
		/// Writing DBNull needs the column to allow nulls, which these columns do, since
		/// AllowDBNull is true by default.
		/// </summary>
		public void SetPOSNONull()
		{
			this[this.tableKundenfaktoren.POSNOColumn] = System.Convert.DBNull;
		}
		
		public bool IsTTPNull()
		{
			return this.IsNull(this.tableKundenfaktoren.TTPColumn);
		}
		
		public void SetTTPNull()
		{
			this[this.tableKundenfaktoren.TTPColumn] = System.Convert.DBNull;
		}
		
		public bool IsFNull()
		{
			return this.IsNull(this.tableKundenfaktoren.FColumn);
		}
		
		public void SetFNull()
		{
			this[this.tableKundenfaktoren.FColumn] = System.Convert.DBNull;
		}

		public delegate void KundenfaktorenRowChangeEventHandler(object sender, KundenfaktorenRowChangeEvent e);
	}
	
	/// <summary>
	/// Row event argument class
	/// </summary>
	public class KundenfaktorenRowChangeEvent : EventArgs
	{

		private KundenfaktorenRow eventRow;
		
		private DataRowAction eventAction;
		
		/// <summary>
		/// Carries the typed row and the action passed on from the base event.
		/// </summary>
		public KundenfaktorenRowChangeEvent(KundenfaktorenRow row, DataRowAction action)
		{
			this.eventRow = row;
			this.eventAction = action;
		}
		
		public KundenfaktorenRow Row
		{
			get
			{
				return this.eventRow;
			}
		}
		
		public DataRowAction Action
		{
			get
			{
				return this.eventAction;
			}
		}
	}
    /// <summary>
    /// Snapshot of the header values and the live rows, written with BinaryFormatter. That
    /// formatter stores fields by name, so renaming f0 to f4, the other fields or recs makes
    /// earlier files fail to load.
    /// </summary>
    [Serializable()]
    public class KFE
    {
        private String f0 = "";
        private String f1 = "";
        private String f2 = "";
        private String f3 = "";
        /// <summary>
        /// OptionalField lets files written without these fields load; the formatter runs neither
        /// constructors nor field initializers, so a missing datum comes back as DateTime.MinValue
        /// rather than the initializer's value.
        /// </summary>
        [OptionalField]
        private int f4 = new int();
        [OptionalField]
        private DateTime datum = new DateTime(2000, 1, 1);
        [OptionalField]
        private Nullable<float> währungsFaktor_EUR;
        [OptionalField]
        private Nullable<float> währungsFaktor_CHF;
        [OptionalField]
        private string lieferbedingungen;
        [OptionalField]
        private string zahlungsbedingungen;
        /// <summary>
        /// Holds KFER records only; DeserializeConfident casts each entry to KFER.
        /// </summary>
        public ArrayList recs = new ArrayList();
        public KFE()
        {
            
        }
        public string KundenID
        {
            get
            {
                return (f0);
            }
            set
            {
                f0 = value;
            }
        }
        public string KundenName
        {
            get
            {
                return (f1);
            }
            set
            {
                f1 = value;
            }
        }
        public string Baureihe
        {
            get
            {
                return (f2);
            }
            set
            {
                f2 = value;
            }
        }
        public string Währung
        {
            get
            {
                return (f3);
            }
            set
            {
                f3 = value;
            }
        }
        public DateTime Datum
        {
            get
            {
                return (datum);
            }
            set
            {
                datum = value;
            }
        }
        public int Version
        {
            get
            {
                return (f4);
            }
            set
            {
                f4 = value;
            }
        }
        public Nullable<float> WährungsFaktor_EUR
        {
            get
            {
                return (währungsFaktor_EUR);
            }
            set
            {
                währungsFaktor_EUR = value;
            }
        }
        public Nullable<float> WährungsFaktor_CHF
        {
            get
            {
                return (währungsFaktor_CHF);
            }
            set
            {
                währungsFaktor_CHF = value;
            }
        }
        public string Lieferbedingungen
        {
            get
            {
                return (lieferbedingungen);
            }
            set
            {
                lieferbedingungen = value;
            }
        }
        public string Zahlungsbedingungen
        {
            get
            {
                return (zahlungsbedingungen);
            }
            set
            {
                zahlungsbedingungen = value;
            }
        }
        /// <summary>
        /// Copies the header and every row not in Deleted or Detached state, replacing any earlier
        /// records, then sorts by POSNO. Deleted rows stay in Rows until changes are accepted,
        /// which is why the check is needed.
        /// </summary>
        private void Fill(KundenfaktorenDataTable t)
        {
            Version = t.Version;
            KundenID = t.KundenID;
            KundenName = t.KundenName;
            Baureihe = t.Baureihe;
            Währung = t.Währung;
            Datum = t.Datum;
            WährungsFaktor_EUR = t.WährungsFaktor_EUR;
            WährungsFaktor_CHF = t.WährungsFaktor_CHF;
            Lieferbedingungen = t.Lieferbedingungen;
            Zahlungsbedingungen = t.Zahlungsbedingungen;
            recs.Clear();
            for (int i = 0; i < t.Count; i++)
            {
                if ((t[i].RowState != DataRowState.Deleted) && (t[i].RowState != DataRowState.Detached))
                {
                    AddRec(t[i]);
                }
            }
            // ArrayList.Sort is not stable, so rows sharing a POSNO may come out in any order.
            KFESort f = new KFESort();
            recs.Sort(f);
        }
        /// <summary>
        /// Reads through the row's getters, so a null POSNO, TTP or F is stored as 0, an empty
        /// string or 1.
        /// </summary>
        private void AddRec(KundenfaktorenRow row)
        {
            KFER r = new KFER();
            r.POSNO = row.POSNO;
            r.TTP = row.TTP;
            r.F = row.F;
            r.Waehrung = row.Waehrung;
            r.CHFFaktor = row.CHFFaktor;
            r.EURFaktor = row.EURFaktor;
            recs.Add(r);
        }
        /// <summary>
        /// Builds the snapshot from the table and writes it; the Simple assembly format lets a
        /// build with a different assembly version read the file. Failures are shown in a message
        /// box and not rethrown.
        /// </summary>
        public static void Serialize(KundenfaktorenDataTable t, string Zielpfad)
        {
            try
            {
                KFE kfe = new KFE();
                kfe.Fill(t);
                FileStream fs = new FileStream(Zielpfad, FileMode.Create);
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                bf.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
                bf.Binder = new SimpleBinder();
                bf.Serialize(fs, kfe);
                fs.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Reads a KFE written by Serialize; a failure is rethrown as a new exception with the same
        /// message and the original as its inner exception. Only the snapshot is returned;
        /// DeserializeConfident builds the table from it.
        /// </summary>
        public static KFE Deserialize(string Zielpfad)
        {
            KFE tmp = new KFE();
            try
            {
                FileStream fs = new FileStream(Zielpfad, FileMode.Open, FileAccess.Read);
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                bf.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
                bf.Binder = new SimpleBinder();
                tmp = (KFE)bf.Deserialize(fs);
                fs.Close();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return tmp;
        }
    }
    /// <summary>
    /// One stored row. The public fields f0, f3 and f4 are what the formatter writes; the
    /// properties only give them the names that Fill and DeserializeConfident use.
    /// </summary>
    [Serializable()]
    public class KFER
    {
        public int f0;
        public string f3 = "";
        public double f4;
        /// <summary>
        /// These may be absent in older files and then load as null.
        /// </summary>
        [OptionalField]
        public string Waehrung;
        [OptionalField]
        public double? CHFFaktor;
        [OptionalField]
        public double? EURFaktor;
        public KFER()
        {
            
        }
        public int POSNO
        {
            get
            {
                return (f0);
            }
            set
            {
                f0 = value;
            }
        }
        public string TTP
        {
            get
            {
                return (f3);
            }
            set
            {
                f3 = value;
            }
        }
        public double F
        {
            get
            {
                return (f4);
            }
            set
            {
                f4 = value;
            }
        }
    }
    /// <summary>
    /// Orders KFER records by ascending POSNO, with equal numbers comparing as 0; any other object
    /// type throws InvalidCastException. For POSNO 20 against 10 it returns 1, so 10 sorts first.
    /// </summary>
    public class KFESort : IComparer
    {
        public int Compare(object x, object y)
        {
            KFER kx = (KFER)x;
            KFER ky = (KFER)y;
            if (kx.POSNO < ky.POSNO)
                return -1;
            if (kx.POSNO > ky.POSNO)
                return 1;
            return 0;
        }
    }
}
