namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects.Tabs.Dialogs
{
    /// <summary>
    /// IResourceManagerDialogViewModelFactory
    /// </summary>
    public interface IResourceManagerDialogViewModelFactory
    {
        /// <summary>
        /// Create
        /// </summary>
        /// <returns></returns>
        ResourceManagerDialogViewModel Create();
    }
}
