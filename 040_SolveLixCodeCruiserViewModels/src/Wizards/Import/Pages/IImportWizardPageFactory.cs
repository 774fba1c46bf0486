/*
 * Declares one creation method per import wizard page view model, eleven in all, covering the
 * classic pages from new solution properties through result messages and the AI-powered solution
 * and import process pages. Whether a call yields a new instance each time is up to the
 * implementation.
 */
using VelveLia.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels.Wizards.Import.Pages
{
    /// <summary>
    /// Marks the interface with the ResolveDependencyScoped lifetime of the imported dependency
    /// injection extension.
    /// </summary>
    [ResolveDependency(ResolveDependencyLifetime.ResolveDependencyScoped)]
    public interface IImportWizardPageFactory
    {
        NewSolutionPropertiesPageViewModel CreateNewSolutionProperties();
        DatabaseConnectionPageViewModel CreateDatabaseConnection();
        DatabasePlatformSettingsPageViewModel CreateDatabasePlatformSettings();
        LoadAndCompareSettingsPageViewModel CreateLoadAndCompareSettings();
        LoadAndCompareProcessPageViewModel CreateLoadAndCompareProcess();
        SelectObjectsPageViewModel CreateSelectObjects();
        SelectRelationsPageViewModel CreateSelectRelations();
        ImportProcessPageViewModel CreateImportProcess();
        PoweredByAiImportProcessViewModel CreatePoweredByAiImportProcess();
        ResultMessagesPageViewModel CreateResultMessages();
        PoweredByAiSolutionPropertiesPageViewModel CreatePoweredByAiSolution();
    }
}
