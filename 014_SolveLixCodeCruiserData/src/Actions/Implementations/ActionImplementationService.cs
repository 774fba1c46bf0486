/*
 * Holds a named collection of action implementations and copies, serializes and maps them to the
 * database as one unit. The copy constructor deep-copies the collection by cloning each
 * implementation. JSON reads and writes go through internal properties that use "desc" and
 * "actions" as names, while callers use Implementations and Description. JSON hooks and database
 * mappings are passed on to each implementation in turn. Each implementation's mappings are stored
 * under a prefix built from its name, so reading and writing them back depends on implementation
 * names staying stable.
 */
using SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Objects;
using SolveLix.CodeCruiser.Data.Contracts.Serialization;
using SolveLix.CodeCruiser.Data.Serialization;
using SolveLix.Common;
using SolveLix.Common.Collections;
using SolveLix.Data;
using SolveLix.Data.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace SolveLix.CodeCruiser.Data.Actions.Implementations
{
  /// <summary>
  /// Base for the client and server services; T is the concrete implementation type that each
  /// subclass stores.
  /// </summary>
  [Serializable]
  public abstract class ActionImplementationService<T> : BaseTreeItemModel, IActionImplementationService<T>, ICustomJsonSerializable<Module>, IDbMappedObject, IAdditionalDbMapping where T : class, IActionImplementation
  {
    private string _description;
    /// <summary>
    /// Backing store for every implementation; it is created in both constructors and never
    /// replaced.
    /// </summary>
    private readonly List<T> _implementations;
    /// <summary>
    /// Lazily built AdvList over the backing list; it is marked NonSerialized, so after binary
    /// deserialization it is rebuilt on first access.
    /// </summary>
    [NonSerialized] private AdvList<T> _implementationsList;

    public abstract IActionImplementationService Clone();

    protected ActionImplementationService()
    {
      _implementations = new List<T>();
    }

    protected ActionImplementationService(ActionImplementationService<T> origin)
      : base(origin)
    {
      _description = origin._description;
      // Each implementation is cloned, so edits to the copy do not touch the original's items.
      _implementations = origin._implementations.Select(p => (T)p.Clone()).ToList();
    }

    [JsonPropertyName("desc"), JsonPropertyOrder(-1), JsonInclude]
    internal string DescriptionForSerialization
    {
      // A blank or whitespace-only description is written as null rather than as text.
      get { return !string.IsNullOrWhiteSpace(Description) ? Description : null; }
      set { Description = value; }
    }


    [JsonPropertyName("actions"), JsonPropertyOrder(10), JsonInclude]
    internal virtual List<T> ImplementationsForSerialization
    {
      get { return _implementations.NullIfEmpty(); }
      // Deserialized items are appended through Implementations to the existing list rather than
      // replacing it.
      set { Implementations.AddRange(value); }
    }

    [JsonIgnore]
    public AdvList<T> Implementations
    {
      get { return _implementationsList ?? (_implementationsList = new AdvList<T>(_implementations)); }
    }

    [JsonIgnore]
    public string Description
    {
      // Never returns null, so callers can use string methods without a null check.
      get { return _description ?? string.Empty; }
      set { _description = value; }
    }

    [JsonIgnore]
    public string CodeName
    {
      get
      {
        var name = Name;

        // The suffix check ignores case: "Orders" becomes "OrdersService", while "OrderService"
        // and "orderservice" are left as they are before the Pascal-case conversion.
        if (name != null && !name.EndsWith("service", StringComparison.InvariantCultureIgnoreCase))
          name += "Service";

        return name.ToPascalCase();
      }
    }
    [JsonIgnore]
    public string InterfaceCodeName
    {
      get { return "I" + CodeName; }
    }

    IReadOnlyCollection<T> IActionImplementationService<T>.Implementations
    {
      get { return Implementations; }
    }
    IReadOnlyCollection<IActionImplementation> IActionImplementationService.Implementations
    {
      get { return Implementations; }
    }

    #region ICustomJsonSerializable

    void ICustomJsonSerializable<Module>.BeforeJsonSerialization(Module context)
    {
      // Only implementations that implement the interface are visited; the others are skipped.
      foreach (var item in Implementations.OfType<ICustomJsonSerializable<Module>>())
        item.BeforeJsonSerialization(context);
    }

    void ICustomJsonSerializable<Module>.AfterJsonDeserialization(Module context, JsonSerializerOptions options)
    {
      foreach (var item in Implementations.OfType<ICustomJsonSerializable<Module>>())
        item.AfterJsonDeserialization(context, options);
    }

    void ICustomJsonSerializable<Module>.CleanUp()
    {
      foreach (var item in Implementations.OfType<ICustomJsonSerializable<Module>>())
        item.CleanUp();
    }

    #endregion

    #region IDbMappedObject

    Guid IDbMappedObject.Guid { get; set; }

    private static string GetImplementationMappingGroup(T implementation)
    {
      // A name of "Save" gives ".Save.", the group that both GetAdditionalDbMappings and
      // SetAdditionalDbMappings use.
      return "." + implementation.Name + ".";
    }
    IEnumerable<KeyValuePair<string, Guid>> IAdditionalDbMapping.GetAdditionalDbMappings()
    {
      // Sorting by Name keeps the output order independent of list order, and each child key is
      // joined under its implementation's prefix.
      return Implementations
        .OrderBy(p => p.Name)
        .SelectMany(p => p.GetDbMappings(), (p, m) =>
        {
          var prefix = GetImplementationMappingGroup(p);
          var fullName = prefix.CombinePath(m.Key);

          return new KeyValuePair<string, Guid>(fullName, m.Value);
        });
    }
    void IAdditionalDbMapping.SetAdditionalDbMappings(List<KeyValuePair<string, Guid>> mappings)
    {
      foreach (var item in Implementations)
      {
        var prefix = GetImplementationMappingGroup(item);
        // Picks the mappings stored under this implementation's prefix; two implementations with
        // the same name would read the same group.
        var childMappings = mappings.GetGroupedMappings(prefix);

        item.SetDbMappings(childMappings);
      }
    }
    #endregion

    private static class DbMappings
    {
      public const string ImplementationsPrefix = ".";
    }
  }
}
