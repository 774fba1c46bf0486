/*
 * Supplies the PostgreSQL side of the database platform abstraction. A platform manager hands out
 * settings objects, schema, object, field, index and relation instances, a Dapper query context
 * over Npgsql, a load manager built on that context, and a script engine, all driven by the same
 * connection settings. The Create overloads downcast interface settings to the PostgreSQL concrete
 * classes, so callers must pass objects built for this platform. The JSON converter list pairs
 * each settings interface with its PostgreSQL class. A script manager fills system schema and
 * prefix placeholders into script templates, and an extension method registers the compare,
 * platform and script managers as singletons.
 */
using SolveLix.Common.Serialization;
using SolveLix.Database.Compare;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.Contracts.ObjectProperties;
using SolveLix.Database.PostgreSQL.Compare;
using SolveLix.Database.PostgreSQL.Engine;
using SolveLix.Database.PostgreSQL.ObjectProperties;
using SolveLix.Database.PostgreSQL.Objects;
using SolveLix.Database.Types;
using SolveLix.Services.Contracts.ExceptionJournal;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;


namespace SolveLix.Database.PostgreSQL
{
    public sealed class PostgreSQLPlatformManager : IDatabasePlatformManager
    {
        /// <summary>
        /// Constant, so it is set before the static Platform initializer calls GetImageLink.
        /// </summary>
        public const string ImageGroupName = "db-PostgreSQL";
        public static readonly DatabasePlatform Platform
            = new DatabasePlatform("PostgreSQL", "PostgreSQL", GetImageLink("platform"));

        public static readonly IObjectPropertyDescriptors ObjectPropertyDescriptors
            = new PostgreSQLPropertyDescriptors();

        /// <summary>
        /// Builds "group|image" links, for example "platform" gives "db-PostgreSQL|platform"; a
        /// null or empty image yields null rather than a link.
        /// </summary>
        private static string? GetImageLink(string? image)
        {
            return string.IsNullOrEmpty(image) ? null : $"{ImageGroupName}|{image}";
        }
        /// <summary>
        /// Both explicit interface members return the shared static instances, so every manager
        /// exposes the same Platform and descriptor objects.
        /// </summary>
        DatabasePlatform IDatabaseItem.Platform => Platform;

        IObjectPropertyDescriptors IDatabasePlatformManager.ObjectPropertyDescriptors => ObjectPropertyDescriptors;

        public IDatabaseDataObjectSettings CreateDataObjectSettings()
        {
            return new PostgreSQLDataObjectSettings();
        }

        public IDatabaseConnectionSettings CreateConnectionSettings()
        {
            return new PostgreSQLConnectionSettings();
        }

        /// <summary>
        /// Each call builds a new query context through CreateDbQuery, so load managers do not
        /// share a context.
        /// </summary>
        public IDatabaseLoadManager CreateLoadManager(IDatabaseConnectionSettings connection)
        {
            return new PostgreSQLDatabaseLoadManager(CreateDbQuery(connection));
        }

        public IDbQuery CreateDbQuery(IDatabaseConnectionSettings connection)
        {
            // The connection string is taken from the settings unchanged; each call returns a new
            // context.
            return new Dapper.DbContext<NpgsqlConnection>(EmptyExceptionLogService.Instance,
                connection.ConnectionString, false);
        }

        public IDatabaseSystemInitializationManager CreateSystemInitializationManager(IDatabaseConnectionSettings connection)
        {
            return new PostgreSQLDatabaseSystemInitializationManager();
        }

        /// <summary>
        /// Cast is deferred, so an element of another platform throws InvalidCastException only
        /// when the schema enumerates it, not during this call.
        /// </summary>
        public IDatabaseSchema Create(IEnumerable<IDatabaseDataObject> objects, IEnumerable<IDatabaseDataObjectRelation> relations)
        {
            return new PostgreSQLSchema(objects.Cast<PostgreSQLDataObject>(),
                relations.Cast<PostgreSQLDataObjectRelation>());
        }

        public IDatabaseDataObject Create(IDatabaseDataObjectSettings settings)
        {
            // The direct cast throws InvalidCastException at once if the settings belong to
            // another platform; the Create overloads below behave the same way.
            return new PostgreSQLDataObject((PostgreSQLDataObjectSettings)settings);
        }

        public IDatabaseField Create(IDatabaseFieldSettings settings)
        {
            return new PostgreSQLField((PostgreSQLFieldSettings)settings);
        }

        public IDatabaseDataObjectIndex Create(IDatabaseDataObjectIndexSettings settings)
        {
            return new PostgreSQLDataObjectIndex((PostgreSQLDataObjectIndexSettings)settings, []);
        }

        public IDatabaseDataObjectRelation Create(IDatabaseDataObjectRelationSettings settings)
        {
            return new PostgreSQLDataObjectRelation((PostgreSQLDataObjectRelationSettings)settings);
        }

        public IScriptEngine CreateScriptEngine(IDatabaseConnectionSettings connection,
            IScriptEngineLogger? scriptEngineLogger = null)
        {
            // A null logger is replaced by the empty logger instance, so the engine always
            // receives a non-null logger.
            return new PostgreSQLScriptEngine(connection.ConnectionString, scriptEngineLogger ?? EmptyScriptEngineLogger.Instance);
        }

        /// <summary>
        /// Expression-bodied, so each read builds a new array of converters.
        /// </summary>
        public JsonConverter[] JsonConverters => 
        [
            ConcreteJsonConverter<IDatabaseConnectionSettings, PostgreSQLConnectionSettings>.Instance,
            ConcreteJsonConverter<IDatabaseSchemaSettings, PostgreSQLSchemaSettings>.Instance,
            ConcreteJsonConverter<IDatabaseDataObjectSettings, PostgreSQLDataObjectSettings>.Instance,
            ConcreteJsonConverter<IDatabaseFieldSettings, PostgreSQLFieldSettings>.Instance,
            ConcreteJsonConverter<IDatabaseDataObjectIndexSettings, PostgreSQLDataObjectIndexSettings>.Instance,
            ConcreteJsonConverter<IDatabaseDataObjectRelationSettings, PostgreSQLDataObjectRelationSettings>.Instance,
        ];

        /// <summary>
        /// Created once per manager; since the manager is registered as a singleton, one features
        /// object is normally shared.
        /// </summary>
        public IDatabasePlatformFeatures Features { get; } = new PostgreSQLDatabasePlatformFeatures();
    }

    public class PostgreSQLScriptManager : DatabaseScriptManager<PostgreSQLSchema>
    {
        public override DatabasePlatform Platform => PostgreSQLPlatformManager.Platform;

        public override string? Generate(PostgreSQLSchema schema, IDatabaseConnectionSettings databaseConnectionSettings)
        {
            return null;
        }

        /// <summary>
        /// GetSystemNamespace returns a pair whose first item replaces the schema placeholder and
        /// whose second replaces the prefix placeholder; the cast throws for non-PostgreSQL
        /// settings.
        /// </summary>
        public override string Transform(string scriptTemplate, IDatabaseConnectionSettings databaseConnectionSettings)
        {
            var systemSchema = ((PostgreSQLConnectionSettings)databaseConnectionSettings).
                  GetSystemNamespace();

            // Replace is ordinal and case-sensitive and replaces every occurrence; with the pair
            // ("sys", "x_"), "%%SYSTEM_SCHEMA%%.%%SYSTEM_PREFIX%%log" becomes "sys.x_log".
            scriptTemplate = scriptTemplate.Replace("%%SYSTEM_SCHEMA%%", systemSchema.Item1);
            scriptTemplate = scriptTemplate.Replace("%%SYSTEM_PREFIX%%", systemSchema.Item2);
            return scriptTemplate;
        }
    }

    public static class DatabasePostgreSQLDependencyExtensions
    {
        /// <summary>
        /// Add does not check for existing entries, so calling this twice registers duplicates; a
        /// single-service resolve then returns the last registration.
        /// </summary>
        public static void AddDatabasePostgreSQLDependencies(this IServiceCollection services)
        {
            services.Add(new ServiceDescriptor(typeof(IDatabaseCompareManager), typeof(PostgreSQLCompareManager), ServiceLifetime.Singleton));
            services.Add(new ServiceDescriptor(typeof(IDatabasePlatformManager), typeof(PostgreSQLPlatformManager), ServiceLifetime.Singleton));
            services.Add(new ServiceDescriptor(typeof(IDatabaseScriptManager), typeof(PostgreSQLScriptManager), ServiceLifetime.Singleton));
        }
    }
}
