/*
 * Shows an info document for the given file name: InfoFileLoader resolves it against a fixed web
 * address to a local path, and that path is opened with the shell's default handler. A localized
 * warning box appears when no path comes back or anything throws.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace CalvoNor.Net
{
    internal class InfoFileOpener
    {
        public static void ShowInfoFile(string fileName)
        {
            var cur = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                var webpage = @"http://www.info-files.example/info";
                var fpath = InfoFileLoader.GetInfoFile(webpage, fileName);
                if (!string.IsNullOrEmpty(fpath))
                {
                    Process.Start(fpath);
                }
                else
                {
                    // The previous cursor is restored before each message box so that no wait
                    // cursor shows during the warning. The finally block restores it on every
                    // path.
                    Cursor.Current = cur;
                    MessageBox.Show(TextService.Get("Allgemein.FehlerBeimLaden"), "Winpoly.Net", MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                }
            }
            catch (Exception)
            {
                Cursor.Current = cur;
                MessageBox.Show(TextService.Get("Allgemein.FehlerBeimLaden"), "Winpoly.Net", MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
            }
            finally
            {
                Cursor.Current = cur;
            }
        }
    }
}
