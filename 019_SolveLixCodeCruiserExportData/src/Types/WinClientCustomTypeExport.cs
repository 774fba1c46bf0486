/*
 * WinClient variant of the custom type export. It inherits all behaviour, including the list of
 * used data types, and differs only as a separate type carrying the managed-code format attribute.
 */
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Types;
using SolveLix.CodeCruiser.Export.Data.Contracts;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.DatatypeSystem.Contracts;


namespace SolveLix.CodeCruiser.Export.Data.Types
{
    [SimpleManagedCodeExportImportFormat]
    public class WinClientCustomTypeExport : CustomTypeExport
    {
        public WinClientCustomTypeExport(CustomType data) : base(data)
        {
        }
    }
}
