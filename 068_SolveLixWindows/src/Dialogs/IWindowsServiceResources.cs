using System.Collections.Generic;
using System.Windows;

namespace SolveLix.Windows.Dialogs;

/// <summary>
/// Resources merged into every dialog; the data templates here pick the view of a dialog's
/// content view model.
/// </summary>
public interface IWindowsServiceResources
{
    IEnumerable<ResourceDictionary> GetResources();
}
