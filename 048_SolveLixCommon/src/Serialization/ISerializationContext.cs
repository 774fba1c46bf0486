using System;
using System.IO;
using System.Text;

namespace SolveLix.Common.Serialization
{
    /// <summary>
    /// Marks a context that converters read from the serializer options while a file is written
    /// or read (see <see cref="SerializationContextExtensions"/>).
    /// </summary>
    public interface ISerializationContext
    {
    }

    /// <summary>
    /// The file being written or read, and side files kept next to it.
    /// </summary>
    public interface ICurrentFileSerializationContext : ISerializationContext
    {
        bool WriteToSeparateFileSupported { get; }

        string CurrentFilePath { get; }

        void Save(string nameSuffix, string fileExtension, string contents, Encoding encoding = null);

        void Save(string nameSuffix, string fileExtension, Func<Stream> contentFunc);

        /// <summary>
        /// Returns null when the side file does not exist.
        /// </summary>
        string Load(string nameSuffix, string fileExtension, Encoding encoding = null);

        /// <summary>
        /// Copies the side file into stream; false when it does not exist.
        /// </summary>
        bool Load(string nameSuffix, string fileExtension, Stream stream);
    }
}
