/*
 * Disposable contract for running scripts over an IDbConnection. It opens and closes the
 * connection, executes scripts with or without results, controls transactions, switches or resets
 * the current schema, and splits a script into commands.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace SolveLix.Database.Contracts
{
    public interface IScriptEngine : IDisposable
    {
        bool IsConnectionOpen { get; }
        IDbConnection Connection { get; }

        void OpenConnection();
        /// <summary>
        /// Returns whether the connection opened, with an error message through the out parameter.
        /// </summary>
        bool TryOpenConnection(out string errorMessage);

        void CloseConnection();
        void ExecuteNonQuery(string script);
        DataTable ExecuteQuery(string script);
        void BeginTransaction();
        void CommitTransaction();
        void RollbackTransaction();
        void ResetSchema();
        void ChangeSchema(string schema);
        IEnumerable<string> ParseCommands(string script);
    }
}
