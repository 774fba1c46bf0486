using SolveLix.CodeCruiser.ViewModels.Dialogs;

namespace SolveLix.CodeCruiser.ViewModels
{
    /// <summary>
    /// Creates the AI models dialog view model.
    /// </summary>
    public interface IAiModelsDialogViewModelFactory
    {
        AiModelsDialogViewModel Create();
    }
}
