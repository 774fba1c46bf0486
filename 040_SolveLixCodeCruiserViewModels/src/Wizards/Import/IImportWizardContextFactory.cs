using SolveLix.CodeCruiser.Data;

namespace SolveLix.CodeCruiser.ViewModels.Wizards.Import
{
    /// <summary>
    /// IImportWizardContextFactory
    /// </summary>
    public interface IImportWizardContextFactory
    {
        /// <summary>
        /// Create
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="originalSolution"></param>
        /// <returns></returns>
        ImportWizardContext Create(ImportWizardMode mode, Solution originalSolution);
    }
}
