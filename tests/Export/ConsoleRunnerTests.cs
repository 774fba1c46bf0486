using Microsoft.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.Export.Runner;
using SolveLix.Services.Contracts;

namespace CodeCruiser.Tests.Export;

public class ConsoleRunnerTests
{
    private sealed class Messages : IMessageService
    {
        public List<string> Errors { get; } = new();
        public void Debug(string message, params object[] args) { }
        public void Info(string message, params object[] args) { }
        public void Warn(string message, params object[] args) => Errors.Add(message);
        public void Error(string message, params object[] args) => Errors.Add(message);
        public void Fatal(string message, params object[] args) => Errors.Add(message);
    }

    [Fact]
    public void MissingProjectPathIsRefused()
    {
        using var t = new TempFolder();
        var settings = t.Write("export.json", "{}");
        var messages = new Messages();
        var services = new ServiceCollection();
        services.AddSingleton<IMessageService>(messages);
        services.AddCodeCruiserExportRunnerDependencies();
        using var provider = services.BuildServiceProvider();
        var missing = t.Combine("nowhere", "app.ccsx");

        var ex = Assert.Throws<FileNotFoundException>(() => ConsoleRunnerProgram.RunConsole(["-s", missing, "-e", settings], provider));

        Assert.Equal(missing, ex.FileName);
        Assert.Empty(messages.Errors);
    }

    // The console export as Program starts it (-m: the shipped settings give two modules).
    [Fact]
    public void ConsoleExportWritesTheEntitiesClassesAndTheirSql()
    {
        using var t = new TempFolder();
        using var services = ExportProgram.Services();
        var project = ExportProgram.SaveShop(services, t.Combine("Shop.project"));
        var settings = t.Combine("export.json");
        SolutionExportSettings.Serialize(settings, new SolutionExportSettings { ExportPath = t.Combine("export"), OriginPath = t.Combine("origin") });

        ConsoleRunnerProgram.RunConsole(["-s", project, "-e", settings, "-m", "local"], services);

        Assert.NotNull(ExportProgram.Find(t.Combine("export"), "Customer.cs", "class Customer"));
        Assert.NotNull(ExportProgram.Find(t.Combine("export"), "SalesOrder.cs", "class SalesOrder"));
        Assert.NotNull(ExportProgram.Find(t.Combine("export"), "*.sql", "'SalesOrder'"));
    }
}
