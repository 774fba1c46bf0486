/*
 * Declares import steps. These register a desktop generation archive against a destination folder
 * and extract data objects from a zip. They also run API generation and a zip download by job id,
 * both reporting through Result types. Finally they run a two-request continuous AI exchange,
 * build a short config file from the solution service and update the UI from it.
 */
using System.Threading.Tasks;
using SolveLix.Common.Logging;
using SolveLix.Common.Monads;
using SolveLix.CodeCruiser.Services.Contracts;

namespace SolveLix.CodeCruiser.ViewModels.Services.Import
{
    public interface IDomainImportService
    {
        int? LastDesktopArtifactBuildTaskId { get; }

        /// <summary>
        /// The trace is optional and null by default.
        /// </summary>
        bool TryRegisterDesktopGenerationArtifact(
            string archiveFilePath,
            string destinationFolderPath,
            ITrace trace = null);

        Task ExtractDataObjects(string zipPath, string destinationFolderPath);

        Task<Result> ProcessApiGeneration(string inputFilePath, string localZone, string destinationFolderPath, string databasePlatform, ITrace trace);

        Task<Result<string>> SendRequestAndDownloadZipArchive(string jobId, ITrace trace);

        string ContinuousAiSendSecondRequest(ISolutionService solutionService, string localZone, string previousPlan, string shortConfigFilePath, ITrace trace = null);
        string ContinuousAiSendFirstRequest(string prompt, string localZone, string previousPlan, string filePath);
        string CreateShortConfigFile(ISolutionService solutionService);
        void ContinuousAiUpdateUi(ISolutionService solutionService);
    }
}
