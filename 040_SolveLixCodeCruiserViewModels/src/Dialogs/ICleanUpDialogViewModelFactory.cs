using SolveLix.CodeCruiser.Data;

namespace SolveLix.CodeCruiser.ViewModels.Dialogs
{
    /// <summary>
    /// ICleanUpDialogViewModelFactory
    /// </summary>
    public interface ICleanUpDialogViewModelFactory
    {
        /// <summary>
        /// Create
        /// </summary>
        /// <param name="solution"></param>
        /// <returns></returns>
        CleanUpDialogViewModel Create(Solution solution);
    }
}
