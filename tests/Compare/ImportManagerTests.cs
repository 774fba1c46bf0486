/*
 * Runs the import manager against a real PostgreSQL database that each test instance creates under
 * a unique name and drops on Dispose. The constructor creates two tables linked by a foreign key
 * and prepares connection settings for them. NewSolution builds a project from the platform's
 * origin stream, and Import drives the manager through its steps in the wizard's order, using a
 * fresh service container each time. One test checks the entities, fields, names and relation made
 * from the tables; the other alters a table after a first import and checks that a second import
 * reports and applies the changes.
 */
using System.Globalization;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;
using SolveLix.CodeCruiser.Compare;
using SolveLix.CodeCruiser.Compare.Contracts;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.Serialization;
using SolveLix.CodeCruiser.Data.Serialization.Binary;
using SolveLix.CodeCruiser.Database.Contracts;
using SolveLix.CodeCruiser.Database.PostgreSQL;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Translation;
using SolveLix.Common.Logging;
using SolveLix.Compare;
using SolveLix.Compare.Contracts;
using SolveLix.Dapper;
using SolveLix.Database;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.PostgreSQL;

namespace CodeCruiser.Tests.Compare;

/// <summary>
/// New project from a database and synchronization with it, through the import manager in the
/// order the import wizard calls it. Needs the server on 127.0.0.1:5432 (user postgres, password postgres).
/// </summary>
public sealed class ImportManagerTests : IDisposable
{
    /// <summary>
    /// Each connection appends its own Database and Pooling=false to this common part.
    /// </summary>
    private const string Server = "Host=127.0.0.1;Port=5432;Username=postgres;Password=postgres";
    /// <summary>
    /// The "N" format gives 32 hex digits without dashes, so the name is a plain identifier and
    /// parallel test instances never share a database.
    /// </summary>
    private readonly string _database = "cc_test_" + Guid.NewGuid().ToString("N");
    private readonly IDatabaseConnectionSettings _settings;

    public ImportManagerTests()
    {
        // This runs against the maintenance database, because the test database does not exist
        // yet.
        Execute("postgres", $"CREATE DATABASE {_database}");
        // order_lines has an identity key and a foreign key to customers, which gives the importer
        // one key field named line_id and one relation.
        Execute(_database, """
            CREATE TABLE customers (id serial PRIMARY KEY, full_name varchar(50) NOT NULL);
            CREATE TABLE order_lines (line_id integer GENERATED ALWAYS AS IDENTITY PRIMARY KEY,
                customer_id integer NOT NULL REFERENCES customers (id), amount numeric(10,2), note text);
            """);

        // The settings come from the platform manager, so their type is the one the importer's
        // services expect.
        _settings = Services().GetRequiredService<IDatabasePlatformSwitcher>().Get(PostgreSQLPlatformManager.Platform).CreateConnectionSettings();
        _settings.ConnectionString = $"{Server};Database={_database};Pooling=false";
    }

    /// <summary>
    /// The services as the program registers them; each import gets a fresh container, as after a restart.
    /// </summary>
    private static IServiceProvider Services()
    {
        var services = new ServiceCollection();
        services.AddDapperDependencies();
        services.AddDatabaseContractsDependencies();
        services.AddDatabaseDependencies();
        services.AddDatabasePostgreSQLDependencies();
        services.AddCodeCruiserDataDependencies();
        services.AddCompareDependencies();
        services.AddCodeCruiserCompareDependencies();
        services.AddCodeCruiserDatabaseContractsDependencies();
        services.AddCodeCruiserDatabasePostgreSQLDependencies();
        services.AddCodeCruiserServicesContractsDependencies();
        services.AddCodeCruiserTranslationDependencies();
        return services.BuildServiceProvider();
    }

    /// <summary>
    /// WITH (FORCE) ends sessions that are still connected, so the drop does not fail on an open
    /// connection.
    /// </summary>
    public void Dispose() => Execute("postgres", $"DROP DATABASE IF EXISTS {_database} WITH (FORCE)");

    private static void Execute(string database, string sql)
    {
        // With pooling off, each call's connection is really closed when it is disposed.
        using var connection = new NpgsqlConnection($"{Server};Database={database};Pooling=false");
        connection.Open();
        using var command = new NpgsqlCommand(sql, connection);
        command.ExecuteNonQuery();
    }

    /// <summary>
    /// A new project as 036's SolutionManager.CreateNewSolution makes it: the platform's origin project.
    /// </summary>
    private Solution NewSolution()
    {
        // The stream is disposed once the origin project has been read from it.
        using var stream = Services().GetRequiredService<IOriginDatabaseSwitcher>().Get(PostgreSQLPlatformManager.Platform).GetOriginSolutionStream();
        var solution = SolutionSerializationBinary.FromStream(new SolutionSerializationContext(null, null), stream);
        solution.Name = "Shop";
        Solution.InitModuleByDefault(solution.Module);
        // The default connection is set to the test database's settings, so Load reads these
        // tables.
        Solution.InitDefaultConnection(solution.Module, _settings);
        return solution;
    }

    /// <summary>
    /// The wizard's steps: load and compare, names, translation to the project culture, the user's
    /// selection of what is added (pre-checked changes stay), relations, then the sync.
    /// </summary>
    private static List<string> Import(Solution solution)
    {
        // A fresh container for each import keeps service state from an earlier import out of the
        // next one.
        var manager = Services().GetRequiredService<ISolutionImportService>().CreateManager(solution, null);
        manager.InitializeSystemObjects();
        manager.Load();
        manager.CompareObjects();
        manager.GenerateDomainNames();
        manager.TranslateObjectDisplayNames(CultureInfo.GetCultureInfo("en-US"), CultureInfo.GetCultureInfo("de-DE"));
        // Only pairs with status Added are switched on; every other pair keeps the SyncProperties
        // value the manager gave it.
        SelectAdded(manager.ComparedObjects);
        manager.CompareRelations();
        SelectAdded(manager.ComparedRelations);
        // Sync writes its report through the trace, and the collected lines are returned for the
        // checks.
        var trace = new LinesTrace();
        manager.Sync(trace);
        return trace.Lines;
    }

    /// <summary>
    /// Recursing into Children also selects added columns under a table that already exists, which
    /// the second import needs for "shipped".
    /// </summary>
    private static void SelectAdded(IEnumerable<IImportPair> pairs)
    {
        foreach (var pair in pairs)
        {
            if (pair.Status == CompareStatus.Added)
            {
                pair.SyncProperties = true;
            }
            SelectAdded(pair.Children);
        }
    }

    [Fact]
    public void NewProject_TablesAndRelationBecomeEntitiesFieldsAndRelation()
    {
        var solution = NewSolution();

        Import(solution);

        var module = solution.Module;
        var customer = module.DataObjects.Single(o => o.Name == "Customer");
        var line = module.DataObjects.Single(o => o.Name == "OrderLine");
        Assert.Equal(2, module.DataObjects.Count);
        // The table order_lines becomes the entity OrderLine with display name "Order Line" and
        // keeps the table name as its mapping.
        Assert.Equal(("Order Line", "order_lines"), (line.DisplayName, line.DatabaseMapping.Name));
        Assert.Equal(["Id", "FullName"], customer.Properties.OfType<PlainDataObjectProperty>().Select(p => p.Name));
        Assert.Equal(["Id", "CustomerId", "Amount", "Note"], line.Properties.OfType<PlainDataObjectProperty>().Select(p => p.Name));
        var fullName = customer.Properties.OfType<PlainDataObjectProperty>().Single(p => p.Name == "FullName");
        Assert.Equal(("Full Name", "full_name"), (fullName.DisplayName, fullName.DatabaseMapping.Name));
        // The single key field maps to line_id, although the property made from it is named Id.
        Assert.Equal("line_id", line.Key.Fields.Single().DatabaseMapping.Name);

        var relation = Assert.Single(line.Relations);
        Assert.Same(customer, relation.ParentEntity);
        Assert.Equal(RelationType.OneToMany, relation.Type);
        var field = Assert.Single(relation.Fields);
        // The relation pairs the parent's key Id with the child's CustomerId.
        Assert.Equal(("Id", "CustomerId"), (field.ParentField.Name, field.ChildField.Name));
        Assert.Contains(relation.NavigationToParentProperty, line.Properties);
    }

    [Fact]
    public void Sync_AddedAndDroppedColumnsAreReportedAndApplied()
    {
        var solution = NewSolution();
        Import(solution);
        // Between the two imports the table gains shipped and loses note, so the second import has
        // one addition and one removal.
        Execute(_database, "ALTER TABLE order_lines ADD COLUMN shipped date; ALTER TABLE order_lines DROP COLUMN note;");

        var trace = Import(solution);

        var line = solution.Module.DataObjects.Single(o => o.Name == "OrderLine");
        Assert.Equal(["Id", "CustomerId", "Amount", "Shipped"], line.Properties.OfType<PlainDataObjectProperty>().Select(p => p.Name));
        // Only entity lines and indented property lines are compared, in report order: the entity,
        // then the added property, then the removed one.
        Assert.Equal(["Entity: OrderLine", "   Property: Shipped added.", "   Property: Note removed."],
            trace.Where(l => l.StartsWith("Entity") || l.StartsWith("   ")));
        // Customer's FullName is still there exactly once, so repeating the import does not
        // duplicate properties that did not change.
        Assert.Single(solution.Module.DataObjects.Single(o => o.Name == "Customer").Properties.OfType<PlainDataObjectProperty>(), p => p.Name == "FullName");
    }

    /// <summary>
    /// Each Write and each WriteLine adds its own entry; a WriteLine with no message adds an empty
    /// one.
    /// </summary>
    private sealed class LinesTrace : ITrace
    {
        public List<string> Lines { get; } = new();

        public void Write(string message) => Lines.Add(message);

        public void WriteLine(string message = null) => Lines.Add(message ?? string.Empty);
    }
}
