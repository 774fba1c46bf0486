/*
 * Supplies the MSSQL implementation of the platform contract: shared static platform and property
 * descriptors, factories that build query contexts, load managers and script engines from
 * connection settings, and Create overloads that turn settings into MSSQL schema, object, field,
 * index and relation objects. The JSON converters map each settings interface to its MSSQL class,
 * which is the concrete type those Create casts require.
 */
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.Contracts.ObjectProperties;
using SolveLix.Database.MSSQL.Engine;
using SolveLix.Database.MSSQL.ObjectProperties;
using SolveLix.Database.MSSQL.Objects;
using SolveLix.Dapper;
using SolveLix.Services.Contracts.ExceptionJournal;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text.Json.Serialization;
using SolveLix.Common.Serialization;

namespace SolveLix.Database.MSSQL
{
    public sealed class MSSQLPlatformManager : IDatabasePlatformManager
    {
        /// <summary>
        /// Built during static initialization through GetImageLink, so the image link is
        /// "db-mssql|platform". ImageGroupName is a const, so it already has its value here even
        /// though it is declared after this field.
        /// </summary>
        public static readonly DatabasePlatform Platform = new DatabasePlatform("MSSQL", "Microsoft SQL Server", GetImageLink("platform"));

        public const string ImageGroupName = "db-mssql";

        private static string GetImageLink(string image)
        {
            // A null or empty image name yields null instead of a link that would hold only the
            // group prefix.
            if (string.IsNullOrEmpty(image)) return null;

            return $"{ImageGroupName}|{image}";
        }

        public static readonly IObjectPropertyDescriptors ObjectPropertyDescriptors = new MSSQLPropertyDescriptors();

        /// <summary>
        /// Explicit interface members return the static instances, so every manager instance
        /// reports the same shared platform and descriptors.
        /// </summary>
        DatabasePlatform IDatabaseItem.Platform => Platform;

        IObjectPropertyDescriptors IDatabasePlatformManager.ObjectPropertyDescriptors => ObjectPropertyDescriptors;

        public IDatabaseDataObjectSettings CreateDataObjectSettings()
        {
            return new MSSQLDataObjectSettings();
        }

        public IDatabaseConnectionSettings CreateConnectionSettings()
        {
            return new MSSQLConnectionSettings();
        }

        public IDatabaseLoadManager CreateLoadManager(IDatabaseConnectionSettings connection)
        {
            // The load manager runs its queries through a new query context built from the same
            // connection settings.
            return new MSSQLDatabaseLoadManager(CreateDbQuery(connection));
        }

        public IDbQuery CreateDbQuery(IDatabaseConnectionSettings connection)
        {
            // Passes the empty exception log service instance together with the settings'
            // connection string.
            return new DbContext<SqlConnection>(EmptyExceptionLogService.Instance, connection.ConnectionString, false);
        }

        public IDatabaseSystemInitializationManager CreateSystemInitializationManager(IDatabaseConnectionSettings connection)
        {
            return new MSSQLDatabaseSystemInitializationManager();
        }

        public IDatabaseSchema Create(IEnumerable<IDatabaseDataObject> objects, IEnumerable<IDatabaseDataObjectRelation> relations)
        {
            // Cast is lazy: if an element is not the MSSQL type, an InvalidCastException is thrown
            // only when the sequence is enumerated.
            return new MSSQLSchema(objects.Cast<MSSQLDataObject>(), relations.Cast<MSSQLDataObjectRelation>());
        }

        public IDatabaseDataObject Create(IDatabaseDataObjectSettings settings)
        {
            // This direct cast throws InvalidCastException when the settings object belongs to
            // another platform.
            return new MSSQLDataObject((MSSQLDataObjectSettings)settings);
        }

        public IDatabaseField Create(IDatabaseFieldSettings settings)
        {
            return new MSSQLField((MSSQLFieldSettings)settings);
        }

        public IDatabaseDataObjectIndex Create(IDatabaseDataObjectIndexSettings settings)
        {
            // The index is built with an empty MSSQLField array rather than with any fields.
            return new MSSQLDataObjectIndex((MSSQLDataObjectIndexSettings)settings, Array.Empty<MSSQLField>());
        }

        public IDatabaseDataObjectRelation Create(IDatabaseDataObjectRelationSettings settings)
        {
            return new MSSQLDataObjectRelation((MSSQLDataObjectRelationSettings)settings);
        }

        public IScriptEngine CreateScriptEngine(IDatabaseConnectionSettings connection, IScriptEngineLogger? scriptEngineLogger = null)
        {
            // A null logger falls back to the shared empty logger, so the engine always receives a
            // non-null logger.
            return new MSSQLScriptEngine(connection.ConnectionString, scriptEngineLogger ?? EmptyScriptEngineLogger.Instance);
        }

        /// <summary>
        /// Each read of this property builds a new array, while the converter instances inside it
        /// are shared static instances.
        /// </summary>
        public JsonConverter[] JsonConverters => new JsonConverter[]
        {
            ConcreteJsonConverter<IDatabaseConnectionSettings, MSSQLConnectionSettings>.Instance,
            ConcreteJsonConverter<IDatabaseSchemaSettings, MSSQLSchemaSettings>.Instance,
            ConcreteJsonConverter<IDatabaseDataObjectSettings, MSSQLDataObjectSettings>.Instance,
            ConcreteJsonConverter<IDatabaseFieldSettings, MSSQLFieldSettings>.Instance,
            ConcreteJsonConverter<IDatabaseDataObjectIndexSettings, MSSQLDataObjectIndexSettings>.Instance,
            ConcreteJsonConverter<IDatabaseDataObjectRelationSettings, MSSQLDataObjectRelationSettings>.Instance,
        };

        public IDatabasePlatformFeatures Features { get; } = new MSSQLDatabasePlatformFeatures();
    }
}
