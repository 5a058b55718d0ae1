/*
 * A ListView that raises its Scrolled event after the base class has processed any of the listed
 * scroll, mouse-wheel or registered window messages, so listeners can react to scrolling.
 */
using System;
using System.Windows.Forms;

namespace CalvoNor.Net
{
    internal class CompareListView : ListView
    {
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // This is checked only after base.WndProc, so handlers run once the control has
            // handled the message; other messages raise nothing.
            if (m.Msg == WM_VSCROLL
                || m.Msg == WM_HSCROLL
                || m.Msg == 0xc2c9 // 49865
                || m.Msg == WM_MOUSEWHEEL
                )
            {
                OnScroll(this, new EventArgs());
            }
        }

        public event EventHandler Scrolled;
        private const int WM_HSCROLL = 0x114; // 276
        private const int WM_VSCROLL = 0x115; // 277
        private const int WM_MOUSEWHEEL = 0x20A; // 522

        protected virtual void OnScroll(object sender, EventArgs eventArgs)
        {
            if (Scrolled != null) Scrolled(sender, eventArgs);
        }
    }
}
