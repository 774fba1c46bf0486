/*
 * Declares a single operation that deploys metadata from an export path to the database described
 * by connection settings, reporting to a trace and progress.
 */
using SolveLix.CodeCruiser.Services.Sql;
using SolveLix.Common.Logging;
using SolveLix.Common.Progress;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.CodeCruiser.Services.Contracts.Export
{
    public interface IDeployMetadataService
    {
        DeploySqlScriptResult DeployMetadata(IDatabaseConnectionSettings databaseConnectionSettings, string exportPath, bool credentialsUpdate, ITrace trace, IProgress progress);
    }
}
