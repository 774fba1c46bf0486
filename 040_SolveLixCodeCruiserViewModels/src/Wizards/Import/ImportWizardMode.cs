/*
 * Selects creating a solution or importing; None = 0 is the default.
 */
namespace SolveLix.CodeCruiser.ViewModels.Wizards.Import
{
    public enum ImportWizardMode
    {
        None = 0,
        CreateSolution = 1,
        Import = 2
    }
}
