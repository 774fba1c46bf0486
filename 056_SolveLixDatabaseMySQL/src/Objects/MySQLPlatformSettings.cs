/*
 * Holds the MySQL platform's catalog-to-schema translation mode, which is SingleDatabase for new
 * instances. Clone copies that single value.
 */
namespace SolveLix.Database.MySQL.Objects;

using Database.Contracts;
using Database.Contracts.Objects;
using System;

/// <summary>Database connection settings</summary>
[Serializable]
public sealed class MySQLPlatformSettings : IDatabasePlatformSettings
{
    /// <summary>Ctor</summary>
    public MySQLPlatformSettings() { SchemaTranslation = CatalogSchemaTranslation.SingleDatabase; }

    /// <summary>
    /// Used by Clone. SchemaTranslation is the only state to copy.
    /// </summary>
    private MySQLPlatformSettings(MySQLPlatformSettings orig) { SchemaTranslation = orig.SchemaTranslation; }

    /// <inheritdoc />
    public CatalogSchemaTranslation SchemaTranslation { get; set; }

    /// <inheritdoc />
    public IDatabasePlatformSettings Clone() => new MySQLPlatformSettings(this);
}
