using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Globalization;

namespace CalvoNor.Net
{
    static class AppUpdaterUtilities {
        private const string m_WinpolyProgID = "Winpoly.Net.File";
        private const string m_UpdateFileExtension = "Update.exe";

        [DllImport("shell32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern void SHChangeNotify(uint wEventId, uint uFlags, IntPtr dwItem1, IntPtr dwItem2);


        /// <summary>Returns the path of the normal exe</summary>
        public static string NormalExePath {
            get {
                return Path.Combine(Application.StartupPath, "Winpoly.Net.exe");
            }
        }

        /// <summary>Returns the path of the Update exe</summary>
        public static string UpdateExePath {
            get {
                return Path.Combine(Application.StartupPath, "Winpoly.Net.Update.exe");
            }
        }

        /// <summary>Returns the path of the temporarily saved Update exe</summary>
        public static string TempUpdateExePath {
            get {
                return Path.Combine(AllgemeineParameter.CurrentUserPath, "Winpoly.Net.Update.exe");
            }
        }

        /// <summary>Gibt true zurück falls die neueste exe bereits am laufen ist</summary>
        public static bool IsLatestExeRunning {
            get {
                if(!IsTempUpdateExeAvailable && !IsUpdateExeAvailable) return true;
                if(!IsNormalExeAvailable) return true;

                string updaterPath = IsUpdateExeAvailable ? UpdateExePath : TempUpdateExePath;
                Version appVersion = GetApplicationVersion();
                Version updaterVersion = GetFileVersion(updaterPath);

                if(IsNormalExeRunning) return appVersion >= updaterVersion;
                else if(IsUpdateExeRunning) return updaterVersion >= appVersion;
                else return true;
            }
        }

        /// <summary>gibt true zurück falls eine Update exe exisitiert</summary>
        public static bool IsUpdateExeAvailable {
            get { return File.Exists(UpdateExePath); }
        }

        /// <summary>gibt true zurück falls eine temporäre Update exe exisitiert</summary>
        public static bool IsTempUpdateExeAvailable {
            get { return File.Exists(TempUpdateExePath); }
        }

        /// <summary>gibt true zurück falls eine normale exe exisitiert</summary>
        public static bool IsNormalExeAvailable {
            get { return File.Exists(NormalExePath); }
        }

        /// <summary>Ob die normale exe gerade läuft</summary>
        public static bool IsNormalExeRunning {
            get { return !Assembly.GetExecutingAssembly().Location.EndsWith(m_UpdateFileExtension, StringComparison.CurrentCultureIgnoreCase); }
        }

        /// <summary>Ob die Update exe gerade läuft</summary>
        public static bool IsUpdateExeRunning {
            get { return !IsNormalExeRunning; }
        }

        /// <summary>Führt schritt für Schritt die Installation durch. Aufrufen, bis Finished, Restarted oder Canceled zurückkommt</summary>
        public static InstallationStepResult PerformInstallationStep() {

            if(IsNormalExeRunning && IsTempUpdateExeAvailable) {
                // Die Update exe ist zuerst in den local user Ordner gespeichert worden
                // Falls die normale exe lief, wird die Update exe verschoben und gestartet

                try {
                    if(File.Exists(UpdateExePath))
                        File.Delete(UpdateExePath);
                    File.Move(TempUpdateExePath, UpdateExePath);
                } catch(Exception ex) {
                    MessageBox.Show("Error while moving Update.exe: " + ex.Message, "Winpoly.Net");
                    return InstallationStepResult.Canceled;
                }
                
                try {
                    Process.Start(new ProcessStartInfo(UpdateExePath, GetCommandLineArgs()));
                    return InstallationStepResult.Restarted;
                } catch(Exception ex) {
                    MessageBox.Show("Error while starting Update.exe: " + ex.Message, "Winpoly.Net");
                    return InstallationStepResult.Canceled;
                }
            } else if(IsNormalExeRunning && !IsLatestExeRunning && IsUpdateExeAvailable) {
                // Falls die normale exe lief & nicht die aktuellste war, wird die Update exe gestartet

                Process.Start(new ProcessStartInfo(UpdateExePath, GetCommandLineArgs()));
                return InstallationStepResult.Restarted;

            } else if(IsUpdateExeRunning && IsLatestExeRunning) {
                // Falls die Update exe lief & die aktuelle war, versucht diese ihren Inhalt zu kopieren & neu zu Starten

                try {
                    if(File.Exists(NormalExePath))
                        WaitForFile(NormalExePath);
                    File.Copy(UpdateExePath, NormalExePath, true);

                    UninstallLatestRekPlusDll();
                    CopyDatabaseFilesToNewLocation();
                    UpdateShortcuts();

                    Process.Start(new ProcessStartInfo(NormalExePath, GetCommandLineArgs()));
                    return InstallationStepResult.Restarted;
                } catch(Exception ex) {
                    MessageBox.Show("Error while copying exe: " + ex.Message, "Winpoly.Net");
                    return InstallationStepResult.Canceled;
                }

            } else if(IsNormalExeRunning && IsLatestExeRunning && IsUpdateExeAvailable) {
                // Falls die normale exe lief & die aktuelle war, wird die Update exe gelöscht & die normale exe neu gestartet (falls als Admin, als normal User)

                try {
                    WaitForFile(UpdateExePath);
                    File.Delete(UpdateExePath);

                    if(IsWinVistaOrHigher() && Program.IsElevated) {
                        TryNormalUserRestart();
                        return InstallationStepResult.Restarted;
                    } else
                        return InstallationStepResult.Finished;
                } catch(Exception ex) {
                    MessageBox.Show("Error while update cleanup: " + ex.Message, "Winpoly.Net");
                    return InstallationStepResult.Canceled;
                }
            }

            // Canceled zurückgeben falls hier angekommen wird (Panik)
            return InstallationStepResult.Canceled;
        }

        /// <summary>Updates shortcuts to Winpoly.net</summary>
        public static void UpdateShortcuts() {
            try {
                UpdateDesktopShortcut("Winpoly.Net", GetCommonDesktop());
                UpdateDesktopShortcut("Winpoly.Net", Path.Combine(GetCommonStartMenu(), "Evbeto AG"));

                TryRefreshIconCache("-ClearIconCache");
                TryRefreshIconCache("-Show");
            } catch(Exception ex) {
                MessageBox.Show(ex.Message);
            }
        }
        private static void TryRefreshIconCache(string parameter) {
            try {
                Process iconCache = new Process();
                iconCache.StartInfo.FileName = @"c:\windows\sysnative\ie4uinit.exe";
                iconCache.StartInfo.Arguments = parameter;
                iconCache.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                iconCache.Start();
                iconCache.WaitForExit();
                iconCache.Dispose();
            }
            catch (Exception) {
            }
        }

        #region Deployment Setup
        /// <summary>Erstellt alle Dateien nach Release</summary>
        public static void CreateDeploymentFiles() {
            CreateVersionTextFile();
            Utilities.CreateZipFile(Application.ExecutablePath);
        }

        /// <summary>
        /// Erstellt die Text Datei für das Version Update
        /// </summary>
        public static void CreateVersionTextFile() {
            Version appVersion = GetApplicationVersion();
            string textFileFullName = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), GetTextFileName());
            if(File.Exists(textFileFullName)) {
                File.Delete(textFileFullName);
            }
            using(StreamWriter sw = File.CreateText(textFileFullName)) {
                sw.WriteLine(appVersion.ToString());
            }
        }
        #endregion

        #region Utilities
        /// <summary>return die aktuelle Applikationsversion</summary>
        public static Version GetApplicationVersion() {
            return GetFileVersion(Application.ExecutablePath);
        }

        /// <summary>Gibt die FileVersion einer beliebigen Datei zurück</summary>
        public static Version GetFileVersion(string file) {
            FileVersionInfo fileVersion = FileVersionInfo.GetVersionInfo(file);
            return new Version(fileVersion.FileMajorPart, fileVersion.FileMinorPart, fileVersion.FileBuildPart, fileVersion.FilePrivatePart);
        }

        /// <summary>Gibt den Namen des ApplicationVersion textfiles zurück</summary>
        public static string GetTextFileName() {
            return Path.GetFileNameWithoutExtension(Application.ExecutablePath) + ".Version.txt";
        }
        
        /// <summary>Gibt die mitgegebenen Argumente ausser [0] weiter</summary>
        private static string GetCommandLineArgs() {
            List<string> commandArgs = null;
            if(Environment.GetCommandLineArgs() == null || Environment.GetCommandLineArgs().Length == 0) return null;
            commandArgs = new List<string>(Environment.GetCommandLineArgs());
            commandArgs.RemoveAt(0);
            if(commandArgs.Count == 0) return null;
            
            StringBuilder argumente = null;
            foreach(string arg in commandArgs) {
                if(argumente == null) {
                    argumente = new StringBuilder();
                    argumente.Append('\"');
                    argumente.Append(arg);
                    argumente.Append('\"');
                } else {
                    argumente.Append(' ');
                    argumente.Append('\"');
                    argumente.Append(arg);
                    argumente.Append('\"');
                }
            }
            return argumente.ToString();
        }

        /// <summary>Versucht mit Adminstrator Rechten neu zu starten</summary>
        public static bool TryAdministratorRestart(string elevatedArguments = "/elevated", bool waitUntilFinished = false) {
            string exePath = NormalExePath;

            ProcessStartInfo startInfo = new ProcessStartInfo(exePath);
            try {
                if(!IsAdministrator()) startInfo.Verb = "runas";
                if(!IsAdministrator() || Program.IsElevated) startInfo.Arguments = elevatedArguments;

                Process elevatedProcess = Process.Start(startInfo);
                if(waitUntilFinished) elevatedProcess.WaitForExit();
                return true;
            } catch(Exception) {
                return false;
            }
        }

        /// <summary>Versucht das Programm als normaler User neu zu starten, falls UAC aktiviert ist.</summary>
        public static bool TryNormalUserRestart() {
            try {
                return WinSafer.CreateProcessForDesktopUser(NormalExePath);
            } catch(Exception) {
                // ignore all!
            }
            return false;
        }

        /// <summary>Gibt zurück ob das Programm gerade als Admin läuft</summary>
        public static bool IsAdministrator() {
            // https://stackoverflow.com/questions/1072797/c-sharp-detect-if-application-needs-administrator-rights
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(identity);
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>Wartet bis eine Datei nicht mehr gesperrt ist</summary>
        public static bool WaitForFile(string fullPath) {
            int numTries = 0;
            while(true) {
                ++numTries;
                try {
                    // Attempt to open the file exclusively.
                    using(FileStream fs = new FileStream(fullPath, FileMode.Open, FileAccess.ReadWrite, FileShare.None, 100)) {
                        fs.ReadByte();
                        // If we got this far the file is ready
                        break;
                    }
                } catch(Exception) {
                    if(numTries > 10) {
                        return false;
                    }
                    // Wait for the lock to be released
                    System.Threading.Thread.Sleep(500);
                }
            }
            return true;
        }

        /// <summary>Gibt true zurück falls Vista oder neuere Betriebssysteme erkannt wurden</summary>
        public static bool IsWinVistaOrHigher() {
            OperatingSystem osInfo = Environment.OSVersion;
            return osInfo.Platform == PlatformID.Win32NT && !(osInfo.Version.Major < 6);
        }

        /// <summary>Prüft ob die Applikation gerade bereits läuft, falls die Datei geöffnet wurde</summary>
        public static bool IsAlreadyRunning() {
            Process[] processes = Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName);
            if(processes.Length > 1) return true;

            return false;
        }

        /// <summary>Löscht die RekPlusDll</summary>
        private static void UninstallLatestRekPlusDll() {
            try {
                if(File.Exists(RekPlusUtilities.RekPlusDllPfad)) File.Delete(RekPlusUtilities.RekPlusDllPfad);
            } catch(Exception ex) {
                MessageBox.Show(ex.Message, "Winpoly.Net Setup error");
            }
        }

        /// <summary>Kopiert die Datenbankdateien vom StartUp an einen neuen Ort, falls keine Datenbankdateien im Startordner liegen</summary>
        private static void CopyDatabaseFilesToNewLocation() {
            try {
                Preferences preferences = Preferences.Deserialize(false);

                List<string> databaseFilesFromStartDirectory = GetDatabaseFilesFromStartDirectory();
                if(string.IsNullOrEmpty(preferences.Datenbankpfad) && !Directory.Exists(AllgemeineParameter.StandardDatenbankPfad) && databaseFilesFromStartDirectory.Count > 0) {
                    Directory.CreateDirectory(AllgemeineParameter.StandardDatenbankPfad);

                    foreach(string file in databaseFilesFromStartDirectory) {
                        File.Copy(file, Path.Combine(AllgemeineParameter.StandardDatenbankPfad, Path.GetFileName(file)));
                        File.Delete(file);
                    }
                }
            } catch(Exception) {
            }
        }

        /// <summary>Gibt die Datenbankdateien im aktuellen Ordner zurück</summary>
        public static List<string> GetDatabaseFilesFromStartDirectory() {
            List<string> returnFiles = new List<string>();
            try {
                if(Directory.Exists(Application.StartupPath)) {
                    string[] properties = new string[] { "AN", "CA", "VB", "AC", "RP", "GT" };
                    string[] files = Directory.GetFiles(Application.StartupPath, "*.Dat");
                    foreach(string file in files) {
                        foreach(string property in properties) {
                            if(file.ToUpper(CultureInfo.InvariantCulture).Contains(property + ".")) {
                                returnFiles.Add(file);
                            }
                        }
                    }
                }
            } catch(Exception) {
            }
            return returnFiles;
        }

        /// <summary>Nach der Installation des MSI Setups bestimmte Dinge erledigen</summary>
        public static void MsiSetupInstalledPostStep() {
            // Datenbank an den vorgesehenen Ort verschieben
            if(GetDatabaseFilesFromStartDirectory().Count > 0) CopyDatabaseFilesToNewLocation();

            // RekPlusDll aus dem alten Ordner löschen
            if(RekPlusUtilities.IstRekPlusDllVorhanden()) {
                try {
                    File.Delete(RekPlusUtilities.RekPlusDllPfad);
                } catch(Exception) {
                    // Fails silently if no rights to do so
                }
            }
        }

        /// <summary>Gibt zurück ob nach der Installation des MSI Setups weitere Schritte nötig sind</summary>
        public static bool IsMsiSetupInstalledPostStepRequired() {
            if(GetDatabaseFilesFromStartDirectory().Count > 0) return true;
            if(RekPlusUtilities.IstRekPlusDllVorhanden()) return true;
            return false;
        }
        #endregion

        #region Icon Stuff
        /// <summary>Legt einen neuen DesktopShortcut an oder ersetzt einen vorhandenen.</summary>
        private static void UpdateDesktopShortcut(string shortcutName, string directory) {
            try {
                string linkPath = GetPathLink(directory, shortcutName);
                if(File.Exists(linkPath)) File.Delete(linkPath);
                CreateShortcut(shortcutName, directory);
            } catch(Exception) {
                // shortcut was not created for some reason
            }
        }

        private static bool CreateShortcut(string shortcutName, string directory) {
            try {
                Type WshShellType = Type.GetTypeFromProgID("WScript.Shell");
                dynamic shell = Activator.CreateInstance(WshShellType);
                string pathLink = GetPathLink(directory, shortcutName);
                dynamic shortcut = shell.CreateShortcut(pathLink);

                shortcut.TargetPath = NormalExePath;
                shortcut.WorkingDirectory = Path.GetDirectoryName(shortcut.TargetPath);
                shortcut.WindowStyle = 1;
                shortcut.IconLocation = shortcut.TargetPath + ", 0";
                shortcut.Description = shortcutName;

                shortcut.Save();

                return true;
            } catch(Exception) {
                return false;
            }
        }

        /// <summary>Returns the path to special folder "Common Desktop"</summary>
        private static string GetCommonDesktop() {
            Type WshShellType = Type.GetTypeFromProgID("WScript.Shell");
            dynamic shell = Activator.CreateInstance(WshShellType);
            dynamic value = shell.SpecialFolders.Item("AllUsersDesktop");
            return value as string;
        }

        /// <summary>Returns the path to special folder "Common Start Menu"</summary>
        private static string GetCommonStartMenu() {
            Type WshShellType = Type.GetTypeFromProgID("WScript.Shell");
            dynamic shell = Activator.CreateInstance(WshShellType);
            dynamic value = shell.SpecialFolders.Item("AllUsersPrograms");
            return value as string;
        }

        /// <summary>Returns the path to the lnk file for the Desktop Shortcut.</summary>
        private static string GetPathLink(string folder, string shortcutName) {
            return (folder + @"\" + shortcutName + ".lnk");
        }
        #endregion
    }
}
