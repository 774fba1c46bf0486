/*
 * Enum export that adds only the managed-code format attribute on top of the shared enum export
 * base, passing the enum definition to it unchanged.
 */
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Types;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.Types
{
    [SimpleManagedCodeExportImportFormat]
    public class EnumTypeExport : BaseEnumTypeExport
    {
        public EnumTypeExport(EnumType data) : base(data) { }
    }
}
