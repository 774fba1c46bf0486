/*
 * Drives the new-project wizard end to end against a live PostgreSQL server. The constructor
 * creates a uniquely named database holding two tables, and Dispose drops it; xUnit makes a new
 * instance for each test, so each test imports from its own database. ToImportProcess fills in the
 * name and connection pages, ticks every compared object, and stops on the import page. One test
 * then finishes with OK and checks the entities; the other adds a system-schema table and waits
 * for the import to fail.
 */
using Microsoft.Extensions.DependencyInjection;
using Npgsql;
using SolveLix.CodeCruiser.ViewModels;
using SolveLix.CodeCruiser.ViewModels.Database.PostgreSQL;
using SolveLix.CodeCruiser.ViewModels.Wizards.Import;
using SolveLix.CodeCruiser.ViewModels.Wizards.Import.Pages;
using SolveLix.ViewModels.Wizards;

namespace CodeCruiser.Tests.ViewModels;

/// <summary>
/// The new-project wizard's pages in order, as the program registers them, against a live
/// PostgreSQL database on 127.0.0.1:5432 (user postgres, password postgres).
/// </summary>
public sealed class ImportWizardTests : IDisposable
{
    /// <summary>
    /// Host, port and sign-in only; Execute adds the database name and turns pooling off.
    /// </summary>
    private const string Server = "Host=127.0.0.1;Port=5432;Username=postgres;Password=postgres";
    /// <summary>
    /// Guid format N gives 32 lowercase hex digits without hyphens, so the name needs no quoting in
    /// CREATE and DROP DATABASE.
    /// </summary>
    private readonly string _database = "cc_test_" + Guid.NewGuid().ToString("N");

    public ImportWizardTests()
    {
        // Runs against the postgres maintenance database, since the new database can't be
        // connected to before it exists.
        Execute("postgres", $"CREATE DATABASE {_database}");
        // No foreign key: ticking relations happens in a desktop selection window.
        Execute(_database, """
            CREATE TABLE customers (id serial PRIMARY KEY, full_name varchar(50) NOT NULL);
            CREATE TABLE order_lines (line_id serial PRIMARY KEY, amount numeric(10,2));
            """);
    }

    /// <summary>
    /// FORCE ends sessions still open on the test database, which would otherwise make the drop
    /// fail.
    /// </summary>
    public void Dispose() => Execute("postgres", $"DROP DATABASE IF EXISTS {_database} WITH (FORCE)");

    private static void Execute(string database, string sql)
    {
        // Without pooling, disposing the connection closes its server session, so no idle pooled
        // connection stays on the test database.
        using var connection = new NpgsqlConnection($"{Server};Database={database};Pooling=false");
        connection.Open();
        using var command = new NpgsqlCommand(sql, connection);
        command.ExecuteNonQuery();
    }

    private static IServiceProvider Services() => new ServiceCollection().AddViewModelParts().BuildServiceProvider();

    /// <summary>
    /// Navigate is retried until it returns true; after one minute the assertion fails the test.
    /// </summary>
    private static void Next(ImportWizardViewModel wizard) =>
        Assert.True(SpinWait.SpinUntil(() => wizard.Navigate(WizardNavigation.Next), TimeSpan.FromMinutes(1)));

    [Fact]
    public void NewProject_PagesInOrder_MakeTheDatabaseTablesEntities()
    {
        var wizard = ToImportProcess();
        Assert.True(SpinWait.SpinUntil(() => wizard.Navigate(WizardNavigation.OK), TimeSpan.FromMinutes(1)));

        var module = wizard.Context.GetResult().Module;
        Assert.Equal("Shop", wizard.Context.GetResult().Name);
        // The tables customers and order_lines are expected as Customer and OrderLine; Order sorts
        // the names so the check doesn't depend on import order.
        Assert.Equal(["Customer", "OrderLine"], module.DataObjects.Select(o => o.Name).Order());
    }

    [Fact]
    public void NewProject_TickedSystemTable_TheImportReportsItsFailureAndThePageCanBeLeft()
    {
        // A table of the program's own system schema, as a database it deployed to holds.
        Execute(_database, "CREATE SCHEMA cc_system; CREATE TABLE cc_system.sys_notes (id serial PRIMARY KEY);");

        var process = Assert.IsType<ImportProcessPageViewModel>(ToImportProcess().CurrentPage.ViewModel);

        // Back becomes allowed once the import has stopped; only then are ShowProgress and the
        // trace checked.
        Assert.True(SpinWait.SpinUntil(() => process.CanLeave(WizardNavigation.Back), TimeSpan.FromMinutes(1)));
        Assert.False(process.ShowProgress);
        Assert.Contains("Operation failed: Can't sync system object", process.Trace.Builder.ToString());
    }

    /// <summary>The pages up to the import, filled in; the import has started.</summary>
    private ImportWizardViewModel ToImportProcess()
    {
        var wizard = Services().GetRequiredService<IImportWizardFactory>().CreateSolutionWizard();

        var properties = Assert.IsType<NewSolutionPropertiesPageViewModel>(wizard.CurrentPage.ViewModel);
        properties.SolutionName = "Shop";
        Next(wizard);
        // The cast assumes the page shows PostgreSQL's connection settings; another platform's
        // settings would throw InvalidCastException.
        var connection = (PostgreSQLConnectionSettingsViewModel)Assert.IsType<DatabaseConnectionPageViewModel>(wizard.CurrentPage.ViewModel).ConnectionViewModel;
        connection.Server = "127.0.0.1";
        connection.UserName = "postgres";
        connection.Password = "postgres";
        connection.Database = _database;
        // Whatever pages lie between the connection page and the import page are passed with Next.
        while (wizard.CurrentPage.ViewModel is not ImportProcessPageViewModel)
        {
            if (wizard.CurrentPage.ViewModel is LoadAndCompareProcessPageViewModel process)
            {
                // The tables the user ticks in the selection dialog (a desktop window): all of them.
                Assert.True(SpinWait.SpinUntil(() => process.CanLeave(WizardNavigation.Next), TimeSpan.FromMinutes(1)));
                // Pairs are ticked only after the compare page may be left, and every one of them
                // is set to sync.
                foreach (var pair in wizard.Context.ImportManager.ComparedObjects)
                {
                    pair.SyncProperties = true;
                }
            }
            Next(wizard);
        }
        return wizard;
    }
}
