/*
 * Binds the action view model to custom server actions, using the "action-custom" icon.
 */
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Actions;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions
{
    /// <summary>
    /// Tree item of a custom server action.
    /// </summary>
    public sealed class CustomServerActionViewModel : ActionViewModel<CustomServerAction, CustomServerActionProperties>
    {
        public CustomServerActionViewModel(CustomServerAction model) : base(model) { }

        public override string DefaultIconName => "action-custom";
    }
}
