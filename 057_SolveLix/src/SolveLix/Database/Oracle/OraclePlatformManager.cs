/*
 * Acts as the Oracle factory for the platform contract, turning platform-neutral settings and
 * connections into Oracle schema objects, query contexts, load managers and script engines. The
 * platform identity and property descriptors are static, so every instance hands out the same
 * objects through the interface. Each Create overload downcasts its argument to the matching
 * Oracle class, so settings built by another platform's manager fail with an invalid cast. The
 * connection-based factories read at most the connection string from the settings they receive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using SolveLix.Common.Serialization;
using SolveLix.Database.Compare;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.ObjectProperties;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.Oracle.Compare;
using SolveLix.Database.Oracle.Engine;
using SolveLix.Database.Oracle.Objects;
using SolveLix.Database.Oracle.ObjectProperties;
using SolveLix.Dapper;
using SolveLix.Services.Contracts.ExceptionJournal;
using Microsoft.Extensions.DependencyInjection;
using Oracle.ManagedDataAccess.Client;

namespace SolveLix.Database.Oracle
{
    public sealed class OraclePlatformManager : IDatabasePlatformManager
    {
        // --- CONST

        #region Consts

        public const string ImageGroupName = "db-oracle";

        #endregion

        // --- PROPERTIES

        #region Properties

        public static readonly DatabasePlatform Platform = new(
            name: "Oracle",
            displayName: "Oracle Database",
            iconName: GetImageLink("platform"));

        /// <summary>
        /// Public, static and not readonly, so all manager instances share this one descriptor set
        /// and any code can replace it.
        /// </summary>
        public static IObjectPropertyDescriptors ObjectPropertyDescriptors = new OraclePropertyDescriptors();

        /// <summary>
        /// For "platform" this yields "db-oracle|platform", and a null or empty name gives null. It
        /// runs while Platform is being statically initialized, which works because ImageGroupName
        /// is a constant and needs no earlier setup.
        /// </summary>
        private static string GetImageLink(string image)
            => string.IsNullOrEmpty(image) is false ? $"{ImageGroupName}|{image}" : null;

        #endregion

        // --- INTERFACE: IDatabaseItem

        #region Interface IDatabaseItem

        DatabasePlatform IDatabaseItem.Platform => Platform;

        #endregion

        // --- INTERFACE: IDatabasePlatformManager

        #region Interface IDatabasePlatformManager

        IObjectPropertyDescriptors IDatabasePlatformManager.ObjectPropertyDescriptors => ObjectPropertyDescriptors;

        public IDatabaseDataObjectSettings CreateDataObjectSettings() => new OracleDataObjectSettings();

        public IDatabaseConnectionSettings CreateConnectionSettings() => new OracleConnectionSettings();

        /// <summary>
        /// The load manager gets its own query context, built from the connection exactly as
        /// CreateDbQuery builds one.
        /// </summary>
        public IDatabaseLoadManager CreateLoadManager(IDatabaseConnectionSettings connection)
            => new OracleDatabaseLoadManager(CreateDbQuery(connection));

        /// <summary>
        /// Exceptions go to an empty log service, and only the connection string is taken from the
        /// settings.
        /// </summary>
        public IDbQuery CreateDbQuery(IDatabaseConnectionSettings connection)
            => new DbContext<OracleConnection>(EmptyExceptionLogService.Instance, connection.ConnectionString, false);

        /// <summary>
        /// The connection is not used, and each call returns a new initializer.
        /// </summary>
        public IDatabaseSystemInitializationManager CreateSystemInitializationManager(IDatabaseConnectionSettings connection)
            => new OracleDatabaseSystemInitializationManager();

        public IDatabasePlatformFeatures Features { get; } = new OracleDatabasePlatformFeatures();

        /// <summary>
        /// Cast is deferred, so a non-Oracle item in either sequence throws an invalid cast only
        /// when the sequence is enumerated.
        /// </summary>
        public IDatabaseSchema Create(IEnumerable<IDatabaseDataObject> objects, IEnumerable<IDatabaseDataObjectRelation> relations)
            => new OracleSchema(objects.Cast<OracleDataObject>(), relations.Cast<OracleDataObjectRelation>());

        public IDatabaseDataObject Create(IDatabaseDataObjectSettings settings)
            => new OracleDataObject((OracleDataObjectSettings)settings);

        public IDatabaseField Create(IDatabaseFieldSettings settings)
            => new OracleField((OracleFieldSettings)settings);

        /// <summary>
        /// The index starts with no fields attached.
        /// </summary>
        public IDatabaseDataObjectIndex Create(IDatabaseDataObjectIndexSettings settings)
            => new OracleDataObjectIndex((OracleDataObjectIndexSettings)settings, Array.Empty<OracleField>());

        public IDatabaseDataObjectRelation Create(IDatabaseDataObjectRelationSettings settings)
            => new OracleDataObjectRelation((OracleDataObjectRelationSettings)settings);

        /// <summary>
        /// A null logger is replaced by the shared empty logger, so the engine always receives one.
        /// </summary>
        public IScriptEngine CreateScriptEngine(IDatabaseConnectionSettings connection, IScriptEngineLogger scriptEngineLogger = null)
            => new OracleScriptEngine(connection.ConnectionString, scriptEngineLogger ?? EmptyScriptEngineLogger.Instance);

        /// <summary>
        /// Builds a new array on each read, with each entry pairing one settings interface with its
        /// Oracle class for the JSON serializer.
        /// </summary>
        public JsonConverter[] JsonConverters => new JsonConverter[]
        {
            ConcreteJsonConverter<IDatabaseConnectionSettings, OracleConnectionSettings>.Instance,
            ConcreteJsonConverter<IDatabaseSchemaSettings, OracleSchemaSettings>.Instance,
            ConcreteJsonConverter<IDatabaseDataObjectSettings, OracleDataObjectSettings>.Instance,
            ConcreteJsonConverter<IDatabaseFieldSettings, OracleFieldSettings>.Instance,
            ConcreteJsonConverter<IDatabaseDataObjectIndexSettings, OracleDataObjectIndexSettings>.Instance,
            ConcreteJsonConverter<IDatabaseDataObjectRelationSettings, OracleDataObjectRelationSettings>.Instance,
        };

        #endregion
    }
}
