/*
 * Creates the object selection page of the import wizard.
 */
using SolveLix.CodeCruiser.ViewModels.Wizards.Import.Pages;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface ISelectObjectsPageViewModelFactory
    {
        SelectObjectsPageViewModel Create();
    }
}
