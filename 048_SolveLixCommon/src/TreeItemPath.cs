using System;

namespace SolveLix.Common
{
    /// <summary>
    /// Path of an item in the project tree, '/'-separated. Two paths are equal when their text is.
    /// </summary>
    public sealed class TreeItemPath : IEquatable<TreeItemPath>
    {
        public TreeItemPath(string path)
        {
            Path = path ?? string.Empty;
        }

        public string Path { get; }

        public bool Equals(TreeItemPath other) => other is not null && string.Equals(Path, other.Path, StringComparison.Ordinal);

        public override bool Equals(object obj) => Equals(obj as TreeItemPath);

        public override int GetHashCode() => StringComparer.Ordinal.GetHashCode(Path);

        public override string ToString() => Path;

        public static bool operator ==(TreeItemPath left, TreeItemPath right) => left is null ? right is null : left.Equals(right);

        public static bool operator !=(TreeItemPath left, TreeItemPath right) => !(left == right);
    }
}
