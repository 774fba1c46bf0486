/*
 * Holds the global permissions as a tree item, keeping them in a serialized backing list that the
 * Permissions property wraps in an AdvList on first access. CreateDefault fills that list with two
 * system permissions. Only user-defined permissions go through JSON, so the system entries are
 * never written. CheckName and GetNewPermissionName keep permission names distinct.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using SolveLix.Common;
using SolveLix.Common.Collections;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.Data;
using SolveLix.Data.Contracts.Serialization;

namespace SolveLix.CodeCruiser.Data.Security
{
    [Serializable]
    public sealed class GlobalPermissions : BaseTreeItemModel, IGlobalPermissions
    {
        [JsonPropertyName("global_permissions")]
        [JsonPropertyOrder(20)]
        [ListAsObjectJsonConverter(typeof(UserGlobalPermission))]
        [JsonInclude()]
        internal List<UserGlobalPermission> PermissionsForSerialization
        {
            // Only UserGlobalPermission entries are written, so the system permissions added by
            // CreateDefault stay out of the JSON.
            get => Permissions.OfType<UserGlobalPermission>().ToList().NullIfEmpty();
            // Read values are appended to the existing list rather than replacing it.
            set => Permissions.AddRange(value);
        }

        #region Compiled Variables

        /// <summary>
        /// The serialized store; the NonSerialized wrapper below is rebuilt from it by Permissions.
        /// </summary>
        private List<GlobalPermission> _permissions;
        [NonSerialized] private AdvList<GlobalPermission> _permissionList;

        #endregion

        #region Factory Method

        public static GlobalPermissions CreateDefault()
        {
            // Sets the backing field directly, so the first read of Permissions wraps this list.
            return new GlobalPermissions {
                _permissions = new List<GlobalPermission>(2) {
                    new SystemGlobalPermission {
                        PredefinedId = GlobalPermissionType.ModifySolutionSetting,
                        Name = "SettingManagement",
                        Description = "Allows editing of global settings or other users settings",
                    },
                    new SystemGlobalPermission {
                        PredefinedId = GlobalPermissionType.ManageReports,
                        Name = "ReportManagement",
                        Description = "Allows editing reports",
                    },
                }
            };
        }
        #endregion

        #region Public Variables

        /// <summary>
        /// The name comes from resources and cannot be changed; setting it throws
        /// NotSupportedException.
        /// </summary>
        [JsonIgnore]
        public override string Name { get { return Properties.Resources.GlobalPermissionsName; } set { throw new NotSupportedException(); } }
        IReadOnlyCollection<GlobalPermission> IGlobalPermissions.GlobalPermissions { get { return Permissions; } }
        /// <summary>
        /// Creates the backing list only if none exists yet, so a list set by CreateDefault or by
        /// serialization is wrapped rather than replaced.
        /// </summary>
        [JsonIgnore]
        public AdvList<GlobalPermission> Permissions => _permissionList ?? (_permissionList = new AdvList<GlobalPermission>(_permissions ?? (_permissions = new List<GlobalPermission>())));

        #endregion

        #region IGlobalPermissions Members
        /// <summary>
        /// Returns true when no permission other than applied has the name, ignoring case. For
        /// example, checking "admin" against an existing "Admin" gives false, but passing applied's
        /// own name gives true.
        /// </summary>
        public bool CheckName(GlobalPermission applied, string value)
        {
            return Permissions
                .Where(p => p != applied)
                .All(p => !string.Equals(p.Name, value, StringComparison.OrdinalIgnoreCase));
        }

        public string GetNewPermissionName()
        {
            // Passes every current name to NameHelper with the base "Permission".
            return NameHelper.GenerateUniqueName(Permissions.Select(p => p.Name), "Permission", false);
        }
        #endregion
    }
}
