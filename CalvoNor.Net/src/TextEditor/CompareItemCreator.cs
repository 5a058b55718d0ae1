/*
 * Builds a side-by-side list of texts from two XML text files, matched by a key made of the group
 * name, ".", and the text name. Both files go through ReadTextFile and ReadTexts into
 * dictionaries. GetCompareResult merges them so each key appears once, sorts by group and then by
 * text id, and numbers the items from zero in that order. The culture and display text come from
 * the edit file only.
 */
namespace CalvoNor.Net.TextEditor
{
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Linq;

internal static class CompareItemCreator
{
    public static void GetCompareResult(string compareFile, string editFile, out List<CompareItem> compareItems, out string culture, out string displayText)
    {
        Dictionary<string, TextEntry> compareTexts = new Dictionary<string,TextEntry>();
        // Without a compare file the dictionary stays empty, so every item gets a null compare
        // text and only edit texts are listed.
        if (!String.IsNullOrEmpty(compareFile))
        {
            compareTexts = ReadTextFile(compareFile);
        }
        Dictionary<string, TextEntry> editTexts = null;
        ReadTextFile(editFile, out editTexts, out culture, out displayText);
        
        compareItems = new List<CompareItem>();

        // Adds an item for each key in the compare file, with the edit text or null when the edit
        // file lacks the key; the second loop then adds edit-only keys with a null compare text.
        // For example, compare {A.x, A.y} and edit {A.y, B.z} give A.x (text, null), A.y (both),
        // and B.z (null, text).
        foreach (KeyValuePair<string, TextEntry> compareTextEntry in compareTexts)
        {
            TextEntry editTextEntry = null;
            editTexts.TryGetValue(compareTextEntry.Key, out editTextEntry);
            CompareItem compareItem = new CompareItem(compareTextEntry.Value.TextGroupId, compareTextEntry.Value.TextId, compareTextEntry.Value.Text, (editTextEntry == null) ? null : editTextEntry.Text);
            compareItems.Add(compareItem);
        }
        foreach (KeyValuePair<string, TextEntry> editTextEntry in editTexts)
        {
            TextEntry compareTextEntry = null;
            compareTexts.TryGetValue(editTextEntry.Key, out compareTextEntry);
            if (compareTextEntry == null)
            {
                CompareItem compareItem = new CompareItem(editTextEntry.Value.TextGroupId, editTextEntry.Value.TextId, null, editTextEntry.Value.Text);
                compareItems.Add(compareItem);
            }
        }    

        compareItems.Sort(delegate(CompareItem item1, CompareItem item2)
        {
            int retVal = item1.TextGroupId.CompareTo(item2.TextGroupId);
            if (retVal == 0)
            {
                return item1.TextId.CompareTo(item2.TextId);
            }
            return retVal;
        });

        {
            // Increase Index with every item
            int i = 0;
            foreach (var item in compareItems)
            {
                // Index follows the sorted order, so the example above gets 0, 1 and 2.
                item.Index = i;
                i++;
            }
        }
    }

    private static void ReadTextFile(string fullFileName, out Dictionary<string, TextEntry> texts, out string culture, out string displayText)
    {
        if (File.Exists(fullFileName))
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the file are not fetched.
            doc.XmlResolver = null;
            doc.Load(fullFileName);
            texts = CompareItemCreator.ReadTexts(doc);
            displayText = doc.DocumentElement.GetAttribute("displayText");
            culture = doc.DocumentElement.GetAttribute("culture");
        }
        else
        {
            // A missing edit file or compare file ends the whole comparison with this exception.
            throw new Exception("File " + fullFileName + "not found.");
        }
    }

    private static Dictionary<string, TextEntry> ReadTextFile(string fullFileName)
    {
        string culture = null;
        string displayText = null;
        Dictionary<string, TextEntry> texts = null;
        ReadTextFile(fullFileName, out texts, out culture, out displayText);
        return texts;
    }

    private static Dictionary<string, TextEntry> ReadTexts(XmlDocument document)
    {
        Dictionary<string, TextEntry> retVal = new Dictionary<string, TextEntry>();
        if (document != null)
        {
            // GetElementsByTagName finds TextGroup elements at any depth below the root, not only
            // its direct children.
            foreach (XmlElement textGroupNode in document.DocumentElement.GetElementsByTagName("TextGroup"))
            {
                string textGroupId = textGroupNode.GetAttribute("name");

                // Comments and text between the entries are skipped.
                foreach (XmlElement textNode in textGroupNode.ChildNodes.OfType<XmlElement>())
                {
                    string textId = textNode.GetAttribute("name");
                    string text = textNode.InnerText;
                    string key = textGroupId + "." + textId;
                    // When a key repeats, the first entry read is kept and later ones are ignored.
                    if (!retVal.ContainsKey(key))
                    {
                        retVal.Add(key, new TextEntry(textGroupId, textId, text));
                    }
                }
            }
        }
        return retVal;
    }

    internal class TextEntry
    {
        public TextEntry(string textGroupId, string textId, string text)
        {
            this.TextGroupId = textGroupId;
            this.TextId = textId;
            this.Text = text;
        }

        public String TextId { get; private set; }

        public String TextGroupId { get; private set; }

        public String Text { get; private set; }
    }
}
}
