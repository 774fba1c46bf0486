/*
 * Fills in missing central package versions for an exported source tree: it finds the
 * Directory.Packages.props under the Sources folder and collects every concrete PackageReference
 * from the project, .props and .targets files. It then writes a PackageVersion entry for each
 * referenced package that has none, and saves the file only if something was added. Versions come,
 * in order of precedence, from the project-like files, then from the .cc-patch files under the
 * custom code roots, then from a built-in legacy map. Entries already in the file are never
 * changed; differing discoveries are only reported as conflicts. A second built-in map can replace
 * a chosen version when no local feed holds it, and every outcome is collected in the returned
 * report and written to the trace.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Xml.Linq;
using SolveLix.Common.Logging;

namespace SolveLix.CodeCruiser.Export.Services.Export;

public static class CentralPackageVersionReconciler
{
    /// <summary>
    /// Collection runs in a fixed order, and the candidate dictionaries keep the first version
    /// registered for each package: all .csproj files first, then a property pass over every
    /// .props/.targets file, then a package-version and reference pass over those same files, then
    /// the patch files. The returned report is never null. When the Sources folder is missing it
    /// comes back empty, while a missing or unreadable props file adds a bracketed marker to
    /// UnresolvedPackages instead of a package ID.
    /// </summary>
    public static CentralPackageVersionReconciliationReport Reconcile(ITrace trace, string exportRootPath, IReadOnlyList<string> customCodeRoots)
    {
        var report = new CentralPackageVersionReconciliationReport();
        var sourcesPath = GetSourcesPath(exportRootPath);
        if (sourcesPath == null)
        {
            trace.WriteLine($"CPM reconcile skipped: can't find Sources folder under '{exportRootPath}'.");
            return report;
        }

        var directoryPackagesPath = ResolveDirectoryPackagesPropsPath(sourcesPath);
        if (directoryPackagesPath == null)
        {
            trace.WriteLine($"ERROR: CPM reconcile failed: can't find 'Directory.Packages.props' under '{sourcesPath}'.");
            report.UnresolvedPackages.Add("<missing Directory.Packages.props>");
            return report;
        }

        XDocument document;
        XElement root;
        try
        {
            document = XDocument.Load(directoryPackagesPath, LoadOptions.PreserveWhitespace);
            root = document.Root!;
        }
        catch (Exception ex)
        {
            trace.WriteLine($"ERROR: CPM reconcile failed: can't read '{directoryPackagesPath}': {ex.Message}");
            report.UnresolvedPackages.Add("<failed to read Directory.Packages.props>");
            return report;
        }

        if (root == null)
        {
            trace.WriteLine($"ERROR: CPM reconcile failed: '{directoryPackagesPath}' has no root element.");
            report.UnresolvedPackages.Add("<invalid Directory.Packages.props>");
            return report;
        }

        // New elements are created in the file's default namespace, so they match the existing
        // ItemGroup and PackageVersion names. Without it, the lookup at 136 would fail on a
        // namespaced file.
        var ns = root.GetDefaultNamespace();
        var existingPackageVersions = ReadExistingPackageVersions(root);
        // discoveredFromCsproj also takes versions found in .props/.targets files. Every
        // dictionary here ignores case, so a package referenced as "foo" and "Foo" counts as one
        // package.
        var discoveredFromCsproj = new Dictionary<string, VersionCandidate>(StringComparer.OrdinalIgnoreCase);
        var discoveredFromPatch = new Dictionary<string, VersionCandidate>(StringComparer.OrdinalIgnoreCase);
        var referencedPackages = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var knownProjectProperties = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        // The case-insensitive path sort fixes the scan order, and the scan order decides which
        // version wins when two projects name different versions of one package.
        var csprojFiles = Directory.EnumerateFiles(sourcesPath, "*.csproj", SearchOption.AllDirectories)
            .Where(path => !ContainsFolder(path, "obj") && !ContainsFolder(path, "bin"))
            .OrderBy(path => path, StringComparer.OrdinalIgnoreCase)
            .ToArray();
        report.CsprojScanned = csprojFiles.Length;

        foreach (var csproj in csprojFiles)
        {
            ReadProjectLikePackageReferences(csproj, referencedPackages, discoveredFromCsproj, report);
        }

        // The Directory.Packages.props file lies under sourcesPath, so it is included here too.
        // Its own PackageVersion entries can therefore become candidates, but only when no .csproj
        // already registered that package.
        var projectProps = Directory.EnumerateFiles(sourcesPath, "*.props", SearchOption.AllDirectories)
            .Concat(Directory.EnumerateFiles(sourcesPath, "*.targets", SearchOption.AllDirectories))
            .Where(path => !ContainsFolder(path, "obj") && !ContainsFolder(path, "bin"))
            .OrderBy(path => path, StringComparer.OrdinalIgnoreCase)
            .ToArray();

        // Properties from every file are gathered before any version is read. A $(...) version in
        // one file can then use a property defined in a file that sorts later. When the same
        // property name appears in more than one file, the later file in path order wins.
        foreach (var propsFile in projectProps)
        {
            ReadProjectLikeProperties(propsFile, knownProjectProperties);
        }

        // ReadProjectLikePackageVersions runs before ReadProjectLikePackageReferences for each
        // file. A PackageVersion entry is therefore registered ahead of an inline Version on a
        // PackageReference in the same file.
        foreach (var propsFile in projectProps)
        {
            ReadProjectLikePackageVersions(propsFile, discoveredFromCsproj, knownProjectProperties);
            ReadProjectLikePackageReferences(propsFile, referencedPackages, discoveredFromCsproj, report);
        }

        // A null list skips the patch sources. Blank or nonexistent paths are dropped and
        // duplicates ignoring case are removed, and earlier roots win when two of them name
        // different versions.
        if (customCodeRoots != null)
        {
            foreach (var customCodeRoot in customCodeRoots.Where(path => !string.IsNullOrWhiteSpace(path) && Directory.Exists(path)).Distinct(StringComparer.OrdinalIgnoreCase))
            {
                ReadPatchPackageVersions(customCodeRoot, discoveredFromPatch);
                ReadPackagesConfigPatchVersions(customCodeRoot, discoveredFromPatch);
            }
        }

        report.ExistingPackageVersions = existingPackageVersions.Count;
        report.PackageReferencesFound = report.PackageReferencesFound;
        // This counts referenced packages with no entry in Directory.Packages.props before
        // anything is added. It can exceed AddedPackageVersions.Count by the number of unresolved
        // packages.
        report.MissingPackageVersions = referencedPackages.Count(package => !existingPackageVersions.ContainsKey(package));

        foreach (var package in referencedPackages.OrderBy(x => x, StringComparer.OrdinalIgnoreCase))
        {
            // An existing entry always stays as it is. The project-side and patch-side candidates
            // are compared separately, so one package can produce up to two conflicts, and a
            // comparison of "1.0" with "1.0.0" counts as a conflict.
            if (existingPackageVersions.TryGetValue(package, out var existingVersion))
            {
                if (discoveredFromCsproj.TryGetValue(package, out var csprojCandidate) && !VersionsEqual(existingVersion, csprojCandidate.Version))
                {
                    report.Conflicts.Add(new PackageVersionConflict(package, existingVersion, csprojCandidate.Version, csprojCandidate.Source));
                }
                if (discoveredFromPatch.TryGetValue(package, out var patchCandidate) && !VersionsEqual(existingVersion, patchCandidate.Version))
                {
                    report.Conflicts.Add(new PackageVersionConflict(package, existingVersion, patchCandidate.Version, patchCandidate.Source));
                }
                continue;
            }

            // Fallback is tried only for packages with no existing entry. The report keeps the
            // source of the resolved version even when a fallback replaces the version itself.
            if (TryResolveVersion(package, discoveredFromCsproj, discoveredFromPatch, out var resolvedVersion, out var resolvedSource, out var requestedVersion))
            {
                var selectedVersion = resolvedVersion;
                if (TryApplyLegacyVersionFallback(package, requestedVersion, resolvedVersion, resolvedSource, sourcesPath, out var fallbackVersion, out var fallbackReason))
                {
                    report.FallbackDowngrades.Add(new PackageVersionFallback(package, requestedVersion, fallbackVersion, fallbackReason));
                    selectedVersion = fallbackVersion;
                }

                existingPackageVersions[package] = selectedVersion;
                report.AddedPackageVersions.Add(new AddedPackageVersion(package, selectedVersion, resolvedSource));
            }
            else
            {
                report.UnresolvedPackages.Add(package);
            }
        }

        if (report.AddedPackageVersions.Count > 0)
        {
            // Only direct ItemGroup children of the root are searched, and the first one already
            // holding a PackageVersion receives the new entries. If no such group exists, a new
            // ItemGroup is appended at the end of the root.
            var versionGroup = root
                .Elements(ns + "ItemGroup")
                .FirstOrDefault(group => group.Elements(ns + "PackageVersion").Any());
            if (versionGroup == null)
            {
                versionGroup = new XElement(ns + "ItemGroup");
                root.Add(versionGroup);
            }

            // The additions are sorted by package ID, so they land in the file in alphabetical
            // order whatever order they were resolved in.
            foreach (var added in report.AddedPackageVersions.OrderBy(x => x.PackageId, StringComparer.OrdinalIgnoreCase))
            {
                var element = new XElement(ns + "PackageVersion");
                element.SetAttributeValue("Include", added.PackageId);
                element.SetAttributeValue("Version", added.Version);
                versionGroup.Add(element);
            }

            // The save overwrites the props file in place, and only when at least one version was
            // added. A run that only finds conflicts or unresolved packages leaves the file
            // untouched.
            document.Save(directoryPackagesPath);
        }

        trace.WriteLine($"CPM reconcile: csprojScanned={report.CsprojScanned}, packageReferences={report.PackageReferencesFound}, missingPackageVersions={report.MissingPackageVersions}, added={report.AddedPackageVersions.Count}, conflicts={report.Conflicts.Count}, unresolved={report.UnresolvedPackages.Count}");
        foreach (var added in report.AddedPackageVersions)
        {
            trace.WriteLine($"CPM reconcile add: {added.PackageId}={added.Version} (source: {added.Source})");
        }
        foreach (var conflict in report.Conflicts)
        {
            trace.WriteLine($"WARNING: CPM version conflict for '{conflict.PackageId}': existing='{conflict.ExistingVersion}', discovered='{conflict.DiscoveredVersion}' (source: {conflict.Source}); keeping existing.");
        }
        foreach (var unresolved in report.UnresolvedPackages)
        {
            trace.WriteLine($"ERROR: CPM unresolved package '{unresolved}': no version in PackageReference, .csproj.cc-patch, existing Directory.Packages.props, or legacy map.");
        }
        foreach (var fallback in report.FallbackDowngrades)
        {
            trace.WriteLine($"WARNING: CPM legacy fallback applied for '{fallback.PackageId}': requested='{fallback.RequestedVersion}', selected='{fallback.SelectedVersion}', reason='{fallback.Reason}'.");
        }

        return report;
    }

    /// <summary>
    /// Two layouts are accepted. For "/x/export" it returns "/x/export/Sources" if that exists.
    /// Otherwise, if the given path itself exists and is named Sources in any case, that path is
    /// used.
    /// </summary>
    private static string? GetSourcesPath(string exportRootPath)
    {
        if (string.IsNullOrWhiteSpace(exportRootPath))
        {
            return null;
        }

        var sourcesPath = Path.Combine(exportRootPath, "Sources");
        if (Directory.Exists(sourcesPath))
        {
            return sourcesPath;
        }

        if (Directory.Exists(exportRootPath) && string.Equals(Path.GetFileName(exportRootPath), "Sources", StringComparison.OrdinalIgnoreCase))
        {
            return exportRootPath;
        }

        return null;
    }

    /// <summary>
    /// A props file at the Sources root wins. Otherwise the first match in case-insensitive path
    /// order anywhere below it is used, and obj/bin folders are not excluded here.
    /// </summary>
    private static string? ResolveDirectoryPackagesPropsPath(string sourcesPath)
    {
        var atRoot = Path.Combine(sourcesPath, "Directory.Packages.props");
        if (File.Exists(atRoot))
        {
            return atRoot;
        }

        return Directory.EnumerateFiles(sourcesPath, "Directory.Packages.props", SearchOption.AllDirectories)
            .OrderBy(path => path, StringComparer.OrdinalIgnoreCase)
            .FirstOrDefault();
    }

    /// <summary>
    /// PackageVersion elements are matched at any depth by local name, and only Include (not
    /// Update) is read. If a package appears twice, the first element in document order supplies
    /// the version. Elements missing either attribute are ignored.
    /// </summary>
    private static Dictionary<string, string> ReadExistingPackageVersions(XElement root)
    {
        return root.Descendants()
            .Where(element => string.Equals(element.Name.LocalName, "PackageVersion", StringComparison.Ordinal))
            .Select(element => new
            {
                Include = element.Attribute("Include")?.Value?.Trim(),
                Version = element.Attribute("Version")?.Value?.Trim()
            })
            .Where(x => !string.IsNullOrWhiteSpace(x.Include) && !string.IsNullOrWhiteSpace(x.Version))
            .GroupBy(x => x.Include!, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(group => group.Key, group => group.First().Version!, StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Every element whose parent is a PropertyGroup becomes a name/value pair, keyed by local name
    /// and holding its trimmed text. Values that still contain "$(" are skipped, so the stored
    /// values never hold unexpanded references. Files that fail to load as XML are skipped
    /// silently.
    /// </summary>
    private static void ReadProjectLikeProperties(string projectLikeFile, IDictionary<string, string> properties)
    {
        XDocument document;
        try
        {
            document = XDocument.Load(projectLikeFile, LoadOptions.PreserveWhitespace);
        }
        catch
        {
            return;
        }

        foreach (var element in document.Descendants().Where(element => element.Parent != null && string.Equals(element.Parent.Name.LocalName, "PropertyGroup", StringComparison.Ordinal)))
        {
            var name = element.Name.LocalName;
            var value = element.Value?.Trim();
            if (string.IsNullOrWhiteSpace(name) || string.IsNullOrWhiteSpace(value))
            {
                continue;
            }

            if (value!.AsSpan().Contains("$(".AsSpan(), StringComparison.Ordinal))
            {
                continue;
            }

            properties[name] = value;
        }
    }

    private static void ReadProjectLikePackageVersions(string projectLikeFile, IDictionary<string, VersionCandidate> discoveredFromProjectLikeFiles, IReadOnlyDictionary<string, string> properties)
    {
        XDocument document;
        try
        {
            document = XDocument.Load(projectLikeFile, LoadOptions.PreserveWhitespace);
        }
        catch
        {
            return;
        }

        var versions = document.Descendants()
            .Where(element => string.Equals(element.Name.LocalName, "PackageVersion", StringComparison.Ordinal))
            .Select(element => new
            {
                Include = element.Attribute("Include")?.Value?.Trim() ?? element.Attribute("Update")?.Value?.Trim(),
                Version = element.Attribute("Version")?.Value?.Trim() ?? element.Elements().FirstOrDefault(child => string.Equals(child.Name.LocalName, "Version", StringComparison.Ordinal))?.Value?.Trim()
            })
            .Where(x => !string.IsNullOrWhiteSpace(x.Include) && !string.IsNullOrWhiteSpace(x.Version) && IsConcretePackageId(x.Include!))
            .ToArray();

        foreach (var item in versions)
        {
            var version = ResolveSimpleProperties(item.Version!, properties);
            if (string.IsNullOrWhiteSpace(version) || version.AsSpan().Contains("$(".AsSpan(), StringComparison.Ordinal))
            {
                continue;
            }

            RegisterCandidate(discoveredFromProjectLikeFiles, item.Include!, version, $"package-version:{Path.GetFileName(projectLikeFile)}");
        }
    }

    private static void ReadProjectLikePackageReferences(string projectLikeFile, ISet<string> referencedPackages, IDictionary<string, VersionCandidate> discoveredFromCsproj, CentralPackageVersionReconciliationReport report)
    {
        XDocument document;
        try
        {
            document = XDocument.Load(projectLikeFile, LoadOptions.PreserveWhitespace);
        }
        catch
        {
            return;
        }

        var packageRefs = document.Descendants()
            .Where(element => string.Equals(element.Name.LocalName, "PackageReference", StringComparison.Ordinal))
            .Select(element => new
            {
                Include = element.Attribute("Include")?.Value?.Trim() ?? element.Attribute("Update")?.Value?.Trim(),
                Version = element.Attribute("Version")?.Value?.Trim() ?? element.Elements().FirstOrDefault(child => string.Equals(child.Name.LocalName, "Version", StringComparison.Ordinal))?.Value?.Trim()
            })
            .Where(x => !string.IsNullOrWhiteSpace(x.Include))
            .Where(x => IsConcretePackageId(x.Include!))
            .ToArray();

        report.PackageReferencesFound += packageRefs.Length;

        foreach (var packageRef in packageRefs)
        {
            referencedPackages.Add(packageRef.Include!);
            if (!string.IsNullOrWhiteSpace(packageRef.Version))
            {
                RegisterCandidate(discoveredFromCsproj, packageRef.Include!, packageRef.Version!, $"project:{Path.GetFileName(projectLikeFile)}");
            }
        }
    }

    /// <summary>
    /// Each $(Name) token is replaced by its value, with longer property names handled first, and
    /// unknown tokens are left in place for the caller to reject. One pass is enough because stored
    /// values never contain "$(". With an empty property map the input comes back untrimmed.
    /// </summary>
    private static string ResolveSimpleProperties(string value, IReadOnlyDictionary<string, string> properties)
    {
        if (string.IsNullOrWhiteSpace(value) || properties.Count == 0)
        {
            return value;
        }

        var resolved = value;
        foreach (var property in properties.OrderByDescending(item => item.Key.Length))
        {
            resolved = resolved.Replace($"$({property.Key})", property.Value);
        }

        return resolved.Trim();
    }

    /// <summary>
    /// Each *.csproj.cc-patch file is read as JSON: a root "Items" array whose entries have
    /// ItemType "PackageReference" (any case) and UnevaluatedInclude, plus a "Metadata" array of
    /// Name/UnevaluatedValue pairs. The first metadata entry named Version supplies the version.
    /// Files that fail to parse are skipped, as are entries without an ID or version.
    /// </summary>
    private static void ReadPatchPackageVersions(string customCodeRoot, IDictionary<string, VersionCandidate> discoveredFromPatch)
    {
        foreach (var patchFile in Directory.EnumerateFiles(customCodeRoot, "*.csproj.cc-patch", SearchOption.AllDirectories)
                     .OrderBy(path => path, StringComparer.OrdinalIgnoreCase))
        {
            JsonDocument document;
            try
            {
                document = JsonDocument.Parse(File.ReadAllText(patchFile));
            }
            catch
            {
                continue;
            }

            // The parsed JsonDocument holds pooled buffers, so it is disposed once its items are
            // read. The continue statements inside still pass through this disposal.
            using (document)
            {
                if (!document.RootElement.TryGetProperty("Items", out var items) || items.ValueKind != JsonValueKind.Array)
                {
                    continue;
                }

                foreach (var item in items.EnumerateArray())
                {
                    if (!string.Equals(item.TryGetProperty("ItemType", out var itemType) ? itemType.GetString() : null, "PackageReference", StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    var include = item.TryGetProperty("UnevaluatedInclude", out var includeElement) ? includeElement.GetString() : null;
                    if (string.IsNullOrWhiteSpace(include))
                    {
                        continue;
                    }

                    string? version = null;
                    if (item.TryGetProperty("Metadata", out var metadata) && metadata.ValueKind == JsonValueKind.Array)
                    {
                        foreach (var metadataItem in metadata.EnumerateArray())
                        {
                            if (!string.Equals(metadataItem.TryGetProperty("Name", out var name) ? name.GetString() : null, "Version", StringComparison.OrdinalIgnoreCase))
                            {
                                continue;
                            }

                            version = metadataItem.TryGetProperty("UnevaluatedValue", out var value) ? value.GetString() : null;
                            break;
                        }
                    }

                    if (!string.IsNullOrWhiteSpace(version))
                    {
                        RegisterCandidate(discoveredFromPatch, include!.Trim(), version!.Trim(), $"patch:{Path.GetFileName(patchFile)}");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only files named exactly packages.config.cc-patch are read, as XML. The match on
    /// &lt;package&gt; elements is case-sensitive, and each one needs both id and version
    /// attributes.
    /// </summary>
    private static void ReadPackagesConfigPatchVersions(string customCodeRoot, IDictionary<string, VersionCandidate> discoveredFromPatch)
    {
        foreach (var patchFile in Directory.EnumerateFiles(customCodeRoot, "packages.config.cc-patch", SearchOption.AllDirectories)
                     .OrderBy(path => path, StringComparer.OrdinalIgnoreCase))
        {
            XDocument document;
            try
            {
                document = XDocument.Load(patchFile, LoadOptions.PreserveWhitespace);
            }
            catch
            {
                continue;
            }

            foreach (var package in document.Descendants().Where(element => string.Equals(element.Name.LocalName, "package", StringComparison.Ordinal)))
            {
                var include = package.Attribute("id")?.Value?.Trim();
                var version = package.Attribute("version")?.Value?.Trim();
                if (!string.IsNullOrWhiteSpace(include) && !string.IsNullOrWhiteSpace(version))
                {
                    RegisterCandidate(discoveredFromPatch, include!, version!, $"packages.config:{Path.GetFileName(patchFile)}");
                }
            }
        }
    }

    /// <summary>
    /// The first registration for a package ID, ignoring case, is kept together with its source
    /// label, and later ones are dropped without notice. That makes the order of the scans, and the
    /// path sorting within each scan, the rule that settles competing versions.
    /// </summary>
    private static void RegisterCandidate(IDictionary<string, VersionCandidate> candidates, string packageId, string version, string source)
    {
        if (candidates.TryGetValue(packageId, out _))
        {
            return;
        }

        candidates[packageId] = new VersionCandidate(version, source);
    }

    /// <summary>
    /// The precedence is project-like files, then patch files, then the built-in legacy map.
    /// requestedVersion always equals resolvedVersion here and is kept apart so the fallback report
    /// can show what was asked for. On failure the outputs are null.
    /// </summary>
    private static bool TryResolveVersion(string packageId, IReadOnlyDictionary<string, VersionCandidate> discoveredFromCsproj, IReadOnlyDictionary<string, VersionCandidate> discoveredFromPatch, out string resolvedVersion, out string resolvedSource, out string requestedVersion)
    {
        if (discoveredFromCsproj.TryGetValue(packageId, out var csprojCandidate))
        {
            resolvedVersion = csprojCandidate.Version;
            resolvedSource = csprojCandidate.Source;
            requestedVersion = csprojCandidate.Version;
            return true;
        }

        if (discoveredFromPatch.TryGetValue(packageId, out var patchCandidate))
        {
            resolvedVersion = patchCandidate.Version;
            resolvedSource = patchCandidate.Source;
            requestedVersion = patchCandidate.Version;
            return true;
        }

        if (KnownLegacyVersions.TryGetValue(packageId, out var versionFromMap))
        {
            resolvedVersion = versionFromMap;
            resolvedSource = "legacy-map";
            requestedVersion = versionFromMap;
            return true;
        }

        resolvedVersion = null!;
        resolvedSource = null!;
        requestedVersion = null!;
        return false;
    }

    /// <summary>
    /// Only packages listed in LegacyNugetFallbackVersions are touched, and a version equal to the
    /// fallback is left alone. A legacy-map version is replaced without checking feeds. Any other
    /// source keeps its version only if some local feed holds that exact version. Both fallback
    /// entries currently carry the same version as their legacy-map entries, so a legacy-map
    /// resolution of them compares equal and returns false at 485.
    /// </summary>
    private static bool TryApplyLegacyVersionFallback(
        string packageId,
        string requestedVersion,
        string resolvedVersion,
        string resolvedSource,
        string sourcesPath,
        out string selectedVersion,
        out string reason)
    {
        selectedVersion = resolvedVersion;
        reason = null!;

        if (!LegacyNugetFallbackVersions.TryGetValue(packageId, out var fallbackVersion))
        {
            return false;
        }

        if (VersionsEqual(resolvedVersion, fallbackVersion))
        {
            return false;
        }

        if (string.Equals(resolvedSource, "legacy-map", StringComparison.OrdinalIgnoreCase))
        {
            selectedVersion = fallbackVersion;
            reason = "legacy fallback map (configured feed package availability)";
            return true;
        }

        if (TryResolveLocalFeedForPackageVersion(sourcesPath, packageId, resolvedVersion, out var _))
        {
            return false;
        }

        selectedVersion = fallbackVersion;
        reason = $"package version unavailable in configured local/private feeds (source='{resolvedSource}')";
        return true;
    }

    private static bool TryResolveLocalFeedForPackageVersion(string sourcesPath, string packageId, string version, out string matchedFeed)
    {
        matchedFeed = null!;
        foreach (var localSource in EnumerateLocalNugetSources(sourcesPath))
        {
            if (LocalFeedContainsPackageVersion(localSource, packageId, version))
            {
                matchedFeed = localSource;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// NuGet.Config is looked up in sourcesPath, in each of its ancestors up to the filesystem
    /// root, and in the user's ApplicationData\NuGet folder. The value of every &lt;add&gt; element
    /// becomes a possible feed. Absolute URIs that are not file URIs, such as http feeds, are
    /// skipped. Other values resolve against the folder of their config file, and only existing
    /// directories are kept.
    /// </summary>
    private static IEnumerable<string> EnumerateLocalNugetSources(string sourcesPath)
    {
        var sources = new List<string>();

        for (var directory = new DirectoryInfo(sourcesPath); directory != null; directory = directory.Parent)
        {
            sources.Add(directory.FullName);
        }

        var userNugetConfigDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "NuGet");
        if (Directory.Exists(userNugetConfigDirectory))
        {
            sources.Add(userNugetConfigDirectory);
        }

        var discovered = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var source in sources.Distinct(StringComparer.OrdinalIgnoreCase))
        {
            // The file name is fixed as written, so on a case-sensitive file system a config named
            // with other casing is not found.
            var nugetConfig = Path.Combine(source, "NuGet.Config");
            if (!File.Exists(nugetConfig))
            {
                continue;
            }

            XDocument config;
            try
            {
                config = XDocument.Load(nugetConfig, LoadOptions.PreserveWhitespace);
            }
            catch
            {
                continue;
            }

            foreach (var sourceUrl in config.Descendants()
                         .Where(element => string.Equals(element.Name.LocalName, "add", StringComparison.OrdinalIgnoreCase))
                         .Select(element => element.Attribute("value")?.Value?.Trim())
                         .Where(x => !string.IsNullOrWhiteSpace(x)))
            {
                if (Uri.TryCreate(sourceUrl, UriKind.Absolute, out var uri) && !uri.IsFile)
                {
                    continue;
                }

                string? localPath;
                try
                {
                    localPath = Path.IsPathRooted(sourceUrl!)
                        ? Path.GetFullPath(sourceUrl!)
                        : Path.GetFullPath(Path.Combine(source, sourceUrl!));
                }
                catch
                {
                    continue;
                }

                if (Directory.Exists(localPath))
                {
                    discovered.Add(localPath);
                }
            }
        }

        return discovered;
    }

    /// <summary>
    /// The ID and the version are each tried as given and in lower case, four combinations in all.
    /// A feed counts as holding the version when it has a &lt;id&gt;/&lt;version&gt; folder or a
    /// flat &lt;id&gt;.&lt;version&gt;.nupkg in its root. For example, "Foo.Bar" 1.0-Beta also
    /// matches "foo.bar/1.0-beta". Versions are compared as text, so "1.0" does not match a "1.0.0"
    /// folder.
    /// </summary>
    private static bool LocalFeedContainsPackageVersion(string feedPath, string packageId, string version)
    {
        static bool DirectoryExists(string path)
        {
            return Directory.Exists(path);
        }

        var normalizedPackageId = packageId.ToLowerInvariant();
        var candidateDirs = new[] { packageId, normalizedPackageId };
        var candidateVersions = new[] { version, version.ToLowerInvariant() };

        foreach (var pkg in candidateDirs)
        {
            foreach (var ver in candidateVersions)
            {
                var packageVersionDir = Path.Combine(feedPath, pkg, ver);
                if (DirectoryExists(packageVersionDir))
                {
                    return true;
                }

                var packageVersionNuget = Path.Combine(feedPath, pkg + "." + ver + ".nupkg");
                if (File.Exists(packageVersionNuget))
                {
                    return true;
                }

                var nestedNupkg = Path.Combine(packageVersionDir, pkg + "." + ver + ".nupkg");
                if (File.Exists(nestedNupkg))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// The name must be a whole path segment between two separators. "/s/A/obj/A.csproj" matches
    /// "obj", but "/s/objA/A.csproj" does not, and a file sitting directly at the start of the path
    /// never matches.
    /// </summary>
    private static bool ContainsFolder(string path, string folderName)
    {
        return path.IndexOf($"{Path.DirectorySeparatorChar}{folderName}{Path.DirectorySeparatorChar}", StringComparison.OrdinalIgnoreCase) >= 0
               || path.IndexOf($"{Path.AltDirectorySeparatorChar}{folderName}{Path.AltDirectorySeparatorChar}", StringComparison.OrdinalIgnoreCase) >= 0;
    }

    /// <summary>
    /// The comparison is purely textual: trimmed and ignoring case, with no semantic version
    /// parsing. Two nulls count as equal.
    /// </summary>
    private static bool VersionsEqual(string? left, string? right)
    {
        return string.Equals(left?.Trim(), right?.Trim(), StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// IDs built from MSBuild property $(...), item @(...) or metadata %(...) expressions are
    /// rejected, because they cannot name a single package before evaluation.
    /// </summary>
    private static bool IsConcretePackageId(string include)
    {
        if (string.IsNullOrWhiteSpace(include))
        {
            return false;
        }

        return !include.AsSpan().Contains("$(".AsSpan(), StringComparison.Ordinal)
               && !include.AsSpan().Contains("@(".AsSpan(), StringComparison.Ordinal)
               && !include.AsSpan().Contains("%(".AsSpan(), StringComparison.Ordinal);
    }

    /// <summary>
    /// Holds a discovered version together with a source label such as "project:A.csproj". The
    /// label ends up in the report and trace lines.
    /// </summary>
    private sealed class VersionCandidate
    {
        public VersionCandidate(string version, string source)
        {
            Version = version;
            Source = source;
        }

        public string Version { get; }
        public string Source { get; }
    }

    /// <summary>
    /// This map is the last resort in TryResolveVersion, used only when no project, props or patch
    /// file gave a version. Lookups ignore case.
    /// </summary>
    private static readonly Dictionary<string, string> KnownLegacyVersions =
        new(StringComparer.OrdinalIgnoreCase)
        {
            ["EnterpriseLibrary.Common"] = "6.0.1304",
            ["EnterpriseLibrary.Validation"] = "6.0.1304",
            ["Microsoft.Web.Services2"] = "2.0.3",
            ["Newtonsoft.Json"] = "13.0.3",
            ["Aspose.Cells"] = "20.12.0",
            ["FluentAssertions"] = "7.2.0",
            ["IgnoresAccessChecksToGenerator"] = "0.8.0",
            ["Microsoft.AspNet.OData"] = "7.5.0",
            ["Microsoft.AspNet.WebApi.Client"] = "5.2.6",
            ["Microsoft.AspNet.WebApi.Core"] = "5.2.6",
            ["Microsoft.CodeAnalysis.Common"] = "4.14.0",
            ["Microsoft.CodeAnalysis.CSharp"] = "4.14.0",
            ["Microsoft.EntityFrameworkCore.Tools"] = "9.0.6",
            ["NSubstitute"] = "5.3.0",
            ["NSubstitute.Analyzers.CSharp"] = "1.0.17",
            ["Thinktecture.IdentityModel.Client"] = "4.0.1",
            ["xunit.v3"] = "3.2.2",
            ["xunit.v3.assert"] = "3.2.2",
            ["xunit.v3.extensibility.core"] = "3.2.2"
        };

    /// <summary>
    /// These packages get the listed version instead of the resolved one when that one is not found
    /// in a local feed. Entries here act independently of KnownLegacyVersions.
    /// </summary>
    private static readonly Dictionary<string, string> LegacyNugetFallbackVersions =
        new(StringComparer.OrdinalIgnoreCase)
        {
            ["Microsoft.Web.Services2"] = "2.0.3",
            ["Thinktecture.IdentityModel.Client"] = "4.0.1"
        };
}
