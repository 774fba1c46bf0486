using SolveLix.Compare;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Compare;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.Database.Compare;

/// <summary>
/// Picks the compare manager of a platform among every registered one.
/// </summary>
public sealed class DatabaseCompareSwitcher(IDatabasePlatformSwitcher platformSwitcher,
      IEnumerable<IDatabaseCompareManager> values)
      : DatabaseSwitcher<IDatabaseCompareManager>(platformSwitcher, values), IDatabaseCompareSwitcher
{
    public IDatabaseCompareManager<TPair> GetManager<TPair>(DatabasePlatform platform)
        where TPair : ComparedObject<IDatabaseObject, TPair>
        => Get(platform).Get<TPair>();
}
