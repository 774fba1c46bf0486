/*
 * Creates the default values tab for the given parent WizardViewModel.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards.Tabs;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface IDefaultValuesWizardTabViewModelFactory
    {
        DefaultValuesWizardTabViewModel Create(WizardViewModel parent);
    }
}
