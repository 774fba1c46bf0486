/*
 * Tree item for a report action, built on the generic action base with report properties.
 */
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Actions;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions
{
    /// <summary>
    /// Tree item of a report action.
    /// </summary>
    public sealed class ReportActionViewModel : ActionViewModel<ReportAction, ReportActionProperties>
    {
        public ReportActionViewModel(ReportAction model) : base(model) { }

        /// <summary>
        /// The same icon name as the open-reports action item, so both look alike in the tree.
        /// </summary>
        public override string DefaultIconName => "action-open-report";
    }
}
