using System.Collections.Generic;
using System.IO;

namespace TemplateBuilder;

/// <summary>
/// Runs the template copy, then gives the copied files and folders their solution names by
/// replacing the markers in their names. When the template origin is prepared the names keep
/// their markers.
/// </summary>
public sealed class SolutionCopyManager : ICopyManager
{
    private readonly ICopyManager _copyManager;
    private readonly Dictionary<string, string> _parameters;
    private readonly bool _prepareTemplateOrigin;

    public SolutionCopyManager(ICopyManager copyManager, Dictionary<string, string> parameters, bool prepareTemplateOrigin)
    {
        _copyManager = copyManager;
        _parameters = parameters;
        _prepareTemplateOrigin = prepareTemplateOrigin;
    }

    public string Destination => _copyManager.Destination;

    public void Copy()
    {
        _copyManager.Copy();

        if (!_prepareTemplateOrigin)
        {
            RenameEntries(Destination);
        }
    }

    private void RenameEntries(string directory)
    {
        foreach (var file in Directory.GetFiles(directory))
        {
            var name = Path.GetFileName(file);
            var newName = Markers.Replace(name, _parameters);
            if (newName != name)
            {
                File.Move(file, Path.Combine(directory, newName), true);
            }
        }

        foreach (var subdirectory in Directory.GetDirectories(directory))
        {
            RenameEntries(subdirectory);

            var name = Path.GetFileName(subdirectory);
            var newName = Markers.Replace(name, _parameters);
            if (newName != name)
            {
                Directory.Move(subdirectory, Path.Combine(directory, newName));
            }
        }
    }
}
