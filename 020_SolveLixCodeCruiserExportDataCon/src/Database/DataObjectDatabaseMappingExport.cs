/*
 * Builds the export model that maps one database-mapped data object onto a schema, a table and a
 * set of column mappings. The constructor resolves the schema, table and mapping names once
 * through the mapping manager. The key, property, ignored-navigation and relation views are
 * computed again on every read. The primary key is chosen by a four-step fallback, and the
 * property list is built from those key fields followed by the remaining plain properties, with
 * each column name used at most once, compared case-insensitively; the manager creates the
 * per-property and per-relation models and null results are dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Database;
using SolveLix.CodeCruiser.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.ExternalSourceDataObjects;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.CodeCruiser.Export.Data.Contracts.Database
{
	[SimpleManagedCodeExportImportFormat]
	public sealed class DataObjectDatabaseMappingExport : NamedTextTransformExportData, IDataObjectDatabaseMappingExport
	{
		/// <summary>
		/// The export name is the code name plus "DatabaseMapping", so "Customer" gives
		/// "CustomerDatabaseMapping". Manager must be assigned before the three lookups below,
		/// which read it.
		/// </summary>
		public DataObjectDatabaseMappingExport(IDataObjectDatabaseMapped data, IDatabaseMappingManager manager) :
			base(string.Concat(data.CodeName, "DatabaseMapping"))
		{
			Data = data;

			// Set schema and table configuration
			Manager = manager;
			SchemaName = Manager.GetSchemaName(Data);
			TableName = Manager.GetTableName(Data);
			TableMappingName = Manager.GetTableMappingName(Data);
		}

		private IDataObjectDatabaseMapped Data { get; }

		private IDatabaseMappingManager Manager { get; }

		public string EntityClassName => ResolveEntityClassName(Data.CodeName);

		public string SchemaName { get; }

		public string TableName { get; }

		public string TableMappingName { get; }

		/// <summary>
		/// Resolved anew on each access, so every read repeats the full key search.
		/// </summary>
		public IReadOnlyList<IEntityField> PKProperties => ResolvePkProperties();

		public IEnumerable<IDataObjectPropertyDatabaseMappingExport> Properties
		{
			get
			{
				// Key fields that are not database-mapped plain properties are dropped here, so
				// they never appear in the property list.
				IPlainDataObjectPropertyDatabaseMapped[] keyProperties = PKProperties.OfType<IPlainDataObjectPropertyDatabaseMapped>().ToArray();
				HashSet<string> keyPropertyNames = new HashSet<string>(keyProperties.Select(property => property.CodeName), StringComparer.OrdinalIgnoreCase);
				HashSet<string> mappedColumnNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

				foreach (IPlainDataObjectPropertyDatabaseMapped keyProperty in keyProperties)
				{
					// Keys come first, in resolution order; a later key whose column name matches
					// an earlier one, ignoring case, is skipped.
					if (!mappedColumnNames.Add(GetColumnMappingName(keyProperty)))
					{
						continue;
					}

					IDataObjectPropertyDatabaseMappingExport data = Manager.CreateProperty(keyProperty, EntityClassName);

					if (data != null)
					{
						yield return data;
					}
				}

				// Non-key properties follow the keys in code-name order; a property whose code
				// name matches a key's, ignoring case, is left out even if its column name
				// differs.
				foreach (IPlainDataObjectPropertyDatabaseMapped dataProperty in (Data.GetNonKeyProperties() ?? Enumerable.Empty<IEntityField>()).OfType<IPlainDataObjectPropertyDatabaseMapped>()
					         .Where(property => !keyPropertyNames.Contains(property.CodeName))
					         .OrderBy(p => p.CodeName))
				{
					if (!mappedColumnNames.Add(GetColumnMappingName(dataProperty)))
					{
						continue;
					}

					IDataObjectPropertyDatabaseMappingExport data = Manager.CreateProperty(dataProperty, EntityClassName);

					if (data != null)
					{
						yield return data;
					}
				}
			}
		}

		/// <summary>
		/// Lists named navigation properties whose relation cannot be mapped; properties with a
		/// blank code name are left out even when they qualify.
		/// </summary>
		public IEnumerable<IDataObjectProperty> IgnoredProperties
		{
			get
			{
				IEnumerable<IDataObjectProperty> properties = Data.Properties;
				return (properties ?? Enumerable.Empty<IDataObjectProperty>())
				                .OfType<INavigationDataObjectProperty>()
				                .Where(ShouldIgnoreNavigationProperty)
				                .Cast<IDataObjectProperty>()
				                .Where(property => !string.IsNullOrWhiteSpace(property.CodeName));
			}
		}

		/// <summary>
		/// The parameter resolves data types and is passed on to the mapping manager's
		/// CreateRelation; null relations are skipped before creation and null results after it.
		/// </summary>
		public IEnumerable<IDataObjectRelationDatabaseMappingExport> GetRelations(IDataTypeManager manager)
		{
			return (Data.Relations ?? Enumerable.Empty<IRelationDatabaseMapped>())
			                     .Where(relation => relation != null)
			                     .Select(relation => Manager.CreateRelation(relation, manager))
			                     .Where(relation => relation != null);
		}

		/// <summary>
		/// Reports only the data object's own data type and none of its properties' types.
		/// </summary>
		public IEnumerable<DataTypeHandle> GetUsedDataTypes(IExportDataTypeManager typesManager)
		{
			yield return typesManager.GetHandle(Data.DataType);
		}

		/// <summary>
		/// Key precedence: declared key fields, then identity-mapped columns, then an "Id",
		/// "UserId" or "&lt;CodeName&gt;Id" property, and finally every primary domain property.
		/// </summary>
		private IReadOnlyList<IEntityField> ResolvePkProperties()
		{
			// Start with key properties
			IEntityField[] keyFields = (Data.Key?.Fields ?? Enumerable.Empty<IPlainDataObjectProperty>())
				                          .Where(property => property != null)
				                          .Cast<IEntityField>()
				                          .ToArray();
			if (keyFields.Length > 0)
			{
				return DeduplicateByColumnName(keyFields);
			}

			// Use database mapping identity properties first
			IPlainDataObjectProperty[] plainProperties = (Data.GetPlainProperties() ?? Enumerable.Empty<IPlainDataObjectProperty>())
				.Where(property => property != null)
				.ToArray();
			IEntityField[] identityMappedProperties = plainProperties.OfType<IPlainDataObjectPropertyDatabaseMapped>()
			                                                        .Where(property => property.DatabaseMapping?.Identity == true)
			                                                        .Cast<IEntityField>()
			                                                        .ToArray();
			if (identityMappedProperties.Length > 0)
			{
				return DeduplicateByColumnName(identityMappedProperties);
			}

			// Fallback: if entity has "Id" use it as single-field identity.
			string entitySpecificKeyName = string.IsNullOrWhiteSpace(Data?.CodeName)
				                              ? null
				                              : Data.CodeName + "Id";

			// The first plain property matching any of the three names wins in declaration order,
			// not in the order the names are listed: if "UserId" comes before "Id", "UserId"
			// becomes the key. For an object named "Order" the third candidate is "OrderId".
			IPlainDataObjectProperty idProperty = plainProperties.FirstOrDefault(property =>
				                                                                    string.Equals(property.CodeName, "Id", StringComparison.OrdinalIgnoreCase)
				                                                                    || string.Equals(property.CodeName, "UserId", StringComparison.OrdinalIgnoreCase)
				                                                                    || (entitySpecificKeyName != null
				                                                                        && string.Equals(property.CodeName, entitySpecificKeyName, StringComparison.OrdinalIgnoreCase)));
			if (idProperty != null)
			{
				return new[] { idProperty };
			}

			// With no better key, all primary domain properties together form a composite key.
			return DeduplicateByColumnName(ResolveDomainPrimaryProperties(plainProperties));
		}

		/// <summary>
		/// Keeps the first field for each column name, compared case-insensitively; mapped fields
		/// are keyed by their mapping name and others by their code name, so two fields both mapped
		/// to column "ID" and "Id" leave only the first.
		/// </summary>
		private static IReadOnlyList<IEntityField> DeduplicateByColumnName(IEnumerable<IEntityField> fields)
		{
			List<IEntityField> result = new List<IEntityField>();
			HashSet<string> seenColumnNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

			foreach (IEntityField field in fields.Where(field => field != null))
			{
				string columnName = field is IPlainDataObjectPropertyDatabaseMapped databaseMapped
					                    ? GetColumnMappingName(databaseMapped)
					                    : field.CodeName ?? string.Empty;

				if (seenColumnNames.Add(columnName))
				{
					result.Add(field);
				}
			}

			return result;
		}

		/// <summary>
		/// Falls back from the mapping name to the code name and then to an empty string, so
		/// properties that have neither share one key and only the first survives deduplication.
		/// </summary>
		private static string GetColumnMappingName(IPlainDataObjectPropertyDatabaseMapped property)
		{
			return property?.DatabaseMapping?.Name ?? property?.CodeName ?? string.Empty;
		}

		/// <summary>
		/// Yields an empty list when no plain property has DomainType Primary, which leaves
		/// PKProperties empty.
		/// </summary>
		private static IReadOnlyList<IEntityField> ResolveDomainPrimaryProperties(IEnumerable<IPlainDataObjectProperty> plainProperties)
		{
			return plainProperties.Where(property => property.DomainType == DomainFieldType.Primary)
			                      .Cast<IEntityField>()
			                      .ToArray();
		}

		/// <summary>
		/// A navigation property is ignored when it has no relation, its parent entity comes from
		/// an external source, the relation has no fields, or any field fails the data-type check.
		/// </summary>
		private static bool ShouldIgnoreNavigationProperty(INavigationDataObjectProperty property)
		{
			try
			{
				if (property == null)
				{
					return false;
				}

				IRelation relation = property.Relation;
				if (relation == null)
				{
					return true;
				}

				if (relation.ParentEntity is IExternalSourceDataObject)
				{
					return true;
				}

				IReadOnlyCollection<IRelationField> fields = relation.Fields;
				if (fields == null || fields.Count == 0)
				{
					return true;
				}

				return fields.Any(field => !IsCompatibleRelationField(field));
			}
			catch
			{
				// Guard against export-time issues when extracting navigation/relation
				// metadata from source datatype hierarchies. Ignoring is safer than failing export.
				return true;
			}
		}

		/// <summary>
		/// An empty child type key counts as incompatible even when the parent's key is also empty,
		/// and so do missing fields or any exception while reading the keys.
		/// </summary>
		private static bool IsCompatibleRelationField(IRelationField relationField)
		{
			if (relationField?.ChildField is null || relationField.ParentField is null)
			{
				return false;
			}

			// Only build relation model properties when the child and parent fields share a data type.
			try
			{
				Guid childType = relationField.ChildField.DataTypeKey;
				Guid parentType = relationField.ParentField.DataTypeKey;
				return childType != Guid.Empty && childType == parentType;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// The comparison is ordinal, so "Object" becomes "ObjectValue" while "object" stays
		/// unchanged; a null code name yields an empty string.
		/// </summary>
		private static string ResolveEntityClassName(string codeName)
		{
			// Keep runtime mapping class names aligned with generated database-mapping
			// attributes, which append Value for Object and TimeZone.
			if (string.Equals(codeName, "Object", StringComparison.Ordinal)
			    || string.Equals(codeName, "TimeZone", StringComparison.Ordinal))
			{
				return codeName + "Value";
			}

			return codeName ?? string.Empty;
		}
	}
}
