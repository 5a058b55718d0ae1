using System.IO;
using System.Xml;
using System.Windows.Forms;

namespace CalvoNor.Net
{
    /// <summary>
    /// Klasse zur Aktualisierung
    /// der Default Sprachdatei
    /// </summary>
    internal static class DefaultTextFileWriter
    {
        #region Member

        /// <summary>
        /// Sprachdatei
        /// </summary>
        private const string m_DefaultTextFile = "Texts\\Texts-de.xml";

        #endregion

        #region Public Interface

        /// <summary>
        /// Aktualisiert die Sprachdatei
        /// </summary>
        /// <param name="form">Ein Formular</param>
        public static void WriteTexts(Form form)
        {
            // The path is built from the executable's folder, so it does not depend on the current
            // working directory.
            string textFile =
                Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), m_DefaultTextFile);

            XmlDocument document = new XmlDocument();
            // With no resolver, external DTDs and entities are never fetched while loading.
            document.XmlResolver = null;
            document.Load(textFile);

            // If the file has no group named after the form yet, one is created here. Save then
            // writes it back together with the captions.
            XmlElement formElement = GetTextGroupElement(document, form);

            WriteTexts(formElement, form.Controls);

            document.Save(textFile);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Schreibt die Texte in eine Textgruppe
        /// </summary>
        /// <param name="formElement">Ein Form Element</param>
        /// <param name="controlCollection">Eine Kontrollsammlung</param>
        private static void WriteTexts(
            XmlElement formElement, Control.ControlCollection controlCollection)
        {
            foreach (Control control in controlCollection)
            {
                // TextBox and ComboBox texts are never written. An unnamed control is skipped
                // together with all of its children, because the loop continues before recursing.
                if (control is TextBox ||
                    control is ComboBox ||
                    string.IsNullOrEmpty(control.Name))
                    continue;

                // An empty caption is not written, but the children of that control are still
                // visited.
                if (!string.IsNullOrEmpty(control.Text))
                {
                    // The id is relative to the form's group. TextLanguage prefixes the group
                    // name, so button "btnOk" on form "MainForm" is read back as
                    // "MainForm.btnOk.Text".
                    WriteText(formElement, control.Name + ".Text", control.Text);
                }

                WriteTexts(formElement, control.Controls);
            }
        }

        /// <summary>
        /// Schreibt einen Text in die Textgruppe
        /// </summary>
        /// <param name="formElement">Ein Formularelement</param>
        /// <param name="textId">Die Text-Id</param>
        /// <param name="text">Der Text</param>
        private static void WriteText(
            XmlElement formElement, string textId, string text)
        {
            XmlElement textElement = GetTextElement(formElement, textId);
            textElement.InnerText = text;
        }

        /// <summary>
        /// Gibt das zugehörige Textelement zurück
        /// </summary>
        /// <param name="formElement">Ein Formularelement</param>
        /// <param name="textId">Die Element-Id</param>
        /// <returns>Das Textelement</returns>
        private static XmlElement GetTextElement(XmlElement formElement, string textId)
        {
            XmlElement textElement = null;

            // Every child node is cast to XmlElement, so a group may hold only elements. There is
            // no break, so with duplicate names the last match is overwritten.
            foreach (XmlElement child in formElement.ChildNodes)
            {
                if (child.GetAttribute("name") == textId)
                {
                    textElement = child;
                }
            }

            // A missing entry is appended at the end of the group.
            if (textElement == null)
            {
                textElement = CreateChildElement(formElement, "Text");
                textElement.SetAttribute("name", textId);
            }

            return textElement;
        }

        /// <summary>
        /// Gibt die zugehörige Textgruppe zurück
        /// </summary>
        /// <param name="document">Die Textdatei</param>
        /// <param name="form">Das Formular</param>
        /// <returns>Die Textgruppe</returns>
        private static XmlElement GetTextGroupElement(XmlDocument document, Form form)
        {
            XmlElement rootElement = document.DocumentElement;

            XmlElement formElement = null;

            // This loop breaks on the first match, so a duplicate group name after it is ignored.
            foreach (XmlElement child in rootElement.ChildNodes)
            {
                if (child.GetAttribute("name") == form.Name)
                {
                    formElement = child;
                    break;
                }
            }

            if (formElement == null)
            {
                formElement = CreateChildElement(rootElement, "TextGroup");
                formElement.SetAttribute("name", form.Name);
            }

            return formElement;
        }

        /// <summary>
        /// Erzeugt ein XML Element
        /// </summary>
        /// <param name="parent">Das Elternelement</param>
        /// <param name="name">Der Name des Elementes</param>
        /// <returns>Das XML Element</returns>
        private static XmlElement CreateChildElement(XmlElement parent, string name)
        {
            // The element is created by the parent's own document, which AppendChild requires.
            XmlElement child = parent.OwnerDocument.CreateElement(name);
            parent.AppendChild(child);

            return child;
        }

        #endregion
    }
}
