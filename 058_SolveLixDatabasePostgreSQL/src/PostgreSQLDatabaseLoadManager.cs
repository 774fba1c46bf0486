/*
 * Reads catalog metadata through a series of queries and builds a schema of tables and views with
 * their fields, primary-key indexes, relations and view bodies. Load runs the queries in a fixed
 * order: objects, then fields, which decide which objects are kept, then indexes and index
 * columns, relations and relation columns, and last view bodies. Each stage finds what earlier
 * stages built by ObjectId, IndexId or ColumnId, so a stage moved ahead of the one it depends on
 * would find nothing. Rows that point at anything not loaded are skipped. The private Convert
 * overloads turn each row record into a schema object, or into null when the row is to be dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SolveLix.Common.Resources;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.PostgreSQL.Helper;
using SolveLix.Database.PostgreSQL.Objects;
using SolveLix.Database.PostgreSQL.Objects.ExtraSettings.Field;
using SolveLix.Database.PostgreSQL.Objects.ExtraSettings.Object;
using SolveLix.Database.PostgreSQL.Types;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.Database.PostgreSQL {

  /// <summary>
  /// Holds no state of its own beyond what the base class keeps; each Load call rebuilds the schema
  /// from scratch.
  /// </summary>
  public sealed class PostgreSQLDatabaseLoadManager : DatabaseLoadManager {

    #region Embedded types

    /// <summary>
    /// Resource names of the SQL queries that Load passes to Query&lt;T&gt;, one per record type.
    /// </summary>
    private static class Queries {
      public const string DataObjects = "DatabaseDataObjects.sql";

      public const string DataObjectFields = "DatabaseDataObjectFields.sql";

      public const string DataObjectIndexes = "DatabaseDataObjectIndexes.sql";

      public const string DataObjectIndexFields = "DatabaseDataObjectIndexFields.sql";

      public const string DataObjectRelations = "DatabaseDataObjectRelations.sql";

      public const string DataObjectRelationFields = "DatabaseDataObjectRelationFields.sql";

      public const string DataObjectViewBodies = "DatabaseDataObjectViewBody.sql";
    }

    #endregion

    /// <summary>
    /// Builds the resource extractor over the executing assembly with the ".Queries." marker, which
    /// the query names in Queries are read through.
    /// </summary>
    public PostgreSQLDatabaseLoadManager(IDbQuery dbQuery)
      : base(dbQuery, new ResourceFileExtractor(Assembly.GetExecutingAssembly(), ".Queries.")) { }

    #region Overrides of DatabaseLoadManager

    /// <summary>
    /// Loads all DatabaseObject classes from a data source.
    /// </summary>
    public override IDatabaseSchema Load() {
      // With no connection, an empty schema with null object and relation collections is returned
      // and no query runs.
      if (!DbQuery.CheckConnection())
        return new PostgreSQLSchema(null, null);

      List<PostgreSQLDataObject> objects = Query<DataObjectRecord>(Queries.DataObjects)
                                           .Select(Convert).ToList();

      using (IEnumerator<DataObjectFieldRecord> records = Query<DataObjectFieldRecord>(Queries.DataObjectFields).GetEnumerator()) {
        PostgreSQLDataObject? current = null;
        while (records.MoveNext()) {
          DataObjectFieldRecord record = records.Current;
          var item = Convert(record);
          // Columns with an unknown type or an object data type convert to null and are skipped.
          if (item == null)
            continue;
          // The matching object is looked up again only when ObjectId changes, so grouped rows
          // cost one search per object; ungrouped rows still land correctly, just with more
          // searches.
          if (current == null || current.ObjectId != record.ObjectId)
            current = objects.FirstOrDefault(o => o.ObjectId == record.ObjectId);
          current?.Fields.Add(item);
        }
      }

      // Objects that kept no fields are dropped here, so every later lookup misses them and their
      // indexes, relations and view bodies are skipped too.
      objects = objects.Where(o => o.Fields.Count != 0).ToList();

      using (IEnumerator<DataObjectIndexRecord> records = Query<DataObjectIndexRecord>(Queries.DataObjectIndexes).GetEnumerator()) {
        PostgreSQLDataObject? current = null;
        while (records.MoveNext()) {
          DataObjectIndexRecord record = records.Current;
          // Only primary-key rows convert to an index; every other index row yields null and is
          // skipped.
          var item = Convert(record);
          if (item == null)
            continue;
          if (current == null || current.ObjectId != record.ObjectId)
            current = objects.FirstOrDefault(o => o.ObjectId == record.ObjectId);
          current?.Indexes.Add(item);
        }
      }

      using (IEnumerator<DataObjectIndexFieldRecord> records = Query<DataObjectIndexFieldRecord>(Queries.DataObjectIndexFields).GetEnumerator()) {
        PostgreSQLDataObject? current = null;
        PostgreSQLDataObjectIndex? currentIndex = null;
        while (records.MoveNext()) {
          DataObjectIndexFieldRecord record = records.Current;
          if (current == null || current.ObjectId != record.ObjectId) {
            // Cleared when the object changes so that an index from the previous object is never
            // reused just because its IndexId matches.
            currentIndex = null;
            current = objects.FirstOrDefault(o => o.ObjectId == record.ObjectId);
          }

          // Rows for dropped objects are skipped before any index lookup.
          if (current == null)
            continue;

          if (currentIndex == null || currentIndex.IndexId != record.IndexId)
            currentIndex = current.Indexes.FirstOrDefault(i => i.IndexId == record.IndexId);

          // Rows for indexes that were not kept, such as non-primary-key indexes, are skipped.
          if (currentIndex == null)
            continue;

          PostgreSQLField? field = current.Fields.FirstOrDefault(f => f.ColumnId == record.ColumnId);
          if (field == null)
            current.Indexes.Remove(currentIndex);

          currentIndex.Fields.Add(field);
        }
      }

      // Collects only relations whose parent and child objects were both kept.
      List<PostgreSQLDataObjectRelation> relations = new List<PostgreSQLDataObjectRelation>();
      using (IEnumerator<DataObjectRelationRecord> records = Query<DataObjectRelationRecord>(Queries.DataObjectRelations).GetEnumerator()) {
        while (records.MoveNext()) {
          DataObjectRelationRecord record = records.Current;
          PostgreSQLDataObjectRelation item = Convert(record);
          // The parent is checked first; if it is missing, the child is never looked up.
          item.Parent = objects.FirstOrDefault(o => o.ObjectId == record.ParentId);
          if (item.Parent == null)
            continue;
          item.Child = objects.FirstOrDefault(o => o.ObjectId == record.ChildId);
          if (item.Child == null)
            continue;
          relations.Add(item);
        }
      }

      using (IEnumerator<DataObjectRelationFieldRecord> records = Query<DataObjectRelationFieldRecord>(Queries.DataObjectRelationFields).GetEnumerator()) {
        while (records.MoveNext()) {
          DataObjectRelationFieldRecord record = records.Current;
          // Relation columns are matched by relation id against the relations kept so far.
          PostgreSQLDataObjectRelation? relation = relations.FirstOrDefault(r => r.Id == record.RelationId);
          if (relation == null)
            continue;
          PostgreSQLField? sourceField = relation.Parent.Fields.FirstOrDefault(f => f.ColumnId == record.ParentColumnId);
          PostgreSQLField? targetField = relation.Child.Fields.FirstOrDefault(f => f.ColumnId == record.ChildColumnId);
          // If either column is missing, the whole relation is removed, and later column rows for
          // it find no relation and are skipped.
          if (sourceField == null || targetField == null)
            relations.Remove(relation);
          else
            relation.AddField(sourceField, targetField);
        }
      }

      using (IEnumerator<DataObjectViewBodyRecord> records = Query<DataObjectViewBodyRecord>(Queries.DataObjectViewBodies).GetEnumerator()) {
        while (records.MoveNext()) {
          DataObjectViewBodyRecord record = records.Current;
          // Body rows for objects that were not kept are ignored.
          var item = objects.FirstOrDefault(o => o.ObjectId == record.ObjectId);
          if (item == null)
            continue;
          ((PostgreSQLDataObjectViewExtraSettings)item.Settings.ExtraSettings).Body = record.Body;
        }
      }

      // Relations left with no column pairs are excluded, so every returned relation has at least
      // one pair.
      return new PostgreSQLSchema(objects, relations.Where(r => r.Fields.Count != 0).ToArray());
    }

    #endregion

    #region Private members

    /// <summary>
    /// Gives the object its ObjectId and settings built from the mapped type, schema and name;
    /// fields and indexes are added later by Load.
    /// </summary>
    private static PostgreSQLDataObject Convert(DataObjectRecord record) {
      var item = new PostgreSQLDataObject(null!) { ObjectId = record.ObjectId };
      item.Settings = new PostgreSQLDataObjectSettings(GetType(record)) { Schema = record.SchemaName, Name = record.Name };
      return item;
    }

    private static PostgreSQLDataObjectType GetType(DataObjectRecord record) {
      // Trimmed and lower-cased first, so " R " maps to Table; "v" and "m" both map to View, and
      // any other code falls through to None.
      switch (record.Type.Trim().ToLower()) {
        case "r":
          return PostgreSQLDataObjectType.Table;

        case "v":
        case "m":
          return PostgreSQLDataObjectType.View;
      }

      return PostgreSQLDataObjectType.None;
    }

    /// <summary>
    /// Identity wins over computed; a row with neither flag is regular.
    /// </summary>
    private static PostgreSQLFieldType GetType(DataObjectFieldRecord record) {
      if (record.IsIdentity)
        return PostgreSQLFieldType.Identity;

      if (record.IsComputed)
        return PostgreSQLFieldType.Computed;

      return PostgreSQLFieldType.Regular;
    }

    private static PostgreSQLField? Convert(DataObjectFieldRecord record) {
      // A column type that has no known descriptor yields null, and Load skips the column.
      SystemTypeDescriptor? descriptor = PostgreSQLHelper.Types.Descriptors.GetDescriptorByName(record.ColumnType);
      if (descriptor == null)
        return null;

      // Guards the narrowing cast: a length of 4294967296 exceeds 2147483647 and becomes 0, while
      // 255 passes through unchanged.
      int length = record.Length > int.MaxValue ? 0 : (int)record.Length;
      // Only the first data type the descriptor gives for this length, precision and scale decides
      // whether the column is skipped as object-typed.
      if (descriptor.GetDataTypes(length, record.Precision, record.Scale).First().IsObject())
        return null;

      var settings = new PostgreSQLFieldSettings(GetType(record)) {
        Name = record.Name,
        Nullable = record.IsNullable,
        SqlType = descriptor.TypeName
      };

      // Length, precision and scale are copied only when the descriptor uses them, so the other
      // values are left unset.
      if (descriptor.HasLength)
        settings.Length = length;
      if (descriptor.HasPrecision)
        settings.Precision = record.Precision;
      if (descriptor.HasScale)
        settings.Scale = record.Scale;

      // The extra-settings object is cast to the class that matches the field type chosen from the
      // record.
      switch (settings.Type) {
        case PostgreSQLFieldType.Regular:
          ((PostgreSQLFieldRegularExtraSettings)settings.ExtraSettings).DefaultValue = record.DefaultValue;
          break;

        case PostgreSQLFieldType.Identity:
          var extraSettings = (PostgreSQLFieldIdentityExtraSettings)settings.ExtraSettings;
          // A conversion failure, such as an increment of 3000000000 overflowing Int32, is
          // swallowed; a seed set before the failure stays, and the later value is not set.
          try {
            if (record.IdentitySeed != null)
              extraSettings.Seed = System.Convert.ToInt32(record.IdentitySeed);
            if (record.IdentityIncrement != null)
              extraSettings.Increment = System.Convert.ToInt32(record.IdentityIncrement);
          } catch {
            // NOP
          }

          break;

        case PostgreSQLFieldType.Computed:
          ((PostgreSQLFieldComputedExtraSettings)settings.ExtraSettings).Body = record.ComputedBody;
          break;

        default:
          throw new ArgumentOutOfRangeException();
      }

      return new PostgreSQLField(settings) { ColumnId = record.ColumnId };
    }

    private static PostgreSQLDataObjectIndex? Convert(DataObjectIndexRecord record) {
      // Non-primary-key indexes yield null; a kept index is marked as the object key and starts
      // with no fields, which Load fills from the index column rows.
      if (!record.IsPrimaryKey)
        return null;

      var item = new PostgreSQLDataObjectIndex(Array.Empty<PostgreSQLField>()) { IndexId = record.Id };
      item.Settings.Name = record.Name;
      item.Settings.IsObjectKey = true;

      return item;
    }

    /// <summary>
    /// System-named constraints get a null name; both action codes go through
    /// ToPostgreSQLRelationActionType, whose exception on an unknown code leaves Load uncaught.
    /// </summary>
    private static PostgreSQLDataObjectRelation Convert(DataObjectRelationRecord record) =>
      new PostgreSQLDataObjectRelation(null!) {
        Id = record.Id,
        Settings = {
          Name = record.IsSystemNamed ? null : record.Name,
          UpdateAction = record.UpdateRefAction.ToPostgreSQLRelationActionType(),
          DeleteAction = record.DeleteRefAction.ToPostgreSQLRelationActionType()
        }
      };

    #endregion

  }

}
