/*
 * Checks, for each of four platforms, that the origin project deserialises from its stream, takes
 * the default module, saves to a .ccsx file and loads back. The reloaded project must carry the
 * platform's name and a module named "Module". All four platforms are registered in one container,
 * and one serialization context and one temporary folder serve the whole loop.
 */
using Microsoft.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Serialization;
using SolveLix.CodeCruiser.Data.Serialization.Binary;
using SolveLix.CodeCruiser.Database.Contracts;
using SolveLix.CodeCruiser.Database.MSSQL;
using SolveLix.CodeCruiser.Database.MySQL;
using SolveLix.CodeCruiser.Database.Oracle;
using SolveLix.CodeCruiser.Database.PostgreSQL;
using SolveLix.Database;
using SolveLix.Database.MSSQL;
using SolveLix.Database.MySQL;
using SolveLix.Database.Oracle;
using SolveLix.Database.PostgreSQL;

namespace CodeCruiser.Tests.Data;

public sealed class OriginProjectTests
{
    [Fact]
    public void EveryPlatformStartsANewProjectFromItsOrigin()
    {
        var services = new ServiceCollection();
        services.AddDatabaseDependencies();
        services.AddDatabaseMSSQLDependencies();
        services.AddDatabaseMySQLDependencies();
        services.AddDatabaseOracleDependencies();
        services.AddDatabasePostgreSQLDependencies();
        services.AddCodeCruiserDatabaseContractsDependencies();
        services.AddCodeCruiserDatabaseMSSQLDependencies();
        services.AddCodeCruiserDatabaseMySQLDependencies();
        services.AddCodeCruiserDatabaseOracleDependencies();
        services.AddCodeCruiserDatabasePostgreSQLDependencies();
        using var provider = services.BuildServiceProvider();
        var switcher = provider.GetRequiredService<IOriginDatabaseSwitcher>();
        var context = new SolutionSerializationContext(null, null);
        using var folder = new TempFolder();

        foreach (var platform in new[] { MSSQLPlatformManager.Platform, MySQLPlatformManager.Platform, OraclePlatformManager.Platform, PostgreSQLPlatformManager.Platform })
        {
            // One file per platform, named after it, so no save overwrites another.
            var path = folder.Combine(platform.Name + ".ccsx");
            // The using block ends before the file is loaded, so the stream and the first solution
            // are disposed before the saved file is reopened.
            using (var stream = switcher.Get(platform).GetOriginSolutionStream())
            using (var solution = SolutionSerializationBinary.FromStream(context, stream))
            {
                Solution.InitModuleByDefault(solution.Module);
                solution.Save(path);
            }

            using var reopened = SolutionSerializationBinary.Load(context, path);
            // The test never sets Name, so the platform name comes from the origin project and
            // survives the save.
            Assert.Equal(platform.Name, reopened.Name);
            Assert.Equal("Module", reopened.Module.Name);
        }
    }
}
