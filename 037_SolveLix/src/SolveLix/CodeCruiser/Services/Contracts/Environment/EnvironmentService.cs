using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.Text.RegularExpressions;
using SolveLix.Common;

namespace SolveLix.CodeCruiser.Services.Contracts.Environment;

/// <summary>
/// Provides paths and runtime context for the current application.
/// </summary>
[DebuggerDisplay("Core {Version}, User {User}, ProfileName {Profile}")]
public sealed class EnvironmentService : IEnvironmentService
{
    /// <summary>
    /// Process-wide gate shared by every instance; set before the migration runs, so even a failed
    /// attempt is not retried until the next launch. Not synchronized, so two threads racing on
    /// first access may both migrate, which the no-overwrite copy tolerates.
    /// </summary>
    private static bool _legacySettingsMigrated;

    /// <summary>
    /// Matches only bare "major.minor" names such as "1.4"; "1.4.2" or "v1.4" are not treated as
    /// legacy roots.
    /// </summary>
    private static readonly Regex LegacyVersionFolderRegex =
        new(@"^\d+\.\d+$", RegexOptions.Compiled);

    /// <summary>
    /// Company and Product form the relative root under each special folder, e.g. "SolveLix\Code
    /// Cruiser".
    /// </summary>
    private const string Company = "SolveLix";
    private const string Product = "Code Cruiser";

    /// <summary>
    /// Gets the application version (falls back to 1.0).
    /// </summary>
    public Version Version =>
        Assembly.GetEntryAssembly()?.GetName().Version
        ?? Assembly.GetExecutingAssembly().GetName().Version
        ?? new Version(1, 0);

    /// <summary>
    /// Gets the current Windows user name.
    /// </summary>
    public string User => WindowsIdentity.GetCurrent().Name;

    /// <summary>
    /// Gets the machine name.
    /// </summary>
    public string Machine => System.Environment.MachineName;

    // ----------------------------------------------------------------------
    // Paths
    // ----------------------------------------------------------------------

    private string ApplicationDataPath => Path.Combine(Company, Product);

    /// <summary>
    /// Application "My Documents" folder.
    /// </summary>
    public string MyDocumentsPath =>
        Path.Combine(
            System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal),
            Product);

    /// <summary>
    /// User roaming data folder (ApplicationData).
    /// </summary>
    /// <remarks>
    /// One migration attempt per launch; after
    /// <see cref="MigrateLegacyVersionedSettingsOnce"/> the bucket exists
    /// (empty on a fresh install) and later calls skip the gate.
    /// </remarks>
    public string UserApplicationDataPath
    {
        get
        {
            // The path is built before migrating, but migration creates the same directory, so
            // callers receive a folder that exists (unless migration threw).
            var path = Path.Combine(
                System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData),
                ApplicationDataPath);
            // Runs on every get, but only the first call in the process does any work.
            MigrateLegacyVersionedSettingsOnce();
            return path;
        }
    }

    /// <summary>
    /// User local data folder (LocalApplicationData).
    /// </summary>
    /// <remarks>
    /// One migration attempt per launch; after
    /// <see cref="MigrateLegacyVersionedSettingsOnce"/> the bucket exists
    /// (empty on a fresh install) and later calls skip the gate.
    /// </remarks>
    public string UserLocalSettingsApplicationDataPath
    {
        get
        {
            // Same root as the roaming path, under LocalApplicationData instead of
            // ApplicationData.
            var path = Path.Combine(
                System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData),
                ApplicationDataPath);
            // Either getter triggers migration of both the roaming and the local trees, not only
            // its own.
            MigrateLegacyVersionedSettingsOnce();
            return path;
        }
    }

    /// <summary>
    /// Machine-wide data folder (CommonApplicationData).
    /// </summary>
    public string AllUsersApplicationDataPath =>
        Path.Combine(
            System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData),
            ApplicationDataPath);

    /// <summary>
    /// Application base path.
    /// </summary>
    public string ApplicationPath => AppDomain.CurrentDomain.BaseDirectory;

    /// <summary>
    /// Modules path (same as base path).
    /// </summary>
    public string ModulesPath => AppDomain.CurrentDomain.BaseDirectory;

    /// <summary>
    /// Export modules settings folder under user data.
    /// </summary>
    public string ModuleSettingsPath =>
        PathHelper.CreateDirectory(Path.Combine(UserApplicationDataPath, "ExportModules"));

    /// <summary>
    /// Full path to the per user <c>appsettings.json</c>.
    /// </summary>
    public string UserAppsettingsFilePath =>
        PathHelper.CreateDirectory(new FileInfo(Path.Combine(UserApplicationDataPath, "appsettings.json"))).FullName;

    /// <summary>
    /// Full path to the application log file under user data.
    /// </summary>
    public string LogFilePath =>
        PathHelper.CreateDirectory(new FileInfo(Path.Combine(UserApplicationDataPath, "Logs", "application.log"))).FullName;

    /// <summary>
    /// Tools folder under the application base path.
    /// </summary>
    public string ToolsDir => Path.Combine(ApplicationPath, "Tools");

    /// <summary>
    /// Not supported in this environment.
    /// </summary>
    public string SolutionBasePath => string.Empty;

    /// <summary>
    /// Not supported in this environment.
    /// </summary>
    public string Profile => string.Empty;

    /// <summary>
    /// Copies per-user settings stores written by v1.4.x and earlier (which
    /// used per-version roots such as <c>SolveLix\Code Cruiser\1.4</c>)
    /// into the version-independent roots.
    /// </summary>
    /// <remarks>
    /// Gates the legacy migration to one attempt per process, so the legacy
    /// roots are not re-enumerated on every UserApplicationDataPath/UserLocalSettingsApplicationDataPath
    /// getter call; the within-call checks still guard the copy.
    /// </remarks>
    private static void MigrateLegacyVersionedSettingsOnce()
    {
        // Check-then-set without a lock; see the field comment.
        if (_legacySettingsMigrated) return;
        // Set before the try so an exception still counts as the one attempt.
        _legacySettingsMigrated = true;
        try
        {
            // SignInMetadata.settings lives in the per-user local-app-data tree.
            MigrateLegacyRoot(System.Environment.SpecialFolder.LocalApplicationData, "SignInMetadata.settings");
            // SettingsMetadata.settings lives in the per-user roaming tree.
            MigrateLegacyRoot(System.Environment.SpecialFolder.ApplicationData, "SettingsMetadata.settings");
        }
        catch
        {
            // A failed legacy migration must never block application startup.
        }
    }

    /// <summary>
    /// Handles one special-folder tree; primarySettingsFile both marks a legacy folder as usable
    /// and signals that migration has already happened.
    /// </summary>
    private static void MigrateLegacyRoot(System.Environment.SpecialFolder folder, string primarySettingsFile)
    {
        var productRoot = Path.Combine(System.Environment.GetFolderPath(folder), Company, Product);
        // Creating the root up front also makes the later Directory.Exists check in
        // FindNewestLegacyVersionFolder always true.
        Directory.CreateDirectory(productRoot);

        // Migrate once: if the unified root already has the settings database,
        // there is nothing to do.
        if (File.Exists(Path.Combine(productRoot, primarySettingsFile))) return;

        // Only folders that contain the primary file qualify, so a newer but incomplete version
        // folder loses to an older complete one.
        var legacySource = FindNewestLegacyVersionFolder(productRoot, primarySettingsFile);
        if (legacySource is null) return;

        // Copy (never move) so the legacy folder stays untouched. No-overwrite,
        // so a partial migration interrupted halfway is safe to retry.
        foreach (var file in Directory.EnumerateFiles(legacySource))
        {
            // Top-level files only; subfolders of the legacy version folder are not copied.
            var destination = Path.Combine(productRoot, Path.GetFileName(file));
            // Existing files are skipped, so anything already in the unified root wins over legacy
            // copies.
            if (!File.Exists(destination))
                File.Copy(file, destination, overwrite: false);
        }
    }

    /// <summary>
    /// Finds the highest-versioned legacy per-version subfolder (e.g. <c>1.4</c>)
    /// of <paramref name="productRoot"/> that holds <paramref name="requiredFile"/>.
    /// Folder names are parsed as version numbers (major.minor), which
    /// also sorts correctly ("1.10" is newer than "1.9").
    /// </summary>
    private static string? FindNewestLegacyVersionFolder(string productRoot, string requiredFile)
    {
        // Returns null rather than throwing when the root is missing.
        if (!Directory.Exists(productRoot)) return null;

        Version? best = null;
        string? bestPath = null;
        foreach (var dir in Directory.EnumerateDirectories(productRoot))
        {
            var name = Path.GetFileName(dir);
            // Ignores the non-version folders that live beside the legacy ones, such as "Logs" or
            // "ExportModules".
            if (string.IsNullOrEmpty(name) || !LegacyVersionFolderRegex.IsMatch(name)) continue;
            if (!File.Exists(Path.Combine(dir, requiredFile))) continue;

            // The regex already guarantees two numeric parts; TryParse still guards against digit
            // runs too large for int, and such a folder is skipped.
            var parts = name.Split('.');
            if (parts.Length == 2
                && int.TryParse(parts[0], out var major)
                && int.TryParse(parts[1], out var minor)
                && (best is null || new Version(major, minor) > best))
            {
                best = new Version(major, minor);
                bestPath = dir;
            }
        }

        // Null when no folder matches, which makes the caller skip migration.
        return bestPath;
    }
}
