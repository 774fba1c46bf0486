/*
 * SQL database kinds; None, as 0, is the default when unset.
 */
namespace SolveLix.CodeCruiser.Export.Data.Contracts.Transformation
{
    public enum SQLPlatformTypes
    {
        None,
        MSSQL,
        PostgreSQL,
        Oracle,
        MySql
    }
}
