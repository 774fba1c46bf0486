/*
 * Models the named groups that a module sorts its entities and fields into, one collection per
 * kind. Each collection keeps a plain list that is exposed as an AdvList through Groups and as a
 * concrete-typed list for JSON, where the entries are written under "groups" as an object. Groups
 * carry an optional title, kept apart from their name, and a description.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Domain;
using SolveLix.Common.Collections;
using SolveLix.Data;
using SolveLix.Data.Contracts.Serialization;

namespace SolveLix.CodeCruiser.Data.Domain
{
    /// <summary>
    /// Business area that entities are grouped into.
    /// </summary>
    [Serializable]
    public sealed class DomainEntityGroup : DomainGroup, IDomainEntityGroup
    {
    }

    /// <summary>
    /// Group that fields of entities are sorted into.
    /// </summary>
    [Serializable]
    public sealed class DomainFieldGroup : DomainGroup, IDomainFieldGroup
    {
    }

    [Serializable]
    public abstract class DomainGroup : BaseTreeItemModel
    {
        private string _displayName;

        [JsonPropertyName("title")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public string DisplayName
        {
            // Because the getter falls back to Name, "title" is written whenever the name is set,
            // even with no separate title; a value equal to Name is stored as null.
            get => string.IsNullOrEmpty(_displayName) ? Name : _displayName;
            set => _displayName = value == Name ? null : value;
        }

        [JsonPropertyName("desc")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public string Description { get; set; }
    }

    [Serializable]
    public sealed class DomainEntityGroups : DomainGroups<IDomainEntityGroup>
    {
        public static DomainEntityGroups CreateDefault() => new DomainEntityGroups();

        [JsonPropertyName("groups")]
        [JsonInclude]
        [ListAsObjectJsonConverter(typeof(DomainEntityGroup))]
        internal List<DomainEntityGroup> GroupsForSerialization
        {
            // Builds a new list on each read and keeps only DomainEntityGroup entries, so other
            // implementations of the contract are not written.
            get => Items.OfType<DomainEntityGroup>().ToList();
            // Appends the read groups to what the collection already holds.
            set => Items.AddRange(value);
        }
    }

    [Serializable]
    public sealed class DomainFieldGroups : DomainGroups<IDomainFieldGroup>
    {
        public static DomainFieldGroups CreateDefault() => new DomainFieldGroups();

        [JsonPropertyName("groups")]
        [JsonInclude]
        [ListAsObjectJsonConverter(typeof(DomainFieldGroup))]
        internal List<DomainFieldGroup> GroupsForSerialization
        {
            get => Items.OfType<DomainFieldGroup>().ToList();
            set => Items.AddRange(value);
        }
    }

    /// <summary>
    /// The groups of one kind in a module.
    /// </summary>
    [Serializable]
    public abstract class DomainGroups<TContract>
    {
        private readonly List<TContract> _groups = [];
        [NonSerialized]
        private AdvList<TContract> _groupsList;

        [JsonIgnore]
        public AdvList<TContract> Groups => _groupsList ??= new AdvList<TContract>(_groups);

        protected List<TContract> Items => _groups;
    }
}
