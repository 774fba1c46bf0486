/*
 * Defines the abstract client-side base for a role record keyed by an int Id. It holds a
 * description, a name, two flags and an optional owner user id. The concrete SysRole passes itself
 * as the second type argument of ClassicDataObject, so the factory and the copy constructor both
 * work in that type. Each property reads its backing field directly and writes through the base
 * SetMemberAndMarkChanged with its own name. Attributes tie labels and required-value messages to
 * keys in ObjectResources, and the OData Key attribute marks Id as the entity key.
 */
using System;
using System.ComponentModel.DataAnnotations;
using BusinessFramework.Client.Contracts.DataObjects;
using BusinessFramework.Client.Contracts.DataObjects.Attributes;

using System.Diagnostics;
using System.ComponentModel;
using SolveLix.CodeCruiser.Service.Client.Contracts.Properties;
using Microsoft.OData.Client;
using BusinessFramework.Client.Contracts.DataObjects.Validation;


namespace SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.CodeBehind
{
	/// <summary>
	/// Represents a object sysRoles in database
	/// </summary>
	[Serializable()]
	[DebuggerDisplay("SysRole {Id}")]
	[TypeDisplay(typeof(ObjectResources))]
	[Microsoft.OData.Client.Key("Id")]
	public abstract class CodeBehindSysRole : ClassicDataObject<int, SysRole>
	{

        #region Member variables for properties
		/// <summary>
		/// Outside the two constructors, these fields are written only through the property
		/// setters; the constructors assign them directly, so those starting values bypass the base
		/// change path.
		/// </summary>
		private string _description;
		private bool _isOwnByUser;
		private bool _isSystem;
		private string _name;
		private int? _ownerUserID;
		#endregion

		#region Factory methods

		///<summary>
		/// Creates a new <see cref="SysRole"/> instance.
		///</summary>
		///<returns>The created object.</returns>
		public static SysRole CreateSysRole(int id)
		{
			// Only Id is set here; every other field is left to the constructors.
			return new SysRole { Id = id };
		}
		#endregion

		protected CodeBehindSysRole()
		{
            _isOwnByUser = false;
            _isSystem = false;
		}

		/// <summary>
		/// Copies each of the five fields straight from origin after the base constructor copies
		/// its own state; a field added to this class has to be added here too, or copies will drop
		/// it.
		/// </summary>
		protected CodeBehindSysRole(SysRole origin) : base(origin)
		{
            _description = origin._description;
            _isOwnByUser = origin._isOwnByUser;
            _isSystem = origin._isSystem;
            _name = origin._name;
            _ownerUserID = origin._ownerUserID;
		}
        
        #region Public properties
        
        [Display(ResourceType = typeof(ObjectResources), Name = "SysRole_Description")]
		public virtual string Description
		{
            [DebuggerStepThrough]
            get
			{
                return _description;
			}
            [DebuggerStepThrough]
            set
            {
                // The name passed is a plain string literal, not nameof, so it does not follow a
                // rename of the property.
                SetMemberAndMarkChanged(ref _description, value, "Description");
			}
		}

        [RequiredValidator(MessageTemplateResourceType = typeof(ObjectResources),
            MessageTemplateResourceName="SysRole_IsOwnByUser_RequiredMsg")]
        [Display(ResourceType = typeof(ObjectResources), Name = "SysRole_IsOwnByUser")]
		public virtual bool IsOwnByUser
		{
            [DebuggerStepThrough]
            get
			{
                return _isOwnByUser;
			}
            [DebuggerStepThrough]
            set
            {
                SetMemberAndMarkChanged(ref _isOwnByUser, value, "IsOwnByUser");
			}
		}

        [RequiredValidator(MessageTemplateResourceType = typeof(ObjectResources),
            MessageTemplateResourceName="SysRole_IsSystem_RequiredMsg")]
        [Display(ResourceType = typeof(ObjectResources), Name = "SysRole_IsSystem")]
		public virtual bool IsSystem
		{
            [DebuggerStepThrough]
            get
			{
                return _isSystem;
			}
            [DebuggerStepThrough]
            set
            {
                SetMemberAndMarkChanged(ref _isSystem, value, "IsSystem");
			}
		}

        [RequiredValidator(MessageTemplateResourceType = typeof(ObjectResources),
            MessageTemplateResourceName="SysRole_Name_RequiredMsg")]
        [Display(ResourceType = typeof(ObjectResources), Name = "SysRole_Name")]
		public virtual string Name
		{
            [DebuggerStepThrough]
            get
			{
                return _name;
			}
            [DebuggerStepThrough]
            set
            {
                SetMemberAndMarkChanged(ref _name, value, "Name");
			}
		}

        /// <summary>
        /// Nullable and without a RequiredValidator, so null is an accepted value here, unlike
        /// Name.
        /// </summary>
        [Display(ResourceType = typeof(ObjectResources), Name = "SysRole_OwnerUserID")]
		public virtual int? OwnerUserID
		{
            [DebuggerStepThrough]
            get
			{
                return _ownerUserID;
			}
            [DebuggerStepThrough]
            set
            {
                SetMemberAndMarkChanged(ref _ownerUserID, value, "OwnerUserID");
			}
		}
        #endregion
	}
}
