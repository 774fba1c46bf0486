/*
 * Tree item for an open-reports action: the constructor hands the model to the generic action
 * base, and this class only names its default icon.
 */
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Actions;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions
{
    /// <summary>
    /// Tree item of a open-reports action.
    /// </summary>
    public sealed class OpenReportsActionViewModel : ActionViewModel<OpenReportsAction, OpenReportsActionProperties>
    {
        public OpenReportsActionViewModel(OpenReportsAction model) : base(model) { }

        public override string DefaultIconName => "action-open-report";
    }
}
