/*
 * Holds the database directory and the server-mode flag kept in GlobalSettings.xml next to the
 * application executable. The constructor reads the file unless the object is created in service
 * mode, and a file that loads switches server mode on. Speichern writes the file in server mode
 * and deletes it otherwise. File errors are swallowed, leaving the defaults or the file as they
 * were.
 */
using System;
using System.Runtime.InteropServices.ComTypes;

using IPersistFile = System.Runtime.InteropServices.ComTypes.IPersistFile;
using System.IO;

namespace CalvoNor.Net
{
  internal class GlobalSettings
  {
    private const string m_GlobalSettingsFileName = "GlobalSettings.xml";

    public string DatenbankPfad { get; set; }
    public bool IstServerBetrieb { get; set; }

    public GlobalSettings(bool istServiceMode)
    {
      if (!istServiceMode)
        Laden();
    }

    public static bool SindGlobalSettingsVorhanden
    {
      get
      {
        try
        {
          // Any exception, including one from the path lookup, is reported as false.
          string settingsPath = Path.Combine(System.Windows.Forms.Application.StartupPath, m_GlobalSettingsFileName);
          if (File.Exists(settingsPath))
            return (true);
        }
        catch (Exception)
        {
        }
        return (false);
      }
    }

    private void Laden()
    {
      try
      {
        string settingsPath = Path.Combine(System.Windows.Forms.Application.StartupPath, m_GlobalSettingsFileName);
        if (File.Exists(settingsPath))
        {
          System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
          doc.Load(settingsPath);
          foreach (System.Xml.XmlElement settingElement in doc.DocumentElement.ChildNodes)
          {
            string name = settingElement.GetAttribute("name");
            string value = settingElement.GetAttribute("value");
            // Only the DatabaseDirectory entry is read; if it appears twice, the later value wins.
            if (name == "DatabaseDirectory")
              DatenbankPfad = value;
          }
          // Set only after the whole file has loaded without an exception, so a failure leaves
          // server mode off.
          IstServerBetrieb = true;
        }
      }
      catch (Exception)
      {
      }
    }

    public void Speichern()
    {
      try
      {
        string settingsPath = Path.Combine(System.Windows.Forms.Application.StartupPath, m_GlobalSettingsFileName);
        if (!IstServerBetrieb)
        {
          // GlobalSettings.xml löschen
          if (File.Exists(settingsPath))
            Utilities.DeleteFilePrivileged(settingsPath);
          // The path is cleared too, so a saved non-server state keeps no database directory.
          IstServerBetrieb = false;
          DatenbankPfad = null;
        }
        else
        {
          System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
          System.Xml.XmlElement rootElement = doc.CreateElement("GlobalSettings");
          doc.AppendChild(rootElement);

          // This version attribute is written but not read back by Laden.
          rootElement.SetAttribute("applicationVersion", AppUpdaterUtilities.GetApplicationVersion().ToString());
          SchreibeSetting(rootElement, "DatabaseDirectory", DatenbankPfad);
          string tempFile = Path.GetTempFileName();
          doc.Save(tempFile);
          doc = null;
          Utilities.CopyFilePrivileged(tempFile, settingsPath);
          File.Delete(tempFile);
        }
      }
      catch (Exception)
      {
      }
    }

    private void SchreibeSetting(System.Xml.XmlElement rootElement, string name, string value)
    {
      // Writes the same name/value child element shape that Laden reads back.
      System.Xml.XmlElement settingElement = UIUtilities.CreateChildElement(rootElement, "GlobalSetting");
      settingElement.SetAttribute("name", name);
      settingElement.SetAttribute("value", value);
    }
  }
}
