using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using SolveLix.Services.Contracts.Windows;

namespace SolveLix.Common
{
    /// <summary>
    /// File and folder helpers. Only DeleteDirectory and CopyDirectory are extension methods:
    /// DirectoryChangeTracker.Utils declares CreateDirectory and EvaluateRelativePath as string
    /// extensions, and files import both namespaces.
    /// </summary>
    public static class PathHelper
    {
        /// <summary>
        /// Creates the folder when missing and returns its path.
        /// </summary>
        public static string CreateDirectory(string path)
        {
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// Creates the folder of the file when missing and returns the file.
        /// </summary>
        public static FileInfo CreateDirectory(FileInfo file)
        {
            file.Directory?.Create();
            return file;
        }

        /// <summary>
        /// Path of path relative to basePath, e.g. "C:\a" and "C:\a\b\c.cs" give "b\c.cs".
        /// </summary>
        public static string EvaluateRelativePath(string basePath, string path) => Path.GetRelativePath(basePath, path);

        /// <summary>
        /// True for a full path (with drive or share) whose characters are all allowed in paths.
        /// </summary>
        public static bool IsPathValid(this string path)
        {
            if (string.IsNullOrWhiteSpace(path) || path.IndexOfAny(Path.GetInvalidPathChars()) >= 0) return false;
            try
            {
                return Path.IsPathFullyQualified(path) && Path.GetFullPath(path) != null;
            }
            catch (Exception ex) when (ex is ArgumentException || ex is NotSupportedException || ex is PathTooLongException)
            {
                return false;
            }
        }

        /// <summary>
        /// Joins a group prefix (which ends with its separator) and a key; the group's reader cuts
        /// the prefix off again.
        /// </summary>
        public static string CombinePath(this string prefix, string key) => prefix + key;

        /// <summary>
        /// Current time as a folder-name-safe stamp, e.g. "20240131_235959_123".
        /// </summary>
        public static string GetTimeStamp() => DateTime.Now.ToString("yyyyMMdd_HHmmss_fff");

        /// <summary>
        /// Deletes the file if it exists; false when it still exists afterwards.
        /// </summary>
        public static bool SafetyDeleteFile(string path)
        {
            try
            {
                if (File.Exists(path)) LongPath.DeleteFile(path);
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
            return !File.Exists(path);
        }

        /// <summary>
        /// Replaces characters that are not allowed in file names with '_'.
        /// </summary>
        public static string NormalizeFileName(string name)
        {
            if (string.IsNullOrEmpty(name)) return name;
            var invalid = Path.GetInvalidFileNameChars().Concat(new[] { '<', '>', ':', '"', '/', '\\', '|', '?', '*' }).ToHashSet();
            return new string(name.Select(c => invalid.Contains(c) ? '_' : c).ToArray());
        }

        /// <summary>
        /// Opens the folder in the shell's file browser.
        /// </summary>
        public static void OpenFileFolder(string path)
        {
            Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
        }

        /// <summary>
        /// Runs a program, waits for it to exit and returns its exit code.
        /// </summary>
        public static int RunProcess(string fileName, string arguments)
        {
            using var process = Process.Start(new ProcessStartInfo(fileName, arguments) { UseShellExecute = false });
            process.WaitForExit();
            return process.ExitCode;
        }

        /// <summary>
        /// Copies the files of a folder into another.
        /// </summary>
        /// <param name="overwrite">Replace files that exist at the destination.</param>
        /// <param name="recursive">Copy subfolders too.</param>
        /// <param name="onlyNewer">Replace a destination file only when the source is newer.</param>
        /// <param name="filter">Copies only files whose full source path it accepts; null copies all.</param>
        /// <param name="createDestination">Create the destination folder when missing.</param>
        public static void CopyDirectory(this string sourcePath, string destinationPath, bool overwrite, bool recursive = true,
            bool onlyNewer = false, Func<string, bool> filter = null, bool createDestination = true)
        {
            var source = new DirectoryInfo(LongPath.ToUnicodePath(sourcePath));
            var destination = LongPath.ToUnicodePath(destinationPath);
            if (createDestination) Directory.CreateDirectory(destination);

            foreach (var file in source.EnumerateFiles())
            {
                if (filter != null && !filter(LongPath.FromUnicodePath(file.FullName))) continue;
                var target = Path.Combine(destination, file.Name);
                if (File.Exists(target))
                {
                    if (!overwrite || onlyNewer && File.GetLastWriteTimeUtc(target) >= file.LastWriteTimeUtc) continue;
                    File.SetAttributes(target, FileAttributes.Normal);
                }
                file.CopyTo(target, true);
            }

            if (!recursive) return;
            foreach (var directory in source.EnumerateDirectories())
                CopyDirectory(directory.FullName, Path.Combine(destination, directory.Name), overwrite, true, onlyNewer, filter, true);
        }

        /// <summary>
        /// Deletes the folder with everything in it, read-only files included. When it fails and a
        /// windows service is given, the user is asked whether to retry; otherwise the error is
        /// thrown. A missing folder is no error.
        /// </summary>
        public static void DeleteDirectory(this string path, IWindowsService windowsService = null)
        {
            while (true)
            {
                try
                {
                    var unicodePath = LongPath.ToUnicodePath(path);
                    if (!Directory.Exists(unicodePath)) return;
                    LongPath.EmptyDirectoryRecursive(unicodePath, true);
                    Directory.Delete(unicodePath, true);
                    return;
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    if (windowsService == null ||
                        !windowsService.ShowConfirm($"{ex.Message}{Environment.NewLine}{Environment.NewLine}Would you like to retry operation?", "Failed to delete folder"))
                        throw;
                }
            }
        }
    }
}
