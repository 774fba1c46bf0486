using BusinessFramework.Client.Contracts.DataObjects;
using BusinessFramework.Client.Contracts.DataObjects.Attributes;
using BusinessFramework.Client.Contracts.DataObjects.Validation;
using SolveLix.CodeCruiser.Service.Client.Contracts.Properties;
using Microsoft.OData.Client;
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;

namespace SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.CodeBehind
{
    /// <summary>
    /// UserTariffInformation
    /// </summary>
    [Serializable]
    [DebuggerDisplay("UserTariff {Id}")]
    [TypeDisplay(typeof(ObjectResources))]
    [Microsoft.OData.Client.Key("Id")]
    public abstract class CodeBehindUserTariff: ClassicDataObject<int, UserTariff>
    {
        /// <summary>
        /// Suggestions from user
        /// </summary>
        [Display(Name = "UserTariff_Comment", ResourceType = typeof(ObjectResources))]
        public virtual string Comment
        {
            get { return _comment; }
            // The string passed to SetMemberAndMarkChanged must match the property name exactly,
            // because change tracking records the change under that name. Renaming the property
            // without updating the literal keeps the two names apart.
            set { SetMemberAndMarkChanged(ref _comment, value, "Comment"); }
        }

        /// <summary>
        /// DueDate
        /// </summary>
        [RequiredValidator(MessageTemplateResourceType = typeof(ObjectResources), MessageTemplateResourceName = "UserTariff_DueDate_RequiredMsg")]
        [Display(Name = "UserTariff_DueDate", ResourceType = typeof(ObjectResources))]
        public virtual DateTimeOffset DueDate
        {
            get { return _dueDate; }
            // DueDate is a value type and never null. A tariff whose due date was never set holds
            // default(DateTimeOffset) rather than an empty value, so the required check has no
            // null to catch.
            set { SetMemberAndMarkChanged(ref _dueDate, value, "DueDate"); }
        }

        /// <summary>
        /// Is Canceled
        /// </summary>
        [RequiredValidator(MessageTemplateResourceType = typeof(ObjectResources), MessageTemplateResourceName = "UserTariff_IsCanceled_RequiredMsg")]
        [Display(Name = "UserTariff_IsCanceled", ResourceType = typeof(ObjectResources))]
        public virtual bool IsCanceled
        {
            get { return _isCanceled; }
            // As with the other bool flags, false is both the default and a real answer. An unset
            // flag looks the same as an explicit false.
            set { SetMemberAndMarkChanged(ref _isCanceled, value, "IsCanceled"); }
        }

        /// <summary>
        /// Is Outdated
        /// </summary>
        [RequiredValidator(MessageTemplateResourceType = typeof(ObjectResources), MessageTemplateResourceName = "UserTariff_IsOutdated_RequiredMsg")]
        [Display(Name = "UserTariff_IsOutdated", ResourceType = typeof(ObjectResources))]
        public virtual bool IsOutdated
        {
            get { return _isOutdated; }
            set { SetMemberAndMarkChanged(ref _isOutdated, value, "IsOutdated"); }
        }

        /// <summary>
        /// Is Payed
        /// </summary>
        [RequiredValidator(MessageTemplateResourceType = typeof(ObjectResources), MessageTemplateResourceName = "UserTariff_IsPayed_RequiredMsg")]
        [Display(Name = "UserTariff_IsPayed", ResourceType = typeof(ObjectResources))]
        public virtual bool IsPayed
        {
            get { return _isPayed; }
            set { SetMemberAndMarkChanged(ref _isPayed, value, "IsPayed"); }
        }

        /// <summary>
        /// StartDate
        /// </summary>
        [RequiredValidator(MessageTemplateResourceType = typeof(ObjectResources), MessageTemplateResourceName = "UserTariff_StartDate_RequiredMsg")]
        [Display(Name = "UserTariff_StartDate", ResourceType = typeof(ObjectResources))]
        public virtual DateTimeOffset StartDate
        {
            get { return _startDate; }
            set { SetMemberAndMarkChanged(ref _startDate, value, "StartDate"); }
        }

        /// <summary>
        /// Tariff Price
        /// </summary>
        [RequiredValidator(MessageTemplateResourceType = typeof(ObjectResources), MessageTemplateResourceName = "UserTariff_TariffPriceId_RequiredMsg")]
        [Display(Name = "UserTariff_TariffPriceId", ResourceType = typeof(ObjectResources))]
        public virtual int TariffPriceId
        {
            get { return _tariffPriceId; }
            // An unset price id reads as 0, not null. Any code that tests whether a price was
            // chosen has to treat 0 as "none".
            set { SetMemberAndMarkChanged(ref _tariffPriceId, value, "TariffPriceId"); }
        }

        /// <summary>
        /// Tariff Promo
        /// </summary>
        [Display(Name = "UserTariff_TariffPromoId", ResourceType = typeof(ObjectResources))]
        public virtual int? TariffPromoId
        {
            get { return _tariffPromoId; }
            // This is the only nullable id and the only id without a required validator. Null
            // means the tariff has no promo attached.
            set { SetMemberAndMarkChanged(ref _tariffPromoId, value, "TariffPromoId"); }
        }

        /// <summary>
        /// Used as external inner key
        /// </summary>
        [RequiredValidator(MessageTemplateResourceType = typeof(ObjectResources), MessageTemplateResourceName = "UserTariff_UserId_RequiredMsg")]
        [Display(Name = "UserTariff_UserId", ResourceType = typeof(ObjectResources))]
        public virtual int UserId
        {
            get { return _userId; }
            set { SetMemberAndMarkChanged(ref _userId, value, "UserId"); }
        }

        /// <summary>
        /// Factory method to create a DataObject of type UserTariff
        /// </summary>
        /// <param name="id">The Id.</param>
        /// <returns>UserTariff.</returns>
        public static UserTariff CreateUserTariff(int id)
        {
            // Only Id is assigned here. Every other field keeps the value from the protected
            // constructor, so IsPayed is false, both dates are default(DateTimeOffset) and both
            // required ids are 0.
            return new UserTariff()
            {
                Id = id,
            };
        }

        #region Constructors

        /// <summary>
        /// Creates a new instance of the UserTariff class.
        /// </summary>
        protected CodeBehindUserTariff() : base()
        {
            // To create a data object with the given non-null id, use CreateUserTariff() instead
            // To make a clone via the properties with ids, use the copy constructor
            _isPayed = false;
        }

        /// <summary>
        /// Creates a copy of the given UserTariff
        /// </summary>
        protected CodeBehindUserTariff(UserTariff origin)
            : base(origin)
        {
            // The copy constructor creates a copy of a data object, including their ids
            // NOTE: The MarkXX methods should not be used here, but rather direct assignments to allow a completely neutral copy. 
            _comment = origin._comment;
            // Each private field has to be listed here by hand. A field added to the Members
            // region but left out of this block is silently reset to its default in every copy.
            _dueDate = origin._dueDate;
            _isCanceled = origin._isCanceled;
            _isOutdated = origin._isOutdated;
            _isPayed = origin._isPayed;
            _startDate = origin._startDate;
            _tariffPriceId = origin._tariffPriceId;
            _tariffPromoId = origin._tariffPromoId;
            _userId = origin._userId;
        }

        #endregion

        #region Members

        /// <summary>
        /// These fields are written directly only in the constructors. Everywhere else they change
        /// through the property setters, so that the change is tracked.
        /// </summary>
        private string _comment;
        private DateTimeOffset _dueDate;
        private bool _isCanceled;
        private bool _isOutdated;
        private bool _isPayed;
        private DateTimeOffset _startDate;
        private int _tariffPriceId;
        private int? _tariffPromoId;
        private int _userId;

        #endregion
    }
}
