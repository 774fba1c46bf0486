using Microsoft.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Export.Runner;
using SolveLix.CodeCruiser.Services.Contracts;

namespace CodeCruiser.Tests.Export;

public class ConsoleRunnerTests
{
    [Fact]
    public void MissingProjectPathIsRefused()
    {
        using var t = new TempFolder();
        var settings = t.Write("export.json", "{}");
        var services = new ServiceCollection();
        services.AddCodeCruiserServicesContractsDependencies();
        services.AddCodeCruiserExportRunnerDependencies();
        using var provider = services.BuildServiceProvider();
        var missing = t.Combine("nowhere", "app.ccsx");

        var ex = Assert.Throws<FileNotFoundException>(() => ConsoleRunnerProgram.RunConsole(["-s", missing, "-e", settings], provider));

        Assert.Equal(missing, ex.FileName);
    }
}
