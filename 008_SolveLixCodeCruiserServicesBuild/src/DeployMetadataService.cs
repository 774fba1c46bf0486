/*
 * Runs a fixed sequence of SQL scripts from the export folder against a database and writes each
 * step to the trace. DeployMetadata builds the script list from the platform's features and the
 * credentials flag. It then deploys every script through one service from the factory, reopening
 * that service before each script and folding the per-script results into one. A null connection
 * string skips all of this and reports success.
 */
using System.Collections.Generic;
using System.IO;
using SolveLix.CodeCruiser.Services.Contracts.Export;
using SolveLix.CodeCruiser.Services.Sql;
using SolveLix.Common.Logging;
using SolveLix.Common.Progress;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.CodeCruiser.Services.Build
{
    public class DeployMetadataService : IDeployMetadataService
    {
        private readonly IDeploySqlScriptServiceFactory _deploySqlScriptServiceFactory;
        private readonly IDatabasePlatformSwitcher _databasePlatformSwitcher;
        
        // Constructors

        public DeployMetadataService(
            IDeploySqlScriptServiceFactory deploySqlScriptServiceFactory,
            IDatabasePlatformSwitcher databasePlatformSwitcher)
        {
            _deploySqlScriptServiceFactory = deploySqlScriptServiceFactory;
            _databasePlatformSwitcher = databasePlatformSwitcher;
        }

        // Public methods

        public DeploySqlScriptResult DeployMetadata(IDatabaseConnectionSettings databaseConnectionSettings, string exportPath, bool credentialsUpdate, 
            ITrace trace, IProgress progress)
        {
            progress.Update("Deploying metadata");

            // Only null skips deployment; an empty string still goes on to the factory.
            if (databaseConnectionSettings.ConnectionString == null)
            {
                trace.WriteLine("Skipped due to missing connection string");
                return DeploySqlScriptResult.Success;
            }

            using (DeploySqlScriptService service = _deploySqlScriptServiceFactory.Create(databaseConnectionSettings, trace))
            {
                // Stays null only until the first script runs, and DomainInitialization.sql is
                // always queued, so a non-null result is returned.
                DeploySqlScriptResult result = null;
                List<string> scriptsToRun = new List<string>();
                
                // When the platform's features turn system initialization off, the script is left
                // out, but the trace still names it so the log shows why it was skipped.
                if (_databasePlatformSwitcher.Get(databaseConnectionSettings.Platform).Features.SystemInitialization)
                {
                    scriptsToRun.Add("CCSystemInitialization.sql");
                }
                else
                {
                    trace.WriteLine("Deploying 'CCSystemInitialization.sql'...");
                    trace.WriteLine("Skipped due to the " + databaseConnectionSettings.Platform.DisplayName + " platform being in test mode");
                    trace.WriteLine(null);
                }
                
                scriptsToRun.Add("DomainInitialization.sql");
                
                if (credentialsUpdate)
                {
                    scriptsToRun.Add("UpdateAdminCredentials.sql");
                }

                foreach (string item in scriptsToRun)
                {
                    trace.WriteLine("Deploying '" + Path.GetFileName(item) + "'...");

                    // For exportPath "C:\Export" this reads
                    // "C:\Export\DatabaseScripts\DomainInitialization.sql". A missing file throws
                    // out of the loop, and the using block still disposes the service.
                    string script = File.ReadAllText(GetSchemaScript(exportPath, item));
                    // Reopened before every script, the first one included.
                    service.Reopen();
                    DeploySqlScriptResult scriptResult = service.Deploy(script, true);
                    // Trace for Success, Fail, Success: the first result is stored, the Fail
                    // replaces it, and the third is ignored because the stored result is already a
                    // Fail.
                    if (result == null || result.Type != DeploySqlScriptResultType.Fail)
                    {
                        result = scriptResult;
                    }
                    trace.WriteLine(scriptResult.Type == DeploySqlScriptResultType.Fail ? "Failed" : "Success");
                    trace.WriteLine(null);
                }
                
                // The first failed script's result is returned; if none failed, the last script's
                // result is returned.
                return result;
            }
        }

        /// <summary>
        /// Scripts always live in a DatabaseScripts subfolder of the export path.
        /// </summary>
        private static string GetSchemaScript(string exportPath, string scriptFileName)
        {
            string databaseScriptsPath = Path.Combine(exportPath, "DatabaseScripts");
            return Path.Combine(databaseScriptsPath, scriptFileName);
        }
    }
}
