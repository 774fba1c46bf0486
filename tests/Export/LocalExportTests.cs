using System.ComponentModel.Composition.Hosting;
using System.Text;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.Serialization;
using SolveLix.CodeCruiser.Data.Serialization.Binary;
using SolveLix.CodeCruiser.Database.Contracts;
using SolveLix.CodeCruiser.Database.PostgreSQL;
using SolveLix.CodeCruiser.Export.Data;
using SolveLix.CodeCruiser.Export.Database.PostgreSQL;
using SolveLix.CodeCruiser.Export.Services;
using SolveLix.CodeCruiser.ExportModule.Contracts;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.Common.Logging;
using SolveLix.Common.Progress;
using SolveLix.Database;
using SolveLix.Database.Contracts;
using SolveLix.Database.PostgreSQL;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.Services.Contracts.Windows;

namespace CodeCruiser.Tests.Export;

/// <summary>
/// The local export module (found through MEF as the program finds it) exporting a PostgreSQL
/// project with the solution template that ships beside the application.
/// </summary>
public sealed class LocalExportTests : IDisposable
{
    private sealed class NoDialogs : IWindowsService
    {
        public DialogResult ShowDialog(object viewModel) => throw new InvalidOperationException(viewModel.ToString());
        public bool ShowConfirm(string message, string caption) => throw new InvalidOperationException(message);
        public void ShowMessage(string message, string caption) => throw new InvalidOperationException(message);
        public void ShowWarning(string message, string caption) => throw new InvalidOperationException(message);
        public void ShowError(string message, string caption = null) => throw new InvalidOperationException(message);
    }

    private sealed class Trace : ITrace, IProgress
    {
        public StringBuilder Text { get; } = new();
        public void Write(string message) => Text.Append(message);
        public void WriteLine(string message = null) => Text.AppendLine(message);
        public void Start(int? maximum) { }
        public void Update(int value) { }
        public void Update(string message) { }
        public void Finish() { }
    }

    // The template's EF add-migration script (PowerShell) is not part of the shipped template.
    private static readonly IConfiguration NoMigrationScript = new ConfigurationBuilder()
        .AddInMemoryCollection(new Dictionary<string, string> { ["Diagnostics:RunEfAddMigrationAfterExport"] = "false" })
        .Build();

    private readonly TempFolder _folder = new();

    public void Dispose() => _folder.Dispose();

    private const string WaitsOnResxTemplate = "030 has no template for 019 ResourcesFileExport (.resx), so the export stops at the first project with resources (notes/needs.md, for tpl2)";

    [Fact(Skip = WaitsOnResxTemplate)]
    public void ExportWritesTheEntityClassAndItsSql()
    {
        var trace = Export();

        var entityClass = Find("Customer.cs", "class Customer");
        Assert.True(entityClass != null, trace);
        Assert.Contains("Email", File.ReadAllText(entityClass));
        var sql = Find("*.sql", "Customer");
        Assert.True(sql != null, trace);
        Assert.Contains("Email", File.ReadAllText(sql));
    }

    [Fact(Skip = WaitsOnResxTemplate)]
    public void AnEditInTheExportIsKeptByTheNextExport()
    {
        Export();
        var entityClass = Find("Customer.cs", "class Customer");
        File.WriteAllText(entityClass, File.ReadAllText(entityClass) + "// kept by hand\n");

        var trace = Export();

        Assert.True(File.ReadAllText(entityClass).EndsWith("// kept by hand\n"), trace);
    }

    private string Find(string pattern, string text) =>
        Directory.EnumerateFiles(_folder.Combine("export"), pattern, SearchOption.AllDirectories)
            .FirstOrDefault(f => File.ReadAllText(f).Contains(text));

    private string Export()
    {
        var services = new ServiceCollection();
        services.AddSingleton<IWindowsService, NoDialogs>();
        services.AddDatabaseDependencies();
        services.AddDatabasePostgreSQLDependencies();
        services.AddCodeCruiserDataDependencies();
        services.AddCodeCruiserDatabaseContractsDependencies();
        services.AddCodeCruiserDatabasePostgreSQLDependencies();
        services.AddCodeCruiserExportDatabasePostgreSQLDependencies();
        services.AddCodeCruiserExportDataDependencies();
        services.AddCodeCruiserExportServicesDependencies();
        services.AddCodeCruiserServicesContractsDependencies();
        using var catalog = new DirectoryCatalog(AppContext.BaseDirectory, "SolveLix.CodeCruiser.*ExportModule*.dll");
        using var container = new CompositionContainer(catalog);
        var module = container.GetExportedValues<IExportModule>().Single(m => m.Key == "Local");
        Assert.True(module.Configure(_folder.Combine("settings"), services, false, NoMigrationScript));
        using var provider = services.BuildServiceProvider();
        module.Initialize(provider);

        using var stream = provider.GetRequiredService<IOriginDatabaseSwitcher>().Get(PostgreSQLPlatformManager.Platform).GetOriginSolutionStream();
        using var solution = SolutionSerializationBinary.FromStream(new SolutionSerializationContext(null, null), stream);
        Solution.InitModuleByDefault(solution.Module);
        solution.Settings.DefaultCulture = "en-US";
        var database = provider.GetRequiredService<IDatabasePlatformSwitcher>().Get(PostgreSQLPlatformManager.Platform);
        Solution.InitDefaultConnection(solution.Module, database.CreateConnectionSettings());
        var customer = new DataObject(database.CreateDataObjectSettings()) { Name = "Customer" };
        var id = (PlainDataObjectProperty)customer.CreatePlainProperty("Id");
        id.SpecialDataType = DataTypeGuids.Int;
        customer.Properties.Add(id);
        ((IDataObject)customer).ChangeKey([id]);
        var email = (PlainDataObjectProperty)customer.CreatePlainProperty("Email");
        email.SpecialDataType = DataTypeGuids.String;
        customer.Properties.Add(email);
        solution.Module.DataObjects.Add(customer);

        var trace = new Trace();
        module.LoadSettings(solution);
        module.Export(solution, new SolutionExportSettings { ExportPath = _folder.Combine("export"), OriginPath = _folder.Combine("origin") }, trace, trace, CancellationToken.None);
        return trace.Text.ToString();
    }
}
