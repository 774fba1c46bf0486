using System;
using System.Data.Common;
using SolveLix.Common.Logging;
using SolveLix.Database.Contracts;

namespace SolveLix.CodeCruiser.Services.Sql
{
    /// <summary>
    /// Runs SQL scripts through the platform's script engine, command by command as the engine
    /// splits them. Disposing closes the connection and rolls back what is still pending.
    /// </summary>
    public sealed class DeploySqlScriptService : IDisposable
    {
        private readonly IScriptEngine _scriptEngine;
        private readonly ITrace _trace;

        internal DeploySqlScriptService(IScriptEngine scriptEngine, ITrace trace)
        {
            _scriptEngine = scriptEngine;
            _trace = trace;
        }

        public void Open()
        {
            _scriptEngine.OpenConnection();
        }

        /// <summary>
        /// Closes the connection if it is open and opens a new one.
        /// </summary>
        public void Reopen()
        {
            _scriptEngine.CloseConnection();
            _scriptEngine.OpenConnection();
        }

        /// <summary>
        /// Stops at the first failing command and writes its error to the trace. With
        /// useTransaction the commands run in one transaction, rolled back on failure.
        /// </summary>
        public DeploySqlScriptResult Deploy(string script, bool useTransaction)
        {
            if (useTransaction)
            {
                _scriptEngine.BeginTransaction();
            }

            try
            {
                foreach (string command in _scriptEngine.ParseCommands(script))
                {
                    _scriptEngine.ExecuteNonQuery(command);
                }

                if (useTransaction)
                {
                    _scriptEngine.CommitTransaction();
                }

                return DeploySqlScriptResult.Success;
            }
            catch (Exception ex) when (ex is DbException || ex is ScriptEngineException)
            {
                _trace.WriteLine(ex.Message);
                if (useTransaction)
                {
                    _scriptEngine.RollbackTransaction();
                }

                return DeploySqlScriptResult.Fail;
            }
        }

        public void Dispose()
        {
            _scriptEngine.Dispose();
        }
    }
}
