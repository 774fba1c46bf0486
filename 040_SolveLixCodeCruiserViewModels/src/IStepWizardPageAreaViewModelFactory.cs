/*
 * Creates the page area editor for a parent StepWizardPageViewModel.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards.PageEditors;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface IStepWizardPageAreaViewModelFactory
    {
        StepWizardPageAreaViewModel Create(StepWizardPageViewModel parent);
    }
}
