/*
 * Builds an error reply as a one-element XML string, PlateHeatExchangerResult with errorCode, an
 * optional calculationErrorCode and message attributes.
 */
using System;
using System.Globalization;
using System.Xml;


namespace CalvoNor.Net
{
    internal static class PlateHeatExchangerHelper
    {
        internal static string GetErrorXml(String text, ErrorCode errorCode, int? calculationErrorCode)
        {
            var xmlDocument = new XmlDocument();
            XmlElement rootElement = xmlDocument.CreateElement("PlateHeatExchangerResult");
            xmlDocument.AppendChild(rootElement);
            // Numbers are written in invariant culture; for example an error code of 3 and a
            // calculation code of 17 give errorCode="3" calculationErrorCode="17".
            rootElement.SetAttribute("errorCode", ((int)errorCode).ToString(CultureInfo.InvariantCulture));
            if (calculationErrorCode.HasValue)
                rootElement.SetAttribute("calculationErrorCode", calculationErrorCode.Value.ToString(CultureInfo.InvariantCulture));
            rootElement.SetAttribute("message", text);
            return xmlDocument.OuterXml;
        }

        /// <summary>
        /// Leaves out the calculationErrorCode attribute entirely.
        /// </summary>
        internal static string GetErrorXml(String text, ErrorCode errorCode)
        {
            return GetErrorXml(text, errorCode, null);
        }
    }
}
