using SolveLix.CodeCruiser.ViewModels.Wizards.Common;

namespace SolveLix.CodeCruiser.ViewModels.Wizards.Import.Pages
{
    /// <summary>
    /// Describes database import wizard page.
    /// </summary>
    public abstract class ImportWizardPageViewModel : WizardPageViewModel<ImportWizardContext, ImportWizardContextChangedEventArgs>
    {
        #region Private variables

        /// <summary>
        /// Null means the page applies to every wizard type; otherwise only to the matching one.
        /// </summary>
        private readonly ImportWizardType? _wizardType;
        
        #endregion

        #region Constructors

        /// <summary>
        /// Init new instance of ImportWizardPageViewModel.
        /// </summary>
        /// <param name="caption"></param>
        /// <param name="description"></param>
        /// <param name="stepByStepPage"></param>
        protected ImportWizardPageViewModel(string key, string caption, string description = null, bool stepByStepPage = false, ImportWizardType? wizardType = ImportWizardType.Classic) : base(key, caption, description)
        {
            // The default is Classic, so a derived page that passes no type is shown only in the
            // Classic wizard.
            _wizardType = wizardType;
            StepByStepPage = stepByStepPage;
        }

        #endregion

        #region Public properties
        
        /// <summary>
        /// Returns true if this is step-by-step page.
        /// </summary>
        public bool StepByStepPage { get; }

        /// <summary>
        /// Returns true if wizard is in create solution mode
        /// </summary>
        public bool IsCreateSolutionMode => Context.Mode == ImportWizardMode.CreateSolution;

        /// <summary>
        /// Returns true if wizard is in import mode
        /// </summary>
        public bool IsImportMode => Context.Mode == ImportWizardMode.Import;

        #endregion

        #region WizardPageViewModel implementation

        /// <summary>
        /// Returns true if this wizard is visible
        /// </summary>
        /// <param name="changes"></param>
        /// <returns></returns>
        public override bool GetIsVisible(ImportWizardContextChangedEventArgs changes)
        {
            // A page with a type is hidden whenever Context.WizardType differs, whatever the
            // changes argument says.
            return _wizardType == null || Context.WizardType == _wizardType;
        }

        #endregion
    }
}
