/*
 * Represents a query entity built on a primary data object. It holds query properties, a runtime
 * filter string and optional raw filter code. When its own domain group, domain type, key, image
 * pack or inherited permissions are unset, it takes them from the primary entity. For JSON,
 * BeforeJsonSerialization turns the runtime filter into a FilterSet, AfterJsonDeserialization
 * turns the FilterSet back into a runtime filter string, and CleanUp drops the temporary
 * FilterSet. Left-side link lookups that come back unresolved fall back to this query's own
 * properties, matched by unique index or by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

using SolveLix.Common;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Contexts;
using SolveLix.CodeCruiser.Data.Contracts.DataFilter;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.DataQueries;
using SolveLix.CodeCruiser.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.Data.Contracts.Link;
using SolveLix.CodeCruiser.Data.Contracts.Objects;
using SolveLix.CodeCruiser.Data.Contracts.Resources;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Data.Contracts.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Serialization.Converters;
using SolveLix.CodeCruiser.Data.Contracts.Serialization.Converters.Expressions;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.CodeCruiser.Data.DataFilter;
using SolveLix.Data.Contracts.Serialization;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;

#nullable enable

namespace SolveLix.CodeCruiser.Data.DataQueries
{
    [Serializable]
    public sealed class DataQuery : Entity<DataQueryProperty, DataQueryProperty>, IDataQuery, IDataSource, IDomainObject, ICustomJsonSerializable<Module>
    {
        /// <summary>
        /// Field initializers also run in the private copy constructor, so a clone gets three fresh
        /// action GUIDs rather than the origin's; SetCUDActionGuids regenerates all three later.
        /// </summary>
        private Guid _guidCreateAction = Guid.NewGuid();
        private Guid _guidUpdateAction = Guid.NewGuid();
        private Guid _guidDeleteAction = Guid.NewGuid();

        private IDataObject? _primaryEntity;
        private string? _filter;
        private string? _customFilter;
        private bool _hasCustomLogicOnCreate = false;
        private bool _hasCustomLogicOnUpdate = false;

        public DataQuery() : base()
        {
        }

        /// <summary>
        /// Only the primary entity reference and the two filter strings are assigned here, so the
        /// clone shares the same primary entity object as the origin.
        /// </summary>
        private DataQuery(DataQuery origin) : base(origin)
        {
            this._primaryEntity = origin._primaryEntity;
            this._filter = origin._filter;
            this._customFilter = origin._customFilter;
        }

        [JsonPropertyName("$source")]
        [DataObjectContractLinkJsonConverter]
        public IDataObject PrimaryEntity 
        {
            get => _primaryEntity;
            set
            {
                // Assigning the same reference returns early, so property paths are not converted
                // again.
                if (ReferenceEquals(_primaryEntity, value))
                    return;

                _primaryEntity = value;
                // Runs after the assignment because VerifyPropertiesPaths reads PrimaryEntity to
                // convert each path property's path.
                VerifyPropertiesPaths();
            }
        }

        /// <summary>
        /// Set only by BeforeJsonSerialization and read by AfterJsonDeserialization as the JSON
        /// form of Filter; [field: NonSerialized] keeps its backing field out of binary
        /// serialization.
        /// </summary>
        [JsonPropertyName("filter")]
        [RawFilterSetJsonConverter]
        [JsonInclude]
        [field: NonSerialized]
        internal FilterSet? FilterForSerialization { get; set; }

        [JsonPropertyName("filterRawCode")]
        public string? CustomFilter
        {
            // Whitespace-only text is stored and read as null in both directions, so a value of "
            // " makes HasCustomFilter false.
            get => string.IsNullOrWhiteSpace(_customFilter) ? null : _customFilter;
            set => _customFilter = string.IsNullOrWhiteSpace(value) ? null : value;
        }

        public override bool HasCustomLogicOnCreate
        {
            get => _hasCustomLogicOnCreate;
            set => _hasCustomLogicOnCreate = value;
        }

        public override bool HasCustomLogicOnUpdate
        {
            get => _hasCustomLogicOnUpdate;
            set => _hasCustomLogicOnUpdate = value;
        }

        /// <summary>
        /// Overridden only to attach JSON attributes, writing the base field list under "fields"
        /// with order 10.
        /// </summary>
        [JsonPropertyName("fields")]
        [JsonPropertyOrder(10)]
        [ListAsObjectJsonConverter(typeof(DataQueryProperty))]
        [JsonInclude]
        [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
        internal override List<DataQueryProperty> FieldsForSerialization
        {
            get => base.FieldsForSerialization;
            set => base.FieldsForSerialization = value;
        }

        /// <summary>
        /// Holds the runtime-format filter; it never goes to JSON directly and travels through
        /// FilterForSerialization instead.
        /// </summary>
        [JsonIgnore]
        public string? Filter
        {
            get => _filter;
            set => _filter = value;
        }

        [JsonIgnore]
        public override EntityIndex<DataQueryProperty>? Key
        {
            get
            {
                // With no key on the primary entity the query has no key at all.
                if (PrimaryEntity.Key is null)
                    return null;

                // Only path properties whose DataObjectProperty is a primary key field join the
                // key. For example, with primary key {Id} and path properties to Id and Name, the
                // key holds just the Id property.
                return new EntityIndex<DataQueryProperty>(
                    Properties.OfType<PathDataQueryProperty>().Where(p => PrimaryEntity.Key.Fields.Contains(p.DataObjectProperty))
                );
            }
        }

        [JsonIgnore]
        protected override SysObjectType SysObjectType => SysObjectType.Query;

        [JsonIgnore]
        public override Guid GuidCreateAction 
        { 
            get => _guidCreateAction; 
            set => _guidCreateAction = value; 
        }

        [JsonIgnore]
        public override Guid GuidUpdateAction
        { 
            get => _guidUpdateAction;
            set => _guidUpdateAction = value;
        }

        [JsonIgnore]
        public override Guid GuidDeleteAction 
        { 
            get => _guidDeleteAction; 
            set => _guidDeleteAction = value; 
        }

        [JsonIgnore]
        public bool HasValidation => Properties.OfType<PathDataQueryProperty>().Any(p => p.HasValidation);

        /// <summary>
        /// Uses IsNullOrEmpty, so a whitespace-only Filter counts here, although
        /// BeforeJsonSerialization skips it as blank.
        /// </summary>
        [JsonIgnore]
        public bool HasFilter => !string.IsNullOrEmpty(Filter);

        [JsonIgnore]
        public bool HasCustomFilter => !string.IsNullOrEmpty(CustomFilter);

        [JsonIgnore]
        public override IDomainEntityGroup? DomainGroup
        {
            // The query's own group wins; otherwise the primary entity's group is used.
            get => base.DomainGroup ?? PrimaryEntity.DomainGroup;
            set
            {
                // A value equal to the primary's group is stored as null, so the getter keeps
                // following the primary entity even if that entity's group later changes.
                if (ReferenceEquals(PrimaryEntity.DomainGroup, value))
                    value = null;
                base.DomainGroup = value;
            }
        }

        [JsonIgnore]
        public override DomainEntityType DomainType 
        { 
            // Same pattern as DomainGroup, with Unknown as the "not set" marker: a stored Unknown
            // defers to the primary entity.
            get => base.DomainType == DomainEntityType.Unknown ? PrimaryEntity.DomainType : base.DomainType;
            set
            {
                if (PrimaryEntity.DomainType == value)
                    value = DomainEntityType.Unknown;
                base.DomainType = value;
            } 
        }

        IReadOnlyList<IEntityField> IDomainObject.GetProperties() => Properties;

        /// <summary>
        /// For example, CodeName "Orders" gives "OrdersCollectionManager".
        /// </summary>
        public string GetCollectionManagerName() => CodeName + "CollectionManager";

        public override IPermissionHolder? ResolveInheritedHolder(SecurityPermission type)
            => PrimaryEntity.Security.GetPermissionHolders().FirstOrDefault(h => h.Type == type);

        public DataQuery Clone() => new DataQuery(this);

        /// <summary>
        /// Explicit implementations expose the same key and plain fields through the generic
        /// interface contracts.
        /// </summary>
        IEntityKey<IDataQueryProperty> IEntity<IDataQueryProperty>.Key => Key;
        IEnumerable<IDataQueryProperty> IEntity<IDataQueryProperty>.GetFields() => GetPlainFields();

        IEntity IDataSource.Entity => this;
        /// <summary>
        /// IDataSource sees the query itself as its entity and the primary data object as its
        /// primary entity.
        /// </summary>
        IEntity IDataSource.PrimaryEntity => PrimaryEntity;

        protected override IEntityDataType CreateEntityDataType() => new DataQueryDataType(this);

        protected override IEntityKeyDataType CreateEntityKeyDataType() => new DataQueryKeyDataType(this);

        public override IEnumerable<DataQueryProperty> GetPlainFields() => Properties;

        public override ResImagePackLink ResolveImagePackLink()
        {
            var imageLink = base.ResolveImagePackLink();

            // A non-default own image link is used; otherwise the primary entity supplies one.
            if (!imageLink.IsDefault)
                return imageLink;

            return PrimaryEntity.ResolveImagePackLink();
        }

        public IEnumerable<PathDataQueryProperty> GetPathProperties() => Properties.OfType<PathDataQueryProperty>();

        private void VerifyPropertiesPaths()
        {
            foreach (var p in Properties.OfType<PathDataQueryProperty>())
            {
                // Rewrites each path so it starts from the current primary entity; called whenever
                // PrimaryEntity changes.
                p.Path = p.Path.ConvertToEntity(PrimaryEntity);
            }
        }

        internal void SetCUDActionGuids()
        {
            _guidCreateAction = Guid.NewGuid();
            _guidUpdateAction = Guid.NewGuid();
            _guidDeleteAction = Guid.NewGuid();
        }

        public IReadOnlyList<ExpressionLink> GetFilterLeftMembers(IDataTypeManager typesManager, Module module)
        {
            // Left side of a filter: member links of this query's properties, leaving out those
            // whose data type is an external source entity, plus the module's global permissions
            // link; Union drops duplicates.
            return this.GetPropertyMemberLinks()
                .Where(p => !typesManager.IsDataTypeExternalSourceEntity(p))
                .Cast<ExpressionLink>()
                .Union(module.GlobalPermissions.GetPermissionsLink().Yield(true))
                .ToList();
        }

        public IReadOnlyList<TypedExpressionLink> GetFilterRightLinks(Module module)
        {
            // The right side of a filter offers only links to the module's global contexts.
            return Links.GetContextLinks(module.GetGlobalContexts()).ToList();
        }

        /// <summary>
        /// BeforeJsonSerialization passes (Runtime, Json) and AfterJsonDeserialization passes
        /// (Json, Runtime), so one builder serves both directions of filter conversion.
        /// </summary>
        private FilterJsonSerializationContext GetFilterSetSerializationContext(Module context, LinkContext search, LinkContext filter)
        {
            // Left links are tried against property members, then global contexts, then
            // permissions, and the whole chain is wrapped with the local index/name fallback.
            var resolveLeft = WithUniqueIndexAndNameFallback(
                Links
                    .PropertyMemberLinks(this, search: search, filter: filter)
                    .GlobalContextsJsonOrRuntime(context.GetGlobalContexts(), filter: filter)
                    .PermissionsJsonOrRuntime(context.GlobalPermissions, filter: filter),
                filter
            );

            var resolveRight = Links
                .Default()
                .GlobalContextsJsonOrRuntime(context.GetGlobalContexts(), filter: filter);

            return new FilterJsonSerializationContext(
                context.GetTypesManager(),
                resolveLeft,
                resolveRight,
                EnumMemberGuidSerialization.CreateTryResolveEnumMemberConstant(context)
            );
        }

        /// <summary>
        /// Wraps a resolver so that on a "link not found" result it falls back to:
        ///   1) runtime-format $fields[N] lookup by UniqueIndex in this DataQuery's own Properties
        ///   2) unprefixed name/codename lookup in this DataQuery's own Properties
        /// </summary>
        private Func<string, ExpressionLink> WithUniqueIndexAndNameFallback(
            Func<string, ExpressionLink> primary, LinkContext resultContext)
        {
            return link =>
            {
                var result = primary(link);

                // Only take the fallback when the resolver returned "link not found"
                if (result is not AsIsExpressionLink)
                    return result;

                // 1) Runtime-format $fields[N] by UniqueIndex
                if (TryParseRuntimeFieldIndex(link, out var index))
                {
                    // For example, "$fields[3]" selects the property whose UniqueIndex is 3; if
                    // none matches, the name lookup below still runs on the original text.
                    var byIndex = Properties.FirstOrDefault(p => p.UniqueIndex == index);
                    if (byIndex is not null)
                        return Links.GetLink(byIndex, context: resultContext);
                }

                // 2) Unprefixed name/codename
                var plainName = link;
                // A JSON context-property link is reduced to its resolved name part; any other
                // text is compared as is.
                if (Links.Json.Is(link, LinkType.ContextProperty, out _))
                    plainName = Links.Json.ResolveLink(link).Item1 ?? link;

                // Name and CodeName are compared case-insensitively; the first match in property
                // order wins.
                var byName = Properties.FirstOrDefault(p =>
                    string.Equals(p.Name, plainName, StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(p.CodeName, plainName, StringComparison.OrdinalIgnoreCase));

                if (byName is not null)
                    return Links.GetLink(byName, context: resultContext);

                // With no local match, the original as-is result is returned so the caller still
                // sees the link as not found.
                return result;
            };
        }

        private static bool TryParseRuntimeFieldIndex(string link, out int index)
        {
            index = 0;

            if (string.IsNullOrWhiteSpace(link))
                return false;

            const string prefix = "$fields[";

            // The prefix check ignores case, so "$FIELDS[12]" is accepted too.
            if (!link.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) || !link.EndsWith("]", StringComparison.Ordinal))
                return false;

            // For "$fields[12]" (length 11, prefix 8), Substring(8, 2) yields "12". "$fields[]"
            // yields an empty string, which fails to parse.
            var numericPart = link.Substring(prefix.Length, link.Length - prefix.Length - 1);

            // int.TryParse with default styles also accepts a leading sign or surrounding
            // whitespace, so "$fields[-1]" parses to -1.
            return int.TryParse(numericPart, out index);
        }

        void ICustomJsonSerializable<Module>.BeforeJsonSerialization(Module context)
        {
            // Each property that handles its own JSON preparation gets it first, with this query
            // as context.
            foreach (var p in Properties.OfType<ICustomJsonSerializable<DataQuery>>())
            {
                p.BeforeJsonSerialization(this);
            }

            // With a blank filter, FilterForSerialization is not assigned here and keeps whatever
            // value it already had.
            if (!string.IsNullOrWhiteSpace(Filter))
            {
                var setContext = GetFilterSetSerializationContext(context, Links.Runtime, Links.Json);
                FilterForSerialization = setContext.Before(Filter);
            }
        }

        void ICustomJsonSerializable<Module>.AfterJsonDeserialization(Module context, System.Text.Json.JsonSerializerOptions options)
        {
            // Properties are restored before the filter is rebuilt from FilterForSerialization.
            foreach (var p in Properties.OfType<ICustomJsonSerializable<DataQuery>>())
            {
                p.AfterJsonDeserialization(this, options);
            }

            // Without a deserialized FilterSet, Filter keeps its current value.
            if (!(FilterForSerialization is null))
            {
                var setContext = GetFilterSetSerializationContext(context, Links.Json, Links.Runtime);
                Filter = setContext.After(FilterForSerialization, options);
            }
        }

        void ICustomJsonSerializable<Module>.CleanUp()
        {
            // Clears the temporary FilterSet first, then lets each self-serializing property clean
            // up its own state.
            FilterForSerialization = null;
            foreach (var p in Properties.OfType<ICustomJsonSerializable<DataQuery>>())
            {
                p.CleanUp();
            }
        }
    }
}
