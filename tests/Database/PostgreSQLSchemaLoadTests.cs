/*
 * Creates a uniquely named PostgreSQL database for each test, fills it with two tables, a foreign
 * key, a secondary index and a view, and reads it back through the platform manager's load
 * manager. The constructor and Dispose bracket every test because xUnit builds a fresh instance
 * per Fact. WITH (FORCE) drops the database even while sessions are still open. Connect resolves
 * the manager from the switcher and points new connection settings at that database. The
 * wrong-password test expects a failed check and an empty schema, not an exception.
 */
using Microsoft.Extensions.DependencyInjection;
using Npgsql;
using SolveLix.Dapper;
using SolveLix.Database;
using SolveLix.Database.Contracts;
using SolveLix.Database.PostgreSQL;
using SolveLix.Database.PostgreSQL.Objects;

namespace CodeCruiser.Tests.Database;

/// <summary>
/// Reads a live PostgreSQL schema through the platform's load manager, as the import wizard does.
/// Needs the server on 127.0.0.1:5432 (user postgres, password postgres).
/// </summary>
public sealed class PostgreSQLSchemaLoadTests : IDisposable
{
    private const string Server = "Host=127.0.0.1;Port=5432;Username=postgres";
    /// <summary>
    /// A GUID in "N" format is 32 lowercase hex digits with no dashes, so the name is a plain
    /// identifier that needs no quoting in CREATE and DROP.
    /// </summary>
    private readonly string _database = "cc_test_" + Guid.NewGuid().ToString("N");

    public PostgreSQLSchemaLoadTests()
    {
        // The new database does not exist yet, so the statement goes over a connection to the
        // existing postgres database.
        Execute("postgres", $"CREATE DATABASE {_database}");
        Execute(_database, """
            CREATE TABLE customer (id serial PRIMARY KEY, name varchar(50) NOT NULL, created timestamp DEFAULT now());
            CREATE TABLE orders (order_id integer GENERATED ALWAYS AS IDENTITY PRIMARY KEY,
                customer_id integer NOT NULL REFERENCES customer (id) ON DELETE CASCADE, amount numeric(10,2));
            CREATE INDEX ix_orders_customer ON orders (customer_id);
            CREATE VIEW customer_orders AS SELECT c.name, o.amount FROM customer c JOIN orders o ON o.customer_id = c.id;
            """);
    }

    public void Dispose() => Execute("postgres", $"DROP DATABASE IF EXISTS {_database} WITH (FORCE)");

    private static void Execute(string database, string sql)
    {
        // Pooling is off, so each connection closes when it is disposed instead of staying idle in
        // a pool.
        using var connection = new NpgsqlConnection($"{Server};Password=postgres;Database={database};Pooling=false");
        connection.Open();
        using var command = new NpgsqlCommand(sql, connection);
        command.ExecuteNonQuery();
    }

    /// <summary>
    /// The services as the program registers them; the platform manager comes from the switcher.
    /// </summary>
    private IDatabasePlatformManager Connect(string password, out SolveLix.Database.Contracts.Objects.IDatabaseConnectionSettings settings)
    {
        var services = new ServiceCollection();
        services.AddDapperDependencies();
        services.AddDatabaseContractsDependencies();
        services.AddDatabaseDependencies();
        services.AddDatabasePostgreSQLDependencies();
        var manager = services.BuildServiceProvider().GetRequiredService<IDatabasePlatformSwitcher>().Get(PostgreSQLPlatformManager.Platform);
        settings = manager.CreateConnectionSettings();
        // Only the password varies, which lets one test pass a wrong one; unlike Execute, this
        // string leaves pooling at its default.
        settings.ConnectionString = $"{Server};Password={password};Database={_database}";
        return manager;
    }

    [Fact]
    public void Load_ReadsTablesColumnsKeysRelationAndView()
    {
        var manager = Connect("postgres", out var settings);

        var schema = (PostgreSQLSchema)manager.CreateLoadManager(settings).Load();

        var customer = schema.Objects.Single(o => o.Settings.Name == "customer");
        var orders = schema.Objects.Single(o => o.Settings.Name == "orders");
        var view = schema.Objects.Single(o => o.Settings.Name == "customer_orders");
        // Three objects in all: the secondary index and the serial column's sequence do not show
        // up as objects of their own.
        Assert.Equal(3, schema.Objects.Count);
        Assert.Equal(("public", PostgreSQLDataObjectType.Table), (customer.Settings.Schema, customer.Settings.Type));
        Assert.Equal(PostgreSQLDataObjectType.View, view.Settings.Type);
        Assert.Contains("JOIN orders", ((SolveLix.Database.PostgreSQL.Objects.ExtraSettings.Object.PostgreSQLDataObjectViewExtraSettings)view.Settings.ExtraSettings).Body);

        Assert.Equal(new[] { "id", "name", "created" }, customer.Fields.Select(f => f.Name));
        var name = customer.Fields[1].Settings;
        // varchar(50) comes back under its full SQL name with length 50, and NOT NULL becomes
        // Nullable false.
        Assert.Equal(("character varying", 50, false), (name.SqlType, name.Length, name.Nullable));
        Assert.Equal(PostgreSQLFieldType.Identity, customer.Fields[0].Settings.Type);
        // Both serial and GENERATED ALWAYS AS IDENTITY columns map to the Identity field type.
        Assert.Equal(PostgreSQLFieldType.Identity, orders.Fields[0].Settings.Type);
        Assert.Equal("numeric", orders.Fields[2].Settings.SqlType);
        // The column default now() is turned into the C# expression DateTime.Now.
        Assert.Equal("DateTime.Now", customer.Fields[2].Settings.GetCodeDefault());

        // Only primary keys are read as indexes.
        var key = Assert.Single(orders.Indexes);
        // Key is the same instance as the one index, and its name is the one PostgreSQL gives an
        // unnamed primary key.
        Assert.Same(key, orders.Key);
        Assert.Equal(("orders_pkey", "order_id"), (key.Settings.Name, key.Fields.Single().Name));
        Assert.Equal("id", customer.Key.Fields.Single().Name);

        var relation = Assert.Single(schema.Relations);
        Assert.Same(customer, relation.Parent);
        Assert.Same(orders, relation.Child);
        var pair = Assert.Single(relation.Fields);
        Assert.Equal(("id", "customer_id"), (pair.ParentField.Name, pair.ChildField.Name));
        // No ON UPDATE clause was given, so the update action is the server default NO ACTION,
        // while delete keeps CASCADE.
        Assert.Equal((PostgreSQLRelationActionType.Cascade, PostgreSQLRelationActionType.NoAction), (relation.Settings.DeleteAction, relation.Settings.UpdateAction));
        // The REFERENCES clause gives the constraint no name, so the server generates one and the
        // loader marks the relation as system-named.
        Assert.True(relation.Settings.IsSystemNamed);
    }

    [Fact]
    public void WrongPassword_IsReportedAndLoadsNothing()
    {
        var manager = Connect("wrong", out var settings);

        using var query = manager.CreateDbQuery(settings);
        Assert.False(query.CheckConnection(out var message));
        Assert.Contains("password authentication failed", message);

        // Load does not throw on a failed connection; it returns a schema with no objects and no
        // relations.
        var schema = manager.CreateLoadManager(settings).Load();
        Assert.Empty(schema.Objects);
        Assert.Empty(schema.Relations);
    }
}
