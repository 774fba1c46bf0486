/*
 * Prepares a remote template pack for one export. It fetches an archive from an http(s) URL or a
 * local file into a fresh temp directory, extracts it with path checks, resolves the template root
 * and optionally overlays local Framework NuGet packages. It then returns a session that sets the
 * template root environment variable. Acquire runs this work on a thread-pool task and blocks for
 * the result. If anything fails before the session exists, the temp directory is deleted and the
 * exception rethrown; after that, cleanup belongs to the session.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Threading;
using System.Threading.Tasks;
using SolveLix.Common.Logging;
using SolveLix.Common.Cryptography;
using System.Net.Http;
using SolveLix.CodeCruiser.Export.Data.Services;
using SolveLix.Common;

namespace SolveLix.CodeCruiser.Export.ExportModule.Local.Services
{
    /// <summary>
    /// Stateless, so concurrent Acquire calls each work in their own GUID-named directory.
    /// </summary>
    internal sealed class LocalExportTemplateProvisioner : ILocalExportTemplateProvisioner
    {
        public IDisposable Acquire(RemoteTemplatePackOptions options, ITrace trace, CancellationToken cancellationToken)
        {
            // An inactive configuration is rejected here rather than producing an empty session.
            if (!options.IsActive)
                throw new InvalidOperationException("Remote template pack is not configured.");

            // GetAwaiter().GetResult() rethrows the original exception rather than an
            // AggregateException. If the token is already cancelled, the task never starts and
            // GetResult throws a cancellation exception.
            return Task.Run(() => AcquireCore(options, trace, cancellationToken), cancellationToken).GetAwaiter().GetResult();
        }

        private static IDisposable AcquireCore(RemoteTemplatePackOptions options, ITrace trace, CancellationToken cancellationToken)
        {
            trace.WriteLine("Preparing export templates...");

            // Every call gets a new directory, so the archive and extracted files of one export
            // never mix with another's.
            var sessionRoot = CreateSessionDirectory();
            var archivePath = Path.Combine(sessionRoot, "pack.zip");

            try
            {
                DownloadArchive(options, archivePath, cancellationToken);

                // Round-trips the archive on disk through MachineBoundProtection, protecting it
                // and then unprotecting it. Extraction reads whatever Unprotect returned. The
                // whole file is held in memory at each step.
                if (options.UseMachineBoundStorage)
                {
                    var raw = File.ReadAllBytes(archivePath);
                    var protectedBytes = MachineBoundProtection.Protect(raw);
                    File.WriteAllBytes(archivePath, protectedBytes);

                    var unprotected = MachineBoundProtection.Unprotect(File.ReadAllBytes(archivePath));
                    File.WriteAllBytes(archivePath, unprotected);
                }

                var extractedRoot = Path.Combine(sessionRoot, "x");
                // The "x" subfolder keeps extracted files apart from pack.zip in the session root.
                Directory.CreateDirectory(extractedRoot);
                ExtractArchive(archivePath, extractedRoot);
                var templateRoot = ExportTemplateRootResolver.ResolveTemplateRootFromExtractedArchive(extractedRoot);
                // Overlay errors are caught inside and only traced, so they never abort
                // acquisition.
                OverlayLocalFrameworkPackagesIfNeeded(templateRoot, trace);
                // From here on the session owns sessionRoot, and DeleteAfterExport decides whether
                // dispose removes it.
                return new LocalExportTemplateSession(sessionRoot, templateRoot, options.DeleteAfterExport);
            }
            catch
            {
                // The bare catch also covers cancellation. The partial directory is removed, then
                // the exception propagates unchanged.
                TryDeleteDirectory(sessionRoot);
                throw;
            }
        }

        /// <summary>
        /// Reads a Framework version from one props file under the content root's
        /// Sources/.msbuild.cc folder and returns with no change when none is found. Otherwise it
        /// asks the locator to overlay a local feed for that version into the template's framework
        /// repo path, using the application base directory, and traces the feed it used.
        /// </summary>
        private static void OverlayLocalFrameworkPackagesIfNeeded(string templateRoot, ITrace trace)
        {
            try
            {
                var contentRoot = ExportTemplateRootResolver.ResolveTemplateContentPath(templateRoot);
                var candidateVersionFiles = new[]
                {
                    Path.Combine(contentRoot, "Sources", ".msbuild.cc", "cc.framework.version.props")
                };
                var requestedVersion = FrameworkNuGetFeedLocator.TryReadBusinessFrameworkVersion(candidateVersionFiles);
                if (string.IsNullOrWhiteSpace(requestedVersion))
                    return;

                string frameworkLocalFeed;
                if (FrameworkNuGetFeedLocator.TryOverlayLocalFeed(
                    FrameworkNuGetFeedLocator.GetFrameworkRepoPath(ExportTemplateRootResolver.ResolveTemplatePath(templateRoot)),
                    requestedVersion,
                    AppDomain.CurrentDomain.BaseDirectory,
                    out frameworkLocalFeed))
                {
                    trace.WriteLine("Updated TemplatePack Framework feed to version " + requestedVersion +
                                    " from '" + frameworkLocalFeed + "'.");
                }
            }
            catch (Exception ex)
            {
                // Any exception is downgraded to a warning that carries only its message.
                trace.WriteLine("Warning: could not overlay local Framework NuGet packages: " + ex.Message);
            }
        }

        private static string CreateSessionDirectory()
        {
            // The "N" format gives 32 hex digits without hyphens, for example <temp>/CC/3f2a…e9.
            // The full path is returned.
            var root = Path.Combine(Path.GetTempPath(), "CC", Guid.NewGuid().ToString("N"));
            var di = Directory.CreateDirectory(root);
            return di.FullName;
        }

        private static void DownloadArchive(RemoteTemplatePackOptions options, string destinationPath, CancellationToken cancellationToken)
        {
            // Trimming stops surrounding whitespace from breaking the scheme check or the file
            // lookup.
            var source = options.ArchiveUrl.Trim();

            if (IsRemoteUrl(source))
            {
                DownloadFromUrl(source, destinationPath, options.DownloadTimeoutSeconds, cancellationToken);
                return;
            }

            // Fallback: copy from local filesystem path
            if (!File.Exists(source))
                throw new FileNotFoundException("Template archive was not found at '" + source + "'.", source);

            // Copies a local archive into the session directory as pack.zip.
            File.Copy(source, destinationPath, overwrite: true);
        }

        private static bool IsRemoteUrl(string source)
        {
            return source.StartsWith("http://", StringComparison.OrdinalIgnoreCase) ||
                   source.StartsWith("https://", StringComparison.OrdinalIgnoreCase);
        }

        private static void DownloadFromUrl(string url, string destinationPath, int timeoutSeconds, CancellationToken cancellationToken)
        {
            // The timeout has a floor of 30 seconds: a configured 10 becomes 30, while the default
            // 300 stays 300. A new HttpClient is created and disposed for each download.
            using (var http = new HttpClient { Timeout = TimeSpan.FromSeconds(Math.Max(30, timeoutSeconds)) })
            using (var response = http.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false).GetAwaiter().GetResult())
            {
                // Headers-only completion lets the body stream straight to disk below instead of
                // being buffered. A non-success status throws with its numeric code and reason
                // phrase.
                if (!response.IsSuccessStatusCode)
                    throw new InvalidOperationException(
                        string.Format("Failed to download export templates. HTTP {0} {1}.",
                            (int)response.StatusCode, response.ReasonPhrase));

                // The stream copy below is not given the cancellation token.
                using (var body = response.Content.ReadAsStreamAsync().ConfigureAwait(false).GetAwaiter().GetResult())
                using (var output = new FileStream(destinationPath, FileMode.Create, FileAccess.Write, FileShare.None))
                    body.CopyTo(output);
            }
        }

        private static void ExtractArchive(string archivePath, string destinationPath)
        {
            // The trailing separator makes the prefix check exact. With root C:\t\x\, an entry
            // resolving to C:\t\xy\a is rejected instead of passing a plain prefix match.
            var destinationRoot = Path.GetFullPath(destinationPath).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;

            using (var archive = ZipFile.OpenRead(archivePath))
            {
                foreach (var entry in archive.Entries)
                {
                    if (!string.IsNullOrEmpty(entry.FullName))
                    {
                        // GetFullPath collapses ".." segments, so an entry such as "../a.txt"
                        // resolves outside the root and throws, which aborts the whole extraction.
                        var targetPath = Path.GetFullPath(Path.Combine(destinationPath, entry.FullName));
                        if (!targetPath.StartsWith(destinationRoot, StringComparison.OrdinalIgnoreCase))
                            throw new InvalidOperationException("Template archive contains an invalid entry path.");

                        // An empty Name means the entry path ends in a separator, which marks a
                        // directory entry. Only the folder is created.
                        if (string.IsNullOrEmpty(entry.Name))
                        {
                            CreateDirectoryForLongPath(targetPath);
                            continue;
                        }

                        // Parent folders are created for every file, because an archive need not
                        // contain directory entries.
                        CreateDirectoryForLongPath(Path.GetDirectoryName(targetPath));
                        ExtractEntryToLongPath(entry, targetPath);
                    }
                }
            }
        }

        /// <summary>
        /// Blank paths are ignored. Other paths go through LongPath.ToUnicodePath before the
        /// directory is created.
        /// </summary>
        private static void CreateDirectoryForLongPath(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
                return;

            Directory.CreateDirectory(LongPath.ToUnicodePath(path));
        }

        private static void ExtractEntryToLongPath(ZipArchiveEntry entry, string destinationFile)
        {
            // FileMode.Create overwrites the file, so a later duplicate entry replaces an earlier
            // one.
            LongPath.PrepareFileDestination(destinationFile);
            using (var input = entry.Open())
            using (var output = new FileStream(LongPath.ToUnicodePath(destinationFile), FileMode.Create, FileAccess.Write, FileShare.None))
                input.CopyTo(output);
        }

        /// <summary>
        /// Errors are swallowed so this cleanup never replaces the exception that triggered it.
        /// Contents are emptied through LongPath first, then the directory itself is deleted.
        /// </summary>
        private static void TryDeleteDirectory(string path)
        {
            try
            {
                if (!Directory.Exists(path))
                    return;

                LongPath.EmptyDirectoryRecursive(path, true);
                Directory.Delete(LongPath.ToUnicodePath(path), true);
            }
            catch
            {}
        }
    }
}
