/*
 * A query column whose value comes from a property reached through a navigation path. Most of its
 * metadata is read through that path's target property: data type, validation rules, format,
 * display name and permission holders. Domain settings are stored on the base only when they
 * differ from the property's own values. For JSON, BeforeJsonSerialization flattens the path to a
 * string, AfterJsonDeserialization parses it back against the query's primary entity, and CleanUp
 * clears the string. Equality and hashing depend on the path alone.
 */
using System;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Data.Contracts.Formatting;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Data.Contracts.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Validation;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.Common;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.DataQueries
{
    [Serializable]
    public sealed class PathDataQueryProperty : DataQueryProperty, IExpressionField, ICustomJsonSerializable<DataQuery>
    {

        private DataObjectPropertyPath _path;
        /// <summary>
        /// Only RebuildPath reads this field, and it clears the field afterwards.
        /// </summary>
        [Obsolete]
        private IPlainDataObjectProperty _dataObjectProperty;

        /// <summary>
        /// Chains with a null path, so Name also starts null. AfterJsonDeserialization fills Path
        /// later from PathForSerialization.
        /// </summary>
        [JsonConstructor]
        internal PathDataQueryProperty()
            : this((DataObjectPropertyPath)null)
        {
        }

        public PathDataQueryProperty(DataObjectPropertyPath path)
        {
            Path = path;
            // The default name is the path joined with "_". It is null when there is no path.
            SetDefaultName();
        }


        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="origin"></param>
        private PathDataQueryProperty(PathDataQueryProperty origin) : base(origin)
        {
            // Gives the copy a clone of the origin's path rather than the same instance.
            // SetDefaultName is not called here.
            Path = origin.Path?.Clone();
        }

        // for json
        [JsonInclude]
        [JsonPropertyOrder(-1)]
        [JsonPropertyName("$path")]
        [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
        [field: NonSerialized]
        internal string PathForSerialization { get; set; }

        [JsonIgnore]
        public DataObjectPropertyPath Path
        {
            get => _path;
            set => _path = value;
        }

        [JsonIgnore]
        public IPlainDataObjectProperty DataObjectProperty => Path?.Property;

        [JsonIgnore]
        public string FullPath => Path?.GetPath();

        /// <summary>
        /// Guid.Empty stands for "no type" when there is no path or target property.
        /// </summary>
        [JsonIgnore]
        public override Guid DataTypeKey => DataObjectProperty?.DataTypeKey ?? Guid.Empty;

        [JsonIgnore]
        public override string CodeName
        {
            get
            {
                // Null and empty names skip normalization and are returned as they are.
                if (!string.IsNullOrEmpty(Name))
                {
                    return NameNormalization.Direct(Name);
                }
                return Name;
            }
        }

        [JsonIgnore]
        public override bool IsSelectMany => Path?.IsSelectMany == true;

        [JsonIgnore] public bool HasLeftJoinPath => Path?.HasLeftJoin == true;

        [JsonIgnore]
        public override bool HasValidation =>
            RequiredValidationRule?.IsEnabled == true ||
            RegexValidationRule?.IsEnabled == true ||
            UniqueValidationRule?.IsEnabled == true;

        [JsonIgnore]
        public override PropertyValidationRule RequiredValidationRule => Path?.Property.RequiredValidationRule;

        [JsonIgnore]
        public override PropertyValidationRule UniqueValidationRule => Path?.Property.UniqueValidationRule;

        [JsonIgnore]
        public override PropertyRegexValidationRule RegexValidationRule => Path?.Property?.RegexValidationRule;

        [JsonIgnore]
        public override IDomainFieldGroup DomainGroup
        {
            // The getter falls back to the property's value. The setter stores null when the value
            // matches the property's value, so the column keeps following the property. For
            // example, if the property's group is G and G is assigned, base stays null and the
            // getter still returns G.
            get => base.DomainGroup ?? Path?.Property.DomainGroup;
            set
            {
                if (Path?.Property.DomainGroup == value)
                    value = null;

                base.DomainGroup = value;
            }
        }

        [JsonIgnore]
        public override DomainFieldType? DomainType
        {
            get => base.DomainType ?? Path?.Property.DomainType;
            set
            {
                // Same scheme as DomainGroup. A null path compares null with value, so assigning
                // null stores null.
                if (Path?.Property.DomainType == value)
                    value = null;

                base.DomainType = value;
            }
        }

        [JsonIgnore]
        public override bool? DomainHiddenOnScreen
        {
            get => base.DomainHiddenOnScreen ?? Path?.Property.DomainHiddenOnScreen;
            set
            {
                // Same scheme: with the property's value true, assigning true stores null and the
                // getter still yields true.
                if (Path?.Property.DomainHiddenOnScreen == value)
                    value = null;

                base.DomainHiddenOnScreen = value;
            }
        }

        public override DataTypeHandle GetDataType(IDataTypeManager manager)
        {
            if (DataObjectProperty == null)
                return DataTypeHandle.Empty;

            var propertyDataType = DataObjectProperty.GetDataType(manager);

            // A left join can produce no row, so the handle is forced nullable on such paths. For
            // example, a non-nullable integer reached through a left join becomes a nullable
            // integer handle.
            return manager.GetHandle(propertyDataType.Guid, propertyDataType.IsCollection, propertyDataType.IsNullable || HasLeftJoinPath);
        }

        protected override IValueFormatting GetFormatInternal(IValueFormattingManager manager)
        {
            var property = Path?.Property;

            // Returns null when there is no path or property.
            return property?.GetFormat(manager);
        }

        /// <summary>
        /// A query can sort by a single-valued path to a plain value: not a collection, a file or an
        /// object.
        /// </summary>
        public bool AllowSorting(IDataTypeManager manager)
        {
            // Select-many paths are rejected before any data type is resolved.
            if (IsSelectMany)
                return false;
            var dataType = GetDataType(manager);
            return !dataType.IsEmpty && !dataType.IsCollection && !dataType.IsFileData() && !dataType.IsFileLink() && !dataType.IsObject();
        }

        public void SetDefaultName()
        {
            Name = Path?.GetPath("_");
        }

        public override string GetDefaultDisplayName()
        {
            return DataObjectProperty?.DisplayName;
        }

        public override IPermissionHolder ResolveInheritedHolder(SecurityPermission type)
        {
            // Returns null if the property does not implement ISecured or has no holder of the
            // requested type. Otherwise it returns the first match.
            return (DataObjectProperty as ISecured)?.Security.GetPermissionHolders()?.FirstOrDefault(h => h.Type == type);
        }

        public override EntityField Clone()
        {
            return new PathDataQueryProperty(this);
        }

        private bool Equals(PathDataQueryProperty other)
        {
            // Only the path is compared. Two columns with the same path but different names or
            // domain overrides are equal.
            return Equals(Path, other.Path);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact runtime type, so a derived type never equals this one.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((PathDataQueryProperty)obj);
        }

        public override int GetHashCode()
        {
            // Consistent with Equals: the hash comes from Path alone, with 0 for a null path.
            return Path != null ? Path.GetHashCode() : 0;
        }


        void ICustomJsonSerializable<DataQuery>.BeforeJsonSerialization(DataQuery context)
        {
            // PathForSerialization exists only for this round trip. It is written first in the
            // JSON as "$path", and it is excluded from binary serialization.
            PathForSerialization = Path?.GetPath();
        }

        void ICustomJsonSerializable<DataQuery>.AfterJsonDeserialization(DataQuery context, JsonSerializerOptions options)
        {
            // The path string is parsed relative to context.PrimaryEntity. A failed parse is
            // swallowed, leaving Path unchanged, which is null for an instance built through the
            // JSON constructor.
            if (PathForSerialization != null)
            {
                try
                {
                    Path = DataObjectPropertyPath.Parse(PathForSerialization, context.PrimaryEntity);
                }
                catch
                {
                    // nothing much we can do
                }
            }
        }

        void ICustomJsonSerializable<DataQuery>.CleanUp()
        {
            // Drops the temporary string once the round trip is done, so it cannot go stale
            // against later changes to Path.
            PathForSerialization = null;
        }


        internal static void RebuildPath(PathDataQueryProperty property)
        {
            // When the field holds a property, a new path is built from it plus the current
            // navigation steps, or no steps if Path is null. Clearing the field afterwards makes a
            // repeated call change nothing.
            if (property._dataObjectProperty != null)
            {
                property.Path = new DataObjectPropertyPath(property._dataObjectProperty,
                    property.Path == null ? Array.Empty<INavigationDataObjectProperty>() : property.Path.NavigationPath);
            }

            property._dataObjectProperty = null;
        }
    }
}
