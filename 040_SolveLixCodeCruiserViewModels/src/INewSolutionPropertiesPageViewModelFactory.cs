/*
 * Creates the new solution properties page of the import wizard.
 */
using SolveLix.CodeCruiser.ViewModels.Wizards.Import.Pages;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface INewSolutionPropertiesPageViewModelFactory
    {
        NewSolutionPropertiesPageViewModel Create();
    }
}
