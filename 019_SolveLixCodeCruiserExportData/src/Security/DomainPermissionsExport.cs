/*
 * Export data item named DomainPermissions that enumerates every permission export of the
 * container, with nulls removed, duplicates collapsed and entries sorted by CodeName. Each
 * enumeration reruns the container query, so it reflects the dictionary at that moment rather than
 * at construction.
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
    public sealed class DomainPermissionsExport : NamedTextTransformExportData, IEnumerable<PermissionExport>
    {
        public const string ClassName = "DomainPermissions";

        public DomainPermissionsExport(PermissionsContainer container)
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
            return Container.Permissions.GetEnumerator();
        }
    }
}
