/*
 * Runs SQL text, stored procedures and queries against MySQL through one shared connection plus a
 * stack of transactions opened on it. Each execute method gets its connection from
 * GetOpenConnection, which returns the shared Connection when it is open and otherwise opens a
 * temporary one. GetCommand attaches the top transaction only to commands on the shared
 * connection. The finally blocks call CloseConnection(conn), which closes only temporary
 * connections and then throws ScriptEngineException if _lastError was set during the operation.
 * BeginTransaction needs OpenConnection first, and Dispose rolls back every pending transaction
 * before closing the shared connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using SolveLix.Database.Contracts;
using MySql.Data.MySqlClient;

namespace SolveLix.Database.MySQL.Engine
{
    sealed partial class MySQLScriptEngine : IScriptEngine, IDisposable
    {
        /// <summary>
        /// Parsed once in the constructor; every CreateConnection call opens a new connection from
        /// its string.
        /// </summary>
        readonly MySqlConnectionStringBuilder _connBuilder;
        /// <summary>
        /// Transactions begun on the shared connection, newest on top. OpenConnection clears the
        /// stack and CloseConnection rolls each one back.
        /// </summary>
        readonly Stack<MySqlTransaction> _transactions;
        /// <summary>
        /// Cleared by GetOpenConnection at the start of each operation and set by InfoHandler;
        /// CloseConnection turns a non-null value into an exception.
        /// </summary>
        MySqlError _lastError;

        /// <summary>
        /// A temporary connection gets no transaction, because a transaction can only run on the
        /// connection that began it.
        /// </summary>
        MySqlCommand GetCommand(string script, MySqlConnection conn)
        {
            MySqlTransaction transaction = null;
            if (this.Connection == conn
                && _transactions.Count != 0)
            {
                transaction = _transactions.Peek();
            }
            return new MySqlCommand(script, conn) { Transaction = transaction, CommandTimeout = ExecutionTimeout };
        }
        /// <summary>
        /// ADO.NET command timeouts are in seconds, so every command may run for up to 5000
        /// seconds.
        /// </summary>
        static int ExecutionTimeout { get { return 5000; } }

        /// <summary>
        /// Depending on type, name is either SQL text or a procedure name. Parameters are added in
        /// the order they are given.
        /// </summary>
        MySqlCommand GetCommandWithParameters(string name, MySqlConnection connection, CommandType type, params MySqlParameter[] parameters)
        {
            MySqlCommand command = this.GetCommand(name, connection);
            command.CommandType = type;
            foreach (var p in parameters)
                command.Parameters.Add(p);

            return command;
        }
        IScriptEngineLogger Logger { get; }

        public MySQLScriptEngine(string connString, IScriptEngineLogger logger = null)
        {
            // The logger is assigned before the argument check, so a null logger never causes a
            // failure.
            this.Logger = logger ?? EmptyScriptEngineLogger.Instance;
            if (string.IsNullOrEmpty(connString))
                throw new ArgumentNullException("connString");

            _connBuilder = new MySqlConnectionStringBuilder(connString, false);
            _transactions = new Stack<MySqlTransaction>();
        }

        public bool IsConnectionOpen { [System.Diagnostics.DebuggerStepThrough] get { return this.Connection != null && this.Connection.State == System.Data.ConnectionState.Open; } }

        #region Transaction
        /// <summary>
        /// Throws unless OpenConnection has set the shared connection. The pushed transaction
        /// becomes the one that GetCommand attaches from then on.
        /// </summary>
        public void BeginTransaction()
        {
            if (this.Connection == null)
                throw new ApplicationException("Open connection first");

            var transaction = this.Connection.BeginTransaction();
            _transactions.Push(transaction);
        }
        public void CommitTransaction()
        {
            // Commits the most recently begun transaction and disposes it; throws if none is
            // pending.
            using (var transaction = this.PopCurrentTransaction())
                transaction.Commit();
        }
        public void RollbackTransaction()
        {
            using (var transaction = this.PopCurrentTransaction())
                transaction.Rollback();
        }
        MySqlTransaction PopCurrentTransaction()
        {
            if (_transactions.Count == 0)
                throw new ApplicationException("Begin transaction first");

            return _transactions.Pop();
        }
        #endregion

        #region Shema
        public void ResetSchema() { this.ChangeSchema(string.Empty); }
        #endregion

        #region Script
        public IEnumerable<string> ParseCommands(string script)
        {
            // Splits the script at separator lines that hold only "-- GO", with optional
            // surrounding whitespace.
            return SqlScriptHelper.ParseCommands(script, @"^\s*-- GO\s*$");
        }
        #endregion

        #region Query
        public DataSet ExecuteDataAdapter(string script)
        {
            DataSet dt = new DataSet();
            MySqlConnection conn = null;
            try
            {
                conn = this.GetOpenConnection();
                MySqlDataAdapter da = new MySqlDataAdapter(GetCommand(script, conn));
                // The adapter adds one table to the DataSet for each result set the script
                // returns.
                da.Fill(dt);
                return dt;
            }
            finally { this.CloseConnection(conn); }
        }

        #region Stored procedures
        public void ExecuteProcedure(string name, params MySqlParameter[] parameters)
        {
            MySqlConnection conn = null;
            try
            {
                conn = this.GetOpenConnection();
                this.GetCommandWithParameters(name, conn,
                    CommandType.StoredProcedure,
                    parameters).ExecuteNonQuery();
            }
            finally { this.CloseConnection(conn); }
        }

        public object ExecuteProcedureScalar(string name, params MySqlParameter[] parameters)
        {
            MySqlConnection conn = null;
            try
            {
                conn = this.GetOpenConnection();
                // Returns the first column of the first row, or null when the procedure returns no
                // rows.
                return this.GetCommandWithParameters(name, conn,
                    CommandType.StoredProcedure,
                    parameters).ExecuteScalar();
            }
            finally { this.CloseConnection(conn); }
        }
        public DataTable GetProcedureResult(string name, params MySqlParameter[] parameters)
        {
            DataTable returnResult = new DataTable();
            MySqlConnection conn = null;
            try
            {
                conn = this.GetOpenConnection();
                using (MySqlDataReader reader = GetCommandWithParameters(name, conn,
                    CommandType.StoredProcedure,
                    parameters).ExecuteReader())
                {
                    // Columns take their names and types from the reader, so a procedure with no
                    // result set yields a table with no columns.
                    for (int i = 0; i <= reader.FieldCount - 1; i++)
                    {
                        DataColumn c = new DataColumn(reader.GetName(i),
                             reader.GetFieldType(i));
                        returnResult.Columns.Add(c);
                    }
                    while (reader.Read())
                    {
                        object[] rowData = new object[reader.FieldCount];
                        for (int i = 0; i <= reader.FieldCount - 1; i++)
                        {
                            rowData[i] = reader[i];
                        }
                        returnResult.Rows.Add(rowData);
                    }
                }
            }
            finally { this.CloseConnection(conn); }

            return returnResult;
        }
        #endregion

        public void ExecuteNonQuery(string script)
        {
            MySqlConnection conn = null;
            try
            {
                script = Regex.Replace(script, @"/\*.*?\*/", string.Empty);
                // Removes text from "--" through the CRLF. A comment on the last line with no CRLF
                // after it stays.
                script = Regex.Replace(script, @"--.*\r\n", string.Empty);
                // Joins the remaining lines with spaces so the command is a single line.
                script = Regex.Replace(script, @"\r\n", " ");
                // Drops one trailing semicolon unless the script ends with "END;": "SELECT 1;"
                // becomes "SELECT 1", while "... END;" is unchanged. Trailing whitespace after the
                // semicolon skips this step.
                if (script.EndsWith(";", StringComparison.InvariantCultureIgnoreCase)
                    && !script.EndsWith("END;", StringComparison.InvariantCultureIgnoreCase))
                {
                    script = script.Substring(0, script.Length - 1);
                }

                conn = this.GetOpenConnection();
                using (MySqlCommand command = GetCommand(script, conn))
                {
                    command.ExecuteNonQuery();
                }
            }
            finally { this.CloseConnection(conn); }
        }

        /// <summary>
        /// Unlike the single-argument overload, this one sends the SQL as given, without stripping
        /// comments or semicolons.
        /// </summary>
        public void ExecuteNonQuery(string sql, params MySqlParameter[] parameters)
        {
            MySqlConnection conn = null;
            try
            {
                conn = this.GetOpenConnection();
                MySqlCommand command = GetCommand(sql, conn);
                foreach (var item in parameters)
                {
                    command.Parameters.Add(item);
                }
                command.ExecuteNonQuery();
            }
            finally { this.CloseConnection(conn); }
        }

        public DataTable ExecuteQuery(string script)
        {
            // Uses an empty parameter array, so the SQL runs with no parameters.
            return ExecuteQuery(script, new MySqlParameter[] { });
        }

        /// <summary>
        /// Copies the whole result into a DataTable before the connection is closed, so the caller
        /// never holds an open reader.
        /// </summary>
        public DataTable ExecuteQuery(string sql, params MySqlParameter[] parameters)
        {
            MySqlConnection conn = null;
            DataTable returnResult = new DataTable();
            try
            {
                conn = this.GetOpenConnection();
                MySqlCommand command = GetCommand(sql, conn);
                foreach (var item in parameters)
                {
                    command.Parameters.Add(item);
                }
                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    for (int i = 0; i <= reader.FieldCount - 1; i++)
                    {
                        DataColumn c = new DataColumn(reader.GetName(i),
                             reader.GetFieldType(i));
                        returnResult.Columns.Add(c);
                    }
                    while (reader.Read())
                    {
                        object[] rowData = new object[reader.FieldCount];
                        for (int i = 0; i <= reader.FieldCount - 1; i++)
                        {
                            rowData[i] = reader[i];
                        }
                        returnResult.Rows.Add(rowData);
                    }
                }
            }
            finally { this.CloseConnection(conn); }

            return returnResult;
        }
        #endregion

        /// <summary>
        /// Logs each server error with code 0 and keeps the last one, which the next
        /// CloseConnection(conn) call raises as a ScriptEngineException.
        /// </summary>
        void InfoHandler(object sender, MySql.Data.MySqlClient.MySqlInfoMessageEventArgs e)
        {
            foreach (MySql.Data.MySqlClient.MySqlError er in e.errors)
            {
                Logger.WriteError(0, er.Message);
                _lastError = er;
            }
        }

        public System.Data.Common.DbDataReader ExecuteReader(string script)
        {
            // The connection is not closed here: it must stay open while the caller reads, and a
            // new connection is closed when the reader is disposed.
            MySqlConnection conn = this.GetOpenConnection();

            try
            {
                // On a temporary connection, CloseConnection ties its lifetime to the reader. The
                // shared connection stays open after the reader is disposed.
                return this.GetCommand(script, conn).ExecuteReader(conn == this.Connection ? CommandBehavior.Default : CommandBehavior.CloseConnection);
            }
            catch
            {
                // If ExecuteReader fails, no reader owns the temporary connection, so it is closed
                // here.
                if (conn != this.Connection)
                    conn.Close();
                throw;
            }
        }

        #region Connection
        #region Open
        /// <summary>
        /// Reports any exception from OpenConnection as a false result plus its message, including
        /// the "already opened" case.
        /// </summary>
        public bool TryOpenConnection(out string errorMessage)
        {
            try
            {
                this.OpenConnection();
                errorMessage = null;
                return true;
            }
            catch (Exception ex) { errorMessage = ex.Message; }

            return false;
        }

        public void OpenConnection()
        {
            // Only a Closed or Broken shared connection may be replaced; any other state, such as
            // Open or Connecting, throws.
            if (this.Connection != null
                && (this.Connection.State != ConnectionState.Closed
                    && this.Connection.State != ConnectionState.Broken))
            {
                throw new ApplicationException("Connection already opened");
            }

            // Transactions from the old connection are dropped without rollback. The call below
            // does not close the old connection, since it is neither temporary nor forced, but it
            // still throws if _lastError is set.
            _transactions.Clear();
            this.CloseConnection(this.Connection);
            this.Connection = this.CreateConnection();
        }
        /// <summary>
        /// Resetting _lastError keeps errors from an earlier operation out of this one. The caller
        /// must pass the returned connection to CloseConnection(conn).
        /// </summary>
        MySqlConnection GetOpenConnection()
        {
            _lastError = null;
            if (!this.IsConnectionOpen)
            {
                return CreateConnection();
            }
            return this.Connection;
        }
        MySqlConnection CreateConnection()
        {
            MySqlConnection conn = new MySqlConnection(_connBuilder.ToString());
            conn.Open();
            return conn;
        }
        #endregion

        #region Close
        public void CloseConnection()
        {
            // Rolls back pending transactions newest first, then force-closes the shared
            // connection so that IsConnectionOpen becomes false.
            while (_transactions.Count != 0)
            {
                var t = _transactions.Pop();
                t.Rollback();
                t.Dispose();
            }

            this.CloseConnection(this.Connection, true);
            this.Connection = null;
        }

        private MySqlConnection Connection { get; set; }
        IDbConnection IScriptEngine.Connection { get { return this.Connection; } }
        /// <summary>
        /// Closes only a temporary connection, or the shared one when force is true, and only if it
        /// is Open; a null connection is ignored. The _lastError check runs even when nothing is
        /// closed.
        /// </summary>
        void CloseConnection(MySqlConnection connection, bool force = false)
        {
            if ((this.Connection != connection || force) && connection != null && connection.State == ConnectionState.Open)
                connection.Close();

            if (_lastError != null)
                throw new ScriptEngineException(_lastError.Message);
        }
        #endregion

        /// <summary>
        /// Separates MySQL client errors from other exceptions, so callers can handle each kind
        /// differently.
        /// </summary>
        public bool IsDBClientException(Exception exception)
        {
            return exception is MySqlException;
        }
        #endregion

        public override string ToString()
        {
            // Combines the connection string built from the constructor argument with the current
            // open state.
            return string.Format("{0}; IsOpened: {1}", _connBuilder, this.IsConnectionOpen);
        }

        /// <summary>
        /// Disposing has the same effect as CloseConnection: pending transactions roll back and the
        /// shared connection closes.
        /// </summary>
        public void Dispose()
        {
            this.CloseConnection();
        }
    }
}
