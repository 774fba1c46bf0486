/*
 * Finds export template content on disk. A directory counts as content when it holds
 * Sources/__SlnName__.sln, and a root may wrap that content in up to two nested Template folders.
 * Default lookup tries the CC_TEMPLATE_ROOT variable, then a Template folder beside the
 * application, then a walk up parent directories. A separate entry point picks the root inside an
 * extracted archive.
 */
namespace SolveLix.CodeCruiser.Export.Data.Services;

public static class ExportTemplateRootResolver
{
    public const string TemplateRootEnvironmentVariable = "CC_TEMPLATE_ROOT";

    public const string TemplateSolutionFileName = "__SlnName__.sln";

    public static string? ResolveConfiguredTemplateRoot()
    {
        var configured = Environment.GetEnvironmentVariable(TemplateRootEnvironmentVariable);
        if (string.IsNullOrWhiteSpace(configured))
        {
            return null;
        }

        // A relative value resolves against the current working directory. A stale or incomplete
        // path yields null rather than an error.
        var fullPath = Path.GetFullPath(configured);
        if (!IsValidTemplateRoot(fullPath))
        {
            return null;
        }

        return fullPath;
    }

    /// <summary>
    /// Normalizes a template root (archive root or Template folder) to a full path.
    /// </summary>
    public static string NormalizeTemplateRoot(string candidate)
    {
        // Blank input maps to an empty string rather than to a full path.
        if (string.IsNullOrWhiteSpace(candidate))
        {
            return string.Empty;
        }

        return Path.GetFullPath(candidate);
    }

    /// <summary>
    /// Resolves the nested Template folder inside a template root when present.
    /// </summary>
    public static string ResolveTemplatePath(string templateRoot)
    {
        var nested = Path.Combine(templateRoot, "Template");
        // For a root R, the result is R/Template when that folder exists, otherwise R itself.
        return Directory.Exists(nested) ? nested : templateRoot;
    }

    /// <summary>
    /// Resolves the export template content root that contains Sources/, .csproj, and test-data assets.
    /// </summary>
    public static string ResolveTemplateContentPath(string templateRoot)
    {
        var templatePath = ResolveTemplatePath(templateRoot);
        // The same step is applied once more, so R/Template/Template wins over R/Template, which
        // wins over R.
        var doubleTemplatePath = Path.Combine(templatePath, "Template");
        return Directory.Exists(doubleTemplatePath) ? doubleTemplatePath : templatePath;
    }

    public static bool IsValidTemplateContentPath(string contentPath)
    {
        if (string.IsNullOrWhiteSpace(contentPath) || !Directory.Exists(contentPath))
        {
            return false;
        }

        // Only the solution file's presence is checked.
        var sourcesPath = Path.Combine(contentPath, "Sources", TemplateSolutionFileName);
        return File.Exists(sourcesPath);
    }

    public static bool IsValidTemplateRoot(string path)
    {
        if (string.IsNullOrWhiteSpace(path) || !Directory.Exists(path))
        {
            return false;
        }

        // The first check follows the deepest existing Template folder, and the explicit checks
        // after it cover a deeper folder that exists but lacks the solution. For example,
        // R/Template/Template without the solution plus R/Template/Sources/__SlnName__.sln fails
        // the first two checks and passes the third.
        if (IsValidTemplateContentPath(ResolveTemplateContentPath(path)))
        {
            return true;
        }

        if (IsValidTemplateContentPath(Path.Combine(path, "Template", "Template")))
        {
            return true;
        }

        if (IsValidTemplateContentPath(Path.Combine(path, "Template")))
        {
            return true;
        }

        // Content path passed in directly
        return IsValidTemplateContentPath(path);
    }

    public static void ClearConfiguredTemplateRoot()
    {
        // After removal, later lookups fall back to the application folder and to discovery.
        Environment.SetEnvironmentVariable(TemplateRootEnvironmentVariable, null);
    }

    /// <summary>
    /// Picks the template content root from a top-level archive folder (e.g. CodeCruiser/ with Template/ inside).
    /// </summary>
    public static string ResolveTemplateRootFromExtractedArchive(string extractedPath)
    {
        // Roots are tried in order: the extraction folder itself, then each immediate subfolder in
        // enumeration order, then the parent. An archive with a single top folder such as
        // CodeCruiser/ resolves through the subfolder step.
        var fullPath = Path.GetFullPath(extractedPath);
        if (IsValidTemplateRoot(fullPath))
        {
            return fullPath;
        }

        if (Directory.Exists(fullPath))
        {
            foreach (var child in Directory.GetDirectories(fullPath))
            {
                if (IsValidTemplateRoot(child))
                {
                    return Path.GetFullPath(child);
                }
            }
        }

        var parent = Directory.GetParent(fullPath);
        if (parent is not null && IsValidTemplateRoot(parent.FullName))
        {
            return parent.FullName;
        }

        throw new DirectoryNotFoundException(
            $"Downloaded template archive does not contain a valid Template layout. Checked '{fullPath}'.");
    }

    /// <summary>
    /// Resolves template content for local runs (env var, app-shaped Template folder, then repo discovery).
    /// </summary>
    public static string? TryResolveDefaultTemplateContentPath(string? applicationBaseDirectory)
    {
        // A blank base directory gives null without consulting the environment variable.
        if (string.IsNullOrWhiteSpace(applicationBaseDirectory))
        {
            return null;
        }

        var configuredRoot = ResolveConfiguredTemplateRoot();
        // A valid configured root ends the search. Its content path is returned, or null when that
        // path fails validation, with no fallback to the sources below.
        if (!string.IsNullOrWhiteSpace(configuredRoot))
        {
            return ResolveExistingTemplateContentPath(configuredRoot);
        }

        // The parent of Base/Template is Base, so this checks Base/Template/Template,
        // Base/Template and Base as content.
        var appShapedTemplateDirectory = Path.GetFullPath(Path.Combine(applicationBaseDirectory, "Template"));
        if (Directory.Exists(appShapedTemplateDirectory))
        {
            var resolved = ResolveExistingTemplateContentPath(
                Path.GetDirectoryName(appShapedTemplateDirectory) ?? appShapedTemplateDirectory);
            if (resolved is not null)
            {
                return resolved;
            }
        }

        return DiscoverTemplateContentPath(applicationBaseDirectory);
    }

    private static string? ResolveExistingTemplateContentPath(string templateRoot)
    {
        var contentPath = ResolveTemplateContentPath(templateRoot);
        return IsValidTemplateContentPath(contentPath) ? contentPath : null;
    }

    private static string? DiscoverTemplateContentPath(string startDirectory)
    {
        // The first candidate that lacks the solution but has the EF migration script is
        // remembered. It is returned only when no candidate is fully valid, which lets the
        // provisioner treat a partial source tree as local.
        string? devFallback = null;

        foreach (var candidate in EnumerateTemplateDiscoveryRoots(startDirectory))
        {
            foreach (var contentPath in GetTemplateContentPathCandidates(candidate))
            {
                if (IsValidTemplateContentPath(contentPath))
                {
                    return contentPath;
                }

                if (devFallback is null
                    && File.Exists(Path.Combine(contentPath, @"Sources\.msbuild\shared\scripts\ef\add-migration.ps1")))
                {
                    devFallback = contentPath;
                }
            }
        }

        return devFallback;
    }

    private static IEnumerable<string> EnumerateTemplateDiscoveryRoots(string startDirectory)
    {
        // Yields the start directory, then up to ten directories walking upward beginning again
        // with the start, stopping earlier at the filesystem root.
        var current = Path.GetFullPath(startDirectory);
        yield return current;

        var directory = new DirectoryInfo(current);
        for (var i = 0; i < 10 && directory is not null; i++)
        {
            yield return directory.FullName;
            directory = directory.Parent;
        }
    }

    private static IEnumerable<string> GetTemplateContentPathCandidates(string root)
    {
        // Candidates come out most specific first: the resolved content of a valid root, then
        // Template/Template, then Template when it has Sources, then the root when it has Sources.
        if (IsValidTemplateRoot(root))
        {
            yield return ResolveTemplateContentPath(root);
        }

        var templatePath = Path.Combine(root, "Template");
        if (Directory.Exists(templatePath))
        {
            if (IsValidTemplateRoot(root))
            {
                yield return ResolveTemplateContentPath(root);
            }

            if (Directory.Exists(Path.Combine(templatePath, "Template")))
            {
                yield return Path.Combine(templatePath, "Template");
            }

            if (Directory.Exists(Path.Combine(templatePath, "Sources")))
            {
                yield return templatePath;
            }
        }

        if (Directory.Exists(Path.Combine(root, "Sources")))
        {
            yield return root;
        }
    }
}
