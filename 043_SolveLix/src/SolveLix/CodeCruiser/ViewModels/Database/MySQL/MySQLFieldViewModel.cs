/*
 * Edits one MySQL column: its name, kind, nullability, SQL type with length, precision and scale,
 * and the platform-neutral DataType derived from the model. The Nullable, SqlType, Length and
 * Precision setters read DataType before the change and then report the old and new values through
 * OnDataTypeChanged. Setting DataType works the other way. It pushes nullability and, when needed,
 * a matching SQL type back through the Nullable and SqlType setters, so those setters'
 * notifications fire as well.
 */
using System;
using System.Collections.Generic;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database;
using SolveLix.Database.Contracts.Objects;
using System.Linq;
using SolveLix.ViewModels.EditorAttributes;
using SolveLix.CodeCruiser.ViewModels.Contracts.EditorAttributes;
using SolveLix.CodeCruiser.ViewModels.Contracts.Resources;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.Database.MySQL.Types;
using SolveLix.Database.MySQL.Objects;
using SolveLix.Database.MySQL.Helper;
using System.ComponentModel.DataAnnotations;
using Resources = SolveLix.CodeCruiser.ViewModels.Database.MySQL.Properties.Resources;

namespace SolveLix.CodeCruiser.ViewModels.Database.MySQL
{
    public sealed class MySQLFieldViewModel : DatabaseFieldViewModel<MySQLFieldSettings>
    {
        public MySQLFieldViewModel(IDatabaseFieldSettings model)
            : base(model)
        {
        }

        [Display(ResourceType = typeof(Resources),
            Name = nameof(Resources.ColumnName),
            Description = nameof(Resources.ColumnNameDesc),
            Order = 1)]
        public string Name
        {
            get { return base.Model.Name; }

            set
            {
                // Null or empty names go to ThrowsValidationException before the model is written.
                if (string.IsNullOrEmpty(value))
                {
                   ThrowsValidationException("Name is empty");
                }

                base.Model.Name = value;
                base.OnPropertyChanged(nameof(Name));
            }
        }

        [GUIComboBoxImageValuePair(ItemsSourceBinding = nameof(FieldTypes))]
        [Display(ResourceType = typeof(Resources),
            Name = nameof(Resources.Type),
            Description = nameof(Resources.TypeDesc),
            Order = 1)]
        public MySQLFieldType Type
        {
            get { return base.Model.Type; }

            set
            {
                base.Model.Type = value;
                base.OnPropertyChanged(nameof(Type));
            }
        }

        [System.ComponentModel.Browsable(false)]
        public ImageValuePair<MySQLFieldType>[] FieldTypes
        {
            get { return MySQLImageValuePairs.Instance.FieldTypes; }
        }

        [GUICheckBox]
        [Display(ResourceType = typeof(Resources),
            Name = nameof(Resources.Nullable),
            Description = nameof(Resources.NullableDesc),
            Order = 5)]
        public bool Nullable
        {
            get { return base.Model.Nullable; }
            set
            {
                // The early return keeps OnDataTypeChanged from firing when nothing changes.
                if (base.Model.Nullable == value)
                {
                    return;
                }

                var dt = DataType;
                base.Model.Nullable = value;

                base.OnPropertyChanged(nameof(Nullable));
                // Equal values already returned above, so the old nullability is the negation of
                // the new one; the two flags pass old and new, for example false then true when a
                // column becomes nullable.
                OnDataTypeChanged(dt, DataType, !base.Model.Nullable, base.Model.Nullable);
            }
        }
        [System.ComponentModel.Browsable(false)]
        public SystemTypeDescriptor Descriptor
        {
            get { return Model.Descriptor; }
        }

        /// <summary>
        /// SelectedValuePath is TypeName, so picking a descriptor writes its TypeName into SqlType
        /// while the list shows ScriptName.
        /// </summary>
        [GUIComboBox(ItemsSourceBinding = nameof(Descriptors), SelectedValuePath="TypeName", DisplayMemberPath="ScriptName")]
        [Display(ResourceType = typeof(Resources),
            Name = nameof(Resources.SqlType),
            Description = nameof(Resources.SqlTypeDesc),
            Order = 12)]
        public string SqlType
        {
            get { return Model.SqlType; }
            set
            {
                if (Model.SqlType == value)
                {
                    return;
                }

                var dt = DataType;
                Model.SqlType = value;

                base.OnPropertyChanged(nameof(SqlType));
                // The SQL type decides which sizes apply, so Length, Precision, Scale and
                // Descriptor are refreshed; the numeric boxes are enabled through
                // Descriptor.HasLength, HasPrecision and HasScale.
                base.OnPropertiesChanged(nameof(Length), nameof(Precision), nameof(Scale), nameof(Descriptor));

                // Nullability does not change here, so the same flag is passed as both old and
                // new.
                OnDataTypeChanged(dt, DataType, Model.Nullable, Model.Nullable);
            }
        }

        [GUINumericUpDown(IsEnabledBinding = "Descriptor.HasLength", Min = 0, NumberDigits = 0)]
        [Display(ResourceType = typeof(Resources),
            Name = nameof(Resources.Length),
            Description = nameof(Resources.LengthDesc),
            Order = 15)]
        public double Length
        {
            // A missing length reads as 0.
            get { return Model.Length ?? 0; }
            set
            {
                var dt = DataType;
                // The cast truncates toward zero, so 12.7 is stored as 12.
                Model.Length = (int)value;
                base.OnPropertyChanged(nameof(Length));
                OnDataTypeChanged(dt, DataType, Model.Nullable, Model.Nullable);
            }
        }

        [GUINumericUpDown(IsEnabledBinding = "Descriptor.HasPrecision", Min = 0, Max = byte.MaxValue, NumberDigits = 0)]
        [Display(ResourceType = typeof(Resources),
            Name = nameof(Resources.Precision),
            Description = nameof(Resources.PrecisionDesc),
            Order = 20)]
        public double Precision
        {
            get { return Model.Precision ?? 0; }
            set
            {
                var dt = DataType;
                // The editor limits input to 0 through 255, which fits the byte cast; any fraction
                // is truncated.
                Model.Precision = (byte)value;
                base.OnPropertyChanged(nameof(Precision));
                OnDataTypeChanged(dt, DataType, Model.Nullable, Model.Nullable);
            }
        }

        [GUINumericUpDown(IsEnabledBinding = "Descriptor.HasScale", Min = 0, Max = byte.MaxValue, NumberDigits = 0)]
        [Display(ResourceType = typeof(Resources),
            Name = nameof(Resources.Scale),
            Description = nameof(Resources.ScaleDesc),
            Order = 25)]
        public double Scale
        {
            get { return Model.Scale ?? 0; }
            // Stored into the model as sbyte, with any fraction truncated.
            set { Model.Scale = (sbyte)value; }
        }

        [System.ComponentModel.Browsable(false)]
        public IEnumerable<SystemTypeDescriptor> Descriptors
        {
            get
            {
                // Sorting by ScriptName orders the combo and also decides which descriptor the
                // DataType setter picks first when several fit.
                return MySQLHelper.Types.Descriptors.OrderBy(d => d.ScriptName);
            }
        }

        [System.ComponentModel.Browsable(false)]
        public override DataTypeHandle DataType
        {
            // Only the first of the model's data types serves as the field's DataType.
            get { return base.Model.GetDataTypes().First(); }
            set
            {
                // When the type is unchanged, nothing is pushed and no notifications run.
                if(base.Model.GetDataTypes().First() == value)
                {
                    return;
                }

                var clrType = value.GetClrDataType();

                if(clrType == null)
                {
                    // A handle with no CLR type cannot be mapped to a column, so assignment stops
                    // here before any model change.
                    throw new NotSupportedException("Can't map no CLR type to database field");
                }

                // Only value types carry their nullability into the column: a nullable int handle
                // makes the field nullable through the Nullable setter, while reference types
                // leave Nullable as it is.
                if(clrType.IsValueType())
                {
                    Nullable = value.IsNullable;
                }

                // If the current descriptor, with the field's length, precision and scale, already
                // yields this type's Guid, the SQL type stays; otherwise the first matching
                // descriptor in ScriptName order is chosen, and First throws
                // InvalidOperationException when no descriptor matches.
                if(Descriptor.GetDataTypes(base.Model.Length ?? 0, base.Model.Precision, base.Model.Scale, true).All(dt => dt != value.Guid))
                {
                    // Assigning through the SqlType setter refreshes the dependent properties and
                    // reports the DataType change.
                    SqlType = Descriptors.First(
                        d => d.GetDataTypes(base.Model.Length ?? 0, base.Model.Precision, base.Model.Scale, true).Any(dt => dt == value.Guid)).TypeName;
                }
            }
        }
    }
}
