/*
 * Creates the confirmation dialog for extracting custom code, given the export path and the custom
 * code path.
 */
using SolveLix.CodeCruiser.ViewModels.Dialogs;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface IExtractCustomCodeConfirmationDialogViewModelFactory
    {
        ExtractCustomCodeConfirmationDialogViewModel Create(string exportPath, string customCodePath);
    }
}
