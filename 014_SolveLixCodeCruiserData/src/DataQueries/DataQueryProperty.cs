/*
 * Describes one column of a data query: whether it is hidden, its sort direction and rank, an
 * optional fixed value format, and domain metadata (field group, field type, hidden-on-screen
 * flag). Subclasses supply the fallback format through GetFormatInternal, and GetFormat uses it
 * whenever no explicit Formatting is set. Domain metadata is written to JSON through internal
 * properties that read and write the backing fields directly. The public virtual domain properties
 * are JSON-ignored, so any overrides of them do not affect what is serialized.
 */
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataQueries;
using SolveLix.CodeCruiser.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Data.Contracts.Formatting;
using SolveLix.CodeCruiser.Data.Contracts.Objects;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Data.Contracts.Serialization.Converters;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.Formatting;
using SolveLix.CodeCruiser.Data.Security;
using SolveLix.CodeCruiser.Data.Serialization.JsonProject.Converters;
using SolveLix.Common.Data;
using System;
using System.Text.Json.Serialization;

namespace SolveLix.CodeCruiser.Data.DataQueries
{
    [Serializable]
    public abstract class DataQueryProperty : EntityField, IDataQueryProperty, ISupportValueFormatting, IDomainEntityField
    {
        private bool _isHidden;
        private int _sortingOrder;
        private Sorting _sorting;
        private ValueFormatting _formatting;
        private IDomainFieldGroup _domainGroup;
        private DomainFieldType? _domainType;
        private bool? _domainHiddenOnScreen;

        protected DataQueryProperty()
        {
        }

        /// <summary>
        /// Reads and writes _domainGroup directly, so the JSON reflects the stored group even if a
        /// subclass overrides DomainGroup.
        /// </summary>
        [JsonPropertyName("$domainGroup")]
        [JsonInclude]
        [DomainFieldGroupLinkJsonConverter]
        internal IDomainFieldGroup DomainGroupForSerialization
        {
            get => _domainGroup;
            set => _domainGroup = value;
        }

        /// <summary>
        /// The nullable enum goes to JSON as a string through the Serialize/Deserialize extension
        /// pair, so a missing type round-trips as whatever those helpers produce for null.
        /// </summary>
        [JsonPropertyName("domainType")]
        [JsonInclude]
        internal string DomainTypeForSerialization
        {
            get => _domainType.Serialize();
            set => _domainType = DomainFieldTypeExtensions.Deserialize(value);
        }

        [JsonPropertyName("domainHiddenOnScreen")]
        [JsonInclude]
        internal bool? DomainHiddenOnScreenForSerialization
        {
            get => _domainHiddenOnScreen;
            set => _domainHiddenOnScreen = value;
        }

        /// <summary>
        /// Copy constructor: after the base copy it takes the hidden flag, sort direction, sort
        /// order and formatting from origin.
        /// </summary>
        protected DataQueryProperty(DataQueryProperty origin) : base(origin)
        {
            _isHidden = origin._isHidden;
            _sorting = origin._sorting;
            _sortingOrder = origin._sortingOrder;
            _formatting = origin._formatting;
        }

        #region DataQueryProperty interface

        [JsonPropertyName("hidden")]
        public bool IsHidden
        {
            get => _isHidden;
            set => _isHidden = value;
        }

        [JsonPropertyName("sort")]
        public Sorting Sorting
        {
            get => _sorting;
            set => _sorting = value;
        }

        [JsonPropertyName("sortOrder")]
        public int SortingOrder
        {
            get => _sortingOrder;
            set => _sortingOrder = value;
        }

        [JsonPropertyName("$format")]
        [ValueFormattingLinkJsonConverter]
        public ValueFormatting Formatting
        {
            get => _formatting;
            set => _formatting = value;
        }

        #endregion

        #region IEntityField

        [JsonIgnore]
        public override EntityFieldType FieldType => EntityFieldType.Plain;

        #endregion

        /// <summary>
        /// True for every Sorting value other than None; SortingOrder is kept separately and is not
        /// checked here.
        /// </summary>
        [JsonIgnore]
        public bool HasSorting => Sorting != Sorting.None;

        [JsonIgnore]
        public virtual bool IsSelectMany => false;

        #region ISysObject

        [JsonIgnore]
        public override SysObjectType SysObjectType => SysObjectType.QueryField;

        protected internal override SecurityObject CreateSecurityObject()
            => new SecurityObject(SecurityPermission.Options, SecurityPermission.Execute
                ).SetParent(SecurityPermission.Options, true)
                .SetParent(SecurityPermission.Execute, true);

        #endregion

        /// <summary>
        /// An explicitly assigned Formatting always wins. For example, a property with no
        /// Formatting asks its subclass via GetFormatInternal, while one with Formatting set
        /// ignores the manager entirely.
        /// </summary>
        public IValueFormatting GetFormat(IValueFormattingManager manager)
        {
            var static_format = Formatting;
            return static_format ?? GetFormatInternal(manager);
        }

        protected abstract IValueFormatting GetFormatInternal(IValueFormattingManager manager);

        [JsonIgnore]
        public virtual IDomainFieldGroup DomainGroup
        {
            get => _domainGroup;
            set => _domainGroup = value;
        }

        /// <summary>
        /// For interface callers, a null DomainType is reported as the enum's default value rather
        /// than null.
        /// </summary>
        DomainFieldType IDomainEntityField.DomainType => DomainType ?? default;

        [JsonIgnore]
        public virtual DomainFieldType? DomainType
        {
            get => _domainType;
            set => _domainType = value;
        }

        /// <summary>
        /// For interface callers, an unset flag reads as false.
        /// </summary>
        bool IDomainEntityField.DomainHiddenOnScreen => DomainHiddenOnScreen ?? default;
        [JsonIgnore]
        public virtual bool? DomainHiddenOnScreen
        {
            get => _domainHiddenOnScreen;
            set => _domainHiddenOnScreen = value;
        }

        IValueFormatting ISupportValueFormatting.Formatting
        {
            get => Formatting;
            // The cast requires the incoming value to be a ValueFormatting or null; any other
            // IValueFormatting implementation throws InvalidCastException.
            set => Formatting = (ValueFormatting)value;
        }

    }
}
