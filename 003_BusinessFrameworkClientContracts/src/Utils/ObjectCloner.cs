using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;

namespace BusinessFramework.Client.Contracts.Utils
{
	/// <summary>
	/// Provides convenience methods to make a deep clone of an object by making a binary serialization/deserialization round trip.
	/// </summary>
	public static class ObjectCloner
	{
		// On .NET 9+ BinaryFormatter comes from the System.Runtime.Serialization.Formatters package and
		// works only with this opt-in; the cloner reads back only what it has just written.
		static ObjectCloner() => System.AppContext.SetSwitch("System.Runtime.Serialization.EnableUnsafeBinaryFormatterSerialization", true);

		/// <summary>
		/// Requires the whole object graph to be serializable; otherwise Serialize throws.
		/// </summary>
		public static T Clone<T>(T obj)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				BinaryFormatter bf = new BinaryFormatter();
				bf.Serialize(ms, obj);
				// Rewinds the stream so deserialization reads from the start of what was just
				// written.
				ms.Position = 0;
				return (T)bf.Deserialize(ms);
			}
		}

		public static byte[] GetBytes(object obj)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				BinaryFormatter bf = new BinaryFormatter();
				bf.Serialize(ms, obj);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// The cast throws InvalidCastException if the bytes hold a different type than T.
		/// </summary>
		public static T GetObject<T>(byte[] bytes)
		{
			using (MemoryStream ms = new MemoryStream(bytes))
			{
				BinaryFormatter bf = new BinaryFormatter();
				return (T)bf.Deserialize(ms);
			}
		}
	}
}
