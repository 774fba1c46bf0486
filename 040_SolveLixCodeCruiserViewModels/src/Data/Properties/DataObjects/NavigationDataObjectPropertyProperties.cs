/*
 * Sets up the panel types for navigation properties: an empty abstract base over the shared data
 * object property panel, and a sealed panel for the navigation to a parent.
 */
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.DataObjects
{
    /// <summary>
    /// Shared panel of the navigation properties (to a parent or to children).
    /// </summary>
    public abstract class NavigationDataObjectPropertyProperties<T, TViewModel> : DataObjectPropertyProperties<T, TViewModel>
        where T : NavigationDataObjectProperty
        where TViewModel : ITreeItemViewModel
    {
    }

    public sealed class NavigationToParentDataObjectPropertyProperties : NavigationDataObjectPropertyProperties<NavigationToParentDataObjectProperty, NavigationToParentDataObjectPropertyViewModel>
    {
    }
}
