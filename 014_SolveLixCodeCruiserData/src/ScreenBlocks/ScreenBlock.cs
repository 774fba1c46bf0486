/*
 * Base classes for screen blocks. The non-generic class holds the data source link, its filter,
 * the inline flag and the CRUD security object, and writes its block type first so a reader can
 * choose the subclass. The generic class adds a lazily built list of field properties and, in its
 * JSON hooks, hands one property context built on the block to every property. The explicit
 * ICustomJsonSerializable methods only forward to protected virtual hooks, so subclasses extend
 * the serialization steps by overriding those.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.ScreenBlocks;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Data.Contracts.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Serialization.Converters;
using SolveLix.CodeCruiser.Data.Security;
using SolveLix.Common;
using SolveLix.Common.Collections;

namespace SolveLix.CodeCruiser.Data.ScreenBlocks
{
    /// <summary>
    /// Block of a screen region that shows the records of one data source.
    /// </summary>
    [Serializable]
    public abstract class ScreenBlock : SecuredBaseTreeItemModel, IScreenBlock, ICustomJsonSerializable<IScreenBlockJsonSerializationContext>
    {
        private IDataSource _dataSource;
        private string _sourceFilter;
        private bool _inline;

        protected ScreenBlock()
        {
        }

        /// <summary>
        /// Copies the data source by reference, so a clone and its origin point at the same source.
        /// </summary>
        protected ScreenBlock(ScreenBlock origin) : base(origin)
        {
            _dataSource = origin._dataSource;
            _sourceFilter = origin._sourceFilter;
            _inline = origin._inline;
        }

        [JsonPropertyOrder(-2)]
        [JsonPropertyName("$source")]
        [DataSourceContractLinkJsonConverter]
        public IDataSource DataSource
        {
            get => _dataSource;
            set => _dataSource = value;
        }

        [JsonPropertyName("filter")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public string SourceFilter
        {
            get => _sourceFilter;
            set => _sourceFilter = value;
        }

        /// <summary>
        /// A filter of only whitespace counts as none.
        /// </summary>
        [JsonIgnore]
        public bool HasSourceFilter => !string.IsNullOrWhiteSpace(_sourceFilter);

        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool Inline
        {
            get => _inline;
            set => _inline = value;
        }

        [JsonIgnore]
        public virtual bool SupportWizard => false;

        [JsonIgnore]
        public ScreenBlockType Type => GetBlockType();

        /// <summary>
        /// Written first: the reader picks the block class by it.
        /// </summary>
        [JsonPropertyName("type")]
        [JsonPropertyOrder(-3)]
        [JsonInclude]
        internal ScreenBlockType TypeForSerialization
        {
            get => Type;
            // Reading the type back has no effect; Type always comes from GetBlockType of the
            // concrete class.
            set { }
        }

        /// <summary>
        /// Grids host the record actions; other blocks host none.
        /// </summary>
        [JsonIgnore]
        public virtual ActionType[] SupportedActionTypes => SupportWizard ? Enum.GetValues<ActionType>() : [];

        public abstract ScreenBlockType GetBlockType();

        public abstract IScreenBlock Clone();

        /// <summary>
        /// Collects the permission of each holder in the block's security object and skips holders
        /// that have none.
        /// </summary>
        public IEnumerable<Permission> GetPermissions() =>
            Security.GetPermissionHolders().Select(h => h.Permission).Where(p => p != null);

        /// <summary>
        /// Each block is secured by the four record permissions: create, read, update and delete.
        /// </summary>
        protected internal override SecurityObject CreateSecurityObject() =>
            new SecurityObject(SecurityPermission.Create, SecurityPermission.Read, SecurityPermission.Update, SecurityPermission.Delete);

        protected virtual void BeforeJsonSerialization(IScreenBlockJsonSerializationContext context)
        {
        }

        protected virtual void AfterJsonDeserialization(IScreenBlockJsonSerializationContext context, JsonSerializerOptions options)
        {
        }

        void ICustomJsonSerializable<IScreenBlockJsonSerializationContext>.BeforeJsonSerialization(IScreenBlockJsonSerializationContext context) =>
            BeforeJsonSerialization(context);

        void ICustomJsonSerializable<IScreenBlockJsonSerializationContext>.AfterJsonDeserialization(IScreenBlockJsonSerializationContext context, JsonSerializerOptions options) =>
            AfterJsonDeserialization(context, options);

        /// <summary>
        /// Blocks keep no temporary serialization state, so there is nothing to clear.
        /// </summary>
        void ICustomJsonSerializable<IScreenBlockJsonSerializationContext>.CleanUp()
        {
        }
    }

    /// <summary>
    /// Screen block with a list of field properties (columns, editors or series).
    /// </summary>
    [Serializable]
    public abstract class ScreenBlock<TProperty> : ScreenBlock, IScreenBlockWithFields
        where TProperty : ScreenBlockProperty
    {
        /// <summary>
        /// Stays null until Properties is first read; the serialization getter then sees an empty
        /// sequence instead.
        /// </summary>
        private List<TProperty> _properties;
        [NonSerialized]
        private AdvList<TProperty> _propertiesList;

        protected ScreenBlock()
        {
        }

        protected ScreenBlock(ScreenBlock<TProperty> origin) : base(origin)
        {
            // Each property is cloned and cast back to TProperty, so the copy's list can be edited
            // without touching the origin's.
            _properties = origin._properties?.Select(p => (TProperty)p.Clone()).ToList();
        }

        /// <summary>
        /// Builds the wrapper once over the backing list, creating that list if needed; both share
        /// the same storage.
        /// </summary>
        [JsonIgnore]
        public AdvList<TProperty> Properties => _propertiesList ??= GetPropertiesAdvList(_properties ??= []);

        IReadOnlyCollection<IScreenBlockProperty> IScreenBlockWithFields.Properties => Properties;

        /// <summary>
        /// Each subclass writes the list under its own JSON name.
        /// </summary>
        [JsonIgnore]
        protected internal virtual List<TProperty> PropertiesForSerialization
        {
            // Writing passes the sequence, as a list, through NullIfEmpty; reading appends the
            // values to Properties, keeping any properties already there.
            get => GetPropertiesForSerializationInternal().ToList().NullIfEmpty();
            set => Properties.AddRange(value);
        }

        /// <summary>
        /// The argument must be a TProperty; any other implementation throws InvalidCastException
        /// at the cast.
        /// </summary>
        public void Remove(IScreenBlockProperty property) => Properties.Remove((TProperty)property);

        /// <summary>
        /// Overridable, so a subclass can build the wrapper over the backing list differently.
        /// </summary>
        protected virtual AdvList<TProperty> GetPropertiesAdvList(List<TProperty> propertiesColl) => new AdvList<TProperty>(propertiesColl);

        protected virtual IEnumerable<TProperty> GetPropertiesForSerializationInternal() => _properties ?? Enumerable.Empty<TProperty>();

        protected override void BeforeJsonSerialization(IScreenBlockJsonSerializationContext context)
        {
            // One context serves all properties in this pass; the typed foreach casts each
            // property and throws InvalidCastException for one that does not implement the
            // interface.
            var propertyContext = new ScreenBlockPropertyJsonSerializationContext(this);
            foreach (ICustomJsonSerializable<ScreenBlockPropertyJsonSerializationContext> property in Properties)
                property.BeforeJsonSerialization(propertyContext);
        }

        protected override void AfterJsonDeserialization(IScreenBlockJsonSerializationContext context, JsonSerializerOptions options)
        {
            // Mirrors the write pass: each property gets a context over this block together with
            // the reader options.
            var propertyContext = new ScreenBlockPropertyJsonSerializationContext(this);
            foreach (ICustomJsonSerializable<ScreenBlockPropertyJsonSerializationContext> property in Properties)
                property.AfterJsonDeserialization(propertyContext, options);
        }
    }
}
