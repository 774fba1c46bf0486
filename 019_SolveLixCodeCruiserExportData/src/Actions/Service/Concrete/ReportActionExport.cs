/*
 * A custom action export for ReportAction data. Everything except the action type and used
 * services is handled by CustomActionExport. The run-server-action service is added to the custom
 * used services that the base class reports.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Export.Data.Actions.Service.Inputs;
using SolveLix.Common;

namespace SolveLix.CodeCruiser.Export.Data.Actions.Service.Concrete
{
    public sealed class ReportActionExport : CustomActionExport<ReportAction>
    {
        private readonly UsedService _runServerActionService;

        public ReportActionExport(
                ReportAction data,
                string name,
                UsedService customService,
                UsedService runServerActionService,
                UsedService messageBoxService,
                string customActionName,
                InputDeclarations inputs,
                List<string> dependsOnBlocks) : base(data, name, customService, messageBoxService, customActionName, inputs, dependsOnBlocks)
        {
            _runServerActionService = runServerActionService;
        }

        public override ActionType ActionType
        {
            get { return ActionType.Report; }
        }

        protected override IEnumerable<UsedService> GetCustomUsedServices()
        {
            // Union merges the base services with the run-server service and drops duplicates, so
            // a service already present is listed once.
            return base.GetCustomUsedServices().Union(_runServerActionService.Yield(true));
        }
    }
}
