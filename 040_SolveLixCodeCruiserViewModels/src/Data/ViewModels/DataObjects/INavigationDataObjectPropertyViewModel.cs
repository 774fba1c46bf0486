/*
 * Data object property view model whose Model is redeclared as NavigationDataObjectProperty.
 */
using SolveLix.CodeCruiser.Data.DataObjects;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects
{
    public interface INavigationDataObjectPropertyViewModel : IDataObjectPropertyViewModel
    {
        NavigationDataObjectProperty Model { get; }
    }
}
