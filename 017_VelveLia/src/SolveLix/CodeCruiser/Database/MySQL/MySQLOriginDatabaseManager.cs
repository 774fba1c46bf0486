/*
 * Supplies MySQL's origin solution stream and initialization SQL script, both read from embedded
 * resources, and reports the MySQL platform through the database item interface. Each accessor
 * builds its own resource extractor, so the calls share no state and may be made in any order.
 */
using System.IO;
using SolveLix.CodeCruiser.Database.Contracts;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.MySQL;
using SolveLix.Common.Resources;

namespace SolveLix.CodeCruiser.Database.MySQL;

public sealed class MySQLOriginDatabaseManager :
    IOriginDatabaseManager,
    IDatabaseItem
{
    /// <summary>
    /// A new extractor is created on every call rather than cached in a field.
    /// </summary>
    private static ResourceFileExtractor GetResourceFileExtractor()
    {
        return new ResourceFileExtractor(
            ".");
    }

    /// <summary>
    /// Delegates to the MySQL platform manager, so both contracts report the same platform value.
    /// </summary>
    public DatabasePlatform Platform => MySQLPlatformManager.Platform;

    public Stream GetOriginSolutionStream()
    {
        return GetResourceFileExtractor().ReadFileFromResToStream(
            "MySQL_Origin.ccsx",
            true);
    }

    public string GetInitializationScript()
    {
        return GetResourceFileExtractor().ReadFileFromRes(
            "MySQL_CCSystemInitialization.sql");
    }
}
