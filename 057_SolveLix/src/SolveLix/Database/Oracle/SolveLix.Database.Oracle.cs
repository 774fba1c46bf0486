/*
 * Builds an in-memory Oracle schema model by running seven catalog queries, named by SQL resource
 * files, and linking their rows together. Load runs them in a fixed order: objects, fields,
 * indexes, index fields, relations, relation fields, then view bodies. Each step looks up what
 * earlier steps built, so reordering the passes would leave later rows without their owners. The
 * Convert overloads turn rows into model objects and return null to drop rows they cannot
 * represent. Objects with no fields, indexes with an unmatched column and relations with no column
 * pairs are pruned along the way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.Common.Resources;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.Oracle.Helper;
using SolveLix.Database.Oracle.Objects;
using SolveLix.Database.Oracle.Objects.ExtraSettings.Field;
using SolveLix.Database.Oracle.Objects.ExtraSettings.Object;
using SolveLix.Database.Oracle.Types;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.Database.Oracle
{
    public sealed class OracleDatabaseLoadManager : DatabaseLoadManager
    {
        /// <summary>
        /// The base receives an extractor over this assembly and the ".Queries." fragment; the file
        /// names in Queries are what Load asks it for.
        /// </summary>
        public OracleDatabaseLoadManager(IDbQuery dbQuery)
            : base(dbQuery, new ResourceFileExtractor(System.Reflection.Assembly.GetExecutingAssembly(), ".Queries."))
        {
        }
        
        public override IDatabaseSchema Load()
        {
            // When the connection check fails, an empty schema with null objects and relations is
            // returned instead of throwing.
            if (!DbQuery.CheckConnection()) return new OracleSchema(null, null);

            var dataObjects = Query<DataObjectRecord>(Queries.DataObjects).Select(Convert).ToList();

            // Caches the last matched object so consecutive rows for the same ObjectId skip the
            // linear search. Unordered rows still resolve correctly, just with more lookups.
            OracleDataObject fieldObject = null;
            foreach (var record in Query<DataObjectFieldRecord>(Queries.DataObjectFields))
            {
                var field = Convert(record);

                // Fields whose type has no descriptor, or maps to an object type, are left out of
                // the model.
                if (field == null)
                    continue;

                if (fieldObject == null || fieldObject.ObjectId != record.ObjectId)
                    fieldObject = dataObjects.FirstOrDefault(o => o.ObjectId == record.ObjectId);

                fieldObject?.Fields.Add(field);
            }

            // Objects left without fields are dropped here, so the later passes can no longer find
            // them for indexes, relations or view bodies.
            dataObjects = dataObjects.Where(o => o.Fields.Count != 0).ToList();
            OracleDataObject indexObject = null;
            // Grouping by ObjectId lets each index row know whether its object has any primary key
            // at all.
            foreach (var group in Query<DataObjectIndexRecord>(Queries.DataObjectIndexes).GroupBy(r => r.ObjectId))
            {
                foreach (var record in group)
                {
                    // For example, a table with a primary key and a clustered index gives hasKey
                    // true, so only the primary key survives Convert.
                    var objectIndex = Convert(record, group.Any(r => r.IsPrimaryKey));

                    if (objectIndex == null)
                        continue;

                    if (indexObject == null || indexObject.ObjectId != record.ObjectId)
                        indexObject = dataObjects.FirstOrDefault(o => o.ObjectId == record.ObjectId);

                    indexObject?.Indexes.Add(objectIndex);
                }
            }
            
            // The cached index is reset whenever the object changes, so an IndexId is only matched
            // within its own object.
            OracleDataObject dataObject = null;
            OracleDataObjectIndex index = null;
            
            foreach (var record in Query<DataObjectIndexFieldRecord>(Queries.DataObjectIndexFields))
            {
                if (dataObject == null || dataObject.ObjectId != record.ObjectId)
                {
                    index = null;

                    dataObject = dataObjects.FirstOrDefault(o => o.ObjectId == record.ObjectId);
                }

                if (dataObject == null)
                    continue;

                if (index == null || index.IndexId != record.IndexId)
                    index = dataObject.Indexes.FirstOrDefault(i => i.IndexId == record.IndexId);

                if (index == null)
                    continue;
                
                var field = dataObject.Fields.FirstOrDefault(f => f.ColumnId == record.ColumnId);

                // If an index column is not among the object's loaded fields, for instance because
                // its type was skipped, the whole index is removed from the object.
                if (field == null)
                {
                    dataObject.Indexes.Remove(index);
                    continue;
                }
                
                index.Fields.Add(field);
            }

            // A relation is kept only when both its parent and child objects survived the field
            // pruning.
            var relations = new List<OracleDataObjectRelation>();
            foreach (var record in Query<DataObjectRelationRecord>(Queries.DataObjectRelations))
            {
                var relation = Convert(record);
                
                relation.Parent = dataObjects.FirstOrDefault(o => o.ObjectId == record.ParentId);

                if (relation.Parent == null)
                    continue;

                relation.Child = dataObjects.FirstOrDefault(o => o.ObjectId == record.ChildId);

                if (relation.Child == null)
                    continue;
                
                relations.Add(relation);
            }

            // Each row does a linear search by the string relation id; rows for a relation already
            // removed find nothing and are skipped.
            foreach (var record in Query<DataObjectRelationFieldRecord>(Queries.DataObjectRelationFields))
            {
                var relation = relations.FirstOrDefault(r => r.Id == record.RelationId);

                if (relation == null)
                    continue;
                
                var parent = relation.Parent.Fields.FirstOrDefault(f => f.ColumnId == record.ParentColumnId);
                
                var child = relation.Child.Fields.FirstOrDefault(f => f.ColumnId == record.ChildColumnId);

                // A missing column on either side removes the whole relation, including any pairs
                // already added.
                if (parent == null || child == null)
                {
                    relations.Remove(relation);
                    continue;
                }

                relation.AddField(parent, child);
            }

            // The cast below requires the object's extra settings to be the view kind, so this
            // query is expected to return view objects only.
            foreach (var record in Query<DataObjectViewBodyRecord>(Queries.DataObjectViewBodies))
            {
                var viewObject = dataObjects.FirstOrDefault(o => o.ObjectId == record.ObjectId);

                if (viewObject == null)
                    continue;
                
                ((OracleDataObjectViewExtraSettings)(object)viewObject.Settings.ExtraSettings).Body = record.Body;
            }

            // Relations that never received a column pair are filtered out of the result.
            return new OracleSchema(dataObjects, relations.Where(r => r.Fields.Count != 0).ToArray());
        }

        /// <summary>
        /// Fields and indexes are filled in later by Load; the object type comes from the record's
        /// type text.
        /// </summary>
        private static OracleDataObject Convert(DataObjectRecord record)
        {
            return new OracleDataObject(null)
            {
                ObjectId = record.ObjectId,

                Settings = new OracleDataObjectSettings(DataObjectTypeConvert(record))
                {
                    Schema = record.SchemaName,
                    Name = record.Name
                }
            };
        }

        /// <summary>
        /// Trims and lowercases the text, so " TABLE" maps to Table; any other value gives None.
        /// </summary>
        private static OracleDataObjectType DataObjectTypeConvert(DataObjectRecord record)
        {
            switch (record.Type.Trim().ToLower())
            {
                case "table": return OracleDataObjectType.Table;
                case "view": return OracleDataObjectType.View;
            }

            return OracleDataObjectType.None;
        }

        /// <summary>
        /// Identity is tested before computed, so a row flagged as both becomes Identity.
        /// </summary>
        private static OracleFieldType FieldTypeConvert(DataObjectFieldRecord record)
        {
            if (record.IsIdentity)
                return OracleFieldType.Identity;

            if (record.IsComputed)
                return OracleFieldType.Computed;
            
            return OracleFieldType.Regular;
        }

        /// <summary>
        /// Returns null when the type name has no descriptor or its first data type is an object,
        /// which makes Load skip the column.
        /// </summary>
        private static OracleField Convert(DataObjectFieldRecord record)
        {
            var descriptor = OracleHelper.Types.Descriptors.GetDescriptorByName(record.Type);
            
            if (descriptor == null)
                return null;

            var types = descriptor.GetDataTypes(record.Length, record.Precision, record.Scale, true);

            if (types.First().IsObject())
                return null;
            
            var settings = new OracleFieldSettings(FieldTypeConvert(record))
            {
                Name = record.Name,
                Nullable = record.IsNullable,
                SqlType = descriptor.TypeName
            };

            if (descriptor.HasLength)
            {
                var length = record.Length;

                // Because && binds tighter than ||, the length > 0 test only guards NVARCHAR2,
                // while NCHAR is halved for any length. For example, an NVARCHAR2 row with length
                // 200 becomes 100.
                if (length > 0 && settings.SqlType == "NVARCHAR2" || settings.SqlType == "NCHAR")
                    length /= 2;

                settings.Length = length;
            }

            if (descriptor.HasPrecision)
                settings.Precision = record.Precision;

            if (descriptor.HasScale)
                settings.Scale = record.Scale;

            // Each cast assumes the ExtraSettings instance matches settings.Type. Any other type
            // value throws.
            switch (settings.Type)
            {
                case OracleFieldType.Regular:
                {
                    ((OracleFieldRegularExtraSettings)(object)settings.ExtraSettings).DefaultValue = record.DefaultValue;
                    break;
                }
                
                case OracleFieldType.Identity:
                {
                    var extraSettings = (OracleFieldIdentityExtraSettings)(object)settings.ExtraSettings;

                    // Conversion failures are swallowed and leave the untouched values as they
                    // were. For example, a seed of 3000000000 overflows int, so neither Seed nor
                    // Increment is set, because the seed converts first.
                    try
                    {
                        if (record.IdentitySeed != null)
                            extraSettings.Seed = System.Convert.ToInt32(record.IdentitySeed);
                            
                        if (record.IdentityIncrement != null)
                            extraSettings.Increment = System.Convert.ToInt32(record.IdentityIncrement);
                    }
                    catch
                    {
                        // ignore
                    }

                    break;
                }

                case OracleFieldType.Computed:
                {
                    ((OracleFieldComputedExtraSettings)(object)settings.ExtraSettings).Body = record.ComputedBody;
                    break;
                }

                default: throw new ArgumentOutOfRangeException();
            }

            return new OracleField(settings)
            {
                ColumnId = record.ColumnId
            };
        }

        /// <summary>
        /// Only a primary key, or a clustered index on an object with no primary key, becomes an
        /// object-key index; every other row yields null and is skipped. System-named indexes get a
        /// null name, and their fields are attached later in Load.
        /// </summary>
        private static OracleDataObjectIndex Convert(DataObjectIndexRecord record, bool hasKey)
        {
            var indexType = (DataObjectIndexRecord.TypeOfIndex)record.Type;

            OracleDataObjectIndex dataObjectIndex = null;
            if (record.IsPrimaryKey || !hasKey && indexType == DataObjectIndexRecord.TypeOfIndex.Clustered)
            {
                dataObjectIndex = new OracleDataObjectIndex(Array.Empty<OracleField>())
                {
                    IndexId = record.Id,
                    Settings =
                    {
                        Name = record.IsSystemNamed ? null : record.Name,
                        IsObjectKey = true
                    }
                };
            }

            return dataObjectIndex;
        }

        /// <summary>
        /// The action bytes are cast straight to OracleRelationActionType. Parent, Child and the
        /// field pairs are assigned afterwards in Load.
        /// </summary>
        private static OracleDataObjectRelation Convert(DataObjectRelationRecord record)
        {
            return new OracleDataObjectRelation(null)
            {
                Id = record.Id,
                Settings =
                {
                    Name = record.IsSystemNamed ? null : record.Name,
                    UpdateAction = (OracleRelationActionType)record.UpdateRefAction,
                    DeleteAction = (OracleRelationActionType)record.DeleteRefAction
                }
            };
        }

        /// <summary>
        /// SQL resource file names handed to Query in Load.
        /// </summary>
        private static class Queries
        {
            public const string DataObjects = @"DatabaseDataObjects.sql";
            public const string DataObjectFields = @"DatabaseDataObjectFields.sql";
            public const string DataObjectIndexes = @"DatabaseDataObjectIndexes.sql";
            public const string DataObjectIndexFields = @"DatabaseDataObjectIndexFields.sql";
            public const string DataObjectRelations = @"DatabaseDataObjectRelations.sql";
            public const string DataObjectRelationFields = @"DatabaseDataObjectRelationFields.sql";
            public const string DataObjectViewBodies = @"DatabaseDataObjectViewBody.sql";
        }
    }

    /// <summary>
    /// One row of the objects query; Type is the text parsed by DataObjectTypeConvert.
    /// </summary>
    public sealed class DataObjectRecord 
    {
        public int ObjectId { get; set; }
        public string SchemaName { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
    }

    /// <summary>
    /// One column row. The seed and increment are held as object and converted with
    /// System.Convert.ToInt32 only for identity fields.
    /// </summary>
    public sealed class DataObjectFieldRecord
    {
        public int ObjectId { get; set; }
        public int ColumnId { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public int Length { get; set; }
        public byte Precision { get; set; }
        public sbyte Scale { get; set; }
        public string Collation { get; set; }
        public bool IsNullable { get; set; }
        public bool IsIdentity { get; set; }
        public bool IsComputed { get; set; }
        public bool IsRowguid { get; set; }
        public object IdentitySeed { get; set; }
        public object IdentityIncrement { get; set; }
        public string ComputedBody { get; set; }
        public string DefaultValue { get; set; }
    }

    /// <summary>
    /// One index row; Type is cast to TypeOfIndex, and IsPrimaryKey decides hasKey for the whole
    /// object group.
    /// </summary>
    public sealed class DataObjectIndexRecord 
    {
        public int Id { get; set; }
        public int ObjectId { get; set; }
        public string Name { get; set; }
        public byte Type { get; set; }
        public byte FillFactor { get; set; }
        public bool IsUnique { get; set; }
        public bool IsPadded { get; set; }
        public bool IgnoreDupKey { get; set; }
        public bool IsDisabled { get; set; }
        public bool AllowPageLocks { get; set; }
        public bool AllowRowLocks { get; set; }
        public bool IsSystemNamed { get; set; }
        public bool IsPrimaryKey { get; set; }
        
        /// <summary>
        /// Type of the index
        /// </summary>
        public enum TypeOfIndex : byte
        {
            Heap = 0,
            /// <summary>
            /// This is the only value Convert tests, and it is used only when the object has no
            /// primary key.
            /// </summary>
            Clustered = 1,
            Nonclustered = 2,
            XML = 3,
            Spatial = 4,
            ClusteredColumnstoreIndex = 5,
            NonclusteredColumnstoreIndex = 6,
            NonclusteredHashIndex = 7
        };
    }

    /// <summary>
    /// Links an index to a column by ObjectId, IndexId and ColumnId, all matched against ids loaded
    /// earlier.
    /// </summary>
    public sealed class DataObjectIndexFieldRecord
    {
        public int ObjectId { get; set; }
        public int IndexId { get; set; }
        public int ColumnId { get; set; }
    }

    /// <summary>
    /// Id is a string and is matched against DataObjectRelationFieldRecord.RelationId. ParentId and
    /// ChildId are object ids.
    /// </summary>
    public sealed class DataObjectRelationRecord
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public int ChildId { get; set; }
        public int ParentId { get; set; }
        public int ParentIndexId { get; set; }
        public bool IsDisabled { get; set; }
        public bool IsNotTrusted { get; set; }
        public byte UpdateRefAction { get; set; }
        public byte DeleteRefAction { get; set; }
        public bool IsSystemNamed { get; set; }
    }

    /// <summary>
    /// One column pair of a relation, resolved against the parent's and the child's fields
    /// respectively.
    /// </summary>
    public sealed class DataObjectRelationFieldRecord
    {
        public string RelationId { get; set; }
        public int ChildColumnId { get; set; }
        public int ParentColumnId { get; set; }
    }

    /// <summary>
    /// Only ObjectId and Body are read by Load.
    /// </summary>
    public sealed class DataObjectViewBodyRecord
    {
        public int ObjectId { get; set; }
        public string SchemaName { get; set; }
        public string Name { get; set; }
        public string Body { get; set; }
    }

    /// <summary>
    /// Reports both platform features as unavailable.
    /// </summary>
    internal class OracleDatabasePlatformFeatures : IDatabasePlatformFeatures
    {
        public bool Preview => false;

        public bool SystemInitialization => false;
    }

    public sealed class OracleDatabaseSystemInitializationManager : IDatabaseSystemInitializationManager
    {
        /// <summary>
        /// Does nothing; the settings are accepted and ignored.
        /// </summary>
        public void Initialize(IDatabaseObjectSettings settings)
        {

        }
    }
}
