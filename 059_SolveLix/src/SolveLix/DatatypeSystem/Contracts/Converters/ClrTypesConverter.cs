/*
 * Converts values between two data types using the standard component-model TypeConverter for the
 * target CLR type. When that converter cannot accept the source type, or throws while converting,
 * the input value is returned unchanged.
 */
using System;
using System.ComponentModel;


namespace SolveLix.DatatypeSystem.Contracts.Converters
{
    public sealed class ClrTypesConverter : DataTypeConverter
    {
        /// <summary>
        /// This converter is resolved once in the constructor from the target's CLR type. Every
        /// Convert call checks the source type against it again.
        /// </summary>
        private readonly TypeConverter _converter;

        public ClrTypesConverter(DataTypeDescriptor @from, DataTypeDescriptor to) : base(@from, to)
        {
            _converter = TypeDescriptor.GetConverter(to.GetClrType());
        }

        public bool IsValid()
        {
            return _converter.CanConvertFrom(From.GetClrType());
        }
        public override object? Convert(object? value)
        {
            if (!IsValid())
            {
                return value;
            }

            try
            {
                return _converter.ConvertFrom(value);
            }
            catch
            {
                // Just cannot convert;
                return value;
            }
        }
    }
}
