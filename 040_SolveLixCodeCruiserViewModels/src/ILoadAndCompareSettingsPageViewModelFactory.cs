/*
 * Creates the load-and-compare settings page of the import wizard.
 */
using SolveLix.CodeCruiser.ViewModels.Wizards.Import.Pages;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface ILoadAndCompareSettingsPageViewModelFactory
    {
        LoadAndCompareSettingsPageViewModel Create();
    }
}
