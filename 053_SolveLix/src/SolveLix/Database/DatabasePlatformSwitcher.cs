/*
 * Binds platform managers to the generic switcher under a fixed default platform and exposes it as
 * IDatabasePlatformSwitcher.
 */
using SolveLix.Database.Contracts;

namespace SolveLix.Database;

public sealed class DatabasePlatformSwitcher(DatabasePlatform defaultPlatform,
      IEnumerable<IDatabasePlatformManager> values)
      : DatabaseSwitcher<IDatabasePlatformManager>(defaultPlatform, values), IDatabasePlatformSwitcher;
