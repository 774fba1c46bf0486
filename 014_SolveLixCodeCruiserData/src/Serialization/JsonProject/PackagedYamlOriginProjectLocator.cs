/*
 * Finds the Solution2 origin project directory by walking upward from a start directory to the
 * filesystem root. At each level it tries five fixed layouts in order, from the deployed
 * OriginTemplates folder through to source-tree TestProjects paths. It returns the first one that
 * IsValidSolution2 accepts, or null once the root has been passed. A directory counts only if it
 * has a ".project" folder holding module.yml and types/enums/OperationResultEnum.yml.
 */
using System;
using System.IO;

namespace SolveLix.CodeCruiser.Data.Serialization.JsonProject;

/// <summary>
/// Resolves the packaged PostgreSQL Solution2 origin project.
/// </summary>
public static class PackagedYamlOriginProjectLocator
{
    public const string OriginTemplatesDirectoryName = "OriginTemplates";

    public const string PostgreSqlSolution2Name = "Solution2";

    public static string LocateSolution2Project(string baseDirectory = null)
    {
        // Null or whitespace input falls back to AppContext.BaseDirectory. For example, starting
        // at /app/bin, all five candidates under /app/bin are tried before any under /app.
        for (var dir = new DirectoryInfo(string.IsNullOrWhiteSpace(baseDirectory) ? AppContext.BaseDirectory : baseDirectory); dir != null; dir = dir.Parent)
        {
            var deployed = Path.Combine(dir.FullName, OriginTemplatesDirectoryName, PostgreSqlSolution2Name);
            if (IsValidSolution2(deployed))
            {
                return deployed;
            }

            var directFromBase = Path.Combine(dir.FullName, PostgreSqlSolution2Name);
            if (IsValidSolution2(directFromBase))
            {
                return directFromBase;
            }

            var sibling = Path.Combine(dir.FullName, "CCService", "TestProjects", PostgreSqlSolution2Name);
            if (IsValidSolution2(sibling))
            {
                return sibling;
            }

            var nested = Path.Combine(dir.FullName, "CodeCruiser", "CCService", "TestProjects", PostgreSqlSolution2Name);
            if (IsValidSolution2(nested))
            {
                return nested;
            }

            var sourceRepo = Path.Combine(dir.FullName, "code-cruiser", "CodeCruiser", "CCService", "TestProjects", PostgreSqlSolution2Name);
            if (IsValidSolution2(sourceRepo))
            {
                return sourceRepo;
            }
        }

        return null;
    }

    public static bool IsValidSolution2(string path)
    {
        // Null, whitespace or absent paths are rejected before any subpath is built.
        if (string.IsNullOrWhiteSpace(path) || !Directory.Exists(path))
        {
            return false;
        }

        var project = Path.Combine(path, ".project");
        if (!Directory.Exists(project))
        {
            return false;
        }

        var enumYml = Path.Combine(project, "types", "enums", "OperationResultEnum.yml");
        var moduleYml = Path.Combine(project, "module.yml");
        return File.Exists(enumYml) && File.Exists(moduleYml);
    }
}
