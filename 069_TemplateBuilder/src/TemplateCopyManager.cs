using System;
using System.IO;
using System.Linq;

namespace TemplateBuilder;

/// <summary>
/// Copies the template folder tree into the destination as it is (marker names included),
/// leaving out the excluded directories (full paths) and everything under them.
/// </summary>
public sealed class TemplateCopyManager : ICopyManager
{
    private readonly string _templatePath;
    private readonly ICopyPerformerFactory _copyPerformerFactory;
    private readonly string[] _excludedDirectories;

    public TemplateCopyManager(string templatePath, string destination, ICopyPerformerFactory copyPerformerFactory, string[] excludedDirectories)
    {
        _templatePath = templatePath;
        Destination = destination;
        _copyPerformerFactory = copyPerformerFactory;
        // Excluded paths get the same full-path, no-trailing-separator form as each subdirectory
        // checked below, so "bin\" and "bin" match alike. Null means nothing is excluded.
        _excludedDirectories = (excludedDirectories ?? Array.Empty<string>()).Select(TrimPath).ToArray();
    }

    public string Destination { get; }

    public void Copy()
    {
        CopyDirectory(_templatePath, Destination);
    }

    private void CopyDirectory(string source, string target)
    {
        Directory.CreateDirectory(target);

        foreach (var file in Directory.GetFiles(source))
        {
            var targetFile = Path.Combine(target, Path.GetFileName(file));
            // With no factory, or no performer for this file, the file is copied unchanged and an
            // existing target is overwritten.
            var performer = _copyPerformerFactory?.GetPerformer(file);
            if (performer != null)
            {
                performer.Copy(file, targetFile);
            }
            else
            {
                File.Copy(file, targetFile, true);
            }
        }

        foreach (var directory in Directory.GetDirectories(source))
        {
            var fullPath = TrimPath(directory);
            // Case is ignored even on case-sensitive file systems, so "Bin" and "bin" are both
            // left out there.
            if (_excludedDirectories.Contains(fullPath, StringComparer.OrdinalIgnoreCase))
            {
                continue;
            }

            CopyDirectory(directory, Path.Combine(target, Path.GetFileName(directory)));
        }
    }

    private static string TrimPath(string path)
    {
        return Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
    }
}
