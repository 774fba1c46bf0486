/*
 * OData controller export for an entity export; its naming and data type reporting come from the
 * generic OData and controller bases.
 */
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Domain;

namespace SolveLix.CodeCruiser.Export.Data.Controllers
{
    [SimpleManagedCodeExportImportFormat]
    public class EntityODataControllerExport : ODataControllerExport<IEntityExport>
    {
        public EntityODataControllerExport(IEntityExport data)
            : base(data)
        {
        }
    }
}
