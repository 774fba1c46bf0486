/*
 * Builds the import wizard view model in one of two modes: creating a new solution, where no
 * solution is passed, or importing into an existing solution. GetWizardViewModel asks the context
 * factory for a Classic-type context, picks the caption by mode and turns that context's page
 * sequence into an array, so every page factory call runs while the wizard is being built.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.ViewModels.Wizards.Common;
using SolveLix.CodeCruiser.ViewModels.Wizards.Import.Pages;

namespace SolveLix.CodeCruiser.ViewModels.Wizards.Import;

/// <summary>
/// Used to create <see cref="ImportWizardViewModel"/>s.
/// </summary>
public sealed class ImportWizardFactory : IImportWizardFactory
{
    /// <summary>
    /// Creates a new instance of <see cref="ImportWizardFactory"/>.
    /// </summary>
    public ImportWizardFactory(CodeCruiser.ViewModels.IImportWizardContextFactory contextFactory, IImportWizardPageFactory pageFactory)
    {
        ContextFactory = contextFactory;
        PageFactory = pageFactory;
    }

    private CodeCruiser.ViewModels.IImportWizardContextFactory ContextFactory { get; set; }
    private IImportWizardPageFactory PageFactory { get; set; }

    /// <summary>
    /// Create solution wizard.
    /// </summary>
    public ImportWizardViewModel CreateSolutionWizard()
    {
        return GetWizardViewModel(ImportWizardMode.CreateSolution, null);
    }

    /// <summary>
    /// Create import wizard.
    /// </summary>
    /// <param name="solution"></param>
    /// <returns></returns>
    public ImportWizardViewModel ImportWizard(CodeCruiser.Data.Solution solution)
    {
        return GetWizardViewModel(ImportWizardMode.Import, solution);
    }

    /// <summary>
    /// The solution is null in CreateSolution mode and is handed to the context factory as it is.
    /// </summary>
    private ImportWizardViewModel GetWizardViewModel(ImportWizardMode mode, CodeCruiser.Data.Solution solution)
    {
        // The pages are chosen from the mode stored on the created context, not from the mode
        // argument.
        var context = ContextFactory.Create(mode, solution, ImportWizardType.Classic);
        return new ImportWizardViewModel(
            mode == ImportWizardMode.CreateSolution ? Resources.NewSolutionWizard_Caption : Resources.ImportWizard_Caption,
            context,
            GetPages(context.Mode).ToArray());
    }

    /// <summary>
    /// The order of the yields is the wizard's step order. CreateSolution mode yields ten pages:
    /// three solution pages, then the seven shared ones. Import mode yields only the seven shared
    /// pages.
    /// </summary>
    private System.Collections.Generic.IEnumerable<ImportWizardPageViewModel> GetPages(ImportWizardMode mode)
    {
        if (mode == ImportWizardMode.CreateSolution)
        {
            yield return PageFactory.CreateNewSolutionProperties();
            yield return PageFactory.CreatePoweredByAiSolution();
            yield return PageFactory.CreatePoweredByAiImportProcess();
        }

        yield return PageFactory.CreateDatabaseConnection();
        yield return PageFactory.CreateDatabasePlatformSettings();
        yield return PageFactory.CreateLoadAndCompareSettings();
        yield return PageFactory.CreateLoadAndCompareProcess();
        yield return PageFactory.CreateSelectObjects();
        yield return PageFactory.CreateSelectRelations();
        yield return PageFactory.CreateImportProcess();
    }
}
