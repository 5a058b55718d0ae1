/*
 * Read-only message record holding a numeric code, a text, a MeldungsTyp and an optional payload,
 * all fixed at construction.
 */
namespace CalvoNor.Net
{
    internal class Meldung
    {
        #region Felder & Properties

        private int m_Code;
        /// <summary>
        /// Returns the value passed to the constructor as code.
        /// </summary>
        public int MeldungsId
        {
            get { return m_Code; }
        }

        private string m_Text;
        public string Text
        {
            get { return m_Text; }
        }

        private MeldungsTyp m_Typ;
        public MeldungsTyp Typ
        {
            get { return m_Typ; }
        }

        private object m_Daten;
        public object Daten
        {
            get { return m_Daten; }
        }

        #endregion

        #region Konstruktoren

        /// <summary>
        /// The two-argument form sets the type to Warnung and leaves Daten null.
        /// </summary>
        public Meldung(int code, string text)
            : this(code, text, MeldungsTyp.Warnung)
        {
        }

        public Meldung(int code, string text, MeldungsTyp meldungsTyp, object daten = null)
        {
            m_Code = code;
            m_Text = text;
            m_Typ = meldungsTyp;
            m_Daten = daten;
        }

        #endregion
    }
}
