/*
 * Copies the export template and the framework NuGet feed into an export destination. Template
 * locations are recomputed on every property access, so CC_TEMPLATE_ROOT, which a template pack
 * session may set, is reread each time. CopyPackages reads the required framework version, picks a
 * matching feed among candidate _FrameworkRepo folders and replaces the destination feed with it.
 * CopyTemplate validates the template, copies it with exclusions, runs text replacement and
 * solution fixing, and finally checks that the expected solution file exists.
 */
using SolveLix.CodeCruiser.Export.Data.Services;
using SolveLix.CodeCruiser.Services.Contracts.Environment;
using TemplateBuilder;

namespace SolveLix.CodeCruiser.Export.Data.Services;

#nullable disable

public class SolutionExportTemplateService : ISolutionExportTemplateService
{
    private static string GetFrameworkPath(string parentPath)
    {
        return FrameworkNuGetFeedLocator.GetFrameworkRepoPath(parentPath);
    }

    private IEnvironmentService _environmentService;

    public SolutionExportTemplateService(IEnvironmentService environmentService)
    {
        _environmentService = environmentService;
    }

    /// <summary>
    /// This is the configured root's Template folder when CC_TEMPLATE_ROOT is valid, otherwise
    /// ApplicationPath/Template, which is returned even if it does not exist.
    /// </summary>
    private string ExportTemplatePath
    {
        get
        {
            var configuredRoot = ExportTemplateRootResolver.ResolveConfiguredTemplateRoot();
            if (!string.IsNullOrWhiteSpace(configuredRoot))
            {
                return ExportTemplateRootResolver.ResolveTemplatePath(configuredRoot);
            }

            return Path.GetFullPath(Path.Combine(_environmentService.ApplicationPath, "Template"));
        }
    }

    /// <summary>
    /// The resolver's result is used first. When it finds nothing, the fallback still returns a
    /// path, possibly nonexistent, built from the configured root or from the parent of
    /// ExportTemplatePath; CopyTemplate then validates it.
    /// </summary>
    public string TemplatePath
    {
        get
        {
            var resolved = ExportTemplateRootResolver.TryResolveDefaultTemplateContentPath(
                _environmentService.ApplicationPath);
            if (!string.IsNullOrWhiteSpace(resolved))
            {
                return resolved;
            }

            return ExportTemplateRootResolver.ResolveTemplateContentPath(
                ExportTemplateRootResolver.ResolveConfiguredTemplateRoot() ?? Path.GetDirectoryName(ExportTemplatePath) ?? ExportTemplatePath);
        }
    }

    public string PackagesPath
    {
        get
        {
            // Each read rescans the template props and candidate feeds, and it throws when a
            // version is known but no feed holds it.
            return ResolvePreferredPackagesPath(TryReadBusinessFrameworkVersion());
        }
    }

    public void CopyPackages(string destination, IEnumerable<string> excludes )
    {
        // The destination's own props file takes precedence over the template's, so the feed
        // matches the version the exported solution will restore.
        var requiredVersion = FrameworkNuGetFeedLocator.TryReadBusinessFrameworkVersion(
                                  Path.Combine(destination, "Sources", ".msbuild.cc", "cc.framework.version.props"))
                              ?? TryReadBusinessFrameworkVersion();

        // From here on, destination means the feed folder destination/_FrameworkRepo.
        destination = GetFrameworkPath( destination);
        var packages = ResolvePreferredPackagesPath(requiredVersion);
        // ResolvePreferredPackagesPath returns a nonexistent path when no candidate folder exists
        // at all, and that case is caught here.
        if (!Directory.Exists(packages))
        {
            throw new DirectoryNotFoundException($"Can't find Framework NuGet feed (_FrameworkRepo). Checked '{packages}'.");
        }
        FrameworkNuGetFeedLocator.ReplaceFeed(packages, destination, requiredVersion, excludes);

        // Filtering, for example excludes that remove the marker packages, can leave none of the
        // three marker files, so the copied feed is checked again.
        if (!string.IsNullOrWhiteSpace(requiredVersion)
            && !FrameworkNuGetFeedLocator.ContainsFrameworkPackages(destination, requiredVersion))
        {
            throw new DirectoryNotFoundException(
                $"Framework NuGet feed was copied from '{packages}', but packages for version "
                + $"{requiredVersion} are missing in '{destination}'. Update Template/_FrameworkRepo (CompileFramework) or TemplatePack.zip.");
        }
    }

    public void CopyTemplate(
        string destination,
        Dictionary<string, string> parameters,
        ICopyPerformerFactory copyPerformerFactory,
        string[] excludedRelativeDirectories,
        bool prepareTemplateOrigin = false)
    {
        // The path is read once because the property queries the file system and the environment
        // variable; this way the checks and the copy use the same path.
        var templatePath = TemplatePath;
        if (!Directory.Exists(templatePath))
        {
            throw new DirectoryNotFoundException(
                $"Can't find directory with export template. Checked '{templatePath}'. Configure BuilderWorker:TemplateRoot or {ExportTemplateRootResolver.TemplateRootEnvironmentVariable} if needed.");
        }

        if (!ExportTemplateRootResolver.IsValidTemplateContentPath(templatePath))
        {
            throw new DirectoryNotFoundException(
                $"Export template at '{templatePath}' is incomplete (missing Sources/{ExportTemplateRootResolver.TemplateSolutionFileName}). "
                + $"Clear {ExportTemplateRootResolver.TemplateRootEnvironmentVariable} if a previous remote template pack left a stale path, "
                + "or restore CodeCruiser/Template.");
        }

        // Exclusions are template-relative and may use either slash: 'Sources/Tests' becomes the
        // full path <templatePath>/Sources/Tests. A null array means no exclusions.
        var excludedDirectories = (excludedRelativeDirectories ?? Array.Empty<string>())
            .Select(relative => Path.GetFullPath(Path.Combine(templatePath, NormalizeTemplateRelativePath(relative))))
            .ToArray();

        ICopyManager copyManager = new SolutionCopyManager(
            new TemplateCopyManager(
                templatePath,
                destination,
                copyPerformerFactory,
                excludedDirectories),
            parameters,
            prepareTemplateOrigin);

        copyManager.Copy();

        // The .replaceignore markers must still exist when skipped paths are gathered from them.
        // They are removed afterwards only for a normal export and kept when preparing the
        // template origin.
        var skippedPaths = MarkerFilesManager.GetSkippedPaths(destination, ".replaceignore");
        var replacementManager = new TemplateReplacementManager(destination, parameters, prepareTemplateOrigin, skippedPaths);
        replacementManager.ProcessReplacementTemplates();
        replacementManager.Replace();

        if (!prepareTemplateOrigin)
        {
            MarkerFilesManager.RemoveMarkers(destination, ".replaceignore");
        }

        // The solution check runs last, after copying, replacement and solution fixing have had
        // their chance to produce the file.
        SolutionFixer.FixAllSolutions(destination);
        EnsureSolutionFileCopied(destination, parameters, templatePath);
    }

    private static void EnsureSolutionFileCopied(
        string destination,
        Dictionary<string, string> parameters,
        string templatePath)
    {
        if (parameters == null || !parameters.TryGetValue("SlnName", out var slnName) || string.IsNullOrWhiteSpace(slnName))
        {
            return;
        }

        var expectedSolutionFile = $"{slnName}.sln";
        // The search is recursive: for SlnName 'Shop', a Shop.sln anywhere under destination
        // satisfies it.
        if (Directory.EnumerateFiles(destination, expectedSolutionFile, SearchOption.AllDirectories).Any())
        {
            return;
        }

        // At most 20 top-level entries are listed in the error.
        var topLevel = Directory.Exists(destination)
            ? string.Join(", ", Directory.EnumerateFileSystemEntries(destination).Select(Path.GetFileName).Take(20))
            : "(missing)";

        throw new InvalidOperationException(
            $"Solution file '{expectedSolutionFile}' was not created under '{destination}' after copying the export template. "
            + $"Template source was '{templatePath}'. Top-level entries: {topLevel}.");
    }

    private string ResolvePreferredPackagesPath(string requiredVersion)
    {
        // Candidates keep EnumeratePackageSourceCandidates' order after missing folders and
        // case-insensitive duplicates are dropped.
        var candidates = EnumeratePackageSourceCandidates()
            .Where(Directory.Exists)
            .Select(Path.GetFullPath)
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToArray();

        if (candidates.Length == 0)
        {
            // That same path is one of the candidates, so reaching here means it does not exist
            // either.
            return GetFrameworkPath(ExportTemplatePath);
        }

        if (!string.IsNullOrWhiteSpace(requiredVersion))
        {
            var matchingFeed = FrameworkNuGetFeedLocator.TryFindFeedForVersion(requiredVersion, candidates);
            if (matchingFeed is not null)
            {
                return matchingFeed;
            }

            // A known version with no matching feed is an error rather than a fallback to a
            // mismatched feed.
            throw new DirectoryNotFoundException(
                $"No Framework NuGet feed (_FrameworkRepo) contains packages for version {requiredVersion}. "
                + $"Checked: {string.Join("; ", candidates)}. Run CompileFramework.cmd or refresh TemplatePack.zip.");
        }

        // Without a version, the most specific existing feed is used.
        return candidates[0];
    }

    /// <summary>
    /// Source candidates for the Framework NuGet feed, ordered most-specific-first.
    /// 1. Walk the consumer's ApplicationPath up looking for a repo (test-mode / MSBuild side-by-side layout).
    /// 2. Fall back to the template's co-located _FrameworkRepo (published-template layout).
    /// Entries that do not contain any nupkgs are still enumerated so callers can fail with a
    /// precise diagnostic listing which sources were considered.
    /// </summary>
    private IEnumerable<string> EnumeratePackageSourceCandidates()
    {
        foreach (var localRepo in FrameworkNuGetFeedLocator.EnumerateLocalFrameworkReposNear(_environmentService.ApplicationPath))
        {
            yield return localRepo;
        }

        // For content at R/Template, this yields R/_FrameworkRepo.
        var templateParent = Path.GetDirectoryName(TemplatePath);
        if (!string.IsNullOrWhiteSpace(templateParent))
        {
            yield return GetFrameworkPath(templateParent);
        }

        yield return GetFrameworkPath(ExportTemplatePath);

        var configuredRoot = ExportTemplateRootResolver.ResolveConfiguredTemplateRoot();
        if (!string.IsNullOrWhiteSpace(configuredRoot))
        {
            yield return GetFrameworkPath(configuredRoot);
            yield return GetFrameworkPath(ExportTemplateRootResolver.ResolveTemplatePath(configuredRoot));
        }
    }

    private string TryReadBusinessFrameworkVersion()
    {
        // This is the template's copy of the version props, read by PackagesPath and as
        // CopyPackages' fallback.
        var propsPath = Path.Combine(TemplatePath, "Sources", ".msbuild.cc", "cc.framework.version.props");
        return FrameworkNuGetFeedLocator.TryReadBusinessFrameworkVersion(propsPath);
    }

    private static string NormalizeTemplateRelativePath(string relativePath)
    {
        if (string.IsNullOrWhiteSpace(relativePath))
        {
            return relativePath;
        }

        // Both separators map to the platform's, so one exclusion list works on Windows and Unix.
        // Blank input is returned unchanged.
        return relativePath.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
    }

}
