/*
 * Tests the SQL script deployment service on a PostgreSQL database that each test instance creates
 * and drops on Dispose. Create builds the service from the registered factory, with settings for
 * that database and a trace that records each line. Each test opens the service, deploys one
 * script and afterwards checks the database through Scalar on its own connection. The scripts
 * separate their commands with a "-- GO" line; a failing command makes the whole script fail and
 * leaves none of its tables behind.
 */
using Microsoft.Extensions.DependencyInjection;
using Npgsql;
using SolveLix.CodeCruiser.Services.Sql;
using SolveLix.Common.Logging;
using SolveLix.Database;
using SolveLix.Database.Contracts;
using SolveLix.Database.PostgreSQL;

namespace CodeCruiser.Tests.Database;

/// <summary>
/// Deploys scripts as the import wizard (ApplySystemObjects) and the metadata deployment do.
/// Needs the server on 127.0.0.1:5432 (user postgres, password postgres).
/// </summary>
public sealed class DeploySqlScriptTests : IDisposable
{
    private const string Server = "Host=127.0.0.1;Port=5432;Username=postgres;Password=postgres";
    private readonly string _database = "cc_test_" + Guid.NewGuid().ToString("N");
    /// <summary>
    /// The field is shared with the service, so the test can still read what the service reported
    /// after disposing it.
    /// </summary>
    private readonly LinesTrace _trace = new();

    /// <summary>
    /// The database is created through Scalar as well, which also runs statements that return no
    /// rows.
    /// </summary>
    public DeploySqlScriptTests() => Scalar("postgres", $"CREATE DATABASE {_database}");

    public void Dispose() => Scalar("postgres", $"DROP DATABASE IF EXISTS {_database} WITH (FORCE)");

    private static object Scalar(string database, string sql)
    {
        using var connection = new NpgsqlConnection($"{Server};Database={database};Pooling=false");
        connection.Open();
        using var command = new NpgsqlCommand(sql, connection);
        // ExecuteScalar returns the first column of the first row; PostgreSQL's count(*) is bigint
        // and comes back as long, hence the 0L in the checks.
        return command.ExecuteScalar();
    }

    private DeploySqlScriptService Create()
    {
        var services = new ServiceCollection();
        services.AddDatabaseContractsDependencies();
        services.AddDatabaseDependencies();
        services.AddDatabasePostgreSQLDependencies();
        services.AddCodeCruiserServicesSqlDependencies();
        var provider = services.BuildServiceProvider();
        var settings = provider.GetRequiredService<IDatabasePlatformSwitcher>().Get(PostgreSQLPlatformManager.Platform).CreateConnectionSettings();
        settings.ConnectionString = $"{Server};Database={_database};Pooling=false";
        // The service writes its messages to _trace, which the failure test searches.
        return provider.GetRequiredService<IDeploySqlScriptServiceFactory>().Create(settings, _trace);
    }

    [Fact]
    public void Deploy_RunsEveryCommandOfTheScript()
    {
        using (var service = Create())
        {
            service.Open();
            // The two commands are separated by a "-- GO" line, and both must run for the table to
            // hold 7.
            var result = service.Deploy("CREATE TABLE cc_a (id int);\r\n-- GO\r\nINSERT INTO cc_a VALUES (7);\r\n", true);
            Assert.Equal(DeploySqlScriptResultType.Success, result.Type);
        }

        Assert.Equal(7, Scalar(_database, "SELECT id FROM cc_a"));
    }

    [Fact]
    public void Deploy_FailingCommand_GivesFailAndRollsBackTheScript()
    {
        using (var service = Create())
        {
            service.Reopen();
            // The CREATE succeeds and the INSERT into a missing table then fails, so the outcome
            // shows whether the first command is kept.
            var result = service.Deploy("CREATE TABLE cc_b (id int);\r\n-- GO\r\nINSERT INTO cc_missing VALUES (1);", true);
            Assert.Equal(DeploySqlScriptResultType.Fail, result.Type);
        }

        Assert.Contains(_trace.Lines, l => l.Contains("cc_missing"));
        // cc_b missing from pg_tables shows that the CREATE before the failing command was rolled
        // back too.
        Assert.Equal(0L, Scalar(_database, "SELECT count(*) FROM pg_tables WHERE tablename = 'cc_b'"));
    }

    [Fact]
    public void Deploy_TwoCommentsOnALine_KeepsTheSqlBetweenThem()
    {
        using (var service = Create())
        {
            service.Open();
            // The column list sits between two comments on one line; if the text between them were
            // lost, the CREATE would fail.
            Assert.Equal(DeploySqlScriptResultType.Success, service.Deploy("CREATE TABLE cc_c /* one */ (id int) /* two */;", true).Type);
        }

        // The count query itself fails when the table does not exist, so 0 shows the table was
        // created and is empty.
        Assert.Equal(0L, Scalar(_database, "SELECT count(*) FROM cc_c"));
    }

    private sealed class LinesTrace : ITrace
    {
        public List<string> Lines { get; } = new();

        public void Write(string message) => Lines.Add(message);

        public void WriteLine(string message = null) => Lines.Add(message ?? string.Empty);
    }
}
