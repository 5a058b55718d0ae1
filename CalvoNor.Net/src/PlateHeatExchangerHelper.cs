/*
 * Builds an XML document with a single PlateHeatExchangerResult root, holding the error code, an
 * optional calculation error code and the message as attributes, and returns it as a string.
 */
using System;
using System.Globalization;
using System.Xml;
using CalvoNor.Net;

namespace CalvoNor.Net
{
    internal static class PlateHeatExchangerHelper
    {
        internal static string GetErrorXml(string text, ErrorCode errorCode, Int32? calculationErrorCode)
        {
            var document = new System.Xml.XmlDocument();
            var result = document.CreateElement("PlateHeatExchangerResult");
            document.AppendChild(result);
            // The enum is written as its integer, not its name. The invariant culture keeps the
            // digits the same on any machine locale.
            result.SetAttribute("errorCode", ((int)errorCode).ToString(CultureInfo.InvariantCulture));
            if (calculationErrorCode.HasValue)
            {
                result.SetAttribute("calculationErrorCode", calculationErrorCode.Value.ToString(CultureInfo.InvariantCulture));
            }
            result.SetAttribute("message", text);

            return document.OuterXml;
        }

        internal static string GetErrorXml(string text, ErrorCode errorCode)
        {
            // Passing null means the calculationErrorCode attribute is left out.
            return GetErrorXml(text, errorCode, null);
        }
    }
}
