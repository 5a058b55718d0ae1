/*
 * Resolves the types named in a serialized stream during deserialization: names recorded under an
 * assembly starting with "Winpoly.Net" are looked up in the running assembly, mscorlib types only
 * if their base name is in the allow list, and anything else throws SerializationException.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization;

namespace CalvoNor.Net
{
	/// <summary>
	/// Zusammenfassung für Binder.
	/// </summary>
    internal sealed class SimpleBinder : SerializationBinder
	{
		// Außer den Typen von Winpoly.Net werden nur diese Typen aus mscorlib gebunden.
		private static readonly string[] ErlaubteSystemTypen =
		{
			"System.Collections.ArrayList",
			"System.Collections.Generic.List`1",
			"System.Collections.Generic.Dictionary`2",
			"System.Collections.Generic.KeyValuePair`2",
			"System.Collections.Generic.GenericEqualityComparer`1",
			"System.Collections.Generic.ObjectEqualityComparer`1",
			"System.Nullable`1",
			"System.DateTime",
			"System.TimeSpan",
			"System.Guid",
			"System.Decimal",
			"System.Version",
			"System.String",
			"System.Double",
			"System.Int32",
			"System.Boolean",
			"System.Byte",
		};

		public override Type BindToType(string assemblyName, string typeName)
		{
			// Winpoly.Net ist bei der Serialisierung als Assemblyname vergeben worden.
			if (assemblyName.StartsWith("Winpoly.Net", true, CultureInfo.InvariantCulture))
			{
				Assembly assembly = Assembly.GetExecutingAssembly();
				// Assembly.GetType returns null when no type of that name exists here.
				return assembly.GetType(typeName);
			}

			// Split('[') drops generic arguments, so
			// "System.Collections.Generic.List`1[[System.String, mscorlib]]" is checked as
			// "System.Collections.Generic.List`1".
			if (new AssemblyName(assemblyName).Name == "mscorlib" && Array.IndexOf(ErlaubteSystemTypen, typeName.Split('[')[0]) >= 0)
			{
				return Type.GetType(String.Format("{0}, {1}", typeName, assemblyName));
			}

			throw new SerializationException("Typ " + typeName + " ist in Dateien nicht zulässig.");
		}
	}
}
