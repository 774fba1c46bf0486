namespace SolveLix.CodeCruiser.ViewModels.Services
{
    /// <summary>
    /// ITreeItemViewModelRemoveConfirmationServiceFactory
    /// </summary>
    public interface ITreeItemViewModelRemoveConfirmationServiceFactory
    {
        /// <summary>
        /// Create
        /// </summary>
        /// <returns></returns>
        TreeItemViewModelRemoveConfirmationService Create();
    }
}
