using System;
using System.IO;
using System.Linq;

namespace TemplateBuilder;

/// <summary>
/// A marker file names what it marks plus the marker extension: "web.config.replaceignore"
/// marks "web.config"; a file named just ".replaceignore" marks its folder.
/// </summary>
public static class MarkerFilesManager
{
    /// <summary>
    /// Full paths of the files and folders under <paramref name="path"/> that carry the marker.
    /// </summary>
    public static string[] GetSkippedPaths(string path, string markerExtension)
    {
        return GetMarkers(path, markerExtension)
            .Select(marker => marker.Substring(0, marker.Length - markerExtension.Length)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar))
            .ToArray();
    }

    public static void RemoveMarkers(string path, string markerExtension)
    {
        foreach (var marker in GetMarkers(path, markerExtension))
        {
            File.Delete(marker);
        }
    }

    private static string[] GetMarkers(string path, string markerExtension)
    {
        return Directory.EnumerateFiles(Path.GetFullPath(path), "*" + markerExtension, SearchOption.AllDirectories)
            .Where(file => file.EndsWith(markerExtension, StringComparison.OrdinalIgnoreCase))
            .ToArray();
    }
}
