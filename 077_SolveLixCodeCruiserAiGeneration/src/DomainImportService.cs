/*
 * Runs an AI project generation from start to finish. ProcessApiGeneration posts the requirements
 * file, culture and database platform as a multipart form through the signed-in session, then
 * reads a job id from the JSON reply. SendRequestAndDownloadZipArchive then polls the job's
 * archive address until the answer is no longer 202 and saves the zip to the temp folder. After a
 * download, the archive is extracted into the destination folder and registered through the
 * sign-in service, and the build task id is kept in LastDesktopArtifactBuildTaskId. A missing
 * sign-in and refused requests come back as a failed Result.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.ViewModels.Services.Import;
using SolveLix.Common.Logging;
using SolveLix.Common.Monads;
using SolveLix.Services.Contracts;

namespace SolveLix.CodeCruiser.AiGeneration
{
    /// <summary>
    /// The AI generation of a new project ("Powered by AI"): the requirements text goes to the
    /// product's AI generation service through the signed-in session, the generated project comes
    /// back as a zip archive, is extracted into the project folder and registered as the build
    /// task that the generation is charged for.
    /// </summary>
    public sealed class DomainImportService : IDomainImportService
    {
        private const string GenerateUri = "/api/aigeneration/desktop/generate";
        private const string ArchiveUriFormat = "/api/aigeneration/desktop/jobs/{0}/archive";
        /// <summary>
        /// The polling loop waits this long between requests; only an answer other than 202 ends
        /// it.
        /// </summary>
        private static readonly TimeSpan PollInterval = TimeSpan.FromSeconds(2);

        private readonly ISignInService _signInService;

        public DomainImportService(ISignInService signInService)
        {
            _signInService = signInService;
        }

        /// <summary>
        /// Null until a run registers its archive. It is reset at the start of every run, so it
        /// stays null after a run that fails.
        /// </summary>
        public int? LastDesktopArtifactBuildTaskId { get; private set; }

        public async Task<Result> ProcessApiGeneration(string inputFilePath, string localZone, string destinationFolderPath, string databasePlatform, ITrace trace)
        {
            LastDesktopArtifactBuildTaskId = null;
            // Checked before the input file is read, so a user who is not signed in gets a failed
            // Result without any file access or request.
            if (!_signInService.IsSignedIn)
            {
                return Result.Fail("Sign in to generate a project with AI.");
            }

            trace?.WriteLine("Sending the requirements to the AI generation service...");
            string jobId;
            using (var content = new MultipartFormDataContent())
            {
                // The whole file is read as text and sent as the part named document, with the
                // file's name. A missing file throws here instead of giving a failed Result.
                content.Add(new StringContent(await File.ReadAllTextAsync(inputFilePath)), "document", Path.GetFileName(inputFilePath));
                // A null culture or platform is sent as an empty field, so the form always has all
                // three parts.
                content.Add(new StringContent(localZone ?? string.Empty), "culture");
                content.Add(new StringContent(databasePlatform ?? string.Empty), "databasePlatform");
                using var request = new HttpRequestMessage(HttpMethod.Post, GenerateUri) { Content = content };
                using var response = await _signInService.SendAuthenticatedAsync(request);
                // The body is read before the status check because a failure message quotes it and
                // a success carries the job id in it.
                var body = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode)
                {
                    return Result.Fail($"The AI generation service refused the request ({(int)response.StatusCode}): {body}");
                }

                // The reply must be a JSON object with a jobId property, or this line throws.
                // ToString gives the string value or the raw number text, so {"jobId":42} gives
                // "42".
                jobId = JsonDocument.Parse(body).RootElement.GetProperty("jobId").ToString();
            }

            var archive = await SendRequestAndDownloadZipArchive(jobId, trace);
            return await archive.Match(async zipPath =>
            {
                await ExtractDataObjects(zipPath, destinationFolderPath);
                // The registration outcome is not checked: the run succeeds even when the archive
                // is not registered, which shows only in the trace and a null
                // LastDesktopArtifactBuildTaskId.
                TryRegisterDesktopGenerationArtifact(zipPath, destinationFolderPath, trace);
                return Result.Success();
            }, error => Task.FromResult(Result.Fail(error)));
        }

        /// <summary>
        /// Waits while the service answers that the job still runs (202), then saves the archive
        /// to a temporary file.
        /// </summary>
        public async Task<Result<string>> SendRequestAndDownloadZipArchive(string jobId, ITrace trace)
        {
            trace?.WriteLine($"Generating (job {jobId})...");
            while (true)
            {
                // A new request is built on each pass because an HttpRequestMessage can't be sent
                // twice. The job id is escaped as one path segment, so "a/b" becomes "a%2Fb".
                using var request = new HttpRequestMessage(HttpMethod.Get, string.Format(ArchiveUriFormat, Uri.EscapeDataString(jobId)));
                using var response = await _signInService.SendAuthenticatedAsync(request);
                // 202 Accepted means the job is still running; any other success status is taken
                // as the finished archive.
                if (response.StatusCode == HttpStatusCode.Accepted)
                {
                    await Task.Delay(PollInterval);
                    continue;
                }

                if (!response.IsSuccessStatusCode)
                {
                    return Result<string>.Fail($"The AI generation job {jobId} failed ({(int)response.StatusCode}): {await response.Content.ReadAsStringAsync()}");
                }

                // The file is named after the job, so job 42 gives 42.cc-ai.zip in the temp
                // folder, and a second download of the same job overwrites it.
                var zipPath = Path.Combine(Path.GetTempPath(), $"{jobId}.cc-ai.zip");
                await File.WriteAllBytesAsync(zipPath, await response.Content.ReadAsByteArrayAsync());
                trace?.WriteLine("Generated project downloaded.");
                return Result<string>.Success(zipPath);
            }
        }

        public Task ExtractDataObjects(string zipPath, string destinationFolderPath)
        {
            // Files of the same name in the folder are replaced, and files that are not in the
            // archive stay. The work runs synchronously, so the returned task is already complete.
            ZipFile.ExtractToDirectory(zipPath, destinationFolderPath, overwriteFiles: true);
            return Task.CompletedTask;
        }

        public bool TryRegisterDesktopGenerationArtifact(string archiveFilePath, string destinationFolderPath, ITrace trace = null)
        {
            // The project name passed on is the destination's last folder, taken after trailing
            // separators are trimmed. C:\Projects\Shop\ gives Shop, where GetFileName without the
            // trim would give an empty string.
            var registered = _signInService.TryRegisterDesktopGenerationArtifact(archiveFilePath, Path.GetFileName(destinationFolderPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)), out var result);
            LastDesktopArtifactBuildTaskId = registered ? result.BuildTaskId : null;
            trace?.WriteLine(registered ? $"Generation registered as build task {result.BuildTaskId}." : $"Generation not registered: {result.Message}");
            return registered;
        }

        // The continuous AI requests have no caller in this program.
        public string ContinuousAiSendSecondRequest(ISolutionService solutionService, string localZone, string previousPlan, string shortConfigFilePath, ITrace trace = null)
            => throw new NotSupportedException(nameof(ContinuousAiSendSecondRequest));

        public string ContinuousAiSendFirstRequest(string prompt, string localZone, string previousPlan, string filePath)
            => throw new NotSupportedException(nameof(ContinuousAiSendFirstRequest));

        public string CreateShortConfigFile(ISolutionService solutionService)
            => throw new NotSupportedException(nameof(CreateShortConfigFile));

        public void ContinuousAiUpdateUi(ISolutionService solutionService)
            => throw new NotSupportedException(nameof(ContinuousAiUpdateUi));
    }
}
