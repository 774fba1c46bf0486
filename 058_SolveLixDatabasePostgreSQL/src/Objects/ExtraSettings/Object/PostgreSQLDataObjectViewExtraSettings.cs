/*
 * Holds the settings of a view: its nullable SQL body. Clone copies the body through the private
 * copy constructor, and Type always reports View.
 */
using System;
using System.Text.Json.Serialization;
using SolveLix.Database.Contracts.Serialization;

namespace SolveLix.Database.PostgreSQL.Objects.ExtraSettings.Object;

[Serializable]
public sealed class PostgreSQLDataObjectViewExtraSettings: IPostgreSQLDataObjectExtraSettings
{
    private string? _body;

    public PostgreSQLDataObjectViewExtraSettings()
    {
    }

    private PostgreSQLDataObjectViewExtraSettings(PostgreSQLDataObjectViewExtraSettings origin)
    {
        _body = origin._body;
    }

    public PostgreSQLDataObjectType Type => PostgreSQLDataObjectType.View;
    
    /// <summary>
    /// The body goes through this custom JSON converter attribute instead of plain string
    /// serialization.
    /// </summary>
    [ViewBodySeparateFileStringJsonConverter]
    public string? Body
    {
        get => _body; 
        set => _body = value;
    }

    public IPostgreSQLDataObjectExtraSettings Clone()
    {
        return new PostgreSQLDataObjectViewExtraSettings(this);
    }
}
