/*
 * Creates a new local export dialog view model and takes no arguments.
 */
using SolveLix.CodeCruiser.ViewModels.Export;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface IExportLocalDialogViewModelFactory
    {
        ExportLocalDialogViewModel Create();
    }
}
