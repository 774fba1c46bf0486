/*
 * Shared constants, such as the default name of an identifier column.
 */
namespace SolveLix.CodeCruiser.Data.Contracts
{
    public static class Constants
    {
        public const string DefaultIdColumnName = "Id";
    }
}
