/*
 * Locates and copies local framework NuGet feeds for a required version. A feed is a
 * _FrameworkRepo folder, and it matches a version when at least one of three known package files
 * for that version exists. The version comes from a props file, and candidate feeds come from
 * walking up parent directories. ReplaceFeed clears a destination feed and refills it, keeping
 * framework-family packages only at the required version. TryOverlayLocalFeed chains these steps
 * for a destination that lacks the packages.
 */
using System.Xml.Linq;

namespace SolveLix.CodeCruiser.Export.Data.Services;

public static class FrameworkNuGetFeedLocator
{
    public static string GetFrameworkRepoPath(string parentPath)
    {
        return Path.Combine(parentPath, "_FrameworkRepo");
    }

    public static bool ContainsFrameworkPackages(string packagesPath, string version)
    {
        if (string.IsNullOrWhiteSpace(packagesPath) || string.IsNullOrWhiteSpace(version))
        {
            return false;
        }

        // Any one file is enough: for version 1.2.3, a folder holding only
        // BusinessFramework.Contracts.1.2.3.nupkg matches.
        return File.Exists(Path.Combine(packagesPath, $"ReportingFramework.Central.{version}.nupkg"))
            || File.Exists(Path.Combine(packagesPath, $"ReportingFramework.Spreadsheet.Engine.Syncfusion.{version}.nupkg"))
            || File.Exists(Path.Combine(packagesPath, $"BusinessFramework.Contracts.{version}.nupkg"));
    }

    public static string? TryReadBusinessFrameworkVersion(params string[] propsPaths)
    {
        // Paths are tried in argument order. Blank or missing paths and files that fail to load
        // are skipped.
        foreach (var propsPath in propsPaths)
        {
            if (string.IsNullOrWhiteSpace(propsPath) || !File.Exists(propsPath))
            {
                continue;
            }

            try
            {
                var doc = XDocument.Load(propsPath);
                // The element is matched by local name at any depth, so XML namespaces do not
                // matter. Only the first such element is read, and if its trimmed text is blank
                // the next file is tried.
                var value = doc.Descendants()
                    .FirstOrDefault(e => e.Name.LocalName == "BusinessFrameworkVersion")
                    ?.Value?.Trim();

                if (!string.IsNullOrWhiteSpace(value))
                {
                    return value;
                }
            }
            catch
            {
                // Best-effort: try next props candidate.
            }
        }

        return null;
    }

    public static string? TryFindFeedForVersion(string requiredVersion, IEnumerable<string> candidateFeeds)
    {
        if (string.IsNullOrWhiteSpace(requiredVersion))
        {
            return null;
        }

        // Missing folders are dropped and the rest are normalised and de-duplicated
        // case-insensitively, keeping the caller's order. The first candidate holding the packages
        // is returned, or null.
        return candidateFeeds
            .Where(Directory.Exists)
            .Select(Path.GetFullPath)
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .FirstOrDefault(path => ContainsFrameworkPackages(path, requiredVersion));
    }

    /// <summary>
    /// Walks up from <paramref name="startPath"/> looking for a _FrameworkRepo.
    /// Specifically checks, in order up the chain:
    ///   1. &lt;dir&gt;/Template/_FrameworkRepo
    ///   2. &lt;dir&gt;/_FrameworkRepo
    /// </summary>
    public static IEnumerable<string> EnumerateLocalFrameworkReposNear(string startPath)
    {
        if (string.IsNullOrWhiteSpace(startPath))
        {
            yield break;
        }

        string current;
        try
        {
            current = Path.GetFullPath(startPath);
        }
        catch
        {
            yield break;
        }

        // Each level yields Template/_FrameworkRepo before _FrameworkRepo, for at most ten levels.
        // A blank start or a GetFullPath failure yields nothing.
        for (var i = 0; i < 10 && !string.IsNullOrWhiteSpace(current); i++)
        {
            yield return Path.Combine(current, "Template", "_FrameworkRepo");
            yield return Path.Combine(current, "_FrameworkRepo");

            var parent = Directory.GetParent(current)?.FullName;
            // GetParent gives null at the filesystem root, which ends the walk before ten levels.
            if (string.IsNullOrWhiteSpace(parent) || string.Equals(parent, current, StringComparison.OrdinalIgnoreCase))
            {
                yield break;
            }

            current = parent;
        }
    }

    /// <summary>
    /// If <paramref name="destinationFeed"/> lacks packages matching <paramref name="requiredVersion"/>,
    /// looks up the directory tree from <paramref name="searchRoot"/> for a local _FrameworkRepo that
    /// does contain the required packages and replaces the destination feed with its contents.
    /// Returns true when a local feed was found and copied, false when no better candidate was available.
    /// </summary>
    public static bool TryOverlayLocalFeed(
        string destinationFeed,
        string requiredVersion,
        string? searchRoot,
        out string? sourceFeed)
    {
        // sourceFeed stays set only when the copy ran, including when it returns false because the
        // destination still lacks the packages.
        sourceFeed = null;

        if (string.IsNullOrWhiteSpace(destinationFeed) || string.IsNullOrWhiteSpace(requiredVersion))
        {
            return false;
        }

        // A destination that already holds the required packages is left untouched and reported as
        // false.
        if (ContainsFrameworkPackages(destinationFeed, requiredVersion))
        {
            return false;
        }

        // A null searchRoot yields no candidates, so the method returns false.
        sourceFeed = TryFindFeedForVersion(requiredVersion, EnumerateLocalFrameworkReposNear(searchRoot!));
        // Finding the destination itself does not count as an overlay. The paths are compared as
        // full paths, ignoring case.
        if (sourceFeed is null
            || string.Equals(
                Path.GetFullPath(sourceFeed),
                Path.GetFullPath(destinationFeed),
                StringComparison.OrdinalIgnoreCase))
        {
            sourceFeed = null;
            return false;
        }

        ReplaceFeed(sourceFeed, destinationFeed, requiredVersion, excludes: null);
        return ContainsFrameworkPackages(destinationFeed, requiredVersion);
    }

    public static void ReplaceFeed(
        string sourceFeed,
        string destinationFeed,
        string? requiredVersion,
        IEnumerable<string>? excludes)
    {
        if (string.IsNullOrWhiteSpace(sourceFeed) || !Directory.Exists(sourceFeed))
        {
            throw new DirectoryNotFoundException(
                $"Can't find Framework NuGet feed (_FrameworkRepo). Checked '{sourceFeed}'.");
        }

        // Existing package files in the destination are deleted first, so the result reflects the
        // filtered source rather than a merge with older versions. Files with other extensions are
        // kept.
        Directory.CreateDirectory(destinationFeed);
        foreach (var file in Directory.EnumerateFiles(destinationFeed, "*.nupkg")
                     .Concat(Directory.EnumerateFiles(destinationFeed, "*.snupkg")))
        {
            File.Delete(file);
        }

        // Excludes are case-insensitive substrings of the file name: the token 'Syncfusion' drops
        // ReportingFramework.Spreadsheet.Engine.Syncfusion.1.2.3.nupkg.
        var excludeTokens = excludes as string[] ?? excludes?.ToArray() ?? [];

        var allowedFiles = Directory.EnumerateFiles(sourceFeed)
            .Where(path =>
            {
                var name = Path.GetFileName(path);
                var extension = Path.GetExtension(name);
                if (!extension.Equals(".nupkg", StringComparison.OrdinalIgnoreCase)
                    && !extension.Equals(".snupkg", StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }

                if (excludeTokens.Any(token => name.AsSpan().Contains(token.AsSpan(), StringComparison.OrdinalIgnoreCase)))
                {
                    return false;
                }

                return IsPackageAllowedForFeed(name, requiredVersion);
            });

        foreach (var file in allowedFiles)
        {
            // Only top-level files of the source are copied, and same-named files are overwritten.
            File.Copy(file, Path.Combine(destinationFeed, Path.GetFileName(file)), overwrite: true);
        }
    }

    private static bool IsPackageAllowedForFeed(string fileName, string? requiredVersion)
    {
        // Without a required version, every package passes.
        if (string.IsNullOrWhiteSpace(requiredVersion))
        {
            return true;
        }

        // Business/Reporting/ReportSystem packages must match the solution restore closure version.
        if (!IsFrameworkFamilyPackage(fileName))
        {
            return true;
        }

        // A framework-family name must contain '.<version>.'. With 1.2.3,
        // BusinessFramework.Contracts.1.2.3.nupkg passes and
        // BusinessFramework.Contracts.1.2.4.nupkg is dropped, while Other.Lib.9.0.0.nupkg passes
        // as a non-family package.
        return fileName.AsSpan().Contains(("." + requiredVersion + ".").AsSpan(), StringComparison.OrdinalIgnoreCase)
               || fileName.EndsWith("." + requiredVersion + ".nupkg", StringComparison.OrdinalIgnoreCase)
               || fileName.EndsWith("." + requiredVersion + ".snupkg", StringComparison.OrdinalIgnoreCase);
    }

    private static bool IsFrameworkFamilyPackage(string fileName)
    {
        // The prefix match ignores case but needs the trailing dot, so
        // BusinessFrameworkX.1.0.0.nupkg is not a family package.
        return fileName.StartsWith("BusinessFramework.", StringComparison.OrdinalIgnoreCase)
               || fileName.StartsWith("ReportingFramework.", StringComparison.OrdinalIgnoreCase)
               || fileName.StartsWith("ReportSystem.", StringComparison.OrdinalIgnoreCase);
    }
}
