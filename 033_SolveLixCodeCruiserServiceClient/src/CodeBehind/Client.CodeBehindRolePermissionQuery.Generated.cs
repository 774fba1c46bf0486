/*
 * Supplies the abstract base for RolePermissionQuery, a client data object keyed by an int Id for
 * the OData client, with display names from QueryResources. It holds two int ids, PermissionId and
 * RoleId, and five values with SysPermission_ or SysRole_ prefixes: two permission strings, a role
 * description, a role name and a bool. CreateRolePermissionQuery makes a row carrying only its Id.
 * The copy constructor copies fields one by one after the base constructor runs. Setters forward
 * each write, with the property's name, to the inherited SetMemberAndMarkChanged. No property
 * carries a RequiredValidator.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using BusinessFramework.Client.Contracts.DataObjects;
using BusinessFramework.Client.Contracts.DataObjects.Attributes;
using BusinessFramework.Client.Contracts.DataObjects.Validation;
using Microsoft.OData.Client;
using Newtonsoft.Json;

namespace SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.CodeBehind
{
    /// <summary>
    ///     <para>
    ///         RolePermissionQuery
    ///     </para>
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    [DebuggerDisplay("RolePermissionQuery {Id}")]
    [Serializable]
    [TypeDisplay(typeof(Properties.QueryResources))]
    public abstract class CodeBehindRolePermissionQuery : ClassicDataObject<int, RolePermissionQuery>
    {
        #region Static Factory Methods

        /// <summary>
        ///     Create an instance of RolePermissionQuery
        /// </summary>
        public static RolePermissionQuery CreateRolePermissionQuery(int id)
        {
            // Only Id is set. CreateRolePermissionQuery(12) gives a row with Id 12, while the two
            // ids stay 0, the strings null and SysRole_IsOwnByUser false unless
            // RolePermissionQuery's constructor assigns them.
            return new RolePermissionQuery { Id = id };
        }

        #endregion
        #region Constructors

        /// <summary>
        ///		Empty constructor;
        ///		Creates new instance without a reference to origin;
        ///		for internal usage only;
        /// </summary>
        protected CodeBehindRolePermissionQuery()
        {
        }

        /// <summary>
        ///		Copy constructor; copies the fields of <paramref name="origin"/>;
        /// </summary>
        /// <param name="origin">An origin of copy; must not be null</param>
        protected CodeBehindRolePermissionQuery(RolePermissionQuery origin)
            : base(origin)
        {
            // Each of the seven fields is assigned directly, so none of these copies goes through
            // SetMemberAndMarkChanged. A null origin fails no later than the first field read.
            var @other = origin;
            this._permissionId = @other._permissionId;
            this._roleId = @other._roleId;
            this._sysPermission_Description = @other._sysPermission_Description;
            this._sysPermission_DisplayName = @other._sysPermission_DisplayName;
            this._sysRole_Description = @other._sysRole_Description;
            this._sysRole_IsOwnByUser = @other._sysRole_IsOwnByUser;
            this._sysRole_Name = @other._sysRole_Name;
        }

        #endregion
    
        /// <summary>
        /// PermissionId and RoleId are plain ints with no nullable form, so an id that was never
        /// set reads as 0 rather than null.
        /// </summary>
        private int _permissionId;
        [Display(ResourceType = typeof(Properties.QueryResources), Name = "RolePermissionQuery_PermissionId")]
        public virtual int PermissionId
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _permissionId;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                // The field is handed over by ref so the inherited helper can assign it. The name
                // literal must match the property name and has to be edited by hand on a rename.
                SetMemberAndMarkChanged(ref _permissionId, value, "PermissionId");
            }
        }

        private int _roleId;
        [Display(ResourceType = typeof(Properties.QueryResources), Name = "RolePermissionQuery_RoleId")]
        public virtual int RoleId
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _roleId;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                SetMemberAndMarkChanged(ref _roleId, value, "RoleId");
            }
        }

        /// <summary>
        /// The prefixed strings are stored apart from PermissionId and RoleId. Changing an id
        /// through its setter leaves them as they were, so they can describe a different permission
        /// or role than the ids name.
        /// </summary>
        private string _sysPermission_Description;
        [Display(ResourceType = typeof(Properties.QueryResources), Name = "RolePermissionQuery_SysPermission_Description")]
        public virtual string SysPermission_Description
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _sysPermission_Description;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                SetMemberAndMarkChanged(ref _sysPermission_Description, value, "SysPermission_Description");
            }
        }

        private string _sysPermission_DisplayName;
        [Display(ResourceType = typeof(Properties.QueryResources), Name = "RolePermissionQuery_SysPermission_DisplayName")]
        public virtual string SysPermission_DisplayName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _sysPermission_DisplayName;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                SetMemberAndMarkChanged(ref _sysPermission_DisplayName, value, "SysPermission_DisplayName");
            }
        }

        private string _sysRole_Description;
        [Display(ResourceType = typeof(Properties.QueryResources), Name = "RolePermissionQuery_SysRole_Description")]
        public virtual string SysRole_Description
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _sysRole_Description;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                SetMemberAndMarkChanged(ref _sysRole_Description, value, "SysRole_Description");
            }
        }

        /// <summary>
        /// A bool defaults to false, so a row that never had this value set cannot be told apart
        /// from one set to false.
        /// </summary>
        private bool _sysRole_IsOwnByUser;
        [Display(ResourceType = typeof(Properties.QueryResources), Name = "RolePermissionQuery_SysRole_IsOwnByUser")]
        public virtual bool SysRole_IsOwnByUser
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _sysRole_IsOwnByUser;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                SetMemberAndMarkChanged(ref _sysRole_IsOwnByUser, value, "SysRole_IsOwnByUser");
            }
        }

        /// <summary>
        /// Last of the seven properties; any property added after it also needs its own line in the
        /// copy constructor above.
        /// </summary>
        private string _sysRole_Name;
        [Display(ResourceType = typeof(Properties.QueryResources), Name = "RolePermissionQuery_SysRole_Name")]
        public virtual string SysRole_Name
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _sysRole_Name;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                SetMemberAndMarkChanged(ref _sysRole_Name, value, "SysRole_Name");
            }
        }
    }
}
