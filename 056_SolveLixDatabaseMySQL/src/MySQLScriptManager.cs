/*
 * Turns script templates into MySQL scripts by substituting the system schema and system prefix
 * taken from the connection settings.
 */
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.MySQL.Objects;

namespace SolveLix.Database.MySQL;

public class MySQLScriptManager : DatabaseScriptManager<MySQLSchema>
{
    public override DatabasePlatform Platform => MySQLPlatformManager.Platform;

    public override string? Generate(
        MySQLSchema schema, IDatabaseConnectionSettings databaseConnectionSettings)
    {
        return null;
    }

    public override string Transform(
        string scriptTemplate,
        IDatabaseConnectionSettings databaseConnectionSettings)
    {
        // The cast requires MySQLConnectionSettings, and other settings throw
        // InvalidCastException. Replace swaps every occurrence of each placeholder, and templates
        // without them pass through unchanged.
        var (systemSchema, systemPrefix)  = ((MySQLConnectionSettings)databaseConnectionSettings).GetSystemNamespace();
        scriptTemplate = scriptTemplate.Replace(
            "%%SYSTEM_SCHEMA%%", systemSchema);
        scriptTemplate = scriptTemplate.Replace(
            "%%SYSTEM_PREFIX%%", systemPrefix);
        return scriptTemplate;
    }
}
