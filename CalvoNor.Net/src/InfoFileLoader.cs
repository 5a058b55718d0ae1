/*
 * Downloads a named file from a URL folder into DownloadedInfoFiles under the common application
 * data folder. It returns the local path, or null if the download fails.
 */
using System;
using System.IO;
using System.Net;

namespace CalvoNor.Net
{
  internal class InfoFileLoader
  {
    public static string GetInfoFile(string documentUrlPath, string fileName)
    {
      string folder = Path.Combine(AllgemeineParameter.CurrentCommonApplicationData, "DownloadedInfoFiles");
      string localPath = Path.Combine(folder, fileName);
      string remoteUri = documentUrlPath + "/" + fileName;

      // vorhandene Datei löschen
      if (File.Exists(localPath))
        try
        {
          File.Delete(localPath);
        }
        catch (Exception)
        {
          // If the old copy cannot be deleted, its path is returned without downloading.
          return (localPath);
        }

      WebClient myWebClient = new WebDownload();

      // Built outside the try, so a malformed URL throws to the caller.
      Uri myUri = new Uri(remoteUri);
      try
      {
        if (!Directory.Exists(folder))
          Directory.CreateDirectory(folder);

        myWebClient.DownloadFile(myUri, localPath);

        return (localPath);
      }
      catch (Exception)
      {
        return (null);
      }
      finally
      {
        myWebClient.Dispose();
      }
    }

    internal class WebDownload : WebClient
    {
      public int Timeout { get; set; }


      /// <summary>
      /// The default request timeout is 6000 ms.
      /// </summary>
      public WebDownload()
        : this(6 * 1000)
      {
      }

      public WebDownload(int timeout)
      {
        Timeout = timeout;
      }

      protected override WebRequest GetWebRequest(Uri address)
      {
        var request = base.GetWebRequest(address);
        // Applies the timeout to each request the client creates.
        if (request != null)
          request.Timeout = Timeout;
        return (request);
      }
    }
  }
}
