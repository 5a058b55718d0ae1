using System;
using System.Runtime.Serialization;

namespace CalvoNor.Net
{
	/// <summary>
	/// Reading a design (HE.Deserialize) under Mono 6.8: its SoapFormatter reads a DateTime member
	/// (EingebettetesDokument.Datum) and then calls DateTime's serialization constructor without data,
	/// which throws. As surrogate of DateTime it keeps the value already read.
	/// </summary>
	internal sealed class DatumSurrogat : ISerializationSurrogate
	{
		public static ISurrogateSelector HoleSelector()
		{
			var selector = new SurrogateSelector();
			selector.AddSurrogate(typeof(DateTime), new StreamingContext(StreamingContextStates.All), new DatumSurrogat());
			return selector;
		}

		public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
		{
			throw new NotSupportedException();
		}

		public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
		{
			return obj;
		}
	}
}
