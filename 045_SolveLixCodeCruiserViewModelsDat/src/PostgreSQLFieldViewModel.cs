/*
 * Edits one PostgreSQL column: its name, its kind, whether it is nullable, its SQL type and the
 * length, precision and scale. It also keeps the abstract DataType handle in step with these
 * values. Changes to Nullable or SqlType read DataType before and after the write and pass both to
 * OnDataTypeChanged. Setting DataType runs the other way: it changes Nullable and may pick a new
 * SqlType through those setters, so their notifications run as well. Descriptor, taken from the
 * model, decides whether the length, precision and scale editors are enabled.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using SolveLix.CodeCruiser.ViewModels.Database.PostgreSQL.Properties;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database;
using SolveLix.CodeCruiser.ViewModels.Contracts.EditorAttributes;
using SolveLix.CodeCruiser.ViewModels.Contracts.Resources;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.Objects;
using SolveLix.Database.PostgreSQL.Helper;
using SolveLix.Database.PostgreSQL.Objects;
using SolveLix.Database.PostgreSQL.Types;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels.EditorAttributes;

namespace SolveLix.CodeCruiser.ViewModels.Database.PostgreSQL
{
    public sealed class PostgreSQLFieldViewModel : DatabaseFieldViewModel<PostgreSQLFieldSettings>
    {
        public PostgreSQLFieldViewModel(IDatabaseFieldSettings model) : base(model) { }

        [Display(ResourceType = typeof(Resources), Name = nameof(Resources.ColumnName), Description = nameof(Resources.ColumnNameDesc), Order = 1)]
        public string Name
        {
            get => base.Model.Name;
            set
            {
                if (string.IsNullOrEmpty(value))
                    ThrowsValidationException("Name is empty");

                base.Model.Name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        [GUIComboBoxImageValuePair(ItemsSourceBinding = nameof(FieldTypes))]
        [Display(ResourceType = typeof(Resources), Name = nameof(Resources.Type), Description = nameof(Resources.TypeDesc), Order = 1)]
        public PostgreSQLFieldType Type
        {
            get => base.Model.Type;
            set
            {
                base.Model.Type = value;
                OnPropertyChanged(nameof(Type));
            }
        }
        [Browsable(false)]
        public ImageValuePair<PostgreSQLFieldType>[] FieldTypes => PostgreSQLImageValuePairs.Instance.FieldTypes;

        [GUICheckBox]
        [Display(ResourceType = typeof(Resources), Name = nameof(Resources.Nullable), Description = nameof(Resources.NullableDesc), Order = 5)]
        public bool Nullable
        {
            get => base.Model.Nullable;
            set
            {
                // Returns early so that setting the same value raises no notifications and no data
                // type change.
                if (base.Model.Nullable == value)
                    return;

                // DataType comes from the model's current settings, so it is read before the write
                // to capture the handle as it was.
                var oldValue = DataType;
                base.Model.Nullable = value;
                OnPropertyChanged(nameof(Nullable));
                OnDataTypeChanged(oldValue, DataType, !base.Model.Nullable, base.Model.Nullable);
            }
        }

        [GUIComboBox(ItemsSourceBinding = nameof(Descriptors), SelectedValuePath = nameof(SystemTypeDescriptor.TypeName), DisplayMemberPath = nameof(SystemTypeDescriptor.ScriptName))]
        [Display(ResourceType = typeof(Resources), Name = nameof(Resources.SqlType), Description = nameof(Resources.SqlTypeDesc), Order = 12)]
        public string SqlType
        {
            get => base.Model.SqlType;
            set
            {
                if (base.Model.SqlType == value)
                    return;

                var oldValue = DataType;
                base.Model.SqlType = value;
                OnPropertyChanged(nameof(SqlType));
                // A new SQL type can change the Descriptor and so which of length, precision and
                // scale apply, so all of them are raised for the IsEnabledBinding paths such as
                // Descriptor.HasLength.
                OnPropertiesChanged(nameof(Length), nameof(Precision), nameof(Scale), nameof(Descriptor));
                OnDataTypeChanged(oldValue, DataType, base.Model.Nullable, base.Model.Nullable);
            }
        }

        [GUINumericUpDown(IsEnabledBinding = "Descriptor.HasLength", Min = 0, NumberDigits = 0)]
        [Display(ResourceType = typeof(Resources), Name = nameof(Resources.Length), Description = nameof(Resources.LengthDesc), Order = 15)]
        public double Length
        {
            // A null length in the model is shown as 0, and the cast truncates, so 12.7 is stored
            // as 12.
            get => base.Model.Length ?? 0;
            set => base.Model.Length = (int)value;
        }

        [GUINumericUpDown(IsEnabledBinding = "Descriptor.HasPrecision", Min = 0, Max = 255, NumberDigits = 0)]
        [Display(ResourceType = typeof(Resources), Name = nameof(Resources.Precision), Description = nameof(Resources.PrecisionDesc), Order = 20)]
        public double Precision
        {
            get => base.Model.Precision ?? 0;
            // Precision is stored as a byte, which matches the editor range of 0 to 255.
            set => base.Model.Precision = (byte) value;
        }

        [GUINumericUpDown(IsEnabledBinding = "Descriptor.HasScale", Min = 0, Max = 255, NumberDigits = 0)]
        [Display(ResourceType = typeof(Resources), Name = nameof(Resources.Scale), Description = nameof(Resources.ScaleDesc), Order = 25)]
        public double Scale
        {
            get => base.Model.Scale ?? 0;
            set => base.Model.Scale = (sbyte) value;
        }

        [Browsable(false)]
        public SystemTypeDescriptor Descriptor => base.Model.Descriptor;

        [Browsable(false)]
        public override DataTypeHandle DataType
        {
            // The handle is the first data type the model reports, and First throws if the model
            // reports none.
            get => base.Model.GetDataTypes().First();
            set
            {
                if (base.Model.GetDataTypes().First() == value)
                    return;

                // A handle that maps to no CLR type is rejected before any setting changes.
                var typeDataType = value.GetClrDataType();
                if (typeDataType == null)
                    throw new NotSupportedException("Can't map no CLR type to database field");

                // Only value types copy nullability from the handle, and they do it through the
                // Nullable setter, so its notifications and data type event fire too.
                if (typeDataType.IsValueType(null))
                    Nullable = value.IsNullable;

                // If the current descriptor, with the current length, precision and scale, cannot
                // produce the handle's Guid, the first descriptor in ScriptName order that can is
                // chosen. For example, if "int4" and "int8" both match, "int4" wins. First throws
                // if no descriptor matches.
                if (Descriptor.GetDataTypes(base.Model.Length ?? 0, base.Model.Precision, base.Model.Scale).All(dt => dt != value.Guid))
                    SqlType = Descriptors.First(d => d.GetDataTypes(base.Model.Length ?? 0, base.Model.Precision, base.Model.Scale).Any(dt => dt == value.Guid)).TypeName;
            }
        }

        [Browsable(false)]
        public System.Collections.Generic.IEnumerable<SystemTypeDescriptor> Descriptors => PostgreSQLHelper.Types.Descriptors.OrderBy(d => d.ScriptName);
    }
}
