using System.IO;
using SolveLix.CodeCruiser.Database.Contracts;
using SolveLix.Common.Resources;
using SolveLix.Database.Contracts;
using SolveLix.Database.MSSQL;

namespace SolveLix.CodeCruiser.Database.MSSQL;

/// <summary>
/// Supplies the MSSQL starting project and system initialization script from the embedded
/// resources of this assembly; it keeps no state, so one instance serves every caller.
/// </summary>
public sealed class MSSQLOriginDatabaseManager : IOriginDatabaseManager
{
    private static ResourceFileExtractor GetResourceFileExtractor() => new ResourceFileExtractor(".");

    public DatabasePlatform Platform => MSSQLPlatformManager.Platform;

    /// <summary>
    /// The caller owns the returned stream.
    /// </summary>
    public Stream GetOriginSolutionStream() => GetResourceFileExtractor().ReadFileFromResToStream("MSSQL_Origin.ccsx", true);

    public string GetInitializationScript() => GetResourceFileExtractor().ReadFileFromRes("MSSQL_CCSystemInitialization.sql");
}
