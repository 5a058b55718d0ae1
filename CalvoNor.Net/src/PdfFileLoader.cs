/*
 * Downloads an info file from a URL folder into DownloadedInfoFiles under the current user path
 * and returns the local path. Every call tries a fresh download. WebDownload adds a per-request
 * timeout to WebClient.
 */
namespace CalvoNor.Net
{
    using System;
    using System.IO;
    using System.Net;

    /// <summary>
    /// Stellt den Weg zum Öffnen von "schwebenden" Infodateien des Programms bereit.
    /// </summary>
    internal class PdfFileLoader
    {
        public static string GetInfoFile(string documentUrlPath, string fileName)
        {
            string directory = Path.Combine(AllgemeineParameter.CurrentUserPath, "DownloadedInfoFiles");
            string filePath = Path.Combine(directory, fileName);
            // Joined with "/", so documentUrlPath is expected without a trailing slash; for
            // example, "X/docs" and "a.pdf" give "X/docs/a.pdf".
            string address = documentUrlPath + "/" + fileName;

            if (File.Exists(filePath))
            {
                try
                {
                    // Deleted first, so a failed download cannot leave the old copy looking
                    // current.
                    File.Delete(filePath);
                }
                catch (Exception)
                {
                    // If the old copy cannot be deleted, its path is returned and nothing is
                    // downloaded.
                    return filePath;
                }
            }

            WebClient webclient = new WebDownload();
            Uri uri = new Uri(address);

            try
            {
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                webclient.DownloadFile(uri, filePath);
                return filePath;
            }
            catch (Exception)
            {
                // Any failure inside the try, including a timeout, gives null, and by then any
                // older copy is already gone. The Uri is built outside the try, so a malformed
                // address throws to the caller instead.
                return null;
            }
            finally
            {
                webclient.Dispose();
            }
        }

        internal class WebDownload : WebClient
        {
            /// <summary>
            /// Time in milliseconds
            /// </summary>
            public int Timeout { get; set; }

            /// <summary>
            /// The default timeout is 6000 ms.
            /// </summary>
            public WebDownload() : this(6000) { }

            public WebDownload(int timeout)
            {
                this.Timeout = timeout;
            }

            protected override WebRequest GetWebRequest(Uri address)
            {
                var request = base.GetWebRequest(address);
                if (request != null)
                {
                    // Applied to every request WebClient creates, because WebClient has no timeout
                    // setting of its own.
                    request.Timeout = this.Timeout;
                }

                return request;
            }
        }
    }
}
