using System;
using System.Collections.Generic;
using System.Linq;

namespace SolveLix.Data;

/// <summary>
/// Shared logic for recognizing section mirror folder names in tree paths.
/// </summary>
public static class TreeSectionMirrorPaths
{
    /// <summary>
    /// Compared ignoring case, so "entities" matches. Singular, plural and spaced spellings are
    /// listed separately because each is matched exactly.
    /// </summary>
    private static readonly HashSet<string> MirrorNames = new(StringComparer.OrdinalIgnoreCase)
    {
        "Entities",
        "Entity",
        "Queries",
        "Query",
        "Wizards",
        "Wizard",
        "Connections",
        "Connection",
        "Formats",
        "Format",
        "Types",
        "Type",
        "Enums",
        "Enum",
        "Custom",
        "Custom types",
        "CustomTypes",
        "Notifiers",
        "Notifier",
        "Controls",
        "Control",
        "Screens",
        "Screen",
        "Programmability",
        "File storages",
        "FileStorages",
        "External Source Entities",
        "ExternalSourceEntities",
        "Digital workers",
        "Agents",
        "Agent",
        "Processes",
        "Workflows",
        "Workflow",
        "Permissions",
    };

    /// <summary>
    /// Returns true when the given folder or section name is a known mirror name.
    /// </summary>
    public static bool IsMirrorName(string folderName)
    {
        if (String.IsNullOrWhiteSpace(folderName))
            return false;

        return MirrorNames.Contains(folderName);
    }

    /// <summary>
    /// Returns true when the whole tree path or its first segment is a mirror name
    /// (e.g. "Entities", "Queries/Sub").
    /// </summary>
    public static bool IsMirrorPath(string path)
    {
        if (String.IsNullOrWhiteSpace(path))
            return false;

        // Backslashes become slashes and outer slashes are trimmed, so "\Entities\" matches
        // "Entities".
        var clean = path.Replace('\\', '/').Trim('/');

        if (MirrorNames.Contains(clean))
            return true;

        var firstSegment = clean.Split('/')[0];
        return MirrorNames.Contains(firstSegment);
    }

    /// <summary>
    /// Removes mirror segments from a path: "Entities/Sales|id" -> "Sales|id".
    /// Returns null when the path is entirely mirror segments.
    /// </summary>
    public static string StripMirrorSegments(string path)
    {
        if (String.IsNullOrWhiteSpace(path))
            return null;

        // Empty segments from doubled slashes are dropped. Mirror names are removed wherever they
        // occur, but only whole segments match, so "Entities|id" is kept.
        var segments = path.Replace('\\', '/').Trim('/')
            .Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries)
            .Where(segment => !MirrorNames.Contains(segment))
            .ToArray();

        // "Entities/Queries" leaves nothing and gives null, not an empty string.
        return segments.Length > 0 ? String.Join("/", segments) : null;
    }
}
