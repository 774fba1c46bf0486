/*
 * Turns database-mapped data objects into export mapping objects, and leaves the platform, schema
 * name, SQL platform, property creation and files table name to subclasses. Convert wraps a data
 * object together with this manager. The table name comes from the object's own database mapping,
 * and the mapping-name hooks pass their inputs through unless a subclass overrides them.
 * CreateRelation runs a chain of guards and returns null as soon as one fails; only a relation
 * that passes every guard becomes a relation export.
 */
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.DatatypeSystem.Contracts;
using System;
using System.Linq;

namespace SolveLix.CodeCruiser.Export.Data.Contracts.Database
{
	/// <summary>
	/// Base class to manage database mapping logic for exporting data
	/// </summary>
	public abstract class DatabaseMappingManager : IDatabaseMappingManager
	{
		public abstract DatabasePlatform Platform { get; }
		public abstract string GetSchemaName(IDataObjectDatabaseMapped data);
		public IDataObjectDatabaseMappingExport Convert(IDataObjectDatabaseMapped data)
		{
			return new DataObjectDatabaseMappingExport(data, this);
		}

		public string GetTableName(IDataObjectDatabaseMapped data)
		{
			return data.DatabaseMapping.Name;
		}

		public abstract IDataObjectPropertyDatabaseMappingExport CreateProperty(IPlainDataObjectPropertyDatabaseMapped property, string entityClassName);

		/// <summary>
		/// By default the mapping name is the plain table name.
		/// </summary>
		public virtual string GetTableMappingName(IDataObjectDatabaseMapped data) => this.GetTableName(data);

		/// <summary>
		/// Returns the schema and table names unchanged unless a subclass overrides it.
		/// </summary>
		public virtual (string SchemaName, string TableName) GetMappingNames(string schemaName, string tableName) => (schemaName, tableName);

		public abstract ISqlPlatform SqlPlatform { get; }

		public virtual IDataObjectRelationDatabaseMappingExport CreateRelation(IRelation relation, IDataTypeManager manager)
		{
			// A relation with no navigation to its parent, or with no field list, produces no
			// export.
			if (relation?.NavigationToParentProperty == null || relation.Fields == null)
				return null;

			// Every field pair needs both a child and a parent. If a relation has 3 fields and one
			// lacks a ParentField, 2 is not 3 and the relation is rejected. An empty list gives 0
			// and is rejected too.
			var fields = relation.Fields.Where(field => field?.ChildField != null && field.ParentField != null).ToArray();
			if (fields.Length == 0 || fields.Length != relation.Fields.Count)
				return null;

			// Each child field and its parent field must share the same data type key.
			if (fields.Any(field => !IsTypeCompatible(field)))
				return null;

			// The parent must offer at least one key-like property; see HasAnyKeyCandidate.
			if (!HasAnyKeyCandidate(relation.ParentEntity))
				return null;

			// OfType drops fields that are not IEntityField, so a mismatch in the counts rejects
			// the relation rather than pairing the wrong fields.
			var siblings = fields.Select(rf => rf.ChildField).OfType<IEntityField>().ToArray();
			var relateds = fields.Select(rf => rf.ParentField).OfType<IEntityField>().ToArray();
			if (siblings.Length == 0 || relateds.Length == 0 || siblings.Length != relateds.Length)
				return null;

			// The foreign key counts as nullable if any child field's data type is nullable.
			return new DataObjectRelationDatabaseMappingExport(
				ResolveEntityClassName(relation.ChildEntity.CodeName),
				ResolveEntityClassName(relation.ParentEntity.CodeName),
				relation.NavigationToParentProperty,
				siblings,
				relateds,
				relation.NavigationToChildProperty,
				siblings.Any(f => IsNullable(f, manager)),
				relation.Type == RelationType.OneToOne);
		}

		public abstract string FilesTableName { get; }

		// Default: no database type substitution happens unless explicitly overridden
		public virtual Type ResolveCompatibleType(Type type) => type;

		private static bool IsTypeCompatible(IRelationField relationField)
		{
			try
			{
				// An empty key never matches. Any exception thrown while reading either key counts
				// as incompatible.
				var childKey = relationField.ChildField.DataTypeKey;
				var parentKey = relationField.ParentField.DataTypeKey;
				return childKey != Guid.Empty && childKey == parentKey;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Checked in order: declared key fields, a property mapped as identity, a property named
		/// "Id", "UserId" or the code name plus "Id" ignoring case (a "Customer" object accepts
		/// "CustomerId"), and finally a primary domain field.
		/// </summary>
		private static bool HasAnyKeyCandidate(IDataObject dataObject)
		{
			if (dataObject?.Key?.Fields?.Any() == true)
				return true;

			// A null data object or a null property list becomes an empty array, which yields
			// false.
			var properties = (dataObject?.GetPlainProperties() ?? Enumerable.Empty<IPlainDataObjectProperty>())
				.Where(property => property != null)
				.ToArray();

			if (properties.Length == 0)
				return false;

			if (properties.OfType<IPlainDataObjectPropertyDatabaseMapped>().Any(property => property.DatabaseMapping?.Identity == true))
				return true;

			// A blank code name skips the entity-specific "...Id" check.
			var entitySpecificKeyName = string.IsNullOrWhiteSpace(dataObject?.CodeName) ? null : $"{dataObject.CodeName}Id";
			if (properties.Any(property =>
				string.Equals(property.CodeName, "Id", StringComparison.OrdinalIgnoreCase) ||
				string.Equals(property.CodeName, "UserId", StringComparison.OrdinalIgnoreCase) ||
				(entitySpecificKeyName != null && string.Equals(property.CodeName, entitySpecificKeyName, StringComparison.OrdinalIgnoreCase))))
				return true;

			// Last fallback, tried only after the name checks fail.
			return properties.Any(property => property.DomainType == DomainFieldType.Primary);
		}

		private static bool IsNullable(IEntityField field, IDataTypeManager manager)
		{
			try
			{
				// Any exception while resolving the data type, including a null type, counts as
				// not nullable.
				return field?.GetDataType(manager).IsNullable == true;
			}
			catch
			{
				return false;
			}
		}

		private static string ResolveEntityClassName(string codeName)
		{
			// The match is case-sensitive, so "TimeZone" becomes "TimeZoneValue" while "timezone"
			// stays as it is. A null code name becomes the empty string.
			return string.Equals(codeName, "Object", StringComparison.Ordinal) ||
				string.Equals(codeName, "TimeZone", StringComparison.Ordinal)
				? codeName + "Value"
				: codeName ?? string.Empty;
		}
	}
}
