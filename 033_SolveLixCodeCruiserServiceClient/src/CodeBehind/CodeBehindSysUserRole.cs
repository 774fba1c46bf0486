/*
 * Defines the abstract client-side base for a link record joining a user id to a role id, keyed by
 * its own int Id. Both ids are required non-nullable ints, read from backing fields and written
 * through the base SetMemberAndMarkChanged. The factory sets only Id, and the copy constructor
 * copies both ids after the base copy.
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
	/// Represents a object sysUserRoles in database
	/// </summary>
	[Serializable()]
	[DebuggerDisplay("SysUserRole {Id}")]
	[TypeDisplay(typeof(ObjectResources))]
	[Microsoft.OData.Client.Key("Id")]
	public abstract class CodeBehindSysUserRole : ClassicDataObject<int, SysUserRole>
	{

        #region Member variables for properties
		private int _roleId;
		private int _userId;
		#endregion

		#region Factory methods

		///<summary>
		/// Creates a new <see cref="SysUserRole"/> instance.
		///</summary>
		///<returns>The created object.</returns>
		public static SysUserRole CreateSysUserRole(int id)
		{
			return new SysUserRole { Id = id };
		}
		#endregion

		/// <summary>
		/// Both ids stay zero until they are set.
		/// </summary>
		protected CodeBehindSysUserRole()
		{
		}

		/// <summary>
		/// Direct field copies, so the copy keeps the origin's ids without going through the
		/// setters.
		/// </summary>
		protected CodeBehindSysUserRole(SysUserRole origin) : base(origin)
		{
            _roleId = origin._roleId;
            _userId = origin._userId;
		}
        
        #region Public properties
        
        [RequiredValidator(MessageTemplateResourceType = typeof(ObjectResources),
            MessageTemplateResourceName="SysUserRole_RoleId_RequiredMsg")]
        [Display(ResourceType = typeof(ObjectResources), Name = "SysUserRole_RoleId")]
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
                // The literal RoleId mirrors the property name and has to be edited by hand if the
                // property is renamed.
                SetMemberAndMarkChanged(ref _roleId, value, "RoleId");
			}
		}

        [RequiredValidator(MessageTemplateResourceType = typeof(ObjectResources),
            MessageTemplateResourceName="SysUserRole_UserId_RequiredMsg")]
        [Display(ResourceType = typeof(ObjectResources), Name = "SysUserRole_UserId")]
		public virtual int UserId
		{
            [DebuggerStepThrough]
            get
			{
                return _userId;
			}
            [DebuggerStepThrough]
            set
            {
                // Same pattern as RoleId: the field is passed by ref along with the new value and
                // the property name as a literal string.
                SetMemberAndMarkChanged(ref _userId, value, "UserId");
			}
		}
        #endregion
	}
}
