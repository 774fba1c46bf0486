/*
 * Creates the load-and-compare process page of the import wizard.
 */
using SolveLix.CodeCruiser.ViewModels.Wizards.Import.Pages;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface ILoadAndCompareProcessPageViewModelFactory
    {
        LoadAndCompareProcessPageViewModel Create();
    }
}
