namespace SolveLix.CodeCruiser.ViewModels.Dialogs.Settings
{
    /// <summary>
    /// ISettingsViewModelFactory
    /// </summary>
    public interface ISettingsViewModelFactory
    {
        /// <summary>
        /// Create
        /// </summary>
        /// <returns></returns>
        SettingsViewModel Create();
    }
}
