/*
 * Windows switcher that hands the platform switcher and the injected Windows database managers to
 * the generic switcher base, adding no behaviour of its own.
 */
using System.Collections.Generic;
using SolveLix.Database.Contracts;

namespace SolveLix.CodeCruiser.Windows.Contracts.Database;

internal sealed class DatabaseWindowsSwitcher : DatabaseSwitcher<IDatabaseWindowsManager>, IDatabaseWindowsSwitcher
{
    public DatabaseWindowsSwitcher(IDatabasePlatformSwitcher switcher, IEnumerable<IDatabaseWindowsManager> values) :
        base(switcher, values)
    {
    }
}
