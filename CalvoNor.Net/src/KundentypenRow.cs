/*
 * Gives typed access to one row of a KundentypenDataTable through the table's cached column
 * fields. Getters treat DBNull differently by column. KUNDTYP, GEAENDERTAM and TAUSCHERLISTE
 * return null, the four size columns return 0.0, and POSNO and BEMERKUNG throw
 * StrongTypingException. The Is…Null and Set…Null methods test or store DBNull for single columns.
 * Rows are created by the table's NewRowFromBuilder, which the constructor's cast requires.
 */
using System;
namespace CalvoNor.Net
{
    using System;
    using System.Data;
    using System.Collections.Generic;
    /// <summary>
    ///Represents strongly named DataRow class.
    ///</summary>
    public class KundentypenRow : global::System.Data.DataRow
    {

        /// <summary>
        /// Cached once in the constructor. Every accessor goes through its column fields, so
        /// InitClass or InitVars must have set them.
        /// </summary>
        private KundentypenDataTable tableKundentypen;

        /// <summary>
        /// Beliebige Tags, die nicht serialisiert werden.
        /// </summary>
        public object Tag { get; set; }

        internal KundentypenRow(global::System.Data.DataRowBuilder rb) :
                base(rb)
        {
            // The cast fails for a row built for any other table type.
            this.tableKundentypen = ((KundentypenDataTable)(this.Table));
        }

        public string POSNO
        {
            get
            {
                try
                {
                    // A DBNull value makes this cast throw InvalidCastException, which is reported
                    // as StrongTypingException; check IsPOSNONull before reading.
                    return ((string)(this[this.tableKundentypen.POSNOColumn]));
                }
                catch (global::System.InvalidCastException e)
                {
                    throw new global::System.Data.StrongTypingException("The value for column \'POSNO\' in table \'Kundentypen\' is DBNull.", e);
                }
            }
            set
            {
                this[this.tableKundentypen.POSNOColumn] = value;
            }
        }

        public string KUNDTYP
        {
            get
            {
                try
                {
                    // Returns null for DBNull instead of throwing, unlike POSNO and BEMERKUNG.
                    if (this[this.tableKundentypen.KUNDTYPColumn] is System.DBNull)
                    {
                        return null;
                    }

                    return ((string)(this[this.tableKundentypen.KUNDTYPColumn]));
                }
                catch (global::System.InvalidCastException e)
                {
                    throw new global::System.Data.StrongTypingException("The value for column \'KUNDTYP\' in table \'Kundentypen\' is DBNull.", e);
                }
            }
            set
            {
                this[this.tableKundentypen.KUNDTYPColumn] = value;
            }
        }

        public double BREITE
        {
            get
            {
                try
                {
                    // DBNull reads as 0.0, so a missing width cannot be told apart from a stored
                    // zero without IsBREITENull.
                    if (this.IsBREITENull())
                    {
                        return 0.0;
                    }

                    return ((double)(this[this.tableKundentypen.BREITEColumn]));
                }
                catch (global::System.InvalidCastException e)
                {
                    throw new global::System.Data.StrongTypingException("The value for column \'BREITE\' in table \'Kundentypen\' is DBNull.", e);
                }
            }
            set
            {
                this[this.tableKundentypen.BREITEColumn] = value;
            }
        }

        public double HOEHE
        {
            get
            {
                try
                {
                    // Same rule as BREITE: DBNull reads as 0.0, here and in both ABZ getters
                    // below.
                    if (this.IsHOEHENull())
                    {
                        return 0.0;
                    }

                    return ((double)(this[this.tableKundentypen.HOEHEColumn]));
                }
                catch (global::System.InvalidCastException e)
                {
                    throw new global::System.Data.StrongTypingException("The value for column \'HOEHE\' in table \'Kundentypen\' is DBNull.", e);
                }
            }
            set
            {
                this[this.tableKundentypen.HOEHEColumn] = value;
            }
        }

        public double ABZ_HOEHE
        {
            get
            {
                try
                {
                    if (this.IsABZ_HOEHENull())
                    {
                        return 0.0;
                    }

                    return ((double)(this[this.tableKundentypen.ABZ_HOEHEColumn]));
                }
                catch (global::System.InvalidCastException e)
                {
                    throw new global::System.Data.StrongTypingException("The value for column \'ABZ_HOEHE\' in table \'Kundentypen\' is DBNull.", e);
                }
            }
            set
            {
                this[this.tableKundentypen.ABZ_HOEHEColumn] = value;
            }
        }

        public double ABZ_BREITE
        {
            get
            {
                try
                {
                    if (this.IsABZ_BREITENull())
                    {
                        return 0.0;
                    }

                    return ((double)(this[this.tableKundentypen.ABZ_BREITEColumn]));
                }
                catch (global::System.InvalidCastException e)
                {
                    throw new global::System.Data.StrongTypingException("The value for column \'ABZ_BREITE\' in table \'Kundentypen\' is DBNull.", e);
                }
            }
            set
            {
                this[this.tableKundentypen.ABZ_BREITEColumn] = value;
            }
        }

        public string BEMERKUNG
        {
            get
            {
                try
                {
                    // As with POSNO, DBNull throws here; use IsBEMERKUNGNull before reading.
                    return ((string)(this[this.tableKundentypen.BEMERKUNGColumn]));
                }
                catch (global::System.InvalidCastException e)
                {
                    throw new global::System.Data.StrongTypingException("The value for column \'BEMERKUNG\' in table \'Kundentypen\' is DBNull.", e);
                }
            }
            set
            {
                this[this.tableKundentypen.BEMERKUNGColumn] = value;
            }
        }

        public DateTime? GEAENDERTAM
        {
            get
            {
                try
                {
                    object result = this[this.tableKundentypen.GEAENDERTAMColumn];
                    // DBNull.Value is a single shared instance, so this reference comparison
                    // detects an empty column.
                    return result == DBNull.Value ? (DateTime?)null : (DateTime?)result;
                }
                catch (global::System.InvalidCastException e)
                {
                    throw new global::System.Data.StrongTypingException("The value for column \'GEAENDERTAM\' in table \'Kundentypen\' is DBNull.", e);
                }
            }
            set
            {
                // Null is stored as DBNull, which the getter maps back to null.
                if (value == null)
                {
                    this[this.tableKundentypen.GEAENDERTAMColumn] = Convert.DBNull;
                }
                else
                {
                    this[this.tableKundentypen.GEAENDERTAMColumn] = value.Value;
                }
            }
        }

        internal List<TauscherWrapper> TAUSCHERLISTE
        {
            get
            {
                try
                {
                    object result = this[this.tableKundentypen.TAUSCHERLISTEColumn];
                    // Returns the stored list, or null for DBNull. A value of another type in the
                    // object column ends in StrongTypingException.
                    return result == DBNull.Value ? null : (List<TauscherWrapper>)result;
                }
                catch (global::System.InvalidCastException e)
                {
                    throw new global::System.Data.StrongTypingException("The value for column \'TAUSCHERLISTE\' in table \'Kundentypen\' is DBNull.", e);
                }
            }

            set
            {
                this[this.tableKundentypen.TAUSCHERLISTEColumn] = value;
            }
        }

        public bool HatTAUSCHERLISTE()
        {
            // True only when the column is neither DBNull nor a null reference. An empty list
            // still counts as present, which is why Serialize also checks Count.
            return !this.IsTAUSCHERLISTENull() && this.TAUSCHERLISTE != null;
        }

        public bool IsTAUSCHERLISTENull()
        {
            return this.IsNull(this.tableKundentypen.TAUSCHERLISTEColumn);
        }

        public void SetTAUSCHERLISTENull()
        {
            // After this, Serialize writes no Dimensionings element for the row.
            this[this.tableKundentypen.TAUSCHERLISTEColumn] = Convert.DBNull;
        }

        public bool IsPOSNONull()
        {
            return this.IsNull(this.tableKundentypen.POSNOColumn);
        }

        public void SetPOSNONull()
        {
            this[this.tableKundentypen.POSNOColumn] = Convert.DBNull;
        }

        public bool IsKUNDTYPNull()
        {
            return this.IsNull(this.tableKundentypen.KUNDTYPColumn);
        }

        public void SetKUNDTYPNull()
        {
            this[this.tableKundentypen.KUNDTYPColumn] = Convert.DBNull;
        }

        public bool IsBREITENull()
        {
            return this.IsNull(this.tableKundentypen.BREITEColumn);
        }

        public void SetBREITENull()
        {
            this[this.tableKundentypen.BREITEColumn] = Convert.DBNull;
        }

        public bool IsHOEHENull()
        {
            return this.IsNull(this.tableKundentypen.HOEHEColumn);
        }

        public void SetHOEHENull()
        {
            this[this.tableKundentypen.HOEHEColumn] = Convert.DBNull;
        }

        public bool IsABZ_HOEHENull()
        {
            return this.IsNull(this.tableKundentypen.ABZ_HOEHEColumn);
        }

        public void SetABZ_HOEHENull()
        {
            this[this.tableKundentypen.ABZ_HOEHEColumn] = Convert.DBNull;
        }

        public bool IsABZ_BREITENull()
        {
            return this.IsNull(this.tableKundentypen.ABZ_BREITEColumn);
        }

        public void SetABZ_BREITENull()
        {
            this[this.tableKundentypen.ABZ_BREITEColumn] = Convert.DBNull;
        }

        public bool IsBEMERKUNGNull()
        {
            return this.IsNull(this.tableKundentypen.BEMERKUNGColumn);
        }

        public void SetBEMERKUNGNull()
        {
            this[this.tableKundentypen.BEMERKUNGColumn] = Convert.DBNull;
        }

        /// <summary>
        /// Handler type for the four typed row events of KundentypenDataTable.
        /// </summary>
        public delegate void KundentypenRowChangeEventHandler(object sender, KundentypenRowChangeEvent e);
    }
}
