/*
 * Binds the action view model to change-status actions, using the "action-custom" icon.
 */
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Actions;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions
{
    /// <summary>
    /// Tree item of a change-status action.
    /// </summary>
    public sealed class ChangeStatusActionViewModel : ActionViewModel<ChangeStatusAction, ChangeStatusActionProperties>
    {
        public ChangeStatusActionViewModel(ChangeStatusAction model) : base(model) { }

        public override string DefaultIconName => "action-custom";
    }
}
