/*
 * Export data item named PublicDomainPermissions that enumerates only the container's System and
 * Global permission exports, in CodeName order with nulls and duplicates removed; the query reruns
 * on each enumeration.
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
    public sealed class PublicDomainPermissionsExport : NamedTextTransformExportData, IEnumerable<PermissionExport>
    {
        public const string ClassName = "PublicDomainPermissions";

        public PublicDomainPermissionsExport(PermissionsContainer container)
            :base(ClassName)
        {
            Container = container;
        }

        /// <summary>
        /// Set only by the constructor.
        /// </summary>
        private PermissionsContainer Container { get; set; }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerator<PermissionExport> GetEnumerator()
        {
            // Same source as SecurityServiceExport; only the export name differs.
            return Container.PublicPermissions.GetEnumerator();
        }
    }
}
