/*
 * Immutable identity of a database object: a schema name, an object name, and an optional field
 * name when it points at one field.
 */
namespace SolveLix.Database.Contracts
{
    public sealed class DbObject : IDbObject
    {
        public DbObject(string schemaName, string objectName, string? fieldName = default)
        {
            SchemaName = schemaName;
            ObjectName = objectName;
            FieldName = fieldName;
        }

        public string SchemaName { get; private set; }
        public string ObjectName { get; private set; }
        public string? FieldName { get; private set; }

        /// <summary>
        /// Shared sentinel whose three names are all null.
        /// </summary>
        public static readonly DbObject Empty = new DbObject(null!, null!, null);
    }
}
