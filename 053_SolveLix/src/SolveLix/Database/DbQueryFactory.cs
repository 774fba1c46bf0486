/*
 * Turns connection settings into a query executor by asking the platform manager registered for
 * the connection's platform.
 */
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.Database;

public sealed class DbQueryFactory(IDatabasePlatformSwitcher switcher) : IDbQueryFactory
{
    private IDatabasePlatformSwitcher Switcher { get; set; } = switcher;

    public IDbQuery CreateDbQuery(IDatabaseConnectionSettings connection)
    {
        var platform = Switcher.Get(connection.Platform);

        // When the switcher returns no manager for the platform, the result is null rather than an
        // exception.
        return platform?.CreateDbQuery(connection);
    }
}
