/*
 * Finds the single solution file with a given name inside an export folder. It first checks the
 * fixed location Sources/<name> under the root and returns it if it exists. Otherwise it searches
 * the whole tree and drops hits inside the .origin and customcode folders. It accepts the result
 * only when exactly one distinct path remains, and throws when none or several are left.
 */
namespace SolveLix.CodeCruiser.Export.Services.Export;

internal static class ExportSolutionPathResolver
{
    public static string ResolveSolutionFilePath(string exportRootPath, string solutionFileName)
    {
        if (string.IsNullOrWhiteSpace(exportRootPath))
        {
            throw new ArgumentException("Export root path is required.", nameof(exportRootPath));
        }

        if (string.IsNullOrWhiteSpace(solutionFileName))
        {
            throw new ArgumentException("Solution file name is required.", nameof(solutionFileName));
        }

        // The direct check under Sources wins even if copies exist elsewhere, so the recursive
        // search below runs only when that file is missing.
        var sourcesPath = Path.GetFullPath(Path.Combine(exportRootPath, "Sources", solutionFileName));
        if (File.Exists(sourcesPath))
        {
            return sourcesPath;
        }

        var originRoot = Path.GetFullPath(Path.Combine(exportRootPath, ".origin"));
        var customCodeRoot = Path.GetFullPath(Path.Combine(exportRootPath, "customcode"));

        // Paths are made full so they can be compared with the full excluded roots. Distinct
        // ignores case, so two spellings of one file count once.
        var matches = Directory.EnumerateFiles(exportRootPath, solutionFileName, SearchOption.AllDirectories)
            .Select(Path.GetFullPath)
            .Where(path => !IsUnderDirectory(originRoot, path))
            .Where(path => !IsUnderDirectory(customCodeRoot, path))
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToArray();

        if (matches.Length == 1)
        {
            return matches[0];
        }

        throw new InvalidOperationException(matches.Length == 0
            ? $"Solution file '{solutionFileName}' was not found under '{exportRootPath}'."
            : $"Multiple solution files named '{solutionFileName}' were found under '{exportRootPath}': {string.Join(", ", matches)}");
    }

    private static bool IsUnderDirectory(string directoryPath, string filePath)
    {
        // Trimming trailing separators and then adding exactly one keeps a sibling such as
        // customcode2 from matching customcode, and the comparison ignores case.
        var normalizedDirectoryPath = directoryPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        var comparisonPath = normalizedDirectoryPath + Path.DirectorySeparatorChar;
        return filePath.StartsWith(comparisonPath, StringComparison.OrdinalIgnoreCase);
    }
}
