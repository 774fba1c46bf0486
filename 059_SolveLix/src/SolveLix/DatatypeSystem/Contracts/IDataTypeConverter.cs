namespace SolveLix.DatatypeSystem.Contracts
{
    /// <summary>
    /// Interface describes a Datatype convertor.
    /// </summary>
    public interface IDataTypeConverter
    {
        /// <summary>
        /// From DataType
        /// </summary>
        DataTypeDescriptor From { get; }

        /// <summary>
        /// To DataType
        /// </summary>
        DataTypeDescriptor To { get; }

        /// <summary>
        /// Converts a value
        /// </summary>
        object? Convert(object? value);
    }
}
