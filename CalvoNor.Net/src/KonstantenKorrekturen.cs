using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace CalvoNor.Net
{
    /// <summary>
    /// Correction table read from XML: each child of the root holds the corrections of one type,
    /// the attribute names being the members of KonstantenTypKorrektur. The derived class reads the
    /// type key of a row. A malformed file throws from the constructor.
    /// </summary>
    public abstract class KonstantenKorrekturen
    {
        protected Dictionary<string, KonstantenTypKorrektur> TypKorrekturen { get; private set; }

        protected KonstantenKorrekturen(Stream stream)
        {
            TypKorrekturen = new Dictionary<string, KonstantenTypKorrektur>();

            var doc = new XmlDocument();
            doc.Load(stream);

            foreach (XmlElement element in doc.DocumentElement.ChildNodes)
            {
                var korrektur = new KonstantenTypKorrektur();
                foreach (var eigenschaft in typeof(KonstantenTypKorrektur).GetProperties())
                {
                    var wert = element.GetAttribute(eigenschaft.Name);
                    if (!string.IsNullOrEmpty(wert))
                    {
                        eigenschaft.SetValue(korrektur, double.Parse(wert, CultureInfo.InvariantCulture));
                    }
                }

                TypKorrekturen[LeseTyp(element)] = korrektur;
            }
        }

        protected abstract string LeseTyp(XmlElement element);

        /// <summary>
        /// A type without a row is not corrected.
        /// </summary>
        public virtual KonstantenTypKorrektur HoleTypKorrektur(string typ)
        {
            KonstantenTypKorrektur korrektur;
            if (TypKorrekturen.TryGetValue(typ, out korrektur))
            {
                return korrektur;
            }

            return new KonstantenTypKorrektur();
        }
    }
}
