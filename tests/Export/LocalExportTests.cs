using System.Globalization;
using BusinessFramework.Client.Contracts.Connection;
using CodeCruiser.Tests.Desktop;
using CodeCruiser.Tests.Mcp;
using DirectoryChangeTracker;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using RemoteService;
using SolveLix.CodeCruiser;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.Serialization;
using SolveLix.CodeCruiser.Database.PostgreSQL;
using SolveLix.CodeCruiser.Export;
using SolveLix.CodeCruiser.Export.Data;
using SolveLix.CodeCruiser.Export.Data.Contracts;
using SolveLix.CodeCruiser.Export.Data.Images;
using SolveLix.CodeCruiser.Export.Data.Legacy;
using SolveLix.CodeCruiser.Export.Database.PostgreSQL;
using SolveLix.CodeCruiser.Export.Runner;
using SolveLix.CodeCruiser.Export.Services;
using SolveLix.CodeCruiser.Export.Templates;
using SolveLix.CodeCruiser.ExportModule.Contracts;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services.Contracts.Environment;
using SolveLix.CodeCruiser.Services.Contracts.Export;
using SolveLix.CodeCruiser.Services.Contracts.Settings;
using SolveLix.CodeCruiser.Services.CustomCode;
using SolveLix.Database.Contracts;
using SolveLix.Database.PostgreSQL;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.Services.Contracts;
using SolveLix.ViewModels.Logging;
using SolveLix.ViewModels.Progress;
using TemplateBuilder;

namespace CodeCruiser.Tests.Export;

/// <summary>
/// The services as Program builds them for a run without the designer window (the MCP tools' parts
/// and the export's, PostgreSQL as the engine), with the export modules found beside it (appsettings.json: a Local and a Remote module), and a small PostgreSQL
/// project with two entities saved as the designer saves it.
/// </summary>
internal static class ExportProgram
{
    /// <param name="remoteServiceUrl">Where the Remote module and the sign-in service it registers
    /// point instead of appsettings.json's ExportModules:Remote:Url.</param>
    public static ServiceProvider Services(string remoteServiceUrl = null)
    {
        var services = new ServiceCollection();
        services.AddPartsTheMcpToolsReach();
        // The sign-in service takes the program's settings service, which can't load here (WPF's
        // WindowState in SettingsMetadata); its calls in an export read no settings.
        services.AddSingleton<ISettingsService, DesktopStandIns.NoSettings>();
        services.AddCodeCruiserExportDataDependencies();
        services.AddCodeCruiserExportDataContractsDependencies();
        services.AddCodeCruiserExportDataImagesDependencies();
        services.AddCodeCruiserExportDataLegacyDependencies();
        services.AddCodeCruiserExportDatabasePostgreSQLDependencies();
        services.AddCodeCruiserExportRunnerDependencies();
        services.AddCodeCruiserExportServicesDependencies();
        services.AddCodeCruiserExportTemplatesDependencies();
        services.AddCodeCruiserExportModuleContractsDependencies();
        services.AddCodeCruiserServicesCustomCodeDependencies();
        services.AddDirectoryChangeTrackerDependencies();
        services.AddTemplateBuilderDependencies();
        services.AddCodeCruiserDependencies();
        var configuration = (IConfiguration)services.Last(d => d.ServiceType == typeof(IConfiguration)).ImplementationInstance;
        if (remoteServiceUrl != null)
        {
            configuration["ExportModules:Remote:Url"] = remoteServiceUrl;
        }

        var modules = new ExportModuleManagerInit(services, new EnvironmentService());
        modules.ConfigureModules(true, configuration.GetSection("ExportModules"));
        var provider = services.BuildServiceProvider();
        modules.InitializeModules(provider);
        return provider;
    }

    /// <summary>Saved as a YAML project, or as a binary one when the path ends in .ccsx.</summary>
    public static string SaveShop(IServiceProvider services, string path)
    {
        var manager = services.GetRequiredService<ISolutionManager>();
        var database = services.GetRequiredService<IDatabasePlatformSwitcher>().Get(PostgreSQLPlatformManager.Platform);
        using var solution = (Solution)manager.CreateNewSolution("Shop", database.CreateConnectionSettings());
        // As the new-project wizard sets it.
        solution.Settings.DefaultCulture = "en-US";
        foreach (var (name, field) in new[] { ("Customer", "Email"), ("SalesOrder", "OrderedOn") })
        {
            var entity = new DataObject(database.CreateDataObjectSettings()) { Name = name };
            var id = (PlainDataObjectProperty)entity.CreatePlainProperty("Id");
            id.SpecialDataType = DataTypeGuids.Int;
            entity.Properties.Add(id);
            ((IDataObject)entity).ChangeKey([id]);
            var other = (PlainDataObjectProperty)entity.CreatePlainProperty(field);
            other.SpecialDataType = name == "Customer" ? DataTypeGuids.String : DataTypeGuids.DateTime;
            entity.Properties.Add(other);
            solution.Module.DataObjects.Add(entity);
        }

        manager.Save(solution, path, SolutionSerialization.GetTypeFromSolutionPath(path), null);
        return path;
    }

    /// <summary>The exported file matching the pattern that holds the text, or null.</summary>
    public static string Find(string folder, string pattern, string text) =>
        Directory.EnumerateFiles(folder, pattern, SearchOption.AllDirectories)
            .FirstOrDefault(f => File.ReadAllText(f).Contains(text));
}

/// <summary>
/// The local export as the Build dialog runs it: the program's export module manager, its current
/// module set to Local, authorized by the sign-in service (signed in to the remote service's
/// stand-in), with the dialog's trace and progress, on a binary project whose export settings hold
/// the export folder alone (as Save As writes them). The dialog itself can't load here: its base,
/// StandardDialogContentViewModel, exposes WPF's Cursor; its ValidationViewModel reads the settings'
/// SettingsMetadata (WPF's WindowState and SystemParameters); its export settings come from the
/// designer's SolutionService (WPF's Application and Dispatcher).
/// </summary>
public sealed class LocalExportTests : IDisposable
{
    private readonly TempFolder _folder = new();
    private readonly RemoteServiceHost _service = RemoteServiceHost.Start(0, new RemoteServiceOptions { Login = "user", Password = "secret" });

    public void Dispose()
    {
        _service.Dispose();
        _folder.Dispose();
    }

    [Fact]
    public void AnUnpaidExportIsRefusedAndAPaidOneWritesTheEntitiesClassesAndTheirSql()
    {
        var refusal = Assert.Throws<InvalidOperationException>(() => Export());
        Assert.Equal("No active user tariff found.", refusal.Message);
        Assert.False(Directory.Exists(_folder.Combine("export")));

        _service.GrantTariff("Pro", 100);
        var (result, log) = Export();

        Assert.True(result != null, log);
        Assert.NotNull(ExportProgram.Find(_folder.Combine("export"), "Customer.cs", "class Customer"));
        Assert.NotNull(ExportProgram.Find(_folder.Combine("export"), "SalesOrder.cs", "class SalesOrder"));
        var sql = ExportProgram.Find(_folder.Combine("export"), "*.sql", "'SalesOrder'");
        Assert.True(sql != null, log);
        Assert.Contains("'Customer'", File.ReadAllText(sql));
        // The resources (written as UTF-16) read as the XML they declare.
        Assert.All(Directory.EnumerateFiles(_folder.Combine("export"), "*.resx", SearchOption.AllDirectories), f => System.Xml.Linq.XDocument.Load(f));
    }

    [Fact]
    public void AnEditInTheExportIsKeptByTheNextExport()
    {
        _service.GrantTariff("Pro", 100);
        Export();
        var entityClass = ExportProgram.Find(_folder.Combine("export"), "Customer.cs", "class Customer");
        File.WriteAllText(entityClass, File.ReadAllText(entityClass) + "// kept by hand\n");

        var (_, log) = Export();

        Assert.True(File.ReadAllText(entityClass).EndsWith("// kept by hand\n"), log);
    }

    [Fact]
    public void ANewEntityIsMappedToPostgreSQLsDefaultSchema()
    {
        _service.GrantTariff("Pro", 100);
        var (_, log) = Export();

        Assert.True(ExportProgram.Find(_folder.Combine("export"), "*.cs", "builder.ToTable(\"Customer\", \"public\");") != null, log);
    }

    private (object Result, string Log) Export()
    {
        using var services = ExportProgram.Services(_service.Url);
        var path = _folder.Combine("Shop.ccsx");
        if (!File.Exists(path))
        {
            ExportProgram.SaveShop(services, path);
        }

        using var solution = (Solution)services.GetRequiredService<ISolutionManager>().Load(path, SerializationType.Binary);
        var manager = services.GetRequiredService<IExportModuleManager>();
        manager.UpdateSolution(solution);
        manager.SetCurrentLocal();
        Assert.True(manager.Current.CheckPreRequirements(solution, out var message), message);
        var trace = new NotifedTrace();
        var settings = new SolutionExportSettings { ExportPath = _folder.Combine("export") };
        // The session's requests carry the culture (Accept-Language), which the invariant one of a test run lacks.
        CultureInfo.CurrentCulture = new CultureInfo("en-US");
        Assert.True(services.GetRequiredService<ISession>().Authenticate("user", "secret", out var error), error);
        var result = manager.ExportAuthorized(services.GetRequiredService<ISignInService>(), solution, settings, trace, new NotifedProgress(), CancellationToken.None);
        return (result, trace.Builder.ToString());
    }
}
