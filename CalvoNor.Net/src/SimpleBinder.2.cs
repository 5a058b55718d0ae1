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
		/// <summary>
		/// Assembly names with this prefix match regardless of case. Their types are looked up in
		/// the executing assembly, so the stored version is ignored.
		/// </summary>
		public override Type BindToType(string assemblyName, string typeName)
		{
			// Winpoly.Net ist bei der Serialisierung als Assemblyname vergeben worden.
			if (assemblyName.StartsWith("Winpoly.Net", true, CultureInfo.InvariantCulture))
			{
				Assembly assembly = Assembly.GetExecutingAssembly();
				// Returns null if the type name is not found there.
				return assembly.GetType(typeName);
			}

			// Other assemblies are resolved by the runtime, and an unknown type yields null.
			return Type.GetType(String.Format("{0}, {1}", typeName, assemblyName));
		}
	}
}
