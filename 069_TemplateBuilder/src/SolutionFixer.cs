using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace TemplateBuilder;

/// <summary>
/// Fixes the .sln files of a generated solution after template folders were left out.
/// </summary>
public static class SolutionFixer
{
    /// <summary>
    /// Solution folder entries have no project file, so they are never removed.
    /// </summary>
    private const string SolutionFolderTypeGuid = "{2150E333-8FDC-42A3-9474-1A3956D46DE8}";

    /// <summary>
    /// Captures the type GUID, the relative path and the project GUID of a Project line.
    /// </summary>
    private static readonly Regex ProjectLineRegex = new Regex(
        @"^Project\(""(?<type>\{[^}]+\})""\)\s*=\s*""[^""]*""\s*,\s*""(?<path>[^""]*)""\s*,\s*""(?<guid>\{[^}]+\})""",
        RegexOptions.Compiled);

    /// <summary>
    /// Every .sln under <paramref name="path"/> loses the projects whose files are missing, with
    /// their configuration, nesting and dependency lines. With <paramref name="replaceVersions"/>
    /// a PackageReference of a listed project whose package has a central version in the nearest
    /// Directory.Packages.props loses its own version, so the central one applies.
    /// </summary>
    public static void FixAllSolutions(string path, bool replaceVersions = false)
    {
        if (!Directory.Exists(path))
        {
            return;
        }

        // ToArray collects every solution before any file is rewritten.
        foreach (var solution in Directory.EnumerateFiles(path, "*.sln", SearchOption.AllDirectories).ToArray())
        {
            var projects = RemoveMissingProjects(solution);
            if (replaceVersions)
            {
                foreach (var project in projects)
                {
                    RemoveCentralVersions(project);
                }
            }
        }
    }

    /// <summary>
    /// Returns the project files the solution still lists.
    /// </summary>
    private static List<string> RemoveMissingProjects(string solution)
    {
        var projects = new List<string>();
        // An unreadable file is left as it is and lists no projects.
        if (!TextFile.TryRead(solution, out var text, out var hasBom))
        {
            return projects;
        }

        var directory = Path.GetDirectoryName(solution);
        // Splitting on '\n' alone leaves '\r' at the line ends, and joining with '\n' restores the
        // same endings.
        var lines = text.Split('\n').ToList();
        var removedGuids = new List<string>();

        for (var i = 0; i < lines.Count; i++)
        {
            // Trim also drops the trailing '\r' before matching.
            var match = ProjectLineRegex.Match(lines[i].Trim());
            if (!match.Success || match.Groups["type"].Value.Equals(SolutionFolderTypeGuid, StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            // Solution paths use backslashes; they become this platform's separator here.
            var projectPath = Path.Combine(directory, match.Groups["path"].Value.Replace('\\', Path.DirectorySeparatorChar));
            if (File.Exists(projectPath))
            {
                projects.Add(projectPath);
                continue;
            }

            // A path that names an existing folder is kept but not listed as a project.
            if (Directory.Exists(projectPath))
            {
                continue;
            }

            // The block runs to the next EndProject line, or to the last line if there is none.
            var end = i;
            while (end < lines.Count - 1 && lines[end].Trim() != "EndProject")
            {
                end++;
            }

            lines.RemoveRange(i, end - i + 1);
            removedGuids.Add(match.Groups["guid"].Value);
            // Step back so the line that moved into position i is checked next.
            i--;
        }

        if (removedGuids.Count > 0)
        {
            // Every other line naming a removed GUID goes too, which covers configuration, nesting
            // and dependency lines. Case is ignored when comparing.
            lines.RemoveAll(line => removedGuids.Any(guid => line.IndexOf(guid, StringComparison.OrdinalIgnoreCase) >= 0));
            // Written only when something was removed, with the byte order mark kept as it was
            // read.
            TextFile.Write(solution, string.Join("\n", lines), hasBom);
        }

        return projects;
    }

    private static void RemoveCentralVersions(string project)
    {
        var centralVersions = FindCentralVersions(Path.GetDirectoryName(project));
        if (centralVersions.Count == 0)
        {
            return;
        }

        // Whitespace is preserved so only the version parts change in the saved file.
        var document = XDocument.Load(project, LoadOptions.PreserveWhitespace);
        var changed = false;
        foreach (var reference in document.Descendants().Where(element => element.Name.LocalName == "PackageReference"))
        {
            // Update items count as well as Include items.
            var id = (string)reference.Attribute("Include") ?? (string)reference.Attribute("Update");
            if (id == null || !centralVersions.Contains(id.Trim()))
            {
                continue;
            }

            var versions = reference.Elements().Where(element => element.Name.LocalName == "Version").ToArray();
            // Both a Version attribute and any Version child elements are dropped.
            if (reference.Attribute("Version") != null || versions.Length > 0)
            {
                // A null value removes the attribute.
                reference.SetAttributeValue("Version", null);
                versions.Remove();
                changed = true;
            }
        }

        if (changed)
        {
            // Saved only when a version was actually removed.
            document.Save(project);
        }
    }

    private static HashSet<string> FindCentralVersions(string directory)
    {
        // Package ids are compared ignoring case.
        var ids = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        // Walks up from the project's folder. The first Directory.Packages.props found is the only
        // one read, even if it has no entries.
        for (var current = new DirectoryInfo(directory); current != null; current = current.Parent)
        {
            var props = Path.Combine(current.FullName, "Directory.Packages.props");
            if (!File.Exists(props))
            {
                continue;
            }

            foreach (var version in XDocument.Load(props).Descendants().Where(element => element.Name.LocalName == "PackageVersion"))
            {
                var id = (string)version.Attribute("Include");
                if (!string.IsNullOrWhiteSpace(id))
                {
                    ids.Add(id.Trim());
                }
            }

            break;
        }

        return ids;
    }
}
