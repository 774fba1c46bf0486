/*
 * Supplies the abstract base for PromoQuery, a client data object keyed by an int Id for the OData
 * client, with labels from QueryResources rather than ObjectResources. It carries eight values:
 * two free strings (Code, Comment), a creation timestamp, an active flag, a subscription count,
 * two strings whose names join member names with underscores, and an int TariffPriceId. Values
 * arrive in three ways. CreatePromoQuery sets only the Id. The copy constructor copies all eight
 * fields after the base constructor. The setters pass each write to the inherited
 * SetMemberAndMarkChanged. No property here carries a RequiredValidator.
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
    ///         PromoQuery
    ///     </para>
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    [DebuggerDisplay("PromoQuery {Id}")]
    [Serializable]
    [TypeDisplay(typeof(Properties.QueryResources))]
    public abstract class CodeBehindPromoQuery : ClassicDataObject<int, PromoQuery>
    {
        #region Static Factory Methods

        /// <summary>
        ///     Create an instance of PromoQuery
        /// </summary>
        public static PromoQuery CreatePromoQuery(int id)
        {
            // Sets only Id. CreatePromoQuery(3) returns a PromoQuery with Id 3; the other members
            // keep what PromoQuery's constructor leaves, by default null strings, false, 0 and
            // DateTimeOffset.MinValue.
            return new PromoQuery { Id = id };
        }

        #endregion
        #region Constructors

        /// <summary>
        ///		Empty constructor;
        ///		Creates new instance without a reference to origin;
        ///		for internal usage only;
        /// </summary>
        protected CodeBehindPromoQuery()
        {
        }

        /// <summary>
        ///		Copy constructor; copies the fields of <paramref name="origin"/>;
        /// </summary>
        /// <param name="origin">An origin of copy; must not be null</param>
        protected CodeBehindPromoQuery(PromoQuery origin)
            : base(origin)
        {
            // All eight fields are assigned directly, bypassing the setters and so
            // SetMemberAndMarkChanged. A property added to this class must also get a line here,
            // or copies leave its field at the default.
            var @other = origin;
            this._code = @other._code;
            this._comment = @other._comment;
            this._createDate = @other._createDate;
            this._isActive = @other._isActive;
            this._subscriptionsCount = @other._subscriptionsCount;
            this._tariffPrice_Period_Name = @other._tariffPrice_Period_Name;
            this._tariffPrice_Tariff_Name = @other._tariffPrice_Tariff_Name;
            this._tariffPriceId = @other._tariffPriceId;
        }

        #endregion
    
        private string _code;
        [Display(ResourceType = typeof(Properties.QueryResources), Name = "PromoQuery_Code")]
        public virtual string Code
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _code;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                // The field is passed by ref so the inherited helper can store the value. The
                // literal must be kept equal to the property name by hand, because nothing ties it
                // to the property when renaming.
                SetMemberAndMarkChanged(ref _code, value, "Code");
            }
        }

        private string _comment;
        [Display(ResourceType = typeof(Properties.QueryResources), Name = "PromoQuery_Comment")]
        public virtual string Comment
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _comment;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                SetMemberAndMarkChanged(ref _comment, value, "Comment");
            }
        }

        /// <summary>
        /// A non-nullable DateTimeOffset, so an unset creation date reads as
        /// DateTimeOffset.MinValue rather than null, and the offset travels with the value when
        /// copied.
        /// </summary>
        private DateTimeOffset _createDate;
        [Display(ResourceType = typeof(Properties.QueryResources), Name = "PromoQuery_CreateDate")]
        public virtual DateTimeOffset CreateDate
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _createDate;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                SetMemberAndMarkChanged(ref _createDate, value, "CreateDate");
            }
        }

        /// <summary>
        /// A bool has no unset state, so a row never given this value reads false, the same as one
        /// explicitly set inactive.
        /// </summary>
        private bool _isActive;
        [Display(ResourceType = typeof(Properties.QueryResources), Name = "PromoQuery_IsActive")]
        public virtual bool IsActive
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _isActive;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                SetMemberAndMarkChanged(ref _isActive, value, "IsActive");
            }
        }

        /// <summary>
        /// Held as a plain int with no range check in this class; the setter stores whatever count
        /// it receives, including zero or negative numbers.
        /// </summary>
        private int _subscriptionsCount;
        [Display(ResourceType = typeof(Properties.QueryResources), Name = "PromoQuery_SubscriptionsCount")]
        public virtual int SubscriptionsCount
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _subscriptionsCount;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                SetMemberAndMarkChanged(ref _subscriptionsCount, value, "SubscriptionsCount");
            }
        }

        /// <summary>
        /// The two TariffPrice_ strings are independent text values. Nothing here links them to
        /// TariffPriceId or updates them when that id changes.
        /// </summary>
        private string _tariffPrice_Period_Name;
        [Display(ResourceType = typeof(Properties.QueryResources), Name = "PromoQuery_TariffPrice_Period_Name")]
        public virtual string TariffPrice_Period_Name
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _tariffPrice_Period_Name;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                SetMemberAndMarkChanged(ref _tariffPrice_Period_Name, value, "TariffPrice_Period_Name");
            }
        }

        private string _tariffPrice_Tariff_Name;
        [Display(ResourceType = typeof(Properties.QueryResources), Name = "PromoQuery_TariffPrice_Tariff_Name")]
        public virtual string TariffPrice_Tariff_Name
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _tariffPrice_Tariff_Name;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                SetMemberAndMarkChanged(ref _tariffPrice_Tariff_Name, value, "TariffPrice_Tariff_Name");
            }
        }

        /// <summary>
        /// Non-nullable, so an unset price id reads as 0 rather than null.
        /// </summary>
        private int _tariffPriceId;
        [Display(ResourceType = typeof(Properties.QueryResources), Name = "PromoQuery_TariffPriceId")]
        public virtual int TariffPriceId
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _tariffPriceId;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                SetMemberAndMarkChanged(ref _tariffPriceId, value, "TariffPriceId");
            }
        }
    }
}
