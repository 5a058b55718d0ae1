/*
 * Fetches an info PDF through PdfFileLoader from a base path and opens it with the platform's
 * document handler, showing a wait cursor meanwhile. An empty path or any exception leads to a
 * localized warning box, and the finally block restores the cursor in every case.
 */
namespace CalvoNor.Net
{
    using System;
    using System.Diagnostics;
    using System.Windows.Forms;

    /// <summary>
    /// Provide processes to open known PDF files online
    /// </summary>
    internal class PdfFileOpener
    {
        public static void ShowInfoFile(string fileName, string basePath = "https://download.vendor.example/info")
        {

            var original = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                var filePath = PdfFileLoader.GetInfoFile(basePath, fileName);

                if (!string.IsNullOrEmpty(filePath))
                {
                    // Mono runs no handler for a document; the desktop's is xdg-open.
                    if (Environment.OSVersion.Platform == PlatformID.Unix)
                        Process.Start("xdg-open", "\"" + filePath + "\"");
                    else
                        Process.Start(filePath);
                }
                else
                {
                    // The cursor is restored before the modal box so no wait cursor shows while
                    // the warning is open; finally restores it once more.
                    Cursor.Current = original;
                    MessageBox.Show(TextService.Get("Allgemein.FehlerBeimLaden"), "Winpoly.Net", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception)
            {
                Cursor.Current = original;
                MessageBox.Show(TextService.Get("Allgemein.FehlerBeimLaden"), "Winpoly.Net", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                Cursor.Current = original;
            }
        }
    }
}
