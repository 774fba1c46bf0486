/*
 * Connection settings for one platform: a settable connection string, optional platform settings
 * and a provider name. It also offers a Clone and checks whether a schema and table lie in the
 * system namespace that GetSystemNamespace returns.
 */
using VelveLia.Extensions.DependencyInjection;

namespace SolveLix.Database.Contracts.Objects
{
    [AsResolveFactoryParameter]
    public interface IDatabaseConnectionSettings : IDatabaseItem
    {
        string ConnectionString { get; set; }

        IDatabasePlatformSettings? PlatformSettings { get; set; }

        string Provider { get; }

        IDatabaseConnectionSettings Clone();

        bool IsSystem(string schemaName, string tableName);
        (string Schema, string Table) GetSystemNamespace();
    }
}
