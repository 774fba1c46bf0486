/*
 * Binds the action view model to custom client actions, using the "action-custom" icon.
 */
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Actions;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions
{
    /// <summary>
    /// Tree item of a custom client action.
    /// </summary>
    public sealed class CustomClientActionViewModel : ActionViewModel<CustomClientAction, CustomClientActionProperties>
    {
        public CustomClientActionViewModel(CustomClientAction model) : base(model) { }

        public override string DefaultIconName => "action-custom";
    }
}
