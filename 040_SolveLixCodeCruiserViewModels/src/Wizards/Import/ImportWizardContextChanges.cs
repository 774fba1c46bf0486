/*
 * Enumerates which part of the import wizard context changed, from SolutionName through
 * AiInputFilePath; None = 0 is the type's default value.
 */
namespace SolveLix.CodeCruiser.ViewModels.Wizards.Import
{
    public enum ImportWizardContextChanges
    {
        None = 0,
        SolutionName = 1,
        ModuleName = 2,
        DatabasePlatform = 3,
        DatabaseConnectionSettings = 4,
        SkipImportObjects = 5,
        DefaultCulture = 6,
        ComparedObjects = 7,
        Result = 8,
        WizardType = 9,
        SelectedProjectDirectory = 10,
        AiInputFilePath = 11
    }
}
