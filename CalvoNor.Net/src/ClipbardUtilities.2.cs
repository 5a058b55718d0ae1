using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using SWF = System.Windows.Forms;

namespace CalvoNor.Net
{
	/// <summary>
	/// Clipboard helpers. Tables go to the clipboard as tab-separated plain text, with an optional
	/// CSV copy, and come back from the plain text only.
	/// </summary>
	internal static class ClipbardUtilities
	{
		/// <summary>
		/// Schreibt die übergebene Zeile in das CSV/Clipboardformat im CurrentCulture.
		/// Zeilen, die aus einzelnen Zellen bestehen, können auch verwendet werden.
		/// </summary>
        public static void SetToClipboard(IEnumerable<List<string>> rows)
        {
            // Both builders get the same cells in the same order. Only the separator differs: the
            // current culture's list separator for CSV, a tab for plain text.
            StringBuilder csvBuilder = new StringBuilder();
            StringBuilder tabbedBuilder = new StringBuilder();
            foreach (var row in rows)
            {
                int i = 0;
                // The cell count is needed up front so that no separator follows the last cell of
                // a row.
                var cellCount = Count(row);
                foreach (var cell in row)
                {
                    // CSV Wert
                    csvBuilder.Append(cell);

                    // Tab Werte
                    tabbedBuilder.Append(cell);

                    // Für die Trenner (Trennzeichen bzw. newLine) sind verschiedene Werte notwendig.
                    if (i < cellCount - 1)
                    {
                        // Cells are written as they are, without quoting. A cell that contains the
                        // separator, a tab or a line break turns into extra cells or rows when
                        // read back.
                        csvBuilder.Append(CultureInfo.CurrentCulture.TextInfo.ListSeparator);
                        tabbedBuilder.Append('\t');
                    }

                    i++;
                }

                // Neue Zeile
                csvBuilder.Append(Environment.NewLine);
                // Every row ends with a newline, including the last one. An empty row produces a
                // newline only.
                tabbedBuilder.Append(Environment.NewLine);
            }

            // Example: with ";" as list separator, rows [a,b] and [c] give "a;b\r\nc\r\n" as CSV
            // and "a\tb\r\nc\r\n" as text.
            SetToClipboard(tabbedBuilder.ToString(), csvBuilder.ToString());
        }

        /// <summary>
        /// If csvText is null, only the plain text format is put on the clipboard.
        /// </summary>
        public static void SetToClipboard(string tabbedText, string csvText)
        {
            var dataObject = new SWF.DataObject();

            // To avoid problems with different data type sets, the ClipBoard
            // needs to be cleared first.
            SWF.Clipboard.Clear();

            dataObject.SetText(tabbedText);
            if(csvText != null)
                dataObject.SetData(SWF.DataFormats.CommaSeparatedValue, csvText);
            // Passing true keeps the data on the clipboard after the application exits.
            SWF.Clipboard.SetDataObject(dataObject, true);
		}

        /// <summary>
		/// Holt die Tabelle, die in der Zwischenablage steht und mit Tabulator formatiert ist.
		/// </summary>
		/// <returns>Liefert die Zwischenablage als Liste von Listen, wobei der äusseren Liste die Zeilen 
		/// und den inneren Listen die Spalten entsprechen.</returns>
        public static List<List<String>> GetRowsFromClipboard()
        {
            var rows = new List<List<string>>();
            // If the clipboard holds no text, the result is an empty list.
            string text = SWF.Clipboard.GetText();
            if (!String.IsNullOrEmpty(text))
            {
                using (var sr = new StringReader(text))
                {
                    string line;
                    // ReadLine splits on \r\n, \n or \r, and a trailing line break adds no empty
                    // row at the end.
                    while ((line = sr.ReadLine()) != null)
                    {
                        // Empty cells are kept, so "a\t\tb" gives ["a","","b"]. No quoting is
                        // recognised.
                        string[] values = line.Split(new[] { '\t' });
                        var valueList = new List<String>(values);
                        rows.Add(valueList);
                    }
                }
            }
            return rows;
        }

        /// <summary>
        /// Computes the maximum cell count from the rows. The trailing cells of the rows are
        /// expected to be empty (cell.Trim() == "").
        /// </summary>
        /// <param name="rows"></param>
        /// <returns></returns>
        public static int GetColumnCount(IEnumerable<List<string>> rows)
        {
            int maxCellCount = 0;
            // If rows is null, the count is 0. A null row inside rows is not allowed.
            if (null == rows)
                return 0;
            foreach (var row in rows)
            {
                if (row.Count > 0)
                {
                    int realCellCount = 0;
                    // The scan runs from the end, and the last cell that is not null or empty sets
                    // the count. A cell holding only spaces counts as content. Example:
                    // ["a","","b","",""] gives 3.
                    for (int i = row.Count - 1; i >= 0; i--)
                    {
                        var cell = row[i];
                        if (!String.IsNullOrEmpty(cell))
                        {
                            realCellCount = i + 1;
                            break;
                        }
                    }
                    if (realCellCount > maxCellCount)
                        maxCellCount = realCellCount;
                }
            }
            return maxCellCount;
        }

        /// <summary>
        /// Counts by enumerating once, so any IEnumerable works.
        /// </summary>
        static int Count(System.Collections.IEnumerable source)
        {
            int res = 0;
            foreach (var item in source)
            {
                res++;
            }
            return res;
        }
    }
}
