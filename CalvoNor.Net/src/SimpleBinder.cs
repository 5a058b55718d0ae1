using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization;
namespace CalvoNor.Net
{
    /// <summary>
    /// A binder which allows to deserialize objects from an different assembly version of Winpoly.Net
    /// </summary>
    internal sealed class SimpleBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // Case-insensitive prefix match, so any version of Winpoly.Net maps onto the executing
            // assembly's types.
            if (assemblyName.StartsWith("Winpoly.Net", true, CultureInfo.InvariantCulture))
            {
                var assembly = Assembly.GetExecutingAssembly();
                // Returns null when the executing assembly has no type of that name.
                return assembly.GetType(typeName);
            }
            else
            {
                return Type.GetType(String.Format("{0}, {1}", typeName, assemblyName));
            }
        }
    }
}
