/*
 * Holds the four editable values of a SysResetPasswordToken client object on top of
 * ClassicDataObject, which supplies the Int32 Id. The class is abstract, so instances come from
 * CreateSysResetPasswordToken or from the concrete SysResetPasswordToken type. Properties read
 * their fields directly and write them only through SetMemberAndMarkChanged, passing the field by
 * reference and the property name. The copy constructor copies every field after base(origin) has
 * run.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using BusinessFramework.Client.Contracts.DataObjects;
using BusinessFramework.Client.Contracts.DataObjects.Attributes;
using BusinessFramework.Client.Contracts.DataObjects.Validation;
using SolveLix.CodeCruiser.Service.Client.Contracts.Properties;
using Microsoft.OData.Client;

namespace SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.CodeBehind
{
    /// <summary>
    /// Base class containing all members and implementation parts not stored in another partial class (T4 generated).
    /// </summary>
    [Serializable]
    [DebuggerDisplay("SysResetPasswordToken {Id}")]
    [TypeDisplay(typeof(ObjectResources))]
    [Microsoft.OData.Client.Key("Id")]
    public abstract class CodeBehindSysResetPasswordToken: ClassicDataObject<Int32, SysResetPasswordToken>
    {

        #region Fields

        /// <summary>
        /// IsExecuted is the only field given an explicit starting value. The other three start at
        /// their type defaults: null for Token, 0 for UserId and default(DateTimeOffset) for
        /// ValidFrom.
        /// </summary>
        private Boolean _isExecuted;
        private string _token;
        private Int32 _userId;
        private DateTimeOffset _validFrom;

        #endregion

        #region Constructors

        /// <summary>
        /// The object initializer runs after the constructors, so Id is the last value set on the
        /// new token.
        /// </summary>
        public static new SysResetPasswordToken CreateSysResetPasswordToken(Int32 id)
        {
            return new SysResetPasswordToken() {Id = id};
        }
       protected CodeBehindSysResetPasswordToken()
            : base()
        {
            // A new token starts with IsExecuted false, the same value a bool field would hold
            // without this line. The copy constructor takes the value from origin instead.
            _isExecuted = false;
        }

        protected CodeBehindSysResetPasswordToken(SysResetPasswordToken origin)
            : base(origin)
        {
            // Copies all four fields. Boolean, Int32 and DateTimeOffset are copied by value, and
            // the Token string is shared, since strings cannot be changed in place.
            _isExecuted = origin._isExecuted;
            _token = origin._token;
            _userId = origin._userId;
            _validFrom = origin._validFrom;
        }
        #endregion
        #region Properties

        /// <summary>
        /// Boolean cannot be null, so this property always holds either true or false.
        /// </summary>
        [RequiredValidator(MessageTemplateResourceType = typeof(ObjectResources), MessageTemplateResourceName = "SysResetPasswordToken_IsExecuted_RequiredMsg")]
        [Display(ResourceType=typeof(ObjectResources), Name="SysResetPasswordToken_IsExecuted")]
       public virtual Boolean IsExecuted
        {
            [DebuggerStepThrough]
            get { return _isExecuted; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _isExecuted, value, "IsExecuted");}
        }

        [RequiredValidator(MessageTemplateResourceType = typeof(ObjectResources), MessageTemplateResourceName = "SysResetPasswordToken_Token_RequiredMsg")]
        [Display(ResourceType=typeof(ObjectResources), Name="SysResetPasswordToken_Token")]
       public virtual string Token
        {
            [DebuggerStepThrough]
            get { return _token; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _token, value, "Token"); }
        }

        [RequiredValidator(MessageTemplateResourceType = typeof(ObjectResources), MessageTemplateResourceName = "SysResetPasswordToken_UserId_RequiredMsg")]
        [Display(ResourceType=typeof(ObjectResources), Name="SysResetPasswordToken_UserId")]
       public virtual Int32 UserId
        {
            [DebuggerStepThrough]
            get { return _userId; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _userId, value, "UserId");}
        }

        /// <summary>
        /// Because ValidFrom is a DateTimeOffset, the offset is stored with the time; an unset
        /// value equals default(DateTimeOffset).
        /// </summary>
        [RequiredValidator(MessageTemplateResourceType = typeof(ObjectResources), MessageTemplateResourceName = "SysResetPasswordToken_ValidFrom_RequiredMsg")]
        [Display(ResourceType=typeof(ObjectResources), Name="SysResetPasswordToken_ValidFrom")]
       public virtual DateTimeOffset ValidFrom
        {
            [DebuggerStepThrough]
            get { return _validFrom; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _validFrom, value, "ValidFrom");}
        }


        #endregion
    }
}
