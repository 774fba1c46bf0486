/*
 * Holds the mapping from domain Permission objects to their export descriptions and exposes
 * filtered, ordered views of it for the exporters.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Security;

namespace SolveLix.CodeCruiser.Export.Data.Security
{
    public sealed class PermissionsContainer
    {
        private readonly Dictionary<Permission, PermissionExport> _permissions;

        /// <summary>
        /// The dictionary is stored by reference, not copied; Size is taken as given and need not
        /// equal the number of entries.
        /// </summary>
        internal PermissionsContainer(int size, Dictionary<Permission, PermissionExport> permissions)
        {
            _permissions = permissions;
            // Fixed here from the keys present at construction, unlike the Permissions view, which
            // is recomputed on each read.
            GlobalPermissions = _permissions.Keys.OfType<GlobalPermission>().ToArray();
            Size = size;
        }

        public int Size { get; }

        public PermissionExport this[Permission key] => _permissions[key];

        public bool Contains(Permission permission)
        {
            return _permissions.ContainsKey(permission);
        }

        public IEnumerable<PermissionExport> Permissions
        {
            get
            {
                // Several keys may share one export, so Distinct leaves one entry for each.
                return _permissions.Values
                    .Where(p => p != null)
                    .Distinct()
                    .OrderBy(p => p.CodeName);
            }
        }

        public IEnumerable<PermissionExport> PublicPermissions
        {
            get
            {
                // Filters the already sorted, deduplicated view, so public entries keep CodeName
                // order.
                return Permissions.Where(p =>
                {
                    switch (p.Type)
                    {
                        case PermissionType.System:
                        case PermissionType.Global:
                            return true;

                        default:
                            return false;
                    }
                });
            }
        }
        public IReadOnlyCollection<GlobalPermission> GlobalPermissions { get; }

    }
}
