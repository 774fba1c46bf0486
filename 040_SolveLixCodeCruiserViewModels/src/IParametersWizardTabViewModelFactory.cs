/*
 * Creates the parameters tab for a parent WizardViewModel; screens get theirs from a separate
 * factory.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards.Tabs;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface IParametersWizardTabViewModelFactory
    {
        ParametersWizardTabViewModel Create(WizardViewModel parent);
    }
}
