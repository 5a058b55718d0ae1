/*
 * Holds a dated document string with its format name and stores them in, or rebuilds them from,
 * three child elements of an XML parent. ErzeugeXml writes CreationDate, DataFormat and Data, and
 * LeseVonXml reads those same names back, so both must keep the element names and the
 * invariant-culture date text in step.
 */
using System;
using System.Xml;
using static CalvoNor.Net.AllgemeineTypen;

namespace CalvoNor.Net
{
    [Serializable()]
    public sealed class EingebettetesDokument
    {
        public DateTime Datum;
        public String Dokument;
        public String DokumentenFormat;

        public EingebettetesDokument()
        {
        }

        public EingebettetesDokument(DateTime datum, String dokument, String dokumentenFormat)
        {
            Datum = datum;
            Dokument = dokument;
            DokumentenFormat = dokumentenFormat;
        }

        /// <summary>
        /// Overwrites all three fields of the given instance with this one's values; a null target
        /// throws on the first assignment.
        /// </summary>
        public void CopyTo(EingebettetesDokument dokument)
        {
            dokument.Datum = Datum;
            dokument.Dokument = Dokument;
            dokument.DokumentenFormat = DokumentenFormat;
        }

        #region xml

        public void ErzeugeXml(XmlElement parentElement)
        {
            if (parentElement == null)
                throw new ArgumentNullException("parentElement");

            var XmlCreateDate = UIUtilities.CreateChildElement(parentElement, "CreationDate");
            // Invariant culture keeps the date text independent of the machine's locale, so
            // LeseVonXml parses it the same way anywhere.
            XmlCreateDate.InnerText = Datum.ToString(System.Globalization.CultureInfo.InvariantCulture);

            var XmlFormat = UIUtilities.CreateChildElement(parentElement, "DataFormat");
            XmlFormat.InnerText = DokumentenFormat;

            var xmlData = UIUtilities.CreateChildElement(parentElement, "Data");
            xmlData.InnerText = Dokument;
        }

        public static EingebettetesDokument LeseVonXml(XmlElement parentElement)
        {
            if (parentElement == null)
                throw new ArgumentNullException("parentElement");

            var result = new EingebettetesDokument();
            // A missing element makes SelectSingleNode return null, so the following InnerText
            // access throws.
            var createDateElement = (XmlElement)parentElement.SelectSingleNode("CreationDate");
            result.Datum = Convert.ToDateTime(createDateElement.InnerText, System.Globalization.CultureInfo.InvariantCulture);

            var dataFormatElement = (XmlElement)parentElement.SelectSingleNode("DataFormat");
            result.DokumentenFormat = dataFormatElement.InnerText;

            var dataElement = (XmlElement)parentElement.SelectSingleNode("Data");
            result.Dokument = dataElement.InnerText;
            return result;
        }

        #endregion
    }
}
