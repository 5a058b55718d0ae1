using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace CalvoNor.Net
{
	/// <summary>
	/// Updating the application.
	/// </summary>
	/// <remarks>
	/// Applications versions and download files:
	/// Winpoly.Net.exe                 Winpoly application file with the normal version number.
	/// Winpoly.Net.Update.exe          Winpoly application file with the latest version number.
	/// Winpoly.Net.Version.txt         File with the version number of the latest version downloaded from the web site (current or latest version).
	/// Winpoly.Net.zip                 Zipped file that contains the latest version downloaded from the web site (or is temporary TempUpdateExe file name).
	/// The update happens in two steps:
	/// First step: Detecting a new version and downloading the update exe file
	/// Second step: replacing the update exe over the existing exe files.
	/// </remarks>
	internal sealed class AppUpdater : IDisposable
	{
		#region Private fields

		private Thread m_Thread;
		// Nachdem der Update-Vorgang beendet werden soll, wird dieses Event gesetzt.
		private readonly ManualResetEvent m_CanceledEvent;
		// Update wurde abgebrochen.
		private volatile bool m_IsCanceled;
		// Wenn der Update-Installationsvorgang bestätigt wurde.
		private bool m_IsInstallUpdateRequestConfirmed;
		// Nachdem der Benutzer den Update-Flow bestätigt oder abgebrochen hat, wird dieses Event gesetzt.
		private ManualResetEvent m_RequestEvent;
		// Wartedelay in Sekunden.
		private const int m_WaitDelayInSeconds = 1;
		// Upload-Basis-Url.
		private const string m_BaseUrl = "http://www.evbeto.example/programmupdate/";
		private const string m_InternalBaseUrl = "http://www.evbeto.example/internerprogrammupdate/";
		// Downloadvorgang im Gange.
		private volatile bool m_IsDownloading;
		// Update-File wurde heruntergeladen.
		private volatile bool m_IsDownloaded;
		// Downlodingfortschritt in Prozent.
		private volatile int m_ProgressPercentage;

		#endregion

		#region Public events 

		/// <summary>
		/// IsDownloading hat sich geändert.
		/// </summary>
		public event EventHandler IsDownloadingChanged;

		/// <summary>
		/// IsDownloaded hat sich geändert.
		/// </summary>
		public event EventHandler IsDownloadedChanged;

		/// <summary>
		/// ProgressPercentage hat sich geändert.
		/// </summary>
		public event EventHandler ProgressPercentageChanged;

		#endregion

		#region Public properties

		/// <summary>
		/// Downloadvorgang im Gange.
		/// </summary>
		public bool IsDownloading
		{
			get { return m_IsDownloading; }
		}

		/// <summary>
		/// Update-File wurde heruntergeladen.
		/// </summary>
		public bool IsDownloaded
		{
			get { return m_IsDownloaded; }
		}

		/// <summary>
		/// Downlodingfortschritt in Prozent.
		/// </summary>
		public int ProgressPercentage
		{
			get { return m_ProgressPercentage; }
		}

		/// <summary>
		/// Update wurde abgebrochen.
		/// </summary>
		public bool IsCanceled
		{
			get { return m_IsCanceled; }
		}

		#endregion

		/// <summary>
		/// Konstruktor
		/// </summary>
		public AppUpdater()
		{
			// Starts unsignaled and is never reset. Once Cancel or Dispose sets it, every later
			// WaitAny in Run returns at once.
			m_CanceledEvent = new ManualResetEvent(false);
		}

		/// <summary>
		/// Winpoly-Update ist verfügbar. Soll es installiert werden?
		/// </summary>
		/// <remarks>
		/// Im Event-Handler soll MainForm.Activate() und ConfirmUpdateInstallation() bzw. CancelUpdateInstallation() aufgerufen werden. (Siehe auch InstallUpdateRequestedEventArgs)
		/// </remarks>
		public event EventHandler<InstallUpdateRequestedEventArgs> InstallUpdateRequested;

		/// <summary>
		/// Update-Installation erfolgreich.
		/// </summary>
		public event EventHandler InstallationSucceeded;

		/// <summary>
		/// Update-Installation nicht erfolgreich.
		/// </summary>
		public event EventHandler InstallationFailed;

		/// <summary>
		/// Die Update-Installation darf nun fortgesetzt werden
		/// </summary>
		public void ConfirmUpdateInstallation()
		{
			// The flag is written before Set so that the woken worker reads the decision.
			m_IsInstallUpdateRequestConfirmed = true;
			m_RequestEvent.Set();
		}

		/// <summary>
		/// Startet den Update prozess.
		/// </summary>
		public void Start()
		{
			m_Thread = new Thread(Run);
			m_Thread.Start();
		}

		/// <summary>
		/// Die Update-Installation darf nun nicht fortgesetzt werden
		/// </summary>
		public void CancelUpdateInstallation()
		{
			m_IsInstallUpdateRequestConfirmed = false;
			m_RequestEvent.Set();
		}

		/// <summary>
		/// Update Prozess abbrechen.
		/// </summary>
		public void Cancel()
		{
			// Cancel and Dispose share this lock, and the flag check makes the event be set only
			// once.
			lock (this)
			{
				if (!m_IsCanceled)
				{
					m_IsCanceled = true;
					m_CanceledEvent.Set();
				}
				// Join has no timeout, so Cancel blocks the caller until Run has returned. Calling
				// it on a UI thread that worker handlers wait on can stall both.
				m_Thread.Join();
			}
		}

		/// <summary>
		/// Hauptarbeit wird hier gemacht.
		/// </summary>
		private void Run()
		{
			// Any exception ends the worker quietly, without raising InstallationFailed.
			try
			{
				// First step: Detecting a new version and downloading the update exe file
				string baseUrl = GetBaseUrl();
				// An executable named Winpoly.Net.exe gives baseUrl + "Winpoly.Net.zip".
				string downloadApplicationUrl = baseUrl + Path.GetFileNameWithoutExtension(Application.ExecutablePath) + ".zip";
				string downloadVersionUrl = baseUrl + AppUpdaterUtilities.GetTextFileName();
				string downloadNewsFeedUrl = GetBaseUrl() + AppUpdaterUtilities.GetPreferredNewsFeedFileName();
				using (WebFileLoader loader = new WebFileLoader(downloadApplicationUrl, downloadVersionUrl, downloadNewsFeedUrl, AppUpdaterUtilities.TempUpdateExePath))
				{
					// Wird aufgerufen, wenn sich der Fortschritt ändert.
					loader.ProgressPercentageChanged += loader_ProgressPercentageChanged;

					// Gleich abbrechen?
					m_CanceledEvent.WaitOne(m_WaitDelayInSeconds * 1000);
					if (!m_IsCanceled)
					{
						// A check that fails to start is treated like a cancel, so IsCanceled also
						// reports true in that case.
						m_IsCanceled = !loader.StartCheckForFileUpdate();
						if (!m_IsCanceled)
						{
							// Abbruch oder Ergebnis des Version-Checks?
							WaitHandle.WaitAny(new WaitHandle[] { m_CanceledEvent, loader.CheckForFileUpdateEvent });
						}

						// Gibt es ein neueres Update?
						if (!m_IsCanceled && loader.IsUpdateAvailable)
						{
							// Update ist verfügbar. Soll es installiert werden?
							m_RequestEvent = new ManualResetEvent(false);
							// The request event is created just before the handlers run. Confirm
							// and Cancel of the installation are meant to be called from or after
							// this handler. The handlers run on the worker thread, so UI code must
							// marshal.
							if (InstallUpdateRequested != null)
							{
								InstallUpdateRequested(this, new InstallUpdateRequestedEventArgs(loader.NewsFeedContent));
							}

							// Abbruch oder Ergebnis abwarten?
							WaitHandle.WaitAny(new WaitHandle[] { m_CanceledEvent, m_RequestEvent });

							// Stays false unless ConfirmUpdateInstallation ran, so a cancel that
							// ends the wait skips the download.
							if (m_IsInstallUpdateRequestConfirmed)
							{
								// Update Download darf gestartet werden.
								m_IsDownloading = true;
								OnIsDownloadingChanged();

								//	Second step: replacing the update exe over the existing exe files.
								loader.StartUpdateFileDownload();

								// Abbruch oder Ergebnis des Update-Downloads.
								WaitHandle.WaitAny(new WaitHandle[] { m_CanceledEvent, loader.UpdateFileEvent });

								// Cleared on both paths, so subscribers always see IsDownloading
								// false once the wait ends.
								m_IsDownloading = false;
								OnIsDownloadingChanged();

								// After a cancel, neither InstallationSucceeded nor
								// InstallationFailed is raised.
								if (!m_IsCanceled)
								{
									if (loader.IsUploadFileSucceeded)
									{
										// Update war erfolgreich.
										m_IsDownloaded = true;
										OnIsDownloadedChanged();
										if (InstallationSucceeded != null)
										{
											InstallationSucceeded(this, EventArgs.Empty);
										}
									}
									else
									{
										// Update war nicht erfolgreich.
										if (InstallationFailed != null)
										{
											InstallationFailed(this, EventArgs.Empty);
										}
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

		#region Private methods

		private static string GetBaseUrl()
		{
			// Users for whom IstEvbetoBenutzer is true load from the internal update folder, all
			// others from the public one.
			return AllgemeineParameter.IstEvbetoBenutzer() ? m_InternalBaseUrl : m_BaseUrl;
		}

		private void loader_ProgressPercentageChanged(object sender, EventArgs e)
		{
			WebFileLoader loader = (WebFileLoader)sender;
			// The value is copied into the volatile field before raising, so the property getter
			// returns the new percentage.
			m_ProgressPercentage = loader.ProgressPercentage;
			OnProgressPercentageChanged();
		}

		#endregion

		#region OnEvents
		/// <summary>
		/// Ereigniss auslösen.
		/// </summary>
		private void OnIsDownloadingChanged()
		{
			// The local copy keeps a handler removed between the null check and the call from
			// causing a null call.
			EventHandler handler = IsDownloadingChanged;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Ereigniss auslösen.
		/// </summary>
		private void OnIsDownloadedChanged()
		{
			EventHandler handler = IsDownloadedChanged;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Ereigniss auslösen.
		/// </summary>
		private void OnProgressPercentageChanged()
		{
			EventHandler handler = ProgressPercentageChanged;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}
        #endregion



        #region IDisposable Members

        /// <summary>
		/// Prozess wird gleich beendet.
		/// </summary>
		public void Dispose()
		{
			lock (this)
			{
				if (!m_IsCanceled)
				{
					m_IsCanceled = true;
					m_CanceledEvent.Set();
				}

				if (m_Thread != null)
				{
					// Waits at most 4000 ms (4 seconds) for the worker, then closes the cancel
					// event either way.
					m_Thread.Join(4000);
				}

				if (m_CanceledEvent != null)
				{
					m_CanceledEvent.Close();
				}
			}
		}

		#endregion
	}
}
