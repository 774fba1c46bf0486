/*
 * Describes a plain field of an external-source entity: its data type, its default code, its
 * formatting, and settings for domain display and audit. Its data type starts as a string handle
 * and can be replaced. That handle feeds DataTypeKey and GetDataType, and it supplies the fallback
 * format when no explicit formatting is set. Domain type and hidden state are exposed to JSON only
 * through internal properties that convert them.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.Data.Contracts;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Data.Contracts.Formatting;
using SolveLix.CodeCruiser.Data.Formatting;
using SolveLix.CodeCruiser.Data.Contracts.Objects;
using SolveLix.CodeCruiser.Data.Contracts.Serialization.Converters;
using SolveLix.CodeCruiser.Data.Serialization.JsonProject.Converters;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Data.Security;
using SolveLix.CodeCruiser.Data.Contracts.Validation;
using SolveLix.Data.Contracts.Serialization;


namespace SolveLix.CodeCruiser.Data.ExternalSourceDataObjects
{
	[Serializable]
	public sealed class PlainExternalSourceDataObjectProperty : DataObjectProperty, 
		IPlainDataObjectProperty,  ITypedMember,  IHasValidationRule, ISupportValueFormatting, IDomainEntityField
	{
		#region Attributes
      	
		private string _codeDefault;
		private ValueFormatting _formatting;
		private DataTypeHandle _dataType;
		
		#endregion Attributes

		#region Constructors
		
		public PlainExternalSourceDataObjectProperty()
		{
			// New fields default to a string data type. The handle is created with two false
			// flags.
			this._dataType = typeof(string).GetHandle(false, false);
		}

		/// <summary>
		/// Private, so copies are made only through Clone. It copies the type, format, default and
		/// domain and audit settings on top of the base copy.
		/// </summary>
		private PlainExternalSourceDataObjectProperty(PlainExternalSourceDataObjectProperty origin)
			: base(origin)
		{
			this._formatting = origin._formatting;
			this._codeDefault = origin._codeDefault;
			this._dataType = origin._dataType;
			this.Audit = origin.Audit;
			this.DomainType = origin.DomainType;
			this.DomainGroup = origin.DomainGroup;
			this.DomainHiddenOnScreen = origin.DomainHiddenOnScreen;
		}

		#endregion Constructors
		
		#region JSON Properties
		
		[JsonPropertyName("$datatype")]
		public DataTypeHandle DataType
		{
			get => _dataType;
			set => _dataType = value;
		}

		public string CodeDefault
		{
			get => _codeDefault;
			set => _codeDefault = value;
		}

		[JsonPropertyName("$domainGroup")]
		[DomainFieldGroupLinkJsonConverter]
		public IDomainFieldGroup DomainGroup { get; set; } 
		
		[JsonPropertyName("domainType")]
		[JsonInclude]
		internal string DomainTypeForSerialization
		{
			// Stored as text through Serialize. On read, DomainFieldTypeExtensions.Deserialize
			// turns the text back into the enum value.
			get => DomainType.Serialize();
			set => DomainType = DomainFieldTypeExtensions.Deserialize(value);
		}
		
		[JsonPropertyName("domainHiddenOnScreen")]
		[JsonInclude]
		internal bool? DomainHiddenOnScreenForSerialization
		{
			get => DomainHiddenOnScreen;
			// A missing or null JSON value becomes false.
			set => DomainHiddenOnScreen = value.GetValueOrDefault();
		}

		
		[JsonPropertyName("$format")]
		[ValueFormattingLinkJsonConverter]
		public ValueFormatting Formatting
		{
			get => _formatting;
			set => _formatting = value;
		}

		#endregion JSON Properties
		
		#region Properties

		[JsonIgnore]		
		public override DataObjectPropertyType Type	{ get => DataObjectPropertyType.External; }
		[JsonIgnore]		
		public override EntityFieldType FieldType { get => EntityFieldType.Plain; }
		[JsonIgnore]		
		public override Guid DataTypeKey { get => _dataType.Guid; }

		[JsonIgnore]		
		public bool AllowZeroOrOneChildSide => throw new NotSupportedException("External sources can't be child entities");
		
		[JsonIgnore]		
		public override bool HasValidation
		{
			// True when any one of the required, regex or unique rules is enabled.
			get => RequiredValidationRule.IsEnabled || RegexValidationRule.IsEnabled || UniqueValidationRule.IsEnabled;
		}

		[JsonIgnore]		
		public DomainFieldType DomainType { get; set; }
		
		[JsonIgnore]		
		public bool DomainHiddenOnScreen { get; set; }

		[JsonIgnore]
		public bool Audit { get; set; }
		
		#endregion Properties

		#region Overrides
		
		IValueFormatting ISupportValueFormatting.Formatting
		{
			get => this.Formatting;
			// The cast throws if the interface value is not a ValueFormatting.
			set => this.Formatting = (ValueFormatting) value;
		}

		public override DataTypeHandle GetDataType(IDataTypeManager manager)
		{
			// The manager is not consulted, and the stored handle is returned as is.
			return _dataType;
		}

		SysObjectType ISysObject.Type { get => SysObjectType.ExternalSourceDataObjectProperty; }

		protected internal override SecurityObject CreateSecurityObject()
		{
			// Builds the field's security object with FullAccess and NoAccess, then calls
			// SetParent for each of the two permissions with true.
			return new SecurityObject(
					SecurityPermission.FullAccess,
					SecurityPermission.NoAccess
				)
				.SetParent(SecurityPermission.FullAccess, true)
				.SetParent(SecurityPermission.NoAccess, true);
		}

		public override EntityField Clone()
		{
			return new PlainExternalSourceDataObjectProperty(this);
		}
		#endregion Overrides

		public IValueFormatting GetFormat(IValueFormattingManager manager)
		{
			var format = this.Formatting;
			// An explicit format takes precedence. With none set, the manager supplies the format
			// for the field's data type.
			return format ?? manager.GetFormat(this._dataType);
		}
	}
}
