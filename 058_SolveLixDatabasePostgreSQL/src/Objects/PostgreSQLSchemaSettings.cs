/*
 * Holds PostgreSQL schema-level settings. It adds only the fixed PostgreSQL platform, kept out of
 * JSON, and a Clone that copies the base values through the private constructor.
 */
using System.Text.Json.Serialization;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.Objects;

namespace SolveLix.Database.PostgreSQL.Objects;

public sealed class PostgreSQLSchemaSettings: DatabaseSchemaSettings
{
    public PostgreSQLSchemaSettings()
    {
    }

    private PostgreSQLSchemaSettings(PostgreSQLSchemaSettings origin) : base(origin)
    {
    }

    [JsonIgnore]
    public override DatabasePlatform Platform => PostgreSQLPlatformManager.Platform;

    public override IDatabaseSchemaSettings Clone()
    {
        return new PostgreSQLSchemaSettings(this);
    }
}
