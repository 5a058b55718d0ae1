/*
 * Adds a currency-specific price attribute to an XML element.
 */
namespace CalvoNor.Net
{
    using System;
    using System.Globalization;
    using System.Xml;

    /// <summary>
    /// Summary description for Utilities.
    /// </summary>
    internal static class ServiceUtilities
    {
        internal static void SchreibePreis(XmlElement element, double preis, String währung)
        {
            if (!String.IsNullOrEmpty(währung))
            {
                // The attribute name carries the currency, for example "EUR" and 1234.5 give
                // priceInEUR="1234.5"; a null or empty currency writes nothing.
                var währungsString = "priceIn" + währung;
                element.SetAttribute(währungsString, preis.ToString(CultureInfo.InvariantCulture));
            }
        }
    }
}
