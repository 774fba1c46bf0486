/*
 * Creates the solution properties page of the AI-powered import in the import wizard.
 */
using SolveLix.CodeCruiser.ViewModels.Wizards.Import.Pages;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface IPoweredByAiSolutionPropertiesPageViewModelFactory
    {
        PoweredByAiSolutionPropertiesPageViewModel Create();
    }
}
