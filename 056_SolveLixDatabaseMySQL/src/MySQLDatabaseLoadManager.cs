/*
 * Reads MySQL metadata through embedded SQL scripts and assembles it into a MySQLSchema of objects
 * and relations. Load runs seven queries in a fixed order: objects, fields, primary-key indexes,
 * index columns, relations, relation columns and view bodies. Each later step finds what earlier
 * steps built by ObjectId, IndexId or ColumnId. Rows that point at anything not loaded are
 * skipped, and objects left without usable fields are dropped before indexes and relations attach.
 * The private Convert overloads map each record type to its model object.
 */
namespace SolveLix.Database.MySQL
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    using Common.Resources;

    using Contracts;
    using Contracts.Objects;

    using DatatypeSystem.Contracts;

    using Helper;

    using Objects;
    using Objects.ExtraSettings.Field;
    using Objects.ExtraSettings.Object;

    using Types;

    /// <summary>
    /// https://dev.mysql.com/doc/refman/8.0/en/system-schema.html
    /// </summary>
    public sealed class MySQLDatabaseLoadManager : DatabaseLoadManager
    {        
        /// <summary>
        /// Applied only to the object query. Later rows for filtered-out objects are dropped
        /// because their lookups find nothing.
        /// </summary>
        private readonly IMySQLDatabaseLoadFilter _filter;

        /// <summary>
        /// The base class gets an extractor over this assembly with the ".Queries." marker, and
        /// Query is handed the script names listed in the Queries class.
        /// </summary>
        public MySQLDatabaseLoadManager(IDbQuery dbQuery, IMySQLDatabaseLoadFilter filter) : base(dbQuery, new ResourceFileExtractor(Assembly.GetExecutingAssembly(), ".Queries."))
        {
            _filter = filter;
        }

        public override IDatabaseSchema Load()
        {
            // With no connection, Load returns a schema with null objects and relations instead of
            // running any query.
            if (!DbQuery.CheckConnection())
            {
                return new MySQLSchema(null, null);
            }

            // objects
            var objects = Query<DataObjectRecord>(Queries.DataObjects).Where(_filter.Apply).Select(Convert).ToList();

            // fields
            MySQLDataObject obj = null;
            // The last matched object is cached, so a run of rows with the same ObjectId searches
            // the list once. Rows in any order still land correctly, because the search repeats
            // whenever the ObjectId changes.
            foreach (var record in Query<DataObjectFieldRecord>(Queries.DataObjectFields))
            {
                var field = Convert(record);
                // Null means the column type is unknown or maps to an object data type, so the
                // column is left out of its object.
                if (field == null)
                {
                    continue;
                }

                if (obj == null || obj.ObjectId != record.ObjectId)
                {
                    obj = objects.FirstOrDefault(o => o.ObjectId == record.ObjectId);
                }

                // Rows for objects the filter removed match nothing and are discarded.
                obj?.Fields.Add(field);
            }

            // remove objects without table columns
            objects = objects.Where(o => o.Fields.Count != 0).ToList();

            // indexes
            MySQLDataObject @do = null;
            // By now objects are pruned to those with at least one field, so indexes attach only
            // to objects that end up in the schema.
            foreach (var record in Query<DataObjectIndexRecord>(Queries.DataObjectIndexes))
            {
                var index = Convert(record);
                // Non-primary-key indexes convert to null and are skipped, so only primary keys
                // are kept.
                if (index == null)
                {
                    continue;
                }

                if (@do == null || @do.ObjectId != record.ObjectId)
                {
                    @do = objects.FirstOrDefault(o => o.ObjectId == record.ObjectId);
                }

                @do?.Indexes.Add(index);
            }

            // index fields
            MySQLDataObject indexObject = null;
            MySQLDataObjectIndex dataObjectIndex = null;
            foreach (var record in Query<DataObjectIndexFieldRecord>(Queries.DataObjectIndexFields))
            {
                // Moving to another object resets the cached index, because IndexIds are searched
                // only within one object's index list.
                if (indexObject == null || indexObject.ObjectId != record.ObjectId)
                {
                    dataObjectIndex = null;
                    indexObject = objects.FirstOrDefault(o => o.ObjectId == record.ObjectId);
                }

                if (indexObject == null)
                {
                    continue;
                }

                // Same caching as for objects: consecutive rows of one index search the index list
                // once.
                if (dataObjectIndex == null || dataObjectIndex.IndexId != record.IndexId)
                {
                    dataObjectIndex = indexObject.Indexes.FirstOrDefault(i => i.IndexId == record.IndexId);
                }

                if (dataObjectIndex == null)
                {
                    continue;
                }

                // The field is searched by ColumnId within the same object. A column dropped
                // during field conversion is not found here.
                var field = indexObject.Fields.FirstOrDefault(f => f.ColumnId == record.ColumnId);
                if (field == null)
                {
                    indexObject.Indexes.Remove(dataObjectIndex);
                }

                dataObjectIndex.Fields.Add(field);
            }

            // relations
            var relations = new List<MySQLDataObjectRelation>();
            // A relation is kept only when both ends are loaded objects. The parent is checked
            // first.
            foreach (var record in Query<DataObjectRelationRecord>(Queries.DataObjectRelations))
            {
                var relation = Convert(record);
                // Convert runs before either lookup, so an unknown action string throws even for a
                // relation that would be skipped.
                relation.Parent = objects.FirstOrDefault(o => o.ObjectId == record.ParentId);
                if (relation.Parent == null)
                {
                    continue;
                }

                relation.Child = objects.FirstOrDefault(o => o.ObjectId == record.ChildId);
                if (relation.Child == null)
                {
                    continue;
                }

                relations.Add(relation);
            }

            // relation fields
            foreach (var record in Query<DataObjectRelationFieldRecord>(Queries.DataObjectRelationFields))
            {
                // Linear search over the relations kept so far, repeated for every column row.
                var relation = relations.FirstOrDefault(r => r.Id == record.RelationId);
                if (relation == null)
                {
                    continue;
                }

                var parentField = relation.Parent.Fields.FirstOrDefault(f => f.ColumnId == record.ParentColumnId);
                var childField = relation.Child.Fields.FirstOrDefault(f => f.ColumnId == record.ChildColumnId);

                // One unmatched column pair removes the whole relation. Later rows for the same
                // RelationId then find nothing and are skipped.
                if (parentField == null || childField == null)
                {
                    relations.Remove(relation);
                    continue;
                }
                
                relation.AddField(parentField, childField);
            }

            // view body

            foreach (var record in Query<DataObjectViewBodyRecord>(Queries.DataObjectViewBodies))
            {
                // Bodies for objects removed by the filter, or for lacking fields, match nothing
                // and are ignored.
                var dataObject = objects.FirstOrDefault(o => o.ObjectId == record.ObjectId);
                if (dataObject == null)
                {
                    continue;
                }

                ((MySQLDataObjectViewExtraSettings)dataObject.Settings.ExtraSettings).Body = record.Body;
            }

            // Relations that gained no column pairs are left out. For example, a relation whose
            // column rows never arrived ends with zero fields.
            return new MySQLSchema(objects, relations.Where(r => r.Fields.Count != 0).ToArray());
        }

        /// <summary>
        /// Builds the object with a type from GetType and takes schema and name from the record.
        /// Fields, indexes and view bodies are added later by Load.
        /// </summary>
        private static MySQLDataObject Convert(DataObjectRecord record)
        {
            return new MySQLDataObject(null)
            {
                ObjectId = record.ObjectId,
                Settings = new MySQLDataObjectSettings(GetType(record))
                {
                    Schema = record.SchemaName,
                    Name = record.Name
                }
            };
        }

        /// <summary>
        /// Matching ignores case and surrounding spaces, so " BASE TABLE " maps to Table. Any other
        /// text maps to None.
        /// </summary>
        private static MySQLDataObjectType GetType(DataObjectRecord record)
        {
            switch (record.Type.Trim().ToLower())
            {
                case "base table":
                    return MySQLDataObjectType.Table;
                case "view":
                    return MySQLDataObjectType.View;
                default:
                    return MySQLDataObjectType.None;
            }
        }

        /// <summary>
        /// Identity wins when both the identity and computed flags are set.
        /// </summary>
        private static MySQLFieldType GetType(DataObjectFieldRecord record)
        {
            if (record.IsIdentity)
            {
                return MySQLFieldType.Identity;
            }

            if (record.IsComputed)
            {
                return MySQLFieldType.Computed;
            }

            return MySQLFieldType.Regular;
        }

        private static MySQLField Convert(DataObjectFieldRecord record)
        {
            // The descriptor is looked up by the full ColumnType text, not by DataType.
            var type = MySQLHelper.Types.Descriptors.GetDescriptorByName(record.ColumnType);
            if (type == null)
            {
                return null;
            }

            // Example: a reported length of 4294967295 becomes 0, while 255 stays 255.
            var length = record.Length > int.MaxValue ? 0 : (int) record.Length;
            // Only the first data type the descriptor yields is tested. A column whose type is an
            // object is left out.
            if (type.GetDataTypes(length, record.Precision, record.Scale, true).First().IsObject())
            {
                return null;
            }

            var settings = new MySQLFieldSettings(GetType(record))
            {
                Name = record.Name,
                Nullable = record.IsNullable,
                SqlType = type.TypeName
            };

            // Length, precision and scale are copied only where the type declares them, so other
            // types keep their defaults.
            if (type.HasLength)
            {
                settings.Length = length;
            }

            if (type.HasPrecision)
            {
                settings.Precision = record.Precision;
            }

            if (type.HasScale)
            {
                settings.Scale = record.Scale;
            }

            // Each branch casts ExtraSettings to the settings class for the field's type and fills
            // only that type's details.
            switch (settings.Type)
            {
                case MySQLFieldType.Regular:
                {
                    var s = (MySQLFieldRegularExtraSettings) settings.ExtraSettings;
                    s.DefaultValue = record.DefaultValue;
                }
                    break;
                case MySQLFieldType.Identity:
                {
                    var s = (MySQLFieldIdentityExtraSettings) settings.ExtraSettings;
                    // A seed or increment that cannot convert to int, for example a non-numeric or
                    // too-large value, is silently skipped. A failing seed also skips the
                    // increment.
                    try
                    {
                        if (record.IdentitySeed != null)
                        {
                            s.Seed = System.Convert.ToInt32(record.IdentitySeed);
                        }

                        if (record.IdentityIncrement != null)
                        {
                            s.Increment = System.Convert.ToInt32(record.IdentityIncrement);
                        }
                    }
                    catch
                    {
                        // ignored
                    }
                }
                    break;
                case MySQLFieldType.Computed:
                {
                    var s = (MySQLFieldComputedExtraSettings) settings.ExtraSettings;
                    s.Body = record.ComputedBody;
                }
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return new MySQLField(settings)
            {
                ColumnId = record.ColumnId
            };
        }

        /// <summary>
        /// Only primary keys become indexes, marked as object keys. Every other index returns null,
        /// and Load skips it.
        /// </summary>
        private static MySQLDataObjectIndex Convert(DataObjectIndexRecord record)
        {
            if (!record.IsPrimaryKey)
            {
                return null;
            }

            return new MySQLDataObjectIndex
            {
                IndexId = record.Id,
                Settings =
                {
                    Name = record.Name,
                    IsObjectKey = true
                }
            };
        }

        /// <summary>
        /// A system-generated name becomes null. Both action strings must be known texts, or
        /// StringExtensions throws ArgumentOutOfRangeException.
        /// </summary>
        private static MySQLDataObjectRelation Convert(DataObjectRelationRecord record)
        {
            return new MySQLDataObjectRelation(null)
            {
                Id = record.Id,
                Settings =
                {
                    Name = record.IsSystemNamed ? null : record.Name,
                    UpdateAction = record.UpdateRefAction.ToMySQLRelationActionType(),
                    DeleteAction = record.DeleteRefAction.ToMySQLRelationActionType()
                }
            };
        }

        /// <summary>
        /// Resource file names of the SQL scripts that Load runs, one per record type.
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
    }
}
