/*
 * Edits one Oracle column and keeps its mapped data type consistent with its SQL type, length,
 * precision, scale and nullability. Each setter that can alter the mapped type first captures
 * DataType, then writes the model and raises notifications. It then reports the old and new type
 * through OnDataTypeChanged. Setting DataType works the other way: it adjusts Nullable for value
 * types, and switches SqlType when the current SQL type cannot produce the requested type.
 * Descriptors lists Oracle type descriptors without the large-object and file types, sorted by
 * script name.
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database;
using SolveLix.CodeCruiser.ViewModels.Contracts.Resources;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.Oracle.Objects;
using SolveLix.Database.Oracle.Types;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels;
using SolveLix.ViewModels.EditorAttributes;
using SolveLix.CodeCruiser.ViewModels.Database.Oracle.Properties;
using SolveLix.CodeCruiser.ViewModels.Contracts.EditorAttributes;

using System.ComponentModel.DataAnnotations;
using System;
using SolveLix.Database.Oracle.Helper;
using System.Linq;

namespace SolveLix.CodeCruiser.ViewModels.Database.Oracle {
	/// <summary>
	/// View-model that describes Oracle field to represent in UI.
	/// </summary>
	public sealed class OracleFieldViewModel : DatabaseFieldViewModel<OracleFieldSettings> {
		/// <summary>
		/// Base types filtered out of Descriptors. These LOB and BFILE types never appear in the
		/// SQL type list and are never picked by the DataType reset.
		/// </summary>
		private static readonly NativeTypes[] ExcludedTypes = new[] {
			NativeTypes.NCLob,
			
			NativeTypes.BFile,
			NativeTypes.BLob,
			NativeTypes.CLob
		};

		public OracleFieldViewModel(IDatabaseFieldSettings model) : base(model) {
		}

		[Display(ResourceType = typeof(Resources), Name = "ColumnName", Description = "ColumnNameDesc", Order = 1)]
		public string Name {
			get { return Model.Name; }
			set {
				if (string.IsNullOrEmpty(value)) {
					ThrowsValidationException("Name is empty");
				}

				Model.Name = value;

				OnPropertyChanged();
			}
		}

		[GUIComboBoxImageValuePair(ItemsSourceBinding = "FieldTypes")]
		[Display(ResourceType = typeof(Resources), Name = "Type", Description = "TypeDesc", Order = 1)]
		public OracleFieldType Type {
			get { return Model.Type; }
			set {
				Model.Type = value;

				OnPropertyChanged();
			}
		}

		[System.ComponentModel.Browsable(false)]
		public ImageValuePair<OracleFieldType>[] FieldTypes {
			get { return OracleImageValuePairs.Instance.FieldTypes; }
		}

		[GUICheckBox]
		[Display(ResourceType = typeof(Resources), Name = "Nullable", Description = "NullableDesc", Order = 5)]
		public bool Nullable {
			get { return Model.Nullable; }
			set {
				// The early return keeps a repeated assignment, such as one made by the DataType
				// setter, from firing notifications again.
				if (Model.Nullable == value)
					return;

				var oldType = DataType;

				Model.Nullable = value;

				OnPropertyChanged();

				// The other setters pass the unchanged nullability twice. Here the first argument
				// is the negated new value, which equals the old one because the guard ensured a
				// flip.
				OnDataTypeChanged(oldType, DataType, !Model.Nullable, Model.Nullable);
			}
		}

		[GUIComboBox(ItemsSourceBinding = "Descriptors", SelectedValuePath = "TypeName", DisplayMemberPath = "ScriptName")]
		[Display(ResourceType = typeof(Resources), Name = "SqlType", Description = "SqlTypeDesc", Order = 12)]
		public string SqlType {
			get { return Model.SqlType; }
			set {
				if (Model.SqlType == value)
					return;

				var oldType = DataType;

				Model.SqlType = value;
				OnPropertyChanged();

				// Their editors enable from Descriptor.HasLength, HasPrecision and HasScale, so a
				// new SQL type must refresh them along with Descriptor.
				OnPropertiesChanged("Length", "Precision", "Scale", "Descriptor");

				OnDataTypeChanged(oldType, DataType, Model.Nullable, Model.Nullable);
			}
		}

		[GUINumericUpDown(IsEnabledBinding = "Descriptor.HasLength", Min = 0, NumberDigits = 0)]
		[Display(ResourceType = typeof(Resources), Name = "Length", Description = "LengthDesc", Order = 15)]
		public new double Length
		{
			// A null model length reads back as 0.
			get { return Model.Length.GetValueOrDefault(); }
			set
			{
				var oldType = DataType;

				// The editor supplies a double, and the cast truncates toward zero; for example,
				// 12.9 is stored as 12.
				Model.Length = (int)value;

				OnPropertyChanged();

				OnDataTypeChanged(oldType, DataType, Model.Nullable, Model.Nullable);
			}
		}

		[GUINumericUpDown(IsEnabledBinding = "Descriptor.HasPrecision", Min = 0, Max = 255, NumberDigits = 0)]
		[Display(ResourceType = typeof(Resources), Name = "Precision", Description = "PrecisionDesc", Order = 20)]
		public new double Precision
		{
			get { return Model.Precision.GetValueOrDefault(); }
			set
			{
				var oldType = DataType;

				// The byte cast fits the editor's 0 to 255 range. A null precision reads back as
				// 0.
				Model.Precision = (byte)value;

				OnPropertyChanged();

				OnDataTypeChanged(oldType, DataType, Model.Nullable, Model.Nullable);
			}
		}

		[GUINumericUpDown(IsEnabledBinding = "Descriptor.HasScale", Min = 0, Max = 255, NumberDigits = 0)]
		[Display(ResourceType = typeof(Resources), Name = "Scale", Description = "ScaleDesc", Order = 25)]
		public new double Scale
		{
			get { return Model.Scale.GetValueOrDefault(); }
			set
			{
				var oldType = DataType;

				// Stored as a signed byte. A null scale reads back as 0.
				Model.Scale = (sbyte)value;

				OnPropertyChanged();

				OnDataTypeChanged(oldType, DataType, Model.Nullable, Model.Nullable);
			}
		}

		[System.ComponentModel.Browsable(false)]
		public SystemTypeDescriptor Descriptor
		{
			get { return Model.Descriptor; }
		}

		[System.ComponentModel.Browsable(false)]
		public override DataTypeHandle DataType
		{
			// The first of the model's data types is taken as this field's type. First throws if
			// the model yields none.
			get { return Model.GetDataTypes().First(); }
			set
			{
				if (Model.GetDataTypes().First() == value)
					return;

				// A type without a CLR mapping is refused before any model change.
				var clrType = value.GetClrDataType();
				if (clrType == null)
					throw new NotSupportedException("Can't map no CLR type to database field");

				// Only value types take their nullability from the requested type. Assigning
				// Nullable goes through its setter, with its notifications and data type report.
				if (clrType.IsValueType())
				{
					Nullable = value.IsNullable;
				}

				// If no type that the current descriptor yields for the current length, precision
				// and scale has the requested Guid, SqlType moves to the first descriptor in
				// script-name order that does. First throws when no descriptor matches.
				if (Descriptor.GetDataTypes(Model.Length.GetValueOrDefault(), Model.Precision, Model.Scale, true).All(dt => dt != value.Guid))
				{
					//	Reset
					SqlType = Descriptors.First(d => d.GetDataTypes(Model.Length.GetValueOrDefault(), Model.Precision, Model.Scale, true).Any(dt => dt == value.Guid)).TypeName;
				}
			}
		}

		[System.ComponentModel.Browsable(false)]
		public IEnumerable<SystemTypeDescriptor> Descriptors
		{
			get
			{
				// The query is deferred, so the filter and sort run again each time the result is
				// enumerated.
				return OracleHelper.Types.Descriptors.Where(d => !ExcludedTypes.Contains(d.BaseType)).OrderBy(d => d.ScriptName);
			}
		}
	}
}
