using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace CalvoNor.Net
{
	/// <summary>
	/// Überwacht den Programmordner auf die Konstanten-XML-Dateien (die neben der exe die
	/// eingebetteten Tabellen ersetzen, siehe Utilities.HoleEingebetteDatei). Bei einer Änderung
	/// werden die Tabellen über KonstantenUtilities neu eingelesen und XmlDateiGeändert ausgelöst, im
	/// Thread, der die Instanz erzeugt hat (UI-Thread).
	/// </summary>
	internal sealed class KontantendateienListener
	{
		private static KontantendateienListener m_Instance;

		private readonly FileSystemWatcher m_Watcher;
		private readonly SynchronizationContext m_Context;

		public event EventHandler XmlDateiGeändert;

		public static KontantendateienListener Instance
		{
			get
			{
				if (m_Instance == null)
				{
					m_Instance = new KontantendateienListener();
				}
				return m_Instance;
			}
		}

		private KontantendateienListener()
		{
			m_Context = SynchronizationContext.Current;
			m_Watcher = new FileSystemWatcher(Path.GetDirectoryName(Application.ExecutablePath), "*.xml");
			m_Watcher.NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.FileName;
			m_Watcher.Changed += Watcher_Changed;
			m_Watcher.Created += Watcher_Changed;
			m_Watcher.Deleted += Watcher_Changed;
			m_Watcher.Renamed += Watcher_Changed;
			m_Watcher.EnableRaisingEvents = true;
		}

		private void Watcher_Changed(object sender, FileSystemEventArgs e)
		{
			if (m_Context != null)
			{
				m_Context.Post(delegate { DateienNeuEinlesen(); }, null);
			}
			else
			{
				DateienNeuEinlesen();
			}
		}

		private void DateienNeuEinlesen()
		{
			KonstantenUtilities.KonstantenDateienNeuEinlesen();
			if (XmlDateiGeändert != null)
			{
				XmlDateiGeändert(this, EventArgs.Empty);
			}
		}

		/// <summary>Beendet die Überwachung (beim Programmende).</summary>
		public static void Unload()
		{
			if (m_Instance != null)
			{
				m_Instance.m_Watcher.Dispose();
				m_Instance = null;
			}
		}
	}
}
