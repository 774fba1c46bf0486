using System.Collections.Generic;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;

namespace SolveLix.CodeCruiser.Export.Data.Domain
{
    /// <summary>
    /// Enumeration of the exported domain objects, one member per object name.
    /// </summary>
    [SimpleManagedCodeExportImportFormat]
    public sealed class DomainObjectEnumExport : NamedTextTransformExportData
    {
        public DomainObjectEnumExport(IReadOnlyCollection<string> objNames) : base("DomainObjectType")
        {
            ObjNames = objNames;
        }

        public IReadOnlyCollection<string> ObjNames { get; }
    }
}
