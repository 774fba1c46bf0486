/*
 * Creates wizard page editors: a step page area tied to its page, plus welcome and finish editors
 * that take no parent.
 */
namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards.PageEditors
{
    public interface IWizardPageEditorsViewModelFactory
    {
        StepWizardPageAreaViewModel Create(StepWizardPageViewModel parent);

        WizardPageWelcomeEditorViewModel CreateWelcome();

        WizardPageFinishEditorViewModel CreateFinish();
    }
}
