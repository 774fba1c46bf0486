/*
 * Read-only identity of a database object by schema and object name, with an optional field name.
 */
namespace SolveLix.Database.Contracts
{
    public interface IDbObject
    {
        string SchemaName { get; }
        string ObjectName { get; }
        string? FieldName { get; }
    }
}
