namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Notifiers.Settings
{
    /// <summary>
    /// Expandable panel of a notifier's type-specific settings.
    /// </summary>
    public interface INotifierSettingsProperties
    {
    }
}
