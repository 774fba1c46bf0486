using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TemplateBuilder;

/// <summary>
/// Replaces the template markers in the contents of the copied text files. Files and folders in
/// the skipped paths keep their markers, and so does everything when the template origin is
/// prepared.
/// </summary>
public sealed class TemplateReplacementManager
{
    private readonly string _destination;
    private readonly Dictionary<string, string> _parameters;
    private readonly bool _prepareTemplateOrigin;
    private readonly string[] _skippedPaths;
    private readonly List<(string Path, string Text, bool HasBom)> _templates = new List<(string, string, bool)>();

    public TemplateReplacementManager(string destination, Dictionary<string, string> parameters, bool prepareTemplateOrigin, string[] skippedPaths)
    {
        _destination = destination;
        _parameters = parameters;
        _prepareTemplateOrigin = prepareTemplateOrigin;
        _skippedPaths = skippedPaths ?? Array.Empty<string>();
    }

    /// <summary>
    /// Finds the text files whose contents change and works out their new contents.
    /// </summary>
    public void ProcessReplacementTemplates()
    {
        _templates.Clear();
        if (_prepareTemplateOrigin)
        {
            return;
        }

        foreach (var file in Directory.EnumerateFiles(Path.GetFullPath(_destination), "*", SearchOption.AllDirectories))
        {
            if (IsSkipped(file) || !TextFile.TryRead(file, out var text, out var hasBom))
            {
                continue;
            }

            var replaced = Markers.Replace(text, _parameters);
            if (replaced != text)
            {
                _templates.Add((file, replaced, hasBom));
            }
        }
    }

    /// <summary>
    /// Writes the contents worked out by <see cref="ProcessReplacementTemplates"/>.
    /// </summary>
    public void Replace()
    {
        foreach (var template in _templates)
        {
            TextFile.Write(template.Path, template.Text, template.HasBom);
        }

        _templates.Clear();
    }

    private bool IsSkipped(string file)
    {
        return _skippedPaths.Any(skipped =>
            file.Equals(skipped, StringComparison.OrdinalIgnoreCase)
            || file.StartsWith(skipped + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase));
    }
}
