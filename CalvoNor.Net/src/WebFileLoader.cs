using System;
using System.Net;
using System.Threading;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;

namespace CalvoNor.Net
{
	/// <summary>
	/// Lädt Dateien vom Internet.
	/// </summary>
	internal sealed class WebFileLoader : IDisposable
	{
		#region Private fields

		// Nachdem der Vorgang beendet ist, wird diess Event gesetzt.
		private ManualResetEvent m_CheckForFileUpdateFinishedEvent;
		private ManualResetEvent m_UpdateFileDownloadFinishedEvent;
		private WebClient m_WebClient;

		// Zeigt an, ob eine Aktualisierung verfügbar ist.
		public bool IsUpdateAvailable { get; private set; }

		// Existierende URL auf die exe-Datei
		private readonly string m_DownloadApplicationUrl;

		private readonly string m_DownloadVersionUrl;

		private readonly string m_DownloadNewsFeedUrl;

		private readonly string m_UpdateFilePath;

		private string m_DownloadTempFile;

		// Der NewsFeedContent (RTF) der unter der App-Update-URL.
		public byte[] NewsFeedContent { get; private set; }

		// Update wurde erfolgreich kopiert.
		public bool IsUploadFileSucceeded { get; private set; }

		// Downlodingfortschritt in Prozent.
		private volatile int m_ProgressPercentage;

		#endregion


		#region Public properties

		/// <summary>
		/// Event, wenn sich der Download-Prozentsatz ändert.
		/// </summary>
		public event EventHandler ProgressPercentageChanged;

		/// <summary>
		/// Downlodingfortschritt in Prozent.
		/// </summary>
		public int ProgressPercentage
		{
			get { return m_ProgressPercentage; }
		}

		/// <summary>
		/// Ergebnis der URL-Prüfung, ob neuere exe-Datei vorhanden ist.
		/// </summary>
		public ManualResetEvent CheckForFileUpdateEvent
		{
			get { return m_CheckForFileUpdateFinishedEvent; }
		}

		/// <summary>
		/// Ergebnis des Update-Downlaods.
		/// </summary>
		public ManualResetEvent UpdateFileEvent
		{
			get { return m_UpdateFileDownloadFinishedEvent; }
		}

		#endregion

		#region Konstruktor

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="downloadApplicationUrl">Vollständige URL, welche mit http anfängt, bis zum Winpoly.Net.Update.exe</param>
		/// <param name="downloadVersionUrl">Vollständige URL, welche mit http anfängt, bis zum Winpoly.Net.Update.txt</param>
		/// <param name="downloadNewsFeedUrl">Vollständige URL, welche mit http anfängt, bis zum Neuigkeiten.rtf</param>
		/// <param name="updateFilePath">Vollständige Pfad in das DataFolder, wohin alle Winpoly.Net Programmdateien temporär heruntergeladen werden. Zip-Files werden hier auch entzipt.</param>
		public WebFileLoader(string downloadApplicationUrl, string downloadVersionUrl, string downloadNewsFeedUrl, string updateFilePath)
		{
			m_DownloadApplicationUrl = downloadApplicationUrl;
			m_DownloadVersionUrl = downloadVersionUrl;
			m_DownloadNewsFeedUrl = downloadNewsFeedUrl;
			m_UpdateFilePath = updateFilePath;
		}
		#endregion

		/// <summary>
		/// Update-Prüfung nach einer neuen exe-Datei starten.
		/// </summary>
		public bool StartCheckForFileUpdate()
		{
			lock (this)
			{
				m_CheckForFileUpdateFinishedEvent = new ManualResetEvent(false);
				m_WebClient = new WebClient();

				Uri uri = new Uri(m_DownloadVersionUrl);
				try
				{
					m_WebClient.DownloadStringCompleted += m_WebClient_DownloadStringCompleted;
					m_WebClient.DownloadStringAsync(uri);
				}
				catch (Exception) //Fehler: 248544
				{
					m_CheckForFileUpdateFinishedEvent.Set();
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Update-Prüfung wurde beendet.
		/// </summary>
		private void m_WebClient_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
		{
			IsUpdateAvailable = false;

			if (e.Error == null && !e.Cancelled)
			{
				// Vergleich die Versionen.
				try
				{
					string versionString = e.Result;
					Version appVersion = AppUpdaterUtilities.GetApplicationVersion();
					Version downloadVersion = new Version(versionString);
					if (appVersion < downloadVersion)
					{
						string newsFeedTempFile = null;
						try
						{
							try
							{
								newsFeedTempFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
								m_WebClient.DownloadFile(m_DownloadNewsFeedUrl, newsFeedTempFile);
								NewsFeedContent = File.ReadAllBytes(newsFeedTempFile);
							}
							catch (Exception)
							{
							}
						}
						finally
						{
							if (!String.IsNullOrEmpty(newsFeedTempFile))
							{
								try
								{
									File.Delete(newsFeedTempFile);
								}
								catch (Exception)
								{
								}
							}
						}
						IsUpdateAvailable = true;
					}
				}
				catch (Exception)
				{
				}
			}

			m_CheckForFileUpdateFinishedEvent.Set();
		}

		/// <summary>
		/// Update-File Download starten.
		/// </summary>
		public void StartUpdateFileDownload()
		{
			m_UpdateFileDownloadFinishedEvent = new ManualResetEvent(false);
			m_DownloadTempFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			if (IsZipDownload())
			{
				m_DownloadTempFile += ".zip";
			}

			lock (this)
			{
				m_WebClient = new WebClient();
				Uri uri = new Uri(m_DownloadApplicationUrl);
				try
				{
					m_WebClient.DownloadFileCompleted += client_DownloadFileCompleted;
					m_WebClient.DownloadProgressChanged += client_DownloadProgressChanged;
					m_WebClient.DownloadFileAsync(uri, m_DownloadTempFile);
				}
				catch (Exception) //Fehler: 248544
				{
					m_UpdateFileDownloadFinishedEvent.Set();
				}
			}
		}

		/// <summary>
		/// Downloadvorgang hat sich geändert.
		/// </summary>
		private void client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
		{
			m_ProgressPercentage = e.ProgressPercentage;
			if (ProgressPercentageChanged != null)
			{
				ProgressPercentageChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Downloading Vorgang wurde beendet.
		/// </summary>
		private void client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
		{
			IsUploadFileSucceeded = false;
			if (!e.Cancelled && e.Error == null)
			{
				// Aktulisiert das existierende Update-File.
				try
				{
					CreateUpdateFile();
					IsUploadFileSucceeded = true;
				}
				catch (Exception)
				{
				}
			}
			m_UpdateFileDownloadFinishedEvent.Set();
		}

		#region Private methods

		/// <summary>
		/// Update-file auf den Ursprungspfad kopieren, ggf zip-file entzippen.
		/// </summary>
		private void CreateUpdateFile()
		{
			if (File.Exists(m_UpdateFilePath))
			{
				File.Delete(m_UpdateFilePath);
			}

			if (IsZipDownload())
			{
				Utilities.UnzipFile(m_DownloadTempFile, m_UpdateFilePath);
				return;
			}
			File.Copy(m_DownloadTempFile, m_UpdateFilePath);
		}

		/// <summary>
		/// Update-File ist ein Zip-File?
		/// </summary>
		private bool IsZipDownload()
		{
			return m_DownloadApplicationUrl.EndsWith(".zip", StringComparison.CurrentCultureIgnoreCase);
		}
		#endregion

		#region IDisposable Members

		/// <summary>
		/// Aufräumen.
		/// </summary>
		public void Dispose()
		{
			lock (this)
			{
				if (m_WebClient != null)
				{
					// Laufenden Download abbrechen.
					m_WebClient.CancelAsync();
				}

				if (m_CheckForFileUpdateFinishedEvent != null)
				{
					// Auf das Downlaod warten.
					m_CheckForFileUpdateFinishedEvent.WaitOne();
					m_CheckForFileUpdateFinishedEvent.Close();
					m_CheckForFileUpdateFinishedEvent = null;
				}

				if (m_UpdateFileDownloadFinishedEvent != null)
				{
					// Auf das Update-Lesen warten.
					m_UpdateFileDownloadFinishedEvent.WaitOne();
					m_UpdateFileDownloadFinishedEvent.Close();
					m_UpdateFileDownloadFinishedEvent = null;
				}

				try
				{
					m_WebClient.Dispose();
					m_WebClient = null;

					// Temporäre Datei löschen.
					if (!string.IsNullOrEmpty(m_DownloadTempFile))
					{
						if (File.Exists(m_DownloadTempFile))
						{
							while (File.Exists(m_DownloadTempFile))
							{
								try
								{
									File.Delete(m_DownloadTempFile);
								}
								catch (Exception)
								{
									Thread.Sleep(1000);
								}
							}
						}
					}
				}
				catch (Exception)
				{
				}
			}
		}
		#endregion
	}
}
