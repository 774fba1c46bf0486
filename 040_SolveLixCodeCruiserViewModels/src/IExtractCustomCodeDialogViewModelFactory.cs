/*
 * Creates the custom code extraction dialog from an export path, an origin path and a custom code
 * path.
 */
using SolveLix.CodeCruiser.ViewModels.Dialogs;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface IExtractCustomCodeDialogViewModelFactory
    {
        ExtractCustomCodeDialogViewModel Create(string exportPath, string originPath, string customCodePath);
    }
}
