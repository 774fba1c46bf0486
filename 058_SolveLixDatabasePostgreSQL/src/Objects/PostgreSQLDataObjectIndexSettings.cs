/*
 * Holds PostgreSQL index settings on top of the shared index settings and reports whether the
 * index name is left to the database. Clone goes through the base copy constructor.
 */
using System;
using System.Text.Json.Serialization;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.Objects;

namespace SolveLix.Database.PostgreSQL.Objects;

[Serializable]
public sealed class PostgreSQLDataObjectIndexSettings : DatabaseDataObjectIndexSettings, IConstraintSettings
{
    public PostgreSQLDataObjectIndexSettings()
    {
    }

    private PostgreSQLDataObjectIndexSettings(PostgreSQLDataObjectIndexSettings origin) : base(origin)
    {
    }

    /// <summary>
    /// True when Name is null or empty; it is computed on read and kept out of JSON.
    /// </summary>
    [JsonIgnore] public bool IsSystemNamed => string.IsNullOrEmpty(Name);

    [JsonIgnore] public override DatabasePlatform Platform => PostgreSQLPlatformManager.Platform;

    public override IDatabaseDataObjectIndexSettings Clone()
    {
        return new PostgreSQLDataObjectIndexSettings(this);
    }
}
