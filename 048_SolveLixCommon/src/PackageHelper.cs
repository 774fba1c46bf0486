using System;
using System.IO;
using System.IO.Packaging;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace SolveLix.Common
{
    /// <summary>
    /// Reads and writes the parts of an Open Packaging (zip) file. Writing a part replaces a part
    /// with the same URI.
    /// </summary>
    public static class PackageHelper
    {
        private const string XmlContentType = "text/xml";
        private const string BinaryContentType = "application/octet-stream";

        /// <summary>
        /// URI, content type and compression of a part to write.
        /// </summary>
        public sealed class PackagePartDescriptor
        {
            public PackagePartDescriptor(Uri uri, string contentType, CompressionOption compression)
            {
                Uri = uri;
                ContentType = contentType;
                Compression = compression;
            }

            public Uri Uri { get; }

            public string ContentType { get; }

            public CompressionOption Compression { get; }
        }

        /// <summary>
        /// Runs read on the part's stream; false when the package has no such part.
        /// </summary>
        public static bool TryReadPart(Package package, Uri uri, Action<Stream> read)
        {
            if (!package.PartExists(uri)) return false;
            using var stream = package.GetPart(uri).GetStream(FileMode.Open, FileAccess.Read);
            read(stream);
            return true;
        }

        /// <summary>
        /// The object read from the part, or null when the part does not exist.
        /// </summary>
        public static object ReadXmlPart(Package package, Uri uri, Func<Stream, object> read)
        {
            object result = null;
            TryReadPart(package, uri, stream => result = read(stream));
            return result;
        }

        public static void WriteXmlPart(Package package, Uri uri, object value, Action<Stream, object> write)
        {
            WritePart(package, new PackagePartDescriptor(uri, XmlContentType, CompressionOption.Normal), stream => write(stream, value));
        }

        /// <summary>
        /// Reads an object written by <see cref="WriteBinaryFormatterPart"/>; default when the part
        /// does not exist. The binder maps stored type names to current types.
        /// </summary>
        public static T ReadBinaryFormatterPart<T>(Package package, Uri uri, SerializationBinder binder)
        {
            T result = default;
            TryReadPart(package, uri, stream => result = (T)new BinaryFormatter { Binder = binder }.Deserialize(stream));
            return result;
        }

        public static void WriteBinaryFormatterPart(Package package, Uri uri, object value)
        {
            WritePart(package, new PackagePartDescriptor(uri, BinaryContentType, CompressionOption.Normal),
                stream => new BinaryFormatter().Serialize(stream, value));
        }

        /// <summary>
        /// Writes the part from source through copy(source, partStream).
        /// </summary>
        public static void WritePart(Package package, PackagePartDescriptor descriptor, Stream source, Action<Stream, Stream> copy)
        {
            WritePart(package, descriptor, stream => copy(source, stream));
        }

        public static void WritePart(Package package, PackagePartDescriptor descriptor, Action<Stream> write)
        {
            if (package.PartExists(descriptor.Uri)) package.DeletePart(descriptor.Uri);
            var part = package.CreatePart(descriptor.Uri, descriptor.ContentType, descriptor.Compression);
            using var stream = part.GetStream(FileMode.Create, FileAccess.Write);
            write(stream);
        }

        /// <summary>
        /// A copy of the part's content in memory, positioned at its start, so it stays readable
        /// after the package is closed; null when the part does not exist.
        /// </summary>
        public static Stream GetPartStream(Package package, Uri uri)
        {
            MemoryStream memory = null;
            TryReadPart(package, uri, stream =>
            {
                memory = new MemoryStream();
                stream.CopyTo(memory);
                memory.Position = 0;
            });
            return memory;
        }
    }

    public static class StreamHelper
    {
        /// <summary>
        /// Copies source from its current position to the end of destination.
        /// </summary>
        public static void StreamToStreamAppend(Stream source, Stream destination)
        {
            if (destination.CanSeek) destination.Seek(0, SeekOrigin.End);
            source.CopyTo(destination);
        }

        /// <summary>
        /// The rest of the stream as a new array.
        /// </summary>
        public static byte[] ToArray(this Stream stream)
        {
            using var copy = new MemoryStream();
            stream.CopyTo(copy);
            return copy.ToArray();
        }
    }
}
