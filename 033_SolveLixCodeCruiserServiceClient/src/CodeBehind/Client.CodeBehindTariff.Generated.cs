/*
 * Supplies the abstract base for Tariff, a client data object keyed by an int Id for the OData
 * client, with labels and messages from ObjectResources. It holds a start date, an optional end
 * date, two flags (IsArchived, IsOptional), a Name, an optional OptionalForTariffId and a
 * RegionId. CreateTariff sets only the Id. The empty constructor also fixes IsOptional to false.
 * The copy constructor copies all seven fields after the base constructor. Setters route each
 * write, with the property's name, through the inherited SetMemberAndMarkChanged. IsArchived,
 * IsOptional, RegionId and StartDate carry RequiredValidator attributes; the other three do not.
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
    ///         Tariff
    ///     </para>
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    [DebuggerDisplay("Tariff {Id}")]
    [Serializable]
    [TypeDisplay(typeof(Properties.ObjectResources))]
    public abstract class CodeBehindTariff : ClassicDataObject<int, Tariff>
    {
        #region Static Factory Methods

        /// <summary>
        ///     Create an instance of Tariff
        /// </summary>
        public static Tariff CreateTariff(int id)
        {
            // Sets only Id after Tariff's parameterless constructor, so CreateTariff(9) gives Id 9
            // with IsOptional false whenever that constructor chains to the empty one here.
            return new Tariff { Id = id };
        }

        #endregion
        #region Constructors

        /// <summary>
        ///		Empty constructor;
        ///		Creates new instance without a reference to origin;
        ///		for internal usage only;
        /// </summary>
        protected CodeBehindTariff()
        {
            // Assigns the field directly rather than through IsOptional's setter, so this starting
            // value never reaches SetMemberAndMarkChanged. False is also bool's default.
            this._isOptional = false;
        }

        /// <summary>
        ///		Copy constructor; copies the fields of <paramref name="origin"/>;
        /// </summary>
        /// <param name="origin">An origin of copy; must not be null</param>
        protected CodeBehindTariff(Tariff origin)
            : base(origin)
        {
            // The copy constructor does not chain to the empty constructor, so IsOptional here
            // comes only from origin. As elsewhere, fields bypass the setters.
            var @other = origin;
            this._endDate = @other._endDate;
            this._isArchived = @other._isArchived;
            this._isOptional = @other._isOptional;
            this._name = @other._name;
            this._optionalForTariffId = @other._optionalForTariffId;
            this._regionId = @other._regionId;
            this._startDate = @other._startDate;
        }

        #endregion
    
        /// <summary>
        /// Nullable, so null stands for no end date, while StartDate is non-nullable. Nothing in
        /// this class compares the two dates.
        /// </summary>
        private DateTimeOffset? _endDate;
        [Display(ResourceType = typeof(Properties.ObjectResources), Name = "Tariff_EndDate")]
        public virtual DateTimeOffset? EndDate
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _endDate;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                SetMemberAndMarkChanged(ref _endDate, value, "EndDate");
            }
        }

        private bool _isArchived;
		[RequiredValidator(MessageTemplateResourceType = typeof(Properties.ObjectResources), MessageTemplateResourceName = "Tariff_IsArchived_RequiredMsg")]
        [Display(ResourceType = typeof(Properties.ObjectResources), Name = "Tariff_IsArchived")]
        public virtual bool IsArchived
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _isArchived;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                SetMemberAndMarkChanged(ref _isArchived, value, "IsArchived");
            }
        }

        private bool _isOptional;
		[RequiredValidator(MessageTemplateResourceType = typeof(Properties.ObjectResources), MessageTemplateResourceName = "Tariff_IsOptional_RequiredMsg")]
        [Display(ResourceType = typeof(Properties.ObjectResources), Name = "Tariff_IsOptional")]
        public virtual bool IsOptional
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _isOptional;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                SetMemberAndMarkChanged(ref _isOptional, value, "IsOptional");
            }
        }

        /// <summary>
        /// Name carries only a Display attribute and no RequiredValidator, so a Tariff with a null
        /// Name has no required-value message attached here.
        /// </summary>
        private string _name;
        [Display(ResourceType = typeof(Properties.ObjectResources), Name = "Tariff_Name")]
        public virtual string Name
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _name;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                SetMemberAndMarkChanged(ref _name, value, "Name");
            }
        }

        /// <summary>
        /// Nullable, so unlike RegionId it can hold no value at all. A set value is a bare int, not
        /// checked against any Tariff in this class.
        /// </summary>
        private int? _optionalForTariffId;
        [Display(ResourceType = typeof(Properties.ObjectResources), Name = "Tariff_OptionalForTariffId")]
        public virtual int? OptionalForTariffId
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _optionalForTariffId;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                SetMemberAndMarkChanged(ref _optionalForTariffId, value, "OptionalForTariffId");
            }
        }

        /// <summary>
        /// A plain int, so an unset region reads as 0 rather than null, despite the
        /// RequiredValidator attached to it.
        /// </summary>
        private int _regionId;
		[RequiredValidator(MessageTemplateResourceType = typeof(Properties.ObjectResources), MessageTemplateResourceName = "Tariff_RegionId_RequiredMsg")]
        [Display(ResourceType = typeof(Properties.ObjectResources), Name = "Tariff_RegionId")]
        public virtual int RegionId
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _regionId;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                SetMemberAndMarkChanged(ref _regionId, value, "RegionId");
            }
        }

        /// <summary>
        /// Non-nullable, so an unset start date reads as DateTimeOffset.MinValue.
        /// </summary>
        private DateTimeOffset _startDate;
		[RequiredValidator(MessageTemplateResourceType = typeof(Properties.ObjectResources), MessageTemplateResourceName = "Tariff_StartDate_RequiredMsg")]
        [Display(ResourceType = typeof(Properties.ObjectResources), Name = "Tariff_StartDate")]
        public virtual DateTimeOffset StartDate
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _startDate;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                // The field is passed by ref so the inherited helper can assign it. The literal
                // must match the property name and is renamed by hand.
                SetMemberAndMarkChanged(ref _startDate, value, "StartDate");
            }
        }
    }
}
