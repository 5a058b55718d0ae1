/*
 * Holds one language's text table, read from either an .xml file path or a named byte-array
 * resource. The constructor reads only the root's displayText and culture attributes. The texts
 * are read lazily by the first GetText call, which parses every TextGroup into a dictionary keyed
 * "group.name". Both reads open the source through CreateStream, so the source is parsed twice.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace CalvoNor.Net
{
    /// <summary>
    /// Dient der Verwaltung von Sprachen
    /// </summary>
    internal sealed class TextLanguage
    {
        #region Member

        /// <summary>
        /// This is null until the first GetText call fills it, and it is never reloaded afterwards.
        /// </summary>
        private Dictionary<string, TextEntry> m_Texts;

        #endregion

        #region Properties

        public string DisplayText { get; private set; }

        public string CultureId { get; private set; }

        /// <summary>
        /// Gibt an, ob die aktuelle Sprache deutsch ist
        /// </summary>
        public bool IstDeutsch()
        {
            // Compares the whole culture id, so "de" matches but "de-DE" does not; after a failed
            // load the id is a random GUID and this returns false.
            return CultureId.ToLower(CultureInfo.InvariantCulture) == "de";
        }

        /// <summary>
        /// Gibt den zweibuchstabigen ISO Kuzel der Sprache aus
        /// </summary>
        public string TwoLetterIsoCode
        {
            // Takes the first two characters, e.g. "de-DE" gives "de".
            get { return CultureId.Substring(0, 2).ToLowerInvariant(); }
        }

        public string Source { get; private set; }

        #endregion

        #region Public Interface

        /// <summary>
        /// Ids have the form "GroupName.TextName", e.g. group "MainForm" with text "button1.Text"
        /// gives "MainForm.button1.Text".
        /// </summary>
        public string GetText(string textId, bool allowNull = false)
        {
            if (string.IsNullOrEmpty(textId))
            {
                throw new ArgumentNullException("textId");
            }

            // m_Texts is assigned before ReadTexts runs, so if reading throws, the exception
            // propagates and later calls use whatever was stored without retrying.
            if (m_Texts == null)
            {
                m_Texts = new Dictionary<string, TextEntry>();
                ReadTexts(m_Texts, Source);
            }

            TextEntry entry = null;

            if (!m_Texts.TryGetValue(textId, out entry))
            {
                // A missing id yields null only when allowNull is set; otherwise it yields the id
                // in angle brackets, e.g. "<MainForm.Title>".
                return allowNull ? null : "<" + textId + ">";
            }
            return entry.Value;
        }

        #endregion

        #region Construction

        /// <summary>
        /// Erzeugt ein neue Information für die Sprache
        /// </summary>
        /// <param name="source">Die Quelle</param>
        public TextLanguage(string source)
        {
            Source = source;

            // Any load failure, including a missing resource or an empty stream, ends in the
            // catch, so construction does not throw from loading.
            try
            {
                using (Stream stream = CreateStream(source))
                {
                    XmlDocument xmlDocument = new XmlDocument();
                    xmlDocument.XmlResolver = null;
                    xmlDocument.Load(stream);

                    DisplayText = xmlDocument.DocumentElement.GetAttribute("displayText");
                    CultureId = xmlDocument.DocumentElement.GetAttribute("culture");
                }
            }
            catch (Exception)
            {
                DisplayText = source;
                // A fresh GUID gives each failed language a distinct CultureId that matches no
                // real culture.
                CultureId = Guid.NewGuid().ToString();
            }
        }

        private static Stream CreateStream(string source)
        {
            Stream stream;

            // A case-insensitive .xml suffix selects a file path; any other source is treated as a
            // resource name.
            if (source.EndsWith(".xml", StringComparison.InvariantCultureIgnoreCase))
            {
                if (File.Exists(source))
                {
                    // FileShare.None means opening fails while another handle has the file open.
                    stream = new FileStream(
                        source, FileMode.Open, FileAccess.Read, FileShare.None);
                }
                else
                {
                    // A missing file gives an empty stream, so XmlDocument.Load then throws.
                    stream = new MemoryStream();
                }
            }
            else
            {
                // The resource is looked up with the resources' current Culture and is cast to a
                // byte array.
                byte[] content =
                    (byte[])Properties.Resources.ResourceManager.GetObject(
                        source, Properties.Resources.Culture);
                stream = new MemoryStream(content);
            }

            return stream;
        }

        /// <summary>
        /// Liest die Textdateien ein
        /// </summary>
        private static void ReadTexts(Dictionary<string, TextEntry> texts, string source)
        {
            using (Stream stream = CreateStream(source))
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.XmlResolver = null;
                xmlDocument.Load(stream);

                XmlElement rootElement = xmlDocument.DocumentElement;

                // GetElementsByTagName finds TextGroup elements at any depth, not only direct
                // children of the root.
                XmlNodeList textGroups = rootElement.GetElementsByTagName("TextGroup");
                foreach (XmlElement group in textGroups)
                {
                    string groupPrefix = group.GetAttribute("name") + ".";
                    foreach (XmlNode childNode in group.ChildNodes)
                    {
                        // Skips comments, whitespace and other non-element nodes; every element
                        // counts as a text whatever its tag name.
                        XmlElement child = childNode as XmlElement;
                        if (child == null)
                        {
                            continue;
                        }

                        string textId = groupPrefix + child.GetAttribute("name");
                        string value = child.InnerText;

                        // For duplicate ids the first occurrence in document order wins and later
                        // ones are ignored.
                        if (!texts.ContainsKey(textId))
                        {
                            texts.Add(textId, new TextEntry(textId, value));
                        }
                    }
                }
            }
        }

        #endregion

        public override string ToString()
        {
            // Returns the display text, which is the source string when loading failed.
            return DisplayText;
        }

        #region Nested Types

        /// <summary>
        /// Pairs a full text id with its value as stored in m_Texts; both are set only by the
        /// constructor.
        /// </summary>
        internal sealed class TextEntry
        {
            #region Properties

            public string Id { get; private set; }

            public string Value { get; private set; }

            #endregion

            #region Construction

            public TextEntry(string id, string value)
            {
                Id = id;
                Value = value;
            }

            #endregion
        }

        #endregion
    }
}
