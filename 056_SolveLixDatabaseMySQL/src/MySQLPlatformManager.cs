/*
 * Serves as the MySQL entry point of the database layer: a stateless factory that hands out
 * settings, schema objects, loaders, query contexts, script engines and JSON converters for this
 * platform. Callers pass platform-neutral interfaces, and the Create overloads cast them to the
 * MySQL concrete classes, so only MySQL settings and objects may be given. Connection-based
 * factories read the connection string on each call and build fresh instances. The static Platform
 * descriptor is shared with MySQLScriptManager.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

using SolveLix.Common.Serialization;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.Contracts.ObjectProperties;
using SolveLix.Database.MySQL.Engine;
using SolveLix.Database.MySQL.ObjectProperties;
using SolveLix.Database.MySQL.Objects;
using SolveLix.Dapper;
using SolveLix.Services.Contracts.ExceptionJournal;
using MySql.Data.MySqlClient;

namespace SolveLix.Database.MySQL;

public sealed class MySQLPlatformManager : IDatabasePlatformManager, IDatabaseItem
{
    public const string ImageGroupName = "db-MySQL";

    /// <summary>
    /// The image link is built through GetImageLink, which gives "db-MySQL|platform".
    /// </summary>
    public static readonly DatabasePlatform Platform = new(
        "MySQL",
        "MySQL",
        GetImageLink("platform"));

    /// <summary>
    /// Returns null for a null or empty image name; otherwise it joins the group name and the image
    /// with a vertical bar.
    /// </summary>
    private static string? GetImageLink(string? image)
    {
        return string.IsNullOrEmpty(image) ?
            null :
            $"{ImageGroupName}|{image}";
    }

    public static IObjectPropertyDescriptors ObjectPropertyDescriptors = new MySQLPropertyDescriptors();

    DatabasePlatform IDatabaseItem.Platform => Platform;
    IObjectPropertyDescriptors IDatabasePlatformManager.ObjectPropertyDescriptors => ObjectPropertyDescriptors;

    public IDatabaseDataObjectSettings CreateDataObjectSettings()
    {
        return new MySQLDataObjectSettings();
    }

    public IDatabaseConnectionSettings CreateConnectionSettings()
    {
        return new MySQLConnectionSettings();
    }

    public IDatabaseLoadManager CreateLoadManager(IDatabaseConnectionSettings connection)
    {
        // The query context and the load filter are both derived from the same connection
        // settings.
        return new MySQLDatabaseLoadManager(CreateDbQuery(connection), MySQLDatabaseLoadFilter.Create(connection));
    }

    public IDbQuery CreateDbQuery(IDatabaseConnectionSettings connection)
    {
        // Each call constructs a new context over the connection string, with the empty exception
        // log service as its exception log.
        return new DbContext<MySqlConnection>(EmptyExceptionLogService.Instance, connection.ConnectionString);
    }

    public IDatabaseSystemInitializationManager CreateSystemInitializationManager(IDatabaseConnectionSettings connection)
    {
        return new MySQLDatabaseSystemInitializationManager(connection);
    }

    /// <summary>
    /// Created once per manager instance and returned on every read.
    /// </summary>
    public IDatabasePlatformFeatures Features { get; } = new MySQLDatabasePlatformFeatures();

    public IDatabaseSchema Create(IEnumerable<IDatabaseDataObject> objects, IEnumerable<IDatabaseDataObjectRelation> relations)
    {
        // Cast is deferred, so an element that is not a MySQL object throws InvalidCastException
        // only when the schema enumerates it.
        return new MySQLSchema(objects.Cast<MySQLDataObject>(), relations.Cast<MySQLDataObjectRelation>());
    }

    public IDatabaseDataObject Create(IDatabaseDataObjectSettings settings)
    {
        // This is an explicit cast, so settings from another platform throw InvalidCastException
        // rather than yielding null.
        return new MySQLDataObject((MySQLDataObjectSettings)settings);
    }

    public IDatabaseField Create(IDatabaseFieldSettings settings)
    {
        return new MySQLField((MySQLFieldSettings)settings);
    }

    public IDatabaseDataObjectIndex Create(IDatabaseDataObjectIndexSettings settings)
    {
        return new MySQLDataObjectIndex((MySQLDataObjectIndexSettings)settings, []);
    }

    public IDatabaseDataObjectRelation Create(IDatabaseDataObjectRelationSettings settings)
    {
        return new MySQLDataObjectRelation((MySQLDataObjectRelationSettings)settings);
    }

    public IScriptEngine CreateScriptEngine(IDatabaseConnectionSettings connection, IScriptEngineLogger? scriptEngineLogger = null)
    {
        // A null logger is replaced by the empty logger instance, so the engine always receives
        // one.
        return new MySQLScriptEngine(connection.ConnectionString, scriptEngineLogger ?? EmptyScriptEngineLogger.Instance);
    }

    /// <summary>
    /// The expression body builds a new array on each read. Each converter pairs a settings
    /// interface with its MySQL class.
    /// </summary>
    public JsonConverter[] JsonConverters =>
    [
        ConcreteJsonConverter<IDatabaseConnectionSettings, MySQLConnectionSettings>.Instance,
        ConcreteJsonConverter<IDatabaseSchemaSettings, MySQLSchemaSettings>.Instance,
        ConcreteJsonConverter<IDatabaseDataObjectSettings, MySQLDataObjectSettings>.Instance,
        ConcreteJsonConverter<IDatabaseFieldSettings, MySQLFieldSettings>.Instance,
        ConcreteJsonConverter<IDatabaseDataObjectIndexSettings, MySQLDataObjectIndexSettings>.Instance,
        ConcreteJsonConverter<IDatabaseDataObjectRelationSettings, MySQLDataObjectRelationSettings>.Instance
    ];
}
