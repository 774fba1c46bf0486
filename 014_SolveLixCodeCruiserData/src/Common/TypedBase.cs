/*
 * Base for typed tree members holding a data type handle, an optional default input value and a
 * description; the data type starts as the handle for string. JSON uses the internal
 * ForSerialization properties: a blank description is written as null, and the default value
 * passes through ForSerialization on write and HandleAfterSerialization on read, together with the
 * data type. DefaultValue never returns null, substituting DefaultInputValue.Instance, while
 * HasDefaultValue tells whether a default was actually set.
 */
using System;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Link;
using SolveLix.Common;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.Data;

namespace SolveLix.CodeCruiser.Data.Common
{
	[Serializable]
	public abstract class TypedBase : BaseTreeItemModel, ITypedMember
	{
		private DataTypeHandle _dataType;
		private string _description;
		private IInputValue _defaultValue;

		protected TypedBase()
			=> _dataType = typeof(string).GetHandle();

		protected TypedBase(TypedBase origin)
			: base(origin)
		{
			_dataType = origin._dataType;
			_defaultValue = origin._defaultValue;
			_description = origin._description;
		}

		[JsonPropertyName("$datatype")]
		[JsonInclude]
		// ReSharper disable once UnusedMember.Local
		internal DataTypeHandle DataTypeForSerialization
		{
			get => _dataType;

			set
			{
				_dataType = value;
				// Reprocesses the stored default against the new type, in case the default was
				// read before the data type.
				_defaultValue = _defaultValue.HandleAfterSerialization(_dataType);
			}
		}

		[JsonPropertyName("desc")]
		[JsonInclude]
		// ReSharper disable once UnusedMember.Local
		internal string DescriptionForSerialization
		{
			get => string.IsNullOrWhiteSpace(_description) ? null : _description;

			set => _description = value;
		}

		[JsonPropertyOrder(1)]
		[JsonPropertyName("default")]
		[JsonInclude]
		[JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
		// ReSharper disable once UnusedMember.Local
		internal IInputValue DefaultValueForSerialization
		{
			get => _defaultValue.ForSerialization();

			set => _defaultValue = value.HandleAfterSerialization(DataType);
		}

		[JsonIgnore]
		public override string Name
		{
			get => base.Name;

			set => base.Name = value;
		}

		[JsonIgnore]
		public DataTypeHandle DataType
		{
			get => _dataType;

			set => _dataType = value;
		}

		[JsonIgnore]
		public IInputValue DefaultValue
		{
			get => _defaultValue ?? DefaultInputValue.Instance;

			set => _defaultValue = value;
		}

		[JsonIgnore]
		public string Description
		{
			get => _description;

			set => _description = value;
		}

		[JsonIgnore]
		public bool HasDefaultValue => _defaultValue != null;

		[JsonIgnore]
		public abstract LinkType Type { get; }

		[JsonIgnore]
		public virtual string CodeName => Name.ToPascalCase();

		[JsonIgnore]
		public Guid DataTypeKey => DataType.Guid;

		/// <summary>
		/// The manager is not consulted; the stored handle is returned as is.
		/// </summary>
		public DataTypeHandle GetDataType(IDataTypeManager manager)
		{
			return _dataType;
		}
	}
}
