/*
 * Declares a single operation that builds the solution at a path into an output folder and returns
 * a bool result.
 */
using SolveLix.CodeCruiser.Data.Contracts.Services.Build;
using SolveLix.Common.Logging;

namespace SolveLix.CodeCruiser.Services.Contracts.Build
{
    public interface IMsBuildService
    {
        /// <summary>
        /// Callers may omit configuration, which then defaults to Debug, and logger, which defaults
        /// to null.
        /// </summary>
        bool BuildSolution(string path, string outputPath, string visualStudioVersion, BuildConfiguration configuration = BuildConfiguration.Debug, ILogger logger = null);
    }
}
