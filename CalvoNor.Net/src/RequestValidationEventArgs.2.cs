using System;

namespace CalvoNor.Net
{
    /// <summary>
    /// Parameter für Event welches Änderungen am Tauscher auf Zulässigkeit überprüft
    /// </summary>
    internal sealed class RequestValidationEventArgs : EventArgs
    {
        /// <summary>
        /// Falls <code>true</code> wurde die Validierung abgebrochen
        /// </summary>
        public Boolean IsCanceled
        {
            get { return m_Canceled; }
            set { m_Canceled = value; }
        }
        /// <summary>
        /// Starts false; a handler sets it to true to cancel.
        /// </summary>
        private Boolean m_Canceled = false;
    }
}
