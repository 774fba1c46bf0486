/*
 * Abstract base for data type converters. It fixes the source and target descriptors at
 * construction, and subclasses supply only the value conversion.
 */
namespace SolveLix.DatatypeSystem.Contracts.Converters
{
    public abstract class DataTypeConverter : IDataTypeConverter
    {
        public abstract object? Convert(object? value);

        protected DataTypeConverter(DataTypeDescriptor @from, DataTypeDescriptor to)
        {
            From = from;
            To = to;
        }

        public DataTypeDescriptor From { get; private set; }

        public DataTypeDescriptor To { get; private set; }
    }
}
