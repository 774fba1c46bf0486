/*
 * Creates the database platform settings page of the import wizard.
 */
using SolveLix.CodeCruiser.ViewModels.Wizards.Import.Pages;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface IDatabasePlatformSettingsPageViewModelFactory
    {
        DatabasePlatformSettingsPageViewModel Create();
    }
}
