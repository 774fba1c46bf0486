/*
 * Defines the abstract client-side base for a setting record keyed by an int Id. It holds a
 * required setting property id, a string value and an optional user id. Properties read their
 * backing fields and write through the base SetMemberAndMarkChanged with the property name. The
 * factory sets only Id, and the copy constructor copies all three fields after the base copy.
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
	/// Represents a object sysSettings in database
	/// </summary>
	[Serializable()]
	[DebuggerDisplay("SysSetting {Id}")]
	[TypeDisplay(typeof(ObjectResources))]
	[Microsoft.OData.Client.Key("Id")]
	public abstract class CodeBehindSysSetting : ClassicDataObject<int, SysSetting>
	{

        #region Member variables for properties
		/// <summary>
		/// Only _settingPropertyId is non-nullable; the string value and the int? user id may both
		/// be null.
		/// </summary>
		private int _settingPropertyId;
		private string _stringValue;
		private int? _userId;
		#endregion

		#region Factory methods

		///<summary>
		/// Creates a new <see cref="SysSetting"/> instance.
		///</summary>
		///<returns>The created object.</returns>
		public static SysSetting CreateSysSetting(int id)
		{
			return new SysSetting { Id = id };
		}
		#endregion

		/// <summary>
		/// Leaves _settingPropertyId at zero and the other two fields null.
		/// </summary>
		protected CodeBehindSysSetting()
		{
		}

		protected CodeBehindSysSetting(SysSetting origin) : base(origin)
		{
            _settingPropertyId = origin._settingPropertyId;
            _stringValue = origin._stringValue;
            _userId = origin._userId;
		}
        
        #region Public properties
        
        [RequiredValidator(MessageTemplateResourceType = typeof(ObjectResources),
            MessageTemplateResourceName="SysSetting_SettingPropertyId_RequiredMsg")]
        [Display(ResourceType = typeof(ObjectResources), Name = "SysSetting_SettingPropertyId")]
		public virtual int SettingPropertyId
		{
            [DebuggerStepThrough]
            get
			{
                return _settingPropertyId;
			}
            [DebuggerStepThrough]
            set
            {
                SetMemberAndMarkChanged(ref _settingPropertyId, value, "SettingPropertyId");
			}
		}

        /// <summary>
        /// Stored as a string with no RequiredValidator, so both null and empty text are accepted
        /// here.
        /// </summary>
        [Display(ResourceType = typeof(ObjectResources), Name = "SysSetting_StringValue")]
		public virtual string StringValue
		{
            [DebuggerStepThrough]
            get
			{
                return _stringValue;
			}
            [DebuggerStepThrough]
            set
            {
                SetMemberAndMarkChanged(ref _stringValue, value, "StringValue");
			}
		}

        /// <summary>
        /// A nullable user id with no RequiredValidator, so null remains an allowed value.
        /// </summary>
        [Display(ResourceType = typeof(ObjectResources), Name = "SysSetting_UserId")]
		public virtual int? UserId
		{
            [DebuggerStepThrough]
            get
			{
                return _userId;
			}
            [DebuggerStepThrough]
            set
            {
                SetMemberAndMarkChanged(ref _userId, value, "UserId");
			}
		}
        #endregion
	}
}
