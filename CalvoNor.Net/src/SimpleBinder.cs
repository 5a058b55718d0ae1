/*
 * Resolves type names found in serialized data. Names from assemblies matching the checked prefix
 * map onto the running assembly, whatever their version. Listed mscorlib types load by their full
 * names. Any other name is refused with an exception.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization;
namespace CalvoNor.Net
{
    /// <summary>
    /// A binder which allows to deserialize objects from an different assembly version of Winpoly.Net.
    /// Of other assemblies only the listed mscorlib types are bound; any other type named in a file is refused.
    /// </summary>
    internal sealed class SimpleBinder : SerializationBinder
    {
        /// <summary>
        /// Matched against the type name up to its first '['. For example,
        /// "System.Collections.Generic.List`1[[System.Int32, ...]]" is looked up as
        /// "System.Collections.Generic.List`1".
        /// </summary>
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
            // The prefix test ignores case and culture, so any version or culture suffix still
            // matches.
            if (assemblyName.StartsWith("Winpoly.Net", true, CultureInfo.InvariantCulture))
            {
                var assembly = Assembly.GetExecutingAssembly();
                // Assembly.GetType returns null when the running assembly has no type by this
                // name.
                return assembly.GetType(typeName);
            }
            else if (new AssemblyName(assemblyName).Name == "mscorlib" && Array.IndexOf(ErlaubteSystemTypen, typeName.Split('[')[0]) >= 0)
            {
                // Rebuilds the assembly-qualified name so that Type.GetType loads it from the
                // named mscorlib.
                return Type.GetType(String.Format("{0}, {1}", typeName, assemblyName));
            }
            else
            {
                throw new SerializationException("Typ " + typeName + " ist in Dateien nicht zulässig.");
            }
        }
    }
}
