/*
 * Binds the action view model to delete actions, using the "action-delete" icon.
 */
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Actions;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions
{
    /// <summary>
    /// Tree item of a delete action.
    /// </summary>
    public sealed class DeleteEntityActionViewModel : ActionViewModel<DeleteEntityAction, DeleteEntityActionProperties>
    {
        public DeleteEntityActionViewModel(DeleteEntityAction model) : base(model) { }

        public override string DefaultIconName => "action-delete";
    }
}
