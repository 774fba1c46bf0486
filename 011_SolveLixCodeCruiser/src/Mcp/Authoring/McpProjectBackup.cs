/*
 * Copies a project's ".project" authoring folder into a timestamped session folder under
 * LocalApplicationData\CodeCruiser\McpBackups\{name}-{hash}, restores it later, and deletes
 * old-style backup folders that sit beside the project. CreateSessionBackup returns the session
 * folder, or null when there is nothing to copy. Restore accepts both the nested layout written
 * here and an older flat one. TryDelete swallows any failure, and pruning goes through it.
 */
using System;
using System.IO;

namespace SolveLix.CodeCruiser.Mcp.Authoring;

internal static class McpProjectBackup
{
    private const string BackupRootFolderName = "McpBackups";
    private const string AuthoringFolderName = ".project";

    public static string CreateSessionBackup(string projectPath)
    {
        // Null means no backup was made, both for a missing project folder and, below, for a
        // project without a .project folder.
        if (string.IsNullOrWhiteSpace(projectPath) || !Directory.Exists(projectPath))
        {
            return null;
        }

        var sourceProjectPath = Path.GetFullPath(projectPath);
        var sourceAuthoringPath = GetAuthoringDirectory(sourceProjectPath);
        if (!Directory.Exists(sourceAuthoringPath))
        {
            return null;
        }

        // Old sibling backup folders are removed every time a new backup is made.
        PruneLegacyBackupsNextToProject(sourceProjectPath);

        var backupPath = GetAppDataBackupDirectory(sourceProjectPath);
        Directory.CreateDirectory(backupPath);

        // The copy is nested one level inside the session folder, which is the layout
        // ResolveAuthoringBackupDirectory looks for first.
        var sessionData = Path.Combine(backupPath, AuthoringFolderName);
        SolveLix.Common.PathHelper.CopyDirectory(
            sourceAuthoringPath,
            sessionData,
            true,
            true);

        // The session folder is returned, not the nested copy, so TryDelete removes the whole
        // session and Restore finds the nested folder itself.
        return backupPath;
    }

    public static void TryDelete(string backupPath)
    {
        if (string.IsNullOrWhiteSpace(backupPath) || !Directory.Exists(backupPath))
        {
            return;
        }

        try
        {
            // Recursive delete; any exception is ignored, so the folder may remain.
            Directory.Delete(backupPath, true);
        }
        catch
        {
            // Best-effort cleanup only.
        }
    }

    /// <summary>
    /// Gives the project's .project folder back as the backup holds it: files added since are
    /// removed with the folder before the backup is copied in. Does nothing when the backup or
    /// its authoring content is missing.
    /// </summary>
    public static void Restore(string backupPath, string projectPath)
    {
        if (!Directory.Exists(backupPath))
        {
            return;
        }

        var authoringBackup = ResolveAuthoringBackupDirectory(backupPath);
        if (string.IsNullOrWhiteSpace(authoringBackup) || !Directory.Exists(authoringBackup))
        {
            return;
        }

        var authoringPath = GetAuthoringDirectory(projectPath);
        if (Directory.Exists(authoringPath))
        {
            Directory.Delete(authoringPath, true);
        }

        // Creates the project folder if it is missing before copying.
        Directory.CreateDirectory(Path.GetDirectoryName(authoringPath));
        SolveLix.Common.PathHelper.CopyDirectory(
            authoringBackup,
            authoringPath,
            true,
            true);
    }

    public static void PruneLegacyBackupsNextToProject(string projectPath)
    {
        if (string.IsNullOrWhiteSpace(projectPath))
        {
            return;
        }

        // Trailing separators are trimmed so the parent and the name are correct: "C:\Work\App\"
        // becomes "C:\Work\App", with parent "C:\Work" and prefix "App.mcp-backup-".
        var normalized = Path.GetFullPath(projectPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        var parent = Path.GetDirectoryName(normalized);
        if (string.IsNullOrWhiteSpace(parent) || !Directory.Exists(parent))
        {
            return;
        }

        var legacyPrefix = Path.GetFileName(normalized) + ".mcp-backup-";
        foreach (var directory in Directory.GetDirectories(parent))
        {
            // Matching ignores case, so "app.mcp-backup-1" is deleted but "AppX.mcp-backup-1" is
            // not.
            if (!Path.GetFileName(directory).StartsWith(legacyPrefix, StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            TryDelete(directory);
        }
    }

    private static string GetAuthoringDirectory(string projectPath) =>
        Path.Combine(projectPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar), AuthoringFolderName);

    /// <summary>
    /// New session backups store <c>{session}\.project\…</c>. Legacy layout stored authoring files
    /// directly under <c>{session}\dataObjects</c> / <c>{session}\module.yml</c>.
    /// </summary>
    private static string ResolveAuthoringBackupDirectory(string backupPath)
    {
        // Nested layout is checked first; the flat layout is recognised by a dataObjects folder or
        // a module.yml file; null when neither is present, and Restore then does nothing.
        var nested = Path.Combine(backupPath, AuthoringFolderName);
        if (Directory.Exists(nested))
        {
            return nested;
        }

        if (Directory.Exists(Path.Combine(backupPath, "dataObjects")) ||
            File.Exists(Path.Combine(backupPath, "module.yml")))
        {
            return backupPath;
        }

        return null;
    }

    private static string GetAppDataBackupDirectory(string projectPath)
    {
        var normalized = projectPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        // The hash separates projects with the same folder name, such as "C:\A\App" and "D:\App",
        // which both get the name "App" but different hashes.
        var hash = ComputeShortHash(normalized);
        var safeProjectName = SanitizePathSegment(Path.GetFileName(normalized));

        // The last segment is the UTC time to the millisecond, such as "20240105-142233-017" in
        // format terms, so each backup gets its own folder.
        return Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            "CodeCruiser",
            BackupRootFolderName,
            $"{safeProjectName}-{hash}",
            DateTime.UtcNow.ToString("yyyyMMdd-HHmmss-fff"));
    }

    private static string SanitizePathSegment(string name)
    {
        if (string.IsNullOrWhiteSpace(name))
        {
            // A path with no last segment falls back to the name "project".
            return "project";
        }

        var invalid = Path.GetInvalidFileNameChars();
        var chars = name.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
        {
            // Each invalid character is replaced by '_' one for one, so the length is kept.
            if (Array.IndexOf(invalid, chars[i]) >= 0)
            {
                chars[i] = '_';
            }
        }

        return new string(chars);
    }

    private static string ComputeShortHash(string normalized)
    {
        using var sha = System.Security.Cryptography.SHA256.Create();
        // The path is lowercased before hashing, so paths differing only in case share one backup
        // folder.
        var bytes = System.Text.Encoding.UTF8.GetBytes(normalized.ToLowerInvariant());
        var hash = sha.ComputeHash(bytes);
        var hex = BitConverter.ToString(hash).Replace("-", string.Empty);
        // SHA-256 gives 64 hex characters; only the first 16 are kept.
        return hex.Length <= 16 ? hex : hex.Substring(0, 16);
    }
}
