/*
 * Carries the row and its DataRowAction for the typed KundentypenRow events raised by
 * KundentypenDataTable's row change overrides. Both values are fixed by the constructor and
 * exposed read-only.
 */
namespace CalvoNor.Net
{
    using System;
    using System.Data;

    /// <summary>
    ///Row event argument class
    ///</summary>
    public class KundentypenRowChangeEvent : global::System.EventArgs
    {

        private KundentypenRow eventRow;

        private global::System.Data.DataRowAction eventAction;

        public KundentypenRowChangeEvent(KundentypenRow row, global::System.Data.DataRowAction action)
        {
            this.eventRow = row;
            this.eventAction = action;
        }

        public KundentypenRow Row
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
