/*
 * Runs Winpoly.Net.exe as a child process with a command-line switch and checks the exit code and
 * the files it leaves. It also tests the update search against a separate UpdateServer process.
 * Each test instance owns a temporary folder that holds the child's HOME and, where needed, a copy
 * of the program; Dispose deletes it. Starte builds the command line, going through mono under
 * Mono, points HOME and XDG_CONFIG_HOME into that folder, and can drop DISPLAY. Ausführen waits up
 * to a minute and returns the exit code. UpdateServer takes its first output line as its base URL
 * and each later line as a logged request, which WarteAufAnfrage polls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CalvoNor.Net;
using Xunit;

namespace Winpoly.Net.Tests
{
	/// <summary>
	/// The program's command-line switches, run as a user runs them (Winpoly.Net.exe as a child process
	/// with its own HOME), and the updater against the update server stand-in (stubs/UpdateServer).
	/// </summary>
	[Collection("WinForms")]
	public class SwitchTests : IDisposable
	{
		/// <summary>
		/// The folder of the built program, where UpdateServer.exe is also taken from.
		/// </summary>
		static readonly string Ausgabe = Path.GetDirectoryName(typeof(Program).Assembly.Location);
		/// <summary>
		/// Mono is detected by whether the type Mono.Runtime exists.
		/// </summary>
		static readonly bool UnterMono = Type.GetType("Mono.Runtime") != null;

		readonly string m_Ordner = Path.Combine(Path.GetTempPath(), "SwitchTests-" + Guid.NewGuid().ToString("N"));

		public SwitchTests()
		{
			Directory.CreateDirectory(Path.Combine(m_Ordner, "home"));
		}

		public void Dispose()
		{
			// An IOException leaves the folder behind rather than failing the test.
			try { Directory.Delete(m_Ordner, true); } catch (IOException) { }
		}

		/// <summary>A copy of the program in its own folder (the switches write beside the exe).</summary>
		string KopiereProgramm()
		{
			// The copy writes its files beside itself, so the build output stays untouched.
			string ordner = Directory.CreateDirectory(Path.Combine(m_Ordner, "programm")).FullName;
			File.Copy(Path.Combine(Ausgabe, "Winpoly.Net.exe"), Path.Combine(ordner, "Winpoly.Net.exe"));
			File.Copy(Path.Combine(Ausgabe, "Winpoly.Net.exe.config"), Path.Combine(ordner, "Winpoly.Net.exe.config"));
			return Path.Combine(ordner, "Winpoly.Net.exe");
		}

		/// <summary>Starts an exe with the test's HOME; under Mono through mono.</summary>
		Process Starte(string exe, bool mitBildschirm, params string[] args)
		{
			// Each argument is put in quotes, so paths with spaces such as "Global Settings.tmp"
			// stay one argument.
			string argumente = string.Join(" ", args.Select(a => "\"" + a + "\""));
			var info = UnterMono ? new ProcessStartInfo("mono", "\"" + exe + "\" " + argumente) : new ProcessStartInfo(exe, argumente);
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			info.RedirectStandardError = true;
			info.WorkingDirectory = m_Ordner;
			string home = Path.Combine(m_Ordner, "home");
			info.EnvironmentVariables["HOME"] = home;
			info.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(home, ".config");
			// MONO_IOMAP=all asks Mono to map Windows-style paths, including letter case, onto the
			// file system.
			info.EnvironmentVariables["MONO_IOMAP"] = "all";
			if (!mitBildschirm)
			{
				// Without DISPLAY the child has no X display to open windows on.
				info.EnvironmentVariables.Remove("DISPLAY");
			}
			var process = Process.Start(info);
			// Output is read asynchronously and dropped, so a full pipe cannot block the child.
			process.OutputDataReceived += delegate { };
			process.ErrorDataReceived += delegate { };
			process.BeginOutputReadLine();
			process.BeginErrorReadLine();
			return process;
		}

		int Ausführen(string exe, params string[] args)
		{
			using (Process process = Starte(exe, false, args))
			{
				// Waits at most 60000 ms, then fails the test.
				Assert.True(process.WaitForExit(60000), "the program did not end");
				return process.ExitCode;
			}
		}

		[Fact]
		public void FileCopyAndDeleteFileDoTheirJobAndEnd()
		{
			string exe = Path.Combine(Ausgabe, "Winpoly.Net.exe");
			// The space in the name checks that quoted arguments reach the program whole.
			string quelle = Path.Combine(m_Ordner, "Global Settings.tmp");
			string ziel = Path.Combine(m_Ordner, "GlobalSettings.xml");
			File.WriteAllText(quelle, "<GlobalSettings />");

			Assert.Equal(0, Ausführen(exe, "/filecopy", quelle, ziel));
			Assert.Equal("<GlobalSettings />", File.ReadAllText(ziel));

			Assert.Equal(0, Ausführen(exe, "/deletefile", ziel));
			Assert.False(File.Exists(ziel));
		}

		/// <summary>RegistrationServices is not implemented under Mono: the program reports the failure.</summary>
		[Theory]
		[InlineData("/reg")]
		public void ComRegistrationReportsItsFailureWithExitCode1(string schalter)
		{
			Assert.Equal(1, Ausführen(Path.Combine(Ausgabe, "Winpoly.Net.exe"), schalter));
		}

		/// <summary>
		/// The version file is written beside the exe; the zip that follows needs the Windows Shell (under
		/// Mono, without a display, its error ends the process).
		/// </summary>
		[Fact]
		public void CreateDeploymentFilesWritesTheVersionFileTheUpdaterReads()
		{
			string exe = KopiereProgramm();
			// The exit code is not checked, because the step after the version file ends the
			// process with an error.
			Ausführen(exe, "/createdeploymentfiles");

			string versionsDatei = Path.Combine(Path.GetDirectoryName(exe), "Winpoly.Net.Version.txt");
			FileVersionInfo info = FileVersionInfo.GetVersionInfo(exe);
			// The file's text must parse to the same four-part version as the copied exe's file
			// version.
			Assert.Equal(new Version(info.FileMajorPart, info.FileMinorPart, info.FileBuildPart, info.FilePrivatePart), new Version(File.ReadAllText(versionsDatei)));
		}

		[Theory]
		[InlineData("/MsiSetupInstalled")]
		[InlineData("/MsiSetupInstalledElevated")]
		public void MsiPostStepMovesTheDatabaseFilesIntoTheDatabaseFolder(string schalter)
		{
			string exe = KopiereProgramm();
			string programmOrdner = Path.GetDirectoryName(exe);
			// Two database files and one other .Dat file; only the first two may move.
			File.WriteAllText(Path.Combine(programmOrdner, "K1AN.Dat"), "sample");
			File.WriteAllText(Path.Combine(programmOrdner, "K1GT.Dat"), "sample");
			File.WriteAllText(Path.Combine(programmOrdner, "Notiz.Dat"), "sample");

			Assert.Equal(0, Ausführen(exe, schalter));

			// The database folder is created under the child's HOME.
			string datenbank = Path.Combine(m_Ordner, "home", "Winpoly.Net", "Database");
			Assert.Equal(new[] { "K1AN.Dat", "K1GT.Dat" }, Directory.GetFiles(datenbank).Select(Path.GetFileName).OrderBy(n => n));
			Assert.Equal(new[] { "Notiz.Dat" }, Directory.GetFiles(programmOrdner, "*.Dat").Select(Path.GetFileName));
		}

		/// <summary>The update server stand-in (stubs/UpdateServer) on a free port, serving one folder.</summary>
		internal sealed class UpdateServer : IDisposable
		{
			readonly Process m_Process;
			readonly List<string> m_Anfragen = new List<string>();
			readonly ManualResetEvent m_Bereit = new ManualResetEvent(false);
			/// <summary>
			/// Written on the output thread under the lock, from the server's first line.
			/// </summary>
			public string Url;
			public readonly string Ordner;

			public UpdateServer(string testOrdner)
			{
				Ordner = Directory.CreateDirectory(Path.Combine(testOrdner, "server")).FullName;
				string exe = Path.Combine(Ausgabe, "UpdateServer.exe");
				var info = UnterMono ? new ProcessStartInfo("mono", "\"" + exe + "\" \"" + Ordner + "\"") : new ProcessStartInfo(exe, "\"" + Ordner + "\"");
				info.UseShellExecute = false;
				info.RedirectStandardOutput = true;
				m_Process = Process.Start(info);
				m_Process.OutputDataReceived += (sender, e) =>
				{
					// Null data marks the end of the output stream.
					if (e.Data == null) return;
					lock (m_Anfragen)
					{
						// The first line is the base URL and releases the constructor; later lines
						// are requests such as "GET /path 404".
						if (Url == null) { Url = e.Data; m_Bereit.Set(); }
						else m_Anfragen.Add(e.Data);
					}
				};
				m_Process.BeginOutputReadLine();
				Assert.True(m_Bereit.WaitOne(30000), "the update server did not start");
			}

			public void Lege(string pfad, byte[] inhalt)
			{
				string datei = Path.Combine(Ordner, pfad);
				Directory.CreateDirectory(Path.GetDirectoryName(datei));
				File.WriteAllBytes(datei, inhalt);
			}

			public bool WarteAufAnfrage(string anfrage, int millisekunden)
			{
				// Polls every 100 ms, so 60000 gives 600 checks; a value below 100 gives none and
				// returns false.
				for (int i = 0; i < millisekunden / 100; i++)
				{
					lock (m_Anfragen)
					{
						if (m_Anfragen.Contains(anfrage)) return true;
					}
					// DoEvents keeps this thread's own forms and timers running while it waits.
					Application.DoEvents();
					Thread.Sleep(100);
				}
				return false;
			}

			public void Dispose()
			{
				// The server never ends by itself, so it is killed.
				m_Process.Kill();
				m_Process.WaitForExit();
				m_Process.Dispose();
			}
		}

		/// <summary>
		/// /AHRI and AHRI.txt beside the exe start in AHRI mode, whose update search asks the AHRI update
		/// folder of the server named in GlobalSettings.xml beside the exe.
		/// </summary>
		[Theory]
		[InlineData("/AHRI")]
		[InlineData("AHRI.txt")]
		public void AhriModeSearchesItsUpdatesInTheAhriFolderOfTheConfiguredServer(string ahri)
		{
			using (var server = new UpdateServer(m_Ordner))
			{
				string exe = KopiereProgramm();
				string programmOrdner = Path.GetDirectoryName(exe);
				// Names the server as the update address the program reads beside the exe.
				File.WriteAllText(Path.Combine(programmOrdner, "GlobalSettings.xml"),
					"<GlobalSettings><GlobalSetting name=\"UpdateServerUrl\" value=\"" + server.Url + "\" /></GlobalSettings>");
				if (ahri == "AHRI.txt")
				{
					File.WriteAllText(Path.Combine(programmOrdner, ahri), "");
				}

				// Either /AHRI as an argument, or no argument with an empty AHRI.txt beside the
				// exe; the program gets a display, as it opens its window.
				using (Process process = Starte(exe, true, ahri == "AHRI.txt" ? new string[0] : new[] { ahri }))
				{
					try
					{
						// Nothing lies on the server, so a 404 is expected; the logged request
						// alone shows the folder that was asked.
						Assert.True(server.WarteAufAnfrage("GET /programmupdate_ahri/Winpoly.Net.Version.txt 404", 60000));
					}
					finally
					{
						// The program keeps running, so it is ended here whatever the outcome.
						process.Kill();
						process.WaitForExit();
					}
				}
			}
		}

		/// <summary>
		/// The update search as the program runs it: the check finds a newer version on the server, the
		/// dialog offers it, Ja confirms, and the zip is downloaded. Unpacking it needs the Windows Shell
		/// (Utilities.UnzipFile), so under Mono the updater ends with InstallationFailed.
		/// </summary>
		[Fact]
		public void UpdaterOffersANewerVersionAndDownloadsIt()
		{
			// GlobalSettings is static; the finally block puts the earlier value back.
			GlobalSettings vorher = AllgemeineParameter.GlobalSettings;
			using (var server = new UpdateServer(m_Ordner))
			using (var updater = new AppUpdater())
			{
				try
				{
					AllgemeineParameter.GlobalSettings = new GlobalSettings(true) { UpdateServerUrl = server.Url };
					string updateUrl = WebUtilities.HoleRelvanteProgrammUpdateUrl();
					Assert.StartsWith(server.Url, updateUrl);
					// The update folder relative to the server's root, used to place files where
					// the updater will ask.
					string ordner = updateUrl.Substring(server.Url.Length);
					string name = Path.GetFileNameWithoutExtension(Application.ExecutablePath);
					server.Lege(ordner + AppUpdaterUtilities.GetTextFileName(), Encoding.ASCII.GetBytes("99.0.0.0" + Environment.NewLine));
					// 200000 zero bytes serve as the zip to download.
					server.Lege(ordner + name + ".zip", new byte[200000]);

					var angeboten = new ManualResetEvent(false);
					var beendet = new ManualResetEvent(false);
					// The download's events come on pool threads: the last progress may follow its end.
					var ganzGeladen = new ManualResetEvent(false);
					updater.ProgressPercentageChanged += delegate { if (updater.ProgressPercentage == 100) ganzGeladen.Set(); };
					updater.InstallUpdateRequested += delegate { angeboten.Set(); };
					updater.InstallationSucceeded += delegate { beendet.Set(); };
					updater.InstallationFailed += delegate { beendet.Set(); };
					updater.Start();
					Assert.True(angeboten.WaitOne(30000), "no update offered");

					DialogResult antwort;
					using (var dialog = new frmProgrammUpdateVorhanden())
					using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
					{
						// Clicks Ja once, 200 ms after the modal dialog starts its loop.
						timer.Tick += delegate { timer.Stop(); ((Button)dialog.Controls.Find("buttonJa", true)[0]).PerformClick(); };
						timer.Start();
						antwort = dialog.ShowDialog();
					}
					Assert.Equal(DialogResult.OK, antwort);
					// Starts the download only after the dialog returned OK.
					updater.ConfirmUpdateInstallation();

					Assert.True(beendet.WaitOne(30000), "the download did not end");
					// Waits up to 1000 ms, that is ten polls, for the logged download.
					Assert.True(server.WarteAufAnfrage("GET /" + ordner + name + ".zip 200", 1000));
					Assert.True(ganzGeladen.WaitOne(30000), "no progress of 100 %");
				}
				finally
				{
					AllgemeineParameter.GlobalSettings = vorher;
					// Removes the temporary update exe the updater leaves behind.
					if (File.Exists(AppUpdaterUtilities.TempUpdateExePath))
					{
						File.Delete(AppUpdaterUtilities.TempUpdateExePath);
					}
				}
			}
		}

		[Fact]
		public void UpdateCheckOffersNothingForTheRunningVersion()
		{
			using (var server = new UpdateServer(m_Ordner))
			{
				// The version file holds the running version, so no update may be found.
				server.Lege("Version.txt", Encoding.ASCII.GetBytes(AppUpdaterUtilities.GetApplicationVersion() + Environment.NewLine));
				// Neither x.zip nor x.exe needs to exist, as only the version check runs.
				using (var loader = new WebFileLoader(server.Url + "x.zip", server.Url + "Version.txt", null, Path.Combine(m_Ordner, "x.exe")))
				{
					// The test expects the check to start, then waits up to 30 s for its event.
					Assert.True(loader.StartCheckForFileUpdate());
					Assert.True(loader.CheckForFileUpdateEvent.WaitOne(30000));
					Assert.False(loader.IsUpdateAvailable);
				}
			}
		}
	}
}
