namespace SolveLix.Database.MySQL.Objects;

using Database.Objects;

/// <summary>MySQL index; only the primary key is loaded</summary>
public sealed class MySQLDataObjectIndex : DatabaseDataObjectIndex<MySQLDataObjectIndexSettings, MySQLDataObject, MySQLField>
{
    /// <summary>Ctor</summary>
    public MySQLDataObjectIndex(params MySQLField[] fields) : base(fields) { }

    /// <summary>Ctor</summary>
    public MySQLDataObjectIndex(MySQLDataObjectIndexSettings settings, params MySQLField[] fields) : base(settings, fields) { }

    /// <summary>Id of the index within its object in the loaded catalog</summary>
    public int IndexId { get; set; }
}
