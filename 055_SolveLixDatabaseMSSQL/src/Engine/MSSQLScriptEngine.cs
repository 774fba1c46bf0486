/*
 * Wraps one SQL Server connection for running scripts. Callers open it, run commands or queries,
 * and may nest transactions; these sit on a stack, so each command joins the innermost one.
 * Closing or disposing rolls back whatever is still pending and drops the connection.
 * Informational messages from the server are passed to a logger.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using SolveLix.Database.Contracts;

namespace SolveLix.Database.MSSQL.Engine
{
    /// <summary>
    /// Runs scripts on SQL Server over one connection that it owns, with a stack of transactions.
    /// </summary>
    internal sealed class MSSQLScriptEngine : IScriptEngine
    {
        private readonly string _connectionString;
        private readonly Stack<SqlTransaction> _transactions = new Stack<SqlTransaction>();
        private SqlConnection _connection;

        public MSSQLScriptEngine(string connString, IScriptEngineLogger logger = null)
        {
            // Empty strings are refused as well as null.
            if (string.IsNullOrEmpty(connString))
                throw new ArgumentNullException(nameof(connString));

            _connectionString = connString;
            // A no-op logger stands in for a missing one, so the message handler needs no null
            // check.
            Logger = logger ?? EmptyScriptEngineLogger.Instance;
        }

        private IScriptEngineLogger Logger { get; }

        public bool IsConnectionOpen => _connection != null && _connection.State == ConnectionState.Open;

        public IDbConnection Connection => _connection;

        public void OpenConnection()
        {
            if (IsConnectionOpen)
                throw new ApplicationException("Connection already opened");

            // An earlier connection, for example a broken one, and its transactions are dropped
            // before a new connection is made.
            _transactions.Clear();
            _connection?.Dispose();
            _connection = new SqlConnection(_connectionString);
            // PRINT output and other informational messages go to the logger.
            _connection.InfoMessage += (_, e) => Logger.WriteMessage(e.Message);
            _connection.Open();
        }

        /// <summary>
        /// Turns every failure of OpenConnection, including an already open connection, into false
        /// plus the exception message.
        /// </summary>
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
                return false;
            }
        }

        /// <summary>
        /// Transactions still pending are rolled back, innermost first.
        /// </summary>
        public void CloseConnection()
        {
            // Each transaction is disposed after its rollback; with an empty stack and no
            // connection, a second call does nothing.
            while (_transactions.Count != 0)
                using (var transaction = _transactions.Pop())
                    transaction.Rollback();

            _connection?.Dispose();
            _connection = null;
        }

        public void ExecuteNonQuery(string script)
        {
            using var command = GetCommand(script);
            command.ExecuteNonQuery();
        }

        public DataTable ExecuteQuery(string script)
        {
            var table = new DataTable();
            using var command = GetCommand(script);
            // The reader is fully loaded into the table and disposed before the command is.
            using (var reader = command.ExecuteReader())
                table.Load(reader);
            return table;
        }

        public void BeginTransaction()
        {
            if (!IsConnectionOpen)
                throw new ApplicationException("Open connection first");

            // New transactions go on top of the stack, and commands run in the newest one.
            _transactions.Push(_connection.BeginTransaction());
        }

        public void CommitTransaction()
        {
            // Commit and rollback act only on the innermost transaction and dispose it; outer
            // transactions stay pending.
            using var transaction = PopCurrentTransaction();
            transaction.Commit();
        }

        public void RollbackTransaction()
        {
            using var transaction = PopCurrentTransaction();
            transaction.Rollback();
        }

        /// <summary>
        /// SQL Server takes unqualified names from the login's default schema, which a session
        /// cannot switch; scripts name their schema, so there is nothing to change.
        /// </summary>
        public void ChangeSchema(string schema)
        {
        }

        /// <summary>
        /// ChangeSchema does nothing, so this does nothing either.
        /// </summary>
        public void ResetSchema() => ChangeSchema(string.Empty);

        /// <summary>
        /// Batches are separated by lines holding only GO.
        /// </summary>
        public IEnumerable<string> ParseCommands(string script) => SqlScriptHelper.ParseCommands(script, @"^\s*GO\s*$");

        /// <summary>
        /// Disposing is the same as closing, so pending transactions are rolled back.
        /// </summary>
        public void Dispose() => CloseConnection();

        private SqlTransaction PopCurrentTransaction()
        {
            // Committing or rolling back with an empty stack throws here.
            if (_transactions.Count == 0)
                throw new ApplicationException("Begin transaction first");

            return _transactions.Pop();
        }

        private SqlCommand GetCommand(string script)
        {
            if (!IsConnectionOpen)
                throw new ApplicationException("Open connection first");

            // SqlClient requires a command on a connection with a pending local transaction to
            // carry that transaction, so the top of the stack is attached. CommandTimeout is in
            // seconds, so 5000 is about 83 minutes.
            return new SqlCommand(script, _connection)
            {
                Transaction = _transactions.Count == 0 ? null : _transactions.Peek(),
                CommandTimeout = 5000
            };
        }
    }
}
