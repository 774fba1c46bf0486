/*
 * Looks up the value format for a data type handle.
 */
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Formatting
{
    public interface IValueFormattingManager
    {
        IValueFormatting GetFormat(DataTypeHandle dataType);
    }
}
