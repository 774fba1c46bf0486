/*
 * Constants naming a system schema, a name prefix and a files table.
 */
namespace SolveLix.Database.Oracle
{
    public static class OracleDefaults
    {
        public const string SystemSchema = "CCSystem";
        public const string SystemPrefix = "";
        public const string FilesTable = "Files";
    }
}
