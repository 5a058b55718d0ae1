// Stand-in for the program update server of Winpoly.Net (CalvoNor.Net), which cannot be had here.
// Serves the files of one folder over HTTP on 127.0.0.1, as the updater (AppUpdater, WebFileLoader)
// and the news-feed link (VersionsverlaufLabel) fetch them: <folder>/<update folder>/Winpoly.Net.Version.txt
// (one line, the file version, as /createdeploymentfiles writes it), Winpoly.Net.zip (a zip holding the
// new exe) and NewsFeed[-Ahri]-de|en.pdf; update folders: programmupdate, programmupdate_ahri,
// internerprogrammupdate, internerprogrammupdate_ahri. The program reaches it through
// <GlobalSetting name="UpdateServerUrl" value="http://127.0.0.1:<port>/"/> in GlobalSettings.xml.
// It serves the info files too (PdfFileLoader: product info sheet, counterflow type key), e.g.
// <folder>/info/02_vapobloc-eng.pdf, through <GlobalSetting name="InfoServerUrl" value="http://127.0.0.1:<port>/info"/>.
// Usage: UpdateServer <folder> [port]; without a port a free one is taken. Prints the address, then one
// line per request; runs until the process is ended.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace UpdateServer
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 1 || !Directory.Exists(args[0]))
            {
                Console.Error.WriteLine("Usage: UpdateServer <folder> [port]");
                return 2;
            }
            string root = Path.GetFullPath(args[0]);
            int port = args.Length > 1 ? int.Parse(args[1]) : FreePort();
            string url = "http://127.0.0.1:" + port + "/";

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            Console.WriteLine(url);

            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string path = Path.GetFullPath(Path.Combine(root, Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/')));
                bool found = path.StartsWith(root, StringComparison.Ordinal) && File.Exists(path);
                Console.WriteLine(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " " + (found ? 200 : 404));
                try
                {
                    if (found)
                    {
                        byte[] data = File.ReadAllBytes(path);
                        context.Response.ContentType = "application/octet-stream";
                        context.Response.ContentLength64 = data.Length;
                        context.Response.OutputStream.Write(data, 0, data.Length);
                    }
                    else
                    {
                        context.Response.StatusCode = 404;
                    }
                    context.Response.Close();
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex.Message);
                }
            }
        }

        static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }
}
