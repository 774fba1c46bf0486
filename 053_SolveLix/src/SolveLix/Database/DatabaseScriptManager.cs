/*
 * Base for script generators tied to one schema type. The untyped Generate narrows the schema and
 * forwards it to the typed overload that subclasses implement.
 */
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.Database;

public abstract class DatabaseScriptManager<TSchema> : IDatabaseScriptManager, IDatabaseItem where TSchema : class, IDatabaseSchema
{
    public abstract DatabasePlatform Platform { get; }

    public abstract string Generate(TSchema schema, IDatabaseConnectionSettings databaseConnectionSettings);
    public abstract string Transform(string scriptTemplate, IDatabaseConnectionSettings databaseConnectionSettings);

    /// <summary>
    /// A null schema, or a schema of another type, fails the pattern match and yields null instead
    /// of throwing.
    /// </summary>
    public string Generate(IDatabaseSchema databaseSchema, IDatabaseConnectionSettings databaseConnectionSettings)
    {
        return databaseSchema is TSchema schema ? Generate(schema, databaseConnectionSettings) : null;
    }
}
