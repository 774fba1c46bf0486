/*
 * Base for Windows database managers that fixes the platform at construction; subclasses pass it
 * up and cannot change it afterwards.
 */
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.CodeCruiser.Windows.Contracts.Database;

public abstract class DatabaseWindowsManager : IDatabaseWindowsManager
{
    protected DatabaseWindowsManager(DatabasePlatform platform)
    {
        Platform = platform;
    }

    public DatabasePlatform Platform { get; private set; }
}
