/*
 * Tree item for a refresh action, typed with the refresh properties; the model goes straight to
 * the generic action base, and only the icon is set here.
 */
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Actions;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions
{
    /// <summary>
    /// Tree item of a refresh action.
    /// </summary>
    public sealed class RefreshActionViewModel : ActionViewModel<RefreshAction, RefreshActionProperties>
    {
        public RefreshActionViewModel(RefreshAction model) : base(model) { }

        public override string DefaultIconName => "action-refresh";
    }
}
