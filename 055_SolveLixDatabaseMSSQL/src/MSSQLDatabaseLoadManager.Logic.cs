/*
 * Builds a schema model of a SQL Server database by running a fixed sequence of embedded SQL
 * resource queries and stitching their rows together by object, column, index and relation ids.
 * Load first creates data objects and attaches fields, then drops any object left without fields.
 * It then attaches key indexes and their columns, links relations between surviving objects, fills
 * relation column pairs, and sets view bodies. Each stage looks only at objects that earlier
 * stages kept, so the order of the queries matters. The record classes at the end hold the rows
 * that each query returns.
 */
using SolveLix.Common.Resources;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.MSSQL.Helper;
using SolveLix.Database.MSSQL.Objects;
using SolveLix.Database.MSSQL.Objects.ExtraSettings.Field;
using SolveLix.Database.MSSQL.Objects.ExtraSettings.Object;
using SolveLix.Database.MSSQL.Types;
using SolveLix.DatatypeSystem.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace SolveLix.Database.MSSQL
{
    /// <summary>
    /// The Microsoft SQL Server database load manager class.
    /// Defines the interface that enables the load of database schemas, from Microsoft SQL Server type databases.
    /// </summary>
    public sealed class MSSQLDatabaseLoadManager
        : DatabaseLoadManager
    {
        /// <summary>
        /// Names of the embedded query resources; Query&lt;T&gt; resolves them through the
        /// ResourceFileExtractor built in the constructor with the ".Queries." prefix.
        /// </summary>
        private static class Queries
        {
            public const string DataObjects = "DatabaseDataObjects.sql";
            public const string DataObjectFields = "DatabaseDataObjectFields.sql";
            public const string DataObjectIndexes = "DatabaseDataObjectIndexes.sql";
            public const string DataObjectIndexFields = "DatabaseDataObjectIndexFields.sql";
            public const string DataObjectRelations = "DatabaseDataObjectRelations.sql";
            public const string DataObjectRelationFields = "DatabaseDataObjectRelationFields.sql";
            public const string DataObjectViewBodies = "DatabaseDataObjectViewBody.sql";
        }

        #region Constructors

        /// <summary>
        /// Constructs <c>MSSQLDatabaseLoadManager</c> with specific query interface.
        /// </summary>
        /// <param name="dbQuery">Query interface instance.</param>
        public MSSQLDatabaseLoadManager(IDbQuery dbQuery)
            : base(dbQuery, new ResourceFileExtractor(Assembly.GetExecutingAssembly(), ".Queries."))
        {}

        #endregion Constructors

        #region DatabaseLoadManager: Members

        /// <inheritdoc/>
        public override IDatabaseSchema Load()
        {
            // Without a connection no query runs, and the schema is built with null objects and
            // relations.
            if (!DbQuery.CheckConnection())
            {
                return new MSSQLSchema(null, null);
            }

            // Every object row becomes a data object here, even one whose type code maps to None.
            var objects = Query<DataObjectRecord>(Queries.DataObjects).Select(Convert).ToList();

            // Each field row is matched to its object by ObjectId with a linear search. Fields of
            // unknown objects and fields that Convert rejects are discarded.
            foreach (var record in Query<DataObjectFieldRecord>(Queries.DataObjectFields))
            {
                var field = Convert(record);
                if (field != null)
                {
                    var dataObject = objects.FirstOrDefault(o => o.ObjectId == record.ObjectId);
                    dataObject?.Fields.Add(field);
                }
            }
            // Objects whose fields were all rejected, or that had no field rows, are removed, so
            // later stages cannot attach anything to them.
            objects = objects.Where(o => o.Fields.Count > 0).ToList();

            // Rows are grouped per object because deciding whether a clustered index becomes the
            // key needs to know if any index of that object is a primary key.
            var records = Query<DataObjectIndexRecord>(Queries.DataObjectIndexes);
            foreach (var group in records.GroupBy(r => r.ObjectId))
            {
                foreach (var record in group)
                {
                    // Convert returns null for every index that is not chosen as the object key,
                    // so only key indexes are attached.
                    var index = Convert(record, group.Any(r => r.IsPrimaryKey));
                    if (index != null)
                    {
                        var dataObject = objects.FirstOrDefault(o => o.ObjectId == record.ObjectId);
                        dataObject?.Indexes.Add(index);
                    }
                }
            }

            // These cache the last matched object and index. Consecutive rows for the same index
            // reuse them, and any change of id triggers a fresh lookup, so results stay correct
            // even if rows are unordered.
            MSSQLDataObject dataObj = null;
            MSSQLDataObjectIndex indexObj = null;
            foreach (var record in Query<DataObjectIndexFieldRecord>(Queries.DataObjectIndexFields))
            {
                if (dataObj == null || dataObj.ObjectId != record.ObjectId)
                {
                    // Clearing the index cache on an object change stops an index from one object
                    // being reused for another object with the same IndexId.
                    indexObj = null;
                    dataObj = objects.FirstOrDefault(o => o.ObjectId == record.ObjectId);
                }

                if (dataObj == null)
                {
                    continue;
                }

                // Index rows whose index was not kept as a key find nothing here and are skipped.
                if (indexObj == null || indexObj.IndexId != record.IndexId)
                {
                    indexObj = dataObj.Indexes.FirstOrDefault(i => i.IndexId == record.IndexId);
                }

                if (indexObj == null)
                {
                    continue;
                }

                var field = dataObj.Fields.FirstOrDefault(f => f.ColumnId == record.ColumnId);
                if (field == null)
                {
                    dataObj.Indexes.Remove(indexObj);
                }

                indexObj.Fields.Add(field);
            }

            // A relation is kept only when both its parent and its child objects survived the
            // field filtering above.
            var relations = new List<MSSQLDataObjectRelation>();
            foreach (var record in Query<DataObjectRelationRecord>(Queries.DataObjectRelations))
            {
                var relation = Convert(record);

                relation.Parent = objects.FirstOrDefault(o => o.ObjectId == record.ParentId);
                if (relation.Parent != null)
                {
                    relation.Child = objects.FirstOrDefault(o => o.ObjectId == record.ChildId);

                    if (relation.Child != null)
                    {
                        relations.Add(relation);
                    }
                }
            }

            // Relation columns are resolved by ColumnId on the parent and child objects.
            foreach (var record in Query<DataObjectRelationFieldRecord>(Queries.DataObjectRelationFields))
            {
                var relation = relations.FirstOrDefault(r => r.Id == record.RelationId);
                if (relation != null)
                {
                    var parentField = relation.Parent.Fields.FirstOrDefault(f => f.ColumnId == record.ParentColumnId);
                    var childField = relation.Child.Fields.FirstOrDefault(f => f.ColumnId == record.ChildColumnId);

                    // If either column was dropped, the whole relation is discarded, and later
                    // rows for it then find no relation and are ignored.
                    if (parentField == null || childField == null)
                    {
                        relations.Remove(relation);
                    }
                    else
                    {
                        relation.AddField(parentField, childField);
                    }
                }
            }

            // View bodies are attached by ObjectId to objects that survived filtering.
            foreach (var record in Query<DataObjectViewBodyRecord>(Queries.DataObjectViewBodies))
            {
                var obj = objects.FirstOrDefault(o => o.ObjectId == record.ObjectId);
                if (obj != null)
                {
                    ((MSSQLDataObjectViewExtraSettings)obj.Settings.ExtraSettings).Body = record.Body;
                }
            }

            // Relations that never received a column pair are left out of the schema.
            return new MSSQLSchema(objects, relations.Where(r => r.Fields.Count > 0).ToArray());
        }

        #endregion DatabaseLoadManager: Members

        #region Functions

        /// <summary>
        /// Builds the object with its id, schema and name; fields, indexes and extra settings are
        /// filled in later by Load.
        /// </summary>
        private static MSSQLDataObject Convert(DataObjectRecord record) => new MSSQLDataObject(null)
        {
            ObjectId = record.ObjectId,
            Settings = new MSSQLDataObjectSettings(GetType(record))
            {
                Schema = record.SchemaName,
                Name = record.Name
            }
        };

        /// <summary>
        /// Maps the SQL Server object type code after trimming and lowercasing, so "U " and "u"
        /// both give Table. Any other code gives None.
        /// </summary>
        private static MSSQLDataObjectType GetType(DataObjectRecord record) => record.Type.Trim().ToLower() switch
        {
            "u" => MSSQLDataObjectType.Table,
            "v" => MSSQLDataObjectType.View,
            _ => MSSQLDataObjectType.None
        };

        /// <summary>
        /// Identity is checked before computed, so a row with both flags set is treated as an
        /// identity field.
        /// </summary>
        private static MSSQLFieldType GetType(DataObjectFieldRecord record)
        {
            if (record.IsIdentity) return MSSQLFieldType.Identity;
            if (record.IsComputed) return MSSQLFieldType.Computed;

            return MSSQLFieldType.Regular;
        }

        /// <summary>
        /// Turns a column row into a field, or returns null to exclude it from its object.
        /// </summary>
        private static MSSQLField Convert(DataObjectFieldRecord record)
        {
            // The descriptor is looked up by the row's system type id and supplies the type index
            // and which of length, precision and scale apply.
            SystemTypeDescriptor descriptor = SQLServerHelper.Types.Descriptors.GetDescriptor(record.SystemTypeId);
            // Columns whose first mapped data type is an object type are rejected.
            if (descriptor.DataTypes.FirstOrDefault().IsObject())
            {
                return null;
            }

            var settings = new MSSQLFieldSettings(GetType(record))
            {
                Name = record.Name,
                Nullable = record.IsNullable,
                SqlTypeIndex = descriptor.Id,
            };

            if (descriptor.HasLength)
            {
                int length = record.Length;

                if (length > 0 && settings.SqlTypeIndex == 231 || settings.SqlTypeIndex == 239)
                {
                    length /= 2;
                }

                settings.Length = length;
            }

            if (descriptor.HasPrecision)
            {
                settings.Precision = record.Precision;
            }

            if (descriptor.HasScale)
            {
                settings.Scale = record.Scale;
            }

            // The extra settings object matches the field type chosen by GetType, and each cast
            // reads the one property that type carries.
            switch (settings.Type)
            {
                case MSSQLFieldType.Regular:
                    ((MSSQLFieldRegularExtraSettings)settings.ExtraSettings).DefaultValue = record.DefaultValue;
                    break;
                case MSSQLFieldType.Identity:
                    var ais = (MSSQLFieldIdentityExtraSettings)settings.ExtraSettings;
                    // Seed and increment arrive as untyped values. A value outside the int range,
                    // such as 5000000000, makes ToInt32 throw, and the empty catch keeps whatever
                    // values were already set. A seed converted before a failing increment stays
                    // set.
                    try
                    {
                        if (record.IdentitySeed != null) ais.Seed = System.Convert.ToInt32(record.IdentitySeed);
                        if (record.IdentityIncrement != null) ais.Increment = System.Convert.ToInt32(record.IdentityIncrement);
                    }
                    catch { }
                    break;
                case MSSQLFieldType.Computed:
                    ((MSSQLFieldComputedExtraSettings)settings.ExtraSettings).Body = record.ComputedBody;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return new MSSQLField(settings)
            {
                ColumnId = record.ColumnId
            };
        }

        /// <summary>
        /// Returns a key index only. hasKey tells whether any index of the same object is a primary
        /// key.
        /// </summary>
        private static MSSQLDataObjectIndex Convert(DataObjectIndexRecord record, bool hasKey)
        {
            // The raw type byte is cast directly, and codes outside the enum never equal
            // Clustered.
            var type = (DataObjectIndexRecord.TypeOfIndex)record.Type;

            MSSQLDataObjectIndex result = null;
            // A primary key always becomes the object key, and a clustered index does so only when
            // the object has no primary key. For example, a table with a clustered index 1 and no
            // primary key gets index 1 as its key, and a table with both keeps only the primary
            // key.
            if (record.IsPrimaryKey || (!hasKey && type == DataObjectIndexRecord.TypeOfIndex.Clustered))
            {
                result = new MSSQLDataObjectIndex(System.Array.Empty<MSSQLField>())
                {
                    IndexId = record.Id
                };
                // System-generated names are stored as null, so only explicitly named keys keep
                // their names.
                result.Settings.Name = record.IsSystemNamed ? null : record.Name;
                result.Settings.IsObjectKey = true;
            }

            return result;
        }

        /// <summary>
        /// The update and delete action bytes are cast straight to MSSQLRelationActionType, so the
        /// numeric values of that enum must match the codes the query returns.
        /// </summary>
        private static MSSQLDataObjectRelation Convert(DataObjectRelationRecord record) => new MSSQLDataObjectRelation(null)
        {
            Id = record.Id,
            Settings =
            {
                Name = record.IsSystemNamed ? null : record.Name,
                UpdateAction = (MSSQLRelationActionType)record.UpdateRefAction,
                DeleteAction = (MSSQLRelationActionType)record.DeleteRefAction
            }
        };

        #endregion Functions
    }

    #region Query Classes

    /// <summary>
    /// Row shape of the objects query; ObjectId is the key that every other query's rows refer back
    /// to.
    /// </summary>
    public sealed class DataObjectRecord
    {
        public int ObjectId { get; set; }
        public string SchemaName { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
    }

    /// <summary>
    /// Row shape of the column query; Convert reads its flags, type id, sizes and bodies to build
    /// field settings.
    /// </summary>
    public sealed class DataObjectFieldRecord
    {
        public int ObjectId { get; set; }
        public int ColumnId { get; set; }
        public string Name { get; set; }
        public int TypeId { get; set; }
        public byte SystemTypeId { get; set; }
        public int Length { get; set; }
        public byte Precision { get; set; }
        public byte Scale { get; set; }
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

    public sealed class DataObjectIndexRecord
    {
        /// <summary>
        /// Index type codes as read from the index query; Convert acts on Clustered only.
        /// </summary>
        public enum TypeOfIndex : byte
        {
            Heap = 0,
            Clustered = 1,
            Nonclustered = 2,
            XML = 3,
            Spatial = 4,
            ClusteredColumnstoreIndex = 5,
            NonclusteredColumnstoreIndex = 6,
            NonclusteredHashIndex = 7
        }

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

        /// <summary>
        /// Marks primary key rows; Load also checks it across all rows of an object to compute
        /// hasKey.
        /// </summary>
        public bool IsPrimaryKey { get; set; }
    }

    /// <summary>
    /// One row per column of an index, linked by object, index and column ids.
    /// </summary>
    public sealed class DataObjectIndexFieldRecord
    {
        public int ObjectId { get; set; }
        public int IndexId { get; set; }
        public int ColumnId { get; set; }
    }

    /// <summary>
    /// ParentId and ChildId are object ids that Load resolves against the surviving objects.
    /// </summary>
    public sealed class DataObjectRelationRecord
    {
        public int Id { get; set; }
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
    /// One row per column pair of a relation; Load resolves the ids against the parent and child
    /// objects' fields.
    /// </summary>
    public sealed class DataObjectRelationFieldRecord
    {
        public int RelationId { get; set; }
        public int ChildColumnId { get; set; }
        public int ParentColumnId { get; set; }
    }

    /// <summary>
    /// Body text is copied into the view's extra settings, matched only by ObjectId.
    /// </summary>
    public sealed class DataObjectViewBodyRecord
    {
        public int ObjectId { get; set; }
        public string SchemaName { get; set; }
        public string Name { get; set; }
        public string Body { get; set; }
    }

    #endregion Query Classes
}
