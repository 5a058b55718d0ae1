/*
 * Runs the check for a program update and its optional download on a background thread and reports
 * each step through events raised on that thread. Start launches Run, which builds the zip and
 * text file URLs, waits one second, has the loader check for a newer file and waits for either
 * that result or cancellation. If an update exists it raises InstallUpdateRequested and blocks
 * until ConfirmUpdateInstallation, CancelUpdateInstallation or cancellation, then downloads while
 * forwarding progress and ends with InstallationSucceeded or InstallationFailed. Cancel and
 * Dispose stop every wait by setting the shared m_CanceledEvent.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace CalvoNor.Net
{
    internal sealed class AppUpdater : IDisposable
    {
        /// <summary>
        /// Raised on the updater thread; a handler must lead to ConfirmUpdateInstallation,
        /// CancelUpdateInstallation, Cancel or Dispose, otherwise Run keeps waiting for the answer.
        /// </summary>
        public event EventHandler InstallUpdateRequested;
        public event EventHandler InstallationSucceeded;
        public event EventHandler InstallationFailed;
        public event EventHandler IsDownloadingChanged;
        public event EventHandler IsDownloadedChanged;
        public event EventHandler ProgressPercentageChanged;

        /// <summary>
        /// The flag is set before the event so that Run reads true once the wait releases it;
        /// m_RequestEvent exists only from just before InstallUpdateRequested is raised, so this
        /// belongs in or after that handler.
        /// </summary>
        public void ConfirmUpdateInstallation()
        {
            m_IsInstallUpdateRequestConfirmed = true;
            m_RequestEvent.Set();
        }

        /// <summary>
        /// Cancel joins m_Thread without a null check, so Start must be called before Cancel.
        /// </summary>
        public void Start()
        {
            m_Thread = new Thread(Run);
            m_Thread.Start();
        }

        public void CancelUpdateInstallation()
        {
            m_IsInstallUpdateRequestConfirmed = false;
            m_RequestEvent.Set();
        }

        /// <summary>
        /// Setting m_CanceledEvent releases whichever WaitAny Run is blocked in, because each wait
        /// includes that event.
        /// </summary>
        public void Cancel()
        {
            lock (this)
            {
                if (!m_IsCanceled)
                {
                    m_IsCanceled = true;
                    // Ereignis wird gesetzt, um Bearbeitung zu beenden
                    m_CanceledEvent.Set();
                }
                // Waits without a time limit for Run to end, unlike Dispose, which waits at most
                // 4000 ms.
                m_Thread.Join();
            }
        }

        private void Run()
        {
            try
            {
                // The directory URL is joined by plain concatenation, so it has to end with a
                // separator; for an executable named App.exe the zip URL becomes the directory URL
                // plus App.zip.
                string remoteDirectoryUrl = WebUtilities.HoleRelvanteProgrammUpdateUrl();
                string remoteZipFileUrl = remoteDirectoryUrl + Path.GetFileNameWithoutExtension(Application.ExecutablePath) + ".zip";
                string remoteTextFileUrl = remoteDirectoryUrl + AppUpdaterUtilities.GetTextFileName();
                // The loader is disposed when Run leaves this block, whether the update was
                // installed, declined or canceled.
                using (
                    WebFileLoader loader = new WebFileLoader(remoteZipFileUrl, remoteTextFileUrl, null, AppUpdaterUtilities.TempUpdateExePath))
                {
                    loader.ProgressPercentageChanged += loader_ProgressPercentageChanged;

                    // Kleine Verzögerung
                    m_CanceledEvent.WaitOne(1000);

                    // The one-second wait above ends early on cancellation, so this check skips
                    // the update check when Cancel came during the delay.
                    if (!m_IsCanceled)
                    {
                        // Ein Update-Prüfung wird angefordert

                        m_IsCanceled = !loader.StartCheckForFileUpdate();

                        // Wartet auf das Ergebnis der Prüfung
                        if (!m_IsCanceled)
                            WaitHandle.WaitAny(new WaitHandle[] {m_CanceledEvent, loader.CheckForFileUpdateEvent});

                        // A false return from StartCheckForFileUpdate is stored as cancellation,
                        // so IsCanceled then reports true even though nobody called Cancel.
                        if (!m_IsCanceled && loader.IsUpdateAvailable)
                        {
                            // A new unsignaled event per request is created before the event is
                            // raised, so a handler that answers at once sets this instance and Run
                            // does not miss it.
                            m_RequestEvent = new ManualResetEvent(false);

                            // The handler runs synchronously on the updater thread before Run
                            // starts waiting for the answer.
                            if (InstallUpdateRequested != null) InstallUpdateRequested(this, EventArgs.Empty);

                            // Wartet auf Bestätigung oder Ablehnung des Benutzers
                            WaitHandle.WaitAny(new WaitHandle[] {m_CanceledEvent, m_RequestEvent});

                            // Download und Installations-Prozess starten
                            if (m_IsInstallUpdateRequestConfirmed)
                            {
                                // Listeners see the busy state before the first progress events
                                // from the download arrive.
                                m_IsDownloading = true;
                                OnIsDownloadingChanged();

                                // Download und Installation beginnen
                                loader.StartUpdateFileDownload();

                                // Warten auf das Ergebnis des Downloads
                                WaitHandle.WaitAny(new WaitHandle[] {m_CanceledEvent, loader.UpdateFileEvent});

                                // Reset after the wait whatever its outcome, so IsDownloading
                                // never stays true after Run leaves the wait, even on
                                // cancellation.
                                m_IsDownloading = false;
                                OnIsDownloadingChanged();
                                // On cancellation neither InstallationSucceeded nor
                                // InstallationFailed is raised.
                                if (!m_IsCanceled)
                                {
                                    // IsDownloaded is set and announced before
                                    // InstallationSucceeded, so its handlers already read true.
                                    if (loader.IsUploadFileSucceeded)
                                    {
                                        m_IsDownloaded = true;
                                        OnIsDownloadedChanged();

                                        if (InstallationSucceeded != null) InstallationSucceeded(this, EventArgs.Empty);
                                    }
                                    else
                                    {
                                        if (InstallationFailed != null) InstallationFailed(this, EventArgs.Empty);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Copies the loader's value into a volatile field so that other threads can read
        /// ProgressPercentage after the event.
        /// </summary>
        private void loader_ProgressPercentageChanged(object sender, EventArgs e)
        {
            var loader = (WebFileLoader) sender;
            m_ProgressPercentage = loader.ProgressPercentage;
            OnProgressPercentageChanged();
        }

        private void OnIsDownloadingChanged()
        {
            if (IsDownloadingChanged != null)
                IsDownloadingChanged(this, EventArgs.Empty);
        }

        private void OnIsDownloadedChanged()
        {
            if (IsDownloadedChanged != null)
                IsDownloadedChanged(this, EventArgs.Empty);
        }

        private void OnProgressPercentageChanged()
        {
            if (ProgressPercentageChanged != null)
                ProgressPercentageChanged(this, EventArgs.Empty);
        }

        #region Implementierung von IDisposable

        /// <summary>
        /// Cancels like Cancel, but bounds the join to 4000 ms before closing m_CanceledEvent;
        /// m_Thread may be null here if Start was never called.
        /// </summary>
        public void Dispose()
        {
            lock (this)
            {
                if (!m_IsCanceled)
                {
                    m_IsCanceled = true;
                    // Ereignis wird gesetzt, um Bearbeitung zu beenden
                    m_CanceledEvent.Set();
                }

                if (m_Thread != null)
                {
                    m_Thread.Join(4000);
                }

                if (m_CanceledEvent != null)
                    m_CanceledEvent.Close();
            }
        }

        #endregion

        #region Attribute

        private Thread m_Thread;
        private readonly ManualResetEvent m_CanceledEvent;
        /// <summary>
        /// Volatile because Cancel and Dispose write it on the caller's thread while Run reads and
        /// writes it on the updater thread.
        /// </summary>
        private volatile bool m_IsCanceled;
        /// <summary>
        /// Written by the caller before m_RequestEvent is set and read by Run only after that wait
        /// returns.
        /// </summary>
        private bool m_IsInstallUpdateRequestConfirmed;
        private ManualResetEvent m_RequestEvent;

        private const int m_WaitDelayInSeconds = 1;

        private volatile bool m_IsDownloading;

        public bool IsDownloading
        {
            get { return m_IsDownloading; }
        }

        private volatile bool m_IsDownloaded;

        public bool IsDownloaded
        {
            get { return m_IsDownloaded; }
        }

        private volatile int m_ProgressPercentage;

        public int ProgressPercentage
        {
            get { return m_ProgressPercentage; }
        }

        public bool IsCanceled
        {
            get { return m_IsCanceled; }
        }

        #endregion

        

        /// <summary>
        /// The cancel event is created here, unsignaled, so Cancel and Dispose can always set it,
        /// even before Start.
        /// </summary>
        public AppUpdater()
        {
            m_CanceledEvent = new ManualResetEvent(false);
        }


    }
}
