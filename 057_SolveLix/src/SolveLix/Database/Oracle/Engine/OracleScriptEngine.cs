/*
 * Runs SQL text, stored procedures and queries against Oracle through Oracle.ManagedDataAccess,
 * returning DataSet, DataTable, scalar or reader results. A long-lived connection exists only
 * after OpenConnection. While it is not open, each execute call opens a temporary connection and
 * closes it in its finally block, and the private CloseConnection overload tells the two apart by
 * comparing against the Connection property. Transactions form a stack on the long-lived
 * connection and are attached only to commands running on it. GetOpenConnection clears _lastError,
 * and the private CloseConnection raises any recorded error as ScriptEngineException.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Text.RegularExpressions;
using SolveLix.Database.Contracts;
using Microsoft.Extensions.DependencyInjection;
using Oracle.ManagedDataAccess.Client;

namespace SolveLix.Database.Oracle.Engine;

internal sealed class OracleScriptEngine : IScriptEngine, IDisposable
{
    /// <summary>
    /// Parsed once in the constructor. Every new connection, temporary or long-lived, is built from
    /// its ToString().
    /// </summary>
    private readonly OracleConnectionStringBuilder _connBuilder;
    /// <summary>
    /// The innermost transaction is on top. Commit and Rollback always act on the most recently
    /// begun one, and CloseConnection() rolls back all that remain.
    /// </summary>
    private readonly Stack<OracleTransaction> _transactions;
    /// <summary>
    /// Set by InfoHandler, cleared at the start of each call by GetOpenConnection, and turned into
    /// a ScriptEngineException by the private CloseConnection.
    /// </summary>
    private OracleError? _lastError;

    private OracleCommand GetCommand(string script, OracleConnection conn)
    {
        OracleTransaction? transaction = null;

        // A temporary connection never gets a transaction, because the stacked transactions belong
        // to the long-lived Connection. Only the top one is used, so after nested BeginTransaction
        // calls, commands join the newest.
        if (Connection == conn && _transactions.Count > 0)
        {
            transaction = _transactions.Peek();
        }
        
        return new OracleCommand(script, conn)
        {
            Transaction = transaction,
            CommandTimeout = ExecutionTimeout
        };
    }


    /// <summary>
    /// ADO.NET CommandTimeout is measured in seconds, so each command may run for up to 5000
    /// seconds.
    /// </summary>
    private static int ExecutionTimeout => 5000;

    /// <summary>
    /// Builds on GetCommand, so procedure calls also join the current transaction. Parameters are
    /// added in the order given.
    /// </summary>
    private OracleCommand GetCommandWithParameters(string name, OracleConnection connection, CommandType type, params OracleParameter[] parameters)
    {
        OracleCommand command = GetCommand(name, connection);
        command.CommandType = type;

        foreach (OracleParameter parameter in parameters)
        {
            command.Parameters.Add(parameter);
        }

        return command;
    }

    private IScriptEngineLogger Logger { get; }

    /// <exception cref="ArgumentNullException">
    ///     <paramref name="connString"/> is <see langword="null" />.
    /// </exception>
    public OracleScriptEngine(string connString, IScriptEngineLogger? logger = null)
    {
        Logger = logger ?? EmptyScriptEngineLogger.Instance;

        // An empty string is rejected the same way as null, with ArgumentNullException.
        if (string.IsNullOrEmpty(connString))
        {
            throw new ArgumentNullException(nameof(connString));
        }

        _connBuilder = new OracleConnectionStringBuilder(connString);

        _transactions = new Stack<OracleTransaction>();
    }        

    private OracleConnection? Connection { get; set; }
    IDbConnection? IScriptEngine.Connection => Connection;

    public bool IsConnectionOpen
    {
        [DebuggerStepThrough]
        get => Connection is not null && Connection.State == ConnectionState.Open;
    }

    /// <summary>
    /// Requires the long-lived connection from OpenConnection, because temporary connections never
    /// receive transactions.
    /// </summary>
    public void BeginTransaction()
    {
        if (Connection is null)
        {
            throw new ApplicationException("Open connection first");
        }
        
        OracleTransaction transaction = Connection.BeginTransaction();
        _transactions.Push(transaction);
    }

    public void CommitTransaction()
    {
        // The transaction is popped before Commit, so it leaves the stack even if Commit throws,
        // and the using block disposes it either way.
        using (OracleTransaction transaction = PopCurrentTransaction())
        {
            transaction.Commit();
        }
    }

    public void RollbackTransaction()
    {
        using (OracleTransaction transaction = PopCurrentTransaction())
        {
            transaction.Rollback();
        }
    }

    /// <summary>
    /// Shared by commit and rollback. An empty stack raises ApplicationException instead of the
    /// InvalidOperationException that Stack.Pop would throw.
    /// </summary>
    private OracleTransaction PopCurrentTransaction()
    {
        if (_transactions.Count == 0)
        {
            throw new ApplicationException("Begin transaction first");
        }

        return _transactions.Pop();
    }

    public void ResetSchema()
    {
        ChangeSchema(string.Empty);
    }

    public void ChangeSchema(string schema)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// The pattern handed to SqlScriptHelper.ParseCommands matches lines that consist only of "--
    /// GO", with optional surrounding whitespace.
    /// </summary>
    public IEnumerable<string> ParseCommands(string script) => SqlScriptHelper.ParseCommands(script, @"^\s*-- GO\s*$");

    public DataSet ExecuteDataAdapter(string script)
    {
        DataSet data = new DataSet();
        OracleConnection? connection = null;

        try
        {
            connection = GetOpenConnection();

            // Fill reads every result set the script returns into the DataSet, one table each.
            OracleDataAdapter dataAdapter = new OracleDataAdapter(GetCommand(script, connection));

            dataAdapter.Fill(data);
        }
        finally
        {
            // connection stays null if GetOpenConnection threw, and the private CloseConnection
            // accepts null. A long-lived connection is left open here.
            CloseConnection(connection);
        }

        return data;
    }

    public void ExecuteProcedure(string name, params OracleParameter[] parameters)
    {
        OracleConnection? connection = null;

        try
        {
            connection = GetOpenConnection();

            // With CommandType.StoredProcedure, the command text is the procedure name rather than
            // SQL.
            OracleCommand command = GetCommandWithParameters(name, connection, CommandType.StoredProcedure, parameters);

            command.ExecuteNonQuery();
        }
        finally
        {
            CloseConnection(connection);
        }
    }

    public object? ExecuteProcedureScalar(string name, params OracleParameter[] parameters)
    {
        OracleConnection? connection = null;

        try
        {
            connection = GetOpenConnection();

            OracleCommand command = GetCommandWithParameters(name, connection, CommandType.StoredProcedure, parameters);

            // ExecuteScalar returns the first column of the first row. The finally block still
            // closes a temporary connection after that value is taken.
            return command.ExecuteScalar();
        }
        finally
        {
            CloseConnection(connection);
        }
    }

    public DataTable GetProcedureResult(string name, params OracleParameter[] parameters)
    {
        DataTable resultTable = new DataTable();
        OracleConnection? connection = null;

        try
        {
            connection = GetOpenConnection();

            using (OracleDataReader reader = GetCommandWithParameters(name, connection, CommandType.StoredProcedure, parameters)
                .ExecuteReader())
            {
                // Columns are created first from the reader's names and CLR types, so each row's
                // object array lines up by ordinal. For example, a result with ID and NAME yields
                // those two columns and one two-element row per record.
                for (int i = 0; i <= reader.FieldCount - 1; i++)
                {
                    DataColumn column = new DataColumn(reader.GetName(i), reader.GetFieldType(i)!);
                    resultTable.Columns.Add(column);
                }

                while (reader.Read())
                {
                    object?[] values = new object[reader.FieldCount];
                    for (int j = 0; j <= reader.FieldCount - 1; j++)
                    {
                        values[j] = reader[j];
                    }

                    resultTable.Rows.Add(values);
                }
            }
        }
        finally
        {
            CloseConnection(connection);
        }

        return resultTable;
    }

    public void ExecuteNonQuery(string script)
    {
        OracleConnection? connection = null;

        try
        {
            script = Regex.Replace(script, @"/\*.*?\*/", string.Empty);
            script = Regex.Replace(script, @"--.*\r\n", string.Empty);
            script = Regex.Replace(script, @"\r\n", " ");

            // Oracle rejects a trailing semicolon on a plain SQL statement, but a PL/SQL block
            // needs its final END;. So "DELETE FROM t;" becomes "DELETE FROM t", while "BEGIN p;
            // END;" is sent unchanged.
            if (script.EndsWith(";", StringComparison.InvariantCultureIgnoreCase) && !script.EndsWith("END;", StringComparison.InvariantCultureIgnoreCase))
            {
                script = script.Substring(0, script.Length - 1);
            }

            connection = GetOpenConnection();

            using (OracleCommand command = GetCommand(script, connection))
            {
                command.ExecuteNonQuery();
            }
        }
        finally
        {
            CloseConnection(connection);
        }
    }

    /// <summary>
    /// Unlike the single-argument overload, this one sends the SQL text as given, with no comment
    /// stripping or semicolon trimming.
    /// </summary>
    public void ExecuteNonQuery(string sql, params OracleParameter[] parameters)
    {
        OracleConnection? connection = null;

        try
        {
            connection = GetOpenConnection();

            OracleCommand command = GetCommand(sql, connection);

            foreach (OracleParameter parameter in parameters)
            {
                command.Parameters.Add(parameter);
            }

            command.ExecuteNonQuery();
        }
        finally
        {
            CloseConnection(connection);
        }
    }

    /// <summary>
    /// Delegates with no parameters, so both overloads share the same connection handling and
    /// row-copying logic.
    /// </summary>
    public DataTable ExecuteQuery(string script) => ExecuteQuery(script, Array.Empty<OracleParameter>());

    public DataTable ExecuteQuery(string sql, params OracleParameter[] parameters)
    {
        OracleConnection? connection = null;
        DataTable resultTable = new DataTable();

        try
        {
            connection = GetOpenConnection();

            OracleCommand command = GetCommand(sql, connection);

            foreach (OracleParameter parameter in parameters)
            {
                command.Parameters.Add(parameter);
            }

            using (OracleDataReader reader = command.ExecuteReader())
            {
                for (int i = 0; i <= reader.FieldCount - 1; i++)
                {
                    DataColumn column = new DataColumn(reader.GetName(i), reader.GetFieldType(i)!);
                    resultTable.Columns.Add(column);
                }

                while (reader.Read())
                {
                    object?[] values = new object[reader.FieldCount];
                    for (int j = 0; j <= reader.FieldCount - 1; j++)
                    {
                        values[j] = reader[j];
                    }

                    resultTable.Rows.Add(values);
                }
            }
        }
        finally
        {
            CloseConnection(connection);
        }

        return resultTable;
    }

    /// <summary>
    /// Logs each error in the message with code 0 and keeps the last one, which the next private
    /// CloseConnection call raises.
    /// </summary>
    private void InfoHandler(object sender, OracleInfoMessageEventArgs e)
    {
        foreach (OracleError err in e.Errors)
        {
            Logger.WriteError(0, err.Message);

            _lastError = err;
        }
    }

    /// <summary>
    /// The connection is left open because the returned reader still uses it; when it is temporary,
    /// it is closed when the reader is closed or disposed.
    /// </summary>
    public DbDataReader ExecuteReader(string script)
    {
        OracleConnection connection = GetOpenConnection();

        try
        {
            return GetCommand(script, connection).ExecuteReader(connection != Connection ? CommandBehavior.CloseConnection : CommandBehavior.Default);
        }
        catch
        {
            // Only a temporary connection is closed on failure. The long-lived one stays open for
            // later calls and transactions.
            if (connection != Connection)
            {
                connection.Close();
            }
            throw;
        }
    }

    /// <summary>
    /// Turns any exception from OpenConnection, including "Connection already opened", into a false
    /// result plus its message.
    /// </summary>
    public bool TryOpenConnection(out string? errorMessage)
    {
        try
        {
            OpenConnection();

            errorMessage = null;
            return true;
        }
        catch (Exception e)
        {
            errorMessage = e.Message;
        }
        return false;
    }

    public void OpenConnection()
    {
        // A connection that is still open or connecting is an error. Only a closed or broken one
        // may be replaced.
        if (Connection is not null)
        {
            if (Connection.State != ConnectionState.Closed &&
                Connection.State != ConnectionState.Broken)
            {
                throw new ApplicationException("Connection already opened");
            }
        }

        // Stacked transactions from the previous connection are dropped without rollback, since
        // that connection is already closed or broken.
        _transactions.Clear();
        CloseConnection(Connection);

        Connection = CreateConnection();
    }

    private OracleConnection GetOpenConnection()
    {
        _lastError = null;
        
        // Reuses the long-lived connection only when it is open. Otherwise the caller gets a new,
        // already opened temporary connection that it must close.
        return IsConnectionOpen ? Connection! : CreateConnection();
    }

    private OracleConnection CreateConnection()
    {
        OracleConnection newConnection = new OracleConnection(_connBuilder.ToString());

        newConnection.Open();

        return newConnection;
    }

    public void CloseConnection()
    {
        // Rolls back every open transaction, innermost first, before the connection is
        // force-closed, so nothing pending is committed.
        while (_transactions.Count > 0)
        {
            OracleTransaction transaction = _transactions.Pop();

            transaction.Rollback();

            transaction.Dispose();
        }

        CloseConnection(Connection, true);
        
        Connection = null;
    }

    private void CloseConnection(OracleConnection? connection, bool force = false)
    {
        // Because | binds tighter than &&, the test reads as (not the long-lived connection, or
        // force) and not null and open. Execute calls therefore close only temporary connections,
        // while CloseConnection() passes force to close the long-lived one.
        if (connection != Connection | force && connection is not null && connection.State == ConnectionState.Open)
        {
            connection.Close();
        }

        // Runs after the close, so a recorded Oracle error surfaces as ScriptEngineException even
        // when the command itself returned normally.
        if (_lastError != null)
        {
            throw new ScriptEngineException(_lastError.Message);
        }
    }

    /// <summary>
    /// Only OracleException and types derived from it count as client exceptions.
    /// </summary>
    public bool IsDBClientException(Exception exception)
    {
        return exception is OracleException;
    }

    /// <summary>
    /// Combines the connection string text with the current open state.
    /// </summary>
    public override string ToString()
    {
        return $"{_connBuilder}; IsOpened: {IsConnectionOpen}";
    }

    /// <summary>
    /// Rolls back any pending transactions and closes the long-lived connection through
    /// CloseConnection().
    /// </summary>
    public void Dispose()
    {
        CloseConnection();
    }
}
