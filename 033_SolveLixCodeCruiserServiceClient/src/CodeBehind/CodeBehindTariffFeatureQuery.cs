/*
 * Holds one row of a tariff-feature query as a client data object keyed by an integer Id. The row
 * carries the feature's name and description, its limitations, an optional quantity, a unit name
 * and the id of its tariff. Instances come either from the static factory, which sets only Id, or
 * from the copy constructor, which passes the origin to the base constructor and then duplicates
 * every backing field. Each property reads its private field directly and writes through the
 * inherited SetMemberAndMarkChanged, passing its own name as a string.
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
    /// <summary>
    /// Id is declared as the OData client key, and the debugger shows an instance as the type name
    /// followed by its Id. For example, Id 7 shows as TariffFeatureQuery 7.
    /// </summary>
    [global::System.Serializable]
    [DebuggerDisplay("TariffFeatureQuery {Id}")]
    [TypeDisplay(typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.QueryResources))]
    [global::Microsoft.OData.Client.Key("Id")]
    public abstract class CodeBehindTariffFeatureQuery : ClassicDataObject<int, TariffFeatureQuery>
    {
        private string _feature_Description;
        private string _feature_Name;
        private string _limitations;
        /// <summary>
        /// Unlike the other numeric field, this one is nullable, so a fresh instance holds null
        /// here rather than 0.
        /// </summary>
        private int? _quantity;
        private int _tariffId;
        private string _unit_Name;

        /// <summary>
        /// Only Id is set here. CreateTariffFeatureQuery(7) gives Id 7, all four strings null,
        /// Quantity null and TariffId 0.
        /// </summary>
        public static TariffFeatureQuery CreateTariffFeatureQuery(int id)
        {
            return new TariffFeatureQuery { Id = id };
        }

        protected CodeBehindTariffFeatureQuery()
        {
        }

        /// <summary>
        /// Every backing field has to be listed here. A field added to the class but left out of
        /// this constructor keeps its default value in the copy.
        /// </summary>
        protected CodeBehindTariffFeatureQuery(TariffFeatureQuery origin) : base(origin)
        {
            this._feature_Description = origin._feature_Description;
            this._feature_Name = origin._feature_Name;
            this._limitations = origin._limitations;
            this._quantity = origin._quantity;
            this._tariffId = origin._tariffId;
            this._unit_Name = origin._unit_Name;
        }

        [Display(ResourceType = typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.QueryResources), Name = "TariffFeatureQuery_Feature_Description")]
        public virtual string Feature_Description
        {
            [DebuggerStepThrough]
            get { return _feature_Description; }
            // The string literal repeats the property name, so renaming the property leaves this
            // literal stale unless it is changed alongside.
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _feature_Description, value, "Feature_Description"); }
        }

        [Display(ResourceType = typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.QueryResources), Name = "TariffFeatureQuery_Feature_Name")]
        public virtual string Feature_Name
        {
            [DebuggerStepThrough]
            get { return _feature_Name; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _feature_Name, value, "Feature_Name"); }
        }

        [Display(ResourceType = typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.QueryResources), Name = "TariffFeatureQuery_Limitations")]
        public virtual string Limitations
        {
            [DebuggerStepThrough]
            get { return _limitations; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _limitations, value, "Limitations"); }
        }

        [Display(ResourceType = typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.QueryResources), Name = "TariffFeatureQuery_Quantity")]
        public virtual int? Quantity
        {
            [DebuggerStepThrough]
            get { return _quantity; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _quantity, value, "Quantity"); }
        }

        [Display(ResourceType = typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.QueryResources), Name = "TariffFeatureQuery_TariffId")]
        public virtual int TariffId
        {
            [DebuggerStepThrough]
            get { return _tariffId; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _tariffId, value, "TariffId"); }
        }

        [Display(ResourceType = typeof(SolveLix.CodeCruiser.Service.Client.Contracts.Properties.QueryResources), Name = "TariffFeatureQuery_Unit_Name")]
        public virtual string Unit_Name
        {
            [DebuggerStepThrough]
            get { return _unit_Name; }
            [DebuggerStepThrough]
            set { SetMemberAndMarkChanged(ref _unit_Name, value, "Unit_Name"); }
        }
    }
}
