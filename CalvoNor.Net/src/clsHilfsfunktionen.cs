/*
 * Base types for combo box entries that carry an integer value and display a text.
 * TypedComboBoxEintrag wraps a value of type T and reports it as an int. It displays the text id
 * unchanged when flagged invariant, and otherwise its TextService lookup.
 */
using System;

namespace CalvoNor.Net
{
  #region Klassen für Comboboxen 
  abstract class ComboBoxEintrag
  {
    public abstract int Value
    {
      get;
    }

  }
  #endregion

  #region generische Klassen für Comboboxen
  abstract class TypedComboBoxEintrag<T> : ComboBoxEintrag
  {
    private T m_Value;
    private bool m_IsInvariantText;

    public override int Value
    {
      get
      {
        // For an enum T this yields the underlying number; a value Convert.ToInt32 cannot convert
        // throws here.
        return Convert.ToInt32(m_Value);
      }
    }

    public T TypedValue
    {
      get { return m_Value; }
    }

    public string TextId { get; private set; }

    public TypedComboBoxEintrag(string text, T value, bool isInvariantText = false)
    {
      this.TextId = text;
      this.m_Value = value;
      m_IsInvariantText = isInvariantText;
    }

    public override string ToString()
    {
      if (m_IsInvariantText) return TextId;
      else return TextService.Get(TextId);
    }
  }

  #endregion

}
