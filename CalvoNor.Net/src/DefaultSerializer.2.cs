/*
 * Writes and reads product data objects with BinaryFormatter, configuring both directions the same
 * way so Deserialize reads what Serialize wrote.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;

namespace CalvoNor.Net
{
	/// <summary>
	/// Zusammenfassung für Serializer.
	/// </summary>
    internal sealed class DefaultSerializer : IProduktDatenObjektSerialisierer
	{
		public void Serialize(Stream stream, IProduktDatenObjekt datenObjekt)
		{
			var binForm = new BinaryFormatter();
            binForm.AssemblyFormat = FormatterAssemblyStyle.Simple;
            binForm.Binder = new SimpleBinder();
			binForm.Serialize(stream, datenObjekt);
		}

		public IProduktDatenObjekt Deserialize(Stream stream)
		{
			try
			{
				var binForm = new BinaryFormatter();
                // Simple style matches types by assembly name without version, so streams written
                // by other builds of the assembly can still be read.
                binForm.AssemblyFormat = FormatterAssemblyStyle.Simple;
                binForm.Binder = new SimpleBinder();
				return (IProduktDatenObjekt)binForm.Deserialize(stream);
			}
			catch(Exception)
			{
				throw;
			}
		}
	}
}
