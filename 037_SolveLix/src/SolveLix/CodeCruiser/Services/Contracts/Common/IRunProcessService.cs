using Microsoft.Extensions.Logging;

namespace SolveLix.CodeCruiser.Services.Contracts.Common
{
    /// <summary>
    /// Runs the external tools shipped with the application.
    /// </summary>
    public interface IRunProcessService
    {
        /// <summary>
        /// Runs toolFileName from the application's Tools folder.
        /// </summary>
        void ExecuteTool(string toolFileName, string arguments = "", ILogger logger = null,
            string workingDirectory = null, bool show = false, bool wait = true);
    }
}
