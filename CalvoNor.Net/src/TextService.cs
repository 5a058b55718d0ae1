/*
 * Loads the UI text languages and answers text lookups for the current one, through a lazily
 * created single instance. ReadLanguages collects accepted XML files from a Texts folder next to
 * the executable, then adds each embedded language that no file replaced. The constructor takes
 * the first loaded entry as the fallback and picks the current language from settings or the UI
 * culture. GetText asks the current language and falls back to the fallback language when nothing
 * is found. PrepareForEditing writes the embedded texts out as files; Refresh reloads the list and
 * restores the language by display text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using CalvoNor.Net.Properties;

namespace CalvoNor.Net
{
    internal sealed class TextService : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Rebuilt by every ReadLanguages call, and never empty afterwards, because each embedded
        /// entry either matched a loaded file or was added itself.
        /// </summary>
        private List<TextLanguage> m_Languages;
        private TextLanguage m_Language;
        /// <summary>
        /// Chosen once in the constructor; Refresh does not replace it, so after a reload it still
        /// refers to the earlier instance.
        /// </summary>
        private TextLanguage m_FallbackLanguage;
        /// <summary>
        /// Maps a resource key such as Texts_de to the file name that key is written to and matched
        /// against.
        /// </summary>
        private readonly Dictionary<string, string> m_EmbeddedFilesList;

        private static TextService m_Intance;

        public static TextService Instance
        {
            get
            {
                if (m_Intance == null)
                    m_Intance = new TextService();
                return m_Intance;
            }
        }


        public TextLanguage CurrentLanguage
        {
            get { return m_Language; }
        }

        public System.Collections.Generic.IEnumerable<TextLanguage> Languages
        {
            get { return m_Languages; }
        }

        public event System.EventHandler Refreshed;

        private TextService()
        {
            //DateioName aus der Ressorc-Datei / embbedde Sprachen-Liste
            m_EmbeddedFilesList = new Dictionary<string, string>();
            m_EmbeddedFilesList.Add("Texts_en", "texts-en.xml");
            m_EmbeddedFilesList.Add("Texts_de", "texts-de.xml");
            m_EmbeddedFilesList.Add("Texts_tr", "texts-tr.xml");
            m_EmbeddedFilesList.Add("Texts_ru", "texts-ru.xml");
            m_EmbeddedFilesList.Add("Texts_it", "texts-it.xml");
            m_EmbeddedFilesList.Add("Texts_es", "texts-es.xml");
            m_EmbeddedFilesList.Add("Texts_fr", "texts-fr.xml");
            
            ReadLanguages();

            // Files come before embedded entries in the list, so an accepted external file becomes
            // the fallback whenever one exists.
            m_FallbackLanguage = m_Languages[0];
            m_Language = GetDefaultLanguage();
        }

        private void ReadLanguages()
        {
            #region Sprachendateien aus Texts-Ordner auslesen
            m_Languages = new List<TextLanguage>();
            string dirName = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Texts");
  
            if (Directory.Exists(dirName))
            {
                string[] fileNames = Directory.GetFiles(dirName);
                if (fileNames != null)
                {
                    foreach (string fileName in fileNames)
                    {
                        if (fileName.EndsWith(".xml", StringComparison.CurrentCultureIgnoreCase))
                        {
                            // Only XML files for which IsFileNewerThanApplication returns true are
                            // loaded; a file whose TextLanguage construction throws is skipped
                            // without notice.
                            if (Utilities.IsFileNewerThanApplication(fileName) == true)
                            {
                                try
                                {
                                    TextLanguage lang = new TextLanguage(fileName);
                                    m_Languages.Add(lang);
                                }
                                catch (Exception)
                                {
                                }
  
                            }
  
                        }
                    }
                }
            }
            #endregion
  
            #region embedded Sprachen - sofern nicht schon vorliegen 
            foreach (KeyValuePair<string, string> fileEntry in m_EmbeddedFilesList)
            {
                //Liste alle externen Dateien nach jener untersuchen, welche dieselbe Endung hat, wie die embedded Datei
                TextLanguage existierendeLanguage = null;
                foreach (TextLanguage lang in this.m_Languages)
                {
                    // Matches by file-name suffix, ignoring case: a loaded source ending in
                    // texts-de.xml suppresses the embedded Texts_de entry.
                    if (lang.Source.EndsWith(fileEntry.Value, StringComparison.InvariantCultureIgnoreCase))
                    {
                        existierendeLanguage = lang;
                        break;
                    }
                }
  
                if (existierendeLanguage == null)
                {
                    //Von denn embedded Sprachen kann nur das Kürzel übernommen werden (Texts_de, ...)
                    TextLanguage lang = new TextLanguage(fileEntry.Key);
                    this.m_Languages.Add(lang);
                }
            }
            #endregion    
        }
 
        private TextLanguage GetDefaultLanguage()
        {
            TextLanguage defaultLanguage = null;
            string cultureId = "en";
            // Without settings the id stays en; with settings, an empty CultureID means the
            // current UI culture name is used.
            if (AllgemeineParameter.Einstellungen != null)
                cultureId = string.IsNullOrEmpty(AllgemeineParameter.Einstellungen.CultureID) ? CultureInfo.CurrentUICulture.Name : AllgemeineParameter.Einstellungen.CultureID;

            foreach (TextLanguage lang in m_Languages)
            {
                // The first language whose CultureId is a prefix of the wanted id wins, so de-AT
                // selects a language with CultureId de. Meanwhile, the last English language seen
                // is kept as the second choice.
                if (cultureId.StartsWith(lang.CultureId, StringComparison.InvariantCultureIgnoreCase))
                    return lang;
                if (lang.CultureId.StartsWith("en", StringComparison.InvariantCultureIgnoreCase))
                    defaultLanguage = lang;
            }

            if (defaultLanguage != null)
                return defaultLanguage;

            return m_Languages[0];
        }

        public void ChangeLanguage(TextLanguage newLanguage)
        {
            // PropertyChanged fires only when a different instance is passed in.
            if (newLanguage != m_Language)
            {
                m_Language = newLanguage;
                if (PropertyChanged != null)
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("CurrentLanguage"));
            }
        }

        public void Refresh()
        {
            #region Aktuelle Sprache ermitteln und PropertyChanged ausfüllen
            string lastDisplay = this.CurrentLanguage.DisplayText;
            ReadLanguages();
            // Clearing the field makes ChangeLanguage see a difference, so it raises
            // PropertyChanged for the matching new instance.
            m_Language = null;
            foreach (TextLanguage lang in m_Languages)
            {
                if (lang.DisplayText == lastDisplay)
                {
                    this.ChangeLanguage(lang);
                    break;
                }
            }
            // If no reloaded language has the old display text, the first one is set directly and
            // PropertyChanged is not raised.
            if (m_Language == null)
                m_Language = m_Languages[0];
            #endregion

            if (Refreshed != null)
                Refreshed(this, EventArgs.Empty);
        }

        public void PrepareForEditing()
        {
            #region Texts-Ordner mit den Texten aus der *.resx-Datei füllen
            string dirName = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Texts");

            foreach (KeyValuePair<string, string> fileEntry in m_EmbeddedFilesList)
            {
                string fileName = Path.Combine(dirName, fileEntry.Value);
                // A resource is written out when its file is missing or when
                // IsFileNewerThanApplication reports false for it; files that pass that check are
                // left untouched.
                if (File.Exists(fileName) == false || Utilities.IsFileNewerThanApplication(fileName) == false)
                {
                    if (Directory.Exists(dirName) == false)
                        Directory.CreateDirectory(dirName);

                    var textBytes = (byte[])Resources.ResourceManager.GetObject(fileEntry.Key, Resources.Culture);
                    using (System.IO.Stream myStream = new MemoryStream(textBytes))
                    {
                        XmlDocument doc = new XmlDocument();
                        // Loading into an XmlDocument before saving means a resource that is not
                        // well-formed XML throws here instead of being written.
                        doc.Load(myStream);
                        doc.Save(fileName);
                    }
                }
            }
            #endregion

            Refresh();
        }

        public string GetText(string textId)
        {
            bool isFallback = m_Language == m_FallbackLanguage;
            // The second argument is true only for a non-fallback language, and an empty or null
            // result then goes to the fallback with false. When the current language is the
            // fallback itself, its result is returned as is.
            string text = m_Language.GetText(textId, !isFallback);

            if (!isFallback && string.IsNullOrEmpty(text))
                text = m_FallbackLanguage.GetText(textId, false);

            return text;
        }

        public static string Get(string textId)
        {
            return Instance.GetText(textId);
        }



        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    }

}
