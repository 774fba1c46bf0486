/*
 * Defines the abstract client-side base for a link record that pairs a permission id with a role
 * id, keyed by its own int Id. Both ids are non-nullable ints, read from backing fields and
 * written through the base SetMemberAndMarkChanged with the property name. The factory sets only
 * Id, and the copy constructor copies both ids after the base constructor copies the base state.
 */
using System;
using System.ComponentModel.DataAnnotations;
using BusinessFramework.Client.Contracts.DataObjects;
using BusinessFramework.Client.Contracts.DataObjects.Attributes;

using System.Diagnostics;
using SolveLix.CodeCruiser.Service.Client.Contracts.Properties;
using Microsoft.OData.Client;
using BusinessFramework.Client.Contracts.DataObjects.Validation;


namespace SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.CodeBehind
{
	/// <summary>
	/// Represents a object sysRolePermissions in database
	/// </summary>
	[Serializable()]
	[DebuggerDisplay("SysRolePermission {Id}")]
	[TypeDisplay(typeof(ObjectResources))]
	[Microsoft.OData.Client.Key("Id")]
	public abstract class CodeBehindSysRolePermission : ClassicDataObject<int, SysRolePermission>
	{

        #region Member variables for properties
		private int _permissionId;
		private int _roleId;
		#endregion

		#region Factory methods

		///<summary>
		/// Creates a new <see cref="SysRolePermission"/> instance.
		///</summary>
		///<returns>The created object.</returns>
		public static SysRolePermission CreateSysRolePermission(int id)
		{
			return new SysRolePermission { Id = id };
		}
		#endregion

		/// <summary>
		/// Leaves both ids at zero, the int default, until they are assigned.
		/// </summary>
		protected CodeBehindSysRolePermission()
		{
		}

		protected CodeBehindSysRolePermission(SysRolePermission origin) : base(origin)
		{
            // Direct field copies skip SetMemberAndMarkChanged, so the setter path does not run
            // for these values.
            _permissionId = origin._permissionId;
            _roleId = origin._roleId;
		}
        
        #region Public properties
        
        /// <summary>
        /// An int has no null state, so zero stays the value until the setter is called.
        /// </summary>
        [RequiredValidator(MessageTemplateResourceType = typeof(ObjectResources),
            MessageTemplateResourceName="SysRolePermission_PermissionId_RequiredMsg")]
        [Display(ResourceType = typeof(ObjectResources), Name = "SysRolePermission_PermissionId")]
		public virtual int PermissionId
		{
            [DebuggerStepThrough]
            get
			{
                return _permissionId;
			}
            [DebuggerStepThrough]
            set
            {
                SetMemberAndMarkChanged(ref _permissionId, value, "PermissionId");
			}
		}

        [RequiredValidator(MessageTemplateResourceType = typeof(ObjectResources),
            MessageTemplateResourceName="SysRolePermission_RoleId_RequiredMsg")]
        [Display(ResourceType = typeof(ObjectResources), Name = "SysRolePermission_RoleId")]
		public virtual int RoleId
		{
            [DebuggerStepThrough]
            get
			{
                return _roleId;
			}
            [DebuggerStepThrough]
            set
            {
                SetMemberAndMarkChanged(ref _roleId, value, "RoleId");
			}
		}
        #endregion
	}
}
