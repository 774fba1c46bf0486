/*
 * Creates the editor view model for a wizard's welcome page.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards.PageEditors;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface IWizardPageWelcomeEditorViewModelFactory
    {
        WizardPageWelcomeEditorViewModel Create();
    }
}
