/*
 * Tree item for a wizard action: the generic base does the work from the model, and this class
 * only names its wizard icon.
 */
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Actions;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions
{
    /// <summary>
    /// Tree item of a wizard action.
    /// </summary>
    public sealed class WizardActionViewModel : ActionViewModel<WizardAction, WizardActionProperties>
    {
        public WizardActionViewModel(WizardAction model) : base(model) { }

        public override string DefaultIconName => "action-wizard-create-new";
    }
}
