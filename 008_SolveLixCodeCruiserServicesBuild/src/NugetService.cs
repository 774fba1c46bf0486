/*
 * Restores NuGet packages for a solution by running nuget.exe through the injected process
 * service.
 */
namespace SolveLix.CodeCruiser.Services.Build
{
    using Contracts.Common;
    using Contracts.Export;

    public class NugetService : INugetService
    {
        public NugetService(IRunProcessService runProcessService)
        {
            RunProcessService = runProcessService;
        }

        private IRunProcessService RunProcessService { get; set; }

        public void Restore(string solutionPath)
        {
            // For C:\src\App.sln the arguments are: restore "C:\src\App.sln" -NonInteractive.
            RunProcessService.ExecuteTool("nuget.exe", string.Format(@"restore ""{0}"" -NonInteractive", solutionPath), null, null, false, true);
        }
    }
}
