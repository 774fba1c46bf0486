/*
 * Creates the process page view model for the AI-powered import in the import wizard.
 */
using SolveLix.CodeCruiser.ViewModels.Wizards.Import.Pages;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface IPoweredByAiImportProcessViewModelFactory
    {
        PoweredByAiImportProcessViewModel Create();
    }
}
