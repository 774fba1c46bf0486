/*
 * Export data item named SecurityService.GetPublicPermissions that lists the container's public
 * permissions, meaning those of System and Global type, sorted by CodeName without nulls or
 * duplicates.
 */
using System.Collections;
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.CodeCruiser.Data.Contracts;
using SolveLix.CodeCruiser.Data.Contracts.Common;

namespace SolveLix.CodeCruiser.Export.Data.Security
{
    [SimpleManagedCodeExportImportFormat]
    public sealed class SecurityServiceExport : NamedTextTransformExportData, IEnumerable<PermissionExport>
    {
        public SecurityServiceExport(PermissionsContainer container)
            :base("SecurityService.GetPublicPermissions")
        {
            Container = container;
        }

        private PermissionsContainer Container { get; set; }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerator<PermissionExport> GetEnumerator()
        {
            // Enumeration is lazy: each pass re-queries the container.
            return Container.PublicPermissions.GetEnumerator();
        }
    }
}
