namespace SolveLix.Database.MySQL.Objects;

using Database.Objects;

/// <summary>MySQL foreign key</summary>
public sealed class MySQLDataObjectRelation(MySQLDataObjectRelationSettings? settings = null)
    : DatabaseDataObjectRelation<MySQLDataObjectRelationSettings, MySQLDataObject, MySQLField>(settings)
{
    /// <summary>Id of the constraint in the loaded catalog</summary>
    public string Id { get; set; }
}
