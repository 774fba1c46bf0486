/*
 * Reads a live MariaDB schema through the MySQL platform manager from a minimal container and
 * checks what comes back. The load test creates a database with a short unique name, holding two
 * tables linked by a cascading foreign key, an extra index and a view, and drops it in finally.
 * The second test checks that a wrong password fails CheckConnection with the server's message and
 * that Load then returns no objects.
 */
using Microsoft.Extensions.DependencyInjection;
using MySql.Data.MySqlClient;
using SolveLix.Database;
using SolveLix.Database.Contracts;
using SolveLix.Database.MySQL;
using SolveLix.Database.MySQL.Objects;
using SolveLix.Database.MySQL.Objects.ExtraSettings.Object;

namespace CodeCruiser.Tests.Database;

/// <summary>
/// Reads a live MariaDB schema (127.0.0.1:3306, user cc/cc) through the registered MySQL platform
/// manager, as the import wizard does.
/// </summary>
public sealed class MySQLSchemaLoadTests
{
    /// <summary>
    /// The password is left off, so each caller appends its own, and the load test adds the
    /// database as well.
    /// </summary>
    private const string Server = "Server=127.0.0.1;Port=3306;User ID=cc;";

    private static IDatabasePlatformManager GetPlatformManager()
    {
        var services = new ServiceCollection();
        services.AddDatabaseDependencies();
        services.AddDatabaseMySQLDependencies();
        return services.BuildServiceProvider().GetRequiredService<IDatabasePlatformSwitcher>().Get(MySQLPlatformManager.Platform);
    }

    private static void Execute(string sql)
    {
        // The connection names no database, so Execute can create and drop databases; the setup
        // script chooses its database with USE.
        using var connection = new MySqlConnection(Server + "Password=cc");
        connection.Open();
        using var command = new MySqlCommand(sql, connection);
        command.ExecuteNonQuery();
    }

    [Fact]
    public void Load_reads_tables_key_relation_and_view()
    {
        // The first eight hex digits of a Guid keep the database name short but still unique per
        // run.
        var database = "cc_test_" + Guid.NewGuid().ToString("N")[..8];
        Execute($"CREATE DATABASE {database}");
        try
        {
            Execute($"""
                USE {database};
                CREATE TABLE customer (id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, name VARCHAR(100) NOT NULL DEFAULT 'x');
                CREATE TABLE orders (id INT NOT NULL PRIMARY KEY, customer_id INT NOT NULL,
                    CONSTRAINT fk_orders_customer FOREIGN KEY (customer_id) REFERENCES customer (id) ON DELETE CASCADE);
                CREATE INDEX ix_orders_customer ON orders (customer_id);
                CREATE VIEW customer_orders AS SELECT c.name, o.id FROM customer c JOIN orders o ON o.customer_id = c.id;
                """);

            var manager = GetPlatformManager();
            var connection = manager.CreateConnectionSettings();
            connection.ConnectionString = Server + "Password=cc;Database=" + database;
            // Load returns a general schema; casting to MySQLSchema gives access to the MySQL
            // objects and relations.
            var schema = (MySQLSchema)manager.CreateLoadManager(connection).Load();

            // Objects are keyed by name; ToDictionary would throw on two objects with the same
            // name.
            var objects = schema.Objects.ToDictionary(o => o.Settings.Name);
            // Both tables and the view come back, sorted by name so the comparison does not depend
            // on load order.
            Assert.Equal(["customer", "customer_orders", "orders"], objects.Keys.Order());
            var customer = objects["customer"];
            // The AUTO_INCREMENT column is read as the Identity field type.
            Assert.Equal(MySQLFieldType.Identity, customer.Fields.Single(f => f.Settings.Name == "id").Settings.Type);
            var name = customer.Fields.Single(f => f.Settings.Name == "name").Settings;
            // VARCHAR(100) NOT NULL reads back as "character varying" with length 100, not
            // nullable.
            Assert.Equal(("character varying", 100, false), (name.SqlType, name.Length, name.Nullable));
            // Only keys are modelled: the orders index on customer_id is not read.
            var orders = objects["orders"];
            // The only index read on orders is the primary key on id.
            Assert.Equal("id", Assert.Single(orders.Indexes).Fields.Single().Settings.Name);
            Assert.True(orders.Key.IsObjectKey);

            var relation = Assert.Single(schema.Relations);
            // The parent is the referenced table customer and the child is orders; ON DELETE
            // CASCADE maps to Cascade.
            Assert.Equal(("fk_orders_customer", customer, orders, MySQLRelationActionType.Cascade),
                (relation.Settings.Name, relation.Parent, relation.Child, relation.Settings.DeleteAction));
            Assert.Equal(("id", "customer_id"), (relation.Fields.Single().ParentField.Settings.Name, relation.Fields.Single().ChildField.Settings.Name));

            var view = objects["customer_orders"];
            Assert.Equal(MySQLDataObjectType.View, view.Settings.Type);
            // The body is checked for lower-case "join", although the script wrote JOIN, so the
            // check relies on the body as the server returns it.
            Assert.Contains("join", ((MySQLDataObjectViewExtraSettings)view.Settings.ExtraSettings).Body);
        }
        finally
        {
            // In finally, so the database is dropped even when an assertion fails.
            Execute($"DROP DATABASE {database}");
        }
    }

    [Fact]
    public void Wrong_password_is_reported_and_loads_nothing()
    {
        var manager = GetPlatformManager();
        var connection = manager.CreateConnectionSettings();
        connection.ConnectionString = Server + "Password=wrong;Database=mysql";

        // CheckConnection reports failure through its return value and the out message rather than
        // by throwing.
        Assert.False(manager.CreateDbQuery(connection).CheckConnection(out var message));
        Assert.Contains("Access denied for user 'cc'", message);
        // Loading over a connection that cannot log in gives an empty object list.
        Assert.Empty(manager.CreateLoadManager(connection).Load().Objects);
    }
}
