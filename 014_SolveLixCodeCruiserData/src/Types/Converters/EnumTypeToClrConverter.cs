/*
 * Converts an enum constant string back to its underlying CLR value, the reverse of
 * ClrToEnumTypeConverter.
 */
using System;
using System.Linq;
using SolveLix.Common;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.DatatypeSystem.Contracts.Converters;

namespace SolveLix.CodeCruiser.Data.Types.Converters;

public class EnumTypeToClrConverter : DataTypeConverter
{
    public EnumTypeToClrConverter(DataTypeDescriptor from, DataTypeDescriptor to) : base(from, to)
    {
        EnumType = (EnumType)((EnumDataType)From.Type).Enum;
        ClrType = to.GetClrType();
    }

    private EnumType EnumType { get; set; }

    private Type ClrType { get; set; }

    public override object Convert(object value)
    {
        // Null and any non-string input both yield null.
        string constValue = value as string;
        if (constValue == null)
        {
            return null;
        }

        // Matches the member by exact string equality on ConstantValue. An unknown constant yields
        // GetDefault of the target CLR type.
        var enumTypeValue = EnumType.Values.FirstOrDefault(v => v.ConstantValue == constValue);
        return enumTypeValue != null ? enumTypeValue.Value.Value : ClrType.GetDefault();
    }
}
