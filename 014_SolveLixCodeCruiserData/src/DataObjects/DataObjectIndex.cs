/*
 * Describes an index over a data object's plain properties together with its database settings,
 * exposing the same fields and settings through several contract interfaces. One index can be
 * marked as the object's key, and cloning rebuilds the index with mapped fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.CodeCruiser.Data.DataObjects
{
    /// <summary>
    /// Index of a data object; the one flagged IsObjectKey is the entity key.
    /// </summary>
    [Serializable]
    public sealed class DataObjectIndex : EntityIndex<PlainDataObjectProperty>, IDataObjectDatabaseMappedIndex
    {
        /// <summary>
        /// The serializer builds the index through this constructor, passing only the database
        /// settings.
        /// </summary>
        [JsonConstructor]
        public DataObjectIndex(IDatabaseDataObjectIndexSettings databaseMapping)
        {
            DatabaseMapping = databaseMapping;
        }

        public DataObjectIndex(IDatabaseDataObjectIndexSettings databaseMapping, PlainDataObjectProperty[] fields) : base(fields)
        {
            DatabaseMapping = databaseMapping;
        }

        /// <summary>
        /// Field mapping is left to the base; the settings go through their own Clone, and null
        /// settings stay null.
        /// </summary>
        private DataObjectIndex(DataObjectIndex origin, Func<PlainDataObjectProperty, PlainDataObjectProperty> fieldMapping) : base(origin, fieldMapping)
        {
            Name = origin.Name;
            IsObjectKey = origin.IsObjectKey;
            DatabaseMapping = origin.DatabaseMapping?.Clone();
        }

        /// <summary>
        /// "key" is written only when true.
        /// </summary>
        [JsonPropertyName("key")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool IsObjectKey { get; set; }

        [JsonPropertyName("db")]
        public IDatabaseDataObjectIndexSettings DatabaseMapping { get; set; }

        /// <summary>
        /// Both database-mapped contracts see the same settings and field list as the class
        /// members.
        /// </summary>
        IDatabaseObjectSettings Contracts.Database.IDatabaseMapped.DatabaseMapping => DatabaseMapping;

        IEnumerable<IPlainDataObjectProperty> IDataObjectIndex.Fields => Fields;

        IEnumerable<IPlainDataObjectPropertyDatabaseMapped> IDataObjectDatabaseMappedIndex.Fields => Fields;

        public override DataObjectIndex Clone(Func<PlainDataObjectProperty, PlainDataObjectProperty> fieldMapping) =>
            new DataObjectIndex(this, fieldMapping);
    }
}
