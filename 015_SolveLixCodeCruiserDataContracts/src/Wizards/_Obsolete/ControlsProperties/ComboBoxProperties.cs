/*
 * Holds combo box settings for a wizard control: a data source, value and display fields, a sort
 * order, filter text and search and refresh options. The field, sort and filter members hold
 * object references that are not written to JSON directly, so serialization goes through mirror
 * properties. BeforeJsonSerialization turns fields into names, sort entries into "Name" or
 * "Name:DESC" strings and the filter text into a FilterSet. AfterJsonDeserialization resolves the
 * mirrors back against Source's fields, and CleanUp clears them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using SolveLix.Common;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataFilter;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Serialization.Converters;
using SolveLix.CodeCruiser.Data.Contracts.Serialization.Converters.Expressions;

namespace SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties
{
    [Serializable]
    public class ComboBoxProperties : ControlProperties, ICustomJsonSerializable<IControlJsonSerializationContext>
    {
        /// <summary>
        /// Created on first read by SortingFields; the after-deserialization hook replaces it
        /// outright and may leave it null, which the next read of SortingFields turns back into an
        /// empty list.
        /// </summary>
        private List<SortingEntityField?>? FSortingFields;
        private IDataSource? FSource;
        private IEntityField? FValueMember;
        private IEntityField? FDisplayMember;
        private bool FIsSearchControl;
        private int FTimerCount;
        private int FCharCount;
        private int FTop;
        private string? FSourceFilter;
        private bool FAlwaysShowOriginValue;
        private IWizard? FNewItemWizard;

        public ComboBoxProperties()
        {
            // Defaults to true, so a new instance, or one read from JSON that lacks the flag,
            // shows the original value.
            AlwaysShowOriginValue = true;
        }

        [DataSourceContractLinkJsonConverter]
        public IDataSource? Source {
            get => FSource;
            set => FSource = value;
        }

        /// <summary>
        /// Mirror of ValueMember that holds only the field name; NonSerialized on the backing field
        /// keeps it out of binary serialization.
        /// </summary>
        [field: NonSerialized]
        [JsonPropertyName("$value")]
        [JsonInclude]
        internal string? ValueMemberForSerialization { get; set; }

        [field: NonSerialized]
        [JsonPropertyName("$display")]
        [JsonInclude]
        internal string? DisplayMemberForSerialization { get; set; }

        /// <summary>
        /// Each entry is a field name for ascending order, or the name followed by ":DESC" for
        /// descending order.
        /// </summary>
        [field: NonSerialized]
        [JsonPropertyName("sort")]
        [JsonInclude]
        internal List<string?>? SortingFieldsForSerialization { get; set; }

        /// <summary>
        /// Structured form of the SourceFilter text; an order of 10 writes it after the properties
        /// that keep the default order of 0.
        /// </summary>
        [field: NonSerialized]
        [JsonPropertyName("filter")]
        [JsonPropertyOrder(10)]
        [RawFilterSetJsonConverterAttribute]
        [JsonInclude]
        internal FilterSet? SourceFilterForSerialization { get; set; }

        [JsonPropertyName("isSearch")]
        public bool IsSearchControl
        {
            get => FIsSearchControl;
            set => FIsSearchControl = value;
        }

        [JsonPropertyName("refreshTimer")]
        public int TimerCount
        {
            get => FTimerCount;
            set => FTimerCount = value;
        }

        [JsonPropertyName("refreshCharCount")]
        public int CharCount
        {
            get => FCharCount;
            set => FCharCount = value;
        }

        public int Top
        {
            get => FTop;
            set => FTop = value;
        }

        /// <summary>
        ///     Флаг "Всегда показывать заголовок"
        /// </summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
        public bool AlwaysShowOriginValue
        {
            get => FAlwaysShowOriginValue;
            set => FAlwaysShowOriginValue = value;
        }

        [WizardContractLinkJsonConverter]
        public IWizard? NewItemWizard
        {
            get => FNewItemWizard;
            set => FNewItemWizard = value;
        }

        [JsonPropertyName("fullEntity")]
        public bool UseFullEntity { get; set; }

        /// <summary>
        /// Not written to JSON itself; it travels as a name through ValueMemberForSerialization and
        /// is looked up among Source's fields on load.
        /// </summary>
        [JsonIgnore]
        public IEntityField? ValueMember
        {
            get => FValueMember;
            set => FValueMember = value;
        }

        [JsonIgnore]
        public IEntityField? DisplayMember
        {
            get => FDisplayMember;
            set => FDisplayMember = value;
        }

        /// <summary>
        /// Never null to callers, because the first read creates the list; Clone and the
        /// before-serialization hook rely on this.
        /// </summary>
        [JsonIgnore]
        public List<SortingEntityField?> SortingFields => FSortingFields ??= new List<SortingEntityField?>();

        [JsonIgnore]
        public string? SourceFilter
        {
            get => FSourceFilter;
            set => FSourceFilter = value;
        }

        [JsonIgnore]
        public bool HasSourceFilter => !string.IsNullOrEmpty(SourceFilter);

        public override ControlProperties? Clone()
        {
            // Source, fields, wizard and filter text are shared by reference with the original.
            var result = new ComboBoxProperties {
                Source = Source,
                SourceFilter = SourceFilter,
                ValueMember = ValueMember,
                DisplayMember = DisplayMember,
                IsSearchControl = IsSearchControl,
                TimerCount = TimerCount,
                CharCount = CharCount,
                Top = Top,
                AlwaysShowOriginValue = AlwaysShowOriginValue,
                NewItemWizard = NewItemWizard,
                UseFullEntity = UseFullEntity
            };
            // Each sort entry is rebuilt, so editing a clone's entries leaves the original's
            // unchanged.
            result.SortingFields.AddRange(SortingFields.Select(f => new SortingEntityField {
                Field = f!.Field,
                Sorting = f.Sorting
            }));
            return result;
        }

        /// <summary>
        /// Merges the member links of the source's entity with the wizard's left members; Union
        /// drops duplicates. Returns null when there is no source or it has no entity.
        /// </summary>
        public IReadOnlyCollection<ExpressionLink>? GetLeftMembers(IWizard wizard)
        {
            var wizardMembers = wizard.GetLeftMembers(false);
            if (Source?.Entity is { } entity)
                return entity.GetPropertyMemberLinks().Union(wizardMembers).ToList();
            return null;
        }

        public IEnumerable<TypedExpressionLink> GetRightLinks(IWizard wizard)
        {
            return wizard.GetRightLinks(true);
        }

        /// <summary>
        /// Builds the filter converter for one direction. Left operands resolve against the source
        /// entity's member links, and the wizard supplies the right-operand links. The before-hook
        /// passes Runtime then Json, and the after-hook passes Json then Runtime.
        /// </summary>
        protected FilterJsonSerializationContext GetFilterSetSerializationContext(IControlJsonSerializationContext context, LinkContext search, LinkContext filter)
        {
            var jsonNavigationLink = context.Wizard.GetFilterSetSerializationContext_LeftOperandHandler(search, filter)
                .PropertyMemberLinks(Source.Entity, null, null, search, filter);
            var jsonConstantLink = context.Wizard.GetFilterSetSerializationContext_RightOperandLinkHandler(search, filter);
            return new FilterJsonSerializationContext(context.Module.GetTypesManager(), jsonNavigationLink, jsonConstantLink, context.TryResolveEnumMemberConstantByGuid);
        }

        /// <summary>
        /// Runs before writing. A null field becomes a null name, and sort entries with
        /// Sorting.None are dropped because they give null.
        /// </summary>
        void ICustomJsonSerializable<IControlJsonSerializationContext>.BeforeJsonSerialization(IControlJsonSerializationContext context)
        {
            ValueMemberForSerialization = ValueMember?.Name;
            DisplayMemberForSerialization = DisplayMember?.Name;
            SortingFieldsForSerialization = SortingFields.Select(SortingEntityField.GetSerializedField).Where(f => f != null).ToList().NullIfEmpty();
            // A blank filter leaves the mirror as it is, which is null after CleanUp has run.
            if (!string.IsNullOrWhiteSpace(SourceFilter))
            {
                var c = GetFilterSetSerializationContext(context, Links.Runtime, Links.Json);
                SourceFilterForSerialization = c.Before(SourceFilter);
            }
        }

        /// <summary>
        /// Runs after reading. Names are matched exactly against Source's fields, and a name that
        /// is not found gives null rather than an error.
        /// </summary>
        void ICustomJsonSerializable<IControlJsonSerializationContext>.AfterJsonDeserialization(IControlJsonSerializationContext context, JsonSerializerOptions options)
        {
            ValueMember = ValueMemberForSerialization == null ? null : ((IEntity?)Source)?.Fields?.FirstOrDefault(f => f.Name == ValueMemberForSerialization);
            DisplayMember = DisplayMemberForSerialization == null ? null : ((IEntity?)Source)?.Fields?.FirstOrDefault(f => f.Name == DisplayMemberForSerialization);
            // Sort strings that give no field are dropped; an unknown direction throws from
            // GetSerializedField.
            FSortingFields = SortingFieldsForSerialization?.Select(f => SortingEntityField.GetSerializedField(f, Source)).Where(f => f != null).ToList();
            if (SourceFilterForSerialization != null)
            {
                var c = GetFilterSetSerializationContext(context, Links.Json, Links.Runtime);
                SourceFilter = c.After(SourceFilterForSerialization, options);
            }
        }

        /// <summary>
        /// Clears the mirrors so that no stale names or filter carry over into the next run; the
        /// runtime members are left unchanged.
        /// </summary>
        void ICustomJsonSerializable<IControlJsonSerializationContext>.CleanUp()
        {
            ValueMemberForSerialization = null;
            DisplayMemberForSerialization = null;
            SortingFieldsForSerialization = null;
            SourceFilterForSerialization = null;
        }
    }
}
