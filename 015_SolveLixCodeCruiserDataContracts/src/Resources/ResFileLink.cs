using System;
using System.IO;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Serialization.Resources;

namespace SolveLix.CodeCruiser.Data.Contracts.Resources
{
    /// <summary>
    /// Link to a resource file of the solution, by its file path inside the project; equal links
    /// name the same file.
    /// </summary>
    [Serializable, JsonConverter(typeof(ResFileLinkConverter))]
    public sealed class ResFileLink : IEquatable<ResFileLink>
    {
        public static readonly ResFileLink Default = new ResFileLink(null);

        public ResFileLink(string file)
        {
            File = file;
        }

        public string File { get; }

        /// <summary>
        /// File name without folder and extension.
        /// </summary>
        public string GetFileName() => Path.GetFileNameWithoutExtension(File);

        public string GetFileExtension() => Path.GetExtension(File);

        public bool Equals(ResFileLink other) => other is not null && string.Equals(File, other.File, StringComparison.OrdinalIgnoreCase);

        public override bool Equals(object obj) => Equals(obj as ResFileLink);

        public override int GetHashCode() => File == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(File);

        public static bool operator ==(ResFileLink left, ResFileLink right) => left is null ? right is null : left.Equals(right);

        public static bool operator !=(ResFileLink left, ResFileLink right) => !(left == right);

        public override string ToString() => File;
    }
}
