using System;
using System.IO;

namespace SolveLix.Common
{
    /// <summary>
    /// File system calls for paths longer than MAX_PATH: on Windows a full path gets the "\\?\"
    /// prefix ("\\?\UNC\" for network shares); elsewhere paths are left as they are.
    /// </summary>
    public static class LongPath
    {
        private const string Prefix = @"\\?\";
        private const string UncPrefix = @"\\?\UNC\";

        public static string ToUnicodePath(string path)
        {
            if (string.IsNullOrEmpty(path) || !OperatingSystem.IsWindows() || path.StartsWith(Prefix, StringComparison.Ordinal))
                return path;
            var fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(@"\\", StringComparison.Ordinal)
                ? UncPrefix + fullPath.Substring(2)
                : Prefix + fullPath;
        }

        /// <summary>
        /// Removes the prefix added by <see cref="ToUnicodePath"/>; other paths are returned as
        /// they are.
        /// </summary>
        public static string FromUnicodePath(string path)
        {
            if (string.IsNullOrEmpty(path)) return path;
            if (path.StartsWith(UncPrefix, StringComparison.Ordinal)) return @"\\" + path.Substring(UncPrefix.Length);
            if (path.StartsWith(Prefix, StringComparison.Ordinal)) return path.Substring(Prefix.Length);
            return path;
        }

        /// <summary>
        /// Makes sure the file's folder exists and that an existing file can be overwritten.
        /// </summary>
        public static void PrepareFileDestination(string filePath)
        {
            var unicodePath = ToUnicodePath(filePath);
            var directory = Path.GetDirectoryName(unicodePath);
            if (!string.IsNullOrEmpty(directory)) Directory.CreateDirectory(directory);
            if (File.Exists(unicodePath)) File.SetAttributes(unicodePath, FileAttributes.Normal);
        }

        /// <summary>
        /// Deletes every file in the folder, read-only ones included; subfolders are emptied the
        /// same way and, when deleteSubdirectories is true, removed. The folder itself stays.
        /// </summary>
        public static void EmptyDirectoryRecursive(string path, bool deleteSubdirectories)
        {
            var unicodePath = ToUnicodePath(path);
            foreach (var file in Directory.EnumerateFiles(unicodePath))
                DeleteFile(file);
            foreach (var directory in Directory.EnumerateDirectories(unicodePath))
            {
                EmptyDirectoryRecursive(directory, deleteSubdirectories);
                if (deleteSubdirectories) Directory.Delete(directory);
            }
        }

        /// <summary>
        /// Deletes the file even when it is read-only.
        /// </summary>
        public static void DeleteFile(string path)
        {
            var unicodePath = ToUnicodePath(path);
            File.SetAttributes(unicodePath, FileAttributes.Normal);
            File.Delete(unicodePath);
        }
    }
}
