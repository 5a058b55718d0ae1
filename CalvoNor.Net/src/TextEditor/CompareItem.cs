/*
 * Holds one text entry for comparison: a fixed reference text next to an editable text, keyed by
 * group and id, with a position and a removal flag.
 */
using System;

namespace CalvoNor.Net.TextEditor
{
  internal sealed class CompareItem
  {
    public int Index { get; set; }

    public string TextGroupId { get; private set; }

    public string TextId { get; private set; }

    public string CompareText { get; private set; }

    public string EditText { get; set; }

    public bool IsRemoved { get; set; }

    public string FullTextId { get; private set; }

    public CompareItem(string textGroupId, string textId, string compareText, string editText)
    {
      TextGroupId = textGroupId;
      TextId = textId;
      CompareText = compareText;
      EditText = editText;
      // Built once as group and id joined by a dot, e.g. "Main" and "Title" give "Main.Title";
      // both parts have private setters.
      FullTextId = TextGroupId + "." + TextId;
    }
  }
}
