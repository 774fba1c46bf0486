using System.Collections.Generic;
using System.Windows;

namespace SolveLix.Windows;

/// <summary>
/// Resources the application merges into its own resources at start-up, for the main window.
/// </summary>
public interface IMainWindowResources
{
    IEnumerable<ResourceDictionary> GetResources();
}
