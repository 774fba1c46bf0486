/*
 * Marks a data object as a table; it carries no data of its own, so Clone only produces a new
 * instance with the Table type.
 */
using System;
using System.Text.Json.Serialization;

namespace SolveLix.Database.PostgreSQL.Objects.ExtraSettings.Object;

[Serializable]
public sealed class PostgreSQLDataObjectTableExtraSettings: IPostgreSQLDataObjectExtraSettings
{
    public PostgreSQLDataObjectTableExtraSettings()
    {
    }

    private PostgreSQLDataObjectTableExtraSettings(PostgreSQLDataObjectTableExtraSettings origin)
    {
    }
    
    public PostgreSQLDataObjectType Type => PostgreSQLDataObjectType.Table;
    
    public IPostgreSQLDataObjectExtraSettings Clone()
    {
        return new PostgreSQLDataObjectTableExtraSettings(this);
    }
}
