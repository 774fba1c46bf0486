/*
 * Represents one PostgreSQL table or view in the model, built on the shared data object base with
 * PostgreSQL settings, fields and indexes. ObjectId holds a numeric id. Relations and indexes are
 * allowed only for tables, and the system check is passed to the connection settings.
 */
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.Objects;

namespace SolveLix.Database.PostgreSQL.Objects;

public sealed class PostgreSQLDataObject : DatabaseDataObject<
    PostgreSQLDataObjectSettings,
    PostgreSQLField,
    PostgreSQLDataObjectIndex>
{
    public PostgreSQLDataObject(PostgreSQLDataObjectSettings? settings = null) : base(settings)
    {
    }

    public int ObjectId { get; set; }

    /// <summary>
    /// Both flags follow Settings.Type, so a View reports false for relations and indexes.
    /// </summary>
    public override bool SupportRelations => Settings.Type == PostgreSQLDataObjectType.Table;
    public override bool SupportIndexes => Settings.Type == PostgreSQLDataObjectType.Table;

    public override bool IsSystem(IDatabaseConnectionSettings databaseConnectionSettings)
    {
        // Passes on the schema and object name, and the connection settings decide the result.
        return databaseConnectionSettings.IsSystem(Settings.Schema, Settings.Name);
    }
}
