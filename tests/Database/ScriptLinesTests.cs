/*
 * Runs the MySQL, PostgreSQL and Oracle helpers' ConvertToScriptLines on one input in which a tab
 * is replaced by an empty string. It checks that all three return the same single quoted line with
 * the tab removed.
 */
using MySqlLines = SolveLix.Database.MySQL.Helper.MySQLHelper.TextWorker;
using OracleLines = SolveLix.Database.Oracle.Helper.OracleHelper.TextWorker;
using PostgreSqlLines = SolveLix.Database.PostgreSQL.Helper.PostgreSQLHelper.TextWorker;

namespace CodeCruiser.Tests.Database;

/// <summary>
/// The platform helpers' conversion of a text into script lines; needs no server.
/// </summary>
public sealed class ScriptLinesTests
{
    private static string Within(Func<string> convert)
    {
        var task = Task.Run(convert);
        // The conversion runs on a pool thread, so a conversion that never returns fails the test
        // after ten seconds rather than hanging the run.
        Assert.True(task.Wait(TimeSpan.FromSeconds(10)), "conversion does not end");
        return task.Result;
    }

    [Fact]
    public void ConvertToScriptLines_SubstringReplacedByNothing_IsRemoved()
    {
        string[] tab = ["\t"], none = [""];
        Assert.Equal("'abc'", Within(() => MySqlLines.ConvertToScriptLines("ab\tc", tab, none, "'", "' +", "'", 80, MySqlLines.MultilineModes.None, 0)));
        Assert.Equal("'abc'", Within(() => PostgreSqlLines.ConvertToScriptLines("ab\tc", tab, none, "'", "' +", "'", 80, PostgreSqlLines.MultilineModes.None, 0)));
        Assert.Equal("'abc'", Within(() => OracleLines.ConvertToScriptLines("ab\tc", tab, none, "'", "' +", "'", 80, OracleLines.MultilineModes.None, 0)));
    }
}
