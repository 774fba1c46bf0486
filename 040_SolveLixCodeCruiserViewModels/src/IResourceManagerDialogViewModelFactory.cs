/*
 * Creates a new resource manager dialog view model and takes no arguments.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects.Tabs.Dialogs;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface IResourceManagerDialogViewModelFactory
    {
        ResourceManagerDialogViewModel Create();
    }
}
