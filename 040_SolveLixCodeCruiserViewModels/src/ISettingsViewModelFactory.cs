/*
 * Creates a new settings view model and takes no arguments.
 */
using SolveLix.CodeCruiser.ViewModels.Dialogs.Settings;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface ISettingsViewModelFactory
    {
        SettingsViewModel Create();
    }
}
