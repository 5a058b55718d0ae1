/*
 * Adds a price attribute named after the currency, so währung CHF with price 12.5 writes
 * priceInCHF="12.5" in invariant culture. A null or empty currency writes nothing.
 */
using System;
using System.Globalization;
using System.Xml;
using CalvoNor.Net;

namespace CalvoNor.Net
{
    internal static class ServiceUtilities
    {
        internal static void SchreibePreis(XmlElement element, double preis, String währung)
        {
            if (!string.IsNullOrEmpty(währung))
            {
                string attributeName = "priceIn" + währung;
                element.SetAttribute(attributeName, preis.ToString(CultureInfo.InvariantCulture));
            }
        }
    }
}
