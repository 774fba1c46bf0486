/*
 * Removes redundant explicit Compile items from SDK-style C# projects in an export. Cleanup finds
 * the Sources folder, visits each .csproj under it in case-insensitive path order, and hands a
 * shared report to CleanupProject, which counts and edits one file. A project is edited only when
 * it parses, has a Project root, is SDK-style and leaves default compile items on. Each Compile
 * element that ShouldRemoveCompileItem accepts is removed and the file is saved; a file with
 * nothing removed is never rewritten.
 */
using System.Xml.Linq;
using SolveLix.Common.Logging;

namespace SolveLix.CodeCruiser.Export.Services.Export;

public static class SdkStyleProjectItemCleanup
{
    /// <summary>
    /// Returns an all-zero report when no Sources folder is found. Otherwise CsprojScanned counts
    /// every file found, while the other counters grow only inside CleanupProject.
    /// </summary>
    public static SdkStyleProjectItemCleanupReport Cleanup(ITrace trace, string exportRootPath)
    {
        var report = new SdkStyleProjectItemCleanupReport();
        var sourcesPath = GetSourcesPath(exportRootPath);

        if (sourcesPath == null)
        {
            trace.WriteLine($"SDK cleanup skipped: can't find Sources folder under '{exportRootPath}'.");
            return report;
        }

        // Sorting gives a stable processing and log order from run to run.
        var csprojFiles = Directory.EnumerateFiles(sourcesPath, "*.csproj", SearchOption.AllDirectories)
            .OrderBy(path => path, StringComparer.OrdinalIgnoreCase)
            .ToArray();

        report.CsprojScanned = csprojFiles.Length;

        foreach (var projectFile in csprojFiles)
        {
            CleanupProject(trace, projectFile, report);
        }

        trace.WriteLine(
            $"SDK cleanup: csprojScanned={report.CsprojScanned}, sdkProjectsScanned={report.SdkProjectsScanned}, projectsChanged={report.ProjectsChanged}, compileItemsRemoved={report.CompileItemsRemoved}");

        return report;
    }

    private static void CleanupProject(ITrace trace, string projectFile, SdkStyleProjectItemCleanupReport report)
    {
        XDocument document;

        try
        {
            // PreserveWhitespace keeps the original layout when the file is saved back, so only
            // the removed elements change.
            document = XDocument.Load(projectFile, LoadOptions.PreserveWhitespace);
        }
        catch
        {
            // A file that fails to load as XML is skipped silently and is not counted as an SDK
            // project.
            return;
        }

        var projectRoot = document.Root;

        // Comparing LocalName ignores any XML namespace on the root element.
        if (projectRoot == null ||
            !string.Equals(projectRoot.Name.LocalName, "Project", StringComparison.Ordinal))
        {
            return;
        }

        if (!IsSdkStyle(projectRoot))
        {
            return;
        }

        // This counter includes projects that are skipped just below because default items are
        // turned off.
        report.SdkProjectsScanned++;

        /*
         * Important:
         * Do not clean up classic Visual Studio projects.
         *
         * Classic VS projects do not automatically include all .cs files from the folder.
         * They only build Compile items listed in the .csproj.
         *
         * SDK-style projects automatically include **\*.cs, so an explicit
         * Compile Include item for an existing file duplicates it and can break the build.
         */
        if (HasDefaultCompileDisabled(projectRoot))
        {
            return;
        }

        var projectDir = Path.GetDirectoryName(projectFile) ?? string.Empty;

        // Descendants finds Compile elements at any depth, including those inside conditioned
        // ItemGroups. The array is built first so that elements can be removed without changing
        // the sequence being iterated.
        var compileElements = projectRoot
            .Descendants()
            .Where(element => string.Equals(element.Name.LocalName, "Compile", StringComparison.Ordinal))
            .ToArray();

        var removedIncludes = new List<string>();

        foreach (var compileElement in compileElements)
        {
            if (!ShouldRemoveCompileItem(compileElement, projectDir, out var includePath))
            {
                continue;
            }

            compileElement.Remove();
            removedIncludes.Add(includePath);
        }

        // Returning before Save leaves untouched projects exactly as they were on disk.
        if (removedIncludes.Count == 0)
        {
            return;
        }

        document.Save(projectFile);

        report.ProjectsChanged++;
        report.CompileItemsRemoved += removedIncludes.Count;

        trace.WriteLine(
            $"SDK cleanup project: '{projectFile}', removedCompileIncludes={removedIncludes.Count}");

        // Removed includes are logged in sorted order, so the log does not depend on element order
        // in the file.
        foreach (var removedInclude in removedIncludes.OrderBy(x => x, StringComparer.OrdinalIgnoreCase))
        {
            trace.WriteLine($"SDK cleanup removed: {removedInclude}");
        }
    }

    private static bool IsSdkStyle(XElement projectRoot)
    {
        // A non-blank Sdk attribute on the root, for example Sdk="Microsoft.NET.Sdk", or a direct
        // child element named Sdk marks the project as SDK-style; anything else is treated as
        // classic and left alone.
        var sdkAttribute = projectRoot.Attribute("Sdk")?.Value;

        if (!string.IsNullOrWhiteSpace(sdkAttribute))
        {
            return true;
        }

        return projectRoot
            .Elements()
            .Any(element =>
                string.Equals(element.Name.LocalName, "Sdk", StringComparison.Ordinal));
    }

    /// <summary>
    /// Any EnableDefaultCompileItems or EnableDefaultItems set to false counts, wherever it sits
    /// and whatever its condition. In that case the explicit items are the only source list and
    /// must stay.
    /// </summary>
    private static bool HasDefaultCompileDisabled(XElement projectRoot)
    {
        // The value is trimmed and compared ignoring case, so " False " counts, while a property
        // reference such as $(X) never does.
        return projectRoot
            .Descendants()
            .Where(element =>
                string.Equals(
                    element.Name.LocalName,
                    "EnableDefaultCompileItems",
                    StringComparison.Ordinal) ||
                string.Equals(
                    element.Name.LocalName,
                    "EnableDefaultItems",
                    StringComparison.Ordinal))
            .Select(element => (element.Value ?? string.Empty).Trim())
            .Any(value =>
                string.Equals(value, "false", StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Accepts only a plain Compile element whose single attribute is Include and which has no
    /// child metadata. includePath stays null unless the method returns true.
    /// </summary>
    private static bool ShouldRemoveCompileItem(XElement compileElement, string projectDir, out string includePath)
    {
        includePath = null;

        if (compileElement.HasElements)
        {
            return false;
        }

        var attributes = compileElement.Attributes().ToArray();

        if (attributes.Length != 1)
        {
            return false;
        }

        var attribute = attributes.Single();

        if (!string.Equals(attribute.Name.LocalName, "Include", StringComparison.Ordinal))
        {
            return false;
        }

        var include = (attribute.Value ?? string.Empty).Trim();

        if (string.IsNullOrWhiteSpace(include))
        {
            return false;
        }

        /*
         * Pure cleanup only.
         *
         * Do not remove wildcard includes such as **\*.cs or *.cs.
         * Do not remove items with metadata.
         * Do not remove anything outside the project directory.
         */
        if (!include.EndsWith(".cs", StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        // Besides wildcards, this rejects includes that contain the characters MSBuild uses for
        // property ($), metadata (%) and item (@) references.
        if (include.Contains('*') ||
            include.Contains('?') ||
            include.Contains('$') ||
            include.Contains('%') ||
            include.Contains('@'))
        {
            return false;
        }

        if (Path.IsPathRooted(include))
        {
            return false;
        }

        // Forward slashes become the platform separator, so on Windows Models/User.cs becomes
        // Models\User.cs in both the resolved path and the logged include.
        var normalizedInclude = include.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
        string resolvedPath;

        try
        {
            // GetFullPath collapses .. segments; a path it cannot handle throws, and the item is
            // then kept.
            resolvedPath = Path.GetFullPath(Path.Combine(projectDir, normalizedInclude));
        }
        catch
        {
            return false;
        }

        // The trailing separator requires the file to lie strictly inside the project folder.
        // ../Shared/A.cs resolves outside and is kept, and a sibling folder whose name starts with
        // the project folder name does not match.
        if (!resolvedPath.StartsWith(projectDir + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        // Only existing files are removed, because the default glob picks those up anyway; an item
        // for a missing file is left as it is.
        if (!File.Exists(resolvedPath))
        {
            return false;
        }

        includePath = normalizedInclude;
        return true;
    }

    /// <summary>
    /// Accepts either an export root that contains Sources or a path that is itself a Sources
    /// folder, and returns null for a blank or unmatched path.
    /// </summary>
    private static string GetSourcesPath(string exportRootPath)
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

        if (Directory.Exists(exportRootPath) &&
            string.Equals(Path.GetFileName(exportRootPath), "Sources", StringComparison.OrdinalIgnoreCase))
        {
            return exportRootPath;
        }

        return null;
    }
}

/// <summary>
/// For a report from one Cleanup call, CsprojScanned &gt;= SdkProjectsScanned &gt;=
/// ProjectsChanged, because each counter is raised only after the earlier condition has passed.
/// </summary>
public sealed class SdkStyleProjectItemCleanupReport
{
    public int CsprojScanned { get; set; }

    public int SdkProjectsScanned { get; set; }

    public int ProjectsChanged { get; set; }

    public int CompileItemsRemoved { get; set; }
}
