/*
 * Finds or builds the SysAuditLog data object, an audit log entity linked to SysUser.
 * CreateIfMissing looks for an existing entity by name, then requires some entity with audit
 * configured and a SysUser entity, and only then calls Create. Create starts from SysUser's
 * database mapping, adds system fields, makes Id the key, adds four lookup indexes and a
 * one-to-many relation from SysUser.Id to ChangedByUserId. Mapping settings are written through
 * reflection by property name, so a mapping type lacking a property keeps its own value.
 */
using System;
using System.Linq;
using System.Reflection;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Data.Relations;
using SolveLix.CodeCruiser.Data.Security;

namespace SolveLix.CodeCruiser.Data.DataObjects
{
	public static class SysAuditLogFactory
	{
		/// <summary>
		/// Names match case-insensitively, so "sysauditlog" also counts; returns null when none
		/// exists.
		/// </summary>
		public static DataObject Find(Module module)
		{
			return module.DataObjects.FirstOrDefault(entity => string.Equals(entity.Name, "SysAuditLog", StringComparison.OrdinalIgnoreCase));
		}

		public static bool ModuleHasAuditConfiguration(Module module)
		{
			return module.DataObjects.Any(entity => AuditEligibility.HasAudit(entity));
		}

		/// <summary>
		/// Creates SysAuditLog on demand when at least one entity has declared audit.
		/// </summary>
		public static DataObject CreateIfMissing(Module module)
		{
			// The existing entity is checked first, so a module that already has SysAuditLog gets
			// it back even when no entity declares audit.
			var existing = Find(module);

			if (existing != null)
			{
				return existing;
			}

			if (!ModuleHasAuditConfiguration(module))
			{
				return null;
			}

			// Create needs SysUser both as the mapping template and for the Id that
			// ChangedByUserId references, so null is returned when it is absent.
			var sysUser = module.DataObjects.FirstOrDefault(entity => string.Equals(entity.Name, "SysUser", StringComparison.OrdinalIgnoreCase));

			if (sysUser == null)
			{
				return null;
			}

			return Create(sysUser);
		}

		public static DataObject Create(DataObject sysUser)
		{
			// Starts from SysUser's mapping via Clone, then overrides the table name and, if the
			// mapping type has a writable Schema property, the schema.
			var settings = sysUser.DatabaseMapping.Clone();
			settings.Name = "audit_log";
			SetMember(settings, "Schema", "cc_system");

			var entity = new DataObject(settings)
			{
				Name = "SysAuditLog",
				DisplayName = "Audit log",
				IsSystem = true,
				RelativeTreePath = "Entities/System"
			};

			MakePrivate(entity);

			// Id is a required Int column marked identity; AddField gives it SqlType integer
			// because no sqlType is passed.
			var id = AddField(entity, "Id", "id", SolveLix.DatatypeSystem.Contracts.DataTypeGuids.Int, required: true, identity: true);
			id.DomainType = DomainFieldType.PrimaryKey;

			AddField(entity, "EntityName", "entity_name", SolveLix.DatatypeSystem.Contracts.DataTypeGuids.String, required: true, length: 256);
			AddField(entity, "RecordId", "record_id", SolveLix.DatatypeSystem.Contracts.DataTypeGuids.String, required: true, length: 128);
			AddField(entity, "FieldName", "field_name", SolveLix.DatatypeSystem.Contracts.DataTypeGuids.String, required: true, length: 256);
			// An explicit sqlType overrides the defaults AddField picks for String and Int; Short,
			// DateTimeOffset and Guid columns get a SqlType only when one is passed here.
			AddField(entity, "Operation", "operation", SolveLix.DatatypeSystem.Contracts.DataTypeGuids.Short, required: true, sqlType: "smallint");
			AddField(entity, "OldValue", "old_value", SolveLix.DatatypeSystem.Contracts.DataTypeGuids.String, required: false, sqlType: "text");
			AddField(entity, "NewValue", "new_value", SolveLix.DatatypeSystem.Contracts.DataTypeGuids.String, required: false, sqlType: "text");
			var changedByUserId = AddField(entity, "ChangedByUserId", "changed_by_user_id", SolveLix.DatatypeSystem.Contracts.DataTypeGuids.Int, required: true);
			AddField(entity, "ChangedAtUtc", "changed_at_utc", SolveLix.DatatypeSystem.Contracts.DataTypeGuids.DateTimeOffset, required: true, sqlType: "timestamp with time zone");
			AddField(entity, "ChangeSetId", "change_set_id", SolveLix.DatatypeSystem.Contracts.DataTypeGuids.Guid, required: true, sqlType: "uuid");
			AddField(entity, "ParentEntityName", "parent_entity_name", SolveLix.DatatypeSystem.Contracts.DataTypeGuids.String, required: false, length: 256);
			AddField(entity, "ParentRecordId", "parent_record_id", SolveLix.DatatypeSystem.Contracts.DataTypeGuids.String, required: false, length: 128);
			AddField(entity, "RootEntityName", "root_entity_name", SolveLix.DatatypeSystem.Contracts.DataTypeGuids.String, required: false, length: 256);
			AddField(entity, "RootRecordId", "root_record_id", SolveLix.DatatypeSystem.Contracts.DataTypeGuids.String, required: false, length: 128);

			((IDataObject)entity).ChangeKey(new IPlainDataObjectProperty[] { id });

			// The key is renamed only when it is a DataObjectIndex; its mapping gets the same name
			// so the database-side key is pk_audit_log too.
			if (entity.Key is DataObjectIndex primaryKeyIndex)
			{
				primaryKeyIndex.Name = "pk_audit_log";

				if (primaryKeyIndex.DatabaseMapping != null)
				{
					primaryKeyIndex.DatabaseMapping.Name = "pk_audit_log";
				}
			}

			// Indexes are added after every field exists because AddIndex looks fields up by name;
			// each of the three lookup indexes ends with ChangedAtUtc.
			AddIndex(entity, "ix_audit_log_entity_record", "EntityName", "RecordId", "ChangedAtUtc");
			AddIndex(entity, "ix_audit_log_root", "RootEntityName", "RootRecordId", "ChangedAtUtc");
			AddIndex(entity, "ix_audit_log_parent", "ParentEntityName", "ParentRecordId", "ChangedAtUtc");
			AddIndex(entity, "ix_audit_log_changeset", "ChangeSetId");

			// First throws InvalidOperationException if SysUser has no property named Id in any
			// casing, so Create requires that field.
			var sysUserId = sysUser.GetPlainProperties().First(field => string.Equals(field.Name, "Id", StringComparison.OrdinalIgnoreCase));
			// The relation is built on the new entity with SysUser as parent, so one user row
			// relates to many audit rows.
			var relation = new Relation(entity)
			{
				ParentEntity = sysUser,
				Type = RelationType.OneToMany,
				IsSystem = true
			};

			// Pairs SysUser.Id with ChangedByUserId; both are Int fields.
			relation.Fields.Add(new RelationField { ParentField = sysUserId, ChildField = changedByUserId });

			if (relation.DatabaseMapping != null)
			{
				relation.DatabaseMapping.Name = "fk_audit_log_users";
			}

			var navigation = new NavigationToParentDataObjectProperty(relation)
			{
				Name = "SysUser",
				DisplayName = "Sys user",
				IsSystem = true
			};

			// Navigation property, relation back-reference and the entity's relation list are all
			// set, so the relation and its navigation point at each other.
			entity.Properties.Add(navigation);
			relation.NavigationToParentProperty = navigation;
			entity.Relations.Add(relation);

			return entity;
		}

		/// <summary>
		/// Calls SetPrivate with false for each of the Create, Read, Update and Delete permissions;
		/// an entity without Security is left unchanged.
		/// </summary>
		private static void MakePrivate(DataObject entity)
		{
			var security = entity.Security;

			if (security == null)
			{
				return;
			}

			security.SetPrivate(SecurityPermission.Create, false);
			security.SetPrivate(SecurityPermission.Read, false);
			security.SetPrivate(SecurityPermission.Update, false);
			security.SetPrivate(SecurityPermission.Delete, false);
		}

		/// <summary>
		/// Creates a system plain property, configures its mapping and adds it to the entity;
		/// required drives both the validation rule and Nullable, e.g. required: true writes
		/// Nullable false.
		/// </summary>
		private static PlainDataObjectProperty AddField(DataObject entity, string name, string columnName, Guid dataType, bool required, int? length = null, bool identity = false, string sqlType = null)
		{
			var field = (PlainDataObjectProperty)entity.CreatePlainProperty(name);
			field.IsSystem = true;
			field.SpecialDataType = dataType;
			field.RequiredValidationRule.IsEnabled = required;
			field.DatabaseMapping.Name = columnName;

			var fieldSettings = field.DatabaseMapping;

			if (fieldSettings != null)
			{
				SetMember(fieldSettings, "Nullable", !required);

				if (length.HasValue)
				{
					SetMember(fieldSettings, "Length", length.Value);
				}

				// SqlType precedence: explicit sqlType, then character varying for String, then
				// integer for Int; any other type keeps the mapping's SqlType. E.g. RecordId gets
				// character varying with Length 128.
				if (!string.IsNullOrWhiteSpace(sqlType))
				{
					SetMember(fieldSettings, "SqlType", sqlType);
				}
				else if (dataType == SolveLix.DatatypeSystem.Contracts.DataTypeGuids.String)
				{
					SetMember(fieldSettings, "SqlType", "character varying");
				}
				else if (dataType == SolveLix.DatatypeSystem.Contracts.DataTypeGuids.Int)
				{
					SetMember(fieldSettings, "SqlType", "integer");
				}

				if (identity)
				{
					// The mapping's public enum property Type is found by reflection and set to
					// its Identity member; if the enum lacks that member, Enum.Parse throws
					// ArgumentException, which is ignored and leaves Type unchanged.
					var t = fieldSettings.GetType();
					var typeProp = t.GetProperty("Type", BindingFlags.Instance | BindingFlags.Public);
					if (typeProp != null && typeProp.PropertyType.IsEnum)
					{
						try
						{
							var identityValue = Enum.Parse(typeProp.PropertyType, "Identity");
							typeProp.SetValue(fieldSettings, identityValue);
						}
						catch (ArgumentException) { }
					}
				}
			}

			entity.Properties.Add(field);

			return field;
		}

		private static void AddIndex(DataObject entity, string name, params string[] fieldNames)
		{
			// Each name must match a plain property case-insensitively or First throws; fields are
			// passed to entity.AddIndex in the order given.
			var fields = fieldNames.Select(fieldName => entity.GetPlainProperties().First(field => string.Equals(field.Name, fieldName, StringComparison.OrdinalIgnoreCase))).ToArray();
			var index = entity.AddIndex(fields);
			index.Name = name;
			index.IsSystem = true;

			if (index.DatabaseMapping != null)
			{
				index.DatabaseMapping.Name = name;
			}
		}

		/// <summary>
		/// Sets a public instance property by name; a missing or read-only property is skipped, and
		/// an ArgumentException (e.g. wrong value type) or a TargetInvocationException from the
		/// setter is ignored.
		/// </summary>
		private static void SetMember(object target, string propertyName, object value)
		{
			var prop = target.GetType().GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Public);

			if (prop == null || !prop.CanWrite)
			{
				return;
			}

			try
			{
				prop.SetValue(target, value);
			}
			catch (ArgumentException) { }
			catch (TargetInvocationException) { }
		}
	}
}
