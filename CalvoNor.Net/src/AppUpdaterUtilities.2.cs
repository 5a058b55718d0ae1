using System;
using System.Diagnostics;
using System.Reflection;
using Microsoft.Win32;
using System.IO;
using System.Threading;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace CalvoNor.Net
{
	/// <summary>
	/// Applikations-Hilfsfunktionen
	/// </summary>
	internal static class AppUpdaterUtilities
	{
		#region Private static fields

		private const string m_WinpolyProgID = "Winpoly.Net.File";
		private const string m_UpdateFileExtension = "Update.exe";

		#endregion

		#region Public windows-api

		[DllImport("shell32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern void SHChangeNotify(
		uint wEventId,
		uint uFlags,
		IntPtr dwItem1,
		IntPtr dwItem2);

		#endregion

		#region Public static properties

		/// <summary>
		/// Standard-Pfad + Winpoly.Net.exe
		/// </summary>
		public static string NormalExePath
		{
			get
			{
				// Do not use Environment.CurrentDirectory. It changes when loading printing
				// dialogs from many network locations.
				string path = Application.StartupPath;
				string fullPath = Path.Combine(path, "Winpoly.Net.exe");
				return fullPath;
			}
		}

		/// <summary>
		/// Standard-Pfad + Winpoly.Net.Update.exe
		/// </summary>
		public static string UpdateExePath
		{
			get
			{
				// Do not use Environment.CurrentDirectory. It changes when loading printing
				// dialogs from many network locations.
				string path = Application.StartupPath;
				string fullPath = Path.Combine(path, "Winpoly.Net.Update.exe");
				return fullPath;
			}
		}

		/// <summary>
		/// Applikations-Datafolder-Pfad + Winpoly.Net.Update.exe
		/// </summary>
		public static string TempUpdateExePath
		{
			get
			{
				string path = AllgemeineParameter.CurrentUserPath;
				string fullPath = Path.Combine(path, "Winpoly.Net.Update.exe");
				return fullPath;
			}
		}

		/// <summary>
		/// Es läuft die aktuelle Version.
		/// </summary>
		public static bool IsLatestExeRunning
		{
			get
			{
				if (!IsTempUpdateExeAvailable && !IsUpdateExeAvailable)
				{
					// Es gibt keinen TempUpdateExe oder UpdateExe, somit gibt es kein neueres Update.
					return true;
				}
				if (!IsNormalExeAvailable)
				{
					// Liste 130465/Liste 130457
					return true;
				}
				string updateExeFile = IsUpdateExeAvailable ? UpdateExePath : TempUpdateExePath;

				Version version = GetApplicationVersion();
				Version updateExeVersion = GetFileVersion(updateExeFile);
				if (IsNormalExeRunning)
				{
					// Winpoly.Net.exe ist die normale Version.
					return version >= updateExeVersion;
				}
				else if (IsUpdateExeRunning)
				{
					// Winpoly.Net.Update.exe ist die Version von updateExeFile.
					return updateExeVersion >= version;
				}
                return true;
			}
		}

		/// <summary>
		/// Winpoly.Net.Update.exe ist vorhanden.
		/// </summary>
		public static bool IsUpdateExeAvailable
		{
			get
			{
				// Do not use Environment.CurrentDirectory. It changes when loading printing
				// dialogs from many network locations.
				return File.Exists(UpdateExePath);
			}
		}

		/// <summary>
		/// Winpoly.Net.Update.exe ist vorhanden.
		/// </summary>
		public static bool IsTempUpdateExeAvailable
		{
			get
			{
				return File.Exists(TempUpdateExePath);
			}
		}

		/// <summary>
		/// Winpoly.Net.exe ist vorhanden.
		/// </summary>
		public static bool IsNormalExeAvailable
		{
			get
			{
				// Do not use Environment.CurrentDirectory. It changes when loading printing
				// dialogs from many network locations.
				return File.Exists(NormalExePath);
			}
		}

		/// <summary>
		/// Winpoly.Net.exe läuft.
		/// </summary>
		public static bool IsNormalExeRunning
		{
			get
			{
				return !Assembly.GetExecutingAssembly().Location.EndsWith(
					m_UpdateFileExtension,
					StringComparison.CurrentCultureIgnoreCase);
			}
		}

		/// <summary>
		/// Winpoly.Net.Update.exe läuft.
		/// </summary>
		public static bool IsUpdateExeRunning
		{
			get { return !IsNormalExeRunning; }
		}

		#endregion

		#region Public Update methods

		/// <summary>
		///		Performs the update installation step and re-launches Winpoly if necessary.
		/// </summary>
		/// <returns>
		///		Returns a value indicating whether Winpoly should be re-launched.
		/// </returns>
		public static InstallationStepResult PerformInstallationStep()
		{
			if(IsNormalExeRunning && IsTempUpdateExeAvailable)
			{
				// First step: From the normal version to the temporary UpdateExe
				try
				{
					if(File.Exists(UpdateExePath))
					{
						File.Delete(UpdateExePath);
					}
					File.Move(TempUpdateExePath, UpdateExePath);
				}
				catch(Exception)
				{
					// Winpoly.Net.Update.exe could not be replaced (in very seldom cases it could not be removed).
					return InstallationStepResult.Canceled;
				}

				// Winpoly.Net.Update.exe starten.
				try
				{
                    Process.Start(UpdateExePath, GetCommandLineArgs());					
					return InstallationStepResult.Restarted;
				}
				catch(Exception)
				{
				}
				return InstallationStepResult.Canceled;
			}
			else if(IsNormalExeRunning && !IsLatestExeRunning && IsUpdateExeAvailable)
			{
				// Second step: From the temporary UpdateExe to the update-exe
				// The update could not started as the winpoly.net.exe was still running. Start it again now.
				Process.Start(UpdateExePath, GetCommandLineArgs());
				return InstallationStepResult.Restarted;
			}
			else if(IsUpdateExeRunning && IsLatestExeRunning)
			{
				// Third step: From the update-exe to the normal-exe (winpoly.net.exe).
                // You are already in the Winpoly.Net.Update.exe.
				try
				{
					if(File.Exists(NormalExePath))
					{
						WaitForFile(NormalExePath);
					}
					File.Copy(UpdateExePath, NormalExePath, true);

					TryRegisterFileExtensions();

					UninstallLatestRekPlusDll();

					CopyDatabaseFilesToNewLocation();
					// Winpoly.Net.exe starten.
					Process.Start(NormalExePath, GetCommandLineArgs());
                    return InstallationStepResult.Restarted;
				}
				catch(Exception) //Fehler 311068
				{
                    return InstallationStepResult.Canceled;
				}
			}
			else if(IsNormalExeRunning && IsLatestExeRunning && IsUpdateExeAvailable)
			{
				// Fourth step: Deleting the winpoly.net.update.exe file.
				try
				{
					WaitForFile(UpdateExePath);
					File.Delete(UpdateExePath);
                    if (IsWinVistaOrHigher() && Program.IsElevated)
                    {
                        TryNormalUserRestart();
                        return InstallationStepResult.Restarted;
                    }
				}
				catch(Exception)
				{
					MessageBox.Show("Before TryNormalUserRestart");
                    return InstallationStepResult.Canceled;
				}
				return InstallationStepResult.Finished;
			}
			return InstallationStepResult.Canceled;
		}

		/// <summary>
		/// Registers all Winpoly.Net file extensions.
		/// </summary>
		internal static void TryRegisterFileExtensions()
		{
			TryRegisterFileExtension(".wca");
			TryRegisterFileExtension(".wpab");
			TryRegisterFileExtension(".wpcx");
			TryRegisterFileExtension(".wpgd");
			TryRegisterFileExtension(".wpsc");
			TryRegisterFileExtension(".wpvb");

			//ensures icons are reset
			SHChangeNotify(0x08000000, 0, IntPtr.Zero, IntPtr.Zero);
		}

		/// <summary>
		/// Creates the version file, the zip file and the news feed files for the web site.
		/// </summary>
		public static void CreateDeploymentFiles()
		{
			CreateVersionTextFile();
			Utilities.CreateZipFile(Application.ExecutablePath);
			CreateNewsFeedFiles();
		}

		/// <summary>
		/// Name of the news feed file in the current language (German or English).
		/// </summary>
		public static string GetPreferredNewsFeedFileName()
		{
			string language = TextService.Instance.CurrentLanguage.TwoLetterIsoCode;
			if (language == "de")
			{
				return GetNewsFeedFileName("de");
			}
			return GetNewsFeedFileName("en");
		}

		private static string GetNewsFeedFileName(string language)
		{
			string fileName = "NewsFeed-" + language + ".rtf";
			return fileName;
		}

		private static void CreateNewsFeedFiles()
		{
			CreateNewsFeedFile("de");
			CreateNewsFeedFile("en");
		}

		private static void CreateNewsFeedFile(string language)
		{
			byte[] content = language == "de" ? Properties.Resources.NewsFeed_de : Properties.Resources.NewsFeed_en;
			string fileName = GetNewsFeedFileName(language);
			string fullPath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), fileName);
			if (File.Exists(fullPath))
			{
				File.Delete(fullPath);
			}
			using (FileStream fs = File.Create(fullPath))
			{
				fs.Write(content, 0, content.Length);
			}
		}

		/// <summary>
		/// Writes the version of the application into the version text file.
		/// </summary>
		public static void CreateVersionTextFile()
		{
			Version version = GetApplicationVersion();
			string fullPath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), GetTextFileName());
			if (File.Exists(fullPath))
			{
				File.Delete(fullPath);
			}
			using (StreamWriter writer = File.CreateText(fullPath))
			{
				writer.WriteLine(version.ToString());
			}
		}

		/// <summary>
		/// Version of the running application file.
		/// </summary>
		public static Version GetApplicationVersion()
		{
			return GetFileVersion(Application.ExecutablePath);
		}

		/// <summary>
		/// File version of a file.
		/// </summary>
		/// <param name="file">Complete path of the file.</param>
		public static Version GetFileVersion(string file)
		{
			FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(file);
			return new Version(versionInfo.FileMajorPart, versionInfo.FileMinorPart, versionInfo.FileBuildPart, versionInfo.FilePrivatePart);
		}

		/// <summary>
		/// Name of the version text file.
		/// </summary>
		public static string GetTextFileName()
		{
			return Path.GetFileNameWithoutExtension(Application.ExecutablePath) + ".Version.txt";
		}

		#endregion

		#region Internal methods

		private static string GetCommandLineArgs()
		{
			List<string> args = null;
			if (Environment.GetCommandLineArgs() == null || Environment.GetCommandLineArgs().Length == 0)
			{
				return null;
			}
			else
			{
				args = new List<string>(Environment.GetCommandLineArgs());
				args.RemoveAt(0);
				if (args.Count == 0)
				{
					return null;
				}
				StringBuilder arg = null;
				foreach (string currArg in args)
				{
					if (arg == null)
					{
						arg = new StringBuilder();
						arg.Append('"');
						arg.Append(currArg);
						arg.Append('"');
					}
					else
					{
						arg.Append(' ');
						arg.Append('"');
						arg.Append(currArg);
						arg.Append('"');
					}
				}
				return arg.ToString();
			}
		}

		/// <summary>
		/// Tries to perform an administrator-restart.
		/// </summary>
		/// <returns><i>True</i>, if this classic version could started as administrator.</returns>
		public static bool TryAdministratorRestart(string elevatedArguments = "/elevated", bool waitUntilFinished = false)
		{
			// Classic Winpoly
			string exePath = NormalExePath;
           

            // Administrator route
			ProcessStartInfo startInfo = new ProcessStartInfo(exePath);
			try
			{
				if (!IsAdministrator())
				{
					// Execute as administrator.
					startInfo.Verb = "runas";
				}
				if(!IsAdministrator() || Program.IsElevated)
				{
					startInfo.Arguments = elevatedArguments;
				}
				Process process = Process.Start(startInfo);
				if(waitUntilFinished)
				{
					process.WaitForExit();
				}
				return true;
			}
			catch(Exception) //Fehler: 248544
			{
				// Behandlung Fehler: 236485.
				return false;
			}
		}

		/// <summary>
		/// Tries to start this app with normal user rights
		/// </summary>
		public static bool TryNormalUserRestart()
		{
            try
            {
                return WinSafer.CreateProcessForDesktopUser(AppUpdaterUtilities.NormalExePath);
            }
            catch (Exception)
            {
                return false;
            }
		}

		/// <summary>
		/// Checks whether we are in an administrator process.
		/// </summary>
		/// <returns>True if we are administrator process.</returns>
		public static bool IsAdministrator()
		{
			WindowsIdentity identity = WindowsIdentity.GetCurrent();
			WindowsPrincipal principal = new WindowsPrincipal(identity);
			return principal.IsInRole(WindowsBuiltInRole.Administrator);
		}

		/// <summary>
		/// Lässt dem System die Zeit über ein File freizugeben.
		/// </summary>
		/// <param name="fullPath">Kompletter Pfad und Name einer Datei.</param>
		public static bool WaitForFile(string fullPath)
		{
			int numTries = 0;
			while(true)
			{
				numTries++;
				try
				{
					using(FileStream fs = new FileStream(
						fullPath, 
						FileMode.Open, 
						FileAccess.ReadWrite,
						FileShare.None,
						100))
					{
						fs.ReadByte();
						break;
					}
				}
				catch(Exception)
				{
					if(numTries > 10)
					{
						return false;
					}
					Thread.Sleep(500);
				}
			}
			return true;
		}

		/// <summary>
		/// Checks whether the operating system is Windows Vista or higher.
		/// </summary>
		public static bool IsWinVistaOrHigher()
		{
			OperatingSystem os = Environment.OSVersion;
			return os.Platform == PlatformID.Win32NT && os.Version.Major >= 6;
		}

		/// <summary>
		/// Gibt es Winpoly in mehr als einer Kopie?
		/// </summary>
		/// <returns>true falls ja.</returns>
		public static bool IsAlreadyRunning()
		{
			Process[] existingProcs = Process.GetProcessesByName(
				Process.GetCurrentProcess().ProcessName);
			if(existingProcs.Length > 1)
			{
				// Already a process existing!
				return true;
			}
			return false;
		}

		#endregion

		#region Associations

		private static void TryRegisterFileExtension(string extension)
		{
			// Only register the application, if it is not already associated with Winpoly.Net.
			if(!IsAssociated(extension))
			{
				Associate(extension);
			}
		}

		/// <summary>
		/// Deletes the latest RekPlus.dll from the user directory.
		/// </summary>
		private static void UninstallLatestRekPlusDll()
		{
			try
			{
				if(File.Exists(RekPlusUtilities.RekPlusDllPfad))
				{
					File.Delete(RekPlusUtilities.RekPlusDllPfad);
				}					
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, "Winpoly.Net Setup error");
			}
		}


		/// <summary>
		/// Associates a file extension with Winpoly.Net
		/// </summary>
		/// <param name="extension">The extensio of the file.</param>
		private static void Associate(string extension)
		{
			try
			{
				RegistryKey wca, wcaClass, wnew;

				// Register the application if it is not already done.
				if(!IsApplicationRegistered())
				{
					bool result = RegisterApplication();
					if(!result)
					{
						return;
					}
				}
				
				// Register
				wca = Registry.ClassesRoot.CreateSubKey(extension);
				wca.SetValue("", m_WinpolyProgID);

				wcaClass = wca.CreateSubKey(m_WinpolyProgID);
				wnew = wcaClass.CreateSubKey("ShellNew");

				wnew.Close();
				wca.Close();
				wcaClass.Close();				
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Checks whether the file extension is already associated with Winpoly.Net
		/// </summary>
		/// <param name="extension">The extension of the file.</param>
		public static bool IsAssociated(string extension)
		{
			// The extension has to be registered
			if(Registry.ClassesRoot.OpenSubKey(extension, false) == null)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Registers the application with path info.
		/// </summary>
		/// <returns>True if operation is successful.</returns>
		public static bool RegisterApplication()
		{
			string appname = Application.ExecutablePath;

            // Register Winpoly.Net only if it was installed to the program files folder.
            // Do not register Winpoly.Net.Update.exe, because otherwise users would get a message that this file cannot be found when it is closed
            // without an update (winpoly still runs properly) 
            // or during finalization of an update (winpoly restarts the Winpoly.Net.Update.exe during the update of winpoly.exe).
            if (!IsRunningInProgramFiles())
            {
                return false;
            }
			appname = appname.ToLowerInvariant().Replace("winpoly.net.update", "winpoly.net");

			RegistryKey applicationKey = Registry.ClassesRoot.CreateSubKey(m_WinpolyProgID);	// Neu erstellen, falls der Schlüssel nicht existiert.
			applicationKey.SetValue("", "Winpoly.Net files");                                        // Der Default-Value. In der Administration bei Typ sichtbar

			// Icon
			RegistryKey iconKey = applicationKey.CreateSubKey("DefaultIcon");
            iconKey.SetValue("", "\"" + appname + "\"" + ",0");                          // In der Administration bei Icon sichtbar

			// Open application
			RegistryKey commandKey = applicationKey.CreateSubKey(@"Shell");
			commandKey.CreateSubKey("edit")
				.CreateSubKey("command")
				.SetValue("", "\"" + appname + "\"" + " \"%1\"");

			commandKey.CreateSubKey("open")
				.CreateSubKey("command")
				.SetValue("", "\"" + appname + "\"" + " \"%1\"");

			applicationKey.Close();
			commandKey.Close();
			
			//ensures icons are reset
			SHChangeNotify(0x08000000, 0, IntPtr.Zero, IntPtr.Zero);
			
			return true;
		}

		private static bool IsRunningInProgramFiles()
		{
			string applicationPath = Application.ExecutablePath.ToLowerInvariant();
			if (applicationPath.StartsWith(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles).ToLowerInvariant()))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Checks if the Winpoly.Net application is already registered with file path information
		/// </summary>
		/// <returns>TRUE if initialized</returns>
		public static bool IsApplicationRegistered()
		{
			// The ProgID has to be registered
			if(Registry.ClassesRoot.OpenSubKey(m_WinpolyProgID, false)==null)
			{
				return false;
			}
			return true;
		}
		#endregion

		#region Versions and files

		/// <summary>
		/// Copies the database from off the main directory to the user application directory
		/// if these world writable settings does not already exists
		/// </summary>
		private static void CopyDatabaseFilesToNewLocation()
		{
			try
			{
				Preferences preferences = Preferences.Deserialize(false);
				List<string> databaseFiles = GetDatabaseFilesFromStartDirectory();
                
				if (String.IsNullOrEmpty(preferences.Datenbankpfad) && !Directory.Exists(AllgemeineParameter.StandardDatenbankPfad) && databaseFiles.Count > 0)
				{
					Directory.CreateDirectory(AllgemeineParameter.StandardDatenbankPfad);
					foreach (string databaseFile in databaseFiles)
					{
						// copy to new location
						File.Copy(databaseFile, Path.Combine(AllgemeineParameter.StandardDatenbankPfad, Path.GetFileName(databaseFile)));
						// delete database in application directory
						File.Delete(databaseFile);
					}
				}
			}
			catch (Exception)
			{
				// What could we do?
			}
		}

		/// <summary>
		/// Gets a list of database files from main application folder
		/// </summary>
		/// <returns>List of DataBaseFiles in main application folder</returns>
		public static List<string> GetDatabaseFilesFromStartDirectory()
		{
			List<string> databaseFiles = new List<string>();
			try
			{
				if (Directory.Exists(Application.StartupPath))
				{
					String[] wpxFileIds = { "AN", "CA", "VB", "AC", "RP", "GT"};
					string[] allFiles = Directory.GetFiles(Application.StartupPath, "*.Dat");
					foreach (String file in allFiles)
					{
						foreach (String wpxFileId in wpxFileIds)
						{
                            if (file.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Contains(wpxFileId + "."))
							{
								databaseFiles.Add(file);
							}
						}
					}
				}
			}
			catch (Exception) {}
			return databaseFiles;
		}

		/// <summary>
		/// Moves database files from main to user application folder and deletes the installed RekPlus.dll from user folder
		/// </summary>
		public static void MsiSetupInstalledPostStep()
		{
			// MSI Setup installed the application to the lates possible setting.
			if (GetDatabaseFilesFromStartDirectory().Count > 0)
			{
				CopyDatabaseFilesToNewLocation();
			}
			if (RekPlusUtilities.IstRekPlusDllVorhanden())
			{
				try
				{
					File.Delete(RekPlusUtilities.RekPlusDllPfad);
				}
				catch (Exception) 
				{ 
					// What could we do?
				}
			}
		}

		/// <summary>
		/// Shows if post step is necessary after msi user setup installation
        /// meaning if there are databse files in main folder of a non-handy installation
        /// or there is an installed RekPlus.dll in the user application folder
		/// </summary>
		/// <returns>True if there are files to move or RekPlus.dll to delete</returns>
		public static bool IsMsiSetupInstalledPostStepRequired()
		{
			if (GetDatabaseFilesFromStartDirectory().Count > 0)
			{
				return true;
			}
			if (RekPlusUtilities.IstRekPlusDllVorhanden())
			{
				return true;
			}
			return false;
		}
		#endregion  
	}
}
