/*
 * Gathers the three page-editor factories behind one interface. Step pages get an area editor tied
 * to their page view-model, while welcome and finish pages get editors created without a parent.
 * Each method only forwards to the matching injected factory.
 */
namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards.PageEditors
{
    public class WizardPageEditorsViewModelFactory : IWizardPageEditorsViewModelFactory
    {
        private readonly IStepWizardPageAreaViewModelFactory _stepWizardPageAreaViewModelFactory;
        private readonly IWizardPageWelcomeEditorViewModelFactory _welcomeEditorViewModelFactory;
        private readonly IWizardPageFinishEditorViewModelFactory _finishEditorViewModelFactory;
        public WizardPageEditorsViewModelFactory(
            IStepWizardPageAreaViewModelFactory stepWizardPageAreaViewModelFactory,
            IWizardPageWelcomeEditorViewModelFactory welcomeEditorViewModelFactory,
            IWizardPageFinishEditorViewModelFactory finishEditorViewModelFactory)
        {
            _stepWizardPageAreaViewModelFactory = stepWizardPageAreaViewModelFactory;
            _welcomeEditorViewModelFactory = welcomeEditorViewModelFactory;
            _finishEditorViewModelFactory = finishEditorViewModelFactory;
        }

        /// <summary>
        /// The page passed here reaches the StepWizardPageAreaViewModel constructor as its parent,
        /// which the area later uses to find the enclosing wizard.
        /// </summary>
        public StepWizardPageAreaViewModel Create(StepWizardPageViewModel parent)
            => _stepWizardPageAreaViewModelFactory.Create(parent: parent);

        public WizardPageWelcomeEditorViewModel CreateWelcome()
            => _welcomeEditorViewModelFactory.Create();

        public WizardPageFinishEditorViewModel CreateFinish()
            => _finishEditorViewModelFactory.Create();
    }
}
