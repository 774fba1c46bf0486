using System;
using System.IO;
using DirectoryChangeTracker.FilePatchers;

namespace DirectoryChangeTracker.Extenions
{
    /// <summary>
    /// A patcher that supports the files with its <see cref="FileExtension"/>, case ignored.
    /// </summary>
    public abstract class ExtensionCheckFilePatcher : BaseFilePatcher
    {
        public abstract string FileExtension { get; }

        public override bool Supported(string file)
        {
            return string.Equals(Path.GetExtension(file), FileExtension, StringComparison.OrdinalIgnoreCase);
        }
    }
}
