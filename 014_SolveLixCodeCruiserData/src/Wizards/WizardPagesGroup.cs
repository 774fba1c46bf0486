/*
 * A wizard item that groups other items under its own title, description and applicability
 * condition, and inherits its child list and recursive JSON walk from WizardItemOwner. Its
 * overrides of the owner's internal hooks convert the condition string to a FilterSet for writing,
 * convert it back after reading, and clear it afterwards. The owner runs these hooks after
 * visiting the children, so a group's own condition is handled last.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using SolveLix.Common;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataFilter;
using SolveLix.CodeCruiser.Data.Contracts.Serialization.Converters.Expressions;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Wizards
{
    [System.Serializable]
    public sealed class WizardPagesGroup
        : WizardItemOwner
            , IWizardPagesGroup
    {
        #region Construction

        public WizardPagesGroup()
        {
        }

        /// <summary>
        /// Private and reached only through Clone; the base constructor clones the child items, and
        /// the three text fields are copied directly.
        /// </summary>
        private WizardPagesGroup(WizardPagesGroup origin)
            : base(origin)
        {
            _displayName = origin._displayName;
            _description = origin._description;
            _applicableCondition = origin._applicableCondition;
        }

        #endregion

        #region Properties

        [JsonPropertyName("title")]
        [JsonInclude]
        internal string DisplayNameForSerialization
        {
            get => this.GetDisplayNameSerializationValue();
            set => DisplayName = value;
        }

        [JsonPropertyName("desc")]
        [JsonInclude]
        internal string DescriptionForSerialization
        {
            get => this.GetDescriptionSerializationValue();
            set => _description = value;
        }

        [JsonPropertyName("cond")]
        [RawFilterSetJsonConverter]
        [JsonInclude]
        [field: NonSerialized]
        internal FilterSet ApplicableConditionForSerialization { get; set; }

        [JsonIgnore]
        public override string Name
        {
            get => base.Name;
            set => base.Name = value;
        }

        private string _displayName;

        [JsonIgnore]
        public string DisplayName
        {
            // Unlike a page, a group falls back to Name for an empty display name as well as for a
            // null one.
            get => string.IsNullOrEmpty(_displayName) ? Name : _displayName;
            set => _displayName = this.HandleBeforeSetDisplayName(value);
        }

        private string _description;

        [JsonIgnore]
        public string Description
        {
            // Falls back to Name only for null; an empty description stays empty.
            get => _description ?? Name;
            set => _description = value;
        }

        [JsonIgnore]
        public Contracts.Wizards.WizardItemType Type => Contracts.Wizards.WizardItemType.PageGroup;

        [JsonIgnore]
        public string CodeName => Name.ToCamelCase();

        private string _applicableCondition;

        [JsonIgnore]
        public string ApplicableCondition
        {
            get => _applicableCondition;
            set => _applicableCondition = value;
        }

        [JsonIgnore]
        public bool HasApplicableCondition => !string.IsNullOrEmpty(ApplicableCondition);

        #endregion
        #region Clone

        public IWizardItem Clone()
        {
            // The new group gets its own backing list filled with clones of the children, so
            // adding or removing items on the copy leaves the original's list unchanged.
            return new WizardPagesGroup(this);
        }

        #endregion

        /// <summary>
        /// Mirrors the page logic: only a non-null condition is converted, using the
        /// runtime-to-JSON filter context.
        /// </summary>
        internal override void BeforeJsonSerializationInternal(WizardJsonSerializationContext context)
        {
            if (ApplicableCondition != null)
            {
                var filterContext = context.GetFilterContextForSerialization();
                ApplicableConditionForSerialization = filterContext.Before(ApplicableCondition);
            }
        }
        internal override void AfterJsonDeserializationInternal(WizardJsonSerializationContext context, JsonSerializerOptions options)
        {
            if (ApplicableConditionForSerialization != null)
            {
                var filterContext = context.GetFilterContextForDeserialization();
                ApplicableCondition = filterContext.After(ApplicableConditionForSerialization, options);
            }
        }
        /// <summary>
        /// Clears the converted condition, so a later write made after ApplicableCondition became
        /// null does not emit the old FilterSet.
        /// </summary>
        internal override void SerializationCleanUpInternal()
        {
            ApplicableConditionForSerialization = null;
        }
    }
}
