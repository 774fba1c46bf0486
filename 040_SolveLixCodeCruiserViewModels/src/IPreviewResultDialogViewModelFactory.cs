/*
 * Creates the dialog that presents an IExportResult for the given Solution.
 */
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.ExportModule.Contracts;
using SolveLix.CodeCruiser.ViewModels.Dialogs;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface IPreviewResultDialogViewModelFactory
    {
        PreviewResultDialogViewModel Create(Solution solution, IExportResult exportResult);
    }
}
