/*
 * Per-platform factory contract, resolved as a singleton. From connection settings it creates load
 * managers, query objects, script engines and system initialization managers. From settings
 * objects it builds data objects, fields, indexes and relations, and it assembles a schema from
 * finished data objects and relations.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.Contracts.ObjectProperties;
using VelveLia.Extensions.DependencyInjection;

namespace SolveLix.Database.Contracts
{
    [ResolveDependency(ResolveDependencyLifetime.ResolveDependencySingleton)]
    [AsResolveFactoryParameter]
    public interface IDatabasePlatformManager : IDatabaseItem
    {
        /// <summary>
        /// Descriptors used to turn this platform's object properties into display names and
        /// values.
        /// </summary>
        IObjectPropertyDescriptors ObjectPropertyDescriptors { get; }

        IDatabaseDataObjectSettings CreateDataObjectSettings();

        IDatabaseConnectionSettings CreateConnectionSettings();

        IDatabaseSystemInitializationManager CreateSystemInitializationManager(IDatabaseConnectionSettings connection);

        IDatabaseLoadManager CreateLoadManager(IDatabaseConnectionSettings connection);

        IDbQuery CreateDbQuery(IDatabaseConnectionSettings connection);

        /// <summary>
        /// Builds a schema from data objects and relations that were already created through the
        /// other Create overloads.
        /// </summary>
        IDatabaseSchema Create(
            IEnumerable<IDatabaseDataObject> objects,
            IEnumerable<IDatabaseDataObjectRelation> relations);

        IDatabaseDataObject Create(IDatabaseDataObjectSettings settings);
        IDatabaseField Create(IDatabaseFieldSettings settings);
        IDatabaseDataObjectIndex Create(IDatabaseDataObjectIndexSettings settings);
        IDatabaseDataObjectRelation Create(IDatabaseDataObjectRelationSettings settings);

        /// <summary>
        /// The logger may be omitted; EmptyScriptEngineLogger.Instance is a no-op logger a caller
        /// can pass explicitly.
        /// </summary>
        IScriptEngine CreateScriptEngine(
            IDatabaseConnectionSettings connection,
            IScriptEngineLogger? scriptEngineLogger = default);

        IDatabasePlatformFeatures Features { get; }
        /// <summary>
        /// JSON converters this platform supplies for System.Text.Json serialization.
        /// </summary>
        JsonConverter[] JsonConverters { get; }
    }
}
