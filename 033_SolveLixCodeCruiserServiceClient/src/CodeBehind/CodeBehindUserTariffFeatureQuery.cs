/*
 * Defines an abstract client-side data object for a per-user tariff feature row, keyed by an int
 * Id as marked for the OData client. Each property reads its own private field and routes writes
 * through the base class's SetMemberAndMarkChanged along with the property name as a string
 * literal. New instances come either from the static factory, which fills only Id, or from the
 * copy constructor, which copies every backing field directly from another instance. Display
 * labels for each property are looked up by resource key in QueryResources.
 */
using BusinessFramework.Client.Contracts.DataObjects;
using BusinessFramework.Client.Contracts.DataObjects.Attributes;
using SolveLix.CodeCruiser.Service.Client.Contracts.Properties;
using Microsoft.OData.Client;
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;

namespace SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.CodeBehind
{
    /// <summary>
    /// UserTariffFeature
    /// </summary>
    [Serializable]
    [DebuggerDisplay("UserTariffFeatureQuery {Id}")]
    [TypeDisplay(typeof(QueryResources))]
    [Microsoft.OData.Client.Key("Id")]
    public abstract class CodeBehindUserTariffFeatureQuery: ClassicDataObject<int, UserTariffFeatureQuery>
    {
        /// <summary>
        /// Is Active
        /// </summary>
        [Display(Name = "UserTariffFeatureQuery_IsActive", ResourceType = typeof(QueryResources))]
        public virtual bool IsActive
        {
            get { return _isActive; }
            // The string literal has to be kept in step with the property name by hand, because it
            // is not produced by nameof; renaming the property without updating the literal passes
            // the old name to the base class.
            set { SetMemberAndMarkChanged(ref _isActive, value, "IsActive"); }
        }

        /// <summary>
        /// Is Current User
        /// </summary>
        [Display(Name = "UserTariffFeatureQuery_IsCurrentUser", ResourceType = typeof(QueryResources))]
        public virtual bool IsCurrentUser
        {
            get { return _isCurrentUser; }
            set { SetMemberAndMarkChanged(ref _isCurrentUser, value, "IsCurrentUser"); }
        }

        /// <summary>
        /// Leftover
        /// </summary>
        [Display(Name = "UserTariffFeatureQuery_Leftover", ResourceType = typeof(QueryResources))]
        public virtual decimal? Leftover
        {
            // The backing field is a nullable decimal, so a leftover that was never set reads back
            // as null rather than 0, and callers must handle both null and a real zero.
            get { return _leftover; }
            set { SetMemberAndMarkChanged(ref _leftover, value, "Leftover"); }
        }

        /// <summary>
        /// Limitations
        /// </summary>
        [Display(Name = "UserTariffFeatureQuery_Limitations", ResourceType = typeof(QueryResources))]
        public virtual string Limitations
        {
            get { return _limitations; }
            set { SetMemberAndMarkChanged(ref _limitations, value, "Limitations"); }
        }

        /// <summary>
        /// Message
        /// </summary>
        [Display(Name = "UserTariffFeatureQuery_Message", ResourceType = typeof(QueryResources))]
        public virtual string Message
        {
            get { return _message; }
            set { SetMemberAndMarkChanged(ref _message, value, "Message"); }
        }

        /// <summary>
        /// Tariff_IsOptional
        /// </summary>
        [Display(Name = "UserTariffFeatureQuery_Tariff_IsOptional", ResourceType = typeof(QueryResources))]
        public virtual bool Tariff_IsOptional
        {
            get { return _tariff_IsOptional; }
            set { SetMemberAndMarkChanged(ref _tariff_IsOptional, value, "Tariff_IsOptional"); }
        }

        /// <summary>
        /// Tariff_TariffFeatures_Feature_Description
        /// </summary>
        [Display(Name = "UserTariffFeatureQuery_Tariff_TariffFeatures_Feature_Description", ResourceType = typeof(QueryResources))]
        public virtual string Tariff_TariffFeatures_Feature_Description
        {
            get { return _tariff_TariffFeatures_Feature_Description; }
            set { SetMemberAndMarkChanged(ref _tariff_TariffFeatures_Feature_Description, value, "Tariff_TariffFeatures_Feature_Description"); }
        }

        /// <summary>
        /// Tariff_TariffFeatures_Feature_Name
        /// </summary>
        [Display(Name = "UserTariffFeatureQuery_Tariff_TariffFeatures_Feature_Name", ResourceType = typeof(QueryResources))]
        public virtual string Tariff_TariffFeatures_Feature_Name
        {
            get { return _tariff_TariffFeatures_Feature_Name; }
            set { SetMemberAndMarkChanged(ref _tariff_TariffFeatures_Feature_Name, value, "Tariff_TariffFeatures_Feature_Name"); }
        }

        /// <summary>
        /// Tariff_TariffFeatures_FeatureId
        /// </summary>
        [Display(Name = "UserTariffFeatureQuery_Tariff_TariffFeatures_FeatureId", ResourceType = typeof(QueryResources))]
        public virtual int Tariff_TariffFeatures_FeatureId
        {
            get { return _tariff_TariffFeatures_FeatureId; }
            set { SetMemberAndMarkChanged(ref _tariff_TariffFeatures_FeatureId, value, "Tariff_TariffFeatures_FeatureId"); }
        }

        /// <summary>
        /// Tariff_TariffFeatures_Quantity
        /// </summary>
        [Display(Name = "UserTariffFeatureQuery_Tariff_TariffFeatures_Quantity", ResourceType = typeof(QueryResources))]
        public virtual int? Tariff_TariffFeatures_Quantity
        {
            // As with Leftover, an unset quantity stays null here instead of defaulting to 0,
            // which lets a missing quantity be told apart from a quantity of zero.
            get { return _tariff_TariffFeatures_Quantity; }
            set { SetMemberAndMarkChanged(ref _tariff_TariffFeatures_Quantity, value, "Tariff_TariffFeatures_Quantity"); }
        }

        /// <summary>
        /// TariffId
        /// </summary>
        [Display(Name = "UserTariffFeatureQuery_TariffId", ResourceType = typeof(QueryResources))]
        public virtual int TariffId
        {
            // TariffId and UserId are plain ints, so an unset value reads as 0; through these
            // properties alone, 0 cannot be told apart from an id that was never assigned.
            get { return _tariffId; }
            set { SetMemberAndMarkChanged(ref _tariffId, value, "TariffId"); }
        }

        /// <summary>
        /// UserId
        /// </summary>
        [Display(Name = "UserTariffFeatureQuery_UserId", ResourceType = typeof(QueryResources))]
        public virtual int UserId
        {
            get { return _userId; }
            set { SetMemberAndMarkChanged(ref _userId, value, "UserId"); }
        }

        /// <summary>
        /// Factory method to create a DataObject of type UserTariffFeatureQuery
        /// </summary>
        /// <param name="id">The Id.</param>
        /// <returns>UserTariffFeatureQuery.</returns>
        public static UserTariffFeatureQuery CreateUserTariffFeatureQuery(int id)
        {
            // The object initializer runs after the parameterless constructor, so Id is set
            // through its property setter on an instance whose other fields still hold their
            // defaults; for example, CreateUserTariffFeatureQuery(7) gives Id 7, IsActive false,
            // Leftover null and UserId 0.
            return new UserTariffFeatureQuery()
            {
                Id = id,
            };
        }


        #region Constructors

        /// <summary>
        /// Creates a new instance of the UserTariffFeatureQuery class.
        /// </summary>
        protected CodeBehindUserTariffFeatureQuery() : base()
        {
            // To create a data object with the given non-null id, use CreateUserTariffFeatureQuery() instead
            // To make a clone via the properties with ids, use the copy constructor
        }

        /// <summary>
        /// Creates a copy of the given UserTariffFeatureQuery
        /// </summary>
        protected CodeBehindUserTariffFeatureQuery(UserTariffFeatureQuery origin)
            : base(origin)
        {
            // The copy constructor creates a copy of a data object, including their ids
            // NOTE: The MarkXX methods should not be used here, but rather direct assignments to allow a completely neutral copy. 
            _isActive = origin._isActive;
            // origin must not be null, since its fields are read directly here; any backing field
            // added to the class also needs its own line in this list, or copies will quietly get
            // that field's default value instead of the original's.
            _isCurrentUser = origin._isCurrentUser;
            _leftover = origin._leftover;
            _limitations = origin._limitations;
            _message = origin._message;
            _tariff_IsOptional = origin._tariff_IsOptional;
            _tariff_TariffFeatures_Feature_Description = origin._tariff_TariffFeatures_Feature_Description;
            _tariff_TariffFeatures_Feature_Name = origin._tariff_TariffFeatures_Feature_Name;
            _tariff_TariffFeatures_FeatureId = origin._tariff_TariffFeatures_FeatureId;
            _tariff_TariffFeatures_Quantity = origin._tariff_TariffFeatures_Quantity;
            _tariffId = origin._tariffId;
            _userId = origin._userId;
        }

        #endregion

        #region Members

        /// <summary>
        /// The parameterless constructor sets none of these fields, so a fresh instance reports
        /// false for the bools, 0 for the ints, and null for the strings and the nullable numbers
        /// until a setter runs.
        /// </summary>
        private bool _isActive;
        private bool _isCurrentUser;
        private decimal? _leftover;
        private string _limitations;
        private string _message;
        private bool _tariff_IsOptional;
        private string _tariff_TariffFeatures_Feature_Description;
        private string _tariff_TariffFeatures_Feature_Name;
        private int _tariff_TariffFeatures_FeatureId;
        private int? _tariff_TariffFeatures_Quantity;
        private int _tariffId;
        private int _userId;

        #endregion
    }
}
