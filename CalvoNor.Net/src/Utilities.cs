/*
 * Static helpers used across the application: server-mode and administrator checks,
 * product-description lookups over AllgemeineParameter.Produktbeschreibungen, rounding, and zip
 * handling through the Windows Shell COM object. Further helpers cover error reporting,
 * list-to-string conversion and lookups in the price-factor tables that AllgemeineParameter loads.
 * Product lookups walk the descriptions in list order and return the first match. The
 * embedded-file helpers prefer a copy next to the executable only when it was written after the
 * running assembly. Privileged file operations act directly for administrators; otherwise they
 * hand a command line to an elevated restart.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
namespace CalvoNor.Net
{
    internal static class Utilities
    {
        /// <summary>
        /// Null until IsUserAnAdmin first queries WinSafer; after that, the answer is cached for
        /// the life of the process.
        /// </summary>
        private static bool? m_IsAdminUser;

        public static bool IstServerBetrieb
        {
            // Evaluated on each access; either simulation flag forces server mode even when no
            // global settings exist.
            get { return GlobalSettings.SindGlobalSettingsVorhanden || Program.SimulateServerAdmin || Program.SimulateServerClient; }
        }

        public static bool IsUserAnAdmin 
        {
            get
            {
                // The client simulation reports non-admin without touching the cache, so a change
                // to that flag takes effect on the next read.
                if (Program.SimulateServerClient)
                {
                    return false;
                }
                if (m_IsAdminUser == null)
                {
                    m_IsAdminUser = WinSafer.IsAdminUser();
                }
                return m_IsAdminUser.Value;
            }
        }

        public static string GetWinpolyVersion()
        {
            FileVersionInfo info = FileVersionInfo.GetVersionInfo(Application.ExecutablePath);
            // Product version string from the version resource of the running executable; error
            // reports include it.
            return info.ProductVersion;
        }

        public static IProduktbeschreibung HoleProduktBeschreibungVonProduktTypId(string produktTypId)
        {
            foreach (IProduktbeschreibung beschreibung in AllgemeineParameter.Produktbeschreibungen)
            {
                // Compares case-insensitively through ToLowerInvariant. produktTypId must not be
                // null while the list has entries, or the call throws NullReferenceException.
                if (beschreibung.ProduktId.ToLowerInvariant() == produktTypId.ToLowerInvariant())
                {
                    return beschreibung;
                }
            }
            return null;
        }

        public static IProduktbeschreibung HoleProduktBeschreibungVonDatei(string datei)
        {
            // Returns null both when no description claims the file and when the found id maps
            // back to no description.
            string produktTypId = HoleProduktIdVonDatei(datei);
            if (!String.IsNullOrEmpty(produktTypId))
            {
                return HoleProduktBeschreibungVonProduktTypId(produktTypId);
            }
            return null;
        }

        public static string HoleProduktIdVonDatei(string datei)
        {
            if (String.IsNullOrEmpty(datei))
            {
                // An empty string also throws ArgumentNullException, not ArgumentException.
                throw new ArgumentNullException("datei");
            }
            string dateiExt = Path.GetExtension(datei);
            // A file without an extension never matches and gets null.
            if (!String.IsNullOrEmpty(dateiExt) && dateiExt.Length > 0)
            {
                foreach (IProduktbeschreibung beschreibung in AllgemeineParameter.Produktbeschreibungen)
                {
                    // Descriptions are tried in list order, and each one's own file check runs
                    // before its compatibility check. So an earlier description that merely
                    // accepts the extension as compatible wins over a later one that owns the
                    // file.
                    if (beschreibung.IstDateiVonProdukt(datei))
                    {
                        return beschreibung.ProduktId;
                    }
                    if (IstKompatibleDateiErweiterungUnterstützt(beschreibung, dateiExt))
                    {
	                    return beschreibung.ProduktId;	                    
                    }
                }                
            }
            return null;
        }

        public static double RoundNearest5(double number)
        {
            // Math.Round uses banker's rounding here, so midpoints go to the even multiple: 12
            // gives 10, 13 gives 15, 12.5 gives 10 and 17.5 gives 20.
            return 5 * (int)Math.Round(number / 5.0);
        }

        /// <summary>
        /// Rounds up to the next multiple of 5: 12.1 gives 15, 15 stays 15.
        /// </summary>
        public static double RoundNearest5Ceiling(double number)
        {
            return 5 * Math.Ceiling(number / 5.0);
        }

        public static string HoleProduktIdVonObjekt(IProduktDatenObjekt datenObjekt)
        {
            if (datenObjekt == null)
            {
                throw new ArgumentNullException("datenObjekt");
            }
            // The first description in list order whose IstDatenObjektvonProdukt accepts the
            // object wins; null if none does.
            foreach (IProduktbeschreibung beschreibung in AllgemeineParameter.Produktbeschreibungen)
            {
                if (beschreibung.IstDatenObjektvonProdukt(datenObjekt))
                {
                    return beschreibung.ProduktId;
                }
            }
            return null;
        }

        public static void CopyStream(Stream input, Stream output)
        {
            // Copies in 1024-byte chunks from the input's current position until Read returns 0;
            // neither stream is rewound, flushed or closed here.
            byte[] buffer = new byte[1024];
            int len;
            while ((len = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                output.Write(buffer, 0, len);
            }
        }

        public static void CreateZipFile(string sourceFile)
        {
            string path = System.IO.Path.GetDirectoryName(sourceFile);
            string fileName = System.IO.Path.GetFileNameWithoutExtension(sourceFile);
            // The archive gets the source's name with .zip in the same folder: C:\a\b.txt becomes
            // C:\a\b.zip.
            string fileNameZipped = System.IO.Path.Combine(path, fileName + ".zip");

            //
            // Minimum Size of Zip File, with no entries
            //
            Byte[] data = new Byte[22];
            data[0] = 0x50;
            data[1] = 0x4B;
            data[2] = 0x05;
            data[3] = 0x06;

            // WriteAllBytes overwrites any existing file of that name, so earlier contents of such
            // an archive are dropped.
            System.IO.File.WriteAllBytes(fileNameZipped, data);

            //
            // The Shell copies the files into the zip asynchronously,
            // so wait long enough for the copy to be likely complete.
            // 
            object shell = Activator.CreateInstance(Type.GetTypeFromProgID("Shell.Application"));
            // NameSpace on the .zip path yields a Shell folder object for the archive, and
            // CopyHere copies sourceFile into it. Both calls go through late-bound reflection on
            // the COM object.
            object folder = shell.GetType().InvokeMember("NameSpace",
                System.Reflection.BindingFlags.InvokeMethod, null, shell, new object[] { fileNameZipped });
            object copy = folder.GetType().InvokeMember("CopyHere",
                System.Reflection.BindingFlags.InvokeMethod, null, folder, new object[] { sourceFile });

            System.Threading.Thread.Sleep(6000);
        }

        public static void UnzipFile(string zipFile, string targetFile)
        {
            // Extraction goes to a fresh random temp folder, so the extracted file can be found
            // afterwards by listing that folder.
            string tempDir = CreateTempDirectory();

            object shell = Activator.CreateInstance(Type.GetTypeFromProgID("Shell.Application"));

            object sourceDir = shell.GetType().InvokeMember("NameSpace",
                System.Reflection.BindingFlags.InvokeMethod, null, shell, new object[] { zipFile });
            object destDir = shell.GetType().InvokeMember("NameSpace",
                System.Reflection.BindingFlags.InvokeMethod, null, shell, new object[] { tempDir });

            // Items lists the archive's entries, and CopyHere copies them into the temp folder.
            object items = sourceDir.GetType().InvokeMember("Items", System.Reflection.BindingFlags.InvokeMethod, null, sourceDir, null);

            destDir.GetType().InvokeMember("CopyHere", System.Reflection.BindingFlags.InvokeMethod, null, destDir, new object[] { items, 20 });

            // Polls up to ten times at 500 ms for targetFile to exist, then waits one more second,
            // so this part takes between one and six seconds.
            for (int i = 0; i < 10; i++)
            {
                if (System.IO.File.Exists(targetFile)) break;
                System.Threading.Thread.Sleep(500);

            }

            System.Threading.Thread.Sleep(1000);

            // Wait to make sure file system catches up with Copyhere op 

            string[] dir = System.IO.Directory.GetFiles(tempDir);

            // Only the first file listed in the temp folder is moved to targetFile; any others are
            // deleted with the folder. An empty folder makes dir[0] throw
            // IndexOutOfRangeException, and File.Move throws if targetFile already exists.
            System.IO.File.Move(dir[0], targetFile);

            System.IO.Directory.Delete(tempDir, true);
        }

        public static string CreateTempDirectory()
        {
            // The random name keeps this folder apart from others in the user's temp path; the
            // caller must delete it, as UnzipFile does.
            string tempName = Path.GetRandomFileName();
            string tempDirectory = Path.Combine(Path.GetTempPath(), tempName);
            Directory.CreateDirectory(tempDirectory);
            return tempDirectory;
        }

        private static void SendErrorMail(string errorText)
        {
            string to = "errorreport@support.example";
            string subject = "Error report: Winpoly.Net " + GetWinpolyVersion();
            // UrlEncode turns spaces into '+', which a mailto body would show literally, so they
            // are turned back into spaces. A literal '+' in the text was already encoded as %2B
            // and stays intact.
            string encodedText = System.Web.HttpUtility.UrlEncode(errorText);
            encodedText = encodedText.Replace("+", " ");
            // Process.Start with a mailto URI hands it to the registered mail handler.
            Process.Start(string.Format(@"mailto:{0}?subject={1}&body={2}", to, subject, encodedText));
        }

        public static void HandleUnhandledException(Exception e)
        {
            // Builds the text for the whole inner-exception chain and shows it in a modal dialog
            // that blocks until it is closed.
            StringBuilder exceptionLog = new StringBuilder();
            BuildExceptionLog(exceptionLog, e);
            string errortext = exceptionLog.ToString();
            CriticalErrorBox errorBox = new CriticalErrorBox(errortext);
            errorBox.ShowDialog();
        }

        public static List<int> ConvertStringToInt32List(string values)
        {
            List<int> list = new List<int>();
            // Null or empty input gives an empty list. Entries are split on ';', trimmed and
            // parsed with the invariant culture: "1; 2;3" gives 1, 2, 3. An empty entry, such as
            // one after a trailing ';', makes Int32.Parse throw FormatException.
            if (!string.IsNullOrEmpty(values))
            {
                string[] strings = values.Split(';');
                foreach (string val in strings)
                {
                    list.Add(Int32.Parse(val.Trim(), CultureInfo.InvariantCulture));
                }
            }
            return list;
        }

        public static string ConvertInt32ListToString(List<int> items)
        {
            // Inverse of ConvertStringToInt32List: 1, 2, 3 gives "1;2;3", and an empty list gives
            // an empty string, which converts back to an empty list.
            StringBuilder builder = new StringBuilder();
            bool first = true;
            foreach (int item in items)
            {
                if (first)
                {
                    first = false;
                }
                else
                {
                    builder.Append(";");
                }
                builder.Append(item.ToString(CultureInfo.InvariantCulture));
            }
            return builder.ToString();
        }


        public static void HoleKundenspezifischeBedingungen(IProdukt produkt, out string lieferbedingungen, out string zahlungsbedingungen)
        {
            lieferbedingungen = null;
            zahlungsbedingungen = null;
            // Picks the price-factor table by product kind: GegenstromProdukt uses RP,
            // AccublocProdukt uses AC, and PlattentauscherProdukt uses VB, AN or CA depending on
            // its data object. Any other product, a plate product that is neither kind checked, or
            // a table that was never loaded leaves both outputs null.
            KundenfaktorenDataTable datOfpreisFaktoren = null;
            if (produkt is GegenstromProdukt)
            {
                datOfpreisFaktoren = AllgemeineParameter.KundenfaktorenRP;
            }
            else if (produkt is AccublocProdukt)
            {
                datOfpreisFaktoren = AllgemeineParameter.KundenfaktorenAC;
            }
            else if (produkt is PlattentauscherProdukt)
            {
                // The result of HoleDatenObjekt(false) is cast to HE; a data object of another
                // type throws InvalidCastException.
                HE he = (HE)produkt.HoleDatenObjekt(false);
                if (he.IstVapoblocProdukt)
                {
                    datOfpreisFaktoren = AllgemeineParameter.KundenfaktorenVB;
                }
                else if (he.IstStandardProdukt)
                {
                    // Standard products of series AN use the AN table; every other series uses CA.
                    if (he.Baureihe == PlattentauscherTypen.Baureihe.AN)
                    {
                        datOfpreisFaktoren = AllgemeineParameter.KundenfaktorenAN;    
                    }
                    else
                    {
                        datOfpreisFaktoren = AllgemeineParameter.KundenfaktorenCA; 
                    }
                }
            }
            if (datOfpreisFaktoren != null)
            {
                lieferbedingungen = datOfpreisFaktoren.Lieferbedingungen;        
                zahlungsbedingungen = datOfpreisFaktoren.Zahlungsbedingungen;
            }
        }

        private static void BuildExceptionLog(StringBuilder exceptionLog, Exception exception)
        {
            // Appends a block with version, message, source and stack trace for this exception,
            // then recurses into InnerException. The outermost exception therefore comes first,
            // and recursion stops at the first null.
            if (exception != null)
            {
                exceptionLog.AppendLine();
                exceptionLog.AppendLine();
                exceptionLog.Append("Winpoly.Net Version: " + GetWinpolyVersion());
                exceptionLog.AppendLine();
                exceptionLog.Append("Message: " + exception.Message);
                exceptionLog.AppendLine();
                exceptionLog.Append("Source: " + exception.Source);
                exceptionLog.AppendLine();
                exceptionLog.Append("StackTrace: " + exception.StackTrace);
                exceptionLog.AppendLine();
                exceptionLog.AppendLine();
                BuildExceptionLog(exceptionLog, exception.InnerException);
            }
        }

        public static bool IsFileNewerThanApplication(string file)
        {
            FileInfo exeInfo = new FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
            FileInfo fileInfo = new FileInfo(file);

            // Compares the last-write times of the file and of the executing assembly; equal times
            // count as not newer.
            return fileInfo.LastWriteTime > exeInfo.LastWriteTime;
        }

        public static void SaveStreamToFile(Stream stream, string filename)
        {
            // File.Create replaces any existing file. Copying starts at the stream's current
            // position, and the file is closed even if copying throws.
            using (Stream fileStream = File.Create(filename))
            {
                CopyStream(stream, fileStream);
            }
        }

        public static void ErzeugeEingebetteteXmlDatei(byte[] xmlResource, string dateiName, bool explorerÖffnen)
        {
            try
            {
                string fullName = Path.GetDirectoryName(Application.ExecutablePath);
                fullName = Path.Combine(fullName, dateiName);
                // An existing copy is kept only when it was written after the application, so a
                // newer file placed next to the executable survives, while a missing or older one
                // is rewritten from the resource.
                if (!File.Exists(fullName) || !IsFileNewerThanApplication(fullName))
                {
                    File.Delete(fullName);
                    using (Stream xmlStream = new MemoryStream(xmlResource))
                    {
                        XmlDocument xml = new XmlDocument();
                        // With XmlResolver set to null, Load resolves no external resources such
                        // as DTDs. The resource is parsed and saved again, so it must be
                        // well-formed XML or Load throws.
                        xml.XmlResolver = null;
                        xml.Load(xmlStream);                        
                        xml.Save(fullName);
                    }
                }
                
                // When requested and the file exists, Explorer opens with the file selected
                // through its /select switch.
                if (File.Exists(fullName) & explorerÖffnen)
                {
                    string argument = @"/select, " + fullName;
                    Process.Start("explorer.exe", argument);
                }
            }
            catch (Exception ex1)
            {
                // Errors are shown to the user and not rethrown, so callers cannot tell from the
                // call whether the file was written.
                MessageBox.Show("Fehler beim Erzeugen der " + dateiName + ": " + ex1.Message);
            }
        }

        public static Stream HoleEingebetteDatei(byte[] resource, string dateiName)
        {
            bool istVonDatei;
            // Calls the full overload and discards its source flag.
            return HoleEingebetteDatei(resource, dateiName, out istVonDatei);
        }

        public static Stream HoleEingebetteDatei(byte[] resource, string dateiName, out bool istVonDatei)
        {
            string fullName = Path.GetDirectoryName(Application.ExecutablePath);
            fullName = Path.Combine(fullName, dateiName);
            // Uses the same rule as ErzeugeEingebetteteXmlDatei: a file beside the executable wins
            // only when it is newer than the application; otherwise the embedded bytes are wrapped
            // in a MemoryStream. istVonDatei tells which source was used, and the caller must
            // dispose the returned stream.
            if (File.Exists(fullName) && IsFileNewerThanApplication(fullName))
            {
                istVonDatei = true;
                return new FileStream(fullName, FileMode.Open, FileAccess.Read);
            }
            istVonDatei = false;
            return new MemoryStream(resource);
        }

        public static double? HoleKundenFaktorBasis(KundenfaktorenDataTable faktorenTabelle, string produktTyp, out string währung, out double? kundenWährungsfaktorEUR, out double? kundenWährungsfaktorCHF)
        {
            währung = null;
            kundenWährungsfaktorEUR = null;
            kundenWährungsfaktorCHF = null;
            if (faktorenTabelle == null)
            {
                return null;
            }
            // Scans from the last row to the first and skips deleted rows and rows without TTP, so
            // later rows win. A row matches when produktTyp starts with its TTP, case-sensitively.
            // With rows "AN" then "AN12", produktTyp "AN1234" returns the F of "AN12", while
            // "AN99" falls back to "AN".
            for (int i = faktorenTabelle.Count - 1; i >= 0; i--)
            {
                KundenfaktorenRow row = faktorenTabelle[i];
                if (row.RowState != DataRowState.Deleted && !String.IsNullOrEmpty(row.TTP))
                {
                    if (produktTyp.StartsWith(row.TTP, false, CultureInfo.InvariantCulture))
                    {
                        // Currency and both currency factors come from the table and are set only
                        // on a match; otherwise all outputs stay null.
                        währung = faktorenTabelle.Währung;
                        kundenWährungsfaktorEUR = faktorenTabelle.WährungsFaktor_EUR;
                        kundenWährungsfaktorCHF = faktorenTabelle.WährungsFaktor_CHF;
                        return row.F;
                    }
                }
            }
            return null;
        }

        public static double? HoleKundenFaktorFeature(KundenfaktorenDataTable faktorenTabelle,string produktTyp)
        {
            if (faktorenTabelle == null)
            {
                return null;
            }
            // A null table returns null before produktTyp is checked, so a null produktTyp throws
            // only when a table is loaded.
            if (produktTyp == null)
            {
                throw new ArgumentNullException("produktTyp");
            }
            for (int i = faktorenTabelle.Count - 1; i >= 0; i--)
            {
                KundenfaktorenRow row = faktorenTabelle[i];
                if (row.RowState != DataRowState.Deleted && !String.IsNullOrEmpty(row.TTP))
                {
                    // Needs an exact match after trimming both sides, ignoring case: " an "
                    // matches TTP "AN", but "AN12" does not. As in HoleKundenFaktorBasis, later
                    // rows take precedence.
                    if(string.Equals(produktTyp.Trim(),row.TTP.Trim(),StringComparison.InvariantCultureIgnoreCase))
                    {
                        return row.F;
                    }
                }
            }
            return null;
        }

        public static void CopyFilePrivileged(string source, string destination)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            if (destination == null)
            {
                throw new ArgumentNullException("destination");
            }
            // Administrators copy directly, with overwrite. Others hand a /filecopy command line
            // with both paths in quotes to AppUpdaterUtilities.TryAdministratorRestart instead of
            // copying here.
            if (AppUpdaterUtilities.IsAdministrator())
            {
                File.Copy(source, destination, true);
            }
            else
            {
                string kommandoZeile = "/filecopy \"" + source + "\" \"" + destination + "\"";
                AppUpdaterUtilities.TryAdministratorRestart(kommandoZeile, true);
            }
        }

        public static void DeleteFilePrivileged(string source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            // Same pattern as CopyFilePrivileged, using a /deletefile command line with the quoted
            // path.
            if (AppUpdaterUtilities.IsAdministrator())
            {
                File.Delete(source);
            }
            else
            {
                string kommandoZeile = "/deletefile \"" + source + "\"";
                AppUpdaterUtilities.TryAdministratorRestart(kommandoZeile, true);
            }
        }


        public static bool IstKompatiblesDatenObjektTypUnterstützt(IProduktbeschreibung beschreibung, string typ)
        {
            if (beschreibung == null)
            {
                throw new ArgumentNullException("beschreibung");
            }
            // Supported only when the description implements IServiceProvider and supplies a
            // KompatibleProdukte service; otherwise the result is false.
            IServiceProvider provider = beschreibung as IServiceProvider;
            if (provider != null)
            {
                KompatibleProdukte kompatibleProduktBeschreibung = (KompatibleProdukte)provider.GetService(typeof(KompatibleProdukte));
                if (kompatibleProduktBeschreibung != null)
                {
                    return kompatibleProduktBeschreibung.IstDatenObjektTypUnterstützt(typ);
                }
            }
            return false;
        }

        public static bool IstKompatibleDateiErweiterungUnterstützt(IProduktbeschreibung beschreibung, string erweiterung)
        {
            if (beschreibung == null)
            {
                throw new ArgumentNullException("beschreibung");
            }

            // Same service lookup as IstKompatiblesDatenObjektTypUnterstützt.
            // HoleProduktIdVonDatei passes the extension with its leading dot, as
            // Path.GetExtension returns it.
            IServiceProvider provider = beschreibung as IServiceProvider;
            if (provider != null)
            {
                KompatibleProdukte kompatibleProduktBeschreibung =
                    (KompatibleProdukte) provider.GetService(typeof (KompatibleProdukte));
                if (kompatibleProduktBeschreibung != null)
                {
                    return kompatibleProduktBeschreibung.IstDateiErweiterungUnterstützt(erweiterung);
                }
            }
            return false;
        }

    }
}
