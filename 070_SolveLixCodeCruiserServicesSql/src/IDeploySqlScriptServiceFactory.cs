using SolveLix.Common.Logging;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.CodeCruiser.Services.Sql
{
    public interface IDeploySqlScriptServiceFactory
    {
        /// <summary>
        /// Creates a service bound to the connection's platform; the connection is not opened yet.
        /// </summary>
        DeploySqlScriptService Create(IDatabaseConnectionSettings databaseConnectionSettings, ITrace trace);
    }
}
