namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.FileStorages.Settings
{
    /// <summary>
    /// Expandable panel of a file storage's type-specific settings.
    /// </summary>
    public interface IFileStorageSettingsProperties
    {
    }
}
