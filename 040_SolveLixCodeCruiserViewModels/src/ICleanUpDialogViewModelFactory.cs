/*
 * Creates a clean-up dialog view model for the given Solution.
 */
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.ViewModels.Dialogs;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface ICleanUpDialogViewModelFactory
    {
        CleanUpDialogViewModel Create(Solution solution);
    }
}
