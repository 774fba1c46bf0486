/*
 * Binds the property editor base to navigation-to-child data object properties and their view
 * model, adding no members of its own.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects;
using SolveLix.CodeCruiser.Data.DataObjects;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.DataObjects
{
    public sealed class NavigationToChildDataObjectPropertyProperties : NavigationDataObjectPropertyProperties<NavigationToChildDataObjectProperty, NavigationToChildDataObjectPropertyViewModel>
    {
    }
}
