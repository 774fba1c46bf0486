using Microsoft.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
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

    // The console export as Program starts it (-m: the shipped settings give two modules). The
    // project has a name of its own: exports of one name started in the same millisecond (the
    // local export tests run alongside) share a temporary folder.
    [Fact]
    public void ConsoleExportWritesTheEntitiesClassesAndTheirSql()
    {
        using var t = new TempFolder();
        using var services = ExportProgram.Services();
        var project = ExportProgram.SaveShop(services, t.Combine("Orders.project"));
        var settings = t.Combine("export.json");
        SolutionExportSettings.Serialize(settings, new SolutionExportSettings { ExportPath = t.Combine("export"), OriginPath = t.Combine("origin") });

        ConsoleRunnerProgram.RunConsole(["-s", project, "-e", settings, "-m", "local"], services);

        Assert.NotNull(ExportProgram.Find(t.Combine("export"), "Customer.cs", "class Customer"));
        Assert.NotNull(ExportProgram.Find(t.Combine("export"), "SalesOrder.cs", "class SalesOrder"));
        Assert.NotNull(ExportProgram.Find(t.Combine("export"), "*.sql", "'SalesOrder'"));
    }
}
