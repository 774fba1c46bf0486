using System.Collections.Generic;
using SolveLix.CodeCruiser.ViewModels.Wizards.Common;
using SolveLix.CodeCruiser.ViewModels.Wizards.Import.Pages;
using SolveLix.ViewModels.Wizards;

namespace SolveLix.CodeCruiser.ViewModels.Wizards.Import;

/// <summary>
/// Used to show import settings.
/// </summary>
public sealed class ImportWizardViewModel : CodeCruiserWizardViewModel<ImportWizardPageViewModel, ImportWizardContext, ImportWizardContextChangedEventArgs>
{
    #region Methods

    /// <summary>
    /// Import mode uses the plain wizard layout, create mode the step-by-step layout.
    /// </summary>
    internal ImportWizardViewModel(string header, ImportWizardContext context, IReadOnlyCollection<ImportWizardPageViewModel> pages)
        : base(header, context, pages, context.Mode == ImportWizardMode.Import ? WizardConfiguration.None : WizardConfiguration.StepByStep)
    {
    }

    protected override bool CanLeaveOK()
    {
        // OK is never allowed while the current page is a step-by-step page, whatever the base
        // class says, nor while the page itself refuses to be left (its import still running).
        return !CurrentPage.ViewModel.StepByStepPage && CurrentPage.ViewModel.CanLeave(WizardNavigation.OK) && base.CanLeaveOK();
    }

    protected override bool Close(WizardNavigation complete)
    {
        // The import manager may not exist yet if the wizard closes early; the cache is only saved
        // when display-name translation is on.
        if (Context.ImportManager != null && Context.ImportManager.Settings.TranslateDisplayNames)
        {
            // Save any AI translations we've got.
            Context.ImportManager.SaveTranslationCache();
        }

        return base.Close(complete);
    }

    #endregion
}
