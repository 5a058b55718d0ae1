using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;

namespace CalvoNor.Net
{
    internal static class XmlUtilities
    {
        static readonly Dictionary<Type, Type> m_MappedENEnums = new Dictionary<Type, Type>
        {
            { typeof(BypassTypen.BypassKlappenmaterial), typeof(DamperMaterialType) },
            { typeof(BypassTypen.BypassTyp), typeof(BypassType) },
            { typeof(BypassTypen.BypassAntriebsposition), typeof(BypassShaftPosition) },
            { typeof(BypassTypen.BypassAntriebswelle), typeof(BypassShaftDrive) },
            { typeof(BypassTypen.BypassPosition), typeof(BypassPositionType) },
            { typeof(PlattentauscherTypen.Blockmaterial), typeof(BlocMaterialType) },
            { typeof(PlattentauscherTypen.Dichtstoff), typeof(SealingType) },
            { typeof(PlattentauscherTypen.Gehäusetyp), typeof(CasingType) },
            { typeof(PlattentauscherTypen.Plattenanordnung), typeof(PlatesLayoutType) },
            { typeof(PlattentauscherTypen.Gehäusematerial), typeof(CasingMaterialType) },
            { typeof(PlattentauscherTypen.KonstruktionsTyp), typeof(ConstructionType) },
            { typeof(AllgemeineTypen.VolumenstromTyp), typeof(FlowType) },
            { typeof(PlattentauscherTypen.LochbildTyp), typeof(HolePatternType) }
        };

        public static XmlElement CreateChildElement(XmlElement parent, string name)
        {
            var element = parent.OwnerDocument.CreateElement(name);
            parent.AppendChild(element);
            return element;
        }

        public static string GetAttributeAsString(this XmlElement element, string attributeName, string defaultValue)
        {
            if (element == null)
            {
                return defaultValue;
            }

            string result = defaultValue;
            string attributeValue = element.GetAttribute(attributeName);
            if (!string.IsNullOrEmpty(attributeValue))
            {
                result = attributeValue;
            }

            return result;
        }

        public static double GetAttributeAsDouble(this XmlElement element, string attributeName, double defaultValue)
        {
            if (element == null)
            {
                return defaultValue;
            }

            double result = defaultValue;
            string attributeValue = element.GetAttribute(attributeName);
            if (!string.IsNullOrEmpty(attributeValue))
            {
                try
                {
                    result = double.Parse(attributeValue, CultureInfo.InvariantCulture);
                }
                catch (Exception)
                {
                    throw new ArgumentException("Conversion error to Double of '" + attributeName + "' at element '" + element.Name + "'");
                }
            }

            return result;
        }

        public static double GetAttributeAsDouble(this XmlElement element, string attributeName)
        {
            double result = GetAttributeAsDouble(element, attributeName, Double.NaN);
            if (double.IsNaN(result))
            {
                throw new ArgumentException("Missing attribute '" + attributeName + "' at element '" + element.Name + "'");
            }

            return result;
        }

        public static int GetAttributeAsInt32(this XmlElement element, string attributeName, int defaultValue)
        {
            string attributeValue = element.GetAttribute(attributeName);
            if (string.IsNullOrEmpty(attributeValue))
            {
                return defaultValue;
            }

            try
            {
                return int.Parse(attributeValue, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                throw new ArgumentException("Conversion error to Int32 of '" + attributeName + "' at element '" + element.Name + "'");
            }
        }

        public static int GetAttributeAsInt32(this XmlElement element, string attributeName)
        {
            int result = GetAttributeAsInt32(element, attributeName, Int32.MaxValue);
            if (Int32.MaxValue == result)
            {
                throw new ArgumentException("Missing attribute '" + attributeName + "' at element '" + element.Name + "'");
            }

            return result;
        }

        public static bool GetAttributeAsBoolean(this XmlElement element, string attributeName)
        {
            string attributeValue = element.GetAttribute(attributeName);
            if (!string.IsNullOrEmpty(attributeValue))
            {
                return Convert.ToBoolean(attributeValue, CultureInfo.InvariantCulture);
            }

            throw new ArgumentException("Missing attribute '" + attributeName + "' at element '" + element.Name + "'");
        }

        public static bool GetAttributeAsBoolean(this XmlElement element, string attributeName, bool defaultValue)
        {
            if (element == null)
            {
                return defaultValue;
            }

            string attributeValue = element.GetAttribute(attributeName);
            if (!string.IsNullOrEmpty(attributeValue))
            {
                return Convert.ToBoolean(attributeValue, CultureInfo.InvariantCulture);
            }

            return defaultValue;
        }

        public static T GetAttributeAsEnum<T>(this XmlElement element, string attributeName, T defaultValue)
            where T : IConvertible
        {
            if (element == null)
            {
                return defaultValue;
            }

            string attributeValue = element.GetAttribute(attributeName);
            if (string.IsNullOrEmpty(attributeValue))
            {
                return defaultValue;
            }
            else
            {
                return GetAttributeAsEnum<T>(element, attributeName);
            }
        }

        public static string GetEnumValueEN<T>(T enumValue)
            where T : struct, IConvertible
        {
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException("T must be an enumerated type");
            }

            var newType = GetEnumTypeEN(typeof(T));
            return Enum.ToObject(newType, Convert.ToInt32(enumValue)).ToString();
        }

        public static T GetAttributeAsEnum<T>(this XmlElement element, string attributeName)
            where T : IConvertible
        {
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException("T must be an enumerated type");
            }

            int intValue = 0;
            string attributeValue = element.GetAttribute(attributeName);
            if (string.IsNullOrEmpty(attributeValue))
            {
                throw new ArgumentException("Missing attribute '" + attributeName + "' at element '" + element.Name + "'");
            }

            T result;

            try
            {
                if (Char.IsDigit(attributeValue[0]))
                {
                    // enum member is specified as integer
                    intValue = int.Parse(attributeValue, CultureInfo.InvariantCulture);
                }
                else
                {
                    // enum member is specified as string
                    intValue = GetInt32FromEnumValueName(typeof(T), attributeValue);
                }
                result = (T)Enum.ToObject(typeof(T), intValue);

                if (!Enum.IsDefined(typeof(T), intValue))
                {
                    throw new NotSupportedException();
                }
            }
            catch (Exception)
            {
                string exceptionMessage = "Conversion error at attribute '" + attributeName + "'. Possible values: ";
                StringBuilder possibleValues = new StringBuilder();
                bool isFirstElement = true;

                foreach (var member in Enum.GetValues(GetEnumTypeEN(typeof(T))))
                {
                    if (isFirstElement)
                    {
                        isFirstElement = false;
                    }
                    else
                    {
                        possibleValues.Append(", ");
                    }

                    if (Convert.ToString(member, CultureInfo.InvariantCulture) != "undef")
                    {
                        possibleValues.Append(((int)member).ToString(CultureInfo.InvariantCulture) + " (" + Convert.ToString(member, CultureInfo.InvariantCulture) + ")");
                    }
                }

                exceptionMessage = exceptionMessage + possibleValues.ToString();
                throw new ArgumentException(exceptionMessage);
            }

            return result;
        }

        private static int GetInt32FromEnumValueName(Type originalEnumType, string stringValue)
        {
            var innerEnumTypeEN = GetEnumTypeEN(originalEnumType);

            try
            {
                // Try to parse with the EN types
                return Convert.ToInt32(Enum.Parse(innerEnumTypeEN, stringValue));
            }
            catch (Exception)
            {
                // Maybe the value was in another language? We also try to parse the original enum.
                // If we don't find it, the outer method will throw.
                return Convert.ToInt32(Enum.Parse(originalEnumType, stringValue));
            }
        }

        private static Type GetEnumTypeEN(Type originalEnumType)
        {
            // We re-define some (not all) enums with english string values.
            // This theoretically should not be necessary, but it might be beneficial
            // to stay compatible with (old) integrations.
            // The english enums exist only in .NET, not in C++.
            // Output is always using the French C++ definitions so that XML documents
            // can serve as a lingua franca between .NET (user interface) and C++ (calculations).
            // Theoretically, the XML could also be created directly by a 3rd party
            // integration using some other technology. 
            //
            // Also, when migrating to the new .NET web service,
            // it was decided that inputted values in XML should
            // also support English enum values.
            //
            // Final note: the English approach does not really work throughout
            // because some enum values have the same name in different enum types
            // (like 'int32').
            // So parsing an enum with values like that can produce erroneous values,
            // when parsing the wrong type.

            Type innerEnumTypeEN;
            if (!m_MappedENEnums.TryGetValue(originalEnumType, out innerEnumTypeEN))
            {
                innerEnumTypeEN = originalEnumType;
            }

            return innerEnumTypeEN;
        }

        public static XmlElement GetFirstElement(XmlElement element, string childName, bool optional = false)
        {
            if (element != null && !string.IsNullOrEmpty(childName))
            {
                var list = element.GetElementsByTagName(childName);
                if (list != null && list.Count > 0)
                {
                    return (XmlElement)list.Item(0);
                }
            }

            if (optional)
            {
                return null;
            }

            throw new ArgumentException("Missing child element '" + childName + "' at element '" + element.Name + "'");
        }

        /// <summary>
        /// Signiert ein XmlDocument das als Plauscheintrag geeignet ist.
        /// Zur Signierung wird eine unbedenkliche <see cref="System.Security.Cryptography.KeyedHashAlgorithm"/> verwendet.
        /// Bitte sorgen Sie dafür, dass ausschließlich applikationsinterne Komponenten die so signierten Dateien verarbeiten.
        /// <seealso cref="System.Security.Cryptography.Xml"/>
        /// </summary>
        /// <param name="xmlDoc">Xml-Dokument (als <see cref="System.Xml.XmlDocument"/>)</param>
        public static void SignXml(XmlDocument xmlDoc)
        {
            if (xmlDoc == null)
            {
                throw new ArgumentException("xmlDoc");
            }

            // Create a SignedXml object.
            SignedXml signedXml = new SignedXml(xmlDoc);

            // Create a reference to be signed.
            Reference reference = new Reference();
            reference.Uri = "";

            // Add an enveloped transformation to the reference
            XmlDsigEnvelopedSignatureTransform env = new
            XmlDsigEnvelopedSignatureTransform();
            reference.AddTransform(env);

            // Add the reference to the SignedXml object.
            signedXml.AddReference(reference);

            // Compute the signature.
            signedXml.ComputeSignature(GetKeyedHashAlgorithm());

            // Append the element to the XML document.
            XmlElement sig = signedXml.GetXml();
            xmlDoc.DocumentElement.AppendChild(xmlDoc.ImportNode(sig, true));            
        }

        /// <summary>
        /// Verifiziert die Signatur eines Xml-Dokumentes. Das Dokument muss ein Plausch-Eintrag sein.
        /// Zur Verifizierung wird eine unbedenkliche <see cref="System.Security.Cryptography.KeyedHashAlgorithm"/> verwendet.
        /// <seealso cref="System.Security.Cryptography.Xml"/>
        /// </summary>
        /// <param name="document">Xml-Dokument (als <see cref="System.Xml.XmlDocument"/>)</param>
        /// <returns><value>true</value>, falls die Signatur verifiziert werden konnte. Andernfalls <value>false</value></returns>
        public static bool VerifyXmlFile(XmlDocument document) 
        {
            // Find the "Signature" node and create a new XmlNodeList object.
            var nodeList = document.GetElementsByTagName("Signature");

            // Return false if no signature was found.
            if (nodeList.Count == 0)
            {
                return false;
            }

            // Create a new SignedXml object and pass it the XML document class.
            SignedXml signedXml = new SignedXml(document);

            // Load the first <signature> node.  
            signedXml.LoadXml((XmlElement)nodeList[0]);

            // Check the signature.
            return signedXml.CheckSignature(GetKeyedHashAlgorithm());
        }

        private static KeyedHashAlgorithm GetKeyedHashAlgorithm()
        {
            KeyedHashAlgorithm keyedHashAlgorithm = KeyedHashAlgorithm.Create();
            byte[] bytes = Encoding.ASCII.GetBytes("SIGNING_KEY_PLACEHOLDER");
            keyedHashAlgorithm.Key = bytes;
            return keyedHashAlgorithm;
        }

    }
}
