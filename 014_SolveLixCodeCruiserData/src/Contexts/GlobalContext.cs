using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text.Json.Serialization;
using SolveLix.Common;
using SolveLix.Common.Collections;
using SolveLix.Data;
using SolveLix.Data.Contracts.Serialization;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Contracts.Connections;
using SolveLix.CodeCruiser.Data.Contracts.Contexts;

namespace SolveLix.CodeCruiser.Data.Contexts
{
    /// <summary>
    /// Represents a global context within the CodeCruiser data model.
    /// A global context encapsulates shared state and properties that can be
    /// accessed across multiple components of the system, providing a centralized
    /// mechanism for managing and propagating contextual information.
    /// </summary>
    [Serializable]
    public abstract class GlobalContext : BaseTreeItemModel, IGlobalContext
    {
        private string? _description;
        private CommonUsageAreas _commonUsage;

        private readonly List<GlobalContextProperty> _properties;
        /// <summary>
        /// Lazily built wrapper over _properties. It is excluded from binary serialization and
        /// rebuilt on first access to Properties.
        /// </summary>
        [NonSerialized] private AdvList<GlobalContextProperty>? _propertiesList;

        /// <summary>
        /// Creates a deep copy of this <see cref="GlobalContext"/> instance.
        /// The cloned object is independent of the original instance.
        /// </summary>
        /// <returns>A deep copy of the current <see cref="GlobalContext"/> instance.</returns>
        public abstract IGlobalContext Clone();

        /// <summary>
        /// Initializes a new instance of the <see cref="GlobalContext"/> class.
        /// This constructor creates an empty global context without properties.
        /// It is typically used when constructing a new global context from scratch.
        /// </summary>
        protected GlobalContext()
        {
            _properties = new List<GlobalContextProperty>();
        }

        /// <summary>
        /// Represents a deep copy constructor for the <see cref="GlobalContext"/> class.
        /// Initializes a new instance of the <see cref="GlobalContext"/> with the same
        /// properties and description as the provided <paramref name="origin"/> instance.
        /// A deep copy is performed on the properties to ensure that modifications
        /// to the copied context do not affect the original instance.
        /// </summary>
        /// <param name="origin">The instance of <see cref="GlobalContext"/> to copy.</param>
        protected GlobalContext(GlobalContext origin) : base(origin)
        {
            // Each property is cloned so edits to the copy's fields never reach the origin's list.
            _properties = [..origin._properties.Select(p => (GlobalContextProperty)p.Clone())];
            _description = origin._description;
            _commonUsage = origin._commonUsage;
        }

        [JsonPropertyOrder(-1)]
        [JsonPropertyName("desc")]
        [JsonInclude]
        internal string? DescriptionForSerialization
        {
            // A null, empty or whitespace-only description is written as null, so blank text is
            // never persisted as a value.
            get => !string.IsNullOrWhiteSpace(_description) ? _description : null;
            // Stored as read. The Description getter turns null back into an empty string.
            set => _description = value;
        }

        [JsonPropertyOrder(-1)]
        [JsonPropertyName("globalUsing")]
        public CommonUsageAreas CommonUsage
        {
            get => _commonUsage;
            set => _commonUsage = value;
        }

        [JsonPropertyOrder(10)]
        [JsonPropertyName("fields")]
        [ListAsObjectJsonConverter(typeof(GlobalContextProperty))]
        [JsonInclude]
        internal List<GlobalContextProperty>? PropertiesForSerialization
        {
            // An empty field list is written as null rather than as an empty collection.
            get => _properties.NullIfEmpty();
            // The deserializer's list is appended through the Properties wrapper onto the existing
            // backing list rather than replacing it.
            set => Properties.AddRange(value!);
        }

        /// <summary>
        /// A "Context" suffix is added only when missing, with a case-insensitive check, then
        /// PascalCased. For example, "order" becomes "OrderContext", and "UserContext" stays
        /// "UserContext".
        /// </summary>
        [JsonIgnore] public string CodeName => (Name != null && !Name.EndsWith("Context", StringComparison.InvariantCultureIgnoreCase) ? Name + "Context" : Name).ToPascalCase();
        [JsonIgnore] public string Description { get => _description ?? string.Empty; set => _description = value; }
        /// <summary>
        /// Derived from CodeName. For example, "OrderContext" becomes "IOrderContext".
        /// </summary>
        [JsonIgnore] public string InterfaceCodeName => $"I{CodeName}";
        /// <summary>
        /// For example, "OrderContext" becomes "orderContext".
        /// </summary>
        [JsonIgnore] public string VariableCodeName => CodeName.ToCamelCase();
        /// <summary>
        /// For example, "OrderContext" becomes "OrderContextData".
        /// </summary>
        [JsonIgnore] public string DtoCodeName => $"{CodeName}Data";

        /// <summary>
        /// The wrapper is created over the same backing list, so changes made through it are what
        /// get serialized.
        /// </summary>
        [JsonIgnore] public AdvList<GlobalContextProperty> Properties => _propertiesList ??= new AdvList<GlobalContextProperty>(_properties);
        IReadOnlyCollection<IGlobalContextProperty> IGlobalContext.Properties => Properties;
    }

    /// <summary>
    /// Provides extension methods for operations on <see cref="IGlobalContext"/> instances.
    /// This static class contains functionality to extend the behavior and capabilities
    /// of existing <see cref="IGlobalContext"/> objects without modifying their core structures.
    /// </summary>
    public static class GlobalContextExtensions
    {
        /// <summary>
        /// Provides an extension method for obtaining a sequence of data type handles
        /// from the properties of a global context.
        /// It extracts the <see cref="DataTypeHandle"/> from each property in
        /// the context's <see cref="IGlobalContext.Properties"/> collection and
        /// returns an enumerable sequence of these handles.
        /// </summary>
        /// <param name="globalContext">The global context instance whose property data types will be retrieved.</param>
        /// <returns>An enumerable sequence of <see cref="DataTypeHandle"/> instances representing
        /// the data types of the global context properties.</returns>
        public static IEnumerable<DataTypeHandle> GetUsedDataTypes(
            this IGlobalContext globalContext) => globalContext.Properties.Select(p => p.DataType);
    }


    /// <summary>
    /// Represents a property within a global context. A property is a key-value pair associated
    /// with a specific data type to define its structure or characteristics within the context.
    /// </summary>
    [Serializable]
    public sealed class GlobalContextProperty : TypedBase, IGlobalContextProperty
    {
        /// <summary>
        /// Every new instance gets a fresh identifier. The value is not written to JSON.
        /// </summary>
        private Guid _guid = Guid.NewGuid();

        /// <summary>
        /// Initializes a new instance of the <see cref="GlobalContextProperty"/> class.
        /// This constructor provides a default instance of the <see cref="GlobalContextProperty"/> class.
        /// </summary>
        public GlobalContextProperty()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GlobalContextProperty"/> class.
        /// This constructor allows the creation of a global context property with a specific name and data type.
        /// </summary>
        /// <param name="name">The name of the property.</param>
        /// <param name="dataType">The data type associated with this property.</param>
        public GlobalContextProperty(string name, DataTypeHandle dataType)
        {
            Name = name;
            DataType = dataType;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GlobalContextProperty"/> class
        /// as a clone of the specified instance.
        /// </summary>
        /// <param name="origin">The original instance of <see cref="GlobalContextProperty"/> to clone.</param>
        private GlobalContextProperty(GlobalContextProperty origin) : base(origin)
        {
        }

        /// <summary>
        /// Gets or sets the unique identifier of the global context property.
        /// The GUID (Globally Unique Identifier) is used to uniquely identify a specific instance
        /// of a <see cref="GlobalContextProperty"/> within the application's data model.
        /// </summary>
        [JsonIgnore]
        public Guid Guid
        {
            get => _guid;
            set => _guid = value;
        }

        /// <summary>
        /// Retrieves the link type associated with the global context property.
        /// This property specifies the link or relationship type that defines how the property
        /// interacts with other components or elements in the application's context.
        /// </summary>
        [JsonIgnore]
        public override Contracts.Link.LinkType Type => Contracts.Link.LinkType.ContextProperty;

        /// <summary>
        /// Produces a unique identifier for the context property based on the specified indexing type.
        /// The unique index can be derived from either the property's GUID or its name,
        /// depending on the provided <see cref="UniqueIndexType"/> value.
        /// </summary>
        /// <param name="type">The type of unique index to generate. Ensures proper identification
        /// of the property using one of the predefined criteria.</param>
        /// <returns>A string representing the unique index for the property.</returns>
        public string GetUniqueIndex(UniqueIndexType type)
        {
            // Format "N" gives 32 hex digits with no hyphens. Any enum value other than Guid or
            // Name throws.
            return type switch
            {
                UniqueIndexType.UniqueIndx => Guid.ToString("N"),
                UniqueIndexType.UniqueName => Name,
                _ => throw new ArgumentOutOfRangeException(nameof(type), type, message: null)
            };
        }

        /// <summary>
        /// Creates a clone of the current instance of <see cref="GlobalContextProperty"/>.
        /// </summary>
        /// <returns>A new instance of <see cref="IGlobalContextProperty"/> that is a copy of the current instance.</returns>
        public IGlobalContextProperty Clone() => new GlobalContextProperty(this);
    }

    /// <summary>
    /// Represents a server-specific global context within the CodeCruiser data model.
    /// This context adds a privacy option and a route name, and is used in scenarios
    /// that require shared access or state across server-based components within the application.
    /// </summary>
    [Serializable]
    public sealed class ServerGlobalContext : GlobalContext, IServerGlobalContext
    {
        private bool _isPrivate;

        /// <summary>
        /// Initializes a new instance of the <see cref="ServerGlobalContext"/> class.
        /// This constructor creates a server-specific global context without inheriting any
        /// existing properties or configurations from another context.
        /// It is typically used when constructing a new server-specific context from scratch.
        /// </summary>
        public ServerGlobalContext()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ServerGlobalContext"/> class,
        /// representing a deep copy of the provided <see cref="ServerGlobalContext"/> instance.
        /// This constructor ensures all properties, including privacy settings, are copied to
        /// the new instance while maintaining isolation from the original object.
        /// </summary>
        /// <param name="origin">The <see cref="ServerGlobalContext"/> instance to copy.</param>
        private ServerGlobalContext(ServerGlobalContext origin) : base(origin)
        {
            // The privacy flag is copied after the base copy has cloned the description and
            // fields.
            _isPrivate = origin._isPrivate;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the global context is private.
        /// </summary>
        [JsonPropertyName("private")]
        public bool IsPrivate
        {
            get => _isPrivate;
            set => _isPrivate = value;
        }

        /// <summary>
        /// Gets the route name for the server context, based on its code name.
        /// The route name is the code name in lowercase.
        /// </summary>
        [JsonIgnore]
        public string RouteName => CodeName.ToLowerInvariant();

        /// <summary>
        /// Creates a deep copy of the current <see cref="ServerGlobalContext"/> instance.
        /// The cloned object is a distinct instance with the same state and properties
        /// as the original but is independent of it concerning modifications and references.
        /// </summary>
        /// <returns>A new <see cref="IGlobalContext"/> instance that is a deep copy of the current instance.</returns>
        public override IGlobalContext Clone() => new ServerGlobalContext(this);
    }
}
