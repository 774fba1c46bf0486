/*
 * Supplies the abstract base for SupportTeamQuery, a client data object keyed by an int Id for the
 * OData client, with display names from QueryResources. It pairs two int ids, RoleId and UserId,
 * with three strings: an account name, an e-mail value and one long underscore-joined name.
 * CreateSupportTeamQuery sets only the Id. The copy constructor copies the five fields after the
 * base constructor runs. Each setter passes the write, with the property's name, to the inherited
 * SetMemberAndMarkChanged. No property carries a RequiredValidator, so none of these values has a
 * required-value message attached.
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
    ///         SupportTeamQuery
    ///     </para>
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    [DebuggerDisplay("SupportTeamQuery {Id}")]
    [Serializable]
    [TypeDisplay(typeof(Properties.QueryResources))]
    public abstract class CodeBehindSupportTeamQuery : ClassicDataObject<int, SupportTeamQuery>
    {
        #region Static Factory Methods

        /// <summary>
        ///     Create an instance of SupportTeamQuery
        /// </summary>
        public static SupportTeamQuery CreateSupportTeamQuery(int id)
        {
            // Sets only Id. CreateSupportTeamQuery(4) yields Id 4 with RoleId and UserId at 0 and
            // the three strings null, unless SupportTeamQuery's constructor assigns them.
            return new SupportTeamQuery { Id = id };
        }

        #endregion
        #region Constructors

        /// <summary>
        ///		Empty constructor;
        ///		Creates new instance without a reference to origin;
        ///		for internal usage only;
        /// </summary>
        protected CodeBehindSupportTeamQuery()
        {
        }

        /// <summary>
        ///		Copy constructor; copies the fields of <paramref name="origin"/>;
        /// </summary>
        /// <param name="origin">An origin of copy; must not be null</param>
        protected CodeBehindSupportTeamQuery(SupportTeamQuery origin)
            : base(origin)
        {
            // The five fields are copied directly, skipping the setters and
            // SetMemberAndMarkChanged. Strings are shared by reference, which is harmless since
            // they are immutable.
            var @other = origin;
            this._roleId = @other._roleId;
            this._sysRole_SysRolePermissions_SysPermission_CodeName = @other._sysRole_SysRolePermissions_SysPermission_CodeName;
            this._sysUser_AccountName = @other._sysUser_AccountName;
            this._sysUser_EMail = @other._sysUser_EMail;
            this._userId = @other._userId;
        }

        #endregion
    
        /// <summary>
        /// A plain int, so an unset role id reads as 0, not null.
        /// </summary>
        private int _roleId;
        [Display(ResourceType = typeof(Properties.QueryResources), Name = "SupportTeamQuery_RoleId")]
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
        /// Holds one string even though its name spans several member names; nothing in this class
        /// splits it or stores more than one value.
        /// </summary>
        private string _sysRole_SysRolePermissions_SysPermission_CodeName;
        [Display(ResourceType = typeof(Properties.QueryResources), Name = "SupportTeamQuery_SysRole_SysRolePermissions_SysPermission_CodeName")]
        public virtual string SysRole_SysRolePermissions_SysPermission_CodeName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _sysRole_SysRolePermissions_SysPermission_CodeName;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                // The literal passed here must equal the property name exactly, long as it is; the
                // compiler does not check it.
                SetMemberAndMarkChanged(ref _sysRole_SysRolePermissions_SysPermission_CodeName, value, "SysRole_SysRolePermissions_SysPermission_CodeName");
            }
        }

        private string _sysUser_AccountName;
        [Display(ResourceType = typeof(Properties.QueryResources), Name = "SupportTeamQuery_SysUser_AccountName")]
        public virtual string SysUser_AccountName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _sysUser_AccountName;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                SetMemberAndMarkChanged(ref _sysUser_AccountName, value, "SysUser_AccountName");
            }
        }

        /// <summary>
        /// Stored as a plain string with no format check in this class; any text, empty or null, is
        /// accepted by the setter.
        /// </summary>
        private string _sysUser_EMail;
        [Display(ResourceType = typeof(Properties.QueryResources), Name = "SupportTeamQuery_SysUser_EMail")]
        public virtual string SysUser_EMail
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _sysUser_EMail;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                SetMemberAndMarkChanged(ref _sysUser_EMail, value, "SysUser_EMail");
            }
        }

        /// <summary>
        /// UserId, like RoleId, is a non-nullable int, so an unset user reads as 0, and both are
        /// kept apart from the SysUser_ strings.
        /// </summary>
        private int _userId;
        [Display(ResourceType = typeof(Properties.QueryResources), Name = "SupportTeamQuery_UserId")]
        public virtual int UserId
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _userId;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                SetMemberAndMarkChanged(ref _userId, value, "UserId");
            }
        }
    }
}
