/*
 * Repository interface export for an entity export; the base names it ICustomerRepository for
 * Customer.
 */
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Domain;

namespace SolveLix.CodeCruiser.Export.Data.Domain.DataAccess
{
    [SimpleManagedCodeExportImportFormat]
    public class EntityRepositoryInterfaceExport : RepositoryInterfaceExport<IEntityExport>
    {
        public EntityRepositoryInterfaceExport(IEntityExport data)
            : base(data)
        {
        }
    }
}
