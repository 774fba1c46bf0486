/*
 * Picks the script manager registered for a schema's platform and delegates generation to it. The
 * platform switcher is handed to the base switcher.
 */
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.Database;

internal sealed class DatabaseScriptSwitcher(IDatabasePlatformSwitcher platformSwitcher,
      IEnumerable<IDatabaseScriptManager> values)
      : DatabaseSwitcher<IDatabaseScriptManager>(platformSwitcher, values), IDatabaseScriptSwitcher
{
    public string Generate(IDatabaseSchema databaseSchema, IDatabaseConnectionSettings databaseConnectionSettings)
    {
        // A null schema returns null before any manager lookup. Otherwise the schema's own
        // Platform chooses the manager.
        return databaseSchema == null ? null : Get(databaseSchema.Platform).Generate(databaseSchema, databaseConnectionSettings);
    }
}
