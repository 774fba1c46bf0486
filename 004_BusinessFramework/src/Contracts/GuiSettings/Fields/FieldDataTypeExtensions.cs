/*
 * Maps each FieldDataType member to the CLR type that holds its values.
 */
using System;
namespace BusinessFramework.Contracts.GuiSettings.Fields
{
    public static class FieldDataTypeExtensions
    {
        public static Type ToType(this FieldDataType type)
        {
            switch (type)
            {
                // None has no CLR type, so the result is null and callers must check it before
                // use.
                case FieldDataType.None:
                    return null;
                case FieldDataType.Bool:
                    return typeof(bool);
                case FieldDataType.String:
                    return typeof(string);
                case FieldDataType.Integer:
                    return typeof(int);
                // Float maps to double, not float.
                case FieldDataType.Float:
                    return typeof(double);
                case FieldDataType.Decimal:
                    return typeof(decimal);
                case FieldDataType.DateTime:
                    return typeof(DateTime);
                case FieldDataType.DateTimeOffset:
                    return typeof(DateTimeOffset);
                case FieldDataType.Guid:
                    return typeof(Guid);
                // Images are carried as raw byte arrays.
                case FieldDataType.Image:
                    return typeof(byte[]);
                default:
                    // Any value without a case here throws, including an integer cast to the enum,
                    // for example (FieldDataType)99.
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }
    }
}
