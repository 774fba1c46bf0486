/*
 * Builds a DeploySqlScriptService for one connection. The switcher picks the platform manager from
 * the connection's platform, and that manager creates the script engine. A nested logger forwards
 * the engine's messages and errors into the same trace that the service gets. Each Create call
 * makes a new engine and a new logger.
 */
using SolveLix.Common.Logging;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.CodeCruiser.Services.Sql
{
    /// <summary>
    /// Takes the script engine from the platform manager of the connection's platform.
    /// </summary>
    internal sealed class DeploySqlScriptServiceFactory : IDeploySqlScriptServiceFactory
    {
        private readonly IDatabasePlatformSwitcher _databasePlatformSwitcher;

        public DeploySqlScriptServiceFactory(IDatabasePlatformSwitcher databasePlatformSwitcher)
        {
            _databasePlatformSwitcher = databasePlatformSwitcher;
        }

        public DeploySqlScriptService Create(IDatabaseConnectionSettings databaseConnectionSettings, ITrace trace)
        {
            // The lookup runs on every call, so connections to different platforms can share this
            // one factory.
            IDatabasePlatformManager manager = _databasePlatformSwitcher.Get(databaseConnectionSettings.Platform);
            return new DeploySqlScriptService(manager.CreateScriptEngine(databaseConnectionSettings, new TraceScriptEngineLogger(trace)), trace);
        }

        /// <summary>
        /// Passes the engine's server messages on to the deployment trace.
        /// </summary>
        private sealed class TraceScriptEngineLogger : IScriptEngineLogger
        {
            private readonly ITrace _trace;

            public TraceScriptEngineLogger(ITrace trace)
            {
                _trace = trace;
            }

            public void WriteMessage(string message)
            {
                _trace.WriteLine(message);
            }

            public void WriteError(int lineNumber, string message)
            {
                _trace.WriteLine(lineNumber > 0 ? "Line " + lineNumber + ": " + message : message);
            }
        }
    }
}
