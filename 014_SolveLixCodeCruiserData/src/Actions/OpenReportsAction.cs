/*
 * Action of type OpenReports that carries an optional array of report tag filters. Cloning passes
 * origin through the cloning base constructor and then takes over its filters.
 */
using System;
using SolveLix.CodeCruiser.Data.Actions.Base;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Screens;

namespace SolveLix.CodeCruiser.Data.Actions
{
    /// <summary>
    /// opens reports action
    /// </summary>
    [Serializable]
    public sealed class OpenReportsAction : ActionBase
    {
        private string[]? _reportTagFilters;

        /// <summary>
        /// Creates new instance of <see cref="OpenReportsAction"/> class
        /// </summary>
        public OpenReportsAction()
        {
        }

        public OpenReportsAction(OpenReportsAction origin, ICloneContext context) :
            base(origin, context)
        {
            // The array reference is shared, so changing its elements through either the original
            // or the clone shows in both.
            ReportTagFilters = origin.ReportTagFilters;
        }

        protected override ActionType GetActionType()
        {
            return ActionType.OpenReports;
        }

        /// <summary>
        /// gets or sets report tag filters
        /// </summary>
        public string[]? ReportTagFilters
        {
            get => _reportTagFilters;
            set => _reportTagFilters = value;
        }

        public override IActionItem Clone(ICloneContext context)
        {
            return new OpenReportsAction(this, context);
        }
    }
}
