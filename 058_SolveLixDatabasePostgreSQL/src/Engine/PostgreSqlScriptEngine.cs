/*
 * Runs SQL scripts, stored procedures and queries against PostgreSQL through Npgsql, either on one
 * shared connection opened by OpenConnection or on a short-lived connection created for each call.
 * GetOpenConnection hands out the shared connection when it is open and otherwise a new one;
 * CloseConnection(connection) later closes only the per-call connections, so the shared connection
 * survives between calls. Transactions are kept on a stack and are attached to commands only when
 * those commands run on the shared connection. Query results are copied into a DataSet or
 * DataTable before the connection closes, except in ExecuteReader.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using SolveLix.Database.Contracts;
using Npgsql;
namespace SolveLix.Database.PostgreSQL.Engine
{
    internal sealed partial class PostgreSQLScriptEngine : IScriptEngine
    {
        /// <summary>
        /// Holds the parsed connection string; each new connection is built from its ToString
        /// result.
        /// </summary>
        private readonly NpgsqlConnectionStringBuilder _connBuilder;
        /// <summary>
        /// Transactions begun on the shared connection, with the most recent on top; commit and
        /// rollback always act on the top entry.
        /// </summary>
        private readonly Stack<NpgsqlTransaction> _transactions;
        private NpgsqlException _lastError;

        private NpgsqlCommand GetCommand(string script, NpgsqlConnection conn)
        {
            NpgsqlTransaction transaction = null;
            // Per-call connections get no transaction, because a transaction belongs to the
            // connection it was begun on.
            if (Connection == conn && _transactions.Count > 0)
            {
                transaction = _transactions.Peek();
            }
            return new NpgsqlCommand(script, conn)
            {
                Transaction = transaction,
                CommandTimeout = ExecutionTimeout
            };
        }

        /// <summary>
        /// Applied as CommandTimeout to every command that GetCommand builds.
        /// </summary>
        private static int ExecutionTimeout => 5000;

        /// <summary>
        /// Builds on GetCommand, so the transaction rule applies, then sets the command type and
        /// appends the parameters in array order.
        /// </summary>
        private NpgsqlCommand GetCommandWithParameters(string name, NpgsqlConnection connection, CommandType type, params NpgsqlParameter[] parameters)
        {
            NpgsqlCommand command = GetCommand(name, connection);
            command.CommandType = type;
            foreach (NpgsqlParameter p in parameters)
            {
                command.Parameters.Add(p);
            }
            return command;
        }

        private IScriptEngineLogger Logger { get; }

        public PostgreSQLScriptEngine(string connString, IScriptEngineLogger logger = null)
        {
            // A null logger is replaced by the shared empty logger, so Logger is never null.
            Logger = logger ?? EmptyScriptEngineLogger.Instance;
            // Null and empty strings are both rejected, and both raise ArgumentNullException.
            if (string.IsNullOrEmpty(connString))
            {
                throw new ArgumentNullException(nameof(connString));
            }
            _connBuilder = new NpgsqlConnectionStringBuilder(connString);
            _transactions = new Stack<NpgsqlTransaction>();
        }

        public bool IsConnectionOpen
        {
            get
            {
                var connection = Connection;
                // Only the shared connection is checked, and only the Open state counts.
                return connection != null && connection.State == ConnectionState.Open;
            }
        }

        public void BeginTransaction()
        {
            // Only the existence of the shared connection is checked here, not whether it is open.
            if (Connection == null)
            {
                throw new ApplicationException("Open connection first");
            }
            NpgsqlTransaction transaction = Connection.BeginTransaction();
            _transactions.Push(transaction);
        }

        public void CommitTransaction()
        {
            // The transaction is popped before Commit runs, so even if Commit throws it has
            // already left the stack, and the using block still disposes it.
            using (NpgsqlTransaction currentTransaction = PopCurrentTransaction())
            {
                currentTransaction.Commit();
            }
        }

        public void RollbackTransaction()
        {
            using (NpgsqlTransaction currentTransaction = PopCurrentTransaction())
            {
                currentTransaction.Rollback();
            }
        }

        /// <summary>
        /// Throws when no transaction has been begun, so a commit or rollback without
        /// BeginTransaction fails before it touches the database.
        /// </summary>
        private NpgsqlTransaction PopCurrentTransaction()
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

        public IEnumerable<string> ParseCommands(string script)
        {
            // Matches lines that hold only "-- GO" with optional surrounding whitespace; for
            // example, "  -- GO  " matches, but "-- GO now" does not.
            const string goSplittingPattern = @"^\s*-- GO\s*$";
            return SqlScriptHelper.ParseCommands(script, goSplittingPattern);
        }

        public DataSet ExecuteDataAdapter(string script)
        {
            var resultSet = new DataSet();
            NpgsqlConnection connection = null;
            try
            {
                // The fill completes inside the try block, so the DataSet stays usable after a
                // per-call connection is closed.
                connection = GetOpenConnection();
                NpgsqlCommand command = GetCommand(script, connection);
                NpgsqlDataAdapter adapter = new NpgsqlDataAdapter(command);
                adapter.Fill(resultSet);
            }
            finally
            {
                CloseConnection(connection);
            }
            return resultSet;
        }

        public void ExecuteProcedure(string name, params NpgsqlParameter[] parameters)
        {
            NpgsqlConnection connection = null;
            try
            {
                connection = GetOpenConnection();
                NpgsqlCommand command = GetCommandWithParameters(name, connection, CommandType.StoredProcedure, parameters);
                command.ExecuteNonQuery();
            }
            finally
            {
                CloseConnection(connection);
            }
        }

        public object ExecuteProcedureScalar(string name, params NpgsqlParameter[] parameters)
        {
            NpgsqlConnection connection = null;
            try
            {
                connection = GetOpenConnection();
                NpgsqlCommand command = GetCommandWithParameters(name, connection, CommandType.StoredProcedure, parameters);
                return command.ExecuteScalar();
            }
            finally
            {
                CloseConnection(connection);
            }
        }

        public DataTable GetProcedureResult(string name, params NpgsqlParameter[] parameters)
        {
            DataTable table = new DataTable();
            NpgsqlConnection connection = null;
            try
            {
                connection = GetOpenConnection();
                NpgsqlCommand command = GetCommandWithParameters(name, connection, CommandType.StoredProcedure, parameters);
                using (NpgsqlDataReader reader = command.ExecuteReader())
                {
                    // Columns are created from the reader's names and field types before any row
                    // is read, so an empty result still yields a table with its columns.
                    for (int i = 0; i <= reader.FieldCount - 1; i++)
                    {
                        DataColumn column = new DataColumn(reader.GetName(i), reader.GetFieldType(i));
                        table.Columns.Add(column);
                    }
                    while (reader.Read())
                    {
                        object[] rowValues = new object[reader.FieldCount];
                        for (int i = 0; i <= reader.FieldCount - 1; i++)
                            rowValues[i] = reader[i];
                        table.Rows.Add(rowValues);
                    }
                }
            }
            finally
            {
                CloseConnection(connection);
            }
            return table;
        }

        public void ExecuteNonQuery(string script)
        {
            NpgsqlConnection connection = null;
            try
            {
                // Block comments are removed non-greedily and only within one line, since "." does
                // not match a newline. A line comment is dropped only together with its CRLF
                // ending, so a "--" comment on the last line without CRLF stays. Any remaining
                // CRLFs then become spaces. For example, "SELECT 1; -- x\r\nSELECT 2;" becomes
                // "SELECT 1; SELECT 2;", and the semicolon step below turns that into "SELECT 1;
                // SELECT 2".
                script = Regex.Replace(script, @"/\*.*?\*/", string.Empty);
                script = Regex.Replace(script, @"--.*\r\n", string.Empty);
                script = Regex.Replace(script, @"\r\n", " ");
                // One trailing semicolon is removed unless the script ends with "END;", ignoring
                // case, so a block ending in "end;" keeps its terminator.
                if (script.EndsWith(";", StringComparison.InvariantCultureIgnoreCase)
                    && !script.EndsWith("END;", StringComparison.InvariantCultureIgnoreCase))
                {
                    script = script.Substring(0, script.Length - 1);
                }
                connection = GetOpenConnection();
                using (NpgsqlCommand command = GetCommand(script, connection))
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
        /// Unlike the single-argument overload, this one sends the SQL as given, without stripping
        /// comments or trimming the semicolon.
        /// </summary>
        public void ExecuteNonQuery(string sql, params NpgsqlParameter[] parameters)
        {
            NpgsqlConnection connection = null;
            try
            {
                connection = GetOpenConnection();
                NpgsqlCommand command = GetCommand(sql, connection);
                foreach (NpgsqlParameter p in parameters)
                {
                    command.Parameters.Add(p);
                }
                command.ExecuteNonQuery();
            }
            finally
            {
                CloseConnection(connection);
            }
        }

        public DataTable ExecuteQuery(string script)
        {
            return ExecuteQuery(script, Array.Empty<NpgsqlParameter>());
        }

        public DataTable ExecuteQuery(string sql, params NpgsqlParameter[] parameters)
        {
            NpgsqlConnection connection = null;
            DataTable table = new DataTable();
            try
            {
                connection = GetOpenConnection();
                NpgsqlCommand command = GetCommand(sql, connection);
                foreach (NpgsqlParameter p in parameters)
                {
                    command.Parameters.Add(p);
                }
                using (NpgsqlDataReader reader = command.ExecuteReader())
                {
                    for (int i = 0; i <= reader.FieldCount - 1; i++)
                    {
                        DataColumn column = new DataColumn(reader.GetName(i), reader.GetFieldType(i));
                        table.Columns.Add(column);
                    }
                    while (reader.Read())
                    {
                        object[] values = new object[reader.FieldCount];
                        for (int i = 0; i <= reader.FieldCount - 1; i++)
                        {
                            values[i] = reader[i];
                        }
                        table.Rows.Add(values);
                    }
                }
            }
            finally
            {
                CloseConnection(connection);
            }
            return table;
        }

        public DbDataReader ExecuteReader(string script)
        {
            var connection = GetOpenConnection();
            var command = GetCommand(script, connection);
            try
            {
                // On the shared connection, the reader leaves the connection open. On a per-call
                // connection, CommandBehavior.CloseConnection closes the connection when the
                // reader closes, so the caller must dispose the reader.
                return connection == Connection ? command.ExecuteReader() : command.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                // Only a per-call connection is closed on failure; the shared one stays open for
                // later calls.
                if (connection != Connection)
                {
                    connection.Close();
                }
                throw;
            }
        }

        public bool TryOpenConnection(out string errorMessage)
        {
            try
            {
                OpenConnection();
                errorMessage = null;
                return true;
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
            }
            return false;
        }

        public void OpenConnection()
        {
            // An existing connection that is neither Closed nor Broken blocks reopening; a closed
            // or broken one is replaced.
            if (Connection != null)
            {
                if (Connection.State != ConnectionState.Closed && Connection.State != ConnectionState.Broken)
                    throw new ApplicationException("Connection already opened");
            }
            // Leftover transactions from the previous connection are dropped without a rollback.
            // The old connection is then passed to CloseConnection, which closes nothing here
            // because it is not forced, and a fresh connection becomes the shared one.
            _transactions.Clear();
            CloseConnection(Connection);
            Connection = CreateConnection();
        }

        private NpgsqlConnection GetOpenConnection()
        {
            _lastError = null;
            // Without an open shared connection, each call gets its own freshly opened connection.
            if (IsConnectionOpen)
            {
                return Connection;
            }
            return CreateConnection();
        }

        private NpgsqlConnection CreateConnection()
        {
            // The connection is opened immediately, so connection failures surface here as
            // exceptions from Open.
            var conn = new NpgsqlConnection(_connBuilder.ToString());
            conn.Open();
            return conn;
        }

        public void CloseConnection()
        {
            // Each pending transaction is rolled back and disposed, newest first, before the
            // shared connection is force-closed and cleared.
            while (_transactions.Count != 0)
            {
                DbTransaction transaction = _transactions.Pop();
                transaction.Rollback();
                transaction.Dispose();
            }
            CloseConnection(Connection, true);
            Connection = null;
        }

        public bool IsDBClientException(Exception exception)
        {
            return exception is NpgsqlException;
        }

        public override string ToString()
        {
            return string.Format("{0}; IsOpened: {1}", _connBuilder, IsConnectionOpen);
        }

        /// <summary>
        /// Disposal does the same as CloseConnection: it rolls back any pending transactions and
        /// closes the shared connection.
        /// </summary>
        public void Dispose()
        {
            CloseConnection();
        }

        private NpgsqlConnection Connection { get; set; }

        /// <summary>
        /// Through the interface, callers see the shared connection, which is null until
        /// OpenConnection runs and again after CloseConnection.
        /// </summary>
        IDbConnection IScriptEngine.Connection => Connection;

        private void CloseConnection(NpgsqlConnection connection, bool force = false)
        {
            // Without force, the shared connection is left open and only a different connection
            // that is open gets closed; null connections and connections that are not open are
            // ignored.
            if ((connection != Connection || force) && connection != null && connection.State == ConnectionState.Open)
            {
                connection.Close();
            }
            if (_lastError != null)
            {
                throw new ScriptEngineException(_lastError.Message);
            }
        }

    }
}
