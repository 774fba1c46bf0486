/*
 * Scoped factory for the pages, parameters and default values tabs of the wizard editor.
 */
using VelveLia.Extensions.DependencyInjection;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards.Tabs
{
    [ResolveDependency(ResolveDependencyLifetime.ResolveDependencyScoped)]
    public interface IWizardTabViewModelFactory
    {
        PagesWizardTabViewModel CreatePages(BaseTreeViewModel parent);

        /// <summary>
        /// CreatePages accepts any BaseTreeViewModel, but this method and CreateDefaultValues
        /// require a WizardViewModel parent.
        /// </summary>
        ParametersWizardTabViewModel CreateParameters(WizardViewModel parent);

        DefaultValuesWizardTabViewModel CreateDefaultValues(WizardViewModel parent);
    }
}
