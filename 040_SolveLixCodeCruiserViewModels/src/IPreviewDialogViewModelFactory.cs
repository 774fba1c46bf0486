/*
 * Creates a new export preview dialog view model and takes no arguments.
 */
using SolveLix.CodeCruiser.ViewModels.Export;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface IPreviewDialogViewModelFactory
    {
        PreviewDialogViewModel Create();
    }
}
