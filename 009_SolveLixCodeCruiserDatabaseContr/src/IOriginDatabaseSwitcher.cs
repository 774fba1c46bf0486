using SolveLix.Database.Contracts;

namespace SolveLix.CodeCruiser.Database.Contracts
{
    /// <summary>
    /// Picks the origin database manager of a platform.
    /// </summary>
    public interface IOriginDatabaseSwitcher : IDatabaseSwitcher<IOriginDatabaseManager>
    {
    }
}
