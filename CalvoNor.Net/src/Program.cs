/*
 * Parses the command line and either runs a one-shot maintenance action (COM registration,
 * deployment files, file copy or delete helper calls, MSI post-steps) or starts the interactive
 * program. The interactive path first runs an updater installation step when a newer executable is
 * pending. It then loads parameters, picks the environment mode and the starting product or file,
 * and runs a message loop that ends when the last form opened through ShowForm closes. The
 * updater's background events are posted onto the UI thread through a captured
 * SynchronizationContext. A shared lock and the _InFinishing flag stop further posts once
 * RunApplication starts tearing down.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Reflection;
using System.IO;
using System.ComponentModel;
using System.Threading;
using System.IO.Pipes;
using System.Globalization;
using SoapFormatter = System.Runtime.Serialization.Formatters.Soap.SoapFormatter;
using System.Net;

namespace CalvoNor.Net {
	/// <summary>
	/// WinPoly.Net Hauptklasse
	/// </summary>
	internal class Program {

		/// <summary>
		/// Set only by a single "/AHRI" argument; it forces AHRI mode in GetStartupEnvironmentMode
		/// whatever the file check says.
		/// </summary>
		private static bool m_MitAHRIFlagGestartet;
		/// <summary>
		/// Null until the first GetStartupEnvironmentMode call, which caches whether the marker
		/// file existed, so the disk is checked once per process.
		/// </summary>
		private static bool? m_IstAhriVersionDateiVorhanden;

		/// <summary>
		/// Guards _InFinishing and the context access in the updater event handlers, which may run
		/// on threads other than the UI thread.
		/// </summary>
		private static object _LockObject = new object();
		private static bool _InFinishing = false;

		private static WinPolyApplicationContext m_ApplicationContext;

		/// <summary>
		/// volatile because updater handlers read it from other threads; RunApplication sets it to
		/// null under _LockObject during shutdown.
		/// </summary>
		private static volatile SynchronizationContext m_SynchronizationContext;
		public static SynchronizationContext MainThreadSynchronizationContext {
			get { return m_SynchronizationContext; }
		}

		private static AppUpdater m_Updater;
		public static AppUpdater AppUpdater {
			get { return m_Updater; }
		}

		/// <summary>
		/// Meant for a form's closing handler. When the closing form is the last open one and a
		/// download is still running, the user may cancel the close, because closing would end the
		/// process and the download. A null form changes nothing.
		/// </summary>
		public static void IsClosing(Form form, CancelEventArgs e) {
			if (form != null) {
				if (Application.OpenForms.Count == 1 && m_Updater.IsDownloading) {
					var res = System.Windows.Forms.MessageBox.Show(form, TextService.Get("Update.UpdateAbbrechen"), "Winpoly.Net", MessageBoxButtons.OKCancel);
					if (res == DialogResult.Cancel) {
						e.Cancel = true;
					}
				}
			}

			
		}


		/// <summary>
		/// Set by a single "/elevated" argument; such a start skips argument conversion and always
		/// opens without a file.
		/// </summary>
		public static bool IsElevated { get; set; }

		public static bool SimulateServerAdmin { get; private set; }

		public static bool SimulateServerClient { get; private set; }


		/// <summary>
		/// WinForms and COM interop need the main thread to be a single-threaded apartment.
		/// </summary>
		[STAThread]
		private static void Main(string[] args) {
			// Forces TLS 1.2 for all later web requests, including the updater's.
			System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

			// Any exception escaping the start logic goes to the common handler, and the listener
			// is unloaded afterwards in either case.
			try {
				MainInternal(args);
			}
			catch (Exception ex) {
				Utilities.HandleUnhandledException(ex);
			}

			KontantendateienListener.Unload();
		}

		private static void MainInternal(string[] args) {

			// Each switch matches only as the single argument; most compare case-sensitively after
			// trimming, while the MSI and AHRI switches ignore case.
			if (args != null && args.Length == 1 && string.Compare(args[0].Trim(), "/reg") == 0) {
				// COM-Register
				try {

					System.Runtime.InteropServices.RegistrationServices registrationServices =
							new RegistrationServices();
					// SetCodeBase writes the assembly path into the registration, so COM clients
					// can load it from its current location.
					registrationServices.RegisterAssembly(System.Reflection.Assembly.GetExecutingAssembly(), AssemblyRegistrationFlags.SetCodeBase);


				}
				catch (Exception) {
					// Exit code 1 tells the calling process that registration failed.
					Environment.Exit(1);
				}

			}
			else if (args != null && args.Length == 1 && string.Compare(args[0].Trim(), "/unreg") == 0) {
				// COM-Unregister
				try {

					System.Runtime.InteropServices.RegistrationServices registrationServices =
							new RegistrationServices();
					registrationServices.UnregisterAssembly(System.Reflection.Assembly.GetExecutingAssembly());


				}
				catch (Exception) {
					Environment.Exit(1);
				}

			}
			else {

				// These two switches set a simulation flag and clear args, so the start continues
				// as if no arguments were given.
				if (args != null && args.Length == 1 && string.Compare(args[0].Trim(), "/simulateserveradmin") == 0) {
					SimulateServerAdmin = true;
					args = null;
				}

				if (args != null && args.Length == 1 && string.Compare(args[0].Trim(), "/simulateserverclient") == 0) {
					SimulateServerClient = true;
					args = null;
				}

				if (args != null && args.Length == 1 && string.Compare(args[0].Trim(), "/createdeploymentfiles") == 0) {
					AppUpdaterUtilities.CreateDeploymentFiles();
				}
				else {

					// Overwrites an existing target; these helper modes show no UI and the process
					// ends after the file operation.
					if (args != null && args.Length == 3 && string.Compare(args[0].Trim(), "/filecopy") == 0) {
						// Wird von AppUpdaterUtilities.CopyFilesInTempExe benötigt
						System.IO.File.Copy(args[1], args[2], true);
					}
					else if (args != null && args.Length == 2 && string.Compare(args[0].Trim(), "/deletefile") == 0) {
						// Wird von AppUpdaterUtilities.CopyFilesInTempExe benötigt
						System.IO.File.Delete(args[1]);
					}
					else {

						if (args != null && args.Length == 1 && string.Compare(args[0].Trim(), "/elevated") == 0) {
							IsElevated = true;
						}

						// The MSI post-step needs administrator rights; without them the process
						// restarts elevated with "/MsiSetupInstalledElevated", which runs the step
						// directly.
						if (args != null && args.Length == 1 && string.Compare(args[0].Trim(), "/MsiSetupInstalled", true, CultureInfo.InvariantCulture) == 0) {
							// Post-Step für MSI-Setups
							if (AppUpdaterUtilities.IsMsiSetupInstalledPostStepRequired()) {
								if (!AppUpdaterUtilities.IsAdministrator()) {
									AppUpdaterUtilities.TryAdministratorRestart("/MsiSetupInstalledElevated", false);
								}
								else {
									AppUpdaterUtilities.MsiSetupInstalledPostStep();
								}
							}
						}
						else if (args != null && args.Length == 1 && string.Compare(args[0].Trim(), "/MsiSetupInstalledElevated", true, CultureInfo.InvariantCulture) == 0) {
							// Post-Step für MSI-Setups (mit Administratorrechten)
							AppUpdaterUtilities.MsiSetupInstalledPostStep();
						}
						else {

							#region Erster Updater-Schritt

							// Updater-Schritt ausführen

							try {

								// Runs only when this is not the latest executable or an update
								// executable is available. A non-admin user is asked to restart
								// elevated, and after a successful restart this process returns at
								// once.
								if (!AppUpdaterUtilities.IsLatestExeRunning || AppUpdaterUtilities.IsUpdateExeAvailable) {

									// Loaded here with both flags false before any dialog; the
									// normal start later loads them again with the first flag
									// true.
									AllgemeineParameter.Load(false, false);

									if (!AppUpdaterUtilities.IsAdministrator()) {
										var res = System.Windows.Forms.MessageBox.Show(null, TextService.Get("Update.AlsAdministratorStartenFürInstallation"), "Winpoly.Net", MessageBoxButtons.YesNo);
										if (res == DialogResult.Yes) {
											if (!AppUpdaterUtilities.TryAdministratorRestart("/elevated", false)) {
												System.Windows.Forms.MessageBox.Show(null, TextService.Get("Update.NichtGenügendRechte"), "Winpoly.Net",
													MessageBoxButtons.OK, MessageBoxIcon.Stop);
											}
											else {
												return;
											}
										}
									}
									else {

										if (AppUpdaterUtilities.IsAdministrator()) {
											// The second IsAlreadyRunning check, made after the
											// user closes the message, is the one that decides
											// whether installation proceeds.
											bool multipleInstancesDetected = AppUpdaterUtilities.IsAlreadyRunning();
											if (multipleInstancesDetected) {
												// Warten, falls es sich um eine Übergangssituation handelt
												System.Windows.Forms.MessageBox.Show(TextService.Get("Update.MehrereWinpolyAnwendungenGeöffnet"), "Winpoly.Net",
													MessageBoxButtons.OK, MessageBoxIcon.Information);
												multipleInstancesDetected = AppUpdaterUtilities.IsAlreadyRunning();
												if (multipleInstancesDetected) {
													System.Windows.Forms.MessageBox.Show(TextService.Get("Update.UpdateGescheitert"), "Winpoly.Net",
													MessageBoxButtons.OK, MessageBoxIcon.Stop);
												}
											}
											if (!multipleInstancesDetected) {
												// Restarted means another process continues, so this
												// one returns; Canceled reports failure and then
												// falls through to a normal start with the current
												// version.
												InstallationStepResult result = AppUpdaterUtilities.PerformInstallationStep();
												if (result == InstallationStepResult.Restarted) {
													return;
												}
												else if (result == InstallationStepResult.Canceled) {
													System.Windows.Forms.MessageBox.Show(TextService.Get("Update.UpdateGescheitert"), "Winpoly.Net",
													MessageBoxButtons.OK, MessageBoxIcon.Stop);
												}
											}
										}
									}
								}
							}
							catch (Exception) { }

							#endregion

							// .net-Windows-Grafik-Stil Konfigurierung
							Application.EnableVisualStyles();
							Application.SetCompatibleTextRenderingDefault(false);

							// ThrowException lets UI-thread exceptions leave Application.Run and
							// reach the catch in RunApplication instead of the default exception
							// dialog.
							Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);

							if (IsElevated) {
								AllgemeineParameter.Load(true, false);
								RunApplication(null, GetStartupEnvironmentMode());
							}
							else {

								if (args != null) {
									// GetConvertedArgs may merge several arguments into one file
									// path.
									args = GetConvertedArgs(args);
								}

								// Two or more arguments left after conversion match no case, so
								// the process ends without opening a window.
								switch (args == null ? 0 : args.Length) {
									case 0:
										{

											AllgemeineParameter.Load(true, false);
											RunApplication(null, GetStartupEnvironmentMode());

										}
										break;


									case 1:

										{
											EnvironmentMode EnvMode = GetStartupEnvironmentMode();
											string FileName = null;
											// Any single argument other than "/AHRI" is taken as
											// the path of the file to open.
											if (args != null && args.Length == 1 && string.Compare(args[0].Trim(), "/AHRI", true, CultureInfo.InvariantCulture) == 0) {
												// Programm mit AHRI-Environment gestartet
												EnvMode = EnvironmentMode.AHRI;
												m_MitAHRIFlagGestartet = true;
											}
											else {
												FileName = args[0];
											}

											AllgemeineParameter.Load(true, false);
											try {
												RunApplication(FileName, EnvMode);
											}
											catch {
												System.Windows.Forms.MessageBox.Show("Invalid Parameters!");
											}

										}
										break;
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// The "/AHRI" flag wins first, then the cached existence of AHRI.txt beside the
		/// executable; an error during the check counts as the file being absent.
		/// </summary>
		public static EnvironmentMode GetStartupEnvironmentMode() {
			if (m_MitAHRIFlagGestartet) {
				return EnvironmentMode.AHRI;
			}

			if (!m_IstAhriVersionDateiVorhanden.HasValue) {
				// Set to false before the check, so an exception still leaves a definite cached
				// value.
				m_IstAhriVersionDateiVorhanden = false;
				try {
					// Prüfung auf AHRI.txt
					string Datei = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "AHRI.txt");
					if (File.Exists(Datei)) {
						m_IstAhriVersionDateiVorhanden = true;
					}
				}
				catch (Exception) { }
			}

			if (!m_IstAhriVersionDateiVorhanden.Value) {
				return EnvironmentMode.Standard;
			}
			else {
				return EnvironmentMode.AHRI;
			}

		}


		/// <summary>
		/// Rebuilds a file path that was split into several arguments because of spaces. The
		/// executable part is removed from the raw command line (quoted when the line starts with a
		/// quote) and the rest is trimmed. If that names an existing file it becomes the only
		/// argument; otherwise args are returned unchanged. Example: an unquoted C:\My Files\a.txt
		/// arrives as ["C:\My", "Files\a.txt"] and becomes ["C:\My Files\a.txt"].
		/// </summary>
		private static string[] GetConvertedArgs(string[] args) {
			if (args != null && args.Length > 1) {
				string sCmdLine = Environment.CommandLine;
				string sArg0 = Environment.GetCommandLineArgs()[0];
				if (sCmdLine.StartsWith("\""))
					sArg0 = "\"" + sArg0 + "\"";
				sCmdLine = sCmdLine.Replace(sArg0, "");
				string sFileName = sCmdLine.Trim();
				try {
					if (File.Exists(sFileName)) {
						return new string[] { sFileName };
					}
				}
				catch (Exception) {
				}
			}

			return args;
		}

		/// <summary>
		/// Hauptstartmethode für WinPoly.Net.
		/// </summary>
		/// <param name="zuÖffnendeDatei">Zu öffnende Datei oder null.</param>
		/// <param name="environmentMode">Umgebungsmodus.</param>
		private static void RunApplication(string zuÖffnendeDatei, EnvironmentMode environmentMode) {

			// The updater and the UI context are created before any form, so the updater's
			// handlers can post to this thread.
			m_Updater = new AppUpdater();
			m_SynchronizationContext = new WindowsFormsSynchronizationContext();
			SynchronizationContext.SetSynchronizationContext(m_SynchronizationContext);

			try {

				m_Updater.InstallationFailed += new EventHandler(updater_InstallationFailed);
				m_Updater.InstallationSucceeded += new EventHandler(updater_InstallationSucceeded);
				m_Updater.InstallUpdateRequested += new EventHandler(updater_InstallUpdateRequested);

				// Auto-Update
				if (AllgemeineParameter.Einstellungen.AutomatischeUpdateSuche) {
					// The updater starts only when Utilities.IstServerBetrieb is false or the user
					// is an admin.
					if (!Utilities.IstServerBetrieb || Utilities.IsUserAnAdmin) {
						m_Updater.Start();
					}
				}

				Form mainForm;

				if (string.IsNullOrEmpty(zuÖffnendeDatei)) {

					string produktId = GegenstromProduktBeschreibung.Instance.ProduktId;
					// Without a stored last product, the start uses the
					// GegenstromProduktBeschreibung product with category Enthalpie.
					ProduktKategorie? produktKategorie = ProduktKategorie.Enthalpie;

					// Wenn eine Zahl im Register abgelegt wurde
					// stelle auf das zuletzt bearbeitete Produkt um
					if (!string.IsNullOrEmpty(AllgemeineParameter.Einstellungen.ZuletztVerwendetesProduktId)) {
						produktId = AllgemeineParameter.Einstellungen.ZuletztVerwendetesProduktId;
						// Aufpassen: entweder im Register steht etwas drin oder nicht
						// Es gibt auch Produkte, die keine Kategorie haben
						// Deshalb die ternäre Prüfungen auf HasValue
						produktKategorie = AllgemeineParameter.Einstellungen.ZuletztVerwendeteProduktKategorie.HasValue
						                   	? (ProduktKategorie)AllgemeineParameter.Einstellungen.ZuletztVerwendeteProduktKategorie.GetValueOrDefault()
						                   	: (ProduktKategorie?) null;

						if (environmentMode == EnvironmentMode.AHRI) {
							if (!AhriUtilities.IstAhriProdukt(produktId, produktKategorie)) {
								// Produkt ist kein AHRI-Produkt
								// => Wieder mit Gegenstromwärmeübertrager starten
								produktId = GegenstromProduktBeschreibung.Instance.ProduktId;
								produktKategorie = ProduktKategorie.Enthalpie;
							}
						}

					}

					mainForm = new frmMain(produktId, produktKategorie, environmentMode, null);
				}
				else {
					// Dateiname der zu öffnenden Datei übergeben
					mainForm = new frmMain(null, null, environmentMode, zuÖffnendeDatei);
				}

				// ShowForm raises the form count. The context created next has no main form, so
				// the loop ends only when mainForm_FormClosed calls ExitThread at count zero.
				ShowForm(mainForm);

				m_ApplicationContext = new WinPolyApplicationContext();
				Application.Run(m_ApplicationContext);

			}
			catch (Exception e) {

				Utilities.HandleUnhandledException(e);
			}
			finally {
				// Setting the flag under the lock means a handler holding the lock either posts
				// before teardown or sees the flag and skips, and never uses the nulled context.
				lock (_LockObject) {
					_InFinishing = true;
					m_SynchronizationContext = null;
				}
				m_Updater.Dispose();
				m_Updater = null;
			}
		}

		private static void updater_InstallUpdateRequested(object sender, EventArgs e) {
			lock (_LockObject) {
				// FormClosing have to complete before dialog (form's MessageBox) is displayed; Otherwise application may hangpending forms still opening.
				if (!_InFinishing) {
					// Post, not Send, so the lock is not held while the user answers; the updater
					// itself waits for the confirm or cancel call before it continues.
					m_SynchronizationContext.Post(InstallUpdateRequested, null);
				}
			}
		}

		/// <summary>
		/// Runs on the UI thread. The dialog is owned by the active frmMain if there is one. OK
		/// confirms the installation and any other result cancels it, so the updater always
		/// receives one of the two calls.
		/// </summary>
		private static void InstallUpdateRequested(object state) {
			// Prompt for update-install-confirmation
			frmProgrammUpdateVorhanden f = new frmProgrammUpdateVorhanden();
			Form activeForm = Form.ActiveForm as frmMain;
			DialogResult dr;
			if (activeForm == null) {
				dr = f.ShowDialog();
			}
			else {
				dr = f.ShowDialog(activeForm);
			}
			if (dr == DialogResult.OK) {
				m_Updater.ConfirmUpdateInstallation();
			}
			else {
				m_Updater.CancelUpdateInstallation();
			}
		}

		/// <summary>
		/// Handles the AppUpdater.InstallationSucceeded event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private static void updater_InstallationSucceeded(object sender, EventArgs e) {

			lock (_LockObject) {
				// FormClosing have to complete before dialog (form's MessageBox) is displayed; Otherwise application may hangpending forms still opening.
				if (!_InFinishing) {
					RemoveCancelBox();
					m_SynchronizationContext.Post(InstallationSucceeded, null);
				}
			}
		}

		/// <summary>
		/// Only Yes acts. All open forms are closed, taking index 0 each time because a closed form
		/// leaves OpenForms. Then an elevated restart with "/elevated" is tried: on success this
		/// process exits, otherwise a rights message is shown.
		/// </summary>
		private static void InstallationSucceeded(object state) {

			switch (System.Windows.Forms.MessageBox.Show(GetActiveForm(), TextService.Get("Update.NeuStarten"), "Winpoly.Net", MessageBoxButtons.YesNo)) {
				// Do restart
				case DialogResult.Yes:

					while (Application.OpenForms.Count > 0) {
						Application.OpenForms[0].Close();
					}

					// Attempt to restart as Administrator
					if (AppUpdaterUtilities.TryAdministratorRestart("/elevated", false)) {
						// Stop our process since the other has been started
						Application.Exit();
					}
					else {
						System.Windows.Forms.MessageBox.Show(null, TextService.Get("Update.NichtGenügendRechte"), "Winpoly.Net",
													MessageBoxButtons.OK, MessageBoxIcon.Stop);
					}
					break;
			}
		}

		/// <summary>
		/// Handles the AppUpdater.InstallationFailed event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private static void updater_InstallationFailed(object sender, EventArgs e) {

			lock (_LockObject) {
				// FormClosing have to complete before dialog (form's MessageBox) is displayed; Otherwise application may hangpending forms still opening.
				if (!_InFinishing) {
					RemoveCancelBox();
					m_SynchronizationContext.Post(InstallationFailed, null);
				}
			}
		}

		private static void InstallationFailed(object state) {

			System.Windows.Forms.MessageBox.Show(GetActiveForm(), TextService.Get("Update.UpdateAbgebrochen"), "Winpoly.Net");
		}

		private static void RemoveCancelBox() {
		}

		/// <summary>
		/// Falls back to the first open form when none is active, and to null when no form is open;
		/// it serves as the owner of the update message boxes.
		/// </summary>
		private static Form GetActiveForm() {
			if (Form.ActiveForm != null) {
				return Form.ActiveForm;
			}

			Form form = null;
			foreach (Form f in Application.OpenForms) {
				return f;
			}
			return form;
		}

		/// <summary>
		/// Kann verwendet werden, um ein Form zu öffnen.
		/// </summary>
		/// <param name="mainForm"></param>
		internal static void ShowForm(Form mainForm) {
			// Each form opened this way keeps the message loop alive until it closes; m_FormId
			// only grows and is exposed as NextFormId.
			mainForm.FormClosed += new FormClosedEventHandler(mainForm_FormClosed);

			m_FormCount++;
			m_FormId++;

			mainForm.Show();
		}

		private static int m_FormCount;
		private static int m_FormId;

		internal static int NextFormId {
			get {
				return m_FormId;
			}
		}

		/// <summary>
		/// Detaches itself, then ends the message loop when the last form registered through
		/// ShowForm has closed.
		/// </summary>
		private static void mainForm_FormClosed(object sender, FormClosedEventArgs e) {
			((Form)sender).FormClosed -= new FormClosedEventHandler(mainForm_FormClosed);

			m_FormCount--;
			if (m_FormCount == 0) {
				m_ApplicationContext.ExitThread();
			}
		}

		/// <summary>
		/// Has no main form, so its loop ends only through ExitThread.
		/// </summary>
		internal class WinPolyApplicationContext : ApplicationContext {
		}
	}
}
