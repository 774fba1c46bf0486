/*
 * Specializes the generic database switcher for origin database managers, handing the platform
 * switcher and the manager array unchanged to the base constructor, with no logic of its own.
 */
using SolveLix.Database.Contracts;
using SolveLix.CodeCruiser.Database.Contracts;


namespace SolveLix.CodeCruiser.Database.Contracts
{
    public sealed class OriginDatabaseSwitcher : DatabaseSwitcher<IOriginDatabaseManager>, IOriginDatabaseSwitcher
    {
        public OriginDatabaseSwitcher(IDatabasePlatformSwitcher platformSwitcher, IOriginDatabaseManager[] values) : base(platformSwitcher, values)
        {
        }
    }
}
