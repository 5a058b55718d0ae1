/*
 * Gives typed read access to one row of the Kundenübersicht table. Each property looks up its
 * column by name. It turns DBNull into null for text columns and into false for flag columns, and
 * otherwise casts the stored value. All properties are read-only, so writing has to go through the
 * base DataRow indexer.
 */
namespace CalvoNor.Net
{
    using System;
    using System.Data;

    /// <summary>
    ///Represents strongly named DataRow class (Kundenübersicht; DBNull gives null or false).
    ///</summary>
    public class KundenübersichtRow : global::System.Data.DataRow
    {
        /// <summary>
        /// Handler shape for row change notifications. The event argument carries the affected row
        /// and its DataRowAction.
        /// </summary>
        public delegate void KundenübersichtRowChangeEventHandler(object sender, KundenübersichtRowChangeEvent e);

        /// <summary>
        /// Internal because a DataRowBuilder is only handed out by a DataTable when it creates a
        /// row, so rows come from their table rather than from direct construction.
        /// </summary>
        internal KundenübersichtRow(global::System.Data.DataRowBuilder rb) :
                base(rb)
        {
        }

        /// <summary>
        /// If the column holds anything other than a string or DBNull, the cast throws
        /// InvalidCastException. If the column name is missing from the table, the indexer throws.
        /// </summary>
        public string KD_KENNER { get { return this["KD_KENNER"] is DBNull ? null : (string)this["KD_KENNER"]; } }
        public string KUNDE { get { return this["KUNDE"] is DBNull ? null : (string)this["KUNDE"]; } }
        public string SACHBEARBEITER { get { return this["SACHBEARBEITER"] is DBNull ? null : (string)this["SACHBEARBEITER"]; } }
        public string EMAIL { get { return this["EMAIL"] is DBNull ? null : (string)this["EMAIL"]; } }
        public string WÄHRUNG { get { return this["WÄHRUNG"] is DBNull ? null : (string)this["WÄHRUNG"]; } }
        /// <summary>
        /// Flag columns read DBNull as false, so an unset flag cannot be told apart from a stored
        /// false.
        /// </summary>
        public bool AN { get { return this["AN"] is DBNull ? false : (bool)this["AN"]; } }
        public string AN_VERSION { get { return this["AN_VERSION"] is DBNull ? null : (string)this["AN_VERSION"]; } }
        /// <summary>
        /// The dates are kept as text rather than DateTime, so no parsing or culture conversion
        /// happens here.
        /// </summary>
        public string AN_DATUM { get { return this["AN_DATUM"] is DBNull ? null : (string)this["AN_DATUM"]; } }
        public bool CA { get { return this["CA"] is DBNull ? false : (bool)this["CA"]; } }
        public string CA_VERSION { get { return this["CA_VERSION"] is DBNull ? null : (string)this["CA_VERSION"]; } }
        public string CA_DATUM { get { return this["CA_DATUM"] is DBNull ? null : (string)this["CA_DATUM"]; } }
        public bool VB { get { return this["VB"] is DBNull ? false : (bool)this["VB"]; } }
        public string VB_VERSION { get { return this["VB_VERSION"] is DBNull ? null : (string)this["VB_VERSION"]; } }
        public string VB_DATUM { get { return this["VB_DATUM"] is DBNull ? null : (string)this["VB_DATUM"]; } }
        public bool AC { get { return this["AC"] is DBNull ? false : (bool)this["AC"]; } }
        public string AC_VERSION { get { return this["AC_VERSION"] is DBNull ? null : (string)this["AC_VERSION"]; } }
        public string AC_DATUM { get { return this["AC_DATUM"] is DBNull ? null : (string)this["AC_DATUM"]; } }
        public bool RP { get { return this["RP"] is DBNull ? false : (bool)this["RP"]; } }
        public string RP_VERSION { get { return this["RP_VERSION"] is DBNull ? null : (string)this["RP_VERSION"]; } }
        public string RP_DATUM { get { return this["RP_DATUM"] is DBNull ? null : (string)this["RP_DATUM"]; } }
        public string KONSTANTEN { get { return this["KONSTANTEN"] is DBNull ? null : (string)this["KONSTANTEN"]; } }
        public string DATENBANK { get { return this["DATENBANK"] is DBNull ? null : (string)this["DATENBANK"]; } }
        public string SOFTWARE { get { return this["SOFTWARE"] is DBNull ? null : (string)this["SOFTWARE"]; } }
    }
}
