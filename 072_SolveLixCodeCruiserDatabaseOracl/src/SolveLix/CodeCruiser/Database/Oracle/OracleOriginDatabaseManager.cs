using System.IO;
using SolveLix.CodeCruiser.Database.Contracts;
using SolveLix.Common.Resources;
using SolveLix.Database.Contracts;
using SolveLix.Database.Oracle;

namespace SolveLix.CodeCruiser.Database.Oracle;

/// <summary>
/// Supplies the Oracle starting project and system initialization script from the embedded
/// resources of this assembly; it keeps no state, so one instance serves every caller.
/// </summary>
public sealed class OracleOriginDatabaseManager : IOriginDatabaseManager
{
    private static ResourceFileExtractor GetResourceFileExtractor() => new ResourceFileExtractor(".");

    public DatabasePlatform Platform => OraclePlatformManager.Platform;

    /// <summary>
    /// The caller owns the returned stream.
    /// </summary>
    public Stream GetOriginSolutionStream() => GetResourceFileExtractor().ReadFileFromResToStream("Oracle_Origin.ccsx", true);

    public string GetInitializationScript() => GetResourceFileExtractor().ReadFileFromRes("Oracle_CCSystemInitialization.sql");
}
