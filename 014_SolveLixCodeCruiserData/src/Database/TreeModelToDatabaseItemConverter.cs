/*
 * Turns a tree model of database-mapped data objects and relations into platform database items
 * through an IDatabasePlatformManager. ConvertToSchema converts every mapped data object with its
 * fields and indexes, then converts their relations with a context that finds each side's
 * converted object by comparing Settings to the source DatabaseMapping, converting and caching
 * objects not yet seen. Relations that cannot be resolved or touch hidden or unsupported objects
 * come back null and are dropped before the manager builds the schema. The switcher builds one
 * converter per platform manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Database;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.CodeCruiser.Data.Database
{
	public sealed class TreeModelToDatabaseItemConverter : ITreeModelToDatabaseItemConverter
	{
		public TreeModelToDatabaseItemConverter(IDatabasePlatformManager manager)
		{
			Manager = manager;
		}

		public DatabasePlatform Platform => Manager.Platform;

		private IDatabasePlatformManager Manager { get; }

		/// <summary>
		/// A null container yields null rather than an empty schema.
		/// </summary>
		public IDatabaseSchema ConvertToSchema(IDataObjectContainer container)
		{
			if (container == null)
			{
				return null;
			}

			var databaseDataObjects = container.DataObjects
				.OfType<IDataObjectDatabaseMapped>()
				.Select(o => Convert(o))
				.ToArray();

			var samples = container.DataObjects.OfType<IDataObjectDatabaseMapped>().SelectMany(o => o.Relations);
			// The context starts with the objects just converted; Convert is passed as the
			// fallback for parent or child entities not found among them.
			var treeModelToDatabaseItemConverterContext = new TreeModelToDatabaseItemConverterContext(databaseDataObjects, Convert);

			var databaseDataObjectRelations = samples
				.Select(r => Convert(r, treeModelToDatabaseItemConverterContext))
				.Where(r => r != null)
				.ToArray();

			return Manager.Create(databaseDataObjects, databaseDataObjectRelations);
		}

		/// <summary>
		/// With includeChildren false only the object itself is created. Fields are created before
		/// indexes because each index looks its fields up in propDict.
		/// </summary>
		public IDatabaseDataObject Convert(IDataObjectDatabaseMapped dataObject, bool includeChildren = true)
		{
			var databaseObject = Manager.Create(dataObject.DatabaseMapping);

			if (!includeChildren)
			{
				return databaseObject;
			}

			var propDict = new Dictionary<IDatabaseMapped<IDatabaseFieldSettings>, IDatabaseField>();

			foreach (var prop in dataObject.Properties.OfType<IDatabaseMapped<IDatabaseFieldSettings>>())
			{
				propDict.Add(prop, Convert(prop, databaseObject));
			}

			foreach (var i in dataObject.Indexes)
			{
				// propDict[p] throws KeyNotFoundException when an index refers to a property that
				// is not a database-mapped property of this object.
				Convert(i, databaseObject, p => propDict[p]);
			}

			return databaseObject;
		}

		public IDatabaseField Convert(IDatabaseMapped<IDatabaseFieldSettings> property, IDatabaseDataObject parent)
		{
			var field = Manager.Create(property.DatabaseMapping);

			parent.Fields.Add(field);

			return field;
		}

		/// <summary>
		/// Returns null and adds nothing when the parent does not support indexes; otherwise fields
		/// are added in the index's order and the index is attached to the parent.
		/// </summary>
		public IDatabaseDataObjectIndex Convert(IDataObjectDatabaseMappedIndex index, IDatabaseDataObject parent, Func<IDatabaseMapped<IDatabaseFieldSettings>, IDatabaseField> getFieldSync)
		{
			if (!parent.SupportIndexes)
			{
				return null;
			}

			var dataObjectIndex = Manager.Create(index.DatabaseMapping);

			foreach (var field in index.Fields)
			{
				dataObjectIndex.Fields.Add(getFieldSync(field));
			}

			parent.Indexes.Add(dataObjectIndex);

			return dataObjectIndex;
		}

		public IDatabaseDataObjectRelation Convert(IRelationDatabaseMapped relation, ITreeModelToDatabaseItemConverterContext context)
		{
			var relationSettings = Manager.Create(relation.DatabaseMapping);

			// The parent is resolved first; if it is missing, does not support relations or its
			// entity is system-hidden, the child is never resolved and null is returned.
			relationSettings.Parent = context.Resolve(relation.ParentEntity);

			var databaseDataObject = relationSettings.Parent;

			if (databaseDataObject == null || !databaseDataObject.SupportRelations || relation.ParentEntity.IsSystemHidden)
			{
				return null;
			}

			relationSettings.Child = context.Resolve(relation.ChildEntity);

			databaseDataObject = relationSettings.Child;

			if (databaseDataObject == null || !databaseDataObject.SupportRelations || relation.ChildEntity.IsSystemHidden)
			{
				return null;
			}

			// A pair is skipped when either field is not a plain database-mapped property, so a
			// relation can end up with fewer pairs than the model, even none.
			foreach (var relationField in relation.Fields)
			{
				var parentField = context.Resolve(relation.ParentEntity, relationField.ParentField as IPlainDataObjectPropertyDatabaseMapped);

				if (parentField == null)
				{
					continue;
				}

				var childField = context.Resolve(relation.ChildEntity, relationField.ChildField as IPlainDataObjectPropertyDatabaseMapped);

				if (childField == null)
				{
					continue;
				}

				relationSettings.AddField(parentField, childField);
			}

			return relationSettings;
		}

		private sealed class TreeModelToDatabaseItemConverterContext : ITreeModelToDatabaseItemConverterContext
		{
			private readonly Func<IDataObjectDatabaseMapped, bool, IDatabaseDataObject> _convertObjFunc;
			private readonly List<IDatabaseDataObject> _databaseDataObjects;

			public TreeModelToDatabaseItemConverterContext(IReadOnlyCollection<IDatabaseDataObject> databaseDataObjects, Func<IDataObjectDatabaseMapped, bool, IDatabaseDataObject> convertObjFunc)
			{
				_convertObjFunc = convertObjFunc;
				// ToList makes a new list, so lazily converted objects are appended without
				// changing the caller's array.
				_databaseDataObjects = databaseDataObjects.ToList();
			}

			public IDatabaseDataObject Resolve(IDataObjectDatabaseMapped dataObject)
			{
				// Compares Settings with the entity's DatabaseMapping using ==; a miss converts
				// the entity with its children and caches it for later calls.
				var databaseDataObject = _databaseDataObjects.FirstOrDefault(d => d.Settings == dataObject.DatabaseMapping);

				if (databaseDataObject == null)
				{
					databaseDataObject = _convertObjFunc.Invoke(dataObject, true);
					_databaseDataObjects.Add(databaseDataObject);
				}

				return databaseDataObject;
			}

			public IDatabaseField Resolve(IDataObjectDatabaseMapped dataObject, IPlainDataObjectPropertyDatabaseMapped property)
			{
				if (property == null)
				{
					return null;
				}

				// First throws if the object or field is absent; Convert(relation) calls this only
				// after resolving the same entity, so the object is already in the list.
				return _databaseDataObjects.First(d => d.Settings == dataObject.DatabaseMapping).Fields.First(f => f.Settings == property.DatabaseMapping);
			}
		}
	}

	internal sealed class TreeModelToDatabaseItemConverterSwitcher : DatabaseSwitcher<ITreeModelToDatabaseItemConverter>
	{
		/// <summary>
		/// Each manager from switcher.GetAll() gets its own converter, passed with the switcher to
		/// the base class.
		/// </summary>
		public TreeModelToDatabaseItemConverterSwitcher(IDatabasePlatformSwitcher switcher) : base(switcher, switcher.GetAll().Select(m => new TreeModelToDatabaseItemConverter(m)))
		{
		}
	}
}
