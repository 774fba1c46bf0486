/*
 * Carries a set of user-tariff values as a client object on top of ClassicDataObject, which
 * supplies the Int32 Id. It has twenty-two read/write values covering dates, flags, prices, ids
 * and text, some under prefixed names such as SysUser_ and Tariff_. Unlike the permission and
 * token types, none of its properties has a RequiredValidator, and its labels come from
 * QueryResources rather than ObjectResources. Every property reads its field directly and writes
 * it only through SetMemberAndMarkChanged, passing the field by reference and the property's name.
 * The copy constructor copies all twenty-two fields after base(origin), so a new value needs a
 * field, a copy line and a property.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using BusinessFramework.Client.Contracts.DataObjects;
using BusinessFramework.Client.Contracts.DataObjects.Attributes;
using SolveLix.CodeCruiser.Service.Client.Contracts.Properties;
using Microsoft.OData.Client;

namespace SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.CodeBehind
{
    /// <summary>
    /// Base class containing all members and implementation parts not stored in another partial class (T4 generated).
    /// </summary>
    [Serializable]
    [DebuggerDisplay("UserTariffQuery {Id}")]
    [TypeDisplay(typeof(QueryResources))]
    [Microsoft.OData.Client.Key("Id")]
    public abstract class CodeBehindUserTariffQuery: ClassicDataObject<Int32, UserTariffQuery>
    {

        #region Fields

        /// <summary>
        /// Backing fields, listed in the same order as the copy constructor and the properties.
        /// Keeping that order makes a missing copy line easy to spot.
        /// </summary>
        private string _comment;
        private Int32 _defaultPaymentAgentId;
        /// <summary>
        /// DueDate and StartDate are not nullable, so an unset one holds default(DateTimeOffset)
        /// rather than null.
        /// </summary>
        private DateTimeOffset _dueDate;
        private Boolean _isActive;
        private Boolean _isArchived;
        private Boolean _isCanceled;
        private Boolean _isCurrentUser;
        private Boolean _isOutdated;
        private Boolean _isPayed;
        /// <summary>
        /// MyPrice and PayedPrice are nullable, so null stays distinct from a price of 0. Decimal
        /// keeps exact base-10 amounts such as 19.99.
        /// </summary>
        private Decimal? _myPrice;
        private Decimal? _payedPrice;
        private DateTimeOffset _startDate;
        /// <summary>
        /// The prefixed values are plain fields on this object, and nothing in this class links
        /// them to any other object.
        /// </summary>
        private string _sysUser_AccountName;
        private string _sysUser_Description;
        private string _sysUser_EMail;
        private Boolean _tariff_IsOptional;
        private string _tariff_Name;
        private Int32 _tariffId;
        private Int32 _tariffPriceId;
        private string _tariffPromo_Code;
        /// <summary>
        /// TariffPromoId is the only nullable id. TariffId, TariffPriceId, UserId and
        /// DefaultPaymentAgentId are plain Int32 values and read 0 when unset.
        /// </summary>
        private Int32? _tariffPromoId;
        private Int32 _userId;

        #endregion

        #region Constructors

        /// <summary>
        /// The object initializer assigns Id after the constructors have run. This class's
        /// parameterless constructor leaves every other field at its default, so the flags read
        /// false and the nullable prices and promo id read null.
        /// </summary>
        public static new UserTariffQuery CreateUserTariffQuery(Int32 id)
        {
            return new UserTariffQuery() {Id = id};
        }
        protected CodeBehindUserTariffQuery()
            : base()
        {
        }

        protected CodeBehindUserTariffQuery(UserTariffQuery origin)
            : base(origin)
        {
            // Copies each field one by one. Decimal? and Int32? carry both the value and whether
            // it is null: an origin with MyPrice null and PayedPrice 10.50 gives a copy with those
            // same two values.
            _comment = origin._comment;
            _defaultPaymentAgentId = origin._defaultPaymentAgentId;
            _dueDate = origin._dueDate;
            _isActive = origin._isActive;
            _isArchived = origin._isArchived;
            _isCanceled = origin._isCanceled;
            _isCurrentUser = origin._isCurrentUser;
            _isOutdated = origin._isOutdated;
            _isPayed = origin._isPayed;
            _myPrice = origin._myPrice;
            _payedPrice = origin._payedPrice;
            _startDate = origin._startDate;
            _sysUser_AccountName = origin._sysUser_AccountName;
            _sysUser_Description = origin._sysUser_Description;
            _sysUser_EMail = origin._sysUser_EMail;
            _tariff_IsOptional = origin._tariff_IsOptional;
            _tariff_Name = origin._tariff_Name;
            _tariffId = origin._tariffId;
            _tariffPriceId = origin._tariffPriceId;
            _tariffPromo_Code = origin._tariffPromo_Code;
            _tariffPromoId = origin._tariffPromoId;
            _userId = origin._userId;
        }
        #endregion
        #region Properties

        /// <summary>
        /// With ResourceType set, DisplayAttribute looks up the Name key as a static property of
        /// QueryResources to get the localized label.
        /// </summary>
        [Display(ResourceType = typeof(QueryResources), Name = "UserTariffQuery_Comment")]
        public virtual String Comment
        {
            // DebuggerStepThrough on every accessor makes the debugger step over them.
            [DebuggerStepThrough]
            get { return _comment; }
            // Comment is declared String and its field string. Both name System.String, which the
            // ref argument needs, since a ref parameter takes only an identical type.
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _comment, value, "Comment"); }
        }

        [Display(ResourceType = typeof(QueryResources), Name = "UserTariffQuery_DefaultPaymentAgentId")]
        public virtual Int32 DefaultPaymentAgentId
        {
            [DebuggerStepThrough]
            get { return _defaultPaymentAgentId; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _defaultPaymentAgentId, value, "DefaultPaymentAgentId");}
        }

        [Display(ResourceType = typeof(QueryResources), Name = "UserTariffQuery_DueDate")]
        public virtual DateTimeOffset DueDate
        {
            [DebuggerStepThrough]
            get { return _dueDate; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _dueDate, value, "DueDate");}
        }

        /// <summary>
        /// The six Is flags are independent Boolean values, and this class does not keep them
        /// consistent with each other. For example, IsActive and IsCanceled can both be true.
        /// </summary>
        [Display(ResourceType = typeof(QueryResources), Name = "UserTariffQuery_IsActive")]
        public virtual Boolean IsActive
        {
            [DebuggerStepThrough]
            get { return _isActive; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _isActive, value, "IsActive");}
        }

        [Display(ResourceType = typeof(QueryResources), Name = "UserTariffQuery_IsArchived")]
        public virtual Boolean IsArchived
        {
            [DebuggerStepThrough]
            get { return _isArchived; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _isArchived, value, "IsArchived");}
        }

        [Display(ResourceType = typeof(QueryResources), Name = "UserTariffQuery_IsCanceled")]
        public virtual Boolean IsCanceled
        {
            [DebuggerStepThrough]
            get { return _isCanceled; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _isCanceled, value, "IsCanceled");}
        }

        [Display(ResourceType = typeof(QueryResources), Name = "UserTariffQuery_IsCurrentUser")]
        public virtual Boolean IsCurrentUser
        {
            [DebuggerStepThrough]
            get { return _isCurrentUser; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _isCurrentUser, value, "IsCurrentUser");}
        }

        [Display(ResourceType = typeof(QueryResources), Name = "UserTariffQuery_IsOutdated")]
        public virtual Boolean IsOutdated
        {
            [DebuggerStepThrough]
            get { return _isOutdated; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _isOutdated, value, "IsOutdated");}
        }

        /// <summary>
        /// IsPayed and PayedPrice are set separately; nothing here ties a true IsPayed to a
        /// non-null PayedPrice.
        /// </summary>
        [Display(ResourceType = typeof(QueryResources), Name = "UserTariffQuery_IsPayed")]
        public virtual Boolean IsPayed
        {
            [DebuggerStepThrough]
            get { return _isPayed; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _isPayed, value, "IsPayed");}
        }

        [Display(ResourceType = typeof(QueryResources), Name = "UserTariffQuery_MyPrice")]
        public virtual Decimal? MyPrice
        {
            [DebuggerStepThrough]
            get { return _myPrice; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _myPrice, value, "MyPrice");}
        }

        [Display(ResourceType = typeof(QueryResources), Name = "UserTariffQuery_PayedPrice")]
        public virtual Decimal? PayedPrice
        {
            [DebuggerStepThrough]
            get { return _payedPrice; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _payedPrice, value, "PayedPrice");}
        }

        [Display(ResourceType = typeof(QueryResources), Name = "UserTariffQuery_StartDate")]
        public virtual DateTimeOffset StartDate
        {
            [DebuggerStepThrough]
            get { return _startDate; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _startDate, value, "StartDate");}
        }

        /// <summary>
        /// The SysUser_ strings have no format check in this class, so any text is accepted,
        /// including null or empty.
        /// </summary>
        [Display(ResourceType = typeof(QueryResources), Name = "UserTariffQuery_SysUser_AccountName")]
        public virtual string SysUser_AccountName
        {
            [DebuggerStepThrough]
            get { return _sysUser_AccountName; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _sysUser_AccountName, value, "SysUser_AccountName"); }
        }

        [Display(ResourceType = typeof(QueryResources), Name = "UserTariffQuery_SysUser_Description")]
        public virtual string SysUser_Description
        {
            [DebuggerStepThrough]
            get { return _sysUser_Description; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _sysUser_Description, value, "SysUser_Description"); }
        }

        [Display(ResourceType = typeof(QueryResources), Name = "UserTariffQuery_SysUser_EMail")]
        public virtual string SysUser_EMail
        {
            [DebuggerStepThrough]
            get { return _sysUser_EMail; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _sysUser_EMail, value, "SysUser_EMail"); }
        }

        [Display(ResourceType = typeof(QueryResources), Name = "UserTariffQuery_Tariff_IsOptional")]
        public virtual Boolean Tariff_IsOptional
        {
            [DebuggerStepThrough]
            get { return _tariff_IsOptional; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _tariff_IsOptional, value, "Tariff_IsOptional");}
        }

        [Display(ResourceType = typeof(QueryResources), Name = "UserTariffQuery_Tariff_Name")]
        public virtual string Tariff_Name
        {
            [DebuggerStepThrough]
            get { return _tariff_Name; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _tariff_Name, value, "Tariff_Name"); }
        }

        [Display(ResourceType = typeof(QueryResources), Name = "UserTariffQuery_TariffId")]
        public virtual Int32 TariffId
        {
            [DebuggerStepThrough]
            get { return _tariffId; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _tariffId, value, "TariffId");}
        }

        [Display(ResourceType = typeof(QueryResources), Name = "UserTariffQuery_TariffPriceId")]
        public virtual Int32 TariffPriceId
        {
            [DebuggerStepThrough]
            get { return _tariffPriceId; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _tariffPriceId, value, "TariffPriceId");}
        }

        /// <summary>
        /// TariffPromo_Code and TariffPromoId are separate values; this class does not require the
        /// code to be null when the id is null.
        /// </summary>
        [Display(ResourceType = typeof(QueryResources), Name = "UserTariffQuery_TariffPromo_Code")]
        public virtual string TariffPromo_Code
        {
            [DebuggerStepThrough]
            get { return _tariffPromo_Code; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _tariffPromo_Code, value, "TariffPromo_Code"); }
        }

        [Display(ResourceType = typeof(QueryResources), Name = "UserTariffQuery_TariffPromoId")]
        public virtual Int32? TariffPromoId
        {
            [DebuggerStepThrough]
            get { return _tariffPromoId; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _tariffPromoId, value, "TariffPromoId");}
        }

        /// <summary>
        /// UserId has no required check here, unlike SysResetPasswordToken.UserId, and reads 0 on a
        /// new object.
        /// </summary>
        [Display(ResourceType = typeof(QueryResources), Name = "UserTariffQuery_UserId")]
        public virtual Int32 UserId
        {
            [DebuggerStepThrough]
            get { return _userId; }
            // Each setter passes a literal equal to its property name, "UserId" here; renaming a
            // property without changing its literal leaves the two different.
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _userId, value, "UserId");}
        }


        #endregion
    }
}
