using System.IO;

namespace DirectoryChangeTracker.Utils
{
    public static class LongPath
    {
        /// <summary>
        /// Deletes every file and subfolder of the directory, and the directory itself when
        /// <paramref name="deleteRoot"/> is true.
        /// </summary>
        public static void EmptyDirectoryRecursive(string path, bool deleteRoot)
        {
            foreach (var file in Directory.EnumerateFiles(path))
            {
                DeleteFile(file);
            }

            foreach (var directory in Directory.EnumerateDirectories(path))
            {
                EmptyDirectoryRecursive(directory, true);
            }

            if (deleteRoot)
            {
                Directory.Delete(path);
            }
        }

        public static void DeleteFile(string path)
        {
            File.SetAttributes(path, FileAttributes.Normal);
            File.Delete(path);
        }
    }
}
