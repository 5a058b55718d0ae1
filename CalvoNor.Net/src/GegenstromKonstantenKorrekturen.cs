/*
 * Provides two correction tables from embedded resources, each loaded once on first access and
 * exposed only as the base type KonstantenKorrekturen. The private subclass reads the type key
 * from the gegenstromTyp attribute and adds a wildcard fallback for lookups. Reset clears both
 * cached tables.
 */
using System.IO;
using CalvoNor.Net.Properties;
using System.Xml;

namespace CalvoNor.Net
{
    public static class GegenstromKonstantenKorrekturen
    {
        private static CVKonstantenKorrekturen m_Ahri;
        private static CVKonstantenKorrekturen m_Standard;


        public static KonstantenKorrekturen Ahri
        {
            get { return HoleAhri(); }
        }

        public static KonstantenKorrekturen Standard
        {
            get { return HoleStandard(); }
        }

        private static CVKonstantenKorrekturen HoleAhri()
        {
            // The field is set only after the constructor returns, so if reading throws, the
            // exception reaches the caller and the next access tries again.
            if (m_Ahri == null)
                using (var stream = Utilities.HoleEingebetteDatei(Resources.CVKonstantenKorrekturAhri, GegenstromKonstanten.CVKonstantenKorrekturAhriDateiName))
                    m_Ahri = new CVKonstantenKorrekturen(stream);
            return m_Ahri;
        }

        private static CVKonstantenKorrekturen HoleStandard()
        {
            if (m_Standard == null)
                using (var stream = Utilities.HoleEingebetteDatei(Resources.CVKonstantenKorrekturStandard, GegenstromKonstanten.CVKonstantenKorrekturStandardDateiName))
                    m_Standard = new CVKonstantenKorrekturen(stream);
            return m_Standard;
        }

        public static void Reset()
        {
            m_Ahri = null;
            m_Standard = null;
        }

        private class CVKonstantenKorrekturen : KonstantenKorrekturen
        {
            public CVKonstantenKorrekturen(Stream stream) : base(stream)
            {
            }

            protected override string LeseTyp(XmlElement element)
            {
                return element.GetAttribute("gegenstromTyp");
            }

            /// <summary>
            /// An exact key is tried first. Otherwise the character at index 3 is replaced by 'X',
            /// so a key such as "CV-2-10-25" becomes "CV-X-10-25", and the base lookup gets the
            /// wildcard key.
            /// </summary>
            public override KonstantenTypKorrektur HoleTypKorrektur(string typ)
            {
                KonstantenTypKorrektur ret;
                if (TypKorrekturen.TryGetValue(typ, out ret))
                    return ret;

                var newTyp = new System.Text.StringBuilder(typ);
                // A key shorter than four characters makes this indexer throw
                // ArgumentOutOfRangeException.
                newTyp[3] = 'X';
                return base.HoleTypKorrektur(newTyp.ToString());
            }
        }
    }
}
