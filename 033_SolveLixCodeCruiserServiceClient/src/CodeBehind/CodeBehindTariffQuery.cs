/*
 * Holds a tariff query row as a client data object keyed by an integer Id. The row has a name and
 * a tariff name, a region id and region name, a start date and an optional end date, three flags
 * (IsArchived, IsCurrentRegion and IsOptional), and a nullable OptionalForTariffId. The factory
 * sets only Id, and the copy constructor duplicates all ten fields after the base constructor
 * takes the origin. Each property reads its own field and writes through the inherited
 * SetMemberAndMarkChanged with the property name. No property derives its value from another, so
 * this class does not keep IsOptional and OptionalForTariffId consistent.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;
using BusinessFramework.Client.Contracts;
using BusinessFramework.Client.Contracts.DataObjects;
using BusinessFramework.Client.Contracts.DataObjects.Validation;
using BusinessFramework.Client.Contracts.DataObjects.Attributes;

namespace SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects.CodeBehind
{
    [global::System.Serializable]
    [DebuggerDisplay("TariffQuery {Id}")]
    [TypeDisplay(typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.QueryResources))]
    [global::Microsoft.OData.Client.Key("Id")]
    public abstract class CodeBehindTariffQuery : ClassicDataObject<int, TariffQuery>
    {
        /// <summary>
        /// The end date is nullable, so null means no end is recorded, while the non-nullable start
        /// date always holds a value.
        /// </summary>
        private DateTimeOffset? _endDate;
        private bool _isArchived;
        private bool _isCurrentRegion;
        private bool _isOptional;
        /// <summary>
        /// Name and Tariff_Name are separate fields, and this class sets neither from the other.
        /// </summary>
        private string _name;
        private int? _optionalForTariffId;
        private string _region_Name;
        private int _regionId;
        /// <summary>
        /// This field stays at DateTimeOffset.MinValue until it is assigned.
        /// </summary>
        private DateTimeOffset _startDate;
        private string _tariff_Name;

        /// <summary>
        /// Only Id is set here. CreateTariffQuery(9) gives EndDate null, StartDate at
        /// DateTimeOffset.MinValue, all three flags false, OptionalForTariffId null, RegionId 0,
        /// and Name, Region_Name and Tariff_Name null.
        /// </summary>
        public static TariffQuery CreateTariffQuery(int id)
        {
            return new TariffQuery { Id = id };
        }

        protected CodeBehindTariffQuery()
        {
        }

        /// <summary>
        /// All ten fields are copied in declaration order. A field added to the class has to be
        /// copied here too, or the copy keeps its default.
        /// </summary>
        protected CodeBehindTariffQuery(TariffQuery origin) : base(origin)
        {
            this._endDate = origin._endDate;
            this._isArchived = origin._isArchived;
            this._isCurrentRegion = origin._isCurrentRegion;
            this._isOptional = origin._isOptional;
            this._name = origin._name;
            this._optionalForTariffId = origin._optionalForTariffId;
            this._region_Name = origin._region_Name;
            this._regionId = origin._regionId;
            this._startDate = origin._startDate;
            this._tariff_Name = origin._tariff_Name;
        }

        [Display(ResourceType = typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.QueryResources), Name = "TariffQuery_EndDate")]
        public virtual DateTimeOffset? EndDate
        {
            [DebuggerStepThrough]
            get { return _endDate; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _endDate, value, "EndDate"); }
        }

        [Display(ResourceType = typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.QueryResources), Name = "TariffQuery_IsArchived")]
        public virtual bool IsArchived
        {
            [DebuggerStepThrough]
            get { return _isArchived; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _isArchived, value, "IsArchived"); }
        }

        /// <summary>
        /// IsCurrentRegion is a stored flag that this class does not compute from RegionId.
        /// </summary>
        [Display(ResourceType = typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.QueryResources), Name = "TariffQuery_IsCurrentRegion")]
        public virtual bool IsCurrentRegion
        {
            [DebuggerStepThrough]
            get { return _isCurrentRegion; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _isCurrentRegion, value, "IsCurrentRegion"); }
        }

        [Display(ResourceType = typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.QueryResources), Name = "TariffQuery_IsOptional")]
        public virtual bool IsOptional
        {
            [DebuggerStepThrough]
            get { return _isOptional; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _isOptional, value, "IsOptional"); }
        }

        [Display(ResourceType = typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.QueryResources), Name = "TariffQuery_Name")]
        public virtual string Name
        {
            [DebuggerStepThrough]
            get { return _name; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _name, value, "Name"); }
        }

        /// <summary>
        /// The value is nullable, so an unset value is null rather than 0, unlike RegionId, which
        /// reads 0 when unset.
        /// </summary>
        [Display(ResourceType = typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.QueryResources), Name = "TariffQuery_OptionalForTariffId")]
        public virtual int? OptionalForTariffId
        {
            [DebuggerStepThrough]
            get { return _optionalForTariffId; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _optionalForTariffId, value, "OptionalForTariffId"); }
        }

        [Display(ResourceType = typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.QueryResources), Name = "TariffQuery_Region_Name")]
        public virtual string Region_Name
        {
            [DebuggerStepThrough]
            get { return _region_Name; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _region_Name, value, "Region_Name"); }
        }

        [Display(ResourceType = typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.QueryResources), Name = "TariffQuery_RegionId")]
        public virtual int RegionId
        {
            [DebuggerStepThrough]
            get { return _regionId; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _regionId, value, "RegionId"); }
        }

        /// <summary>
        /// This class does not compare StartDate with EndDate before passing either value to the
        /// base call.
        /// </summary>
        [Display(ResourceType = typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.QueryResources), Name = "TariffQuery_StartDate")]
        public virtual DateTimeOffset StartDate
        {
            [DebuggerStepThrough]
            get { return _startDate; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _startDate, value, "StartDate"); }
        }

        [Display(ResourceType = typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.QueryResources), Name = "TariffQuery_Tariff_Name")]
        public virtual string Tariff_Name
        {
            [DebuggerStepThrough]
            get { return _tariff_Name; }
            // The string literal matches the property name, so it has to change with any rename.
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _tariff_Name, value, "Tariff_Name"); }
        }
    }
}
