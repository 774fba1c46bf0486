using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SolveLix.Windows.Dialogs;

/// <summary>
/// Resources from a factory that is called on every request, so each caller gets its own
/// dictionaries.
/// </summary>
public abstract class WindowResources : IWindowsServiceResources, IMainWindowResources
{
    private readonly Func<IEnumerable<ResourceDictionary>> _createResources;

    protected WindowResources(Func<IEnumerable<ResourceDictionary>> createResources)
    {
        _createResources = createResources;
    }

    public IEnumerable<ResourceDictionary> GetResources() => _createResources().ToList();
}
