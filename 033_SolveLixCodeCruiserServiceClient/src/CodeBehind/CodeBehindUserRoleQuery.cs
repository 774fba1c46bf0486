/*
 * Holds one user-to-role row for an OData client, keyed by an Int32 Id. It carries UserId and
 * RoleId along with the role's name, description and an ownership flag. Properties read backing
 * fields and write through SetMemberAndMarkChanged with the property name as a string. A copy
 * constructor and a key-only factory follow the same pattern as the other query types.
 */
using System;
using System.Diagnostics;
using System.ComponentModel.DataAnnotations;
using BusinessFramework.Client.Contracts.DataObjects;
using BusinessFramework.Client.Contracts.DataObjects.Attributes;
using Microsoft.OData.Client;
using SolveLix.CodeCruiser.Service.Client.Contracts.Properties;

namespace SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.CodeBehind
{
	[Serializable]
	[Microsoft.OData.Client.KeyAttribute("Id")]
	[DebuggerDisplay("UserRoleQuery {Id}")]
	[TypeDisplay(typeof(QueryResources))]
	public abstract class CodeBehindUserRoleQuery: ClassicDataObject<System.Int32, UserRoleQuery>
	{
        /// <summary>
        /// Creates a query stub by key.
        /// </summary>
        /// <param name="id">The unique identifier.</param>
        public static UserRoleQuery CreateUserRoleQuery(int id)
        {
			// Only Id is set. RoleId and UserId are 0, the SysRole_ strings are null, and
			// SysRole_IsOwnByUser is false.
			return new UserRoleQuery() { Id = id };
		}
		#region ctors
		protected CodeBehindUserRoleQuery() : base()
		{
		}

		/// <summary>
		/// Direct field assignment bypasses the setters, and Id is not assigned in this body. Every
		/// new property must be added here too, or copied instances will lose its value.
		/// </summary>
		protected CodeBehindUserRoleQuery(UserRoleQuery origin) : base(origin)
		{
			this._roleId = origin._roleId;
			this._sysRole_Description = origin._sysRole_Description;
			this._sysRole_IsOwnByUser = origin._sysRole_IsOwnByUser;
			this._sysRole_Name = origin._sysRole_Name;
			this._userId = origin._userId;
		}
		#endregion
		#region Properties

        private System.Int32 _roleId;
		/// <summary>
		/// "RoleId"
		/// </summary>
		[Display(ResourceType = typeof(QueryResources), Name = "UserRoleQuery_RoleId")]
        public virtual System.Int32 RoleId
        {
		    [DebuggerStepThrough]
		    get { return this._roleId; }
		    [DebuggerStepThrough]
		    set { SetMemberAndMarkChanged(ref this._roleId, value, "RoleId"); }
        }

        /// <summary>
        /// The SysRole_ values are stored beside RoleId with no link between them here, so changing
        /// RoleId does not update the role name or description.
        /// </summary>
        private System.String _sysRole_Description;
		/// <summary>
		/// "SysRole_Description"
		/// </summary>
		[Display(ResourceType = typeof(QueryResources), Name = "UserRoleQuery_SysRole_Description")]
        public virtual System.String SysRole_Description
        {
		    [DebuggerStepThrough]
		    get { return this._sysRole_Description; }
		    [DebuggerStepThrough]
		    set { SetMemberAndMarkChanged(ref this._sysRole_Description, value, "SysRole_Description"); }
        }

        /// <summary>
        /// The flag is a plain Boolean, so false can mean either that it was explicitly set to
        /// false or that it was never set.
        /// </summary>
        private System.Boolean _sysRole_IsOwnByUser;
		/// <summary>
		/// "SysRole_IsOwnByUser"
		/// </summary>
		[Display(ResourceType = typeof(QueryResources), Name = "UserRoleQuery_SysRole_IsOwnByUser")]
        public virtual System.Boolean SysRole_IsOwnByUser
        {
		    [DebuggerStepThrough]
		    get { return this._sysRole_IsOwnByUser; }
		    [DebuggerStepThrough]
		    set { SetMemberAndMarkChanged(ref this._sysRole_IsOwnByUser, value, "SysRole_IsOwnByUser"); }
        }

        private System.String _sysRole_Name;
		/// <summary>
		/// "SysRole_Name"
		/// </summary>
		[Display(ResourceType = typeof(QueryResources), Name = "UserRoleQuery_SysRole_Name")]
        public virtual System.String SysRole_Name
        {
		    [DebuggerStepThrough]
		    get { return this._sysRole_Name; }
		    [DebuggerStepThrough]
		    set { SetMemberAndMarkChanged(ref this._sysRole_Name, value, "SysRole_Name"); }
        }

        /// <summary>
        /// UserId is a non-nullable Int32 and reads as 0 when unset. Its resource key is
        /// "UserRoleQuery_UserId", which is distinct from the UserId keys used by the other query
        /// types.
        /// </summary>
        private System.Int32 _userId;
        /// <summary>
		/// "UserId"
		/// </summary>
		[Display(ResourceType = typeof(QueryResources), Name = "UserRoleQuery_UserId")]
        public virtual System.Int32 UserId
        {
		    [DebuggerStepThrough]
		    get { return this._userId; }
		    [DebuggerStepThrough]
		    set { SetMemberAndMarkChanged(ref this._userId, value, "UserId"); }
        }
		#endregion
	}
}
