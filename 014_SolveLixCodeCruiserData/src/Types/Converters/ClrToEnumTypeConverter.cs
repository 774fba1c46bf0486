/*
 * Converts a CLR value into an enum type's constant, adding a member on the fly when no existing
 * one holds that value.
 */
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.DatatypeSystem.Contracts.Converters;

namespace SolveLix.CodeCruiser.Data.Types.Converters;

public class ClrToEnumTypeConverter : DataTypeConverter
{
    public ClrToEnumTypeConverter(DataTypeDescriptor from, DataTypeDescriptor to) : base(from, to)
    {
        // The target descriptor's type must be an EnumDataType wrapping an EnumType, or the casts
        // throw.
        EnumType = (EnumType)((EnumDataType)To.Type).Enum;
    }

    private EnumType EnumType { get; set; }

    public override object Convert(object value)
    {
        if (value == null)
        {
            return null;
        }

        var enumTypeValue = EnumType.Values.FirstOrDefault(v => object.Equals(v.Value.Value, value));
        if (enumTypeValue == null)
        {
            // Unmatched values grow the enum. For example, 7 with no member holding 7 adds
            // "Value_7", and later calls with 7 find that member.
            enumTypeValue = new EnumTypeValue()
            {
                Name = "Value_" + value?.ToString(),
                Value = new ConstantInputValue(From.Handle, value)
            };
            EnumType.Values.Add(enumTypeValue);
        }
        return enumTypeValue.ConstantValue;
    }
}
