/*
 * Builds an import wizard context from the wizard mode, the original Solution and the wizard type.
 */
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.ViewModels.Wizards.Import;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface IImportWizardContextFactory
    {
        ImportWizardContext Create(ImportWizardMode mode, Solution originalSolution, ImportWizardType wizardType);
    }
}
