/*
 * Carries the row and the DataRowAction of a change to a Kundenübersicht row. Both are set once in
 * the constructor and can only be read afterwards. The class matches the handler delegate declared
 * in KundenübersichtRow.
 */
namespace CalvoNor.Net
{
    using System;
    using System.Data;

    /// <summary>
    ///Row event argument class
    ///</summary>
    public class KundenübersichtRowChangeEvent : global::System.EventArgs
    {

        private KundenübersichtRow eventRow;

        private global::System.Data.DataRowAction eventAction;

        public KundenübersichtRowChangeEvent(KundenübersichtRow row, global::System.Data.DataRowAction action)
        {
            this.eventRow = row;
            this.eventAction = action;
        }

        public KundenübersichtRow Row
        {
            get
            {
                return this.eventRow;
            }
        }

        public global::System.Data.DataRowAction Action
        {
            get
            {
                return this.eventAction;
            }
        }
    }
}
