/*
 * Fixed names for the system audit log: the entity name, table name, schema and display name.
 */
namespace SolveLix.CodeCruiser.Data.Contracts.DataObjects
{
    public static class SysAuditLogNames
    {
        public const string EntityName = "SysAuditLog";
        public const string TableName = "audit_log";
        public const string Schema = "cc_system";
        public const string DisplayName = "Audit log";
    }
}
