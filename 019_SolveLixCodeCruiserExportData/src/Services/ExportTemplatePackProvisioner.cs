/*
 * Makes an export template available from a zip archive, which is downloaded over HTTP(S) or
 * copied from a local path, when no local template is found. Acquire creates a unique temp session
 * folder, fetches the archive into it, extracts it with a path check on each entry, and locates
 * the template root inside. It returns a session that points CC_TEMPLATE_ROOT at that root for the
 * whole process. Disposing the session restores the earlier value and, unless configured
 * otherwise, deletes the folder. Any failure before the session exists removes the temp folder and
 * rethrows.
 */
using System.Net.Http;
using SolveLix.Common;
using System.IO.Compression;

namespace SolveLix.CodeCruiser.Export.Data.Services;

public static class ExportTemplatePackProvisioner
{
    private const string EfAddMigrationRelativePath = @"Sources\.msbuild\shared\scripts\ef\add-migration.ps1";

    /// <summary>
    /// Acquires a remote template pack when configured and no local template scripts are available
    /// (e.g. MSBuild project-reference export runs without a side-by-side CodeCruiser source tree).
    /// </summary>
    public static IDisposable? TryAcquireForEfMigration(
        ExportTemplatePackOptions? options,
        CancellationToken cancellationToken = default)
    {
        // The local lookup consults CC_TEMPLATE_ROOT first. A call made while an earlier session
        // is alive therefore finds that pack's script, if it has one, and returns null instead of
        // downloading again.
        if (HasLocalEfMigrationScript())
        {
            return null;
        }

        // Null options, disabled options or a blank ArchiveUrl mean no pack is wanted, so the
        // caller gets null and has nothing to dispose.
        if (options?.IsActive != true)
        {
            return null;
        }

        return Acquire(options, cancellationToken);
    }

    public static IDisposable Acquire(
        ExportTemplatePackOptions options,
        CancellationToken cancellationToken = default)
    {
        var sessionRoot = CreateSessionDirectory();
        var archivePath = Path.Combine(sessionRoot, "pack.zip");

        // Download, extraction and layout detection can all throw. No session object exists yet to
        // clean up, so the catch deletes the half-built folder before rethrowing.
        try
        {
            DownloadArchive(options, archivePath, cancellationToken);

            var extractedPath = Path.Combine(sessionRoot, "x");
            Directory.CreateDirectory(extractedPath);
            ExtractArchive(archivePath, extractedPath);

            var templateRoot = ExportTemplateRootResolver.ResolveTemplateRootFromExtractedArchive(extractedPath);

            return new ExportTemplatePackSession(
                sessionRoot,
                templateRoot,
                options.DeleteAfterExport);
        }
        catch
        {
            TryDeleteDirectory(sessionRoot);
            throw;
        }
    }

    private static bool HasLocalEfMigrationScript()
    {
        var contentPath = ExportTemplateRootResolver.TryResolveDefaultTemplateContentPath(AppContext.BaseDirectory);
        return contentPath is not null && File.Exists(Path.Combine(contentPath, EfAddMigrationRelativePath));
    }

    private static string CreateSessionDirectory()
    {
        // Each acquisition gets its own GUID-named folder (32 hex digits, no dashes) under the
        // temp directory, so separate sessions do not share files.
        var root = Path.Combine(Path.GetTempPath(), "CC", "ExportTemplatePack", Guid.NewGuid().ToString("N"));
        return Directory.CreateDirectory(root).FullName;
    }

    private static void DownloadArchive(
        ExportTemplatePackOptions options,
        string destinationPath,
        CancellationToken cancellationToken)
    {
        var source = options.ArchiveUrl.Trim();

        if (IsRemoteUrl(source))
        {
            DownloadFromUrl(source, destinationPath, options.DownloadTimeoutSeconds, cancellationToken);
            return;
        }

        if (!File.Exists(source))
        {
            throw new FileNotFoundException(
                $"Template archive was not found at '{source}'.",
                source);
        }

        File.Copy(source, destinationPath, overwrite: true);
    }

    private static bool IsRemoteUrl(string source)
    {
        return source.StartsWith("http://", StringComparison.OrdinalIgnoreCase)
            || source.StartsWith("https://", StringComparison.OrdinalIgnoreCase);
    }

    private static void DownloadFromUrl(
        string url,
        string destinationPath,
        int timeoutSeconds,
        CancellationToken cancellationToken)
    {
        // The configured timeout is raised to at least 30 seconds: 10 becomes 30, while the
        // default 300 stays 300.
        using var client = new HttpClient
        {
            Timeout = TimeSpan.FromSeconds(Math.Max(30, timeoutSeconds))
        };

        // Completing on headers lets the body be streamed to disk instead of buffered. The async
        // calls are waited on synchronously because this API is synchronous.
        using var response = client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, cancellationToken)
            .ConfigureAwait(false)
            .GetAwaiter()
            .GetResult();

        // A non-2xx status ends the acquisition with the numeric code and reason phrase in the
        // message.
        if (!response.IsSuccessStatusCode)
        {
            throw new InvalidOperationException(
                $"Failed to download export templates. HTTP {(int)response.StatusCode} {response.ReasonPhrase}.");
        }

        using var source = response.Content.ReadAsStreamAsync()
            .ConfigureAwait(false)
            .GetAwaiter()
            .GetResult();

        using var destination = new FileStream(
            destinationPath,
            FileMode.Create,
            FileAccess.Write,
            FileShare.None);

        source.CopyTo(destination);
    }

    private static void ExtractArchive(string archivePath, string destinationPath)
    {
        using var archive = ZipFile.OpenRead(archivePath);
        foreach (var entry in archive.Entries)
        {
            if (string.IsNullOrEmpty(entry.FullName))
            {
                continue;
            }

            // Each entry's target is resolved to a full path and must begin with the extraction
            // folder. An entry such as '../x' resolves outside it and aborts extraction.
            var destinationFile = Path.GetFullPath(Path.Combine(destinationPath, entry.FullName));
            if (!destinationFile.StartsWith(destinationPath, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException("Template archive contains an invalid entry path.");
            }

            // An empty Name with a non-empty FullName marks a directory entry, so only the folder
            // is created.
            if (string.IsNullOrEmpty(entry.Name))
            {
                CreateDirectoryForLongPath(destinationFile);
                continue;
            }

            // Parent folders are created first because an archive need not contain directory
            // entries before the files inside them.
            CreateDirectoryForLongPath(Path.GetDirectoryName(destinationFile));
            ExtractEntryToLongPath(entry, destinationFile);
        }
    }

    private static void CreateDirectoryForLongPath(string? path)
    {
        // Path.GetDirectoryName can return null, so a null or blank path is ignored.
        if (string.IsNullOrWhiteSpace(path))
        {
            return;
        }

        Directory.CreateDirectory(LongPath.ToUnicodePath(path));
    }

    private static void ExtractEntryToLongPath(ZipArchiveEntry entry, string destinationFile)
    {
        LongPath.PrepareFileDestination(destinationFile);

        using var source = entry.Open();
        using var destination = new FileStream(
            LongPath.ToUnicodePath(destinationFile),
            FileMode.Create,
            FileAccess.Write,
            FileShare.None);

        source.CopyTo(destination);
    }

    private static void TryDeleteDirectory(string path)
    {
        // This runs both when Acquire fails and when a session is disposed. A missing folder is a
        // no-op.
        try
        {
            if (!Directory.Exists(path))
            {
                return;
            }

            LongPath.EmptyDirectoryRecursive(path, true);
            Directory.Delete(LongPath.ToUnicodePath(path), recursive: true);
        }
        catch
        {
            // Best-effort cleanup; do not mask the original failure.
        }
    }

    /// <summary>
    /// Creating this object captures and replaces CC_TEMPLATE_ROOT, and disposing it puts the
    /// captured value back. The variable is process-wide, so overlapping sessions restore it
    /// correctly only when disposed in reverse order of creation.
    /// </summary>
    private sealed class ExportTemplatePackSession : IDisposable
    {
        private readonly string _sessionRoot;
        private readonly bool _deleteAfterExport;
        /// <summary>
        /// This is null when the variable was unset, and restoring null removes the variable again.
        /// </summary>
        private readonly string? _previousTemplateRoot;
        private bool _disposed;

        public ExportTemplatePackSession(string sessionRoot, string templateRoot, bool deleteAfterExport)
        {
            _sessionRoot = sessionRoot;
            _deleteAfterExport = deleteAfterExport;
            _previousTemplateRoot = Environment.GetEnvironmentVariable(ExportTemplateRootResolver.TemplateRootEnvironmentVariable);

            Environment.SetEnvironmentVariable(
                ExportTemplateRootResolver.TemplateRootEnvironmentVariable,
                templateRoot);
        }

        public void Dispose()
        {
            // A repeated Dispose does nothing, so it cannot overwrite a value set by a later
            // session.
            if (_disposed)
            {
                return;
            }

            _disposed = true;
            Environment.SetEnvironmentVariable(
                ExportTemplateRootResolver.TemplateRootEnvironmentVariable,
                _previousTemplateRoot);

            // With DeleteAfterExport false, the extracted pack stays in the temp folder after the
            // variable is restored.
            if (!_deleteAfterExport)
            {
                return;
            }

            TryDeleteDirectory(_sessionRoot);
        }
    }
}
