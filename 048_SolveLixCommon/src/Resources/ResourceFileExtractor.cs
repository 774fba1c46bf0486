using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace SolveLix.Common.Resources
{
    /// <summary>
    /// Reads files embedded in an assembly. A file is found by the end of its manifest name, prefix
    /// plus file name, e.g. prefix ".Queries." and "Tables.sql" match
    /// "SolveLix.Database.MySQL.Queries.Tables.sql".
    /// </summary>
    public sealed class ResourceFileExtractor
    {
        private readonly Assembly _assembly;
        private readonly string _prefix;

        public ResourceFileExtractor(Assembly assembly, string prefix)
        {
            _assembly = assembly ?? throw new ArgumentNullException(nameof(assembly));
            _prefix = prefix ?? string.Empty;
        }

        /// <summary>
        /// Reads from the assembly of the code that calls this constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ResourceFileExtractor(string prefix) : this(Assembly.GetCallingAssembly(), prefix)
        {
        }

        /// <summary>
        /// Returns the whole file as text; a missing file throws <see cref="FileNotFoundException"/>.
        /// </summary>
        public string ReadFileFromRes(string fileName)
        {
            using var reader = new StreamReader(ReadFileFromResToStream(fileName, false));
            return reader.ReadToEnd();
        }

        /// <summary>
        /// Reads the file as a format string and fills it with args.
        /// </summary>
        public string ReadFileFromResFormat(string fileName, params object[] args)
        {
            return string.Format(ReadFileFromRes(fileName), args);
        }

        /// <summary>
        /// Opens the file; the caller owns the stream. With copyToMemory the content is copied into
        /// a memory stream positioned at its start.
        /// </summary>
        public Stream ReadFileFromResToStream(string fileName, bool copyToMemory)
        {
            var suffix = _prefix + fileName;
            var name = _assembly.GetManifestResourceNames()
                .Where(n => n.EndsWith(suffix, StringComparison.OrdinalIgnoreCase))
                .OrderBy(n => n.Length)
                .FirstOrDefault();
            var stream = name == null ? null : _assembly.GetManifestResourceStream(name);
            if (stream == null)
                throw new FileNotFoundException($"Resource '{suffix}' not found in '{_assembly.GetName().Name}'.", fileName);
            if (!copyToMemory) return stream;

            var memory = new MemoryStream();
            using (stream) stream.CopyTo(memory);
            memory.Position = 0;
            return memory;
        }
    }
}
