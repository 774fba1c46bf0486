namespace SolveLix.Database.MySQL.Objects;

using Contracts.Objects;
using Database.Objects;

/// <summary>MySQL table or view</summary>
public sealed class MySQLDataObject : DatabaseDataObject<MySQLDataObjectSettings, MySQLField, MySQLDataObjectIndex>
{
    /// <summary>Ctor</summary>
    public MySQLDataObject(MySQLDataObjectSettings? settings = null) : base(settings) { }

    /// <summary>Id of the object in the loaded catalog (schema and name)</summary>
    public string ObjectId { get; set; }

    /// <summary>Only tables take relations and indexes.</summary>
    public override bool SupportRelations => Settings.Type == MySQLDataObjectType.Table;

    /// <inheritdoc />
    public override bool SupportIndexes => Settings.Type == MySQLDataObjectType.Table;

    /// <inheritdoc />
    public override bool IsSystem(IDatabaseConnectionSettings databaseConnectionSettings)
        => databaseConnectionSettings.IsSystem(Settings.Schema, Settings.Name);
}
