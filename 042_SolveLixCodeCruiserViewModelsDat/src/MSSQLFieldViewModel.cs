/*
 * Edits one MSSQL column: name, field type, nullability, SQL type and its length, precision and
 * scale. DataType, Nullable and SqlTypeIndex depend on one another. DataType is read from the
 * model's data type list, and setting it can change both Nullable and SqlTypeIndex. Those two
 * setters capture the old DataType before writing, then report the old and new handles through
 * OnDataTypeChanged. The SQL type list is the full SQLServerHelper descriptor list minus
 * ExcludedTypes, sorted by script name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database;
using SolveLix.CodeCruiser.ViewModels.Contracts.EditorAttributes;
using SolveLix.CodeCruiser.ViewModels.Contracts.Resources;
using SolveLix.CodeCruiser.ViewModels.Database.MSSQL.Properties;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.MSSQL.Helper;
using SolveLix.Database.MSSQL.Objects;
using SolveLix.Database.MSSQL.Types;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels.EditorAttributes;

namespace SolveLix.CodeCruiser.ViewModels.Database.MSSQL
{
	public sealed class MSSQLFieldViewModel : DatabaseFieldViewModel<MSSQLFieldSettings>
	{
		/// <summary>
		/// Base types listed here are left out of Descriptors and so cannot be chosen in the SQL
		/// type combo box.
		/// </summary>
		private static readonly NativeTypes[] ExcludedTypes = new[]
			{
				NativeTypes.HierarchyId,
				NativeTypes.Xml,
				NativeTypes.TimeStamp,
				NativeTypes.Sql_Variant,
				NativeTypes.Spatial,
				NativeTypes.Image,
				NativeTypes.Text,
				NativeTypes.NText
			};

		public MSSQLFieldViewModel(IDatabaseFieldSettings model)
			: base(model)
		{

		}

		[Display(
			ResourceType = typeof(Resources),
			Name = "ColumnName",
			Description = "ColumnNameDesc",
			Order = 1
			)]
		public string Name
		{
			get { return Model.Name; }
			set
			{
				// A null or empty name is rejected before it reaches the model.
				if (String.IsNullOrEmpty(value)) { ThrowsValidationException("Name is empty"); }

				Model.Name = value;
				OnPropertyChanged();
			}
		}

		[GUIComboBoxImageValuePair(
			ItemsSourceBinding = "FieldTypes"
		)]
		[Display(
			ResourceType = typeof(Resources),
			Name = "Type",
			Description = "TypeDesc",
			Order = 1
			)]
		public MSSQLFieldType Type
		{
			get { return Model.Type; }
			set
			{
				Model.Type = value;
				OnPropertyChanged();
			}
		}

		[Browsable(false)]
		public ImageValuePair<MSSQLFieldType>[] FieldTypes
		{
			get { return MSSQLImageValuePairs.Instance.FieldTypes; }
		}

		[GUICheckBox]
		[Display(ResourceType = typeof(Resources), Name = "Nullable", Description = "NullableDesc", Order = 5)]
		public bool Nullable
		{
			get { return Model.Nullable; }
			set
			{
				// Returning on an unchanged value avoids raising a data type change that did not
				// happen.
				if (Model.Nullable == value) { return; }
				// DataType is derived from the model, so the old handle must be read before the
				// model is written.
				var oldDt = DataType;
				Model.Nullable = value;
				OnPropertyChanged();
				OnDataTypeChanged(oldDt, DataType, !Model.Nullable, Model.Nullable);
			}
		}

		[Browsable(false)]
		public override DataTypeHandle DataType
		{
			get
			{
				// The first handle in the model's list is taken as the field's type; First throws
				// InvalidOperationException if the list is empty.
				return Model.GetDataTypes().First();
			}
			set
			{
				if (Model.GetDataTypes().First() == value) { return; }
				ClrDataType clrDataType = value.GetClrDataType();
				// A handle with no CLR mapping cannot be stored, so it is rejected before anything
				// is changed.
				if (clrDataType == null) { throw new NotSupportedException("Can't map no CLR type to database field"); }
				// Only value types carry nullability in the handle: a handle whose IsNullable is
				// true sets Nullable to true, while reference types leave Nullable as it is.
				if(clrDataType.IsValueType())
				{
					Nullable = value.IsNullable;
				}
				// If the current SQL type already supports the handle's Guid, SqlTypeIndex stays.
				// Otherwise it switches to the first descriptor, in ScriptName order, that lists
				// the Guid. First throws if no descriptor lists it.
				if (Descriptor.DataTypes.All(
					dt => dt != value.Guid))
				{
					SqlTypeIndex = Descriptors.First(d => d.DataTypes.Any(dt => dt == value.Guid)).Id;
				}
			}
		}

		[GUIComboBox(ItemsSourceBinding = "Descriptors", DisplayMemberPath = "ScriptName", SelectedValuePath = "Id")]
		[Display(ResourceType = typeof(Resources), Name = "SqlType", Description = "SqlTypeDesc", Order = 12)]
		public short SqlTypeIndex
		{
			get { return Model.SqlTypeIndex; }
			set
			{
				if (Model.SqlTypeIndex == value) { return; }
				var oldDt = DataType;
				Model.SqlTypeIndex = value;
				OnPropertyChanged();
				// Length, Precision, Scale and Descriptor all follow the chosen SQL type, so their
				// bindings and the IsEnabled bindings on them are refreshed.
				OnPropertiesChanged("Length", "Precision", "Scale", "Descriptor");
				// Only the SQL type changed here, so the same nullability is passed for both
				// sides.
				OnDataTypeChanged(oldDt, DataType, Model.Nullable, Model.Nullable);
			}
		}

		[Browsable(false)]
		public IEnumerable<SystemTypeDescriptor> Descriptors
		{
			get
			{
				return SQLServerHelper.Types.Descriptors
					.Where(d => !ExcludedTypes.Contains(d.BaseType))
					.OrderBy(d => d.ScriptName);
			}
		}

		/// <summary>
		/// The control is enabled only when the current descriptor has a length.
		/// </summary>
		[GUINumericUpDown(IsEnabledBinding = "Descriptor.HasLength", Min = 0, NumberDigits = 0)]
		[Display(ResourceType = typeof(Resources), Name = "Length", Description = "LengthDesc", Order = 15)]
		public double Length
		{
			// A null length is shown as 0. The setter truncates toward zero, so 12.7 is stored as
			// 12.
			get { return Model.Length ?? 0; }
			set { Model.Length = (int)value; }
		}

		[GUINumericUpDown(IsEnabledBinding = "Descriptor.HasPrecision", Min = 0, Max = byte.MaxValue, NumberDigits = 0)]
		[Display(ResourceType = typeof(Resources), Name = "Precision", Description = "PrecisionDesc", Order = 20)]
		public double Precision
		{
			get { return Model.Precision ?? 0; }
			// Values are cast to byte, matching the editor's range of 0 to byte.MaxValue.
			set { Model.Precision = (byte)value; }
		}

		[GUINumericUpDown(IsEnabledBinding = "Descriptor.HasScale", Min = 0, Max = byte.MaxValue, NumberDigits = 0)]
		[Display(ResourceType = typeof(Resources), Name = "Scale", Description = "ScaleDesc", Order = 25)]
		public double Scale
		{
			get { return Model.Scale ?? 0; }
			set { Model.Scale = (byte)value; }
		}

		[Browsable(false)]
		public SystemTypeDescriptor Descriptor
		{
			// Changes when SqlTypeIndex changes, which raises "Descriptor" for the IsEnabled
			// bindings above.
			get { return Model.Descriptor; }
		}
	}
}
