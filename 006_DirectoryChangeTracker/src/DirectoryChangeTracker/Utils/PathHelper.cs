using System.IO;

namespace DirectoryChangeTracker.Utils
{
    /// <summary>
    /// Path helpers of the change managers. A relative path keeps its leading separator, so
    /// "C:\p" and "C:\p\a\b.cs" give "\a\b.cs".
    /// </summary>
    public static class PathHelper
    {
        public static void CreateDirectory(this string path)
        {
            Directory.CreateDirectory(path);
        }

        public static string EvaluateRelativePath(this string basePath, string path)
        {
            return path.Substring(basePath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar).Length);
        }

        public static string EvaluateAbsolutePath(this string basePath, string relativePath)
        {
            return Path.Combine(basePath, relativePath.TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
        }

        /// <summary>
        /// Deletes the file when it exists.
        /// </summary>
        public static void SafetyDeleteFile(string path)
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }
    }
}
