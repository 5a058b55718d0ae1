using System;
using System.Collections.Generic;
using System.Xml;

namespace CalvoNor.Net
{
	/// <summary>
	/// Zusammenfassung für XmlUtilities.
	/// </summary>
	internal static class XmlUtilities
	{
		
		/// <summary>
		/// Erzeugt ein Kind-Element der übergebenen Parent-Element, hängt dieses an Parent an und liefert es zurück.
		/// </summary>
		/// <param name="parent">The Parent Element.</param>
		/// <param name="name">Name of the Element.</param>
		/// <returns></returns>
		public static XmlElement CreateChildElement(XmlElement parent, string name)
		{
			// The child is created in the parent's own document, so AppendChild does not fail
			// because of a different owner document.
			XmlElement childElement = parent.OwnerDocument.CreateElement(name);
			parent.AppendChild(childElement);
			return childElement;
		}

		/// <summary>
		/// A null element, a missing attribute and an empty attribute all return the default and
		/// cannot be told apart.
		/// </summary>
		public static string GetAttributeAsString(XmlElement element, string attributeName, string defaultValue)
		{
			if (null == element)
				return defaultValue;

			string retValue = defaultValue;
			string attributeString = element.GetAttribute(attributeName);
			if (!String.IsNullOrEmpty(attributeString))
				retValue = attributeString;

			return retValue;
		}

		/// <summary>
		/// A malformed number throws an ArgumentException naming the attribute instead of returning
		/// the default.
		/// </summary>
		public static double GetAttributeAsDouble(XmlElement element, string attributeName, double defaultValue)
		{
			if (null == element)
				return defaultValue;

			double retValue = defaultValue;
			string attributeString = element.GetAttribute(attributeName);
			if (!String.IsNullOrEmpty(attributeString))
			{
				try
				{
                    // Invariant culture treats "," as a thousands separator, so "1,5" parses as
                    // 15, not 1.5.
                    retValue = double.Parse(attributeString, System.Globalization.CultureInfo.InvariantCulture);

				}
				catch (Exception)
				{
					throw new ArgumentException("Conversion error to Double of '" + attributeName + "' at element '" + element.Name + "'");
				}
			}

			return retValue;
		}

		public static double GetAttributeAsDouble(XmlElement element, string attributeName)
		{
			// NaN serves as the "missing" marker, so an attribute that literally says "NaN" is
			// reported as missing too.
			double retValue = GetAttributeAsDouble(element, attributeName, Double.NaN);
			if (Double.IsNaN(retValue))
				throw new ArgumentException("Missing attribute '" + attributeName + "' at element '" + element.Name + "'");

			return retValue;
		}

		/// <summary>
		/// Unlike the other overloads, element must not be null here.
		/// </summary>
		public static int GetAttributeAsInt32(XmlElement element, string attributeName, int defaultValue)
		{
			int retValue = defaultValue;
			string attributeString = element.GetAttribute(attributeName);
			if (String.IsNullOrEmpty(attributeString))
				return retValue;
			
			try
			{
                retValue = int.Parse(attributeString, System.Globalization.CultureInfo.InvariantCulture);
			}
			catch (Exception)
			{
				throw new ArgumentException("Conversion error to Int32 of '" + attributeName + "' at element '" + element.Name + "'");
			}
			return retValue;
		}

		public static int GetAttributeAsInt32(XmlElement element, string attributeName)
		{
			// Int32.MaxValue serves as the "missing" marker, so the value 2147483647 is reported
			// as missing.
			int retValue = GetAttributeAsInt32(element, attributeName, Int32.MaxValue);
			if (Int32.MaxValue == retValue)
				throw new ArgumentException("Missing attribute '" + attributeName + "' at element '" + element.Name + "'");

			return retValue;
		}

		/// <summary>
		/// Only "True" or "False" (any case) are accepted. Values like "1" or "yes" throw a
		/// FormatException, not an ArgumentException.
		/// </summary>
		public static bool GetAttributeAsBoolean(XmlElement element, string attributeName)
		{
			string attributeString = element.GetAttribute(attributeName);
			if (!String.IsNullOrEmpty(attributeString))
			{
				return Convert.ToBoolean(attributeString, System.Globalization.CultureInfo.InvariantCulture);
			}

			throw new ArgumentException("Missing attribute '" + attributeName + "' at element '" + element.Name + "'");
		}

        /// <summary>
        /// A null element or an empty attribute yields the default. Invalid text still throws.
        /// </summary>
        public static bool GetAttributeAsBoolean(XmlElement element, string attributeName, bool defaultValue)
        {
            if (null == element)
                return defaultValue;

            string attributeString = element.GetAttribute(attributeName);
            if (!String.IsNullOrEmpty(attributeString))
            {
                return Convert.ToBoolean(attributeString, System.Globalization.CultureInfo.InvariantCulture);
            }

            return defaultValue;
        }

        /// <summary>
        /// The default applies only when the attribute is absent or empty. Invalid values still
        /// throw.
        /// </summary>
        public static T GetAttributeAsEnum<T>(XmlElement element, string attributeName, T defaultValue) where T : IConvertible
        {
            if (null == element)
                return defaultValue;

            string attributeString = element.GetAttribute(attributeName);
            if (String.IsNullOrEmpty(attributeString))
                return defaultValue;

            return GetAttributeAsEnum<T>(element, attributeName);
        }

		/// <summary>
		/// Gibt den internen englischen Wert vom übergebenen Enum als String zurück.
		/// </summary>
		public static string GetEnumValueEN<T>(T enumValue) where T : struct, IConvertible
		{
			// Es kann hier nicht mit where T : Enum gearbeitet werden, weil VC das
			// nicht zulässt (Bug in VC 2008).
			if (!typeof(T).IsEnum)
				throw new ArgumentException("T must be an enumerated type");

			// Die Werte können immer aus der internen EN-Enumeration geholt werden.
			Type enumType = GetEnumTypeEN(typeof(T));
			// Maps through the integer value, so the DE and EN enums must share numbers. A number
			// not defined in the EN enum comes out as digits.
			string attributeString = Enum.ToObject(enumType, Convert.ToInt32(enumValue)).ToString();
			return attributeString;
		}

		public static T GetAttributeAsEnum<T>(XmlElement element, string attributeName) where T : IConvertible
		{
			// Es kann hier nicht mit where T : Enum gearbeitet werden, weil VC das
			// nicht zulässt (Bug in VC 2008).
			if (!typeof(T).IsEnum)
				throw new ArgumentException("T must be an enumerated type");

			// Accepts either a number or a name. Names are resolved against the EN enum first and
			// then against T.
			int enumAsInt = 0;
			string attributeString = element.GetAttribute(attributeName);
			if (String.IsNullOrEmpty(attributeString))
				throw new ArgumentException("Missing attribute '" + attributeName + "' at element '" + element.Name + "'");

			T retValue;
			try
			{
				// Wenn das erste Zeichen keine Zahl ist, dann kommt der Value aus der EN-Enumeration.
				// In diesem Fall wird der Int-Wert erst aus der EN-Enumteration geholt und mit diesem
				// Int-Wert die T-Enumeration selektiert.
				if (!Char.IsDigit(attributeString[0]))
				{
					enumAsInt = GetInt32FromEnumValueName(typeof(T), attributeString);
				}
				else
				{
					enumAsInt = Int32.Parse(attributeString, System.Globalization.CultureInfo.InvariantCulture);

				}
				// Numbers outside the defined values are rejected as well. Every failure ends as
				// an ArgumentException listing the allowed values.
				retValue = (T) Enum.ToObject(typeof(T), enumAsInt);
				if (!Enum.IsDefined(typeof(T), enumAsInt))
					throw new NotSupportedException();
			}
			catch (Exception)
			{				
				// Die Werte können immer aus der internen EN-Enumeration geholt werden.
				string errorText = "Conversion error at attribute '" + attributeName + "'. Possible values: ";
				System.Text.StringBuilder builder = new System.Text.StringBuilder();
				var isFirstOne = true;
				// The allowed values are taken from the EN enum, shown as "number (name)", and
				// "undef" is left out.
				foreach (var valueObject in Enum.GetValues(GetEnumTypeEN(typeof(T))))
				{
					if (isFirstOne)
						isFirstOne = false;
					else
						builder.Append(", ");

					if (Convert.ToString(valueObject, System.Globalization.CultureInfo.InvariantCulture) == "undef")
						continue;

					builder.Append(Convert.ToInt32(valueObject).ToString(System.Globalization.CultureInfo.InvariantCulture) + " (" +
								   Convert.ToString(valueObject, System.Globalization.CultureInfo.InvariantCulture) +
								   ")");					
				}
				errorText += builder.ToString();

				throw new ArgumentException(errorText);
			}
			return retValue;
		}

		private static int GetInt32FromEnumValueName(Type originalEnumType, string stringValue)
		{
			// Zuerst versuchen, ob der Wert in der EN-Enumeration bekannt ist.
			Type replicatedEnumType = GetEnumTypeEN(originalEnumType);
			try
			{
				// Enum.Parse is case-sensitive here, so names must match exactly.
				return Convert.ToInt32(Enum.Parse(replicatedEnumType, stringValue));
			}
			catch (Exception)
			{
				// If the name fails in both enums, the exception reaches the caller.
				return Convert.ToInt32(Enum.Parse(originalEnumType, stringValue));
			}
		}

		/// <summary>
		/// Liefert die EN-Enumeration für das übergebene Enumvalue.
		/// </summary>
		private static Type GetEnumTypeEN(Type originalEnumType)
		{
			Type newEnumType;
			// Types without an entry are their own EN enum.
			if (!m_MappedENEnums.TryGetValue(originalEnumType, out newEnumType))
				newEnumType = originalEnumType;
			return newEnumType;
		}

		// Das RückwärtsMapping der verschiedenen Enumeration-Typen von den DE zu den EN Typen
		private static readonly Dictionary<Type, Type> m_MappedENEnums = new Dictionary<Type, Type>()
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
                { typeof(AllgemeineTypen.VolumenstromTyp), typeof(FlowType) }
			};

		/// <summary>
		/// Holt das erste Child-Element mit dem übergebenen Namen von dem gegebenen ParentElement.
		/// </summary>
		/// <param name="element">Element, von dem das Childelement geholt wird. Also das Parentelement.</param>
		/// <param name="childName">Name des Childs, der geholt werden soll.</param>
        /// <param name="optional">Wenn wahr, wird bei fehlendem Element null geliefert.</param>
		/// <returns>Gesuchtes Childelement. Sind mehrere Elemente mit diesem Namen vorhanden, wird das erste Element zurückgegeben. Es wird eine ArgumentException geworfen, wenn dieses Element nicht existiert.</returns>
		public static XmlElement GetFirstElement(XmlElement element, string childName, bool optional = false)
		{
			// Das Element holen
			if (null != element && !String.IsNullOrEmpty(childName))
			{
				// GetElementsByTagName searches all descendants, not only direct children. The
				// first match in document order may lie deeper.
				XmlNodeList childElements = element.GetElementsByTagName(childName);
				if (null != childElements && childElements.Count>0)
				{
					return (XmlElement)childElements.Item(0);				
				}
			}
			
			// Liefert man kein Element, wird eine ArgumentException geworfen.
			if (optional)
			    return null;
			throw new ArgumentException("Missing child element '" + childName + "' at element '" + element.Name + "'");
		}

		/// <summary>
		/// Signiert die übergebene xml Datei.
		/// </summary>
		/// <param name="xmlDoc">XML Dokument, welches signiert werden soll.</param>
		public static void SignXml(XmlDocument xmlDoc)
		{
			// Null throws an ArgumentException, not an ArgumentNullException.
			if (xmlDoc == null)
				throw new ArgumentException("xmlDoc");

			// Signatur erzeugen.
			System.Security.Cryptography.Xml.SignedXml signedXml = new System.Security.Cryptography.Xml.SignedXml(xmlDoc);
			System.Security.Cryptography.Xml.Reference reference = new System.Security.Cryptography.Xml.Reference();

			// Signatur erzeugen.
			reference.Uri = "";
			// An empty Uri signs the whole document. The enveloped transform leaves the Signature
			// element out, so appending it afterwards does not break the signature.
			var envelopedSignatureTransform = new System.Security.Cryptography.Xml.XmlDsigEnvelopedSignatureTransform();
			reference.AddTransform(envelopedSignatureTransform);
			signedXml.AddReference(reference);
			// The hash is computed before the Signature is appended. Any later change to the
			// document makes verification fail.
			signedXml.ComputeSignature(GetKeyedHashAlgorithm());

			// Signiertes XML in das übergebene Dokument einfügen
			System.Xml.XmlElement signatureElement = signedXml.GetXml();
			// The document must have a root element, because the Signature becomes its last child.
			xmlDoc.DocumentElement.AppendChild(xmlDoc.ImportNode(signatureElement, true));		
		}

		/// <summary>
		/// Verifiziert die übergebene Datei.
		/// </summary>
		/// <param name="document">Die zu prüfende XML Datei. Diese Datei MUSS eine Signatur enthalten.</param>
		/// <returns>true, wenn die Datei nicht verändert worden ist.</returns>
		public static bool VerifyXmlFile(XmlDocument document)
		{
			// Signatur muss vorhanden sein, dürfen nicht 0 sein.
			XmlNodeList signatur = document.GetElementsByTagName("Signature");
			// A document without a Signature returns false instead of throwing.
			if (signatur.Count == 0)
				return false;

			// Überprüfen, ob Datei unversehrt
			System.Security.Cryptography.Xml.SignedXml signedXml = new System.Security.Cryptography.Xml.SignedXml(document);

			// Load the signature node.
			signedXml.LoadXml((XmlElement)signatur[0]);
			// Only the first Signature element is checked, using the same key as SignXml.
			return signedXml.CheckSignature(GetKeyedHashAlgorithm());
		}

		/// <summary>
		/// Erzeugt den HashServiceprovider für die Signierung von Xml-Dateien.
		/// </summary>
		/// <returns></returns>
		private static System.Security.Cryptography.KeyedHashAlgorithm GetKeyedHashAlgorithm()
		{
			// Create an HMACSHA1 key.
			System.Security.Cryptography.KeyedHashAlgorithm key = System.Security.Cryptography.KeyedHashAlgorithm.Create();
			// Signing and verifying derive the key the same way. Changing it makes every
			// previously signed file fail verification.
			byte[] bytes = System.Text.Encoding.ASCII.GetBytes("YOUR_XML_SIGNING_KEY");
			key.Key = bytes;
			return key;
		}
	}
}
