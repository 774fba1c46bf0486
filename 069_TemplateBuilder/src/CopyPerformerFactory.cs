using System.Collections.Generic;
using System.Linq;

namespace TemplateBuilder;

/// <summary>
/// The first added performer that accepts a file copies it.
/// </summary>
public sealed class CopyPerformerFactory : ICopyPerformerFactory
{
    private readonly List<ICopyPerformer> _performers = new List<ICopyPerformer>();

    public void AddPerformer(ICopyPerformer performer)
    {
        _performers.Add(performer);
    }

    public ICopyPerformer GetPerformer(string sourcePath)
    {
        return _performers.FirstOrDefault(performer => performer.CanCopy(sourcePath));
    }
}
