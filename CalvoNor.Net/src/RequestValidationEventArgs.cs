/*
 * Event arguments with one settable flag through which a handler marks a requested validation as
 * canceled.
 */
using System;
using System.Windows.Forms;

namespace CalvoNor.Net
{
    internal sealed class RequestValidationEventArgs : EventArgs
    {
        private bool m_Canceled;

        public bool IsCanceled
        {
            get
            { return m_Canceled; }
            set
            { m_Canceled = value; }
        }

        public RequestValidationEventArgs()
        { }
    }
}
