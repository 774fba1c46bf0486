/*
 * Base for schema loaders. Subclasses implement Load and fetch rows through Query, which reads the
 * query text by resource file name and runs it on the injected IDbQuery.
 */
using SolveLix.Common.Resources;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.Database;

public abstract class DatabaseLoadManager(IDbQuery dbQuery, ResourceFileExtractor extractor) : IDatabaseLoadManager
{
    protected IDbQuery DbQuery { get; } = dbQuery;
    protected ResourceFileExtractor Extractor { get; } = extractor;

    public abstract IDatabaseSchema Load();

    public bool CheckConnection()
    {
        return DbQuery.CheckConnection();
    }

    /// <summary>
    /// Maps each result row to a new T, which is why T needs a public parameterless constructor.
    /// </summary>
    protected IEnumerable<T> Query<T>(string queryFileName) where T : class, new()
    {
        var query = Extractor.ReadFileFromRes(queryFileName);

        return DbQuery.ExecuteQuery<T>(query);
    }
}
