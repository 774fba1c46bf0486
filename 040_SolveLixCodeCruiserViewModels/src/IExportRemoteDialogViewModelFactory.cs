/*
 * Creates a new remote export dialog view model and takes no arguments.
 */
using SolveLix.CodeCruiser.ViewModels.Export;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface IExportRemoteDialogViewModelFactory
    {
        ExportRemoteDialogViewModel Create();
    }
}
