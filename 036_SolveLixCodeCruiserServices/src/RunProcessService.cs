/*
 * Starts external processes. Tool runs resolve the file against the environment's tools directory
 * and batch runs go through cmd.exe. Both funnel into ExecuteCommand, which can pipe output into a
 * logger and wait for the process to exit.
 */
using System.Diagnostics;
using System.IO;
using SolveLix.CodeCruiser.Services.Contracts.Common;
using SolveLix.CodeCruiser.Services.Contracts.Environment;
using Microsoft.Extensions.Logging;

namespace SolveLix.CodeCruiser.Services
{
    public class RunProcessService : IRunProcessService
    {
        public RunProcessService(IEnvironmentService environmentService)
        {
            EnvironmentService = environmentService;
        }

        private IEnvironmentService EnvironmentService { get; set; }

        public void ExecuteTool(string toolFileName, string arguments = "", ILogger logger = null,
            string workingDirectory = null, bool show = false, bool wait = true)
        {
            // The tool name is taken relative to ToolsDir, and the exit code from ExecuteCommand
            // is discarded.
            var toolPath = Path.Combine(EnvironmentService.ToolsDir, toolFileName);
            ExecuteCommand(toolPath, arguments, logger, workingDirectory, show, wait);
        }

        public void ExecuteBatchFile(string fileName, string workingDirectory, string arguments = "", ILogger logger = null, bool show = false, bool wait = true)
        {
            // The batch path is quoted so spaces survive cmd parsing; e.g. fileName build.cmd with
            // arguments -x yields /c "build.cmd" -x.
            ExecuteCommand("cmd.exe", "/c \"" + fileName + "\" " + arguments, logger, workingDirectory, show, wait);
        }

        public int ExecuteCommand(string command, string arguments = "", ILogger logger = null, string workingDirectory = null, bool show = false, bool wait = true)
        {
            show = true;

            var info = new ProcessStartInfo(command, arguments)
            {
                CreateNoWindow = false,
                WindowStyle = show ? ProcessWindowStyle.Normal : ProcessWindowStyle.Hidden,
                UseShellExecute = false
            };

            if (!string.IsNullOrEmpty(workingDirectory))
                info.WorkingDirectory = workingDirectory;

            // Redirection requires UseShellExecute false, which is set above; without a logger the
            // output is not redirected.
            if (logger != null)
            {
                info.RedirectStandardError = true;
                info.RedirectStandardOutput = true;
            }

            var p = new Process {StartInfo = info};

            // Handlers are attached before Start and async reading begins only after it; each
            // stdout line is logged as Information and each stderr line as Error.
            if (logger != null)
            {
                p.OutputDataReceived += (_, e) => logger.LogInformation(e.Data);
                p.ErrorDataReceived += (_, e) => logger.LogError(e.Data);
            }

            p.Start();

            if (logger != null)
            {
                p.BeginOutputReadLine();
                p.BeginErrorReadLine();
            }

            if (wait) p.WaitForExit();

            // Returns the exit code only when waiting; with wait false it returns 0, since the
            // process may still be running.
            return wait ? p.ExitCode : default(int);
        }
    }
}
