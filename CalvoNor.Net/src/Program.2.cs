/*
 * Entry point of the Windows Forms application, which reads its start-up switches before any UI
 * opens. Some switches do a single task and exit: COM registration or unregistration, creating
 * deployment files, copying or deleting a file, or the MSI post-install step. A normal start first
 * tries to install a pending update, which needs administrator rights. It then hands control to
 * RunApplication. That method creates the AppUpdater, makes a WindowsFormsSynchronizationContext
 * current, shows the main form and runs a form-counting application context until the last form
 * shown through ShowForm closes. AppUpdater events arrive on a background thread, and _LockObject
 * and _InFinishing decide whether they may still reach the UI thread.
 */
using System;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.IO;
using System.Security.Principal;
using System.Runtime.InteropServices;
using System.Globalization;
using System.Threading;
using System.ComponentModel;

namespace CalvoNor.Net
{
    /// <summary>
    /// The App Program Class
    /// </summary>
    class Program
    {
        /// <summary>
        /// Holds refernce to the winpoly app context
        /// </summary>
        private static WinPolyApplicationContext m_ApplicationContext;

        /// <summary>
        /// Holds the updater object
        /// </summary>
        private static AppUpdater m_Updater;

        /// <summary>
        /// Holds the syncronization object for post/send operations
        /// </summary>
        private static volatile SynchronizationContext m_SynchronizationContext;

        /// <summary>
        /// Guards _InFinishing and m_SynchronizationContext together, shared between the UI
        /// thread's shutdown in RunApplication and the updater-thread event handlers.
        /// </summary>
        private static Object _LockObject = new Object();
        /// <summary>
        /// Set to true once, in RunApplication's finally block; after that the updater handlers
        /// neither post nor send anything to the UI.
        /// </summary>
        private static Boolean _InFinishing = false;

        /// <summary>
        /// Number of opend forms, used to exit app on last form closed
        /// </summary>
        private static int m_FormCount;

        /// <summary>
        /// Counter to identify forms
        /// </summary>
        private static int m_FormId;

        /// <summary>
        /// The update object 
        /// </summary>
        public static AppUpdater AppUpdater
        {
            // Null until RunApplication creates the updater, and null again once its finally block
            // disposes it.
            get { return m_Updater; }
        }

        /// <summary>
        /// Runs while a form is closing. If this is the last open form and the updater is still
        /// downloading, an OK/Cancel box lets the user keep the form open by setting e.Cancel.
        /// </summary>
        public static void IsClosing(Form form, CancelEventArgs e)
        {
            if (form == null)
            {
                return;
            }

            // During closing the form is still listed in OpenForms, so a count of 1 means the
            // closing form is the only one left.
            if (Application.OpenForms.Count == 1 && m_Updater.IsDownloading)
            {
                DialogResult result = MessageBox.Show(form, 
                                                      TextService.Get("Update.UpdateAbbrechen"), 
                                                      "Winpoly.Net", 
                                                      MessageBoxButtons.OKCancel);
                if (result == DialogResult.Cancel)
                {
                    e.Cancel = true;
                }
            }            
        }
        
        /// <summary>
        /// Set by the /elevated switch; when true, MainInternal starts without converting arguments
        /// and without opening a file.
        /// </summary>
        public static Boolean IsElevated { get; set; }

        /// <summary>
        /// Set by /simulateserveradmin, after which args is cleared so the rest of MainInternal
        /// treats this as a start with no arguments.
        /// </summary>
        public static Boolean SimulateServerAdmin { get; private set; }

        public static Boolean SimulateServerClient { get; private set; }

        /// <summary>
        /// Der Einsprungspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                // Exceptions from start-up, and from the UI loop inside MainInternal, end up in
                // this single handler.
                MainInternal(args);
            }
            catch (Exception ex)
            {
                Utilities.HandleUnhandledException(ex);
            }

            // Nach Möglichkeit wird die spezielle Behandlung der unhandled exception von den UI Threads auch über 
            // den Try-Catch (MainInternal) gehandelt, um doppelt aufgespringende Meldungen zu vermeiden.
        }

        private static void MainInternal(string[] args)
        {
            // Every switch matches only as the sole argument, compared after Trim; string.Compare
            // without an ignoreCase flag is case-sensitive, so "/REG" does not match.
            if (args != null && args.Length == 1 && string.Compare(args[0].Trim(), @"/reg") == 0)
            {
                try
                {
                    RegistrationServices oReg = new RegistrationServices();
                    // SetCodeBase writes the assembly's file location into the registration, so
                    // COM can load it from where it lies; on success the process simply ends with
                    // exit code 0.
                    oReg.RegisterAssembly(System.Reflection.Assembly.GetExecutingAssembly(), AssemblyRegistrationFlags.SetCodeBase);
                }
                catch (Exception)
                {
                    // Exit code 1 tells the caller that registration failed.
                    Environment.Exit(1);
                }
            }
            else if (args != null && args.Length == 1 && string.Compare(args[0].Trim(), @"/unreg") == 0)
            {
                try
                {
                    RegistrationServices oReg = new RegistrationServices();
                    oReg.UnregisterAssembly(System.Reflection.Assembly.GetExecutingAssembly());
                }
                catch (Exception)
                {
                    Environment.Exit(1);
                }
            }
            else
            {
                if (args != null && args.Length == 1 && string.Compare(args[0].Trim(), "/simulateserveradmin") == 0)
                {
                    SimulateServerAdmin = true;
                    // With args null, every later switch test fails and the switch statement takes
                    // case 0, which is a normal start without a file.
                    args = null;
                }

                if (args != null && args.Length == 1 && string.Compare(args[0].Trim(), "/simulateserverclient") == 0)
                {
                    SimulateServerClient = true;
                    args = null;
                }

                if (args != null && args.Length == 1 && string.Compare(args[0].Trim(), "/createdeploymentfiles") == 0)
                {
                    AppUpdaterUtilities.CreateDeploymentFiles();
                }
                else if (args != null && args.Length == 3 && string.Compare(args[0].Trim(), "/filecopy") == 0)
                {
                    // args[1] is the source and args[2] the target, and an existing target is
                    // overwritten; exceptions propagate to Main's handler.
                    System.IO.File.Copy(args[1], args[2], true);
                }
                else if (args != null && args.Length == 2 && string.Compare(args[0].Trim(), "/deletefile") == 0)
                {
                    System.IO.File.Delete(args[1]);
                }
                else
                {
                    if (args != null && args.Length == 1 && string.Compare(args[0].Trim(), "/elevated") == 0)
                    {
                        IsElevated = true;
                    }

                    // Only this switch and its elevated variant are compared ignoring case, with
                    // the invariant culture.
                    if (args != null && args.Length == 1 && string.Compare(args[0].Trim(), "/MsiSetupInstalled", true, CultureInfo.InvariantCulture) == 0)
                    {
                        if (AppUpdaterUtilities.IsMsiSetupInstalledPostStepRequired())
                        {
                            if (!AppUpdaterUtilities.IsAdministrator())
                            {
                                // Relaunches as administrator with /MsiSetupInstalledElevated, so
                                // the branch below runs the post step in the new process; this
                                // process opens no window either way.
                                AppUpdaterUtilities.TryAdministratorRestart("/MsiSetupInstalledElevated", false);
                            }
                            else
                            {
                                AppUpdaterUtilities.MsiSetupInstalledPostStep();
                            }
                        }
                    }
                    else if (args != null && args.Length == 1 && string.Compare(args[0].Trim(), "/MsiSetupInstalledElevated", true, CultureInfo.InvariantCulture) == 0)
                    {
                        AppUpdaterUtilities.MsiSetupInstalledPostStep();
                    }
                    else
                    {
                        try
                        {
                            // An update is attempted when the running exe is not the newest one or
                            // an update exe is waiting; any exception in this block is swallowed
                            // and start-up continues.
                            if (!AppUpdaterUtilities.IsLatestExeRunning || AppUpdaterUtilities.IsUpdateExeAvailable)
                            {
                                if (!AppUpdaterUtilities.IsAdministrator())
                                {
                                    // Wenn wir das Update starten wollen müssen wir an der Stelle ein Restart machen in das Administrator Verzeichnis machen und uns wieder selbst starten
                                    DialogResult result = MessageBox.Show(null, 
                                                                          TextService.Get("Update.AlsAdministratorStartenFür" + 
                                                                                          "Installation"),
                                                                          "Winpoly.Net", 
                                                                          MessageBoxButtons.YesNo);
                                    if (result == DialogResult.Yes)
                                    {
                                        // If the elevated relaunch succeeds, this process returns
                                        // and the elevated instance, started with /elevated,
                                        // carries on; on failure or on "No", start-up continues
                                        // without installing.
                                        if (!AppUpdaterUtilities.TryAdministratorRestart("/elevated", false))
                                        {
                                            MessageBox.Show(null, 
                                                            TextService.Get("Update.NichtGenügendRechte"),
                                                            "Winpoly.Net", 
                                                            MessageBoxButtons.OK, 
                                                            MessageBoxIcon.Hand);
                                        }
                                        else
                                        {
                                            return;
                                        }
                                    }
                                }
                                else if (AppUpdaterUtilities.IsAdministrator())
                                {
                                    // Installing needs this to be the only running instance. After
                                    // the notice is dismissed, the check runs once more, giving
                                    // the user one chance to close the other instance.
                                    bool isAlreadyRunning = AppUpdaterUtilities.IsAlreadyRunning();
                                    if (isAlreadyRunning)
                                    {
                                        MessageBox.Show(TextService.Get("Update.MehrereWinpolyAnwendungenGeöffnet"), 
                                                        "Winpoly.Net", 
                                                        MessageBoxButtons.OK, 
                                                        MessageBoxIcon.Asterisk);

                                        // benutzer muss winpoly andere instanziierung beenden
                                        // Aber nur wenn wir das Winpoly Update machen wollen
                                        isAlreadyRunning = AppUpdaterUtilities.IsAlreadyRunning();
                                        if (isAlreadyRunning)
                                        {
                                            MessageBox.Show(TextService.Get("Update.UpdateGescheitert"), 
                                                            "Winpoly.Net", 
                                                            MessageBoxButtons.OK, 
                                                            MessageBoxIcon.Hand);
                                        }
                                    }

                                    if (!isAlreadyRunning)
                                    {
                                        // InstallationRunning ends this process so the installer
                                        // can go ahead; Canceled reports a failure and then starts
                                        // normally; any other result starts normally without a
                                        // message.
                                        InstallationStepResult status = AppUpdaterUtilities.PerformInstallationStep();

                                        // Exit App if Installation is running
                                        if (status == InstallationStepResult.InstallationRunning)
                                        {
                                            return;
                                        }
                                        if (status == InstallationStepResult.Canceled)
                                        {
                                            MessageBox.Show(TextService.Get("Update.UpdateGescheitert"), 
                                                            "Winpoly.Net", 
                                                            MessageBoxButtons.OK, 
                                                            MessageBoxIcon.Hand);
                                        }
                                    }
                                }                        
                            }
                        }

                        catch (Exception)
                        {
                        }

                        // These set-up calls must come before the first window is created.
                        // ThrowException lets UI-thread exceptions propagate out of
                        // Application.Run to the catch blocks instead of opening the default
                        // Windows Forms error dialog.
                        Application.EnableVisualStyles();
                        Application.SetCompatibleTextRenderingDefault(false);
                        // Unhandled Exceptions für die NON-UI Threads müssen selbst abgefangen werden.
                        Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);

                        // After an elevated restart args still holds "/elevated", so no file is
                        // opened in that case.
                        if (IsElevated)
                        {
                            // Alle Module laden ohne Fenster
                            AllgemeineParameter.Load(true, false);
                            RunApplication(null);
                        }
                        else
                        {
                            if (args != null)
                            {
                                // Turns a path containing spaces that was split into several
                                // arguments back into one argument, when that file exists.
                                args = GetConvertedArgs(args);
                            }                          

                            // AllgemeineParameter.Load runs before RunApplication because
                            // RunApplication reads AllgemeineParameter.Einstellungen. Zero
                            // arguments start without a file, one argument must be an existing
                            // file, and two or more after conversion end the process without any
                            // UI.
                            switch (args == null ? 0 : args.Length)
                            {
                                case 0:
                                    // Alle Module laden ohne Fenster
                                    AllgemeineParameter.Load(true, false);
                                    RunApplication(null);
                                    return;
                                case 1:
                                    // Alle Module laden ohne Fenster
                                    AllgemeineParameter.Load(true, false);
                                    try
                                    {
                                        // A path that does not exist shows "Invalid Parameters!"
                                        // and the application is not started.
                                        if (System.IO.File.Exists(args[0]))
                                        {
                                            RunApplication(args[0]);
                                        }
                                        else
                                        {
                                            MessageBox.Show("Invalid Parameters!");
                                        }
                                    }
                                    catch
                                    {
                                        MessageBox.Show("Invalid Parameters!");
                                    }
                                    break;
                                default:
                                    // More than one argument left after conversion means the
                                    // process ends without showing anything.
                                    return;
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Rebuilds a path containing spaces from the raw command line. Example: x.exe C:\My
        /// Files\a.dat gives args {"C:\My", "Files\a.dat"}. Removing the exe part from
        /// Environment.CommandLine and trimming yields "C:\My Files\a.dat", returned alone if that
        /// file exists; otherwise the original args come back unchanged.
        /// </summary>
        private static string[] GetConvertedArgs(string[] args)
        {
            if (args != null && args.Length > 1)
            {
                string[] parsedArgs = Environment.GetCommandLineArgs();
                string commandLine = Environment.CommandLine;
                string firstArg = parsedArgs[0];
                // A raw command line that starts with a quote has a quoted exe path, so the quotes
                // are added to firstArg and Replace removes them together with the path.
                if (commandLine.StartsWith("\""))
                {
                    firstArg = "\"" + firstArg + "\"";
                }
                // Replace removes every occurrence of firstArg in the command line, not only the
                // leading one.
                commandLine = commandLine.Replace(firstArg,"");
                string file = commandLine.Trim();

                try
                {
                    if (File.Exists(file))
                    {
                        return new string[] { file };
                    }
                }
                catch (Exception)
                { }
            }

            return args;
        }


        /// <summary>
        /// Run the Application and start the update proccess
        /// </summary>
        /// <param name="zuÖffnendeDatei">File to open with app</param>
        private static void RunApplication(string zuÖffnendeDatei)
        {
            // Created before any form is shown, because IsClosing and the update handlers use
            // m_Updater.
            m_Updater = new AppUpdater();

            // Use a more specific SynchronizationContext 
            // so we don't depend on some application
            // or console sync context which are not guaranteed
            // to be there in Windows Deployment Client.
            m_SynchronizationContext = new WindowsFormsSynchronizationContext();
            // Made current on this UI thread, so Post and Send calls from the updater thread run
            // on this thread's message loop.
            SynchronizationContext.SetSynchronizationContext(m_SynchronizationContext);

            try
            {
                // Register to receive installation success/
                // failure updates from the AppUpdater.
                m_Updater.InstallationFailed += 
                    new EventHandler(updater_InstallationFailed);
                m_Updater.InstallationSucceeded += 
                    new EventHandler(updater_InstallationSucceeded);

                // Register to receive update installation confirmation requests from the Updater.
                m_Updater.InstallUpdateRequested += 
                    new EventHandler<InstallUpdateRequestedEventArgs>(updater_InstallUpdateRequested);

                // Check for updates asynchronously
                if (AllgemeineParameter.Einstellungen.AutomatischeUpdateSuche &&
                    // Benutzerrechte prüfen je nach Einsatz
                    (!Utilities.IstServerBetrieb || Utilities.IsUserAnAdmin))
                {
                    // Start checks asynchronously and reports through the events subscribed above.
                    // The check runs only when automatic search is enabled, and in server mode
                    // only for an admin user.
                    m_Updater.Start();
                }               

                // Show main form.
                Form mainForm = null;
                if (String.IsNullOrEmpty(zuÖffnendeDatei))
                {
                    mainForm = new frmMain();
                }
                else
                {
                    mainForm = new frmMain(null, zuÖffnendeDatei);
                }
                // ShowForm counts the form; when the count falls back to zero, the application
                // context ends.
                ShowForm(mainForm);

                // Run main application context.
                m_ApplicationContext = new WinPolyApplicationContext();
                // Blocks until ExitThread is called from mainForm_FormClosed, or until
                // Application.Exit.
                Application.Run(m_ApplicationContext);
            }
            catch (Exception ex)
            {
                Utilities.HandleUnhandledException(ex);
            }
            finally
            {
                // Setting the flag and clearing the context under the same lock means each handler
                // on the updater thread either posts before this point or sees _InFinishing and
                // does nothing.
                lock (_LockObject)
                {
                    // NACH kompletter Schließung der Applikation darf KEINE Update-Meldung
                    // mehr durchgereicht werden, ansonsten beschwert sich winpoly, dass es keine
                    // UI gibt
                    // -> Ursache ist, dass die synchronization auf NULL gesetzt wird,
                    // -> so kann auch nichts beim aufrufer angestoßen werden.
                    _InFinishing = true;
                    m_SynchronizationContext = null;
                }

                // Disposed only after the flag is set, so no later updater event is forwarded to
                // the UI.
                m_Updater.Dispose();
                m_Updater = null;                
            }
        }

        /// <summary>
        /// Occurs when an update is being installed 
        /// This means the background updater thread is running!
        /// </summary>
        static void updater_InstallUpdateRequested(Object sender, InstallUpdateRequestedEventArgs e)
        {
            // The context is copied under the lock but Send runs outside it. Send waits for the UI
            // thread, and holding the lock during that wait could block the UI thread in
            // RunApplication's finally.
            SynchronizationContext context = null;
            lock (_LockObject)
            {
                // This will happen on the background updater thread.
                if (!_InFinishing)
                {
                    context = m_SynchronizationContext;
                }
            }

            if (context != null)
            {
                // Send blocks the updater thread until the dialog is answered, so
                // ConfirmUpdateInstallation or CancelUpdateInstallation has been called by the
                // time Send returns.
                context.Send(InstallUpdateRequested, e.NewsFeedRtf);
            }
        }

        /// <summary>
        /// Updateanfrage aus dem UI Thread wieder anstoßen
        /// </summary>
        /// <param name="state">Parameter: Byte-Array mit RTF-Informationen für Änderungsstand</param>
        static void InstallUpdateRequested(object state)
        {
            // The state is e.NewsFeedRtf; the as cast yields null if it is not a byte array.
            byte[] rtf = state as byte[];
            frmProgrammUpdateVorhanden updateForm = new frmProgrammUpdateVorhanden(rtf);
            // The dialog gets an owner only when the active form is a frmMain; otherwise it is
            // shown without one.
            frmMain mainForm = Form.ActiveForm as frmMain;
            DialogResult result;
            if (mainForm == null)
            {
                result = updateForm.ShowDialog();    
            }
            else 
            {
                result = updateForm.ShowDialog(mainForm);
            }
            // Only OK confirms the installation; any other dialog result cancels it.
            if (result == DialogResult.OK)
            {
                m_Updater.ConfirmUpdateInstallation();
            }
            else
            {
                m_Updater.CancelUpdateInstallation();
            }
        }

        /// <summary>
        /// Die UPDATE-Meldungen werden über den Synchronisationskontext an den UI-Thread weitergereicht.
        /// </summary>
        static void updater_InstallationSucceeded(Object sender, EventArgs e)
        {
            // Checked under the lock so that m_SynchronizationContext cannot have been cleared by
            // RunApplication's finally at the moment Post is called; Post returns at once and the
            // message appears later on the UI thread.
            lock(_LockObject)
            {
                if (!_InFinishing)
                {
                    RemoveCancelBox();
                    m_SynchronizationContext.Post(InstallationSucceeded, null);
                }
            }
        }

        static void InstallationSucceeded(object state)
        {
            DialogResult result = MessageBox.Show(GetActiveForm(), 
                                                  TextService.Get("Update.NeuStarten"), 
                                                  "Winpoly.Net", 
                                                  MessageBoxButtons.YesNo);
            if (result == DialogResult.Yes)
            {
                // Each Close removes the form from OpenForms, so index 0 moves on to the next
                // form. Forms shown through ShowForm also lower m_FormCount as they close, and the
                // last one ends the application context.
                while (Application.OpenForms.Count > 0)
                {
                    Application.OpenForms[0].Close();
                }

                // All forms are closed before the elevated relaunch with /elevated; if the
                // relaunch fails, only the error message is shown.
                if (AppUpdaterUtilities.TryAdministratorRestart("/elevated", false))
                {
                    Application.Exit();
                }
                else
                {
                    MessageBox.Show(null, 
                                    TextService.Get("Update.NichtGenügendRechte"),
                                    "Winpoly.Net",
                                    MessageBoxButtons.OK, 
                                    MessageBoxIcon.Hand);
                }
            }
        }

        static void updater_InstallationFailed(Object sender, EventArgs e)
        {
            lock (_LockObject)
            {
                // Same rule as for success: after _InFinishing is set, the failure is no longer
                // posted to the UI thread.
                if (!_InFinishing)
                {
                    RemoveCancelBox();
                    m_SynchronizationContext.Post(InstallationFailed, null);
                }
            }
        }

        static void InstallationFailed(object state)
        {
            // The owner comes from GetActiveForm and may be null, in which case the message box
            // has no owner.
            MessageBox.Show(GetActiveForm(), 
                            TextService.Get("Update.UpdateAbgebrochen"), 
                            "Winpoly.Net");
        }      


        private static void RemoveCancelBox()
        {
        }

        /// <summary>
        /// Falls back to the first entry of OpenForms when no form is active, for example while the
        /// application is in the background; returns null when no form is open.
        /// </summary>
        private static Form GetActiveForm()
        {
            Form form = Form.ActiveForm;
            if (form == null)
            {
                // Try to use some other form.
                Form targetForm = null;
                foreach (Form openForm in Application.OpenForms)
                {
                    return openForm;
                }

                return targetForm;
            }
            return form;
        }



        /// <summary>
        /// An ApplicationContext with no main form, so Application.Run does not end when one
        /// particular form closes; ending depends on m_FormCount reaching zero.
        /// </summary>
        internal class WinPolyApplicationContext : ApplicationContext
        {
            public WinPolyApplicationContext()
            {

            }
        }

        /// <summary>
        /// Every form shown here is counted and gets the FormClosed handler that lowers the count;
        /// m_FormId grows by one per form and is never lowered.
        /// </summary>
        internal static void ShowForm(Form mainForm)
        {
            mainForm.FormClosed += new FormClosedEventHandler(mainForm_FormClosed);
            m_FormCount++;
            m_FormId++;                
            mainForm.Show();

        }

        /// <summary>
        /// Returns m_FormId as it stands after the latest ShowForm; after only the main form has
        /// been shown, that value is 1.
        /// </summary>
        internal static int NextFormId
        {
            get { return m_FormId; }
        }
        
        static void mainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            ((Form)sender).FormClosed -= new FormClosedEventHandler(mainForm_FormClosed);
            // The handler is removed before the count is lowered, so each form is counted down at
            // most once, even if FormClosed were raised again.
            m_FormCount--;

            if (m_FormCount == 0)
            {
                // ExitThread makes Application.Run in RunApplication return, and its finally block
                // then shuts down the updater.
                m_ApplicationContext.ExitThread();
            }
        }
    }
}
