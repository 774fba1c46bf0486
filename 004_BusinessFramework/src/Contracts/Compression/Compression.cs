/*
 * Extension methods that GZip-compress the UTF-8 bytes of a string and decompress them back to
 * text. Null passes through as null. The GZip stream is disposed before ToArray so that its final
 * block is flushed into the memory stream; reading the array inside the inner using would give
 * truncated output.
 */
using System.IO;
using System.IO.Compression;
using System.Text;

namespace BusinessFramework.Contracts.Compression
{
	public static class Compression
	{
		public static byte[] Zip(this string value)
		{
			if (value == null) return null;
			byte[] bytes = Encoding.UTF8.GetBytes(value);

			using (MemoryStream memoryStream = new MemoryStream())
			{
				using (GZipStream gzipStream = new GZipStream(memoryStream, CompressionMode.Compress))
				{
					gzipStream.Write(bytes, 0, bytes.Length);
				}
				return memoryStream.ToArray();
			}
		}
		public static string Unzip(this byte[] value)
		{
			if (value == null) return null;
			using (MemoryStream memoryStream = new MemoryStream(value))
			using (GZipStream gzipStream = new GZipStream(memoryStream, CompressionMode.Decompress))
			using (StreamReader reader = new StreamReader(gzipStream))
			{
				return reader.ReadToEnd();
			}
		}
	}
}
