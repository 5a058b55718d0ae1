/*
 * Moves tables of strings between the program and the clipboard. The row-based SetToClipboard
 * builds a tab-separated and a list-separator-separated text from the same rows and hands both to
 * the string overload, which stores them in one DataObject as plain text and CSV format.
 * GetRowsFromClipboard reads only the plain text back and splits it into lines and tab-separated
 * cells, so it reads the tab format written here. GetColumnCount measures the widest row without
 * counting trailing empty cells.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DataObject = System.Windows.Forms.DataObject;

namespace CalvoNor.Net
{
    /// <summary>
    ///     Hilfsklasse für Import/Export von/nach Clipboard
    /// </summary>
    internal static class ClipbardUtilities
    {
        /// <summary>
        ///     Schreibt die Quelltabelle in die Zwischenablage
        /// </summary>
        /// <param name="rows">Inhalt der Zwischenablage</param>
        public static void SetToClipboard(IEnumerable<List<string>> rows)
        {
            // Both builders get the same values in the same order; only the separator differs.
            var csv = new StringBuilder();
            var tabbed = new StringBuilder();

            foreach (IEnumerable<string> row in rows)
            {
                int i = 0;
                // The row is counted once so that no separator is added after its last value; a
                // row a, b, c becomes "a\tb\tc" and, with ';' as list separator, "a;b;c".
                int count = Count(row);

                foreach (string value in row)
                {
                    csv.Append(value);
                    tabbed.Append(value);

                    if (i < count - 1)
                    {
                        csv.Append(CultureInfo.CurrentCulture.TextInfo.ListSeparator);
                        tabbed.Append('\t');
                    }
                    i++;
                }
                // Every row, including the last, ends with a newline, and an empty row yields a
                // blank line.
                csv.Append(Environment.NewLine);
                tabbed.Append(Environment.NewLine);
            }
            SetToClipboard(tabbed.ToString(), csv.ToString());
        }

        /// <summary>
        ///     Schreibt die Quelltabelle in die Zwischenablage
        /// </summary>
        /// <param name="tabbedText">TSV-Formatierte Tabelle</param>
        /// <param name="csvText">Semi-Colon-Seperated-Tabelle</param>
        public static void SetToClipboard(string tabbedText, string csvText)
        {
            // The clipboard is cleared before the new DataObject is put there.
            var data = new DataObject();
            Clipboard.Clear();

            // .Net's Import-Routinen
            data.SetText(tabbedText);

            // CSV-Format
            if (csvText != null)
            {
                // Without csvText the DataObject carries only the tab-separated plain text.
                data.SetData(DataFormats.CommaSeparatedValue, csvText);
            }

            // DataObject muss in die Zwischenablage gelegt werden, sonst gehen die
            //  unter Umständen in andere Zellen importierten Daten beim Beenden verloren
            Clipboard.SetDataObject(data, true);
        }

        public static List<List<string>> GetRowsFromClipboard()
        {
            var clipbardRows = new List<List<string>>();
            // Only plain text is read; no text or an empty text gives an empty list.
            string clipbardText = Clipboard.GetText();

            if (!String.IsNullOrEmpty(clipbardText))
            {
                using (var reader = new StringReader(clipbardText))
                {
                    while (true)
                    {
                        // ReadLine returns null after the last line, so a trailing newline adds no
                        // empty row: "a\tb\r\nc\r\n" yields rows [a, b] and [c].
                        string line = reader.ReadLine();
                        if (line == null)
                            break;

                        // Split keeps empty cells, so "a\t\tb" gives a, "" and b.
                        string[] lineParts = line.Split('\t');

                        var urList = new List<string>(lineParts);

                        clipbardRows.Add(urList);
                    }
                }
            }
            return clipbardRows;
        }


        /// <summary>
        /// For each row the scan runs from the end to the last non-empty value; a row a, "", b, ""
        /// counts 3, a row of only empty values counts 0, and null rows give 0.
        /// </summary>
        public static int GetColumnCount(IEnumerable<List<string>> rows)
        {
            int columns = 0;

            if (rows == null)
                return 0;

            foreach (List<string> row in rows)
            {
                if (row.Count > 0)
                {
                    int localCount = 0;

                    for (int i = (row.Count - 1); i >= 0; i--)
                    {
                        string value = row[i];
                        if (!String.IsNullOrEmpty(value))
                        {
                            localCount = i + 1;
                            break;
                        }
                    }

                    if (localCount > columns)
                        columns = localCount;
                }
            }
            return columns;
        }

        /// <summary>
        /// Counts by enumerating once, so it works on any IEnumerable.
        /// </summary>
        private static int Count(IEnumerable source)
        {
            int count = 0;
            foreach (object o in source)
                count++;
            return count;
        }
    }
}
