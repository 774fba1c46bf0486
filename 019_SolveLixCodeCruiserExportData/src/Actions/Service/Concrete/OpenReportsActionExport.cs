/*
 * An open-reports action export. It has no inputs, lists the report viewer service as its one
 * extra used service, and returns the Void type.
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.Actions.Service.Concrete
{
    public sealed class OpenReportsActionExport : ActionExport
    {
        private readonly UsedService _reportViewerService;

        /// <summary>
        /// Null is passed as inputs because this action takes none.
        /// </summary>
        public OpenReportsActionExport(string name, UsedService reportViewerService) : base(name, null, false)
        {
            _reportViewerService = reportViewerService;
        }

        protected override IEnumerable<UsedService> GetExtraUsedServices()
        {
            yield return _reportViewerService;
        }

        public override ActionType ActionType
        {
            get { return ActionType.OpenReports; }
        }

        public override string GetClrReturnTypeName(IExportDataTypeManager typesManager)
        {
            return typesManager.GetTypeCodeName(DataTypeGuids.Void, false, false);
        }
    }
}
