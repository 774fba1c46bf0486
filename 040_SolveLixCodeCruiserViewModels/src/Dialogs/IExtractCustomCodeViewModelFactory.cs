namespace SolveLix.CodeCruiser.ViewModels.Dialogs
{
    /// <summary>
    /// IExtractCustomCodeViewModelFactory
    /// </summary>
    public interface IExtractCustomCodeViewModelFactory
    {
        /// <summary>
        /// Create
        /// </summary>
        /// <param name="exportPath"></param>
        /// <param name="customCodePath"></param>
        /// <returns></returns>
        ExtractCustomCodeDialogViewModel Create(string exportPath, string customCodePath);

        /// <summary>
        /// Create Confirmation
        /// </summary>
        /// <param name="exportPath"></param>
        /// <param name="customCodePath"></param>
        /// <returns></returns>
        ExtractCustomCodeConfirmationDialogViewModel CreateConfirmation(string exportPath, string customCodePath);
    }
}
