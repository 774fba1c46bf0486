namespace SolveLix.Database.MySQL.Objects;

using Database.Objects;

/// <summary>MySQL column</summary>
public sealed class MySQLField(MySQLFieldSettings? settings = null)
    : DatabaseField<MySQLDataObject, MySQLFieldSettings>(settings)
{
    /// <summary>Ordinal position of the column in the loaded catalog</summary>
    public int ColumnId { get; set; } = int.MinValue;
}
