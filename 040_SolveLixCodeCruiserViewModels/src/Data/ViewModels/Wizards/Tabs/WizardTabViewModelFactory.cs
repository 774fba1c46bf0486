/*
 * Builds the wizard's tab view-models by forwarding to three injected factories, one each for the
 * pages, parameters and default-values tabs. The pages tab accepts any BaseTreeViewModel as its
 * parent, while the parameters and default-values tabs require a WizardViewModel.
 */
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards.Tabs
{
    internal sealed class WizardTabViewModelFactory : IWizardTabViewModelFactory
    {
        private readonly IPagesWizardTabViewModelFactory _pagesWizardTabViewModelFactory;
        private readonly IParametersWizardTabViewModelFactory _parametersWizardTabViewModelFactory;
        private readonly IDefaultValuesWizardTabViewModelFactory _defaultValuesWizardTabViewModelFactory;
        /// <summary>
        /// Each factory is stored as given, and each Create method returns whatever the matching
        /// factory builds for the given parent.
        /// </summary>
        public WizardTabViewModelFactory(
            IPagesWizardTabViewModelFactory pagesWizardTabViewModelFactory,
            IParametersWizardTabViewModelFactory parametersWizardTabViewModelFactory,
            IDefaultValuesWizardTabViewModelFactory defaultValuesWizardTabViewModelFactory
        )
        {
            _pagesWizardTabViewModelFactory = pagesWizardTabViewModelFactory;
            _parametersWizardTabViewModelFactory = parametersWizardTabViewModelFactory;
            _defaultValuesWizardTabViewModelFactory = defaultValuesWizardTabViewModelFactory;
        }

        public PagesWizardTabViewModel CreatePages(BaseTreeViewModel parent) => _pagesWizardTabViewModelFactory.Create(parent: parent);

        public ParametersWizardTabViewModel CreateParameters(WizardViewModel parent) => _parametersWizardTabViewModelFactory.Create(parent: parent);
        public DefaultValuesWizardTabViewModel CreateDefaultValues(WizardViewModel parent) => _defaultValuesWizardTabViewModelFactory.Create(parent: parent);
    }
}
