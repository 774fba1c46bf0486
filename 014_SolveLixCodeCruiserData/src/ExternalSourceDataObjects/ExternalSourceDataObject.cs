/*
 * Describes an entity backed by an external data source and lets it act as its own data source and
 * data-object container. Its fields come from the base entity, and its single-field key lives in
 * an EntityIndex that only ChangeKey builds or alters. Relations sit in one lazily created list,
 * which a wrapper exposes so that each new relation gets this entity as its child. JSON
 * serialization goes through internal properties marked JsonInclude. The custom serialization
 * hooks forward each phase first to the key and then to every relation that supports it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using SolveLix.Common;
using SolveLix.Common.Collections;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.ExternalSourceDataObjects;
using SolveLix.Database.Contracts.Objects;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.CodeCruiser.Data.Contracts.Objects;
using SolveLix.CodeCruiser.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Data.Contracts.Resources;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.CodeCruiser.Data.Relations;
using SolveLix.CodeCruiser.Data.Serialization.JsonProject.Converters;
using SolveLix.CodeCruiser.Data.Contracts.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Serialization.Converters;
using SolveLix.Data.Contracts;
using SolveLix.Data.Contracts.Serialization;


namespace SolveLix.CodeCruiser.Data.ExternalSourceDataObjects
{
	/// <summary>
	/// External (data source from extnernal system) data 
	/// </summary>
	[Serializable]
	
	public sealed class ExternalSourceDataObject: 
		Entity<DataObjectProperty, PlainExternalSourceDataObjectProperty>, 
		IExternalSourceDataObject, IDataSource, IDataObjectContainer,
		ICustomJsonSerializable<Module>
	{
		
		
		#region Attributes		
		
		/// <summary>
		/// Each instance gets fresh action identifiers from these initializers. The copy
		/// constructor does not overwrite them, so a clone ends up with GUIDs that differ from its
		/// origin's.
		/// </summary>
		private Guid _guidCreateAction = Guid.NewGuid();
		private Guid _guidUpdateAction = Guid.NewGuid();
		private Guid _guidDeleteAction = Guid.NewGuid();

		private byte[] _defaultImageColor;
		private bool _supportReporting;

		private bool _hasCustomLogicOnCreate;
		private bool _hasCustomLogicOnUpdate;
		
		private bool _isSystem;

		private EntityIndex<PlainExternalSourceDataObjectProperty> _key;
		private List<Relation> _relations;

		#endregion Attributes

		#region Constructors

		public ExternalSourceDataObject()
		{
		}

		/// <summary>
		/// Copies the five scalar settings on top of whatever the base copy constructor copies.
		/// Clone uses this constructor.
		/// </summary>
		public ExternalSourceDataObject(ExternalSourceDataObject origin)
			: base(origin)
		{
			_defaultImageColor = origin._defaultImageColor;
			_supportReporting = origin._supportReporting;
			_hasCustomLogicOnCreate = origin._hasCustomLogicOnCreate;
			_hasCustomLogicOnUpdate = origin._hasCustomLogicOnUpdate;
			_isSystem = origin._isSystem;
		}

		#endregion Constructors

		#region JSON Properties

		[JsonPropertyName("imgClr")]
		[ByteColorJsonConverterAttribute]
		public byte[] DefaultImageColor
		{
			// A missing colour is filled on first read from ColorsHelper and then kept, so later
			// reads return the same array.
			get => _defaultImageColor ??= ColorsHelper.GetDefaultImageColor();
			set => _defaultImageColor = value;
		}

		public bool SupportReporting
		{
			get => _supportReporting;
			set => _supportReporting = value;
		}

		/// <summary>
		/// The key is written and read only through this internal property, because the public Key
		/// override has no setter and is JSON-ignored.
		/// </summary>
		[JsonPropertyName("key")]
		[JsonInclude]		
		internal EntityIndex<PlainExternalSourceDataObjectProperty> KeyForSerialization
		{
			get => _key;
			set => _key = value;
		}
		
		[JsonPropertyName("fields")]
		[JsonPropertyOrder(10)]
		[ListAsObjectJsonConverter(typeof(DataObjectProperty))]
		[JsonInclude]		
		[JsonIgnore(Condition = JsonIgnoreCondition.Never)]		
		internal override List<DataObjectProperty> FieldsForSerialization
		{
			get => base.FieldsForSerialization;
			set => base.FieldsForSerialization = value;
		}
		
		[JsonPropertyName("relations")]
		[JsonPropertyOrder(20)]
		[ListAsObjectJsonConverter(typeof(Relation))]
		[JsonInclude]		
		internal List<Relation> RelationsForSerialization
		{
			// Reads through RelationColl, so the backing list is created if needed before it is
			// passed to NullIfEmpty.
			get => RelationColl.NullIfEmpty();
			// Deserialized relations are added through the Relations wrapper rather than straight
			// into the list, so they pass through AddNewRelation.
			set => this.Relations.AddRange(value);
		}

		#endregion JSON Properties

		#region Properties

		[JsonIgnore]		
		public override EntityIndex<PlainExternalSourceDataObjectProperty> Key
		{
			get => _key;
		}

		private List<Relation> RelationColl
		{
			// Creates the backing list on first use. Every relation accessor shares this one list.
			get { return _relations ??= new List<Relation>(); }
		}

		[JsonIgnore]		
		public override Guid GuidCreateAction
		{
			get => _guidCreateAction;
			set => _guidCreateAction = value;
		}

		[JsonIgnore]		
		public override Guid GuidUpdateAction
		{
			get => _guidUpdateAction;
			set => _guidUpdateAction = value;
		}

		[JsonIgnore]		
		public override Guid GuidDeleteAction
		{
			get => _guidDeleteAction;
			set => _guidDeleteAction = value;
		}

		[NonSerialized]
		private AdvList<Relation> _relationList;

		[JsonIgnore]		
		public AdvList<Relation> Relations
		{
			get
			{
				// The wrapper is built once over RelationColl, with AddNewRelation as its only
				// hook and the remaining hooks passed as null. Because the field is NonSerialized,
				// it is rebuilt lazily after binary deserialization.
				return _relationList ??= new AdvList<Relation>(
					RelationColl,
					AddNewRelation,
					null, null, null, null, null);
			}
		}

		[JsonIgnore]		
		public DataTypeClasses DataTypeClass
		{
			get { return DataTypeClasses.ExternalSourceDataObject; }
		}

		[JsonIgnore]		
		public bool HasValidation
		{
			// Only plain fields count, and a single field with validation is enough to make this
			// true.
			get { return this.Properties.OfType<PlainExternalSourceDataObjectProperty>().Any(p => p.HasValidation); }
		}

		public override bool HasCustomLogicOnCreate
		{
			get { return this._hasCustomLogicOnCreate; }
			set { this._hasCustomLogicOnCreate = value; }
		}

		public override bool HasCustomLogicOnUpdate
		{
			get { return this._hasCustomLogicOnUpdate; }
			set { this._hasCustomLogicOnUpdate = value; }
		}

		[JsonIgnore]		
		public override bool HasClassicId
		{
			get
			{
				return false;
			}
		}
	
		#endregion Properties

		#region Private methods


		/// <summary>
		/// Binds the added relation to this entity as its child and returns true, which accepts the
		/// relation.
		/// </summary>
		private bool AddNewRelation(Relation newRelation)
		{
			newRelation.ChildEntity = this;
			return true;
		}

		#endregion Private methods
		
		#region IDataObject Members

		public void AddProperty(IDataObjectProperty property)
		{
			// The cast throws if the property is not a DataObjectProperty.
			this.Properties.Add((DataObjectProperty)property);
		}

		bool IDataObject.RemoveProperty(IDataObjectProperty property)
		{
			return Properties.Remove((DataObjectProperty)property);
		}

		public void RemoveRelation(IRelation relation)
		{
			// Only the concrete Relation type can be held in the list. Any other IRelation is
			// rejected with an exception instead of being ignored.
			if (relation is Relation r)
			{
				Relations.Remove(r);
			}
			else
			{
				throw new ArgumentOutOfRangeException(nameof(relation));
			}
		}

		public IPlainDataObjectProperty CreatePlainProperty(string name)
		{
			return new PlainExternalSourceDataObjectProperty
			       	{
						Name = name
					};
		}

		IRelation IDataObject.CreateRelation(IDataObject childEntity)
		{
			return new Relation(childEntity);
		}

		/// <summary>
		/// External sources supply no relation mapping settings, so callers get null.
		/// </summary>
		public IDatabaseDataObjectRelationSettings CreateRelationMapping()
		{
			return null;
		}

		IEnumerable<IPlainDataObjectProperty> IDataObject.GetPlainProperties()
		{
			return PlainProperties;
		}
		
		[JsonIgnore]		
		public IEnumerable<PlainExternalSourceDataObjectProperty> PlainProperties
		{
			get { return Properties.OfType<PlainExternalSourceDataObjectProperty>(); }
		}

		IEnumerable<INavigationDataObjectProperty> IDataObject.GetNavigationProperties()
		{
			return NavigationProperties;
		}
		
		[JsonIgnore]		
		public IEnumerable<NavigationDataObjectProperty> NavigationProperties
		{
			get { return Properties.OfType<NavigationDataObjectProperty>(); }
		}

		IReadOnlyCollection<IDataObjectProperty> IDataObject.Properties
		{
			get { return Properties; }
		}

		IEntityKey<IDataObjectProperty> IEntity<IDataObjectProperty>.Key
		{
			get { return Key; }
		}
		
		IEnumerable<IRelation> IDataObject.Relations
		{
			get { return Relations; }
		}

		IReadOnlyList<string> IDataObject.AuditChildren => Array.Empty<string>();

		
		#endregion IDataObject Members

		#region Overrides

		protected override IEntityDataType CreateEntityDataType()
		{
			return new ExternalSourceDataObjectDataType(this);
		}

		protected override IEntityKeyDataType CreateEntityKeyDataType()
		{
			return new ExternalSourceDataObjectKeyDataType(this);
		}

		IEntityKey<IPlainDataObjectProperty> IDataObject.Key
		{
			get { return Key; }
		}

		IEnumerable<IDataObjectProperty> IEntity<IDataObjectProperty>.GetFields()
		{
			return GetPlainFields();
		}
		
		public override IEnumerable<PlainExternalSourceDataObjectProperty> GetPlainFields()
		{
			return this.Properties.OfType<PlainExternalSourceDataObjectProperty>();
		}

		protected override SysObjectType SysObjectType
		{
			get { return SysObjectType.ExternalSourceDataObject; }
		}

		/// <summary>
		/// Accepts zero or one field. For example, passing two fields throws at the length check.
		/// Every field must already belong to Properties. An empty array passes both checks and
		/// gives a key with no fields.
		/// </summary>
		void IDataObject.ChangeKey(IPlainDataObjectProperty[] keyFields)
		{
			var fields = keyFields.Cast<PlainExternalSourceDataObjectProperty>().ToArray();

			if (fields.Length > 1)
			{
				throw new ArgumentException("Only single keys are supported", nameof(keyFields));
			}

			if (fields.Any(f => !this.Properties.Contains(f)))
			{
				throw new ArgumentException("Unbound field used for setting entity key", nameof(keyFields));
			}
			
			// When an index already exists, its fields are changed in place so the key object
			// keeps its identity. Otherwise a new index is created from the fields.
			if (_key != null)
			{
				_key.ChangeFields(fields);
			}
			else
			{
				_key = new EntityIndex<PlainExternalSourceDataObjectProperty>(fields);
			}
		}

		IEntity IDataSource.Entity => this;

		IEntity IDataSource.PrimaryEntity => this;

		public override ResImagePackLink ResolveImagePackLink()
		{
			// A non-default link from the base is used as is. Otherwise the link is built from
			// CodeName.
			var link = base.ResolveImagePackLink();
			if (!link.IsDefault)
			{
				return link;
			}

			return new ResImagePackLink(this.CodeName);
		}
		
		IReadOnlyList<IEntityField> IDomainObject.GetProperties()
		{
			return Properties;
		}

		IEnumerable<IDataObject> IDataObjectContainer.DataObjects
		{
			// The container holds exactly one data object, namely this entity.
			get { yield return this; }
		}
		#endregion Overrides

		public ExternalSourceDataObject Clone()
		{
			return new ExternalSourceDataObject(this);
		}

		/// <summary>
		/// Prepares the key first, passing this entity as the key's context, and then each relation
		/// that takes part in custom serialization.
		/// </summary>
		void ICustomJsonSerializable<Module>.BeforeJsonSerialization(Module context)
		{
			(Key as ICustomJsonSerializable<IEntity<PlainExternalSourceDataObjectProperty>>)?.BeforeJsonSerialization(this);

			foreach (var childOperation in RelationColl.OfType<ICustomJsonSerializable<Module>>())
			{
				childOperation.BeforeJsonSerialization(context);
			}
		}

		/// <summary>
		/// Restores in the same order as serialization: first the key against this entity, then
		/// each participating relation with the module context and options.
		/// </summary>
		void ICustomJsonSerializable<Module>.AfterJsonDeserialization(Module context, JsonSerializerOptions options)
		{
			(Key as ICustomJsonSerializable<IEntity<PlainExternalSourceDataObjectProperty>>)?.AfterJsonDeserialization(this, options);

			foreach (var childOperation in RelationColl.OfType<ICustomJsonSerializable<Module>>())
			{
				childOperation.AfterJsonDeserialization(context, options);
			}
		}

		/// <summary>
		/// Forwards cleanup to the key and then to each participating relation. It reads
		/// RelationColl, so it never needs the Relations wrapper.
		/// </summary>
		void ICustomJsonSerializable<Module>.CleanUp()
		{
			(Key as ICustomJsonSerializable<IEntity<PlainExternalSourceDataObjectProperty>>)?.CleanUp();

			foreach (var childOperation in RelationColl.OfType<ICustomJsonSerializable<Module>>())
			{
				childOperation.CleanUp();
			}
		}
	}
}
