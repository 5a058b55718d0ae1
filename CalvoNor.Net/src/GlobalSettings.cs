namespace CalvoNor.Net
{
    using System;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml;

    /// <summary>
    /// Stellt globale WinPoly-Einstellungen (auf dem Server) bereit, die von den WinPoly-Clients gelesen und angewendet werden.
    /// </summary>
    internal class GlobalSettings
    {
        private const string m_GlobalSettingsFileName = "GlobalSettings.xml";


        /// <summary>
        /// Dateipfad zur WinPolyV2 Datenbank-Datei
        /// </summary>
        public string DatenbankPfad { get; set; }


        /// <summary>
        /// Handelt es sich um einen Servereinsatz?
        /// </summary>
        public bool IstServerBetrieb { get; set; }


        /// <summary>
        /// Adresse des Update-Servers (endet mit "/"); null = fest eingetragene Adresse (WebUtilities).
        /// </summary>
        public string UpdateServerUrl { get; set; }


        /// <summary>
        /// Adresse der Infodateien (ohne "/" am Ende); null = fest eingetragene Adresse des Aufrufers.
        /// </summary>
        public string InfoServerUrl { get; set; }


        /// <summary>
        /// Klasse der Kunden-Erweiterung ("Namespace.Klasse, Assembly", UiCustomization); null = keine.
        /// </summary>
        public string CustomServiceProvider { get; set; }


        /// <summary>
        /// In service mode nothing is read, so IstServerBetrieb stays false and DatenbankPfad stays
        /// null until set.
        /// </summary>
        public GlobalSettings(bool istServiceMode)
        {
            if (!istServiceMode)
            {
                this.Laden();
            }
        }


        /// <summary>
        /// Liefert true, wenn eine GlobalSettings-Datei im Programmstartverzeichnis gefunden wird.
        /// Prüfung darauf, ob es sich bei diesem WinPoly um einen Serverbetrieb handelt.
        /// </summary>
        public static bool SindGlobalSettingsVorhanden
        {
            get
            {
                try
                {
                    // Any exception while building the path or checking the file yields false
                    // instead of propagating.
                    string settingsFilePath = Path.Combine(Application.StartupPath, m_GlobalSettingsFileName);

                    if (File.Exists(settingsFilePath))
                    {
                        return true;
                    }
                }
                catch (Exception)
                {
                }

                return false;
            }
        }


        /// <summary>
        /// The file's existence alone marks server operation, even without a DatabaseDirectory
        /// entry. Any read or parse error is swallowed and leaves IstServerBetrieb false.
        /// </summary>
        private void Laden()
        {
            try
            {
                string settingsFilePath = Path.Combine(Application.StartupPath, m_GlobalSettingsFileName);

                if (File.Exists(settingsFilePath))
                {
                    XmlDocument doc = new XmlDocument();
                    // No external DTDs or entities are resolved while loading.
                    doc.XmlResolver = null;
                    doc.Load(settingsFilePath);

                    XmlElement rootElement = doc.DocumentElement;

                    // Only the names below are read, and other entries are ignored. A non-element
                    // child such as a comment fails the XmlElement cast and aborts loading.
                    foreach (XmlElement element in rootElement.ChildNodes)
                    {
                        string name = element.GetAttribute("name");
                        string value = element.GetAttribute("value");

                        if (name == "DatabaseDirectory")
                        {
                            this.DatenbankPfad = value;
                        }
                        else if (name == "UpdateServerUrl")
                        {
                            this.UpdateServerUrl = value;
                        }
                        else if (name == "InfoServerUrl")
                        {
                            this.InfoServerUrl = value;
                        }
                        else if (name == "CustomServiceProvider")
                        {
                            this.CustomServiceProvider = value;
                        }
                    }

                    this.IstServerBetrieb = true;
                }
            }
            catch (Exception)
            {
            }
        }    

        /// <summary>
        /// All failures are swallowed, so callers get no sign that the file was not written or
        /// deleted.
        /// </summary>
        public void Speichern()
        {
            try
            {
                string settingsFilePath = Path.Combine(Application.StartupPath, m_GlobalSettingsFileName);

                // Übernahme nur verlangt, falls es sich um einen Serverbetrieb handelt.
                // Andernfalls Serverbetrieb-Einträge löschen.
                if (!this.IstServerBetrieb)
                {
                    // Serverbetrieb ist nicht aktiv => GlobalSettings löschen.
                    if (File.Exists(settingsFilePath))
                    {
                        // The file sits in the program's start directory, so it is removed with
                        // privileged access.
                        Utilities.DeleteFilePrivileged(settingsFilePath);
                    }

                    // Alle Einstellungen lokal zurücksetzen (wichtig!).
                    this.IstServerBetrieb = false;
                    this.DatenbankPfad = null;
                }
                else
                {
                    // Serverbetrieb ist aktiv => aktuelle GlobalSettings schreiben.
                    XmlDocument doc = new XmlDocument();

                    XmlElement rootElement = doc.CreateElement("GlobalSettings");
                    doc.AppendChild(rootElement);

                    // die Anwendungsversion im Root-Element speichern
                    rootElement.SetAttribute("applicationVersion", AppUpdaterUtilities.GetApplicationVersion().ToString());

                    // Datenbankpfad für den Client-Zugriff
                    this.SchreibeSetting(rootElement, "DatabaseDirectory", this.DatenbankPfad);
                    if (!String.IsNullOrEmpty(this.UpdateServerUrl))
                    {
                        this.SchreibeSetting(rootElement, "UpdateServerUrl", this.UpdateServerUrl);
                    }
                    if (!String.IsNullOrEmpty(this.InfoServerUrl))
                    {
                        this.SchreibeSetting(rootElement, "InfoServerUrl", this.InfoServerUrl);
                    }
                    if (!String.IsNullOrEmpty(this.CustomServiceProvider))
                    {
                        this.SchreibeSetting(rootElement, "CustomServiceProvider", this.CustomServiceProvider);
                    }

                    // Datei erstellen, diese dann lokal privilegiert kopieren
                    string tempFilePath = Path.GetTempFileName();
                    // GetTempFileName has already created an empty file, and Save overwrites it.
                    doc.Save(tempFilePath);
                    doc = null;

                    Utilities.CopyFilePrivileged(tempFilePath, settingsFilePath);

                    File.Delete(tempFilePath);
                }
            }
            catch (Exception)
            {
            }
        }

        private void SchreibeSetting(XmlElement rootElement, string name, string value)
        {
            XmlElement globalSettingNode = UIUtilities.CreateChildElement(rootElement, "GlobalSetting");
            globalSettingNode.SetAttribute("name", name);
            globalSettingNode.SetAttribute("value", value);
        }
    }
}
