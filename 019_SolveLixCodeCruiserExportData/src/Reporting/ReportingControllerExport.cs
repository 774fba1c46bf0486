using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;

namespace SolveLix.CodeCruiser.Export.Data.Reporting
{
    /// <summary>
    /// Report controller of the Windows client: the reporting module and the entities that support
    /// reporting.
    /// </summary>
    [SimpleManagedCodeExportImportFormat]
    public sealed class ReportingControllerExport : NamedTextTransformExportData
    {
        public ReportingControllerExport(Module module) : base("ReportingController")
        {
            Guid = module.ReportingModuleGuid;
            ReportSupportObjects = module.DataObjects.Where(o => o.SupportReporting).Cast<IEntity>().ToArray();
        }

        public Guid Guid { get; }

        public IReadOnlyList<IEntity> ReportSupportObjects { get; }
    }

    /// <summary>
    /// Report controller of one object of an entity.
    /// </summary>
    [SimpleManagedCodeExportImportFormat]
    public sealed class DataObjectControllerExport : NamedTextTransformExportData
    {
        public DataObjectControllerExport(IEntity entity) : base(entity.CodeName + "Controller")
        {
            Entity = entity;
        }

        public IEntity Entity { get; }

        public string DataObjectName => Entity.CodeName;
    }

    /// <summary>
    /// Report controller of the list of an entity's objects.
    /// </summary>
    [SimpleManagedCodeExportImportFormat]
    public sealed class DataObjectListControllerExport : NamedTextTransformExportData
    {
        public DataObjectListControllerExport(IEntity entity) : base(entity.CodeName + "ListController")
        {
            Entity = entity;
        }

        public IEntity Entity { get; }

        public string DataObjectName => Entity.CodeName;
    }
}
