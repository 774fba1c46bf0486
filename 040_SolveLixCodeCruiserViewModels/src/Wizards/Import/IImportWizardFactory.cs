/*
 * Creates an import wizard view model, either for a new solution or for importing into the given
 * Solution.
 */
using SolveLix.CodeCruiser.Data;

namespace SolveLix.CodeCruiser.ViewModels.Wizards.Import
{
    public interface IImportWizardFactory
    {
        ImportWizardViewModel CreateSolutionWizard();
        ImportWizardViewModel ImportWizard(Solution solution);
    }
}
