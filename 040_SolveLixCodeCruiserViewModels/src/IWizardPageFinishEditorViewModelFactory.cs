/*
 * Creates the editor view model for a wizard's finish page.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards.PageEditors;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface IWizardPageFinishEditorViewModelFactory
    {
        WizardPageFinishEditorViewModel Create();
    }
}
