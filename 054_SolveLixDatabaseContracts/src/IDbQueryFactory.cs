/*
 * Creates a disposable query object bound to the given connection settings.
 */
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.Database.Contracts
{
    public interface IDbQueryFactory
    {
        IDbQuery CreateDbQuery(IDatabaseConnectionSettings connection);
    }
}
