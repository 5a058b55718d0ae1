/*
 * Writes and reads product data objects with BinaryFormatter; each call builds its own formatter
 * with the same two settings, so Deserialize reads what Serialize wrote.
 */
using System.IO;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;

namespace CalvoNor.Net
{
    internal sealed class DefaultSerializer : IProduktDatenObjektSerialisierer
    {
        public void Serialize(Stream stream, IProduktDatenObjekt datenObjekt)
        {
            var formatter = new BinaryFormatter();
            // Simple style records assemblies by simple name without version data. Keep this and
            // the binder identical in both methods, or stored streams may no longer read back.
            formatter.AssemblyFormat = FormatterAssemblyStyle.Simple;
            formatter.Binder = new SimpleBinder();
            formatter.Serialize(stream, datenObjekt);
        }

        public IProduktDatenObjekt Deserialize(Stream stream)
        {
            var formatter = new BinaryFormatter();
            formatter.AssemblyFormat = FormatterAssemblyStyle.Simple;
            formatter.Binder = new SimpleBinder();
            // The cast throws InvalidCastException if the stream's root object is not an
            // IProduktDatenObjekt.
            return (IProduktDatenObjekt)formatter.Deserialize(stream);
        }
    }
}
