using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Serialization;
using SolveLix.Data;

namespace SolveLix.CodeCruiser.Data.Common
{
	/// <summary>
	/// Composite index definition with one or many fields of declared entity.
	/// </summary>
	[Serializable]
	public class EntityIndex<T> : BaseTreeItemModel, IEntityKey<T>, ICustomJsonSerializable<IEntity<T>>
		where T : IEntityField
	{
		private T[] _fields;

		/// <summary>
		/// Constructor for deserialization purposes.
		/// </summary>
		[JsonConstructor]
		public EntityIndex()
		{
		}

		/// <summary>
		/// Index should have at least one field.
		/// </summary>
		public EntityIndex(IEnumerable<T> fields)
			: this(fields.ToArray())
		{
		}

		/// <summary>
		/// Index should have at least one field.
		/// </summary>
		public EntityIndex(T[] fields)
		{
			_fields = fields;
		}

		protected EntityIndex(EntityIndex<T> origin, Func<T, T> fieldMapping)
		{
			// Throws if the origin was never given fields; the clone holds the mapped values in
			// the same order, so the field order of the index is kept.
			_fields = origin._fields.Select(fieldMapping).ToArray();
		}

		[JsonPropertyOrder(20)]
		[JsonPropertyName("fields")]
		[JsonInclude]
		[field: NonSerialized] // Not need as such field used only for JSON serialization (no binary)
		internal List<string> FieldsForSerialization { get; set; }

		/// <summary>
		/// The count of enumerating fields.
		/// </summary>
		[JsonIgnore]
		public int Count
		{
			get { return _fields.Length; }
		}

		/// <summary>
		/// Tells that all fields of index are classic.
		/// </summary>
		[JsonIgnore]
		public bool IsClassic
		{
			// True only for single-field indexes; Count throws while no fields are set, since it
			// reads the array directly.
			get { return _fields.Length == 1; }
		}

		/// <summary>
		/// Returns related fields set.
		/// </summary>
		[JsonIgnore]
		public T[] Fields
		{
			get { return _fields ?? Array.Empty<T>(); }

			internal set { _fields = value; }
		}

		#region Explicit Interfaces

		IEnumerable<IEntityField> IEntityKey.Fields
		{
			get { return Fields.Cast<IEntityField>(); }
		}

		IEnumerable<T> IEntityKey<T>.Fields
		{
			// Unlike Fields, this returns the raw array and can be null before fields are set.
			get { return _fields; }
		}

		#endregion

		#region Public Interface

		public void ChangeFields(IEnumerable<T> fields)
		{
			Fields = fields.ToArray();
		}

		/// <summary>
		/// Clones data and allows to provide mapping for fields.
		/// </summary>
		public virtual EntityIndex<T> Clone(Func<T, T> fieldMapping)
		{
			return new EntityIndex<T>(this, fieldMapping);
		} 

		#endregion

		#region ICustomJsonSerializable Implementation

		void ICustomJsonSerializable<IEntity<T>>.BeforeJsonSerialization(IEntity<T> context)
		{
			// Only field names go to JSON; null fields and fields with blank names are dropped
			// here, so they do not survive a round trip.
			FieldsForSerialization = Fields
				.Where(f => f != null && !string.IsNullOrWhiteSpace(f.Name))
				.Select(f => f.Name)
				.ToList();
		}

		void ICustomJsonSerializable<IEntity<T>>.AfterJsonDeserialization(IEntity<T> context, System.Text.Json.JsonSerializerOptions options)
		{
			if (FieldsForSerialization != null)
			{
				if (context?.Fields != null)
				{
					// Names are resolved against the owning entity's fields; a name with no
					// matching field is dropped rather than failing, so the index can come back
					// shorter than it was saved.
					Fields = FieldsForSerialization.Select(n => (T)context.Fields.FirstOrDefault(f=>f.Name==n)).Where(f => f != null).ToArray();
				}
			}
		}

		void ICustomJsonSerializable<IEntity<T>>.CleanUp()
		{
			// Clears the name list after it has been used, so stale names never go out with a
			// later serialization.
			FieldsForSerialization = null;
		}

		#endregion

	}
}
