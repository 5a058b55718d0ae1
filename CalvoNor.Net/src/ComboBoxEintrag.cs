/*
 * Wraps a typed value and a text key as one combo box entry. Value turns the typed value into an
 * int with Convert.ToInt32. ToString shows the key unchanged when the entry is marked invariant,
 * and otherwise shows the text that TextService returns for that key.
 */
using System;
namespace CalvoNor.Net
{
    abstract class ComboBoxEintrag
    {
        public abstract int Value
        {
            get;
        }
    }

    abstract class TypedComboBoxEintrag<T> : ComboBoxEintrag
    {

        public string TextId { get; private set; }
        private T m_Value;
        private bool m_IsInvariantText;

        public override int Value
        {
            get { return Convert.ToInt32(m_Value); }
        }

        public T TypedValue { get { return m_Value; } }


        public TypedComboBoxEintrag(string text, T value, bool isInvariantText = false)
        {
            this.TextId = text;
            this.m_Value = value;
            this.m_IsInvariantText = isInvariantText;
        }

        public override string ToString()
        {
            return m_IsInvariantText ? this.TextId : TextService.Get(this.TextId);
        }
    }
}
