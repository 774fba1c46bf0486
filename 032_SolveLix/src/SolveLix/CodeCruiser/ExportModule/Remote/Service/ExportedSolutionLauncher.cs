/*
 * Finds a *.WebApiServer.csproj anywhere under the export's Sources folder and starts it with
 * "dotnet run" in that project's directory, reporting each step to the trace. It returns false
 * instead of throwing when Sources or the project is missing, or when the start fails.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using SolveLix.Common.Logging;

namespace SolveLix.CodeCruiser.ExportModule.Remote.Service
{
    /// <summary>
    /// Starts the web API server of an exported solution (its *.WebApiServer project under Sources).
    /// </summary>
    internal static class ExportedSolutionLauncher
    {
        public static bool TryStart(string exportRoot, ITrace trace)
        {
            string sources = Path.Combine(exportRoot, "Sources");
            // When several projects match, FirstOrDefault takes whichever file enumeration yields
            // first, and that order is not sorted.
            string project = Directory.Exists(sources)
                ? Directory.EnumerateFiles(sources, "*.WebApiServer.csproj", SearchOption.AllDirectories).FirstOrDefault()
                : null;
            if (project == null)
            {
                trace.WriteLine("No server project to start under '" + sources + "'.");
                return false;
            }

            try
            {
                trace.WriteLine("Starting '" + project + "'...");
                // Process.Start returns without waiting, so true only means the launch succeeded,
                // not that the server came up.
                Process.Start(new ProcessStartInfo("dotnet", "run --project \"" + project + "\"") { WorkingDirectory = Path.GetDirectoryName(project), UseShellExecute = true });
                return true;
            }
            catch (Exception exception)
            {
                trace.WriteLine("Error: Unable to start the solution (" + exception.Message + ")");
                return false;
            }
        }
    }
}
